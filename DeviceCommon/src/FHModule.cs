/*
 * Models a multi-channel temperature controller and moves that model to and from the device
 * through request and reply exchanges sent with HDLUDP.AddBufToSndList. ReadDeviceConfig fills the
 * model page by page: the base class's common pages first, then clock, per-channel settings,
 * operation data, targets and pumps, and finally the base class's own pages. SaveDeviceConfig runs
 * in the reverse direction: the base class first, then each block whose dirty flag is set, or
 * every block on a full write. Each block's dirty flag is cleared only after the device accepts
 * it. Nested classes and the constructor's handlers relay every child change up to the module as a
 * property name prefixed with the member it came from. A save indexes sensor lists and byte
 * buffers that only a read fills, so in practice a read has to run before the first save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Newtonsoft.Json;


namespace DeviceCommon
{
    /// <summary>
    /// The child objects and collections are public fields and are used directly by the read and
    /// save paths below. Change notices from each of them are hooked in the constructor and
    /// re-raised through NotifyPropertyChanged with a prefix that names the member, so one
    /// subscription on the module sees every edit.
    /// </summary>
    [Serializable]
    public class FHModule : DeviceBasic
    {
        #region 暴露的属性

        /// <summary>
        /// Holds the clock as single bytes. The read fills it from the device reply, or from the
        /// local clock when defaults are being read. The save sends these bytes back together with
        /// Week.
        /// </summary>
        public SystemTime mySystemTime = new SystemTime();
        /// <summary>
        /// Holds the start and end settings. They are read from one reply; on save they are sent
        /// again with the current year and a computed day-of-month byte added in.
        /// </summary>
        public Summers mySummers = new Summers();
        /// <summary>
        /// Holds the outdoor sensor's own settings plus a list of sensor entries. The
        /// operation-page read rebuilds that list from scratch, and its count is capped at 15.
        /// </summary>
        public OutdoorSensor myOutdoorSensor = new OutdoorSensor();
        /// <summary>
        /// Holds the channels, keyed by LoopID starting at 1. The channel read looks each loop up
        /// by LoopID and reuses a match. The target read and every save walk the list in list
        /// order, not in LoopID order.
        /// </summary>
        public ObservableCollection<FHModuleChannel> myFHChannel = new ObservableCollection<FHModuleChannel>();

        /// <summary>
        /// Holds the pumps. It is cleared and refilled with pumps 0 to 6 on an advanced read, but
        /// only for pump-capable device types. The save walks it by index.
        /// </summary>
        public ObservableCollection<Pumps> myPumps = new ObservableCollection<Pumps>();

        /// <summary>
        /// Comes from reply byte 25 of the G2 target-enable read. It is sent as the first of the
        /// two bytes in the matching save.
        /// </summary>
        private byte _FHTargetEnable;

        /// <summary>
        /// Comes from reply byte 26 of the same read. It is sent as the second byte of the two-byte
        /// enable frame.
        /// </summary>
        private byte _RelayTargetEnable;

        /// <summary>
        /// After a read this holds exactly the six bytes from reply offsets 25 to 30. The save
        /// sends it back with whatever length it has at that time.
        /// </summary>
        public ObservableCollection<byte> ChannelSysSetting = new ObservableCollection<byte>();
        /// <summary>
        /// Holds the host channel, the enable bytes and four slave entries. Every change inside it
        /// reaches the module as myHostInfo_HostInfoSetting.
        /// </summary>
        public HostInfo myHostInfo = new HostInfo();

        /// <summary>
        /// Holds the single enable byte for the pump group. The read fills it and the save sends it
        /// only when isSavePumpsEnable is set.
        /// </summary>
        private byte _PumpsEnable;

        /// <summary>
        /// The field is private but marked for the JSON serializer, so serialized copies carry the
        /// FHModule tag. There is no public setter.
        /// </summary>
        [JsonProperty]
        private string _FHModuleJsonMark = "FHModule";
        public string FHModuleJsonMark
        {
            get { return _FHModuleJsonMark; }
        }

        /// <summary>
        /// Each of these three setters raises a change that uses the new value as the sender and
        /// the property's own name as the name.
        /// </summary>
        public byte FHTargetEnable
        {
            get { return _FHTargetEnable; }
            // The boxed byte value, not the module, is passed as the sender here.
            set { _FHTargetEnable = value; NotifyPropertyChanged(_FHTargetEnable, "FHTargetEnable"); }
        }

        public byte RelayTargetEnable
        {
            get { return _RelayTargetEnable; }
            // Same pattern as FHTargetEnable. Both values are written together in one frame on
            // save.
            set { _RelayTargetEnable = value; NotifyPropertyChanged(_RelayTargetEnable, "RelayTargetEnable"); }
        }

        public byte PumpsEnable
        {
            get { return _PumpsEnable; }
            // Sent as a one-byte frame on save, but only when its own flag is set.
            set { _PumpsEnable = value; NotifyPropertyChanged(_PumpsEnable, "PumpsEnable"); }
        }

        [JsonProperty]
        private bool _isSaveChannelTargetEnable = false;
        /// <summary>
        /// The G2 target-enable pair is written when this flag is set or on a full write. The read
        /// clears it after loading, and the save clears it after the device accepts the frame.
        /// </summary>
        public bool isSaveChannelTargetEnable
        {
            get { return _isSaveChannelTargetEnable; }
            // Raises a change with an empty name and the flag value as sender. Listeners that
            // treat an empty name as "everything" will refresh on any flag change.
            set { _isSaveChannelTargetEnable = value; NotifyPropertyChanged(_isSaveChannelTargetEnable, ""); }
        }

        [JsonProperty]
        private bool _isSaveChannelSysSetting = false;
        /// <summary>
        /// Guards the six-byte ChannelSysSetting write. The read of that block clears it, and so
        /// does a successful save.
        /// </summary>
        public bool isSaveChannelSysSetting
        {
            get { return _isSaveChannelSysSetting; }
            set { _isSaveChannelSysSetting = value; NotifyPropertyChanged(_isSaveChannelSysSetting, ""); }
        }

        [JsonProperty]
        private bool _isSavePumpsEnable = false;
        /// <summary>
        /// Guards only the pump-group enable byte. The individual pump settings use their own
        /// isSavePump flags.
        /// </summary>
        public bool isSavePumpsEnable
        {
            get { return _isSavePumpsEnable; }
            set { _isSavePumpsEnable = value; NotifyPropertyChanged(_isSavePumpsEnable, ""); }
        }

        #endregion

        /// <summary>
        /// Handlers are attached to the instances that the field initializers create. A collection
        /// or child object assigned to one of these public fields later gets no handler, so its
        /// changes would not bubble up.
        /// </summary>
        public FHModule()
        {
            mySystemTime.PropertyChanged += mySystemTime_PropertyChanged;
            mySummers.PropertyChanged += mySummers_PropertyChanged;
            myOutdoorSensor.PropertyChanged += myOutdoorSensor_PropertyChanged;
            myFHChannel.CollectionChanged += myFHChannel_CollectionChanged;
            ChannelSysSetting.CollectionChanged += AraySynChannel_CollectionChanged;
            myHostInfo.PropertyChanged += MyHostInfo_PropertyChanged;
            myPumps.CollectionChanged += myPumps_CollectionChanged;
        }

        private void MyHostInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // HostInfo raises only the name HostInfoSetting, so every host or slave edit arrives
            // here as myHostInfo_HostInfoSetting, with HostInfo as the sender.
            NotifyPropertyChanged(sender, "myHostInfo_" + e.PropertyName);
        }

        /// <summary>
        /// Only element replacement counts as a change; Clear and Add during a read do not raise
        /// one.
        /// </summary>
        private void AraySynChannel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Clear raises Reset and Add raises Add, so rebuilding the list during a read raises
            // nothing. Assigning ChannelSysSetting[2] = value raises Replace, and that is
            // reported.
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // The whole collection is passed as the sender, so a listener has to reread all
                // six bytes and cannot tell which one changed.
                NotifyPropertyChanged(ChannelSysSetting, "ChannelSysSetting");
            }
        }

        /// <summary>
        /// Only added pumps get their change handler; replacements and removals are not unhooked.
        /// </summary>
        void myPumps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only newly added pumps are hooked. The read adds pumps 0 to 6 one by one, so each of
            // them gets myPumps_PropertyChanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var element in e.NewItems)
                {
                    if (element is Pumps)
                    {
                        (element as Pumps).PropertyChanged += myPumps_PropertyChanged;
                    }
                }
            }
            // Every collection action, including the Reset from myPumps.Clear, raises a
            // module-level change with an empty name.
            NotifyPropertyChanged(this, "");
        }

        void myPumps_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A pump's Enable edit arrives as "Config" and is re-raised as myPumps_Config. A
            // target edit arrives as TrueTargets_X and becomes myPumps_TrueTargets_X. In both
            // cases the pump or target is the sender.
            NotifyPropertyChanged(sender, "myPumps_" + e.PropertyName);
        }

        void myOutdoorSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An edit to a sensor entry reaches here as mySensorInfo and goes out as
            // myOutdoorSensor_mySensorInfo. An edit to Enable, SensorID or compensation goes out
            // as myOutdoorSensor_SensorID.
            NotifyPropertyChanged(sender, "myOutdoorSensor_" + e.PropertyName);
        }


        /// <summary>
        /// Only added channels are hooked; the whole module is then flagged as changed with an
        /// empty name.
        /// </summary>
        void myFHChannel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reusing channels by LoopID during a read adds nothing, so only channels that are new
            // to the list get hooked here.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var element in e.NewItems)
                {
                    if (element is FHModuleChannel)
                    {
                        (element as FHModuleChannel).PropertyChanged += FHModuleChannel_PropertyChanged;
                    }
                }
            }
            // Raised after every collection action, with an empty name and the module as the
            // sender.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// FHModuleChannel uses a three-argument event. The changed value is forwarded untouched,
        /// and only the name gains the myFHChannel_ prefix.
        /// </summary>
        void FHModuleChannel_PropertyChanged(object sender, object property, string propertynam)
        {
            NotifyPropertyChanged(sender, property, "myFHChannel_" + propertynam);
        }

        void mySummers_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards Summers changes under mySummers_ plus the original name. The sender stays
            // the Summers object.
            NotifyPropertyChanged(sender, "mySummers_" + e.PropertyName);
        }

        void mySystemTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards clock changes under mySystemTime_ plus the original name.
            NotifyPropertyChanged(sender, "mySystemTime_" + e.PropertyName);
        }

        /// <summary>
        /// Runs a full AllInfo read. It does not set isReadDefaultConfig itself: whether fixed
        /// default values replace the reply values depends on the state that flag already has.
        /// </summary>
        public void ReadFHModuleDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Reads the pages named by PageIndex in a fixed order, stopping with false at the first
        /// failed reply; data read before the failure stays in the model. Replies are indexed from
        /// byte 25, where the payload starts.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The base class's common pages are read before anything here. If they fail, nothing
            // device-specific is requested.
            if (!ReadDeviceBasciCommonConfig(PageIndex))
            {
                return false;
            }
            // Progress values run from 1 up to 100. The channel section reports inside 10 to 70,
            // and the later sections report values above 70.
            OnProcess(1);

            // The buffer is passed by ref, and each successful call replaces it with the reply.
            // That is why every request that needs a payload builds a fresh array just before the
            // call.
            Byte[] _Buffer = null;

            // The clock and start/end settings are read only for a full read or the FHBasic page.
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.FHBasic)
            {
                // On success the reply holds year, month, day, hour, minute and second at offsets
                // 25 to 30. These are the same six bytes, in the same order, that the save frame
                // begins with.
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                    0xD99E,
                                    SubnetID,
                                    DeviceID,
                                    false,
                                    true,
                                    true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                    DeviceIP, this, false))
                {
                    //读取成功
                    if (isReadDefaultConfig)
                    {
                        // Stores the year as an offset from 2000. Convert.ToByte throws if the
                        // result falls outside 0 to 255.
                        mySystemTime.Year = Convert.ToByte(DateTime.Now.Year - 2000);
                        mySystemTime.Month = (byte)DateTime.Now.Month;
                        mySystemTime.Day = (byte)DateTime.Now.Day;
                        mySystemTime.Hour = (byte)DateTime.Now.Hour;
                        mySystemTime.Minute = (byte)DateTime.Now.Minute;
                        mySystemTime.Second = (byte)DateTime.Now.Second;
                    }
                    else
                    {
                        // Month, day and the time fields are stored exactly as the device sent
                        // them, without any range check.
                        mySystemTime.Year = _Buffer[25];
                        mySystemTime.Month = _Buffer[26];
                        mySystemTime.Day = _Buffer[27];
                        mySystemTime.Hour = _Buffer[28];
                        mySystemTime.Minute = _Buffer[29];
                        mySystemTime.Second = _Buffer[30];
                    }
                    // Cleared so that freshly loaded values do not count as pending edits on the
                    // next partial save.
                    mySystemTime.isSaveSystemTme = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                OnProcess(2);

                // The payload sent here is the previous reply, because _Buffer is not reset. The
                // clock-type bytes come back at offsets 25 and 26.
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                    0x1C12,
                                    SubnetID,
                                    DeviceID,
                                    false,
                                    true,
                                    true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                     DeviceIP, this, false))
                {
                    //读取成功
                    mySystemTime.bytBroadCastTime = _Buffer[25];
                    // Stored as is. The save sends the two bytes back in the same order.
                    mySystemTime.bytClockType = _Buffer[26];
                    // For defaults, broadcast time is forced on regardless of the reply.
                    if (isReadDefaultConfig) mySystemTime.bytBroadCastTime = 0x01;
                    // Cleared last, after any default override, so the overridden value also
                    // counts as clean.
                    mySystemTime.isSaveBroadcastTme = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }

                OnProcess(3);

                _Buffer = null;
                // The reply fields line up with the save frame shifted by 26: start enable at 26,
                // month at 29, then time, week and day at 31 to 33. The end block follows at 34
                // and 37 to 41. The year bytes at 27-28 and 35-36 and the computed day bytes at 30
                // and 38 are not stored, because the save rebuilds them.
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                    0x1D1A,
                                    SubnetID,
                                    DeviceID,
                                    false,
                                    true,
                                    true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                    DeviceIP, this, false))
                {
                    //读取成功
                    mySummers.StartEnable = _Buffer[26];
                    mySummers.StartMonth = _Buffer[29];
                    mySummers.StartTime = _Buffer[31];
                    mySummers.StartWeek = _Buffer[32];
                    mySummers.StartDay = _Buffer[33];
                    mySummers.EndEnable = _Buffer[34];
                    mySummers.EndMonth = _Buffer[37];
                    mySummers.EndTime = _Buffer[39];
                    mySummers.EndWeek = _Buffer[40];
                    mySummers.EndDay = _Buffer[41];

                    // For defaults, only StartMonth, EndWeek and EndMonth are replaced. The
                    // remaining start/end fields keep the values from the reply.
                    if (isReadDefaultConfig)
                    {
                        mySummers.StartMonth = 4;
                        mySummers.EndWeek = 4;
                        mySummers.EndMonth = 10;
                    }
                    // Cleared after any override, so the loaded or default values are not written
                    // back unless they are edited.
                    mySummers.isSaveInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                OnProcess(4);
            }
            // Reported even when the FHBasic block was skipped, so progress jumps straight to 10
            // for the other pages.
            OnProcess(10);

            // Per-channel settings are read for a full read, FHBasic and FHOperation. Each failed
            // exchange returns false and leaves the channels already read in place.
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.FHBasic
            || PageIndex == DeviceReadPageDefine.FHOperation)
            {
                // LoopIDs run from 1 up to intMaxValue inclusive. Each pass issues at least five
                // requests, and up to two more depending on the device type.
                for (byte i = 1; i <= intMaxValue; i++)
                {
                    FHModuleChannel tempFHModuleChannel = null;
                    // Existing channels are reused by LoopID so bound views keep their objects;
                    // missing ones are created and added, which also hooks their change events.
                    if (myFHChannel.Count > 0 && myFHChannel.Where(p => p.LoopID == i).Count() > 0)
                    {

                        // The first channel with a matching LoopID is taken. Any duplicates with
                        // the same LoopID are left untouched.
                        tempFHModuleChannel = myFHChannel.Where(p => p.LoopID == i).FirstOrDefault();
                    }
                    else
                    {
                        // New channels carry the module's DeviceGuid and ProjectGuid. Adding one
                        // raises the module's collection handler, which subscribes to its changes.
                        tempFHModuleChannel = new FHModuleChannel(DeviceGuid, ProjectGuid);
                        tempFHModuleChannel.LoopID = i;
                        myFHChannel.Add(tempFHModuleChannel);
                    }

                    // The channel reads its own remark with the module's addressing. A failure
                    // there aborts the whole module read.
                    if (!tempFHModuleChannel.ReadChannelRemark(SubnetID, DeviceID, DeviceType, DeviceIP, this))
                    {
                        return false;
                    }

                    // Each channel takes a ten-step slot of progress starting at 10; channel 3
                    // reports 31 to 36.
                    OnProcess(10 + (i - 1) * 10 + 1);
                    // The enable, mode and temperature set points come from ReadFHChannelTestInfo,
                    // which shares the same addressing and default handling.
                    if (!ReadFHChannelTestInfo(i, tempFHModuleChannel))
                    {
                        return false;
                    }
                    OnProcess(10 + (i - 1) * 10 + 2);

                    // The only payload is the loop number, and the same number is passed again
                    // after the true argument.
                    _Buffer = new byte[1];
                    _Buffer[0] = i;
                    // Reply offsets line up with the 0x1C58 save frame shifted by 25: PIDEnable at
                    // 26 matches frame index 1. Reply byte 30 corresponds to the zero that the
                    // save puts at index 5, and it is skipped.
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1C5A,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //读取成功
                        tempFHModuleChannel.PIDEnable = _Buffer[26];
                        tempFHModuleChannel.MinPWM = _Buffer[27];
                        tempFHModuleChannel.WorkSpeed = _Buffer[28];
                        tempFHModuleChannel.WorkCycle = _Buffer[29];
                        tempFHModuleChannel.OutputInversion = _Buffer[31];
                        tempFHModuleChannel.StartTimeH = _Buffer[32];
                        tempFHModuleChannel.StartTimeM = _Buffer[33];
                        tempFHModuleChannel.EndTimeH = _Buffer[34];
                        tempFHModuleChannel.EndTimeM = _Buffer[35];
                        // For defaults, PIDEnable, WorkSpeed and the two start/end hours are
                        // replaced. MinPWM, WorkCycle, the minutes and the inversion byte keep the
                        // values from the reply.
                        if (isReadDefaultConfig)
                        {
                            tempFHModuleChannel.PIDEnable = 0x01;
                            tempFHModuleChannel.WorkSpeed = 0x04;
                            tempFHModuleChannel.StartTimeH = 0x08;
                            tempFHModuleChannel.EndTimeH = 0x11;
                        }

                        // Cleared for both real and default reads, so the working settings are
                        // only resent once edited or on a full write.
                        tempFHModuleChannel.isSaveWorkingSetting = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }

                    // MaxPWM is read only for day/night PWM types. It comes back at reply offset
                    // 26, which is the same position it takes at index 1 of the 0x1E00 save frame.
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingDayNightPWMDeviceType.Contains(DeviceType))
                    {
                        _Buffer = new byte[1];
                        _Buffer[0] = i;
                        if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1E02,
                                                                SubnetID,
                                                                DeviceID,
                                                                false,
                                                                true,
                                                                true,
                                                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, false))
                        {
                            //读取成功
                            tempFHModuleChannel.MaxPWM = _Buffer[26];
                            // The default replaces the reply value after it has been stored.
                            if (isReadDefaultConfig) tempFHModuleChannel.MaxPWM = 0x04;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    OnProcess(10 + (i - 1) * 10 + 3);
                    // SysEnable exists only on G2 types. It is stored from reply offset 26, the
                    // byte that follows the loop number.
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2DeviceType.Contains(DeviceType))
                    {
                        _Buffer = new byte[1];
                        _Buffer[0] = i;
                        if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D0A,
                                                                SubnetID,
                                                                DeviceID,
                                                                false,
                                                                true,
                                                                true,
                                                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                        {
                            //读取成功
                            tempFHModuleChannel.SysEnable = _Buffer[26];
                            // Replaced for defaults before the flag is cleared, so the default
                            // value counts as clean.
                            if (isReadDefaultConfig) tempFHModuleChannel.SysEnable = 0x07;
                            tempFHModuleChannel.isSaveSysEnable = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    OnProcess(10 + (i - 1) * 10 + 4);

                    _Buffer = new byte[1];
                    _Buffer[0] = i;
                    // This single reply carries mode, temperature source, the sensor and
                    // protection-sensor addresses, and the broadcast/max byte. Which offsets mean
                    // what depends on whether the device type is G1.
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1C56,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //读取成功

                        if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG1DeviceType.Contains(DeviceType))
                        {
                            tempFHModuleChannel.OperationMode = _Buffer[26];
                            tempFHModuleChannel.TemperatureSourceType = _Buffer[27];
                            tempFHModuleChannel.InternalSourceSensorID1 = _Buffer[28];

                            // The list is rebuilt with exactly one sensor with ID 1. The save
                            // reads index 0 of this list.
                            tempFHModuleChannel.mySensorInfo.Clear();
                            PanelAC.SensorInfo sensor = new PanelAC.SensorInfo(ProjectGuid);
                            sensor.ID = 1;
                            sensor.SetSubnetIDAndDeviceIDManual(_Buffer[29], _Buffer[30]);
                            sensor.ChannelID = _Buffer[31];
                            tempFHModuleChannel.mySensorInfo.Add(sensor);
                            // Both layouts keep the protection enable/type byte at 32 and the
                            // internal protection sensor at 33.
                            tempFHModuleChannel.ProtectionTemperatureEnableAndProtectionTemperatureType = _Buffer[32];
                            tempFHModuleChannel.ProtectionInternalSensorID = _Buffer[33];

                            // Also rebuilt with exactly one entry, from offsets 34 to 36, so that
                            // the save's index-0 access finds a sensor.
                            tempFHModuleChannel.myProtectionSensor.Clear();
                            PanelAC.SensorInfo pro = new PanelAC.SensorInfo(ProjectGuid);
                            pro.ID = 1;
                            pro.SetSubnetIDAndDeviceIDManual(_Buffer[34], _Buffer[35]);
                            pro.ChannelID = _Buffer[36];
                            tempFHModuleChannel.myProtectionSensor.Add(pro);

                            tempFHModuleChannel.BrocastTemperatureEnableAndMaxTemperature = _Buffer[37];
                            tempFHModuleChannel.TemperatureCompensation = _Buffer[38];
                            // The G1 layout puts this at offset 40, while the longer layout uses
                            // 44.
                            tempFHModuleChannel.ProtectionCurrentTemperature = _Buffer[40];
                        }
                        else
                        {
                            // Longer layout: offsets 26 to 38 match the G1 layout except that 38
                            // is the internal-source enable. It adds four internal sensor IDs at
                            // 39 to 42 and the current protection temperature at 44.
                            tempFHModuleChannel.OperationMode = _Buffer[26];
                            tempFHModuleChannel.TemperatureSourceType = _Buffer[27];

                            tempFHModuleChannel.ProtectionTemperatureEnableAndProtectionTemperatureType = _Buffer[32];
                            tempFHModuleChannel.ProtectionInternalSensorID = _Buffer[33];

                            tempFHModuleChannel.myProtectionSensor.Clear();
                            PanelAC.SensorInfo pro = new PanelAC.SensorInfo(ProjectGuid);
                            pro.ID = 1;
                            pro.SetSubnetIDAndDeviceIDManual(_Buffer[34], _Buffer[35]);
                            pro.ChannelID = _Buffer[36];
                            tempFHModuleChannel.myProtectionSensor.Add(pro);

                            tempFHModuleChannel.BrocastTemperatureEnableAndMaxTemperature = _Buffer[37];
                            tempFHModuleChannel.InternalSourceEnable = _Buffer[38];

                            // These four bytes map to save-frame indexes 14 to 17, shifted by 25
                            // like the rest of the reply.
                            tempFHModuleChannel.InternalSourceSensorID1 = _Buffer[39];
                            tempFHModuleChannel.InternalSourceSensorID2 = _Buffer[40];
                            tempFHModuleChannel.InternalSourceSensorID3 = _Buffer[41];
                            tempFHModuleChannel.InternalSourceSensorID4 = _Buffer[42];

                            tempFHModuleChannel.ProtectionCurrentTemperature = _Buffer[44];

                            // Day/night PWM types fetch four external sensors separately, three
                            // bytes each starting at 27, replacing the single sensor of the main
                            // reply.
                            if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingDayNightPWMDeviceType.Contains(DeviceType))
                            {
                                _Buffer = new byte[1];
                                _Buffer[0] = i;
                                if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D2E,
                                                                        SubnetID,
                                                                        DeviceID,
                                                                        false,
                                                                        true,
                                                                        true,
                                                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                                {
                                    //读取成功

                                    tempFHModuleChannel.mySensorInfo.Clear();
                                    tempFHModuleChannel.ExternalSourceEnable = _Buffer[26];

                                    // Sensor j takes three bytes starting at 27 + 3*(j-1). Sensor
                                    // 2 reads 30, 31 and 32, and sensor 4 reads 36, 37 and 38.
                                    for (byte j = 1; j <= 4; j++)
                                    {
                                        PanelAC.SensorInfo temp = new PanelAC.SensorInfo(ProjectGuid);
                                        temp.ID = j;
                                        temp.SetSubnetIDAndDeviceIDManual(_Buffer[27 + (j - 1) * 3], _Buffer[28 + (j - 1) * 3]);
                                        temp.ChannelID = _Buffer[29 + (j - 1) * 3];
                                        tempFHModuleChannel.mySensorInfo.Add(temp);
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Other non-G1 types keep the single external sensor at offsets 29
                                // to 31, which is the same position the G1 layout uses.
                                tempFHModuleChannel.mySensorInfo.Clear();
                                PanelAC.SensorInfo temp = new PanelAC.SensorInfo(ProjectGuid);
                                temp.ID = 1;
                                temp.SetSubnetIDAndDeviceIDManual(_Buffer[29], _Buffer[30]);
                                temp.ChannelID = _Buffer[31];
                                tempFHModuleChannel.mySensorInfo.Add(temp);
                            }


                        }

                        // Applied after either layout has been parsed, so a default read ends with
                        // the same broadcast/max byte on every device type.
                        if (isReadDefaultConfig)
                        {
                            tempFHModuleChannel.BrocastTemperatureEnableAndMaxTemperature = 0x28;
                        }

                        // Cleared only after the optional external-sensor request has also
                        // succeeded. An early return leaves the flag unchanged.
                        tempFHModuleChannel.isSaveOperationAndSensorSetting = false;
                        CommonFunction.TimeBetwnNext(10, this);

                    }
                    else
                    {
                        return false;
                    }

                    OnProcess(10 + (i - 1) * 10 + 5);

                    _Buffer = new byte[1];
                    _Buffer[0] = i;
                    // Flush settings come back with the timer enable at 26 and the item mask at
                    // 27, followed by three groups of hour, minute and interval at 28-30, 31-33
                    // and 34-36. This matches save-frame indexes 1 to 11.
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1C62,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //读取成功
                        tempFHModuleChannel.TimerFlushEnable = _Buffer[26];
                        tempFHModuleChannel.TimerFlushItemEnable = _Buffer[27];
                        tempFHModuleChannel.Flush1StartTimeHour = _Buffer[28];
                        tempFHModuleChannel.Flush1StartTimeMinute = _Buffer[29];
                        tempFHModuleChannel.Flush1Interval = _Buffer[30];
                        tempFHModuleChannel.Flush2StartTimeHour = _Buffer[31];
                        tempFHModuleChannel.Flush2StartTimeMinute = _Buffer[32];
                        tempFHModuleChannel.Flush2Interval = _Buffer[33];
                        tempFHModuleChannel.Flush3StartTimeHour = _Buffer[34];
                        tempFHModuleChannel.Flush3StartTimeMinute = _Buffer[35];
                        tempFHModuleChannel.Flush3Interval = _Buffer[36];

                        // Cleared after a successful read, so the flush block is only resent once
                        // it is edited or on a full write.
                        tempFHModuleChannel.isSaveFlushSetting = false;                        
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                    OnProcess(10 + (i - 1) * 10 + 6);
                }
            }

            // Reached after every channel has been read or skipped, before the operation-page
            // data.
            OnProcess(70);

            // The operation section runs for a full read or FHOperation only, so an FHBasic read
            // leaves these values as they were.
            if (PageIndex == DeviceReadPageDefine.AllInfo
             || PageIndex == DeviceReadPageDefine.FHOperation)
            {
                _Buffer = null;
                // Cleared before the request so a failed read leaves the list empty rather than
                // stale.
                ChannelSysSetting.Clear();
                if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1C6E,
                                                        SubnetID,
                                                        DeviceID,
                                                        false,
                                                        true,
                                                        true,
                                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //读取成功
                    for (int i = 0; i < 6; i++)
                    {
                        ChannelSysSetting.Add(_Buffer[25 + i]);
                    }

                    isSaveChannelSysSetting = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                OnProcess(71);

                _Buffer = null;
                // The host reply has enable, channel and slave enable at 25 to 27, then four
                // three-byte slave addresses. The save frame uses the same order, starting at
                // index 0.
                if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1CE6,
                                                        SubnetID,
                                                        DeviceID,
                                                        false,
                                                        true,
                                                        true,
                                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //读取成功
                    myHostInfo.HostEnable = _Buffer[25];
                    myHostInfo.HostChannel = _Buffer[26];
                    // For defaults only HostChannel is forced. The enables and slave addresses
                    // keep the values from the reply.
                    if (isReadDefaultConfig) myHostInfo.HostChannel = 0x01;
                    myHostInfo.SlaveEnable = _Buffer[27];
                    // Clear raises Reset, which HostInfo ignores. Each of the four Adds below
                    // hooks the new slave entry.
                    myHostInfo.mySlaveList.Clear();
                    for (byte i = 1; i <= 4; i++)
                    {
                        PanelAC.SensorInfo sensor = new PanelAC.SensorInfo(ProjectGuid);
                        sensor.ID = i;
                        // Slave i starts at 28 + 3*(i-1). Slave 1 reads 28 to 30, and slave 4
                        // reads 37 to 39.
                        sensor.SetSubnetIDAndDeviceIDManual(_Buffer[28 + (i - 1) * 3], _Buffer[29 + (i - 1) * 3]);
                        sensor.ChannelID = _Buffer[30 + (i - 1) * 3];
                        myHostInfo.mySlaveList.Add(sensor);
                    }
                    // Cleared after the slave list is rebuilt, so loading it does not count as an
                    // edit.
                    myHostInfo.isSaveSlaveInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                OnProcess(72);
                // Only types with an outdoor sensor read its settings block. The sensor-count
                // request below runs for every type.
                if (FloorHeatingDeviceTypeList.WithOutdoorSensorDeviceType.Contains(DeviceType))
                {
                    if (!myOutdoorSensor.ReadOutdoorSensor(SubnetID, DeviceID, DeviceType, DeviceIP, this))
                    {
                        return false;
                    }
                }
                OnProcess(73);

                _Buffer = null;
                // Offset 25 holds the sensor temperature type and offset 26 the number of sensor
                // entries that follow.
                if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D12,
                                                        SubnetID,
                                                        DeviceID,
                                                        false,
                                                        true,
                                                        true,
                                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //读取成功
                    myOutdoorSensor.SensorTemperatureType = _Buffer[25];
                    myOutdoorSensor.SensorCount = _Buffer[26];
                    // The count is capped at 15, bounding the per-sensor requests that follow.
                    if (myOutdoorSensor.SensorCount > 15) myOutdoorSensor.SensorCount = 15;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                OnProcess(74);
                // The sensor list is rebuilt from scratch; with a count of zero it stays empty.
                myOutdoorSensor.mySensorInfo.Clear();
                // i is a byte, so the cap also keeps this condition from being true for ever,
                // which a count of 255 would cause. A count of 3 requests sensors 1, 2 and 3.
                for (byte i = 1; i <= myOutdoorSensor.SensorCount; i++)
                {
                    _Buffer = new byte[1];
                    _Buffer[0] = i;
                    // Each request carries the sensor number. The reply's fields line up with the
                    // 0x1D14 save frame shifted by 25, so byte 26 matches frame index 1.
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D16,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, false))
                    {
                        //读取成功
                        FHModule.FHSensorInfo temp = new FHSensorInfo();
                        temp.ID = i;
                        temp.DataTmp.Clear();
                        // The eight data bytes at 26 to 33 are kept, because the save copies
                        // exactly eight of them back.
                        for (int j = 0; j <= 7; j++) temp.DataTmp.Add(_Buffer[26 + j]);
                        temp.Compensation = _Buffer[35];
                        Byte[] buffer = new byte[20];
                        // Copies the 20 name bytes at offsets 36 to 55, which match save-frame
                        // indexes 11 to 30.
                        Array.Copy(_Buffer, 36, buffer, 0, 20);
                        temp.Name = CommonFunction.Byte2String(buffer);
                        temp.DS18B20ID = _Buffer[56];
                        temp.CurrentTemperature = _Buffer[57];
                        // Offset 34 corresponds to save-frame index 9, which the save leaves as
                        // zero. The status is therefore read but never written back.
                        temp.CurrentStatus = _Buffer[34];

                        // Set before the entry is added, so the new entry starts clean.
                        temp.isSaveInfo = false;
                        myOutdoorSensor.mySensorInfo.Add(temp);
                        CommonFunction.TimeBetwnNext(10, this);

                    }
                    else
                    {
                        return false;
                    }
                }
                OnProcess(75);
            }

            // Targets, target enables and pumps are read for a full read or FHAdvance only.
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.FHAdvance)
            {
                // Only G2 types have the two target-enable bytes, at reply offsets 25 and 26.
                if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2DeviceType.Contains(DeviceType))
                {
                    _Buffer = null;
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1CEA,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        //读取成功
                        FHTargetEnable = _Buffer[25];
                        RelayTargetEnable = _Buffer[26];
                        isSaveChannelTargetEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Targets are read for every channel already in the list, four pages of five for
                // the first set and, on G2, two pages of five for the second. Each request echoes
                // loop, page and index so the reply can be matched.
                for (byte i = 0; i < myFHChannel.Count; i++)
                {
                    // Covers every channel in the list, including any that the channel section did
                    // not read in this call.
                    FHModuleChannel temp = myFHChannel[i];
                    // After a successful read each channel holds 20 targets, ordered by page and
                    // then by index. The save walks them in that order.
                    temp.myTargets1.Clear();
                    for (byte k = 0; k < 4; k++)  //目标为4页
                    {
                        for (byte j = 0; j < 5; j++) //目标数5个
                        {
                            // Each target carries the channel's FunctionGuid and is tagged with
                            // LoopID, page and index before its request is sent.
                            ControlTargets tempTarget = new ControlTargets(ProjectGuid, temp.FunctionGuid);
                            tempTarget.KeyID = (byte)temp.LoopID;
                            tempTarget.FunctionID = k;
                            tempTarget.ID = j;
                            _Buffer = new byte[3];
                            // The request payload is loop, page and index, the same three values
                            // that are passed after the true argument.
                            _Buffer[0] = (byte)temp.LoopID;
                            _Buffer[1] = k;
                            _Buffer[2] = j;
                            if (HDLUDP.AddBufToSndList(ref _Buffer,
                                        0x1CE2,
                                        SubnetID,
                                        DeviceID,
                                        false,
                                        true,
                                        true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)temp.LoopID, k, j, false))
                            {
                                tempTarget.ID = j;
                                // Reply bytes 25 to 27 hold the echoed loop, page and index, so
                                // the target fields start at 28. The layout is type, subnet,
                                // device and four parameters, matching save-frame indexes 3 to 9.
                                tempTarget.Type = _Buffer[28];
                                tempTarget.SetSubnetIDAndDeviceID(_Buffer[29], _Buffer[30], this);
                                tempTarget.Param1 = _Buffer[31];
                                tempTarget.Param2 = _Buffer[32];
                                tempTarget.Param3 = _Buffer[33];
                                tempTarget.Param4 = _Buffer[34];

                                // Cleared per target, so a following full write skips targets
                                // whose type is 0 or 0xFF, and a partial save sends only the
                                // edited ones.
                                tempTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                            {
                                return false;
                            }
                            // A target is added only after its reply has been parsed. If a request
                            // fails, the method returns with this channel's list partly rebuilt.
                            temp.myTargets1.Add(tempTarget);
                        }
                    }
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2DeviceType.Contains(DeviceType))
                    {
                        // The second set exists only on G2 types: two pages of five, giving 10 per
                        // channel. It uses its own read command and the same reply layout.
                        temp.myTargets2.Clear();
                        for (byte k = 0; k < 2; k++)
                        {
                            for (byte j = 0; j < 5; j++)
                            {
                                ControlTargets tempTarget = new ControlTargets(ProjectGuid, temp.FunctionGuid);
                                tempTarget.ID = j;
                                tempTarget.KeyID = (byte)temp.LoopID;
                                tempTarget.FunctionID = k;
                                _Buffer = new byte[3];
                                _Buffer[0] = (byte)temp.LoopID;
                                _Buffer[1] = k;
                                _Buffer[2] = j;

                                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                            0x1CEE,
                                            SubnetID,
                                            DeviceID,
                                            false,
                                            true,
                                            true,
                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)temp.LoopID, k, j, false))
                                {
                                    tempTarget.Type = _Buffer[28];
                                    tempTarget.SetSubnetIDAndDeviceID(_Buffer[29], _Buffer[30], this);
                                    tempTarget.Param1 = _Buffer[31];
                                    tempTarget.Param2 = _Buffer[32];
                                    tempTarget.Param3 = _Buffer[33];
                                    tempTarget.Param4 = _Buffer[34];
                                    tempTarget.isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else
                                {
                                    return false;
                                }
                                temp.myTargets2.Add(tempTarget);
                            }
                        }
                    }
                    // Progress here counts up from 75 per channel and may overlap the pump steps
                    // at 82 and after.
                    OnProcess(75 + i);
                }

                // Pumps are read only for the pump-capable G2 types. PumpsEnable comes from offset
                // 25.
                if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2HaPumpDeviceType.Contains(DeviceType))
                {
                    _Buffer = null;
                    if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D22,
                                                            SubnetID,
                                                            DeviceID,
                                                            false,
                                                            true,
                                                            true,
                                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        //读取成功
                        PumpsEnable = _Buffer[25];
                        isSavePumpsEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                    // Pump progress starts at 82, and each pump then reports 83 plus its number.
                    OnProcess(82);

                    // Pumps 0 to 6 are read in turn, each with two targets for the true state
                    // (selector 0) and two for the false state (selector 1).
                    myPumps.Clear();
                    for (byte i = 0; i <= 6; i++)
                    {
                        _Buffer = new byte[1];
                        _Buffer[0] = i;
                        if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D26,
                                                                SubnetID,
                                                                DeviceID,
                                                                false,
                                                                true,
                                                                true,
                                                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, false))
                        {
                            //读取成功
                            FHModule.Pumps temp = new Pumps();
                            temp.ID = i;
                            temp.Enable = _Buffer[26];
                            // Stored as read. Pump 6's mask is replaced by 0x3F when it is saved.
                            temp.ChooseChns = _Buffer[27];
                            // Delays arrive as two big-endian bytes, so 1 and 44 give 300; the
                            // save path splits them the same way.
                            temp.TrueDelay = _Buffer[28] * 256 + _Buffer[29];
                            temp.FalseDelay = _Buffer[30] * 256 + _Buffer[31];
                            temp.TrueTargets.Clear();
                            CommonFunction.TimeBetwnNext(10, this);
                            // Selector 0 fills TrueTargets with indexes 0 and 1. Each reply uses
                            // the same target layout as the channel targets, starting at 28.
                            for (byte j = 0; j < 2; j++)
                            {
                                _Buffer = new byte[3];
                                _Buffer[0] = i;
                                _Buffer[1] = 0;
                                _Buffer[2] = j;
                                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                            0x1D2A,
                                            SubnetID,
                                            DeviceID,
                                            false,
                                            true,
                                            true,
                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, (byte)0, j, false))
                                {
                                    //读取成功
                                    ControlTargets tempTarget = new ControlTargets(ProjectGuid, Guid.Empty);
                                    tempTarget.ID = j;
                                    tempTarget.Type = _Buffer[28];
                                    tempTarget.SetSubnetIDAndDeviceID(_Buffer[29], _Buffer[30], this);
                                    tempTarget.Param1 = _Buffer[31];
                                    tempTarget.Param2 = _Buffer[32];
                                    tempTarget.Param3 = _Buffer[33];
                                    tempTarget.Param4 = _Buffer[34];
                                    tempTarget.isSaveTargets = false;
                                    temp.TrueTargets.Add(tempTarget);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else
                                {
                                    return false;
                                }
                            }

                            // Selector 1 fills FalseTargets with the same two indexes, using the
                            // same command.
                            temp.FalseTargets.Clear();
                            for (byte j = 0; j < 2; j++)
                            {
                                _Buffer = new byte[3];
                                _Buffer[0] = i;
                                _Buffer[1] = 1;
                                _Buffer[2] = j;
                                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                            0x1D2A,
                                            SubnetID,
                                            DeviceID,
                                            false,
                                            true,
                                            true,
                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, (byte)1, j, false))
                                {
                                    ControlTargets tempTarget = new ControlTargets(ProjectGuid, Guid.Empty);
                                    tempTarget.ID = j; //编号
                                    tempTarget.Type = _Buffer[28];
                                    tempTarget.SetSubnetIDAndDeviceID(_Buffer[29], _Buffer[30], this);
                                    tempTarget.Param1 = _Buffer[31];
                                    tempTarget.Param2 = _Buffer[32];
                                    tempTarget.Param3 = _Buffer[33];
                                    tempTarget.Param4 = _Buffer[34];
                                    tempTarget.isSaveTargets = false;
                                    temp.FalseTargets.Add(tempTarget);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            // A pump is added only after all four of its target reads succeed, so
                            // a failure leaves myPumps holding only the pumps before it.
                            myPumps.Add(temp);
                        }
                        else
                        {
                            return false;
                        }
                        // Pump 0 reports 83 and pump 6 reports 89.
                        OnProcess(83 + i);
                    }

                }
            }           

            // The base class reads its own pages last, after everything device-specific has
            // succeeded.
            if (!base.ReadDeviceConfig(PageIndex))
            {
                return false;
            }
            // Reported only after the base class's own pages have also been read.
            OnProcess(100);
            _Buffer = null;
            return true;

        }

        /// <summary>
        /// Writes each block in turn and returns false at the first exchange that fails, except for
        /// pump targets. Flags for blocks already written stay cleared.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            Byte[] _Buffer = null;

            // Common settings are written first; if that fails nothing device-specific is sent.
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);

            // Each block below is sent on a full write or when its own dirty flag is set, and
            // clears that flag only after the device acknowledges; any failed send returns false
            // and leaves later blocks unsaved.
            if (PageIndex == DeviceReadPageDefine.AllInfo
               || mySystemTime.isSaveSystemTme)
            {
                // Seven bytes: the six clock values followed by Week. The read path does not set
                // Week from a reply.
                _Buffer = new byte[]{
                        mySystemTime.Year,
                        mySystemTime.Month,
                        mySystemTime.Day,
                        mySystemTime.Hour,
                        mySystemTime.Minute,
                        mySystemTime.Second,
                        mySystemTime.Week
                    };
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0xD99C,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //保存成功
                    mySystemTime.isSaveSystemTme = false;
                    // Saves pass 20 to TimeBetwnNext where reads pass 10.
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            OnProcess(2);
            if (PageIndex == DeviceReadPageDefine.AllInfo
             || mySystemTime.isSaveBroadcastTme)
            {
                // Two bytes in the same order the read stores them: broadcast time, then clock
                // type.
                _Buffer = new byte[] { mySystemTime.bytBroadCastTime,
                                        mySystemTime.bytClockType };
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1C10,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //保存成功

                    mySystemTime.isSaveBroadcastTme = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
                // Reported only when this block ran, so a partial save that skips it goes from 2
                // straight to the next value.
                OnProcess(3);
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo
             || mySummers.isSaveInfo)
            {
                // The year is sent as two bytes, high then low, taken from the current clock
                // rather than stored; for 2024 that gives 7 and 232 (7*256+232). The read side
                // never keeps these bytes.
                _Buffer = new byte[]{
                                            mySummers.StartEnable,
                                            Convert.ToByte(DateTime.Now.Year/256),
                                                Convert.ToByte(DateTime.Now.Year % 256),
                                            mySummers.StartMonth,
                                            0x00,
                                            mySummers.StartTime,
                                            mySummers.StartWeek,
                                            mySummers.StartDay,

                                            mySummers.EndEnable,
                                            Convert.ToByte(DateTime.Now.Year/256),
                                            Convert.ToByte(DateTime.Now.Year % 256),
                                            mySummers.EndMonth,
                                            0x00,
                                            mySummers.EndTime,
                                            mySummers.EndWeek,
                                            mySummers.EndDay,
                                            };
                // The start and end blocks each carry an unused day-of-month byte at offsets 4 and
                // 12; they are computed here from month (3/11), day (7/15) and week plus one
                // (6/14), so the device gets a concrete date for the current year. Changing the
                // array layout above moves these offsets too.
                _Buffer[4] = CommonFunction.GetDayofMonth(_Buffer[3],_Buffer[7], Convert.ToByte(_Buffer[6] + 1));
                _Buffer[12] = CommonFunction.GetDayofMonth(_Buffer[11], _Buffer[15], Convert.ToByte(_Buffer[14] + 1));
                // The 16-byte frame is sent without a trailing argument list, unlike the
                // per-channel frames.
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1D18,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //保存成功
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
                OnProcess(4);
            }
            // The outdoor sensor's own settings are written only for types that have one.
            if (FloorHeatingDeviceTypeList.WithOutdoorSensorDeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || myOutdoorSensor.isSaveOutdoorSensorID)
                {
                    // Four bytes: enable, sensor ID, compensation and the current temperature
                    // value.
                    _Buffer = new byte[]{
                                            myOutdoorSensor.Enable,
                                            myOutdoorSensor.SensorID,
                                            myOutdoorSensor.TemperatueCompensation,
                                            myOutdoorSensor.Currentemperature
                                        };
                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                                    0x1D04,
                                    SubnetID,
                                    DeviceID,
                                    false,
                                    true,
                                    true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        //保存成功
                        myOutdoorSensor.isSaveOutdoorSensorID = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            OnProcess(5);
            // Each sensor entry is checked independently. A full write sends every entry in the
            // list, and a partial save sends only the flagged ones.
            for (byte i = 0; i < myOutdoorSensor.mySensorInfo.Count; i++)
            {
                FHSensorInfo temp = myOutdoorSensor.mySensorInfo[i];
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || temp.isSaveInfo)
                {
                    // 32-byte frame: ID at 0, data at 1 to 8, a zero at 9, compensation at 10, the
                    // name at 11 to 30 and DS18B20ID at 31.
                    _Buffer = new byte[32];
                    _Buffer[0] = temp.ID;
                    // DataTmp must hold at least eight bytes, as a read fills it; fewer throws
                    // here.
                    for (int j = 0; j < 8; j++) _Buffer[1 + j] = temp.DataTmp[j];
                    _Buffer[10] = temp.Compensation;
                    Byte[] byteName = CommonFunction.StringToByte(temp.Name);
                    // Names longer than 20 bytes are cut; shorter ones leave the rest of the field
                    // zero.
                    if (byteName.Length > 20) Array.Copy(byteName, 0, _Buffer, 11, 20);
                    else Array.Copy(byteName, 0, _Buffer, 11, byteName.Length);
                    _Buffer[31] = temp.DS18B20ID;

                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                                    0x1D14,
                                    SubnetID,
                                    DeviceID,
                                    false,
                                    true,
                                    true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true))
                    {
                        //保存成功
                        temp.isSaveInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);

                    }
                    else
                    {
                        return false;
                    }
                }
            }
            OnProcess(6);
            // Channel progress starts at 10. Channel index i reports 10 + i*5 plus 1 to 7, so
            // channel index 2 reports 21 to 27.
            OnProcess(10);
            // Channels are written in list order. Each channel's blocks go in a fixed sequence:
            // name, working control, SysEnable, working setting, operation and sensors, flush,
            // then both target sets.
            for (int i = 0; i < myFHChannel.Count; i++)
            {
                FHModuleChannel tempFHModuleChannel = myFHChannel[i];

                // The name frame is sent on a full write or when the channel's name flag is set.
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || tempFHModuleChannel.isSaveName)
                {
                    // 21 bytes: the loop number at 0, followed by the name field at 1 to 20.
                    _Buffer = new byte[21];
                    _Buffer[0] = (byte)tempFHModuleChannel.LoopID;
                    Byte[] byteNameBuffer1 = new byte[20];
                    // The name is encoded to two-byte units and clipped to 20 bytes, so a longer
                    // name is cut and a shorter one is zero-padded in the 21-byte frame.
                    byteNameBuffer1 = CommonFunction.StringTo2Byte(tempFHModuleChannel.Name, true);

                    if (byteNameBuffer1.Length > 20)
                    {
                        Array.Copy(byteNameBuffer1, 0, _Buffer, 1, 20);
                    }
                    else
                    {
                        Array.Copy(byteNameBuffer1, 0, _Buffer, 1, byteNameBuffer1.Length);
                    }

                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1D00,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        //保存成功
                        tempFHModuleChannel.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                OnProcess(10 + i * 5 + 1);
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || tempFHModuleChannel.isSaveWorkingControl)
                {
                    // Delegates to SaveFHChannelTestInfo, which clears isSaveWorkingControl
                    // itself. A false result aborts the whole save.
                    if (!SaveFHChannelTestInfo(tempFHModuleChannel)) return false;
                }

                OnProcess(10 + i * 5 + 2);
                if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2DeviceType.Contains(DeviceType))
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo
                     || tempFHModuleChannel.isSaveSysEnable)
                    {
                        // Two bytes, loop and SysEnable, sent only for G2 types.
                        _Buffer = new byte[]{
                                            (byte)tempFHModuleChannel.LoopID,
                                            tempFHModuleChannel.SysEnable,
                                        };
                        if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1D08,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                        {
                            //保存成功
                            tempFHModuleChannel.isSaveSysEnable = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || tempFHModuleChannel.isSaveWorkingSetting)
                {
                    // 11 bytes with the loop number first and a fixed zero at index 5. Without
                    // that zero, the fields after it would shift away from the positions the read
                    // parses.
                    _Buffer = new byte[]{
                                        (byte)tempFHModuleChannel.LoopID,
                                        tempFHModuleChannel.PIDEnable,
                                        tempFHModuleChannel.MinPWM,
                                        tempFHModuleChannel.WorkSpeed,
                                        tempFHModuleChannel.WorkCycle,
                                        0x00,
                                        tempFHModuleChannel.OutputInversion,
                                        tempFHModuleChannel.StartTimeH,
                                        tempFHModuleChannel.StartTimeM,
                                        tempFHModuleChannel.EndTimeH,
                                        tempFHModuleChannel.EndTimeM,
                                    };
                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                            0x1C58,
                            SubnetID,
                            DeviceID,
                            false,
                            true,
                            true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //保存成功
                        tempFHModuleChannel.isSaveWorkingSetting = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    // The MaxPWM frame is tied to the working-setting flag and goes out right
                    // after it, but only for day/night PWM types.
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingDayNightPWMDeviceType.Contains(DeviceType))
                    {
                        _Buffer = new byte[]{
                                        (byte)tempFHModuleChannel.LoopID,
                                        tempFHModuleChannel.MaxPWM,                                      
                                    };
                        if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1E00,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                        {
                            //保存成功
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }


                }
                OnProcess(10 + i * 5 + 3);

                // Operation and sensor settings go out as one frame. Its length depends on the
                // device type: 18 bytes for the long layout, 14 for G1.
                if (PageIndex == DeviceReadPageDefine.AllInfo
                || tempFHModuleChannel.isSaveOperationAndSensorSetting)
                {
                    // This is the long layout; for G1 devices it is replaced below by the shorter
                    // one, whose byte 13 is temperature compensation rather than internal-source
                    // enable. Both read sensor index 0 and throw if the lists are empty, so a read
                    // must have filled them first.
                    _Buffer = new byte[]{
                                        (byte)tempFHModuleChannel.LoopID,
                                        tempFHModuleChannel.OperationMode,
                                        tempFHModuleChannel.TemperatureSourceType,
                                        tempFHModuleChannel.InternalSourceSensorID1,
                                        tempFHModuleChannel.mySensorInfo[0].SubnetID,
                                        tempFHModuleChannel.mySensorInfo[0].DeviceID,
                                        tempFHModuleChannel.mySensorInfo[0].ChannelID,
                                        tempFHModuleChannel.ProtectionTemperatureEnableAndProtectionTemperatureType,
                                        tempFHModuleChannel.ProtectionInternalSensorID,
                                        tempFHModuleChannel.myProtectionSensor[0].SubnetID,
                                        tempFHModuleChannel.myProtectionSensor[0].DeviceID,
                                        tempFHModuleChannel.myProtectionSensor[0].ChannelID,
                                        tempFHModuleChannel.BrocastTemperatureEnableAndMaxTemperature,
                                        tempFHModuleChannel.InternalSourceEnable,
                                        tempFHModuleChannel.InternalSourceSensorID1,                                 
                                        tempFHModuleChannel.InternalSourceSensorID2,
                                        tempFHModuleChannel.InternalSourceSensorID3,
                                        tempFHModuleChannel.InternalSourceSensorID4
                                        };
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG1DeviceType.Contains(DeviceType))
                    {
                        // The G1 frame stops after the broadcast/max byte and compensation, which
                        // mirrors the read's G1 offsets 26 to 38 shifted by 25.
                        _Buffer = new byte[]{
                                       (byte)tempFHModuleChannel.LoopID,
                                        tempFHModuleChannel.OperationMode,
                                        tempFHModuleChannel.TemperatureSourceType,
                                        tempFHModuleChannel.InternalSourceSensorID1,
                                        tempFHModuleChannel.mySensorInfo[0].SubnetID,
                                        tempFHModuleChannel.mySensorInfo[0].DeviceID,
                                        tempFHModuleChannel.mySensorInfo[0].ChannelID,
                                        tempFHModuleChannel.ProtectionTemperatureEnableAndProtectionTemperatureType,
                                        tempFHModuleChannel.ProtectionInternalSensorID,
                                        tempFHModuleChannel.myProtectionSensor[0].SubnetID,
                                        tempFHModuleChannel.myProtectionSensor[0].DeviceID,
                                        tempFHModuleChannel.myProtectionSensor[0].ChannelID,
                                        tempFHModuleChannel.BrocastTemperatureEnableAndMaxTemperature,
                                        tempFHModuleChannel.TemperatureCompensation,
                                        };
                    }
                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                       0x1C54,
                       SubnetID,
                       DeviceID,
                       false,
                       true,
                       true,
                       CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //保存成功        
                        tempFHModuleChannel.isSaveOperationAndSensorSetting = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingDayNightPWMDeviceType.Contains(DeviceType))
                    {
                        // Fourteen bytes hold loop, enable and four sensors of three bytes each;
                        // more than four sensors in the list would overrun the buffer.
                        _Buffer = new byte[14];
                        _Buffer[0] = (byte)tempFHModuleChannel.LoopID;
                        _Buffer[1] = tempFHModuleChannel.ExternalSourceEnable;
                        // Sensor j fills bytes 2 + 3j to 4 + 3j. After a day/night read the list
                        // holds four sensors, which fill bytes 2 to 13 exactly.
                        for (int j = 0; j < tempFHModuleChannel.mySensorInfo.Count; j++)
                        {
                            PanelAC.SensorInfo temp = tempFHModuleChannel.mySensorInfo[j];
                            _Buffer[2 + 3 * j] = temp.SubnetID;
                            _Buffer[3 + 3 * j] = temp.DeviceID;
                            _Buffer[4 + 3 * j] = temp.ChannelID;

                        }
                        if (HDLUDP.AddBufToSndList(ref _Buffer,
                                   0x1D2C,
                                   SubnetID,
                                   DeviceID,
                                   false,
                                   true,
                                   true,
                                   CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                        {
                            //保存成功
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                OnProcess(10 + i * 5 + 4);
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || tempFHModuleChannel.isSaveFlushSetting)
                {
                    // 12 bytes: the loop number, the two enables, then three groups of hour,
                    // minute and interval.
                    _Buffer = new byte[]{
                                (byte)tempFHModuleChannel.LoopID,
                                tempFHModuleChannel.TimerFlushEnable,
                                tempFHModuleChannel.TimerFlushItemEnable,
                                tempFHModuleChannel.Flush1StartTimeHour,
                                tempFHModuleChannel.Flush1StartTimeMinute,
                                tempFHModuleChannel.Flush1Interval,
                                tempFHModuleChannel.Flush2StartTimeHour,
                                tempFHModuleChannel.Flush2StartTimeMinute,
                                tempFHModuleChannel.Flush2Interval,
                                tempFHModuleChannel.Flush3StartTimeHour,
                                tempFHModuleChannel.Flush3StartTimeMinute,
                                tempFHModuleChannel.Flush3Interval,

                            };
                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                                0x1C60,
                                SubnetID,
                                DeviceID,
                                false,
                                true,
                                true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
                    {
                        //保存成功

                        tempFHModuleChannel.isSaveFlushSetting = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                OnProcess(10 + i * 5 + 5);

                // Targets are written one frame each, in list order, using the same
                // loop/page/index echo as the read.
                int index = 0;
                while (index < tempFHModuleChannel.myTargets1.Count)
                {
                    ControlTargets tempTarget = tempFHModuleChannel.myTargets1[index];
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tempTarget.isSaveTargets)
                    {
                        // On a full write, targets whose type is 0 or 0xFF are not sent and are
                        // just marked clean; a partial save still sends them if they were flagged.
                        if (PageIndex == DeviceReadPageDefine.AllInfo && (tempTarget.Type == 0 || tempTarget.Type == 0xff))
                        {
                            tempTarget.isSaveTargets = false;
                        }
                        else
                        {
                            // Ten bytes: key, function, index, type, subnet, device and four
                            // parameters. This is the reply layout from offset 25 onwards.
                            _Buffer = new byte[10];
                            _Buffer[0] = tempTarget.KeyID;
                            _Buffer[1] = tempTarget.FunctionID;
                            _Buffer[2] = (byte)tempTarget.ID;
                            _Buffer[3] = tempTarget.Type;
                            _Buffer[4] = tempTarget.SubnetID;
                            _Buffer[5] = tempTarget.DeviceID;
                            _Buffer[6] = tempTarget.Param1;
                            _Buffer[7] = tempTarget.Param2;
                            _Buffer[8] = tempTarget.Param3;
                            _Buffer[9] = tempTarget.Param4;
                            // The three values after true repeat the key, function and index from
                            // the frame.
                            if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1CE0, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], _Buffer[1], _Buffer[2], false))
                            {
                                tempTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    index++;
                }
                OnProcess(10 + i * 5 + 6);
                index = 0;
                // The second target set is walked even on non-G2 types, but it is empty there
                // because only a G2 read fills it.
                while (index < tempFHModuleChannel.myTargets2.Count)
                {
                    ControlTargets tempTarget = tempFHModuleChannel.myTargets2[index];
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tempTarget.isSaveTargets)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo && (tempTarget.Type == 0 || tempTarget.Type == 0xff))
                        {
                            tempTarget.isSaveTargets = false;
                        }
                        else
                        {
                            _Buffer = new byte[10];
                            _Buffer[0] = tempTarget.KeyID;
                            _Buffer[1] = tempTarget.FunctionID;
                            _Buffer[2] = (byte)tempTarget.ID;
                            _Buffer[3] = tempTarget.Type;
                            _Buffer[4] = tempTarget.SubnetID;
                            _Buffer[5] = tempTarget.DeviceID;
                            _Buffer[6] = tempTarget.Param1;
                            _Buffer[7] = tempTarget.Param2;
                            _Buffer[8] = tempTarget.Param3;
                            _Buffer[9] = tempTarget.Param4;
                            // Uses the same frame layout as the first set, sent with the second
                            // set's own command.
                            if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1CEC, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], _Buffer[1], _Buffer[2], false))
                            {
                                tempTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                            {
                                return false;
                            }

                        }
                    }
                    index++;
                }
                OnProcess(10 + i * 5 + 7);
            }
            if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2DeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo
                 || isSaveChannelTargetEnable)
                {
                    // A separate array is used, so _Buffer keeps the previous value here.
                    Byte[] enableFlags = new byte[2];
                    enableFlags[0] = FHTargetEnable;
                    enableFlags[1] = RelayTargetEnable;
                    if (HDLUDP.AddBufToSndList(ref enableFlags,
                                        0x1CE8,
                                        SubnetID,
                                        DeviceID,
                                        false,
                                        true,
                                        true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        isSaveChannelTargetEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // The remaining progress steps are fixed values that do not depend on how many
            // channels were written.
            OnProcess(38);
            OnProcess(40);

            if (PageIndex == DeviceReadPageDefine.AllInfo
                 || isSaveChannelSysSetting)
            {
                // The payload is whatever ChannelSysSetting holds; after a read that is six bytes,
                // and an empty list sends an empty payload.
                _Buffer = new byte[ChannelSysSetting.Count];
                // Copies the list in order. After a read that gives the six bytes from offsets 25
                // to 30 of the reply.
                ChannelSysSetting.CopyTo(_Buffer, 0);
                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                        0x1C6C,
                                        SubnetID,
                                        DeviceID,
                                        false,
                                        true,
                                        true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    isSaveChannelSysSetting = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            OnProcess(41);
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || myHostInfo.isSaveSlaveInfo)
            {
                // Fifteen bytes: three header bytes then four slaves of three bytes. A slave list
                // longer than four overruns the buffer; a shorter one leaves zeros.
                _Buffer = new byte[15];
                // The three header bytes are in the same order the read parses them at offsets 25
                // to 27.
                _Buffer[0] = myHostInfo.HostEnable;
                _Buffer[1] = myHostInfo.HostChannel;
                _Buffer[2] = myHostInfo.SlaveEnable;

                // Slave i, counting from 0, fills bytes 3 + 3i to 5 + 3i. Four slaves fill 3 to 14
                // exactly.
                for (int i = 0; i < myHostInfo.mySlaveList.Count; i++)
                {
                    _Buffer[3 + 3 * i] = myHostInfo.mySlaveList[i].SubnetID;
                    _Buffer[4 + 3 * i] = myHostInfo.mySlaveList[i].DeviceID;
                    _Buffer[5 + 3 * i] = myHostInfo.mySlaveList[i].ChannelID;
                }

                if (HDLUDP.AddBufToSndList(ref _Buffer,
                                        0x1CE4,
                                        SubnetID,
                                        DeviceID,
                                        false,
                                        true,
                                        true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //保存成功
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            OnProcess(42);
            OnProcess(50);

            // The pump frames are sent only for the pump-capable G2 types.
            if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingG2HaPumpDeviceType.Contains(DeviceType))
            {
                // Unlike the other blocks, the pump enable byte is written only when flagged, even
                // on a full write.
                if (isSavePumpsEnable)
                {                    
                    _Buffer = new byte[1];
                    _Buffer[0] = PumpsEnable;
                    if (HDLUDP.AddBufToSndList(ref _Buffer,
                                            0x1D20,
                                            SubnetID,
                                            DeviceID,
                                            false,
                                            true,
                                            true,
                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        isSavePumpsEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }


                // i is both the list index and, below, the pump number placed in each target
                // frame.
                for (byte i = 0; i < myPumps.Count; i++)
                {
                    FHModule.Pumps temp = myPumps[i];

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                                     || temp.isSavePump)
                    {
                        // Seven bytes: ID, enable, channel mask, then the true and false delays as
                        // two bytes each.
                        _Buffer = new byte[7];
                        _Buffer[0] = temp.ID;
                        _Buffer[1] = temp.Enable;
                        _Buffer[2] = temp.ChooseChns;
                        // Pump 6 is always written with every channel chosen (0x3F, the low six
                        // bits), whatever ChooseChns holds, so edits to its channel mask are never
                        // sent.
                        if (temp.ID == 6) _Buffer[2] = 0x3F;
                        // Delays are split big-endian into two bytes; 300 becomes 1 and 44.
                        // Convert.ToByte throws if a delay is 65536 or more or negative, aborting
                        // the save midway.
                        _Buffer[3] = Convert.ToByte(temp.TrueDelay / 256);
                        _Buffer[4] = Convert.ToByte(temp.TrueDelay % 256);
                        _Buffer[5] = Convert.ToByte(temp.FalseDelay / 256);
                        _Buffer[6] = Convert.ToByte(temp.FalseDelay % 256);
                        // The pump ID is passed after true, where the per-channel frames pass the
                        // loop number.
                        if (HDLUDP.AddBufToSndList(ref _Buffer,
                                                0x1D24,
                                                SubnetID,
                                                DeviceID,
                                                false,
                                                true,
                                                true,
                                                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, temp.ID, false))
                        {
                            //保存成功
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Pump targets are checked whether or not the pump's own frame was sent. Each
                    // target carries its own flag.
                    int index = 0;
                    while (index < temp.TrueTargets.Count)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || temp.TrueTargets[index].isSaveTargets)
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (temp.TrueTargets[index].Type == 0 || temp.TrueTargets[index].Type == 0xff))
                            {
                                temp.TrueTargets[index].isSaveTargets = false;
                            }
                            else
                            {
                                Byte[] __Buffer = new byte[10];
                                // The list index, not temp.ID, is sent as the pump number. After a
                                // read the list holds pumps 0 to 6 in order, so the two are equal.
                                __Buffer[0] = i;
                                __Buffer[1] = 0;
                                __Buffer[2] = (byte)temp.TrueTargets[index].ID;
                                __Buffer[3] = temp.TrueTargets[index].Type;
                                __Buffer[4] = temp.TrueTargets[index].SubnetID;
                                __Buffer[5] = temp.TrueTargets[index].DeviceID;
                                __Buffer[6] = temp.TrueTargets[index].Param1;
                                __Buffer[7] = temp.TrueTargets[index].Param2;
                                __Buffer[8] = temp.TrueTargets[index].Param3;
                                __Buffer[9] = temp.TrueTargets[index].Param4;
                                // A failed target write here does not abort the save; the flag
                                // simply stays set so the next save retries it.
                                if (HDLUDP.AddBufToSndList(ref __Buffer, 0x1D28, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, (byte)0, __Buffer[2], false))
                                {
                                    temp.TrueTargets[index].isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                            }
                        }
                        index++;
                    }
                    index = 0;
                    // The false-state targets use selector 1 in byte 1 and otherwise the same
                    // layout and command as the true-state targets.
                    while (index < temp.FalseTargets.Count)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || temp.FalseTargets[index].isSaveTargets)
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (temp.FalseTargets[index].Type == 0 || temp.FalseTargets[index].Type == 0xff))
                            {
                                temp.FalseTargets[index].isSaveTargets = false;
                            }
                            else
                            {
                                Byte[] __Buffer = new byte[10];
                                __Buffer[0] = i;
                                __Buffer[1] = 1;
                                __Buffer[2] = (byte)temp.FalseTargets[index].ID;
                                __Buffer[3] = temp.FalseTargets[index].Type;
                                __Buffer[4] = temp.FalseTargets[index].SubnetID;
                                __Buffer[5] = temp.FalseTargets[index].DeviceID;
                                __Buffer[6] = temp.FalseTargets[index].Param1;
                                __Buffer[7] = temp.FalseTargets[index].Param2;
                                __Buffer[8] = temp.FalseTargets[index].Param3;
                                __Buffer[9] = temp.FalseTargets[index].Param4;
                                if (HDLUDP.AddBufToSndList(ref __Buffer, 0x1D28, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i, (byte)1, __Buffer[2], false))
                                {
                                    temp.FalseTargets[index].isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                            }
                        }
                        index++;
                    }

                    // Pump i reports 70 + i, so a full list of seven pumps reports 70 to 76.
                    OnProcess(70 + i);
                }
            }
            // Reached only when every required write succeeded, so the changed mark is cleared
            // last.
            isDeviceInfoChanged = false;
            _Buffer = null;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// Reads one channel's enable, mode and temperature set points; when reading defaults the
        /// stored values are overridden with fixed ones after the reply is parsed.
        /// </summary>
        public bool ReadFHChannelTestInfo(byte ChannelID, FHModuleChannel FHModuleChannelTmp)
        {
            // The payload is just the channel number, which is also passed after true. The reply
            // fields start at 26, after the echoed channel at 25.
            Byte[] _Buffer = new byte[1];
            _Buffer[0] = ChannelID;
            if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1C5E,
                                                    SubnetID,
                                                    DeviceID,
                                                    false,
                                                    true,
                                                    true,
                                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, ChannelID, false))
            {
                FHModuleChannelTmp.ChannelEnableAndType = _Buffer[26];
                FHModuleChannelTmp.TemperatureType = _Buffer[27];
                FHModuleChannelTmp.WorkingControlMode = _Buffer[28];
                FHModuleChannelTmp.NormalTemperature = _Buffer[29];
                FHModuleChannelTmp.DayTemperature = _Buffer[30];
                FHModuleChannelTmp.NightTemperature = _Buffer[31];
                FHModuleChannelTmp.AwayTemperature = _Buffer[32];
                FHModuleChannelTmp.TimeMask = _Buffer[33];
                // Offsets 33 to 36 (time mask, current temperature and the two PWD values) are
                // read only. The save frame stops at AwayTemperature.
                FHModuleChannelTmp.CurrentTemperature = _Buffer[34];
                FHModuleChannelTmp.PWDStatus = _Buffer[35];
                FHModuleChannelTmp.PWDPercent = _Buffer[36];
                // Cleared before the default override, so the default values also count as clean.
                FHModuleChannelTmp.isSaveWorkingControl = false;

                // Replaces the enable/type byte, the control mode and the four temperature set
                // points. TemperatureType keeps the value from the reply.
                if (isReadDefaultConfig)
                {
                    FHModuleChannelTmp.ChannelEnableAndType = 0x11;
                    FHModuleChannelTmp.WorkingControlMode = 0x03;
                    FHModuleChannelTmp.NormalTemperature = 30;
                    FHModuleChannelTmp.DayTemperature = 28;
                    FHModuleChannelTmp.NightTemperature = 28;
                    FHModuleChannelTmp.AwayTemperature = 25;


                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the eight-byte working-control frame for one channel and clears its flag only on
        /// success.
        /// </summary>
        public bool SaveFHChannelTestInfo(FHModuleChannel temp)
        {
            // Eight bytes: the loop number, then the seven writable fields, in the same order as
            // reply offsets 26 to 32.
            Byte[] _Buffer = new byte[]{
                            (byte)temp.LoopID,
                            temp.ChannelEnableAndType,
                            temp.TemperatureType,
                            temp.WorkingControlMode,
                            temp.NormalTemperature,
                            temp.DayTemperature,
                            temp.NightTemperature,
                            temp.AwayTemperature,
                        };
            if (HDLUDP.AddBufToSndList(ref _Buffer,
                    0x1C5C,
                    SubnetID,
                    DeviceID,
                    false,
                    true,
                    true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, _Buffer[0], false))
            {
                //保存成功
                temp.isSaveWorkingControl = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Host/slave link settings. Every change, including one inside a slave entry, is raised
        /// under the single name HostInfoSetting.
        /// </summary>
        public class HostInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// After a read this holds four slave entries, one per three-byte group in the reply.
            /// The save writes one group per entry.
            /// </summary>
            public ObservableCollection<PanelAC.SensorInfo> mySlaveList = new ObservableCollection<PanelAC.SensorInfo>();

            public HostInfo()
            {
                // Only Add is handled, so clearing the list raises no change, while each added
                // slave is hooked.
                mySlaveList.CollectionChanged += MySlaveList_CollectionChanged;
            }

            private void MySlaveList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var element in e.NewItems)
                    {
                        if (element is PanelAC.SensorInfo)
                        {
                            (element as PanelAC.SensorInfo).PropertyChanged += HostInfo_PropertyChanged;
                        }
                    }
                }
            }

            private void HostInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Any slave field change becomes a HostInfoSetting change. The slave itself is not
                // passed on as the sender.
                NotifyPropertyChanged();
            }

            private byte _HostEnable;
            public byte HostEnable
            {
                get { return _HostEnable; }
                // Each setter raises HostInfoSetting, so a listener cannot tell which field
                // changed.
                set { _HostEnable = value; NotifyPropertyChanged(); }
            }

            private byte _HostChannel;
            public byte HostChannel
            {
                get { return _HostChannel; }
                set { _HostChannel = value; NotifyPropertyChanged(); }
            }
            private byte _SlaveEnable;
            public byte SlaveEnable
            {
                get { return _SlaveEnable; }
                set { _SlaveEnable = value; NotifyPropertyChanged(); }
            }

            private bool _isSaveSlaveInfo;
            /// <summary>
            /// A plain flag with no change notice. The module's save checks it for the host frame,
            /// and the read clears it.
            /// </summary>
            public bool isSaveSlaveInfo
            {
                get { return _isSaveSlaveInfo; }
                set { _isSaveSlaveInfo = value; }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged()
            {
                if (this.PropertyChanged != null)
                {
                    // Always raised under one name, with HostInfo as the sender.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("HostInfoSetting"));
                }
            }
        }


        /// <summary>
        /// One pump's configuration with its true and false target lists; changes to either list
        /// bubble up prefixed with the list name.
        /// </summary>
        [Serializable]
        public class Pumps : INotifyPropertyChanged
        {
            /// <summary>
            /// Pump number 0 to 6. It is sent as byte 0 of the pump frame and after true in the
            /// save call.
            /// </summary>
            public byte ID { get; set; }

            public byte _Enable;
            public byte Enable
            {
                get { return _Enable; }
                // Enable, ChooseChns and both delays raise the same name, "Config", with the pump
                // as sender.
                set { _Enable = value; NotifyPropertyChanged(this, "Config"); }
            }

            private byte _ChooseChns;
            public byte ChooseChns
            {
                get { return _ChooseChns; }
                set { _ChooseChns = value; NotifyPropertyChanged(this, "Config"); }
            }

            /// <summary>
            /// Stored as an int, combining two reply bytes as high*256 + low. The range is 0 to
            /// 65535 when it comes from a read.
            /// </summary>
            private int _TrueDelay;
            public int TrueDelay
            {
                get { return _TrueDelay; }
                set { _TrueDelay = value; NotifyPropertyChanged(this, "Config"); }
            }

            private int _FalseDelay;
            public int FalseDelay
            {
                get { return _FalseDelay; }
                set { _FalseDelay = value; NotifyPropertyChanged(this, "Config"); }
            }

            [JsonProperty]
            private bool _isSavePump;
            public bool isSavePump
            {
                get { return _isSavePump; }
                // Raises a change with an empty name and the flag value as sender.
                set { _isSavePump = value; NotifyPropertyChanged(_isSavePump, ""); }
            }

            /// <summary>
            /// Each pump holds its targets for the true and false states. After a read each list
            /// holds two entries, with IDs 0 and 1.
            /// </summary>
            public ObservableCollection<ControlTargets> TrueTargets = new ObservableCollection<ControlTargets>();
            public ObservableCollection<ControlTargets> FalseTargets = new ObservableCollection<ControlTargets>();

            /// <summary>
            /// Both target lists are hooked once here. Deserializing through Clone runs this
            /// constructor too.
            /// </summary>
            public Pumps()
            {
                TrueTargets.CollectionChanged += TureTargets_CollectionChanged;
                FalseTargets.CollectionChanged += FalseTargets_CollectionChanged;
            }


            private void TureTargets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Each added target is hooked and announced under TureTargets_Add Target. Replace,
                // Move and Reset actions raise nothing.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var element in e.NewItems)
                    {
                        if (element is ControlTargets)
                        {
                            (element as ControlTargets).PropertyChanged += TureTarget_PropertyChanged;
                            NotifyPropertyChanged(element, "TureTargets_Add Target");
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var element in e.OldItems)
                    {
                        if (element is ControlTargets)
                        {

                            // Raised once for each removed target, with the target as sender.
                            NotifyPropertyChanged(element, "TureTargets_Remove Target");
                        }
                    }
                }
            }

            private void FalseTargets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var element in e.NewItems)
                    {
                        if (element is ControlTargets)
                        {
                            (element as ControlTargets).PropertyChanged += FalseTarget_PropertyChanged;
                            // Announced under FalseTargets_Add Target, following the same pattern
                            // as the true-state list.
                            NotifyPropertyChanged(element, "FalseTargets_Add Target");
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var element in e.OldItems)
                    {
                        if (element is ControlTargets)
                        {

                            NotifyPropertyChanged(element, "FalseTargets_Remove Target");
                        }
                    }
                }
            }

            private void TureTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // A target edit is re-raised as TrueTargets_ plus its name. The module then adds
                // myPumps_ in front.
                NotifyPropertyChanged(sender, "TrueTargets_" + e.PropertyName);
            }

            private void FalseTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(sender, "FalseTargets_" + e.PropertyName);
            }

            /// <summary>
            /// Copies through a JSON round trip, so only what the serializer writes survives,
            /// including the private save flag marked for it.
            /// </summary>
            public FHModule.Pumps Clone()
            {
                // The copy carries only what JSON.NET writes: public members plus the private flag
                // marked JsonProperty. Event subscriptions are not copied.
                string sz = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<FHModule.Pumps>(sz);
            }


            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged(object porpertObject, string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(porpertObject, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Holds the outdoor sensor settings and its sensor entries. Enable, SensorID and
        /// compensation are written back by the module's four-byte frame.
        /// </summary>
        [Serializable]
        public class OutdoorSensor : INotifyPropertyChanged
        {
            private byte _Enable;
            public byte Enable
            {
                get { return _Enable; }
                // Enable, SensorID and compensation all raise "SensorID", so listeners cannot tell
                // them apart.
                set { _Enable = value; NotifyPropertyChanged(this, "SensorID"); }
            }

            private byte _SensorID;
            public byte SensorID
            {
                get { return _SensorID; }
                set { _SensorID = value; NotifyPropertyChanged(this, "SensorID"); }
            }

            /// <summary>
            /// Set without any change notice. Bound views showing it or strCurrentTemperature are
            /// not told when it changes.
            /// </summary>
            public byte Currentemperature { get; set; }

            [JsonIgnore]
            public string strCurrentTemperature
            {
                get
                {
                    // Values with bit 7 clear are shown as they are, so 0x19 shows as 25.
                    string strTemperature = Currentemperature.ToString();
                    // Bit 7 is a sign flag and the low seven bits the magnitude: 0x85 shows as -5.
                    if (CommonFunction.GetBit(Currentemperature, 7) == 1)
                    {
                        strTemperature = "-" + (Currentemperature & 0x7F).ToString();
                    }
                    return strTemperature;
                }
            }

            public byte TemperatureType { get; set; }

            public string strTemperatureType
            {
                get
                {
                    string strTempType = CsConst.TemperatureUnitC;
                    // Only 0x01 selects the Fahrenheit unit string. Every other value, including
                    // 0, shows the Celsius unit string.
                    if (TemperatureType == 0x01) strTempType = CsConst.TemperatureUnitF;

                    return strTempType;
                }
            }

            private byte _TemperatueCompensation;
            public byte TemperatueCompensation
            {
                get { return _TemperatueCompensation; }
                set { _TemperatueCompensation = value; NotifyPropertyChanged(this, "SensorID"); }
            }

            public byte SensorTemperatureType { get; set; }

            /// <summary>
            /// Filled from reply offset 26 and capped at 15 by the module. It bounds the per-sensor
            /// request loop.
            /// </summary>
            public byte SensorCount { get; set; }

            [JsonProperty]
            private bool _isSaveOutdoorSensorID = false;
            public bool isSaveOutdoorSensorID
            {
                get { return _isSaveOutdoorSensorID; }
                set { _isSaveOutdoorSensorID = value; }
            }

            /// <summary>
            /// The module clears and refills this list on every operation-page read. The save walks
            /// it by index.
            /// </summary>
            public ObservableCollection<FHSensorInfo> mySensorInfo = new ObservableCollection<FHSensorInfo>();//ID 分辨

            public OutdoorSensor()
            {
                mySensorInfo.CollectionChanged += MySensorInfo_CollectionChanged;
            }

            private void MySensorInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Only added entries are hooked. Every action, including Reset, also raises a
                // change with an empty name.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var element in e.NewItems)
                    {
                        if (element is FHSensorInfo)
                        {
                            (element as FHSensorInfo).PropertyChanged += OutdoorSensor_PropertyChanged;
                        }
                    }
                }
                NotifyPropertyChanged(this, "");
            }

            private void OutdoorSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Every entry edit is reported as mySensorInfo, with the entry as sender.
                NotifyPropertyChanged(sender, "mySensorInfo");
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged(object property, string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(property, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Reads the outdoor sensor's enable, ID, compensation, unit and current value, and
            /// clears the dirty flag on success.
            /// </summary>
            public bool ReadOutdoorSensor(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
            {
                Byte[] _Buffer = null;
                // Reply offsets: enable at 25, sensor ID at 26, compensation at 27, temperature
                // type at 28 and the current value at 29.
                if (HDLUDP.AddBufToSndList(ref _Buffer, 0x1D06,
                                                        SubnetID,
                                                        DeviceID,
                                                        false,
                                                        true,
                                                        true,
                                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device, false))
                {
                    //读取成功
                    Enable = _Buffer[25];
                    SensorID = _Buffer[26];
                    TemperatueCompensation = _Buffer[27];
                    Currentemperature = _Buffer[29];
                    TemperatureType = _Buffer[28];
                    // Cleared after loading, so the outdoor sensor frame is only resent once
                    // edited or on a full write.
                    isSaveOutdoorSensorID = false;
                    CommonFunction.TimeBetwnNext(20, device);
                }
                else
                {
                    return false;
                }
                // Returns false only when the exchange fails. The values are stored without range
                // checks.
                return true;
            }
        }

        /// <summary>
        /// One outdoor sensor entry; any change to name or compensation is raised under the single
        /// name FHSensorInfo.
        /// </summary>
        [Serializable]
        public class FHSensorInfo : INotifyPropertyChanged
        {
            public FHSensorInfo()
            {

            }

            /// <summary>
            /// After a read this holds the eight bytes from reply offsets 26 to 33. The save copies
            /// exactly eight of them.
            /// </summary>
            public ObservableCollection<byte> DataTmp = new ObservableCollection<byte>();

            public byte ID { get; set; }

            private string _Name = "";
            public string Name
            {
                get { return _Name; }
                // Name and Compensation both raise the single name FHSensorInfo. Setting Name to
                // the same value still raises it.
                set { _Name = value; NotifyPropertyChanged(); }
            }
            private byte _Compensation;
            public byte Compensation
            {
                get { return _Compensation; }

                set { _Compensation = value; NotifyPropertyChanged(); }
            }

            /// <summary>
            /// Comes from reply offset 56 and is written at index 31 of the save frame.
            /// </summary>
            public byte DS18B20ID { get; set; }

            /// <summary>
            /// Comes from reply offset 57. The save does not send it.
            /// </summary>
            public byte CurrentTemperature { get; set; }

            public byte CurrentStatus { get; set; }

            public byte TemperatureType { get; set; }

            [JsonProperty]
            public bool _isSaveInfo = false;
            /// <summary>
            /// A plain flag with no change notice. It is cleared by the read and after each entry's
            /// successful save.
            /// </summary>
            public bool isSaveInfo
            {
                get { return _isSaveInfo; }
                set { _isSaveInfo = value; }
            }

            #region INotifyPropertyChanged 成员

            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged()
            {
                if (this.PropertyChanged != null)
                {
                    // Raised with the entry as sender. OutdoorSensor turns it into mySensorInfo.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("FHSensorInfo"));
                }
            }

            #endregion

            public FHModule.FHSensorInfo Clone()
            {
                // Copies through a JSON round trip. DataTmp and the public members come across,
                // and the marked save flag is included.
                string sz = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<FHModule.FHSensorInfo>(sz);
            }
        }

    }



}

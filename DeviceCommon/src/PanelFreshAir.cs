/*
 * Models a fresh-air panel function whose settings are read from and written to a device one
 * request at a time, reporting each change through NotifyPropertyChanged. Read methods send a
 * request through HDLUDP.AddBufToSndList and, when it returns true, copy reply bytes left in the
 * same buffer (from offset 25 onward) into properties and clear the matching isSave flag. Save
 * methods build a payload from those properties, send it under a different code and clear the flag
 * the same way. Each method returns false at the first failed request, so callers can stop a read
 * or write sequence. Changes to the mode list, the fan-speed list, the channel list and the
 * channels in that list are forwarded as notifications, and the nested FreshAirUVConfig carries
 * per-channel UV settings on device types that support them.
 */
using Newtonsoft.Json;
using static DeviceCommon.PanelAC;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Sockets;
using static DeviceCommon.PanelFreshAir;

namespace DeviceCommon
{
    /// <summary>
    /// 新风
    /// </summary>
    [Serializable]
    public class PanelFreshAir : FreshAirBasic
    {

        /// <summary>
        /// Marked with JsonProperty so Newtonsoft.Json writes and reads this private field; the
        /// fixed text is exposed read-only through PanelFreshAirJsonMask.
        /// </summary>
        [JsonProperty]
        private string _PanelFreshAirJsonMask = "PanelFreshAir";
        /// <summary>
        /// Sets Type to the fresh-air function before wiring handlers; instance field initializers
        /// run before any constructor body, so the collections SetEvent subscribes to already
        /// exist.
        /// </summary>
        public PanelFreshAir(Guid guid, Guid project) : base(guid, project)
        {
            Type = CommonEnum.FunctionList.FreshAir;
            SetEvent();
        }
        //默认函数
        public PanelFreshAir()
        {
            // Leaves Type as the base sets it but still wires the collection handlers, so an
            // instance built without arguments forwards changes like one built with identifiers.
            SetEvent();
        }
        /// <summary>
        /// 序列化文件判断
        /// </summary>
        public string PanelFreshAirJsonMask { get => _PanelFreshAirJsonMask; }
        /// <summary>
        /// 事件
        /// </summary>
        private void SetEvent()
        {
            // Handlers attach to the collection instances present now; assigning a new collection
            // to any of these public fields would leave it without handlers. myAirSensor is not
            // subscribed, so its changes raise nothing here.
            myFreshAirChannel.CollectionChanged += MyFreshAirChannel_CollectionChanged;
            FanSpeedChoose.CollectionChanged += FanSpeedChoose_CollectionChanged;
            MetalPanelModeList.CollectionChanged += ModeChoose_CollectionChanged;
        }

        private void MyFreshAirChannel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added items get a property-change subscription; items arriving through Replace
            // or Reset, and items that leave the list, are not touched.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // The type test skips null entries and anything that is not a SensorInfo, so
                    // the cast on the next line cannot fail.
                    if (item != null && item is SensorInfo)
                    {
                        (item as SensorInfo).PropertyChanged += MyFreshAirChannel_PropertyChanged; ;
                    }
                }
            }

            // Raised for every kind of change, including Clear and Remove, with an empty property
            // name.
            NotifyPropertyChanged(this, "");
        }

        private void MyFreshAirChannel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwards a channel's own change with the channel as sender and a prefixed name; for
            // example, a change to ChannelID on one sensor is reported as
            // "myFreshAirChannel_ChannelID".
            NotifyPropertyChanged(sender, "myFreshAirChannel_" + e.PropertyName);
        }
        private void ModeChoose_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove and Move raise no notification; only Add, Replace and Reset do, reported
            // under the name MetalPanelModeList with a null sender.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace || e.Action == NotifyCollectionChangedAction.Reset)
            {
                NotifyPropertyChanged(null, nameof(MetalPanelModeList));
            }
        }
        private void FanSpeedChoose_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same filter as the mode list, but the collection itself is passed as the sender.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace || e.Action == NotifyCollectionChangedAction.Reset)
            {
                NotifyPropertyChanged(FanSpeedChoose, nameof(FanSpeedChoose));
            }
        }

        /// <summary>
        /// 外出模式
        /// </summary>
        public ObservableCollection<byte> MetalPanelModeList = new ObservableCollection<byte>();

        /// <summary>
        /// 可设置的风速
        /// </summary>
        public ObservableCollection<byte> FanSpeedChoose = new ObservableCollection<byte>();

        /// <summary>
        /// 新风过滤器通道对象
        /// </summary>
        public ObservableCollection<SensorInfo> myFreshAirChannel = new ObservableCollection<SensorInfo>();

        /// <summary>
        /// 室内空气传感器
        /// </summary>
        public ObservableCollection<SensorInfo> myAirSensor = new ObservableCollection<SensorInfo>();

        /// <summary>
        /// 保存模式
        /// </summary>
        [JsonProperty]
        private bool _isSaveMode = false;
        /// <summary>
        /// 保存模式
        /// </summary>
        public bool isSaveMode
        {
            get
            {
                return _isSaveMode;
            }
            set
            {
                _isSaveMode = value;
                // Passes the new value without an explicit name and has no equality check, so
                // assigning the same value still notifies; every isSave setter in this class
                // follows this pattern.
                NotifyPropertyChanged(_isSaveMode);
            }
        }

        /// <summary>
        /// 保存风速
        /// </summary>
        [JsonProperty]
        private bool _isSaveFan = false;
        /// <summary>
        /// 保存风速
        /// </summary>
        public bool isSaveFan
        {
            get
            {
                return _isSaveFan;
            }
            set
            {
                _isSaveFan = value;
                NotifyPropertyChanged(_isSaveFan);
            }
        }

        /// <summary>
        /// 保存温度类型
        /// </summary>
        [JsonProperty]
        private bool _isSaveTemperatureType = false;
        /// <summary>
        /// 保存温度类型
        /// </summary>
        public bool isSaveTemperatureType
        {
            get
            {
                return _isSaveTemperatureType;
            }
            set
            {
                _isSaveTemperatureType = value;
                NotifyPropertyChanged(_isSaveTemperatureType);
            }
        }
        /// <summary>
        /// 保存高低限制
        /// </summary>
        [JsonProperty]
        private bool _isSaveLimit = false;
        /// <summary>
        /// 保存高低限制
        /// </summary>
        public bool isSaveLimit
        {
            get
            {
                return _isSaveLimit;
            }
            set
            {
                _isSaveLimit = value;
                NotifyPropertyChanged(_isSaveLimit);
            }
        }
        /// <summary>
        /// 制冷之后高于此温度切换回送风
        /// </summary>
        private byte _TemperatrueLowLimit = 0X05;


        public byte TemperatrueLowLimit
        {
            get
            {
                return _TemperatrueLowLimit;
            }

            set
            {
                _TemperatrueLowLimit = value;
                // Both limits report under the shared name "TemperatrueLimit", so one listener for
                // that name covers a change to either bound.
                NotifyPropertyChanged(_TemperatrueLowLimit, "TemperatrueLimit");
            }
        }
        /// <summary>
        /// 制热之后低于此温度切换回送风
        /// </summary>
        private byte _TemperatrueHighLimit = 0X23;

        public byte TemperatrueHighLimit
        {
            get
            {
                return _TemperatrueHighLimit;
            }

            set
            {
                _TemperatrueHighLimit = value;
                // Reported under the same shared name as TemperatrueLowLimit.
                NotifyPropertyChanged(_TemperatrueHighLimit, "TemperatrueLimit");
            }
        }


        /// <summary>
        /// 显示类型列表
        /// </summary>
        public byte DisplayTypeCount { get; set; }
        /// <summary>
        /// 显示类型
        /// </summary>
        private byte _DisplayType;
        /// <summary>
        /// 显示类型
        /// </summary>
        public byte DisplayType
        {
            // Unlike DisplayTypeCount above, a plain auto-property with no notification, changes
            // here are announced under the property's own name.
            get { return _DisplayType; }
            set
            {
                _DisplayType = value;
                NotifyPropertyChanged(_DisplayType, nameof(DisplayType));
            }
        }

        /// <summary>
        /// 通道数
        /// </summary>
        private byte _ChannelCount;
        /// <summary>
        /// 通道数
        /// </summary>
        public byte ChannelCount
        {
            get { return _ChannelCount; }
            set
            {
                _ChannelCount = value;
                NotifyPropertyChanged(_ChannelCount, nameof(ChannelCount));
            }
        }

        /// <summary>
        /// 查询设置
        /// </summary>
        private byte _QueryEnable;
        /// <summary>
        /// 查询设置
        /// </summary>
        public byte QueryEnable
        {
            get { return _QueryEnable; }
            set
            {
                _QueryEnable = value;
                // QueryEnable and QueryInterval both report as "QuerySetting", matching the single
                // read and save pair that handles them together.
                NotifyPropertyChanged(_QueryEnable, "QuerySetting");
            }
        }

        /// <summary>
        /// 查询间隔
        /// </summary>
        private int _QueryInterval;
        /// <summary>
        /// 查询间隔
        /// </summary>
        public int QueryInterval
        {
            get { return _QueryInterval; }
            set
            {
                _QueryInterval = value;
                // Stored as an int but carried as two bytes; see SaveQuerySetting for the range
                // that survives a round trip.
                NotifyPropertyChanged(_QueryInterval, "QuerySetting");
            }
        }
        /// <summary>
        /// 保存显示类型
        /// </summary>

        private bool _isSaveDisplayType = false;
        /// <summary>
        /// 保存显示类型
        /// </summary>
        public bool isSaveDisplayType
        {
            get
            {
                return _isSaveDisplayType;
            }
            set
            {
                _isSaveDisplayType = value;
                NotifyPropertyChanged(_isSaveDisplayType);
            }
        }
        /// <summary>
        /// 保存通道数
        /// </summary>
        private bool _isSaveChannelCount = false;
        /// <summary>
        /// 保存通道数
        /// </summary>
        public bool isSaveChannelCount
        {
            get
            {
                return _isSaveChannelCount;
            }
            set
            {
                _isSaveChannelCount = value;
                NotifyPropertyChanged(_isSaveChannelCount);
            }
        }

        /// <summary>
        /// 保存查询设置
        /// </summary>
        private bool _isSaveQuerySetting = false;
        /// <summary>
        /// 保存查询设置
        /// </summary>
        public bool isSaveQuerySetting
        {
            get
            {
                return _isSaveQuerySetting;
            }
            set
            {
                _isSaveQuerySetting = value;
                NotifyPropertyChanged(_isSaveQuerySetting);
            }
        }

        /// <summary>
        /// 读取温控器风机通道
        /// </summary>
        /// <param name="device"></param>
        /// <returns>false  停止读取</returns>
        public Boolean ReadFreshAirChannel(DeviceBasic device)
        {
            // Clearing first means a failed run leaves only what was read before the failure. If
            // channel 3's request fails, the list holds channels 1 and 2; if only its UV request
            // fails, it holds 1 to 3, the third without a UV entry.
            myFreshAirChannel.Clear();
            // Queries channels 1 to 4 in order; the count is fixed here and does not come from
            // ChannelCount.
            for (Byte i = 0x01; i <= 0x04; i++)
            {
                SensorInfo FreshAir = new SensorInfo(device.ProjectGuid);
                // The one-byte payload is the channel number, and the same number goes as the last
                // argument of the call.
                Byte[] rData = new Byte[] { i };
                // On a true return the code reads the reply from rData; the wireless flag comes
                // from whether the device type is in CsConst.minAllWirelessDeviceType.
                if (HDLUDP.AddBufToSndList(ref rData, 0x7002, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, i))
                {
                    FreshAir.ID = i;
                    // Reply layout used here: byte 26 is the channel ID, and bytes 27 and 28 are
                    // the subnet and device IDs stored on the sensor.
                    Byte subnetID = rData[27];
                    Byte deviceID = rData[28];
                    FreshAir.ChannelID = rData[26];
                    FreshAir.SetSubnetIDAndDeviceIDManual(subnetID, deviceID);
                    // Freshly read data is marked clean, so a later save with a page index other
                    // than ReadAll does not send it back.
                    FreshAir.isSaveSensorInfo = false;
                    myFreshAirChannel.Add(FreshAir);
                    // Pauses between consecutive requests; channel reads use 10, and the writes
                    // below use 20.
                    CommonFunction.TimeBetwnNext(10, device);
                }
                else
                {
                    return false;
                }
                // Only device types in mintDLPWithFreshAirUVDeviceType get a second request per
                // channel for UV settings; other types finish each channel after one request.
                if (DLPPanelDeviceTypeList.mintDLPWithFreshAirUVDeviceType.Contains(device.DeviceType))
                {
                    rData = new Byte[1] { i };
                    // The sensor is already in myFreshAirChannel, so the UV entry added below is
                    // reachable through that list as well.
                    FreshAir.myFreshAirUVConfig.Clear();
                    if (HDLUDP.AddBufToSndList(ref rData, 0x8029, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, rData[0]))
                    {
                        FreshAirUVConfig freshAirUVConfig = new FreshAirUVConfig(device.ProjectGuid);
                        // The UV reply starts one byte earlier than the channel reply: byte 25 is
                        // the ID, 26 and 27 the subnet and device, and 28 to 36 the nine UV values
                        // in the order assigned below.
                        freshAirUVConfig.ID = rData[25];
                        Byte subnetID = rData[26];
                        Byte deviceID = rData[27];
                        freshAirUVConfig.SetSubnetIDAndDeviceIDManual(subnetID, deviceID);
                        freshAirUVConfig.SwitchUV = rData[28];
                        freshAirUVConfig.StopSpeedUV = rData[29];
                        freshAirUVConfig.LowSpeedUV = rData[30];
                        freshAirUVConfig.MediumSpeedUV = rData[31];
                        freshAirUVConfig.HighSpeedUV = rData[32];
                        freshAirUVConfig.SmarkModeUV = rData[33];
                        freshAirUVConfig.FreshAirModeUV = rData[34];
                        freshAirUVConfig.InternalCycleModeUV = rData[35];
                        freshAirUVConfig.ConstantTemperatureModeUV = rData[36];
                        // Each channel ends up with a single UV entry, the one SaveFreshAirChannel
                        // later sends.
                        FreshAir.myFreshAirUVConfig.Add(freshAirUVConfig);
                        FreshAir.isSavemyFreshAirUVConfig = false;
                        CommonFunction.TimeBetwnNext(10, device);
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// 保存温控器风机通道
        /// </summary>
        /// <param name="device"></param>
        /// <returns>false  停止读取</returns>
        public Boolean SaveFreshAirChannel(DeviceBasic device, DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // Walks the channels currently held, not a fixed four, so a list that was never read
            // sends nothing and returns true.
            for (Byte i = 0; i < myFreshAirChannel.Count; i++)
            {
                SensorInfo FreshAir = myFreshAirChannel[i];
                // ReadAll writes every channel; any other page index writes only channels whose
                // isSaveSensorInfo flag is set.
                if (PageIndex == DeviceBasic.DeviceReadPageDefine.ReadAll || FreshAir.isSaveSensorInfo)
                {
                    // The channel's ID followed by the fields read from reply bytes 26 to 28; for
                    // example, ID 2, channel 5, subnet 1, device 30 goes out as {2, 5, 1, 30}.
                    Byte[] rData = new Byte[] { FreshAir.ID, FreshAir.ChannelID, FreshAir.SubnetID, FreshAir.DeviceID };
                    // Write code 0x7000 pairs with read code 0x7002; the last argument here is the
                    // zero-based position in the list.
                    if (HDLUDP.AddBufToSndList(ref rData, 0x7000, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, i))
                    {
                        FreshAir.isSaveSensorInfo = false;
                        CommonFunction.TimeBetwnNext(20, device);
                    }
                    else
                    {
                        return false;
                    }
                }
                // The UV write is checked for every channel even when the sensor write above was
                // skipped, since it has its own flag.
                if (DLPPanelDeviceTypeList.mintDLPWithFreshAirUVDeviceType.Contains(device.DeviceType))
                {
                    if (PageIndex == DeviceBasic.DeviceReadPageDefine.ReadAll ||
                            FreshAir.isSavemyFreshAirUVConfig)
                    {
                        // A channel without a UV entry is passed over without failing; when there
                        // are several entries, only the first is sent.
                        if (FreshAir.myFreshAirUVConfig.Count > 0)
                        {
                            FreshAirUVConfig freshAirUVConfig = FreshAir.myFreshAirUVConfig[0];
                            // Twelve bytes in the order ReadFreshAirChannel decodes them from
                            // offsets 25 to 36, so reading and then saving sends the device its
                            // own values.
                            Byte[] rData = new Byte[] { freshAirUVConfig.ID, freshAirUVConfig.SubnetID, freshAirUVConfig.DeviceID,
                                                        freshAirUVConfig.SwitchUV,freshAirUVConfig.StopSpeedUV,freshAirUVConfig.LowSpeedUV,
                                                        freshAirUVConfig.MediumSpeedUV,freshAirUVConfig.HighSpeedUV,freshAirUVConfig.SmarkModeUV,
                                                        freshAirUVConfig.FreshAirModeUV,freshAirUVConfig.InternalCycleModeUV,
                                                        freshAirUVConfig.ConstantTemperatureModeUV};
                            // Write code 0x8027 pairs with read code 0x8029.
                            if (HDLUDP.AddBufToSndList(ref rData, 0x8027, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, i))
                            {
                                FreshAir.isSavemyFreshAirUVConfig = false;
                                CommonFunction.TimeBetwnNext(20, device);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 读显示类型
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean ReadDisplayType(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            // A null buffer sends the request with no payload; on success the reply comes back
            // through the same reference.
            byte[] rData = null;
            if (HDLUDP.AddBufToSndList(ref rData, 0x700A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                // The display type is the single reply byte at offset 25.
                DisplayType = rData[25];
                isSaveDisplayType = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存显示类型
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean SaveDisplayType(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            Byte[] rData;
            // The one-byte payload is the current DisplayType.
            rData = new Byte[] { DisplayType };
            if (HDLUDP.AddBufToSndList(ref rData, 0x7008, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                // After a successful write, DisplayType is reassigned from offset 25 of the
                // returned buffer, which raises the DisplayType notification again.
                DisplayType = rData[25];
                isSaveDisplayType = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读通道数
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean ReadChannelCount(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            byte[] rData = null;
            if (HDLUDP.AddBufToSndList(ref rData, 0x700E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                // The reply byte is stored first and then overwritten with 1 when the device is
                // flagged to read defaults; the request still has to succeed for the default to
                // apply. For example, a reply of 4 with isReadDefaultConfig set ends as 1.
                ChannelCount = rData[25];
                if (device.isReadDefaultConfig)
                    ChannelCount = 1;
                isSaveChannelCount = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存通道数
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean SaveChannelCount(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            Byte[] rData;
            rData = new Byte[] { ChannelCount };
            // Write code 0x700C pairs with read code 0x700E; nothing from the reply is read back.
            if (HDLUDP.AddBufToSndList(ref rData, 0x700C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                isSaveChannelCount = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读查询设置
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean ReadQuerySetting(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            byte[] rData = null;
            if (HDLUDP.AddBufToSndList(ref rData, 0x701A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                QueryEnable = rData[25];
                // The interval arrives high byte first in two bytes; for example, 0x01 and 0x2C
                // give 1 × 256 + 44 = 300.
                QueryInterval = rData[26] * 0x100 + rData[27];
                // After a successful read, default mode replaces both values with enabled (1) and
                // an interval of 10, and each assignment raises "QuerySetting" again.
                if (device.isReadDefaultConfig)
                {
                    QueryEnable = 1;
                    QueryInterval = 10;
                }
                isSaveQuerySetting = false;
                // This read pauses 20 rather than the 10 the other reads use.
                CommonFunction.TimeBetwnNext(20, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存查询设置
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public Boolean SaveQuerySetting(Byte SubnetID, Byte DeviceID, Int32 DeviceType, String DeviceIP, DeviceBasic device)
        {
            Byte[] rData;
            // Splits the interval into high and low bytes, the inverse of ReadQuerySetting, so 300
            // becomes {enable, 1, 44}. Only 0 to 65535 round-trips: 70000 gives 273 for the high
            // part, which the byte cast cuts to 17.
            rData = new Byte[] { QueryEnable, (Byte)(QueryInterval / 0x100), (Byte)(QueryInterval % 0x100) };
            // The write code 0x7018 is sent here with a three-byte payload.
            if (HDLUDP.AddBufToSndList(ref rData, 0x7018, SubnetID, DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                // The flag is cleared only on success; on failure it keeps its value.
                isSaveQuerySetting = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds one channel's UV settings as nine bytes, along with ID, SubnetID and DeviceID,
        /// which are not declared in this class; ReadFreshAirChannel fills it and
        /// SaveFreshAirChannel turns it into the write payload.
        /// </summary>
        public class FreshAirUVConfig : ACSlaveInfo
        {
            /// <summary>
            /// Takes only a project Guid; the subnet and device IDs are set afterwards through
            /// SetSubnetIDAndDeviceIDManual.
            /// </summary>
            public FreshAirUVConfig(Guid project) : base(project) { }
            /// <summary>
            /// Filled from reply offset 28 and sent fourth in the write payload.
            /// </summary>
            private byte _SwitchUV;
            public byte SwitchUV
            {
                get
                {
                    return _SwitchUV;
                }
                set
                {
                    _SwitchUV = value;
                    // Each setter here stores the value and notifies under its own name with no
                    // equality check, so assigning the same value still raises a change.
                    NotifyPropertyChanged(nameof(SwitchUV));
                }
            }
            /// <summary>
            /// Filled from offset 29 and sent fifth.
            /// </summary>
            private byte _StopSpeedUV;
            public byte StopSpeedUV
            {
                get
                {
                    return _StopSpeedUV;
                }
                set
                {
                    _StopSpeedUV = value;
                    NotifyPropertyChanged(nameof(StopSpeedUV));
                }
            }
            /// <summary>
            /// Filled from offset 30 and sent sixth.
            /// </summary>
            private byte _LowSpeedUV;
            public byte LowSpeedUV
            {
                get
                {
                    return _LowSpeedUV;
                }
                set
                {
                    _LowSpeedUV = value;
                    NotifyPropertyChanged(nameof(LowSpeedUV));
                }
            }
            /// <summary>
            /// Filled from offset 31 and sent seventh.
            /// </summary>
            private byte _MediumSpeedUV;
            public byte MediumSpeedUV
            {
                get
                {
                    return _MediumSpeedUV;
                }
                set
                {
                    _MediumSpeedUV = value;
                    NotifyPropertyChanged(nameof(MediumSpeedUV));
                }
            }
            /// <summary>
            /// Filled from offset 32 and sent eighth.
            /// </summary>
            private byte _HighSpeedUV;
            public byte HighSpeedUV
            {
                get
                {
                    return _HighSpeedUV;
                }
                set
                {
                    _HighSpeedUV = value;
                    NotifyPropertyChanged(nameof(HighSpeedUV));
                }
            }
            /// <summary>
            /// Filled from offset 33 and sent ninth.
            /// </summary>
            private byte _SmarkModeUV;
            public byte SmarkModeUV
            {
                get
                {
                    return _SmarkModeUV;
                }
                set
                {
                    _SmarkModeUV = value;
                    NotifyPropertyChanged(nameof(SmarkModeUV));
                }
            }
            /// <summary>
            /// Declared before the fresh-air and internal-cycle values, but filled from offset 36
            /// and sent last, twelfth.
            /// </summary>
            private byte _ConstantTemperatureModeUV;
            public byte ConstantTemperatureModeUV
            {
                get
                {
                    return _ConstantTemperatureModeUV;
                }
                set
                {
                    _ConstantTemperatureModeUV = value;
                    NotifyPropertyChanged(nameof(ConstantTemperatureModeUV));
                }
            }
            /// <summary>
            /// Filled from offset 34 and sent tenth.
            /// </summary>
            private byte _FreshAirModeUV;
            public byte FreshAirModeUV
            {
                get
                {
                    return _FreshAirModeUV;
                }
                set
                {
                    _FreshAirModeUV = value;
                    NotifyPropertyChanged(nameof(FreshAirModeUV));
                }
            }
            /// <summary>
            /// Filled from offset 35 and sent eleventh.
            /// </summary>
            private byte _InternalCycleModeUV;
            public byte InternalCycleModeUV
            {
                get
                {
                    return _InternalCycleModeUV;
                }
                set
                {
                    _InternalCycleModeUV = value;
                    NotifyPropertyChanged(nameof(InternalCycleModeUV));
                }
            }
        }
    }

}

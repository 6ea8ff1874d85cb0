/*
 * Models a dry-contact input device and moves its per-channel settings between these objects and
 * the device through HDLUDP.AddBufToSndList. That call sends a request frame and, when it
 * succeeds, leaves the reply in the same buffer, where the code picks bytes from fixed offsets.
 * ReadDeviceConfig and SaveDeviceConfig are the entry points: each walks the settings in a fixed
 * order, calls the per-setting Read and Save helpers, reports progress through OnProcess, and
 * returns false as soon as most frames fail. The helpers branch on device type lists:
 * second-generation hosts use four paged frames selected by 0xA2 to 0xA5, hosts with 120 dry
 * channels use two frames with the second selected by 0xF1, and other types use a single frame.
 * Reads clear the isSave flags, and a save with PageIndex 0 writes everything while any other page
 * writes only flagged items. The observable lists re-raise item changes with a list-name prefix,
 * so one device-level handler sees them all.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;

namespace DeviceCommon
{
    /// <summary>
    /// Dry-contact device whose channel data lives in myDryContactKey and the other public lists.
    /// Every frame it sends is addressed with SubnetID, DeviceID, DeviceType and DeviceIP.
    /// intMaxValue sets how many channels, sensors and tamper entries the reads walk. The class is
    /// marked Serializable and also carries Json.NET attributes, so its private JsonProperty fields
    /// survive a JSON round trip.
    /// </summary>
    [Serializable]
    public class DryContact : LightDeviceWithZoneScene
    {
        /// <summary>
        /// Backing byte for DimmingLowLimit. It is filled from offset 26 of the low-limit reply and
        /// written back as a one-byte payload. Both steps are skipped for the two IO module type
        /// lists.
        /// </summary>
        private byte _DimmingLowLimit;
        /// <summary>
        /// Backing byte for LEDIndicatorVoltageType. It is read from offset 25 of the 0x13fa reply
        /// and saved with 0x13fc, and only for types in MS04IModuleWithTemperature.
        /// </summary>
        private byte _LEDIndicatorVoltageType;
        /// <summary>
        /// Backing byte for RestoreWhenPoweron. Each set raises a change named after the property,
        /// with the new value as the object argument.
        /// </summary>
        private byte _RestoreWhenPoweron;
        private byte _IOModuleChannelRestore;

        #region Json 相关参数设置
        /// <summary>
        /// Marker string that Json.NET writes through JsonProperty even though the field is
        /// private. It starts as "DryContact" and is exposed read-only by DryContactJsonMark, so
        /// only deserialization can change it.
        /// </summary>
        [JsonProperty]
        private string _DryContactJsonMark = "DryContact";

        /// <summary>
        /// The isSave flags below are private but tagged JsonProperty, so a serialized device keeps
        /// its pending-save state. Each starts false, and the matching read helper clears it again
        /// after a successful frame.
        /// </summary>
        [JsonProperty]
        private bool _isRestoreWhenPoweron = false;
        [JsonProperty]
        private bool _isSaveDryContactMode = false;
        [JsonProperty]
        private bool _isSaveDryContactEnable = false;
        [JsonProperty]
        private bool _isSaveDryContactControlEnable = false;
        [JsonProperty]
        private bool _isSaveDryContactDimmingWays = false;
        [JsonProperty]
        private bool _isSaveDryContactDimmingMemoryEnable = false;
        [JsonProperty]
        private bool _isSaveDimmingLowLimit = false;
        [JsonProperty]
        private bool _isSaveOutputInputType = false;
        [JsonProperty]
        private bool _isSaveOutputInputMaxLevel = false;
        [JsonProperty]
        private bool _isSaveOutputInputMinLevel = false;
        [JsonProperty]
        private bool _isSaveLEDIndicatorVoltageType = false;
        #endregion
        #region 各通道参数列表
        /// <summary>
        /// Tamper entries, one per channel from 1 to intMaxValue. A security-page read clears and
        /// rebuilds this list for types in MS04GetTameredDeviceTypeList. Each entry gets a fresh
        /// GUID that its alarm targets are created under.
        /// </summary>
        public ObservableCollection<AntiDemolition> myAntiDemolition = new ObservableCollection<AntiDemolition>();
        /// <summary>
        /// Per-channel keys, the central list of this class. Many bulk frames index it by position,
        /// so entry i must hold the key whose LoopID is i + 1. The paged second-generation reads
        /// are the exception: they match by LoopID instead. ReadChannelInfo appends any missing
        /// LoopID before those frames run.
        /// </summary>
        public ObservableCollection<DryContactKey> myDryContactKey = new ObservableCollection<DryContactKey>();
        /// <summary>
        /// Security sensor settings, rebuilt from scratch by a security-page read. There is one
        /// entry per sensor ID from 1 to intMaxValue, and an entry is only added once both its name
        /// frame and its settings frame have been read.
        /// </summary>
        public ObservableCollection<PanelAC.SensorInfo> mySensorSecuritySetting = new ObservableCollection<PanelAC.SensorInfo>();
        /// <summary>
        /// Temperature sensors, cleared and refilled by the temperature page read. There is one
        /// sensor per channel from 1 to intMaxValue.
        /// </summary>
        public ObservableCollection<TemperatureSensor> myTemperatureSensor = new ObservableCollection<TemperatureSensor>();
        /// <summary>
        /// Raw byte lists. Their CollectionChanged handlers only raise a change for Replace, so
        /// they are meant to be edited in place by index rather than grown or shrunk.
        /// </summary>
        public ObservableCollection<byte> IOModuleOutputType = new ObservableCollection<byte>();
        /// <summary>
        /// Same notification rule as IOModuleOutputType. An index assignment raises a change named
        /// "IOModuleRestoreStatus" with the list itself as the object argument.
        /// </summary>
        public ObservableCollection<byte> IOModuleRestoreStatus = new ObservableCollection<byte>();
        /// <summary>
        /// MS161模块模拟量输入的设置数据
        /// </summary>
        public ObservableCollection<InputRange> myInputRange = new ObservableCollection<InputRange>();
        #endregion

        /// <summary>
        /// 干结点附带的Normal面板
        /// </summary>
        public NormalPanle myAdditionalNormalPanle = new NormalPanle();


        /// <summary>
        /// All list handlers are attached here while the lists are still empty. Every item added
        /// later therefore passes through an Add notification and gets its own change handler. The
        /// additional panel is not hooked here; that needs SetDryContactAdditionalDevoceNotify.
        /// </summary>
        public DryContact()
        {
            myAntiDemolition.CollectionChanged += new NotifyCollectionChangedEventHandler(myAntiDemolition_CollectionChanged);
            myDryContactKey.CollectionChanged += new NotifyCollectionChangedEventHandler(myDryContactKey_CollectionChanged);
            mySensorSecuritySetting.CollectionChanged += new NotifyCollectionChangedEventHandler(mySensorSecuritySetting_CollectionChanged);
            myTemperatureSensor.CollectionChanged += new NotifyCollectionChangedEventHandler(myTemperatureSensor_CollectionChanged);
            IOModuleOutputType.CollectionChanged += new NotifyCollectionChangedEventHandler(IOModuleOutputType_CollectionChanged);
            IOModuleRestoreStatus.CollectionChanged += new NotifyCollectionChangedEventHandler(IOModuleRestoreStatus_CollectionChanged);
            myInputRange.CollectionChanged += new NotifyCollectionChangedEventHandler(myInputRange_CollectionChanged);
            // The dimmer list belongs to the base type. Its items are hooked through
            // myLightRelayList_CollectionChanged, which only subscribes items that are LightBasic.
            myLightDimmerList.CollectionChanged += myLightRelayList_CollectionChanged;

        }

        /// <summary>
        /// Must be called separately after construction. Each call adds another subscription, so
        /// calling it twice forwards every panel change twice. Assigning a new object to
        /// myAdditionalNormalPanle leaves the subscription on the old panel.
        /// </summary>
        public void SetDryContactAdditionalDevoceNotify()
        {
            myAdditionalNormalPanle.PropertyChanged += MyAdditionalNormalPanle_PropertyChanged;
        }

        private void MyAdditionalNormalPanle_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            // Panel changes are forwarded with a "myAdditionalNormalPanle_" prefix. This only
            // happens after SetDryContactAdditionalDevoceNotify has subscribed.
            NotifyPropertyChanged(objDev, objFunction, objProperty, "myAdditionalNormalPanle_" + propertyname);
        }

        #region 干接点通道信息获取更改相关
        private void myLightRelayList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added items get the property handler. Replaced items are not subscribed, and
            // removed items are not unsubscribed.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is LightBasic)
                    {
                        (nd as LightBasic).PropertyChanged += myLightRelayList_PropertyChanged;
                    }
                }
            }
            // Any collection change raises a notice with an empty name on this device.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// The changed item is passed on as the sender, and the name is prefixed with
        /// "myLightDimmerList_". A listener can therefore tell dimmer-list changes apart from
        /// changes to this device itself.
        /// </summary>
        private void myLightRelayList_PropertyChanged(object sender, object property, string propertyname)
        {
            NotifyPropertyChanged(sender, "myLightDimmerList_" + propertyname);
        }

        /// <summary>
        /// Same hook pattern as the key list. Only added InputRange items are subscribed, and any
        /// change to the list raises the empty-name notice on this device.
        /// </summary>
        private void myInputRange_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is InputRange)
                    {
                        (nd as InputRange).PropertyChanged += myInputRange_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// InputRange raises its own PropertyChanged with the changed value as the sender, not the
        /// InputRange. So the sender forwarded here is that value, for example a byte for
        /// InputType.
        /// </summary>
        private void myInputRange_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myInputRange_" + e.PropertyName);
        }

        private void IOModuleRestoreStatus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Only in-place edits of the byte list raise a change. Adds and clears stay
                // silent.
                NotifyPropertyChanged(IOModuleRestoreStatus, "IOModuleRestoreStatus");
            }
        }

        /// <summary>
        /// Only in-place replacement of one byte raises the change. Add, Remove and Clear on this
        /// list stay silent.
        /// </summary>
        private void IOModuleOutputType_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(IOModuleOutputType, "IOModuleOutputType");
            }
        }

        /// <summary>
        /// Clearing before each temperature read raises a Reset. That Reset sends the empty-name
        /// notice but does not unhook the discarded sensors.
        /// </summary>
        private void myTemperatureSensor_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is TemperatureSensor)
                    {
                        (nd as TemperatureSensor).PropertyChanged += myTemperatureSensor_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Forwards the sensor's change with a "myTemperatureSensor_" prefix, passing on the sender
        /// that the sensor supplied.
        /// </summary>
        private void myTemperatureSensor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myTemperatureSensor_" + e.PropertyName);
        }

        /// <summary>
        /// Same pattern as the temperature list. Security reads clear this list and add new
        /// SensorInfo items, so each read subscribes fresh items.
        /// </summary>
        private void mySensorSecuritySetting_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is PanelAC.SensorInfo)
                    {
                        (nd as PanelAC.SensorInfo).PropertyChanged += mySensorSecuritySetting_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Forwards a sensor-setting change with a "mySensorSecuritySetting_" prefix.
        /// </summary>
        private void mySensorSecuritySetting_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "mySensorSecuritySetting_" + e.PropertyName);
        }

        /// <summary>
        /// Keys appended by ReadChannelInfo pass through here and get their change handler. Keys
        /// replaced by index assignment are not subscribed.
        /// </summary>
        private void myDryContactKey_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is DryContactKey)
                    {
                        (nd as DryContactKey).PropertyChanged += myDryContactKey_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void myDryContactKey_PropertyChanged(object sender, object property, string propetyname)
        {
            // Key changes are forwarded with a "myDryContactKey_" prefix so listeners can tell
            // which list raised them.
            NotifyPropertyChanged(sender, property, "myDryContactKey_" + propetyname);
        }

        /// <summary>
        /// Tamper entries are hooked through DryContact_PropertyChanged, the three-argument form
        /// that also carries the property object.
        /// </summary>
        private void myAntiDemolition_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var nd in e.NewItems)
                {
                    if (nd != null && nd is AntiDemolition)
                    {
                        (nd as AntiDemolition).PropertyChanged += DryContact_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void DryContact_PropertyChanged(object objDev, object objProperty, string propertyname)
        {
            // Tamper entries forward their changes through this handler. The System.ComponentModel
            // version below is not subscribed in this file.
            NotifyPropertyChanged(objDev, objProperty, "myAntiDemolition_" + propertyname);
        }

        private void myAntiDemolition_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myAntiDemolition_" + e.PropertyName);
        }
        #endregion
        #region 获取更改属性
        /// <summary>
        /// Read-only. Only Json.NET can change the marker, by writing the private field directly.
        /// </summary>
        public string DryContactJsonMark
        {
            get { return _DryContactJsonMark; }
        }

        /// <summary>
        /// Each of these byte setters stores the value and then raises a change with the new value
        /// as the object argument. The property name is the second argument.
        /// </summary>
        public byte DimmingLowLimit
        {
            get { return _DimmingLowLimit; }
            set { _DimmingLowLimit = value; NotifyPropertyChanged(_DimmingLowLimit, "DimmingLowLimit"); }
        }

        /// <summary>
        /// Set by ReadDryContactLEDVoltageMode from offset 25 of its reply.
        /// SaveDryContactLEDVoltageMode sends it as a one-byte payload.
        /// </summary>
        public byte LEDIndicatorVoltageType
        {
            get { return _LEDIndicatorVoltageType; }
            set { _LEDIndicatorVoltageType = value; NotifyPropertyChanged(_LEDIndicatorVoltageType, "LEDIndicatorVoltageType"); }
        }

        /// <summary>
        /// Plain notifying byte. No frame in this class fills it directly.
        /// </summary>
        public byte RestoreWhenPoweron
        {
            get { return _RestoreWhenPoweron; }
            set { _RestoreWhenPoweron = value; NotifyPropertyChanged(_RestoreWhenPoweron, "RestoreWhenPoweron"); }
        }

        /// <summary>
        /// Plain notifying byte, raised under its own name on every set.
        /// </summary>
        public byte IOModuleChannelRestore
        {
            get { return _IOModuleChannelRestore; }
            set { _IOModuleChannelRestore = value; NotifyPropertyChanged(_IOModuleChannelRestore, "IOModuleChannelRestore"); }
        }

        [JsonIgnore]
        public byte[] SimpleModeList
        {
            // Fixed list of simple modes: 0x01, 0x02, 0x03, 0x08. A new array is returned on each
            // call, so callers cannot change it.
            get { return new byte[] { (Byte)0x01, (Byte)0x02, (Byte)0x03, (Byte)0x08 }; }
        }//此列表因为MS07分支已使用而不可删除
        #endregion

        #region isSaveXXX 保存所需参数
        public bool isRestoreWhenPoweron
        {
            get { return _isRestoreWhenPoweron; }
            // The isSave flags raise a change with an empty property name.
            set { _isRestoreWhenPoweron = value; NotifyPropertyChanged(_isRestoreWhenPoweron, ""); }
        }

        /// <summary>
        /// Cleared by ReadDryContactMode and SaveDryContactMode. SaveChannelInfo checks it to
        /// decide whether a partial save sends the modes.
        /// </summary>
        public bool isSaveDryContactMode
        {
            get { return _isSaveDryContactMode; }
            set { _isSaveDryContactMode = value; NotifyPropertyChanged(_isSaveDryContactMode, ""); }
        }

        /// <summary>
        /// Cleared by the enable read and save helpers. IO module and doorbell types have no enable
        /// frame, so for them these helpers leave the flag unchanged.
        /// </summary>
        public bool isSaveDryContactEnable
        {
            get { return _isSaveDryContactEnable; }
            set { _isSaveDryContactEnable = value; NotifyPropertyChanged(_isSaveDryContactEnable, ""); }
        }

        /// <summary>
        /// Gates SaveDryContactControlEnable on a partial save. It is cleared after a successful
        /// control-enable frame.
        /// </summary>
        public bool isSaveDryContactControlEnable
        {
            get { return _isSaveDryContactControlEnable; }
            set { _isSaveDryContactControlEnable = value; NotifyPropertyChanged(_isSaveDryContactControlEnable, ""); }
        }

        /// <summary>
        /// Gates the dimming-ways save on a partial save. It is cleared once all pages or frames of
        /// that setting are sent.
        /// </summary>
        public bool isSaveDryContactDimmingWays
        {
            get { return _isSaveDryContactDimmingWays; }
            set { _isSaveDryContactDimmingWays = value; NotifyPropertyChanged(_isSaveDryContactDimmingWays, ""); }
        }

        /// <summary>
        /// Gates the dimming-memory save on a partial save. The helpers clear it only for types in
        /// their supported list.
        /// </summary>
        public bool isSaveDryContactDimmingMemoryEnable
        {
            get { return _isSaveDryContactDimmingMemoryEnable; }
            set { _isSaveDryContactDimmingMemoryEnable = value; NotifyPropertyChanged(_isSaveDryContactDimmingMemoryEnable, ""); }
        }

        /// <summary>
        /// Checked by SaveDeviceConfig, not SaveChannelInfo, because the low limit is saved there.
        /// </summary>
        public bool isSaveDimmingLowLimit
        {
            get { return _isSaveDimmingLowLimit; }
            set { _isSaveDimmingLowLimit = value; NotifyPropertyChanged(_isSaveDimmingLowLimit, ""); }
        }

        /// <summary>
        /// On a save, the IO type frame is sent only when this flag is set, whatever the page.
        /// </summary>
        public bool isSaveOutputInputType
        {
            get { return _isSaveOutputInputType; }
            set { _isSaveOutputInputType = value; NotifyPropertyChanged(_isSaveOutputInputType, ""); }
        }

        /// <summary>
        /// Same rule as isSaveOutputInputType, for the maximum-level frame.
        /// </summary>
        public bool isSaveOutputInputMaxLevel
        {
            get { return _isSaveOutputInputMaxLevel; }
            set { _isSaveOutputInputMaxLevel = value; NotifyPropertyChanged(_isSaveOutputInputMaxLevel, ""); }
        }

        /// <summary>
        /// Same rule, for the minimum-level frame, which MS38-special types never send.
        /// </summary>
        public bool isSaveOutputInputMinLevel
        {
            get { return _isSaveOutputInputMinLevel; }
            set { _isSaveOutputInputMinLevel = value; NotifyPropertyChanged(_isSaveOutputInputMinLevel, ""); }
        }

        /// <summary>
        /// Checked by SaveDeviceConfig before it calls SaveDryContactLEDVoltageMode.
        /// </summary>
        public bool isSaveLEDIndicatorVoltageType
        {
            get { return _isSaveLEDIndicatorVoltageType; }
            set { _isSaveLEDIndicatorVoltageType = value; NotifyPropertyChanged(_isSaveLEDIndicatorVoltageType, ""); }
        }

        /// <summary>
        /// Auto-property, so unlike the other isSave flags, setting it raises no change notice.
        /// ReadDryContactAlarmReverse clears it, and SaveDryContactAlarmReverse checks it on a
        /// partial save.
        /// </summary>
        public bool isSaveDryConatcAlarmReverse { get; set; }
        #endregion
        //MS05时APP端浅色背景显示与mode值对应有所更改故通过此属性在模板内进行转换
        [JsonIgnore]
        public static byte[] MultiStatusModeList
        {
            // A new array is returned on each call. Index 0 is mode 0x00, followed by 0x09 to
            // 0x0C.
            get { return new byte[] { 0x00, 0x09, 0x0A, 0x0B, 0x0C }; }
        }
        #region 干接点模式获取设置
        /// <summary>
        /// 读取8通道干结点设置状态
        /// </summary>
        /// <returns></returns>
        public bool ReadChannelInfo(byte bytProect = 0)
        {
            // The read runs in a fixed order: names per channel, then modes, enables, control
            // enables, dimming ways and dimming memory, then per-key delays and key types, and
            // last the IO type and levels. Any failed frame returns false at once, and settings
            // already read stay applied. Progress runs from bytProect + 1 to bytProect + 17.
            byte[] bytSendBuf = null;
            // Keys 1 to intMaxValue are ensured to exist. A missing LoopID gets a new key
            // appended, so a fresh object fills the list here before the bulk reads that index it
            // by position.
            for (byte i = 1; i <= intMaxValue; i++)
            {
                DryContactKey myDryContactKey1 = null;
                // A linear search by LoopID. If two keys share a LoopID, the first one found is
                // used and the other is never read.
                if (myDryContactKey.Count > 0 && myDryContactKey.Where(p => p.LoopID == i).Count() > 0)
                {
                    myDryContactKey1 = myDryContactKey.Where(p => p.LoopID == i).FirstOrDefault();
                }
                else
                {
                    // New keys are appended, not inserted. The list stays in channel order only if
                    // it starts empty or already holds LoopIDs 1, 2, 3 and so on with no gap. Keys
                    // for LoopIDs 1 and 3 would get LoopID 2 appended after 3, and the
                    // position-indexed frames would then pair position 1 with LoopID 3.
                    myDryContactKey1 = new DryContactKey(DeviceGuid, ProjectGuid);
                    myDryContactKey1.LoopID = i;
                    myDryContactKey.Add(myDryContactKey1);
                }
                #region 确认酒店面板干接点是否支持功能
                // A disabled third-party panel channel is skipped entirely: no name frame is sent,
                // and the continue also skips this channel's progress step.
                if (!CheckHotelHostThridPartPanelDryContactEnable(myDryContactKey1))
                {
                    continue;
                }
                #endregion

                // The request gives the zero-based channel in byte 0. Byte 1 is 0x00, or 0x01 for
                // RENVETO module types. Byte 0 is also passed to AddBufToSndList so the reply for
                // this channel can be matched.
                bytSendBuf = new byte[2] { (Byte)(i - 1), (Byte)0x00 };
                if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    bytSendBuf = new byte[2] { (Byte)(i - 1), (Byte)0x01 };

                // Each reply comes back in the same buffer. The 20-byte name sits at offsets 28 to
                // 47, with byte 0 the zero-based channel and byte 1 a sub-index.
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this, true, bytSendBuf[0]))
                {
                    byte[] bytName = new byte[20];
                    for (int j = 0; j < 20; j++)
                    {
                        bytName[j] = bytSendBuf[28 + j];
                    }
                    // Trim removes leading and trailing white space from the decoded name before
                    // it is stored on the key.
                    myDryContactKey1.Name = CommonFunction.Byte2String(bytName).Trim();

                    // Second-generation hosts carry the IO type in this same reply at offset 48.
                    // The later IO type frames skip these types for that reason.
                    if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType)) myDryContactKey1.InputOutputType = bytSendBuf[48];

                    bytName = null;

                    // Cleared so that a later partial save does not write back a name that was
                    // just read.
                    myDryContactKey1.isSaveName = false;

                    // Each successful frame is followed by a pause through
                    // CommonFunction.TimeBetwnNext before the next request.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    // A failed name frame stops the whole read. Later channels keep whatever names
                    // they had.
                    return false;
                }

                // Progress moves through 0 to 10 above the base with integer division. Channel 4
                // of 8 adds 5.
                OnProcess(bytProect + i * 10 / intMaxValue);
            }

            // Modes have to be read before the delay loop below, because that loop picks which
            // delays to request from each key's Mode.
            if (!ReadDryContactMode()) return false;
            OnProcess(bytProect + 11);

            if (!ReadDryContactEnable()) return false;
            OnProcess(bytProect + 12);

            if (!ReadDryContactControlEnable()) return false;
            OnProcess(bytProect + 13);

            if (!ReadDryContactDimmingWays()) return false;
            OnProcess(bytProect + 14);

            if (!ReadDryContactDimmingMemoryEnable()) return false;
            OnProcess(bytProect + 15);

            // Walks every key in the list, including any that were present before this read, not
            // only channels 1 to intMaxValue.
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                DryContactKey myDryContactKey1 = myDryContactKey[i];
                // Delays are only read for these modes. The OFF delay is read only for modes 0x00
                // and 0x09 on non-116 types.
                byte[] GetIOModuleOnDelayFlags = { 0x00, 0x09, 0x0B, 0x0C };
                if (GetIOModuleOnDelayFlags.Contains(myDryContactKey1.Mode))
                {
                    // 116-type IO modules take a one-byte request with only the channel, and they
                    // have no OFF delay frame.
                    if (DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType))
                    {
                        bytSendBuf = new byte[1] { (Byte)(myDryContactKey1.LoopID - 1) };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 8, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, false))
                        {
                            // The delay is two bytes, high byte first. Bytes 0x01, 0x2C give 1 *
                            // 256 + 44 = 300.
                            myDryContactKey1.Delay = bytSendBuf[27] * 256 + bytSendBuf[28];

                            // Cleared so the ON delay is not written back on the next partial
                            // save.
                            myDryContactKey1.isSaveONDelay = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }

                    }
                    else
                    {
                        // Selector byte 0x01 asks for the ON delay and 0x00 for the OFF delay
                        // below. SaveChannelInfo writes them with the same selectors.
                        bytSendBuf = new byte[2] { (Byte)(myDryContactKey1.LoopID - 1), (Byte)0x01 };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 8, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, false))
                        {
                            // This frame has an extra selector byte, so the delay sits one byte
                            // later (28 and 29) than in the 116-type reply above.
                            myDryContactKey1.Delay = bytSendBuf[28] * 256 + bytSendBuf[29];

                            myDryContactKey1.isSaveONDelay = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                        // Modes 0x0B and 0x0C get an ON delay only. Modes 0x00 and 0x09 also get
                        // an OFF delay.
                        byte[] GetIOModuleOffDelayFlags = { 0x00, 0x09 };
                        if (GetIOModuleOffDelayFlags.Contains(myDryContactKey1.Mode))
                        {
                            // Same frame with selector 0x00. The reply puts OFFDelay at offsets 28
                            // and 29, high byte first.
                            bytSendBuf = new byte[2] { (Byte)(myDryContactKey1.LoopID - 1), (Byte)0x00 };
                            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 8, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this, false))
                            {
                                myDryContactKey1.OFFDelay = bytSendBuf[28] * 256 + bytSendBuf[29];

                                // Cleared so the OFF delay just read is not saved again unless
                                // changed.
                                myDryContactKey1.isSaveOFFDelay = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                }

                // Called for every key whatever its mode. The method returns true even when its
                // frame fails, so the return value is not checked.
                ReadDryContactKeyType(myDryContactKey1);
            }

            // Progress step after all delays and key types are read.
            OnProcess(bytProect + 16);

            #region IOModule10/16-04
            // IO type and level frames are read for MS04DryContactWithOutputInput or RENVETO
            // module types. Second-generation types are excluded inside, because their IO type
            // came with the name reply.
            if (DryContactDeviceType.MS04DryContactWithOutputInput.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // The IO type, the maximum level and the minimum level are read in that order,
                    // and each one returns false on a failed frame.
                    if (!ReadDryContactOutputInputType()) return false;

                    if (!ReadDryContactMaxOutputInputLevel()) return false;

                    // Types in MS04DryContactMS38DryTypeSpecial have no minimum-level frame, so it
                    // is not requested for them.
                    if (!DryContactDeviceType.MS04DryContactMS38DryTypeSpecial.Contains(DeviceType))
                    {
                        // Hosts outside the brightness-range list have no minimum-level frame.
                        // This returns success early, so the final progress step is skipped.
                        if (this is HotelHost && !HotelHostDeviceTypeList.HotelHostDryOutBrightnessWithRange.Contains(DeviceType)) return true;//酒店主机指定的帧内容无设定范围
                        if (!ReadDryContactMimOutputInputLevel()) return false;
                    }
                }
            }
            // Reached for all types that did not return early. With the default base of 0 this
            // reports 17.
            OnProcess(bytProect + 17);
            #endregion
            bytSendBuf = null;
            return true;
        }

        /// <summary>
        /// 保存8通道干结点设置状态
        /// </summary>
        /// <returns></returns>
        public bool SaveChannelInfo(DeviceReadPageDefine PageIndex, byte bytProcess = 10)
        {
            // Mirrors ReadChannelInfo: names first, then modes, enables, control enables, dimming
            // ways and memory, then alarm reverse, delays and key types, and last the IO frames.
            // PageIndex 0 writes every item, while other pages write only flagged ones. Progress
            // runs from bytProcess + 1 to bytProcess + 7, so 11 to 17 with the default.
            byte[] bytSendBuf = null;
            // The loop index i, the list position, is passed as the reply-match value for the name
            // frame. On reads, LoopID - 1 is passed, and the two agree only while the list is in
            // channel order.
            for (Byte i = 0; i < myDryContactKey.Count; i++)
            {
                DryContactKey myDryContactKey1 = myDryContactKey[i];
                // Page 0 means save everything. Otherwise only channels whose name is flagged as
                // changed are written.
                if (PageIndex == 0 || myDryContactKey1.isSaveName)
                {
                    // The name frame is channel, a zero byte, and 20 name bytes. Second-generation
                    // hosts add the IO type as byte 22.
                    bytSendBuf = new byte[22];
                    // The 23-byte frame for second-generation hosts adds the IO type as byte 22.
                    // Byte 1 stays 0 in both layouts.
                    if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                    {
                        bytSendBuf = new byte[23];
                        bytSendBuf[22] = myDryContactKey1.InputOutputType;
                    }

                    // Zero-based channel, matching the name read request. LoopID 1 is sent as 0.
                    bytSendBuf[0] = (Byte)(myDryContactKey1.LoopID - 1);

                    // The name is converted with CommonFunction.StringToByte. Whether it fits in
                    // 20 bytes depends on the byte length, not the character count.
                    byte[] bytName = CommonFunction.StringToByte(myDryContactKey1.Name);
                    // Names longer than 20 bytes are cut to 20. Shorter ones leave the rest of the
                    // field zero.
                    if (bytName.Length <= 20)
                        bytName.CopyTo(bytSendBuf, 2);
                    else
                        Array.Copy(bytName, 0, bytSendBuf, 2, 20);

                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd120, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, i))
                    {
                        // Cleared only after the device accepts the frame. A failed name keeps its
                        // flag and returns false.
                        myDryContactKey1.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Each block below runs when the page is 0 or its flag is set. The helper clears the
            // flag when its frames succeed.
            if (PageIndex == 0 || isSaveDryContactMode)
            {
                if (!SaveDryContactMode()) return false;
            }
            OnProcess(bytProcess + 1);

            // Nested if: the enable frame is only attempted when the first condition holds, and a
            // failed frame stops the save.
            if (PageIndex == 0 || isSaveDryContactEnable) if (!SaveDryContactEnable()) return false;
            OnProcess(bytProcess + 2);

            // Control enables are saved after enables, the same order the read uses.
            if (PageIndex == 0 || isSaveDryContactControlEnable) if (!SaveDryContactControlEnable()) return false;
            OnProcess(bytProcess + 3);

            // Dimming ways follow. The helper sends nothing for IO module types except on the
            // second-generation path.
            if (PageIndex == 0 || isSaveDryContactDimmingWays) if (!SaveDryContactDimmingWays()) return false;
            OnProcess(bytProcess + 4);

            // Dimming memory. The helper builds its buffer for all types but only sends it for the
            // supported type lists.
            if (PageIndex == 0 || isSaveDryContactDimmingMemoryEnable) if (!SaveDryContactDimmingMemoryEnable()) return false;
            OnProcess(bytProcess + 5);

            // Alarm reverse checks its own page and flag, so it is always called here.
            if (!SaveDryContactAlarmReverse(PageIndex)) return false;


            // The delay loop must run after the mode save, because it uses each key's current Mode
            // to decide which delays exist.
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                DryContactKey myDryContactKey1 = myDryContactKey[i];
                // Saving the ON delay covers modes 0x00, 0x09, 0x0B and 0x0C, as on the read
                // side. The OFF delay is written only for modes 0x00 and 0x09.
                byte[] SaveIOModuleOnDelayModes = { 0x00, 0x09, 0x0B, 0x0C };
                if (SaveIOModuleOnDelayModes.Contains(myDryContactKey1.Mode))
                {
                    // The 116-type frame carries channel, high byte and low byte, 3 bytes in all.
                    if (DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType))
                    {
                        // On a partial save only keys whose ON delay is flagged are written.
                        if (PageIndex == 0 || myDryContactKey1.isSaveONDelay)
                        {
                            // The 116 type frame has no ON/OFF selector. The delay is split high
                            // byte first, so 300 becomes 0x01, 0x2C.
                            bytSendBuf = new byte[3] { (Byte)(myDryContactKey1.LoopID - 1), (Byte)(myDryContactKey1.Delay / 256), (Byte)(myDryContactKey1.Delay % 256) };
                            // The delay write uses command 0xd110 + 4, while the delay read uses
                            // 0xd110 + 8.
                            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 4, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
                            {
                                // Cleared after a successful write, so the next partial save skips
                                // this delay.
                                myDryContactKey1.isSaveONDelay = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                            {
                                return false;
                            }
                        }


                    }
                    else
                    {
                        if (PageIndex == 0 || myDryContactKey1.isSaveONDelay)
                        {
                            // Selector 0x01 marks this as the ON delay. Delay 300 goes out as
                            // channel, 0x01, 0x01, 0x2C.
                            bytSendBuf = new byte[4] { (Byte)(myDryContactKey1.LoopID - 1), (Byte)0x01, (Byte)(myDryContactKey1.Delay / 256), (Byte)(myDryContactKey1.Delay % 256) };
                            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 4, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
                            {
                                myDryContactKey1.isSaveONDelay = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        if (myDryContactKey1.Mode == 0x00 || myDryContactKey1.Mode == 0x09)
                        {
                            if (PageIndex == 0 || myDryContactKey1.isSaveOFFDelay)
                            {
                                // Selector 0x00 marks the OFF delay, split high byte first like
                                // the ON delay.
                                bytSendBuf = new byte[4] { (Byte)(myDryContactKey1.LoopID - 1), (Byte)0x00, (Byte)(myDryContactKey1.OFFDelay / 256), (Byte)(myDryContactKey1.OFFDelay % 256) };
                                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110 + 4, SubnetID, DeviceID, false, true, true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                    DeviceIP, this))
                                {
                                    // Cleared after success. A failed OFF delay frame returns
                                    // false and leaves the flag set.
                                    myDryContactKey1.isSaveOFFDelay = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }

                // Key type is saved whatever the mode, and its result never stops the save.
                SaveDryConatcKeyType(PageIndex, myDryContactKey1);
            }

            // Progress step after all per-key delays and key types.
            OnProcess(bytProcess + 6);

            #region IOModule10/16-04
            // This only checks the output/input types. The hotel-host module list that the read
            // side also takes is not included here.
            if (DryContactDeviceType.MS04DryContactWithOutputInput.Contains(DeviceType))
            {
                //不可保存酒店主机读出列出来的此干接点输入输出类型
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // These three writes depend only on their own flags. PageIndex is not checked
                    // here, so even a full save sends them only when flagged.
                    if (isSaveOutputInputType)
                        if (!SaveDryContactOutputInputType()) return false;

                    if (isSaveOutputInputMaxLevel)
                        if (!SaveDryContactMaxOutputInputLevel()) return false;

                    // MS38-special types skip the minimum level, as on the read side.
                    if (!DryContactDeviceType.MS04DryContactMS38DryTypeSpecial.Contains(DeviceType))
                    {
                        if (isSaveOutputInputMinLevel) if (!SaveDryContactMimOutputInputLevel()) return false;
                    }
                }
            }
            // Reported even when the type is outside the IO lists and nothing above was sent.
            OnProcess(bytProcess + 7);
            #endregion
            bytSendBuf = null;
            return true;
        }

        /// <summary>
        /// Returns true in every case except one: a HotelHost of a second-generation type, a LoopID
        /// of 49 or more, and a matching third-party panel whose Enable is not 1. ReadChannelInfo
        /// uses it to skip names for disabled panels.
        /// </summary>
        public bool CheckHotelHostThridPartPanelDryContactEnable(DryContactKey DryContactKeyTmp)
        {
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                // Loops from 49 upward map to third-party panels of 8 loops each: panel ID =
                // (LoopID - 49) / 8 + 1. Loop 49 gives panel 1 and loop 57 gives panel 2. A panel
                // that is not in the list counts as enabled.
                if (DryContactKeyTmp.LoopID >= 49)
                {
                    if (this is HotelHost)
                    {
                        // The panel list is searched twice with the same ID. If two panels share
                        // an ID, the first one decides.
                        if ((this as HotelHost).myHotelHosteThirdPartPanel.Where(p => p.ID == (DryContactKeyTmp.LoopID - 49) / 8 + 1).Count() > 0)
                        {
                            HotelHost.HotelHosteThirdPartPanel HotelHosteThirdPartPanel1 = (this as HotelHost).myHotelHosteThirdPartPanel.Where(p => p.ID == (DryContactKeyTmp.LoopID - 49) / 8 + 1).FirstOrDefault();
                            if (HotelHosteThirdPartPanel1.Enable != 1)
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
        /// Only types in MS04DryContactWithFunctionID have a key type frame. For all other types
        /// the key's Type is left unchanged.
        /// </summary>
        public bool ReadDryContactKeyType(DryContactKey DryContactKeyTmp)
        {
            if (DryContactDeviceType.MS04DryContactWithFunctionID.Contains(DeviceType))
            {
                // This frame uses the one-based LoopID directly, while the name and delay frames
                // use LoopID - 1.
                byte[] bytSend = new byte[] { (Byte)DryContactKeyTmp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytSend, 0x2f08, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, bytSend[0]))
                {
                    // Only these function codes are accepted. Any other value, including anything
                    // the device adds later, is shown as UnKown.
                    int[] itmp = new int[] { 65535, 1291, 1280, 1307, 1305, 1290, 1306, 1281, 1311, 1310 };
                    // The function code is two bytes, high byte first. Bytes 0x05 and 0x0B give
                    // 1291.
                    int valtemp = bytSend[26] * 256 + bytSend[27];
                    List<int> ilist = itmp.ToList();
                    // The accepted codes are checked as a List<int> built from the array on each
                    // call.
                    if (ilist.Contains(valtemp))
                    {
                        // The two-byte value is cast straight to the FunctionList enum, so it must
                        // match the enum's numeric values.
                        DryContactKeyTmp.Type = (CommonEnum.FunctionList)valtemp;
                    }
                    else
                    {
                        DryContactKeyTmp.Type = CommonEnum.FunctionList.UnKown;
                    }

                    // Cleared only after a successful read, so a failed read leaves any pending
                    // save flag as it was.
                    DryContactKeyTmp.isSaveType = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
            }
            // Read failures do not stop the caller. The method always returns true and leaves Type
            // unchanged.
            return true;
        }

        /// <summary>
        /// Writes the key type for function-ID types when the page is 0 or the key's isSaveType is
        /// set. It never returns false, so SaveChannelInfo carries on regardless.
        /// </summary>
        public bool SaveDryConatcKeyType(DeviceReadPageDefine PageIndex, DryContactKey DryContactKeyTmp)
        {
            if (DryContactDeviceType.MS04DryContactWithFunctionID.Contains(DeviceType))
            {
                if (PageIndex == 0 || DryContactKeyTmp.isSaveType)
                {
                    // The enum's numeric value is what goes on the wire, split into two bytes
                    // after the LoopID.
                    int itmp = (int)DryContactKeyTmp.Type;
                    // The function code is split high byte first. 1291 is sent as 0x05, 0x0B.
                    byte[] bytSend = new byte[] { (Byte)DryContactKeyTmp.LoopID, (Byte)(itmp / 256), (Byte)(itmp % 256) };
                    if (HDLUDP.AddBufToSndList(ref bytSend, 0x2f0a, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, false))
                    {
                        DryContactKeyTmp.isSaveType = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                }
            }

            // A failed write keeps isSaveType set, so the next save retries it. It still returns
            // true.
            return true;
        }

        /// <summary>
        /// 获取干结点通道输入输出类型
        /// </summary>
        public bool ReadDryContactOutputInputType()
        {
            // The request has no payload, since the buffer is null. The reply carries one IO type
            // byte per key from offset 25.
            byte[] bytSendBuf = null;
            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x137A, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
            {
                // The key count limits how many bytes are taken. A shorter key list uses only the
                // first reply bytes.
                var bytCount = myDryContactKey.Count;
                // Hosts with 120 channels return only the first 60 in this frame. The second half
                // comes from the 0xF1 request below.
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;

                // Position i takes reply byte 25 + i, so key order in the list decides which
                // channel gets which value.
                for (byte i = 0; i < bytCount; i++)
                {
                    myDryContactKey[i].InputOutputType = bytSendBuf[25 + i];
                }
                isSaveOutputInputType = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }

            // Only hosts with 120 dry channels send this second request, for keys 60 and up.
            if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
            {
                bytSendBuf = new byte[] { 0xf1 };
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x137A, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
                {
                    for (byte i = 60; i < myDryContactKey.Count; i++)
                    {
                        // Second-frame data starts at 25 for key 60. Key 75 reads offset 25 + 15 =
                        // 40.
                        myDryContactKey[i].InputOutputType = bytSendBuf[25 + i - 60];
                    }
                    // Cleared again after the second frame, so the flag is false only when both
                    // frames succeeded.
                    isSaveOutputInputType = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 保存干结点通道输入输出类型
        /// </summary>
        public bool SaveDryContactOutputInputType()
        {
            // One byte per key in list order. The key list must already be in channel order
            // because position, not LoopID, picks the slot.
            byte[] bytSendBuf = new byte[myDryContactKey.Count];
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                bytSendBuf[i] = myDryContactKey[i].InputOutputType;
            }

            // Sent as one frame with the whole key list. Command 0x1378 is the write partner of
            // the 0x137A read.
            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1378, SubnetID, DeviceID, false, true, true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                    DeviceIP, this))
            {
                isSaveOutputInputType = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取干结点最大光输入量
        /// </summary>
        public bool ReadDryContactMaxOutputInputLevel()
        {
            // Same layout as the IO type read: no payload, one byte per key from offset 25, and a
            // second 0xF1 frame for 120-channel hosts.
            byte[] bytSendBuf = null;
            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x137E, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
            {
                // The 120-channel cut to 60 keeps the first frame from being read past its first
                // half.
                var bytCount = myDryContactKey.Count;
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                for (byte i = 0; i < bytCount; i++)
                {
                    // A default-config read ignores the device values and sets each maximum level
                    // to 100.
                    if (isReadDefaultConfig)
                        myDryContactKey[i].MaxOutputInputLevel = 100;
                    else
                        myDryContactKey[i].MaxOutputInputLevel = bytSendBuf[25 + i];
                }
                // Cleared after the first frame. The second frame clears it again for 120-channel
                // hosts.
                isSaveOutputInputMaxLevel = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }

            if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
            {
                bytSendBuf = new byte[] { 0xf1 };
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x137E, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
                {
                    // Keys 60 and up read reply byte 25 + i - 60. Key 60 takes offset 25, and key
                    // 119 takes offset 84.
                    for (byte i = 60; i < myDryContactKey.Count; i++)
                    {
                        if (isReadDefaultConfig)
                            myDryContactKey[i].MaxOutputInputLevel = 100;
                        else
                            myDryContactKey[i].MaxOutputInputLevel = bytSendBuf[25 + i - 60];
                    }
                    isSaveOutputInputMaxLevel = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// 保存干结点最大光输入量
        /// </summary>
        public bool SaveDryContactMaxOutputInputLevel()
        {
            // One maximum level per key, in list order, sent with 0x137C.
            byte[] bytSendBuf = new byte[myDryContactKey.Count];
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                bytSendBuf[i] = myDryContactKey[i].MaxOutputInputLevel;
            }

            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x137C, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
            {
                // Cleared only when the device accepts the frame.
                isSaveOutputInputMaxLevel = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取干结点最小光输入量
        /// </summary>
        public bool ReadDryContactMimOutputInputLevel()
        {
            // Same layout as the maximum-level read, with command 0x1382. Unlike the maximum
            // level, there is no default-config override, so device values are always taken.
            byte[] bytSendBuf = null;
            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1382, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
            {
                var bytCount = myDryContactKey.Count;
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                for (byte i = 0; i < bytCount; i++)
                {
                    // Reply byte 25 + i goes to key position i.
                    myDryContactKey[i].MinOutputInputLevel = bytSendBuf[25 + i];
                }
                isSaveOutputInputMinLevel = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
            {
                bytSendBuf = new byte[] { 0xf1 };
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1382, SubnetID, DeviceID, false, true, true,
                                CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                                DeviceIP, this))
                {
                    // Second half for 120-channel hosts, again offset 25 for key 60.
                    for (byte i = 60; i < myDryContactKey.Count; i++)
                    {
                        myDryContactKey[i].MinOutputInputLevel = bytSendBuf[25 + i - 60];
                    }
                    isSaveOutputInputMinLevel = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 保存干结点最小光输入量
        /// </summary>
        public bool SaveDryContactMimOutputInputLevel()
        {
            // One minimum level per key, in list order, sent with 0x1380, the write partner of
            // 0x1382.
            byte[] bytSendBuf = new byte[myDryContactKey.Count];
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                bytSendBuf[i] = myDryContactKey[i].MinOutputInputLevel;
            }

            if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1380, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
            {
                // Cleared after a successful write.
                isSaveOutputInputMinLevel = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取干结点当前显示模式
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactMode()
        {
            // Second-generation hosts get four paged requests, other types one request, and
            // 120-channel hosts a second 0xF1 request. Modes read here drive the later delay
            // reads.
            byte[] bytSendBuf = null;
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                var bytCount = 60;

                // Second-generation hosts send modes in four pages, selected by 0xA2 to 0xA5. They
                // carry 60, 60, 60 and 28 channels, 208 in all, and the page byte is echoed back
                // so replies can be matched.
                for (byte good = 0xa2; good <= 0xa5; good++)
                {
                    bytSendBuf = new byte[] { good };
                    // The last page, 0xA5, holds only 28 channels, so 60 + 60 + 60 + 28 = 208.
                    if (good == 0xa5) bytCount = 28;
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD205, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, bytSendBuf[0]))
                    {
                        // Page data starts at offset 27, one byte later than the single-frame
                        // layout, because the page byte is echoed first.
                        for (byte bytI = 0; bytI < bytCount; bytI++)
                        {
                            //根据帧内键值设定数据组的键值
                            DryContactKey myDryContactKeyTmp = myDryContactKey.Where(p => p.LoopID == (good - 0xA2) * 60 + bytI + 1).FirstOrDefault();
                            // Channels without a matching key are skipped, so paged reads never
                            // add keys and never index past the list.
                            if (myDryContactKeyTmp != null)
                            {
                                // Page 0xA4, index 5 gives LoopID (0xA4 - 0xA2) * 60 + 5 + 1 =
                                // 126, whose mode comes from offset 27 + 5 = 32.
                                myDryContactKeyTmp.Mode = bytSendBuf[27 + bytI];
                            }
                           
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }

                // Cleared only after all four pages succeeded, since any failed page returns
                // first.
                isSaveDryContactMode = false;
            }
            else
            {
                // Single-frame types send the request with no payload.
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD205, SubnetID, DeviceID, false, true, true,
                       CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                       DeviceIP, this))
                {
                    // With more than 60 keys on a non-120-channel type, all keys are still read
                    // from this one reply.
                    var bytCount = myDryContactKey.Count;
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                    for (byte i = 0; i < bytCount; i++)
                    {
                        // Single-frame devices carry modes from offset 26. A value of 0xFF means
                        // unset and is mapped to mode 0.
                        myDryContactKey[i].Mode = bytSendBuf[26 + i];
                        if (myDryContactKey[i].Mode == 0xff) myDryContactKey[i].Mode = 0x00;
                    }
                    isSaveDryContactMode = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }

                // Hosts with 120 dry channels send only 60 per frame. A second request with the
                // selector 0xF1 returns the rest, and there the data shifts one byte later (27)
                // because of the echoed selector.
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                {
                    bytSendBuf = new byte[] { 0xf1 };
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD205, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        for (byte i = 60; i < myDryContactKey.Count; i++)
                        {
                            // The 0xFF-to-0 mapping applies to the second half too.
                            myDryContactKey[i].Mode = bytSendBuf[27 + i - 60];
                            if (myDryContactKey[i].Mode == 0xff) myDryContactKey[i].Mode = 0x00;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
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
        /// 保存干结点当前显示模式
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactMode()
        {
            // Save counterpart of ReadDryContactMode. Modes are written by list position, so
            // position p must hold LoopID p + 1 for the paged layout to line up.
            byte[] bytSendBuf = null;
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                var bytCount = 60;

                for (byte good = 0xa2; good <= 0xa5; good++)
                {
                    if (good == 0xa5) bytCount = 28;
                    // Each page buffer is the page byte plus 60 modes, or plus 28 on page 0xA5.
                    bytSendBuf = new byte[1 + bytCount];
                    bytSendBuf[0] = good;
                    for (byte bytI = 0; bytI < bytCount; bytI++)
                    {
                        // Slots past the end of the key list stay zero, so a short list still
                        // sends a full 60- or 28-byte page.
                        if (myDryContactKey.Count > (good - 0xA2) * 60 + bytI) bytSendBuf[1 + bytI] = myDryContactKey[(good - 0xA2) * 60 + bytI].Mode;
                    }
                    // The page byte is passed for reply matching, as on the read side.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD207, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, bytSendBuf[0]))
                    {
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }

                // Cleared only after every page has been sent.
                isSaveDryContactMode = false;
            }
            else
            {
                // Single-frame types send one byte per key with no prefix. 120-channel hosts send
                // only the first 60 here.
                var bytCount = myDryContactKey.Count;
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                bytSendBuf = new byte[bytCount];
                for (byte i = 0; i < bytSendBuf.Length; i++)
                {
                    // Position i supplies byte i, so list order sets the channel order on the
                    // device.
                    bytSendBuf[i] = myDryContactKey[i].Mode;
                }
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD207, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                {
                    // Cleared after the first frame. For 120-channel hosts the flag stays false
                    // even if the second frame fails and returns false.
                    isSaveDryContactMode = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }

                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                {
                    // The second 120-channel frame is 0xF1 followed by 60 values. Channels 60 and
                    // up fill slots 1 to 60, and unused slots are sent as zero.
                    bytSendBuf = new byte[61];
                    bytSendBuf[0] = 0xf1;
                    for (byte i = 0; i < bytSendBuf.Length - 1; i++)
                    {
                        // Channel 60 + i fills slot 1 + i. Channel 75 goes to slot 16.
                        if (myDryContactKey.Count > i + 60) bytSendBuf[1 + i] = myDryContactKey[i + 60].Mode;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD207, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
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
        /// 获取干结点启用属性
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactEnable()
        {
            // Enable data uses offset 26 in paged replies, offset 25 in the first single-frame
            // reply, and offset 26 in the 0xF1 reply.
            byte[] bytSendBuf = null;
            // IO modules and the listed doorbell types have no enable frame. Their KeyEnable
            // values are left as they are and the method reports success.
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType)
                && !DryContactDeviceType.MS04WithoutKeyDoorbellEnable.Contains(DeviceType))
            {
                // Paged layout like the mode read, but the data starts one byte earlier, at 26.
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    var bytCount = 60;

                    for (byte good = 0xa2; good <= 0xa5; good++)
                    {
                        bytSendBuf = new byte[] { good };
                        if (good == 0xa5) bytCount = 28;
                        // Command 0x128 reads enables. 0x12a writes them.
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x128, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            for (byte bytI = 0; bytI < bytCount; bytI++)
                            {
                                //根据帧内键值设定数据组的键值
                                DryContactKey myDryContactKeyTmp = myDryContactKey.Where(p => p.LoopID == (good - 0xA2) * 60 + bytI + 1).FirstOrDefault();
                                if (myDryContactKeyTmp != null)
                                {
                                    // A default-config read forces every key enabled (1) instead
                                    // of taking the device byte.
                                    if (isReadDefaultConfig)
                                        myDryContactKeyTmp.KeyEnable = 1;
                                    else
                                        myDryContactKeyTmp.KeyEnable = bytSendBuf[26 + bytI];
                                }
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Cleared after all four pages.
                    isSaveDryContactEnable = false;
                }
                else
                {
                    // Single frame with no payload. Reply byte 25 + i goes to key position i.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x128, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        var bytCount = myDryContactKey.Count;
                        if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                        for (byte i = 0; i < bytCount; i++)
                        {
                            // Default-config reads ignore the device byte and force 1 here too.
                            if (isReadDefaultConfig)
                                myDryContactKey[i].KeyEnable = 1;
                            else
                                myDryContactKey[i].KeyEnable = bytSendBuf[25 + i];
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                        // Cleared after the first frame. The second frame clears it again for
                        // 120-channel hosts.
                        isSaveDryContactEnable = false;
                    }
                    else
                    {
                        return false;
                    }

                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // The 0xF1 reply shifts the data one byte later, to 26, because of the
                        // echoed selector.
                        bytSendBuf = new byte[] { 0xf1 };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x128, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            for (byte i = 60; i < myDryContactKey.Count; i++)
                            {
                                if (isReadDefaultConfig)
                                    myDryContactKey[i].KeyEnable = 1;
                                else
                                    myDryContactKey[i].KeyEnable = bytSendBuf[26 + i - 60];

                            }
                            CommonFunction.TimeBetwnNext(10, this);
                            isSaveDryContactEnable = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 赋干结点启用属性
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactEnable()
        {
            // Write counterpart of ReadDryContactEnable, with the same exclusion of IO module and
            // doorbell types and the same three layouts.
            byte[] bytSendBuf = null;
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType)
                && !DryContactDeviceType.MS04WithoutKeyDoorbellEnable.Contains(DeviceType))
            {
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    var bytCount = 60;
                    for (byte good = 0xa2; good <= 0xa5; good++)
                    {
                        if (good == 0xa5) bytCount = 28;
                        // Page buffer is the page byte plus 60 enables, or 28 on the last page.
                        // Slots beyond the key list stay 0.
                        bytSendBuf = new byte[1 + bytCount];
                        bytSendBuf[0] = good;
                        for (byte bytI = 0; bytI < bytCount; bytI++)
                        {
                            if (myDryContactKey.Count > (good - 0xA2) * 60 + bytI) bytSendBuf[1 + bytI] = myDryContactKey[(good - 0xA2) * 60 + bytI].KeyEnable;
                        }
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x12a, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Cleared once all pages are sent.
                    isSaveDryContactEnable = false;
                }
                else
                {
                    var bytCount = myDryContactKey.Count;
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                    // First frame for single-frame types: one enable per key, or the first 60 for
                    // 120-channel hosts.
                    bytSendBuf = new byte[bytCount];
                    for (byte i = 0; i < bytSendBuf.Length; i++)
                    {
                        bytSendBuf[i] = myDryContactKey[i].KeyEnable;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x12a, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        isSaveDryContactEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }

                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // Second frame: 0xF1 followed by 60 slots, with keys 60 and up in slots 1
                        // onward.
                        bytSendBuf = new byte[61];
                        bytSendBuf[0] = 0xf1;
                        for (byte i = 60; i < myDryContactKey.Count; i++)
                        {
                            if (myDryContactKey.Count > i) bytSendBuf[1 + i - 60] = myDryContactKey[i].KeyEnable;
                        }
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x12a, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(10, this);
                            // Cleared after the second frame, which also keeps the earlier clear.
                            isSaveDryContactEnable = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 获取干结点控制属性
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactControlEnable()
        {
            // Same structure and offsets as ReadDryContactEnable: 26 when paged, 25 in the first
            // frame, 26 in the 0xF1 frame. Commands are 0x158 to read and 0x15a to write.
            byte[] bytSendBuf = null;
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType) && !DryContactDeviceType.MS04WithoutKeyDoorbellEnable.Contains(DeviceType))
            {
                // Second-generation hosts are read in four pages, matched by LoopID.
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    var bytCount = 60;

                    for (byte good = 0xa2; good <= 0xa5; good++)
                    {
                        bytSendBuf = new byte[] { good };
                        if (good == 0xa5) bytCount = 28;

                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x158, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            for (byte bytI = 0; bytI < bytCount; bytI++)
                            {
                                //根据帧内键值设定数据组的键值
                                DryContactKey myDryContactKeyTmp = myDryContactKey.Where(p => p.LoopID == (good - 0xA2) * 60 + bytI + 1).FirstOrDefault();
                                if (myDryContactKeyTmp != null)
                                {
                                    // A default-config read forces control enable to 1 instead of
                                    // using the reply.
                                    if (isReadDefaultConfig)
                                        myDryContactKeyTmp.ControlEnable = 1;
                                    else
                                        myDryContactKeyTmp.ControlEnable = bytSendBuf[26 + bytI];
                                }
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }



                    // Cleared after all pages succeeded.
                    isSaveDryContactControlEnable = false;
                }
                else
                {
                    // Single frame with no payload for the other types.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x158, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                    {
                        var bytCount = myDryContactKey.Count;
                        if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                        for (byte i = 0; i < bytCount; i++)
                        {
                            if (isReadDefaultConfig)
                                myDryContactKey[i].ControlEnable = 1;
                            else
                                myDryContactKey[i].ControlEnable = bytSendBuf[25 + i];
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                        // Cleared after the first frame for single-frame types.
                        isSaveDryContactControlEnable = false;
                    }
                    else
                    {
                        return false;
                    }
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // 120-channel hosts request the second half with selector 0xF1.
                        bytSendBuf = new byte[] { 0xf1 };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x158, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            for (byte i = 60; i < myDryContactKey.Count; i++)
                            {
                                if (isReadDefaultConfig)
                                    myDryContactKey[i].ControlEnable = 1;
                                else
                                    myDryContactKey[i].ControlEnable = bytSendBuf[26 + i - 60];
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                            isSaveDryContactControlEnable = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 赋干结点控制属性
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactControlEnable()
        {
            // The second-generation path sends its pages without the IO module and doorbell checks
            // that the other path applies before sending.
            byte[] bytSendBuf = null;
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                var bytCount = 60;
                for (byte good = 0xa2; good <= 0xa5; good++)
                {
                    if (good == 0xa5) bytCount = 28;
                    // Page byte plus the control-enable values, taken by list position from (page
                    // - 0xA2) * 60.
                    bytSendBuf = new byte[1 + bytCount];
                    bytSendBuf[0] = good;
                    for (byte bytI = 0; bytI < bytCount; bytI++)
                    {
                        if (myDryContactKey.Count > (good - 0xA2) * 60 + bytI) bytSendBuf[1 + bytI] = myDryContactKey[(good - 0xA2) * 60 + bytI].ControlEnable;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x15a, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, bytSendBuf[0]))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Cleared after the last page.
                isSaveDryContactControlEnable = false;
            }
            else
            {
                // For single-frame types the buffer holds one value per key, capped at 60 for
                // 120-channel hosts.
                var bytCount = myDryContactKey.Count;
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                bytSendBuf = new byte[bytCount];
                for (byte i = 0; i < bytSendBuf.Length; i++)
                {
                    bytSendBuf[i] = myDryContactKey[i].ControlEnable;
                }
                // Control-enable data is still packed for excluded types, but it is only sent when
                // the type is not an IO module or in the doorbell list.
                if (!DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType)
                && !DryContactDeviceType.MS04WithoutKeyDoorbellEnable.Contains(DeviceType))
                {
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x15a, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        isSaveDryContactControlEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // Second frame: 0xF1 and then keys 60 and up, with unused slots zero.
                        bytSendBuf = new byte[61];
                        bytSendBuf[0] = 0xf1;
                        for (byte i = 60; i < myDryContactKey.Count; i++)
                        {
                            if (myDryContactKey.Count > i) bytSendBuf[1 + i - 60] = myDryContactKey[i].ControlEnable;
                        }
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x15a, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            // Cleared again once the second half is accepted.
                            isSaveDryContactControlEnable = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 获取干结点调光方式
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactDimmingWays()
        {
            // Both IO module lists are skipped. Offsets match the mode read: 27 when paged, 26 in
            // the first frame, 27 in the 0xF1 frame.
            byte[] bytSendBuf = null;
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType) && !DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
            {
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    var bytCount = 60;

                    // Paged read for second-generation hosts. Command 0xD230 reads, and 0xD232
                    // writes.
                    for (byte good = 0xa2; good <= 0xa5; good++)
                    {
                        bytSendBuf = new byte[] { good };
                        if (good == 0xa5) bytCount = 28;
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD230, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            for (byte bytI = 0; bytI < bytCount; bytI++)
                            {
                                //根据帧内键值设定数据组的键值
                                DryContactKey myDryContactKeyTmp = myDryContactKey.Where(p => p.LoopID == (good - 0xA2) * 60 + bytI + 1).FirstOrDefault();
                                if (myDryContactKeyTmp != null)
                                {
                                    // Default-config reads set dimming ways to 1 rather than
                                    // taking the device byte.
                                    if (isReadDefaultConfig)
                                        myDryContactKeyTmp.DryContactDimmingWays = 1;
                                    else
                                        myDryContactKeyTmp.DryContactDimmingWays = bytSendBuf[27 + bytI];
                                }
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }



                    // Cleared after all four pages.
                    isSaveDryContactDimmingWays = false;
                }
                else
                {
                    // Single frame with no payload.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD230, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        var bytCount = myDryContactKey.Count;
                        if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                        for (byte i = 0; i < bytCount; i++)
                        {
                            if (isReadDefaultConfig)
                                myDryContactKey[i].DryContactDimmingWays = 1;
                            else
                                myDryContactKey[i].DryContactDimmingWays = bytSendBuf[26 + i];
                        }
                        // Cleared after the first frame.
                        isSaveDryContactDimmingWays = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }

                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // Second half for 120-channel hosts.
                        bytSendBuf = new byte[] { 0xf1 };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD230, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            for (byte i = 60; i < myDryContactKey.Count; i++)
                            {
                                if (isReadDefaultConfig)
                                    myDryContactKey[i].DryContactDimmingWays = 1;
                                else
                                    myDryContactKey[i].DryContactDimmingWays = bytSendBuf[27 + i - 60];
                            }
                            isSaveDryContactDimmingWays = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 赋干结点调光方式
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactDimmingWays()
        {
            // The second-generation path is not gated by the IO module lists. The other path skips
            // both of them.
            byte[] bytSendBuf = null;
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                var bytCount = 60;

                for (byte good = 0xa2; good <= 0xa5; good++)
                {

                    if (good == 0xa5) bytCount = 28;
                    // Page byte plus 60 values, or 28 on page 0xA5.
                    bytSendBuf = new byte[1 + bytCount];
                    bytSendBuf[0] = good;
                    for (byte bytI = 0; bytI < bytCount; bytI++)
                    {
                        if (myDryContactKey.Count > (good - 0xA2) * 60 + bytI) bytSendBuf[1 + bytI] = myDryContactKey[(good - 0xA2) * 60 + bytI].DryContactDimmingWays;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD232, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this, true, bytSendBuf[0]))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Cleared after all pages.
                isSaveDryContactDimmingWays = false;
            }
            else
            {
                // Both IO module lists have no dimming-ways frame, so nothing is sent for them.
                if (!DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType) && !DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                {
                    var bytCount = myDryContactKey.Count;
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                    // One value per key for the first frame.
                    bytSendBuf = new byte[bytCount];
                    for (byte i = 0; i < bytSendBuf.Length; i++)
                    {
                        bytSendBuf[i] = myDryContactKey[i].DryContactDimmingWays;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD232, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        isSaveDryContactDimmingWays = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // 0xF1 selector followed by 60 slots for keys 60 and up.
                        bytSendBuf = new byte[61];
                        bytSendBuf[0] = 0xf1;
                        for (byte i = 60; i < myDryContactKey.Count; i++)
                        {
                            if (myDryContactKey.Count > i) bytSendBuf[1 + i - 60] = myDryContactKey[i].DryContactDimmingWays;
                        }
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xD232, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            isSaveDryContactDimmingWays = false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called from the security page of ReadDeviceConfig, not from ReadChannelInfo. The save
        /// partner is called from SaveChannelInfo, so alarm reverse is written with the channel
        /// data.
        /// </summary>
        public bool ReadDryContactAlarmReverse()
        {
            if (DryContactDeviceType.DryConatactDeviceTypeWithAlarmInversoion.Contains(DeviceType))
            {
                // The request carries the channel count, and the reply has one reverse flag per
                // key from offset 26.
                byte[] bytSendBuf = new byte[1] { (Byte)myDryContactKey.Count };
                // One frame covers all keys. The request byte is the key count, for example 8.
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1A00, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                {
                    for (int i = 0; i < myDryContactKey.Count; i++)
                    {
                        // Key i takes reply byte 26 + i. With 8 keys, offsets 26 to 33.
                        myDryContactKey[i].AlarmReverse = bytSendBuf[26 + i];
                    }

                    // Cleared after the read, so a partial save skips alarm reverse until the flag
                    // is set again.
                    isSaveDryConatcAlarmReverse = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only types in DryConatactDeviceTypeWithAlarmInversoion are written. All other types
        /// return true without sending anything.
        /// </summary>
        public bool SaveDryContactAlarmReverse(DeviceReadPageDefine PageIndex)
        {
            byte[] bytSendBuf = null;
            if (DryContactDeviceType.DryConatactDeviceTypeWithAlarmInversoion.Contains(DeviceType))
            {
                if (PageIndex == 0 || isSaveDryConatcAlarmReverse)
                {
                    // Buffer is the count byte plus one byte per key.
                    bytSendBuf = new byte[myDryContactKey.Count + 1];
                    // The payload is the count followed by one flag per key. With 8 keys, 9 bytes
                    // are sent.
                    bytSendBuf[0] = (Byte)myDryContactKey.Count;
                    for (int i = 0; i < myDryContactKey.Count; i++)
                    {
                        bytSendBuf[i + 1] = myDryContactKey[i].AlarmReverse;
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1A02, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        // Cleared only after the device accepts the frame.
                        isSaveDryConatcAlarmReverse = false;
                        CommonFunction.TimeBetwnNext(20, this);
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
        /// 读取干结点驱动调光记忆启用参数
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactDimmingMemoryEnable()
        {
            // Supported types are read from offset 25 in both frames, with no shift in the 0xF1
            // reply. Second-generation hosts are skipped even when they are in the RENVETO module
            // list.
            byte[] bytSendBuf = null;
            if (DryContactDeviceType.MS04HasSaveDimmerFlags.Contains(DeviceType) ||
                DryContactDeviceType.RelayLowLimitReadE0A3SaveE0A1.Contains(DeviceType) ||
                IOUDeviceTypeList.MS04HasSaveDimmerFlags.Contains(DeviceType) ||
                BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) ||
                HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType)) //支持的机型不包括8路干结点
            {
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // Command 0xe134 reads the memory flags, and 0xe136 writes them.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xe134, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        var bytCount = myDryContactKey.Count;
                        if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                        for (byte i = 0; i < bytCount; i++)
                        {
                            // Default-config reads force memory enable to 1.
                            if (isReadDefaultConfig)
                                myDryContactKey[i].DryContactDimmingMemoryEnable = 1;
                            else
                                myDryContactKey[i].DryContactDimmingMemoryEnable = bytSendBuf[25 + i];
                        }
                        // Cleared after the first frame.
                        isSaveDryContactDimmingMemoryEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // Second half for 120-channel hosts, again from offset 25.
                        bytSendBuf = new byte[] { 0xf1 };
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xe134, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            for (byte i = 60; i < myDryContactKey.Count; i++)
                            {
                                if (isReadDefaultConfig)
                                    myDryContactKey[i].DryContactDimmingMemoryEnable = 1;
                                else
                                    myDryContactKey[i].DryContactDimmingMemoryEnable = bytSendBuf[25 + i - 60];
                            }
                            // Cleared after the second frame as well.
                            isSaveDryContactDimmingMemoryEnable = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 赋干结点驱动调光记忆启用参数
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactDimmingMemoryEnable()
        {
            byte[] bytSendBuf = null;


            {
                // Values are taken by list position, first 60 only for 120-channel hosts.
                var bytCount = myDryContactKey.Count;
                if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType)) bytCount = 60;
                // The buffer is built for every type, but it is only sent inside the type check
                // below.
                bytSendBuf = new byte[bytCount];
                for (byte i = 0; i < bytSendBuf.Length; i++)
                {
                    bytSendBuf[i] = myDryContactKey[i].DryContactDimmingMemoryEnable;
                }
            }

            // Same type lists as the read. Second-generation hosts send nothing.
            if (DryContactDeviceType.MS04HasSaveDimmerFlags.Contains(DeviceType) ||
                DryContactDeviceType.RelayLowLimitReadE0A3SaveE0A1.Contains(DeviceType) ||
                IOUDeviceTypeList.MS04HasSaveDimmerFlags.Contains(DeviceType) ||
                BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) ||
                HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // First frame carries the raw values with no prefix byte.
                    if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xe136, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                    {
                        isSaveDryContactDimmingMemoryEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (HotelHostDeviceTypeList.HotelHostHas120DryChnsDeviceTypeList.Contains(DeviceType))
                    {
                        // 0xF1 selector followed by keys 60 and up.
                        bytSendBuf = new byte[61];
                        bytSendBuf[0] = 0xf1;
                        for (byte i = 60; i < myDryContactKey.Count; i++)
                        {
                            if (myDryContactKey.Count > i) bytSendBuf[1 + i - 60] = myDryContactKey[i].DryContactDimmingMemoryEnable;
                        }
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xe136, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            // Cleared once the second frame succeeds.
                            isSaveDryContactDimmingMemoryEnable = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 读取干结点调光下限
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactDimmingLimit()
        {
            // Called from ReadDeviceConfig right after ReadChannelInfo. IO module types have no
            // low limit and return true untouched.
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType) && !DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
            {
                byte[] bytSendBuf = null;

                // 0xE0E0/0xE0E2 is the default low-limit command pair. The listed types and
                // second-generation hosts use 0xE0A3 to read and 0xE0A1 to write.
                var wCMDCode = (ushort)0xE0E0;//原LastMinimumLight_Zero读取命令吗
                if (DryContactDeviceType.DimmerLowLimitReadE0A3SaveE0A1.Contains(DeviceType) || DryContactDeviceType.RelayLowLimitReadE0A3SaveE0A1.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    wCMDCode = (ushort)0xE0A3;
                }

                // The request has no payload, whichever command was chosen.
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, wCMDCode, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                {
                    // The low limit is a single device-wide byte at offset 26, not a per-channel
                    // value.
                    DimmingLowLimit = bytSendBuf[26];
                    // Cleared so the value just read is not saved again.
                    isSaveDimmingLowLimit = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 保存干结点调光下限
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactDimmingLimit()
        {
            // Save counterpart of ReadDryContactDimmingLimit. The same type rule picks the
            // command, so a type always writes with the partner of the command it reads with.
            if (!DryContactDeviceType.MS04IOModuleDeviceTypeList116.Contains(DeviceType) && !DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
            {
                // One-byte payload holding the device-wide low limit.
                byte[] bytSendBuf = new byte[] { DimmingLowLimit };

                var wCMDCode = (ushort)0xE0E2;//原LastMinimumLight_Zero写入命令吗
                if (DryContactDeviceType.DimmerLowLimitReadE0A3SaveE0A1.Contains(DeviceType) || DryContactDeviceType.RelayLowLimitReadE0A3SaveE0A1.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    wCMDCode = (ushort)0xE0A1;
                }

                if (HDLUDP.AddBufToSndList(ref bytSendBuf, wCMDCode, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                {
                    // Cleared after a successful write.
                    isSaveDimmingLowLimit = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 读取温度感应干结点LED指示灯电压输出模式
        /// </summary>
        /// <returns></returns>
        public bool ReadDryContactLEDVoltageMode()
        {
            // Only MS04IModuleWithTemperature types have this setting. Others return true without
            // a frame.
            if (DryContactDeviceType.MS04IModuleWithTemperature.Contains(DeviceType))
            {
                byte[] bytSendBuf = null;
                // No payload. The mode comes back at offset 25.
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x13fa, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                {
                    LEDIndicatorVoltageType = bytSendBuf[25];
                    // Cleared so a partial save does not resend it.
                    isSaveLEDIndicatorVoltageType = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 保存温度感应干结点LED指示灯电压输出模式
        /// </summary>
        /// <returns></returns>
        public bool SaveDryContactLEDVoltageMode()
        {
            // Writes the single mode byte with 0x13fc, the partner of the 0x13fa read.
            if (DryContactDeviceType.MS04IModuleWithTemperature.Contains(DeviceType))
            {
                byte[] bytSendBuf = new byte[] { LEDIndicatorVoltageType };
                if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x13fc, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                {
                    // Cleared after the device accepts the frame.
                    isSaveLEDIndicatorVoltageType = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
        /// <summary>
        /// Reads all pages, and the defaults come from isReadDefaultConfig on each read.
        /// </summary>
        public void ReadDryContactDefaulConfig()
        {
            //读所有信息
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        //获取所有防拆的联动
        public bool ReadmyAntiDemolitionAlarmTarget()
        {

            // Exceptions inside the loop are written to Debug output and then swallowed. The
            // method returns true after an exception, so only a failed frame reports false.
            try
            {
                // Runs after the tamper entries are rebuilt in ReadDeviceConfig, so each entry
                // already has its DryContactID and a fresh AntiDemolitionGuid.
                for (Int32 i = 0; i < myAntiDemolition.Count; i++)
                {
                    // Targets are cleared first, so a read that fails partway leaves only the
                    // slots read so far.
                    myAntiDemolition[i].AlarmTarget.Clear();

                    // Every tamper channel has exactly 8 target slots, numbered 1 to 8 on the
                    // ControlTargets objects.
                    for (Byte j = 1; j <= 8; j++)
                    {
                        Byte[] bytSendBuf = new byte[2];
                        // The tamper frame uses the zero-based dry channel and a zero-based target
                        // slot. Each channel has 8 slots.
                        bytSendBuf[0] = (Byte)(myAntiDemolition[i].DryContactID - 1);
                        bytSendBuf[1] = (Byte)(j - 1);

                        // Both the channel and the slot bytes are passed for reply matching, so
                        // replies for other slots are not taken.
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x1368, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0], bytSendBuf[1]))
                        {
                            // Each target is created under the project and the tamper entry's
                            // GUID.
                            ControlTargets myControlTargetsTemp = new ControlTargets(ProjectGuid, myAntiDemolition[i].AntiDemolitionGuid);
                            // ID keeps the one-based slot. Saving subtracts 1 again to get the
                            // wire index.
                            myControlTargetsTemp.ID = j;
                            myControlTargetsTemp.Type = bytSendBuf[27];
                            // The raw type is converted to the panel type and flagged, so on save
                            // it is converted back with GetValueAfterChangeType.
                            myControlTargetsTemp.isNeedChangeType = true;
                            myControlTargetsTemp.Type = ControlTargets.ChangeTypeAsPanelType(bytSendBuf[27]);
                            // Subnet and device of the target are at offsets 28 and 29. Parameters
                            // 1 to 4 follow at 30 to 33.
                            Byte bytSub = bytSendBuf[28];
                            Byte bytDev = bytSendBuf[29];
                            // SetSubnetIDAndDeviceID receives this device as well as the two
                            // address bytes.
                            myControlTargetsTemp.SetSubnetIDAndDeviceID(bytSub, bytDev, this);
                            myControlTargetsTemp.Param1 = bytSendBuf[30];
                            myControlTargetsTemp.Param2 = bytSendBuf[31];
                            myControlTargetsTemp.Param3 = bytSendBuf[32];
                            myControlTargetsTemp.Param4 = bytSendBuf[33];


                            // Freshly read targets are not flagged, so a partial save skips them
                            // until changed.
                            myControlTargetsTemp.isSaveTargets = false;
                            myAntiDemolition[i].AlarmTarget.Add(myControlTargetsTemp);
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Tamper target reads report progress from 55 to about 65.
                    OnProcess(55 + i * 10 / myAntiDemolition.Count);
                }
            }
            catch (Exception ex)
            {
                // Only the exception text goes to Debug output. The loop stops at the failing
                // tamper entry.
                Debug.WriteLine(ex.ToString());
            }

            return true;
        }

        //保存所有防拆的联动
        public bool SavemyAntiDemolitionAlarmTarget(DeviceReadPageDefine PageIndex)
        {
            // Walks every tamper entry and every target it holds, in list order.
            for (Int32 i = 0; i < myAntiDemolition.Count; i++)
            {
                foreach (var myControlTargetsTmp in myAntiDemolition[i].AlarmTarget)
                {
                    if (PageIndex == 0 || myControlTargetsTmp.isSaveTargets)
                    {
                        // A full save skips empty targets (type 0 or 0xFF) and only clears their
                        // flag. A partial save writes flagged targets even when they are empty.
                        if (PageIndex == 0 && (myControlTargetsTmp.Type == 0 || myControlTargetsTmp.Type == 0xff))
                        {
                            myControlTargetsTmp.isSaveTargets = false;
                        }
                        else
                        {
                            // The frame is channel, slot, type, subnet, device and four
                            // parameters, 9 bytes, in the same order the read takes them from
                            // offsets 27 to 33.
                            Byte[] bytSendBuf = new byte[9];
                            bytSendBuf[0] = (Byte)(myAntiDemolition[i].DryContactID - 1);
                            // The one-based target ID becomes a zero-based slot through a string
                            // round trip. ID 3 becomes "2", which parses to slot 2.
                            bytSendBuf[1] = Byte.Parse((myControlTargetsTmp.ID - 1).ToString());
                            bytSendBuf[2] = myControlTargetsTmp.Type;
                            // Targets that came from a read hold the panel form of the type, so it
                            // is converted back before sending.
                            if (myControlTargetsTmp.isNeedChangeType)
                                bytSendBuf[2] = ControlTargets.GetValueAfterChangeType(myControlTargetsTmp.Type);
                            bytSendBuf[3] = myControlTargetsTmp.SubnetID;
                            bytSendBuf[4] = myControlTargetsTmp.DeviceID;
                            bytSendBuf[5] = myControlTargetsTmp.Param1;
                            bytSendBuf[6] = myControlTargetsTmp.Param2;
                            bytSendBuf[7] = myControlTargetsTmp.Param3;
                            bytSendBuf[8] = myControlTargetsTmp.Param4;

                            // This call passes true for the wireless argument on every device
                            // type, unlike the other frames, which pass it from the device type.
                            if (!HDLUDP.AddBufToSndList(ref bytSendBuf, 0x136A, SubnetID, DeviceID, false, true, true, true, DeviceIP, this)) return false;

                            // Cleared after success, so a later partial save skips this target.
                            myControlTargetsTmp.isSaveTargets = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the basic settings first, then the dry-contact page, security, temperature
        /// sensors, panel, current detection and finally the base channel board. PageIndex 0 reads
        /// every section, and any other page reads only its own section plus the basic settings.
        /// Each section returns false at the first failed step.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Basic settings are read first. A failure there stops before any dry-contact request.
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;
            byte[] bytSendBuf = null;
            // The channel page covers names, modes and the other channel settings, then the low
            // limit, the LED mode and per-key targets.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.DryContactPage)
            {
                // ReadChannelInfo runs with its default base of 0, so its progress goes up to 17
                // before this jumps to 20.
                if (!ReadChannelInfo()) return false;
                OnProcess(20);
                // The low limit and the LED mode are read here, after the channel data, not inside
                // ReadChannelInfo.
                if (!ReadDryContactDimmingLimit()) return false;
                OnProcess(21);
                if (!ReadDryContactLEDVoltageMode()) return false;
                OnProcess(22);
                for (Int32 i = 0; i < myDryContactKey.Count; i++)
                {
                    DryContactKey myDryContactKey1 = myDryContactKey[i];
                    // Default-config reads skip per-key targets.
                    if (!isReadDefaultConfig)
                    {
                        // Each key reads its own targets and receives this device. A failure stops
                        // the whole read.
                        if (!myDryContactKey1.ReadTargets(this)) return false;
                    }
                    // Progress goes from 25 to just under 35. With 8 keys, key index 4 reports 4 *
                    // 10 / 8 + 25 = 30.
                    OnProcess(i * 10 / myDryContactKey.Count + 25);
                }
            }
            // Alarm reverse is read for every security or full read, before the sensor and tamper
            // lists.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.DryContactSecurity)
            {
                if (!ReadDryContactAlarmReverse()) return false;

                // Sensor settings exist only for the dry-contact, IOU and RCU security type lists.
                if (DryContactDeviceType.DryContactDeviceTypeWithSecurityList.Contains(DeviceType) ||
                    IOUDeviceTypeList.IOUWithSecurityDevicetypeList.Contains(DeviceType) ||
                    BusRCUDeviceTypeList.RCUDeviceTypeWithSecurity.Contains(DeviceType))
                {

                    // The sensor list is rebuilt from scratch, so unsaved edits are lost on a
                    // security-page read.
                    mySensorSecuritySetting.Clear();
                    // Sensors are numbered 1 to intMaxValue, so there are as many sensors as
                    // channels.
                    for (Byte i = 1; i <= intMaxValue; i++)
                    {
                        bytSendBuf = new byte[2];
                        // Sensor names share the channel name frame, stored at the index after the
                        // dry channels: i + intMaxValue - 1. With 8 channels, sensor 1 uses index
                        // 8.
                        bytSendBuf[0] = Convert.ToByte((i + intMaxValue - 1));
                        bytSendBuf[1] = 0x00;

                        // The new sensor is only added after both of its frames succeed. A failure
                        // returns with the list holding the sensors read so far.
                        PanelAC.SensorInfo SensorInfoTmp = new PanelAC.SensorInfo(ProjectGuid);
                        SensorInfoTmp.ID = i;

                        // The name frame here is sent without a reply-match value, unlike the
                        // channel name read.
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd110, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            byte[] bytTmp = new byte[20];
                            Array.Copy(bytSendBuf, 28, bytTmp, 0, bytTmp.Length);
                            // The remark is stored without the Trim that channel names get.
                            SensorInfoTmp.Remark = CommonFunction.Byte2String(bytTmp);

                            // Cleared so the name just read is not saved back on a partial save.
                            SensorInfoTmp.isSaveRemark = false;

                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }

                        bytSendBuf = new byte[2];
                        // The sensor settings frame uses the one-based sensor ID. Enable, subnet,
                        // device and channel are at offsets 26 to 29.
                        bytSendBuf[0] = (i);
                        // The sensor ID is passed for reply matching.
                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x15DA, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            SensorInfoTmp.Enable = bytSendBuf[26];
                            Byte bytSub = bytSendBuf[27];
                            Byte bytDev = bytSendBuf[28];

                            SensorInfoTmp.ChannelID = bytSendBuf[29];

                            // The manual setter takes only the two address bytes, unlike the
                            // tamper targets, which also pass this device.
                            SensorInfoTmp.SetSubnetIDAndDeviceIDManual(bytSub, bytDev);

                            // Cleared so the settings just read are not written back on a partial
                            // save.
                            SensorInfoTmp.isSaveSensorInfo = false;
                            mySensorSecuritySetting.Add(SensorInfoTmp);

                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }

                        // Progress runs from 36 to 45. Sensor 8 of 8 reports 8 * 10 / 8 + 35 = 45.
                        OnProcess(i * 10 / intMaxValue + 35);
                    }
                }

                // The tamper list is checked inside the security section but outside the sensor
                // type check.
                if (DryContactDeviceType.MS04GetTameredDeviceTypeList.Contains(DeviceType))
                {
                    // Tamper entries are recreated with new GUIDs on every read. Their targets are
                    // then read in ReadmyAntiDemolitionAlarmTarget, which relies on those GUIDs.
                    myAntiDemolition.Clear();
                    for (Byte i = 1; i <= intMaxValue; i++)
                    {
                        AntiDemolition myAntiDemolitionTmp = new AntiDemolition();
                        myAntiDemolitionTmp.AntiDemolitionGuid = System.Guid.NewGuid();
                        myAntiDemolitionTmp.DryContactID = i;
                        // Each entry reads its own setup with the device address, type and IP, and
                        // returns false on failure.
                        if (!myAntiDemolitionTmp.ReadDryContactTamperSetupInformation(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;

                        // Progress runs up to 55, where the alarm-target read continues.
                        OnProcess(45 + i * 10 / intMaxValue);

                        // Added only after its setup read succeeds.
                        myAntiDemolition.Add(myAntiDemolitionTmp);
                    }


                    // Targets are read after all entries exist, because they hang off the new
                    // GUIDs.
                    if (!ReadmyAntiDemolitionAlarmTarget()) return false;
                }

            }
            // Temperature data exists only for MS04IModuleWithTemperature types.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.DryContactTemperatureSensor)
            {
                if (DryContactDeviceType.MS04IModuleWithTemperature.Contains(DeviceType))
                {
                    // Clearing discards any unsaved temperature edits before the read.
                    myTemperatureSensor.Clear();
                    for (int i = 1; i <= intMaxValue; i++)
                    {
                        TemperatureSensor TemperatureSensor1 = new TemperatureSensor(DeviceGuid);
                        TemperatureSensor1.ChannelID = (Byte)i;

                        // Broadcast information is read first, then the alarm settings. Both are
                        // required for every sensor.
                        if (!TemperatureSensor1.ReadTemperatureBroadcastInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;

                        if (!TemperatureSensor1.ReadTemperatureAlarmInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                        // Resistance data is read only for types with temperature broadcast.
                        // Saving uses the same list for all three parts.
                        if (DryContactDeviceType.MS04DryContactWithTemperatureBroadcast.Contains(DeviceType))
                        {
                            if (!TemperatureSensor1.ReadResistanceInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                        }
                        //加入到列表
                        myTemperatureSensor.Add(TemperatureSensor1);
                        // Progress is 55 plus the channel number, so 8 sensors report 56 to 63.
                        OnProcess(i + 55);
                    }
                }
            }

            // The additional panel is read only for types with LEDs.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.DryContactPanelPage)
            {
                //支持指示灯面板
                if (DryContactDeviceType.WithLed.Contains(DeviceType))
                {
                    // The panel's address and type are refreshed from this device before each
                    // read, so it talks to the same device.
                    SetmyAdditionalNormalPanle();
                    // Brightness, standby and sleep group are read in that order, and each returns
                    // false on failure.
                    if (!myAdditionalNormalPanle.ReadPanelBrightness()) return false;
                    if (!myAdditionalNormalPanle.ReadStandbySetting()) return false;
                    if (!myAdditionalNormalPanle.ReadSleepGroup()) return false;
                }
            }
            #region //Diary Contact 1.0.6设备新增“电流检测报警”功能
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.DryContactCurrentDetection)
            {
                //支持电流检测报警
                if (DryContactDeviceType.WithCurrentDetection.Contains(DeviceType))
                {
                    // Current-detection data is read only for types in WithCurrentDetection.
                    if (!ReadCurrentDetact()) return false;
                }
            }
            #endregion
            #region //无线干结点不应读取通道板信息
            // Wireless types, LAN IOU types and RCU types skip the base channel-board read and the
            // final 100% progress.
            if (!DryContactDeviceType.WirelessMS04WithRelayChn.Contains(DeviceType)
                && !DryContactDeviceType.WirelessMS04WithDimmerChn.Contains(DeviceType)
                && !DryContactDeviceType.WirelessMS04WithOneCurtain.Contains(DeviceType)
                && !IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType)
                && !BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
            {
                // The base read runs last with the same PageIndex, and its failure stops the read
                // before the 100% step.
                if (!base.ReadDeviceConfig(PageIndex)) return false;
                OnProcess(100);
            }
            #endregion
            // The method returns true once every requested section succeeded.
            bytSendBuf = null;
            return true;
        }

        /// <summary>
        /// 保存前一定要先执行R函数配置属性
        /// </summary>
        /// <returns></returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Sections here are chosen by device type only. PageIndex only decides between a full
            // write and a write of flagged items inside each section, and the base settings are
            // saved first.
            byte[] bytSendBuf = null;
            // The base settings are saved before the channel data. A failure there stops the whole
            // save.
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            // Progress step after the base save.
            OnProcess(1);
            #region 保存通道信息
            // SaveChannelInfo runs with its default base of 10, so it reports 11 to 17.
            if (!SaveChannelInfo(PageIndex)) return false;
            OnProcess(20);
            // The low limit and the LED mode are saved here rather than in SaveChannelInfo,
            // matching where they are read.
            if (PageIndex == 0 || isSaveDimmingLowLimit) if (!SaveDryContactDimmingLimit()) return false;
            OnProcess(21);
            if (PageIndex == 0 || isSaveLEDIndicatorVoltageType) if (!SaveDryContactLEDVoltageMode()) return false;
            OnProcess(22);
            // Every key saves its own targets. SaveTargets receives the page and decides itself
            // what to write.
            for (byte i = 0; i < myDryContactKey.Count; i++)
            {
                DryContactKey myDryContactKey2 = myDryContactKey[i];
                if (!myDryContactKey2.SaveTargets(this, PageIndex)) return false;

                // Same 25 to 35 progress range as the target read.
                OnProcess(i * 10 / myDryContactKey.Count + 25);
            }
            #endregion
            // Sensors, and inside them tamper entries, are saved only for the security type lists.
            if (DryContactDeviceType.DryContactDeviceTypeWithSecurityList.Contains(DeviceType) ||
                IOUDeviceTypeList.IOUWithSecurityDevicetypeList.Contains(DeviceType) ||
                BusRCUDeviceTypeList.RCUDeviceTypeWithSecurity.Contains(DeviceType))
            {

                #region 保存传感器
                // Walks the sensor list in list order. The Byte index limits this to 255 sensors.
                for (Byte i = 0; i < mySensorSecuritySetting.Count; i++)
                {
                    PanelAC.SensorInfo info = mySensorSecuritySetting[i];
                    // The name frame matches the channel name layout: index, zero byte and 20 name
                    // bytes.
                    if (PageIndex == 0 || info.isSaveRemark)
                    {
                        bytSendBuf = new byte[22];
                        // This uses the same name-index offset as the read: sensor ID +
                        // intMaxValue - 1.
                        bytSendBuf[0] = Convert.ToByte((info.ID + intMaxValue - 1));
                        bytSendBuf[1] = 0x00;

                        // Names longer than 20 bytes are cut to 20, as for channel names.
                        byte[] bytName = CommonFunction.StringToByte(info.Remark);
                        if (bytName.Length <= 20)
                            bytName.CopyTo(bytSendBuf, 2);
                        else
                            Array.Copy(bytName, 0, bytSendBuf, 2, 20);

                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0xd120, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this))
                        {
                            // Cleared after the device accepts the name.
                            info.isSaveRemark = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // The settings frame is sent separately from the name, and each has its own
                    // flag.
                    if (PageIndex == 0 || info.isSaveSensorInfo)
                    {
                        // The payload is ID, enable, subnet, device and channel, in the order the
                        // read took them from offsets 26 to 29.
                        bytSendBuf = new byte[5];
                        bytSendBuf[0] = info.ID;
                        bytSendBuf[1] = info.Enable;
                        bytSendBuf[2] = info.SubnetID;
                        bytSendBuf[3] = info.DeviceID;
                        bytSendBuf[4] = info.ChannelID;

                        if (HDLUDP.AddBufToSndList(ref bytSendBuf, 0x15DC, SubnetID, DeviceID, false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, bytSendBuf[0]))
                        {
                            // Cleared after success.
                            info.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Progress divides by intMaxValue, not by the sensor list length.
                    OnProcess(i * 10 / intMaxValue + 35);
                }
                #endregion
                #region 保存防拆
                // Only types in both the security lists and MS04GetTameredDeviceTypeList reach the
                // tamper save.
                if (DryContactDeviceType.MS04GetTameredDeviceTypeList.Contains(DeviceType))
                {
                    for (Byte i = 0; i < myAntiDemolition.Count; i++)
                    {
                        AntiDemolition myAntiDemolitionTmp = myAntiDemolition[i];
                        // Each tamper entry writes its own setup and receives the page, so it
                        // decides what is flagged.
                        if (!myAntiDemolitionTmp.SaveDryContactTamperSetupInformation(SubnetID, DeviceID, DeviceType, DeviceIP, this, PageIndex)) return false;
                        // Progress from 45, divided by intMaxValue, not by the tamper list length.
                        OnProcess(45 + i * 10 / intMaxValue);
                    }
                    // Alarm targets are saved after all tamper setups.
                    if (!SavemyAntiDemolitionAlarmTarget(PageIndex)) return false;
                }
                #endregion


            }
            // Temperature sensors are saved only for the broadcast type list, while the read side
            // also covers the wider temperature list.
            if (DryContactDeviceType.MS04DryContactWithTemperatureBroadcast.Contains(DeviceType))
            {
                // Each sensor writes broadcast, alarm and resistance information in that order,
                // each gated by the page or its own flag.
                for (Byte i = 0; i < myTemperatureSensor.Count; i++)
                {
                    TemperatureSensor TemperatureSensor1 = myTemperatureSensor[i];
                    if (PageIndex == 0 || TemperatureSensor1.isSaveBroadcastInfo) if (!TemperatureSensor1.SaveTemperatureBroadcastInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                    if (PageIndex == 0 || TemperatureSensor1.isSaveAlarmInfo) if (!TemperatureSensor1.SaveTemperatureAlarmInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                    if (PageIndex == 0 || TemperatureSensor1.isSaveResistanceInfo) if (!TemperatureSensor1.SaveResistanceInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                    // Progress is 55 plus the list index.
                    OnProcess(55 + i);
                }
            }

            //支持指示灯面板
            if (DryContactDeviceType.WithLed.Contains(DeviceType))
            {
                // The panel gets this device's address and mode again before saving, as on the
                // read side.
                SetmyAdditionalNormalPanle();
                // Brightness and standby are gated here by the page or the panel's flags. The
                // sleep group save receives the page itself.
                if (PageIndex == 0 || myAdditionalNormalPanle.isSavePanelBrightness)
                {
                    if (!myAdditionalNormalPanle.SavePanelBrightness()) return false;
                }
                if (PageIndex == 0 || myAdditionalNormalPanle.isSaveStandbySetting)
                {
                    if (!myAdditionalNormalPanle.SaveStandbySetting()) return false;
                }

                // A failed sleep-group save stops the whole save.
                if (!myAdditionalNormalPanle.SaveSleepGroup(PageIndex)) return false;
            }

            #region //Diary Contact 1.0.6设备新增“电流检测报警”功能

            if (DryContactDeviceType.WithCurrentDetection.Contains(DeviceType))
            {
                // The load-short, overload and over-current frames are device-wide but sit inside
                // the loop, so they run once per dimmer entry. Each item is cast to LightRelay for
                // its duration flag.
                foreach (LightBasic myLightDimmer in myLightDimmerList)
                {
                    //负载持续时间
                    if (PageIndex == 0 || (myLightDimmer as LightRelay).isSaveCurrentLoadDuration)
                    {
                        // The load duration is saved per dimmer entry, gated by the page or that
                        // entry's own flag.
                        if (!SaveCurrentLoadDuration(myLightDimmer)) return false;
                    }
                    //负载短路
                    if (PageIndex == 0 || isSaveLoadshort)
                    {
                        // Load-short settings, gated by isSaveLoadshort.
                        if (!SaveAlarmSetting1()) return false;
                    }
                    //超负载设置
                    if (PageIndex == 0 || isSaveExceedload)
                    {
                        // Overload settings, gated by isSaveExceedload.
                        if (!SaveAlarmSetting2()) return false;
                    }
                   // 超大电流设置
                    if (PageIndex == 0 || isSaveExceedCurrent)
                    {
                        // Over-current settings, gated by isSaveExceedCurrent.
                        if (!SaveAlarmSetting3()) return false;
                    }
                }
            }
            #endregion
            #region //无线干结点不应读取通道板信息
            bytSendBuf = null;
            if (!DryContactDeviceType.WirelessMS04WithRelayChn.Contains(DeviceType)
                && !DryContactDeviceType.WirelessMS04WithDimmerChn.Contains(DeviceType)
                && !DryContactDeviceType.WirelessMS04WithOneCurtain.Contains(DeviceType)
                && !IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType)
                && !BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
            {
                // The changed flag is cleared only for types that are not excluded here.
                isDeviceInfoChanged = false;
                // The 100% step is reported only for types that were not excluded.
                OnProcess(100);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Copies this device's identity and read mode onto the additional panel. ReadDeviceConfig
        /// and SaveDeviceConfig call it before every panel frame, so panel requests go to this
        /// device's address.
        /// </summary>
        public void SetmyAdditionalNormalPanle()
        {
            // The flag stays set while the panel's identity is copied, so the copy does not count
            // as a user change.
            isSettingDeviceInfoAndNoChangeStatus = true;
            myAdditionalNormalPanle.DeviceAddType = DeviceAddType;
            myAdditionalNormalPanle.SubnetID = SubnetID;
            myAdditionalNormalPanle.DeviceID = DeviceID;
            // The old IDs are copied too, so the panel keeps the same address history as this
            // device.
            myAdditionalNormalPanle.OldSubnetID = OldSubnetID;
            myAdditionalNormalPanle.OldDeviceID = OldDeviceID;
            myAdditionalNormalPanle.DeviceType = DeviceType;
            // The panel inherits the default-config mode, so its reads follow the same default
            // rules.
            myAdditionalNormalPanle.isReadDefaultConfig = isReadDefaultConfig;
            // The panel takes this device's GUIDs so that its data belongs to the same device and
            // project.
            myAdditionalNormalPanle.DeviceGuid = DeviceGuid;
            myAdditionalNormalPanle.ProjectGuid = ProjectGuid;
            myAdditionalNormalPanle.DeviceAddType = DeviceAddType;
            isSettingDeviceInfoAndNoChangeStatus = false;
        }

        /// <summary>
        /// Analog input settings for one dry-contact channel. It notifies through its own
        /// PropertyChanged and passes the changed value as the sender. DryContact forwards those
        /// changes with a "myInputRange_" prefix.
        /// </summary>
        [Serializable]
        public class InputRange
        {
            /// <summary>
            /// Curve points. Only replacement of one point raises a change, named "PointData".
            /// </summary>
            public ObservableCollection<int> PointData = new ObservableCollection<int>();
            /// <summary>
            /// Broadcast bytes. Only replacement of one byte raises a change, named
            /// "AnalogBroadcastInfo".
            /// </summary>
            public ObservableCollection<byte> AnalogBroadcastInfo = new ObservableCollection<byte>();
            private byte _InputType;
            private byte _AnalogType;
            private Int32 _TrigleRange1;
            private Int32 _TrigleRange2;
            private Int32 _CurveMinValue;
            private Int32 _CurveMaxValue;
            private Int32 _PointCount;
            /// <summary>
            /// The source channel and the broadcast switch start at 0. The other numeric fields
            /// start at their type's default, which is also 0.
            /// </summary>
            private byte _GetCurveSourceChannel = 0;
            private byte _BroadcastEnable = 0;
            /// <summary>
            /// Hooks both lists while they are empty, so later replacements raise changes.
            /// </summary>
            public InputRange()
            {
                PointData.CollectionChanged += PointData_CollectionChanged;
                AnalogBroadcastInfo.CollectionChanged += arayAnalogBroadcastInfo_CollectionChanged;
            }

            private void arayAnalogBroadcastInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Only in-place replacement raises a change. Adding or removing items does not
                // notify.
                if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    NotifyPropertyChanged(AnalogBroadcastInfo, "AnalogBroadcastInfo");
                }
            }

            private void PointData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    NotifyPropertyChanged(PointData, "PointData");
                }
            }

            /// <summary>
            /// Plain auto-property, so changing the channel number raises no change notice.
            /// </summary>
            public byte DryContactID { get; set; }
            public byte InputType
            {
                get { return _InputType; }
                set { _InputType = value; NotifyPropertyChanged(_InputType, "InputType"); }

            }
            /// <summary>
            /// Plain auto-property, and its changes are not raised either.
            /// </summary>
            public byte DryContactStatus { get; set; }
            /// <summary>
            /// Notifying byte. The new value is passed as the sender.
            /// </summary>
            public byte AnalogType
            {
                get { return _AnalogType; }
                set { _AnalogType = value; NotifyPropertyChanged(_AnalogType, "AnalogType"); }
            }
            public byte GetCurveSourceChannel
            {
                get { return _GetCurveSourceChannel; }
                set { _GetCurveSourceChannel = value; NotifyPropertyChanged(_GetCurveSourceChannel, "GetCurveSourceChannel"); }
            }

            public byte BroadcastEnable
            {
                get { return _BroadcastEnable; }
                set { _BroadcastEnable = value; NotifyPropertyChanged(_BroadcastEnable, "BroadcastEnable"); }
            }
            /// <summary>
            /// The two trigger range values are separate notifying integers.
            /// </summary>
            public Int32 TrigleRange1
            {
                get { return _TrigleRange1; }
                set { _TrigleRange1 = value; NotifyPropertyChanged(_TrigleRange1, "TrigleRange1"); }
            }
            public Int32 TrigleRange2
            {
                get { return _TrigleRange2; }
                set { _TrigleRange2 = value; NotifyPropertyChanged(_TrigleRange2, "TrigleRange2"); }
            }
            /// <summary>
            /// Lower and upper ends of the curve, each raised under its own name.
            /// </summary>
            public Int32 CurveMinValue
            {
                get { return _CurveMinValue; }
                set { _CurveMinValue = value; NotifyPropertyChanged(_CurveMinValue, "CurveMinValue"); }
            }
            public Int32 CurveMaxValue
            {
                get { return _CurveMaxValue; }
                set { _CurveMaxValue = value; NotifyPropertyChanged(_CurveMaxValue, "CurveMaxValue"); }
            }
            /// <summary>
            /// Stored separately from PointData.Count, so nothing here keeps the two equal.
            /// </summary>
            public Int32 PointCount
            {
                get { return _PointCount; }
                set { _PointCount = value; NotifyPropertyChanged(_PointCount, "PointCount"); }
            }

            public InputRange Clone()
            {
                // A deep copy is made through JSON, so only members that Json.NET serializes
                // survive. Event subscribers are not copied.
                var json = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<InputRange>(json);
            }

            /// <summary>
            /// Standard ComponentModel event. It is null until something subscribes, which
            /// NotifyPropertyChanged checks before raising.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged(Object porperty, String propertyName)
            {
                // The value passed in is raised as the sender, not this object.
                if (this.PropertyChanged != null) this.PropertyChanged(porperty, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }


    }
}

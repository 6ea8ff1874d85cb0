/*
 * Models a panel's AC page (PanelAC), an HVAC, IOU or hotel-host AC loop (HVACFunction) and a
 * panel's music page (MusicPanel). It also defines the address entry ACSlaveInfo and its derived
 * PanelAC.SensorInfo. SensorInfo is the element type of PanelAC.mySensorInfo,
 * HVACFunction.myHotelHostACPanelStatusSys and MusicPanel.myMusicZoneInfo. The three page classes
 * keep their settings in properties that call an inherited NotifyPropertyChanged(value, name),
 * plus one isSave flag per settings group. ACSlaveInfo instead raises its own PropertyChanged
 * event with only the property name. Each bus read or save method in these classes throws the
 * exception built by UnknownBusCommand.For with a "Class.Method" label, so callers get an
 * exception rather than false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// 从机/传感器地址项: ID + 目标子网号/设备号. PanelAC.SensorInfo 由此派生.
    /// </summary>
    [Serializable]
    public class ACSlaveInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The parameterless form leaves _ProjectGuid as Guid.Empty until SetCurrentDeviceGuid is
        /// called.
        /// </summary>
        public ACSlaveInfo() { }
        public ACSlaveInfo(Guid projectGuid) { _ProjectGuid = projectGuid; }

        /// <summary>
        /// JsonProperty makes Json.NET write and read this private field, even though no public
        /// member exposes it.
        /// </summary>
        [JsonProperty]
        private Guid _ProjectGuid = Guid.Empty;
        /// <summary>
        /// A fixed string per class that goes into the JSON. SensorInfo adds its own marker next to
        /// this one.
        /// </summary>
        [JsonProperty]
        private string _ACSlaveInfoJsonMark = "ACSlaveInfo";

        private byte _ID, _SubnetID, _DeviceID;
        /// <summary>
        /// Each of the three setters stores the value and raises PropertyChanged with only the
        /// name.
        /// </summary>
        public byte ID { get { return _ID; } set { _ID = value; NotifyPropertyChanged(nameof(ID)); } }
        public byte SubnetID { get { return _SubnetID; } set { _SubnetID = value; NotifyPropertyChanged(nameof(SubnetID)); } }
        public byte DeviceID { get { return _DeviceID; } set { _DeviceID = value; NotifyPropertyChanged(nameof(DeviceID)); } }

        /// <summary>
        /// 读取设备时写入地址: 只赋值，不发通知 (读回的值与设备一致，无需保存)
        /// </summary>
        public void SetSubnetIDAndDeviceIDManual(byte subnetID, byte deviceID)
        {
            // Writes the backing fields directly, so no PropertyChanged fires for these two. ID is
            // not touched.
            _SubnetID = subnetID;
            _DeviceID = deviceID;
        }

        /// <summary>
        /// Sets the project this entry belongs to (callers pass their ProjectGuid), for entries
        /// built with the parameterless constructor.
        /// </summary>
        public void SetCurrentDeviceGuid(Guid projectGuid)
        {
            // Replaces whatever the constructor or an earlier call stored.
            _ProjectGuid = projectGuid;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When nothing is subscribed, the null-conditional call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 面板空调页
    /// </summary>
    [Serializable]
    public class PanelAC : ACCommon
    {
        public PanelAC() : base() { }
        /// <summary>
        /// Both constructors only pass through to ACCommon. The page's own fields keep their
        /// defaults (zero bytes, empty list).
        /// </summary>
        public PanelAC(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Same marker pattern as ACSlaveInfo: a private field that JsonProperty puts into the JSON
        /// with a fixed value.
        /// </summary>
        [JsonProperty]
        private string _PanelACJsonMark = "PanelAC";

        private byte _Enable, _PageID, _IconID, _ACNum, _HVACSubnetID, _HVACDevID, _OperationType, _ThermostatType, _ShowTemperatrueEnable;
        /// <summary>
        /// These nine setters use the inherited NotifyPropertyChanged, which takes the new value as
        /// well as the name, unlike ACSlaveInfo's name-only version.
        /// </summary>
        public byte Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(_Enable, nameof(Enable)); } }
        public byte PageID { get { return _PageID; } set { _PageID = value; NotifyPropertyChanged(_PageID, nameof(PageID)); } }
        public byte IconID { get { return _IconID; } set { _IconID = value; NotifyPropertyChanged(_IconID, nameof(IconID)); } }
        public byte ACNum { get { return _ACNum; } set { _ACNum = value; NotifyPropertyChanged(_ACNum, nameof(ACNum)); } }
        public byte HVACSubnetID { get { return _HVACSubnetID; } set { _HVACSubnetID = value; NotifyPropertyChanged(_HVACSubnetID, nameof(HVACSubnetID)); } }
        public byte HVACDevID { get { return _HVACDevID; } set { _HVACDevID = value; NotifyPropertyChanged(_HVACDevID, nameof(HVACDevID)); } }
        public byte OperationType { get { return _OperationType; } set { _OperationType = value; NotifyPropertyChanged(_OperationType, nameof(OperationType)); } }
        public byte ThermostatType { get { return _ThermostatType; } set { _ThermostatType = value; NotifyPropertyChanged(_ThermostatType, nameof(ThermostatType)); } }
        public byte ShowTemperatrueEnable { get { return _ShowTemperatrueEnable; } set { _ShowTemperatrueEnable = value; NotifyPropertyChanged(_ShowTemperatrueEnable, nameof(ShowTemperatrueEnable)); } }

        /// <summary>
        /// A public field, not a property: assigning it or adding sensors raises no notification.
        /// </summary>
        public List<SensorInfo> mySensorInfo = new List<SensorInfo>();

        /// <summary>
        /// One flag per settings group, the same shape as NetworkDeviceBasic.isSaveNetworkInfo. No
        /// method shown here reads them.
        /// </summary>
        public bool isSaveHVACInfo { get; set; }
        public bool isSaveIRACEnable { get; set; }
        public bool isSaveControlACRunning { get; set; }
        public bool isSaveSensorInfo { get; set; }
        public bool isSaveSynchronousACList { get; set; }
        public bool isSaveAddtionalACList { get; set; }
        public bool isSaveEnviroACSeting { get; set; }
        public bool isSaveMode { get; set; }
        public bool isSaveFan { get; set; }
        public bool isSaveOperationType { get; set; }
        public bool isSaveEnenergy { get; set; }
        public bool isSaveShowTemperatrueEnable { get; set; }

        /// <summary>
        /// 设置控制的 HVAC 模块地址
        /// </summary>
        public void SetHVACDevID(byte subnetID, byte deviceID)
        {
            // Goes through the public setters, so two notifications fire, subnet first and then
            // device. Compare ACSlaveInfo.SetSubnetIDAndDeviceIDManual, which fires none.
            HVACSubnetID = subnetID;
            HVACDevID = deviceID;
        }

        // The DLP/Enviro panel AC-page commands below (HVAC info, IR AC enable, IR automatic
        // control, sensor info, infrared, synchronous list, slave list, Enviro page settings) are
        // shown by no line of this code base, nor are their payload layouts; each method throws
        // instead of sending a guessed code.
        public bool ReadHVACInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadHVACInfo"); }
        /// <summary>
        /// All of these are declared bool, but the body is only a throw, so no caller ever receives
        /// a return value from them.
        /// </summary>
        public bool SaveHVACInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.SaveHVACInfo"); }
        public bool ReadIRACEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadIRACEnable"); }
        public bool SaveIRACEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.SaveIRACEnable"); }
        public bool ReadIRAutomaticControl(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadIRAutomaticControl"); }
        public bool SaveIRAutomaticControl(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.SaveIRAutomaticControl"); }
        public bool ReadACSensorInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadACSensorInfo"); }
        public bool SaveACSensorInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.SaveACSensorInfo"); }
        /// <summary>
        /// The only one here that takes no SubnetID or DeviceID arguments. It gets a PanelBasic, a
        /// temperature unit, a status-only switch and a remote address instead.
        /// </summary>
        public bool ReadInfrared(PanelBasic device, byte TemperatureUnit, bool isOnlyStatus, int RemoteAddress)
        { throw UnknownBusCommand.For("PanelAC.ReadInfrared"); }
        /// <summary>
        /// Unlike its read counterpart, it takes the page index that partial saves elsewhere use to
        /// skip unflagged groups.
        /// </summary>
        public bool SaveInfrared(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device, DeviceBasic.DeviceReadPageDefine PageIndex)
        { throw UnknownBusCommand.For("PanelAC.SaveInfrared"); }
        public bool ReadACSysnchronousList(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelAC.ReadACSysnchronousList"); }
        public bool SaveACSysnchronousList(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelAC.SaveACSysnchronousList"); }
        public bool ReadPanelSlaveList(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadPanelSlaveList"); }
        public bool SavePanelSlaveList(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelAC.SavePanelSlaveList"); }
        /// <summary>
        /// This pair takes an EnviroPanel rather than a DLPPanel or PanelBasic, and the save also
        /// takes the temperature unit.
        /// </summary>
        public bool ReadDLPACPageSettings(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, EnviroPanel device)
        { throw UnknownBusCommand.For("PanelAC.ReadDLPACPageSettings"); }
        public bool SaveDLPACPageSettings(byte SubnetID, byte DeviceID, int DeviceType, byte TemperatureUnit, string DeviceIP, EnviroPanel device)
        { throw UnknownBusCommand.For("PanelAC.SaveDLPACPageSettings"); }

        /// <summary>
        /// 传感器/通道地址项 (面板空调温度源、干接点安防传感器、新风通道等共用)
        /// </summary>
        [Serializable]
        public class SensorInfo : ACSlaveInfo
        {
            public SensorInfo() : base() { }
            /// <summary>
            /// Passes the project id to ACSlaveInfo, so SetCurrentDeviceGuid is not needed for
            /// entries built this way.
            /// </summary>
            public SensorInfo(Guid projectGuid) : base(projectGuid) { }

            [JsonProperty]
            private string _SensorInfoJsonMark = "SensorInfo";

            /// <summary>
            /// Adds to the inherited ID, SubnetID and DeviceID. Its setters raise the same
            /// name-only PropertyChanged event as ACSlaveInfo.
            /// </summary>
            private byte _Enable, _ChannelID, _Type, _Inversion, _FreshAirCO2, _FreshAirPM25, _FreshAirTVOC, _FreshAirIndoor, _FreshAirOutdoor;
            private string _Remark = "";
            public byte Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(nameof(Enable)); } }
            public byte ChannelID { get { return _ChannelID; } set { _ChannelID = value; NotifyPropertyChanged(nameof(ChannelID)); } }
            public byte Type { get { return _Type; } set { _Type = value; NotifyPropertyChanged(nameof(Type)); } }
            public byte Inversion { get { return _Inversion; } set { _Inversion = value; NotifyPropertyChanged(nameof(Inversion)); } }
            public string Remark { get { return _Remark; } set { _Remark = value; NotifyPropertyChanged(nameof(Remark)); } }
            public byte FreshAirCO2 { get { return _FreshAirCO2; } set { _FreshAirCO2 = value; NotifyPropertyChanged(nameof(FreshAirCO2)); } }
            public byte FreshAirPM25 { get { return _FreshAirPM25; } set { _FreshAirPM25 = value; NotifyPropertyChanged(nameof(FreshAirPM25)); } }
            public byte FreshAirTVOC { get { return _FreshAirTVOC; } set { _FreshAirTVOC = value; NotifyPropertyChanged(nameof(FreshAirTVOC)); } }
            public byte FreshAirIndoor { get { return _FreshAirIndoor; } set { _FreshAirIndoor = value; NotifyPropertyChanged(nameof(FreshAirIndoor)); } }
            public byte FreshAirOutdoor { get { return _FreshAirOutdoor; } set { _FreshAirOutdoor = value; NotifyPropertyChanged(nameof(FreshAirOutdoor)); } }
            /// <summary>
            /// Per-entry save flags, separate from the page-level flags of the class that holds the
            /// list.
            /// </summary>
            public bool isSaveSensorInfo { get; set; }
            public bool isSaveRemark { get; set; }
            public bool isSavemyFreshAirUVConfig { get; set; }
            /// <summary>
            /// A public field like mySensorInfo: changes to it raise no notification.
            /// </summary>
            public List<PanelFreshAir.FreshAirUVConfig> myFreshAirUVConfig = new List<PanelFreshAir.FreshAirUVConfig>();
        }
    }

    /// <summary>
    /// HVAC 模块 / IOU / 酒店主机 的空调回路
    /// </summary>
    [Serializable]
    public class HVACFunction : ACCommon
    {
        /// <summary>
        /// Both constructors call SetEvent, so the collection handler is attached whichever one
        /// creates the object.
        /// </summary>
        public HVACFunction() : base() { SetEvent(); }
        public HVACFunction(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { SetEvent(); }

        [JsonProperty]
        private string _HVACFunctionJsonMark = "HVACFunction";

        private byte _CompressorOnDelayUnit, _CompressorOFFDelay, _FanONDelay, _FanOFFDelay, _HotelHostACType, _HotelHostACNum;
        private int _CompressorOnDelay;
        public byte CompressorOnDelayUnit { get { return _CompressorOnDelayUnit; } set { _CompressorOnDelayUnit = value; NotifyPropertyChanged(_CompressorOnDelayUnit, nameof(CompressorOnDelayUnit)); } }
        /// <summary>
        /// The only int among the delay values; the others are bytes. CompressorOnDelayUnit is kept
        /// as its own property beside it.
        /// </summary>
        public int CompressorOnDelay { get { return _CompressorOnDelay; } set { _CompressorOnDelay = value; NotifyPropertyChanged(_CompressorOnDelay, nameof(CompressorOnDelay)); } }
        public byte CompressorOFFDelay { get { return _CompressorOFFDelay; } set { _CompressorOFFDelay = value; NotifyPropertyChanged(_CompressorOFFDelay, nameof(CompressorOFFDelay)); } }
        public byte FanONDelay { get { return _FanONDelay; } set { _FanONDelay = value; NotifyPropertyChanged(_FanONDelay, nameof(FanONDelay)); } }
        public byte FanOFFDelay { get { return _FanOFFDelay; } set { _FanOFFDelay = value; NotifyPropertyChanged(_FanOFFDelay, nameof(FanOFFDelay)); } }
        public byte HotelHostACType { get { return _HotelHostACType; } set { _HotelHostACType = value; NotifyPropertyChanged(_HotelHostACType, nameof(HotelHostACType)); } }
        public byte HotelHostACNum { get { return _HotelHostACNum; } set { _HotelHostACNum = value; NotifyPropertyChanged(_HotelHostACNum, nameof(HotelHostACNum)); } }
        public bool isSaveHotelHostExtendACNum { get; set; }
        public bool isSaveRelayTestStatus { get; set; }

        // 空调占用的灯光回路号 (同 CurtainChannel.HotelHostCurtainChannelConfig)
        public ObservableCollection<byte> HotelHostACChannelConfig = new ObservableCollection<byte>();
        /// <summary>
        /// Reuses PanelAC.SensorInfo, so each entry carries an address, a channel, an enable byte
        /// and a remark.
        /// </summary>
        public List<PanelAC.SensorInfo> myHotelHostACPanelStatusSys = new List<PanelAC.SensorInfo>();

        private void SetEvent()
        {
            // Subscribes once per call. SetEvent is called only from the constructors.
            HotelHostACChannelConfig.CollectionChanged += HotelHostACChannelConfig_CollectionChanged;
        }

        /// <summary>
        /// Passes the collection itself as the value to the inherited NotifyPropertyChanged.
        /// </summary>
        private void HotelHostACChannelConfig_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Replace notifies. HotelHostACChannelConfig[2] = 5 raises a property change,
            // while Add, Remove, Move and Clear do not.
            if (e.Action == NotifyCollectionChangedAction.Replace)
                NotifyPropertyChanged(HotelHostACChannelConfig, nameof(HotelHostACChannelConfig));
        }

        // The IOU HVAC commands below (relay status, compressor delay, host function, heat
        // protection, protection interval, cool mode, relay restore, complex mode) are shown by no
        // line of this code base, nor are their layouts; each method throws instead of sending a
        // guessed code.
        public bool ReadHVACRelayStatus(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACRelayStatus"); }
        /// <summary>
        /// The save for relay status is the only one here taking an address and IP. The other saves
        /// take a page index and the IOU.
        /// </summary>
        public bool SaveHVACRelayStatus(byte SubnetID, byte DeviceID, string DeviceIP, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACRelayStatus"); }
        public bool ReadHVACCompressorDelay(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACCompressorDelay"); }
        public bool SaveHVACCompressorDelay(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACCompressorDelay"); }
        public bool ReadHVACHostFunction(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACHostFunction"); }
        public bool SaveHVACHostFunction(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACHostFunction"); }
        public bool ReadHVACHeatProtection(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACHeatProtection"); }
        public bool SaveHVACHeatProtection(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACHeatProtection"); }
        public bool ReadHVACProtectionInterval(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACProtectionInterval"); }
        public bool SaveHVACProtectionInterval(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACProtectionInterval"); }
        public bool ReadHVACCoolMode(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACCoolMode"); }
        public bool SaveHVACCoolMode(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACCoolMode"); }
        public bool ReadHVACCoolModeRealyRestore(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadHVACCoolModeRealyRestore"); }
        public bool SaveHVACCoolModeRealyRestore(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACCoolModeRealyRestore"); }
        public bool ReadyHVACOperationComplexModeConfig(IOU device) { throw UnknownBusCommand.For("HVACFunction.ReadyHVACOperationComplexModeConfig"); }
        public bool SaveHVACOperationComplexModeConfig(DeviceBasic.DeviceReadPageDefine PageIndex, IOU device) { throw UnknownBusCommand.For("HVACFunction.SaveHVACOperationComplexModeConfig"); }
    }

    /// <summary>
    /// 面板音乐页
    /// </summary>
    [Serializable]
    public class MusicPanel : MusicBasicFunction
    {
        public MusicPanel() : base() { }
        /// <summary>
        /// Like PanelAC, both constructors only pass through to the base class, here
        /// MusicBasicFunction.
        /// </summary>
        public MusicPanel(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _MusicPanelJsonMark = "MusicPanel";

        private byte _PageID, _IconID;
        public byte PageID { get { return _PageID; } set { _PageID = value; NotifyPropertyChanged(_PageID, nameof(PageID)); } }
        public byte IconID { get { return _IconID; } set { _IconID = value; NotifyPropertyChanged(_IconID, nameof(IconID)); } }
        /// <summary>
        /// Holds raw bytes. It shares its name with the PlaySourceChoose enum, but inside
        /// MusicPanel the name refers to this field.
        /// </summary>
        public List<byte> PlaySourceChoose = new List<byte>();
        /// <summary>
        /// Music zones reuse PanelAC.SensorInfo entries as address and channel records.
        /// </summary>
        public List<PanelAC.SensorInfo> myMusicZoneInfo = new List<PanelAC.SensorInfo>();
        /// <summary>
        /// Page-level save flags of the same shape as PanelAC's. No method shown here reads them.
        /// </summary>
        public bool isSaveMusicBasicInfo { get; set; }
        public bool isSavePlaySourceChoose { get; set; }

        // The panel music-page commands (basic info, zones, targets) and the music test command
        // are shown by no line of this code base; each method throws instead of sending a
        // guessed code.
        public bool ReadMusicBasicInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("MusicPanel.ReadMusicBasicInfo"); }
        public bool SaveMusicBasicInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("MusicPanel.SaveMusicBasicInfo"); }
        public bool ReadMusicZoneInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("MusicPanel.ReadMusicZoneInfo"); }
        /// <summary>
        /// The save variants for zones and targets take a page index; the read variants do not.
        /// </summary>
        public bool SaveMusicZoneInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device, DeviceBasic.DeviceReadPageDefine PageIndex)
        { throw UnknownBusCommand.For("MusicPanel.SaveMusicZoneInfo"); }
        public bool ReadMusicTarget(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("MusicPanel.ReadMusicTarget"); }
        public bool SaveMusicTarget(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device, DeviceBasic.DeviceReadPageDefine PageIndex)
        { throw UnknownBusCommand.For("MusicPanel.SaveMusicTarget"); }
        /// <summary>
        /// Declared void and tied to a WinForms DataGridViewCell, yet it throws before using either
        /// argument.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        { throw UnknownBusCommand.For("MusicPanel.TestChannel"); }
    }
}

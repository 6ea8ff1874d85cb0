/*
 * Holds two serializable settings models for floor heating, both derived from FHFunctionBasic:
 * PanelFH for a panel's floor-heating page and FHModuleChannel for one channel of a floor-heating
 * module. Each byte or int property stores its value and then passes the new value and its name to
 * the inherited NotifyPropertyChanged. The isSave flags and the sensor and target lists are plain
 * members with no notification. Of the bus methods, only ReadChannelRemark reaches a device: it
 * sends the channel's loop number through HDLUDP and, when a reply comes back, loads Name from it.
 * Every other read, save and test method throws the exception built by UnknownBusCommand.For.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// 面板地热页
    /// </summary>
    [Serializable]
    public class PanelFH : FHFunctionBasic
    {
        /// <summary>
        /// Json.NET builds instances through this public parameterless constructor when
        /// deserializing and then fills in the members.
        /// </summary>
        public PanelFH() : base() { }
        public PanelFH(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// [JsonProperty] makes Json.NET include this private field, so every serialized PanelFH
        /// carries the fixed string "PanelFH" next to its data.
        /// </summary>
        [JsonProperty]
        private string _PanelFHJsonMark = "PanelFH";

        /// <summary>
        /// Enable is the only int-typed setting here; the rest are single bytes.
        /// </summary>
        private int _Enable;
        private byte _PageID, _IconID, _ModeChoose, _WorkingMode, _HeatingType, _ShowTemperatrueEnable, _FhLowLimit, _FhHighLimit,
            _FHStatusMode, _FHStatusNormalTemperature, _FHStatusDayTemperature, _FHStatusNightTemperature, _FHStatusAwayTemperature;
        /// <summary>
        /// Every setter stores the value first and then calls NotifyPropertyChanged with the new
        /// value. There is no equality check, so assigning the same value again still makes the
        /// call.
        /// </summary>
        public int Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(_Enable, nameof(Enable)); } }
        public byte PageID { get { return _PageID; } set { _PageID = value; NotifyPropertyChanged(_PageID, nameof(PageID)); } }
        public byte IconID { get { return _IconID; } set { _IconID = value; NotifyPropertyChanged(_IconID, nameof(IconID)); } }
        public byte ModeChoose { get { return _ModeChoose; } set { _ModeChoose = value; NotifyPropertyChanged(_ModeChoose, nameof(ModeChoose)); } }
        public byte WorkingMode { get { return _WorkingMode; } set { _WorkingMode = value; NotifyPropertyChanged(_WorkingMode, nameof(WorkingMode)); } }
        public byte HeatingType { get { return _HeatingType; } set { _HeatingType = value; NotifyPropertyChanged(_HeatingType, nameof(HeatingType)); } }
        public byte ShowTemperatrueEnable { get { return _ShowTemperatrueEnable; } set { _ShowTemperatrueEnable = value; NotifyPropertyChanged(_ShowTemperatrueEnable, nameof(ShowTemperatrueEnable)); } }
        public byte FhLowLimit { get { return _FhLowLimit; } set { _FhLowLimit = value; NotifyPropertyChanged(_FhLowLimit, nameof(FhLowLimit)); } }
        public byte FhHighLimit { get { return _FhHighLimit; } set { _FhHighLimit = value; NotifyPropertyChanged(_FhHighLimit, nameof(FhHighLimit)); } }
        public byte FHStatusMode { get { return _FHStatusMode; } set { _FHStatusMode = value; NotifyPropertyChanged(_FHStatusMode, nameof(FHStatusMode)); } }
        public byte FHStatusNormalTemperature { get { return _FHStatusNormalTemperature; } set { _FHStatusNormalTemperature = value; NotifyPropertyChanged(_FHStatusNormalTemperature, nameof(FHStatusNormalTemperature)); } }
        public byte FHStatusDayTemperature { get { return _FHStatusDayTemperature; } set { _FHStatusDayTemperature = value; NotifyPropertyChanged(_FHStatusDayTemperature, nameof(FHStatusDayTemperature)); } }
        public byte FHStatusNightTemperature { get { return _FHStatusNightTemperature; } set { _FHStatusNightTemperature = value; NotifyPropertyChanged(_FHStatusNightTemperature, nameof(FHStatusNightTemperature)); } }
        public byte FHStatusAwayTemperature { get { return _FHStatusAwayTemperature; } set { _FHStatusAwayTemperature = value; NotifyPropertyChanged(_FHStatusAwayTemperature, nameof(FHStatusAwayTemperature)); } }

        /// <summary>
        /// All three lists start empty rather than null, and they share the PanelAC.SensorInfo
        /// element type with the panel air-conditioning page.
        /// </summary>
        public List<PanelAC.SensorInfo> mySensorInfo = new List<PanelAC.SensorInfo>();
        public List<PanelAC.SensorInfo> myFHChannelChoose = new List<PanelAC.SensorInfo>();
        public List<PanelAC.SensorInfo> myRelayChoose = new List<PanelAC.SensorInfo>();

        /// <summary>
        /// These flags are plain auto-properties. Unlike the byte settings, setting them calls no
        /// notification.
        /// </summary>
        public bool isSaveFHConfig { get; set; }
        public bool isSaveFHChannelChoose { get; set; }
        public bool isSaveRelayChoose { get; set; }
        public bool isSaveFHStatus { get; set; }
        public bool isSaveMode { get; set; }
        public bool isSaveLimit { get; set; }
        public bool isSaveTemperatureSource { get; set; }
        public bool isSavebytisWorkingMode { get; set; }
        public bool isSavebytCycle { get; set; }
        public bool issSavePMW { get; set; }
        public bool isSaveWorkSpeed { get; set; }
        public bool isSaveHeatingType { get; set; }
        public bool isSaveRunningTime { get; set; }
        public bool isSaveShowTemperatrueEnable { get; set; }
        public bool isSaveModeTemprature { get; set; }

        // The DLP panel floor-heating commands (config, channel choice, relay choice, advanced
        // targets, current status) and the FH test command are shown by no line of this code
        // base, nor are their layouts; each method throws instead of sending a guessed code.
        public bool ReadFHConfig(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.ReadFHConfig"); }
        public bool SaveFHConfig(byte SubnetID, byte DeviceID, int DeviceType, byte TemperatureUnit, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.SaveFHConfig"); }
        /// <summary>
        /// The channel-choice read and save take a DLPPanel, while the other panel methods here
        /// take a PanelBasic.
        /// </summary>
        public bool ReadFHChannelChoose(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelFH.ReadFHChannelChoose"); }
        public bool SaveFHChannelChoose(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DLPPanel device)
        { throw UnknownBusCommand.For("PanelFH.SaveFHChannelChoose"); }
        public bool ReadRelayChoose(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.ReadRelayChoose"); }
        public bool SaveRelayChoose(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.SaveRelayChoose"); }
        public bool ReadFHAdvTarget(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.ReadFHAdvTarget"); }
        public bool ReadCurrentStatus(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.ReadCurrentStatus"); }
        public bool SaveCurrentStatus(byte SubnetID, byte DeviceID, int DeviceType, byte TemperatureUnit, string DeviceIP, PanelBasic device)
        { throw UnknownBusCommand.For("PanelFH.SaveCurrentStatus"); }
        /// <summary>
        /// Like the bus methods above, this throws at once, so a grid cell passed in is never
        /// touched.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        { throw UnknownBusCommand.For("PanelFH.TestChannel"); }
    }

    /// <summary>
    /// 地热模块通道
    /// </summary>
    [Serializable]
    public class FHModuleChannel : FHFunctionBasic
    {
        public FHModuleChannel() : base() { }
        public FHModuleChannel(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Json.NET writes this private marker, "FHModuleChannel", into each serialized channel
        /// because of [JsonProperty].
        /// </summary>
        [JsonProperty]
        private string _FHModuleChannelJsonMark = "FHModuleChannel";

        /// <summary>
        /// Fields whose names join two settings, such as ChannelEnableAndType or
        /// ProtectionTemperatureEnableAndProtectionTemperatureType, are still one byte each.
        /// Nothing in this class splits them.
        /// </summary>
        private byte _SysEnable, _OutputInversion, _OperationMode, _TemperatureSourceType, _TemperatureType, _TemperatureCompensation,
            _ChannelEnableAndType, _WorkingControlMode, _NormalTemperature, _DayTemperature, _NightTemperature, _AwayTemperature,
            _TimeMask, _CurrentTemperature, _PWDStatus, _PWDPercent, _BrocastTemperatureEnableAndMaxTemperature,
            _InternalSourceEnable, _InternalSourceSensorID1, _InternalSourceSensorID2, _InternalSourceSensorID3, _InternalSourceSensorID4,
            _ExternalSourceEnable, _ProtectionTemperatureEnableAndProtectionTemperatureType, _ProtectionInternalSensorID, _ProtectionCurrentTemperature,
            _TimerFlushEnable, _TimerFlushItemEnable, _Flush1StartTimeHour, _Flush1StartTimeMinute, _Flush1Interval,
            _Flush2StartTimeHour, _Flush2StartTimeMinute, _Flush2Interval, _Flush3StartTimeHour, _Flush3StartTimeMinute, _Flush3Interval;
        /// <summary>
        /// The setters follow the same store-then-notify pattern as PanelFH, with no check for an
        /// unchanged value.
        /// </summary>
        public byte SysEnable { get { return _SysEnable; } set { _SysEnable = value; NotifyPropertyChanged(_SysEnable, nameof(SysEnable)); } }
        public byte OutputInversion { get { return _OutputInversion; } set { _OutputInversion = value; NotifyPropertyChanged(_OutputInversion, nameof(OutputInversion)); } }
        public byte OperationMode { get { return _OperationMode; } set { _OperationMode = value; NotifyPropertyChanged(_OperationMode, nameof(OperationMode)); } }
        public byte TemperatureSourceType { get { return _TemperatureSourceType; } set { _TemperatureSourceType = value; NotifyPropertyChanged(_TemperatureSourceType, nameof(TemperatureSourceType)); } }
        public byte TemperatureType { get { return _TemperatureType; } set { _TemperatureType = value; NotifyPropertyChanged(_TemperatureType, nameof(TemperatureType)); } }
        public byte TemperatureCompensation { get { return _TemperatureCompensation; } set { _TemperatureCompensation = value; NotifyPropertyChanged(_TemperatureCompensation, nameof(TemperatureCompensation)); } }
        public byte ChannelEnableAndType { get { return _ChannelEnableAndType; } set { _ChannelEnableAndType = value; NotifyPropertyChanged(_ChannelEnableAndType, nameof(ChannelEnableAndType)); } }
        public byte WorkingControlMode { get { return _WorkingControlMode; } set { _WorkingControlMode = value; NotifyPropertyChanged(_WorkingControlMode, nameof(WorkingControlMode)); } }
        public byte NormalTemperature { get { return _NormalTemperature; } set { _NormalTemperature = value; NotifyPropertyChanged(_NormalTemperature, nameof(NormalTemperature)); } }
        public byte DayTemperature { get { return _DayTemperature; } set { _DayTemperature = value; NotifyPropertyChanged(_DayTemperature, nameof(DayTemperature)); } }
        public byte NightTemperature { get { return _NightTemperature; } set { _NightTemperature = value; NotifyPropertyChanged(_NightTemperature, nameof(NightTemperature)); } }
        public byte AwayTemperature { get { return _AwayTemperature; } set { _AwayTemperature = value; NotifyPropertyChanged(_AwayTemperature, nameof(AwayTemperature)); } }
        public byte TimeMask { get { return _TimeMask; } set { _TimeMask = value; NotifyPropertyChanged(_TimeMask, nameof(TimeMask)); } }
        public byte CurrentTemperature { get { return _CurrentTemperature; } set { _CurrentTemperature = value; NotifyPropertyChanged(_CurrentTemperature, nameof(CurrentTemperature)); } }
        public byte PWDStatus { get { return _PWDStatus; } set { _PWDStatus = value; NotifyPropertyChanged(_PWDStatus, nameof(PWDStatus)); } }
        public byte PWDPercent { get { return _PWDPercent; } set { _PWDPercent = value; NotifyPropertyChanged(_PWDPercent, nameof(PWDPercent)); } }
        public byte BrocastTemperatureEnableAndMaxTemperature { get { return _BrocastTemperatureEnableAndMaxTemperature; } set { _BrocastTemperatureEnableAndMaxTemperature = value; NotifyPropertyChanged(_BrocastTemperatureEnableAndMaxTemperature, nameof(BrocastTemperatureEnableAndMaxTemperature)); } }
        public byte InternalSourceEnable { get { return _InternalSourceEnable; } set { _InternalSourceEnable = value; NotifyPropertyChanged(_InternalSourceEnable, nameof(InternalSourceEnable)); } }
        public byte InternalSourceSensorID1 { get { return _InternalSourceSensorID1; } set { _InternalSourceSensorID1 = value; NotifyPropertyChanged(_InternalSourceSensorID1, nameof(InternalSourceSensorID1)); } }
        public byte InternalSourceSensorID2 { get { return _InternalSourceSensorID2; } set { _InternalSourceSensorID2 = value; NotifyPropertyChanged(_InternalSourceSensorID2, nameof(InternalSourceSensorID2)); } }
        public byte InternalSourceSensorID3 { get { return _InternalSourceSensorID3; } set { _InternalSourceSensorID3 = value; NotifyPropertyChanged(_InternalSourceSensorID3, nameof(InternalSourceSensorID3)); } }
        public byte InternalSourceSensorID4 { get { return _InternalSourceSensorID4; } set { _InternalSourceSensorID4 = value; NotifyPropertyChanged(_InternalSourceSensorID4, nameof(InternalSourceSensorID4)); } }
        public byte ExternalSourceEnable { get { return _ExternalSourceEnable; } set { _ExternalSourceEnable = value; NotifyPropertyChanged(_ExternalSourceEnable, nameof(ExternalSourceEnable)); } }
        public byte ProtectionTemperatureEnableAndProtectionTemperatureType { get { return _ProtectionTemperatureEnableAndProtectionTemperatureType; } set { _ProtectionTemperatureEnableAndProtectionTemperatureType = value; NotifyPropertyChanged(_ProtectionTemperatureEnableAndProtectionTemperatureType, nameof(ProtectionTemperatureEnableAndProtectionTemperatureType)); } }
        public byte ProtectionInternalSensorID { get { return _ProtectionInternalSensorID; } set { _ProtectionInternalSensorID = value; NotifyPropertyChanged(_ProtectionInternalSensorID, nameof(ProtectionInternalSensorID)); } }
        public byte ProtectionCurrentTemperature { get { return _ProtectionCurrentTemperature; } set { _ProtectionCurrentTemperature = value; NotifyPropertyChanged(_ProtectionCurrentTemperature, nameof(ProtectionCurrentTemperature)); } }
        public byte TimerFlushEnable { get { return _TimerFlushEnable; } set { _TimerFlushEnable = value; NotifyPropertyChanged(_TimerFlushEnable, nameof(TimerFlushEnable)); } }
        public byte TimerFlushItemEnable { get { return _TimerFlushItemEnable; } set { _TimerFlushItemEnable = value; NotifyPropertyChanged(_TimerFlushItemEnable, nameof(TimerFlushItemEnable)); } }
        public byte Flush1StartTimeHour { get { return _Flush1StartTimeHour; } set { _Flush1StartTimeHour = value; NotifyPropertyChanged(_Flush1StartTimeHour, nameof(Flush1StartTimeHour)); } }
        public byte Flush1StartTimeMinute { get { return _Flush1StartTimeMinute; } set { _Flush1StartTimeMinute = value; NotifyPropertyChanged(_Flush1StartTimeMinute, nameof(Flush1StartTimeMinute)); } }
        public byte Flush1Interval { get { return _Flush1Interval; } set { _Flush1Interval = value; NotifyPropertyChanged(_Flush1Interval, nameof(Flush1Interval)); } }
        public byte Flush2StartTimeHour { get { return _Flush2StartTimeHour; } set { _Flush2StartTimeHour = value; NotifyPropertyChanged(_Flush2StartTimeHour, nameof(Flush2StartTimeHour)); } }
        public byte Flush2StartTimeMinute { get { return _Flush2StartTimeMinute; } set { _Flush2StartTimeMinute = value; NotifyPropertyChanged(_Flush2StartTimeMinute, nameof(Flush2StartTimeMinute)); } }
        public byte Flush2Interval { get { return _Flush2Interval; } set { _Flush2Interval = value; NotifyPropertyChanged(_Flush2Interval, nameof(Flush2Interval)); } }
        public byte Flush3StartTimeHour { get { return _Flush3StartTimeHour; } set { _Flush3StartTimeHour = value; NotifyPropertyChanged(_Flush3StartTimeHour, nameof(Flush3StartTimeHour)); } }
        public byte Flush3StartTimeMinute { get { return _Flush3StartTimeMinute; } set { _Flush3StartTimeMinute = value; NotifyPropertyChanged(_Flush3StartTimeMinute, nameof(Flush3StartTimeMinute)); } }
        public byte Flush3Interval { get { return _Flush3Interval; } set { _Flush3Interval = value; NotifyPropertyChanged(_Flush3Interval, nameof(Flush3Interval)); } }

        /// <summary>
        /// Two SensorInfo lists and two ControlTargets lists, all created empty so callers can add
        /// to them without a null check.
        /// </summary>
        public List<PanelAC.SensorInfo> mySensorInfo = new List<PanelAC.SensorInfo>();
        public List<PanelAC.SensorInfo> myProtectionSensor = new List<PanelAC.SensorInfo>();
        public List<ControlTargets> myTargets1 = new List<ControlTargets>();
        public List<ControlTargets> myTargets2 = new List<ControlTargets>();

        /// <summary>
        /// These save flags raise no notification when set.
        /// </summary>
        public bool isSaveWorkingSetting { get; set; }
        public bool isSaveSysEnable { get; set; }
        public bool isSaveOperationAndSensorSetting { get; set; }
        public bool isSaveFlushSetting { get; set; }
        public bool isSaveWorkingControl { get; set; }

        /// <summary>
        /// 读取通道备注. FHModule saves the name with 0x1D00 [loop][20 bytes, 2-byte encoded];
        /// no line of the code shows the read, so this uses 0x1D02, the read code that follows
        /// the module's write/read pairing (0x1D04/0x1D06, 0x1D08/0x1D0A), with the name at
        /// reply offset 26 (loop at 25). Check against a device.
        /// </summary>
        public bool ReadChannelRemark(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, FHModule device)
        {
            // The request payload is the single loop byte. The same array is passed by ref, so
            // after a successful call the code reads from it as the reply.
            byte[] buffer = new byte[] { (byte)LoopID };
            // The wireless argument is true only when DeviceType is in
            // CsConst.minAllWirelessDeviceType, and the loop byte is passed again as the final
            // argument. On a false result the method returns false and leaves Name unchanged.
            if (HDLUDP.AddBufToSndList(ref buffer, 0x1D02, SubnetID, DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device, true, buffer[0]))
            {
                // The reply must hold at least 46 bytes (offset 26 plus 20 name bytes); a shorter
                // one makes Array.Copy throw.
                byte[] name = new byte[20];
                Array.Copy(buffer, 26, name, 0, 20);
                // The 20 raw bytes are decoded by CommonFunction.Byte22String and trimmed.
                // isSaveName is then reset to false straight after the new Name is assigned.
                Name = CommonFunction.Byte22String(name, true).Trim();
                isSaveName = false;
                // This wait is made only on the success path, before returning true.
                CommonFunction.TimeBetwnNext(10, device);
                return true;
            }
            return false;
        }

        /// <summary>
        /// No line of this code base shows a floor-heating channel test command; throws instead
        /// of sending a guessed code.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        { throw UnknownBusCommand.For("FHModuleChannel.TestChannel"); }
    }
}

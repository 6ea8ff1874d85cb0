/*
 * Defines serializable data holders for a dry-contact module: a key channel built on ButtonBasic,
 * a temperature-sensor channel, a tamper entry and a current-detection holder. Each carries a
 * private JsonProperty marker string whose field name the mark converters register, so polymorphic
 * JSON can be matched back to its type. Most setters store the value and then raise a change
 * event. The bus read/save methods shown here throw through UnknownBusCommand.For instead of
 * communicating with a device.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeviceCommon
{
    /// <summary>
    /// 干接点通道(按键的一种，目标/模式/延时来自 ButtonBasic)
    /// </summary>
    [Serializable]
    public class DryContactKey : ButtonBasic
    {
        /// <summary>
        /// The parameterless constructor is what the mark converter's CreateInstance tries first.
        /// </summary>
        public DryContactKey() : base() { }
        public DryContactKey(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Matching uses the field name, which ends in JsonMark, not this string. JsonProperty
        /// makes the private field serialize, so the name appears in the JSON object that ReadJson
        /// inspects.
        /// </summary>
        [JsonProperty]
        private string _DryContactKeyJsonMark = "DryContactKey";

        private byte _KeyEnable, _ControlEnable, _AlarmReverse, _InputOutputType, _MaxOutputInputLevel, _MinOutputInputLevel,
            _DryContactDimmingWays, _DryContactDimmingMemoryEnable;
        /// <summary>
        /// Each setter assigns first and then notifies with the new value. The event fires even
        /// when the value is unchanged.
        /// </summary>
        public byte KeyEnable { get { return _KeyEnable; } set { _KeyEnable = value; NotifyPropertyChanged(_KeyEnable, nameof(KeyEnable)); } }
        public byte ControlEnable { get { return _ControlEnable; } set { _ControlEnable = value; NotifyPropertyChanged(_ControlEnable, nameof(ControlEnable)); } }
        public byte AlarmReverse { get { return _AlarmReverse; } set { _AlarmReverse = value; NotifyPropertyChanged(_AlarmReverse, nameof(AlarmReverse)); } }
        public byte InputOutputType { get { return _InputOutputType; } set { _InputOutputType = value; NotifyPropertyChanged(_InputOutputType, nameof(InputOutputType)); } }
        public byte MaxOutputInputLevel { get { return _MaxOutputInputLevel; } set { _MaxOutputInputLevel = value; NotifyPropertyChanged(_MaxOutputInputLevel, nameof(MaxOutputInputLevel)); } }
        public byte MinOutputInputLevel { get { return _MinOutputInputLevel; } set { _MinOutputInputLevel = value; NotifyPropertyChanged(_MinOutputInputLevel, nameof(MinOutputInputLevel)); } }
        public byte DryContactDimmingWays { get { return _DryContactDimmingWays; } set { _DryContactDimmingWays = value; NotifyPropertyChanged(_DryContactDimmingWays, nameof(DryContactDimmingWays)); } }
        public byte DryContactDimmingMemoryEnable { get { return _DryContactDimmingMemoryEnable; } set { _DryContactDimmingMemoryEnable = value; NotifyPropertyChanged(_DryContactDimmingMemoryEnable, nameof(DryContactDimmingMemoryEnable)); } }
    }

    /// <summary>
    /// 干接点模块的温度传感器通道 (广播/报警/阻值三组设置)
    /// </summary>
    [Serializable]
    public class TemperatureSensor : INotifyPropertyChanged
    {
        /// <summary>
        /// The only constructor needs a device Guid, so creating this type requires supplying one.
        /// </summary>
        public TemperatureSensor(Guid deviceGuid) { DeviceGuid = deviceGuid; }

        [JsonProperty]
        private string _TemperatureSensorJsonMark = "TemperatureSensor";

        public Guid DeviceGuid { get; set; }
        private byte _ChannelID;
        /// <summary>
        /// Only ChannelID raises PropertyChanged. The three isSave flags below are plain
        /// auto-properties and notify nobody.
        /// </summary>
        public byte ChannelID { get { return _ChannelID; } set { _ChannelID = value; NotifyPropertyChanged(nameof(ChannelID)); } }
        public bool isSaveBroadcastInfo { get; set; }
        public bool isSaveAlarmInfo { get; set; }
        public bool isSaveResistanceInfo { get; set; }

        // No line of this code base shows the temperature broadcast/alarm/resistance commands or
        // their layouts; these six methods throw instead of sending guessed codes.
        public bool ReadTemperatureBroadcastInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.ReadTemperatureBroadcastInfo"); }
        public bool SaveTemperatureBroadcastInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.SaveTemperatureBroadcastInfo"); }
        public bool ReadTemperatureAlarmInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.ReadTemperatureAlarmInfo"); }
        public bool SaveTemperatureAlarmInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.SaveTemperatureAlarmInfo"); }
        public bool ReadResistanceInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.ReadResistanceInfo"); }
        public bool SaveResistanceInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("TemperatureSensor.SaveResistanceInfo"); }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            // The null-conditional invoke makes raising the event with no subscribers a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 干接点防拆: 每个干接点一项，报警目标由 DryContact 用 0x1368 读写
    /// </summary>
    [Serializable]
    public class AntiDemolition
    {
        [JsonProperty]
        private string _AntiDemolitionJsonMark = "AntiDemolition";

        /// <summary>
        /// AntiDemolitionGuid is a plain auto-property with no change notification, unlike
        /// DryContactID.
        /// </summary>
        public Guid AntiDemolitionGuid { get; set; }
        private byte _DryContactID;
        public byte DryContactID { get { return _DryContactID; } set { _DryContactID = value; NotifyPropertyChanged(_DryContactID, nameof(DryContactID)); } }
        /// <summary>
        /// AlarmTarget is a public field whose initializer creates an empty list. An instance built
        /// without running initializers would leave it null until populated.
        /// </summary>
        public List<ControlTargets> AlarmTarget = new List<ControlTargets>();

        // No line of this code base shows the tamper setup command or layout (only the tamper
        // targets, 0x1368, are shown); both methods throw instead of sending guessed codes.
        public bool ReadDryContactTamperSetupInformation(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device)
        { throw UnknownBusCommand.For("AntiDemolition.ReadDryContactTamperSetupInformation"); }
        public bool SaveDryContactTamperSetupInformation(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DryContact device, DeviceBasic.DeviceReadPageDefine PageIndex)
        { throw UnknownBusCommand.For("AntiDemolition.SaveDryContactTamperSetupInformation"); }

        /// <summary>
        /// Uses FunctionBasic's delegate, which passes the sender, the new value and the property
        /// name, rather than the standard PropertyChangedEventHandler.
        /// </summary>
        public event FunctionBasic.PropertyChangeDelegate PropertyChanged;
        protected void NotifyPropertyChanged(object value, string propertyName)
        {
            PropertyChanged?.Invoke(this, value, propertyName);
        }
    }

    /// <summary>
    /// 继电器电流检测 (LightDeviceBasic 持有一份，调用方未用任何成员)
    /// </summary>
    [Serializable]
    public class RelayCurrentDetection
    {
        /// <summary>
        /// The only member is the marker field, so the converters can still recognise and construct
        /// this type from JSON.
        /// </summary>
        [JsonProperty]
        private string _RelayCurrentDetectionJsonMark = "RelayCurrentDetection";
    }
}

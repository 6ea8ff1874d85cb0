/*
 * Defines the light-channel function types and their per-channel settings. LightBasic holds the
 * zone, load, delay, dimming and stair-light values shared by relay, dimmer and DMX logic lights,
 * and LightRelay adds current and alarm readings. Every settable value raises FunctionBasic's
 * change event with the new value on each assignment, while the isSave flags, the library record
 * and the sequence step are plain properties. The hotel combination marks are computed, not
 * stored: JsonIgnore drops them and SetHotelChnAsNormal clears them. Scene and sequence classes
 * keep per-zone lists beside their counts.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// 灯光回路功能基类
    /// </summary>
    [Serializable]
    public class LightBasic : FunctionBasic
    {
        public LightBasic() : base() { }
        public LightBasic(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Json.NET writes this private field, so each serialized light carries the marker.
        /// Subclasses add their own marker field, so a relay's JSON holds both the "LightBasic" and
        /// "LightRelay" strings.
        /// </summary>
        [JsonProperty]
        private string _LightBasicJsonMark = "LightBasic";

        /// <summary>
        /// All delay, level and limit values are single bytes, so each is limited to 0–255 and a
        /// wider number must be cast by the caller first. Only StairLightAutoCloseDelay is an int.
        /// </summary>
        private byte _ZoneID, _LoadType, _OnDelay, _OFFDelay, _ProtectDelay, _OFFProtectDelay, _Minimum, _MaxLimit, _MaxLevel,
            _MinnumWhenComDimming, _DimmingMode, _ChannelLink, _StairsEnable;
        private int _StairLightAutoCloseDelay;

        public byte ZoneID { get { return _ZoneID; } set { _ZoneID = value; NotifyPropertyChanged(_ZoneID, nameof(ZoneID)); } }
        public byte LoadType { get { return _LoadType; } set { _LoadType = value; NotifyPropertyChanged(_LoadType, nameof(LoadType)); } }
        public byte OnDelay { get { return _OnDelay; } set { _OnDelay = value; NotifyPropertyChanged(_OnDelay, nameof(OnDelay)); } }
        public byte OFFDelay { get { return _OFFDelay; } set { _OFFDelay = value; NotifyPropertyChanged(_OFFDelay, nameof(OFFDelay)); } }
        public byte ProtectDelay { get { return _ProtectDelay; } set { _ProtectDelay = value; NotifyPropertyChanged(_ProtectDelay, nameof(ProtectDelay)); } }
        public byte OFFProtectDelay { get { return _OFFProtectDelay; } set { _OFFProtectDelay = value; NotifyPropertyChanged(_OFFProtectDelay, nameof(OFFProtectDelay)); } }
        public byte Minimum { get { return _Minimum; } set { _Minimum = value; NotifyPropertyChanged(_Minimum, nameof(Minimum)); } }
        public byte MaxLimit { get { return _MaxLimit; } set { _MaxLimit = value; NotifyPropertyChanged(_MaxLimit, nameof(MaxLimit)); } }
        public byte MaxLevel { get { return _MaxLevel; } set { _MaxLevel = value; NotifyPropertyChanged(_MaxLevel, nameof(MaxLevel)); } }
        public byte MinnumWhenComDimming { get { return _MinnumWhenComDimming; } set { _MinnumWhenComDimming = value; NotifyPropertyChanged(_MinnumWhenComDimming, nameof(MinnumWhenComDimming)); } }
        public byte DimmingMode { get { return _DimmingMode; } set { _DimmingMode = value; NotifyPropertyChanged(_DimmingMode, nameof(DimmingMode)); } }
        public byte ChannelLink { get { return _ChannelLink; } set { _ChannelLink = value; NotifyPropertyChanged(_ChannelLink, nameof(ChannelLink)); } }
        public byte StairsEnable { get { return _StairsEnable; } set { _StairsEnable = value; NotifyPropertyChanged(_StairsEnable, nameof(StairsEnable)); } }
        public int StairLightAutoCloseDelay { get { return _StairLightAutoCloseDelay; } set { _StairLightAutoCloseDelay = value; NotifyPropertyChanged(_StairLightAutoCloseDelay, nameof(StairLightAutoCloseDelay)); } }

        // 酒店主机: 回路被空调/窗帘/风机/门铃占用的标记，由 HotelHost.CheckLightChannelCombinationInfo 重算
        [JsonIgnore] public bool isCombineAsAC { get; set; }
        /// <summary>
        /// Because of JsonIgnore, a light loaded from JSON starts with all four marks false until
        /// HotelHost recomputes them.
        /// </summary>
        [JsonIgnore] public bool isCombineAsCurtain { get; set; }
        [JsonIgnore] public bool isFanChannel { get; set; }
        [JsonIgnore] public bool isDoorbellChannel { get; set; }
        /// <summary>
        /// Unlike the four marks above, isSocketType has no JsonIgnore: it is saved with the light,
        /// and SetHotelChnAsNormal leaves it unchanged.
        /// </summary>
        public bool isSocketType { get; set; }

        /// <summary>
        /// Clears the hotel combination marks; HotelHost sets them again from its AC, curtain,
        /// fan and doorbell configuration.
        /// </summary>
        public void SetHotelChnAsNormal()
        {
            // Clearing all four first means a channel no longer used by an AC, curtain, fan or
            // doorbell loses its mark when the host recomputes. Without this step, marks from an
            // earlier configuration would stay set.
            isCombineAsAC = false;
            isCombineAsCurtain = false;
            isFanChannel = false;
            isDoorbellChannel = false;
        }

        /// <summary>
        /// 回路测试. No line of this code base shows the light-channel control command, so this
        /// throws instead of sending a guessed code.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // Throws NotSupportedException from UnknownBusCommand.For. LightRelay, LightDimmer and
            // LogicLight inherit this method unchanged, so testing any of them throws too.
            throw UnknownBusCommand.For("LightBasic.TestChannel");
        }
    }

    [Serializable]
    public class LightRelay : LightBasic
    {
        public LightRelay() : base() { }
        public LightRelay(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _LightRelayJsonMark = "LightRelay";

        /// <summary>
        /// The current, brightness and limit readings are bytes, while CurrentLoadDuration is an
        /// int and is the only one with its own save flag.
        /// </summary>
        private byte _Current, _CurrentBrightness, _ExceedloadLimit, _ExceedCurrentLimit1, _ExceedCurrentLimit2;
        private int _CurrentLoadDuration;
        private bool _LoadshortAlarm, _ExceedloadAlarm, _ExceedCurrentAlarm;

        public byte Current { get { return _Current; } set { _Current = value; NotifyPropertyChanged(_Current, nameof(Current)); } }
        public byte CurrentBrightness { get { return _CurrentBrightness; } set { _CurrentBrightness = value; NotifyPropertyChanged(_CurrentBrightness, nameof(CurrentBrightness)); } }
        public int CurrentLoadDuration { get { return _CurrentLoadDuration; } set { _CurrentLoadDuration = value; NotifyPropertyChanged(_CurrentLoadDuration, nameof(CurrentLoadDuration)); } }
        public bool isSaveCurrentLoadDuration { get; set; }
        /// <summary>
        /// Alarm states are kept as bools that raise change events, and their display text lives in
        /// the JsonIgnore strings below.
        /// </summary>
        public bool LoadshortAlarm { get { return _LoadshortAlarm; } set { _LoadshortAlarm = value; NotifyPropertyChanged(_LoadshortAlarm, nameof(LoadshortAlarm)); } }
        public bool ExceedloadAlarm { get { return _ExceedloadAlarm; } set { _ExceedloadAlarm = value; NotifyPropertyChanged(_ExceedloadAlarm, nameof(ExceedloadAlarm)); } }
        public bool ExceedCurrentAlarm { get { return _ExceedCurrentAlarm; } set { _ExceedCurrentAlarm = value; NotifyPropertyChanged(_ExceedCurrentAlarm, nameof(ExceedCurrentAlarm)); } }
        public byte ExceedloadLimit { get { return _ExceedloadLimit; } set { _ExceedloadLimit = value; NotifyPropertyChanged(_ExceedloadLimit, nameof(ExceedloadLimit)); } }
        public byte ExceedCurrentLimit1 { get { return _ExceedCurrentLimit1; } set { _ExceedCurrentLimit1 = value; NotifyPropertyChanged(_ExceedCurrentLimit1, nameof(ExceedCurrentLimit1)); } }
        public byte ExceedCurrentLimit2 { get { return _ExceedCurrentLimit2; } set { _ExceedCurrentLimit2 = value; NotifyPropertyChanged(_ExceedCurrentLimit2, nameof(ExceedCurrentLimit2)); } }

        // 短路/过载/过流状态的显示文字(LightDeviceBasic 读状态时写入)，不保存
        [JsonIgnore] public string Loadshort { get; set; }
        /// <summary>
        /// After a load from JSON these three strings are null until set again.
        /// </summary>
        [JsonIgnore] public string Exceedload { get; set; }
        [JsonIgnore] public string ExceedCurrent { get; set; }
    }

    [Serializable]
    public class LightDimmer : LightBasic
    {
        public LightDimmer() : base() { }
        public LightDimmer(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Adds only a marker, so a dimmer carries the same settings as LightBasic.
        /// </summary>
        [JsonProperty]
        private string _LightDimmerJsonMark = "LightDimmer";
    }

    /// <summary>
    /// DMX 逻辑灯: LogicType 为占用的物理通道数
    /// </summary>
    [Serializable]
    public class LogicLight : LightBasic
    {
        public LogicLight() : base() { }
        /// <summary>
        /// Writes _LogicType directly instead of through LogicType, so constructing a logic light
        /// raises no PropertyChanged. The parameterless constructor leaves LogicType at 0.
        /// </summary>
        public LogicLight(Guid deviceGuid, Guid projectGuid, byte logicType) : base(deviceGuid, projectGuid)
        {
            _LogicType = logicType;
        }

        [JsonProperty]
        private string _LogicLightJsonMark = "LogicLight";

        private byte _LogicType, _StarPhysicalAddress;
        public byte LogicType { get { return _LogicType; } set { _LogicType = value; NotifyPropertyChanged(_LogicType, nameof(LogicType)); } }
        public byte StarPhysicalAddress { get { return _StarPhysicalAddress; } set { _StarPhysicalAddress = value; NotifyPropertyChanged(_StarPhysicalAddress, nameof(StarPhysicalAddress)); } }
        /// <summary>
        /// Holds the effect-library records for this light, one LogicLightLibrary each. The list
        /// starts empty, and nothing here limits its length or checks IDs for duplicates.
        /// </summary>
        public List<LogicLightLibrary> myLogicLightLibrary = new List<LogicLightLibrary>();
    }

    /// <summary>
    /// 逻辑灯效果库的一条记录(ID + 5 个参数)
    /// </summary>
    [Serializable]
    public class LogicLightLibrary
    {
        /// <summary>
        /// These are plain auto-properties, so changing a record raises no event and listeners on
        /// the owning LogicLight are not told.
        /// </summary>
        public byte ID { get; set; }
        public byte Param1 { get; set; }
        public byte Param2 { get; set; }
        public byte Param3 { get; set; }
        public byte Param4 { get; set; }
        public byte Param5 { get; set; }
    }

    [Serializable]
    public class LightZoneClass : FunctionBasic
    {
        public LightZoneClass() : base() { }
        public LightZoneClass(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// Carries no settings of its own beyond FunctionBasic and this marker.
        /// </summary>
        [JsonProperty]
        private string _LightZoneClassJsonMark = "LightZoneClass";
    }

    [Serializable]
    public class LightSceneClass : FunctionBasic
    {
        public LightSceneClass() : base() { }
        public LightSceneClass(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _LightSceneClassJsonMark = "LightSceneClass";

        /// <summary>
        /// ZoneID and DALIRunTime are bytes while SceneRunTime is an int, so the scene run time can
        /// exceed 255 but the DALI run time cannot.
        /// </summary>
        private byte _ZoneID, _DALIRunTime;
        private int _SceneRunTime;
        public byte ZoneID { get { return _ZoneID; } set { _ZoneID = value; NotifyPropertyChanged(_ZoneID, nameof(ZoneID)); } }
        public byte DALIRunTime { get { return _DALIRunTime; } set { _DALIRunTime = value; NotifyPropertyChanged(_DALIRunTime, nameof(DALIRunTime)); } }
        public int SceneRunTime { get { return _SceneRunTime; } set { _SceneRunTime = value; NotifyPropertyChanged(_SceneRunTime, nameof(SceneRunTime)); } }
        /// <summary>
        /// Per-channel scene values are kept as brightness bytes (0–255) and colour-temperature
        /// ints, and nothing here keeps the two lists the same length.
        /// </summary>
        public List<byte> SceneBrightnessList = new List<byte>();
        public List<int> SceneColorTemperatureList = new List<int>();
        /// <summary>
        /// Three separate save flags let the run time, the brightness list and the
        /// colour-temperature list be marked independently.
        /// </summary>
        public bool isSaveSceneRunningTime { get; set; }
        public bool isSaveSceneLightBrightness { get; set; }
        public bool isSaveSceneColorTemperature { get; set; }
    }

    [Serializable]
    public class LightSequenceClass : FunctionBasic
    {
        public LightSequenceClass() : base() { }
        public LightSequenceClass(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _LightSequenceClassJsonMark = "LightSequenceClass";

        /// <summary>
        /// TotalStepCount is a byte stored apart from mySequenStepSetting. Nothing here keeps it
        /// equal to the list's Count, so both must be updated together.
        /// </summary>
        private byte _ZoneID, _SequenMode, _RunTimes, _TotalStepCount;
        public byte ZoneID { get { return _ZoneID; } set { _ZoneID = value; NotifyPropertyChanged(_ZoneID, nameof(ZoneID)); } }
        public byte SequenMode { get { return _SequenMode; } set { _SequenMode = value; NotifyPropertyChanged(_SequenMode, nameof(SequenMode)); } }
        public byte RunTimes { get { return _RunTimes; } set { _RunTimes = value; NotifyPropertyChanged(_RunTimes, nameof(RunTimes)); } }
        public byte TotalStepCount { get { return _TotalStepCount; } set { _TotalStepCount = value; NotifyPropertyChanged(_TotalStepCount, nameof(TotalStepCount)); } }
        public bool isSaveSequenConfig { get; set; }
        public List<SequenStepSetting> mySequenStepSetting = new List<SequenStepSetting>();

        /// <summary>
        /// 序列的一步: 场景号 + 运行时间
        /// </summary>
        [Serializable]
        public class SequenStepSetting
        {
            /// <summary>
            /// SequenStepID is a byte, but the scene number and the run time are ints, so a step
            /// can refer to a scene above 255.
            /// </summary>
            public byte SequenStepID { get; set; }
            public int StepSenceID { get; set; }
            public int intRunTime { get; set; }
            public bool isSaveSequenStepSetting { get; set; }
        }
    }

    /// <summary>
    /// Raised by Read*/Save*/Test methods whose bus command code and payload layout no line of
    /// this code base shows; they fail loudly rather than send a guessed command. A named command
    /// code that is not shown is NotShown: HDLUDP.AddBufToSndList raises this for it, after its
    /// own answer for offline and default-config devices.
    /// </summary>
    internal static class UnknownBusCommand
    {
        /// <summary>
        /// NotShown is negative, so it cannot equal any non-negative command code such as 0xE01C.
        /// </summary>
        internal const int NotShown = -1;
        /// <summary>
        /// ThreadStatic gives each thread its own LastNamed, starting at null, so a name recorded
        /// by Named on one thread is not visible on another.
        /// </summary>
        [ThreadStatic]
        internal static string LastNamed;

        /// <summary>
        /// Records the name for the current thread and returns NotShown. Named(...) can therefore
        /// stand where a command code is expected while LastNamed keeps the name.
        /// </summary>
        internal static int Named(string name)
        {
            LastNamed = name;
            return NotShown;
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so callers write throw
        /// UnknownBusCommand.For(...). The message is the given method name followed by a fixed
        /// sentence.
        /// </summary>
        internal static NotSupportedException For(string method)
        {
            return new NotSupportedException(method + ": the bus command and payload layout are not known in this code base.");
        }
    }
}

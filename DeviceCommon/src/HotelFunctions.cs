/*
 * Holds hotel host configuration objects: scenes, doorbell LED indicators, room states, ports,
 * card reading times and wall-app room scenes. Setters notify on every assignment, even of the
 * same value, and the isSave flags are never set by these classes. The scene read and save methods
 * all throw an UnknownBusCommand exception instead of communicating; the only bus work here is
 * HotelLEDIndicatorStatus handing indicator targets to ButtonBasic's read and save.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeviceCommon
{
    /// <summary>
    /// 酒店主机场景
    /// </summary>
    [Serializable]
    public class HotelSceneInfo : FunctionBasic
    {
        public HotelSceneInfo() : base() { }
        public HotelSceneInfo(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _HotelSceneInfoJsonMark = "HotelSceneInfo";

        /// <summary>
        /// Selects which part of a scene ReadSceneInfo and SaveSceneInfo handle; the name goes into
        /// the exception text, e.g. part Fan gives "HotelSceneInfo.ReadSceneInfo(Fan)".
        /// </summary>
        public enum SceneInfoEnum
        {
            FunctionEnable, LightBrightness, LightRunTime, ACAndCurtainAndDoorBell, Fan, BlockPanelList,
            GenerationTwoAC, GenerationTwoDoorBell, GenerationTwoDryContact
        }

        private int _ZoneID;
        /// <summary>
        /// Notifies through FunctionBasic with the value and name, while the other classes in this
        /// file use their own string-only NotifyPropertyChanged.
        /// </summary>
        public int ZoneID { get { return _ZoneID; } set { _ZoneID = value; NotifyPropertyChanged(_ZoneID, nameof(ZoneID)); } }
        /// <summary>
        /// SceneFunctionEnableList starts empty, and its length is not checked here.
        /// </summary>
        public List<byte> SceneFunctionEnableList = new List<byte>();

        public bool isSaveSceneFunctionEnable { get; set; }
        public bool isSaveSceneLightBrightness { get; set; }
        public bool isSaveSceneLightRuntime { get; set; }
        public bool isSaveSceneACAndCurtainAndDoorBell { get; set; }
        public bool isSaveSceneFan { get; set; }
        public bool isSaveSceneBlockPanelList { get; set; }
        public bool isSaveGenerationTwoDoorBell { get; set; }
        public bool isSaveGenerationTwoDryContact { get; set; }

        // The hotel-host scene commands (remark, scene parts, extended targets) and their layouts
        // are shown by no line of this code base; each method throws instead of sending a guessed
        // code.
        public bool ReadSceneReamrk(HotelHost device) { throw UnknownBusCommand.For("HotelSceneInfo.ReadSceneReamrk"); }
        public bool SaveSceneReamrk(HotelHost device, DeviceBasic.DeviceReadPageDefine PageIndex) { throw UnknownBusCommand.For("HotelSceneInfo.SaveSceneReamrk"); }
        public bool ReadSceneInfo(HotelHost device, SceneInfoEnum part) { throw UnknownBusCommand.For("HotelSceneInfo.ReadSceneInfo(" + part + ")"); }
        public bool SaveSceneInfo(HotelHost device, SceneInfoEnum part, DeviceBasic.DeviceReadPageDefine PageIndex) { throw UnknownBusCommand.For("HotelSceneInfo.SaveSceneInfo(" + part + ")"); }
        public bool ReadSceneExtendTargetConfig(HotelHost device) { throw UnknownBusCommand.For("HotelSceneInfo.ReadSceneExtendTargetConfig"); }
        public bool SaveSceneExtendTargetConfig(HotelHost device, DeviceBasic.DeviceReadPageDefine PageIndex) { throw UnknownBusCommand.For("HotelSceneInfo.SaveSceneExtendTargetConfig"); }
    }

    /// <summary>
    /// 门铃 LED 指示状态: 请稍候延时、各干接点指示灯配置、指示灯目标
    /// </summary>
    [Serializable]
    public class HotelLEDIndicatorStatus : INotifyPropertyChanged
    {
        [JsonProperty]
        private string _HotelLEDIndicatorStatusJsonMark = "HotelLEDIndicatorStatus";

        private int _PleaseWaitDelay;
        /// <summary>
        /// The setter notifies but does not touch isSavePleaseWaitDelay.
        /// </summary>
        public int PleaseWaitDelay { get { return _PleaseWaitDelay; } set { _PleaseWaitDelay = value; NotifyPropertyChanged(nameof(PleaseWaitDelay)); } }
        public bool isSavePleaseWaitDelay { get; set; }
        /// <summary>
        /// Indicator targets are kept as ButtonBasic objects, so they are read and saved by the
        /// button target code; both lists start empty.
        /// </summary>
        public List<DryContactLedConfig> myDryContactLedConfig = new List<DryContactLedConfig>();
        public List<ButtonBasic> myLEDIndicatorTargets = new List<ButtonBasic>();

        /// <summary>
        /// 读取一个指示灯的目标: 指示灯目标按按键目标读写 (ButtonBasic.ReadTargets)
        /// </summary>
        public bool ReadLedIndicatorTargets(ButtonBasic button, LightDeviceBasic device)
        {
            // The button is passed in, not looked up, so the caller picks which indicator to read,
            // and the result is whatever ReadTargets returns.
            return button.ReadTargets(device);
        }

        /// <summary>
        /// 保存所有指示灯目标 (ButtonBasic.SaveTargets); stops at the first failure.
        /// </summary>
        public bool SaveLedIndicatorTargets(DeviceBasic.DeviceReadPageDefine PageIndex, LightDeviceBasic device)
        {
            // Saves in list order. An empty list sends nothing and returns true; if the second of
            // three fails, the first stays saved, the third is not tried, and false comes back.
            foreach (ButtonBasic button in myLEDIndicatorTargets)
            {
                if (!button.SaveTargets(device, PageIndex))
                    return false;
            }
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            // ?.Invoke reads the event once, so with no subscriber nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 干接点指示灯配置 (0x2018 读: ID, 开关类型, 6 个颜色字节)
        /// </summary>
        [Serializable]
        public class DryContactLedConfig
        {
            public byte ID { get; set; }
            public byte OnOFFType { get; set; }
            /// <summary>
            /// The list length is not enforced here, so a config with more or fewer colour bytes is
            /// kept as given.
            /// </summary>
            public List<byte> UVlistConfig = new List<byte>();
            public bool isSaveInfo { get; set; }
        }
    }

    /// <summary>
    /// 酒店房间状态 (0x801E: 使能、绑定场景、延时)
    /// </summary>
    [Serializable]
    public class HotelRoomStatus : INotifyPropertyChanged
    {
        public enum HotelRoomStatusEnum
        {
            /// <summary>
            /// Default numbering applies: NoGuestInRoom is 0, Sleep is 6, AL is 8.
            /// </summary>
            NoGuestInRoom, RoomOccupied, HasCardAndInRoom, HasCardButOutRoom, NoCardAndOutRoom, Stroll, Sleep, SleepFinish, AL
        }

        [JsonProperty]
        private string _HotelRoomStatusJsonMark = "HotelRoomStatus";

        private byte _Enable, _BindScene, _Delay;
        /// <summary>
        /// ID is a plain auto-property without notification, unlike Enable, BindScene and Delay.
        /// </summary>
        public HotelRoomStatusEnum ID { get; set; }
        public byte Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(nameof(Enable)); } }
        public byte BindScene { get { return _BindScene; } set { _BindScene = value; NotifyPropertyChanged(nameof(BindScene)); } }
        public byte Delay { get { return _Delay; } set { _Delay = value; NotifyPropertyChanged(nameof(Delay)); } }
        public bool isSaveInfo { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 酒店主机端口配置 (25875 读: 类型、使能、3 个参数)
    /// </summary>
    [Serializable]
    public class HotelHostPortInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The 25875 in the summary is decimal, 0x6513 in hex.
        /// </summary>
        [JsonProperty]
        private string _HotelHostPortInfoJsonMark = "HotelHostPortInfo";

        /// <summary>
        /// All six values are bytes, so each holds 0 to 255; each setter notifies with its own
        /// name.
        /// </summary>
        private byte _ID, _Type, _Enable, _Param1, _Param2, _Param3;
        public byte ID { get { return _ID; } set { _ID = value; NotifyPropertyChanged(nameof(ID)); } }
        public byte Type { get { return _Type; } set { _Type = value; NotifyPropertyChanged(nameof(Type)); } }
        public byte Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(nameof(Enable)); } }
        public byte Param1 { get { return _Param1; } set { _Param1 = value; NotifyPropertyChanged(nameof(Param1)); } }
        public byte Param2 { get { return _Param2; } set { _Param2 = value; NotifyPropertyChanged(nameof(Param2)); } }
        public byte Param3 { get { return _Param3; } set { _Param3 = value; NotifyPropertyChanged(nameof(Param3)); } }
        public bool isSaveInfo { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 刷卡方式与检测时间 (32794 读)
    /// </summary>
    [Serializable]
    public class HostelHostCardReadWays : INotifyPropertyChanged
    {
        /// <summary>
        /// The 32794 in the summary is decimal, 0x801A in hex.
        /// </summary>
        [JsonProperty]
        private string _HostelHostCardReadWaysJsonMark = "HostelHostCardReadWays";

        private byte _Ways;
        /// <summary>
        /// The detection times are int while Ways is a byte; nothing here limits their range.
        /// </summary>
        private int _IndoorDetectionTime, _NoActionDetectionTime, _WithActionDetectionTime, _OutdoorDetectionTime;
        public byte Ways { get { return _Ways; } set { _Ways = value; NotifyPropertyChanged(nameof(Ways)); } }
        public int IndoorDetectionTime { get { return _IndoorDetectionTime; } set { _IndoorDetectionTime = value; NotifyPropertyChanged(nameof(IndoorDetectionTime)); } }
        public int NoActionDetectionTime { get { return _NoActionDetectionTime; } set { _NoActionDetectionTime = value; NotifyPropertyChanged(nameof(NoActionDetectionTime)); } }
        public int WithActionDetectionTime { get { return _WithActionDetectionTime; } set { _WithActionDetectionTime = value; NotifyPropertyChanged(nameof(WithActionDetectionTime)); } }
        public int OutdoorDetectionTime { get { return _OutdoorDetectionTime; } set { _OutdoorDetectionTime = value; NotifyPropertyChanged(nameof(OutdoorDetectionTime)); } }
        public bool isSaveInfo { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 总线 Wallapp 房间场景
    /// </summary>
    [Serializable]
    public class RoomScene : INotifyPropertyChanged
    {
        [JsonProperty]
        private string _RoomSceneJsonMark = "RoomScene";

        /// <summary>
        /// Name starts empty, not null, so string work on a new scene needs no null check.
        /// </summary>
        private string _Name = "";
        private int _SceneImageIndex;
        /// <summary>
        /// BuildingGuid is a plain property; only Name and SceneImageIndex notify.
        /// </summary>
        public Guid BuildingGuid { get; set; }
        public string Name { get { return _Name; } set { _Name = value; NotifyPropertyChanged(nameof(Name)); } }
        public int SceneImageIndex { get { return _SceneImageIndex; } set { _SceneImageIndex = value; NotifyPropertyChanged(nameof(SceneImageIndex)); } }
        /// <summary>
        /// myControlTargets is a field, and adding targets to it raises no notification.
        /// </summary>
        public List<ControlTargets> myControlTargets = new List<ControlTargets>();

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

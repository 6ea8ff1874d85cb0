/*
 * Describes one built-in hotel-host logic block. ID picks which logic it is, Enable holds its
 * state, and two lists hold the scenes bound to its outputs and the sleep-mode air-conditioner
 * outputs. Setting ID or Enable raises the three-argument PropertyChanged with the new value and
 * the property name. Every Read and Save method takes the owning HotelHost and throws a
 * NotSupportedException built by UnknownBusCommand.For from its own qualified name, so none of
 * them returns true or false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DeviceCommon
{
    /// <summary>
    /// 酒店主机自带逻辑 (开门、总控、拨动键、门磁报警、无人、有人、睡眠、入住超时...)
    /// </summary>
    [Serializable]
    public class HotelHostOwnerLogic
    {
        /// <summary>
        /// Members take implicit values 0 to 18 in declaration order: Door_opening_logic = 0,
        /// Scroll_key_logic1 = 2, Scroll_key_logic10 = 11, Turn_down_key = 18. Json.NET writes
        /// enums as those numbers by default, so inserting or reordering members changes what saved
        /// projects read back.
        /// </summary>
        public enum HotelHostOwnerLogicDefine
        {
            Door_opening_logic, Master_control_mode, Scroll_key_logic1, Scroll_key_logic2, Scroll_key_logic3, Scroll_key_logic4,
            Scroll_key_logic5, Scroll_key_logic6, Scroll_key_logic7, Scroll_key_logic8, Scroll_key_logic9, Scroll_key_logic10,
            Door_magnetic_alarm_logic, Unmanned_mode, Room_is_occupied_logic, Sleep_mode, Check_in_timeout, Stroll_key, Turn_down_key
        }

        /// <summary>
        /// The eight members are numbered 0 to 7 by position, from OpenDoorOnScene = 0 to
        /// SleepModeOutputScene = 7, and the same ordering rule applies to stored values.
        /// </summary>
        public enum LogicOuputBindSceneName
        {
            OpenDoorOnScene, OpenDoorOffScene, Door_MagneticAlarmTriggerScene, Class_I_unmanned, Class_II_unmanned, HasCard_unmanned,
            ScrollKeyOutputScene, SleepModeOutputScene
        }

        /// <summary>
        /// JsonProperty makes Json.NET write this private field, so the JSON of each logic block
        /// carries this fixed string alongside its settings.
        /// </summary>
        [JsonProperty]
        private string _HotelHostOwnerLogicJsonMark = "HotelHostOwnerLogic";

        /// <summary>
        /// A new instance starts with ID = Door_opening_logic (0) and Enable = 0 until a setter
        /// runs.
        /// </summary>
        private HotelHostOwnerLogicDefine _ID;
        private int _Enable;
        /// <summary>
        /// The setter stores first and then passes the stored enum, boxed as object, to listeners,
        /// so handlers read the new value. It fires even when the value is unchanged.
        /// </summary>
        public HotelHostOwnerLogicDefine ID { get { return _ID; } set { _ID = value; NotifyPropertyChanged(_ID, nameof(ID)); } }
        /// <summary>
        /// Enable is an int, not a flag: any value the caller assigns is stored and forwarded as it
        /// is, with no range check here.
        /// </summary>
        public int Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(_Enable, nameof(Enable)); } }

        /// <summary>
        /// 逻辑输出绑定的场景 (按 LogicOuputBindSceneNameDefine 区分)
        /// </summary>
        public List<LogicOuputBindScene> myLogicOuputBindScene = new List<LogicOuputBindScene>();
        /// <summary>
        /// 睡眠模式下的空调节能输出
        /// </summary>
        public List<object> mySleepModeACEnergySaving = new List<object>();

        /// <summary>
        /// Each entry records only which output scene it belongs to. A block can hold several
        /// entries, and nothing here prevents two with the same name.
        /// </summary>
        [Serializable]
        public class LogicOuputBindScene
        {
            /// <summary>
            /// This property is the only member, so an entry serializes as just this enum number.
            /// </summary>
            public LogicOuputBindSceneName LogicOuputBindSceneNameDefine { get; set; }
        }

        /// <summary>
        /// Uses FunctionBasic's delegate rather than the standard INotifyPropertyChanged event, so
        /// handlers receive the sender, the new value and the property name.
        /// </summary>
        public event FunctionBasic.PropertyChangeDelegate PropertyChanged;
        protected void NotifyPropertyChanged(object value, string propertyName)
        {
            // With no subscribers the null-conditional call does nothing, so setters still work on
            // a block that nobody listens to.
            PropertyChanged?.Invoke(this, value, propertyName);
        }

        // The hotel-host logic commands and payload layouts are shown by no line of this code
        // base (HotelHost only calls these methods); each one throws instead of sending a guessed
        // code.
        public bool ReadClassIIUnmannedScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadClassIIUnmannedScene"); }
        /// <summary>
        /// Save methods take the page to write and the host, and the scene-binding ones also take
        /// an item typed as object. This one, like the rest, throws before using any argument.
        /// </summary>
        public bool SaveClassIIUnmannedScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveClassIIUnmannedScene"); }
        public bool ReadClassIUnmannedScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadClassIUnmannedScene"); }
        public bool SaveClassIUnmannedScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveClassIUnmannedScene"); }
        public bool ReadDoorMagneticAlarmTriggerScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadDoorMagneticAlarmTriggerScene"); }
        public bool SaveDoorMagneticAlarmTriggerScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveDoorMagneticAlarmTriggerScene"); }
        public bool ReadHasCardUnmannedScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadHasCardUnmannedScene"); }
        public bool SaveHasCardUnmannedScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveHasCardUnmannedScene"); }
        /// <summary>
        /// Callers must be ready for NotSupportedException from every Read and Save method here,
        /// the basic-info pair included. A caller that reads several blocks in a row stops at the
        /// first call unless it catches.
        /// </summary>
        public bool ReadLogicBasicInfo(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadLogicBasicInfo"); }
        public bool SaveLogicBasicInfo(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveLogicBasicInfo"); }
        public bool ReadLogicTrueOutputType(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadLogicTrueOutputType"); }
        public bool SaveLogicTrueOutputType(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveLogicTrueOutputType"); }
        public bool ReadOpenDoorOffScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadOpenDoorOffScene"); }
        public bool SaveOpenDoorOffScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveOpenDoorOffScene"); }
        public bool ReadOpenDoorOnScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadOpenDoorOnScene"); }
        public bool SaveOpenDoorOnScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveOpenDoorOnScene"); }
        public bool ReadRoomOccupiedDayBackHomeScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedDayBackHomeScene"); }
        /// <summary>
        /// The occupied-room day and night Save methods take only the page and the host, with no
        /// item argument.
        /// </summary>
        public bool SaveRoomOccupiedDayBackHomeScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedDayBackHomeScene"); }
        public bool ReadRoomOccupiedDayShildInfo(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedDayShildInfo"); }
        public bool SaveRoomOccupiedDayShildInfo(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedDayShildInfo"); }
        public bool ReadRoomOccupiedDayWelcomeGuestScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedDayWelcomeGuestScene"); }
        public bool SaveRoomOccupiedDayWelcomeGuestScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedDayWelcomeGuestScene"); }
        public bool ReadRoomOccupiedNightBackHomeScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedNightBackHomeScene"); }
        public bool SaveRoomOccupiedNightBackHomeScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedNightBackHomeScene"); }
        public bool ReadRoomOccupiedNighteShildInfo(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedNighteShildInfo"); }
        public bool SaveRoomOccupiedNighteShildInfo(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedNighteShildInfo"); }
        public bool ReadRoomOccupiedNightWelcomeGuestScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedNightWelcomeGuestScene"); }
        public bool SaveRoomOccupiedNightWelcomeGuestScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedNightWelcomeGuestScene"); }
        public bool ReadRoomOccupiedStartAndEndTime(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadRoomOccupiedStartAndEndTime"); }
        public bool SaveRoomOccupiedStartAndEndTime(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveRoomOccupiedStartAndEndTime"); }
        public bool ReadScrollKeyOutputScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadScrollKeyOutputScene"); }
        public bool SaveScrollKeyOutputScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveScrollKeyOutputScene"); }
        /// <summary>
        /// As with every method here, this throws before touching mySleepModeACEnergySaving or
        /// myLogicOuputBindScene, so both lists keep whatever was assigned or deserialized.
        /// </summary>
        public bool ReadSleepModeACEnergySaveOutput(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadSleepModeACEnergySaveOutput"); }
        public bool SaveSleepModeACEnergySaveOutput(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveSleepModeACEnergySaveOutput"); }
        public bool ReadSleepModeOutputScene(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadSleepModeOutputScene"); }
        public bool SaveSleepModeOutputScene(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device, object item) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveSleepModeOutputScene"); }
        public bool ReadUnmannedLogicShildInof(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadUnmannedLogicShildInof"); }
        public bool SaveUnmannedLogicShildInof(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveUnmannedLogicShildInof"); }
        public bool ReadUnmannedModeDetationTime(HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.ReadUnmannedModeDetationTime"); }
        /// <summary>
        /// Each exception message starts with this class and method name, e.g.
        /// "HotelHostOwnerLogic.SaveUnmannedModeDetationTime: the bus command ...", which
        /// identifies the failing call in logs.
        /// </summary>
        public bool SaveUnmannedModeDetationTime(DeviceBasic.DeviceReadPageDefine PageIndex, HotelHost device) { throw UnknownBusCommand.For("HotelHostOwnerLogic.SaveUnmannedModeDetationTime"); }
    }
}

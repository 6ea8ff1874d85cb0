/*
 * Base class for bus devices. It keeps the address, remark, type and status fields, raises change
 * and progress events, and runs the common read and save steps. ReadDeviceConfig first calls
 * ReadDeviceBasciCommonConfig, which records the current address as the old one, sets Downloading
 * and, for the all-pages index, reads the remark. ReadDeviceRemarkAddSetReadPages then records the
 * page and clears Downloading. SaveDeviceConfig writes the remark when saving all pages or when
 * Remark has been assigned since the last read or save. Subclasses override these virtual steps,
 * and GetAllFunctionBasic finds their function blocks by reflecting over public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace DeviceCommon
{
    //设备基类: 地址、备注、读写配置的公共部分
    [Serializable]
    public class DeviceBasic
    {
        // 总线命令: 读备注 0x000E (HDLUDP 处理它的回复 0x000F, 与搜索回复一起), 写备注 0x0010 (读 = 写 - 2).
        // No line of the code shows the firmware version or activation commands: HDLUDP routes 0xE5F6, the
        // reply to 0xE5F5, as an address changed by a button press, not as an activation status.
        protected const int CmdReadRemark = 0x000E;
        protected const int CmdWriteRemark = 0x0010;
        // 回复报文中数据区的起始位置 (the device classes read bufbyte[25] as the first payload byte)
        protected const int PayloadIndex = 25;

        /// <summary>
        /// Because they share a value, a switch can name only one of the zero members, and
        /// ReadedPages stores 0 for all of them.
        /// </summary>
        public enum DeviceReadPageDefine
        {
            AllInfo = 0,
            // 读取/保存全部: the read and save code treats every one of these as "all pages" (it also tests (int)PageIndex == 0)
            All = 0, ReadAll = 0, AllPage = 0, allPage = 0, Save = 0, DEVICE_PAGE_SAVE = 0,
            CurtainBasic = 1,
            DMXChannel = 2,
            DMXLogicLight = 3,
            DryContactCurrentDetection = 4,
            DryContactPage = 5,
            DryContactPanelPage = 6,
            DryContactSecurity = 7,
            DryContactTemperatureSensor = 8,
            FHAdvance = 9,
            FHBasic = 10,
            FHOperation = 11,
            FM1 = 12,
            GatewayBasic = 13,
            GatewayFilter = 14,
            GatewayRemoteControl = 15,
            GloadScene = 16,
            GloadSequence = 17,
            HotelAdvance = 18,
            HotelHostChannelOverview = 19,
            HotelHostScene = 20,
            IOUChannel = 21,
            IOUDoorbellPage = 22,
            IRSenderCurrent = 23,
            IRSenderLearnerCodes = 24,
            IRSenderLibraryCodes = 25,
            IRSenderSequence = 26,
            IRSenderUV = 27,
            LinkGatewayArea = 28,
            LinkGatewayBasic = 29,
            LinkGatewayDriver = 30,
            LinkGatewayFunction = 31,
            LinkGatewayLogic = 32,
            LinkGatewaySecen = 33,
            LinkGatewaySecurity = 34,
            LogicBasic = 35,
            LogicTable = 36,
            LogicUV = 37,
            PanelAC = 38,
            PanelBase = 39,
            PanelBasic = 40,
            PanelButton = 41,
            PanelDoorBellHotelLED = 42,
            PanelFH = 43,
            PanelFreshAir = 44,
            PanelMetalCurtain = 45,
            PanelMetalLight = 46,
            PanelMusic = 47,
            PanelPageOverview = 48,
            RCULogicPage = 49,
            RCUNetworkInfo = 50,
            RCURS485Page = 51,
            RS232Basic = 52,
            RS232BusToRS = 53,
            RS232FHPage = 54,
            RS232Filter = 55,
            RS232RSToBus = 56,
            RS232SH5106BGPort1Convert = 57,
            RS232SH5106BGPort2Convert = 58,
            RS232SH5106BGPort3Convert = 59,
            RS232SH5106BGPort4Convert = 60,
            SensorBasic = 61,
            SensorIR = 62,
            SensorLogic = 63,
            SensorSecurity = 64,
            WirelessCurtainChannel = 65,
            WirelessRelayChannel = 66,
        }

        private byte _SubnetID;
        private byte _DeviceID;
        private string _Remark = "";
        private string _DeviceIP = "";
        private int _DeviceType;

        public DeviceBasic()
        {
        }

        public Guid DeviceGuid { get; set; }
        public Guid ProjectGuid { get; set; }
        public CommonEnum.DeviceAddType DeviceAddType { get; set; }

        public byte SubnetID
        {
            get { return _SubnetID; }
            // Setting an address goes through NotifyPropertyChanged, so it marks the device as
            // changed unless isSettingDeviceInfoAndNoChangeStatus is set.
            set { _SubnetID = value; NotifyPropertyChanged(value, "SubnetID"); }
        }
        public byte DeviceID
        {
            get { return _DeviceID; }
            set { _DeviceID = value; NotifyPropertyChanged(value, "DeviceID"); }
        }
        //修改地址前的地址，设备回复按它匹配
        public byte OldSubnetID { get; set; }
        public byte OldDeviceID { get; set; }
        public string DeviceIP
        {
            get { return _DeviceIP; }
            set { _DeviceIP = value; NotifyPropertyChanged(value, "DeviceIP"); }
        }
        public int DeviceType
        {
            get { return _DeviceType; }
            set { _DeviceType = value; NotifyPropertyChanged(value, "DeviceType"); }
        }
        //设备备注
        public string Remark
        {
            get { return _Remark; }
            // Any assignment sets isSaveRemark, even one with the same text, so the next save
            // writes the remark.
            set { _Remark = value; isSaveRemark = true; NotifyPropertyChanged(value, "Remark"); }
        }
        public bool isSaveRemark { get; set; }
        public string MAC { get; set; } = "";
        //通道数
        public int intMaxValue { get; set; }
        public string FirmwareVersion { get; set; } = "";
        public string UpgradeVersion { get; set; } = "";
        public List<UpgradeLog> DeviceUpgradeLog { get; set; } = new List<UpgradeLog>();
        //已经读取的页面
        public List<int> ReadedPages { get; set; } = new List<int>();

        public bool isDeviceInfoChanged { get; set; }
        //设置设备信息时不改变isDeviceInfoChanged
        [JsonIgnore]
        public bool isSettingDeviceInfoAndNoChangeStatus { get; set; }
        //调取默认配置: 总线读取直接成功, 结果由默认值覆盖
        [JsonIgnore]
        public bool isReadDefaultConfig { get; set; }
        [JsonIgnore]
        public bool isReadTargetEnable { get; set; }
        [JsonIgnore]
        public bool isSelected { get; set; }
        [JsonIgnore]
        public bool Downloading { get; set; }
        [JsonIgnore]
        public bool isStarNewSysDeviceTarget { get; set; }
        [JsonIgnore]
        public bool isStopSysDeviceTarget { get; set; }
        [JsonIgnore]
        public bool isSysingDeviceTarget { get; set; }

        // 在线诊断/升级时由 HDLUDP 填写
        [JsonIgnore]
        public bool DeviceOnlineStatus { get; set; }
        [JsonIgnore]
        public int SendCount { get; set; }
        [JsonIgnore]
        public DateTime ReceivedTime { get; set; }
        [JsonIgnore]
        public int intVotage { get; set; }
        [JsonIgnore]
        public Queue<AppSession> CMD_FE04Queue = new Queue<AppSession>();
        [JsonIgnore]
        public Queue<AppSession> CMD_FE06Queue = new Queue<AppSession>();
        [JsonIgnore]
        public Queue<AppSession> CMD_E5F8Queue = new Queue<AppSession>();
        [JsonIgnore]
        public List<AppSession> UpgradeQueue = new List<AppSession>();

        #region 属性变化通知
        public delegate void PropertyChangeDelegate(object objDev, object objFunction, object objProperty, string propertyName);
        [field: NonSerialized]
        public event PropertyChangeDelegate PropertyChanged;

        //属性改变时调用此方法 (full form: raised as it is)
        protected virtual void NotifyPropertyChanged(object objDev, object objFunction, object objProperty, string propertyName)
        {
            // Both other overloads end in this one, so every notification also marks the device as
            // changed unless the suppress flag is set.
            if (!isSettingDeviceInfoAndNoChangeStatus) isDeviceInfoChanged = true;
            PropertyChanged?.Invoke(objDev, objFunction, objProperty, propertyName);
        }
        // a change of one of this device's functions (or parts)
        protected virtual void NotifyPropertyChanged(object objFunction, object propervalue, string propertyName)
        {
            NotifyPropertyChanged(this, objFunction, propervalue, propertyName);
        }
        // a change of this device itself; with no name the calling property's name is used
        protected virtual void NotifyPropertyChanged(object propervalue = null, [CallerMemberName] string propertyName = "")
        {
            NotifyPropertyChanged(this, null, propervalue, propertyName);
        }
        #endregion

        #region 进度
        public delegate void ProcessDelegate(DeviceBasic device, int percent);
        //读写进度 1..100
        [field: NonSerialized]
        public event ProcessDelegate ProcessChanged;
        [JsonIgnore]
        public int CurrentProcess { get; private set; }

        public void OnProcess(int percent)
        {
            // The value is clamped: -5 becomes 0 and 120 becomes 100. The setter is private and
            // this is the only place that sets it.
            CurrentProcess = Math.Max(0, Math.Min(100, percent));
            ProcessChanged?.Invoke(this, CurrentProcess);
        }
        #endregion

        #region 读取/保存
        protected static bool IsAllPage(DeviceReadPageDefine PageIndex)
        {
            // The number is compared, so every enum name with value 0 counts, and so does an
            // integer 0 cast to the enum.
            return (int)PageIndex == 0;
        }

        //读取配置: 公共配置 + 备注, 并记录已读页面
        public virtual bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;
            // isReadRemark is false because ReadDeviceBasciCommonConfig already read the remark
            // for all pages. For a single page the remark is not read at all.
            return ReadDeviceRemarkAddSetReadPages(PageIndex, false);
        }

        //保存配置
        public virtual bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!SaveDeviceBasciCommonConfig(PageIndex)) return false;
            // Progress reaches 1 only after the remark step succeeds. A failed write returns false
            // and leaves progress unchanged.
            OnProcess(1);
            return true;
        }

        //公共配置: 读取全部页面时读备注
        protected virtual bool ReadDeviceBasciCommonConfig(DeviceReadPageDefine PageIndex)
        {
            // Capturing the address first means every later step sees the address the device has
            // now as its old address.
            SysDeviceAddress();
            Downloading = true;
            OnProcess(0);
            // For a single page nothing is sent here, and the method returns true after the setup
            // steps.
            if (IsAllPage(PageIndex) && !ReadDeviceRemark()) return false;
            return true;
        }

        //公共配置保存: 全部保存或备注已修改时写备注
        protected virtual bool SaveDeviceBasciCommonConfig(DeviceReadPageDefine PageIndex)
        {
            // Example: saving the PanelButton page after editing Remark still writes the remark,
            // while saving it without an edit does not.
            if (IsAllPage(PageIndex) || isSaveRemark)
            {
                if (!SaveDeviceRemark()) return false;
            }
            return true;
        }

        protected bool ReadDeviceRemarkAddSetReadPages(DeviceReadPageDefine PageIndex)
        {
            return ReadDeviceRemarkAddSetReadPages(PageIndex, true);
        }

        //isReadRemark=false: the remark was read already, only the page is recorded
        protected bool ReadDeviceRemarkAddSetReadPages(DeviceReadPageDefine PageIndex, bool isReadRemark)
        {
            // A failed remark read returns before the page is recorded and leaves Downloading set
            // to true.
            if (isReadRemark && !ReadDeviceRemark()) return false;
            // Each page is recorded once, so reading the same page again adds no duplicate.
            if (!ReadedPages.Contains((int)PageIndex)) ReadedPages.Add((int)PageIndex);
            Downloading = false;
            return true;
        }

        //读备注: 回复数据区为 20 字节备注
        public bool ReadDeviceRemark()
        {
            byte[] bufbyte = null;
            // Whether DeviceType is in CsConst.minAllWirelessDeviceType is passed as one of the
            // flags, so wireless devices are sent with that flag on.
            if (HDLUDP.AddBufToSndList(ref bufbyte, CmdReadRemark, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
            {
                // With isReadDefaultConfig set, or a reply shorter than 25 + 20 = 45 bytes, the
                // remark is left as it was but the read still counts as a success.
                if (!isReadDefaultConfig && bufbyte != null && bufbyte.Length >= PayloadIndex + 20)
                {
                    byte[] bytRemark = new byte[20];
                    Array.Copy(bufbyte, PayloadIndex, bytRemark, 0, 20);
                    // The private field is written instead of Remark, so a read does not set
                    // isSaveRemark; the notification is raised separately on the next line.
                    _Remark = CommonFunction.Byte2String(bytRemark).Trim();
                    NotifyPropertyChanged(_Remark, "Remark");
                }
                // This is cleared even when the remark was not taken from the reply, so a local
                // edit made before a default-config read is no longer marked for saving.
                isSaveRemark = false;
                CommonFunction.TimeBetwnNext(10, this);
                return true;
            }
            return false;
        }

        //写备注: 20 字节, 超长截断, 不足补 0
        public bool SaveDeviceRemark()
        {
            // Example: a remark that encodes to 25 bytes keeps its first 20, and one of 3 bytes is
            // followed by 17 zero bytes.
            byte[] bufbyte = new byte[20];
            byte[] bytRemark = CommonFunction.StringToByte(Remark ?? "");
            Array.Copy(bytRemark, 0, bufbyte, 0, Math.Min(20, bytRemark.Length));
            // bufbyte is passed by ref, so after the call it may hold something other than the
            // remark bytes that were sent.
            if (HDLUDP.AddBufToSndList(ref bufbyte, CmdWriteRemark, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
            {
                isSaveRemark = false;
                CommonFunction.TimeBetwnNext(10, this);
                return true;
            }
            return false;
        }

        //读固件版本、激活状态: 命令代码中没有给出
        public bool ReadDeviceFireWare()
        {
            return UnknownCommand(nameof(ReadDeviceFireWare));
        }

        public bool GetDeviceFireActiveStatus()
        {
            return UnknownCommand(nameof(GetDeviceFireActiveStatus));
        }

        // A method whose bus command no line of the code shows sends nothing: with no bus exchange
        // needed (default config or offline device, where HDLUDP itself answers without sending) it
        // succeeds and keeps the current values; otherwise it throws instead of sending a guessed command.
        protected bool UnknownCommand(string method)
        {
            // GetType() returns the runtime subclass, so the name in the exception carries the
            // subclass name rather than DeviceBasic.
            if (isReadDefaultConfig || DeviceAddType == CommonEnum.DeviceAddType.OffLineAdd) return true;
            throw UnknownBusCommand.For(GetType().Name + "." + method);
        }

        //存储设备信息到设备对象中: 当前地址即设备所用地址
        public void SysDeviceAddress()
        {
            OldSubnetID = SubnetID;
            OldDeviceID = DeviceID;
        }
        #endregion

        #region 查找
        //本设备所有功能块 (公共字段/属性中的 FunctionBasic 及其集合)
        protected IEnumerable<FunctionBasic> GetAllFunctionBasic()
        {
            // Public instance fields and readable properties without index parameters are both
            // scanned. Indexers are left out because GetValue with no arguments cannot read them.
            var members = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.GetValue(this))
                .Concat(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && p.CanRead).Select(p => p.GetValue(this, null)));
            foreach (object value in members)
            {
                // Only one level is searched: a FunctionBasic held directly in a field or in a
                // list is found, but one in a list of lists or inside another object is not.
                // Strings are skipped even though they are IEnumerable.
                if (value is FunctionBasic) yield return (FunctionBasic)value;
                else if (value is IEnumerable && !(value is string))
                    foreach (object item in (IEnumerable)value)
                        if (item is FunctionBasic) yield return (FunctionBasic)item;
            }
        }

        public FunctionBasic GetFunctionBasicByGuid(string functionGuid)
        {
            // The Guid's default ToString form is compared, so the argument must be lowercase with
            // hyphens; an uppercase or braced form finds nothing.
            return GetAllFunctionBasic().FirstOrDefault(f => f.FunctionGuid.ToString() == functionGuid);
        }

        //房间内功能块列表的 json
        public string IlifeRoomDeviceListConvertToJsonString(BuildingStruct room)
        {
            // Distinct drops a block reached through two members, such as a field and a list
            // holding the same object, using FunctionBasic's equality.
            List<FunctionBasic> list = GetAllFunctionBasic().Where(f => f.RoomGuid == room.BuildingGuid).Distinct().ToList();
            // When the room has no blocks, the result is string.Empty, not "[]".
            return list.Count == 0 ? string.Empty : JsonConvert.SerializeObject(list);
        }
        #endregion
    }
}

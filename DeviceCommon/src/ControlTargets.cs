/*
 * Models one control target of a button, logic block or sensor: a type byte, four parameter bytes
 * and a target address, with property change notification. The address is kept as raw subnet and
 * device bytes plus an optional target device Guid. When that Guid resolves to a device in the
 * project found through CsConst.myProjectList, the SubnetID and DeviceID getters return the
 * device's current address instead of the stored bytes. SetTargetInfo derives the type and
 * parameters from the class of a function. CopyInfoFromOther and SetPasteTargetToDevice copy
 * content between targets, and the two static helpers shift type numbers between two numbering
 * schemes.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 按键/逻辑/传感器的一个控制目标：类型、目标地址和四个参数
    /// </summary>
    [Serializable]
    public class ControlTargets : INotifyPropertyChanged
    {
        /// <summary>
        /// SetTargetInfo picks its default values from this: ON gives 1, 100 or 255 depending on
        /// the kind of target.
        /// </summary>
        public enum TargetValueEnum
        {
            OFF = 0,
            ON = 1,
        }
        /// <summary>
        /// 值与CommonEnum.InvalidFunctionAndTargetAddDefine的AC_*相同（CommonFunction.IconsAndKeyTargets按此强转），
        /// 别名按CommonFunction.GatewaySidSync/SceneFunctionValue中的取值规则对应
        /// </summary>
        public enum ACPanelControlTargetType
        {
            /// <summary>
            /// Alias pairs such as ACONOFF = OnOff share one value. A byte cast back to this enum
            /// therefore shows only one of the two names, and a switch cannot list both as case
            /// labels.
            /// </summary>
            OnOff = 0x03,
            ACONOFF = OnOff,
            CoolHeat = 0x04,
            TempT = CoolHeat,
            Fan = 0x05,
            Mode = 0x06,
            HeatTemp = 0x07,
            ACTemp = HeatTemp,
            AutoTemp = 0x08,
            BrightTemp = AutoTemp,
            PowerOn = 0x09,
            Key1 = PowerOn,
            PowerOff = 0x0A,
            Key2 = PowerOff,
            AutoHeat = 0x13,
            HumidityControl = AutoHeat,
        }
        /// <summary>
        /// 值与CommonEnum.InvalidFunctionAndTargetAddDefine的FH_*相同
        /// </summary>
        public enum FHPanelControlTargetType
        {
            /// <summary>
            /// Aliases work the same way as in the AC enum. No member here has the value 0x18.
            /// </summary>
            OnOff = 0x14,
            ONOFF = OnOff,
            Mode = 0x15,
            CoolHeat = 0x16,
            Key1 = CoolHeat,
            PowerOff = 0x17,
            Key2 = PowerOff,
            ModeRoom = 0x19,
            TempT = ModeRoom,
            ModeFloor = 0x1A,
            ACTemp = ModeFloor,
            ModeRF = 0x1B,
            BrightTemp = ModeRF,
            ModeAuto = 0x1C,
            HumidityControl = ModeAuto,
        }

        /// <summary>
        /// Json.NET writes the fields marked JsonProperty and the public properties not marked
        /// JsonIgnore. The raw address bytes and the link Guid are therefore saved through these
        /// private fields, while their public properties are skipped.
        /// </summary>
        [JsonProperty]
        private string _ControlTargetsJsonMask = "ControlTargets";
        [JsonProperty]
        private Guid _PorjectGuid = Guid.Empty;
        [JsonProperty]
        private Guid _TargetDeviceGuid = Guid.Empty;
        [JsonProperty]
        private byte _SubnetID;
        [JsonProperty]
        private byte _DeviceID;
        private int _ID;
        private byte _Type;
        private byte _Param1;
        private byte _Param2;
        private byte _Param3;
        private byte _Param4;

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public ControlTargets() { }
        /// <summary>
        /// Without the project Guid, GetTargetDevice and SetSubnetIDAndDeviceID find no project,
        /// and the stored address bytes are used as they are.
        /// </summary>
        public ControlTargets(Guid project, Guid function)
        {
            _PorjectGuid = project;
            FunctionGuid = function;
        }

        public Guid FunctionGuid { get; set; }
        public byte FunctionID { get; set; }
        public byte KeyID { get; set; }
        public bool isSaveTargets { get; set; }
        /// <summary>
        /// 读取时类型已转为面板编号，保存时需用GetValueAfterChangeType转回
        /// </summary>
        public bool isNeedChangeType { get; set; }
        /// <summary>
        /// 0x00和0xFF表示空目标，可被新目标复用
        /// </summary>
        [JsonIgnore]
        public bool isValidTarget
        {
            get { return _Type != (byte)CommonEnum.TargetControlType.Invalid && _Type != 0xFF; }
        }
        public int ID
        {
            get { return _ID; }
            set { _ID = value; NotifyPropertyChanged("ID"); }
        }
        public byte Type
        {
            get { return _Type; }
            set { _Type = value; NotifyPropertyChanged("Type"); }
        }
        public byte Param1
        {
            get { return _Param1; }
            set { _Param1 = value; NotifyPropertyChanged("Param1"); }
        }
        public byte Param2
        {
            get { return _Param2; }
            set { _Param2 = value; NotifyPropertyChanged("Param2"); }
        }
        public byte Param3
        {
            get { return _Param3; }
            set { _Param3 = value; NotifyPropertyChanged("Param3"); }
        }
        public byte Param4
        {
            get { return _Param4; }
            set { _Param4 = value; NotifyPropertyChanged("Param4"); }
        }
        [JsonIgnore]
        public Guid TargetDeviceGuid
        {
            get { return _TargetDeviceGuid; }
            set { _TargetDeviceGuid = value; NotifyPropertyChanged("TargetDeviceGuid"); }
        }

        private DeviceBasic GetTargetDevice()
        {
            // This returns null when the Guid is empty, the project is not open or the device is
            // no longer in the list, and callers then fall back to the stored bytes. Every call
            // searches the open projects and then that project's devices again.
            if (_TargetDeviceGuid == Guid.Empty) return null;
            ProjectStruct project = CsConst.myProjectList.Where(p => p.ProjectGuid == _PorjectGuid).FirstOrDefault();
            if (project == null) return null;
            return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid).FirstOrDefault();
        }
        /// <summary>
        /// 关联了工程中的设备时返回该设备当前地址，设备改地址后目标随之改变
        /// </summary>
        [JsonIgnore]
        public byte SubnetID
        {
            get
            {
                DeviceBasic device = GetTargetDevice();
                // Example: if the stored subnet is 1 but the linked device has since moved to
                // subnet 2, this getter returns 2.
                return device != null ? device.SubnetID : _SubnetID;
            }
        }
        [JsonIgnore]
        public byte DeviceID
        {
            get
            {
                DeviceBasic device = GetTargetDevice();
                return device != null ? device.DeviceID : _DeviceID;
            }
        }

        /// <summary>
        /// 记录目标地址，并在所属工程中查找该地址的设备以关联其Guid；找不到时取消关联
        /// </summary>
        public void SetSubnetIDAndDeviceID(byte subnetID, byte deviceID, DeviceBasic owner)
        {
            // The bytes are kept even when no device matches, so the target can still address a
            // device that is not in the project.
            _SubnetID = subnetID;
            _DeviceID = deviceID;
            // The Guid is cleared first, so an earlier link never survives a change of address.
            _TargetDeviceGuid = Guid.Empty;
            ProjectStruct project = CsConst.myProjectList.Where(p => p.ProjectGuid == _PorjectGuid).FirstOrDefault();
            if (project != null)
            {
                DeviceBasic target = CommonFunction.GetDeviceBySubnetIDAndDeviceID(subnetID, deviceID, project, Guid.Empty);
                if (target != null) _TargetDeviceGuid = target.DeviceGuid;
            }
            NotifyPropertyChanged("SubnetID");
        }

        /// <summary>
        /// 由目标设备和功能生成目标类型及参数
        /// </summary>
        public void SetTargetInfo(DeviceBasic targetDevice, DeviceBasic owner, FunctionBasic function, CommonEnum.InvalidFunctionAndTargetAddDefine panelControl, TargetValueEnum value, bool isSetParam, int bytParam, bool isSave)
        {
            if (targetDevice != null)
            {
                // With no target device, the previous address and link are kept and only the type
                // and parameters change.
                _SubnetID = targetDevice.SubnetID;
                _DeviceID = targetDevice.DeviceID;
                _TargetDeviceGuid = targetDevice.DeviceGuid;
            }
            if (function != null) FunctionGuid = function.FunctionGuid;
            byte bytOn = (byte)(value == TargetValueEnum.ON ? 1 : 0);
            byte bytLoop = function == null ? (byte)0 : (byte)function.LoopID;
            // Param3 and Param4 are reset first, so values left by an earlier target type do not
            // linger. Only panel control sets Param3 again.
            Param3 = 0;
            Param4 = 0;
            // The checks run in order. A panel control value therefore wins over the function's
            // class, and any function that matches none of the listed classes, including null,
            // falls through to single channel control.
            if (panelControl != CommonEnum.InvalidFunctionAndTargetAddDefine.Invalid)
            {
                //面板控制：参数1为控制种类，参数2为值，参数3为回路
                Type = (byte)CommonEnum.TargetControlType.PanelControl;
                Param1 = (byte)panelControl;
                Param2 = isSetParam ? (byte)bytParam : bytOn;
                Param3 = bytLoop;
            }
            else if (function is LightSceneClass)
            {
                Type = (byte)CommonEnum.TargetControlType.Scene;
                Param1 = (function as LightSceneClass).ZoneID;
                // For scenes and sequences, the default Param2 is the loop ID, not the on/off
                // value.
                Param2 = isSetParam ? (byte)bytParam : bytLoop;
            }
            else if (function is LightSequenceClass)
            {
                Type = (byte)CommonEnum.TargetControlType.Sequence;
                Param1 = (function as LightSequenceClass).ZoneID;
                Param2 = isSetParam ? (byte)bytParam : bytLoop;
            }
            else if (function is CurtainChannelBasic)
            {
                //窗帘：1开 2关 0停
                Type = (byte)CommonEnum.TargetControlType.CurtainSwitch;
                Param1 = bytLoop;
                // ON gives 1 and OFF gives 2. The value 0 can only be set through isSetParam.
                Param2 = isSetParam ? (byte)bytParam : (byte)(value == TargetValueEnum.ON ? 1 : 2);
            }
            else if (function is UniversalFunction)
            {
                Type = (byte)CommonEnum.TargetControlType.UniversalSwitch;
                Param1 = bytLoop;
                // A universal switch uses 255 for on and 0 for off.
                Param2 = isSetParam ? (byte)bytParam : (byte)(value == TargetValueEnum.ON ? 255 : 0);
            }
            else
            {
                //单路调节：参数2为亮度百分比
                Type = (byte)CommonEnum.TargetControlType.SingleChannelControl;
                Param1 = bytLoop;
                // ON gives 100 and OFF gives 0. With isSetParam, a bytParam of 300 becomes 44,
                // because the byte cast keeps only the low eight bits.
                Param2 = isSetParam ? (byte)bytParam : (byte)(value == TargetValueEnum.ON ? 100 : 0);
            }
            // This line can set isSaveTargets but never clear it, so a save that was already
            // pending is kept.
            isSaveTargets = isSaveTargets || isSave;
            NotifyPropertyChanged("SubnetID");
        }

        /// <summary>
        /// 复制目标内容（不含编号）并标记为需保存
        /// </summary>
        public void CopyInfoFromOther(ControlTargets other)
        {
            if (other == null) return;
            // The private bytes are copied rather than the SubnetID getter, so the link Guid and
            // the fallback address travel together. ID, KeyID, FunctionID and the project Guid of
            // this target stay as they were.
            _SubnetID = other._SubnetID;
            _DeviceID = other._DeviceID;
            _TargetDeviceGuid = other._TargetDeviceGuid;
            FunctionGuid = other.FunctionGuid;
            Type = other.Type;
            Param1 = other.Param1;
            Param2 = other.Param2;
            Param3 = other.Param3;
            Param4 = other.Param4;
            isSaveTargets = true;
        }

        /// <summary>
        /// 粘贴：目标位置保留自己的编号和通道，内容取自复制源
        /// </summary>
        public static void SetPasteTargetToDevice(ControlTargets target, ControlTargets source)
        {
            if (target == null || source == null) return;
            target.CopyInfoFromOther(source);
            // The flag is combined with OR. A target already marked for type conversion stays
            // marked, and one pasted from a converted source becomes marked.
            target.isNeedChangeType = target.isNeedChangeType || source.isNeedChangeType;
        }

        /// <summary>
        /// 干接点/RCU设备的目标类型转为面板编号。代码中没有给出对照表，这里假定设备从1起依次编号（1对应面板0x55场景）；0和0xFF不变
        /// </summary>
        public static byte ChangeTypeAsPanelType(byte type)
        {
            // Writing the Scene value as S: type 1 becomes S and type 2 becomes S+1. Types that
            // are already S or higher, and 0 and 0xFF, come back unchanged, so converting a value
            // a second time does not shift it again.
            if (type == 0 || type == 0xFF || type >= (byte)CommonEnum.TargetControlType.Scene) return type;
            return (byte)(type + (byte)CommonEnum.TargetControlType.Scene - 1);
        }
        /// <summary>
        /// ChangeTypeAsPanelType的逆运算
        /// </summary>
        public static byte GetValueAfterChangeType(byte type)
        {
            // Example of the reverse: S returns 1 and S+1 returns 2. Values below S, including 0,
            // pass through unchanged, which matches the forward conversion.
            if (type == 0xFF || type < (byte)CommonEnum.TargetControlType.Scene) return type;
            return (byte)(type - (byte)CommonEnum.TargetControlType.Scene + 1);
        }
    }
}

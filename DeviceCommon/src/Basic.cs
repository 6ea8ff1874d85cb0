/*
 * Holds serializable data models for curtain channels of several kinds, along with a dimming-curve
 * holder and the FHFunctionBasic settings class. The value setters store what they are given
 * without range checks. They then raise a change notification through NotifyPropertyChanged, under
 * either the property's own name or a shared group key such as "BasicInfo", "ChuangMingInfo",
 * "FHConfig", "RunningTime" or "PMW". The isSave flags sit beside the settings, and only some of
 * them raise a notification. Each TestChannel toggles TestStatus, writes ON or OFF into the grid
 * cell, and queues a two-byte buffer for the device through HDLUDP.AddBufToSndList. The private
 * mask strings are marked JsonProperty, so every serialized object carries its own label.
 */
using CommonUserControl;
using DeviceCommon.Properties;
using Newtonsoft.Json;
using Shared;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using static DeviceCommon.CommonFunction;

namespace DeviceCommon
{
    /// <summary>
    /// Curtain module channel with forward and backward timing settings and a two-entry hotel host
    /// config list. Its test picks one of two command codes depending on the device type.
    /// </summary>
    [Serializable]
    public class CurtainChannel : CurtainChannelBasic
    {
        /// <summary>
        /// Only hooks the collection listener. Unlike the two-argument constructor, it leaves Type
        /// unset.
        /// </summary>
        public CurtainChannel() : base()
        {
            SetEvent();
        }

        /// <summary>
        /// Hooks the listener first, then sets Type to CurtainModule.
        /// </summary>
        public CurtainChannel(Guid guid, Guid project) : base(guid, project)
        {
            SetEvent();
            this.Type = CommonEnum.FunctionList.CurtainModule;
        }

        /// <summary>
        /// Backing fields for the settings below. Most setters notify under their own property
        /// name, but HotelCurtainType and QueryInterval notify under "Name".
        /// </summary>
        private string _BackwardName;

        private int _ForwardRunTime;

        private int _BackwardRunTime;

        private int _ForwardONDelay;

        private int _BackwardONDelay;

        private int _ForwardProtectDelay;

        private int _BackwardProtectDelay;

        private int _ForwardOFFDelay;

        private int _BackwardOFFDelay;

        private int _ONMomentaryTime;

        private int _OFFMomentaryTime;

        private byte _LockCurtain;

        private byte _HotelCurtainType;

        private byte _QueryInterval;

        /// <summary>
        /// ForwarkStatus and BackwarkStatus are marked JsonIgnore, so they are not written to JSON
        /// and come back as 0 after deserialization.
        /// </summary>
        [JsonIgnore]
        public byte ForwarkStatus { get; set; }

        [JsonIgnore]
        public byte BackwarkStatus { get; set; }

        /// <summary>
        /// Public field, so the default Newtonsoft settings serialize it.
        /// SysHotelHostTypeAndChannelConfig keeps it at two entries, and only in-place replacement
        /// such as config[0] = 5 raises a notification.
        /// </summary>
        public ObservableCollection<byte> HotelHostCurtainChannelConfig = new ObservableCollection<byte>();

        /// <summary>
        /// Written to JSON through JsonProperty even though it is private. The public getter below
        /// has no setter.
        /// </summary>
        [JsonProperty]
        private string _CurtainChannelJsonMask = "CurtainChannel";

        public string CurtainChannelJsonMask
        {
            get { return _CurtainChannelJsonMask; }
        }

        /// <summary>
        /// Both constructors call this. The collection already exists because field initializers
        /// run before the constructor body.
        /// </summary>
        private void SetEvent()
        {
            HotelHostCurtainChannelConfig.CollectionChanged += HotelHostCurtainChannelConfig_CollectionChanged;
        }

        /// <summary>
        /// Add, Remove and Reset are ignored here; only Replace raises a notification, which passes
        /// the whole collection as the value.
        /// </summary>
        private void HotelHostCurtainChannelConfig_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(HotelHostCurtainChannelConfig, nameof(HotelHostCurtainChannelConfig));
            }
        }

        /// <summary>
        /// Forces the list to exactly two entries. Example: an empty list becomes [0,0], [7]
        /// becomes [7,0], and [1,2,3,4] loses indexes 3 and 2 to leave [1,2]. None of these Add or
        /// RemoveAt calls raises a property notification.
        /// </summary>
        public void SysHotelHostTypeAndChannelConfig()
        {
            byte type = 2;

            for (int i = 0; i < type; i++)
            {
                // Adds a zero only while the list is too short for index i, so existing entries
                // are never overwritten.
                if (HotelHostCurtainChannelConfig.Count <= i)
                {
                    HotelHostCurtainChannelConfig.Add(0);
                }
            }

            if (HotelHostCurtainChannelConfig.Count > type)
            {
                // Walks down from the last index so each RemoveAt leaves the lower indexes
                // unchanged.
                for (int i = HotelHostCurtainChannelConfig.Count - 1; i >= type; i--)
                    HotelHostCurtainChannelConfig.RemoveAt(i);
            }
        }

        /// <summary>
        /// Passes the new name and the property's own name to NotifyPropertyChanged, and rejects no
        /// value, null included.
        /// </summary>
        public string BackwardName
        {
            get { return _BackwardName; }
            set
            {
                _BackwardName = value;
                NotifyPropertyChanged(_BackwardName, nameof(BackwardName));
            }
        }

        /// <summary>
        /// The isSave flags in this class are plain switches: setting one raises no notification
        /// and has no other effect here.
        /// </summary>
        private bool _isSaveBackwardName = false;

        public bool isSaveBackwardName
        {
            get { return _isSaveBackwardName; }
            set
            {
                _isSaveBackwardName = value;
            }
        }

        /// <summary>
        /// Run times and delays take any int, negatives included, with no clamping before the
        /// notification.
        /// </summary>
        public int ForwardRunTime
        {
            get { return _ForwardRunTime; }
            set
            {
                _ForwardRunTime = value;
                NotifyPropertyChanged(_ForwardRunTime, nameof(ForwardRunTime));
            }
        }

        private bool _isSaveForwardRunTime = false;

        public bool isSaveForwardRunTime
        {
            get { return _isSaveForwardRunTime; }
            set
            {
                _isSaveForwardRunTime = value;
            }
        }

        public int BackwardRunTime
        {
            get { return _BackwardRunTime; }
            set
            {
                _BackwardRunTime = value;
                NotifyPropertyChanged(_BackwardRunTime, nameof(BackwardRunTime));
            }
        }

        private bool _isSaveBackwardRunTime = false;

        public bool isSaveBackwardRunTime
        {
            get { return _isSaveBackwardRunTime; }
            set
            {
                _isSaveBackwardRunTime = value;
            }
        }

        public int ForwardOnDelay
        {
            get { return _ForwardONDelay; }
            set
            {
                _ForwardONDelay = value;
                NotifyPropertyChanged(_ForwardONDelay, nameof(ForwardOnDelay));
            }
        }

        private bool _isSaveForwardOnDelay = false;

        public bool isSaveForwardOnDelay
        {
            get { return _isSaveForwardOnDelay; }
            set
            {
                _isSaveForwardOnDelay = value;
            }
        }

        public int BackwardONDelay
        {
            get { return _BackwardONDelay; }
            set
            {
                _BackwardONDelay = value;
                NotifyPropertyChanged(_BackwardONDelay, nameof(BackwardONDelay));
            }
        }

        private bool _isSaveBackwardONDelay = false;

        public bool isSaveBackwardONDelay
        {
            get { return _isSaveBackwardONDelay; }
            set
            {
                _isSaveBackwardONDelay = value;
            }
        }

        /// <summary>
        /// ForwardProtectDelay and BackwardProtectDelay are the only timing values here without a
        /// matching isSave flag.
        /// </summary>
        public int ForwardProtectDelay
        {
            get { return _ForwardProtectDelay; }
            set
            {
                _ForwardProtectDelay = value;
                NotifyPropertyChanged(_ForwardProtectDelay, nameof(ForwardProtectDelay));
            }
        }

        public int BackwardProtectDelay
        {
            get { return _BackwardProtectDelay; }
            set
            {
                _BackwardProtectDelay = value;
                NotifyPropertyChanged(_BackwardProtectDelay, nameof(BackwardProtectDelay));
            }
        }

        public int ForwardOFFDelay
        {
            get { return _ForwardOFFDelay; }
            set
            {
                _ForwardOFFDelay = value;
                NotifyPropertyChanged(_ForwardOFFDelay, nameof(ForwardOFFDelay));
            }
        }

        private bool _isSaveForwardOFFDelay = false;

        public bool isSaveForwardOFFDelay
        {
            get { return _isSaveForwardOFFDelay; }
            set
            {
                _isSaveForwardOFFDelay = value;
            }
        }

        public int BackwardOFFDelay
        {
            get { return _BackwardOFFDelay; }
            set
            {
                _BackwardOFFDelay = value;
                NotifyPropertyChanged(_BackwardOFFDelay, nameof(BackwardOFFDelay));
            }
        }

        private bool _isSaveBackwardOFFDelay = false;

        public bool isSaveBackwardOFFDelay
        {
            get { return _isSaveBackwardOFFDelay; }
            set
            {
                _isSaveBackwardOFFDelay = value;
            }
        }

        public int ONMomentaryTime
        {
            get { return _ONMomentaryTime; }
            set
            {
                _ONMomentaryTime = value;
                NotifyPropertyChanged(_ONMomentaryTime, nameof(ONMomentaryTime));
            }
        }

        private bool _isSaveONMomentaryTime = false;

        public bool isSaveONMomentaryTime
        {
            get { return _isSaveONMomentaryTime; }
            set
            {
                _isSaveONMomentaryTime = value;
            }
        }

        public int OFFMomentaryTime
        {
            get { return _OFFMomentaryTime; }
            set
            {
                _OFFMomentaryTime = value;
                NotifyPropertyChanged(_OFFMomentaryTime, nameof(OFFMomentaryTime));
            }
        }

        private bool _isSaveOFFMomentaryTime = false;

        public bool isSaveOFFMomentaryTime
        {
            get { return _isSaveOFFMomentaryTime; }
            set
            {
                _isSaveOFFMomentaryTime = value;
            }
        }

        public byte LockCurtain
        {
            get { return _LockCurtain; }
            set
            {
                _LockCurtain = value;
                NotifyPropertyChanged(_LockCurtain, nameof(LockCurtain));
            }
        }

        /// <summary>
        /// Marked JsonProperty, so this private backing field is written to JSON. The other private
        /// isSave backing fields in this class are not.
        /// </summary>
        [JsonProperty]
        private bool _isSaveLockMode = false;

        public bool isSaveLockMode
        {
            get { return _isSaveLockMode; }
            set
            {
                _isSaveLockMode = value;
            }
        }

        /// <summary>
        /// HotelCurtainType and QueryInterval notify under the key "Name", so a listener that
        /// filters on their own names does not see these changes.
        /// </summary>
        public byte HotelCurtainType
        {
            get { return _HotelCurtainType; }
            set
            {
                _HotelCurtainType = value;
                NotifyPropertyChanged(_HotelCurtainType, "Name");
            }
        }

        public byte QueryInterval
        {
            get { return _QueryInterval; }
            set
            {
                _QueryInterval = value;
                NotifyPropertyChanged(_QueryInterval, "Name");
            }
        }

        /// <summary>
        /// Chooses the protocol by temp.DeviceType. For a device in WirelessMS04WithOneCurtain,
        /// TestStatus toggles 0x00/0xFF and the same byte is sent with command 0xE01C. For any
        /// other device, TestStatus toggles 0x00/0x01 while the byte sent is 0x01 for on and 0x02
        /// for off with 0xE3E0. Example: LoopID 3 on another device sends {3,0x01}, then {3,0x02}
        /// on the next call.
        /// </summary>
        public override void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            byte status = 0x00;

            if (DryContactDeviceType.WirelessMS04WithOneCurtain.Contains(temp.DeviceType))
            {
                // The cast to byte keeps only the low 8 bits of LoopID.
                byte[] dataBuf = new byte[2] { (byte)this.LoopID, 0x00 };

                // Only an exact 0x00 counts as off. Any other TestStatus, such as 0x01 left by the
                // other path, is taken as on, so the next call turns it off.
                if (TestStatus == 0x00)
                {
                    dataBuf[1] = 0xFF;
                    TestStatus = 0xFF;
                    cell.Value = Resources.ON;
                }
                else
                {
                    dataBuf[1] = 0x00;
                    TestStatus = 0x00;
                    cell.Value = Resources.OFF;
                }

                // The buffer goes by ref together with the device's subnet, device ID, IP and the
                // device object itself. All the boolean flags are passed as false.
                HDLUDP.AddBufToSndList(ref dataBuf, 0xE01C, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
            }
            else
            {
                if (TestStatus == 0x00)
                {
                    status = 0x01;
                    TestStatus = 0x01;
                    cell.Value = Resources.ON;
                }
                else
                {
                    // The off command byte is 0x02, but TestStatus returns to 0x00, so the next
                    // call sends on again.
                    status = 0x02;
                    TestStatus = 0x00;
                    cell.Value = Resources.OFF;
                }

                byte[] dataBuf = new byte[2] { (byte)this.LoopID, status };
                HDLUDP.AddBufToSndList(ref dataBuf, 0xE3E0, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
            }
        }
    }

    /// <summary>
    /// 窗帘路功能基类
    /// </summary>
    [Serializable]
    public class CurtainChannelBasic : FunctionBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CurtainChannelBasic() : base() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="project"></param>
        public CurtainChannelBasic(Guid guid, Guid project) : base(guid, project) { }

        /// <summary>
        /// Serialized label for this base level. Derived classes add their own masks beside it.
        /// </summary>
        [JsonProperty]
        private string _CurtainChannelBasicJsonMask = "CurtainChannelBasic";

        public string CurtainChannelBasicJsonMask
        {
            get { return _CurtainChannelBasicJsonMask; }
        }

        /// <summary>
        /// 设备路测试函数
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="cell"></param>
        public virtual void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // The default test toggles TestStatus 0x00/0x01 and sends [LoopID, level], with level
            // 100 for on and 0 for off, using command 0xE3E0. Example: LoopID 2 sends {2,100},
            // then {2,0}.
            byte status = 0x00;

            if (TestStatus == 0x00)
            {
                status = 100;
                TestStatus = 0x01;
                cell.Value = Resources.ON;
            }
            else
            {
                status = 0x00;
                TestStatus = 0x00;
                cell.Value = Resources.OFF;
            }

            byte[] dataBuf = new byte[2] { (byte)LoopID, status };

            HDLUDP.AddBufToSndList(ref dataBuf, 0xE3E0, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
        }
    }

    /// <summary>
    /// Roller curtain channel with a motor direction and a ChuangMingMotorInfo flag byte. Its test
    /// sends a fixed first byte of 17 instead of LoopID.
    /// </summary>
    [Serializable]
    public class RollerCurtain : CurtainChannelBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RollerCurtain() : base() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="project"></param>
        public RollerCurtain(Guid guid, Guid project) : base(guid, project)
        {
            // Type is set only here, so the parameterless constructor leaves it at whatever the
            // base sets.
            this.Type = CommonEnum.FunctionList.CurtainRoller;
        }

        [JsonProperty]
        private string _RollerCurtainJsonMask = "RollerCurtain";

        /// <summary>
        /// 序列化标识
        /// </summary>
        public string RollerCurtainJsonMask
        {
            get { return _RollerCurtainJsonMask; }
        }

        /// <summary>
        /// Starts at 0x00. The setter below notifies under the group key "BasicInfo" rather than
        /// its own name.
        /// </summary>
        private byte _MotorRotation = 0x00;

        /// <summary>
        /// 电机转动方向
        /// </summary>
        public byte MotorRotation
        {
            get
            {
                return _MotorRotation;
            }
            set
            {
                _MotorRotation = value;
                NotifyPropertyChanged(_MotorRotation, "BasicInfo");
            }
        }

        /// <summary>
        /// Flag byte read by the two bool properties below: ChuangMingMotorWard uses bit 1 and
        /// ChuangMingMotorDragEnable uses bit 0, through the CommonFunction bit helpers.
        /// </summary>
        private byte _ChuangMingMotorInfo;

        public byte ChuangMingMotorInfo
        {
            get
            {
                return _ChuangMingMotorInfo;
            }
            set
            {
                _ChuangMingMotorInfo = value;
                NotifyPropertyChanged(_ChuangMingMotorInfo, nameof(ChuangMingMotorInfo));
            }
        }

        /// <summary>
        /// Marked JsonIgnore because the bit is already stored in ChuangMingMotorInfo. Its setter
        /// writes through that property, so the change is announced under the name
        /// ChuangMingMotorInfo.
        /// </summary>
        [JsonIgnore]
        public bool ChuangMingMotorWard
        {
            get
            {
                // True only when GetBit returns exactly 1 for bit 1.
                return (CommonFunction.GetBit(this.ChuangMingMotorInfo, 1) == 1);
            }
            set
            {
                if (value)
                    this.ChuangMingMotorInfo = (byte)CommonFunction.SetBit(this.ChuangMingMotorInfo, 1);
                else
                    this.ChuangMingMotorInfo = (byte)CommonFunction.ClearBit(this.ChuangMingMotorInfo, 1);
            }
        }

        /// <summary>
        /// Same pattern on bit 0, and also excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public bool ChuangMingMotorDragEnable
        {
            get
            {
                return (CommonFunction.GetBit(this.ChuangMingMotorInfo, 0) == 1);
            }
            set
            {
                if (value)
                    this.ChuangMingMotorInfo = (byte)CommonFunction.SetBit(this.ChuangMingMotorInfo, 0);
                else
                    this.ChuangMingMotorInfo = (byte)CommonFunction.ClearBit(this.ChuangMingMotorInfo, 0);
            }
        }

        /// <summary>
        /// Speed and CurtainProress are public fields, so they are serialized by default but raise
        /// no notification when changed.
        /// </summary>
        public double Speed = 0;

        public byte CurtainProress = 0;

        /// <summary>
        /// Unlike the matching flags in TrietexCurtain, this setter calls NotifyPropertyChanged,
        /// and it passes an empty property name.
        /// </summary>
        private bool _isSaveBasicInfo = false;

        public bool isSaveBasicInfo
        {
            get { return _isSaveBasicInfo; }
            set
            {
                _isSaveBasicInfo = value;
                NotifyPropertyChanged(_isSaveBasicInfo, "");
            }
        }

        private bool _isSaveChuangMingInfo = false;

        public bool isSaveChuangMingInfo
        {
            get { return _isSaveChuangMingInfo; }
            set
            {
                _isSaveChuangMingInfo = value;
                NotifyPropertyChanged(_isSaveChuangMingInfo, "");
            }
        }

        /// <summary>
        /// 状态测试
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="cell"></param>
        public override void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // Same toggle as the base test, with levels 100 and 0, but byte 0 is fixed at 17
            // whatever LoopID is.
            byte status = 0x00;

            if (TestStatus == 0x00)
            {
                status = 100;
                TestStatus = 0x01;
                cell.Value = Resources.ON;
            }
            else
            {
                status = 0x00;
                TestStatus = 0x00;
                cell.Value = Resources.OFF;
            }

            byte[] dataBuf = new byte[] {
                17,
                status
            };

            HDLUDP.AddBufToSndList(ref dataBuf, 0xE3E0, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
        }
    }

    /// <summary>
    /// TRIETEX窗帘
    /// </summary>
    [Serializable]
    public class TrietexCurtain : CurtainChannelBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public TrietexCurtain() : base() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="project"></param>
        public TrietexCurtain(Guid guid, Guid project) : base(guid, project)
        {
            // Only the two-argument constructor sets Type to CurtainTrietex.
            this.Type = CommonEnum.FunctionList.CurtainTrietex;
        }

        [JsonProperty]
        private string _TrietexCurtainJsonMask = "TrietexCurtain";

        /// <summary>
        /// 序列化标识
        /// </summary>
        public string TrietexCurtainJsonMask
        {
            get { return _TrietexCurtainJsonMask; }
        }

        /// <summary>
        /// MotorRotation, AutoOffWhenPowerON, DragMode and the three drag lengths all notify under
        /// "BasicInfo", so one listener on that key sees a change to any of them.
        /// </summary>
        private byte _MotorRotation = 0x00;

        /// <summary>
        /// 电机转动方向
        /// </summary>
        public byte MotorRotation
        {
            get
            {
                return _MotorRotation;
            }
            set
            {
                _MotorRotation = value;
                NotifyPropertyChanged(_MotorRotation, "BasicInfo");
            }
        }

        private byte _AutoOffWhenPowerON;

        /// <summary>
        /// 上电自动关闭窗帘开关
        /// </summary>
        public byte AutoOffWhenPowerON
        {
            get
            {
                return _AutoOffWhenPowerON;
            }
            set
            {
                _AutoOffWhenPowerON = value;
                NotifyPropertyChanged(_AutoOffWhenPowerON, "BasicInfo");
            }
        }

        private byte _DragMode;

        /// <summary>
        /// 窗帘拖拽功能
        /// </summary>
        public byte DragMode
        {
            get
            {
                return _DragMode;
            }
            set
            {
                _DragMode = value;
                NotifyPropertyChanged(_DragMode, "BasicInfo");
            }
        }

        /// <summary>
        /// The three drag lengths start at 5 and accept any int without checks.
        /// </summary>
        private int _LongDragLength = 5;

        /// <summary>
        /// 窗帘长拖拽功能
        /// </summary>
        public int LongDragLength
        {
            get
            {
                return _LongDragLength;
            }
            set
            {
                _LongDragLength = value;
                NotifyPropertyChanged(_LongDragLength, "BasicInfo");
            }
        }

        private int _ShortDragLength = 5;

        /// <summary>
        /// 窗帘短拖拽功能
        /// </summary>
        public int ShortDragLength
        {
            get
            {
                return _ShortDragLength;
            }
            set
            {
                _ShortDragLength = value;
                NotifyPropertyChanged(_ShortDragLength, "BasicInfo");
            }
        }

        private int _SafeDragLength = 5;

        /// <summary>
        /// 窗帘安全拖拽功能
        /// </summary>
        public int SafeDragLength
        {
            get
            {
                return _SafeDragLength;
            }
            set
            {
                _SafeDragLength = value;
                NotifyPropertyChanged(_SafeDragLength, "BasicInfo");
            }
        }

        /// <summary>
        /// 窗帘轨道长度
        /// </summary>
        public int CurtainLength { get; set; }

        /// <summary>
        /// Unlike RollerCurtain, this class notifies under "ChuangMingInfo" and has no bit
        /// accessors for the byte.
        /// </summary>
        private byte _ChuangMingMotorInfo;

        public byte ChuangMingMotorInfo
        {
            get
            {
                return _ChuangMingMotorInfo;
            }
            set
            {
                _ChuangMingMotorInfo = value;
                NotifyPropertyChanged(_ChuangMingMotorInfo, "ChuangMingInfo");
            }
        }

        /// <summary>
        /// Speed and CurtainProress are plain public fields with no notification, as in
        /// RollerCurtain.
        /// </summary>
        public double Speed = 0;

        public byte CurtainProress = 0;

        /// <summary>
        /// Both isSave flags in this class only store the value and raise nothing.
        /// </summary>
        private bool _isSaveBasicInfo = false;

        public bool isSaveBasicInfo
        {
            get { return _isSaveBasicInfo; }
            set
            {
                _isSaveBasicInfo = value;
            }
        }

        private bool _isSaveChuangMingInfo = false;

        public bool isSaveChuangMingInfo
        {
            get { return _isSaveChuangMingInfo; }
            set
            {
                _isSaveChuangMingInfo = value;
            }
        }

        /// <summary>
        /// 状态测试
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="cell"></param>
        public override void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // Same behaviour as the RollerCurtain test: the first byte is fixed at 17, and the
            // level is 100 for on and 0 for off, sent with 0xE3E0.
            byte status = 0x00;

            if (TestStatus == 0x00)
            {
                status = 100;
                TestStatus = 0x01;
                cell.Value = Resources.ON;
            }
            else
            {
                status = 0x00;
                TestStatus = 0x00;
                cell.Value = Resources.OFF;
            }

            byte[] dataBuf = new byte[] {
                17,
                status
            };

            HDLUDP.AddBufToSndList(ref dataBuf, 0xE3E0, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
        }
    }

    /// <summary>
    /// 调光曲线设置类
    /// </summary>
    [Serializable]
    public class DimmingCurveSetting : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DimmingCurveSetting()
        {
            // Safe to subscribe here because the CurveData field initializer has already created
            // the collection.
            CurveData.CollectionChanged += CurveData_CollectionChanged;
        }

        /// <summary>
        /// Like the curtain config list, only in-place replacement of an entry is announced. Adding
        /// or removing curve points raises nothing.
        /// </summary>
        private void CurveData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(nameof(CurveData));
            }
        }

        /// <summary>
        /// 调光曲线ID
        /// </summary>
        public byte ID { get; set; }

        /// <summary>
        /// 调光曲线数据
        /// </summary>
        public ObservableCollection<byte> CurveData = new ObservableCollection<byte>();

        /// <summary>
        /// Setting this flag raises PropertyChanged with an empty property name.
        /// </summary>
        private bool _isSaveCurve = false;

        public bool isSaveCurve
        {
            get { return _isSaveCurve; }
            set
            {
                _isSaveCurve = value;
                NotifyPropertyChanged("");
            }
        }

        /// <summary>
        /// This class raises its own event rather than deriving from FunctionBasic, so listeners
        /// attach here directly.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends this object as the sender and does nothing when no handler is attached.
        /// </summary>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Setters in this class raise two notifications: first the group key "FHConfig", then a
    /// specific key. That key is the property's own name for WorkSpeed and WorkCycle, "RunningTime"
    /// for the four time parts and "PMW" for the PWM limits.
    /// </summary>
    [Serializable]
    public class FHFunctionBasic : FunctionBasic
    {
        /// <summary>
        /// Unlike the curtain types, neither constructor sets Type.
        /// </summary>
        public FHFunctionBasic(Guid guid, Guid project) : base(guid, project)
        {
        }

        public FHFunctionBasic() : base()
        {
        }

        /// <summary>
        /// Serialized label for this class, written through JsonProperty from the private field.
        /// </summary>
        [JsonProperty]
        private string _FHFunctionBasicJsonMask = "FHFunctionBasic";

        public string FHFunctionBasicJsonMask
        {
            get { return _FHFunctionBasicJsonMask; }
        }

        private byte _WorkSpeed = 0x00;

        public byte WorkSpeed
        {
            get
            {
                return _WorkSpeed;
            }
            set
            {
                _WorkSpeed = value;
                NotifyPropertyChanged(_WorkSpeed, "FHConfig");
                NotifyPropertyChanged(_WorkSpeed, nameof(WorkSpeed));
            }
        }

        private byte _WorkCycle = 0x00;

        public byte WorkCycle
        {
            get
            {
                return _WorkCycle;
            }
            set
            {
                _WorkCycle = value;
                NotifyPropertyChanged(_WorkCycle, "FHConfig");
                NotifyPropertyChanged(_WorkCycle, nameof(WorkCycle));
            }
        }

        /// <summary>
        /// Hours and minutes are stored as separate bytes, and any byte value is accepted. Nothing
        /// checks that hours are below 24, minutes below 60 or that the start comes before the end.
        /// </summary>
        private byte _StartTimeH = 0x00;

        public byte StartTimeH
        {
            get
            {
                return _StartTimeH;
            }
            set
            {
                _StartTimeH = value;
                NotifyPropertyChanged(_StartTimeH, "FHConfig");
                NotifyPropertyChanged(_StartTimeH, "RunningTime");
            }
        }

        private byte _StartTimeM = 0x00;

        public byte StartTimeM
        {
            get
            {
                return _StartTimeM;
            }
            set
            {
                _StartTimeM = value;
                NotifyPropertyChanged(_StartTimeM, "FHConfig");
                NotifyPropertyChanged(_StartTimeM, "RunningTime");
            }
        }

        private byte _EndTimeH = 0x00;

        public byte EndTimeH
        {
            get
            {
                return _EndTimeH;
            }
            set
            {
                _EndTimeH = value;
                NotifyPropertyChanged(_EndTimeH, "FHConfig");
                NotifyPropertyChanged(_EndTimeH, "RunningTime");
            }
        }

        private byte _EndTimeM = 0x00;

        public byte EndTimeM
        {
            get
            {
                return _EndTimeM;
            }
            set
            {
                _EndTimeM = value;
                NotifyPropertyChanged(_EndTimeM, "FHConfig");
                NotifyPropertyChanged(_EndTimeM, "RunningTime");
            }
        }

        /// <summary>
        /// MinPWM and MaxPWM are stored independently, so nothing keeps MinPWM at or below MaxPWM.
        /// </summary>
        private byte _MinPWM = 0x00;

        public byte MinPWM
        {
            get
            {
                return _MinPWM;
            }
            set
            {
                _MinPWM = value;
                NotifyPropertyChanged(_MinPWM, "FHConfig");
                // Listeners must use the exact string "PMW" to catch changes to either PWM limit.
                NotifyPropertyChanged(_MinPWM, "PMW");
            }
        }

        private byte _MaxPWM = 0x00;

        public byte MaxPWM
        {
            get
            {
                return _MaxPWM;
            }
            set
            {
                _MaxPWM = value;
                NotifyPropertyChanged(_MaxPWM, "FHConfig");
                NotifyPropertyChanged(_MaxPWM, "PMW");
            }
        }

        /// <summary>
        /// PIDEnable and TempAndModeSysEnable raise only the "FHConfig" group notification, with no
        /// key of their own.
        /// </summary>
        private byte _PIDEnable = 0x00;

        public byte PIDEnable
        {
            get
            {
                return _PIDEnable;
            }
            set
            {
                _PIDEnable = value;
                NotifyPropertyChanged(_PIDEnable, "FHConfig");
            }
        }

        private byte _TempAndModeSysEnable = 0x00;

        public byte TempAndModeSysEnable
        {
            get
            {
                return _TempAndModeSysEnable;
            }
            set
            {
                _TempAndModeSysEnable = value;
                NotifyPropertyChanged(_TempAndModeSysEnable, "FHConfig");
            }
        }
    }
}

/*
 * Holds one button's settings and moves them between this object and a device through
 * request/reply calls, which return false at the first request that gets no reply. Backed setters
 * raise change notifications. SetEvent, run by both constructors, wires KeyTargets and myClockInfo
 * so that edits inside them surface as changes of those members. GetTargetIDRange1,
 * GetTargetIDRange2 and GetMaxCount derive a start ID, an end ID and a target count from the
 * device type, Mode and a channel number, and the public ReadTargets builds its read ranges from
 * the same tables. That method clears KeyTargets and hands up to four ranges to the private
 * ReadTargets, which queries one target at a time and appends each reply. SaveTargets walks
 * KeyTargets and writes targets back, clearing isSaveTargets after each successful send.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// A button's mode, delays, flags and control targets, with the device reads and writes for its
    /// name, switch-off delay and targets. Property setters raise change notifications, and changes
    /// inside KeyTargets or myClockInfo are raised as changes of those members.
    /// </summary>
    [Serializable]
    public class ButtonBasic : FunctionBasic
    {
        /// <summary>
        /// Serialized as a private field and exposed read-only, so every JSON form of this class
        /// carries the "ButtonBasic" marker.
        /// </summary>
        [JsonProperty]
        string _ButtonBasicJsonMask = "ButtonBasic";

        /// <summary>
        /// IconID, PageID and RemoteAddress are plain auto-properties. Unlike the backed properties
        /// further down, assigning them raises no change notification.
        /// </summary>
        public byte IconID { get; set; }

        public byte PageID { get; set; }

        /// <summary>
        /// ReadRemark and SaveRemark append this value for the wireless gateway types, and
        /// SaveTargets puts it in the trailing byte for those types. The public ReadTargets has a
        /// parameter of the same name, so inside that method the parameter reaches the request, not
        /// this property.
        /// </summary>
        public byte RemoteAddress { get; set; }  //  0：index  1.....

        byte _LEDDispalyEnable;
        /// <summary>
        /// Like the other backed properties below, the setter stores the value and then calls
        /// NotifyPropertyChanged with it. It does not compare against the old value, so reassigning
        /// an unchanged value still goes through the notification call.
        /// </summary>
        public byte LEDDispalyEnable
        {
            get
            {
                return _LEDDispalyEnable;
            }
            set
            {
                _LEDDispalyEnable = value;
                NotifyPropertyChanged(_LEDDispalyEnable);
            }
        }

        /// <summary>
        /// Bit 4 of DimmingEnableAndDimmingMemoryEnable. It is not serialized on its own; it is
        /// stored through the packed byte.
        /// </summary>
        [JsonIgnore]
        public bool DimmingEnable
        {
            get
            {
                // Shift binds tighter than &, so this is (byte >> 4) & 1. For example, 0x10 shifts
                // to 0x01 and reads true, while 0x01 shifts to 0x00 and reads false.
                return (_DimmingEnableAndDimmingMemoryEnable >> 4 & 0X01) > 0;
            }
            set
            {
                // Setting ORs in 0x10. Clearing ANDs with 0x0F, which leaves only the low nibble,
                // so bits 5 to 7 are cleared as well.
                if (value) _DimmingEnableAndDimmingMemoryEnable |= 0X10;
                else _DimmingEnableAndDimmingMemoryEnable &= 0X0F;
                // The notification is raised under the packed byte's name with the packed value.
                // Anything watching by name therefore sees DimmingEnableAndDimmingMemoryEnable
                // change, not DimmingEnable.
                NotifyPropertyChanged(_DimmingEnableAndDimmingMemoryEnable, "DimmingEnableAndDimmingMemoryEnable");
            }
        }
        /// <summary>
        /// Bit 0 of the same packed byte. For example, 0x11 means dimming on and memory on, and
        /// 0x10 means dimming on and memory off.
        /// </summary>
        [JsonIgnore]
        public bool DimmingMemoryEnable
        {
            get
            {
                // For example, 0x10 & 0x01 is 0, so dimming on with memory off reads false here
                // while DimmingEnable reads true.
                return (_DimmingEnableAndDimmingMemoryEnable & 0X01) > 0;
            }
            set
            {
                // Clearing ANDs with 0xF0, which zeroes bits 1 to 3 as well as bit 0.
                if (value) _DimmingEnableAndDimmingMemoryEnable |= 0X01;
                else _DimmingEnableAndDimmingMemoryEnable &= 0XF0;
                NotifyPropertyChanged(_DimmingEnableAndDimmingMemoryEnable, "DimmingEnableAndDimmingMemoryEnable");
            }
        }

        /// <summary>
        /// This packed byte is what gets persisted. Both bool views above read and write it.
        /// </summary>
        [JsonProperty]
        private byte _DimmingEnableAndDimmingMemoryEnable;
        /// <summary>
        /// Assigning the whole byte replaces both bits in one step, and only this one name is
        /// notified. For example, 0x11 turns both bool views on at once.
        /// </summary>
        public byte DimmingEnableAndDimmingMemoryEnable
        {
            get
            {
                return _DimmingEnableAndDimmingMemoryEnable;
            }
            set
            {
                _DimmingEnableAndDimmingMemoryEnable = value;
                NotifyPropertyChanged(_DimmingEnableAndDimmingMemoryEnable);
            }
        }

        byte _Mode;
        /// <summary>
        /// Mode selects the branches in GetTargetIDRange1, GetTargetIDRange2, GetMaxCount and the
        /// public ReadTargets. Changing it does not touch KeyTargets, so targets read under one
        /// mode stay in the list until the next ReadTargets clears it.
        /// </summary>
        public byte Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                NotifyPropertyChanged(_Mode);
            }
        }

        byte _Mutex;
        public byte Mutex
        {
            get
            {
                return _Mutex;
            }
            set
            {
                _Mutex = value;
                NotifyPropertyChanged(_Mutex);
            }
        }

        byte _Link;
        public byte Link
        {
            get
            {
                return _Link;
            }
            set
            {
                _Link = value;
                NotifyPropertyChanged(_Link);
            }
        }

        int _Delay;
        public int Delay
        {
            get
            {
                return _Delay;
            }
            set
            {
                _Delay = value;
                NotifyPropertyChanged(_Delay);
            }
        }
        /// <summary>
        /// ReadMechanicsModeDelay fills this from two reply bytes and caps it at 25000, and
        /// SaveMechanicsModeDelay splits it into a high byte and a low byte. Saving needs a value
        /// in 0..65535, because outside that range Convert.ToByte throws OverflowException. Any
        /// negative value throws as well, through either its quotient or its remainder.
        /// </summary>
        int _OFFDelay;
        public int OFFDelay
        {
            get
            {
                return _OFFDelay;
            }
            set
            {
                _OFFDelay = value;
                NotifyPropertyChanged(_OFFDelay);
            }
        }

        public bool MechanicalSwitchOFFDelayMinuteUnit { get; set; }  //default false

        /// <summary>
        /// The isSave* flags mark values that still have to be written to the device. The save
        /// methods reset the flags they handle after a successful send.
        /// </summary>
        [JsonProperty]
        private bool _isSaveONIcon = false;
        /// <summary>
        /// 需要回写ONicon
        /// </summary> 
        public bool isSaveONIcon
        {
            get
            {
                return _isSaveONIcon;
            }
            set
            {
                _isSaveONIcon = value;
                NotifyPropertyChanged(_isSaveONIcon);
            }
        }
        [JsonProperty]
        bool _isSaveONDelay = false;
        public bool isSaveONDelay
        {
            get
            {
                return _isSaveONDelay;
            }
            set
            {
                _isSaveONDelay = value;
                NotifyPropertyChanged(_isSaveONDelay);
            }
        }
        [JsonProperty]
        bool _isSaveOFFDelay = false;
        /// <summary>
        /// ReadMechanicsModeDelay sets this when it had to cap the value it read and clears it
        /// otherwise. SaveMechanicsModeDelay clears it after a successful send.
        /// </summary>
        public bool isSaveOFFDelay
        {
            get
            {
                return _isSaveOFFDelay;
            }
            set
            {
                _isSaveOFFDelay = value;
                NotifyPropertyChanged(_isSaveOFFDelay);
            }
        }
        [JsonProperty]
        bool _isSaveOFFIcon = false;
        public bool isSaveOFFIcon
        {
            get
            {
                return _isSaveOFFIcon;
            }
            set
            {
                _isSaveOFFIcon = value;
                NotifyPropertyChanged(_isSaveOFFIcon);
            }
        }
        [JsonProperty]
        private bool _isSaveMetalPanleIconType = false;
        /// <summary>
        /// 需要保存金属面板指定通道的图标样式类型配置
        /// </summary>
        public bool isSaveMetalPanleIconType
        {
            get
            {
                return _isSaveMetalPanleIconType;
            }
            set
            {
                _isSaveMetalPanleIconType = value;
                NotifyPropertyChanged(_isSaveMetalPanleIconType);
            }
        }

        /// <summary>
        /// The handlers are attached in SetEvent. Only Add and Remove are handled, so Clear (a
        /// Reset action) raises no KeyTargets notification.
        /// </summary>
        public ObservableCollection<ControlTargets> KeyTargets = new ObservableCollection<ControlTargets>();

        /// <summary>
        /// SetEvent subscribes the instance created here. Because the field is public, a ClockInfo
        /// assigned to it later carries no handler from this class, and its edits do not surface as
        /// "myClockInfo" changes. The same holds for a new collection assigned to KeyTargets.
        /// </summary>
        public ClockInfo myClockInfo = new ClockInfo();

        /// <summary>
        /// Being [JsonIgnore], ButtonStatus is not carried in the JSON form, so it starts at 0 on
        /// every new or deserialized instance.
        /// </summary>
        [JsonIgnore]
        public byte ButtonStatus { get; set; }  // this is for internal function

        /// <summary>
        /// Both constructors must call SetEvent, or edits to targets and clock info will not mark
        /// the button as changed.
        /// </summary>
        public ButtonBasic()
        {
            // This constructor leaves Type as the base class sets it. Only the overload below
            // assigns FunctionList.Button.
            SetEvent();
        }

        /// <summary>
        /// Field initializers have already created KeyTargets and myClockInfo by the time this body
        /// runs. The base constructor takes both GUIDs, then Type is set, and SetEvent runs last so
        /// the handlers attach to those instances.
        /// </summary>
        public ButtonBasic(Guid guid, Guid project) : base(guid, project)
        {
            Type = CommonEnum.FunctionList.Button;
            SetEvent();
        }
        /// <summary>
        /// Being public and readable, this property is also serialized under Json.NET's default
        /// rules, so the marker can appear under both names. On reading, only the private field is
        /// set, because this property has no setter.
        /// </summary>
        public string ButtonBasicJsonMask
        {
            get { return _ButtonBasicJsonMask; }
        }

        private void SetEvent()
        {
            // SetEvent adds handlers without removing any. Calling it a second time on the same
            // instance would attach each handler twice and raise every change twice.
            myClockInfo.PropertyChanged += MyClockInfo_PropertyChanged; ;
            KeyTargets.CollectionChanged += KeyTargets_CollectionChanged;
        }

        /// <summary>
        /// Added targets are subscribed so that later edits to them also surface as a "KeyTargets"
        /// change. Removed targets are announced but not unsubscribed.
        /// </summary>
        private void KeyTargets_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Replace (assigning through the indexer), Move and Reset fall through both branches.
            // An item placed by index assignment is therefore neither subscribed nor announced.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is ControlTargets)
                        {
                            (item as ControlTargets).PropertyChanged += KeyTargets_PropertyChanged;
                            // One notification is raised per added item, with the added target as
                            // the value. A ReadTargets pass that adds 49 targets therefore raises
                            // 49 "KeyTargets" changes.
                            NotifyPropertyChanged(item, "KeyTargets");
                        }
                    }
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        if (item != null && item is ControlTargets)
                        {
                            NotifyPropertyChanged(item, "KeyTargets");
                        }
                    }
                }
            }
        }

        private void KeyTargets_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change on every subscribed target is forwarded under the single name
            // "KeyTargets" with the target as the value. The name of the field that changed inside
            // the target is not passed on.
            NotifyPropertyChanged(sender, "KeyTargets");
        }

        private void MyClockInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is the ClockInfo instance, forwarded as the value under "myClockInfo".
            NotifyPropertyChanged(sender, "myClockInfo");
        }

        /// <summary>
        /// 获取指定设备的回路设备可设置的目标ID的起始ID
        /// </summary>
        /// <param name="DeviceType">指定设备的设备类型</param>
        /// <param name="bytType">目标执行通道类型：byte类型</param>
        public byte GetTargetIDRange1(int DeviceType, int bytType = 0)
        {
            // Returns the first target ID for channel bytType, and GetTargetIDRange2 gives the
            // matching last ID. Types in no list keep 1. For example, a panel in mode 9 starts at
            // 1 for bytType 0 and at 50 for bytType 1, and in mode 18 bytType 2 starts at 49.
            byte bret = 1;
            // The device families are tested in an if/else chain. A type found in a panel list is
            // handled as a panel even if it is also in a dry contact, IOU, bus or hotel host list.
            if (NormalPanelDeviceTypeList.RENVETONormalPanelDeviceTypeList.Contains(DeviceType)
                || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType)
                || DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType)
             || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType)
                || DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) || HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
            {
                // The two-channel modes put channel 1 at IDs 50..98, after channel 0 at 1..49.
                // These ranges must agree with GetTargetIDRange2 and ReadTargets.
                if (Mode == 9 || Mode == 11 || Mode == 14 || Mode == 16 || Mode == 17 || Mode == 21)
                {
                    if (bytType == 1)
                        bret = 50;
                }
                else
                {
                    // Mode 10 starts at the same IDs as the group above. It differs only in
                    // GetTargetIDRange2, where channel 0 ends at 1 instead of 49.
                    if (Mode == 10)
                    {
                        if (bytType == 1)
                            bret = 50;
                    }
                    else if (Mode == 18 || Mode == 19)
                    {
                        // The four HVAC channels start at 1, 25, 49 and 73. A bytType above 3
                        // falls through and keeps the start of 1.
                        if (bytType == 1)
                            bret = 25;
                        else if (bytType == 2)
                            bret = 49;
                        else if (bytType == 3)
                            bret = 73;
                    }
                }
            }
            else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(DeviceType)
                || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                // E000 devices number their second channel with a fixed offset. For example, a dry
                // contact with bytType 1 starts at 101 and an IOU starts at 51.
                if (DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(DeviceType) || IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(DeviceType))
                {
                    byte _plus = 101;
                    if (IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(DeviceType))
                    {
                        _plus = 51;
                    }

                    // For the E000 types only channel 1 is shifted. Any other bytType starts at 1,
                    // not at 0 as on the other output-logic devices.
                    if (bytType == 1)
                    {
                        bret = (byte)_plus;
                    }
                }
                else
                {
                    // Devices that take the output-logic command address targets from 0.
                    // GetTargetIDRange2 subtracts 1 to match.
                    bret = 0;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                // The wireless gateway starts at 1 for every channel.
                bret = 1;
            }
            return bret;
        }
        /// <summary>
        /// 获取指定设备的回路设备可设置的目标ID的结束ID
        /// </summary>
        /// <param name="DeviceType">指定设备的设备类型</param>
        /// <param name="bytType">目标命令执行类型：byte类型</param>
        public byte GetTargetIDRange2(int DeviceType, int bytType = 0)
        {

            // Returns the last valid target ID. A combination that no branch matches keeps 99, for
            // example a panel in mode 9 with bytType 2. For output-logic devices the value is a
            // count until the end of the method, where the E000 offset or the 0-based shift is
            // applied.
            byte bret = 99;
            if (NormalPanelDeviceTypeList.RENVETONormalPanelDeviceTypeList.Contains(DeviceType)
                 || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType)
                || DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType)
                || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType)
                || DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) || HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
            {
                // Mode 0 and the simple modes have a single target.
                if (Mode == 0 || PanelBasic.SimpleModeList.Contains(Mode))
                {
                    bret = 1;
                }
                else if (Mode == 9 || Mode == 11 || Mode == 14 || Mode == 16 || Mode == 17 || Mode == 21)
                {
                    // Channel 0 covers 1..49 and channel 1 covers 50..98. These match the starts
                    // in GetTargetIDRange1 and the two ranges ReadTargets reads for these modes.
                    if (bytType == 0)
                        bret = 49;
                    else if (bytType == 1)
                        bret = 98;
                }
                else if (Mode == 10)
                {
                    // Mode 10 has a single target on channel 0 (1..1) and 49 targets on channel 1
                    // (50..98), which is also how ReadTargets reads it.
                    if (bytType == 0)
                        bret = 1;
                    else if (bytType == 1)
                        bret = 98;
                }
                else if (Mode == 18 || Mode == 19)
                {
                    // Each HVAC block holds 24 targets: 1..24, 25..48, 49..72 and 73..96. A
                    // bytType above 3 keeps 99.
                    if (bytType == 0)
                        bret = 24;
                    else if (bytType == 1)
                        bret = 48;
                    else if (bytType == 2)
                        bret = 72;
                    else if (bytType == 3)
                        bret = 96;
                }
            }
            else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(DeviceType)
                || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                // Set only for output-logic devices without the E000 command. It lowers the count
                // by one at the end because their IDs start at 0.
                bool bisMinus = false;
                // For modes 4 to 7, the ceiling depends on the hardware family: 20, 49, 40, 48,
                // 48/49 or 5, with 99 when no family matches.
                if (Mode == 4 || Mode == 5 || Mode == 6 || Mode == 7)
                {
                    // For modes 4 to 7, a type that matches none of the families below keeps 99.
                    // That gives a last ID of 98 after the shift, or 199 for an E000 dry contact
                    // on channel 1.
                    bret = 99;
                    if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                        bret = 20;
                    else if (DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(DeviceType))
                        bret = 49;
                    else if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(DeviceType))
                        bret = 40;
                    else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType))
                        bret = 48;
                    else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
                    {
                        if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(DeviceType))
                        {
                            bret = 48;
                        }
                        else bret = 49;
                    }
                    else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    {
                        bret = 5;
                    }
                }
                else if (Mode == 0 || Mode == 9 || Mode == 10 || Mode == 11 || Mode == 12)
                {
                    bret = 99;
                    if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(DeviceType) || DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                    {
                        bret = 20;
                    }
                    else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType))
                    {
                        bret = 48;
                    }
                    // This is a separate if, not part of the chain above. The MS38 dry type and
                    // the 49-target types therefore end at 49 even if an earlier branch set 20 or
                    // 48.
                    if (DryContactDeviceType.MS04DryContactMS38DryType.Contains(DeviceType) || DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(DeviceType))
                    {
                        bret = 49;
                    }
                    else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
                    {
                        if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(DeviceType))
                        {
                            bret = 48;
                        }
                        else bret = 49;
                    }
                    else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    {
                        bret = 5;
                    }
                }
                else
                {
                    // Other modes have one target. After the shift this gives 0..0 on output-logic
                    // devices, while an E000 dry contact on channel 1 ends at 1 + 100 = 101,
                    // against a start of 101.
                    bret = 1;
                }

                if (DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(DeviceType) || IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(DeviceType))
                {
                    byte _plus = 100;
                    if (IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(DeviceType))
                    {
                        _plus = 50;
                    }
                    // Example: a dry contact in mode 0 with 49 targets and bytType 1 ends at 49 +
                    // 100 = 149, matching a start of 101.
                    if (bytType == 1)
                    {
                        // The addition is done in byte arithmetic. The largest case, 99 + 100 =
                        // 199, stays in range. For example, an E000 IOU whose count came out as 48
                        // ends at 98 on channel 1, against a start of 51.
                        bret += (byte)_plus;
                    }
                }
                else
                {
                    bisMinus = true;
                }

                // Converts the 1-based count to a 0-based last ID. For example, an IOU in mode 4
                // with 48 targets ends at 47. When bret is 1 (a single-target mode), this gives 0.
                if (bisMinus)
                {
                    bret -= 1;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                // For the gateway, single-target modes end at 1 and every other mode ends at 8.
                if (Mode == 0 || PanelBasic.SimpleModeList.Contains(Mode))
                {
                    bret = 1;
                }
                else
                {
                    bret = 8;
                }
            }
            return bret;
        }
        /// <summary>
        /// 获取指定设备的回路下的目标总数（设备类型不同，总数不同）
        /// </summary>
        /// <param name="DeviceType">指定设备的设备类型</param>
        /// <param name="bytType">命令类型：bytType</param>
        public byte GetMaxCount(int DeviceType, int bytType = 0)
        {
            // Returns a count, not an ID, so it never applies the E000 offset or the 0-based
            // shift. For example, a non-E000 IOU in mode 4 gets 48 here, while GetTargetIDRange2
            // gives IDs 0..47, which are the same 48 targets. Types in no list keep 99.
            byte bret = 99;
            if (NormalPanelDeviceTypeList.RENVETONormalPanelDeviceTypeList.Contains(DeviceType)
                   || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType)
                || DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType)
                || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType)
                || DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) || HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
            {
                // Single-target modes on panels. Modes 4, 5, 7 and 13 allow up to 99.
                if (Mode == 1 || Mode == 2 || Mode == 3 || Mode == 6 || Mode == 15 || Mode == 8 || Mode == 20)
                {
                    bret = 1;
                }
                else if (Mode == 4 || Mode == 5 || Mode == 7 || Mode == 13)
                {
                    bret = 99;
                }
                else if (Mode == 9 || Mode == 11 || Mode == 14 || Mode == 16 || Mode == 17 || Mode == 21)
                {
                    bret = 49;
                }
                else if (Mode == 10)
                {
                    // Mode 10 has one target on channel 0 and 49 on channel 1. Any other bytType
                    // keeps 99.
                    if (bytType == 0)
                        bret = 1;
                    else if (bytType == 1)
                        bret = 49;
                }
                else if (Mode == 18 || Mode == 19)
                {
                    // Every HVAC block holds 24 targets, whatever bytType is asked for, and four
                    // blocks give 96.
                    bret = 24;
                }
            }
            else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(DeviceType) || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                // This table repeats the one in GetTargetIDRange2, before its offset and shift. A
                // new device family has to be added in both methods and in ReadTargets for the
                // three to stay consistent.
                if (Mode == 4 || Mode == 5 || Mode == 6 || Mode == 7)
                {
                    bret = 99;
                    if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                        bret = 20;
                    else if (DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(DeviceType))
                        bret = 49;
                    else if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(DeviceType))
                        bret = 40;
                    else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType))
                        bret = 48;
                    else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
                    {
                        if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(DeviceType))
                        {
                            bret = 48;
                        }
                        else bret = 49;
                    }
                    else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    {
                        bret = 5;
                    }
                }
                else if (Mode == 0 || Mode == 9 || Mode == 10 || Mode == 11 || Mode == 12)
                {
                    bret = 99;
                    if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(DeviceType) || DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                    {
                        bret = 20;
                    }
                    else if (DryContactDeviceType.MS04DryContactMS38DryType.Contains(DeviceType) || DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(DeviceType))
                    {
                        bret = 49;
                    }
                    else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType))
                    {
                        bret = 48;
                    }
                    else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType))
                    {
                        if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(DeviceType))
                        {
                            bret = 48;
                        }
                        else bret = 49;
                    }
                    else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    {
                        bret = 5;
                    }
                }
                else
                {
                    // On output-logic devices, modes outside the two groups above hold a single
                    // target.
                    bret = 1;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                // Gateway modes 4, 5 and 7 hold 8 targets. Modes 1 to 3 and any other mode hold
                // one.
                if (Mode == 1 || Mode == 2 || Mode == 3)
                {
                    bret = 1;
                }
                else if (Mode == 4 || Mode == 5 || Mode == 7)
                {
                    bret = 8;
                }
                else
                {
                    bret = 1;
                }
            }
            return bret;
        }
        #region 按照专属协议协定读写各种数据
        /// <summary>
        /// 读按键备注
        /// </summary>
        /// <param name="device"></param>
        public bool ReadRemark(DeviceBasic device)
        {
            // Reads the loop's name into Name. The request is the loop ID plus a trailer or the
            // remote address, depending on the device type. On success the 20 name bytes replace
            // Name and isSaveName is cleared. On failure it returns false and Name is unchanged.
            byte[] sndBuf = null;

            // Enviro panels append a three-byte trailer. Its middle and last bytes differ for
            // 60-button models. The same trailer shape is used in SaveRemark.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
            {
                sndBuf = new byte[4];
                // Every request variant begins with the loop ID cast to a byte.
                sndBuf[0] = (byte)LoopID;
                sndBuf[1] = 0x04;
                sndBuf[2] = 0x00;
                sndBuf[3] = 0x24;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(device.DeviceType))
                {
                    sndBuf[1] = 0x08;
                    sndBuf[3] = 0x3C;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(device.DeviceType))
            {
                // The gateway addresses a remote's button, so RemoteAddress follows the loop ID.
                sndBuf = new byte[2];
                sndBuf[0] = (byte)LoopID;
                sndBuf[1] = RemoteAddress;
            }
            else
            {
                sndBuf = new byte[] { (byte)LoopID };
            }

            // The buffer is passed by ref, and on success it holds the reply. That is why the next
            // lines read from offset 26 of a request that was only one to four bytes long.
            if (HDLUDP.AddBufToSndList(ref sndBuf, (int)HDLSSDPProtocal.UDPCmd.SetQueryProductRemark, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, (byte)LoopID))
            {
                byte[] remarkByte = new byte[20];
                // The name sits at reply bytes 26..45.
                Array.Copy(sndBuf, 26, remarkByte, 0, remarkByte.Length);
                this.Name = CommonFunction.Byte2String(remarkByte);
                isSaveName = false;
                // Each successful read here ends with TimeBetwnNext(10, ...), while the writes use
                // 20.
                CommonFunction.TimeBetwnNext(10, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 写按键备注
        /// </summary>
        /// <param name="device"></param>
        public bool SaveRemark(DeviceBasic device)
        {
            // Builds the loop ID, then a 20-byte name field, then any trailer. A longer name is
            // cut to 20 bytes. A shorter one leaves the rest of the field at 0, because new arrays
            // start zeroed; for example, a 5-byte name fills bytes 1..5 and leaves bytes 6..20 at
            // 0.
            byte[] sndBuf = null;
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
            {
                sndBuf = new byte[20 + 4];
                sndBuf[0] = (byte)LoopID;
                var b1 = CommonFunction.StringToByte(this.Name);
                if (b1.Length > 20)
                {
                    Array.Copy(b1, 0, sndBuf, 1, 20);
                }
                else
                {
                    Array.Copy(b1, 0, sndBuf, 1, b1.Length);
                }
                // The trailer starts at index 21, directly after the 20 name bytes.
                sndBuf[20 + 1] = 0x04;
                sndBuf[20 + 2] = 0x00;
                sndBuf[20 + 3] = 0x24;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(device.DeviceType))
                {
                    sndBuf[20 + 1] = 0x08;
                    sndBuf[20 + 2] = 0x00;
                    sndBuf[20 + 3] = 0x3C;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(device.DeviceType))
            {
                // The gateway layout is 22 bytes: the loop ID, the 20-byte name field, then
                // RemoteAddress at byte 21.
                sndBuf = new byte[20 + 2];
                sndBuf[0] = (byte)LoopID;
                var b1 = CommonFunction.StringToByte(this.Name);
                if (b1.Length > 20)
                {
                    Array.Copy(b1, 0, sndBuf, 1, 20);
                }
                else
                {
                    Array.Copy(b1, 0, sndBuf, 1, b1.Length);
                }
                sndBuf[21] = RemoteAddress;
            }
            else
            {
                // Other devices take just the loop ID and the 20-byte name field, 21 bytes in all.
                sndBuf = new byte[20 + 1];
                sndBuf[0] = (byte)LoopID;
                var b1 = CommonFunction.StringToByte(this.Name);
                if (b1.Length > 20)
                {
                    Array.Copy(b1, 0, sndBuf, 1, 20);
                }
                else
                {
                    Array.Copy(b1, 0, sndBuf, 1, b1.Length);
                }
            }

            // This write uses the literal code 0xE006, where ReadRemark uses
            // SetQueryProductRemark. It also passes true in the slot where the reads pass the
            // wireless-type test.
            if (HDLUDP.AddBufToSndList(ref sndBuf, 0xE006, device.SubnetID, device.DeviceID, false, true, true, true, device.DeviceIP, device))
            {
                CommonFunction.TimeBetwnNext(20, device);
                // isSaveName is cleared only after a successful send. On failure it keeps its
                // value and the method returns false.
                isSaveName = false;
            }
            else
            {
                return false;
            }
            sndBuf = null;
            return true;
        }
        /// <summary>
        /// 读机械按键延时
        /// </summary>
        /// <param name="device">指定的设备对象</param>
        public bool ReadMechanicsModeDelay(DeviceBasic device)
        {
            // The query carries no payload. The delay comes back big-endian at reply bytes 25 and
            // 26.
            byte[] sndBuf = null;

            if (HDLUDP.AddBufToSndList(ref sndBuf, (int)HDLSSDPProtocal.UDPCmd.SetQueryKeyDownDelay, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // For example, bytes 0x01 and 0xF4 give 1 * 256 + 244 = 500. This assignment
                // already raises OFFDelay's notification, so a value that gets capped below
                // notifies twice.
                OFFDelay = sndBuf[25] * 256 + sndBuf[26];
                // Values of 25000 and above are capped at 25000 and marked dirty, so the next save
                // writes the capped value back. For example, 0x7530 (30000) becomes 25000.
                if (OFFDelay >= 25000)
                {
                    OFFDelay = 25000;
                    isSaveOFFDelay = true;
                }
                else
                {
                    isSaveOFFDelay = false;
                }
                sndBuf = null;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 写机械按键延时
        /// </summary>
        /// <param name="device"></param>
        public bool SaveMechanicsModeDelay(DeviceBasic device)
        {
            // The delay goes out big-endian in two bytes. For example, 25000 is sent as 97 and
            // 168, since 97 * 256 + 168 = 25000.
            byte[] sndBuf = new byte[2] { Convert.ToByte(OFFDelay / 0x100), Convert.ToByte(OFFDelay % 0x100) };
            if (HDLUDP.AddBufToSndList(ref sndBuf, 0xDA47, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                isSaveOFFDelay = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 针对非双控缓变面板按键(不同面板机型存储的按键数不一样)，读指定设备所有按键的目标。
        /// </summary>
        /// <param name="device">指定设备对象，不能为null</param>
        /// <param name="RemoteAddress">遥控器地址(1~8,0表示不是读遥控器按键，是其它类型面板和回路模块的按键)</param>
        public bool ReadTargets(DeviceBasic device, byte RemoteAddress = 0)
        {
            // The channel sent with range 1. It stays 0 for panels, the gateway and output-logic
            // modes 0, 9, 10, 11 and 12. It becomes 1 below for output-logic modes 4 to 7 and the
            // single-target modes.
            byte bDryContactStatus = 0;
            // The project is found by device.ProjectGuid, and the device inside it by this
            // button's own DeviceGuid. If either is missing, nothing is read, KeyTargets is left
            // as it was, and the method still returns true.
            ProjectStruct myProject = CsConst.myProjectList.Where(p => p.ProjectGuid == device.ProjectGuid).FirstOrDefault();
            if (myProject != null)
            {
                // Ranges are chosen from device's type, but the private ReadTargets sends to
                // tempDevice. Requests therefore use the project copy's subnet ID, device ID and
                // IP, and the isReadTargetEnable flag changed here stays on that copy.
                DeviceBasic tempDevice = myProject.myDeviceList.Where(t => t.DeviceGuid == DeviceGuid).FirstOrDefault();
                if (tempDevice != null)
                {
                    // These wireless OLED types never use the per-target enable mask.
                    if (NormalPanelDeviceTypeList.minWirelessOLEDCheckTargetsDeviceType.Contains(device.DeviceType))
                    {
                        // This runs before the mask check below, so these types skip the mask
                        // request every time.
                        tempDevice.isReadTargetEnable = false;
                    }
                    // Extra request bytes after the loop ID and target ID: 1 for the gateway's
                    // remote address, and 3 for the Enviro trailer.
                    byte bExtraLen = 0;
                    // bExtraLen sizes the private ReadTargets request beyond the loop ID and
                    // target ID. Output-logic devices without the E000 command set it to 1 further
                    // down.
                    if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(device.DeviceType))
                    {
                        bExtraLen = 1;
                    }
                    else if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
                    {
                        bExtraLen = 3;
                    }

                    byte[] arayEnable = null;
                    #region  双控缓变客户端读取按键标题
                    // When supported, the device reports a bitmask of the targets that have
                    // titles. ReadTargets queries only the targets whose bits are set. If the read
                    // fails, masking is switched off for this device.
                    if (tempDevice.isReadTargetEnable)
                    {
                        byte[] sndBuf = null;
                        // The mask request has no payload. On failure the method does not return
                        // false; masking is switched off and every target in the ranges is
                        // queried.
                        if (!HDLUDP.AddBufToSndList(ref sndBuf, (int)HDLSSDPProtocal.UDPCmd.KeyNameReadCMD, device.SubnetID, device.DeviceID, false, false, true, true, device.DeviceIP, device))
                        {
                            tempDevice.isReadTargetEnable = false;
                        }
                        else
                        {
                            // Mask length is the reply's length byte minus 13. The mask starts at
                            // reply byte 27.
                            arayEnable = new byte[sndBuf[16] - 11 - 2];  // row len -11-2
                            Array.Copy(sndBuf, 27, arayEnable, 0, arayEnable.Length);
                        }
                    }
                    #endregion

                    // The old targets are discarded before reading. A failed read part-way through
                    // leaves only the targets read so far.
                    KeyTargets.Clear();

                    // Up to four ranges are read, each as From..To. A range whose To stays 0 reads
                    // nothing because From is above it. Range 3 (49..) and range 4 (73..) are used
                    // only by the HVAC modes.
                    byte bReadFromTarget1 = 1;
                    byte bReadToTarget1 = 0;

                    // Range 2 starts at 50 by default, the first ID of channel 1 on panels. The
                    // output-logic branch resets it to 1.
                    byte bReadFromTarget2 = 50;
                    byte bReadToTarget2 = 0;

                    byte bReadFromTarget3 = 49;
                    byte bReadToTarget3 = 0;

                    byte bReadFromTarget4 = 73;
                    byte bReadToTarget4 = 0;
                    // Panels are read by their own IDs. The ID alone picks the channel, and the
                    // request carries no channel byte.
                    if (NormalPanelDeviceTypeList.RENVETONormalPanelDeviceTypeList.Contains(device.DeviceType)
                        || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(device.DeviceType)
                    || DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(device.DeviceType)
                     || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType)
                    || DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(device.DeviceType) || HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(device.DeviceType)
                    )
                    {
                        if (Mode == 0
                            || Mode == 1 || Mode == 2 || Mode == 3 || Mode == 6 || Mode == 8 || Mode == 15
                            //AC
                            || Mode == 20
                            )
                        {
                            // Single-target modes read only target 1. Range 2 keeps a To of 0 and
                            // reads nothing.
                            bReadToTarget1 = 1;
                        }
                        else if (Mode == 4 || Mode == 5 || Mode == 7
                            //continuous adjust
                            || Mode == 13
                            )
                        {
                            // These modes read one range of up to 99 targets on channel 0.
                            bReadToTarget1 = 99;
                        }
                        else if (Mode == 9
                            //back light brigtness switch
                            || Mode == 11
                            //volume tv
                            || Mode == 14
                            //channel tv
                            || Mode == 16
                            //temp adjust
                            || Mode == 17
                            //dim audio curtain heating shade relay blind
                            || Mode == 21
                            )
                        {
                            // Two ranges are read, 1..49 and 50..98. These are the spans
                            // GetTargetIDRange1 and GetTargetIDRange2 give for bytType 0 and 1.
                            bReadToTarget1 = 49;
                            bReadToTarget2 = 98;
                        }
                        else if (Mode == 10)
                        {
                            //Rgb
                            bReadToTarget1 = 1;
                            // Mode 10 reads target 1, then 50..98.
                            bReadToTarget2 = 98;
                        }
                        else if (Mode == 18 || Mode == 19)
                        {
                            //hvac 
                            bReadToTarget1 = 24;
                            // HVAC uses four 24-target blocks: 1-24, 25-48, 49-72 and 73-96.
                            bReadFromTarget2 = 25;
                            bReadToTarget2 = 48;
                            bReadToTarget3 = 72;
                            bReadToTarget4 = 96;
                        }
                    }
                    else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(device.DeviceType)
                       || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(device.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(device.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(device.DeviceType))
                    {
                        // Output-logic devices read channel 0 and channel 1 over the same IDs.
                        // bDryContactStatus picks the channel sent in the first range's request.
                        bReadFromTarget2 = 1;
                        // Set for output-logic devices without the E000 command. It triggers the
                        // 0-based shift after the family checks.
                        bool bisMinus = false;
                        if (Mode == 4 || Mode == 5 || Mode == 6 || Mode == 7)
                        {
                            // Modes 4 to 7 and the single-target modes read only channel 1. Modes
                            // 0, 9, 10, 11 and 12 read channels 0 and 1.
                            bDryContactStatus = 1;
                            bReadToTarget1 = 99;
                            if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(device.DeviceType))
                                bReadToTarget1 = 20;
                            else if (DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(device.DeviceType))
                                bReadToTarget1 = 49;
                            else if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(device.DeviceType))
                                bReadToTarget1 = 40;
                            else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(device.DeviceType))
                                bReadToTarget1 = 48;
                            else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(device.DeviceType))
                            {
                                if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(device.DeviceType))
                                {
                                    bReadToTarget1 = 48;
                                }
                                else bReadToTarget1 = 49;
                            }
                            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(device.DeviceType))
                            {
                                bReadToTarget1 = 5;
                            }
                        }
                        else if (Mode == 0 || Mode == 9 || Mode == 10 || Mode == 11 || Mode == 12)
                        {
                            // Both channels read the same span. For example, a 48-target IOU reads
                            // 1..48 on channel 0 and 1..48 on channel 1 before any shift.
                            bReadToTarget1 = 99;
                            bReadToTarget2 = 99;
                            if (DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList.Contains(device.DeviceType) || DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(device.DeviceType))
                            {
                                bReadToTarget1 = 20;
                                bReadToTarget2 = 20;
                            }
                            else if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(device.DeviceType))
                            {
                                bReadToTarget1 = 48;
                                bReadToTarget2 = 48;
                            }
                            else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(device.DeviceType))
                            {
                                if (BusRCUDeviceTypeList.HDLRCUMechineMaxTargetCountIs48.Contains(device.DeviceType))
                                {
                                    bReadToTarget1 = 48;
                                    bReadToTarget2 = 48;
                                }
                                else
                                {
                                    bReadToTarget1 = 49;
                                    bReadToTarget2 = 49;
                                }
                            }
                            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(device.DeviceType))
                            {
                                bReadToTarget1 = 5;
                                bReadToTarget2 = 5;
                            }
                            //MS38dry
                            else if (DryContactDeviceType.MS04DryContactMS38DryType.Contains(device.DeviceType) || DryContactDeviceType.MS04DryContactWithMax49TargetsCountDeviceType.Contains(device.DeviceType))
                            {
                                bReadToTarget1 = 49;
                                bReadToTarget2 = 49;
                            }
                        }
                        else
                        {
                            // Other modes read a single target, on channel 1 only.
                            bDryContactStatus = 1;
                            bReadToTarget1 = 1;
                        }
                        if (DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(device.DeviceType) || IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(device.DeviceType))//
                        {
                            // E000 devices shift channel 1 by 100, or 50 for IOUs, to match
                            // GetTargetIDRange1/2. For example, 1..49 becomes 101..149.
                            byte _plus = 100;
                            if (IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(device.DeviceType))
                            {
                                _plus = 50;
                            }
                            // Only range 2 is shifted, and only when it has a span. A To of 0
                            // keeps it empty.
                            if (bReadToTarget2 > 0)
                            {
                                bReadFromTarget2 += (byte)_plus;
                                bReadToTarget2 += (byte)_plus;
                            }
                        }
                        else
                        {
                            // Other output-logic devices are 0-based. For example, 1..48 becomes
                            // 0..47. These requests carry one extra byte.
                            bExtraLen = 1;
                            // The extra byte makes the request 3 bytes long, which gives the
                            // target ID its place at index 2.
                            bisMinus = true;
                        }
                        if (bisMinus)
                        {
                            // The guard leaves empty ranges alone. Without it, a To of 0 would
                            // wrap to 255 in byte arithmetic and the range would become 0..255.
                            // For example, a non-E000 IOU in mode 0 reads 0..47 on channel 0 and
                            // 0..47 on channel 1.
                            if (bReadToTarget1 > 0)
                            {
                                bReadFromTarget1 -= 1;
                                bReadToTarget1 -= 1;
                            }
                            if (bReadToTarget2 > 0)
                            {
                                bReadFromTarget2 -= 1;
                                bReadToTarget2 -= 1;
                            }
                        }
                    }
                    else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(device.DeviceType))
                    {
                        // The gateway reads 8 targets in modes 4, 5 and 7, and only target 1
                        // otherwise.
                        if (Mode == 4 || Mode == 5 || Mode == 7)
                        {
                            bReadToTarget1 = 8;
                        }
                        else
                        {
                            bReadToTarget1 = 1;
                        }
                    }
                    // The range 2 request always asks for channel 1. Ranges 3 and 4 ask for
                    // channel 0.
                    if (!ReadTargets(myProject, tempDevice, arayEnable, bReadFromTarget1, bReadToTarget1, bExtraLen, RemoteAddress, bDryContactStatus))
                        return false;
                    // Ranges run in order, and the first one that fails ends the method with
                    // false. Targets already added stay in KeyTargets.
                    if (!ReadTargets(myProject, tempDevice, arayEnable, bReadFromTarget2, bReadToTarget2, bExtraLen, RemoteAddress, 1))
                        return false;
                    // Only the HVAC modes on panels give ranges 3 and 4 a span. Everywhere else
                    // their To stays 0 and these calls send nothing.
                    if (!ReadTargets(myProject, tempDevice, arayEnable, bReadFromTarget3, bReadToTarget3, bExtraLen, RemoteAddress, 0))
                        return false;
                    if (!ReadTargets(myProject, tempDevice, arayEnable, bReadFromTarget4, bReadToTarget4, bExtraLen, RemoteAddress, 0))
                        return false;
                }
            }

            // Also reached when the project lookup or the device lookup finds nothing.
            return true;
        }

        /// <summary>
        /// Reads doorbell sound-and-light targets bStartCmd..bToCmd into KeyTargets, without
        /// clearing it first. It stops after three consecutive empty (0xFF) targets and returns
        /// false when a request gets no reply.
        /// </summary>
        public bool ReadRCUDoorbellTargets(DeviceBasic temp, byte bStartCmd, byte bToCmd)
        {
            // Counts consecutive 0xFF types. For example, the types 0xFF, 0x05, 0xFF, 0xFF, 0xFF
            // give counts 1, 0, 1, 2, 3, so the loop stops after the fifth target with all five
            // already added.
            int tmpUnknownCunt = 0;
            for (byte i = bStartCmd; i <= bToCmd; i++)
            {
                byte[] sndBuf = new byte[2];
                sndBuf[0] = (byte)LoopID;
                // The request is the loop ID and the target index, with no trailer.
                sndBuf[1] = i;
                int cmdIndex = (int)HDLSSDPProtocal.UDPCmd.ModuleSoundAndLightWhenDoorbellCallCountMinRange;
                // On success the buffer holds the reply. The target fields start at byte 27, the
                // same layout the panel branch of the private ReadTargets uses.
                if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, temp.SubnetID, temp.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(temp.DeviceType), temp.DeviceIP, temp, true, sndBuf[0], i))
                {
                    ControlTargets myKeyTarget = new ControlTargets(temp.ProjectGuid, FunctionGuid);
                    myKeyTarget.ID = i;
                    myKeyTarget.Type = sndBuf[27];
                    myKeyTarget.SetSubnetIDAndDeviceID(sndBuf[28], sndBuf[29], temp);
                    myKeyTarget.Param1 = sndBuf[30];
                    myKeyTarget.Param2 = sndBuf[31];
                    myKeyTarget.Param3 = sndBuf[32];
                    myKeyTarget.Param4 = sndBuf[33];
                    // The target is added before the empty check, so trailing 0xFF targets stay in
                    // the list. Each Add also subscribes the target through
                    // KeyTargets_CollectionChanged.
                    this.KeyTargets.Add(myKeyTarget);
                    if (myKeyTarget.Type == 0xFF)
                        tmpUnknownCunt++;
                    else
                        tmpUnknownCunt = 0;
                    if (tmpUnknownCunt >= 3)
                        break;
                    // The pause is skipped on the last target, because the break comes first.
                    CommonFunction.TimeBetwnNext(10, temp);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes doorbell targets. PageIndex 0 writes every target that is set. Other pages write
        /// only targets with isSaveTargets set. It stops at the first failed send.
        /// </summary>
        public bool SaveRCUDoorbellTargets(DeviceBasic temp, DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // Walks the list by index. Nothing is removed during the walk, so the count stays
            // fixed.
            byte j = 0;
            while (j < KeyTargets.Count)
            {
                ControlTargets myKeyTarget = KeyTargets[j];
                // A full upload visits every target, and other pages visit only those marked
                // dirty.
                if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || myKeyTarget.isSaveTargets)
                {
                    // On a full upload, targets of type 0x00 or 0xFF are not sent; they only have
                    // their dirty flag cleared.
                    if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo && (myKeyTarget.Type == 0x00 || myKeyTarget.Type == 0xFF))
                    {
                        myKeyTarget.isSaveTargets = false;    // when read from device  and first use
                    }
                    else
                    {
                        // The 9-byte layout is the loop ID, target ID, type, subnet ID and device
                        // ID, then Param1 to Param4. For example, target 3 of loop 1 starts with
                        // 0x01, 0x03.
                        byte[] sndBuf = new byte[9];
                        sndBuf[0] = (byte)LoopID;
                        sndBuf[1] = (byte)myKeyTarget.ID;
                        sndBuf[2] = myKeyTarget.Type;
                        sndBuf[3] = myKeyTarget.SubnetID;
                        sndBuf[4] = myKeyTarget.DeviceID;
                        sndBuf[5] = myKeyTarget.Param1;
                        sndBuf[6] = myKeyTarget.Param2;
                        sndBuf[7] = myKeyTarget.Param3;
                        sndBuf[8] = myKeyTarget.Param4;
                        int cmdIndex = (int)HDLSSDPProtocal.UDPCmd.ModuleDryContactSetMode;
                        if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, temp.SubnetID, temp.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(temp.DeviceType), temp.DeviceIP, temp, true, sndBuf[0], sndBuf[1]))
                        {
                            // The flag is cleared only after a reply, so a target that fails stays
                            // marked for the next save.
                            myKeyTarget.isSaveTargets = false;
                            CommonFunction.TimeBetwnNext(20, temp);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                j += 1;
            }

            return true;
        }

        /// <summary>
        /// Queries targets bStartCmd..bToCmd and appends them to KeyTargets. It returns false on
        /// the first request without a reply.
        /// </summary>
        private bool ReadTargets(ProjectStruct ProjectStructTmp, DeviceBasic temp, byte[] arayEnable, byte bStartCmd, byte bToCmd, byte ExtraLength, byte RemoteAddress, byte DryContactStatus = 0)
        {
            // The empty-target count starts fresh for each range. Targets skipped by the mask
            // neither raise it nor reset it.
            int tmpUnknownCunt = 0;
            // A range whose From is above its To, such as 50..0, runs no iterations.
            for (byte i = bStartCmd; i <= bToCmd; i++)
            {
                // With masking on, target i is read only if bit (i-1)%8 of mask byte (i-1)/8 is
                // set. For example, target 10 uses bit 1 of byte 1. An unset bit skips the target
                // and adds nothing to KeyTargets.
                if (!temp.isReadTargetEnable || temp.isReadTargetEnable && CommonFunction.GetBit(arayEnable[(i - 1) / 8], (i - 1) % 8) == 1)
                {
                    // The request is the loop ID, the target ID, then ExtraLength bytes.
                    byte[] sndBuf = new byte[2 + ExtraLength];
                    sndBuf[0] = (byte)LoopID;
                    sndBuf[1] = i;
                    if (ExtraLength != 0)
                    {
                        if (ExtraLength == 3)
                        {
                            // These are the same trailer bytes SaveTargets writes: 0x04, 0x00,
                            // 0x24, or 0x05, 0x00, 0x3C for the 60-button list.
                            sndBuf[2] = 0x04;
                            sndBuf[3] = 0x00;
                            sndBuf[4] = 0x24;
                            if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(temp.DeviceType))
                            {
                                sndBuf[2] = 0x05;
                                sndBuf[4] = 0x3C;
                            }
                        }
                        else if (ExtraLength == 1)
                        {
                            // This is the method's RemoteAddress parameter, which the public
                            // ReadTargets passes through from its own parameter.
                            sndBuf[2] = RemoteAddress;
                        }
                    }
                    int cmdIndex = (int)HDLSSDPProtocal.UDPCmd.SetQueryButtonLogic;
                    bool bIOUType = false;
                    
                    // Output-logic devices without the E000 command use a different request: a
                    // 0-based loop, then the channel, then the target ID. Their replies put the
                    // target fields two bytes later.
                    if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(temp.DeviceType) && !DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(temp.DeviceType) || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(temp.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(temp.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(temp.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(temp.DeviceType))
                    {
                        // The loop goes out 0-based; for example, loop 1 is sent as 0.
                        sndBuf[0] = (byte)(this.LoopID-1);
                        bIOUType = true;
                        cmdIndex = (int)HDLSSDPProtocal.UDPCmd.QueryOutputButtonLogic;
                        if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(temp.DeviceType))
                        {
                            // The IO module types use their own query code, and their replies are
                            // read at the same offsets.
                            cmdIndex = (int)HDLSSDPProtocal.UDPCmd.QueryOutputButton20Logic;
                        }
                        // Overwrites the bytes written above: index 1 becomes the channel and
                        // index 2 the target ID. This is why the public method passes an
                        // ExtraLength of 1 for these devices.
                        sndBuf[1] = DryContactStatus;
                        sndBuf[2] = i;
                        // The loop, channel and ID are passed again after the buffer, in the order
                        // they were written.
                        if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, temp.SubnetID, temp.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(temp.DeviceType), temp.DeviceIP, temp, true, sndBuf[0], DryContactStatus, i))
                        {
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Panel, gateway and E000 requests pass only the loop ID and target ID
                        // here, so DryContactStatus is not written into this request.
                        if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, temp.SubnetID, temp.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(temp.DeviceType), temp.DeviceIP, temp, true, sndBuf[0], i))
                        {
                        }
                        else
                        {
                            return false;
                        }
                    }
                    CommonFunction.TimeBetwnNext(10, temp);//如果不停歇一下，可能影响按键标题的准确性
                    ControlTargets myKeyTarget = new ControlTargets(temp.ProjectGuid, FunctionGuid);
                    // The channel is kept in FunctionID so that SaveTargets can write the target
                    // back to the same channel.
                    if (bIOUType)
                        myKeyTarget.FunctionID = DryContactStatus;
                    // ID keeps the device's own numbering: 0-based on output-logic devices and
                    // shifted, for example to 101, on E000 devices. SaveTargets sends it
                    // unchanged, so it must not be renumbered in between.
                    myKeyTarget.ID = i;
                    if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(temp.DeviceType) && !DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(temp.DeviceType) || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(temp.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(temp.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(temp.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(temp.DeviceType))
                    {
                        // In this layout the target fields sit two bytes later, at 29..35 instead
                        // of 27..33.
                        myKeyTarget.Type = sndBuf[29];
                        if (DryContactDeviceType.MS04NormalDeviceTypeList.Contains(temp.DeviceType) || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(temp.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(temp.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(temp.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(temp.DeviceType))
                        {
                            // The device type code is converted to the panel form here.
                            // SaveTargets converts it back through GetValueAfterChangeType.
                            myKeyTarget.isNeedChangeType = true;
                            myKeyTarget.Type = ControlTargets.ChangeTypeAsPanelType(myKeyTarget.Type);
                        }
                        // The subnet ID and device ID are applied through SetSubnetIDAndDeviceID,
                        // with the source device passed along.
                        myKeyTarget.SetSubnetIDAndDeviceID(sndBuf[30], sndBuf[31], temp);
                        myKeyTarget.Param1 = sndBuf[32];
                        myKeyTarget.Param2 = sndBuf[33];
                        myKeyTarget.Param3 = sndBuf[34];
                        myKeyTarget.Param4 = sndBuf[35];
                    }
                    else
                    {
                        myKeyTarget.Type = sndBuf[27];
                        myKeyTarget.SetSubnetIDAndDeviceID(sndBuf[28], sndBuf[29], temp);
                        myKeyTarget.Param1 = sndBuf[30];
                        myKeyTarget.Param2 = sndBuf[31];
                        myKeyTarget.Param3 = sndBuf[32];
                        myKeyTarget.Param4 = sndBuf[33];
                    }
                    // Each Add subscribes the target and raises a "KeyTargets" change through
                    // KeyTargets_CollectionChanged.
                    this.KeyTargets.Add(myKeyTarget);
                    // Three empty (0xFF) targets in a row end the range early. Any other type
                    // resets the count.
                    if (myKeyTarget.Type == 0xFF)
                        tmpUnknownCunt++;
                    else
                        tmpUnknownCunt = 0;
                    // The loop breaks only after the third 0xFF target has been added and its
                    // pause has already run.
                    if (tmpUnknownCunt >= 3)
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes targets to the device. Page 0 writes every target that is set; other pages write
        /// only the dirty ones. Targets of type 0x00 or 0xFF on page 0 are skipped. It stops at the
        /// first failed send.
        /// </summary>
        public bool SaveTargets(DeviceBasic device, DeviceBasic.DeviceReadPageDefine UploadPageIndex)
        {
            // The trailer is sized as in the public ReadTargets: 1 byte for the gateway, 3 for the
            // Enviro types, 0 otherwise.
            byte bExtraLen = 0;
            if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(device.DeviceType))
                bExtraLen = 1;
            else if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
                bExtraLen = 3;
            // The field starts non-null but is public, so it may have been replaced. If it is null
            // there is nothing to write, and the method returns true.
            if (KeyTargets != null)
            {
                foreach (var myKeyTarget in KeyTargets)
                {
                    // A page value of 0 writes every target. Other pages write only targets with
                    // isSaveTargets set.
                    if ((int)UploadPageIndex == 0 || myKeyTarget.isSaveTargets)
                    {
                        if ((int)UploadPageIndex == 0 && (myKeyTarget.Type == 0x00 || myKeyTarget.Type == 0xFF))
                        {
                            myKeyTarget.isSaveTargets = false;    // when read from device  and first use
                        }
                        else
                        {
                            // The layout matches the doorbell write: loop ID, target ID, type,
                            // subnet ID, device ID, Param1 to Param4, then any trailer.
                            byte[] sndBuf = new byte[9 + bExtraLen];
                            sndBuf[0] = (byte)LoopID;
                            sndBuf[1] = (byte)myKeyTarget.ID;
                            sndBuf[2] = myKeyTarget.Type;
                            sndBuf[3] = myKeyTarget.SubnetID;
                            sndBuf[4] = myKeyTarget.DeviceID;
                            sndBuf[5] = myKeyTarget.Param1;
                            sndBuf[6] = myKeyTarget.Param2;
                            sndBuf[7] = myKeyTarget.Param3;
                            sndBuf[8] = myKeyTarget.Param4;
                            if (bExtraLen > 0)
                            {
                                if (bExtraLen == 3)
                                {
                                    sndBuf[9] = 0x04;
                                    sndBuf[10] = 0x00;
                                    sndBuf[11] = 0x24;
                                    if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(device.DeviceType))
                                    {
                                        sndBuf[9] = 0x05;
                                        sndBuf[11] = 0x3C;
                                    }
                                }
                                else if (bExtraLen == 1)
                                {
                                    // Here RemoteAddress is this button's property, since
                                    // SaveTargets has no parameter of that name.
                                    sndBuf[9] = RemoteAddress;
                                }
                            }
                            // The general set command. Output-logic devices replace it, and the
                            // buffer, below.
                            int cmdIndex = 0xE002;
                            // This is the same device test as in the private ReadTargets, so a
                            // target read through the output-logic query goes back through the
                            // output-logic set command.
                            if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(device.DeviceType) && !DryContactDeviceType.MS04DryContactWithE000PublicCMD.Contains(device.DeviceType) || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(device.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(device.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(device.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(device.DeviceType))
                            {
                                cmdIndex = (int)HDLSSDPProtocal.UDPCmd.SetOutputButtonLogic;
                                if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(device.DeviceType))
                                {
                                    cmdIndex = (int)HDLSSDPProtocal.UDPCmd.SetOutputButton20Logic;
                                }
                                // This layout adds the channel byte from FunctionID and uses a
                                // 0-based loop. Any trailer built above is discarded.
                                sndBuf = new byte[10];
                                // Loop 1 goes out as 0, matching the read.
                                sndBuf[0] = (byte)(this.LoopID-1);
                                // FunctionID was filled with the channel during the read. A target
                                // created any other way is written to whatever channel its
                                // FunctionID holds.
                                sndBuf[1] = myKeyTarget.FunctionID;
                                sndBuf[2] = (byte)myKeyTarget.ID;
                                sndBuf[3] = myKeyTarget.Type;
                                if (myKeyTarget.isNeedChangeType)
                                {
                                    // Restores the device's own type code from the panel form that
                                    // was set during the read.
                                    sndBuf[3] = ControlTargets.GetValueAfterChangeType(myKeyTarget.Type);
                                }
                                sndBuf[4] = myKeyTarget.SubnetID;
                                sndBuf[5] = myKeyTarget.DeviceID;
                                sndBuf[6] = myKeyTarget.Param1;
                                sndBuf[7] = myKeyTarget.Param2;
                                sndBuf[8] = myKeyTarget.Param3;
                                sndBuf[9] = myKeyTarget.Param4;
                                // The loop, channel and ID are passed after the buffer, as on the
                                // read.
                                if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, sndBuf[0], sndBuf[1], sndBuf[2]))
                                {
                                    myKeyTarget.isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(20, device);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // On the general command, target ID 0 is never sent and keeps its
                                // dirty flag.
                                if (myKeyTarget.ID == 0)
                                {
                                    continue;
                                }
                                else
                                {
                                    // The general write passes the loop ID and target ID after the
                                    // buffer.
                                    if (HDLUDP.AddBufToSndList(ref sndBuf, cmdIndex, device.SubnetID, device.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, true, sndBuf[0], sndBuf[1]))
                                    {
                                        myKeyTarget.isSaveTargets = false;
                                        CommonFunction.TimeBetwnNext(20, device);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // Also returned when nothing needed writing.
            return true;
        }
        #endregion
    }
}

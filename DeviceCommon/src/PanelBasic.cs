/*
 * Keeps a panel device's settings and sub-item collections and turns every edit into a change
 * notification for listeners. The constructor hooks each collection. When items are added to an
 * object list, each item's own change event is wired to a handler that re-raises it through the
 * inherited NotifyPropertyChanged, with a prefix naming the list. Most object lists also raise a
 * whole-object change with an empty name on any list action. Byte lists and byte settings raise
 * changes named after a list or a settings group rather than the exact property. The broadcast
 * temperature source is stored as raw subnet and device bytes plus a device guid, and is resolved
 * against the matching project in CsConst.myProjectList, where a linked device's current address
 * wins over the stored bytes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeviceCommon
{
    [Serializable]
    public partial class PanelBasic : LightDeviceBasic
    {
        /// <summary>
        /// Items added here have their change events forwarded as "MyButtonList_" plus the item's
        /// property name, and any list action also raises a whole-object change with an empty name.
        /// </summary>
        public ObservableCollection<ButtonBasic> myButtonList = new ObservableCollection<ButtonBasic>();    //按键列表
        public ObservableCollection<PanelAC> myPanelACList = new ObservableCollection<PanelAC>();            //空调控制
        /// <summary>
        /// Item changes are forwarded with the prefix "myPanleFHList_", spelled the same way as
        /// this field.
        /// </summary>
        public ObservableCollection<PanelFH> myPanleFHList = new ObservableCollection<PanelFH>();            //地暖控制 
        public ObservableCollection<MusicPanel> myPanelMusic = new ObservableCollection<MusicPanel>();       //背景音乐面板
        public ObservableCollection<PanelFreshAir> myPanelFreshAir = new ObservableCollection<PanelFreshAir>(); //新风面板
        /// <summary>
        /// Adding or replacing a byte raises "SleepGroupList" with the whole list as the value.
        /// Removing or clearing raises nothing.
        /// </summary>
        public ObservableCollection<byte> SleepGroupList = new ObservableCollection<byte>();
        public ObservableCollection<byte> PageEnableList = new ObservableCollection<byte>();
        public ObservableCollection<string> PageRemarkList = new ObservableCollection<string>();
        public ObservableCollection<byte> ButtonCombination = new ObservableCollection<byte>();
        public ObservableCollection<ButtonColorInfo> ButtonColorInfoList = new ObservableCollection<ButtonColorInfo>();
        public ObservableCollection<ButtonColorInfo> BackChannelLightColor = new ObservableCollection<ButtonColorInfo>();
        public ObservableCollection<ButtonColorInfo> FyPanelLocalColor = new ObservableCollection<ButtonColorInfo>();
        /// <summary>
        /// Each Add raises "Read Device Config" instead of a name tied to this list, and every
        /// other action is silent.
        /// </summary>
        public ObservableCollection<byte> ReadTargetPageList = new ObservableCollection<byte>();
        /// <summary>
        /// Only a Replace raises "ShortcutLink", so adding or clearing entries reaches no listener
        /// and only in-place edits do.
        /// </summary>
        public ObservableCollection<byte> ShortcutLink = new ObservableCollection<byte>();
        /// <summary>
        /// Reset and Replace raise "SensitivityList", while Add raises "Read Device Config".
        /// </summary>
        public ObservableCollection<byte> SensitivityList = new ObservableCollection<byte>();             //灵敏度
        public ObservableCollection<BaseConnectInfo> myBaseConnectInfo = new ObservableCollection<BaseConnectInfo>();
        public ObservableCollection<PanelAC.SensorInfo> myBaseTemperatureInfo = new ObservableCollection<PanelAC.SensorInfo>();
        /// <summary>
        /// Unlike most object lists here, a list action raises no whole-object change; only item
        /// edits are forwarded, as "myIconInfo_" plus the property name.
        /// </summary>
        public ObservableCollection<IconInfo> myIconInfo = new ObservableCollection<IconInfo>();     //图标信息

        public bool isHasDimmingChangeValue = false;          //是否有单击调光时间(是否需要特殊对DimmingChangeValue处理，0代表不存在  1代表等于100)

        public bool isHasTimeFontSize;
        private byte _TimeFontSize = 0;

        public bool isHasTemperatureSource;

        /// <summary>
        /// Starts true, as isHasBaseTemperatue does; the other capability flags declared here start
        /// false.
        /// </summary>
        [JsonProperty]
        public bool isHasBroadcastTemperature = true;           //广播温度是否和温度传感器对齐
        /// <summary>
        /// Guid.Empty means no linked device, and the broadcast address getters then return the
        /// stored bytes.
        /// </summary>
        private Guid _BroadcastTemperatueDeviceGuid = Guid.Empty;     //广播温度选择的设备guid

        public bool isHasIRSensorEnable;
        public bool isHasIRSensorSensitivity;
        public bool isHasVibrationSensor;

        private byte _TimeFormat = 0;
        private byte _DateFormat = 0;
        private byte _TemperatureUnit = 0;
        private byte _FZLanguageChoose = 0;
        /// <summary>
        /// Left out of JSON, so a newly constructed object starts at 255 from this initializer.
        /// </summary>
        [JsonIgnore]
        private byte _CurrentSeletedPageIndex = 255;

        /// <summary>
        /// Newtonsoft.Json reads and writes private fields that carry [JsonProperty], so each of
        /// these save flags persists with the object. All of them start false.
        /// </summary>
        [JsonProperty]
        private bool _isSaveFZLanguageChoose = false;
        [JsonProperty]
        private bool _isReadedButtonList = false;
        [JsonProperty]
        private bool _isSaveSleepGroup = false;
        [JsonProperty]
        private bool _isSaveButtonMode = false;
        [JsonProperty]
        private bool _isSaveButtonLEDStatus = false;
        [JsonProperty]
        private bool _isSaveButtonDimmingEnableAndMemory = false;
        [JsonProperty]
        private bool _isSaveButtonMutex = false;
        [JsonProperty]
        private bool _isSaveButtonLink = false;
        [JsonProperty]
        private bool _isSavePanelBrightness = false;
        [JsonProperty]
        private bool _isSavePanelPressTime = false;
        [JsonProperty]
        private bool _isSaveBroadcastTemperature = false;
        [JsonProperty]
        private bool _isSaveStandbySetting = false;
        [JsonProperty]
        private bool _isSaveStandbySettingForOLED = false;
        [JsonProperty]
        private bool _isSaveTemperatureUnit = false;
        [JsonProperty]
        private bool _isSavePageEnableList = false;
        [JsonProperty]
        private bool _isSaveTimeAndDate = false;
        [JsonProperty]
        private bool _isSaveShortcutLink = false;
        [JsonProperty]
        private bool _isSaveSensitivity = false;
        [JsonProperty]
        private bool _isSaveBackChannellightDelayInfo = false;
        [JsonProperty]
        private bool _isSaveButtonCombination = false;
        [JsonProperty]
        public bool isHasBaseTemperatue = true;              //是否有地热温度


        /// <summary>
        /// The field initializers leave every collection empty, and the hooks are attached here.
        /// Items added afterwards therefore pass through the Add branches that subscribe to their
        /// own change events. Without these subscriptions, edits made inside an item would never
        /// surface as changes of the panel.
        /// </summary>
        public PanelBasic()
        {
            this.myButtonList.CollectionChanged += MyButtonList_CollectionChanged;
            this.myPanelACList.CollectionChanged += MyPanelACList_CollectionChanged;
            this.myPanleFHList.CollectionChanged += MyPanleFHList_CollectionChanged;
            this.myPanelMusic.CollectionChanged += MyPanelMusic_CollectionChanged;
            this.SleepGroupList.CollectionChanged += SleepGroupList_CollectionChanged;
            this.ButtonColorInfoList.CollectionChanged += ButtonColorInfoList_CollectionChanged;
            this.FyPanelLocalColor.CollectionChanged += FyPanelLocalColor_CollectionChanged;
            // BackChannelLightColor reuses the ButtonColorInfoList handler, so its item edits are
            // reported with the "ButtonColorInfoList_" prefix and not a prefix of its own.
            this.BackChannelLightColor.CollectionChanged += ButtonColorInfoList_CollectionChanged;
            PageEnableList.CollectionChanged += PageEnableList_CollectionChanged;
            PageRemarkList.CollectionChanged += PageRemarkList_CollectionChanged;
            ReadTargetPageList.CollectionChanged += ReadTargetPageList_CollectionChanged;
            ShortcutLink.CollectionChanged += ShortcutLink_CollectionChanged;
            myPanelFreshAir.CollectionChanged += MyPanelFreshAir_CollectionChanged;
            SensitivityList.CollectionChanged += SensitivityList_CollectionChanged;
            ButtonCombination.CollectionChanged += ButtonCombination_CollectionChanged ;
            myLightDimmerList.CollectionChanged += MyLightDimmerList_CollectionChanged;
            myBaseTemperatureInfo.CollectionChanged += MyBaseTemperatureInfo_CollectionChanged;
            myIconInfo.CollectionChanged += MyIconInfo_CollectionChanged;
        }

        /// <summary>
        /// Only Add is handled. The as-cast skips null entries and entries that are not IconInfo,
        /// and each remaining icon's PropertyChanged is routed to PanelBasic_PropertyChanged.
        /// </summary>
        private void MyIconInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    var ic = v as IconInfo;
                    if (ic != null)
                    {
                        ic.PropertyChanged += PanelBasic_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the item as the sender and prefixes the name. For example, an icon raising "Name"
        /// is reported as "myIconInfo_Name".
        /// </summary>
        private void PanelBasic_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myIconInfo_" + e.PropertyName);
        }

        /// <summary>
        /// New SensorInfo items get their standard PropertyChanged wired to a prefixing forwarder.
        /// </summary>
        private void MyBaseTemperatureInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    var info = v as PanelAC.SensorInfo;
                    if (info != null)
                    {
                        info.PropertyChanged += myBaseTemperatureInfo_PropertyChanged;
                    }
                }
            }
            // Sits outside the Add test, so removals, moves and clears also raise a whole-object
            // change with an empty name.
            NotifyPropertyChanged(this, "");
        }

        private void myBaseTemperatureInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myBaseTemperatureInfo_" + e.PropertyName);
        }

        /// <summary>
        /// LightDimmer raises a three-argument change event. The forwarder below drops the value
        /// argument and calls the two-argument NotifyPropertyChanged.
        /// </summary>
        private void MyLightDimmerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    var info = v as LightDimmer;
                    if (info != null)
                    {
                        info.PropertyChanged += LightDimmerList_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// For example, a dimmer property "Level" is reported as "myLightDimmerList_Level" with the
        /// dimmer as sender; the value passed in the property argument is not forwarded.
        /// </summary>
        private void LightDimmerList_PropertyChanged(object sender, object property, string propertyname)
        {
            NotifyPropertyChanged(sender, "myLightDimmerList_" + propertyname);
        }

        /// <summary>
        /// Follows the same pattern as the button colour handler, but reports item edits with its
        /// own "FyPanelLocalColor_" prefix.
        /// </summary>
        private void FyPanelLocalColor_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    var info = v as ButtonColorInfo;
                    if (info != null)
                    {
                        info.PropertyChanged += FyPanelLocalColor_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void FyPanelLocalColor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "FyPanelLocalColor_" + e.PropertyName);
        }

        /// <summary>
        /// Adding or replacing a remark raises "PageRemarkList" with the whole list as the value,
        /// so a listener rereads all remarks rather than one entry.
        /// </summary>
        private void PageRemarkList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(this.PageRemarkList, "PageRemarkList");
            }
        }


        /// <summary>
        /// Raises "ButtonCombination" with the whole list as the value for Add and Replace only.
        /// </summary>
        private void ButtonCombination_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(this.ButtonCombination, "ButtonCombination");
            }
        }

        private void SensitivityList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The first test already takes Reset, so the else branch runs only for Add. Remove and
            // Move raise nothing.
            if(e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(null, "SensitivityList");
            }
            else if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset)
            {
                NotifyPropertyChanged(null, "Read Device Config");
            }
        }

        /// <summary>
        /// Each new PanelFreshAir is type-tested before casting and subscribing, and null or other
        /// entries are skipped.
        /// </summary>
        private void MyPanelFreshAir_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    if (v != null && v is PanelFreshAir)
                    {
                        (v as PanelFreshAir).PropertyChanged += PanelFreshAir_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Keeps the value argument. For example, a fresh-air item reporting "Mode" with value 2 is
        /// forwarded as (item, 2, "myPanelFreshAir_Mode").
        /// </summary>
        private void PanelFreshAir_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myPanelFreshAir_" + propertyname);
        }

        private void ShortcutLink_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(null, "ShortcutLink");
            }
        }

        /// <summary>
        /// Follows the Add-and-subscribe pattern of the fresh-air handler, then raises the
        /// whole-object change for every action.
        /// </summary>
        private void MyPanelMusic_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    if (v != null && v is MusicPanel)
                    {
                        (v as MusicPanel).PropertyChanged +=MusicPanel_PropertyChanged1;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }



        private void MusicPanel_PropertyChanged1(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myPanelMusic_" + propertyname);
        }

        /// <summary>
        /// Has the same structure as the music handler, for PanelFH items.
        /// </summary>
        private void MyPanleFHList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    if (v != null && v is PanelFH)
                    {
                        (v as PanelFH).PropertyChanged += PanelFH_PropertyChanged1;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }



        private void PanelFH_PropertyChanged1(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myPanleFHList_" + propertyname);
        }

        /// <summary>
        /// Has the same structure as the music handler, for PanelAC items.
        /// </summary>
        private void MyPanelACList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    if (v != null && v is PanelAC)
                    {
                        (v as PanelAC).PropertyChanged += PanelAC_PropertyChanged1;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void PanelAC_PropertyChanged1(object obj, object propervalue, string propertyname)
        {
            // Uses a capitalised prefix, "MyPanelACList_", which differs from this field's name,
            // myPanelACList. Listeners matching on names must use this exact spelling.
            NotifyPropertyChanged(obj, propervalue, "MyPanelACList_" + propertyname);
        }

        private void ReadTargetPageList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Add)
            {
                NotifyPropertyChanged(null, "Read Device Config");
            }
        }

        /// <summary>
        /// Adding or replacing a page flag raises "PageEnableList" with the whole list as the
        /// value.
        /// </summary>
        private void PageEnableList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(this.PageEnableList, "PageEnableList");
            }
        }

        /// <summary>
        /// Serves both ButtonColorInfoList and BackChannelLightColor. New ButtonColorInfo items are
        /// subscribed, and every action ends with an empty-name whole-object change.
        /// </summary>
        private void ButtonColorInfoList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var v in e.NewItems)
                {
                    var info = v as ButtonColorInfo;
                    if (info != null)
                    {
                        info.PropertyChanged += ButtonColorInfo_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void ButtonColorInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "ButtonColorInfoList_" + e.PropertyName);
        }

        private void MyButtonList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any list action still falls through to the whole-object change below, even when this
            // sender test fails.
            if (sender is ObservableCollection<ButtonBasic>)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var v in e.NewItems)
                    {
                        if (v is ButtonBasic)
                        {
                            (v as ButtonBasic).PropertyChanged += MyButtonList_PropertyChanged;
                        }
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        private void MyButtonList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "MyButtonList_" + propertyname);
        }

        /// <summary>
        /// Adding or replacing a sleep group raises "SleepGroupList" with the list as the value.
        /// </summary>
        private void SleepGroupList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(this.SleepGroupList, "SleepGroupList");
            }
        }

        /// <summary>
        /// Byte backing fields for the group-notifying properties below. Each setter stores the
        /// value and always notifies, even when the value is unchanged.
        /// </summary>
        private byte _BackBrightness;
        private byte _IndicatorBrightness;
        private byte _LockButton;
        private byte _LongPressTime;
        private byte _DoubleClickTime;
        private byte _DimmingChangeValue;
        private byte _MinDimmingValue;
        private byte _IRReceiveEnable;
        private byte _isDisPlayTemperatureInButtom;
        private byte _isDisPlayTimeInButtom;
        private byte _TemperatureSource;
        private byte _BroadcastEnable;

        /// <summary>
        /// BackBrightness, IndicatorBrightness and LockButton all raise "PanelBrightness" with the
        /// new byte as the value. A listener cannot tell which of the three changed from the name
        /// alone.
        /// </summary>
        public byte BackBrightness
        {
            get { return _BackBrightness; }
            set { _BackBrightness = value; NotifyPropertyChanged(_BackBrightness, "PanelBrightness"); }
        }

        public byte IndicatorBrightness
        {
            get { return _IndicatorBrightness; }
            set { _IndicatorBrightness = value; NotifyPropertyChanged(_IndicatorBrightness, "PanelBrightness"); }
        }

        public byte LockButton
        {
            get { return _LockButton; }
            set { _LockButton = value; NotifyPropertyChanged(_LockButton, "PanelBrightness"); }
        }

        /// <summary>
        /// The nine properties from LongPressTime through TemperatureSource all raise the shared
        /// group name "PanelPressTime", passing the new byte.
        /// </summary>
        public byte LongPressTime
        {
            get { return _LongPressTime; }
            set { _LongPressTime = value; NotifyPropertyChanged(_LongPressTime, "PanelPressTime"); }
        }

        public byte DoubleClickTime
        {
            get { return _DoubleClickTime; }
            set { _DoubleClickTime = value; NotifyPropertyChanged(_DoubleClickTime, "PanelPressTime"); }
        }

        public byte DimmingChangeValue
        {
            get { return _DimmingChangeValue; }
            set { _DimmingChangeValue = value; NotifyPropertyChanged(_DimmingChangeValue, "PanelPressTime"); }
        }

        public byte MinDimmingValue
        {
            get { return _MinDimmingValue; }
            set { _MinDimmingValue = value; NotifyPropertyChanged(_MinDimmingValue, "PanelPressTime"); }
        }

        public byte IRReceiveEnable
        {
            get { return _IRReceiveEnable; }
            set { _IRReceiveEnable = value; NotifyPropertyChanged(_IRReceiveEnable, "PanelPressTime"); }
        }

        public byte isDisPlayTemperatureInButtom
        {
            get { return _isDisPlayTemperatureInButtom; }
            set { _isDisPlayTemperatureInButtom = value; NotifyPropertyChanged(_isDisPlayTemperatureInButtom, "PanelPressTime"); }
        }

        public byte isDisPlayTimeInButtom
        {
            get { return _isDisPlayTimeInButtom; }
            set { _isDisPlayTimeInButtom = value; NotifyPropertyChanged(_isDisPlayTimeInButtom, "PanelPressTime"); }
        }

        public byte TimeFontSize
        {
            get { return _TimeFontSize; }
            set { _TimeFontSize = value; NotifyPropertyChanged(_TimeFontSize, "PanelPressTime"); }
        }

        public byte TemperatureSource
        {
            get { return _TemperatureSource; }
            set { _TemperatureSource = value; NotifyPropertyChanged(_TemperatureSource, "PanelPressTime"); }
        }

        /// <summary>
        /// Shares the name "BroadcastTemperature" with the two broadcast address setters, so one
        /// listener sees enable and address edits together.
        /// </summary>
        public byte BroadcastEnable
        {
            get { return _BroadcastEnable; }
            set { _BroadcastEnable = value; NotifyPropertyChanged(_BroadcastEnable, "BroadcastTemperature"); }
        }

        /// <summary>
        /// Returns the SubnetID of the linked device when the guid is set and both the project and
        /// the device are found. Otherwise it returns the stored byte. For example, with a stored
        /// value of 1 and a linked device now at subnet 3, the getter returns 3.
        /// </summary>
        public byte BroadcastSubnetID
        {
            get
            {
                if (_BroadcastTemperatueDeviceGuid != Guid.Empty)
                {
                    // The project is matched on this device's ProjectGuid. If no project matches,
                    // the stored byte is used.
                    if(CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                    {
                        // If the guid no longer names a device in that project, the getter falls
                        // back to the stored byte and does not clear the guid.
                        if(CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).Count() > 0)
                        {
                            var dev = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).FirstOrDefault();
                            return dev.SubnetID;
                        }
                        else
                        {
                            return _BroadcastSubnetID;
                        }
                    }
                    else
                    {
                        return _BroadcastSubnetID;
                    }
                    
                }
                else
                {
                    return _BroadcastSubnetID;
                }
            }
            // Setter: stores the byte, then tries to resolve the pair of stored subnet and device
            // bytes to a device in the matching project, and updates the link to match.
            private set { _BroadcastSubnetID = value;
                bool tag = false;
                if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                {
                    var p1 = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault();
                    // The lookup takes both stored address bytes plus the current guid, so the
                    // result depends on the stored device byte as it is at the moment of this
                    // call.
                    var dev = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_BroadcastSubnetID, _BroadcastDeviceID,p1,_BroadcastTemperatueDeviceGuid);
                    if(dev != null)
                    {
                        // The guid is written through the property, not directly to the field.
                        BroadcastTemperatueDeviceGuid = dev.DeviceGuid;
                        tag = true;
                    }
                }
                // If nothing resolves, a previously set link is cleared. The getters then return
                // the raw stored bytes.
                if(!tag && _BroadcastTemperatueDeviceGuid != Guid.Empty)
                {
                    BroadcastTemperatueDeviceGuid = Guid.Empty;
                }
                // Raised last, after the link has been settled, so listeners reading the address
                // see the resolved values.
                NotifyPropertyChanged(_BroadcastSubnetID, "BroadcastTemperature"); }
        }

        /// <summary>
        /// Persisted through [JsonProperty] so that the getter's fallback keeps its value when no
        /// linked device is found.
        /// </summary>
        [JsonProperty]
        private byte _BroadcastSubnetID;

        /// <summary>
        /// Mirrors BroadcastSubnetID but returns the linked device's DeviceID when it resolves.
        /// </summary>
        public byte BroadcastDeviceID
        {
            get
            {
                if (_BroadcastTemperatueDeviceGuid != Guid.Empty)
                {
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                    {
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).Count() > 0)
                        {
                            var dev = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).FirstOrDefault();
                            return dev.DeviceID;
                        }
                        else
                        {
                            return _BroadcastDeviceID;
                        }
                    }
                    else
                    {
                        return _BroadcastDeviceID;
                    }
                }
                else
                {
                    return _BroadcastDeviceID;
                }
            }
            // Both setters resolve from the pair of stored bytes. When the subnet and device both
            // change, the first call looks up a half-updated address and may clear the link, and
            // the second call resolves again with the full pair.
            private set {
                _BroadcastDeviceID = value;
                bool tag = false;
                if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                {
                    var p1 = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault();
                    var dev = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_BroadcastSubnetID, _BroadcastDeviceID, p1, _BroadcastTemperatueDeviceGuid);
                    if (dev != null)
                    {
                        BroadcastTemperatueDeviceGuid = dev.DeviceGuid;
                        tag = true;
                    }
                }
                // Clearing happens only when a link exists, which avoids a redundant write through
                // the property when the guid is already empty.
                if (!tag && _BroadcastTemperatueDeviceGuid != Guid.Empty)
                {
                    BroadcastTemperatueDeviceGuid = Guid.Empty;
                }
                NotifyPropertyChanged(_BroadcastDeviceID, "BroadcastTemperature");
            }
        }

        /// <summary>
        /// Persisted alongside _BroadcastSubnetID, so the raw address pair survives serialization.
        /// </summary>
        [JsonProperty]
        private byte _BroadcastDeviceID;
        private byte _BroadcastCompensation;

        private byte _StandbyDelayTime;
        private byte _StandbyBackLightBrightness;
        private byte _StandbySwitchPage;
        private byte _StandbySwitchPageTime;
        private byte _SoundClick;
        private byte _StandbyStatusLightBrightness;

        private byte _StandbyStatusLightBrightnessForOLED;
        private byte _OLEDONorOFFStatus;
        private byte _OLEDWakeupSwitchPage;

        private byte _TriggerWhenWakeUp;
        private byte _TriggerKeyWhenIRWakeUp;

        private byte _IRSensorEnable;
        public byte _IRSensorSensitivity;

        private byte _VibrationSensor;

        private byte _BacklightSleeporNormal;
        private byte _BacklightNormalBrightness;
        private byte _BacklightSleepDelay;

        private byte _WirelessBaseType;
        private byte _WirelessBaseProtectionTemp;
        private byte _WirelessBaseDimmingMemory;

        private byte _TemperatureDisplayUnitType;

        private byte _FYPanleTempAndHumidityDisplayEnable;
        private byte _FYPanleTempAndHumidityDisplayType;

    }
}

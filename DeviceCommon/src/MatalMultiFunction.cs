/*
 * Models a multi-function wall panel and moves its settings between the device and this object as
 * property records, each addressed by large type, small type, loop number and property number.
 * ReadDeviceConfig first gets the channel counts, then reads panel-level records through ReadInfo.
 * For each channel kind, ReadChannelEnable then rebuilds that kind's list, and
 * ReadChannelPropetieValue fetches every property, again through ReadInfo. SaveDeviceConfig sends
 * the same records back through SaveChannelPropertieValue and SaveInfo. A read or a successful
 * write clears the matching isSave flag, and any page other than AllInfo writes only flagged
 * records.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Timers;
using Newtonsoft.Json;
using CommonUserControl;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Specialized;

namespace DeviceCommon
{
    /// <summary>
    /// Panel model for this family of wall panels. Settings are read and written as property
    /// records addressed by a large type, a small type, a loop number and a property number, and
    /// each isSave flag marks a value that must be written on the next partial save.
    /// </summary>
    [Serializable]
    public class MatalMultiFunction : PanelBasic
    {
        /// <summary>
        /// 主页面界面风格
        /// </summary>
        private byte _UIStyle;
        /// <summary>
        /// 湿度补偿
        /// </summary>
        private byte _HumidityCompensation;
        /// <summary>
        /// 时间格式
        /// </summary>
        private byte _DateAndTime;
        /// <summary>
        /// Marker stored in the JSON so a saved file can be recognised as this class when it is
        /// loaded back.
        /// </summary>
        [JsonProperty]
        private string _MatalMultiFunctionJsonMark = "MatalMultiFunctionJsonMark";
        /// <summary>
        /// Held as an int so it can carry the two-byte value of property 16, 0 to 65535.
        /// </summary>
        private int _MetalPanelStandbyDelayTime = 0x00;
        /// <summary>
        /// 面板状态延时返回亮度
        /// </summary>
        [JsonProperty]
        private bool _isSaveMetalPanelStandbyDelayTime = false;
        /// <summary>
        /// [JsonProperty] makes Newtonsoft.Json write this private flag, so a pending UIStyle write
        /// (panel property 18) survives saving and reloading the project JSON. ReadInfo and
        /// SaveInfo clear it once the object and the device hold the same style.
        /// </summary>
        [JsonProperty]
        private bool _isSaveUIStyle = false;

        /// <summary>
        /// Gates the write of the IR sensor enable record, large/small type 5/1 property 1. Unlike
        /// most flags here, its property setter raises no change notification, so setting it does
        /// not by itself tell listeners that the panel changed.
        /// </summary>
        [JsonProperty]
        private bool _isSaveIRSensorSensitivityEnable = false;
        /// <summary>
        /// Gates the shortcut scene record, property 14. SaveChannelPropertieValue only consults it
        /// outside the Satin and MPL40E tile families, because that record is skipped there.
        /// </summary>
        [JsonProperty]
        private bool _isSaveShortcutScene = false;
        /// <summary>
        /// Gates the shortcut page record, property 15, under the same panel-family rule as the
        /// scene flag.
        /// </summary>
        [JsonProperty]
        private bool _isSaveShortcutPage = false;
        /// <summary>
        /// Gates the IR sensitivity record, 5/1 property 2. That record is written on every panel
        /// type when this flag is set or the save page is AllInfo.
        /// </summary>
        [JsonProperty]
        private bool _isSaveIRSensorSensitivity = false;
        /// <summary>
        /// Gates the humidity compensation record, property 25. It only has an effect on device
        /// types in the humidity list, because the save skips the record elsewhere.
        /// </summary>
        [JsonProperty]
        private bool _isSaveHumidityCompensation = false;
        /// <summary>
        /// 灯光list
        /// </summary>
        public ObservableCollection<LightBasic> myCommonLight = new ObservableCollection<LightBasic>();
        /// <summary>
        /// 窗帘list
        /// </summary>
        public ObservableCollection<CurtainChannelBasic> myCommonCurtain = new ObservableCollection<CurtainChannelBasic>();
        /// <summary>
        /// 快捷键选中场景号
        /// </summary>
        public ObservableCollection<byte> ShortcutScene = new ObservableCollection<byte>();
        /// <summary>
        /// 快捷键页面
        /// </summary>
        public ObservableCollection<byte> ShortCutPage = new ObservableCollection<byte>();
        /// <summary>
        /// 环境信息
        /// </summary>
        public ObservableCollection<byte> EnviromentDisplay = new ObservableCollection<byte>();
        /// <summary>
        /// 统一开关设备
        /// </summary>
        public ObservableCollection<PanelAC.SensorInfo> EnviromentTarget = new ObservableCollection<PanelAC.SensorInfo>();
        /// <summary>
        /// Hooks every collection so that adding or changing items raises this object's change
        /// notification, which tells listeners the configuration is dirty.
        /// </summary>
        public MatalMultiFunction()
        {
            // Each collection gets its own handler because they notify differently. The shortcut
            // lists report only Clear and Add, and the environment display list reports every
            // change. The environment target list reports nothing itself but watches its items.
            ShortcutScene.CollectionChanged += ShortcutScene_CollectionChanged;
            ShortCutPage.CollectionChanged += ShortCutPage_CollectionChanged;
            EnviromentDisplay.CollectionChanged +=EnviromentDisplay_CollectionChanged;
            EnviromentTarget.CollectionChanged += EnviromentTarget_CollectionChanged;
            // The light and curtain handlers also subscribe to each added item's own
            // PropertyChanged event. An edit inside a channel therefore reaches this panel's
            // listeners with a name prefix that identifies the kind.
            myCommonLight.CollectionChanged += MyCommonLight_CollectionChanged;
            myCommonCurtain.CollectionChanged += myCommonCurtain_CollectionChanged;
        }

        /// <summary>
        /// Only items that are added get a PropertyChanged handler. Items removed or replaced keep
        /// the handler, and a Reset adds none.
        /// </summary>
        private void EnviromentTarget_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // ReadInfo for property 26 clears this list and adds six new targets. The Clear
            // arrives as Reset and does nothing here, while each of the six Adds subscribes its
            // item.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object t in e.NewItems)
                {
                    // The type test also skips null entries, which an ObservableCollection can
                    // hold.
                    if (t != null && t is PanelAC.SensorInfo)
                    {
                        (t as PanelAC.SensorInfo).PropertyChanged += EnviromentTarget_PropertyChanged1;
                    }
                }
            }
        }

        /// <summary>
        /// Any property change on a target is reported as a change of the whole EnviromentTarget
        /// collection.
        /// </summary>
        private void EnviromentTarget_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // A target edit is reported with the whole list as the value, so a listener cannot
            // tell from the arguments which of the targets changed.
            NotifyPropertyChanged(EnviromentTarget, nameof(EnviromentTarget));
        }

        private void EnviromentDisplay_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every action notifies, including Remove and Replace. A read of property 21 clears
            // the list and then adds up to 13 entries, so a full reply raises 14 notifications in
            // a row.
            NotifyPropertyChanged(EnviromentDisplay, nameof(EnviromentDisplay));
        }

        private void myCommonCurtain_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // ReadChannelEnable(2, 3) clears and refills this list. Each curtain it creates is
            // therefore subscribed here at the moment it is added.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object t in e.NewItems)
                {
                    if (t != null && t is CurtainChannelBasic)
                    {
                        (t as CurtainChannelBasic).PropertyChanged += MatalMultiFunction_PropertyChanged;
                    }
                }
            }

            // Raised with an empty name for every kind of collection change, including Clear and
            // Remove, not only Add.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Prefixes the name so listeners can tell a curtain change from a light change raised
        /// through the same event.
        /// </summary>
        private void MatalMultiFunction_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // The sender argument is forwarded as it came and the value argument is dropped.
            // Listeners get only the sender and the prefixed name.
            NotifyPropertyChanged(obj, $"myCommonCurtain_{propertyname}");
        }

        private void MyCommonLight_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same subscription rule as for curtains: only items that arrive through Add are
            // hooked.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object t in e.NewItems)
                {
                    if (t != null && t is LightBasic)
                    {
                        (t as LightBasic).PropertyChanged += myCommonLight_PropertyChanged;
                    }
                }
            }

            // The empty name signals a change of the list as a whole. It fires on the Clear and
            // again on every Add, so a read that rebuilds 64 lights raises 65 of these notices
            // before any light property changes.
            NotifyPropertyChanged(this, "");
        }

        private void myCommonLight_PropertyChanged(object sender, object property, string propertyname)
        {
            // Same scheme as curtains, with the prefix "myCommonLight_".
            NotifyPropertyChanged(sender, "myCommonLight_" + propertyname);
        }

        private void ShortCutPage_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Clear raises the collection's own name, so the page can redraw it.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // The value argument is null here, so listeners only get the name.
                NotifyPropertyChanged(null, "ShortCutPage");
            }
            else if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset)
            {
                // An Add is reported as "Read Device Config" rather than as the list name. Reading
                // property 15 clears the list and adds four pages, which gives one ShortCutPage
                // notice followed by four of these. The later overwrite of unused slots with 0 is
                // a Replace, so it raises nothing.
                NotifyPropertyChanged(null, "Read Device Config");
            }
        }

        /// <summary>
        /// Same pattern as ShortCutPage: a Reset reports the collection name, and an Add reports
        /// "Read Device Config".
        /// </summary>
        private void ShortcutScene_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reading property 14 raises this once, from the Clear that starts the rebuild.
                NotifyPropertyChanged(null, "ShortcutScene");
            }
            else if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A read of property 14 then raises this three times, once per scene added.
                // Zeroing an unused slot afterwards is a Replace and is not reported.
                NotifyPropertyChanged(null, "Read Device Config");
            }
        }

        /// <summary>
        /// 用来判断 当前Json 是哪一种类
        /// </summary>
        public string MatalMultiFunctionJsonMark => this._MatalMultiFunctionJsonMark;


        /// <summary>
        /// 面板状态延时返回亮度
        /// </summary>
        public int MetalPanelStandbyDelayTime
        {
            get
            {
                return this._MetalPanelStandbyDelayTime;
            }
            set
            {
                // The value is stored without a range check. SaveChannelPropertieValue later
                // splits it into a high and a low byte with Convert.ToByte, which throws
                // OverflowException for anything outside 0 to 65535.
                this._MetalPanelStandbyDelayTime = value;
                // Each value setter notifies with the new value and the property name. The isSave
                // setters pass an empty name instead.
                NotifyPropertyChanged(this._MetalPanelStandbyDelayTime, nameof(MetalPanelStandbyDelayTime));
            }
        }
        /// <summary>
        /// 是否需要保存面板状态延时返回亮度
        /// </summary>
        public bool isSaveMetalPanelStandbyDelayTime { get => this._isSaveMetalPanelStandbyDelayTime; set { this._isSaveMetalPanelStandbyDelayTime = value; NotifyPropertyChanged(this._isSaveMetalPanelStandbyDelayTime, ""); } }

        /// <summary>
        /// 主页面界面风格
        /// </summary>
        public byte UIStyle
        {
            get
            {
                return this._UIStyle;
            }
            set
            {
                this._UIStyle = value;
                // Changing UIStyle does not set isSaveUIStyle. A caller that wants the new style
                // written on a partial save has to set that flag as well.
                NotifyPropertyChanged(this._UIStyle, nameof(this.UIStyle));
            }
        }

        /// <summary>
        /// 是否需要保存UIStyle
        /// </summary>
        public bool isSaveUIStyle { get => this._isSaveUIStyle; set { this._isSaveUIStyle = value; NotifyPropertyChanged(this._isSaveUIStyle, ""); } }


        /// <summary>
        /// 是否需要保存红外探测器是否使用
        /// </summary>
        public bool isSaveIRSensorSensitivityEnable { get => _isSaveIRSensorSensitivityEnable; set => _isSaveIRSensorSensitivityEnable = value; }

        /// <summary>
        /// 是否需要保存快捷操作场景
        /// </summary>
        public bool isSaveShortcutScene { get => this._isSaveShortcutScene; set { this._isSaveShortcutScene = value; NotifyPropertyChanged(this._isSaveShortcutScene, ""); } }
        /// <summary>
        /// 是否需要保存快捷操作页面
        /// </summary>
        public bool isSaveShortcutPage { get => this._isSaveShortcutPage; set {
                this._isSaveShortcutPage = value;NotifyPropertyChanged(this._isSaveShortcutPage, "");
            }
        }
        /// <summary>
        /// 是否需要保存环境信息
        /// </summary>
        public bool isSaveEnviromentDisplay { get; set; }
        /// <summary>
        /// 是否需要保存统一开关设备
        /// </summary>
        public bool isSaveEnviromentTarget { get; set; }
        /// <summary>
        /// 是否保存红外探测器灵敏度
        /// </summary>
        public bool isSaveIRSensorSensitivity { get => this._isSaveIRSensorSensitivity; set { this._isSaveIRSensorSensitivity  = value;
                NotifyPropertyChanged(this._isSaveIRSensorSensitivity,"");
            } }
        /// <summary>
        ///湿度补偿
        /// </summary>
        public byte HumidityCompensation
        {
            get
            {
                return this._HumidityCompensation;
            }
            set
            {
                this._HumidityCompensation = value;
                // As with UIStyle, the matching isSaveHumidityCompensation flag is left untouched
                // here.
                NotifyPropertyChanged(this._HumidityCompensation, nameof(this.HumidityCompensation));
            }
        }

        /// <summary>
        /// 是否需要保存湿度补偿
        /// </summary>
        public bool isSaveHumidityCompensation { get => this._isSaveHumidityCompensation; set {
                this._isSaveHumidityCompensation = value;NotifyPropertyChanged(this._isSaveHumidityCompensation,""); }
        }

        #region 主页功能开关页
        /// <summary>
        /// The bit… properties below map the eight bits of PageEnableList[0], bit 0 to bit 7, onto
        /// page switches. With an empty or null list the getter returns false and the setter does
        /// nothing.
        /// </summary>
        public bool bitScenePage
        {
            get
            {
                bool b = false;
                // A read of property 20 fills PageEnableList with exactly one byte. These
                // properties and the property-20 save only use index 0.
                if (PageEnableList != null && PageEnableList.Count>0)
                {
                    b = CommonFunction.GetBit(PageEnableList[0], 0) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Only PageEnableList[0] changes. No isSave flag is set here, so a partial
                    // save sends property 20 only if isSavePageEnableList is also set.
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 0);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 0);
                }
            }
        }

        public bool bitLightPage
        {
            get
            {
                bool b = false;
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 1, the light page. For example, a mask of 0x03 gives true for the scene
                    // and light pages and false for all the others.
                    b = CommonFunction.GetBit(PageEnableList[0], 1) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 1);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 1);
                }
            }
        }

        public bool bitCurtainPage
        {
            get
            {
                bool b = false;
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 2, the curtain page. With 0x7F, the value a default read stores, this
                    // bit and every bit up to 6 read true.
                    b = CommonFunction.GetBit(PageEnableList[0], 2) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 2);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 2);
                }
            }
        }

        public bool bitMusicPage
        {
            get
            {
                bool b = false;
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 3, the music page. Setting it changes the byte sent as property 20 on
                    // the next save that includes that record.
                    b = CommonFunction.GetBit(PageEnableList[0], 3) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 3);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 3);
                }
            }
        }
        public bool bitACPage
        {
            get
            {
                bool b = false;
                // On Satin temperature and MPL40E tile panels the AC page is always reported as
                // on, whatever bit 4 holds. The setter still writes the bit.
                if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    return true;
                else if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 4 only decides the result for device types outside the two forced
                    // families.
                    b = CommonFunction.GetBit(PageEnableList[0], 4) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 4);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 4);
                }
            }
        }

        public bool bitFHPage
        {
            get
            {
                bool b = false;
                // Same forced-on rule for the floor-heating page (bit 5) on those two panel
                // families.
                if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    return true;
                else if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 5 decides the floor-heating page for every other device type.
                    b = CommonFunction.GetBit(PageEnableList[0], 5) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 5);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 5);
                }
            }
        }

        public bool bitFreshAir
        {
            get
            {
                bool b = false;
                // Same forced-on rule for the fresh-air page (bit 6).
                if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    return true;
                else if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 6, the fresh-air page, for types outside the forced families.
                    b = CommonFunction.GetBit(PageEnableList[0], 6) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 6);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 6);
                }
            }
        }
        public bool bitThermostat
        {
            get
            {
                bool b = false;
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    // Bit 7, the thermostat page. The default-read value 0x7F leaves this bit
                    // clear, so after a default read this is the only page switch that reports
                    // off.
                    b = CommonFunction.GetBit(PageEnableList[0], 7) == 1;
                }
                return b;
            }
            set
            {
                if (PageEnableList != null && PageEnableList.Count > 0)
                {
                    if (value)
                        PageEnableList[0] = CommonFunction.SetBit(PageEnableList[0], 7);
                    else
                        PageEnableList[0] = CommonFunction.ClearBit(PageEnableList[0], 7);
                }
            }
        }
        #endregion
        /// <summary>
        /// 是否保存日期和时间格式
        /// </summary>
        public bool isSaveDateTimeFormat { get; set; }

        public byte DateAndTime
        {
            get
            {
                return this._DateAndTime;
            }
            set
            {
                this._DateAndTime = value;
                NotifyPropertyChanged(this._DateAndTime, nameof(this.DateAndTime));
            }
        }
        /// <summary>
        /// 星期设置
        /// </summary>
        public bool bitWeek
        {
            get
            {
                bool b = false;
                // DateAndTime is a bit mask of display items: bit 0 week, bit 1 time, bit 2 date.
                // For example, 0x03 shows week and time.
                b = CommonFunction.GetBit(DateAndTime, 0) == 1;
                return b;
            }
            set
            {
                // Goes through the DateAndTime setter, so each toggle raises a DateAndTime
                // notification. isSaveTimeAndDate is not set here.
                if (value)
                    DateAndTime = CommonFunction.SetBit(DateAndTime, 0);
                else
                    DateAndTime = CommonFunction.ClearBit(DateAndTime, 0);
            }
        }
        /// <summary>
        /// 时间设置
        /// </summary>
        public bool bitTime
        {
            get
            {
                bool b = false;
                // Bit 1, the time. The default-read value 0x03 sets it.
                b = CommonFunction.GetBit(DateAndTime, 1) == 1;
                return b;
            }
            set
            {
                if (value)
                    DateAndTime = CommonFunction.SetBit(DateAndTime, 1);
                else
                    DateAndTime = CommonFunction.ClearBit(DateAndTime, 1);
            }
        }
        /// <summary>
        /// 日期设置
        /// </summary>
        public bool bitDate
        {
            get
            {
                bool b = false;
                // Bit 2, the date. The default-read value 0x03 leaves it clear, so after a default
                // read no date is shown.
                b = CommonFunction.GetBit(DateAndTime, 2) == 1;
                return b;
            }
            set
            {
                if (value)
                    DateAndTime = CommonFunction.SetBit(DateAndTime, 2);
                else
                    DateAndTime = CommonFunction.ClearBit(DateAndTime, 2);
            }
        }
        /// <summary>
        /// 灯光通道数
        /// </summary>
        public byte LightButtonCount { get; set; }
        /// <summary>
        /// 窗帘通道数
        /// </summary>
        public byte CurtainButtonCount { get; set; }
        /// <summary>
        /// 按键数
        /// </summary>
        public byte ButtonCount { get; set; }
        /// <summary>
        /// 空调面板
        /// </summary>
        public byte ACHVACCount { get; set; }
        /// <summary>
        /// 地暖面板
        /// </summary>
        public byte FHPanleCount { get; set; }
        /// <summary>
        /// 音乐面板
        /// </summary>
        public byte MusicThirdCount { get; set; }
        /// <summary>
        /// 新风面板
        /// </summary>
        public byte FreshAirSysCount { get; set; }
        /// <summary>
        /// 读取最大通道数
        /// </summary>
        /// <returns></returns>
        public bool ReadTypeMaxChannelCount()
        {
            // The two-byte request is all zeros. On success the reply comes back in this same
            // array, which is why the code then indexes far past two bytes.
            byte[] sendBuf = new byte[2];
            // Asks the panel how many channels of each kind it has. Returns false only if the
            // exchange fails.
            if (HDLUDP.AddBufToSndList(ref sendBuf, 58696, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
            {
                // In default-config mode no reply data is parsed, and fixed maximum counts are
                // used instead.
                if (this.isReadDefaultConfig)
                {
                    // Fixed ceilings for default mode. They bound the loops in ReadChannelEnable,
                    // so a default read builds 64 lights, 8 curtains, 32 buttons, 8 AC, 8
                    // floor-heating, 8 music and 1 fresh-air channel.
                    LightButtonCount = 64;
                    CurtainButtonCount = 8;
                    ButtonCount = 32;
                    ACHVACCount = 8;
                    FHPanleCount = 8;
                    MusicThirdCount = 8;
                    FreshAirSysCount = 1;
                    // Satin temperature and MPL40E tile panels have only one AC, one floor-heating
                    // and one fresh-air channel, with no lights, curtains, buttons or music.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)|| MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        // These values replace the ones just set for these two families. They
                        // agree with ReadDeviceConfig, which skips the light, curtain, button and
                        // music reads on these panels.
                        LightButtonCount = 0;
                        CurtainButtonCount = 0;
                        ButtonCount = 0;
                        ACHVACCount = 1;
                        FHPanleCount = 1;
                        MusicThirdCount = 0;
                        FreshAirSysCount =1;
                    }
                }
                else
                {
                    // The reply carries its length in byte 16, and its payload starts at byte 47.
                    // The byte count is clamped so that a short reply never reads past the buffer.
                    // For example, a length byte of 54 gives 21 payload bytes, which is seven
                    // records.
                    int returnLen = Math.Min(sendBuf[16] - 33, sendBuf.Length - 47);
                    // Math.Max stops the array size going negative. For example, a length byte of
                    // 20 gives 20 - 33 = -13, so no records are parsed and every count keeps its
                    // old value.
                    byte[] returnBuf = new byte[Math.Max(returnLen, 0)];
                    Array.Copy(sendBuf, 47, returnBuf, 0, returnBuf.Length);
                    // Each 3-byte record is (large type, small type, count). The pairs matched
                    // here are the same ones used by ReadChannelEnable and the save loops.
                    for (int iloop = 0; iloop < returnBuf.Length / 3; iloop++)
                    {
                        // A kind that does not appear in the reply keeps its previous count.
                        if (returnBuf[iloop * 3] == 1 && returnBuf[iloop * 3 + 1] == 12)
                        {
                            // For example, the record 1, 12, 6 sets six light channels.
                            LightButtonCount = returnBuf[iloop * 3 + 2];
                        }
                        else if (returnBuf[iloop * 3] == 2 && returnBuf[iloop * 3 + 1] == 3)
                        {
                            // The record 2, 3, n sets the curtain count that ReadChannelEnable(2,
                            // 3) loops up to.
                            CurtainButtonCount = returnBuf[iloop * 3 + 2];
                        }
                        else if (returnBuf[iloop * 3] == 4 && returnBuf[iloop * 3 + 1] == 1)
                        {
                            // Buttons are the 4/1 kind. Both ReadButtonEnable and the 4/1 branch
                            // of ReadChannelEnable loop up to this count.
                            ButtonCount = returnBuf[iloop * 3 + 2];
                        }
                        else if (returnBuf[iloop * 3] == 7 && returnBuf[iloop * 3 + 1] == 0)
                        {
                            // AC channels, kind 7/0. The count is taken as sent, with no cap.
                            ACHVACCount = returnBuf[iloop * 3 + 2];
                        }
                        else if (returnBuf[iloop * 3] == 8 && returnBuf[iloop * 3 + 1] == 2)
                        {
                            // For example, the record 8, 2, 12 gives 12, which is cut to 8 just
                            // below.
                            FHPanleCount = returnBuf[iloop * 3 + 2];
                            // Floor-heating channels are capped at 8, whatever the panel reports.
                            if (FHPanleCount > 8)
                                FHPanleCount = 8;
                        }
                        else if (returnBuf[iloop * 3] == 9 && returnBuf[iloop * 3 + 1] == 1)
                        {
                            // Music channels, kind 9/1.
                            MusicThirdCount = returnBuf[iloop * 3 + 2];
                        } else if (returnBuf[iloop * 3] == 19 && returnBuf[iloop * 3 + 1] == 0)
                        {
                            // Fresh-air channels, kind 19/0, which ReadDeviceConfig requests as
                            // 0x13.
                            FreshAirSysCount = returnBuf[iloop * 3 + 2];
                        }
                    }
                    // Pause before the next request. Every successful exchange here is followed by
                    // one.
                    CommonFunction.TimeBetwnNext(10, this);
                }
            }
            else
                return false;
            // Reached after a successful exchange in either mode. Only a failed send returns
            // false.
            return true;
        }
        /// <summary>
        /// 读取默认配置
        /// </summary>
        public void ReadMataPanleDefaulConfig()
        {
            // Runs the full AllInfo read. Whether reply data or fixed defaults end up in the
            // object depends on isReadDefaultConfig, which this method does not change.
            this.ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
        /// <summary>
        /// Builds myButtonList from the 4/1 enable bitmap alone, with no names, icons or targets.
        /// ReadDeviceConfig calls it during the page-overview read only while that list is empty,
        /// and an AllInfo read later rebuilds the list with full properties through
        /// ReadChannelEnable(4, 1).
        /// </summary>
        private bool ReadButtonEnable()
        {
            // The same request that ReadChannelEnable(4, 1) sends. On success byte 27 of the reply
            // gives the button count and the enable bitmap follows from byte 28.
            byte[] sendBuf = new byte[] { 4, 1};
            if (HDLUDP.AddBufToSndList(ref sendBuf, 12038, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
            {
                // Sized for up to 255 buttons, (255 + 7) / 8 = 32 bytes, so the index below stays
                // in range for any byte count.
                byte[] returnBuf = new byte[Math.Max(sendBuf[27] / 8 + 1, (byte.MaxValue + 7) / 8)];
                // In default mode nothing is copied, and the loop below also skips setting
                // FunctionEnable.
                if (!this.isReadDefaultConfig)
                    Array.Copy(sendBuf, 28, returnBuf, 0, Math.Min(sendBuf[27] / 8 + 1, Math.Max(0, sendBuf.Length - 28)));
                // Rebuilds the button list from scratch, giving LoopIDs 1..ButtonCount.
                myButtonList.Clear();
                // ButtonCount must already have been read by ReadTypeMaxChannelCount. A count of 0
                // leaves the list empty.
                for (byte iloop = 1; iloop <= ButtonCount; iloop++)
                {
                    ButtonBasic tempCur = new ButtonBasic(DeviceGuid, ProjectGuid);
                    if (!this.isReadDefaultConfig)
                    {
                        // For example, button 9 reads bit 0 of byte 1.
                        byte curByte = returnBuf[(iloop - 1) / 8];
                        tempCur.FunctionEnable = CommonFunction.GetBit(curByte,(iloop-1)%8);
                    }
                    // LoopID is the 1-based channel number. ReadChannelPropetieValue and the save
                    // code put it in byte 2 of every request header for this channel.
                    tempCur.LoopID = iloop;
                    myButtonList.Add(tempCur);
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Reads the enable bitmap for one channel kind, then builds that kind's list with one
        /// object per channel and reads its properties. An exception is written to the debug output
        /// and the method still returns true.
        /// </summary>
        public bool ReadChannelEnable(byte bytLarge,byte bytSamll)
        {
            try
            {
                // Only the large and small type are sent. On success sendBuf holds the reply, so
                // every later read of sendBuf indexes into that reply.
                byte[] sendBuf = new byte[] { bytLarge, bytSamll};
                if (HDLUDP.AddBufToSndList(ref sendBuf, 12038, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                {
                    ProjectStruct curPro = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault();
                    // Byte 27 of the reply is the channel count, and the bitmap starts at byte 28.
                    // For example, a count of 12 gives 12 / 8 + 1 = 2 bytes.
                    int enableLen = sendBuf[27] / 8 + 1;
                    // At least 32 bytes, so any LoopID up to 255 maps onto an existing byte. Bytes
                    // not copied from the reply stay 0, which means disabled.
                    byte[] returnBuf = new byte[Math.Max(enableLen, (byte.MaxValue + 7) / 8)];
                    if (this.isReadDefaultConfig)
                    {
                        // Default mode uses an all-zero bitmap, so every light, curtain and button
                        // starts disabled. The AC, FH, music and fresh-air kinds are read whatever
                        // their bit says.
                        returnBuf = new byte[20];
                    }
                    else
                        Array.Copy(sendBuf, 28, returnBuf, 0, Math.Min(enableLen, Math.Max(0, sendBuf.Length - 28)));
                    // A pair not matched below still sends the request, then returns true without
                    // touching any list.
                    if (bytLarge == 1)
                    {
                        if (bytSamll == 12)//灯光
                        {
                            // Clearing first means objects edited before a reread are dropped and
                            // replaced, not merged.
                            myCommonLight.Clear();
                            for (byte iloop = 1; iloop <= LightButtonCount; iloop++)
                            {
                                LightBasic tempCur = new LightBasic(DeviceGuid, ProjectGuid);
                                // Channel n uses bit (n-1)%8 of byte (n-1)/8. For example, channel
                                // 10 uses bit 1 of byte 1.
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myCommonLight.Add(tempCur);
                                // Disabled lights stay in the list but keep their constructor
                                // defaults, because only enabled lights have their properties
                                // read.
                                if (tempCur.FunctionEnable == 1)
                                {
                                    // A failed property read returns false at once. The list then
                                    // holds only the channels built up to that point.
                                    if (!this.ReadChannelPropetieValue(tempCur,bytLarge,bytSamll))
                                        return false;
                                }
                                // Lights fill the 40-50 band of the progress bar. For example, the
                                // 3rd of 6 lights gives 40 + 30 / 6 = 45.
                                OnProcess(40 + 10 * iloop / LightButtonCount);
                            }
                        }
                    }
                    else if (bytLarge == 2)
                    {
                        if (bytSamll == 3)//窗帘
                        {
                            myCommonCurtain.Clear();
                            for (byte iloop = 1; iloop <= CurtainButtonCount; iloop++)
                            {
                                CurtainChannelBasic tempCur = new CurtainChannelBasic(DeviceGuid, ProjectGuid);
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myCommonCurtain.Add(tempCur);
                                // Same rule as for lights: a disabled curtain is listed, but its
                                // name and binding are not fetched.
                                if (tempCur.FunctionEnable == 1)
                                {
                                    if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                        return false;
                                }
                                // Curtains fill the 50-60 band.
                                OnProcess(50+10* iloop / CurtainButtonCount);
                            }
                        }
                    }
                    else if (bytLarge == 4)
                    {
                        if (bytSamll == 1)//按键
                        {
                            // The list is rebuilt from scratch, even if ReadButtonEnable already
                            // filled it during the page-overview read.
                            myButtonList.Clear();
                            for (byte iloop = 1; iloop <= ButtonCount; iloop++)
                            {
                                ButtonBasic tempCur = new ButtonBasic(DeviceGuid, ProjectGuid);
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myButtonList.Add(tempCur);
                                if (tempCur.FunctionEnable == 1)
                                {
                                    if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                        return false;
                                }
                                // Button targets are read only from a live device. Default mode
                                // leaves KeyTargets empty.
                                if (!this.isReadDefaultConfig)
                                {
                                    //读取目标
                                    byte noCtrlCount = 0;
                                    // Cleared for each button so that a second read does not
                                    // append to the previous targets.
                                    tempCur.KeyTargets.Clear();
                                    // sendBuf is reused for the target requests. The enable bitmap
                                    // was already copied into returnBuf, so it is not lost.
                                    sendBuf = new byte[4];
                                    // A 4-byte property request with the same header layout that
                                    // ReadChannelPropetieValue builds, sent with the command that
                                    // ReadInfo uses.
                                    sendBuf[0] = bytLarge;
                                    sendBuf[1] = bytSamll;
                                    sendBuf[2] = (byte)tempCur.LoopID;
                                    // Property 7 of a button returns the count of targets and a
                                    // bitmap of which target slots are used.
                                    sendBuf[3] = 7;
                                    byte[] returnCtrlCountBuf = null;
                                    if (HDLUDP.AddBufToSndList(ref sendBuf, 12034, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, bytLarge, bytSamll, sendBuf[2], sendBuf[3], false))
                                    {
                                        // The target count sits at byte 29 of the reply, where
                                        // property data starts in every ReadInfo reply, and the
                                        // slot bitmap follows from byte 30.
                                        noCtrlCount = sendBuf[29];
                                        // Rounds the bitmap up to whole bytes. For example, 10
                                        // targets need 10 / 8 = 1, plus 1 for the remainder,
                                        // giving 2 bytes.
                                        byte byteCount = (byte)(noCtrlCount / 8);
                                        if (noCtrlCount % 8 != 0)
                                            byteCount++;
                                        // With a count of 0 the array is empty and the slot loop
                                        // below does not run.
                                        returnCtrlCountBuf = new byte[byteCount];
                                        Array.Copy(sendBuf, 30, returnCtrlCountBuf, 0, Math.Min(returnCtrlCountBuf.Length, Math.Max(0, sendBuf.Length - 30)));
                                        CommonFunction.TimeBetwnNext(20, this);
                                    }
                                    else
                                        return false;
                                    // Only slots whose bit is set are fetched one by one. Empty
                                    // slots produce no ControlTargets entry, so target IDs can
                                    // have gaps.
                                    for (byte ictrl = 1; ictrl <= noCtrlCount; ictrl++)
                                    {
                                        // For example, slot 10 reads bit 1 of the second bitmap
                                        // byte.
                                        if (CommonFunction.GetBit(returnCtrlCountBuf[(ictrl - 1) / 8], (ictrl - 1) % 8) == 1)
                                        {
                                            // The target request carries only the button number
                                            // and the slot number, without the large or small
                                            // type.
                                            sendBuf = new byte[2];
                                            sendBuf[0] = (byte)tempCur.LoopID;
                                            sendBuf[1] = ictrl;
                                            // The wireless flag depends on whether DeviceType is
                                            // in the all-wireless list.
                                            if (HDLUDP.AddBufToSndList(ref sendBuf, 57344, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true,sendBuf[0],sendBuf[1], false))
                                            {
                                                // Each target is tied to its button through
                                                // FunctionGuid, and its ID keeps the slot number, so
                                                // gaps left by empty slots stay visible.
                                                ControlTargets t = new ControlTargets(ProjectGuid, tempCur.FunctionGuid);
                                                t.ID = ictrl;
                                                // Reply layout from byte 27: type, subnet, device,
                                                // then four parameters.
                                                t.Type = sendBuf[27];
                                                t.SetSubnetIDAndDeviceID(sendBuf[28], sendBuf[29],this);
                                                t.Param1 = sendBuf[30];
                                                t.Param2 = sendBuf[31];
                                                t.Param3 = sendBuf[32];
                                                t.Param4 = sendBuf[33];
                                                tempCur.KeyTargets.Add(t);
                                            }
                                            else
                                                return false;
                                        }
                                    }
                                }
                                // Buttons fill the 30-40 band of the progress bar, ahead of
                                // lights.
                                OnProcess(30 + 10 * iloop / ButtonCount);
                            }
                        }
                    }
                    else if (bytLarge == 7)
                    {
                        if (bytSamll == 0)//PanelAC
                        {
                            // Each AC channel issues its full property sequence: nine requests on
                            // most panels and eight on Satin and MPL40E tile panels. With the
                            // default count of 8 on other panels, that comes to 72 requests.
                            myPanelACList.Clear();
                            for (byte iloop = 1; iloop <= ACHVACCount; iloop++)
                            {
                                PanelAC tempCur = new PanelAC(DeviceGuid, ProjectGuid);
                                tempCur.LoopID = iloop;
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                myPanelACList.Add(tempCur);
                                // AC, FH, music and fresh-air channels always have their
                                // properties read, whether or not their enable bit is set.
                                if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                    return false;
                                // Integer division applies. For example, the 3rd of 8 AC channels
                                // gives 60 + 30 / 8 = 63.
                                OnProcess(60 + 10 * iloop / ACHVACCount);
                            }
                        }
                    }
                    else if (bytLarge == 8)
                    {
                        if (bytSamll == 2)//PanelFH
                        {
                            myPanleFHList.Clear();
                            // The count is at most 8 because ReadTypeMaxChannelCount caps it. Each
                            // channel issues 14 property requests, or 12 on Satin and MPL40E tile
                            // panels.
                            for (byte iloop = 1; iloop <= FHPanleCount; iloop++)
                            {
                                PanelFH tempCur = new PanelFH(DeviceGuid, ProjectGuid);
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myPanleFHList.Add(tempCur);
                                if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                    return false;
                                // For example, the only floor-heating channel of a one-channel
                                // panel gives 70 + 10 = 80.
                                OnProcess(70 + 10 * iloop / FHPanleCount);
                            }
                        }
                    }
                    else if (bytLarge == 9)
                    {
                        if (bytSamll == 1)//MusicPanel
                        {
                            myPanelMusic.Clear();
                            // Each music channel issues four property requests, whatever its
                            // enable bit says.
                            for (byte iloop = 1; iloop <= MusicThirdCount; iloop++)
                            {
                                MusicPanel tempCur = new MusicPanel(DeviceGuid, ProjectGuid);
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myPanelMusic.Add(tempCur);
                                if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                    return false;
                                // Music fills the 80 to 90 band.
                                OnProcess(80 + 10 * iloop / MusicThirdCount);
                            }
                        }
                    } else if (bytLarge == 19)
                    {
                        if (bytSamll == 0)//新风
                        {
                            myPanelFreshAir.Clear();
                            // Each fresh-air channel issues four requests on every panel type. One
                            // or two more follow depending on the panel family, and 2192-type
                            // panels add one more.
                            for (byte iloop = 1; iloop <= FreshAirSysCount; iloop++)
                            {
                                PanelFreshAir tempCur = new PanelFreshAir(DeviceGuid, ProjectGuid);
                                byte curByte = returnBuf[(iloop - 1) / 8];
                                tempCur.FunctionEnable = CommonFunction.GetBit(curByte, (iloop - 1) % 8);
                                tempCur.LoopID = iloop;
                                myPanelFreshAir.Add(tempCur);
                                if (!this.ReadChannelPropetieValue(tempCur, bytLarge, bytSamll))
                                    return false;
                                // Unlike the other kinds, this adds the channel count to 90
                                // instead of a per-item fraction, so 1 fresh-air channel gives 91.
                                OnProcess(90 + FreshAirSysCount);
                            }
                        }
                    }
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                // The exception ends the read for this kind. The list being built keeps the
                // channels that were added before the failure.
                Debug.WriteLine(e.ToString());
            }
            
            return true;
        }

        
        /// <summary>
        /// Reads a channel's properties one request at a time, in a fixed order. The first failed
        /// exchange stops the read and returns false. A fresh 4-byte buffer is built for each
        /// request because ReadInfo replaces it with the reply.
        /// </summary>
        public bool ReadChannelPropetieValue(FunctionBasic temp, byte LargeType, byte SmallType)
        {
            // Every request built here has the same header: large type, small type, loop number,
            // property number. ReadInfo also passes these four bytes to the send call as separate
            // arguments.
            byte[] buf = new byte[4];
            buf[0] = LargeType;
            buf[1] = SmallType;
            buf[2] = (byte)temp.LoopID;
            // The type checks run in turn. An object that matches none of them sends nothing, and
            // the method returns true.
            if (temp is LightBasic)
            {
                LightBasic curLigth = (LightBasic)temp;
                // Property 0 is the name. ReadInfo copies 20 bytes from byte 29 of the reply and
                // decodes them as UTF-8.
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Property 8 carries the light's enable flag, bound subnet, device, type and
                // channel. This is the same record that SaveChannelPropertieValue writes as
                // property 8.
                buf[3] = 8;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 8))
                    return false;

                //ButtonType
                if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                {
                    // Property 10 is the icon type. ReadInfo turns values above 11 into 0 and
                    // flags them for saving.
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    buf[3] = 10;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 10))
                        return false;
                }
            }
            else if (temp is CurtainChannelBasic)
            {
                CurtainChannelBasic curLigth = (CurtainChannelBasic)temp;
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Curtains keep their binding record in property 4, where lights use 8.
                buf[3] = 4;
                if (!ReadInfo(temp, buf, LargeType, SmallType,4))
                    return false;
            }
            else if (temp is ButtonBasic)
            {
                ButtonBasic curLigth = (ButtonBasic)temp;
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // For buttons, property 8 is the icon type, not a binding record.
                buf[3] = 8;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 8))
                    return false;
            }
            else if(temp is PanelAC)
            {
                PanelAC curDLP = (PanelAC)temp;
                // AC reads run in this order: 0 name, 1 modes, 3 temperature range, 4 sensor, 6
                // fan speeds, 9 energy saving, 10 binding, 11 show temperature, and 8 operation
                // type last.
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // ReadInfo rebuilds ModeChoose from this reply and appends Off.
                buf[3] = 1;
                if (!ReadInfo(temp, buf, LargeType, SmallType,1))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // In default mode, ReadInfo stores 0 and 30 instead of the reply values.
                buf[3] = 3;
                if (!ReadInfo(temp, buf, LargeType, SmallType,3))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // One sensor record, read from bytes 30 to 33 of the reply.
                buf[3] = 4;
                if (!ReadInfo(temp, buf, LargeType, SmallType,4))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // ReadInfo rebuilds FanSpeedChoose from this reply and appends Auto.
                buf[3] = 6;
                if (!ReadInfo(temp, buf, LargeType, SmallType,6))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // In default mode, ReadInfo sets PowerSaveEnable to 1.
                buf[3] = 9;
                if (!ReadInfo(temp, buf, LargeType, SmallType,9))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // The binding record: enable, HVAC subnet and device, the thermostat type on
                // thermostat panels, and the AC number.
                buf[3] = 10;
                if (!ReadInfo(temp, buf, LargeType, SmallType,10))
                    return false;
                // Property 11 (show temperature) is not read on Satin temperature or MPL40E tile
                // panels.
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)&& !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    buf[3] = 11;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 11))
                        return false;
                }
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Operation type, the single byte at 29 of the reply.
                buf[3] = 8;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 8))
                    return false;
            }
            else if (temp is PanelFH)
            {
                PanelFH curFH = (PanelFH)temp;
                // Floor heating issues 14 requests on most panels and 12 on Satin and MPL40E tile
                // panels.
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // ReadInfo takes the mode from byte 30, not 29. In default mode it uses Cool.
                buf[3] = 1;
                if (!ReadInfo(temp, buf, LargeType, SmallType,1))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Low and high limits. Default mode uses 5 and 30.
                buf[3] = 3;
                if (!ReadInfo(temp, buf, LargeType, SmallType,3))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Sensor records. Their count comes from byte 29 and is capped by the length of
                // the reply.
                buf[3] = 4;
                if (!ReadInfo(temp, buf, LargeType, SmallType,4))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Working mode, byte 29.
                buf[3] = 6;
                if (!ReadInfo(temp, buf, LargeType, SmallType,6))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Work cycle. Default mode forces 1.
                buf[3] = 7;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 7))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Minimum and maximum PWM. Default mode forces the maximum to 100.
                buf[3] = 8;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 8))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Work speed. Default mode uses 4.
                buf[3] = 9;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 9))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // The single floor-heating channel choice, rebuilt as one SensorInfo.
                buf[3] = 10;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 10))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Heating type, byte 29.
                buf[3] = 11;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 11))
                    return false;
                // Properties 12 (running time) and 14 (show temperature) are skipped on Satin and
                // MPL40E tile panels. Properties 13 and 15 are read on all panels.
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    buf[3] = 12;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 12))
                        return false;
                }
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Relay records. Default mode asks for 4, still capped by the length of the reply.
                buf[3] = 13;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 13))
                    return false;
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    buf[3] = 14;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 14))
                        return false;
                }
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // The status mode and its four temperatures, bytes 29 to 33.
                buf[3] = 15;
                if (!ReadInfo(temp, buf, LargeType, SmallType, 15))
                    return false;
            }
            else if (temp is MusicPanel)
            {
                MusicPanel curMusic = (MusicPanel)temp;
                // Music reads run 0 name, 1, 2 play sources, and 3 zone target.
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                buf[3] = 1;
                if (!ReadInfo(temp, buf, LargeType, SmallType,1))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Play sources. ReadInfo appends Off after the values read.
                buf[3] = 2;
                if (!ReadInfo(temp, buf, LargeType, SmallType,2))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Zone target and music type. ReadInfo chooses the Type from byte 33.
                buf[3] = 3;
                if (!ReadInfo(temp, buf, LargeType, SmallType,3))
                    return false;
            } else if (temp is PanelFreshAir)
            {
                PanelFreshAir curAir = (PanelFreshAir)temp;
                // Fresh-air reads run 0 name, 1 modes, 2 fan speeds and 7 binding on every panel,
                // then the family-dependent records below.
                buf[3] = 0;
                if (!ReadInfo(temp, buf, LargeType, SmallType,0))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // ReadInfo rebuilds MetalPanelModeList from this reply and appends Undefined.
                buf[3] = 1;
                if (!ReadInfo(temp, buf, LargeType, SmallType,1))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // Fan speeds, rebuilt the same way with Undefined appended.
                buf[3] = 2;
                if (!ReadInfo(temp, buf, LargeType, SmallType,2))
                    return false;
                buf = new byte[4];
                buf[0] = LargeType;
                buf[1] = SmallType;
                buf[2] = (byte)temp.LoopID;
                // The binding record: enable at byte 29, then subnet, device and channel at bytes
                // 30, 31 and 34.
                buf[3] = 7;
                if (!ReadInfo(temp, buf, LargeType, SmallType,7))
                    return false;

                // Fresh-air limits (4) and display type (8) exist only outside the Satin and
                // MPL40E tile families, and query setting (10) only inside them.
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    // Temperature limits. Default mode forces the high limit to 30.
                    buf[3] = 4;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 4))
                        return false;
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    // Display type count and display type. Default mode uses SetupList for the
                    // type.
                    buf[3] = 8;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 8))
                        return false;
                }
                else
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    // Query enable, byte 29.
                    buf[3] = 10;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 10))
                        return false;
                }
                // Property 9 (air sensor) is only read on 2192-type panels.
                if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                {
                    buf = new byte[4];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = (byte)temp.LoopID;
                    // Air sensor: five readings, then subnet, device and channel, bytes 29 to 36.
                    buf[3] = 9;
                    if (!ReadInfo(temp, buf, LargeType, SmallType, 9))
                        return false;
                }
            }
            // Reached only when every request for this channel succeeded.
            return true;
        }


        /// <summary>
        /// 保存通道属性信息
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="LargeType"></param>
        /// <param name="SmallType"></param>
        /// <returns></returns>
        public bool SaveChannelPropertieValue(FunctionBasic temp, byte LargeType, byte SmallType,DeviceReadPageDefine PageIndex)
        {
            // buf is rebuilt for each record at exactly the size that record needs, so a field
            // left unset goes out as 0.
            byte[] buf = null;
            // A channel object selects per-channel records by its type. Null selects panel-level
            // records by the large and small type.
            if (temp != null)
            {
                if (temp is LightBasic)
                {
                    LightBasic curLigth = (LightBasic)temp;

                    // AllInfo writes every record, and any other page writes only records whose
                    // isSave flag is set. After a successful send, SaveInfo clears flags.
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveName)
                    {
                        // Four header bytes plus the 20-byte name field.
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        // Names go out as UTF-8 in a fixed 20-byte field. Longer names are cut at
                        // byte 20, and shorter ones are padded with zeros.
                        byte[] temBuf = Encoding.UTF8.GetBytes(curLigth.Name);

                        // For example, a 25-letter ASCII name goes out as its first 20 letters.
                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }

                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveChannelPropertie)
                    {
                        // Ten bytes: the header, then enable, bound subnet, bound device, two type
                        // bytes and bound channel. ReadInfo decodes the same fields from bytes 29
                        // to 34 of a property-8 reply.
                        buf = new byte[10];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 8;
                        buf[4] = curLigth.FunctionEnable;
                        buf[5] = curLigth.BindFunctionSubnetID;
                        buf[6] = curLigth.BindFunctionDeviceID;

                        // Function type as two bytes, high byte first. For example, 0x0102 is sent
                        // as 1, 2. Convert.ToByte throws OverflowException for a value of 65536 or
                        // more.
                        int tt = (int)curLigth.Type;
                        buf[7] = Convert.ToByte(tt / 256);
                        buf[8] = Convert.ToByte(tt % 256);
                        buf[9] = (byte)curLigth.BindFunctionChannelID;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,8))
                            return false;
                    }
                    // The icon record is written only on 2192-type panels, the same ones whose
                    // read requests it.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveIconType)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 10;
                            buf[4] = curLigth.IconType;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,10))
                                return false;
                        }
                    }
                }
                else if (temp is CurtainChannelBasic)
                {
                    CurtainChannelBasic curLigth = (CurtainChannelBasic)temp;
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curLigth.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }

                    // Curtains write the binding record as property 4, in the same ten-byte layout
                    // that lights use for property 8.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveChannelPropertie)
                    {
                        buf = new byte[10];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 4;
                        buf[4] = curLigth.FunctionEnable;
                        buf[5] = curLigth.BindFunctionSubnetID;
                        buf[6] = curLigth.BindFunctionDeviceID;

                        int tt = (int)curLigth.Type;
                        buf[7] = Convert.ToByte(tt / 256);
                        buf[8] = Convert.ToByte(tt % 256);
                        buf[9] = (byte)curLigth.BindFunctionChannelID;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,4))
                            return false;
                    }
                }
                else if (temp is ButtonBasic)
                {
                    ButtonBasic curLigth = (ButtonBasic)temp;
                    // Property 1 carries only the button's enable flag.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveChannelPropertie)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 1;
                        buf[4] = curLigth.FunctionEnable;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,1))
                            return false;
                    }

                    // Buttons write the enable record before the name, the reverse of the order
                    // for lights and curtains.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curLigth.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }

                    // For buttons the icon goes in property 8, where lights use 10.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curLigth.isSaveMetalPanleIconType)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 8;
                        buf[4] = curLigth.IconType;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,8))
                            return false;
                    }
                    
                }
                else if(temp is PanelAC)
                {
                    PanelAC curDLP = (PanelAC)temp;
                    // AC records are written in this order: 0, 1, 3, 4, 6, 7, 8, 9, 10 and,
                    // outside the Satin and MPL40E tile families, 11.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curDLP.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveMode)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 1;
                        // Byte 4 is the Off mode value and byte 5 is the first entry of
                        // ModeChoose. If ModeChoose is empty, byte 5 stays 0.
                        buf[4] = (byte)ModeChoose.Off;
                        // Only the first entry of ModeChoose is sent, even when the list holds
                        // more.
                        if(curDLP.ModeChoose.Count>0)
                        Array.Copy(curDLP.ModeChoose.ToArray(), 0, buf, 5, 1);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,1))
                            return false;
                    }
                    // Bytes 4 and 5 are the first two range entries, which ReadInfo stored from
                    // bytes 29 and 30 in that order.
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveTemperatureRange)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 3;
                        // Fewer than two range values leave both bytes 0.
                        if (curDLP.TeamperatureRange.Count >= 2)
                            Array.Copy(curDLP.TeamperatureRange.ToArray(), 0, buf, 4, 2);
                        if ((!SaveInfo(temp, buf, LargeType, SmallType,3)))
                            return false;
                    }
                    // Each listed sensor is sent as its own property-4 write, all with the same
                    // header.
                    if (curDLP.mySensorInfo.Count > 0)
                    {
                        for (int ic = 0; ic < curDLP.mySensorInfo.Count; ic++)
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.mySensorInfo[ic].isSaveSensorInfo)
                            {
                                buf = new byte[9];
                                buf[0] = LargeType;
                                buf[1] = SmallType;
                                buf[2] = (byte)temp.LoopID;
                                buf[3] = 4;
                                // Byte 4 is fixed at 1, meaning one sensor record. Each sensor is
                                // written as a separate request.
                                buf[4] = 0x01;
                                buf[5] = curDLP.mySensorInfo[ic].Enable;
                                buf[6] = curDLP.mySensorInfo[ic].SubnetID;
                                buf[7] = curDLP.mySensorInfo[ic].DeviceID;
                                buf[8] = curDLP.mySensorInfo[ic].ChannelID;
                                if (!SaveInfo(temp, buf, LargeType, SmallType,4))
                                    return false;
                            }
                        }
                    }
                    // After a read, FanSpeedChoose ends with Auto. A list with one device value
                    // therefore holds [value, Auto], and only the value is sent.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveFan)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 6;
                        // Byte 4 is fixed at 4, and byte 5 is the first fan-speed entry.
                        buf[4] = 4;
                        if (curDLP.FanSpeedChoose.Count > 0)
                            Array.Copy(curDLP.FanSpeedChoose.ToArray(), 0, buf, 5, 1);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,6))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSavePowerAndSwing)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 7;
                        // Swing enable, property 7.
                        buf[4] = curDLP.SwingEnable;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,7))
                            return false;
                    }
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveOperationType)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 8;
                        // Operation type, the value a property-8 read stores.
                        buf[4] = curDLP.OperationType;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,8))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveEnenergy)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 9;
                        // Power-save flag, property 9.
                        buf[4] = curDLP.PowerSaveEnable;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,9))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveChannelPropertie)
                    {

                        buf = new byte[10];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 10;
                        // The binding record for property 10: the HVAC target's enable, subnet and
                        // device, then the two type bytes and the AC number.
                        buf[4] = curDLP.Enable;
                        buf[5] = curDLP.HVACSubnetID;
                        buf[6] = curDLP.HVACDevID;
                        // Bytes 7 and 8 carry the target type as high and low bytes. Byte 8 is
                        // replaced by the thermostat type on panels with a thermostat.
                        buf[7] = 7;
                        buf[8] = 0;

                        if (MatalMultiFunctionDeviceTypeList.MatalMutiFunctionDeviceHAVCWithThermostat.Contains(DeviceType))
                        {
                            buf[8] = (byte)curDLP.ThermostatType;
                        }
                        // A property-10 read takes the AC number back from byte 34.
                        buf[9] = curDLP.ACNum;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,10))
                            return false;
                    }
                    // Show temperature is written only where it is read, outside the Satin and
                    // MPL40E tile families.
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveShowTemperatrueEnable)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 11;
                            buf[4] = (byte)curDLP.ShowTemperatrueEnable;
                            if (!SaveInfo(temp, buf, LargeType, SmallType, 11))
                                return false;
                        }
                    }
                }
                else if (temp is PanelFH)
                {
                    PanelFH curDLP = (PanelFH)temp;
                    // Floor-heating records are written in this order: 0, 1, 3, 4, 6 to 11, then
                    // 12 and 14 outside the Satin and MPL40E tile families, then 13 and 15.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curDLP.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveMode)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 1;
                        buf[4] = (byte)ModeChoose.Off;
                        // ModeChoose is a single byte for floor heating, and ReadInfo reads it
                        // back from byte 30.
                        buf[5] = curDLP.ModeChoose;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,1))
                            return false;
                    }
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveLimit)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 3;
                        // Low limit, then high limit. ReadInfo reads them back from bytes 29 and
                        // 30.
                        buf[4] = curDLP.FhLowLimit;
                        buf[5] = curDLP.FhHighLimit;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,3))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveTemperatureSource)
                    {
                        buf = new byte[13];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 4;

                        // One sensor record. Bytes 9 to 12 stay zero, and with no sensor the whole
                        // record is zero.
                        buf[4] = 0x01;
                        if (curDLP.mySensorInfo.Count > 0)
                        {
                            buf[5] = curDLP.mySensorInfo[0].Enable;
                            buf[6] = curDLP.mySensorInfo[0].SubnetID;
                            buf[7] = curDLP.mySensorInfo[0].DeviceID;
                            buf[8] = curDLP.mySensorInfo[0].ChannelID;
                        }
                        if (!SaveInfo(temp, buf, LargeType, SmallType,4))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSavebytisWorkingMode)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 6;
                        buf[4] = curDLP.WorkingMode;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,6))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSavebytCycle)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 7;
                        buf[4] = curDLP.WorkCycle;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,7))
                            return false;
                    }
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curDLP.issSavePMW)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 8;
                        // Minimum PWM, then maximum PWM.
                        buf[4] = curDLP.MinPWM;
                        buf[5] = curDLP.MaxPWM;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,8))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveWorkSpeed)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 9;
                        buf[4] = curDLP.WorkSpeed;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,9))
                            return false;
                    }
                    // Only the first channel choice is written. ReadInfo builds this list with one
                    // entry.
                    if (curDLP.myFHChannelChoose.Count>0)
                    {
                        PanelAC.SensorInfo temcur = curDLP.myFHChannelChoose[0];
                        if (PageIndex == DeviceReadPageDefine.AllInfo || temcur.isSaveSensorInfo)
                        {
                            buf = new byte[10];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 10;
                            buf[4] = temcur.Enable;
                            buf[5] = temcur.SubnetID;
                            buf[6] = temcur.DeviceID;
                            // Target type 8/0, matching the floor-heating large type.
                            buf[7] = 8;
                            buf[8] = 0;
                            buf[9] = temcur.ChannelID;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,10))
                                return false;
                        }

                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveHeatingType)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 11;
                        buf[4] = curDLP.HeatingType;
                        if (!SaveInfo(temp, buf, LargeType, SmallType,10))
                            return false;
                    }
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveRunningTime)
                        {
                            buf = new byte[9];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 12;
                            // Byte 4 is fixed at 2, followed by start hour, start minute, end hour
                            // and end minute.
                            buf[4] = 0x02;
                            // For example, 8:30 to 17:00 is sent as 2, 8, 30, 17, 0.
                            buf[5] = curDLP.StartTimeH;
                            buf[6] = curDLP.StartTimeM;
                            buf[7] = curDLP.EndTimeH;
                            buf[8] = curDLP.EndTimeM;
                            if (!SaveInfo(temp, buf, LargeType, SmallType, 12))
                                return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveShowTemperatrueEnable)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 14;
                            buf[4] = (byte)curDLP.ShowTemperatrueEnable;
                            if (!SaveInfo(temp, buf, LargeType, SmallType, 14))
                                return false;
                        }
                    }
                    if(PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveRelayChoose)
                    {
                        // Count byte followed by 5 bytes per relay: enable, subnet, device,
                        // channel, inversion. For example, 2 relays need 4 + 10 + 1 = 15 bytes.
                        buf = new byte[4 + 5 * curDLP.myRelayChoose.Count + 1];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 13;
                        // The count byte is the list length. On a later read, ReadInfo caps the
                        // count to the whole 5-byte records the reply holds.
                        buf[4] = (byte)curDLP.myRelayChoose.Count;
                        for (int ic = 0; ic < curDLP.myRelayChoose.Count; ic++)
                        {
                            buf[5 + ic * 5] = curDLP.myRelayChoose[ic].Enable;
                            buf[6 + ic * 5] = curDLP.myRelayChoose[ic].SubnetID;
                            buf[7 + ic * 5] = curDLP.myRelayChoose[ic].DeviceID;
                            buf[8 + ic * 5] = curDLP.myRelayChoose[ic].ChannelID;
                            buf[9 + ic * 5] = curDLP.myRelayChoose[ic].Inversion;
                        }

                        if (!SaveInfo(temp, buf, LargeType, SmallType,13))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveModeTemprature)
                    {
                        buf = new byte[9];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 15;
                        // Status mode, then the normal, day, night and away temperatures, in the
                        // order ReadInfo takes them from bytes 29 to 33.
                        buf[4] = (byte)curDLP.FHStatusMode;
                        buf[5] = curDLP.FHStatusNormalTemperature;
                        buf[6] = curDLP.FHStatusDayTemperature;
                        buf[7] = curDLP.FHStatusNightTemperature;
                        buf[8] = curDLP.FHStatusAwayTemperature;
                        if (!SaveInfo(temp, buf, LargeType, SmallType, 15))
                            return false;
                    }
                }
                else if (temp is MusicPanel)
                {
                    MusicPanel curDLP = (MusicPanel)temp;
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curDLP.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSavePlaySourceChoose)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0x02;
                        // Byte 4 is fixed at 2, and byte 5 is the first play source.
                        buf[4] = 0x02;
                        // With an empty PlaySourceChoose, byte 5 stays 0.
                        if (curDLP.PlaySourceChoose.Count>0)
                        buf[5] = curDLP.PlaySourceChoose[0];
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0x02))
                            return false;
                    }
                    if (curDLP.myMusicZoneInfo.Count > 0)
                    {
                        // Only the first zone entry is written. ReadInfo builds this list with one
                        // entry.
                        PanelAC.SensorInfo temcur = curDLP.myMusicZoneInfo[0];
                        if (PageIndex == DeviceReadPageDefine.AllInfo || temcur.isSaveSensorInfo)
                        {
                            buf = new byte[10];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 0x03;
                            buf[4] = temcur.Enable;
                            buf[5] = temcur.SubnetID;
                            buf[6] = temcur.DeviceID;
                            //target type
                            int t = (int)curDLP.Type;
                            buf[7] = Convert.ToByte(t / 256);
                            buf[8] = Convert.ToByte(t % 256);
                            buf[9] = temcur.ChannelID;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,3))
                                return false;
                        }
                    }
                }
                else if (temp is PanelFreshAir)
                {
                    PanelFreshAir curDLP = (PanelFreshAir)temp;
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveName)
                    {
                        buf = new byte[24];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0;

                        byte[] temBuf = Encoding.UTF8.GetBytes(curDLP.Name);

                        if (temBuf.Length > 20)
                            Array.Copy(temBuf, 0, buf, 4, 20);
                        else
                            Array.Copy(temBuf, 0, buf, 4, temBuf.Length);
                        if (!SaveInfo(temp, buf, LargeType, SmallType,0))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveMode)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 1;
                        // Byte 4 is fixed at 4 and byte 5 is the first mode. After a read the list
                        // ends with Undefined, so its first entry is the device's mode.
                        buf[4] = 4;
                        if (curDLP.MetalPanelModeList.Count > 0)
                            buf[5] = curDLP.MetalPanelModeList[0];
                        if (!SaveInfo(temp, buf, LargeType, SmallType,1))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveFan)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 2;
                        // Same layout for fan speed: the fixed 4, then the first entry.
                        buf[4] = 4;
                        if (curDLP.FanSpeedChoose.Count > 0)
                            buf[5] = curDLP.FanSpeedChoose[0];
                        if (!SaveInfo(temp, buf, LargeType, SmallType,2))
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveChannelPropertie)
                    {
                        buf = new byte[10];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 7;
                        if (curDLP.myFreshAirChannel.Count > 0)
                        {
                            buf[4] = curDLP.FunctionEnable;
                            buf[5] = curDLP.myFreshAirChannel[0].SubnetID;
                            buf[6] = curDLP.myFreshAirChannel[0].DeviceID;
                            // Target type 19/0, the fresh-air kind. With no channel selected the
                            // record is sent as all zeros after the header.
                            buf[7] = 19;
                            buf[8] = 0;
                            buf[9] = curDLP.myFreshAirChannel[0].ChannelID;
                        }

                        if (!SaveInfo(temp, buf, LargeType, SmallType,7))
                            return false;
                    }
                    // && binds tighter than ||, so with AllInfo this record is written even when
                    // myAirSensor is empty, carrying zeros.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.myAirSensor.Count>0 &&curDLP.myAirSensor[0].isSaveSensorInfo)
                    {
                        buf = new byte[12];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = (byte)temp.LoopID;
                        buf[3] = 0x09;
                        // With no sensor, the record after the header is all zeros.
                        if (curDLP.myAirSensor.Count>0)
                        {
                            buf[4] = curDLP.myAirSensor[0].FreshAirCO2;
                            buf[5] = curDLP.myAirSensor[0].FreshAirPM25;
                            buf[6] = curDLP.myAirSensor[0].FreshAirTVOC;
                            buf[7] = curDLP.myAirSensor[0].FreshAirIndoor;
                            buf[8] = curDLP.myAirSensor[0].FreshAirOutdoor;
                            
                            buf[9] = curDLP.myAirSensor[0].SubnetID;
                            buf[10] = curDLP.myAirSensor[0].DeviceID;
                            buf[11] = curDLP.myAirSensor[0].ChannelID;
                        }

                        if (!SaveInfo(temp, buf, LargeType, SmallType,9))
                            return false;
                    }
                    // The query setting is written only on the Satin and MPL40E tile families,
                    // which are also the ones that read it.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveQuerySetting)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 10;
                            buf[4] = curDLP.QueryEnable;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,10))
                                return false;
                        }
                    }
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveLimit)
                        {
                            buf = new byte[6];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 4;
                            // Low limit, then high limit, as ReadInfo reads them from bytes 29 and
                            // 30.
                            buf[4] = curDLP.TemperatrueLowLimit;
                            buf[5] = curDLP.TemperatrueHighLimit;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,4))
                                return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || curDLP.isSaveDisplayType)
                        {
                            buf = new byte[6];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = (byte)temp.LoopID;
                            buf[3] = 8;
                            // Count, then type. The read takes the count from byte 29 and the type
                            // from byte 30.
                            buf[4] = curDLP.DisplayTypeCount;
                            buf[5] = curDLP.DisplayType;
                            if (!SaveInfo(temp, buf, LargeType, SmallType,8))
                                return false;
                        }
                    }
                }
            }
            else
            {
                // temp null: panel-level settings under large/small type 0/0, with loop number 1.
                if (LargeType == 0 && SmallType == 0)//设备信息
                {
                    // Every panel-level record uses loop number 1 in byte 2.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSavePanelBrightness)
                    {
                        buf = new byte[5];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = 1;
                        buf[3] = 5;
                        // Panel brightness, property 5.
                        buf[4] = this.BackBrightness;
                        if (!this.SaveInfo(temp, buf, LargeType, SmallType,5))
                            return false;
                    }
                    // The temperature unit exists only on types in the temperature-type list.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithTemperatureType.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveTemperatureUnit)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 6;
                            buf[4] = TemperatureUnit;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType,6))
                                return false;
                        }
                    }
                    // Progress values inside this call run from 2 to 17, and some steps repeat.
                    // SaveDeviceConfig moves on to 20 and above once this call returns.
                    OnProcess(2);
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithOutTempBroadcast.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveBroadcastTemperature)
                        {
                            // Byte 3 is set below, once the property number has been chosen.
                            buf = new byte[8];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[4] = this.BroadcastEnable;
                            buf[5] = this.BroadcastSubnetID;
                            buf[6] = this.BroadcastDeviceID;
                            buf[7] = this.BroadcastCompensation;
                            // The broadcast-temperature record is property 28 on Satin and MPL40E
                            // tile panels and property 7 on the others, with the same payload.
                            if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)|| MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                            {
                                buf[3] = 28;
                                if (!this.SaveInfo(temp, buf, LargeType, SmallType,28))
                                    return false;
                            }
                            else
                            {
                                buf[3] = 7;
                                if (!this.SaveInfo(temp, buf, LargeType, SmallType, 7))
                                    return false;
                            }
                        }
                    }
                    OnProcess(3);
                    // Standby brightness and backlight colours are written on Satin, MPL40E tile
                    // and 2192-type panels.
                    if(MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveStandbySetting)
                        {
                            buf = new byte[6];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 29;
                            // Sent as two bytes, high byte first. For example, 300 becomes 1, 44.
                            // Values above 65535 make Convert.ToByte throw.
                            buf[4] = Convert.ToByte(StandbyBackLightBrightness / 256);
                            buf[5] = Convert.ToByte(StandbyBackLightBrightness % 256);
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 29))
                                return false;
                        }
                        OnProcess(4);
                        // On a partial save, one flagged colour is enough to send every colour,
                        // because all colours share one record.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || (BackChannelLightColor.Count > 0 && BackChannelLightColor.Where(p => p.isSaveColor).Count() > 0))
                        {
                            // Count byte followed by R, G, B for each colour. For example, 3
                            // colours need 4 + 9 + 1 = 14 bytes.
                            buf = new byte[4 + BackChannelLightColor.Count * 3 + 1];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 31;
                            buf[4] = (byte)BackChannelLightColor.Count;
                            for (int ic = 0; ic < BackChannelLightColor.Count; ic++)
                            {
                                buf[5 + ic * 3] = BackChannelLightColor[ic].ONColor.R;
                                buf[6 + ic * 3] = BackChannelLightColor[ic].ONColor.G;
                                buf[7 + ic * 3] = BackChannelLightColor[ic].ONColor.B;
                            }

                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 31))
                                return false;
                        }
                        OnProcess(5);
                    }

                    // The records from shortcut scenes through date and time display are written
                    // only outside the Satin and MPL40E tile families.
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveShortcutScene)
                        {
                            // The length follows the list. The three scenes a read produces give 4
                            // + 3 + 1 = 8 bytes.
                            buf = new byte[4 + ShortcutScene.Count + 1];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 14;
                            // Byte 4 is a slot mask (0x07, three slots) and each scene number
                            // follows. Read uses bit n of this mask to zero slot n.
                            buf[4] = 7;
                            // Slots that were read as unused hold 0 and go out as 0, while the
                            // mask still marks all three slots as used.
                            Array.Copy(ShortcutScene.ToArray(), 0, buf, 5, ShortcutScene.Count);
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 14))
                                return false;
                        }
                        OnProcess(4);
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveShortcutPage)
                        {
                            // The four pages a read produces give 4 + 4 + 1 = 9 bytes.
                            buf = new byte[4 + ShortCutPage.Count + 1];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 15;
                            // Page mask 0x0F covers four slots.
                            buf[4] = 15;
                            Array.Copy(ShortCutPage.ToArray(), 0, buf, 5, ShortCutPage.Count);
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 15))
                                return false;
                        }

                        // Environment display is skipped on types in the without-environment list,
                        // matching the read.
                        if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeWithoutEnviroment.Contains<int>(DeviceType))
                        {
                            //EnviromentDisplay
                            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveEnviromentDisplay)
                            {
                                // A full read yields up to 13 entries, giving 4 + 13 + 1 = 18
                                // bytes.
                                buf = new byte[4 + EnviromentDisplay.Count + 1];
                                buf[0] = LargeType;
                                buf[1] = SmallType;
                                buf[2] = 1;
                                buf[3] = 21;
                                // Byte 4 is fixed at 6 for the environment display record.
                                buf[4] = 6;
                                Array.Copy(EnviromentDisplay.ToArray(), 0, buf, 5, EnviromentDisplay.Count);
                                if (!this.SaveInfo(temp, buf, LargeType, SmallType, 21))
                                    return false;
                            }
                        }
                        OnProcess(5);
                        // UI style, property 18.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || this.isSaveUIStyle)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 18;
                            buf[4] = this.UIStyle;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 18))
                                return false;
                        }
                        OnProcess(6);
                        // Interface language, property 19.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || this.isSaveFZLanguageChoose)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 19;
                            buf[4] = this.FZLanguageChoose;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 19))
                                return false;
                        }
                        OnProcess(7);
                        if (PageIndex == DeviceReadPageDefine.AllInfo || this.isSavePageEnableList)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 20;
                            // With an empty PageEnableList, byte 4 stays 0 and 0 is sent as the
                            // page mask.
                            if (this.PageEnableList.Count > 0)
                                buf[4] = this.PageEnableList[0];
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 20))
                                return false;
                        }
                        OnProcess(8);
                        // The date and time display mask, property 22.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveTimeAndDate)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 22;
                            buf[4] = this.DateAndTime;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 22))
                                return false;
                        }
                        OnProcess(9);
                    }
                    // The standby delay is written on every panel type, outside the family checks
                    // above.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMetalPanelStandbyDelayTime)
                    {
                        buf = new byte[6];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = 1;
                        buf[3] = 16;
                        // Two-byte delay, high byte first, matching the read at property 16.
                        buf[4] = Convert.ToByte(this.MetalPanelStandbyDelayTime/256);
                        buf[5] = Convert.ToByte(this.MetalPanelStandbyDelayTime % 256);
                        if (!this.SaveInfo(temp, buf, LargeType, SmallType, 16))
                            return false;
                    }
                    OnProcess(10);
                    // Analog broadcast setting, property 23, on every panel type.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveAnalogInfoBroadcastsetting)
                    {
                        buf = new byte[12];
                        buf[0] = LargeType;
                        buf[1] = SmallType;
                        buf[2] = 1;
                        buf[3] = 23;
                        //恒定这种设置方式
                        this.AnalogInfoBroadcastsetting[0] = 0x02;
                        this.AnalogInfoBroadcastsetting[1] = 0x00;
                        this.AnalogInfoBroadcastsetting[3] = 0x02;
                        this.AnalogInfoBroadcastsetting[6] = 0x01;
                        this.AnalogInfoBroadcastsetting[7] = 36;
                        // The 12-byte buffer leaves room for exactly 8 entries after the header.
                        Array.Copy(AnalogInfoBroadcastsetting.ToArray(), 0, buf, 4, AnalogInfoBroadcastsetting.Count);
                        if (!this.SaveInfo(temp, buf, LargeType, SmallType, 23))
                            return false;
                    }
                    OnProcess(11);
                    // Humidity compensation is written only on types in the humidity list.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithHumidity.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveHumidityCompensation)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 25;
                            buf[4] = this.HumidityCompensation;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 25))
                                return false;
                        }
                    }
                    OnProcess(12);
                    // The time and date format and the temperature display unit are written only
                    // on 2192-type panels, the same ones that read them.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDateTimeFormat)
                        {
                            buf = new byte[6];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 9;
                            // Time format, then date format. ReadInfo reads them back from bytes
                            // 29 and 30.
                            buf[4] = TimeFormat;
                            buf[5] = DateFormat;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 9))
                                return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveTemperatureDisplayUnitType)
                        {
                            buf = new byte[5];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 33;
                            buf[4] = TemperatureDisplayUnitType;
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 33))
                                return false;
                        }
                    }
                    OnProcess(13);
                    // Environment targets are skipped on types in the without-environment list.
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeWithoutEnviroment.Contains<int>(DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveEnviromentTarget)
                        {
                            // SubnetID, DeviceID and ChannelID triples after byte 4. Read always
                            // yields 6 targets, giving 4 + 18 + 1 = 23 bytes.
                            buf = new byte[4 + EnviromentTarget.Count * 3 + 1];
                            buf[0] = LargeType;
                            buf[1] = SmallType;
                            buf[2] = 1;
                            buf[3] = 26;
                            // Byte 4 is 6, whatever the length of the list.
                            buf[4] = 6;
                            for (int ic = 0; ic < EnviromentTarget.Count; ic++)
                            {
                                PanelAC.SensorInfo t = EnviromentTarget[ic];
                                buf[5 + ic * 3] = t.SubnetID;
                                buf[6 + ic * 3] = t.DeviceID;
                                buf[7 + ic * 3] = t.ChannelID;
                            }
                            if (!this.SaveInfo(temp, buf, LargeType, SmallType, 26))
                                return false;
                        }
                    }
                    OnProcess(14);
                }
            }
            // Central-logic records (5/1) are only written when called with temp null and 5/1.
            if (LargeType == 5 && SmallType == 1)//中央控制逻辑
            {
                // The IR records are written on every panel type whenever this method is called
                // with 5/1.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveIRSensorSensitivityEnable)
                {
                    buf = new byte[5];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = 1;
                    buf[3] = 1;
                    // IR sensor enable, property 1.
                    buf[4] = this.IRSensorEnable;
                    if (!this.SaveInfo(temp, buf, LargeType, SmallType, 1))
                        return false;
                }
                OnProcess(16);
                // IR sensitivity, property 2.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveIRSensorSensitivity)
                {
                    buf = new byte[5];
                    buf[0] = LargeType;
                    buf[1] = SmallType;
                    buf[2] = 1;
                    buf[3] = 2;
                    buf[4] = this.IRSensorSensitivity;
                    if (!this.SaveInfo(temp, buf, LargeType, SmallType, 2))
                        return false;
                }
                OnProcess(17);
            }
            // Also returns true when the type or the pair matched nothing and no record was
            // written.
            return true;
        }

        /// <summary>
        /// Sends one property read request. On success the reply replaces arayTmp, and its data
        /// starts at byte 29. The matching isSave flag is then cleared, because the value now
        /// equals the device value. In default mode some fields are overwritten with fixed
        /// defaults.
        /// </summary>
        public bool ReadInfo(FunctionBasic temp,byte[] arayTmp,byte bytLargeType,byte bytSmallType,byte bytPropertieType)
        {
            // The four header bytes are evaluated as arguments before the call. They therefore
            // come from the request, even though arayTmp is passed by ref and holds the reply
            // afterwards.
            if (HDLUDP.AddBufToSndList(ref arayTmp, 12034, SubnetID, DeviceID, false, true, true, false, DeviceIP, this,true, arayTmp[0], arayTmp[1], arayTmp[2],arayTmp[3], false))
            {
                // A channel object selects how the reply is decoded. Null selects panel-level
                // records by the large and small type.
                if (temp != null)
                {
                    if (temp is LightBasic)
                    {
                        LightBasic curLigth = (LightBasic)temp;
                        // Each branch clears its isSave flag around storing the value, so after a
                        // read the object counts as matching the device.
                        if(bytPropertieType == 0)//名称
                        {
                            curLigth.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            // A 20-byte name field. Padding zeros stay in the decoded string.
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curLigth.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 8)
                        {
                            // Reply bytes 29 to 34 hold the same fields as the ten-byte property-8
                            // save: enable, subnet, device, two type bytes and channel. Byte 32 is
                            // not read.
                            curLigth.isSaveChannelPropertie = false;
                            curLigth.FunctionEnable = arayTmp[29];
                            curLigth.SetBindFunctionSubnetIDAndDeviceID(arayTmp[30], arayTmp[31]);
                            curLigth.BindFunctionChannelID = arayTmp[34];
                            // Dimming is the fallback type, kept when byte 33 is not 1, 2 or 3.
                            curLigth.Type = CommonEnum.FunctionList.LightDimming;
                            // Byte 33 is the low byte of the target type: 1 Switch, 2 CCT, 3 RGB,
                            // anything else Dimming.
                            if (arayTmp[33] == 1)
                                curLigth.Type = CommonEnum.FunctionList.LightSwitch;
                            else if (arayTmp[33] == 2)
                                curLigth.Type = CommonEnum.FunctionList.LightCCT;
                            else if (arayTmp[33] == 3)
                                curLigth.Type = CommonEnum.FunctionList.LightRGB;

                        }else if(bytPropertieType == 10)
                        {
                            curLigth.isSaveIconType = false;
                            curLigth.IconType = arayTmp[29];
                            // Icon types above 11 are reset to 0 and flagged for saving, so the
                            // corrected value is written back on the next save.
                            if (curLigth.IconType > 11)
                            {
                                curLigth.IconType = 0;
                                curLigth.isSaveIconType = true;
                            }
                                
                        }
                    }
                    else if (temp is CurtainChannelBasic)
                    {
                        CurtainChannelBasic curLigth = (CurtainChannelBasic)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curLigth.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curLigth.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 4)
                        {
                            curLigth.isSaveChannelPropertie = false;
                            curLigth.FunctionEnable = arayTmp[29];
                            curLigth.SetBindFunctionSubnetIDAndDeviceID(arayTmp[30], arayTmp[31]);
                            curLigth.BindFunctionChannelID = arayTmp[34];
                            // Trietex is the fallback when byte 33 is not 1, 2 or 3.
                            curLigth.Type = CommonEnum.FunctionList.CurtainTrietex;
                            if (arayTmp[33] == 1)
                                curLigth.Type = CommonEnum.FunctionList.CurtainRoller;
                            else if (arayTmp[33] == 2)
                                curLigth.Type = CommonEnum.FunctionList.CurtainModule;
                            else if (arayTmp[33] == 3)
                                curLigth.Type = CommonEnum.FunctionList.CurtainShutters;
                        }
                    }
                    else if (temp is ButtonBasic)
                    {
                        ButtonBasic curLigth = (ButtonBasic)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curLigth.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curLigth.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 8)
                        {
                            // Property 8 of a button holds only the icon type.
                            curLigth.IconType = arayTmp[29];
                            curLigth.isSaveMetalPanleIconType = false;
                        }
                    }
                    else if(temp is PanelAC)
                    {
                        PanelAC curDLP = (PanelAC)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curDLP.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curDLP.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }else if(bytPropertieType == 1)
                        {
                            curDLP.isSaveMode = false;
                            byte len = arayTmp[29];
                            // Byte 29 is a count. Up to 8 takes one byte, and more takes count / 8
                            // + 1 bytes. For example, 12 gives 2 bytes.
                            if (len > 8)
                                len = Convert.ToByte(len / 8 + 1);
                            else
                                len = 1;
                            // The list is rebuilt, so earlier entries, including the previous Off,
                            // are dropped.
                            curDLP.ModeChoose.Clear();
                            for (int ic = 0; ic < len; ic++)
                            {
                                // Default mode adds Cool once per counted byte, so a count of 8 or
                                // less gives [Cool, Off].
                                if (this.isReadDefaultConfig)
                                {
                                    curDLP.ModeChoose.Add((byte)ModeChoose.Cool);
                                }
                                else
                                {
                                    // The length check skips bytes the reply does not contain. A
                                    // short reply can leave only Off in the list.
                                    if (arayTmp.Length > 30 + ic)
                                        curDLP.ModeChoose.Add(arayTmp[30 + ic]);
                                }
                            }
                            // Off is always appended after the device values, so the list is never
                            // empty after a read.
                            curDLP.ModeChoose.Add((byte)ModeChoose.Off);//务必强制加入关机功能
                        }else if(bytPropertieType == 3)
                        {
                            // After either branch the range list holds exactly two entries.
                            curDLP.isSaveTemperatureRange = false;
                            curDLP.TeamperatureRange.Clear();
                            if (this.isReadDefaultConfig)
                            {
                                curDLP.TeamperatureRange.Add((byte)0);
                                curDLP.TeamperatureRange.Add((byte)30);
                            }
                            else
                            {
                                curDLP.TeamperatureRange.Add(arayTmp[29]);
                                curDLP.TeamperatureRange.Add(arayTmp[30]);
                            }
                        }else if(bytPropertieType == 4)
                        {
                            curDLP.mySensorInfo.Clear();
                            // The AC reply carries one sensor record, at bytes 30-33.
                            byte targerCount = 0x01;//一个信息体
                            if (this.isReadDefaultConfig)
                                targerCount = 1;
                            for (byte iloop = 0; iloop < targerCount; iloop++)
                            {
                                PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                                temcur.ID = (byte)iloop;
                                // Record layout: enable, subnet, device and channel, at bytes 30
                                // to 33.
                                temcur.Enable = arayTmp[30 + iloop * 4];
                                byte SubnetID = arayTmp[31 + iloop * 4];
                                byte DeviceID = arayTmp[32 + iloop * 4];
                                temcur.ChannelID = arayTmp[33 + iloop * 4];
                                temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                                temcur.isSaveSensorInfo = false;
                                curDLP.mySensorInfo.Add(temcur);
                            }
                        }
                        else if(bytPropertieType == 6)
                        {
                            curDLP.isSaveFan = false;
                            byte len = arayTmp[29];
                            if (len > 8)
                                len = Convert.ToByte(len / 8 + 1);
                            else
                                len = 1;
                            curDLP.FanSpeedChoose.Clear();
                            for (int ic = 0; ic < len; ic++)
                            {
                                if (this.isReadDefaultConfig)
                                {
                                    // For a count of 8 or less, default mode gives [Low, Auto].
                                    curDLP.FanSpeedChoose.Add((byte)FanSpeedChoose.Low);
                                }
                                else
                                {
                                    if (arayTmp.Length > 30 + ic)
                                        curDLP.FanSpeedChoose.Add(arayTmp[30 + ic]);
                                    
                                }
                            }
                            // Auto is always appended after the fan speeds read from the device.
                            curDLP.FanSpeedChoose.Add((byte)FanSpeedChoose.Auto);//务必强制加入Auto功能
                            // Also clears isSaveSpeedAndModeChoose, which SaveInfo otherwise
                            // clears only on a property-5 write.
                            curDLP.isSaveSpeedAndModeChoose = false;
                        }else if(bytPropertieType == 7)
                        {
                            curDLP.isSavePowerAndSwing = false;
                            // Swing enable, byte 29.
                            curDLP.SwingEnable = arayTmp[29];
                        }else if(bytPropertieType == 8)
                        {
                            curDLP.isSaveOperationType = false;
                            curDLP.OperationType = arayTmp[29];
                        }else if(bytPropertieType == 9)
                        {
                            curDLP.isSaveEnenergy = false;
                            curDLP.PowerSaveEnable = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                curDLP.PowerSaveEnable = 1;
                        }else if(bytPropertieType==10)
                        {
                            curDLP.isSaveChannelPropertie = false;
                            // Enable at byte 29, then the HVAC subnet and device at bytes 30 and
                            // 31, which are set together.
                            curDLP.Enable =  arayTmp[29] ;
                            curDLP.SetHVACDevID(arayTmp[30], arayTmp[31]);
                            if (MatalMultiFunctionDeviceTypeList.MatalMutiFunctionDeviceHAVCWithThermostat.Contains(DeviceType))
                            {
                                // Length checks keep a short reply from throwing.
                                if (arayTmp.Length > 33)
                                    curDLP.ThermostatType = arayTmp[33];
                            }
                            // The AC number at byte 34 is the field that byte 9 of the property-10
                            // save carries.
                            if (arayTmp.Length > 34)
                                curDLP.ACNum = arayTmp[34];
                        } else if (bytPropertieType == 11)
                        {
                            curDLP.isSaveShowTemperatrueEnable = false;
                            if (this.isReadDefaultConfig)
                                curDLP.ShowTemperatrueEnable = 1;
                            else
                                curDLP.ShowTemperatrueEnable = arayTmp[29];
                        }
                    }
                    else if (temp is PanelFH)
                    {
                        PanelFH curFH = (PanelFH)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curFH.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curFH.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 1)
                        {
                            // Byte 30 holds the mode. Byte 29 is the position of the fixed Off
                            // byte in the save.
                            curFH.isSaveMode = false;
                            if (this.isReadDefaultConfig)
                                curFH.ModeChoose = (byte)ModeChoose.Cool;
                            else
                                curFH.ModeChoose = arayTmp[30];
                        }
                        else if (bytPropertieType == 3)
                        {
                            curFH.isSaveLimit = false;
                            if (this.isReadDefaultConfig)
                            {
                                curFH.FhLowLimit = 5;
                                curFH.FhHighLimit = 30;
                            }
                            else
                            {
                                curFH.FhLowLimit = arayTmp[29];
                                curFH.FhHighLimit = arayTmp[30];
                            }
                        }
                        else if (bytPropertieType == 4)
                        {
                            curFH.mySensorInfo.Clear();
                            // Byte 29 (0x1D) is the sensor count. It is capped by how many 4-byte
                            // records the reply holds.
                            byte targerCount = arayTmp[0x1D];
                            if (this.isReadDefaultConfig)
                                targerCount = 0x01;
                            // For example, a 38-byte reply holds (38 - 30) / 4 = 2 records, so a
                            // count of 5 becomes 2.
                            int maxSensorCount = Math.Max(0, (arayTmp.Length - 30) / 4);
                            if (targerCount > maxSensorCount)
                                targerCount = (byte)maxSensorCount;
                            for (byte iloop = 0; iloop < targerCount; iloop++)
                            {
                                PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                                temcur.ID = (byte)iloop;
                                temcur.Enable = arayTmp[30 + iloop * 4];
                                byte SubnetID = (byte)arayTmp[31 + iloop * 4];
                                byte DeviceID = (byte)arayTmp[32 + iloop * 4];
                                temcur.ChannelID = arayTmp[33 + iloop * 4];
                                temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                                curFH.mySensorInfo.Add(temcur);

                            }
                            curFH.isSaveTemperatureSource = false;
                        }
                        else if (bytPropertieType == 6)
                        {
                            curFH.isSavebytisWorkingMode = false;
                            // Working mode, byte 29.
                            curFH.WorkingMode = arayTmp[29];
                        }
                        else if (bytPropertieType == 7)
                        {
                            curFH.isSavebytCycle = false;
                            curFH.WorkCycle = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                curFH.WorkCycle = 1;
                        }
                        else if (bytPropertieType == 8)
                        {
                            curFH.issSavePMW = false;
                            curFH.MinPWM = arayTmp[29];
                            curFH.MaxPWM = arayTmp[30];
                            // Default mode keeps the reply's minimum and sets the maximum to 100.
                            if (this.isReadDefaultConfig)
                                curFH.MaxPWM = 100;
                        }
                        else if (bytPropertieType == 9)
                        {
                            curFH.isSaveWorkSpeed = false;
                            if (this.isReadDefaultConfig)
                                curFH.WorkSpeed = 4;
                            else
                                curFH.WorkSpeed = arayTmp[29];
                        }
                        else if (bytPropertieType == 10)
                        {

                            // One channel choice is built: enable at byte 29, subnet and device at
                            // 30 and 31, channel at 34. Bytes 32 and 33, where the save puts the
                            // 8/0 target type, are not stored.
                            curFH.myFHChannelChoose.Clear();
                            PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                            temcur.ID = 1;
                            temcur.Enable = arayTmp[29];
                            byte SubnetID = (byte)arayTmp[30];
                            byte DeviceID = (byte)arayTmp[31];
                            temcur.ChannelID = arayTmp[34];
                            temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                            temcur.isSaveSensorInfo = false;
                            curFH.myFHChannelChoose.Add(temcur);

                        }
                        else if (bytPropertieType == 11)
                        {
                            curFH.isSaveHeatingType = false;
                            // Heating type, byte 29.
                            curFH.HeatingType = arayTmp[29];
                        }
                        else if (bytPropertieType == 12)
                        {
                            curFH.isSaveRunningTime = false;
                            // Bytes 30 to 33 hold start hour, start minute, end hour and end
                            // minute. Byte 29 is skipped.
                            curFH.StartTimeH = arayTmp[0x1E];
                            curFH.StartTimeM = arayTmp[0x1F];
                            curFH.EndTimeH = arayTmp[0x20];
                            curFH.EndTimeM = arayTmp[0x21];
                            // Default mode replaces the hours with 8 and 17 but keeps the minutes
                            // from the reply.
                            if (this.isReadDefaultConfig)
                            {
                                curFH.StartTimeH = 8;
                                curFH.EndTimeH = 17;
                            }
                                
                        }
                        else if (bytPropertieType == 13)
                        {
                            byte count = arayTmp[29];
                            curFH.myRelayChoose.Clear();
                            if (this.isReadDefaultConfig)
                                count = 4;
                            // The relay count is limited to the number of whole 5-byte records
                            // after byte 30.
                            int maxRelayCount = Math.Max(0, (arayTmp.Length - 30) / 5);
                            if (count > maxRelayCount)
                                count = (byte)maxRelayCount;
                            for (byte iloop = 0; iloop < count; iloop++)
                            {

                                PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                                temcur.ID = (byte)iloop;
                                temcur.Enable = arayTmp[30 + iloop * 5];
                                byte SubnetID = (byte)arayTmp[31 + iloop * 5];
                                byte DeviceID = (byte)arayTmp[32 + iloop * 5];
                                temcur.ChannelID = arayTmp[33 + iloop * 5];
                                // Each record is enable, subnet, device, channel and inversion, 5
                                // bytes from byte 30. For example, a 50-byte reply holds (50 - 30)
                                // / 5 = 4 records.
                                temcur.Inversion = arayTmp[34 + iloop * 5];
                                temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                                curFH.myRelayChoose.Add(temcur);
                            }
                            curFH.isSaveRelayChoose = false;
                        } else if (bytPropertieType == 14)
                        {
                            curFH.isSaveShowTemperatrueEnable = false;
                            if (this.isReadDefaultConfig)
                                curFH.ShowTemperatrueEnable = 1;
                            else
                                curFH.ShowTemperatrueEnable = arayTmp[29];
                        }else if(bytPropertieType == 15)
                        {
                            curFH.isSaveModeTemprature = false;
                            // The status mode and four temperatures, the fields that bytes 4 to 8
                            // of the property-15 save carry.
                            curFH.FHStatusMode = arayTmp[29];
                            curFH.FHStatusNormalTemperature = arayTmp[30];
                            curFH.FHStatusDayTemperature = arayTmp[31];
                            curFH.FHStatusNightTemperature = arayTmp[32];
                            curFH.FHStatusAwayTemperature = arayTmp[33];
                        }
                    }
                    else if (temp is MusicPanel)
                    {
                        MusicPanel curMusicDLP = (MusicPanel)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curMusicDLP.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curMusicDLP.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 0x02)
                        {
                            curMusicDLP.isSavePlaySourceChoose = false;
                            byte len = arayTmp[29];
                            if (len > 8)
                                len = Convert.ToByte(len / 8 + 1);
                            else
                                len = 1;
                            // Default mode adds a single RetainedChannels entry.
                            if (this.isReadDefaultConfig)
                            {
                                // In default mode one RetainedChannels entry is added, and Off
                                // follows.
                                curMusicDLP.PlaySourceChoose.Add((byte)PlaySourceChoose.RetainedChannels);
                            }
                            else
                            {
                                for (int ic = 0; ic < len; ic++)
                                {
                                    if (arayTmp.Length > 30 + ic)
                                        curMusicDLP.PlaySourceChoose.Add(arayTmp[30 + ic]);
                                }
                            }
                            // Off is always appended.
                            curMusicDLP.PlaySourceChoose.Add((byte)PlaySourceChoose.Off);//强制加入
                        }
                        else if (bytPropertieType == 0x03)
                        {
                            // Rebuilt as a single zone entry on each read.
                            curMusicDLP.myMusicZoneInfo.Clear();
                            curMusicDLP.isSaveChannelPropertie = false;
                            PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                            temcur.ID = 1;
                            temcur.Enable = arayTmp[29];
                            byte SubnetID = (byte)arayTmp[30];
                            byte DeviceID = (byte)arayTmp[31];
                            // Byte 33 chooses the type: 4 HomePlay, 5 Speak, 6 Hope, and 3 or any
                            // other value Custom.
                            curMusicDLP.Type = CommonEnum.FunctionList.CustomMusic;
                            if (arayTmp[33] == 3) curMusicDLP.Type = CommonEnum.FunctionList.CustomMusic;
                            else if (arayTmp[33] == 4) curMusicDLP.Type = CommonEnum.FunctionList.HomePlayMusic;
                            else if (arayTmp[33] == 5) curMusicDLP.Type = CommonEnum.FunctionList.SpeakMusic;
                            else if (arayTmp[33] == 6) curMusicDLP.Type = CommonEnum.FunctionList.HopeMusic;
                            temcur.ChannelID = arayTmp[34];
                            temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                            temcur.isSaveSensorInfo = false;
                            
                            curMusicDLP.myMusicZoneInfo.Add(temcur);
                        }
                    }else if (temp is PanelFreshAir)
                    {
                        PanelFreshAir curMusicDLP = (PanelFreshAir)temp;
                        if (bytPropertieType == 0)//名称
                        {
                            curMusicDLP.isSaveName = false;
                            byte[] temBuf = new byte[20];
                            Array.Copy(arayTmp, 29, temBuf, 0, temBuf.Length);
                            curMusicDLP.Name = System.Text.Encoding.UTF8.GetString(temBuf);
                        }
                        else if (bytPropertieType == 1)
                        {
                            curMusicDLP.isSaveMode = false;
                            byte len = arayTmp[29];
                            if (len > 8)
                                len = Convert.ToByte(len / 8 + 1);
                            else
                                len = 1;
                            // Rebuilt on each read. Default mode gives [One, Undefined].
                            curMusicDLP.MetalPanelModeList.Clear();
                            if (this.isReadDefaultConfig)
                            {
                                curMusicDLP.MetalPanelModeList.Add((byte)MetalPanelModeList.One);
                            }
                            else
                            {
                                for (int ic = 0; ic < len; ic++)
                                {
                                    if (arayTmp.Length > 30 + ic)
                                        curMusicDLP.MetalPanelModeList.Add(arayTmp[30 + ic]);
                                }
                            }
                            // Undefined is appended after the mode values.
                            curMusicDLP.MetalPanelModeList.Add((byte)MetalPanelModeList.Undefined);//务必强制加入
                        }
                        else if (bytPropertieType == 2)
                        {
                            curMusicDLP.isSaveFan = false;
                            byte len = arayTmp[29];
                            if (len > 8)
                                len = Convert.ToByte(len / 8 + 1);
                            else
                                len = 1;
                            curMusicDLP.FanSpeedChoose.Clear();
                            if (this.isReadDefaultConfig)
                            {
                                // Default mode gives [One, Undefined] for fan speed too, using the
                                // mode enum.
                                curMusicDLP.FanSpeedChoose.Add((byte)MetalPanelModeList.One);
                            }
                            else
                            {
                                for (int ic = 0; ic < len; ic++)
                                {
                                    if (arayTmp.Length > 30 + ic)
                                        curMusicDLP.FanSpeedChoose.Add(arayTmp[30 + ic]);
                                }
                            }
                            curMusicDLP.FanSpeedChoose.Add((byte)MetalPanelModeList.Undefined);//务必强制加入
                        }
                        else if (bytPropertieType == 4)
                        {
                            curMusicDLP.isSaveLimit = false;
                            curMusicDLP.TemperatrueLowLimit = arayTmp[29];
                            curMusicDLP.TemperatrueHighLimit = arayTmp[30];
                            // Default mode keeps the reply's low limit and sets the high limit to
                            // 30.
                            if (this.isReadDefaultConfig)
                                curMusicDLP.TemperatrueHighLimit = 30;
                        } else if (bytPropertieType == 7)
                        {
                            curMusicDLP.myFreshAirChannel.Clear();
                            curMusicDLP.isSaveChannelPropertie = false;
                            // The enable byte goes to the fresh-air object itself, not to the
                            // channel entry.
                            curMusicDLP.FunctionEnable = arayTmp[29];
                            PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                            temcur.ID = 1;
                            byte SubnetID = (byte)arayTmp[30];
                            byte DeviceID = (byte)arayTmp[31];
                            temcur.ChannelID = arayTmp[34];
                            temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                            temcur.isSaveSensorInfo = false;
                            curMusicDLP.myFreshAirChannel.Add(temcur);
                        }
                        else if (bytPropertieType == 0x09)
                        {
                            // A single sensor entry, rebuilt on each read.
                            curMusicDLP.myAirSensor.Clear();
                            PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                            temcur.ID = 1;
                            temcur.FreshAirCO2 = (byte)(arayTmp[29]);
                            temcur.FreshAirPM25 = (byte)(arayTmp[30]);
                            temcur.FreshAirTVOC = (byte)(arayTmp[31]);
                            temcur.FreshAirIndoor = (byte)(arayTmp[32]);
                            temcur.FreshAirOutdoor = (byte)(arayTmp[33]);

                            // The target address follows the five readings, at bytes 34 to 36.
                            byte SubnetID = (byte)arayTmp[34];
                            byte DeviceID = (byte)arayTmp[35];
                            temcur.ChannelID = arayTmp[36];
                            temcur.SetSubnetIDAndDeviceIDManual(SubnetID, DeviceID);
                            temcur.isSaveSensorInfo = false;
                            curMusicDLP.myAirSensor.Add(temcur);
                        }else if(bytPropertieType == 0x08)
                        {
                            curMusicDLP.isSaveDisplayType = false;
                            // Type from byte 30, count from byte 29. Default mode replaces only
                            // the type.
                            curMusicDLP.DisplayType = arayTmp[30];
                            curMusicDLP.DisplayTypeCount = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                curMusicDLP.DisplayType = (byte)DisplayType.SetupList;
                        }else if(bytPropertieType == 0x0A)
                        {
                            curMusicDLP.isSaveQuerySetting = false;
                            // Query enable, byte 29.
                            curMusicDLP.QueryEnable = arayTmp[29];
                        }
                    }
                }
                else
                {
                    // Panel-level records: 0/0 for device information and 5/1 for the IR sensor.
                    if (bytLargeType == 0 && bytSmallType == 0)//设备信息
                    {
                        if (bytPropertieType == 5)
                        {
                            // Default mode replaces the brightness with 100.
                            BackBrightness = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                BackBrightness = 100;
                            isSavePanelBrightness = false;
                        }
                        else if(bytPropertieType == 6)
                        {
                            TemperatureUnit = arayTmp[29];
                            isSaveTemperatureUnit = false;
                        }
                        else if (bytPropertieType == 9)
                        {
                            // Time format at byte 29, date format at byte 30.
                            TimeFormat = arayTmp[29];
                            DateFormat = arayTmp[30];
                            isSaveDateTimeFormat = false;
                        }
                        else if (bytPropertieType == 33)
                        {
                            TemperatureDisplayUnitType = arayTmp[29];
                            isSaveTemperatureDisplayUnitType = false;
                        }
                        else if (bytPropertieType == 16)
                        {
                            // Big-endian. For example, bytes 1 and 44 give 300.
                            MetalPanelStandbyDelayTime = arayTmp[29] * 256 + arayTmp[30];
                            // Default mode replaces the delay with 10.
                            if (this.isReadDefaultConfig)
                                MetalPanelStandbyDelayTime = 10;
                            isSaveMetalPanelStandbyDelayTime = false;
                        }else if(bytPropertieType == 29)
                        {
                            // Standby brightness is taken from byte 30 only, although the save
                            // sends two bytes.
                            StandbyBackLightBrightness = arayTmp[30];
                            isSaveStandbySetting = false;
                        }
                        else if (bytPropertieType == 31)
                        {
                            BackChannelLightColor.Clear();
                            byte count = arayTmp[29];
                            // Default mode asks for 3 colours, still capped by the length of the
                            // reply.
                            if (this.isReadDefaultConfig)
                                count = 3;
                            // Colours come in 3-byte RGB records. The count is capped to the
                            // records present. For example, a 45-byte reply holds 5 records.
                            int maxColorCount = Math.Max(0, (arayTmp.Length - 30) / 3);
                            if (count > maxColorCount)
                                count = (byte)maxColorCount;
                            for (int ic = 0; ic < count; ic++)
                            {
                                ButtonColorInfo temp1 = new ButtonColorInfo();
                                // Colour n is R, G, B at bytes 30 + 3n, 31 + 3n and 32 + 3n.
                                temp1.ONColor = Color.FromArgb(arayTmp[30+ic*3],arayTmp[31+ic*3],arayTmp[32+ic*3]);
                                BackChannelLightColor.Add(temp1);
                                // The flag is cleared after the colour is already in the list.
                                temp1.isSaveColor = false;
                            }
                        }
                        else if (bytPropertieType == 18)
                        {
                            // The flag is cleared before the value is set. Both setters raise
                            // notifications.
                            isSaveUIStyle = false;
                            UIStyle = arayTmp[29];
                        }else if(bytPropertieType == 19)
                        {
                            this.FZLanguageChoose = arayTmp[29];
                            this.isSaveFZLanguageChoose = false;
                        }else if(bytPropertieType == 23)
                        {
                            isSaveAnalogInfoBroadcastsetting = false;
                            // Exactly 8 bytes, 29 to 36, which matches the 8 entries the
                            // property-23 save sends.
                            AnalogInfoBroadcastsetting.Clear();
                            //恒定这种设置方式
                            for (int ic = 0; ic < 8; ic++)
                                AnalogInfoBroadcastsetting.Add(arayTmp[29 + ic]);
                        }
                        else if (bytPropertieType == 7 || bytPropertieType == 28)
                        {
                            isSaveBroadcastTemperature = false;
                            BroadcastEnable = arayTmp[29];
                            // Bytes 30 and 31 are the broadcast target's subnet and device, and
                            // they are set together.
                            SetAllDeviceBroadcastTemperature(arayTmp[30],arayTmp[31]);
                            BroadcastCompensation = arayTmp[32];
                            // Default mode replaces the compensation with 10. The enable flag and
                            // the target still come from the reply.
                            if (this.isReadDefaultConfig)
                                BroadcastCompensation = 10;
                        }
                        else if (bytPropertieType == 25)
                        {
                            isSaveHumidityCompensation = false;
                            // Default mode replaces the compensation with 10.
                            HumidityCompensation = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                HumidityCompensation = 10;
                        }
                        else if (bytPropertieType == 20)
                        {
                            isSavePageEnableList = false;
                            // The list is replaced by a single byte. Default mode stores 0x7F,
                            // with bits 0 to 6 set.
                            PageEnableList.Clear();
                            if (this.isReadDefaultConfig)
                                PageEnableList.Add(0x7F);//默认开启所有功能已读功能
                            else
                                PageEnableList.Add(arayTmp[29]);
                        }
                        else if (bytPropertieType == 22)
                        {
                            isSaveTimeAndDate = false;
                            // Default mode stores 0x03, which shows week and time.
                            DateAndTime = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                DateAndTime = 0x03;
                        }
                        else if (bytPropertieType == 14)
                        {
                            isSaveShortcutScene = false;
                            ShortcutScene.Clear();

                            // Byte 29 is the slot mask and bytes 30 to 32 hold the scenes. A slot
                            // whose bit is clear is stored as 0, so the list always has 3 entries.
                            for (int ic = 0; ic < 3; ic++)
                            {
                                // For example, mask 0x05 with bytes 12, 7, 9 gives [12, 0, 9].
                                ShortcutScene.Add(arayTmp[30 + ic]);
                                if (CommonFunction.GetBit(arayTmp[29], ic) == 0)
                                {
                                    ShortcutScene[ic] = 0;
                                }
                            }


                        }
                        else if (bytPropertieType == 15)
                        {
                            isSaveShortcutPage = false;
                            ShortCutPage.Clear();
                            // Same rule with 4 page slots.
                            for (int ic = 0; ic < 4; ic++)
                            {
                                // For example, mask 0x09 with bytes 1, 2, 3, 4 gives [1, 0, 0, 4].
                                ShortCutPage.Add(arayTmp[30 + ic]);
                                if (CommonFunction.GetBit(arayTmp[29], ic) == 0)
                                {
                                    ShortCutPage[ic] = 0;
                                }
                            }
                        }
                        else if (bytPropertieType == 21)
                        {
                            isSaveEnviromentDisplay = false;
                            EnviromentDisplay.Clear();
                            // Up to 13 entries, fewer if the reply is short.
                            for (int ic = 0; ic < 13; ic++)
                            {
                                // For example, a reply 40 bytes long yields 10 entries, from bytes
                                // 30 to 39.
                                if (arayTmp.Length > 30 + ic)
                                    EnviromentDisplay.Add(arayTmp[30 + ic]);
                            }
                        }
                        else if (bytPropertieType == 26)
                        {
                            isSaveEnviromentTarget = false;
                            EnviromentTarget.Clear();
                            // Always builds 6 targets of 3 bytes each, starting at byte 30.
                            for (byte iloop = 0; iloop < 6; iloop++)
                            {
                                // Target n uses bytes 30 + 3n to 32 + 3n, so the reply must reach
                                // byte 47.
                                PanelAC.SensorInfo temcur = new PanelAC.SensorInfo(ProjectGuid);
                                temcur.ID = (byte)iloop;
                                temcur.SetSubnetIDAndDeviceIDManual(arayTmp[30 + iloop * 3], arayTmp[31 + iloop * 3]);
                                temcur.ChannelID = arayTmp[32 + iloop * 3];
                                EnviromentTarget.Add(temcur);
                            }
                        }
                    }
                    else if (bytLargeType == 5 && bytSmallType == 1)//中央控制逻辑
                    {
                        if(bytPropertieType == 1)
                        {
                            // A successful reply marks that this panel has an IR sensor setting.
                            this.isHasIRSensorEnable = true;
                            isSaveIRSensorSensitivityEnable = false;
                            IRSensorEnable = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                IRSensorEnable = 1;
                        }
                        else if(bytPropertieType == 2)
                        {
                            // A successful reply marks that the panel has an IR sensitivity
                            // setting.
                            this.isHasIRSensorSensitivity = true;
                            isSaveIRSensorSensitivity = false;
                            IRSensorSensitivity = arayTmp[29];
                            if (this.isReadDefaultConfig)
                                IRSensorSensitivity = 100;
                        }
                    }
                }
                // Waits 10 after every successful exchange, including replies whose property
                // matched no branch.
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            // Returns false only when the send itself fails. The contents of the reply are not
            // checked.
            return true;
        }
        /// <summary>
        /// Sends one property write request. On success it clears the isSave flag that matches the
        /// property number in arayTmp[3], then waits 20 before the next request.
        /// </summary>
        public bool SaveInfo(FunctionBasic temp, byte[] arayTmp, byte bytLargeType, byte bytSmallType, byte bytPropertieType)
        {
            // Write requests use command 12036, where reads use 12034. The header bytes are passed
            // the same way as in ReadInfo.
            if (HDLUDP.AddBufToSndList(ref arayTmp, 12036, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, arayTmp[0], arayTmp[1], arayTmp[2], arayTmp[3],false))
            {
                // For a channel object, flags are chosen by byte 3 of arayTmp as it stands after
                // the call. For panel records, they are chosen by the bytPropertieType argument.
                if (temp != null)
                {
                    if (temp is LightBasic)
                    {
                        LightBasic curLigth = (LightBasic)temp;
                        if (arayTmp[3] == 0)//名称
                        {
                            curLigth.isSaveName = false;
                        }else if(arayTmp[3] == 8)
                        {
                            curLigth.isSaveChannelPropertie = false;
                        }
                    }
                    else if (temp is CurtainChannelBasic)
                    {
                        CurtainChannelBasic curLigth = (CurtainChannelBasic)temp;
                        if (arayTmp[3] == 0)//名称
                        {
                            curLigth.isSaveName = false;
                        }
                        else if (arayTmp[3] == 4)
                        {
                            curLigth.isSaveChannelPropertie = false;
                        }
                    }
                    else if (temp is ButtonBasic)
                    {
                        ButtonBasic curLigth = (ButtonBasic)temp;
                        // Buttons write the enable record as property 1, so that number clears
                        // isSaveChannelPropertie.
                        if (arayTmp[3] == 1)
                        {
                            curLigth.isSaveChannelPropertie = false;
                        }else if (arayTmp[3] == 0)//名称
                        {
                            curLigth.isSaveName = false;
                        }
                        else if (arayTmp[3] == 8)
                        {
                            curLigth.isSaveMetalPanleIconType = false;
                        }
                    }
                    else if (temp is PanelAC)
                    {
                        PanelAC curDLP = (PanelAC)temp;
                        if (arayTmp[3] == 0)//名称
                        {
                            curDLP.isSaveName = false;
                        }
                        else if (arayTmp[3] == 1)
                        {
                            curDLP.isSaveMode = false;
                        }
                        else if (arayTmp[3] == 2)
                        {
                            curDLP.isSaveTemperatureType = false;
                        }
                        else if (arayTmp[3] == 3)
                        {
                            curDLP.isSaveTemperatureRange = false;
                        }
                        else if (arayTmp[3] == 4)
                        {
                            if (curDLP.mySensorInfo.Count > 0)
                                curDLP.mySensorInfo[0].isSaveSensorInfo = false;
                        }
                        else if (arayTmp[3] == 5)
                        {
                            curDLP.isSaveSpeedAndModeChoose = false;
                        }
                        else if (arayTmp[3] == 6)
                        {
                            curDLP.isSaveFan = false;
                        }
                        else if (arayTmp[3] == 7)
                        {
                            curDLP.isSavePowerAndSwing = false;
                        }
                        else if (arayTmp[3] == 8)
                        {
                            curDLP.isSaveOperationType = false;
                        }
                        else if (arayTmp[3] == 9)
                        {
                            curDLP.isSaveEnenergy = false;
                        }
                        else if (arayTmp[3] == 0x0A)
                        {
                            curDLP.isSaveChannelPropertie = false;
                        }
                        else if (arayTmp[3] == 11)
                        {
                            curDLP.isSaveShowTemperatrueEnable = false;
                        }
                    }
                    else if (temp is PanelFH)
                    {
                        PanelFH curFH = (PanelFH)temp;
                        // Each floor-heating property number clears its own flag.
                        if (arayTmp[3] == 0)//名称
                        {
                            curFH.isSaveName = false;
                        }
                        else if (arayTmp[3] == 0x01)
                        {
                            curFH.isSaveMode = false;
                        }
                        else if (arayTmp[3] == 3)
                        {
                            curFH.isSaveLimit = false;
                        }
                        else if (arayTmp[3] == 4)
                        {
                            curFH.isSaveTemperatureSource = false;
                        }
                        else if (arayTmp[3] == 6)
                        {
                            curFH.isSavebytisWorkingMode = false;
                        }
                        else if (arayTmp[3] == 7)
                        {
                            curFH.isSavebytCycle = false;
                        }
                        else if (arayTmp[3] == 8)
                        {
                            curFH.issSavePMW = false;
                        }
                        else if (arayTmp[3] == 9)
                        {
                            curFH.isSaveWorkSpeed = false;
                        }
                        else if (arayTmp[3] == 0x0A)
                        {
                            if (curFH.myFHChannelChoose.Count > 0)
                            {
                                curFH.myFHChannelChoose[0].isSaveSensorInfo = false;
                            }

                        }
                        else if (arayTmp[3] == 11)
                        {
                            curFH.isSaveHeatingType = false;
                        }
                        else if (arayTmp[3] == 12)
                        {
                            curFH.isSaveRunningTime = false;
                        }
                        else if (arayTmp[3] == 13)
                        {
                            curFH.isSaveRelayChoose = false;
                        }
                        else if (arayTmp[3] == 14)
                        {
                            curFH.isSaveShowTemperatrueEnable = false;
                        }else if(arayTmp[3] == 0x0F)
                        {
                            curFH.isSaveModeTemprature = false;
                        }
                    }
                    else if (temp is MusicPanel)
                    {
                        MusicPanel curMusicDLP = (MusicPanel)temp;
                        if (arayTmp[3] == 0x00)//名称
                        {
                            curMusicDLP.isSaveName = false;
                        }
                        else if (arayTmp[3] == 0x02)
                        {
                            curMusicDLP.isSavePlaySourceChoose = false;
                        }else if(arayTmp[3] == 0x03)
                        {
                            if (curMusicDLP.myMusicZoneInfo.Count > 0)
                            {
                                curMusicDLP.myMusicZoneInfo[0].isSaveSensorInfo = false;
                            }
                        }
                    }
                    else if (temp is PanelFreshAir)
                    {
                        PanelFreshAir curMusicDLP = (PanelFreshAir)temp;
                        if (arayTmp[3] == 0)//名称
                        {
                            curMusicDLP.isSaveName = false;
                        }
                        else if (arayTmp[3] == 1)
                        {
                            curMusicDLP.isSaveMode = false;
                        }
                        else if (arayTmp[3] == 2)
                        {
                            curMusicDLP.isSaveFan = false;
                        }
                        else if (arayTmp[3] == 4)
                        {
                            curMusicDLP.isSaveLimit = false;
                        } else if (arayTmp[3] == 7)
                        {
                            if (curMusicDLP.myFreshAirChannel.Count > 0)
                            {
                                curMusicDLP.myFreshAirChannel[0].isSaveSensorInfo = false;
                            }
                        } else if (arayTmp[3] == 9)
                        {
                            if(curMusicDLP.myAirSensor.Count>0)
                            {
                                curMusicDLP.myAirSensor[0].isSaveSensorInfo = false;
                            }
                        }
                        else if (arayTmp[3] == 8)
                        {
                            curMusicDLP.isSaveDisplayType = false;
                        }else if(arayTmp[3] == 0x0A)
                        {
                            curMusicDLP.isSaveQuerySetting = false;
                        }
                    }
                }
                else
                {
                    // Panel-level flags, matched by the property-number argument.
                    if (bytLargeType == 0 && bytSmallType == 0)//设备信息
                    {
                        if (bytPropertieType == 5)
                        {
                            isSavePanelBrightness = false;
                        }else if(bytPropertieType == 6)
                        {
                            isSaveTemperatureUnit = false;
                        }
                        else if (bytPropertieType == 9)
                        {
                            isSaveDateTimeFormat = false;
                        }
                        else if (bytPropertieType == 33)
                        {
                            isSaveTemperatureDisplayUnitType = false;
                        }
                        else if (bytPropertieType == 16)
                            isSaveMetalPanelStandbyDelayTime = false;
                        else if(bytPropertieType == 18)
                        {
                            isSaveUIStyle = false;
                        }
                        else if (bytPropertieType == 19)
                        {
                            // The language is taken back from byte 29 of the reply.
                            this.FZLanguageChoose = arayTmp[29];
                            isSaveFZLanguageChoose = false;
                        }
                        else if (bytPropertieType == 23)
                        {
                            isSaveAnalogInfoBroadcastsetting = false;
                        }
                        else if (bytPropertieType == 7 || bytPropertieType == 0x1C)
                        {
                            isSaveBroadcastTemperature = false;
                        }
                        else if (bytPropertieType == 25)
                        {
                            isSaveHumidityCompensation = false;
                        }
                        else if (bytPropertieType == 20)
                        {
                            isSavePageEnableList = false;
                        }
                        else if (bytPropertieType == 22)
                        {
                            isSaveTimeAndDate = false;
                        }
                        else if (bytPropertieType == 14)
                        {
                            isSaveShortcutScene = false;
                        }
                        else if (bytPropertieType == 15)
                        {
                            isSaveShortcutPage = false;
                        }
                        else if (bytPropertieType == 21)
                        {
                            isSaveEnviromentDisplay = false;
                        }
                        else if (bytPropertieType == 26)
                        {
                            isSaveEnviromentTarget = false;
                        }else if(bytPropertieType == 29)
                        {
                            isSaveStandbySetting = false;
                        }
                        else if (bytPropertieType == 31)
                        {
                            // Property 31 covers all colours at once, so every colour's flag is
                            // cleared.
                            BackChannelLightColor.ToList().ForEach(t => t.isSaveColor = false);
                        }
                    }
                    else if (bytLargeType == 5 && bytSmallType == 1)//中央控制逻辑
                    {
                        if (bytPropertieType == 1)
                        {
                            isSaveIRSensorSensitivityEnable = false;
                        }
                        else if (bytPropertieType == 2)
                        {
                            isSaveIRSensorSensitivity = false;
                        }
                    }
                }
                // Writes wait 20, twice the wait after a read.
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            // Only a failed send returns false.
            return true;
        }
        /// <summary>
        /// Reads the panel in a fixed order: common config, sleep group, channel counts, panel
        /// settings, page overview, then buttons, lights, curtains, AC, FH, music and fresh air.
        /// The channel counts must be read first because every channel loop uses them. Any failed
        /// step aborts the read with false.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The common configuration is read first. Any false return stops the whole read, and
            // nothing after it is attempted.
            if(!ReadDeviceBasciCommonConfig(PageIndex))
                return false;
            OnProcess(1);
            byte[] sendBuf = null;
            // The sleep group is read before the channel counts.
            if (!ReadSleepGroup())
                return false;

            // The counts bound every channel loop below, so they must be read before any channel
            // kind.
            if (!ReadTypeMaxChannelCount())
                return false;
            OnProcess(2);
            // Panel-level records are read only for AllInfo and the PanelBasic page.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelBasic)
            {
                
                {
                    // Panel-level requests use 0/0 with loop number 1, and the property number
                    // last.
                    sendBuf = new byte[] { 0, 0x00, 0x01, 5 };
                    // Property 5, backlight brightness.
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 5))
                        return false;

                    //温度单位
                    if(MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithTemperatureType.Contains<int>(DeviceType))
                    {
                        sendBuf = new byte[] { 0, 0x00, 0x01, 6 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 6))
                            return false;
                    }

                    OnProcess(3);
                    // Property 16, the standby delay, read on every panel type.
                    sendBuf = new byte[] { 0, 0x00, 0x01, 16 };
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 16))
                        return false;

                    OnProcess(4);
                    if(!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)&& !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        // UI style and language exist only outside the Satin and MPL40E tile
                        // families.
                        sendBuf = new byte[] { 0, 0x00, 0x01, 18 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 18))
                            return false;
                        OnProcess(5);
                        sendBuf = new byte[] { 0, 0x00, 0x01, 19 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 19))
                            return false;
                        OnProcess(6);
                        if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithOutTempBroadcast.Contains<int>(DeviceType))
                        {
                            // Property 7, broadcast temperature, skipped on types listed as
                            // without it.
                            sendBuf = new byte[] { 0, 0x00, 0x01, 7 };
                            if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 7))
                                return false;
                            OnProcess(7);
                        }
                    }
                    // These panels use property 28 for broadcast temperature instead of 7, and
                    // they also have backlight colours (31).
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)|| MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        sendBuf = new byte[] { 0, 0x00, 0x01, 28 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 28))
                            return false;

                        sendBuf = new byte[] { 0, 0x00, 0x01, 31 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 31))
                            return false;
                    }
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) || MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType) ||MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                    {
                        // Standby brightness, property 29, on Satin, 2192 and MPL40E tile panels.
                        sendBuf = new byte[] { 0, 0x00, 0x01, 29 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 29))
                            return false;
                    }
                    sendBuf = new byte[] { 0, 0x00, 0x01, 23 };
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 23))
                        return false;


                    // Analog request with first byte 2. Property 23 just above was read with the
                    // same fixed layout.
                    sendBuf = new byte[2];
                    sendBuf[0] = 0x02;
                    if (!this.ReadAnalogInfo(sendBuf))
                        return false;


                    OnProcess(8);
                    // Humidity compensation, only for types in the humidity list.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeListWithHumidity.Contains<int>(DeviceType))
                    {
                        sendBuf = new byte[] { 0, 0x00, 0x01, 25 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 25))
                            return false;
                    }
                    OnProcess(9);
                    //中央控制逻辑
                    sendBuf = new byte[] { 0x05, 0x01, 0x01, 1 };
                    // The IR sensor records, 5/1 properties 1 and 2, are requested on every panel
                    // type. A failed reply aborts the read.
                    if (!this.ReadInfo(null, sendBuf, 0x05, 0x01, 1))
                        return false;
                    OnProcess(10);
                    sendBuf = new byte[] { 0x05, 0x01, 0x01, 2 };
                    if (!this.ReadInfo(null, sendBuf, 0x05, 0x01, 2))
                        return false;
                    OnProcess(11);
                    // Time and date format and the temperature display unit, only on 2192-type
                    // panels.
                    if (MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceType2192.Contains<int>(DeviceType))
                    {
                        sendBuf = new byte[] { 0x00, 0x00, 0x01, 9 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 9))
                            return false;
                        sendBuf = new byte[] { 0x00, 0x00, 0x01, 33 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 33))
                            return false;
                    }
                    OnProcess(12);
                    // Environment display and targets, skipped on types without them.
                    if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceTypeWithoutEnviroment.Contains<int>(DeviceType))
                    {
                        //EnviromentDisplay
                        sendBuf = new byte[] { 0x00, 0x00, 0x01, 21 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 21))
                            return false;
                        OnProcess(13);
                        sendBuf = new byte[] { 0x00, 0x00, 0x01, 26 };
                        if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 26))
                            return false;
                        OnProcess(14);
                    }
                }
            }
            // Page switches, date and time display and shortcuts are read for AllInfo and the
            // page-overview page.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelPageOverview)
            {
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    //开关打开页面
                    sendBuf = new byte[] { 0x00, 0x00, 0x01, 20 };
                    // Property 20 fills PageEnableList, which the bit… properties read.
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 20))
                        return false;
                    OnProcess(21);
                    // Property 22 fills DateAndTime, which bitWeek, bitTime and bitDate read.
                    sendBuf = new byte[] { 0x00, 0x00, 0x01, 22 };
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 22))
                        return false;

                    //快捷操作 场景 和 功能界面读取
                    OnProcess(22);
                    sendBuf = new byte[] { 0x00, 0x00, 0x01, 14 };
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 14))
                        return false;

                    OnProcess(23);
                    sendBuf = new byte[] { 0x00, 0x00, 0x01, 15 };
                    if (!this.ReadInfo(null, sendBuf, 0x00, 0x00, 15))
                        return false;

                    //面板按键开关
                    if (!(myButtonList.Count > 0))
                    {
                        // Runs only when no buttons exist yet, for example on a page-overview read
                        // before any button read.
                        if (!ReadButtonEnable())
                            return false;
                    }
                }
                OnProcess(24);
            }
            // Reported whatever page was asked for.
            OnProcess(30);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelButton)
            {
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    // Buttons, lights, curtains and music are skipped on Satin and MPL40E tile
                    // panels, whose counts for these kinds are zero in default mode.
                    if (!ReadChannelEnable(4, 1))
                        return false;
                }
            }
            OnProcess(40);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelMetalLight)
            {
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    if (!ReadChannelEnable(1, 12))
                        return false;
                }
                    
            }
            OnProcess(50);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelMetalCurtain)
            {
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    if (!ReadChannelEnable(2, 3))
                        return false;
                }
            }
            OnProcess(60);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelAC)
            {
                // AC and floor heating are read on every panel type.
                if (!ReadChannelEnable(7, 0))
                    return false;
            }
            OnProcess(70);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelFH)
            {
                if (!ReadChannelEnable(8, 2))
                    return false;
            }
            OnProcess(80);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelMusic)
            {
                if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
                {
                    if (!ReadChannelEnable(9, 1))
                        return false;
                }
            }
            OnProcess(90);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelFreshAir)
            {
                // 0x13 is 19, the fresh-air kind.
                if (!ReadChannelEnable(0x13, 0))
                    return false;
            }
            // Remarks and read-page state come last, before 100 is reported.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false))
                return false;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Writes in the same order as the read. Panel-level records go first, then each channel
        /// list. isDeviceInfoChanged is only cleared when every write succeeds.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The common configuration and the sleep group go first, then the panel-level records.
            if (!SaveDeviceBasciCommonConfig(PageIndex))
                return false;
            OnProcess(1);
            if (!SaveSleepGroup(PageIndex))
                return false;
            //设备信息
            if (!SaveChannelPropertieValue(null, 0x00, 0x00, PageIndex))
                return false;
            // The IR records go out only through this 5/1 call. The 0/0 call above covers the
            // other panel-level records.
            if (!SaveChannelPropertieValue(null, 0x05, 0x01, PageIndex))
                return false;

            if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)&& !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
            {
                // Lights are saved before curtains and buttons.
                for (byte iloop = 1; iloop <= myCommonLight.Count; iloop++)
                {
                    if (!SaveChannelPropertieValue(myCommonLight[iloop - 1], 0x01, 0x0C, PageIndex))
                        return false;
                    // For example, the 3rd of 6 lights gives 20 + 30 / 6 = 25.
                    OnProcess(20 + 10 * iloop / myCommonLight.Count);
                }
            }
            if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
            {
                for (byte iloop = 1; iloop <= myCommonCurtain.Count; iloop++)
                {
                    // Curtains fill the 30 to 40 band.
                    if (!SaveChannelPropertieValue(myCommonCurtain[iloop - 1], 0x02, 0x03, PageIndex))
                        return false;
                    OnProcess(30 + 10 * iloop / myCommonCurtain.Count);
                }
            }
            if(!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType)&& !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
            {
                // Buttons fill the 40 to 50 band, and each button is followed by its targets.
                for (byte iloop = 1; iloop <= myButtonList.Count; iloop++)
                {
                    if (!SaveChannelPropertieValue(myButtonList[iloop - 1], 0x04, 0x01, PageIndex))
                        return false;
                    // A button's control targets are written right after its own properties.
                    if (!myButtonList[iloop - 1].SaveTargets(this, PageIndex))
                        return false;
                    OnProcess(40 + 10 * iloop / myButtonList.Count);
                }
            }
            
            // AC, FH and fresh-air channels are written on all panel types, and music only outside
            // the Satin and MPL40E tile families.
            for (byte iloop = 1; iloop <= myPanelACList.Count; iloop++)
            {
                // AC channels fill the 50 to 60 band. An empty list skips its loop and reports
                // nothing.
                if (!SaveChannelPropertieValue(myPanelACList[iloop - 1], 0x07, 0x00, PageIndex))
                    return false;
                OnProcess(50 + 10 * iloop / myPanelACList.Count);
            }
            for (byte iloop = 1; iloop <= myPanleFHList.Count; iloop++)
            {
                // Floor heating fills the 60 to 70 band.
                if (!SaveChannelPropertieValue(myPanleFHList[iloop - 1], 0x08, 0x02, PageIndex))
                    return false;
                OnProcess(60 + 10 * iloop / myPanleFHList.Count);
            }
            if (!MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceSatinTemperaturePanle.Contains<int>(DeviceType) && !MatalMultiFunctionDeviceTypeList.MatalMultiFunctionDeviceMPL40E_TILE_Panle.Contains<int>(DeviceType))
            {
                for (byte iloop = 1; iloop <= myPanelMusic.Count; iloop++)
                {
                    // Music fills the 70 to 80 band.
                    if (!SaveChannelPropertieValue(myPanelMusic[iloop - 1], 0x09, 0x01, PageIndex))
                        return false;
                    OnProcess(70 + 10 * iloop / myPanelMusic.Count);
                }
            }
            for (byte iloop = 1; iloop <= myPanelFreshAir.Count; iloop++)
            {
                // Fresh air fills the 80 to 90 band.
                if (!SaveChannelPropertieValue(myPanelFreshAir[iloop - 1], 0x13, 0x00, PageIndex))
                    return false;
                OnProcess(80 + 10 * iloop / myPanelFreshAir.Count);
            }
            this.isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }

    }
}

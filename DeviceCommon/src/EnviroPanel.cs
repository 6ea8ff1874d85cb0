/*
 * Models a paged panel and reads and writes its page count, start page, timer value, per-page icon
 * lists and the AC, floor heating and music items that those icons refer to. ReadDeviceConfig
 * reads in a fixed order: base panel data, then ReadColorPagesCount sets TotalPages, then
 * ReadPageInfo rebuilds myPageInfo with one icon list per page, and finally each icon is checked
 * against the ID range properties to create or update entries in myPanelACList, myPanleFHList and
 * myPanelMusic. SaveDeviceConfig writes in the same order. On a partial save it uses the isSave
 * flags to limit what is sent. Changes to pages and their icon lists are passed on as panel
 * property notifications through the CollectionChanged and PropertyChanged handlers. The ID ranges
 * and several read and save steps depend on which EnviroPanelDeviceTypeList lists contain
 * DeviceType.
 */
using CommonUserControl;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using static DeviceCommon.EnviroPanel;

namespace DeviceCommon
{
    /// <summary>
    /// 环境控制面板，每一列表示一个环境控制面板
    /// </summary>
    [Serializable]
    public class EnviroPanel : PanelBasic
    {
        private byte _TotalPages;  //ColorPagesCount 4  Panel总页数.  HKVersionColorPanelStyle==88 时 表示页码个数
        private byte _MainPage;    //ColorPagesCount 5  0:Panel总页数等于0时无效 1:第1页 2:第2页   0xfe显示所有页,0xff:不显示任何页     HKVersionColorPanelStyle==88 时“1号页起始页码为2，17号页显示起始页码为1， 17及以后的页面个数在0000H1表示
        private byte _HKVersionPanelStyle;
       
        /// <summary>
        /// [JsonProperty] puts this private field into the JSON, so every serialized panel carries
        /// the marker string; the read-only property below only exposes it.
        /// </summary>
        [JsonProperty]
        private string _EnviroPanelJsonMark = "EnviroPanel";
        /// <summary>
        /// （标识用）序列化时，JSON中会添加一个JsonMark
        /// </summary>
        public string EnviroPanelJsonMark { get { return _EnviroPanelJsonMark; } }

        /// <summary>
        /// Starts at 12 and can only grow. ReadPageInfo raises it when a page reply reports more
        /// icons, and that larger count then sets how many icons every later page reads.
        /// </summary>
        private byte _ButtonCountInOnePage = 12;
        /// <summary>
        /// 一页是12按键页面，这是最多的按键数量，不是一定会有12个按键  
        /// 因为配套不同的面板，可能会有9个按键   
        /// DLF面板也没有12按键
        /// </summary>
        public byte ButtonCountInOnePage { get => _ButtonCountInOnePage; private set => _ButtonCountInOnePage = value; }// Disable modifying this.

        private byte _TimerLight = 3; //Ticks per second for multiplex  Timer Interval
        /// <summary>
        /// Dirty flags. When set, a save with a page other than AllInfo still writes the page count
        /// and start page (first flag) or the timer value (second flag). A successful read or write
        /// clears them.
        /// </summary>
        private bool _isSaveMainPage = false;
        private bool _isSaveTimerLight = false; 

        // Color pages list
        public ObservableCollection<PageInfo> myPageInfo = new ObservableCollection<PageInfo>();
        /// <summary>
        /// Hooking here means every PageInfo added to myPageInfo later gets its PropertyChanged
        /// passed on to the panel.
        /// </summary>
        public EnviroPanel()
        {
            myPageInfo.CollectionChanged += EnviroPageInfo_CollectionChanged;
        }
        /// <summary>
        /// Bind LinkButton Changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propervalue"></param>
        /// <param name="propertyname"></param>
        private void LinkButton_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // Reports any change under the single name myLinkButton, whatever property changed,
            // and passes on the sender and the new value.
            NotifyPropertyChanged(obj, propervalue, "myLinkButton");
        }
        private void EnviroPageInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added items are subscribed. Other actions, such as the Reset from the Clear in
            // ReadPageInfo, skip this block but still raise the notification below.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // NewItems may hold null or other objects; only PageInfo instances are
                    // subscribed.
                    if (item != null && item is PageInfo)
                    {
                        (item as PageInfo).PropertyChanged += EnviroPageInfo_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }
        private void EnviroPageInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Prefixes the page's property name. An icon replacement (PageInfo raises "PageInfo")
            // arrives as myPageInfo_PageInfo, and a dirty-flag change (raised with an empty name)
            // arrives as myPageInfo_.
            NotifyPropertyChanged(sender, "myPageInfo_" + e.PropertyName);

        }

        [Newtonsoft.Json.JsonIgnore]
        public byte LightIDStart
        {
            get
            {
                // Light icon IDs begin here; SetButtonPageID maps button LoopID 1 to this first
                // ID.
                return 3;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte LightIDEnd
        {
            get
            {
                // Light icons run from LightIDStart to this end: 3..62 gives 60 IDs by default,
                // and 3..38 gives 36 on 36-button types.
                byte LightIDEnd = 62;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    LightIDEnd = 38;
                return LightIDEnd;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public byte ACIDStart
        {
            get
            {
                // Each range starts right after the previous one ends: AC is 63..71 by default and
                // 39..47 on 36-button types, nine IDs either way.
                byte ACIDStart = 63;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    ACIDStart = 39;
                return ACIDStart;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte ACIDEnd
        {
            get
            {
                byte ACIDEnd = 71;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    ACIDEnd = 47;
                return ACIDEnd;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte FHIDStart
        {
            get
            {
                // Floor heating follows AC: 72..80, or 48..56 on 36-button types. ReadDeviceConfig
                // turns an icon in this range into a LoopID equal to the icon minus this start, so
                // 0..8.
                byte FHIDStart = 72;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    FHIDStart = 48;
                return FHIDStart;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte FHIDEnd
        {
            get
            {
                byte FHIDEnd = 80;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    FHIDEnd = 56;
                return FHIDEnd;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte MusicIDStart
        {
            get
            {
                // Music follows floor heating: 81..89, or 57..65 on 36-button types.
                byte MusicIDStart = 81;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    MusicIDStart = 57;
                return MusicIDStart;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public byte MusicIDEnd
        {
            get
            {
                byte MusicIDEnd = 89;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    MusicIDEnd = 65;
                return MusicIDEnd;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public byte MaxLight
        {
            get
            {
                // Equals LightIDEnd - LightIDStart + 1 in both cases: 62 - 3 + 1 = 60 and 38 - 3 +
                // 1 = 36.
                byte MaxLight = 60;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    MaxLight = 36;
                return MaxLight;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public byte FrmLink
        {
            get
            {
                // Unlike the other ranges, 90..99 does not shift for 36-button types, so on those
                // types IDs 66..89 fall in no range defined here.
                return 90;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public byte ToLink
        {
            get
            {
                return 99;
            }
        }

        /// <summary>
        /// The OBLEZA check runs last, so it wins over the 36-button address when a type is in
        /// both lists.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int FontStartAddress
        {
            get
            {
                int FontStartAddress = 0x25115C;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas36Buttons.Contains(DeviceType))
                    FontStartAddress = 0x2278B4;
                if (EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                    FontStartAddress = 0x1742B4;
                return FontStartAddress;
            }
        }


        /// <summary>
        /// 总页数
        /// </summary>
        public byte TotalPages { get => _TotalPages; set { _TotalPages = value; NotifyPropertyChanged(_TotalPages, "PageInfo"); } }  // If totalpages  equals 0 ,The panel will shows black screen.
        /// <summary>
        /// 起始页面
        /// </summary>
        public byte MainPage { get => _MainPage; set { _MainPage = value; NotifyPropertyChanged(_MainPage, "PageInfo"); } }    // If mainpage eqauls to 0,
                                                                                       // panel will scroll every pages automatically.
        public byte HKVersionPanelStyle { get => _HKVersionPanelStyle; set { _HKVersionPanelStyle = value; NotifyPropertyChanged(_HKVersionPanelStyle, "HKVersionPanelStyle"); } }

        public byte TimerLight { get => _TimerLight; set { _TimerLight = value;  NotifyPropertyChanged(TimerLight, "TimerLight"); } }  //多路时间片 Timer Interval

        /// <summary>
        /// These flag setters raise a notification with an empty sender and name. None of the value
        /// setters above set the flags, so whatever edits a value must also set the matching flag
        /// for a partial save to send it.
        /// </summary>
        public bool isSaveMainPage { get => _isSaveMainPage; set { _isSaveMainPage = value; NotifyPropertyChanged("", ""); } }

        public bool isSaveTimerLight { get => _isSaveTimerLight; set { _isSaveTimerLight = value; NotifyPropertyChanged("", ""); } }


        /// <summary>
        /// 读取彩光面板的总页数和起始页面
        /// </summary>
        /// <returns></returns>
        public bool ReadColorPagesCount()
        {
            // After a successful call, data holds the reply buffer, which is read at fixed offsets
            // below.
            byte[] data = null;
            if (HDLUDP.AddBufToSndList(ref data, 0x19B6, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), false
                 , DeviceIP, this, false))
            {
                // Reply offsets 25 and 26 hold the page count and the start page; each setter
                // raises a PageInfo notification.
                TotalPages = data[25];
                MainPage = data[26];
                // A count of 0 becomes one page starting at page 1, so ReadPageInfo reads at least
                // one page afterwards. For example, a reply of 0 and 0xFE becomes 1 and 1.
                if (TotalPages < 1)
                {
                    TotalPages = 1;
                    MainPage = 1;
                }
                // Spaces this request from the next device request.
                CommonFunction.TimeBetwnNext(10, this);

                // Offline-added panels end with one page starting at page 1, whatever the reply
                // held.
                if (DeviceAddType == CommonEnum.DeviceAddType.OffLineAdd)
                {
                    TotalPages = 1;
                    MainPage = 1;
                }
                // The values now match the device, so a later partial save will not resend them.
                isSaveMainPage = false;
            }
            else return false;

            // The timer value is read only for 60-button types that are not in the new-mode list;
            // SaveColorPagesCount uses the same test before writing it.
            if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType) &&
                !EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType))
            {
                data = new byte[1];
                // The single request byte 0x3c is also the leading byte that SaveColorPagesCount
                // writes back with the value.
                data[0] = 0x3c;
                if (HDLUDP.AddBufToSndList(ref data, 0x19B2, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
           , DeviceIP, this, false))
                {
                    // Reply offset 26 holds the timer value.
                    TimerLight = data[26];

                    CommonFunction.TimeBetwnNext(10, this);

                    isSaveTimerLight = false;
                }
                else return false;
            }
            return true;
        }
        public bool SaveColorPagesCount(DeviceReadPageDefine PageIndex)
        {
            // With AllInfo both values are written every time; for any other page, only when
            // isSaveMainPage is set.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMainPage)
            {
                // The payload is two bytes: total pages, then start page.
                byte[] DataBuf = new byte[]{
                TotalPages,
                MainPage };

                if (HDLUDP.AddBufToSndList(ref DataBuf, 0x19B8, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), false, DeviceIP, this, false))
                {
                    isSaveMainPage = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType) && !EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType))
            {
                // Same rule as above: a full save, or a pending change flagged by
                // isSaveTimerLight.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveTimerLight)
                {
                    // 0x3c matches the request byte ReadColorPagesCount sends, followed by the
                    // value.
                    byte[] DataBuf = new byte[]{
                    0x3c,
                    TimerLight };

                    if (HDLUDP.AddBufToSndList(ref DataBuf, 0x19B4, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
               , DeviceIP, this, false))
                    {
                        isSaveTimerLight = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 读取面板各页的图标ID 
        /// </summary>
        /// <returns></returns>
        public bool ReadPageInfo()
        {
            byte[] data = null;
            // Pages are rebuilt from scratch. The Reset raises a panel notification, and each new
            // page is subscribed as it is added below.
            myPageInfo.Clear();
            for (byte i = 1; i <= TotalPages; i++)
            {
                // Each page is addressed by its number plus a type-dependent base. Page 1 is 20 on
                // older types and 50 on 60-button and OBLEZA types. SavePageInfo must use the
                // same mapping, or pages are written to the wrong slot.
                data = new byte[] { (byte)(19 + i) };
                if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                {
                    data = new byte[] { (byte)(49 + i) };
                }

                if (HDLUDP.AddBufToSndList(ref data, 0x19B2, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                     , DeviceIP, this, true, data[0], false))
                {
                    // Reply byte 16 minus 12 is taken as the icon count, and only a larger count
                    // changes ButtonCountInOnePage. Example: 27 gives 15 > 12, so 15 icons are
                    // read from now on; 21 gives 9 and leaves 12.
                    if (data[16] - 12 > ButtonCountInOnePage)
                    {
                        ButtonCountInOnePage = (byte)(data[16] - 12);
                    }
                    PageInfo NewPageInfo = new PageInfo();
                    NewPageInfo.PageID = i;
                    // Icons start at reply offset 26, one byte per slot.
                    for (int j = 0; j < ButtonCountInOnePage; j++)
                    {
                        NewPageInfo.IConList.Add(data[26 + j]);
                    }
                    // Offline-added panels get fixed icons in slots 0-3, 10 and 11 of page 1. The
                    // list has at least 12 entries because ButtonCountInOnePage never drops below
                    // 12. These are Replace changes, but the page is not yet in myPageInfo, so no
                    // panel notification results.
                    if (DeviceAddType == CommonEnum.DeviceAddType.OffLineAdd && i == 1)
                    {
                        NewPageInfo.IConList[0] = 3;
                        NewPageInfo.IConList[1] = 4;
                        NewPageInfo.IConList[2] = 5;
                        NewPageInfo.IConList[3] = 6;
                        NewPageInfo.IConList[10] = 1;
                        NewPageInfo.IConList[11] = 2;
                    }
                    // A freshly read page matches the device, so it is not marked for saving.
                    NewPageInfo.isSavePageInfo = false;
                    // Adding fires EnviroPageInfo_CollectionChanged, which hooks this page's
                    // PropertyChanged.
                    myPageInfo.Add(NewPageInfo);
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }
        public bool SavePageInfo(DeviceReadPageDefine PageIndex)
        {
            byte[] data = null;
            for (byte i = 1; i <= TotalPages; i++)
            {
                // Pages are looked up by PageID, not by list position. A page number with no
                // PageInfo is skipped, and pages whose ID is above TotalPages are not written.
                if (myPageInfo.Where(p => p.PageID == i).Count() > 0)
                {
                    PageInfo PageItem = myPageInfo.Where(p => p.PageID == i).FirstOrDefault();
                    if (PageIndex == DeviceReadPageDefine.AllInfo || PageItem.isSavePageInfo)
                    {
                        // The first byte is the page address, followed by every icon in IConList,
                        // so the frame length follows the list: 12 icons give 13 bytes.
                        data = new byte[1 + PageItem.IConList.Count];
                        // This must mirror the page addressing in ReadPageInfo: 19 + i, or 49 + i
                        // for 60-button and OBLEZA types.
                        data[0] = (byte)(19 + i);

                        if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                        {
                            data[0] = (byte)(49 + i);
                        }


                        for (int j = 0; j < PageItem.IConList.Count; j++)
                        {
                            data[1 + j] = PageItem.IConList[j];
                        }

                        if (HDLUDP.AddBufToSndList(ref data, 0x19B4, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                          , false, DeviceIP, this, false))
                        {
                            // Only a successful write clears the page's flag; a failure returns
                            // false and leaves later pages unsent.
                            PageItem.isSavePageInfo = false;
                        }
                        else return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 读取环控面板分隔框样式参数V4.5.170608
        /// </summary>
        /// <returns></returns>
        public bool ReadHKVersionPanelStyle()
        {
            // Returns success without contacting the device, and HKVersionPanelStyle is left
            // unchanged.
            return true;
        }

     

        /// <summary>
        /// 读取ENVIRO面板默认的设置
        /// </summary>
        public void ReadEnviroPanleDefaulConfig()
        {
            // Runs every step of ReadDeviceConfig, because AllInfo passes every page test there.
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }


        /// <summary>
        /// 点击发送完需要读取后，修改一键完成按钮的PageID字段
        /// </summary>
        public void SetButtonPageID()
        {
            for (int ButtonListIndex = 0; ButtonListIndex < myButtonList.Count; ButtonListIndex++)
            {
                // Light icons begin at LightIDStart, so LoopID 1 maps to icon 3 and LoopID 10 to
                // icon 12.
                byte IConID = (byte)(myButtonList[ButtonListIndex].LoopID + LightIDStart - 1);
                // The first page whose icon list contains the icon supplies the PageID. If no page
                // contains it, 0 marks the button as not placed on any page.
                if (myPageInfo.Where(p => p.IConList.Contains(IConID)).Count() > 0)
                {
                    myButtonList[ButtonListIndex].PageID = myPageInfo.Where(p => p.IConList.Contains(IConID)).FirstOrDefault().PageID;
                }
                else
                {
                    myButtonList[ButtonListIndex].PageID = 0;
                }
            }

        }

        /// <summary>
        /// （重要函数）重写读取一台设备的页面信息
        /// </summary>
        /// <param name="PageIndex">需要读取的页面的索引值 定义范围见 DevicesCommon.cs DeviceReadPageDefine</param>
        /// <returns>读取是否成功</returns>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Base panel data is read only for a full read and for the basic page.
            if (PageIndex == DeviceReadPageDefine.AllInfo ||
             PageIndex == DeviceReadPageDefine.PanelBasic)
                if (!base.ReadDeviceConfig(PageIndex)) return false;

            // Must run before ReadPageInfo, because the page loops there and below both run up to
            // TotalPages, which this call sets.
            if (PageIndex == DeviceReadPageDefine.AllInfo ||
                 PageIndex == DeviceReadPageDefine.PanelBasic || PageIndex == DeviceReadPageDefine.PanelButton ||
                 PageIndex == DeviceReadPageDefine.PanelPageOverview)
                if (!ReadColorPagesCount()) return false;

            // Progress is reported through OnProcess at fixed points: 1, 2, 20 plus each page
            // number, then 100.
            OnProcess(1);

            if (PageIndex == DeviceReadPageDefine.AllInfo ||
                 PageIndex == DeviceReadPageDefine.PanelBasic || PageIndex == DeviceReadPageDefine.PanelButton ||
                 PageIndex == DeviceReadPageDefine.PanelPageOverview)
                if (!ReadPageInfo()) return false;

            OnProcess(2);


            // The button list is read on a full read, and on the button page only when a refresh
            // is requested or the list has not been read yet.
            if (PageIndex == DeviceReadPageDefine.AllInfo ||          
                 (PageIndex == DeviceReadPageDefine.PanelButton && isRefresh) || (PageIndex == DeviceReadPageDefine.PanelButton && !isReadedButtonList))
            {
                if (!ReadButtonList()) return false;
            }


            if (PageIndex == DeviceReadPageDefine.AllInfo ||
           PageIndex == DeviceReadPageDefine.PanelButton)
            {

                // The button page processes only the currently selected page; a full read visits
                // every page from 1 to TotalPages.
                for (byte i = 1; i <= TotalPages; i++)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || i == CurrentSeletedPageIndex)
                    {

                        //读取Buttons的Targets,只有在线发现的设备才读取，离线添加的设备不需要
                        for (byte j = 0; j < myButtonList.Count; j++)
                        {
                            ButtonBasic button = myButtonList[j];
                            // On the button page, targets are read only for buttons whose PageID
                            // equals the selected page. Offline-added panels never read targets.
                            if (PageIndex == DeviceReadPageDefine.AllInfo || (PageIndex == DeviceReadPageDefine.PanelButton && button.PageID == CurrentSeletedPageIndex))
                            {
                                if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                                {
                                    if (!button.ReadTargets(this, 0)) return false;
                                }
                            }
                        }
                        //读取AC FH
                        for (int PIndex = 0; PIndex < myPageInfo.Count; PIndex++)
                        {
                            if (myPageInfo[PIndex].PageID == i)
                            {
                                for (int ICOnIndex = 0; ICOnIndex < myPageInfo[PIndex].IConList.Count; ICOnIndex++)
                                {
                                    // Each icon is sorted by the ID range properties. Light and
                                    // link icons match none of the three branches and are not read
                                    // here.
                                    if (ACIDStart <= myPageInfo[PIndex].IConList[ICOnIndex] && myPageInfo[PIndex].IConList[ICOnIndex] <= ACIDEnd)
                                    {
                                        // OBLEZA types skip AC reading entirely.
                                        if (!EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                                        {
                                            bool isNewAC = true;
                                            PanelAC AC = null;
                                            // An existing AC with the same LoopID is reused, so a
                                            // repeated read updates it instead of adding a
                                            // duplicate.
                                            for (int ACIndex = 0; ACIndex < myPanelACList.Count; ACIndex++)
                                            {
                                                if (myPanelACList[ACIndex].LoopID == (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - ACIDStart))
                                                {
                                                    AC = myPanelACList[ACIndex];
                                                    isNewAC = false;
                                                    break;
                                                }
                                            }
                                            if (isNewAC)
                                            {
                                                AC = new PanelAC(DeviceGuid, ProjectGuid);
                                            }

                                            AC.PageID = i;
                                            AC.IconID = myPageInfo[PIndex].IConList[ICOnIndex];
                                            // LoopID is the offset into the AC range: icon 65 on a
                                            // default panel gives 65 - 63 = 2.
                                            AC.LoopID = (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - ACIDStart);
                                            if (!AC.ReadDLPACPageSettings(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            // LoopIDs 0..2 also read the infrared data (only on a
                                            // full read) and the synchronous list. Icon 66 gives
                                            // LoopID 3 and skips both.
                                            if (AC.LoopID <= 2)//Thermostat的LoopID 0 1 2
                                            {
                                                if (PageIndex == DeviceReadPageDefine.AllInfo)//仅所有页面读取这2页内容
                                                    if (!AC.ReadInfrared(this, TemperatureUnit, false, 0)) return false;
                                                if (!AC.ReadACSysnchronousList(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            }
                                            // Live status is read when the AC is enabled, or when
                                            // isReadDefaultConfig is set.
                                            if (AC.Enable == 1 || isReadDefaultConfig)
                                                if (!AC.ReadCurrentStatus(this)) return false;
                                            // A new AC is added only after all its reads succeed;
                                            // any failure returns before this line, and the new
                                            // object is discarded.
                                            if (isNewAC)
                                                myPanelACList.Add(AC);

                                        }
                                    }
                                    else if (FHIDStart <= myPageInfo[PIndex].IConList[ICOnIndex] && myPageInfo[PIndex].IConList[ICOnIndex] <= FHIDEnd)
                                    {
                                        // Floor heating and music are skipped for new-mode and
                                        // OBLEZA types. AC is skipped only for OBLEZA types.
                                        if (!EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType) &&
                                            !EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                                        {
                                            PanelFH FH = null;
                                            bool isNewFH = true;
                                            // Matched by LoopID as for AC, here the icon minus
                                            // FHIDStart.
                                            for (int FHIndex = 0; FHIndex < myPanleFHList.Count; FHIndex++)
                                            {
                                                if (myPanleFHList[FHIndex].LoopID == (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - FHIDStart))
                                                {
                                                    FH = myPanleFHList[FHIndex];
                                                    isNewFH = false;
                                                    break;
                                                }
                                            }
                                            if (isNewFH)
                                            {
                                                FH = new PanelFH(DeviceGuid, ProjectGuid);
                                            }
                                            FH.PageID = i;
                                            FH.IconID = myPageInfo[PIndex].IConList[ICOnIndex];
                                            FH.LoopID = (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - FHIDStart);

                                            // The four reads run in this order and stop at the
                                            // first failure; a new FH is added only when all of
                                            // them succeed.
                                            if (!FH.ReadFHConfig(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            if (!FH.ReadCurrentStatus(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            if (!FH.ReadRelayChoose(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            if (!FH.ReadFHAdvTarget(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;

                                            if (isNewFH)
                                                myPanleFHList.Add(FH);
                                        }
                                    }
                                    else if (MusicIDStart <= myPageInfo[PIndex].IConList[ICOnIndex] && myPageInfo[PIndex].IConList[ICOnIndex] <= MusicIDEnd)
                                    {
                                        if (!EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType) &&
                                            !EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                                        {
                                            MusicPanel Music = null;
                                            bool isNewMusic = true;
                                            // Matched by LoopID as for AC, here the icon minus
                                            // MusicIDStart.
                                            for (int MusicIndex = 0; MusicIndex < myPanelMusic.Count; MusicIndex++)
                                            {
                                                if (myPanelMusic[MusicIndex].LoopID == (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - MusicIDStart))
                                                {
                                                    Music = myPanelMusic[MusicIndex];
                                                    isNewMusic = false;
                                                    break;
                                                }
                                            }
                                            if (isNewMusic)
                                            {
                                                Music = new MusicPanel(DeviceGuid, ProjectGuid);
                                            }
                                            Music.PageID = i;
                                            Music.IconID = myPageInfo[PIndex].IConList[ICOnIndex];
                                            Music.LoopID = (byte)(myPageInfo[PIndex].IConList[ICOnIndex] - MusicIDStart);

                                            // Basic info, zones and targets are read in this
                                            // order, and a new item is kept only if all three
                                            // succeed.
                                            if (!Music.ReadMusicBasicInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            if (!Music.ReadMusicZoneInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                                            if (!Music.ReadMusicTarget(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;

                                            if (isNewMusic)
                                                myPanelMusic.Add(Music);
                                        }
                                    }
                                }
                            }
                        }
                        // On a partial read, the selected page is recorded once as a page whose
                        // targets have been read.
                        if (PageIndex != DeviceReadPageDefine.AllInfo && !ReadTargetPageList.Contains(CurrentSeletedPageIndex)) ReadTargetPageList.Add(CurrentSeletedPageIndex);
                        OnProcess(i + 20);
                    }
                }
            }
            OnProcess(100);
            // Final step for every PageIndex; its result becomes the method's result.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false)) return false;
            else return true;
        }

     


        /// <summary>
        /// （重要函数）重写保存一台设备各个页面设置
        /// </summary>
        /// <param name="PageIndex">需要保存的页面的索引值 定义范围见 DevicesCommon.cs DeviceReadPageDefine</param>
        /// <returns>保存是否成功</returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Save order: page count and start page, then page icon lists, then base panel data,
            // then AC, FH and music items. The first failing step returns false, and later steps
            // are not sent.
            if (!SaveColorPagesCount(PageIndex)) return false;
            else if (!SavePageInfo(PageIndex)) return false; 
            else if (!base.SaveDeviceConfig(PageIndex)) return false;
            else
            {
                OnProcess(34);
                if (!EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                {
                    for (byte i = 0; i < myPanelACList.Count; i++)
                    {
                        var AC = myPanelACList[i];
                        // Page settings are written on a full save, or when this AC's own flag is
                        // set.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || AC.isSaveEnviroACSeting)
                            if (!AC.SaveDLPACPageSettings(SubnetID, DeviceID, DeviceType, TemperatureUnit, DeviceIP, this)) return false;

                        // Current status is written for every enabled AC, whatever PageIndex is.
                        if (AC.Enable == 1)
                            if (!AC.SaveCurrentStatus(this)) return false;

                        if (PageIndex == DeviceReadPageDefine.AllInfo || AC.isSaveAddtionalACList)
                        {
                            if (!AC.SaveACSysnchronousList(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                        }


                        // Called for every AC on every save, with PageIndex passed through.
                        if (!AC.SaveInfrared(SubnetID, DeviceID, DeviceType, DeviceIP, this, PageIndex)) return false;
                        // Progress runs 35 plus the AC index, as FH uses 45 plus its index and
                        // music 53 plus its index.
                        OnProcess(35 + i);
                    }
                }
                // Floor heating and music are skipped for new-mode and OBLEZA types, as in
                // ReadDeviceConfig.
                if (!EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType) &&
                    !EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                {
                    for (byte i = 0; i < myPanleFHList.Count; i++)
                    {
                        var FH = myPanleFHList[i];
                        // Each of the three FH writes is gated separately: a full save, or that
                        // part's own flag.
                        if (PageIndex == DeviceReadPageDefine.AllInfo || FH.isSaveFHConfig)
                        {
                            if (!FH.SaveFHConfig(SubnetID, DeviceID, DeviceType, TemperatureUnit, DeviceIP, this)) return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || FH.isSaveRelayChoose)
                        {
                            if (!FH.SaveRelayChoose(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || FH.isSaveFHStatus)
                        {
                            if (!FH.SaveCurrentStatus(SubnetID, DeviceID, DeviceType, TemperatureUnit, DeviceIP, this)) return false;
                        }
                        OnProcess(45 + i);
                    }
                }
                if (!EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType) &&
                    !EnviroPanelDeviceTypeList.EnviroNewPanleOBLEZAVersionDeviceTypeList.Contains(DeviceType))
                {
                    for (byte i = 0; i < myPanelMusic.Count; i++)
                    {
                        var Music = myPanelMusic[i];
                        if (PageIndex == DeviceReadPageDefine.AllInfo || Music.isSaveMusicBasicInfo)
                            if (!Music.SaveMusicBasicInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this)) return false;

                        // Zone info and targets are called for every music item with PageIndex
                        // passed through; only the basic info is gated here.
                        if (!Music.SaveMusicZoneInfo(SubnetID, DeviceID, DeviceType, DeviceIP, this, PageIndex)) return false;

                        if (!Music.SaveMusicTarget(SubnetID, DeviceID, DeviceType, DeviceIP, this, PageIndex)) return false;
                        OnProcess(53 + i);
                    }
                }

                // The changed flag is cleared only when every step above has succeeded.
                isDeviceInfoChanged = false;
                OnProcess(100);
                return true;
            }
        }

        /// <summary>
        /// Holds one page's number and its icon IDs in slot order. ReadPageInfo and SavePageInfo
        /// match it to device addresses by PageID, and buttons and AC, FH and music items are
        /// linked to it through the values in IConList.
        /// </summary>
        [Serializable]
        public class PageInfo
        {
            /// <summary>
            /// Left out of the JSON, so Clone always yields an unselected copy.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public bool isSelected { get; set; }
            /// <summary>
            /// 页面ID
            /// </summary>
            public byte PageID { get; set; }
            /// <summary>
            /// 环境控制面板按键图标，从左到右，等于0表示按键为空，HKVersionColorPanelStyle==88 时 3，4号页 0xff表示该列无效
            /// </summary>
            public ObservableCollection<byte> IConList = new ObservableCollection<byte>();

            /// <summary>
            /// Public backing field: it is serialized along with the property, and writing it
            /// directly skips the notification.
            /// </summary>
            public bool _isSavePageInfo = false;

            /// <summary>
            /// Raises a notification with an empty name, which the panel passes on as myPageInfo_.
            /// </summary>
            public bool isSavePageInfo { get => _isSavePageInfo; set { _isSavePageInfo = value; NotifyPropertyChanged(""); } }

             ///<summary>
            /// 克隆自身
            /// </summary>
            /// <returns></returns>
            public PageInfo Clone()
            {
                // Deep copy by a JSON round trip. PageID, IConList and the save flag are copied,
                // isSelected is not, and handlers attached to PropertyChanged stay with the
                // original.
                string json = JsonConvert.SerializeObject(this);//将当前对象转为json格式

                //再将json转为类名一致的对象返回
                PageInfo Info = JsonConvert.DeserializeObject<PageInfo>(json);
                return Info;
            }

            public PageInfo()
            {
                // Hooks the icon list so that replacing a slot notifies this page's listeners.
                IConList.CollectionChanged += IConList_CollectionChanged;
            }

            private void IConList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Only Replace counts: IConList[k] = value notifies, while Add, Remove and Clear
                // do not.
                if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    NotifyPropertyChanged("PageInfo");
                }
            }


            //Only used for backstage implmentation , don't save this property into encrypted file.
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                // With no subscriber nothing is raised; the panel subscribes when the page is
                // added to myPageInfo.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}

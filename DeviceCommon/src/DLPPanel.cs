/*
 * Reads and writes a DLP panel's settings: the button combination for each page, shortcut links,
 * and the AC, floor heating, music, fresh air and base sections. Each section is chosen by the
 * requested page and by which DLPPanelDeviceTypeList sets contain DeviceType. ReadDeviceConfig
 * fills the first object of each section list, creating it when the list is empty, and stops at
 * the first failed step. SaveDeviceConfig walks every object in each list and sends a section only
 * when its save flag is set, unless AllInfo is requested. strGetPageHint and GetPageValue convert
 * page numbers to display text and back.
 */
using CommonUserControl;
using Newtonsoft.Json;
using Shared;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// Each read and save step returns false on failure, and the caller then returns false at once,
    /// so the remaining steps are skipped. Steps already sent are not repeated or undone. OnProcess
    /// is called with rising values as the steps complete, and with 100 once the whole operation
    /// succeeds.
    /// </summary>
    public class DLPPanel : PanelBasic
    {
        /// <summary>
        /// The JsonProperty attribute makes Json.NET serialize this private field. Its value is
        /// fixed, and the DLPPanelJsonMark property below exposes it read-only.
        /// </summary>
        [JsonProperty]
        private string _DLPPanelJsonMark = "DLPPanel";

        /// <summary>
        /// Page对应按键有多少以及组合方式
        /// </summary>
        public ObservableCollection<PageCombinationWay> PageCombinationWays = new ObservableCollection<PageCombinationWay>();

        /// <summary>
        /// The handler is attached in the constructor so that every entry added later, including
        /// those added by ReadPageCombinationWays, gets its change events forwarded.
        /// </summary>
        public DLPPanel() : base()
        {
            this.PageCombinationWays.CollectionChanged += PageCombinationWays_CollectionChanged;
        }

        /// <summary>
        /// Only an Add action subscribes to the new items. Clear and Remove subscribe nothing, but
        /// they still reach the panel-level notification below.
        /// </summary>
        private void PageCombinationWays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is PageCombinationWay)
                    {
                        ((PageCombinationWay)item).PropertyChanged += PageCombinationWay_PropertyChanged;
                    }
                }
            }

            // Raised for every collection change, whatever the action, so listeners on the panel
            // hear about Add, Clear and Remove alike.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Forwards an entry's change with the entry itself as sender and a prefixed name. For
        /// example, setting CombinationWay on an entry raises "PageCombinationWays_CombinationWay".
        /// </summary>
        private void PageCombinationWay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(sender, "PageCombinationWays_" + e.PropertyName);
        }

        public string DLPPanelJsonMark
        {
            get
            {
                return _DLPPanelJsonMark;
            }
        }

        /// <summary>
        /// Runs the full read by passing AllInfo, so every section that applies to this device type
        /// is fetched.
        /// </summary>
        public void ReadDLPPanleDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// One entry per page. ID is the page index, 0 to 3 after ReadPageCombinationWays.
        /// isSaveCombinationWay marks an entry that a partial save must send.
        /// </summary>
        public class PageCombinationWay : INotifyPropertyChanged
        {
            public byte ID { get; set; }
            private byte _CombinationWay = 0;
            private bool _isSaveCombinationWay = false;

            public byte CombinationWay
            {
                get { return _CombinationWay; }
                set
                {
                    _CombinationWay = value;
                    // Values above 7 are not kept. Setting 8 stores 0 and flags the entry for
                    // saving, while setting 5 stores 5 and leaves the flag unchanged. The stored
                    // value therefore always stays within 0 to 7.
                    if (_CombinationWay > 7)
                    {
                        isSaveCombinationWay = true;
                        _CombinationWay = 0;
                    }
                    // The notification fires on every set, even when the value is unchanged.
                    NotifyPropertyChanged("CombinationWay");
                }
            }

            public bool isSaveCombinationWay
            {
                get { return _isSaveCombinationWay; }
                set
                {
                    _isSaveCombinationWay = value;
                    NotifyPropertyChanged("isSaveCombinationWay");
                }
            }

            /// <summary>
            /// Makes the copy by a JSON round trip, so the result is a new object built from the
            /// serialized ID, CombinationWay and isSaveCombinationWay. The stored CombinationWay is
            /// never above 7, so the setter does not change it again while deserializing.
            /// </summary>
            public PageCombinationWay Clone()
            {
                string json = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<PageCombinationWay>(json);
            }
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the device by asking for pages 0 to 3 in order, one request each.
        /// It returns false on the first failed request.
        /// </summary>
        public bool ReadPageCombinationWays()
        {
            // The list is cleared before any request is sent. If a request fails, the list keeps
            // only the pages read before the failure.
            PageCombinationWays.Clear();
            for (byte i = 0; i < 4; i++)
            {
                // The request body is the page index alone.
                byte[] DataBuf = new byte[1] { i };
                if (HDLUDP.AddBufToSndList(ref DataBuf, 0xE110, this.SubnetID, this.DeviceID,
                    false, true, true, CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, i, false))
                {
                    PageCombinationWay buf = new PageCombinationWay();
                    buf.ID = i;
                    // Index 27 can only exist because the call replaced DataBuf through ref with a
                    // longer reply, since the one-byte request has no index 27. A reply byte above
                    // 7 passes through the setter and is stored as 0.
                    buf.CombinationWay = DataBuf[27];
                    // The setter may have raised the save flag for an out-of-range reply byte.
                    // Clearing it here means a value just read from the device does not count as a
                    // pending change.
                    buf.isSaveCombinationWay = false;
                    this.PageCombinationWays.Add(buf);

                    // Pauses between consecutive page requests, with 10 as the interval argument,
                    // before the next page is asked for.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a pair of bytes for each entry: the list position, used as the page number, and
        /// the combination value. The position matches ID because ReadPageCombinationWays adds
        /// pages 0 to 3 in order. Without AllInfo, only flagged entries are sent.
        /// </summary>
        public bool SavePageCombinationWays(DeviceReadPageDefine PageIndex)
        {
            for (byte i = 0; i < this.PageCombinationWays.Count; i++)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo
                    || PageCombinationWays[i].isSaveCombinationWay)
                {
                    byte[] DataBuf = new byte[2] { i, this.PageCombinationWays[i].CombinationWay };
                    if (HDLUDP.AddBufToSndList(ref DataBuf, 0xE112, this.SubnetID, this.DeviceID,
                         false, true, true, CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, i, false))
                    {
                        // The flag is cleared only after a successful send, so a later partial
                        // save does not resend the entry, while a failed one stays flagged.
                        PageCombinationWays[i].isSaveCombinationWay = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the base read first, then each section whose page matches PageIndex, in a fixed
        /// order. The remark read comes last. AllInfo matches every section block.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // If the base read fails, none of the panel-specific sections are read.
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
            // Tile panel types skip the page combination read, although SavePageCombinationWays
            // still walks whatever list exists.
            if (!DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo
                    || PageIndex == DeviceReadPageDefine.PanelButton)
                {
                    if (!ReadPageCombinationWays())
                        return false;
                    OnProcess(33);
                }
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelPageOverview)
            {
                //快捷链接
                if (!ReadShortcutLink())
                    return false;
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelAC)
            {
                // SetPanelAC reuses or creates the first AC entry and resets its PageID to 0, so
                // every AC read below targets that entry.
                PanelAC buf = this.SetPanelAC();
                if (!buf.ReadHVACInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                    return false;
                OnProcess(34);

                if (!buf.ReadACSpeedAndModeChoose(this))
                    return false;
                OnProcess(35);

                if (!buf.ReadPanelTemperatureRange(this))
                    return false;
                OnProcess(36);

                if (!buf.ReadIRACEnable(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                    return false;
                OnProcess(37);

                if (!buf.ReadACSavePowerAndSwing(this))
                    return false;
                OnProcess(38);

                if (!buf.ReadIRAutomaticControl(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                    return false;
                OnProcess(39);

                if (!buf.ReadACSensorInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                    return false;
                OnProcess(40);

                // Infrared data is read only for a full read. A PanelAC-only read skips it but
                // still reports step 41.
                if (PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    if (!buf.ReadInfrared(this, this.TemperatureUnit, false, 0))
                        return false;
                }
                OnProcess(41);

                // Enable is checked as it stands after the reads above. When it is not 1, the
                // status, synchronous list and slave list reads are all skipped.
                if (buf.Enable == 1)
                {
                    if (!buf.ReadCurrentStatus(this))
                        return false;
                    if (!buf.ReadACSysnchronousList(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    // New-wind types have no slave list read.
                    if (!DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType))
                    {
                        if (!buf.ReadPanelSlaveList(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    }
                }
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelFH)
            {
                // Floor heating is skipped for the Zenrovia, special three-code and
                // no-floor-heating lists. For example, device type 2191 is in
                // mintDLPwithoutFloorHeating, so it skips this block.
                if (!DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.RENVETO3PLCDSpecialDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.mintDLPwithoutFloorHeating.Contains(this.DeviceType))
                {
                    // A newly created PanelFH is added only after all five reads succeed. A failed
                    // read therefore leaves myPanleFHList empty rather than holding a half-read
                    // object. An existing first entry is instead updated in place.
                    bool isAdd1 = false;
                    PanelFH buf = null;
                    if (this.myPanleFHList.Count > 0)
                        buf = this.myPanleFHList[0];
                    else
                    {
                        isAdd1 = true;
                        buf = new PanelFH(this.DeviceGuid, this.ProjectGuid);
                    }
                    // The temperature range is read onto the first AC entry. Unlike the floor
                    // heating object, a new AC entry is added to the list at once, before its read
                    // succeeds.
                    PanelAC buf1 = null;
                    if (this.myPanelACList.Count > 0)
                    {
                        buf1 = this.myPanelACList[0];
                    }
                    else
                    {
                        buf1 = new PanelAC(this.DeviceGuid, this.ProjectGuid);
                        this.myPanelACList.Add(buf1);
                    }
                    if (!buf1.ReadPanelTemperatureRange(this))
                        return false;
                    OnProcess(42);

                    if (!buf.ReadFHConfig(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(43);

                    if (!buf.ReadFHChannelChoose(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(44);

                    if (!buf.ReadRelayChoose(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(45);

                    if (!buf.ReadFHAdvTarget(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(46);

                    if (!buf.ReadCurrentStatus(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(47);

                    if (isAdd1)
                        this.myPanleFHList.Add(buf);
                }
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelMusic)
            {
                // Music is read unless the type is new-wind, 9101 or a tile panel.
                if (!DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.ZenroviaDLPDeviceType9101.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(this.DeviceType))
                {
                    MusicPanel buf;
                    if (this.myPanelMusic.Count > 0)
                        buf = this.myPanelMusic[0];
                    else
                    {
                        buf = new MusicPanel(this.DeviceGuid, this.ProjectGuid);
                        this.myPanelMusic.Add(buf);
                    }

                    if (!buf.ReadMusicBasicInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(48);

                    if (!buf.ReadMusicZoneInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(49);

                    if (!buf.ReadMusicTarget(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(50);
                }
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelFreshAir)
            {
                // Fresh air needs membership in the new-wind or fresh-air list and absence from
                // NewWindPanleWithoutFreshAir. For example, 2168 qualifies through
                // RenveToDLPWithFreshAirDeviceType, while 2191 is new-wind but is excluded.
                if ((DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType)
                    || DLPPanelDeviceTypeList.RenveToDLPWithFreshAirDeviceType.Contains(this.DeviceType))
                    && !DLPPanelDeviceTypeList.NewWindPanleWithoutFreshAir.Contains(this.DeviceType))
                {
                    PanelFreshAir buf;
                    if (this.myPanelFreshAir.Count > 0)
                        buf = this.myPanelFreshAir[0];
                    else
                    {
                        buf = new PanelFreshAir(this.DeviceGuid, this.ProjectGuid);
                        this.myPanelFreshAir.Add(buf);
                    }
                    if (!buf.ReadFreshAirChannel(this))
                        return false;
                    OnProcess(51);

                    if (!buf.ReadDisplayType(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(52);

                    if (!buf.ReadChannelCount(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(53);

                    if (!buf.ReadQuerySetting(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                        return false;
                    OnProcess(54);
                }
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.PanelBase)
            {
                // Base info is read only for types in the normal WiFi panel list, with 54 as the
                // argument.
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(this.DeviceType))
                {
                    if (!ReadBaseInfo(54))
                        return false;
                }
            }

            // The remark read runs for every PageIndex, after all sections, with false as its
            // second argument.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false))
                return false;

            OnProcess(100);
            return true;
        }

        /// <summary>
        /// Builds the display text for a page number. The fallback is entry 309 of the language
        /// list, a dash and the number, which GetPageValue parses back. The branches below
        /// overwrite it for known pages. For example, on type 195, page 3 gives entry 255's text
        /// followed by "3", page 7 gives entry 534, and page 10 keeps the fallback.
        /// </summary>
        public string strGetPageHint(byte bytPage)
        {
            string strBuf = ControlCommonCscont.myLanguageList[309] + "-" + bytPage.ToString();

            // FZ types use numbered labels for pages 1 to 6, with special labels for pages 7, 8
            // and 9.
            if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(this.DeviceType))
            {

                for (int i = 1; i <= 6; i++)
                {
                    if (bytPage == i)
                        strBuf = ControlCommonCscont.myLanguageList[255].CurrentDisplay + i.ToString();
                }
                if (bytPage == 7)
                    strBuf = ControlCommonCscont.myLanguageList[534].CurrentDisplay;
                else if (bytPage == 8)
                    strBuf = ControlCommonCscont.myLanguageList[537].CurrentDisplay;
                else if (bytPage == 9)
                    strBuf = ControlCommonCscont.myLanguageList[535].CurrentDisplay;
            }
            else if (DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType))
            {
                // New-wind types label only pages 5, 7 and 8, and the last two depend on further
                // lists, so pages 1 to 4 and 6 keep the fallback. For 2191, which is in both
                // exclusion lists, pages 7 and 8 also keep the fallback.
                if (bytPage == 5)
                    strBuf = ControlCommonCscont.myLanguageList[534].CurrentDisplay;

                if (!DLPPanelDeviceTypeList.mintDLPwithoutFloorHeating.Contains(this.DeviceType))
                {
                    if (bytPage == 7)
                        strBuf = ControlCommonCscont.myLanguageList[535].CurrentDisplay;
                }
                if (!DLPPanelDeviceTypeList.NewWindPanleWithoutFreshAir.Contains(this.DeviceType))
                {
                    if (bytPage == 8)
                        strBuf = ControlCommonCscont.myLanguageList[536].CurrentDisplay;
                }
            }
            else
            {
                // All other types use numbered labels for pages 1 to 4 and fixed labels for pages
                // 5 and 6. Page 7 is labelled only outside the Zenrovia and special lists, and
                // page 8 only for the fresh-air list.
                for (int i = 1; i <= 4; i++)
                {
                    if (bytPage == i)
                        strBuf = ControlCommonCscont.myLanguageList[255].CurrentDisplay + i.ToString();
                }
                if (bytPage == 5)
                    strBuf = ControlCommonCscont.myLanguageList[534].CurrentDisplay;
                else if (bytPage == 6)
                    strBuf = ControlCommonCscont.myLanguageList[537].CurrentDisplay;

                if (!DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.RENVETO3PLCDSpecialDeviceType.Contains(this.DeviceType))
                {
                    if (bytPage == 7)
                        strBuf = ControlCommonCscont.myLanguageList[535].CurrentDisplay;
                }
                if (DLPPanelDeviceTypeList.RenveToDLPWithFreshAirDeviceType.Contains(this.DeviceType))
                {
                    if (bytPage == 8)
                        strBuf = ControlCommonCscont.myLanguageList[536].CurrentDisplay;
                }
            }
            return strBuf;
        }

        /// <summary>
        /// The reverse of strGetPageHint for the same device type: text with a dash yields the
        /// number after it, and a matching label yields its page. Text that matches nothing returns
        /// 0.
        /// </summary>
        public byte GetPageValue(string strValue)
        {
            byte Buf = 0;
            if (strValue.Contains("-"))
            {
                // Convert.ToByte throws when the part after the first dash is not a whole number
                // from 0 to 255. For example, "…-12" yields 12.
                Buf = Convert.ToByte(strValue.Split('-')[1]);
            }
            else
            {
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(this.DeviceType))
                {

                    for (byte i = 1; i <= 6; i++)
                    {
                        // The checks run in sequence without stopping, so if two labels were
                        // equal, the later one would decide the result.
                        if (strValue == ControlCommonCscont.myLanguageList[255].CurrentDisplay + i.ToString())
                            Buf = i;
                    }
                    if (strValue == ControlCommonCscont.myLanguageList[534].CurrentDisplay)
                        Buf = 7;
                    else if (strValue == ControlCommonCscont.myLanguageList[537].CurrentDisplay)
                        Buf = 8;
                    else if (strValue == ControlCommonCscont.myLanguageList[535].CurrentDisplay)
                        Buf = 9;
                }
                else if (DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType))
                {
                    if (strValue == ControlCommonCscont.myLanguageList[534].CurrentDisplay)
                        Buf = 5;

                    if (!DLPPanelDeviceTypeList.mintDLPwithoutFloorHeating.Contains(this.DeviceType))
                    {
                        if (strValue == ControlCommonCscont.myLanguageList[535].CurrentDisplay)
                            Buf = 7;
                    }
                    if (!DLPPanelDeviceTypeList.NewWindPanleWithoutFreshAir.Contains(this.DeviceType))
                    {
                        if (strValue == ControlCommonCscont.myLanguageList[536].CurrentDisplay)
                            Buf = 8;
                    }
                }
                else
                {
                    for (byte i = 1; i <= 4; i++)
                    {
                        if (strValue == ControlCommonCscont.myLanguageList[255].CurrentDisplay + i.ToString())
                            Buf = i;
                    }
                    if (strValue == ControlCommonCscont.myLanguageList[534].CurrentDisplay)
                        Buf = 5;
                    else if (strValue == ControlCommonCscont.myLanguageList[537].CurrentDisplay)
                        Buf = 6;

                    if (!DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(this.DeviceType)
                        && !DLPPanelDeviceTypeList.RENVETO3PLCDSpecialDeviceType.Contains(this.DeviceType))
                    {
                        if (strValue == ControlCommonCscont.myLanguageList[535].CurrentDisplay)
                            Buf = 7;
                    }
                    if (DLPPanelDeviceTypeList.RenveToDLPWithFreshAirDeviceType.Contains(this.DeviceType))
                    {
                        if (strValue == ControlCommonCscont.myLanguageList[536].CurrentDisplay)
                            Buf = 8;
                    }
                }
            }
            return Buf;
        }

        /// <summary>
        /// Returns the first AC entry, creating and adding one if the list is empty, so the read
        /// and save paths share the same object.
        /// </summary>
        private PanelAC SetPanelAC()
        {
            PanelAC buf = null;
            if (this.myPanelACList.Count > 0)
            {
                buf = this.myPanelACList[0];
            }
            else
            {
                buf = new PanelAC(this.DeviceGuid, this.ProjectGuid);
                this.myPanelACList.Add(buf);
            }
            // PageID is reset to 0 on every call, whether the entry is reused or new.
            buf.PageID = 0;
            return buf;
        }

        /// <summary>
        /// Runs the base save first, then the page combinations, shortcut link, every AC, floor
        /// heating, music and fresh air entry, and base info. Each step goes out when PageIndex is
        /// AllInfo or the object's own save flag is set. The changed flag is cleared only once
        /// everything succeeds.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!base.SaveDeviceConfig(PageIndex))
                return false;

            // This runs for every device type, including tile panels whose read skips page
            // combinations. An empty list sends nothing.
            if (!SavePageCombinationWays(PageIndex))
                return false;
            OnProcess(35);

            // The shortcut link is sent on a full save or when its own change flag is set.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveShortcutLink)
            {
                //快捷链接
                if (!SaveShortcutLink())
                    return false;
            }

            {
                // Unlike the read, which uses only the first entry, every AC entry in the list is
                // saved in turn.
                for (int i = 0; i < this.myPanelACList.Count; i++)
                {
                    PanelAC buf = this.myPanelACList[i];
                    if (PageIndex == DeviceReadPageDefine.AllInfo
                    || buf.isSaveHVACInfo)
                        if (!buf.SaveHVACInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    OnProcess(36);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                    || buf.isSaveSpeedAndModeChoose)
                        if (!buf.SaveACSpeedAndModeChoose(this))
                            return false;
                    OnProcess(37);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                        || buf.isSaveTemperatureRange)
                        if (!buf.SavePanelTemperatureRange(this.TemperatureUnit, this))
                            return false;
                    OnProcess(38);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                    || buf.isSaveIRACEnable)
                        if (!buf.SaveIRACEnable(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    OnProcess(39);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                    || buf.isSavePowerAndSwing)
                        if (!buf.SaveACSavePowerAndSwing(this))
                            return false;
                    OnProcess(40);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                        || buf.isSaveControlACRunning)
                        if (!buf.SaveIRAutomaticControl(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    OnProcess(41);

                    if (PageIndex == DeviceReadPageDefine.AllInfo
                        || buf.isSaveSensorInfo)
                        if (!buf.SaveACSensorInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    OnProcess(42);

                    // Current status also needs Enable to be 1, in addition to AllInfo or its
                    // flag.
                    if ((PageIndex == DeviceReadPageDefine.AllInfo
                        || buf.isSaveACStatus) && buf.Enable == 1)
                        if (!buf.SaveCurrentStatus(this))
                            return false;
                    OnProcess(44);

                    // The infrared save is called for each AC entry without a flag check, and
                    // PageIndex is passed through.
                    if (!buf.SaveInfrared(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this, PageIndex))
                        return false;
                    OnProcess(45);

                    if ((PageIndex == DeviceReadPageDefine.AllInfo
                        || buf.isSaveSynchronousACList))
                        if (!buf.SaveACSysnchronousList(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                            return false;
                    // As in the read, new-wind types skip the slave list.
                    if (!DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveAddtionalACList)
                        {
                            if (!buf.SavePanelSlaveList(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                        }
                    }
                }

                // The same type exclusions as the floor heating read apply.
                if (!DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.RENVETO3PLCDSpecialDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.mintDLPwithoutFloorHeating.Contains(this.DeviceType))
                {
                    for (int i = 0; i < this.myPanleFHList.Count; i++)
                    {
                        PanelFH buf = this.myPanleFHList[i];
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveFHConfig)
                        {
                            if (!buf.SaveFHConfig(this.SubnetID, this.DeviceID, this.DeviceType, this.TemperatureUnit, this.DeviceIP, this))
                                return false;
                            OnProcess(46);
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveFHChannelChoose)
                        {
                            if (!buf.SaveFHChannelChoose(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                            OnProcess(47);
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveRelayChoose)
                        {
                            if (!buf.SaveRelayChoose(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                            OnProcess(48);
                        }
                        // Status is saved only when the entry is enabled, matching the AC rule
                        // above.
                        if ((PageIndex == DeviceReadPageDefine.AllInfo || buf.isSaveFHStatus)
                            && buf.Enable == 1)
                        {
                            if (!buf.SaveCurrentStatus(this.SubnetID, this.DeviceID, this.DeviceType, this.TemperatureUnit, this.DeviceIP, this))
                                return false;
                            OnProcess(49);
                        }
                    }
                }

                // The same type exclusions as the music read apply.
                if (!DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.ZenroviaDLPDeviceType9101.Contains(this.DeviceType)
                    && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(this.DeviceType))
                {
                    for (int i = 0; i < this.myPanelMusic.Count; i++)
                    {
                        MusicPanel buf = this.myPanelMusic[i];
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveMusicBasicInfo)
                        {
                            if (!buf.SaveMusicBasicInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                        }
                        OnProcess(50);

                        // Zone info and targets are called on every pass, with PageIndex passed
                        // through instead of a flag check.
                        if (!buf.SaveMusicZoneInfo(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this, PageIndex))
                            return false;
                        OnProcess(51);

                        if (!buf.SaveMusicTarget(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this, PageIndex))
                            return false;
                        OnProcess(52);
                    }
                }

                // The same fresh-air eligibility test as the read applies.
                if ((DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(this.DeviceType)
                        || DLPPanelDeviceTypeList.RenveToDLPWithFreshAirDeviceType.Contains(this.DeviceType))
                    && !DLPPanelDeviceTypeList.NewWindPanleWithoutFreshAir.Contains(this.DeviceType))
                {
                    for (int i = 0; i < this.myPanelFreshAir.Count; i++)
                    {
                        PanelFreshAir buf = this.myPanelFreshAir[i];

                        // The fresh-air channel save is called for each entry without a flag
                        // check, and PageIndex is passed through.
                        if (!buf.SaveFreshAirChannel(this, PageIndex))
                            return false;
                        OnProcess(53);

                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveChannelCount)
                        {
                            if (!buf.SaveChannelCount(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                            OnProcess(54);
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveDisplayType)
                        {
                            if (!buf.SaveDisplayType(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                            OnProcess(55);
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo
                            || buf.isSaveQuerySetting)
                        {
                            if (!buf.SaveQuerySetting(this.SubnetID, this.DeviceID, this.DeviceType, this.DeviceIP, this))
                                return false;
                            OnProcess(56);
                        }
                    }
                }

                // Base info is saved only for the normal WiFi panel types, with 56 as the progress
                // argument.
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(this.DeviceType))
                {
                    if (!SaveBaseInfo(PageIndex, 56))
                        return false;
                }
            }

            // The flag is reached only when no step failed. An early false return leaves the
            // device marked as changed.
            this.isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }
    }
}

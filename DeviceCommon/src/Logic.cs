/*
 * Models a logic controller and copies its settings between this object and the device through
 * request and reply calls on AddBufToSndList, one frame per setting, block, table, target or
 * switch name. ReadDeviceConfig and SaveDeviceConfig run their steps in a fixed order, report
 * progress through OnProcess, and return false at the first step that fails. Most reads clear the
 * matching save flag, and a save that is not for AllInfo mostly sends only flagged items and then
 * clears their flags. The nested LogicBlock and LogicTableInfo classes hold tables, their 50 data
 * bytes and their targets, and pass change notifications upward with name prefixes. Each table's
 * four condition slots tie raw subnet and device IDs to project devices by GUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Windows.Forms;
using CommonUserControl;

namespace DeviceCommon
{
    /// <summary>
    /// Logic controller device. It holds the clock, daylight-saving rules, location, power-on
    /// triggers, switch names and logic blocks, and reads and writes them page by page over the
    /// bus.
    /// </summary>
    [Serializable]
    public class Logic : DeviceBasic
    {
        /// <summary>
        /// The value is the same as the base offset of the four 8-byte condition slots that
        /// ReadBlockInfo and SaveBlockInfo test at 18, 26, 34 and 42. All of those slots and their
        /// two ID bytes lie inside the 50 table bytes.
        /// </summary>
        public static int Table_Link_Template_Byte_Index = 18;//表中模板链接标志起始字节: 4 组, 每组 8 字节, 最后一组用到第 43 字节
        /// <summary>
        /// Serialized marker string, read back through LogicJsonMark.
        /// </summary>
        [JsonProperty]
        private string _LogicJsonMark = "Logic";
        #region 功能时段
        /// <summary>
        /// Holds the clock and the broadcast interval. ReaSystemTime and ReadSystemTimeBroadcast
        /// fill it and clear its two save flags. SaveSystemTime and SaveSystemTimeBroadcast send it
        /// when AllInfo is saved or when the matching flag is set.
        /// </summary>
        public SystemTime mySystemTime = new SystemTime();
        /// <summary>
        /// Holds the daylight-saving start and end rules. The read copies ten reply bytes into it.
        /// The save builds a 16-byte frame from the same ten values, the current year and two
        /// computed bytes. Old Logic types skip both steps.
        /// </summary>
        public Summers mySummers = new Summers();
        /// <summary>
        /// Holds the raw location bytes. ReadDeviceConfig replaces the contents with 33 reply
        /// bytes, but SaveDeviceConfig sends only the first 21. Bytes 21 to 32 stay in memory and
        /// the save does not send them.
        /// </summary>
        public ObservableCollection<byte> LongitudeAndLatitude = new ObservableCollection<byte>();
        /// <summary>
        /// Holds the power-on trigger bytes: 36 after a normal read or after defaults are loaded.
        /// SavePowerOnTrigger sends the collection as it stands, whatever its length.
        /// </summary>
        public ObservableCollection<byte> PowerOnTriggleEnable = new ObservableCollection<byte>();
        /// <summary>
        /// Logic blocks, matched by LoopID. ReadBlockInfo reuses a block whose LoopID matches and
        /// adds any that are missing. SaveBlockInfo walks this list in its stored order.
        /// </summary>
        public ObservableCollection<LogicBlock> myLogicBlock = new ObservableCollection<LogicBlock>();
        /// <summary>
        /// Universal switch entries, matched by LoopID 1 to 254. ReadUVList updates entries or adds
        /// new ones, and SaveUVList sends names in list order.
        /// </summary>
        public ObservableCollection<UniversalFunction> myUvList = new ObservableCollection<UniversalFunction>();

        /// <summary>
        /// The subscriptions are made once, here, on the field instances. The handlers turn each
        /// child change into a notification from this device, with a prefix that names the source.
        /// </summary>
        public Logic() : base()
        {
            mySystemTime.PropertyChanged += mySystemTime_PropertyChanged;
            mySummers.PropertyChanged += mySummers_PropertyChanged;
            LongitudeAndLatitude.CollectionChanged += LongitudeAndLatitude_CollectionChanged;
            myUvList.CollectionChanged += MyUvList_CollectionChanged;
            myLogicBlock.CollectionChanged += MyLogicBlock_CollectionChanged;
            PowerOnTriggleEnable.CollectionChanged += PowerOnTriggleEnable_CollectionChanged;
        }

        /// <summary>
        /// Raised on every Add and on Clear. One ReadPowerOnTrigger therefore produces 37
        /// notifications: one for Clear and 36 for the bytes.
        /// </summary>
        private void PowerOnTriggleEnable_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(PowerOnTriggleEnable, "PowerOnTriggleEnable");
        }

        /// <summary>
        /// New blocks are subscribed so that their changes reach this device's change notification
        /// with a "MyLogicBlock_" prefix. Handlers are only added, never removed.
        /// </summary>
        private void MyLogicBlock_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is LogicBlock)
                    {
                        (item as LogicBlock).PropertyChanged += Logic_PropertyChanged;
                    }
                }
            }
            // Raised for every action on the collection, removals included, after any new blocks
            // have been subscribed.
            NotifyPropertyChanged(this);
        }
        
        /// <summary>
        /// Passes on the sender and value it receives and prefixes the name. For example, a block
        /// property reported as "Name" arrives as "MyLogicBlock_Name".
        /// </summary>
        private void Logic_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "MyLogicBlock_" + propertyname);
        }

        /// <summary>
        /// Same as for blocks: universal switch entries report with a "myUvList_" prefix.
        /// </summary>
        private void MyUvList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is UniversalFunction)
                    {
                        (item as UniversalFunction).PropertyChanged += myUvList_PropertyChanged;
                    }
                }
            }
            // As with blocks, every collection action is reported with this device as the value.
            NotifyPropertyChanged(this);
        }
        
        /// <summary>
        /// Unlike the block handler, this one drops the switch's value. Only the sender and the
        /// prefixed name go on, so "Name" arrives as "myUvList_Name".
        /// </summary>
        private void myUvList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj,"myUvList_" + propertyname);
        }

        private void LongitudeAndLatitude_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every Clear and every Add is reported. A location read therefore raises 34
            // notifications: one Clear and 33 Adds.
            NotifyPropertyChanged(LongitudeAndLatitude, "LongitudeAndLatitude");
        }
        /// <summary>
        /// Standard property-change events from the rule object are renamed. For example,
        /// "StartMonth" becomes "mySummers_StartMonth".
        /// </summary>
        private void mySummers_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "mySummers_" + e.PropertyName);
        }
        /// <summary>
        /// Clock events are renamed the same way. For example, "Hour" becomes "mySystemTime_Hour".
        /// </summary>
        private void mySystemTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "mySystemTime_" + e.PropertyName);
        }

        #endregion

        public string LogicJsonMark
        {
            get
            {
                return _LogicJsonMark;
            }
        }

        #region 功能开关
        private byte _EquipmentEnable;
        /// <summary>
        /// The setter raises a notification but does not touch isSaveEquipmentEnable. A save that
        /// is not for AllInfo sends this value only when that flag is true.
        /// </summary>
        public byte EquipmentEnable
        {
            get
            {
                return _EquipmentEnable;
            }
            set
            {
                _EquipmentEnable = value;
                NotifyPropertyChanged(_EquipmentEnable, "EquipmentEnable");
            }
        }
        /// <summary>
        /// Starts true, so the first ReadUVRestore sends the request. The field and the property
        /// are both serialized, each under its own name.
        /// </summary>
        [JsonProperty]
        private bool _isHaveUVSwitchRestore = true;
        [JsonProperty]
        public bool isHaveUVSwitchRestore { get { return _isHaveUVSwitchRestore; } private set { _isHaveUVSwitchRestore = value; } }

        private byte _UVSwitchRestoreEnable;
        /// <summary>
        /// Works like EquipmentEnable: the setter notifies but does not set
        /// isSaveUVSwitchRestoreEnable.
        /// </summary>
        public byte UVSwitchRestoreEnable
        {
            get
            {
                return _UVSwitchRestoreEnable;
            }
            set
            {
                _UVSwitchRestoreEnable = value;
                NotifyPropertyChanged(_UVSwitchRestoreEnable, "UVSwitchRestoreEnable");
            }
        }
        #endregion

        /// <summary>
        /// Computed from DeviceType on every access. It sets the highest table number in a block,
        /// the size of the enabled-table frame (3 + TableCount bytes) and the flat table index.
        /// With 32 tables, block 2 table 1 has the flat index (2 − 1) × 32 + 1 = 33.
        /// </summary>
        public byte TableCount
        {
            get
            {
                byte bytTmp = 20;
                // Table limit per block depends on the device type: 32 or 48 for the listed
                // families and 20 for all others. Table numbers and the flat index above use this
                // value.
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithLogic.Contains(DeviceType))
                    bytTmp = 32;
                else if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                    bytTmp = 48;
                return bytTmp;
            }
        }

        /// <summary>
        /// Fixed at 20, which matches the 20 target requests per table in ReadBlockInfo.
        /// </summary>
        public byte MaxTargetCount
        {
            get
            {
                return 20;
            }
        }

        #region 是否保存信息
        //功能开关信息
        [JsonProperty]
        private bool _isSaveEquipmentEnable = false;
        [JsonProperty]
        private bool _isSaveUVSwitchRestoreEnable = false;
        [JsonProperty]
        private bool _isSavePowerOnTriggleEnable = false;
        [JsonProperty]
        private bool _isSaveLongitudeAndLatitude = false;
       
        /// <summary>
        /// ReadEquipmentEnable clears this flag, and so does a successful SaveEquipmentEnable. Each
        /// of these four flags decides whether a save that is not for AllInfo sends its value.
        /// </summary>
        public bool isSaveEquipmentEnable
        {
            get
            {
                return _isSaveEquipmentEnable;
            }
            set
            {
                _isSaveEquipmentEnable = value;
                // The notification carries only the new value, with no property name.
                NotifyPropertyChanged(_isSaveEquipmentEnable);
            }
        }
        /// <summary>
        /// No code in this class sets or clears this flag. SaveUVRestore only reads it, so once it
        /// is true a partial save keeps sending the restore value.
        /// </summary>
        public bool isSaveUVSwitchRestoreEnable
        {
            get
            {
                return _isSaveUVSwitchRestoreEnable;
            }
            set
            {
                _isSaveUVSwitchRestoreEnable = value;
                NotifyPropertyChanged(_isSaveUVSwitchRestoreEnable);
            }
        }
        /// <summary>
        /// A successful SavePowerOnTrigger clears this flag. ReadPowerOnTrigger leaves it as it is.
        /// </summary>
        public bool isSavePowerOnTriggleEnable
        {
            get
            {
                return _isSavePowerOnTriggleEnable;
            }
            set
            {
                _isSavePowerOnTriggleEnable = value;
                NotifyPropertyChanged(_isSavePowerOnTriggleEnable);
            }
        }
        /// <summary>
        /// Cleared by the location read and by a successful location save in SaveDeviceConfig.
        /// </summary>
        public bool isSaveLongitudeAndLatitude
        {
            get
            {
                return _isSaveLongitudeAndLatitude;
            }
            set
            {
                _isSaveLongitudeAndLatitude = value;
                NotifyPropertyChanged(_isSaveLongitudeAndLatitude);
            }
        }
        #endregion

        #region 其他信息
        /// <summary>
        /// Has no initializer, so it is null until assigned. It is also left out of JSON.
        /// </summary>
        [JsonIgnore]
        public List<string> SceneItems { get; set; }
        #endregion

        #region 读取全部信息
        /// <summary>
        /// Runs a full AllInfo read. Whether defaults replace the device values depends on
        /// isReadDefaultConfig, which this method does not set.
        /// </summary>
        public void ReadLogicDefaulConfig()
        {
            ReadDeviceConfig();
        }
        /// <summary>
        /// Reads the pages chosen by PageIndex in a fixed order. First the common base part, then
        /// LogicBasic (clock, daylight saving, location, broadcast), then LogicTable (equipment
        /// enable, power-on trigger, switch restore, blocks and tables), then LogicUV (switch
        /// names), and last the base class read. AllInfo runs every page. Progress runs 1 to 4,
        /// then 10 to 13, about 21 to 32 for blocks, 35 to 45 for switch names, and 100 at the end.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex = DeviceReadPageDefine.AllInfo)
        {
            // Stops before any logic page if the common read fails.
            if (!ReadDeviceBasciCommonConfig(PageIndex))
                return false;
            byte[] bytData = null;
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LogicBasic)
            {
                OnProcess(1);
                #region 读取日期时间
                // Fills mySystemTime from the device, or from the PC clock when defaults are read.
                if (!ReaSystemTime())
                    return false;
                #endregion

                OnProcess(2);
                #region 读取夏令时
                // The listed old Logic types have no daylight-saving frame, so this step is
                // skipped for them.
                if (!LogicDeviceTypeList.LogicDeviceTypeOldType.Contains(DeviceType))//Logic的老设备类型不支持夏令时
                {
                    bytData = null;
                    // The eighth argument is the wireless test. Only the daylight-saving read and
                    // save compute it; every other request in this class passes false there.
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xE490/*58512*/, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        // The reply offsets follow the 16-byte save frame moved up by 26.
                        // StartEnable is at 26 + 0, StartMonth at 26 + 3, StartTime at 26 + 5, and
                        // so on up to EndDay at 26 + 15. The year bytes and the two computed
                        // bytes, at 27, 28, 30, 35, 36 and 38, are not kept.
                        mySummers.StartEnable = bytData[26];
                        mySummers.StartMonth = bytData[29];
                        mySummers.StartTime = bytData[31];
                        mySummers.StartWeek = bytData[32];
                        mySummers.StartDay = bytData[33];
                        mySummers.EndEnable = bytData[34];
                        mySummers.EndMonth = bytData[37];
                        mySummers.EndTime = bytData[39];
                        mySummers.EndWeek = bytData[40];
                        mySummers.EndDay = bytData[41];

                        //如果是读取出厂设置，否则当前选择的时区无法跟出厂设置的一致
                        if (isReadDefaultConfig)
                        {
                            // Only these three fields are replaced. The enable flags, start week,
                            // start day, start time, end time and end day keep the values the
                            // device returned.
                            mySummers.StartMonth = 4;
                            mySummers.EndWeek = 4;
                            mySummers.EndMonth = 10;
                        }
                        // A fresh read counts as unchanged, so it is not written back on the next
                        // partial save.
                        mySummers.isSaveInfo = false;

                        // Reads in this class pause with 10 after each successful request; most
                        // saves pause with 20.
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
                #endregion

                OnProcess(3);
                #region 读取经纬度
                bytData = null;
                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA04/*55812*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                {
                    // Clearing first makes a reread replace the bytes instead of adding to them.
                    // The reply must reach offset 58, which is the last of the 33 bytes copied
                    // from offset 26. After the fill, the location counts as saved.
                    LongitudeAndLatitude.Clear();
                     // The read takes 33 bytes starting at offset 26 of the reply.
                     for (Int32 intI = 0; intI < 33; intI++)
                     {
                         LongitudeAndLatitude.Add(bytData[26 + intI]);
                     }

                    isSaveLongitudeAndLatitude = false;

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
                #endregion

                OnProcess(4);
                #region 读取系统广播信息
                // Reads the broadcast interval into mySystemTime. When defaults are read, the
                // value becomes 1.
                if (!ReadSystemTimeBroadcast())
                    return false;
                #endregion
            }

            // This progress point is reported for every PageIndex, LogicUV alone included.
            OnProcess(10);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LogicTable)
            {
                #region 开场设置
                // Equipment enable, the power-on trigger and switch restore are read before the
                // blocks. Progress moves through 11, 12 and 13 and then through the block steps.
                if (!ReadEquipmentEnable())
                    return false;
                #endregion

                OnProcess(11);
                #region 上电触发
                if (!ReadPowerOnTrigger())
                    return false;
                #endregion

                OnProcess(12);
                #region 开光重播
                // ReadUVRestore returns true even when its request fails, so this step never stops
                // the read.
                if (!ReadUVRestore())
                    return false;
                #endregion

                OnProcess(13);
                #region 读取表信息
                // ReadBlockInfo reports 20 plus the block number for each block. Progress
                // therefore moves from 13 to a value between 21 and 32, and then to 35.
                if (!ReadBlockInfo())
                    return false;
                #endregion

                OnProcess(35);

            }
            #region 万能开关
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LogicUV)
            {
                // ReadUVList starts at 35 and adds up to 10, reaching 45 at switch 254, before
                // OnProcess(100) runs.
                if (!ReadUVList())
                    return false;
            }
            #endregion

            // The base read runs last, after all the pages of this class.
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
            OnProcess(100);
            bytData = null;
            return true;
        }
        #endregion

        /// <summary>
        /// Saves in a fixed order: base class, clock, broadcast interval, daylight saving,
        /// location, equipment enable, power-on trigger, switch restore, blocks and tables, then
        /// switch names. SaveBlockInfo sends the enabled-table frame for every block on each call.
        /// Every other step sends only when PageIndex is AllInfo or its own save flag is true, and
        /// PageIndex does not pick steps in any other way. The default, LogicBasic, therefore acts
        /// as a save driven by the flags.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex = DeviceReadPageDefine.LogicBasic)
        {
            byte[] bytData = null;
            // The base settings are saved first. If they fail, nothing specific to this class is
            // sent.
            if (!base.SaveDeviceConfig(PageIndex))
                return false;
            #region 保存系统日期
            if (!SaveSystemTime(PageIndex))
                return false;
            #endregion

            // Save progress runs 1, 2, 3, 4, 11, 12 and 13, then 20 plus each block's position in
            // the list, then 35 to 44 for switch names, and 100 at the end.
            OnProcess(1);
            #region 保存系统广播
            if (!SaveSystemTimeBroadcast(PageIndex))
                return false;
            #endregion

            OnProcess(2);
            #region 夏令时
            if (!LogicDeviceTypeList.LogicDeviceTypeOldType.Contains(DeviceType))//Logic的老设备类型不支持夏令时
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || mySummers.isSaveInfo)
                {
                    // Frame layout: bytes 0 to 7 describe the start and bytes 8 to 15 the end.
                    // Each half holds enable, year high, year low, month, the computed byte, time,
                    // week and day.
                    bytData = new byte[16];
                    bytData[0] = mySummers.StartEnable;
                    // The current year is split big-endian. For example, 2024 gives 7 and 232. The
                    // stored rule carries the year the save happens in, not a year read from the
                    // device.
                    bytData[1] = Convert.ToByte(DateTime.Now.Year / 256);
                    bytData[2] = Convert.ToByte(DateTime.Now.Year % 256);
                    bytData[3] = mySummers.StartMonth;
                    bytData[5] = mySummers.StartTime;
                    bytData[6] = mySummers.StartWeek;
                    bytData[7] = mySummers.StartDay;
                    // Byte 4 is computed from the month, day and week in bytes 3, 7 and 6, so
                    // those must be filled first. Bytes 12 and 15/14/11 follow the same order.
                    bytData[4] = CommonFunction.GetData(System.DateTime.Now.Year, bytData[3], bytData[7], bytData[6]);

                    bytData[8] = mySummers.EndEnable;
                    bytData[9] = Convert.ToByte(DateTime.Now.Year / 256);
                    bytData[10] = Convert.ToByte(DateTime.Now.Year % 256);
                    bytData[11] = mySummers.EndMonth;
                    bytData[13] = mySummers.EndTime;
                    bytData[14] = mySummers.EndWeek;
                    bytData[15] = mySummers.EndDay;
                    bytData[12] = CommonFunction.GetData(System.DateTime.Now.Year, bytData[11], bytData[15], bytData[14]);
                    // The rule's save flag is cleared only after the device accepts the frame. A
                    // failure returns false and leaves the flag set for the next save.
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xE492/*58514*/, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP,this, false))
                    {
                        mySummers.isSaveInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
            }
            #endregion

            OnProcess(3);
            #region 经纬度
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLongitudeAndLatitude)
            {
                // The save sends only the first 21 collected bytes. Missing bytes are sent as 0.
                bytData = new byte[21];
                for (int intI = 0; intI < bytData.Length; intI++)
                {
                    // This check leaves trailing bytes at 0 when fewer than 21 were collected, for
                    // example when no location read has run.
                    if (LongitudeAndLatitude.Count > intI)
                        bytData[intI] = LongitudeAndLatitude[intI];
                }
                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA06/*55814*/, SubnetID, DeviceID, false,true, true, false, DeviceIP,this, false))
                {
                    isSaveLongitudeAndLatitude = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            #endregion
  
            OnProcess(4);
            #region 开场设置
            // Each remaining step checks AllInfo or its own flag inside the called method.
            if (!SaveEquipmentEnable(PageIndex))
                return false;
            #endregion

            OnProcess(11);
            #region 上电触发
            if (!SavePowerOnTrigger(PageIndex))
                return false;
            #endregion

            OnProcess(12);
            #region 开光重播
            if (!SaveUVRestore(PageIndex))
                return false;
            #endregion

            OnProcess(13);
            #region 保存表信息
            // Block, table and target frames are sent here. SaveBlockInfo decides which of them
            // depend on flags.
            if (!SaveBlockInfo(PageIndex))
                return false;
            #endregion

            OnProcess(35);
            #region 万能开关
            if (!SaveUVList(PageIndex))
                return false;
            #endregion

            // The changed flag is cleared only after every step has succeeded. Any failure returns
            // early and leaves it set.
            isDeviceInfoChanged = false;
            bytData = null;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// Turns the function into target bind entries with CommonFunction.GetTargetBindInfo and
        /// adds each entry to table temp through SetTargetParam. Each entry brings its own device,
        /// function, control enum, parameter flag and value. Only TargetValueEnumTmp comes from the
        /// caller; PanelControEnumTmp is not passed on.
        /// </summary>
        public static bool AddFunctionToKey(ProjectStruct ProjectStructTmp,Logic LogicTmp, LogicTableInfo temp, DeviceBasic DeviceTmp, FunctionBasic FunctionTmp, CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp, ControlTargets.TargetValueEnum TargetValueEnumTmp)
        {
            List<TargetBindInfo> lstTargetBindInfo = CommonFunction.GetTargetBindInfo(ProjectStructTmp,DeviceTmp, FunctionTmp);
            foreach (var item in lstTargetBindInfo)
            {
                // Stops binding at the first target that returns false. The method still reports
                // true.
                if (!SetTargetParam(LogicTmp, temp, item.DeviceBasicTmp, item.FunctionBasicTmp, item.PanelControEnumTmp, TargetValueEnumTmp, item.isSetParam, item.bytParam))
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds one target to table temp. In paste mode PasteTmp is used as the source as it is.
        /// Otherwise a new ControlTargets is built from the device, function and values.
        /// CopyInfoFromOther then copies the source's data into the chosen slot.
        /// </summary>
        public static bool SetTargetParam(Logic LogicTmp, LogicTableInfo temp, DeviceBasic DeviceTmp, FunctionBasic FunctionItem, CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp, ControlTargets.TargetValueEnum TargetValueEnumTmp, bool isSetParam, Int32 bytParam, bool isPasteTarget = false, ControlTargets PasteTmp = null)
        {
            //添加到编程表
            ControlTargets cmd = null;
            if (isPasteTarget)
            {
                cmd = PasteTmp;
            }
            else
            {
                cmd = new ControlTargets(LogicTmp.ProjectGuid , FunctionItem == null ? Guid.Empty : FunctionItem.FunctionGuid);
                cmd.SetTargetInfo(DeviceTmp, LogicTmp, FunctionItem, PanelControEnumTmp, TargetValueEnumTmp, isSetParam, bytParam, false);
            }

            // Adds the target only if no existing target has the same device, type and four
            // parameters, so repeated binds do not create duplicates. The method returns true
            // whether or not anything was added.
            if (temp.Targets.Where(p => p.TargetDeviceGuid == cmd.TargetDeviceGuid && p.Type == cmd.Type && p.Param1 == cmd.Param1 && p.Param2 == cmd.Param2 && p.Param3 == cmd.Param3 && p.Param4 == cmd.Param4).Count() <= 0)
            {
                // A reused slot keeps its place in Targets and is not given a new ID here.
                ControlTargets TargetNew = null;
                //查找空闲的位置
                if (temp.Targets.Count > 0)
                {
                    // Reuses the first slot marked as not a valid target before creating a new
                    // one. This keeps the target count within what the device accepts.
                    TargetNew = temp.Targets.Where(p => p.isValidTarget == false).FirstOrDefault();
                }
                if (TargetNew == null)
                {
                    if (isPasteTarget)
                        TargetNew = new ControlTargets(LogicTmp.ProjectGuid, PasteTmp.FunctionGuid);
                    else
                        TargetNew = new ControlTargets(LogicTmp.ProjectGuid, FunctionItem == null ? Guid.Empty : FunctionItem.FunctionGuid);
                    // IDs held by any target, valid or not, are left out. For example, with IDs 1,
                    // 2 and 4 in use, the new target gets 3. With all 20 in use, the loop assigns
                    // nothing.
                    List<Int32> lstIndex =  temp.Targets.Select(p => p.ID).ToList();
                    // Gives a new target the lowest ID from 1 to MaxTargetCount that is not yet in
                    // use. If all IDs are taken, the ID stays at its default value.
                    for (byte bytI = 1; bytI <= LogicTmp.MaxTargetCount; bytI++)
                    {
                        if (!lstIndex.Contains(bytI))
                        {
                            TargetNew.ID = bytI;
                            break;
                        }
                    }

                    // Set in the same way as the targets built by ReadBlockInfo, which also mark
                    // isNeedChangeType.
                    TargetNew.isNeedChangeType = true;
                    temp.Targets.Add(TargetNew);
                }
                if (TargetNew != null)
                {
                    // Marking the slot makes the next save send it even when that save is not for
                    // AllInfo.
                    TargetNew.isSaveTargets = true;
                    TargetNew.CopyInfoFromOther(cmd);
                }
            }
            return true;
        }
        /// <summary>
        /// Builds a table for BlockTmp without adding it to the block's TableList.
        /// </summary>
        public static LogicTableInfo CreatTableStruct(Logic LogicTmp, byte TableType, LogicBlock BlockTmp)
        {
            // Returns null when the block already holds TableCount tables, so callers must check
            // for null.
            if (BlockTmp.TableList.Count >= LogicTmp.TableCount)//超出范围
                return null;
            // Takes the lowest table number not yet used in the block. The starting value of 1 is
            // used only if the loop finds no gap.
            int temporaryID_loop = 1;


            // For example, tables 1, 2 and 4 give 3. The block holds fewer than TableCount tables
            // at this point, so at least one number from 1 to TableCount is free.
            List<Int32> lstIndex = BlockTmp.TableList.Select(p => p.LoopID).ToList();
            for (int intI = 1; intI <= LogicTmp.TableCount; intI++)
            {
                if (!lstIndex.Contains(intI))
                {
                    temporaryID_loop = intI;
                    break;
                }
            }

            // The new table takes the device and project GUIDs of LogicTmp.
            LogicTableInfo temp = new LogicTableInfo(LogicTmp.DeviceGuid , LogicTmp.ProjectGuid);
            // A new table starts as 50 zero bytes, the same length read from and written to the
            // device. Byte 0 holds the table type.
            for (int intI = 0; intI < 50; intI++)
                temp.TableInfo.Add(0x00);

            // TableType goes into byte 0; byte 1 stays 0.
            temp.TableInfo[0] = TableType;
            // Places new tables on a grid four columns wide, 250 wide and 140 high, with a 10
            // margin. For example, loop 6 gives X = (5 % 4) × 250 + 10 = 260 and Y = (5 / 4) × 140
            // + 10 = 150.
            int temporaryLocationX = (temporaryID_loop - 1) % 4 * 250 + 10;
            int temporaryLocationY = (temporaryID_loop - 1) / 4 * 140 + 10;
            // Each coordinate is stored big-endian in TableInfo[2..5]. X 260 becomes 1, 4 and Y
            // 150 becomes 0, 150. Convert.ToByte throws if the high byte passes 255, which these
            // grid sizes stay well below.
            temp.TableInfo[2] = Convert.ToByte((temporaryLocationX / 256));
            temp.TableInfo[3] = Convert.ToByte((temporaryLocationX % 256));
            temp.TableInfo[4] = Convert.ToByte((temporaryLocationY / 256));
            temp.TableInfo[5] = Convert.ToByte((temporaryLocationY % 256));

            temp.LoopID = temporaryID_loop;
            // BlockID records the owning block's LoopID. The save takes the block number from the
            // block itself.
            temp.BlockID = (byte)BlockTmp.LoopID;
            // All save flags start set, so the next save writes the name, the control group name
            // and the table data of the new table.
            temp.isSaveName = true;
            temp.isSaveTableInfo = true;
            temp.isSaveControlGroupName = true;
            return temp;
        }
        #region  万能开关
        /// <summary>
        /// Requests switch names 1 to 254 one at a time and returns false at the first request that
        /// fails, so every switch number must answer. Each reply needs at least 47 bytes, because
        /// the last name byte is at offset 46.
        /// </summary>
        public bool ReadUVList(byte bytProcess=35)
        {
            byte[] bytData = null;
            // The loop counter is a byte and stops after 0xFE: incrementing 0xFE gives 0xFF, which
            // fails the test. Raising the limit to 0xFF would wrap to 0 and never end.
            for (byte intI = 1; intI <= 0xFE; intI++)
            {
                bytData = new byte[]{ intI };
                // The switch number is both the request payload and an extra argument to the call.
                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA28/*55848*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true, (byte)intI, false))
                {
                    UniversalFunction NewUVTable = null;
                    // Updates an existing entry with the same LoopID instead of adding a second
                    // one, so rereading does not duplicate the list.
                    if (myUvList.Where(p => p.LoopID == intI).Count() <= 0)
                    {
                        NewUVTable = new UniversalFunction(DeviceGuid,ProjectGuid);
                        NewUVTable.LoopID = intI;
                        myUvList.Add(NewUVTable);
                    }
                    else
                    {
                        NewUVTable = myUvList.Where(p => p.LoopID == intI).FirstOrDefault();
                    }
                    byte[] bytName = new byte[20];
                    // The name comes from 20 bytes starting at offset 27 of the reply.
                    Array.Copy(bytData, 27, bytName, 0, 20);
                    NewUVTable.Name = CommonFunction.Byte2String(bytName);
                    // A freshly read name counts as saved. A partial SaveUVList skips it until
                    // isSaveName is set again.
                    NewUVTable.isSaveName = false;

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                // The multiplication is done in int, so at most 10 points are added. For example,
                // intI 254 with bytProcess 35 reports 45, and intI 1 still reports 35.
                OnProcess((byte)(bytProcess + intI * 10 / 254));
            }
            return true;
        }
        /// <summary>
        /// Sends each flagged switch name, or every name for AllInfo, as a 21-byte frame: the
        /// LoopID followed by 20 name bytes. Longer names are cut and shorter ones are padded with
        /// zeros. For example, a 25-byte name sends its first 20 bytes, and an 8-byte name leaves
        /// frame bytes 9 to 20 at 0.
        /// </summary>
        public bool SaveUVList(DeviceReadPageDefine PageIndex,byte bytProcess = 35)
        {
            byte[] bytData = null;
            for (int intI = 0; intI < myUvList.Count; intI++)
            {
                UniversalFunction AbtTable = myUvList[intI];
                if (PageIndex == DeviceReadPageDefine.AllInfo || AbtTable.isSaveName)
                {
                    #region 保存表名信息
                    bytData = new byte[21];
                    bytData[0] = (byte)AbtTable.LoopID;
                    byte[] NameByte = CommonFunction.StringToByte(AbtTable.Name);
                    //判断是否长度是否有效
                    if (NameByte.Length > 0 && NameByte.Length > bytData.Length - 1)
                    {
                        Array.Copy(NameByte, 0, bytData, 1, bytData.Length - 1);
                    }
                    else
                    {
                        Array.Copy(NameByte, 0, bytData, 1, NameByte.Length);
                    }
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xDA2A/*55850*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true, bytData[0], false))
                    {
                        AbtTable.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion
                }
                // Adds up to 10 points across the list. The loop does not run for an empty list,
                // so the division cannot be by zero.
                OnProcess((byte)(bytProcess + intI * 10 / myUvList.Count));
                
            }
            return true;
        }
        #endregion
        #region 读取表信息
        /// <summary>
        /// For each block number from 1 to the block count, reads the block name and then the
        /// enabled-table list. For each listed table it then reads the name, the control group
        /// name, the 50 data bytes and 20 targets. Block objects are reused, but each block's table
        /// list is rebuilt from the device. Any failed request returns false at once and leaves the
        /// block as far as it got.
        /// </summary>
        public bool ReadBlockInfo(byte bytProcess = 20)
        {
            byte[] bytData = null;
            #region 读表块信息
            // Most controllers have 12 blocks. The listed RCU and hotel host types have a single
            // block.
            byte bytBlockCount = 12;
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithLogic.Contains(DeviceType)) bytBlockCount = 1;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType)) bytBlockCount = 1;//酒店主机只有一个块
            for (byte byteH = 1; byteH <= bytBlockCount; byteH++)
            {
                LogicBlock AbBlock = null;
                // Blocks are matched by LoopID, so a reread updates existing block objects and
                // keeps their subscriptions. Blocks with a LoopID above the count stay in the list
                // untouched.
                if (myLogicBlock.Where(p => p.LoopID == byteH).Count() > 0)
                {
                    AbBlock = myLogicBlock.Where(p => p.LoopID == byteH).FirstOrDefault();
                }
                else
                {
                    AbBlock = new LogicBlock(DeviceGuid, ProjectGuid);
                    AbBlock.LoopID = byteH;
                    myLogicBlock.Add(AbBlock);
                }
                if (AbBlock != null)
                {
                    //读取表块名称
                    if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                    {
                        bytData = new byte[] { 0, byteH };
                        // The request is sent with the CPU byte and the block number as extra
                        // arguments, matching bytData[0] and bytData[1].
                        if (HDLUDP.AddBufToSndList(ref bytData, 0xDA2C/*55852*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                           bytData[0], bytData[1], false))
                        {
                            // The block name is the 20 bytes from offset 28 and is trimmed. Table
                            // and switch names are stored without Trim.
                            byte[] bytBlock = new byte[20];
                            for (int intI = 0; intI < 20; intI++)
                            {
                                bytBlock[intI] = bytData[28 + intI];
                            }
                            AbBlock.Name = CommonFunction.Byte2String(bytBlock).Trim();
                            AbBlock.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                    }

                    //读取表块启用表信息
                    bytData = new byte[] { 0, byteH };
                    if (HDLUDP.AddBufToSndList(ref bytData,  0xDA14/*55828*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                       bytData[0], bytData[1], false))
                    {
                        //读取场景启用表数
                        AbBlock.TotalValidTableWhenRead = bytData[28];
                        // A count of 0xFF is taken to mean no tables. Any count above TableCount
                        // is clamped, so the loop below never reads more entries than the device
                        // can hold.
                        if (AbBlock.TotalValidTableWhenRead == 0xFF)
                            AbBlock.TotalValidTableWhenRead = 0;
                        if (AbBlock.TotalValidTableWhenRead > TableCount)
                        {
                            AbBlock.TotalValidTableWhenRead = TableCount;
                        }
                        CommonFunction.TimeBetwnNext(10, this);

                        #region 加载表信息
                        //添加表信息
                        AbBlock.TableList.Clear();
                        if (AbBlock.TotalValidTableWhenRead != 0)
                        {
                            //获取场景里面保存的表
                            List<Byte> EnableTable = new List<Byte>();
                            for (int intJ = 0; intJ < AbBlock.TotalValidTableWhenRead; intJ++)
                            {
                                EnableTable.Add(bytData[29 + intJ]);
                            }
                            for (int intI = 0; intI < EnableTable.Count; intI++)
                            {
                                // Table number 0, and numbers beyond TableCount, are skipped. A
                                // number already listed is loaded only once.
                                if (EnableTable[intI] != 0 && EnableTable[intI] <= TableCount)//表号不为0
                                {
                                    if (AbBlock.TableList.Where(p => p.LoopID == EnableTable[intI]).Count() <= 0)
                                    {
                                        // The new table gets this device's GUIDs and the current
                                        // block number. It is added before its name and data are
                                        // read, so a later failure leaves it in the list with only
                                        // the fields read so far.
                                        LogicTableInfo temp = new LogicTableInfo(DeviceGuid, ProjectGuid);
                                        temp.LoopID = EnableTable[intI];
                                        temp.BlockID = byteH;
                                        AbBlock.TableList.Add(temp);

                                        //读取表名称
                                        bytData = new byte[] { 0, (byte)AbBlock.LoopID, (byte)temp.LoopID };
                                        if (HDLUDP.AddBufToSndList(ref bytData, 0xDA38/*55864*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                           bytData[0], bytData[1], bytData[2], false))
                                        {
                                            byte[] bytTableName = new byte[20];
                                            // Table names start at reply offset 29, one byte later
                                            // than block names.
                                            Array.Copy(bytData, 29, bytTableName, 0, 20);
                                            temp.Name = CommonFunction.Byte2String(bytTableName);
                                            temp.isSaveName = false;
                                            CommonFunction.TimeBetwnNext(10, this);
                                        }
                                        else
                                            return false;

                                        // Flat index of a table across all blocks: (block − 1) ×
                                        // TableCount + table. For example, block 2, table 5 and
                                        // TableCount 20 give 25, sent as high byte 0 and low byte
                                        // 25. The control group name and the targets use this
                                        // index; the table name and table data are addressed by
                                        // block and table instead.
                                        int intLoopIDTmp = ((AbBlock.LoopID - 1) * TableCount + temp.LoopID);
                                        // Hotel host types have no control group name request.
                                        if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                                        {
                                            //控制组名称
                                            bytData = new byte[2];
                                            bytData[0] = Convert.ToByte((intLoopIDTmp / 256));
                                            bytData[1] = Convert.ToByte((intLoopIDTmp % 256));
                                            if (HDLUDP.AddBufToSndList(ref bytData, 0xDA30/*55856*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                               bytData[0], bytData[1], false))
                                            {
                                                byte[] bytCG = new byte[20];
                                                Array.Copy(bytData, 28, bytCG, 0, 20);
                                                // The control group remark is taken, untrimmed, from
                                                // the 20 bytes at offset 28.
                                                temp.ControlGroupRemark = CommonFunction.Byte2String(bytCG);
                                                temp.isSaveControlGroupName = false;
                                                CommonFunction.TimeBetwnNext(10, this);
                                            }
                                            else
                                                return false;
                                        }

                                        //读取表信息
                                        #region 读取表信息
                                        bytData = new byte[] { 0, (byte)AbBlock.LoopID, (byte)temp.LoopID };
                                        if (HDLUDP.AddBufToSndList(ref bytData, 0xDA18/*55832*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                           bytData[0], bytData[1], bytData[2], false))
                                        {
                                            // Assumes TableInfo is empty at this point: the 50
                                            // bytes are appended, not replaced.
                                            for (int intK = 0; intK < 50; intK++)
                                                temp.TableInfo.Add(bytData[29 + intK]);

                                            for (int intJ = 0; intJ < 4; intJ++)
                                            {
                                                int intIndex = 18 + intJ * 8;
                                                // Each table has four condition slots 8 bytes apart,
                                                // at offsets 18, 26, 34 and 42. When a slot's kind
                                                // is 0x07 to 0x0E, the next two bytes are a subnet
                                                // ID and a device ID. They are passed through the
                                                // Manual setters so the table can link them to a
                                                // project device.
                                                if ((temp.TableInfo[intIndex] == 0x07 || temp.TableInfo[intIndex] == 0x08 || temp.TableInfo[intIndex] == 0x09 || temp.TableInfo[intIndex] == 0x0A || temp.TableInfo[intIndex] == 0x0B || temp.TableInfo[intIndex] == 0x0C || temp.TableInfo[intIndex] == 0x0D) || temp.TableInfo[intIndex] == 0x0E)
                                                {
                                                    // The ID pair comes from the bytes just added, at
                                                    // the slot offset + 1 and + 2. For the second slot,
                                                    // that is TableInfo[27] and TableInfo[28].
                                                    byte bytSub = temp.TableInfo[intIndex + 1];
                                                    byte bytDev = temp.TableInfo[intIndex + 2];
                                                    if (intJ == 0)
                                                        temp.SetSubnetIDAndDeviceIDManual1(bytSub, bytDev);
                                                    else if (intJ == 1)
                                                        temp.SetSubnetIDAndDeviceIDManual2(bytSub, bytDev);
                                                    else if (intJ == 2)
                                                        temp.SetSubnetIDAndDeviceIDManual3(bytSub, bytDev);
                                                    else if (intJ == 3)
                                                        temp.SetSubnetIDAndDeviceIDManual4(bytSub, bytDev);
                                                }
                                            }

                                            // The slot setters above do not touch this flag, so
                                            // freshly read data counts as saved.
                                            temp.isSaveTableInfo = false;
                                            CommonFunction.TimeBetwnNext(10, this);
                                        }
                                        else
                                            return false;
                                        #endregion

                                        // Hotel host types read no targets, so their tables keep
                                        // an empty Targets list.
                                        if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                                        {
                                            //读取目标
                                            #region 读取目标
                                            temp.Targets.Clear();
                                            // Every table reads exactly 20 targets, numbered 1 to
                                            // 20. Any failed request aborts the whole read.
                                            for (int intJ = 0; intJ < 20; intJ++)
                                            {
                                                // Each target request is the flat table index in two
                                                // bytes plus the target number from 1 to 20. For
                                                // flat index 25 and target 3, the request is 0, 25,
                                                // 3.
                                                bytData = new byte[3];
                                                bytData[0] = (byte)(intLoopIDTmp / 256);
                                                bytData[1] = (byte)(intLoopIDTmp % 256);
                                                bytData[2] = (byte)(intJ + 1);
                                                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA1C/*55836*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                                   bytData[0], bytData[1], bytData[2], false))
                                                {
                                                    // The target shares the table's FunctionGuid and
                                                    // this device's project GUID.
                                                    ControlTargets cmd = new ControlTargets(ProjectGuid, temp.FunctionGuid);
                                                    cmd.ID = (byte)(intJ + 1);
                                                    cmd.Type = bytData[29];
                                                    cmd.isNeedChangeType = true;
                                                    // The raw type byte is converted to the panel's type
                                                    // numbering. GetValueAfterChangeType converts it
                                                    // back when saving.
                                                    cmd.Type = ControlTargets.ChangeTypeAsPanelType(bytData[29]);
                                                    // The subnet and device bytes, at reply offsets 30
                                                    // and 31, go through SetSubnetIDAndDeviceID together
                                                    // with this device.
                                                    cmd.SetSubnetIDAndDeviceID(bytData[30], bytData[31], this);
                                                    cmd.Param1 = bytData[32];
                                                    cmd.Param2 = bytData[33];
                                                    cmd.Param3 = bytData[34];
                                                    cmd.Param4 = bytData[35];
                                                    cmd.isSaveTargets = false;
                                                    temp.Targets.Add(cmd);
                                                    CommonFunction.TimeBetwnNext(10, this);
                                                }
                                                else
                                                    return false;
                                            }
                                            #endregion
                                        }
                                    }
                                }

                            }
                        }

                        #endregion
                    }
                    else
                        return false;
                }
                // Progress goes up by one point per block read.
                OnProcess((byte)(bytProcess + byteH));
            }
            #endregion
            return true;
        }
        /// <summary>
        /// Walks myLogicBlock in list order. For each non-null block it may send the name and
        /// always sends the enabled-table list. Then, for each table, it sends the name, control
        /// group name, data and targets as their flags or AllInfo require. A refused frame returns
        /// false and leaves the flags of the remaining items set.
        /// </summary>
        public bool SaveBlockInfo(DeviceReadPageDefine PageIndex, byte bytProcess = 20)
        {
            byte[] bytData = null;
            //根据定义的块，逐个比对保存
            for (byte byteH = 0; byteH < myLogicBlock.Count; byteH++)
            {
                LogicBlock blcok = myLogicBlock[byteH];
                if (blcok != null)
                {
                    #region 保存表块名称
                    if (PageIndex == DeviceReadPageDefine.AllInfo || blcok.isSaveName)
                    {
                        // 22 bytes: CPU byte 0, the block's LoopID and 20 name bytes, cut or
                        // padded with zeros as in SaveUVList.
                        bytData = new byte[22];
                        bytData[0] = 0;
                        bytData[1] = (byte)blcok.LoopID;
                        byte[] NameByte = CommonFunction.StringToByte(blcok.Name);
                        //判断是否长度是否有效
                        if (NameByte.Length > 0 && NameByte.Length > bytData.Length - 2)
                        {
                            Array.Copy(NameByte, 0, bytData, 2, bytData.Length - 2);
                        }
                        else
                        {
                            Array.Copy(NameByte, 0, bytData, 2, NameByte.Length);
                        }
                        if (HDLUDP.AddBufToSndList(ref bytData, 0xDA2E/*55854*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                           bytData[0], bytData[1], false))
                        {
                            blcok.isSaveName = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }

                    #endregion
                    #region 保存启用表
                    // The frame is 3 header bytes plus one slot per possible table. Unused slots
                    // stay 0. Byte 2 gives the device the number of entries that are valid.
                    bytData = new byte[3 + TableCount];
                    bytData[0] = 0;     //CPU
                    bytData[1] = (byte)blcok.LoopID;
                    // The count and the table numbers come from TableList in its current order,
                    // not from TotalValidTableWhenRead. For example, tables 1, 3 and 5 with
                    // TableCount 20 give a 23-byte frame that starts 0, block, 3, 1, 3, 5.
                    bytData[2] = (byte)blcok.TableList.Count;   //启用表数包括场景
                    List<Int32> lstIndex = blcok.TableList.Select(p => p.LoopID).ToList();
                    for (int intI = 0; intI < lstIndex.Count; intI++)
                        bytData[3 + intI] = (byte)lstIndex[intI];
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xDA16/*55830*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                    {

                        CommonFunction.TimeBetwnNext(20, this);
                        //保存表设置
                        for (int intI = 0; intI < blcok.TableList.Count; intI++)
                        {
                            LogicTableInfo table = blcok.TableList[intI];
                            if (PageIndex == DeviceReadPageDefine.AllInfo || table.isSaveName)
                            {
                                //保存表名称
                                #region 保存表名称
                                bytData = new byte[23];
                                bytData[0] = 0;
                                bytData[1] = (byte)blcok.LoopID;
                                bytData[2] = (byte)table.LoopID;
                                byte[] NameByte = CommonFunction.StringToByte(table.Name);
                                //判断是否长度是否有效
                                if (NameByte.Length > 0 && NameByte.Length > bytData.Length - 3)
                                {
                                    Array.Copy(NameByte, 0, bytData, 3, bytData.Length - 3);
                                }
                                else
                                {
                                    Array.Copy(NameByte, 0, bytData, 3, NameByte.Length);
                                }
                                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA3A/*55866*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                   bytData[0], bytData[1], bytData[2], false))
                                {
                                    table.isSaveName = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                    return false;
                                #endregion
                            }
                            // Hotel host types have no control group names or targets, so only
                            // their table names and data are saved.
                            if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                            {
                                //控制组名称
                                if (PageIndex == DeviceReadPageDefine.AllInfo || table.isSaveControlGroupName)
                                {
                                    // 22 bytes: the flat index in two bytes followed by 20 remark
                                    // bytes, the same width the read takes from offset 28.
                                    bytData = new byte[22];
                                    int intLoopIDTmp = ((blcok.LoopID - 1) * TableCount + table.LoopID);
                                    bytData[0] = Convert.ToByte((intLoopIDTmp / 256));
                                    bytData[1] = Convert.ToByte((intLoopIDTmp % 256));

                                    byte[] NameByte = CommonFunction.StringToByte(table.ControlGroupRemark);
                                    //判断是否长度是否有效
                                    if (NameByte.Length > 0 && NameByte.Length > bytData.Length - 2)
                                    {
                                        Array.Copy(NameByte, 0, bytData, 2, bytData.Length - 2);
                                    }
                                    else
                                    {
                                        Array.Copy(NameByte, 0, bytData, 2, NameByte.Length);
                                    }

                                    if (HDLUDP.AddBufToSndList(ref bytData, 0xDA32/*55858*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                       bytData[0], bytData[1], false))
                                    {
                                        table.isSaveControlGroupName = false;
                                        CommonFunction.TimeBetwnNext(10, this);
                                    }
                                    else
                                        return false;

                                }
                            }
                            //保存表信息
                            if (PageIndex == DeviceReadPageDefine.AllInfo || table.isSaveTableInfo)
                            {
                                // 53 bytes = CPU, block and table header plus the 50 TableInfo
                                // bytes. TableInfo longer than 50 would run past the end of this
                                // array.
                                bytData = new byte[53];
                                bytData[0] = 0;     //CPU
                                bytData[1] = (byte)blcok.LoopID;
                                bytData[2] = (byte)table.LoopID;
                                // A table built by CreatTableStruct or read from the device has
                                // exactly 50 bytes, which fill frame bytes 3 to 52.
                                for (int intK = 0; intK < table.TableInfo.Count; intK++)
                                    bytData[3 + intK] = table.TableInfo[intK];

                                for (int intJ = 0; intJ < 4; intJ++)
                                {
                                    int intIndex = 18 + intJ * 8;
                                    // Same slot rule as the read. Here the frame has a 3-byte
                                    // header, so slot byte k sits at 3 + k. The ID bytes are
                                    // overwritten only when a linked device GUID is set. Otherwise
                                    // the raw TableInfo bytes copied above are sent.
                                    if ((table.TableInfo[intIndex] == 0x07 || table.TableInfo[intIndex] == 0x08 || table.TableInfo[intIndex] == 0x09 || table.TableInfo[intIndex] == 0x0A || table.TableInfo[intIndex] == 0x0B || table.TableInfo[intIndex] == 0x0C || table.TableInfo[intIndex] == 0x0D) || table.TableInfo[intIndex] == 0x0E)
                                    {
                                        if (intJ == 0 && table.TargetDeviceGuid1 != Guid.Empty)
                                        {
                                            // SubnetID1 and DeviceID1 are read through their
                                            // getters, which return the linked device's current
                                            // address.
                                            bytData[3 + intIndex + 1] = table.SubnetID1;
                                            bytData[3 + intIndex + 2] = table.DeviceID1;
                                        }
                                        else if (intJ == 1 && table.TargetDeviceGuid2 != Guid.Empty)
                                        {
                                            bytData[3 + intIndex + 1] = table.SubnetID2;
                                            bytData[3 + intIndex + 2] = table.DeviceID2;
                                        }
                                        else if (intJ == 2 && table.TargetDeviceGuid3 != Guid.Empty)
                                        {
                                            bytData[3 + intIndex + 1] = table.SubnetID3;
                                            bytData[3 + intIndex + 2] = table.DeviceID3;
                                        }
                                        else if (intJ == 3 && table.TargetDeviceGuid4 != Guid.Empty)
                                        {
                                            bytData[3 + intIndex + 1] = table.SubnetID4;
                                            bytData[3 + intIndex + 2] = table.DeviceID4;
                                        }
                                    }
                                }
                                if (HDLUDP.AddBufToSndList(ref bytData, 0xDA1A/*55834*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                                {
                                    table.isSaveTableInfo = false;
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else
                                    return false;
                            }
                            //保存表目标信息
                            if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                            {
                                // Targets are sent in list order, each with its own ID, so reused
                                // or pasted slots are written to their own target number.
                                for (byte byteJ = 0; byteJ < table.Targets.Count; byteJ++)
                                {
                                    ControlTargets Cmd = table.Targets[byteJ];
                                    if (PageIndex == DeviceReadPageDefine.AllInfo || Cmd.isSaveTargets)
                                    {
                                        //读取数据的使用，当读取模式选择默认模式，且类型为（0或255）的时候直接按成保存成功
                                        if(PageIndex == DeviceReadPageDefine.AllInfo && (Cmd.Type == 0 || Cmd.Type == 0xFF))
                                        {                            
                                            // In a save that is not for AllInfo, targets of type 0
                                            // or 0xFF are not skipped; they are sent like any
                                            // other flagged target.
                                            Cmd.isSaveTargets = false;
                                        }
                                        else
                                        {
                                            // 10 bytes: flat index high and low, target ID,
                                            // device-side type byte, subnet, device and four
                                            // parameters. These match the fields the read takes
                                            // from reply offsets 29 to 35.
                                            bytData = new byte[10];
                                            int intLoopIDTmp = ((blcok.LoopID - 1) * TableCount + table.LoopID);
                                            bytData[0] = Convert.ToByte((intLoopIDTmp / 256));
                                            bytData[1] = Convert.ToByte((intLoopIDTmp % 256));
                                            bytData[2] = (byte)Cmd.ID;
                                            // Converts back to the device's own type numbering
                                            // before sending.
                                            bytData[3] = ControlTargets.GetValueAfterChangeType(Cmd.Type);
                                            bytData[4] = Cmd.SubnetID;
                                            bytData[5] = Cmd.DeviceID;
                                            bytData[6] = Cmd.Param1;
                                            bytData[7] = Cmd.Param2;
                                            bytData[8] = Cmd.Param3;
                                            bytData[9] = Cmd.Param4;
                                            // As in the read, the flat index and the target ID are
                                            // also passed as extra arguments.
                                            if (HDLUDP.AddBufToSndList(ref bytData, 0xDA1E/*55838*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, true,
                                               bytData[0], bytData[1], bytData[2], false))
                                            {
                                                Cmd.isSaveTargets = false;
                                                CommonFunction.TimeBetwnNext(20, this);
                                            }
                                            else
                                                return false;
                                        }
                                        
                                    }
                                }
                            }
                        }
                    }
                    else
                        return false;
                    #endregion

                }
                // Progress goes up by one point per block.
                OnProcess((byte)(bytProcess + byteH));
            }
            return true;
        }
        #endregion

        #region 开场设置
        /// <summary>
        /// 读取开场设置参数
        /// </summary>
        /// <returns></returns>
        public bool ReadEquipmentEnable()
        {
            // The request carries the single byte 0x01. SaveEquipmentEnable sends the same leading
            // byte before the value.
            byte[] bytData = new byte[1];
            bytData[0] = 0x01;
            if (HDLUDP.AddBufToSndList(ref bytData, 0xF112/*61714*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
            {
                // The value is reply byte 26. When defaults are read, it is replaced by 255 after
                // the device value has been set, so listeners see both assignments.
                EquipmentEnable = bytData[26];
                if (isReadDefaultConfig)
                    EquipmentEnable = 255;
                isSaveEquipmentEnable = false;

                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        public bool SaveEquipmentEnable(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveEquipmentEnable)
            {
                byte[] bytData = new byte[] { 0x01, EquipmentEnable };
                if (HDLUDP.AddBufToSndList(ref bytData, 0xF116/*61718*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                {
                    isSaveEquipmentEnable = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            return true;
        }
        #endregion
        #region 读取系统日期
        /// <summary>
        /// Reads six clock bytes from reply offsets 26 to 31. Week is neither read nor changed
        /// here, but SaveSystemTime sends it as the seventh byte.
        /// </summary>
        public bool ReaSystemTime()
        {
            byte[] bytData = null;

            if (HDLUDP.AddBufToSndList(ref bytData, 0xDA00/*55808*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
            {
                if (isReadDefaultConfig)
                {
                    // The device keeps a two-digit year, so the year is offset from 2000. When
                    // defaults are read, the PC clock replaces the device time.
                    mySystemTime.Year = Convert.ToByte(System.DateTime.Now.Year - 2000);
                    mySystemTime.Month = (byte)System.DateTime.Now.Month;
                    mySystemTime.Day = (byte)System.DateTime.Now.Day;
                    mySystemTime.Hour = (byte)System.DateTime.Now.Hour;
                    mySystemTime.Minute = (byte)System.DateTime.Now.Minute;
                    mySystemTime.Second = (byte)System.DateTime.Now.Second;
                }
                else
                {
                    // Device bytes are stored as they arrive. For example, a year byte of 24 stays
                    // 24 and is sent back unchanged.
                    mySystemTime.Year = bytData[26];
                    mySystemTime.Month = bytData[27];
                    mySystemTime.Day = bytData[28];
                    mySystemTime.Hour = bytData[29];
                    mySystemTime.Minute = bytData[30];
                    mySystemTime.Second = bytData[31];
                }

                // Marks the clock as unchanged after a read.
                mySystemTime.isSaveSystemTme = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// Sends year, month, day, hour, minute, second and week, in that order, as seven bytes
        /// when AllInfo is saved or the clock is flagged.
        /// </summary>
        public bool SaveSystemTime(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || mySystemTime.isSaveSystemTme)
            {
                byte[] Time = new byte[] { mySystemTime.Year, mySystemTime.Month, mySystemTime.Day, mySystemTime.Hour, mySystemTime.Minute, mySystemTime.Second, mySystemTime.Week };
                if (HDLUDP.AddBufToSndList(ref Time, 0xDA02/*55810*/, SubnetID, DeviceID, false,true, true, false, DeviceIP,this, false))
                {
                    mySystemTime.isSaveSystemTme = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            return true;
        }
        #endregion
        #region 读取和保存系统广播

        public bool ReadSystemTimeBroadcast()
        {
            byte[] bytData = null;
            if (HDLUDP.AddBufToSndList(ref bytData, 0xDA40/*55872*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
            {
                // The broadcast interval is reply byte 26. When defaults are read it becomes 1,
                // and the save flag is cleared in both cases.
                mySystemTime.bytBroadCastTime = bytData[26];
                if (isReadDefaultConfig)
                    mySystemTime.bytBroadCastTime = 1;

                mySystemTime.isSaveBroadcastTme = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        public bool SaveSystemTimeBroadcast(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || mySystemTime.isSaveBroadcastTme)
            {
                byte[] Time = new byte[] { mySystemTime.bytBroadCastTime };
                if (HDLUDP.AddBufToSndList(ref Time, 0xDA42/*55874*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                {
                    mySystemTime.isSaveBroadcastTme = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            return true;
        }
        #endregion
        #region 启用上电触发
        /// <summary>
        /// Old Logic types skip the request and return true with the collection untouched. For
        /// other types the collection is cleared and refilled. A normal read needs the reply to
        /// reach offset 61, the last of 36 bytes from 26. The save flag is not changed here.
        /// </summary>
        public bool ReadPowerOnTrigger()
        {
            if (!LogicDeviceTypeList.LogicDeviceTypeOldType.Contains(DeviceType))//不支持旧设备
            {
                byte[] bytData = null;
                if (HDLUDP.AddBufToSndList(ref bytData, 0xE494/*58516*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                {
                    PowerOnTriggleEnable.Clear();
                    if (isReadDefaultConfig)
                    {
                        // The default power-on pattern is 12 groups of FF FF 0F, 36 bytes in all.
                        // This is the same length a normal read collects.
                        for (Int32 intI = 0; intI < 12; intI++)
                        {
                            PowerOnTriggleEnable.Add(0xFF);
                            PowerOnTriggleEnable.Add(0xFF);
                            PowerOnTriggleEnable.Add(0x0F);
                        }
                    }
                    else
                    {
                        for (Int32 intI = 0; intI < 36; intI++)
                            PowerOnTriggleEnable.Add(bytData[26 + intI]);
                    }

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            return true;
        }
        public bool SavePowerOnTrigger(DeviceReadPageDefine PageIndex)
        {
            if (!LogicDeviceTypeList.LogicDeviceTypeOldType.Contains(DeviceType))//不支持旧设备
            {
                // The old device types neither read nor save this setting.
                if (isSavePowerOnTriggleEnable || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    // Sends whatever PowerOnTriggleEnable holds. If nothing has been read into it,
                    // the frame is empty.
                    byte[] bytData = PowerOnTriggleEnable.ToArray();
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xE496/*58518*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                    {
                        isSavePowerOnTriggleEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        #endregion
        #region 开关重播
        public bool ReadUVRestore()
        {
            if (isHaveUVSwitchRestore)
            {
                byte[] bytData = null;
                // Unlike the other reads, this one passes false in the fifth argument, and a
                // failed request does not fail the read. It clears isHaveUVSwitchRestore instead.
                // Because that flag is serialized, later reads and saves skip this feature for
                // this device.
                if (HDLUDP.AddBufToSndList(ref bytData, 0xE498/*58520*/, SubnetID, DeviceID, false, false, true, false, DeviceIP,this, false))
                {
                    // Reply byte 26 goes through the setter, which notifies but leaves
                    // isSaveUVSwitchRestoreEnable as it is.
                    UVSwitchRestoreEnable = bytData[26];
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    // Once cleared, nothing in this class sets the flag back to true, so the
                    // feature stays off until the object is rebuilt.
                    isHaveUVSwitchRestore = false;
                }
            }
            return true;
        }
        public bool SaveUVRestore(DeviceReadPageDefine PageIndex)
        {
            if (isHaveUVSwitchRestore)
            {
                // Unlike the other saves, success here does not clear isSaveUVSwitchRestoreEnable,
                // so a partial save sends this value again each time.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveUVSwitchRestoreEnable)
                {
                    byte[] bytData = new byte[] { UVSwitchRestoreEnable };
                    if (HDLUDP.AddBufToSndList(ref bytData, 0xE49A/*58522*/, SubnetID, DeviceID, false, true, true, false, DeviceIP,this, false))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region 逻辑表Block定义
        /// <summary>
        /// A block of logic tables. LoopID is the block number used in every request that addresses
        /// its tables.
        /// </summary>
        [Serializable]
        public class LogicBlock : FunctionBasic
        {
            /// <summary>
            /// Serialized marker, read back through LogicBlockJsonMask.
            /// </summary>
            [JsonProperty]
            private string _LogicBlockJsonMask = "LogicBlock";
            /// <summary>
            /// The tables in this block. ReadBlockInfo clears and rebuilds it, and SaveBlockInfo
            /// sends the tables and the enabled-table list in this order.
            /// </summary>
            public ObservableCollection<LogicTableInfo> TableList = new ObservableCollection<LogicTableInfo>();
            public ObservableCollection<byte> TableStatus = new ObservableCollection<byte>();
            /// <summary>
            /// The table count from the last read, after 0xFF is mapped to 0 and the value is
            /// clamped to TableCount. Saves count TableList instead.
            /// </summary>
            public byte TotalValidTableWhenRead { get; set; }
            /// <summary>
            /// Both constructors attach the same handlers, so a block built either way passes table
            /// changes upward.
            /// </summary>
            public LogicBlock()
            {
                SetEvent();
            }
            public LogicBlock(Guid guid,Guid project) : base(guid,project)
            {
                SetEvent();
            }
            public string LogicBlockJsonMask
            {
                get
                {
                    return _LogicBlockJsonMask;
                }
            }

            private void SetEvent()
            {
                TableList.CollectionChanged += TableEnable_CollectionChanged;
                TableStatus.CollectionChanged += TableStatus_CollectionChanged;
            }

            private void TableStatus_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
            }

            /// <summary>
            /// Tables added to a block are subscribed so their edits bubble up with a "TableList_"
            /// prefix.
            /// </summary>
            private void TableEnable_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item is LogicTableInfo)
                        {
                            (item as LogicTableInfo).PropertyChanged += LogicTableInfo_PropertyChanged;
                        }
                    }
                }
                // Every action is reported with the block as the value, after any new tables have
                // been subscribed.
                NotifyPropertyChanged(this);
            }

            /// <summary>
            /// Passes on the value, not the sender, and adds the prefix. For example, a table
            /// property reported as "ControlGroupRemark" arrives as "TableList_ControlGroupRemark".
            /// </summary>
            private void LogicTableInfo_PropertyChanged(object obj, object propervalue, string propertyname)
            {
                NotifyPropertyChanged(propervalue, "TableList_" + propertyname);
            }


        }
        #endregion

        #region 逻辑表信息定义
        /// <summary>
        /// One logic table: 50 bytes of table data, up to MaxTargetCount targets, and four
        /// condition slots that can be linked to project devices by GUID.
        /// </summary>
        [Serializable]
        public class LogicTableInfo : FunctionBasic
        {
            /// <summary>
            /// The 50 table bytes. Byte 0 is the table type, and bytes 2 to 5 hold the big-endian X
            /// and Y position set by CreatTableStruct. The four condition slots start at 18.
            /// SaveBlockInfo copies these bytes after a 3-byte header.
            /// </summary>
            public ObservableCollection<byte> TableInfo = new ObservableCollection<byte>();
            /// <summary>
            /// The targets of this table. For non-hotel types, ReadBlockInfo fills IDs 1 to 20.
            /// SetTargetParam reuses invalid slots or adds new ones with the lowest free ID.
            /// </summary>
            public ObservableCollection<ControlTargets> Targets = new ObservableCollection<ControlTargets>();

            private string _ControlGroupRemark;
            

            #region 专用属性
            //专用属性
            [JsonProperty]
            private byte _SubnetID1;
            /// <summary>
            /// Raw subnet and device bytes for the four condition slots. They are kept even when a
            /// slot is linked, and are used whenever the linked device cannot be found.
            /// </summary>
            [JsonProperty]
            private byte _DeviceID1;
            [JsonProperty]
            private byte _SubnetID2;
            [JsonProperty]
            private byte _DeviceID2;
            [JsonProperty]
            private byte _SubnetID3;
            [JsonProperty]
            private byte _DeviceID3;
            [JsonProperty]
            private byte _SubnetID4;
            [JsonProperty]
            private byte _DeviceID4;

            /// <summary>
            /// Both save flags are serialized, so pending saves survive a JSON round trip.
            /// </summary>
            [JsonProperty]
            private bool _isSaveTableInfo;
            [JsonProperty]
            private bool _isSaveControlGroupName;

            [JsonProperty]
            private string _LogicTableInfoJsonMask = "LogicTableInfo";
            #endregion
            #region 表关联ID

            /// <summary>
            /// One link per condition slot. Guid.Empty means the slot uses its raw bytes.
            /// </summary>
            [JsonProperty]
            private Guid _TargetDeviceGuid1 = Guid.Empty;
            [JsonProperty]
            private Guid _TargetDeviceGuid2 = Guid.Empty;
            [JsonProperty]
            private Guid _TargetDeviceGuid3 = Guid.Empty;
            [JsonProperty]
            private Guid _TargetDeviceGuid4 = Guid.Empty;

            #endregion

            /// <summary>
            /// Both constructors subscribe to TableInfo and Targets.
            /// </summary>
            public LogicTableInfo() 
            {
                SetEvent();
            }
            public LogicTableInfo(Guid guid, Guid project) : base(guid, project) 
            {
                SetEvent();
            }
            public string LogicTableInfoJsonMask
            {
                get
                {
                    return _LogicTableInfoJsonMask;
                }
            }

            private void SetEvent()
            {
                TableInfo.CollectionChanged += TableInfo_CollectionChanged;
                Targets.CollectionChanged += Targets_CollectionChanged;
            }

            /// <summary>
            /// Targets added to a table are subscribed and report with a "Targets_" prefix.
            /// </summary>
            private void Targets_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item is ControlTargets)
                        {
                            (item as ControlTargets).PropertyChanged += ControlTargets_PropertyChanged;
                        }
                    }
                }
                // Every action on Targets is reported with the table itself, after any new targets
                // have been subscribed.
                NotifyPropertyChanged(this);
            }

            /// <summary>
            /// ControlTargets raise the standard PropertyChanged event, and its name gets a prefix.
            /// For example, "Param1" becomes "Targets_Param1".
            /// </summary>
            private void ControlTargets_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(sender, "Targets_" + e.PropertyName);
            }

            /// <summary>
            /// Every change to the byte list, each of the 50 Adds during a read included, reports
            /// "TableInfo" for this table.
            /// </summary>
            private void TableInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged(this,"TableInfo");
            }

            /// <summary>
            /// The setter notifies but does not set isSaveControlGroupName.
            /// </summary>
            public string ControlGroupRemark
            {
                get
                {
                    return _ControlGroupRemark;
                }
                set
                {
                    _ControlGroupRemark = value;
                    NotifyPropertyChanged(this, "ControlGroupRemark");
                }
            }

            /// <summary>
            /// Set from the block's LoopID when a table is created or read. SaveBlockInfo takes the
            /// block number from the owning block, not from here.
            /// </summary>
            public byte BlockID { get; set; }

            /// <summary>
            /// Looks the project up by GUID. project is null, and false is returned, when it is not
            /// in the loaded list.
            /// </summary>
            private bool TryGetProject(out ProjectStruct project)
            {
                // FirstOrDefault gives null when no project matches, and the second scan turns the
                // same test into the return value.
                project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                return CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0;
            }

            #region 专用属性

            /// <summary>
            /// For example, a slot linked to a device that is now on subnet 2 returns 2, even if
            /// _SubnetID1 still holds 1 from an earlier read.
            /// </summary>
            public byte SubnetID1
            {
                get
                {
                    // When the slot is linked to a project device, the getter returns that
                    // device's current address. A readdressed device is therefore saved with its
                    // new subnet. The stored byte is used only when there is no link or no match.
                    ProjectStruct project;
                    if (_TargetDeviceGuid1 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).FirstOrDefault().SubnetID;
                    return _SubnetID1;
                }
                private set
                {
                    _SubnetID1 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    // Tries to map the raw subnet and device pair to a project device and link its
                    // GUID. If no device matches, any existing link is dropped so the raw bytes
                    // are used.
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID1, _DeviceID1, project, TargetDeviceGuid1);
                        if (TargetDevice != null)
                        {
                            // Assigning through the property runs the TargetDeviceGuid1 setter.
                            // That setter copies the device's subnet and device IDs back into the
                            // fields and raises a nameless notification before the "TableInfo" one
                            // below.
                            TargetDeviceGuid1 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid1 != Guid.Empty)
                    {
                        // The link is cleared on the field directly, so no extra notification is
                        // raised.
                        _TargetDeviceGuid1 = Guid.Empty;
                    }
                    // Raised as "TableInfo" so that listeners treat an address change as a change
                    // to the table data.
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            public byte DeviceID1
            {
                get
                {
                    ProjectStruct project;
                    // Mirrors SubnetID1: returns the linked device's current device ID when that
                    // device can be found.
                    if (_TargetDeviceGuid1 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).FirstOrDefault().DeviceID;
                    return _DeviceID1;
                }
                private set
                {
                    _DeviceID1 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID1, _DeviceID1, project, TargetDeviceGuid1);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid1 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid1 != Guid.Empty)
                    {
                        // Here the link is cleared through the property, which also runs the
                        // TargetDeviceGuid1 setter and its nameless notification.
                        TargetDeviceGuid1 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            public void SetSubnetIDAndDeviceIDManual1(byte sub, byte dev)
            {
                // The subnet is written to the field directly and only the device ID goes through
                // its setter. This way the device lookup runs once, with both halves already set.
                // Assigning both through setters would look up a half-updated pair.
                _SubnetID1 = sub;
                DeviceID1 = dev;
            }
            public Guid TargetDeviceGuid1
            {
                get
                {
                    return _TargetDeviceGuid1;
                }
                set
                {
                    // Setting the GUID copies the device's address into the private fields, so the
                    // raw bytes stay in step with the link. An unknown GUID leaves the fields
                    // unchanged.
                    _TargetDeviceGuid1 = value;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        if (project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).Count() > 0)
                        {
                            DeviceBasic DeviceTemp = project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid1).FirstOrDefault();
                            _SubnetID1 = DeviceTemp.SubnetID;
                            _DeviceID1 = DeviceTemp.DeviceID;
                        }
                    }
                    // Passes null instead of a property name, so listeners cannot tell which field
                    // changed.
                    NotifyPropertyChanged(null);
                }
            }

            /// <summary>
            /// Slot 2 repeats slot 1 with its own fields. Both of its setters clear the link
            /// through TargetDeviceGuid2.
            /// </summary>
            public byte SubnetID2
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid2 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).FirstOrDefault().SubnetID;
                    return _SubnetID2;
                }
                private set
                {
                    _SubnetID2 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID2, _DeviceID2, project, TargetDeviceGuid2);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid2 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid2 != Guid.Empty)
                    {
                        TargetDeviceGuid2 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            public byte DeviceID2
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid2 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).FirstOrDefault().DeviceID;
                    return _DeviceID2;
                }
                private set
                {
                    _DeviceID2 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID2, _DeviceID2, project, TargetDeviceGuid2);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid2 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid2 != Guid.Empty)
                    {
                        TargetDeviceGuid2 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            /// <summary>
            /// Same order as slot 1: the subnet goes into the field first, then the device ID
            /// setter runs the one lookup.
            /// </summary>
            public void SetSubnetIDAndDeviceIDManual2(byte sub, byte dev)
            {
                _SubnetID2 = sub;
                DeviceID2 = dev;
            }
            public Guid TargetDeviceGuid2
            {
                get
                {
                    return _TargetDeviceGuid2;
                }
                set
                {
                    _TargetDeviceGuid2 = value;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        if (project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).Count() > 0)
                        {
                            DeviceBasic DeviceTemp = project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid2).FirstOrDefault();
                            _SubnetID2 = DeviceTemp.SubnetID;
                            _DeviceID2 = DeviceTemp.DeviceID;
                        }
                    }
                    NotifyPropertyChanged(null);
                }
            }

            /// <summary>
            /// Slot 3 repeats slot 2, and both setters clear the link through TargetDeviceGuid3.
            /// </summary>
            public byte SubnetID3
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid3 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).FirstOrDefault().SubnetID;
                    return _SubnetID3;
                }
                private set
                {
                    _SubnetID3 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID3, _DeviceID3, project, TargetDeviceGuid3);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid3 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid3 != Guid.Empty)
                    {
                        TargetDeviceGuid3 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            public byte DeviceID3
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid3 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).FirstOrDefault().DeviceID;
                    return _DeviceID3;
                }
                private set
                {
                    _DeviceID3 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID3, _DeviceID3, project, TargetDeviceGuid3);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid3 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid3 != Guid.Empty)
                    {
                        TargetDeviceGuid3 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            
            /// <summary>
            /// The subnet goes into the field first, so the lookup in the DeviceID3 setter sees the
            /// complete pair.
            /// </summary>
            public void SetSubnetIDAndDeviceIDManual3(byte sub, byte dev)
            {
                _SubnetID3 = sub;
                DeviceID3 = dev;
            }
            public Guid TargetDeviceGuid3
            {
                get
                {
                    return _TargetDeviceGuid3;
                }
                set
                {
                    _TargetDeviceGuid3 = value;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        if (project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).Count() > 0)
                        {
                            DeviceBasic DeviceTemp = project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid3).FirstOrDefault();
                            _SubnetID3 = DeviceTemp.SubnetID;
                            _DeviceID3 = DeviceTemp.DeviceID;
                        }
                    }
                    NotifyPropertyChanged(null);
                }
            }

            /// <summary>
            /// Slot 4 repeats slot 1 with the clearing reversed. The subnet setter clears the link
            /// through TargetDeviceGuid4, while the device ID setter clears the field directly.
            /// </summary>
            public byte SubnetID4
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid4 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).FirstOrDefault().SubnetID;
                    return _SubnetID4;
                }
                private set
                {
                    _SubnetID4 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID4, _DeviceID4, project, TargetDeviceGuid4);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid4 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid4 != Guid.Empty)
                    {
                        TargetDeviceGuid4 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }

            public byte DeviceID4
            {
                get
                {
                    ProjectStruct project;
                    if (_TargetDeviceGuid4 != Guid.Empty && TryGetProject(out project) && project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).Count() > 0)
                        return project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).FirstOrDefault().DeviceID;
                    return _DeviceID4;
                }
                private set
                {
                    _DeviceID4 = value;
                    bool boolLoad = false;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        DeviceBasic TargetDevice = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_SubnetID4, _DeviceID4, project, TargetDeviceGuid4);
                        if (TargetDevice != null)
                        {
                            TargetDeviceGuid4 = TargetDevice.DeviceGuid;
                            boolLoad = true;
                        }
                    }
                    if (!boolLoad && _TargetDeviceGuid4 != Guid.Empty)
                    {
                        _TargetDeviceGuid4 = Guid.Empty;
                    }
                    NotifyPropertyChanged(this, "TableInfo");
                }
            }
            /// <summary>
            /// The subnet goes into the field first, so the lookup in the DeviceID4 setter sees the
            /// complete pair.
            /// </summary>
            public void SetSubnetIDAndDeviceIDManual4(byte sub,byte dev)
            {
                _SubnetID4 = sub;
                DeviceID4 = dev;
            }
            public Guid TargetDeviceGuid4
            {
                get
                {
                    return _TargetDeviceGuid4;
                }
                set
                {
                    _TargetDeviceGuid4 = value;
                    ProjectStruct project;
                    if (TryGetProject(out project))
                    {
                        if (project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).Count() > 0)
                        {
                            DeviceBasic DeviceTemp = project.myDeviceList.Where(t => t.DeviceGuid == _TargetDeviceGuid4).FirstOrDefault();
                            _SubnetID4 = DeviceTemp.SubnetID;
                            _DeviceID4 = DeviceTemp.DeviceID;
                        }
                    }
                    NotifyPropertyChanged(null);
                }
            }

            #region 表示是否需要保存新的表信息
            /// <summary>
            /// Cleared by a table-data read and by a successful table-data save. CreatTableStruct
            /// sets it.
            /// </summary>
            public bool isSaveTableInfo
            {
                get
                {
                    return _isSaveTableInfo;
                }
                set
                {
                    _isSaveTableInfo = value;
                    NotifyPropertyChanged(_isSaveTableInfo);
                }
            }
            /// <summary>
            /// Cleared by a control group name read or save. CreatTableStruct sets it.
            /// </summary>
            public bool isSaveControlGroupName
            {
                get
                {
                    return _isSaveControlGroupName;
                }
                set
                {
                    _isSaveControlGroupName = value;
                    NotifyPropertyChanged(_isSaveControlGroupName);
                }
            }
            #endregion
            #endregion

        }
        #endregion
    }
}

/*
 * Models infrared sender devices and moves their settings and learned IR codes to and from the
 * device. Static type-code tables decide which device types get which read and write steps.
 * IRSenderBasic keeps an observable list of IRCode entries and forwards their change
 * notifications. OneChannelIRSender reads and writes that list and several byte settings through
 * request/reply exchanges with HDLUDP.AddBufToSndList, reporting progress through OnProcess. The
 * isSave*, isSaveName, isSaveCodes and isDeleteCodes flags mark what a save must send and are
 * cleared after a successful send or read; AllInfo writes each part regardless of its flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace DeviceCommon
{
    /// <summary>
    /// 红外发射器的设备类型
    /// </summary>
    [Serializable]
    public class HDLIRSenderDeviceType
    {
        public HDLIRSenderDeviceType() { }
        /// <summary>
        /// Holds exactly the types of the old and new module lists below combined, 18 entries in
        /// all.
        /// </summary>
        public static readonly int[] HDLIRSenderDeviceTypeList = new int[] { 313, 300, 301, 302, 303, 304,
            306,319,10319,1300,1301,1302,1303,729,6100, 6105,6107, 11302}; //所有的红外发射器    

        public static readonly int[] HDOldIrModuleDeviceTypeLists = new int[] { 313, 300, 301, 302, 303, 304,306,319,10319 };
        public static readonly int[] HDNewIrModuleDeviceTypeLists = new int[] { 1300,1301,1302,1303,729 ,6100,6105,6107, 11302};

        public static readonly int[] RENVETONewIrModuleDeviceTypeListsWith4Channel = new int[] { 1301, 1302,1303,11302 };
        /// <summary>
        /// Membership in this list gates ReadPowerONOFF; types 300, 301, 303 and 304 are not in it,
        /// so they skip the power-state read.
        /// </summary>
        public static readonly int[] RENVETONewIRModuleDevuceType302= new int[] { 302,306,313,319,10319 }; 
        public static readonly int[] RENVETONewIRModuleDevuceType304 = new int[] { 304,306, 313,319,10319 };
        /// <summary>
        /// Membership gates both the remote-enable read (0xE017) in ReadDeviceConfig and its write
        /// (0xE01C) in SaveDeviceConfig.
        /// </summary>
        public static readonly int[] RENVETONewIRModuleDevuceType306 = new int[] { 306,313,319,10319 };

        public static readonly int[] RENVETONewIRModuleDevuceType729 = new int[] { 729 };
        public static readonly int[] RENVETONewIRModuleDevuceType1301 = new int[] {1301 };
        public static readonly int[] RENVETONewIRModuleDevuceType1300 = new int[] { 1300 };
        public static readonly int[] RENVETONewIRModuleDevuceType6100 = new int[] { 6100 ,6105,6107};
        public static readonly int[] RENVETONewIRModuleDevuceType1302 = new int[] {1302 ,11302};
        public static readonly int[] RENVETONewIRModuleDeviceType1303 = new int[] { 1303 ,6107};
    }

    /// <summary>
    /// 根據產品需求, 將公共部分封裝起來  
    /// </summary>
    [Serializable]
    public class IRSenderBasic:DeviceBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public IRSenderBasic():base()
        {
            // Subscribing here means each IRCode added later, including the blank entries created
            // by ReadCodesValid, gets its PropertyChanged hooked by IRCodes_CollectionChanged.
            IRCodes.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(IRCodes_CollectionChanged);
        }

        /// <summary>
        /// 魂村集合改变 的委托处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IRCodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions hook the new items, but every action, including Remove or Reset,
            // still raises a change on this object with an empty property name.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object val in e.NewItems)
                {
                    if (val is IRCode)
                    {
                        (val as IRCode).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(IRCodes_PropertyChanged);
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void IRCodes_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // Prefixes the item's property name with "IRCodes_" so listeners on the sender can
            // tell code-level changes from its own properties; the changed IRCode is passed as the
            // first argument.
            NotifyPropertyChanged(obj, "IRCodes_" + propertyname);
        }

        /// <summary>
        /// 用來Json序列化的時候做標誌
        /// </summary>
        [JsonProperty]
        private string _IRSenderJsonMark = "IRSender";
        public string IRSenderJsonMark { get { return _IRSenderJsonMark; } }

        /// <summary>
        /// LoopID, not list position, identifies the channel; the device slot sent in requests is
        /// always LoopID - 1.
        /// </summary>
        public ObservableCollection<IRCode> IRCodes = new ObservableCollection<IRCode>();

        /// <summary>
        /// Set by ReadDeviceConfig as a ratio of two 16-bit reply values, not as a byte count.
        /// </summary>
        public double CurrentUseSpace { set; get; }

        #region 读 红外模块的基本信息
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Adds nothing to the base read; OneChannelIRSender replaces it with its own sequence.
            return base.ReadDeviceConfig(PageIndex);
        }
        #endregion

        #region 保存 IR调试器的基本信息
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // A failed base save stops here, before the 1 percent progress report.
            if (!base.SaveDeviceConfig(PageIndex))
                return false;
            OnProcess(1);
            return true;

        }
        #endregion

    }

    /// <summary>
    /// One-channel sender that adds remote enable, power on/off, load detection and the full code
    /// read and upload sequences to the shared code list.
    /// </summary>
    public class OneChannelIRSender :IRSenderBasic
    {
        public OneChannelIRSender() : base() { }

        /// <summary>
        /// 用來Json序列化的時候做標誌
        /// </summary>
        [JsonProperty]
        private string _OneChannelIRSenderJsonMark = "OneChannelIRSender";
        public string OneChannelIRSenderJsonMark { get { return _OneChannelIRSenderJsonMark; } }


        private byte _RemoteEnable;
        public byte RemoteEnable
        {
            // Passes the new value, not this, as the sender of the notification; the other byte
            // properties below follow the same pattern.
            set { _RemoteEnable = value; NotifyPropertyChanged(_RemoteEnable, "RemoteEnable"); }
            get { return _RemoteEnable; }
        }

        /// <summary>
        /// Power-on value, read from reply byte 25 in ReadPowerONOFF and written with selector 0 by
        /// SendBytesToDevice.
        /// </summary>
        private byte _mbytOne;
        /// <summary>
        /// 上电状态
        /// </summary>
        public byte mbytOne
        {
            get { return _mbytOne; }
            set { _mbytOne = value; NotifyPropertyChanged(_mbytOne, "mbytOne"); }
        }

        [JsonProperty]
        private bool _isSavePowerkey = false;
         public bool isSavePowerkey
        {
            get { return _isSavePowerkey; }
            // Notifies with an empty property name; when true, SendBytesToDevice writes both power
            // settings even on a partial save.
            set { _isSavePowerkey = value; NotifyPropertyChanged(_isSavePowerkey,""); }
        }

        /// <summary>
        /// Power-off value, read from reply byte 26 in ReadPowerONOFF and written with selector 1
        /// by SendBytesToDevice.
        /// </summary>
        private byte _mbytTwo;
        /// <summary>
        /// 上电状态
        /// </summary>
        public byte mbytTwo
        {
            get { return _mbytTwo; }
            set { _mbytTwo = value; NotifyPropertyChanged(_mbytTwo, "mbytTwo"); }
        }
        private byte _DectionLoadWaitTime;
        /// <summary>
        /// 检测回路等待时间
        /// </summary>
        public byte DectionLoadWaitTime
        {
            get { return _DectionLoadWaitTime; }
            // Both load properties notify under the shared name DectionLoadInfo, so listeners see
            // one change name for either field.
            set { _DectionLoadWaitTime = value; NotifyPropertyChanged(_DectionLoadWaitTime, "DectionLoadInfo"); }
        }
        private byte _DectionLoadCurrent;
        /// <summary>
        /// 检测回路1回路
        /// </summary>
        public byte DectionLoadCurrent
        {
            get { return _DectionLoadCurrent; }
            set { _DectionLoadCurrent = value; NotifyPropertyChanged(_DectionLoadCurrent, "DectionLoadInfo"); }
        }

        /// <summary>
        /// Plain auto-property with no notification; ReadDectionLoadInfo sets it only when the
        /// device reports 0 or 1.
        /// </summary>
        public byte LoadStatus { set; get; }

        [JsonProperty]
        private bool _isSaveDectionLoadInfo = false;
        /// <summary>
        /// 是否保存 检测回路 相关字段信息
        /// </summary>
        public bool isSaveDectionLoadInfo
        {
            get { return _isSaveDectionLoadInfo; }
            // When true, SaveDectionLoadInfo writes the wait time and current even on a partial
            // save; a read or a successful write clears it.
            set { _isSaveDectionLoadInfo = value; NotifyPropertyChanged(_isSaveDectionLoadInfo,""); }
        }
        [JsonProperty]
        private bool _isSaveRemoteEnable = false;
        /// <summary>
        /// 是否保存 Remote的配置
        /// </summary>
        public bool isSaveRemoteEnable
        {
            get { return _isSaveRemoteEnable; }
            // When true, or whenever RemoteEnable is not 1, SaveDeviceConfig writes the
            // remote-enable byte for types in the 306 list.
            set { _isSaveRemoteEnable = value; NotifyPropertyChanged(_isSaveRemoteEnable,""); }
        }

        #region 读取红外发射器 已学习到的 红外指令  方法 （ReadIRCodesValid()） 重构过20171012
        /// <summary>
        /// 重新整理的代码
        /// </summary>
        public bool ReadCodesValid()
        { //发送初始字节数组
            // Reused for every request and reply: AddBufToSndList takes the payload by ref and on
            // success leaves the reply in it, which is why fixed indexes such as 26 and 27 are
            // read right after each call.
            byte[] arrbytReadData = null;
            /// <summary>
            /// 存储页数
            /// </summary>
            int intPages = 0;
            /// <summary>
            /// 读页面时记录传下来的当前页码
            /// </summary>
            byte bytPage = 0;
            /// <summary>
            /// 记录每页存储地址
            /// </summary>
            byte bytPageAddress = 0;
            /// <summary>
            /// 页码最后一页存储的Code数
            /// </summary>
            byte bytPageLast = 0;
            List<byte> IRSenderchannellist;
            #region 初始化属性集合IRCode，使list集合有值
            // Ensures one entry per LoopID 1 to 249 before reading, so device slots 0 to 248 each
            // map to an IRCode; existing entries keep their names and codes and only missing IDs
            // get blank, disabled placeholders.
            for (int i = 1; i <= 249; i++)
            {
                if (IRCodes.Where(p => p.LoopID == i).Count() <= 0)
                {
                    IRCode temp = new IRCode(DeviceGuid, ProjectGuid);
                    temp.IRLength = 0;
                    temp.LoopID = i;
                    temp.Codes = "";
                    temp.Name = "";
                    temp.FunctionEnable = 0;
                    temp.isDeleteCodes = false;
                    IRCodes.Add(temp);
                }
            }
            #endregion
            intPages = 0;
            bytPage = 0;
            bytPageAddress = 0;
            bytPageLast = 0;

            #region HDCP13   
            // First exchange: reply byte 26 is the number of learned codes and byte 27 the address
            // of the first page listing their slot numbers; isSavePowerkey is cleared here too.
            if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD914, SubnetID, DeviceID
                    , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                bytPage = arrbytReadData[26];  //页数
                bytPageAddress = arrbytReadData[27];   //每页的位置
                isSavePowerkey = false;
                CommonFunction.TimeBetwnNext(10, this);

            }
            else
                return false;
            #endregion

            #region HDCP14 
            // Splits the count into pages of up to 11 slot numbers. Example: 25 gives 25 / 11 = 2
            // remainder 3, so intPages 3 and bytPageLast 3; 22 gives intPages 2 and bytPageLast 0,
            // so each page asks for 11; exactly 11 gives one page. A count of 0 reads no pages.
            if (bytPage > 11)
            {
                intPages = bytPage / 11;
                if (bytPage % 11 != 0)
                {
                    intPages++;
                    bytPageLast = Convert.ToByte(bytPage % 11);
                }
            }
            else if (bytPage != 0 && bytPage <= 11)
            {
                intPages = 1;
            }
            IRSenderchannellist = new List<byte>();
            //接收数据与当前DeviceID的通道 从 1 开始 ，而此处代码 取值 从 0 开始
            for (int j = 0; j < intPages; j++)
            {
                // Each page request carries the page address and how many entries to return; the
                // last page asks for only the remainder when there is one.
                arrbytReadData = new byte[2];
                arrbytReadData[0] = bytPageAddress;
                arrbytReadData[1] = 11; //保存页面地址

                if (j == intPages - 1 && bytPageLast != 0)
                {
                    arrbytReadData[1] = bytPageLast;
                }
                if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD916
                    , SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                    , DeviceIP, this, false))
                {
                    // Reply byte 40 becomes the address for the next page request, chaining the
                    // pages together.
                    bytPageAddress = arrbytReadData[40]; //保存下一个页码

                    #region 判断PagerNumber 存储的字节下标是否有值     20171012
                    // Scans all 11 entry bytes 29 to 39 even on a short last page, but the Count <
                    // bytPage check stops padding or repeats from growing the list past the
                    // learned-code count, and duplicates are dropped. Example: count 3 with
                    // entries 0, 5, 7, 0, 0 yields 0, 5, 7.
                    for (int m = 0; m < 11; m++)
                    {
                        if (IRSenderchannellist.Contains(arrbytReadData[29 + m]) == false &&
                            IRSenderchannellist.Count < bytPage)
                        {   //若列表中 不存在该数据 则装进集合中
                            IRSenderchannellist.Add(arrbytReadData[29 + m]);
                        }
                    }
                    #endregion
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
                // Page reads move progress from 10 toward 20; with 3 pages this reports 10, 13 and
                // 16 by integer division.
                OnProcess(10 + (j) * 10 / intPages);
            }
            #endregion

            OnProcess(20);

            #region 过滤集合，只存储有指令的代码  20171012
            //先将有FunctionEnable该属性的对象 设置为默认值0 ，然后与之前从设备读取过来的 存储被学习的红外指令的数组通过循环过滤
            IRCodes.ToList().ForEach(t => t.FunctionEnable = 0);
            // Marks an entry enabled when its zero-based slot (LoopID - 1) appears in the slot
            // list; all others stay 0 after the reset above, so only slots the device reports are
            // read below.
            for (int i = 0; i < IRCodes.Count; i++)
            {
                for (int j = 0; j < IRSenderchannellist.Count; j++)
                {
                    if (IRCodes[i].LoopID - 1 == Convert.ToInt32(IRSenderchannellist[j]))
                    {
                        IRCodes[i].FunctionEnable = 1;
                        break;
                    }
                }
            }
            #endregion

            // For each enabled entry, reads the 20-byte name in two halves, then the code length,
            // then the code frames; disabled entries keep whatever Name and Codes they already
            // held.
            for (int i = 0; i < IRCodes.Count; i++)
            {
                if (IRCodes[i].FunctionEnable == 1)
                {
                    arrbytReadData = new byte[2];
                    // Byte 0 is the zero-based slot and byte 1 selects the name half, 0 for the
                    // first and 1 for the second.
                    arrbytReadData[0] = Convert.ToByte(IRCodes[i].LoopID - 1);
                    arrbytReadData[1] = 0;   //读名字的第一部分

                    byte[] arrbytData = new byte[20];
                    #region 读取指令名称
                    if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD90C, SubnetID, DeviceID
                        , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                        , DeviceIP, this, true, arrbytReadData[0], arrbytReadData[1], false))
                    {
                        // Reply bytes 29 to 38 fill positions 0 to 9 of the name buffer; the
                        // second request fills positions 10 to 19.
                        Array.Copy(arrbytReadData, 29, arrbytData, 0, 10);

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion

                    arrbytReadData = new byte[2];
                    arrbytReadData[0] = Convert.ToByte(IRCodes[i].LoopID - 1);
                    arrbytReadData[1] = 1;   //读名字的第二部分

                    if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD90C, SubnetID, DeviceID
                        , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                        , DeviceIP, this, true, arrbytReadData[0], arrbytReadData[1], false))
                    {
                        Array.Copy(arrbytReadData, 29, arrbytData, 10, 10);
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;

                    // The name is decoded from all 20 bytes, and isSaveName is cleared because the
                    // value now matches the device.
                    IRCodes[i].Name = CommonFunction.Byte2String(arrbytData);

                    IRCodes[i].isSaveName = false;

                    arrbytReadData = new byte[1];
                    arrbytReadData[0] = Convert.ToByte(IRCodes[i].LoopID - 1);

                    int intLength = 0;
                    #region 读取指令长度
                    if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD908, SubnetID, DeviceID
                        , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                        , DeviceIP, this, false))
                    {
                        // The length is big-endian in reply bytes 26 and 27.
                        intLength = arrbytReadData[26] * 256 + arrbytReadData[27];
                        CommonFunction.TimeBetwnNext(10, this);

                    }
                    else
                        return false;
                    #endregion
                    // Turns the length into a frame count: subtract 12, divide by 14 rounding up,
                    // add one. Example: 40 gives 28, 28 / 14 = 2, plus 1 = 3 frames; 41 gives 29,
                    // rounded up to 3, plus 1 = 4; 0 gives -12, which truncates to 0, then 1, then
                    // 2. Counts of 255 or more become 0, so no frames are read and Codes becomes
                    // empty.
                    intLength = intLength - 12;
                    int intAllPage=0;
                    if (intLength % 14 == 0)
                        intAllPage = intLength / 14;
                    else
                        intAllPage = intLength / 14 + 1;
                    intAllPage += 1;
                    if (intAllPage >= 255)
                        intAllPage = 0;
                    string strCode="";
                    for (int j = 0; j < intAllPage; j++)
                    {
                        // Frame requests carry an empty payload; the frames are appended in the
                        // order the replies arrive.
                        arrbytReadData = new byte[0];
                        #region 读代码
                        if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD90A, SubnetID, DeviceID
                            , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                            , DeviceIP, this, false))
                        {
                            // Each frame becomes 16 hex tokens: the literal 84, then reply bytes
                            // 26 to 40, padded with 00 where the reply is shorter; frames are
                            // joined by semicolons with none after the last. UpLoadCodesToDevice
                            // splits this same format on ';' and ' ' and reads 16 tokens per
                            // frame.
                            string strIntIRCodeItem = "84 ";
                            for (int k = 0; k < 15; k++)
                            {
                                if (26 + k < arrbytReadData.Length)
                                {
                                    strIntIRCodeItem += arrbytReadData[26 + k].ToString("X2") + " ";
                                }
                                else
                                {
                                    strIntIRCodeItem += "00 ";
                                }
                            }
                            strIntIRCodeItem = strIntIRCodeItem.Trim();
                            if (j < intAllPage-1)
                                strIntIRCodeItem += ";";

                            strCode += strIntIRCodeItem;
                            CommonFunction.TimeBetwnNext(10, this);

                        }
                        else
                            return false;
                        #endregion

                    }
                    // Codes is replaced even when no frames were read, and isSaveCodes is cleared
                    // since the entry now matches the device.
                    IRCodes[i].Codes = strCode;
                    IRCodes[i].isSaveCodes = false;
                }

                // Progress runs from 20 toward 70 over all entries, enabled or not; with 249
                // entries, index 100 reports 20 + 5000 / 249 = 40.
                OnProcess(20 + i * 50 / IRCodes.Count);
            }
            OnProcess(70);
            arrbytReadData = null;
            return true;
        }
        #endregion

        /// <summary>
        /// 读取 一路红外发射器的默认配置
        /// </summary>
        public void ReadOneChannelIRSenderDefaulConfig()
        {
            // Full read with AllInfo; the boolean result is discarded, so callers cannot see a
            // failure from this method.
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        #region 读 无线红外发射器的信息 2017/12/27 更改
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The common device read runs first; base.ReadDeviceConfig is called only at the end,
            // after the sender-specific parts.
            if (!ReadDeviceBasciCommonConfig(PageIndex))
                return false;			
				
            OnProcess(1);

            byte[] arrbytReadData = null;
            #region 对 基本信息 进行取值 (将一路红外的 基本变量取出即可)
            // AllInfo and IRSenderLearnerCodes read remote enable, used space and the learned
            // codes; AllInfo and IRSenderCurrent read the power and load settings further down.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IRSenderLearnerCodes)
            {
                #region 读取 第三方设备的 控制使能字节                 
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType306.Contains(DeviceType))
                {
                    arrbytReadData = new byte[1];
                    // The request byte 255 matches the 255 sent as byte 0 by the 0xE01C write;
                    // reply byte 26 holds the enable value.
                    arrbytReadData[0] = 255;
                    if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xE017, SubnetID, DeviceID
                        , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                        , DeviceIP, this, false))
                    {
                        RemoteEnable = arrbytReadData[0 + 26];

                        CommonFunction.TimeBetwnNext(10, this);

                    }
                    else
                        return false;
                }
                #endregion                

                OnProcess(2);
                arrbytReadData = null;
                #region 2017/12/15 获取可用容量
                // Unlike most exchanges, this passes false instead of the wireless-type check, as
                // do the delete and load-detection exchanges.
                if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD978, SubnetID, DeviceID
                        , false, true, true, false, DeviceIP, this, false))
                {
                    // Divides the 16-bit value in bytes 27 and 28 by the one in bytes 25 and 26.
                    // Example: 0x01 0x00 over 0x04 0x00 gives 256 / 1024 = 0.25. Because this is
                    // double division, a zero divisor yields infinity or NaN instead of throwing.
                    CurrentUseSpace = Convert.ToDouble((double)(arrbytReadData[27] * 256 + arrbytReadData[28]) / (double)(arrbytReadData[25] * 256 + arrbytReadData[26]));
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
                #endregion
                #region 读取 第三方设备的 红外指令相关代码参数
                // Any failed code exchange fails the whole read; ReadCodesValid leaves progress at
                // 70.
                if (!ReadCodesValid())
                    return false;
                #endregion                
            }
            #endregion

            #region 对 可编程部分的内容 进行取值
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IRSenderCurrent)
            {                               
                #region 读取 开关机设定
                // ReadPowerONOFF returns true without any exchange for types outside the 302 list,
                // so only real failures stop the read here.
                if (!ReadPowerONOFF())
                    return false;
                #endregion
                #region 读取 电流检测       
                if (!ReadDectionLoadInfo())
                    return false;
                #endregion
                // This method reports 80 only on this branch; a codes-only read goes from 70 to
                // 100.
                OnProcess(80);
            }
            #endregion
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
            OnProcess(100);
            arrbytReadData = null;
            return true;
        }
        #endregion

        #region ReadPowerONOFF()  读取开关机设定  重构20171013
        public bool ReadPowerONOFF()
        {
            // Only types in the 302 list are queried; for others the method still returns true and
            // leaves mbytOne and mbytTwo unchanged.
            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType302.Contains(DeviceType))
            {
                byte[] arrbytReadData = null;
                #region 读取 开机设定
                if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD962, SubnetID, DeviceID
                    , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                    , DeviceIP, this, false))
                {
                    // Reply byte 25 is the power-on value and byte 26 the power-off value; reading
                    // them clears isSavePowerkey.
                    mbytOne = arrbytReadData[25];
                    mbytTwo = arrbytReadData[26];
                    isSavePowerkey = false;
                    CommonFunction.TimeBetwnNext(20, this);

                }
                else
                    return false;
                #endregion
            }

            return true;
        }
        #endregion

        #region 保存 红外模块的发射器的信息
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The base save runs first; then remote enable, codes, power settings and load
            // detection follow in that order, and each step except the remote-enable write stops
            // the save on failure.
            if (!base.SaveDeviceConfig(PageIndex))
                return false;
            OnProcess(1);

            byte[] arrbytData = null;

            #region 保存 遥控器是否可用
            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType306.Contains(DeviceType))
            {
                // Written on a full save, when flagged, or whenever RemoteEnable is not 1; a
                // failed send leaves isSaveRemoteEnable set but does not stop the save.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveRemoteEnable || RemoteEnable != 1)
                {
                    arrbytData = new byte[2];
                    arrbytData[0] = 255;
                    arrbytData[1] = RemoteEnable;
                    if (HDLUDP.AddBufToSndList(ref arrbytData, 0xE01C, SubnetID, DeviceID
                        , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                        , DeviceIP, this, false))
                    {
                        isSaveRemoteEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                }
            }
            #endregion

            OnProcess(2);

            #region 保存 一路红外发射器模块的 指令代码信息
            if (!UpLoadCodesToDevice(PageIndex))
                return false;
            #endregion

            #region 保存 一路红外发射器模块直控部分基本信息
            if (!SendBytesToDevice(PageIndex))
                return false;
            #endregion

            #region 保存 红外模块的发射器的 Current字段内容
            if (!SaveDectionLoadInfo(PageIndex))
                return false;
            #endregion

            OnProcess(100);
            return true;
        }
        #endregion

        /// <summary>
        /// 将 红外指令 代码 上传到 设备
        /// </summary>
        /// <returns></returns>
        #region 上传指令名称和指令  UpLoadCodesToDevice  重构20171013
        public bool UpLoadCodesToDevice(DeviceReadPageDefine PageIndex)
        {
            // Walks every entry: a pending delete is sent and takes priority over any name or code
            // change; otherwise only enabled entries upload their name on AllInfo or isSaveName,
            // and their codes on AllInfo or isSaveCodes.
            if (IRCodes == null) return false;

            byte[] arrbytData = null;
            foreach (IRCode item in IRCodes)
            {
                if (item.isDeleteCodes == true)    //删除指令
                {
                    arrbytData = new byte[1];
                    // Sends the zero-based slot; on success the entry becomes disabled and its
                    // delete flag is cleared, while its Name and Codes stay in memory.
                    arrbytData[0] = Convert.ToByte(item.LoopID - 1);
                    if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD904, SubnetID, DeviceID
                        , false, true, true, false, DeviceIP, this, false))
                    {
                        item.FunctionEnable = 0;
                        item.isDeleteCodes = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
                else if (item.FunctionEnable == 1)   //按键 未选 未选中的代表无指令
                {

                    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveName)
                    {
                        #region 上传指令名称
                        string name = item.Name;
                        // The two name halves below take indexes 0 to 9 and 10 to 19 of this
                        // array.
                        byte[] arrName = CommonFunction.StringToByte(name);
                        if (arrName.Length > 20)
                        {
                            System.Array.Copy(arrName, 0, arrName, 0, 20);
                        }
                        else
                        {
                            System.Array.Copy(arrName, 0, arrName, 0, arrName.Length);
                        }

                        #region 上传 指令名称的 第一部分
                        // Each name half is 12 bytes: slot, half index (0 or 1), then 10 name
                        // bytes, matching the layout read back with 0xD90C.
                        arrbytData = new byte[12];
                        arrbytData[0] = byte.Parse((item.LoopID - 1).ToString());
                        arrbytData[1] = 0;
                        for (int i = 0; i <= 9; i++)
                            arrbytData[2 + i] = arrName[i];
                        if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD90E, SubnetID, DeviceID
                            , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                            , DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                        #endregion

                        #region 上传 指令名称的 第二部分
                        arrbytData = new byte[12];
                        arrbytData[0] = byte.Parse((item.LoopID - 1).ToString());
                        arrbytData[1] = 1;
                        for (int i = 0; i <= 9; i++)
                            arrbytData[2 + i] = arrName[10 + i];
                        if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD90E, SubnetID, DeviceID
                            , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                            , DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                        #endregion


                        // Cleared only after both halves are accepted; a failure returns false
                        // with the flag still set.
                        item.isSaveName = false;
                        #endregion
                    }

                    
                    if (PageIndex == DeviceReadPageDefine.AllInfo||item.isSaveCodes)
                    {
                        #region 上传指令
                        // Codes is the semicolon-joined frame string built by ReadCodesValid; one
                        // 0xD906 write is sent per frame.
                        string[] strArryCodes = item.Codes.Split(';');

                        #region 上传指令长度
                        arrbytData = new byte[3];
                        arrbytData[0] = byte.Parse((item.LoopID - 1).ToString());

                        /*检验格式 "84 80 20 00 82 0A 59 D3 00 10 00 13 09 26 9E D3"*/
                        int intLength = Convert.ToInt32(strArryCodes[0].Split(' ')[2] + strArryCodes[0].Split(' ')[3], 16);

                        // The length comes from tokens 2 and 3 of the first frame read as one hex
                        // number. Example: "84 80 20 00 ..." gives "2000", which is 8192, sent as
                        // 32 and 0.
                        arrbytData[1] = byte.Parse((intLength / 256).ToString());
                        arrbytData[2] = byte.Parse((intLength % 256).ToString());
                        // The length goes first; frames are sent only after it is accepted.
                        if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD900, SubnetID, DeviceID
                            , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                            , DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            #region 逐个上传指令：
                            for (int j = 0; j < strArryCodes.Length; j++)
                            {
                                // Each frame needs at least 16 space-separated hex tokens; all 16
                                // are sent as bytes, the leading 84 included.
                                byte[] arrbytCode = new byte[16];
                                String[] strArryCodeAffix = strArryCodes[j].Split(' ');
                                for (int q = 0; q < 16; q++)
                                {
                                    arrbytCode[q] = Convert.ToByte(strArryCodeAffix[q].ToString(), 16);
                                }
                                if (HDLUDP.AddBufToSndList(ref arrbytCode, 0xD906, SubnetID, DeviceID
                                    , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                                    , DeviceIP, this, false))
                                {
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                    return false;
                            }
                            #endregion

                            // Cleared only after every frame is accepted; a failed frame returns
                            // false with isSaveCodes still set.
                            item.isSaveCodes = false;
                            #endregion
                        }
                        else
                            return false;
                        #endregion
                    }
                }
            }
            arrbytData = null;
            return true;
        }
        #endregion

        /// <summary>
        /// 将 开关机设定 保存到 设备
        /// </summary>
        #region SendBytesToDevice()  保存开关机设定  重构20171013
        /// <summary>
        /// 发送开关机设定到设备
        /// </summary>
        public bool SendBytesToDevice(DeviceReadPageDefine PageIndex)
        {
            byte[] arrbytData = null;

            #region 保存 一路红外发射器的 开关机设定  (20171013 新协议的电源开关显示问题)
            // Sends two 0xD960 writes, selector 0 with mbytOne and then selector 1 with mbytTwo;
            // isSavePowerkey is cleared only after both succeed.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSavePowerkey)
            {
                #region 开机操作
                arrbytData = new byte[2];
                arrbytData[0] = 0;  //强制上电
                arrbytData[1] = mbytOne;
                if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD960, SubnetID, DeviceID
                    , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                    , DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);

                }
                else
                    return false;
                #endregion

                #region 关机操作
                arrbytData = new byte[2];
                arrbytData[0] = 1; //强制断电
                if (mbytTwo != 0)
                {
                    arrbytData[1] = mbytTwo;
                }
                else
                {
                    arrbytData[1] = 0;
                }
                if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD960, SubnetID, DeviceID
                    , false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType)
                    , DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSavePowerkey = false;
                }
                else
                    return false;
                #endregion
            }
            #endregion
            return true;
        }
        #endregion

        /// <summary>
        /// 读取 无线红外发射器上 电流检测得到的信息 新加20171018 读中调用
        /// </summary>
        /// <returns></returns>
        #region ReadDectionLoadInfo()  读取电流检测  重构20171013
        public bool ReadDectionLoadInfo()
        {
            byte[] arrbytReadData  = new byte[0];
            #region 读取电流检测

            // Reply byte 25 is the wait time and byte 26 the current setting, the same two values
            // SaveDectionLoadInfo writes with 0xD972.
            if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD970, SubnetID, DeviceID
                , false, true, true, false, DeviceIP, this, false))
            {
                DectionLoadWaitTime = arrbytReadData[25];
                DectionLoadCurrent = arrbytReadData[26];
                isSaveDectionLoadInfo = false;

            }
            else
                return false;
            CommonFunction.TimeBetwnNext(10, this);
            #endregion

            #region 读取数组0的电流检测状态
            // This request reuses arrbytReadData, which now holds the previous reply; a failed
            // status read is ignored and the method still returns true.
            if (HDLUDP.AddBufToSndList(ref arrbytReadData, 0xD964, SubnetID, DeviceID
                , false, true, true, false, DeviceIP, this, false))
            {
                // Only 1 or 0 update LoadStatus; any other value keeps the previous status.
                if (arrbytReadData[25] == 1)
                    LoadStatus = 1;
                else if (arrbytReadData[25] == 0)
                    LoadStatus = 0;
                CommonFunction.TimeBetwnNext(10, this);

            }
            #endregion
            return true;
        }
        #endregion

        #region 保存 红外模块的发射器的检测 LoadInfo 字段信息
        /// <summary>
        /// 保存 一路红外 电流检测
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        #region SaveDectionLoadInfo()  保存电流检测  重构20171017
        public bool SaveDectionLoadInfo(DeviceReadPageDefine PageIndex)
        {
            // Runs on full saves or when flagged; writes wait time then current as two bytes and
            // clears the flag only after the device accepts them.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDectionLoadInfo)
            {
                byte[] arrbytData = new byte[2];
                #region 保存电流检测
                arrbytData[0] = Convert.ToByte(DectionLoadWaitTime);
                arrbytData[1] = Convert.ToByte(DectionLoadCurrent);
                if (HDLUDP.AddBufToSndList(ref arrbytData, 0xD972, SubnetID, DeviceID
                    , false, true, true, false, DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);

                }
                else
                    return false;
                #endregion
                isSaveDectionLoadInfo = false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}

/*
 * Holds the configuration of a multi-channel infrared sender and moves it between the device and
 * memory through request/reply exchanges made with AddBufToSndList, each reply being read from
 * fixed byte offsets in the returned buffer. ReadDeviceConfig walks the pages in a set order:
 * common settings, channel names, IR code library, broadcast temperature, learned codes, universal
 * functions, sequences, current detection, then the base class. It fills observable collections
 * and reuses library, learned-code, function and sequence entries that match by LoopID.
 * SaveDeviceConfig sends every item on AllInfo, or otherwise only items marked by their isSave
 * flags. Device type membership picks slot counts, offsets and which steps run, and a block that
 * returns false ends the operation at once, keeping whatever was already filled or sent. Handlers
 * on the collections of objects subscribe to each added item, so item edits surface as
 * NotifyPropertyChanged calls with a prefixed property name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace DeviceCommon
{
    /// <summary>
    /// Each public collection is filled by one read step and written back by the matching save
    /// step; the isSave flags on items and on this class decide which parts a non-AllInfo save
    /// sends.
    /// </summary>
    [Serializable]
    public class FourChannelIRSender : IRSenderBasic
    {

        /// <summary>
        /// Json.NET serializes this private field because of JsonProperty; the value is set only by
        /// the initializer and is read through FourChannelIRSenderJsonMark.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute]
        private string _FourChannelIRSenderJsonMark = "FourChannelIRSender";

        /// <summary>
        /// One FunctionBasic per channel, LoopID 1 to 4, filled only for device types in the
        /// four-channel list; the read and save steps use only Name, LoopID and isSaveName.
        /// </summary>
        public ObservableCollection<FunctionBasic> ChannelRemark = new ObservableCollection<FunctionBasic>();
        /// <summary>
        /// Library code entries keyed by LoopID from 1 to MaxIRDevice. ReadIRCodesList updates an
        /// existing entry with the same LoopID instead of adding a second one, so objects held
        /// elsewhere stay current.
        /// </summary>
        public ObservableCollection<IRCode> NewIRCodes = new ObservableCollection<IRCode>();
        /// <summary>
        /// Universal function entries come in pairs per LoopID, told apart by FourChannelIRUVStatus
        /// 1 and 0; ReadUVInfo looks up both values and creates only the one that is missing.
        /// </summary>
        public ObservableCollection<UniversalFunction> myUVList = new ObservableCollection<UniversalFunction>();
        /// <summary>
        /// Sequences with LoopID 1 to 8; each holds its steps in mySequceConfig, and each step
        /// keeps its raw data bytes in FourChannelIRUVConfig.
        /// </summary>
        public ObservableCollection<UniversalSequence> myUniversalSequence = new ObservableCollection<UniversalSequence>();

        //四路温湿度 7A 16 检测
        public ObservableCollection<byte> DetectionInfo = new ObservableCollection<byte>();
        /// <summary>
        /// DetectionInfo receives the five reply bytes of the current detection read, and
        /// DetectionTarget holds the single SensorInfo from the target read; the save step uses
        /// only DetectionTarget[0] and the first four DetectionInfo bytes.
        /// </summary>
        public ObservableCollection<PanelAC.SensorInfo> DetectionTarget = new ObservableCollection<PanelAC.SensorInfo>();

        public ObservableCollection<IRAC> myIRACList = new ObservableCollection<IRAC>();
        
        //广播温度
        public PanelAC.SensorInfo BroadcastTempTarget = new PanelAC.SensorInfo();

        /// <summary>
        /// Dirty flag for DetectionInfo, kept in the JSON form. A non-AllInfo save sends the
        /// detection bytes only while it is true, and SaveDetectionInfo resets it after the device
        /// accepts them.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute]
        private bool _isSaveDetectionInfo = false;
        /// <summary>
        /// Dirty flag for DetectionTarget; SaveDeviceConfig sends the target packet when it is true
        /// or on AllInfo, and clears it after the write is accepted.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute]
        private bool _isSaveDetectionTarget = false;


        /// <summary>
        /// Subscriptions are made once here, on collections that start empty, so every item that a
        /// read or the caller adds later passes through the matching _CollectionChanged handler and
        /// gets its own item subscription.
        /// </summary>
        public FourChannelIRSender()
            : base()
        {
            // Each collection handler attaches the item handler only for the Add action; Clear and
            // the other actions still reach the handler but add no subscriptions.
            ChannelRemark.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ChannelRemark_CollectionChanged);
            NewIRCodes.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(NewIRCodes_CollectionChanged);
            myUVList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(MyUVList_CollectionChanged);
            myUniversalSequence.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(MyUniversalSequence_CollectionChanged);
            DetectionInfo.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(DetectionInfo_CollectionChanged);
            DetectionTarget.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(DetectionTarget_CollectionChanged);

            // BroadcastTempTarget is subscribed once here. ReadBroadcastTemperature changes its
            // members in place, so the subscription stays valid; assigning a new object to the
            // field would leave that object without it.
            BroadcastTempTarget.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BroadcastTempTarget_PropertyChanged);  
        }

        /// <summary>
        /// Relays any change of the broadcast target under the single name BroadcastTempTarget,
        /// with the SensorInfo as sender, whatever the inner property was.
        /// </summary>
        void BroadcastTempTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(sender, "BroadcastTempTarget");
        }

       

        /// <summary>
        /// New SensorInfo items get a property handler. Every collection change, including the
        /// Clear done by ReadDeviceConfig, also raises a change with this object as sender and an
        /// empty property name.
        /// </summary>
        void DetectionTarget_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if (obj is PanelAC.SensorInfo)
                    {
                        (obj as PanelAC.SensorInfo).PropertyChanged += new PropertyChangedEventHandler(DetectionTarget_PropertyChanged);
                    }
                }
            }
            this.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Prefixes the inner name, so a change named X on a target arrives as DetectionTarget_X
        /// with the SensorInfo as sender.
        /// </summary>
        void DetectionTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(sender, "DetectionTarget" + "_" + e.PropertyName);
        }


        /// <summary>
        /// Only Replace raises a notification, for example assigning DetectionInfo[2]; the Clear
        /// and Add calls made by ReadDeviceConfig pass without one.
        /// </summary>
        void DetectionInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(DetectionInfo, "DetectionInfo");
            }
        }

        /// <summary>
        /// A sequence is a UniversalFunction with an ordered list of steps; its header fields
        /// (Name, FunctionEnable, LoopID) come from step 0 of the device read, and the steps come
        /// from step 1 upward.
        /// </summary>
        [Serializable]
        public class UniversalSequence : UniversalFunction
        {
            /// <summary>
            /// Marker string that Json.NET writes for this type because of the attribute; only the
            /// getter exposes it.
            /// </summary>
            [Newtonsoft.Json.JsonPropertyAttribute]
            private string _UniversalSequenceJsonMask = "UniversalSequence";

            /// <summary>
            /// Steps in read order with LoopID 1 to SequenceStepCount; ReadDeviceConfig clears and
            /// refills the list on every sequence read.
            /// </summary>
            public ObservableCollection<UniversalFunction> mySequceConfig = new ObservableCollection<UniversalFunction>();

            /// <summary>
            /// Both constructors call SetEvent, so the step list is wired whichever one is used;
            /// field initializers run before the body, so mySequceConfig already exists here.
            /// </summary>
            public UniversalSequence()
                : base()
            {
                SetEvent();
            }

            /// <summary>
            /// Used by ReadDeviceConfig to create sequences tied to the device and project GUIDs.
            /// </summary>
            public UniversalSequence(Guid guid, Guid project)
                : base(guid, project)
            {
                SetEvent();
            }

            public string UniversalSequenceJsonMask
            {
                get
                {
                    return _UniversalSequenceJsonMask;
                }
            }

            /// <summary>
            /// Attaches the step list handler; it is called only from the constructors, so it runs
            /// once per instance.
            /// </summary>
            private void SetEvent()
            {
                this.mySequceConfig.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(MySequceConfig_CollectionChanged);
            }

            /// <summary>
            /// Hooks each added step; unlike the outer collection handlers it raises nothing for
            /// the add or clear itself.
            /// </summary>
            void MySequceConfig_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    foreach (object obj in e.NewItems)
                    {
                        if (obj is UniversalFunction)
                        {
                            (obj as UniversalFunction).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(UniversalSequence_PropertyChanged);
                        }
                    }
                }
            }

            /// <summary>
            /// Forwards a step change as mySequceConfig_ plus the inner name, with the step as
            /// sender; the overload used takes no value, so propervalue is dropped here.
            /// </summary>
            void UniversalSequence_PropertyChanged(object obj, object propervalue, string propertyname)
            {
                this.NotifyPropertyChanged(obj, "mySequceConfig" + "_" + propertyname);
            }
        }

        /// <summary>
        /// Hooks each added sequence and then raises an empty-named change for the collection
        /// change, so adding eight sequences during a first read raises eight such changes.
        /// </summary>
        void MyUniversalSequence_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if (obj is UniversalSequence)
                    {
                        (obj as UniversalSequence).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(MyUniversalSequence_PropertyChanged);
                    }
                }
            }
            this.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Passes the inner value on and prefixes the name, so a change X on a sequence arrives as
        /// MyUniversalSequence_X.
        /// </summary>
        void MyUniversalSequence_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            this.NotifyPropertyChanged(obj, propervalue, "MyUniversalSequence" + "_" + propertyname);
        }


        /// <summary>
        /// Hooks every added UniversalFunction; ReadUVInfo can add two entries per LoopID on a
        /// first read, and each Add triggers this handler once.
        /// </summary>
        void MyUVList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if (obj is UniversalFunction)
                    {
                        (obj as UniversalFunction).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(myUVList_PropertyChanged);
                    }
                }
            }
            this.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Relays an item change as myUVList_ plus the inner name, keeping sender and value.
        /// </summary>
        void myUVList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            this.NotifyPropertyChanged(obj, propervalue, "myUVList" + "_" + propertyname);
        }

        /// <summary>
        /// Hooks each added IRCode. ReadIRCodesList adds only entries it has not found by LoopID,
        /// so re-reading does not subscribe the same entry twice.
        /// </summary>
        void NewIRCodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if (obj is IRCode)
                    {
                        (obj as IRCode).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(NewIRCodes_PropertyChanged);
                    }
                }
            }
            this.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Relays a library entry change as NewIRCodes_ plus the inner name, keeping sender and
        /// value.
        /// </summary>
        void NewIRCodes_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            this.NotifyPropertyChanged(obj, propervalue, "NewIRCodes" + "_" + propertyname);
        }

        /// <summary>
        /// Hooks each added channel name. ReadDeviceConfig clears this list and adds four new
        /// FunctionBasic objects on each channel-name read, so earlier objects are no longer in the
        /// list afterwards.
        /// </summary>
        void ChannelRemark_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if (obj is FunctionBasic)
                    {
                        (obj as FunctionBasic).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(ChannelRemark_PropertyChanged);
                    }
                }
            }
            this.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Relays a channel name change as ChannelRemark_ plus the inner name.
        /// </summary>
        void ChannelRemark_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            this.NotifyPropertyChanged(obj, propervalue, "ChannelRemark" + "_" + propertyname);
        }

        /// <summary>
        /// Read-only access to the JSON marker field.
        /// </summary>
        public string FourChannelIRSenderJsonMark
        {
            get
            {
                return _FourChannelIRSenderJsonMark;
            }
        }

        /// <summary>
        /// 红外设备最大可用数量
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte MaxIRDevice
        {
            // Library slot count: 10 for the 6100 and generation-two hotel host lists, 28
            // otherwise. ReadIRCodesList loops LoopID over 1 to this value, and the learned-code
            // packets use this value plus one as their first byte, giving 11 or 29, the same group
            // byte ReadIRLearnerCodes picks for the same device types.
            get
            {
                byte bytMax = 28;
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                    bytMax = 10;
                else if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                    bytMax = 10;
                return bytMax;
            }
        }

        /// <summary>
        /// 可用空调数量
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int MaxACCount
        {
            // Slot split for SaveIRCodesList: int.MaxValue by default, so every LoopID counts as
            // the first kind, or 2 for the generation-two hotel host list. With 2, LoopID 3 is
            // sent as slot 1 with flag byte 0, while LoopID 1 and 2 keep their number with flag 1.
            get
            {
                int intMax = int.MaxValue;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                    intMax = 2;
                return intMax;
            }
        }

        /// <summary>
        /// 序列序号总数
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte SequenceStepCount
        {
            // Number of steps read per sequence: 16 by default, 20 for the four-channel list;
            // ReadDeviceConfig requests steps 1 to this value.
            get
            {
                byte bytCount = 16;
                if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType))//新红外模块
                    bytCount = 20;
                return bytCount;
            }
        }

        /// <summary>
        /// 请求学习的编码个数
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte MaxIRLearnCount
        {
            // Number of learned-code slots requested: 100 by default, 180 for the 1302 list, 170
            // for the 1303 list. The status bitmap has one bit per slot, so ReadIRLearnerCodes
            // reads 13, 23 or 22 bytes; 100 / 8 is 12 remainder 4, which rounds up to 13.
            get
            {
                byte bytMax = 100;
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1302.Contains(this.DeviceType))
                    bytMax = 180;
                else if (HDLIRSenderDeviceType.RENVETONewIRModuleDeviceType1303.Contains(this.DeviceType))
                    bytMax = 170;
                return bytMax;
            }
        }

        /// <summary>
        /// 是否保存检测信息状态
        /// </summary>
        public bool isSaveDetectionInfo
        {
            get
            {
                return _isSaveDetectionInfo;
            }
            // Setting the flag raises a change with the bool as sender and an empty name;
            // SaveDetectionInfo resets it through this setter, so a successful save also notifies.
            set
            {
                _isSaveDetectionInfo = value;
                this.NotifyPropertyChanged(_isSaveDetectionInfo, "");
            }
        }

        /// <summary>
        /// 是否保存检测设备状态
        /// </summary>
        public bool isSaveDetectionTarget
        {
            get
            {
                return _isSaveDetectionTarget;
            }
            // Same pattern as isSaveDetectionInfo; SaveDeviceConfig clears it through this setter
            // after the target packet is accepted.
            set
            {
                _isSaveDetectionTarget = value;
                this.NotifyPropertyChanged(_isSaveDetectionTarget, "");
            }
        }

        /// <summary>
        /// Reads every page and returns nothing, so callers that need the outcome call
        /// ReadDeviceConfig with AllInfo directly.
        /// </summary>
        public void ReadFourChannelIRSenderDefaulConfig()
        {
            ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Each block runs when PageIndex is AllInfo or names that block, in the order common
        /// settings, channel names with library codes and broadcast temperature, learned codes,
        /// universal functions, sequences, current detection, then base.ReadDeviceConfig. A block
        /// that returns false stops the read at once, so later blocks are not read and the current
        /// one may be half filled. On an AllInfo read the OnProcess values climb from 1, through 3
        /// to 30, 30 to 40, 40 to 50, 51 to 58, 61 and 62, up to 100.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // The common settings are read first; if that fails nothing specific to this sender is
            // requested.
            if (!ReadDeviceBasciCommonConfig(PageIndex))
                return false;
            OnProcess(1);
            byte[] bytContent = null;
            if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || PageIndex == DeviceBasic.DeviceReadPageDefine.IRSenderLibraryCodes)
            {
                if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType))
                {
                    // Cleared before refilling so a second read does not append four more names;
                    // the Clear also raises the empty-named change through
                    // ChannelRemark_CollectionChanged.
                    this.ChannelRemark.Clear();
                    for (byte i = 1; i <= 4; i++)
                    {
                        // Request [1, channel] for channels 1 to 4 on command 58628; the save path
                        // uses the same command with 2 in the first byte. The name sits in reply
                        // bytes 27 to 46 and is decoded by Byte2String.
                        bytContent = new byte[2];
                        bytContent[0] = 1;
                        bytContent[1] = i;
                        if (HDLUDP.AddBufToSndList(ref bytContent, 58628, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            FunctionBasic ChannelName = new FunctionBasic(DeviceGuid, ProjectGuid);
                            ChannelName.LoopID = i;
                            byte[] temp = new byte[20];
                            for (int j = 0; j < 20; j++)
                            {
                                temp[j] = bytContent[27 + j];
                            }
                            ChannelName.Name = CommonFunction.Byte2String(temp);
                            // Reset after Name is assigned so the freshly read name counts as
                            // unchanged; a later non-AllInfo save sends only names whose flag is
                            // set again.
                            ChannelName.isSaveName = false;
                            ChannelRemark.Add(ChannelName);
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                    }
                }
                //button Name
                OnProcess(2);
                //IRCodes
                if (!ReadIRCodesList(2))
                    return false;

                //广播温度感应器
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                {
                    // Only the 6100 list has a broadcast temperature target, and a failed read of
                    // it fails the whole read.
                    if (!ReadBroadcastTemperature())
                        return false;
                }
            }
            if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || PageIndex == DeviceBasic.DeviceReadPageDefine.IRSenderLearnerCodes)
            {

                // The argument 30 is the OnProcess base, so this block reports values from 30 to
                // 40.
                if (!ReadIRLearnerCodes(30))
                    return false;
            }
            if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || PageIndex == DeviceBasic.DeviceReadPageDefine.IRSenderUV)
            {
                if (!ReadUVInfo())
                    return false;
            }

            if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || PageIndex == DeviceBasic.DeviceReadPageDefine.IRSenderSequence)
            {
                // Device types in the 729 list have no sequences; SaveDeviceConfig skips sequences
                // for the same list.
                if (!HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType729.Contains(this.DeviceType))
                {
                    // Always eight sequences, LoopID 1 to 8, whatever the device type.
                    for (byte LoopID = 1; LoopID <= 8; LoopID++)
                    {
                        UniversalSequence temp = null;
                        // An existing sequence with this LoopID is reused so subscriptions and
                        // references stay on the same object; a new one is created and added only
                        // when none matches, which hooks it through
                        // MyUniversalSequence_CollectionChanged.
                        if (myUniversalSequence.Where(p => p.LoopID == LoopID).Count() > 0)
                        {
                            temp = myUniversalSequence.Where(p => p.LoopID == LoopID).FirstOrDefault();
                        }
                        else
                        {

                            temp = new UniversalSequence(DeviceGuid, ProjectGuid);
                            temp.LoopID = LoopID;
                            myUniversalSequence.Add(temp);
                        }
                        //读取序列基本信息
                        bytContent = new byte[2];
                        // Step 0 asks for the sequence header; the reply carries the name in bytes
                        // 27 to 46 and the enable byte at 47.
                        bytContent[0] = LoopID;
                        bytContent[1] = 0;
                        if (HDLUDP.AddBufToSndList(ref bytContent, 56192, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                        {
                            //设置序列名称
                            byte[] arrTemp = new byte[20];
                            Array.Copy(bytContent, 27, arrTemp, 0, 20);
                            temp.Name = CommonFunction.Byte2String(arrTemp);
                            //启用状态
                            temp.FunctionEnable = bytContent[47];
                            temp.isSaveName = false;

                            CommonFunction.TimeBetwnNext(10, this);
                            //序列序号
                            temp.mySequceConfig.Clear();
                            // Steps 1 to SequenceStepCount are requested one by one as [LoopID,
                            // Step]; the step list was cleared first, so after a full pass it
                            // holds SequenceStepCount steps in order.
                            for (byte Step = 1; Step <= SequenceStepCount; Step++)
                            {
                                bytContent = new byte[2];
                                bytContent[0] = LoopID;
                                bytContent[1] = Step;
                                if (HDLUDP.AddBufToSndList(ref bytContent, 56192, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                                {
                                    UniversalFunction SequenceStep = new UniversalFunction(DeviceGuid, ProjectGuid);
                                    SequenceStep.LoopID = Step;
                                    // Each step stores the 12 reply bytes from offset 25
                                    // unchanged, and the save path sends them back as the packet
                                    // body as they are.
                                    SequenceStep.FourChannelIRUVConfig.Clear();
                                    //数据项
                                    for (byte j = 0; j < 12; j++)
                                        SequenceStep.FourChannelIRUVConfig.Add(bytContent[25 + j]);

                                    SequenceStep.isSaveFourChannelIRUVConfig = false;
                                    CommonFunction.TimeBetwnNext(10, this);
                                    // Added only after its bytes are filled; the Add hooks the
                                    // step through the sequence's own handler.
                                    temp.mySequceConfig.Add(SequenceStep);
                                }
                                else
                                    return false;
                            }
                        }
                        else
                        {
                            // A failed header request ends the read here, after a new sequence may
                            // already have been added with default fields.
                            return false;
                        }

                        // Reports 51 to 58 for sequences 1 to 8.
                        OnProcess(50 + LoopID);
                    }
                }
            }

            if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || PageIndex == DeviceBasic.DeviceReadPageDefine.IRSenderCurrent)
            {
                //电流检测
                if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType)) //新红外模块
                {
                    // Cleared and refilled with reply bytes 25 to 29 from a request with a null
                    // body; these Add calls raise no notification because
                    // DetectionInfo_CollectionChanged reacts only to Replace.
                    this.DetectionInfo.Clear();
                    bytContent = null;
                    if (HDLUDP.AddBufToSndList(ref bytContent, 55664, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        for (byte i = 0; i < 5; i++)
                            DetectionInfo.Add(bytContent[25 + i]);
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    OnProcess(61);

                    // The target request sends a single zero byte on command 56218; the reply
                    // gives enable at 26, channel at 27, and subnet and device IDs at 28 and 29.
                    // The save path uses the same command with a five-byte body starting with 1.
                    bytContent = new byte[1];
                    if (HDLUDP.AddBufToSndList(ref bytContent, 56218, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        this.DetectionTarget.Clear();
                        PanelAC.SensorInfo target = new PanelAC.SensorInfo(ProjectGuid);
                        target.Enable = bytContent[26];
                        target.ChannelID = bytContent[27];
                        target.SetSubnetIDAndDeviceIDManual(bytContent[28], bytContent[29]);
                        DetectionTarget.Add(target);
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    OnProcess(62);
                }
            }
            // The base class read runs last, after all sender-specific blocks, and its failure
            // also returns false.
            if (!base.ReadDeviceConfig(PageIndex))
                return false;

            OnProcess(100);
            bytContent = null;
            return true;
        }

        /// <summary>
        /// Unlike the read, every block runs whatever the page: PageIndex only decides between
        /// sending everything (AllInfo) and sending flagged items. The order is base save, channel
        /// names, library codes, broadcast temperature, learned codes, universal functions,
        /// sequences, detection. A rejected write returns false at once; flags already cleared by
        /// accepted writes stay cleared, and the others keep their value.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // The base save runs first; if it fails nothing sender-specific is written.
            if (!base.SaveDeviceConfig(PageIndex))
                return false;
            OnProcess(1);
            byte[] bytContent = null;

            if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType)) //新红外模块
            {
                // Channel names are written only for the four-channel list.
                for (int i = 0; i < ChannelRemark.Count; i++)
                {
                    if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || ChannelRemark[i].isSaveName)
                    {
                        // Packet [2, channel, 20 name bytes]: a longer name is cut to 20 bytes and
                        // a shorter one leaves the rest zero, because a new array starts zeroed; a
                        // 5-byte name fills bytes 2 to 6 and leaves 7 to 21 at 0.
                        bytContent = new byte[22];
                        bytContent[0] = 2;
                        bytContent[1] = (byte)ChannelRemark[i].LoopID;
                        byte[] arrTemp = CommonFunction.StringToByte(ChannelRemark[i].Name);
                        if (arrTemp.Length > 20)
                        {
                            Array.Copy(arrTemp, 0, bytContent, 2, 20);
                        }
                        else
                        {
                            Array.Copy(arrTemp, 0, bytContent, 2, arrTemp.Length);
                        }
                        if (HDLUDP.AddBufToSndList(ref bytContent, 58628, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                        {
                            ChannelRemark[i].isSaveName = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }
                }
            }
            
            // Library codes use OnProcess base 2, and SaveIRCodesList adds the list index for each
            // entry.
            OnProcess(2);
            //button Nameandcode
            //IRCodes
            if (!SaveIRCodesList(PageIndex, 2))
                return false;

            //广播温度感应器
            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
            {
                // Only the 6100 list has the broadcast target; it is sent on AllInfo or when the
                // target's own isSaveSensorInfo flag is set.
                if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || BroadcastTempTarget.isSaveSensorInfo)
                {
                    if (!SaveBroadcastTemperature())
                        return false;
                }
            }

            // Learned codes are handled for every page; SaveIRLearnerCodes itself returns true
            // without sending for types outside its list.
            if (!SaveIRLearnerCodes(PageIndex, 30))
                return false;

            // The 729 list has neither universal functions nor sequences to write.
            if (!HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType729.Contains(this.DeviceType))
            {
                for (int i = 0; i < myUVList.Count; i++)
                {
                    UniversalFunction UV = (UniversalFunction)myUVList[i];
                    // A universal function is written back as its stored config bytes, 11 per
                    // entry after ReadUVInfo, and its first two bytes are also passed to
                    // AddBufToSndList as the extra arguments.
                    if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || UV.isSaveFourChannelIRUVConfig)
                    {
                        //通用
                        bytContent = new byte[UV.FourChannelIRUVConfig.Count];
                        Array.Copy(UV.FourChannelIRUVConfig.ToArray(), 0, bytContent, 0, bytContent.Length);
                        if (HDLUDP.AddBufToSndList(ref bytContent, 56212, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                        {
                            UV.isSaveFourChannelIRUVConfig = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }
                }
            }
            //SequencesConfig
            if (!HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType729.Contains(this.DeviceType))
            {
                // Sequences are walked by position: LoopID here is an index from 0, while
                // temp.LoopID is the sequence number that goes into the packet.
                for (byte LoopID = 0; LoopID < myUniversalSequence.Count; LoopID++)
                {
                    UniversalSequence temp = myUniversalSequence[LoopID];
                    if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || temp.isSaveName) //保存序列基本信息
                    {
                        // Header packet of 23 bytes, [sequence number, 0, 20 name bytes, enable],
                        // matching the step 0 reply read in ReadDeviceConfig; the name is cut or
                        // zero-padded to 20 bytes as for channel names.
                        bytContent = new byte[23];
                        bytContent[0] = (byte)temp.LoopID;
                        bytContent[1] = 0;
                        byte[] arrTemp = CommonFunction.StringToByte(temp.Name);
                        if (arrTemp.Length > 20)
                            Array.Copy(arrTemp, 0, bytContent, 2, 20);
                        else
                            Array.Copy(arrTemp, 0, bytContent, 2, arrTemp.Length);
                        bytContent[22] = temp.FunctionEnable;
                        if (HDLUDP.AddBufToSndList(ref bytContent, 56194, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], false))
                        {
                            temp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(30, this);
                        }
                        else
                            return false;
                    }
                    // Steps are checked independently of the header, so a flagged step is sent
                    // even when the header is not.
                    for (int i = 0; i < temp.mySequceConfig.Count; i++)
                    {
                        UniversalFunction uvtemp = temp.mySequceConfig[i];
                        if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || uvtemp.isSaveFourChannelIRUVConfig) //保存序列
                        {
                            //通用
                            bytContent = new byte[uvtemp.FourChannelIRUVConfig.Count];
                            Array.Copy(uvtemp.FourChannelIRUVConfig.ToArray(), 0, bytContent, 0, bytContent.Length);
                            // The 6100 list passes false as the last argument and then calls
                            // TimeBetwnNext with 30; other types pass the second config byte and
                            // use 20. The body is the step's stored bytes in both cases.
                            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                            {
                                if (HDLUDP.AddBufToSndList(ref bytContent, 56194, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], false))
                                {
                                    uvtemp.isSaveFourChannelIRUVConfig = false;
                                    CommonFunction.TimeBetwnNext(30, this);
                                }
                                else
                                    return false;
                            }
                            else
                            {
                                if (HDLUDP.AddBufToSndList(ref bytContent, 56194, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                                {
                                    uvtemp.isSaveFourChannelIRUVConfig = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                    return false;
                            }
                        }
                    }
                    // Reports 50 upward, one value per sequence position.
                    OnProcess(50 + LoopID);
                }
            }

            if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType)) //新红外模块
            {
                // Detection bytes are sent on AllInfo or when isSaveDetectionInfo is set, and only
                // for the four-channel list.
                if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || isSaveDetectionInfo)
                {
                    if (!SaveDetectionInfo())
                        return false;
                }
                OnProcess(61);

                if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || isSaveDetectionTarget)
                {
                    // Body [1, enable, channel, subnet, device] taken from the first target; when
                    // DetectionTarget is empty the zeroed array goes out as [1, 0, 0, 0, 0].
                    bytContent = new byte[5];
                    bytContent[0] = 1;
                    if (DetectionTarget.Count > 0)
                    {
                        bytContent[1] = DetectionTarget[0].Enable;
                        bytContent[2] = DetectionTarget[0].ChannelID;
                        bytContent[3] =DetectionTarget[0].SubnetID;
                        bytContent[4] = DetectionTarget[0].DeviceID;
                    }

                    if (HDLUDP.AddBufToSndList(ref bytContent, 56218, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSaveDetectionTarget = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
                OnProcess(62);
            }

            // Reached only when every write was accepted, so isDeviceInfoChanged stays set after
            // any failure.
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// 读取红外编码  版本2
        /// </summary>
        /// <returns></returns>
        public bool ReadIRCodesList(byte bytProcess)
        {
            // Reads library slots 1 to MaxIRDevice, each with a header request and, for some
            // types, a code request. The header request is [slot, 0, flag], and the slot numbering
            // restarts after the first group: for the four-channel and 1300 lists, LoopID 1 to 4
            // go as themselves with flag 1, and LoopID 5 and up go as LoopID minus 4 with flag 0,
            // so LoopID 7 is sent as [3, 0, 0]. The 6100 list splits after 3 (LoopID 4 becomes [1,
            // 0, 0]) and the generation-two hotel host list after 2; other types send [LoopID, 0,
            // 0].
            for (byte LoopID = 1; LoopID <= MaxIRDevice; LoopID++)
            {
                byte[] bytContent = new byte[3];
                bytContent[0] = LoopID;
                bytContent[1] = 0;
                if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1300.Contains(this.DeviceType))
                {
                    if (LoopID >= 5)
                    {
                        bytContent[0] = Convert.ToByte(bytContent[0] - 4);
                        bytContent[2] = 0;
                    }
                    else
                        bytContent[2] = 1;
                }
                else if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                {
                    if (LoopID >= 4)
                    {
                        bytContent[0] = Convert.ToByte(bytContent[0] - 3);
                        bytContent[2] = 0;
                    }
                    else
                        bytContent[2] = 1;
                }
                else if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    if (LoopID >= 3)
                    {
                        bytContent[0] = Convert.ToByte(bytContent[0] - 2);
                        bytContent[2] = 0;
                    }
                    else
                        bytContent[2] = 1;
                }


                if (HDLUDP.AddBufToSndList(ref bytContent, 4988, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                {
                    IRCode temp = null;
                    // Entries are matched by LoopID, the in-memory numbering 1 to MaxIRDevice, not
                    // by the slot number sent in the request.
                    if (NewIRCodes.Where(p => p.LoopID == LoopID).Count() > 0)
                    {
                        temp = NewIRCodes.Where(p => p.LoopID == LoopID).FirstOrDefault();
                    }
                    else
                    {
                        temp = new IRCode(DeviceGuid, ProjectGuid);
                        temp.LoopID = LoopID;
                        NewIRCodes.Add(temp);
                    }
                    // Header reply layout: device ID at 27, code index at 28 and 29, code length
                    // at 30, name at 32 to 51.
                    temp.IRDeviceID = bytContent[27];
                    //把id改为255
                    if (isReadDefaultConfig)  
                    {
                        temp.IRDeviceID = 255;
                    }
                    // Big-endian: bytes 0x01 and 0x2C give 1 * 256 + 44 = 300; SaveIRCodesList
                    // splits it back with / 256 and % 256.
                    temp.IRDeviceCodeIndex = bytContent[28] * 256 + bytContent[29];
                    temp.IRLength = bytContent[30];
                    byte[] arrTemp = new byte[20];
                    Array.Copy(bytContent, 32, arrTemp, 0, 20);
                    temp.Name = CommonFunction.Byte2String(arrTemp);
                    temp.isSaveName = false;

                    // Codes are not requested for the 729 and 1300 lists, nor when the length byte
                    // is 0 or 255, so those entries keep whatever Codes they had.
                    if (!HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType729.Contains(this.DeviceType) && !HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1300.Contains(this.DeviceType))
                    {
                        if (temp.IRLength != 0 && temp.IRLength != 255)
                        {
                            //读取码值
                            bytContent = new byte[3];
                            // The code request uses the same slot mapping as the header but puts 1
                            // in byte 1 and the length in byte 2, for example [3, 1, 40] for
                            // LoopID 7 with 40 code bytes on a four-channel type.
                            bytContent[0] = LoopID;
                            if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1300.Contains(this.DeviceType))
                            {
                                if (LoopID >= 5)
                                {
                                    bytContent[0] = Convert.ToByte(bytContent[0] - 4);
                                }
                            }
                            else if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                            {
                                if (LoopID >= 4)
                                {
                                    bytContent[0] = Convert.ToByte(bytContent[0] - 3);
                                }
                            }
                            else if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                            {
                                if (LoopID >= 3)
                                {
                                    bytContent[0] = Convert.ToByte(bytContent[0] - 2);
                                }
                            }
                            bytContent[1] = 1;
                            bytContent[2] = (byte)temp.IRLength;
                            // A rejected code request does not end the read: Codes and isSaveCodes
                            // are left as they were and the loop goes on to the next slot.
                            if (HDLUDP.AddBufToSndList(ref bytContent, 4988, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], false))
                            {
                                // Codes are appended as "XX " hex pairs, and bytes beyond the
                                // reply are skipped. Codes is cleared first, so earlier text is
                                // replaced.
                                temp.Codes = "";
                                for (int i = 0; i < temp.IRLength; i++)
                                {
                                    if (bytContent.Length > 27 + i)
                                        temp.Codes = temp.Codes + bytContent[27 + i].ToString("X2") + " ";
                                }
                                temp.isSaveCodes = false;
                            }

                        }

                    }

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;

                // With bytProcess 2, OnProcess runs from 3 to 30 for 28 slots, or from 3 to 12 for
                // 10.
                OnProcess(bytProcess + LoopID);
            }
            return true;
        }

        /// <summary>
        /// Writes every NewIRCodes entry on AllInfo, otherwise only entries with isSaveCodes set;
        /// isSaveName alone does not trigger a write. Each entry is one header packet followed by
        /// the code bytes in numbered chunks, all on command 4986.
        /// </summary>
        public bool SaveIRCodesList(DeviceBasic.DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            for (byte LoopID = 0; LoopID < this.NewIRCodes.Count; LoopID++)
            {
                IRCode ircode = (IRCode)this.NewIRCodes[LoopID];
                if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || ircode.isSaveCodes)
                {
                    // Header layout: [slot, 0, device ID, index high, index low, length, 20 name
                    // bytes], plus a 27th flag byte for the four-channel, 1300, 6100 and
                    // generation-two hotel host lists.
                    byte[] bytContent = new byte[26];
                    if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1300.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))//新红外模块
                        bytContent = new byte[27];
                    // Slot numbering uses MaxACCount: with the default int.MaxValue the slot is
                    // LoopID itself; with 2, LoopID 4 becomes slot 2.
                    if (ircode.LoopID <= MaxACCount)
                        bytContent[0] = Convert.ToByte(ircode.LoopID);
                    else
                        bytContent[0] = Convert.ToByte(ircode.LoopID - MaxACCount);
                    bytContent[1] = 0;
                    bytContent[2] = (byte)ircode.IRDeviceID;
                    // Index 300 is sent as 1 and 44.
                    bytContent[3] = (byte)(ircode.IRDeviceCodeIndex / 256);
                    bytContent[4] = (byte)(ircode.IRDeviceCodeIndex % 256);
                    bytContent[5] = (byte)ircode.IRLength;
                    byte[] StringByte = new byte[20];
                    StringByte = CommonFunction.StringToByte(ircode.Name);
                    if (StringByte.Length > 20)
                    {
                        Array.Copy(StringByte, 0, bytContent, 6, 20);
                    }
                    else
                    {
                        Array.Copy(StringByte, 0, bytContent, 6, StringByte.Length);
                    }
                    // The flag byte is 1 for slots up to MaxACCount and 0 above, matching the
                    // renumbering in byte 0.
                    if (HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType1300.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType)) //新红外模块
                    {
                        if (ircode.LoopID <= MaxACCount)
                            bytContent[26] = 1;
                        else
                            bytContent[26] = 0;
                    }

                    if (HDLUDP.AddBufToSndList(ref bytContent, 4986, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                    // Codes is parsed back into bytes and sent in chunks of at most 62, each
                    // prefixed by [slot, chunk number starting at 1].
                    byte[] arrTemp = CommonFunction.HexToByte(ircode.Codes);
                    //每次最多发送的byte是62
                    if (arrTemp.Length > 62)
                    {
                        // The chunk count is the length divided by 62, rounded up: 150 bytes give
                        // 2 remainder 26, so three chunks of 62, 62 and 26 bytes go out in packets
                        // of 64, 64 and 28 bytes.
                        int count = arrTemp.Length / 62;
                        if (arrTemp.Length % 62 != 0)
                            count++;
                        for (int j = 0; j < count; j++)
                        {
                            // With a remainder only the last chunk is short; with none, for
                            // example 124 bytes, every chunk is a full 64-byte packet.
                            if (arrTemp.Length % 62 != 0)
                            {
                                if (j == count - 1)
                                {
                                    bytContent = new byte[2 + arrTemp.Length % 62];
                                    if (ircode.LoopID <= MaxACCount)
                                        bytContent[0] = Convert.ToByte(ircode.LoopID);
                                    else
                                        bytContent[0] = Convert.ToByte(ircode.LoopID - MaxACCount);
                                    bytContent[1] = Convert.ToByte(j + 1);
                                    for (int id = 0; id < arrTemp.Length % 62; id++)
                                        bytContent[2 + id] = arrTemp[j * 62 + id];
                                }
                                else
                                {
                                    bytContent = new byte[64];
                                    if (ircode.LoopID <= MaxACCount)
                                        bytContent[0] = Convert.ToByte(ircode.LoopID);
                                    else
                                        bytContent[0] = Convert.ToByte(ircode.LoopID - MaxACCount);
                                    bytContent[1] = Convert.ToByte(j + 1);
                                    for (int i = 0; i < 62; i++)
                                        bytContent[2 + i] = arrTemp[j * 62 + i];
                                }
                            }
                            else
                            {
                                bytContent = new byte[64];
                                if (ircode.LoopID <= MaxACCount)
                                    bytContent[0] = Convert.ToByte(ircode.LoopID);
                                else
                                    bytContent[0] = Convert.ToByte(ircode.LoopID - MaxACCount);
                                bytContent[1] = Convert.ToByte(j + 1);
                                for (int i = 0; i < 62; i++)
                                    bytContent[2 + i] = arrTemp[j * 62 + i];
                            }
                            if (HDLUDP.AddBufToSndList(ref bytContent, 4986, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                    }
                    else
                    {
                        // 62 bytes or fewer go in one packet numbered 1; when Codes yields no
                        // bytes the packet is just [slot, 1].
                        bytContent = new byte[2 + arrTemp.Length];
                        if (ircode.LoopID <= MaxACCount)
                            bytContent[0] = Convert.ToByte(ircode.LoopID);
                        else
                            bytContent[0] = Convert.ToByte(ircode.LoopID - MaxACCount);
                        bytContent[1] = 1;   //序号
                        arrTemp.CopyTo(bytContent, 2);
                        if (HDLUDP.AddBufToSndList(ref bytContent, 4986, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }

                    // Cleared only after the header and every chunk were accepted; a failure part
                    // way leaves it set.
                    ircode.isSaveCodes = false;
                }
                // Called for every entry, sent or skipped, with bytProcess plus the list index.
                OnProcess(bytProcess + LoopID);

            }
            return true;
        }

        /// <summary>
        /// Runs only for the 6100, four-channel and generation-two hotel host lists; other types
        /// return true with IRCodes untouched. The group byte is 11 for the 6100 and generation-two
        /// lists and 29 otherwise, equal to MaxIRDevice + 1 for the same types. A status bitmap
        /// first says which of the MaxIRLearnCount slots hold a code, and only those slots get a
        /// name request, a chunk-count request and one request per 16-byte chunk.
        /// </summary>
        public bool ReadIRLearnerCodes(byte bytProcess)
        {
            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))//新红外模块
            {
                //查询学习红外是否存在，可用
                byte[] bytContent = new byte[3];
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                    bytContent[0] = 11;
                else
                    bytContent[0] = 29;
                bytContent[1] = 0;   //索引从0开始
                bytContent[2] = MaxIRLearnCount;   //获取个数
                // The bitmap request is [group, 0, count], and the status bits come back from
                // reply offset 28.
                if (HDLUDP.AddBufToSndList(ref bytContent, 56198, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    //每个bit数等于码值个数
                    int bitCount = 13;
                    // One bit per slot, rounded up to whole bytes: 100 slots give 12 remainder 4,
                    // so 13 bytes.
                    bitCount = MaxIRLearnCount / 8;
                    if (MaxIRLearnCount % 8 != 0)
                        bitCount++;


                    byte[] bytStatus = new byte[bitCount];
                    Array.Copy(bytContent, 28, bytStatus, 0, bytStatus.Length);
                    string stBit = "";
                    // Bytes are taken from last to first and each byte's bits from lowest to
                    // highest, so stBit[0] is bit 0 of the last byte. With 13 bytes, slots 1 to 8
                    // map to bits 0 to 7 of bytStatus[12], slot 9 to bit 0 of bytStatus[11], and
                    // slot 100 to bit 3 of bytStatus[0].
                    for (int i = bitCount - 1; i >= 0; i--)
                    {
                        // Convert.ToString(value, 2) drops leading zeros, so the string is padded
                        // to eight digits before positions 7 down to 0 are read; position 7 is the
                        // lowest bit.
                        string binString = CommonFunction.AddLeftZero(Convert.ToString(bytStatus[i], 2), 8);
                        for (int j = 7; j >= 0; j--)
                        {
                            string childString = binString.Substring(j, 1);

                            stBit = stBit + childString;
                        }
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                    // Every slot from 1 to MaxIRLearnCount gets an IRCodes entry, reused by LoopID
                    // or created, whether or not its bit is set.
                    for (byte LoopID = 1; LoopID <= MaxIRLearnCount; LoopID++)
                    {
                        IRCode temp = null;
                        if (IRCodes.Where(p => p.LoopID == LoopID).Count() > 0)
                        {
                            temp = IRCodes.Where(p => p.LoopID == LoopID).FirstOrDefault();
                        }
                        else
                        {
                            temp = new IRCode(DeviceGuid, ProjectGuid);
                            temp.LoopID = LoopID;
                            IRCodes.Add(temp);
                        }
                        string stTemp = "";
                        // Codes and FunctionEnable are reset before the bit is tested, so a slot
                        // whose bit is clear ends up disabled with empty Codes, and
                        // SaveIRLearnerCodes then skips it.
                        temp.Codes = "";
                        temp.FunctionEnable = 0;
                        if (stBit.Trim() != "" && stBit.Substring(LoopID - 1, 1) == "1")
                        {
                            temp.FunctionEnable = 1;
                            //首先读取名称
                            bytContent = new byte[2];
                            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                                bytContent[0] = 11;
                            else
                                bytContent[0] = 29;
                            bytContent[1] = LoopID;
                            // Name request [group, slot] on 56178; the name is at reply bytes 29
                            // to 48, and for the 1303 list a big-endian CodesTemperatureID follows
                            // at 49 and 50.
                            if (HDLUDP.AddBufToSndList(ref bytContent, 56178, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                            {
                                byte[] arrTemp = new byte[20];
                                if (HDLIRSenderDeviceType.RENVETONewIRModuleDeviceType1303.Contains(this.DeviceType))
                                {
                                    temp.CodesTemperatureID = bytContent[49] * 256 + bytContent[50];
                                }
                                for (int i = 0; i < 20; i++)
                                {
                                    arrTemp[i] = bytContent[29 + i];
                                }

                                //设置名称
                                stTemp = CommonFunction.Byte2String(arrTemp);
                                temp.Name = stTemp;

                                temp.isSaveName = false;

                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                                return false;
                            //然后读取码值

                            bytContent = new byte[3];
                            // Chunk-count request [0, group, slot]: byte 27 of the reply is used
                            // as the chunk count only when byte 28 is nonzero; otherwise stepCount
                            // stays 0 and no chunks are read.
                            bytContent[0] = 0;
                            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                                bytContent[1] = 11;
                            else
                                bytContent[1] = 29;
                            bytContent[2] = LoopID;
                            int stepCount = 0;
                            int hasCount = 16;
                            if (HDLUDP.AddBufToSndList(ref bytContent, 56188, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[1], bytContent[2]))
                            {
                                hasCount = bytContent[28];
                                if (hasCount != 0)
                                {
                                    stepCount = bytContent[27];
                                }
                            }
                            else
                                return false;
                            // Each chunk request is [group, slot, 16, chunk index from 0], and its
                            // reply carries 16 code bytes from offset 27.
                            for (int i = 0; i < stepCount; i++)
                            {
                                bytContent = new byte[4];
                                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                                    bytContent[0] = 11;
                                else
                                    bytContent[0] = 29;
                                bytContent[1] = LoopID;
                                bytContent[2] = 16;
                                bytContent[3] = (byte)i;
                                if (HDLUDP.AddBufToSndList(ref bytContent, 56190, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                                {
                                    byte[] arrTemp = new byte[16];
                                    Array.Copy(bytContent, 27, arrTemp, 0, 16);
                                    string stCode = "";
                                    // Each chunk becomes 16 two-digit hex values separated by
                                    // spaces, trimmed and followed by ';', so two chunks give "01
                                    // 02 ... 10;11 12 ... 20;".
                                    for (int j = 0; j < arrTemp.Length; j++)
                                    {
                                        stCode = stCode + CommonFunction.AddLeftZero(arrTemp[j].ToString("X"), 2) + " ";
                                    }
                                    stCode = stCode.Trim();
                                    temp.Codes = temp.Codes + stCode + ";";
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                    return false;
                            }
                            // Drops the final ';', leaving "01 02 ... 10;11 12 ... 20", the form
                            // SaveIRLearnerCodes splits on ';' into 16-byte chunks.
                            if (temp.Codes.Length > 0)
                                temp.Codes = temp.Codes.Trim().Substring(0, temp.Codes.Length - 1);

                        }
                        // Integer progress from 30 to 40: with 100 slots, slot 50 reports 30 + 500
                        // / 100 = 35.
                        OnProcess(bytProcess + (LoopID * 10) / MaxIRLearnCount);
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same type gate and group byte as ReadIRLearnerCodes, with the group written as
        /// MaxIRDevice + 1. For each IRCodes entry a pending delete is sent first and disables the
        /// entry, so a deleted slot gets no name or code writes in the same pass; enabled entries
        /// then get the name packet and the code packets on AllInfo or when their own flags are
        /// set.
        /// </summary>
        public bool SaveIRLearnerCodes(DeviceBasic.DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            byte[] bytContent = null;
            if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HDLIRSenderDeviceType.RENVETONewIrModuleDeviceTypeListsWith4Channel.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))//新红外模块
            {
                for (byte LoopID = 0; LoopID < this.IRCodes.Count; LoopID++)
                {
                    IRCode ircode = (IRCode)this.IRCodes[LoopID];
                    // Delete packet [group, slot] on 56186; after it is accepted FunctionEnable
                    // drops to 0 and isDeleteCodes is cleared, so the delete is sent once.
                    if (ircode.isDeleteCodes)
                    {
                        bytContent = new byte[2];
                        bytContent[0] = Convert.ToByte(MaxIRDevice + 1);
                        bytContent[1] = Convert.ToByte(ircode.LoopID);

                        if (HDLUDP.AddBufToSndList(ref bytContent, 56186, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                        {
                            ircode.FunctionEnable = 0;
                            ircode.isDeleteCodes = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }
                    // Only enabled entries are written, so slots whose bitmap bit was clear on the
                    // last read are not written back.
                    if (ircode.FunctionEnable == 1)
                    {
                        if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || ircode.isSaveName)
                        {
                            //名称
                            bytContent = new byte[24];
                            // Name packet of 24 bytes: [group, slot, 20 name bytes, temperature ID
                            // high, low]; the CodesTemperatureID read from reply bytes 49 and 50
                            // goes back in bytes 22 and 23.
                            bytContent[0] = Convert.ToByte(MaxIRDevice + 1);
                            bytContent[1] = Convert.ToByte(ircode.LoopID);
                            byte[] arrTemp = CommonFunction.StringToByte(ircode.Name);
                            if (arrTemp.Length >= 20)
                                Array.Copy(arrTemp, 0, bytContent, 2, 20);
                            else
                                Array.Copy(arrTemp, 0, bytContent, 2, arrTemp.Length);

                            bytContent[22] = (byte)(ircode.CodesTemperatureID / 256);
                            bytContent[23] = (byte)(ircode.CodesTemperatureID % 256);

                            if (HDLUDP.AddBufToSndList(ref bytContent, 56180, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                            {
                                ircode.isSaveName = false;
                                CommonFunction.TimeBetwnNext(100, this);

                            }
                            else
                                return false;
                        }
                        if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || ircode.isSaveCodes)
                        {
                            //码值
                            string[] arrCode = new string[0];

                            // Codes in the ';'-joined form from ReadIRLearnerCodes is split into
                            // chunks; a value without ';' is treated as a single chunk.
                            if (ircode.Codes.Contains(";"))
                                arrCode = ircode.Codes.Trim().Split(';');
                            else
                            {
                                arrCode = new string[1];
                                arrCode[0] = ircode.Codes;
                            }
                            // Each chunk is copied as exactly 16 bytes into Allcode, so every
                            // chunk must parse to at least 16 bytes or Array.Copy throws.
                            byte[] Allcode = new byte[arrCode.Length * 16];
                            for (int i = 0; i < arrCode.Length; i++)
                            {
                                byte[] arrTemp = CommonFunction.HexToByte(arrCode[i]);
                                Array.Copy(arrTemp, 0, Allcode, 16 * i, 16);
                            }
                            bytContent = new byte[4];
                            bytContent[0] = Convert.ToByte(MaxIRDevice + 1);
                            bytContent[1] = Convert.ToByte(ircode.LoopID);
                            // The header packet [group, slot, Allcode[2], Allcode[3]] on 56174
                            // carries bytes 2 and 3 of the first chunk; the chunks are sent only
                            // after it is accepted.
                            bytContent[2] = Allcode[2];
                            bytContent[3] = Allcode[3];
                            if (HDLUDP.AddBufToSndList(ref bytContent, 56174, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                                for (int j = 0; j < arrCode.Length; j++)
                                {
                                    // Each chunk goes out in order as 18 bytes, [group, slot, 16
                                    // code bytes], on 56176.
                                    bytContent = new byte[18];
                                    if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                                        bytContent[0] = 11;
                                    else
                                        bytContent[0] = 29;
                                    bytContent[1] = Convert.ToByte(ircode.LoopID);
                                    Array.Copy(Allcode, j * 16, bytContent, 2, 16);
                                    if (HDLUDP.AddBufToSndList(ref bytContent, 56176, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                                    {
                                        CommonFunction.TimeBetwnNext(50, this);
                                    }
                                    else
                                        return false;
                                }
                            }
                            else
                                return false;
                        }
                    }
                    // Reports 30 plus the entry's share of ten; index 50 of 100 entries gives 35.
                    OnProcess(bytProcess + (LoopID * 10) / this.IRCodes.Count);
                }
            }
            return true;
        }

        /// <summary>
        /// Skipped for the 729 list. For LoopID 1 to 99, or 1 to 100 on the 6100 list, two requests
        /// are made, [LoopID, 1] and [LoopID, 0], and each reply's 11 bytes from offset 25 fill the
        /// entry with the matching FourChannelIRUVStatus; a full read makes 198 or 200 requests.
        /// </summary>
        public bool ReadUVInfo()
        {
            if (!HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType729.Contains(this.DeviceType))
            {
                byte bytStep = 1;
                byte bytWifiAtep = 99;
                if (HDLIRSenderDeviceType.RENVETONewIRModuleDevuceType6100.Contains(this.DeviceType))
                    bytWifiAtep = 100;
                for (byte LoopID = bytStep; LoopID <= bytWifiAtep; LoopID++)
                {
                    UniversalFunction temp = null;
                    // The lookup matches both LoopID and status, so the status 1 and status 0
                    // entries of one LoopID are refilled in place on later reads.
                    if (myUVList.Where(p => p.LoopID == LoopID && p.FourChannelIRUVStatus == 1).Count() > 0)
                    {
                        temp = myUVList.Where(p => p.LoopID == LoopID && p.FourChannelIRUVStatus == 1).FirstOrDefault();
                    }
                    else
                    {
                        temp = new UniversalFunction(DeviceGuid, ProjectGuid);
                        temp.LoopID = LoopID;
                        temp.FourChannelIRUVStatus = 1;
                        myUVList.Add(temp);
                    }
                    byte[] bytContent = new byte[2];
                    bytContent[0] = LoopID;
                    bytContent[1] = 1;
                    //56214
                    if (HDLUDP.AddBufToSndList(ref bytContent, 56214, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                    {
                        // The config is cleared before the 11 bytes are added, so a successful
                        // read replaces the old bytes entirely.
                        temp.FourChannelIRUVConfig.Clear();
                        for (int i = 0; i < 11; i++)
                            temp.FourChannelIRUVConfig.Add(bytContent[25 + i]);
                        temp.isSaveFourChannelIRUVConfig = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;

                    UniversalFunction temp1 = null;

                    if (myUVList.Where(p => p.LoopID == LoopID && p.FourChannelIRUVStatus == 0).Count() > 0)
                    {
                        temp1 = myUVList.Where(p => p.LoopID == LoopID && p.FourChannelIRUVStatus == 0).FirstOrDefault();
                    }
                    else
                    {
                        temp1 = new UniversalFunction(DeviceGuid, ProjectGuid);
                        temp1.LoopID = LoopID;
                        temp1.FourChannelIRUVStatus = 0;
                        myUVList.Add(temp1);
                    }
                    bytContent = new byte[2];
                    bytContent[0] = LoopID;
                    bytContent[1] = 0;
                    if (HDLUDP.AddBufToSndList(ref bytContent, 56214, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytContent[0], bytContent[1]))
                    {
                        temp1.FourChannelIRUVConfig.Clear();
                        for (int i = 0; i < 11; i++)
                            temp1.FourChannelIRUVConfig.Add(bytContent[25 + i]);
                        temp1.isSaveFourChannelIRUVConfig = false;

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    // Integer progress from 40 to 50: with 99 loops, LoopID 50 gives 40 + 500 / 99
                    // = 45.
                    OnProcess(40 + (LoopID * 10) / bytWifiAtep);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills BroadcastTempTarget in place from one exchange with a null request body on 57592:
        /// enable at 25, subnet and device IDs at 26 and 27, channel at 28, inversion at 29. The
        /// flag is reset at the end so the freshly read values are not treated as pending.
        /// </summary>
        public bool ReadBroadcastTemperature()
        {
            this.BroadcastTempTarget.SetCurrentDeviceGuid(ProjectGuid);
            byte[] bytContent = null;
            if (HDLUDP.AddBufToSndList(ref bytContent, 57592, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP, this))
            {
                BroadcastTempTarget.Enable = bytContent[25];
                BroadcastTempTarget.SetSubnetIDAndDeviceIDManual(bytContent[26], bytContent[27]);
                BroadcastTempTarget.ChannelID = bytContent[28];
                //把通道改为10
                if (isReadDefaultConfig)  
                {
                    BroadcastTempTarget.ChannelID = 10;
                }
                BroadcastTempTarget.Inversion = bytContent[29];
                BroadcastTempTarget.isSaveSensorInfo = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends [enable, subnet, device, channel] on 57594; Inversion is read but is not part of
        /// this body. The flag is cleared only when the write is accepted.
        /// </summary>
        public bool SaveBroadcastTemperature()
        {
            byte[] bytContent = new byte[] { this.BroadcastTempTarget.Enable, this.BroadcastTempTarget.SubnetID, this.BroadcastTempTarget.DeviceID, this.BroadcastTempTarget.ChannelID };
            if (HDLUDP.AddBufToSndList(ref bytContent, 57594, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP, this))
            {
                BroadcastTempTarget.isSaveSensorInfo = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Sends the first four DetectionInfo bytes on 55666 and clears isSaveDetectionInfo on
        /// acceptance; DetectionInfo must hold at least four bytes or Array.Copy throws, and
        /// ReadDeviceConfig leaves it with five.
        /// </summary>
        public bool SaveDetectionInfo()
        {
            byte[] bytContent = new byte[4];
            Array.Copy(DetectionInfo.ToArray(), 0, bytContent, 0, bytContent.Length);
            if (HDLUDP.AddBufToSndList(ref bytContent, 55666, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
            {
                isSaveDetectionInfo = false;
                CommonFunction.TimeBetwnNext(20, this);

            }
            else
                return false;
            return true;
        }
    }
}

/*
 * Holds the settings of a serial-to-bus converter device and moves them between the program and
 * the device, one request at a time through AddBufToSndList. ReadDeviceConfig and SaveDeviceConfig
 * are the entry points: for the requested page they walk the port parameters, working mode,
 * fan-coil, fresh-air or curtain channels, serial-to-bus and bus-to-serial command tables and
 * filters, while the RS485 tables have their own public read and save methods. The device type,
 * tested against the Rs232DeviceTypeList sets, decides which sections run, how many entries exist
 * and which command variant is sent. Saves send an item when all pages are requested or its isSave
 * flag is set. Most reads clear that flag. Changes in child objects and collections are forwarded
 * through NotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using Newtonsoft.Json;

namespace DeviceCommon
{
    /// <summary>
    /// RS232产品
    /// </summary>
    public class RS232:DeviceBasic
    {
        /// <summary>
        /// [JsonProperty] makes the JSON serializer include this private readonly marker. It is
        /// exposed read-only through RS232JsonMark and starts as "RS232".
        /// </summary>
        [JsonProperty]
        private readonly string _RS232JsonMark = "RS232";
        /// <summary>
        ///产品固定的json标记，制造商配置工程要用数组下标表示不同产品
        /// </summary>
        public string RS232JsonMark { get { return _RS232JsonMark; } } 
        /// <summary>
        /// RS232端口参数V4.3支持，344，支持波特率及奇偶校验配置
        /// </summary>
        public RS232PortParam myRS232PortParam = new RS232PortParam();
        /// <summary>
        /// RS485端口参数V4.3支持，H1178；V1137
        /// </summary>
        public RS232PortParam myRS485PortParam = new RS232PortParam();
        /// <summary>
        /// RS232的工作方式配置 4.3新特性，344支持，工作方式包括1转1（同总线关闭），1懂多模式（同总线开启）
        /// </summary>
        private byte _RS232ToBusMode;
        /// <summary>
        /// RS232的工作方式
        /// </summary>
        public byte RS232ToBusMode { get { return _RS232ToBusMode; } set { _RS232ToBusMode = value; NotifyPropertyChanged(this._RS232ToBusMode, "RS232ToBusMode"); } }
        /// <summary>
        /// 344风机盘管支持的RS232的工作方式配置 4.3新特性，344支持，工作方式包括1转1（同总线关闭），1懂多模式（同总线开启）,是否保存该参数
        /// </summary>
        [JsonProperty]
        private bool _isSaveRS232Mode = false;
        /// <summary>
        /// 三方设备刷新间隔
        /// </summary>
        private byte _ThirdPardRefreshInterval;
        /// <summary>
        /// 三方设备刷新间隔
        /// </summary>
        public byte ThirdPardRefreshInterval { get { return _ThirdPardRefreshInterval; } set { _ThirdPardRefreshInterval = value; NotifyPropertyChanged(this._ThirdPardRefreshInterval, "ThirdPardRefreshInterval"); } }
        /// <summary>
        /// 是否保存三方设备刷新间隔
        /// </summary>
        public bool isSaveThirdPardRefreshInterval { get; set; }
        /// <summary>
        /// 三方设备配置数量
        /// </summary>
        private byte _ThirdPardConfigCount;
        /// <summary>
        /// 三方设备配置数量
        /// </summary>
        public byte ThirdPardConfigCount { get { return _ThirdPardConfigCount; } set { _ThirdPardConfigCount = value; NotifyPropertyChanged(this._ThirdPardConfigCount, "ThirdPardConfigCount"); } }
        /// <summary>
        /// 是否保存三方设备配置数量
        /// </summary>
        public bool isSaveThirdPardConfigCount { get; set; }        
        /// <summary>
        /// 是否保存RS232的工作方式
        /// </summary>
        public bool isSaveRS232Mode { get { return _isSaveRS232Mode; } set { _isSaveRS232Mode = value; NotifyPropertyChanged(this._isSaveRS232Mode,""); } }
        /// <summary>
        /// RS232转BUS的指令端口数量
        /// </summary>
        public ObservableCollection<RS232ToBus> myRS232ToBus = new ObservableCollection<RS232ToBus>();
        /// <summary>
        /// BUS转RS232的端口数量
        /// </summary>
        public ObservableCollection<BusToRS232> myBusToRS232 = new ObservableCollection<BusToRS232>();
        /// <summary>
        /// RS485转BUS的指令端口数量
        /// </summary>
        public ObservableCollection<RS232ToBus> myRS485ToBus = new ObservableCollection<RS232ToBus>();
        /// <summary>
        /// BUS转RS485的端口数量
        /// </summary>
        public ObservableCollection<BusToRS232> myBusToRS485 = new ObservableCollection<BusToRS232>();
        /// <summary>
        /// 过滤器
        /// </summary>
        public ObservableCollection<PanelAC.SensorInfo> myFilterList = new ObservableCollection<PanelAC.SensorInfo>();
        /// <summary>
        /// RS232工作方式
        /// </summary>
        public ObservableCollection<byte> ProRS232Mode = new ObservableCollection<byte>();
        /// <summary>
        /// 最大指令空间
        /// </summary>
        public byte MaxTargetCount 
        {
            // Number of control targets per command. Every target read uses it as its loop bound,
            // and the bus-to-serial padding step uses it as its slot count. The checks run in
            // order and the first matching set wins: 48 by default, 20 for 20-target types, 1 for
            // Modbus-style types and 10 for RCU types.
            get
            {
                byte bytMaxCount = 48;
                if (Rs232DeviceTypeList.RS232DeviceLisRS232TargettWith20.Contains(this.DeviceType))
                {
                    bytMaxCount = 20;
                    // ProRS232Mode needs at least one entry before index 0 is read; when it is
                    // empty the 20 stays. Example: a type in both the 20-target set and the reply
                    // set gives 10 when ProRS232Mode[0] is 0 and 20 when it is 1 or 2. Any other
                    // mode value also keeps 20.
                    if (Rs232DeviceTypeList.RS232DeviceListWithReply.Contains(this.DeviceType) && this.ProRS232Mode.Count>0)
                    {
                        if (this.ProRS232Mode[0] == 0)
                        {
                            bytMaxCount = 10;
                        }
                        else if (this.ProRS232Mode[0] == 1 || this.ProRS232Mode[0] == 2)
                        {
                            bytMaxCount = 20;
                        }
                    }
                }
                else if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                {
                    // Modbus-style devices read one target per command. ReadRS232ToBusTargetList
                    // sends the same Modbus request for every loop index, so with this value it
                    // sends it once. A type that is also in the 20-target set never reaches this
                    // branch, because that set is checked first.
                    bytMaxCount = 1;
                }
                else if(BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
                {
                    bytMaxCount = 10;
                }
                return bytMaxCount;
            }
        }
        /// <summary>
        /// 最大字符数
        /// </summary>
        public int MaxCharCount
        {
            // Upper bound for the command-byte count a device reports. Reads that report more
            // reset EndCount to 0, so no command bytes are copied. It follows intMaxValue from the
            // base class, except for RCU types, which are fixed at 33, the width of the command
            // field between reply offsets 29 and 61 used by the parameter reads.
            get
            {
                int _intMaxValue = this.intMaxValue;
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType)) _intMaxValue = 33;
                return _intMaxValue;
            }
        }
        /// <summary>
        /// 索富邦ID
        /// </summary>
        private String _SomfyID="";
        /// <summary>
        /// 索富邦ID
        /// </summary>
        public String SomfyID { get { return this._SomfyID; } set { _SomfyID = value; NotifyPropertyChanged(this._SomfyID,"SomfyID"); } }
        /// <summary>
        /// 风机盘管
        /// </summary>
        public ObservableCollection<FHModuleChannel> myFHChannel = new ObservableCollection<FHModuleChannel>();
        /// <summary>
        /// 新风
        /// </summary>
        public ObservableCollection<FreshAirBasic> myFreshAirList = new ObservableCollection<FreshAirBasic>();
        /// <summary>
        /// 窗帘通道
        /// </summary>
        public ObservableCollection<CurtainChannelBasic> myCurtainList = new ObservableCollection<CurtainChannelBasic>();
        /// <summary>
        /// 是否保存索富邦ID
        /// </summary>
        public bool isSaveSomfyID { get; set; }
        /// <summary>
        /// Wires every child object and collection to this device's change notifications, so an
        /// edit anywhere in the tree surfaces through NotifyPropertyChanged. Field initializers run
        /// before this body, so the handlers attach to the same collection instances that the read
        /// and save methods later fill.
        /// </summary>
        public RS232()
        {
            // The port parameter objects raise the standard PropertyChanged event. Their changes
            // are forwarded with a "myRS232PortParam_" or "myRS485PortParam_" prefix on the
            // property name.
            myRS232PortParam.PropertyChanged += new PropertyChangedEventHandler(myRS232PortParam_PropertyChanged);
            myRS485PortParam.PropertyChanged += new PropertyChangedEventHandler(myRS485PortParam_PropertyChanged);
            // The collection handlers hook new items only on Add actions and then raise an unnamed
            // change for the whole device. Replace and Reset actions attach no item handlers.
            myRS232ToBus.CollectionChanged += new NotifyCollectionChangedEventHandler(myRS232ToBus_CollectionChanged);
            myBusToRS232.CollectionChanged += new NotifyCollectionChangedEventHandler(myBusToRS232_CollectionChanged);
            myRS485ToBus.CollectionChanged += new NotifyCollectionChangedEventHandler(myRS485ToBus_CollectionChanged);
            myBusToRS485.CollectionChanged += new NotifyCollectionChangedEventHandler(myBusToRS485_CollectionChanged);
            myFilterList.CollectionChanged += new NotifyCollectionChangedEventHandler(myFilterList_CollectionChanged);
            // ProRS232Mode is handled differently: only Replace actions notify. Assigning
            // ProRS232Mode[0] raises "ProRS232Mode", while Add raises nothing. MaxTargetCount and
            // the entry-count rules read this first element.
            ProRS232Mode.CollectionChanged += new NotifyCollectionChangedEventHandler(ProRS232Mode_CollectionChanged);
            myFHChannel.CollectionChanged += new NotifyCollectionChangedEventHandler(myFHModuleChannel_CollectionChanged);
            myFreshAirList.CollectionChanged += new NotifyCollectionChangedEventHandler(myFreshAirList_CollectionChanged);
            myCurtainList.CollectionChanged += new NotifyCollectionChangedEventHandler(myCurtainList_CollectionChanged);
        }
        #region 成员变化通知
        /// <summary>
        /// Every collection handler below follows this pattern. On Add, each non-null item of the
        /// expected type has its PropertyChanged routed to a forwarding method. Whatever the
        /// action, the handler then raises NotifyPropertyChanged(this, "") for the device.
        /// </summary>
        void myCurtainList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is CurtainChannelBasic)
                    {
                        (temp as CurtainChannelBasic).PropertyChanged += this.myCurtainList_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Child notifications carry the changed object, its new value and the property name. The
        /// name gets the collection's prefix, so a change to a curtain's Name arrives as
        /// "myCurtainList_Name".
        /// </summary>
        void myCurtainList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myCurtainList_" + propertyname);
        }

        void myFreshAirList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is FreshAirBasic)
                    {
                        (temp as FreshAirBasic).PropertyChanged += this.myFreshAirList_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void myFreshAirList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myFreshAirList_" + propertyname);
        }

        /// <summary>
        /// The fan-coil collection field is myFHChannel, and its forwarded names use the
        /// "myFHChannel_" prefix, not the handler's own name.
        /// </summary>
        void myFHModuleChannel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is FHModuleChannel)
                    {
                        (temp as FHModuleChannel).PropertyChanged += this.myFHModuleChannel_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void myFHModuleChannel_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myFHChannel_" + propertyname);
        }


        /// <summary>
        /// The RS485 lists reuse the RS232 item types: bus-to-RS485 items are BusToRS232 objects
        /// and RS485-to-bus items are RS232ToBus objects. They differ only in the prefix added to
        /// forwarded names.
        /// </summary>
        void myBusToRS485_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is BusToRS232)
                    {
                        (temp as BusToRS232).PropertyChanged += this.myBusToRS485_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void myBusToRS485_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myBusToRS485_" + propertyname);
        }

        void myRS485ToBus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is RS232ToBus)
                    {
                        (temp as RS232ToBus).PropertyChanged += this.myRS485ToBus_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void myRS485ToBus_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myRS485ToBus_" + propertyname);
        }

        /// <summary>
        /// RS232工作方式监测
        /// </summary>
        /// <param name="sender">operate</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        void ProRS232Mode_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(this.ProRS232Mode, "ProRS232Mode");
            }
        }

        /// <summary>
        /// 过滤器操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myFilterList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Filter entries are PanelAC.SensorInfo objects, which raise the standard two-argument
            // PropertyChanged event, so they use their own forwarder.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is PanelAC.SensorInfo)
                    {
                        (temp as PanelAC.SensorInfo).PropertyChanged += this.myFilterList_PropertyChanged2;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Unlike the other item forwarders, this one passes no value, only the sender and the
        /// prefixed name, for example "myFilterList_Enable".
        /// </summary>
        private void myFilterList_PropertyChanged2(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myFilterList_" + e.PropertyName);
        }

        /// <summary>
        /// BUS转RS232
        /// </summary>
        /// <param name="sender">operate</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        void myBusToRS232_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is BusToRS232)
                    {
                        (temp as BusToRS232).PropertyChanged += this.myBusToRS232_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        void myBusToRS232_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myBusToRS232_" + propertyname);
        }

        void myRS232ToBus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is RS232ToBus)
                    {
                        (temp as RS232ToBus).PropertyChanged += this.myRS232ToBus_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }
        void myRS232ToBus_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myRS232ToBus_" + propertyname);
        }

        /// <summary>
        /// RS485串口号通知
        /// </summary>
        /// <param name="sender">operate</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        void myRS485PortParam_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The notification names the port object itself as its source, whatever the sender
            // argument holds.
            NotifyPropertyChanged(myRS485PortParam, "myRS485PortParam_" + e.PropertyName);
        }

        /// <summary>
        /// RS232串口号通知
        /// </summary>
        /// <param name="sender">operate</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        void myRS232PortParam_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myRS232PortParam, "myRS232PortParam_" + e.PropertyName);
        }  
        #endregion
        /// <summary>
        /// Reads every page through ReadDeviceConfig. It does not set isReadDefaultConfig itself,
        /// although several reads check that flag.
        /// </summary>
        public void ReadRS232DefaulConfig()
        {
            this.ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
         /// <summary>
        /// 从设备中读取RS485端口参数
        /// </summary>
        /// <returns></returns>
        public bool ReadRS485SerisPort()
        {
           // bytTemp starts as null and is passed by ref. After a successful call it is read as
           // the device's reply, with the two port parameters at offsets 26 and 27. A failed call
           // returns false and leaves myRS485PortParam unchanged.
           byte[] bytTemp = null;
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485SeriesParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
            {
                this.myRS485PortParam.Param1 = bytTemp[26];
                this.myRS485PortParam.Param2 = bytTemp[27];
                // During a default-config read, Param2 is set to 1 whatever the device returned.
                if(isReadDefaultConfig) this.myRS485PortParam.Param2 = 1;
                this.myRS485PortParam.isSavePortInfo = false;
                // A pause value of 10 follows each read request here and throughout the class, and
                // 20 follows each write, before the next request goes out.
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// 保存RS485端口
        /// </summary>
        /// <param name="PageIndex">需要保存的页数</param>
        /// <returns></returns>
       public bool SaveRS485SerisPort( DeviceReadPageDefine PageIndex)
       {
           byte[] bytTemp = null;
           // Unless all pages are being saved or the port is marked dirty, nothing is sent and the
           // method returns true. The two-byte payload is Param1 then Param2, the same values the
           // read takes from reply offsets 26 and 27.
           if (IsAllPage(PageIndex)||myRS485PortParam.isSavePortInfo)
           {
               bytTemp = new byte[2];
               bytTemp[0] = this.myRS485PortParam.Param1;
               bytTemp[1] = this.myRS485PortParam.Param2;
               if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485SeriesParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
               , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
               {
                   this.myRS485PortParam.isSavePortInfo = false;
                   CommonFunction.TimeBetwnNext(20, this);                   
               }
               else return false;
           }
           return true;
       }
        /// <summary>
        /// 读取RS485转BUS组合指令
        /// </summary>
        /// <param name="bytProcess">进度值</param>
        /// <returns></returns>
        public bool ReadRS485ToBusCommandList(byte bytProcess=40)
        {
            // Entry count for the RS485-to-bus table: 99 by default and 200 for
            // RS232485ToBusDevice1 types. For those types that also reply, ProRS232Mode[0] picks
            // 99 for mode 0, 0 for mode 1 or 200 for mode 2. RCU types use 49, or 10 when they
            // connect over MQTT. With 0, no entries are created, but entries already in the list
            // are still read below.
            byte bytMaxCount = 99;
            if (Rs232DeviceTypeList.RS232485ToBusDevice1.Contains(this.DeviceType))
            {
                bytMaxCount = 200;
                if (Rs232DeviceTypeList.RS232DeviceListWithReply.Contains(this.DeviceType) && this.ProRS232Mode.Count>0)
                {
                    if (this.ProRS232Mode[0] == 0)
                    {
                        bytMaxCount = 99;
                    }
                    else if (this.ProRS232Mode[0] == 1)
                    {
                        bytMaxCount = 0;
                    }
                    else if (this.ProRS232Mode[0] == 2)
                    {
                        bytMaxCount = 200;
                    }
                }
            }
            else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
            {
                bytMaxCount = 49;
                if (BusRCUDeviceTypeList.HDLRCUDeviceConnectionWayWithMQTT.Contains(this.DeviceType))  bytMaxCount = 10;
            }
            // Makes sure an entry exists for every LoopID from 1 to the count. Existing entries,
            // with their edited values, are reused and missing ones are appended, so repeated
            // reads never duplicate a LoopID. The byte loop variable covers the largest count used
            // here, 200.
            for (byte i = 1; i <= bytMaxCount; i++)
            {
                RS232ToBus temp = null;
                if (this.myRS485ToBus.Where(p => p.LoopID == i).Count() > 0)
                {
                    temp = this.myRS485ToBus.Where(p => p.LoopID == i).FirstOrDefault();
                }
                else
                {
                    temp = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                    temp.LoopID = i;
                    this.myRS485ToBus.Add(temp);
                }
            }            
            #region RS485转BUS
            // errCount counts disabled entries in a row. An entry with FunctionEnable 1 resets it,
            // and the third disabled entry in a row ends the read once its parameters are stored.
            // Example: entries 1 and 2 enabled and entries 3 to 5 disabled end the read at entry
            // 5, and entries from 6 on keep their earlier values.
            byte errCount = 0;
            for (int i = 0; i < myRS485ToBus.Count; i++)
            {
                RS232ToBus temp = myRS485ToBus[i];
                // The request carries only the LoopID. The reply holds FunctionEnable at offset
                // 27, FormatType at 28, the command bytes from 29 and the byte count at 62.
                byte[] bytTemp = new byte[] { (byte)temp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485ToBusParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                   , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    temp.FunctionEnable = bytTemp[27];
                    if (temp.FunctionEnable == 1) errCount = 0;
                    else errCount++;
                    temp.FormatType = bytTemp[28];
                    temp.EndCount = bytTemp[62];
                    // A count above MaxCharCount is treated as no command: EndCount becomes 0 and
                    // RSCMD is left empty. Example: with MaxCharCount 33, a reported count of 40
                    // gives an empty command.
                    if (temp.EndCount > this.MaxCharCount) temp.EndCount = 0;
                    temp.RSCMD.Clear();
                    for (int j = 0; j < temp.EndCount; j++)
                    {
                        temp.RSCMD.Add(bytTemp[29 + j]);
                    }
                    temp.isSave232Param = false;
                    CommonFunction.TimeBetwnNext(10, this);
                    // The stop comes after the entry's parameters are stored but before its name
                    // and targets are read.
                    if (errCount >= 3) break;
                }
                else return false;
                #region RS485转BUS指令名称
                bytTemp = new byte[] { (byte)temp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485ToBusNameAreaRead, this.SubnetID, this.DeviceID, false, true, true
                  , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    // Names are fixed 20-byte fields that start at reply offset 27 and are decoded
                    // by CommonFunction.Byte2String.
                    byte[] bytTempName = new byte[20];
                    for (int j = 0; j < 20; j++)
                    {
                        bytTempName[j] = bytTemp[27 + j];
                    }
                    temp.Name = CommonFunction.Byte2String(bytTempName);
                    temp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
                #region 指令组合控制空间
                // Targets are cleared for every entry, and only enabled entries read them again,
                // so a disabled entry ends up with no targets in memory.
                temp.Targets.Clear();
                if (temp.FunctionEnable == 1)
                {
                    if (!this.ReadRS485ToBusTargetList(temp)) return false;
                }
                #endregion
                // Progress rises from bytProcess by up to 10, using integer division. Example:
                // bytProcess 40, i 50 and a count of 99 give 40 + 500 / 99 = 45. The count check
                // avoids dividing by zero when the count is 0.
                if (bytMaxCount > 0) this.OnProcess(bytProcess + i * 10 / bytMaxCount);
            }
            #endregion     
            return true;
        }
        /// <summary>
        /// 组合RS485转BUS保存
        /// </summary>
        /// <param name="PageIndex">需要保存的页数</param>
        /// <param name="bytProcess">进度值</param>
        /// <returns></returns> 
        public bool SaveRS485ToBusCommandList( DeviceReadPageDefine PageIndex,byte bytProcess=30)
        {
            byte[] bytTemp = null;
            #region RS485转BUS保存
            for (int i = 0; i < myRS485ToBus.Count; i++)
            {
                if (IsAllPage(PageIndex)||myRS485ToBus[i].isSave232Param)
                {
                    #region RS485转BUS指令参数
                    // Write layout, 4 + intMaxValue bytes: LoopID, FunctionEnable, FormatType, the
                    // command bytes from index 3, and EndCount in the last byte. Unused command
                    // bytes stay zero because the array is newly allocated. Example: intMaxValue
                    // 33 gives 37 bytes, with EndCount at index 36.
                    bytTemp = new byte[4 + this.intMaxValue];
                    bytTemp[0] = Convert.ToByte(myRS485ToBus[i].LoopID);
                    bytTemp[1] = Convert.ToByte(myRS485ToBus[i].FunctionEnable);
                    bytTemp[2] = Convert.ToByte(myRS485ToBus[i].FormatType);
                    Array.Copy(myRS485ToBus[i].RSCMD.ToArray(), 0, bytTemp, 3, myRS485ToBus[i].RSCMD.Count);
                    bytTemp[bytTemp.Length - 1] = myRS485ToBus[i].EndCount;
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485ToBusParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                       , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, (byte)this.myRS485ToBus[i].LoopID, false))
                    {
                        myRS485ToBus[i].isSave232Param = false;
                        CommonFunction.TimeBetwnNext(20, this);                        
                    }
                    else return false;
                    #endregion
                }
                #region RS485转BUS指令名称
                // Names go out in a 21-byte buffer: the LoopID, then up to 20 name bytes. Longer
                // names are cut to 20 bytes; shorter ones are followed by zeros.
                if (IsAllPage(PageIndex)||myRS485ToBus[i].isSaveName)
                {
                    bytTemp = new byte[21];
                    bytTemp[0] = Convert.ToByte(myRS485ToBus[i].LoopID);
                    byte[] bytName = CommonFunction.StringToByte(myRS485ToBus[i].Name);
                    if (bytName.Length <= 20) bytName.CopyTo(bytTemp, 1);
                    else Array.Copy(bytName, 0, bytTemp, 1, 20);
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485ToBusNameAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                        , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                    {
                        myRS485ToBus[i].isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                #endregion
                #region RS485转BUS指令组合控制空间
                // Each target is written with its own request, keyed by the entry's LoopID and the
                // target ID.
                if (myRS485ToBus[i].Targets != null)
                {
                    foreach (var temp in myRS485ToBus[i].Targets)
                    {
                        if (IsAllPage(PageIndex)|| temp.isSaveTargets)
                        {
                            #region 过滤掉默认全FF的无效指令
                            // Targets of Type 0x00 or 0xFF are skipped and marked clean only
                            // during an all-page save. Outside one, a dirty target of those types
                            // is still sent.
                            if (IsAllPage(PageIndex)&&(temp.Type == 0x00 || temp.Type == 0xFF))
                            {
                                temp.isSaveTargets = false;
                            }
                            #endregion
                            else
                            {
                                // Nine-byte target record: LoopID, target ID, Type, SubnetID,
                                // DeviceID and Param1 to Param4. These are the fields the target
                                // read takes from reply offsets 28 to 34.
                                bytTemp = new byte[9];
                                bytTemp[0] = Convert.ToByte(myRS485ToBus[i].LoopID);
                                bytTemp[1] = Convert.ToByte(temp.ID);
                                bytTemp[2] = temp.Type;
                                bytTemp[3] = temp.SubnetID;
                                bytTemp[4] = temp.DeviceID;
                                bytTemp[5] = temp.Param1;
                                bytTemp[6] = temp.Param2;
                                bytTemp[7] = temp.Param3;
                                bytTemp[8] = temp.Param4;
                                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS485ToBusTargetAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                                       , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], bytTemp[1],false))
                                {
                                    temp.isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else return false;
                            }
                        }
                    }
                }
                #endregion
                // Progress adds up to 10 to bytProcess across the list. Example: 30 + 10 * 100 /
                // 200 = 35 halfway through a 200-entry list.
                this.OnProcess(bytProcess + 10 * i / myRS485ToBus.Count);
            }
            #endregion
            return true;
        }        
        /// <summary>
        /// 读取RS485转BUS组合指令控制空间
        /// </summary>
        /// <param name="temp">RS485转BUS对象</param>
        /// <returns></returns>
        public bool ReadRS485ToBusTargetList(RS232ToBus temp)
        {
            // Rebuilds temp.Targets from scratch with one request per target index from 1 to
            // MaxTargetCount, keyed by the LoopID and the index. Each reply holds Type at 28,
            // subnet and device at 29 and 30, and Param1 to Param4 at 31 to 34.
            // SetSubnetIDAndDeviceID also receives this device.
            int SendCMD = (int)RENVETOWriteCMD.RS485ToBUSTargetAreaRead;
            temp.Targets.Clear();
            byte errCount = 0;
            for (byte j2 = 1; j2 <= this.MaxTargetCount; j2++)
            {
                byte[] bytTemp2 = new byte[] { (byte)temp.LoopID, j2 };
                if (HDLUDP.AddBufToSndList(ref bytTemp2, (int)SendCMD, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp2[0], bytTemp2[1],false))
                {
                    ControlTargets tempOther = new ControlTargets(this.ProjectGuid, temp.FunctionGuid);
                    tempOther.ID = j2;
                    tempOther.Type = bytTemp2[28];
                    tempOther.SetSubnetIDAndDeviceID(bytTemp2[29], bytTemp2[30], this);
                    tempOther.Param1 = bytTemp2[31];
                    tempOther.Param2 = bytTemp2[32];
                    tempOther.Param3 = bytTemp2[33];
                    tempOther.Param4 = bytTemp2[34];
                    tempOther.isSaveTargets = false;
                    temp.Targets.Add(tempOther);
                    // isValidTarget decides validity. Three invalid targets in a row end the scan
                    // after the third has been added. A failed request returns false and leaves
                    // Targets partly filled.
                    if (tempOther.isValidTarget) errCount = 0;
                    else errCount++;
                    if (errCount >= 3) break;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }        
        /// <summary>
        /// 读取RS232转BUS组合指令控制空间
        /// </summary>
        /// <param name="temp">RS232转BUS对象</param>
        /// <returns></returns>
        public bool ReadRS232ToBusTargetList(RS232ToBus temp)
        {
            // Modbus-style types use their own read command and request form. All other types
            // follow the same pattern as the RS485 target read.
            int SendCMD = (int)RENVETOWriteCMD.RS232ToBusTargetAreaRead;
            #region RS232转modbus1141
            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
            {
                SendCMD = (int)RENVETOWriteCMD.RS232ToBusTargetAreaReadForModbusReadReal;
            }
            #endregion
            temp.Targets.Clear();
            byte errCount = 0;
            for (byte j2 = 1; j2 <= this.MaxTargetCount; j2++)
            {
                byte[] bytTemp2 = null;
                #region RS232转modbus1141
                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                {
                    // Modbus-style requests give the LoopID as a zero-based two-byte number, high
                    // byte first. Example: LoopID 300 gives (299 / 256, 299 % 256) = (1, 43). The
                    // request does not change with j2.
                    bytTemp2 = new byte[]{ (byte)((temp.LoopID-1)/256), (byte)((temp.LoopID - 1) % 256) };
                }
                else
                {
                    bytTemp2 = new byte[]{(byte)temp.LoopID, j2 };
                }
                #endregion
                if (HDLUDP.AddBufToSndList(ref bytTemp2, (int)SendCMD, this.SubnetID, this.DeviceID, false, true, true
                   , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp2[0], bytTemp2[1],false))
                {
                    ControlTargets tempOther = new ControlTargets(this.ProjectGuid, temp.FunctionGuid);
                    tempOther.ID = j2;
                    #region RS232转modbus1141
                    if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                    {
                        // Modbus replies sit one byte earlier: Type at 27 and the other fields at
                        // 28 to 33. The type is converted by ControlTargets.ChangeTypeAsPanelType,
                        // and isNeedChangeType is set on the target.
                        tempOther.Type = ControlTargets.ChangeTypeAsPanelType(bytTemp2[27]);
                        tempOther.isNeedChangeType = true;
                        tempOther.SetSubnetIDAndDeviceID(bytTemp2[28], bytTemp2[29],this);
                        tempOther.Param1 = bytTemp2[30];
                        tempOther.Param2 = bytTemp2[31];
                        tempOther.Param3 = bytTemp2[32];
                        tempOther.Param4 = bytTemp2[33];
                    }
                    else
                    {
                        tempOther.Type = bytTemp2[28];
                        tempOther.SetSubnetIDAndDeviceID(bytTemp2[29], bytTemp2[30], this);
                        tempOther.Param1 = bytTemp2[31];
                        tempOther.Param2 = bytTemp2[32];
                        tempOther.Param3 = bytTemp2[33];
                        tempOther.Param4 = bytTemp2[34];
                    }
                    #endregion
                    tempOther.isSaveTargets = false;
                    temp.Targets.Add(tempOther);
                    if (tempOther.isValidTarget) errCount = 0;
                    else errCount++;
                    if (errCount >= 3) break;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }                
        /// <summary>
        /// 读取BUS转RS485组合指令
        /// </summary>
        /// <param name="bytProcess">参数值</param>
        /// <returns></returns>
        public bool ReadBusToRS485CommandList(byte bytProcess=50)
        {
            // Uses the same entry-count rules as ReadRS485ToBusCommandList: 99, 200, the
            // mode-dependent 99, 0 or 200, or 49 and 10 for RCU types.
            byte bytMaxCount = 99;
            if (Rs232DeviceTypeList.RS232485ToBusDevice1.Contains(this.DeviceType))
            {
                bytMaxCount = 200;
                if (Rs232DeviceTypeList.RS232DeviceListWithReply.Contains(this.DeviceType) && this.ProRS232Mode.Count>0)
                {
                    if (this.ProRS232Mode[0] == 0)
                    {
                        bytMaxCount = 99;
                    }
                    else if (this.ProRS232Mode[0] == 1)
                    {
                        bytMaxCount = 0;
                    }
                    else if (this.ProRS232Mode[0] == 2)
                    {
                        bytMaxCount = 200;
                    }
                }
            }
            else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
            {
                bytMaxCount = 49;
                if (BusRCUDeviceTypeList.HDLRCUDeviceConnectionWayWithMQTT.Contains(this.DeviceType))  bytMaxCount = 10;
            }
            // Here errCount counts entries in a row whose targets are not read. It is checked
            // after the name and targets, so the third such entry is stored in full before the
            // loop stops.
            byte errCount = 0;
            for (byte i = 1; i <= bytMaxCount; i++)
            {
                BusToRS232 temp = null;
                if (this.myBusToRS485.Where(p => p.LoopID == i).Count() > 0)
                {
                    temp = this.myBusToRS485.Where(p => p.LoopID == i).FirstOrDefault();
                }
                else
                {
                    temp = new BusToRS232(this.DeviceGuid, this.ProjectGuid);
                    temp.LoopID = i;
                    this.myBusToRS485.Add(temp);
                }
            }            
            #region BUS转RS485
            for (int i = 0; i < myBusToRS485.Count; i++)
            {
                BusToRS232 temp = myBusToRS485[i];
                byte[] bytTemp = new byte[] { (byte)temp.LoopID };
                // The parameter reply holds FunctionEnable at offset 27 and Param1 to Param4 at 28
                // to 31.
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusAndRS485ParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    temp.FunctionEnable = bytTemp[27];
                    temp.Param1 = bytTemp[28];
                    temp.Param2 = bytTemp[29];
                    temp.Param3 = bytTemp[30];
                    temp.Param4 = bytTemp[31];
                    temp.isSaveParam = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #region BUS转RS485指令名称
                bytTemp = new byte[] { (byte)temp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS485NameAreaRead, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    byte[] bytTempName = new byte[20];
                    for (int j = 0; j < 20; j++)
                    {
                        bytTempName[j] = bytTemp[27 + j];
                    }
                    temp.Name = CommonFunction.Byte2String(bytTempName);
                    temp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
                #region BUS转RS485指令控制空间
                temp.ControlTarget.Clear();
                // Targets are read only when FunctionEnable equals 0x58 or a default-config read
                // is running. Other entries keep an empty ControlTarget until the padding step
                // below.
                if (temp.FunctionEnable == 0x58 || this.isReadDefaultConfig)
                {
                    errCount = 0;
                    if (!this.ReadBusToRS485TargetList(temp)) return false;
                }
                else errCount++;
                #endregion
                if (errCount >= 3) break;
                // Progress for this stage starts at 20 and adds up to 10. Example: i 100 with a
                // count of 200 gives 20 + 1000 / 200 = 25.
                if (bytMaxCount > 0) this.OnProcess(20 + i * 10 / bytMaxCount);
            }
           
            //补全BUS转RS485的10条指令中未返回项
            for (int i = 0; i < myBusToRS485.Count; i++)
            {
                BusToRS232 temp = myBusToRS485[i];
                // Pads each entry's ControlTarget so that every LoopID from 1 to MaxTargetCount
                // exists. Missing slots get a disabled RS232ToBus with FormatType 0 and a command
                // of intMaxValue zero bytes. Example: MaxTargetCount 48 with 3 targets read adds
                // 45 blank slots. Entries whose targets were never read are padded too, so an
                // all-page save writes every slot.
                if (temp.ControlTarget.Count != this.MaxTargetCount)
                {
                    for (byte j = 1; j <= this.MaxTargetCount; j++)
                    {
                        if (!(temp.ControlTarget.Where(p => p.LoopID == j).Count() > 0))
                        {
                            RS232ToBus tempOther = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                            tempOther.LoopID = j;
                            tempOther.FunctionEnable = 0;
                            tempOther.FormatType = 0;
                            tempOther.RSCMD.Clear();
                            tempOther.EndCount = (byte)intMaxValue;
                            for (int k = 0; k < tempOther.EndCount; k++)
                            {
                                tempOther.RSCMD.Add(0x00);
                            }
                            temp.ControlTarget.Add(tempOther);
                        }
                    }
                }
            }
            #endregion
              
            return true;
        }
        /// <summary>
        /// 保存BUS转RS485组合指令
        /// </summary>
        /// <param name="PageIndex">需要保存的页数</param>
        /// <param name="bytProcess">参数值</param>
        /// <returns></returns>
        public bool SaveBusToRS485CommandList( DeviceReadPageDefine PageIndex,byte bytProcess=50)
        {
            byte[] bytTemp = null;
            #region BUS转RS485
            for (byte i = 0; i < myBusToRS485.Count; i++)
            {
                // Parameter record: LoopID, FunctionEnable, Param1, Param2. Param3 and Param4,
                // which the read stores, are not part of this write.
                if (IsAllPage(PageIndex)||myBusToRS485[i].isSaveParam)
                {
                    #region BUS转RS485参数
                    bytTemp = new byte[4];
                    bytTemp[0] = Convert.ToByte(myBusToRS485[i].LoopID);
                    bytTemp[1] = myBusToRS485[i].FunctionEnable;
                    bytTemp[2] = myBusToRS485[i].Param1;
                    bytTemp[3] = myBusToRS485[i].Param2;                   
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusAndRS485ParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                    {
                        myBusToRS485[i].isSaveParam = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                    #endregion
                }
                if (IsAllPage(PageIndex) || myBusToRS485[i].isSaveName)
                {
                    #region BUS转RS485指令名称
                    bytTemp = new byte[21];
                    bytTemp[0] = Convert.ToByte(myBusToRS485[i].LoopID);
                    byte[] bytName = CommonFunction.StringToByte(myBusToRS485[i].Name);
                    if (bytName.Length <= 20) bytName.CopyTo(bytTemp, 1);
                    else Array.Copy(bytName, 0, bytTemp, 1, 20);
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS485NameAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                    {
                        myBusToRS485[i].isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                    #endregion
                }
               
                #region BUS转RS485指令控制空间
                for (int j = 0; j < myBusToRS485[i].ControlTarget.Count; j++)
                {
                    if (IsAllPage(PageIndex) || myBusToRS485[i].ControlTarget[j].isSave232Param)
                    {
                        // Target record of intMaxValue + 5 bytes: the outer LoopID, the target
                        // LoopID, FunctionEnable, FormatType, the command bytes from index 4, and
                        // EndCount last. Example: intMaxValue 33 gives 38 bytes, with command
                        // bytes at 4 to 36 and EndCount at 37. The request is keyed by both
                        // LoopIDs.
                        bytTemp = new byte[this.intMaxValue + 5];
                        bytTemp[0] = Convert.ToByte(this.myBusToRS485[i].LoopID);
                        bytTemp[1] = Convert.ToByte(myBusToRS485[i].ControlTarget[j].LoopID);
                        bytTemp[2] = Convert.ToByte(myBusToRS485[i].ControlTarget[j].FunctionEnable);
                        bytTemp[3] = Convert.ToByte(myBusToRS485[i].ControlTarget[j].FormatType);
                        myBusToRS485[i].ControlTarget[j].RSCMD.CopyTo(bytTemp, 4);
                        bytTemp[bytTemp.Length - 1] = myBusToRS485[i].ControlTarget[j].EndCount;/////end
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS485TargetAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                        , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], bytTemp[1],false))
                        {
                            myBusToRS485[i].ControlTarget[j].isSave232Param = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
                #endregion
                // Progress adds up to 10 to bytProcess across the entries. Example: bytProcess 50,
                // i 10 and 20 entries give 55.
                this.OnProcess(bytProcess + 10 * i / myBusToRS485.Count);
            }
            #endregion
            return true;
        }
        /// <summary>
        /// 读取BUS转RS485组合控制空间
        /// </summary>
        /// <param name="temp">BUS转RS485对象</param>
        /// <returns></returns>
        public bool ReadBusToRS485TargetList(BusToRS232 temp)
        {
            // Reads every slot from 1 to MaxTargetCount without an early stop, unlike the
            // bus-to-RS232 variant. Reply layout: FunctionEnable at 28, FormatType at 29, command
            // bytes from 30 and the count at 63. Counts above MaxCharCount are treated as an empty
            // command. A failed request returns false with the list partly filled.
            temp.ControlTarget.Clear();
            for (int k = 1; k <= this.MaxTargetCount; k++)
            {
                byte[] bytTemp2 = new byte[] { (byte)temp.LoopID, (byte)k };
                if (HDLUDP.AddBufToSndList(ref bytTemp2, (int)RENVETOWriteCMD.BusToRS485TargetAreaRead, this.SubnetID, this.DeviceID, false, true, true
                   , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp2[0], bytTemp2[1],false))
                {
                    RS232ToBus tempOther = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                    tempOther.LoopID = Convert.ToByte(k);
                    tempOther.FunctionEnable = bytTemp2[28];
                    tempOther.FormatType = bytTemp2[29];
                    tempOther.RSCMD.Clear();
                    tempOther.EndCount = bytTemp2[63];
                    if (tempOther.EndCount > this.MaxCharCount) tempOther.EndCount = 0;
                    for (int j = 0; j < tempOther.EndCount; j++)
                    {
                        tempOther.RSCMD.Add(bytTemp2[30 + j]);
                    }
                    temp.ControlTarget.Add(tempOther);
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }        
        /// <summary>
        /// 读取BUS转RS232组合控制空间
        /// </summary>
        /// <param name="temp">BUS转RS232对象</param>
        /// <returns></returns>
        public bool ReadBusToRS232TargetList(BusToRS232 temp)
        {
            int SendCMD = (int)RENVETOWriteCMD.BusToRS232TargetAreaRead;
            temp.ControlTarget.Clear();
            byte errCount = 0;
            for (byte j2 = 1; j2 <= this.MaxTargetCount; j2++)
            {
                byte[] bytTemp2 = new byte[] { (byte)temp.LoopID, j2 };
                if (HDLUDP.AddBufToSndList(ref bytTemp2, (int)SendCMD , this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp2[0], bytTemp2[1],false))
                {
                    RS232ToBus tempOther = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                    tempOther.LoopID = Convert.ToByte(j2);
                    tempOther.FunctionEnable = bytTemp2[28];
                    tempOther.FormatType = bytTemp2[29];
                    tempOther.RSCMD.Clear();
                    tempOther.EndCount = bytTemp2[63];
                    if (tempOther.EndCount > this.MaxCharCount) tempOther.EndCount = 0;
                    for (int j = 0; j < tempOther.EndCount; j++)
                    {
                        tempOther.RSCMD.Add(bytTemp2[30 + j]);
                    }
                    temp.ControlTarget.Add(tempOther);
                    // A target counts as valid when FunctionEnable lies between 1 and 8 inclusive.
                    // Three invalid targets in a row end the scan after the third is stored.
                    // Example: values 1, 0, 0, 9 stop at slot 4.
                    if (1 <= tempOther.FunctionEnable && tempOther.FunctionEnable <= 0x08) errCount = 0;
                    else errCount++;
                    if (errCount >= 3) break;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }            
            return true;
        }
        /// <summary>
        /// 读取RS232
        /// </summary>
        /// <param name="PageIndex">需要读取哪一页</param>
        /// <returns></returns>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            #region 读取产品基本信息
            // Reads the common device info first; if that fails, no RS232 request is sent. Each
            // section below is gated by device type and by PageIndex being all pages or that
            // section's page. Any failed request ends the whole read with false.
            byte[] bytTemp = null;
            if (!this.ReadDeviceBasciCommonConfig(PageIndex)) return false;
            #endregion
            #region RS232端口参数及工作方式
            if (IsAllPage(PageIndex) || PageIndex == DeviceReadPageDefine.RS232Basic)
            {
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232SeriesParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                {
                    // Same reply offsets and default-config override of Param2 as
                    // ReadRS485SerisPort.
                    this.myRS232PortParam.Param1 = bytTemp[26];
                    this.myRS232PortParam.Param2 = bytTemp[27];
                    if(isReadDefaultConfig) this.myRS232PortParam.Param2 = 1;
                    this.myRS232PortParam.isSavePortInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #region 工作方式
                // Types outside RS232DeviceTypeWithoutMode also report the working mode in reply
                // byte 26, which is stored in RS232ToBusMode and marked clean.
                if (!Rs232DeviceTypeList.RS232DeviceTypeWithoutMode.Contains(this.DeviceType))
                {
                    bytTemp = null;
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232ToBusMode, this.SubnetID, this.DeviceID, false, true, true
                        , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                    {
                        this.RS232ToBusMode = bytTemp[26];
                        this.isSaveRS232Mode = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                #endregion
                #region 0X1F50
                if (Rs232DeviceTypeList.RS232DeviceListWithSomfyID.Contains(this.DeviceType))
                {
                    bytTemp = null;
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232ToBusSomfyIDRead, this.SubnetID, this.DeviceID, false, true, true
                        , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                    {
                        // The three ID bytes at 25 to 27 become six uppercase hex digits: 0x0A,
                        // 0x1B and 0x2C give "0A1B2C". SaveDeviceConfig parses this form back into
                        // bytes.
                        this.SomfyID = bytTemp[25].ToString("X2") + bytTemp[26].ToString("X2") + bytTemp[27].ToString("X2");
                        this.isSaveSomfyID = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                #endregion
            }
            #endregion
            // Progress uses fixed milestones: 1 after the port section, 20 after serial-to-bus, 30
            // after bus-to-serial, 40 after the filters and 100 at the end.
            this.OnProcess(1);
            #region 1141风机盘管
            // The outer test covers exactly the four sets tested inside the loop, so temp is
            // always a fan-coil or fresh-air channel before ReadThirdPartFHConfigInfo runs. The
            // refresh interval and channel count are read first because each channel's
            // FunctionEnable depends on ThirdPardConfigCount.
            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1141.Contains(this.DeviceType)||Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1136.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1074.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || PageIndex == DeviceReadPageDefine.RS232FHPage)
                {
                    #region 风盘和通道数量配置
                    if (!this.ReadThirdPartConfigInterval()) return false;
                    this.OnProcess(2);
                    if (!this.ReadThirdPartConfigCount()) return false;
                    this.OnProcess(3);
                    #endregion
                    // intMaxValue from the base class is the channel count here. Channels are
                    // reused by LoopID or appended.
                    for (int i = 1; i <= intMaxValue; i++)
                    {
                        FunctionBasic temp = null;
                        #region 1141风机盘管
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1141.Contains(this.DeviceType))
                        {
                            FHModuleChannel tempOther = null;
                            if (this.myFHChannel.Where(p => p.LoopID == i).Count() > 0)
                            {
                                tempOther = this.myFHChannel.Where(p => p.LoopID == i).FirstOrDefault();
                            }
                            else
                            {
                                tempOther = new FHModuleChannel(this.DeviceGuid, this.ProjectGuid);
                                tempOther.LoopID = i;
                                this.myFHChannel.Add(tempOther);
                            }
                            // Channels up to the configured count are enabled and the rest are
                            // disabled. Example: ThirdPardConfigCount 4 with intMaxValue 8 enables
                            // LoopIDs 1 to 4.
                            tempOther.FunctionEnable = (byte)(tempOther.LoopID <= ThirdPardConfigCount ? 1 : 0);
                            temp = tempOther;
                        }
                        #endregion
                        #region 1136新风和1122新风
                        else if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1136.Contains(this.DeviceType)|| Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1074.Contains(this.DeviceType))
                        {
                            FreshAirBasic tempOther = null;
                            if (this.myFreshAirList.Where(p => p.LoopID == i).Count() > 0)
                            {
                                tempOther = this.myFreshAirList.Where(p => p.LoopID == i).FirstOrDefault();
                            }
                            else
                            {
                                tempOther = new FreshAirBasic(this.DeviceGuid, this.ProjectGuid);
                                tempOther.LoopID = i;
                                this.myFreshAirList.Add(tempOther);
                            }
                            tempOther.FunctionEnable = (byte)(tempOther.LoopID <= ThirdPardConfigCount ? 1 : 0);
                            temp = tempOther;
                        }
                        #endregion
                        if (!this.ReadThirdPartFHConfigInfo(temp)) return false;
                        // For 1146 types the config-info reply carries no name, so the name comes
                        // from a separate remark read.
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1146.Contains(this.DeviceType))
                        {
                            if (!this.ReadThirdPartFHRemark(temp)) return false;
                        }
                        // Channel progress runs from 4 up to 14. Example: i 4 of 8 channels gives
                        // 4 + 40 / 8 = 9.
                        this.OnProcess(4 + i * 10 / intMaxValue);
                    }
                }
            }
            #endregion
            #region 窗帘设备
            else if (Rs232DeviceTypeList.RS232DeviceListHasCurtain.Contains(this.DeviceType))
            {
                #region 窗帘
                // Types that report a curtain count read it before the channel loop so that
                // enablement can use it. Other curtain types enable every channel.
                if (Rs232DeviceTypeList.RS232DeviceListHasCurtainCount.Contains(this.DeviceType))
                {
                    if (!this.ReadThirdPartConfigCount()) return false;
                }
                for (int i = 1; i <= intMaxValue; i++)
                {
                    CurtainChannelBasic temp = null;
                    if (this.myCurtainList.Where(p => p.LoopID == i).Count() > 0)
                    {
                        temp = this.myCurtainList.Where(p => p.LoopID == i).FirstOrDefault();
                    }
                    else
                    {
                        temp = new CurtainChannelBasic(this.DeviceGuid, this.ProjectGuid);
                        temp.LoopID = i;
                        temp.Type = CommonEnum.FunctionList.CurtainModule;
                        // The type is set only when a channel is first created. On type-choose
                        // devices, LoopIDs of 0x11 (17) and above become CurtainTrietex and lower
                        // ones CurtainModule. Reused channels keep the type they already have.
                        if (Rs232DeviceTypeList.RS232DeviceListHasCurtainTypeChoose.Contains(this.DeviceType))
                        {
                            if (i >= 0x11)
                            {
                                temp.Type = CommonEnum.FunctionList.CurtainTrietex;
                            }
                        }
                        this.myCurtainList.Add(temp);
                    }
                    temp.FunctionEnable = 0x01;
                    if (Rs232DeviceTypeList.RS232DeviceListHasCurtainCount.Contains(this.DeviceType))
                    {
                        temp.FunctionEnable = (byte)(temp.LoopID <= ThirdPardConfigCount ? 1 : 0);
                    }
                    // Each curtain reply gives two configuration bytes at offsets 26 and 27, which
                    // replace ThirdPartConfig.
                    bytTemp = new byte[] { (byte)temp.LoopID };
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.Curtain, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                    {
                        temp.ThirdPartConfig.Clear();
                        temp.ThirdPartConfig.Add(bytTemp[26]);
                        temp.ThirdPartConfig.Add(bytTemp[27]);
                        temp.isSaveThirdPartConfig = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    this.OnProcess(4 + i * 10 / intMaxValue);
                }
                #endregion
            }
            #endregion
            #region RS232组合指令
            // The entry count is 99, 200 for 200-command types or 600 for Modbus-style types.
            // Entries are reused or appended by LoopID, as in the RS485 read.
            if (!Rs232DeviceTypeList.RS232WithoutRS232ToBusDeviceList.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || PageIndex == DeviceReadPageDefine.RS232RSToBus)
                {
                    int bytMaxCount = 99;
                    if (Rs232DeviceTypeList.RS232DeviceLisRS232tWith200CMD.Contains(this.DeviceType))
                    {
                        bytMaxCount = 200;
                    }
                    else if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                    {
                        bytMaxCount = 600;
                    }
                    #region 读取RS232转BUS数量数据
                    for (int i = 1; i <= bytMaxCount; i++)
                    {
                        RS232ToBus temp = null;
                        if (this.myRS232ToBus.Where(p => p.LoopID == i).Count() > 0)
                        {
                            temp = this.myRS232ToBus.Where(p => p.LoopID == i).FirstOrDefault();
                        }
                        else
                        {
                            temp = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                            temp.LoopID = i;
                            this.myRS232ToBus.Add(temp);
                        }
                    }
                    byte errCount = 0;
                    #endregion
                    #region 读取RS232组合指令
                    for (int i = 0; i < myRS232ToBus.Count; i++)
                    {
                        RS232ToBus temp = myRS232ToBus[i];
                        #region 读取RS232转BUS组合指令参数
                        // Modbus-style types skip the parameter read, so FunctionEnable keeps its
                        // earlier value, which then decides below whether targets are read.
                        // errCount does not change for them.
                        if (!Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                        {
                            bytTemp = new byte[] { (byte)temp.LoopID };
                            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RSToBusParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                            , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                            {
                                temp.FunctionEnable = bytTemp[27];
                                if (temp.FunctionEnable == 1) errCount = 0;
                                else errCount++;
                                temp.FormatType = bytTemp[28];
                                temp.EndCount = bytTemp[62];
                                if (temp.EndCount > this.MaxCharCount) temp.EndCount = 0;
                                temp.RSCMD.Clear();
                                for (int j = 0; j < temp.EndCount; j++)
                                {
                                    temp.RSCMD.Add(bytTemp[29 + j]);
                                }
                                temp.isSave232Param = false;
                                // Three disabled entries in a row end the whole RS232-to-bus read
                                // here. The third entry's name and targets are not read, and the
                                // usual pause is skipped.
                                if (errCount >= 3) break;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                        #endregion
                        #region 读取RS232组合指令名称
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                        {
                            // Modbus-style names use the zero-based two-byte LoopID (LoopID 1
                            // gives 0, 0) and a different read command. In both forms the 20-byte
                            // name starts at reply offset 27.
                            bytTemp = new byte[] { (byte)((temp.LoopID - 1) / 256), (byte)((temp.LoopID - 1) % 256) };
                            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232ToBusNameAreaReadForModbus, this.SubnetID, this.DeviceID, false, true, true
                                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], bytTemp[1],false))
                            {
                                byte[] bytTempName = new byte[20];
                                for (int j = 0; j < 20; j++)
                                {
                                    bytTempName[j] = bytTemp[27 + j];
                                }
                                temp.Name = CommonFunction.Byte2String(bytTempName);
                                temp.isSaveName = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                        else
                        {
                            bytTemp = new byte[] { (byte)temp.LoopID };
                            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232ToBusNameAreaRead, this.SubnetID, this.DeviceID, false, true, true
                                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                            {
                                byte[] bytTempName = new byte[20];
                                for (int j = 0; j < 20; j++)
                                {
                                    bytTempName[j] = bytTemp[27 + j];
                                }
                                temp.Name = CommonFunction.Byte2String(bytTempName);
                                temp.isSaveName = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                        #endregion
                        #region 读取RS232转BUS指令控制空间
                        temp.Targets.Clear();
                        if (temp.FunctionEnable == 1)
                        {
                            if (!this.ReadRS232ToBusTargetList(temp)) return false;
                        }
                        #endregion
                        // Progress runs from 10 up to 20. Example: with 600 entries, i 300 gives
                        // 10 + 3000 / 600 = 15.
                        this.OnProcess(10 + i * 10 / bytMaxCount);
                    }
                    #endregion
                }
            }
            #endregion
            this.OnProcess(20);
             #region 读取BUS转RS232
            // Bus-to-RS232 data is read only for types that have it, and only for all pages or the
            // RS232BusToRS page.
            if (Rs232DeviceTypeList.RS232DeviceTypeHasBusToRS232DeviceTypeList.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || PageIndex == DeviceReadPageDefine.RS232BusToRS)
                {
                    if (!this.ReadBusToRS232Info()) return false;
                }
            }
            #endregion
            this.OnProcess(30);
            #region 读取过滤器
            if (IsAllPage(PageIndex) || PageIndex == DeviceReadPageDefine.RS232Filter)
            {
                // The filter list is cleared on every filter-page read, even for types without
                // filters, and is then rebuilt from 16 entries with IDs 0 to 15. Each reply gives
                // Enable at 26 and subnet and device at 27 and 28.
                myFilterList.Clear();
                if (Rs232DeviceTypeList.Rs232FilterConvertorGateway.Contains(this.DeviceType))
                {
                    for (byte i = 0; i < 16; i++)
                    {
                        bytTemp = new byte[] { i };
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.Rs232FilterConvertorGatewayRead, this.SubnetID, this.DeviceID, false, true, true
                      , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            PanelAC.SensorInfo tempfilter = new PanelAC.SensorInfo(this.ProjectGuid);
                            tempfilter.ID = i;
                            tempfilter.Enable = bytTemp[26];
                            tempfilter.SetSubnetIDAndDeviceIDManual(bytTemp[27], bytTemp[28]);
                            tempfilter.isSaveSensorInfo = false;
                            myFilterList.Add(tempfilter);
                        }
                        else return false;
                        // Progress assumes 16 entries. Example: i 8 gives 30 + 80 / 16 = 35.
                        this.OnProcess(30 + i * 10 / 16);
                    }
                }
            }
            #endregion
            
            this.OnProcess(40);
            #region 基类方法读取
            // The base class read runs last, and its result is the method's result. 100 is
            // reported only when it succeeds.
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            else { this.OnProcess(100); bytTemp = null; return true; }
            #endregion
        }

        /// <summary>
        /// 保存RS232设备配置信息
        /// </summary>
        /// <param name="PageIndex">需要保存那一页的内容</param>
        /// <returns></returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            #region 初始化工作
            byte[] bytTemp = null;
            // The base class save runs first, while the read runs its base last. A failure here
            // stops the save before any RS232 write. Every section clears an item's flag when its
            // write succeeds and returns false at the first failed write.
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            #endregion
            #region 保存RS232端口
            this.OnProcess(1);
            // Port payload: Param1 then Param2, the same two values the read takes from reply
            // bytes 26 and 27.
            if (IsAllPage(PageIndex)||myRS232PortParam.isSavePortInfo)
            {
                bytTemp = new byte[2];
                bytTemp[0] = myRS232PortParam.Param1;
                bytTemp[1] = myRS232PortParam.Param2;
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232SeriesParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                   , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                {
                    myRS232PortParam.isSavePortInfo = false;
                    CommonFunction.TimeBetwnNext(20, this);                    
                }
                else return false;
            }
            #endregion            
            #region 工作方式
            this.OnProcess(2);
            if (!Rs232DeviceTypeList.RS232DeviceTypeWithoutMode.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || isSaveRS232Mode)
                {
                    // The mode is sent only for types outside RS232DeviceTypeWithoutMode, the same
                    // gate the read uses, as a one-byte payload.
                    bytTemp = new byte[1];
                    bytTemp[0] = RS232ToBusMode;
                    // This command is given as a plain number, not a RENVETOWriteCMD member. Keep
                    // it matched to the RS232ToBusMode read above.
                    if (HDLUDP.AddBufToSndList(ref bytTemp, 58414, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                    {
                        isSaveRS232Mode = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            #endregion            
            #region 0X1F50索富邦ID
            if (Rs232DeviceTypeList.RS232DeviceListWithSomfyID.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || isSaveSomfyID)
                {
                    // A short ID is widened to six characters with CommonFunction.AddLeftZero,
                    // then split into three two-digit hex bytes: "0A1B2C" gives 0x0A, 0x1B and
                    // 0x2C. Convert.ToByte with base 16 throws on characters that are not hex
                    // digits.
                    if (SomfyID.Length < 6) SomfyID = CommonFunction.AddLeftZero(SomfyID, 6);
                    bytTemp = new byte[] { Convert.ToByte(SomfyID.Substring(0, 2), 16), Convert.ToByte(SomfyID.Substring(2, 2), 16), Convert.ToByte(SomfyID.Substring(4, 2), 16) };
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RS232ToBusSomfyIDWrite, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                    {
                        isSaveSomfyID = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            #endregion
            #region 1141风盘
            this.OnProcess(3);
            // The refresh interval and channel count are written before the individual channels.
            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1141.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1136.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1074.Contains(this.DeviceType))
            {
                if (IsAllPage(PageIndex) || isSaveThirdPardRefreshInterval)
                {
                    if (!this.SaveThirdPartConfigInterval()) return false;
                }
                this.OnProcess(4);
                if (IsAllPage(PageIndex) || isSaveThirdPardConfigCount)
                {
                    if (!this.SaveThirdPartConfigCount()) return false;
                }
                this.OnProcess(5);
                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1141.Contains(this.DeviceType))
                {
                    // For 1141 fan-coil channels, 1146 types save the name with the remark command
                    // and the configuration with a separate write, driven by isSaveName and
                    // isSaveThirdPartConfig. Other types send name and configuration together in
                    // one config-info write whenever the name is dirty.
                    for (int i = 0; i < myFHChannel.Count; i++)
                    {
                        FHModuleChannel temp = myFHChannel[i];
                        if (IsAllPage(PageIndex) || temp.isSaveName)
                        {
                            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1146.Contains(this.DeviceType))
                            {
                                if (!this.SaveThirdPartFHRemark(temp)) return false;
                            }
                            else
                            {
                                if (!this.SaveThirdPartFHConfigInfo(temp)) return false;
                            }
                        }
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1146.Contains(this.DeviceType))
                        {
                            if (IsAllPage(PageIndex) || temp.isSaveThirdPartConfig)
                            {
                                if (!this.SaveThirdPartFHConfigInfo(temp)) return false;
                            }
                        }
                        this.OnProcess(6 + i * 10 / intMaxValue);
                    }
                }
                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1136.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType) || Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1074.Contains(this.DeviceType))
                {
                    // Fresh-air channels always use the combined config-info write, triggered by
                    // isSaveName. A successful write clears both flags.
                    for (int i = 0; i < myFreshAirList.Count; i++)
                    {
                        FreshAirBasic temp = myFreshAirList[i];
                        if (IsAllPage(PageIndex) || temp.isSaveName)
                        {
                            if (!this.SaveThirdPartFHConfigInfo(temp)) return false;
                        }
                        this.OnProcess(6 + i * 10 / intMaxValue);
                    }
                }
            }
            #endregion
            #region 窗帘
            else if (Rs232DeviceTypeList.RS232DeviceListHasCurtain.Contains(this.DeviceType))
            {
                if (Rs232DeviceTypeList.RS232DeviceListHasCurtainCount.Contains(this.DeviceType))
                {
                    if (IsAllPage(PageIndex) || isSaveThirdPardConfigCount)
                    {
                        if (!this.SaveThirdPartConfigCount()) return false;
                    }
                }
                this.OnProcess(5);
                for (int i = 0; i < myCurtainList.Count; i++)
                {
                    CurtainChannelBasic buf = myCurtainList[i];
                    if (IsAllPage(PageIndex) || buf.isSaveThirdPartConfig)
                    {
                        // Curtain payload: the LoopID followed by all ThirdPartConfig bytes, which
                        // is two bytes after a read.
                        bytTemp = new byte[1 + buf.ThirdPartConfig.Count];
                        bytTemp[0] = (byte)buf.LoopID;
                        buf.ThirdPartConfig.CopyTo(bytTemp, 1);
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.CurtainParamWrite, this.SubnetID, this.DeviceID, false, true, true
                            , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            buf.isSaveThirdPartConfig = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;

                    }
                    this.OnProcess(6 + i * 10 / intMaxValue);
                }
            }
            #endregion
            #region RS232转BUS组合指令
            if (!Rs232DeviceTypeList.RS232WithoutRS232ToBusDeviceList.Contains(this.DeviceType))
            {
                for (int i = 0; i < myRS232ToBus.Count; i++)
                {
                    #region RS232转BUS指令参数
                    // Modbus-style types send no parameter record, just as their read skips it.
                    if (!Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                    {
                        if (IsAllPage(PageIndex) || myRS232ToBus[i].isSave232Param)
                        {
                            bytTemp = new byte[4 + intMaxValue];
                            bytTemp[0] = Convert.ToByte(myRS232ToBus[i].LoopID);
                            bytTemp[1] = Convert.ToByte(myRS232ToBus[i].FunctionEnable);
                            bytTemp[2] = Convert.ToByte(myRS232ToBus[i].FormatType);
                            Array.Copy(myRS232ToBus[i].RSCMD.ToArray(), 0, bytTemp, 3, myRS232ToBus[i].RSCMD.Count);
                            bytTemp[bytTemp.Length - 1] = myRS232ToBus[i].EndCount;
                            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.RSToBusParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                            , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true,(byte)this.myRS232ToBus[i].LoopID, false))
                            {
                                myRS232ToBus[i].isSave232Param = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                    #endregion
                    #region RS232转BUS指令名称
                    if (IsAllPage(PageIndex) || myRS232ToBus[i].isSaveName)
                    {
                        int SendCMD = (int)RENVETOWriteCMD.RS232ToBusNameAreaWrite;
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                        {
                            SendCMD = (int)RENVETOWriteCMD.RS232ToBusNameAreaWriteForModbus;
                            #region RS232转modbus1141
                            // The Modbus name record is 22 bytes: the zero-based two-byte LoopID,
                            // then up to 20 name bytes. The other form is 21 bytes with a one-byte
                            // LoopID.
                            bytTemp = new byte[22];
                            bytTemp[0] = Convert.ToByte((myRS232ToBus[i].LoopID-1) / 256);
                            bytTemp[1] = Convert.ToByte((myRS232ToBus[i].LoopID - 1) % 256);
                            byte[] bytName = CommonFunction.StringToByte(myRS232ToBus[i].Name);
                            if (bytName.Length <= 20) bytName.CopyTo(bytTemp, 2);
                            else Array.Copy(bytName, 0, bytTemp, 2, 20);
                            #endregion
                        }
                        else
                        {
                            bytTemp = new byte[21];
                            bytTemp[0] = Convert.ToByte(myRS232ToBus[i].LoopID);
                            byte[] bytName = CommonFunction.StringToByte(myRS232ToBus[i].Name);
                            if (bytName.Length <= 20) bytName.CopyTo(bytTemp, 1);
                            else Array.Copy(bytName, 0, bytTemp, 1, 20);
                        }
                        if (HDLUDP.AddBufToSndList(ref bytTemp, SendCMD, this.SubnetID, this.DeviceID, false, true, true
                            , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
                        {
                            myRS232ToBus[i].isSaveName = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    #endregion
                    #region RS232转BUS指令控制空间
                    // Modbus-style targets use their own write command, and the two-byte LoopID
                    // takes the place of LoopID and target ID. This suits the single target read
                    // for those types.
                    int sendCMD2 = (int)RENVETOWriteCMD.RS232ToBusTargetAreaWrite;
                    if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                    {
                        sendCMD2 = (int)RENVETOWriteCMD.RS232ToBusTargetAreaWriteForModbusReadReal;
                    }
                    foreach (var temp in myRS232ToBus[i].Targets)
                    {
                        if (IsAllPage(PageIndex) || temp.isSaveTargets)
                        {
                            #region 过滤掉默认全FF的无效指令
                            if (IsAllPage(PageIndex)&&(temp.Type == 0x00 || temp.Type == 0xFF))
                            {
                                temp.isSaveTargets = false;
                            }
                            #endregion
                            else
                            {
                                bytTemp = new byte[9];
                                #region 232转modbus1141
                                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAsModbus.Contains(this.DeviceType))
                                {
                                    bytTemp[0] = Convert.ToByte((myRS232ToBus[i].LoopID - 1) / 256);
                                    bytTemp[1] = Convert.ToByte((myRS232ToBus[i].LoopID - 1) % 256);
                                }
                                else
                                {
                                    bytTemp[0] = Convert.ToByte(myRS232ToBus[i].LoopID);
                                    bytTemp[1] = Convert.ToByte(temp.ID);
                                }
                                #endregion
                                bytTemp[2] = temp.Type;
                                bytTemp[3] = temp.SubnetID;
                                bytTemp[4] = temp.DeviceID;
                                bytTemp[5] = temp.Param1;
                                bytTemp[6] = temp.Param2;
                                bytTemp[7] = temp.Param3;
                                bytTemp[8] = temp.Param4;
                                if (HDLUDP.AddBufToSndList(ref bytTemp, sendCMD2, this.SubnetID, this.DeviceID, false, true, true
                                       , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], bytTemp[1],false))
                                {
                                    temp.isSaveTargets = false;
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else return false;
                            }
                        }
                    }
                    #endregion
                    this.OnProcess(10 + 10 * i / myRS232ToBus.Count);
                }
            }
            #endregion
            #region BUS转RS232
            this.OnProcess(20);            
            if (Rs232DeviceTypeList.RS232DeviceTypeHasBusToRS232DeviceTypeList.Contains(this.DeviceType))
            {
                // Writes the same records as the bus-to-RS485 save (parameters, 21-byte name, then
                // each target slot), but with the RS232 command set.
                for (byte i = 0; i < myBusToRS232.Count; i++)
                {
                    if (IsAllPage(PageIndex) || myBusToRS232[i].isSaveParam)
                    {
                        #region BUS转RS232参数
                        bytTemp = new byte[4];
                        bytTemp[0] = Convert.ToByte(myBusToRS232[i].LoopID);
                        bytTemp[1] = myBusToRS232[i].FunctionEnable;
                        bytTemp[2] = myBusToRS232[i].Param1;
                        bytTemp[3] = myBusToRS232[i].Param2;

                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusAndRsParamAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            myBusToRS232[i].isSaveParam = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                        #endregion
                    }
                    if (IsAllPage(PageIndex) || myBusToRS232[i].isSaveName)
                    {
                        #region BUS转RS232指令名称
                        bytTemp = new byte[21];
                        bytTemp[0] = Convert.ToByte(myBusToRS232[i].LoopID);
                        byte[] bytName = CommonFunction.StringToByte(myBusToRS232[i].Name);
                        if (bytName.Length <= 20) bytName.CopyTo(bytTemp, 1);
                        else Array.Copy(bytName, 0, bytTemp, 1, 20);
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS232NameAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            myBusToRS232[i].isSaveName = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                        #endregion
                    }
                    #region BUS转RS232指令控制空间
                    for (int j = 0; j < myBusToRS232[i].ControlTarget.Count; j++)
                    {
                        if (IsAllPage(PageIndex) || myBusToRS232[i].ControlTarget[j].isSave232Param)
                        {
                            bytTemp = new byte[this.intMaxValue + 5];
                            bytTemp[0] = Convert.ToByte(myBusToRS232[i].LoopID);
                            bytTemp[1] = Convert.ToByte(myBusToRS232[i].ControlTarget[j].LoopID);
                            bytTemp[2] = Convert.ToByte(myBusToRS232[i].ControlTarget[j].FunctionEnable);
                            bytTemp[3] = Convert.ToByte(myBusToRS232[i].ControlTarget[j].FormatType);
                            myBusToRS232[i].ControlTarget[j].RSCMD.CopyTo(bytTemp, 4);
                            bytTemp[bytTemp.Length - 1] = myBusToRS232[i].ControlTarget[j].EndCount;
                            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS232TargetAreaWrite, this.SubnetID, this.DeviceID, false, true, true
                                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], bytTemp[1],false))
                            {
                                myBusToRS232[i].ControlTarget[j].isSave232Param = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                    #endregion
                    this.OnProcess(20 + 10 * i / myBusToRS232.Count);
                }
            }
            #endregion
            #region 过滤器发送
            this.OnProcess(30);
            if (Rs232DeviceTypeList.Rs232FilterConvertorGateway.Contains(this.DeviceType))
            {
                // Filter record: ID, Enable, SubnetID, DeviceID. Progress assumes 16 entries, so i
                // 8 gives 35.
                for (byte i = 0; i < myFilterList.Count; i++)
                {
                    PanelAC.SensorInfo temp = myFilterList[i];
                    if (IsAllPage(PageIndex) || temp.isSaveSensorInfo)
                    {
                        bytTemp = new byte[4];
                        bytTemp[0] = temp.ID;
                        bytTemp[1] = temp.Enable;
                        bytTemp[2] = temp.SubnetID;
                        bytTemp[3] = temp.DeviceID;
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.Rs232FilterConvertorGatewayWrite, this.SubnetID, this.DeviceID, false, true, true
                           , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            temp.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    this.OnProcess(30 + i * 10 / 16);
                }
            }
            #endregion
           
            this.OnProcess(40);
            // isDeviceInfoChanged is cleared only after every section has succeeded. An earlier
            // false return leaves it as it was.
            this.isDeviceInfoChanged = false;
            bytTemp = null;
            this.OnProcess(100);
         
            return true;            
        }
        /// <summary>
        /// 读取三方风机（新风和风盘）和窗帘刷新间隔
        /// </summary> 
        public bool ReadThirdPartConfigInterval()
        {
            byte[] bytTemp = null;
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigIntervalRead, this.SubnetID, this.DeviceID, false, true, true
                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
            {
                // The interval is the single reply byte at offset 25, one byte earlier than the
                // port values.
                this.ThirdPardRefreshInterval = bytTemp[25];
                this.isSaveThirdPardRefreshInterval = false;                
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// 保存三方风机（新风和风盘）和窗帘刷新间隔
        /// </summary>        
        public bool SaveThirdPartConfigInterval()
        {
            byte[] bytTemp = new byte[] { this.ThirdPardRefreshInterval };
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigIntervalWrite, this.SubnetID, this.DeviceID, false, true, true
                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
            {
                this.isSaveThirdPardRefreshInterval = false;                
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// 读取三方风机（新风和风盘）和窗帘数量
        /// </summary> 
        public bool ReadThirdPartConfigCount()
        {
            byte[] bytTemp = null;
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigCountRead, this.SubnetID, this.DeviceID, false, true, true
                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
            {
                // A count of 0 is replaced by 1 and flagged dirty, so the next save writes 1 back
                // to the device. Any other count is kept as read and marked clean.
                this.ThirdPardConfigCount = bytTemp[25];
                if (this.ThirdPardConfigCount == 0)
                {
                    this.ThirdPardConfigCount = 1; this.isSaveThirdPardConfigCount = true;
                }
                else this.isSaveThirdPardConfigCount = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// 保存三方风机（新风和风盘）和窗帘数量
        /// </summary>        
        public bool SaveThirdPartConfigCount()
        {
            byte[] bytTemp = new byte[] { this.ThirdPardConfigCount };
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigCountWrite, this.SubnetID, this.DeviceID, false, true, true
                , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, false))
            {
                this.isSaveThirdPardConfigCount = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// 读取风盘等第三方产品备注名称
        /// </summary>
        /// <param name="FHModuleChannelTmp">FHModuleChannelTmp对象</param>
        /// <returns></returns> 
        public bool ReadThirdPartFHRemark(FunctionBasic FHModuleChannelTmp)
        {
            // A null channel is skipped and reported as success. The request holds the fixed bytes
            // 0x08 and 0x03, then the LoopID. The 20-byte name is taken from reply offset 28.
            if (FHModuleChannelTmp != null)
            {
                byte[] bytTemp = new byte[] { 0x08, 0x03, (byte)FHModuleChannelTmp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.FHMouduleRemarkRead, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    byte[] bytName = new byte[20];
                    Array.Copy(bytTemp, 28, bytName, 0, bytName.Length);
                    FHModuleChannelTmp.Name = CommonFunction.Byte2String(bytName);
                    FHModuleChannelTmp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// 保存风盘等第三方产品备注名称
        /// </summary>
        /// <param name="FHModuleChannelTmp">FHModuleChannelTmp对象</param>
        /// <returns></returns>                
        public bool SaveThirdPartFHRemark(FunctionBasic FHModuleChannelTmp)
        {
            if (FHModuleChannelTmp != null)
            {
                // Remark record of 23 bytes: the same two fixed bytes and the LoopID, then the
                // name, cut to 20 bytes or padded with zeros.
                byte[] bytTemp = new byte[23];
                bytTemp[0] = 0x08;
                bytTemp[1] = 0x03;
                bytTemp[2] = (byte)FHModuleChannelTmp.LoopID;
                byte[] bytName = CommonFunction.StringToByte(FHModuleChannelTmp.Name);
                if (bytName.Length <= 20) Array.Copy(bytName, 0, bytTemp, 3, bytName.Length);
                else Array.Copy(bytName, 0, bytTemp, 3, 20);
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.FHMouduleRemarkWrite, this.SubnetID, this.DeviceID, false, true, true
                    , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {
                    FHModuleChannelTmp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            return true;
        }     
        /// <summary>
        /// 读取风盘等第三方产品配置信息
        /// </summary>
        /// <param name="FHModuleChannelTmp">FHModuleChannelTmp对象</param>
        /// <returns></returns> 
        public bool ReadThirdPartFHConfigInfo(FunctionBasic FHModuleChannelTmp)
        {
            if (FHModuleChannelTmp != null)
            {
                byte[] bytTemp = new byte[] { (byte)FHModuleChannelTmp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigInfoRead, this.SubnetID, this.DeviceID, false, true, true
                  , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                {                  
                    // Both lists are cleared before they are refilled, so repeated reads do not
                    // pile up entries.
                    FHModuleChannelTmp.ThirdPartConfig.Clear();
                    FHModuleChannelTmp.ThirdPartBindDevice.Clear();
                    // 1146 layout: one config byte at 26, then a bound device stored as a
                    // SensorInfo (subnet 27, device 28, channel 29). No name is read.
                    if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1146.Contains(this.DeviceType))
                    {
                        FHModuleChannelTmp.ThirdPartConfig.Add(bytTemp[26]);
                        FHModuleChannelTmp.isSaveThirdPartConfig = false;
                        var temp = new PanelAC.SensorInfo(this.ProjectGuid);
                        temp.SetSubnetIDAndDeviceIDManual(bytTemp[27], bytTemp[28]);
                        temp.ChannelID = bytTemp[29];
                        FHModuleChannelTmp.ThirdPartBindDevice.Add(temp);
                    }
                    else
                    {
                        // Other types: three config bytes at 26 to 28, then the name from 29. The
                        // name is 10 bytes long, or 20 for 1122 types.
                        var tempCount = 3;
                        for (int i = 0; i < tempCount; i++) FHModuleChannelTmp.ThirdPartConfig.Add(bytTemp[26 + i]);
                        byte[] bytName = new byte[10];
                        if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType)) bytName = new byte[20];
                        Array.Copy(bytTemp, 29, bytName, 0, bytName.Length);
                        FHModuleChannelTmp.Name = CommonFunction.Byte2String(bytName);
                        FHModuleChannelTmp.isSaveName = false;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// 保存风盘等第三方产品配置信息
        /// </summary>
        /// <param name="FHModuleChannelTmp">FHModuleChannelTmp对象</param>
        /// <returns></returns>                
        public bool SaveThirdPartFHConfigInfo(FunctionBasic FHModuleChannelTmp)
        {
            // The buffer is 14 bytes, or 24 for 1122 types, leaving a name area of 10 or 20 bytes
            // from index 4. Nothing here checks the argument for null, so a null channel throws at
            // its first member access.
            byte[] bytTemp = new byte[14];
            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType))
            {
                bytTemp = new byte[24];
            }
            bytTemp[0] = (byte)FHModuleChannelTmp.LoopID;
            if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1146.Contains(this.DeviceType))
            {
                // 1146 layout: the config byte at 1 and the bound device at 2 to 4. Each is
                // written only when its list has an entry; otherwise it stays zero.
                if (FHModuleChannelTmp.ThirdPartConfig.Count>0) bytTemp[1] = FHModuleChannelTmp.ThirdPartConfig[0];
                if (FHModuleChannelTmp.ThirdPartBindDevice.Count>0)
                {
                    bytTemp[2] = FHModuleChannelTmp.ThirdPartBindDevice[0].SubnetID;
                    bytTemp[3] = FHModuleChannelTmp.ThirdPartBindDevice[0].DeviceID;
                    bytTemp[4] = FHModuleChannelTmp.ThirdPartBindDevice[0].ChannelID;
                }
            }
            else
            {
                // Other types: the ThirdPartConfig bytes from index 1 (three after a read), then
                // the name from index 4, cut to the size of the name area.
                Array.Copy(FHModuleChannelTmp.ThirdPartConfig.ToArray(), 0, bytTemp, 1, FHModuleChannelTmp.ThirdPartConfig.Count);
                byte[] bytName = CommonFunction.StringToByte(FHModuleChannelTmp.Name);
                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1122.Contains(this.DeviceType))
                {
                    if (bytName.Length <= 20) Array.Copy(bytName, 0, bytTemp, 4, bytName.Length);
                    else Array.Copy(bytName, 0, bytTemp, 4, 20);
                }
                else
                {
                    if (bytName.Length <= 10) Array.Copy(bytName, 0, bytTemp, 4, bytName.Length);
                    else Array.Copy(bytName, 0, bytTemp, 4, 10);
                }
            }
            if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.ThirdPartConfigInfoWrite, this.SubnetID, this.DeviceID, false, true, true
             , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
            {
                // Success clears both dirty flags, because one write carries the configuration
                // and, for types outside the 1146 set, the name.
                FHModuleChannelTmp.isSaveThirdPartConfig = false;
                FHModuleChannelTmp.isSaveName = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        
        /// <summary>
        /// 230 读取BUS转RS232
        /// </summary> 
        public bool ReadBusToRS232Info()
        {
            byte[] bytTemp = null;
            // For types without bus-to-RS232 data, nothing is sent and true is returned. The entry
            // count is 99, or 200 for 200-command types.
            if (Rs232DeviceTypeList.RS232DeviceTypeHasBusToRS232DeviceTypeList.Contains(this.DeviceType))
            {
                byte bytMaxCount = 99;


                if (Rs232DeviceTypeList.RS232DeviceLisRS232tWith200CMD.Contains(this.DeviceType))
                {
                    bytMaxCount = 200;
                }

                #region 读取BUS转RS232数量数据
                for (byte i = 1; i <= bytMaxCount; i++)
                {
                    BusToRS232 temp = null;
                    if (this.myBusToRS232.Where(p => p.LoopID == i).Count() > 0)
                    {
                        temp = this.myBusToRS232.Where(p => p.LoopID == i).FirstOrDefault();
                    }
                    else
                    {
                        temp = new BusToRS232(this.DeviceGuid, this.ProjectGuid);
                        temp.LoopID = i;
                        this.myBusToRS232.Add(temp);
                    }
                }
                byte errCount = 0;
                #endregion
                #region 读取BUS转RS232
                for (int i = 0; i < myBusToRS232.Count; i++)
                {
                    BusToRS232 temp = myBusToRS232[i];
                    bytTemp = new byte[] { (byte)temp.LoopID };
                    if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusAndRsParamAreaRead, this.SubnetID, this.DeviceID, false, true, true
                       , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                    {
                        temp.FunctionEnable = bytTemp[27];
                        temp.Param1 = bytTemp[28];
                        temp.Param2 = bytTemp[29];
                        temp.Param3 = bytTemp[30];
                        temp.Param4 = bytTemp[31];
                        temp.isSaveParam = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return  false;
                    #region BUS转RS232指令控制空间
                    temp.ControlTarget.Clear();
                    // Entries with FunctionEnable 0x58, or every entry during a default-config
                    // read, get their name and targets read. Other entries count toward the
                    // three-in-a-row stop and keep an empty ControlTarget and their earlier name.
                    if (temp.FunctionEnable == 0x58||this.isReadDefaultConfig)
                    {
                        errCount = 0;
                        bytTemp = new byte[] { (byte)temp.LoopID };
                        if (HDLUDP.AddBufToSndList(ref bytTemp, (int)RENVETOWriteCMD.BusToRS232NameAreaRead, this.SubnetID, this.DeviceID, false, true, true
                            , CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this, true, bytTemp[0], false))
                        {
                            byte[] bytTempName = new byte[20];
                            for (int j = 0; j < 20; j++)
                            {
                                bytTempName[j] = bytTemp[27 + j];
                            }
                            temp.Name = CommonFunction.Byte2String(bytTempName);
                            temp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        if (!this.ReadBusToRS232TargetList(temp)) return false;
                    }
                    else errCount++;
                    #endregion
                    if (errCount >= 3)
                    {
                        break;
                    }
                    // Progress runs from 20 up to 30. Example: i 50 of 99 gives 20 + 500 / 99 =
                    // 25.
                    this.OnProcess(20 + i * 10 / bytMaxCount);
                }
                #endregion
                #region 补全BUS转RS232的99条指令中未返回项
                // Pads every entry up to MaxTargetCount slots with disabled, zero-filled commands,
                // as ReadBusToRS485CommandList does, so that a later all-page save writes each
                // slot.
                for (int i = 0; i < myBusToRS232.Count; i++)
                {
                    BusToRS232 temp = myBusToRS232[i];
                    if (temp.ControlTarget.Count != this.MaxTargetCount)
                    {
                        for (byte j = 1; j <= this.MaxTargetCount; j++)
                        {
                            if (!(temp.ControlTarget.Where(p => p.LoopID == j).Count() > 0))
                            {
                                RS232ToBus tempOther = new RS232ToBus(this.DeviceGuid, this.ProjectGuid);
                                tempOther.LoopID = j;
                                tempOther.FunctionEnable = 0;
                                tempOther.FormatType = 0;
                                tempOther.RSCMD.Clear();
                                tempOther.EndCount = (byte)intMaxValue;
                                for (int k = 0; k < tempOther.EndCount; k++)
                                {
                                    tempOther.RSCMD.Add(0x00);
                                }
                                temp.ControlTarget.Add(tempOther);
                            }
                        }
                    }
                }
                #endregion
            }
            return true;
        }
    }  
}

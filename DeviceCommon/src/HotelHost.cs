/*
 * Holds a hotel host controller's configuration as bindable state and relays every change upward
 * through the base class's NotifyPropertyChanged. The constructor subscribes to most of the owned
 * collections. When items are added, it hooks each item's own change event and re-raises it with a
 * list-specific prefix, so one listener on the host sees changes from every nested object. Several
 * counts depend on whether DeviceType is in the generation-two device list.
 * CheckLightChannelCombinationInfo marks light channels that belong to enabled HVAC, curtain, fan
 * or doorbell functions. ReadHotelHostDefaulConfig requests a full device read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 酒店主机信息
    /// </summary>
    public partial class HotelHost : BusRCU
    {
        /// <summary>
        /// Backing fields whose setters raise a change notice with the new value, so callers must
        /// go through the properties for listeners to hear about it.
        /// </summary>
        private byte _CardReadType;
        private byte _ExtendDoorbellUVConrtolEnable;
        private int _RoomOccupiedLeaveDelay;

        /// <summary>
        /// 酒店主机类型标记字符串，新加设备需要填写
        /// </summary>
        [Newtonsoft.Json.JsonProperty()]
        private String _HotelHostJsonMark = "HotelHost";

        /// <summary>
        /// 酒店主机类型标记字符串，新加设备需要填写
        /// </summary>
        public String HotelHostJsonMark
        {
            // Read-only to code. The private field carries [JsonProperty], so Json.NET writes the
            // marker into serialized output and can restore it on load even without a setter.
            get { return _HotelHostJsonMark; }
        }

        public byte CardReadType
        {
            get
            {
                return _CardReadType;
            }
            set
            {
                _CardReadType = value;
                // The name is the concatenation "myCardReaderInfo_SensorInfo", the same shape the
                // per-item card reader forwarding produces, so listeners keyed on that prefix also
                // receive this change.
                NotifyPropertyChanged(_CardReadType, "myCardReaderInfo_" + "SensorInfo");
            }
        }

        public byte ExtendDoorbellUVConrtolEnable
        {
            get
            {
                return _ExtendDoorbellUVConrtolEnable;
            }
            set
            {
                _ExtendDoorbellUVConrtolEnable = value;
                // The notice name is "myExtendDoorbell_SensorInfo", matching the prefix used when
                // an item in myExtendDoorbell changes.
                NotifyPropertyChanged(_ExtendDoorbellUVConrtolEnable, "myExtendDoorbell_" + "SensorInfo");
            }
        }

        public int RoomOccupiedLeaveDelay
        {
            get
            {
                return _RoomOccupiedLeaveDelay;
            }
            set
            {
                _RoomOccupiedLeaveDelay = value;
                // The value is passed as the notice's object, so listeners receive the new delay
                // directly.
                NotifyPropertyChanged(_RoomOccupiedLeaveDelay, "RoomOccupiedLeaveDelay");
            }
        }

        /// <summary>
        /// 幕帘个数
        /// </summary>
        [JsonIgnore]
        public byte CurtainCount
        {
            get
            {
                // Example: a generation-two DeviceType returns 8, and any other type returns 6.
                // The device list is copied with ToList on every read, so callers in loops pay
                // that cost each time.
                byte count = 6;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.ToList().Contains(DeviceType))
                    count = 8;

                return count;
            }
        }

        private byte _ExtendChannelStartAddress;
        public byte ExtendChannelStartAddress
        {
            get
            {
                return _ExtendChannelStartAddress;
            }
            set
            {
                _ExtendChannelStartAddress = value;
                // Raised on every assignment, even when the value has not changed.
                NotifyPropertyChanged(_ExtendChannelStartAddress, "ExtendChannelStartAddress");
            }
        }

        /// <summary>
        /// These flags are plain auto-properties that raise no notice. Setting one does not notify
        /// listeners; each flag only marks which block of settings is meant to be saved.
        /// </summary>
        public bool isSaveExtendChannelStartAddress { get; set; }
        /// <summary>
        /// 是否保存客房状态
        /// </summary>
        public bool isSaveHotelRoomStatus { get; set; }
        /// <summary>
        /// 是否保存空调/幕帘/门铃分路列表
        /// </summary>
        public bool isSaveAcAndCurtainAndDoorbellAllocation { get; set; }
        /// <summary>
        /// 是否保存空调分路列表
        /// </summary>
        public bool isSaveFanListAllocation { get; set; }
        /// <summary>
        /// 是否保存离开房间后多长时间关闭空气开关触点
        /// </summary>
        public bool isSaveRoomOccupiedLeaveDelay { get; set; }
        public bool isSaveAirConditionerDelay { get; set; }
        public bool isSaveFanDelay { get; set; }
        public bool isSaveACPanelSysList { get; set; }
        public bool isSaveDoorLongTimeOpenAlarm { get; set; }
        public bool isSavemyCardReaderInfo { get; set; }
        public bool isSavemyExtendDoorbellInfo { get; set; }
        public bool isSavemyUVTriggleSceneList { get; set; }
        public bool isSaveDoorbellStatusTriggleDryContact { get; set; }
        public bool isSaveRestoreListWhenBackAgain { get; set; }

        /// <summary>
        /// Starts at 32 and can only be changed inside the class.
        /// </summary>
        private byte _MaxExtendTargetsCount = 32; //最大扩展数量
        public byte MaxExtendTargetsCount
        {
            get
            {
                return _MaxExtendTargetsCount;
            }
            private set
            {
                // A zero assignment is silently dropped, so the count never becomes 0 through this
                // setter.
                if (value != 0)
                    _MaxExtendTargetsCount = value;
            }
        }

        /// <summary>
        /// 空调个数
        /// </summary>
        [JsonIgnore]
        public byte ACCount
        {
            get
            {
                // Example: a generation-two type gives 8 air conditioners, and any other type
                // gives 4.
                byte count = 4;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.ToList().Contains(DeviceType))
                    count = 8;

                return count;
            }
        }

        /// <summary>
        /// 风机盘管个数
        /// </summary>
        [JsonIgnore]
        public byte FanCount
        {
            get
            {
                // The only one of these counts that gets smaller for generation two: 5 becomes 4.
                byte count = 5;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.ToList().Contains(DeviceType))
                    count = 4;

                return count;
            }
        }

        /// <summary>
        /// All lists are created here and never reassigned in this class. The constructor's
        /// handlers stay attached only to these instances, so replacing a field with a new
        /// collection would stop forwarding.
        /// </summary>
        public ObservableCollection<FanFunctionBasic> myFanFunctionList = new ObservableCollection<FanFunctionBasic>();
        public ObservableCollection<HotelHostPortInfo> myHotelHostPortInfo = new ObservableCollection<HotelHostPortInfo>();
        public ObservableCollection<HotelSceneInfo> myHotelSceneInfo = new ObservableCollection<HotelSceneInfo>();
        public ObservableCollection<PanelAC.SensorInfo> myFilterPanelList = new ObservableCollection<PanelAC.SensorInfo>();
        public ObservableCollection<HotelRoomStatus> myHotelRoomStatus = new ObservableCollection<HotelRoomStatus>();
        public ObservableCollection<byte> DoorLongTimeOpenAlarm = new ObservableCollection<byte>();
        public ObservableCollection<PanelAC.SensorInfo> myCardReaderInfo = new ObservableCollection<PanelAC.SensorInfo>();
        public ObservableCollection<PanelAC.SensorInfo> myExtendDoorbell = new ObservableCollection<PanelAC.SensorInfo>();
        public ObservableCollection<byte> myUVTriggleSceneList = new ObservableCollection<byte>();
        /// <summary>
        /// Its PropertyChanged is hooked in the constructor, and any change is forwarded with the
        /// prefix "myHotelHostCardReadWays_".
        /// </summary>
        public HostelHostCardReadWays myHotelHostCardReadWays = new HostelHostCardReadWays();//刷卡方式
        public ObservableCollection<HotelHosteThirdPartPanel> myHotelHosteThirdPartPanel = new ObservableCollection<HotelHosteThirdPartPanel>();
        public ObservableCollection<byte> DoorbellStatusTriggleDryContact = new ObservableCollection<byte>();

        public ObservableCollection<byte> RestoreListWhenBackAgain = new ObservableCollection<byte>();

        /// <summary>
        /// Unlike the lists, this is not hooked in the constructor. Its changes are forwarded only
        /// after SetHotelHostAdditionalDevoceNotify has been called.
        /// </summary>
        public FourChannelIRSender myIRSender = new FourChannelIRSender();

        public ObservableCollection<HotelHostOwnerLogic> myHotelHostOwnerLogic = new ObservableCollection<HotelHostOwnerLogic>();

        public ObservableCollection<PanelAC.SensorInfo> mySensorListForNotCardGetPower = new ObservableCollection<PanelAC.SensorInfo>();

        /// <summary>
        /// Wires change handlers on fourteen of the collections and on the card-read-ways object.
        /// Items added later are hooked by the handlers themselves, because only Add events attach
        /// per-item subscriptions.
        /// </summary>
        public HotelHost()
        {
            myFanFunctionList.CollectionChanged += new NotifyCollectionChangedEventHandler(MyFanFunctionList_CollectionChanged);
            myHotelSceneInfo.CollectionChanged += new NotifyCollectionChangedEventHandler(MyHotelSceneInfo_CollectionChanged);
            myFilterPanelList.CollectionChanged += new NotifyCollectionChangedEventHandler(MyFilterPanelList_CollectionChanged);
            myHotelRoomStatus.CollectionChanged += new NotifyCollectionChangedEventHandler(MyHotelRoomStatus_CollectionChanged);
            DoorLongTimeOpenAlarm.CollectionChanged += new NotifyCollectionChangedEventHandler(DoorLongTimeOpenAlarm_CollectionChanged);
            myCardReaderInfo.CollectionChanged += new NotifyCollectionChangedEventHandler(MyCardReaderInfo_CollectionChanged);
            myExtendDoorbell.CollectionChanged += new NotifyCollectionChangedEventHandler(MyExtendDoorbell_CollectionChanged);
            myUVTriggleSceneList.CollectionChanged += new NotifyCollectionChangedEventHandler(MyUVTriggleSceneList_CollectionChanged);
            DoorbellStatusTriggleDryContact.CollectionChanged += new NotifyCollectionChangedEventHandler(DoorbellStatusTriggleDryContact_CollectionChanged);
            myHotelHosteThirdPartPanel.CollectionChanged += new NotifyCollectionChangedEventHandler(MyHotelHosteThirdPartPanel_CollectionChanged);
            RestoreListWhenBackAgain.CollectionChanged += new NotifyCollectionChangedEventHandler(RestoreListWhenBackAgain_CollectionChanged);
            myHotelHostOwnerLogic.CollectionChanged += new NotifyCollectionChangedEventHandler(MyHotelHostOwnerLogic_CollectionChanged);
            myHotelHostPortInfo.CollectionChanged += new NotifyCollectionChangedEventHandler(MyHotelHostPortInfo_CollectionChanged);
            myHotelHostCardReadWays.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyHostelHostCardReadWays_PropertyChanged);
            mySensorListForNotCardGetPower.CollectionChanged += new NotifyCollectionChangedEventHandler(MySensorListForNotCardGetPower_CollectionChanged);
        }

        private void MySensorListForNotCardGetPower_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add attaches handlers to the new items. Remove, Replace and Reset reach the
            // final notice without touching item subscriptions.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is PanelAC.SensorInfo))
                    {
                        (obj as PanelAC.SensorInfo).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MySensorListForNotCardGetPower_PropertyChanged);
                    }
                }
            }
            // Raised for every kind of collection change, with the host as the object and an empty
            // name. Listeners should treat an empty name as "something in a list changed" rather
            // than a specific property.
            base.NotifyPropertyChanged(this, "");
        }

        private void MySensorListForNotCardGetPower_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The item itself is passed as the sender, and its property name is prefixed. Example:
            // an item's "Value" change arrives as "mySensorListForNotCardGetPower_Value".
            base.NotifyPropertyChanged(sender, "mySensorListForNotCardGetPower_" + e.PropertyName);
        }

        private void MyHostelHostCardReadWays_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.NotifyPropertyChanged(sender, "myHotelHostCardReadWays_" + e.PropertyName);
        }

        private void MyHotelHostPortInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is HotelHostPortInfo))
                    {
                        (obj as HotelHostPortInfo).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyHotelHostPortInfo_PropertyChanged);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void MyHotelHostPortInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This prefix has no underscore before the item's property name, so a listener must
            // match the joined form, such as "myHotelHostPortInfoX" for property X.
            base.NotifyPropertyChanged(sender, "myHotelHostPortInfo" + e.PropertyName);
        }

        private void MyHotelHostOwnerLogic_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is HotelHostOwnerLogic))
                    {
                        (obj as HotelHostOwnerLogic).PropertyChanged += HotelHostOwnerLogic_PropertyChanged1;
                    }
                }
            }

            base.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Owner-logic items use a delegate that carries a property object, which is passed through
        /// the three-argument base overload together with the "myHotelHostOwnerLogic_" prefix.
        /// </summary>
        private void HotelHostOwnerLogic_PropertyChanged1(object sender, object property, string e)
        {
            base.NotifyPropertyChanged(sender, property, "myHotelHostOwnerLogic_" + e);
        }

        public void SetHotelHostAdditionalDevoceNotify()
        {
            // Each call adds another subscription, so after two calls every IR sender change would
            // be forwarded twice. Call it once per instance.
            myIRSender.PropertyChanged += new PropertyChangeDelegate(MyIRSender_PropertyChanged);
        }

        private void MyIRSender_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            // Keeps the device, function and property objects from the IR sender and only prefixes
            // the name with "myIRSender_".
            base.NotifyPropertyChanged(objDev, objFunction, objProperty, "myIRSender_" + propertyname);
        }

        private void myLogic_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            base.NotifyPropertyChanged(objDev, objFunction, objProperty, "myLogic_" + propertyname);
        }


        private void RestoreListWhenBackAgain_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reports every kind of change, including Add and Clear. The whole list is passed as
            // the notice value.
            NotifyPropertyChanged(RestoreListWhenBackAgain, "RestoreListWhenBackAgain");
        }

        private void MyHotelHosteThirdPartPanel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is HotelHosteThirdPartPanel))
                    {
                        (obj as HotelHosteThirdPartPanel).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyHotelHosteThirdPartPanel_PropertyChanged);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void MyHotelHosteThirdPartPanel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.NotifyPropertyChanged(sender, "myHotelHosteThirdPartPanel_" + e.PropertyName);
        }

        private void DoorbellStatusTriggleDryContact_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Like RestoreListWhenBackAgain, this fires on any change and passes the whole list as
            // the value.
            NotifyPropertyChanged(DoorbellStatusTriggleDryContact, "DoorbellStatusTriggleDryContact");
        }

        private void MyUVTriggleSceneList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add, Remove and Reset raise nothing. Filling the list is silent, and only index
            // assignment such as list[i] = value, which produces Replace, notifies.
            if (e.Action == NotifyCollectionChangedAction.Replace)//不然会触发第二次（bind之时）
            {
                NotifyPropertyChanged(myUVTriggleSceneList, "myUVTriggleSceneList");
            }
        }

        private void MyExtendDoorbell_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is PanelAC.SensorInfo))
                    {
                        (obj as PanelAC.SensorInfo).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyExtendDoorbell_PropertyChanged1);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void MyExtendDoorbell_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.NotifyPropertyChanged(sender, "myExtendDoorbell_" + e.PropertyName);
        }

        private void MyCardReaderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is PanelAC.SensorInfo))
                    {
                        (obj as PanelAC.SensorInfo).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyCardReaderInfo_PropertyChanged1);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void MyCardReaderInfo_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.NotifyPropertyChanged(sender, "myCardReaderInfo_" + e.PropertyName);
        }

        private void DoorLongTimeOpenAlarm_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same rule as myUVTriggleSceneList: only replacing an element in place reports a
            // change.
            if (e.Action == NotifyCollectionChangedAction.Replace)//不然会触发第二次（bind之时）
            {
                NotifyPropertyChanged(DoorLongTimeOpenAlarm, "DoorLongTimeOpenAlarm");
            }
        }

        private void MyHotelRoomStatus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is HotelRoomStatus))
                    {
                        (obj as HotelRoomStatus).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyHotelRoomStatus_PropertyChanged);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void MyHotelRoomStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The prefix begins with a capital M ("MyHotelRoomStatus_"), unlike most other
            // prefixes here, and listeners must match it exactly.
            base.NotifyPropertyChanged(sender, "MyHotelRoomStatus_" + e.PropertyName);
        }

        private void MyFilterPanelList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is PanelAC.SensorInfo))
                    {
                        (obj as PanelAC.SensorInfo).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(myFilterPanelList_PropertyChanged);
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void myFilterPanelList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.NotifyPropertyChanged(sender, "myFilterPanelList_" + e.PropertyName);
        }

        private void MyHotelSceneInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is HotelSceneInfo))
                    {
                        (obj as HotelSceneInfo).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(HotelHost_PropertyChanged); ;
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Scene items use the FunctionBasic delegate, so the changed value is passed on alongside
        /// the "MyHotelSceneInfo_" prefixed name.
        /// </summary>
        private void HotelHost_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            base.NotifyPropertyChanged(obj, propervalue, "MyHotelSceneInfo_" + propertyname);
        }

        private void MyFanFunctionList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    if ((obj != null) && (obj is FanFunctionBasic))
                    {
                        (obj as FanFunctionBasic).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(FanFunctionBasic_PropertyChanged); ;
                    }
                }
            }
            base.NotifyPropertyChanged(this, "");
        }

        private void FanFunctionBasic_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // Fan items forward their changed value in the same way, with the "myFanFunctionList_"
            // prefix.
            base.NotifyPropertyChanged(obj, propervalue, "myFanFunctionList_" + propertyname);
        }

        /// <summary>
        /// Recomputes which light channels are tied to other functions. Every light is reset first,
        /// then flagged from the current HVAC, curtain and fan configuration, and for
        /// generation-two hosts a doorbell channel is also marked. Run it after channel allocations
        /// change.
        /// </summary>
        public void CheckLightChannelCombinationInfo()
        {
            // Must run before the loop below, because that loop only ever sets flags to true and
            // never clears them.
            myLightDimmerList.ToList().ForEach(t => { t.SetHotelChnAsNormal(); });
            //初始化的时候是0xFF，解除了所有分路的设备关系后也需设置0xFF，所以直接在此重置0xFF
            foreach (var temp in myLightDimmerList)
            {
                // A function counts only when FunctionEnable is exactly 1. LoopID is cast to byte
                // before lookup. Example: a light with LoopID 3 and an enabled HVAC function
                // configured with [3, 4] gets isCombineAsAC. If that function had FunctionEnable
                // 0, the light would be left unmarked.
                if (myHVAC.myHVACFunction.Where(p => (p.FunctionEnable == 1) && (p.HotelHostACChannelConfig.Count > 0) && (p.HotelHostACChannelConfig.Contains((byte)temp.LoopID))).Count() > 0)
                    temp.isCombineAsAC = true;
                // The checks are independent, so one light can be flagged for AC, curtain and fan
                // at once.
                if (myCurtainChannel.Where(p => (p.FunctionEnable == 1) && (p.HotelHostCurtainChannelConfig.Count > 0) && (p.HotelHostCurtainChannelConfig.Contains((byte)temp.LoopID))).Count() > 0)
                    temp.isCombineAsCurtain = true;
                // Uses the same rule with fan functions and their HotelHostFanChannelConfig.
                if (myFanFunctionList.Where(p => (p.FunctionEnable == 1) && (p.HotelHostFanChannelConfig.Count > 0) && (p.HotelHostFanChannelConfig.Contains((byte)temp.LoopID))).Count() > 0)
                    temp.isFanChannel = true;
            }

            //节点互控    新版酒店主机门铃设置的按钮位置实际对应一路灯的控制，门铃屏蔽设置控制的是一路灯设备是否需要屏蔽门铃
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.ToList().Contains(DeviceType))
            {
                // Only the first button of the additional panel is considered. With no buttons, no
                // doorbell channel is marked.
                if (myAdditionalNormalPanle.myButtonList.Count > 0)
                {
                    ButtonBasic temp = myAdditionalNormalPanle.myButtonList[0];
                    // The button's Link is matched against LoopID, and only the first matching
                    // light is flagged. If none matches, nothing changes.
                    LightBasic light = myLightDimmerList.Where(p => p.LoopID == temp.Link).FirstOrDefault();
                    if (light != null)
                    {
                        light.isDoorbellChannel = true;
                    }
                }
            }
        }

        public void ReadHotelHostDefaulConfig()
        {
            // Always requests the AllInfo page set, so the read covers the whole device
            // configuration instead of a single page.
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
    }
}

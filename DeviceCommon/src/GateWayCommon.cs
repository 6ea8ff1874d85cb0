/*
 * Holds a gateway's configuration objects and passes their change notifications up through the
 * inherited NotifyPropertyChanged. The constructor attaches one handler to each child object or
 * collection, and each handler adds the child's field name as a prefix to the changed property
 * name, so a change to "Name" inside SceneLists arrives as "SceneLists_Name". For the two
 * observable collections, a handler is attached to each item as it is added. Fields marked
 * JsonIgnore are left out of the JSON form. A static counter supplies message IDs shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Sockets;
using System.Windows.Forms;
using CommonUserControl;
using Newtonsoft.Json;
using DeviceCommon;
using Newtonsoft.Json.Serialization;
using Shared;
using MQTTnet;
using System.IO.Compression;
using DeviceCommon.Zigbee;

namespace DeviceCommon
{
    [Serializable]
    public partial class GateWayCommon : DeviceBasic
    {
#region PropertyDefine
        /// <summary>
        /// Each of these objects gets a forwarding handler in the constructor, so assigning a new
        /// object to one of these fields later leaves it without that handler.
        /// </summary>
        public DeviceTime myDeviceTime = new DeviceTime();
        public DeviceLocation myDeviceLocation = new DeviceLocation();
        public gateWayOid objects = new gateWayOid();
        public oidLists OidLists = new oidLists();
        public sidLists SidLists = new sidLists();
        public sceneLists SceneLists = new sceneLists();
        public logicResponse LogicResponse = new logicResponse();
        public securityLists SecurityLists = new securityLists();

        /// <summary>
        /// Excluded from JSON, but its changes are still forwarded like the serialized children.
        /// </summary>
        [JsonIgnore]
        public SpacesInfo spacesInfo = new SpacesInfo();
        public HomeBindList myHomeBindList = new HomeBindList();
        public AddDeviceDBKNX myAddDeviceDBToGWDriverKnx = new AddDeviceDBKNX();
        public AddDeviceDBBUS myAddDeviceDBToGWDriverBus = new AddDeviceDBBUS();
        public AddDeviceDBAIPlus myAddDeviceDBToGWDriverAiPlus = new AddDeviceDBAIPlus();
        /// <summary>
        /// No handler is attached to this collection or its items, so changes to lights are not
        /// forwarded.
        /// </summary>
        public ObservableCollection<LightBasic> myBaseLightList = new ObservableCollection<LightBasic>();
        public ObservableCollection<AKCurtainMotor> myCommonDriverConfig = new ObservableCollection<AKCurtainMotor>();
        public ObservableCollection<ZigbeeDeviceBasic> myZigbeeDeviceBasic = new ObservableCollection<ZigbeeDeviceBasic>();
        /// <summary>
        /// Backing store for IPAddressForConnectTmp; an empty or null value makes the getter fall
        /// back to the gateway's own IP address.
        /// </summary>
        private string _IPAddressForConnectTmp = "";
        #endregion
        public GateWayCommon()
        {
            // Subscriptions are made once, here, so they cover only the objects these fields hold
            // at construction time.
            myDeviceTime.PropertyChanged += MyDeviceTime_PropertyChanged;
            myDeviceLocation.PropertyChanged += MyDeviceLocation_PropertyChanged;
            objects.PropertyChanged += Objects_PropertyChanged;
            OidLists.PropertyChanged += OidLists_PropertyChanged;
            SidLists.PropertyChanged += SidLists_PropertyChanged;
            SceneLists.PropertyChanged += SceneLists_PropertyChanged;
            LogicResponse.PropertyChanged += LogicResponse_PropertyChanged;
            SecurityLists.PropertyChanged += SecurityLists_PropertyChanged;

            spacesInfo.PropertyChanged += SpacesInfo_PropertyChanged;
            myHomeBindList.PropertyChanged += MyHomeBindList_PropertyChanged;
            myAddDeviceDBToGWDriverKnx.PropertyChanged+= MyAddDeviceDBToGWDriverKnx_PropertyChanged;
            myAddDeviceDBToGWDriverAiPlus.PropertyChanged += MyAddDeviceDBToGWDriverAiPlus_PropertyChanged;
            myAddDeviceDBToGWDriverBus.PropertyChanged += MyAddDeviceDBToGWDriverBus_PropertyChanged;
            // Only items added after this point get a per-item handler; items already in the
            // collection are not hooked.
            myCommonDriverConfig.CollectionChanged += MyCommonDriverConfig_CollectionChanged;
            myZigbeeDeviceBasic.CollectionChanged += MyZigbeeDeviceBasic_CollectionChanged;
        }

        private void MyZigbeeDeviceBasic_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions attach handlers; Remove, Replace and Reset change no subscriptions,
            // so a removed item keeps its handler.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // Null entries and items of any other type are skipped.
                    if (item != null && item is ZigbeeDeviceBasic)
                    {
                        ((ZigbeeDeviceBasic)item).PropertyChanged += MyZigbeeDeviceBasi_PropertyChanged;
                    }
                }
                    
            }
        }

        /// <summary>
        /// Zigbee items raise a three-argument event, so the value passes through as the second
        /// argument instead of the owning collection.
        /// </summary>
        private void MyZigbeeDeviceBasi_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myZigbeeDeviceBasic_" + propertyname);
        }

        private void MyCommonDriverConfig_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object item in e.NewItems)
                {
                    if (item !=null && item is AKCurtainMotor)
                    {
                        ((AKCurtainMotor)item).PropertyChanged += MyAKCurtainMotor_PropertyChanged;
                    }
                }
            }
        }

        private void MyAKCurtainMotor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Uses the two-argument overload, and the sender is the individual motor rather than
            // the collection.
            NotifyPropertyChanged(sender, "myCommonDriverConfig_" + e.PropertyName);
        }

        private void MyAddDeviceDBToGWDriverAiPlus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same pattern as the other handlers: owning child object, original sender, and a
            // prefix of the field name plus an underscore.
            NotifyPropertyChanged(myAddDeviceDBToGWDriverAiPlus, sender, "myAddDeviceDBToGWDriverAiPlus_" + e.PropertyName);
        }

        /// <summary>
        /// The first argument is SecurityLists, the owning object for security changes that the
        /// prefix suggests.
        /// </summary>
        private void SecurityLists_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(SecurityLists, sender, "SecurityLists_" + e.PropertyName);
        }

        private void MyAddDeviceDBToGWDriverBus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This prefix starts with a capital "M", unlike the AiPlus handler, so listeners must
            // match the exact case.
            NotifyPropertyChanged(myAddDeviceDBToGWDriverBus, sender, "MyAddDeviceDBToGWDriverBus_" + e.PropertyName);
        }

        private void MyAddDeviceDBToGWDriverKnx_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myAddDeviceDBToGWDriverKnx, sender, "MyAddDeviceDBToGWDriverKnx_" + e.PropertyName);
        }

        private void MyHomeBindList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myHomeBindList, sender, "myHomeBindList_" + e.PropertyName);
        }

        private void SpacesInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(spacesInfo, sender, "spacesInfo_" + e.PropertyName);
        }

        private void MyDeviceLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myDeviceLocation, sender, "myDeviceLocation_" + e.PropertyName);
        }

        private void MyDeviceTime_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myDeviceTime, sender, "myDeviceTime_" + e.PropertyName);
        }

        private void LogicResponse_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(LogicResponse, sender, "LogicResponse_" + e.PropertyName);
        }

        private void SceneLists_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(SceneLists, sender, "SceneLists_" + e.PropertyName);
        }

        private void SidLists_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(SidLists, sender, "SidLists_" + e.PropertyName);
        }

        private void OidLists_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(OidLists, sender, "OidLists_" + e.PropertyName);
        }

        private void Objects_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(objects, sender, "objects_" + e.PropertyName);
        }

        /// <summary>
        /// JsonProperty makes the private field appear in the JSON, so serialized output carries
        /// the marker string "GateWayCommon".
        /// </summary>
        [JsonProperty]
        private readonly string _GateWayCommonJsonMark = "GateWayCommon";
        public string GateWayCommonJsonMark
        {
            get { return _GateWayCommonJsonMark;}
        }
        /// <summary>
        /// Live socket and receive buffer are runtime state and are kept out of the JSON.
        /// </summary>
        [JsonIgnore]
        public Socket tcpClient { get; set; }
        [JsonIgnore]
        public CustomList<byte> byteList = new CustomList<byte>();
        /// <summary>
        /// Static, so one sequence is shared by all gateways; getMessageID advances it.
        /// </summary>
        [JsonIgnore]
        public static long CurrentMessageID { get; set; }

        /// <summary>
        /// 是否展开"未分配归属"节点
        /// </summary>
        [JsonIgnore]
        public bool isZoneUnallocateSelected { get; set; }
        /// <summary>
        /// 修改IP时，无论成功与否都重新进入NetSearch界面
        /// 不成功则 IP不改变，重新进入NetSearch界面
        /// </summary>
        public bool isNeedSearchGatewayAfterChangeIP { get; set; }
        [JsonIgnore]
        public bool isUnlocalSecret { get; set; }

        /// <summary>
        /// These two IDs are serialized, unlike localSecret below.
        /// </summary>
        public long homeIdTmp { get; set; }
        public long gatewayIdTmp { get; set; }
        [JsonIgnore]
        public string localSecret { get; set; }

        public string IPAddressForConnectTmp
        {
            get
            {
                // Setting the property to null or "" restores the fallback, so the getter then
                // returns objects.ip_address again.
                if (_IPAddressForConnectTmp == "" || _IPAddressForConnectTmp == null)
                {
                    return objects.ip_address;
                }
                else
                {
                    return _IPAddressForConnectTmp;
                }
            }
            set
            {
                _IPAddressForConnectTmp = value;
            }
        }
        /// <summary>
        /// Runtime lists of Zigbee receive and search results that are not written to JSON.
        /// </summary>
        [JsonIgnore]
        public List<string> ZigbeeDeviceWhenReceive = new List<string>();
        [JsonIgnore]
        public List<ZigbeeSearchDeviceRespone> ZigbeeSearchDeviceResponeList = new List<ZigbeeSearchDeviceRespone>();
        /// <summary>
        /// Fixed buffer of 204800 bytes allocated with each instance.
        /// </summary>
        private byte[] arrayForRestore = new byte[204800];

        /// <summary>
        /// Serialized, but no change handler is attached to it.
        /// </summary>
        public ObservableCollection<DriverNameAndCode> myDriversNameAndCode = new ObservableCollection<DriverNameAndCode>();
        private GatewayTypeEnum GatewayTypeEnumTmp { get; set; }

        [JsonIgnore]
        private const int BackupMaxSendByteOnce = 10;
        private byte[] arrayDriverZipFile;
        DateTime dt1;
        DateTime dt2;
        /// <summary>
        /// “拓扑”节点全部取消选中
        /// </summary>
        public void SetAllZoneFloorRoomNodeUnSelected()
        {
            // Clears the unallocated-node flag as well as every Spaces entry in
            // spacesInfo.objects; an empty list leaves only the flag change.
            isZoneUnallocateSelected = false;
            foreach (Spaces sp in spacesInfo.objects)
                sp.isSelected = false;
        }

        /// <summary>
        /// Returns the current counter as a string and then advances it. For example, with
        /// CurrentMessageID at 5 it returns "5" and leaves 6.
        /// </summary>
        public static string getMessageID()
        {
            string message_id = CurrentMessageID.ToString();
            // Wraps instead of overflowing: long.MaxValue is returned once, and the next call
            // returns "0".
            if (CurrentMessageID < long.MaxValue)
                CurrentMessageID++;
            else
                CurrentMessageID = 0;
            return message_id;
        }
    }
}

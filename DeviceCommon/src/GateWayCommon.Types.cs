/*
 * Defines the JSON payloads exchanged with the gateway for devices (oid), logic links, security
 * blocks and the gateway's own settings, all nested in GateWayCommon. Wrapper classes derived from
 * UploadProjectInfoToClound.TopicObj carry an objects member; the observable wrappers raise a
 * notification named after the wrapper whenever that list changes, so a listener can tell which
 * topic changed. Item classes hold the gateway's fields plus bool flags such as isSaveInfo or
 * isDeleteLogic that callers set. gateWayOid works differently: its setters set the matching save
 * flag themselves when a value really changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Newtonsoft.Json;

namespace DeviceCommon
{
    /// <summary>
    /// Gateway JSON objects (topic payloads) named by the other GateWayCommon parts. Property names
    /// are the JSON keys the gateway uses. The logic classes are not taken from
    /// UploadProjectInfoToClound: there the lists are left null and typed with its own item
    /// classes, while the callers here add to new objects' lists and cast the items to these types.
    /// </summary>
    public partial class GateWayCommon : DeviceBasic
    {
        public partial class sidObject
        {
            private string _name;
            private string _spk;
            /// <summary>
            /// uids and attributes start empty rather than null, so callers can add to them right
            /// after construction.
            /// </summary>
            public ObservableCollection<string> uids = new ObservableCollection<string>();
            public ObservableCollection<UploadProjectInfoToClound.Function> attributes = new ObservableCollection<UploadProjectInfoToClound.Function>();
            public string extend { get; set; }

            public sidObject()
            {
                // Hooked in the constructor, so every sidObject, including one built through this
                // constructor by a JSON reader, runs Attributes_CollectionChanged when attributes
                // changes.
                attributes.CollectionChanged += Attributes_CollectionChanged;
            }
        }

        public partial class HomeBind
        {
            private string _uid;
            /// <summary>
            /// 空间ID
            /// </summary>
            public string uid { get { return _uid; } set { _uid = value; NotifyPropertyChanged("HomeBind"); } }

            /// <summary>
            /// Adding or removing a bound function marks the binding changed.
            /// </summary>
            private void Scenes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Replace and Move are left out: overwriting or reordering an entry in place does
                // not mark the binding changed, while Clear, which arrives as Reset, does.
                if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("HomeBind");
                }
            }

            /// <summary>
            /// Raised only through NotifyPropertyChanged below; with no subscriber the null check
            /// makes every change silent.
            /// </summary>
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
        /// A bare sid holder, used where a request needs only ids, as in SecurityBypassReadStruct.
        /// </summary>
        [Serializable]
        public class SidS
        {
            public string sid { get; set; }
        }

        #region 设备(oid)
        [Serializable]
        public class oidLists : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Unlike HomeBind, every change of objects, Replace and Move included, raises
            /// "oidLists" through the inherited NotifyPropertyChanged.
            /// </summary>
            public ObservableCollection<oidObject> objects = new ObservableCollection<oidObject>();
            public oidLists()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("oidLists");
            }
        }

        [Serializable]
        public class oidObject
        {
            public string oid { get; set; }
            public string device_mac { get; set; }
            public string device_model { get; set; }
            public string device_name { get; set; }
            public string driver_code { get; set; }
            /// <summary>
            /// 总线地址：子网号和设备号各两位十六进制，如"0102"
            /// </summary>
            public string addresses { get; set; }
            public string fw_version { get; set; }
            public string hw_version { get; set; }
            /// <summary>
            /// DeviceGuid and the two bool flags sit beside the gateway's fields; both flags start
            /// false and nothing in this class sets them.
            /// </summary>
            public Guid DeviceGuid { get; set; }
            public bool isSaveOidInfo { get; set; } = false;
            public bool isDeletOidInfo { get; set; } = false;
        }

        /// <summary>
        /// The delete requests carry ids only, one entry per oid or sid, in plain Lists that raise
        /// no notification when filled.
        /// </summary>
        [Serializable]
        public class DeleteoidStruct : UploadProjectInfoToClound.TopicObj
        {
            public List<DeleteoidObject> objects = new List<DeleteoidObject>();
        }

        [Serializable]
        public class DeleteoidObject
        {
            public string oid { get; set; }
        }

        [Serializable]
        public class DeletesidStruct : UploadProjectInfoToClound.TopicObj
        {
            public List<DeletesidObject> objects = new List<DeletesidObject>();
        }

        [Serializable]
        public class DeletesidObject
        {
            public string sid { get; set; }
        }
        #endregion

        #region 逻辑(联动)
        [Serializable]
        public class logicResponse : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Same pattern as oidLists: any change to objects raises "logicResponse".
            /// </summary>
            public ObservableCollection<LogicObject> objects = new ObservableCollection<LogicObject>();
            public logicResponse()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("logicResponse");
            }
        }

        [Serializable]
        public class LogicObject
        {
            public string sid { get; set; }
            public string name { get; set; }
            /// <summary>
            /// "true"/"false"; null is left out of the JSON sent to the gateway
            /// </summary>
            public string enable { get; set; }
            /// <summary>
            /// "and" / "or"
            /// </summary>
            public string relation { get; set; }
            public string output_delay { get; set; }
            /// <summary>
            /// cycle, input and output are created up front, so a new LogicObject serializes with
            /// an empty cycle value list and empty input and output arrays instead of nulls.
            /// </summary>
            public CycleObj cycle { get; set; } = new CycleObj();
            /// <summary>
            /// gatewayId is a number here, while gateWayOid keeps its gatewayId as a string.
            /// </summary>
            public long gatewayId { get; set; }
            public List<LogicInput> input { get; set; } = new List<LogicInput>();
            public List<LogicOutput> output { get; set; } = new List<LogicOutput>();

            public bool isSaveInfo { get; set; } = false;
            public bool isDeleteLogic { get; set; } = false;
            public bool isAndNewLogic { get; set; } = false;
            public bool isSaveLogicEnable { get; set; } = false;

            /// <summary>
            /// Deep copy made by a JSON round trip, as sidObject.Clone.
            /// </summary>
            public LogicObject Clone()
            {
                // Every member of LogicObject is public, so the flags and gatewayId are copied
                // along with sid, name and the lists; input, output and cycle come back as new
                // instances, so editing the clone leaves the original untouched.
                return JsonConvert.DeserializeObject<LogicObject>(JsonConvert.SerializeObject(this));
            }
        }

        [Serializable]
        public class LogicInput
        {
            public string sid { get; set; }
            public string condition_type { get; set; }
            /// <summary>
            /// condition and status are public fields rather than properties; Newtonsoft still
            /// reads and writes them, and they start empty.
            /// </summary>
            public List<InputFunction> condition = new List<InputFunction>();
        }

        [Serializable]
        public class LogicOutput
        {
            public string sid { get; set; }
            public string target_type { get; set; }
            public List<InputFunction> status = new List<InputFunction>();
        }

        /// <summary>
        /// key, comparator, value, data_type: same shape as the cloud's.
        /// </summary>
        [Serializable]
        public class InputFunction : UploadProjectInfoToClound.InputFunction
        {
        }

        /// <summary>
        /// type ("once", ...) and value: same shape as the cloud's, value starts empty.
        /// </summary>
        [Serializable]
        public class CycleObj : UploadProjectInfoToClound.CycleObj
        {
            public CycleObj()
            {
                // Filling value here means any new CycleObj, including the one LogicObject
                // creates, serializes an empty array rather than null, and callers can add cycle
                // values without a null check.
                value = new List<string>();
            }
        }

        [Serializable]
        public class LogicEnableObject : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Enable changes travel on their own: just sid and the enable string per logic, in a
            /// plain List.
            /// </summary>
            public List<LogicEnableObjectForUpload> objects = new List<LogicEnableObjectForUpload>();
        }

        [Serializable]
        public class LogicEnableObjectForUpload
        {
            public string sid { get; set; }
            public string enable { get; set; }
        }
        #endregion

        #region 安防
        [Serializable]
        public class securityLists : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Same pattern again: any change to objects raises "securityLists".
            /// </summary>
            public ObservableCollection<SecurityObject> objects = new ObservableCollection<SecurityObject>();
            public securityLists()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("securityLists");
            }
        }

        /// <summary>
        /// A security block: a logic block whose inputs are SecurityInput (with bypass). input is
        /// typed so the bypass survives a JSON round trip of the project.
        /// </summary>
        [Serializable]
        public class SecurityObject
        {
            public string sid { get; set; }
            public string name { get; set; }
            /// <summary>
            /// "enable"/"disable"
            /// </summary>
            public string status { get; set; }
            /// <summary>
            /// "all" / ...
            /// </summary>
            public string type { get; set; }
            public string delay { get; set; }
            public string output_delay { get; set; }
            public long gatewayId { get; set; }
            public List<SecurityInput> input { get; set; } = new List<SecurityInput>();
            /// <summary>
            /// output reuses LogicOutput, so security outputs have the same shape as logic outputs.
            /// </summary>
            public List<LogicOutput> output { get; set; } = new List<LogicOutput>();

            public bool isSaveInfo { get; set; } = false;
            public bool isDeleteLogic { get; set; } = false;
            public bool isAndNewLogic { get; set; } = false;
            public bool isSaveLogicEnable { get; set; } = false;
            /// <summary>
            /// Compared with LogicObject, SecurityObject drops enable, relation and cycle, adds
            /// status, type and delay, and has this fifth flag.
            /// </summary>
            public bool isSaveSecurityBypass { get; set; } = false;
        }

        /// <summary>
        /// Derives from LogicInput, so it keeps sid, condition_type and the condition list and adds
        /// one string.
        /// </summary>
        [Serializable]
        public class SecurityInput : LogicInput
        {
            /// <summary>
            /// 旁路
            /// </summary>
            public string bypass { get; set; }
        }

        [Serializable]
        public class securityListsForUpload : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// A plain List, so building an upload raises no notification, unlike securityLists.
            /// </summary>
            public List<SecuritObjectForUpload> objects = new List<SecuritObjectForUpload>();
        }

        /// <summary>
        /// The security block as sent to and read from the gateway, without the local flags.
        /// </summary>
        [Serializable]
        public class SecuritObjectForUpload
        {
            /// <summary>
            /// Members match SecurityObject one for one except the five flags, so JSON written from
            /// a SecurityObject reads into this type with the flags dropped, and reading it back
            /// yields flags left false.
            /// </summary>
            public string sid { get; set; }
            public string name { get; set; }
            public string status { get; set; }
            public string type { get; set; }
            public string delay { get; set; }
            public string output_delay { get; set; }
            public long gatewayId { get; set; }
            public List<SecurityInput> input { get; set; } = new List<SecurityInput>();
            public List<LogicOutput> output { get; set; } = new List<LogicOutput>();
        }

        [Serializable]
        public class SecurityBypassUploadStruct : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// The bypass upload sends only each block's sid and its inputs with their bypass
            /// values; SecurityBypassReadStruct asks by sid alone.
            /// </summary>
            public List<SecurityBypassUploadObject> objects = new List<SecurityBypassUploadObject>();
        }

        [Serializable]
        public class SecurityBypassUploadObject
        {
            public string sid { get; set; }
            public List<SecurityInput> input = new List<SecurityInput>();
        }

        [Serializable]
        public class SecurityBypassReadStruct : UploadProjectInfoToClound.TopicObj
        {
            public List<SidS> objects = new List<SidS>();
        }
        #endregion

        #region 网关
        /// <summary>
        /// The gateway's own settings ("objects" of the gateway topics). Setting one of the values
        /// that has an isSave flag to a different value marks it for saving; the receive code
        /// clears the flag after taking the gateway's value.
        /// </summary>
        [Serializable]
        public class gateWayOid : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields exist only for values whose change must be saved; the auto-properties
            /// below (oid, model, versions, ids and the rest) carry no flag and no notification.
            /// </summary>
            private string _device_mac;
            private string _dhcp;
            private string _remote;
            private string _master;
            private string _ip_address;
            private string _ip_gateway;
            private string _netmask;
            private string _dns1;
            private string _dns2;
            private string _group_name;
            private string _project_name;
            private string _user_account;
            private string _server_addr;

            public string oid { get; set; }
            public string device_model { get; set; }
            public string device_name { get; set; }
            public string hw_version { get; set; }
            public string fw_version { get; set; }
            public string ip_mac { get; set; }
            public string homeId { get; set; }
            public string gatewayId { get; set; }
            public string gatewayType { get; set; }
            public string connected { get; set; }
            public string isLocalEncrypt { get; set; }
            public string spkType { get; set; }
            /// <summary>
            /// master_info and slaver_list start null, unlike the lists in the other classes here.
            /// </summary>
            public MasterInfo master_info { get; set; }
            public List<SlaveGatewayAcessResponeObject> slaver_list { get; set; }

            /// <summary>
            /// Strings compare by value, so assigning the same text changes nothing; a real change,
            /// null to text or text to null included, sets the flag and raises "gateWayOid", not
            /// the property's own name. Example: dhcp "0" then "1" sets isSavedhcp; a second "1"
            /// leaves everything as it is.
            /// </summary>
            public string device_mac { get { return _device_mac; } set { if (_device_mac != value) { _device_mac = value; isSavedevice_mac = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string dhcp { get { return _dhcp; } set { if (_dhcp != value) { _dhcp = value; isSavedhcp = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string remote { get { return _remote; } set { if (_remote != value) { _remote = value; isSaveremote = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string master { get { return _master; } set { if (_master != value) { _master = value; isSavemaster = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string ip_address { get { return _ip_address; } set { if (_ip_address != value) { _ip_address = value; isSaveip_address = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string ip_gateway { get { return _ip_gateway; } set { if (_ip_gateway != value) { _ip_gateway = value; isSaveip_gateway = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string netmask { get { return _netmask; } set { if (_netmask != value) { _netmask = value; isSavenetmask = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string dns1 { get { return _dns1; } set { if (_dns1 != value) { _dns1 = value; isSavedns1 = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string dns2 { get { return _dns2; } set { if (_dns2 != value) { _dns2 = value; isSavedns2 = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string group_name { get { return _group_name; } set { if (_group_name != value) { _group_name = value; isSavegroup_name = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string project_name { get { return _project_name; } set { if (_project_name != value) { _project_name = value; isSaveproject_name = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string user_account { get { return _user_account; } set { if (_user_account != value) { _user_account = value; isSaveuser_account = true; NotifyPropertyChanged("gateWayOid"); } } }
            public string server_addr { get { return _server_addr; } set { if (_server_addr != value) { _server_addr = value; isSaveserver_addr = true; NotifyPropertyChanged("gateWayOid"); } } }

            // Declared after the values so that a project read back from JSON keeps the saved flags.
            public bool isSavedevice_mac { get; set; }
            /// <summary>
            /// The flags are plain auto-properties: setting or clearing one raises no notification,
            /// and nothing in this class clears them.
            /// </summary>
            public bool isSavedhcp { get; set; }
            public bool isSaveremote { get; set; }
            public bool isSavemaster { get; set; }
            public bool isSaveip_address { get; set; }
            public bool isSaveip_gateway { get; set; }
            public bool isSavenetmask { get; set; }
            public bool isSavedns1 { get; set; }
            public bool isSavedns2 { get; set; }
            public bool isSavegroup_name { get; set; }
            public bool isSaveproject_name { get; set; }
            public bool isSaveuser_account { get; set; }
            public bool isSaveserver_addr { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Serializable]
        public class ResetDevice : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// objects is one object here, not a list, so a reset carries a single device_mac;
            /// ResetDeviceWithSecret adds Secret beside it.
            /// </summary>
            public ResetDeviceInfo objects { get; set; }
        }

        [Serializable]
        public class ResetDeviceInfo
        {
            public string device_mac { get; set; }
        }

        [Serializable]
        public class ResetDeviceWithSecret : UploadProjectInfoToClound.TopicObj
        {
            public MacWithSecret objects { get; set; }
        }

        [Serializable]
        public class MacWithSecret
        {
            public string device_mac { get; set; }
            public string Secret { get; set; }
        }

        [Serializable]
        public class PositioningDeviceInfo : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Positioning also sends one object: the mac plus duration_time.
            /// </summary>
            public PositioningDevice objects { get; set; }
        }

        [Serializable]
        public class PositioningDevice
        {
            public string device_mac { get; set; }
            /// <summary>
            /// 定位持续时间(秒)
            /// </summary>
            public int duration_time { get; set; }
        }
        #endregion
    }
}

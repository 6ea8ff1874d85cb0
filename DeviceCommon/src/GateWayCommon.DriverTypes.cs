/*
 * Defines the data models that the gateway configuration serializes with Newtonsoft JSON: KNX
 * address lists, bus device lists, driver settings and UI layouts, slave-gateway and scene
 * messages, and Zigbee messages. The editable models implement change notification and pass it
 * upward. Collection handlers hook items as they are added, and item or collection changes are
 * raised again on the parent, mostly under the name "Info", so a listener on the top object hears
 * about edits anywhere below it. Several top-level messages derive from
 * UploadProjectInfoToClound.TopicObj and raise changes through its inherited NotifyPropertyChanged
 * overloads. Helper properties turn four-hex-digit group addresses into slash-separated text, and
 * JsonIgnore keeps that derived text out of the JSON. The remaining classes are plain property
 * bags with no behavior.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
namespace DeviceCommon
{
    public partial class GateWayCommon:DeviceBasic
    {
        #region KNX
        public partial class AddDeviceDBKNXObjects:INotifyPropertyChanged
        {
            /// <summary>
            /// Setting name raises PropertyChanged with the name "Info" rather than "name", so
            /// listeners treat it as a general change notice.
            /// </summary>
            public string name { get { return _name; } set { _name = value; NotifyPropertyChanged("Info"); } }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged only when at least one handler is attached; with no
            /// subscribers the call does nothing.
            /// </summary>
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }


        /// <summary>
        /// Holds one KNX address entry: write and read group-address lists of four-hex-digit
        /// strings, write and read parameter lists, a name, and a type string that defaults to "1".
        /// An edit to a list, to a parameter inside a list, or to name or type surfaces as one
        /// "Info" PropertyChanged on this object.
        /// </summary>
        [System.Serializable]
        public class Addr_listNew:INotifyPropertyChanged
        {
            string _name = "";
            public ObservableCollection<string> write_group_addr = new ObservableCollection<string>();
            public ObservableCollection<string> read_group_addr = new ObservableCollection<string>();
            string _type = "1";
            public ObservableCollection<knxAddressParam> write_para = new ObservableCollection<knxAddressParam>();
            public ObservableCollection<knxAddressParam> read_para = new ObservableCollection<knxAddressParam>();

            /// <summary>
            /// The subscriptions cover only the collection instances created by the field
            /// initializers. Assigning a new collection to one of these public fields leaves that
            /// collection unobserved.
            /// </summary>
            public Addr_listNew()
            {
                write_group_addr.CollectionChanged += Write_group_addr_CollectionChanged;
                // Both group-address lists share one handler because they only need the "Info"
                // notice; the strings they hold carry no events of their own.
                read_group_addr.CollectionChanged += Write_group_addr_CollectionChanged;
                write_para.CollectionChanged += Write_para_CollectionChanged;
                read_para.CollectionChanged += Read_para_CollectionChanged;
            }
            /// <summary>
            /// Only Add actions hook the new knxAddressParam items, so a later parameter edit
            /// bubbles up as "Info". Remove, Replace, Move and Reset hook nothing but still raise
            /// "Info" below.
            /// </summary>
            void Read_para_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        // Null entries and objects of any other type are skipped instead of
                        // throwing.
                        if (c!=null&&c is knxAddressParam)
                        {
                            (c as knxAddressParam).PropertyChanged += Read_para_PropertyChanged;
                        }
                    }
                }
                // Raised for every action, including Move and Replace, so the owner hears of any
                // reorder or swap as well as additions.
                NotifyPropertyChanged("Info");
            }

            /// <summary>
            /// Mirrors Read_para_CollectionChanged for the write parameter list, attaching
            /// Write_para_PropertyChanged to each added item.
            /// </summary>
            void Write_para_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        if (c != null && c is knxAddressParam)
                        {
                            (c as knxAddressParam).PropertyChanged += Write_para_PropertyChanged;
                        }
                    }
                }
                NotifyPropertyChanged("Info");
            }
            /// <summary>
            /// The inner property name (knxAddressParam raises "knxAddressParam") is dropped and
            /// replaced by "Info", so listeners on this object see one uniform name.
            /// </summary>
            void Read_para_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            void Write_para_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            /// <summary>
            /// Fires for every change to either group-address list, so despite its name it also
            /// serves read_group_addr.
            /// </summary>
            void Write_group_addr_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            /// <summary>
            /// The old value is not compared, so assigning the same string again still raises
            /// "Info".
            /// </summary>
            public string name { get { return _name; } set { _name = value; NotifyPropertyChanged("Info"); } }
            /// <summary>
            /// Derived display text, excluded from JSON so that only the raw hex strings in
            /// write_group_addr are stored.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public string strKNXFomatWriteGroupAddr
            {
                // Each four-character hex entry becomes main/middle/sub: the top five bits of the
                // first byte, its low three bits, then the second byte. For example, "0A03" gives
                // high byte 0x0A = 10, 10 >> 3 = 1, 10 & 7 = 2, low byte 3, so "1/2/3". Entries
                // that are null or not exactly four characters are skipped. A four-character entry
                // with non-hex characters makes Convert.ToByte throw FormatException.
                get
                {
                    string result = "";
                    if (write_group_addr.Count > 0)
                    {
                        foreach (string write_group_addr_temp in write_group_addr)
                        {
                            if (write_group_addr_temp!= null && write_group_addr_temp.Length == 4)
                            {
                                var Hbyte = Convert.ToByte(write_group_addr_temp.Substring(0, 2), 16);
                                var Lbyte = Convert.ToByte(write_group_addr_temp.Substring(2, 2), 16);
                                result += ((Hbyte >> 3)).ToString() + "/" + ((Hbyte & 0x07)).ToString() + "/" + (Lbyte).ToString()+",";
                            }
                        }

                        // Strips the trailing comma left by the loop: ["0A03","0901"] builds
                        // "1/2/3,1/1/1," and returns "1/2/3,1/1/1". If every entry was skipped,
                        // the result stays empty.
                        if (result.Length>1)
                            result = result.Substring(0, result.Length - 1);
                    }
                    return result;
                }
            }
            /// <summary>
            /// Applies the same conversion as strKNXFomatWriteGroupAddr to read_group_addr, and is
            /// likewise excluded from JSON.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public string strKNXFomatReadGroupAddr
            {
                get
                {
                    string result = "";
                    if (read_group_addr.Count > 0)
                    {
                        foreach (string read_group_addr_temp in read_group_addr)
                        {
                            if (read_group_addr_temp != null && read_group_addr_temp.Length == 4)
                            {
                                var Hbyte = Convert.ToByte(read_group_addr_temp.Substring(0, 2), 16);
                                var Lbyte = Convert.ToByte(read_group_addr_temp.Substring(2, 2), 16);
                                result += ((Hbyte >> 3)).ToString() + "/" + ((Hbyte & 0x07)).ToString() + "/" + (Lbyte).ToString() + ",";
                            }
                        }

                        if (result.Length > 1)
                            result = result.Substring(0, result.Length - 1);
                    }
                    return result;
                }
            }
            /// <summary>
            /// Like name, every assignment raises "Info" whether or not the value changed.
            /// </summary>
            public string type { get { return _type; } set { _type = value; NotifyPropertyChanged("Info"); } }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// One parameter bound to its own group-address list, with value, off_value, on_value and
        /// unit strings; unit defaults to "1byte". Its setters and list changes raise
        /// PropertyChanged named "knxAddressParam", which an owning Addr_listNew turns into "Info".
        /// </summary>
        [System.Serializable]
        public class knxAddressParam : INotifyPropertyChanged
        {
            string _value = "";
            string _off_value = "";
            string _on_value = "";
            string _unit = "1byte";
            public ObservableCollection<string> group_addr = new ObservableCollection<string>();
            public knxAddressParam()
            {
                group_addr.CollectionChanged += Group_addr_CollectionChanged;
            }

            /// <summary>
            /// Every list action, including Remove and Reset, raises a change, so an owning
            /// Addr_listNew hears when addresses are added, removed or cleared.
            /// </summary>
            void Group_addr_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("knxAddressParam");
            }

            /// <summary>
            /// Uses the same main/middle/sub conversion as Addr_listNew. For example, "1F10"
            /// becomes "3/7/16": 0x1F = 31, 31 &gt;&gt; 3 = 3, 31 &amp; 7 = 7, 0x10 = 16.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public string strKNXFomatGroupAddr
            {
                get
                {
                    string result = "";
                    if (group_addr.Count > 0)
                    {
                        foreach (string group_addr_temp in group_addr)
                        {
                            if (group_addr_temp != null && group_addr_temp.Length == 4)
                            {
                                var Hbyte = Convert.ToByte(group_addr_temp.Substring(0, 2), 16);
                                var Lbyte = Convert.ToByte(group_addr_temp.Substring(2, 2), 16);
                                result += ((Hbyte >> 3)).ToString() + "/" + ((Hbyte & 0x07)).ToString() + "/" + (Lbyte).ToString() + ",";
                            }
                        }
                        if (result.Length > 1)
                            result = result.Substring(0, result.Length - 1);
                    }
                    return result;
                }
            }
            /// <summary>
            /// name is a plain auto-property and raises no notification, unlike the four strings
            /// below it.
            /// </summary>
            public string name { get; set; }
            public string value { get { return _value; } set { _value = value; NotifyPropertyChanged("knxAddressParam"); } }
            public string off_value { get { return _off_value; } set { _off_value = value; NotifyPropertyChanged("knxAddressParam"); } }
            public string on_value { get { return _on_value; } set { _on_value = value; NotifyPropertyChanged("knxAddressParam"); } }
            public string unit { get { return _unit; } set { _unit = value; NotifyPropertyChanged("knxAddressParam"); } }

              public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region 总线设备类型
        /// <summary>
        /// Describes one bus device with sid, network and device ids, channel, src and spk strings,
        /// an attrs block and a function list. Only changes to the function collection, or
        /// PropertyChanged raised by a BusDriverFunction in it, reach listeners as "Info". Setting
        /// the scalar properties or the attrs members raises nothing.
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBBUSObjects : INotifyPropertyChanged
        {
            public string sid { get; set; }
            public string name { get; set; }
            public string net_id { get; set; }
            public string dev_id { get; set; }
            public string channel { get; set; }
            public string src { get; set; }
            public string spk { get; set; }
            public BusDriverObjectattrs attrs = new BusDriverObjectattrs();
            public ObservableCollection<BusDriverFunction> function = new ObservableCollection<BusDriverFunction>();
            /// <summary>
            /// SetEvent runs from the constructor so that the function collection is observed from
            /// the start.
            /// </summary>
            public AddDeviceDBBUSObjects()
            {
                SetEvent();
            }
            void SetEvent()
            {
                function.CollectionChanged += Attrs_CollectionChanged;
            }

            /// <summary>
            /// Add hooks each new BusDriverFunction and raises "Info" once for the whole batch.
            /// Remove and Reset only raise "Info". Replace and Move raise nothing, and replacement
            /// items are not hooked.
            /// </summary>
            void Attrs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        if (c != null && c is BusDriverFunction)
                        {
                            (c as BusDriverFunction).PropertyChanged += AddDeviceDBKNXObjects_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("Info");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }

            /// <summary>
            /// Serves BusDriverFunction items despite its name; it ignores the inner property name
            /// and raises "Info" again.
            /// </summary>
            void AddDeviceDBKNXObjects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Has the same serialized shape as AddDeviceDBBUSObjects but no event wiring, so its
        /// members raise no notifications.
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBBUSObjectsForUpload
        {
            public AddDeviceDBBUSObjectsForUpload()
            {
            }

            public string sid { get; set; }
            public string name { get; set; }
            public string net_id { get; set; }
            public string dev_id { get; set; }
            public string channel { get; set; }
            public string src { get; set; }
            public string spk { get; set; }
            public BusDriverObjectattrs attrs = new BusDriverObjectattrs();
            public ObservableCollection<BusDriverFunction> function = new ObservableCollection<BusDriverFunction>();
        }

        /// <summary>
        /// Address block holding net_id, dev_id and channel as strings. It raises no change events,
        /// so edits to it go unnoticed by AddDeviceDBBUSObjects.
        /// </summary>
        [System.Serializable]
        public class BusDriverObjectattrs
        {
            public BusDriverObjectattrs()
            {
            }

            public string net_id { get; set; }
            public string dev_id { get; set; }
            public string channel { get; set; }
        }

        /// <summary>
        /// Holds the name and data type of one function. Its auto-properties never call
        /// NotifyPropertyChanged, so the PropertyChanged event that AddDeviceDBBUSObjects
        /// subscribes to fires only when that protected method is called, for example from a
        /// derived class.
        /// </summary>
        [System.Serializable]
        public class BusDriverFunction
        {
            public string name { get; set; }
            public string data_type { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region aiPlus设备
        /// <summary>
        /// Top-level message that adds driver_name, a save flag and one AddDeviceDBAIPlusObj to the
        /// inherited TopicObj members. Changes to projectId or roomuuid inside objects are raised
        /// again through the inherited NotifyPropertyChanged as "Info".
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBAIPlus : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// The subscription is tied to the instance created by the field initializer; if
            /// objects is assigned another instance, that instance's changes are not forwarded.
            /// </summary>
            public AddDeviceDBAIPlus()
            {
                objects.PropertyChanged += Objects_PropertyChanged;
            }

            void Objects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            public string driver_name { get; set; }
            public AddDeviceDBAIPlusObj objects = new AddDeviceDBAIPlusObj();
            public bool isSaveAddDeviceDBAIPlusInfo { get; set; }
        }
        /// <summary>
        /// Holds projectId and roomuuid, both defaulting to empty strings. Unlike most models here,
        /// each setter raises its own property name rather than "Info".
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBAIPlusObj:INotifyPropertyChanged
        {
            string _projectId = "";
            public string projectId { get { return _projectId; } set { _projectId = value; NotifyPropertyChanged("projectId"); } }
            string _roomuuid = "";
            public string roomuuid { get { return _roomuuid; } set { _roomuuid = value; NotifyPropertyChanged("roomuuid"); } }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region 总线设备
        /// <summary>
        /// Top-level message carrying driver_name, a save flag and a list of AddDeviceDBBUSObjects.
        /// Added devices are hooked, and their changes are forwarded with the device passed
        /// alongside "Info" through the inherited two-argument NotifyPropertyChanged.
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBBUS : UploadProjectInfoToClound.TopicObj
        {
            public AddDeviceDBBUS()
            {
                objects.CollectionChanged += Devices_CollectionChanged;
            }
            /// <summary>
            /// Add forwards each added device separately, so listeners get one notice per item,
            /// each with that item. Remove and Reset raise a single "Info" with no item. Replace
            /// and Move raise nothing and leave replacement items unhooked.
            /// </summary>
            void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        if (c != null && c is AddDeviceDBBUSObjects)
                        {
                            (c as AddDeviceDBBUSObjects).PropertyChanged += AddDeviceDBKNX_PropertyChanged;
                            NotifyPropertyChanged(c,"Info");
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }

            /// <summary>
            /// sender is the AddDeviceDBBUSObjects whose function list changed, so the forwarded
            /// notice names which device was edited.
            /// </summary>
            void AddDeviceDBKNX_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(sender,"Info");
            }

            public string driver_name { get; set; }
            public ObservableCollection<AddDeviceDBBUSObjects> objects = new ObservableCollection<AddDeviceDBBUSObjects>();
            public bool isSaveAddDeviceDBBUSInfo { get; set; }
        }

        /// <summary>
        /// Plain counterpart of AddDeviceDBBUS with AddDeviceDBBUSObjectsForUpload items. No
        /// handlers are attached, so building or editing it raises no notifications.
        /// </summary>
        [System.Serializable]
        public class AddDeviceDBBUSForUpload : UploadProjectInfoToClound.TopicObj
        {
            public string driver_name { get; set; }
            public ObservableCollection<AddDeviceDBBUSObjectsForUpload> objects
                = new ObservableCollection<AddDeviceDBBUSObjectsForUpload>();
            public bool isSaveAddDeviceDBBUSInfo { get; set; }
        }
        #endregion

        #region 冷凝窗帘电机
        /// <summary>
        /// Top-level message with driver_name, a save flag and one AKCurtainMotorObject.
        /// isDriverConfig is excluded from JSON, so it stays a local flag that is never sent or
        /// read back.
        /// </summary>
        [System.Serializable]
        public class AKCurtainMotor: UploadProjectInfoToClound.TopicObj
        {
            public string driver_name { get; set; }
            public bool isSaveDriverInfo { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            public bool isDriverConfig { get; set; }
            public AKCurtainMotorObject objects = new AKCurtainMotorObject();
            public AKCurtainMotor()
            {
                objects.PropertyChanged += Objects_PropertyChanged;
            }
            /// <summary>
            /// Unlike the other wrappers, this one passes the inner property name through
            /// unchanged. AKCurtainMotorObject's own code only raises "Info", so that is the name
            /// that arrives here.
            /// </summary>
            void Objects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(e.PropertyName);
            }
        }
        #endregion

        #region 冷凝
        /// <summary>
        /// Holds a basic list of DriverBasicInfoDefine and a device list of
        /// DriverChannelInfoDefine. Both lists hook added items, and item changes or list Add,
        /// Remove or Reset actions are reported upward as "Info".
        /// </summary>
        [System.Serializable]
        public class AKCurtainMotorObject:INotifyPropertyChanged
        {
            public ObservableCollection<DriverBasicInfoDefine> basic = new ObservableCollection<DriverBasicInfoDefine>();
            public ObservableCollection<DriverChannelInfoDefine> device = new ObservableCollection<DriverChannelInfoDefine>();
            public AKCurtainMotorObject()
            {
                basic.CollectionChanged += Basic_CollectionChanged;
                device.CollectionChanged += Device_CollectionChanged;
            }
            /// <summary>
            /// Add hooks each new channel and raises "Info" once per batch. Remove and Reset raise
            /// "Info" only. Replace and Move raise nothing and leave replacement items unhooked.
            /// </summary>
            void Device_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        if (c != null && c is DriverChannelInfoDefine)
                        {
                            (c as DriverChannelInfoDefine).PropertyChanged += AKCurtainMotorObject_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("Info");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }
            /// <summary>
            /// Follows the same pattern as Device_CollectionChanged for DriverBasicInfoDefine
            /// items; both lists share AKCurtainMotorObject_PropertyChanged.
            /// </summary>
            void Basic_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object c in e.NewItems)
                    {
                        if (c != null && c is DriverBasicInfoDefine)
                        {
                            (c as DriverBasicInfoDefine).PropertyChanged += AKCurtainMotorObject_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("Info");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }

            void AKCurtainMotorObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Wraps one BasicDriverValueDefine and turns any change in it into "Info", which
        /// AKCurtainMotorObject then forwards.
        /// </summary>
        public class DriverBasicInfoDefine:INotifyPropertyChanged
        {
            public BasicDriverValueDefine value = new BasicDriverValueDefine();

            public DriverBasicInfoDefine()
            {
                value.PropertyChanged += Value_PropertyChanged;
            }
            void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// One channel entry. channel, type, sid and name are plain and raise nothing, while
        /// changes to value or to the integer group list raise "Info".
        /// </summary>
        public class DriverChannelInfoDefine:INotifyPropertyChanged
        {
            public string channel { get; set; }
            public string type { get; set; }
            public string sid { get; set; }
            public string name { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
            public ChannelDriverValueDefine value = new ChannelDriverValueDefine();
            public ObservableCollection<int> group = new ObservableCollection<int>();
            public DriverChannelInfoDefine()
            {
                value.PropertyChanged += Value_PropertyChanged;
                group.CollectionChanged += Group_CollectionChanged;
            }

            /// <summary>
            /// Raised for every action on group, including Move and Replace, not just Add and
            /// Remove.
            /// </summary>
            void Group_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Six string settings defaulting to empty, each raising "Info" on set. scene_num is a
        /// plain auto-property that starts as null and raises nothing when changed.
        /// </summary>
        [System.Serializable]
        public class BasicDriverValueDefine:INotifyPropertyChanged
        {
            string _current = "";
            string _interval = "";
            string _baudrate = "";
            string _stopbit = "";
            string _paritybit = "";
            string _port = "";

            public string current { get { return _current; } set { _current = value; NotifyPropertyChanged("Info"); } }
            public string interval { get { return _interval; } set { _interval = value; NotifyPropertyChanged("Info"); } }
            public string baudrate { get { return _baudrate; } set { _baudrate = value; NotifyPropertyChanged("Info"); } }
            public string stopbit { get { return _stopbit; } set { _stopbit = value; NotifyPropertyChanged("Info"); } }
            public string paritybit { get { return _paritybit; } set { _paritybit = value; NotifyPropertyChanged("Info"); } }
            public string port { get { return _port; } set { _port = value; NotifyPropertyChanged("Info"); } }
            public string scene_num { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Per-channel values; every setter raises "Info". current and ID1 to ID3 default to empty
        /// strings, while coolSid, heatSid and the *_reg and *_CC fields start as null, so readers
        /// must handle both empty and null.
        /// </summary>
        [System.Serializable]
        public class ChannelDriverValueDefine:INotifyPropertyChanged
        {
            public string current { get { return _current; } set { _current = value; NotifyPropertyChanged("Info"); } }
            string _current = "";
            public string ID1 { get { return _ID1; } set { _ID1 = value; NotifyPropertyChanged("Info"); } }
            string _ID1 = "";
            public string ID2 { get { return _ID2; } set { _ID2 = value; NotifyPropertyChanged("Info"); } }
            string _ID2 = "";
            public string ID3 { get { return _ID3; } set { _ID3 = value; NotifyPropertyChanged("Info"); } }
            string _ID3 = "";
            string _coolSid;
            public string coolSid { get { return _coolSid; } set { _coolSid = value; NotifyPropertyChanged("Info"); } }
            string _heatSid;
            public string heatSid { get { return _heatSid; } set { _heatSid = value; NotifyPropertyChanged("Info"); } }

            string _room_temp_reg; 
            public string room_temp_reg { get { return  _room_temp_reg; } set {  _room_temp_reg = value; NotifyPropertyChanged("Info"); } }

            string _room_humidity_reg; 
            public string room_humidity_reg { get { return  _room_humidity_reg; } set {  _room_humidity_reg = value; NotifyPropertyChanged("Info"); } }

            string _surface_temp_reg; 
            public string surface_temp_reg { get { return  _surface_temp_reg; } set {  _surface_temp_reg = value; NotifyPropertyChanged("Info"); } }
            string _room_temp_CC; 
            public string room_temp_CC { get { return  _room_temp_CC; } set {  _room_temp_CC = value; NotifyPropertyChanged("Info"); } }

            string _room_humidity_CC; 
            public string room_humidity_CC { get { return  _room_humidity_CC; } set {  _room_humidity_CC = value; NotifyPropertyChanged("Info"); } }
            string _surface_temp_CC; 
            public string surface_temp_CC { get { return  _surface_temp_CC; } set {  _surface_temp_CC = value; NotifyPropertyChanged("Info"); } }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        #region 驱动UI
        /// <summary>
        /// Describes a driver's UI with a brand and driver name, a list of basic entries and one
        /// channel section. No member is initialized, so basic and channel are null until assigned
        /// or filled by deserialization.
        /// </summary>
        [System.Serializable]
        public class DriverUIDefine
        {
            public string brand { get; set; }
            public string driver_name { get; set; }
            public List<DriverBasicUIInfo> basic { get; set; }
            public DriverChannelUIInfo channel { get; set; }
        }
        /// <summary>
        /// Channel section layout: a layout type, two title strings, a UIConnectedId and the param
        /// list of value definitions. param is null until set.
        /// </summary>
        [System.Serializable]
        public class DriverChannelUIInfo
        {
            public string ChannelLayOutType { get; set; }
            public string TitleCh { get; set; }
            public string TitleEh { get; set; }
            public string UIConnectedId { get; set; }
            public List<DriverUIValueDefine> param { get; set; }
        }
        /// <summary>
        /// One basic entry that pairs define, UIConnectedId and line with a single
        /// DriverUIValueDefine, which is null until set.
        /// </summary>
        [System.Serializable]
        public class DriverBasicUIInfo
        {
            public string define { get; set; }
            public string UIConnectedId { get; set; }
            public string line { get; set; }
            public DriverUIValueDefine value { get; set; }
        }

        /// <summary>
        /// Describes one editable value: identifiers, a range, a step and a default as strings
        /// (min, max, stepvalue, defaultValue), plus data type, unit, nameEn/nameCh and
        /// itemsEn/itemsCh. Numeric limits are strings, so callers must parse them. isLoadSidList
        /// is false and the item lists are null unless set.
        /// </summary>
        [System.Serializable]
        public class DriverUIValueDefine
        {
            public string UIConnectedId { get; set; }
            public string line { get; set; }
            public string bindValue { get; set; }
            public bool isLoadSidList { get; set; }
            public string define { get; set; }
            public string min { get; set; }
            public string max { get; set; }
            public string defaultValue { get; set; }
            public string stepvalue { get; set; }
            public string data_type { get; set; }
            public string unit { get; set; }
            public string nameEn { get; set; }
            public string nameCh { get; set; }
            public List<string> itemsEn { get; set; }
            public List<string> itemsCh { get; set; }
        }
        #endregion

        #region 从网关接入
        /// <summary>
        /// TopicObj message whose objects carry spk and time strings; objects starts as an empty
        /// instance, never null.
        /// </summary>
        [System.Serializable]
        public class SlaveGatewayAcess:UploadProjectInfoToClound.TopicObj
        {
            public SlaveGatewayAcessObject objects = new SlaveGatewayAcessObject();
        }

        /// <summary>
        /// Flat record of ip, gwId, connected, oid and mac, all strings, with connected included.
        /// </summary>
        [System.Serializable]
        public class MasterInfo
        {
            public string ip { get; set; }
            public string gwId { get; set; }
            public string connected { get; set; }
            public string oid { get; set; }
            public string mac { get; set; }
        }

        /// <summary>
        /// Flat record of device_mac, oid, device_online and ip, all strings, with no change
        /// notification.
        /// </summary>
        [System.Serializable]
        public class SlaveGatewayAcessResponeObject
        {
            public string device_mac { get; set; }
            public string oid { get; set; }
            public string device_online { get; set; }
            public string ip { get; set; }
        }
        [System.Serializable]
        public class SlaveGatewayAcessObject
        {
            public string spk { get; set; }
            public string time { get; set; }
        }
        #endregion
       
        #region 自动删除指定场景
        /// <summary>
        /// TopicObj message that lists scenes by sid. The list starts empty, so an unfilled message
        /// serializes an empty array rather than null.
        /// </summary>
        [System.Serializable]
        public class GetSingleSceneTarget : UploadProjectInfoToClound.TopicObj
        {
            public  List<GetSingleSceneTargetObj> objects = new List<GetSingleSceneTargetObj>();
        }

        [System.Serializable]
        public class GetSingleSceneTargetObj
        {
            public string sid { get; set; }
        }
        #endregion

        #region 创建场景信息
        /// <summary>
        /// TopicObj message holding sceneObjForUplpoad entries; the list starts empty rather than
        /// null.
        /// </summary>
        [System.Serializable]
        public class CreatSceneInfo : UploadProjectInfoToClound.TopicObj
        {
            public List<sceneObjForUplpoad> objects = new List<sceneObjForUplpoad>();
        }
        #endregion

        #region 删除场景
        /// <summary>
        /// TopicObj message that lists DeletesceneObj entries by sid; the list starts empty rather
        /// than null.
        /// </summary>
        [System.Serializable]
        public class DeleteScene : UploadProjectInfoToClound.TopicObj
        {
            public  List<DeletesceneObj> objects = new List<DeletesceneObj>();
        }

        [System.Serializable]
        public class DeletesceneObj
        {
            public string sid { get; set; }
        }
        #endregion

        #region zigbee设备
        /// <summary>
        /// zigbee设备类上传。
        /// </summary>
        [System.Serializable]
        public class ZigbeePrimordialBasic : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Cluster_ID and Command are ints and stay 0 until set, so a message sent without them
            /// carries zeros.
            /// </summary>
            public int Cluster_ID { get; set; }
            public int Command { get; set; }
        }
        /// <summary>
        /// 接入设备类上传
        /// </summary>
        [System.Serializable]
        public class ZigbeeDeviceAccess : ZigbeePrimordialBasic
        {
            /// <summary>
            /// Data is created with the object, so Data.Time can be set without a null check; the
            /// member name Data is the key used in JSON.
            /// </summary>
            public ZigbeeDeviceAccessDtata Data = new ZigbeeDeviceAccessDtata();
        }
        /// <summary>
        /// 接入设备data数据上传
        /// </summary>
        [System.Serializable]
        public class ZigbeeDeviceAccessDtata
        {
            /// <summary>
            /// Time is an int and stays 0 unless set.
            /// </summary>
            public int Time { get; set; }
        }
        /// <summary>
        /// 搜索设备网关响应上传
        /// </summary>
        [System.Serializable]
        public class ZigbeeSearchDeviceRespone
        {
            public string DeviceAddr { get; set; }
            public int Data_ID { get; set; }
            /// <summary>
            /// data is created with the object, so IsNew and NwkAddr can be read without a null
            /// check even when the input has no data member.
            /// </summary>
            public ZigbeeAccessData data = new ZigbeeAccessData();
        }
        /// <summary>
        /// zigbee搜索设备网关响应data数据
        /// </summary>
        [System.Serializable]
        public partial class ZigbeeAccessData
        {
            /// <summary>
            /// IsNew is an int, not a bool, and NwkAddr is a string; when absent from input they
            /// keep their defaults of 0 and null.
            /// </summary>
            public int IsNew { get; set; }
            public string NwkAddr { get; set; }
        }
        #endregion
    }
}

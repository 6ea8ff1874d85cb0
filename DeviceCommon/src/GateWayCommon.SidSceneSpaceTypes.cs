using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using CommonUserControl;
using DeviceCommon;
using MQTTnet;
using Newtonsoft.Json;

namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        public partial class sidObject : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Raises a "sidObject" notification when items are added or removed, or when the
            /// collection is reset. Move and Replace actions pass through without raising anything.
            /// </summary>
            private void Attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Remove)
                {
                    NotifyPropertyChanged("sidObject");
                }
            }
            /// <summary>
            /// Marked JsonIgnore, so it is left out of JSON and out of Clone. It is recomputed from
            /// the current object on every read.
            /// </summary>
            [JsonIgnore]
            public string FunctionType
            {
                get
                {
                    return CommonFunction.GetFunctionType(this);
                }
            }
            /// <summary>
            /// Marked JsonIgnore and computed from sid on each read, so it is never stored or
            /// copied as a separate value.
            /// </summary>
            [JsonIgnore]
            public int Channel
            {
                get
                {
                    int lvTmp = 0;
                    // The channel is the four characters at offsets 20 to 23 of sid, read as
                    // hexadecimal. For example, "001A" in that range gives 26. A null sid, or one
                    // shorter than 24 characters, gives 0. Non-hex characters in that range make
                    // Convert.ToInt32 throw a FormatException.
                    if (sid != null && sid.Length >= 24)
                    {
                        lvTmp = Convert.ToInt32(sid.Substring(20, 4), 16);
                    }
                    return lvTmp;
                }
            }

            /// <summary>
            /// Finds the zone text for this function block through the project's home bindings. A
            /// binding whose functions include this sid supplies a space uid, and the space with
            /// that uid is turned into its full hyphen-joined path by GetZoneAllName.
            /// </summary>
            public string StrZone(GateWayCommon GateWayCommonTmp)
            {
                // Fallback text from the language list. It is returned unchanged when no binding
                // lists this sid or when no space matches the binding's uid.
                string lvTmp = ControlCommonCscont.myLanguageList[1447].CurrentDisplay;
                // Only the first matching binding counts. If the same sid appears in several
                // bindings, the later ones are never looked at.
                var Bind = GateWayCommonTmp.myHomeBindList.objects.Where(delegate (HomeBind p) { return (p.functions.Select(delegate (SidS f) { return f.sid; }).Contains(sid)); }).FirstOrDefault();
                if (Bind != null)
                {
                    var Building = GateWayCommonTmp.spacesInfo.objects.Where(delegate (Spaces p) { return (p.uid == Bind.uid); }).FirstOrDefault();
                    // A binding whose uid matches no space leaves the fallback text in place, not
                    // an empty string.
                    if (Building != null) lvTmp = GateWayCommon.Spaces.GetZoneAllName(Building, GateWayCommonTmp);
                }
                return lvTmp;
            }

            /// <summary>
            /// 来源
            /// </summary>

            public string src { get; set; }

            /// <summary>
            /// 功能块ID
            /// </summary>

            public string sid { get; set; }

            /// <summary>
            /// 对象ID
            /// </summary>

            public string oid { get; set; }

            /// <summary>
            /// 名称
            /// </summary>

            public string name { get { return _name; } set { _name = value; NotifyPropertyChanged("sidObject"); NotifyPropertyChanged("name"); } }

            /// <summary>
            /// 随机密钥
            /// </summary>

            public string spk { get { return _spk; } set { _spk = value; NotifyPropertyChanged("sidObject"); } }

            /// <summary>
            /// 型号
            /// </summary>

            public string omodel { get; set; }

            /// <summary>
            /// 连接状态
            /// </summary>

            public string online { get; set; }

            /// <summary>
            /// Plain flags with no change notification. They have no JsonIgnore, so they are
            /// serialized and are carried across by Clone.
            /// </summary>
            public bool isSaveInfo { get; set; } = false;

            public bool isNewAddSid { get; set; } = false;

            public bool isDeleteSidInfo { get; set; } = false;

            public bool isRemovezigbeeFunction { get; set; } = false;

            /// <summary>
            /// Makes a copy by a JSON round trip. Members marked JsonIgnore are skipped, and the
            /// setters of name and spk run on the new instance while it is deserialized. Event
            /// subscriptions on the original are not copied, so the copy is only hooked for change
            /// forwarding once it is added to a sidLists collection.
            /// </summary>
            public sidObject Clone()
            {
                var jsonformat = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<sidObject>(jsonformat);
            }
        }

        [Serializable]
        public class sidLists : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Public field whose CollectionChanged handler is attached once in the constructor.
            /// The handler belongs to the collection created here, so assigning a different
            /// collection to this field leaves the new one unobserved.
            /// </summary>
            public ObservableCollection<sidObject> objects = new ObservableCollection<sidObject>();

            public sidLists()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }

            /// <summary>
            /// Only items that arrive through Add get their PropertyChanged hooked, because a Reset
            /// carries no NewItems. Every action, including Remove, Move and Replace, then falls
            /// through to the empty-named notification.
            /// </summary>
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is sidObject)
                        {
                            (item as sidObject).PropertyChanged += SidLists_PropertyChanged;
                        }
                    }
                }
                // An empty property name is the usual data-binding signal that the whole object
                // changed, rather than one named property.
                NotifyPropertyChanged("");
            }

            /// <summary>
            /// Forwards an item's change with the item itself as sender and an "objects_" prefix on
            /// the name. An item reporting "name" therefore arrives as "objects_name", and one
            /// reporting "sidObject" as "objects_sidObject".
            /// </summary>
            private void SidLists_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(sender, "objects_" + e.PropertyName);
            }
        }

        [Serializable]
        public class sceneLists : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Same ownership rule as sidLists: the handler is tied to this collection instance, so
            /// a replacement collection assigned to the field is not observed.
            /// </summary>
            public ObservableCollection<sceneObj> objects = new ObservableCollection<sceneObj>();
            public sceneLists()
            {
                objects.CollectionChanged += SceneList_CollectionChanged;
            }
            /// <summary>
            /// Mirrors sidLists. Only scenes that arrive through Add are hooked, and every
            /// collection action ends in an empty-named notification.
            /// </summary>
            private void SceneList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object item in e.NewItems)
                    {
                        if (item != null && item is sceneObj)
                        {
                            (item as sceneObj).PropertyChanged += SceneObj_PropertyChanged;
                        }
                    }
                }
                NotifyPropertyChanged("");
            }
            /// <summary>
            /// The scene's event passes the object, a value and a property name. The value is
            /// dropped and the name is forwarded with an "objects_" prefix, so a scene raising
            /// "sceneObj" shows up here as "objects_sceneObj".
            /// </summary>
            private void SceneObj_PropertyChanged(object obj, object propervalue, string propertyname)
            {
                NotifyPropertyChanged( obj, "objects_" + propertyname );
            }
        }

        [Serializable]
        public class sceneObj : FunctionBasic
        {           
            /// <summary>
            /// The private field is written through JsonProperty, and the read-only property next
            /// to it is written as well. The scene's JSON therefore holds the marker string under
            /// two keys. Deserialization can overwrite the field, but the shown code never changes
            /// it otherwise.
            /// </summary>
            [JsonProperty]
            private string _sceneObjJsonMask = "sceneObj";
            public string sceneObjJsonMask
            {
                get { return _sceneObjJsonMask; }
            }
            /// <summary>
            /// Space uids linked to the scene. strZone and SceneFuncObj.StrZone only ever read the
            /// first entry.
            /// </summary>
            public ObservableCollection<string> uids = new ObservableCollection<string>();
            private string _group;
            private string _name = "";
            private string _delay;
            /// <summary>
            /// Per-function actions of the scene. Each entry added here is hooked, so edits inside
            /// it mark the scene as changed.
            /// </summary>
            public ObservableCollection<SceneFuncObj> functions = new ObservableCollection<SceneFuncObj>();

            /// <summary>
            /// Change tracking on uids and functions is wired up in both constructors.
            /// </summary>
            public sceneObj() 
            {
                SetEvent();
            }
            /// <summary>
            /// Passes the two ids to FunctionBasic and then wires the same change handlers as the
            /// parameterless constructor.
            /// </summary>
            public sceneObj(Guid guid, Guid project) : base(guid, project) { SetEvent(); }

            private void SetEvent()
            {
                uids.CollectionChanged += Uids_CollectionChanged;
                functions.CollectionChanged += Functions_CollectionChanged;
            }

            /// <summary>
            /// On Add, each new SceneFuncObj is hooked and then one notification is raised. Remove
            /// and Reset only notify. Move and Replace raise nothing, and an item brought in by
            /// Replace is not hooked.
            /// </summary>
            private void Functions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is SceneFuncObj)
                        {
                            (item as SceneFuncObj).PropertyChanged += Functions_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged(this, "sceneObj");
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Remove)
                {
                    NotifyPropertyChanged(this, "sceneObj");
                }
            }

            /// <summary>
            /// Whatever property the function entry reports, the scene raises the single name
            /// "sceneObj". An edit to a statusObj key therefore travels from statusObj to
            /// SceneFuncObj, then to this scene, then to sceneLists as "objects_sceneObj".
            /// </summary>
            private void Functions_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged(this, "sceneObj");
            }

            /// <summary>
            /// Any change to uid membership counts as a scene change. Move and Replace are ignored
            /// here too.
            /// </summary>
            private void Uids_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Remove)
                {
                    NotifyPropertyChanged(this, "sceneObj");
                }
            }

            /// <summary>
            /// Marked JsonIgnore and computed from sid, so Clone keeps it only by copying sid.
            /// </summary>
            [JsonIgnore]
            public int SceneNo
            {
                get
                {
                    int lvTmp = 0;
                    // Same decoding as sidObject.Channel: characters 20 to 23 of sid read as hex,
                    // or 0 for a null or shorter sid. "0003" in that range gives scene number 3.
                    if (sid != null && sid.Length >= 24)
                    {
                        lvTmp = Convert.ToInt32(sid.Substring(20, 4), 16);
                    }
                    return lvTmp;
                }
            }

            /// <summary>
            /// sid has no notification, unlike group, delay and name. Changing sid, and with it
            /// SceneNo, raises no change event.
            /// </summary>
            public string sid { get; set; }
            public string group { get { return _group; } set { _group = value; NotifyPropertyChanged(this, "sceneObj"); } }
            public string delay { get { return _delay; } set { _delay = value; NotifyPropertyChanged(this, "sceneObj"); } }

            /// <summary>
            /// Uses only uids[0] to find a space in the project and returns that space's full
            /// hierarchical name. With no uids, or no space matching the first uid, the fallback
            /// language text is returned.
            /// </summary>
            public string strZone(GateWayCommon GateWayCommonTmp)
            {
                string lvTmp = ControlCommonCscont.myLanguageList[155].CurrentDisplay;
                if (uids.Count > 0)
                {
                    var Building = GateWayCommonTmp.spacesInfo.objects.Where(delegate (Spaces p) { return (p.uid == uids[0]); }).FirstOrDefault();
                    if (Building != null) lvTmp = GateWayCommon.Spaces.GetZoneAllName(Building, GateWayCommonTmp);
                }
                return lvTmp;
            }

            public string name { get { return _name; } set { _name = value; NotifyPropertyChanged(this, "sceneObj"); } }
            /// <summary>
            /// gatewayId and the flags below are plain properties, so changing them does not mark
            /// the scene as changed.
            /// </summary>
            public long gatewayId { get; set; }
            public bool isSaveInfo { get; set; } = false;

            public bool isDelete { get; set; } = false;

            public bool isAndNewScene { get; set; } = false;

            /// <summary>
            /// Makes a copy by a JSON round trip. The marker field, uids, functions and the
            /// settable properties are copied, and SceneNo is recomputed from the copied sid.
            /// Subscriptions are not copied; the new instance's constructor wires its own handlers.
            /// </summary>
            public sceneObj Clone()
            {
                var jsonformat = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<sceneObj>(jsonformat);
            }
        }

        /// <summary>
        /// List form of the scene data with no change forwarding. Edits inside its items raise
        /// nothing at this level.
        /// </summary>
        [Serializable]
        public class sceneListsForUpload : UploadProjectInfoToClound.TopicObj
        {
            public ObservableCollection<sceneObjForUplpoad> objects = new ObservableCollection<sceneObjForUplpoad>();
        }

        [Serializable]
        public class sceneObjForUplpoad
        {
            public string sid { get; set; }
            public List<string> uids = new List<string>();
            public string group { get; set; }
            public string delay { get; set; }
            public string name { get; set; }
            public long gatewayId { get; set; }
            public ObservableCollection<SceneFuncObj> functions = new ObservableCollection<SceneFuncObj>();

        }

        [Serializable]
        public class SceneFuncObj : INotifyPropertyChanged
        {
            /// <summary>
            /// sid raises no notification. Only delay and the status collection report changes.
            /// </summary>
            public string sid { get; set; }
            private string _delay = "";
            public ObservableCollection<statusObj> status = new ObservableCollection<statusObj>();
            public SceneFuncObj()
            {
                status.CollectionChanged += Status_CollectionChanged;
            }

            /// <summary>
            /// On Add, each new statusObj is hooked and then notified. Remove and Reset only
            /// notify. Move and Replace raise nothing.
            /// </summary>
            private void Status_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is statusObj)
                        {
                            (item as statusObj).PropertyChanged += statusObj_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("SceneFuncObj");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("SceneFuncObj");
                }
            }

            /// <summary>
            /// Any key or value change in a status entry collapses to the single name
            /// "SceneFuncObj", which the owning sceneObj then re-raises as "sceneObj".
            /// </summary>
            private void statusObj_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("SceneFuncObj");
            }

            /// <summary>
            /// Finds the scene in the project's SceneLists whose sid equals this entry's sid, then
            /// names the space of that scene's first uid. The fallback text is returned when no
            /// scene, no uid or no space matches.
            /// </summary>
            public string StrZone(GateWayCommon GateWayCommonTmp)
            {
                string lvTmp = ControlCommonCscont.myLanguageList[155].CurrentDisplay;
                var tmp = GateWayCommonTmp.SceneLists.objects.Where((p => p.sid == sid)).FirstOrDefault();
                if(tmp != null)
                {
                    if (tmp.uids.Count > 0)
                    {
                        var Building = GateWayCommonTmp.spacesInfo.objects.Where(delegate (Spaces p) { return (p.uid == tmp.uids[0]); }).FirstOrDefault();
                        if (Building != null) lvTmp = GateWayCommon.Spaces.GetZoneAllName(Building, GateWayCommonTmp);
                    }                   
                } 
                return lvTmp;
            }

            public string delay { get { return _delay; } set { _delay = value; NotifyPropertyChanged("SceneFuncObj"); } }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged only when a handler is attached. The sender is always this
            /// entry.
            /// </summary>
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Serializable]
        public class statusObj : System.ComponentModel.INotifyPropertyChanged
        {
            private string _key;
            private string _value;
            /// <summary>
            /// Both setters notify with the class name rather than the property name, so listeners
            /// cannot tell a key edit from a value edit.
            /// </summary>
            public string key { get { return _key; } set { _key = value; NotifyPropertyChanged("statusObj"); } }
            public string value { get { return _value; } set { _value = value; NotifyPropertyChanged("statusObj"); } }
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
        /// A node in a space tree. parentId links a space to its parent by uid, and a null or empty
        /// parentId marks a root.
        /// </summary>
        [Serializable]
        public class Spaces : INotifyPropertyChanged
        {
            public string uid { get; set; }
            private string _name = "";
            public string name { get { return _name; } set { _name = value; NotifyPropertyChanged("Spaces"); } }
            private string _parentId = "";
            public string parentId { get { return _parentId; } set { _parentId = value; NotifyPropertyChanged("Spaces"); } }
            private string _roomType = "";
            public string roomType { get { return _roomType; } set { _roomType = value; NotifyPropertyChanged("Spaces"); } }

            private string _roomImage = "";
            public string roomImage { get { return _roomImage; } set { _roomImage = value; NotifyPropertyChanged("Spaces"); } }

            /// <summary>
            /// isSelected, isExtended and CurrentRectangle are excluded from JSON and raise no
            /// notification. Level has no JsonIgnore, so it is serialized with the space.
            /// </summary>
            [JsonIgnore]
            public bool isSelected { get; set; } = false;
            [JsonIgnore]
            public bool isExtended { get; set; } = false;
            [JsonIgnore]
            public RectangleF CurrentRectangle { get; set; } = new RectangleF();
            public int Level { get; set; } = 0;

            /// <summary>
            /// Returns true when the uid is the space itself, or any descendant found by following
            /// parentId links through the project's spaces.
            /// </summary>
            public static bool CheckChildZoneContainFunctionGuid(Spaces temp, string FunctionRoomGuid, GateWayCommon Project)
            {
                return temp.uid == FunctionRoomGuid || GetChildGuidList(temp, Project).Contains(FunctionRoomGuid);
            }

            /// <summary>
            /// Collects descendant uids depth first. Each direct child is added, followed by its
            /// whole subtree, so the list comes out in pre-order. A leaf gives an empty list. The
            /// parentId links are assumed to contain no cycle, since a cycle would recurse without
            /// end.
            /// </summary>
            private static List<string> GetChildGuidList(Spaces Building, GateWayCommon Project)
            {
                List<string> lgTmp = new List<string>();
                List<GateWayCommon.Spaces> UberList = Project.spacesInfo.objects.Where(delegate (GateWayCommon.Spaces p) { return (p.parentId == Building.uid); }).ToList();
                foreach (GateWayCommon.Spaces temp in UberList)
                {
                    lgTmp.Add(temp.uid);
                    lgTmp.AddRange(GetChildGuidList(temp, Project));
                }
                return lgTmp;
            }
            /// <summary>
            /// Builds the name path from the root down, joined with "-". For a root "Home", its
            /// child "Floor1" and grandchild "Kitchen": calling on Kitchen finds Floor1, whose
            /// parent is set, so it recurses and gets "Home-Floor1", then returns
            /// "Home-Floor1-Kitchen". A parent uid with no matching space ends the path at the
            /// current name.
            /// </summary>
            public static string GetZoneAllName(GateWayCommon.Spaces Building, GateWayCommon GateWayCommonTmp)
            {
                string lvTmp = Building.name;
                if (Building.parentId != null && Building.parentId != "")
                {
                    var RoomTmp3 = GateWayCommonTmp.spacesInfo.objects.Where(delegate (Spaces p) { return p.uid == Building.parentId; }).FirstOrDefault();
                    if (RoomTmp3 != null)
                    {
                        if (RoomTmp3.parentId != null && RoomTmp3.parentId != "")
                        {
                            lvTmp = GetZoneAllName(RoomTmp3, GateWayCommonTmp) + "-" + lvTmp;
                        }
                        else
                        {
                            // The parent is a root, so its name alone closes the path without
                            // another lookup.
                            lvTmp = RoomTmp3.name + "-" + lvTmp;
                        }
                    }
                }
                return lvTmp;
            }
            /// <summary>
            /// Same pre-order walk as GetChildGuidList, but it returns the Spaces objects and
            /// searches the given SpacesInfo rather than the project's list.
            /// </summary>
            public static List<GateWayCommon.Spaces> GetChildList(GateWayCommon.Spaces Building, GateWayCommon.SpacesInfo SpacesInfoTmp)
            {
                List<GateWayCommon.Spaces> lgTmp = new List<Spaces>();
                List<GateWayCommon.Spaces> UberList = SpacesInfoTmp.objects.Where(delegate (GateWayCommon.Spaces p) { return (p.parentId == Building.uid); }).ToList();
                foreach (GateWayCommon.Spaces temp in UberList)
                {
                    lgTmp.Add(temp);
                    lgTmp.AddRange(GetChildList(temp, SpacesInfoTmp));
                }
                return lgTmp;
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
        /// Every edit to a hooked space, and every Add, Remove or Reset, is reported under the one
        /// name "SpacesInfo". Only spaces that arrive through Add are hooked.
        /// </summary>
        [Serializable]
        public class SpacesInfo : UploadProjectInfoToClound.TopicObj
        {
            public ObservableCollection<Spaces> objects = new ObservableCollection<Spaces>();

            public SpacesInfo()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is GateWayCommon.Spaces)
                        {
                            (item as GateWayCommon.Spaces).PropertyChanged += SpacesInfo_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("SpacesInfo");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("SpacesInfo");
                }
            }

            private void SpacesInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("SpacesInfo");
            }

            public bool isSaveSpacesInfo { get; set; } = false;

            /// <summary>
            /// Marks each ancestor as expanded, not selected. It walks parentId upward within this
            /// collection and sets isExtended on each ancestor it finds, leaving the starting space
            /// unchanged. It stops at a root or at a parent uid with no match. isExtended raises no
            /// notification.
            /// </summary>
            public void SetAllParentZoneSelected(GateWayCommon.Spaces Building)
            {
                var RoomTmp = objects.Where(delegate (Spaces p) { return p.uid == Building.parentId; }).FirstOrDefault();
                if (RoomTmp != null)
                {
                    RoomTmp.isExtended = true;
                    if (RoomTmp.parentId != null && RoomTmp.parentId != "")
                    {
                        SetAllParentZoneSelected(RoomTmp);
                    }
                }
            }
        }


        /// <summary>
        /// All three values notify under the class name "DeviceTimeInfo", never under their own
        /// property names.
        /// </summary>
        [Serializable]
        public class DeviceTimeInfo : INotifyPropertyChanged
        {
            private string _date = "";
            public string date { get { return _date; } set { _date = value; NotifyPropertyChanged("DeviceTimeInfo"); } }
            /// <summary>
            /// Private auto-property used as the backing store for time.
            /// </summary>
            private string _time { get; set; }
            public string time { get { return _time; } set { _time = value; NotifyPropertyChanged("DeviceTimeInfo"); } }
            private string _broadcast_time;
            public string broadcast_time
            {
                get { return _broadcast_time; }
                set
                {
                    _broadcast_time = value;
                    // Any value that IsNumeric rejects is replaced by "0" before the notification
                    // fires. A later read therefore returns "0", not the text that was set.
                    if (!CommonUserControl.ControlCommonFunction.IsNumeric(_broadcast_time))
                    {
                        _broadcast_time = "0";
                    }
                    NotifyPropertyChanged("DeviceTimeInfo");
                }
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

        [Serializable]
        public class DeviceTime : UploadProjectInfoToClound.TopicObj
        {
            public DeviceTimeInfo objects = new DeviceTimeInfo();
            public DeviceTime()
            {
                // The handler is bound to the instance created here. A DeviceTimeInfo assigned to
                // objects later is not forwarded.
                objects.PropertyChanged += Objects_PropertyChanged;
            }
            private void Objects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Because DeviceTimeInfo always reports "DeviceTimeInfo", listeners here see
                // "objects_DeviceTimeInfo".
                NotifyPropertyChanged("objects_" + e.PropertyName);
            }

            public bool isSaveDeviceTime { get; set; } = false;
        }


        [Serializable]
        public class DeviceLocation : UploadProjectInfoToClound.TopicObj
        {
            public DeviceLocationInfo objects = new DeviceLocationInfo();
            public DeviceLocation()
            {
                // Same rule as DeviceTime: only the DeviceLocationInfo created in the constructor
                // is observed.
                objects.PropertyChanged += Objects_PropertyChanged;
            }
            private void Objects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // DeviceLocationInfo always reports "DeviceLocationInfo", so this forwards
                // "objects_DeviceLocationInfo".
                NotifyPropertyChanged("objects_" + e.PropertyName);
            }
            public bool isSaveDeviceLocation { get; set; } = false;
        }

        /// <summary>
        /// Coordinates are stored as text, empty by default, and are not parsed or range-checked.
        /// Both setters notify under the class name.
        /// </summary>
        [Serializable]
        public class DeviceLocationInfo : INotifyPropertyChanged
        {
            public string longitude
            {
                get
                {
                    return _longitude;
                }
                set
                {
                    _longitude = value;
                    NotifyPropertyChanged("DeviceLocationInfo");
                }
            }

            public string latitude
            {
                get
                {
                    return _latitude;
                }
                set
                {
                    _latitude = value;
                    NotifyPropertyChanged("DeviceLocationInfo");
                }
            }

            private string _longitude = "";

            private string _latitude = "";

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
        /// Plain record with no change notification. DriverState is a raw byte whose values are not
        /// interpreted here.
        /// </summary>
        [Serializable]
        public class DriverNameAndCode
        {
            public string DriverName { get; set; }
            public string DriverVersion { get; set; }
            public string DriverCode { get; set; }
            public byte DriverState { get; set; }
            public bool DriverEnable { get; set; }
        }

        /// <summary>
        /// Pairs each driver_code with its license string. It is a List, so adding or removing
        /// entries raises no event.
        /// </summary>
        [Serializable]
        public class DriverLicense : UploadProjectInfoToClound.TopicObj
        {
            public List<DriverLicenseObj> objects = new List<DriverLicenseObj>();
        }

        [Serializable]
        public class DriverLicenseObj
        {
            public string driver_code { get; set; }
            public string license { get; set; }
        }

        /// <summary>
        /// objects has no initializer, so it stays null until it is assigned or deserialized.
        /// </summary>
        [Serializable]
        public class GetGatewayInfo : UploadProjectInfoToClound.TopicObj
        {
            public DeviceMacObj objects { get; set; }
        }
        [Serializable]
        public class DeviceMacObj
        {
            public string device_mac { get; set; }
        }

        /// <summary>
        /// objects is created up front, so callers can set fields on it without creating it first.
        /// </summary>
        [Serializable]
        public class GatewayForUpload : UploadProjectInfoToClound.TopicObj
        {
            public gateWayOidForUpload objects = new gateWayOidForUpload();
        }

        /// <summary>
        /// Every field, including dhcp, remote, master and connected, is a string. Flag-like values
        /// are passed through as text without parsing.
        /// </summary>
        [Serializable]
        public class gateWayOidForUpload
        {
            public string device_model { get; set; }
            public string device_mac { get; set; }
            public string device_name { get; set; }
            public string dhcp { get; set; }
            public string remote { get; set; }
            public string ip_address { get; set; }
            public string ip_gateway { get; set; }
            public string netmask { get; set; }
            public string dns1 { get; set; }
            public string dns2 { get; set; }
            public string group_name { get; set; }
            public string project_name { get; set; }

            public string user_account { get; set; }

            public string master { get; set; }
            public string homeId { get; set; }
            public string server_addr { get; set; }
            public string gatewayType { get; set; }
            public string connected { get; set; }
            public string localSecret { get; set; }
        }


        /// <summary>
        /// Any change to the device list, or inside a hooked device, is reported under the single
        /// name "Info". driver_name and the save flag raise nothing.
        /// </summary>
        [Serializable]
        public class AddDeviceDBKNX : UploadProjectInfoToClound.TopicObj
        {
            public ObservableCollection<AddDeviceDBKNXObjects> objects = new ObservableCollection<AddDeviceDBKNXObjects>();

            public AddDeviceDBKNX()
            {
                objects.CollectionChanged += Devices_CollectionChanged;
            }

            /// <summary>
            /// On Add, each new device entry is hooked and then notified. Remove and Reset only
            /// notify. Move and Replace raise nothing, and an item brought in by Replace is not
            /// hooked.
            /// </summary>
            private void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is AddDeviceDBKNXObjects)
                        {
                            (item as AddDeviceDBKNXObjects).PropertyChanged += AddDeviceDBKNX_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("Info");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }

            private void AddDeviceDBKNX_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }

            public string driver_name { get; set; }
            public bool isSaveAddDeviceDBKNXInfo { get; set; } = false;
        }

        [Serializable]
        public partial class AddDeviceDBKNXObjects : INotifyPropertyChanged
        {
            /// <summary>
            /// src has no notification. spk and sid notify under "Info" through this object's
            /// NotifyPropertyChanged.
            /// </summary>
            public string src { get; set; }
            private string _spk = "";
            public string spk { get { return _spk; } set { _spk = value; NotifyPropertyChanged("Info"); } }
            private string _sid = "";
            public string sid { get { return _sid; } set { _sid = value; NotifyPropertyChanged("Info"); } }
            private string _name = "";
            /// <summary>
            /// Address entries. Each entry added through Add is hooked, so its edits are re-raised
            /// as "Info" on this object, which AddDeviceDBKNX in turn re-raises as "Info".
            /// </summary>
            public ObservableCollection<Addr_listNew> attrs = new ObservableCollection<Addr_listNew>();

            public AddDeviceDBKNXObjects()
            {
                attrs.CollectionChanged += Attrs_CollectionChanged;
            }

            /// <summary>
            /// Only Add hooks new entries. Remove and Reset notify without touching subscriptions,
            /// and Move and Replace raise nothing.
            /// </summary>
            private void Attrs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is Addr_listNew)
                        {
                            (item as Addr_listNew).PropertyChanged += AddDeviceDBKNXObjects_PropertyChanged;
                        }
                    }
                    NotifyPropertyChanged("Info");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    NotifyPropertyChanged("Info");
                }
            }

            private void AddDeviceDBKNXObjects_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("Info");
            }
        }
    }




}

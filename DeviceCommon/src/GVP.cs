/*
 * Synchronises a building-automation project's configuration with a remote HTTP server: zones,
 * power-box child nodes, function points, modules and Modbus parameters. Most requests follow the
 * same path. A JObject or DTO is serialized, AES-encrypted and sent as Base64 text through
 * GVPHttpRequestFunction. The Base64 gzip response is then unpacked by DecompressString and parsed
 * as a ResponeMessage, whose ReplyCode decides success. UserLogin has to run first, because it
 * stores the token that every later request sends as the Authorization header; ReadDeviceConfig
 * and SaveDeviceConfig each log in and then run the per-section calls in a fixed order. Local
 * edits are tracked through per-item flags and the separate removal lists, and the save pass turns
 * them into add, modify and delete requests.
 */
using static DeviceCommon.DeviceConvert;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

namespace DeviceCommon
{
    /// <summary>
    /// Holds one project's server address, credentials and the observable lists the editor binds
    /// to, and converts between them and the server's DTOs defined at the end of the class.
    /// </summary>
    [Serializable]
    public class GVP : DeviceBasic
    {
        /// <summary>
        /// JsonProperty makes Json.NET write this private field into the serialized object, which
        /// it would otherwise skip because the field is private and the public getter has no
        /// setter.
        /// </summary>
        [JsonProperty]
        private string _GVPJsonMark = "GVP";
        public string GVPJsonMark
        {
            get { return _GVPJsonMark; }
        }
        /// <summary>
        /// Key text for every encrypted request body; GetAesKey pads or cuts it to exactly 32
        /// characters, so the receiving side needs that same 32-character form to decrypt.
        /// </summary>
        public readonly string AesKey = "<AES-KEY-PLACEHOLDER>";
        private string _Login_UserName = "admin";
        private string _Login_UserPassword = "admin";
        private string _Http_Url = @"192.168.31.24:31216";
        /// <summary>
        /// Zones below the project root, filled by ReadZoneInfo; the root zone itself is not stored
        /// here, it only supplies GVPProjectGuid.
        /// </summary>
        public ObservableCollection<BuildingStruct> myBuildingList = new ObservableCollection<BuildingStruct>();
        /// <summary>
        /// Function points filled by ReadFunctionList; NewAddOrNeedDelete and isModify on each item
        /// decide what AddOrUpdateFunction and DeleteFunction send.
        /// </summary>
        public ObservableCollection<GraphicalMonitoringDevicesUpload> myFunctionList = new ObservableCollection<GraphicalMonitoringDevicesUpload>();
        /// <summary>
        /// Functions whose DeviceGuid values DeleteFunction sends in one comma-joined list;
        /// SaveDeviceConfig only calls it when this list is non-empty.
        /// </summary>
        public List<GraphicalMonitoringDevicesUpload> FunctionRemoveList = new List<GraphicalMonitoringDevicesUpload>();
        /// <summary>
        /// Power-box nodes filled by ReadDeviceChildNode; isNewAdd and isModify on each node pick
        /// CreateDeviceChildNode or ModifyDeviceChildNode during a save.
        /// </summary>
        public ObservableCollection<DeviceChildNode> myDeviceChildNodeList = new ObservableCollection<DeviceChildNode>();
        /// <summary>
        /// Nodes to delete on the next save; DeletDeviceChildNode clears it only after the server
        /// reports Success.
        /// </summary>
        public List<DeviceChildNode> DeviceChildNodRemoveList = new List<DeviceChildNode>();
        /// <summary>
        /// Modules filled by ReadDeviceList and uploaded by UploadDevice when flagged new or
        /// modified.
        /// </summary>
        public ObservableCollection<GVPModuleInfo> myDeviceList = new ObservableCollection<GVPModuleInfo>();
        /// <summary>
        /// Modules to delete on the next save; DeletDevice removes the same objects from
        /// myDeviceList once the server accepts the delete.
        /// </summary>
        public List<GVPModuleInfo> DeviceRemoveList = new List<GVPModuleInfo>();
        /// <summary>
        /// Modbus parameters of one device, loaded by ReadModbusSpkFromServer and sent back whole
        /// by UploadModbusFunctionsToGvpServer.
        /// </summary>
        public ObservableCollection<ModbusSpk> myModbusSpk = new ObservableCollection<ModbusSpk>();
        /// <summary>
        /// Not serialized; only its selection state is touched in this class, by
        /// SetAllDeviceChildNodeUnSelected.
        /// </summary>
        [JsonIgnore]
        public DeviceChildNode UnallocatedDeviceChildNode = new DeviceChildNode();
        /// <summary>
        /// Field initializers run before this body, so every list exists and is empty when its
        /// handler is attached, and every item added later gets subscribed by the Add branch of its
        /// handler.
        /// </summary>
        public GVP()
        {
            myBuildingList.CollectionChanged += MyBuildingList_CollectionChanged;
            myFunctionList.CollectionChanged += MyFunctionList_CollectionChanged;
            myDeviceChildNodeList.CollectionChanged += MyDeviceChildNodeList_CollectionChanged;
            myDeviceList.CollectionChanged += MyDeviceList_CollectionChanged;
            myModbusSpk.CollectionChanged += MyModbusSpk_CollectionChanged;
        }
        /// <summary>
        /// Only Add actions subscribe the new items; Remove, Replace and the Reset raised by Clear
        /// do not unsubscribe anything, but every action still raises the collection-level
        /// notification at the end.
        /// </summary>
        private void MyModbusSpk_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var t in e.NewItems)
                {
                    if (t != null && t is ModbusSpk)
                    {
                        (t as ModbusSpk).PropertyChanged += MyModbusSpk_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(myModbusSpk);
        }
        /// <summary>
        /// Re-raises an item change under a name prefixed with the list, so a change of spkValue
        /// arrives as "myModbusSpk_spkValue" and listeners can tell which list it came from.
        /// </summary>
        private void MyModbusSpk_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myModbusSpk_" + e.PropertyName);
        }
        private void MyDeviceList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var t in e.NewItems)
                {
                    if (t != null && t is GVPModuleInfo)
                    {
                        // The add notification is raised before the item's own PropertyChanged is
                        // hooked, so listeners see the new module before any of its property
                        // changes.
                        NotifyPropertyChanged(t, "myDeviceList_Add");
                        (t as GVPModuleInfo).PropertyChanged += MyDeviceList_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(myDeviceChildNodeList);
        }
        /// <summary>
        /// Forwards the module's object, function and property name, prefixing the name with
        /// "myDeviceList_" to mark the source list.
        /// </summary>
        private void MyDeviceList_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            NotifyPropertyChanged(objDev, objFunction, "myDeviceList_" + propertyname);
        }
        private void MyDeviceChildNodeList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var t in e.NewItems)
                {
                    if (t != null && t is DeviceChildNode)
                    {
                        (t as DeviceChildNode).PropertyChanged += myDeviceChildNodeList_PropertyChanged;
                        // Unlike the other lists, here the item is subscribed first and
                        // "Device_Node_Add" raised afterwards.
                        NotifyPropertyChanged(t, "Device_Node_Add");
                    }
                }
            }
            NotifyPropertyChanged(myDeviceChildNodeList);
        }
        /// <summary>
        /// Prefixes node property changes with "myDeviceChildNodeList_", so a change of Name
        /// arrives as "myDeviceChildNodeList_Name".
        /// </summary>
        private void myDeviceChildNodeList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myDeviceChildNodeList_" + e.PropertyName);
        }
        private void MyBuildingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var t in e.NewItems)
                {
                    if (t != null && t is BuildingStruct)
                    {
                        // Each added zone is announced individually with
                        // "myBuildingList_CollectionChanged_Add" before its property changes are
                        // hooked.
                        NotifyPropertyChanged(t, "myBuildingList_CollectionChanged_Add");
                        (t as BuildingStruct).PropertyChanged += MyBuildingList_PropertyChanged;
                    }
                }
            }
            // The closing notification carries a null sender and only the event name, unlike the
            // other lists, which pass the list itself.
            NotifyPropertyChanged(null, "myBuildingList_CollectionChanged");
        }
        /// <summary>
        /// Forwards the zone, its new value and the property name prefixed with "myBuildingList_".
        /// </summary>
        private void MyBuildingList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myBuildingList_" + propertyname);
        }
        /// <summary>
        /// Same subscription pattern as the other lists, for function points; ReadFunctionList
        /// fills this list one Add at a time, so each loaded function is announced.
        /// </summary>
        private void MyFunctionList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var t in e.NewItems)
                {
                    if (t != null && t is GraphicalMonitoringDevicesUpload)
                    {
                        NotifyPropertyChanged(t, "myFunctionList_Add");
                        (t as GraphicalMonitoringDevicesUpload).PropertyChanged += MyFunctionList_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(myFunctionList);
        }
        /// <summary>
        /// Forwards function changes prefixed with "myFunctionList_"; KNX collection edits reach
        /// here as "myFunctionList_KNXDataChanged" if the item passes that name through.
        /// </summary>
        private void MyFunctionList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myFunctionList_" + propertyname);
        }
        /// <summary>
        /// Sent in plain JSON inside the encrypted body by UserLogin; there is no other use in this
        /// class.
        /// </summary>
        public string Login_UserName
        {
            get { return _Login_UserName; }
            set { _Login_UserName = value; }
        }
        public string Login_UserPassword
        {
            get { return _Login_UserPassword; }
            set { _Login_UserPassword = value; }
        }
        /// <summary>
        /// Set from the UserGuid field of a successful login reply and left unchanged when the
        /// reply lacks it.
        /// </summary>
        public string Login_UserGuid { get; set; }
        public string Http_Url
        {
            get { return _Http_Url; }
            set { _Http_Url = value; }
        }
        /// <summary>
        /// Session token from the login reply; GVPHttpRequestFunction sends it as the Authorization
        /// header on every request except the login itself, so it stays null until UserLogin
        /// succeeds.
        /// </summary>
        public string Token_Value { get; set; }
        /// <summary>
        /// Comes from the root zone in ReadZoneInfo, or is generated in SaveDeviceConfig when a new
        /// project must be created and no id exists yet.
        /// </summary>
        public Guid GVPProjectGuid { get; set; }
        /// <summary>
        /// Set by ReadZoneInfo when the server returns no zones; SaveDeviceConfig then calls
        /// CreateNewProject instead of ModifyProjectName.
        /// </summary>
        public bool isCreatProject { get; set; }
        /// <summary>
        /// UI-only state, excluded from JSON so a saved project never restores a selection.
        /// </summary>
        [JsonIgnore]
        public bool isZoneUnallocateSelected { get; set; }
        [JsonIgnore]
        public bool isUnallocatedNodeDragOver { get; set; }
        /// <summary>
        /// ToList is needed because ObservableCollection has no ForEach; the copy only holds the
        /// same zone references, so the flags change on the real items.
        /// </summary>
        public void SetAllZoneFloorRoomNodeUnSelected()
        {
            isSelected = false;
            myBuildingList.ToList().ForEach(t => t.isSelected = false);
            isZoneUnallocateSelected = false;
        }
        /// <summary>
        /// Clears every selection that can point at a device node: this object, all zones, the
        /// unallocated node with its catalog entries, and every power-box node.
        /// </summary>
        public void SetAllDeviceChildNodeUnSelected()
        {
            myBuildingList.ToList().ForEach(t => t.isSelected = false);
            UnallocatedDeviceChildNode.isSelected = false;
            UnallocatedDeviceChildNode.DeviceCatalogList.ForEach(t => t.isSelected = false);
            isSelected = false;
            foreach (var tempNode in myDeviceChildNodeList)
            {
                tempNode.isSelected = false;
            }
        }
        /// <summary>
        /// The caller has to set GVPProjectGuid first, because it is sent as the new zone's id;
        /// SaveDeviceConfig creates one when it is still Guid.Empty.
        /// </summary>
        public bool CreateNewProject(CompanyProject project)
        {
            JObject obj = new JObject();
            obj.Add("ZoneName", project.communityName);
            obj.Add("ZoneGuid", this.GVPProjectGuid);
            var str = JsonConvert.SerializeObject(obj);
            // The request body is the Base64 text of the AES ciphertext, whereas responses come
            // back as Base64 gzip data without encryption, hence DecompressString below.
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ZoneAddProjectName", str, HttpVerb.POST, false);
            response = DecompressString(response);
            // A failed request or failed decompression yields an empty string, which Json.NET
            // turns into a null object, so the null check covers network and format errors alike.
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            // Success means ReplyCode equals "SUCCESS" ignoring case; any other code, or a missing
            // one, returns false.
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends the same two fields as CreateNewProject, to the rename operation; the server must
        /// already know GVPProjectGuid.
        /// </summary>
        public bool ModifyProjectName(CompanyProject project)
        {
            JObject obj = new JObject();
            obj.Add("ZoneGuid", this.GVPProjectGuid);
            obj.Add("ZoneName", project.communityName);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ZoneUpdateProjectName", str, HttpVerb.POST, false);
            response= DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                return true;
            }
            return false;
        }

        #region DeviceChildNode
        /// <summary>
        /// Loads all power boxes into myDeviceChildNodeList; both local lists are cleared only
        /// after a successful reply, so a failed read keeps the current data.
        /// </summary>
        public bool ReadDeviceChildNode()
        {
            JObject obj = new JObject();
            // PageSize int.MaxValue with CurrentPage 0 requests a single page big enough to hold
            // every row; ReadFunctionList and ReadDeviceList use the same three fields.
            obj.Add("PageSize", int.MaxValue);
            obj.Add("CurrentPage", 0);
            obj.Add("PageShow", "false");
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=GetPowerBoxList", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                myDeviceChildNodeList.Clear();
                DeviceChildNodRemoveList.Clear();
                // ReplyObject arrives as a Json.NET token, so it is turned back into JSON text and
                // deserialized a second time into the expected list type.
                var PowerBoxList = JsonConvert.DeserializeObject<List<GVPDeviceNode>>(reply.ReplyObject.ToString());
                if (PowerBoxList != null)
                {
                    foreach (var powerbox in PowerBoxList)
                    {
                        var node = new DeviceChildNode();
                        node.Name = powerbox.PowerBoxName;
                        Guid sGuid = Guid.Empty;
                        // TryParse sets sGuid to Guid.Empty when the text is not a valid GUID, so
                        // such a node is kept with an empty id rather than skipped.
                        Guid.TryParse(powerbox.PowerBoxGuid, out sGuid);
                        node.DeviceChildNodeGuid = sGuid;
                        // Each Add runs MyDeviceChildNodeList_CollectionChanged, which hooks the
                        // node and raises "Device_Node_Add".
                        myDeviceChildNodeList.Add(node);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// On success both isNewAdd and isModify are cleared, so the next SaveDeviceConfig does not
        /// send this node again.
        /// </summary>
        public bool CreateDeviceChildNode(DeviceChildNode node)
        {
            JObject obj = new JObject();
            obj.Add("PowerBoxName", node.Name);
            obj.Add("PowerBoxGuid", node.DeviceChildNodeGuid);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=PowerBoxAddNew", str, HttpVerb.POST, false);
            response= DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                node.isNewAdd = false;
                node.isModify = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends the same name and GUID pair as creation but to the modify operation, and clears
        /// only isModify on success.
        /// </summary>
        public bool ModifyDeviceChildNode(DeviceChildNode node)
        {
            JObject obj = new JObject();
            obj.Add("PowerBoxName", node.Name);
            obj.Add("PowerBoxGuid", node.DeviceChildNodeGuid);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=PowerBoxModify", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                node.isModify = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends every GUID in DeviceChildNodRemoveList in one request; the node objects are not
        /// removed from myDeviceChildNodeList here.
        /// </summary>
        public bool DeletDeviceChildNode()
        {
            var temp = "";
            // Builds a comma-separated list: two nodes A and B give "A,B," and TrimEnd turns it
            // into "A,B"; an empty list gives an empty string.
            foreach (var tempnode in DeviceChildNodRemoveList)
            {
                temp += tempnode.DeviceChildNodeGuid.ToString() + ",";
            }
            temp = temp.TrimEnd(',');
            JObject obj = new JObject();
            obj.Add("PowerBoxGuidList", temp);
            var str = JsonConvert.SerializeObject(obj);
            temp = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=PowerBoxDelete", temp, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            // Here the code must be exactly "Success", with the same case, unlike the
            // case-insensitive check used by most other calls.
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode == ("Success"))
            {
                DeviceChildNodRemoveList.Clear();
                return true;
            }
            return false;
        }
        #endregion
        #region Zone
        /// <summary>
        /// Deletes one zone by its BuildingGuid; SaveDeviceConfig removes the zone from
        /// myBuildingList afterwards.
        /// </summary>
        public bool DeletBuildingStruct(BuildingStruct tmpZone)
        {
            JObject obj = new JObject();
            obj.Add("ZoneGuid", tmpZone.BuildingGuid);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ZoneDelete", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            // "GUIDNOTEXIST" also counts as success, so a zone already missing on the server does
            // not stop the save.
            if(reply != null && reply.ReplyCode != null && (reply.ReplyCode.ToUpper() == "SUCCESS" || reply.ReplyCode.ToUpper() == "GUIDNOTEXIST"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates a child zone; ZoneInfoUpload puts the new zone's id in NewZoneGuid and its
        /// parent's id in ZoneGuid, and the display name comes from Room.
        /// </summary>
        public bool AddBuildingStruct(BuildingStruct tmp)
        {
            ZoneInfoUpload uploadinfo = new ZoneInfoUpload();
            uploadinfo.NewZoneGuid = tmp.BuildingGuid.ToString();
            uploadinfo.ZoneName = tmp.Room;
            uploadinfo.ZoneGuid = tmp.ParentGuid.ToString();
            var str = JsonConvert.SerializeObject(uploadinfo);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ZoneAddNextLevel", str, HttpVerb.POST, false);
            response= DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                tmp.isNewAdd = false;
                tmp.isModify = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Renames a zone on the server by sending its BuildingGuid with the Room text, and clears
        /// isModify when the reply reports success.
        /// </summary>
        public bool ModifyBuildingStructName(BuildingStruct tmp)
        {
            JObject obj = new JObject();
            obj.Add("ZoneGuid", tmp.BuildingGuid);
            obj.Add("ZoneName", tmp.Room);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ZoneModify", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper().Equals("SUCCESS"))
            {
                tmp.isModify = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds myBuildingList and GVPProjectGuid from the server's flat zone list. It sends no
        /// body (null data leaves ContentLength at 0) and returns true whenever a reply parses,
        /// whatever its ReplyCode.
        /// </summary>
        public bool ReadZoneInfo()
        {
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=ZoneListShow", null, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null)
            {
                // Without a ReplyObject the current zones and isCreatProject stay as they were,
                // yet the method still returns true.
                if (reply.ReplyObject != null)
                {
                    myBuildingList.Clear();
                    var ZoneInfos = JsonConvert.DeserializeObject<List<ZoneInfo>>(reply.ReplyObject.ToString());
                    // An empty or null list means the server has no project yet; the next save
                    // will then call CreateNewProject.
                    if (ZoneInfos == null || ZoneInfos.Count <= 0)
                        isCreatProject = true;
                    else
                    {
                        isCreatProject = false;
                        foreach (var zonelist in ZoneInfos)
                        {
                            // A parent of "0" or "" marks the root zone. Its GUID becomes
                            // GVPProjectGuid and it is not added as a building; if several roots
                            // arrive, the last valid one wins.
                            if (zonelist.ParentZoneGuid == "0" || zonelist.ParentZoneGuid == "")
                            {
                                Guid sGuid = Guid.Empty;
                                if (Guid.TryParse(zonelist.ZoneGuid, out sGuid))
                                {
                                    GVPProjectGuid = sGuid;
                                }
                                continue;
                            }
                            var t = new BuildingStruct();
                            Guid tGuid = Guid.Empty;
                            // tGuid is reused for both parses; TryParse resets it to Guid.Empty on
                            // failure, so a bad parent text leaves ParentGuid at its default and
                            // no value carries over from the zone's own GUID.
                            if (Guid.TryParse(zonelist.ZoneGuid, out tGuid))
                                t.BuildingGuid = tGuid;
                            if (Guid.TryParse(zonelist.ParentZoneGuid, out tGuid))
                                t.ParentGuid = tGuid;
                            t.Room = zonelist.ZoneName;                            
                            // Each Add runs MyBuildingList_CollectionChanged, which announces the
                            // zone and hooks its changes.
                            myBuildingList.Add(t);
                        }
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
        #region Function
        /// <summary>
        /// Deletes on the server every function listed in FunctionRemoveList, comma-joined the same
        /// way as in DeletDeviceChildNode, and requires the exact code "Success".
        /// </summary>
        public bool DeleteFunction()
        {
            var temp = "";
            foreach (var temFunction in FunctionRemoveList)
            {
                temp += temFunction.DeviceGuid + ",";
            }
            temp = temp.TrimEnd(',');
            JObject obj = new JObject();
            obj.Add("DeviceGuidList", temp);
            var str = JsonConvert.SerializeObject(obj);
            temp = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=BasicDeviceListDelete", temp, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode == ("Success"))
            {
                // Walks backwards so RemoveAt does not shift the indexes still to be visited;
                // items are chosen by NewAddOrNeedDelete == 1, not by membership in
                // FunctionRemoveList.
                for (int i = myFunctionList.Count - 1; i >= 0; i--)
                {
                    if (myFunctionList[i].NewAddOrNeedDelete == 1)
                        myFunctionList.RemoveAt(i);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Collects every function that is new (NewAddOrNeedDelete == 2) or modified into one
        /// upload batch, and on success resets the flags of all functions.
        /// </summary>
        public bool AddOrUpdateFunction()
        {
            List<GVPFunctionForUpload> func = new List<GVPFunctionForUpload>();
            foreach (var temfunction in myFunctionList)
            {
                if (temfunction.NewAddOrNeedDelete == 2 || temfunction.isModify)
                {
                    // Mapper copies the same-named properties but skips DeviceGuid and the KNX
                    // members, so those are set by hand in the next lines.
                    var temptFunc = Mapper<GVPFunctionForUpload, GraphicalMonitoringDevicesUpload>(temfunction);
                    temptFunc.DeviceGuid = temfunction.DeviceGuid.ToString();
                    // A null or empty name is sent as two spaces, so the server never receives a
                    // blank DeviceName.
                    if (temptFunc.DeviceName == null || temptFunc.DeviceName == "")
                        temptFunc.DeviceName = "  ";
                    // Local KNX data is held in ObservableCollection<byte> and the upload type
                    // wants byte[], which Json.NET then writes as Base64 text.
                    if (temfunction.KNX_DataType != null)
                        temptFunc.KNX_DataType = temfunction.KNX_DataType.ToArray();
                    if (temfunction.KNX_FeedbackAddress != null)
                        temptFunc.KNX_FeedbackAddress = temfunction.KNX_FeedbackAddress.ToArray();
                    if (temfunction.KNX_GroupAddress != null)
                        temptFunc.KNX_GroupAddress = temfunction.KNX_GroupAddress.ToArray();
                    func.Add(temptFunc);
                }
            }
            var str = JsonConvert.SerializeObject(func);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=BasicDeviceListUpdate", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                // Flags are reset on every function in the list, not only on those that were in
                // the batch.
                foreach (var tem in myFunctionList)
                {
                    tem.isModify = false;
                    tem.NewAddOrNeedDelete = 0;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds myFunctionList from the server. Both local lists are cleared only after a reply
        /// with the exact code "Success", and each item is converted back into the editable form.
        /// </summary>
        public bool ReadFunctionList()
        {
            JObject obj = new JObject();
            obj.Add("PageSize", int.MaxValue);
            obj.Add("CurrentPage", 0);
            obj.Add("PageShow", "false");
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=GetBasicDeviceList", str, HttpVerb.POST, false);
            response= DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);            
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode == ("Success"))
            {
                myFunctionList.Clear();
                FunctionRemoveList.Clear();
                var functionlist = JsonConvert.DeserializeObject<List<GVPFunctionForUpload>>(reply.ReplyObject.ToString());
                if (functionlist != null)
                {
                    foreach (var function in functionlist)
                    {
                        // Mapper skips DeviceGuid and the KNX members here as well, so DeviceGuid
                        // is copied explicitly on the next line.
                        var newFunction = Mapper<GraphicalMonitoringDevicesUpload, GVPFunctionForUpload>(function);
                        newFunction.DeviceGuid = function.DeviceGuid;
                        newFunction.DeviceType = function.DeviceType;
                        // The KNX bytes are appended into the collections created by the
                        // constructor, and each Add raises that function's KNXDataChanged
                        // notification.
                        if (function.KNX_DataType != null)
                            foreach (var t in function.KNX_DataType)
                                newFunction.KNX_DataType.Add(t);

                        if (function.KNX_FeedbackAddress != null)
                            foreach (var t in function.KNX_FeedbackAddress)
                                newFunction.KNX_FeedbackAddress.Add(t);

                        if (function.KNX_GroupAddress != null)
                            foreach (var t in function.KNX_GroupAddress)
                                newFunction.KNX_GroupAddress.Add(t);
                        Guid sGuid = Guid.Empty;
                        // ZoneGuid is kept as RoomGuid only when it parses; otherwise RoomGuid
                        // keeps its default.
                        if(Guid.TryParse(function.ZoneGuid,out sGuid))
                        {
                            newFunction.RoomGuid = sGuid;
                        }
                        // Derives Type from DeviceFunctionType and DeviceType before the function
                        // is added, so list listeners see the final type.
                        newFunction.SysFunctionBasicTypeValue();
                        myFunctionList.Add(newFunction);
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
        #region Device
        /// <summary>
        /// Deletes modules by ModuleGuid in one comma-joined request. On exact "Success" it drops
        /// the same objects from myDeviceList and empties DeviceRemoveList.
        /// </summary>
        public bool DeletDevice()
        {
            var temp = "";
            foreach (var tempdevice in DeviceRemoveList)
            {
                temp += tempdevice.ModuleGuid + ",";
            }
            temp = temp.TrimEnd(',');
            JObject obj = new JObject();
            obj.Add("ModuleGuidList", temp);
            var str = JsonConvert.SerializeObject(obj);
            temp = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ModuleListDelete", temp, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode == ("Success"))
            {
                // Walks backwards so each RemoveAt leaves the lower indexes still to be checked in
                // place.
                for (int i = myDeviceList.Count - 1; i >= 0; i--)
                    if (DeviceRemoveList.Contains(myDeviceList[i]))
                        myDeviceList.RemoveAt(i);
                DeviceRemoveList.Clear();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Uploads every module flagged new or modified in one batch. An empty selection returns
        /// true without any request.
        /// </summary>
        public bool UploadDevice()
        {
            List<GVPModulInfoForUPloadAndRead> module = new List<GVPModulInfoForUPloadAndRead>();
            foreach (var temdevice in myDeviceList)
            {
                if (temdevice.isNewAdd || temdevice.isModify)
                {
                    var tempModule = Mapper<GVPModulInfoForUPloadAndRead, GVPModuleInfo>(temdevice);
                    // The server's ProjectGuid is taken from GVPProjectGuid, because Mapper skips
                    // any destination property named ProjectGuid.
                    tempModule.ProjectGuid = temdevice.GVPProjectGuid.ToString();
                    // A null or empty module name is sent as a single space.
                    if (tempModule.ModuleName == null || tempModule.ModuleName == "")
                        tempModule.ModuleName = " ";
                    module.Add(tempModule);
                }
            }
            if (module.Count>0)
            {
                var str = JsonConvert.SerializeObject(module);
                str = EncryptAes(str, AesKey);
                var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=ModuleListUpdate", str, HttpVerb.POST, false);
                response = DecompressString(response);
                var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
                if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
                {
                    return true;
                }
            }
            else return true;
            return false;
        }
        /// <summary>
        /// Unlike the other reads, both lists are cleared before the request, so a failed read
        /// leaves them empty.
        /// </summary>
        public bool ReadDeviceList()
        {
            myDeviceList.Clear();
            DeviceRemoveList.Clear();
            JObject obj = new JObject();
            obj.Add("PageSize", int.MaxValue);
            obj.Add("CurrentPage", 0);
            obj.Add("PageShow", "false");
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=GetModuleInfoList", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null && reply.ReplyCode != null && reply.ReplyCode.ToUpper() == "SUCCESS")
            {
                if (reply.ReplyObject != null)
                {
                    var newDevice = JsonConvert.DeserializeObject<List<GVPModulInfoForUPloadAndRead>>(reply.ReplyObject.ToString());
                    foreach (var tempdevice in newDevice)
                    {
                        var temp = Mapper<GVPModuleInfo,GVPModulInfoForUPloadAndRead>(tempdevice);
                        // Copies ProjectGuid into GVPProjectGuid by hand, because the names differ
                        // and Mapper would not match them.
                        temp.GVPProjectGuid = tempdevice.ProjectGuid; 
                        myDeviceList.Add(temp);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a new D with its parameterless constructor and copies each public property of the
        /// source's runtime type into the destination property with the same name. Same-named
        /// properties need assignable types and a setter, otherwise SetValue throws.
        /// </summary>
        private D Mapper<D, S>(S s)
        {
            D d = Activator.CreateInstance<D>();
            var tempS = s.GetType();
            var tempD = typeof(D);
            var pS = tempS.GetProperties();
            var pD = tempD.GetProperties();
            foreach (var temps in pS)
            {
                foreach (var tempd in pD)
                {
                    // These five names are never copied automatically; callers fill them by hand.
                    // The KNX members differ in type between the two function classes, which keeps
                    // SetValue from being called across byte[] and ObservableCollection<byte>.
                    if(tempd.Name != "ProjectGuid" && tempd.Name != "KNX_DataType" && tempd.Name != "KNX_GroupAddress" && tempd.Name != "DeviceGuid" && tempd.Name != "KNX_FeedbackAddress")
                    if (tempd.Name == temps.Name)
                    {
                        tempd.SetValue(d, temps.GetValue(s));
                        // Stops at the first matching name, since property names within one type
                        // are unique.
                        break;
                    }
                }
            }
            return d;
        }
        #endregion
        #region Modbus Spk
        /// <summary>
        /// Never returns null: an empty or unreadable response yields a fresh SpkTypeReply with a
        /// null ReplyCode and an empty ReplyObject list.
        /// </summary>
        public SpkTypeReply GetModbusBaseSpkByType(int iType)
        {
            SpkTypeReply reply = new SpkTypeReply();
            JObject obj = new JObject();
            obj.Add("SpkType", iType);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=GetModbusBaseSpk", str, HttpVerb.POST, false);
            response = DecompressString(response);
            // This reply is deserialized directly into SpkTypeReply, whose ReplyObject is a typed
            // list, so no second parse is needed.
            reply = JsonConvert.DeserializeObject<SpkTypeReply>(response);
            if (reply == null)
                reply = new SpkTypeReply();
            return reply;
        }
        /// <summary>
        /// Replaces myModbusSpk with the parameters of the device given by sDeviceId. The list is
        /// cleared before the request, and any parsed reply returns true regardless of ReplyCode.
        /// </summary>
        public bool ReadModbusSpkFromServer(string sDeviceId)
        {
            myModbusSpk.Clear();
            JObject obj = new JObject();
            obj.Add("DeviceGuid", sDeviceId);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=GetModbusSpkByDeviceId", str, HttpVerb.POST, false);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            if (reply != null)
            {
                if (reply.ReplyObject != null)
                {
                    var tempEvent = JsonConvert.DeserializeObject<List<ModbusSpk>>(reply.ReplyObject.ToString());
                    if (tempEvent != null && tempEvent.Count > 0)
                    {
                        foreach (var t in tempEvent)
                        {
                            // Adding one at a time lets MyModbusSpk_CollectionChanged hook each
                            // parameter's PropertyChanged.
                            myModbusSpk.Add(t);
                        }
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends the whole myModbusSpk list in one request; an empty list returns false without
        /// contacting the server.
        /// </summary>
        public bool UploadModbusFunctionsToGvpServer()
        {
            if (myModbusSpk.Count > 0)
            {
                var str = JsonConvert.SerializeObject(myModbusSpk);
                str = EncryptAes(str, AesKey);
                var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETOUpdate=updateSpk", str, HttpVerb.POST, false);
                response = DecompressString(response);
                var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
                if (reply != null && reply.ReplyCode != null && reply.ReplyCode == "Success")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Turns the key text into AES key bytes. Null or empty text throws; shorter text is
        /// right-padded with '0', so a 20-character key gets 12 zeros, and longer text is cut to
        /// its first 32 characters. 32 ASCII characters give 32 bytes, which is a 256-bit key.
        /// </summary>
        private byte[] GetAesKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "AesKey can not is null");
            }
            if (key.Length < 32)
            {
                key = key.PadRight(32, '0');
            }
            if (key.Length > 32)
            {
                key = key.Substring(0, 32);
            }
            return Encoding.UTF8.GetBytes(key);
        }
        /// <summary>
        /// Encrypts the UTF-8 text with AES in ECB mode and PKCS7 padding and returns Base64. PKCS7
        /// always adds padding, so 20 bytes of JSON become 32 bytes of ciphertext, or 44 Base64
        /// characters, and exactly 16 bytes also become 32.
        /// </summary>
        private string EncryptAes(string source, string key)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Key = GetAesKey(key);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform transform = aes.CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(source);
                    byte[] aesdata = transform.TransformFinalBlock(data, 0, data.Length);
                    aes.Clear();
                    aes.Dispose();
                    return Convert.ToBase64String(aesdata, 0, aesdata.Length);
                }
            }
        }
        private string DecryptAes(string source, string key)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Key = GetAesKey(key);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform transform = aes.CreateDecryptor())
                {
                    byte[] data = Convert.FromBase64String(source);
                    byte[] aesdata = transform.TransformFinalBlock(data, 0, data.Length);
                    aes.Clear();
                    return Encoding.UTF8.GetString(aesdata);
                }
            }
        }
        /// <summary>
        /// Sends the credentials without an Authorization header. From the reply it keeps the
        /// Authorization value as Token_Value and UserGuid as Login_UserGuid for all later calls.
        /// </summary>
        public bool UserLogin()
        {
            JObject obj = new JObject();
            obj.Add("UserName", Login_UserName);
            obj.Add("UserPassword", Login_UserPassword);
            var str = JsonConvert.SerializeObject(obj);
            str = EncryptAes(str, AesKey);
            var response = GVPHttpRequestFunction($"http://{Http_Url}/?RENVETORequest=UserLogin", str, HttpVerb.POST,true);
            response = DecompressString(response);
            var reply = JsonConvert.DeserializeObject<ResponeMessage>(response);
            // Only a missing reply or ReplyObject fails the login; ReplyCode is not checked, and a
            // ReplyObject without an Authorization field still returns true.
            if (reply != null && reply.ReplyObject != null)
            {
                var info = JObject.Parse(reply.ReplyObject.ToString());
                if (info != null)
                {
                    if (info["Authorization"] != null)
                        Token_Value = info["Authorization"].ToString();
                    if (info["UserGuid"] != null)
                        Login_UserGuid = info["UserGuid"].ToString();
                    return true;
                }
            }
            return false;
        }
        private string CompressString(string str)
        {
            byte[] compressBeforeByte = Encoding.GetEncoding("UTF-8").GetBytes(str);
            byte[] compressAfterByte = Compress(compressBeforeByte);
            string compressString = "";
            if (compressAfterByte != null)
                compressString = Convert.ToBase64String(compressAfterByte);
            return compressString;
        }
        /// <summary>
        /// Reverses the server's response encoding (Base64, then gzip). Any exception, for example
        /// on an empty response from a failed request, is written to debug output and turned into
        /// an empty string.
        /// </summary>
        private string DecompressString(string str)
        {
            try
            {
                byte[] compressBeforeByte = Convert.FromBase64String(str);
                byte[] compressAfterByte = Decompress(compressBeforeByte);
                return Encoding.GetEncoding("UTF-8").GetString(compressAfterByte);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                return "";
            }
        }
        private byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true);
                zip.Write(data, 0, data.Length);
                zip.Close();
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Reads the decompressed data in 4096-byte chunks until Read returns 0 and returns
        /// everything collected. The GZipStream is opened with leaveOpen true, so the source stream
        /// is closed on its own afterwards.
        /// </summary>
        private byte[] Decompress(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            GZipStream zip = new GZipStream(ms, CompressionMode.Decompress, true);
            MemoryStream msreader = new MemoryStream();
            byte[] buffer = new byte[0x1000];
            while (true)
            {
                int reader = zip.Read(buffer, 0, buffer.Length);
                if (reader <= 0)
                {
                    break;
                }
                msreader.Write(buffer, 0, reader);
            }
            zip.Close();
            ms.Close();
            msreader.Position = 0;
            buffer = msreader.ToArray();
            msreader.Close();
            return buffer;
        }
        /// <summary>
        /// Sends one request and returns the raw response body. Any exception, including the
        /// WebException that HttpWebRequest throws for an error status code, makes it return an
        /// empty string.
        /// </summary>
        private string GVPHttpRequestFunction(string postURL, string jsonData, HttpVerb httpVerb, bool isLogin = false)
        {
            try
            {
                // Both ServicePointManager settings are process-wide and stay in effect for every
                // later request in the application, not just this one.
                ServicePointManager.DefaultConnectionLimit = 512;
                if (isLogin)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                }                    
                HttpWebRequest httpwebrequest = (HttpWebRequest)WebRequest.Create(postURL);
                httpwebrequest.Method = httpVerb.ToString();
                // Starts at zero so a POST without data is sent with an empty body; the real
                // length replaces it when jsonData is present.
                httpwebrequest.ContentLength = 0;
                httpwebrequest.ContentType = "application/json";
                // Without keep-alive every request opens a new connection.
                httpwebrequest.KeepAlive = false;
                // The login request carries no token; every other call sends Token_Value, which is
                // null until UserLogin has succeeded.
                if(!isLogin)
                httpwebrequest.Headers["Authorization"] = Token_Value;
                if (!string.IsNullOrEmpty(jsonData))
                {
                    byte[] bypass = Encoding.GetEncoding("UTF-8").GetBytes(jsonData);
                    httpwebrequest.ContentLength = bypass.Length;
                    using (Stream streamwrite = httpwebrequest.GetRequestStream())
                    {
                        streamwrite.Write(bypass, 0, bypass.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)httpwebrequest.GetResponse())
                {
                    string returnstring = string.Empty;
                    using (Stream streamread = response.GetResponseStream())
                    {
                        if (streamread != null)
                        {
                            using (StreamReader streamreader = new StreamReader(streamread))
                            {
                                returnstring = streamreader.ReadToEnd();
                            }
                        }
                    }
                    return returnstring;
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Logs in, then reads zones, power boxes, functions and modules in that order, reporting
        /// progress 10 to 40. The first failed step returns false and the later steps are skipped.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (UserLogin())
            {
                Downloading = true;
                if (!ReadZoneInfo())
                    return false;
                OnProcess(10);
                if (!ReadDeviceChildNode())
                    return false;
                OnProcess(20);
                if (!ReadFunctionList())
                    return false;
                OnProcess(30);
                if (!ReadDeviceList())
                    return false;
                OnProcess(40);
                // The page index is recorded only once, so repeated reads do not add duplicates.
                if (!ReadedPages.Contains((int)PageIndex))
                    ReadedPages.Add((int)PageIndex);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// Logs in, then pushes local changes in a fixed order: project, zones, node deletes, node
        /// adds and edits, module deletes and uploads, then function deletes and updates. The first
        /// failure returns false, and changes already sent stay on the server.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (UserLogin())
            {
                OnProcess(1);
                // The owning project is found by searching every company project for this
                // instance; without one, the project create or rename step is skipped.
                var tempProject = CsConst.myCompanyProject.Where(p => p.GVPList.Contains(this)).FirstOrDefault();
                if (tempProject != null)
                {
                    if (isCreatProject)
                    {
                        // A project created for the first time gets a new GUID here, and
                        // CreateNewProject sends it as the root zone's id.
                        if (GVPProjectGuid == Guid.Empty)
                            GVPProjectGuid = Guid.NewGuid();
                        if (!CreateNewProject(tempProject))
                            return false;
                    }
                    else
                    {
                        if (!ModifyProjectName(tempProject))
                            return false;
                    }
                }
                OnProcess(10);
                foreach (var tempbuilding in myBuildingList)
                {
                    // The flags are checked in order: a zone with isNewAdd is only added, even if
                    // isDelet or isModify is also set.
                    if (tempbuilding.isNewAdd)
                    {
                        if (!AddBuildingStruct(tempbuilding))
                            return false;
                    }
                    else if (tempbuilding.isDelet)
                    {
                        if (!DeletBuildingStruct(tempbuilding))
                            return false;
                    }
                    else if (tempbuilding.isModify)
                    {
                        if (!ModifyBuildingStructName(tempbuilding))
                            return false;
                    }
                }
                // Zones marked deleted are dropped locally only after every server call above has
                // succeeded, walking backwards so RemoveAt keeps the lower indexes valid.
                for (int i = myBuildingList.Count - 1; i >= 0; i--)
                {
                    var temZoneF = myBuildingList[i];
                    if (temZoneF.isDelet)
                    {
                        myBuildingList.RemoveAt(i);
                    }
                }
                OnProcess(20);
                // Node deletes are sent before node creates and edits, and module and function
                // deletes also precede their uploads.
                if (DeviceChildNodRemoveList.Count > 0)
                    if (!DeletDeviceChildNode())
                        return false;
                OnProcess(30);
                foreach (var device in myDeviceChildNodeList)
                {
                    if (device.isNewAdd)
                    {
                        if (!CreateDeviceChildNode(device))
                            return false;
                    }
                    else if (device.isModify)
                    {
                        if (!ModifyDeviceChildNode(device))
                            return false;
                    }
                }
                OnProcess(40);
                if (DeviceRemoveList.Count > 0)
                    if (!DeletDevice())
                        return false;
                OnProcess(50);
                // UploadDevice is only called when at least one module is new or modified.
                if (myDeviceList.Where(p => p.isModify == true || p.isNewAdd == true).Count() > 0)
                    if (!UploadDevice())
                        return false;
                OnProcess(60);
                if (FunctionRemoveList.Count > 0)
                    if (!DeleteFunction())
                        return false;
                OnProcess(70);
                // Uses the same selection as AddOrUpdateFunction, so an update request is made
                // only when it will contain at least one function.
                if(myFunctionList.Where(p=>p.NewAddOrNeedDelete==2 || p.isModify==true).Count()>0)
                if (!AddOrUpdateFunction())
                    return false;
                OnProcess(80);
            }
            else
                return false;
            return true;
        }
        #region Model

        /// <summary>
        /// Used for the AllTurnOn and AllTurnOff fields of ZoneInfo. Json.NET writes and reads
        /// these enums as their numeric values, as there is no string converter in this class.
        /// </summary>
        public enum EnumCommonOnOff
        {
            OFF = 0x00,
            ON = 0x01,
        }

        /// <summary>
        /// GVPHttpRequestFunction uses the member name, through ToString, as the HTTP method; every
        /// call in this class passes POST.
        /// </summary>
        public enum HttpVerb
        {
            GET,
            POST,
            PUT,
            DELETE
        }
        /// <summary>
        /// Protocol of a module as stored in GVPModuleInfo and its upload form.
        /// </summary>
        public enum EnumProtocolStyle
        {
            BUS = 0x00,
            KNX = 0x01,
            Zigbee = 0x02
        }

        /// <summary>
        /// GVPModuleInfo defaults this to Local.
        /// </summary>
        public enum EnumDeviceConnectWay
        {
            Local = 0x00,
            Remote = 0x01
        }

        public enum EnumDeviceBelonging
        {
            Self = 0x00,
            Other = 0x01
        }

        /// <summary>
        /// Mirrors the PrimaryOrNewChange value kept on modules; there are gaps in the numbering,
        /// so values are not contiguous.
        /// </summary>
        public enum EnumModuleMark
        {
            Primary = 0x00,
            NewChange = 0x03
        }

        public enum EnumDeviceStatusMark
        {
            OnLine = 0x00,
            OffLine = 0x01
        }
        /// <summary>
        /// Module category; the numbering has gaps and two high values at the end, so casting an
        /// arbitrary byte may give a value with no named member.
        /// </summary>
        public enum EnumDeviceBigClass
        {
            UnKnow = 0x00,
            Dimming = 0x01,
            Curtain = 0x02,
            IR = 0x03,
            Terminal = 0x04,
            Sensor = 0x05,
            AC = 0x07,
            FH = 0x08,
            Music = 0x09,
            Security = 0x0A,
            Timer = 0x0B,
            Logic = 0x0C,
            Energy = 0x0D,
            DoorStation = 0x0E,
            Monitor = 0x0F,
            Fan = 0x10,
            DeviceScene = 0x11,
            ClothesHanger = 0x12,
            FreshAir = 0x13,
            NetDevice = 0xFD,
            Gateway = 0xFE,
        }
        /// <summary>
        /// Type of ResponeMessage.ReplyDataType as sent back by the server.
        /// </summary>
        public enum EnumOperationDataType
        {
            DataUser = 0x00,
            DataView = 0x01,
            DataDevice = 0x02,
            DataModule = 0x03,
            DataAutoevent = 0x04,
            DataEnergyInfo = 0x05,
            DataSceneInfo = 0x06,
            DataGroupInfo = 0x07,
            DataZoneInfo = 0x08,
            DataProjectName = 0x09,
            DataViewTemp = 0x0B,
            DataViewTempUpdateAll = 0x0C,
            DataSceneTarget = 0x3D,
            DataGroupTarget = 0x47,
            DataZoneBackground = 0x51,
            DataTagInfo = 0x65,
            DataPowerBox = 0x65,
        }
        /// <summary>
        /// Wire form of a function point, used both for uploads and for reading the list back; its
        /// KNX data is byte[] where the editable class uses observable collections.
        /// </summary>
        [Serializable]
        public class GVPFunctionForUpload
        {
            public string DeviceGuid { get; set; }
            public string DeviceName { get; set; }
            public int DeviceType { get; set; }
            public int DeviceFunctionType { get; set; }
            public int ProtocolStyle { get; set; }
            public string TagGuid { get; set; }
            public int DeviceControlClicks { get; set; }
            public int DeviceStatusMark { get; set; }
            public int DeviceEnable { get; set; }
            public int DeviceHoursLife { get; set; }
            public float DevicePowerValue { get; set; }
            public string DeviceMoreMessage { get; set; }
            public string ModuleGuid { get; set; }
            public byte Bus_SubnetID { get; set; }
            public byte Bus_DeviceID { get; set; }
            public byte Bus_Channel { get; set; }
            public byte SceneNumber { get; set; }
            public string ZoneGuid { get; set; }
            public byte[] KNX_DataType { get; set; }
            public byte[] KNX_GroupAddress { get; set; }
            public byte[] KNX_FeedbackAddress { get; set; }
            /// <summary>
            /// Carries the same new/delete flag as the editable class, so Mapper copies it across
            /// in both directions.
            /// </summary>
            public byte NewAddOrNeedDelete { get; set; }
        }
        /// <summary>
        /// Editable form of a function point bound to the editor; converted to and from
        /// GVPFunctionForUpload by Mapper plus the hand-copied members.
        /// </summary>
        [Serializable]
        public class GraphicalMonitoringDevicesUpload : FunctionBasic
        {
            /// <summary>
            /// Serialized despite being private, the same way as the GVP marker field.
            /// </summary>
            [JsonProperty]
            private string _GraphicalMonitoringDevicesUploadJsonMask = "GraphicalMonitoringDevicesUpload";
            public string GraphicalMonitoringDevicesUploadJsonMask
            {
                get { return _GraphicalMonitoringDevicesUploadJsonMask; }
            }
            /// <summary>
            /// Field initializers run before this body, so the three KNX collections already exist
            /// when they are hooked.
            /// </summary>
            public GraphicalMonitoringDevicesUpload()
            {
                KNX_DataType.CollectionChanged += KNX_DataType_CollectionChanged;
                KNX_FeedbackAddress.CollectionChanged += KNX_DataType_CollectionChanged;
                KNX_GroupAddress.CollectionChanged += KNX_DataType_CollectionChanged;
            }
            /// <summary>
            /// One handler serves all three KNX collections and raises the same "KNXDataChanged"
            /// name whichever one changed.
            /// </summary>
            private void KNX_DataType_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                NotifyPropertyChanged(this, "KNXDataChanged");
            }
            /// <summary>
            /// These are fields, not properties, so Mapper's GetProperties never sees them and the
            /// callers copy their contents by hand.
            /// </summary>
            public ObservableCollection<byte> KNX_DataType = new ObservableCollection<byte>();
            public ObservableCollection<byte> KNX_GroupAddress = new ObservableCollection<byte>();
            public ObservableCollection<byte> KNX_FeedbackAddress = new ObservableCollection<byte>();
            public string DeviceGuid { get; set; }
            public string DeviceName { get; set; }
            public int DeviceType { get; set; }
            public int DeviceFunctionType { get; set; }
            public int ProtocolStyle { get; set; }
            public string TagGuid { get; set; }
            public int DeviceControlClicks { get; set; }
            public int DeviceStatusMark { get; set; }
            public int DeviceEnable { get; set; }
            public int DeviceHoursLife { get; set; }
            public float DevicePowerValue { get; set; }
            public string DeviceMoreMessage { get; set; }
            public string ModuleGuid { get; set; }
            public byte Bus_SubnetID { get; set; }
            public byte Bus_DeviceID { get; set; }
            public byte Bus_Channel { get; set; }
            public byte SceneNumber { get; set; }
            public string ZoneGuid { get; set; }
            /// <summary>
            /// Within this class, 2 selects a function for AddOrUpdateFunction, 1 makes
            /// DeleteFunction drop it from myFunctionList, and a successful update resets it to 0.
            /// </summary>
            public byte NewAddOrNeedDelete { get; set; }
            public bool isModify { get; set; }

            /// <summary>
            /// Derives Type from DeviceFunctionType, and for some groups also from DeviceType. For
            /// example, function type 2 with device type 259 gives LightRGB, and 2 with an unlisted
            /// device type gives LightDimming. Function type 9 with an unlisted device type, or an
            /// unlisted function type, leaves Type unchanged.
            /// </summary>
            public void SysFunctionBasicTypeValue()
            {
                if (DeviceFunctionType == 1)
                {
                    if (DeviceType == 268)
                        Type = CommonEnum.FunctionList.LightCurrentDetaction;
                    else
                        Type = CommonEnum.FunctionList.LightSwitch;
                }
                else if (DeviceFunctionType == 2) //light
                {
                    if (DeviceType == 257) //switch
                        Type = CommonEnum.FunctionList.LightSwitch;
                    else if (DeviceType == 259)
                        Type = CommonEnum.FunctionList.LightRGB;
                    else if (DeviceType == 258)
                        Type = CommonEnum.FunctionList.LightCCT;
                    else if (DeviceType == 260)
                        Type = CommonEnum.FunctionList.LightRGBW;
                    else
                        Type = CommonEnum.FunctionList.LightDimming;
                }
                else if (DeviceFunctionType == 3) //curtain
                {
                    if (DeviceType == 513)
                        Type = CommonEnum.FunctionList.CurtainRoller;
                    else if (DeviceType == 512)
                        Type = CommonEnum.FunctionList.CurtainTrietex;
                    else
                        Type = CommonEnum.FunctionList.CurtainModule;
                }
                else if (DeviceFunctionType == 4)
                    Type = CommonEnum.FunctionList.HVAC;
                else if (DeviceFunctionType == 13)
                    Type = CommonEnum.FunctionList.FoolHeat;
                else if (DeviceFunctionType == 5)
                    Type = CommonEnum.FunctionList.FreshAir;
                else if (DeviceFunctionType == 6)
                    Type = CommonEnum.FunctionList.FanControl;
                else if (DeviceFunctionType == 7)
                    Type = CommonEnum.FunctionList.MusicModel;
                else if (DeviceFunctionType == 10)
                    Type = CommonEnum.FunctionList.UV;
                else if (DeviceFunctionType == 11)
                    Type = CommonEnum.FunctionList.DryContact;
                else if (DeviceFunctionType == 12)
                    Type = CommonEnum.FunctionList.DeviceScene;
                else if (DeviceFunctionType == 9)
                {
                    if (DeviceType == 1280)
                        Type = CommonEnum.FunctionList.DryContactSensor;
                    else if (DeviceType == 1281)
                        Type = CommonEnum.FunctionList.MovtionSensor;
                    else if (DeviceType == 1282)
                        Type = CommonEnum.FunctionList.TemperatureSensor;
                    else if (DeviceType == 1283)
                        Type = CommonEnum.FunctionList.HumiditySensor;
                    else if (DeviceType == 1284)
                        Type = CommonEnum.FunctionList.LuxSensor;
                    else if (DeviceType == 1285)
                        Type = CommonEnum.FunctionList.TVOCSensor;
                    else if (DeviceType == 1286)
                        Type = CommonEnum.FunctionList.PM25Sensor;
                    else if (DeviceType == 1287)
                        Type = CommonEnum.FunctionList.CO2Sensor;
                    else if (DeviceType == 1290)
                        Type = CommonEnum.FunctionList.GasSensor;
                    else if (DeviceType == 1291)
                        Type = CommonEnum.FunctionList.SmokerSensor;
                    else if (DeviceType == 1305)
                        Type = CommonEnum.FunctionList.WaterSensor;
                    else if (DeviceType == 1306)
                        Type = CommonEnum.FunctionList.DoorWindSensor;
                }
                else if (DeviceFunctionType == 8)
                    Type = CommonEnum.FunctionList.EnergyMeter;
                else if (DeviceFunctionType == 17)
                    Type = CommonEnum.FunctionList.Bathroom;
            }
            /// <summary>
            /// Makes a copy by serializing to JSON and reading it back with FunctionBasicConverter,
            /// so only what Json.NET serializes survives the copy.
            /// </summary>
            public GraphicalMonitoringDevicesUpload Clone()
            {
                var strings = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<GraphicalMonitoringDevicesUpload>(strings, new FunctionBasicConverter());
            }
        }
        /// <summary>
        /// A Modbus parameter row in the shape the server sends and receives;
        /// UploadModbusFunctionsToGvpServer serializes these objects as they are.
        /// </summary>
        [Serializable]
        public class ModbusSpk : INotifyPropertyChanged
        {
            public string spkId { get; set; }
            public string spkName { get; set; }
            public string spkValue { get; set; }
            public long dataNum { get; set; }
            public long startAddress { get; set; }
            public string modbusId { get; set; }
            public string read_value { get; set; }
            public long writeValue { get; set; }
            public bool spkWrite { get; set; }
            public long division { get; set; }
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
        /// Upload shape for adding a zone: ZoneGuid holds the parent's id and NewZoneGuid the new
        /// child's id, as filled by AddBuildingStruct.
        /// </summary>
        [Serializable]
        public class ZoneInfoUpload
        {
            public string ZoneGuid { get; set; }
            public String NewZoneGuid { get; set; }
            public string ZoneName { get; set; }
        }
        /// <summary>
        /// Reply shape for GetModbusBaseSpkByType; ReplyObject is a typed, pre-created list, so a
        /// reply without one still leaves an empty list rather than null.
        /// </summary>
        [Serializable]
        public class SpkTypeReply
        {
            public string ReplyCode { get; set; }
            public string ReplyMessage { get; set; }
            public int ReplyDataType { get; set; }
            public List<SpkTypeReplyObj> ReplyObject = new List<SpkTypeReplyObj>();
            public int TotalRowCount { get; set; }
            public int AlarmCount { get; set; }
            public int PageCount { get; set; }
        }
        [Serializable]
        public class SpkTypeReplyObj
        {
            public string Id { get; set; }
            public string spkName { get; set; }
            public string spkValue { get; set; }
            public int spkType { get; set; }
        }
        /// <summary>
        /// Common reply shape. ReplyObject is declared as object, so Json.NET fills it with a JSON
        /// token that callers turn back into text and deserialize again.
        /// </summary>
        [Serializable]
        public class ResponeMessage
        {
            public string ReplyCode { get; set; }
            public string ReplyMessage { get; set; }
            public EnumOperationDataType ReplyDataType { get; set; }
            public object ReplyObject { get; set; }
            public int TotalRowCount { get; set; }
            public int PageCount { get; set; }
        }
        /// <summary>
        /// Wire form of a module for ModuleListUpdate and GetModuleInfoList; its ProjectGuid
        /// corresponds to GVPModuleInfo.GVPProjectGuid and is copied by hand.
        /// </summary>
        [Serializable]
        public class GVPModulInfoForUPloadAndRead
        {
            public string ProjectGuid { get; set; }
            public string ModuleUpdateTime { get; set; }
            public string ModuleVersionInfo { get; set; }
            public string ModuleMoreMessage { get; set; }
            public string PowerBoxGuid { get; set; }
            public string ModuleTypeEnglishName { get; set; }
            public string ModuleTypeChineseName { get; set; }
            public string ModuleNetworkClientID { get; set; }
            public string ModuleNetworkMac { get; set; }
            public EnumDeviceBelonging ModuleBelong { get; set; }
            public EnumDeviceConnectWay ModuleConnectWay { get; set; }
            public EnumModuleMark PrimaryOrNewChange { get; set; }
            public EnumDeviceStatusMark ModuleStatsMark { get; set; }
            public byte ModuleChannelsCount { get; set; }
            public byte ModuleDeviceNumber { get; set; }
            public byte ModuleSubnet { get; set; }
            public string ModuleIPaddress { get; set; }
            public string PhysicalAddress { get; set; }
            public string ModuleMac { get; set; }
            public string TagGuid { get; set; }
            public EnumProtocolStyle ProtocolStyle { get; set; }
            public EnumDeviceBigClass ModuleType { get; set; }
            public string ModuleName { get; set; }
            public string ModuleGuid { get; set; }
            public long Order_Datetime { get; set; }
            public byte[] HeartBeat { get; set; }
        }
        /// <summary>
        /// Editable module kept in myDeviceList; Mapper converts it to and from the wire form by
        /// matching property names.
        /// </summary>
        [Serializable]
        public class GVPModuleInfo : DeviceBasic
        {
            /// <summary>
            /// Exposes the private marker below, which JsonProperty keeps in the serialized JSON.
            /// </summary>
            public string GVPModuleInfoJsonMark
            {
                get { return _GVPModuleInfoJsonMark; }
            }
            [JsonProperty]
            private string _GVPModuleInfoJsonMark = "GVPModuleInfo";
            public string GVPProjectGuid { get; set; }
            /// <summary>
            /// The three flags are excluded from JSON, so a saved and reloaded project starts with
            /// no pending new, modified or deleted modules.
            /// </summary>
            [JsonIgnore]
            public bool isDeleteDevice { get; set; }
            [JsonIgnore]
            public bool isNewAdd { get; set; }
            [JsonIgnore]
            public bool isModify { get; set; }
            public string ModuleUpdateTime { get; set; }
            public string ModuleVersionInfo { get; set; }
            public string ModuleMoreMessage { get; set; }
            public string PowerBoxGuid { get; set; }
            public string ModuleTypeEnglishName { get; set; }
            public string ModuleTypeChineseName { get; set; }
            public string ModuleNetworkClientID { get; set; }
            public string ModuleNetworkMac { get; set; }
            public EnumDeviceBelonging ModuleBelong { get; set; }
            /// <summary>
            /// New modules start as Local until the setter changes the value.
            /// </summary>
            private EnumDeviceConnectWay _ModuleConnectWay = EnumDeviceConnectWay.Local;
            public EnumDeviceConnectWay ModuleConnectWay
            {
                get { return _ModuleConnectWay; }
                // The setter stores the value first and then notifies with the new value and the
                // name "ModuleConnectWay".
                set { _ModuleConnectWay = value; NotifyPropertyChanged(_ModuleConnectWay, "ModuleConnectWay"); }
            }
            public EnumModuleMark PrimaryOrNewChange { get; set; }
            public EnumDeviceStatusMark ModuleStatsMark { get; set; }
            public byte ModuleChannelsCount { get; set; }
            public byte ModuleDeviceNumber { get; set; }
            public byte ModuleSubnet { get; set; }
            public string ModuleIPaddress { get; set; }
            public string PhysicalAddress { get; set; }
            public string ModuleMac { get; set; }
            public string TagGuid { get; set; }
            public EnumProtocolStyle ProtocolStyle { get; set; }
            public EnumDeviceBigClass ModuleType { get; set; }
            public string ModuleName { get; set; }
            public string ModuleGuid { get; set; }
            public long Order_Datetime { get; set; }
            public byte[] HeartBeat { get; set; }
        }
        /// <summary>
        /// One zone as returned by ZoneListShow; ReadZoneInfo uses only ZoneGuid, ParentZoneGuid
        /// and ZoneName.
        /// </summary>
        [Serializable]
        public class ZoneInfo
        {
            public string ZoneBmgIconUrl { get; set; }
            public string ZoneBackColor { get; set; }
            public int BackGroundShowType { get; set; }
            public int ZoneLayout { get; set; }
            public string ZoneSource { get; set; }
            public string ZoneMoreMessage { get; set; }
            public EnumCommonOnOff AllTurnOn { get; set; }
            public DateTime ZoneCreateTime { get; set; }
            public int SeqNumber { get; set; }
            public string ParentZoneGuid { get; set; }
            public string ZoneLevelName { get; set; }
            public string ZoneLevel { get; set; }
            public string ZoneName { get; set; }
            public string ZoneGuid { get; set; }
            public int ZoneVisible { get; set; }
            public EnumCommonOnOff AllTurnOff { get; set; }
        }
        /// <summary>
        /// One power box from GetPowerBoxList; ReadDeviceChildNode copies PowerBoxName and the
        /// parsed PowerBoxGuid into a DeviceChildNode.
        /// </summary>
        [Serializable]
        public class GVPDeviceNode
        {
            public string PowerBoxGuid { get; set; }
            public string PowerBoxName { get; set; }
            public string MoreMessage { get; set; }
        }
        #endregion
    }
}

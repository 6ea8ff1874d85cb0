/*
 * Holds a project's saved data and runtime state, and turns changes in its buildings, devices,
 * device nodes, target templates and gateway into one PropertyChanged event. That event carries
 * the project, a sender, a function, a value, a name and a ProjectPropertieEnum category.
 * ProjectCommon keeps identity, location and sync fields and relays building changes.
 * ProjectStruct adds the device collections and sorts projects by building, unit, floor and house.
 * The constructors hook handlers onto the collection instances created by the field initializers,
 * so only items added to those instances are relayed. ProjectDeviceFilter records whether its
 * filter settings changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using CommonUserControl;
using Newtonsoft.Json;

namespace DeviceCommon
{
    /// <summary>
    /// Json.NET writes the public fields and properties, including myBuildingList, and skips
    /// members marked JsonIgnore.
    /// </summary>
    [Serializable]
    public class ProjectCommon
    {
        /// <summary>
        /// Hooks building-list changes so they reach PropertyChanged as room notifications.
        /// </summary>
        public ProjectCommon()
        {
            myBuildingList.CollectionChanged += new NotifyCollectionChangedEventHandler(myBuildingStruct_ListChanged);
            
        }

        /// <summary>
        /// Add hooks and reports each new building, Remove reports each old item, and Reset sends
        /// one report. Move and Replace send nothing.
        /// </summary>
        private void myBuildingStruct_ListChanged(object sender,NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        // Only buildings added through this collection get their PropertyChanged
                        // hooked. Removal raises a notice but does not unhook the handler.
                        if (item != null && item is BuildingStruct)
                        {
                            (item as BuildingStruct).PropertyChanged += myBuildingStruct_PropertyChanged;
                            // This uses the three-argument overload, so listeners get the building
                            // in the function slot, "myBuildingStruct_Add" as the name and a null
                            // value.
                            NotifyPropertyChanged(item, "myBuildingStruct_Add", ProjectPropertieEnum.room);
                        }
                    }
                }
                else if (e.Action==NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems)
                    {
                        NotifyPropertyChanged(item, "myBuildingStruct_Remove", ProjectPropertieEnum.room);
                    }
                }
                else if(e.Action==NotifyCollectionChangedAction.Reset)
                {
                    // On Reset the old items are not reported, so the sender is null.
                    NotifyPropertyChanged(null, "myBuildingStruct_Reset", ProjectPropertieEnum.room);
                }
                
            }
            catch (Exception ex)
            {
                // An exception from a listener ends the loop, so later items in the same change
                // are neither hooked nor reported. The exception goes only to debug output.
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Relays a building's own change as a room notification and drops its property argument: a
        /// building name "Name" arrives as "myBuildingStruct_Name".
        /// </summary>
        private void myBuildingStruct_PropertyChanged(object sender, object property, string strname)
        {
            NotifyPropertyChanged(sender, "myBuildingStruct_" + strname, ProjectPropertieEnum.room);
        }

        /// <summary>
        /// This is a public field, not a property. Assigning a new collection to it would leave the
        /// replacement without the constructor's handler, so nothing in it would be relayed.
        /// </summary>
        public ObservableCollection<BuildingStruct> myBuildingList = new ObservableCollection<BuildingStruct>();

        public long userId { get; set; }

        private string _ProjectName = "";
        /// <summary>
        /// Every set raises a project notification, even when the name is unchanged, and the new
        /// name goes in the function slot.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return _ProjectName;
            }
            set
            {
                _ProjectName = value;
                NotifyPropertyChanged(value, "ProjectName", ProjectPropertieEnum.project);
            }
        }

        /// <summary>
        /// The explicit values keep the stored numbers stable if members are reordered.
        /// </summary>
        public enum ProjectTypeEnum : int
        {
            Loacal = 0,
            Clound = 1
        }
        public ProjectTypeEnum myProjectTypeEnum { get; set; }

        public bool isBindGateway { get; set; }

        public bool isNeedModifyProjectName { get; set; }

        public string deliverStatus { get; set; }

        private long _homeId;
        /// <summary>
        /// Like ProjectName, every set raises a project notification, with the id as the function
        /// value.
        /// </summary>
        public long homeId
        {
            get
            {
                return _homeId;
            }
            set
            {
                _homeId = value;
                NotifyPropertyChanged(_homeId, "homeId", ProjectPropertieEnum.project);
            }
        }

        public string localSecret { get; set; }

        public string configUrl { get; set; }

        public long fileId { get; set; }

        public int debugStatus { get; set; }

        public long debugTime { get; set; }

        public string buildNo { get; set; }
        /// <summary>
        /// Display-only: this is not written to JSON, so only buildNo is saved.
        /// </summary>
        [JsonIgnore]
        public string BuildingName
        {
            get
            {
                // Reading this property writes "1" into a blank buildNo, so a getter call changes
                // the saved data. Numeric values get the building suffix from language entry 1245,
                // for example "3" plus that suffix; non-numeric values are returned unchanged.
                if (buildNo == null || buildNo.Trim() == "")
                {
                    buildNo = "1";
                    return "1" + ControlCommonCscont.myLanguageList[1245].CurrentDisplay;
                }
                else
                {
                    // IsNumeric decides whether the suffix is added, so "3" becomes "3" plus the
                    // suffix and "A" stays "A".
                    if (CommonUserControl.ControlCommonFunction.IsNumeric(buildNo))
                    {
                        return buildNo + ControlCommonCscont.myLanguageList[1245].CurrentDisplay;
                    }
                    else
                    {
                        return buildNo;
                    }
                }
            }
        }

        public string floorNo { get; set; }
        [JsonIgnore]
        public string FloorName
        {
            get
            {
                // Same as BuildingName: a blank floorNo is set to "1", and language entry 1246
                // supplies the suffix.
                if (floorNo == null || floorNo.Trim() == "")
                {
                    floorNo = "1";
                    return "1" + ControlCommonCscont.myLanguageList[1246].CurrentDisplay;
                }
                else
                {
                    if (CommonUserControl.ControlCommonFunction.IsNumeric(floorNo))
                    {
                        return floorNo + ControlCommonCscont.myLanguageList[1246].CurrentDisplay;
                    }
                    else
                    {
                        return floorNo;
                    }
                }
            }
        }

        public string houseNo { get; set; }

        public long houseId { get; set; }

        public string unitNo { get; set; }
        [JsonIgnore]
        public string UnitName
        {
            get
            {
                // Same pattern: a blank unitNo is set to "1", and language entry 1247 supplies the
                // suffix.
                if (unitNo == null || unitNo.Trim() == "")
                {
                    unitNo = "1";
                    return "1" + ControlCommonCscont.myLanguageList[1247].CurrentDisplay;
                }
                else
                {
                    if (CommonUserControl.ControlCommonFunction.IsNumeric(unitNo))
                    {
                        return unitNo + ControlCommonCscont.myLanguageList[1247].CurrentDisplay;
                    }
                    else
                    {
                        return unitNo;
                    }
                }
            }
        }

        
        public string projectId { get; set; }
        public string uid { get; set; }

        private DateTime _LastModifyTime;
        /// <summary>
        /// Unlike ProjectName and homeId, setting this raises no notification.
        /// </summary>
        public DateTime LastModifyTime
        {
            get
            {
                return _LastModifyTime;
            }
            set
            {
                _LastModifyTime = value;
            }
        }
        public string ProjectcommunityCode { get; set; }
        /// <summary>
        /// The JsonIgnore flags from here on are runtime-only. After loading from JSON they hold
        /// their defaults, false or 0.
        /// </summary>
        [JsonIgnore]
        public bool isClearBuilding { get; set; }
        [JsonIgnore]
        public bool isLoadedFileFromLocal { get; set; }
        [JsonIgnore]
        public bool isDownloadFail { get; set; }
        [JsonIgnore]
        public bool isDownloadSuccee { get; set; }
        [JsonIgnore]
        public bool isDownloading { get; set; }
        [JsonIgnore]
        public bool isUploading { get; set; }
        [JsonIgnore]
        public bool isUploadSuccee { get; set; }
        [JsonIgnore]
        public bool isUploadFail { get; set; }
        [JsonIgnore]
        public int Process { get; set; }
        [JsonIgnore]
        public bool isSysAlteVoAndRENVETOStatus { get; set; }
        public  DateTime LastAutoSaveTime { get; set; }
        public Guid ProjectGuid { get; set; }
        private DateTime _LastSysCloudTime;
        /// <summary>
        /// Plain backing field with no notification, the same as LastModifyTime.
        /// </summary>
        public DateTime LastSysCloudTime
        {
            get
            {
                return _LastSysCloudTime;
            }
            set
            {
                _LastSysCloudTime = value;
            }
        }
        public bool isProjectInfoChanged { get; set; }


        /// <summary>
        /// Slot order is project, sender, function, value, name and category. The project slot
        /// always holds the raising ProjectCommon, so a listener on several projects can tell them
        /// apart.
        /// </summary>
        public delegate void PropertyChangeDelegate(ProjectCommon project, object sender, object function, object property, string propertyname, ProjectPropertieEnum PropertieEnum);
        /// <summary>
        /// Every relay in this file ends in this one event. It is null when there are no
        /// subscribers, which is why both raisers check before calling.
        /// </summary>
        public event PropertyChangeDelegate PropertyChanged;
        [JsonIgnore]
        public bool isUnallocatedNodeDragOver { get; set; }
        [JsonIgnore]
        public bool isHouseAreaDragOver { get; set; }
        /// <summary>
        /// 属性值变化（不含设备列表）
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="function">事件发起者成员</param>
        /// <param name="PropertyValue">属性值</param>
        /// <param name="propertyName">属性名称</param>
        protected virtual void NotifyPropertyChanged(object sender, object function, object PropertyValue, string propertyName, ProjectPropertieEnum PropertieEnum)
        {
            if (PropertyChanged != null)
            {
                // All arguments pass through unchanged, with this added as the project.
                PropertyChanged(this, sender, function, PropertyValue, propertyName, PropertieEnum);
            }
        }

        /// <summary>
        /// 属性值变化（不含设备列表）
        /// </summary>
        /// <param name="propervalue">属性值</param>
        /// <param name="propertyName">属性名称</param>
        protected virtual void NotifyPropertyChanged(object propervalue, string propertyName, ProjectPropertieEnum PropertieEnum)
        {
            if (PropertyChanged != null)
            {
                // The given value goes in the function slot and the value slot is null. Example:
                // ProjectName = "A" raises (this, this, "A", null, "ProjectName", project).
                PropertyChanged(this, this, propervalue, null, propertyName, PropertieEnum);
            }
        }
    }

    /// <summary>
    /// The base constructor runs first, so building changes are relayed here too. This class adds
    /// three more relayed collections and orders projects by location.
    /// </summary>
    [Serializable]
    public class ProjectStruct : ProjectCommon, IComparable<ProjectStruct>
    {
        /// <summary>
        /// Not saved, and created fresh on every construction. It is not in DeviceChildNodeList, so
        /// its changes are never relayed.
        /// </summary>
        [JsonIgnore]
        public DeviceChildNode UnallocatedDeviceChildNode = new DeviceChildNode();

        /// <summary>
        /// Each device added here is hooked, and its changes come out as device notifications.
        /// </summary>
        public ObservableCollection<DeviceBasic> myDeviceList = new ObservableCollection<DeviceBasic>();

        public ObservableCollection<TargetTemplate> myTargetTemplate = new ObservableCollection<TargetTemplate>();

        /// <summary>
        /// Nodes added here are hooked through the standard PropertyChangedEventArgs, unlike the
        /// other item types.
        /// </summary>
        public ObservableCollection<DeviceChildNode> DeviceChildNodeList = new ObservableCollection<DeviceChildNode>();

        /// <summary>
        /// isSerializabling is set to true on every construction.
        /// </summary>
        public ProjectStruct()
        {
            isSerializabling = true;//序列化标志
            // Hooking happens after the field initializers, so the collections are still empty and
            // only later additions are relayed.
            DeviceChildNodeList.CollectionChanged += new NotifyCollectionChangedEventHandler(DeviceChildNodeList_CollectionChanged);
            myDeviceList.CollectionChanged += new NotifyCollectionChangedEventHandler(myDeviceList_ListChanged);
            myTargetTemplate.CollectionChanged += MyTargetTemplate_CollectionChanged;
        }

        /// <summary>
        /// On Add, each new template is hooked before the single notification, so listeners that
        /// react to it already see the template's later changes.
        /// </summary>
        private void MyTargetTemplate_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is TargetTemplate)
                    {
                        (item as TargetTemplate).PropertyChanged += myTargetTemplate_PropertyChanged;
                    }
                }
                // Every other action, including Remove and Reset, sends the same whole-collection
                // notification without unhooking item handlers.
                NotifyPropertyChanged(myTargetTemplate, "myTargetTemplate", ProjectPropertieEnum.TargetTemplate);
            }
            else
            {
                NotifyPropertyChanged(myTargetTemplate, "myTargetTemplate", ProjectPropertieEnum.TargetTemplate);

            }
        }

        /// <summary>
        /// The template's own sender moves into the sender slot, its second argument into the
        /// function slot, and the name gets the "myTargetTemplate_" prefix. The value is null.
        /// </summary>
        private  void myTargetTemplate_PropertyChanged(object obj, object sender, string e)
        {
            NotifyPropertyChanged(obj, sender, null, "myTargetTemplate_" + e, ProjectPropertieEnum.TargetTemplate);
        }

        /// <summary>
        /// The constructor does not hook this instance. Call
        /// AddGateWayCommonForMQTTGatewayPropertyChanged after construction, and again after
        /// assigning a new gateway, or its changes are not relayed.
        /// </summary>
        public GateWayCommon GateWayCommonForMQTTGateway = new GateWayCommon();
        /// <summary>
        /// Removes the handler before adding it so repeated calls leave exactly one subscription.
        /// </summary>
        public void AddGateWayCommonForMQTTGatewayPropertyChanged()
        {
            GateWayCommonForMQTTGateway.PropertyChanged -= GateWayCommonForMQTTGateway_PropertyChanged;
            GateWayCommonForMQTTGateway.PropertyChanged += GateWayCommonForMQTTGateway_PropertyChanged;

        }
        /// <summary>
        /// Gateway changes keep all four parts and are relayed under the device category.
        /// </summary>
        public void GateWayCommonForMQTTGateway_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {

            NotifyPropertyChanged(objDev, objFunction, objProperty, propertyname, ProjectPropertieEnum.device);
        }
        /// <summary>
        /// Add hooks and reports each node, and Remove reports each node. The remove path does not
        /// unhook the node's handler.
        /// </summary>
        private void DeviceChildNodeList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is DeviceChildNode)
                    {
                        (item as DeviceChildNode).PropertyChanged += DeviceChildNodeTmp_PropertyChanged;
                        // Reset is not handled, so clearing this list raises no notification.
                        NotifyPropertyChanged(item, "Device_Node_Add", ProjectPropertieEnum.devicenode);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    if (item != null && item is DeviceChildNode)
                    {
                        NotifyPropertyChanged(item, "Device_Node_Remove", ProjectPropertieEnum.devicenode);
                    }
                }
            }
        }

        /// <summary>
        /// The node goes in the function slot through the three-argument overload, and
        /// e.PropertyName is passed without a prefix.
        /// </summary>
        private void DeviceChildNodeTmp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, e.PropertyName, ProjectPropertieEnum.devicenode);
        }

        /// <summary>
        /// Clears selection on the unallocated node, all nodes, their catalogs and all devices.
        /// </summary>
        public void SetDeviceAndDeviceChildNodeUnselected()
        {
            UnallocatedDeviceChildNode.isSelected = false;
            UnallocatedDeviceChildNode.DeviceCatalogList.ForEach(t => t.isSelected = false);
            // isZoneUnallocateSelected, isHouseAreaSelected and isMainFormSelected are left as
            // they are.
            isProjectDevcieSelected = false;
            foreach (DeviceChildNode item in DeviceChildNodeList)
            {
                item.isSelected = false;
                item.DeviceCatalogList.ForEach(t => t.isSelected = false);
            }
            foreach (DeviceBasic item in myDeviceList)
                item.isSelected = false;
        }

        /// <summary>
        /// Add reports each device by itself, and any other action reports the whole list once as
        /// "myDeviceList". Only the reports depend on isLoadingDeviceListFormFile. Hooking does
        /// not.
        /// </summary>
        private void myDeviceList_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is DeviceBasic)
                        {
                            (item as DeviceBasic).PropertyChanged += DeviceList_PropertyChanged;
                            // While loading from file, handlers are still attached but
                            // notifications are suppressed, so a bulk load does not flood
                            // listeners.
                            if (!isLoadingDeviceListFormFile)
                            {
                                NotifyPropertyChanged(item, "myDeviceList_Add", ProjectPropertieEnum.device);
                            }
                        }
                    }
                }
                else
                {
                    if (!isLoadingDeviceListFormFile)
                    {
                        NotifyPropertyChanged(myDeviceList, "myDeviceList", ProjectPropertieEnum.device);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Device changes are relayed as they come, under the device category. A listener's
        /// exception is logged here and does not reach the device that raised the change.
        /// </summary>
        private void DeviceList_PropertyChanged(object sender, object function, object PropertyValue, string strPropertyName)
        {
            try
            {
                NotifyPropertyChanged(sender, function, PropertyValue, strPropertyName, ProjectPropertieEnum.device);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }
        [JsonIgnore]
        public bool isMainFormSelected { get; set; }

        [JsonIgnore]
        public bool isEmptyProjectForMainForm { get; set; }
        [JsonIgnore]
        public bool isProjectDevcieSelected { get; set; }
        [JsonIgnore]
        public bool isZoneUnallocateSelected { get; set; }
        [JsonIgnore]
        public bool isHouseAreaSelected { get; set; }
        /// <summary>
        /// JsonIgnore means loading JSON does not touch this flag, so it keeps the true set by the
        /// constructor.
        /// </summary>
        [JsonIgnore]
        public bool isSerializabling { get; set; }
        /// <summary>
        /// Defaults to false, so device-list notifications flow unless a caller sets it.
        /// </summary>
        [JsonIgnore]
        public bool isLoadingDeviceListFormFile { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [JsonIgnore]
        public ProjectDeviceFilter ProjectDeviceFilterTmp { get; set; }
        #region 比较大小
        /// <summary>
        /// Compares by building, then unit, then floor display names. Those getters can write "1"
        /// into blank numbers. Once the first name that differs is found, the raw numbers are
        /// compared with CompareSpace, which can order them differently from the display names.
        /// </summary>
        public int CompareTo(ProjectStruct other)
        {
            int Result = 0;
            // Only whether two names are equal is used; the sign comes from CompareSpace. Example:
            // buildNo "2" and "10" give different names, and CompareSpace then returns a negative
            // value because 2 < 10. A null other throws here.
            Result = BuildingName.CompareTo(other.BuildingName);
            if (Result == 0)
            {
                Result = UnitName.CompareTo(other.UnitName);
                if (Result == 0)
                {
                    Result = FloorName.CompareTo(other.FloorName);
                    if (Result == 0)
                    {
                        // houseNo has no display getter, so it is compared as stored, including
                        // when blank.
                        return CompareSpace(houseNo, other.houseNo);
                    }
                    else
                    {
                        return CompareSpace(floorNo, other.floorNo);
                    }
                }
                else
                {
                    return CompareSpace(unitNo, other.unitNo);
                }
            }
            else
            {
                return CompareSpace(buildNo, other.buildNo);
            }
        }

        /// <summary>
        /// Pure numbers sort before anything else and compare by value, so "2" comes before "10".
        /// Text that starts with digits compares by its leading digit run, so "2A" comes before
        /// "10B", and it sorts before text with no leading digit. Two strings with no leading
        /// digits compare as plain text.
        /// </summary>
        private int CompareSpace(string strThis, string strOther)
        {
            int Result = 0;
            // Only the ASCII digits count as leading digits.
            List<char> myCharList = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            if (ControlCommonFunction.IsNumeric(strThis))
            {
                if (ControlCommonFunction.IsNumeric(strOther))
                {
                    // Example: "3" against "12" gives 3.CompareTo(12), which is negative, though
                    // plain text order would put "12" first.
                    Result = Convert.ToInt32(strThis).CompareTo(Convert.ToInt32(strOther));
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (ControlCommonFunction.IsNumeric(strOther))
                {
                    return 1;
                }
                else
                {
                    // An empty or null string compares as plain text, since it has no first character.
                    if (string.IsNullOrEmpty(strThis) || string.IsNullOrEmpty(strOther))
                    {
                        return string.Compare(strThis, strOther);
                    }
                    // Example: "12-1" against "12-3" both have the leading run "12", so the result
                    // is 0 and the rest of each string is never compared.
                    if (myCharList.Contains(strThis[0]))
                    {
                        if (myCharList.Contains(strOther[0]))
                        {
                            string strThisTmp = "";
                            string strOtherTmp = "";
                            foreach (var item in strThis)
                            {
                                if (myCharList.Contains(item)) strThisTmp += item.ToString();
                                else
                                {
                                    break;
                                }
                            }
                            foreach (var item in strOther)
                            {
                                if (myCharList.Contains(item)) strOtherTmp += item.ToString();
                                else
                                {
                                    break;
                                }
                            }
                            // A leading digit run too long for an int throws here.
                            Result = Convert.ToInt32(strThisTmp).CompareTo(Convert.ToInt32(strOtherTmp));
                        }
                        else
                        {
                            // A leading digit sorts before a leading non-digit, the same as
                            // numbers before text above.
                            return -1;
                        }
                    }
                    else
                    {
                        if (myCharList.Contains(strOther[0]))
                        {
                            // This mirrors the case above: text without a leading digit sorts
                            // after text with one.
                            return 1;
                        }
                        // string.Compare uses the current culture, so letter order can differ from
                        // raw character codes.
                        Result = string.Compare(strThis, strOther);
                    }
                }
            }
            return Result;
        }


        #endregion
    }

    /// <summary>
    /// Holds the current device filter settings and a flag that records whether they changed.
    /// </summary>
    [Serializable]
    public class ProjectDeviceFilter
    {
        private DeviceBasic _DeviceBasicTmp;
        public DeviceBasic DeviceBasicTmp
        {
            get
            {
                return _DeviceBasicTmp;
            }
            set
            {
                // Marks the filter as changed only on a real change of value; the flag is never
                // cleared here.
                if (_DeviceBasicTmp != value)
                {
                    isFilterInfoChanged = true;
                    _DeviceBasicTmp = value;
                }
            }
        }
        private bool _FilterEmptyRemark;
        public bool FilterEmptyRemark
        {
            get
            {
                return _FilterEmptyRemark;
            }
            set
            {
                // Same rule as DeviceBasicTmp. Setting true twice raises the flag on the first
                // set, and the second set does nothing.
                if (_FilterEmptyRemark != value)
                {
                    isFilterInfoChanged = true;
                    _FilterEmptyRemark = value;
                }
            }
        }
        /// <summary>
        /// Starts false, and the public setter is the only way to clear it.
        /// </summary>
        public bool isFilterInfoChanged { get; set; }





    }
}

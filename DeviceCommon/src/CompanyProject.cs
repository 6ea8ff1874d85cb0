/*
 * Models one company project and gathers change notifications from everything it holds into a
 * single PropertyChanged event. The constructor hooks the structure list, the location object and
 * the GVP list, and items added to either list get their own change events relayed. Every route
 * ends in the protected NotifyPropertyChanged, which invokes subscribers only when there are any.
 * Properties marked JsonIgnore hold runtime state such as selection, upload and download flags and
 * are left out of Json.NET output, while the rest is persisted. The file also holds the observable
 * location type and a contract resolver that keeps or drops named properties when serializing.
 */
using CommonUserControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection.Emit;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Windows.Forms;

namespace DeviceCommon
{
    [Serializable]
    public class CompanyProject
    {
        #region Delegate

        /// <summary>
        /// Signature shared by this class's event and the ProjectStruct events it relays. project
        /// may be null, and which object lands in function or property depends on the raising path,
        /// so handlers should check propertyname and PropertieEnum before reading them.
        /// </summary>
        public delegate void PropertyChangeDelegate(ProjectCommon project, Object sender, Object function, object property, string propertyname, ProjectPropertieEnum PropertieEnum);

        #endregion

        #region Event

        /// <summary>
        /// Raised for every change gathered by this class; with no subscriber the notifications are
        /// dropped.
        /// </summary>
        public event PropertyChangeDelegate PropertyChanged;

        #endregion

        /// <summary>
        /// Field initializers have already created the three objects, so the handlers attach to
        /// those instances only. If a field is later assigned a new collection or location, the new
        /// object has no handler until one is attached.
        /// </summary>
        public CompanyProject()
        {
            ProjectStructList.CollectionChanged += MyProjectStructList_CollectionChanged;
            location.PropertyChanged += Location_PropertyChanged;
            GVPList.CollectionChanged += GVPList_CollectionChanged;
        }

        /// <summary>
        /// Only Add actions attach the relay handler. Other actions attach or detach nothing and,
        /// unlike the structure list handler, raise no event of their own. Adding the same GVP
        /// twice attaches the handler twice, so each of its changes is relayed twice.
        /// </summary>
        private void GVPList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var s in e.NewItems)
                {
                    if (s != null && s is GVP)
                    {
                        (s as GVP).PropertyChanged += GVPList_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Remaps the GVP arguments: objDev goes out as function and objFunction as property.
        /// objProperty and the original property name are dropped and replaced by the fixed name
        /// "GVPList_" with the GVP category.
        /// </summary>
        private void GVPList_PropertyChanged(Object objDev, Object objFunction, object objProperty, string propertyname)
        {
            NotifyPropertyChanged(null, this, objDev, objFunction, "GVPList_", ProjectPropertieEnum.GVP);
        }

        /// <summary>
        /// Any location field change is reported once as "location" under the Company category; the
        /// specific field name in e is not passed on.
        /// </summary>
        private void Location_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(null, this, null, null, "location", ProjectPropertieEnum.Company);
        }

        /// <summary>
        /// Attaches the relay to each added ProjectStruct, then reports "ProjectStructList" for
        /// every action, including removals and resets, so subscribers learn of all list edits.
        /// Removed items keep their handler.
        /// </summary>
        private void MyProjectStructList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var s in e.NewItems)
                {
                    if (s != null && s is ProjectStruct)
                    {
                        (s as ProjectStruct).PropertyChanged += CompanyProject_PropertyChanged;
                    }
                }
            }

            NotifyPropertyChanged(null, this, null, null, "ProjectStructList", ProjectPropertieEnum.Company);
        }

        /// <summary>
        /// Passes a structure's event through unchanged, so subscribers still see the original
        /// project, sender and category.
        /// </summary>
        private void CompanyProject_PropertyChanged(ProjectCommon project, Object sender, Object function , object property, string propertyname, ProjectPropertieEnum PropertieEnum)
        {
            NotifyPropertyChanged(project, sender, function, property, propertyname, PropertieEnum);
        }

        public CompanyProjectTypeEnum myCompanyProjectTypeEnum { get; set; }

        /// <summary>
        /// Also names the backup file, so changing it points strBackUPPath at a different file.
        /// </summary>
        public Guid CompanyProjectGuid { get; set; }

        /// <summary>
        /// Save backuppath when loading project if connect to cloud
        /// Becuase when save the project, isConnectToCloud is off
        /// </summary>
        public Guid CompanyProjectBackUpGuid { get; set; }

        /// <summary>
        /// Backup file path of the company project
        /// </summary>
        [JsonIgnore()]
        public string strBackUPPath
        {
            get
            {
                // Rebuilt on every read from the default home path, the Guid in its default
                // hyphenated 36-character form and the .projbackup extension; it is never stored
                // in JSON.
                return CommonHelper.strDefaultHomeSavePath + "\\" + CompanyProjectGuid.ToString() + ".projbackup";
            }
        }

        /// <summary>
        /// Wether the project is selected on ListView
        /// </summary>
        [JsonIgnore()]
        public bool isMainFormSelected { get; set; }

        /// <summary>
        /// Whether the company is selected(this field is not comapny related,but should add to this class becaue
        /// it can be deserailizate from this class,Let us to check it)
        /// </summary>
        [JsonIgnore()]
        public bool isSelected { get; set; }

        #region Web  Device Development

        public string ProjectSavePath { get; set; }

        public long userId { get; set; }

        public string appSource { get; set; }

        public long companyId { get; set; }

        public string communityCode { get; set; }

        private string _communityName = "";
        public string communityName
        {
            get
            {
                return _communityName;
            }
            // Every assignment raises an event, even when the value is unchanged, and passes the
            // new name as the function argument.
            set
            {
                _communityName = value;
                NotifyPropertyChanged(null, this, _communityName, null, "communityName", ProjectPropertieEnum.Company);
            }
        }
        public long communityId { get; set; }

        

        public long debugEndDate { get; set; }

        public string debugStatus { get; set; }

        public long debugStartDate { get; set; }

        public long finalDebugTime { get; set; }

        public long debugUserId { get; set; }

        public long templateId { get; set; }

        public long sourceUserId { get; set; }

        public string templateVisiable { get; set; }

        public long tenantId { get; set; }

        public string sourceUserName { get; set; }

        public long createTime { get; set; }

        public long templateConfigId { get; set; }

        public string projectType { get; set; }

        public string configUrl { get; set; }

        public string protocolType { get; set; }

        /// <summary>
        /// 配置文件中的地址信息仅用于显示
        /// </summary>
        private string _address = "";
        public string address {
            get
            { 
                return _address; 
            }
            // As with communityName, each assignment notifies and passes the new address as the
            // function argument.
            set
            {
                _address = value;
                NotifyPropertyChanged(null, this, _address, null, "address", ProjectPropertieEnum.Company);
            }
        }

        /// <summary>
        /// 行政区域信息
        /// </summary>
        public CompanyProjectLocation location = new CompanyProjectLocation();

        /// <summary>
        /// 房屋身份标识组
        /// CommunityId_StructureType_NsRegex
        /// </summary>
        [JsonIgnore()]
        public List<Int64> houseIds = new List<Int64>();
        /// <summary>
        /// Serialized with the project, unlike houseIds and myBuildingStruct. Adding to it attaches
        /// change relaying through the constructor's handler.
        /// </summary>
        public ObservableCollection<ProjectStruct> ProjectStructList = new ObservableCollection<ProjectStruct>();

        #endregion

        #region GVP

        /// <summary>
        /// Persisted list whose added items are relayed as GVP category changes.
        /// </summary>
        public ObservableCollection<GVP> GVPList = new ObservableCollection<GVP>();

        #endregion

        #region Sync Cloud Related

        /// <summary>
        /// Company porject will auto save in every proejctTaskInterval
        /// </summary>
        public DateTime LastAutoSaveTime { get; set; }

        /// <summary>
        /// Company porject will auto save in every proejctCheckSysUpdateInterval
        /// </summary>
        public DateTime LastSysCloudTime { get; set; }

        /// <summary>
        /// Stamped with local time by SetLastModifyTime.
        /// </summary>
        public DateTime LastModifyTime { get; set; }

        /// <summary>
        ///当下载文件失败时本地文件flag  =1
        /// </summary>
        [JsonIgnore()]
        public bool isDownloadFail { get; set; }
        /// <summary>
        ///  当下载文件成功时本地文件flag  =2
        /// </summary>
        [JsonIgnore()]
        public bool isDownloadSuccee { get; set; }
        /// <summary>
        /// Is downloading project
        /// </summary>
        [JsonIgnore()]
        public bool isDownloading { get; set; }
        /// <summary>
        /// Is uplaoding comapny project
        /// </summary>
        [JsonIgnore()]
        public bool isUploading { get; set; }
        /// <summary>
        /// Indicate that the project is saved as secondary commissioing project
        /// </summary>
        [JsonIgnore()]
        public bool isSecondaryCommissioning { get; set; }
        /// <summary>
        /// The uploading project file  =0
        /// </summary>
        [JsonIgnore()]
        public bool isUploadSuccee { get; set; }
        /// <summary>
        /// The project file upload  flag  =2
        /// </summary>
        [JsonIgnore()]
        public bool isUploadFail { get; set; }
        /// <summary>
        /// Process bar
        /// </summary>
        [JsonIgnore()]
        public int Process { get; set; }

        [JsonIgnore()]
        public bool isSavingFile { get; set; }

        /// <summary>
        /// 记录加载thetaProjeclHelper.OpenProjectFormFile调用层级
        /// </summary>
        [JsonIgnore()]
        public bool isLoadedFileFromLocal { get; set; }

        /// <summary>
        /// Indicate whether extend data has been downloaded
        /// for switch while rendering color,etc
        /// </summary>
        [JsonIgnore()]
        public bool isExtend { get; set; }

        #endregion

        /// <summary>
        /// Runtime-only building nodes, cleared together with those inside each structure by the
        /// reset methods below.
        /// </summary>
        [JsonIgnore()]
        public List<BuildingStruct> myBuildingStruct = new List<BuildingStruct>();

        [JsonIgnore()]
        public ObservableCollection<DeviceBasic> SearchDeviceList = new ObservableCollection<DeviceBasic>();

        /// <summary>
        /// Reset all zone's node status
        /// </summary>
        /// <returns></returns>
        public void SetAllZoneFloorRoomNodeUnSelected()
        {
            // Clears the top-level buildings first, then each structure's three node flags and its
            // own building list. Nothing is removed; only selection flags are reset.
            myBuildingStruct.ForEach(t => t.isSelected = false);
            foreach (ProjectStruct s in ProjectStructList)
            {
                s.isZoneUnallocateSelected = false;
                s.isHouseAreaSelected = false;
                s.isProjectDevcieSelected = false;
                foreach (BuildingStruct buildStruct in s.myBuildingList)
                    buildStruct.isSelected = false;
            }
        }

        /// <summary>
        /// Uses DateTime.Now, the local clock, not UTC.
        /// </summary>
        public void SetLastModifyTime() { LastModifyTime = DateTime.Now; }


        /// <summary>
        /// Reset all device node's control equip type, equipment node, equipment's child node's status
        /// </summary>
        /// <returns></returns>
        public void SetAllDeviceChildNodeUnSelected()
        {
            // Same top-level building reset as the zone method; clearing the device nodes is left
            // to each ProjectStruct.
            myBuildingStruct.ForEach(t => t.isSelected = false);
            foreach (ProjectStruct s in ProjectStructList)
            {
                s.SetDeviceAndDeviceChildNodeUnselected();
            }
        }

        /// <summary>
        /// 强制触发事件
        /// </summary>
        /// <param name="project"></param>
        /// <param name="sender"></param>
        public void NotifyPropertyChanged(ProjectCommon project,Object sender)
        {
            // Lets callers force a refresh by sending an empty property name with the Company
            // category and null function and property.
            NotifyPropertyChanged(project,sender, null, null, "", ProjectPropertieEnum.Company);
        }

        /// <summary>
        /// 强制触发事件
        /// </summary>
        /// <param name="function"></param>
        /// <param name="property"></param>
        /// <param name="propertyName"></param>
        protected virtual void NotifyPropertyChanged(ProjectCommon project, Object sender, Object function, object property, string propertyName, ProjectPropertieEnum PropertieEnum)
        {
            // Every notification path in this class ends here, so an override in a subclass sees
            // all of them. With no subscribers the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(project, sender, function, property, propertyName, PropertieEnum);
            }
        }
    }

    /// <summary>
    /// Administrative region of the project as code and name pairs for nation, province and city.
    /// Each setter raises PropertyChanged with its own name on every assignment, even when the
    /// value is the same, and CompanyProject turns these into a single "location" notification.
    /// Backing fields start as empty strings, so getters return null only after null is assigned.
    /// </summary>
    [Serializable]
    public class CompanyProjectLocation: System.ComponentModel.INotifyPropertyChanged
    {
        private string _nationCode = "";
        public string nationCode
        {
            get
            {
                return _nationCode;
            }
            set
            {
                _nationCode = value;
                NotifyPropertyChanged("nationCode");
            }
        }

        private string _provinceCode = "";
        public string provinceCode
        {
            get
            {
                return _provinceCode;
            }
            set
            {
                _provinceCode = value;
                NotifyPropertyChanged("provinceCode");
            }
        }

        private string _cityCode = "";
        public string cityCode
        {
            get
            {                
                return _cityCode;
            }
            set
            {
                _cityCode = value;
                NotifyPropertyChanged("cityCode");
            }
        }

        private string _nationName = "";
        public string nationName
        {
            get
            {
                return _nationName;
            }
            set
            {
                _nationName = value;
                NotifyPropertyChanged("nationName");
            }
        }

        private string _provinceName = "";
        public string provinceName
        {
            get
            {
                return _provinceName;
            }
            set
            {
                _provinceName = value;
                NotifyPropertyChanged("provinceName");
            }
        }

        private string _cityName = "";
        public string cityName
        {
            get
            {
                return _cityName;
            }
            set
            {
                _cityName = value;
                NotifyPropertyChanged("cityName");
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Standard INotifyPropertyChanged raise, skipped when nothing is subscribed.
        /// </summary>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Json.NET resolver that filters an object's properties by name when building its contract.
    /// With retain true, only properties named in props are kept; with false, the named ones are
    /// dropped.
    /// </summary>
    [Serializable]
    public class LimitPropsContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        /// <summary>
        /// props must not be null, because CreateProperties calls Contains on it for each property,
        /// and that throws on a null source.
        /// </summary>
        public LimitPropsContractResolver(string[] props, bool retain = true)
        {
            this.props = props;
            this.retain = retain;
        }

        string[] props = null;
        bool retain;

        /// <summary>
        /// Gets the default property list, then filters it by each property's JSON name, which is
        /// the name after any renaming, compared case-sensitively. For example, props
        /// {"userId","companyId"} with retain true keeps just those two members of CompanyProject;
        /// with retain false, every other persisted member stays.
        /// </summary>
        protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<Newtonsoft.Json.Serialization.JsonProperty> list =
                base.CreateProperties(type, memberSerialization);
            return list.Where(p =>
            {
                if (retain)
                    return props.Contains(p.PropertyName);
                else
                    return !props.Contains(p.PropertyName);
            }).ToList();
        }
    }
}

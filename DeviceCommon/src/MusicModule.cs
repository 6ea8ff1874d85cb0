/*
 * Models the settings of a networked audio module and moves them to and from the device as
 * request/reply frames. The module holds per-source enable bytes, public-address (PA) group and
 * master data, FTP server and file path settings, up to 50 FM presets, and a list of KNX objects.
 * For each setting there is a Read method that sends command 0x1362 with a selector and parses the
 * reply from byte 27, and a Save method that sends command 0x1360 with the same selector followed
 * by the values. Both kinds of method clear the setting's isSave flag on success and then pause
 * before the next frame. The nested info classes raise PropertyChanged, and SetEvent re-raises
 * those changes through the module with a prefix added to the property name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUserControl;
using DeviceCommon.Properties;
using MQTTnet;
using Newtonsoft.Json;
using System.Linq;
using System.Data;
using System.IO;

namespace DeviceCommon
{
    /// <summary>
    /// Audio module model built on MusicBasicFunction. TestStatus, Type and the two
    /// NotifyPropertyChanged overloads used below come from that base type. Every Read/Save method
    /// takes the same addressing arguments and returns false only when the send call fails, leaving
    /// the module's values untouched in that case.
    /// </summary>
    [Serializable]
    public class MusicModule : MusicBasicFunction
    {
        /// <summary>
        /// PA settings shared by two requests. The group request uses selector 0x06/0x00 and fills
        /// the first seven fields. The master request uses selector 0x06/0x04 and fills MasterGroup
        /// and MasterIP.
        /// </summary>
        public class PAInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// Each byte here holds one reply byte exactly as received, with no range check or
            /// translation in either direction.
            /// </summary>
            private byte _PAEnable;

            private byte _PAType;

            private byte _VolumeFollowEnable;

            private byte _Group1;

            private byte _Group2;

            private byte _Group3;

            private byte _Group4;

            private byte _MasterGroup;

            /// <summary>
            /// Starts as a valid dotted four-part string, so SavePAMasterInfo can split it into
            /// four octets even before any read has filled it.
            /// </summary>
            private string _MasterIP = "0.0.0.0";

            /// <summary>
            /// Pending-write flags for the two PA requests. ReadPAGroupInfo, SavePAGroupInfo,
            /// ReadPAMasterInfo and SavePAMasterInfo clear them after a successful exchange.
            /// </summary>
            private bool _isSavePAGroupInfo = false;

            private bool _isSavePAMasterInfo = false;

            /// <summary>
            /// Filled from reply byte 27 of the group request and sent as the third byte of the
            /// group write.
            /// </summary>
            public byte PAEnable
            {
                get
                {
                    return _PAEnable;
                }
                set
                {
                    _PAEnable = value;
                    // All group fields raise "PAGroupInfo", while MasterGroup and MasterIP raise
                    // "PAMasterInfo". Listeners key on these names, not on the individual field
                    // names.
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            /// <summary>
            /// Reply byte 28 of the group request, and the fourth byte of the group write.
            /// </summary>
            public byte PAType
            {
                get
                {
                    return _PAType;
                }
                set
                {
                    _PAType = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            /// <summary>
            /// Reply byte 29 of the group request, and the fifth byte of the group write.
            /// </summary>
            public byte VolumeFollowEnable
            {
                get
                {
                    return _VolumeFollowEnable;
                }
                set
                {
                    _VolumeFollowEnable = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            /// <summary>
            /// Group1 to Group4 come from reply bytes 30 to 33, but only when the reply is at least
            /// 34 bytes long. The group write always sends all four of them.
            /// </summary>
            public byte Group1
            {
                get
                {
                    return _Group1;
                }
                set
                {
                    _Group1 = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            public byte Group2
            {
                get
                {
                    return _Group2;
                }
                set
                {
                    _Group2 = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            public byte Group3
            {
                get
                {
                    return _Group3;
                }
                set
                {
                    _Group3 = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            public byte Group4
            {
                get
                {
                    return _Group4;
                }
                set
                {
                    _Group4 = value;
                    NotifyPropertyChanged("PAGroupInfo");
                }
            }

            /// <summary>
            /// Reply byte 27 of the master request (selector 0x06/0x04), and the third byte of the
            /// master write.
            /// </summary>
            public byte MasterGroup
            {
                get
                {
                    return _MasterGroup;
                }
                set
                {
                    _MasterGroup = value;
                    NotifyPropertyChanged("PAMasterInfo");
                }
            }

            /// <summary>
            /// A dotted string built from reply bytes 28 to 31. SavePAMasterInfo splits it on '.'
            /// and converts the first four parts with Convert.ToByte, which throws if a part is
            /// missing, is not a number, or is above 255.
            /// </summary>
            public string MasterIP
            {
                get
                {
                    return _MasterIP;
                }
                set
                {
                    _MasterIP = value;
                    NotifyPropertyChanged("PAMasterInfo");
                }
            }

            /// <summary>
            /// Setting either save flag raises a change with an empty name. Through the module this
            /// arrives as "myPAInfo_", not "myPAInfo_PAGroupInfo".
            /// </summary>
            public bool isSavePAGroupInfo
            {
                get
                {
                    return _isSavePAGroupInfo;
                }
                set
                {
                    _isSavePAGroupInfo = value;
                    // An empty name signals that all properties changed, which refreshes every
                    // binding on this object.
                    NotifyPropertyChanged("");
                }
            }

            public bool isSavePAMasterInfo
            {
                get
                {
                    return _isSavePAMasterInfo;
                }
                set
                {
                    _isSavePAMasterInfo = value;
                    NotifyPropertyChanged("");
                }
            }

            /// <summary>
            /// MusicModule subscribes here through SetEvent, so every PA change is forwarded with
            /// the "myPAInfo_" prefix.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Does nothing when there are no subscribers, so PA values can be set freely before
            /// the object is hooked up.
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
        /// FTP settings for two requests on first selector byte 0x02. Selector 0x02/0x01 carries
        /// the server IP, encoding, user name and password. Selector 0x02/0x02 carries the file
        /// path.
        /// </summary>
        public class FTPInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// A dotted four-part default. SaveFTPInfo splits this string into four bytes, so it
            /// must always keep that shape.
            /// </summary>
            private string _FTPIP = "0.0.0.0";

            private byte _FileEncode;

            /// <summary>
            /// User name, password and path start as null until a read or the UI sets them. The
            /// Save methods pass them straight to CommonFunction.StringToByte.
            /// </summary>
            private string _UserName;

            private string _Password;

            private string _FilePath;

            private bool _isSaveFTPInfo = false;

            private bool _isSaveFilePathInfo = false;

            /// <summary>
            /// Built from reply bytes 27 to 30 of ReadFTPInfo, and split back into four bytes by
            /// SaveFTPInfo.
            /// </summary>
            public string FTPIP
            {
                get
                {
                    return _FTPIP;
                }
                set
                {
                    _FTPIP = value;
                    NotifyPropertyChanged("FTPInfo");
                }
            }

            /// <summary>
            /// Reply byte 31 of the FTP request, sent unchanged as the seventh byte of the FTP
            /// write.
            /// </summary>
            public byte FileEncode
            {
                get
                {
                    return _FileEncode;
                }
                set
                {
                    _FileEncode = value;
                    NotifyPropertyChanged("FTPInfo");
                }
            }

            /// <summary>
            /// Written as a 16-byte field (longer encodings are cut to 16), and read back from
            /// reply bytes 32 to 47.
            /// </summary>
            public string UserName
            {
                get
                {
                    return _UserName;
                }
                set
                {
                    _UserName = value;
                    NotifyPropertyChanged("FTPInfo");
                }
            }

            /// <summary>
            /// Written as an 8-byte field (longer encodings are cut to 8), and read back from reply
            /// bytes 48 to 55.
            /// </summary>
            public string Password
            {
                get
                {
                    return _Password;
                }
                set
                {
                    _Password = value;
                    NotifyPropertyChanged("FTPInfo");
                }
            }

            public string FilePath
            {
                get
                {
                    return _FilePath;
                }
                set
                {
                    _FilePath = value;
                    // FilePath raises "FileInfo" rather than "FTPInfo", because it is read and
                    // saved by a separate request (selector 0x02/0x02).
                    NotifyPropertyChanged("FileInfo");
                }
            }

            /// <summary>
            /// Cleared by ReadFTPInfo and SaveFTPInfo when the exchange succeeds.
            /// </summary>
            public bool isSaveFTPInfo
            {
                get
                {
                    return _isSaveFTPInfo;
                }
                set
                {
                    _isSaveFTPInfo = value;
                    NotifyPropertyChanged("");
                }
            }

            /// <summary>
            /// Cleared by ReadFTPFilePathInfo and SaveFTPFilePathInfo when the exchange succeeds.
            /// It is tracked separately from isSaveFTPInfo because the path has its own selector.
            /// </summary>
            public bool isSaveFilePathInfo
            {
                get
                {
                    return _isSaveFilePathInfo;
                }
                set
                {
                    _isSaveFilePathInfo = value;
                    NotifyPropertyChanged("");
                }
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
        /// One FM preset. ReadFMListInfo fills it from a single reply, and SaveFMListInfo writes it
        /// as a 46-byte frame: 3-byte header, enable, two frequency bytes and a 40-byte remark.
        /// </summary>
        public class FMInfo : INotifyPropertyChanged
        {
            private byte _Enable;

            private int _Frequence;

            private string _Remarke;

            private bool _isSaveFMInfo = false;

            /// <summary>
            /// One-based preset number that doubles as the request selector. It raises no change
            /// event, and SaveFMListInfo overwrites it with the list position plus one before
            /// sending.
            /// </summary>
            public byte ID { get; set; }

            /// <summary>
            /// Reply byte 28. A zero counts toward the run of disabled presets that ends
            /// ReadFMListInfo.
            /// </summary>
            public byte Enable
            {
                get
                {
                    return _Enable;
                }
                set
                {
                    _Enable = value;
                    NotifyPropertyChanged("FMInfo");
                }
            }

            /// <summary>
            /// Computed from Frequence and excluded from JSON, so it is neither stored nor copied
            /// by Clone.
            /// </summary>
            [JsonIgnore]
            public string strFrequence
            {
                get
                {
                    // Frequence is stored in tenths: 1015 shows as "101.5". The format assumes a
                    // non-negative value, because a negative remainder would produce a "-" after
                    // the dot.
                    return Convert.ToString((int)(Frequence / 10)) + "." + Convert.ToString((int)(Frequence % 10));
                }
            }

            /// <summary>
            /// Sent as two bytes, high then low (Frequence/256 and Frequence%256). For example,
            /// 1015 is sent as 3 and 247, and read back as 3*256+247 = 1015.
            /// </summary>
            public int Frequence
            {
                get
                {
                    return _Frequence;
                }
                set
                {
                    _Frequence = value;
                    NotifyPropertyChanged("FMInfo");
                }
            }

            /// <summary>
            /// Backed by _Remarke. It is encoded and decoded with the two-byte string helpers and
            /// fits a 40-byte field.
            /// </summary>
            public string Remark
            {
                get
                {
                    return _Remarke;
                }
                set
                {
                    _Remarke = value;
                    NotifyPropertyChanged("FMInfo");
                }
            }

            /// <summary>
            /// Cleared after each preset is read or written. SaveFMListInfo uses it to choose which
            /// presets to send when not on the FM1 page.
            /// </summary>
            public bool isSaveFMInfo
            {
                get
                {
                    return _isSaveFMInfo;
                }
                set
                {
                    _isSaveFMInfo = value;
                    NotifyPropertyChanged("");
                }
            }
            /// <summary>
            /// 通过序列化方式进行克隆
            /// </summary>
            /// <returns><see cref="FMInfo"/></returns>
            public FMInfo Clone()
            {
                // Cloning goes through JSON, so only serialized members are copied. strFrequence
                // is ignored, and the PropertyChanged subscribers are not carried over to the
                // copy.
                string strObject = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<FMInfo>(strObject);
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
        /// One KNX group object. Instances are built from database rows by LoadListFromDatabase,
        /// and can be stored in the module's myKNXInfoList.
        /// </summary>
        [Serializable]
        public class KNXInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// A public field rather than a property. Replacing the collection drops the
            /// CollectionChanged subscription added in the constructor.
            /// </summary>
            public ObservableCollection<string> GroupList = new ObservableCollection<string>();
            /// <summary>
            /// Object initializers run before the constructor body, so GroupList already exists
            /// when it is subscribed here.
            /// </summary>
            public KNXInfo()
            {
                GroupList.CollectionChanged += GroupList_CollectionChanged;
            }

            /// <summary>
            /// Add, Reset, Remove and Replace raise "KNXInfo". A Move does not, so reordering
            /// GroupList notifies no one.
            /// </summary>
            private void GroupList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
                    || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset
                    || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove
                    || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
                {
                    NotifyPropertyChanged("KNXInfo");
                }
            }

            /// <summary>
            /// The database query sorts by this column, so the loaded list follows ID order.
            /// </summary>
            public int ID { get; set; }
            //ENG
            public string NoteInEng { get; set; }
            //CHN
            public string NoteInChn { get; set; }

            /// <summary>
            /// Kept as text, as it comes from the table, with no numeric parsing here.
            /// </summary>
            public string Length { get; set; }
            //Datatype
            public string DataType { get; set; }

            /// <summary>
            /// Read-only and computed on each call, so changing the UI language changes the result
            /// without any change event.
            /// </summary>
            public string CurrentName
            {
                get
                {
                    // Falls back to the English note unless the UI language is Chinese.
                    string RetValue = NoteInEng;
                    if (ControlCommonCscont.LanguageID == (int)CommonEnum.LanguageID.Chinese) RetValue = NoteInChn;
                    return RetValue;
                }

            }
            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Same JSON round trip as FMInfo.Clone. GroupList is a public field, so Json.NET
            /// includes it. CurrentName has no setter, so it is written but ignored when read back.
            /// </summary>
            public KNXInfo Clone()
            {
                string strObject = JsonConvert.SerializeObject(this);
                return JsonConvert.DeserializeObject<KNXInfo>(strObject);
            }
            /// <summary>
            /// LoadListFromDatabase
            /// </summary>
            public static void LoadListFromDatabase()
            {
                // The list is reset before the query, so if the query or the mapping fails, the
                // list stays empty rather than null.
                CsConst.myMusicKNXInfo = new List<KNXInfo>();
                try
                {
                    // Reads every column of the audio EIB object table in ID order. There are no
                    // format arguments, so the text is used exactly as written.
                    string strSql = string.Format("select * from delAudioEIBObj order by ID");
                    // DataModule.SearchResultsSQLDB returns a DataSet. Only its first table is
                    // used below.
                    DataSet ds = DataModule.SearchResultsSQLDB(strSql);
                    // Fills the shared static CsConst.myMusicKNXInfo, not any MusicModule
                    // instance's myKNXInfoList. Callers must copy from the static list if they
                    // need the data per module.
                    CsConst.myMusicKNXInfo = DataTableHelper.ToDataList<KNXInfo>(ds.Tables[0]);
                }
                catch (Exception ex)
                {
                    // The failure is only written to debug output. Callers get no error and simply
                    // see an empty list.
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                }
            }
        }


        /// <summary>
        /// Enable bytes for each audio source and control feature. Each is filled from reply byte
        /// 27 of its own selector and written back as the third byte of the matching save frame.
        /// </summary>
        private byte _SDCardEnable;

        private byte _FTPEnable;

        private byte _FMEnable;

        private byte _BlueToothEnable;

        private byte _AudioInEnable;

        private byte _SPDIFEnable;

        private byte _TouchEnable;

        private byte _BuzzEnable;

        private byte _DryContactOutputEnable;

        /// <summary>
        /// Serialized explicitly despite being private. It acts as a fixed marker in this type's
        /// JSON.
        /// </summary>
        [JsonProperty]
        private string _MusicModuleJsonMask = "MusicModule";

        /// <summary>
        /// Public fields. SetEvent subscribes to the instances created here, so assigning a new
        /// object to one of these fields stops its changes from being forwarded.
        /// </summary>
        public PAInfo myPAInfo = new PAInfo();

        public FTPInfo myFTPInfo = new FTPInfo();

        /// <summary>
        /// ReadFMListInfo clears this list and rebuilds it with 50 presets. SaveFMListInfo walks it
        /// by position.
        /// </summary>
        public ObservableCollection<FMInfo> myFMList = new ObservableCollection<FMInfo>();

        /// <summary>
        /// Items added to this list are subscribed by MyKNXInfoList_CollectionChanged, which
        /// forwards their changes as "MyKNXInfoList".
        /// </summary>
        public ObservableCollection<KNXInfo> myKNXInfoList = new ObservableCollection<KNXInfo>();

        /// <summary>
        /// Dotted three-part default. No Read or Save method in this class sends or parses it.
        /// </summary>
        private string _PhysicalAddress = "0.0.0";

        /// <summary>
        /// Pending-write flags, one per enable byte. Each flag's Read and Save method clears it
        /// after a successful exchange.
        /// </summary>
        private bool _isSaveSDCardEnable = false;

        private bool _isSaveFTPEnable = false;

        private bool _isSaveFMEnable = false;

        private bool _isSaveBlueToothEnable = false;

        private bool _isSaveAudioInEnable = false;

        private bool _isSaveSPDIFEnable = false;

        private bool _isSaveTouchEnable = false;

        private bool _isSaveBuzzEnable = false;

        private bool _isSaveKNXInfo = false;

        private bool _isSaveDryContactOutputEnable = false;

        /// <summary>
        /// Leaves Type at whatever the base type sets, but still calls SetEvent, so change
        /// forwarding works for objects built without arguments.
        /// </summary>
        public MusicModule()
        {
            SetEvent();
        }
        /// <summary>
        /// Passes the identifiers to the base type and marks this function as the music model
        /// before hooking the events.
        /// </summary>
        public MusicModule(Guid guid, Guid project)
            : base(guid, project)
        {
            Type = CommonEnum.FunctionList.MusicModel;
            SetEvent();
        }

        /// <summary>
        /// Read-only accessor for the JSON marker. It always returns the field's value, which is
        /// "MusicModule" unless the field was set by deserialization.
        /// </summary>
        public string MusicModuleJsonMask
        {
            get
            {
                return _MusicModuleJsonMask;
            }
        }

        /// <summary>
        /// Hooks the nested objects so that their changes are raised through this module. Both
        /// constructors must call this.
        /// </summary>
        private void SetEvent()
        {
            this.myPAInfo.PropertyChanged += MyPAInfo_PropertyChanged;
            this.myFTPInfo.PropertyChanged += MyFTPInfo_PropertyChanged;
            this.myFMList.CollectionChanged += MyFMList_CollectionChanged;
            this.myKNXInfoList.CollectionChanged += MyKNXInfoList_CollectionChanged;
        }

        /// <summary>
        /// Adds the "MyFTPInfo_" prefix to the inner name. For example, an FTPIP change arrives as
        /// "MyFTPInfo_FTPInfo", a FilePath change as "MyFTPInfo_FileInfo", and a save-flag change
        /// as "MyFTPInfo_".
        /// </summary>
        private void MyFTPInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "MyFTPInfo_" + e.PropertyName);
        }

        /// <summary>
        /// Runs for any change to myKNXInfoList. It subscribes only the items that were added, and
        /// always finishes by raising an all-properties change.
        /// </summary>
        private void MyKNXInfoList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Only added items are subscribed. Removed or replaced items keep their handlers,
                // and items present before a Reset are not re-subscribed.
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is KNXInfo)
                    {
                        (item as KNXInfo).PropertyChanged += MusicModule_PropertyChanged;
                    }
                }
            }

            // An empty property name is raised so that listeners treat every property as changed.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Despite its name, this receives changes from KNXInfo items. The inner property name is
        /// dropped, so every item change arrives as "MyKNXInfoList", with the item as the sender.
        /// </summary>
        private void MusicModule_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "MyKNXInfoList");
        }

        /// <summary>
        /// ReadFMListInfo calls Clear and then 50 Adds, so one read fires this handler 51 times.
        /// Each of those Adds subscribes the new preset.
        /// </summary>
        private void MyFMList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is FMInfo)
                    {
                        (item as FMInfo).PropertyChanged += FMInfo_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Adds the "MyFMList_" prefix. For example, a Frequence change on any preset arrives as
        /// "MyFMList_FMInfo", with that preset as the sender.
        /// </summary>
        private void FMInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "MyFMList_" + e.PropertyName);
        }

        /// <summary>
        /// This prefix starts with a lowercase "my" while the FTP prefix starts with "My".
        /// Listeners must match each prefix exactly as written, e.g. "myPAInfo_PAMasterInfo".
        /// </summary>
        private void MyPAInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            NotifyPropertyChanged(sender, "myPAInfo_" + e.PropertyName);
        }

        /// <summary>
        /// The enable setters pass the new value, rather than this, as the first argument to the
        /// base notify overload, along with the property name.
        /// </summary>
        public byte SDCardEnable
        {
            get
            {
                return _SDCardEnable;
            }
            set
            {
                _SDCardEnable = value;
                NotifyPropertyChanged(_SDCardEnable, "SDCardEnable");
            }
        }

        public byte FTPEnable
        {
            get
            {
                return _FTPEnable;
            }
            set
            {
                _FTPEnable = value;
                NotifyPropertyChanged(_FTPEnable, "FTPEnable");
            }
        }

        public byte FMEnable
        {
            get
            {
                return _FMEnable;
            }
            set
            {
                _FMEnable = value;
                NotifyPropertyChanged(_FMEnable, "FMEnable");
            }
        }

        public byte BlueToothEnable
        {
            get
            {
                return _BlueToothEnable;
            }
            set
            {
                _BlueToothEnable = value;
                NotifyPropertyChanged(_BlueToothEnable, "BlueToothEnable");
            }
        }

        public byte AudioInEnable
        {
            get
            {
                return _AudioInEnable;
            }
            set
            {
                _AudioInEnable = value;
                NotifyPropertyChanged(_AudioInEnable, "AudioInEnable");
            }
        }
        public byte SPDIFEnable
        {
            get
            {
                return _SPDIFEnable;
            }
            set
            {
                _SPDIFEnable = value;
                NotifyPropertyChanged(_SPDIFEnable, "SPDIFEnable");
            }
        }
        public byte TouchEnable
        {
            get
            {
                return _TouchEnable;
            }
            set
            {
                _TouchEnable = value;
                NotifyPropertyChanged(_TouchEnable, "TouchEnable");
            }
        }

        public byte BuzzEnable
        {
            get
            {
                return _BuzzEnable;
            }
            set
            {
                _BuzzEnable = value;
                NotifyPropertyChanged(_BuzzEnable, "BuzzEnable");
            }
        }

        public byte DryContactOutputEnable
        {
            get
            {
                return _DryContactOutputEnable;
            }
            set
            {
                _DryContactOutputEnable = value;
                NotifyPropertyChanged(_DryContactOutputEnable, "DryContactOutputEnable");
            }
        }

        /// <summary>
        /// Stored and announced only. It is not sent or parsed by any request in this class.
        /// </summary>
        public string PhysicalAddress
        {
            get
            {
                return _PhysicalAddress;
            }
            set
            {
                _PhysicalAddress = value;
                NotifyPropertyChanged(_PhysicalAddress, "PhysicalAddress");
            }
        }

        /// <summary>
        /// The save-flag setters use the one-argument base overload and pass only the new flag
        /// value, with no property name.
        /// </summary>
        public bool isSaveSDCardEnable
        {
            get
            {
                return _isSaveSDCardEnable;
            }
            set
            {
                _isSaveSDCardEnable = value;
                NotifyPropertyChanged(_isSaveSDCardEnable);
            }
        }

        public bool isSaveFTPEnable
        {
            get
            {
                return _isSaveFTPEnable;
            }
            set
            {
                _isSaveFTPEnable = value;
                NotifyPropertyChanged(isSaveFTPEnable);
            }
        }

        public bool isSaveFMEnable
        {
            get
            {
                return _isSaveFMEnable;
            }
            set
            {
                _isSaveFMEnable = value;
                NotifyPropertyChanged(_isSaveFMEnable);
            }
        }

        public bool isSaveBlueToothEnable
        {
            get
            {
                return _isSaveBlueToothEnable;
            }
            set
            {
                _isSaveBlueToothEnable = value;
                NotifyPropertyChanged(_isSaveBlueToothEnable);
            }
        }

        public bool isSaveAudioInEnable
        {
            get
            {
                return _isSaveAudioInEnable;
            }
            set
            {
                _isSaveAudioInEnable = value;
                NotifyPropertyChanged(_isSaveAudioInEnable);
            }
        }

        public bool isSaveSPDIFEnable
        {
            get
            {
                return _isSaveSPDIFEnable;
            }
            set
            {
                _isSaveSPDIFEnable = value;
                NotifyPropertyChanged(_isSaveSPDIFEnable);
            }
        }

        public bool isSaveTouchEnable
        {
            get
            {
                return _isSaveTouchEnable;
            }
            set
            {
                _isSaveTouchEnable = value;
                NotifyPropertyChanged(_isSaveTouchEnable);
            }
        }

        public bool isSaveBuzzEnable
        {
            get
            {
                return _isSaveBuzzEnable;
            }
            set
            {
                _isSaveBuzzEnable = value;
                NotifyPropertyChanged(_isSaveBuzzEnable);
            }
        }

        public bool isSaveKNXInfo
        {
            get
            {
                return _isSaveKNXInfo;
            }
            set
            {
                _isSaveKNXInfo = value;
                NotifyPropertyChanged(_isSaveKNXInfo);
            }
        }

        public bool isSaveDryContactOutputEnable
        {
            get
            {
                return _isSaveDryContactOutputEnable;
            }
            set
            {
                _isSaveDryContactOutputEnable = value;
                NotifyPropertyChanged(_isSaveDryContactOutputEnable);
            }
        }

        /// <summary>
        /// Sends selector 0x01/0x00. When the send fails, it returns false before touching
        /// SDCardEnable, its save flag, or the pause.
        /// </summary>
        public bool ReadSDEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x01, 0x00 };
            // The request uses command 0x1362 with a two-byte selector. On success the reply
            // overwrites data, and its first payload value is at index 27. The matching write uses
            // command 0x1360 with the same selector plus the value.
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                SDCardEnable = data[27];
                // When reading the default config, the device value is discarded and the source is
                // forced on.
                if (device.isReadDefaultConfig) SDCardEnable = 1;
                // Clearing the save flag after loading marks the freshly read value as matching
                // the device.
                isSaveSDCardEnable = false;
                // The reads pause for 10 and the writes for 20 between frames.
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Sends the current SDCardEnable as a three-byte frame. The save flag is cleared only when
        /// the send succeeds, otherwise it is left as it was.
        /// </summary>
        public bool SaveSDEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x01, 0x00, SDCardEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveSDCardEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x02/0x00 is the FTP source switch. The FTP server settings and the file path
        /// use selectors 0x02/0x01 and 0x02/0x02 on the same first byte.
        /// </summary>
        public bool ReadFTPEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x02, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                FTPEnable = data[27];
                if (device.isReadDefaultConfig) FTPEnable = 1;
                isSaveFTPEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes FTPEnable under selector 0x02/0x00, with the same success handling as
        /// SaveSDEnable.
        /// </summary>
        public bool SaveFTPEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x02, 0x00, FTPEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveFTPEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x03/0x00 is the FM source switch. Individual presets use 0x03/0x01 plus the
        /// preset number.
        /// </summary>
        public bool ReadFMEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x03, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                FMEnable = data[27];
                if (device.isReadDefaultConfig) FMEnable = 1;
                isSaveFMEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes FMEnable under selector 0x03/0x00.
        /// </summary>
        public bool SaveFMEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x03, 0x00, FMEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveFMEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x04/0x00. Like SD, FTP, FM, touch and buzzer, the default-config mode forces
        /// the value to 1, but only after the device has replied.
        /// </summary>
        public bool ReadBlueToothEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x04, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                BlueToothEnable = data[27];
                if (device.isReadDefaultConfig) BlueToothEnable = 1;
                isSaveBlueToothEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes BlueToothEnable under selector 0x04/0x00. The selector's second byte is set to
        /// zero in the array initializer.
        /// </summary>
        public bool SaveBlueToothEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x04, 0x00, BlueToothEnable };
            data[1] = 0x00;
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveBlueToothEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x05/0x00. The device's value is always kept, even in default-config mode.
        /// </summary>
        public bool ReadAudioInEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x05, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                AudioInEnable = data[27];
                isSaveAudioInEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes AudioInEnable under selector 0x05/0x00.
        /// </summary>
        public bool SaveAudioInEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x05, 0x00, AudioInEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveAudioInEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        public bool ReadSPDIFEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // The digital (SPDIF) input uses selector 0x15. It has no default-config override, and
            // neither does the audio input.
            byte[] data = new byte[2] { 0x15, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                SPDIFEnable = data[27];
                isSaveSPDIFEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes SPDIFEnable under selector 0x15/0x00.
        /// </summary>
        public bool SaveSPDIFEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x15, 0x00, SPDIFEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveSPDIFEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        public bool ReadTouchEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // Touch, buzzer, relay output, PA group and PA master all use first selector byte
            // 0x06. They are told apart only by the second byte: 0x01, 0x02, 0x03, 0x00 and 0x04.
            byte[] data = new byte[2] { 0x06, 0x01 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                TouchEnable = data[27];
                if (device.isReadDefaultConfig) TouchEnable = 1;
                isSaveTouchEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes TouchEnable under selector 0x06/0x01.
        /// </summary>
        public bool SaveTouchEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x06, 0x01, TouchEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveTouchEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x06/0x02. In default-config mode the value is forced to 1.
        /// </summary>
        public bool ReadBuzzEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x06, 0x02 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                BuzzEnable = data[27];
                if (device.isReadDefaultConfig) BuzzEnable = 1;
                isSaveBuzzEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Writes BuzzEnable under selector 0x06/0x02.
        /// </summary>
        public bool SaveBuzzEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[3] { 0x06, 0x02, BuzzEnable };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveBuzzEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Selector 0x06/0x03. There is no default-config override, so the device value is always
        /// kept.
        /// </summary>
        public bool ReadDryContactOutputEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x06, 0x03 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                DryContactOutputEnable = data[27];
                isSaveDryContactOutputEnable = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        public bool SaveDryContactOutputEnable(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // Relay output write: selector 0x06/0x03, followed by the enable byte.
            byte[] data = new byte[3] { 0x06, 0x03, 0x00 };
            data[2] = DryContactOutputEnable;
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                isSaveDryContactOutputEnable = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// A single reply fills the PA enable, type and volume-follow bytes, and the four group
        /// bytes when they are present. Default-config mode changes nothing here.
        /// </summary>
        public bool ReadPAGroupInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x06, 0x00 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myPAInfo.PAEnable = data[27];
                myPAInfo.PAType = data[28];
                myPAInfo.VolumeFollowEnable = data[29];
                // The four group bytes are read only when the reply reaches index 33. Shorter
                // replies leave the previous Group1 to Group4 values in place.
                if (data.Length >= 34)
                {
                    myPAInfo.Group1 = data[30];
                    myPAInfo.Group2 = data[31];
                    myPAInfo.Group3 = data[32];
                    myPAInfo.Group4 = data[33];
                }
                myPAInfo.isSavePAGroupInfo = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Always sends a 9-byte frame with all four group bytes, even if the last read did not
        /// include them.
        /// </summary>
        public bool SavePAGroupInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // Write frame: selector 0x06/0x00, then enable, type, volume-follow and four group
            // bytes, in the same order as the read reply from byte 27 on.
            byte[] data = new byte[9] { 0x06, 0x00, myPAInfo.PAEnable, myPAInfo.PAType, myPAInfo.VolumeFollowEnable, myPAInfo.Group1, myPAInfo.Group2, myPAInfo.Group3, myPAInfo.Group4 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myPAInfo.isSavePAGroupInfo = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Selector 0x06/0x04. The reply must reach byte 31 to supply the group and all four IP
        /// octets.
        /// </summary>
        public bool ReadPAMasterInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x06, 0x04 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myPAInfo.MasterGroup = data[27];
                // Reply bytes 28 to 31 are the four IP octets, in order.
                myPAInfo.MasterIP = data[28].ToString() + "." + data[29].ToString() + "." + data[30] + "." + data[31];
                myPAInfo.isSavePAMasterInfo = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// The Convert.ToByte calls run before the send. A malformed MasterIP throws out of this
        /// method instead of returning false, and in that case nothing is sent and the save flag is
        /// left unchanged.
        /// </summary>
        public bool SavePAMasterInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[7] {
                0x06,
                0x04,
                myPAInfo.MasterGroup,
                Convert.ToByte(myPAInfo.MasterIP.Split('.')[0]),
                Convert.ToByte(myPAInfo.MasterIP.Split('.')[1]),
                Convert.ToByte(myPAInfo.MasterIP.Split('.')[2]),
                Convert.ToByte(myPAInfo.MasterIP.Split('.')[3])
            };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myPAInfo.isSavePAMasterInfo = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// The reply must reach byte 55 for both Array.Copy calls. A shorter reply makes Array.Copy
        /// throw rather than return false.
        /// </summary>
        public bool ReadFTPInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x02, 0x01 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                // The FTP reply layout from byte 27 is: 4 IP octets, 1 encode byte, a 16-byte user
                // name at 32 and an 8-byte password at 48.
                myFTPInfo.FTPIP = data[27].ToString() + "." + data[28].ToString() + "." + data[29].ToString() + "." + data[30].ToString();
                byte[] bUN = new byte[16];
                byte[] bPass = new byte[8];
                myFTPInfo.FileEncode = data[31];
                Array.Copy(data, 32, bUN, 0, bUN.Length);
                Array.Copy(data, 48, bPass, 0, bPass.Length);
                myFTPInfo.UserName = CommonFunction.Byte2String(bUN);
                myFTPInfo.Password = CommonFunction.Byte2String(bPass);
                // When reading the default config, the values parsed from the device are replaced
                // by fixed defaults.
                if (device.isReadDefaultConfig)
                {
                    myFTPInfo.FTPIP = "127.0.0.1";
                    myFTPInfo.UserName = "user";
                    myFTPInfo.Password = "user";
                }
                // Cleared even in default-config mode, so the replacement defaults are treated as
                // matching the device until the user edits them.
                myFTPInfo.isSaveFTPInfo = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Builds the FTP write frame byte by byte, in the same layout ReadFTPInfo parses:
        /// selector, IP, encoding, then the fixed user name and password fields.
        /// </summary>
        public bool SaveFTPInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            List<byte> oByte = new List<byte>();
            oByte.Add(0x02);
            oByte.Add(0x01);
            // Convert.ToByte throws if FTPIP does not have four dot-separated parts, or if any
            // part falls outside 0 to 255.
            oByte.Add(Convert.ToByte(myFTPInfo.FTPIP.Split('.')[0].ToString()));
            oByte.Add(Convert.ToByte(myFTPInfo.FTPIP.Split('.')[1].ToString()));
            oByte.Add(Convert.ToByte(myFTPInfo.FTPIP.Split('.')[2].ToString()));
            oByte.Add(Convert.ToByte(myFTPInfo.FTPIP.Split('.')[3].ToString()));
            // The encoding byte goes at frame offset 6. It corresponds to reply byte 31 on read.
            oByte.Add(myFTPInfo.FileEncode);
            byte[] bUN = CommonFunction.StringToByte(myFTPInfo.UserName);
            // Encodings longer than 16 bytes are cut to their first 16, so a long user name is
            // stored truncated on the device.
            if (bUN.Length > 16)
            {
                for (int i = 0; i < 16; i++)
                {
                    oByte.Add(bUN[i]);
                }
            }
            else
            {
                for (int i = 0; i < bUN.Length; i++)
                {
                    oByte.Add(bUN[i]);
                }
                // Pads the user name field to exactly 16 bytes, e.g. 4 name bytes plus 12 zeros.
                // This keeps the password at the offset ReadFTPInfo expects (reply byte 48 =
                // 32+16).
                for (int i = bUN.Length + 1; i <= 16; i++)
                {
                    oByte.Add(0x00);
                }
            }
            byte[] bPass = CommonFunction.StringToByte(myFTPInfo.Password);
            // As with the user name, a password encoding longer than 8 bytes is silently cut to
            // its first 8.
            if (bPass.Length > 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    oByte.Add(bPass[i]);
                }
            }
            else
            {
                for (int i = 0; i < bPass.Length; i++)
                {
                    oByte.Add(bPass[i]);
                }
                // Pads the password field to exactly 8 bytes, so the frame is 2+4+1+16+8 = 31
                // bytes in every case.
                for (int i = bPass.Length + 1; i <= 8; i++)
                {
                    oByte.Add(0x00);
                }
            }
            byte[] data = oByte.ToArray();
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myFTPInfo.isSaveFTPInfo = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Selector 0x02/0x02. The reply must reach byte 66 for the 40-byte copy, otherwise
        /// Array.Copy throws.
        /// </summary>
        public bool ReadFTPFilePathInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            byte[] data = new byte[2] { 0x02, 0x02 };
            if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                // The path is a fixed 40-byte field starting at reply byte 27.
                byte[] bFilePath = new byte[40];
                Array.Copy(data, 27, bFilePath, 0, bFilePath.Length);
                myFTPInfo.FilePath = CommonFunction.Byte2String(bFilePath);
                // In default-config mode, the path read from the device is replaced with the
                // literal "Path" followed by one backslash.
                if (device.isReadDefaultConfig) myFTPInfo.FilePath = "Path\\";
                CommonFunction.TimeBetwnNext(10, device);
                myFTPInfo.isSaveFilePathInfo = false;
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Frame is the 2-byte selector plus a 40-byte path field, 42 bytes in total. Longer path
        /// encodings keep only their first 40 bytes.
        /// </summary>
        public bool SaveFTPFilePathInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            List<byte> oByte = new List<byte>();
            oByte.Add(0x02);
            oByte.Add(0x02);
            byte[] bFilePath = CommonFunction.StringToByte(myFTPInfo.FilePath);
            if (bFilePath.Length > 40)
            {
                for (int i = 0; i < 40; i++)
                {
                    oByte.Add(bFilePath[i]);
                }
            }
            else
            {
                for (int i = 0; i < bFilePath.Length; i++)
                {
                    oByte.Add(bFilePath[i]);
                }
                // Pads the path field to exactly 40 bytes, matching the 40-byte window copied from
                // reply byte 27 on read.
                for (int i = bFilePath.Length + 1; i <= 40; i++)
                {
                    oByte.Add(0x00);
                }
            }
            byte[] data = oByte.ToArray();
            if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
            {
                myFTPInfo.isSaveFilePathInfo = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Rebuilds myFMList from the device. If one preset request fails, it returns false, and
        /// the list keeps all 50 entries with only the presets read so far filled in.
        /// </summary>
        public bool ReadFMListInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // Clearing first ensures the list always ends up with exactly 50 presets numbered 1 to
            // 50, whatever it held before.
            myFMList.Clear();
            int SumEnableOffCount = 0;
            for (byte i = 0; i < 50; i++)
            {
                FMInfo oTemp = new FMInfo();
                oTemp.ID = (byte)(i + 1);
                myFMList.Add(oTemp);
            }
            // Reads up to 50 presets, one request per preset, using the preset's one-based ID as
            // the selector, as SaveFMListInfo writes it. A run of more than three consecutive
            // disabled presets ends the read early. The presets after that point keep their default
            // values of Enable 0, Frequence 0 and a null Remark.
            for (byte i = 0; i < (byte)myFMList.Count; i++)
            {
                FMInfo oTemp = myFMList[i];
                // Request selector is 0x03/0x01 followed by the one-based preset ID.
                byte[] data = new byte[3] { 0x03, 0x01, oTemp.ID };
                if (HDLUDP.AddBufToSndList(ref data, 0x00001362, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
                {
                    oTemp.Enable = data[28];
                    if (oTemp.Enable == 0)
                    {
                        SumEnableOffCount++;
                    }
                    else
                    {
                        SumEnableOffCount = 0;
                    }
                    // The counter only resets on an enabled preset, so the loop stops on the
                    // fourth disabled preset in a row. For example, if presets 1 and 2 are enabled
                    // and 3 to 6 are disabled, the loop breaks at preset 6 before its frequency is
                    // parsed.
                    if (SumEnableOffCount > 3)
                    {
                        break;
                    }
                    // Frequence is the big-endian 16-bit value in reply bytes 29 and 30. For
                    // example, 0x03 and 0xE7 give 3*256+231 = 999, which strFrequence shows as
                    // "99.9".
                    oTemp.Frequence = data[29] * 256 + data[30];
                    byte[] bRemark = new byte[40];
                    // The remark copy needs the reply to reach byte 70. With the frequency at 29
                    // and 30, a preset reply spans bytes 28 to 70.
                    Array.Copy(data, 31, bRemark, 0, 40);
                    // Remark is a fixed 40-byte field starting at reply byte 31. It is decoded
                    // with the two-byte string helper, unlike the FTP strings, which use the
                    // single-byte helper.
                    oTemp.Remark = CommonFunction.Byte22String(bRemark, true);
                    oTemp.isSaveFMInfo = false;
                    CommonFunction.TimeBetwnNext(10, device);
                }
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Writes presets in list order, one frame each, and stops at the first failed send with
        /// false. Presets already sent keep their cleared flags.
        /// </summary>
        public bool SaveFMListInfo(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device, DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // The request index here is oTemp.ID, which is one-based (i+1), as ReadFMListInfo sends
            // it.
            for (byte i = 0; i < (byte)myFMList.Count; i++)
            {
                FMInfo oTemp = myFMList[i];
                // On the FM1 page every preset is written. On other pages only presets flagged
                // isSaveFMInfo are sent.
                if (PageIndex != DeviceBasic.DeviceReadPageDefine.FM1 && !myFMList[i].isSaveFMInfo) continue;
                // Renumbering from the position keeps each preset's selector tied to its slot,
                // even if ID was changed or the list was reordered.
                oTemp.ID = (byte)(i + 1);
                List<byte> oByte = new List<byte>();
                oByte.Add(0x03);
                oByte.Add(0x01);
                oByte.Add(oTemp.ID);
                oByte.Add(oTemp.Enable);
                // Convert.ToByte throws OverflowException when Frequence/256 exceeds 255, so
                // Frequence must stay within 0 to 65535.
                oByte.Add(Convert.ToByte(oTemp.Frequence / 256));
                oByte.Add(Convert.ToByte(oTemp.Frequence % 256));
                // Remark uses the same two-byte encoding helper that ReadFMListInfo decodes with,
                // so a stored remark reads back the same way.
                byte[] bRemark = CommonFunction.StringTo2Byte(oTemp.Remark, true);
                // The remark field is exactly 40 bytes on the wire. Longer encodings are truncated
                // to 40 bytes and shorter ones are zero-padded.
                if (bRemark.Length > 40)
                {
                    for (int j = 0; j < 40; j++)
                    {
                        oByte.Add(bRemark[j]);
                    }
                }
                else
                {
                    for (int j = 0; j < bRemark.Length; j++)
                    {
                        oByte.Add(bRemark[j]);
                    }
                    // Starting at Length+1 and running to 40 inclusive adds 40-Length zeros. The
                    // total is therefore always 40 bytes, e.g. 6 remark bytes plus 34 zeros.
                    for (int j = bRemark.Length + 1; j <= 40; j++)
                    {
                        oByte.Add(0x00);
                    }
                }
                // The frame is 6 header and value bytes plus 40 remark bytes, 46 in total.
                byte[] data = oByte.ToArray();
                if (HDLUDP.AddBufToSndList(ref data, 0x00001360, SubnetID, DeviceID, false, true, true, false, DeviceIP, device))
                {
                    oTemp.isSaveFMInfo = false;
                    CommonFunction.TimeBetwnNext(20, device);
                }
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Toggles the inherited TestStatus and updates the grid cell before sending. The send
        /// result is not checked, so the cell and the state change even if the frame is not
        /// delivered.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            byte[] bTem = new byte[2];
            // Each call toggles the test state and sends the matching on (0xFF) or off (0x00)
            // value. The cell shows the new state.
            if (TestStatus == 0)
            {
                bTem[1] = 0xff;
                TestStatus = 1;
                cell.Value = Resources.ON;
            }
            else
            {
                bTem[1] = 0x00;
                TestStatus = 0;
                cell.Value = Resources.OFF;
            }
            // D3-type audio boxes get a binary command 0xE01C with channel byte 0xC9. Other
            // devices get the text command 0x192E, terminated with a carriage return. That text
            // command carries no on/off value, so it toggles playback on the device.
            if (AudioDeviceTypeList.AudioBoxD3DeviceType.Contains(temp.DeviceType))
            {
                bTem[0] = 0xC9;
                // The second byte carries the state chosen above: 0xFF when switching to on, 0x00
                // when switching to off.
                HDLUDP.AddBufToSndList(ref bTem, 0xe01c, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp);
            }
            else
            {
                string strTemp = string.Format("*S1PLAYPAUSE");
                // The buffer is one byte longer than the text, to hold the trailing 0x0D.
                bTem = new byte[strTemp.Length + 1];
                // The text is converted with the single-byte string helper and copied to the front
                // of the buffer, leaving the final byte for the terminator.
                byte[] strbyte = CommonFunction.StringToByte(strTemp);
                Array.Copy(strbyte, 0, bTem, 0, strbyte.Length);
                bTem[bTem.Length - 1] = 0x0D;
                HDLUDP.AddBufToSndList(ref bTem, 0x192E, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp);
            }
        }
    }
}

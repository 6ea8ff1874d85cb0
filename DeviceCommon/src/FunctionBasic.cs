/*
 * Models one function block of a device in a project and keeps it in step with the global project
 * list CsConst.myProjectList, which most members search by PorjectGuid and DeviceGuid. The project
 * is found from the device on first need and then cached. Type is split into BigClass and
 * MinClass. Setting Name or RoomGuid pushes the change into the project's gateways unless the
 * project is serializing, and the bind properties keep a bound device's GUID and its subnet and
 * device IDs consistent. Display text such as strFunction and strRegion is picked from
 * ControlCommonCscont.myLanguageList, and reported changes go through NotifyPropertyChanged, which
 * stamps FunctionPropertieChangedTime and raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json ;
using CommonUserControl;
using static DeviceCommon.PanelAC;

namespace DeviceCommon
{
    //功能块
    [Serializable()]
    public class FunctionBasic
    {
        /// <summary>
        /// Backing field for RoomGuid with no JsonProperty. Json.NET therefore restores the room
        /// through the public RoomGuid setter and its gateway sync, which that setter skips while
        /// the owning project's isSerializabling flag is set.
        /// </summary>
        private Guid _RoomGuid;
        /// <summary>
        /// Key used to find this block's device in a project's myDeviceList; PorjectGuid,
        /// DeviceType, Name and RoomGuid all match on it.
        /// </summary>
        public Guid DeviceGuid { get; set; }

        /// <summary>
        /// Returns the cached project GUID. When none is cached and DeviceGuid is set, it scans
        /// CsConst.myProjectList in order, takes the first project whose device list holds a device
        /// with this DeviceGuid, and caches that GUID in _PorjectGuid. If no project matches,
        /// Guid.Empty is returned and the scan repeats on the next read. Example: cache empty and
        /// the device sits in the second project, so that project's GUID is returned and later
        /// reads skip the scan.
        /// </summary>
        public Guid PorjectGuid
        {
            get
            {
                Guid nResult = _PorjectGuid;
                if (_PorjectGuid == Guid.Empty && DeviceGuid != Guid.Empty)
                {
                    //遍历工程并获取对应的项目
                    for (int i = 0; i < CsConst.myProjectList.Count; i++)
                    {
                        if (CsConst.myProjectList[i].myDeviceList.Count > 0 && CsConst.myProjectList[i].myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).Count() > 0)
                        {
                            nResult = CsConst.myProjectList[i].ProjectGuid;
                            _PorjectGuid = nResult;
                            break;
                        }

                    }
                }
                return nResult;
            }
            // Setting a GUID overrides the lookup; setting Guid.Empty makes the next read search
            // again.
            set { _PorjectGuid = value; }
        }
        /// <summary>
        /// Private field marked JsonProperty so Json.NET writes and restores the cached project
        /// GUID directly, bypassing the lookup in the getter.
        /// </summary>
        [JsonProperty]
        private Guid _PorjectGuid = Guid.Empty;

        /// <summary>
        /// The LoopID setter accepts any int with no range check and raises no change notification.
        /// </summary>
        private int _LoopID = 1;//回路ID
        private string _Name = "";

        /// <summary>
        /// Public field behind Type. Writing it directly skips the BigClass/MinClass split and the
        /// notification done by the Type setter. strFunction sees the new value, but BigClass and
        /// MinClass keep the old split.
        /// </summary>
        public CommonEnum.FunctionList _Type = CommonEnum.FunctionList.UnKown;//功能块类型
        [JsonProperty]
        private bool _isSaveChannelPropertie = false;//是否保存通道属性信息
        /// <summary>
        /// The bound-device fields are serialized directly, so loading restores GUID, subnet ID and
        /// device ID as saved without running the lookups in their property setters.
        /// </summary>
        [JsonProperty]
        private Guid _BindFunctionDeviceGuid = Guid.Empty;
        [JsonProperty]
        private byte _BindFunctionSubnetID;
        [JsonProperty]
        private byte _BindFunctionDeviceID;
        [JsonProperty]
        private int _BindFunctionChannelID;
        /// <summary>
        /// Excluded from JSON, so every deserialized block starts again at 1 whatever value was set
        /// before saving.
        /// </summary>
        [JsonIgnore]
        private int _TargetChooseBitEnable = 1;//最高二位表示选择模式 1=选择指定区域 2=区域设备列表 3=所有区域设备
        /// <summary>
        /// Leaves DeviceGuid, PorjectGuid and FunctionGuid at Guid.Empty. A caller must set them,
        /// otherwise PorjectGuid cannot be resolved and the project lookups find nothing.
        /// </summary>
        public FunctionBasic()
        {
        }

        /// <summary>
        /// Sets the device and project keys and gives the block a new FunctionGuid when it has
        /// none, as a freshly built object does because FunctionGuid starts as Guid.Empty.
        /// </summary>
        public FunctionBasic(Guid guid, Guid project)
        {
            DeviceGuid = guid;
            _PorjectGuid = project;
            if (FunctionGuid == Guid.Empty) FunctionGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Looks up the numeric device type in the matching project's device list and returns 0
        /// when either GUID is empty or no match is found. Reading PorjectGuid here may run and
        /// cache the project search.
        /// </summary>
        public int DeviceType
        {
            get
            {
                int nResult = 0;
                if (PorjectGuid != Guid.Empty && DeviceGuid != Guid.Empty)
                {
                    foreach (var project in CsConst.myProjectList)
                    {
                        if (project.ProjectGuid == PorjectGuid)
                        {
                            foreach (var device in project.myDeviceList)
                            {
                                if (device.DeviceGuid == DeviceGuid)
                                {
                                    nResult = device.DeviceType;
                                    break;
                                }
                            }
                            // Stops after the first project with this GUID, even if the device was
                            // not found in it.
                            break;
                        }
                    }
                }

                return nResult;
            }
        }


        public int LoopID
        {
            get { return _LoopID; }
            set { _LoopID = value; }
        }
        /// <summary>
        /// For scene objects and uploaded monitoring devices, the getter first copies the subtype's
        /// own name into _Name, so those subtype fields are what is returned. For other blocks
        /// _Name is returned as stored.
        /// </summary>
        public string Name 
        {
            get
            {
                if (this is GateWayCommon.sceneObj)//组合场景
                {
                    _Name = ((this as GateWayCommon.sceneObj).name);
                }
                else if(this is GVP.GraphicalMonitoringDevicesUpload)
                {
                    _Name = (this as GVP.GraphicalMonitoringDevicesUpload).DeviceName;
                }
                return _Name;

            } 
            set
            {
               
                // Stored first, so anything that reads Name during the gateway sync below sees the
                // new value.
                _Name = value;
                if (this is GateWayCommon.sceneObj)//组合场景
                {
                    (this as GateWayCommon.sceneObj).name = _Name;
                }
                else if (this is GVP.GraphicalMonitoringDevicesUpload)
                {
                    (this as GVP.GraphicalMonitoringDevicesUpload).DeviceName = _Name;
                }
                else
                {
                    //遍历工程并获取对应的项目
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                    {
                        var project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                        // Gateway sync is skipped while the project is serializing, so restoring a
                        // saved name does not rewrite gateway data; the local name and the
                        // notification still apply.
                        if (project.isSerializabling == false)
                        {
                            if (project.myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).Count() > 0)
                            {
                                var device = project.myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).FirstOrDefault();
                                // Every gateway in the list receives the name; a null list means
                                // no sync at all.
                                var gatewaylist = CommonFunction.GetProjectGatewayList(project);
                                if (gatewaylist != null)
                                {
                                    foreach (var gateway in gatewaylist)
                                        CommonFunction.SysGatewaySidAndFunctionName(project, gateway, device, this, CommonEnum.SysSidFunctionEnum.myBuildingList);
                                }
                            }
                        }
                    }
                }
                // Raised on every path, including when no project or device matched, so listeners
                // see each rename.
                NotifyPropertyChanged(this, "Name");
           
            }
        }

        public bool isSaveName { get; set; }

       
        public bool isSaveThirdPartConfig { get; set; }


        //功能块配置
        public byte BigClass
        {
            get;
            private set;
        }//功能块大类=Type除以256
        public byte MinClass
        {
            get;
            private set;
        }//功能块小类=Type对256求余
        /// <summary>
        /// Setting Type splits the enum value into two bytes: MinClass = value % 256 and BigClass =
        /// value / 256. Example: 515 gives MinClass 3 and BigClass 2. Convert.ToByte throws
        /// OverflowException for negative values or a quotient above 255, so the value must stay
        /// within 0 to 65535.
        /// </summary>
        public CommonEnum.FunctionList Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                int temptype = (int)_Type;
                MinClass = Convert.ToByte(temptype % 256);
                BigClass = Convert.ToByte(temptype / 256);
                // The notification passes the enum value itself, not this, as the value argument.
                NotifyPropertyChanged(_Type, "Type");
            }
        }

        public bool isSaveType { get; set; }

        /// <summary>
        /// Chooses the function-kind label by testing conditions in order and returning the first
        /// match. Subtype checks such as LightSceneClass or sceneObj win over the Type value, and
        /// the Type-based branches win over the EnergyFunctionBasic, ButtonBasic and Zigbee checks.
        /// When nothing matches, the label at index 183 is returned.
        /// </summary>
        public string strFunction
        {
            get
            {
                // Default label; the Zigbee branch below compares against this same text to detect
                // that nothing was chosen yet.
                string strResult = ControlCommonCscont.myLanguageList[183].CurrentDisplay;
                if (this is LightSceneClass)
                {
                    strResult = ControlCommonCscont.myLanguageList[460].CurrentDisplay;
                }
                else if (this is LightSequenceClass)
                {
                    strResult = ControlCommonCscont.myLanguageList[461].CurrentDisplay;
                }
                else if (this is TargetTemplate)//红外模板转发器
                {
                    strResult = ControlCommonCscont.myLanguageList[1494].CurrentDisplay;
                }
                else if (this is GateWayCommon.sceneObj)
                {
                    strResult = ControlCommonCscont.myLanguageList[325].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightSwitch)
                {
                    // A light switch that is a LightBasic flagged as a socket type gets its own
                    // label; any other LightSwitch gets index 133.
                    if ((this is LightBasic) && (this as LightBasic).isSocketType== true)
                    {
                        strResult = ControlCommonCscont.myLanguageList[1553].CurrentDisplay;
                    }
                   else strResult = ControlCommonCscont.myLanguageList[133].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightDimming)
                {
                    strResult = ControlCommonCscont.myLanguageList[134].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightCCT)
                {
                    strResult = ControlCommonCscont.myLanguageList[543].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightRGB)
                {
                    strResult = ControlCommonCscont.myLanguageList[544].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightRGBW)
                {
                    strResult = ControlCommonCscont.myLanguageList[545].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.LightRGBWY)
                {
                    strResult = ControlCommonCscont.myLanguageList[546].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.FoolHeat || _Type == CommonEnum.FunctionList.FoolHeatPanel)
                {
                    strResult = ControlCommonCscont.myLanguageList[131].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.FreshAir)
                {
                    strResult = ControlCommonCscont.myLanguageList[130].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.CurtainTrietex || _Type == CommonEnum.FunctionList.CurtainModule || _Type == CommonEnum.FunctionList.CurtainRoller)
                {
                    strResult = ControlCommonCscont.myLanguageList[184].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.ACPanel || _Type == CommonEnum.FunctionList.HVAC || _Type == CommonEnum.FunctionList.IRAC)
                {
                    strResult = ControlCommonCscont.myLanguageList[126].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.MusicModel || _Type == CommonEnum.FunctionList.MusicPanel || _Type == CommonEnum.FunctionList.ThirdPartMusic)
                {
                    strResult = ControlCommonCscont.myLanguageList[127].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.IRKey)
                {
                    strResult = ControlCommonCscont.myLanguageList[577].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.UV || this is UniversalFunction || this is BusToRS232 || this is SensorBasic.SensorLogic.LogicUVInfo)
                {
                    strResult = ControlCommonCscont.myLanguageList[334].CurrentDisplay;
                }
                else if (_Type == CommonEnum.FunctionList.Other)
                {
                    strResult = ControlCommonCscont.myLanguageList[132].CurrentDisplay;
                }
                else if ((this is EnergyFunctionBasic))//能源功能块
                {
                    strResult = ControlCommonCscont.myLanguageList[1045].CurrentDisplay;
                }
                else if (this is ButtonBasic)
                {
                    if (this is DryContactKey)
                    {
                        if (_Type == CommonEnum.FunctionList.SmokerSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1146].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.DryContactSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1500].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.EmergencyHelpSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1404].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.WaterSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1147].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.GasSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1186].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.DoorWindSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1148].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.UltrasonicSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1397].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.MovtionSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1398].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.DuisheSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1396].CurrentDisplay;
                        }
                        else if (_Type == CommonEnum.FunctionList.ShanlanSensor)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1395].CurrentDisplay;
                        }
                    }
                    else
                    {
                        strResult = ControlCommonCscont.myLanguageList[219].CurrentDisplay;
                    }
                }
                else if (this is DeviceCommon.Zigbee.ZigbeeDeviceBasic)//针对zigabe星空模块的自定义属性
                {
                    
                    // Zigbee blocks are first classified by profile and Device_ID; a Device_ID
                    // with no branch leaves the default label in place.
                    if((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.Profile == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_ProfileID.ZHA)//数据集合来间接判断
                    {
                        if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.ONOFF_LIGHT)
                        {
                            strResult = ControlCommonCscont.myLanguageList[219].CurrentDisplay;//"开关类型"
                        }
                        else  if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.DIMMABLE_LIGHT)
                        {
                            strResult = ControlCommonCscont.myLanguageList[133].CurrentDisplay;//"开关类型"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.COLOUR_DIMMABLE_LIGHT)
                        {
                            strResult = ControlCommonCscont.myLanguageList[134].CurrentDisplay;//"开关类型"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.FREQUENCY_CONVERT)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1552].CurrentDisplay;//"场景"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.PLUG_OUTLET)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1553].CurrentDisplay;//"插座"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == 256)//百叶窗
                        {
                            strResult = ControlCommonCscont.myLanguageList[1554].CurrentDisplay;//"窗帘开合"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.SHADE)//遮阳
                        {
                            strResult = ControlCommonCscont.myLanguageList[184].CurrentDisplay;//"窗帘"
                        }
                        else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_DeviceID.POSITION_LIGHT)//多参可调灯
                        {
                            strResult = ControlCommonCscont.myLanguageList[1401].CurrentDisplay;//"参数";
                        }
                    }
                    else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.Profile == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_ProfileID.WIN_COV)
                    {
                        if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).Device_ID == 97)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1555].CurrentDisplay;
                        }
                    }
                    // Only when the profile step left the default label does the block fall back
                    // to its output cluster list. Order matters: having both cooling and heating
                    // clusters is tested before either one alone. Example: HAV_Hot alone gives
                    // index 131, while HAV_Cool and HAV_Hot together give index 126.
                    if (strResult == ControlCommonCscont.myLanguageList[183].CurrentDisplay)
                    {
                        // With no data object or no cluster list, the cluster scan is skipped and
                        // the default label stays.
                        if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data != null && (this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList != null)
                        {
                            if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.HAV_Cool).Count() > 0 &&
                                (this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.HAV_Hot).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[126].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.HAV_Hot).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[131].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.HAV_Cool).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[130].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.GREY_LOGIC_OUT).Count() > 0)//窗帘
                            {
                                strResult = ControlCommonCscont.myLanguageList[184].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.RGB).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[544].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.Dimmable).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[134].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.Light).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[133].CurrentDisplay;
                            }
                            else if ((this as DeviceCommon.Zigbee.ZigbeeDeviceBasic).data.OutClusterList.Where(p => p.OutCluster == (int)DeviceCommon.Zigbee.ZigbeeDeviceBasic.ZLL_CluterID.Scene).Count() > 0)
                            {
                                strResult = ControlCommonCscont.myLanguageList[1552].CurrentDisplay;
                            }
                        }
                       
                    }
                }

                return strResult;
            }
        }

        /// <summary>
        /// Setting a room stores it. For uploaded monitoring devices it then copies the room as a
        /// string into ZoneGuid. For other blocks with a non-empty room, it syncs the region to the
        /// project's MQTT gateway object and, when the project has any GateWayCommon device, also
        /// to its master gateway.
        /// </summary>
        public Guid RoomGuid
        {
            get
            {
                return _RoomGuid;
            }
            set
            {
                _RoomGuid = value;
                if (this is GVP.GraphicalMonitoringDevicesUpload)
                {
                    (this as GVP.GraphicalMonitoringDevicesUpload).ZoneGuid = _RoomGuid.ToString();
                }
                else
                {
                    // Setting Guid.Empty stores it and notifies but pushes nothing to gateways.
                    if (_RoomGuid != Guid.Empty)
                    {
                        //遍历工程并获取对应的项目
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                        {
                            var project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                            // Gateway sync is skipped while the project is serializing.
                            if (project.isSerializabling == false)
                            {
                                if (project.myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).Count() > 0)
                                {
                                    var device = project.myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).FirstOrDefault();
                                    // Virtually added devices get no gateway region sync.
                                    if (device.DeviceAddType != CommonEnum.DeviceAddType.VirtualAdd)
                                    {
                                        // In this branch the project's MQTT gateway object is
                                        // synced first. The master gateway is an extra target and
                                        // is skipped when the lookup returns null.
                                        CommonFunction.SysGatewaySidAndFunctionRegion(project, project.GateWayCommonForMQTTGateway, device, this, CommonEnum.SysSidFunctionEnum.myBuildingList);
                                        if (project.myDeviceList.Where(p => p is GateWayCommon).Count() > 0)
                                        {
                                            var gateway = CommonFunction.GetProjectMasterGateway(project);
                                            if (gateway != null)
                                                CommonFunction.SysGatewaySidAndFunctionRegion(project, gateway, device, this, CommonEnum.SysSidFunctionEnum.myBuildingList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Passes null as the value, unlike most setters in this class.
                NotifyPropertyChanged(null, "RoomGuid");   
               
            }
        }

        /// <summary>
        /// Excluded from JSON because it is computed on each read from RoomGuid. It returns the
        /// index 155 label when no room is set or the room is not found.
        /// </summary>
        [JsonIgnore]
        public string strRegion
        {
            get
            {
                string strResult = ControlCommonCscont.myLanguageList[155].CurrentDisplay;//没选择
                if (RoomGuid != Guid.Empty)
                {
                    // For uploaded monitoring devices, the building is found through
                    // CsConst.myCompanyProject. The first company project in which any GVP entry
                    // contains this block is chosen, and the room is then searched in the
                    // myBuildingList of that project's first GVP entry.
                    if (this is GVP.GraphicalMonitoringDevicesUpload)
                    {
                        if (CsConst.myCompanyProject.Where(p => p.GVPList.Count(t => t.myFunctionList.Contains(this)) > 0).Count() > 0)
                        {
                            var gvp = CsConst.myCompanyProject.Where(p => p.GVPList.Count(t => t.myFunctionList.Contains(this)) > 0).FirstOrDefault().GVPList[0];
                            if (gvp.myBuildingList.Where(p => p.BuildingGuid == RoomGuid).Count() > 0)
                            {
                                var building = gvp.myBuildingList.Where(p => p.BuildingGuid == RoomGuid).FirstOrDefault();
                                strResult = BuildingStruct.GetZoneAllName(building, gvp);
                            }
                        }
                    }
                    else
                    {
                        //遍历工程并获取对应的项目
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                        {
                            // Other blocks find the room in their own project's myBuildingList and
                            // build the full zone name with BuildingStruct.GetZoneAllName.
                            var project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                            if (project.myBuildingList.Where(p => p.BuildingGuid == RoomGuid).Count() > 0)
                            {
                                var build = project.myBuildingList.Where(p => p.BuildingGuid == RoomGuid).FirstOrDefault();
                                strResult = BuildingStruct.GetZoneAllName(build, project);
                            }

                        }
                    }
                }
                return strResult;
            }
        }

        /// <summary>
        /// Returns the index 1447 label if any gateway of the project already holds a sid formed
        /// from this block and its device, else the index 155 label. The sid is built per gateway
        /// from GetOidString and GateWayCommon.FormingNewSid, so a block can match on one gateway
        /// and not another; the first match ends the search.
        /// </summary>
        private string GetGateaystrRegion(ProjectStruct project)
        {

            string strResult = ControlCommonCscont.myLanguageList[155].CurrentDisplay;

            var gateways =CommonFunction.GetProjectGatewayList(project);
            if (gateways != null)
            {
                foreach (var gateway in gateways)
                {
                    // The device lookup does not depend on the gateway, so a missing device means
                    // no gateway can match and the default label is returned.
                    var device = project.myDeviceList.Where(p => p.DeviceGuid == DeviceGuid).FirstOrDefault();
                    if (device != null)
                    {
                        var oidstr = CommonFunction.GetOidString(gateway, device);
                        var strsid = GateWayCommon.FormingNewSid(oidstr, this, device);
                        if (gateway.SidLists.objects.Where(p => p.sid == strsid).Count() > 0)
                        {
                            strResult = ControlCommonCscont.myLanguageList[1447].CurrentDisplay;//电脑上位机区域
                            break;
                        }
                    }
                }
            }

            return strResult;
        }

        //功能封装
        //1.当前状态
        public DateTime FunctionPropertieChangedTime
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized explicitly so a block keeps its identity across save and load; the
        /// two-argument constructor assigns a new one only when it is empty.
        /// </summary>
        [JsonProperty]
        //功能块ID
        public Guid FunctionGuid
        {
            get;
            set;
        }
        public byte FunctionEnable
        {

            get
            {
                return _FunctionEnable;
            }
            set
            {
                _FunctionEnable = value;
                NotifyPropertyChanged(_FunctionEnable, "FunctionEnable");
            }

        }
        private byte _FunctionEnable;//功能块使能,默认禁用
        public byte IconType
        {

            get
            {
                return _IconType;
            }
            set
            {
                _IconType = value;
                NotifyPropertyChanged(_IconType, "IconType");
            }

        }
        private byte _IconType;//图标类型，根据不同功能块自带的图标类型进行

        public bool isSaveIconType { get; set; }

        /// <summary>
        /// The setter raises a notification with a null value and an explicitly empty property
        /// name, so listeners cannot tell from the name which property changed.
        /// </summary>
        public bool isSaveChannelPropertie
        {
            get
            {
                return _isSaveChannelPropertie;
            }
            set
            {
                _isSaveChannelPropertie = value;
                NotifyPropertyChanged(null, "");
            }

        }

        /// <summary>
        /// Setting a non-empty GUID that matches a device in this block's project copies that
        /// device's SubnetID and DeviceID into the backing fields directly. Because the private
        /// setters are not used, no reverse lookup runs and those setters are not re-entered. An
        /// empty or unknown GUID leaves the cached IDs as they were.
        /// </summary>
        public Guid BindFunctionDeviceGuid
        {
            get
            {
                return _BindFunctionDeviceGuid;
            }
            set
            {
                _BindFunctionDeviceGuid = value;

                if (_BindFunctionDeviceGuid != Guid.Empty)
                {
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                    {
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BindFunctionDeviceGuid).Count() > 0)
                        {
                            var device = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BindFunctionDeviceGuid).FirstOrDefault();
                            _BindFunctionSubnetID = device.SubnetID;
                            _BindFunctionDeviceID = device.DeviceID;
                        }
                    }
                }
                // Subnet, device and channel changes all report under the shared name
                // BindFunctionPropertie.
                NotifyPropertyChanged(_BindFunctionDeviceGuid, "BindFunctionPropertie");

            }
        }//对应的设备Guid
        /// <summary>
        /// While the bound GUID resolves to a device in the project, the getter returns that
        /// device's current SubnetID, so readdressing the device shows here. Otherwise it falls
        /// back to the cached byte.
        /// </summary>
        public byte BindFunctionSubnetID
        {

            get
            {
                if (BindFunctionDeviceGuid != Guid.Empty)
                {
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                    {
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == BindFunctionDeviceGuid).Count() > 0)
                        {
                            var device = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == BindFunctionDeviceGuid).FirstOrDefault();
                            return device.SubnetID;
                        }
                        else return _BindFunctionSubnetID;
                    }
                    else return _BindFunctionSubnetID;
                }
                else return _BindFunctionSubnetID;
            }
            // Stores the new subnet ID, then looks in the project for a device matching the cached
            // subnet and device IDs. A match re-binds through the public BindFunctionDeviceGuid
            // setter, which also refreshes both cached IDs and notifies. With no match, or no
            // project, the bound GUID field is cleared directly and the cached IDs stay as
            // written.
            private set
            {
                _BindFunctionSubnetID = value;
                //通过循环查找FunctionGuild是否对应

                bool isbindExist = false;
                if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                {
                    var project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                    var device = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_BindFunctionSubnetID, _BindFunctionDeviceID, project, BindFunctionDeviceGuid);
                    if (device != null)
                    {
                        {
                            BindFunctionDeviceGuid = device.DeviceGuid;
                            isbindExist = true;
                        }
                    }
                }
                // Clearing the field rather than the property avoids the GUID setter's lookup and
                // notification; the notification below covers this case.
                if (!isbindExist && _BindFunctionDeviceGuid != Guid.Empty)
                {
                    _BindFunctionDeviceGuid = Guid.Empty;
                }
                NotifyPropertyChanged(this, "BindFunctionPropertie");

            }
        }//绑定的设备对应的子网ID
        public byte BindFunctionDeviceID
        {

            get
            {
                if (BindFunctionDeviceGuid != Guid.Empty)
                {
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                    {
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == BindFunctionDeviceGuid).Count() > 0)
                        {
                            var device = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == BindFunctionDeviceGuid).FirstOrDefault();
                            return device.DeviceID;
                        }
                        else return _BindFunctionDeviceID;
                    }


                    else return _BindFunctionDeviceID;
                }
                else return _BindFunctionDeviceID;
            }
            // Same lookup as the subnet setter, pairing the new device ID with the cached subnet
            // ID.
            private set
            {
                _BindFunctionDeviceID = value;

                bool isbindExist = false;
                if (CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).Count() > 0)
                {
                    var project = CsConst.myProjectList.Where(p => p.ProjectGuid == PorjectGuid).FirstOrDefault();
                    var device = CommonFunction.GetDeviceBySubnetIDAndDeviceID(_BindFunctionSubnetID, _BindFunctionDeviceID, project, BindFunctionDeviceGuid);
                    if (device != null)
                    {
                        {
                            BindFunctionDeviceGuid = device.DeviceGuid;
                            isbindExist = true;
                        }
                    }
                }
                if (!isbindExist && _BindFunctionDeviceGuid != Guid.Empty)
                {
                    _BindFunctionDeviceGuid = Guid.Empty;
                }
                NotifyPropertyChanged(this, "BindFunctionPropertie");

            }
        }//绑定的设备对应的设备ID
        /// <summary>
        /// Changing only the subnet runs a lookup with the old device ID. If that pair matches no
        /// device, the binding is cleared even when the next call would have found one.
        /// </summary>
        public void SetBindFunctionSubnetID(byte bytsub)
        {
            BindFunctionSubnetID = bytsub;
        }
        public void SetBindFunctionDeviceID(byte bytdev)
        {
            BindFunctionDeviceID = bytdev;
        }

        /// <summary>
        /// Writes the subnet into the field without a lookup, so the single lookup in the device-ID
        /// setter sees both new values. Example: bound to 1/5 and moving to 2/7,
        /// SetBindFunctionSubnetID(2) alone first looks up 2/5 and may clear the GUID, whereas this
        /// method looks up only 2/7.
        /// </summary>
        public void SetBindFunctionSubnetIDAndDeviceID(byte bytsub, byte bytdev)
        {
            _BindFunctionSubnetID = bytsub;
            BindFunctionDeviceID = bytdev;

        }
        /// <summary>
        /// Not looked up or validated; the value is stored and reported under
        /// BindFunctionPropertie.
        /// </summary>
        public int BindFunctionChannelID
        {
            get
            {
                return _BindFunctionChannelID;
            }
            set
            {
                _BindFunctionChannelID = value;
                NotifyPropertyChanged(this, "BindFunctionPropertie");
            }
        } //绑定设备通道置ID,用户不可修改，仅仅用于协议传输

        /// <summary>
        /// Plain storage with no notification, so changes do not update
        /// FunctionPropertieChangedTime.
        /// </summary>
        [JsonIgnore ]
        public int TargetChooseBitEnable
        {
            get
            {
                return _TargetChooseBitEnable;
            }
            set
            {
                _TargetChooseBitEnable = value;
            }
        }//最高二位表示选择模式 1=选择指定区域 2=区域设备列表 3=所有区域设备
        [JsonIgnore]
        //是否可以选择区域，在程序下载的情况下不允许修改
        public bool isEnbaleChooseZone { get; set; }

        /// <summary>
        /// isSelected and TestStatus are excluded from JSON, so they come back as false and 0 after
        /// loading.
        /// </summary>
        [JsonIgnore]
        public bool isSelected { get; set; }
        //功能块测试状态,0表示未测试或者测试结束，1表示开启，2表示进行
        [JsonIgnore]
        public byte TestStatus { get; set; }

        /// <summary>
        /// Public fields, so Json.NET serializes them by default. Edits to either collection raise
        /// ObservableCollection events rather than NotifyPropertyChanged and do not update
        /// FunctionPropertieChangedTime.
        /// </summary>
        public ObservableCollection<byte> ThirdPartConfig = new ObservableCollection<byte>();

        public ObservableCollection<SensorInfo> ThirdPartBindDevice = new ObservableCollection<SensorInfo>();

        /// <summary>
        /// Listeners receive the block that changed, a value chosen by each setter (the new value,
        /// this, or null), and the property name.
        /// </summary>
        public delegate void PropertyChangeDelegate(object obj, object propervalue, string propertyname);
        //变化监视者  
        public event PropertyChangeDelegate PropertyChanged;

        //属性改变时调用此方法  
        protected virtual void NotifyPropertyChanged(object property = null, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The timestamp is set before the subscriber check, so it changes even when nobody
            // listens. CallerMemberName would supply the caller's name when propertyName is
            // omitted, but every call in this class passes a name explicitly.
            FunctionPropertieChangedTime = DateTime.Now;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, property, propertyName);
            }
        }
    };
}

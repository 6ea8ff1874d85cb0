/*
 * Builds the hex identifiers that tie devices, functions, sensors, scenes, logic and room bindings
 * to a gateway. When a gateway configuration is imported, it gives those identifiers fresh
 * timestamps. It also sends gateway search and edit requests over UDP. An oid is a fixed prefix, a
 * time-based string that the import code reads at characters 6 to 13, and a two-character device
 * category; a 28-character sid is that 16-character oid plus type, loop and class fields. The
 * topic strings hold a gw_id placeholder that EditGateWayInfoGroupBroadCast swaps for the gateway
 * MAC, and that method waits on the shared static flag isModifyGatewayIPInfoSucceed, which it
 * clears but never sets.
 */
namespace DeviceCommon
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Forms;

    using Newtonsoft.Json;

    /// <summary>
    /// GateWayCommon 用于远程网关配置
    /// </summary>
    public partial class GateWayCommon : DeviceBasic
    {
        #region"MQTT For Device"
        //网关下设备相关:
        //发现网关
        public static readonly string searchGatewayTopic = "/user/all/custom/gateway/search";
        //读取网关
        public static readonly string getGatewayTopic = "/user/gw_id/custom/gateway/get";
        //修改网关
        public static readonly string editGatewayTopic = "/user/gw_id/custom/gateway/edit";
        //获取网关远程
        public static readonly string getGatewayRemoteTopic = "/user/gw_id/custom/gateway/remote/get";
        //写入网关远程
        public static readonly string editGatewayRemoteTopic = "/user/gw_id/custom/gateway/remote/edit";
        //初始化网关
        public static readonly string initializeGatewayTopic = "/user/gw_id/custom/gateway/initialize";
        //局域网声光扫描设备
        public static readonly string findDeviceTopic = "/user/gw_id/custom/device/find";
        //修改网关MAC地址发布命令
        public static readonly string editGatewayMacTopic = "/user/gw_id/custom/gateway/mac/edit";
        //读取网关时区
        public static readonly string getGatewayTimeTopic = "/user/gw_id/custom/gateway/time/get";
        //写入网关时间发布命令
        public static readonly string editGatewayTimeTopic = "/user/gw_id/custom/gateway/time/edit";
        //读取网关地点
        public static readonly string getGatewayLocationTopic = "/user/gw_id/custom/gateway/location/get";
        //修改网关地点发布命令
        public static readonly string editGatewayLocationTopic = "/user/gw_id/custom/gateway/location/edit";
        //网关下设备相关:end

        //点对点网关所用到的topic
        public static bool isModifyGatewayIPInfoSucceed = false;
        //broadcast(For Hass)
        public static readonly string searchGatewayResponseTopic = "/user/all/custom/gateway/search_reply";
        //获取网关绑定的房间配置信息
        public static readonly string getRoomListTopic = "/user/gw_id/custom/room/list/get";
        //添加网关绑定的房间配置
        public static readonly string addRoomCoverTopic = "/user/gw_id/custom/room/cover/add";
        //获取网关与房间绑定的配置信息
        public static readonly string getRoomBindListTopic = "/user/gw_id/custom/room/bind/list/get";
        //添加网关与房间绑定的配置信息
        public static readonly string addRoomBindCoverTopic = "/user/gw_id/custom/room/bind/cover/add";
        //获取网关设备列表
        public static readonly string getDeviceListTopic = "/user/gw_id/custom/device/list/get";
        //添加网关设备列表
        public static readonly string addDeviceTopic = "/user/gw_id/custom/device/add";
        //修改网关设备列表
        public static readonly string editDeviceTopic = "/user/gw_id/custom/device/edit";
        //删除网关设备列表
        public static readonly string deleteDeviceTopic = "/user/gw_id/custom/device/delete";
        //获取网关所有的功能列表
        public static readonly string getFunctionListTopic = "/user/gw_id/custom/function/list/get";
        //删除功能属性
        public static readonly string deleteFunctionAttributeTopic = "/user/gw_id/custom/function/attribute/delete";
        //读取功能属性
        public static readonly string getFunctionAttributeTopic = "/user/gw_id/custom/function/attribute/get";
        //添加功能属性
        public static readonly string addFunctionAttributeTopic = "/user/gw_id/custom/function/attribute/add";
        //编辑功能属性/可用于批量控制某个功能属性 - 如面板的一个按键等
        public static readonly string editFunctionAttributeTopic = "/user/gw_id/custom/function/attribute/edit";
        //下发属性值到设备
        public static readonly string downPropertyTopic = "/base/gw_id/thing/property/down";
        //备注:以下为属性字段的编辑,此功能用于单个功能控制,功能列表的批量控制为另一个
        // 上述接口已实现查询功能使用 /custom/function/attribute/get   而属性值可修改

        //下发属性响应
        public static readonly string downPropertyResponseTopic = "/base/gw_id/thing/model/property/down_reply";
        //获取场景列表
        public static readonly string getScenesListTopic = "/user/gw_id/custom/scene/list/get";
        //获取场景详情
        public static readonly string getSceneTopic = "/user/gw_id/custom/scene/get";
        //添加场景
        public static readonly string addSceneTopic = "/user/gw_id/custom/scene/add";
        //编辑场景
        public static readonly string editSceneTopic = "/user/gw_id/custom/scene/edit";
        //删除场景
        public static readonly string deleteSceneTopic = "/user/gw_id/custom/scene/delete";
        //执行场景
        public static readonly string executeSceneTopic = "/user/gw_id/custom/scene/execute";
        //获取逻辑列表
        public static readonly string getLogicListTopic = "/user/gw_id/custom/logic/list/get";
        //执行逻辑
        public static readonly string executeLogicTopic = "/user/gw_id/custom/logic/execute";
        //获取逻辑
        public static readonly string getLogicTopic = "/user/gw_id/custom/logic/get";
        //编辑逻辑
        public static readonly string editLogicTopic = "/user/gw_id/custom/logic/edit";
        //删除逻辑
        public static readonly string deleteLogicTopic = "/user/gw_id/custom/logic/delete";
        //批量编辑逻辑
        public static readonly string editLogicEnableTopic = "/user/gw_id/custom/logic/enable/edit";
        //获取防区列表
        public static readonly string getSecurityListTopic = "/user/gw_id/custom/security/list/get";
        //获取防区
        public static readonly string getSecurityTopic = "/user/gw_id/custom/security/get";
        //新增/编辑防区
        public static readonly string editSecurityTopic = "/user/gw_id/custom/security/edit";
        //删除防区
        public static readonly string deleteSecurityTopic = "/user/gw_id/custom/security/delete";
        //设置防区布防状态
        public static readonly string setSecurityStatusTopic = "/user/gw_id/custom/security/status/set";
        //获取防区状态
        public static readonly string getSecurityStatusTopic = "/user/gw_id/custom/security/status/get";
        //获取旁路状态
        public static readonly string getSecurityBypassTopic = "/user/gw_id/custom/security/bypass/get";
        //设置旁路状态
        public static readonly string setSecurityBypassTopic = "/user/gw_id/custom/security/bypass/set";

        //万能网关下载驱动
        /// <summary>
        /// Edits the driverconfig topic.
        /// </summary>
        public static readonly string editDriverconfigTopic = "/user/gw_id/custom/driverconfig/edit";
        //读写万能网关驱动文件
        //读取网关驱动文件名
        public static readonly string readDriverconfigTopic = "/user/gw_id/custom/driverconfig/read";
        //写入网关驱动license
        /// <summary>
        /// Sets the driver of the gateway license topic.
        /// </summary>
        public static readonly string setGatewayDriverLicenseTopic = "/user/gw_id/custom/driver/license/write";

        /// <summary>
        /// The edit driver up and down enable
        /// </summary>
        public static readonly string editDriverUpAndDownEnable = "user/ipc/custom/remoteconfig/edit";
        #region"ZigbeeDown"
        //Zigbee网关代使用功能
        //Zigbee网关从模块通
        /// <summary>
        /// Zigbee网关往下级下命令,支持批量
        /// </summary>
        public static readonly string zigbeeSlaveDown = "/user/gw_id/custom/native/zigbee/down/slaveoid/";
        //Zigbee网关主模块通用指令通用指令
        /// <summary>
        /// Zigbee网关往下级下命令,支持批量
        /// </summary>
        public static readonly string zigbeeMasterDown = "/user/gw_id/custom/native/zigbee/down";
        #endregion

        #region 从机网关通用MQTT处理
        /// <summary>
        /// The slave gateway acces top
        /// </summary>
        public static readonly string SlaveGatewayAceessTop = "/user/gw_id/custom/device/auth_gateway";
        #endregion

        #endregion End

        /// <summary>
        /// Room-binding list sent as a topic payload. It turns changes inside its bindings into
        /// property notifications on itself, so a listener of this object learns about edits made
        /// to individual HomeBind entries.
        /// </summary>
        [Serializable]
        public class HomeBindList : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Public field created here and hooked in the constructor; assigning a new collection
            /// to it later would leave the new collection without the CollectionChanged handler.
            /// </summary>
            public ObservableCollection<HomeBind> objects = new ObservableCollection<HomeBind>();
            public HomeBindList()
            {
                objects.CollectionChanged += Objects_CollectionChanged;
            }

            /// <summary>
            /// Only Add hooks each new HomeBind's PropertyChanged, and null or non-HomeBind items
            /// are skipped. Remove and Replace raise a notification with an empty property name and
            /// change no subscription. Reset and Move raise nothing.
            /// </summary>
            private void Objects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is HomeBind)
                        {
                            (item as HomeBind).PropertyChanged += HomeBindList_PropertyChanged;
                        }
                    }
                    // Raised once per Add event, after every new item in it has been hooked, even
                    // when the event carries several items.
                    NotifyPropertyChanged("HomeBindList");
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
                {
                    NotifyPropertyChanged("");
                }
            }

            /// <summary>
            /// Relays any property change of a bound HomeBind, whatever its name, as a change of
            /// HomeBindList.
            /// </summary>
            private void HomeBindList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                NotifyPropertyChanged("HomeBindList");
            }

            public bool isSaveBind { get; set; }
        }
        /// <summary>
        /// getHomeBindList
        /// </summary>
        [Serializable]
        public class getHomeBindList : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// Gets or sets the objects.
            /// </summary>
            /// <value>
            /// The objects.
            /// </value>
            public List<string> objects { get; set; }
        }

        [Serializable]
        public partial class HomeBind : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Function sids bound to this room; ImportOidListToChangeTimeStamp rewrites their
            /// timestamp part during an import.
            /// </summary>
            public ObservableCollection<SidS> functions = new ObservableCollection<SidS>();

            /// <summary>
            /// The field initializer has already run, so the collection exists when
            /// Scenes_CollectionChanged is attached, and every later change to functions reaches
            /// that handler.
            /// </summary>
            public HomeBind()
            {
                functions.CollectionChanged += Scenes_CollectionChanged;
            }

        }
        /// <summary>
        /// Builds a device oid from the fixed prefix, a time-based string and, when a device is
        /// given, a two-character category taken from the first device-type list that contains its
        /// type. The import code treats characters 6 to 13 as the timestamp and rebuilds only
        /// 16-character oids. With a null device no category is appended, so the result is two
        /// characters shorter than the form the rest of this code expects.
        /// </summary>
        public static String CreatNewDeviceOid(DeviceBasic temp = null)
        {
            string strOid = "";
            string tmpPrefix = "020101";
            // ImportLinkGatewayChangeTimeStamp and ImportOidListToChangeTimeStamp build
            // replacement timestamps with the same two calls, so an imported oid keeps this
            // layout.
            long iTicks = CommonFunction.ConvertDateTimeLong();
            string strTicks = "";
            CommonFunction.ConvertIntToByteArray(iTicks, ref strTicks);
            strOid = tmpPrefix + strTicks;

            if (temp != null)
            {
                // The checks run in this order and the first list that contains the type decides
                // the category, so a type present in two lists gets the earlier code. Some lists
                // are searched with DeviceType cast to int and others with DeviceType as is.
                if (DimmerDeviceType.RENVETODimmerDeviceTypeList.Contains(temp.DeviceType) || DMXDeviceTypeList.HDLDMXDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "01";
                }
                else if (RelayDeviceTypeList.RENVETORelayDeviceTypeList.Contains((int)temp.DeviceType))
                {
                    strOid += "02";
                }
                else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "03";
                }
                else if (Sensor_12In1DeviceTypeList.RENVETO12in1DeviceType.Contains((int)temp.DeviceType) || Sensor_7In1DeviceTypeList.RENVETO7in1DeviceType.Contains((int)temp.DeviceType) || Sensor_8In1DeviceTypeList.RENVETO8in1DeviceType.Contains((int)temp.DeviceType) ||
                    Sensor_MiniDeviceTypeList.RENVETOMiniSenserDeviceTypeList.Contains((int)temp.DeviceType) || Sensor_MSOUTDeviceTypeList.HDLMSOUTDeviceType.Contains((int)temp.DeviceType) ||
                    Sensor_MSPUDeviceTypeList.HDLMSPUSenserDeviceTypeList.Contains((int)temp.DeviceType) || Sensor_MSPUBRFDeviceTypeList.RENVETONormalWirelessSensorDeviceTypeList.Contains((int)temp.DeviceType) ||
                    Sensor_MSWDeviceTypeList.RENVETOWindRainSensorDeviceType.Contains((int)temp.DeviceType) || AirkitSensorDeviceTypeList.AllAirkitSensorDeviceTypeList.Contains((int)temp.DeviceType) || MillimeterWaveDeviceTypeList.AllMillimeterWaveDeviceTypeList.Contains(temp.DeviceType))
                {
                    // All sensor families listed here, including the air and millimeter-wave
                    // lists, share one category.
                    strOid += "04";
                }
                else if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains((int)temp.DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains((int)temp.DeviceType) || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains((int)temp.DeviceType) ||
                    NormalPanelDeviceTypeList.RENVETONormalPanelDeviceTypeList.Contains((int)temp.DeviceType) || SpeechControlPanelDeviceTypeList.RENVETOSpeechControlPanelDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "05";
                }
                else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains((int)temp.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(temp.DeviceType))
                {
                    strOid += "06";
                }
                else if (LinkGateWayDeviceTypeList.RENVETOLinkGateWayDeviceTypeList.Contains(temp.DeviceType) || GatewayDeviceTypeList.HDLIPModuleDeviceTypeLists.Contains((int)temp.DeviceType))
                {
                    strOid += "07";
                }
                else if (HDLIRSenderDeviceType.HDLIRSenderDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "08";
                }
                else if (AudioDeviceTypeList.AudioBoxDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "0B";
                }
                else if (EnergyDeviceTypeList.AllEnergyDeviceTypeList.Contains(temp.DeviceType))
                {
                    strOid += "0D";
                }
                else if (CurtainDeviceTypeList.RENVETOCurtainModuleDeviceType.Contains((int)temp.DeviceType))
                {
                    strOid += "0E";
                }
                else if (HVACDeviceTypeList.HDLHVACModuleDeviceTypeLists.Contains((int)temp.DeviceType))
                {
                    strOid += "0F";
                }
                else if (FloorHeatingDeviceTypeList.RENVETOFloorHeatingDeviceType.Contains((int)temp.DeviceType))
                {
                    strOid += "10";
                }
                else
                {
                    // A device found in none of the lists still gets a category, so the oid keeps
                    // its full 16-character length.
                    strOid += "00";
                }
            }
            return strOid;
        }
        /// <summary>
        /// Builds a function sid by appending to the device oid a four-character type code, the
        /// loop number as four hex digits, and the function's big and small class as two hex digits
        /// each. With a 16-character oid, the result is 28 characters long, the length the import
        /// code tests for. Without a function, it builds a sensor sid for the device from
        /// IsensorID. With neither, it returns an empty string, and any exception yields the oid
        /// followed by twelve zeros.
        /// </summary>
        public static String FormingNewSid(string sOid, FunctionBasic tmpFunction, DeviceBasic DeviceBasicTmp, int IsensorID = 0, int DryContactID = 1)
        {
            // A null or empty oid gives an empty sid, so no sid is built without a device oid.
            if (sOid == null || sOid == "")
            {
                return "";
            }
            try
            {
                // Loop number defaults to 1 and is used only in the function branch; the sensor
                // branch uses DryContactID or a fixed loop of 1.
                int iLoopID = 1;
                byte BigClass = 0x00;
                byte MinClass = 0x00;
                if (tmpFunction != null)
                {
                    iLoopID = tmpFunction.LoopID;
                    // For SH5106BGDeviceType4541 devices, the first ThirdPartConfig entry, when
                    // there is one, replaces LoopID. A PanelAC's ACNum then overrides both.
                    if (DeviceBasicTmp != null && SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceBasicTmp.DeviceType))
                    {
                        if (tmpFunction.ThirdPartConfig.Count > 0)
                        {
                            iLoopID = tmpFunction.ThirdPartConfig[0];//铁将军情况有特殊
                        }
                    }
                    if (tmpFunction is PanelAC)
                    {
                        iLoopID = (tmpFunction as PanelAC).ACNum;
                    }
                    BigClass = tmpFunction.BigClass;
                    MinClass = tmpFunction.MinClass;
                }
                string strSid = "";
                if (tmpFunction != null)
                {
                    // The type checks are ordered, so a function matching several classes takes
                    // the first code. A function matching none, or a LightBasic or
                    // EnergyFunctionBasic of an unlisted kind, gets no type code, and the sid
                    // comes out four characters shorter.
                    if (tmpFunction is LightBasic)
                    {
                        if (tmpFunction.Type == CommonEnum.FunctionList.LightSwitch)
                        {
                            strSid = strSid + "0201";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.LightDimming)
                        {
                            strSid = strSid + "0202";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.LightCCT)
                        {
                            strSid = strSid + "0203";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.LightRGB || tmpFunction.Type == CommonEnum.FunctionList.LightRGBW || tmpFunction.Type == CommonEnum.FunctionList.LightRGBWY)
                        {
                            strSid = strSid + "0204";
                        }
                    }
                    else if (tmpFunction is CurtainChannel)
                    {
                        strSid = strSid + "0301";
                    }
                    else if (tmpFunction is TrietexCurtain)
                    {
                        strSid = strSid + "0303";
                    }
                    else if (tmpFunction is RollerCurtain)
                    {
                        strSid = strSid + "0304";
                    }
                    else if (tmpFunction is ACCommon)
                    {
                        strSid = strSid + "0701";
                    }
                    else if (tmpFunction is FHFunctionBasic)
                    {
                        strSid = strSid + "0801";
                    }
                    else if (tmpFunction is MusicBasicFunction)
                    {
                        strSid = strSid + "0901";
                    }
                    else if (tmpFunction is FreshAirBasic)
                    {
                        strSid = strSid + "1301";
                    }
                    else if (tmpFunction is EnergyFunctionBasic)
                    {
                        if (tmpFunction is EnergyMeter)
                        {
                            strSid = strSid + "0D01";
                        }
                    }
                    else if (tmpFunction is DryContactKey)
                    {
                        // Dry-contact inputs are coded by their function type. Motion, ultrasonic
                        // and the two beam types share one code, and any unlisted type falls back
                        // to the generic dry-contact code.
                        if (tmpFunction.Type == CommonEnum.FunctionList.SmokerSensor)
                        {
                            strSid = strSid + "050B";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.DryContactSensor)
                        {
                            strSid = strSid + "0519";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.EmergencyHelpSensor)
                        {
                            strSid = strSid + "051B";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.WaterSensor)
                        {
                            strSid = strSid + "051C";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.GasSensor)
                        {
                            strSid = strSid + "051D";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.DoorWindSensor)
                        {
                            strSid = strSid + "051E";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.UltrasonicSensor)
                        {
                            //毫秒波与被动红外sid不合处理
                            strSid = strSid + "0501";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.MovtionSensor)
                        {
                            strSid = strSid + "0501";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.DuisheSensor)
                        {
                            strSid = strSid + "0501";
                        }
                        else if (tmpFunction.Type == CommonEnum.FunctionList.ShanlanSensor)
                        {
                            strSid = strSid + "0501";
                        }
                        else
                        {
                            strSid = strSid + "0519";
                        }
                    }

                    // Read from the function itself; BigClass 0x01 and MinClass 0x02 give "0102".
                    string strLightSmallAndHigh = tmpFunction.BigClass.ToString("X2") + tmpFunction.MinClass.ToString("X2");
                    // Example: a LightDimming function on loop 3 with classes 1 and 2 gives oid +
                    // "0202" + "0003" + "0102". X4 pads to four hex digits, so loop 300 becomes
                    // "012C", while a loop above 0xFFFF produces more digits and a longer sid.
                    strSid = sOid + strSid + iLoopID.ToString("X4");
                    strSid = strSid + strLightSmallAndHigh;
                }
                else
                {
                    //广播或组播
                    if (DeviceBasicTmp != null)
                    {
                        // strPhyBigAndSmall is always overwritten by the call below, while
                        // strBigAndSmall keeps "0000" when IsensorID matches no known sensor.
                        string strPhyBigAndSmall = "0500";
                        string strBigAndSmall = "0000";
                        // Arguments bind by position, so this method's strBigAndSmall receives
                        // what the callee writes to its second parameter, strPhyBigAndSmall, and
                        // this method's strPhyBigAndSmall receives the callee's third. Example
                        // with IsensorID 0x0D: strBigAndSmall becomes "051C" and strPhyBigAndSmall
                        // becomes "0519", giving oid + "051C" + "0001" + "0519".
                        GetSensorBigTypeAndSmallType(IsensorID, ref strBigAndSmall, ref strPhyBigAndSmall);
                        strSid = strSid + strBigAndSmall;
                        // Sensor 0x0A carries the dry-contact number in the loop field. With
                        // DryContactID 2, the sid is oid + "0519" + "0002" + "0500".
                        if (IsensorID == 0x0A)
                        {
                            strSid = sOid + strSid + DryContactID.ToString("X4");
                        }
                        else
                        {
                            // Every other sensor number uses loop 1.
                            strSid = sOid + strSid + "0001";  //2018.4.24 双重则
                        }
                        strSid = strSid + strPhyBigAndSmall;
                    }
                }
                // Still empty here when both the function and the device are null.
                return strSid;
            }
            catch
            {
                // Twelve zeros fill the type, loop and class positions, so the result keeps the
                // length of a normal sid after the oid.
                return sOid + "000000000000";
            }
        }

        /// <summary>
        /// Maps a sensor number to two four-character codes written through the ref parameters. The
        /// third parameter is reset to "0500" first. The second is left as passed in when the
        /// number matches no branch, so callers must initialise it. Numbers 0x0F, 0x10, 0x12 and
        /// 0x13 give the same pair as 0x01.
        /// </summary>
        public static void GetSensorBigTypeAndSmallType(int IsensorID, ref string strPhyBigAndSmall, ref string strBigAndSmall)
        {
            strBigAndSmall = "0500"; //2018.4.24 双重则
            if (IsensorID == 0x01)
            {
                strPhyBigAndSmall = "0501"; //组播广播组包有前后两个顺序相反如高低温度
                strBigAndSmall = "0501";
            }
            else if (IsensorID == 0x02)
            {
                strPhyBigAndSmall = "0502";
                strBigAndSmall = "0502";
            }
            else if (IsensorID == 0x03)
            {
                strPhyBigAndSmall = "0503";
                strBigAndSmall = "0503";
            }
            else if (IsensorID == 0x04)
            {
                strPhyBigAndSmall = "0504";
                strBigAndSmall = "0504";
            }
            else if (IsensorID == 0x05)
            {
                strPhyBigAndSmall = "0505";
                strBigAndSmall = "0505";
            }
            else if (IsensorID == 0x06)
            {
                strPhyBigAndSmall = "0506";
                strBigAndSmall = "0506";
            }
            else if (IsensorID == 0x07)
            {
                strPhyBigAndSmall = "0507";
                strBigAndSmall = "0507";
            }
            else if (IsensorID == 0x08)
            {
                strPhyBigAndSmall = "0508";
                strBigAndSmall = "0508";
            }
            else if (IsensorID == 0x09)
            {
                strPhyBigAndSmall = "050B";
                strBigAndSmall = "050B";
            }
            else if (IsensorID == 0x0A)
            {
                // From here on, some numbers give different values for the two parameters; for
                // example, 0x0A writes "0519" and "0500".
                strPhyBigAndSmall = "0519";
                strBigAndSmall = "0500";
            }
            else if (IsensorID == 0x0B)
            {
                // Only the second parameter changes here, so the third keeps the "0500" set at the
                // start.
                strPhyBigAndSmall = "051A";
            }
            else if (IsensorID == 0x0C)
            {
                strPhyBigAndSmall = "051B";
                strBigAndSmall = "051B";
            }
            else if (IsensorID == 0x0D)
            {
                strPhyBigAndSmall = "051C";
                strBigAndSmall = "0519";
            }
            else if (IsensorID == 0x0E)
            {
                strPhyBigAndSmall = "051D";
                strBigAndSmall = "050A";
            }
            else if (IsensorID == 0x0F)
            {
                strPhyBigAndSmall = "0501";
                strBigAndSmall = "0501";
            }
            else if (IsensorID == 0x10)
            {
                strPhyBigAndSmall = "0501";
                strBigAndSmall = "0501";
            }
            else if (IsensorID == 0x11)
            {
                strPhyBigAndSmall = "051E";
                strBigAndSmall = "051A";
            }
            else if (IsensorID == 0x12)
            {
                strPhyBigAndSmall = "0501";
                strBigAndSmall = "0501";
            }
            else if (IsensorID == 0x13)
            {
                strPhyBigAndSmall = "0501";
                strBigAndSmall = "0501";
            }
        }
        /// <summary>
        /// Gives an imported gateway configuration new timestamps so its identifiers differ from
        /// those of the source. It first relinks each sid to the oid its prefix names, then
        /// rewrites device-related timestamps through ImportOidListToChangeTimeStamp, and finally
        /// re-stamps each scene's and each logic's own sid. The relink runs first so each sid's oid
        /// already matches its prefix when the timestamp pass rebuilds it. A null gateway does
        /// nothing.
        /// </summary>
        public static void ImportLinkGatewayChangeTimeStamp(GateWayCommon GateWayCommonTmp)
        {
            if (GateWayCommonTmp != null)
            {
                //特殊处理
                for (int i = 0; i < GateWayCommonTmp.SidLists.objects.Count; i++)
                {
                    GateWayCommon.sidObject SingleTmp = GateWayCommonTmp.SidLists.objects[i];

                    // Substring runs before the length test, so every sid here must have at least
                    // 16 characters. The oid is relinked only when the sid does not contain the
                    // recorded oid, the sid has the 28-character form, and its first 16 characters
                    // match an oid in OidLists.
                    string sOidTmp = SingleTmp.sid.Substring(0, 16);
                    if (!SingleTmp.sid.Contains(SingleTmp.oid) && SingleTmp.sid.Length == 28 && GateWayCommonTmp.OidLists.objects.Where(p => p.oid == sOidTmp).Count() > 0)
                    {
                        // The sid's own prefix becomes its oid, so ImportOidListToChangeTimeStamp
                        // later rebuilds that oid with the matching new timestamp.
                        SingleTmp.oid = sOidTmp;
                    }
                }
                //特殊处理
                if (GateWayCommonTmp.OidLists.objects.Count == 0)
                {
                    // With no oid list, one is rebuilt from the distinct 16-character prefixes of
                    // the 28-character sids. This list is passed only to the call below, so
                    // GateWayCommonTmp.OidLists stays empty, and the new timestamps reach the
                    // gateway through the sids and the objects that reference them.
                    GateWayCommon.oidLists GateWayCommonOidTmp = new oidLists();
                    for (int i = 0; i < GateWayCommonTmp.SidLists.objects.Count; i++)
                    {
                        if (GateWayCommonTmp.SidLists.objects[i].sid.Length == 28)
                        {
                            string sOidTmp = GateWayCommonTmp.SidLists.objects[i].sid.Substring(0, 16);

                            // A prefix already collected is skipped, so each oid is processed
                            // once.
                            if (GateWayCommonOidTmp.objects.ToList().Where(P => P.oid == sOidTmp).FirstOrDefault() == null)
                            {
                                oidObject tempObidObj = new oidObject();
                                tempObidObj.oid = sOidTmp;
                                GateWayCommonOidTmp.objects.Add(tempObidObj);
                            }
                        }
                    }
                    GateWayCommon.ImportOidListToChangeTimeStamp(GateWayCommonTmp, GateWayCommonOidTmp);
                }
                else
                {
                    GateWayCommon.ImportOidListToChangeTimeStamp(GateWayCommonTmp, GateWayCommonTmp.OidLists);
                }
                //场景时间戳修改
                foreach (GateWayCommon.sceneObj tmpScene in GateWayCommonTmp.SceneLists.objects)
                {
                    // Characters 6 to 13 of the scene's own sid are taken as its timestamp.
                    // Replace swaps every occurrence of that text in the sid, not only the one at
                    // position 6.
                    string sBeforeTimeStamp = tmpScene.sid.Substring(6, 8);

                    long iAfterTicks = CommonFunction.ConvertDateTimeLong();
                    string sAfterTimeStamp = "";
                    CommonFunction.ConvertIntToByteArray(iAfterTicks, ref sAfterTimeStamp);

                    tmpScene.sid = tmpScene.sid.Replace(sBeforeTimeStamp, sAfterTimeStamp);
                }
                //逻辑时间戳修改
                foreach (GateWayCommon.LogicObject tmpLogic in GateWayCommonTmp.LogicResponse.objects)
                {
                    // Logic sids get the same rewrite. Each scene and each logic reads the clock
                    // on its own instead of through the shared map used for oids.
                    string sBeforeTimeStamp = tmpLogic.sid.Substring(6, 8);

                    long iAfterTicks = CommonFunction.ConvertDateTimeLong();
                    string sAfterTimeStamp = "";
                    CommonFunction.ConvertIntToByteArray(iAfterTicks, ref sAfterTimeStamp);

                    tmpLogic.sid = tmpLogic.sid.Replace(sBeforeTimeStamp, sAfterTimeStamp);
                }
            }
        }

        /// <summary>
        /// For each oid in tmpOidLists, finds every sid that carries the same text at characters 6
        /// to 13. It searches the gateway's function list, scene functions, room bindings, and
        /// logic inputs and outputs, and replaces that text with a new timestamp. Matching compares
        /// only the timestamp, not the full oid, so sids of different oids that share a timestamp
        /// are rewritten together. Every sid in these lists must have at least 14 characters, or
        /// Substring throws.
        /// </summary>
        public static void ImportOidListToChangeTimeStamp(GateWayCommon GateWayCommonTmp, GateWayCommon.oidLists tmpOidLists)
        {
            // Maps each old timestamp to its new one, so oids sharing an old timestamp all get the
            // same new one. Example: two oids with equal characters 6 to 13 but different
            // categories both receive the timestamp created for the first of them.
            Dictionary<string, string> dicNewTimeStamps = new Dictionary<string, string>();
            for (int i = 0; i < tmpOidLists.objects.Count; i++)
            {
                string sThisOidTimeStamp = tmpOidLists.objects[i].oid.Substring(6, 8);
                // A new timestamp is built on every pass, but it is discarded when the old one is
                // already mapped.
                long lCurTicks = CommonFunction.ConvertDateTimeLong();
                string sNewTimeStamp = "";
                CommonFunction.ConvertIntToByteArray(lCurTicks, ref sNewTimeStamp);
                if (dicNewTimeStamps.ContainsKey(sThisOidTimeStamp)) sNewTimeStamp = dicNewTimeStamps[sThisOidTimeStamp];
                else dicNewTimeStamps[sThisOidTimeStamp] = sNewTimeStamp;
                //设备下功能时间戳修改
                List<GateWayCommon.sidObject> tmpSidThisListObject = GateWayCommonTmp.SidLists.objects.Where(P => P.sid.Substring(6, 8) == sThisOidTimeStamp).ToList();
                if (tmpSidThisListObject != null)
                {
                    foreach (GateWayCommon.sidObject tmpSid in tmpSidThisListObject)
                    {
                        // Replace changes every occurrence of the old timestamp in the sid. Only
                        // an oid of exactly 16 characters is rebuilt, keeping characters 0 to 5
                        // and 14 to 15 around the new timestamp.
                        tmpSid.sid = tmpSid.sid.Replace(sThisOidTimeStamp, sNewTimeStamp);
                        if (tmpSid.oid.Length == 16) tmpSid.oid = tmpSid.oid.Substring(0, 6) + sNewTimeStamp + tmpSid.oid.Substring(14, 2);
                    }
                }
                //场景时间戳修改
                List<GateWayCommon.SceneFuncObj> tmpScenesAllSidList = new List<GateWayCommon.SceneFuncObj>();
                // Matching scene function sids are first gathered across all scenes, then
                // rewritten in a second loop.
                foreach (GateWayCommon.sceneObj tmpScene in GateWayCommonTmp.SceneLists.objects)
                {
                    List<GateWayCommon.SceneFuncObj> tmpScenesOneSidList = tmpScene.functions.ToList().Where(P => P.sid.Substring(6, 8) == sThisOidTimeStamp).ToList();
                    if (tmpScenesOneSidList != null)
                    {
                        tmpScenesAllSidList.AddRange(tmpScenesOneSidList);
                    }
                }
                for (int j = 0; j < tmpScenesAllSidList.Count; j++)
                {
                    tmpScenesAllSidList[j].sid = tmpScenesAllSidList[j].sid.Replace(sThisOidTimeStamp, sNewTimeStamp);
                }
                //HomeBind时间戳修改
                List<GateWayCommon.SidS> tmpHomeBindAllSidList = new List<GateWayCommon.SidS>();
                // Room-binding function sids get the same test and rewrite, so they carry the same
                // new timestamp as the matching function sids.
                foreach (GateWayCommon.HomeBind tmpHomeBind in GateWayCommonTmp.myHomeBindList.objects)
                {
                    List<GateWayCommon.SidS> tmpHomeBindOneSidList = tmpHomeBind.functions.ToList().Where(P => P.sid.Substring(6, 8) == sThisOidTimeStamp).ToList();
                    if (tmpHomeBindOneSidList != null)
                    {
                        tmpHomeBindAllSidList.AddRange(tmpHomeBindOneSidList);
                    }
                }
                for (int j = 0; j < tmpHomeBindAllSidList.Count; j++)
                {
                    tmpHomeBindAllSidList[j].sid = tmpHomeBindAllSidList[j].sid.Replace(sThisOidTimeStamp, sNewTimeStamp);
                }
                //Logic时间戳修改
                List<GateWayCommon.LogicInput> tmpLogicAllInputList = new List<GateWayCommon.LogicInput>();
                // Logic inputs and logic outputs are handled in two separate passes with the same
                // timestamp test.
                foreach (GateWayCommon.LogicObject tmpLogic in GateWayCommonTmp.LogicResponse.objects)
                {
                    List<GateWayCommon.LogicInput> tmpLogicOneSidList = tmpLogic.input.ToList().Where(P => P.sid.Substring(6, 8) == sThisOidTimeStamp).ToList();
                    if (tmpLogicOneSidList != null)
                    {
                        tmpLogicAllInputList.AddRange(tmpLogicOneSidList);
                    }
                }
                for (int j = 0; j < tmpLogicAllInputList.Count; j++)
                {
                    tmpLogicAllInputList[j].sid = tmpLogicAllInputList[j].sid.Replace(sThisOidTimeStamp, sNewTimeStamp);
                }
                List<GateWayCommon.LogicOutput> tmpLogicAllOutList = new List<GateWayCommon.LogicOutput>();
                foreach (GateWayCommon.LogicObject tmpLogic in GateWayCommonTmp.LogicResponse.objects)
                {
                    List<GateWayCommon.LogicOutput> tmpLogicOneSidList = tmpLogic.output.ToList().Where(P => P.sid.Substring(6, 8) == sThisOidTimeStamp).ToList();
                    if (tmpLogicOneSidList != null)
                    {
                        tmpLogicAllOutList.AddRange(tmpLogicOneSidList);
                    }
                }
                // Once the related sids are rewritten, the oid itself is rebuilt if it has 16
                // characters. TimeBetwnNext is then called with a random value from 1 to
                // BackupMaxSendByteOnce - 1 before the next oid.
                for (int j = 0; j < tmpLogicAllOutList.Count; j++)
                {
                    tmpLogicAllOutList[j].sid = tmpLogicAllOutList[j].sid.Replace(sThisOidTimeStamp, sNewTimeStamp);
                }
                //oid时间戳修改
                if (tmpOidLists.objects[i].oid.Length == 16) tmpOidLists.objects[i].oid = tmpOidLists.objects[i].oid.Substring(0, 6) + sNewTimeStamp + tmpOidLists.objects[i].oid.Substring(14, 2);
                //假设每分钟最大CAN发送1000帧,随机等待n毫秒,假设最大10帧1个Oid,
                CommonFunction.TimeBetwnNext(new Random().Next(1, BackupMaxSendByteOnce), GateWayCommonTmp);
            }
        }
        /// <summary>
        /// Sends one gateway search request over UDP and returns without waiting for replies. The
        /// payload is a TopicObj with id "0" and a time_stamp from ConvertDateTimeLong13. The same
        /// buffer goes to the multicast group and to the limited broadcast address on the same
        /// port.
        /// </summary>
        public static void SearchAGateWay()
        {
            UploadProjectInfoToClound.TopicObj GatewayObj = new UploadProjectInfoToClound.TopicObj();
            GatewayObj.id = "0";
            GatewayObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            JsonSerializerSettings jsetting = new JsonSerializerSettings();
            // Members left null in the TopicObj are omitted from the JSON instead of being written
            // as null.
            jsetting.NullValueHandling = NullValueHandling.Ignore;
            string sUDPSendContent = JsonConvert.SerializeObject(GatewayObj, Newtonsoft.Json.Formatting.None, jsetting);
            string topictmp = searchGatewayTopic;

            // The search topic has no gw_id placeholder and is sent unchanged.
            byte[] strSendBuf = HDLUDP.CreatFinalSendContent(topictmp, sUDPSendContent, false, "");
            HDLUDP.SendBufToRemote(strSendBuf, "239.0.168.188", CommonHelper.GateWayGroupBroadcastPort, false, topictmp);
            HDLUDP.SendBufToRemote(strSendBuf, "255.255.255.255", CommonHelper.GateWayGroupBroadcastPort, false, topictmp);//紧急广播
        }
        //修改网关信息通知组内广播
        public static bool EditGateWayInfoGroupBroadCast(GateWayCommon.GatewayForUpload tmp)
        {
            // Sends the edit request to the multicast group and polls
            // isModifyGatewayIPInfoSucceed, resending after each wait longer than 200 as measured
            // by CommonFunction.Compare. The flag is cleared first so a success left from an
            // earlier call cannot end this one at once. The wait is a busy loop, so the calling
            // thread stays blocked until true or false is returned.
            isModifyGatewayIPInfoSucceed = false;
            JsonSerializerSettings jsetting = new JsonSerializerSettings();
            jsetting.NullValueHandling = NullValueHandling.Ignore;
            string sUDPSendContent = JsonConvert.SerializeObject(tmp, Newtonsoft.Json.Formatting.None, jsetting);
            // The gw_id placeholder is replaced by the target's MAC, so tmp.objects must be set.
            string topictmp = editGatewayTopic.Replace("gw_id", tmp.objects.device_mac);
            byte[] strSendBuf = HDLUDP.CreatFinalSendContent(topictmp, sUDPSendContent, false, "");
            // Counts finished waits. Trace: five sends each time out and raise the count to 5. The
            // outer loop then sends a sixth time, and on the first inner pass the count check
            // returns false unless the flag is already set, so the gateway can receive up to six
            // copies.
            int iReTimeHandSendWhole = 0;
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            while (true)
            {
                StartTime = DateTime.Now;
                // Unlike the search, the edit goes only to the multicast group, with an empty
                // topic passed to SendBufToRemote.
                HDLUDP.SendBufToRemote(strSendBuf, "239.0.168.188", CommonHelper.GateWayGroupBroadcastPort, false, "");
                while (true)
                {
                    // Checked before the timeout, so a success seen at any point within a wait
                    // window wins over a resend.
                    if (isModifyGatewayIPInfoSucceed)
                    {
                        return true;
                    }
                    EndTime = DateTime.Now;
                    // Measured from the latest send, because StartTime is reset before each send.
                    if (CommonFunction.Compare(EndTime, StartTime) > 200)
                    {
                        EndTime = DateTime.Now;
                        iReTimeHandSendWhole = iReTimeHandSendWhole + 1;
                        break;
                    }
                    if (iReTimeHandSendWhole >= 5)
                    {
                        return false;
                    }
                }

            }
        }
    }

}

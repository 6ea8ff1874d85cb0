/*
 * Configures a voice control panel by exchanging JSON topic messages with its embedded gateway
 * object, myGateway, over that gateway's TCP client. Every request goes through
 * KNXUDP.FinalTcpSendArray with a fresh message id and timestamp. Reads parse the reply text into
 * panel settings, and saves build a request from those settings. ReadDeviceConfig and
 * SaveDeviceConfig both first copy the panel's IP into the gateway and call
 * SearchGatewayAfterChangeIP. They then run fixed sequences of gateway reads or writes, report
 * progress through OnProcess, and stop at the first step that returns false. The isSave flags
 * decide whether the basic settings are sent on a partial save, and they are cleared once the
 * settings are sent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

using static DeviceCommon.GateWayCommon;

namespace DeviceCommon
{
    [Serializable]
    public class SpeechControlPanel : PanelBasic
    {
        /// <summary>
        /// JsonProperty makes Json.NET serialize this private marker together with the panel.
        /// </summary>
        [JsonProperty]
        //智能家居语音控制面板网关 JSON标记
        string _SpeechControlPanelJsonMark = "SpeechControlPanel";

        //所属的网关
        public GateWayCommon myGateway = new GateWayCommon();

        // 添加功能属性
        public static readonly string getGatewayBasicTopic = "/user/gw_id/custom/gateway/basic/get";
        /// <summary>
        /// These topic strings are passed to KNXUDP.FinalTcpSendArray. The get-basic topic is used
        /// for reading and the edit-basic topic for saving. The two ayn topics are sent after the
        /// OID/SID and scene saves, and the wifi topic is used by SetSpeakerWifi.
        /// </summary>
        public static readonly string getGatewayBasicResponseTopic = "/user/gw_id/custom/gateway/basic/get_reply";
        public static readonly string editGatewayBasicTopic = "/user/gw_id/custom/gateway/basic/edit";
        public static readonly string editGatewayBasicResponseTopic = "/user/gw_id/custom/gateway/basic/edit_reply";
        public static readonly string aynFunctionAttributeTopic = "/user/gw_id/custom/function/attribute/ayn";
        public static readonly string aynFunctionAttributeResponseTopic = "/user/gw_id/custom/function/attribute/ayn_reply";
        public static readonly string aynSceneTopic = "/user/gw_id/custom/scene/ayn";
        public static readonly string aynSceneResponseTopic = "/user/gw_id/custom/scene/ayn_reply";
        public static readonly string setSpeakerWifiTopic = "/user/gw_id/custom/wifi/set";

        //添加基础配置
        [Serializable]
        public class SpeechControlPanelBasicInfo : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            /// objects starts as an empty instance, so the save path can set its fields directly. A
            /// reply with no objects key keeps this instance, while an explicit null replaces it,
            /// which is why the read path checks for null.
            /// </summary>
            public speechControlPanelBasicObj objects = new speechControlPanelBasicObj();
        };

        [Serializable]
        public class speechControlPanelBasicObj
        {
            /// <summary>
            /// 日期格式yyyy/mm/dd||dd/mm/yyyy||mm/dd/yyyy
            /// </summary>
            public string date_format { get; set; }
            /// <summary>
            /// 时间格式 (12H/24H)
            /// </summary>
            public string time_format { get; set; }
            /// <summary>
            /// 锁屏密码6位数字
            /// </summary>
            public string lock_password { get; set; }
            /// <summary>
            /// 屏幕亮度0 ～99
            /// </summary>
            public int back_light { get; set; }
            /// <summary>
            /// 语言 tw:繁体中文|| cn:简体中文
            /// </summary>
            public string language { get; set; }
            /// <summary>
            /// CO2 的值
            /// </summary>
            public string co2 { get; set; }
            /// <summary>
            /// PM25 空气质量
            /// </summary>
            public string pm25 { get; set; }
            /// <summary>
            /// tvoc值
            /// </summary>
            public string tvoc { get; set; }
            /// <summary>
            /// 室内温度
            /// </summary>
            public string temp_indoor { get; set; }
            /// <summary>
            /// 室外温度
            /// </summary>
            public string temp_outdoor { get; set; }
            /// <summary>
            /// 室外湿度值
            /// </summary>
            public string humidity { get; set; }
            /// <summary>
            ///屏保密码开启 binary
            /// </summary>
            public bool password_enable { get; set; }
            /// <summary>
            ///万能密码 binary
            /// </summary>
            public bool universal_password { get; set; }

            /// <summary>
            /// Because this is a public field, Json.NET writes the flag into the objects payload
            /// along with the settings.
            /// </summary>
            public bool isNeedSaveBasicObj = false;
        }

        //设置 wifi 请求
        [Serializable]
        public class SetSpeakerWifiInfo : UploadProjectInfoToClound.TopicObj
        {
            /// <summary>
            ///账户
            /// </summary>
            public string ssid { get; set; }
            /// <summary>
            ///密码
            /// </summary>
            public string password { get; set; }

            /// <summary>
            /// Json.NET includes public fields, so this flag is serialized with ssid and password.
            /// SetSpeakerWifi never sets it, so it always goes out as false from there.
            /// </summary>
            public bool isNeedSaveWifiInfo = false;
        };

        //成员
        string _lock_password = "";      //锁屏密码6位数字
        /// <summary>
        /// These backing fields start as empty strings or false. A panel that has not been read
        /// therefore sends an empty lock password and both password flags off on save.
        /// </summary>
        bool _password_enable = false;   //屏保密码开启 binary
        bool _universal_password = false;  //万能密码 binary
        string _co2 = "";         //CO2 的值
        string _pm25 = "";        //PM25 空气质量
        string _tvoc = "";        //tvoc值
        string _temp_indoor = "";  //室内温度
        string _temp_outdoor = ""; //室外温度
        string _humidity = "";     //室外湿度值

        public SpeechControlPanel()
        {
        }
        /// <summary>
        /// Detaching before attaching keeps exactly one subscription no matter how often this is
        /// called. The handler passes every gateway change through this panel's
        /// NotifyPropertyChanged with all four arguments unchanged. Because myGateway is a public
        /// field, this must be called again after a new gateway is assigned.
        /// </summary>
        public void SetGatewayPropertyChangedEvent()
        {
            myGateway.PropertyChanged -= MyGateway_PropertyChanged;
            myGateway.PropertyChanged += MyGateway_PropertyChanged;
        }

        private void MyGateway_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            NotifyPropertyChanged(objDev, objFunction, objProperty, propertyname);
        }

        /// <summary>
        /// 网关 JSON标记
        /// </summary>
        public string SpeechControlPanelJsonMark
        {
            get { return _SpeechControlPanelJsonMark; }
        }

        //语音面板属性
        /// <summary>
        ///锁屏密码6位数字
        /// </summary>
        public string lock_password
        {
            get { return _lock_password; }
            set
            {
                _lock_password = value;
                // Every setter in this group stores the value and raises NotifyPropertyChanged
                // under the same name, PanelBrightness, even when the value is unchanged.
                // Listeners therefore receive changes to all nine properties under that one name.
                NotifyPropertyChanged(_lock_password, "PanelBrightness");
            }
        }

        /// <summary>
        ///屏保密码开启 binary
        /// </summary>
        public bool password_enable
        {
            get { return _password_enable; }
            set
            {
                _password_enable = value;
                NotifyPropertyChanged(_password_enable, "PanelBrightness");
            }
        }
        /// <summary>
        ///万能密码 binary
        /// </summary>
        public bool universal_password
        {
            get { return _universal_password; }
            set
            {
                _universal_password = value;
                NotifyPropertyChanged(_universal_password, "PanelBrightness");
            }
        }
        /// <summary>
        ///CO2 的值
        /// </summary>
        public string co2
        {
            get { return _co2; }
            set
            {
                _co2 = value;
                NotifyPropertyChanged(_co2, "PanelBrightness");
            }
        }
        /// <summary>
        ///PM25 空气质量
        /// </summary>
        public string pm25
        {
            get { return _pm25; }
            set
            {
                _pm25 = value;
                NotifyPropertyChanged(_pm25, "PanelBrightness");
            }
        }
        /// <summary>
        ///tvoc值
        /// </summary>
        public string tvoc
        {
            get { return _tvoc; }
            set
            {
                _tvoc = value;
                NotifyPropertyChanged(_tvoc, "PanelBrightness");
            }
        }
        /// <summary>
        ///室内温度
        /// </summary>
        public string temp_indoor
        {
            get { return _temp_indoor; }
            set
            {
                _temp_indoor = value;
                NotifyPropertyChanged(_temp_indoor, "PanelBrightness");
            }
        }
        /// <summary>
        ///室外温度
        /// </summary>
        public string temp_outdoor
        {
            get { return _temp_outdoor; }
            set
            {
                _temp_outdoor = value;
                NotifyPropertyChanged(_temp_outdoor, "PanelBrightness");
            }
        }
        /// <summary>
        ///室外湿度值
        /// </summary>
        public string humidity
        {
            get { return _humidity; }
            set
            {
                _humidity = value;
                NotifyPropertyChanged(_humidity, "PanelBrightness");
            }
        }

        #region 发送topic功能函数
        // 请求ayn功能属性
        /// <summary>
        /// 添加功能属性
        /// </summary>
        /// <returns></returns>
        public bool AynFunctionAttributeToSpeechControlPanel()
        {
            // The request carries only an id and a time_stamp. Success means only that
            // FinalTcpSendArray returned true; the reply text left in ReplayTopic is not examined.
            UploadProjectInfoToClound.TopicObj aynFunctionAttributeObj = new UploadProjectInfoToClound.TopicObj();
            aynFunctionAttributeObj.id = getMessageID();
            aynFunctionAttributeObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string ReplayTopic = null;
            if (KNXUDP.FinalTcpSendArray(ref ReplayTopic, myGateway.tcpClient, aynFunctionAttributeObj,
                        aynFunctionAttributeObj.id, aynFunctionAttributeTopic, myGateway, true))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 添加场景或下发改名场景
        /// </summary>
        /// <returns></returns>
        public bool AynSceneToSpeechControlPanel()
        {
            // This is the same exchange as the function attribute request, but on the scene topic.
            // SaveDeviceConfig sends it after the gateway's scene info has been saved.
            UploadProjectInfoToClound.TopicObj aynSceneObj = new UploadProjectInfoToClound.TopicObj();
            aynSceneObj.id = getMessageID();
            aynSceneObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string ReplayTopic = null;
            if (KNXUDP.FinalTcpSendArray(ref ReplayTopic, myGateway.tcpClient, aynSceneObj,
                        aynSceneObj.id, aynSceneTopic, myGateway, true))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }

            return true;
        }

        // 设置语音面板wifi
        /// <summary>
        /// 设置语音面板wifi
        /// </summary>
        /// <returns></returns>
        public bool SetSpeakerWifi(string ssid, string strpassword)
        {
            // ssid and password are copied as given, with no check for null or empty values, and
            // are sent as JSON properties of the topic object.
            SetSpeakerWifiInfo setSpeakerWifiObj = new SetSpeakerWifiInfo();
            setSpeakerWifiObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            setSpeakerWifiObj.id = getMessageID();

            setSpeakerWifiObj.ssid = ssid;
            setSpeakerWifiObj.password = strpassword;

            string ReplayTopic = null;
            if (KNXUDP.FinalTcpSendArray(ref ReplayTopic, myGateway.tcpClient, setSpeakerWifiObj,
                        setSpeakerWifiObj.id, setSpeakerWifiTopic, myGateway, true))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion

        #region 基础信息

        /// <summary>
        /// 读取语音控制面板基本配置
        /// </summary>
        /// <returns></returns>
        public bool ReadSpeechControlPanelBasicInfo()
        {
            // Returns false only when the send fails. If the reply deserializes to null or has a
            // null objects, every setting is left untouched and the method still returns true.
            UploadProjectInfoToClound.TopicObj getGatewayBasicObj = new UploadProjectInfoToClound.TopicObj();
            getGatewayBasicObj.id = getMessageID();
            getGatewayBasicObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string ReplayTopic = null;
            if (KNXUDP.FinalTcpSendArray(ref ReplayTopic, myGateway.tcpClient, getGatewayBasicObj,
                        getGatewayBasicObj.id, getGatewayBasicTopic, myGateway, true))
            {
                // When the send succeeds, ReplayTopic has been filled with the reply text through
                // the ref argument.
                SpeechControlPanelBasicInfo gatewayBasicInfo = JsonConvert.DeserializeObject<SpeechControlPanelBasicInfo>(ReplayTopic);
                if (gatewayBasicInfo != null)
                {
                    if (gatewayBasicInfo.objects != null)
                    {
                        // cn gives index 0 and tw gives index 1; any other string keeps the
                        // previous FZLanguageChoose.
                        if(gatewayBasicInfo.objects.language == "cn")
                        {
                            FZLanguageChoose = 0;
                        }
                        else if(gatewayBasicInfo.objects.language == "tw")
                        {
                            FZLanguageChoose = 1;
                        }

                        this.lock_password = gatewayBasicInfo.objects.lock_password;
                        this.password_enable = gatewayBasicInfo.objects.password_enable;
                        this.universal_password = gatewayBasicInfo.objects.universal_password;
                        // 24H maps to 0 and 12H to 1. Unknown strings keep the current TimeFormat,
                        // and the save path writes 12H only for 1, so every other index goes back
                        // out as 24H.
                        if(gatewayBasicInfo.objects.time_format == "24H")
                        {
                            TimeFormat = 0;
                        }
                        else if(gatewayBasicInfo.objects.time_format == "12H")
                        {
                            TimeFormat = 1;
                        }
                        // The three date formats map to indexes 0, 1 and 2, in the same order the
                        // save path uses to turn them back into strings.
                        if(gatewayBasicInfo.objects.date_format == "yyyy/mm/dd")
                        {
                            DateFormat = 0;
                        }
                        else if(gatewayBasicInfo.objects.date_format == "dd/mm/yyyy")
                        {
                            DateFormat = 1;
                        }
                        else if (gatewayBasicInfo.objects.date_format == "mm/dd/yyyy")
                        {
                            DateFormat = 2;
                        }
                        // back_light is an int, and Convert.ToByte throws OverflowException for a
                        // value below 0 or above 255. Such a value ends this method with an
                        // exception instead of a false return.
                        BackBrightness = Convert.ToByte(gatewayBasicInfo.objects.back_light);

                        // Clearing this flag means that, on a later partial save, the freshly read
                        // brightness does not by itself trigger an edit request.
                        isSavePanelBrightness = false;
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 编辑语音控制面板基本配置
        /// </summary>
        /// <returns></returns>
        public bool SaveSpeechControlPanelBasicInfo(DeviceReadPageDefine PageIndex)
        {
            // Sends only when the page is AllInfo or one of the three isSave flags is set. For
            // example, PageIndex PanelBasic with all flags false skips the request and returns
            // true, while AllInfo always sends.
            if (!(PageIndex != DeviceReadPageDefine.AllInfo && !isSavePanelBrightness && !isSaveTimeAndDate) || isSaveFZLanguageChoose)
            {
                SpeechControlPanelBasicInfo SpeechControlPaneObj = new SpeechControlPanelBasicInfo();
                // Any index other than 1, including out-of-range ones, is sent as cn.
                if (FZLanguageChoose == 1)
                {
                    SpeechControlPaneObj.objects.language = "tw";
                }
                else
                {
                    SpeechControlPaneObj.objects.language = "cn";
                }
                SpeechControlPaneObj.objects.lock_password = this.lock_password;
                SpeechControlPaneObj.objects.password_enable = this.password_enable;
                SpeechControlPaneObj.objects.universal_password = this.universal_password;
                if(TimeFormat == 1)
                {
                    SpeechControlPaneObj.objects.time_format = "12H";
                }
                else
                {
                    SpeechControlPaneObj.objects.time_format = "24H";
                }
                // An index outside 0 to 2 leaves date_format null.
                if(DateFormat == 0)
                {
                    SpeechControlPaneObj.objects.date_format = "yyyy/mm/dd";
                }
                else if(DateFormat == 1)
                {
                    SpeechControlPaneObj.objects.date_format = "dd/mm/yyyy";
                }
                else if (DateFormat == 2)
                {
                    SpeechControlPaneObj.objects.date_format = "mm/dd/yyyy";
                }
                SpeechControlPaneObj.objects.back_light = BackBrightness;
                SpeechControlPaneObj.id = getMessageID();
                SpeechControlPaneObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

                string ReplayTopic = null;
                if (KNXUDP.FinalTcpSendArray(ref ReplayTopic, myGateway.tcpClient, SpeechControlPaneObj,
                            SpeechControlPaneObj.id, editGatewayBasicTopic, myGateway, true))
                {
                    // The flags are cleared only after a successful send, so a failed save keeps
                    // them set and the next call tries again.
                    isSavePanelBrightness = false;
                    isSaveTimeAndDate = false;
                    isSaveFZLanguageChoose = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion'

        #region 默认配置

        /// <summary>
        /// 读取语音面板默认配置
        /// </summary>
        public void ReadSpeechControlPanelDefaulConfig()
        {
            //Samrt Home Speaker
            //默认IP固定位250
            myGateway.objects.ip_address = "192.168.10.250";
            // Sets defaults in memory only; nothing is sent to the device. myGateway.objects gets
            // a fixed IP, gateway, MAC, netmask and two identical DNS entries, and remote, master
            // and isLocalEncrypt are stored as the text false. The panel gets brightness 100,
            // language index 0 and date format index 1, which is dd/mm/yyyy on save.
            myGateway.objects.ip_gateway = "192.168.10.1";
            myGateway.objects.ip_mac = "48.44.4C.55.55.55";
            myGateway.objects.netmask = "255.255.255.0";
            myGateway.objects.dns1 = "114.114.114.114";
            myGateway.objects.dns2 = "114.114.114.114";
            myGateway.objects.remote = "false";
            myGateway.objects.master = "false";
            myGateway.objects.isLocalEncrypt = "false";
            myGateway.objects.spkType = "new";
            BackBrightness = 100;
            FZLanguageChoose = 0;
            DateFormat = 1;
        }

        #endregion'


        //设置网关IP
        private void SetGatewayIP()
        {
            // Copies DeviceIP into the gateway only while the gateway has no connect address yet.
            // For example, a set DeviceIP with an empty IPAddressForConnectTmp is copied, but once
            // that field holds a value, later DeviceIP changes are not copied here.
            if (DeviceIP != null && DeviceIP != "" && (myGateway.IPAddressForConnectTmp == null || myGateway.IPAddressForConnectTmp == ""))
            {
                myGateway.IPAddressForConnectTmp = DeviceIP;
                myGateway.objects.ip_address = DeviceIP;
            }
        }

        //设置网关mac
        public void SysGatewayMac()
        {
            if (MAC != null && MAC != "" && (myGateway.MAC == null || myGateway.MAC == ""))
            {
                // device_mac gets the MAC with commas and dots removed, so AA.BB.CC becomes
                // AABBCC, while myGateway.MAC keeps the original text. Both are written only if
                // the gateway MAC is still empty.
                myGateway.objects.device_mac = MAC.Replace(",", "").Replace(".", "");
                myGateway.MAC = MAC;
            }
        }

        #region 保存配置
        /// <summary>
        /// 保存设备配置
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            //检查设备IP是否更改
            SetGatewayIP();

            //存储设备信息到设备对象中
            SysDeviceAddress();
            // The IP/MAC sync and SearchGatewayAfterChangeIP run before any request, so every send
            // below uses the gateway connection as it stands after the sync.
            myGateway.SearchGatewayAfterChangeIP();

            //存储基本配置
            if (SaveSpeechControlPanelBasicInfo(PageIndex))
            {
                // The basic settings are saved first; if that fails, nothing from the lists,
                // scenes or network settings is sent.
                OnProcess(1);
            }
            else
            {
                return false;
            }

            //存储OID功能列表
            OnProcess(10);
            //清理待删除的对象
            for (int odsi = myGateway.OidLists.objects.Count - 1; odsi >= 0; odsi--)
            {
                // Looping from the end lets entries marked isDeletOidInfo be removed without
                // shifting the positions of entries not yet visited. The SID loop below uses the
                // same pattern.
                GateWayCommon.oidObject oidEntry = myGateway.OidLists.objects[odsi];
                if (oidEntry.isDeletOidInfo)
                {
                    myGateway.OidLists.objects.Remove(oidEntry);
                }
            }

            // ToList builds a new list of the remaining entries, so AddOidList receives a copy
            // rather than OidLists.objects itself.
            if (myGateway.AddOidList(myGateway.OidLists.objects.ToList()))
            {
                OnProcess(11);
            }
            else
            {
                return false;
            }

            //存储SID功能列表
            //清理待删除的对象
            for (int sidj = myGateway.SidLists.objects.Count - 1; sidj >= 0; sidj--)
            {
                GateWayCommon.sidObject sidEntry = myGateway.SidLists.objects[sidj];
                if (sidEntry.isDeleteSidInfo)
                {
                    myGateway.SidLists.objects.Remove(sidEntry);
                }
            }

            if (myGateway.AddSidFunctionList(myGateway.SidLists.objects.ToList()))
            {
                OnProcess(12);
            }
            else
            {
                return false;
            }

            //存属性配置
            if (AynFunctionAttributeToSpeechControlPanel())
            {
                // The function attribute request goes out only after both the OID and SID lists
                // have been saved.
                OnProcess(13);
            }
            else
            {
                return false;
            }

            //存储默认场景
            OnProcess(20);
            // Scene info is saved on the gateway first and the scene request is sent after it; a
            // failure in either step stops the save.
            if (myGateway.SaveGateWaySceneInfoForSpeechPanel())
            {
                OnProcess(21);
            }
            else
            {
                return false;
            }

            if (AynSceneToSpeechControlPanel())
            {
                OnProcess(31);
            }
            else
            {
                return false;
            }

            //存储网关网络配置
            OnProcess(35);
            // The network settings are saved last and receive PageIndex. Progress reaches 100
            // before isDeviceInfoChanged is cleared.
            if (myGateway.SaveGatewayNetWorkInfo(PageIndex))
            {
                OnProcess(100);
            }
            else
            {
                return false;
            }

            //清除设备修改标识
            isDeviceInfoChanged = false;
            // Every earlier step returns false on failure, so this flag is cleared only when the
            // whole sequence succeeds.
            return true;
        }

        #endregion

        #region 读取设备配置
        /// <summary>
        /// 读取设备配置
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            //检查设备IP是否更改
            SetGatewayIP();

            //存储设备信息到设备对象中
            SysDeviceAddress();
            myGateway.SearchGatewayAfterChangeIP();

            Downloading = true;
            //读取基本配置
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelBasic)
            {
                // PanelBasic and AllInfo first refresh the gateway info and then read the panel's
                // basic settings.
                if ((myGateway.GetGateWayInfoP2P() == false))
                {
                    return false;
                }
                OnProcess(1);

                if (ReadSpeechControlPanelBasicInfo() == false)
                {
                    return false;
                }
                OnProcess(2);
            }

            //读取OID功能列表
            OnProcess(10);
            // Which lists are read depends on the page. OID is read only for AllInfo and
            // LinkGatewayFunction, and SID is also read for PanelBasic. Attributes are also read
            // for LinkGatewaySecen, and scenes only for AllInfo and LinkGatewaySecen.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewayFunction)
            {
                if (myGateway.ReadOidDeviceList() == false)
                {
                    return false;
                }
            }

            //读取SID功能列表
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewayFunction ||
                PageIndex == DeviceReadPageDefine.PanelBasic)
            {
                OnProcess(11);
                if (myGateway.ReadSidDeviceList() == false)
                {
                    return false;
                }
                OnProcess(12);
            }


            //读取网关功能属性信息
            OnProcess(20);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewayFunction ||
                PageIndex == DeviceReadPageDefine.LinkGatewaySecen)
            {
                // For LinkGatewaySecen the SID list is not re-read, so attributes are fetched for
                // whatever SIDs myGateway.SidLists already holds. An empty list skips the loop.
                for (int sidi = 0; sidi < myGateway.SidLists.objects.Count; sidi++)
                {
                    if (myGateway.getFunctionAttributeWithSid(myGateway.SidLists.objects[sidi].sid) == false)
                    {
                        return false;
                    }
                    // Integer progress stays within 20 to 29: with 4 SIDs the steps are 20, 22, 25
                    // and 27. The body runs only when the count is at least one, so the division
                    // never sees zero.
                    OnProcess(20 + (sidi * 10) / myGateway.SidLists.objects.Count);
                }
            }

            //读取场景
            OnProcess(30);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewaySecen)
            {
                if (myGateway.ReadSceneListWithTopic() == false)
                {
                    return false;
                }
                OnProcess(31);
                for (int sceni = 0; sceni < myGateway.SceneLists.objects.Count; sceni++)
                {
                    if (myGateway.readOneSceneTargetWithSid(myGateway.SceneLists.objects[sceni].sid) == false)
                    {
                        return false;
                    }
                    // Scene progress maps into 31 to 39; for example, 3 scenes give 31, 34 and 37.
                    OnProcess(31 + (sceni * 9) / myGateway.SceneLists.objects.Count);
                }
            }
            OnProcess(40);
            OnProcess(100);
            //保存读取记录
            if (PageIndex != DeviceReadPageDefine.AllInfo && !ReadedPages.Contains((int)PageIndex)) ReadedPages.Add((int)PageIndex);
            return true;
        }

        #endregion

    }
}

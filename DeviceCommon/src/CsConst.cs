/*
 * Holds process-wide state as public static fields that any class can read and change. It covers
 * bus addressing and retry settings, the remote connection mode and gateway, device type lists,
 * the open company and house projects, lists loaded from the database, diagnosis and upgrade
 * lists, and a few flags. minAllWirelessDeviceType is built once, when CsConst is first
 * initialized, by merging four other lists with UnionOf. It is a copy of those lists at that
 * moment, so later changes to them do not show up in it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 全局变量：总线通讯参数、已打开的工程、数据库加载的列表以及运行标志
    /// </summary>
    public static class CsConst
    {
        public enum RemoteConnecType
        {
            Local,
            MQTT,
        }

        #region 总线通讯
        /// <summary>
        /// 目标IP和端口是设置项，默认指向本机；发送到别处需由用户设置。
        /// </summary>
        public static string myDestIP = "127.0.0.1";
        public static string DriverFileAesKey = "";//驱动文件解密密钥 (设置), 代码中没有给出
        public static int myDesPort = 6000;//HDLUDP绑定并监听6000端口
        public static byte mbytLocalSubNetID = 254;//上位机在总线上的源地址
        public static byte mbytLocalDeviceID = 254;
        public static int mintLocalDeviceType = 0xFFFE;
        /// <summary>
        /// 有线设备的重发次数和每次等待回复的毫秒数；无线设备和快速检测在HDLUDP中改为12次/5次，每次500ms
        /// </summary>
        public static int replytimes = 3;
        /// <summary>
        /// With the defaults, a wired request gets 3 tries of 500 ms each, about 1.5 s of waiting
        /// in total.
        /// </summary>
        public static int replySpanTimes = 500;
        public static bool isCheckCRCWhenReceive = false;
        public static bool MyBlnCapture = false;
        public static bool isModifyDeviceAddressByPressButton = false;
        public static bool isEndReceiveAudioFileCMD = false;
        public static RemoteConnecType myRemoteConnecType = RemoteConnecType.Local;
        /// <summary>
        /// 当前远程网关，GetMQTTConnectInfo填写连接信息，HDLUDP.SignMqttServer读取
        /// </summary>
        public static UploadProjectInfoToClound.GetGatewayListRespone CurrentRemoteGateway = new UploadProjectInfoToClound.GetGatewayListRespone();
        #endregion

        #region 设备类型
        /// <summary>
        /// 所有无线设备类型：代码中名称带Wireless的设备类型列表之并集（它们都走无线重发参数）
        /// </summary>
        public static List<int> minAllWirelessDeviceType = UnionOf(
            DryContactDeviceType.MS04WirelessSmallDevicesDeviceTypeList,
            NormalPanelDeviceTypeList.minWirelessOLEDDeviceType,
            NormalPanelDeviceTypeList.WirelessSimpleFloorHeatingDeviceTypeList,
            Sensor_MSPUBRFDeviceTypeList.RENVETONormalWirelessSensorDeviceTypeList);
        /// <summary>
        /// 带模拟量功能的面板类型：代码中没有给出任何值，保持为空
        /// </summary>
        public static List<int> AddAnalogValueFunctionDeviceType = new List<int>();
        /// <summary>
        /// 空调面板目标类型，按CommonEnum.InvalidFunctionAndTargetAddDefine中AC_*的顺序（数组下标即TargetChooseBitEnable的位）
        /// </summary>
        public static byte[] ArayACPanelControlTargetType = new byte[] { 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x13 };
        /// <summary>
        /// 地热面板目标类型，按CommonEnum.InvalidFunctionAndTargetAddDefine中FH_*的顺序
        /// </summary>
        public static byte[] ArayFHPanelControlTargetType = new byte[] { 0x14, 0x15, 0x16, 0x17, 0x19, 0x1A, 0x1B, 0x1C };
        #endregion

        #region 工程
        /// <summary>
        /// ControlTargets searches this list by project Guid, so a project not added here cannot
        /// resolve its device links.
        /// </summary>
        public static List<ProjectStruct> myProjectList = new List<ProjectStruct>();
        public static ObservableCollection<CompanyProject> myCompanyProject = new ObservableCollection<CompanyProject>();
        #endregion

        #region 数据库加载的列表
        public static List<TargetControlType> TargetControlTypeList = new List<TargetControlType>();
        public static List<PanelControlType> PanelControlTypeList = new List<PanelControlType>();
        public static List<OffLineDeviceType> myOffLineDeviceList = new List<OffLineDeviceType>();
        public static List<MusicModule.KNXInfo> myMusicKNXInfo = new List<MusicModule.KNXInfo>();
        public static List<DryContactMode> myDryContactMode = new List<DryContactMode>();
        public static List<IRDeviceLibraryTable> myIRDeviceLibraryTable = new List<IRDeviceLibraryTable>();
        public static List<IRDeviceLibraryCodeTable> myIRDeviceLibraryCodeTable = new List<IRDeviceLibraryCodeTable>();
        public static List<IRDeviceLirbraryKeyDefine> myIRDeviceLirbraryKeyDefine = new List<IRDeviceLirbraryKeyDefine>();
        public static List<RegionXMLReader.CountryRegionInfo> myCountryRegionInfo = new List<RegionXMLReader.CountryRegionInfo>();
        public static List<UploadProjectInfoToClound.GetFirmwareVersionListItem> FirmwareVersionList = new List<UploadProjectInfoToClound.GetFirmwareVersionListItem>();
        #endregion

        #region 诊断与升级
        public static List<DeviceBasic> DiagnosisDeviceBasicList = new List<DeviceBasic>();
        public static List<DeviceBasic> UpgradingDeviceList = new List<DeviceBasic>();
        /// <summary>
        /// 升级回复（5630）记录的"子网-设备-..."字符串
        /// </summary>
        public static List<string> arayUpgrade = new List<string>();
        #endregion

        #region 标志
        public static bool isHoneyWell = false;
        public static bool isTalnoNor = false;
        public static bool isTestServerMode = false;
        public static string TemperatureUnitC = "°C";
        public static string TemperatureUnitF = "°F";
        #endregion

        /// <summary>
        /// First-seen order is kept, null lists are skipped, and a value already collected is not
        /// added again. Example: {1,2} and {2,3} give {1,2,3}.
        /// </summary>
        private static List<int> UnionOf(params IEnumerable<int>[] lists)
        {
            List<int> result = new List<int>();
            foreach (IEnumerable<int> list in lists)
                if (list != null) result.AddRange(list.Where(p => !result.Contains(p)));
            return result;
        }
    }
}

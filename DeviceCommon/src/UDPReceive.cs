using System.Collections.Generic;

namespace DeviceCommon
{
    /// <summary>
    /// HDLUDP按操作码把收到的数据分发到这些队列，由等待对应回复的读写代码取走
    /// </summary>
    public class UDPReceive
    {
        public UDPReceive() { }
        /// <summary>
        /// 搜索设备/网关的回复
        /// </summary>
        public static CustomList<AppSession> SearchQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> receiveQueueForAudio = new CustomList<AppSession>();
        /// <summary>
        /// 抓包（CsConst.MyBlnCapture）时收发的所有数据
        /// </summary>
        public static CustomQueue<AppSession> CaptureList = new CustomQueue<AppSession>();
        public static CustomQueue<AppSession> receiveQueueForDALI = new CustomQueue<AppSession>();
        public static CustomQueue<AppSession> receiveQueueForCurtain = new CustomQueue<AppSession>();
        /// <summary>
        /// 按键修改地址（E5F6）的回复
        /// </summary>
        public static CustomQueue<AppSession> CMD_E5F6Queue = new CustomQueue<AppSession>();
        /// <summary>
        /// 云端OTA升级进度（MQTT）
        /// </summary>
        public static CustomList<string> OTAProcess = new CustomList<string>();
        public static CustomList<AppSession> LoadStatusQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> InitializeList = new CustomList<AppSession>();
        public static CustomList<AppSession> IniIRKeyQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> GatewayActiveRemote = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_F006Queue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_E54DQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_E0DCQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_E0D6Queue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_DA3DQueue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_A003Queue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_1801Queue = new CustomList<AppSession>();
        public static CustomList<AppSession> CMD_1604Queue = new CustomList<AppSession>();
        /// <summary>
        /// 等待FE04/FE06/E5F8回复的设备，回复放入设备自己的队列
        /// </summary>
        public static List<DeviceBasic> CMD_FE04Device = new List<DeviceBasic>();
        public static List<DeviceBasic> CMD_FE06Device = new List<DeviceBasic>();
        public static List<DeviceBasic> CMD_E5F8Device = new List<DeviceBasic>();
    }
}

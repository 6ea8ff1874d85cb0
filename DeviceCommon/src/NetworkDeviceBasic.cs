/*
 * Holds a device's network, remote-server, MQTT and wireless settings as properties that report
 * each change. Only the basic network block goes over the bus. ReadNetworkInfo sends
 * CmdReadNetworkInfo and copies fixed reply offsets into IP, RouterIP, IPMac, Port, DMXChannel,
 * DMXPort and SubnetMaskIP. SaveNetworkInfo packs those same fields into a 23-byte payload and
 * sends it with CmdWriteNetworkInfo. The two methods share isSaveNetworkInfo: a read clears it,
 * and a partial-page save sends only while it is set. Every other read or save passes its own name
 * to UnknownCommand and returns that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace DeviceCommon
{
    //网络设备基类: IP/远程服务器/MQTT/无线 设置
    [Serializable]
    public class NetworkDeviceBasic : DeviceBasic
    {
        // 网络信息 0xF037 读 / 0xF039 写, layout as DMX.ReadDMXNetworkInfo/SaveDMXNetworkInfo.
        protected const int CmdReadNetworkInfo = 0xF037;
        /// <summary>
        /// SaveNetworkInfo sends this code with a 23-byte payload; payload byte i holds the field
        /// that the read reply carries at byte i + 25.
        /// </summary>
        protected const int CmdWriteNetworkInfo = 0xF039;

        public NetworkDeviceBasic()
        {
        }

        /// <summary>
        /// Neither replacing this list nor changing its items raises a property change, unlike the
        /// backing-field properties below.
        /// </summary>
        public List<byte> AnalogInfoBroadcastsetting { get; set; } = new List<byte>();
        /// <summary>
        /// Each setter below stores the value and then calls NotifyPropertyChanged with the new
        /// value and the property name. There is no equality check, so assigning the same value
        /// still notifies.
        /// </summary>
        private int _ConnWorkType;
        public int ConnWorkType { get { return _ConnWorkType; } set { _ConnWorkType = value; NotifyPropertyChanged(_ConnWorkType, nameof(ConnWorkType)); } }
        private byte _DMXChannel;
        public byte DMXChannel { get { return _DMXChannel; } set { _DMXChannel = value; NotifyPropertyChanged(_DMXChannel, nameof(DMXChannel)); } }
        private int _DMXPort;
        public int DMXPort { get { return _DMXPort; } set { _DMXPort = value; NotifyPropertyChanged(_DMXPort, nameof(DMXPort)); } }
        private long _gatewayIdTmp;
        public long gatewayIdTmp { get { return _gatewayIdTmp; } set { _gatewayIdTmp = value; NotifyPropertyChanged(_gatewayIdTmp, nameof(gatewayIdTmp)); } }
        private long _homeIdTmp;
        public long homeIdTmp { get { return _homeIdTmp; } set { _homeIdTmp = value; NotifyPropertyChanged(_homeIdTmp, nameof(homeIdTmp)); } }
        private string _GroupName = "";
        public string GroupName { get { return _GroupName; } set { _GroupName = value; NotifyPropertyChanged(_GroupName, nameof(GroupName)); } }
        private string _ProjectName = "";
        public string ProjectName { get { return _ProjectName; } set { _ProjectName = value; NotifyPropertyChanged(_ProjectName, nameof(ProjectName)); } }
        private string _UserName = "";
        public string UserName { get { return _UserName; } set { _UserName = value; NotifyPropertyChanged(_UserName, nameof(UserName)); } }
        private string _Password = "";
        public string Password { get { return _Password; } set { _Password = value; NotifyPropertyChanged(_Password, nameof(Password)); } }
        /// <summary>
        /// SaveNetworkInfo parses IP, RouterIP and SubnetMaskIP as four dot-separated decimal
        /// bytes. These defaults are therefore valid input for a save made before any read.
        /// </summary>
        private string _IP = "0.0.0.0";
        public string IP { get { return _IP; } set { _IP = value; NotifyPropertyChanged(_IP, nameof(IP)); } }
        /// <summary>
        /// Uses six dot-separated hex pairs. ReadNetworkInfo writes it with "X2" and
        /// SaveNetworkInfo parses each part in base 16, so both sides must keep this form.
        /// </summary>
        private string _IPMac = "00.00.00.00.00.00";
        public string IPMac { get { return _IPMac; } set { _IPMac = value; NotifyPropertyChanged(_IPMac, nameof(IPMac)); } }
        private string _RouterIP = "0.0.0.0";
        public string RouterIP { get { return _RouterIP; } set { _RouterIP = value; NotifyPropertyChanged(_RouterIP, nameof(RouterIP)); } }
        /// <summary>
        /// A read replaces this only when the reply is long enough. A shorter reply keeps the
        /// previous or default value, and a later save still sends it in payload bytes 19 to 22.
        /// </summary>
        private string _SubnetMaskIP = "255.255.255.0";
        public string SubnetMaskIP { get { return _SubnetMaskIP; } set { _SubnetMaskIP = value; NotifyPropertyChanged(_SubnetMaskIP, nameof(SubnetMaskIP)); } }
        /// <summary>
        /// Goes to the device as two bytes, high byte first, so only 0 to 65535 round-trips.
        /// </summary>
        private int _Port;
        public int Port { get { return _Port; } set { _Port = value; NotifyPropertyChanged(_Port, nameof(Port)); } }
        private string _ServerIP1 = "";
        public string ServerIP1 { get { return _ServerIP1; } set { _ServerIP1 = value; NotifyPropertyChanged(_ServerIP1, nameof(ServerIP1)); } }
        private string _ServerIP2 = "";
        public string ServerIP2 { get { return _ServerIP2; } set { _ServerIP2 = value; NotifyPropertyChanged(_ServerIP2, nameof(ServerIP2)); } }
        private int _ServerPort1;
        public int ServerPort1 { get { return _ServerPort1; } set { _ServerPort1 = value; NotifyPropertyChanged(_ServerPort1, nameof(ServerPort1)); } }
        private int _ServerPort2;
        public int ServerPort2 { get { return _ServerPort2; } set { _ServerPort2 = value; NotifyPropertyChanged(_ServerPort2, nameof(ServerPort2)); } }
        private byte _WirelessBand;
        public byte WirelessBand { get { return _WirelessBand; } set { _WirelessBand = value; NotifyPropertyChanged(_WirelessBand, nameof(WirelessBand)); } }
        private byte _WirelessFrequency;
        public byte WirelessFrequency { get { return _WirelessFrequency; } set { _WirelessFrequency = value; NotifyPropertyChanged(_WirelessFrequency, nameof(WirelessFrequency)); } }
        private byte _WirelessGateWayDeviceID;
        public byte WirelessGateWayDeviceID { get { return _WirelessGateWayDeviceID; } set { _WirelessGateWayDeviceID = value; NotifyPropertyChanged(_WirelessGateWayDeviceID, nameof(WirelessGateWayDeviceID)); } }
        private byte _WirelessGateWaySubnetID;
        public byte WirelessGateWaySubnetID { get { return _WirelessGateWaySubnetID; } set { _WirelessGateWaySubnetID = value; NotifyPropertyChanged(_WirelessGateWaySubnetID, nameof(WirelessGateWaySubnetID)); } }
        /// <summary>
        /// A plain list like AnalogInfoBroadcastsetting: changes to it raise no property change.
        /// </summary>
        public List<byte> WirelessPassword { get; set; } = new List<byte>();
        private int _WirelessSSID;
        public int WirelessSSID { get { return _WirelessSSID; } set { _WirelessSSID = value; NotifyPropertyChanged(_WirelessSSID, nameof(WirelessSSID)); } }
        private byte _WirelessStatus;
        public byte WirelessStatus { get { return _WirelessStatus; } set { _WirelessStatus = value; NotifyPropertyChanged(_WirelessStatus, nameof(WirelessStatus)); } }
        /// <summary>
        /// JsonIgnore keeps these runtime flags out of the JSON output. ReadNetworkInfo sets this
        /// one to true after every successful exchange.
        /// </summary>
        [JsonIgnore]
        public bool isReadNetworkInfo { get; set; }
        [JsonIgnore]
        public bool isRefresh { get; set; }
        /// <summary>
        /// Of these flags, the code shown reads and clears only isSaveNetworkInfo, in
        /// SaveNetworkInfo and ReadNetworkInfo.
        /// </summary>
        public bool isSaveAnalogInfoBroadcastsetting { get; set; }
        public bool isSaveMqttServerAdr { get; set; }
        public bool isSaveNetworkInfo { get; set; }
        public bool isSaveURLInfo { get; set; }
        public bool isSaveWirelessFrequencyConfig { get; set; }
        public bool isSaveWirelessStatus { get; set; }

        //读网络信息: IP, 网关, MAC, 端口, DMX 通道/端口, 子网掩码
        public bool ReadNetworkInfo()
        {
            // Starts as null and goes by ref. After a true return the code reads it as the reply,
            // so the send call must leave the reply in it.
            byte[] bufbyte = null;
            // On a false return no property or flag is touched, and the failure passes straight to
            // the caller.
            if (!HDLUDP.AddBufToSndList(ref bufbyte, CmdReadNetworkInfo, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                return false;
            // When isReadDefaultConfig is set, the reply is not parsed but the flags are still
            // updated and true is returned. Index 43 is read, so at least 44 bytes are needed; a
            // shorter reply leaves every field unchanged.
            if (!isReadDefaultConfig && bufbyte.Length > 43)
            {
                IP = bufbyte[25] + "." + bufbyte[26] + "." + bufbyte[27] + "." + bufbyte[28];
                RouterIP = bufbyte[29] + "." + bufbyte[30] + "." + bufbyte[31] + "." + bufbyte[32];
                // Bytes 0, 26, 43, 60, 77, 94 become "00.1A.2B.3C.4D.5E".
                IPMac = string.Join(".", new[] { bufbyte[33], bufbyte[34], bufbyte[35], bufbyte[36], bufbyte[37], bufbyte[38] }.Select(b => b.ToString("X2")));
                // High byte first: 23 and 112 give 23 * 256 + 112 = 6000.
                Port = bufbyte[39] * 256 + bufbyte[40];
                DMXChannel = bufbyte[41];
                DMXPort = bufbyte[42] * 256 + bufbyte[43];
                // The mask is optional and needs at least 48 bytes, because offset 47 is read.
                if (bufbyte.Length > 47)
                    SubnetMaskIP = bufbyte[44] + "." + bufbyte[45] + "." + bufbyte[46] + "." + bufbyte[47];
            }
            // The fields now match the device, so no save is pending. This also drops an unsaved
            // edit.
            isReadNetworkInfo = true;
            isSaveNetworkInfo = false;
            // Called with 10 and this device after each successful exchange here and in
            // SaveNetworkInfo. A false return skips it.
            CommonFunction.TimeBetwnNext(10, this);
            return true;
        }

        //写网络信息 (全部保存或已修改时)
        public bool SaveNetworkInfo(DeviceReadPageDefine PageIndex)
        {
            // A partial-page save with nothing flagged sends nothing and still returns true, so
            // the caller cannot tell a skip from a send.
            if (!IsAllPage(PageIndex) && !isSaveNetworkInfo) return true;
            // Payload layout: IP in bytes 0 to 3, router in 4 to 7, MAC in 8 to 13, port in 14 and
            // 15, DMX channel in 16, DMX port in 17 and 18, mask in 19 to 22.
            byte[] bufbyte = new byte[23];
            // A part that is not a number from 0 to 255, or fewer than four parts, makes
            // byte.Parse or the index throw before anything is sent.
            for (int i = 0; i < 4; i++) bufbyte[i] = byte.Parse(IP.Split('.')[i]);
            for (int i = 0; i < 4; i++) bufbyte[i + 4] = byte.Parse(RouterIP.Split('.')[i]);
            // Each part is read as hex, so "1A" becomes 26, matching the "X2" format the read
            // produces.
            for (int i = 0; i < 6; i++) bufbyte[i + 8] = Convert.ToByte(IPMac.Split('.')[i], 16);
            // Port 6000 gives 23 here and 112 in the next byte.
            bufbyte[14] = (byte)(Port / 256);
            bufbyte[15] = (byte)(Port % 256);
            bufbyte[16] = DMXChannel;
            bufbyte[17] = (byte)(DMXPort / 256);
            bufbyte[18] = (byte)(DMXPort % 256);
            for (int i = 0; i < 4; i++) bufbyte[i + 19] = byte.Parse(SubnetMaskIP.Split('.')[i]);
            // The packed payload goes by ref with the same address and flags the read uses.
            if (!HDLUDP.AddBufToSndList(ref bufbyte, CmdWriteNetworkInfo, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                return false;
            // Cleared only after a successful send. On false it stays set, so the next
            // partial-page save sends again.
            isSaveNetworkInfo = false;
            CommonFunction.TimeBetwnNext(10, this);
            return true;
        }

        /// <summary>
        /// Discards the result of UnknownCommand, unlike the bool methods that follow.
        /// </summary>
        public void ReadMQTTStatus()
        {
            UnknownCommand(nameof(ReadMQTTStatus));
        }

        // No line of the code shows the bus commands or payloads of the methods below (remote
        // project/server, MQTT, URL, gateway id, hotel remarks, room config, analog info): see UnknownCommand.
        public bool ReadCustomMQTTPublishInfo() { return UnknownCommand(nameof(ReadCustomMQTTPublishInfo)); }
        public bool ReadCustomMQTTSecretKey() { return UnknownCommand(nameof(ReadCustomMQTTSecretKey)); }
        public bool ReadCustomMqttServerAddress() { return UnknownCommand(nameof(ReadCustomMqttServerAddress)); }
        public bool ReadCustomMqttServerClientID() { return UnknownCommand(nameof(ReadCustomMqttServerClientID)); }
        public bool ReadCustomMQTTServerPassword() { return UnknownCommand(nameof(ReadCustomMQTTServerPassword)); }
        public bool ReadCustomMQTTServerUserName() { return UnknownCommand(nameof(ReadCustomMQTTServerUserName)); }
        public bool ReadCustomMQTTSubscribeInfo() { return UnknownCommand(nameof(ReadCustomMQTTSubscribeInfo)); }
        public bool ReadHotelHostACRemark() { return UnknownCommand(nameof(ReadHotelHostACRemark)); }
        public bool ReadHotelHostChannelRemark() { return UnknownCommand(nameof(ReadHotelHostChannelRemark)); }
        public bool ReadHotelHostCurtainRemark() { return UnknownCommand(nameof(ReadHotelHostCurtainRemark)); }
        public bool ReadHotelHostFanRemark() { return UnknownCommand(nameof(ReadHotelHostFanRemark)); }
        public bool ReadMqttServerAdr() { return UnknownCommand(nameof(ReadMqttServerAdr)); }
        public bool ReadRemoteProjectInfo() { return UnknownCommand(nameof(ReadRemoteProjectInfo)); }
        public bool ReadRemoteServerInfo() { return UnknownCommand(nameof(ReadRemoteServerInfo)); }
        public bool SaveAnalogBroadcastSetting() { return UnknownCommand(nameof(SaveAnalogBroadcastSetting)); }
        public bool SaveGateWayIdInfo() { return UnknownCommand(nameof(SaveGateWayIdInfo)); }
        public bool SaveMqttServerAdr() { return UnknownCommand(nameof(SaveMqttServerAdr)); }
        public bool SaveURLInfo() { return UnknownCommand(nameof(SaveURLInfo)); }
        /// <summary>
        /// The PageIndex argument of these save variants is not passed on. UnknownCommand gets only
        /// the method name, so the result does not depend on the page.
        /// </summary>
        public bool SaveCustomMQTTPublishInfo(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMQTTPublishInfo)); }
        public bool SaveCustomMQTTSecretKey(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMQTTSecretKey)); }
        public bool SaveCustomMqttServerAddress(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMqttServerAddress)); }
        public bool SaveCustomMqttServerClientID(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMqttServerClientID)); }
        public bool SaveCustomMQTTServerPassword(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMQTTServerPassword)); }
        public bool SaveCustomMQTTServerUserName(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMQTTServerUserName)); }
        public bool SaveCustomMQTTSubscribeInfo(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveCustomMQTTSubscribeInfo)); }
        public bool SavedHotelHostChannelRemark(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SavedHotelHostChannelRemark)); }
        public bool SaveHotelHostACRemark(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveHotelHostACRemark)); }
        public bool SaveHotelHostCurtainRemark(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveHotelHostCurtainRemark)); }
        public bool SaveHotelHostFanRemark(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveHotelHostFanRemark)); }
        public bool SaveRemoteProjectInfo(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveRemoteProjectInfo)); }
        public bool SaveRemoteServerInfo(DeviceReadPageDefine PageIndex) { return UnknownCommand(nameof(SaveRemoteServerInfo)); }
        /// <summary>
        /// The request array is likewise not used. The same holds for config in the two room-config
        /// methods below.
        /// </summary>
        public bool ReadAnalogBroadcastSetting(byte[] request) { return UnknownCommand(nameof(ReadAnalogBroadcastSetting)); }
        public bool ReadAnalogInfo(byte[] request) { return UnknownCommand(nameof(ReadAnalogInfo)); }
        public bool ReadRoomConfigInformation(RoomConfigEnum config) { return UnknownCommand(nameof(ReadRoomConfigInformation)); }
        public bool SaveRoomConfigInformation(RoomConfigEnum config) { return UnknownCommand(nameof(SaveRoomConfigInformation)); }
        /// <summary>房间配置信息的分块 (HotelHost 读写); the device values are not shown by the code.</summary>
        public enum RoomConfigEnum { AcAndCurtainAndDoorbell, FanList, StatesWithCardsScenes }
    }
}

/*
 * Builds Zigbee and gateway control messages, sends them over the gateway's TCP socket through
 * KNXUDP.FinalTcpSendArray, and where a reply is awaited, parses it back into the
 * ZigbeeDeviceBasic passed in. TcpConnect opens the socket that every send depends on. It then
 * calls Run, which starts an asynchronous receive loop: ReceiveMessage hands each read to
 * ReceiveMessageDel. That method routes raw frames beginning with "hex" to Gateway_receiveEvent,
 * and appends all other bytes to byteList for RunTcpReceiveDel to split into Topic/Length frames.
 * Binary backup, driver and restore packets are assembled here byte by byte. The file also fills a
 * missing sid source and fetches the gateway's local secret from the cloud account.
 */
using Shared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DeviceCommon;
using DeviceCommon.Zigbee;
using Newtonsoft.Json;
using CommonUserControl;
using static DeviceCommon.Zigbee.ZigbeeDeviceBasic;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ProgressBar;

namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        /// <summary>
        /// Acts only when a project GUID or a company is given, and only when src is null or empty,
        /// so an existing src is never overwritten. KNX, BUSPRO and ZIGBEE map to lowercase names.
        /// Any other protocol type, or no matching company, leaves src empty.
        /// </summary>
        public static void SetSidSrcWhenEmpty(Guid ProjectGuid, sidObject sidObjectTmp, CompanyProject company = null)
        { //网关&或者工程文件发送的UDP报文里没有SID，会导致心跳报文异常，所以json里面有几个没有SID的地方，这个函数用来加上
            if (ProjectGuid != Guid.Empty || company != null)
            {
                if (sidObjectTmp.src == null || sidObjectTmp.src == "")
                {
                    // Without a company argument, the first entry in CsConst.myCompanyProject
                    // whose ProjectStructList contains the GUID is used.
                    if (company == null)
                        company = CsConst.myCompanyProject.Where((p) => p.ProjectStructList.Select((t) => t.ProjectGuid).Contains(ProjectGuid)).FirstOrDefault();
                    if (company != null)
                    {
                        if (company.protocolType == "KNX")
                            sidObjectTmp.src = "knx";
                        else if (company.protocolType == "BUSPRO")
                            sidObjectTmp.src = "buspro";
                        else if (company.protocolType == "ZIGBEE")
                            sidObjectTmp.src = "zigbee";
                    }
                }
            }
        }
        /// <summary>
        /// Register who uses this gateway in the gateway-这个直接加入到UDP报文
        /// </summary>
        public int SlaveGatewayAceess(int intTime = 180)
        {
            // Builds a LINKDEVICE request that carries intTime as a string. The result of the send
            // is discarded, so intTime is returned whether or not the message went out.
            SlaveGatewayAcess tmp = new SlaveGatewayAcess();

            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.objects.spk = "LINKDEVICE";
            tmp.objects.time = intTime.ToString();

            string Topic = null;

            // Called with the boolean argument false, unlike the read methods below, and Topic is
            // not read afterwards.
            KNXUDP.FinalTcpSendArray(ref Topic, this.tcpClient, tmp, tmp.id, SlaveGatewayAceessTop, this, false, null);
            return intTime;
        }
        /// <summary>
        /// -----ACCESS Top description------
        /// * 把Zigbee锁定为网关可见（如果按键绑定的，则刷新门禁）.Point-to-point communication,Request all device on this line information[Interactive topics]
        /// ----------------------------------
        /// </summary>
        public int ZigbeeDeviceAccees(int intTime = 180)
        {
            // Follows the same pattern as SlaveGatewayAceess but as a Zigbee frame: cluster 0,
            // command 94, and the time as an int in Data.Time, sent on the SearchNewDevice topic.
            // intTime is returned regardless of the send result.
            ZigbeeDeviceAccess tmp = new ZigbeeDeviceAccess();

            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.Cluster_ID = 0;
            tmp.Command = 94;
            tmp.Data.Time = intTime;

            string Topic = null;

            KNXUDP.FinalTcpSendArray(ref Topic, this.tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.SearchNewDevice.ToString(), this, false, null);
            return intTime;
        }
        #region My Decleare
        /// <summary>
        /// 以网关为中心，获取网关下面所有的Zigbee子控.Point-to-point communication,Request all device on this line information[Interactive topics]
        /// </summary>
        public bool GateZigbeeDeviceUnderGateway() //用来获取网关下面的所有Zigbee设备
        {
            // Has no device address or endpoint, only cluster 0 and command 93, sent on the
            // GetDeviceInfo topic.
            ZigbeePrimordialBasic tmp = new ZigbeePrimordialBasic();
            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            tmp.Cluster_ID = 0;
            tmp.Command = 93;

            string Topic = null;

            // ZigbeeDeviceWhenReceive is emptied and MaxZigbeeDevice set to int.MaxValue before
            // the request goes out, so results start from an empty collection.
            ZigbeeDeviceWhenReceive.Clear();
            MaxZigbeeDevice = int.MaxValue;
            // Returns the send result directly; no reply is parsed here.
            return KNXUDP.FinalTcpSendArray(ref Topic, this.tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.GetDeviceInfo.ToString(), this, false, null);
        }



        public bool ReadZigbeePanelButtonAttribute(ZigbeeDeviceBasic ZigbeeDeviceBasicTmp)
        {
            // Asks the device at this address and endpoint for a single attribute, id 6533, using
            // cluster 6 and command 108.
            ZigbeeDeviceAttributeRead tmp = new ZigbeeDeviceAttributeRead();
            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
            tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
            tmp.Cluster_ID = 6;
            tmp.Command = 108;

            tmp.data.AttriBute.Add(new ZigbeeDeviceAttributeDataAttriButeInfo() { AttriButeId = 6533 });
            string Topic = null;
            
            // With the boolean argument true, the reply text is read from Topic afterwards.
            // Everything before the first '{' is cut so only the JSON body is deserialized. If
            // Topic holds no '{', IndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException.
            if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.GetDeviceStatus.ToString(), this, true, null) == true)
            {
                GateWayCommon.ZigbeeDeviceAttributRespon return_object = JsonConvert.DeserializeObject<GateWayCommon.ZigbeeDeviceAttributRespon>(Topic.Remove(0, Topic.IndexOf("{")));

                if (return_object != null && return_object.data != null && return_object.data.AttriBute != null)
                {
                    // Merges by AttributeId: a known id has its data, hex, length and type
                    // overwritten and isSaveInfo reset to false, and an unknown id is appended.
                    // Example: the list holds ids 6533 and 10 and the reply holds 6533 and 20, so
                    // 6533 is updated in place and 20 is added, giving three entries.
                    foreach (AttributeDataObj AttriBute in return_object.data.AttriBute)
                    {
                        if (ZigbeeDeviceBasicTmp.myAttributeDataObjList.Where((p) => p.AttributeId == AttriBute.AttributeId).Count() > 0)
                        {
                            AttributeDataObj AttributeDataObjTmp = ZigbeeDeviceBasicTmp.myAttributeDataObjList.Where((p) => p.AttributeId == AttriBute.AttributeId).FirstOrDefault();
                            AttributeDataObjTmp.AttriButeData = AttriBute.AttriButeData;
                            AttributeDataObjTmp.AttriButeDataHex = AttriBute.AttriButeDataHex;
                            AttributeDataObjTmp.AttriButeDataLength = AttriBute.AttriButeDataLength;
                            AttributeDataObjTmp.AttriButeDataType = AttriBute.AttriButeDataType;
                            AttributeDataObjTmp.isSaveInfo = false;
                        }
                        else
                        {
                            ZigbeeDeviceBasicTmp.myAttributeDataObjList.Add(AttriBute);
                        }
                    }
                }
                // Pauses through TimeBetwnNext, passing BackupMaxSendByteOnce, before returning
                // true. A failed send returns false and leaves the attribute list untouched.
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
            {
                return false;
            }
            return true;
        }
        public bool SaveZigbeePanelButtonAttribute(ZigbeeDeviceBasic ZigbeeDeviceBasicTmp, AttributeDataObj AttributeDataObjTmp)
        {
            // Writes one attribute back, copying its id, data type and data from
            // AttributeDataObjTmp, with cluster 6, command 120, SendMode 2 and Undivided 0. The
            // reply is not parsed, and isSaveInfo is not changed here.
            ZigbeeDeviceAttributeSave tmp = new ZigbeeDeviceAttributeSave();
            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
            tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
            tmp.Cluster_ID = 6;
            tmp.Command = 120;
            tmp.SendMode = 2;
            tmp.data.Undivided = 0;
            tmp.data.AttributeId = AttributeDataObjTmp.AttributeId;
            tmp.data.AttriButeDataType = AttributeDataObjTmp.AttriButeDataType;
            tmp.data.AttributeData = AttributeDataObjTmp.AttriButeData;
            string Topic = null;
            if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.SetWritableValue.ToString(), this, true, null) == true)
            {
                // Pauses through TimeBetwnNext with 20 after each successful write.
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }

        public bool ReadZigbeePanelButtonBindList(ZigbeeDeviceBasic ZigbeeDeviceBasicTmp)
        {
            // Reads the device's bindings using cluster 0 and command 0x138F on the GetDeviceBind
            // topic.
            ZigbeeOprationDataHeader tmp = new ZigbeeOprationDataHeader();
            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
            tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
            tmp.Cluster_ID = 0;
            tmp.Command = 0x138F;
            string Topic = null;
            if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.GetDeviceBind.ToString(), this, true, null) == true)
            {
                // BindList is cleared only after a successful send, so a failed request keeps the
                // previous bindings. On success the list is rebuilt from the reply, and it stays
                // empty if the reply has no BindList.
                ZigbeeDeviceBasicTmp.BindList.Clear();
                ZigbeeGetDeviceBindListRespon return_object = JsonConvert.DeserializeObject<ZigbeeGetDeviceBindListRespon>(Topic.Remove(0, Topic.IndexOf("{")));
                if (return_object != null && return_object.data != null && return_object.data != null && return_object.data.BindList != null)
                {
                    foreach (ZigbeeBindObject ZigbeeBindObjectTmp in return_object.data.BindList)
                    {
                        ZigbeeDeviceBasicTmp.BindList.Add(ZigbeeBindObjectTmp);
                    }
                }
                // Marked as read even when the reply held no bindings.
                ZigbeeDeviceBasicTmp.isReadedBindList = true;
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else return false;
            return true;
        }
        public bool ClearZigbeePanelButtonBindList(ZigbeeDeviceBasic ZigbeeDeviceBasicTmp)
        {
            string Topic = null;
            // Sends command 0x138E on the ClearBindInfo topic. The local BindList and its flags
            // are left as they are.
            ZigbeeUnBindDeviceList tmp = new ZigbeeUnBindDeviceList();
            tmp.id = getMessageID();

            tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
            tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
            tmp.Cluster_ID = 0;
            tmp.Command = 0x138E;
            if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.ClearBindInfo.ToString(), this, true, null) == true)
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        public bool SvaeZigbeePanelButtonBindList(ZigbeeDeviceBasic ZigbeeDeviceBasicTmp)
        {
            // Sends each entry as its own message. Entries not marked isDelete go out as SetBind
            // with command 0x1389, whether or not isNewAdd or isChanged is set, and deleted ones
            // go out as RemoveBind with command 0x138B. The first failed send returns false at
            // once: earlier entries have already been applied, and no deleted entry has yet been
            // dropped from the list.
            foreach (ZigbeeBindObject ZigbeeBindObjectTmp in ZigbeeDeviceBasicTmp.BindList)
            {
                if (ZigbeeBindObjectTmp.isDelete == false)
                {
                    string Topic = null;
                    ZigbeeBindDeviceList tmp = new ZigbeeBindDeviceList();
                    tmp.id = getMessageID();

                    tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

                    tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
                    tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
                    tmp.Cluster_ID = 0;
                    tmp.Command = 0x1389;
                    tmp.data.BindList.Add(ZigbeeBindObjectTmp);
                    if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.SetBind.ToString(), this, true, null) == true)
                    {
                        // Flags are cleared only after the device accepted this entry, so a later
                        // failure leaves the unsent entries still marked.
                        ZigbeeBindObjectTmp.isNewAdd = false;
                        ZigbeeBindObjectTmp.isChanged = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                else if (ZigbeeBindObjectTmp.isDelete == true)
                {
                    string Topic = null;
                    ZigbeeUnBindDeviceList tmp = new ZigbeeUnBindDeviceList();

                    tmp.id = getMessageID();

                    tmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

                    tmp.DeviceAddr = ZigbeeDeviceBasicTmp.DeviceAddr;
                    tmp.Epoint = ZigbeeDeviceBasicTmp.Epoint;
                    tmp.Cluster_ID = 0;
                    tmp.Command = 0x138B;
                    // Only this single entry is placed in RemoveBindList, so each removal is its
                    // own request.
                    tmp.data.RemoveBindList.Add(ZigbeeBindObjectTmp);
                    if (KNXUDP.FinalTcpSendArray(ref Topic, tcpClient, tmp, tmp.id, ZigbeeEnum.ZigbeeTopDefine.RemoveBind.ToString(), this, true, null) == true)
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            // Deleted entries are removed only after the foreach, because changing BindList inside
            // it would throw InvalidOperationException. Walking backward keeps the indexes of
            // unvisited items valid. Example: with four entries and deletions at 1 and 3, index 3
            // is removed first, then index 1.
            for (int i = ZigbeeDeviceBasicTmp.BindList.Count - 1; i >= 0; i--)
            {
                ZigbeeBindObject ZigbeeBindObjectTmp = ZigbeeDeviceBasicTmp.BindList[i];
                if (ZigbeeBindObjectTmp.isDelete == true)
                {
                    ZigbeeDeviceBasicTmp.BindList.Remove(ZigbeeBindObjectTmp);
                }
            }
            return true;
        }

        #endregion
        public void SysMAC()
        {
            // Normalizes MAC by turning commas into dots, dropping all dots and uppercasing.
            // Example: "aa.bb,cc" becomes "AABBCC", which is then compared with device_mac
            // uppercased. When they match, MAC is left as it is.
            if ((MAC.Replace(",", ".").Replace(".", "").ToUpper() != this.objects.device_mac.ToUpper()))
            {
                // Rebuilds MAC as eight uppercase two-character groups joined by dots. device_mac
                // must be long enough for every Substring call, or an ArgumentOutOfRangeException
                // is thrown.
                this.MAC = this.objects.device_mac.Substring(0, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(2, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(4, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(6, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(8, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(BackupMaxSendByteOnce, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(12, 2).ToUpper() + "." +
                                    this.objects.device_mac.Substring(14, 2).ToUpper();
            }
        }
        /// <summary>
        /// 开始备份网关的数据
        /// </summary>
        public bool StartBackupGatewayData(int iPacketNum)
        {
            bool ReturnBool = true;
            // A packet number above BackupPacketSum sends nothing, yet the method still returns
            // true.
            if (iPacketNum <= BackupPacketSum)
            {
                // Builds a 13-byte frame: three flag bytes, four fixed bytes, a four-byte data
                // length, then a two-byte packet number.
                byte[] arr = new byte[13];//组合报文的so length
                byte[] tmpHeader = new byte[4];
                // The data length is fixed at 2, the two packet-number bytes. tmpHeader is copied
                // from index 3 down to 0, so on a little-endian host the length goes out most
                // significant byte first, as 00 00 00 02.
                tmpHeader = BitConverter.GetBytes(2); //包的数据个数的大小，固定为2
                                                      //SourceSendData
                byte[] MyProtocolFlag = CommonFunction.StringToByte("hex");
                arr[0] = MyProtocolFlag[0];
                arr[1] = MyProtocolFlag[BackupMaxSendByteOnce - 9];
                arr[2] = MyProtocolFlag[2];
                arr[3] = 1;
                arr[4] = 1;
                arr[5] = 2;//101发送/202接收
                arr[6] = 1;
                arr[7] = tmpHeader[3];
                arr[8] = tmpHeader[2];
                arr[9] = tmpHeader[1];
                arr[BackupMaxSendByteOnce] = tmpHeader[0];
                // Big-endian packet number. Example: 300 becomes 1 and 44 (0x01 0x2C). Only values
                // up to 65535 fit, because the high byte is truncated by the cast.
                arr[11] = (byte)(iPacketNum / 256);
                arr[12] = (byte)(iPacketNum % 256);
                string topic = "";
                // A raw frame is sent with no message object and "hex" as the topic; the byte
                // array carries the whole frame.
                KNXUDP.FinalTcpSendArray(ref topic, tcpClient, null, "", "hex", this, false, arr); //组织报文发送
                // Waits BackupMaxSendByteOnce * 20 through TimeBetwnNext after each request.
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce * 20, this);
            }
            return ReturnBool;
        }
        #region 安检测试框架更新
        /// <summary>
        /// -----ACCESS Top description------
        /// * 发送包---发送每一个包
        /// ----------------------------------
        /// </summary>
        /// <returns></returns>
        private bool DriverSendPacket(byte iPackid1, byte iPackid2)
        {
            // Returns true in every path. It sends nothing when DriverStupPacketSum is 0 or the
            // current packet number is past the total. The current packet number is read here but
            // not advanced.
            if (this.DriverStupPacketSum != 0)
            {
                if (DriverStupCurrentPackNum <= this.DriverStupPacketSum)//不大于总包数
                {
                    // Every packet carries DriverMaxSendByteOnce KB except the last, which gets
                    // the remainder. Example: a 5000-byte file with DriverMaxSendByteOnce 2 gives
                    // chunks of 2048 and a total of 3, so packet 3 carries 5000 - 2 * 2048 = 904
                    // bytes.
                    int PackSize = (this.DriverMaxSendByteOnce * 1024);
                    if (this.DriverStupPacketSum == this.DriverStupCurrentPackNum)
                        PackSize = this.arrayDriverZipFile.Length - (this.DriverStupPacketSum - 1) * this.DriverMaxSendByteOnce * 1024;
                    byte[] arr = new byte[17 + PackSize];//SourceSendData
                    byte[] tmpHeader = new byte[4];
                    // The header length is 6 + PackSize: two packet-id bytes, four size bytes,
                    // then the data.
                    tmpHeader = BitConverter.GetBytes(6 + PackSize);//组合报文的header length
                                                                    //SourceSendData
                    byte[] MyProtocolFlag = CommonFunction.StringToByte("hex");
                    arr[0] = MyProtocolFlag[0];
                    arr[1] = MyProtocolFlag[BackupMaxSendByteOnce - 9];
                    arr[2] = MyProtocolFlag[2];
                    arr[3] = 1;
                    arr[4] = 1;
                    arr[5] = 1;
                    arr[6] = 6;
                    arr[7] = tmpHeader[3];
                    arr[8] = tmpHeader[2];
                    arr[9] = tmpHeader[1];
                    arr[BackupMaxSendByteOnce] = tmpHeader[0];
                    arr[11] = iPackid1;
                    arr[12] = iPackid2;//first pack is 0x02
                                       //搬数据
                    byte[] tmpHeader1 = new byte[4];
                    tmpHeader1 = BitConverter.GetBytes(PackSize);
                    // PackSize is written again, most significant byte first on a little-endian
                    // host, just before the 17-byte header ends.
                    arr[13] = tmpHeader1[3];
                    arr[14] = tmpHeader1[2];
                    arr[15] = tmpHeader1[1];
                    arr[16] = tmpHeader1[0];
                    // The source offset is chunk size times (current packet - 1). Example: packet
                    // 2 with 2048-byte chunks starts at 2048.
                    Array.Copy(this.arrayDriverZipFile, this.DriverMaxSendByteOnce * 1024 * (this.DriverStupCurrentPackNum - 1), arr, 17, PackSize);
                    string topic = "";
                    KNXUDP.FinalTcpSendArray(ref topic, this.tcpClient, null, "", "hex", this, false, arr);//组织报文发送
                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// -----ACCESS Top description------
        /// * 发送包。发送所有包
        /// ----------------------------------
        /// </summary>
        /// <returns></returns>
        private bool SendPacketRestore(byte iPackid1, byte iPackid2)
        {
            // Same framing as DriverSendPacket but reads from arrayForRestore using the Restor
            // counters. It also returns true in every path.
            if (this.RestorPacketSum != 0)
            {
                if (RestorCurrentPackNum <= this.RestorPacketSum)//不大于总包数
                {
                    int PackSize = (this.RestorMaxSendByteOnce * 1024);
                    if (RestorCurrentPackNum == RestorPacketSum)
                        PackSize = this.arrayForRestore.Length - (RestorCurrentPackNum - 1) * this.RestorMaxSendByteOnce * 1024;
                    byte[] arr = new byte[17 + PackSize];//SourceSendData
                    byte[] tmpHeader = new byte[4];
                    tmpHeader = BitConverter.GetBytes(6 + PackSize);//组合报文的header length
                                                                    //SourceSendData
                    byte[] MyProtocolFlag = CommonFunction.StringToByte("hex");
                    arr[0] = MyProtocolFlag[0];
                    arr[1] = MyProtocolFlag[BackupMaxSendByteOnce - 9];
                    arr[2] = MyProtocolFlag[2];
                    arr[3] = 1;
                    arr[4] = 1;
                    // Differs from the driver frame only in byte 5, which is 2 here and 1 there;
                    // byte 6 is 6 in both.
                    arr[5] = 2;//101发送/202接收
                    arr[6] = 6;//还原
                    arr[7] = tmpHeader[3];
                    arr[8] = tmpHeader[2];
                    arr[9] = tmpHeader[1];
                    arr[BackupMaxSendByteOnce] = tmpHeader[0];                
                    arr[11] = iPackid1;
                    arr[12] = iPackid2;
                    //搬数据
                    byte[] tmpHeader1 = new byte[4];
                    tmpHeader1 = BitConverter.GetBytes(PackSize);
                    arr[13] = tmpHeader1[3];
                    arr[14] = tmpHeader1[2];
                    arr[15] = tmpHeader1[1];
                    arr[16] = tmpHeader1[0];

                    Array.Copy(this.arrayForRestore, this.RestorMaxSendByteOnce * 1024 * (this.RestorCurrentPackNum - 1), arr, 17, PackSize);
                    string topic = "";
                    KNXUDP.FinalTcpSendArray(ref topic, this.tcpClient, null, "", "hex", this, false, arr);//组织报文发送

                    return true;
                }
            }
            return true;
        }


        /// <summary>
        /// 连接TCP设备
        /// </summary>
        /// <param name="ip">设备IP</param>
        /// <returns></returns>
        public bool TcpConnect(string ip, int port = CommonHelper.GateWayTCPPort)
        {
            try
            {


                // Both timestamps are reset on every call, even when the socket is already
                // connected.
                dt1 = DateTime.Now;
                dt2 = DateTime.Now;
                // An already-connected socket is kept, and true is returned without reconnecting
                // or starting a second receive loop.
                if (tcpClient == null || !tcpClient.Connected)
                {
                    tcpClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    tcpClient.Blocking = true;
                    // Binds to CommonHelper.myLocalIP with port 0, so the operating system picks
                    // the local port while traffic leaves from that address.
                    EndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), 0);
                    tcpClient.Bind(ipEndPoint);
                    tcpClient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    tcpClient.Connect(ip, port);
                    // Starts the receive loop only for a newly connected socket.
                    Run();
                }
            }
            catch (Exception ex)
            {
                // A bad IP string, a failed bind or a refused connection all end here with false.
                // tcpClient may then hold the new, unconnected socket.
                Debug.WriteLine(ex.ToString());
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Excluded from JSON serialization of the gateway.
        /// </summary>
        [JsonIgnore]
        public int MaxZigbeeDevice { get; set; }

        /// <summary>
        /// Decodes all of byteList as UTF-8 and looks for frames of the form Topic line, CRLF,
        /// "Length:n" line, CRLF, CRLF, then n body bytes. Each complete frame is passed to Receive
        /// and its bytes are removed; incomplete data stays in byteList for the next call.
        /// </summary>
        void RunTcpReceiveDel()
        {
            try
            {
                string str = Encoding.UTF8.GetString(this.byteList.ToArray());
                // Splitting on "Topic" strips that word, so a frame's first line becomes ":/...",
                // which is restored below.
                String[] strArray = str.Split(new string[] { "Topic" }, StringSplitOptions.RemoveEmptyEntries);

                if (strArray != null && strArray.Length != 0)
                {
                    lock (strArray)
                    {
                        foreach (string oneResolve in strArray)
                        {
                            string[] strArray1 =
                                  oneResolve.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            if (strArray1 != null)
                            {
                                for (var i = 0; i < strArray1.Length; i++)
                                {
                                    if (strArray1[i] != null)
                                    {
                                        if (strArray1[i].StartsWith(":/"))
                                        {
                                            strArray1[i] = strArray1[i].Insert(0, "Topic");
                                        }
                                        // A frame header needs a Topic line, a following line
                                        // containing "Length", and at least one more line, whose
                                        // text is passed to Receive.
                                        if (strArray1[i].StartsWith("Topic") && ((strArray1.Length > i + 2) && strArray1[i + 1].Contains("Length")))
                                        {
                                            int length = int.Parse(strArray1[i + 1].Trim().Replace("Length:", ""));
                                            // The body offset uses string lengths as byte counts,
                                            // which holds while header lines are ASCII. Example:
                                            // "Topic:/a/b" (10) and "Length:5" (8) give 10 + 8 + 6
                                            // = 24, the 6 being three CRLFs. needLen is then 29.
                                            int curIndex = strArray1[i].Length + strArray1[i + 1].Length + 6;
                                            if (i > 0)
                                            {
                                                // Lines before the header within this piece shift
                                                // the offset: a Topic line adds its length plus 2,
                                                // and a Length line adds its length, 4 and its
                                                // declared body size.
                                                for (int j = 0; j < i; j++)
                                                {
                                                    if (strArray1[j].Contains("Topic"))
                                                        curIndex += strArray1[j].Length + 2;
                                                    else if (strArray1[j].Contains("Length"))
                                                        curIndex += strArray1[j].Length + 4 + int.Parse(strArray1[j].Trim().Replace("Length:", ""));

                                                }
                                            }
                                            int needLen = curIndex + length;
                                            // When fewer than needLen bytes have arrived, nothing
                                            // is consumed, so a frame split across reads completes
                                            // on a later call.
                                            if (byteList.Count >= needLen)//小于这个长度了说明还没接收完数据
                                            {
                                                byte[] array = new byte[length];
                                                Array.Copy(byteList.ToArray(), curIndex, array, 0, length);
                                                // Receive gets the topic line, the body length, the
                                                // line after Length, and the body bytes copied from
                                                // byteList.
                                                Receive(this, strArray1[i], length, strArray1[i + 2], array);

                                                // Removal starts at curIndex minus this header's own
                                                // size, which is the frame start, and takes needLen
                                                // bytes. In the example the start is 24 - 24 = 0,
                                                // and 29 bytes are removed.
                                                if (byteList.Count >= ((curIndex - strArray1[i].Length - strArray1[i + 1].Length - 6) + needLen) && curIndex - strArray1[i].Length - strArray1[i + 1].Length - 6 >= 0)//大于这个长度了说明还没接收完数据，防止越界
                                                {
                                                    this.byteList.RemoveRange(curIndex - strArray1[i].Length - strArray1[i + 1].Length - 6, needLen);//移除，防止


                                                }


                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a non-numeric Length value are only logged, and byteList keeps
                // its bytes.
                Debug.WriteLine(ex.ToString());
            }
        }
        public void ReceiveMessageDel(int length, byte[] araryTmp)
        {
            if (araryTmp != null)
            {
                // A zero-length read adds nothing; ReceiveMessage closes the socket for that case.
                if (length > 0)
                {
                    byte[] arayTmp1 = new byte[length];
                    Array.Copy(araryTmp, 0, arayTmp1, 0, length);
                    string str1 = Encoding.UTF8.GetString(arayTmp1);
                    // Data beginning with "hex" skips byteList and goes straight to
                    // Gateway_receiveEvent, wrapped in an AppSession.
                    if (str1.StartsWith("hex"))//目前没有加入缓存队列，暂时没必要。
                    {
        
                        AppSession tmp = new AppSession();
                        tmp.BytesData = arayTmp1;
                        tmp.ReceiveLength = arayTmp1.Length;

                        Gateway_receiveEvent(this, "hex", "hex", tmp);

                    }
                    else
                    {
                        // Text data accumulates in byteList, so a frame split across several reads
                        // can be parsed once the rest arrives.
                        byteList.AddRange(arayTmp1);
                        RunTcpReceiveDel();
                    }
                }

            }

        }
        void ReceiveMessage(IAsyncResult ar)//接收TCP数据
        {
            try
            {
                // The buffer handed to BeginReceive in Run comes back as AsyncState.
                if (ar.AsyncState is byte[])
                {
                    if (this.tcpClient != null && tcpClient.Connected == true)
                    {
                        byte[] arayReceive = (byte[])ar.AsyncState;
                        // The completed read's data is processed before the loop is re-armed.
                        int length = tcpClient.EndReceive(ar);
                        ReceiveMessageDel(length, arayReceive);
                        // Each completed read starts the next one, so the receive loop runs as
                        // long as the socket stays connected. A zero-length read means the peer
                        // closed the connection, so the socket is closed and the loop ends.
                        if (length == 0)
                        {
                            tcpClient.Close();
                            return;
                        }
                        Run();
                    }
                }
            }
            catch
            {
                // On any exception the next read is still started. Run itself does nothing once
                // the socket is no longer connected.
                Run();
            }
        }
        private void Run()//启动线程
        {
            try
            {
                // dt2 records when each read was started.
                dt2 = DateTime.Now;

                if (this.tcpClient != null && tcpClient.Connected == true)
                {
                    // A fresh buffer of CommonHelper.Len_Receive_Buf bytes is made for each read,
                    // so a pending read never writes into the buffer being processed.
                    byte[] arayReceive = new byte[CommonHelper.Len_Receive_Buf];
                    tcpClient.BeginReceive(arayReceive, 0, arayReceive.Length, SocketFlags.None, ReceiveMessage, arayReceive);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取网关的本地秘钥-如果是构建是局域网就要去服务器请求秘钥
        /// </summary>
        public void GetGatewaylocalSecret()
        {
            // Runs only when isLocalEncrypt is the string "true", homeId is set, and no
            // localSecret is already stored, so a stored secret is never refreshed here.
            if (this.objects.isLocalEncrypt != null && this.objects.isLocalEncrypt == "true" && this.objects.homeId != null && this.objects.homeId != "")
            {
                if (this.localSecret == null || this.localSecret == "")
                {
       
                    // Uses the first signed-in account in CommonHelper.myAccountInfo.
                    AccountInfo TmpAccountInfo = CommonHelper.myAccountInfo.Where((p) => p.isSignIned == true).FirstOrDefault();
                    CloundStruct.CloundReceiveDataNew ReceiveDataNew = UploadProjectInfoToClound.GetAccountHomeList(TmpAccountInfo);


                    if (ReceiveDataNew != null && ReceiveDataNew.code == 0)
                    {
                    
                        // The loosely typed data field is serialized back to JSON and read again
                        // as a list of AddProjectRespone.
                        List<UploadProjectInfoToClound.AddProjectRespone> AddProjectResponeTmplist = JsonConvert.DeserializeObject<List<UploadProjectInfoToClound.AddProjectRespone>>(JsonConvert.SerializeObject(ReceiveDataNew.data));
                        if (AddProjectResponeTmplist != null && AddProjectResponeTmplist.Count > 0)
                        {
                            foreach (UploadProjectInfoToClound.AddProjectRespone tmp in AddProjectResponeTmplist)
                            {
                                // homeId is compared as a string. The first matching home supplies
                                // localSecret, and none leaves it empty.
                                if (this.objects.homeId == tmp.homeId.ToString())
                                {
                                    this.localSecret = tmp.localSecret;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}

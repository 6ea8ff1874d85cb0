/*
 * Sends and receives framed bus packets either as UDP datagrams on two local sockets or as
 * AES-encrypted MQTT messages through a remote gateway, switched by CsConst.myRemoteConnecType.
 * Outgoing packets are framed by PackAndSend and written by SendBufToRemote. The waiting
 * AddBufToSndList overload also registers a WaitSession in myWaitParam and polls it until a reply
 * clears it or its retries run out. Inbound data from the UDP sockets, the RowSocket packet event
 * and MQTT bus topics all reach RevBuf and DealWithRevDatas, which check the header, hand clones
 * to UDPReceive queues and release matching waiters. IniTheSocket binds the sockets that local
 * sends need, and SignMqttServer creates the client that MQTT sends need.
 */
using CommonUserControl;
using MQTTnet;
using MQTTnet.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// Every member is static, so the whole process shares one pair of UDP sockets, one RowSocket,
    /// one MQTT client and one wait list across all callers and threads.
    /// </summary>
    public class HDLUDP
    {
        /// <summary>
        /// Replaced on each SignMqttServer call. SendBufToRemote publishes through it whenever the
        /// mode is MQTT, and the Connected handler below is what switches to that mode.
        /// </summary>
        public static IMqttClient mqttClient;
        /// <summary>
        /// Main UDP socket, bound by IniTheSocket to the local IP on port 6000 with broadcast
        /// enabled. Ordinary sends, gateway search broadcasts and mini-gateway sends go out through
        /// it. It is set to null when binding fails.
        /// </summary>
        private static Socket hjSocket;
        /// <summary>
        /// Hotel UDP socket bound on port 6008; hotel sends leave through it and, in local mode,
        /// target port 6006.
        /// </summary>
        private static Socket HotelSocket;
        /// <summary>
        /// Outstanding reply waits shared between sending threads and receive callbacks.
        /// AddBufToSndList adds an entry and later removes it, while DealWithRevDatas stores the
        /// reply in myAppSession and clears watiforResponse. An entry whose retries run out stays
        /// here, and a later send with an identical command, address, check mode and params reuses
        /// it.
        /// </summary>
        static ObservableCollection<WaitSession> myWaitParam = new ObservableCollection<WaitSession>();
        /// <summary>
        /// Packet source created once by StartReceive and reused by later calls; its event delivers
        /// packets with protocol, addresses and ports.
        /// </summary>
        private static RowSocket row;
        /// <summary>
        /// Wildcard filter for everything under the gateway's custom tree; SignMqttServer sets it
        /// and the Connected handler subscribes to it.
        /// </summary>
        private static string sWaitTopic = "";
        /// <summary>
        /// OTA progress topic, built from the home id instead of the gateway id.
        /// </summary>
        private static string sOTAProcess = "";
        /// <summary>
        /// Publish topics built from the gateway id in SignMqttServer. Payloads framed with a topic
        /// header go to sRENVETOLinkSendTopic, and each bare bus packet is published to both
        /// sSendBusTopic and sSendBusOldTopic.
        /// </summary>
        public static string sRENVETOLinkSendTopic = "";
        public static string sSlaveATopic = "";
        public static string sSendBusTopic = "";
        public static string sSendBusOldTopic = "";
        /// <summary>
        /// Target of the remote config edit that precedes the first bare bus publish after sign-in.
        /// </summary>
        private static string sRemoteEditTopic = "";

        /// <summary>
        /// Native checksum entry points from crc.dll using the C calling convention. Pack_crc is
        /// called when framing small packets and when checking received ones, each time with the
        /// length minus the two trailing checksum bytes.
        /// </summary>
        [DllImport("crc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Check_crc(byte[] ptr, int len);
        [DllImport("crc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Pack_crc(byte[] ptr, int len);

        /// <summary>
        /// Set by SignMqttServer and cleared by the first bare bus publish, so one remote config
        /// edit goes out per sign-in.
        /// </summary>
        private static bool isSendRemotEidtEnable { get; set; }
        /// <summary>
        ///  Mqtt+根据项目共有信息{webAvl},userName,passWord,以及topic的初始化
        /// </summary>
        public static async void SignMqttServer()
        {
            // Re-arms the one-time config edit for the new connection before any send can use it.
            isSendRemotEidtEnable = true;
            // Each call rebuilds the topics from the current gateway record, so a gateway switch
            // needs a new sign-in for the topics to follow it.
            sRemoteEditTopic = string.Format("/user/{0}/custom/remoteconfig/edit", CsConst.CurrentRemoteGateway.gatewayId.ToString());
            sWaitTopic = "/user/" + CsConst.CurrentRemoteGateway.gatewayId.ToString() + "/custom/#";
            sSendBusTopic = string.Format("/user/{0}/custom/native/buspro/down" , CsConst.CurrentRemoteGateway.gatewayId.ToString());
            sSendBusOldTopic = string.Format("{0}{1}{2}", "/ClientToBusGateWay/", CsConst.CurrentRemoteGateway.gatewayId.ToString(), "/Common/");
            sRENVETOLinkSendTopic = string.Format("/user/{0}/custom/native/a/down", CsConst.CurrentRemoteGateway.gatewayId.ToString());
            sSlaveATopic = string.Format("/user/{0}/custom/native/a/down/slaveoid/", CsConst.CurrentRemoteGateway.gatewayId.ToString());
            // The only topic built from homeId; GetAesKey derives the key for its payloads from
            // the same id.
            sOTAProcess = "/user/" + CsConst.CurrentRemoteGateway.homeId.ToString() + "/app/ota/device/progress/up";
            // After splitting the url on the double slash, the second piece must be host:port; the
            // piece h:1883 gives host h and port 1883. A url without a double slash or without a
            // port throws here, outside the try block and before the client is created.
            var strings = CsConst.CurrentRemoteGateway.url.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries)[1].Split(':');
            // Communication timeout and keep-alive are both 15 seconds; the client id and
            // credentials come straight from the gateway record.
            var options = new MqttClientOptionsBuilder().WithClientId(CsConst.CurrentRemoteGateway.clientId).WithTcpServer(strings[0], Convert.ToInt32(strings[1])).WithCredentials(CsConst.CurrentRemoteGateway.userName, CsConst.CurrentRemoteGateway.passWord).WithCommunicationTimeout(new TimeSpan(0, 0, 15)).WithKeepAlivePeriod(new TimeSpan(0, 0, 15)).Build();
            //建立链接后
            mqttClient = new MqttFactory().CreateMqttClient();
            // Handlers are attached before ConnectAsync, so the Connected handler switches the
            // mode and subscribes as soon as the broker accepts.
            mqttClient.Connected += MqttClient_Connected;
            mqttClient.Disconnected += MqttClient_Disconnected;
            mqttClient.ApplicationMessageReceived += MqttClient_ApplicationMessageReceived;
            try
            {
                // A failed connect is only written to debug output; the mode is left unchanged
                // because Connected never fires.
                await mqttClient.ConnectAsync(options);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 关闭mqtt的方法
        /// </summary>
        public static void CloaseMqtt()
        {
            // DisconnectAsync is started without awaiting it; the Disconnected handler then
            // returns the mode to Local.
            if (mqttClient != null) mqttClient.DisconnectAsync();
        }


        private static void MqttClient_Disconnected(object sender, EventArgs e)
        {
            // Back in Local mode, SendBufToRemote writes to the UDP sockets again instead of
            // publishing.
            CsConst.myRemoteConnecType = CsConst.RemoteConnecType.Local;
        }
        private static void MqttClient_Connected(object sender, EventArgs e)
        {
            // Setting MQTT here routes every later SendBufToRemote call through mqttClient. The
            // three subscriptions use at-most-once delivery and cover the wildcard tree, the OTA
            // progress topic and the old gateway-to-client topic.
            CsConst.myRemoteConnecType = CsConst.RemoteConnecType.MQTT;
            //链接后开始监听主题，这个客户端需要监听sWaitTopic和OTAPrecess主题，总线的状态变更有一次是需要的
            mqttClient.SubscribeAsync(new List<TopicFilter>
            {
                new TopicFilter(sWaitTopic, MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce),
                new TopicFilter(sOTAProcess, MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce),
                new TopicFilter(string.Format(string.Format("{0}{1}{2}","/BusGateWayToClient/", CsConst.CurrentRemoteGateway.gatewayId.ToString(), "/Common")),MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce)
            });
        }
        /// <summary>
        /// 如果不是发给总线的消息，那么代表是收到了远程的消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void MqttClient_ApplicationMessageReceived(object sender, MqttApplicationMessageReceivedEventArgs e)
        {
            // Topics are matched by substring in a fixed order, so a topic containing buspro or
            // BusGateWayToClient is handled as a bus packet even if it also matches a later
            // pattern. Any exception, including an index error while parsing reply text, is only
            // logged.
            try
            {
                if (e.ApplicationMessage.Topic.Contains("buspro") || e.ApplicationMessage.Topic.Contains("BusGateWayToClient"))
                {
                    // Bus messages need the gateway AES key. Without it, or when decryption fails
                    // and returns null, the message is dropped.
                    if (CsConst.CurrentRemoteGateway.aesKey != null && CsConst.CurrentRemoteGateway.aesKey != "")
                    {
                        var payload = AesDecryptByte(e.ApplicationMessage.Payload, CsConst.CurrentRemoteGateway.aesKey);
                        if (payload != null)
                        {
                            // The decrypted payload is a complete framed packet, so it is wrapped
                            // like a UDP datagram and goes through the same RevBuf header check
                            // and dispatch.
                            AppSession session = new AppSession();
                            session.BytesData = payload;
                            session.ReceiveLength = session.BytesData.Length;
                            session.ReceivedTime = DateTime.Now;
                            RevBuf(session);
                        }
                    }
                }
                else if (e.ApplicationMessage.Topic.Contains("app/ota/device/progress/up"))//OTA升级的代码
                {
                    // OTA progress is decrypted with the key GetAesKey derives from the home id,
                    // and the text is queued to UDPReceive.OTAProcess without further parsing.
                    var payload = AesDecryptByte(e.ApplicationMessage.Payload, GetAesKey(CsConst.CurrentRemoteGateway.homeId.ToString()));
                    if (payload != null)
                    {
                        var strContent = Encoding.UTF8.GetString(payload);
                        UDPReceive.OTAProcess.Add(strContent);
                    }
                }
                else if (e.ApplicationMessage.Topic.Contains("custom/native/a/up"))//server on 改变的代码
                {
                    if (CsConst.CurrentRemoteGateway.aesKey != null && CsConst.CurrentRemoteGateway.aesKey != "")
                    {
                        var payload = AesDecryptByte(e.ApplicationMessage.Payload, CsConst.CurrentRemoteGateway.aesKey);
                        if (payload != null)
                        {
                            var strContent = Encoding.UTF8.GetString(payload);
                            // Replies on topics containing slaveoid are queued when they carry
                            // get_reply, and others when they carry search_reply. In both cases
                            // only the body part is queued for the search code.
                            if (e.ApplicationMessage.Topic.Contains("slaveoid"))
                            {
                                if (strContent.Contains("custom/gateway/get_reply"))
                                {
                                    AppSession session = new AppSession();
                                    // The decrypted text is header lines, a blank line and a body;
                                    // splitting on CRLF while dropping empty entries leaves the
                                    // body at index 2. For Topic:t, Length:12, blank line, {json}
                                    // the pieces are Topic:t, Length:12 and {json}, so {json} is
                                    // queued. Text with fewer than three non-empty lines throws
                                    // and is caught below.
                                    session.strContext = strContent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[2];
                                    UDPReceive.SearchQueue.Add(session);
                                }
                            }
                            else
                            {
                                if (strContent.Contains("custom/gateway/search_reply"))
                                {
                                    AppSession session = new AppSession();
                                    session.strContext = strContent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[2];
                                    UDPReceive.SearchQueue.Add(session);
                                }
                            }
                            // Whatever the reply type, the raw decrypted bytes also go to the
                            // loaded gateway whose oid (slaveoid topics) or gatewayId occurs in
                            // the topic, if one is found.
                            GateWayCommon gateWayObject = GetGateWayCommonByGateWayId(e.ApplicationMessage.Topic);
                            if (gateWayObject != null)
                            {
                                gateWayObject.ReceiveMessageDel(payload.Length, payload);
                            }
                        }
                    }
                }
                else
                {
                    // Remaining topics under the wildcard subscription are gateway replies
                    // identified by their own topic, such as custom/gateway/search_reply.
                    if (CsConst.CurrentRemoteGateway.aesKey != null && CsConst.CurrentRemoteGateway.aesKey != "")
                    {
                        var payload = AesDecryptByte(e.ApplicationMessage.Payload, CsConst.CurrentRemoteGateway.aesKey);
                        if (payload != null)
                        {
                            var strContent = Encoding.UTF8.GetString(payload);
                            GateWayCommon gateWayObject = GetGateWayCommonByGateWayId(e.ApplicationMessage.Topic);
                            // Here the whole decrypted text is the reply body, unlike the a/up
                            // branch, where a framing header is stripped first.
                            if (e.ApplicationMessage.Topic.Contains("custom/gateway/search_reply"))
                            {
                                AppSession session = new AppSession();
                                session.strContext = strContent;
                                UDPReceive.SearchQueue.Add(session);
                            }
                            if (gateWayObject != null)
                            {
                                // GateWayCommon.Receive gets the topic, text and bytes together so
                                // it can dispatch on the topic itself.
                                GateWayCommon.Receive(gateWayObject, e.ApplicationMessage.Topic, payload.Length, strContent, payload);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 根据hjsdkDemo的逻辑倒序取十六个字符生成aes密钥
        /// </summary>
        /// <param name="HomeId">家庭id</param>
        /// <returns></returns>
        private static string GetAesKey(string HomeId)
        {
            // Takes characters from the end of the home id backwards until 16 are collected, then
            // pads with '0' to 16 characters, which gives 16 bytes for the AES key. Home id 12345
            // gives 54321 followed by eleven zeros. A 20-digit id keeps only its last 16 digits,
            // reversed.
            string str = string.Empty;
            for(int i= HomeId.Length - 1; i>=0; i--)
            {
                str += HomeId[i].ToString();
                if (str.Length == 16)
                {
                    break;
                }
            }
            str = str.PadRight(16, '0');
            return str;
        }
        private static GateWayCommon GetGateWayCommonByGateWayId(string stTopic)
        {
            // Searches every company project loaded from a local file, then each project
            // structure, then each device. It returns the first GateWayCommon whose identifier
            // occurs anywhere in the topic, or null when none matches. The break checks at each
            // level stop the outer loops once a match is found.
            GateWayCommon gateWayCommon = null;
            foreach (CompanyProject myCompanyProject in CsConst.myCompanyProject)
            {
                if (gateWayCommon != null) break;
                if (myCompanyProject != null && myCompanyProject.isLoadedFileFromLocal)
                {
                    foreach (ProjectStruct myProjectStruct in myCompanyProject.ProjectStructList)
                    {
                        if (myProjectStruct != null)
                        {
                            if (gateWayCommon != null) break;
                            foreach (DeviceBasic myDevice in myProjectStruct.myDeviceList)
                            {
                                if (myDevice != null && myDevice is GateWayCommon)
                                {
                                    // Slave topics are matched on objects.oid and all other topics
                                    // on objects.gatewayId; null or empty identifiers are skipped.
                                    if (stTopic.Contains("slaveoid"))
                                    {
                                        if ((myDevice as GateWayCommon).objects.oid != null && (myDevice as GateWayCommon).objects.oid != "" && stTopic.Contains((myDevice as GateWayCommon).objects.oid))
                                        {
                                            gateWayCommon = (GateWayCommon)myDevice;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (myDevice is GateWayCommon && (myDevice as GateWayCommon).objects != null && (myDevice as GateWayCommon).objects.gatewayId != null && (myDevice as GateWayCommon).objects.gatewayId != "" && stTopic.Contains((myDevice as GateWayCommon).objects.gatewayId))
                                        {
                                            gateWayCommon = (GateWayCommon)myDevice;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return gateWayCommon;
        }
        /// <summary>
        /// socket发送数据后的回调函数
        /// </summary>
        /// <param name="iar"></param>
        private static void OnEndSendCallback(IAsyncResult iar)
        {
            try
            {
                // Runs on an I/O thread after BeginSendTo. EndSendTo completes the send, and any
                // error, such as the socket being closed in between, is discarded.
                if (hjSocket != null)
                    hjSocket.EndSendTo(iar);
            }
            catch
            { }
        }
        /// <summary>
        /// hotelsocket发送数据后的回调函数
        /// </summary>
        /// <param name="iar"></param>
        private static void HotelOnEndSendCallback(IAsyncResult iar)
        {
            // Same completion for sends on the hotel socket.
            try
            {
                if (HotelSocket != null)
                    HotelSocket.EndSendTo(iar);
            }
            catch
            { }
        }

        /// <summary>
        /// socket语句3：添加回调函数
        /// </summary>
        /// <param name="ar"></param>
        private static void OnRecvCallback(IAsyncResult ar)
        {
            // Completes one receive on the main socket. It records the length and sender endpoint,
            // trims the buffer to the datagram, parses it and immediately posts the next receive
            // with a fresh session, so later data never overwrites the session handed to RevBuf. A
            // null socket means it was torn down, so nothing is re-posted.
            if (hjSocket != null)
            {
                try
                {
                    if (ar.AsyncState is AppSession)
                    {
                        AppSession session = (AppSession)ar.AsyncState;
                        // EndReceiveFrom writes the sender into session.UdpEndPoint through the
                        // ref parameter.
                        session.ReceiveLength = session.WorkSocket.EndReceiveFrom(ar, ref session.UdpEndPoint);
                        session.ReceivedTime = DateTime.Now;
                        // Trimming lets RevBuf's minimum-length check and later whole-buffer
                        // comparisons, such as the duplicate test for audio replies, see only the
                        // received bytes.
                        session.BytesData = session.BytesData.Take(session.ReceiveLength).ToArray();
                        RevBuf(session);
                        //再次建立异步导入数据接收(新的回调）
                        StarAsyncDataReceive();
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine((ex));
                    // ObjectDisposedException means the socket was closed, so the receive loop
                    // ends. Any other error re-posts a receive, so one bad datagram does not stop
                    // listening.
                    if (!(ex is ObjectDisposedException))
                    {
                        try { StarAsyncDataReceive(); } catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Hotel-socket counterpart of OnRecvCallback, with the same re-post and shutdown rules.
        /// </summary>
        private static void HotelOnRecvCallback(IAsyncResult ar)
        {
            if (HotelSocket != null)
            {
                try
                {
                    if (ar.AsyncState is AppSession)
                    {
                        AppSession session = (AppSession)ar.AsyncState;
                        session.ReceiveLength = session.WorkSocket.EndReceiveFrom(ar, ref session.UdpEndPoint);
                        session.ReceivedTime = DateTime.Now;
                        var buf = session.BytesData.Take(session.ReceiveLength).ToArray();
                        RevBuf(session);
                        //再次建立异步导入数据接收(新的回调）
                        StarAsyncDataReceiveForHotel();
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                    if (!(ex is ObjectDisposedException))
                    {
                        try { StarAsyncDataReceiveForHotel(); } catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Posts one asynchronous receive on the main socket with a new AppSession as state.
        /// OnRecvCallback calls it again after each datagram, which forms a loop. It throws if
        /// hjSocket is null.
        /// </summary>
        public static void StarAsyncDataReceive()
        {
            //创建基于对象锁的state会话参数集合
            AppSession m_ClientState = new AppSession();
            m_ClientState.WorkSocket = hjSocket;
            //不能设置为IPAddress.Broadcast地址
            m_ClientState.UdpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // Each receive gets its own buffer of CommonHelper.Len_Receive_Buf bytes, so a session
            // already handed on keeps its data.
            m_ClientState.BytesData = new byte[CommonHelper.Len_Receive_Buf];
            //为数据接收函数传递连接会话子线程的参数（每次都传递新对象参数）
            hjSocket.BeginReceiveFrom(m_ClientState.BytesData, 0, m_ClientState.BytesData.Length, SocketFlags.None, ref m_ClientState.UdpEndPoint, new AsyncCallback(OnRecvCallback), m_ClientState);
        }
        /// <summary>
        /// Same receive loop for the hotel socket, completed by HotelOnRecvCallback.
        /// </summary>
        public static void StarAsyncDataReceiveForHotel()
        {
            AppSession m_ClientState = new AppSession();
            m_ClientState.WorkSocket = HotelSocket;
            m_ClientState.UdpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            m_ClientState.BytesData = new byte[CommonHelper.Len_Receive_Buf];
            //为数据接收函数传递连接会话子线程的参数（每次都传递新对象参数）
            HotelSocket.BeginReceiveFrom(m_ClientState.BytesData, 0, m_ClientState.BytesData.Length, SocketFlags.None, ref m_ClientState.UdpEndPoint, new AsyncCallback(HotelOnRecvCallback), m_ClientState);

        }
        /// <summary>
        /// Entry point for every inbound packet, whatever its transport. Null sessions, null data
        /// and data of 10 bytes or fewer are dropped, and only data carrying the ten-character
        /// marker is passed on to DealWithRevDatas.
        /// </summary>
        public static void RevBuf(AppSession session)
        {
            string strhead = "HDLMIRACLE";
            if (session == null) return;
            if (session.BytesData == null) return;
            if (session.BytesData.Length <= 10) return;
            // The marker occupies bytes 4 to 13, right after the four IP octets that PackAndSend
            // writes; the octets themselves are not checked.
            if (Encoding.Default.GetString(session.BytesData, 4, strhead.Length) == strhead)
            {
                DealWithRevDatas(session);
            }

        }
        /// <param name="session"></param>
        private static void DealWithRevDatas(AppSession session)
        {
            try
            {
                byte[] revBuf = session.BytesData;
                string ip = session.IPAddress;
                // Layout after the 16-byte header: byte 16 is the length, 17-18 the source subnet
                // and device, 19-20 the device type, 21-22 the command and 23-24 the target, with
                // payload from 25. Big packets hold a 16-bit payload length at 25-26 and payload
                // from 27. Packets without 0xAA 0xAA at bytes 14-15 are ignored.
                if (revBuf[14] == 170 && revBuf[15] == 170)
                {
                    // The command is big-endian: bytes 0xE5 and 0xF8 give 229*256+248 = 58872.
                    int mhjCommand = revBuf[21] * 256 + revBuf[22];

                    bool isBig = false;
                    // A length byte of 255 marks a big packet. Big packets skip the checksum, and
                    // the waiter checks below read their payload from offset 27 instead of 25.
                    if (revBuf[16] == 255) isBig = true;
                    // For a small packet of length L, bytes 16 to 16+L-3 are copied into an L-byte
                    // buffer, and Pack_crc runs over its first L-2 bytes. Its last two bytes are
                    // then compared with the packet's bytes at 14+L and 15+L; with L=13 those are
                    // bytes 27 and 28. A mismatch or a short packet returns before capture,
                    // dispatch or waiter release.
                    if (!isBig && CsConst.isCheckCRCWhenReceive)
                    {
                        byte[] bytTag = new byte[revBuf[16]];
                        Array.Copy(revBuf, 16, bytTag, 0, bytTag.Length - 2);
                        int crcReulst = Pack_crc(bytTag, bytTag.Length - 2);
                        if (revBuf.Length >= 25 + revBuf[16] - 11 && revBuf.Length >= 25 + revBuf[16] - 10 && bytTag[bytTag.Length - 2] == revBuf[25 + revBuf[16] - 11] && bytTag[bytTag.Length - 1] == revBuf[25 + revBuf[16] - 10])
                        { }
                        else
                        {
                            return;
                        }
                    }
                    // Capture mode keeps a clone of every accepted packet, before any
                    // command-specific routing.
                    if (CsConst.MyBlnCapture)
                    {
                        UDPReceive.CaptureList.Enqueue(session.Clone());
                    }
                    // Search and status replies go to SearchQueue, except 58433, which only feeds
                    // the diagnosis list below. Commands 15 and 58433 also refresh the matching
                    // diagnosis device.
                    if (mhjCommand == 15 || mhjCommand == 7477 || mhjCommand == 58697 || mhjCommand == 61444 || mhjCommand == 58699 || mhjCommand == 8266 || mhjCommand == 58433)
                    {
                        if (mhjCommand != 58433)
                            UDPReceive.SearchQueue.Add(session.Clone());
                        if (mhjCommand == 15 || mhjCommand == 58433)
                        {
                            foreach (DeviceBasic tmpSensor in CsConst.DiagnosisDeviceBasicList)
                            {
                                if (tmpSensor != null)
                                {
                                    // Matches by source subnet and device; only the first matching
                                    // device is updated, and its SendCount is reset.
                                    if (session.BytesData[17] == tmpSensor.SubnetID && session.BytesData[18] == tmpSensor.DeviceID)
                                    {
                                        tmpSensor.SendCount = 0;
                                        tmpSensor.ReceivedTime = session.ReceivedTime;
                                        if (((session.BytesData[21] * 256) + session.BytesData[22]) == 58433)
                                        {
                                            // intVotage is read big-endian from bytes 27-28: 0x01
                                            // and 0x2C give 300.
                                            tmpSensor.intVotage = (session.BytesData[27] * 256) + session.BytesData[28];
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    else if (mhjCommand == 58701)//搜索3.49设备
                    {
                        UDPReceive.CMD_E54DQueue.Add(session.Clone());
                    }
                    else if (mhjCommand == 5630)//驱动程序版本号加载的消息或者异常确认消息
                    {
                        // Zero bytes at 25-26 add, once, an id built as subnet-device-type-(bytes
                        // 47-48 as a number)-(Byte2String of bytes 27-46). For subnet 1, device 20
                        // and type bytes 1 and 44, the id starts 1-20-300-.
                        if (revBuf[25] == 0 && revBuf[26] == 0)
                        {
                            string strID = "";
                            byte[] bytTmp = new byte[20];
                            Array.Copy(revBuf, 27, bytTmp, 0, 20);
                            strID = revBuf[17].ToString() + "-" + revBuf[18].ToString() + "-" + ((revBuf[19] * 256) + revBuf[20]).ToString() + "-" + ((revBuf[47] * 256) + revBuf[48]).ToString() + "-" + CommonFunction.Byte2String(bytTmp);
                            if (!CsConst.arayUpgrade.Contains(strID)) CsConst.arayUpgrade.Add(strID);
                        }
                        else
                        {
                            //驱动程序升级过程中一些异常的时候，设备会主动发送一条异常指令，代表有异常。
                            string strID = "";
                            // Otherwise only subnet-device is recorded, and only when no stored id
                            // already starts with that text.
                            strID = revBuf[17].ToString() + "-" + revBuf[18].ToString();
                            bool isOk = true;
                            foreach (string item in CsConst.arayUpgrade)
                            {
                                if (item != null && item.StartsWith(strID))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                            if (isOk)
                                CsConst.arayUpgrade.Add(strID);
                        }
                        // Every upgrading device whose old or current address matches the source
                        // receives its own clone in UpgradeQueue.
                        foreach (DeviceBasic tmpDevie in CsConst.UpgradingDeviceList)
                        {
                            if ((session.BytesData[17] == tmpDevie.OldSubnetID && session.BytesData[18] == tmpDevie.OldDeviceID) || (session.BytesData[17] == tmpDevie.SubnetID && session.BytesData[18] == tmpDevie.DeviceID))
                            {
                                tmpDevie.UpgradeQueue.Add(session.Clone());
                            }
                        }
                    }
                    else if (mhjCommand == 12289)//初始化设备的确认
                    {
                        UDPReceive.InitializeList.Add(session.Clone());
                    }
                    else if (mhjCommand == 50)
                    {
                        UDPReceive.LoadStatusQueue.Add(session.Clone());
                    }
                    else if (mhjCommand == 58870)//不带寻址接口的设备，通过按下按钮来修改设备地址的返回指令
                    {
                        // Address-change replies from button presses are queued only while
                        // CsConst.isModifyDeviceAddressByPressButton is set. Otherwise they are
                        // not queued, but they still reach the waiter check below.
                        if (CsConst.isModifyDeviceAddressByPressButton)
                            UDPReceive.CMD_E5F6Queue.Enqueue(session.Clone());
                    }
                    else if (mhjCommand == 65028)//MFeedbackSensor FE04的返回数据
                    {
                        // FE04 data goes to the first registered device whose old address matches,
                        // and only when the packet has at least 33 bytes; the command bytes are
                        // rechecked as 254 and 4.
                        for (int i = 0; i < UDPReceive.CMD_FE04Device.Count; i++)
                        {
                            DeviceBasic tmpSensor = UDPReceive.CMD_FE04Device[i];
                            if (tmpSensor != null)
                            {
                                if (session.BytesData.Length >= 33 && session.BytesData[17] == tmpSensor.OldSubnetID && session.BytesData[18] == tmpSensor.OldDeviceID && session.BytesData[21] == 254 && session.BytesData[22] == 4)
                                {
                                    tmpSensor.CMD_FE04Queue.Enqueue(session.Clone());
                                    break;
                                }
                            }
                        }
                    }
                    else if (mhjCommand == 65030)//MFeedbackSensor FE06的返回数据
                    {
                        // Unlike FE04, every registered device matching by old or current address
                        // receives a clone.
                        for (int i = 0; i < UDPReceive.CMD_FE06Device.Count; i++)
                        {
                            DeviceBasic tmpSensor = UDPReceive.CMD_FE06Device[i];
                            if (tmpSensor != null)
                            {
                                if (((session.BytesData[17] == tmpSensor.OldSubnetID && session.BytesData[18] == tmpSensor.OldDeviceID) || (session.BytesData[17] == tmpSensor.SubnetID && session.BytesData[18] == tmpSensor.DeviceID)) && session.BytesData[21] == 254 && session.BytesData[22] == 6)
                                {
                                    tmpSensor.CMD_FE06Queue.Enqueue(session.Clone());
                                }
                            }
                        }
                    }
                    else if (mhjCommand == 58872)//地址修改的确认消息E5F8
                    {
                        // Same rule as FE06 for the E5F8 confirmation: every device matching by
                        // old or current address gets a clone.
                        for (int i = 0; i < UDPReceive.CMD_E5F8Device.Count; i++)
                        {
                            DeviceBasic tmpSensor = UDPReceive.CMD_E5F8Device[i];
                            if (tmpSensor != null)
                            {
                                if (((session.BytesData[17] == tmpSensor.OldSubnetID && session.BytesData[18] == tmpSensor.OldDeviceID) || (session.BytesData[17] == tmpSensor.SubnetID && session.BytesData[18] == tmpSensor.DeviceID)) && session.BytesData[21] == 229 && session.BytesData[22] == 248)
                                {
                                    tmpSensor.CMD_E5F8Queue.Enqueue(session.Clone());
                                }
                            }
                        }
                    }
                    else if (mhjCommand == 0xF006)//读取第三方编程文件的返回指令
                    {
                        UDPReceive.CMD_F006Queue.Add(session.Clone());
                    }
                    else if (mhjCommand == 0x3020)//网关的主动连接指令 13条之一处理远程还是本地的问题
                    {
                        // Active-connect packets are queued, and every waiter for this command is
                        // released regardless of source address. The address-aware check below
                        // then skips those waiters, because they no longer wait.
                        UDPReceive.GatewayActiveRemote.Add(session.Clone());
                        //这个代码是配合这个网关主动连接指令使用的
                        List<WaitSession> myWaitPTmp = myWaitParam.Where(p => p != null && p.watiforResponse && p.waitCommand == mhjCommand).ToList();
                        if (myWaitPTmp != null && myWaitPTmp.Count > 0)
                        {
                            for (int j = 0; j < myWaitPTmp.Count; j++)
                            {
                                WaitSession tmpParam = myWaitPTmp[j];
                                tmpParam.myAppSession = session.Clone();
                                tmpParam.watiforResponse = false;
                            }
                        }
                    }
                    else if (mhjCommand == 57558)//E0D6指令指令
                    {
                        UDPReceive.CMD_E0D6Queue.Add(session.Clone());
                    }
                    else if (mhjCommand == 57564)//E0DC指令指令
                    {
                        UDPReceive.CMD_E0DCQueue.Add(session.Clone());
                    }
                    else if (mhjCommand == 6145)
                    {
                        UDPReceive.CMD_1801Queue.Add(session.Clone());
                    }
                    else if (mhjCommand == 4997)//音频确认
                    {
                        UDPReceive.receiveQueueForAudio.Add(session.Clone());
                    }
                    else if (mhjCommand == 0xA003)//读取白名单2010
                    {
                        UDPReceive.CMD_A003Queue.Add(session.Clone());
                    }
                    else if (mhjCommand == 4965)//音频2019指令分包判断
                    {
                        // Audio 4965 replies are handled only as big packets and are switched on
                        // the first payload byte at 27; other values are not queued.
                        if (revBuf[16] == 255)
                        {
                            if (revBuf[27] == 2)//寻址应答指令
                            {
                                // Type 2 replies are queued only if an identical byte sequence is
                                // not already in receiveQueueForAudio.
                                bool isOk = true;
                                foreach (AppSession tmpItem in UDPReceive.receiveQueueForAudio)
                                {
                                    if (tmpItem.BytesData.SequenceEqual(session.BytesData))
                                    {
                                        isOk = false;
                                        break;
                                    }
                                }
                                if (isOk)
                                    UDPReceive.receiveQueueForAudio.Add(session.Clone());
                            }
                            else if (revBuf[27] == 12)
                            {
                                // Type 12 is always queued, and a 255 at byte 28 also sets
                                // CsConst.isEndReceiveAudioFileCMD.
                                if (revBuf[28] == 255)
                                {
                                    CsConst.isEndReceiveAudioFileCMD = true;
                                }
                                UDPReceive.receiveQueueForAudio.Add(session.Clone());
                            }
                            else if (revBuf[27] == 13)//音频文件的播放完成返回指令
                            {
                                UDPReceive.receiveQueueForAudio.Add(session.Clone());
                            }
                        }
                    }
                    else if (mhjCommand == 58337 || mhjCommand == 7949) // CurtainModule 和SuitableforValance485ControlUnit
                    {
                        UDPReceive.receiveQueueForCurtain.Enqueue(session.Clone());
                    }
                    else if (mhjCommand == 0x1605 || mhjCommand == 0x1646)//搜索d0v3窗帘设备
                    {
                        UDPReceive.CMD_1604Queue.Add(session.Clone());
                    }
                    else if (mhjCommand == 0x1449)//DALI面板接收错误返回指令
                    {
                        UDPReceive.receiveQueueForDALI.Enqueue(session.Clone());
                    }
                    else if (mhjCommand == 55869)//DA3D异步通知指令
                    {
                        UDPReceive.CMD_DA3DQueue.Add(session.Clone());
                    }
                    else if (mhjCommand == 55777 || mhjCommand == 5785)
                    {
                        // These commands return straight after queuing, so the waiter check and
                        // Dispose below never run for them.
                        UDPReceive.IniIRKeyQueue.Add(session.Clone());
                        return;
                    }
                    else if (mhjCommand == 12302 || mhjCommand == 12304 || mhjCommand == 12306 || mhjCommand == 12308 || mhjCommand == 12318 || mhjCommand == 12320)
                    {
                        // For this group, every waiter with the command is released regardless of
                        // source address, as with 0x3020.
                        List<WaitSession> myWaitPTmp = myWaitParam.Where(p => p != null && p.watiforResponse && p.waitCommand == mhjCommand).ToList();
                        if (myWaitPTmp != null && myWaitPTmp.Count > 0)
                        {
                            for (int j = 0; j < myWaitPTmp.Count; j++)
                            {
                                WaitSession tmpParam = myWaitPTmp[j];
                                tmpParam.myAppSession = session.Clone();
                                tmpParam.watiforResponse = false;
                            }
                        }
                    }
                    // Generic reply matching: waiters still waiting for this command from this
                    // source subnet and device are candidates, and each check mode below can skip
                    // one with continue. A surviving candidate gets a clone of the packet and
                    // stops waiting, which ends the polling loop in AddBufToSndList.
                    if (myWaitParam.Count > 0)
                    {
                        var waiters = myWaitParam.Where(p => p != null && p.watiforResponse && p.waitCommand == mhjCommand && p.waitNetid == revBuf[17] && p.waitDevid == revBuf[18]).ToList();
                        if (waiters != null && waiters.Count > 0)
                        {
                            lock (waiters)
                            {
                                foreach (WaitSession tmpParam in waiters)
                                {
                                    // With isCheckF5orF8, a big packet must start its payload with
                                    // 0xF8 and a small packet must not start it with 0xF5 for the
                                    // waiter to be released.
                                    if (tmpParam.isCheckF5orF8)
                                    {
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 27 && revBuf[27] != 0xF8)
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (revBuf.Length > 25 && revBuf[25] == 0xF5)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (tmpParam.IsCheckParam1)
                                    {
                                        // Param checks compare leading payload bytes with
                                        // bytParam1..5, and a leading 0xF8 shifts the comparison
                                        // one byte on. For a small packet with bytParam1 3,
                                        // payload F8 03 or 03 releases the waiter, while payload
                                        // 04 does not.
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 28 && revBuf[27] == 0xF8 && revBuf[28] != tmpParam.bytParam1)
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 27 && revBuf[27] != 0xF8 && revBuf[27] != tmpParam.bytParam1)
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // When waitCommand is 0xE019 or 0xC081, a leading 0xF8
                                            // skips the shifted comparison, so those replies are
                                            // released on the 0xF8 byte alone.
                                            if (revBuf.Length > 26 && revBuf[25] == 0xF8 && tmpParam.waitCommand != 0xE019 && tmpParam.waitCommand != 0xC081 && revBuf[26] != tmpParam.bytParam1)
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 25 && revBuf[25] != 0xF8 && revBuf[25] != tmpParam.bytParam1)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (tmpParam.IsCheckParam2)
                                    {
                                        // Big packets compare two bytes at 28-29 after a 0xF8,
                                        // otherwise at 27-28.
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 29 && revBuf[27] == 0xF8 && (revBuf[28] != tmpParam.bytParam1 || revBuf[29] != tmpParam.bytParam2))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 28 && revBuf[27] != 0xF8 && (revBuf[27] != tmpParam.bytParam1 || revBuf[28] != tmpParam.bytParam2))
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // Small packet without 0xF8: bytes 25-26 must equal
                                            // the two params, but bytes 25 and 27 equal to them
                                            // are also accepted. With params 5 and 7, payload 05
                                            // 07 or 05 xx 07 releases the waiter, while 05 06 06
                                            // does not.
                                            if (revBuf.Length > 26 && revBuf[25] != 0xF8 && (revBuf[25] != tmpParam.bytParam1 || revBuf[26] != tmpParam.bytParam2) && !(revBuf.Length > 27 && revBuf[25] != 0xF8 && revBuf[25] == tmpParam.bytParam1 && revBuf[27] == tmpParam.bytParam2))
                                            {
                                                continue;
                                            }
                                            // After a leading 0xF8, bytes 26-27 must equal the
                                            // params. A packet that has a byte 28 is also accepted
                                            // when byte 26 is 0xF8, byte 27 equals the first param
                                            // or byte 28 equals the second.
                                            if (revBuf.Length > 27 && revBuf[25] == 0xF8 && (revBuf[26] != tmpParam.bytParam1 || revBuf[27] != tmpParam.bytParam2) && !(revBuf.Length > 28 && revBuf[25] == 0xF8 && (revBuf[26] == 0xF8 || revBuf[27] == tmpParam.bytParam1 || revBuf[28] == tmpParam.bytParam2)))
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (tmpParam.IsCheckParam3)
                                    {
                                        // The three-, four- and five-byte checks follow one
                                        // pattern: after 0xF8, comparison starts at 26 (small) or
                                        // 28 (big), otherwise at 25 or 27. Each comparison applies
                                        // only when the packet is long enough to hold the compared
                                        // bytes.
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 30 && revBuf[27] == 0xF8 && ((revBuf[28] != tmpParam.bytParam1 || revBuf[29] != tmpParam.bytParam2) || revBuf[30] != tmpParam.bytParam3))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 29 && revBuf[27] != 0xF8 && ((revBuf[27] != tmpParam.bytParam1 || revBuf[28] != tmpParam.bytParam2) || revBuf[29] != tmpParam.bytParam3))
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {

                                            if (revBuf.Length > 28 && revBuf[25] == 0xF8 && (revBuf[26] != tmpParam.bytParam1 || revBuf[27] != tmpParam.bytParam2 || revBuf[28] != tmpParam.bytParam3))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 27 && revBuf[25] != 0xF8 && (revBuf[25] != tmpParam.bytParam1 || revBuf[26] != tmpParam.bytParam2 || revBuf[27] != tmpParam.bytParam3))
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (tmpParam.IsCheckParam4)
                                    {
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 31 && revBuf[27] == 0xF8 && ((revBuf[28] != tmpParam.bytParam1 || revBuf[29] != tmpParam.bytParam2 || revBuf[30] != tmpParam.bytParam3) || revBuf[31] != tmpParam.bytParam4))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 30 && revBuf[27] != 0xF8 && ((revBuf[27] != tmpParam.bytParam1 || revBuf[28] != tmpParam.bytParam2 || revBuf[29] != tmpParam.bytParam3) || revBuf[30] != tmpParam.bytParam4))
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (revBuf.Length > 29 && revBuf[25] == 0xF8 && ((revBuf[26] != tmpParam.bytParam1 || revBuf[27] != tmpParam.bytParam2 || revBuf[28] != tmpParam.bytParam3) || revBuf[29] != tmpParam.bytParam4))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 28 && revBuf[25] != 0xF8 && ((revBuf[25] != tmpParam.bytParam1 || revBuf[26] != tmpParam.bytParam2 || revBuf[27] != tmpParam.bytParam3) || revBuf[28] != tmpParam.bytParam4))
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else if (tmpParam.IsCheckParam5)
                                    {
                                        if (isBig)
                                        {
                                            if (revBuf.Length > 32 && revBuf[27] == 0xF8 && ((revBuf[28] != tmpParam.bytParam1 || revBuf[29] != tmpParam.bytParam2 || revBuf[30] != tmpParam.bytParam3 || revBuf[31] != tmpParam.bytParam4) || revBuf[32] != tmpParam.bytParam5))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 31 && revBuf[27] != 0xF8 && ((revBuf[27] != tmpParam.bytParam1 || revBuf[28] != tmpParam.bytParam2 || revBuf[29] != tmpParam.bytParam3 || revBuf[30] != tmpParam.bytParam4) || revBuf[31] != tmpParam.bytParam5))
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (revBuf.Length > 30 && revBuf[25] == 0xF8 && ((revBuf[26] != tmpParam.bytParam1 || revBuf[27] != tmpParam.bytParam2 || revBuf[28] != tmpParam.bytParam3 || revBuf[29] != tmpParam.bytParam4) || revBuf[30] != tmpParam.bytParam5))
                                            {
                                                continue;
                                            }
                                            if (revBuf.Length > 29 && revBuf[25] != 0xF8 && ((revBuf[25] != tmpParam.bytParam1 || revBuf[26] != tmpParam.bytParam2 || revBuf[27] != tmpParam.bytParam3 || revBuf[28] != tmpParam.bytParam4) || revBuf[29] != tmpParam.bytParam5))
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    // Each released waiter gets its own clone, so several waiters
                                    // for the same reply do not share a buffer.
                                    tmpParam.myAppSession = session.Clone();
                                    tmpParam.watiforResponse = false;
                                }
                            }
                        }
                    }
                    // The original session is disposed after routing; every queue and waiter above
                    // holds a clone, not this object.
                    session.Dispose();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }



        /// <summary>
        /// 关闭socket
        /// </summary>
        private static void closehjSocket()
        {
            try
            {
                // Shuts down and closes the main socket when it is bound, then closes the
                // RowSocket; errors are discarded.
                if (hjSocket != null && hjSocket.IsBound)
                {
                    try { hjSocket.Shutdown(SocketShutdown.Both); } catch { }
                    hjSocket.Close();
                }
                if (row != null) row.Close();
            }
            catch
            { }
        }
        private static void CloseHotelSocket()
        {
            // Hotel socket counterpart, which leaves the RowSocket alone.
            if (HotelSocket == null) return;
            try
            {
                if (HotelSocket != null && HotelSocket.IsBound)
                {
                    try { HotelSocket.Shutdown(SocketShutdown.Both); } catch { }
                    HotelSocket.Close();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Recreates both UDP sockets on the local IP (ports 6000 and 6008), waiting three seconds
        /// after closing each existing one. On any failure hjSocket is set to null, a hint dialog
        /// is shown, and the port check form opens when its check finds rows. StartReceive runs in
        /// both cases.
        /// </summary>
        public static void IniTheSocket()
        {
            try
            {
                if (hjSocket != null)
                {
                    closehjSocket();
                    // Blocks the caller for three seconds before the port is bound again.
                    Thread.Sleep(3000);
                }
                hjSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Broadcast must be enabled, because gateway searches send to the broadcast
                // address through this socket.
                hjSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                // IPAddress.Parse throws if CommonHelper.myLocalIP is not a valid address, which
                // also lands in the catch.
                EndPoint point = new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), 6000);
                hjSocket.Bind(point);
                if (HotelSocket != null)
                {
                    CloseHotelSocket();
                    Thread.Sleep(3000);
                }
                HotelSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                point = new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), 6008);
                HotelSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                HotelSocket.Bind(point);
            }
            catch
            {
                hjSocket = null;
                // The message text is entry 5 of the shared language list.
                FrmHint frmhint = new FrmHint(ControlCommonCscont.myLanguageList[5].CurrentDisplay, DialogResult.OK);
                frmhint.ShowDialog();
                FrmCheckUDP frmCheckUDP = new FrmCheckUDP();
                frmCheckUDP.checkUDPPort();
                if (frmCheckUDP.dgvPro.RowCount > 0)
                {
                    frmCheckUDP.ShowDialog();
                }
            }
            // Runs even after a failed bind; with hjSocket null, StartReceive posts no UDP
            // receives and relies on the RowSocket alone.
            StartReceive();
        }
        /// <summary>
        /// 转为字符串
        /// </summary>
        /// <param name="InBytes"></param>
        /// <returns></returns>
        public static string ByteToString(byte[] InBytes)
        {
            // Hex dump with each byte as two uppercase digits and a trailing space: {0x0A, 0xFF}
            // gives "0A FF ". Null input gives null, and an empty array gives an empty string.
            if (InBytes == null)
                return null;
            if (InBytes.Length <= 0)
                return string.Empty;
            string StringOut = "";//定义要返回的字符串
            foreach (byte InByte in InBytes)
            {
                StringOut = StringOut + String.Format("{0:X2} ", InByte);
                //转化字符串为16进制
            }
            return StringOut;
        }
        /// <summary>
        /// Frames one packet without sending it. The 16-byte header holds four octets of the local
        /// IP, the ten-byte marker and 0xAA 0xAA. Then come the length byte, this program's subnet,
        /// device and device type, the command, the target, the payload and, for small packets
        /// only, two checksum bytes. A null dataPack counts as an empty payload.
        /// </summary>
        public static byte[] PackAndSend(byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsBigPack)
        {
            byte[] tmpSendBuf = null;
            // Construct  pack  head
            byte[] headBuf = new byte[16];
            // The local IP string must be dotted with four numeric parts; each octet is parsed
            // separately, and a non-number throws.
            headBuf[0] = (byte.Parse(CommonHelper.myLocalIP.Split('.')[0].ToString()));
            headBuf[1] = (byte.Parse(CommonHelper.myLocalIP.Split('.')[1].ToString()));
            headBuf[2] = (byte.Parse(CommonHelper.myLocalIP.Split('.')[2].ToString()));
            headBuf[3] = (byte.Parse(CommonHelper.myLocalIP.Split('.')[3].ToString()));

            byte[] headFlag = Encoding.Default.GetBytes("HDLMIRACLE");
            // Exactly ten bytes are copied to offsets 4-13, the same span RevBuf compares.
            Array.Copy(headFlag, 0, headBuf, 4, 10);

            headBuf[14] = 0xAA;
            headBuf[15] = 0xAA;

            // Construct  data
            byte[] dataBuf = new byte[9];
            //源地址
            dataBuf[1] = CsConst.mbytLocalSubNetID;
            dataBuf[2] = CsConst.mbytLocalDeviceID;
            // The device type is big-endian: 300 becomes 1 and 44.
            dataBuf[3] = Convert.ToByte(CsConst.mintLocalDeviceType / 256);
            dataBuf[4] = Convert.ToByte(CsConst.mintLocalDeviceType % 256);
            //操作码
            dataBuf[5] = Convert.ToByte(command / 256);
            dataBuf[6] = Convert.ToByte(command % 256);
            //目标地址
            dataBuf[7] = DesSubID;
            dataBuf[8] = DesDevID;

            int len = 0;
            if (dataPack != null) len = dataPack.Length;

            byte[] realyBytes = null;

            if (!blnIsBigPack)
            {
                // For small packets the length byte counts itself through the checksum, len+11: a
                // 2-byte payload gives 13 and a 29-byte datagram. Payloads over 244 bytes would
                // wrap the byte cast, so larger data needs the big form.
                dataBuf[0] = (byte)(len + 9 + 2);
                realyBytes = new byte[len + 9 + 2];
                dataBuf.CopyTo(realyBytes, 0);
                if (len > 0) Array.Copy(dataPack, 0, realyBytes, 9, len);
                // Pack_crc gets the packet without its last two bytes, which are the checksum
                // slots.
                Pack_crc(realyBytes, realyBytes.Length - 2);
            }
            else if (blnIsBigPack)
            {
                // Big packets carry 255 in the length byte, the payload length as two bytes at
                // 9-10 and the payload from 11, with no checksum. A 300-byte payload gives 1 and
                // 44.
                dataBuf[0] = 255;
                realyBytes = new byte[len + 9 + 2];
                dataBuf.CopyTo(realyBytes, 0);
                realyBytes[9] = Convert.ToByte(len / 256);
                realyBytes[10] = Convert.ToByte(len % 256);
                if (len > 0) Array.Copy(dataPack, 0, realyBytes, 11, len);
            }
            //头和数据包合并成一个新的包
            tmpSendBuf = new byte[realyBytes.Length + 16];
            // The final datagram is the header plus the packet, 16 + len + 11 bytes in either
            // form.
            headBuf.CopyTo(tmpSendBuf, 0);
            Array.Copy(realyBytes, 0, tmpSendBuf, 16, realyBytes.Length);
            return tmpSendBuf;
        }
        private static void StartReceive()
        {

            // The RowSocket object is created once and reused, and each call runs
            // CreateAndBindSocket on it again.
            if (row == null)
            {
                row = new RowSocket();
            }
            // When CreateAndBindSocket returns false, the plain UDP receive loops start on both
            // sockets. When it returns true, this method starts no UDP receive, and inbound
            // traffic comes through row_OnPacketArrival. The handler is subscribed and Run is
            // called in both cases.
            if (!row.CreateAndBindSocket(CommonHelper.myLocalIP) && hjSocket != null)
            {
                StarAsyncDataReceive();
                StarAsyncDataReceiveForHotel();
            }
            row.OnPacketArrival += new RowSocket.PacketArrivedEventHandler(row_OnPacketArrival);
            row.Run();
        }

        /// <summary>
        /// 收到网络包的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void row_OnPacketArrival(object sender, RowSocket.PacketArrivedEventArgs e)
        {
            // Only UDP packets whose sender object is an AppSession and whose source is not this
            // machine's IP are examined, so this program's own sends are ignored.
            if (e.Protocol == "UDP" && sender is AppSession)
            {
                if (e.OriginationAddress != CommonHelper.myLocalIP)
                {
                    // Bus traffic is recognised by destination port 6000, 6006 or 6008, by source
                    // port 9999 or by a source equal to CsConst.myDestIP. Ports arrive as strings,
                    // so the comparisons are textual.
                    if (e.DestinationPort == "6000" || e.DestinationPort == "6006" || e.DestinationPort == "6008" || e.OriginationPort == "9999" || e.OriginationAddress == CsConst.myDestIP || (e.OriginationAddress == CsConst.myDestIP && e.DestinationPort == CsConst.myDesPort.ToString()))
                    {
                        // Source port 7624 is the port SendBufToHWminiGateway targets, and replies
                        // from it bypass RevBuf.
                        if (e.OriginationPort == "7624")
                        {
                            // Accepted as a search reply only when the data is longer than 43
                            // bytes, starts with 254, is at least as long as the little-endian
                            // length in bytes 1-2 and holds 0xA2 at byte 43. Bytes 1-2 of 0x30
                            // 0x00 require at least 48 bytes.
                            if ((sender as AppSession).BytesData != null && (sender as AppSession).BytesData.Length > 43 && (sender as AppSession).BytesData[0] == 254 && (sender as AppSession).BytesData.Length >= ((sender as AppSession).BytesData[1] + (sender as AppSession).BytesData[2] * 256) && (sender as AppSession).BytesData[43] == 0xA2)
                            {
                                UDPReceive.SearchQueue.Add((AppSession)sender);
                            }
                        }
                        else
                            RevBuf((AppSession)sender);
                    }
                    else if (e.DestinationPort == "8585")//knx协议搜索网关返回
                    {
                        // Port 8585 carries text replies made of header lines, a blank line and a
                        // body; text starting with hex is ignored.
                        var strContent = Encoding.UTF8.GetString((sender as AppSession).BytesData);
                        if (!strContent.StartsWith("hex"))
                        {
                            // Splitting on the blank line gives the header and body, and the first
                            // header line names the topic. For a search_reply the body is queued
                            // both to SearchQueue, with BytesData cleared and the body in
                            // strContext, and to KNXUDPReceive.
                            var tmp = strContent.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            tmp = tmp.Where(s => !string.IsNullOrEmpty(s)).ToList();
                            if (tmp.Count > 1)
                            {
                                var header = tmp[0];
                                var body = tmp[1];
                                var tmp1 = header.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                tmp1 = tmp1.Where(s => !string.IsNullOrEmpty(s)).ToList();
                                if(tmp1.Count>1)
                                {
                                    if (header != null && header.Trim() != "")
                                    {
                                        if (tmp1[0].Contains("custom/gateway/search_reply"))
                                        {
                                            (sender as AppSession).BytesData = null;
                                            (sender as AppSession).strContext = body;
                                            UDPReceive.SearchQueue.Add((AppSession)sender);
                                            KNXUDPReceive.SearchQueue.Add(body);
                                        }
                                        else if (tmp1[0].Contains("custom/gateway/edit_reply"))
                                        {
                                            // An edit reply only raises the success flag; its body
                                            // is not read.
                                            GateWayCommon.isModifyGatewayIPInfoSucceed = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 与系统三协议不同，此方式的数据会转发到一个新的socket给这个socket的所有线程
        /// </summary>
        /// <param name="dataPack"></param>
        /// <param name="command"></param>
        /// <param name="DesSubID"></param>
        /// <param name="DesDevID"></param>
        /// <param name="blnIsbig"></param>
        /// <param name="strIP"></param>
        /// <param name="Port"></param>
        /// <returns></returns>
        public static bool AddBufToSndListWithIPAndPot(byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, string strIP, int Port)
        {
            // Sends one packet to an explicit IP and port without waiting for a reply; an empty IP
            // or port 0 falls back to CsConst.myDestIP and CsConst.myDesPort. Only an exception
            // from PackAndSend makes it return false, since SendBufToRemote handles its own
            // errors.
            bool isSendOk = true;
            try
            {
                if (strIP == null || strIP == "")
                    strIP = CsConst.myDestIP;
                if (Port == 0)
                    Port = CsConst.myDesPort;
                byte[] tmpSendBuf = PackAndSend(dataPack, command, DesSubID, DesDevID, blnIsbig);
                // 开始发送
                SendBufToRemote(tmpSendBuf, strIP, Port, false);
            }
            catch
            {
                isSendOk = false;
            }
            return isSendOk;
        }
        public static bool AddBufToSndList(byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, string strIP, bool isHotelSend = false)
        {
            // Fire-and-forget overload: sends once to strIP, choosing the hotel port through the
            // three-argument SendBufToRemote, and always returns true.
            byte[] tmpSendBuf = PackAndSend(dataPack, command, DesSubID, DesDevID, blnIsbig);
            SendBufToRemote(tmpSendBuf, strIP, isHotelSend);
            return true;
        }

        /// <summary>
        /// The overloads from here up to the full version only fill defaults: the device's DeviceIP
        /// when a device is passed, no fast check, and all check flags and params cleared unless
        /// the signature names them.
        /// </summary>
        public static bool AddBufToSndList(int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, DeviceBasic device, bool isHotelSend = false)
        {
            byte[] buff = null;
            return AddBufToSndList(ref buff, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, (device != null ? device.DeviceIP : ""), device, isHotelSend);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, DeviceBasic device, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, (device != null ? device.DeviceIP : ""), device, isHotelSend);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, bool isCheckF5orF8, DeviceBasic device, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, (device != null ? device.DeviceIP : ""), device, isHotelSend, isCheckF5orF8, false, false, false, false, false, 0, 0, 0, 0, 0);
        }
        public static bool AddBufToSndList(int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isHotelSend = false)
        {
            byte[] buff = null;
            return AddBufToSndList(ref buff, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isCheckF5orF8, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend, isCheckF5orF8, false, false, false, false, false, 0, 0, 0, 0, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isCheckParam1, byte bytParam1, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend, false, isCheckParam1, false, false, false, false, bytParam1, 0, 0, 0, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isCheckParam2, byte bytParam1, byte bytParam2, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend, false, false, isCheckParam2, false, false, false, bytParam1, bytParam2, 0, 0, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isCheckParam3, byte bytParam1, byte bytParam2, byte bytParam3, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend, false, false, false, isCheckParam3, false, false, bytParam1, bytParam2, bytParam3, 0, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireles, string strIP, DeviceBasic device, bool isCheckParam4, byte bytParam1, byte bytParam2, byte bytParam3, byte bytParam4, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireles, false, strIP, device, isHotelSend, false, false, false, false, isCheckParam4, false, bytParam1, bytParam2, bytParam3, bytParam4, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireless, bool isFastCheck, string strIP, DeviceBasic device, bool isHotelSend = false)
        {
            return AddBufToSndList(ref dataPack, command, DesSubID, DesDevID, blnIsbig, blnIsShowMessage, isReSend, isWireless, isFastCheck, strIP, device, isHotelSend, false, false, false, false, false, false, 0, 0, 0, 0, 0);
        }
        public static bool AddBufToSndList(ref byte[] dataPack, int command, byte DesSubID, byte DesDevID, bool blnIsbig, bool blnIsShowMessage, bool isReSend, bool isWireless, bool isFastCheck, string strIP, DeviceBasic device, bool isHotelSend, bool isCheckF5orF8, bool IsCheckParam1, bool IsCheckParam2, bool IsCheckParam3, bool IsCheckParam4, bool IsCheckParam5, byte bytParam1, byte bytParam2, byte bytParam3, byte bytParam4, byte bytParam5)
        {
            // Devices set to read their default config or added offline are not contacted when a
            // reply is expected; dataPack becomes 1200 zero bytes and the call reports success.
            if (isReSend && device != null && (device.isReadDefaultConfig || device.DeviceAddType == CommonEnum.DeviceAddType.OffLineAdd))
            {
                dataPack = new byte[1200];//假装读取成功
                return true;
            }
            // A command equal to UnknownBusCommand.NotShown is rejected with the exception
            // UnknownBusCommand.For builds, before anything is registered or sent. It is thrown
            // outside the try block, so it reaches the caller.
            if (command == UnknownBusCommand.NotShown) throw UnknownBusCommand.For(UnknownBusCommand.LastNamed);
            bool isSucceed = false;
            try
            {
                // Hotel routing is forced for devices whose type is in the hotel host module list
                // and for HotelGatewayStruct and UpgradeSensor devices.
                if (device != null && HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(device.DeviceType) || device is HotelGatewayStruct || device is UpgradeSensor) isHotelSend = true;
                WaitSession tmpParam = null;
                int tmprepply = CsConst.replytimes;
                int tmpspan = CsConst.replySpanTimes;
                if (isReSend)
                {
                    // The reply is expected as the next command number, so 0x1234 waits for
                    // 0x1235; 8336 is special-cased to wait for 8349.
                    int cmd = command + 1;
                    if (command == 8336) cmd = 8349;
                    if (myWaitParam.Count > 0)
                    {
                        foreach (WaitSession tmpItems in myWaitParam)
                        {
                            // An existing waiter with the same reply command, target address,
                            // check mode and params is reused and set waiting again, so repeated
                            // calls for the same request do not grow myWaitParam.
                            if (tmpItems != null && tmpItems.waitCommand == cmd && tmpItems.waitNetid == DesSubID && tmpItems.waitDevid == DesDevID && tmpItems.isCheckF5orF8 == isCheckF5orF8 && tmpItems.IsCheckParam1 == IsCheckParam1 && tmpItems.IsCheckParam2 == IsCheckParam2 && tmpItems.IsCheckParam3 == IsCheckParam3 && tmpItems.IsCheckParam4 == IsCheckParam4 && tmpItems.IsCheckParam5 == IsCheckParam5 && tmpItems.bytParam1 == bytParam1 && tmpItems.bytParam2 == bytParam2 && tmpItems.bytParam3 == bytParam3 && tmpItems.bytParam4 == bytParam4 && tmpItems.bytParam5 == bytParam5)
                            {
                                tmpParam = tmpItems;
                                tmpParam.watiforResponse = true;
                                break;
                            }
                        }
                    }
                    if (tmpParam == null)
                    {
                        tmpParam = new WaitSession();
                        tmpParam.waitCommand = cmd;
                        tmpParam.waitNetid = DesSubID;
                        tmpParam.waitDevid = DesDevID;
                        tmpParam.watiforResponse = true;
                        tmpParam.isCheckF5orF8 = isCheckF5orF8;
                        tmpParam.IsCheckParam1 = IsCheckParam1;
                        tmpParam.IsCheckParam2 = IsCheckParam2;
                        tmpParam.IsCheckParam3 = IsCheckParam3;
                        tmpParam.IsCheckParam4 = IsCheckParam4;
                        tmpParam.IsCheckParam5 = IsCheckParam5;
                        tmpParam.bytParam1 = bytParam1;
                        tmpParam.bytParam2 = bytParam2;
                        tmpParam.bytParam3 = bytParam3;
                        tmpParam.bytParam4 = bytParam4;
                        tmpParam.bytParam5 = bytParam5;
                        if (myWaitParam.Count < 0) myWaitParam = new ObservableCollection<WaitSession>();
                        myWaitParam.Add(tmpParam);
                    }
                }
                // Wireless sends use span 500 and 12 attempts, and fast checks use span 500 and 5
                // attempts. Otherwise CsConst.replytimes and CsConst.replySpanTimes apply, with
                // the span measured by CommonFunction.Compare.
                if (isWireless)
                {
                    tmpspan = 500;
                    tmprepply = 12;
                }
                else if (isFastCheck)
                {
                    tmpspan = 500;
                    tmprepply = 5;
                }
                int sendCnt = 1;
                // Packed once, then re-sent unchanged on each attempt.
                byte[] tmpSendBuf = PackAndSend(dataPack, command, DesSubID, DesDevID, blnIsbig);
                bool isTimeout = true;
                // Each pass sends once and spins until the reply arrives or the span elapses. With
                // 3 attempts, sends happen at counts 1, 2 and 3; count 4 then exceeds 3, and false
                // is returned with the waiter still in myWaitParam.
                while (isTimeout)
                {
                    if (sendCnt > tmprepply)
                    {
                        return false;
                    }
                    isTimeout = false;
                    // Only hotel sends with a non-empty strIP use that IP; every other send goes
                    // to CsConst.myDestIP.
                    SendBufToRemote(tmpSendBuf, (isHotelSend && strIP != "") ? strIP : CsConst.myDestIP, isHotelSend);
                    DateTime startTime = DateTime.Now;
                    DateTime endTime = DateTime.Now;
                    // Busy-waits on the flag that DealWithRevDatas clears from the receive thread.
                    // Without isReSend, tmpParam is null, so the loop is skipped and the packet is
                    // sent only once.
                    while (tmpParam != null && tmpParam.watiforResponse)
                    {
                        if (!isReSend)
                        {
                            break;
                        }
                        endTime = DateTime.Now;
                        var a = CommonFunction.Compare(endTime, startTime);
                        if (a >= tmpspan)
                        {
                            sendCnt++;
                            isTimeout = true;
                            break;
                        }
                    }
                }
                // On a reply, dataPack is replaced by the whole reply packet including its 16-byte
                // header, the waiter is removed and disposed, and the device is marked online.
                // Without isReSend this block cannot run, so such calls return false after
                // sending.
                if (tmpParam != null && !tmpParam.watiforResponse && tmpParam.myAppSession != null)
                {
                    dataPack = tmpParam.myAppSession.BytesData;
                    isSucceed = true;
                    if (myWaitParam.Contains(tmpParam))
                        myWaitParam.Remove(tmpParam);
                    if (device != null) device.DeviceOnlineStatus = true;
                    tmpParam.Dispose();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                isSucceed = false;
            }
            return isSucceed;
        }
        /// <summary>
        /// Aes加密
        /// </summary>
        /// <param name="toEncryptArray">需要加密的明文字节</param>
        /// <param name="key">加密密钥</param>
        /// <returns></returns>
        public static byte[] AesEncryptByte(byte[] toEncryptArray, string key)
        {
            // AES in CBC mode with PKCS7 padding, using the UTF-8 bytes of key as both key and IV.
            // With the default 128-bit block, the key string must encode to exactly 16 bytes for
            // the IV to be accepted. Errors are not caught here.
            RijndaelManaged rDel = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                IV = Encoding.UTF8.GetBytes(key),
                Mode = System.Security.Cryptography.CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        }
        /// <summary>
        /// 驱动文件 (.zip_sec / .hdlipk_sec) 解密，密钥取自设置 CsConst.DriverFileAesKey；未设置时返回 null
        /// </summary>
        public static byte[] AesDecryptByte(byte[] toEncryptArray)
        {
            // Returns null when no driver file key is configured; otherwise decrypts with that
            // key.
            return string.IsNullOrEmpty(CsConst.DriverFileAesKey) ? null : AesDecryptByte(toEncryptArray, CsConst.DriverFileAesKey);
        }
        public static byte[] AesDecryptByte(byte[] toEncryptArray, string key)
        {
            // Uses the same scheme as AesEncryptByte. A wrong key, bad padding or a key of the
            // wrong length yields null instead of an exception, and the MQTT handler treats null
            // as a dropped message.
            try
            {
                RijndaelManaged rDel = new RijndaelManaged
                {
                    Key = Encoding.UTF8.GetBytes(key),
                    IV = Encoding.UTF8.GetBytes(key),
                    Mode = System.Security.Cryptography.CipherMode.CBC,
                    Padding = PaddingMode.PKCS7
                };
                ICryptoTransform cTransform = rDel.CreateDecryptor();
                return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 发送buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="ip"></param>
        private static void SendBufToRemote(byte[] buf, string ip, bool isHoteleSend)
        {
            // Chooses the port: hotel sends in local mode go to 6006, and everything else goes to
            // CsConst.myDesPort. No topic is passed, so MQTT sends from here take the bare bus
            // path.
            if (isHoteleSend)
            {
                if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.Local)
                {
                    SendBufToRemote(buf, ip, 6006, isHoteleSend);
                }
                else
                {
                    SendBufToRemote(buf, ip, CsConst.myDesPort, isHoteleSend);
                }
            }
            else
                SendBufToRemote(buf, ip, CsConst.myDesPort, isHoteleSend);
        }
        /// <summary>
        /// 发送Mini网关的算法
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="ip"></param>
        public static void SendBufToHWminiGateway(byte[] buf, string ip)
        {
            // Always uses the main UDP socket and port 7624, even in MQTT mode, and skips packet
            // capture. It throws if hjSocket is null.
            EndPoint point = new IPEndPoint(IPAddress.Parse(ip), 7624);
            hjSocket.BeginSendTo(buf, 0, buf.Length, SocketFlags.None, point, new AsyncCallback(OnEndSendCallback), "Ok");
        }
        /// <summary>
        /// 根据远程或是本地发送buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public static void SendBufToRemote(byte[] buf, string ip, int port, bool isHoteleSend, string strTopic = "")
        {
            try
            {
                // Capture records the plaintext buffer, because the MQTT encryption below produces
                // a new array rather than changing this one.
                if (CsConst.MyBlnCapture)
                {
                    AppSession CloneMe = new AppSession();
                    CloneMe.BytesData = buf;
                    CloneMe.ReceiveLength = buf.Length;
                    CloneMe.ReceivedTime = DateTime.Now;
                    UDPReceive.CaptureList.Enqueue(CloneMe);
                }
                // In MQTT mode, ip, port and isHoteleSend are ignored.
                if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
                {
                    if (strTopic != "")
                    {
                        byte[] toEncryptArray = buf;
                        // With a topic, the buffer gets a text header: a 20-byte buffer for topic
                        // t becomes Topic:t, Length:20, a blank line and the buffer. The whole
                        // frame is then encrypted and published to sRENVETOLinkSendTopic with
                        // at-least-once delivery.
                        var strTopic1 = "Topic:" + strTopic + "\r\nLength:" + buf.Length.ToString() + "\r\n\r\n";
                        var bytesTopic = Encoding.UTF8.GetBytes(strTopic1);
                        toEncryptArray = new byte[bytesTopic.Length + buf.Length];
                        bytesTopic.CopyTo(toEncryptArray, 0);
                        Array.Copy(buf, 0, toEncryptArray, bytesTopic.Length, buf.Length);
                        toEncryptArray = AesEncryptByte(toEncryptArray, CsConst.CurrentRemoteGateway.aesKey);
                        var message2 = new MqttApplicationMessage();
                        message2.Topic = sRENVETOLinkSendTopic;
                        message2.Payload = toEncryptArray;
                        message2.QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce;
                        message2.Retain = false;
                        mqttClient.PublishAsync(message2);
                    }
                    else
                    { 
                        // Before the first bare bus packet after sign-in, an encrypted JSON edit
                        // that enables the buspro driver is published to sRemoteEditTopic, stamped
                        // with CommonFunction.ConvertDateTimeLong13.
                        if (isSendRemotEidtEnable)
                        {
                            isSendRemotEidtEnable = false;
                            EditRemoteConfig editRemoteConfig = new EditRemoteConfig();
                            editRemoteConfig.driver_name = "buspro";
                            editRemoteConfig.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                            editRemoteConfig.enable = "enable";
                            JsonSerializerSettings jsetting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                            string strNew = JsonConvert.SerializeObject(editRemoteConfig, Newtonsoft.Json.Formatting.None, jsetting);
                            byte[] aaEdit = System.Text.Encoding.UTF8.GetBytes(strNew);
                            aaEdit = AesEncryptByte(aaEdit, CsConst.CurrentRemoteGateway.aesKey);
                            var messageEdit = new MqttApplicationMessage();
                            messageEdit.Topic = sRemoteEditTopic;
                            messageEdit.Payload = aaEdit;
                            messageEdit.QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce;
                            messageEdit.Retain = false;
                            mqttClient.PublishAsync(messageEdit);
                        }
                        //发布数据
                        buf = AesEncryptByte(buf, CsConst.CurrentRemoteGateway.aesKey);
                        // The encrypted packet goes to the new bus topic and, as the same bytes,
                        // to the old one; neither publish is awaited.
                        var message = new MqttApplicationMessage();
                        message.Topic = HDLUDP.sSendBusTopic;
                        message.Payload = buf;
                        message.QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce;
                        message.Retain = false;
                        mqttClient.PublishAsync(message);

                        var message1 = new MqttApplicationMessage();
                        message1.Topic = HDLUDP.sSendBusOldTopic;
                        message1.Payload = buf;
                        message1.QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce;
                        message1.Retain = false;
                        mqttClient.PublishAsync(message1);
                    }
                }
                else
                {
                    // Local mode builds a fresh endpoint each time, and the send completes
                    // asynchronously. An unparsable ip throws and is logged below.
                    if (isHoteleSend)
                    {
                        EndPoint point = new IPEndPoint(IPAddress.Parse(ip), port);
                        HotelSocket.BeginSendTo(buf, 0, buf.Length, SocketFlags.None, point, new AsyncCallback(HotelOnEndSendCallback), "Ok");
                    }
                    else
                    {
                        EndPoint point = new IPEndPoint(IPAddress.Parse(ip), port);
                        hjSocket.BeginSendTo(buf, 0, buf.Length, SocketFlags.None, point, new AsyncCallback(OnEndSendCallback), "Ok");
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 设备搜索的代码
        /// </summary>
        /// <param name="GateWayCommonTmp"></param>
        public static void SearchAGateWay(GateWayCommon GateWayCommonTmp)
        {
            // Broadcasts a gateway search request and repeats it while replies arrive on the
            // receive paths. The request is JSON with id 0 and a timestamp, framed by
            // CreatFinalSendContent without encryption. It goes to both a multicast group and the
            // broadcast address on CommonHelper.GateWayGroupBroadcastPort.
            DateTime startTime;
            DateTime endTime;
            int sendCnt = 0;
            //发布数据（UPDATE）
            UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            topicObj.id = "0";
            topicObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            JsonSerializerSettings setting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string strJson = JsonConvert.SerializeObject(topicObj, Newtonsoft.Json.Formatting.None, setting);
            var searchGatewayTopic = GateWayCommon.searchGatewayTopic;
            byte[] tmpSendBuf = CreatFinalSendContent(searchGatewayTopic, strJson, false, "");

            startTime = DateTime.Now;
            endTime = DateTime.Now;
            SendBufToRemote(tmpSendBuf, "239.0.168.188", CommonHelper.GateWayGroupBroadcastPort, false);
            SendBufToRemote(tmpSendBuf, "255.255.255.255", CommonHelper.GateWayGroupBroadcastPort, false);
            // Spins on the clock, re-sending whenever CommonFunction.Compare reports 200 or more
            // since the last send. sendCnt runs 1 through 6, so there are seven rounds in all
            // unless GateWayCommonTmp.isStopSearchGateway ends the search early.
            while (sendCnt <= 5)
            {
                if (GateWayCommonTmp.isStopSearchGateway) return;
                endTime = DateTime.Now;
                var a = CommonFunction.Compare(endTime, startTime);
                if (a >= 200)
                {
                    sendCnt++;
                    startTime = DateTime.Now;
                    endTime = DateTime.Now;
                    SendBufToRemote(tmpSendBuf, "239.0.168.188", CommonHelper.GateWayGroupBroadcastPort, false);
                    SendBufToRemote(tmpSendBuf, "255.255.255.255", CommonHelper.GateWayGroupBroadcastPort, false);
                }
            }

        }

        /// <summary>
        /// 此方法是获取最终的可发送给对方的内容
        /// </summary>
        /// <param name="sTopic">topic</param>
        /// <param name="sJson">json内容</param>
        /// <param name="isLoacalScurity"></param>
        /// <param name="straeskey"></param>
        /// <returns></returns>
        public static byte[] CreatFinalSendContent(string sTopic, string sJson, bool isLoacalScurity = false , string straeskey = "")
        {
            // Builds the wire form of a gateway command: the JSON as UTF-8, encrypted only when
            // isLoacalScurity is set and a key is given. In MQTT mode the body is returned as is.
            // Otherwise a text header is added: a 12-byte body for topic t becomes Topic:t,
            // Length:12, a blank line and the body. The length counts body bytes after any
            // encryption.
            byte[] finalResult = null;
            byte[] buff = Encoding.UTF8.GetBytes(sJson);
            if (isLoacalScurity && straeskey!="")
            {
                buff = AesEncryptByte(buff, straeskey);
            }
            if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
            {
                finalResult = buff;
            }
            else
            {
                var strTopic1 = "Topic:" + sTopic + "\r\nLength:" + buff.Length.ToString() + "\r\n\r\n";
                var bytesTopic = Encoding.UTF8.GetBytes(strTopic1);
                finalResult = new byte[bytesTopic.Length + buff.Length];
                bytesTopic.CopyTo(finalResult, 0);
                Array.Copy(buff, 0, finalResult, bytesTopic.Length, buff.Length);
            }
            return finalResult;
        }

        /// <summary>
        /// Payload of the one-time remote config edit. It is serialized with nulls omitted, so its
        /// JSON field names are exactly these property names.
        /// </summary>
        private class EditRemoteConfig
        {
            public string driver_name { get; set; }
            public string time_stamp { get; set; }
            public string enable { get; set; }
        }
    }
}

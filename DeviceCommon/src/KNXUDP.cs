/*
 * Sends and receives gateway traffic over one shared static UDP socket, plus either an MQTT broker
 * or a per-gateway TCP connection depending on CsConst.myRemoteConnecType. IniTheSocket must run
 * first: it binds the socket and, through StartReceive, starts either the RowSocket listener or an
 * asynchronous receive loop. SearchAGateWay sends search requests to two addresses, and
 * row_OnPacketArrival puts the body of each search reply into KNXUDPReceive.SearchQueue.
 * FinalTcpSendArray picks the topic and gateway id, then sends through TcpSendData and busy-waits
 * on a WaitSession kept in the shared myWaitParam list, retrying and possibly restarting without
 * the local secret.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CommonUserControl;

using MQTTnet;

namespace DeviceCommon
{
    /// <summary>
    /// All members are static, so every caller shares one socket, one RowSocket and one
    /// pending-wait list.
    /// </summary>
    public class KNXUDP
    {
        /// <summary>
        /// Bound by IniTheSocket to myLocalIP on GateWayGroupBroadcastPort; used for both the
        /// receive loop and SendBufToRemote.
        /// </summary>
        private static Socket hjSocket;
        #region 主要通信函数
        /// <summary>
        /// Completes a send started by SendBufToRemote and discards any error, because the sender
        /// never waits for the result.
        /// </summary>
        private static void OnEndSendCallback(IAsyncResult iar)
        {
            try
            {
                if (hjSocket != null)
                    hjSocket.EndSendTo(iar);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Raw listener created by StartReceive; closehjSocket closes it together with hjSocket.
        /// </summary>
        private static RowSocket row = null;
        /// <summary>
        /// Completes one asynchronous receive, starts the next one, then passes the datagram to
        /// RevBuf.
        /// </summary>
        private static void OnRecvCallback(IAsyncResult ar)
        {
            if (hjSocket != null)
            {
                try
                {
                    if (ar.AsyncState is AppSession)
                    {
                        AppSession session = (AppSession)ar.AsyncState;

                        //结束当前的异步请求
                        //由BeginReceive返回的IAsyncResult实例ar中取出字节
                        session.ReceiveLength = session.WorkSocket.EndReceiveFrom(ar, ref session.UdpEndPoint);

                        // The session is stamped with the local time at which the datagram was
                        // completed.
                        session.ReceivedTime = DateTime.Now;
                        // The buffer is allocated at full Len_Receive_Buf size, so it is cut to
                        // the received count; a 40-byte datagram leaves a 40-element array.
                        session.BytesData = session.BytesData.Take(session.ReceiveLength).ToArray();
                        // The next receive is started before RevBuf runs, so a datagram that
                        // arrives during processing still has a pending receive.
                        StarAsyncDataReceive();
                        RevBuf(session);
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                    // After a socket error the loop is restarted only if the failed session still
                    // belongs to the current hjSocket, so a socket replaced by IniTheSocket is not
                    // read again.
                    AppSession failed = ar.AsyncState as AppSession;
                    if (ex is SocketException && failed != null && failed.WorkSocket == hjSocket)
                    {
                        try { StarAsyncDataReceive(); }
                        catch (Exception ex2) { Debug.WriteLine(ex2); }
                    }
                }
            }

        }
        /// <summary>
        /// Each receive gets its own AppSession and buffer, so a session handed to RevBuf is never
        /// overwritten by the next datagram.
        /// </summary>
        private static void StarAsyncDataReceive()
        {
            AppSession session = new AppSession();

            session.WorkSocket = hjSocket;
            // The any-address endpoint is a placeholder that EndReceiveFrom replaces with the
            // sender's address.
            session.UdpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            session.BytesData = new byte[CommonHelper.Len_Receive_Buf];

            //开始接收数据
            hjSocket.BeginReceiveFrom(session.BytesData, 0, session.BytesData.Length, SocketFlags.None,  ref session.UdpEndPoint,new AsyncCallback(OnRecvCallback), session);

        }
        /// <summary>
        /// Passes a datagram on only if it is at least 14 bytes and bytes 4 to 13 spell a fixed
        /// ten-character marker; anything else is dropped without notice.
        /// </summary>
        public static void RevBuf(AppSession session)
        {
            string hjStr = "HDLMIRACLE";
            if (session == null)
                return;
            if (session.BytesData == null)
                return;
            if (session.BytesData.Length < 14)
                return;
            // The marker is decoded with Encoding.Default, so the check depends on the system code
            // page for non-ASCII bytes.
            if (Encoding.Default.GetString(session.BytesData, 4, 10) == hjStr)
            {
                DealWithRevDatas(session);
            }
        }
        private static void DealWithRevDatas(AppSession session)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Errors are swallowed so that closing can run on a socket that is half-open or already
        /// closed; hjSocket keeps pointing at the closed object until IniTheSocket replaces it.
        /// </summary>
        private static void closehjSocket()
        {
            try
            {
                if (hjSocket != null && hjSocket.IsBound)
                {
                    // Shutdown can throw on a UDP socket that was never connected, so only that
                    // exception is ignored and Close still runs.
                    try { hjSocket.Shutdown(SocketShutdown.Both); }
                    catch (SocketException) { }
                    hjSocket.Close();
                }
                if (row != null)
                    row.Close();
            }
            catch { }
        }
        #endregion


        #region UDP通信
        /// <summary>
        /// Creates or rebuilds the broadcast UDP socket on the gateway group port, then starts
        /// receiving when isStartRawSocket is true.
        /// </summary>
        public static void IniTheSocket(bool isStartRawSocket = true)
        {
            try
            {
                if (hjSocket == null)
                {
                    hjSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // Broadcast must be enabled, or sending to the all-ones address in
                    // SearchAGateWay fails.
                    hjSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                    EndPoint ipep = new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), CommonHelper.GateWayGroupBroadcastPort);
                    hjSocket.Bind(ipep);
                }
                else
                {
                    // A rebuild first closes the old socket and the RowSocket, then waits 3000 ms
                    // before binding the same local endpoint again.
                    closehjSocket();
                    Thread.Sleep(3000);
                    hjSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    hjSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                    EndPoint ipep = new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), CommonHelper.GateWayGroupBroadcastPort);
                    hjSocket.Bind(ipep);
                }
            }
            catch
            {
                // On bind failure the socket is left null, and the user is shown a hint and then
                // the port-check form if it lists any rows.
                hjSocket = null;
                FrmHint fh = new FrmHint(ControlCommonCscont.myLanguageList[5].CurrentDisplay, DialogResult.OK);
                fh.ShowDialog();
                FrmCheckGateWayPort frmCheckGateWayPort = new FrmCheckGateWayPort();
                frmCheckGateWayPort.checkUDPPort();
                if (frmCheckGateWayPort.dgvPro.RowCount > 0)
                {
                    frmCheckGateWayPort.ShowDialog();
                }
            }
            // StartReceive runs even after a failed bind; in that case its fallback path returns
            // early because hjSocket is null.
            if(isStartRawSocket)
                StartReceive();
        }
        #endregion
        #region 辅助函数
        /// <summary>
        /// Formats each byte as two uppercase hex digits followed by a space, so {0x0A, 0xFF} gives
        /// "0A FF " with a trailing space; an empty array gives "" and null gives null.
        /// </summary>
        public static string ByteToString(byte[] InBytes)
        {
            if (InBytes == null)
                return null;
            else
            {
                string StringOut = "";
                for (int i = 0; i < InBytes.Length; i++)
                {
                    StringOut += string.Format("{0:X2} ", InBytes[i]);
                }
                return StringOut;
            }

        }
        #endregion
        #region 搜索新设备
        /// <summary>
        /// Prefers the RowSocket listener; if it cannot bind to myLocalIP, it starts the
        /// asynchronous hjSocket receive loop instead.
        /// </summary>
        static void StartReceive()
        {
            if (row == null)
            {
                row = new RowSocket();
            }
            if (!row.CreateAndBindSocket(CommonHelper.myLocalIP))
            {
                EndPoint ipep = new IPEndPoint(IPAddress.Any, 0);
                if (hjSocket == null)
                    return;
                StarAsyncDataReceive();
            }
            // The handler is added on every call, so calling StartReceive again on the same
            // RowSocket attaches it once more.
            row.OnPacketArrival += row_OnPacketArrival;
            row.Run();
        }
        /// <summary>
        /// Parses text packets framed as header lines, a blank line, then a body, the same layout
        /// TcpSendData builds, and queues the bodies of search replies.
        /// </summary>
        static void row_OnPacketArrival(object sender, RowSocket.PacketArrivedEventArgs e)
        {
            if (e.Protocol == "UDP")
            {
                AppSession session = sender as AppSession;
                if (sender == null) return;
                if (!(sender is AppSession)) return;
                string recvStr = Encoding.UTF8.GetString((sender as AppSession).BytesData);
                if (recvStr.StartsWith("hex"))
                {
                }
                else
                {
                    // The packet is split at the first blank-line separator and later ones; only
                    // the first two parts are used, so a body that itself contains a blank line is
                    // cut off.
                    List<string> strArray = recvStr.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    strArray = strArray.Where(s => !string.IsNullOrEmpty(s)).ToList();
                    if (strArray.Count > 1)
                    {
                        // For example "Topic:x\r\nLength:2\r\n\r\n{}" gives header
                        // "Topic:x\r\nLength:2" and body "{}".
                        string strHeader = strArray[0];
                        string strData = strArray[1];
                        List<string> strHeaders = strHeader.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        strHeaders = strHeaders.Where(s => !string.IsNullOrEmpty(s)).ToList();
                        // At least two header lines are required before the topic match is tried.
                        if (strHeaders.Count > 1)
                        {
                            if (strHeader != null && strHeader.Trim() != "")
                            {
                                //收到搜索回复
                                if (strHeader.Contains(GateWayCommon.searchGatewayResponseTopic))
                                {
                                    // Only the body is queued; readers of SearchQueue get JSON
                                    // without the topic header.
                                    KNXUDPReceive.SearchQueue.Add(strData);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Broadcasts the search request repeatedly; the loop sends 12 times in all, with a wait
        /// between sends and no wait after the last.
        /// </summary>
        public static void SearchAGateWay()
        {
            System.DateTime oldTime;
            System.DateTime newTime;
            int timefalg = 0;
            UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            topicObj.id = "0";
            topicObj.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            JsonSerializerSettings jsMode = new JsonSerializerSettings();
            jsMode.NullValueHandling = NullValueHandling.Ignore;
            string strSerirData = JsonConvert.SerializeObject(topicObj, Newtonsoft.Json.Formatting.None, jsMode);
            string strTopic = GateWayCommon.searchGatewayTopic;
            byte[] returnByte = HDLUDP.CreatFinalSendContent(strTopic, strSerirData);
            // Trace: timefalg starts at 0 and rises by one after each wait, so sends happen at
            // values 0 through 11 and the loop breaks after the send made at 11.
            while (true)
            {
                oldTime = System.DateTime.Now;
                newTime = System.DateTime.Now;
                // Each round sends the same bytes once to a multicast group and once to the
                // limited broadcast address.
                SendBufToRemote(returnByte, "239.0.168.188", CommonHelper.GateWayGroupBroadcastPort);
                SendBufToRemote(returnByte, "255.255.255.255", CommonHelper.GateWayGroupBroadcastPort);
                if (timefalg > 10)
                    break;

                // The inner loop spins without sleeping until CommonFunction.Compare reports 200
                // or more between now and the round's start.
                while (timefalg <= 10)
                {
                    newTime = System.DateTime.Now;
                    if (CommonFunction.Compare(newTime, oldTime) >= 200)
                    {
                        timefalg++;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Shared list of WaitSession objects; FinalTcpSendArray adds one per request and removes
        /// it once the request completes.
        /// </summary>
        public static ObservableCollection<WaitSession> myWaitParam = new ObservableCollection<WaitSession>();
        /// <summary>
        /// Sends a JSON body with no wait for a reply; the "gw_id" placeholder in the topic is
        /// replaced by strOid.
        /// </summary>
        public static void MQTTModeGetSlaveGatewayInfo(object JsonObj, string strTopic, string strOid)
        {
            JsonSerializerSettings jsMode = new JsonSerializerSettings();
            jsMode.NullValueHandling = NullValueHandling.Ignore;
            string strSerirData = "";
            if (JsonObj != null)
                strSerirData = JsonConvert.SerializeObject(JsonObj, Newtonsoft.Json.Formatting.None, jsMode);
            strTopic = strTopic.Replace("gw_id", strOid);
            byte[] ArayTmp = Encoding.UTF8.GetBytes(strSerirData);
            // No gateway is passed, so outside MQTT mode TcpSendData sends nothing for this call.
            TcpSendData(ArayTmp, strTopic, null, null, strOid);
        }
        /// <summary>
        /// Sends one request to a gateway and waits for its reply, returning true and setting
        /// strContext from the WaitSession when the request completes. With isCheckTimeOut false
        /// the first send counts as success.
        /// </summary>
        public static bool FinalTcpSendArray(ref string strContext, Socket socket, object JsonObj, string id, string strTopic, GateWayCommon GateWayCommonTmp, bool isCheckTimeOut=true,byte[] arayTmp=null)
        {
            // Reset before the RESTART label, so the flag set by the fallback below carries into
            // the restarted attempt.
            if (GateWayCommonTmp != null)
                GateWayCommonTmp.isUnlocalSecret = false;
        RESTART:
            bool resultBool = false;       
            JsonSerializerSettings jsMode = new JsonSerializerSettings();
            jsMode.NullValueHandling = NullValueHandling.Ignore;
            string strSerirData = "";
            if (JsonObj != null)
                strSerirData = JsonConvert.SerializeObject(JsonObj, Newtonsoft.Json.Formatting.None, jsMode);       
            string strgw_id = "0000000000000000";
            string strSendTopic = strTopic;
            string strOid = "";
            // The listed Zigbee topics all go out on the master down topic, unless the gateway is
            // a slave known to its project's master.
            if (strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.SearchNewDevice.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.GetDeviceInfo.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.GetDeviceStatus.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.SetWritableValue.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.GetDeviceBind.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.SetBind.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.RemoveBind.ToString() ||
                strTopic == DeviceCommon.Zigbee.ZigbeeEnum.ZigbeeTopDefine.ClearBindInfo.ToString())
            {
                strSendTopic = GateWayCommon.zigbeeMasterDown;
                if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
                {
                    // A slave gateway counts only if its project has a master gateway whose
                    // slaver_list holds the slave's device_mac and the slave has a non-empty oid.
                    if (GateWayCommonTmp != null && GateWayCommonTmp.objects.master == "false")
                    {
                        if (GateWayCommonTmp != null)
                        {
                            if (CsConst.myProjectList.Where(p => p.myDeviceList.Contains(GateWayCommonTmp)).Count() > 0)
                            {
                                ProjectStruct find = CsConst.myProjectList.Where(p => p.myDeviceList.Contains(GateWayCommonTmp)).FirstOrDefault();
                                if (find != null)
                                {
                                    if (find.myDeviceList.Where(p => p is GateWayCommon&&(p as GateWayCommon).objects.master=="true").Count() > 0)
                                    {
                                        GateWayCommon gateway = (GateWayCommon)find.myDeviceList.Where(p => p is GateWayCommon && (p as GateWayCommon).objects.master == "true").FirstOrDefault();
                                        if (GateWayCommonTmp.objects.oid != null && GateWayCommonTmp.objects.oid != "")
                                        {
                                            if (gateway.objects.slaver_list != null && gateway.objects.slaver_list.Where(p => p.device_mac == GateWayCommonTmp.objects.device_mac).Count() > 0)
                                            {
                                                // The slave's oid is added to the slave down topic,
                                                // so the Zigbee command goes straight to that slave.
                                                strSendTopic = GateWayCommon.zigbeeSlaveDown + GateWayCommonTmp.objects.oid;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For other topics the same slave check only records the oid; it then fills the
                // gw_id placeholder and makes TcpSendData also publish to the slave topic.
                if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
                {
                    if (GateWayCommonTmp != null && GateWayCommonTmp.objects.master == "false")
                    {
                        if (GateWayCommonTmp != null)
                        {
                            if (CsConst.myProjectList.Where(p => p.myDeviceList.Contains(GateWayCommonTmp)).Count() > 0)
                            {
                                ProjectStruct find = CsConst.myProjectList.Where(p => p.myDeviceList.Contains(GateWayCommonTmp)).FirstOrDefault();
                                if (find != null)
                                {
                                    if (find.myDeviceList.Where(p => p is GateWayCommon && (p as GateWayCommon).objects.master == "true").Count() > 0)
                                    {
                                        GateWayCommon gateway = (GateWayCommon)find.myDeviceList.Where(p => p is GateWayCommon && (p as GateWayCommon).objects.master == "true").FirstOrDefault();
                                        if (GateWayCommonTmp.objects.oid != null && GateWayCommonTmp.objects.oid != "")
                                        {
                                            if (gateway.objects.slaver_list != null && gateway.objects.slaver_list.Where(p => p.device_mac == GateWayCommonTmp.objects.device_mac).Count() > 0)
                                            {
                                                strOid = GateWayCommonTmp.objects.oid;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The local gateway id is the uppercased device_mac, or the MAC with its dots removed
            // when device_mac is empty; e.g. "AA.BB.CC" gives "AABBCC".
            strgw_id = GateWayCommonTmp.objects.device_mac.ToUpper();
            if (GateWayCommonTmp.objects.device_mac == "")
                strgw_id = GateWayCommonTmp.MAC.Replace(".", "");
            // The "hex" topic keeps its name and sends arayTmp as it stands, so no placeholder is
            // replaced for it.
            if (strTopic != "hex")
            {
                if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
                {
                    if (strOid != "")
                    {
                        strSendTopic = strSendTopic.Replace("gw_id", strOid);
                    }
                    else
                    {
                        // In MQTT mode, a topic with no slave oid is addressed to the current
                        // remote gateway.
                        strSendTopic = strSendTopic.Replace("gw_id", CsConst.CurrentRemoteGateway.gatewayId.ToString());
                    }
                }
                else
                    strSendTopic = strSendTopic.Replace("gw_id", strgw_id);
            }
            bool isEncrypt = false;
            // Local encryption is used only for a direct connection with isLocalEncrypt set to
            // "true"; MQTT traffic is encrypted later in TcpSendData.
            if (GateWayCommonTmp.objects.isLocalEncrypt != null && GateWayCommonTmp.objects.isLocalEncrypt == "true" && CsConst.myRemoteConnecType != CsConst.RemoteConnecType.MQTT)
                isEncrypt = true;
            string localSecret = "";
            if (isEncrypt)
            {
                GateWayCommonTmp.GetGatewaylocalSecret();
                // The secret is used only if it is present and has not been marked unusable by an
                // earlier failed attempt in this call.
                if (GateWayCommonTmp.localSecret!=null&&GateWayCommonTmp.localSecret!=""&&!GateWayCommonTmp.isUnlocalSecret)
                {
                    localSecret = GateWayCommonTmp.localSecret;
                }
            }
            byte[] returnByte = HDLUDP.CreatFinalSendContent(strSendTopic, strSerirData,isEncrypt,localSecret);

            if (strTopic == "hex")
                returnByte = arayTmp;
            WaitSession waitSession = null;
            myWaitParam.Clear();
            if (myWaitParam.Count > 0 && myWaitParam.Where(p => p != null && p.MessageID == id && ((p.gw_id != null && p.gw_id == strgw_id) || (p.strOid != null && p.strOid == strOid))).Count() > 0)
            {
                waitSession = myWaitParam.Where(p => p.MessageID == id).FirstOrDefault();
            }
            else
            {
                // A fresh WaitSession records the message id, the gateway ids, the MAC and the
                // topic, and the Zigbee device address when there is one.
                waitSession = new WaitSession();
                waitSession.MessageID = id;
                waitSession.gw_id = GateWayCommonTmp.objects.gatewayId;
                waitSession.strOid = strOid;
                waitSession.gw_idTmp = GateWayCommonTmp.gatewayIdTmp.ToString();
                waitSession.gw_mac = strgw_id;
                waitSession.gw_macTmp = GateWayCommonTmp.objects.device_mac;
                waitSession.strTopic = strTopic;
                if (JsonObj is GateWayCommon.ZigbeeOprationDataHeader)
                    waitSession.DeviceAddr = (JsonObj as GateWayCommon.ZigbeeOprationDataHeader).DeviceAddr;
                if (myWaitParam.Count < 0)
                    myWaitParam = new ObservableCollection<WaitSession>();
                myWaitParam.Add(waitSession);
            }
            // The gateway's byteList is cleared before sending.
            if (GateWayCommonTmp != null)
                GateWayCommonTmp.byteList.Clear();
            // The wait loop below ends early only if this flag becomes false.
            waitSession.watiforResponse = true;
            System.DateTime oldTime;
            System.DateTime newTime;
            // Up to four sends (i = 1 to 4), each followed by a wait of up to 2000 by
            // CommonFunction.Compare, a busy loop with no sleep.
            for (int i = 1; i < 5; i++)
            {
                TcpSendData(returnByte, strSendTopic, socket, GateWayCommonTmp, strOid);

                oldTime = System.DateTime.Now;
                newTime = System.DateTime.Now;
                if (isCheckTimeOut)
                {
                    while (waitSession != null && waitSession.watiforResponse)
                    {
                        newTime = System.DateTime.Now;
                        if (CommonFunction.Compare(newTime, oldTime) >= 2000)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    waitSession.watiforResponse = false;
                }
                // On completion the session leaves myWaitParam, its reply text is copied out, and
                // it is disposed, which also disposes its AppSession.
                if (waitSession != null && waitSession.watiforResponse == false)
                {
                    if (myWaitParam.Contains(waitSession))
                        myWaitParam.Remove(waitSession);
                    if (GateWayCommonTmp != null)
                        GateWayCommonTmp.isNeedSearchGatewayAfterChangeIP = false;
                    strContext = waitSession.strContext;
                    resultBool = true;
                    waitSession.Dispose();
                    break;
                }
                // After the fourth unanswered send with a usable local secret, the secret is
                // marked unusable and everything is rebuilt from RESTART. That attempt sends with
                // an empty secret, and since the flag is now set it cannot restart again, so there
                // are at most eight sends in all.
                if (i==4)
                {
                    if (isEncrypt)
                    {
                        if (GateWayCommonTmp.localSecret != null && GateWayCommonTmp.localSecret != "" && !GateWayCommonTmp.isUnlocalSecret)
                        {
                            GateWayCommonTmp.isUnlocalSecret = true;
                            goto RESTART;                         
                        }
                    }
                }
            }             
            return resultBool;
        }
        /// <summary>
        /// Sends a payload either by MQTT through the remote link or over the gateway's own TCP
        /// client.
        /// </summary>
        public static void TcpSendData(byte[] ArayTmp, string strTopic, Socket socket,GateWayCommon GateWayCommonTmp, string strOid="")
        {
            if (CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT)
            {

                byte[] returnByteTmp = ArayTmp;
                if (strTopic != "hex")
                {
                    // Non-hex payloads get a text header; a 5-byte body on topic "a/b" gives
                    // "Topic:a/b\r\nLength:5\r\n\r\n" followed by the body, and Length counts
                    // bytes.
                    string headerStr = "Topic:" + strTopic + "\r\n" + "Length:" + ArayTmp.Length.ToString() + "\r\n\r\n";
                    byte[] headerArray = Encoding.UTF8.GetBytes(headerStr);
                    returnByteTmp = new byte[headerArray.Length + ArayTmp.Length];
                    headerArray.CopyTo(returnByteTmp, 0);
                    System.Array.Copy(ArayTmp, 0, returnByteTmp, headerArray.Length, ArayTmp.Length);
                }

                // The framed message is AES-encrypted with the current remote gateway's key and
                // published to the link send topic.
                returnByteTmp = HDLUDP.AesEncryptByte(returnByteTmp, CsConst.CurrentRemoteGateway.aesKey);

                var applicationMessage = new MqttApplicationMessage
                {
                    Topic = HDLUDP.sRENVETOLinkSendTopic,
                    Payload = returnByteTmp,
                    QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                    Retain = false
                };
                // PublishAsync is not awaited, so send errors and completion are not seen here.
                HDLUDP.mqttClient.PublishAsync(new MqttApplicationMessage[] { applicationMessage });
                // With a slave oid the same encrypted frame also goes to that slave's topic;
                // otherwise the payload alone, without the header, is encrypted and published to
                // strTopic itself.
                if (strOid != "")
                {
                    var applicationMessageTmp = new MqttApplicationMessage
                    {
                        Topic = HDLUDP.sSlaveATopic + strOid,
                        Payload = returnByteTmp,
                        QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                        Retain = false
                    };
                    HDLUDP.mqttClient.PublishAsync(new MqttApplicationMessage[] { applicationMessageTmp });
                }else
                {
                    ArayTmp = HDLUDP.AesEncryptByte(ArayTmp, CsConst.CurrentRemoteGateway.aesKey);
                    var applicationMessage1 = new MqttApplicationMessage
                    {
                        Topic = strTopic,
                        Payload = ArayTmp,
                        QualityOfServiceLevel = MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce,
                        Retain = false
                    };
                    HDLUDP.mqttClient.PublishAsync(new MqttApplicationMessage[] { applicationMessage1 });

                }
            }
            else
            {
                // A direct send needs a gateway object; a missing or dropped TCP client is
                // reconnected first, and the send is skipped if that fails.
                if (GateWayCommonTmp != null)
                {

                    if (GateWayCommonTmp.tcpClient == null && GateWayCommonTmp.objects != null)
                    {
                        if (!GateWayCommonTmp.TcpConnect(GateWayCommonTmp.IPAddressForConnectTmp, CommonHelper.GateWayTCPPort))
                            return;
                    }
                    else if (GateWayCommonTmp.objects != null && !GateWayCommonTmp.tcpClient.Connected)
                    {
                        if (!GateWayCommonTmp.TcpConnect(GateWayCommonTmp.IPAddressForConnectTmp, CommonHelper.GateWayTCPPort))
                            return;
                    }
                    GateWayCommonTmp.tcpClient.Send(ArayTmp, ArayTmp.Length, SocketFlags.None);
                }
            }
        }

        /// <summary>
        /// Fire-and-forget UDP send on hjSocket; a bad address, or a socket that is null or closed,
        /// is logged and ignored.
        /// </summary>
        public static void SendBufToRemote(byte[] buf, string ip, int port)
        {
            try
            {
                IPEndPoint iep = new IPEndPoint(IPAddress.Parse(ip), port);
                hjSocket.BeginSendTo(buf, 0, buf.Length, SocketFlags.None, iep, new AsyncCallback(OnEndSendCallback), "Ok");
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        #endregion
    }
}

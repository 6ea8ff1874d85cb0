/*
 * Decodes and routes messages arriving from a gateway, and sends the gateway requests for its
 * rooms, bindings, device lists and driver settings. The static Receive first decrypts a payload
 * with the gateway's local secret when local encryption is on. It then sorts the payload by topic:
 * search replies go to the UDP and KNX search queues, Zigbee uplinks go to the gateway's Zigbee
 * lists, and other replies go to the pending WaitSession entries in the shared KNXUDP.myWaitParam.
 * Each instance method stamps a request with a fresh getMessageID value and a timestamp, then
 * sends it through KNXUDP.FinalTcpSendArray over tcpClient. On success, a read passes the reply
 * text to Gateway_receiveEvent and a write clears its pending-save flag; both then pause through
 * CommonFunction.TimeBetwnNext before returning true.
 */
using DeviceCommon.Zigbee;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using Shared;
namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        /// <summary>
        /// Static entry point for one received message. GateWayCommonTmp supplies the decryption
        /// secret and collects Zigbee results. strTopic picks the branch, strContext is the payload
        /// as text, and arayData is the raw payload that gets decrypted.
        /// </summary>
        public static void Receive(GateWayCommon GateWayCommonTmp,string strTopic, int iContextLength, 
            string strContext, byte[] arayData)
        {
            // Decryption is attempted only when the gateway's isLocalEncrypt flag holds exactly
            // the string "true". A null gateway skips this block, so strContext is used as
            // received.
            if (GateWayCommonTmp != null && GateWayCommonTmp.objects.isLocalEncrypt != null
                && GateWayCommonTmp.objects.isLocalEncrypt == "true")
            {

                string OidDefaultSecretTmp = "";

                // Refreshes localSecret before it is read, so the secret used is the one current
                // at receive time.
                GateWayCommonTmp.GetGatewaylocalSecret ();

                if(GateWayCommonTmp.localSecret != null && GateWayCommonTmp.localSecret != "")
                {
                    OidDefaultSecretTmp = GateWayCommonTmp.localSecret;
                }

                // Text that looks like a JSON object is taken as already plain. Because both tests
                // must hold, a payload that starts with "{" or ends with "}" is left as is.
                // Decryption works on arayData, not on strContext.
                if (OidDefaultSecretTmp != "" && !strContext.StartsWith("{") && !strContext.EndsWith("}"))
                {
                    var array = HDLUDP.AesDecryptByte(arayData, OidDefaultSecretTmp);

                    // A null result from AesDecryptByte leaves strContext as the received text,
                    // and routing continues with it.
                    if(array != null)
                        strContext = Encoding.UTF8.GetString(array);
                }
            }


            // A null or whitespace-only topic falls through, so the message is dropped after any
            // decryption.
            if (strTopic != null && strTopic.Trim() != "")
            {
                // A search reply feeds both discovery paths: UDPReceive gets it wrapped in an
                // AppSession, while KNXUDPReceive gets the plain string.
                if (strTopic.Contains("custom/gateway/search_reply"))
                {
                    AppSession SP = new AppSession();

                    SP.strContext = strContext;

                    UDPReceive.SearchQueue.Add(SP);
                    KNXUDPReceive.SearchQueue.Add(strContext);
                }
                else if (strTopic.Contains("custom/native/zigbee/up") || strTopic.Contains("custom/native/zigbee/up/slaveoid"))
                {
                    // A device-info reply starts with the DeviceInfoRespon name. That prefix is
                    // removed and the remaining JSON is stored in ZigbeeDeviceWhenReceive for each
                    // reply received.
                    if (strContext.StartsWith(ZigbeeEnum.ZigbeeTopResponDefine.DeviceInfoRespon.ToString()))
                    {
                        GateWayCommonTmp.ZigbeeDeviceWhenReceive.Add(strContext.Replace(ZigbeeEnum.ZigbeeTopResponDefine.DeviceInfoRespon.ToString(), "").Trim());

                        // int.MaxValue means the total device count is not yet known. Only the
                        // first device-info reply that carries data is parsed for a count, and
                        // later replies are just stored.
                        if (GateWayCommonTmp.MaxZigbeeDevice == int.MaxValue)
                        {
                            ZigbeeDeviceBasic ZigbeeDeviceBasicTmp = JsonConvert.DeserializeObject<ZigbeeDeviceBasic>
                                (strContext.Replace(ZigbeeEnum.ZigbeeTopResponDefine.DeviceInfoRespon.ToString(), "").Trim());

                            if (ZigbeeDeviceBasicTmp != null)
                            {
                                ZigbeeDeviceBasicTmp.DeviceGuid = GateWayCommonTmp.DeviceGuid;

                                ZigbeeDeviceBasicTmp.FunctionGuid = Guid.NewGuid();

                                ZigbeeDeviceBasicTmp.PorjectGuid = GateWayCommonTmp.ProjectGuid;
                            }

                            if (ZigbeeDeviceBasicTmp != null && ZigbeeDeviceBasicTmp.data != null)
                            {
                                // TotalNum from the gateway replaces the unknown marker. For
                                // example, a reply whose data.TotalNum is 12 sets MaxZigbeeDevice
                                // to 12, so later replies skip this parse.
                                GateWayCommonTmp.MaxZigbeeDevice = ZigbeeDeviceBasicTmp.data.TotalNum;
                            }
                        }
                    }
                    else if (strContext.Contains(ZigbeeEnum.ZigbeeTopResponDefine.DeviceAnnounce_Respon.ToString()))
                    {
                        // Removes the "Device/DeviceAnnounce_Respon" text so the rest can be
                        // deserialized as a search response.
                        var index = strContext.Replace("Device/DeviceAnnounce_Respon", "");

                        ZigbeeSearchDeviceRespone temp = JsonConvert.DeserializeObject<ZigbeeSearchDeviceRespone>(index);

                        GateWayCommonTmp.ZigbeeSearchDeviceResponeList.Add(temp);
                    }


                    // The count checks run without the lock as a quick exit when nobody is
                    // waiting. The walk itself runs under a lock on myWaitParam. Each wait is
                    // matched on the Zigbee request topic it sent, and the reply releases it by
                    // setting watiforResponse to false.
                    if (KNXUDP.myWaitParam.Count > 0 && KNXUDP.myWaitParam.Where(p => p.watiforResponse).Count() > 0)
                    {
                        lock (KNXUDP.myWaitParam)
                        {
                            foreach (WaitSession wait in KNXUDP.myWaitParam)
                            {
                                if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.GetDeviceInfo.ToString())
                                {
                                    if (strContext.StartsWith(ZigbeeEnum.ZigbeeTopResponDefine.DeviceInfoRespon.ToString()))
                                    {
                                        // Any device-info reply releases every GetDeviceInfo wait,
                                        // with no check on device address.
                                        wait.watiforResponse = false;
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.GetDeviceStatus.ToString())
                                {
                                    // A status report must start with DeviceStatusReport and
                                    // contain the wait's DeviceAddr. For example, a wait for
                                    // address "1A2B" is released only by a report that contains
                                    // "1A2B". The payload is copied into the wait so the caller
                                    // can read the status.
                                    if (strContext.StartsWith(ZigbeeEnum.ZigbeeTopResponDefine.DeviceStatusReport.ToString()) && wait.DeviceAddr != null && strContext.Contains(wait.DeviceAddr)) 
                                    {
                                        wait.strContext = strContext;
                                        wait.watiforResponse = false;
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.SetWritableValue.ToString())
                                {
                                    // Write confirmations are matched only by reply type, so one
                                    // SetWritableValue_Respon releases all waits for that topic.
                                    if (strContext.StartsWith(ZigbeeEnum.ZigbeeTopResponDefine.SetWritableValue_Respon.ToString()))
                                    {
                                        wait.watiforResponse = false;
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.GetDeviceBind.ToString())
                                {
                                    // Bind-list replies are matched with Contains rather than
                                    // StartsWith. They also need the device address, and their
                                    // payload is kept for the waiting caller.
                                    if (strContext.Contains(ZigbeeEnum.ZigbeeTopResponDefine.GetDeviceBind_Respon.ToString()))
                                    {
                                        if (wait.DeviceAddr != null && strContext.Contains(wait.DeviceAddr))
                                        { 
                                            wait.strContext = strContext;
                                            wait.watiforResponse = false;
                                        }
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.SetBind.ToString())
                                {
                                    // Set-bind confirmations release a wait only when the payload
                                    // holds that wait's DeviceAddr. No content is copied back.
                                    if (strContext.Contains(ZigbeeEnum.ZigbeeTopResponDefine.SetBind_Respon.ToString()))
                                    {
                                        if (wait.DeviceAddr != null && strContext.Contains(wait.DeviceAddr))
                                        {
                                            wait.watiforResponse = false;
                                        }
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.RemoveBind.ToString())
                                {
                                    // Remove-bind confirmations use the same address rule as
                                    // set-bind.
                                    if (strContext.Contains(ZigbeeEnum.ZigbeeTopResponDefine.RemoveBind_Respon.ToString()))
                                    {
                                        if (wait.DeviceAddr != null && strContext.Contains(wait.DeviceAddr))
                                        {
                                            wait.watiforResponse = false;
                                        }
                                    }
                                }
                                else if (wait.strTopic == ZigbeeEnum.ZigbeeTopDefine.ClearBindInfo.ToString())
                                {
                                    // Clear-bind-info confirmations use the same address rule. A
                                    // wait with a null DeviceAddr is never released here.
                                    if (strContext.Contains(ZigbeeEnum.ZigbeeTopResponDefine.ClearBindInfo_Respon.ToString()))
                                    {
                                        if (wait.DeviceAddr != null && strContext.Contains(wait.DeviceAddr))
                                        {
                                            wait.watiforResponse = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                } 
                else   
                {
                    // An edit reply sets the shared isModifyGatewayIPInfoSucceed flag whether or
                    // not any wait is pending.
                    if (strTopic.Contains("custom/gateway/edit_reply"))
                    {
                        isModifyGatewayIPInfoSucceed = true;
                    }


                    // Non-Zigbee replies release waits only while at least one is pending, and
                    // they do so under the same lock as the Zigbee branch.
                    if (KNXUDP.myWaitParam.Count > 0 && KNXUDP.myWaitParam.Where(p => p.watiforResponse).Count() > 0)
                    {
                        lock (KNXUDP.myWaitParam)
                        {
                            // Only topics containing "_reply" are matched. The payload must
                            // deserialize to a TopicObj with an id, and that id is compared with
                            // each wait's MessageID.
                            if (strTopic.Contains("_reply"))
                            {
                                var index = JsonConvert.DeserializeObject<UploadProjectInfoToClound.TopicObj>(strContext);


                                if (index != null && index.id != null)
                                {
                                    // A MAC edit reply is matched on message id alone, and it
                                    // hands its payload to each matching wait.
                                    if (strTopic.Contains("gateway/mac/edit_reply"))
                                    {
                                        var wait_tmp = KNXUDP.myWaitParam.Where(p => p != null && p.watiforResponse && p.MessageID == index.id).ToList();

                                        if (wait_tmp != null && wait_tmp.Count > 0)
                                        {
                                            foreach (var v in wait_tmp)
                                            {
                                                v.watiforResponse = false;
                                                v.strContext = strContext;
                                            }
                                        }
                                    }
                                    else if (strTopic.Contains("custom/gateway/get_reply"))
                                    {
                                        // A get reply is parsed as a full GateWayCommon. Waits are
                                        // released only when its device_mac equals this gateway's,
                                        // so a reply from another gateway with the same id is
                                        // ignored.
                                        GateWayCommon TmpDriverFromData = JsonConvert.DeserializeObject<GateWayCommon>(strContext);

                                        if (GateWayCommonTmp != null && GateWayCommonTmp.objects.device_mac == TmpDriverFromData.objects.device_mac)
                                        {
                                            var wait_tmp = KNXUDP.myWaitParam.Where(p => p != null && p.watiforResponse && p.MessageID == index.id).ToList();

                                            if (wait_tmp != null && wait_tmp.Count > 0)
                                            {
                                                foreach (var v in wait_tmp)
                                                {
                                                    v.watiforResponse = false;
                                                    v.strContext = strContext;
                                                }
                                               
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other replies need a matching id plus a topic that names
                                        // the gateway. The topic may contain gw_id, strOid or
                                        // gw_idTmp, each skipped when null, empty or "0". It may
                                        // also contain gw_mac or gw_macTmp, either as is or after
                                        // upper-casing the topic. For example, a wait with gw_id
                                        // "0" and gw_mac "A1B2" matches a topic containing "a1b2",
                                        // because the upper-cased topic contains "A1B2".
                                        var wait_tmp = KNXUDP.myWaitParam.Where(p => p != null && p.watiforResponse && p.MessageID == index.id && (
                                            ((p.gw_id != null && p.gw_id != "" && p.gw_id != "0" && strTopic.Contains(p.gw_id)) ||
                                            (p.strOid != null && p.strOid != "" && p.strOid != "0" && strTopic.Contains(p.strOid)) ||
                                            (p.gw_idTmp != null && p.gw_idTmp != "" && p.gw_idTmp != "0" && strTopic.Contains(p.gw_idTmp))) ||
                                        (strTopic.Contains(p.gw_mac)) ||
                                                (strTopic.ToUpper().Contains(p.gw_mac)) ||
                                                (strTopic.Contains(p.gw_macTmp)) || 
                                                (strTopic.ToUpper().Contains(p.gw_macTmp)))).ToList();

                                        if (wait_tmp != null && wait_tmp.Count > 0)
                                        {
                                            foreach (var v in wait_tmp)
                                            {
                                                // The payload is stored before the flag is cleared,
                                                // so a waiter that sees the flag drop already has
                                                // the reply.
                                                v.strContext = strContext;
                                                v.watiforResponse = false;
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

        /// <summary>
        /// Shuts down both directions and closes the socket. Any exception from either step is
        /// swallowed, so this never throws.
        /// </summary>
        public void closeClient()
        {
            try
            {
                if (this.tcpClient != null)
                {
                    this.tcpClient.Shutdown(SocketShutdown.Both);
                    this.tcpClient.Close();
                }

            }
            catch { }

            // The field is nulled even when closing failed, so later sends see no client.
            this.tcpClient = null;
        }

        /// <summary>
        /// Asks the gateway for its room list with an id-only request on getRoomListTopic. The
        /// reply text comes back through the ref string, and Gateway_receiveEvent then processes
        /// it. If the send fails, the method returns false without calling the handler or pausing.
        /// </summary>
        public bool GetGateWaySpace()
        {
            UploadProjectInfoToClound.TopicObj TmpRequest = new UploadProjectInfoToClound.TopicObj();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string GetGatewayRoomListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetGatewayRoomListStr, this.tcpClient, TmpRequest, TmpRequest.id, getRoomListTopic, this, true))
            {
                Gateway_receiveEvent(this, getRoomListTopic, GetGatewayRoomListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;       
        }

        /// <summary>
        /// Sends the whole local spacesInfo to the gateway on addRoomCoverTopic, using a new
        /// message id and timestamp each time.
        /// </summary>
        public bool ConfigGateWaySpace()
        {
            var FloorName = this.spacesInfo.objects.Where(t => t.roomType == "FLOOR").ToList();

            // Every space whose roomType is "FLOOR" has its parentId cleared before sending, so
            // floors go out as top-level entries even if a parent was set locally.
            FloorName.ForEach(t => t.parentId = null);

            this.spacesInfo.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            this.spacesInfo.id = getMessageID();

            string GetGatewayRoomListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetGatewayRoomListStr, this.tcpClient, this.spacesInfo, this.spacesInfo.id, addRoomCoverTopic, this, true))
            {
                // The pending-save flag is cleared only after a successful send, so a failed send
                // leaves spacesInfo marked as unsaved.
                this.spacesInfo.isSaveSpacesInfo = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Requests the bindings for every room currently held in spacesInfo, using the uid of each
        /// space in list order. An empty spacesInfo sends an empty uid list.
        /// </summary>
        public bool GetHomeBindList()
        {
            GateWayCommon.getHomeBindList TmpRequest = new getHomeBindList();

            TmpRequest.objects = new List<string>();

            for(int i =0;i< this.spacesInfo.objects.Count;i++)
            {
                TmpRequest.objects.Add(this.spacesInfo.objects[i].uid);
            }

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string GetGatewayHomeBindListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetGatewayHomeBindListStr, this.tcpClient, TmpRequest, TmpRequest.id, getRoomBindListTopic, this, true))
            {
                Gateway_receiveEvent(this, getRoomBindListTopic, GetGatewayHomeBindListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Uploads the local room-to-function bindings on addRoomBindCoverTopic after dropping
        /// entries that no longer match a known space.
        /// </summary>
        public bool addRoomBindCover()
        {
            this.myHomeBindList.id = getMessageID();

            this.myHomeBindList.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            // Runs backwards so RemoveAt does not shift entries not yet checked. For example, with
            // bindings A, B and C where B's uid is missing from spacesInfo, the loop keeps C,
            // removes B, then keeps A.
            for(int iHome = this.myHomeBindList.objects.Count-1;iHome>=0;iHome--)
            {
                if(this.spacesInfo.objects.Where(p=>p.uid == this.myHomeBindList.objects[iHome].uid).Count() <= 0)
                {
                    this.myHomeBindList.objects.RemoveAt(iHome);
                }
            }

            // Null function slots are stripped from each remaining binding before serialization,
            // again iterating from the end.
            foreach (var v in this.myHomeBindList.objects)
            {
                for (int i = v.functions.Count - 1; i >= 0; i--)
                {
                    if (v.functions[i] == null)
                        v.functions.RemoveAt(i);
                }
            }


            string GetGatewayHomeBindListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetGatewayHomeBindListStr, this.tcpClient, this.myHomeBindList, this.myHomeBindList.id, addRoomBindCoverTopic, this, true))
            {
                // isSaveBind is cleared only when the send succeeded, so a failed upload stays
                // pending.
                this.myHomeBindList.isSaveBind = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Requests the gateway's device list on getDeviceListTopic and hands the reply to
        /// Gateway_receiveEvent under that same topic.
        /// </summary>
        public bool ReadOidDeviceList()
        {
            UploadProjectInfoToClound.TopicObj TmpRequest = new UploadProjectInfoToClound.TopicObj();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string GetOidDeviceListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, TmpRequest, TmpRequest.id, getDeviceListTopic, this, true))
            {
                Gateway_receiveEvent(this, getDeviceListTopic, GetOidDeviceListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Requests the function list on getFunctionListTopic. The flow is the same as
        /// ReadOidDeviceList, but the handler is called with the function-list topic.
        /// </summary>
        public bool ReadSidDeviceList()
        {
            UploadProjectInfoToClound.TopicObj TmpRequest = new UploadProjectInfoToClound.TopicObj();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            string GetOidDeviceListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, TmpRequest, TmpRequest.id, getFunctionListTopic, this, true))
            {
                Gateway_receiveEvent(this, getFunctionListTopic, GetOidDeviceListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Asks for the attributes of one function by building a sidLists request that holds a
        /// single sidObject with the given sid.
        /// </summary>
        public bool getFunctionAttributeWithSid(string sSid)
        {
            sidLists TmpRequest = new sidLists();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            TmpRequest.objects = new ObservableCollection<sidObject>();

            var TmpSid = new sidObject();
            TmpSid.sid = sSid;

            TmpRequest.objects.Add(TmpSid);

            string getFunctionAttributeStr = null;

            if (KNXUDP.FinalTcpSendArray(ref getFunctionAttributeStr, this.tcpClient, TmpRequest, TmpRequest.id, getFunctionAttributeTopic, this, true))
            {
                Gateway_receiveEvent(this, getFunctionAttributeTopic, getFunctionAttributeStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Reads the KNX driver configuration through readDriverconfigTopic with driver_name "knx".
        /// GatewayTypeEnumTmp is set to KNX before the send and stays set even if the send fails.
        /// </summary>
        public bool GetKnxGateWayGroupAddressList()
        {
            AddDeviceDBKNX TmpRequest = new AddDeviceDBKNX();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            TmpRequest.driver_name = "knx";
            GatewayTypeEnumTmp = GatewayTypeEnum.KNX;

            string GetOidDeviceListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, TmpRequest, TmpRequest.id, readDriverconfigTopic, this, true))
            {
                Gateway_receiveEvent(this, readDriverconfigTopic, GetOidDeviceListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Same read as the KNX method, but driver_name is "buspro" and GatewayTypeEnumTmp is set
        /// to BUS.
        /// </summary>
        public bool GetBusGateWayBusroAddressList()
        {
            AddDeviceDBBUS TmpRequest = new AddDeviceDBBUS();

            TmpRequest.id = getMessageID();
           TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            TmpRequest.driver_name = "buspro";
            GatewayTypeEnumTmp = GatewayTypeEnum.BUS;

            string GetOidDeviceListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, TmpRequest, TmpRequest.id, readDriverconfigTopic, this, true))
            {
                Gateway_receiveEvent(this, readDriverconfigTopic, GetOidDeviceListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Reads a third-party driver's configuration using the caller's AKCurtainMotor object as
        /// the request, so its id and time_stamp are overwritten.
        /// </summary>
        public bool ReadAKCurtainMotorConfigInfo(AKCurtainMotor temp)
        {
            temp.id = getMessageID();
            temp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            // Clears isDriverConfig on every entry in myCommonDriverConfig, then sets it on temp,
            // so temp is the only entry left flagged among those listed.
            myCommonDriverConfig.ToList().ForEach(t => t.isDriverConfig = false);

            temp.driver_name = temp.driver_name;
            temp.isDriverConfig = true;

            string GetOidDeviceListStr = null;

            // Marks the gateway as using a third-party driver before the send. Like the other
            // driver reads, this stays set after a failed send.
            GatewayTypeEnumTmp = GatewayTypeEnum.ThirdPartDriver;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, temp, 
                temp.id, readDriverconfigTopic, this, true))
            {
                Gateway_receiveEvent(this, readDriverconfigTopic, GetOidDeviceListStr, null);

                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Writes the driver configuration on editDriverconfigTopic. On success it clears the save
        /// flag and flags function entries whose channels were removed.
        /// </summary>
        public bool SavemyAKCurtainMotor(AKCurtainMotor temp)
        {
            temp.id = getMessageID();
            temp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            temp.driver_name = temp.driver_name;

            string GetOidDeviceListStr = null;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, temp, 
                temp.id, editDriverconfigTopic, this, true))
            {
                temp.isSaveDriverInfo = false;

                // Runs only after a successful send, so channel deletions are flagged only once
                // the gateway has accepted the new configuration.
                SysGatewayDriverChannel(temp);

                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Compares the functions that belong to this driver, matched where a sid's src equals
        /// driver_name, with the channels in the driver's device list. Each function whose Channel
        /// is absent gets isDeleteSidInfo set. Nothing is flagged when either list is empty, so a
        /// driver with no devices marks no functions.
        /// </summary>
        public void SysGatewayDriverChannel(AKCurtainMotor AKCurtainMotorTmp)
        {
            List<sidObject> SidLists = new List<sidObject>();

            List<int> ChannelList = new List<int>();

            foreach (var v in this.SidLists.objects)
            {
                if (v.src == AKCurtainMotorTmp.driver_name)
                {
                    SidLists.Add(v);
                }
            }

            foreach(var v in AKCurtainMotorTmp.objects.device)
            {
                // Each device's channel is converted with Convert.ToInt32 so it can be compared
                // with the integer Channel on each sidObject.
                ChannelList.Add(Convert.ToInt32(v.channel));
            }


            if (SidLists.Count > 0 && ChannelList.Count > 0)
            {
                // For example, functions on channels 1, 2 and 3 with devices on channels "1" and
                // "3" give a delete list that holds only the channel-2 function.
                var ToDelSidList = SidLists.Where(p => !ChannelList.Contains(p.Channel)).ToList();

                if (ToDelSidList != null && ToDelSidList.Count > 0)
                {
                    foreach (var v in ToDelSidList)
                    {
                        v.isDeleteSidInfo = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the AI+ driver configuration through readDriverconfigTopic with driver_name "AI+",
        /// after setting GatewayTypeEnumTmp to AI.
        /// </summary>
        public bool ReadDriverAiplusConfigInfo()
        {
            AddDeviceDBAIPlus TmpRequest = new AddDeviceDBAIPlus();

            TmpRequest.id = getMessageID();
            TmpRequest.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            TmpRequest.driver_name = "AI+";

            string GetOidDeviceListStr = null;

            GatewayTypeEnumTmp = GatewayTypeEnum.AI;

            if (KNXUDP.FinalTcpSendArray(ref GetOidDeviceListStr, this.tcpClient, TmpRequest, TmpRequest.id, readDriverconfigTopic, this, true))
            {
                Gateway_receiveEvent(this, readDriverconfigTopic, GetOidDeviceListStr, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Writes the stored myAddDeviceDBToGWDriverKnx object as the "knx" driver configuration on
        /// editDriverconfigTopic. It refreshes the object's id and timestamp first and clears no
        /// save flag on success.
        /// </summary>
        public bool AddDeviceDBToGWDriverKnx()
        {
            myAddDeviceDBToGWDriverKnx.id = getMessageID();
            myAddDeviceDBToGWDriverKnx.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            myAddDeviceDBToGWDriverKnx.driver_name = "knx";

            string EditDriverconfigStr = null;

            if (KNXUDP.FinalTcpSendArray(ref EditDriverconfigStr, this.tcpClient, myAddDeviceDBToGWDriverKnx, myAddDeviceDBToGWDriverKnx.id, editDriverconfigTopic, this, true))
            {
                // Write requests pause with a fixed value of 20, while reads pass
                // BackupMaxSendByteOnce to the same helper.
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;

            return true;
        }
    }
}

/*
 * Drives a gateway over its TCP connection in two styles. Binary requests cover backup, restore,
 * driver read and driver install. Each is an 11-byte header: bytes 0..2 from
 * CommonFunction.StringToByte, command bytes 3..6, and a big-endian payload length at 7..10. After
 * sending, the method polls status fields such as isRestoreStart or isDriverSetupSuccess,
 * resending on a timer. JSON requests carry getMessageID and a ConvertDateTimeLong13 timestamp and
 * are sent on a topic through FinalTcpSendArray; reads pass the returned string to
 * Gateway_receiveEvent, and every success pauses through TimeBetwnNext. A gateway search listens
 * on the shared SearchQueue to refresh this gateway's identity fields.
 */
namespace DeviceCommon
{
    using CommonUserControl;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public partial class GateWayCommon : DeviceBasic
    {
        /// <summary>
        /// 请求网关进行备份
        /// </summary>
        public bool AskGatewayForBackUpData()
        {
            // The flag is never changed, so the method returns true whatever the send does; the
            // error text from the send is discarded.
            bool bIfBackupOneByOne = true;
            // 11-byte header followed by a 3-byte payload at indexes 11..13.
            byte[] arayShouldSend = new byte[14];
            byte[] lenlen;
            // BitConverter returns host byte order; copying indexes 3,2,1,0 into bytes 7..10
            // writes the length big-endian on a little-endian host, so 3 becomes 00 00 00 03.
            lenlen = BitConverter.GetBytes(3);
            // Bytes 0..2 come from the first three bytes of this conversion, which must yield at
            // least three bytes or the indexing throws.
            byte[] arayAddress = CommonFunction.StringToByte("hex");
            arayShouldSend[0] = arayAddress[0];
            arayShouldSend[1] = arayAddress[1];
            arayShouldSend[2] = arayAddress[2];
            // Command bytes 3..6 select the operation: 1,1,2,1 here, 1,1,2,3 for restore, 1,1,1,1
            // for reading drivers and 1,1,1,3 for driver setup.
            arayShouldSend[3] = 1;
            arayShouldSend[4] = 1;
            arayShouldSend[5] = 2;
            arayShouldSend[6] = 1;
            arayShouldSend[7] = lenlen[3];
            arayShouldSend[8] = lenlen[2];
            arayShouldSend[9] = lenlen[1];
            arayShouldSend[10] = lenlen[0];

            arayShouldSend[11] = 0;
            arayShouldSend[12] = 0;
            // The cast keeps only the low 8 bits of BackupMaxSendByteOnce, so a value of 300 would
            // go out as 44 (300 mod 256).
            arayShouldSend[13] = (byte)BackupMaxSendByteOnce;

            string strError = "";
            // The JSON object and topic are null and empty, so the byte array itself is what goes
            // out; the trailing false differs from the JSON requests, which pass true.
            KNXUDP.FinalTcpSendArray(ref strError, tcpClient, null, "", "hex", this,false, arayShouldSend);
            return bIfBackupOneByOne;
        }

        /// <summary>
        /// Sends the gateway the length of a backup file, then waits in two phases: first for
        /// isRestoreStart, then for isRestoreGatewaySuccess. Returns the last flag as it stands
        /// when the waits end.
        /// </summary>
        public bool RestoreGateWay(string path)
        {
            // Both flags are reset before sending so values left from an earlier restore cannot
            // end the waits at once.
            isRestoreGatewaySuccess = false;
            isRestoreStart = false;
            // The whole file goes into the field arrayForRestore rather than a local, so the bytes
            // outlive this call; FileMode.Open throws if the file does not exist.
            FileStream filestreamForRestore = new FileStream(path, FileMode.Open);
            arrayForRestore = new byte[filestreamForRestore.Length];
            int x = arrayForRestore.Length;
            filestreamForRestore.Read(arrayForRestore, 0, arrayForRestore.Length);
            filestreamForRestore.Flush();
            filestreamForRestore.Close();
            // 17 bytes: the 11-byte header, then a 6-byte payload of a 4-byte file length and CR
            // LF.
            byte[] arayShouldSend = new byte[1 + 10 + 4 + 2];
            byte[] lenlen;
            // Header length 6 matches that payload: four length bytes plus two line-end bytes.
            lenlen = BitConverter.GetBytes(6);
            byte[] arayAddress = CommonFunction.StringToByte("hex");
            arayShouldSend[0] = arayAddress[0];
            arayShouldSend[1] = arayAddress[1];
            arayShouldSend[2] = arayAddress[2];
            arayShouldSend[5] = 2;
            arayShouldSend[6] = 3;
            arayShouldSend[3] = 1;
            arayShouldSend[4] = 1;
            arayShouldSend[7] = lenlen[3];
            arayShouldSend[8] = lenlen[2];
            arayShouldSend[9] = lenlen[1];
            arayShouldSend[10] = lenlen[0];
            byte[] lenlenBackup;
            lenlenBackup = BitConverter.GetBytes(arrayForRestore.Length);
            // File length big-endian at indexes 11..14; a 70,000-byte file (0x00011170) gives 00
            // 01 11 70.
            arayShouldSend[arayShouldSend.Length - 6] = lenlenBackup[3];
            arayShouldSend[arayShouldSend.Length - 5] = lenlenBackup[2];
            arayShouldSend[arayShouldSend.Length - 4] = lenlenBackup[1];
            arayShouldSend[arayShouldSend.Length - 3] = lenlenBackup[0];
            // 13 and 10 are CR and LF, ending the payload.
            arayShouldSend[arayShouldSend.Length - 2] = 13;
            arayShouldSend[arayShouldSend.Length - 1] = 10;
            // The packet counter and the reported progress both start at 0 before the request goes
            // out.
            RestorCurrentPackNum = 0;//初始化为0
            this.OnProcess(0);
            DateTime TimeToSend = DateTime.Now;
            DateTime t2 = DateTime.Now;
            // Counts resends; checked against 8 before it is incremented.
            byte bTimeOutTime = 0;
        // Each jump back here restamps t2 and resends the identical request.
        Again:
            t2 = DateTime.Now;
            string strError = "";
            KNXUDP.FinalTcpSendArray(ref strError, tcpClient, null, "", "hex", this, false, arayShouldSend);
            // Polls without sleeping until isRestoreStart turns true. Once Compare of now and t2
            // exceeds 2000, the request is resent. Because the check (>8) comes before the
            // increment, the request goes out 10 times (1 plus 9 resends) before the loop breaks
            // with the flag still false.
            while (isRestoreStart != true)
            {
                TimeToSend = DateTime.Now;
                if (CommonFunction.Compare(TimeToSend, t2) > 2000)
                {
                    if (bTimeOutTime > 8)
                    {
                        break;
                    }
                    bTimeOutTime++;
                    goto Again;
                }
            }
            // If the start flag never came, the second phase is skipped and the method returns
            // false, since the success flag was reset at the top.
            if (isRestoreStart == true)
            {
                // Progress jumps to BackupMaxSendByteOnce once the gateway has signalled the
                // start.
                this.OnProcess((int)(BackupMaxSendByteOnce));
                TimeToSend = DateTime.Now;
                t2 = DateTime.Now;
                // The second phase has one window of 60000 with no resend; whatever the success
                // flag holds when it ends is returned.
                while (isRestoreGatewaySuccess != true)
                {
                    TimeToSend = DateTime.Now;
                    if (CommonFunction.Compare(TimeToSend, t2) > 60000)
                    {
                        break;
                    }
                }
            }
            return isRestoreGatewaySuccess;
        }
        /// <summary>
        /// 读取网关中驱动
        /// </summary>
        public void ReadDrivers()
        {
            // Header only: the length field at 7..10 is zero and there is no payload.
            byte[] arayShouldSend = new byte[11];
            byte[] arayAddress = CommonFunction.StringToByte("hex");
            arayShouldSend[0] = arayAddress[0];
            arayShouldSend[1] = arayAddress[1];
            arayShouldSend[2] = arayAddress[2];
            arayShouldSend[5] = 1;
            arayShouldSend[6] = 1;
            arayShouldSend[3] = 1;
            arayShouldSend[4] = 1;
            arayShouldSend[7] = 0;
            arayShouldSend[8] = 0;
            arayShouldSend[9] = 0;
            arayShouldSend[10] = 0;//验证位
            string strError = "";
            // The list and flag are cleared first; the method returns nothing, so callers read
            // myDriversNameAndCode and isReadDirverSucceess afterwards to learn the outcome.
            myDriversNameAndCode.Clear();
            isReadDirverSucceess = false;
            DateTime TimeToSend = DateTime.Now;
            DateTime t2 = DateTime.Now;
            byte bTimeOutTime = 0;
        Again:
            t2 = DateTime.Now;
            KNXUDP.FinalTcpSendArray(ref strError, tcpClient, null, "", "hex", this, false, arayShouldSend);
            // Same resend scheme as restore, but it returns once the counter passes 4, so the
            // request is sent at most 6 times.
            while (isReadDirverSucceess != true)
            {
                TimeToSend = DateTime.Now;
                if (CommonFunction.Compare(TimeToSend, t2) > 2000)
                {
                    if (bTimeOutTime > 4) return;
                    bTimeOutTime++;
                    goto Again;
                }
            }
            return;
        }
        /// <summary>
        /// 驱动安装
        /// </summary>
        public bool DriverSetup(string path)
        {
            FileStream filestreamForDriver;//驱动文件流
            // Opened read-only; the whole file becomes arrayDriverZipFile, which is what the size
            // field below measures.
            filestreamForDriver = new FileStream(path, FileMode.Open, System.IO.FileAccess.Read);
            arrayDriverZipFile = new Byte[filestreamForDriver.Length];
            int x = arrayDriverZipFile.Length;
            filestreamForDriver.Read(arrayDriverZipFile, 0, arrayDriverZipFile.Length);
            filestreamForDriver.Flush();
            filestreamForDriver.Close();
            // Files ending in either _sec extension are decrypted with AesDecryptByte, and the
            // decrypted bytes replace the file data. A null result returns false before any flag
            // is reset or anything is sent. EndsWith here is case-sensitive.
            if (path.EndsWith(".zip_sec") || path.EndsWith(".hdlipk_sec"))
            {
                arrayDriverZipFile = HDLUDP.AesDecryptByte(arrayDriverZipFile);
                if (arrayDriverZipFile == null)
                    return false;
            }
            // All three setup flags are reset, but only isDriverSetupStar and isDriverSetupSuccess
            // are waited on in this method.
            isDriverSetupStar = false;
            isDriverSetupSuccess = false;
            isDriverSetupSuccessAndRestart = false;
            // The name sent is the base name plus ".zip" plus CR LF, whatever the real extension:
            // "Lamp.zip_sec" becomes "Lamp.zip\r\n".
            string strDirverFileName = Path.GetFileNameWithoutExtension(path) + ".zip" + "\r\n";
            // When the project-wide flag is set and the upper-cased path contains LINK anywhere, a
            // fixed file name replaces the derived one.
            if (CsConst.isHoneyWell && path.ToUpper().Contains("LINK"))
            {
                strDirverFileName = "RENVETO-LINK.zip" + "\r\n";
            }
            byte[] arayDirverFileName = CommonFunction.StringToByte(strDirverFileName);
            //开始驱动安装
            byte[] arayShouldSend;
            // Header, name bytes, then a 4-byte size. For "Lamp.zip\r\n" (10 bytes) the array is
            // 25 bytes and the header length field is 14.
            arayShouldSend = new byte[1 + 10 + arayDirverFileName.Length +4];
            byte[] lenlen;
            lenlen = BitConverter.GetBytes(arayDirverFileName.Length + 4);
            byte[] arayAddress = CommonFunction.StringToByte("hex");
            arayShouldSend[0] = arayAddress[0];
            arayShouldSend[1] = arayAddress[1];
            arayShouldSend[2] = arayAddress[2];
            arayShouldSend[5] = 1;
            arayShouldSend[6] = 3;
            arayShouldSend[3] = 1;
            arayShouldSend[4] = 1;
            arayShouldSend[7] = lenlen[3];
            arayShouldSend[8] = lenlen[2];
            arayShouldSend[9] = lenlen[1];
            arayShouldSend[10] = lenlen[0];
            // The name sits right after the header at index 11, so the size must take the last
            // four bytes.
            Array.Copy(arayDirverFileName, 0, arayShouldSend, 11, arayDirverFileName.Length);

            byte[] lenlenDriverSize;
            // The size is that of the data after decryption when decryption ran, written
            // big-endian in the last four bytes.
            lenlenDriverSize = BitConverter.GetBytes(arrayDriverZipFile.Length);
            arayShouldSend[arayShouldSend.Length - 4] = lenlenDriverSize[3];
            arayShouldSend[arayShouldSend.Length - 3] = lenlenDriverSize[2];
            arayShouldSend[arayShouldSend.Length - 2] = lenlenDriverSize[1];
            arayShouldSend[arayShouldSend.Length - 1] = lenlenDriverSize[0];
            this.OnProcess(0);
            DateTime TimeToSend = DateTime.Now;
            DateTime t2 = DateTime.Now;
            byte bTimeOutTime = 0;
        Again:
            t2 = DateTime.Now;
            string strError = "";
            KNXUDP.FinalTcpSendArray(ref strError, tcpClient, null, "", "hex", this, false, arayShouldSend);
            // Resends every time 2000 passes without isDriverSetupStar, and gives up after 6 sends
            // in all.
            while (isDriverSetupStar != true)
            {
                TimeToSend = DateTime.Now;
                if (CommonFunction.Compare(TimeToSend, t2) > 2000)
                {
                    if (bTimeOutTime > 4)
                    {
                        break;
                    }
                    bTimeOutTime++;
                    goto Again;
                }
            }
            if (isDriverSetupStar == true)
            {
                this.OnProcess((int)(BackupMaxSendByteOnce));
                TimeToSend = DateTime.Now;
                t2 = DateTime.Now;
                // One window of 60 * 1000 with no resend; the success flag at exit is the return
                // value.
                while (isDriverSetupSuccess != true)
                {
                    TimeToSend = DateTime.Now;
                    if (CommonFunction.Compare(TimeToSend, t2) > 60 * 1000)
                    {
                        break;
                    }
                }
            }
            return isDriverSetupSuccess;
        }
        /// <summary>
        /// 保存在网关中的homeID
        /// </summary>
        public bool SaveGateGatewayId()
        {
            // Does nothing and returns true when homeIdTmp is 0 or already equals objects.homeId
            // as text.
            if (homeIdTmp != 0 && homeIdTmp.ToString() != objects.homeId)
            {
                GatewayForUpload GatewayForUploadTmp = new GatewayForUpload();
                GatewayForUploadTmp.id = getMessageID();
                GatewayForUploadTmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                // Only homeId is set on the upload object, so this request changes that one field
                // on the gateway.
                GatewayForUploadTmp.objects.homeId = homeIdTmp.ToString();
                string strError = null;
                // This call leaves out the trailing bool that the other JSON requests here pass as
                // true.
                if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, GatewayForUploadTmp, GatewayForUploadTmp.id, editGatewayRemoteTopic, this))
                {
                    // Only after a successful send is the local homeId updated and localSecret set
                    // to an empty string; a failed send returns false with local state unchanged.
                    this.objects.homeId = homeIdTmp.ToString();
                    this.localSecret = "";
                    // A TimeBetwnNext pause follows every successful JSON request in this file,
                    // with 10, 20 or 50 passed depending on the request.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 读取远程场景列表
        /// </summary>
        public bool ReadLogicList()
        {
            // The request carries only an id and a timestamp.
            UploadProjectInfoToClound.TopicObj sendTopicObject = new UploadProjectInfoToClound.TopicObj();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, getLogicListTopic, this,true))
            {
                // strError, filled through ref by the send, is passed to Gateway_receiveEvent
                // together with the topic; the last argument is null.
                Gateway_receiveEvent(this, getLogicListTopic, strError, null);
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// 场景列表中读取一个场景信息
        /// </summary>
        public bool ReadSingleLogicbySid(string sid)
        {
            // The request holds one LogicObject carrying only the sid to fetch.
            logicResponse sendTopicObject = new logicResponse();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            sendTopicObject.id = getMessageID();
            sendTopicObject.objects = new ObservableCollection<LogicObject>();
            LogicObject objectTmp = new LogicObject();
            objectTmp.sid = sid;
            sendTopicObject.objects.Add(objectTmp);
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, getLogicTopic, this,true))
            {
                Gateway_receiveEvent(this, getLogicTopic, strError,null);
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// 在场景列表中删除一个模块
        /// </summary>
        public bool DeleteLogic(List<LogicObject> DeleteLogicTmp)
        {
            // All sids go out in one message; an empty list still sends a message with no objects.
            DeleteScene DeleteSceneTmp = new DeleteScene();
            DeleteSceneTmp.id = getMessageID();
            DeleteSceneTmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < DeleteLogicTmp.Count; i++)
            {
                LogicObject logicTmp = DeleteLogicTmp[i];
                DeletesceneObj deletesceneObjTmp = new DeletesceneObj();
                deletesceneObjTmp.sid = logicTmp.sid;
                DeleteSceneTmp.objects.Add(deletesceneObjTmp);
            }
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, DeleteSceneTmp, DeleteSceneTmp.id, deleteLogicTopic, this, true))
            {
                // Deletions pause with 20 instead of the 10 used by single reads.
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// 添加新场景到场景列表
        /// </summary>
        public bool AddMenberToLogic(List<LogicObject> LogicLists)
        {
            // Sends one request per logic and stops at the first failed send, returning false.
            // Logics sent before that failure have already gone out.
            for (int x = 0; x < LogicLists.Count; x++)
            {
                logicResponse sendTopicObject = new logicResponse();
                // Defaults below are applied to what Clone returns rather than to the list entry
                // itself; a null clone is skipped without sending.
                LogicObject logicTmp = LogicLists[x].Clone();
                sendTopicObject.id = getMessageID();
                sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                if (logicTmp != null)
                {
                    // Missing fields get defaults: relation "and", output_delay "0", a new
                    // CycleObj when cycle is null, and cycle type "once".
                    if (logicTmp.relation == null || logicTmp.relation=="")
                    {
                        logicTmp.relation = "and";
                    }
                    if (logicTmp.output_delay == null || logicTmp.output_delay == "")
                    {
                        logicTmp.output_delay = "0";
                    }
                    if (logicTmp.cycle == null)
                        logicTmp.cycle = new CycleObj();
                    if (logicTmp.cycle.type == null || logicTmp.cycle.type=="")
                    {
                        logicTmp.cycle.type = "once";
                    }
                    if(logicTmp.input != null)
                    {
                        // Walks backwards so RemoveAt does not shift entries not yet checked.
                        // Inputs that are null, or have a null or empty condition list, are
                        // dropped.
                        for(int i =logicTmp.input.Count-1; i>=0; i--)
                        {
                            if(logicTmp.input[i] == null || logicTmp.input[i].condition==null || logicTmp.input[i].condition.Count==0)
                            {
                                logicTmp.input.RemoveAt(i);
                            }
                        }
                    }
                    if (logicTmp.output != null)
                    {
                        // Outputs that are null, or have a null or empty status list, are dropped
                        // by the same backward walk.
                        for (int i = logicTmp.output.Count - 1; i >= 0; i--)
                        {
                            if (logicTmp.output[i] == null || logicTmp.output[i].status == null || logicTmp.output[i].status.Count == 0)
                            {
                                logicTmp.output.RemoveAt(i);
                            }
                        }
                    }
                    // enable is nulled on the outgoing copy; EditLogicEnableFunction sends enable
                    // values in a request of its own.
                    logicTmp.enable = null;
                    sendTopicObject.objects.Add(logicTmp);
                    string strError = null;
                    if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, editLogicTopic, this, true))
                    {
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 修改场景的使能状态
        /// </summary>
        public bool EditLogicEnableFunction(List<LogicObject> LogicLists)
        {
            LogicEnableObject sendTopicObject = new LogicEnableObject();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            for (int x = 0; x < LogicLists.Count; x++)
            {
                LogicEnableObjectForUpload LogicEnableObjectForUploadTmp = new LogicEnableObjectForUpload();
                LogicEnableObjectForUploadTmp.sid = LogicLists[x].sid;
                // A null or empty enable becomes "false"; any other string is sent unchanged
                // without checking it.
                if (LogicLists[x].enable == null)
                {
                    LogicEnableObjectForUploadTmp.enable = "false";  
                }
                else
                {
                    if(LogicLists[x].enable == "")  LogicEnableObjectForUploadTmp.enable = "false";  
                    else LogicEnableObjectForUploadTmp.enable = LogicLists[x].enable;             
                }
                sendTopicObject.objects.Add(LogicEnableObjectForUploadTmp);
            }
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, editLogicEnableTopic, this, true))
            {
                // All sids go in one request; the pause after it is 50, the longest in this file.
                CommonFunction.TimeBetwnNext(50, this);
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// 读取安防列表
        /// </summary>
        public bool ReadSecurityList()
        {
            // Sends no sids, which sets this request apart from ReadSecurityBypassSetting; the
            // reply goes through Gateway_receiveEvent like the other reads.
            SecurityBypassReadStruct sendTopicObject = new SecurityBypassReadStruct();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, getSecurityListTopic, this, true))
            {
                Gateway_receiveEvent(this, getSecurityListTopic, strError, null);
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }

        public bool SaveSecurityBypassSetting(List<SecurityObject> list)
        {
            SecurityBypassUploadStruct sendTopicObject = new SecurityBypassUploadStruct();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            string strError = null;

            // One upload entry per security object, each holding its sid and a sid/bypass pair for
            // every input.
            foreach( SecurityObject so in list)
            {
                SecurityBypassUploadObject item = new SecurityBypassUploadObject();
                item.sid = so.sid;
                foreach( LogicInput li in so.input)
                {
                    SecurityInput si = new SecurityInput();
                    si.sid = li.sid;
                    // Each input is read through an as cast to SecurityInput to take its bypass
                    // value.
                    si.bypass = (li as SecurityInput).bypass;
                    item.input.Add(si);
                }
                sendTopicObject.objects.Add(item);
            }

            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, setSecurityBypassTopic, this, true))
            {
                // isSaveSecurityBypass is cleared on every item only after the send succeeds; on
                // failure the flags stay as they were.
                foreach (SecurityObject so in list)
                {
                    so.isSaveSecurityBypass = false;
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }


        /// <summary>
        /// 读取安防旁路设置
        /// </summary>
        public bool ReadSecurityBypassSetting(List<SecurityObject> list)
        {
            SecurityBypassReadStruct sendTopicObject = new SecurityBypassReadStruct();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            // Only the sids of the given objects are sent.
            foreach (SecurityObject so in list)
                sendTopicObject.objects.Add( new SidS { sid = so.sid } );
           string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, getSecurityBypassTopic, this, true))
            {
                Gateway_receiveEvent(this, getSecurityBypassTopic, strError, null);
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }


        /// <summary>
        /// 从安防列表中读取一个安防信息
        /// </summary>
        public bool ReadSingleSecuritybySid(string sid)
        {
            // Wraps a single SecurityObject holding just the sid.
            securityLists sendTopicObject = new securityLists();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            sendTopicObject.id = getMessageID();
            SecurityObject objectTmp = new SecurityObject();
            objectTmp.sid = sid;
            sendTopicObject.objects.Add(objectTmp);
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, getSecurityTopic, this, true))
            {
                Gateway_receiveEvent(this, getSecurityTopic, strError,null);
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// 对安防列表中添加或修改一个安防
        /// </summary>
        public bool AddOrModifySecurity(List<SecurityObject> LogicLists)
        {
            for (int x = 0; x < LogicLists.Count; x++)
            {
                securityListsForUpload sendTopicObject = new securityListsForUpload();
                // The JSON round trip converts SecurityObject to the upload type by matching
                // property names and yields new objects, so the defaults and removals below leave
                // the list items untouched.
                SecuritObjectForUpload securityTmp = JsonConvert.DeserializeObject<SecuritObjectForUpload>(JsonConvert.SerializeObject(LogicLists[x]));
                if (securityTmp != null)
                {
                    // Defaults for empty fields: output_delay "0", delay "0", status "enable",
                    // type "all".
                    if (securityTmp.output_delay == null || securityTmp.output_delay == "") securityTmp.output_delay = "0";
                    if (securityTmp.delay == null || securityTmp.delay == "") securityTmp.delay = "0";
                    if (securityTmp.status == null || securityTmp.status == "") securityTmp.status = "enable";
                    if (securityTmp.type == null || securityTmp.type == "") securityTmp.type = "all";
                    if (securityTmp.input != null)
                    {
                        // Same pruning as for logics: inputs with no conditions and, below,
                        // outputs with no status are removed, iterating backwards.
                        for (int i = securityTmp.input.Count - 1; i >= 0; i--)
                        {
                            if (securityTmp.input[i] == null || securityTmp.input[i].condition == null || securityTmp.input[i].condition.Count == 0)
                            {
                                securityTmp.input.RemoveAt(i);
                            }
                        }
                    }
                    if (securityTmp.output != null)
                    {
                        for (int i = securityTmp.output.Count - 1; i >= 0; i--)
                        {
                            if (securityTmp.output[i] == null || securityTmp.output[i].status == null || securityTmp.output[i].status.Count == 0)
                            {
                                securityTmp.output.RemoveAt(i);
                            }
                        }
                    }
                    // A new id and timestamp per security, each sent in its own request; the first
                    // failure returns false.
                    sendTopicObject.id = getMessageID();
                    sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                    sendTopicObject.objects.Add(securityTmp);
                    string strError = null;
                    if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, editSecurityTopic, this, true))
                    {
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 删除安防列表中的多个安防
        /// </summary>
        public bool DeleteSecurity(List<SecurityObject> DeleteSecurityTmp)
        {
            // Reuses the scene-deletion message types; only the topic sets this apart from
            // DeleteLogic.
            DeleteScene sendTopicObject = new DeleteScene();
            sendTopicObject.id = getMessageID();
            sendTopicObject.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < DeleteSecurityTmp.Count; i++)
            {
                SecurityObject securityTmp = DeleteSecurityTmp[i];
                DeletesceneObj deletesceneObjTmp = new DeletesceneObj();
                deletesceneObjTmp.sid = securityTmp.sid;
                sendTopicObject.objects.Add(deletesceneObjTmp);
            }
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopicObject, sendTopicObject.id, deleteSecurityTopic, this, true))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// JsonIgnore keeps this flag out of JSON. The search sets it to false at the start, and
        /// the queue handler sets it to true on a matching gateway.
        /// </summary>
        [JsonIgnore]
        public bool isStopSearchGateway { get; set; } = false;
        /// <summary>
        /// Runs a gateway search and, while it runs, lets SearchQueue_CollectionChanged update this
        /// instance from any reply whose MAC matches.
        /// </summary>
        public void SearchGatewayAfterChangeIP()
        {
            isStopSearchGateway = false;
            // Cleared so that only entries added during this search reach the handler.
            KNXUDPReceive.SearchQueue.Clear();
            KNXUDPReceive.SearchQueue.CollectionChanged += SearchQueue_CollectionChanged;
            // The handler is attached only for the duration of this call and detached when it
            // returns, so entries added afterwards are not processed.
            HDLUDP.SearchAGateWay(this);
            KNXUDPReceive.SearchQueue.CollectionChanged -= SearchQueue_CollectionChanged;
        }
        private void SearchQueue_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // Reacts only to Add actions; string items are parsed as a GateWayCommon and any
                // other item is ignored.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        if (item != null && item is string)
                        {
                            GateWayCommon newGateway = JsonConvert.DeserializeObject<GateWayCommon>((string)item);
                            if (newGateway != null && newGateway.objects != null)
                            {
                                // A match is a non-empty reply MAC equal, ignoring case, to
                                // objects.device_mac or to MAC with commas and dots removed:
                                // "0a.1b" compares as "0A1B".
                                if (newGateway.objects.device_mac != null && newGateway.objects.device_mac != ""
                                    && (newGateway.objects.device_mac.ToUpper() == this.objects.device_mac.ToUpper() ||
                                    newGateway.objects.device_mac.ToUpper() == this.MAC.Replace(",", "").Replace(".", "").ToUpper()
                                    ))
                                {
                                    isStopSearchGateway = true;
                                    // On a match the address to connect to, gatewayId, homeId and
                                    // oid are taken from the reply.
                                    if (IPAddressForConnectTmp != newGateway.objects.ip_address)
                                    {
                                        IPAddressForConnectTmp = newGateway.objects.ip_address;
                                    }
                                    if (this.objects.gatewayId != newGateway.objects.gatewayId)
                                    {
                                        this.objects.gatewayId = newGateway.objects.gatewayId;
                                    }
                                    if (this.objects.homeId != newGateway.objects.homeId)
                                    {
                                        this.objects.homeId = newGateway.objects.homeId;
                                    }
                                    if (this.objects.oid != newGateway.objects.oid)
                                    {
                                        this.objects.oid = newGateway.objects.oid;
                                    }
                                    // The slave list is replaced only when the reply has a
                                    // non-empty one; a null or empty list in the reply keeps the
                                    // current entries.
                                    if (newGateway.objects.slaver_list != null && newGateway.objects.slaver_list.Count > 0)
                                    {
                                        if (this.objects.slaver_list == null) this.objects.slaver_list = new List<SlaveGatewayAcessResponeObject>();
                                        this.objects.slaver_list.Clear();
                                        foreach (var oo in newGateway.objects.slaver_list) this.objects.slaver_list.Add(oo);
                                    }
                                    if(newGateway.objects.master_info !=null)
                                    {
                                        // master_info is created if absent, then its five fields
                                        // are copied one by one.
                                        if (this.objects.master_info == null) this.objects.master_info = new MasterInfo();
                                        this.objects.master_info.connected = newGateway.objects.master_info.connected;
                                        this.objects.master_info.gwId = newGateway.objects.master_info.gwId;
                                        this.objects.master_info.ip = newGateway.objects.master_info.ip;
                                        this.objects.master_info.mac = newGateway.objects.master_info.mac;
                                          this.objects.master_info.oid = newGateway.objects.master_info.oid;
                                    }
                                 
                                    // spkType and isLocalEncrypt are copied even when the reply
                                    // holds null.
                                    this.objects.spkType = newGateway.objects.spkType;
                                    this.objects.isLocalEncrypt = newGateway.objects.isLocalEncrypt;
                                    // Cleared so the gateway is no longer marked as needing a
                                    // search after an IP change.
                                    isNeedSearchGatewayAfterChangeIP = false;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception while parsing or copying goes to debug output, and the remaining
                // items of that event are skipped.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// A one-argument call binds to this overload under C# overload resolution, because the
        /// three-parameter overload would need its defaults filled in.
        /// </summary>
        public bool ModifyGatewayMac(string sMac)
        {
            ResetDevice sendTopic = new ResetDevice();
            sendTopic.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            sendTopic.id = getMessageID();
            sendTopic.objects = new ResetDeviceInfo();
            sendTopic.objects.device_mac = sMac;
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopic, sendTopic.id, editGatewayMacTopic, this,true))
            {
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Sends every driver code with its licence in one request; HomeID and acount are used only
        /// after the send succeeds.
        /// </summary>
        public bool Driverauthentication(long HomeID, AccountInfo acount, List<UploadProjectInfoToClound.CloundDriverLisceseItem> list)
        {
            DriverLicense sendJson = new DriverLicense();
            sendJson.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
            sendJson.id = getMessageID();
            
            foreach (UploadProjectInfoToClound.CloundDriverLisceseItem driverItem in list)
            {
                sendJson.objects.Add(new DriverLicenseObj() { driver_code = driverItem.driverCode, license = driverItem.license });
            }
            string strError = null;
            if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendJson, sendJson.id, setGatewayDriverLicenseTopic, this, true))
            {
                foreach (DriverLicenseObj dlo in sendJson.objects)
                {
                    // Each sent code and licence pair is passed to CheckLicense together with the
                    // home id and account.
                    UploadProjectInfoToClound.CheckLicense(HomeID, dlo, acount);
                }
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// With isNeedSetSecret true, sKey goes out with the MAC on the same topic; with it false,
        /// the request is the same as the one-argument overload.
        /// </summary>
        public bool ModifyGatewayMac(string sMac, bool isNeedSetSecret = false, string sKey = "")
        {
            if (isNeedSetSecret)
            {
                ResetDeviceWithSecret sendTopic = new ResetDeviceWithSecret();
                sendTopic.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                sendTopic.id = getMessageID();
                sendTopic.objects = new MacWithSecret();
                sendTopic.objects.device_mac = sMac;
                sendTopic.objects.Secret = sKey;
                string strError = null;
                // The request that carries the secret leaves out the trailing true that the plain
                // MAC request passes.
                if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopic, sendTopic.id, editGatewayMacTopic, this))
                {
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            else
            {
                ResetDevice sendTopic = new ResetDevice();
                sendTopic.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                sendTopic.id = getMessageID();
                sendTopic.objects = new ResetDeviceInfo();
                sendTopic.objects.device_mac = sMac;
                string strError = null;
                if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, sendTopic, sendTopic.id, editGatewayMacTopic, this,true))
                {
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            
            return true;
        }
        /// <summary>
        /// Sends a manually entered MAC, upper-cased, and on success syncs it locally.
        /// </summary>
        public bool SaveDeviceMacMaully(string strMac)
        {
            // Only a string of exactly 16 characters is sent; any other length returns true
            // without sending anything.
            if (strMac.Length == 16)
            {
                GatewayForUpload GatewayForUploadTmp = new GatewayForUpload();
                GatewayForUploadTmp.id = getMessageID();
                GatewayForUploadTmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();
                GatewayForUploadTmp.objects.device_mac = strMac.ToUpper();
                string strError = null;
                if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, GatewayForUploadTmp, GatewayForUploadTmp.id, editGatewayMacTopic, this,true))
                {
                    // After a successful send the local MAC is updated, SysMAC runs, and
                    // isSavedevice_mac is cleared.
                    objects.device_mac = strMac.ToUpper();
                    this.SysMAC();
                    objects.isSavedevice_mac = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            return true;
        }
       
        /// <summary>
        /// Overwrites the network, remote, master, encryption, speaker and server fields of objects
        /// with fixed defaults. Flags are the strings "true" and "false".
        /// </summary>
        public void ReadGateWayCommonDefaulConfig(CompanyProject CompanyProjectTmp)
        {
            objects.ip_address = "192.168.10.250";
            objects.ip_gateway = "192.168.10.1";
            objects.ip_mac = "48.44.4C.55.55.55";
            objects.netmask = "255.255.255.0";
            objects.dns1 = "114.114.114.114";
            objects.dns2 = "114.114.114.114";
            objects.remote = "true";
            objects.master = "true";
            objects.isLocalEncrypt = "false";
            objects.spkType = "new";
            // device_model is set only for KNX or ZIGBEE projects, both to the same model; other
            // protocol types keep the current value.
            if (CompanyProjectTmp.protocolType == "KNX")
            {
                objects.device_model = "M/GWASC.1";
            }
            else if (CompanyProjectTmp.protocolType == "ZIGBEE")
            {
                objects.device_model = "M/GWASC.1";
            }
            objects.server_addr = "https://cloud-gateway.example";
            DateTime myTmp = DateTime.Now;
            // The date is year-month-day with month and day padded to two digits, so month 3
            // becomes "03".
            myDeviceTime.objects.date = myTmp.Year.ToString() + "-" + myTmp.Month.ToString("D2") + "-" + myTmp.Day.ToString("D2");
            myDeviceLocation.objects.latitude = "39.54";
            myDeviceLocation.objects.longitude = "116.25";
        }

        private void CheckLocaSecreKey()
        {
            // Runs only when remote is "false" and isLocalEncrypt is non-null and not "true".
            if (this.objects.remote == "false" && this.objects.isLocalEncrypt != null && this.objects.isLocalEncrypt != "true")
            {
                string strTmp = "";
                // The first project with a non-empty localSecret whose device list contains this
                // instance supplies the secret; with none, strTmp stays empty.
                for (int i = 0; i < CsConst.myProjectList.Count; i++)
                {
                    ProjectStruct projectTmp = CsConst.myProjectList[i];
                    if (projectTmp.localSecret != null && projectTmp.localSecret != "" && projectTmp.myDeviceList.Contains(this))
                    {
                        strTmp = projectTmp.localSecret;
                        break;
                    }
                }
                // Sends when a project secret exists, when localSecret is null, or when it
                // differs. strTmp "" with localSecret "" sends nothing; strTmp "" with localSecret
                // "k" sends an empty secret.
                if ((strTmp != "" || this.localSecret == null) || this.localSecret != strTmp)
                {
                    GatewayForUpload GatewayForUploadTmp = new GatewayForUpload();
                    GatewayForUploadTmp.id = getMessageID();
                    GatewayForUploadTmp.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

                    GatewayForUploadTmp.objects.localSecret = strTmp;
                    string strError = null;
                    if (KNXUDP.FinalTcpSendArray(ref strError, tcpClient, GatewayForUploadTmp, GatewayForUploadTmp.id, editGatewayRemoteTopic, this, true))
                    {
                        // On success the secret is stored locally and the gateway is searched
                        // again to refresh its identity fields; a failed send changes nothing.
                        this.localSecret = strTmp;
                        SearchGatewayAfterChangeIP();
                    }
                }

            }
        }

        public void CheckMGWSIPDBaseInfo( byte[] arayTmp)
        {
            // The list is rebuilt from scratch on each call, so entries from an earlier reply are
            // dropped.
            myBaseLightList.Clear();
            // Counts the bytes after the first 47, excluding the last 2. A 55-byte array gives 6
            // bytes, that is, two 3-byte groups at indexes 47 and 50.
            int LightCounts = arayTmp.Length - 2 - 47;
             
            if (LightCounts > 0)
            {
                // Integer division drops any leftover bytes that do not form a full group of
                // three.
                for (int i = 0; i < LightCounts / 3; i++)
                {
                    int indexStart = 47 + i * 3;
                    if (arayTmp.Length > indexStart + 2)
                    {
                        // The first two bytes of a group pick the type: 1,1 adds relays and 1,0
                        // adds dimmers, and other pairs add nothing. The & on two bools gives the
                        // same result as &&.
                        if (arayTmp[indexStart] == 1 & arayTmp[indexStart + 1] == 1)//IDType
                        {
                            // The third byte is the loop count: [1,1,4] adds relays with LoopID 1
                            // to 4, and a count of 0 adds none.
                            for (int x = 1; x <= arayTmp[indexStart + 2]; x++)
                            {
                                LightRelay myLightRelay = new LightRelay(DeviceGuid, ProjectGuid);
                                // Names are the device name, a dash, language entry 290 and the
                                // loop number.
                                myLightRelay.Name = objects.device_name + "-" + CommonUserControl.ControlCommonCscont.myLanguageList[290].CurrentDisplay + x.ToString();
                                myLightRelay.LoopID = (byte)x;
                                myBaseLightList.Add(myLightRelay);
                            }
                        }
                        else if (arayTmp[indexStart] == 1 & arayTmp[indexStart + 1] == 0)//IDType
                        {
                            for (int x = 1; x <= arayTmp[indexStart + 2]; x++)
                            {
                                LightDimmer myLightDimmer = new LightDimmer(DeviceGuid, ProjectGuid);
                                // Dimmers follow the same pattern but use language entry 1757.
                                myLightDimmer.Name = objects.device_name + "-" + CommonUserControl.ControlCommonCscont.myLanguageList[1757].CurrentDisplay + x.ToString();
                                myLightDimmer.LoopID = (byte)x;
                                myBaseLightList.Add(myLightDimmer);
                            }
                        }
                    }
                }
            }
        }
    }

}

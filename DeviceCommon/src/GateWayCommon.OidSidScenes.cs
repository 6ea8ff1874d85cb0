/*
 * Builds JSON-ready request objects for a gateway and sends each one with KNXUDP.FinalTcpSendArray
 * over this.tcpClient, using a topic field that selects the operation. Every sender stamps a fresh
 * getMessageID() id and a CommonFunction.ConvertDateTimeLong13() time stamp, then returns false if
 * the send fails. On success it calls CommonFunction.TimeBetwnNext with this gateway, and the read
 * requests also hand the sent text to Gateway_receiveEvent. AddDeviceDBToGWDriverBus first
 * reconciles the bus driver entries with SidLists and OidLists, then uploads a copy of them.
 * BackUpGateWay drives a retrying, packet-by-packet backup by polling flags and
 * KNXUDPReceive.BackupRecive, which this file only resets.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace DeviceCommon
{
    public partial class GateWayCommon:DeviceBasic
    {
        /// <summary>
        /// 把BUS设备添加到驱动的数据
        /// </summary>
        /// <returns></returns>
        public bool AddDeviceDBToGWDriverBus(){
             //过滤bus sid
             for (var i = myAddDeviceDBToGWDriverBus.objects.Count - 1; i >= 0; i--){
                // The first pass walks myAddDeviceDBToGWDriverBus.objects from the end so that
                // RemoveAt(i) only shifts items already visited. For example, with three items
                // where index 1 is removed, index 0 is still reached next.
                var tt = myAddDeviceDBToGWDriverBus.objects[i];
                // Entries that arrive without attrs get one built from their own channel, net_id
                // and dev_id. Later steps write through tt.attrs, and the upload copy reads
                // BusObject.attrs for every entry.
                if (tt.attrs == null){
                    tt.attrs = new BusDriverObjectattrs();
                    tt.attrs.channel = tt.channel;
                    tt.attrs.net_id = tt.net_id;
                    tt.attrs.dev_id = tt.dev_id;
                }

                // The sid is captured in a local so the Where lambda below compares against this
                // entry's value.
                string sSid = tt.sid;
                // A channel of one or two characters is read as hexadecimal and widened to four
                // upper-case hex digits. For example, "A" gives 10 and then "000A", and "1F" gives
                // "001F". Longer channels and null or empty ones are left as they are. Text that
                // is not hex makes Convert.ToInt32 throw.
                if (tt.channel != null && tt.channel != "" && tt.channel.Length <= 2){
                    tt.channel = Convert.ToInt32(tt.channel, 16).ToString("X4");
                    // This parses the already widened tt.channel again, so attrs.channel gets the
                    // same four-digit text, for example "000A".
                    tt.attrs.channel = Convert.ToInt32(tt.channel, 16).ToString("X4");
                }

                // An entry whose sid no longer appears in SidLists is dropped from the driver
                // list, so only functions still known to the project are kept.
                if (SidLists.objects.ToList().Where(P => P.sid == sSid).Count() <= 0)
                {
                    myAddDeviceDBToGWDriverBus.objects.RemoveAt(i);
                }
            }
            
            
            //遍历比较sid：不相同则新增，相同则修改
            for (var i = SidLists.objects.Count - 1; i >= 0; i--)
            {
                // The second pass walks SidLists from the end. New entries are therefore appended
                // in reverse SidLists order. For example, sids s1, s2 and s3 with no existing
                // entries are added as s3, s2, s1.
                var tmpSid = SidLists.objects[i];
                // When a driver entry already has this sid, only its address is refreshed from the
                // device (oid) list. Name, channel, function list and src are left untouched here.
                if (myAddDeviceDBToGWDriverBus.objects.Where(P => P.sid == tmpSid.sid).Count() > 0)//已存在
                {
                    // Only the first OidLists entry with a matching oid is used. A sid whose oid
                    // is not in OidLists is left unchanged.
                    if (OidLists.objects.Where(p => p.oid == tmpSid.oid).Count() > 0)
                    {
                        var tmpOid = OidLists.objects.Where(p => p.oid == tmpSid.oid).FirstOrDefault();
                        // The address text is split into two-character parts: characters 0–1
                        // become net_id and characters 2–3 become dev_id. For example, "0105"
                        // gives net "01" and dev "05". Anything after the fourth character is
                        // ignored, and addresses shorter than four characters skip the update.
                        if (tmpOid.addresses.Length >= 4)
                        {
                            var tmpBus = myAddDeviceDBToGWDriverBus.objects.Where(P => P.sid == tmpSid.sid).FirstOrDefault();
                            tmpBus.net_id = tmpOid.addresses.Substring(0,2);
                            tmpBus.dev_id = tmpOid.addresses.Substring(2,2);
                            
                            tmpBus.attrs.net_id = tmpOid.addresses.Substring(0,2);
                            tmpBus.attrs.dev_id = tmpOid.addresses.Substring(2,2);
                        }
                    }
                }
                else
                {
                    // A sid with no driver entry gets a new entry only if its oid exists and has
                    // an address of at least four characters. Otherwise the sid stays absent from
                    // the driver list.
                    if (OidLists.objects.Where(p => p.oid == tmpSid.oid).Count() > 0)
                    {
                        var tmpOid = OidLists.objects.Where(p => p.oid == tmpSid.oid).FirstOrDefault();
                        if (tmpOid.addresses.Length >= 4)
                        {
                            var tmpBus = new AddDeviceDBBUSObjects();
                            tmpBus.net_id = tmpOid.addresses.Substring(0, 2);
                            tmpBus.dev_id = tmpOid.addresses.Substring(2, 2);
                            // The sid's numeric Channel is written as four upper-case hex digits.
                            // For example, 3 becomes "0003" and 26 becomes "001A". This matches
                            // the width the first pass gives to short channels.
                            tmpBus.channel = tmpSid.Channel.ToString("X4");
                            
                            tmpBus.attrs.net_id = tmpOid.addresses.Substring(0,2);
                            tmpBus.attrs.dev_id = tmpOid.addresses.Substring(2,2);
                            tmpBus.attrs.channel = tmpSid.Channel.ToString("X4");

                            tmpBus.spk = tmpSid.spk;
                            // New entries start with src "buspro". The src step below may replace
                            // it with the sid's own non-empty src.
                            tmpBus.src = "buspro";

                            tmpBus.sid = tmpSid.sid;
                            tmpBus.name = tmpSid.name;

                            // The function list is rebuilt from the sid's attributes. Each
                            // attribute's key becomes the function name and its data_type is
                            // carried over, in attribute order.
                            tmpBus.function.Clear();
                            for (int fLoop = 0; fLoop < tmpSid.attributes.Count; fLoop++)
                            {
                                var tmpFunction = new BusDriverFunction();
                                tmpFunction.data_type = tmpSid.attributes[fLoop].data_type;
                                tmpFunction.name = tmpSid.attributes[fLoop].key;
                                tmpBus.function.Add(tmpFunction);
                            }

                            myAddDeviceDBToGWDriverBus.objects.Add(tmpBus);
                        }
                    }
                }
            }

            // The company whose ProjectStructList contains this gateway's ProjectGuid is found,
            // and the first match is used. If no company lists the project, the src step is
            // skipped entirely.
            var companySelect = CsConst.myCompanyProject
                .Where(p => p.ProjectStructList.Select(t => t.ProjectGuid)
                .Contains(ProjectGuid))
                .FirstOrDefault();

            // For each driver entry that still has a sid in SidLists, an empty sid src is first
            // filled by SetSidSrcWhenEmpty. A non-empty sid src then overwrites the entry's src
            // whenever the two differ.
            if (companySelect != null)//如果srclist 不为空，那么通过sid  匹配 src ,设置（还是重新设置）
            {
                foreach(var temp in myAddDeviceDBToGWDriverBus.objects){
                    var sidTemp = SidLists.objects.Where(p => p.sid == temp.sid).FirstOrDefault();
                    if (sidTemp != null)
                    {
                        if (sidTemp.src == null || sidTemp.src == "")
                        {
                            SetSidSrcWhenEmpty(ProjectGuid, sidTemp, companySelect);
                        }

                        if (sidTemp.src != null && sidTemp.src != "" && temp.src != sidTemp.src)
                        {
                            temp.src = sidTemp.src;
                        }
                    }

                }
            }


            // A separate upload object is built field by field from the reconciled list. The
            // message sent has its own id and time stamp, driver_name "buspro", and the entries in
            // their current order.
            AddDeviceDBBUSForUpload mMyAddDeviceDBToGWDriverBus = new AddDeviceDBBUSForUpload();
            mMyAddDeviceDBToGWDriverBus.id = getMessageID();
            mMyAddDeviceDBToGWDriverBus.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            mMyAddDeviceDBToGWDriverBus.driver_name="buspro";
            foreach(var BusObject in myAddDeviceDBToGWDriverBus.objects){
                AddDeviceDBBUSObjectsForUpload BusTmp = new AddDeviceDBBUSObjectsForUpload();
                BusTmp.attrs.channel = BusObject.attrs.channel;
                BusTmp.attrs.dev_id = BusObject.attrs.dev_id;
                BusTmp.attrs.net_id = BusObject.attrs.net_id;
                BusTmp.channel = BusObject.channel;
                BusTmp.net_id = BusObject.net_id;
                BusTmp.dev_id = BusObject.dev_id;
                BusTmp.name = BusObject.name;
                BusTmp.sid = BusObject.sid;
                BusTmp.spk = BusObject.spk;
                BusTmp.src = BusObject.src;
                // The function list is copied into the upload entry item by item, keeping the same
                // order.
                BusObject.function.ToList().ForEach(t=>{
                    BusTmp.function.Add(t);
                });
                mMyAddDeviceDBToGWDriverBus.objects.Add(BusTmp);

            }
            // sSend is passed by ref into FinalTcpSendArray. A false result returns false
            // immediately without the TimeBetwnNext wait. A true result waits with 20 and then
            // returns true.
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mMyAddDeviceDBToGWDriverBus,mMyAddDeviceDBToGWDriverBus.id,editDriverconfigTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;

            return true;
        }

        /// <summary>
        /// 把AIPLUS 设备添加到驱动的数据
        /// </summary>
        /// <returns></returns>
        public bool AddAIPlusDriverConfig(){
            // The stored AI+ driver object is sent as it is, after its id and time stamp are
            // overwritten. Each call therefore changes those two fields on the shared
            // myAddDeviceDBToGWDriverAiPlus instance.
            myAddDeviceDBToGWDriverAiPlus.id = getMessageID();
            myAddDeviceDBToGWDriverAiPlus.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            myAddDeviceDBToGWDriverAiPlus.driver_name="AI+";
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,myAddDeviceDBToGWDriverAiPlus,myAddDeviceDBToGWDriverAiPlus.id,editDriverconfigTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;

            return true;
        }
        /// <summary>
        /// 获取网关信息
        /// </summary>
        /// <returns></returns>
        public bool GetGateWayInfoP2P()
        {
            // The request carries only this gateway's device_mac from this.objects.
            GetGatewayInfo getGatewayInfo = new GetGatewayInfo();
            
            getGatewayInfo.id = getMessageID();
            getGatewayInfo.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            getGatewayInfo.objects = new DeviceMacObj();
            getGatewayInfo.objects.device_mac = this.objects.device_mac;
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,getGatewayInfo,getGatewayInfo.id,getGatewayTopic,this,true,null)){
                // After a successful send, the sSend text filled in by FinalTcpSendArray goes to
                // Gateway_receiveEvent under the same topic. The wait then uses
                // BackupMaxSendByteOnce rather than the fixed 20 that the write requests use.
                Gateway_receiveEvent(this, getGatewayTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else return false;

            return true;
        }


        /// <summary>
        /// 获取网关远程信息
        /// </summary>
        /// <returns></returns>
        public bool GetGatewayRemoteInformation()
        {
           // The remote-information request is a bare topic object carrying only the id and time
           // stamp. The topic alone selects what the gateway returns.
           UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            
            topicObj.id = getMessageID();
            topicObj.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            string sSend=null;

            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,topicObj,topicObj.id,getGatewayRemoteTopic,this,true,null)){
                Gateway_receiveEvent(this, getGatewayRemoteTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }

            return true;
        }
        /// <summary>
        /// 读取网关系统时间
        /// </summary>
        /// <returns></returns>
        public bool ReadSysTime()
        {
           // Reading the system time follows the same bare-request pattern on getGatewayTimeTopic,
           // including the Gateway_receiveEvent hand-off and the BackupMaxSendByteOnce wait.
           UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            
            topicObj.id = getMessageID();
            topicObj.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            string sSend=null;
            if (KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,topicObj,topicObj.id,getGatewayTimeTopic,this,true,null))
            {              
                Gateway_receiveEvent(this, getGatewayTimeTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// 保存系统时间，发送过去。
        /// </summary>
        /// <returns></returns>
        public bool SaveSysTime()
        {
            //如果是修改
            if (myDeviceTime != null)
            {
                // When myDeviceTime is null, nothing is sent and the method still returns true. A
                // caller cannot tell "nothing to save" from a successful send by the result alone.
                myDeviceTime.id = getMessageID();
                myDeviceTime.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
                string sSend=null;
                if (KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,myDeviceTime,myDeviceTime.id,editGatewayTimeTopic,this,true,null))
                {
                    // The sent text is also passed to Gateway_receiveEvent on the edit topic
                    // before the fixed wait of 20.
                    Gateway_receiveEvent(this, editGatewayTimeTopic, sSend, null);
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取网关位置
        /// </summary>
        /// <returns></returns>
        public bool ReadGatewayLocation()
        {
           // Reading the location uses the bare topic-object request on getGatewayLocationTopic,
           // with the same hand-off and wait as the other reads.
           UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            
            topicObj.id = getMessageID();
            topicObj.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,topicObj,topicObj.id,getGatewayLocationTopic,this,true,null)){
                Gateway_receiveEvent(this, getGatewayLocationTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存经纬度，发送过去。
        /// </summary>
        /// <returns></returns>
        public bool SaveLocation()
        {
            //如果是修改
            if (myDeviceLocation != null)
            {
                // Like SaveSysTime, a null myDeviceLocation sends nothing and returns true.
                // Otherwise the stored object is reused with a new id and time stamp.
                myDeviceLocation.id = getMessageID();
                myDeviceLocation.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
                string sSend=null;
                if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,myDeviceLocation,myDeviceLocation.id,editGatewayLocationTopic,this,true,null)){
                    Gateway_receiveEvent(this, editGatewayLocationTopic, sSend, null);
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 删除oid列表
        /// </summary>
        /// <returns></returns>
        public bool DeleteOid(List<oidObject> oidLists)
        {
            // A null or empty list sends nothing and returns true. Each item contributes only its
            // oid to the delete request, in list order, and duplicates are sent as given.
            if(oidLists!=null&&oidLists.Count!=0){
                DeleteoidStruct Deleteoids = new DeleteoidStruct();
                Deleteoids.id = getMessageID();
                Deleteoids.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
                oidLists.ForEach(t=>{
                    DeleteoidObject deleteoidObject = new DeleteoidObject();
                    deleteoidObject.oid = t.oid;
                    Deleteoids.objects.Add(deleteoidObject);
                });
                string sSend=null;
                if (KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,Deleteoids,Deleteoids.id,deleteDeviceTopic,this,true,null))
                {                    
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// 删除sid 列表（所有的功能）
        /// </summary>
        /// <returns></returns>
        public bool DeleteSid(List<sidObject> sidLists)
        {
            // A null or empty list sends nothing and returns true. A non-empty list always
            // produces a send, even if every item is filtered out below and the object list is
            // empty.
            if(sidLists!=null&&sidLists.Count!=0){
                DeletesidStruct Deletesids = new DeletesidStruct();
                Deletesids.id = getMessageID();
                Deletesids.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
                sidLists.ForEach(t=>{
                    // The condition reduces to src not equal to "zigbee" or isRemovezigbeeFunction
                    // being true. For example, a "buspro" sid is always listed, while a "zigbee"
                    // sid is listed only when its isRemovezigbeeFunction flag is set.
                    if (t.src != "zigbee" || (t.src == "zigbee" && t.isRemovezigbeeFunction))
                    {
                        DeletesidObject deletesidObject = new DeletesidObject();
                        deletesidObject.sid = t.sid;
                        Deletesids.objects.Add(deletesidObject);
                    }
                });
                string sSend=null;
                if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,Deletesids,Deletesids.id,deleteFunctionAttributeTopic,this,true,null)){
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 发送添加oid列表
        /// </summary>
        /// <param name="oidlists"></param>
        /// <returns></returns>
        public bool AddOidList(List<oidObject> oidlists)
        {
            // Each device is copied into a new oidObject with six fields: oid, device_name,
            // device_mac, addresses, driver_code and device_model. Other fields of the caller's
            // objects are not sent. An empty list still sends a request with no objects.
            oidLists mOidLists = new oidLists();
            mOidLists.id = getMessageID();
            mOidLists.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < oidlists.Count; i++)
            {
                oidObject objects = new oidObject();
                objects.oid = oidlists[i].oid;
                objects.device_name = oidlists[i].device_name;
                objects.device_mac = oidlists[i].device_mac;
                objects.addresses = oidlists[i].addresses;
                objects.driver_code = oidlists[i].driver_code;
                objects.device_model = oidlists[i].device_model;                
                mOidLists.objects.Add(objects);
            }

            string sSend=null;
             if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mOidLists,mOidLists.id,addDeviceTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
          
            return true;
        }

        /// <summary>
        ///  发送添加sid 列表（所有的功能）
        /// </summary>
        /// <param name="sidObjectTmp"></param>
        /// <returns></returns>
        public bool AddSidFunctionList(List<sidObject> sidObjectTmp)
        {
            // Each sid is copied with sid, omodel, spk, name and src, plus a fresh Function for
            // every attribute. Each copied Function carries data_type, key, max, min and the full
            // value list. The Count check only skips an empty loop, so sids without attributes are
            // still sent with an empty attributes list.
            sidLists mSidLists = new sidLists();
            mSidLists.id = getMessageID();
            mSidLists.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < sidObjectTmp.Count; i++)
            {
                sidObject sidObject = new sidObject();
                sidObject.sid = sidObjectTmp[i].sid; 
                sidObject.omodel = sidObjectTmp[i].omodel; 
                sidObject.spk = sidObjectTmp[i].spk; 
                sidObject.name = sidObjectTmp[i].name; 
                sidObject.src =sidObjectTmp[i].src;
                if (sidObjectTmp[i].attributes.Count > 0)
                {
                     for (int j = 0; j < sidObjectTmp[i].attributes.Count; j++)
                     {
                        UploadProjectInfoToClound.Function FunctionTmp = new UploadProjectInfoToClound.Function();
                        FunctionTmp.data_type = sidObjectTmp[i].attributes[j].data_type;
                        FunctionTmp.key = sidObjectTmp[i].attributes[j].key;
                        FunctionTmp.max = sidObjectTmp[i].attributes[j].max;
                        FunctionTmp.min = sidObjectTmp[i].attributes[j].min;
                        // The value list is copied element by element into the new Function, so
                        // the request keeps the caller's value order.
                        sidObjectTmp[i].attributes[j].value.ToList().ForEach(t=> FunctionTmp.value.Add(t));
                        sidObject.attributes.Add(FunctionTmp);
                     }

                }
                mSidLists.objects.Add(sidObject);
            }

            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mSidLists,mSidLists.id,addFunctionAttributeTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            return true;
        }




        /// <summary>
        /// 修改sid的功能
        /// </summary>
        /// <param name="sidObjectTmp"></param>
        /// <returns></returns>
        public bool EidtSidFunctionList(List<sidObject> sidObjectTmp)
        {
            // Builds the same shape of sid message as AddSidFunctionList but sends it on
            // editFunctionAttributeTopic. The gateway therefore receives the full attribute list
            // for each sid rather than only the changed parts.
            sidLists mEidtSidLists = new sidLists();
            mEidtSidLists.id = getMessageID();
            mEidtSidLists.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < sidObjectTmp.Count; i++)
            {
                sidObject mEidtSidObject = new sidObject();
                mEidtSidObject.sid = sidObjectTmp[i].sid; 
                mEidtSidObject.omodel = sidObjectTmp[i].omodel; 
                mEidtSidObject.spk = sidObjectTmp[i].spk; 
                mEidtSidObject.name = sidObjectTmp[i].name; 
                mEidtSidObject.src =sidObjectTmp[i].src;

                for (int j = 0; j < sidObjectTmp[i].attributes.Count; j++)
                {
                    var tmpFunction=sidObjectTmp[i].attributes[j];
                    UploadProjectInfoToClound.Function FunctionTmp = new UploadProjectInfoToClound.Function();
                    FunctionTmp.data_type = tmpFunction.data_type;
                    FunctionTmp.key = tmpFunction.key;
                    FunctionTmp.max = tmpFunction.max;
                    FunctionTmp.min = tmpFunction.min;
                    tmpFunction.value.ToList().ForEach(t=> FunctionTmp.value.Add(t));
                    mEidtSidObject.attributes.Add(FunctionTmp);
                }
                mEidtSidLists.objects.Add(mEidtSidObject);
            }

            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mEidtSidLists,mEidtSidLists.id,editFunctionAttributeTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }

            return true;
        }


         #region scene

        /// <summary>
        /// 获取场景列表
        /// </summary>
        /// <returns></returns>
        public bool ReadSceneListWithTopic()
        {
            // Requesting the scene list follows the bare topic-object pattern, including the
            // Gateway_receiveEvent hand-off and the BackupMaxSendByteOnce wait.
            UploadProjectInfoToClound.TopicObj topicObj = new UploadProjectInfoToClound.TopicObj();
            topicObj.id = getMessageID();
            topicObj.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            string sSend=null;

            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,topicObj,topicObj.id,getScenesListTopic,this,true,null)){
                Gateway_receiveEvent(this, getScenesListTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }


            return true;
        }
        /// <summary>
        /// 获取场景一个详情
        /// </summary>
        /// <param name="sSceneSid"></param>
        public bool readOneSceneTargetWithSid(string sSceneSid)
        {
            // Exactly one object holding the requested scene sid is sent. A null or empty sid is
            // passed through unchecked.
            GetSingleSceneTarget mGetSingleSceneTargetTopicObj = new GetSingleSceneTarget();
            mGetSingleSceneTargetTopicObj.id = getMessageID();
            mGetSingleSceneTargetTopicObj.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            GetSingleSceneTargetObj objtmp = new GetSingleSceneTargetObj();
            objtmp.sid=sSceneSid;
            mGetSingleSceneTargetTopicObj.objects.Add(objtmp);
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mGetSingleSceneTargetTopicObj,mGetSingleSceneTargetTopicObj.id,getSceneTopic,this,true,null)){
                Gateway_receiveEvent(this, getSceneTopic, sSend, null);
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除场景
        /// </summary>
        /// <param name="DeleteScene"></param>
        /// <returns></returns>
        public bool DeleteScne(List<sceneObj> DeleteScene)
        {
            // Only the sid of each scene is sent for deletion, in list order. An empty list still
            // sends a request with no objects.
            DeleteScene mDeleteScene = new DeleteScene();
            mDeleteScene.id = getMessageID();
            mDeleteScene.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < DeleteScene.Count; i++)
            {
                var tmpDeleteSceneObj=DeleteScene[i];
                DeletesceneObj objtmp = new DeletesceneObj();
                objtmp.sid=tmpDeleteSceneObj.sid;
                mDeleteScene.objects.Add(objtmp);
            }
            string sSend=null;
             if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,mDeleteScene,mDeleteScene.id,deleteSceneTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else{
                return false;
            }

            return true;
        }

        
         /// <summary>
        /// 创建场景
        /// </summary>
        /// <param name="sceneObjList"></param>
        /// <returns></returns>
        public bool CreatScene(List<sceneObj> sceneObjList)
        {
            // Each scene is copied with name, sid, delay, group, its uids and its functions. Each
            // function carries its delay, target sid and every status key/value pair. Unlike
            // EditScne, gatewayId is not copied here.
            CreatSceneInfo creatScene = new CreatSceneInfo();
            creatScene.id = getMessageID();
            creatScene.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < sceneObjList.Count; i++)
            {
                sceneObjForUplpoad tempScene = new sceneObjForUplpoad();
                var tmpSceneObjList=sceneObjList[i];
                tempScene.name =tmpSceneObjList.name;
                tempScene.sid = tmpSceneObjList.sid;
                tempScene.delay = tmpSceneObjList.delay;
                tempScene.group = tmpSceneObjList.group;
                // The uids are copied one by one in the caller's order.
                tmpSceneObjList.uids.ToList().ForEach(t=> tempScene.uids.Add(t));
                if (tmpSceneObjList.functions.Count > 0)
                {
                    for (int j = 0; j < tmpSceneObjList.functions.Count; j++)
                    {
                        SceneFuncObj SceneFuncObjTmp = new SceneFuncObj();
                        var tmpSceneFuncObj=tmpSceneObjList.functions[j];
                        SceneFuncObjTmp.delay = tmpSceneFuncObj.delay;
                        SceneFuncObjTmp.sid = tmpSceneFuncObj.sid;
                        // Each status entry is rebuilt as a new statusObj holding only key and
                        // value, so any other status fields are dropped from the upload.
                        tmpSceneFuncObj.status.ToList().ForEach(t => {
                            statusObj statusObj = new statusObj();
                            statusObj.key = t.key;
                            statusObj.value = t.value;
                            SceneFuncObjTmp.status.Add(statusObj);
                        });
                        tempScene.functions.Add(SceneFuncObjTmp);
                    }

                }
                creatScene.objects.Add(tempScene);
            }

            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,creatScene,creatScene.id,addSceneTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else{
                return false;
            }

            return true;


        }
       

        /// <summary>
        /// 重新编辑场景
        /// </summary>
        /// <param name="editcene"></param>
        public bool EditScne(List<sceneObj> editcene)
        {
            // The edit message also carries gatewayId. It builds the functions first and the uids
            // second, which fixes the order of both lists as the caller gave them.
            sceneListsForUpload upload = new sceneListsForUpload();
            upload.id = getMessageID();
            upload.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            for (int i = 0; i < editcene.Count; i++)
            {
                sceneObjForUplpoad objTmp = new sceneObjForUplpoad();
                objTmp.sid = editcene[i].sid;
                objTmp.delay = editcene[i].delay;
                objTmp.gatewayId = editcene[i].gatewayId;
                objTmp.name = editcene[i].name;
                objTmp.group = editcene[i].group;
                for (int j = 0; j < editcene[i].functions.Count; j++)
                {
                    var tmpCsSceneFunctionObj=editcene[i].functions[j];
                    SceneFuncObj funcTargetObj = new SceneFuncObj();
                    funcTargetObj.delay = tmpCsSceneFunctionObj.delay;
                    funcTargetObj.sid = tmpCsSceneFunctionObj.sid;
                    // An empty status list leaves the function's status empty, but the function
                    // itself is still added with its delay and sid.
                    if (tmpCsSceneFunctionObj.status.Count > 0)
                    {
                        tmpCsSceneFunctionObj.status.ToList().ForEach(t => {
                            statusObj statusObj = new statusObj();
                            statusObj.key = t.key;
                            statusObj.value = t.value;
                            funcTargetObj.status.Add(statusObj);
                        });
                    }
                    objTmp.functions.Add(funcTargetObj);
                }
                for (int j = 0; j < editcene[i].uids.Count; j++)
                {
                    objTmp.uids.Add(editcene[i].uids[j]);
                }
                upload.objects.Add(objTmp);
            }
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,upload,upload.id,editSceneTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(20, this);
            }
            else{
                return false;
            }

            return true;
        }

        #endregion



        /// <summary>
        /// 手持设备定位
        /// </summary>
        /// <returns></returns>
        public bool PointingDevice()
        {
           // The same BackupMaxSendByteOnce value is used as the duration_time sent to the device
           // and as the wait after sending.
           PositioningDeviceInfo positioning = new PositioningDeviceInfo();
            
            positioning.id = getMessageID();
            positioning.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            positioning.objects = new PositioningDevice();
            positioning.objects.device_mac = this.objects.device_mac;
            positioning.objects.duration_time = BackupMaxSendByteOnce;
            string sSend=null;
            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,positioning,positioning.id,findDeviceTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }
           
            return true;
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        /// <returns></returns>
        public bool ClearData()
        {
            // The reset request names this gateway by its device_mac and goes out on
            // initializeGatewayTopic. The BackupMaxSendByteOnce wait follows a successful send.
            ResetDevice resetDevice = new ResetDevice();
            resetDevice.time_stamp=CommonFunction.ConvertDateTimeLong13().ToString();
            resetDevice.id = getMessageID();
            resetDevice.objects = new ResetDeviceInfo();
            resetDevice.objects.device_mac = this.objects.device_mac;
            string sSend=null;

            if(KNXUDP.FinalTcpSendArray(ref sSend,this.tcpClient,resetDevice,resetDevice.id,initializeGatewayTopic,this,true,null)){
                CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
            }
            else{
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// JsonIgnore keeps these runtime backup, restore and driver-setup values out of the
        /// gateway's Json.NET output.
        /// </summary>
        [JsonIgnore]
        public string BackupFilePath { get; set; }

        [JsonIgnore]
        private int DriverStupPacketSum { get; set; }

        [JsonIgnore]
        private int DriverMaxSendByteOnce { get; set; }

        [JsonIgnore]
        private long BackupMaxLength { get; set; }

        /// <summary>
        /// This is the upper bound of the packet loop in BackUpGateWay, which requests packets 1
        /// through BackupPacketSum. A value of zero or less requests no packets. It is also the
        /// divisor in the progress formula, but that is reached only when the loop runs, so it
        /// never divides by zero.
        /// </summary>
        [JsonIgnore]
        private int BackupPacketSum { get; set; }

        [JsonIgnore]
        private int RestorPacketSum { get; set; }

        [JsonIgnore]
        private int DriverStupCurrentPackNum { get; set; }

        [JsonIgnore]
        private int RestorMaxSendByteOnce { get; set; }

        [JsonIgnore]
        private int RestorCurrentPackNum { get; set; }


        /// <summary>
        /// BackUpGateWay resets this to false and then spins until it becomes true or ten requests
        /// have timed out.
        /// </summary>
        [JsonIgnore]
        public bool isBackupStarted { get; set; }


        /// <summary>
        /// BackUpGateWay resets this to false and returns its value. It is polled for up to 10000
        /// after the packet phase.
        /// </summary>
        [JsonIgnore]
        public bool isBackupGatewaySuccess { get; set; }


        [JsonIgnore]
        public bool isRestoreGatewaySuccess { get; set; }


        [JsonIgnore]
        public bool isRestoreStart { get; set; }


        [JsonIgnore]
        public bool isDriverSetupSuccess { get; set; }


        [JsonIgnore]
        public bool isDriverUninstallSuccess { get; set; }


        [JsonIgnore]
        public bool isDriverSetupSuccessAndRestart { get; set; }


        [JsonIgnore]
        public bool isDriverSetupStar { get; set; }


        [JsonIgnore]
        public bool isReadDirverSucceess { get; set; }



        /// <summary>
        /// 备份下载网关信息
        /// </summary>
        /// <returns></returns>
        public bool BackUpGateWay()
        {
            // Both flags and the shared packet buffer are cleared first so that packets or results
            // from an earlier run cannot satisfy the waits below. Progress is reported as 0.
            isBackupStarted = false;
            isBackupGatewaySuccess = false;
            KNXUDPReceive.BackupRecive.Clear();
            OnProcess(0);
            DateTime SentTime = DateTime.Now;
            DateTime OldSentTime = DateTime.Now;
            int iTime = 0;
        // Each pass re-sends the request for backup data and restarts the timer. iTime counts
        // retries: after 2000 without isBackupStarted, the request is repeated until iTime passes
        // 8. That gives 10 requests in total before the loop breaks.
        Loop://第一次通知数据大小            
            OldSentTime = DateTime.Now;
            AskGatewayForBackUpData();
            // This is a busy wait with no sleep. It ends only when isBackupStarted changes or
            // Compare between the two times exceeds 2000.
            while (isBackupStarted == false)
            {
                SentTime = DateTime.Now;
                if (CommonFunction.Compare(SentTime, OldSentTime) > 2000)
                {
                    if (iTime > 8)
                    {
                        break;
                    }
                    iTime++;
                  
                    goto Loop;
                }
            }
            if (isBackupStarted == true)
            {
                // Packets are requested one at a time, numbered from 1 up to and including
                // BackupPacketSum. The next packet is not requested until the current one is seen
                // in BackupRecive.
                for (int iPackNum = 1; iPackNum <= BackupPacketSum; iPackNum++)
                {
                    // The retry counter restarts for each packet. A packet is requested at most 6
                    // times: iTime goes from 0 to 5, and the sixth timeout jumps to Loop1.
                    iTime = 0;
                LoopPack:
                    SentTime = DateTime.Now;
                    OldSentTime = DateTime.Now;
                    StartBackupGatewayData(iPackNum);
                    bool bReceived = false;
                    while (!bReceived)
                    {
                        // A packet counts as received if any item in BackupRecive has its PackID.
                        // Order and duplicates do not matter, so earlier packets left in the list
                        // do not block later ones.
                        for (int i = 0; i < KNXUDPReceive.BackupRecive.Count; i++)
                        {
                            if (KNXUDPReceive.BackupRecive[i].PackID == iPackNum)
                            {
                                bReceived = true;
                                break;
                            }
                        }
                        SentTime = DateTime.Now;
                        if (CommonFunction.Compare(SentTime, OldSentTime) > 2000)
                        {
                            if (iTime > 4)
                            {
                                // Giving up on one packet skips the remaining packets and the
                                // final success wait. The method then returns
                                // isBackupGatewaySuccess as it stands.
                                goto Loop1;
                            }
                            iTime++;
                          
                            goto LoopPack;
                        }
                    }
                    // Progress after each packet is BackupMaxSendByteOnce plus
                    // iPackNum*80/BackupPacketSum, using integer division. For example, with 8
                    // packets, packet 4 adds 320/8 = 40, and the last packet always adds 80.
                    OnProcess(BackupMaxSendByteOnce + ((iPackNum * 80) / BackupPacketSum));
                }
            }
            // This final wait also runs when the start phase timed out. isBackupGatewaySuccess is
            // polled for up to 10000 before the method returns.
            OldSentTime = DateTime.Now;
            SentTime = DateTime.Now;
            while (isBackupGatewaySuccess == false)
            {
                SentTime = DateTime.Now;
                if (CommonFunction.Compare(SentTime, OldSentTime) > 10000)
                {
                    break;
                }
            }
        // Every path ends here. The method's result is the isBackupGatewaySuccess flag, not
        // whether all packets arrived.
        Loop1: return isBackupGatewaySuccess;
        }
        
    }



    

}

/*
 * Applies one message from a gateway to that gateway's in-memory model. The topic string is
 * matched against a chain of known topic fields, the JSON payload is deserialized with Json.NET,
 * and selected fields are copied into the gateway's collections: scenes, OIDs, SIDs, logic,
 * security, time, location, rooms, bindings and driver configuration. List topics rebuild a
 * collection, while detail topics only update entries that a list topic already added, matched by
 * sid, so the list must arrive first. A payload of "hex" with a session is read as a binary frame
 * driving driver install and uninstall, backup download and restore. Every exception is caught and
 * written to the debug output.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static DeviceCommon.CommonFunction;
using static DeviceCommon.KNXUDPReceive;
namespace DeviceCommon
{
	#region Gateway

    public partial class GateWayCommon:DeviceBasic
    {
		/// <summary>
		/// Static entry point that gets its result only by changing GateWayCommonTmp, the shared
		/// project list in CsConst and, for backups, a file on disk. Only the first topic that
		/// matches in the else-if chain runs. appSession is read only in the final branch, when the
		/// topic matched nothing and the payload is the literal "hex".
		/// </summary>
		public static void Gateway_receiveEvent(GateWayCommon GateWayCommonTmp, string strTopic, string strContext, AppSession appSession = null)
        {
            try
            {
                // A null, empty or whitespace payload returns before any collection is cleared, so
                // an empty message leaves the gateway's lists untouched.
                if (strContext == null || strContext.Trim() == "") return;
                if (strTopic == getScenesListTopic)
                {
                    #region 网关场景列表上传


                    // The scene list is cleared before deserializing. If the payload is not valid
                    // JSON, DeserializeObject throws, the catch below takes over, and SceneLists
                    // stays empty until a valid list arrives.
                    GateWayCommonTmp.SceneLists.objects.Clear();

                    sceneLists sceneListsTmp = JsonConvert.DeserializeObject<sceneLists>(strContext);

                    if (sceneListsTmp != null)
                    {
                        if (sceneListsTmp.objects != null)
                        {
                            // Each non-null entry is rebuilt rather than reused, so every stored
                            // scene carries this gateway's DeviceGuid and ProjectGuid from the
                            // sceneObj constructor. Null entries are skipped.
                            for (int iCount = 0; iCount < sceneListsTmp.objects.Count(); iCount++)
                            {
                                sceneObj item = sceneListsTmp.objects[iCount];
                                if (item != null)
                                {
                                    // Only the header fields are copied here. Functions and uids
                                    // are not taken from the list message; they are filled later
                                    // by the getSceneTopic branch for the same sid.
                                    sceneObj sceneObjTmp = new sceneObj(GateWayCommonTmp.DeviceGuid, GateWayCommonTmp.ProjectGuid);
                                    sceneObjTmp.delay = item.delay;
                                    sceneObjTmp.gatewayId = item.gatewayId;
                                    sceneObjTmp.group = item.group;
                                    sceneObjTmp.name = item.name;
                                    sceneObjTmp.sid = item.sid;
                                    // The three flags are reset on every rebuilt entry, so a
                                    // freshly uploaded list never carries a delete, new-scene or
                                    // save mark from before.
                                    sceneObjTmp.isDelete = false;
                                    sceneObjTmp.isAndNewScene = false;
                                    sceneObjTmp.isSaveInfo = false;
                                    GateWayCommonTmp.SceneLists.objects.Add(sceneObjTmp);
                                }  
                            }
                        }
                    }
                    #endregion
                }
                else if (strTopic == getSceneTopic)
                {
                    #region 网关场景上传

                    // The new instance is replaced at once by the deserialized value. If the
                    // payload is JSON null, the result is null and the guard below skips the
                    // branch.
                    sceneLists SceneResponseTmp = new sceneLists();

                    SceneResponseTmp = JsonConvert.DeserializeObject<sceneLists>(strContext);

                    // Only objects[0] is used, so a message naming several scenes updates just the
                    // first.
                    if (SceneResponseTmp != null && SceneResponseTmp.objects != null && SceneResponseTmp.objects.Count > 0)
                    {
                        // A scene is updated only if SceneLists already holds an entry with the
                        // same sid, which the list topic above supplies. An unknown sid is dropped
                        // without error. Because the Count test uses the same predicate, the
                        // FirstOrDefault below cannot return null.
                        if (GateWayCommonTmp.SceneLists.objects.Count(P => P.sid == SceneResponseTmp.objects[0].sid) > 0)
                        {
                            sceneObj sceneObjTmp = GateWayCommonTmp.SceneLists.objects.Where(P => P.sid == SceneResponseTmp.objects[0].sid).FirstOrDefault();
                            // The stored functions are replaced wholesale: cleared, then rebuilt
                            // one by one from the response in the same order.
                            sceneObjTmp.functions.Clear();
                            for (int i = 0; i < SceneResponseTmp.objects[0].functions.Count; i++)
                            {
                                SceneFuncObj item = SceneResponseTmp.objects[0].functions[i];
                                SceneFuncObj sceneFuncObjTmp = new SceneFuncObj();
                                sceneFuncObjTmp.sid = item.sid;
                                sceneFuncObjTmp.delay = item.delay;
                                // Status pairs are copied key and value into fresh statusObj
                                // instances. A null or empty status list leaves the new function
                                // with an empty status collection.
                                if (item.status != null)
                                {
                                    if (item.status.Count > 0)
                                    {
                                        for (int j = 0; j < item.status.Count; j++)
                                        {
                                            statusObj statusObjTmp = new statusObj();
                                            statusObjTmp.key = item.status[j].key;
                                            statusObjTmp.value = item.status[j].value;
                                            sceneFuncObjTmp.status.Add(statusObjTmp);
                                        }
                                    }
                                }
                                sceneObjTmp.functions.Add(sceneFuncObjTmp);
                            }
                            // uids are taken directly from the response's first object, then the
                            // save flag is reset so the updated scene counts as changed.
                            sceneObjTmp.uids = SceneResponseTmp.objects[0].uids;
                            sceneObjTmp.isSaveInfo = false;
                        }
                    }
                    #endregion
                }
                else if (strTopic == getDeviceListTopic)
                {
                    #region 网关OID列表上传


                    // Unlike the scene list, this payload is deserialized before the clear. A
                    // parse failure throws first and leaves the previous OidLists contents in
                    // place.
                    oidLists oidListsTmp = JsonConvert.DeserializeObject<oidLists>(strContext);
                    GateWayCommonTmp.OidLists.objects.Clear();

                    if (oidListsTmp != null && oidListsTmp.objects != null)
                    {
                        // Each non-null entry becomes a new oidObject. The surrounding code then
                        // tries to link it to a project device by MAC address first, and by subnet
                        // and device ID second.
                        for (int i = 0; i < oidListsTmp.objects.Count; i++)
                        {
                            oidObject item = oidListsTmp.objects[i];
                            if (item != null)
                            {
                                oidObject oidObjectTmp = new oidObject();
                                oidObjectTmp.addresses = item.addresses;
                                oidObjectTmp.device_mac = item.device_mac;


                                //初始化OidLists.objects[i].DeviceGuid                               
                                Byte subnetidTmp = 0;
                                Byte deviceidTmp = 0;
                                // Only a four-character address is resolved, read as two hex
                                // bytes. For example, "0A1F" gives subnet 0x0A = 10 and device
                                // 0x1F = 31. A non-hex address makes Convert.ToByte throw, which
                                // ends the whole rebuild in the catch with the list partly filled.
                                // Other lengths keep the default DeviceGuid.
                                if (oidObjectTmp.addresses.Length == 4)
                                {
                                    subnetidTmp = Convert.ToByte(oidObjectTmp.addresses.Substring(0, 2), 16);
                                    deviceidTmp = Convert.ToByte(oidObjectTmp.addresses.Substring(2, 2), 16);

                                    // The gateway's project is looked up in the global project
                                    // list by ProjectGuid. Without a matching project, no
                                    // DeviceGuid is assigned.
                                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == GateWayCommonTmp.ProjectGuid).Count() > 0)
                                    {
                                        ProjectStruct tempProjectStruct = CsConst.myProjectList.Where(p => p.ProjectGuid == GateWayCommonTmp.ProjectGuid).FirstOrDefault();
                                        // MACs are compared after removing dots and commas and
                                        // upper-casing both sides, so "aa.bb,cc" on one side
                                        // matches "AABBCC" on the other.
                                        if (tempProjectStruct.myDeviceList.Where(p => p.MAC.Replace(".", "").Replace(",", "").ToUpper() == oidObjectTmp.device_mac.Replace(".", "").Replace(",", "").ToUpper()).Count() > 0)
                                        {
                                            var tempDbTmp = tempProjectStruct.myDeviceList.Where(p => p.MAC.Replace(".", "").Replace(",", "").ToUpper() == oidObjectTmp.device_mac.Replace(".", "").Replace(",", "").ToUpper()).FirstOrDefault();
                                            oidObjectTmp.DeviceGuid = tempDbTmp.DeviceGuid;
                                        }
                                        else
                                        {
                                            // The fallback runs only when no MAC matched. It
                                            // passes the parsed subnet and device IDs together
                                            // with the entry's current DeviceGuid. A null result
                                            // leaves DeviceGuid unchanged.
                                            DeviceBasic tempDeviceBasic = GetDeviceBySubnetIDAndDeviceID(subnetidTmp, deviceidTmp, tempProjectStruct, oidObjectTmp.DeviceGuid);
                                            if (tempDeviceBasic != null)
                                            {
                                                oidObjectTmp.DeviceGuid = tempDeviceBasic.DeviceGuid;
                                            }
                                        }
                                    }
                                }


                                // The remaining descriptive fields are copied as received. Both
                                // OID flags are reset so the new entry is treated as neither saved
                                // nor deleted.
                                oidObjectTmp.device_model = item.device_model;
                                oidObjectTmp.device_name = item.device_name;
                                oidObjectTmp.driver_code = item.driver_code;
                                oidObjectTmp.fw_version = item.fw_version;
                                oidObjectTmp.hw_version = item.hw_version;
                                oidObjectTmp.oid = item.oid;
                                oidObjectTmp.isSaveOidInfo = false;
                                oidObjectTmp.isDeletOidInfo = false;
                                GateWayCommonTmp.OidLists.objects.Add(oidObjectTmp);
                            }
                        }
                    }
                    #endregion
                }
                else if (strTopic == getFunctionListTopic)
                {
                    #region 网关 SID列表上传
                    // A snapshot of the current SID list is taken before the clear, because
                    // isDeleteSidInfo must be carried over from matching old entries below.
                    ObservableCollection<sidObject> sidListTmpOld = new ObservableCollection<sidObject>(GateWayCommonTmp.SidLists.objects);//保存旧的SID列表
                    GateWayCommonTmp.SidLists.objects.Clear();

                    sidLists sidListsTmp = JsonConvert.DeserializeObject<sidLists>(strContext);

                    if (sidListsTmp != null && sidListsTmp.objects != null)
                    {
                        for (int iCount = 0; iCount < sidListsTmp.objects.Count(); iCount++)
                        {
                            sidObject item = sidListsTmp.objects[iCount];
                            if (item != null)
                            {
                                // Each incoming SID is copied field by field into a fresh
                                // sidObject, so the stored entries do not share state with the
                                // deserialized payload.
                                sidObject sidObjectTmp = new sidObject();
                                sidObjectTmp.name = item.name;
                                sidObjectTmp.oid = item.oid;
                                sidObjectTmp.omodel = item.omodel;
                                sidObjectTmp.online = item.online;
                                sidObjectTmp.sid = item.sid;
                                sidObjectTmp.spk = item.spk;
                                sidObjectTmp.src = item.src;
                                // uids are added one at a time into the new entry's own collection
                                // rather than taking the incoming collection.
                                if (item.uids != null && item.uids.Count > 0)
                                {
                                    item.uids.ToList().ForEach(t => sidObjectTmp.uids.Add(t));
                                }

                                // Called after every field is copied and before the entry is
                                // added, with the gateway's ProjectGuid, the new entry and null as
                                // the third argument.
                                SetSidSrcWhenEmpty(GateWayCommonTmp.ProjectGuid, sidObjectTmp, null);

                                GateWayCommonTmp.SidLists.objects.Add(sidObjectTmp);

                                // isDeleteSidInfo is kept only when the old list had an entry with
                                // the same sid whose src was "zigbee". The old entry's src is
                                // tested, not the new one's. Every other entry keeps the default
                                // from new sidObject().
                                if (sidListTmpOld != null && sidListTmpOld.Count > 0 && sidListTmpOld.Where(p => p.sid == sidObjectTmp.sid && p.src == "zigbee").Count() > 0)
                                {
                                    var TempTmp = sidListTmpOld.Where(p => p.sid == sidObjectTmp.sid && p.src == "zigbee").FirstOrDefault();
                                    sidObjectTmp.isDeleteSidInfo = TempTmp.isDeleteSidInfo;
                                }
                            }  
                        }
                    }
                    #endregion
                }
                else if (strTopic == getFunctionAttributeTopic)
                {
                    #region 网关SID属性上传

                    // The attribute upload updates only sids already present in SidLists. The
                    // outer guard makes an empty local list or an empty payload a no-op.
                    sidLists SidListsTmp = JsonConvert.DeserializeObject<sidLists>(strContext);

                    if (GateWayCommonTmp.SidLists.objects.Count > 0 && SidListsTmp != null && SidListsTmp.objects != null && SidListsTmp.objects.Count > 0)
                    {
                        for (int i = 0; i < SidListsTmp.objects.Count; i++)
                        {
                            // For each incoming sid, the first local entry with that sid is taken.
                            // Its attributes are always cleared, so a matched sid with null or
                            // empty attributes ends up with none.
                            if (GateWayCommonTmp.SidLists.objects.Where(p => p.sid == SidListsTmp.objects[i].sid).Count() > 0)
                            {
                                sidObject sidObjectTmp = GateWayCommonTmp.SidLists.objects.Where(p => p.sid == SidListsTmp.objects[i].sid).FirstOrDefault();
                                sidObjectTmp.attributes.Clear();

                                if (SidListsTmp.objects[i].attributes != null)
                                {
                                    if (SidListsTmp.objects[i].attributes.Count > 0)
                                    {
                                        foreach (var j in SidListsTmp.objects[i].attributes)
                                        {
                                            // Each attribute becomes a Function holding data_type,
                                            // key, min and max, plus a copy of its value list when
                                            // one is present.
                                            UploadProjectInfoToClound.Function function = new UploadProjectInfoToClound.Function();
                                            function.data_type = j.data_type;
                                            function.key = j.key;
                                            function.max = j.max;
                                            function.min = j.min;
                                            if (j.value != null && j.value.Count > 0)
                                            {
                                                j.value.ToList().ForEach(t => function.value.Add(t));
                                            }

                                            // When the attribute supplies its own enumerations,
                                            // those are copied together with its minValue and
                                            // maxValue.
                                            if (j.enumerations != null && j.enumerations.Count > 0)
                                            {
                                                function.minValue = j.minValue;
                                                function.maxValue = j.maxValue;
                                                j.enumerations.ToList().ForEach(t => function.enumerations.Add(t));
                                            }
                                            else
                                            {
                                                // Without enumerations, one enumerationsItem is
                                                // built from each entry of the value list just
                                                // copied, and min and max serve as the value range.
                                                // An attribute with neither values nor enumerations
                                                // therefore gets an empty enumeration list.
                                                function.value.ToList().ForEach(t => function.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem(t)));
                                                function.minValue = j.min;
                                                function.maxValue = j.max;
                                            }

                                            sidObjectTmp.attributes.Add(function);
                                        }
                                    }
                                }


                                // The save flag is reset for every matched sid, including ones
                                // whose attribute list ended up empty.
                                sidObjectTmp.isSaveInfo = false;
                            }
                        }
                    }
                    #endregion
                }
                else if (strTopic == getGatewayTimeTopic)
                {

                    #region 网关的时间上传

                    // Only date, time and broadcast_time are copied into the existing
                    // myDeviceTime.objects. The object itself is not replaced, so other fields
                    // there keep their values.
                    DeviceTime tempDeviceTimeTmp = JsonConvert.DeserializeObject<DeviceTime>(strContext);
                    if (tempDeviceTimeTmp != null && GateWayCommonTmp.myDeviceTime.objects != null)
                    {
                        GateWayCommonTmp.myDeviceTime.objects.date = tempDeviceTimeTmp.objects.date;
                        GateWayCommonTmp.myDeviceTime.objects.time = tempDeviceTimeTmp.objects.time;
                        GateWayCommonTmp.myDeviceTime.objects.broadcast_time = tempDeviceTimeTmp.objects.broadcast_time;
                        GateWayCommonTmp.myDeviceTime.isSaveDeviceTime = false;
                    }
                    #endregion
                }
                else if (strTopic == getGatewayLocationTopic)
                {

                    #region 网关的位置上传

                    // Latitude and longitude are copied only when both the payload and its objects
                    // are non-null. Otherwise the stored location and its save flag stay as they
                    // were.
                    DeviceLocation tempDeviceLocationTmp = JsonConvert.DeserializeObject<DeviceLocation>(strContext);
                    if (tempDeviceLocationTmp != null && tempDeviceLocationTmp.objects != null)
                    {
                        GateWayCommonTmp.myDeviceLocation.objects.latitude = tempDeviceLocationTmp.objects.latitude;
                        GateWayCommonTmp.myDeviceLocation.objects.longitude = tempDeviceLocationTmp.objects.longitude;
                        GateWayCommonTmp.myDeviceLocation.isSaveDeviceLocation = false;
                    }
                    #endregion
                }
                else if (strTopic == getLogicListTopic)//获取网关联动数量
                {
                    #region 网关逻辑列表上传

                    // The logic list is deserialized first and then the stored list is cleared, so
                    // a valid empty list empties it. Each new entry holds only sid, enable and
                    // gatewayId; inputs, outputs, name and cycle come later from getLogicTopic.
                    logicResponse Temp = JsonConvert.DeserializeObject<logicResponse>(strContext);
                    GateWayCommonTmp.LogicResponse.objects.Clear();
                    if (Temp != null && Temp.objects != null && Temp.objects.Count > 0)
                    {
                        for (int i = 0; i < Temp.objects.Count; i++)
                        {
                            LogicObject tempObject = Temp.objects[i];
                            LogicObject LogicObjectTmp = new LogicObject();
                            LogicObjectTmp.sid = tempObject.sid;

                            // An empty enable string is stored as "false". A null enable passes
                            // the != "" test and is stored as null.
                            if (tempObject.enable != "")
                                LogicObjectTmp.enable = tempObject.enable;
                            else LogicObjectTmp.enable = "false";
                            LogicObjectTmp.gatewayId = tempObject.gatewayId;

							LogicObjectTmp.isDeleteLogic = false;
                            GateWayCommonTmp.LogicResponse.objects.Add(LogicObjectTmp);
                        }
                    }

                    #endregion
                }
                else if (strTopic == getSecurityListTopic)
                {
                    #region 网关安防列表上传

                    // The security list is rebuilt the same way as the logic list. Each entry
                    // copies sid, status, type and gatewayId, with the delete flag reset. Inputs
                    // and outputs arrive later from getSecurityTopic.
                    securityLists Temp = JsonConvert.DeserializeObject<securityLists>(strContext);
                    GateWayCommonTmp.SecurityLists.objects.Clear();
                    if (Temp != null && Temp.objects != null && Temp.objects.Count > 0)
                    {
                        for (int i = 0; i < Temp.objects.Count; i++)
                        {
                            SecurityObject tempObject = Temp.objects[i];
                            SecurityObject LogicObjectTmp = new SecurityObject();
                            LogicObjectTmp.sid = tempObject.sid;
                            LogicObjectTmp.status = tempObject.status;
                            LogicObjectTmp.type = tempObject.type;
                            LogicObjectTmp.gatewayId = tempObject.gatewayId;
                            LogicObjectTmp.isDeleteLogic = false;

                            GateWayCommonTmp.SecurityLists.objects.Add(LogicObjectTmp);
                        }
                    }

                    #endregion
                }
                else if (strTopic == getSecurityBypassTopic)
                {
                    #region 网关安防旁路上传

                    // A bypass upload only changes the bypass value of inputs already stored in
                    // SecurityLists. Unknown security sids or input sids are ignored.
                    SecurityBypassUploadStruct Temp = JsonConvert.DeserializeObject<SecurityBypassUploadStruct>(strContext);

                    if (Temp != null && Temp.objects != null)
                    {
                        foreach (SecurityBypassUploadObject SecurityBypassUploadObjectTmp in Temp.objects)
                        {
                            // The first security object whose sid matches is updated, and the
                            // break below stops the search, so duplicate sids in the local list
                            // are not all touched.
                            foreach (SecurityObject SecurityObjectTmp in GateWayCommonTmp.SecurityLists.objects)
                            {
                                if (SecurityObjectTmp.sid == SecurityBypassUploadObjectTmp.sid)
                                {
                                    foreach (SecurityInput SecurityInputTmp in SecurityBypassUploadObjectTmp.input)
                                    {
                                        foreach (LogicInput LogicInputTmp in SecurityObjectTmp.input)
                                        {
                                            // Only stored inputs that are actually SecurityInput
                                            // instances are updated. A plain LogicInput with the
                                            // same sid is skipped. The break stops at the first
                                            // match for each incoming input.
                                            if (LogicInputTmp.sid == SecurityInputTmp.sid && LogicInputTmp is SecurityInput)
                                            {
                                                ((LogicInputTmp as SecurityInput).bypass) = SecurityInputTmp.bypass;
                                                break;
                                            }
                                        }
                                    }
                                    // The save flag is reset once the matched security object is
                                    // handled, even if none of its inputs matched.
                                    SecurityObjectTmp.isSaveSecurityBypass = false;
                                    break;
                                }
                            }
                        }
                    }

                    #endregion
                }
                else if (strTopic == getLogicTopic)
                {
                    #region 单个网关逻辑列表上传

                    // The new instance is overwritten by the deserialized value. A null result or
                    // an empty local logic list skips the whole update.
                    logicResponse LogicResponseTmp = new logicResponse();

                    LogicResponseTmp = JsonConvert.DeserializeObject<logicResponse>(strContext);

                    if (GateWayCommonTmp.LogicResponse.objects.Count > 0 && LogicResponseTmp != null && LogicResponseTmp.objects != null)
                    {
                        for (int i = 0; i < LogicResponseTmp.objects.Count; i++)
                        {
                            LogicObject temp = LogicResponseTmp.objects[i];
                            // Each incoming logic updates the first stored LogicObject with the
                            // same sid. Sids not already listed are dropped, so getLogicListTopic
                            // must arrive first.
                            if (GateWayCommonTmp.LogicResponse.objects.Where(P => P.sid == temp.sid).Count() > 0)
                            {
                                LogicObject tmp= GateWayCommonTmp.LogicResponse.objects.Where(P => P.sid == temp.sid).FirstOrDefault();
                                if (tmp != null)
                                {
                                    // relation, output_delay and name are overwritten
                                    // unconditionally, so a missing field in the payload replaces
                                    // the stored value with the deserialized default.
                                    tmp.relation = temp.relation;
                                    tmp.output_delay = temp.output_delay;
                                    tmp.name = temp.name;
                                    // Inputs and outputs are cleared before the rebuild. An
                                    // incoming logic with no inputs or outputs therefore leaves
                                    // the stored one with none.
                                    tmp.input.Clear();
                                    tmp.output.Clear();
                                    #region 输入
                                    if(temp.input!=null && temp.input.Count>0)
                                    {
                                        foreach(var j in temp.input)
                                        {
                                            // Each input's conditions are copied field by field
                                            // into new InputFunction objects: comparator,
                                            // data_type, key and value.
                                            LogicInput LogicInputTmp = new LogicInput();
                                            LogicInputTmp.sid = j.sid;
                                            LogicInputTmp.condition_type = j.condition_type;
                                            if (j.condition != null && j.condition.Count>0)
                                            {
                                                foreach(var k in j.condition)
                                                {
                                                    InputFunction InputFunctionTmp = new InputFunction();
                                                    InputFunctionTmp.comparator = k.comparator;
                                                    InputFunctionTmp.data_type = k.data_type;
                                                    InputFunctionTmp.key = k.key;
                                                    InputFunctionTmp.value = k.value;
                                                    LogicInputTmp.condition.Add(InputFunctionTmp);
                                                }
                                            }
                                            tmp.input.Add(LogicInputTmp);
                                        }
                                    }
                                    #endregion
                                    #region 输出
                                    if (temp.output != null && temp.output.Count > 0)
                                    {
                                        foreach (var j in temp.output)
                                        {
                                            // Outputs store their status entries as InputFunction
                                            // objects, the same type used for input conditions,
                                            // with the same four fields copied.
                                            LogicOutput LogicOutputTmp = new LogicOutput();
                                            LogicOutputTmp.sid = j.sid;
                                            LogicOutputTmp.target_type = j.target_type;
                                            if (j.status != null && j.status.Count > 0)
                                            {
                                                foreach (var k in j.status)
                                                {
                                                    InputFunction InputFunctionTmp = new InputFunction();
                                                    InputFunctionTmp.comparator = k.comparator;
                                                    InputFunctionTmp.data_type = k.data_type;
                                                    InputFunctionTmp.key = k.key;
                                                    InputFunctionTmp.value = k.value;
                                                    LogicOutputTmp.status.Add(InputFunctionTmp);
                                                }
                                            }
                                            tmp.output.Add(LogicOutputTmp);
                                        }
                                    }
                                    #endregion
                                    // The cycle is touched only when the payload carries one.
                                    // Without it, the previous type and values stay. With it, the
                                    // values are replaced, and a null or empty list leaves them
                                    // empty.
                                    if (temp.cycle != null)
                                    {
                                        tmp.cycle.type = temp.cycle.type;
                                        tmp.cycle.value.Clear();
                                        if(temp.cycle.value!=null && temp.cycle.value.Count>0)
                                        {
                                            temp.cycle.value.ToList().ForEach(t => tmp.cycle.value.Add(t));
                                        }
                                        
                                    }
                                    // The save flag is reset only for logics that matched a stored
                                    // sid.
                                    tmp.isSaveInfo = false;
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if(strTopic == getSecurityTopic)
                {
                    #region 单个网关安防列表上传

                    // The single-security update uses a separate upload type whose inputs carry
                    // bypass. Matching and the clear-then-rebuild order follow the logic update
                    // above, but there is no cycle handling.
                    securityListsForUpload LogicResponseTmp = JsonConvert.DeserializeObject<securityListsForUpload>(strContext);

                    if (GateWayCommonTmp.SecurityLists.objects.Count > 0 && LogicResponseTmp != null && LogicResponseTmp.objects != null)
                    {
                        for (int i = 0; i < LogicResponseTmp.objects.Count; i++)
                        {
                            SecuritObjectForUpload temp = LogicResponseTmp.objects[i];
                            if (GateWayCommonTmp.SecurityLists.objects.Where(P => P.sid == temp.sid).Count() > 0)
                            {
                                SecurityObject tmp = GateWayCommonTmp.SecurityLists.objects.Where(P => P.sid == temp.sid).FirstOrDefault();
                                if (tmp != null)
                                {
                                    // delay, output_delay and name are overwritten without null
                                    // checks, and inputs and outputs are cleared before being
                                    // rebuilt from the payload.
                                    tmp.delay = temp.delay;
                                    tmp.output_delay = temp.output_delay;
                                    tmp.name = temp.name;
                                    tmp.input.Clear();
                                    tmp.output.Clear();
                                   
                                    #region 输入
                                    if (temp.input != null && temp.input.Count > 0)
                                    {
                                        foreach (SecurityInput j in temp.input)
                                        {
                                            // Inputs are rebuilt as SecurityInput so that bypass
                                            // is kept. The getSecurityBypassTopic branch relies on
                                            // this type when it looks for inputs to update.
                                            SecurityInput LogicInputTmp = new SecurityInput();
                                            LogicInputTmp.sid = j.sid;
                                            LogicInputTmp.bypass = j.bypass;
                                            LogicInputTmp.condition_type = j.condition_type;
                                            if (j.condition != null && j.condition.Count > 0)
                                            {
                                                foreach (InputFunction k in j.condition)
                                                {
                                                    InputFunction InputFunctionTmp = new InputFunction();
                                                    InputFunctionTmp.comparator = k.comparator;
                                                    InputFunctionTmp.data_type = k.data_type;
                                                    InputFunctionTmp.key = k.key;
                                                    InputFunctionTmp.value = k.value;
                                                    LogicInputTmp.condition.Add(InputFunctionTmp);
                                                }
                                            }
                                            tmp.input.Add(LogicInputTmp);
                                        }
                                    }
                                    #endregion
                                    #region 输出
                                    if (temp.output != null && temp.output.Count > 0)
                                    {
                                        foreach (var j in temp.output)
                                        {
                                            // Outputs are rebuilt exactly as in the logic update,
                                            // with their status entries copied into new
                                            // InputFunction objects.
                                            LogicOutput LogicOutputTmp = new LogicOutput();
                                            LogicOutputTmp.sid = j.sid;
                                            LogicOutputTmp.target_type = j.target_type;
                                            if (j.status != null && j.status.Count > 0)
                                            {
                                                foreach (var k in j.status)
                                                {
                                                    InputFunction InputFunctionTmp = new InputFunction();
                                                    InputFunctionTmp.comparator = k.comparator;
                                                    InputFunctionTmp.data_type = k.data_type;
                                                    InputFunctionTmp.key = k.key;
                                                    InputFunctionTmp.value = k.value;
                                                    LogicOutputTmp.status.Add(InputFunctionTmp);
                                                }
                                            }
                                            tmp.output.Add(LogicOutputTmp);
                                        }
                                    }
                                    #endregion
                                   
                                    // The save flag is reset only for security objects that
                                    // matched a stored sid.
                                    tmp.isSaveInfo = false;
                                }
                            }
                        }
                    }

                    #endregion
                }
                else if (strTopic == getGatewayRemoteTopic)
                {
                    #region 获取网关远程配置

                    strContext = strContext.Trim();//部分STM32处理字符串不乖，导致解析失败，从而导致SearchGatewayStatusTopic状态无法上传，
                    // The payload is deserialized as a whole GateWayCommon, but only its objects
                    // member is read. Nothing is applied when objects is missing.
                    GateWayCommon Temp = JsonConvert.DeserializeObject<GateWayCommon>(strContext);
                    if (Temp != null && Temp.objects != null)
                    {
                        // Each remote setting is copied together with a reset of its own isSave
                        // flag: group name, project name and user account.
                        GateWayCommonTmp.objects.group_name = Temp.objects.group_name;
                        GateWayCommonTmp.objects.isSavegroup_name = false;

                        GateWayCommonTmp.objects.project_name = Temp.objects.project_name;
                        GateWayCommonTmp.objects.isSaveproject_name = false;

                        GateWayCommonTmp.objects.user_account = Temp.objects.user_account;
                        GateWayCommonTmp.objects.isSaveuser_account = false;

                        // A changed homeId empties localSecret before the new homeId is stored. An
                        // unchanged homeId keeps the current secret.
                        if (GateWayCommonTmp.objects.homeId != Temp.objects.homeId)
                        {//说明项目改变返写成ID重新申请Secretno
                            GateWayCommonTmp.localSecret = "";//修改密钥
                            GateWayCommonTmp.objects.homeId = Temp.objects.homeId;
                        }

                        if (GateWayCommonTmp.objects.gatewayId != Temp.objects.gatewayId)
                        {
                            GateWayCommonTmp.objects.gatewayId = Temp.objects.gatewayId;
                        }

                        // server_addr and connected are copied without save flags.
                        GateWayCommonTmp.objects.server_addr = Temp.objects.server_addr;
                        GateWayCommonTmp.objects.connected = Temp.objects.connected;
                    }
                    #endregion
                }
                else if (strTopic == getRoomListTopic)
                {
                    #region  网关空间结构

                    // Room structure is merged into the shared project's building list rather than
                    // into the gateway object. It is never cleared, so entries removed on the
                    // gateway stay locally.
                    SpacesInfo Temp = JsonConvert.DeserializeObject<SpacesInfo>(strContext);
                    if (Temp != null)
                    {
                        if (Temp.objects != null && Temp.objects.Count > 0)
                        {
                            if (CsConst.myProjectList.Where(p => p.ProjectGuid == GateWayCommonTmp.ProjectGuid).Count() > 0)
                            {
                                ProjectStruct tempProjectStruct = CsConst.myProjectList.Where(p => p.ProjectGuid == GateWayCommonTmp.ProjectGuid).FirstOrDefault();
                                // The merge runs only when the project holds exactly one gateway,
                                // or when this gateway's master field is the string "true". With
                                // two or more gateways, only the master's rooms are applied.
                                if (tempProjectStruct.myDeviceList.Where(p => (p is GateWayCommon)).Count() == 1 || (GateWayCommonTmp.objects.master != null && GateWayCommonTmp.objects.master == "true"))
                                {
                                    foreach (var temp in Temp.objects)
                                    {
                                        // Only FLOOR and ROOM entries are merged, and every other
                                        // roomType is skipped. FLOOR maps to Level 0 and ROOM to
                                        // Level 1.
                                        if (temp.roomType == "FLOOR" || temp.roomType == "ROOM")
                                        {
                                            // Existing buildings are found by comparing
                                            // BuildingGuid.ToString() with uid as text.
                                            // Guid.ToString() gives the lowercase hyphenated form.
                                            if (tempProjectStruct.myBuildingList.Where(p => p.BuildingGuid.ToString() == temp.uid).Count() == 0)
                                            {//没有添加到本地，要添加
                                                BuildingStruct AddBuildingTmp = new BuildingStruct();
                                                AddBuildingTmp.Room = temp.name;
                                                if (temp.roomType == "FLOOR")
                                                {
                                                    AddBuildingTmp.Level = 0;
                                                    AddBuildingTmp.roomType = RoomType.FLOOR;
                                                }
                                                else if (temp.roomType == "ROOM")
                                                {
                                                    AddBuildingTmp.Level = 1;
                                                    AddBuildingTmp.roomType = RoomType.ROOM;
                                                }
                                                Guid AddBuildingGuidTmp = Guid.Empty;
                                                Guid AddParentGuidTmp = Guid.Empty;
                                                // An entry whose uid is not a valid Guid is not
                                                // added. A blank or invalid parentId leaves
                                                // ParentGuid at its default, and the entry is still
                                                // added.
                                                if (Guid.TryParse(temp.uid, out AddBuildingGuidTmp))
                                                {
                                                    AddBuildingTmp.BuildingGuid = AddBuildingGuidTmp;
                                                    if (temp.parentId != null && temp.parentId.Trim() != "" && Guid.TryParse(temp.parentId, out AddParentGuidTmp))
                                                    {
                                                        AddBuildingTmp.ParentGuid = AddParentGuidTmp;
                                                    }
                                                    tempProjectStruct.myBuildingList.Add(AddBuildingTmp);
                                                }
                                            }
                                            else
                                            {//本地数据库有就比较值
                                                BuildingStruct tempBuildingStruct = tempProjectStruct.myBuildingList.Where(p => p.BuildingGuid.ToString() == temp.uid).FirstOrDefault();
                                                // For a building already known, only the name is
                                                // updated, and only when it differs and the incoming
                                                // name is not blank. Type, level and parent are left
                                                // unchanged.
                                                if (tempBuildingStruct.Room != temp.name && temp.name.Trim() != "")
                                                {
                                                    tempBuildingStruct.Room = temp.name;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The spaces save flag is reset on every room-list message, whether or not
                    // anything was merged, including when the payload was JSON null.
                    GateWayCommonTmp.spacesInfo.isSaveSpacesInfo = false;
                    #endregion

                }
                else if (strTopic == getRoomBindListTopic)
                {
                    #region 网关空间与SID关系
                    // The binding list is rebuilt after deserializing. Each binding keeps its uid
                    // and a list of SidS holding only the sid of each bound function.
                    HomeBindList Temp = JsonConvert.DeserializeObject<HomeBindList>(strContext);
                    GateWayCommonTmp.myHomeBindList.objects.Clear();
                    if (Temp != null && Temp.objects != null && Temp.objects.Count > 0)
                    {
                        foreach (var item in Temp.objects)
                        {
                            HomeBind HomeBindTmp = new HomeBind();
                            HomeBindTmp.uid = item.uid;
                            if(item.functions!=null && item.functions.Count>0)
                            {
                                foreach(var j in item.functions)
                                {
                                    SidS SidSTmp = new SidS();
                                    SidSTmp.sid = j.sid;
                                    HomeBindTmp.functions.Add(SidSTmp);
                                }
                            }
                            GateWayCommonTmp.myHomeBindList.objects.Add(HomeBindTmp);
                        }
                    }
                    // The binding save flag is reset even when the incoming list was empty and the
                    // stored list is left cleared.
                    GateWayCommonTmp.myHomeBindList.isSaveBind = false;
                    #endregion
                }
                else if (strTopic == getGatewayTopic)
                {

                    #region 查询网关信息

                    strContext = strContext.Trim();//部分STM32处理字符串不乖，导致解析失败，从而导致SearchGatewayStatusTopic状态无法上传，
                    // Gateway info is read from the objects member of a deserialized
                    // GateWayCommon. Only the fields listed below are copied into the live
                    // gateway.
                    GateWayCommon Temp = JsonConvert.DeserializeObject<GateWayCommon>(strContext);
                    if (Temp != null && Temp.objects != null)
                    {

                        GateWayCommonTmp.objects.device_mac = Temp.objects.device_mac;
                        // SysMAC runs after device_mac has been replaced, then the MAC save flag
                        // is reset.
                        GateWayCommonTmp.SysMAC();
                        GateWayCommonTmp.objects.isSavedevice_mac = false;

                        GateWayCommonTmp.objects.device_name = Temp.objects.device_name;
                        // device_name is copied both into objects and into Remark, whose separate
                        // save flag is also reset.
                        GateWayCommonTmp.Remark = Temp.objects.device_name;
                        GateWayCommonTmp.isSaveRemark = false;
                        GateWayCommonTmp.objects.gatewayId = Temp.objects.gatewayId;
                        GateWayCommonTmp.objects.hw_version = Temp.objects.hw_version;
                        GateWayCommonTmp.objects.fw_version = Temp.objects.fw_version;
                        GateWayCommonTmp.objects.dhcp = Temp.objects.dhcp;
                        GateWayCommonTmp.objects.isSavedhcp = false;
                        GateWayCommonTmp.objects.remote = Temp.objects.remote;
                        GateWayCommonTmp.objects.isSaveremote = false;
                        GateWayCommonTmp.objects.master = Temp.objects.master;
                        GateWayCommonTmp.objects.isSavemaster = false;
                        GateWayCommonTmp.objects.ip_mac = Temp.objects.ip_mac;
                        GateWayCommonTmp.objects.ip_address = Temp.objects.ip_address;
                        // The reported IP address is also copied into IPAddressForConnectTmp,
                        // besides objects.ip_address and its save flag.
                        GateWayCommonTmp.IPAddressForConnectTmp= Temp.objects.ip_address;
                        GateWayCommonTmp.objects.isSaveip_address = false;
                        GateWayCommonTmp.objects.ip_gateway = Temp.objects.ip_gateway;
                        GateWayCommonTmp.objects.isSaveip_gateway = false;
                        GateWayCommonTmp.objects.netmask = Temp.objects.netmask;
                        GateWayCommonTmp.objects.isSavenetmask = false;
                        GateWayCommonTmp.objects.dns1 = Temp.objects.dns1;
                        GateWayCommonTmp.objects.isSavedns1 = false;
                        GateWayCommonTmp.objects.dns2 = Temp.objects.dns2;
                        GateWayCommonTmp.objects.isSavedns2 = false;
                        GateWayCommonTmp.objects.gatewayType = Temp.objects.gatewayType;
                        GateWayCommonTmp.objects.connected = Temp.objects.connected;


                        // The slave list is replaced only when the message carries a non-empty
                        // one. An empty or missing slaver_list keeps the previous entries. A null
                        // local list is created before the clear.
                        if (Temp.objects.slaver_list != null && Temp.objects.slaver_list.Count>0)
                        {
                            if (GateWayCommonTmp.objects.slaver_list == null)
                                GateWayCommonTmp.objects.slaver_list = new List<SlaveGatewayAcessResponeObject>();

                            GateWayCommonTmp.objects.slaver_list.Clear();
                            foreach (var item in Temp.objects.slaver_list)
                            {
                                GateWayCommonTmp.objects.slaver_list.Add(item);
                            }
                        }
                    }
                    #endregion
                }
                else if (strTopic == readDriverconfigTopic)
                {
                    #region 读取驱动配置


                    // The trimmed text is what the EndsWith(":[]}") checks below test. The driver
                    // payload is read differently for each gateway type, and types not listed here
                    // are ignored.
                    strContext = strContext.Trim();
                    if (GateWayCommonTmp.GatewayTypeEnumTmp == GatewayTypeEnum.KNX)
                    {
                        AddDeviceDBKNX Temp = JsonConvert.DeserializeObject<AddDeviceDBKNX>(strContext);
                        // The KNX driver list is cleared after deserializing and rebuilt entry by
                        // entry, copying name, sid, spk, src and every attribute's address lists.
                        GateWayCommonTmp.myAddDeviceDBToGWDriverKnx.objects.Clear();
                        if (Temp != null && Temp.objects != null && Temp.objects.Count > 0)
                        {
                            foreach (var item in Temp.objects)
                            {
                                AddDeviceDBKNXObjects tempItem = new AddDeviceDBKNXObjects();
                                tempItem.name = item.name;
                                tempItem.sid = item.sid;
                                tempItem.spk = item.spk;
                                tempItem.src = item.src;
                                if (item.attrs != null && item.attrs.Count > 0)
                                {
                                    foreach (var j in item.attrs)
                                    {
                                        Addr_listNew Addr_listTmp = new Addr_listNew();
                                        Addr_listTmp.name = j.name;

                                        // Read and write group addresses are copied element by
                                        // element, and each is skipped when null or empty.
                                        if (j.read_group_addr != null && j.read_group_addr.Count > 0) j.read_group_addr.ToList().ForEach(t => Addr_listTmp.read_group_addr.Add(t));
                                        if (j.write_group_addr != null && j.write_group_addr.Count > 0) j.write_group_addr.ToList().ForEach(t => Addr_listTmp.write_group_addr.Add(t));
                                        Addr_listTmp.type = j.type;
                                        // Each read parameter becomes a new knxAddressParam with
                                        // name, unit, value, on and off values, plus a copy of its
                                        // own group addresses.
                                        if (j.read_para != null && j.read_para.Count > 0)
                                        {
                                            j.read_para.ToList().ForEach(t =>
                                            {
                                                knxAddressParam param = new knxAddressParam();
                                                param.name = t.name;
                                                param.unit = t.unit;
                                                param.value = t.value;
                                                param.off_value = t.off_value;
                                                param.on_value = t.on_value;

                                                if (t.group_addr != null && t.group_addr.Count > 0) t.group_addr.ToList().ForEach(g => param.group_addr.Add(g));

                                                Addr_listTmp.read_para.Add(param);
                                            }
                                            );
                                        }

                                        // Write parameters are copied exactly like read
                                        // parameters, into the write_para list.
                                        if (j.write_para != null && j.write_para.Count > 0)
                                        {
                                            j.write_para.ToList().ForEach(t =>
                                            {
                                                knxAddressParam param = new knxAddressParam();
                                                param.name = t.name;
                                                param.unit = t.unit;
                                                param.value = t.value;
                                                param.off_value = t.off_value;
                                                param.on_value = t.on_value;

                                                if (t.group_addr != null && t.group_addr.Count > 0) t.group_addr.ToList().ForEach(g => param.group_addr.Add(g));

                                                Addr_listTmp.write_para.Add(param);

                                            }
                                            );
                                        }

                                        tempItem.attrs.Add(Addr_listTmp);
                                    }
                                }
                                GateWayCommonTmp.myAddDeviceDBToGWDriverKnx.objects.Add(tempItem);
                            }
                        }
                        GateWayCommonTmp.myAddDeviceDBToGWDriverKnx.isSaveAddDeviceDBKNXInfo = false;
                    }
                    else if (GateWayCommonTmp.GatewayTypeEnumTmp == GatewayTypeEnum.BUS)
                    {
                        AddDeviceDBBUS Temp = JsonConvert.DeserializeObject<AddDeviceDBBUS>(strContext);
                        // The BUS driver list is rebuilt. Each tempTiem is added to the list right
                        // after its sid is set; because the list holds the reference, the fields
                        // assigned after the Add still appear in the stored entry.
                        GateWayCommonTmp.myAddDeviceDBToGWDriverBus.objects.Clear();
                        if (Temp != null && Temp.objects != null && Temp.objects.Count > 0)
                        {
                            foreach (var item in Temp.objects)
                            {
                                AddDeviceDBBUSObjects tempTiem = new AddDeviceDBBUSObjects();
                                tempTiem.sid = item.sid;
                                GateWayCommonTmp.myAddDeviceDBToGWDriverBus.objects.Add(tempTiem);
                                tempTiem.name = item.name;
                                tempTiem.net_id = item.net_id;
                                tempTiem.dev_id = item.dev_id;
                                tempTiem.channel = item.channel;
                                // When the incoming attrs carries all three of net_id, dev_id and
                                // channel, those are stored in tempTiem.attrs. Otherwise the
                                // top-level values fill tempTiem.attrs.
                                if (item.attrs != null && item.attrs.net_id != null && item.attrs.dev_id != null && item.attrs.channel != null)
                                {
                                    tempTiem.attrs.net_id = item.attrs.net_id;
                                    tempTiem.attrs.dev_id = item.attrs.dev_id;
                                    tempTiem.attrs.channel = item.attrs.channel;
                                    if(item.net_id == null || item.net_id == "")
                                        item.net_id = item.attrs.net_id;
                                    if (item.dev_id == null || item.dev_id == "")
                                        item.dev_id = item.attrs.dev_id;
                                    if (item.channel == null || item.channel == "")
                                        item.channel = item.attrs.channel;
                                }
                                else
                                {
                                    tempTiem.attrs.net_id = item.net_id;
                                    tempTiem.attrs.dev_id = item.dev_id;
                                    tempTiem.attrs.channel = item.channel;
                                }

                                tempTiem.spk = item.spk;
                                tempTiem.src = item.src;
                                // The function list is cleared and then filled from the incoming
                                // function list in order.
                                tempTiem.function.Clear();
                                if (item.function != null && item.function.Count > 0)
                                {
                                    foreach (var j in item.function)
                                    {
                                        BusDriverFunction tempItem = new BusDriverFunction();
                                        tempItem.name = j.name;
                                        tempItem.data_type = j.data_type;
                                        tempTiem.function.Add(j);
                                    }
                                }
                            }
                        }
                        GateWayCommonTmp.myAddDeviceDBToGWDriverBus.isSaveAddDeviceDBBUSInfo = false;
                    }
                    else if (GateWayCommonTmp.GatewayTypeEnumTmp == GatewayTypeEnum.AI) //如果配置时名字为空（即为AI+），则不解析，防止数据溢出
                    {
                        if(!strContext.EndsWith(":[]}"))
                        {
                            var AddDeviceDBAIPlusTmp = JsonConvert.DeserializeObject<AddDeviceDBAIPlus>(strContext);
                            if (AddDeviceDBAIPlusTmp != null)
                            {
                                // A parsed payload resets the save flag and copies driver_name.
                                // projectId and roomuuid are copied from objects, or set to empty
                                // strings when objects is null.
                                GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.isSaveAddDeviceDBAIPlusInfo = false;//读到读但的数据是AI+的配置驱动
                                GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.driver_name = AddDeviceDBAIPlusTmp.driver_name;
                                if (AddDeviceDBAIPlusTmp.objects != null)
                                {
                                    GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.objects.projectId = AddDeviceDBAIPlusTmp.objects.projectId;
                                    GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.objects.roomuuid = AddDeviceDBAIPlusTmp.objects.roomuuid;                                    
                                }
                                else
                                {
                                    GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.objects.projectId = "";
                                    GateWayCommonTmp.myAddDeviceDBToGWDriverAiPlus.objects.roomuuid = "";
                                }
                            }
                        }
                    }
                    else if (GateWayCommonTmp.GatewayTypeEnumTmp == GatewayTypeEnum.ThirdPartDriver)
                    {
                        AKCurtainMotor Temp = null;
                        // For third-party drivers, a payload ending in ":[]}" is not parsed. A
                        // default object with one basic entry whose current value is "1" is built
                        // instead.
                        if (strContext.EndsWith(":[]}"))
                        {
                            Temp = new AKCurtainMotor();

                            DriverBasicInfoDefine tempBasicDefine = new DriverBasicInfoDefine();

                            tempBasicDefine.value.current = "1";

                            Temp.objects.basic.Add(tempBasicDefine);

                        }
                        else
                        {
                            Temp = JsonConvert.DeserializeObject<AKCurtainMotor>(strContext);
                        }

                        AKCurtainMotor AKCurtainMotorTmp = null;
                        // The target is the first entry in myCommonDriverConfig flagged
                        // isDriverConfig. Without one, the parsed payload is discarded.
                        if (GateWayCommonTmp.myCommonDriverConfig.Where(p => p.isDriverConfig == true).Count() > 0)
                        {
                            AKCurtainMotorTmp = GateWayCommonTmp.myCommonDriverConfig.Where(p => p.isDriverConfig == true).FirstOrDefault();
                        }
                        if (AKCurtainMotorTmp != null)
                        {
                            // Basic and device lists are cleared and the save flag is reset before
                            // copying. If deserialization returned null, the target ends up empty.
                            AKCurtainMotorTmp.objects.basic.Clear();
                            AKCurtainMotorTmp.objects.device.Clear();
                            AKCurtainMotorTmp.isSaveDriverInfo = false;
                            if (Temp != null && Temp.objects != null)
                            {
                                if (Temp.objects.basic != null && Temp.objects.basic.Count > 0)
                                {
                                    // Each basic entry is rebuilt with current, interval,
                                    // baudrate, stopbit, paritybit, port and scene_num.
                                    foreach (var item in Temp.objects.basic)
                                    {
                                        DriverBasicInfoDefine tempBasicDefine = new DriverBasicInfoDefine();
                                        tempBasicDefine.value.current = item.value.current;
                                        tempBasicDefine.value.interval = item.value.interval;
                                        tempBasicDefine.value.baudrate = item.value.baudrate;
                                        tempBasicDefine.value.stopbit = item.value.stopbit;
                                        tempBasicDefine.value.paritybit = item.value.paritybit;
                                        tempBasicDefine.value.port = item.value.port;
                                        tempBasicDefine.value.scene_num = item.value.scene_num;

                                        AKCurtainMotorTmp.objects.basic.Add(tempBasicDefine);
                                    }
                                }
                                if (Temp.objects.device != null && Temp.objects.device.Count > 0)
                                {
                                    foreach (var item in Temp.objects.device)
                                    {
                                        // Each device channel is rebuilt with channel, name, sid
                                        // and type, its group list when present, and every field
                                        // of value including the room and surface register fields.
                                        DriverChannelInfoDefine tempDeviceDefine = new DriverChannelInfoDefine();

                                        tempDeviceDefine.channel = item.channel;
                                        tempDeviceDefine.name = item.name;
                                        tempDeviceDefine.sid = item.sid;
                                        tempDeviceDefine.type = item.type;
                                        if (item.group != null)
                                        {
                                            item.group.ToList().ForEach(t => tempDeviceDefine.group.Add(t));
                                        }
                                        tempDeviceDefine.value.current = item.value.current;
                                        tempDeviceDefine.value.ID1 = item.value.ID1;
                                        tempDeviceDefine.value.ID2 = item.value.ID2;
                                        tempDeviceDefine.value.ID3 = item.value.ID3;
                                        tempDeviceDefine.value.coolSid = item.value.coolSid;
                                        tempDeviceDefine.value.heatSid = item.value.heatSid;
                                        tempDeviceDefine.value.room_humidity_CC = item.value.room_humidity_CC;
                                        tempDeviceDefine.value.room_humidity_reg = item.value.room_humidity_reg;
                                        tempDeviceDefine.value.room_temp_CC = item.value.room_temp_CC;
                                        tempDeviceDefine.value.room_temp_reg = item.value.room_temp_reg;
                                        tempDeviceDefine.value.surface_temp_CC = item.value.surface_temp_CC;
                                        tempDeviceDefine.value.surface_temp_reg = item.value.surface_temp_reg;

                                        AKCurtainMotorTmp.objects.device.Add(tempDeviceDefine);
                                    }
                                }
                            }
                        }
                    }


                    #endregion
                }
                else if (strTopic == editGatewayLocationTopic)
                {
                    #region 重置网关设备定位 
                           // The location-edit answer carries no data that is used. It only resets
                           // the location save flag.
                           GateWayCommonTmp.myDeviceLocation.isSaveDeviceLocation = false;
                    #endregion
                }
                else if (strTopic == editGatewayTimeTopic)
                {
                    #region 重置网关设备时间 
                           // The time-edit answer likewise only resets the time save flag.
                           GateWayCommonTmp.myDeviceTime.isSaveDeviceTime = false;
                    #endregion
                }
                else if (strTopic == editGatewayMacTopic)
                {
                    #region 重置网关MAC Duplicate
                    #endregion
                }
                else
                {
                    #region 网关HEX格式上传

                    // Any topic not matched above reaches this branch. It does nothing unless the
                    // payload is exactly "hex" and a session was passed; the frame itself is read
                    // from the session's bytes.
                    if (strContext == "hex" && appSession != null)
                    {
                        #region 驱动读取
                        // Exactly ReceiveLength bytes are copied out of BytesData. Bytes 5 and 6
                        // of this copy select the handler below, and multi-byte numbers are read
                        // big-endian.
                        byte[] byteTmp = new byte[appSession.ReceiveLength];
                        Array.Copy(appSession.BytesData, 0, byteTmp, 0, byteTmp.Length);
                        // This handler reads the installed-driver list. The length is the four
                        // bytes at offsets 7 to 10, so 00 00 01 2C gives 300.
                        if (byteTmp[5] == 0X01 && byteTmp[6] == 0X02)
                        {
                            GateWayCommonTmp.isReadDirverSucceess = true;
                            int iLength = byteTmp[7] * 256 * 256 * 256 + byteTmp[8] * 256 * 256 + byteTmp[9] * 256 + byteTmp[10];
                            byte[] CTMP = new byte[iLength - 9];
                            Array.Copy(byteTmp, 12, CTMP, 0, iLength - 9);
                            string strStr = System.Text.Encoding.ASCII.GetString(CTMP);

                            // The text from offset 12 onward is split into one block per driver at
                            // blank lines, and each block into lines. Empty pieces are dropped
                            // after both splits.
                            byte[] ctmpTemp = new byte[iLength - 1];
                            Array.Copy(byteTmp, 12, ctmpTemp, 0, iLength - 1);
                            string str = System.Text.Encoding.ASCII.GetString(ctmpTemp);
                            List<string> liststrDrivers = str.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            liststrDrivers = liststrDrivers.Where(s => !string.IsNullOrEmpty(s)).ToList();
                            int iPackSum = 14;//前面14个字节，12个固定字节，2个累加校验字节
                            for (int i = 0; i < liststrDrivers.Count; i++)
                            {
                                List<string> ListTmp = liststrDrivers[i].Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                ListTmp = ListTmp.Where(s => !string.IsNullOrEmpty(s)).ToList();
                                if (ListTmp.Count >= 4)
                                {
                                    string strDriversTmp = ListTmp[0];
                                    string strDriversVer = ListTmp[1];
                                    string strDriversCode = ListTmp[2];
                                    // iPackSum is moved past the three lines plus two bytes each,
                                    // then the enable and run-state bytes are read. For example,
                                    // with name "abc", version "1.0" and code "x1", 14 + 5 + 5 + 4
                                    // = 28, so the bytes are read from 28 and 29.
                                    iPackSum = iPackSum + strDriversTmp.Length + 2 + strDriversVer.Length + 2 + strDriversCode.Length + 2;

                                    byte EnableTmp = byteTmp[iPackSum];
                                    byte DriversRunTmp = byteTmp[iPackSum + 1];
                                    iPackSum = iPackSum + 2;


                                    DriverNameAndCode DriverNameAndCodeTmp = new DriverNameAndCode();
                                    DriverNameAndCodeTmp.DriverCode = strDriversCode;
                                    DriverNameAndCodeTmp.DriverName = strDriversTmp;
                                    // The driver is enabled only when the enable byte is exactly
                                    // 1. The run-state byte is stored as it is. Each result is
                                    // appended to myDriversNameAndCode, which is not cleared here.
                                    DriverNameAndCodeTmp.DriverEnable = EnableTmp == 1;
                                    DriverNameAndCodeTmp.DriverState = DriversRunTmp;
                                    DriverNameAndCodeTmp.DriverVersion = strDriversVer;
                                    GateWayCommonTmp.myDriversNameAndCode.Add(DriverNameAndCodeTmp);
                                }
                                // Four more bytes are skipped after every block, including blocks
                                // with fewer than four lines whose name and version were never
                                // added to the offset.
                                iPackSum = iPackSum + 4;//驱动版本信息长度
                            }
                        }
                        //驱动搭建读取
                        //驱动开始建立
                        else if (byteTmp[5] == 0X01 && byteTmp[6] == 0X04)
                        {
                            // Driver setup start: the total packet count comes from bytes 11 and
                            // 12, and the largest chunk per send from byte 13. Both are used by
                            // the packet answers below.
                            GateWayCommonTmp.isDriverSetupStar = true;
                            GateWayCommonTmp.DriverStupPacketSum = byteTmp[11] * 256 + byteTmp[12];
                            GateWayCommonTmp.DriverMaxSendByteOnce = byteTmp[13];
                        }
                        //驱动包数据包应答
                        else if (byteTmp[5] == 0X01 && byteTmp[6] == 0X05)
                        {
                            // A seven-byte marker at offsets 11 to 17 means setup success. A
                            // further six-byte marker at 18 to 23, checked only when the frame is
                            // long enough, also sets the restart flag. Progress is then reported
                            // as 100.
                            if (byteTmp[11] == 0X73 && byteTmp[12] == 0X75 && byteTmp[13] == 0X63 && byteTmp[14] == 0X63 && byteTmp[15] == 0X65 && byteTmp[16] == 0X73 && byteTmp[17] == 0X73)
                            {
                                if (byteTmp.Length > 23 && byteTmp[18] == 0X72 && byteTmp[19] == 0X65 && byteTmp[20] == 0X62 && byteTmp[21] == 0X6F && byteTmp[22] == 0X6F && byteTmp[23] == 0X74)
                                {
                                    GateWayCommonTmp.isDriverSetupSuccessAndRestart = true;
                                }
                                GateWayCommonTmp.isDriverSetupSuccess = true;
                                GateWayCommonTmp.OnProcess(100);
                            }
                            else if (byteTmp[11] == 0X66 && byteTmp[12] == 0X61 && byteTmp[13] == 0X69 && byteTmp[14] == 0X6C && byteTmp[15] == 0X65 && byteTmp[16] == 0X64)
                            {
                                GateWayCommonTmp.isDriverSetupSuccess = false;
                            }
                            // Bytes 11 and 12 are always read as the current packet number, and
                            // DriverSendPacket gets both bytes, even when those bytes held a
                            // result marker.
                            GateWayCommonTmp.DriverStupCurrentPackNum = byteTmp[11] * 256 + byteTmp[12];
                            GateWayCommonTmp.DriverSendPacket(byteTmp[11], byteTmp[12]);
                            // Progress runs from 50 to 100 in integer steps. For example, packet 3
                            // of 10 gives 50 + 150 / 10 = 65. Numbers above the total are not
                            // reported.
                            if (GateWayCommonTmp.DriverStupCurrentPackNum <= GateWayCommonTmp.DriverStupPacketSum)
                                GateWayCommonTmp.OnProcess(50 + GateWayCommonTmp.DriverStupCurrentPackNum * 50 / GateWayCommonTmp.DriverStupPacketSum);
                        }
                        //驱动卸载应答
                        else if (byteTmp[5] == 0X01 && byteTmp[6] == 0X06)
                        {
                            // The uninstall answer uses the same success and failure markers at
                            // offsets 11 to 17. Any other content leaves isDriverUninstallSuccess
                            // unchanged.
                            if (byteTmp[11] == 0X73 && byteTmp[12] == 0X75 && byteTmp[13] == 0X63 && byteTmp[14] == 0X63 && byteTmp[15] == 0X65 && byteTmp[16] == 0X73 && byteTmp[17] == 0X73)
                            {
                                GateWayCommonTmp.isDriverUninstallSuccess = true;
                            }
                            else if (byteTmp[11] == 0X66 && byteTmp[12] == 0X61 && byteTmp[13] == 0X69 && byteTmp[14] == 0X6C && byteTmp[15] == 0X65 && byteTmp[16] == 0X64)
                            {
                                GateWayCommonTmp.isDriverUninstallSuccess = false;
                            }
                        }
                        #endregion
                        #region 网关配置下载
                        //配置请求应答
                        else if (byteTmp[5] == 0X02 && byteTmp[6] == 0X02)
                        {
                            // When the backup answer carries the success marker, the stored chunks
                            // are joined in PackID order.
                            if (byteTmp[11] == 0X73 && byteTmp[12] == 0X75 && byteTmp[13] == 0X63 && byteTmp[14] == 0X63 && byteTmp[15] == 0X65 && byteTmp[16] == 0X73 && byteTmp[17] == 0X73)
                            {
                                List<Byte> bytelist = new List<byte>();
                                if (BackupRecive != null)
                                {
                                    List<GateBackUPReceive> GateBackUPReceiveTmp = BackupRecive.OrderBy(p => p.PackID).ToList();
                                    for (int iCount = 0; iCount < GateBackUPReceiveTmp.Count; iCount++)
                                    {
                                        bytelist.AddRange(GateBackUPReceiveTmp[iCount].arayData);
                                    }
                                    // The file is written only when the joined length equals
                                    // BackupMaxLength exactly. A missing or duplicate chunk leaves
                                    // nothing written and the success flag unset.
                                    if (bytelist.Count == GateWayCommonTmp.BackupMaxLength)
                                    {
                                        if (File.Exists(GateWayCommonTmp.BackupFilePath))
                                        {
                                            File.Delete(GateWayCommonTmp.BackupFilePath);
                                        }
                                        // Any existing file at the path is deleted first so that
                                        // CreateNew can open a fresh file. The whole buffer is
                                        // written in one call, and both streams are closed before
                                        // the success flag is set.
                                        FileStream fs = new FileStream(GateWayCommonTmp.BackupFilePath, FileMode.CreateNew);
                                        BinaryWriter bw = new BinaryWriter(fs);
                                        bw.Write(bytelist.ToArray(), 0, bytelist.ToArray().Length);
                                        bw.Close();
                                        fs.Close();
                                        GateWayCommonTmp.isBackupGatewaySuccess = true;
                                    }
                                }
                            }
                            else if (byteTmp[11] == 0X66 && byteTmp[12] == 0X61 && byteTmp[13] == 0X69 && byteTmp[14] == 0X6C && byteTmp[15] == 0X65 && byteTmp[16] == 0X64)
                            {
                                GateWayCommonTmp.isBackupGatewaySuccess = false;
                            }
                            #region 只要下发包正确都存下来,不然收到错误的数据包，服务器会重发，出现 Thread.Sleep(iBackupInterval+200);导致配置下载过慢
                            // Every backup answer, including the one with the marker, is then also
                            // parsed as a packet. The packet number is in bytes 11 and 12, and the
                            // body length in bytes 7 to 10; the body is copied from offset 11.
                            int iThisPacketNum = byteTmp[11] * 256 + byteTmp[12];
                            int packLength = byteTmp[7] * 256 * 256 * 256 + byteTmp[8] * 256 * 256 + byteTmp[9] * 256 + byteTmp[10];
                            byte[] CTMP = new byte[packLength];
                            Array.Copy(byteTmp, 11, CTMP, 0, packLength);
                            string str = System.Text.Encoding.ASCII.GetString(CTMP);
                            List<string> strContextStreamList = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            strContextStreamList = strContextStreamList.Where(s => !string.IsNullOrEmpty(s)).ToList();
                            // Packet 0 carries the header. Its second text line gives a file name,
                            // appended to BackupFilePath when it holds more than dots and spaces,
                            // and isBackupStarted is set even when the header has fewer than three
                            // lines.
                            if (iThisPacketNum == 0)//第一个包
                            {
                                if (strContextStreamList.Count >= 3)
                                {
                                    string backupFileName = Path.GetFileName(strContextStreamList[1]);
                                    if (!string.IsNullOrEmpty(backupFileName) && backupFileName.Trim('.', ' ') != "")
                                    {
                                        GateWayCommonTmp.BackupFilePath = GateWayCommonTmp.BackupFilePath + "\\" + backupFileName;
                                    }
                                    // The total size is the last four body bytes, read big-endian.
                                    // The packet count rounds up in 10240-byte units: 25000 bytes
                                    // gives 2 full packets plus a remainder, so 3.
                                    GateWayCommonTmp.BackupMaxLength = CTMP[packLength - 1] + CTMP[packLength - 2] * 256 + CTMP[packLength - 3] * 256 * 256 + CTMP[packLength - 4] * 256 * 256 * 256;
                                    GateWayCommonTmp.BackupPacketSum = System.Convert.ToInt32(GateWayCommonTmp.BackupMaxLength / 10240);
                                    if (GateWayCommonTmp.BackupMaxLength % 10240 != 0)
                                    {
                                        GateWayCommonTmp.BackupPacketSum = GateWayCommonTmp.BackupPacketSum + 1;
                                    }
                                }
                                GateWayCommonTmp.isBackupStarted = true;
                            }
                            else
                            {
                                // BackupRecive is reached without an instance, so it is shared by
                                // every call. The lock and the PackID check keep a resent packet
                                // from being stored twice.
                                lock(BackupRecive)
                                {
                                    if (BackupRecive.Where(p => p.PackID == iThisPacketNum).Count() <= 0)
                                    {
                                        // A chunk keeps packLength - 6 bytes starting at offset
                                        // 17, and is stored only when the frame is long enough to
                                        // hold them.
                                        if (byteTmp.Length >= (packLength - 2 - 4 + 17))
                                        {
                                            GateBackUPReceive gateBackUPReceiveTmp = new GateBackUPReceive();
                                            gateBackUPReceiveTmp.PackID = iThisPacketNum;
                                            gateBackUPReceiveTmp.arayData = new byte[packLength - 2 - 4];
                                            Array.Copy(byteTmp, 17, gateBackUPReceiveTmp.arayData, 0, gateBackUPReceiveTmp.arayData.Length);
                                            BackupRecive.Add(gateBackUPReceiveTmp);
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                        #endregion
                        #region 配置还原
                        //还原开始
                        else if (byteTmp[5] == 0X02 && byteTmp[6] == 0X04)
                        {
                            // Restore start: the packet total comes from bytes 11 and 12, and the
                            // largest chunk size from byte 13. The flag is set after both are
                            // stored.
                            GateWayCommonTmp.RestorPacketSum = byteTmp[11] * 256 + byteTmp[12];
                            GateWayCommonTmp.RestorMaxSendByteOnce = byteTmp[13];
                            GateWayCommonTmp.isRestoreStart = true;
                        }
                        else if (byteTmp[5] == 0X02 && byteTmp[6] == 0X05)
                        {
                            // The restore answer sets its result flag from the same success and
                            // failure markers. It then reads the packet number from bytes 11 and
                            // 12 regardless.
                            if (byteTmp[11] == 0X73 && byteTmp[12] == 0X75 && byteTmp[13] == 0X63 && byteTmp[14] == 0X63 && byteTmp[15] == 0X65 && byteTmp[16] == 0X73 && byteTmp[17] == 0X73)
                            {
                                GateWayCommonTmp.isRestoreGatewaySuccess = true;
                            }
                            else if (byteTmp[11] == 0X66 && byteTmp[12] == 0X61 && byteTmp[13] == 0X69 && byteTmp[14] == 0X6C && byteTmp[15] == 0X65 && byteTmp[16] == 0X64)
                            {
                                GateWayCommonTmp.isRestoreGatewaySuccess = false;
                            }
                            GateWayCommonTmp.RestorCurrentPackNum = byteTmp[11] * 256 + byteTmp[12];
                            // Progress uses the same 50-to-100 scale as driver setup. The next
                            // restore packet is requested with the two raw number bytes.
                            if (GateWayCommonTmp.RestorCurrentPackNum <= GateWayCommonTmp.RestorPacketSum)
                            {
                                GateWayCommonTmp.OnProcess(System.Convert.ToInt32(50 + GateWayCommonTmp.RestorCurrentPackNum * 50 / GateWayCommonTmp.RestorPacketSum));
                            }
                            GateWayCommonTmp.SendPacketRestore(byteTmp[11], byteTmp[12]);
                        }
                        #endregion
                        // The session's data is dropped and the session disposed once the frame is
                        // handled. This happens only in the hex branch; JSON topics leave the
                        // session alone.
                        appSession.BytesData = null;
                        appSession.Dispose();
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Every failure ends here and is only written to the debug output, so the caller
                // never sees an error. Collections cleared before the failing step stay cleared or
                // partly rebuilt.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
         
            }
        }

	}

	#endregion
}

/*
 * Reads a gateway's configuration from the device and writes local changes back, page by page,
 * reporting progress through OnProcess as values from 1 to 100. ReadDeviceConfig runs a fixed
 * sequence of fetches, and the page requested decides which of them run. SaveDeviceConfig sends
 * mostly only items whose change flags are set, and it clears those flags once the gateway accepts
 * them. Items marked for deletion are taken out of the local lists only after the delete request
 * succeeds. Both methods first make the same three preparation calls and stop with false at the
 * first failing step, so later steps do not run and unsent flags stay set for a retry. ReadedPages
 * records partial pages already loaded, and the read conditions use it to decide whether dependent
 * steps still need to run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        /// <summary>
        /// Loads the page named by PageIndex, or every page for AllInfo, through a chain of reads
        /// that each must succeed. Later blocks depend on lists filled by earlier ones, such as
        /// SidLists, SceneLists, LogicResponse and SecurityLists, so the order of the regions
        /// matters. Returns true only after all selected reads succeed and the page is recorded in
        /// ReadedPages.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The same three preparation calls open SaveDeviceConfig, and they run before any
            // request in this method.
            SearchGatewayAfterChangeIP();
            CheckLocaSecreKey();
            SysDeviceAddress();
            Downloading = true;
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewayBasic)
            {
                // The cloud binding check runs only when a project with this ProjectGuid exists,
                // its homeId is non-zero and at least one account is signed in. The first
                // signed-in account is used.
                if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                {
                    var temp = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault();
                    if (temp.homeId != 0 && CommonHelper.myAccountInfo.Where(p => p.isSignIned == true).Count() > 0)
                    {

                        var tempList = CommonHelper.myAccountInfo.Where(p => p.isSignIned == true).FirstOrDefault();
                        var res = UploadProjectInfoToClound.GetGateWayListObjectReture(temp.homeId, tempList);
                        // A null answer or one that serialises to an empty JSON object is treated
                        // as no data, and the binding flag is left as it is.
                        if (res != null && res.ToString() != "{}")
                        {
                            // Serialising and then deserialising converts the loosely typed answer
                            // into the typed gateway list.
                            var res_json = JsonConvert.DeserializeObject<List<UploadProjectInfoToClound.GetGatewayListRespone>>(JsonConvert.SerializeObject(res));
                            if (res_json != null)
                                if (res_json.Count > 0)
                                {
                                    bool isBinded = false;
                                    // The MAC is compared without regard to case by upper-casing
                                    // both sides, so "aa:bb" matches "AA:BB". A match also
                                    // requires the same homeId.
                                    string tempMac = objects.device_mac.ToUpper();
                                    for (int i = 0; i < res_json.Count; i++)
                                    {
                                        if (res_json[i].homeId == temp.homeId && res_json[i].mac.ToUpper() == tempMac)
                                        {
                                            isBinded = true;
                                            // The first match fills gatewayIdTmp and homeIdTmp and
                                            // ends the search.
                                            gatewayIdTmp = res_json[i].gatewayId;
                                            homeIdTmp = res_json[i].homeId;
                                            break;
                                        }
                                    }
                                    // The project is only ever marked unbound here and never set
                                    // to bound. This happens when no entry matches or when the
                                    // list is empty, while a null list changes nothing.
                                    if (!isBinded)
                                        temp.isBindGateway = false;
                                }
                                else
                                {
                                    temp.isBindGateway = false;
                                }
                        }
                    }
                }

                // Basic gateway information must load before anything else. A failure aborts the
                // whole read.
                if (!GetGateWayInfoP2P())
                    return false;
                OnProcess(1);

                // Remote details are read only when remote holds exactly the string "true". The
                // gateway id is then saved with SaveGateGatewayId.
                if (objects.remote == "true")
                {
                    if (!GetGatewayRemoteInformation())
                        return false;
                    SaveGateGatewayId();
                }
                OnProcess(2);
                if (!ReadGatewayLocation())
                {
                    return false;
                }
                OnProcess(3);
                if (!ReadSysTime())
                {
                    return false;
                }

                OnProcess(4);

            }
            OnProcess(10);

            // This runs for every PageIndex. It applies to gateways whose model contains
            // "MGWSIPD-LK" and that have the "buspro" driver. CheckMGWSIPDBaseInfo gets the reply
            // buffer only when AddBufToSndList succeeds, and a failed send is ignored rather than
            // ending the read.
            if (objects.device_model != null && objects.device_model.Contains("MGWSIPD-LK") && myDriversNameAndCode.Where(p => p.DriverName == "buspro").Count() > 0)
            {
                byte[] sendbuf = null;
                if (HDLUDP.AddBufToSndList(ref sendbuf, 0xE548, SubnetID, DeviceID,
                    false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP, this, false))
                {
                    CheckMGWSIPDBaseInfo(sendbuf);
                }
            }


            #region Area Function

            // Spaces are read for the area, function and scene pages. The home bind list is
            // skipped for the scene page only.
            if (PageIndex == DeviceReadPageDefine.AllInfo 
                || PageIndex == DeviceReadPageDefine.LinkGatewayArea
                || PageIndex == DeviceReadPageDefine.LinkGatewayFunction
                || PageIndex == DeviceReadPageDefine.LinkGatewaySecen)
            {
                if (!GetGateWaySpace())
                    return false;
                OnProcess(11);
                if (PageIndex != DeviceReadPageDefine.LinkGatewaySecen)
                    if (!GetHomeBindList())
                        return false;

                OnProcess(12);
            }


            #endregion

            #region Driver

            if (PageIndex == DeviceReadPageDefine.AllInfo 
               || PageIndex == DeviceReadPageDefine.LinkGatewayDriver
               )
            {
                ReadDrivers();
            }


            #endregion

            #region Function
            // Oid and Sid lists are read for the area and function pages. On the scene and logic
            // pages they are read only if SidLists is still empty. On the driver page they are
            // read only when an "ACCapillary" driver exists and the function page has not been
            // read yet. On the driver page, ReadDrivers above has already refreshed
            // myDriversNameAndCode.
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.LinkGatewayArea
                || PageIndex == DeviceReadPageDefine.LinkGatewayFunction
                || (PageIndex == DeviceReadPageDefine.LinkGatewaySecen && SidLists.objects.Count == 0)
                || (PageIndex == DeviceReadPageDefine.LinkGatewayLogic && SidLists.objects.Count == 0)
                || (PageIndex == DeviceReadPageDefine.LinkGatewayDriver && myDriversNameAndCode.Where(p => p.DriverName == "ACCapillary").Count() > 0 && !ReadedPages.Contains((int)DeviceReadPageDefine.LinkGatewayFunction))
                )
            {
                if (!ReadOidDeviceList())
                    return false;
                if (!ReadSidDeviceList())
                    return false;
                OnProcess(13);
            }

            #endregion
            OnProcess(20);
            #region Sid Function attribut
            // Reads per-sid attributes, and the KNX and bus address lists, but the address lists
            // only for AllInfo and the function page. The area page is absent here, so it loads
            // the lists without attributes.
            if (PageIndex == DeviceReadPageDefine.AllInfo
                  || PageIndex == DeviceReadPageDefine.LinkGatewayFunction
                  || (PageIndex == DeviceReadPageDefine.LinkGatewaySecen && SidLists.objects.Count == 0)
                  || (PageIndex == DeviceReadPageDefine.LinkGatewayLogic && SidLists.objects.Count == 0)
                  || (PageIndex == DeviceReadPageDefine.LinkGatewayDriver && myDriversNameAndCode.Where(p => p.DriverName == "ACCapillary").Count() > 0 && !ReadedPages.Contains((int)DeviceReadPageDefine.LinkGatewayFunction))
                )
            {
                for (int i = 0; i < SidLists.objects.Count; i++)
                {
                    if (!getFunctionAttributeWithSid(SidLists.objects[i].sid))
                        return false;
                    // Progress uses integer arithmetic, 20 + i*10/Count. With 4 sids it reports
                    // 20, 22, 25 and 27. When Count is 0 the loop body never runs, so there is no
                    // division by zero.
                    OnProcess(20 + i * (30 - 20) / SidLists.objects.Count);
                }

                if (PageIndex == DeviceReadPageDefine.AllInfo
                    || PageIndex == DeviceReadPageDefine.LinkGatewayFunction
                    )
                {
                    if (!GetKnxGateWayGroupAddressList())
                        return false;
                    if (!GetBusGateWayBusroAddressList())
                        return false;
                }

                // When this block ran on behalf of another page, including AllInfo, the function
                // page is recorded as read. That stops a later driver-page read from fetching the
                // lists again.
                if (PageIndex != DeviceReadPageDefine.LinkGatewayFunction && !ReadedPages.Contains((int)DeviceReadPageDefine.LinkGatewayFunction))
                {
                    ReadedPages.Add((int)DeviceReadPageDefine.LinkGatewayFunction); 
                }
            }

            #endregion 
            OnProcess(30);
            #region Scene
            // Scenes are read for AllInfo, the scene page, or the logic page when no scenes are
            // loaded yet. Each scene's targets are then fetched one sid at a time, with progress
            // 31 + i*9/Count.
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.LinkGatewaySecen
            || (PageIndex == DeviceReadPageDefine.LinkGatewayLogic && SceneLists.objects.Count == 0)
            )
            {
                if (!ReadSceneListWithTopic())
                    return false;
                OnProcess(31);
                for (int i = 0; i < SceneLists.objects.Count; i++)
                {
                    if (!readOneSceneTargetWithSid(SceneLists.objects[i].sid))
                        return false;
                    OnProcess(31 + i * (40 - 31) / SceneLists.objects.Count);
                }
            }
            #endregion 

            OnProcess(40);
            #region Logic
            // The logic list is read first and each logic's detail is then fetched by sid, with
            // progress 41 + i*9/Count.
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.LinkGatewayLogic)
            {
                if (!ReadLogicList())
                    return false;

                for (int i = 0; i < LogicResponse.objects.Count; i++)
                {
                    if (!ReadSingleLogicbySid(LogicResponse.objects[i].sid))
                        return false;
                    OnProcess(41 + i * (50 - 41) / LogicResponse.objects.Count);
                }
            }
            #endregion
            OnProcess(50);
            #region LinkGatewaySecurity
            // Each security entry is read by sid. The bypass settings are then read once for all
            // entries, using a new list that ToList builds from SecurityLists.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.LinkGatewaySecurity)
            {
                if (!ReadSecurityList())
                    return false;

                for (int i = 0; i < SecurityLists.objects.Count; i++)
                {
                    if (!ReadSingleSecuritybySid(SecurityLists.objects[i].sid))
                        return false;
                    OnProcess(51 + i * (60 - 51) / SecurityLists.objects.Count);
                }

                if (!ReadSecurityBypassSetting(SecurityLists.objects.ToList()))
                    return false;
            }
            #endregion
            OnProcess(60);
            #region Driver
            if (PageIndex == DeviceReadPageDefine.AllInfo
            || PageIndex == DeviceReadPageDefine.LinkGatewayDriver
            )
            {
                // Driver configuration is read only for AllInfo and the driver page.
                ReadDriverAiplusConfigInfo();

                ///读取动态驱动配置的窗帘驱动，例如：DDCurtainMotor
                string[] files = Directory.GetFiles(Application.StartupPath + "\\DriverPath");
                if (files != null && files.Length > 0)
                {
                    foreach (var item in files)
                    {
                        // Each file name without its extension is treated as a driver name. It is
                        // used only if the gateway reports a driver of that name, for example
                        // DDCurtainMotor.dll giving DDCurtainMotor.
                        string tempDriverName = Path.GetFileNameWithoutExtension(item);
                        if (myDriversNameAndCode.Where(p => p.DriverName == tempDriverName).Count() > 0)
                        {
                            AKCurtainMotor tempDriverConfig = null;
                            // An existing config entry for the driver is reused. Otherwise a new
                            // one is added to myCommonDriverConfig before the read, so it stays in
                            // the list even if the read fails.
                            if (myCommonDriverConfig.Where(p => p.driver_name == tempDriverName).Count() > 0)
                            {
                                tempDriverConfig = myCommonDriverConfig.Where(p => p.driver_name == tempDriverName).FirstOrDefault();
                            }
                            else
                            {
                                tempDriverConfig = new AKCurtainMotor()
                                {
                                    driver_name = tempDriverName
                                };
                                myCommonDriverConfig.Add(tempDriverConfig);
                            }
                            if (!ReadAKCurtainMotorConfigInfo(tempDriverConfig))
                                return false;
                        }
                    }
                }

                CommonFunction.TimeBetwnNext(500, this);

                OnProcess(95);
            }
            #endregion
            OnProcess(100);
            // AllInfo is never recorded in ReadedPages, and a partial page is recorded only once.
            if (PageIndex != DeviceReadPageDefine.AllInfo && !ReadedPages.Contains((int)PageIndex))
                ReadedPages.Add((int)PageIndex);
            return true;
        }

        /// <summary>
        /// Writes local changes to the gateway in a fixed order. The order is location, time, the
        /// basic settings, spaces, room binds, drivers, oids, sids, the device databases, scenes,
        /// logics, security and finally network info. AllInfo forces location, time, the basic
        /// fields, drivers, AIPlus and the bus database to be sent. The other steps are always
        /// called and select flagged items themselves. isDeviceInfoChanged is cleared only when
        /// every step succeeds.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            SearchGatewayAfterChangeIP();
            CheckLocaSecreKey();
            SysDeviceAddress();
            // SaveGateGatewayId runs before any write, the same call that the read makes after the
            // remote details load.
            SaveGateGatewayId();
            if (PageIndex == DeviceReadPageDefine.AllInfo || myDeviceLocation.isSaveDeviceLocation)
            {
                if (!SaveLocation())
                    return false;
            }

            OnProcess(1);
            if (PageIndex == DeviceReadPageDefine.AllInfo || myDeviceTime.isSaveDeviceTime)
            {
                if (!SaveSysTime())
                    return false;
            }
            OnProcess(2);
            #region Configure Basic Base
            // Builds one upload message that holds only the selected basic fields. AllInfo
            // includes all six of them, and otherwise only the fields whose isSave flag is set are
            // included.
            if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSaveremote || objects.isSavegroup_name
                || objects.isSaveproject_name || objects.isSaveuser_account || objects.isSaveserver_addr || objects.isSavemaster)
            {

                #region Remote
                var tempOid = new GatewayForUpload();
                // Each message gets a fresh id from getMessageID and a time_stamp string from
                // ConvertDateTimeLong13. The id is passed again to FinalTcpSendArray with the
                // message.
                tempOid.id = getMessageID();
                tempOid.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();


                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSaveremote)
                {
                    tempOid.objects.remote = this.objects.remote;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSaveserver_addr)
                {
                    tempOid.objects.server_addr = this.objects.server_addr;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSavegroup_name)
                {
                    tempOid.objects.group_name = this.objects.group_name;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSaveproject_name)
                {
                    tempOid.objects.project_name = this.objects.project_name;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSaveuser_account)
                {
                    tempOid.objects.user_account = this.objects.user_account;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || objects.isSavemaster)
                {
                    tempOid.objects.master = this.objects.master;
                }


                string result = null;
                // The message is sent over tcpClient to editGatewayRemoteTopic. The field flags
                // are cleared only after that succeeds, so a failed save returns false with the
                // flags intact and a retry sends the same fields.
                if (KNXUDP.FinalTcpSendArray(ref result, tcpClient, tempOid, tempOid.id, editGatewayRemoteTopic, this, true, null))
                {
                    if (objects.isSaveremote)
                    {
                        objects.isSaveremote = false;
                    }
                    if (objects.isSaveserver_addr)
                    {
                        objects.isSaveserver_addr = false;
                    }
                    if (objects.isSavegroup_name)
                    {
                        objects.isSavegroup_name = false;
                    }
                    if (objects.isSaveproject_name)
                    {
                        objects.isSaveproject_name = false;
                    }
                    if (objects.isSaveuser_account)
                    {
                        objects.isSaveuser_account = false;
                    }
                    if (objects.isSavemaster)
                    {
                        objects.isSavemaster = false;
                    }

                    // A pause is taken through TimeBetwnNext using BackupMaxSendByteOnce before
                    // the next step.
                    CommonFunction.TimeBetwnNext(BackupMaxSendByteOnce, this);
                }
                else
                {
                    return false;
                }
                #endregion
            }
            #endregion

            OnProcess(3);
            OnProcess(10);

         
            #region Configure Gateway Area
            if (!ConfigGateWaySpace())
                return false;

            OnProcess(11);

            if (!addRoomBindCover())
                return false;

            OnProcess(12);
            #endregion
            #region Driver
            // Each driver config is saved when AllInfo is requested or its own isSaveDriverInfo
            // flag is set. The first failure stops the save.
            foreach (var item in myCommonDriverConfig)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveDriverInfo)
                {
                    if (!SavemyAKCurtainMotor(item))
                        return false;
                }
            }

            OnProcess(13);
            #endregion

            #region 保存网关Oid信息
            // Oids are saved before sids, and the sids before the database step below. That step
            // reads SidLists after the deleted sids have been removed from it.
            if (!SaveGatewayOidInfo())
                return false;

            OnProcess(14);
            #endregion
            #region 保存网关Sid信息
            if (!SaveGatewaySidInfo())
                return false;
            OnProcess(16);
            #endregion
            #region Configure AddDeviceDB
            // The KNX database is sent only when its flag is set, even for AllInfo. Entries whose
            // sid is no longer in SidLists are dropped first, and the current sid names are then
            // copied across. For example, with sids {1,2} and KNX entries {1,3}, entry 3 is
            // removed and entry 1 takes sid 1's name.
            if (myAddDeviceDBToGWDriverKnx.isSaveAddDeviceDBKNXInfo)
            {
                // Stale entries are collected into a separate list first, because removing from a
                // list while enumerating it with foreach would throw.
                var temp = myAddDeviceDBToGWDriverKnx.objects.Where(p => !SidLists.objects.Select(t => t.sid).Contains(p.sid)).ToList();
                if (temp != null && temp.Count > 0)
                {
                    foreach (var item in temp)
                    {
                        myAddDeviceDBToGWDriverKnx.objects.Remove(item);
                    }

                }
                foreach (var item in SidLists.objects)
                {
                    if (myAddDeviceDBToGWDriverKnx.objects.Where(p => p.sid == item.sid).Count() > 0)
                    {
                        var tempSid = myAddDeviceDBToGWDriverKnx.objects.Where(p => p.sid == item.sid).FirstOrDefault();
                        tempSid.name = item.name;
                    }
                }

                if (!AddDeviceDBToGWDriverKnx())
                    return false;
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo || myAddDeviceDBToGWDriverAiPlus.isSaveAddDeviceDBAIPlusInfo)
            {
                // The AIPlus driver config is sent without checking a result, so it cannot stop
                // the save.
                AddAIPlusDriverConfig();
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo || myAddDeviceDBToGWDriverBus.isSaveAddDeviceDBBUSInfo)
            {
                if (!AddDeviceDBToGWDriverBus())
                    return false;
            }

            OnProcess(20);
            #endregion
            #region Configure scene
            if (!SaveGatewaySceneInfo())
                return false;

            OnProcess(24);
            #endregion

            #region configure linkage logic
            // Logics are sorted into three lists. A deleted logic goes only to the delete list,
            // and a new or edited logic goes to the add-or-modify list. The enable check is a
            // separate if, so a logic can land in both of those lists, and new logics always have
            // their enable state sent.
            List<LogicObject> DeleteLogicList = new List<LogicObject>();
            List<LogicObject> AddorModifyLogicList = new List<LogicObject>();
            List<LogicObject> ModifyLogicEnableList = new List<LogicObject>();
            for (int i = 0; i < LogicResponse.objects.Count; i++)
            {
                LogicObject tempLogic = LogicResponse.objects[i];
                if (tempLogic.isDeleteLogic)
                {
                    DeleteLogicList.Add(tempLogic);
                }
                else if (tempLogic.isAndNewLogic || tempLogic.isSaveInfo)
                {
                    AddorModifyLogicList.Add(tempLogic);
                }
                if (tempLogic.isSaveLogicEnable || tempLogic.isAndNewLogic)
                {
                    ModifyLogicEnableList.Add(tempLogic);
                }
            }

            OnProcess(31);

            // Deletes are sent before adds and enable changes. Logics leave LogicResponse only
            // after the gateway accepts the delete.
            if (DeleteLogicList.Count > 0)
            {
                if (!DeleteLogic(DeleteLogicList))
                    return false;
                DeleteLogicList.ForEach(t => LogicResponse.objects.Remove(t));
            }

            OnProcess(32);

            if (AddorModifyLogicList.Count > 0)
            {
                if (!AddMenberToLogic(AddorModifyLogicList))
                    return false;
                // The new and edited flags are cleared only after AddMenberToLogic succeeds, so a
                // failure keeps them pending.
                AddorModifyLogicList.ForEach(t =>
                {
                    t.isAndNewLogic = false;
                    t.isSaveInfo = false;
                });
            }

            OnProcess(33);

            if (ModifyLogicEnableList.Count > 0)
            {
                if (!EditLogicEnableFunction(ModifyLogicEnableList))
                    return false;
                ModifyLogicEnableList.ForEach(t =>
                {
                    t.isSaveLogicEnable = false;
                });
            }

            #endregion

            OnProcess(35);

            #region configure security
            // Security entries are sorted like logics, except that a pending enable change sends
            // the entry through AddOrModifySecurity. The bypass settings go to
            // SaveSecurityBypassSetting for new entries and for entries whose bypass flag is set.
            List<SecurityObject> DeleteSecurityList = new List<SecurityObject>();
            List<SecurityObject> AddorModifySecurityList = new List<SecurityObject>();
            List<SecurityObject> ModifySecurityBypassList = new List<SecurityObject>();
            for (int i = 0; i < SecurityLists.objects.Count; i++)
            {
                SecurityObject tempSecurity = SecurityLists.objects[i];
                if (tempSecurity.isDeleteLogic)
                {
                    DeleteSecurityList.Add(tempSecurity);
                }
                else if (tempSecurity.isAndNewLogic || tempSecurity.isSaveInfo || tempSecurity.isSaveLogicEnable)
                {
                    AddorModifySecurityList.Add(tempSecurity);
                }
                if (tempSecurity.isSaveSecurityBypass || tempSecurity.isAndNewLogic)
                {
                    ModifySecurityBypassList.Add(tempSecurity);
                }
            }
            OnProcess(36);
            if (DeleteSecurityList.Count > 0)
            {
                if (!DeleteSecurity(DeleteSecurityList))
                    return false;
                // Deleted security entries are removed locally only after DeleteSecurity succeeds.
                DeleteSecurityList.ForEach(t => SecurityLists.objects.Remove(t));
            }
            OnProcess(37);
            if (AddorModifySecurityList.Count > 0)
            {
                if (!AddOrModifySecurity(AddorModifySecurityList))
                    return false;
                AddorModifySecurityList.ForEach(t =>
                {
                    t.isAndNewLogic = false;
                    t.isSaveInfo = false;
                });
            }
            OnProcess(38);
            if (ModifySecurityBypassList.Count > 0)
            {
                if (!SaveSecurityBypassSetting(ModifySecurityBypassList))
                    return false;
            }
            #endregion
            // Network info is written last and receives the page so that it can select what to
            // send.
            if (!SaveGatewayNetWorkInfo(PageIndex))
                return false;
            OnProcess(100);
            // Reached only when every step above succeeded.
            isDeviceInfoChanged = false;
            return true;
        }

        /// <summary>
        /// Sends oid deletions and then additions. Deletion wins when an oid carries both flags,
        /// because of the continue. Returns false at the first failed request, leaving the
        /// remaining flags and list entries untouched.
        /// </summary>
        public bool SaveGatewayOidInfo()
        {
            List<oidObject> DeleteOidList = new List<oidObject>();
            List<oidObject> AddOidInfoList = new List<oidObject>();
            for (int i = 0; i < OidLists.objects.Count; i++)
            {
                oidObject tempOid = OidLists.objects[i];
                if (tempOid.isDeletOidInfo)
                {
                    DeleteOidList.Add(tempOid);
                    continue;
                }
                if (tempOid.isSaveOidInfo)
                {
                    AddOidInfoList.Add(tempOid);
                }
            }
            if (DeleteOidList.Count > 0)
            {
                if (!DeleteOid(DeleteOidList))
                    return false;
                // Oids are removed from OidLists only after DeleteOid succeeds, so a failure keeps
                // them marked for the next save.
                DeleteOidList.ForEach(t => OidLists.objects.Remove(t));
            }
            if (AddOidInfoList.Count > 0)
            {
                if (!AddOidList(AddOidInfoList))
                    return false;
                AddOidInfoList.ForEach(t =>
                {
                    t.isSaveOidInfo = false;
                });
            }
            return true;
        }
        /// <summary>
        /// Sorts sids with deletion first, then new, then edited, so each sid goes to exactly one
        /// list. A new sid that is also flagged as edited is sent once through AddSidFunctionList,
        /// and both of its flags are then cleared. The progress values 13 to 15 fall within the
        /// caller's range between its own 13 and 16.
        /// </summary>
        public bool SaveGatewaySidInfo()
        {
            List<sidObject> DeleteSidList = new List<sidObject>();
            List<sidObject> AddSidList = new List<sidObject>();
            List<sidObject> ModifySidList = new List<sidObject>();
            for (int i = 0; i < SidLists.objects.Count; i++)
            {
                sidObject tempSid = SidLists.objects[i];
                if (tempSid.isDeleteSidInfo)
                {
                    DeleteSidList.Add(tempSid);
                    continue;
                }

                if (tempSid.isNewAddSid)
                {
                    AddSidList.Add(tempSid);
                    continue;
                }
                if (tempSid.isSaveInfo)
                {

                    ModifySidList.Add(tempSid);
                }

            }
            OnProcess(13);
            if (DeleteSidList.Count > 0)
            {
                if (!DeleteSid(DeleteSidList))
                    return false;
                // Deleted sids leave SidLists only after the gateway accepts the delete.
                DeleteSidList.ForEach(t => SidLists.objects.Remove(t));
            }
            OnProcess(14);
            if (AddSidList.Count > 0)
            {
                if (!AddSidFunctionList(AddSidList))
                    return false;
                AddSidList.ForEach(t =>
                {
                    t.isNewAddSid = false;
                    t.isSaveInfo = false;
                });
            }
            OnProcess(15);
            if (ModifySidList.Count > 0)
            {
                if (!EidtSidFunctionList(ModifySidList))
                    return false;
                ModifySidList.ForEach(t =>
                {
                    t.isSaveInfo = false;
                });
            }
            return true;
        }

        /// <summary>
        /// Differs from SaveGatewaySceneInfo in that new and edited scenes both go through
        /// CreatScene and EditScne is never called. Deletion still takes priority and is sent
        /// first.
        /// </summary>
        public bool SaveGateWaySceneInfoForSpeechPanel()
        {
            List<sceneObj> DeleteSceneList = new List<sceneObj>();
            List<sceneObj> AddorModifySceneInfo = new List<sceneObj>();
            for (int i = 0; i < SceneLists.objects.Count; i++)
            {
                sceneObj tempScene = SceneLists.objects[i];
                if (tempScene.isDelete)
                {
                    DeleteSceneList.Add(tempScene);
                    continue;
                }
                if (tempScene.isAndNewScene)
                {
                    AddorModifySceneInfo.Add(tempScene);
                    continue;
                }
                if (tempScene.isSaveInfo)
                {
                    AddorModifySceneInfo.Add(tempScene);
                }
            }
            OnProcess(21);
            if (DeleteSceneList.Count > 0)
            {
                if (!DeleteScne(DeleteSceneList))
                    return false;
                DeleteSceneList.ForEach(p => SceneLists.objects.Remove(p));

            }
            OnProcess(22);
            if (AddorModifySceneInfo.Count > 0)
            {
                if (!CreatScene(AddorModifySceneInfo))
                    return false;
                AddorModifySceneInfo.ForEach(p =>
                {
                    p.isAndNewScene = false;
                    p.isSaveInfo = false;
                });
            }
            OnProcess(23);
            return true;
        }
        /// <summary>
        /// Sends scenes in three groups in this order: deleted, new and edited, with each scene in
        /// at most one group. Flags are cleared and deleted scenes removed locally only after the
        /// matching request succeeds.
        /// </summary>
        public bool SaveGatewaySceneInfo()
        {
            List<sceneObj> DeleteSceneList = new List<sceneObj>();
            List<sceneObj> AddSceneInfo = new List<sceneObj>();
            List<sceneObj> ModifySceneInfo = new List<sceneObj>();
            for (int i = 0; i < SceneLists.objects.Count; i++)
            {
                sceneObj tempScene = SceneLists.objects[i];
                if (tempScene.isDelete)
                {
                    DeleteSceneList.Add(tempScene);
                    continue;
                }
                if (tempScene.isAndNewScene)
                {
                    AddSceneInfo.Add(tempScene);
                    continue;
                }
                if (tempScene.isSaveInfo)
                {
                    ModifySceneInfo.Add(tempScene);
                }
            }
            OnProcess(21);
            if (DeleteSceneList.Count > 0)
            {
                if (!DeleteScne(DeleteSceneList))
                    return false;
                DeleteSceneList.ForEach(p => SceneLists.objects.Remove(p));

            }
            OnProcess(22);
            if (AddSceneInfo.Count > 0)
            {
                if (!CreatScene(AddSceneInfo))
                    return false;
                AddSceneInfo.ForEach(p =>
                {
                    p.isAndNewScene = false;
                    p.isSaveInfo = false;
                });
            }
            OnProcess(23);
            if (ModifySceneInfo.Count > 0)
            {
                if (!EditScne(ModifySceneInfo))
                    return false;
                ModifySceneInfo.ForEach(p =>
                {
                    p.isSaveInfo = false;
                });
            }
            return true;
        }
        /// <summary>
        /// Sends a message holding only device_name to editGatewayTopic, which is a different topic
        /// from the basic settings in SaveDeviceConfig. It returns true whether or not the send
        /// succeeded, and it waits briefly through TimeBetwnNext only after a successful send.
        /// </summary>
        public bool SaveGatewayDeviceRemark(string strRemark)
        {
            GatewayForUpload tempOid = new GatewayForUpload();
            tempOid.id = getMessageID();
            tempOid.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

            tempOid.objects.device_name = strRemark;

            string result = null;
            if (KNXUDP.FinalTcpSendArray(ref result, tcpClient, tempOid, tempOid.id, editGatewayTopic, this, true, null))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            return true;
        }
    }
}

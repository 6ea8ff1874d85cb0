/*
 * Chooses a gateway from a project and keeps each gateway's room bindings in step with where a
 * function device sits. Each HomeBind entry is keyed by a space uid and holds a list of sids.
 * GetProjectMasterGateway picks the gateway. The two SysGatewaySidAndFunctionRegion overloads
 * either copy a bound room's uid into the function or pass to SysFunctionRoomGuidToGateway or
 * UnbindGatewaySidZone, which move a sid between HomeBind entries. SetSeneFunction finds or
 * creates a scene's entry for one sid and rebuilds its status list from the sid's attributes,
 * dropping some air-conditioner and floor-heating keys by a choose-bit mask.
 */
using CommonUserControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    public partial class CommonFunction
    {
        /// <summary>
        /// Returns, when a MAC is given, the first gateway whose device_mac matches it ignoring
        /// case, or null if none matches. Without a MAC it returns the only gateway, else the first
        /// whose master is "true", else the first gateway. GateWayCommonForMQTTGateway is returned
        /// only when the device list holds no GateWayCommon at all.
        /// </summary>
        public static GateWayCommon GetProjectMasterGateway(ProjectStruct ProjectStructTmp, string strMac = "")
        {
            GateWayCommon gatewayTmp = ProjectStructTmp.GateWayCommonForMQTTGateway;
            // The count is taken once and serves both as the guard and for the single-gateway
            // shortcut below.
            int GatewayComNum = ProjectStructTmp.myDeviceList.Where(p => p is GateWayCommon).Count();

            //判断工程文件是否存在指定网关,若存在则获取,若不存在,则取有Master标记的为网关，再没有则取第1个网关
            if (GatewayComNum > 0)
            {
                // Once any gateway exists in the list, the MQTT default is dropped, so a MAC that
                // matches nothing yields null rather than that default.
                gatewayTmp = null;

                // An empty string means no MAC was given, and selection then falls to the master
                // rules.
                if (strMac != "")
                {
                    //取Mac等于指定s_mac的第1个网关
                    gatewayTmp = (GateWayCommon)ProjectStructTmp.myDeviceList.Where(p => p is GateWayCommon && (p as GateWayCommon).objects.device_mac.ToLower() == strMac.ToLower()).FirstOrDefault();
                }
                else
                {
                    // With one gateway the master flag is not checked; with several and none
                    // marked "true", the first gateway is returned.
                    if (GatewayComNum == 1)
                    {
                        gatewayTmp = (GateWayCommon)ProjectStructTmp.myDeviceList.Where(p => p is GateWayCommon).FirstOrDefault();
                    }
                    else
                    {
                        //取有Master标记并且为true的第1个网关
                        DeviceBasic deviceMaster = ProjectStructTmp.myDeviceList.Where(p => p is GateWayCommon && (p as GateWayCommon).objects.master != null && (p as GateWayCommon).objects.master == "true").FirstOrDefault();
                        // Example: with two gateways whose master values are null and "false",
                        // deviceMaster is null and the first gateway in list order is returned.
                        gatewayTmp = (GateWayCommon)(deviceMaster ?? ProjectStructTmp.myDeviceList.Where(p => p is GateWayCommon).FirstOrDefault());
                    }
                }
            }

            return gatewayTmp;
        }

        /// <summary>
        /// 处理sid的place房间，主要是操作房间guid
        /// </summary>
        /// <param name="project"></param>
        /// <param name="gateway"></param>
        /// <param name="function"></param>
        /// <param name="sid"></param>
        public static void SysGatewaySidAndFunctionRegion(ProjectStruct project, GateWayCommon gateway, FunctionBasic function, GateWayCommon.sidObject sid)
        {
            // isSerializabling is raised for the duration of this update and lowered again at the
            // end of the method.
            project.isSerializabling = true;

            //若场景的功能设备类型的房间指定区域不是未分配区时，进行HomeBind节点数据处理
            string RegionDisplay = sid.StrZone(gateway);
            // If the sid's zone text differs from language entry 1447 and from the function's
            // region, the function takes its room from the gateway's binding of that sid. If the
            // zone equals entry 1447 and the region isn't entry 155, the function's room is pushed
            // into the gateway instead.
            if (RegionDisplay != ControlCommonCscont.myLanguageList[1447].CurrentDisplay && function.strRegion != RegionDisplay)
            {
                //要绑定的区域节点
                GateWayCommon.HomeBind HomeBindTmp = gateway.myHomeBindList.objects.Where(p => p.functions.Select(f => f.sid).Contains(sid.sid)).FirstOrDefault();

                // If no HomeBind lists this sid, or no space carries that bind's uid,
                // function.RoomGuid is left unchanged.
                if (HomeBindTmp != null)
                {
                    //获取spaces节点上uid
                    GateWayCommon.Spaces spaces = gateway.spacesInfo.objects.Where(p => p.uid == HomeBindTmp.uid).FirstOrDefault();

                    if (spaces != null)
                    {
                        Guid RoomGuid = Guid.Empty;
                        // If the uid does not parse as a Guid, TryParse leaves Guid.Empty, so
                        // function.RoomGuid is overwritten with Guid.Empty.
                        Guid.TryParse(spaces.uid, out RoomGuid);
                        function.RoomGuid = RoomGuid;
                    }
                }
            }
            else if(sid.StrZone(gateway) == CommonUserControl.ControlCommonCscont.myLanguageList[1447].CurrentDisplay && function.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay)   //未分配区的场景不绑主房间
            {
                // In this case the binding flows the other way, from function.RoomGuid into the
                // gateway's HomeBind list.
                SysFunctionRoomGuidToGateway(gateway, function, sid);
            }

            project.isSerializabling = false;
        }

        /// <summary>
        /// 将功能设备类型关联的Room信息重新写入到相应网关下的Homebind内
        /// </summary>
        /// <param name="gateway"></param>
        /// <param name="function">关联的ROOM</param>
        /// <param name="sid"></param>
        private static void SysFunctionRoomGuidToGateway(GateWayCommon gateway, FunctionBasic function, GateWayCommon.sidObject sid)
        {
            // If any of these objects is missing, the call does nothing.
            if (gateway != null && gateway.spacesInfo != null && gateway.spacesInfo.objects != null && function != null && sid != null)
            {
                // The match uses RoomGuid.ToString(), which gives lowercase hex with hyphens,
                // against an ordinal string compare. A space whose uid is stored in upper case is
                // therefore not found, and nothing is bound.
                if (gateway.spacesInfo.objects.Where(p => p.uid != null && p.uid == function.RoomGuid.ToString()).Count() > 0)
                {
                    GateWayCommon.Spaces space = gateway.spacesInfo.objects.Where(p => p.uid != null && p.uid == function.RoomGuid.ToString()).FirstOrDefault();

                    //若Homebind绑定没有对应的space，则新增 
                    if (gateway.myHomeBindList.objects.Where(p => p.uid == space.uid).Count() <= 0)
                    {
                        // A space that has no HomeBind yet gets one with only its uid set, so the
                        // lookup that follows always finds a bind.
                        gateway.myHomeBindList.objects.Add(new GateWayCommon.HomeBind { uid = space.uid });
                    }

                    GateWayCommon.HomeBind myHomeBindTmp = gateway.myHomeBindList.objects.Where(p => p.uid == space.uid).FirstOrDefault();

                    //先将st对应的sid从其他HomeBind内删除,防止绑定多区域,若存在之前保存过的绑定,则忽略
                    foreach (GateWayCommon.HomeBind myHomeBind in gateway.myHomeBindList.objects)
                    {
                        if (myHomeBind.functions.Where(p => p.sid == sid.sid).Count() > 0)
                        {
                            myHomeBind.functions.Remove(myHomeBind.functions.Where(p => p.sid == sid.sid).FirstOrDefault());
                        }
                    }

                    //指定绑定的房间没有重复的功能设备,再绑定
                    if (!(myHomeBindTmp.functions.Where(p => p.sid == sid.sid).Count() > 0))
                    {
                        // The sid is appended to the target room's bind as the last step, after
                        // its old bindings are gone.
                        myHomeBindTmp.functions.Add(new GateWayCommon.SidS { sid = sid.sid });
                    }
                }
            }
        }

        /// <summary>
        /// 处理sid的place房间，主要是操作房间guid
        /// </summary>
        /// <param name="project"></param>
        /// <param name="gateway"></param>
        /// <param name="function"></param>
        /// <param name="sid"></param>
        public static void SysGatewaySidAndFunctionRegion(ProjectStruct project, GateWayCommon gateway, DeviceBasic device, FunctionBasic function, CommonEnum.SysSidFunctionEnum SysSidFunctionTmp, GateWayCommon.sidObject sid = null)
        {
            // A null project makes the whole call a no-op.
            if (project != null)
            {
                if (sid == null)    //当没有实参传入sid时内部构造sid信息
                {
                    // When no sid object is passed, the sid string is built from the device's oid
                    // and the function. The existing sidObject in gateway.SidLists is reused if
                    // one has that sid, and otherwise one is obtained from GetSidObject.
                    string strOID = GetOidString(gateway, device);   //获取组网设备的oid

                    string sSid = GateWayCommon.FormingNewSid(strOID, function, device, 0, 1);

                    if (gateway.SidLists.objects.Where(p => p.sid == sSid).Count() > 0)
                    {
                        // Reusing the listed instance matters for the UnallocatedNodeDragOver
                        // branch, whose Contains and Remove act on SidLists.
                        sid = gateway.SidLists.objects.Where(p => p.sid == sSid).FirstOrDefault();
                    }
                    else
                    {
                        sid = GetSidObject(project, gateway, device, function, 0);
                    }
                }

                // If no sid object could be found or built, nothing is changed.
                if (sid != null)
                {
                    //将功能设备与指定房间相关联移除，让其归属在未分配区内
                    if (SysSidFunctionTmp == CommonEnum.SysSidFunctionEnum.HouseAreaDragOver)
                    {
                        // A drag onto the house area only removes the sid from its room binding.
                        UnbindGatewaySidZone(gateway, sid);
                    }
                    else if (SysSidFunctionTmp == CommonEnum.SysSidFunctionEnum.UnallocatedNodeDragOver)//未分配区排序
                    {
                        // For the unallocated-node case, the sid is removed from SidLists and
                        // unbound, but only when this object is in SidLists; otherwise nothing
                        // happens.
                        if (gateway.SidLists.objects.Contains(sid))
                        {
                            gateway.SidLists.objects.Remove(sid);
                            UnbindGatewaySidZone(gateway, sid);
                        }
                    }
                    else//从其他房间排序
                    {
                        // For any other operation, a function whose region equals language entry
                        // 155 is unbound, and otherwise it is bound to the room in
                        // function.RoomGuid.
                        if (function.strRegion == ControlCommonCscont.myLanguageList[155].CurrentDisplay)//移到未分配区后，解除所有生成的sn的homebind映射
                        {
                            UnbindGatewaySidZone(gateway, sid);
                        }
                        else
                        {
                            SysFunctionRoomGuidToGateway(gateway, function, sid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将指定网关HomeBind解除sid的映射
        /// </summary>
        /// <param name="gateway"></param>
        /// <param name="sid"></param>
        private static void UnbindGatewaySidZone(GateWayCommon gateway, GateWayCommon.sidObject sid)
        {
            //将房设备与指定房间的映射关系移除
            if (gateway.myHomeBindList.objects.Where(p => p.functions.Select(f => f.sid).Contains(sid.sid)).Count() > 0)
            {
                // Only the first HomeBind that lists the sid is touched, and only its first
                // matching entry is removed.
                GateWayCommon.HomeBind delHomeBind = gateway.myHomeBindList.objects.Where(p => p.functions.Select(f => f.sid).Contains(sid.sid)).FirstOrDefault();

                foreach (GateWayCommon.SidS myFunctionTemp in delHomeBind.functions)
                {
                    if (myFunctionTemp.sid == sid.sid)
                    {
                        // The break leaves the loop right after Remove, so the enumerator never
                        // advances over the changed list.
                        delHomeBind.functions.Remove(myFunctionTemp);
                        break;
                    }
                }
            }
        }

        #region ==========设置场景内的对应功能向量===============
        /// <summary>
        /// 从URL窗体传给网页的参数均是网页上生成的，而打开界面则按工程文件内的json内容
        /// </summary>
        /// <param name="sceneObjTemp"></param>
        /// <param name="temp"></param>
        /// <param name="TargetValueEnumTmp"></param>
        /// <param name="isSetParam"></param>
        /// <param name="bytParam"></param>
        /// <param name="TargetChooseBitEnable"></param>
        /// <param name="ChooseBitParam"></param>
        public static void SetSeneFunction(GateWayCommon.sceneObj sceneObjTemp, GateWayCommon.sidObject temp, ControlTargets.TargetValueEnum TargetValueEnumTmp, bool isSetParam, int bytParam, int TargetChooseBitEnable = 0x00, byte[] ChooseBitParam = null)
        {
            // A scene holds at most one entry per sid here: an existing entry is reused in place,
            // otherwise a new one is created and appended.
            GateWayCommon.SceneFuncObj SceneFuncObjTemp = new GateWayCommon.SceneFuncObj();

            //若出现相同sid的项,则用原有的SceneFuncObj数据
            if (sceneObjTemp.functions.Where(p => p.sid == temp.sid).Count() > 0)
            {
                SceneFuncObjTemp = sceneObjTemp.functions.Where(p => p.sid == temp.sid).FirstOrDefault();
            }
            else
            {
                SceneFuncObjTemp.sid = temp.sid;
                sceneObjTemp.functions.Add(SceneFuncObjTemp);
            }

            // Delay is reset to "0" and the status list is cleared, so each call rebuilds the
            // entry from the current attributes rather than merging into old ones.
            SceneFuncObjTemp.delay = "0";

            string strFunType = temp.FunctionType;

            SceneFuncObjTemp.status.Clear();

            // A sid with no attributes leaves the entry with an empty status list.
            if (temp.attributes.Count > 0)
            {
                for (int i = 0; i < temp.attributes.Count; i++)
                {
                    UploadProjectInfoToClound.Function fun = temp.attributes[i];

                    //空调或地暖类设备处理选区位
                    if (temp.spk.StartsWith("ac") || temp.spk.StartsWith("floorHeat") || temp.spk == "hvac.floorHeat" || temp.spk == "hvac.ac" || temp.spk == "hvac.cac")
                    {
                        // Keys are filtered only when ChooseBitParam is non-empty. Without it,
                        // every attribute of an AC or floor-heating sid reaches the status list.
                        if (ChooseBitParam != null && ChooseBitParam.Length > 0)
                        {
                            if (temp.spk.StartsWith("ac") || temp.spk == "hvac.ac" || temp.spk == "hvac.cac")    //空调，不包含地板采暖
                            {
                                bool isACOnOffMode = false;
                                bool isACSetTemp = false;
                                bool isACSetTempStep = false;

                                // Position tt of ArayACPanelControlTargetType is paired with bit
                                // tt of TargetChooseBitEnable. An on_off, mode or fan key is
                                // dropped when its target type sits at a position whose bit does
                                // not read 1.
                                for (int tt = 0; tt < CsConst.ArayACPanelControlTargetType.Length; tt++)
                                {
                                    if (!(GetBit(TargetChooseBitEnable, tt) == 1) && ((CsConst.ArayACPanelControlTargetType[tt] == (byte)ControlTargets.ACPanelControlTargetType.OnOff) && (fun.key == "on_off") || (CsConst.ArayACPanelControlTargetType[tt] == (byte)ControlTargets.ACPanelControlTargetType.Mode) && (fun.key == "mode") || (CsConst.ArayACPanelControlTargetType[tt] == (byte)ControlTargets.ACPanelControlTargetType.Fan) && (fun.key == "fan")))
                                    {
                                        isACOnOffMode = true;
                                        break;
                                    }
                                }

                                // set_temp is dropped unless at least one of the CoolHeat,
                                // HeatTemp, AutoTemp or AutoHeat positions has its bit reading 1.
                                isACSetTemp = !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.CoolHeat)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.HeatTemp)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.AutoTemp)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.AutoHeat)) == 1);
                                // set_temp_step is dropped unless the PowerOff or PowerOn position
                                // has its bit reading 1.
                                isACSetTempStep = !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.PowerOff)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayACPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.ACPanelControlTargetType.PowerOn)) == 1);

                                // continue skips the attribute entirely, so it gets no status
                                // object.
                                if (isACOnOffMode || (fun.key == "set_temp" && isACSetTemp) || (fun.key == "set_temp_step" && isACSetTempStep))
                                {
                                    continue;
                                }
                            }
                            else if (temp.spk.StartsWith("floorHeat") || temp.spk == "hvac.floorHeat")      //地板采暖系列
                            {
                                bool isFHOnOffMode = false;
                                bool isFHSetTemp = false;
                                bool isFHSetTempStep = false;

                                // Floor heating uses its own target array. Only on_off and mode
                                // are matched here, against OnOff and Mode; there is no fan key.
                                for (int tt = 0; tt < CsConst.ArayFHPanelControlTargetType.Length; tt++)
                                {
                                    if (!(GetBit(TargetChooseBitEnable, tt) == 1) && ((CsConst.ArayFHPanelControlTargetType[tt] == (byte)ControlTargets.FHPanelControlTargetType.OnOff) && (fun.key == "on_off") || (CsConst.ArayFHPanelControlTargetType[tt] == (byte)ControlTargets.FHPanelControlTargetType.Mode) && (fun.key == "mode")))
                                    {
                                        isFHOnOffMode = true;
                                        break;
                                    }
                                }

                                // set_temp survives only if one of the ModeFloor, ModeRoom, ModeRF
                                // or ModeAuto positions has its bit reading 1.
                                isFHSetTemp = !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.ModeFloor)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.ModeRoom)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.ModeRF)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.ModeAuto)) == 1);
                                // set_temp_step survives only if the CoolHeat or PowerOff position
                                // has its bit reading 1.
                                isFHSetTempStep = !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.CoolHeat)) == 1) && !(GetBit(TargetChooseBitEnable, CsConst.ArayFHPanelControlTargetType.ToList().IndexOf((byte)ControlTargets.FHPanelControlTargetType.PowerOff)) == 1);

                                if (isFHOnOffMode || (fun.key == "set_temp" && isFHSetTemp) || (fun.key == "set_temp_step" && isFHSetTempStep))
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    // fade_time for the function type equal to language entry 1036, and room_temp
                    // for any type, produce no status.
                    if (strFunType == ControlCommonCscont.myLanguageList[1036].CurrentDisplay && fun.key == "fade_time")
                    {
                        //的场景需要更新达到的场景
                    }
                    else if (fun.key == "room_temp")
                    {
                        //无室温选项
                    }
                    else
                    {
                        GateWayCommon.statusObj statusObjTmp = new GateWayCommon.statusObj();
                        statusObjTmp.key = fun.key;

                        // SetSceneFunctionValue fills the value into statusObjTmp, using the
                        // target value kind, the parameter and the choose bits passed to this
                        // method.
                        SetSceneFunctionValue(temp, strFunType, fun, statusObjTmp, TargetValueEnumTmp, isSetParam, bytParam, TargetChooseBitEnable, ChooseBitParam);

                        if (statusObjTmp != null)
                        {
                            // Each surviving attribute adds one status, so the statuses follow the
                            // order of temp.attributes.
                            SceneFuncObjTemp.status.Add(statusObjTmp);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

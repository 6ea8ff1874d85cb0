/*
 * Reads a hotel host's configuration back from the device into this object's fields and lists,
 * either every section or only the sections that belong to the page given by PageIndex.
 * ReadDeviceConfig runs a fixed sequence of reads. Each step either calls a helper read method or
 * sends a request through HDLUDP.AddBufToSndList and decodes fixed byte offsets of the reply. The
 * first step that fails makes the method return false, so none of the later sections are read.
 * Membership of DeviceType in the generation-two list and other HotelHostDeviceTypeList sets
 * decides which sections exist, and OnProcess reports progress up to 100. Scene, room-status and
 * owner-logic entries are looked up by ID and reused, while the sensor filter list is cleared and
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceCommon
{
    //酒店主机读相关方法
    public partial class HotelHost : BusRCU
    {
        /// <summary>
        /// 回读设备配置
        /// </summary>
        /// <returns></returns>
        public override bool ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // One buffer serves every direct request in this method. Before each send it holds the
            // request payload, or null when the request has none. It is passed by ref, and after a
            // successful send the reply fields are read from it at fixed offsets. Each decode must
            // therefore come directly after its own request.
            byte[] bufferResponseHelp;

            // The common basic settings are read for every page. If that read fails, nothing else
            // is attempted and the method returns false.
            if (!ReadDeviceBasciCommonConfig(PageIndex))
            {
                return false;
            }

            // The network, project-monitoring and server reads happen only for generation-two
            // hosts. For other types the gateway page reads nothing beyond the common settings.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.GatewayBasic)
            {
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    //读 网络配置
                    if (!ReadNetworkInfo())
                    {
                        return false;
                    }
                    OnProcess(1);
                    //读 项目监控
                    if (!this.ReadRemoteProjectInfo())
                    {
                        return false;
                    }
                    OnProcess(2);
                    //读 服务器
                    if (!this.ReadRemoteServerInfo())
                    {
                        return false;
                    }
                    OnProcess(3);
                }
            }

            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostChannelOverview)
            {
                // The channel-overview section starts with the decoration-panel remarks, which are
                // read for both host generations.
                if (!ReadHotelHostChannelRemark())     //装饰板备注
                {
                    return false;
                }
                // Only non-generation-two hosts read the AC/curtain/doorbell and fan-list room
                // configuration here. Generation-two hosts skip both reads.
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    //读取通道备注和通道配置合并成一条指令
                    OnProcess(5);
                    if (!ReadRoomConfigInformation(RoomConfigEnum.AcAndCurtainAndDoorbell))    //空调配置和窗帘配置
                    {
                        return false;
                    }
                    OnProcess(7);
                    if (!ReadRoomConfigInformation(RoomConfigEnum.FanList))                //通道
                    {
                        return false;
                    }
                }
                OnProcess(8);
                // The AC, curtain and fan remarks are read for every host type, and each one must
                // succeed for the read to continue.
                if (!ReadHotelHostACRemark())                                          //空调备注
                {
                    return false;
                }
                OnProcess(9);
                if (!ReadHotelHostCurtainRemark())                                     //窗帘备注
                {
                    return false;
                }
                OnProcess(10);
                if (!ReadHotelHostFanRemark())                                         //风机备注
                {
                    return false;
                }
                OnProcess(11);
                // Hosts that are not generation two read their delay and level limits here:
                // maximum delay, protect delay, maximum level, on delay and the minimum AC
                // parameter.
                if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    if (!ReadMaxLimit())                                                        //读最大延时时间
                    {
                        return false;
                    }
                    OnProcess(12);
                    if (!ReadProtectDelay())                               //读保护延时
                    {
                        return false;
                    }
                    OnProcess(14);
                    if (!ReadMaxLevel())
                    {
                        return false;
                    }
                    if (!ReadOnDelay())
                    {
                        return false;
                    }
                    OnProcess(13);
                    if (!ReadMinimum())                                             //读Minimum   空调参数
                    {
                        return false;
                    }
                }
                else
                {
                    // Generation-two hosts instead read the extra doorbell switch and the dry
                    // contact that triggers the doorbell status.
                    if (!this.ReadExtraDoorbellInfo())          //读取额外门铃开关
                    {
                        return false;
                    }
                    OnProcess(12);
                    if (!this.ReadDoorbellStatusTriggleDryContact())      //读取门铃触发干接点
                    {
                        return false;
                    }
                    OnProcess(13);
                }
                // This runs after all channel data of this page has been loaded, so it works on
                // the values just read.
                this.CheckLightChannelCombinationInfo();
            }
            OnProcess(15);
            // Curtain timings are fetched with one request per curtain channel, only for hosts
            // that are not generation two and only on the full or channel-overview read.
            if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostChannelOverview)
                {
                    for (int i = 0; i < myCurtainChannel.Count; i++)
                    {
                        CurtainChannel channelCurtain = myCurtainChannel[i];
                        // The request payload is the curtain loop ID. The same byte is also passed
                        // as the last argument of the send call.
                        bufferResponseHelp = new byte[1] { (byte)channelCurtain.LoopID };
                        if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                            0x2088, SubnetID, DeviceID,
                            false, true, true,
                            false, this.DeviceIP, this,
                            true, bufferResponseHelp[0]))
                        {
                            // Each timing is a 16-bit value sent high byte first, taken from reply
                            // offsets 26 to 37. For example, bytes 0x01 and 0x2C give 1*256 + 44 =
                            // 300. The six values cover on delay, protect delay and run time,
                            // first forward and then backward.
                            channelCurtain.ForwardOnDelay = (int)bufferResponseHelp[26] * 256 + (int)bufferResponseHelp[27];
                            channelCurtain.ForwardProtectDelay = (int)bufferResponseHelp[28] * 256 + (int)bufferResponseHelp[29];
                            channelCurtain.ForwardRunTime = (int)bufferResponseHelp[30] * 256 + bufferResponseHelp[31];
                            channelCurtain.BackwardONDelay = (int)bufferResponseHelp[32] * 256 + (int)bufferResponseHelp[33];
                            channelCurtain.BackwardProtectDelay = (int)bufferResponseHelp[34] * 256 + (int)bufferResponseHelp[35];
                            channelCurtain.BackwardRunTime = (int)bufferResponseHelp[36] * 256 + bufferResponseHelp[37];
                            CommonFunction.TimeBetwnNext(10, this);
                            channelCurtain.isSaveForwardOnDelay = false;
                        }
                        else
                        {
                            return false;
                        }
                        // Integer arithmetic spreads this loop over progress 15 to 19. With 4
                        // channels, i = 0..3 gives 15, 16, 17 and 18 (5*3/4 = 3). An empty list
                        // never enters the loop, so the division never runs with a count of zero.
                        OnProcess(15 + 5 * i / myCurtainChannel.Count);
                    }
                }
            }
            OnProcess(20);
            if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostChannelOverview)
                {
                    // The fan function settings, such as fan delay, are read only for hosts that
                    // are not generation two, on the full or channel-overview read.
                    if (!ReadFanFunctionFanDelay())   //读取风机功能如风机延时
                    {
                        return false;
                    }
                    OnProcess(21);
                }
            }
            if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostChannelOverview)
                {
                    // The AC delay and the AC panel lists are read before the loop over
                    // myHVAC.myHVACFunction below.
                    if (!ReadAirConditionerDelay())         //空调延时
                    {
                        return false;
                    }
                    if (!ReadAirConditionerPanelLists())    //空调面板 风机
                    {
                        return false;
                    }
                    OnProcess(22);
                    // Only device types in HotelHostHasLogicDeviceTypeList send the per-function
                    // request. For other types the loop only reports progress.
                    for (int i = 0; i < myHVAC.myHVACFunction.Count; i++)
                    {
                        HVACFunction itemHVACFunction = myHVAC.myHVACFunction[i];
                        if (HotelHostDeviceTypeList.HotelHostHasLogicDeviceTypeList.Contains(this.DeviceType))
                        {
                            // The payload is the HVAC function's loop ID, which is also passed
                            // again as the last argument.
                            bufferResponseHelp = new byte[1] { (byte)itemHVACFunction.LoopID };
                            if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                                0x2172, SubnetID, DeviceID,
                                false, true, true,
                                false, this.DeviceIP, this,
                                true, bufferResponseHelp[0]))
                            {
                                // Reply byte 26 is stored as the AC type and byte 27 as the AC
                                // number for this function.
                                itemHVACFunction.HotelHostACType = bufferResponseHelp[26];
                                itemHVACFunction.HotelHostACNum = bufferResponseHelp[27];
                                itemHVACFunction.isSaveHotelHostExtendACNum = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        // Progress here is 21 plus the function index.
                        OnProcess(21 + i);
                    }
                }
            }
            OnProcess(25);
            // Doorbell and third-party key settings are read only for device types in
            // HotelHostWithDoorBellSetting.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostChannelOverview)
            {
                //门铃和第三方按键
                if (HotelHostDeviceTypeList.HotelHostWithDoorBellSetting.Contains(this.DeviceType))
                {
                    //门铃
                    if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                    {
                        // Generation-two hosts add the doorbell button and then read their
                        // doorbell settings in a single call.
                        this.AddDoorbellButton();
                        if (!ReadGenerationTwoDoorbellInfo())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Older hosts keep these keys on the additional normal panel. Its button
                        // modes are read first, with argument 0, because each button's Mode
                        // decides below whether a second target range is read.
                        if (!this.myAdditionalNormalPanle.ReadButtonMode((byte)0))
                        {
                            return false;
                        }
                        OnProcess(26);
                        for (int i = 0; i < this.myAdditionalNormalPanle.myButtonList.Count; i++)
                        {
                            ButtonBasic itemButton = this.myAdditionalNormalPanle.myButtonList[i];
                            // For each button, the remark and the mechanics-mode delay are read
                            // before its targets.
                            if (!itemButton.ReadRemark(this))
                            {
                                return false;
                            }
                            if (!itemButton.ReadMechanicsModeDelay(this))
                            {
                                return false;
                            }
                            OnProcess(27);
                            // The existing targets are cleared first so the list holds only what
                            // the following reads return for this button.
                            itemButton.KeyTargets.Clear();
                            // Targets 1 to 5 are read for every button. Buttons whose Mode is 14
                            // also get targets 50 to 54.
                            if (!itemButton.ReadRCUDoorbellTargets(this, 1, 5))
                            {
                                return false;
                            }

                            OnProcess(28);
                            if (itemButton.Mode == 14)
                            {
                                if (!itemButton.ReadRCUDoorbellTargets(this, 50, 54))
                                {
                                    return false;
                                }
                            }
                            OnProcess(29);
                        }
                    }
                    // Both host generations then read the please-wait delay for this page and the
                    // indicator LED settings.
                    if (!ReadPleaseWaitDelay(PageIndex))
                    {
                        return false;
                    }

                    if (!this.ReadLedStatusInfo()) //指示灯读取
                    {
                        return false;
                    }
                }
            }
            OnProcess(30);
            // This section runs for the full read and the dry-contact page. It also runs for the
            // scene page when no dry-contact keys are loaded yet, so that the scene page gets them
            // on its first read.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.DryContactPage || (PageIndex == DeviceReadPageDefine.HotelHostScene && myDryContactKey.Count == 0))
            {
                // Device types listed in HotelHostWithoutDryDeviceTypeList skip the whole
                // dry-contact section.
                if (!HotelHostDeviceTypeList.HotelHostWithoutDryDeviceTypeList.Contains(this.DeviceType))
                {
                    // The third-party panel enable and configuration are read before the per-key
                    // loop below.
                    if (!this.ReadThirdPartDryContactPanelEnable())    //读取第三方面板使能
                    {
                        return false;
                    }
                    if (!this.ReadThirdPartDryContactPanelConfig())    //读取第三方面板的配置
                    {
                        return false;
                    }

                    // Channel remarks are read with the argument 30.
                    if (!this.ReadChannelInfo(30))      //读取通道备注
                    {
                        return false;
                    }
                    OnProcess(50);
                    // The dimming limits are read once for all dry contacts, before their targets.
                    if (!this.ReadDryContactDimmingLimit())    //读取调光限值
                    {
                        return false;
                    }
                    OnProcess(51);
                    // Keys rejected by CheckHotelHostThridPartPanelDryContactEnable are skipped.
                    // When isReadDefaultConfig is set, no key's targets are read. Progress uses
                    // integer math: with 20 keys, key 10 reports 10*10/20 + 52 = 57.
                    for (byte i = 0; i < this.myDryContactKey.Count; i++)
                    {
                        DryContactKey dryKey = this.myDryContactKey[i];
                        if (!CheckHotelHostThridPartPanelDryContactEnable(dryKey))
                        {
                            continue;
                        }
                        if (!this.isReadDefaultConfig)
                        {
                            if (!dryKey.ReadTargets(this, 0))      //读取干接点目标
                            {
                                return false;
                            }
                        }
                        OnProcess(i * 10 / this.myDryContactKey.Count + 52);
                    }
                }
            }
            OnProcess(62);
            // Scenes are read on the full read and on the scene page. Hosts that are not
            // generation two always read 50 scenes.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelHostScene)
            {
                byte count = 50;    //只读取前50个场景（触发器）
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    // This request has no payload. Reply byte 26 sets how many scenes to read,
                    // unless isReadDefaultConfig is set, in which case the value stays 50.
                    bufferResponseHelp = null;
                    if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                        0x708A, SubnetID, DeviceID,
                        false, true, true, false,
                        this.DeviceIP, this, false))
                    {
                        if (this.isReadDefaultConfig)
                        {
                            count = 50;
                        }
                        else
                        {
                            count = bufferResponseHelp[26];
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                    //读场景中额外接点配置
                    bufferResponseHelp = new byte[2] { 0x01, 0x01 };
                    if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                        0x708E, SubnetID, DeviceID,
                        false, true, true, false,
                        this.DeviceIP, this, true,
                        bufferResponseHelp[0], bufferResponseHelp[1]))
                    {
                        if (this.isReadDefaultConfig)
                        {
                            this.MaxExtendTargetsCount = 32;
                        }
                        else
                        {
                            this.MaxExtendTargetsCount = bufferResponseHelp[26];
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Scenes are numbered from 1 to count, and a count of 0 skips the loop. A
                // HotelSceneInfo with a matching LoopID is reused and updated in place. A missing
                // one is created with zone 1 and appended, so a repeated read does not duplicate
                // scenes.
                for (int i = 1; i <= count; i++)
                {
                    HotelSceneInfo helpSceneInfo = null;
                    if (myHotelSceneInfo.Where(p => p.LoopID == i).Count() > 0)
                    {
                        helpSceneInfo = myHotelSceneInfo.Where(p => p.LoopID == i).FirstOrDefault();
                    }
                    else
                    {
                        helpSceneInfo = new HotelSceneInfo(this.DeviceGuid, this.ProjectGuid)
                        {
                            LoopID = (byte)i,
                            ZoneID = 1
                        };
                        myHotelSceneInfo.Add(helpSceneInfo);
                    }
                    // The remark and the function-enable data are read for every scene, whether or
                    // not it is enabled.
                    if (!helpSceneInfo.ReadSceneReamrk(this))
                    {
                        return false;
                    }
                    if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.FunctionEnable))
                    {
                        return false;
                    }
                    // The detail reads run only for enabled scenes. Non-generation-two hosts take
                    // the flag from element 60 of SceneFunctionEnableList, and a list with 60 or
                    // fewer entries counts as disabled. Generation-two hosts use FunctionEnable.
                    // In both cases the value must be 1.
                    if ((!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType) && helpSceneInfo.SceneFunctionEnableList.Count > 60 &&
                        helpSceneInfo.SceneFunctionEnableList[60] == 1) ||
                        (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType) && helpSceneInfo.FunctionEnable == 1))
                    {

                        // The light brightness, light run time, AC/curtain/doorbell and fan
                        // contents are read for both generations, and the host generation decides
                        // what follows.
                        if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.LightBrightness))
                        {
                            return false;
                        }
                        if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.LightRunTime))
                        {
                            return false;
                        }
                        if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.ACAndCurtainAndDoorBell))
                        {
                            return false;
                        }
                        if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.Fan))
                        {
                            return false;
                        }
                        // Generation-two hosts also read AC, doorbell and dry-contact extension
                        // contents, then the extend-target configuration.
                        if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                        {
                            if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.GenerationTwoAC))
                            {
                                return false;
                            }
                            if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.GenerationTwoDoorBell))
                            {
                                return false;
                            }
                            //读取干接点扩充内容
                            if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.GenerationTwoDryContact))
                            {
                                return false;
                            }
                            if (!helpSceneInfo.ReadSceneExtendTargetConfig(this))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Older hosts read the block panel list instead.
                            if (!helpSceneInfo.ReadSceneInfo(this, HotelSceneInfo.SceneInfoEnum.BlockPanelList))
                            {
                                return false;
                            }
                        }
                    }
                    // The progress formula assumes 50 scenes: scene 25 gives 62 + 250/50 = 67, and
                    // scene 50 gives 72.
                    OnProcess(62 + 10 * i / 50);
                }
                OnProcess(72);

                // The setting that decides whether the scene is restored when the guest comes back
                // is read for both generations.
                if (!ReadIfRestoreSceneWhenGuestBackAgain())
                {
                    return false;
                }
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    // These are the nine room states read on generation-two hosts, one request per
                    // state.
                    List<int> roomStatusIDList = new List<int>()
                    {
                        (int)(HotelRoomStatus.HotelRoomStatusEnum.HasCardButOutRoom),(int)(HotelRoomStatus.HotelRoomStatusEnum.HasCardAndInRoom),
                        (int)(HotelRoomStatus.HotelRoomStatusEnum.NoCardAndOutRoom),(int)(HotelRoomStatus.HotelRoomStatusEnum.RoomOccupied),
                        (int)(HotelRoomStatus.HotelRoomStatusEnum.NoGuestInRoom),(int)(HotelRoomStatus.HotelRoomStatusEnum.Stroll),
                        (int)(HotelRoomStatus.HotelRoomStatusEnum.Sleep),(int)(HotelRoomStatus.HotelRoomStatusEnum.SleepFinish),
                        (int)(HotelRoomStatus.HotelRoomStatusEnum.AL)
                    };
                    // Room-status entries are reused by ID, or created and appended, in the same
                    // way as scenes.
                    foreach (var roomStatus in roomStatusIDList)
                    {
                        HotelRoomStatus itemStatus = null;
                        if (this.myHotelRoomStatus.Where(p => (int)p.ID == roomStatus).Count() > 0)
                        {
                            itemStatus = this.myHotelRoomStatus.Where(p => (int)p.ID == roomStatus).FirstOrDefault();
                        }
                        else
                        {
                            itemStatus = new HotelRoomStatus();
                            itemStatus.ID = (HotelRoomStatus.HotelRoomStatusEnum)roomStatus;
                            myHotelRoomStatus.Add(itemStatus);
                        }
                        // The state ID is split into high and low bytes; for example, ID 300 gives
                        // 1 and 44. A third byte, 0x01, follows, but only the two ID bytes are
                        // passed as trailing arguments.
                        bufferResponseHelp = new byte[3] { Convert.ToByte(((int)itemStatus.ID) / 256),
                            Convert.ToByte(((int)itemStatus.ID) %256), 0x01 };
                        if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                            0x801E, SubnetID, DeviceID,
                            false, true, true,
                            false, this.DeviceIP,
                            this, true,
                            bufferResponseHelp[0], bufferResponseHelp[1]))
                        {
                            // Reply bytes 28, 29 and 30 hold the enable state, the bound scene and
                            // the delay.
                            itemStatus.Enable = bufferResponseHelp[28];
                            itemStatus.BindScene = bufferResponseHelp[29];
                            itemStatus.Delay = bufferResponseHelp[30];
                            itemStatus.isSaveInfo = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Older hosts read the card-state scenes through the room-configuration
                    // request instead.
                    if (!this.ReadRoomConfigInformation(RoomConfigEnum.StatesWithCardsScenes))   //读 房间状态卡场景
                    {
                        return false;
                    }
                    OnProcess(73);
                    bufferResponseHelp = null;
                    // This request has no payload. The room-occupied leave delay is a 16-bit value
                    // at reply offsets 25 (high byte) and 26 (low byte), one byte earlier than the
                    // other replies decoded in this method.
                    if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                        0x2090, SubnetID, DeviceID,
                        false, true, true,
                        false, this.DeviceIP, this,
                        false))//读取房间被占用时间间隔
                    {
                        this.RoomOccupiedLeaveDelay = (int)bufferResponseHelp[25] * 256 + (int)bufferResponseHelp[26];
                        // A value above 3600 is replaced by 0 and flagged for saving. For example,
                        // bytes 0x10 and 0x00 give 4096, which becomes 0, while 3600 itself is
                        // kept.
                        if (this.RoomOccupiedLeaveDelay > 3600)
                        {
                            this.RoomOccupiedLeaveDelay = 0;
                            this.isSaveRoomOccupiedLeaveDelay = true;
                        }
                        else
                        {
                            this.isSaveRoomOccupiedLeaveDelay = false;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                OnProcess(74);
            }
            // Generation-two hosts read the IR code list on the full or advanced read.
            // SetMyIRSender runs first so that myIRSender is set before use.
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
            {
                //读取红外码列表
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelAdvance)
                {
                    SetMyIRSender();
                    if (!myIRSender.ReadIRCodesList(74))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // The sensor filter list is read on the full or advanced read. It is also read on
                // the scene page when the list is still empty.
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelAdvance || (PageIndex == DeviceReadPageDefine.HotelHostScene && myFilterPanelList.Count == 0))
                {
                    //读 感应器过滤列表
                    this.myFilterPanelList.Clear();
                    // The list is cleared and rebuilt from 16 requests of 16 sensors each, 256
                    // entries in total, rather than reused like scenes.
                    for (byte i = 1; i <= 16; i++)
                    {
                        bufferResponseHelp = new byte[1] { i };
                        // The payload is the request number 1 to 16. The fourth flag is true for
                        // device types in CsConst.minAllWirelessDeviceType.
                        if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                            0x206B, SubnetID, DeviceID,
                            false, true, true,
                            CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this,
                            true, bufferResponseHelp[0]))
                        {
                            for (byte j = 0; j < 16; j++)
                            {
                                // Each sensor takes three reply bytes starting at offset 26:
                                // subnet, device and channel. The ID is (i - 1) * 16 + j, so
                                // request 2, sensor 3 gets ID 19 from bytes 35, 36 and 37. The
                                // last ID is 15*16 + 15 = 255, which still fits in a byte.
                                PanelAC.SensorInfo NewSensorItemInfo = new PanelAC.SensorInfo(this.ProjectGuid);
                                NewSensorItemInfo.ID = Convert.ToByte((i - 1) * 16 + j);
                                NewSensorItemInfo.SetSubnetIDAndDeviceIDManual(bufferResponseHelp[26 + 3 * j], bufferResponseHelp[27 + 3 * j]);
                                NewSensorItemInfo.ChannelID = bufferResponseHelp[28 + 3 * j];
                                NewSensorItemInfo.isSaveSensorInfo = false;
                                this.myFilterPanelList.Add(NewSensorItemInfo);
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            return false;
                        }
                        // With i from 1 to 16, progress goes from 74 + 5/16 = 74 up to 74 + 80/16
                        // = 79.
                        OnProcess(74 + 5 * i / 16);
                    }
                    OnProcess(80);
                    //读取 过滤使能
                    bufferResponseHelp = new byte[1] { 0x04 };
                    if (HDLUDP.AddBufToSndList(ref bufferResponseHelp,
                        0x204F, SubnetID, DeviceID,
                        false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(this.DeviceType), this.DeviceIP, this,
                        true, bufferResponseHelp[0]))
                    {
                        byte[] helpByteList = new byte[32];
                        Array.Copy(bufferResponseHelp, 26, helpByteList, 0, helpByteList.Length);
                        // Sensor ID i*8 + j takes bit j of byte i; for example, sensor 19 is bit 3
                        // of byte 2. An ID with no matching sensor is skipped.
                        for (int i = 0; i < helpByteList.Length; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                PanelAC.SensorInfo helSensor = myFilterPanelList.Where(p => p.ID == Convert.ToByte(i * 8 + j)).FirstOrDefault();
                                if (helSensor != null)
                                {
                                    helSensor.Enable = CommonFunction.GetBit(helpByteList[i], j);
                                }
                            }
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                    OnProcess(81);
                }
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.HotelAdvance)
            {
                //读取门禁使能
                if (!this.ReadCardReaderInfo())
                {
                    return false;
                }
                OnProcess(82);
                // After the card-reader info, generation-two hosts read the 485 port, the
                // supported card formats and the sensor enable for the no-card power logic, then
                // the logic settings.
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    if (!this.ReadHotelHost485PortInfo())
                    {
                        return false;
                    }
                    //读取门禁支持卡格式信息
                    if (!this.ReadHostelHostCardReadWays())
                    {
                        return false;
                    }
                    //读取无正确有电逻辑关联传感器使能
                    if (!this.ReadSensorInfoForNoCardGetPower())
                    {
                        return false;
                    }
                    // SetmyLogic must run before myLogic is used for the system-time and
                    // block-info reads.
                    this.SetmyLogic();
                    //读日期时间
                    if (!myLogic.ReaSystemTime())
                    {
                        return false;
                    }
                    OnProcess(83);
                    //读阻塞时间
                    if (!myLogic.ReadBlockInfo(83))
                    {
                        return false;
                    }

                    // myIRSender was already set by SetMyIRSender in the IR code block above,
                    // which runs under the same page and device-type conditions.
                    if (!this.myIRSender.ReadIRLearnerCodes(84))
                    {
                        return false;
                    }
                }
                else
                {
                    // Older hosts read the door-open-too-long alarm, network info, the extra
                    // doorbell switch and the UV lamp trigger scenes.
                    if (!this.ReadDoorLongTimeOpenAlarm())
                    {
                        return false;
                    }
                    OnProcess(83);
                    this.ReadNetworkInfo();

                    OnProcess(84);

                    //读取额外门铃开关
                    if (!this.ReadExtraDoorbellInfo())
                    {
                        return false;
                    }
                    OnProcess(85);
                    //读取紫外灯触发场景
                    if (!this.ReadUVTriggleSceneList())
                    {
                        return false;
                    }
                    OnProcess(86);
                }
                OnProcess(94);
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                {
                    // All 19 owner logics are handled on generation-two hosts. Each ID is looked
                    // up and reused, or created and appended, in the same way as scenes.
                    List<int> hotelHostOwnerLogicIDList = new List<int>()
                    {
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_opening_logic),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Master_control_mode),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic1),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic2),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic3),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic4),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic5),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic6),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic7),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic8),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic9),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic10),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_magnetic_alarm_logic),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Unmanned_mode),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Room_is_occupied_logic),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Sleep_mode),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Check_in_timeout),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Stroll_key),
                        (int)(HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Turn_down_key)
                    };
                    foreach (var logicID in hotelHostOwnerLogicIDList)
                    {
                        HotelHostOwnerLogic currentLogic = null;
                        if (this.myHotelHostOwnerLogic.Where(p => (int)p.ID == logicID).Count() > 0)
                        {
                            currentLogic = this.myHotelHostOwnerLogic.Where(p => (int)p.ID == logicID).FirstOrDefault();
                        }
                        else
                        {
                            currentLogic = new HotelHostOwnerLogic();
                            currentLogic.ID = (HotelHostOwnerLogic.HotelHostOwnerLogicDefine)logicID;
                            myHotelHostOwnerLogic.Add(currentLogic);
                        }
                        //读取逻辑基础信息(门未开有效时间
                        if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_opening_logic ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Master_control_mode ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Check_in_timeout)
                        {
                            //三个能控自行使能
                            currentLogic.Enable = 1;
                        }
                        else
                        {
                            // The other sixteen logics read their basic information, including the
                            // enable state, from the device. Door opening, master control mode and
                            // check-in timeout get Enable = 1 without a read.
                            if (!currentLogic.ReadLogicBasicInfo(this))
                            {
                                return false;
                            }
                        }
                        OnProcess(95);
                        // The ID then selects extra reads. Master control mode, check-in timeout,
                        // stroll key and turn-down key get only the step above.
                        if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Room_is_occupied_logic)
                        {
                            //读取总控输出使能类型（电源线还是干接点封装信号输出
                            if (!currentLogic.ReadLogicTrueOutputType(this))
                            {
                                return false;
                            }
                            //读取有人时间范围及屏蔽信息
                            if (!currentLogic.ReadRoomOccupiedStartAndEndTime(this))
                            {
                                return false;
                            }
                            if (!currentLogic.ReadRoomOccupiedDayShildInfo(this))
                            {
                                return false;
                            }
                            if (!currentLogic.ReadRoomOccupiedNighteShildInfo(this))
                            {
                                return false;
                            }
                            //读取返家景
                            if (!currentLogic.ReadRoomOccupiedDayBackHomeScene(this))
                            {
                                return false;
                            }
                            //读取迎宾
                            if (!currentLogic.ReadRoomOccupiedDayWelcomeGuestScene(this))
                            {
                                return false;
                            }
                            //读取夜间返家
                            if (!currentLogic.ReadRoomOccupiedNightBackHomeScene(this))
                            {
                                return false;
                            }
                            //读取夜间迎宾
                            if (!currentLogic.ReadRoomOccupiedNightWelcomeGuestScene(this))
                            {
                                return false;
                            }
                        }
                        else if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Unmanned_mode)
                        {
                            //读 二类无人、一类无人、插卡返回场景
                            if (!currentLogic.ReadClassIIUnmannedScene(this))
                            {
                                return false;
                            }
                            if (!currentLogic.ReadClassIUnmannedScene(this))
                            {
                                return false;
                            }
                            if (!currentLogic.ReadHasCardUnmannedScene(this))
                            {
                                return false;
                            }
                            //读取无人 逻辑屏蔽信息
                            if (!currentLogic.ReadUnmannedLogicShildInof(this))
                            {
                                return false;
                            }
                            //读取无人模式 判定时间
                            if (!currentLogic.ReadUnmannedModeDetationTime(this))
                            {
                                return false;
                            }
                        }
                        else if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_opening_logic)
                        {
                            //读取开门关逻辑场景
                            if (!currentLogic.ReadOpenDoorOffScene(this))
                            {
                                return false;
                            }
                            //读取开门开逻辑场景
                            if (!currentLogic.ReadOpenDoorOnScene(this))
                            {
                                return false;
                            }
                        }
                        else if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_magnetic_alarm_logic)
                        {
                            //读取门磁报警触发场景
                            if (!currentLogic.ReadDoorMagneticAlarmTriggerScene(this))
                            {
                                return false;
                            }
                        }
                        else if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic1 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic2 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic3 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic4 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic5 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic6 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic7 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic8 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic9 ||
                            currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic10)
                        {
                            //读取轮询键触发输出场景
                            if (!currentLogic.ReadScrollKeyOutputScene(this))
                            {
                                return false;
                            }
                        }
                        else if (currentLogic.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Sleep_mode)
                        {
                            //读睡眠模式进出输出场景
                            if (!currentLogic.ReadSleepModeOutputScene(this))
                            {
                                return false;
                            }
                            //读睡眠模式 空调节能输出场景
                            if (!currentLogic.ReadSleepModeACEnergySaveOutput(this))
                            {
                                return false;
                            }
                        }
                        // Progress stays at 95 to 96 for every logic, so this loop does not
                        // advance the bar beyond 96.
                        OnProcess(96);
                    }
                }
            }
            // This is reached only when every earlier section succeeded. Any earlier return of
            // false leaves the flag unchanged.
            this.isDeviceInfoChanged = false;
            // The last step reads the device remark and the set read pages for this page index,
            // with false as the second argument.
            if (!this.ReadDeviceRemarkAddSetReadPages(PageIndex, false))
            {
                return false;
            }
            // Progress reaches 100 only when the whole read has succeeded.
            OnProcess(100);
            return true;
        }
    }
}

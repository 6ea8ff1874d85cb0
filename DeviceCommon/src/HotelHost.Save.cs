/*
 * Writes the hotel host's configuration held in memory to the device as one long, fixed sequence
 * of sections. Each section goes out through a helper or as a packet built here and queued with
 * HDLUDP.AddBufToSndList, and most steps return false at once on failure, so later sections are
 * not sent. With PageIndex set to AllInfo every section is sent; otherwise a section goes only
 * when its isSave flag is set, and the flags are cleared after a successful send. Device types in
 * the generation-two list take their own branches for remote, room status, IR, 485 and logic data,
 * while other types send room-config sections, delay limits, curtain timing and filter panels.
 * OnProcess reports rough progress from 1 to 100 along the way.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DeviceCommon
{
	public partial class HotelHost : BusRCU
	{
		#region 設備类型处理

        /// <summary>
        /// 保存设备的配置信息
        /// </summary>
        /// <param name="PageIndex">读取的信息项所属的页面（不再是原选项卡的意思），AllInfo读取所有</param>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
		{
			// Shared buffer for every packet built inline below; each section allocates a fresh
			// array sized for its command before queuing it.
			byte[] array = null;
			// Basic common config goes first; if it fails, nothing else is written and no progress
			// is reported.
			if (!SaveDeviceBasciCommonConfig(PageIndex))
			{
				return false;
			}
			OnProcess(1);
			//保存各个通道的备注信息
			if (!SavedHotelHostChannelRemark(PageIndex))
			{
				return false;
			}
			// Generation-two types send remote project and server info here, while other types
			// send room-config sections instead.
			if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				if (!SaveRemoteProjectInfo(PageIndex))
				{
					return false;
				}
				OnProcess(2);
				if (!SaveRemoteServerInfo(PageIndex))
				{
					return false;
				}
				OnProcess(3);
			}
			else
			{
				// The AC/curtain/doorbell allocation and the fan list are separate room-config
				// sections, so each can be skipped on its own flag.
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveAcAndCurtainAndDoorbellAllocation)
				{
					//配置空调,窗纱,门铃在空间结构参数中
					if (!SaveRoomConfigInformation(RoomConfigEnum.AcAndCurtainAndDoorbell))
					{
						return false;
					}
				}
				OnProcess(7);
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveFanListAllocation)
				{
					//配置风扇在空间结构参数中
					if (!SaveRoomConfigInformation(RoomConfigEnum.FanList))
					{
						return false;
					}
				}
			}			
			OnProcess(8);
			if (!SaveHotelHostACRemark(PageIndex))
			{
				return false;
			}
			OnProcess(9);
			if (!SaveHotelHostCurtainRemark(PageIndex))
			{
				return false;
			}
			OnProcess(10);
			if (!SaveHotelHostFanRemark(PageIndex))
			{
				return false;
			}
			OnProcess(11);
			// Five limit and delay sections for non-generation-two types, each gated by its own
			// flag, so any subset can be resent.
			if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLimit)
				{
					if (!SaveMaxLimit())
						return false;
				}	
				OnProcess(12);
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveProtectDelay)
				{
					if (!SaveProtectDelay())
						return false;
				}					
				OnProcess(14);
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLevel)
				{
					if (!SaveMaxLevel())
						return false;
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveOnDelay)
				{
					if (!SaveOnDelay())
						return false;
				}					
				OnProcess(13);
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMinimum)
				{
					if (!SaveMinimum())
						return false;
				}					
				OnProcess(15);
			}
			else
			{
				// Generation-two types send the doorbell trigger dry-contact setting in place of
				// the five limit and delay sections.
				if (!SaveDoorbellStatusTriggleDryContact(PageIndex))
					return false;
				OnProcess(13);
			}
			if (!SavePleaseWaitDelay(PageIndex))
			{
				return false;
			}
			if (!SaveExtraDoorbellInfo(PageIndex))
			{
				return false;
			}
			OnProcess(15);
			if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				for (int i = 0; i < myCurtainChannel.Count; i++)
				{
					CurtainChannel curtainChannel = myCurtainChannel[i];
					// One flag gates the whole 13-byte packet, so all six forward and backward
					// timings of a channel are resent together.
					if (PageIndex == DeviceReadPageDefine.AllInfo || curtainChannel.isSaveForwardOnDelay)
					{
						// Loop ID, then six 16-bit timings with the high byte first;
						// ForwardRunTime 300 becomes 300/256=1 and 300%256=44. Each value must lie
						// in 0..65535 for both halves to fit a byte.
						array = new byte[13]
					{
						(byte)curtainChannel.LoopID,
						Convert.ToByte(curtainChannel.ForwardOnDelay / 256),
						Convert.ToByte(curtainChannel.ForwardOnDelay % 256),
						Convert.ToByte(curtainChannel.ForwardProtectDelay / 256),
						Convert.ToByte(curtainChannel.ForwardProtectDelay % 256),
						Convert.ToByte(curtainChannel.ForwardRunTime / 256),
						Convert.ToByte(curtainChannel.ForwardRunTime % 256),
						Convert.ToByte(curtainChannel.BackwardONDelay / 256),
						Convert.ToByte(curtainChannel.BackwardONDelay % 256),
						Convert.ToByte(curtainChannel.BackwardProtectDelay / 256),
						Convert.ToByte(curtainChannel.BackwardProtectDelay % 256),
						Convert.ToByte(curtainChannel.BackwardRunTime / 256),
						Convert.ToByte(curtainChannel.BackwardRunTime % 256)
					};
						if (HDLUDP.AddBufToSndList(ref array, 8330, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, array[0], false))
						{
							// The flag is cleared only after the send call succeeds, so a channel
							// that failed stays pending for the next save.
							curtainChannel.isSaveForwardOnDelay = false;
							CommonFunction.TimeBetwnNext(20, this);
						}
						else
						{
							return false;
						}
					}
					// Integer progress within 15..19; with 4 channels, i=3 gives 15+15/4=18. An
					// empty list skips the loop, so there is no division by zero.
					OnProcess(15 + 5 * i / myCurtainChannel.Count);
				}
			}
			OnProcess(20);
			if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				if (!SaveFanFunctionFanDelay(PageIndex))
				{
					return false;
				}
			}
			OnProcess(21);
			if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				if (!SaveAirConditionerDelay(PageIndex))
				{
					return false;
				}
				if (!SaveAirConditionerPanelLists(PageIndex))
				{
					return false;
				}
			}
			OnProcess(22);
			for (int j = 0; j < myHVAC.myHVACFunction.Count; j++)
			{
				//这里保存的是空调类型和空调个数
				HVACFunction hVACFunction = myHVAC.myHVACFunction[j];
				// Only types in the logic-capable list send the three-byte packet of loop ID, AC
				// type and AC count, but progress advances for every HVAC function either way.
				if (HotelHostDeviceTypeList.HotelHostHasLogicDeviceTypeList.Contains(DeviceType) && (PageIndex == DeviceReadPageDefine.AllInfo || hVACFunction.isSaveHotelHostExtendACNum))
				{
					array = new byte[3]
					{
						(byte)hVACFunction.LoopID,
						hVACFunction.HotelHostACType,
						hVACFunction.HotelHostACNum
					};
					if (!HDLUDP.AddBufToSndList(ref array, 8564, base.SubnetID, base.DeviceID, false, true, true, false, DeviceIP, this, true, array[0], false))
					{
						return false;
					}
					hVACFunction.isSaveHotelHostExtendACNum = false;
					CommonFunction.TimeBetwnNext(10, this);
				}
				// With four functions, j=0..3 reports 21..24 before the fixed 25 below.
				OnProcess(21 + j);
			}
			OnProcess(25);
			//为门铃相关的集合添加成员
			if (HotelHostDeviceTypeList.HotelHostWithDoorBellSetting.Contains(DeviceType))
			{
				AddDoorbellButton();//添加门铃按钮
				// Non-generation-two types save the button mode, then each button's remark,
				// off-delay and doorbell targets; the targets call gets PageIndex and applies its
				// own gating.
				if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
				{
					if (PageIndex == DeviceReadPageDefine.AllInfo || myAdditionalNormalPanle.isSaveButtonMode)
					{
						if (!myAdditionalNormalPanle.SaveButtonMode(0))
							return false;
					}
					OnProcess(26);
					for (int k = 0; k < myAdditionalNormalPanle.myButtonList.Count; k++)
					{
						ButtonBasic buttonBasic = myAdditionalNormalPanle.myButtonList[k];
						if (PageIndex == DeviceReadPageDefine.AllInfo || buttonBasic.isSaveName)
						{
							if (!buttonBasic.SaveRemark(this))
								return false;
						}
						if (PageIndex == DeviceReadPageDefine.AllInfo || buttonBasic.isSaveOFFDelay)
						{
							if (!buttonBasic.SaveMechanicsModeDelay(this))
								return false;
						}
						OnProcess(27);
						if (!buttonBasic.SaveRCUDoorbellTargets(this, PageIndex))
							return false;
						OnProcess(28);
					}
				}
                else
                {
                    if(!SaveGenerationTwoDoorbellInfo(PageIndex))                    
                        return false;
                }
				//统一保存新老门铃的指示灯开关状态
				if (!SaveLedStatusInfo(PageIndex))
					return false;
			}
			OnProcess(30);
			if (!HotelHostDeviceTypeList.HotelHostWithoutDryDeviceTypeList.Contains(DeviceType))
			{
				// Receives the same 30 that was just reported through OnProcess, together with
				// PageIndex.
				if (!SaveChannelInfo(PageIndex, 30))
				{
					return false;
				}
				OnProcess(50);
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDimmingLowLimit)
				{
					if (!SaveDryContactDimmingLimit())
						return false;
				}
				OnProcess(51);
				for (byte i = 0; i < myDryContactKey.Count; i++)
				{
					DryContactKey dryContactKey = myDryContactKey[i];
					// While isReadDefaultConfig is true, dry-contact targets are skipped entirely,
					// even for AllInfo.
					if (!isReadDefaultConfig && !dryContactKey.SaveTargets(this, PageIndex))
					{
						return false;
					}
					// With 5 keys, i=4 gives 4*10/5+52=60, so the loop stays inside 52..61.
					OnProcess(i * 10 / myDryContactKey.Count + 52);
				}
			}
			OnProcess(62);
			for (byte i = 0; i < myHotelSceneInfo.Count; i++)
			{
				HotelSceneInfo hotelSceneInfo = myHotelSceneInfo[i];
				// The remark call gets PageIndex itself. The sections below are gated here and
				// then called with AllInfo, so a set flag sends its section whatever page was
				// asked for.
				if (!hotelSceneInfo.SaveSceneReamrk(this, PageIndex))
				{
					return false;
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneFunctionEnable)
				{
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.FunctionEnable, DeviceReadPageDefine.AllInfo))
					{
						return false;
					}
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneLightBrightness)
				{
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.LightBrightness, DeviceReadPageDefine.AllInfo))
					{
						return false;
					}
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneLightRuntime)
				{
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.LightRunTime, DeviceReadPageDefine.AllInfo))
					{
						return false;
					}
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneACAndCurtainAndDoorBell)
				{
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.ACAndCurtainAndDoorBell, DeviceReadPageDefine.AllInfo))
					{
						return false;
					}
				}
				if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneFan)
				{
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.Fan, DeviceReadPageDefine.AllInfo))
					{
						return false;
					}
				}
				if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
				{
					if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveSceneBlockPanelList)
					{
						if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.BlockPanelList, DeviceReadPageDefine.AllInfo))
						{
							return false;
						}
					}					
				}
				else
				{
					// The generation-two AC section and the extend target config receive PageIndex
					// and are not gated by a flag here.
					if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.GenerationTwoAC, PageIndex))
					{
						return false;
					}
					if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveGenerationTwoDoorBell)
					{
						if (!hotelSceneInfo.SaveSceneInfo(this, HotelSceneInfo.SceneInfoEnum.GenerationTwoDoorBell, DeviceReadPageDefine.AllInfo))
							return false;
					}
					if (PageIndex == DeviceReadPageDefine.AllInfo || hotelSceneInfo.isSaveGenerationTwoDryContact)
					{
						if (!hotelSceneInfo.SaveSceneInfo(this,HotelSceneInfo.SceneInfoEnum.GenerationTwoDryContact, DeviceReadPageDefine.AllInfo))
							return false;
					}
					if (!hotelSceneInfo.SaveSceneExtendTargetConfig(this, PageIndex))
						return false;
				}	
				// Scaled against 50 rather than the scene count: i=25 gives 62+250/50=67.
				OnProcess(62 + 10 * i / 50);
			}
			OnProcess(72);			
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                // Generation-two room status records go out one packet each. A set isSaveInfo is
                // cleared only after its packet is queued.
                foreach (var item in myHotelRoomStatus)
                {
				    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveInfo)
				    {
					    // Six bytes: the ID as high and low byte, a fixed 1, then Enable,
					    // BindScene and Delay; ID 300 gives 1 and 44. Both ID bytes are also
					    // passed to the send call.
					    array = new byte[6];
					    array[0] = Convert.ToByte((int)item.ID / 256);
					    array[1] = Convert.ToByte((int)item.ID % 256);
					    array[2] = 1;//位置
					    array[3] = item.Enable;
						array[4] = item.BindScene;
					    array[5] = item.Delay;
					    //房间状态
					    if (HDLUDP.AddBufToSndList(ref array, 32798, SubnetID, DeviceID, false, true, true,
						    false, DeviceIP, this, true, array[0], array[1], false))
					    {
						    item.isSaveInfo = false;
						    CommonFunction.TimeBetwnNext(10, this);
					    }
					    else
					    {
						    return false;
					    }
				    }
                }
            }
            else
            {
				// Other types send room status as the StatesWithCardsScenes room-config section
				// rather than per-status packets.
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveHotelRoomStatus)
				{
					if (!SaveRoomConfigInformation(RoomConfigEnum.StatesWithCardsScenes))
					{
						return false;
					}
				}
            }
					
			OnProcess(73);			
			if (!HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
			{
				if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveRoomOccupiedLeaveDelay)
				{
					// Leave delay as two bytes, high byte first. Unlike the other sends here, no
					// extra key byte follows the device reference.
					array = new byte[2]
				{
					Convert.ToByte(RoomOccupiedLeaveDelay / 256),
					Convert.ToByte(RoomOccupiedLeaveDelay % 256)
				};
					if (HDLUDP.AddBufToSndList(ref array, 8350, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
					{
						isSaveRoomOccupiedLeaveDelay = false;
						CommonFunction.TimeBetwnNext(20, this);
					}
					else
					{
						return false;
					}
				}
				OnProcess(74);
				// Sent when AllInfo is asked for or any filter panel is flagged. The panel flags
				// are not cleared here, because the group loop below still reads them.
				if (PageIndex == DeviceReadPageDefine.AllInfo || (myFilterPanelList.Count > 0 && myFilterPanelList.Where((p) => p.isSaveSensorInfo).Count() > 0))
				{
					// Byte 0 is 4, then a 32-byte bitmap of enabled panels: list position i sets
					// bit i%8 of byte i/8+1, so i=10 sets bit 2 of byte 2. The 32 bytes cover
					// positions 0..255.
					array = new byte[33];
					array[0] = 4;
					for (int i = 0; i < myFilterPanelList.Count; i++)
					{
						PanelAC.SensorInfo sensorInfo = myFilterPanelList[i];
						if (sensorInfo.Enable == 1)
							array[i / 8 + 1] = CommonFunction.SetBit(array[i / 8 + 1], i % 8);
					}
					// The wireless argument is true only for types in
					// CsConst.minAllWirelessDeviceType. The same rule applies to the group packets
					// below.
					if (!HDLUDP.AddBufToSndList(ref array, 8273, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, array[0], false))
					{
						return false;
					}
					CommonFunction.TimeBetwnNext(20, this);
				}
				// Sixteen groups of sixteen panel IDs; group i covers IDs (i-1)*16 to (i-1)*16+15,
				// so i=3 covers 32..47. A group is sent for AllInfo or when any panel in it is
				// flagged.
				for (byte i = 1; i <= 16; i++)
				{
					bool flag = false;
					for (byte j = 0; j < 16; j++)
					{
						int ID = (i - 1) * 16 + j;
						if (myFilterPanelList.Where((p) => p.ID == ID).Count() > 0)
						{
							PanelAC.SensorInfo sensorInfo2 = myFilterPanelList.Where((p) => p.ID == ID).FirstOrDefault();
							if (sensorInfo2.isSaveSensorInfo)
							{
								flag = true;
								break;
							}
						}
					}
					if (PageIndex == DeviceReadPageDefine.AllInfo || flag)
					{
						// Group number, then 16 triples of subnet, device and channel; ID slot j=5
						// fills bytes 16, 17 and 18. Slots with no panel stay zero.
						array = new byte[49];
						array[0] = i;
						for (byte j = 0; j < 16; j++)
						{
							int ID = (i - 1) * 16 + j;
							if (myFilterPanelList.Where((p) => p.ID == ID).Count() > 0)
							{
								// When several panels share an ID, only the first one found is
								// written and has its flag cleared.
								PanelAC.SensorInfo sensorInfo3 = myFilterPanelList.Where((p) => p.ID == ID).FirstOrDefault();
								array[1 + 3 * j] = sensorInfo3.SubnetID;
								array[1 + 3 * j + 1] = sensorInfo3.DeviceID;
								array[1 + 3 * j + 2] = sensorInfo3.ChannelID;
							}
						}
						if (!HDLUDP.AddBufToSndList(ref array, 8301, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, array[0], false))
						{
							return false;
						}
						// Flags are cleared only after the group packet has been queued, so a
						// failed group keeps its panels pending.
						for (byte j = 0; j < 16; j++)
						{
							int ID = (i - 1) * 16 + j;
							if (myFilterPanelList.Where((p) => p.ID == ID).Count() > 0)
							{
								PanelAC.SensorInfo sensorInfo4 = myFilterPanelList.Where((p) => p.ID == ID).FirstOrDefault();
								sensorInfo4.isSaveSensorInfo = false;
							}
						}
						CommonFunction.TimeBetwnNext(10, this);
					}
					// Reaches 74+5*16/16=79 on the last group.
					OnProcess(74 + 5 * i / 16);
				}
			}
            else
            {//4 路 IR 发送器转发表
				// Generation-two types send the IR forwarding table; myIRSender is set up here
				// before use.
				SetMyIRSender();
                if (!myIRSender.SaveIRCodesList(PageIndex, 74))
                    return false;
            }
			OnProcess(80);
			if (!SaveCardReaderInfo(PageIndex))
			{
				return false;
			}
			OnProcess(81);			
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                // These steps run only for generation-two types. SetmyLogic must run before
                // myLogic is used, and the IR learner codes rely on myIRSender set up in the IR
                // branch above.
                if (!SaveHotelHost485PortInfo(PageIndex))
                    return false;
                if (!SavedHostelHostCardReadWays(PageIndex))
                    return false;
                if (!SaveSensorInfoForNoCardGetPower(PageIndex))
                    return false;
                SetmyLogic();
                if (!myLogic.SaveSystemTime(PageIndex))
                    return false;
                OnProcess(82);
                if (!myLogic.SaveBlockInfo(PageIndex, 83))
                    return false;
                if (!myIRSender.SaveIRLearnerCodes(PageIndex, 84))
                    return false;
            }
            else
            {
                OnProcess(82);
				if (!SaveDoorLongTimeOpenAlarm(PageIndex))
				{
					return false;
				}
                OnProcess(83);
				if (!SaveUVTriggleSceneList(PageIndex))
				{
					return false;
				}
                OnProcess(84);
            }           
			OnProcess(94);			
			// Every owner logic item saves its basic info first; its ID then selects which extra
			// sections follow.
			for (int j = 0; j < myHotelHostOwnerLogic.Count; j++)
			{
				HotelHostOwnerLogic item = myHotelHostOwnerLogic[j];
				if (!item.SaveLogicBasicInfo(PageIndex,this))
					return false;
				OnProcess(95);
				// The room-occupied logic writes eight sections in this fixed order, stopping at
				// the first failure.
				if (item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Room_is_occupied_logic)
				{
					if (!item.SaveLogicTrueOutputType(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedStartAndEndTime(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedDayShildInfo(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedNighteShildInfo(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedDayBackHomeScene(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedDayWelcomeGuestScene(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedNightBackHomeScene(PageIndex, this))
						return false;
					if (!item.SaveRoomOccupiedNightWelcomeGuestScene(PageIndex, this))
						return false;
				}
				else if(item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Unmanned_mode)
				{
					// Each bound scene is dispatched by its name, and names not matched here are
					// skipped; the shield info and detection time are saved once per item
					// afterwards.
					foreach (var logicItem in item.myLogicOuputBindScene)
					{
						if (logicItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.Class_II_unmanned)
						{
							if (!item.SaveClassIIUnmannedScene(PageIndex, this, logicItem))
								return false;
						}
						else if(logicItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.Class_I_unmanned)
						{
							if (!item.SaveClassIUnmannedScene(PageIndex, this, logicItem))
								return false;
						}
						else if(logicItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.HasCard_unmanned)
						{
							if (!item.SaveHasCardUnmannedScene(PageIndex,this, logicItem))
								return false;
						}
					}
					if (!item.SaveUnmannedLogicShildInof(PageIndex,this))
						return false;
					if (!item.SaveUnmannedModeDetationTime(PageIndex, this))
						return false;
				}
				else if(item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_opening_logic)
				{
					// Only the on and off door-opening scenes are saved; other bound scene names
					// are ignored.
					foreach (var logicOuputBindSceneItem in item.myLogicOuputBindScene)
					{
						if(logicOuputBindSceneItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.OpenDoorOnScene)
						{
							if (!item.SaveOpenDoorOnScene(PageIndex, this, logicOuputBindSceneItem))
								return false;
						}
						else if(logicOuputBindSceneItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.OpenDoorOffScene)
						{
							if (!item.SaveOpenDoorOffScene(PageIndex, this, logicOuputBindSceneItem))
								return false;
						}
					}
				}
				else if(item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Door_magnetic_alarm_logic)
				{
					foreach (var logicOuputBindSceneItem in item.myLogicOuputBindScene)
					{
						if(logicOuputBindSceneItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.Door_MagneticAlarmTriggerScene)
						{
							if (!item.SaveDoorMagneticAlarmTriggerScene(PageIndex, this, logicOuputBindSceneItem))
								return false;
						}
					}
				}
				else if(item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic1 ||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic2||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic3||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic4||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic5||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic6||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic7||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic8||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic9||
					item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Scroll_key_logic10)
				{
					foreach (var logicOuputBindSceneItem in item.myLogicOuputBindScene)
					{
						if(logicOuputBindSceneItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.ScrollKeyOutputScene)
						{
							if (!item.SaveScrollKeyOutputScene(PageIndex, this, logicOuputBindSceneItem))
								return false;
						}
					}
				}
				else if(item.ID == HotelHostOwnerLogic.HotelHostOwnerLogicDefine.Sleep_mode)
				{
					// Sleep mode saves its output scenes, then one AC energy-saving output per
					// entry.
					foreach (var logicOuputBindSceneItem in item.myLogicOuputBindScene)
					{
						if(logicOuputBindSceneItem.LogicOuputBindSceneNameDefine == HotelHostOwnerLogic.LogicOuputBindSceneName.SleepModeOutputScene)
						{
							if (!item.SaveSleepModeOutputScene(PageIndex, this, logicOuputBindSceneItem))
								return false;
						}
					}
					foreach (var sleepModeAC in item.mySleepModeACEnergySaving)
					{
						if (!item.SaveSleepModeACEnergySaveOutput(PageIndex, this, sleepModeAC))
							return false;
					}
				}
				OnProcess(96);
			}
			// The return value is not checked, so the save can still report success after this
			// call.
			SaveNetworkInfo(PageIndex);
			// Cleared only when the whole sequence reaches this point; any earlier return of false
			// leaves the changed flag set.
			isDeviceInfoChanged = false;
			OnProcess(100);
			return true;
		}

		#endregion
	}
}

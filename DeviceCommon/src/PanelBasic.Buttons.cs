/*
 * Reads and writes a panel's per-button settings, its dimmer channel remarks and, for wireless and
 * wired base panels, its base unit settings, over HDLUDP.AddBufToSndList. Each read sends a
 * command with an empty or short request payload. On success it takes reply bytes from the same
 * array, at offset 25 or later, and stores them on ButtonBasic, LightBasic, BaseConnectInfo or
 * sensor objects kept in this panel's lists. Each save packs those objects back into a payload.
 * Success on either side clears the matching isSave… flags, so later saves can skip unchanged
 * data. ReadBaseInfo and SaveBaseInfo chain the smaller calls in a fixed order and report progress
 * through OnProcess.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DeviceCommon
{
    public partial class PanelBasic : LightDeviceBasic
    {
        #region Button
        /// <summary>
        /// Reads every button's mode. Buttons 1..MaxKey are first created in myButtonList if
        /// missing, so the reply always has objects to land on. For wireless gateways the buttons
        /// are keyed by both LoopID and RemoteAddress, so each remote address keeps its own set.
        /// Returns false and leaves every flag as it was if the send fails.
        /// </summary>
        public bool ReadButtonMode(byte RemoteAddress = 0)
        {
            // With no payload and command 0xE008 as the default, a plain panel sends an empty
            // request. The two branches below replace both the payload and, for Enviro new panels,
            // the command.
            byte[] b = null;
            int w = 0xE008;
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                // Enviro new panels name the light type and button count in a three-byte header,
                // with a zero byte between them.
                b = new byte[] { LihgtType, 0, ButtonSum };
                w = 0x199E;
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                // Gateways send only the remote address and keep command 0xE008.
                b = new byte[] { RemoteAddress };
            }

            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, w, SubnetID, DeviceID, false, true, true,
                                       true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                // Runs before the reply is parsed, so every loop 1..MaxKey has a ButtonBasic to
                // receive a mode. Buttons that already exist are kept as they are.
                for (byte blID = 1; blID <= MaxKey; blID++)
                {
                    ButtonBasic myButton = null;
                    // Gateway buttons match on RemoteAddress as well. Otherwise loop 1 of remote 0
                    // and loop 1 of remote 1 would share one object.
                    if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
                    {
                        if (myButtonList.Count > 0 && myButtonList.Where(p => p.LoopID == blID && p.RemoteAddress == RemoteAddress).Count() > 0)
                        {
                            myButton = myButtonList.Where(p => p.LoopID == blID && p.RemoteAddress == RemoteAddress).FirstOrDefault();
                        }
                    }
                    else
                    {
                        if (myButtonList.Count > 0 && myButtonList.Where(p => p.LoopID == blID).Count() > 0)
                        {
                            myButton = myButtonList.Where(p => p.LoopID == blID).FirstOrDefault();
                        }
                    }

                    // Only new buttons get default icon and page values. Existing buttons keep
                    // whatever was loaded or edited.
                    if (myButton == null)
                    {
                        myButton = new ButtonBasic(DeviceGuid, ProjectGuid);
                        myButton.LoopID = blID;
                        // Example: button 1 gets IconID 3, and button 10 gets 12.
                        myButton.IconID = Convert.ToByte(blID + 2);
                        if (!EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                            myButton.PageID = (byte)(((blID - 1) / intMaxValue) + 1);

                        if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
                        {
                            myButton.RemoteAddress = RemoteAddress;
                            // Overrides the page set above. Example: loop 9 gives (8 / 8) + 1 =
                            // page 2.
                            myButton.PageID = (byte)(((blID - 1) / 8) + 1);       //网关按键每页8个
                        }

                        myButtonList.Add(myButton);
                    }
                }

                // Gateway modes are matched by LoopID, so list order does not matter. Loop n takes
                // reply byte 24 + n.
                if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
                {
                    for (int i = 0; i < MaxKey; i++)
                    {
                        ButtonBasic myButton = myButtonList.Where(p => p.LoopID == i + 1 && p.RemoteAddress == RemoteAddress).FirstOrDefault();
                        if (myButton != null)
                        {
                            // Example: loop 1 reads b[25] and loop 3 reads b[27].
                            myButton.Mode = b[25 + i];
                        }
                    }
                    // Only the flag for this remote address (0–3) is cleared. Flags for the other
                    // addresses keep their pending state.
                    if (RemoteAddress == 0) isSaveButtonMode1 = false;
                    else if (RemoteAddress == 1) isSaveButtonMode2 = false;
                    else if (RemoteAddress == 2) isSaveButtonMode3 = false;
                    else if (RemoteAddress == 3) isSaveButtonMode4 = false;
                }
                else
                {
                    // Non-gateway modes map by list position, not by LoopID. The list order must
                    // therefore match button order, and the reply must hold at least as many bytes
                    // as the list has buttons.
                    for (int i = 0; i < myButtonList.Count; i++)
                    {
                        if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                        {
                            // For Enviro new panels the per-button bytes start three bytes later,
                            // at 28. That matches the length of the header sent with the request.
                            myButtonList[i].Mode = b[28 + i];
                        }
                        else
                        {
                            myButtonList[i].Mode = b[25 + i];
                        }
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            // Reached only after a successful send.
            isSaveButtonMode = false;
            b = null;
            return true;
        }
        /// <summary>
        /// Writes every button's mode. The payload layout depends on the device type, and
        /// RemoteAddress selects which gateway button set is sent. Returns false, with flags
        /// untouched, when the send fails.
        /// </summary>
        public bool SaveButtonMode(int RemoteAddress = 0)
        {
            //面板按键默认最大为36，60按键的面板最大为60
            byte[] b = new byte[MaxKey];
            // Defaults for the Enviro header. The 60-button types switch both values below. These
            // are local values, not the LihgtType and ButtonSum fields that the read methods send.
            byte buttonSum = 36;
            byte lihgtType = 4;
            int wo = 0xE00A;
            if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType))
            {
                buttonSum = 60;
                lihgtType = 5;
            }

            // A 60-button type gets the header form even when it is not in the Enviro new list.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) ||
                EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType))
            {
                wo = 0x19A0;
                b = new byte[MaxKey + 3];
                // Layout is [type, 0, sum, mode1, mode2, …]. Byte 1 stays zero from the array
                // allocation.
                b[0] = lihgtType;
                b[2] = buttonSum;
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i + 3] = myButtonList[i].Mode;
                }
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                //网关时需写入地址信息
                b = new byte[MaxKey + 1];
                // Example with MaxKey 4 and RemoteAddress 2: [mode1, mode2, mode3, mode4, 2].
                // Slots for loops with no button of that address stay 0.
                b[MaxKey] = (byte)RemoteAddress;
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    // Buttons of other addresses, and LoopIDs outside 1..MaxKey, are skipped. This
                    // keeps the index LoopID - 1 inside the payload.
                    if (myButtonList[i].RemoteAddress == RemoteAddress && myButtonList[i].LoopID >= 1 && myButtonList[i].LoopID <= MaxKey)
                        b[myButtonList[i].LoopID - 1] = myButtonList[i].Mode;
                }
            }
            else
            {
                // Position-based packing into a MaxKey-byte array. The list must hold no more than
                // MaxKey buttons.
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i] = myButtonList[i].Mode;
                }
            }

            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, wo, SubnetID, DeviceID, false, true, true,
                                    true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            // For non-gateway panels RemoteAddress defaults to 0, so isSaveButtonMode1 is cleared
            // along with the general flag.
            isSaveButtonMode = false;
            if (RemoteAddress == 0) isSaveButtonMode1 = false;
            else if (RemoteAddress == 1) isSaveButtonMode2 = false;
            else if (RemoteAddress == 2) isSaveButtonMode3 = false;
            else if (RemoteAddress == 3) isSaveButtonMode4 = false;
            b = null;
            return true;
        }

        /// <summary>
        /// Reads the LED display setting of each button with command 0xE130 and no payload. Reply
        /// byte 25 + i goes to the i-th button in list order.
        /// </summary>
        public bool ReadButtonLEDStatus()
        {
            byte[] b = null;
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, 0xE130, SubnetID, DeviceID, false, true, true,
                                       true, DeviceIP, this, false))
            {
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    // Assumes the reply has at least 25 + myButtonList.Count bytes.
                    myButtonList[i].LEDDispalyEnable = b[25 + i];
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveButtonLEDStatus = false;
            b = null;
            return true;
        }
        /// <summary>
        /// Sends one LED display byte per button in list order with command 0xE132. An empty list
        /// sends an empty payload.
        /// </summary>
        public bool SaveButtonLEDStatus()
        {
            byte[] b = new byte[myButtonList.Count];
            for (int i = 0; i < myButtonList.Count; i++)
            {
                b[i] = myButtonList[i].LEDDispalyEnable;
            }
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, 0xE132, SubnetID, DeviceID, false, true, true,
                                    true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            isSaveButtonLEDStatus = false;
            b = null;
            return true;
        }

        /// <summary>
        /// Reads each button's combined dimming-enable and dimming-memory byte. It uses the same
        /// command and payload split as ReadButtonMode: 0x19A2 with a header for Enviro new panels,
        /// and 0xE134 otherwise. When isReadDefaultConfig is set, a reply is still requested but
        /// every button gets the fixed value 17 instead.
        /// </summary>
        public bool ReadButtonDimmingEnableAndDimmingMemoryEnable(byte RemoteAddress = 0)
        {
            byte[] b = null;
            int w = 0xE134;
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                b = new byte[] { LihgtType, 0, ButtonSum };
                w = 0x19A2;
            }
            else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                b = new byte[] { RemoteAddress };
            }

            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, w, SubnetID, DeviceID, false, true, true,
                                       true, DeviceIP, this, false))
            {
                if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                {
                    for (int i = 0; i < myButtonList.Count; i++)
                    {
                        // Enviro new replies start their per-button data at 28, three bytes past
                        // the plain offset. Mapping is by list position.
                        if (isReadDefaultConfig) myButtonList[i].DimmingEnableAndDimmingMemoryEnable = 17;
                        else myButtonList[i].DimmingEnableAndDimmingMemoryEnable = b[28 + i];
                    }
                }
                else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
                {
                    // Loops over a fixed 48 loops rather than MaxKey. Loops that have no button
                    // for this RemoteAddress are skipped.
                    for (int i = 1; i <= 48; i++)
                    {
                        ButtonBasic myButton = myButtonList.Where(p => p.RemoteAddress == RemoteAddress && p.LoopID == i).FirstOrDefault();
                        if (myButton != null)
                        {
                            // Loop n reads b[24 + n]. Example: loop 1 reads b[25].
                            if (isReadDefaultConfig) myButton.DimmingEnableAndDimmingMemoryEnable = 17;
                            else myButton.DimmingEnableAndDimmingMemoryEnable = b[25 + i -1];
                        }
                    }
                    if (RemoteAddress == 0) isSaveButtonDimmingEnableAndMemory1 = false;
                    else if (RemoteAddress == 1) isSaveButtonDimmingEnableAndMemory2 = false;
                    else if (RemoteAddress == 2) isSaveButtonDimmingEnableAndMemory3 = false;
                    else if (RemoteAddress == 3) isSaveButtonDimmingEnableAndMemory4 = false;
                }
                else
                {
                    for (int i = 0; i < myButtonList.Count; i++)
                    {
                        if (isReadDefaultConfig) myButtonList[i].DimmingEnableAndDimmingMemoryEnable = 17;
                        else myButtonList[i].DimmingEnableAndDimmingMemoryEnable = b[25 + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveButtonDimmingEnableAndMemory = false;
            b = null;
            return true;
        }
        /// <summary>
        /// Writes the dimming-enable byte of each button. Gateways send MaxKey bytes by LoopID plus
        /// the address. Enviro new panels send the LihgtType/ButtonSum header with 0x19A4. Other
        /// panels send one byte per button with 0xE136.
        /// </summary>
        public bool SaveButtonDimmingEnableAndDimmingMemoryEnable(int RemoteAddress = 0)
        {
            int w = 0xE136;
            byte[] b = new byte[myButtonList.Count];
            if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
            {
                // Same layout as the gateway branch of SaveButtonMode. Loops with no button for
                // this address are sent as 0.
                b = new byte[MaxKey + 1];
                b[MaxKey] = (byte)RemoteAddress;
                for (byte i = 1; i <= MaxKey; i++)
                {
                    ButtonBasic myButton = myButtonList.Where(p => p.RemoteAddress == RemoteAddress && p.LoopID == i).FirstOrDefault();
                    if (myButton != null)
                    {
                        b[i - 1] = myButton.DimmingEnableAndDimmingMemoryEnable;
                    }
                }
            }
            else if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                w = 0x19A4;
                // Sized from the list count rather than MaxKey. The header uses the LihgtType and
                // ButtonSum fields.
                b = new byte[myButtonList.Count + 3];
                b[0] = LihgtType;
                b[2] = ButtonSum;
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i + 3] = myButtonList[i].DimmingEnableAndDimmingMemoryEnable;
                }
            }
            else
            {
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i] = myButtonList[i].DimmingEnableAndDimmingMemoryEnable;
                }
            }
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, w, SubnetID, DeviceID, false, true, true,
                                    true, DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            isSaveButtonDimmingEnableAndMemory = false;
            if (RemoteAddress == 0) isSaveButtonDimmingEnableAndMemory1 = false;
            else if (RemoteAddress == 1) isSaveButtonDimmingEnableAndMemory2 = false;
            else if (RemoteAddress == 2) isSaveButtonDimmingEnableAndMemory3 = false;
            else if (RemoteAddress == 3) isSaveButtonDimmingEnableAndMemory4 = false;
            b = null;
            return true;
        }


        /// <summary>
        /// Reads each button's mutex byte by list position. Enviro new panels use 0x19A6 with the
        /// three-byte header and read from byte 28. Others use 0xE320 with no payload and read from
        /// byte 25. Gateways get no special handling here.
        /// </summary>
        public bool ReadButtonMutex()
        {
            byte[] b = null;
            int w = 0xE320;
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                b = new byte[] { LihgtType, 0, ButtonSum };
                w = 0x19A6;
            }
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, w, SubnetID, DeviceID, false, true, true,
                                       true, DeviceIP, this, false))
            {
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    // The device type is checked again on every pass. Both offsets index the reply
                    // by list position.
                    if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType)) myButtonList[i].Mutex = b[28 + i];
                    else myButtonList[i].Mutex = b[25 + i];
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveButtonMutex = false;
            b = null;
            return true;
        }
        /// <summary>
        /// Writes each button's mutex byte in list order. Enviro new panels use 0x19A8 and prefix
        /// the [LihgtType, 0, ButtonSum] header. Other panels use 0xE322 with the bytes alone.
        /// </summary>
        public bool SaveButtonMutex()
        {
            int w = 0xE322;
            byte[] b = new byte[myButtonList.Count];
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                w = 0x19A8;
                // The header takes three bytes, so button i goes at i + 3.
                b = new byte[myButtonList.Count + 3];
                b[0] = LihgtType;
                b[2] = ButtonSum;
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i + 3] = myButtonList[i].Mutex;
                }
            }
            else
            {
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    b[i] = myButtonList[i].Mutex;
                }
            }
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, w, SubnetID, DeviceID, false, true, true,
                                    true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveButtonMutex = false;
            b = null;
            return true;
        }

        /// <summary>
        /// Reads each button's link byte with 0xE148 and no payload. Reply byte 25 + i goes to the
        /// i-th button in list order, for every device type.
        /// </summary>
        public bool ReadButtonLink()
        {
            byte[] b = null;
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, 0xE148, SubnetID, DeviceID, false, true, true,
                                       true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                for (int i = 0; i < myButtonList.Count; i++)
                {
                    myButtonList[i].Link = b[25 + i];
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveButtonLink = false;
            b = null;
            return true;
        }
        /// <summary>
        /// Writes one link byte per button in list order with command 0xE14A, for every device
        /// type.
        /// </summary>
        public bool SaveButtonLink()
        {
            int wo = 0xE14A;
            byte[] b = new byte[myButtonList.Count];
            for (int i = 0; i < myButtonList.Count; i++)
            {
                b[i] = myButtonList[i].Link;
            }
            // UDP发送
            if (HDLUDP.AddBufToSndList(ref b, wo, SubnetID, DeviceID, false, true, true,
                                    true/*目的是防止最后收到回包(设备反馈回来但参数不一样)影响协议解析*/, DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            isSaveButtonLink = false;
            b = null;
            return true;
        }
        #endregion


        #region Dimmer
        /// <summary>
        /// Makes sure a light object exists for each dimmer channel, then reads each channel's
        /// remark. Failure of any remark read stops the loop and returns false. For panels outside
        /// both lists the count stays at 3.
        /// </summary>
        public bool ReadDimmerChannelRemark()
        {
            int chnCnt = 3;
            // The new WIFI panel default of 12 is only a fallback. The online-search branch below
            // replaces it with the count the device reports.
            if (NormalPanelDeviceTypeList.NormalNewWIFIPanelDeviceType.Contains(DeviceType)) chnCnt = 12;
            else if (NormalPanelDeviceTypeList.minPanelWith3RelayChnDeviceType.Contains(DeviceType)) chnCnt = 3;
            byte[] b = null;
            // UDP发送
            if (NormalPanelDeviceTypeList.NormalNewWIFIPanelDeviceType.Contains(DeviceType))
            {
                // If this send fails, no error is returned. chnCnt keeps its default and the
                // remark reads still run.
                if (HDLUDP.AddBufToSndList(ref b, 0xE470, SubnetID, DeviceID, false, false, true,
                                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                    {
                        // Sums four per-base channel counts that sit four bytes apart. When reply
                        // byte 16 is 29 or more, they start one byte later. Example: counts 3, 3,
                        // 0, 0 give chnCnt 6. ReadBaseInfo parses the same reply with the same
                        // shift.
                        if (b[16] >= 29)
                            chnCnt = b[28] + b[32] + b[36] + b[40];
                        else
                            chnCnt = b[27] + b[31] + b[35] + b[39];
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                }
            }

            // Existing lights with a matching LoopID are reused. Only missing channels are
            // created, so edits to known channels survive a re-read.
            for (byte blID = 1; blID <= chnCnt; blID++)
            {
                LightBasic myLight = null;
                if (myLightDimmerList.Count > 0 && myLightDimmerList.Where(p => p.LoopID == blID).Count() > 0)
                {
                    myLight = myLightDimmerList.Where(p => p.LoopID == blID).FirstOrDefault();
                }
                else
                {
                    // Relay-base panels get LightRelay objects and all others get LightDimmer,
                    // both stored in the same myLightDimmerList.
                    if (NormalPanelDeviceTypeList.NormalPanelWithRelayBaseDevice.Contains(DeviceType)) //继电器面板
                    {
                        myLight = new LightRelay(DeviceGuid, ProjectGuid);
                    }
                    else
                    {
                        myLight = new LightDimmer(DeviceGuid, ProjectGuid);
                    }
                    myLight.LoopID = blID;
                    myLightDimmerList.Add(myLight);
                }
                // A failed remark read ends the method at once. Channels after it keep their old
                // remark, or none if newly created.
                if (!ReadChannelRemark(myLight)) return false;
            }
            return true;
        }
        #endregion

        #region 无线webIT面板，0-10V面板
        /// <summary>
        /// Reads the base unit data of WIFI panels and wired-base panels. Other device types return
        /// true without sending anything. The order is: protection settings, channel remarks, level
        /// limits or delays, base connection and MAC, base type and channel count, then base
        /// temperature sensors. Process + 1 to Process + 4 are reported along the way. A failure
        /// inside a chained read returns false, but failures of this method's own sends are
        /// absorbed.
        /// </summary>
        public bool ReadBaseInfo(byte Process)
        {
            if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.minPanelWithBaseWiredDeviceType.Contains(DeviceType))
            {
                byte[] b = null;
                // UDP发送
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
                {
                    // The protection read is tried while protection is known to exist, or while no
                    // channels have been read yet. After a failed read it is skipped until the
                    // channel list is empty again.
                    if (isHaveWirelessBaseProtection || myLightDimmerList.Count == 0)
                    {
                        if (HDLUDP.AddBufToSndList(ref b, 0x1988, SubnetID, DeviceID, false, false, true,
                                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            // Default config sets fixed values and does not touch
                            // WirelessBaseDimmingMemory.
                            if (isReadDefaultConfig)
                            {
                                isHaveWirelessBaseProtection = true;
                                isHaveWirelessBaseDimmingMemory = true;
                                WirelessBaseProtectionTemp = 80;
                            }
                            else
                            {
                                isHaveWirelessBaseProtection = true;
                                // Dimming memory counts as present only when reply byte 16 is 13
                                // or more. The memory byte at 26 is stored either way.
                                if (b[16] >= 13) isHaveWirelessBaseDimmingMemory = true;
                                WirelessBaseProtectionTemp = b[25];
                                WirelessBaseDimmingMemory = b[26];
                                isSaveWirelessBaseProtection = false;
                                // A temperature outside 60..100 is reset to 60 and marked for
                                // saving, so the next SaveBaseInfo writes the corrected value
                                // back. Example: a reply of 120 becomes 60.
                                if (WirelessBaseProtectionTemp > 100 || WirelessBaseProtectionTemp < 60)
                                {
                                    WirelessBaseProtectionTemp = 60;
                                    isSaveWirelessBaseProtection = true;
                                }
                                // Any memory value other than 0 or 1 is reset to 0. It is marked
                                // with the same protection flag, because both values are sent in
                                // one write.
                                if (WirelessBaseDimmingMemory > 1)
                                {
                                    WirelessBaseDimmingMemory = 0;
                                    isSaveWirelessBaseProtection = true;
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                        }
                        else
                        {
                            // Also stops SaveBaseInfo from writing the protection settings.
                            isHaveWirelessBaseProtection = false;
                        }
                    }
                }
                // Makes sure channel lights exist before the limit and delay reads, which work on
                // those channels.
                if (!ReadDimmerChannelRemark()) return false;

                OnProcess(Process + 1);
                // UDP发送
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
                {
                    if (!ReadMinimum()) return false;
                    if (!ReadMaxLevel()) return false;
                    if (!ReadMaxLimit()) return false;
                }
                // A device in both lists runs both groups of reads.
                if (NormalPanelDeviceTypeList.NormalPanelWithRelayBaseDevice.Contains(DeviceType))
                {
                    if (!ReadOnDelay()) return false;
                    if (!ReadProtectDelay()) return false;
                }
                OnProcess(Process + 2);
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
                {
                    // Entries for bases 1–4 are created before the reply is parsed, so the lookups
                    // below always find an object.
                    for (byte blID = 1; blID <= 4; blID++)
                    {
                        BaseConnectInfo myBaseConnect = null;
                        if (myBaseConnectInfo.Count > 0 && myBaseConnectInfo.Where(p => p.ID == blID).Count() > 0)
                        {
                            myBaseConnect = myBaseConnectInfo.Where(p => p.ID == blID).FirstOrDefault();
                        }
                        else
                        {
                            myBaseConnect = new BaseConnectInfo();
                            myBaseConnect.ID = blID;
                            myBaseConnectInfo.Add(myBaseConnect);
                        }
                    }
                    b = null;
                    // UDP发送
                    if (HDLUDP.AddBufToSndList(ref b, 0x1994, SubnetID, DeviceID, false, false, true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        for (byte i = 1; i <= 4; i++)
                        {
                            BaseConnectInfo myBaseConnect = myBaseConnectInfo.Where(p => p.ID == i).FirstOrDefault();
                            // Connection flags for bases 1–4 are reply bytes 49–52. This only sets
                            // isConnected to true, and never to false.
                            if (b[49 + i - 1] == 1)
                            {
                                myBaseConnect.isConnected = true;
                            }
                            // Each base has a six-byte slot starting at 25 + (i - 1) * 6. The
                            // slot's first byte is skipped, and the next five are written as
                            // two-digit hex joined with dots. Example: base 2 uses bytes 32–36.
                            myBaseConnect.MAC = CommonFunction.AddLeftZero(b[25 + (i - 1) * 6 + 1].ToString("X"), 2) + "." +
                                CommonFunction.AddLeftZero(b[25 + (i - 1) * 6 + 2].ToString("X"), 2) + "." +
                                CommonFunction.AddLeftZero(b[25 + (i - 1) * 6 + 3].ToString("X"), 2) + "." +
                                CommonFunction.AddLeftZero(b[25 + (i - 1) * 6 + 4].ToString("X"), 2) + "." +
                                CommonFunction.AddLeftZero(b[25 + (i - 1) * 6 + 5].ToString("X"), 2);

                            CommonFunction.TimeBetwnNext(10, this);
                        }
                    }

                    OnProcess(Process + 3);
                    b = null;
                    // UDP发送
                    if (HDLUDP.AddBufToSndList(ref b, 0xE470, SubnetID, DeviceID, false, false, true,
                                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        // Same layout as in ReadDimmerChannelRemark. Each base has a four-byte
                        // slot, shifted one byte later when reply byte 16 is 29 or more.
                        int blIndex = 25;
                        if (b[16] >= 29)
                            blIndex = 26;
                        for (byte i = 1; i <= 4; i++)
                        {
                            BaseConnectInfo myBaseConnect = myBaseConnectInfo.Where(p => p.ID == i).FirstOrDefault();
                            // Type codes 1–4 map to the four BaseType values. Any other code
                            // leaves the previous type in place. Example: base 2 with blIndex 26
                            // reads its type at b[31].
                            if (b[blIndex + (i - 1) * 4 + 1] == 1)
                                myBaseConnect.myBaseType = BaseType.L_Dimmer;
                            else if (b[blIndex + (i - 1) * 4 + 1] == 2)
                                myBaseConnect.myBaseType = BaseType.LN_Dimmer;
                            else if (b[blIndex + (i - 1) * 4 + 1] == 3)
                                myBaseConnect.myBaseType = BaseType.LN_Relay;
                            else if (b[blIndex + (i - 1) * 4 + 1] == 4)
                                myBaseConnect.myBaseType = BaseType.LN_Relay_T;
                            // Example: base 2 with blIndex 26 reads its channel count at b[32].
                            myBaseConnect.ChannelCount = b[blIndex + (i - 1) * 4 + 2];
                        }
                        // Runs only when the base type reply arrived. A failed send skips the
                        // temperature read without returning false.
                        if (!ReadBaseTemperatureInfo()) return false;
                    }
                    OnProcess(Process + 4);
                }
                // Marks the base info as read only for devices added by online search.
                if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch) isHasReadBaseInfo = true;
            }
            return true;
        }
        /// <summary>
        /// Writes back what ReadBaseInfo reads, for the same device types. PageIndex 0 writes
        /// everything. Any other page writes only items whose isSave… flag is set. Each failed
        /// write returns false at once, and progress is reported between steps.
        /// </summary>
        public bool SaveBaseInfo(DeviceReadPageDefine PageIndex, byte Process)
        {
            if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.minPanelWithBaseWiredDeviceType.Contains(DeviceType))
            {
                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
                {
                    if (isHaveWirelessBaseProtection)
                    {
                        // The protection temperature and memory go out together in one two-byte
                        // write with command 0x198A.
                        if (PageIndex == 0 || isSaveWirelessBaseProtection)
                        {
                            byte[] b = new byte[2];

                            b[0] = WirelessBaseProtectionTemp;
                            b[1] = WirelessBaseDimmingMemory;
                            // UDP发送
                            if (HDLUDP.AddBufToSndList(ref b, 0x198A, SubnetID, DeviceID, false, true, true,
                                                 CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                isSaveWirelessBaseProtection = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                }

                foreach (LightBasic myLight in myLightDimmerList)
                {
                    // Channel remarks are written one light at a time. Only lights with isSaveName
                    // set are written, unless PageIndex is 0.
                    if (PageIndex == 0 || myLight.isSaveName)
                    {
                        if (!SaveChannelReamrk(myLight)) return false;
                    }
                }
                OnProcess(Process + 1);

                if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
                {

                    // The write order is minimum, max limit, max level. This differs from the read
                    // order in ReadBaseInfo.
                    if (PageIndex == 0 || isSaveMinimum)
                    {
                        if (!SaveMinimum()) return false;
                    }

                    OnProcess(Process + 2);

                    // Each isSave… flag is checked only here. Clearing it is left to the called
                    // save method.
                    if (PageIndex == 0 || isSaveMaxLimit)
                    {
                        if (!SaveMaxLimit()) return false;
                    }
                    OnProcess(Process + 3);

                    if (PageIndex == 0 || isSaveMaxLevel)
                    {
                        if (!SaveMaxLevel()) return false;
                    }
                    OnProcess(Process + 4);

                    if (!SaveBaseTemperatureInfo(PageIndex)) return false;
                    OnProcess(Process + 5);
                }
                // A device in both lists reports Process + 2 and Process + 3 twice.
                if (NormalPanelDeviceTypeList.NormalPanelWithRelayBaseDevice.Contains(DeviceType))
                {
                    if (PageIndex == 0 || isSaveOnDelay)
                    {
                        if (!SaveOnDelay()) return false;
                    }
                    OnProcess(Process + 2);
                    if (PageIndex == 0 || isSaveProtectDelay)
                    {
                        if (!SaveProtectDelay()) return false;
                    }
                    OnProcess(Process + 3);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads temperature sensors 2–5 into myBaseTemperatureInfo, one request each, with the
        /// sensor number as the only payload byte. Only WIFI panels with isHasBaseTemperatue set do
        /// anything, and the method returns true in every case.
        /// </summary>
        public bool ReadBaseTemperatureInfo()
        {
            if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
            {
                if (isHasBaseTemperatue)
                {
                    // The list is emptied before reading, so a failure part way leaves only the
                    // sensors read before it.
                    myBaseTemperatureInfo.Clear();
                    for (byte i = 2; i <= 5; i++)
                    {
                        byte[] b = new byte[1];
                        b[0] = i;
                        int code = 0xE0F8;
                        // 8-button DLP types use a different command for the same request and
                        // reply layout.
                        if (DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
                        {
                            code = 0x1C00;
                        }
                        if (HDLUDP.AddBufToSndList(ref b, code, SubnetID, DeviceID, false, false, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            PanelAC.SensorInfo myBase = new PanelAC.SensorInfo(ProjectGuid);
                            myBase.ID = b[25];
                            myBase.Enable = b[26];
                            myBase.SetSubnetIDAndDeviceIDManual(b[27], b[28]);
                            myBase.ChannelID = b[29];
                            // Default config replaces the inversion byte with the fixed value 10.
                            // The other fields still come from the reply.
                            if (isReadDefaultConfig) myBase.Inversion = 10;
                            else myBase.Inversion = b[30];
                            myBase.isSaveSensorInfo = false;
                            myBaseTemperatureInfo.Add(myBase);
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            // The first failed sensor turns temperature support off and stops the
                            // loop. Later calls then skip the read completely.
                            isHasBaseTemperatue = false;
                            break;
                        }
                    }
                }
            }
            return true;
        }
        #endregion
    }
}

/*
 * Reads and writes a hotel room host's configuration over HDLUDP, with one read method and one
 * save method per configuration block. A read that applies to the device type sends a request
 * through AddBufToSndList. On success the call leaves the reply in the same buffer, and the method
 * decodes fixed reply offsets into fields and lists on the host. Values outside accepted ranges
 * are corrected and the block's save flag is set, so a later save writes the correction back;
 * otherwise the read usually clears the flag. Most saves run only when the page index is Save or
 * the block's flag is set. They pack the fields into a fixed layout, send it, and clear the flag
 * on success. Device types in the generation-two list use other commands and layouts for several
 * blocks, and any failed exchange returns false at once.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace DeviceCommon
{
    public partial class HotelHost:BusRCU
    {
        /// <summary>
        /// Copies this host's identity onto myIRSender so that it addresses the same device: subnet
        /// and device IDs, old IDs, type, GUIDs, add type and the default-config switch.
        /// isSettingDeviceInfoAndNoChangeStatus is held true only while the copies run. If an
        /// assignment throws, the flag is left true.
        /// </summary>
        public void SetMyIRSender()
        {
            isSettingDeviceInfoAndNoChangeStatus = true;
            myIRSender.SubnetID = this.SubnetID;
            myIRSender.OldSubnetID = this.OldSubnetID;
            myIRSender.DeviceID = this.DeviceID;
            myIRSender.OldDeviceID = this.OldDeviceID;
            myIRSender.DeviceType = this.DeviceType;
            myIRSender.isReadDefaultConfig = isReadDefaultConfig;
            myIRSender.DeviceGuid = this.DeviceGuid;
            myIRSender.ProjectGuid = this.ProjectGuid;
            myIRSender.DeviceAddType = this.DeviceAddType;
            isSettingDeviceInfoAndNoChangeStatus = false;
        }

        #region 04刷卡方式
        /// <summary>
        /// 读取刷卡方式
        /// </summary>
        /// <returns></returns>
        public bool ReadHostelHostCardReadWays()
        {
            // b starts null, so no request payload is built here. On success the call leaves the
            // reply in b, which the following lines index into.
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 32794, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true))
            {
                // Ways is the single byte at offset 25. Each of the four detection times after it
                // is a big-endian 16-bit pair; for example, bytes 0x01,0x2C give 1*256+44 = 300.
                myHotelHostCardReadWays.Ways = b[25];
                myHotelHostCardReadWays.IndoorDetectionTime = b[26] * 256 + b[27];
                myHotelHostCardReadWays.NoActionDetectionTime = b[28] * 256 + b[29];
                myHotelHostCardReadWays.WithActionDetectionTime = b[30] * 256 + b[31];
                myHotelHostCardReadWays.OutdoorDetectionTime = b[32] * 256 + b[33];
                // Freshly read values match the device, so nothing is pending for save.
                myHotelHostCardReadWays.isSaveInfo = false;
                // A TimeBetwnNext call follows each successful exchange in this file: 10 after
                // reads, and mostly 20 after writes.
                CommonFunction.TimeBetwnNext(10,this);

            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存刷卡方式
        /// </summary>
        /// <returns></returns>
        public bool SavedHostelHostCardReadWays(DeviceReadPageDefine PageIndex)
        {
            // Sends only when the whole page is being saved or this block was marked changed.
            // Otherwise nothing is sent and true is returned.
            if (PageIndex == DeviceReadPageDefine.Save || myHotelHostCardReadWays.isSaveInfo)
            {
                // The 11-byte payload is the Ways byte followed by five high/low pairs; for
                // example, 300 is sent as 1 and 44. Convert.ToByte throws OverflowException when a
                // time is negative or above 65535, because the high byte then falls outside 0-255.
                byte[] b = new byte[11];
                b[0] = myHotelHostCardReadWays.Ways;
                b[1] = Convert.ToByte(myHotelHostCardReadWays.IndoorDetectionTime / 256);
                b[2] = Convert.ToByte(myHotelHostCardReadWays.IndoorDetectionTime % 256);
                b[3] = Convert.ToByte(myHotelHostCardReadWays.NoActionDetectionTime / 256);
                b[4] = Convert.ToByte(myHotelHostCardReadWays.NoActionDetectionTime % 256);
                b[5] = Convert.ToByte(myHotelHostCardReadWays.WithActionDetectionTime / 256);
                b[6] = Convert.ToByte(myHotelHostCardReadWays.WithActionDetectionTime % 256);
                b[7] = Convert.ToByte(myHotelHostCardReadWays.NoActionDetectionTime / 256);
                b[8] = Convert.ToByte(myHotelHostCardReadWays.NoActionDetectionTime % 256);
                b[9] = Convert.ToByte(myHotelHostCardReadWays.OutdoorDetectionTime / 256);
                b[10] = Convert.ToByte(myHotelHostCardReadWays.OutdoorDetectionTime % 256);

                // The Ways byte is also passed as a separate argument. The flag is cleared only
                // after the send succeeds, so a failed save stays pending.
                if (HDLUDP.AddBufToSndList(ref b, 32792, this.SubnetID, this.DeviceID, false, true, true, false, DeviceIP, (DeviceBasic)this, true, b[0], false))
                {
                    myHotelHostCardReadWays.isSaveInfo = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 0B 00F0端口配置
        /// <summary>
        /// 读取RS485端口配置
        /// </summary>
        /// <returns></returns>
        public bool ReadHotelHost485PortInfo()
        {
            // The port list is rebuilt from scratch. Ports 1 and 2 are each queried with a
            // one-byte request holding the port number.
            myHotelHostPortInfo.Clear();
            for (byte i = 1; i <= 2; i++)
            {

                byte[] b = { i };
                if (HDLUDP.AddBufToSndList(ref b, 25875, this.SubnetID, this.DeviceID, false, true, true, false,this.DeviceIP, (DeviceBasic)this, true, b[0], false))
                {
                    HotelHostPortInfo myPort = new HotelHostPortInfo();
                    myPort.ID = i;
                    myPort.Type = b[26];
                    myPort.Enable = b[27];
                    // Only the low three bits of the enable byte are kept; for example, 0x0D
                    // becomes 5. The save method sends Param1, Param2 or Param3 only for the bits
                    // set here.
                    myPort.Enable = Convert.ToByte(7 & myPort.Enable);
                    myPort.Param1 = b[28];
                    myPort.Param2 = b[29];
                    myPort.Param3 = b[30];
                    myPort.isSaveInfo = false;
                    myHotelHostPortInfo.Add(myPort);
                    CommonFunction.TimeBetwnNext(10,this);
                }
                else
                {
                    // If port 2 fails, false is returned with port 1 already in the list.
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 保存RS485端口配置
        /// </summary>
        /// <returns></returns>
        public bool SaveHotelHost485PortInfo(DeviceReadPageDefine PageIndex)
        {
            // Each port is sent separately, and only if the page is being saved or that port is
            // flagged. A failure stops the loop, so later ports stay unsent and keep their flags.
            for (byte i = 0; i < myHotelHostPortInfo.Count; i++)
            {
                HotelHostPortInfo myPort = myHotelHostPortInfo[i];
                if ((PageIndex == DeviceReadPageDefine.Save) || myPort.isSaveInfo)
                {
                    // Counts the enabled bits among bits 0-2, so the payload is exactly ID, Type
                    // and Enable plus one byte per enabled parameter.
                    int iParameterNumber = 0;
                    for (int j = 0; j <= 2; j++)
                    {
                        if (CommonFunction.GetBit(myPort.Enable, j) == 1)
                            iParameterNumber++;
                    }
                    byte[] b = new byte[3 + iParameterNumber];
                    b[0] = myPort.ID;
                    b[1] = myPort.Type;
                    b[2] = myPort.Enable;
                    byte j2 = 0;
                    // Enabled parameters are packed back to back after the three header bytes, in
                    // bit order. For example, Enable 5 (bits 0 and 2) gives a 5-byte payload
                    // ending with Param1 then Param3; Param2 is not sent.
                    for (int j = 0; j <= 2; j++)
                    {
                        if (CommonFunction.GetBit(myPort.Enable, j) == 1)
                        {
                            if (j == 0)
                                b[3 + j2] = myPort.Param1;
                            else if (j == 1)
                                b[3 + j2] = myPort.Param2;
                            else if (j == 2)
                                b[3 + j2] = myPort.Param3;
                            j2++;
                        }

                    }
                    // The flag is cleared per port, only when that port's send succeeds.
                    if (HDLUDP.AddBufToSndList(ref b, 25877, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true, b[0], false))
                    {
                        myPort.isSaveInfo = false;
                        CommonFunction.TimeBetwnNext(20,this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region 01 00F5 客人退出,房间音乐，灯光等设备恢复记忆场景
        public bool ReadIfRestoreSceneWhenGuestBackAgain()
        {
            byte[] b = null;
            int pnum = 8423;
            // Device types in the generation-two list send a two-byte request {1, 14} on a
            // different command. All other types use command 8423 with no request payload.
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                b = new byte[2] { 1, 14 };
                pnum = 32798;
            }

            if (HDLUDP.AddBufToSndList(ref b, pnum, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // The list is cleared only after a successful reply, so a failed read keeps the
                // previous flags.
                RestoreListWhenBackAgain.Clear();
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // Generation-two replies carry 35 flags starting at offset 27; other types
                    // carry 61 starting at offset 25. The list length therefore depends on the
                    // device type and carries through to the save payload.
                    for (int i = 0; i < 35; i++)
                        RestoreListWhenBackAgain.Add(b[27 + i]);
                }
                else
                {
                    for (int i = 0; i < 61; i++)
                        RestoreListWhenBackAgain.Add(b[25 + i]);
                }
                isSaveRestoreListWhenBackAgain = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        public bool ModifyIfRestoreSceneWhenGuestBackAgain(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveRestoreListWhenBackAgain)
            {
                // Other types send the list bytes as they are. Generation-two types prefix the
                // same {1, 14} pair used for reading, so 35 read flags become a 37-byte payload.
                byte[] b = RestoreListWhenBackAgain.ToArray();
                int pnum = 8425;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    b = new byte[2 + RestoreListWhenBackAgain.Count];
                    b[0] = 1;
                    b[1] = 14;
                    RestoreListWhenBackAgain.CopyTo(b, 2);
                    pnum = 32796;
                }
                if (HDLUDP.AddBufToSndList(ref b, pnum, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true))
                {
                    isSaveRestoreListWhenBackAgain = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 08 00FA 第二代酒店主机为第三方干结点面板配置地址 
        /// <summary>
        /// 读取面板数量和可以配置的数量
        /// </summary>
        /// <returns></returns>
        public bool ReadThirdPartDryContactPanelEnable()
        {
            // Only generation-two types use this block. For any other type nothing is sent, the
            // panel list is left unchanged, and true is returned.
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                byte[] b = null;
                if (HDLUDP.AddBufToSndList(ref b, 25866, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, (DeviceBasic)this, false))
                {
                    myHotelHosteThirdPartPanel.Clear();
                    byte bSupportPanelCount = 0;
                    // With isReadDefaultConfig the count is fixed at 20. Otherwise it is reply
                    // byte 16 minus 11; for example, 31 gives 20 panels. Convert.ToByte throws
                    // OverflowException if byte 16 is below 11.
                    if (isReadDefaultConfig)
                        bSupportPanelCount = 20;
                    else
                    bSupportPanelCount = Convert.ToByte(b[16] - 11);
                    // Panel IDs start at 1, so panel i's enable byte sits at 24 + i, from offset
                    // 25 onward.
                    for (byte i = 1; i <= bSupportPanelCount; i++)
                    {
                        HotelHosteThirdPartPanel myPanel = new HotelHosteThirdPartPanel();
                        myPanel.ID = i;
                        myPanel.Enable = b[24 + i];
                        myHotelHosteThirdPartPanel.Add(myPanel);
                    }
                    CommonFunction.TimeBetwnNext(10,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 读取和配置面板的配置
        /// </summary>
        /// <returns></returns>
        public bool ReadThirdPartDryContactPanelConfig()
        {
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                byte[] b = null;
                for (int i = 0; i < myHotelHosteThirdPartPanel.Count; i++)
                {
                    HotelHosteThirdPartPanel myDryContactPanel = myHotelHosteThirdPartPanel[i];
                    // Each panel is queried on its own with the request {2, panel ID}, and both
                    // bytes are also passed as separate arguments.
                    b = new byte[2] { 2, myDryContactPanel.ID };
                    if (HDLUDP.AddBufToSndList(ref b, 25870, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, (DeviceBasic)this, true, b[0], b[1], false))
                    {
                        // The address is a big-endian pair at offsets 27-28; for example,
                        // 0x01,0x02 gives 258. The port byte follows at 29.
                        myDryContactPanel.Address = b[27] * 256 + b[28];
                        myDryContactPanel.Port = b[29];
                        // A port other than 1 or 2 is reset to 1 and flagged, so a later save
                        // writes the corrected value back.
                        if (myDryContactPanel.Port > 2 || myDryContactPanel.Port == 0)
                        {
                            myDryContactPanel.isSaveInfo = true;
                            myDryContactPanel.Port = 1;
                        }
                        else { myDryContactPanel.isSaveInfo = false; }
                        CommonFunction.TimeBetwnNext(10,this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region 00 04D0 扩展模块起始地址
        /// <summary>
        /// 读取扩展通道起始地址
        /// </summary>
        /// <returns></returns>
        public bool ReadSubModuleStartAddressInformation()
        {
            byte[] b = null;
            // Reads one byte at offset 25. Unlike most reads here, it makes no TimeBetwnNext call.
            if (HDLUDP.AddBufToSndList(ref b, 58864, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true, true))
            {
                ExtendChannelStartAddress = b[25];
                isSaveExtendChannelStartAddress = false;
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存扩展通道起始地址
        /// </summary>
        /// <returns></returns>
        public bool SaveSubModuleStartAddressInformation()
        {
            // The payload is the single start-address byte. This save takes no page index, so it
            // always sends.
            byte[] b = { ExtendChannelStartAddress };
            if (HDLUDP.AddBufToSndList(ref b, 58866, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true, true))
            {
                isSaveExtendChannelStartAddress = false;
            }
            else
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 04 0014 酒店主机感应用电访客
        /// <summary>
        /// 读取of192酒店主机感应用电访客方式
        /// </summary>
        /// <returns></returns>
        public bool ReadSensorInfoForNoCardGetPower()
        {
            // The list is cleared first and sensors 1-4 are each read with the request {7, 1, ID}.
            // A failure part-way leaves only the sensors read so far.
            mySensorListForNotCardGetPower.Clear();
            for (byte i = 1; i <= 4; i++)
            {
                PanelAC.SensorInfo mySensor = new PanelAC.SensorInfo(this.ProjectGuid);
                mySensor.ID = i;
                byte[] b = { 7, 1, i };
                if (HDLUDP.AddBufToSndList(ref b, 32786, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true, b[0], b[1], false))
                {
                    mySensor.Enable = b[28];
                    mySensor.Type = b[26];
                    // The remark is the 20 bytes at offsets 29-48, converted to text and trimmed.
                    Byte[] _b = new Byte[20];
                    for (int j = 0; j < 20; j++)
                    {
                        _b[j] = b[29 + j];
                    }
                    mySensor.Remark = CommonFunction.Byte2String(_b).Trim();
                    _b = null;
                    // The type decides the tail layout. Type 1 holds channel and inversion at
                    // 49-50. Type 2 holds subnet and device at 49-50, channel at 51 and inversion
                    // at 52. Any other type leaves these fields as constructed.
                    if (mySensor.Type == 1)
                    {
                        mySensor.ChannelID = b[49];
                        mySensor.Inversion = b[50];
                    }
                    else if (mySensor.Type == 2)
                    {
                        mySensor.SetSubnetIDAndDeviceIDManual(b[49], b[50]);
                        mySensor.ChannelID = b[51];
                        mySensor.Inversion = b[52];
                    }
                    // An enabled sensor whose type is neither 1 nor 2 is coerced to type 1 and
                    // flagged so the correction is saved. A disabled sensor keeps whatever type
                    // was read.
                    if (mySensor.Enable == 1 && mySensor.Type != 1 && mySensor.Type != 2)
                    {
                        mySensor.Type = 1;
                        mySensor.isSaveSensorInfo = true;
                    }
                    else { mySensor.isSaveSensorInfo = false; }
                    mySensorListForNotCardGetPower.Add(mySensor);
                    CommonFunction.TimeBetwnNext(10,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 保存of192酒店主机感应用电访客方式
        /// </summary>
        /// <returns></returns>
        public bool SaveSensorInfoForNoCardGetPower(DeviceReadPageDefine PageIndex)
        {
            for (byte i = 0; i < mySensorListForNotCardGetPower.Count; i++)
            {
                PanelAC.SensorInfo curSensor = mySensorListForNotCardGetPower[i];
                if (PageIndex == DeviceReadPageDefine.Save || curSensor.isSaveSensorInfo)
                {
                    // The payload is 26 bytes, or 28 for type 2 to fit subnet and device. It
                    // starts with {7, Type, ID, Enable}, the remark fills 4-23, and the
                    // type-specific tail starts at 24.
                    byte[] b = new byte[26];
                    if (curSensor.Type == 2)
                        b = new byte[28];
                    b[0] = 7; b[1] = curSensor.Type;
                    b[2] = curSensor.ID; b[3] = curSensor.Enable;
                    // Remarks longer than 20 bytes are cut to 20; shorter ones leave the remaining
                    // remark bytes zero.
                    byte[] _b = CommonFunction.StringToByte(curSensor.Remark);
                    if (_b.Length <= 20)
                        _b.CopyTo(b, 4);
                    else
                        Array.Copy(_b, 0, b, 4, 20);
                    // Tail bytes are written only for an enabled sensor. A disabled sensor's tail
                    // is sent as zeros.
                    if (curSensor.Enable == 1)
                    {
                        if (curSensor.Type == 1)
                        {
                            b[24] = curSensor.ChannelID;
                            b[25] = curSensor.Inversion;
                        }
                        else if (curSensor.Type == 2)
                        {
                            b[24] = curSensor.SubnetID;
                            b[25] = curSensor.DeviceID;
                            b[26] = curSensor.ChannelID;
                            b[27] = curSensor.Inversion;
                        }
                    }
                    if (HDLUDP.AddBufToSndList(ref b, 32784, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, true, b[0], b[1], false))
                    {
                        curSensor.isSaveSensorInfo = false;
                        CommonFunction.TimeBetwnNext(10,this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 00D0 读取门铃设置(断电访客到底的门铃)
        /// <summary>
        /// 读取门铃设置
        /// </summary>
        /// <returns></returns>
        public bool ReadGenerationTwoDoorbellInfo()
        {
            // Reads into the first button of myAdditionalNormalPanle, so that list must already
            // hold an entry. Indexing an empty List throws ArgumentOutOfRangeException.
            byte[] b = { 6, 1, 1 };
            if (HDLUDP.AddBufToSndList(ref b, 32786, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // The reply layout is: enable at 28, name at 29-48 (trimmed), OFF delay at 49 and
                // bound channel at 50.
                myAdditionalNormalPanle.myButtonList[0].FunctionEnable = b[28];
                byte[] _b = new byte[20];
                for (int j = 0; j < 20; j++)
                {
                    _b[j] = b[29 + j];
                }
                myAdditionalNormalPanle.myButtonList[0].Name = CommonFunction.Byte2String(_b).Trim();
                _b = null;
                myAdditionalNormalPanle.myButtonList[0].OFFDelay = b[49];
                myAdditionalNormalPanle.myButtonList[0].BindFunctionChannelID = b[50];
                myAdditionalNormalPanle.myButtonList[0].isSaveName = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存门铃设置(of192)
        /// </summary>
        /// <returns></returns>
        public bool SaveGenerationTwoDoorbellInfo(DeviceReadPageDefine PageIndex)
        {
            // Both this check and the one below require a first button to exist. Even when the
            // whole page is being saved, nothing is sent and true is returned if the list is
            // empty.
            if (PageIndex == DeviceReadPageDefine.Save || (myAdditionalNormalPanle.myButtonList.Count > 0 && myAdditionalNormalPanle.myButtonList[0].isSaveName))
            {
                byte[] b = new byte[26];
                b[0] = 6; b[1] = 1; b[2] = 1;
                if (myAdditionalNormalPanle.myButtonList.Count > 0)
                {
                    ButtonBasic myPanel = myAdditionalNormalPanle.myButtonList[0];
                    b[3] = myPanel.FunctionEnable;
                    byte[] _b = CommonFunction.StringToByte(myPanel.Name);
                    if (_b.Length <= 20)
                        _b.CopyTo(b, 4);
                    else
                        Array.Copy(_b, 0, b, 4, 20);
                    // Bytes 24 and 25 mirror offsets 49 and 50 of the read reply.
                    b[24] = (byte)myPanel.OFFDelay;
                    b[25] = (byte)myPanel.BindFunctionChannelID;
                    if (HDLUDP.AddBufToSndList(ref b, 32784, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                    {
                        myPanel.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20,this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 00 F1 扩展门铃配置
        /// <summary>
        /// 读取额外门铃设置
        /// </summary>
        /// <returns></returns>
        public bool ReadExtraDoorbellInfo()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8341, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // The list is rebuilt with a single sensor that holds only the subnet and device
                // from bytes 25-26. Byte 27 is the UV control enable.
                myExtendDoorbell.Clear();
                PanelAC.SensorInfo mySensor = new PanelAC.SensorInfo(ProjectGuid);
                mySensor.SetSubnetIDAndDeviceIDManual(b[25], b[26]);
                myExtendDoorbell.Add(mySensor);
                ExtendDoorbellUVConrtolEnable = b[27];
                isSavemyExtendDoorbellInfo = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存额外门铃设置
        /// </summary>
        /// <returns></returns>
        public bool SaveExtraDoorbellInfo(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSavemyExtendDoorbellInfo)
            {
                // Four-byte payload: subnet, device, UV enable, and a last byte left zero. With an
                // empty list the first two bytes are zero as well.
                byte[] b = new byte[4];
                if (myExtendDoorbell.Count > 0)
                {
                    b[0] = myExtendDoorbell[0].SubnetID;
                    b[1] = myExtendDoorbell[0].DeviceID;
                }
                b[2] = ExtendDoorbellUVConrtolEnable;
                if (HDLUDP.AddBufToSndList(ref b, 8343, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSavemyExtendDoorbellInfo = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 05 037D 按下门铃触发第三方干结点
        /// <summary>
        /// 读取按下门铃触发第三方干结点
        /// </summary>
        /// <returns></returns>
        public bool ReadDoorbellStatusTriggleDryContact()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 32821, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                DoorbellStatusTriggleDryContact.Clear();
                // Ten bytes, offsets 25-34, are copied into the list as they are.
                for (byte i = 25; i <= 34; i++)
                    DoorbellStatusTriggleDryContact.Add(b[i]);
                CommonFunction.TimeBetwnNext(10,this);
                isSaveDoorbellStatusTriggleDryContact = false;
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存按下门铃触发第三方干结点
        /// </summary>
        /// <returns></returns>
        public bool SaveDoorbellStatusTriggleDryContact(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveDoorbellStatusTriggleDryContact)
            {
                // The list is sent as stored, so its length, ten after a read, sets the payload
                // length.
                byte[] b = DoorbellStatusTriggleDryContact.ToArray();
                if (HDLUDP.AddBufToSndList(ref b, 32819, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    CommonFunction.TimeBetwnNext(20,this);
                    isSaveDoorbellStatusTriggleDryContact = false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 04 0209 UV触发场景配置
        /// <summary>
        /// 读取UV触发场景
        /// </summary>
        /// <returns></returns>
        public bool ReadUVTriggleSceneList()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8501, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                myUVTriggleSceneList.Clear();
                // Copies 18 bytes from offset 25. Elements 4-5, 10-11 and 16-17 are each read as a
                // big-endian 16-bit value.
                for (int i = 0; i < 18; i++)
                {
                    byte _b = b[25 + i];
                    myUVTriggleSceneList.Add(_b);
                }
                bool isModify = false;
                // Any of those three values above 3600 is zeroed and the block flagged for save.
                // For example, bytes 0x0E,0x11 give 3601 and are cleared, while 3600 itself is
                // kept.
                if ((myUVTriggleSceneList[4] * 256 + myUVTriggleSceneList[5]) > 3600)
                {
                    isModify = true;
                    myUVTriggleSceneList[4] = 0;
                    myUVTriggleSceneList[5] = 0;
                }
                if ((myUVTriggleSceneList[10] * 256 + myUVTriggleSceneList[11]) > 3600)
                {
                    isModify = true;
                    myUVTriggleSceneList[10] = 0;
                    myUVTriggleSceneList[11] = 0;
                }
                if ((myUVTriggleSceneList[16] * 256 + myUVTriggleSceneList[17]) > 3600)
                {
                    isModify = true;
                    myUVTriggleSceneList[16] = 0;
                    myUVTriggleSceneList[17] = 0;
                }
                if (isModify) isSavemyUVTriggleSceneList = true;
                else isSavemyUVTriggleSceneList = false;
                CommonFunction.TimeBetwnNext(10,this);

            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存UV触发场景
        /// </summary>
        /// <returns></returns>
        public bool SaveUVTriggleSceneList(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSavemyUVTriggleSceneList)
            {
                // Fixed 18-byte payload. A shorter list leaves trailing zeros, while a list longer
                // than 18 would make Array.Copy throw.
                byte[] b = new byte[18];
                if (myUVTriggleSceneList.Count > 0)
                {
                    Array.Copy(myUVTriggleSceneList.ToArray(), 0, b, 0, myUVTriggleSceneList.Count);
                }

                if (HDLUDP.AddBufToSndList(ref b, 8503, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSavemyUVTriggleSceneList = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 02 0206 读取刷卡器配置
        /// <summary>
        /// 读取刷卡器配置
        /// </summary>
        /// <returns></returns>
        public bool ReadCardReaderInfo()
        {
            byte[] b = null;
            int pn = 8332;
            // Generation-two types read the card reader through command 32786 with the request {9,
            // 1, 1} and a sensor-style layout. Other types use command 8332 with no payload.
            if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
            {
                pn = 32786;
                b = new byte[] { 9, 1, 1 };
            }
            if (HDLUDP.AddBufToSndList(ref b, pn, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                myCardReaderInfo.Clear();
                bool isModify = false;

                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // Generation-two types take the reader type from byte 26 and accept only 1 or
                    // 2, otherwise 1. Other types take byte 25 and accept 0-3, otherwise 0. Either
                    // correction flags the block for save.
                    CardReadType = b[26];
                    if (CardReadType > 2 || CardReadType < 1)
                    {
                        isModify = true;
                        isSavemyCardReaderInfo = true;
                        CardReadType = 1;
                    }
                }
                else
                {
                    CardReadType = b[25];
                    if (CardReadType > 3)
                    {
                        isModify = true;
                        isSavemyCardReaderInfo = true;
                        CardReadType = 0;
                    }
                }
                // isReadDefaultConfig forces type 1 after the range checks, without touching the
                // save flag.
                if (isReadDefaultConfig)
                    CardReadType = 1;
                if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(DeviceType))
                {
                    // Generation-two types build one sensor with ID 1. Type 1 reads only the
                    // channel at 49; any other type reads subnet and device at 49-50, channel at
                    // 51 and enable at 52. The name is the 20 bytes at 29-48 and, unlike other
                    // names here, is not trimmed.
                    PanelAC.SensorInfo mySensor = new PanelAC.SensorInfo(ProjectGuid);

                    mySensor.ID = 1;
                    myCardReaderInfo.Add(mySensor);
                    if (CardReadType == 1)
                    {
                        mySensor.ChannelID = b[49];
                    }
                    else
                    {
                        mySensor.SetSubnetIDAndDeviceIDManual(b[49], b[50]);
                        mySensor.ChannelID = b[51];
                        mySensor.Enable = b[52];
                    }
                    Byte[] name = new Byte[20];
                    Array.Copy(b, 29, name, 0, name.Length);
                    mySensor.Remark = CommonFunction.Byte2String(name);
                }
                else
                {
                    // Other types build two sensors, IDs 0 and 1, from the subnet/device pairs at
                    // 26-27 and 28-29.
                    for (byte i = 0; i < 2; i++)
                    {
                        PanelAC.SensorInfo mySensor = new PanelAC.SensorInfo(ProjectGuid);
                        mySensor.ID = i;
                        mySensor.SetSubnetIDAndDeviceIDManual(b[26 + 2 * i], b[27 + 2 * i]);
                        myCardReaderInfo.Add(mySensor);
                    }
                }
                // A correction above keeps the flag set; otherwise the read clears it.
                if (!isModify) isSavemyCardReaderInfo = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 保存刷卡器信息
        /// </summary>
        /// <returns></returns>
        public bool SaveCardReaderInfo(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSavemyCardReaderInfo)
            {
                // Five-byte payload: the type, then a subnet/device pair per sensor at 1-2 and
                // 3-4. With a single sensor, bytes 3-4 stay zero. Command 8334 is used for every
                // device type.
                byte[] b = new byte[5];
                b[0] = CardReadType;

                for (int i = 0; i < myCardReaderInfo.Count; i++)
                {
                    PanelAC.SensorInfo cur = myCardReaderInfo[i];
                    b[1 + i * 2] = cur.SubnetID;
                    b[2 + i * 2] = cur.DeviceID;
                }

                if (HDLUDP.AddBufToSndList(ref b, 8334, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSavemyCardReaderInfo = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 04 0211门长时间开告警
        /// <summary>
        /// 读取长开门告警
        /// </summary>
        /// <returns></returns>
        public bool ReadDoorLongTimeOpenAlarm()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8434, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                DoorLongTimeOpenAlarm.Clear();
                bool isModify = false;
                // Checks nine bytes from offset 25 one by one. A 255 in any position becomes 0.
                // Positions 3, 6 and 7 are capped at 250, and position 4 above 2 becomes 0.
                for (int i = 0; i < 9; i++)
                {
                    byte _b = b[25 + i];
                    if (_b == 255)
                    {
                        isModify = true;
                        isSaveDoorLongTimeOpenAlarm = true;
                        _b = 0;
                    }
                    else if (i == 3 && _b > 250)
                    {
                        _b = 250;
                        isSaveDoorLongTimeOpenAlarm = true;
                    }
                    else if (i == 4 && _b > 2)
                    {
                        _b = 0;
                        isSaveDoorLongTimeOpenAlarm = true;
                    }
                    else if (i == 6 && _b > 250)
                    {
                        _b = 250;
                        isSaveDoorLongTimeOpenAlarm = true;
                    }
                    else if (i == 7 && _b > 250)
                    {
                        _b = 250;
                        isSaveDoorLongTimeOpenAlarm = true;
                    }

                    DoorLongTimeOpenAlarm.Add(_b);
                }
                // The save flag survives the read only when some byte was 255.
                if (!isModify) isSaveDoorLongTimeOpenAlarm = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存长开门告警
        /// </summary>
        /// <returns></returns>
        public bool SaveDoorLongTimeOpenAlarm(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveDoorLongTimeOpenAlarm)
            {
                // Fixed nine-byte payload copied from the list; a shorter list leaves zeros at the
                // end.
                byte[] b = new byte[9];
                Array.Copy(DoorLongTimeOpenAlarm.ToArray(), 0, b, 0, DoorLongTimeOpenAlarm.Count);

                if (HDLUDP.AddBufToSndList(ref b, 8436, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSaveDoorLongTimeOpenAlarm = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 07 0222 风扇延时
        /// <summary>
        /// 读取风扇开关延时时间
        /// </summary>
        /// <returns></returns>
        public bool ReadFanFunctionFanDelay()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8364, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // Updates the existing fan entries instead of creating new ones. Entry i takes its
                // on and off delays from 25 + 2i and 26 + 2i, so the second fan (i = 1) uses 27
                // and 28.
                for (int i = 0; i < myFanFunctionList.Count; i++)
                {
                    myFanFunctionList[i].FanOnDelay = b[25 + i * 2];
                    myFanFunctionList[i].FanOffDelay = b[26 + i * 2];
                }
                isSaveFanDelay = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存风扇开关延时时间
        /// </summary>
        /// <returns></returns>
        public bool SaveFanFunctionFanDelay(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveFanDelay)
            {
                // The 10-byte buffer holds on/off pairs for five fans at 2i and 2i + 1. This save
                // is followed by TimeBetwnNext with 10 rather than 20.
                byte[] b = new byte[10];
                for (int i = 0; i < myFanFunctionList.Count; i++)
                {
                    b[i * 2] = myFanFunctionList[i].FanOnDelay;
                    b[i * 2 + 1] = myFanFunctionList[i].FanOffDelay;
                }
                if (HDLUDP.AddBufToSndList(ref b, 8366, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSaveFanDelay = false;
                    CommonFunction.TimeBetwnNext(10,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 01 0200 空调延时
        /// <summary>
        ///  读取空调延时
        /// </summary>
        /// <returns></returns>
        public bool ReadAirConditionerDelay()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8324, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // Each existing HVAC function reads a 6-byte group from 25 + 6i: delay unit,
                // compressor-on delay as a big-endian pair, compressor-off delay, fan-on delay and
                // fan-off delay. For example, i = 1 covers offsets 31-36.
                for (int i = 0; i < myHVAC.myHVACFunction.Count; i++)
                {
                    HVACFunction cur = myHVAC.myHVACFunction[i];
                    cur.CompressorOnDelayUnit = b[25 + i * 6];
                    cur.CompressorOnDelay = b[25 + i * 6 + 1] * 256 + b[25 + i * 6 + 2];
                    cur.CompressorOFFDelay = b[25 + i * 6 + 3];
                    cur.FanONDelay = b[25 + i * 6 + 4];
                    cur.FanOFFDelay = b[25 + i * 6 + 5];
                }
                isSaveAirConditionerDelay = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存空调延时
        /// </summary>
        /// <returns></returns>
        public bool SaveAirConditionerDelay(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveAirConditionerDelay)
            {
                // 24 bytes hold four 6-byte groups in the read order, starting at 0.
                // Convert.ToByte throws OverflowException if CompressorOnDelay is negative or
                // above 65535.
                byte[] b = new byte[24];
                for (int i = 0; i < myHVAC.myHVACFunction.Count; i++)
                {
                    HVACFunction cur = myHVAC.myHVACFunction[i];
                    b[i * 6] = cur.CompressorOnDelayUnit;
                    b[i * 6 + 1] = Convert.ToByte(cur.CompressorOnDelay / 256);
                    b[i * 6 + 2] = Convert.ToByte(cur.CompressorOnDelay % 256);
                    b[i * 6 + 3] = cur.CompressorOFFDelay;
                    b[i * 6 + 4] = cur.FanONDelay;
                    b[i * 6 + 5] = cur.FanOFFDelay;
                }
                if (HDLUDP.AddBufToSndList(ref b, 8326, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSaveAirConditionerDelay = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 02 0204 酒店主机空调面板
        /// <summary>
        /// 读取空调系统子面板
        /// </summary>
        /// <returns></returns>
        public bool ReadAirConditionerPanelLists()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 8388, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
            {
                // Each HVAC function's panel list is rebuilt from a 9-byte group at 25 + 9i: three
                // panels, each as enable, subnet, device. For example, function i = 1, panel j = 2
                // uses offsets 40, 41 and 42.
                for (int i = 0; i < myHVAC.myHVACFunction.Count; i++)
                {
                    HVACFunction cur = myHVAC.myHVACFunction[i];
                    cur.myHotelHostACPanelStatusSys.Clear();
                    for (int j = 0; j < 3; j++)
                    {
                        PanelAC.SensorInfo mySensor = new PanelAC.SensorInfo(this.ProjectGuid);
                        mySensor.Enable = b[25 + i * 9 + j * 3];
                        mySensor.SetSubnetIDAndDeviceIDManual(b[26 + i * 9 + j * 3], b[27 + i * 9 + j * 3]);
                        cur.myHotelHostACPanelStatusSys.Add(mySensor);
                    }
                }
                isSaveACPanelSysList = false;
                CommonFunction.TimeBetwnNext(10,this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存空调系统子面板
        /// </summary>
        /// <returns></returns>
        public bool SaveAirConditionerPanelLists(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.Save || isSaveACPanelSysList)
            {
                // 36 bytes hold four 9-byte groups laid out as in the read, starting at 0.
                // Functions or panels missing from the lists leave their bytes zero.
                byte[] b = new byte[36];
                for (int i = 0; i < myHVAC.myHVACFunction.Count; i++)
                {
                    HVACFunction cur = myHVAC.myHVACFunction[i];
                    for (int j = 0; j < cur.myHotelHostACPanelStatusSys.Count; j++)
                    {
                        PanelAC.SensorInfo _cur = cur.myHotelHostACPanelStatusSys[j];
                        b[i * 9 + j * 3] = _cur.Enable;
                        b[i * 9 + 1 + j * 3] = _cur.SubnetID;
                        b[i * 9 + 2 + j * 3] = _cur.DeviceID;
                    }
                }
                if (HDLUDP.AddBufToSndList(ref b, 8390, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, (DeviceBasic)this, false))
                {
                    isSaveACPanelSysList = false;
                    CommonFunction.TimeBetwnNext(20,this);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

    }
}

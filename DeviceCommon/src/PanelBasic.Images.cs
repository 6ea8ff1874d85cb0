/*
 * Reads and writes the icon images and base temperature sensor settings of panel devices over
 * HDLUDP, choosing an opcode and a framing scheme from the device type list that DeviceType
 * belongs to. Button-style panels use fixed 20-byte slices addressed by page and slice index.
 * Enviro and FZ panels use 64-byte frames with a 3-byte address. Icons are kept in myIconInfo:
 * ReadPanelImage fills them and clears isSaveIcon, and SavePanelImage sends those that are
 * flagged, or all of them. Around a bulk save on Enviro and FZ panels, the gateway and device baud
 * rate is raised with ModifyDeviceBaudRateVersion and reset afterwards.
 */
using DeviceCommon;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DeviceCommon
{
    public partial class PanelBasic : LightDeviceBasic
    {
        /// <summary>
        /// Sends each base temperature sensor entry as its own 5-byte packet. Every entry is sent
        /// when the whole device is saved; otherwise only entries flagged isSaveSensorInfo are
        /// sent. Returns false at the first packet that fails.
        /// </summary>
        public bool SaveBaseTemperatureInfo(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // Devices outside the WIFI panel list, or without a base temperature sensor, send
            // nothing and report success.
            if (NormalPanelDeviceTypeList.NormalWIFIPanelDeviceType.Contains(DeviceType))
            {
                if (isHasBaseTemperatue)
                {
                    // LoopID doubles as the list index, so entries are sent in list order.
                    for (byte LoopID = 0; LoopID < myBaseTemperatureInfo.Count; LoopID++)
                    {
                        var myTempInfo = myBaseTemperatureInfo[LoopID];
                        // Entries that are not flagged are skipped unless PageIndex is AllInfo,
                        // which forces every entry to be sent.
                        if (PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo || myTempInfo.isSaveSensorInfo)
                        {
                            byte[] mPara = new byte[]
                            {
                                myTempInfo.ID,myTempInfo.Enable,myTempInfo.SubnetID,myTempInfo.DeviceID,myTempInfo.ChannelID
                            };
                            // 8-button DLP panels take a different opcode for the same 5-byte
                            // payload.
                            int Opcode = 57594;
                            if (DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
                            {
                                Opcode = 7170;
                            }
                            // The device is flagged as wireless when its type is in the wireless
                            // list, and the packet is sent to DeviceIP.
                            if (HDLUDP.AddBufToSndList(ref mPara, Opcode, SubnetID, DeviceID, false, false, true
                                , CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                // The flag is cleared only after a successful send. When a later
                                // entry fails, the earlier entries stay cleared and only the rest
                                // remain pending.
                                myTempInfo.isSaveSensorInfo = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                            {
                                // Stops at the first failure, leaving the remaining entries
                                // flagged for a later retry.
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Downloads the main icons (IconType 0) and the function icons (IconType 1) of
        /// button-style DLP panels into myIconInfo. Progress runs from StarProcess up to
        /// StarProcess + MaxProcess. Other device types read nothing and return true.
        /// </summary>
        public bool ReadPanelImage(DeviceBasic.DeviceReadPageDefine PageIndex, byte MaxProcess = 100, byte StarProcess = 0)
        {
            // RENVETO3PLCDDLP panels take this path as well, and they keep the default of 8 slices
            // per row.
            if ((DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType)
                || DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType)) || DLPPanelDeviceTypeList.RENVETO3PLCDDLP.Contains(DeviceType))
            {
                // The number of 20-byte slices per row: 8 for 8-button panels and 12 for 14-button
                // panels. Two rows make one icon, so an icon is 2*8*20 = 320 bytes or 2*12*20 =
                // 480 bytes.
                byte LoopMaxCount = 8;
                if (DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
                {
                    LoopMaxCount = 8;
                }
                else if (DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType))
                {
                    LoopMaxCount = 12;
                }
                // InfoIndex is reset per page but not per LoopID, so slice numbers run on across
                // the four icons of a page. For 8-button panels they run 0..63, with LoopID 2
                // starting at 16. SavePanelImage rebuilds the same number from LoopID.
                byte InfoIndex = 0;
                // Main icons sit on device pages 0..3, which is PageID-1.
                for (byte PageID = 1; PageID <= 4; PageID++)
                {
                    InfoIndex = 0;
                    // AllInfo reads every page. PanelButton reads only the page selected in
                    // CurrentSeletedPageIndex, or every page when that value is 255.
                    if ((PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo ||
                        (PageIndex == DeviceBasic.DeviceReadPageDefine.PanelButton && PageID == CurrentSeletedPageIndex))
                        || (PageIndex == DeviceBasic.DeviceReadPageDefine.PanelButton && CurrentSeletedPageIndex == 255))
                    {
                        for (byte LoopID = 1; LoopID <= 4; LoopID++)
                        {
                            //先读取图标
                            var CurrentIconInfo = new IconInfo();
                            CurrentIconInfo.PageID = PageID;//默认51产品的仓库ID一样
                            CurrentIconInfo.LoopID = LoopID;
                            CurrentIconInfo.IconType = 0;//读主图标
                            // An existing entry with the same page, loop and icon type is reused,
                            // so repeated reads update it in place and do not duplicate it.
                            var PageList = myIconInfo.Where(p => p.LoopID == LoopID && p.PageID == PageID && p.IconType == 0);
                            if (PageList.Count() > 0)
                            {
                                CurrentIconInfo = PageList.FirstOrDefault();
                            }
                            else
                            {
                                // A new entry is added before its data arrives. If a read fails,
                                // it stays in myIconInfo with partial ImageData.
                                myIconInfo.Add(CurrentIconInfo);
                            }
                            // Old bytes are cleared so that the 20-byte slices appended below make
                            // up exactly one fresh image.
                            CurrentIconInfo.ImageData.Clear();
                            //读取图像信息	 请求表面面板logo 3*4*28 = 336
                            for (int i = 0; i < 2; ++i)
                            {
                                // Two rows of LoopMaxCount slices are read. Each request names the
                                // icon page and the running slice index.
                                for (byte j = 0; j < LoopMaxCount; ++j)
                                {
                                    byte[] Message_Data = new byte[]
                                    {
                                        //读指定图标 一次性可读20个字节	test c5 00 7a 01 f6 00
                                        (byte)(PageID-1),//图标页
                                        InfoIndex//操作页
                                    };
                                    // The request asks for a reply, and the reply is matched on
                                    // the page and slice bytes. On success the buffer passed by
                                    // ref is read from offset 27, so it then holds the reply
                                    // rather than the 2-byte request.
                                    if (HDLUDP.AddBufToSndList(ref Message_Data, 6476, SubnetID, DeviceID, false, true
                                        , true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, Message_Data[0], Message_Data[1]))
                                    {
                                        // Takes the 20 image bytes of the reply and appends them
                                        // in request order, so slice n occupies bytes 20n..20n+19
                                        // of ImageData.
                                        for (int buf = 0; buf < 20; buf++)
                                        {
                                            CurrentIconInfo.ImageData.Add(Message_Data[27 + buf]);
                                        }
                                        CommonFunction.TimeBetwnNext(10, this);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                    // Advances past this slice, whether it is the first or the
                                    // second row of the icon.
                                    InfoIndex++;
                                }
                            }
                            // The image has just come from the device, so it is not marked for
                            // saving.
                            CurrentIconInfo.isSaveIcon = false;
                        }
                    }
                    // The main icons fill the first half of the progress range. With StarProcess 0
                    // and MaxProcess 100 this reports 12, 25, 37 and 50 for pages 1 to 4, because
                    // integer division truncates.
                    OnProcess(StarProcess + MaxProcess / 2 * PageID / 4);//读按键
                }
                // The second pass repeats the same steps for function icons. They sit on device
                // pages 4..7 (PageID-1+4) and are stored with IconType 1.
                for (byte PageID = 1; PageID <= 4; PageID++)//读功能界面
                {
                    InfoIndex = 0;
                    if ((PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo ||
                        (PageIndex == DeviceBasic.DeviceReadPageDefine.PanelButton && PageID == CurrentSeletedPageIndex))
                        || (PageIndex == DeviceBasic.DeviceReadPageDefine.PanelButton && CurrentSeletedPageIndex == 255))
                    {
                        for (byte LoopID = 1; LoopID <= 4; LoopID++)
                        {
                            //先读取图标
                            var CurrentIconInfo = new IconInfo();
                            CurrentIconInfo.PageID = PageID;//默认51产品的仓库ID一样
                            CurrentIconInfo.LoopID = LoopID;
                            CurrentIconInfo.IconType = 1;//读功能图标
                            var PageList = myIconInfo.Where(p => p.LoopID == LoopID && p.PageID == PageID && p.IconType == 1);
                            if (PageList.Count() > 0)
                            {
                                CurrentIconInfo = PageList.FirstOrDefault();
                            }
                            else
                            {
                                myIconInfo.Add(CurrentIconInfo);
                            }
                            CurrentIconInfo.ImageData.Clear();
                            //读取图像信息	 请求表面面板logo 3*4*28 = 336
                            for (int i = 0; i < 2; ++i)
                            {
                                for (byte j = 0; j < LoopMaxCount; ++j)
                                {
                                    byte[] Message_Data = new byte[]
                                    {
                                        //读指定图标 一次性可读20个字节	test c5 00 7a 01 f6 00
                                        (byte)(PageID-1+4),//图标页
                                        InfoIndex//操作页
                                    };
                                    if (HDLUDP.AddBufToSndList(ref Message_Data, 6476, SubnetID, DeviceID, false, true
                                        , true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, Message_Data[0], Message_Data[1]))
                                    {
                                        for (int buf = 0; buf < 20; buf++)
                                        {
                                            CurrentIconInfo.ImageData.Add(Message_Data[27 + buf]);
                                        }
                                        CommonFunction.TimeBetwnNext(10, this);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                    InfoIndex++;
                                }
                            }
                            CurrentIconInfo.isSaveIcon = false;
                        }
                    }
                    // Function icons fill the second half: with the defaults this reports 62, 75,
                    // 87 and 100.
                    OnProcess(StarProcess + MaxProcess / 2 + MaxProcess / 2 * PageID / 4);//读功能
                }
            }
            return true;
        }

        /// <summary>
        /// Writes icon images from myIconInfo back to the device, using the framing chosen by the
        /// device type. Only icons flagged isSaveIcon are sent, unless PageIndex is AllInfo; icons
        /// with no image bytes are always skipped. Returns false when a send fails.
        /// </summary>
        public bool SavePanelImage(DeviceBasic.DeviceReadPageDefine PageIndex, byte MaxProcess = 100, byte StarProcess = 0)
        {
            bool isOK = true;
            int SaveIndex = 0;
            byte[] MsgData = null;
            GatewayStruct CurrentGateWay = null;
            // Finds the first project whose device list holds this panel, then the first gateway
            // in that project on the same subnet. CurrentGateWay stays null if either is missing.
            var GetGateWayProject = CsConst.myProjectList.Where(p => p.myDeviceList.Contains(this));
            if (GetGateWayProject.Count() > 0)
            {
                // The cast is safe here because the filter keeps only GatewayStruct instances.
                var GetGateWay = GetGateWayProject.FirstOrDefault().myDeviceList.Where(p => p.SubnetID == SubnetID && p is GatewayStruct);
                CurrentGateWay = (GatewayStruct)GetGateWay.FirstOrDefault();
            }
            if (CurrentGateWay != null)
            {
                // For Enviro and FZ panels, the gateway is first set to the normal baud rate, then
                // the panel is switched to the special rate, and the gateway follows it. Each step
                // runs only if the one before it succeeded. Without a gateway, the panel rate is
                // left untouched.
                if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) || DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                {
                    if (ModifyDeviceBaudRateVersion(CurrentGateWay, false))
                    {
                        if (ModifyDeviceBaudRateVersion(this, true))
                        {
                            ModifyDeviceBaudRateVersion(CurrentGateWay, true);
                        }
                    }
                }
            }
            // SaveIndex counts only the icons actually sent, and it drives the progress report.
            foreach (var CurrentIconInfo in myIconInfo)
            {
                // Icons are filtered in this order: first the save flag or AllInfo, then a check
                // for empty image data.
                if (CurrentIconInfo.isSaveIcon || PageIndex == DeviceBasic.DeviceReadPageDefine.AllInfo)
                {
                    if (CurrentIconInfo.ImageData.Count > 0)
                    {
                        if ((DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType)
                      || DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType)) || DLPPanelDeviceTypeList.RENVETO3PLCDDLP.Contains(DeviceType))
                        {
                            // These must match the values ReadPanelImage uses, because the slice
                            // addressing depends on LoopMaxCount.
                            byte LoopMaxCount = 8;
                            if (DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
                            {
                                LoopMaxCount = 8;
                            }
                            else if (DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType))
                            {
                                LoopMaxCount = 12;
                            }
                            // InfoIndex runs across both rows of this one icon, from 0 to
                            // 2*LoopMaxCount-1.
                            byte InfoIndex = 0;
                            for (int i = 0; i < 2; ++i)
                            {
                                for (byte j = 0; j < LoopMaxCount; ++j)
                                {
                                    //将按键取出等待发出	test c5 00 7b 01 f7 00 1b 00 01 20 00 00
                                    //得按键ID扁平化
                                    MsgData = new byte[22];
                                    // Maps the icon back to the device page that ReadPanelImage
                                    // read it from.
                                    if (CurrentIconInfo.IconType == 1)//高位数是Icon类型IconType，0高位图标 1功能图标
                                        MsgData[0] = (byte)(CurrentIconInfo.PageID - 1 + 4);//图标页
                                    else
                                        MsgData[0] = (byte)(CurrentIconInfo.PageID - 1);//图标页
                                    // Rebuilds the page-wide slice number used when reading. For
                                    // an 8-button panel, LoopID 3 with InfoIndex 5 gives 2*16+5 =
                                    // 37.
                                    MsgData[1] = Convert.ToByte(((CurrentIconInfo.LoopID - 1) * LoopMaxCount * 2) + InfoIndex);
                                    for (int buf = 0; buf < 20; buf++)
                                    {
                                        // The slice offset in ImageData is buf + 20*j +
                                        // i*20*LoopMaxCount. On an 8-button panel, i=1 and j=2
                                        // give bytes 200..219. Bytes beyond a short ImageData stay
                                        // zero in the packet.
                                        if (CurrentIconInfo.ImageData.Count > (buf + (20 * j) + ((i * (20 * LoopMaxCount)))))
                                            MsgData[2 + buf] = CurrentIconInfo.ImageData[buf + (20 * j) + ((i * (20 * LoopMaxCount)))];
                                    }


                                    // Each 22-byte packet holds page, slice and 20 data bytes. The
                                    // reply is matched on the page and slice bytes.
                                    if (HDLUDP.AddBufToSndList(ref MsgData, 57624, SubnetID, DeviceID, false, true,
                                        true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, MsgData[0], MsgData[1]))
                                    {
                                        CommonFunction.TimeBetwnNext(20, this);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                    InfoIndex++;
                                }
                            }
                        }
                        else if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                        {
                            // Enviro panels treat ImageData as a linear block and send it in
                            // 64-byte frames, each preceded by a 3-byte address.
                            int times = 0;
                            int frame = 64;//帧长度为64
                            // The icon's LoopID value is the start address for this block.
                            long DataSize = CurrentIconInfo.LoopID;
                            // This is a ceiling division. For 150 bytes, 150/64 = 2 with remainder
                            // 22, so there are 3 frames.
                            if (CurrentIconInfo.ImageData.Count % frame != 0)
                                times = Convert.ToInt32(CurrentIconInfo.ImageData.Count / frame + 1);
                            else
                                times = Convert.ToInt32(CurrentIconInfo.ImageData.Count / frame);
                            for (int i = 0; i < times; i++)
                            {
                                // Each frame advances the address by 64. With a start of 1, the
                                // three frames go to 1, 65 and 129.
                                long Address = DataSize + i * 64;
                                MsgData = new byte[67];
                                //这个指令的最大单次写数据长度是64字节

                                MsgData[0] = Convert.ToByte((Address & 0x00FF0000) >> 16);
                                // The address is split big-endian into the high, middle and low
                                // bytes 0..2.
                                MsgData[1] = Convert.ToByte((Address & 0x0000FF00) >> 8);
                                MsgData[2] = Convert.ToByte((Address & 0x000000FF) % 256);
                                // Full frames are sent as 67 bytes. A shorter tail frame is
                                // rebuilt to 3 + remainder bytes, which is 25 bytes for the
                                // 150-byte example.
                                if (i != times - 1 || (CurrentIconInfo.ImageData.Count % frame == 0))
                                    Array.Copy(CurrentIconInfo.ImageData.ToArray(), i * frame, MsgData, 3, frame);
                                else if (CurrentIconInfo.ImageData.Count % frame != 0)
                                {
                                    MsgData = new byte[3 + CurrentIconInfo.ImageData.Count % frame];
                                    MsgData[0] = Convert.ToByte((Address & 0x00FF0000) >> 16);
                                    MsgData[1] = Convert.ToByte((Address & 0x0000FF00) >> 8);
                                    MsgData[2] = Convert.ToByte((Address & 0x000000FF) % 256);
                                    Array.Copy(CurrentIconInfo.ImageData.ToArray(), i * frame, MsgData, 3, CurrentIconInfo.ImageData.Count % frame);
                                }
                                // The reply is matched on all three address bytes, so each frame
                                // is confirmed on its own.
                                if (HDLUDP.AddBufToSndList(ref MsgData, 58474, SubnetID, DeviceID, false, true
                                    , true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, MsgData[0], MsgData[1], MsgData[2]))
                                {
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                {
                                    // Stops this icon's frames. The check after the branches then
                                    // ends the loop over icons, and the baud rate reset below
                                    // still runs.
                                    isOK = false;//这个部分，可以断点继续
                                    break;
                                }
                            }
                        }
                        else if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                        {
                            if (myIconInfo != null)//myIconInfo不为空时进入循环
                            {
                                int frame = 64;//帧长度为64
                                int times = 0;
                                if (CurrentIconInfo.ImageData.Count % frame != 0)
                                    times = Convert.ToInt32(CurrentIconInfo.ImageData.Count / frame + 1);
                                else
                                    times = Convert.ToInt32(CurrentIconInfo.ImageData.Count / frame);
                                // FZ panels use the same 64-byte framing and addressing as Enviro
                                // panels. The difference is the 1 ms pause between frames instead
                                // of 20 ms.
                                for (int i = 0; i < times; i++)
                                {
                                    MsgData = new byte[67];
                                    // The start address is again the LoopID value, plus 64 for
                                    // each frame.
                                    int Address = CurrentIconInfo.LoopID + (i * 64);
                                    //这个指令的最大单次写数据长度是64字节
                                    MsgData[0] = Convert.ToByte((Address & 0xFF0000) >> 16);
                                    MsgData[1] = Convert.ToByte((Address & 0x00FF00) >> 8);
                                    MsgData[2] = Convert.ToByte((Address & 0x0000FF) % 256);
                                    // Only the last frame can be short, and only when the byte
                                    // count is not a multiple of 64.
                                    if (i != times - 1 || (CurrentIconInfo.ImageData.Count % frame == 0))
                                        Array.Copy(CurrentIconInfo.ImageData.ToArray(), i * frame, MsgData, 3, frame);
                                    else if (CurrentIconInfo.ImageData.Count % frame != 0)
                                    {
                                        int tempDataLength = 3 + CurrentIconInfo.ImageData.Count % frame;
                                        MsgData = new byte[tempDataLength];
                                        MsgData[0] = Convert.ToByte((Address & 0xFF0000) >> 16);
                                        MsgData[1] = Convert.ToByte((Address & 0x00FF00) >> 8);
                                        MsgData[2] = Convert.ToByte((Address & 0x0000FF) % 256);
                                        Array.Copy(CurrentIconInfo.ImageData.ToArray(), i * frame, MsgData, 3, CurrentIconInfo.ImageData.Count % frame);
                                    }
                                    if (HDLUDP.AddBufToSndList(ref MsgData, 58474, SubnetID, DeviceID, false, true
                                        , true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, MsgData[0], MsgData[1], MsgData[2]))
                                    {
                                        // This short pause sets the pace of FZ frames, which are
                                        // sent while the baud rate is raised.
                                        CommonFunction.TimeBetwnNext(1, this);
                                    }
                                    else
                                    {
                                        isOK = false;//这个部分，可以断点继续
                                        break;
                                    }
                                }
                            }
                        }
                        // A failed frame ends the whole save. Later icons keep their isSaveIcon
                        // flag.
                        if (!isOK)
                        {
                            break;
                        }
                        // Progress uses the total icon count, including icons that are skipped.
                        // With 32 icons, SaveIndex 8 and MaxProcess 100, this reports StarProcess
                        // + 25.
                        OnProcess(StarProcess + MaxProcess * SaveIndex / myIconInfo.Count);
                        SaveIndex++;
                        // The flag is cleared only after all packets of the icon went out.
                        CurrentIconInfo.isSaveIcon = false;
                    }
                }
            }
            // Both the panel and the gateway are set back to the normal rate whether or not the
            // earlier switch succeeded. The early returns in the button-panel branch never reach
            // this point.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) || DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
            {
                ModifyDeviceBaudRateVersion(this, false);
                if (CurrentGateWay != null)
                {
                    ModifyDeviceBaudRateVersion(CurrentGateWay, false);
                }
            }
            // Returns true when every icon went out, or when there was nothing to send.
            return isOK;
        }

        //用于其他平台绿色 直接传送raw文件
        public bool UploadEnviroPanleRawFile()
        {
            // Uses the same gateway lookup and baud rate switch sequence as SavePanelImage. The
            // result depends on whether the chosen raw file exists.
            bool isOK = true;
            string uploadEnvironment = "";//已经选的raw文件
            byte[] MsgData = null;
            GatewayStruct CurrentGateWay = null;
            // Picks the first project that holds this device, then the first gateway on the same
            // subnet.
            var GetGateWayProject = CsConst.myProjectList.Where(p => p.myDeviceList.Contains(this));
            if (GetGateWayProject.Count() > 0)
            {
                var GetGateWay = GetGateWayProject.FirstOrDefault().myDeviceList.Where(p => p.SubnetID == SubnetID && p is GatewayStruct);
                CurrentGateWay = (GatewayStruct)GetGateWay.FirstOrDefault();
            }
            // For Enviro and FZ panels, each step of the switch sequence runs only after the
            // previous step succeeded.
            if (CurrentGateWay != null)
            {
                if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) || DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                {
                    if (ModifyDeviceBaudRateVersion(CurrentGateWay, false))
                    {
                        if (ModifyDeviceBaudRateVersion(this, true))
                        {
                            ModifyDeviceBaudRateVersion(CurrentGateWay, true);
                        }
                    }
                }
            }

            if (System.IO.File.Exists(uploadEnvironment))//判断导入的文件存在否
            {

            }
            else
                isOK = false;
            // The rate is set back to normal on the panel, and on the gateway if one was found.
            // This runs whatever the file check gave.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) || DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
            {
                ModifyDeviceBaudRateVersion(this, false);
                if (CurrentGateWay != null)
                {
                    ModifyDeviceBaudRateVersion(CurrentGateWay, false);
                }
            }
            return isOK;
        }

        /// <summary>
        /// Static so that the same packet can target either a panel or its gateway. It sends opcode
        /// 58398 with a 3-byte payload whose first byte selects the rate, and returns whether the
        /// send succeeded.
        /// </summary>
        public static bool ModifyDeviceBaudRateVersion(DeviceBasic device, bool IsSpecial = false)
        {
            byte[] Message_Data = { 3, 0x01, 0x01 };//3M波特率-0A 10M-00 
            // Passing true raises the rate for bulk image transfer. The callers pass false
            // afterwards to restore the normal setting.
            if (IsSpecial)
                Message_Data[0] = 8;//修改波特率最大参数 8代表大于4M，11不压缩图片
            // The packet is sent without waiting for a matched reply, unlike the image transfers,
            // which match replies on their address bytes.
            return HDLUDP.AddBufToSndList(ref Message_Data, 58398, device.SubnetID
                , device.DeviceID, false, false, true
                , false, device.DeviceIP, device, false);
        }
    }
}

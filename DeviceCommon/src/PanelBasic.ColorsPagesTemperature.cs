/*
 * Reads and writes a panel's settings through HDLUDP.AddBufToSndList: button backlight colours,
 * touch sensitivity, FZ panel language, colourful-DLP shortcut links, the page enable list, the
 * temperature unit and the broadcast temperature. Each Read method sends a request, and on success
 * takes values from fixed offsets of the buffer b, starting at 25 or 26. Each Save method packs
 * fields into a payload sent with a paired write command. Dirty flags such as isSaveColor or
 * isSaveSensitivity are cleared once the device and the fields agree. A successful exchange is
 * followed by CommonFunction.TimeBetwnNext, 10 after reads and 20 after writes, and most methods
 * return false at the first failed send.
 */
using CommonUserControl;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
// ReSharper disable InconsistentNaming

namespace DeviceCommon
{
   public partial class PanelBasic : LightDeviceBasic
    {
        #region 按键灯的类型
        public bool ReadPanelButtonColor()
        {
            // Defaults to intMaxValue for types matched by none of the checks below; the checks
            // are an else-if chain, so only the first list containing DeviceType sets the count.
            var maxKeyPage = intMaxValue;
            if (NormalPanelDeviceTypeList.minWirelessOLEDDeviceType.Contains(DeviceType))
            {
                maxKeyPage = 4;
            }
            else if (NormalPanelDeviceTypeList.TorsatecTouchButtonPanelDeviceType.Contains(DeviceType))
            {
                maxKeyPage = 6;
            }
            else if (NormalPanelDeviceTypeList.minBacklightWith1ChannelPanleDeviceType.Contains(DeviceType))
            {
                maxKeyPage = 1;
            }
            else if (NormalPanelDeviceTypeList.mintSpecial3ButtonTouchPanleDeviceType.Contains(DeviceType))
            {
                maxKeyPage = 3;
            }
            else if (DoorbellDeviceTypeList.minDoorBellSpecialColorDeviceType.Contains(DeviceType))
            {
                maxKeyPage = 4;
            }
            else if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3081.Contains(DeviceType) || DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3082.Contains(DeviceType) || DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3077.Contains(DeviceType)) {
                maxKeyPage = 3;
            }
            else if (HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3076.Contains(DeviceType) || HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3078.Contains(DeviceType) || HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3080.Contains(DeviceType)) {
                maxKeyPage = 3;
            }
            else if (HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3085.Contains(DeviceType))
            {
                maxKeyPage = 4;
            }

            // Colour gate: touch, round button, colour hotel AC, doorbells with colour and RENVETO
            // colour readers, minus two excluded lists. SavePanelButtonColor repeats this exact
            // condition, so both must change together or read colours will not be saved.
            if ((isTouchPanel || RoundButtonPanel || HotelACPanelDeviceTypeList.mintHotelACDeviceTypeWithColor.Contains(DeviceType) 
                || (DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutColor.Contains(DeviceType)) || HotelCardReaderDeviceTypeList.RENVETOHasColorSettingAndRGBDeviceType.Contains(DeviceType)) 
                && !NormalPanelDeviceTypeList.IranSpeicalTouchButtonPanelDeviceType.Contains(DeviceType) && !NormalPanelDeviceTypeList.NormalRoundButtonPanelWithoutColorDeviceType.Contains(DeviceType))
            {
                // RGB-mode panels use a separate read command and a reply layout that carries a
                // colour mode byte ahead of the colours.
                int minCmd = 57676;
                if (NormalPanelDeviceTypeList.minWithRGBModePanelDeviceType.Contains(DeviceType))
                {
                    minCmd = 13643;
                }

                // One request per key page, starting at 1, with the page number as the single
                // payload byte.
                for (byte j = 1; j <= maxKeyPage; j++)
                {
                    
                    var b = new byte[] {j};
                    // On success b holds the reply, indexed from 26 below.
                    if (HDLUDP.AddBufToSndList(ref b, minCmd, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, j))
                    {
                        // An existing entry with the same LoopID is reused, so repeated reads
                        // update in place instead of adding duplicates; PageID is not compared on
                        // this path.
                        var isNew = true;
                        var colorInfo = new ButtonColorInfo();
                        for (int m = 0; m < ButtonColorInfoList.Count; m++)
                        {
                            if (ButtonColorInfoList[m].LoopID == j)
                            {
                                colorInfo = ButtonColorInfoList[m];
                                isNew = false;
                                break;
                            }
                        }
                        colorInfo.LoopID = j;
                        if (NormalPanelDeviceTypeList.minWithRGBModePanelDeviceType.Contains(DeviceType))
                        {
                            // RGB-mode layout: byte 26 is the mode, 27 to 29 the ON colour, 30 to
                            // 32 the OFF colour; a reply with 26..32 = 2,255,0,0,0,0,255 gives
                            // mode 2, red ON and blue OFF.
                            colorInfo.ColorMode = b[26];
                            //判断按下状态
                            colorInfo.ONColor = Color.FromArgb(b[27], b[28], b[29]);
                            //判断抬起状态
                            colorInfo.OFFColor = Color.FromArgb(b[30], b[31], b[32]);
                        }
                        else if(HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType))
                        {
                            //判断按下状态
                            colorInfo.ONColor = Color.FromArgb(b[26], b[27], b[28]);
                            // For hotel AC panels the OFF colour is read only when the reply
                            // reaches byte 31; otherwise the entry keeps its earlier OFFColor, or
                            // the default for a new entry.
                            if (b.Length > 31)
                            {
                                //判断抬起状态
                                colorInfo.OFFColor = Color.FromArgb(b[29], b[30], b[31]);
                            }
                        }
                        else
                        {
                            //判断按下状态
                            colorInfo.ONColor = Color.FromArgb(b[26], b[27], b[28]);
                            //判断抬起状态
                            colorInfo.OFFColor = Color.FromArgb(b[29], b[30], b[31]);
                        }

                        // ColorType comes from byte 32 only when the reply is longer than 32
                        // bytes; 1 maps to 1 and any other value to 0.
                        if (NormalPanelDeviceTypeList.minPanelDeviceTypeWithLightTypeChange.Contains(DeviceType))
                        {
                            if (b.Length>32)
                            {
                                if (b[32]==1)
                                {
                                    colorInfo.ColorType = 1;
                                }
                                else
                                {
                                    colorInfo.ColorType = 0;
                                }
                               
                            }
                        }
                        // Marks the entry as matching the device, so a later save that is not
                        // allPage skips it.
                        colorInfo.isSaveColor = false;
                        if (isNew) ButtonColorInfoList.Add(colorInfo);
                        // Pause between page requests.
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
            }
            else if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(DeviceType))
            {
                //彩色DLP的色值
                var maxDLPKeyPage = 7;
                // FZ DLP panels have nine pages; the Zenrovia check follows and wins if a type is
                // in both lists.
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                {
                    maxDLPKeyPage = 9;
                }
                if (DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(DeviceType))
                {
                    maxDLPKeyPage = 1;
                }
                for (byte page = 1; page <= maxDLPKeyPage; page++)
                {
                    if (page == 0 && DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(this.DeviceType)) {
                        continue;
                    }
                    // Command 6540 reads one page's colours; ReadShortcutLink sends the same
                    // command with page 0.
                    var b = new byte[] {page};
                    if (HDLUDP.AddBufToSndList(ref b, 6540, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, page))
                    {
                        // Floors 0 to 8 are read by default; FZ reads 1 to 6 and Zenrovia 1 to 4,
                        // because floor 0 is skipped for them at the check below.
                        var floorMaxPage = 8;
                        if (page == 0) floorMaxPage = 0;
                        if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                        {
                            floorMaxPage = 6;
                        }
                        if (DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(DeviceType))
                        {
                            floorMaxPage = 4;
                        }
                        for (byte floor = 0; floor <= floorMaxPage; floor++)
                        {
                            if ((DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(DeviceType)) && floor == 0)
                            {
                                continue;
                            }

                            // DLP entries are matched on both PageID and LoopID, since each page
                            // holds its own set of floors.
                            var isNew = true;
                            var colorInfo = new ButtonColorInfo();
                            colorInfo.PageID = page;
                            colorInfo.LoopID = floor;
                            for (int m = 0; m < ButtonColorInfoList.Count; m++)
                            {
                                if (ButtonColorInfoList[m].PageID == page && ButtonColorInfoList[m].LoopID == floor)
                                {
                                    colorInfo = ButtonColorInfoList[m];
                                    isNew = false;
                                    break;
                                }
                            }
                            //判断按下状态
                            colorInfo.ONColor = Color.FromArgb(b[26 + floor * 6], b[27 + floor * 6],
                                b[28 + floor * 6]);
                            //判断抬起状态
                            colorInfo.OFFColor = Color.FromArgb(b[29 + floor * 6], b[30 + floor * 6],
                                b[31 + floor * 6]);
                            colorInfo.isSaveColor = false;
                            if (isNew) ButtonColorInfoList.Add(colorInfo);
                        }
                        // The pause comes once per page, not once per floor.
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
            }


            return true;
        }
        /// <summary>
        /// With allPage every entry is sent; otherwise only entries whose isSaveColor is set.
        /// </summary>
        public bool SavePanelButtonColor(DeviceReadPageDefine PageIndex)
        {
            if ((isTouchPanel || RoundButtonPanel || HotelACPanelDeviceTypeList.mintHotelACDeviceTypeWithColor.Contains(DeviceType) 
                || (DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutColor.Contains(DeviceType)) || HotelCardReaderDeviceTypeList.RENVETOHasColorSettingAndRGBDeviceType.Contains(DeviceType)) 
                && !NormalPanelDeviceTypeList.IranSpeicalTouchButtonPanelDeviceType.Contains(DeviceType) && !NormalPanelDeviceTypeList.NormalRoundButtonPanelWithoutColorDeviceType.Contains(DeviceType))
            {
                // Write command paired with the read command in ReadPanelButtonColor; RGB-mode
                // panels again use their own command.
                int minCmd = 57678;
                if (NormalPanelDeviceTypeList.minWithRGBModePanelDeviceType.Contains(DeviceType))
                {
                    minCmd = 13641;
                }

                // Entries are sent in list order, one packet each.
                for (byte j = 0; j < ButtonColorInfoList.Count; j++)
                {
                    var colorinfo = ButtonColorInfoList[j];
                    // Base payload is seven bytes: loop, ON RGB, OFF RGB. RGB-mode and
                    // light-type-change panels use eight bytes.
                    var b = new byte[7];
                    if (NormalPanelDeviceTypeList.minWithRGBModePanelDeviceType.Contains(DeviceType))
                    {
                        b = new byte[8];
                    }
                    if (NormalPanelDeviceTypeList.minPanelDeviceTypeWithLightTypeChange.Contains(DeviceType))
                    {
                        b = new byte[8];
                    }
                    if (PageIndex == DeviceReadPageDefine.allPage || colorinfo.isSaveColor)
                    {
                        b[0] = colorinfo.LoopID;
                        if(NormalPanelDeviceTypeList.minPanelDeviceTypeWithLightTypeChange.Contains(DeviceType))
                        {
                            // Slot 7 gets ColorType before the RGB-mode branch runs, so for a type
                            // in both lists that branch then writes the OFF blue byte into slot 7.
                            b[7] = colorinfo.ColorType;
                        }
                        if (NormalPanelDeviceTypeList.minWithRGBModePanelDeviceType.Contains(DeviceType))
                        {
                            // RGB-mode payload inserts the mode at 1, shifting ON to 2–4 and OFF
                            // to 5–7, the same order as the reply bytes 26 to 32.
                            b[1] = colorinfo.ColorMode;
                            b[2] = colorinfo.ONColor.R;
                            b[3] = colorinfo.ONColor.G;
                            b[4] = colorinfo.ONColor.B;
                            b[5] = colorinfo.OFFColor.R;
                            b[6] = colorinfo.OFFColor.G;
                            b[7] = colorinfo.OFFColor.B;
                        }
                        else
                        {
                            b[1] = colorinfo.ONColor.R;
                            b[2] = colorinfo.ONColor.G;
                            b[3] = colorinfo.ONColor.B;
                            b[4] = colorinfo.OFFColor.R;
                            b[5] = colorinfo.OFFColor.G;
                            b[6] = colorinfo.OFFColor.B;
                        }
                        // A failed send returns false at once, so later entries stay unsent and
                        // keep their isSaveColor flags.
                        if (HDLUDP.AddBufToSndList(ref b, minCmd, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            colorinfo.isSaveColor = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
            }
            else if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(DeviceType))
            {
                //彩色DLP的色值
                var maxDLPKeyPage = 7;
                // Page counts follow the same rules as the read, so the same pages are written as
                // were read.
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                {
                    maxDLPKeyPage = 9;
                }
                if (DLPPanelDeviceTypeList.ZenroviaDLPDeviceType.Contains(DeviceType))
                {
                    maxDLPKeyPage = 1;
                }
                for (byte page = 1; page <= maxDLPKeyPage; page++)
                {
                    // A page is sent when any of its entries is flagged, and then the whole page
                    // is rewritten with all its floor slots.
                    if (PageIndex == DeviceReadPageDefine.allPage || ButtonColorInfoList.Where(p => p.PageID == page && p.isSaveColor).Count() > 0)
                    {
                        // 55 bytes: the page at 0, then nine floors of six bytes; floor 0 fills
                        // bytes 1 to 6 and floor 8 bytes 49 to 54, the read offsets shifted down
                        // by 25.
                        var b = new byte[55];
                        b[0] = page;
                        for (byte floor = 0; floor < 9; floor++)
                        {
                            var colorInfo =
                                ButtonColorInfoList.Where(p => p.PageID == page && p.LoopID == floor).FirstOrDefault();
                            // Floors with no entry, such as floor 0 on FZ or Zenrovia, stay zero
                            // in the payload.
                            if (colorInfo == null) continue;
                            b[floor * 6 + 1] = colorInfo.ONColor.R;
                            b[floor * 6 + 2] = colorInfo.ONColor.G;
                            b[floor * 6 + 3] = colorInfo.ONColor.B;
                            b[floor * 6 + 4] = colorInfo.OFFColor.R;
                            b[floor * 6 + 5] = colorInfo.OFFColor.G;
                            b[floor * 6 + 6] = colorInfo.OFFColor.B;

                        }
                        // Passes true and the page number as the final arguments, as the matching
                        // read does.
                        if (HDLUDP.AddBufToSndList(ref b, 6542, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this,
                            true, page))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region 灵敏度
        /// <summary>
        /// The list is cleared first, so a failed read leaves it empty.
        /// </summary>
        public bool ReadTouchPanelSensitivity()
        {
            SensitivityList.Clear();
            // This gate differs from the colour gate: it uses the normal touch list and the
            // sensitivity lists, and excludes doorbells without sensitivity.
            if (NormalPanelDeviceTypeList.NormalTouchButtonPanelDeviceType.Contains(DeviceType) 
                || HotelACPanelDeviceTypeList.mintHotelACDeviceTypeWithSensitivity.Contains(DeviceType) || (DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutColor.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutSensitivity.Contains(DeviceType))
                || HotelCardReaderDeviceTypeList.RENVETOHasColorSettingAndRGBDeviceType.Contains(DeviceType))
            {
                // Key count defaults to MaxKey and is narrowed for Torsatec channel variants, one
                // hotel AC list, special doorbells and special card readers.
                var maxSensCount = MaxKey;
                if (NormalPanelDeviceTypeList.TorsatecTouchButtonPanelDeviceType.Contains(DeviceType))
                {
                    if (NormalPanelDeviceTypeList.TorsatecTouchButtonPanelWith2ChannelDeviceType.Contains(DeviceType))
                        maxSensCount = 2;
                    else if (NormalPanelDeviceTypeList.TorsatecTouchButtonPanelWith4ChannelDeviceType.Contains(DeviceType))
                        maxSensCount = 4;
                    else if (NormalPanelDeviceTypeList.TorsatecTouchButtonPanelWith6ChannelDeviceType.Contains(DeviceType))
                        maxSensCount = 6;
                }
                else if (HotelACPanelDeviceTypeList.mintHotelNewACDeviceType3.Contains(DeviceType))
                {
                    maxSensCount = 5;
                }
                else if (DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType))
                {
                    maxSensCount = MaxKey;
                    if (DoorbellDeviceTypeList.minDoorBellSpecialColorDeviceType.Contains(DeviceType))
                        maxSensCount = 4;
                    else if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3081.Contains(DeviceType) || DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3082.Contains(DeviceType) || DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3077.Contains(DeviceType))
                        maxSensCount = 3;
                }
                else if (HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
                {
                    if (HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3076.Contains(DeviceType) || HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3078.Contains(DeviceType) || HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3080.Contains(DeviceType))
                        maxSensCount = 3;
                    else if (HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3085.Contains(DeviceType))
                        maxSensCount = 4;
                }

                // A null buffer sends the request with no payload.
                byte[] b = null;
                if (HDLUDP.AddBufToSndList(ref b, 57680, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    for (int i = 0; i < maxSensCount; i++)
                    {
                        // With default config every key gets 80 instead of a reply byte.
                        if (isReadDefaultConfig) SensitivityList.Add(80);
                        else
                        {
                            // Key i is read from byte 25 + i only when the reply reaches it, so
                            // the list can end shorter than maxSensCount.
                            if (b.Length > 25 + i)
                                SensitivityList.Add(b[25 + i]);
                        }
                    }
                    isSaveSensitivity = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// Sends when allPage is requested or isSaveSensitivity is set.
        /// </summary>
        public bool SaveTouchPanelSensitivity(DeviceReadPageDefine PageIndex)
        {
            if (NormalPanelDeviceTypeList.NormalTouchButtonPanelDeviceType.Contains(DeviceType) 
                || HotelACPanelDeviceTypeList.mintHotelACDeviceTypeWithSensitivity.Contains(DeviceType) || (DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutColor.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutSensitivity.Contains(DeviceType))
                || HotelCardReaderDeviceTypeList.RENVETOHasColorSettingAndRGBDeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.allPage || isSaveSensitivity)
                {
                    // One byte per key, in list order; the payload length is whatever count the
                    // read produced.
                    var b = new byte[SensitivityList.Count];
                    SensitivityList.CopyTo(b, 0);
                    // A failed send returns false and leaves the pending flag set.
                    if (HDLUDP.AddBufToSndList(ref b, 57682, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        isSaveSensitivity = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }

            return true;
        }
        #endregion
        #region 日语面板语言
        /// <summary>
        /// Applies to FZ DLP panels and every hotel AC type.
        /// </summary>
        public bool ReadFZPanelLanguage()
        {
            //日语面板语言
            if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType) || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType))
            {
                //FZ
                byte[] result = null;
                if (HDLUDP.AddBufToSndList(ref result, 58486, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP,
                    this, false))
                {
                    // The language choice is the single byte at offset 25.
                    FZLanguageChoose = result[25];
                    isSaveFZLanguageChoose = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            return true;
        }

        /// <summary>
        /// Takes no page argument, so it sends whenever the type matches.
        /// </summary>
        public bool SaveFZPanelLanguage()
        {
            if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType) || HotelACPanelDeviceTypeList.mintHotelACDeviceType.Contains(DeviceType))
            {
                //FZ
                var b = new byte[] { FZLanguageChoose };
                if (HDLUDP.AddBufToSndList(ref b, 58488, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this,
                    false))
                {
                    isSaveFZLanguageChoose = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            return true;
        }
        #endregion
        #region 温度场景链接

        /// <summary>
        /// The list is cleared first; a type outside the gate ends with an empty list and returns
        /// true.
        /// </summary>
        public bool ReadShortcutLink()
        {
            ShortcutLink.Clear();
            if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(DeviceType))
            {
                // Page 0 of the colour read command carries the shortcut links rather than
                // colours.
                var b = new byte[] { 0 };
                if (HDLUDP.AddBufToSndList(ref b, 6540, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // Up to eight links from bytes 26 to 33, each added only when the reply
                        // reaches it.
                        if (b.Length > 26+i) ShortcutLink.Add(b[26 + i]);
                    }
                    isSaveShortcutLink = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }

            return true;
        }
        public bool SaveShortcutLink()
        {
            if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(DeviceType))
            {
                // Byte 0 stays 0 to select page 0; links fill bytes 1 to 8, and fewer links leave
                // trailing zeros.
                var b = new byte[9];
                ShortcutLink.CopyTo(b, 1);
                if (HDLUDP.AddBufToSndList(ref b, 6542, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    isSaveShortcutLink = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            return true;
        }
        #endregion
        #region 温度广播按键使能
        /// <summary>
        /// No device-type gate: every panel type issues this request.
        /// </summary>
        public bool ReadPageEnableList()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 57644, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                PageEnableList.Clear();
                // Default config reads 20 bytes from offset 25 and then sets all of them to 1, so
                // every page ends enabled.
                if (isReadDefaultConfig)
                {
                    for (var i = 0; i < 20; i++)
                    {
                        PageEnableList.Add(b[25+i]);
                    }
                    for (int i = 0; i < PageEnableList.Count; i++)
                    {
                        PageEnableList[i] = 1;
                    }
                }
                else {
                    // The count is byte 16 minus 11; a value of 31 gives 20 entries from bytes 25
                    // to 44.
                    for (var i = 0; i < b[16] - 11; i++)
                    {
                        PageEnableList.Add(b[25 + i]);
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            // Reached only on success, since the failure branch returns first.
            isSavePageEnableList = false;
            return true;
        }

        /// <summary>
        /// Sends the whole list, one byte per page, with no dirty-flag check.
        /// </summary>
        public bool SavePageEnableList()
        {
            var b = new byte[PageEnableList.Count];
            PageEnableList.CopyTo(b, 0);
            if (HDLUDP.AddBufToSndList(ref b, 57646, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            isSavePageEnableList = false;
            return true;
        }
        #endregion
        #region 温度广播
        public bool ReadTemperatureUnit()
        {
            byte[] b = null;
            // The temperature calls use an overload that takes an extra boolean before DeviceIP.
            if (HDLUDP.AddBufToSndList(ref b, 57632, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP,
                this, false))
            {
                // The unit is the single byte at offset 25.
                TemperatureUnit = b[25];
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            isSaveTemperatureUnit = false;
            return true;
        }
        public bool SaveTemperatureUnit()
        {
            var b = new byte[] { TemperatureUnit };
            if (HDLUDP.AddBufToSndList(ref b, 57634, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP,
                this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            isSaveTemperatureUnit = false;
            return true;
        }
        /// <summary>
        /// Sends the same command as ReadBroadcastTemperature but keeps only byte 29.
        /// </summary>
        public bool ReadCurrentTemperature()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 57592, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP,
                this, false))
            {
                CurrentBroadcastTemperature = b[29];
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// A failed read still returns true; the failure is reported only through
        /// isHasBroadcastTemperature.
        /// </summary>
        public bool ReadBroadcastTemperature()
        {
            byte[] b = null;
            if (HDLUDP.AddBufToSndList(ref b, 57592, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP,
                this, false))
            {
                // Reply layout: 25 enable, 26 and 27 passed together to
                // SetAllDeviceBroadcastTemperature, 28 compensation, 29 current temperature.
                BroadcastEnable = b[25];
                SetAllDeviceBroadcastTemperature(b[26], b[27]);
                BroadcastCompensation = b[28];
                // Applied after byte 28 is read, so with default config the compensation is always
                // 10.
                if (isReadDefaultConfig) BroadcastCompensation = 10;
                CurrentBroadcastTemperature = b[29];
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                // Callers must check this flag; the return value cannot show the failure.
                isHasBroadcastTemperature = false;
            }

            return true;
        }
        #endregion
    }
}

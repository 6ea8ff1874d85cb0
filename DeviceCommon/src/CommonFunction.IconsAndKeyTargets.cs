/*
 * Converts between bitmaps and packed one-bit-per-pixel display bytes, and binds control targets
 * to a button's key-target list. ImageToByte maps each pixel to 0 or 1 using one of several scan
 * orders and thresholds, then packs every eight values into a byte, lowest bit first. ByteToImage
 * reverses two of those layouts, chosen by device type. AddFunctionToKey either keeps one fixed
 * target for simple button modes, or takes bind entries from GetTargetBindInfo and passes each to
 * SetKeyTargetIDAndParam, which reuses an invalid slot or takes the lowest free ID in the button's
 * range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    public partial class CommonFunction
    {
        private static long LastTime = 0;//final full screen display string instruction send time

        /// <summary>
        /// convert image to byte array
        /// </summary>
        /// <param name="pic">pic</param>
        /// <param name="bytType">0: Text screen; 1: Full screen graphic mode 128x64; 2: Full screen graphics mode 128x32; 3: icons; 4: From left to right, from top to bottom; 5: Full screen graphic mode 128x128</param>
        /// <returns></returns>
        public static byte[] ImageToByte(Bitmap pic, byte bytType)
        {
            if (pic == null)
            {
                return null;
            }
            // Pixels are read from this copy; the polarity probes in modes 1 to 4 read the source
            // image instead.
            Bitmap bitmap = new Bitmap((Image)pic.Clone());
            // One entry per pixel, each holding 0 or 1 until packing. With any bytType outside 0
            // to 5 no branch runs, so the result is W*H/8 zero bytes.
            byte[] array = new byte[pic.Width * pic.Height];
            if (bytType == 0)//Text screen
            {
                for (int i = 0; i < pic.Height; i++)
                {
                    for (int j = 0; j < pic.Width; j++)
                    {
                        byte b = 0;
                        // Gray pixels no brighter than 220 count as ink, so (200,200,200) gives 1
                        // but pure white falls through to the next test and gives 0. (0,200,0)
                        // gives 0, and (100,50,50) reaches the final else and gives 1.
                        if (bitmap.GetPixel(j, i).R == bitmap.GetPixel(j, i).G && bitmap.GetPixel(j, i).G == bitmap.GetPixel(j, i).B && bitmap.GetPixel(j, i).R <= 220)
                        {
                            b = 1;
                        }
                        else if (bitmap.GetPixel(j, i).R > 120 || bitmap.GetPixel(j, i).R == 0 && bitmap.GetPixel(j, i).G > 125)
                        {
                            b = 0;
                        }
                        else
                        {
                            b = 1;
                        }
                        array[i * pic.Width + j] = b;
                    }
                }
            }
            #region 128X64 and 128X32 Full screen figures
            else if (bytType == 1 || bytType == 2)
            {
                int num2 = 0;
                int num3 = 0xFF;
                // Pixel (3,3) of the source sets the polarity, so the image must be at least 4x4
                // or GetPixel throws.
                Color pixel = pic.GetPixel(3, 3);//to separate negative and positive, much about line vertical, left and right column 3 is not essential
                // A weighted brightness of 230 or more marks a light background (255). Anything
                // darker marks a dark background (0), which changes the threshold
                // GetIconBinaryFromPixel uses.
                if ((int)((double)pixel.R * 0.2125 + (double)pixel.G * 0.7194 + (double)pixel.B * 0.0721) >= 230)
                {
                    num3 = 255;
                }
                else
                {
                    num3 = 0;
                }
                // The left half of every row is emitted first, top to bottom. For a 128-wide
                // image, bytes 0..(64*H/8-1) hold only columns 0 to 63.
                for (int i = 0; i < pic.Height; i++) // Notice: first half of the screen is forward delineation, the latter half is the reverse
                {
                    for (int j = 0; j < pic.Width / 2; j++)
                    {
                        Color pixel2 = bitmap.GetPixel(j, i);
                        array[num2] = GetIconBinaryFromPixel(pixel2, num3);
                        num2++;
                    }
                }
                // The right half follows in the same row order, continuing the shared counter
                // num2.
                for (int i = 0; i < pic.Height; i++) // Notice: first half of the screen is forward delineation, the latter half is the reverse
                {
                    for (int j = pic.Width / 2; j < pic.Width; j++)
                    {
                        Color pixel2 = bitmap.GetPixel(j, i);
                        array[num2] = GetIconBinaryFromPixel(pixel2, num3);
                        num2++;
                    }
                }
            }
            #endregion
            #region Bit icon
            else if (bytType == 3)//Icons, each modulo 8 bits
            {
                int num4 = 0;//array字节计数
                int num5 = 0xFF;//phosphor characters, or white word black picture
                Color pixel3 = pic.GetPixel(3, 3);//To separate negative and positive, much about line vertical, left and right column 3 is not essential
                if ((int)((double)pixel3.R * 0.2125 + (double)pixel3.G * 0.7194 + (double)pixel3.B * 0.0721) >= 230)
                {
                    num5 = 255;
                }
                else
                {
                    num5 = 0;
                }
                // Rows are taken in bands of eight. Inside a band, each column's eight pixels are
                // stored top to bottom, so after packing one byte is one column slice, with the
                // top pixel in bit 0. Rows past the last whole band stay 0.
                for (int i = 0; i < pic.Height / 8; i++)//行
                {
                    for (int j = 0; j < pic.Width; j++)//列
                    {
                        for (int k = 0; k < 8; k++)//128(width)Bytes
                        {
                            Color pixelTmp = bitmap.GetPixel(j, k + i * 8);
                            array[num4] = GetIconBinaryFromPixel(pixelTmp, num5);
                            num4++;
                        }
                    }
                }
            }
            #endregion
            #region 4: From left to right, from top to bottom; 5: Full screen of 128X128
            else if (bytType == 4)//4:从左到右，从上到下
            {
                int num6 = 0;//array字节计数
                int num7 = 0xFF;//磷光字符，或白底黑图
                Color pixel4 = pic.GetPixel(3, 3);//to separate negative and positive, much about line vertical, left and right column 3 is not essential
                if ((int)((double)pixel4.R * 0.2125 + (double)pixel4.G * 0.7194 + (double)pixel4.B * 0.0721) >= 230)
                {
                    num7 = 255;
                }
                else
                {
                    num7 = 0;
                }
                // Column-major order: each column is stored top to bottom before the next one, so
                // packed bytes run down columns and can cross column boundaries when the height is
                // not a multiple of 8.
                for (int m = 0; m < pic.Width; m++)//column
                {
                    for (int n = 0; n < pic.Height; n++)//line
                    {
                        Color pixelTmpN = bitmap.GetPixel(m, n);
                        array[num6] = GetIconBinaryFromPixel(pixelTmpN, num7);
                        num6++;
                    }
                }
            }
            else if (bytType == 5)//5:128X128全屏图形模式:从上向下8行为一组，每组顺序从左到右
            {
                // Same band-and-column order as mode 3, but with a fixed threshold and no polarity
                // probe.
                for (int m = 0; m < pic.Height / 8; m++)
                {
                    for (int n = 0; n < pic.Width; n++)
                    {
                        for (int k = 0; k < 8; k++)
                        {
                            byte b = 0;
                            // Only pure-red-channel 255 counts as background. Any other red value,
                            // even 254, becomes ink.
                            if (bitmap.GetPixel(n, m * 8 + k).R != 255)
                            {
                                b = 1;
                            }
                            else
                            {
                                b = 0;
                            }
                            // The index is computed directly. With width 128, band m=1, column
                            // n=2, k=3 gives 1024+16+3=1043, which is bit 3 of output byte 130.
                            array[m * pic.Width * 8 + n * 8 + k] = b;
                        }
                    }
                }
            }
            #endregion
            // Integer division drops up to seven trailing pixel values when W*H is not a multiple
            // of 8.
            byte[] array2 = new byte[array.Length / 8];
            for (int k = 0; k < array2.Length; k++)
            {
                // The first value of each group of eight goes to bit 0 and the eighth to bit 7.
                // Values 1,0,0,0,0,0,0,1 pack to 0x81 = 129.
                int num8 = (int)(array[k * 8] + (array[k * 8 + 1] << 1) + (array[k * 8 + 2] << 2) + (array[k * 8 + 3] << 3) + (array[k * 8 + 4] << 4) + (array[k * 8 + 5] << 5) + (array[k * 8 + 6] << 6) + ((int)array[k * 8 + 7] << 7));
                array2[k] = (byte)num8;
            }
            return array2;
        }

        /// <summary>
        /// Maps a pixel's red channel to 1 (ink) or 0. With blnVert 0x00 the cut is R&lt;36. With
        /// 0xFF it is R&lt;219, so R=100 gives 0 on a dark background but 1 on a light one.
        /// </summary>
        private static byte GetIconBinaryFromPixel(Color c, int blnVert)
        {
            int num = -1;
            if (blnVert == 0x00)
            {
                if (c.R < 36)
                {
                    num = 1;//black
                }
                else
                {
                    num = 0; //white
                }
            }
            else if (blnVert == 0xFF)
            {
                if (c.R < blnVert - 36)
                {
                    num = 1;//black
                }
                else
                {
                    num = 0;//white
                }
            }
            return (byte)num;
        }

        /// <summary>
        /// Picture restore byte data
        /// </summary>
        /// <param name="bytImage">原始数据</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Bitmap ByteToImage(byte[] bytImage, int width, int height, int intDeviceType)
        {
            if (bytImage == null)
            {
                return null;
            }
            // Pixels that no branch below writes keep the bitmap's default zero (transparent)
            // value. For device types outside both lists, the whole image stays that way.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
            // These device types use horizontal bytes: each byte covers eight neighbouring pixels
            // of one row, laid out in two passes over the same rows.
            if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(intDeviceType) || DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(intDeviceType) || DLPPanelDeviceTypeList.RENVETO3PLCDDLP.Contains(intDeviceType))
            {
                int num = 0; //Array bytes counted
                for (int i = 0; i < height; i++)//行
                {
                    // Each row takes width/16 bytes. For width 128 that is 8 bytes, covering x = 0
                    // to 63 in the first pass.
                    for (int j = 0; j < width / 16; j++)//列
                    {
                        // Bytes beyond the end of the input are skipped, so a short array leaves
                        // the remaining pixels unset instead of throwing.
                        if (num < bytImage.Length)
                        {
                            byte b = bytImage[num];
                            for (int k = 0; k < 8; k++)//128(width)Bytes
                            {
                                // Bit k of the byte, as reported by GetBit, goes to x = j*8+k. Set
                                // bits draw black and clear bits draw white.
                                if (GetBit(b, k) == 1)
                                {
                                    bitmap.SetPixel(j * 8 + k, i, Color.Black); //black
                                }
                                else
                                {
                                    bitmap.SetPixel(j * 8 + k, i, Color.White);//white
                                }
                            }
                            num += 1;
                        }
                    }
                }
                // The second pass continues from where num stopped, reading the next
                // height*(width/16) bytes for the other half of the picture.
                for (int j = 0; j < height; j++)//行
                {
                    for (int k = 0; k < width / 16; k++)//列
                    {
                        if (num < bytImage.Length)
                        {
                            byte b = bytImage[num];
                            for (int l = 0; l < 8; l++)//128(width)Bytes
                            {
                                if (GetBit(b, l) == 1)
                                {
                                    // Columns are shifted right by 40. With width 128, byte k=0
                                    // bit 0 lands at x=40 and the last bit at x=103.
                                    bitmap.SetPixel(k * 8 + l + 40, j, Color.Black); //black
                                }
                                else
                                {
                                    bitmap.SetPixel(k * 8 + l + 40, j, Color.White);//white
                                }
                            }
                            num += 1;
                        }
                    }
                }
            }
            else if (DLPPanelDeviceTypeList.minDLPWithNewWindDeviceType.Contains(intDeviceType))
            {
                // Vertical-byte layout, matching ImageToByte modes 3 and 5: bands of eight rows,
                // one byte per column, with bit k drawn at row i*8+k.
                int num = 0; //Array bytes counted
                for (int i = 0; i < height / 8; i++)//行
                {
                    for (int j = 0; j < width; j++)//列
                    {
                        if (bytImage.Length > num)
                        {
                            byte b = bytImage[num];
                            for (int k = 0; k < 8; k++)//128(width)Bytes
                            {
                                if ((b & (1 << k)) == (1 << k))
                                {
                                    bitmap.SetPixel(j, i * 8 + k, Color.Black);  //black
                                }
                                else
                                {
                                    bitmap.SetPixel(j, i * 8 + k, Color.White);//white
                                }
                            }
                            num += 1;
                        }
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Increases the key value of the function
        /// </summary>
        public static bool AddFunctionToKey(ProjectStruct ProjectStructTmp, DeviceBasic PanelBasicTmp, ControlTargets.TargetValueEnum TargetValueEnumTmp, ButtonBasic temp, DeviceBasic DeviceTmp, FunctionBasic FunctionTmp, CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp, int TargetModeType, bool isPasteTarget = false, ControlTargets PasteTmp = null)
        {
            // The ID range is read with the caller's mode before the E000 override below resets
            // it, so the range always reflects the original mode.
            byte bytStar = temp.GetTargetIDRange1(PanelBasicTmp.DeviceType, TargetModeType);
            byte bytEnd = temp.GetTargetIDRange2(PanelBasicTmp.DeviceType, TargetModeType);
            if (IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(PanelBasicTmp.DeviceType))
            {
                TargetModeType = 0;
            }
            // The simple-mode branch keeps a single target per button. Dry contacts qualify by
            // their own simple-mode list. Panels qualify by the shared list, or by mode 10 when
            // the target mode is 0, but only if they are not in the multifunction metal list.
            if (((PanelBasicTmp as DryContact != null) && (PanelBasicTmp as DryContact).SimpleModeList.Contains(temp.Mode)) || (PanelBasicTmp as PanelBasic != null && (PanelBasic.SimpleModeList.Contains(temp.Mode) || (temp.Mode == 10 && TargetModeType == 0)) && (!MatalMultiFunctionDeviceTypeList.AllMatalMultiFunctionDeviceTypeList.Contains(PanelBasicTmp.DeviceType))))//A single function mode of 124 buttons needs to be added to a single function
            {
                bool isNeedNewCMD = true;
                ControlTargets cmdTemp = null;
                // Searches for the existing single target to reuse. A panel uses ID 1. An
                // E000-command dry contact uses the first target with ID bytStar. Other dry
                // contacts also require FunctionID 1.
                if (temp.KeyTargets.Count > 0)
                {
                    if (PanelBasicTmp as PanelBasic != null)
                    {
                        if (temp.KeyTargets.Where(p => p.ID == 1).Count() > 0)
                        {
                            isNeedNewCMD = false;
                            cmdTemp = temp.KeyTargets.Where(p => p.ID == 1).FirstOrDefault();
                        }
                    }
                    else if (PanelBasicTmp as DryContact != null)
                    {
                        if (IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(PanelBasicTmp.DeviceType))
                        {
                            for (int i = 0; i < temp.KeyTargets.Count; i++)
                            {
                                if (temp.KeyTargets[i].ID == bytStar)
                                {
                                    isNeedNewCMD = false;
                                    cmdTemp = temp.KeyTargets[i];
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < temp.KeyTargets.Count; i++)
                            {
                                if (temp.KeyTargets[i].ID == bytStar && temp.KeyTargets[i].FunctionID == 1)
                                {
                                    isNeedNewCMD = false;
                                    cmdTemp = temp.KeyTargets[i];
                                    break;
                                }
                            }
                        }

                    }
                }

                // On paste, the pasted object becomes the target when nothing is reused. Otherwise
                // its content is copied into the existing target, so the existing object and its
                // place in KeyTargets stay the same.
                if (isPasteTarget)
                {
                    if (cmdTemp == null)
                    {
                        cmdTemp = PasteTmp;
                    }
                    else
                    {
                        ControlTargets.SetPasteTargetToDevice(cmdTemp, PasteTmp);
                    }
                }
                else
                {
                    if (cmdTemp == null)
                    {
                        // The new target carries the project GUID and the function GUID, or
                        // Guid.Empty when no function is given.
                        cmdTemp = new ControlTargets(PanelBasicTmp.ProjectGuid, FunctionTmp == null ? Guid.Empty : FunctionTmp.FunctionGuid);
                    }
                    // Only the first bind entry is applied in this mode. With an empty list, a new
                    // target is still added below, without SetTargetInfo.
                    List<TargetBindInfo> TargetBindInfoListTmp = GetTargetBindInfo(ProjectStructTmp, DeviceTmp, FunctionTmp);
                    if (TargetBindInfoListTmp.Count > 0)
                    {
                        cmdTemp.SetTargetInfo(TargetBindInfoListTmp[0].DeviceBasicTmp, PanelBasicTmp, TargetBindInfoListTmp[0].FunctionBasicTmp, TargetBindInfoListTmp[0].PanelControEnumTmp, TargetValueEnumTmp, TargetBindInfoListTmp[0].isSetParam, TargetBindInfoListTmp[0].bytParam, false);
                    }
                }

                // The ID is set only on a newly made target. A reused target keeps its ID and is
                // not added again.
                if (isNeedNewCMD)
                {
                    if (PanelBasicTmp as PanelBasic != null)
                    {
                        cmdTemp.ID = 1;
                    }
                    else if (PanelBasicTmp as DryContact != null)
                    {
                        // A dry contact's single target takes the start of its ID range, with
                        // function ID 1.
                        cmdTemp.ID = bytStar;
                        cmdTemp.FunctionID = 1;
                        // For the listed RCU, hotel host, MS04 and non-E000 IOU device types, the
                        // new target is flagged with isNeedChangeType.
                        if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(PanelBasicTmp.DeviceType) || (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(PanelBasicTmp.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(PanelBasicTmp.DeviceType)) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(PanelBasicTmp.DeviceType) || DryContactDeviceType.MS04NormalDeviceTypeList.Contains(PanelBasicTmp.DeviceType))
                        {
                            cmdTemp.isNeedChangeType = true;
                        }
                    }
                    temp.KeyTargets.Add(cmdTemp);
                }
                // The simple-mode branch returns false whether or not a target was added. The
                // multi-target branch returns true when it binds targets and does not paste.
                return false;
            }
            else
            {
                // A paste goes through the slot search once, with no device or function, and
                // returns whether a slot was found.
                if (isPasteTarget)
                {
                    return SetKeyTargetIDAndParam(PanelBasicTmp, TargetValueEnumTmp, temp, bytStar, bytEnd, null, null, PanelControEnumTmp, false, 0, TargetModeType, PasteTmp, isPasteTarget);
                }
                else
                {
                    List<TargetBindInfo> TargetInfoListTmp = GetTargetBindInfo(ProjectStructTmp, DeviceTmp, FunctionTmp);
                    // Bind entries are applied in order until one finds no free slot. Later
                    // entries are then dropped, yet the method still returns true.
                    foreach (TargetBindInfo item in TargetInfoListTmp)
                    {
                        if (!SetKeyTargetIDAndParam(PanelBasicTmp, TargetValueEnumTmp, temp, bytStar, bytEnd, item.DeviceBasicTmp, item.FunctionBasicTmp, item.PanelControEnumTmp, item.isSetParam, item.bytParam, TargetModeType))
                        {
                            break;
                        }
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Expands a device and function into one bind entry per enabled control target. An AC or
        /// FH function gives one entry per set bit in TargetChooseBitEnable. A target template
        /// gives entries for each bound function that resolves to a device, expanding bound AC or
        /// FH functions by the binding's own bit mask. Any other function, or null, gives one entry
        /// with the Invalid enum when DeviceTmp is not null.
        /// </summary>
        public static List<TargetBindInfo> GetTargetBindInfo(ProjectStruct ProjectStructTmp, DeviceBasic DeviceTmp, FunctionBasic FunctionTmp)
        {
            List<TargetBindInfo> TargetInfoListTmp = new List<TargetBindInfo>();

            CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnum = CommonEnum.InvalidFunctionAndTargetAddDefine.Invalid;
            // Outer loop count: the AC or FH target-type table length, the template's binding
            // count, or 1.
            int loopCout = 1;
            bool isSetParam = false;
            int bytParam = 0;
            if (FunctionTmp != null)
            {
                if (FunctionTmp as ACCommon != null)
                {
                    loopCout = CsConst.ArayACPanelControlTargetType.Length;
                }
                else if (FunctionTmp as FHFunctionBasic != null)
                {
                    loopCout = CsConst.ArayFHPanelControlTargetType.Length;
                }
                else if (FunctionTmp as TargetTemplate != null)
                {
                    loopCout = (FunctionTmp as TargetTemplate).BindFunctionGuidList.Count;
                }
            }

            // Holds the function actually bound for the current entry. For templates it is
            // replaced by each binding's function, and it is not reset between iterations.
            FunctionBasic FunctionTmp1 = FunctionTmp;
            for (byte b = 1; b <= loopCout; b++)
            {
                // The parameters are reset each pass, so a non-template entry never carries a
                // template binding's parameter.
                isSetParam = false;
                bytParam = 0;
                byte bytLoopCount = 1;
                BindFunctionInTargetTemplate BindFunctionGuidTmp = null;

                if (FunctionTmp != null)
                {
                    if (FunctionTmp as TargetTemplate != null)
                    {
                        // Binding b-1 is resolved against the project's device list. When no
                        // device matches, DeviceTmp becomes null and this binding gives no entry.
                        BindFunctionGuidTmp = (FunctionTmp as TargetTemplate).BindFunctionGuidList[b - 1];
                        DeviceTmp = ProjectStructTmp.myDeviceList.Where(p => p.DeviceGuid == BindFunctionGuidTmp.DeviceGuid).FirstOrDefault();
                        if (DeviceTmp != null)
                        {
                            if (BindFunctionGuidTmp.FunctionGuid != Guid.Empty)
                            {
                                FunctionTmp1 = DeviceTmp.GetFunctionBasicByGuid(BindFunctionGuidTmp.FunctionGuid.ToString());
                            }
                            PanelControEnum = BindFunctionGuidTmp.PanelControEnumTmp;

                            isSetParam = true;
                            bytParam = BindFunctionGuidTmp.Param1;

                            // A bound AC or FH function widens the inner loop to every target type
                            // in its table, filtered below by the binding's own bit mask.
                            if (FunctionTmp1 != null && (FunctionTmp1 as ACCommon != null || FunctionTmp1 as FHFunctionBasic != null))
                            {
                                if (FunctionTmp1 as ACCommon != null)
                                {
                                    bytLoopCount = Convert.ToByte(CsConst.ArayACPanelControlTargetType.Length);
                                }
                                else if (FunctionTmp1 as FHFunctionBasic != null)
                                {
                                    bytLoopCount = Convert.ToByte(CsConst.ArayFHPanelControlTargetType.Length);
                                }
                            }
                        }
                    }
                    else if (FunctionTmp as ACCommon != null)
                    {
                        // An AC target type is skipped when its bit in the function's mask is
                        // clear. Bits 0 and 2 set give two entries, using table slots 0 and 2.
                        if (GetBit(FunctionTmp.TargetChooseBitEnable, b - 1) == 0)
                        {
                            continue;
                        }
                        PanelControEnum = (CommonEnum.InvalidFunctionAndTargetAddDefine)CsConst.ArayACPanelControlTargetType[b - 1];
                    }
                    else if (FunctionTmp as FHFunctionBasic != null)
                    {
                        if (GetBit(FunctionTmp.TargetChooseBitEnable, b - 1) == 0)
                        {
                            continue;
                        }
                        PanelControEnum = (CommonEnum.InvalidFunctionAndTargetAddDefine)CsConst.ArayFHPanelControlTargetType[b - 1];
                    }
                }
                if (DeviceTmp != null)
                {
                    // This runs once except for template bindings to AC or FH functions. For
                    // those, each enabled type takes its parameter from ChooseBitParam when that
                    // array is long enough, and otherwise keeps the binding's Param1.
                    for (int i = 1; i <= bytLoopCount; i++)
                    {
                        if (FunctionTmp != null && (FunctionTmp as TargetTemplate != null) && BindFunctionGuidTmp != null)
                        {
                            if (FunctionTmp1 != null && (FunctionTmp1 as ACCommon != null || FunctionTmp1 as FHFunctionBasic != null))
                            {
                                if (FunctionTmp1 as ACCommon != null)
                                {
                                    if (GetBit(BindFunctionGuidTmp.TargetChooseBitEnable, i - 1) == 1)
                                    {
                                        if (BindFunctionGuidTmp.ChooseBitParam.Length > i - 1)
                                        {
                                            bytParam = BindFunctionGuidTmp.ChooseBitParam[i - 1];
                                        }
                                        PanelControEnum = (CommonEnum.InvalidFunctionAndTargetAddDefine)CsConst.ArayACPanelControlTargetType[i - 1];
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else if (FunctionTmp1 as FHFunctionBasic != null)
                                {
                                    if (GetBit(BindFunctionGuidTmp.TargetChooseBitEnable, i - 1) == 1)
                                    {
                                        if (BindFunctionGuidTmp.ChooseBitParam.Length > i - 1)
                                        {
                                            bytParam = BindFunctionGuidTmp.ChooseBitParam[i - 1];
                                        }
                                        PanelControEnum = (CommonEnum.InvalidFunctionAndTargetAddDefine)CsConst.ArayFHPanelControlTargetType[i - 1];
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        // Each entry copies the current loop values, so entries from one binding
                        // share its device and function but differ in enum and parameter.
                        TargetBindInfo infoTmp = new TargetBindInfo();
                        infoTmp.PanelControEnumTmp = PanelControEnum;
                        infoTmp.DeviceBasicTmp = DeviceTmp;
                        infoTmp.FunctionBasicTmp = FunctionTmp1;
                        infoTmp.bytParam = bytParam;
                        infoTmp.isSetParam = isSetParam;
                        TargetInfoListTmp.Add(infoTmp);
                    }
                }
            }
            return TargetInfoListTmp;
        }

        /// <summary>
        /// Finds a slot for one target in the button's [bytStar, bytEnd] range, fills it, and adds
        /// it to KeyTargets unless an equal target already exists. It returns false only when no
        /// invalid slot can be reused and the range already holds the maximum count. It returns
        /// true otherwise, including when the duplicate check skips the add.
        /// </summary>
        private static bool SetKeyTargetIDAndParam(DeviceBasic PanelBasicTmp, ControlTargets.TargetValueEnum TargetValueEnumTmp, ButtonBasic temp, byte bytStar, byte bytEnd, DeviceBasic DeviceTmp, FunctionBasic FunctionItem, CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp, bool isSetParam, int bytParam, int TargetModeType, ControlTargets PasteTmp = null, bool isPasteTarget = false)
        {
            bool isNeedNewCMD = true;
            ControlTargets cmd = null;
            // A fresh target is built only when not pasting. On paste, cmd stays null unless an
            // invalid slot is reused below.
            if (!isPasteTarget)
            {
                cmd = new ControlTargets(PanelBasicTmp.ProjectGuid, FunctionItem == null ? Guid.Empty : FunctionItem.FunctionGuid);
            }
            if (PanelBasicTmp as DryContact != null)
            {
                // For a dry contact, the first invalid target in range with the same function ID
                // is reused in place, and it keeps its ID.
                if (temp.KeyTargets.Where(p => p.isValidTarget == false && p.ID >= bytStar && p.ID <= bytEnd && p.FunctionID == TargetModeType).Count() > 0)
                {
                    isNeedNewCMD = false;
                    cmd = temp.KeyTargets.Where(p => p.isValidTarget == false && p.ID >= bytStar && p.ID <= bytEnd && p.FunctionID == TargetModeType).FirstOrDefault();
                }
                else
                {
                    // The capacity check uses GetMaxCount with mode 0, while the count only
                    // includes targets in the current mode.
                    int iCurKeyTargetCounts = temp.KeyTargets.Where(p => p.ID >= bytStar && p.ID <= bytEnd && p.FunctionID == TargetModeType).Count();
                    if (iCurKeyTargetCounts >= temp.GetMaxCount(PanelBasicTmp.DeviceType, 0))
                    {
                        return false;
                    }
                    // The lowest ID in range not used by this mode is chosen. With range 1..4 and
                    // IDs {1,2,4} in use, the target gets ID 3. On paste with cmd null, the ID is
                    // written onto PasteTmp.
                    List<int> ListTmp = temp.KeyTargets.Where(p => p.ID >= bytStar && p.ID <= bytEnd && p.FunctionID == TargetModeType).ToList().Select(p => p.ID).ToList();
                    for (byte ID = bytStar; ID <= bytEnd; ID++)
                    {
                        if (!ListTmp.Contains(ID))
                        {
                            (cmd ?? PasteTmp).ID = ID;
                            break;
                        }
                    }
                }
            }
            else if (PanelBasicTmp as PanelBasic != null)
            {
                // A panel reuses any invalid target in range, with no function-ID filter. Its new
                // ID is chosen later by SetCMDID.
                if (temp.KeyTargets.Where(p => p.isValidTarget == false && p.ID >= bytStar && p.ID <= bytEnd).Count() > 0)
                {
                    isNeedNewCMD = false;
                    cmd = temp.KeyTargets.Where(p => p.isValidTarget == false && p.ID >= bytStar && p.ID <= bytEnd).FirstOrDefault();
                }
                else
                {
                    int iCurKeyTargetCounts = temp.KeyTargets.Where(p => p.ID >= bytStar && p.ID <= bytEnd).Count();
                    // Unlike the dry-contact branch, the panel limit is queried with the caller's
                    // mode.
                    if (iCurKeyTargetCounts >= temp.GetMaxCount(PanelBasicTmp.DeviceType, TargetModeType))
                    {
                        return false;
                    }
                }
            }

            if (isPasteTarget)
            {
                if (cmd == null)
                {
                    // On paste, a missing reusable slot means the pasted object itself is added,
                    // with the free ID chosen above for a dry contact.
                    cmd = PasteTmp;
                }
                else
                {
                    ControlTargets.SetPasteTargetToDevice(cmd, PasteTmp);
                }
            }
            else
            {
                // Non-paste calls always reach this point with a non-null cmd, either fresh or
                // reused.
                cmd.SetTargetInfo(DeviceTmp, PanelBasicTmp, FunctionItem, PanelControEnumTmp, TargetValueEnumTmp, isSetParam, bytParam, false);
            }
            // Reused slots are already in KeyTargets, so only new targets go through ID assignment
            // and the duplicate check.
            if (isNeedNewCMD)
            {
                if (PanelBasicTmp as DryContact != null)
                {
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(PanelBasicTmp.DeviceType) || DryContactDeviceType.MS04NormalDeviceTypeList.Contains(PanelBasicTmp.DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(PanelBasicTmp.DeviceType) || (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(PanelBasicTmp.DeviceType) && !IOUDeviceTypeList.IOUDeviceTypeUseE000CMD.Contains(PanelBasicTmp.DeviceType)))
                    {
                        cmd.isNeedChangeType = true;
                    }

                    cmd.FunctionID = (byte)TargetModeType;
                    // A dry-contact target is added only if no target in range with the same mode
                    // already has the same device GUID, type and all four parameters. A duplicate
                    // is silently dropped.
                    if (temp.KeyTargets.Where(p => (p.ID >= bytStar && p.ID <= bytEnd && p.FunctionID == TargetModeType && p.TargetDeviceGuid == cmd.TargetDeviceGuid && p.Type == cmd.Type && p.Param1 == cmd.Param1 && p.Param2 == cmd.Param2 && p.Param3 == cmd.Param3 && p.Param4 == cmd.Param4)).Count() <= 0)
                        temp.KeyTargets.Add(cmd);
                }
                else if (PanelBasicTmp as PanelBasic != null)
                {
                    // The panel ID is chosen here, after SetTargetInfo, from the IDs in use at
                    // this moment.
                    SetCMDID(temp, bytStar, bytEnd, cmd);

                    // An ID of 0 means SetCMDID found no free ID and the target did not already
                    // hold a nonzero ID. The panel duplicate test then compares subnet and device
                    // IDs instead of the device GUID.
                    if (cmd.ID != 0 && temp.KeyTargets.Where(p => (p.ID == cmd.ID)).Count() <= 0)
                    {
                        if (temp.KeyTargets.Where(p => (p.ID >= bytStar && p.ID <= bytEnd && p.SubnetID == cmd.SubnetID && p.DeviceID == cmd.DeviceID && p.Type == cmd.Type && p.Param1 == cmd.Param1 && p.Param2 == cmd.Param2 && p.Param3 == cmd.Param3 && p.Param4 == cmd.Param4)).Count() <= 0)
                            temp.KeyTargets.Add(cmd);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gives cmd the lowest ID in [bytStar, bytEnd] not held by any key target. If every ID is
        /// taken, cmd.ID is left unchanged.
        /// </summary>
        private static void SetCMDID(ButtonBasic temp, byte bytStar, byte bytEnd, ControlTargets cmd)
        {
            List<int> ListTmp = temp.KeyTargets.Where(p => p.ID >= bytStar && p.ID <= bytEnd).ToList().Select(p => p.ID).ToList();

            for (byte ID = bytStar; ID <= bytEnd; ID++)
            {
                if (!ListTmp.Contains(ID))
                {
                    cmd.ID = ID;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills the combo box with twelve localized link-mode names. The item order is fixed, so
        /// callers read SelectedIndex as the mode code, and the box always starts at index 0.
        /// </summary>
        public static void AddLinkFunctionToComBoBox(ComboBox cbFunction1)
        {
            cbFunction1.Items.Clear();
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[343].CurrentDisplay); // "linkage mode
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1037].CurrentDisplay);//"Single open(close)"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1553].CurrentDisplay);//ON(OFF)
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1040].CurrentDisplay);// "At the same time, open (off)";
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1038].CurrentDisplay);//"Step(Cancel)
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1043].CurrentDisplay);//"Step open (off)"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1042].CurrentDisplay);//"Delayed open (off)"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1047].CurrentDisplay);//"Full wet mode opening (closing)"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1041].CurrentDisplay);   //"Sing cycle"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1045].CurrentDisplay);//"Dual cycle"
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[1046].CurrentDisplay);//"Scene adjusted
            cbFunction1.Items.Add(CommonUserControl.ControlCommonCscont.myLanguageList[839].CurrentDisplay);//"Scene saved"
            cbFunction1.SelectedIndex = 0;
        }
    }
}

/*
 * Static helpers for device communication and project persistence. They format numbers, times and
 * colours as strings, convert between byte arrays and hex or text, and manipulate single bits. A
 * second group loads a company project file into the shared CsConst.myCompanyProject and
 * CsConst.myProjectList collections. It keeps each project's device list in its own file under
 * strDefaultHomeSavePath\companyGuid\projectGuid, with a .projbackup copy beside it. Saving writes
 * the company file by splicing separately serialized JSON fragments together. Loading and opening
 * a project also fills every gateway's space list from the project's buildings, so gateways list
 * every room.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using static DeviceCommon.CommonHelper;
using static System.Net.Mime.MediaTypeNames;

namespace DeviceCommon
{
    /// <summary>
    /// 通用静态功能函数
    /// </summary>
    public partial class CommonFunction
    {
        /// <summary>
        /// int型数字转换成4 byte型数组
        /// </summary>
        /// <param name="m">需要转换的数值</param>
        /// <param name="strTmp">转换后的十六进制字符</param>
        /// <returns>成功true,失败false</returns>
        public static bool ConvertIntToByteArray(long m, ref string strTmp)
        {
            // The placeholder is overwritten unconditionally two lines later, so the method always
            // returns true with a full 8-character string.
            strTmp = "00000000";
            // Only the low 32 bits of m are used; higher bits are masked away, so for example
            // 0x1_0000_0001 gives the same result as 1.
            Byte[] b = new Byte[4];
            // 取长整形的4个Byte即可
            b[0] = (Byte)(m & 0xFF);
            b[1] = (Byte)((m & 0xFF00) >> 8);
            b[2] = (Byte)((m & 0xFF0000) >> 16);
            b[3] = (Byte)((m & 0xFF000000) >> 24);
            // Bytes are written least significant first, so 0x12345678 becomes "78563412", 1
            // becomes "01000000" and -1 becomes "FFFFFFFF".
            strTmp = b[0].ToString("X2") + b[1].ToString("X2") + b[2].ToString("X2") + b[3].ToString("X2");

            return true;
        }
        /// <summary>
        /// 2020/1/1开始到当前时间的100毫秒数
        /// </summary>
        /// <returns></returns>
        public static long ConvertDateTimeLong()
        {
            // The base has Kind Unspecified, and ToLocalTime treats such a value as UTC, so the
            // count starts from that instant shifted into local time.
            DateTime baseDateTime = new DateTime(2020, 1, 1);
            DateTime newDate = baseDateTime.ToLocalTime();
            var t = DateTime.Now - newDate;
            // Seconds are rounded to one decimal and then multiplied by 10, giving tenths of a
            // second since the base; 12.34 s becomes 12.3 and then 123.
            Double TotalTimes = Math.Round(t.TotalSeconds, 1);
            long longTime = (long)(TotalTimes * 10);
            // LastTime is static state shared by every caller, and this keeps each result strictly
            // above the previous one. If two calls land in the same tenth (both compute 123), the
            // second returns 124.
            if (longTime <= LastTime)
                longTime = LastTime + 1;
            LastTime = longTime;
            return longTime;
        }

        /// <summary>
        /// 检测RGB格式
        /// </summary>
        /// <param name="strTmp"></param>
        /// <returns></returns>
        public static string CheckRGBFormat(string strTmp)
        {
            // This default is returned only when the input has a comma but splits into fewer than
            // two parts, which Split cannot produce, so every path overwrites it.
            string rgb = "0,0,0";
            if (strTmp.Contains(','))
            {
                string[] list0 = strTmp.Split(',');
                // Parts beyond the third are ignored. Each kept part goes through IsNumStringMode
                // with bounds 0 and 255, and the results are joined with commas.
                if (list0.Length >= 3)
                {
                    rgb = IsNumStringMode(list0[0], 0, 255) + "," + IsNumStringMode(list0[1], 0, 255) + "," + IsNumStringMode(list0[2], 0, 255);
                }
                else if (list0.Length >= 2)
                {
                    // With only two parts, the third channel is filled with a literal 0, so
                    // "10,20" yields the first two processed values followed by ",0".
                    rgb = IsNumStringMode(list0[0], 0, 255) + "," + IsNumStringMode(list0[1], 0, 255) + ",0";
                }

            }
            else
            {
                // A value without a comma is placed in the third position, with the first two
                // fixed at 0.
                rgb = "0,0," + IsNumStringMode(strTmp, 0, 255); ;
            }
            return rgb;
        }
        /// <summary>
        /// 检测RGB格式
        /// </summary>
        /// <param name="strTmp"></param>
        /// <returns></returns>
        public static string CheckRGBWFormat(string strTmp)
        {
            string rgbw = "0,0,0,0";
            if (strTmp.Contains(','))
            {
                string[] list0 = strTmp.Split(',');
                // The fourth channel uses the bounds 0 and 100, while the first three use 0 and
                // 255. Any parts after the fourth are dropped.
                if (list0.Length >= 4)
                {
                    rgbw = IsNumStringMode(list0[0], 0, 255) + "," + IsNumStringMode(list0[1], 0, 255) + "," + IsNumStringMode(list0[2], 0, 255) + "," + IsNumStringMode(list0[3], 0, 100);
                }
                else if (list0.Length >= 3)
                {
                    // Missing trailing channels are padded with literal zeros: three parts get
                    // ",0" and two parts get ",0,0".
                    rgbw = IsNumStringMode(list0[0], 0, 255) + "," + IsNumStringMode(list0[1], 0, 255) + "," + IsNumStringMode(list0[2], 0, 255) + ",0";
                }
                else if (list0.Length >= 2)
                {
                    rgbw = IsNumStringMode(list0[0], 0, 255) + "," + IsNumStringMode(list0[1], 0, 255) + ",0,0";
                }
            }
            else
            {
                // A single value without commas becomes the fourth channel, bounded 0 to 100, with
                // the three 0 to 255 channels set to 0.
                rgbw = "0,0,0," + IsNumStringMode(strTmp, 0, 100);
            }
            return rgbw;
        }
        /// <summary>
        /// 从100ms整数返回时间为HH :MM.100mm格式
        /// </summary>
        /// <param name="time">100ms整数</param>
        /// <returns>HH :MM.100mm格式</returns>
        public static string GetStringFrmTimeMs(int time)
        {
            string strtmp = null;
            // time is in tenths of a second and is capped at 36000, so the largest output is
            // "60:00.0".
            if (time > 36000)
                time = 36000;
            // Minutes are time/600, seconds are (time/10)%60, and the last digit is time%10. For
            // example 754 gives "01" and 15 (75 % 60), so the result is "01:15.4".
            strtmp = (time / 600).ToString("D2") + ":" + ((time / 10) % 60).ToString("D2") + "." + (time % 10).ToString();
            return strtmp;
        }
        /// <summary>
        /// 从100毫秒整数返回时间为 NumSplitNum:NumSplitNum格式或者NumSplitNum.NumSplitNum格式
        /// </summary>
        /// <param name="time">100毫秒整数 最大弄999 59分 59.9秒</param>
        /// <param name="strSplit">指定用于分开分钟和秒钟或者秒钟和100ms的符号</param>
        /// <returns>NumSplitNum:NumSplitNum格式或者NumSplitNum.NumSplitNum格式</returns>
        public static string GetStringFromTime(int time, char strSplit, bool isD2 = false)
        {
            // A separator other than ':' or '.' skips both branches, so the method returns this
            // default, for example "0-0".
            string strtmp = "0" + strSplit.ToString() + "0";
            try
            {
                if (strSplit == ':')
                {
                    // With ':' the value is treated as whole seconds, capped at 3600, and split
                    // into minutes and seconds. 125 gives "2:5" by default, or "02:05" when isD2
                    // is set.
                    if (time > 3600)
                        time = 3600;
                    strtmp = (time / 60).ToString(isD2 ? "D2" : "") + strSplit.ToString() + (time % 60).ToString(isD2 ? "D2" : "");
                }
                else if (strSplit == '.')
                {
                    // With '.' the value is tenths of a second and is not capped. 57 gives "5.7",
                    // and 1234 gives "123.4" (or "123.04" with isD2, since D2 pads the tenths
                    // digit too).
                    strtmp = (time / 10).ToString(isD2 ? "D2" : "") + strSplit.ToString() + (time % 10).ToString(isD2 ? "D2" : "");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            return strtmp;
        }
        /// <summary>
        /// 发送xxms返回后，再执行后面的操作，这样就可以保证，写入数字时候，每200ms写入一条。不至于因为发送太快，mcu没有处理完来不及回馈，导致出现报文不完整的情况！
        /// 2022/09/13 执行TimeBetwnNext时候，检测设备是否在调取默认配置，如果在调取，就不延迟。因为发送页面地址冲突，必须先发送按下指令，之后松开指令！
        /// </summary>
        /// <param name="bytLen"></param>
        public static void TimeBetwnNext(int bytLen, DeviceBasic device)
        {
            try
            {
                // While the device is reading its default configuration the wait is skipped
                // entirely, so consecutive sends go out without a gap.
                if (device != null && device.isReadDefaultConfig)
                    return;
                DateTime timeNow = DateTime.Now;
                // timeDelay is fixed at the start and only timeNow advances. The loop busy-spins
                // the calling thread, polling DateTime.Now, until Compare between the two reaches
                // bytLen.
                DateTime timeDelay = DateTime.Now;
                while (Compare(timeNow, timeDelay) < bytLen)
                {
                    timeNow = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 将byte数组转换为字符
        /// </summary>
        /// <param name="bytTmp">bytTmp数组</param>
        /// <returns>转换结果字符</returns>
        public static string Byte2String(byte[] bytTmp)
        {
            string strFinal = null;
            // Null and zero-length input both return an empty string before the conversion; the
            // following else-if branch is never reached.
            if (bytTmp == null || bytTmp.Length == 0)
                return "";
            else if (bytTmp.Length == 0)
            {
                return "";
            }
            else
            {
                try
                {
                    // This modifies the caller's array in place: everything from the first 0 byte
                    // to the end is set to 0, so text after a terminator is discarded.
                    for (int i = 0; i < bytTmp.Length; i++)
                    {
                        if (bytTmp[i] == 0)
                        {
                            for (int k = i; k < bytTmp.Length; k++)
                            {
                                bytTmp[k] = 0;
                            }
                            break;
                        }
                    }

                    int lenth = 0;
                    bool hasFollow = false;
                    // The scan stops two bytes early so r+2 stays in range. The first run of three
                    // consecutive 0xFF bytes marks the end of the text, and everything from it
                    // onward is zeroed, also in place.
                    for (int r = 0; r < bytTmp.Length - 2; r++)
                    {
                        if (bytTmp[r] == 0xff && bytTmp[r + 1] == 0xff && bytTmp[r + 2] == 0xff)
                        {
                            hasFollow = true;
                            lenth = r;
                            break;
                        }
                    }
                    if (hasFollow)
                    {
                        for (int m = lenth; m < bytTmp.Length; m++)
                        {
                            bytTmp[m] = 0;
                        }
                    }
                    // Encoding.Default is the platform default text encoding. Zero bytes from the
                    // clearing above decode to '\0' and are trimmed from both ends, so { 0x41,
                    // 0x42, 0xFF, 0xFF, 0xFF, 0x43 } gives "AB".
                    strFinal = Encoding.Default.GetString(bytTmp);
                    strFinal = strFinal.TrimStart('\0');
                    strFinal = strFinal.TrimEnd('\0');
                }
                catch
                {

                }
                return strFinal.Trim();
            }
        }
        /// <summary>
        /// 从指定索引获取状态
        /// </summary>
        /// <param name="b">数值</param>
        /// <param name="index">位索引</param>
        /// <returns>0 or 1</returns>
        public static byte GetBit(int b, int index)
        {
            // The result is 1 when the masked bit is set. For example GetBit(5, 2) is 1 and
            // GetBit(5, 1) is 0. For a negative b and index 31 the masked value is negative, so
            // that test yields 0.
            return (byte)(((b & (1 << index)) > 0) ? 1 : 0);
        }
        /// <summary>
        /// 设置byte数据索引位为1
        /// </summary>
        /// <param name="b">byte数据</param>
        /// <param name="index">索引</param>
        /// <returns>设置后结果</returns>
        public static byte SetBit(byte b, int index)
        {
            return (byte)(b | (1 << index));
        }
        /// <summary>
        /// 设置int型数据索引位为1
        /// </summary>
        /// <param name="b">int 数据</param>
        /// <param name="index">索引</param>
        /// <returns>输出结果</returns>
        public static int SetBit(int b, int index)
        {
            return b | (1 << index);
        }
        /// <summary>
        /// byte对应位清零
        /// </summary>
        /// <param name="b">byte数据</param>
        /// <param name="index">索引</param>
        /// <returns>输出结果</returns>
        public static byte ClearBit(byte b, int index)
        {
            // The mask is 0xff minus the bit, so the index is meant to be 0 to 7. ClearBit(0x0F,
            // 2) gives 0x0B.
            return (byte)(b & (0xff - (1 << index)));
        }
        /// <summary>
        /// int型数据对应位清零
        /// </summary>
        /// <param name="b">int 数据</param>
        /// <param name="index">索引</param>
        /// <returns>输出结果</returns>
        public static int ClearBit(int b, int index)
        {
            return b & ~(1 << index);
        }
        /// <summary>
        /// 反转bit
        /// </summary>
        /// <param name="b"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static byte ReverseBit(byte b, int index)
        {
            // XOR flips only the chosen bit, so ReverseBit(0x01, 0) gives 0x00, and calling it
            // twice restores the original value.
            return (byte)(b ^ ((byte)(1 << index)));
        }

        /// <summary>
        /// 根据子网和设备编号获取联机设备
        /// </summary>
        /// <param name="SubnetID">子网</param>
        /// <param name="DeviceID">设备编号</param>
        /// <returns>联机设备</returns>
        public static DeviceBasic GetDeviceBySubnetIDAndDeviceID(byte SubnetID, byte DeviceID, ProjectStruct Project, Guid deviceguid)
        {
            DeviceBasic tempTemp = null;
            // A non-empty device GUID is tried first and takes priority over the address. The
            // subnet and device IDs are used only when no device in the project has that GUID.
            if (deviceguid != Guid.Empty)
            {
                tempTemp = Project.myDeviceList.Where(d => d.DeviceGuid == deviceguid).FirstOrDefault();
            }
            if (tempTemp == null)
            {
                // A zero subnet or device ID returns null without searching, but only once the
                // GUID lookup has failed.
                if (SubnetID == 0 || DeviceID == 0)
                    return null;
                tempTemp = (from P in Project.myDeviceList where P.SubnetID == SubnetID && P.DeviceID == DeviceID select P).FirstOrDefault();
                if (tempTemp == null)
                {
                    // The old address pair is searched only when no device currently has the given
                    // pair, so a device still found under an address it has since moved away from
                    // comes only from this fallback.
                    tempTemp = (from P in Project.myDeviceList where P.OldSubnetID == SubnetID && P.OldDeviceID == DeviceID select P).FirstOrDefault();
                }
            }
            return tempTemp;
        }
        /// <summary>
        /// 将byte数组转换为字符
        /// </summary>
        /// <param name="Ary">源字节数组</param>
        /// <returns>转换结果字符</returns>
        public static string ByteToHex(byte[] Ary)
        {
            string tempStr = "";
            for (int k = 0; k < Ary.Length; k++)
            {
                // Each byte is prefixed with a space and the leading one is trimmed, giving
                // uppercase pairs such as "01 0A FF". An empty array gives "".
                tempStr += " " + Ary[k].ToString("X2");
            }
            return tempStr.Trim();
        }
        /// <summary>
        /// 将ASCII字符转换为byte数组
        /// </summary>
        /// <param name="hexStr">源字符</param>
        /// <returns>转换后的byte数组</returns>
        public static byte[] HexToByte(string hexStr)
        {
            byte[] returnBytes = null;

            // Commas and spaces are both accepted as separators and removed, so "01 0A,FF" and
            // "010AFF" both give { 0x01, 0x0A, 0xFF }.
            if (hexStr.Contains(",")) hexStr = hexStr.Replace(",", " ");

            try
            {
                hexStr = hexStr.Replace(" ", "");
                // An odd count of hex digits gets a trailing space, so the last pair fails to
                // parse.
                if (hexStr.Length % 2 != 0) hexStr += " ";
                returnBytes = new byte[hexStr.Length / 2];
                for (int i = 0; i < returnBytes.Length; i++)
                    returnBytes[i] = Convert.ToByte(hexStr.Substring(i * 2, 2), 16);
            }
            catch
            {
                // When any pair fails to parse, the array allocated above is returned with the
                // bytes after the failing pair left at 0.
                return returnBytes;
            }

            return returnBytes;
        }

        /// <summary>
        /// 2个byte转换为字符显示
        /// </summary>
        /// <param name="bytTmp">bytTmp数组</param>
        /// <param name="blnVerse">高低位反转</param>
        /// <returns>转换结果字符</returns>
        public static string Byte22String(byte[] bytTmp, bool blnVerse)
        {
            string strFinal = null;
            try
            {
                // The swap happens in place on the caller's array. It exchanges each byte pair,
                // turning big-endian UTF-16 into the little-endian order that UnicodeEncoding
                // reads by default. An odd trailing byte is left unswapped.
                if (blnVerse)
                {
                    //高低位转换
                    for (int i = 0; i < bytTmp.Length / 2; i++)
                    {
                        byte bytTmp1 = bytTmp[i * 2];
                        bytTmp[i * 2] = bytTmp[i * 2 + 1];
                        bytTmp[i * 2 + 1] = bytTmp1;
                    }
                }
                UnicodeEncoding converter = new UnicodeEncoding();
                strFinal = converter.GetString(bytTmp);
                // Leading and trailing NUL characters, which come from zero padding in
                // fixed-length fields, are stripped before the final whitespace trim.
                strFinal = strFinal.TrimStart('\0');
                strFinal = strFinal.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            return strFinal.Trim();
        }
        /// <summary>
        /// 字符串转换成2byte高低互转
        /// </summary>
        /// <param name="InString"></param>
        /// <param name="blnVerse"></param>
        /// <returns></returns>
        public static byte[] StringTo2Byte(string InString, bool blnVerse)
        {
            byte[] bytOut = null;
            try
            {
                // Encoding.Unicode produces little-endian UTF-16, two bytes per character for most
                // characters.
                bytOut = Encoding.Unicode.GetBytes(InString);
                if (blnVerse)
                {
                    // Swapping each pair gives big-endian order, so "A" becomes { 0x00, 0x41 }
                    // instead of { 0x41, 0x00 }. This is the reverse of Byte22String with blnVerse
                    // set.
                    for (int i = 0; i < bytOut.Length / 2; i++)
                    {
                        byte bytTmp = bytOut[i * 2];
                        bytOut[i * 2] = bytOut[i * 2 + 1];
                        bytOut[i * 2 + 1] = bytTmp;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            return bytOut;
        }
        /// <summary>
        /// 根据年月日从某年某月获取某月某周某天是几号
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="WeekDay"></param>
        /// <param name="Weeks"></param>
        /// <returns></returns>
        public static byte GetData(int year, int month, int WeekDay, int Weeks)
        {
            try
            {

                DateTime todate = new DateTime(year, month, 1);
                int DaysInMonth = DateTime.DaysInMonth(year, month);   //返回天数
                // When no day matches, this initial value is returned, so a failed search returns
                // day 1 rather than an error.
                int day = 1;
                //判断是一月第几个周几
                int Weekcount = 0;
                string strday = "";
                // WeekDay follows the DayOfWeek numbering, with 0 for Sunday. Values outside 0 to
                // 6 leave strday empty, so nothing matches and the result is 1.
                switch (WeekDay)
                {
                    case 0:
                        strday = DayOfWeek.Sunday.ToString();
                        break;
                    case 1:
                        strday = DayOfWeek.Monday.ToString();
                        break;
                    case 2:
                        strday = DayOfWeek.Tuesday.ToString();
                        break;
                    case 3:
                        strday = DayOfWeek.Wednesday.ToString();
                        break;
                    case 4:
                        strday = DayOfWeek.Thursday.ToString();
                        break;
                    case 5:
                        strday = DayOfWeek.Friday.ToString();
                        break;
                    case 6:
                        strday = DayOfWeek.Saturday.ToString();
                        break;
                }
                //start 本月中计算     
                for (int i = 0; i < DaysInMonth; i++)
                {
                    DateTime d = todate.AddDays(i);
                    System.DayOfWeek dow = d.DayOfWeek;
                    // Days are matched by comparing DayOfWeek names as strings. The week counter,
                    // which starts at 0, is compared with Weeks before it is advanced.
                    if (dow.ToString().Equals(strday))
                    {
                        if (Weekcount == Weeks)
                        {
                            day = i + 1;
                            break;
                        }

                    }
                    // The counter advances after each Sunday has been checked, so week 0 runs from
                    // the first of the month up to and including the first Sunday. In a month that
                    // starts on Wednesday, Weeks 0 has no Monday (the result is 1), while Weeks 1
                    // with WeekDay 1 gives day 6.
                    if (dow == DayOfWeek.Sunday)
                        Weekcount++; //统计第几周
                }
                return Convert.ToByte(day);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                // Invalid year or month values make the DateTime constructor throw, which ends up
                // here and also returns 1.
                return 1;
            }
        }
        public static CompanyProject GetCompanyProject(string Path, bool isLoadFirstProjectDeviceList = false, bool isLoadProjectDeviceList = false)
        {
            GC.Collect();
            CompanyProject temp = null;
            try
            {
                if (File.Exists(Path))
                {
                    FileStream fs = new FileStream(Path, FileMode.Open);
                    byte[] Filebytes = new byte[fs.Length];
                    fs.Read(Filebytes, 0, Filebytes.Length);
                    fs.Close();
                    string s = System.Text.Encoding.UTF8.GetString(Filebytes);
                    // A file whose UTF-8 text lacks the marker property name is treated as
                    // encrypted and passed to DesEncrypt.Decrypt. The marker is checked again
                    // afterwards, so a file that still lacks it leaves temp null.
                    if (!s.Contains("myCompanyProjectTypeEnum")) s = DesEncrypt.Decrypt(Filebytes, s);
                    if (s.Contains("myCompanyProjectTypeEnum"))
                    {
                        // The three custom converters are needed to rebuild derived device,
                        // function and group-address types from the JSON. The same set is used
                        // everywhere this class deserializes.
                        temp = JsonConvert.DeserializeObject<CompanyProject>(s, new DeviceConvert.DeviceBasicConverter(), new DeviceConvert.FunctionBasicConverter(), new DeviceConvert.LinkGatewayGroupAddressConverter());
                        if (temp.ProjectSavePath != Path)
                            temp.ProjectSavePath = Path;
                        // If a project with this GUID was already loaded from local storage, that
                        // existing instance is returned and the freshly read one is discarded, so
                        // reopening a loaded file neither reloads nor duplicates it.
                        if ((from P in CsConst.myCompanyProject where P.CompanyProjectGuid == temp.CompanyProjectGuid && P.isLoadedFileFromLocal select P).Count() > 0)
                        {
                            temp = (from P in CsConst.myCompanyProject where P.CompanyProjectGuid == temp.CompanyProjectGuid && P.isLoadedFileFromLocal select P).FirstOrDefault();
                        }
                        else
                        {
                            temp.isLoadedFileFromLocal = true;
                            if (CsConst.myCompanyProject.Count > 0)
                            {
                                // An entry with the same GUID that was not loaded from file is
                                // replaced, and its configUrl is carried over to the loaded copy.
                                if ((from P in CsConst.myCompanyProject where P.CompanyProjectGuid == temp.CompanyProjectGuid select P).Count() > 0)
                                {
                                    CompanyProject tmp = (from P in CsConst.myCompanyProject where P.CompanyProjectGuid == temp.CompanyProjectGuid select P).FirstOrDefault();
                                    CsConst.myCompanyProject.Remove(tmp);
                                    if (temp.configUrl != tmp.configUrl)
                                        temp.configUrl = tmp.configUrl;
                                }
                                else if ((from P in CsConst.myCompanyProject where (temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate || temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundSharedTemplate || temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.LocalTemplate) && temp.templateId != 0 && P.templateId == temp.templateId select P).Count() > 0)
                                {
                                    CompanyProject tmp = (from P in CsConst.myCompanyProject where (temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate || temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundSharedTemplate || temp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.LocalTemplate) && temp.templateId != 0 && P.templateId == temp.templateId select P).FirstOrDefault();
                                    CsConst.myCompanyProject.Remove(tmp);
                                    if (temp.configUrl != tmp.configUrl)
                                        temp.configUrl = tmp.configUrl;
                                    if (temp.CompanyProjectGuid != tmp.CompanyProjectGuid)
                                        temp.CompanyProjectGuid = tmp.CompanyProjectGuid;
                                }
                            }
                            // The loaded project is placed first in the shared list, ahead of any
                            // earlier entries.
                            CsConst.myCompanyProject.Insert(0, temp);
                            if (temp.ProjectStructList != null && temp.ProjectStructList.Count > 0)
                            {
                                // The loop runs from the end so that removing the current project
                                // does not shift the indices still to be visited. Projects that
                                // CheckDevicePorjectGuid appends go to the end and are not visited
                                // again.
                                for (int p = temp.ProjectStructList.Count - 1; p >= 0; p--)
                                {
                                    ProjectStruct project = temp.ProjectStructList[p];
                                    if (project.myDeviceList.Count > 0)
                                        project.isLoadedFileFromLocal = true;
                                    if (temp.projectType == "RealEstate" || temp.projectType == "Hotel")
                                    {
                                        // For RealEstate and Hotel company projects, a project
                                        // without a house number is dropped from the loaded list.
                                        if (project.houseNo == null || project.houseNo == "")
                                        {
                                            temp.ProjectStructList.Remove(project);
                                            continue;
                                        }
                                    }
                                    // Any earlier entry with the same project GUID is removed from
                                    // CsConst.myProjectList, because CheckDevicePorjectGuid
                                    // inserts the project there again.
                                    if ((from P in CsConst.myProjectList where P.ProjectGuid == project.ProjectGuid select P).Count() > 0)
                                    {
                                        ProjectStruct tmpp = (from P in CsConst.myProjectList where P.ProjectGuid == project.ProjectGuid select P).FirstOrDefault();
                                        CsConst.myProjectList.Remove(tmpp);
                                    }

                                    CheckDevicePorjectGuid(temp, project);

                                    if (isLoadProjectDeviceList)
                                    {
                                        OpenProjectDeviceList(temp, project);
                                    }

                                }
                                if (isLoadFirstProjectDeviceList)
                                {
                                    // The first project's device list is loaded here after the
                                    // loop, unless isLoadProjectDeviceList has already loaded
                                    // every list.
                                    OpenProjectDeviceList(temp, temp.ProjectStructList[0]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure returns null. Entries already inserted into or removed from the
                // CsConst lists before the exception are not rolled back.
                temp = null;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            return temp;
        }
        public static void AddBuildStrucToGatewayCommon(BuildingStruct BuildingStructTmp, GateWayCommon temp)
        {
            GateWayCommon.Spaces BuildingClone = new GateWayCommon.Spaces();
            BuildingClone.name = BuildingStructTmp.Room;
            // The space uid is the building GUID in string form, which is the key
            // SysMQTTGatewaySpace uses to detect missing rooms.
            BuildingClone.uid = BuildingStructTmp.BuildingGuid.ToString();
            if (BuildingStructTmp.ParentGuid != Guid.Empty)
                BuildingClone.parentId = BuildingStructTmp.ParentGuid.ToString();
            if (BuildingStructTmp.Level == 0 || BuildingStructTmp.roomType == RoomType.FLOOR)
                BuildingClone.roomType = "FLOOR";
            else
                BuildingClone.roomType = "ROOM";
            // The space is appended without checking for an existing uid, so calling this twice
            // for one building adds two entries.
            temp.spacesInfo.objects.Add(BuildingClone);
        }

        public static void OpenProjectDeviceList(CompanyProject temp, ProjectStruct project)
        {
            GC.Collect();
            // The flag is set before the files are checked, so it stays true even when neither the
            // device file nor its backup exists and nothing is loaded.
            project.isLoadedFileFromLocal = true;
            string PathTmp = CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString() + "\\" + project.ProjectGuid.ToString();
            // When the primary device file is missing, the .projbackup copy that
            // SaveOneProjectStructDeviceList writes before each overwrite is tried instead.
            if (!File.Exists(PathTmp))
                PathTmp = CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString() + "\\" + project.ProjectGuid.ToString() + ".projbackup"; //尝试打开备份的帧
            if (File.Exists(PathTmp))
            {
                FileStream fs = new FileStream(PathTmp, FileMode.Open);
                byte[] Filebytes = new byte[fs.Length];
                fs.Read(Filebytes, 0, Filebytes.Length);
                fs.Close();
                string s = System.Text.Encoding.UTF8.GetString(Filebytes);

                List<DeviceBasic> deviceListTmp = JsonConvert.DeserializeObject<List<DeviceBasic>>(s, new DeviceConvert.DeviceBasicConverter(), new DeviceConvert.FunctionBasicConverter(), new DeviceConvert.LinkGatewayGroupAddressConverter());
                // The current device list is cleared only after a non-null list has been
                // deserialized, so an empty or null file leaves the existing devices in place.
                if (deviceListTmp != null)
                {
                    // isLoadingDeviceListFormFile is true throughout the clear-and-refill and is
                    // reset afterwards. An exception inside the loop would leave it set.
                    project.isLoadingDeviceListFormFile = true;
                    project.myDeviceList.Clear();
                    foreach (DeviceBasic b in deviceListTmp)
                    {
                        if (b is GateWayCommon)
                        {
                            foreach (BuildingStruct BuildingStructTmp in project.myBuildingList)
                            {
                                // Each gateway device gets a space entry for every building at
                                // Level 0 or 1, appended without a duplicate check.
                                if (BuildingStructTmp.Level <= 1)
                                    AddBuildStrucToGatewayCommon(BuildingStructTmp, (GateWayCommon)b);
                            }
                        }
                        project.myDeviceList.Add(b);
                    }
                    project.isLoadingDeviceListFormFile = false;
                }
            }
        }
        private static void CheckDevicePorjectGuid(CompanyProject temp, ProjectStruct project)
        {
            if ((from p in project.myDeviceList where p.ProjectGuid != project.ProjectGuid select p).Count() > 0)
            {
                // Only the first differing GUID is corrected. Devices carrying a different stray
                // GUID keep it until a later call.
                string guidOld = (from p in project.myDeviceList where p.ProjectGuid != project.ProjectGuid select p).FirstOrDefault().ProjectGuid.ToString();
                string s = JsonConvert.SerializeObject(project);
                if (s != "")
                {
                    // The fix is a plain text replacement over the whole serialized project, so
                    // every occurrence of the old GUID string is rewritten, not only the device
                    // ProjectGuid fields.
                    s = s.Replace(guidOld, project.ProjectGuid.ToString());
                    ProjectStruct project1 = JsonConvert.DeserializeObject<ProjectStruct>(s, new DeviceConvert.DeviceBasicConverter(), new DeviceConvert.FunctionBasicConverter(), new DeviceConvert.LinkGatewayGroupAddressConverter());
                    temp.ProjectStructList.Remove(project);
                    // The rebuilt copy replaces the original by Remove and Add, which moves it to
                    // the end of the company's project list.
                    temp.ProjectStructList.Add(project1);
                    AddProjectChangeAndSysGatewayspace(project1);
                    // Both branches register the project at the front of CsConst.myProjectList
                    // after syncing gateway spaces. Callers therefore remove any earlier entry
                    // with the same GUID first.
                    CsConst.myProjectList.Insert(0, project1);
                }
            }
            else
            {
                AddProjectChangeAndSysGatewayspace(project);
                CsConst.myProjectList.Insert(0, project);
            }
        }

        public static bool SaveAsCompanyProject(CompanyProject temp, string strPath)
        {
            // An empty or null path returns true without writing anything.
            if (strPath == null || strPath == "")
                return true;
            bool wFlag = true;
            if (!File.Exists(strPath))
            {
                FileStream fs1 = new FileStream(strPath, FileMode.Create);
                fs1.Close();
            }
            // The file is created if needed and then truncated to zero length, so it holds no old
            // content before the append stream writes the new JSON.
            FileStream fs = new FileStream(strPath, FileMode.Truncate, FileAccess.ReadWrite);
            fs.Close();
            try
            {
                fs = new FileStream(strPath, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                //记录总数据至文件strPath
                GC.Collect();
                temp.LastAutoSaveTime = DateTime.Now;
                var settings = new JsonSerializerSettings
                {
                    ContractResolver = new LimitPropsContractResolver(new string[] { "ProjectStructList" }, false)
                };
                // The resolver is given ProjectStructList and false, and the list is then written
                // by hand, so the JSON here holds the company's other properties.
                string strTmp = JsonConvert.SerializeObject(temp, settings);

                // The serialized object's closing brace is replaced by a comma: {"a":1} becomes
                // {"a":1, and the property is then appended. This assumes at least one other
                // property is written; otherwise the result would be "{,".
                strTmp = strTmp.Insert(strTmp.Length - 1, ",");
                strTmp = strTmp.Substring(0, strTmp.Length - 1);
                sw.Write(strTmp);
                sw.Write("\"ProjectStructList\":[");
                strTmp = "";
                for (int k = 0; k < temp.ProjectStructList.Count; k++)
                {
                    strTmp = "";
                    var project = temp.ProjectStructList[k];
                    // In this method each project is serialized whole, including its device list,
                    // with default settings. SaveOneCompanyProject writes the device lists to
                    // separate files instead.
                    strTmp = JsonConvert.SerializeObject(project);
                    sw.Write(strTmp);
                    if (k != temp.ProjectStructList.Count - 1)
                        sw.Write(",");
                }
                // The closing bracket and brace finish both the list and the outer object opened
                // by the splice above.
                sw.Write("]}");
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                wFlag = false;
            }
            return wFlag;
        }
        public static bool SaveOneCompanyProject(CompanyProject temp)
        {
            if (temp.ProjectSavePath == null || temp.ProjectSavePath == "")
                return true;
            // This re-entry guard returns true without saving. A failure anywhere in the save,
            // the folder, backup copy and truncate included, clears isSavingFile again below.
            if (temp.isSavingFile)
                return true;
            temp.isSavingFile = true;
            bool wFlag = true;
            try
            {
                // The company folder holds the per-project device list files written by
                // SaveOneProjectStructDeviceList, so it must exist before the loop below.
                if (!Directory.Exists(CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString()))
                {
                    Directory.CreateDirectory(CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString());
                }
                if (!File.Exists(temp.ProjectSavePath))
                {
                    FileStream fs1 = new FileStream(temp.ProjectSavePath, FileMode.Create);
                    fs1.Close();
                }
                // The current file is copied to strBackUPPath, overwriting any earlier backup,
                // before being truncated. The previous version therefore survives a failure while
                // writing.
                File.Copy(temp.ProjectSavePath, temp.strBackUPPath, true);
                FileStream fs = new FileStream(temp.ProjectSavePath, FileMode.Truncate, FileAccess.ReadWrite);
                fs.Close();
                fs = new FileStream(temp.ProjectSavePath, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                //记录总数据至文件strPath
                GC.Collect();
                temp.LastAutoSaveTime = DateTime.Now;
                var settings = new JsonSerializerSettings
                {
                    ContractResolver = new LimitPropsContractResolver(new string[] { "ProjectStructList" }, false)
                };
                string strTmp = JsonConvert.SerializeObject(temp, settings);

                // The same brace-to-comma splice as SaveAsCompanyProject: the company properties
                // are written open-ended and the project list is appended by hand.
                strTmp = strTmp.Insert(strTmp.Length - 1, ",");
                strTmp = strTmp.Substring(0, strTmp.Length - 1);
                sw.Write(strTmp);
                sw.Write("\"ProjectStructList\":[");
                strTmp = "";
                for (int k = 0; k < temp.ProjectStructList.Count; k++)
                {
                    strTmp = "";
                    var project = temp.ProjectStructList[k];
                    // A project's device file is rewritten only if it was loaded from a local file
                    // and modified after its last save. An exception from that save ends the whole
                    // method through the catch below, leaving the company file partly written and
                    // returning false.
                    if (project.isLoadedFileFromLocal && (project.LastModifyTime - project.LastAutoSaveTime).TotalSeconds > 0)  //要判断工程中是否有设备，有设备的，必须打开修改过，否则不存储，
                    {
                        SaveOneProjectStructDeviceList(temp, project);
                    }
                    // Projects in the company file are serialized with myDeviceList passed to the
                    // resolver and with null properties dropped, since device lists live in their
                    // own files.
                    var settingsProject = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        ContractResolver = new LimitPropsContractResolver(new string[] { "myDeviceList" }, false),
                    };
                    strTmp = JsonConvert.SerializeObject(project, Formatting.None, settingsProject);
                    sw.Write(strTmp);
                    if (k != temp.ProjectStructList.Count - 1)
                        sw.Write(",");
                }
                sw.Write("]}");
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                wFlag = false;
            }
            // The guard flag is cleared on both the success and the failure path, so a later save
            // can run.
            temp.isSavingFile = false;
            return wFlag;
        }

        /// <summary>
        /// 保存项目下的单个PROJECT为unibloc文件，以起到限制访问的作用
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public static bool SaveOneProject(ProjectStruct temp, string strPath)
        {
            bool wFlag = true;
            try
            {
                // An empty or null path returns true without writing, matching the other save
                // methods.
                if (strPath == null || strPath == "")
                    return true;
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                // The whole project, device list included, is serialized and passed through
                // DesEncrypt.Encrypt, and the resulting bytes are written instead of readable
                // JSON.
                var s = JsonConvert.SerializeObject(temp);
                byte[] inBuffer = DesEncrypt.Encrypt(s);
                FileStream fs = new FileStream(strPath, FileMode.Create);
                fs.Write(inBuffer, 0, inBuffer.Length);
                fs.Close();
                s = "";
                inBuffer = null;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                wFlag = false;
            }
            return wFlag;
        }
        public static void SaveOneProjectStructDeviceList(CompanyProject temp, ProjectStruct project)
        {
            GC.Collect();
            // The save time is taken before writing and stamped only once the file is written,
            // so a write that throws leaves the project counted as unsaved.
            DateTime saveTime = DateTime.Now;
            string PathTmp = CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString() + "\\" + project.ProjectGuid.ToString();
            FileStream fs = null;
            // Unlike SaveOneCompanyProject, this method does not create the company folder. The
            // caller is expected to have created it, and any exception propagates to the caller.
            if (!File.Exists(PathTmp))
            {
                fs = new FileStream(PathTmp, FileMode.Create);
                fs.Close();
            }
            string PathTmpBackUp = CommonHelper.strDefaultHomeSavePath + "\\" + temp.CompanyProjectGuid.ToString() + "\\" + project.ProjectGuid.ToString() + ".projbackup";
            // The existing file is copied to .projbackup, overwriting the previous backup, before
            // truncation. OpenProjectDeviceList falls back to this copy when the main file is
            // missing.
            File.Copy(PathTmp, PathTmpBackUp, true);
            fs = new FileStream(PathTmp, FileMode.Truncate, FileAccess.ReadWrite);
            fs.Close();
            fs = new FileStream(PathTmp, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            //记录总数据至文件strPath
            string strTmp = JsonConvert.SerializeObject(project.myDeviceList);
            sw.Write(strTmp);
            sw.Close();
            fs.Close();
            project.LastAutoSaveTime = saveTime;
            strTmp = "";
        }
        public static void AddProjectChangeAndSysGatewayspace(ProjectStruct project)
        {
            // The project's own gateway object is synced first, then every GateWayCommon found in
            // the device list, so each gateway receives a space for every building.
            project.AddGateWayCommonForMQTTGatewayPropertyChanged();
            SysMQTTGatewaySpace(project, project.GateWayCommonForMQTTGateway);
            if ((from p in project.myDeviceList where p is GateWayCommon select p).Count() > 0)
            {
                List<DeviceBasic> GateWayCommonList = (from p in project.myDeviceList where p is GateWayCommon select p).ToList();
                foreach (GateWayCommon temp in GateWayCommonList)
                {
                    SysMQTTGatewaySpace(project, temp);
                }
            }
        }
        /// <summary>
        /// 2022/08/02添加，检查Gateway.spaces，如果没有添加房间，导致手机上就不会有这个房间，也就无法操作，手动修改几次工程来解决这个问题，非常麻烦！
        /// 2022/08/05增加GateWayCommon检查，如果没有添加房间，就自动添加，这样就可以自动修改向下兼容了！
        /// </summary>
        /// <param name="ProjectTmp"></param>
        public static void SysMQTTGatewaySpace(ProjectCommon ProjectTmp, GateWayCommon GateWayCommonTmp)
        {

            // Every building is checked against the gateway's spaces by GUID string. Only missing
            // entries are added; existing ones are never updated or removed.
            for (int i = 0; i < ProjectTmp.myBuildingList.Count; i++)
            {
                BuildingStruct tempBuildingClone = ProjectTmp.myBuildingList[i];
                if ((from p in GateWayCommonTmp.spacesInfo.objects where p.uid == tempBuildingClone.BuildingGuid.ToString() select p).Count() == 0)
                {
                    AddNewRoomToGateway(ProjectTmp, GateWayCommonTmp, tempBuildingClone);
                }
            }
        }
        /// <summary>
        /// 手动添加会自动检查，如果不存在room，就会自动添加，存在就不添加！
        /// </summary>
        /// <param name="ProjectTmp"></param>
        /// <param name="GateWayCommonTmp"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static GateWayCommon.Spaces AddNewRoomToGateway(ProjectCommon ProjectTmp, GateWayCommon GateWayCommonTmp, BuildingStruct temp)
        {
            GateWayCommon.Spaces spaceTmp = new GateWayCommon.Spaces();
            spaceTmp.Level = temp.Level;
            spaceTmp.name = temp.Room;
            spaceTmp.parentId = temp.ParentGuid.ToString();
            // Buildings at level 0, floor-type buildings and buildings without a parent are
            // exported as FLOOR under the project's homeId. Everything else becomes a ROOM whose
            // parentId is the parent building's GUID.
            if (temp.Level == 0 || temp.roomType == RoomType.FLOOR || temp.ParentGuid == Guid.Empty)
            {
                spaceTmp.roomType = "FLOOR";
                spaceTmp.parentId = ProjectTmp.homeId.ToString();
            }
            else
                spaceTmp.roomType = "ROOM";
            spaceTmp.uid = temp.BuildingGuid.ToString();
            // The space is appended without checking for an existing uid. SysMQTTGatewaySpace does
            // that check before calling, so other callers need to check themselves.
            GateWayCommonTmp.spacesInfo.objects.Add(spaceTmp);
            return spaceTmp;
        }
    }
}

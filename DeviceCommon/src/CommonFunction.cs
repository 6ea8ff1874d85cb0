/*
 * Collects static helpers that the device tools call directly: byte and text conversion, a
 * nibble-table checksum that AddressNewPWDSetup inverts by exhaustive search, MD5 request signing
 * over key-sorted JSON fields, AES with the key reused as IV, Unix timestamp conversion, WinForms
 * window activation and grid styling, and range clamping of numeric, group-address and coordinate
 * text. Several helpers build on each other: CheckGroupAddress and CheckLatitudeAndLongitude clamp
 * each part through IsNumStringMode, GetKNXGroupAddressAsHex normalizes through CheckGroupAddress,
 * and GetGroupAddressByAry reverses the bit packing of GetKNxGropAddressAsAry with AddLeftZero.
 * LoadCommonIni fills the shared CommonHelper.mstrActiveIPs list through getNetworkDeviceIPs
 * before choosing CommonHelper.myLocalIP from it. GetFunctionType reads its labels from
 * ControlCommonCscont.myLanguageList.
 */
using CommonUserControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DeviceCommon
{
    public partial class CommonFunction
    {
        public static byte[] StringToByte(string InString)
        {
            // Null or empty input yields this zero-length array rather than null, so callers can
            // always read Length.
            byte[] ByteArray = new byte[0];
            if (InString == null || InString == "") return ByteArray;
            // Encoding.Default depends on the runtime and machine settings, so the same text can
            // give different bytes on different systems.
            ByteArray = System.Text.Encoding.Default.GetBytes(InString);
            return ByteArray;
        }
        /// <summary>
        /// Writes RemarkBuffer into SendBuffer in place at StartPosition and returns that same
        /// SendBuffer. At most intLenght bytes are copied: a 25-byte remark with the default 20
        /// copies only its first 20 bytes, while a 12-byte remark is copied whole and the following
        /// bytes of SendBuffer keep their old values. A null remark leaves SendBuffer unchanged;
        /// SendBuffer must have room for the copied bytes after StartPosition or the copy throws.
        /// </summary>
        public static byte[] CopyRemarkBufferToSendBuffer(byte[] RemarkBuffer, byte[] SendBuffer, byte StartPosition = 0, byte intLenght = 20)
        {
            if (RemarkBuffer != null)
            {
                if (RemarkBuffer.Length <= intLenght)
                {
                    RemarkBuffer.CopyTo(SendBuffer, StartPosition);
                    return SendBuffer;
                }
                Array.Copy(RemarkBuffer, 0, SendBuffer, StartPosition, intLenght);
            }
            return SendBuffer;
        }
        /// <summary>
        /// Builds a 14-byte result whose leading bytes come from ArayMAC and whose bytes 8 to 13
        /// are filled by inverting PackCRCNew: for each of three target checksums taken from
        /// ArayRandom it searches all two-byte inputs until one's checksum matches, stores that
        /// pair, and finally XORs bytes 8 to 13 with 170. ArayMAC must be at most 14 bytes and
        /// ArayRandom at least 15, since indexes 9 to 14 are read.
        /// </summary>
        public static byte[] AddressNewPWDSetup(byte[] ArayMAC, byte[] ArayRandom)
        {
            int intCrc = 0;
            byte[] ArayCreat = new byte[14];
            ArayMAC.CopyTo(ArayCreat, 0);
            // Each pass i selects one target pair from ArayRandom (pass 1: bytes 11 and 10, pass
            // 2: bytes 9 and 14, pass 3: bytes 13 and 12) and, on a match, one pair of output
            // slots (pass 1: 10 and 9, pass 2: 8 and 13, pass 3: 12 and 11).
            for (byte i = 1; i < 4; i++)
            {
                // isBreak lets a match in the inner j loop also stop the outer k loop, so the
                // first matching pair in k-then-j order wins.
                bool isBreak = false;
                byte intHigh = 0;
                byte intLow = 0;
                switch (i)
                {
                    case 1:
                        intHigh = ArayRandom[11];
                        intLow = ArayRandom[10];
                        break;
                    case 2:
                        intHigh = ArayRandom[9];
                        intLow = ArayRandom[14];
                        break;
                    case 3:
                        intHigh = ArayRandom[13];
                        intLow = ArayRandom[12];
                        break;
                }
                byte[] ArayTmp = new byte[2];
                // Tries all 65536 two-byte inputs, at most 65536 checksum calls per pass. If no
                // input matches, the pass writes nothing and its two output slots keep the ArayMAC
                // byte or zero they started with.
                for (int k = 0; k <= 255; k++)
                {
                    ArayTmp[0] = (byte)k;
                    for (int j = 0; j <= 255; j++)
                    {
                        ArayTmp[1] = (byte)j;
                        intCrc = PackCRCNew(ArayTmp, 2);
                        // intHigh is compared with the checksum's upper byte and intLow with its
                        // lower byte; a checksum of 0x1234 matches intHigh 0x12 and intLow 0x34.
                        if (intCrc / 256 == intHigh && intCrc % 256 == intLow)
                        {
                            isBreak = true;
                            switch (i)
                            {
                                case 1:
                                    ArayCreat[10] = ArayTmp[0];
                                    ArayCreat[9] = ArayTmp[1];
                                    break;
                                case 2:
                                    ArayCreat[8] = ArayTmp[0];
                                    ArayCreat[13] = ArayTmp[1];
                                    break;
                                case 3:
                                    ArayCreat[12] = ArayTmp[0];
                                    ArayCreat[11] = ArayTmp[1];
                                    break;
                            }
                            break;
                        }
                    }
                    if (isBreak)
                    {
                        break;
                    }
                }
            }
            // Runs after all three passes, so every byte from 8 to 13 is XORed with 170 whether a
            // search set it or it was left from ArayMAC.
            for (byte k2 = 8; k2 <= 13; k2 += 1)
            {
                ArayCreat[(int)k2] = (byte)((int)ArayCreat[(int)k2] ^ 170);
            }
            return ArayCreat;
        }

        /// <summary>
        /// Computes a 16-bit table-driven checksum over the first intBufLen bytes, four bits at a
        /// time: each step takes the top nibble of the running value, shifts the value left by
        /// four, and XORs in the table entry indexed by that nibble XOR the next data nibble. Each
        /// byte feeds its low nibble first, then its high nibble, and the running value starts at
        /// 0. intBufLen must not exceed the array length.
        /// </summary>
        public static ushort PackCRCNew(byte[] arayPtrBuf, int intBufLen)
        {
            ushort[] arrayCRC = new ushort[]
		    {
			    57806,	
			    4129,	
			    12387,	
			    49548,	
			    20645,	
			    41290,	
			    28903,	
			    33032,	
			    24774,	
			    37161,	
			    16516,	
			    45419,	
			    8258,	
			    53677,	
			    61935,	
			    0
		    };
            // Tracing the single byte 0: the low-nibble step indexes entry 0 and gives 57806; its
            // top nibble 14 then indexes entry 14 for the high-nibble step, and 7392 XOR 61935
            // gives 60687.
            ushort num = 0;
            ushort num2 = 0;
            for (int i = 0; i < intBufLen; i++)
            {
                // num >> 12 leaves only the top nibble, 0 to 15, so the index num2 XOR a data
                // nibble always falls inside the 16-entry table; the ushort cast after num << 4
                // drops the bits shifted past 16.
                num2 = (ushort)(num >> 12);
                num = (ushort)(num << 4);
                num = (ushort)((int)num ^ (int)arrayCRC[(int)(num2 ^ (ushort)(arayPtrBuf[i] & 15))]);
                num2 = (ushort)(num >> 12);
                num = (ushort)(num << 4);
                num = (ushort)((int)num ^ (int)arrayCRC[(int)(num2 ^ (ushort)(arayPtrBuf[i] >> 4))]);
            }
            return num;
        }
        /// <summary>
        /// Returns the day number of the Week-th occurrence of weekday DayWeek in Month of the
        /// current year, with DayWeek counted as DayOfWeek does, 0 for Sunday to 6 for Saturday.
        /// For Week 1 to 4 the loop stops at that occurrence; any other Week lets it run to the
        /// month's end, so the last occurrence is returned. It returns 1 when the weekday never
        /// matches, and also when Month is outside 1 to 12, because the DateTime constructor throws
        /// and the catch keeps the initial result.
        /// </summary>
        public static byte GetDayofMonth(byte Month, byte DayWeek, byte Week)
        {
            byte result = 1;
            try
            {
                DateTime now = DateTime.Now;
                int year = now.Year;
                DateTime dateTime = new DateTime(year, (int)Month, 1);
                // Going to the first of the next month and back one day gives the month's length,
                // for example 29 for February in a leap year.
                now = dateTime.AddMonths(1);
                now = now.AddDays(-1.0);
                byte eday = System.Convert.ToByte(now.Day);
                byte intWeek = 0;
                for (byte i = 1; i <= eday; i += 1)
                {
                    dateTime = new DateTime(year, (int)Month, (int)i);
                    // DayOfWeek.GetHashCode returns the enum's integer value, so this compares 0
                    // to 6 with DayWeek.
                    if (System.Convert.ToByte(dateTime.DayOfWeek.GetHashCode().ToString()) == DayWeek)
                    {
                        intWeek = System.Convert.ToByte(intWeek + 1);
                        result = i;
                    }
                    // The check runs after every day, but intWeek only changes on matching days,
                    // so the break happens on the day that made it equal Week.
                    if (Week >= 1 && Week <= 4)
                    {
                        if (Week == intWeek)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Builds an MD5 signature over requestObj: the object is round-tripped through Json.NET
        /// into a dictionary, entries are sorted by key, those with null or empty text are skipped,
        /// the rest are joined as key=value pairs separated by &amp;, and strkey, or the built-in
        /// suffix when strkey is empty, is appended before hashing with SignMD5Encrypt. For example
        /// b "x", a 1, c true and d "" sign the text a=1&amp;b=x&amp;c=true followed by the key. At
        /// least one non-empty value is required, since otherwise the Substring call gets length -1
        /// and throws.
        /// </summary>
        public static string GetLoginSign(object requestObj, string strkey = "")
        {
            Dictionary<string, object> dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.SerializeObject(requestObj));
            // Sorting with the default string comparer fixes the field order, so the same object
            // always produces the same signature text.
            dic = dic.OrderBy(o => o.Key).ToDictionary((p) => p.Key, (p) => p.Value);
            string signStr = string.Empty;
            foreach (KeyValuePair<string, object> item in dic)
            {
                if (item.Value != null && item.Value.ToString() != null && item.Value.ToString() != "")
                {
                    // Booleans are lowered because their ToString gives True or False; the signed
                    // text carries true or false.
                    if (item.Value is bool)
                    {
                        signStr += item.Key + "=" + item.Value.ToString().ToLower() + "&";
                    }
                    else
                    {
                        signStr += item.Key + "=" + item.Value.ToString() + "&";
                    }
                }
            }
            // Dropping the last character removes the trailing & left by the loop.
            if (strkey == "") signStr = signStr.Substring(0, signStr.Length - 1) + "YOUR_SIGN_SECRET";//最后加上秘钥
            else signStr = signStr.Substring(0, signStr.Length - 1) + strkey;
            string sign = SignMD5Encrypt(signStr);
            return sign;
        }
        /// <summary>
        /// Signs requestObj the way GetLoginSign does with the built-in suffix, then stores the
        /// signature under the key sign and serializes the dictionary again. Booleans are not
        /// lowered here, so a true field is signed as True. A sign field already in requestObj
        /// takes part in the signature text and is then overwritten.
        /// </summary>
        public static string GetSignRequestJson(object requestObj)
        {
            Dictionary<string, object> dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.SerializeObject(requestObj));
            dic = dic.OrderBy(o => o.Key).ToDictionary((p) => p.Key, (p) => p.Value);
            string signStr = string.Empty;
            foreach (KeyValuePair<string, object> item in dic)
            {
                if (item.Value != null && item.Value.ToString() != "")
                {
                    signStr += item.Key + "=" + item.Value.ToString() + "&";
                }
            }
            // As in GetLoginSign, an object with no non-empty values leaves signStr empty and this
            // Substring throws.
            signStr = signStr.Substring(0, signStr.Length - 1) + "YOUR_SIGN_SECRET";//最后加上秘钥
            string sign = SignMD5Encrypt(signStr);
            dic["sign"] = sign;
            return Newtonsoft.Json.JsonConvert.SerializeObject(dic); // 重新生成json 
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of s with MD5 and returns 32 lowercase hex characters, two per
        /// hash byte.
        /// </summary>
        public static string SignMD5Encrypt(string s)
        {
            MD5 md5 = MD5.Create();
            byte[] result = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s));
            var strResult = string.Empty;
            foreach (byte b in result)
            {
                strResult += b.ToString("X2");
            }
            return strResult.ToLower();
        }
        /// <summary>
        /// Same MD5-over-UTF-8 hash as SignMD5Encrypt but returns the hex in uppercase, so the two
        /// give different strings for the same input.
        /// </summary>
        public static string UserMd5(string str)
        {
            string pwd = str;
            string finstr = "";
            //实例化一个md5对像
            MD5 md5 = MD5.Create();
            //加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] s = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(pwd));
            for (int i = 0; i < s.Length; i++)
            {
                finstr += s[i].ToString("X2");
            }
            return finstr;
        }
        /// <summary>
        /// Resolves strName as a file name inside the BusProStudio_Image folder beside the
        /// executable.
        /// </summary>
        public static Image GetImageFromFileStream(string strName)
        {
            return GetImageFromFileStream(true, strName);
        }
        /// <summary>
        /// When isLocal is true strPath is taken as a file name inside the application's
        /// BusProStudio_Image folder; otherwise it is used as given. A missing file makes the
        /// FileStream constructor throw.
        /// </summary>
        public static Image GetImageFromFileStream(bool isLocal, string strPath)
        {
            if (isLocal) strPath = Application.StartupPath + "\\BusProStudio_Image\\" + strPath;
            var fs = new FileStream(strPath, FileMode.Open, FileAccess.Read);
            var ms = new MemoryStream();
            // The image is decoded from a memory copy because Image.FromStream needs its stream to
            // stay open for the image's lifetime; this lets the file be closed below while the
            // MemoryStream stays with the image, so it must not be disposed here.
            fs.CopyTo(ms);
            ms.Position = 0;
            Image result = Image.FromStream(ms);
            fs.Close();
            return result;
        }
        /// <summary>
        /// 获取Linux下的时间戳（单位是秒，10长度）
        /// </summary>
        /// <returns>时间戳（秒）</returns>
        public static long GetTimestampInt()
        {
            // The epoch is converted to local time so it can be subtracted from the local
            // DateTime.Now; the cast to long truncates fractions of a second toward zero.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            long timeStamp = (long)(DateTime.Now - startTime).TotalSeconds; // 相差秒数
            return timeStamp;
        }
        /// <summary>
        /// 获取Linux下的时间戳（单位是秒,10长度）
        /// </summary>
        /// <returns>时间戳（秒）</returns>
        public static long GetTimestampInt(DateTime now)
        {
            // Same as the parameterless overload but measured up to now, which is compared with
            // the local-time epoch.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            long timeStamp = (long)(now - startTime).TotalSeconds; // 相差秒数
            return timeStamp;
        }
        /// <summary>
        /// 获取Linux下的时间戳（单位是毫秒,13长度）
        /// </summary>
        /// <returns>时间戳（毫秒）</returns>
        public static long GetTimestampLong(DateTime now)
        {
            // Millisecond variant of GetTimestampInt(DateTime); ConvertToDateTime reverses it for
            // 13-digit values.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            return (long)(now - startTime).TotalMilliseconds; // 相差毫秒数
        }
        /// <summary>
        /// 将linux时间戳转本地时间，支持10和13位
        /// </summary>
        public static DateTime ConvertToDateTime(long timestamp)
        {
            // Chooses the unit by digit count: a 10-digit value such as 1600000000 is read as
            // seconds and a 13-digit one as milliseconds, both added to the local-time epoch. The
            // length is that of the decimal text including any minus sign, and any length other
            // than 10 or 13 returns DateTime.MinValue.
            DateTime dateTime = DateTime.MinValue;
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            if (timestamp.ToString().Length == 10) dateTime = startTime.AddSeconds(timestamp);
            else if (timestamp.ToString().Length == 13) dateTime = startTime.AddMilliseconds(timestamp);
            return dateTime;
        }

        /// <summary>
        /// 获取linux当前时间戳
        /// </summary>
        public static long ConvertDateTimeLong13()
        {
            // Computes milliseconds since the Unix epoch directly in UTC: 621355968000000000 is
            // the tick count of that epoch and 10000 ticks make one millisecond, so unlike
            // GetTimestampLong this does not go through the local time zone.
            long result;
            var now = DateTime.Now;
            now = now.ToUniversalTime();
            result = (now.Ticks - 621355968000000000) / 10000;
            return result;
        }

        //窗体置顶显示
        public static void ShowMainControProjectUpgrade(Form form)
        {
            // Restoring a minimized window comes first so the form is visible when it is raised;
            // any exception is only written to debug output and not rethrown.
            try
            {
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;	//还原窗体
                }
                //激活窗体并给予它焦点 
                form.TopMost = true;
                form.Activate();
                //其实你只是想让窗体弹出来，不想让他一直占用最上面的位置，所以使用完后取消
                form.TopMost = false;
                form.BringToFront();//保持最上层显示但并不置顶
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Looks up an open form by its Name property, not its caption; the first match is raised
        /// through ActiveForm and true is returned.
        /// </summary>
        public static bool CheckFormOpen(string frm)
        {
            foreach (Form window in Application.OpenForms) //遍历所有打开状态的窗体
            {
                if (window.Name == frm)
                {
                    ActiveForm(window);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same lookup as CheckFormOpen, but returns the matched form after raising it, or null
        /// when no open form has that Name.
        /// </summary>
        public static Form GetOpenedForm(string frm)
        {
            foreach (Form window in Application.OpenForms)
            {
                if (window.Name == frm)
                {
                    ActiveForm(window);
                    return window;
                }
            }
            return null;
        }
        /// <summary>
        /// 激活窗口
        /// </summary>
        public static void ActiveForm(Form frm)
        {
            // Brings frm forward and toggles TopMost around Activate, the same
            // raise-without-pinning step ShowMainControProjectUpgrade uses, but without restoring
            // a minimized window and without catching exceptions.
            frm.BringToFront();
            frm.TopMost = true;
            frm.Activate();
            frm.TopMost = false;
        }
        /// <summary>
        /// Draws a one-pixel light gray vertical line on the rightmost pixel column of rect, from
        /// its top to Y+Height; for rect (10, 20, 100, 30) the line runs at x 109 from y 20 to y
        /// 50.
        /// </summary>
        public static void PaintLine(Graphics g, Rectangle rect)
        {
            var color = Color.FromArgb(204, 204, 204);
            using (var pen = new Pen(color))
            {
                g.DrawLine(pen, rect.X + rect.Width - 1, rect.Y, rect.X + rect.Width - 1, (rect.Y + rect.Height));
            }
        }
        /// <summary>
        /// Returns dt1 minus dt2 in whole milliseconds, positive when dt1 is later; the fraction is
        /// truncated by the cast, and spans beyond int.MaxValue milliseconds, about 24.8 days, do
        /// not fit the int result.
        /// </summary>
        public static int Compare(DateTime dt1, DateTime dt2)
        {
            return (int)(dt1 - dt2).TotalMilliseconds;
        }
        /// <summary>
        /// Rebuilds the shared CommonHelper.mstrActiveIPs list with the distinct IPv4 addresses of
        /// this host, skipping IPv6. The list is replaced before the lookup, so if DNS throws, the
        /// exception is only logged and the list is left empty or partly filled.
        /// </summary>
        public static void getNetworkDeviceIPs()
        {
            try
            {
                CommonHelper.mstrActiveIPs = new List<string>();
                var host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (var ip in host.AddressList)
                {
                    if (ip.AddressFamily.Equals(System.Net.Sockets.AddressFamily.InterNetwork))
                    {
                        if (!CommonHelper.mstrActiveIPs.Contains(ip.ToString()))
                        {
                            CommonHelper.mstrActiveIPs.Add(ip.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Loads startup settings: the local IPv4 list is gathered first because the chosen IP is
        /// checked against it, then LanguageID (default 0) and the saved ProgramMode IP are read
        /// from the default INI. A saved IP that is empty or not among the host's addresses is
        /// replaced by the first listed address.
        /// </summary>
        public static void LoadCommonIni()
        {
            try
            {
                getNetworkDeviceIPs();
                // A non-numeric LanguageID makes Convert.ToInt32 throw, which skips the IP
                // selection below and leaves myLocalIP unchanged.
                ControlCommonCscont.LanguageID = Convert.ToInt32(ControlCommonCscont.DefaultIni.IniReadValue("LanguageID", "Value", "0"));
                CommonHelper.myLocalIP = ControlCommonCscont.DefaultIni.IniReadValue("ProgramMode", "IP", "");
                if (CommonHelper.mstrActiveIPs.Count == 0)
                {
                    CommonHelper.myLocalIP = "127.0.0.1";
                }
                if (CommonHelper.myLocalIP == "" || !CommonHelper.mstrActiveIPs.Contains(CommonHelper.myLocalIP))
                {
                    CommonHelper.myLocalIP = CommonHelper.mstrActiveIPs[0];
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// new 6.2.9以之前部分界面用到
        /// </summary>
        public static void SetDataGridViewColumnHeader(DataGridView dgv, float FontSize = 12f)
        {
            // Styles only the column headers: left-aligned bold Microsoft YaHei at FontSize
            // pixels, dark gray text on light gray, selection colors equal to the normal ones so a
            // selected header looks unchanged, and no wrapping.
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(241, 241, 241);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Microsoft YaHei", FontSize, FontStyle.Bold, GraphicsUnit.Pixel, 134);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(51, 51, 51);
            dgv.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(241, 241, 241);
            dgv.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.FromArgb(51, 51, 51);
            dgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;	//设置不折行
        }

        /// <summary>
        /// Frames sJson as a Topic line, a Length line and a blank line before the body. Length
        /// counts UTF-8 bytes, not characters: for topic t and sJson {} the result is Topic:t,
        /// CRLF, Length:2, two CRLFs, then {}, and a non-ASCII character counts as two or more
        /// bytes.
        /// </summary>
        public static string CreatFinalSendContent(string sTopic, string sJson)
        {
            string finalString = "";
            byte[] sByte = System.Text.Encoding.UTF8.GetBytes(sJson);
            finalString = "Topic:" + sTopic + "\r\nLength:" + sByte.Length.ToString() + "\r\n\r\n" + sJson;
            return finalString;
        }
        /// <summary>
        /// Decrypts AES-CBC data with PKCS7 padding, using the UTF-8 bytes of key as both key and
        /// IV. The IV must be exactly one 16-byte block, so only keys whose UTF-8 form is 16 bytes
        /// work; other lengths throw CryptographicException when the IV is set. A wrong key or
        /// damaged input usually fails the padding check and throws as well.
        /// </summary>
        public static byte[] AesDecryptByte(byte[] toEncryptArray, string key)
        {
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = System.Text.Encoding.UTF8.GetBytes(key),
                IV = System.Text.Encoding.UTF8.GetBytes(key),	//key,Using it as an IV isn't secure, but just to make sure I can use the Crypto-JS library.
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateDecryptor();
            return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        }
        /// <summary>
        /// Encrypts with the same key-as-IV CBC and PKCS7 setup as AesDecryptByte, so the two
        /// round-trip; the output is the input length rounded up to the next multiple of 16, with a
        /// full extra block when it already is a multiple, so 16 bytes in give 32 out.
        /// </summary>
        public static byte[] AesEncryptByte(byte[] toEncryptArray, string key)
        {
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = System.Text.Encoding.UTF8.GetBytes(key),
                IV = System.Text.Encoding.UTF8.GetBytes(key),	//key, Using it as an IV isn't secure, but just to make sure I can use the Crypto-JS library.
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateEncryptor();
            return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        }
        /// <summary>
        /// 获取网关IP和port
        /// </summary>
        public static string[] GetDomainFromUrl(string sUrl)
        {
            string[] sArray = { "", "" };
            if (sUrl.Contains(@"//"))
            {
                var aryTmp = sUrl.Split('/').ToArray();
                if (aryTmp[2].Contains(":"))
                {
                    sArray = aryTmp[2].Split(':').ToArray();
                }
            }
            return sArray;
        }
        /// <summary>
        /// 6.4.0 设备地址验证
        /// </summary>
        /// <param name="isSetNoEmtyp">不设置为全0</param>
        public static string CheckGroupAddress(string strTmp, bool isSetNoEmtyp = false)
        {
            // Normalizes input to main/middle/sub text with main clamped to 0-31, middle to 0-7
            // and sub to 0-255 through IsNumStringMode, which maps an empty or non-numeric part to
            // the range's lower bound. Parts may be separated by / or spaces, and a bare number
            // becomes the sub address: 40/9/300 gives 31/7/255, 5/ gives 5/0/0, 1 2 gives 1/2/0,
            // and parts after the third are ignored. In-range parts are kept as typed, so 01/2/3
            // stays 01/2/3. strTmp must not be null.
            string strResult = "0/0/0";
            // With isSetNoEmtyp set, the bare-number case uses 1 as its lower bound and the final
            // check below turns 0/0/0 into 0/0/1.
            if (isSetNoEmtyp) strResult = "0/0/1";
            if (strTmp.Contains('/'))
            {
                var aryTmp = strTmp.Split('/');
                if (aryTmp.Length >= 3)
                {
                    strResult = IsNumStringMode(aryTmp[0], 0, 31) + "/" + IsNumStringMode(aryTmp[1], 0, 7) + "/" + IsNumStringMode(aryTmp[2], 0, 255);
                }
                else if (aryTmp.Length >= 2)
                {
                    strResult = IsNumStringMode(aryTmp[0], 0, 31) + "/" + IsNumStringMode(aryTmp[1], 0, 7) + "/0";
                }
            }
            else if (strTmp.Contains(' '))
            {
                var aryTmp = strTmp.Split(' ');
                if (aryTmp.Length >= 3)
                {
                    strResult = IsNumStringMode(aryTmp[0], 0, 31) + "/" + IsNumStringMode(aryTmp[1], 0, 7) + "/" + IsNumStringMode(aryTmp[2], 0, 255);
                }
                else if (aryTmp.Length >= 2)
                {
                    strResult = IsNumStringMode(aryTmp[0], 0, 31) + "/" + IsNumStringMode(aryTmp[1], 0, 7) + "/0";
                }
            }
            else
            {
                if (isSetNoEmtyp) strResult = "0/0/" + IsNumStringMode(strTmp, 1, 255); else strResult = "0/0/" + IsNumStringMode(strTmp, 0, 255);
            }
            // Catches all-zero results from the slash and space branches, such as 0/0 or 0 0 0,
            // which the clamps alone allow.
            if (isSetNoEmtyp && strResult == "0/0/0") strResult = "0/0/1";
            return strResult;
        }
        /// <summary>
        /// 获取地址的HEX字符串
        /// </summary>
        public static string GetKNXGroupAddressAsHex(string strValue)
        {
            // Normalizes through CheckGroupAddress, then packs main into the top five bits and
            // middle into the low three of the high byte: 1/2/3 gives high byte 8+2=10 and returns
            // 0A03, and the largest address 31/7/255 gives FFFF.
            var strHEX = "0000";
            strValue = CheckGroupAddress(strValue);
            var HighAddress = Convert.ToByte(strValue.Split('/')[0]); //主地址
            var IntermediateAddress = Convert.ToByte(strValue.Split('/')[1]); //中间地址
            var SubAddress = Convert.ToByte(strValue.Split('/')[2]); //子地址
            byte highByte = Convert.ToByte((HighAddress << 3) + IntermediateAddress);//拼合高地址
            byte lowByte = SubAddress;//拼合低地址
            strHEX = highByte.ToString("X2") + lowByte.ToString("X2");

            return strHEX;
        }
        /// <summary>
        /// 地址转成字节数组7+3+8
        /// </summary>
        public static byte[] GetKNxGropAddressAsAry(string sAddress)
        {
            // Packs an already valid main/middle/sub string into two bytes, main in the top 5 bits
            // and middle in the low 3 bits of the first byte and sub in the second, without
            // normalizing: 1/2/3 gives 0x0A, 0x03. A main above 31 pushes the combined value past
            // 255 and Convert.ToByte throws OverflowException, and fewer than three parts throw
            // IndexOutOfRangeException.
            byte[] data = new byte[2];
            var ary = sAddress.Split('/').ToArray();
            data[0] = Convert.ToByte(Convert.ToByte(ary[0]) << 3 | Convert.ToByte(ary[1]));//拼合高地址  
            data[1] = Convert.ToByte(ary[2]);//拼合低地址 
            return data;
        }
        /// <summary>
        /// Reverses GetKNxGropAddressAsAry: Address is written as eight binary digits, the first
        /// five read as main and the last three as middle, and Address1 is the sub address; for
        /// 0x0A and 3, 00001010 splits into 00001 and 010, giving 1/2/3.
        /// </summary>
        public static string GetGroupAddressByAry(byte Address, byte Address1)
        {
            string strGroup = "";
            string strBin = AddLeftZero(Convert.ToString(Address, 2), 8);
            string sHighAdd = strBin.Substring(0, 5);
            string sMiddleAdd = strBin.Substring(5, 3);
            strGroup = Convert.ToInt32(sHighAdd, 2).ToString() + "/" + Convert.ToInt32(sMiddleAdd, 2).ToString() + "/" + Address1.ToString();
            return strGroup;
        }
        /// <summary>
        /// Parses sf and clamps it to a range given in tenths, so Min 50 and Max 300 mean 5.0 to
        /// 30.0. The value is scaled by 10 and rounded to an int for the comparison: 35.7 becomes
        /// 357 and returns 30.0, while 2 becomes 20 and returns 5.0. In-range values come back with
        /// one decimal, and text that does not parse returns 0.0 regardless of the range.
        /// </summary>
        public static string isFloatType(string sf, int Min, int Max)
        {
            string strReturnfloat = "0.0";
            float fl = 0;
            // float.TryParse and the f1 format both use the current culture, so the decimal
            // separator follows the system settings.
            if (float.TryParse(sf, out fl))
            {
                strReturnfloat = fl.ToString("f1");
                Int32 temperatureInt = Convert.ToInt32(fl * Math.Pow(10, 1));
                if (temperatureInt < Min)
                    return (Min / 10f).ToString("f1");
                if (temperatureInt > Max)
                    return (Max / 10) + "." + (Max % 10);
            }
            return strReturnfloat;
        }
        /// <summary>
        /// 6.3.5 正确的经纬度
        /// </summary>
        public static string CheckLatitudeAndLongitude(string strTmp, int Min, int Max)
        {
            // Clamps coordinate text: with a dot, the whole part is clamped to Min..Max and the
            // fraction to 0..99 through IsNumStringMode, each kept as typed when in range, so
            // 120.5 stays 120.5 while 200.123 with Max 180 becomes 180.99. Without a dot, the
            // clamped number passes through Convert.ToInt32, dropping leading zeros, and gets .00
            // appended, so 045 becomes 45.00. A dot with an empty side, as in 12., leaves the
            // default 0.00.
            string strResult = "0.00";
            if (strTmp.Contains('.'))
            {
                var aryTmp = strTmp.Split('.');
                if (aryTmp.Length >= 2 && aryTmp[0] != null && aryTmp[0].Trim() != "" && aryTmp[1] != null && aryTmp[1].Trim() != "")
                {
                    string strInt = IsNumStringMode(aryTmp[0], Min, Max);
                    string strFlot = IsNumStringMode(aryTmp[1], 0, 99);
                    strResult = strInt + "." + strFlot;
                }
            }
            else
            {
                string strInt = Convert.ToInt32(IsNumStringMode(strTmp, Min, Max)).ToString();
                strResult = strInt + ".00";
            }
            return strResult;
        }
        /// <summary>
        /// 6.2.7之前
        /// </summary>
        public static string CheckMacInput(string strTmp, ulong intStart, ulong intEnd, DataGridViewCell cell)
        {
            // Unsigned 64-bit counterpart of IsNumStringMode with the same rules: empty text
            // returns intStart without touching cell, non-numeric text is replaced by intStart,
            // and numbers outside intStart..intEnd are clamped to the nearer bound; in the last
            // two cases a non-null cell receives the corrected text.
            if (strTmp == null || strTmp == "") return intStart.ToString();
            string strResult = strTmp;
            if (!ControlCommonFunction.IsNumeric(strTmp))
            {
                strTmp = intStart.ToString();	//不是纯数字
                if (cell != null)
                {
                    cell.Value = strTmp;
                    // RefreshEdit makes a cell that is being edited show the corrected value; the
                    // cell must belong to a DataGridView here.
                    cell.DataGridView.RefreshEdit();
                }
                return strTmp;
            }
            if (Convert.ToUInt64(strTmp) < intStart)
            {
                strResult = intStart.ToString();
                if (cell != null)
                {
                    cell.Value = strResult;
                    cell.DataGridView.RefreshEdit();
                }
            }
            else if (Convert.ToUInt64(strTmp) > intEnd)
            {
                strResult = intEnd.ToString();
                if (cell != null)
                {
                    cell.Value = strResult;
                    cell.DataGridView.RefreshEdit();
                }
            }
            else
            {
                strResult = strTmp;
            }
            return strResult;
        }
        /// <summary>
        /// 通过非格式化数字和范围获取安全的数字 6.2.7
        /// </summary>
        public static string IsNumStringMode(string strTmp, long intStart, long intEnd, DataGridViewCell cell = null)
        {
            // Clamps numeric text to intStart..intEnd and returns it as text: null or empty gives
            // intStart, text that ControlCommonFunction.IsNumeric rejects gives intStart, and a
            // number beyond a bound gives that bound, so with 0..7 the text 9 gives 7. In-range
            // input is returned unchanged rather than reformatted, so 07 stays 07. When cell is
            // given and the text was replaced, the cell value is updated too.
            if (strTmp == null || strTmp == "") return intStart.ToString();
            string strResult = strTmp;
            if (!ControlCommonFunction.IsNumeric(strTmp))
            {
                strTmp = intStart.ToString();	//不是纯数字
                if (cell != null)
                {
                    cell.Value = strTmp;
                    cell.DataGridView.RefreshEdit();
                }
                return strTmp;
            }
            if (Convert.ToInt64(strTmp) < intStart)
            {
                strResult = intStart.ToString();
                if (cell != null)
                {
                    cell.Value = strResult;
                    cell.DataGridView.RefreshEdit();
                }
            }
            else if (Convert.ToInt64(strTmp) > intEnd)
            {
                strResult = intEnd.ToString();
                if (cell != null)
                {
                    cell.Value = strResult;
                    cell.DataGridView.RefreshEdit();
                }
            }
            else
            {
                strResult = strTmp;
            }
            return strResult;
        }
        /// <summary>
        /// 左侧补0
        /// </summary>
        public static string AddLeftZero(string data, int length)
        {
            // Pads on the left with zeros to length, then cuts anything longer to its leftmost
            // characters: 101 with 8 gives 00000101, 12345 with 3 gives 123, and null with 4 gives
            // 0000.
            if (data == null)
                data = "";
            while (data.Length < length)
            {
                data = "0" + data;
            }
            if (data.Length > length)
            {
                data = data.Substring(0, length);
            }
            return data;
        }
        /// <summary>
        /// 右侧补0
        /// </summary>
        public static string AddRightZero(string data, int length)
        {
            // Mirror of AddLeftZero padding on the right: 5 with 3 gives 500, and over-long input
            // is also cut to its first length characters, so 12345 with 3 gives 123.
            if (data == null) data = "";
            while (data.Length < length)
            {
                data = data + "0";
            }
            if (data.Length > length)
            {
                data = data.Substring(0, length);
            }
            return data;
        }

        /// <summary>
        /// 6.4.0 通过type获取smarthome功能类型
        /// </summary>
        public static string GetFunctionType(GateWayCommon.sidObject sidObject)
        {
            // Maps the spk code of sidObject to a label from ControlCommonCscont.myLanguageList: a
            // category label, optionally followed by - and a subtype label, so light.dimming gives
            // entry 1037, then -, then entry 1051. A category prefix with an unlisted subtype
            // returns the category label alone, an unrecognized code or a null sidObject returns
            // an empty string, and a non-null sidObject with a null spk throws.
            string strReturn = "";
            if (sidObject != null)
            {
                if (sidObject.spk.StartsWith("light"))
                {
                    strReturn = ControlCommonCscont.myLanguageList[1037].CurrentDisplay;
                    if (sidObject.spk == "light.switch")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1050].CurrentDisplay;
                    }
                    else if (sidObject.spk == "light.dimming")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1051].CurrentDisplay;
                    }
                    else if (sidObject.spk == "light.cct")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1052].CurrentDisplay;
                    }
                    else if (sidObject.spk == "light.rgb")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1053].CurrentDisplay;
                    }
                    else if (sidObject.spk == "light.rgbw")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1054].CurrentDisplay;
                    }
                }
                else if (sidObject.spk == "panel.socket" || sidObject.spk == "electrical.socket") //单控开关
                {
                    // This exact match is tested before the electrical prefix branch further down,
                    // so electrical.socket gets entry 1553 rather than 1046.
                    strReturn = ControlCommonCscont.myLanguageList[1553].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("sensor"))
                {
                    // The subtype chain compares exact codes, so sensor.megahealth and
                    // sensor.megahealth.zg share entry 1388, while any other sensor code keeps the
                    // sensor label alone.
                    strReturn = ControlCommonCscont.myLanguageList[1040].CurrentDisplay;
                    if (sidObject.spk == "sensor.environment")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1387].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.megahealth" || sidObject.spk == "sensor.megahealth.zg")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1388].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.smoke")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1389].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.water")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1390].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.gas")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1391].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.tvoc")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1392].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.co2")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1393].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.pm25")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1394].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.shanlan")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1395].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.duishe")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1396].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.ultrasonic")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1397].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.pir")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1398].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.doorwindow")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1399].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.humidity")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1400].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.temperature")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1401].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.light")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1402].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.dryContact")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1403].CurrentDisplay;
                    }
                    else if (sidObject.spk == "sensor.help")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1404].CurrentDisplay;
                    }
                }
                else if (sidObject.spk.StartsWith("curtain"))
                {
                    strReturn = ControlCommonCscont.myLanguageList[1038].CurrentDisplay;
                    if (sidObject.spk == "curtain.switch")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1055].CurrentDisplay;
                    }
                    else if (sidObject.spk == "curtain.shades")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1056].CurrentDisplay;
                    }
                    else if (sidObject.spk == "curtain.trietex")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1057].CurrentDisplay;
                    }
                    else if (sidObject.spk == "curtain.roller")
                    {
                        strReturn += "-" + ControlCommonCscont.myLanguageList[1058].CurrentDisplay;
                    }
                }
                else if (sidObject.spk.StartsWith("music") || sidObject.spk == "av.music")
                {
                    strReturn = ControlCommonCscont.myLanguageList[1043].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("floorHeat") || sidObject.spk == "hvac.floorHeat")
                {
                    strReturn = ControlCommonCscont.myLanguageList[1042].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("airFresh") || sidObject.spk == "hvac.airFresh" || sidObject.spk == "hvac.airFresh.altevo")
                {
                    strReturn = ControlCommonCscont.myLanguageList[1047].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("ac") || sidObject.spk == "hvac.ac" || sidObject.spk == "hvac.cac")
                {
                    // StartsWith("ac") matches any code beginning with ac; hvac.ac and hvac.cac
                    // need the explicit comparisons because they begin with hvac.
                    strReturn = ControlCommonCscont.myLanguageList[1041].CurrentDisplay;
                }
                else if (sidObject.spk == "energy.electric")
                {
                    strReturn = ControlCommonCscont.myLanguageList[1045].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("electrical"))
                {
                    strReturn = ControlCommonCscont.myLanguageList[1046].CurrentDisplay;
                }
                else if (sidObject.spk.StartsWith("ir"))
                {
                    strReturn = ControlCommonCscont.myLanguageList[839].CurrentDisplay;
                }
            }
            return strReturn;
        }
        /// <summary>
        /// sid转功能类型名称
        /// </summary>
        public static string GetFunctionBigType(string sid, GateWayCommon GateWayCommonTmp)
        {
            // Finds the first entry of GateWayCommonTmp.SidLists.objects whose sid equals sid and
            // returns GetFunctionType's label for it, or an empty string when none matches; the
            // list is scanned twice, once to test for a match and once to fetch it, and SidLists
            // and objects must be non-null.
            string strReturn = "";
            if (GateWayCommonTmp.SidLists.objects.Where(p => p.sid == sid).Count() > 0)
            {
                strReturn = GetFunctionType(GateWayCommonTmp.SidLists.objects.Where(p => p.sid == sid).FirstOrDefault());
            }
            return strReturn;
        }

    }
}

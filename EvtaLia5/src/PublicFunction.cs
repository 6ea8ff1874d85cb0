/*
 * Shared helpers: startup settings read from the default INI file into PublicVariable, skin ID
 * persistence, fitting a form to the screen, timing, Encoding.Default byte/string conversion and
 * digit-only text input. ReadProgramNameAndVersion needs PublicVariable.iniDefault to be assigned
 * first. The two txt_ handlers work as a pair on a TextBox: KeyPress blocks typed non-digits and
 * KeyUp removes any that arrive another way, such as by paste.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class PublicFunction
    {
        /// <summary>
        /// 读取程序版本、品牌与语言（语言由菜单切换时写入[Language] LanguageID）
        /// </summary>
        public static void ReadProgramNameAndVersion()
        {
            IniReaderWriter ini = PublicVariable.iniDefault;
            string language = ini.ReadValue("Language", "LanguageID", PublicVariable.constChanese).Trim();
            // Only the exact value "0" selects English; any other or missing value falls back to
            // Chinese.
            PublicVariable.ProgramLanguage = language == PublicVariable.constEnglish ? PublicVariable.constEnglish : PublicVariable.constChanese;
            PublicVariable.ProgramVersion = ini.ReadValue("Program", "Version", "");

            // The brand is trimmed and upper-cased before the comparisons, so a lower-case value
            // with spaces still matches. At most one brand flag ends up true, and an unknown brand
            // leaves all of them false.
            string brand = ini.ReadValue("Program", "Brand", "RENVETO").Trim().ToUpperInvariant();
            PublicVariable.isSELDEREN = brand == "SELDEREN";
            PublicVariable.isObvovik = brand == "OBVOVIK";
            PublicVariable.isPelvevel = brand == "PELVEVEL";
            PublicVariable.isMelvanor = brand == "MELVANOR";
            PublicVariable.isHoneywell = brand == "HONEYWELL";
            PublicVariable.isD = brand == "D";
            PublicVariable.isBraroren = brand == "BRAROREN";
            PublicVariable.isNeutral = brand == "NEUTRAL";
            PublicVariable.isBL = brand == "BL";
            PublicVariable.isS = ini.ReadValue("Program", "S", "0").Trim() == "1";
            PublicVariable.ProgramName = PublicVariable.RENVETO_Version;
        }

        /// <summary>
        /// 读取皮肤编号（0为不使用皮肤）
        /// </summary>
        public static int ReadSkinID()
        {
            int id;
            // Non-numeric values and values outside 0 to 4 fall back to 0.
            if (!int.TryParse(PublicVariable.iniDefault.ReadValue("Skin", "ID", "0"), out id) || id < 0 || id > 4)
                id = 0;
            return id;
        }

        public static void SaveSkinID(int id)
        {
            PublicVariable.iniDefault.WriteValue("Skin", "ID", id.ToString());
        }

        /// <summary>
        /// 窗体大于屏幕工作区时按比例缩小
        /// </summary>
        public static void AutoScale(Form frm)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The smaller ratio keeps both sides inside the work area. For a 1280x680 work area
            // and a 1000x800 form, the factors are 1.28 and 0.85, so the form is scaled by 0.85; a
            // form that already fits is never enlarged.
            float factor = Math.Min((float)area.Width / frm.Width, (float)area.Height / frm.Height);
            if (factor < 1f)
                frm.Scale(new SizeF(factor, factor));
        }

        /// <summary>
        /// 两个时间相差的毫秒数（dt1 - dt2）
        /// </summary>
        public static int Compare(DateTime dt1, DateTime dt2)
        {
            // Positive when dt1 is later; fractional milliseconds are truncated toward zero.
            return (int)(dt1 - dt2).TotalMilliseconds;
        }

        /// <summary>
        /// 延时（毫秒）
        /// </summary>
        public static void TimeBetwnNext(int ms)
        {
            if (ms > 0) Thread.Sleep(ms);
        }

        public static byte[] StringToByte(string str)
        {
            return Encoding.Default.GetBytes(str ?? "");
        }

        /// <summary>
        /// 字节转字符串，去掉填充的0
        /// </summary>
        public static string Byte2String(byte[] bytes)
        {
            // Removes every NUL character after decoding, not only the trailing padding.
            return Encoding.Default.GetString(bytes).Replace("\0", "");
        }

        /// <summary>
        /// 只保留数字（isDecimal时允许一个小数点），并限制在min..max之间；空串返回min
        /// </summary>
        public static string IsNumStringMode(string str, int min, int max, bool isDecimal)
        {
            StringBuilder sb = new StringBuilder();
            bool hasDot = false;
            foreach (char c in str ?? "")
            {
                if (char.IsDigit(c)) sb.Append(c);
                else if (isDecimal && c == '.' && !hasDot) { hasDot = true; sb.Append(c); }
            }
            double value;
            // Parsing uses the invariant culture, so the kept '.' is always read as the decimal
            // point. For example, "a1.2.3b" with isDecimal keeps "1.23", "12a5" with max 100
            // becomes "100", and empty text or a lone dot returns min.
            if (!double.TryParse(sb.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                return min.ToString();
            if (value < min) return min.ToString();
            if (value > max) return max.ToString();
            // A decimal result keeps the filtered text, so "5." becomes "5" and leading zeros
            // stay. An integer result is printed again from the number, so "007" becomes "7".
            return isDecimal ? sb.ToString().TrimEnd('.') : ((long)value).ToString();
        }

        /// <summary>
        /// 文本框只允许输入数字与控制键
        /// </summary>
        public static void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace stay allowed so the text can still be edited.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// 粘贴等方式输入的非数字字符在抬键时去掉
        /// </summary>
        public static void txt_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt == null) return;
            string digits = "";
            foreach (char c in txt.Text)
                if (char.IsDigit(c)) digits += c;
            // The text is rewritten only when something was removed, and the caret then moves to
            // the end.
            if (digits != txt.Text)
            {
                txt.Text = digits;
                txt.SelectionStart = txt.TextLength;
            }
        }
    }
}

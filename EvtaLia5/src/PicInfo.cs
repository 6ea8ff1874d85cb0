/*
 * Holds one picture record whose numeric fields can be filled from display text: each ...Str
 * setter stores the text and at once derives the matching number. The name-to-ID setters query the
 * catalogue database through OledbHelper, so every such assignment costs a database call. When no
 * row matches, they fall back to the first run of digits in the text, then to the current value.
 * The picture is kept both as a Base64 PNG string and as a lazily decoded Image, and setting
 * either side replaces the other.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

namespace EvtaLia._5
{
    /// <summary>
    /// 图片信息；名称字符串赋值时同时换算出对应的编号
    /// </summary>
    public class PicInfo
    {
        public int Mode { get; set; }
        public int ButtonMode { get; set; }
        public int ButtonID { get; set; }
        public int ImagPosition { get; set; }
        public int ImageID { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Type { get; set; }
        public int PageID { get; set; }
        public int LeftorRight { get; set; }
        public int SingleorCombin { get; set; }
        public string ButtonStatus { get; set; }
        public string Remark { get; set; }

        private string modeStr;
        /// <summary>
        /// 显示模式名称（ImageShowMode.Name），同时得到Mode
        /// </summary>
        public string ModeStr
        {
            get { return modeStr; }
            // The current Mode is passed as the fallback, so a name that is empty, unknown and
            // digit-free leaves an earlier Mode unchanged.
            set { modeStr = value; Mode = LookupID("ImageShowMode", value, Mode); }
        }

        private string buttonModeStr;
        /// <summary>
        /// 工作模式名称（WorkMode.Name），同时得到ButtonMode
        /// </summary>
        public string ButtonModeStr
        {
            get { return buttonModeStr; }
            set { buttonModeStr = value; ButtonMode = LookupID("WorkMode", value, ButtonMode); }
        }

        private string buttonIDStr;
        /// <summary>
        /// 按键名称（ButtonList.Name），同时得到ButtonID
        /// </summary>
        public string ButtonIDStr
        {
            get { return buttonIDStr; }
            set { buttonIDStr = value; ButtonID = LookupID("ButtonList", value, ButtonID); }
        }

        private string pageIDStr;
        public string PageIDStr
        {
            get { return pageIDStr; }
            // Only digits count: "Page 3" gives 3, while text with no digits keeps the old PageID.
            set { pageIDStr = value; PageID = Number(value, PageID); }
        }

        private string leftorRightStr;
        /// <summary>
        /// 左/右，右为1
        /// </summary>
        public string LeftorRightStr
        {
            get { return leftorRightStr; }
            set
            {
                leftorRightStr = value;
                string v = (value ?? "").ToLowerInvariant();
                // Null becomes empty and gives 0. The test is a substring match on the lower-cased
                // text, so "Right side" gives 1 and text matching none of the three tests gives 0.
                LeftorRight = v.Contains("right") || v.Contains("右") || v.Trim() == "1" ? 1 : 0;
            }
        }

        private string singleorCombinStr;
        /// <summary>
        /// 单键/组合，组合为1
        /// </summary>
        public string SingleorCombinStr
        {
            get { return singleorCombinStr; }
            set
            {
                singleorCombinStr = value;
                string v = (value ?? "").ToLowerInvariant();
                SingleorCombin = v.Contains("combin") || v.Contains("组合") || v.Trim() == "1" ? 1 : 0;
            }
        }

        private string imgSizeStr;
        /// <summary>
        /// 尺寸"宽*高"，同时得到Width、Height
        /// </summary>
        public string ImgSizeStr
        {
            get { return imgSizeStr; }
            set
            {
                imgSizeStr = value;
                // Accepts "48*32", "48x32" or "48 X 32" as 48 by 32. Anything that does not split
                // into exactly two integer parts, such as "48", leaves Width and Height as they
                // were.
                string[] parts = (value ?? "").Split('*', 'x', 'X');
                int w, h;
                if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out w) && int.TryParse(parts[1].Trim(), out h))
                {
                    Width = w;
                    Height = h;
                }
            }
        }

        private string imgStr = "";
        private Image img;
        /// <summary>
        /// 图片的Base64(PNG)字符串，与Img互相转换
        /// </summary>
        public string ImgStr
        {
            get { return imgStr; }
            // Dropping the cached Image makes Img decode the new string on its next read.
            set { imgStr = value ?? ""; img = null; }
        }

        public Image Img
        {
            get
            {
                if (img == null && imgStr != "")
                {
                    // The MemoryStream is not disposed because an Image from FromStream needs its
                    // stream for its whole life. If the text is not valid Base64 or not an image,
                    // img stays null, so every later read tries the decode again.
                    try { img = Image.FromStream(new MemoryStream(Convert.FromBase64String(imgStr))); }
                    catch { img = null; }
                }
                return img;
            }
            set
            {
                img = value;
                imgStr = "";
                if (value != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The stored string is the PNG encoding of a Bitmap copy, while the cached
                        // Img is the caller's own object; assigning null clears both.
                        new Bitmap(value).Save(ms, ImageFormat.Png);
                        imgStr = Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
        }

        private static int LookupID(string table, string name, int current)
        {
            if (string.IsNullOrEmpty(name)) return current;
            try
            {
                object obj = OledbHelper.ExecuteScalar("select ID from " + table + " where [Name]=@Name", OledbHelper.DbConnString, new OleDbParameter("@Name", name));
                // No matching row returns null and a NULL ID returns DBNull. Both of these, like
                // any database error swallowed below, fall through to the digit search.
                if (obj != null && obj != DBNull.Value) return Convert.ToInt32(obj);
            }
            catch { }
            return Number(name, current);
        }

        private static int Number(string str, int current)
        {
            Match m = Regex.Match(str ?? "", @"\d+");
            return m.Success ? int.Parse(m.Value) : current;
        }
    }
}

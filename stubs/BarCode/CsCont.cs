// Stand-in for BarCode.CsCont (outside label library): the font and offsets of the text printed beside QR codes.
using System.Drawing;

namespace BarCode
{
    public static class CsCont
    {
        /// <summary>Family and style of the label text (its size comes with each label).</summary>
        public static Font _FootCodeFontSize = new Font(FontFamily.GenericSansSerif, 1f);
        /// <summary>Text offset in millimetres.</summary>
        public static float codeFontX;
        public static float codeFontY;
    }
}

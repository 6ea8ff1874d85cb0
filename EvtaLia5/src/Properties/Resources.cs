/*
 * Gives typed access to images stored in the assembly's Resources resource as Base64 PNG strings,
 * decoding one each time a property is read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;

namespace EvtaLia._5.Properties
{
    /// <summary>
    /// 程序资源（Resources.resx），图片以Base64(PNG)字符串保存
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("EvtaLia._5.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap Setup { get { return GetImage("Setup"); } }
        internal static Bitmap Add { get { return GetImage("Add"); } }
        internal static Bitmap Delete { get { return GetImage("Delete"); } }
        internal static Bitmap Edit { get { return GetImage("Edit"); } }

        private static Bitmap GetImage(string name)
        {
            // Each read decodes afresh and returns a new Bitmap copy, so the stream and the
            // temporary image can be disposed here and the caller owns the result.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(ResourceManager.GetString(name))))
            using (Image img = Image.FromStream(ms))
                return new Bitmap(img);
        }
    }
}

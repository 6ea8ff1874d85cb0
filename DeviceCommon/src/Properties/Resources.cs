/*
 * Loads the ON and OFF images from the assembly's manifest resources. A lazily created
 * ResourceManager returns each image as base64 text, and GetImage decodes that text into a new
 * Bitmap on every property read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;

namespace DeviceCommon.Properties
{
    /// <summary>
    /// 读取Properties/Resources.resx中的图片（清单资源名DeviceCommon.Properties.Resources.resources）。
    /// 图片以base64文本保存，避免非字符串资源的生成要求
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("DeviceCommon.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static Bitmap GetImage(string name)
        {
            // If the named resource is absent, GetString returns null and FromBase64String throws
            // ArgumentNullException.
            byte[] data = Convert.FromBase64String(ResourceManager.GetString(name));
            // The MemoryStream is left open because a Bitmap built from a stream needs that stream
            // for as long as the Bitmap lives.
            return new Bitmap(new MemoryStream(data));
        }

        internal static Bitmap ON
        {
            get { return GetImage("ON"); }
        }

        internal static Bitmap OFF
        {
            get { return GetImage("OFF"); }
        }
    }
}

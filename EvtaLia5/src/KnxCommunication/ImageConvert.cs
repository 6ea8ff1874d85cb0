/*
 * Turns an image into byte streams for download, either as 1-bit monochrome or as 16-bit RGB565
 * color. ImageToByte picks one of two monochrome packings by type code, then hands the result to
 * GetDownloadByte. GetDownloadByte splits the bytes into 12-byte frames, each tagged with the id
 * and a sequence index. The final frame carries an end marker instead of an index.
 * ColorfulImageToByte is not called here and returns its pixel data unframed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace KnxCommunication
{
    [Serializable]
    public class ImageConvert
    {
        /// <summary>
        /// 将图片转换成下载字节流
        /// </summary>
        /// <returns></returns>
        public static byte[] ImageToByte(int id, System.Drawing.Image pic, int width, int height, int getPicType)
        {
            byte[] picData = null;
            try
            {
                // Type 1 packs horizontal 8-pixel bytes and type 2 packs vertical 8-row pages. Any
                // other value leaves picData null, so GetDownloadByte throws and the catch below
                // returns null.
                if (getPicType == 1)
                    picData = ImageToByte1(pic, width, height);
                else if (getPicType == 2)
                    picData = ImageToByte2(pic, width, height);

                picData = GetDownloadByte(id, picData);

            }
            catch
            {
                // Every failure comes back only as a null result, including a pixel read outside
                // the bitmap or an id above 65535.
                picData = null;
            }
            return picData;
        }

        /// <summary>
        /// 图片转彩色字节流[WPF5.3]
        /// </summary>
        /// <param name="pic"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static byte[] ColorfulImageToByte(System.Drawing.Bitmap pic, int width, int height)
        {
            if (pic == null)
                return null;

            // Pixels are read from a copy, so the caller's bitmap is not touched.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(pic.Clone() as System.Drawing.Image);
            byte[] pData = new byte[width * height * 2];
            int index1 = 0;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Pixels are read row by row, left to right, and each one yields two output
                    // bytes.
                    Color c = bitmap.GetPixel(j, i);
                    byte red = c.R;
                    byte green = c.G;
                    byte blue = c.B;
                    string strR = GlobalClass.AddLeftZero(Convert.ToString(red, 2), 8);
                    string strG = GlobalClass.AddLeftZero(Convert.ToString(green, 2), 8);
                    string strB = GlobalClass.AddLeftZero(Convert.ToString(blue, 2), 8);
                    int RIndex = 0;
                    int GIndex = 0;
                    int BIndex = 0;
                    // Each channel keeps its leading binary digits: 5 for red, 6 for green and 5
                    // for blue, giving RGB565. For example, R=255, G=128, B=0 becomes 11111 100000
                    // 00000, which is 0xFC00.
                    strR = strR.Substring(RIndex, 5);
                    strG = strG.Substring(GIndex, 6);
                    strB = strB.Substring(BIndex, 5);
                    string getValue = strR + strG + strB;
                    int getIntValueRGB = Convert.ToInt32(getValue, 2);
                    // The high byte is written first, so 0xFC00 is stored as FC then 00.
                    pData[index1] = Convert.ToByte(getIntValueRGB / 256);
                    index1++;
                    pData[index1] = Convert.ToByte(getIntValueRGB % 256);
                    index1++;
                }

            }
            return pData;
        }

        /// <summary>
        /// 转灰阶图
        /// </summary>
        /// <param name="pic"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static byte[] ImageToByte2(System.Drawing.Image pic, int width, int height)
        {
            if (pic == null)
                return null;

            //获取图像数据
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(pic);

            string buffer = "";

            //图像生成字符串
            for (int y = 0; y < height / 8; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Because j counts down, row y*8+7 becomes the most significant bit and row
                    // y*8 the least.
                    for (int j = 7; j >= 0; j--)
                    {
                        string sBit = "0";
                        System.Diagnostics.Debug.WriteLine(bitmap.GetPixel(x, y * 8 + j).R.ToString());

                        // A red value below 230 counts as dark, which sets the bit.
                        if (bitmap.GetPixel(x, y * 8 + j).R < 230)
                        {
                            sBit = "1";

                        }
                        else
                        {
                            sBit = "0";
                        }

                        // Each bit is appended as a character, and every eight characters are
                        // parsed back into one byte below.
                        buffer += sBit;
                    }
                }
            }

            //字符串转换为二进制数据
            byte[] data = new byte[buffer.Length / 8];
            for (int i = 0; i < data.Length; ++i)
            {
                data[i] = Convert.ToByte(buffer.Substring(i * 8, 8), 2);
            }

            return data;

        }


        /// <summary>
        /// 图片转字节流
        /// </summary>
        /// <param name="pic"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static byte[] ImageToByte1(System.Drawing.Image pic, int width, int height)
        {
            if (pic == null)
                return null;

            //获取图像数据
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(pic);

            string buffer = "";

            //图像生成字符串
            for (int y = 0; y < width / 8; y++)
            {
                for (int x = 0; x < height; x++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        string sBit = "0";
                        // Positions outside the actual bitmap are written as 0 instead of being
                        // read.
                        if (x < bitmap.Height && y * 8 + j < bitmap.Width)
                        {
                            // Any red value other than exactly 255 counts as set.
                            if (bitmap.GetPixel(y * 8 + j, x).R != 255)
                            {
                                sBit = "1";

                            }
                            else
                            {
                                sBit = "0";
                            }
                        }

                        buffer += sBit;
                    }
                }
            }

            //字符串转换为二进制数据
            byte[] data = new byte[buffer.Length / 8];
            for (int i = 0; i < data.Length; ++i)
            {
                data[i] = Convert.ToByte(buffer.Substring(i * 8, 8), 2);
            }

            return data;
        
        }

        /// <summary>
        /// 在下载命令行前面添加4个字节指示下载地址
        /// </summary>
        /// <param name="id"></param>
        /// <param name="picData"></param>
        /// <returns></returns>
        public static byte[] GetDownloadByte(int id,byte[] picData)
        {
            // Each frame is two id bytes, then two index bytes, then eight data bytes, all
            // multi-byte values high byte first.
            List<byte> lstSource = new List<byte>();
            int lineCount = 0;
            int offLength=8;
            if (picData.Length % offLength == 0)
            {
                lineCount = picData.Length / offLength;
            }
            else
            {
                // This is the number of 8-byte chunks rounded up. For example, 20 bytes make 3
                // chunks.
                lineCount = picData.Length / offLength + 1;
            }
            int index3 = 0;
            // Every chunk except the last is sent as a full frame with an index that counts up
            // from 0.
            for (int i = 0; i < lineCount - 1; i++)
            {
                // The id must be between 0 and 65535, because otherwise Convert.ToByte throws.
                lstSource.Add(Convert.ToByte(id / 256));
                lstSource.Add(Convert.ToByte(id % 256));
                lstSource.Add(Convert.ToByte(index3 / 256));
                lstSource.Add(Convert.ToByte(index3 % 256));
                index3++;
                for (int j = 0; j < offLength; j++)
                {
                    lstSource.Add(picData[i * offLength + j]);
                }
            }
            lstSource.Add(Convert.ToByte(id / 256));
            lstSource.Add(Convert.ToByte(id % 256));
            // The last frame replaces the index with 0xFF, then a byte 0xF0 plus the count of
            // bytes left.
            lstSource.Add(Convert.ToByte("FF", 16));
            // With 20 bytes, index3 is 2 and 4 bytes are left, so this byte is 0xF4. A nonempty
            // input leaves 1 to 8 bytes, giving a single hex digit; an empty input gives 0xF0.
            lstSource.Add(Convert.ToByte("F" + (picData.Length - index3 * offLength).ToString(), 16));
            for (int i = 0; i < offLength; i++)
            {
                if (i < picData.Length - index3 * offLength)
                {
                    lstSource.Add(picData[index3 * offLength + i]);
                }
                else
                {
                    // The last frame is padded with zeros to a full eight data bytes. The 20-byte
                    // example therefore yields 36 bytes in all.
                    lstSource.Add(0);
                }
            }
            return lstSource.ToArray();

        }
    }

}

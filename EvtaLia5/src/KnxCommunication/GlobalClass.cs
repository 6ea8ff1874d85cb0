/*
 * Shared helpers for the KNX download code: a volatile stop flag visible across threads, left
 * padding, and hex formatting of byte ranges.
 */
using System;
using System.Text;

namespace KnxCommunication
{
    /// <summary>
    /// KNX下载用的公共函数
    /// </summary>
    public static class GlobalClass
    {
        /// <summary>
        /// 置位后KNX下载循环在下一帧停止
        /// </summary>
        public static volatile bool IsDownloadReturn = false;

        /// <summary>
        /// 左边补0到指定长度
        /// </summary>
        public static string AddLeftZero(string str, int length)
        {
            // Null is treated as empty, and a string already at or past the length is returned
            // unchanged. For example, ("7", 3) gives "007".
            return (str ?? "").PadLeft(length, '0');
        }

        /// <summary>
        /// 字节数组转十六进制字符串（无分隔符）
        /// </summary>
        public static string ByteToHex(byte[] bytes)
        {
            // Throws on a null array, since Length is read here.
            return ByteToHex(bytes, 0, bytes.Length);
        }

        public static string ByteToHex(byte[] bytes, int start, int count)
        {
            StringBuilder sb = new StringBuilder(count * 2);
            // Stops at the array end even when start + count runs past it. Each byte becomes two
            // uppercase hex digits, so {0x0A, 0xFF} with start 1 and count 5 gives "FF".
            for (int i = start; i < start + count && i < bytes.Length; i++)
                sb.Append(bytes[i].ToString("X2"));
            return sb.ToString();
        }
    }
}

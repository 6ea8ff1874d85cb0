/*
 * Encrypts text to bytes with DES and decrypts it back, using UTF-8 for the text and the fixed key
 * and IV held in the static fields. DESCryptoServiceProvider uses CBC mode with PKCS7 padding by
 * default. Decrypt reports failure by returning its second argument instead of throwing.
 */
using System.Security.Cryptography;
using System.Text;

namespace DeviceCommon
{
    /// <summary>
    /// 工程文件的DES加解密。原程序的密钥不在代码中，这里用本程序自己的密钥：
    /// 本程序保存的文件可以读回；别的程序加密的旧文件解不开，原文返回。
    /// </summary>
    public static class DesEncrypt
    {
        private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("EvtaLia5");
        private static readonly byte[] DesIV = Encoding.ASCII.GetBytes("DevComm1");

        public static byte[] Encrypt(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform transform = des.CreateEncryptor(DesKey, DesIV))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                // PKCS7 padding rounds the output up to a multiple of 8 bytes: 5 bytes of UTF-8
                // encrypt to 8 bytes, and 8 bytes encrypt to 16.
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>
        /// 解密失败时返回text（调用方据此判断不是工程文件）
        /// </summary>
        public static string Decrypt(byte[] file, string text)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform transform = des.CreateDecryptor(DesKey, DesIV))
                {
                    return Encoding.UTF8.GetString(transform.TransformFinalBlock(file, 0, file.Length));
                }
            }
            catch (System.Exception)
            {
                return text;
            }
        }
    }
}

/*
 * Talks to one KNX device by physical address over a Falcon COM connection, reading and writing
 * its memory to get device info, switch modes and write firmware. Each public operation opens its
 * own connection and memory-access object and releases both in a finally block, so nothing stays
 * open between calls. Results go back through PublicVariable fields as well as the return value.
 * Progress is reported as a percentage through PublicVariable.calculationWorker while that worker
 * is busy. stopDownLoad sets a flag that the firmware loop checks before each chunk.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using EIBA.Interop.Falcon;
using KnxCommunication;

namespace EvtaLia._5
{
    /// <summary>
    /// 设备内存读写（升级相关）：6读设备信息，7/11写固件，8切换到APP，9切换到Boot，10读当前模式。
    /// 设备内存：0xFF00起32字节信息（IDH、IDL、版本、修订、16字节型号、12字节CPU），0xFF20起2字节波形版本，
    /// 0xFF30模式字节（1 APP，2 Boot），固件写入0x1000起
    /// </summary>
    public class MemorryReadAndWrite
    {
        /// <summary>
        /// Start of the 32-byte info block, and also the limit the end of the firmware must not
        /// pass.
        /// </summary>
        private const int DeviceInfoAddress = 0xFF00;
        private const int WaveVersionAddress = 0xFF20;
        private const int ModeAddress = 0xFF30;
        /// <summary>
        /// A file fits when 0x1000 + length &lt;= 0xFF00, so it can be at most 0xEF00 (61184)
        /// bytes.
        /// </summary>
        private const int FirmwareAddress = 0x1000;
        private const byte ModeApp = 1;
        private const byte ModeBoot = 2;

        /// <summary>
        /// Volatile so that a stop set from another thread is seen by the running loop.
        /// </summary>
        private volatile bool isStop = false;
        /// <summary>
        /// Set by Open and cleared by Close, so it is valid only within one Run call.
        /// </summary>
        private IConnectionCustom3 connection = null;
        private IMemoryAccess memoryAccess = null;

        /// <summary>
        /// Only modes 6, 8, 9 and 10 are handled; any other mode returns false without opening a
        /// connection. For mode 6, n = 1 also reads the wave version.
        /// </summary>
        public bool Run(string address, byte mode, int n)
        {
            isStop = false;
            try
            {
                // Cleared before anything else, so a failed mode 10 read leaves it empty rather
                // than holding an old value.
                if (mode == 10) PublicVariable.strCurMode = "";
                if (mode != 6 && mode != 8 && mode != 9 && mode != 10) return false;
                // Open either throws or returns true, so connection failures arrive as exceptions
                // caught below.
                if (!Open(address, ConnectionMode.CM_eTpduBusmonitor)) return false;
                if (mode == 6)
                {
                    // The flag stays false if any read or conversion below throws.
                    PublicVariable.isReadUpgradeDeviceInfoSuccess = false;
                    byte[] info = (byte[])memoryAccess.Read(32, DeviceInfoAddress);
                    Report(50);
                    PublicVariable.UpgradeDeviceInfo dev = new PublicVariable.UpgradeDeviceInfo();
                    dev.ProductIDH = info[0];
                    dev.ProductIDL = info[1];
                    dev.AppVersion = info[2];
                    dev.ReviseVersion = info[3];
                    dev.strProductType = Text(info, 4, 16);
                    dev.strCPU = Text(info, 20, 12);
                    if (n == 1)
                    {
                        byte[] wave = (byte[])memoryAccess.Read(2, WaveVersionAddress);
                        // For example, bytes 3 and 5 give "3.05"; the second byte is padded to two
                        // digits.
                        dev.WaveVersion = wave[0].ToString() + "." + wave[1].ToString("D2");
                    }
                    PublicVariable.UpgradeDeviceInfoTmp = dev;
                    // 报告了CPU的固件才支持按读取信息升级
                    PublicVariable.isSupportUpgradebyReadInfo = dev.strCPU != "";
                    PublicVariable.isReadUpgradeDeviceInfoSuccess = true;
                }
                else if (mode == 8 || mode == 9)
                {
                    // Write takes bytes as space-separated decimal text, so the mode byte is sent
                    // as "1" or "2".
                    memoryAccess.Write(ModeAddress, (mode == 8 ? ModeApp : ModeBoot).ToString());
                }
                else
                {
                    byte[] cur = (byte[])memoryAccess.Read(1, ModeAddress);
                    // An unknown value is shown as its number; for example, 0 gives "0".
                    PublicVariable.strCurMode = cur[0] == ModeBoot ? "Boot" : cur[0] == ModeApp ? "APP" : cur[0].ToString();
                }
                Report(100);
                return true;
            }
            catch
            {
                // Any exception, including a failed open, becomes false, and the finally block
                // still releases the COM objects.
                return false;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 固件升级（mode 7），云端下载的文件先解密
        /// </summary>
        public bool Run(string address, byte mode, string path, bool isDownloadFromClound)
        {
            // Any other mode returns false without reading the file.
            return mode == 7 && WriteFirmware(address, path, isDownloadFromClound);
        }

        /// <summary>
        /// 按设备类型写文件（mode 11）
        /// </summary>
        public bool Run(string address, byte mode, int type, string path, bool isDownloadFromClound)
        {
            // Only mode 11 goes ahead, through the same write path as mode 7.
            return mode == 11 && WriteFirmware(address, path, isDownloadFromClound);
        }

        public void stopDownLoad()
        {
            isStop = true;
            // Besides the local flag, this also sets PublicVariable.DownLoadCancel.
            PublicVariable.DownLoadCancel = true;
        }

        private bool WriteFirmware(string address, string path, bool isDownloadFromClound)
        {
            // Clears any earlier stop request at the start of each write.
            isStop = false;
            PublicVariable.isUpgradeDeviceInfoSuccess = false;
            try
            {
                byte[] data = File.ReadAllBytes(path);
                if (isDownloadFromClound)
                {
                    // If decryption returns null, the file bytes are used as they are.
                    byte[] plain = DeviceCommon.HDLUDP.AesDecryptByte(data, "");
                    if (plain != null) data = plain;
                }
                // Checked before connecting: an empty file, or one over 61184 bytes, is rejected
                // without touching the device.
                if (data.Length == 0 || FirmwareAddress + data.Length > DeviceInfoAddress) return false;
                if (!Open(address, ConnectionMode.CM_eTpduBusmonitor)) return false;
                // Chunks are 12 bytes by default. With extended frames they grow to the
                // connection's maximum APDU length minus 3, never below 12; for example, 55 gives
                // 52.
                int frame = 12;
                if (PublicVariable.isUseExtendedframeForUpgradeDevice)
                {
                    connection.MaxAPDULengthToUse = connection.MaxAPDULengthSupported;
                    frame = Math.Max(12, connection.MaxAPDULengthToUse - 3);
                }
                // The device is switched to Boot before the first chunk and back to APP only after
                // the last one. A stop or an exception in between returns without switching back.
                memoryAccess.Write(ModeAddress, ModeBoot.ToString());
                for (int offset = 0; offset < data.Length; offset += frame)
                {
                    // A stop returns false before the next chunk, and the finally block still
                    // closes the connection.
                    if (isStop) return false;
                    int len = Math.Min(frame, data.Length - offset);
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < len; i++)
                        sb.Append(data[offset + i]).Append(' ');
                    memoryAccess.Write(FirmwareAddress + offset, sb.ToString().Trim());
                    // Scaled to 99 so that 100 is reported only after the switch back to APP. For
                    // example, 24 of 48 bytes gives 24*99/48 = 49.
                    Report((offset + len) * 99 / data.Length);
                }
                memoryAccess.Write(ModeAddress, ModeApp.ToString());
                Report(100);
                PublicVariable.isUpgradeDeviceInfoSuccess = true;
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 打开到指定物理地址的连接（接口取KnxFalconCommunicate.strInterface，否则默认接口）
        /// </summary>
        internal static IConnectionCustom3 OpenConnection(string address, ConnectionMode mode)
        {
            // Creates the Falcon connection object as a local COM server; whoever receives it must
            // pass it to Release.
            IConnectionCustom3 conn = (IConnectionCustom3)new ClassCreatorClass().CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
            FalconConnection falcon = ChosenInterface();
            conn.Mode = mode;
            conn.TargetAddress = address;
            // Any result other than DOE_ok throws with the interface name, so callers never
            // receive an unopened connection.
            if (conn.Open2(falcon.guidEdi, falcon.Parameters) != DeviceOpenError.DOE_ok)
                throw new InvalidOperationException("KNX interface \"" + falcon.Name + "\" cannot be opened");
            return conn;
        }

        /// <summary>
        /// 当前选择的接口：KnxFalconCommunicate.strInterface，否则默认接口
        /// </summary>
        internal static FalconConnection ChosenInterface()
        {
            IConnectionManager manager = new ConnectionManagerClass();
            for (int i = 0; i < manager.Count; i++)
            {
                // Names are compared exactly, and the first matching interface wins.
                if (KnxFalconCommunicate.strInterface == manager.Item(i).Name)
                    return manager.Item(i);
            }
            // If no name matches, including when strInterface is unset, the default connection is
            // used.
            return manager.GetDefaultConnection();
        }

        internal static void Release(object obj)
        {
            // Null and non-COM objects are skipped, so Close can run after a partial Open.
            if (obj != null && Marshal.IsComObject(obj)) Marshal.ReleaseComObject(obj);
        }

        private bool Open(string address, ConnectionMode mode)
        {
            connection = OpenConnection(address, mode);
            // The new memory-access object is bound to this run's connection; Close in each
            // caller's finally releases both.
            memoryAccess = new MemoryAccessClass();
            memoryAccess.Connection = (IConnection)connection;
            return true;
        }

        private void Close()
        {
            Release(memoryAccess);
            Release(connection);
            memoryAccess = null;
            connection = null;
        }

        private static void Report(int percent)
        {
            // Progress is reported only when the worker exists, is set to report progress and is
            // busy. An InvalidOperationException from ReportProgress is swallowed.
            if (PublicVariable.calculationWorker != null && PublicVariable.calculationWorker.WorkerReportsProgress && PublicVariable.calculationWorker.IsBusy)
            {
                try { PublicVariable.calculationWorker.ReportProgress(Math.Min(100, percent)); }
                catch (InvalidOperationException) { }
            }
        }

        private static string Text(byte[] data, int start, int length)
        {
            byte[] tmp = new byte[length];
            // Array.Copy throws if data is shorter than start + length; inside Run that exception
            // turns into a false result.
            Array.Copy(data, start, tmp, 0, length);
            // Surrounding whitespace is trimmed from the converted text, and that trimmed text is
            // what the CPU check compares to empty.
            return PublicFunction.Byte2String(tmp).Trim();
        }
    }
}

/*
 * Holds program-wide state shared by the forms and helpers: the INI readers, language and brand
 * settings, DALI addressing tables, and the flags and lists used while downloading or upgrading
 * devices. The volatile flags are set on one thread and polled on another, and volatile lets the
 * polling loop see each change. The INI reader fields stay null until assigned. The DALI level
 * table is built once, when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvtaLia._5
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class PublicVariable
    {
        #region 配置与语言
        /// <summary>
        /// ConfigureInfo\CommunicationMode.ini
        /// </summary>
        public static IniReaderWriter iniDefault;
        /// <summary>
        /// Language\Chn.ini 或 Language\Eng.ini
        /// </summary>
        public static IniReaderWriter iniOthers;
        /// <summary>
        /// Language codes as stored in the INI file: "1" for Chinese, "0" for English.
        /// </summary>
        public const string constChanese = "1";
        public const string constEnglish = "0";
        public static string ProgramLanguage = constChanese;
        public static string ProgramName = RENVETO_Version;
        public static string ProgramVersion = "";

        public const string RENVETO_Version = "RENVETO KNX Tool";
        public const string SELDEREN_Version = "SELDEREN KNX Tool";
        public const string Obvovik_Version = "Obvovik KNX Tool";
        public const string Pelvevel_Version = "Pelvevel KNX Tool";
        public const string Melvanor_Version = "Melvanor KNX Tool";
        public const string HW_Version = "HW KNX Tool";
        public const string Braroren_Version = "Braroren KNX Tool";
        public const string Neutral_Version = "KNX Tool";
        public const string BL_Version = "BL KNX Tool";

        public static bool isSELDEREN, isObvovik, isPelvevel, isMelvanor, isHoneywell, isD, isBraroren, isNeutral, isBL, isS;

        /// <summary>
        /// These captions follow ProgramLanguage on every read, so a language switch takes effect
        /// at once.
        /// </summary>
        public static string StrInformation { get { return ProgramLanguage == constChanese ? "提示" : "Information"; } }
        public static string StrWarning { get { return ProgramLanguage == constChanese ? "警告" : "Warning"; } }
        public static string StrError { get { return ProgramLanguage == constChanese ? "错误" : "Error"; } }
        #endregion

        #region DALI
        /// <summary>
        /// 亮度(0..255线性刻度)到DALI弧度等级的对数换算表
        /// </summary>
        public static byte[] ArayDALIPercent = BuildDALIPercent();
        /// <summary>
        /// Per-item state arrays indexed by address 0-63 or by group 0-15.
        /// </summary>
        public static int[] DALIAddressStatue = new int[64];
        public static int[] DALIGroupStatue = new int[16];
        public static int[] LampFlickerStatue = new int[64];
        public static int[] GroupFlickerStatue = new int[16];
        /// <summary>
        /// [组0-15, 地址0-63]，1表示该地址属于该组
        /// </summary>
        public static byte[,] groupAddressInfo = new byte[16, 64];
        /// <summary>
        /// Same [group, address] shape as groupAddressInfo.
        /// </summary>
        public static byte[,] groupCheckNeedSendAddress = new byte[16, 64];

        // 以下标志由DALI网关回复的接收线程置位，界面线程循环等待
        public static volatile bool IsAddressManageSuccess;
        public static volatile bool IsAddressManageSuccess3;
        public static volatile bool IsModifyMinLevelSuccess;
        public static volatile bool IsModifyMaxLevelSuccess;
        public static volatile bool IsModifyPowerOnLevelSuccess;
        public static volatile bool IsModifyFaiLureLevelSuccess;
        public static volatile bool IsUploadCurrentGroup;
        #endregion

        #region 下载/升级
        /// <summary>
        /// Download outcome flags; they are volatile so a loop polling them on another thread sees
        /// each change.
        /// </summary>
        public static volatile bool DownLoadSuccee;
        public static volatile bool DownLoadFail;
        public static volatile bool DownLoadCancel;
        public static BackgroundWorker calculationWorker;

        public static volatile bool isReadUpgradeDeviceInfoSuccess;
        public static volatile bool isUpgradeDeviceInfoSuccess;
        public static volatile bool isReadIRACCVersionSucccess;
        /// <summary>IR(ACC) version text of the last successful read</summary>
        public static string strIRACCVersion = "";
        public static bool isSupportUpgradebyReadInfo;
        public static bool isNeedCheckUpradeFirmware = true;
        public static bool isNeedCheckOTAUpgrade;
        public static bool isUseExtendedframeForUpgradeDevice = true;
        public static UpgradeDeviceInfo UpgradeDeviceInfoTmp = new UpgradeDeviceInfo();
        public static List<UpgradeList> myUpgradeList = new List<UpgradeList>();
        public static List<UpgradeList> myIRACCUpgradeList = new List<UpgradeList>();
        public static List<string> OnBootModeDeviceList = new List<string>();
        /// <summary>
        /// 读取到的设备当前模式（APP/Boot），读取失败为空
        /// </summary>
        public static string strCurMode = "";

        /// <summary>
        /// 升级记录（dgvListA的一行）
        /// </summary>
        [Serializable]
        public class UpgradeList
        {
            /// <summary>
            /// Cell values of one grid row.
            /// </summary>
            public object[] obj;
        }

        /// <summary>
        /// 升级前从设备读取的信息
        /// </summary>
        public class UpgradeDeviceInfo
        {
            public byte ProductIDH;
            public byte ProductIDL;
            public byte AppVersion;
            public byte ReviseVersion;
            public string strProductType = "";
            public string strCPU = "";
            public string WaveVersion = "";
        }
        #endregion

        /// <summary>
        /// Entry i maps the linear value i/255 to a DALI arc level. For 255 (100%), log10 gives 2,
        /// so the level is 1 + 253/3 * 3 = 254. For 1 (about 0.39%), log10 is about -0.41, which
        /// gives about 51. Results are clamped to 1..254, and entry 0 is never set, so it stays 0.
        /// </summary>
        private static byte[] BuildDALIPercent()
        {
            // DALI曲线: 等级 = 1 + 253/3 * (log10(百分比) + 1)
            byte[] ary = new byte[256];
            for (int i = 1; i < 256; i++)
            {
                double percent = i * 100.0 / 255;
                int level = (int)Math.Round(1 + 253.0 / 3 * (Math.Log10(percent) + 1));
                ary[i] = (byte)Math.Max(1, Math.Min(254, level));
            }
            return ary;
        }
    }
}

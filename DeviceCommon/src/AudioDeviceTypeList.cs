/*
 * Groups audio device type codes into static read-only arrays, one per category. A code can sit in
 * several arrays, so checks against different lists overlap.
 */
using System;

namespace DeviceCommon
{
    /// <summary>
    /// 音頻相關設備類型
    /// </summary>
    [Serializable]
    static public class AudioDeviceTypeList
    {
        /// <summary>
        /// Master list: every code in the narrower arrays below also appears here.
        /// </summary>
        public static readonly int[] AudioBoxDeviceTypeList = new int[] { 906, 910, 911, 912, 913, 916, 917, 918, 919, 920,10920 };
        public static readonly int[] AudioBoxDeviceTypeSpecial906 = new int[] { 906 };
        public static readonly int[] AudioBoxDeviceTypeSpecial910 = new int[] { 910 };
        public static readonly int[] AudioBoxDeviceTypeMzbox = new int[] { 906, 910, 912, 913 };

        public static readonly int[] DinRailAudioDeviceType = new int[] { 911 };
        public static readonly int[] AudioBoxDeviceTypeSpecial913 = new int[] { 913 };
        public static readonly int[] AudioBoxD3DeviceType = new int[] { 916, 917, 918, 919, 920,10920 };
        /// <summary>
        /// The D3 list minus 919, 920 and 10920.
        /// </summary>
        public static readonly int[] AudioBoxD3DeviceTypeJustReadIP = new int[] { 916, 917,918 };
        /// <summary>
        /// 10920 appears beside 920 in every list that holds 920.
        /// </summary>
        public static readonly int[] AudioBoxD3DeviceType5 = new int[] { 920 ,10920};
        

        /// <summary>
        /// Every code in the master list except 906.
        /// </summary>
        public static readonly int[] HasKNXSettingDeviceType = new int[] { 910, 911, 912, 913, 916, 917, 918, 919, 920,10920 };
    }
}

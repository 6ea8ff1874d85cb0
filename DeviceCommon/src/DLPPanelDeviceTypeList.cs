/*
 * Holds static integer arrays of DLP panel device type codes, grouped by feature. DLPPanel tests
 * DeviceType against these arrays with Contains to decide which sections to read and save and how
 * to label pages. A code may appear in several arrays. For example, 2238 is a tile panel without
 * floor heating and without fresh air, so it skips page combinations, floor heating and music.
 */
using System;

namespace DeviceCommon
{
    [Serializable]
    public static class DLPPanelDeviceTypeList
    {
        /// <summary>
        /// The full list of DLP panel type codes. Most of the narrower arrays below draw their
        /// codes from it.
        /// </summary>
        public static readonly int[] HDLDLPPanelDeviceTypeList =
        {84, 86, 87, 149, 154, 155, 156, 157, 158, 160, 162, 165, 167, 168, 170, 172, 175, 176, 180, 186, 188, 195, 196, 198,
        2158, 2176, 2181, 2191, 2238, 2168, 9100, 9101, 9105, 9110, 9111, 5000, 5001, 5002, 5004, 5006, 5007, 9121, 10186, 19100, 19121};

        public static readonly int[] RENVETO3PLCDDLP =
        {84, 86, 87, 149, 154, 155, 156, 157, 159, 160};

        public static readonly int[] mintDLP4PLCDDLPSpecial162 =
        {162, 5000};

        public static readonly int[] mintNewDLPFHSetupDeviceType =
        {158, 162, 165, 167, 168, 170, 172, 175, 176, 180, 186, 188, 195, 196, 198,
        2158, 2176, 2181, 2191, 2238, 2168, 9100, 9101, 9105, 9110, 9111, 5000, 5001, 5002, 5004, 5006, 5007, 9121, 10186, 19100, 19121};

        public static readonly int[] DLPWithNewMusicSources =
        {156, 157, 158, 159, 160, 162, 165, 167, 168, 170, 172, 175, 176, 180, 186, 188, 195, 196, 198,
        2168, 5000, 5001, 5002, 5004, 5006, 5007, 9100, 9101, 9105, 9110, 9111, 9121, 10186, 19100, 19121};

        public static readonly int[] ColorfulDLPDeviceType =
        {165, 168, 170, 172, 175, 188, 195, 9100, 9101, 9105, 9110, 9111, 19100};

        public static readonly int[] min8ButtonDLPDeviceType =
        {158, 162, 167, 176, 180, 186, 196, 198, 2168, 5000, 5001, 5002, 5004, 5006, 5007, 9121, 10186, 19121};

        public static readonly int[] min14ButtonDLPDeviceType =
        {165, 168, 170, 172, 175, 188, 9100, 9111, 19100};

        public static readonly int[] minDLPWithNewWindWithOutTempDeviceType =
        {2158, 2181, 2191};

        /// <summary>
        /// The new-wind types. DLPPanel uses this array to switch page labels and to skip music and
        /// the AC slave list.
        /// </summary>
        public static readonly int[] minDLPWithNewWindDeviceType =
        {2158, 2176, 2181, 2191};

        public static readonly int[] minDLPWithNewWindWithoutLCDECODeviceType =
        {2158, 2176};

        public static readonly int[] mintDLPWithFreshAirUVDeviceType =
        {2176, 2181, 2191, 2238, 2241, 2243, 2244, 2242, 2245};

        public static readonly int[] mintDLPWithoutFunctionDisplayDeviceType =
        {2176};

        public static readonly int[] mintDLPWithTemperatureUnitDisplayTypeDeviceType =
        {2191, 2238};

        /// <summary>
        /// This array holds the same codes as NewWindPanleWithoutFreshAir and mintDLPwithoutKeyLED,
        /// but each is tested separately, so editing one does not change the others.
        /// </summary>
        public static readonly int[] mintDLPwithoutFloorHeating =
        {2191, 2238};

        public static readonly int[] NewWindPanleWithoutFreshAir =
        {2191, 2238};

        public static readonly int[] mintDLPwithoutKeyLED =
        {2191, 2238};

        /// <summary>
        /// 有湿度面板
        /// </summary>
        public static readonly int[] mintDLPWithHumidity =
        {2176};

        public static readonly int[] minFZDLPDeviceType =
        {195, 9105};

        /// <summary>
        /// This array blocks floor heating and the page 7 label. The single-code array below blocks
        /// only music.
        /// </summary>
        public static readonly int[] ZenroviaDLPDeviceType =
        {9101, 9110};

        public static readonly int[] ZenroviaDLPDeviceType9101 =
        {9101};

        public static readonly int[] RENVETO3PLCDSpecialDeviceType =
        {84, 86, 87};

        public static readonly int[] RenveToDLPWithFreshAirDeviceType =
        {2168};

        public static readonly int[] minDLPwithCombinationONAndOFFDeviceType =
        {196};

        public static readonly int[] mintFHMaxTemperatureWith99DeviceType =
        {180, 186, 175, 196, 2168, 5004, 5006, 5007, 9100, 9111, 9121, 10186, 19121};

        /// <summary>
        /// Tile panel codes. DLPPanel skips page combination reading and music for these types.
        /// </summary>
        public static readonly int[] minTileOlePanelDeviceType =
        {2238};

        public static readonly int[] minPanelWithSleepMode =
        {175, 180, 186, 188, 195, 196, 2158, 2176, 2181, 2191, 2238, 2168, 5004, 5006, 5007, 9100, 9101, 9105, 9110, 9111, 9121, 10186, 19100, 19121};

        public static readonly int[] DLPwithoutIR =
        {2158, 2238, 2176};
    }
}

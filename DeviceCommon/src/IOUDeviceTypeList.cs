using System;

namespace DeviceCommon
{
    /// <summary>
    /// Each array is a fixed set of numeric device type codes; membership in an array marks a
    /// module type as having that feature. The fields are readonly but the arrays are not, so any
    /// code that writes to an element changes the answer for every caller. Some sets overlap: the
    /// scene-less types 1052 to 1055 also appear in the main and smart-cleaning lists, and 1200 is
    /// in the five-curtain list but not the two/four-curtain list. Type 3537 appears only in the
    /// 8-LED list, so a check against the main list alone will not find it. Adding a new module
    /// type means adding its code to every list whose feature it has, since no list is derived from
    /// another.
    /// </summary>
    [Serializable]
    public static class IOUDeviceTypeList
    {
        /// <summary>
        /// RENVETO IOU device type
        /// </summary>
        public readonly static int[] RENVETOIouDeviceType =
        {
           1052,
           1053,
           1054,
           1055,
           1056,
           1057,
           1059,
           1060,
           1066,
           1067,
           1068,
           1069,
           1078,
           1088,
           1200
        };
        /// <summary>
        /// RENVETO IOU without scene device type
        /// </summary>
        public readonly static int[] RENVETOIouWithoutSceneDeviceType =
        {
           1052,
           1053,
           1054,
           1055,
        };
        /// <summary>
        /// 支持DIMM存盘闪烁的IOU
        /// </summary>
        public readonly static int[] MS04HasSaveDimmerFlags =
        {
            1056,
            1057,
            1059,
            1060,
            1066,
            1067,
            1068,
            1069,
            1078,
        };
        /// <summary>
        /// 带有智能清扫IOU的类型集合
        /// </summary>
        public readonly static int[] IOUWithSecurityDevicetypeList = 
        { 
            1052,
            1053,
            1054,
            1055,
            1056,
            1057,
            1059,
            1060,
            1066,
            1067,
            1068,
            1069,
            1078,
            1088,
            1200,
        };
        /// <summary>
        /// Define IOU use e000 command(ioucheckmac,6 curtain order,8LED order)
        /// </summary>
        public readonly static int[] IOUDeviceTypeUseE000CMD = {
           1056,
           1057,
           1059,
           1060,
           1066,
           1067,
           1068,
           1069,
           1078,
           1088
        };
        /// <summary>
        /// Ms04 hotel 混合模块，2CH窗帘和4CH窗帘
        /// </summary>
        public readonly static int[] MS04HotelMixModulewithTwoCurtain =
        {
            1054,
            1055,
            1056,
            1057,
            1059,
            1060,
            1066,
            1067,
            1068,
            1069,
            1078,
            1088,
        };
        /// <summary>
        /// Ms04 hotel 混合模块，5CH窗帘
        /// </summary>
        public readonly static int[] MS04HotelMixModulewithFiveCurtain =
        {
            1200,
        };
        /// <summary>
        /// MS04hotel 混合模块，4CH DIMMR 8CH 继电器 8LED 按钮 MODULE
        /// </summary>
        public readonly static int[] MS04HotelMixModulewith8LED =
        {
            1066,
            1067,
            1068,
            1069,
            1078,
            1088,
            1200,
            3537,
        };
        /// <summary>
        /// Ms04 hotel 混合模块，4CH DIMMR 8CH 继电器 8 按钮和MIN功能
        /// </summary>
        public readonly static int[] MS04HotelMixModulewithMinDimming = 
        {

            1068,
            1069,
            1078,
            1088,
            1200,
        };
        /// <summary>
        /// 带有电压采样功能的模块
        /// </summary>
        public readonly static int[] MS04HotelMixModulewithVotalge =
        {
            1059,
            1060,
            1067,
            1069,
        };
        /// <summary>
        /// 带有锁动作的模块
        /// </summary>
        public readonly static int[] MS04HotelMixModuleWithLockMode =
        {
            1088,
            1200,
        };
    }
}

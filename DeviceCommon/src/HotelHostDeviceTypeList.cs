/*
 * Static integer arrays of device type codes, each grouping the codes that share one hardware
 * trait or model family. Several lists overlap, so one code can belong to more than one group;
 * 3513, for example, is in six of them. The class has no methods; the arrays are its whole
 * content.
 */
using System;

namespace DeviceCommon
{
    [Serializable]
    public static class HotelHostDeviceTypeList
    {
        /// <summary>
        /// 使用中央主机模式的模块设备
        /// </summary>
        public static readonly int[] RENVETOHotelHostModuleDeviceTypeLists = new int[] { 34, 3500, 3507, 3510, 3511, 3512, 3513, 3514, 3515,
            3518, 3519, 3520, 3524, 3525, 3526,
            3531, 3600, 13512};
        /// <summary>
        /// 中央主机亮度调光带范围的模块
        /// </summary>
        public static readonly int[] HotelHostDryOutBrightnessWithRange = { 3513, 3519,
        3540, 3548, 3545, 3547, 3542};
        /// <summary>
        /// 中央主机使用中央主机模式 没有干接点的设备
        /// </summary>
        public static readonly int[] HotelHostWithoutDryDeviceTypeList = { 34, 3515};

        /// <summary>
        /// 中央主机使用中央主机模式 没有回路的设备
        /// </summary>
        public static readonly int[] HotelHostWithoutChnsDeviceTypeList = { 3507};

        /// <summary>
        /// 开关门铃后有返回状态的设备
        /// </summary>
        public static readonly int[] HotelHostWithDoorBellSetting = { 3500, 3507, 3510,
            3511, 3512, 3513,
            3514, 3515, 3518,
            3519, 3520, 3524,
            3526, 3531, 3600, 13512 };

        /// <summary>
        /// 门铃后返回状态与目标地址的设备
        /// </summary>
        public static readonly int[] HotelHostWithDoorBellStatusTargetSetting = { 3500, 3507, 3510,
            3511, 3512, 3513,
            3514, 3515, 3518,
            3519, 3520, 3524,
            3526, 3531, 13512};

        /// <summary>
        /// 干接点能设置配电盘输入的设备
        /// </summary>
        public static readonly int[] HotelHostHas51DryChnsDeviceTypeList = { 3507, 3513 };

        /// <summary>
        /// Holds six codes from 3518 to 3526. Code 3525 is the only one here that neither doorbell
        /// list contains.
        /// </summary>
        public static readonly int[] HotelHostHas120DryChnsDeviceTypeList = { 3518, 3519, 3520, 3524, 3525, 3526 };

        /// <summary>
        /// Both codes also appear in the list above, so every device in this group also counts as
        /// one of those.
        /// </summary>
        public static readonly int[] HotelHostHasLogicDeviceTypeList = { 3524, 3526 };


        /// <summary>
        /// Holds the same single code, 3531, as the list that follows.
        /// </summary>
        public static readonly int[] RENVETOHostHasDMX = {3531 };

        /// <summary>
        /// RENVETOItalyHostModule
        /// </summary>
        public static readonly int[] RENVETOItalyHostModule = { 3531 };
        
        /// <summary>
        /// RENVETODevice2GenerationMODEL
        /// </summary>
        public static readonly int[] RENVETOHotelHostGenerationTwoDeviceTypeList = { 3600 };

    }
}

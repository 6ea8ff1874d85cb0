/*
 * Groups numeric panel device type codes into fixed lookup sets, one per feature or button layout,
 * held as static readonly int arrays. The full new-panel list is exactly the 36-button and
 * 60-button lists combined, with no code in both, so a code added to it also needs a button-count
 * list.
 */
namespace DeviceCommon
{
    public static class EnviroPanelDeviceTypeList
    {
        //增加新面板时请添加面板类型到下面的数组里   

        public static readonly int[] EnviroNewPanelDeviceTypeList = new int[]
        {
            182, 185, 187, 190, 191, 192, 193, 194, 199, 9102, 9103, 9104, 9106,
            9107, 9108, 9109, 9112, 9113, 9114, 9115, 9116, 9117, 9118, 9119, 9120,
            9122, 9123, 9124, 9125, 9126, 9127, 9128, 9129, 9130, 9134, 9135, 9136,
            9137,9138,9139,9140,9141,9142,9143,9144,9145,9147,9148,19107,19116,19117 
        };

        /// <summary>
        /// Every code here also appears in the full new-panel list, and 190 is also in the
        /// no-button-link list, so these sets overlap rather than split the codes.
        /// </summary>
        public static readonly int[] EnviroNewPanelWithNewModeDeviceTypeList = new int[]
        {
            190, 191, 194, 199, 9102, 9103, 9106, 9108, 9109, 9112, 9113, 9114, 9118, 9119,
             9120,9122,9123, 9124, 9125, 9126, 9127, 9128, 9129, 9130, 9134, 9135, 9136,
             9138, 9139,9140,9141,9142,9143,9144,9145,9147,9148
        };

        /// <summary>
        /// Holds only 182, the one full-list code missing from the 60-button list.
        /// </summary>
        public static readonly int[] EnviroPanelHas36Buttons = new int[] { 182 };

        public static readonly int[] EnviroPanelHas60Buttons = new int[]
        {
            185, 187,190, 191, 192, 193, 194, 199, 9102, 9103, 9104, 9106, 9107, 9108, 9109, 9112, 9113, 9114,
            9115, 9116, 9117, 9118,9119, 9120,9122,9123, 9124, 9125, 9126, 9127, 9128,
            9129, 9130, 9134, 9135, 9136,9137,9138,9139,9140,9141,9142,9143,9144,9145,9147,9148,19107,19116,19117
        };

        /// <summary>
        /// Mixes codes from both button-count lists.
        /// </summary>
        public static readonly int[] EnviroNewPanelWithouButtonLink = new int[]
        {
             182, 185, 187, 190, 192, 193, 9104, 9107, 9115,9116,9117,19107,19116,19117
        };
        public static readonly int[] EnviroNewPanleOBLEZAVersionDeviceTypeList = new int[]
        {
            193
        };

        public static readonly int[] EnviroPanelHKTestVersion = new int[] { 190 };


        /// <summary>
        /// 睡眠功能
        /// </summary>
        public static readonly int[] EnviroPanelWithSleepFunction = new int[]
        { 192, 193, 194, 199, 9102, 9103, 9104, 9106, 9107, 9108, 9109, 9112, 9113, 9114, 9115, 9116, 9117, 9118, 9119, 9120,
            9122, 9123, 9124, 9125, 9126, 9127, 9128, 9129, 9130, 9134, 9135, 9136,9137,9138,9139,9140,9141,9142,9143,9144,9145,9147,9148,19107,19116,19117 };
    }
}

/*
 * Holds a single static device type code for the voice control panel; the class has no instance
 * state.
 */
using System;

namespace DeviceCommon
{
    [Serializable]
    public class SpeechControlPanelDeviceTypeList
    {
        public SpeechControlPanelDeviceTypeList()
        {
        }

        /// <summary>
        /// HDL语音控制面板设备类型列表
        /// </summary>
        public static readonly int[] RENVETOSpeechControlPanelDeviceTypeList = new int[] { 0x0000E2BA };
    }
}

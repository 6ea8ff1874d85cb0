/*
 * Base class for curtain devices, plus static lists of curtain device type codes. The lists are
 * checked with Contains to decide which settings a curtain device reads and writes. CurtainModule
 * uses NormalCurtainHasjoggletime to gate the jog times and NormalCurtainSpecialDeviceType707 to
 * skip the OFF delays.
 */
using System;

namespace DeviceCommon
{
    /// <summary>
    /// Adds no state; subclasses override both methods and call into these first.
    /// </summary>
    [Serializable]
    public class CurtainBasic : DeviceBasic
    {
        public CurtainBasic()
        {
        }
        //读取配置
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The read goes through ReadDeviceBasciCommonConfig rather than base.ReadDeviceConfig,
            // and returns false if that fails.
            if (ReadDeviceBasciCommonConfig(PageIndex) == false) return false;
            return true;
        }
        //保存配置
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The save calls base.SaveDeviceConfig and reports progress 1 only on success.
            if (base.SaveDeviceConfig(PageIndex) == false) return false;
            OnProcess(1);
            return true;
        }
    }
    /// <summary>
    /// A code may appear in several lists; for example 707 is in the full list, the normal,
    /// jog-time and 706 lists, and its own one-entry list.
    /// </summary>
    [Serializable]
    public static class CurtainDeviceTypeList
    {
        //窗帘列表
        public readonly static int[] RENVETOCurtainModuleDeviceType = new int[] { 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 710, 711, 712, 713, 714, 715, 716, 717, 718, 719, 720, 721, 5300, 5301, 9700, 9701, 9704, 10720, 10717, 10719 };
        //特定设备类型4in窗帘
        public readonly static int[] NormalCurtainSpecialDeviceType706 = new int[] { 706, 707, 713, 714, 719, 747, 748, 10719 };
        //特定设备类型1in窗帘
        public readonly static int[] NormalCurtainSpecialDeviceType707 = new int[] { 707 };
        //特定设备类型2in窗帘
        public readonly static int[] NormalCurtainSpecialDeviceType714 = new int[] { 714 };

        //特定设备类型2in窗帘马达分离型
        public readonly static int[] NormalMotorCurtainSpecialDeviceType715 = new int[] { 715 };

        //特定设备类型  ===============0716, 0717, 0718, 5301,10717 为HDC 窗帘モーター分離性 马达分离窗帘的卷帘窗帘
        public readonly static int[] NormalMotorCurtainSpecialDeviceType716 = new int[] { 716, 717, 718, 5301, 10717 };

        //普通窗帘
        public readonly static int[] NormalCurtainDeviceType = new int[] { 700, 701, 702, 703, 704, 705, 706, 707, 713, 714, 719, 10719 };
        //有ON-OFF延时的设备
        public readonly static int[] NormalCurtainHasjoggletime = new int[] { 706, 707, 713, 714, 719, 747, 748, 10719 };

        //马达窗帘
        public readonly static int[] NormalMotorCurtainDeviceType = new int[] { 708, 710, 712, 715, 720, 721, 5300, 10720, 9700, 9704 };

        //卷帘窗帘
        public readonly static int[] RollerCurtainDeviceType = new int[] { 709, 711, 716, 717, 718, 5301, 10717, 9701 };
        //HDL马达窗帘
        public readonly static int[] RENVETOMotorCurtainDeviceType = new int[] { 708, 710, 712, 715, 720, 721, 5300, 10720 };

        //创明普通窗帘
        public readonly static int[] ChuangMingCurtainDeviceType = new int[] { 9700, 9704 };

        //带灯光的创明预案
        public readonly static int[] ChuangMingCurtainDeviceTypeWithLED = new int[] { 9704 };


        //HDL卷帘窗帘
        public readonly static int[] RENVETORollerCurtainDeviceType = new int[] { 709, 711, 716, 717, 718, 5301, 10717 };

        //创明卷帘窗帘
        public readonly static int[] ChuangMingRollerCurtainDeviceType = new int[] { 9701 };

    }
}

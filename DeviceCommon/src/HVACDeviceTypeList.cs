/*
 * Groups numeric HVAC and floor-heating device type codes into static integer arrays, one per
 * controller kind or capability, so other code can classify a device by whether its type code
 * appears in a given array. There are no methods and no mutable state beyond the arrays
 * themselves. The groups overlap freely, so one code can fall into several categories at once. For
 * example, 723 appears in the general module list, the 723 group, the 726 group and the 0-10V fan
 * speed list. Meaning comes from membership, so the order of values inside an array does not
 * matter.
 */
using System;

namespace DeviceCommon
{
    /// <summary>
    /// Every member is a static readonly array, created once when the class is first used. The
    /// readonly modifier fixes which array each field refers to, but it does not stop the elements
    /// from being changed. Any code that writes into one of these arrays therefore changes the
    /// classification seen by every other caller.
    /// </summary>
    [Serializable]
    public static class HVACDeviceTypeList
    {
        // 空调使用的DeviceType
        public static readonly int[] HDLHVACModuleDeviceTypeLists = new int[] { 106, 107, 111, 112, 722, 723, 724, 725, 726, 727, 728, 730, 731, 732, 733, 734, 735, 736, 737, 739, 751, 3800, 3801, 3803, 3804, 3805, 3806, 3807, 3808, 3809, 3811, 3813, 3814, 3815, 10723 };

        // DeviceType RENVETO_HVAC_TempController
        public static readonly int[] HDLHVACModuleSpecialDeviceType106 = new int[] { 106 };

        // DeviceType RENVETO_HVAC_FI4Control
        public static readonly int[] HDLHVACModuleSpecialDeviceType723 = new int[] { 723, 751, 3804, 10723,3808,3813,3815 };

        /// <summary>
        /// This group holds exactly the codes of the 723 group, namely 723, 751, 3804, 10723, 3808,
        /// 3813 and 3815, plus 726 itself, listed in a slightly different order. As a result, any
        /// device that passes a 723 membership check also passes this one, while a 726 device
        /// passes only this one. Keep both arrays in step when adding a code to the 723 family.
        /// </summary>
        public static readonly int[] HDLHVACModuleSpecialDeviceType726 = new int[] { 723, 726, 751,3804,10723,3808, 3813,3815 };

        // DeviceType RENVETO_HVAC_VAVController
        public static readonly int[] HDLHVACModuleSpecialDeviceType727 = new int[] { 727, 3801, 3803,3809 };

        // DeviceType RENVETO_HVAC_FCOilValveController
        public static readonly int[] HDLHVACModuleSpecialDeviceType728 = new int[] { 728 };

        // DeviceType RENVETO_HVAC_SplitController
        public static readonly int[] HDLHVACModuleSpecialDeviceType730 = new int[] { 730 };

        // DeviceType RENVETO_HVAC_SplitGenral
        public static readonly int[] HDLHVACModuleSpecialDeviceType731 = new int[] { 731 };

        // DeviceType RENVETO_HVAC_VRVController
        public static readonly int[] HDLHVACModuleSpecialDeviceType732 = new int[] { 732 };

        // DeviceType RENVETO_HVAC_EliminatorController
        public static readonly int[] HDLHVACModuleSpecialDeviceType733 = new int[] { 733 };

        // DeviceType RENVETO_HVAC_FanModule
        public static readonly int[] HDLHVACModuleSpecialDeviceType734 = new int[] { 734 };

        // DeviceType RENVETO_HVAC_FCWaterValveController
        public static readonly int[] HDLHVACModuleSpecialDeviceType735 = new int[] { 735 };

        // DeviceType RENVETO_HVAC_RTUController
        public static readonly int[] HDLHVACModuleSpecialDeviceType736 = new int[] { 736 };

        // DeviceType RENVETO_HVAC_ACPartController
        public static readonly int[] HDLHVACModuleSpecialDeviceType737 = new int[] { 737 };

        // DeviceType RENVETO_HVAC_SplitControl
        public static readonly int[] HDLHVACModuleSpecialDeviceType739 = new int[] { 739 };

        // DeviceType RENVETO_HVAC_FreshAir
        public static readonly int[] HDLHVACModuleSpecialDeviceType751 = new int[] { 751 };

        // DeviceType RENVETO_HVAC_Radiation
        public static readonly int[] HDLHVACModuleSpecialDeviceType722 = new int[] { 722,3806,3814}; 

        // DeviceType RENVETO_FloorHeating_FHController
        public static readonly int[] HDLHVACModuleSpecialDeviceType3800 = new int[] { 3800 };

        // DeviceType RENVETO_FloorHeating_FHValve
        public static readonly int[] HDLHVACModuleSpecialDeviceType3801 = new int[] { 3801 ,3803,3809 };

        // DeviceType RENVETO_FloorHeating_AdditionalController
        public static readonly int[] HDLHVACModuleSpecialDeviceType3802 = new int[] { 3802 };

        // DeviceType RENVETO_FloorHeating_SustainHeat
        public static readonly int[] HDLHVACModuleSpecialDeviceType3803 = new int[] { 3803 };

        // DeviceType RENVETO_FloorHeating_FHValveController
        public static readonly int[] HDLHVACModuleSpecialDeviceType3804 = new int[] { 3804 };

        // DeviceType RENVETO_FloorHeating_FCController
        public static readonly int[] HDLHVACModuleSpecialDeviceType3805 = new int[] { 3805 };

        // DeviceType RENVETO_HVAC_FC_Mix_Controller
        public static readonly int[] HDLHVACModuleSpecialDeviceType3806 = new int[] { 3806 };

        // DeviceType   霍尔通讯-预留14组温度传感器(RENVETO_HVAC_T12RT14_CANController)
        public static readonly int[] HDLHVACModuleSpecialDeviceType3807 = new int[] { 3807 };

        // DeviceType    霍尔通讯-预留14组温度传感器霍尔(RENVETO_FloorHeating_TemWRT14_CAN_2）   
        public static readonly int[] HDLHVACModuleSpecialDeviceType3808 = new int[] { 3808 };    


        // DeviceType RENVETO_FloorHeating_FHValveWA_Controller
        public static readonly int[] HDLHVACModuleSpecialDeviceType3809 = new int[] { 3809 };

        // DeviceType   分体空调
        public static readonly int[] HDLHVACModuleSpecialDeviceType3811 = new int[] { 3811 };

        // 以前控制器版本过低，老方法控制，无法带风速
        public static readonly int[] HDLHVACModuleOldFirewareDeviceType = new int[] { 106,107,111,112,117 };

        // 拥有0-10V风速设置的空调模块DeviceType
        public static readonly int[] HDLHVACHas010VWindsSetting = new int[] { 723, 726, 727, 728, 734, 735, 739, 751, 3801, 3802, 3803, 3805, 3808, 3809, 3810, 3811, 3812, 3813,3814,3815,3816, 10723,753 };
        
        // 没有除湿功能的
        public static readonly int[] HDLHVACModuleWithoutDry = new int[] { 3814,3816 };
        
        /// <summary>
        /// These are the codes treated as having no heating protection. Several of them also appear
        /// in other groups, such as the older controller codes 106, 107, 111 and 112, the
        /// no-dehumidify codes 3814 and 3816, and 3811. A capability check for one of these devices
        /// therefore has to consult each relevant array independently.
        /// </summary>
        public static readonly int[] HDLHVACwithoutHeatingProtect = new int[] 
        
        { 
            106,107,111,112,724,725,726,730,731,733,736,737,749,3800,3805,3810,3812,3811,3814,3816
        };
    }
}

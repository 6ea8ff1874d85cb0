/*
 * Static read-only arrays of logic device type codes; the old-type code 1107 also appears in the
 * full list.
 */
using System;

namespace DeviceCommon
{
   [Serializable]
    public class LogicDeviceTypeList
    {
        public static readonly int[] LogicDeviceType = new int[] {1100,1101,1102,1103,1104,1105,1106,1107,1108,1109,1111,1134,11111};
        public static readonly int[] LogicDeviceTypeOldType = { 1107 };
    }
}

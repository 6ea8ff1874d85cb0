/*
 * Groups numeric device type codes into read-only arrays that the device classes test with
 * Contains to decide which features and exchanges apply, as GatewayStruct does for its read and
 * save sections. A code may appear in several arrays. Only the array references are readonly, so
 * their elements can still be changed.
 */
using System;

namespace DeviceCommon
{
    [Serializable]
    public static class FloorHeatingDeviceTypeList
    {
        public static readonly int[] RENVETOFloorHeatingDeviceType = { 210 ,
        211, 212, 208 ,209,207,213,10207};
        public static readonly int[] WithOutdoorSensorDeviceType = { 
        207, 208 ,209 ,211,212,213};
        public static readonly int[] RENVETOFloorHeatingDayNightPWMDeviceType = { 
        207, 212,213, 10207 };
        public static readonly int[] RENVETOFloorHeatingDeviceType209 = { 
        209 };
        public static readonly int[] RENVETOFloorHeatingG1DeviceType = { 
        210 };
        public static readonly int[] RENVETOFloorHeatingG2DeviceType = { 
            211 , 212, 208 ,209,207,213,10207};
        public static readonly int[] RENVETOFloorHeatingWith0to10VOutputInversionDeviceType = { 
           212 , 213
        };
        public static readonly int[] RENVETOFloorHeatingG2HaPumpDeviceType = { 
            207 , 208 ,212 , 213,10207
        };
        public static readonly int[] RENVETOFloorHeatingWithVoltageAdjust = { 
           213      };
    }

    [Serializable]
    public static class GatewayDeviceTypeList
    {
        public static readonly int[] HDLIPModuleDeviceTypeLists = {  228 , 229   ,  231    , 232   , 233,  234   ,  235
        ,    236   ,  237, 238, 740,  741   ,  742 , 743, 744   , 745    , 746,750 , 752 , 754 ,755 ,756,757  , 758 ,759, 4602, 4604, 4605  , 4606,4607,
             4609 , 4611,4612 ,4615,4617 ,36865 ,9600,19600 };
        /// <summary>
        /// Every code here is also in HDLIPModuleDeviceTypeLists; these types get the wireless and
        /// subnet ID filter sections in GatewayStruct.
        /// </summary>
        public static readonly int[] RFIpModuleDeviceType = {     
             740,  741   ,  742 , 743, 744   , 745    , 746,750 , 752 , 754 ,755 ,756,757  , 758 ,759 };
        public static readonly int[] IPModuleHasBlockDeviceType = {
             228, 740, 741, 742, 743, 744, 745  , 746 ,   4602,4604, 4605  ,  
              4611  ,4612 ,4615 ,4617 , 9600 ,19600};
        /// <summary>
        /// All of these are also RF types; they add the remote-control section with the mode, four
        /// remote addresses and per-button settings.
        /// </summary>
        public static readonly int[] WirelessGatewayWithButtonSetting = {       
            742 ,743    ,745 ,746, 755    
         };
        public static readonly int[] IPModuleWithNewMqttServerSet = { 754, 755,756,757  , 758 , 759   ,4611,4612,4615,4617 };
        public static readonly int[] IPModuleWithSecretKey = { 4615,757  , 758 , 759   ,4617 };

    }
}

/*
 * Groups device-type codes into static integer lists by device family, with one extension method
 * that tests membership so callers write deviceType.Contains(SomeList.Member). Each list is a
 * public static readonly int array shared by all callers. Membership is a linear search with
 * Array.IndexOf. A list holding one literal matches exactly that code, and an empty list matches
 * no code at all.
 */
using System;

namespace DeviceCommon
{
    /// <summary>
    /// Holds the membership test used against the lists below. It extends int, so the device type
    /// is the receiver and the list is the argument.
    /// </summary>
    public static class DeviceTypeExtensions
    {
        //DeviceType.Contains(XDeviceTypeList.Y)
        public static bool Contains(this int deviceType, int[] list)
        {
            // A null list returns false without throwing. An empty array makes IndexOf return -1,
            // so the result is false too. For example,
            // 3073.Contains(DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3073) finds the
            // code at index 0 and returns true, while 3074 against the same list gives -1 and
            // returns false.
            return list != null && Array.IndexOf(list, deviceType) >= 0;
        }
    }

    // Device-type lists: no line of the code lists their codes. A list whose name ends in a type
    // number holds that number; every other list is left empty (codes unknown) until filled.
    [Serializable]
    public static class DryContactDeviceType
    {
        /// <summary>
        /// In this class only MS04IOModuleDeviceTypeList116 holds a code. A Contains check against
        /// any other list here returns false for every device type.
        /// </summary>
        public static readonly int[] DimmerLowLimitReadE0A3SaveE0A1 = new int[] { };
        public static readonly int[] DimmerWith2Ch = new int[] { };
        public static readonly int[] DimmerWithDryContactDeviceType = new int[] { };
        public static readonly int[] DryConatactDeviceTypeWithAlarmInversoion = new int[] { };
        public static readonly int[] DryContactDeviceTypeWithSecurityList = new int[] { };
        public static readonly int[] DryContactWithLightSceneDeviceType = new int[] { };
        public static readonly int[] MS04DryContactMS38DryType = new int[] { };
        public static readonly int[] MS04DryContactMS38DryTypeSpecial = new int[] { };
        public static readonly int[] MS04DryContactWithE000PublicCMD = new int[] { };
        public static readonly int[] MS04DryContactWithFunctionID = new int[] { };
        public static readonly int[] MS04DryContactWithMax49TargetsCountDeviceType = new int[] { };
        public static readonly int[] MS04DryContactWithOutputInput = new int[] { };
        public static readonly int[] MS04DryContactWithTemperatureBroadcast = new int[] { };
        public static readonly int[] MS04GetTameredDeviceTypeList = new int[] { };
        public static readonly int[] MS04HasSaveDimmerFlags = new int[] { };
        public static readonly int[] MS04IModuleWithCombinationONAndOFF = new int[] { };
        public static readonly int[] MS04IModuleWithTemperature = new int[] { };
        public static readonly int[] MS04IOModuleDeviceTypeList = new int[] { };
        /// <summary>
        /// Single-code list: 116.Contains(MS04IOModuleDeviceTypeList116) is true, and any other
        /// value, such as 117, is false. Readonly fixes only the array reference, so writing an
        /// element would change the result for every caller.
        /// </summary>
        public static readonly int[] MS04IOModuleDeviceTypeList116 = new int[] { 116 };
        public static readonly int[] MS04NormalDeviceTypeList = new int[] { };
        public static readonly int[] MS04WirelessSmallDevicesDeviceTypeList = new int[] { };
        public static readonly int[] MS04WithoutKeyDoorbellEnable = new int[] { };
        public static readonly int[] MS04withStairLight = new int[] { };
        public static readonly int[] MSO4IModuleWithMode11 = new int[] { };
        public static readonly int[] MSO4IModuleWithModeSingleDoubleClick = new int[] { };
        public static readonly int[] RENVETODryContactDeviceTypeList = new int[] { };
        public static readonly int[] RelayLowLimitReadE0A3SaveE0A1 = new int[] { };
        /// <summary>
        /// Each relay list in this run is empty, so a device of any type matches none of them, and
        /// checks against several of them at once all come out false together.
        /// </summary>
        public static readonly int[] RelayWioutoffDelay = new int[] { };
        public static readonly int[] RelayWith12ch = new int[] { };
        public static readonly int[] RelayWith2ch = new int[] { };
        public static readonly int[] RelayWith3ch = new int[] { };
        public static readonly int[] RelayWith4ch = new int[] { };
        public static readonly int[] RelayWith6ch = new int[] { };
        public static readonly int[] RelayWith8ch = new int[] { };
        public static readonly int[] RelayWithoffProtectDealy = new int[] { };
        public static readonly int[] RelayWithoutPoweron = new int[] { };
        /// <summary>
        /// The wireless lists here are empty as well. A check such as
        /// type.Contains(WirelessMS04WithRelayChn) returns false whatever the type.
        /// </summary>
        public static readonly int[] Wireless010VDimmerWithDimmerChn = new int[] { };
        public static readonly int[] WirelessDimmerWithDryContact = new int[] { };
        public static readonly int[] WirelessMS04WithDimmerChn = new int[] { };
        public static readonly int[] WirelessMS04WithOneCurtain = new int[] { };
        public static readonly int[] WirelessMS04WithOneCurtainG2 = new int[] { };
        public static readonly int[] WirelessMS04WithRelayChn = new int[] { };
        public static readonly int[] WirelessMS04WithRelayWith2Chn = new int[] { };
        public static readonly int[] WirelessMS04WithRelayWithNewCMD = new int[] { };
        public static readonly int[] WithCurrentDetection = new int[] { };
        public static readonly int[] WithLed = new int[] { };
    }

    /// <summary>
    /// Every list in this class is empty, so Contains returns false for any device type against any
    /// of them.
    /// </summary>
    [Serializable]
    public static class NormalPanelDeviceTypeList
    {
        public static readonly int[] IranSpeicalTouchButtonPanelDeviceType = new int[] { };
        public static readonly int[] KMLSpeicalBigButtonPanelDeviceType = new int[] { };
        public static readonly int[] NormalNewWIFIPanelDeviceType = new int[] { };
        public static readonly int[] NormalPanelWithRelayBaseDevice = new int[] { };
        public static readonly int[] NormalRoundButtonPanelDeviceType = new int[] { };
        public static readonly int[] NormalRoundButtonPanelE0E2SpecialDeviceType = new int[] { };
        public static readonly int[] NormalRoundButtonPanelWithoutColorDeviceType = new int[] { };
        public static readonly int[] NormalTouchButtonPanelDeviceType = new int[] { };
        public static readonly int[] NormalTouchButtonPanelOldIcDeviceType = new int[] { };
        public static readonly int[] NormalWIFIPanelDeviceType = new int[] { };
        public static readonly int[] PanelBigButtonDeviceList = new int[] { };
        public static readonly int[] PanelTorlelorPanelWithOutTemperature = new int[] { };
        public static readonly int[] PanelWithAtmega32ICAlriZa = new int[] { };
        public static readonly int[] RENVETONormalPanelDeviceTypeList = new int[] { };
        public static readonly int[] TorsatecTouchButtonPanelDeviceType = new int[] { };
        public static readonly int[] TorsatecTouchButtonPanelWith2ChannelDeviceType = new int[] { };
        public static readonly int[] TorsatecTouchButtonPanelWith4ChannelDeviceType = new int[] { };
        public static readonly int[] TorsatecTouchButtonPanelWith6ChannelDeviceType = new int[] { };
        public static readonly int[] WirelessSimpleFloorHeatingDeviceTypeList = new int[] { };
        public static readonly int[] WithStandbyFunctionPanleDeviceType = new int[] { };
        public static readonly int[] ZenvidexOldPanleDeviceList = new int[] { };
        public static readonly int[] ZenvidexPanleDeviceList = new int[] { };
        /// <summary>
        /// The lower-case prefixed lists follow the same rule as the rest of this class: each is
        /// empty and matches no code.
        /// </summary>
        public static readonly int[] minBacklightHasColorDeviceType = new int[] { };
        public static readonly int[] minBacklightWith1ChannelPanleDeviceType = new int[] { };
        public static readonly int[] minBacklightWith2ChannelPanleDeviceType = new int[] { };
        public static readonly int[] minBacklightWith4ChannelPanleDeviceType = new int[] { };
        public static readonly int[] minBacklightwithoutDelayTimeDeviceType = new int[] { };
        public static readonly int[] minHasBacklightChannelPanleDeviceType = new int[] { };
        public static readonly int[] minHasLEDSleepModePanleDeviceType = new int[] { };
        public static readonly int[] minNormalPanleWithServerTypeDeviceType = new int[] { };
        public static readonly int[] minPanelBacklightinParam2DeviceType = new int[] { };
        public static readonly int[] minPanelDeviceTypeWithLightTypeChange = new int[] { };
        public static readonly int[] minPanelHasSleepFunPanelDeviceType = new int[] { };
        public static readonly int[] minPanelWith3RelayChnDeviceType = new int[] { };
        public static readonly int[] minPanelWithBaseWiredDeviceType = new int[] { };
        public static readonly int[] minPanelwithoutBacklightDeviceType = new int[] { };
        public static readonly int[] minPanle14KeyDeviceType = new int[] { };
        public static readonly int[] minWirelessOLEDCheckTargetsDeviceType = new int[] { };
        public static readonly int[] minWirelessOLEDDeviceType = new int[] { };
        public static readonly int[] minWithButtonGroupPanelDeviceType = new int[] { };
        public static readonly int[] minWithButtonGroupPanelDeviceTypeWith1 = new int[] { };
        public static readonly int[] minWithButtonGroupPanelDeviceTypeWith2 = new int[] { };
        public static readonly int[] minWithButtonGroupPanelDeviceTypeWith3 = new int[] { };
        public static readonly int[] minWithButtonGroupPanelDeviceTypeWith4 = new int[] { };
        public static readonly int[] minWithLocalColorPanelDeviceType = new int[] { };
        public static readonly int[] minWithRGBModePanelDeviceType = new int[] { };
        public static readonly int[] mintSpecial3ButtonTouchPanleDeviceType = new int[] { };
    }

    /// <summary>
    /// Only MatalMultiFunctionDeviceType2192 holds a code here. AllMatalMultiFunctionDeviceTypeList
    /// is empty, so 2192 matches the 2192 list but not the All list.
    /// </summary>
    [Serializable]
    public static class MatalMultiFunctionDeviceTypeList
    {
        public static readonly int[] AllMatalMultiFunctionDeviceTypeList = new int[] { };
        public static readonly int[] MatalMultiFunctionDeviceMPL40E_TILE_Panle = new int[] { };
        public static readonly int[] MatalMultiFunctionDeviceSatinTemperaturePanle = new int[] { };
        /// <summary>
        /// Single-code list: 2192 returns true. Any other value, including 2191 or 2193, returns
        /// false.
        /// </summary>
        public static readonly int[] MatalMultiFunctionDeviceType2192 = new int[] { 2192 };
        public static readonly int[] MatalMultiFunctionDeviceTypeListWithHumidity = new int[] { };
        public static readonly int[] MatalMultiFunctionDeviceTypeListWithOutTempBroadcast = new int[] { };
        public static readonly int[] MatalMultiFunctionDeviceTypeListWithTemperatureType = new int[] { };
        public static readonly int[] MatalMultiFunctionDeviceTypeWithoutEnviroment = new int[] { };
        public static readonly int[] MatalMutiFunctionDeviceHAVCWithThermostat = new int[] { };
    }

    /// <summary>
    /// Only LEDDimmerSpecialDevice648 holds a code in this class. The remaining lists are empty.
    /// </summary>
    [Serializable]
    public static class DMXDeviceTypeList
    {
        public static readonly int[] DMXDeviceTypeWith255InputList = new int[] { };
        public static readonly int[] DMXHas99SerialDeviceTypeLists = new int[] { };
        public static readonly int[] DMXHasDimmingProfileDeviceTypeList = new int[] { };
        public static readonly int[] DMXWith512DeviceType = new int[] { };
        public static readonly int[] DMXWith512NormalDeviceType = new int[] { };
        public static readonly int[] HDLDMXDeviceTypeList = new int[] { };
        public static readonly int[] HDLDMXDeviceTypeWithLogicChannel = new int[] { };
        /// <summary>
        /// Single-code list: 648.Contains(LEDDimmerSpecialDevice648) finds index 0 and returns
        /// true. Every other code returns false.
        /// </summary>
        public static readonly int[] LEDDimmerSpecialDevice648 = new int[] { 648 };
        public static readonly int[] old48DMXDeviceTypeLists = new int[] { };
    }

    /// <summary>
    /// The five RS232SpecialDeviceTypeAs lists with a number each hold one distinct code, so any
    /// device type matches at most one of them. All other lists in this class are empty.
    /// </summary>
    [Serializable]
    public static class Rs232DeviceTypeList
    {
        public static readonly int[] RS232485ToBusDevice1 = new int[] { };
        public static readonly int[] RS232DeviceLisRS232TargettWith20 = new int[] { };
        public static readonly int[] RS232DeviceLisRS232tWith200CMD = new int[] { };
        public static readonly int[] RS232DeviceListHasCurtain = new int[] { };
        public static readonly int[] RS232DeviceListHasCurtainCount = new int[] { };
        public static readonly int[] RS232DeviceListHasCurtainTypeChoose = new int[] { };
        public static readonly int[] RS232DeviceListWithReply = new int[] { };
        public static readonly int[] RS232DeviceListWithSomfyID = new int[] { };
        public static readonly int[] RS232DeviceTypeHasBusToRS232DeviceTypeList = new int[] { };
        public static readonly int[] RS232DeviceTypeWithoutMode = new int[] { };
        /// <summary>
        /// Each of these five lists matches exactly the number in its name. For example, 1122 is
        /// true only against RS232SpecialDeviceTypeAs1122 and false against the lists for 1074,
        /// 1136, 1141 and 1146.
        /// </summary>
        public static readonly int[] RS232SpecialDeviceTypeAs1074 = new int[] { 1074 };
        public static readonly int[] RS232SpecialDeviceTypeAs1122 = new int[] { 1122 };
        public static readonly int[] RS232SpecialDeviceTypeAs1136 = new int[] { 1136 };
        public static readonly int[] RS232SpecialDeviceTypeAs1141 = new int[] { 1141 };
        public static readonly int[] RS232SpecialDeviceTypeAs1146 = new int[] { 1146 };
        /// <summary>
        /// Unlike its numbered neighbours, this list is empty and matches no code.
        /// </summary>
        public static readonly int[] RS232SpecialDeviceTypeAsModbus = new int[] { };
        public static readonly int[] RS232WithoutRS232ToBusDeviceList = new int[] { };
        public static readonly int[] Rs232FilterConvertorGateway = new int[] { };
    }

    /// <summary>
    /// Seven lists in this class hold one code each: 239, 3073, 3074, 3077, 3081, 3082 and 3089.
    /// The other lists, including minDoorBellDeviceType, are empty.
    /// </summary>
    [Serializable]
    public static class DoorbellDeviceTypeList
    {
        public static readonly int[] minDoorBellDeviceType = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeHasWaitDelay = new int[] { };
        /// <summary>
        /// The numbered lists hold distinct codes, so a device type is true for at most one Special
        /// list. For example, 3077 matches minDoorBellDeviceTypeSpecial3077 only.
        /// </summary>
        public static readonly int[] minDoorBellDeviceTypeSpecial239 = new int[] { 239 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3073 = new int[] { 3073 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3074 = new int[] { 3074 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3077 = new int[] { 3077 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3081 = new int[] { 3081 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3082 = new int[] { 3082 };
        public static readonly int[] minDoorBellDeviceTypeSpecial3089 = new int[] { 3089 };
        public static readonly int[] minDoorBellDeviceTypeSpecialTouchBell = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeWithLEDStaus = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeWithoutColor = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeWithoutHotel = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeWithoutSensitivity = new int[] { };
        public static readonly int[] minDoorBellDeviceTypeWithoutTouchSensitivity = new int[] { };
        public static readonly int[] minDoorBellSpecialColorDeviceType = new int[] { };
    }

    /// <summary>
    /// Four lists here hold one code each (3076, 3078, 3080, 3085). The remaining three lists are
    /// empty.
    /// </summary>
    [Serializable]
    public static class HotelCardReaderDeviceTypeList
    {
        /// <summary>
        /// For example, 3080 is true against CardReaderSpecialDevice3080 and false against the
        /// other three numbered lists.
        /// </summary>
        public static readonly int[] CardReaderSpecialDevice3076 = new int[] { 3076 };
        public static readonly int[] CardReaderSpecialDevice3078 = new int[] { 3078 };
        public static readonly int[] CardReaderSpecialDevice3080 = new int[] { 3080 };
        public static readonly int[] CardReaderSpecialDevice3085 = new int[] { 3085 };
        public static readonly int[] DoorLockSpecialDeviceType = new int[] { };
        public static readonly int[] RENVETOCardReaderDeviceType = new int[] { };
        public static readonly int[] RENVETOHasColorSettingAndRGBDeviceType = new int[] { };
    }

    /// <summary>
    /// All seven lists in this class are empty.
    /// </summary>
    [Serializable]
    public static class DimmerDeviceType
    {
        public static readonly int[] DALIDimmerDeviceTypeLists = new int[] { };
        public static readonly int[] DALIDimmerDeviceTypeWithColorTemperature = new int[] { };
        public static readonly int[] Dimmer010V = new int[] { };
        public static readonly int[] DimmerModuleOldHighPerfoMance = new int[] { };
        public static readonly int[] DimmerModuleOldHighPerfoManceWith99Scene = new int[] { };
        public static readonly int[] DimmerModuleWithOneSequence = new int[] { };
        public static readonly int[] RENVETODimmerDeviceTypeList = new int[] { };
    }

    /// <summary>
    /// All four lists in this class are empty, so no device type matches any of them.
    /// </summary>
    [Serializable]
    public static class HotelACPanelDeviceTypeList
    {
        public static readonly int[] mintHotelACDeviceType = new int[] { };
        public static readonly int[] mintHotelACDeviceTypeWithColor = new int[] { };
        public static readonly int[] mintHotelACDeviceTypeWithSensitivity = new int[] { };
        public static readonly int[] mintHotelNewACDeviceType3 = new int[] { };
    }

    /// <summary>
    /// AllMixMoudleDeviceType is empty, so it does not include 599. Type 599 is matched only
    /// through MixMoudleDeviceType599.
    /// </summary>
    [Serializable]
    public static class MixMoudleDeviceType
    {
        public static readonly int[] AllMixMoudleDeviceType = new int[] { };
        public static readonly int[] MixMoudleDeviceType599 = new int[] { 599 };
    }

    /// <summary>
    /// Each of the three lists in this class is empty.
    /// </summary>
    [Serializable]
    public static class Sensor_7In1DeviceTypeList
    {
        public static readonly int[] RENVETO7in1DeviceType = new int[] { };
        public static readonly int[] RENVETO7in1DeviceTypeWith12Logic = new int[] { };
        public static readonly int[] RENVETO7in1DeviceTypeWithConstBright = new int[] { };
    }

    /// <summary>
    /// Each of the three lists in this class is empty.
    /// </summary>
    [Serializable]
    public static class Sensor_8In1DeviceTypeList
    {
        public static readonly int[] RENVETO8in1DeviceType = new int[] { };
        public static readonly int[] RENVETO8in1DeviceTypeWithConstLux = new int[] { };
        public static readonly int[] RENVETO8in1DeviceTypewithTemperature = new int[] { };
    }

    /// <summary>
    /// This class and the single-list classes after it each hold one empty list, so a check against
    /// any of them returns false.
    /// </summary>
    [Serializable]
    public static class RelayDeviceTypeList
    {
        public static readonly int[] RENVETORelayDeviceTypeList = new int[] { };
    }

    [Serializable]
    public static class Sensor_MiniDeviceTypeList
    {
        public static readonly int[] RENVETOMiniSenserDeviceTypeList = new int[] { };
    }

    [Serializable]
    public static class Sensor_MSWDeviceTypeList
    {
        public static readonly int[] RENVETOWindRainSensorDeviceType = new int[] { };
    }

    [Serializable]
    public static class Sensor_MSPUDeviceTypeList
    {
        public static readonly int[] HDLMSPUSenserDeviceTypeList = new int[] { };
    }

    [Serializable]
    public static class Sensor_MSPUBRFDeviceTypeList
    {
        public static readonly int[] RENVETONormalWirelessSensorDeviceTypeList = new int[] { };
    }

    [Serializable]
    public static class Sensor_MSOUTDeviceTypeList
    {
        public static readonly int[] HDLMSOUTDeviceType = new int[] { };
    }

    [Serializable]
    public static class Sensor_12In1DeviceTypeList
    {
        public static readonly int[] RENVETO12in1DeviceType = new int[] { };
    }

}

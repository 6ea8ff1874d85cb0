/*
 * Holds bus command numbers and the reply payload offset as constants. DataCode gives the index of
 * the first data byte in a reply buffer. RENVETOWriteCMD has one plain constant, RS232ToBusMode.
 * Each of its other members is a property whose getter passes its own qualified name to
 * UnknownBusCommand.Named through the private Unknown helper. Nothing is stored for those members,
 * so every read of one runs that helper again.
 */
using System;

namespace DeviceCommon
{
    /// <summary>
    /// 数据包中负载（数据区）的起始下标：回复包 date[IndexofPayload] 为第一个数据字节。
    /// Sensor_7In1 reads the same replies (0xDB3E, 0x161C) at [26] where Sensor_8In1 reads IndexofPayload.
    /// </summary>
    public static class DataCode
    {
        /// <summary>
        /// Index 26 means a reply must hold at least 27 bytes before its first payload byte can be
        /// read. DeviceBasic parses its replies with its own PayloadIndex of 25, so check which
        /// reply layout is being parsed before moving code from one offset to the other.
        /// </summary>
        public const int IndexofPayload = 26;
    }

    /// <summary>
    /// RS232/RS485 转换器的读写命令。Only RS232ToBusMode follows from the code: RS232.cs writes the mode
    /// with 58414 and keeps it matched to this read (read = write - 2). No line of the code shows the
    /// other codes: they are UnknownBusCommand.NotShown, and sending one throws NotSupportedException
    /// rather than send a guessed command (offline and default-config devices read as usual).
    /// </summary>
    public static class RENVETOWriteCMD
    {
        /// <summary>
        /// A const is compiled into the code that uses it. The properties below are instead
        /// evaluated each time they are accessed.
        /// </summary>
        public const int RS232ToBusMode = 58412;
        /// <summary>
        /// These are expression-bodied properties with no backing value, so every access calls
        /// Unknown again with the member's name.
        /// </summary>
        public static int BusAndRS485ParamAreaRead => Unknown(nameof(BusAndRS485ParamAreaRead));
        public static int BusAndRS485ParamAreaWrite => Unknown(nameof(BusAndRS485ParamAreaWrite));
        public static int BusAndRsParamAreaRead => Unknown(nameof(BusAndRsParamAreaRead));
        public static int BusAndRsParamAreaWrite => Unknown(nameof(BusAndRsParamAreaWrite));
        public static int BusToRS232NameAreaRead => Unknown(nameof(BusToRS232NameAreaRead));
        public static int BusToRS232NameAreaWrite => Unknown(nameof(BusToRS232NameAreaWrite));
        public static int BusToRS232TargetAreaRead => Unknown(nameof(BusToRS232TargetAreaRead));
        public static int BusToRS232TargetAreaWrite => Unknown(nameof(BusToRS232TargetAreaWrite));
        public static int BusToRS485NameAreaRead => Unknown(nameof(BusToRS485NameAreaRead));
        public static int BusToRS485NameAreaWrite => Unknown(nameof(BusToRS485NameAreaWrite));
        public static int BusToRS485TargetAreaRead => Unknown(nameof(BusToRS485TargetAreaRead));
        public static int BusToRS485TargetAreaWrite => Unknown(nameof(BusToRS485TargetAreaWrite));
        public static int Curtain => Unknown(nameof(Curtain));
        public static int CurtainParamWrite => Unknown(nameof(CurtainParamWrite));
        public static int FHMouduleRemarkRead => Unknown(nameof(FHMouduleRemarkRead));
        public static int FHMouduleRemarkWrite => Unknown(nameof(FHMouduleRemarkWrite));
        public static int RS232SeriesParamAreaRead => Unknown(nameof(RS232SeriesParamAreaRead));
        public static int RS232SeriesParamAreaWrite => Unknown(nameof(RS232SeriesParamAreaWrite));
        public static int RS232ToBusNameAreaRead => Unknown(nameof(RS232ToBusNameAreaRead));
        /// <summary>
        /// The ForModbus and ForModbusReadReal variants are separate members, so each one produces
        /// its own qualified name even though all of them go through the same helper.
        /// </summary>
        public static int RS232ToBusNameAreaReadForModbus => Unknown(nameof(RS232ToBusNameAreaReadForModbus));
        public static int RS232ToBusNameAreaWrite => Unknown(nameof(RS232ToBusNameAreaWrite));
        public static int RS232ToBusNameAreaWriteForModbus => Unknown(nameof(RS232ToBusNameAreaWriteForModbus));
        public static int RS232ToBusSomfyIDRead => Unknown(nameof(RS232ToBusSomfyIDRead));
        public static int RS232ToBusSomfyIDWrite => Unknown(nameof(RS232ToBusSomfyIDWrite));
        public static int RS232ToBusTargetAreaRead => Unknown(nameof(RS232ToBusTargetAreaRead));
        public static int RS232ToBusTargetAreaReadForModbusReadReal => Unknown(nameof(RS232ToBusTargetAreaReadForModbusReadReal));
        public static int RS232ToBusTargetAreaWrite => Unknown(nameof(RS232ToBusTargetAreaWrite));
        public static int RS232ToBusTargetAreaWriteForModbusReadReal => Unknown(nameof(RS232ToBusTargetAreaWriteForModbusReadReal));
        public static int RS485SeriesParamAreaRead => Unknown(nameof(RS485SeriesParamAreaRead));
        public static int RS485SeriesParamAreaWrite => Unknown(nameof(RS485SeriesParamAreaWrite));
        public static int RS485ToBUSTargetAreaRead => Unknown(nameof(RS485ToBUSTargetAreaRead));
        public static int RS485ToBusNameAreaRead => Unknown(nameof(RS485ToBusNameAreaRead));
        public static int RS485ToBusNameAreaWrite => Unknown(nameof(RS485ToBusNameAreaWrite));
        public static int RS485ToBusParamAreaRead => Unknown(nameof(RS485ToBusParamAreaRead));
        public static int RS485ToBusParamAreaWrite => Unknown(nameof(RS485ToBusParamAreaWrite));
        public static int RS485ToBusTargetAreaWrite => Unknown(nameof(RS485ToBusTargetAreaWrite));
        public static int RSToBusParamAreaRead => Unknown(nameof(RSToBusParamAreaRead));
        public static int RSToBusParamAreaWrite => Unknown(nameof(RSToBusParamAreaWrite));
        public static int Rs232FilterConvertorGatewayRead => Unknown(nameof(Rs232FilterConvertorGatewayRead));
        public static int Rs232FilterConvertorGatewayWrite => Unknown(nameof(Rs232FilterConvertorGatewayWrite));
        public static int ThirdPartConfigCountRead => Unknown(nameof(ThirdPartConfigCountRead));
        public static int ThirdPartConfigCountWrite => Unknown(nameof(ThirdPartConfigCountWrite));
        public static int ThirdPartConfigInfoRead => Unknown(nameof(ThirdPartConfigInfoRead));
        public static int ThirdPartConfigInfoWrite => Unknown(nameof(ThirdPartConfigInfoWrite));
        public static int ThirdPartConfigIntervalRead => Unknown(nameof(ThirdPartConfigIntervalRead));
        public static int ThirdPartConfigIntervalWrite => Unknown(nameof(ThirdPartConfigIntervalWrite));

        /// <summary>
        /// The class name is added in front, so reading Curtain passes "RENVETOWriteCMD.Curtain".
        /// Because the name comes from nameof, this string follows the member if it is renamed.
        /// </summary>
        private static int Unknown(string name)
        {
            return UnknownBusCommand.Named("RENVETOWriteCMD." + name);
        }
    }
}

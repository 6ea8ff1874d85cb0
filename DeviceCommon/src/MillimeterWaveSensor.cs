/*
 * Declares a millimeter wave sensor that adds only a JSON-serialized marker string to SensorBasic,
 * plus a static list of two device type codes.
 */
namespace DeviceCommon
{
    public class MillimeterWaveSensor : SensorBasic
    {
        /// <summary>
        /// The attribute makes Json.NET persist this private field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        /// <summary>
        /// 智能家居毫米波传感器 JSON标记
        /// </summary>
        private string _MillimeterWaveSensorJsonMark = "MillimeterWaveSensorJsonMark";

        public MillimeterWaveSensor()
        {
        }

        /// <summary>
        /// 智能家居毫米波传感器 JSON标记
        /// </summary>
        public string MillimeterWaveSensorJsonMark
        {
            get { return _MillimeterWaveSensorJsonMark; }
        }
    }

    //智能家居设备类型列表
    public static class MillimeterWaveDeviceTypeList
    {
        public static readonly int[] AllMillimeterWaveDeviceTypeList = new int[] { 0x00000578, 0x00000579 };
    }
}

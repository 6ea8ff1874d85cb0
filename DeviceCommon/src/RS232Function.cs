/*
 * Defines two serializable models for a serial-to-bus gateway. BusToRS232 holds four trigger
 * parameter bytes and a list of RS232ToBus entries as its outputs. RS232ToBus holds a serial
 * command as a byte list, a format type, an end count, and the bus targets to control. Property
 * setters store the value and then call the inherited NotifyPropertyChanged, while the lists and
 * save flags are plain members.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// BUS转RS232/485: 一条总线命令(Param1~4)触发一组 RS232 输出
    /// </summary>
    [Serializable]
    public class BusToRS232 : FunctionBasic
    {
        public BusToRS232() : base() { }
        public BusToRS232(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// [JsonProperty] forces Json.NET to write this private type marker into each serialized
        /// entry.
        /// </summary>
        [JsonProperty]
        private string _BusToRS232JsonMark = "BusToRS232";

        private byte _Param1, _Param2, _Param3, _Param4;
        public byte Param1 { get { return _Param1; } set { _Param1 = value; NotifyPropertyChanged(_Param1, nameof(Param1)); } }
        public byte Param2 { get { return _Param2; } set { _Param2 = value; NotifyPropertyChanged(_Param2, nameof(Param2)); } }
        public byte Param3 { get { return _Param3; } set { _Param3 = value; NotifyPropertyChanged(_Param3, nameof(Param3)); } }
        public byte Param4 { get { return _Param4; } set { _Param4 = value; NotifyPropertyChanged(_Param4, nameof(Param4)); } }
        public bool isSaveParam { get; set; }
        /// <summary>
        /// Each output entry reuses the RS232ToBus model, so one bus trigger can drive several
        /// serial commands.
        /// </summary>
        public List<RS232ToBus> ControlTarget = new List<RS232ToBus>();

        /// <summary>
        /// No line of this code base shows how a bus-to-RS232 entry is fired for a test, so this
        /// throws instead of sending a guessed command.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            throw UnknownBusCommand.For("BusToRS232.TestChannel");
        }
    }

    /// <summary>
    /// RS232/485转BUS: 一条串口命令(RSCMD)触发总线目标
    /// </summary>
    [Serializable]
    public class RS232ToBus : FunctionBasic
    {
        public RS232ToBus() : base() { }
        public RS232ToBus(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _RS232ToBusJsonMark = "RS232ToBus";

        private byte _FormatType, _EndCount;
        public byte FormatType { get { return _FormatType; } set { _FormatType = value; NotifyPropertyChanged(_FormatType, nameof(FormatType)); } }
        public byte EndCount { get { return _EndCount; } set { _EndCount = value; NotifyPropertyChanged(_EndCount, nameof(EndCount)); } }
        /// <summary>
        /// The serial command is kept as a growable byte list and starts empty.
        /// </summary>
        public List<byte> RSCMD = new List<byte>();
        public List<ControlTargets> Targets = new List<ControlTargets>();
        public bool isSave232Param { get; set; }
    }
}

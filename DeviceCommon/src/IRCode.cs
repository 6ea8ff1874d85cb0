/*
 * Declares three function types. IRCode keeps an IR code string with its device, length, index and
 * temperature numbers. IRAC adds only a JSON marker to ACCommon. UniversalFunction keeps a
 * four-channel status and configuration and can switch its channel on the bus. Their setters raise
 * FunctionBasic's change event with the new value, while the isSave and isDelete flags raise
 * nothing. UniversalFunction.TestChannel alternates between on and off on each call, tracked in
 * TestStatus, and IRCode.TestChannel throws.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// 红外码(学习码或码库码)
    /// </summary>
    [Serializable]
    public class IRCode : FunctionBasic
    {
        public IRCode() : base() { }
        public IRCode(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _IRCodeJsonMark = "IRCode";

        /// <summary>
        /// This starts as an empty string, so Codes is non-null on a new object until null is
        /// assigned.
        /// </summary>
        private string _Codes = "";
        private byte _IRDeviceID, _IRLength;
        private int _IRDeviceCodeIndex, _CodesTemperatureID;

        public string Codes { get { return _Codes; } set { _Codes = value; NotifyPropertyChanged(_Codes, nameof(Codes)); } }
        public byte IRDeviceID { get { return _IRDeviceID; } set { _IRDeviceID = value; NotifyPropertyChanged(_IRDeviceID, nameof(IRDeviceID)); } }
        public byte IRLength { get { return _IRLength; } set { _IRLength = value; NotifyPropertyChanged(_IRLength, nameof(IRLength)); } }
        public int IRDeviceCodeIndex { get { return _IRDeviceCodeIndex; } set { _IRDeviceCodeIndex = value; NotifyPropertyChanged(_IRDeviceCodeIndex, nameof(IRDeviceCodeIndex)); } }
        public int CodesTemperatureID { get { return _CodesTemperatureID; } set { _CodesTemperatureID = value; NotifyPropertyChanged(_CodesTemperatureID, nameof(CodesTemperatureID)); } }
        public bool isSaveCodes { get; set; }
        public bool isDeleteCodes { get; set; }

        /// <summary>
        /// 红外码测试. No line of this code base shows the command that fires a stored IR code, so
        /// this throws instead of sending a guessed code.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // Throws the NotSupportedException built by UnknownBusCommand.For, leaving the grid
            // cell and the test state as they were.
            throw UnknownBusCommand.For("IRCode.TestChannel");
        }
    }

    /// <summary>
    /// 红外空调 (功能类型 IRAC 属于空调大类 0x07)
    /// </summary>
    [Serializable]
    public class IRAC : ACCommon
    {
        public IRAC() : base() { }
        public IRAC(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _IRACJsonMark = "IRAC";
    }

    /// <summary>
    /// 通用开关(UV)
    /// </summary>
    [Serializable]
    public class UniversalFunction : FunctionBasic
    {
        public UniversalFunction() : base() { }
        public UniversalFunction(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _UniversalFunctionJsonMark = "UniversalFunction";

        private int _FourChannelIRUVStatus;
        public int FourChannelIRUVStatus { get { return _FourChannelIRUVStatus; } set { _FourChannelIRUVStatus = value; NotifyPropertyChanged(_FourChannelIRUVStatus, nameof(FourChannelIRUVStatus)); } }
        public List<byte> FourChannelIRUVConfig = new List<byte>();
        public bool isSaveFourChannelIRUVConfig { get; set; }

        /// <summary>
        /// Toggles the universal switch with 0xE01C [UV id][0xFF on / 0x00 off], the switch command
        /// the curtain and IR sender code sends (Basic.cs, HDLHDLIRSenderBasic.cs).
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // The (byte) cast keeps the low eight bits of LoopID, and the second byte starts as
            // 0x00, the off value.
            byte[] dataBuf = new byte[2] { (byte)LoopID, 0x00 };
            // Only TestStatus 0x00 counts as off. From 0x00 the call sends [LoopID, 0xFF] and
            // stores 0xFF. From any other value, e.g. 0xFF or a stray 0x01, it sends [LoopID,
            // 0x00] and stores 0x00.
            if (TestStatus == 0x00)
            {
                dataBuf[1] = 0xFF;
                TestStatus = 0xFF;
                cell.Value = Properties.Resources.ON;
            }
            else
            {
                TestStatus = 0x00;
                cell.Value = Properties.Resources.OFF;
            }
            // TestStatus and the cell are updated before the packet is queued, so a failed send
            // still leaves both showing the new state.
            HDLUDP.AddBufToSndList(ref dataBuf, 0xE01C, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp, false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using DeviceCommon.Properties;

namespace DeviceCommon
{
    //传感器基类
    [Serializable]
    public class SensorBasic : DeviceBasic
    {
        // UV备注: 写 0x164E (Sensor_8In1/12In1). No line of the code reads a UV remark; the read
        // command 0x164C (write - 2, as 0xF00E/0xF010 for channel remarks) is assumed.
        protected const int CmdReadUVRemark = 0x164C;

        public SensorBasic()
        {
        }

        /// <summary>
        /// Every setter below notifies with the new value on every assignment, even when it is
        /// unchanged, and none checks the range.
        /// </summary>
        private byte _ButtonSensorEnable;
        public byte ButtonSensorEnable { get { return _ButtonSensorEnable; } set { _ButtonSensorEnable = value; NotifyPropertyChanged(_ButtonSensorEnable, nameof(ButtonSensorEnable)); } }
        private byte _ConstantLuxCycle;
        public byte ConstantLuxCycle { get { return _ConstantLuxCycle; } set { _ConstantLuxCycle = value; NotifyPropertyChanged(_ConstantLuxCycle, nameof(ConstantLuxCycle)); } }
        private byte _ConstantLuxEnable;
        public byte ConstantLuxEnable { get { return _ConstantLuxEnable; } set { _ConstantLuxEnable = value; NotifyPropertyChanged(_ConstantLuxEnable, nameof(ConstantLuxEnable)); } }
        private byte _ConstantLuxLowLimit;
        public byte ConstantLuxLowLimit { get { return _ConstantLuxLowLimit; } set { _ConstantLuxLowLimit = value; NotifyPropertyChanged(_ConstantLuxLowLimit, nameof(ConstantLuxLowLimit)); } }
        private byte _DryContact1SensorEnable;
        public byte DryContact1SensorEnable { get { return _DryContact1SensorEnable; } set { _DryContact1SensorEnable = value; NotifyPropertyChanged(_DryContact1SensorEnable, nameof(DryContact1SensorEnable)); } }
        private byte _DryContact2SensorEnable;
        public byte DryContact2SensorEnable { get { return _DryContact2SensorEnable; } set { _DryContact2SensorEnable = value; NotifyPropertyChanged(_DryContact2SensorEnable, nameof(DryContact2SensorEnable)); } }
        private byte _IRSensitivity;
        public byte IRSensitivity { get { return _IRSensitivity; } set { _IRSensitivity = value; NotifyPropertyChanged(_IRSensitivity, nameof(IRSensitivity)); } }
        private byte _IRSensorEnable;
        public byte IRSensorEnable { get { return _IRSensorEnable; } set { _IRSensorEnable = value; NotifyPropertyChanged(_IRSensorEnable, nameof(IRSensorEnable)); } }
        private byte _IRSensorIndicatorEnable;
        public byte IRSensorIndicatorEnable { get { return _IRSensorIndicatorEnable; } set { _IRSensorIndicatorEnable = value; NotifyPropertyChanged(_IRSensorIndicatorEnable, nameof(IRSensorIndicatorEnable)); } }
        private byte _IRSimulateEnable;
        public byte IRSimulateEnable { get { return _IRSimulateEnable; } set { _IRSimulateEnable = value; NotifyPropertyChanged(_IRSimulateEnable, nameof(IRSimulateEnable)); } }
        private byte _IRSimulateValue;
        public byte IRSimulateValue { get { return _IRSimulateValue; } set { _IRSimulateValue = value; NotifyPropertyChanged(_IRSimulateValue, nameof(IRSimulateValue)); } }
        private byte _LogicSensorEnable;
        public byte LogicSensorEnable { get { return _LogicSensorEnable; } set { _LogicSensorEnable = value; NotifyPropertyChanged(_LogicSensorEnable, nameof(LogicSensorEnable)); } }
        private byte _LuxCompensation;
        public byte LuxCompensation { get { return _LuxCompensation; } set { _LuxCompensation = value; NotifyPropertyChanged(_LuxCompensation, nameof(LuxCompensation)); } }
        private byte _LuxSensorEnable;
        public byte LuxSensorEnable { get { return _LuxSensorEnable; } set { _LuxSensorEnable = value; NotifyPropertyChanged(_LuxSensorEnable, nameof(LuxSensorEnable)); } }
        private byte _LuxSimulateEnable;
        public byte LuxSimulateEnable { get { return _LuxSimulateEnable; } set { _LuxSimulateEnable = value; NotifyPropertyChanged(_LuxSimulateEnable, nameof(LuxSimulateEnable)); } }
        private byte _MaxTargetCount;
        public byte MaxTargetCount { get { return _MaxTargetCount; } set { _MaxTargetCount = value; NotifyPropertyChanged(_MaxTargetCount, nameof(MaxTargetCount)); } }
        private byte _SensorPowerOnDelay;
        public byte SensorPowerOnDelay { get { return _SensorPowerOnDelay; } set { _SensorPowerOnDelay = value; NotifyPropertyChanged(_SensorPowerOnDelay, nameof(SensorPowerOnDelay)); } }
        private byte _SimulateStatus;
        public byte SimulateStatus { get { return _SimulateStatus; } set { _SimulateStatus = value; NotifyPropertyChanged(_SimulateStatus, nameof(SimulateStatus)); } }
        private byte _TemperatureCompensation;
        public byte TemperatureCompensation { get { return _TemperatureCompensation; } set { _TemperatureCompensation = value; NotifyPropertyChanged(_TemperatureCompensation, nameof(TemperatureCompensation)); } }
        private byte _TemperatureSensorEnable;
        public byte TemperatureSensorEnable { get { return _TemperatureSensorEnable; } set { _TemperatureSensorEnable = value; NotifyPropertyChanged(_TemperatureSensorEnable, nameof(TemperatureSensorEnable)); } }
        private byte _TemperatureSimulateEnable;
        public byte TemperatureSimulateEnable { get { return _TemperatureSimulateEnable; } set { _TemperatureSimulateEnable = value; NotifyPropertyChanged(_TemperatureSimulateEnable, nameof(TemperatureSimulateEnable)); } }
        private byte _TemperatureSimulateValue;
        public byte TemperatureSimulateValue { get { return _TemperatureSimulateValue; } set { _TemperatureSimulateValue = value; NotifyPropertyChanged(_TemperatureSimulateValue, nameof(TemperatureSimulateValue)); } }
        private byte _ULSensitivity;
        public byte ULSensitivity { get { return _ULSensitivity; } set { _ULSensitivity = value; NotifyPropertyChanged(_ULSensitivity, nameof(ULSensitivity)); } }
        private byte _ULSensorEnable;
        public byte ULSensorEnable { get { return _ULSensorEnable; } set { _ULSensorEnable = value; NotifyPropertyChanged(_ULSensorEnable, nameof(ULSensorEnable)); } }
        private byte _ULSensorIndicatorEnable;
        public byte ULSensorIndicatorEnable { get { return _ULSensorIndicatorEnable; } set { _ULSensorIndicatorEnable = value; NotifyPropertyChanged(_ULSensorIndicatorEnable, nameof(ULSensorIndicatorEnable)); } }
        private byte _ULSimulateEnable;
        public byte ULSimulateEnable { get { return _ULSimulateEnable; } set { _ULSimulateEnable = value; NotifyPropertyChanged(_ULSimulateEnable, nameof(ULSimulateEnable)); } }
        private byte _ULSimulateValue;
        public byte ULSimulateValue { get { return _ULSimulateValue; } set { _ULSimulateValue = value; NotifyPropertyChanged(_ULSimulateValue, nameof(ULSimulateValue)); } }
        private byte _UV1SensorEnable;
        public byte UV1SensorEnable { get { return _UV1SensorEnable; } set { _UV1SensorEnable = value; NotifyPropertyChanged(_UV1SensorEnable, nameof(UV1SensorEnable)); } }
        private byte _UV2SensorEnable;
        public byte UV2SensorEnable { get { return _UV2SensorEnable; } set { _UV2SensorEnable = value; NotifyPropertyChanged(_UV2SensorEnable, nameof(UV2SensorEnable)); } }
        private byte _WorkingIndicatorEnable;
        public byte WorkingIndicatorEnable { get { return _WorkingIndicatorEnable; } set { _WorkingIndicatorEnable = value; NotifyPropertyChanged(_WorkingIndicatorEnable, nameof(WorkingIndicatorEnable)); } }
        private int _ConstantLuxKI;
        public int ConstantLuxKI { get { return _ConstantLuxKI; } set { _ConstantLuxKI = value; NotifyPropertyChanged(_ConstantLuxKI, nameof(ConstantLuxKI)); } }
        private int _ConstantLuxKP;
        public int ConstantLuxKP { get { return _ConstantLuxKP; } set { _ConstantLuxKP = value; NotifyPropertyChanged(_ConstantLuxKP, nameof(ConstantLuxKP)); } }
        private int _ConstantLuxValue;
        public int ConstantLuxValue { get { return _ConstantLuxValue; } set { _ConstantLuxValue = value; NotifyPropertyChanged(_ConstantLuxValue, nameof(ConstantLuxValue)); } }
        private int _LuxSimulateValue;
        public int LuxSimulateValue { get { return _LuxSimulateValue; } set { _LuxSimulateValue = value; NotifyPropertyChanged(_LuxSimulateValue, nameof(LuxSimulateValue)); } }
        private int _MaxLogicCount;
        public int MaxLogicCount { get { return _MaxLogicCount; } set { _MaxLogicCount = value; NotifyPropertyChanged(_MaxLogicCount, nameof(MaxLogicCount)); } }
        private double _CurrentUseSpace;
        public double CurrentUseSpace { get { return _CurrentUseSpace; } set { _CurrentUseSpace = value; NotifyPropertyChanged(_CurrentUseSpace, nameof(CurrentUseSpace)); } }
        public bool isSaveConstantLux { get; set; }
        public bool isSaveLogicEnable { get; set; }
        public bool isSaveLogicPowerOnRecovery { get; set; }
        public bool isSaveSensorCompensationOrSensitivity { get; set; }
        public bool isSaveSensorEnable { get; set; }
        public bool isSaveSimulate { get; set; }
        public bool isSensorIndicator { get; set; }

        public List<SensorLogic> mySensorLogicList = new List<SensorLogic>();
        public List<PanelAC.SensorInfo> mySensorSecuritySetting = new List<PanelAC.SensorInfo>();
        /// <summary>
        /// ObservableCollection raises CollectionChanged when ReadLogicUVRemark adds an entry, so
        /// bound views see it.
        /// </summary>
        public ObservableCollection<UVRemark> myUVRemark = new ObservableCollection<UVRemark>();
        public List<IRCode> IRCodes = new List<IRCode>();

        //读万能开关备注; 回复: UVID, 20 字节备注, 自动关闭使能, 自动关闭时间(高字节在前)
        //isAddWhenMissing: 列表中没有该 UV 时加入
        public bool ReadLogicUVRemark(byte UVID, bool isAddWhenMissing)
        {
            byte[] bufbyte = new byte[] { UVID };
            // The reply is read back from bufbyte below, so the buffer must be passed by ref.
            if (!HDLUDP.AddBufToSndList(ref bufbyte, CmdReadUVRemark, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, UVID))
                return false;
            // If the list holds the same UVID twice, only the first entry is updated.
            UVRemark oUV = myUVRemark.FirstOrDefault(p => p.UVID == UVID);
            if (oUV == null)
            {
                // The method still returns true here, but nothing is stored.
                if (!isAddWhenMissing) return true;
                oUV = new UVRemark { UVID = UVID };
                myUVRemark.Add(oUV);
            }
            if (!isReadDefaultConfig && bufbyte.Length >= PayloadIndex + 24)
            {
                byte[] bytRemark = new byte[20];
                Array.Copy(bufbyte, PayloadIndex + 1, bytRemark, 0, 20);
                // Trim drops leading and trailing whitespace left in the fixed 20-byte field.
                oUV.Remark = CommonFunction.Byte2String(bytRemark).Trim();
                // An enable byte of 0 stores 0 whatever the time bytes hold. For example, enable 1
                // with 0x01 0x2C gives 300 seconds.
                oUV.AutoOFFTime = bufbyte[PayloadIndex + 21] == 0 ? 0 : bufbyte[PayloadIndex + 22] * 256 + bufbyte[PayloadIndex + 23];
            }
            // This flag is cleared after every successful send, whether or not the reply was
            // parsed.
            oUV.isSaveUVInfo = false;
            CommonFunction.TimeBetwnNext(10, this);
            return true;
        }

        //万能开关备注
        [Serializable]
        public class UVRemark
        {
            public byte UVID { get; set; }
            public string Remark { get; set; } = "";
            //自动关闭时间(秒), 0 = 不自动关闭
            public int AutoOFFTime { get; set; }
            public byte CurrentStatus { get; set; }
            public bool isSaveUVInfo { get; set; }
        }

        //传感器逻辑
        [Serializable]
        public class SensorLogic : FunctionBasic
        {
            [JsonProperty]
            private string _SensorLogicJsonMark = "SensorLogic";

            public SensorLogic() : base() { }
            /// <summary>
            /// Only this constructor creates the two LogicUVInfo objects. The parameterless one
            /// leaves them null.
            /// </summary>
            public SensorLogic(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid)
            {
                myLogicUVInfo1 = new LogicUVInfo(deviceGuid, projectGuid);
                myLogicUVInfo2 = new LogicUVInfo(deviceGuid, projectGuid);
            }

            //条件使能: 16 位掩码, 下面的 bool 属性各对应一位
            private int _LogicConditionEnable;
            public int LogicConditionEnable { get { return _LogicConditionEnable; } set { _LogicConditionEnable = value; NotifyPropertyChanged(_LogicConditionEnable, nameof(LogicConditionEnable)); } }
            /// <summary>
            /// Sets or clears only the given bits and keeps the rest. For example, 0x3 with (0x2,
            /// false) gives 0x1. The change goes through the property, so it raises a
            /// LogicConditionEnable notification.
            /// </summary>
            private void SetConditionBit(int bit, bool value)
            {
                LogicConditionEnable = value ? (LogicConditionEnable | bit) : (LogicConditionEnable & ~bit);
            }
            private byte _ButtonSesnroCondition;
            public byte ButtonSesnroCondition { get { return _ButtonSesnroCondition; } set { _ButtonSesnroCondition = value; NotifyPropertyChanged(_ButtonSesnroCondition, nameof(ButtonSesnroCondition)); } }
            private byte _DryContact1SesnroCondition;
            public byte DryContact1SesnroCondition { get { return _DryContact1SesnroCondition; } set { _DryContact1SesnroCondition = value; NotifyPropertyChanged(_DryContact1SesnroCondition, nameof(DryContact1SesnroCondition)); } }
            private byte _DryContact2SesnroCondition;
            public byte DryContact2SesnroCondition { get { return _DryContact2SesnroCondition; } set { _DryContact2SesnroCondition = value; NotifyPropertyChanged(_DryContact2SesnroCondition, nameof(DryContact2SesnroCondition)); } }
            private byte _IRSesnroCondition;
            public byte IRSesnroCondition { get { return _IRSesnroCondition; } set { _IRSesnroCondition = value; NotifyPropertyChanged(_IRSesnroCondition, nameof(IRSesnroCondition)); } }
            private byte _LogicConditionNumber;
            public byte LogicConditionNumber { get { return _LogicConditionNumber; } set { _LogicConditionNumber = value; NotifyPropertyChanged(_LogicConditionNumber, nameof(LogicConditionNumber)); } }
            private byte _LogicConditionStatus;
            public byte LogicConditionStatus { get { return _LogicConditionStatus; } set { _LogicConditionStatus = value; NotifyPropertyChanged(_LogicConditionStatus, nameof(LogicConditionStatus)); } }
            private byte _LogicRelation;
            public byte LogicRelation { get { return _LogicRelation; } set { _LogicRelation = value; NotifyPropertyChanged(_LogicRelation, nameof(LogicRelation)); } }
            private byte _PowerONRecovery;
            public byte PowerONRecovery { get { return _PowerONRecovery; } set { _PowerONRecovery = value; NotifyPropertyChanged(_PowerONRecovery, nameof(PowerONRecovery)); } }
            private byte _TemperatureHighLimit;
            public byte TemperatureHighLimit { get { return _TemperatureHighLimit; } set { _TemperatureHighLimit = value; NotifyPropertyChanged(_TemperatureHighLimit, nameof(TemperatureHighLimit)); } }
            private byte _TemperatureLowLimit;
            public byte TemperatureLowLimit { get { return _TemperatureLowLimit; } set { _TemperatureLowLimit = value; NotifyPropertyChanged(_TemperatureLowLimit, nameof(TemperatureLowLimit)); } }
            private byte _ULSesnroCondition;
            public byte ULSesnroCondition { get { return _ULSesnroCondition; } set { _ULSesnroCondition = value; NotifyPropertyChanged(_ULSesnroCondition, nameof(ULSesnroCondition)); } }
            private int _FalseDelayTime;
            public int FalseDelayTime { get { return _FalseDelayTime; } set { _FalseDelayTime = value; NotifyPropertyChanged(_FalseDelayTime, nameof(FalseDelayTime)); } }
            private int _HumidityHighLimit;
            public int HumidityHighLimit { get { return _HumidityHighLimit; } set { _HumidityHighLimit = value; NotifyPropertyChanged(_HumidityHighLimit, nameof(HumidityHighLimit)); } }
            private int _HumidityLowLimit;
            public int HumidityLowLimit { get { return _HumidityLowLimit; } set { _HumidityLowLimit = value; NotifyPropertyChanged(_HumidityLowLimit, nameof(HumidityLowLimit)); } }
            private int _LuxHighLimit;
            public int LuxHighLimit { get { return _LuxHighLimit; } set { _LuxHighLimit = value; NotifyPropertyChanged(_LuxHighLimit, nameof(LuxHighLimit)); } }
            private int _LuxLowLimit;
            public int LuxLowLimit { get { return _LuxLowLimit; } set { _LuxLowLimit = value; NotifyPropertyChanged(_LuxLowLimit, nameof(LuxLowLimit)); } }
            private int _TureDelayTime;
            public int TureDelayTime { get { return _TureDelayTime; } set { _TureDelayTime = value; NotifyPropertyChanged(_TureDelayTime, nameof(TureDelayTime)); } }
            /// <summary>
            /// These flags store nothing of their own. They read and write bits of
            /// LogicConditionEnable, and bits 0x4, 0x8 and 0x10 have no property here.
            /// </summary>
            public bool TemperatureSensorEnable { get { return (LogicConditionEnable & 0x1) != 0; } set { SetConditionBit(0x1, value); } }
            public bool LuxSensorEnable { get { return (LogicConditionEnable & 0x2) != 0; } set { SetConditionBit(0x2, value); } }
            public bool IRSensorEnable { get { return (LogicConditionEnable & 0x20) != 0; } set { SetConditionBit(0x20, value); } }
            public bool ButtonSensorEnable { get { return (LogicConditionEnable & 0x40) != 0; } set { SetConditionBit(0x40, value); } }
            public bool DryContact1SensorEnable { get { return (LogicConditionEnable & 0x40) != 0; } set { SetConditionBit(0x40, value); } }
            public bool DryContact2SensorEnable { get { return (LogicConditionEnable & 0x80) != 0; } set { SetConditionBit(0x80, value); } }
            public bool UV1SensorEnable { get { return (LogicConditionEnable & 0x100) != 0; } set { SetConditionBit(0x100, value); } }
            public bool UV2SensorEnable { get { return (LogicConditionEnable & 0x200) != 0; } set { SetConditionBit(0x200, value); } }
            public bool LogicConditionSensorEnable { get { return (LogicConditionEnable & 0x400) != 0; } set { SetConditionBit(0x400, value); } }
            public bool ULSensorEnable { get { return (LogicConditionEnable & 0x800) != 0; } set { SetConditionBit(0x800, value); } }

            public bool isSaveLogicLogicConfig { get; set; }
            public LogicUVInfo myLogicUVInfo1 { get; set; }
            public LogicUVInfo myLogicUVInfo2 { get; set; }
            /// <summary>
            /// The TrueTarget and FalseTarget lists start empty.
            /// </summary>
            public List<ControlTargets> TrueTarget = new List<ControlTargets>();
            public List<ControlTargets> FalseTarget = new List<ControlTargets>();

            //逻辑条件中的万能开关
            [Serializable]
            public class LogicUVInfo : FunctionBasic
            {
                public LogicUVInfo() : base() { }
                public LogicUVInfo(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

                private byte _ID;
                private byte _Condition;
                public byte ID { get { return _ID; } set { _ID = value; NotifyPropertyChanged(_ID, nameof(ID)); } }
                public byte Condition { get { return _Condition; } set { _Condition = value; NotifyPropertyChanged(_Condition, nameof(Condition)); } }

                //测试: 万能开关控制 0xE01C (通道, 0xFF 开 / 0x00 关), as MusicModule.TestChannel sends it
                public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
                {
                    byte[] bTem = new byte[2];
                    bTem[0] = ID;
                    if (TestStatus == 0)
                    {
                        bTem[1] = 0xff;
                        TestStatus = 1;
                        // TestStatus and the cell change before the send below, whatever that send
                        // returns.
                        cell.Value = Resources.ON;
                    }
                    else
                    {
                        bTem[1] = 0x00;
                        TestStatus = 0;
                        cell.Value = Resources.OFF;
                    }
                    // The command goes to temp's subnet and device, not to anything stored in this
                    // object.
                    HDLUDP.AddBufToSndList(ref bTem, 0xe01c, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp);
                }
            }
        }
    }
}

/*
 * Reads and writes the configuration of an eight-in-one sensor through request/reply exchanges
 * made with HDLUDP.AddBufToSndList. ReadDeviceConfig runs the base read first. For each selected
 * page it sends requests, takes fields from the reply starting at DataCode.IndexofPayload, and
 * clears the matching isSave flags. SaveDeviceConfig runs the base save first, then sends each
 * group when PageIndex is AllInfo or that group's isSave flag is set, and clears the flag after
 * the send succeeds. Both methods return false as soon as a required exchange fails, and values
 * already updated stay updated; progress is reported through OnProcess up to 100.
 */
using MQTTnet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// Sensor_8In1 extends SensorBasic with the indicator, sensor-enable, compensation,
    /// constant-lux, logic, security and IR-code handling of the eight-in-one sensor. The fields it
    /// reads and writes, such as IRSensitivity, mySensorLogicList and IRCodes, are not declared in
    /// this class, so they come from its base class chain.
    /// </summary>
    [Serializable]
    public class Sensor_8In1 : SensorBasic
    {
        /// <summary>
        /// JsonProperty makes Json.NET serialize this private field with the object. Its value
        /// starts as the fixed string "Sensor_8In1" and is exposed only through the read-only
        /// Sensor_8In1JsonMark property below.
        /// </summary>
        [JsonProperty]
        private string _Sensor_8In1JsonMark = "Sensor_8In1";

        [JsonProperty]
        /// <summary>
        /// 存储当前传感器类型是否含有LED工作状态，以如下违规方式来表示。
        /// 对于false值，一部分是因为读取旧数据库引起的序列化后赋值为false的情况
        /// 对于使用新方式读取，离线构造以及导入工程设备，赋值都会通过csConst来处理，其值为true
        /// </summary>
        public bool isHasLEDWorkState = true;

        /// <summary>
        /// The parameterless constructor adds nothing beyond the field initializers, so
        /// isHasLEDWorkState starts true and the mark string is set. Json.NET can call it when it
        /// rebuilds the object.
        /// </summary>
        public Sensor_8In1()
        {

        }

        /// <summary>
        /// This property has no setter, so deserialization can change the value only through the
        /// JsonProperty attribute on the backing field.
        /// </summary>
        public string Sensor_8In1JsonMark { get { return _Sensor_8In1JsonMark; } }


        /// <summary>
        /// 读取八合一传感器默认配置
        /// </summary>
        public void ReadSensor8In1DefaulConfig()
        {
            // This always asks for a full AllInfo read. Whether the read values are replaced by
            // defaults depends on isReadDefaultConfig, which this method does not set.
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }


        /// <summary>
        /// AllInfo reads the SensorBasic, SensorLogic, SensorSecurity and SensorIR blocks; any
        /// other PageIndex value reads only its own block, plus whatever the base read and
        /// ReadDeviceRemarkAddSetReadPages cover. Each exchange passes the ref buffer to
        /// HDLUDP.AddBufToSndList and, when it returns true, reads the reply bytes from
        /// DataCode.IndexofPayload onward. The method returns false at the first failed exchange
        /// and leaves already-read fields in place.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // One buffer is used for every request and reply. Before each call it is reset, either
            // to null or to the request's index bytes, because the previous reply is still in it.
            byte[] date = null;
            // The base read must succeed first; when it fails, nothing in this class is touched.
            if (!base.ReadDeviceConfig(PageIndex)) return false;

            OnProcess(1);
            // The SensorBasic block covers indicators, sensor enables, temperature compensation,
            // IR sensitivity and, for some types, constant lux.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorBasic)
            {

                // The two indicator enables come from the second and third payload bytes. The
                // wireless argument is true when DeviceType is in
                // CsConst.minAllWirelessDeviceType; most requests here pass that same expression,
                // while the constant-lux and IR requests pass false.
                if (HDLUDP.AddBufToSndList(ref date, 0xDB3E, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this)) //2023/08/26 增加处理标识，避免与其它信息冲突。无线面板区分以此方式进行
                {
                    IRSensorIndicatorEnable = date[DataCode.IndexofPayload + 1];
                    WorkingIndicatorEnable = date[DataCode.IndexofPayload + 2];

                    // Default mode still needs the device to reply. It only overwrites what was
                    // parsed, and here it turns both indicators on.
                    if (isReadDefaultConfig)
                    {
                        IRSensorIndicatorEnable = 1;
                        WorkingIndicatorEnable = 1;
                    }

                    // Clearing the dirty flag keeps SaveDeviceConfig from resending the
                    // indicators, unless PageIndex is AllInfo or they are edited again.
                    isSensorIndicator = false;

                    // After each successful read exchange, CommonFunction.TimeBetwnNext is called
                    // with 10. The save path uses 20, and the IR-code recovery step uses 8000.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }

                OnProcess(2);

                date = null;
                // The reply holds seven enable bytes in a fixed order starting at the first
                // payload byte: temperature, lux, IR, dry contact 1, dry contact 2, UV1, UV2.
                // SaveDeviceConfig writes them back in the same order.
                if (HDLUDP.AddBufToSndList(ref date, 0x165E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this)) //2023/08/26 增加处理标识，避免与其它信息冲突。无线面板区分以此方式进行
                {
                    TemperatureSensorEnable = date[DataCode.IndexofPayload];
                    LuxSensorEnable = date[DataCode.IndexofPayload + 1];
                    IRSensorEnable = date[DataCode.IndexofPayload + 2];
                    DryContact1SensorEnable = date[DataCode.IndexofPayload + 3];
                    DryContact2SensorEnable = date[DataCode.IndexofPayload + 4];
                    UV1SensorEnable = date[DataCode.IndexofPayload + 5];
                    UV2SensorEnable = date[DataCode.IndexofPayload + 6];

                    if (isReadDefaultConfig)
                    {
                        TemperatureSensorEnable = 1;
                        LuxSensorEnable = 1;
                        IRSensorEnable = 1;
                        DryContact1SensorEnable = 1;
                        DryContact2SensorEnable = 1;
                        UV1SensorEnable = 1;
                        UV2SensorEnable = 1;
                    }

                    // The sensor enables now match the device, so a partial save skips them until
                    // they are changed again.
                    isSaveSensorEnable = false;

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                OnProcess(3);

                date = null;
                // Only the first payload byte is kept, as the temperature compensation. The save
                // path sends it followed by three zero bytes.
                if (HDLUDP.AddBufToSndList(ref date, 0x1641, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    TemperatureCompensation = date[DataCode.IndexofPayload];
                    // One flag, isSaveSensorCompensationOrSensitivity, covers both this value and
                    // IRSensitivity; it is cleared again after the sensitivity read.
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                //关于红外遥控接收器灵敏度

                date = null;
                // IR sensitivity is one byte, and default mode forces it to 8.
                if (HDLUDP.AddBufToSndList(ref date, 0x166E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    IRSensitivity = date[DataCode.IndexofPayload];

                    if (isReadDefaultConfig)
                    {
                        IRSensitivity = 8;
                    }

                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;


                // Constant-lux settings are read only for device types listed in
                // RENVETO8in1DeviceTypeWithConstLux. For other types these fields keep their
                // current values.
                if (Sensor_8In1DeviceTypeList.RENVETO8in1DeviceTypeWithConstLux.Contains(DeviceType))
                {
                    date = null;
                    if (HDLUDP.AddBufToSndList(ref date, 0x16A9, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                    {
                        ConstantLuxEnable = date[DataCode.IndexofPayload];
                        // Two-byte values are big-endian: high byte times 256 plus low byte. Bytes
                        // 0x07 and 0xD0 give 7*256+208 = 2000, and KP and KI below use the same
                        // layout.
                        ConstantLuxValue = date[DataCode.IndexofPayload + 1] * 256 + date[DataCode.IndexofPayload + 2];
                        ConstantLuxKP = date[DataCode.IndexofPayload + 3] * 256 + date[DataCode.IndexofPayload + 4];
                        ConstantLuxKI = date[DataCode.IndexofPayload + 5] * 256 + date[DataCode.IndexofPayload + 6];
                        ConstantLuxCycle = date[DataCode.IndexofPayload + 7];

                        // The low limit is a single byte at payload offset 8, after the one-byte
                        // cycle at offset 7.
                        ConstantLuxLowLimit = date[DataCode.IndexofPayload + 8];

                        CommonFunction.TimeBetwnNext(10, this);

                        if (isReadDefaultConfig)
                        {
                            ConstantLuxEnable = 1;
                            ConstantLuxValue = 2000;
                            ConstantLuxKP = 1;
                            ConstantLuxKI = 1;
                            ConstantLuxCycle = 1;
                        }

                        // Clearing isSaveConstantLux here skips the constant-lux group on a later
                        // partial save until it is edited.
                        isSaveConstantLux = false;
                    }
                    else return false;
                }

                OnProcess(4);
            }
            OnProcess(10);

            // The SensorLogic block rebuilds every logic with its name, configuration, UV statuses
            // and true and false targets.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorLogic)
            {
                date = null;
                // The reply holds one enable byte per logic, copied for MaxLogicCount entries;
                // logic i uses enableStatus[i - 1].
                if (HDLUDP.AddBufToSndList(ref date, 0x165A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    byte[] enableStatus = new byte[MaxLogicCount];

                    Array.Copy(date, DataCode.IndexofPayload, enableStatus, 0, MaxLogicCount);

                    // This flag is cleared as soon as the enable bytes arrive, before the
                    // per-logic reads, so it stays clear even if a later logic read fails.
                    isSaveLogicEnable = false;
                    CommonFunction.TimeBetwnNext(10, this);

                    //读逻辑配置
                    for (byte i = 1; i <= MaxLogicCount; i++)
                    {
                        // Logics are matched by LoopID, so an existing SensorLogic object is
                        // reused with its data. A missing one is created with this device's and
                        // project's GUIDs and appended, so after the loop each LoopID from 1 to
                        // MaxLogicCount has an entry.
                        SensorLogic oTmp = null;
                        if (mySensorLogicList.Where(p => p.LoopID == i).Count() > 0)
                        {
                            oTmp = mySensorLogicList.Where(p => p.LoopID == i).FirstOrDefault();
                        }
                        else
                        {
                            oTmp = new SensorLogic(DeviceGuid, ProjectGuid);
                            oTmp.LoopID = i;

                            mySensorLogicList.Add(oTmp);
                        }
                        // This enable byte from the device decides, below, whether the full
                        // configuration and the targets of this logic are read.
                        oTmp.FunctionEnable = enableStatus[i - 1];

                        // The request payload is the logic number, and the extra arguments true
                        // and i passed to AddBufToSndList carry the same number.
                        date = new byte[] { i };

                        //读逻辑名称
                        if (HDLUDP.AddBufToSndList(ref date, 0x1648, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                        {
                            // The name is 20 bytes starting one byte after the payload start,
                            // decoded with CommonFunction.Byte2String.
                            byte[] LName = new byte[20];
                            for (int j = 0; j < 20; j++)
                            {
                                LName[j] = date[DataCode.IndexofPayload + 1 + j];
                            }
                            oTmp.Name = CommonFunction.Byte2String(LName);
                            // Clearing isSaveName here means a partial save resends the name only
                            // after it is edited.
                            oTmp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        // The full configuration, UV statuses and targets are read only for
                        // enabled logics, or for every logic in default mode. Disabled logics take
                        // the reset branch below without any further exchange.
                        if (oTmp.FunctionEnable == 1 || isReadDefaultConfig)//逻辑开关打开 Recall默认值
                        {
                            date = new byte[] { i };
                            //读逻辑配置
                            if (HDLUDP.AddBufToSndList(ref date, 0x1650, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                            {
                                // Payload offsets: 1 relation, 2 condition-enable byte, 3-4 true
                                // delay, 5-8 lux low and high limits, 9-11 IR and dry-contact
                                // conditions, 12-15 the two UV IDs with their conditions, 16-17
                                // false delay, 18-19 temperature limits. SaveDeviceConfig builds
                                // its 0x1652 payload with the same offsets.
                                oTmp.LogicRelation = date[DataCode.IndexofPayload + 1];
                                oTmp.LogicConditionEnable = date[DataCode.IndexofPayload + 2];
                                oTmp.TureDelayTime = date[DataCode.IndexofPayload + 3] * 256 + date[DataCode.IndexofPayload + 4];

                                oTmp.LuxLowLimit = date[DataCode.IndexofPayload + 5] * 256 + date[DataCode.IndexofPayload + 6];
                                oTmp.LuxHighLimit = date[DataCode.IndexofPayload + 7] * 256 + date[DataCode.IndexofPayload + 8];

                                oTmp.IRSesnroCondition = date[DataCode.IndexofPayload + 9];
                                oTmp.DryContact1SesnroCondition = date[DataCode.IndexofPayload + 10];
                                oTmp.DryContact2SesnroCondition = date[DataCode.IndexofPayload + 11];

                                oTmp.TemperatureLowLimit = date[DataCode.IndexofPayload + 18];
                                oTmp.TemperatureHighLimit = date[DataCode.IndexofPayload + 19];

                                oTmp.myLogicUVInfo1.ID = date[DataCode.IndexofPayload + 12];
                                // UV IDs must lie in 201-240. A value outside that range falls
                                // back to 201 for UV1 and to 202 for UV2.
                                if (oTmp.myLogicUVInfo1.ID < 201 || oTmp.myLogicUVInfo1.ID > 240) oTmp.myLogicUVInfo1.ID = 201;
                                oTmp.myLogicUVInfo1.Condition = date[DataCode.IndexofPayload + 13];

                                oTmp.myLogicUVInfo2.ID = date[DataCode.IndexofPayload + 14];
                                if (oTmp.myLogicUVInfo2.ID < 201 || oTmp.myLogicUVInfo2.ID > 240) oTmp.myLogicUVInfo2.ID = 202;

                                // This step keeps the two UV IDs distinct. With both at 205, UV2
                                // becomes 206; with both at 240, UV2 becomes 239. Both IDs are
                                // already in range, so the result stays within 201-240.
                                if (oTmp.myLogicUVInfo2.ID == oTmp.myLogicUVInfo1.ID)
                                {
                                    if (oTmp.myLogicUVInfo1.ID < 240)
                                        oTmp.myLogicUVInfo2.ID = (byte)(oTmp.myLogicUVInfo1.ID + 1);
                                    else
                                        oTmp.myLogicUVInfo2.ID = 239;
                                }

                                oTmp.myLogicUVInfo2.Condition = date[DataCode.IndexofPayload + 15];

                                oTmp.FalseDelayTime = date[DataCode.IndexofPayload + 16] * 256 + date[DataCode.IndexofPayload + 17];

                                // Default mode keeps the parsed relation, delays and conditions.
                                // It resets the temperature and lux limits and sets
                                // LogicConditionNumber to 1.
                                if (isReadDefaultConfig)
                                {
                                    oTmp.TemperatureLowLimit = 40;
                                    oTmp.TemperatureHighLimit = 40;
                                    oTmp.LuxLowLimit = 2000;
                                    oTmp.LuxHighLimit = 2000;
                                    oTmp.LogicConditionNumber = 1;
                                }
                                // The configuration now matches the device, so only an edit or a
                                // full save resends it.
                                oTmp.isSaveLogicLogicConfig = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;

                            //备注
                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo1.ID, true))
                                return false;

                            // ReadLogicUVRemark must succeed before this status read. The first
                            // reply byte goes into CurrentStatus of the myUVRemark entry with the
                            // same UVID; when no entry has that UVID, the reply is dropped.
                            date = new byte[] { oTmp.myLogicUVInfo1.ID };
                            if (HDLUDP.AddBufToSndList(ref date, 0xE018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo1.ID))
                            {
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).Count() > 0)
                                {
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).FirstOrDefault().CurrentStatus = date[DataCode.IndexofPayload];
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;


                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo2.ID, true))
                                return false;

                            // This is the same status read, for the UV2 ID chosen above.
                            date = new byte[] { oTmp.myLogicUVInfo2.ID };
                            if (HDLUDP.AddBufToSndList(ref date, 0xE018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo2.ID))
                            {
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).Count() > 0)
                                {
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).FirstOrDefault().CurrentStatus = date[DataCode.IndexofPayload];
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;

                            //读控制目标
                            oTmp.TrueTarget.Clear();
                            // Targets are read one at a time for j = 1..MaxTargetCount, with
                            // payload {logic, target}. TrueTarget was cleared first, so it ends
                            // with MaxTargetCount entries in ID order, or fewer if a read fails
                            // partway.
                            for (byte j = 1; j <= MaxTargetCount; j++)
                            {
                                //读控制目标
                                date = new byte[] { i, j };
                                if (HDLUDP.AddBufToSndList(ref date, 0x1654, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, date[0], date[1]))
                                {
                                    // Each target is rebuilt from the reply: payload offset 2 is
                                    // the type, 3-4 the subnet and device, and 5-8 the four
                                    // parameters.
                                    ControlTargets myTarget = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    myTarget.ID = j;
                                    // Every target read from the device gets this flag, so
                                    // SaveDeviceConfig passes its Type through
                                    // ControlTargets.GetValueAfterChangeType before sending it.
                                    myTarget.isNeedChangeType = true;
                                    // In default mode the device's type is replaced by Invalid,
                                    // while the address and parameters are still taken from the
                                    // reply.
                                    if (isReadDefaultConfig)
                                        myTarget.Type = (byte)CommonEnum.TargetControlType.Invalid;
                                    else
                                        myTarget.Type = ControlTargets.ChangeTypeAsPanelType(date[DataCode.IndexofPayload + 2]);
                                    myTarget.SetSubnetIDAndDeviceID(date[DataCode.IndexofPayload + 3], date[DataCode.IndexofPayload + 4], this);
                                    myTarget.Param1 = date[DataCode.IndexofPayload + 5];
                                    myTarget.Param2 = date[DataCode.IndexofPayload + 6];
                                    myTarget.Param3 = date[DataCode.IndexofPayload + 7];
                                    myTarget.Param4 = date[DataCode.IndexofPayload + 8];
                                    // A freshly read target is marked clean, so only a full save
                                    // or an edit resends it.
                                    myTarget.isSaveTargets = false;
                                    oTmp.TrueTarget.Add(myTarget);

                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }

                            oTmp.FalseTarget.Clear();
                            // False targets use the same exchange, with the block number shifted
                            // by MaxLogicCount. If MaxLogicCount is 24, logic 3's false targets
                            // are requested as block 27, and SaveDeviceConfig writes them with the
                            // same shift.
                            for (byte j = 1; j <= MaxTargetCount; j++)
                            {
                                //读控制目标
                                date = new byte[] { (byte)(i + MaxLogicCount), j };
                                if (HDLUDP.AddBufToSndList(ref date, 0x1654, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, date[0], date[1]))
                                {
                                    ControlTargets myTarget = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    myTarget.ID = j;
                                    myTarget.isNeedChangeType = true;
                                    if (isReadDefaultConfig)
                                        myTarget.Type = (byte)CommonEnum.TargetControlType.Invalid;
                                    else
                                        myTarget.Type = ControlTargets.ChangeTypeAsPanelType(date[DataCode.IndexofPayload + 2]);
                                    myTarget.SetSubnetIDAndDeviceID(date[DataCode.IndexofPayload + 3], date[DataCode.IndexofPayload + 4], this);
                                    myTarget.Param1 = date[DataCode.IndexofPayload + 5];
                                    myTarget.Param2 = date[DataCode.IndexofPayload + 6];
                                    myTarget.Param3 = date[DataCode.IndexofPayload + 7];
                                    myTarget.Param4 = date[DataCode.IndexofPayload + 8];
                                    myTarget.isSaveTargets = false;
                                    oTmp.FalseTarget.Add(myTarget);

                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                        }
                        else//逻辑开关关闭
                        {
                            // A disabled logic gets empty target lists and the same limits and UV
                            // IDs that default mode uses, without contacting the device. Its name
                            // and enable byte were still read above.
                            oTmp.TrueTarget.Clear();
                            oTmp.FalseTarget.Clear();
                            oTmp.LogicRelation = 0;

                            oTmp.TemperatureLowLimit = 40;
                            oTmp.TemperatureHighLimit = 40;
                            oTmp.LuxLowLimit = 2000;
                            oTmp.LuxHighLimit = 2000;
                            oTmp.LogicConditionNumber = 1;
                            oTmp.myLogicUVInfo1.ID = 201;
                            oTmp.myLogicUVInfo2.ID = 202;
                        }
                        // Progress starts at 11 for the first logic and rises by one per logic.
                        OnProcess(10 + i);
                    }
                }
                else return false;
            }

            OnProcess(35);

            // The SensorSecurity block rebuilds the security inputs from scratch.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorSecurity)
            {
                //读安防设置
                mySensorSecuritySetting.Clear();

                // Exactly three security inputs, IDs 1-3, are rebuilt. The list was cleared first,
                // so a failure partway returns false with only the inputs read so far in
                // mySensorSecuritySetting.
                for (byte i = 1; i <= 3; i++)
                {
                    date = new byte[] { i };
                    //读备注
                    PanelAC.SensorInfo oTmp = new PanelAC.SensorInfo(ProjectGuid);
                    oTmp.ID = i;
                    // The remark is 20 bytes starting one byte into the payload.
                    if (HDLUDP.AddBufToSndList(ref date, 0x1666, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        byte[] reParam = new byte[20];
                        Array.Copy(date, DataCode.IndexofPayload + 1, reParam, 0, reParam.Length);

                        oTmp.Remark = CommonFunction.Byte2String(reParam);
                        oTmp.isSaveRemark = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;

                    // The request payload is {input, 0}. In the reply, offset 1 is the enable, 2-3
                    // the subnet and device, and 4 the channel.
                    date = new byte[] { i, 0 };
                    //读安防输入
                    if (HDLUDP.AddBufToSndList(ref date, 0x166A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        oTmp.Enable = date[DataCode.IndexofPayload + 1];
                        byte subNetId = date[DataCode.IndexofPayload + 2];
                        byte deviceId = date[DataCode.IndexofPayload + 3];

                        oTmp.ChannelID = date[DataCode.IndexofPayload + 4];
                        // The address is set through SetSubnetIDAndDeviceIDManual, not through the
                        // overload used for control targets.
                        oTmp.SetSubnetIDAndDeviceIDManual(subNetId, deviceId);

                        oTmp.isSaveSensorInfo = false;

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;

                    // An input is added only after both of its reads succeed.
                    mySensorSecuritySetting.Add(oTmp);

                    // Progress reports 36, 37 and 38 for the three inputs.
                    OnProcess(35 + i);
                }
            }


            OnProcess(40);
            // The SensorIR block reads memory use, the list of stored codes and the name of each
            // stored code.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorIR)
            {
                date = null;
                if (HDLUDP.AddBufToSndList(ref date, 0x1696, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                {
                    // Memory use is a ratio of two big-endian 16-bit numbers: used space (payload
                    // 1-2) over total space (the byte before the payload start and payload 0). For
                    // example, 50 used of 200 gives 0.25. The division is done in double, so a
                    // zero total gives Infinity or NaN instead of throwing.
                    CurrentUseSpace = (double)(date[DataCode.IndexofPayload + 1] * 256 + date[DataCode.IndexofPayload + 2]) / (double)(date[DataCode.IndexofPayload - 1] * 256 + date[DataCode.IndexofPayload]);

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                // This loop makes sure an IRCode exists for every LoopID from 1 to 200, each
                // created empty and disabled. Existing entries are left as they are, and none are
                // removed.
                for (int i = 1; i <= 200; i++)
                {
                    //初始化
                    if (IRCodes.Where(p => p.LoopID == i).Count() <= 0)
                    {
                        IRCode oTemp = new IRCode(DeviceGuid, ProjectGuid);

                        oTemp.IRLength = 0;
                        oTemp.LoopID = i;
                        oTemp.Codes = "";
                        oTemp.Name = "";
                        oTemp.FunctionEnable = 0;
                        oTemp.isDeleteCodes = false;

                        IRCodes.Add(oTemp);
                    }
                }

                // pageCount, startIndex and remainder drive the paged read of the code list below.
                int pageCount = 0;
                byte codeCountSum = 0;
                byte startIndex = 0;
                byte remainder = 0;
                List<byte> listCode = new List<byte>();

                date = null;
                // The reply gives the number of stored codes and the index at which the listing
                // starts.
                if (HDLUDP.AddBufToSndList(ref date, 0x168A, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                {
                    codeCountSum = date[DataCode.IndexofPayload];
                    startIndex = date[DataCode.IndexofPayload + 1];

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                // Each page holds 11 codes. For 25 codes, 25/11 = 2 with remainder 3, so there are
                // 3 pages and the last asks for 3. For 22 codes there are 2 full pages and
                // remainder stays 0. For 1-11 codes there is one page asking for 11, since
                // remainder stays 0. For 0 codes no page is read.
                if (codeCountSum > 11)
                {
                    pageCount = codeCountSum / 11;
                    if (codeCountSum % 11 != 0)
                    {
                        pageCount += 1;
                        remainder = Convert.ToByte(codeCountSum % 11);
                    }
                }
                else if (codeCountSum == 0)
                {

                }
                else if (codeCountSum <= 11)
                {
                    pageCount = 1;
                }

                listCode = new List<byte>();

                for (int j = 0; j < pageCount; j++)
                {
                    // The request is {startIndex, count}. The count is 11, except on the last page
                    // when a remainder exists.
                    date = new byte[] { startIndex, 11 };

                    if (j == pageCount - 1 && remainder != 0)
                    {
                        date[1] = remainder;
                    }

                    byte thisNumber = date[1];

                    if (HDLUDP.AddBufToSndList(ref date, 0x168C, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                    {
                        // The next page starts at the index the device returns at payload offset
                        // 14, not at startIndex plus the count.
                        startIndex = date[DataCode.IndexofPayload + 14];

                        // Code numbers start at payload offset 3. Duplicates are skipped, and the
                        // list stops growing once it has codeCountSum entries.
                        for (int j1 = 0; j1 < thisNumber; j1++)
                        {
                            if (!listCode.Contains(date[DataCode.IndexofPayload + 3 + j1]) && listCode.Count < codeCountSum)
                            {
                                listCode.Add(date[DataCode.IndexofPayload + 3 + j1]);
                            }
                        }

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }

                // Every IR code is first disabled, then enabled only if its zero-based number
                // (LoopID - 1) is in the device list. For example, numbers 0 and 5 enable LoopIDs
                // 1 and 6.
                IRCodes.ToList().ForEach(t => t.FunctionEnable = 0);
                for (int i = 0; i < IRCodes.Count; i++)
                {
                    for (int j = 0; j < listCode.Count; j++)
                    {
                        if (IRCodes[i].LoopID - 1 == Convert.ToInt32(listCode[j]))
                        {
                            IRCodes[i].FunctionEnable = 1;
                            break;
                        }
                    }
                }

                // For each enabled code, the 20-byte name is read in two halves with requests
                // {number, 0} and {number, 1}. Each reply adds 10 bytes from payload offset 3 into
                // dataCodeTemp.
                for (int i = 0; i < IRCodes.Count; i++)
                {
                    if (IRCodes[i].FunctionEnable == 1)
                    {
                        date = new byte[] { Convert.ToByte(IRCodes[i].LoopID - 1), 0 };

                        byte[] dataCodeTemp = new byte[20];
                        if (HDLUDP.AddBufToSndList(ref date, 0x168E, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                        {
                            Array.Copy(date, DataCode.IndexofPayload + 3, dataCodeTemp, 0, 10);

                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        date = new byte[] { Convert.ToByte(IRCodes[i].LoopID - 1), 1 };

                        if (HDLUDP.AddBufToSndList(ref date, 0x168E, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                        {
                            Array.Copy(date, DataCode.IndexofPayload + 3, dataCodeTemp, 10, 10);

                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        // Only the name is refreshed here; Codes is not read back from the device.
                        IRCodes[i].Name = CommonFunction.Byte2String(dataCodeTemp);
                    }
                    // Integer progress runs from 40 to just under 50 across the IR list; index 100
                    // of 200 gives 45.
                    OnProcess(40 + 10 * i / IRCodes.Count);
                }
            }

            // This read runs for every PageIndex after the selected blocks, and its failure fails
            // the whole read.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex))
                return false;

            OnProcess(100);

            return true;

        }



        /// <summary>
        /// 八合一传感器参数写入设备
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Each group below is sent when PageIndex is AllInfo or its dirty flag is set.
            // PageIndex values other than AllInfo select no group here; only the flags do. Flags
            // are cleared only after a successful exchange, so a failed save leaves them set for
            // the next attempt.
            byte[] date = null;

            // The base save runs first and must succeed.
            if (!base.SaveDeviceConfig(PageIndex)) return false;

            OnProcess(1);
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSensorIndicator)
            {
                // The fixed leading byte 2 comes before the two indicator bytes. The write uses
                // code 0xDB3C, while the read used 0xDB3E.
                date = new byte[] {
                    2,
                    IRSensorIndicatorEnable,
                    WorkingIndicatorEnable
                };
                if (HDLUDP.AddBufToSndList(ref date, 0xDB3C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSensorIndicator = false;
                    // Writes call TimeBetwnNext with 20, where reads use 10.
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(2);

            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorEnable)
            {
                // The seven enable bytes go out in the same order the read takes them.
                date = new byte[] { TemperatureSensorEnable, LuxSensorEnable, IRSensorEnable, DryContact1SensorEnable, DryContact2SensorEnable, UV1SensorEnable, UV2SensorEnable };
                if (HDLUDP.AddBufToSndList(ref date, 0x1660, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorEnable = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(5);

            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorCompensationOrSensitivity)
            {
                // The compensation byte is followed by three zero bytes, and IRSensitivity goes in
                // its own request; both sends depend on one shared flag.
                date = new byte[] { TemperatureCompensation, 0, 0, 0 };
                if (HDLUDP.AddBufToSndList(ref date, 0x1643, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;

                date = new byte[] { IRSensitivity };
                if (HDLUDP.AddBufToSndList(ref date, 0x1670, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(6);

            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveConstantLux)
            {
                // Two-byte values go out big-endian, so a ConstantLuxValue of 2000 becomes 7 and
                // 208. Convert.ToByte throws OverflowException when a high byte would exceed 255,
                // that is, for values of 65536 or more.
                date = new byte[] {
                    ConstantLuxEnable,
                    Convert.ToByte(ConstantLuxValue /256),
                    Convert.ToByte(ConstantLuxValue % 256),
                    Convert.ToByte(ConstantLuxKP/256),
                    Convert.ToByte(ConstantLuxKP%256),
                    Convert.ToByte(ConstantLuxKI/256),
                    Convert.ToByte(ConstantLuxKI%256),
                    ConstantLuxCycle,
                    ConstantLuxLowLimit };

                // The wireless argument is false here, as in the constant-lux read.
                if (HDLUDP.AddBufToSndList(ref date, 0x16AB, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveConstantLux = false;
                }
                else return false;
            }
            OnProcess(7);
           
            if(PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicEnable)
            {
                //保存逻辑
                if (mySensorLogicList.Count > 0)
                {

                    // The payload holds one enable byte per logic, in list order rather than by
                    // LoopID, so its length equals the list count. Nothing is sent when the list
                    // is empty.
                    date = new byte[mySensorLogicList.Count];
                    for (byte i = 0; i < mySensorLogicList.Count; i++)
                    {
                        date[i] = mySensorLogicList[i].FunctionEnable;
                    }
                    if (HDLUDP.AddBufToSndList(ref date, 0x165C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSaveLogicEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }

            OnProcess(8);

            // For each logic, the name, configuration, true targets and false targets are sent,
            // each only on a full save or when its own flag is set.
            foreach (SensorLogic oTmp in mySensorLogicList)
            {
                // The 21 bytes are the logic number followed by the name truncated to 20 bytes.
                // Shorter names leave the remaining bytes zero, and a null Name is sent as an
                // empty string.
                date = new byte[21];
                date[0] = (byte)oTmp.LoopID;
                byte[] LName = CommonFunction.StringToByte(oTmp.Name ?? "");
                if (LName.Length > 20)
                {
                    Array.Copy(LName, 0, date, 1, 20);
                }
                else
                {
                    Array.Copy(LName, 0, date, 1, LName.Length);
                }

                if (oTmp.isSaveName || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    if (HDLUDP.AddBufToSndList(ref date, 0x164A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)oTmp.LoopID))
                    {
                        oTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }

                if (oTmp.isSaveLogicLogicConfig || PageIndex == DeviceReadPageDefine.AllInfo)
                {

                    date = new byte[21];
                    date[0] = (byte)oTmp.LoopID;
                    date[1] = oTmp.LogicRelation;

                    // The condition byte is a bit mask built from the logic's boolean sensor
                    // enables: temperature 1, lux 2, IR 4, dry contact 1 8, dry contact 2 16, UV1
                    // 32, UV2 64. With temperature and IR on, the mask is 1|4 = 5.
                    byte myTemp = 0;

                    if (oTmp.TemperatureSensorEnable) myTemp = Convert.ToByte(myTemp | 1); //0001
                    if (oTmp.LuxSensorEnable) myTemp = Convert.ToByte(myTemp | 2);//0010
                    if (oTmp.IRSensorEnable) myTemp = Convert.ToByte(myTemp | 4);
                    if (oTmp.DryContact1SensorEnable) myTemp = Convert.ToByte(myTemp | 8);
                    if (oTmp.DryContact2SensorEnable) myTemp = Convert.ToByte(myTemp | 16);
                    if (oTmp.UV1SensorEnable) myTemp = Convert.ToByte(myTemp | 32);
                    if (oTmp.UV2SensorEnable) myTemp = Convert.ToByte(myTemp | 64);

                    date[2] = myTemp;

                    // The (byte) casts keep only the low eight bits, so a delay of 300 becomes 1
                    // and 44.
                    date[3] = (byte)(oTmp.TureDelayTime / 256);
                    date[4] = (byte)(oTmp.TureDelayTime % 256);

                    date[5] = (byte)(oTmp.LuxLowLimit / 256);
                    date[6] = (byte)(oTmp.LuxLowLimit % 256);

                    date[7] = (byte)(oTmp.LuxHighLimit / 256);
                    date[8] = (byte)(oTmp.LuxHighLimit % 256);

                    date[9] = oTmp.IRSesnroCondition;
                    date[10] = oTmp.DryContact1SesnroCondition;
                    date[11] = oTmp.DryContact2SesnroCondition;

                    // UV IDs 201 and 202 are sent when the UV info objects are null, and bytes 13
                    // and 15 then stay zero.
                    date[12] = 201;
                    date[14] = 202;

                    if (oTmp.myLogicUVInfo1 != null)
                    {
                        date[12] = oTmp.myLogicUVInfo1.ID;
                        date[13] = oTmp.myLogicUVInfo1.Condition;
                    }

                    if (oTmp.myLogicUVInfo2 != null)
                    {
                        date[14] = oTmp.myLogicUVInfo2.ID;
                        date[15] = oTmp.myLogicUVInfo2.Condition;
                    }

                    // This field uses Convert.ToByte instead of a cast, so a false delay of 65536
                    // or more throws OverflowException.
                    date[16] = Convert.ToByte(oTmp.FalseDelayTime / 256);
                    date[17] = Convert.ToByte(oTmp.FalseDelayTime % 256);

                    // Temperature limits go into bytes 18-19 only for types in
                    // RENVETO8in1DeviceTypewithTemperature; for other types those bytes stay zero.
                    if (Sensor_8In1DeviceTypeList.RENVETO8in1DeviceTypewithTemperature.Contains(DeviceType))
                    {
                        date[18] = Convert.ToByte(oTmp.TemperatureLowLimit);
                        date[19] = Convert.ToByte(oTmp.TemperatureHighLimit);
                    }


                    if (HDLUDP.AddBufToSndList(ref date, 0x1652, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)oTmp.LoopID))
                    {
                        oTmp.isSaveLogicLogicConfig = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }

                if (oTmp.TrueTarget != null && oTmp.TrueTarget.Count != 0)
                {
                    foreach (ControlTargets myTarget in oTmp.TrueTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || myTarget.isSaveTargets)
                        {
                            // On a full save, targets whose Type is Invalid or 255 are not sent,
                            // only marked clean. On a partial save, a flagged target of any type
                            // is sent.
                            if (((PageIndex == DeviceReadPageDefine.AllInfo) && ((myTarget.Type == (byte)CommonEnum.TargetControlType.Invalid) || (myTarget.Type == 255))))
                            {
                                myTarget.isSaveTargets = false;
                                continue;
                            }

                            // The nine bytes are: logic, target ID, type, subnet, device and four
                            // parameters.
                            date = new byte[9];
                            date[0] = (byte)oTmp.LoopID;
                            date[1] = (byte)myTarget.ID;
                            date[2] = myTarget.Type;
                            // Targets read from the device carry isNeedChangeType, so their stored
                            // type goes through GetValueAfterChangeType before sending.
                            if (myTarget.isNeedChangeType)
                            {
                                date[2] = (byte)ControlTargets.GetValueAfterChangeType(myTarget.Type);
                            }

                            date[3] = myTarget.SubnetID;
                            date[4] = myTarget.DeviceID;
                            date[5] = myTarget.Param1;
                            date[6] = myTarget.Param2;
                            date[7] = myTarget.Param3;
                            date[8] = myTarget.Param4;

                            if (HDLUDP.AddBufToSndList(ref date, 0x1656, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                            {
                                myTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }

                    }
                }

                if (oTmp.FalseTarget != null && oTmp.FalseTarget.Count != 0)
                {
                    foreach (ControlTargets myTarget in oTmp.FalseTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || myTarget.isSaveTargets)
                        {
                            if (((PageIndex == DeviceReadPageDefine.AllInfo) && ((myTarget.Type == (byte)CommonEnum.TargetControlType.Invalid) || (myTarget.Type == 255))))
                            {
                                myTarget.isSaveTargets = false;
                                continue;
                            }

                            date = new byte[9];
                            // False targets are addressed as block LoopID + MaxLogicCount, the
                            // same shift the read uses.
                            date[0] = Convert.ToByte(oTmp.LoopID + MaxLogicCount);
                            date[1] = (byte)myTarget.ID;
                            date[2] = myTarget.Type;
                            if (myTarget.isNeedChangeType)
                            {
                                date[2] = (byte)ControlTargets.GetValueAfterChangeType(myTarget.Type);
                            }
                            date[3] = myTarget.SubnetID;
                            date[4] = myTarget.DeviceID;
                            date[5] = myTarget.Param1;
                            date[6] = myTarget.Param2;
                            date[7] = myTarget.Param3;
                            date[8] = myTarget.Param4;

                            if (HDLUDP.AddBufToSndList(ref date, 0x1656, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                            {
                                myTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }

                    }
                }

                // Progress moves from 10 toward 20 as LoopID rises.
                OnProcess(10 + 10 * (oTmp.LoopID) / MaxLogicCount);

            }

            // Only UV remarks with UVID up to 240 are written; higher IDs are skipped and report
            // no progress.
            foreach (UVRemark oTmp in myUVRemark)
            {
                if (oTmp.UVID <= 240)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveUVInfo)
                    {
                        // The 24 bytes are: UVID, the remark up to 20 bytes, an auto-off flag set
                        // when the time is positive, and the time big-endian. An AutoOFFTime of
                        // 300 gives 1, 1, 44 in bytes 21-23.
                        date = new byte[24];
                        date[0] = Convert.ToByte(oTmp.UVID);

                        byte[] LName = CommonFunction.StringToByte(oTmp.Remark);
                        if (LName.Length <= 20)
                            Array.Copy(LName, 0, date, 1, LName.Length);
                        else
                            Array.Copy(LName, 0, date, 1, 20);

                        int Time = Convert.ToInt32(oTmp.AutoOFFTime);
                        if (Time > 0)
                            date[21] = 1;
                        else
                            date[21] = 0;

                        date[22] = Convert.ToByte(Time / 256);
                        date[23] = Convert.ToByte(Time % 256);

                        if (HDLUDP.AddBufToSndList(ref date, 0x164E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                        {
                            oTmp.isSaveUVInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }

                    // IndexOf searches the list for each remark; progress runs from 20 toward 30.
                    OnProcess(20 + 10 * myUVRemark.IndexOf(oTmp) / myUVRemark.Count);
                }
            }

            OnProcess(30);

            // This block runs on a full save or whenever the list has entries, and each item is
            // then filtered by its own two flags.
            if (PageIndex == DeviceReadPageDefine.AllInfo || (mySensorSecuritySetting != null && mySensorSecuritySetting.Count != 0))
            {
                //写安防设置

                foreach (PanelAC.SensorInfo item in mySensorSecuritySetting)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveRemark)
                    {
                        // The 21 bytes are the input ID followed by the remark truncated to 20
                        // bytes.
                        date = new byte[21];
                        date[0] = Convert.ToByte(item.ID);
                        byte[] LName = CommonFunction.StringToByte(item.Remark);
                        if (LName.Length <= 20)
                            Array.Copy(LName, 0, date, 1, LName.Length);
                        else
                            Array.Copy(LName, 0, date, 1, 20);

                        if (HDLUDP.AddBufToSndList(ref date, 0x1668, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)item.ID))
                        {
                            item.isSaveRemark = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }

                    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveSensorInfo)
                    {
                        //写输入信息-

                        date = new byte[9];
                        // The payload has nine bytes, but only the first five are set: ID, enable,
                        // subnet, device and channel; the rest stay zero.
                        date[0] = Convert.ToByte(item.ID);
                        date[1] = item.Enable;
                        date[2] = item.SubnetID;
                        date[3] = item.DeviceID;
                        date[4] = item.ChannelID;

                        if (HDLUDP.AddBufToSndList(ref date, 0x166C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)item.ID))
                        {
                            item.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }

                    // Progress reports 31-33 for inputs 1-3.
                    OnProcess(30 + item.ID);
                }
            }

            OnProcess(40);

            // isFirst is shared by every IR code in this loop, so the save allows only one
            // recovery attempt in total.
            bool isFirst = true;
            foreach (IRCode it in IRCodes)
            {
                // A code flagged for deletion is removed on the device by its zero-based number,
                // then disabled locally, so the enabled-code branch below skips it.
                if (it.isDeleteCodes == true)
                {
                    date = new byte[] { Convert.ToByte(it.LoopID - 1) };

                    if (HDLUDP.AddBufToSndList(ref date, 0x169A, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                    {
                        it.FunctionEnable = 0;
                        it.isDeleteCodes = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }

                // Code data is written only on a full save. Names are written on a full save or
                // when isSaveName is set.
                if (it.FunctionEnable == 1)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo)
                    {
                        //写红外码

                        while (it.Codes != null && it.Codes != "")
                        {
                            // Codes holds one or more hex strings separated by ';'. Each is
                            // converted with CommonFunction.HexToByte, and its first 16 bytes fill
                            // the next 16-byte slot; Array.Copy throws when a converted chunk is
                            // shorter than 16 bytes.
                            string Codes = it.Codes;
                            string[] codesArray = new string[0];

                            if (Codes.Contains(";"))
                                codesArray = Codes.Split(';');
                            else
                            {
                                codesArray = new string[1];
                                codesArray[0] = Codes;
                            }

                            byte[] myArray = new byte[(codesArray.Length) * 16];
                            for (int i = 0; i < codesArray.Length; i++)
                            {
                                byte[] temp = CommonFunction.HexToByte(codesArray[i]);
                                Array.Copy(temp, 0, myArray, 16 * i, 16);
                            }

                            // The header request is the code number plus bytes 2 and 3 of the
                            // first chunk.
                            byte id = Convert.ToByte(it.LoopID - 1);

                            date = new byte[3];
                            date[0] = id;
                            date[1] = myArray[2];
                            date[2] = myArray[3];

                            // The fifth argument is !isFirst, so it stays false until a recovery
                            // has happened. When the header is accepted, each 16-byte chunk is
                            // sent in order with 0x1694, the loop ends and isSaveCodes is cleared.
                            if (HDLUDP.AddBufToSndList(ref date, 0x1692, SubnetID, DeviceID, false, !isFirst, true, false, DeviceIP, this, true))
                            {
                                CommonFunction.TimeBetwnNext(20, this);

                                for (int i = 0; i < codesArray.Length; i++)
                                {
                                    date = new byte[16];
                                    Array.Copy(myArray, i * 16, date, 0, 16);

                                    if (HDLUDP.AddBufToSndList(ref date, 0x1694, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                                    {
                                        CommonFunction.TimeBetwnNext(20, this);
                                    }
                                    else return false;
                                }

                                it.isSaveCodes = false;
                                break;
                            }

                            // A header that fails after the recovery has already been used fails
                            // the whole save.
                            if (isFirst == false)
                            {
                                return false;
                            }

                            // On the first failure, 0x1698 is sent once and its result is ignored,
                            // TimeBetwnNext gets 8000, and the while loop retries the header for
                            // the same code.
                            isFirst = false;
                            date = null;
                            HDLUDP.AddBufToSndList(ref date, 0x1698, SubnetID, DeviceID, false, false, false, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this);
                            CommonFunction.TimeBetwnNext(8000, this);
                        }

                    }

                    if (PageIndex == DeviceReadPageDefine.AllInfo || it.isSaveName)
                    {
                        //红外码按钮名字
                        byte[] irBtnName = new byte[20];
                        // The button name is padded or truncated to 20 bytes and sent in two
                        // 12-byte requests, {number, 0, first 10 bytes} and {number, 1, last 10
                        // bytes}, matching the two-half read.
                        byte[] strTempByte = CommonFunction.StringToByte(it.Name);

                        if (strTempByte.Length <= 20)
                            Array.Copy(strTempByte, 0, irBtnName, 0, strTempByte.Length);
                        else
                            Array.Copy(strTempByte, 0, irBtnName, 0, 20);

                        //写红外码按钮名字
                        byte[] cmdTemp = new byte[12];
                        cmdTemp[0] = Convert.ToByte(it.LoopID - 1);
                        cmdTemp[1] = 0;
                        for (int i = 0; i <= 9; i++)
                            cmdTemp[2 + i] = irBtnName[i];
                        if (HDLUDP.AddBufToSndList(ref cmdTemp, 0x1690, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;

                        cmdTemp = new byte[12];
                        cmdTemp[0] = Convert.ToByte(it.LoopID - 1);
                        cmdTemp[1] = 1;
                        for (int i = 0; i <= 9; i++)
                            cmdTemp[2 + i] = irBtnName[10 + i];
                        if (HDLUDP.AddBufToSndList(ref cmdTemp, 0x1690, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
                // Progress is based on LoopID, so it reaches 50 when LoopID equals the list count.
                OnProcess(40 + 10 * it.LoopID / IRCodes.Count);
            }

            // This flag is cleared only after every group succeeded; any earlier return false
            // leaves it set.
            isDeviceInfoChanged = false;
            OnProcess(100);

            return true;
        }
    }


}

/*
 * Reads and writes the configuration of a seven-in-one sensor device through request and reply
 * exchanges made with HDLUDP.AddBufToSndList. ReadDeviceConfig and SaveDeviceConfig each run the
 * base-class version first, then work through fixed sections: indicators, sensor enables,
 * compensation and IR sensitivity, constant lux (for some device types only), simulation values,
 * the logic blocks with their true and false targets, and three security entries. Each reply comes
 * back in the same buffer and is decoded at fixed offsets. The first failed exchange returns false
 * at once. Each successful write clears its isSave flag, so a save with a nonzero page index
 * mostly sends only sections that are still flagged.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// Serializable sensor model that adds seven-in-one read and save logic on top of SensorBasic.
    /// It keeps state in inherited fields such as the per-logic list, the UV remarks and the
    /// security entries.
    /// </summary>
    [Serializable]
    public class Sensor_7In1 : SensorBasic
    {
        /// <summary>
        /// Newtonsoft serializes this private field only because of JsonPropertyAttribute. The
        /// fixed string therefore goes into the JSON output as a marker for this class.
        /// </summary>
        [JsonPropertyAttribute]
        private string _Sensor_7In1JsonMark = "Sensor_7In1";
        /// <summary>
        /// Serialized through JsonPropertyAttribute and starts as true. Neither method below reads
        /// it.
        /// </summary>
        [JsonPropertyAttribute]
        public bool isHasLEDWorkState = true;
        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public Sensor_7In1()
        { }

        /// <summary>
        /// Read-only view of the JSON marker field; no setter exists, so code outside the class
        /// can't change the marker.
        /// </summary>
        public string Sensor_7In1JsonMark
        {
            get { return _Sensor_7In1JsonMark; }
        }

        /// <summary>
        /// Reads every page by passing DeviceReadPageDefine.AllInfo to ReadDeviceConfig. Whether
        /// the result holds device values or defaults depends on isReadDefaultConfig, which is set
        /// elsewhere.
        /// </summary>
        public void ReadSensor7In1DefaulConfig()
        {
            this.ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        #region 继承方法

        /// <summary>
        /// 读取设备配置
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // A null buffer tells AddBufToSndList there is no payload to send. After a successful
            // call the device reply replaces it, which is why the code indexes sndBuf at fixed
            // reply offsets.
            Byte[] sndBuf = null;
            // Nothing in this class is read if the base-class read fails, so base-level pages
            // always come first.
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            // OnProcess reports progress as a rising number that ends at 100. The values between
            // are fixed checkpoints, not a measured fraction.
            OnProcess(1);
            // The literal 0 converts implicitly to the enum, so page index 0 reads every section.
            // The named SensorBasic page reads only the sensor settings.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.SensorBasic)
            {
                #region 读取传感器指示灯总开关状态
                // Requests the indicator switch states. Reply bytes 27 and 28 hold the IR-sensor
                // indicator and the working indicator.
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0xdb3e, this.SubnetID, this.DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    this.IRSensorIndicatorEnable = sndBuf[27];
                    this.WorkingIndicatorEnable = sndBuf[28];
                    // In default mode the values just decoded are replaced with 1. The request
                    // still has to succeed first, because a failure returns false before this
                    // point.
                    if (isReadDefaultConfig)
                    {
                        IRSensorIndicatorEnable = 1;
                        WorkingIndicatorEnable = 1;
                    }
                    // Clears the indicator flag so that a flag-driven save doesn't write back
                    // values that were just read.
                    isSensorIndicator = false;
                    // Each successful exchange is followed by a pause from
                    // CommonFunction.TimeBetwnNext. Reads here use 10 and saves use 20.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
                OnProcess(2);
                #region 读取传感器开关状态
                sndBuf = null;
                // Reply offsets 26 to 36 match the 12-byte payload SaveDeviceConfig sends for the
                // same settings. Offset 26 maps to payload index 0, so 31 maps to 5 and 36 to 10,
                // and offsets 28 to 30 are not decoded.
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x161c, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    this.TemperatureSensorEnable = sndBuf[26];
                    this.LuxSensorEnable = sndBuf[27];
                    this.IRSensorEnable = sndBuf[31];
                    this.DryContact1SensorEnable = sndBuf[32];
                    this.DryContact2SensorEnable = sndBuf[33];
                    this.UV1SensorEnable = sndBuf[34];
                    this.UV2SensorEnable = sndBuf[35];
                    this.LogicSensorEnable = sndBuf[36];
                    // Default mode turns every sensor input on, whatever the device reported.
                    if (isReadDefaultConfig)
                    {
                        TemperatureSensorEnable = 1;
                        LuxSensorEnable = 1;
                        IRSensorEnable = 1;
                        DryContact1SensorEnable = 1;
                        DryContact2SensorEnable = 1;
                        UV1SensorEnable = 1;
                        UV2SensorEnable = 1;
                        LogicSensorEnable = 1;
                    }
                    isSaveSensorEnable = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
                OnProcess(3);
                #region 读取传感器温度补偿,红外灵敏度
                sndBuf = null;
                // Compensation comes from reply offset 26 and sensitivity from offset 38. They
                // match payload indexes 0 and 12 of the save.
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1600, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    this.TemperatureCompensation = sndBuf[26];
                    this.IRSensitivity = sndBuf[38];
                    // In default mode only the sensitivity gets a fixed value of 8. The
                    // compensation keeps the value the device reported.
                    if (isReadDefaultConfig) IRSensitivity = 8;
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
                #region 读取传感器恒光逻辑设置信息
                // Only device types listed in RENVETO7in1DeviceTypeWithConstBright have
                // constant-lux settings. For other types this block is skipped and the fields keep
                // their previous values.
                if (Sensor_7In1DeviceTypeList.RENVETO7in1DeviceTypeWithConstBright.Contains(DeviceType))
                {
                    sndBuf = null;
                    // Unlike the other requests, this one passes a literal false where the others
                    // pass the wireless-type check.
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x16a9, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, this, false))
                    {
                        ConstantLuxEnable = sndBuf[26];
                        // 16-bit values arrive high byte first. For example, bytes 0x07 and 0xD0
                        // give 7 * 256 + 208 = 2000.
                        ConstantLuxValue = (sndBuf[27] * 256) + sndBuf[28];
                        ConstantLuxKP = (sndBuf[29] * 256) + sndBuf[30];
                        ConstantLuxKI = (sndBuf[31] * 256) + sndBuf[32];
                        ConstantLuxCycle = sndBuf[33];
                        ConstantLuxLowLimit = sndBuf[34];
                        // The default mode leaves ConstantLuxLowLimit at the value that was read;
                        // only the other five fields are overwritten.
                        if (isReadDefaultConfig)
                        {
                            this.ConstantLuxEnable = 1;
                            this.ConstantLuxValue = 2000;
                            this.ConstantLuxKP = 1;
                            this.ConstantLuxKI = 1;
                            this.ConstantLuxCycle = 1;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                        isSaveConstantLux = false;
                    }
                    else return false;
                }
                #endregion
                OnProcess(4);
                #region 读取传感器测试参数
                sndBuf = null;
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1620, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    SimulateStatus = sndBuf[26];
                    // The three per-sensor simulation flags are taken from the reply only when
                    // SimulateStatus is 1; any other status forces them to 0. The simulated values
                    // below are always decoded.
                    if (SimulateStatus == 1)
                    {
                        TemperatureSimulateEnable = sndBuf[27];
                        LuxSimulateEnable = sndBuf[28];
                        IRSimulateEnable = sndBuf[32];
                    }
                    else
                    {
                        TemperatureSimulateEnable = 0;
                        LuxSimulateEnable = 0;
                        IRSimulateEnable = 0;
                    }
                    TemperatureSimulateValue = sndBuf[33];
                    // The lux simulation value is 16 bits, high byte at offset 34 and low byte at
                    // 35, matching payload indexes 8 and 9 of the save.
                    LuxSimulateValue = (sndBuf[34] * 256) + sndBuf[35];
                    IRSimulateValue = sndBuf[39];
                    isSaveSimulate = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion
            }
            OnProcess(10);
            #region 读取传感器逻辑动作
            // The logic section runs for page index 0 or the SensorLogic page. It makes two bulk
            // requests, then requests for each logic in turn.
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.SensorLogic)
            {
                sndBuf = null;
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1618, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    // Both arrays are sized by MaxLogicCount, and one byte per logic is copied
                    // from reply offset 26. The loop below indexes them as intI - 1.
                    byte[] tmpLogicEnableItem = new byte[MaxLogicCount];
                    byte[] tmpPowerOnRecovery = new byte[MaxLogicCount];
                    Array.Copy(sndBuf, 26, tmpLogicEnableItem, 0, MaxLogicCount);
                    isSaveLogicEnable = false;
                    CommonFunction.TimeBetwnNext(10, this);
                    sndBuf = null;
                    #region 读取逻辑开机记忆
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1631, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        Array.Copy(sndBuf, 26, tmpPowerOnRecovery, 0, tmpPowerOnRecovery.Length);
                        // The power-on delay is the byte right after the per-logic recovery bytes.
                        // If MaxLogicCount were 24 it would be at 25 + 24 + 1 = 50.
                        // SaveDeviceConfig writes it as the last byte of its payload.
                        SensorPowerOnDelay = sndBuf[25 + MaxLogicCount + 1];
                        isSaveLogicPowerOnRecovery = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    #endregion
                    // Logic numbers run from 1 to MaxLogicCount. The byte counter matches the byte
                    // LoopID and the one-byte request payload.
                    for (byte intI = 1; intI <= MaxLogicCount; intI++)
                    {
                        #region 循环读逻辑详细设置
                        bool isNeedNew = true;
                        SensorLogic oTmp = null;
                        // An existing SensorLogic with the same LoopID is updated in place, so its
                        // GUIDs stay the same. A new one is created only when none matches.
                        if (mySensorLogicList.Where(p => p.LoopID == intI).Count() > 0)
                        {
                            oTmp = mySensorLogicList.Where(p => p.LoopID == intI).FirstOrDefault();
                            isNeedNew = false;
                        }
                        else
                        {
                            // A new logic isn't added to mySensorLogicList until every request for
                            // it has succeeded. A failure part-way leaves the list without that
                            // entry, but any existing entries already updated keep their changes.
                            oTmp = new SensorLogic(DeviceGuid, ProjectGuid);
                            oTmp.LoopID = intI;
                        }
                        oTmp.PowerONRecovery = tmpPowerOnRecovery[intI - 1];
                        if (isReadDefaultConfig) oTmp.PowerONRecovery = 1;
                        oTmp.FunctionEnable = tmpLogicEnableItem[intI - 1];
                        //读取逻辑描述
                        sndBuf = new byte[1];
                        // The request payload is the one-byte logic number. The same number is
                        // also passed to AddBufToSndList as an extra argument.
                        sndBuf[0] = intI;
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1606, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, intI, false))
                        {
                            byte[] tmpStr;
                            tmpStr = new byte[20];
                            // The logic name is 20 bytes at reply offset 27, turned into a string
                            // by CommonFunction.Byte2String.
                            for (int intJ = 0; intJ < 20; intJ++)
                            {
                                tmpStr[intJ] = sndBuf[27 + intJ];
                            }
                            oTmp.Name = CommonFunction.Byte2String(tmpStr);
                            oTmp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        // Conditions and targets are fetched only for enabled logics, or for every
                        // logic in default mode. Disabled logics get the reset values in the else
                        // branch without further requests.
                        if (oTmp.FunctionEnable == 1 || isReadDefaultConfig)
                        {
                            //读取逻辑逻辑项设置
                            sndBuf = new byte[1];
                            sndBuf[0] = intI;
                            if (HDLUDP.AddBufToSndList(ref sndBuf, 0x160e, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, intI, false))
                            {
                                // Reply offsets 27 to 54 mirror the 30-byte save payload shifted
                                // by 26. For example, LogicRelation at 27 is payload index 1, and
                                // LogicConditionNumber at 53 is index 27.
                                oTmp.LogicRelation = sndBuf[27];
                                int tmpEnable = sndBuf[28] * 256 + sndBuf[29];
                                oTmp.LogicConditionEnable = tmpEnable;
                                oTmp.TureDelayTime = sndBuf[30] * 256 + sndBuf[31];
                                oTmp.FalseDelayTime = sndBuf[32] * 256 + sndBuf[33];
                                oTmp.TemperatureLowLimit = sndBuf[34];
                                oTmp.TemperatureHighLimit = sndBuf[35];
                                oTmp.LuxLowLimit = sndBuf[36] * 256 + sndBuf[37];
                                oTmp.LuxHighLimit = sndBuf[38] * 256 + sndBuf[39];
                                oTmp.IRSesnroCondition = sndBuf[46];
                                oTmp.DryContact1SesnroCondition = sndBuf[47];
                                oTmp.DryContact2SesnroCondition = sndBuf[48];
                                oTmp.myLogicUVInfo1.ID = sndBuf[49];
                                // UV IDs are kept within 201 to 248. An out-of-range first ID
                                // becomes 201 and an out-of-range second ID becomes 202.
                                if (oTmp.myLogicUVInfo1.ID < 201 || oTmp.myLogicUVInfo1.ID > 248) oTmp.myLogicUVInfo1.ID = 201;
                                oTmp.myLogicUVInfo1.Condition = sndBuf[50];
                                oTmp.myLogicUVInfo2.ID = sndBuf[51];
                                if (oTmp.myLogicUVInfo2.ID < 201 || oTmp.myLogicUVInfo2.ID > 248) oTmp.myLogicUVInfo2.ID = 202;
                                // The two UV IDs must differ. If both are 201, the second becomes
                                // 202. If both are 248, the second becomes 247, because adding one
                                // would leave the range.
                                if (oTmp.myLogicUVInfo2.ID == oTmp.myLogicUVInfo1.ID)
                                {
                                    if (oTmp.myLogicUVInfo1.ID <= 247)
                                        oTmp.myLogicUVInfo2.ID = (byte)(oTmp.myLogicUVInfo1.ID + 1);
                                    else
                                        oTmp.myLogicUVInfo2.ID = 247;
                                }
                                oTmp.myLogicUVInfo2.Condition = sndBuf[52];
                                oTmp.LogicConditionNumber = sndBuf[53];
                                oTmp.LogicConditionStatus = sndBuf[54];
                                // Default mode resets the limits and the condition number after
                                // decoding. The condition mask and the delays keep the values that
                                // were read.
                                if (isReadDefaultConfig)
                                {
                                    oTmp.TemperatureLowLimit = 40;
                                    oTmp.TemperatureHighLimit = 40;
                                    oTmp.LuxLowLimit = 2000;
                                    oTmp.LuxHighLimit = 2000;
                                    oTmp.LogicConditionNumber = 1;
                                }
                                oTmp.isSaveLogicLogicConfig = false;
                                CommonFunction.TimeBetwnNext(20, this);
                                // For each of the two UV IDs the remark is read first, then its
                                // current status (reply byte 26). The status is stored only if
                                // myUVRemark already has an entry with that UVID; otherwise it is
                                // dropped.
                                if (!ReadLogicUVRemark(oTmp.myLogicUVInfo1.ID, true)) return false;
                                sndBuf = new byte[1];
                                sndBuf[0] = oTmp.myLogicUVInfo1.ID;
                                if (HDLUDP.AddBufToSndList(ref sndBuf, 0xe018, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, oTmp.myLogicUVInfo1.ID, false))
                                {
                                    if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).Count() > 0)
                                    {
                                        myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).FirstOrDefault().CurrentStatus = sndBuf[26];
                                    }
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                                if (!ReadLogicUVRemark(oTmp.myLogicUVInfo2.ID, true)) return false;
                                sndBuf = new byte[1];
                                sndBuf[0] = oTmp.myLogicUVInfo2.ID;
                                if (HDLUDP.AddBufToSndList(ref sndBuf, 0xe018, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, oTmp.myLogicUVInfo2.ID, false))
                                {
                                    if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).Count() > 0)
                                    {
                                        myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).FirstOrDefault().CurrentStatus = sndBuf[26];
                                    }
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                            else return false;
                            //读取开动作详细内容
                            oTmp.TrueTarget.Clear();
                            // One request per target slot, from 1 to MaxTargetCount. The payload
                            // is the logic number followed by the slot number.
                            for (byte tmpIndex = 1; tmpIndex <= MaxTargetCount; tmpIndex++)
                            {
                                sndBuf = new byte[2];
                                sndBuf[0] = intI;
                                sndBuf[1] = tmpIndex;
                                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1612, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, sndBuf[0], sndBuf[1], false))
                                {
                                    ControlTargets tmpTarget = new ControlTargets(this.ProjectGuid, oTmp.FunctionGuid);
                                    tmpTarget.ID = tmpIndex;
                                    // isNeedChangeType is set because Type is stored after
                                    // ChangeTypeAsPanelType. The save converts it back with
                                    // GetValueAfterChangeType before sending.
                                    tmpTarget.isNeedChangeType = true;
                                    if (isReadDefaultConfig)
                                        tmpTarget.Type = 0;
                                    else
                                        tmpTarget.Type = ControlTargets.ChangeTypeAsPanelType(sndBuf[28]);
                                    // The target's subnet and device come from reply bytes 29 and
                                    // 30, and its four parameters from bytes 31 to 34.
                                    tmpTarget.SetSubnetIDAndDeviceID(sndBuf[29], sndBuf[30], this);
                                    tmpTarget.Param1 = sndBuf[31];
                                    tmpTarget.Param2 = sndBuf[32];
                                    tmpTarget.Param3 = sndBuf[33];
                                    tmpTarget.Param4 = sndBuf[34];
                                    tmpTarget.isSaveTargets = false;
                                    oTmp.TrueTarget.Add(tmpTarget);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                            //读取关动作详细内容
                            oTmp.FalseTarget.Clear();
                            for (byte tmpIndex = 1; tmpIndex <= MaxTargetCount; tmpIndex++)
                            {
                                sndBuf = new byte[2];
                                // False-action targets are addressed as intI + MaxLogicCount. If
                                // MaxLogicCount were 24, logic 3 would use 27.
                                sndBuf[0] = (byte)(intI + this.MaxLogicCount);
                                sndBuf[1] = tmpIndex;
                                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1612, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, sndBuf[0], sndBuf[1], false))
                                {
                                    ControlTargets tmpTarget = new ControlTargets(this.ProjectGuid, oTmp.FunctionGuid);
                                    tmpTarget.ID = tmpIndex;
                                    tmpTarget.isNeedChangeType = true;
                                    if (isReadDefaultConfig)
                                        tmpTarget.Type = 0;
                                    else
                                        tmpTarget.Type = ControlTargets.ChangeTypeAsPanelType(sndBuf[28]);                                     
                                    tmpTarget.SetSubnetIDAndDeviceID(sndBuf[29], sndBuf[30], this);
                                    tmpTarget.Param1 = sndBuf[31];
                                    tmpTarget.Param2 = sndBuf[32];
                                    tmpTarget.Param3 = sndBuf[33];
                                    tmpTarget.Param4 = sndBuf[34];
                                    tmpTarget.isSaveTargets = false;
                                    oTmp.FalseTarget.Add(tmpTarget);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                        }
                        else
                        {
                            // A disabled logic, outside default mode, keeps no targets and gets
                            // fixed limits and UV IDs 201 and 202. Those values are what a later
                            // full save will write for it.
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
                        // Only newly created logics are appended. Since logic numbers are visited
                        // in rising order, new entries are added in LoopID order after any
                        // existing ones.
                        if (isNeedNew) mySensorLogicList.Add(oTmp);
                        OnProcess(10 + intI);
                        #endregion
                    }
                }
                else return false;
            }
            #endregion
            OnProcess(35);
            #region 读取传感器安防设置
            if (PageIndex == 0 || PageIndex == DeviceReadPageDefine.SensorSecurity)
            {
                // The security list is cleared before it is rebuilt. If a request fails, the
                // method returns with only the entries read so far.
                mySensorSecuritySetting.Clear();
                sndBuf = new byte[1];
                // There are three security entries. Each needs two requests: remark, then
                // settings.
                for (byte haveID = 1; haveID <= 3; haveID++)
                {
                    sndBuf = new byte[1];
                    sndBuf[0] = haveID;
                    PanelAC.SensorInfo tmpItem = new PanelAC.SensorInfo(this.ProjectGuid);
                    tmpItem.ID = haveID;
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1624, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, haveID, false))
                    {
                        byte[] tmpStr = new byte[20];
                        // The security remark is 20 bytes at reply offset 27, the same layout as
                        // the logic names.
                        Array.Copy(sndBuf, 27, tmpStr, 0, tmpStr.Length);
                        tmpItem.Remark = CommonFunction.Byte2String(tmpStr);
                        tmpItem.isSaveRemark = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    sndBuf = new byte[1];
                    sndBuf[0] = haveID;
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1628, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, haveID, false))
                    {
                        // Settings reply: enable at 27, subnet and device at 28 and 29, channel at
                        // 30. SaveDeviceConfig writes them at payload indexes 1 to 4.
                        tmpItem.Enable = sndBuf[27];
                        byte tmpSubnetID = sndBuf[28];
                        byte tmpDeviceID = sndBuf[29];
                        tmpItem.ChannelID = sndBuf[30];
                        tmpItem.SetSubnetIDAndDeviceIDManual(tmpSubnetID, tmpDeviceID);
                        tmpItem.isSaveSensorInfo = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    mySensorSecuritySetting.Add(tmpItem);
                    OnProcess(50);
                }
            }
            #endregion
            // The last step hands the page index to ReadDeviceRemarkAddSetReadPages. Its result
            // decides the method's return value.
            if (ReadDeviceRemarkAddSetReadPages(PageIndex, false))
            {
                OnProcess(100);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 保存设备配置
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Every save request below sends a freshly built payload. Bytes that are not assigned
            // stay 0 because new arrays start zeroed.
            Byte[] sndBuf = null;
            // The base class saves its own settings first. If that fails, none of this class's
            // data is sent.
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            #region 传感器指示灯设置
            // A section is sent for page index 0 or when its flag is set. The flag is cleared only
            // after the device accepts the write.
            if (PageIndex == 0 || isSensorIndicator)
            {
                sndBuf = new byte[3];
                // The first payload byte is always 2, followed by the two indicator states read
                // from reply bytes 27 and 28.
                sndBuf[0] = 2;
                sndBuf[1] = this.IRSensorIndicatorEnable;
                sndBuf[2] = this.WorkingIndicatorEnable;
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0xdb3c, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    isSensorIndicator = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion
            OnProcess(2);
            #region 传感器开关设置
            if (PageIndex == 0 || isSaveSensorEnable)
            {
                // Twelve bytes, laid out like the enable reply from offset 26. Indexes 2 to 4 and
                // 11 are sent as 0.
                sndBuf = new byte[12];
                sndBuf[0] = this.TemperatureSensorEnable;
                sndBuf[1] = this.LuxSensorEnable;
                sndBuf[5] = this.IRSensorEnable;
                sndBuf[6] = this.DryContact1SensorEnable;
                sndBuf[7] = this.DryContact2SensorEnable;
                sndBuf[8] = this.UV1SensorEnable;
                sndBuf[9] = this.UV2SensorEnable;
                sndBuf[10] = this.LogicSensorEnable;
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x161e, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    isSaveSensorEnable = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion
            OnProcess(5);
            #region 传感器温度补偿及红外灵敏度设置
            if (PageIndex == 0 || isSaveSensorCompensationOrSensitivity)
            {
                // Compensation goes at index 0 and sensitivity at index 12, matching reply offsets
                // 26 and 38. Indexes 6 to 10 carry fixed constants, and the rest stay 0.
                sndBuf = new byte[14];
                sndBuf[0] = this.TemperatureCompensation;
                sndBuf[6] = 2;
                sndBuf[7] = 5;
                sndBuf[8] = 2;
                sndBuf[9] = 2;
                sndBuf[10] = 2;
                sndBuf[12] = this.IRSensitivity;
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1602, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion 
            OnProcess(6);
            #region 传感器恒光逻辑设置
            if (PageIndex == 0 || isSaveConstantLux)
            {
                // Even when the flag is set, device types without constant lux skip this write.
                // Their isSaveConstantLux flag stays set.
                if (Sensor_7In1DeviceTypeList.RENVETO7in1DeviceTypeWithConstBright.Contains(DeviceType))
                {
                    sndBuf = new byte[9];
                    sndBuf[0] = ConstantLuxEnable;
                    // The 16-bit values are split high byte first. For example, 2000 becomes 7 and
                    // 208. Convert.ToByte throws OverflowException for values of 65536 or more, or
                    // below 0, instead of returning false.
                    sndBuf[1] = Convert.ToByte(ConstantLuxValue / 256);
                    sndBuf[2] = Convert.ToByte(ConstantLuxValue % 256);
                    sndBuf[3] = Convert.ToByte(ConstantLuxKP / 256);
                    sndBuf[4] = Convert.ToByte(ConstantLuxKP % 256);
                    sndBuf[5] = Convert.ToByte(ConstantLuxKI / 256);
                    sndBuf[6] = Convert.ToByte(ConstantLuxKI % 256);
                    sndBuf[7] = ConstantLuxCycle;
                    sndBuf[8] = ConstantLuxLowLimit;
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x16ab, this.SubnetID, this.DeviceID, false, true, true, false, this.DeviceIP, this, false))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                        isSaveConstantLux = false;
                    }
                    else return false;
                }
            }
            #endregion
            OnProcess(10);
            #region 传感器测试参数设置
            if (PageIndex == 0 || isSaveSimulate)
            {
                // Sixteen bytes following the simulation reply layout from offset 26. Indexes 10
                // to 12 carry fixed constants.
                sndBuf = new byte[16];
                sndBuf[0] = this.SimulateStatus;
                sndBuf[1] = TemperatureSimulateEnable;
                sndBuf[2] = LuxSimulateEnable;
                sndBuf[6] = IRSimulateEnable;
                sndBuf[7] = TemperatureSimulateValue;
                sndBuf[8] = Convert.ToByte(LuxSimulateValue / 256);
                sndBuf[9] = Convert.ToByte(LuxSimulateValue % 256);
                sndBuf[10] = 20;
                sndBuf[11] = 2;
                sndBuf[12] = 2;
                // Convert.ToByte throws if IRSimulateValue is outside 0 to 255.
                sndBuf[13] = Convert.ToByte(IRSimulateValue);
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1622, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    isSaveSimulate = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion
            // One enable byte per logic, in list order, not sorted by LoopID. If the list is
            // empty, nothing is sent and isSaveLogicEnable stays set.
            if (PageIndex == 0 || isSaveLogicEnable)
            {
                if (mySensorLogicList.Count > 0)
                {
                    sndBuf = new byte[mySensorLogicList.Count];
                    for (byte intI = 0; intI < mySensorLogicList.Count; intI++)
                    {
                        sndBuf[intI] = mySensorLogicList[intI].FunctionEnable;
                    }
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x161a, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        isSaveLogicEnable = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            if (PageIndex == 0 || isSaveLogicPowerOnRecovery)
            {
                // The payload has one recovery byte per logic plus the power-on delay as the last
                // byte. With an empty list, only the delay byte is sent.
                sndBuf = new byte[mySensorLogicList.Count + 1];
                sndBuf[sndBuf.Length - 1] = this.SensorPowerOnDelay;
                for (byte intI = 0; intI < mySensorLogicList.Count; intI++)
                {
                    sndBuf[intI] = mySensorLogicList[intI].PowerONRecovery;
                }
                if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1633, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                {
                    isSaveLogicPowerOnRecovery = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            // Each logic is checked for up to four writes: name, conditions, true targets and
            // false targets. Each write clears its own flag once it succeeds.
            foreach (SensorLogic tmpItem in mySensorLogicList)
            {
                // The 21-byte payload is built for page index 0 or a flagged name. It is sent only
                // if the name is flagged or the page is AllInfo.
                if (PageIndex == 0 || tmpItem.isSaveName)
                {
                    sndBuf = new byte[21];
                    sndBuf[0] = Convert.ToByte(tmpItem.LoopID);
                    string sName = tmpItem.Name;
                    // A null name is sent as an empty string, which leaves all 20 name bytes at 0.
                    if (sName == null) sName = "";
                    byte[] tmpReName = CommonFunction.StringToByte(sName);
                    // Names are cut to 20 bytes. Shorter names are padded with the zeros already
                    // in the array.
                    if (tmpReName.Length > 20)
                    {
                        Array.Copy(tmpReName, 0, sndBuf, 1, 20);
                    }
                    else
                    {
                        Array.Copy(tmpReName, 0, sndBuf, 1, tmpReName.Length);
                    }
                    if (tmpItem.isSaveName || PageIndex == DeviceReadPageDefine.AllInfo)
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1608, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, (byte)tmpItem.LoopID, false))
                        {
                            tmpItem.isSaveName = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                }
                // The condition block is sent when it is flagged or the page is AllInfo. Page
                // index 0 alone does not trigger it here.
                if (tmpItem.isSaveLogicLogicConfig || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    sndBuf = new byte[30];
                    sndBuf[0] = Convert.ToByte(tmpItem.LoopID);
                    sndBuf[1] = tmpItem.LogicRelation;
                    int tmpVal = 0;
                    // The sensor flags are packed into a 16-bit mask. For example, temperature and
                    // IR give 0x21, sent as 0x00 then 0x21, while UV1 alone gives 0x100, sent as 1
                    // then 0.
                    if (tmpItem.TemperatureSensorEnable) tmpVal |= 1;
                    if (tmpItem.LuxSensorEnable) tmpVal |= 2;
                    if (tmpItem.IRSensorEnable) tmpVal |= 0x20;
                    if (tmpItem.DryContact1SensorEnable) tmpVal |= 0x40;
                    if (tmpItem.DryContact2SensorEnable) tmpVal |= 0x80;
                    if (tmpItem.UV1SensorEnable) tmpVal |= 0x100;
                    if (tmpItem.UV2SensorEnable) tmpVal |= 0x200;
                    if (tmpItem.LogicConditionSensorEnable) tmpVal |= 0x400;
                    sndBuf[2] = (byte)(tmpVal / 256);
                    sndBuf[3] = (byte)(tmpVal % 256);
                    // These byte casts keep only the low eight bits. Delays and lux limits above
                    // 65535 wrap instead of throwing.
                    sndBuf[4] = (byte)(tmpItem.TureDelayTime / 256);
                    sndBuf[5] = (byte)(tmpItem.TureDelayTime % 256);
                    sndBuf[6] = (byte)(tmpItem.FalseDelayTime / 256);
                    sndBuf[7] = (byte)(tmpItem.FalseDelayTime % 256);
                    sndBuf[8] = tmpItem.TemperatureLowLimit;
                    sndBuf[9] = tmpItem.TemperatureHighLimit;
                    sndBuf[10] = (byte)(tmpItem.LuxLowLimit / 256);
                    sndBuf[11] = (byte)(tmpItem.LuxLowLimit % 256);
                    sndBuf[12] = (byte)(tmpItem.LuxHighLimit / 256);
                    sndBuf[13] = (byte)(tmpItem.LuxHighLimit % 256);
                    // Indexes 14 and 15 are always 20, and indexes 16 to 19 stay 0. Index 20
                    // onward carries the IR and dry-contact conditions.
                    sndBuf[14] = 20;
                    sndBuf[15] = 20;
                    sndBuf[20] = tmpItem.IRSesnroCondition;
                    sndBuf[21] = tmpItem.DryContact1SesnroCondition;
                    sndBuf[22] = tmpItem.DryContact2SesnroCondition;
                    // Indexes 23 and 24 start at 201 and 202. When myLogicUVInfo1 exists they are
                    // replaced by its ID and Condition. Indexes 25 and 26 are filled only from
                    // myLogicUVInfo2.
                    sndBuf[23] = 201;
                    sndBuf[24] = 202;
                    if (tmpItem.myLogicUVInfo1 != null)
                    {
                        sndBuf[23] = tmpItem.myLogicUVInfo1.ID;
                        sndBuf[24] = tmpItem.myLogicUVInfo1.Condition;
                    }
                    if (tmpItem.myLogicUVInfo2 != null)
                    {
                        sndBuf[25] = tmpItem.myLogicUVInfo2.ID;
                        sndBuf[26] = tmpItem.myLogicUVInfo2.Condition;
                    }
                    // Condition number and status close the payload. Index 29 stays 0.
                    sndBuf[27] = tmpItem.LogicConditionNumber;
                    sndBuf[28] = tmpItem.LogicConditionStatus;
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1610, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, Convert.ToByte(tmpItem.LoopID), false))
                    {
                        tmpItem.isSaveLogicLogicConfig = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                if (tmpItem.TrueTarget != null && tmpItem.TrueTarget.Count != 0)
                {
                    foreach (ControlTargets tmpItemTarget in tmpItem.TrueTarget)
                    {
                        if (PageIndex == 0 || tmpItemTarget.isSaveTargets)
                        {
                            // On a full save, targets whose Type is 0 or 255 are skipped and
                            // marked as saved, so unset slots are never written.
                            if (PageIndex == 0 && (tmpItemTarget.Type == ushort.MinValue || tmpItemTarget.Type == byte.MaxValue))
                            {
                                tmpItemTarget.isSaveTargets = false;
                                continue;
                            }
                            sndBuf = new byte[9];
                            sndBuf[0] = Convert.ToByte(tmpItem.LoopID);
                            sndBuf[1] = Convert.ToByte(tmpItemTarget.ID);
                            sndBuf[2] = tmpItemTarget.Type;
                            // Targets whose Type went through ChangeTypeAsPanelType on read are
                            // converted back before sending. Others are sent with their stored
                            // Type.
                            if (tmpItemTarget.isNeedChangeType)
                            {
                                sndBuf[2] = ControlTargets.GetValueAfterChangeType(tmpItemTarget.Type);
                            }
                            sndBuf[3] = tmpItemTarget.SubnetID;
                            sndBuf[4] = tmpItemTarget.DeviceID;
                            sndBuf[5] = tmpItemTarget.Param1;
                            sndBuf[6] = tmpItemTarget.Param2;
                            sndBuf[7] = tmpItemTarget.Param3;
                            sndBuf[8] = tmpItemTarget.Param4;
                            if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1614, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, sndBuf[0], sndBuf[1], false))
                            {
                                tmpItemTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                }
                // False targets are addressed at LoopID plus 24, or plus 12 for device types in
                // RENVETO7in1DeviceTypeWith12Logic. For example, loop 5 on such a type uses 17.
                int tmpOffset = 24;
                if (Sensor_7In1DeviceTypeList.RENVETO7in1DeviceTypeWith12Logic.Contains(DeviceType))
                    tmpOffset = 12;
                if (tmpItem.FalseTarget != null && tmpItem.FalseTarget.Count != 0)
                {
                    foreach (ControlTargets tmpItemTarget in tmpItem.FalseTarget)
                    {
                        if (PageIndex == 0 || tmpItemTarget.isSaveTargets)
                        {
                            if (PageIndex == 0 && (tmpItemTarget.Type == ushort.MinValue || tmpItemTarget.Type == byte.MaxValue))
                            {
                                tmpItemTarget.isSaveTargets = false;
                                continue;
                            }
                            sndBuf = new byte[9];
                            // Convert.ToByte throws if LoopID plus the offset is larger than 255.
                            sndBuf[0] = Convert.ToByte(tmpItem.LoopID + tmpOffset);
                            sndBuf[1] = Convert.ToByte(tmpItemTarget.ID);
                            sndBuf[2] = tmpItemTarget.Type;
                            if (tmpItemTarget.isNeedChangeType)
                            {
                                sndBuf[2] = ControlTargets.GetValueAfterChangeType(tmpItemTarget.Type);
                            }
                            sndBuf[3] = tmpItemTarget.SubnetID;
                            sndBuf[4] = tmpItemTarget.DeviceID;
                            sndBuf[5] = tmpItemTarget.Param1;
                            sndBuf[6] = tmpItemTarget.Param2;
                            sndBuf[7] = tmpItemTarget.Param3;
                            sndBuf[8] = tmpItemTarget.Param4;
                            if (HDLUDP.AddBufToSndList(ref sndBuf, 0x1614, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, sndBuf[0], sndBuf[1], false))
                            {
                                tmpItemTarget.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                }
            }
            // Every UV remark is sent on a full save, and only flagged ones otherwise. The payload
            // is ID, 20 name bytes, an on/off byte and a 16-bit time.
            foreach (UVRemark tmpUVRemarkItem in myUVRemark)
            {
                if (PageIndex == 0 || tmpUVRemarkItem.isSaveUVInfo)
                {
                    sndBuf = new byte[24];
                    sndBuf[0] = Convert.ToByte(tmpUVRemarkItem.UVID);
                    byte[] tmpReName = CommonFunction.StringToByte(tmpUVRemarkItem.Remark);
                    if (tmpReName.Length <= 20)
                        Array.Copy(tmpReName, 0, sndBuf, 1, tmpReName.Length);
                    else
                        Array.Copy(tmpReName, 0, sndBuf, 1, 20);
                    // Any positive auto-off time sets the flag byte to 1. For example, 300 gives
                    // flag 1 and bytes 1 and 44, while 0 gives flag 0 and two zero bytes. A
                    // negative time makes Convert.ToByte throw.
                    int tmpTime = Convert.ToInt32(tmpUVRemarkItem.AutoOFFTime);
                    if (tmpTime > 0)
                        sndBuf[21] = 1;
                    else
                        sndBuf[21] = 0;
                    sndBuf[22] = Convert.ToByte(tmpTime / 256);
                    sndBuf[23] = Convert.ToByte(tmpTime % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 0x160c, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, tmpUVRemarkItem.UVID, false))
                    {
                        tmpUVRemarkItem.isSaveUVInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            OnProcess(50);
            #region 传感器安防设置变更
            // The block is entered on a full save or when the list has entries. Inside, each
            // entry's remark and settings are sent separately, depending on their own flags.
            if (PageIndex == 0 || (mySensorSecuritySetting != null && mySensorSecuritySetting.Count != 0))
            {
                foreach (PanelAC.SensorInfo tmpItem in mySensorSecuritySetting)
                {
                    if (PageIndex == 0 || tmpItem.isSaveRemark)
                    {
                        // Same 21-byte name layout as the logic names: the ID, then up to 20 bytes
                        // of remark.
                        sndBuf = new byte[21];
                        sndBuf[0] = tmpItem.ID;
                        byte[] tmpReName = CommonFunction.StringToByte(tmpItem.Remark);
                        if (tmpReName.Length <= 20)
                            Array.Copy(tmpReName, 0, sndBuf, 1, tmpReName.Length);
                        else
                            Array.Copy(tmpReName, 0, sndBuf, 1, 20);
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 5670, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, tmpItem.ID, false))
                        {
                            tmpItem.isSaveRemark = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    if (PageIndex == 0 || tmpItem.isSaveSensorInfo)
                    {
                        // Nine bytes with ID, enable, subnet, device and channel in the first
                        // five. The other four bytes stay 0.
                        sndBuf = new byte[9];
                        sndBuf[0] = tmpItem.ID;
                        sndBuf[1] = tmpItem.Enable;
                        sndBuf[2] = tmpItem.SubnetID;
                        sndBuf[3] = tmpItem.DeviceID;
                        sndBuf[4] = tmpItem.ChannelID;
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 5674, this.SubnetID, this.DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, tmpItem.ID, false))
                        {
                            tmpItem.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
                OnProcess(80);
            }
            #endregion
            #region 改变标志:isDeviceInfoChanged false全部保存完成
            // Reached only if every write above succeeded. An early return false leaves
            // isDeviceInfoChanged and any unsent flags set for a later save.
            isDeviceInfoChanged = false;
            #endregion
            OnProcess(100);
            return true;
        }
        #endregion
    }
}

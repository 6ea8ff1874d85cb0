/*
 * Reads and writes the settings of a multi-sensor device through HDLUDP.AddBufToSndList, one
 * request and reply exchange per settings group, after SensorBasic's own read or save has
 * succeeded. Depending on the page asked for, ReadDeviceConfig fills the simulate values,
 * indicator flags, sensor switches, compensation, the logic list (names, UV references, true and
 * false targets) and two security sensor entries. SaveDeviceConfig writes the same groups back,
 * with each payload laid out at the reply offsets minus 26. Pending-save flags link the two: reads
 * clear them for data now matching the device, and saves send a group only on an AllInfo save or
 * when its flag is set. Both methods stop at the first failed exchange and report progress through
 * OnProcess.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class Sensor_MSPU : SensorBasic
    {
        /// <summary>
        /// Serialized through the JsonProperty attribute although private; its value is never
        /// changed in this class and is exposed read-only through Sensor_MSPUJsonMark.
        /// </summary>
        [JsonProperty]
        private string _Sensor_MSPUJsonMark = "Sensor_MSPUJsonMark";

        /// <summary>
        /// Starts true and is set to false by ReadDeviceConfig when the indicator read with 0xDB3E
        /// fails. Once it is false, neither the read nor SaveDeviceConfig touches the indicator
        /// settings again for this object, and as a JsonProperty field the false value is
        /// serialized with it.
        /// </summary>
        [JsonProperty]
        public bool isHasLEDWorkState = true;

        public Sensor_MSPU()
        {

        }

        public string Sensor_MSPUJsonMark
        {
            get { return _Sensor_MSPUJsonMark; }
        }

        /// <summary>
        /// Reads every page. Default values replace device values only when the inherited
        /// isReadDefaultConfig flag is set, and this method does not set it.
        /// </summary>
        public void ReadSensorMSPUDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Calls the base read first, then runs the exchanges for the requested page and copies
        /// reply bytes into properties. Any failed exchange except the indicator read returns false
        /// at once. Properties read before the failure keep their new values and the rest keep
        /// their old ones. Reply payload fields start at index 26 of the buffer returned through
        /// AppLayerParam.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] AppLayerParam = null;

            // The base read runs first; if it fails, no request specific to this model is sent.
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            OnProcess(1);

            if (PageIndex == DeviceReadPageDefine.AllInfo ||
                PageIndex == DeviceReadPageDefine.SensorBasic)
            {
                //读取模拟量           
                AppLayerParam = null;
                // AddBufToSndList takes the buffer by ref, and on success the reply is read from
                // it, so AppLayerParam is set to null before each request that sends no payload.
                // Each reply index here is 26 more than the position of the same value in the
                // payload that SaveDeviceConfig writes with 0x15F0 + 50. For example,
                // TemperatureSimulateValue is index 33 here and position 7 there.
                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 48, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    SimulateStatus = AppLayerParam[26];

                    // When simulation is off, all four enable flags are forced to 0 whatever the
                    // reply holds, while the simulated values below are still taken from the
                    // reply.
                    if (SimulateStatus == 1)
                    {
                        TemperatureSimulateEnable = AppLayerParam[27];
                        LuxSimulateEnable = AppLayerParam[28];
                        IRSimulateEnable = AppLayerParam[32];
                        ULSimulateEnable = AppLayerParam[40];
                    }
                    else
                    {
                        TemperatureSimulateEnable = 0;
                        LuxSimulateEnable = 0;
                        IRSimulateEnable = 0;
                        ULSimulateEnable = 0;
                    }

                    TemperatureSimulateValue = AppLayerParam[33];
                    // Lux is a big-endian 16-bit value: bytes 0x03 and 0xE8 give 3 * 256 + 232 =
                    // 1000.
                    LuxSimulateValue = AppLayerParam[34] * 256 + AppLayerParam[35];

                    // A shorter reply leaves IRSimulateValue and ULSimulateValue at their previous
                    // values instead of reading past the end.
                    if (AppLayerParam.Length > 39)
                    {
                        IRSimulateValue = AppLayerParam[39];
                    }

                    if (AppLayerParam.Length > 41) ULSimulateValue = AppLayerParam[41];

                    // The values now match the device, so this group's pending-save flag is
                    // cleared; SaveDeviceConfig then writes the simulate group only for AllInfo or
                    // when the flag is set again.
                    isSaveSimulate = false;
                    // Called after each successful exchange before the next request; the read path
                    // passes 10 throughout.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;


                //指示灯和状态
                if (isHasLEDWorkState)
                {
                    AppLayerParam = null;
                    // Unlike the other reads on this page, a failure here does not abort. It sets
                    // isHasLEDWorkState to false and the read goes on with the sensor switches.
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0xDB3E, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        IRSensorIndicatorEnable = AppLayerParam[27];
                        ULSensorIndicatorEnable = AppLayerParam[28];

                        // With isReadDefaultConfig set, the values just read are overwritten with
                        // fixed defaults. The same pattern follows for the switches, the
                        // sensitivities and the logic settings.
                        if (isReadDefaultConfig)
                        {
                            IRSensorIndicatorEnable = 1;
                            ULSensorIndicatorEnable = 1;
                        }

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        isHasLEDWorkState = false;
                    }
                }

                // Progress 2 is reported whether or not the indicator read ran.
                OnProcess(2);

                //读取Sensor功能开关                    
                AppLayerParam = null;
                // Subtracting 26 from a reply offset gives its position in the 12-byte write of
                // 0x15F0 + 46. For example, IR at 31 is position 5 and UL at 37 is position 11.
                // Bytes 28 to 30 and 33 are not read.
                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 44, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    TemperatureSensorEnable = AppLayerParam[26];
                    LuxSensorEnable = AppLayerParam[27];
                    IRSensorEnable = AppLayerParam[31];
                    ULSensorEnable = AppLayerParam[37];
                    ButtonSensorEnable = AppLayerParam[32];
                    UV1SensorEnable = AppLayerParam[34];
                    UV2SensorEnable = AppLayerParam[35];
                    LogicSensorEnable = AppLayerParam[36];

                    if (isReadDefaultConfig)
                    {
                        TemperatureSensorEnable = 1;
                        LuxSensorEnable = 1;
                        IRSensorEnable = 1;
                        ULSensorEnable = 1;
                        ButtonSensorEnable = 1;
                        UV1SensorEnable = 1;
                        UV2SensorEnable = 1;
                        LogicSensorEnable = 1;
                    }

                    CommonFunction.TimeBetwnNext(10, this);

                }
                else return false;

                OnProcess(3);
                OnProcess(5);


                //读取Sensor补偿 
                AppLayerParam = null;
                // Compensation sits at 26 and 27 and sensitivity at 38 and 39, matching positions
                // 0, 1, 12 and 13 of the 14-byte write of 0x15F0 + 18. Default reads set both
                // sensitivities to 8 but keep the compensation read from the device.
                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 16, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    TemperatureCompensation = AppLayerParam[26];
                    LuxCompensation = AppLayerParam[27];
                    IRSensitivity = AppLayerParam[38];
                    ULSensitivity = AppLayerParam[39];

                    if (isReadDefaultConfig)
                    {
                        IRSensitivity = 8;
                        ULSensitivity = 8;
                    }

                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }

            // Reported for every page, including pages that skip the basic block.
            OnProcess(10);

            //读取逻辑开关
            if (PageIndex == DeviceReadPageDefine.AllInfo ||
                PageIndex == DeviceReadPageDefine.SensorLogic)
            {
                AppLayerParam = null;
                // The enable flags and the power-on recovery flags are both fetched before any
                // logic is touched, so a failure in either returns false before mySensorLogicList
                // changes.
                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 40, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    byte[] LogicEnableArray = new byte[MaxLogicCount];
                    byte[] PowerOnRecoveryArray = new byte[MaxLogicCount];

                    // Copies MaxLogicCount bytes from reply index 26, one per logic in LoopID
                    // order. The reply must hold at least 26 + MaxLogicCount bytes, or Array.Copy
                    // throws.
                    Array.Copy(AppLayerParam, 26, LogicEnableArray, 0, MaxLogicCount);
                    CommonFunction.TimeBetwnNext(10, this);

                    AppLayerParam = null;
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 65, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        Array.Copy(AppLayerParam, 26, PowerOnRecoveryArray, 0, PowerOnRecoveryArray.Length);

                        // The delay byte comes right after the recovery flags: 25 + MaxLogicCount
                        // + 1 equals 26 + MaxLogicCount, so with MaxLogicCount at 24 it is index
                        // 50. SaveDeviceConfig writes it the same way, as the last byte after the
                        // flags.
                        SensorPowerOnDelay = AppLayerParam[25 + MaxLogicCount + 1];
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;


                    // Logics are numbered 1 to MaxLogicCount, with array entries at i - 1.
                    // Existing entries are found by LoopID and updated in place, so their other
                    // state survives. Missing entries are created and appended.
                    for (byte i = 1; i <= MaxLogicCount; i++)
                    {
                        SensorLogic oTmp = null;

                        if (mySensorLogicList.Where(p => p.LoopID == i).Count() > 0)
                        {
                            oTmp = mySensorLogicList.Where(p => p.LoopID == i).FirstOrDefault();
                        }
                        else
                        {
                            // New entries get the device and project Guids, and the LoopID set
                            // below lets later reads find this entry instead of adding a
                            // duplicate.
                            oTmp = new SensorLogic(DeviceGuid, ProjectGuid);
                            oTmp.LoopID = i;
                            mySensorLogicList.Add(oTmp);
                        }

                        oTmp.PowerONRecovery = PowerOnRecoveryArray[i - 1];
                        // Default reads force power-on recovery on but keep FunctionEnable from
                        // the device.
                        if (isReadDefaultConfig) oTmp.PowerONRecovery = 1;

                        oTmp.FunctionEnable = LogicEnableArray[i - 1];

                        // The name request sends the logic number as its one-byte payload; the
                        // same number is also passed as the trailing argument to AddBufToSndList.
                        AppLayerParam = new byte[1];
                        AppLayerParam[0] = i;

                        //读取逻辑名称
                        if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 22, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                        {
                            // The name is the 20 bytes from reply index 27, which Byte2String
                            // turns into the stored Name.
                            byte[] LogicNameArray = new byte[20];
                            for (int j = 0; j < 20; j++)
                            {
                                LogicNameArray[j] = AppLayerParam[27 + j];
                            }

                            oTmp.Name = CommonFunction.Byte2String(LogicNameArray);
                            oTmp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        //读取逻辑开发对象
                        if (oTmp.FunctionEnable == 1|| isReadDefaultConfig)
                        {
                            // Logic details, UV states and both target lists are read only for
                            // enabled logics or on a default read. Disabled logics go to the else
                            // branch, which clears targets and sets fixed values without any
                            // request.
                            AppLayerParam = new byte[1];
                            AppLayerParam[0] = i;

                            if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 30, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                            {
                                //简单逻辑
                                oTmp.LogicRelation = AppLayerParam[27];
                                // Each reply offset here is 26 more than its position in the
                                // 30-byte write of 0x15F0 + 32. Relation 27 maps to 1, mask 28-29
                                // to 2-3, delays 30-33 to 4-7, limits 34-39 to 8-13, IR 46 to 20,
                                // button 47 to 21, UV pairs 49-52 to 23-26, count and status 53-54
                                // to 27-28, and UL 55 to 29. The mask is big-endian: 0x01 and 0x21
                                // give 289.
                                int LogicConditionEnable = (AppLayerParam[28] * 256 + AppLayerParam[29]);
                                oTmp.LogicConditionEnable = LogicConditionEnable;

                                //逻辑动作输出
                                oTmp.TureDelayTime = AppLayerParam[30] * 256 + AppLayerParam[31];
                                // Both delays are big-endian 16-bit values; bytes 0x00 and 0x3C
                                // give 60.
                                oTmp.FalseDelayTime = AppLayerParam[32] * 256 + AppLayerParam[33];

                                //复杂逻辑

                                oTmp.TemperatureLowLimit = AppLayerParam[34];
                                oTmp.TemperatureHighLimit = AppLayerParam[35];

                                oTmp.LuxLowLimit = AppLayerParam[36] * 256 + AppLayerParam[37];
                                oTmp.LuxHighLimit = AppLayerParam[38] * 256 + AppLayerParam[39];

                                oTmp.IRSesnroCondition = AppLayerParam[46];
                                oTmp.ButtonSesnroCondition = AppLayerParam[47];
                                oTmp.ULSesnroCondition = AppLayerParam[55];

                                oTmp.myLogicUVInfo1.ID = AppLayerParam[49];
                                // UV IDs outside 201 to 248 are replaced before they are used in
                                // the requests below: 201 for the first and 202 for the second.
                                if (oTmp.myLogicUVInfo1.ID < 201 || oTmp.myLogicUVInfo1.ID > 248) oTmp.myLogicUVInfo1.ID = 201;
                                oTmp.myLogicUVInfo1.Condition = AppLayerParam[50];
                                oTmp.myLogicUVInfo2.ID = AppLayerParam[51];

                                if (oTmp.myLogicUVInfo2.ID < 201 || oTmp.myLogicUVInfo2.ID > 248) oTmp.myLogicUVInfo2.ID = 202;
                                // The two UV IDs must differ. An equal second ID becomes the first
                                // plus one, so 205 and 205 become 205 and 206, and it becomes 247
                                // when the first is 248. Because the first ID is already within
                                // 201-248, the result stays in range.
                                if (oTmp.myLogicUVInfo2.ID == oTmp.myLogicUVInfo1.ID)
                                {
                                    if (oTmp.myLogicUVInfo1.ID <= 247) oTmp.myLogicUVInfo2.ID = Convert.ToByte(oTmp.myLogicUVInfo1.ID + 1);
                                    else oTmp.myLogicUVInfo2.ID = 247;
                                }

                                oTmp.myLogicUVInfo2.Condition = AppLayerParam[52];

                                oTmp.LogicConditionNumber = AppLayerParam[53];
                                oTmp.LogicConditionStatus = AppLayerParam[54];

                                // Humidity limits are not read from this reply. They are set only
                                // here and in the branch for disabled logics.
                                if (isReadDefaultConfig)
                                {
                                    oTmp.TemperatureLowLimit = 40;
                                    oTmp.TemperatureHighLimit = 40;
                                    oTmp.HumidityLowLimit = 40;
                                    oTmp.HumidityHighLimit = 40;
                                    oTmp.LuxLowLimit = 2000;
                                    oTmp.LuxHighLimit = 2000;
                                    oTmp.LogicConditionNumber = 1;
                                }

                                // Clearing this flag marks the config as matching the device, so a
                                // later partial save skips it until the flag is set again.
                                oTmp.isSaveLogicLogicConfig = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;


                            // ReadLogicUVRemark runs for each referenced UV ID before its state is
                            // queried with 0xE018. The state goes into CurrentStatus of the
                            // matching myUVRemark entry. When no entry matches, the state is read
                            // but discarded.
                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo1.ID, true)) return false;
                            AppLayerParam = new byte[1];
                            AppLayerParam[0] = oTmp.myLogicUVInfo1.ID;

                            if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0xE018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo1.ID))
                            {
                                //读取UV信息当前的状态
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).Count() > 0)
                                {
                                    // Only the first entry with this UVID receives the state.
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).FirstOrDefault().CurrentStatus = AppLayerParam[26];
                                }

                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;


                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo2.ID, true)) return false;
                            AppLayerParam = new byte[1];
                            AppLayerParam[0] = oTmp.myLogicUVInfo2.ID;

                            if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0xE018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo2.ID))
                            {
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).Count() > 0)
                                {
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).FirstOrDefault().CurrentStatus = AppLayerParam[26];
                                }

                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;


                            //逻辑满足执行的操作
                            oTmp.TrueTarget.Clear();
                            // True targets are requested as a pair of logic number and target
                            // number, 1 to MaxTargetCount. The list is cleared first and rebuilt
                            // in order, so a failure partway leaves it partly filled.
                            for (byte j = 1; j <= MaxTargetCount; j++)
                            {
                                AppLayerParam = new byte[2];
                                AppLayerParam[0] = i;
                                AppLayerParam[1] = j;

                                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 34, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, AppLayerParam[0], AppLayerParam[1]))
                                {
                                    ControlTargets oTmp2 = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    oTmp2.ID = j;
                                    oTmp2.isNeedChangeType = true;
                                    // isNeedChangeType is set so SaveDeviceConfig converts Type
                                    // back with GetValueAfterChangeType before sending. A default
                                    // read uses type 0, which an AllInfo save skips.
                                    if (isReadDefaultConfig) oTmp2.Type = 0;
                                    else oTmp2.Type = ControlTargets.ChangeTypeAsPanelType(AppLayerParam[28]);
                                    // Subnet and device come from 29 and 30 and the four
                                    // parameters from 31 to 34; index 28 holds the device's type
                                    // value.
                                    oTmp2.SetSubnetIDAndDeviceID(AppLayerParam[29], AppLayerParam[30], this);
                                    oTmp2.Param1 = AppLayerParam[31];
                                    oTmp2.Param2 = AppLayerParam[32];
                                    oTmp2.Param3 = AppLayerParam[33];
                                    oTmp2.Param4 = AppLayerParam[34];
                                    oTmp2.isSaveTargets = false;

                                    oTmp.TrueTarget.Add(oTmp2);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }

                            //逻辑未满足执行的操作
                            oTmp.FalseTarget.Clear();
                            for (byte j = 1; j <= MaxTargetCount; j++)
                            {
                                AppLayerParam = new byte[2];
                                // False targets use logic number i + MaxLogicCount with the same
                                // command, so logic 3 with MaxLogicCount 24 asks for 27. The save
                                // path applies the same offset.
                                AppLayerParam[0] = Convert.ToByte(i + MaxLogicCount);
                                AppLayerParam[1] = j;

                                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 34, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, AppLayerParam[0], AppLayerParam[1]))
                                {
                                    ControlTargets oTmp2 = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    oTmp2.ID = j;
                                    oTmp2.isNeedChangeType = true;
                                    if (isReadDefaultConfig) oTmp2.Type = 0;
                                    else oTmp2.Type = ControlTargets.ChangeTypeAsPanelType(AppLayerParam[28]);
                                    oTmp2.SetSubnetIDAndDeviceID(AppLayerParam[29], AppLayerParam[30], this);
                                    oTmp2.Param1 = AppLayerParam[31];
                                    oTmp2.Param2 = AppLayerParam[32];
                                    oTmp2.Param3 = AppLayerParam[33];
                                    oTmp2.Param4 = AppLayerParam[34];
                                    oTmp2.isSaveTargets = false;

                                    oTmp.FalseTarget.Add(oTmp2);
                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                        }
                        else
                        {
                            // Disabled logics keep no targets and get the same fixed limits, count
                            // and UV IDs as a default read, with no request sent. Delays, sensor
                            // conditions, UV conditions and the condition mask keep their previous
                            // values.
                            oTmp.TrueTarget.Clear();
                            oTmp.FalseTarget.Clear();

                            oTmp.LogicRelation = 0;

                            oTmp.TemperatureLowLimit = 40;
                            oTmp.TemperatureHighLimit = 40;
                            oTmp.HumidityLowLimit = 40;
                            oTmp.HumidityHighLimit = 40;
                            oTmp.LuxLowLimit = 2000;
                            oTmp.LuxHighLimit = 2000;
                            oTmp.LogicConditionNumber = 1;
                            oTmp.myLogicUVInfo1.ID = 201;
                            oTmp.myLogicUVInfo2.ID = 202;
                        }

                        // Progress runs from 11 to 10 + MaxLogicCount, one step per logic.
                        OnProcess(10 + i);
                    }
                }
                else return false;
            }

            OnProcess(35);

            if (PageIndex == DeviceReadPageDefine.AllInfo ||
                PageIndex == DeviceReadPageDefine.SensorSecurity)
            {
                // The list is cleared and rebuilt from the device on each read. Only sensor
                // numbers 3 and 4 are read, and a failure leaves the list with only the entries
                // added so far.
                mySensorSecuritySetting.Clear();
                for (byte i = 3; i <= 4; i++)
                {
                    AppLayerParam = new byte[1];
                    AppLayerParam[0] = i;

                    // An entry is added to the list only after both its remark and its setting
                    // have been read.
                    PanelAC.SensorInfo oTmp = new PanelAC.SensorInfo(ProjectGuid);
                    oTmp.ID = i;
                    //员工备注
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 52, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        byte[] tempNameArray = new byte[20];
                        // Remark bytes are 27 to 46, the same 20-byte slot used for logic names.
                        Array.Copy(AppLayerParam, 27, tempNameArray, 0, tempNameArray.Length);
                        oTmp.Remark = CommonFunction.Byte2String(tempNameArray);
                        oTmp.isSaveRemark = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;

                    //获取 对应安防设置
                    AppLayerParam = new byte[2];
                    // The request buffer has two bytes, but only the first, the sensor number, is
                    // set; the second stays 0.
                    AppLayerParam[0] = i;
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 56, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        oTmp.Enable = AppLayerParam[27];

                        byte tempSubentID = AppLayerParam[28];
                        byte tempDeviceID = AppLayerParam[29];

                        oTmp.ChannelID = AppLayerParam[30];
                        // Enable at 27, subnet and device at 28 and 29, and channel at 30 match
                        // positions 1 to 4 of the 0x15F0 + 58 write, again offset by 26.
                        oTmp.SetSubnetIDAndDeviceIDManual(tempSubentID, tempDeviceID);

                        oTmp.isSaveSensorInfo = false;

                        mySensorSecuritySetting.Add(oTmp);

                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;


                    // In integer arithmetic i * 10 / i is 10 for both 3 and 4, so progress is 45
                    // after each sensor.
                    OnProcess(i * 10 / i + 35);
                }
            }

            // Device remarks are read last; if that read fails, the whole read returns false
            // before progress reaches 100.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false)) return false;

            OnProcess(100);

            return true;
        }

        /// <summary>
        /// Runs the base save first, then writes each group only when PageIndex is AllInfo or that
        /// group's pending-save flag is set. Each flag is cleared only after its own write
        /// succeeds. The first failed write returns false: groups already written stay written, and
        /// later flags stay set for the next save.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] AppLayerParam = null;

            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);

            if (isHasLEDWorkState)
            {
                // Skipped entirely once a read has found no indicator support. The first payload
                // byte is the fixed value 2, followed by the IR and UL indicator flags.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSensorIndicator)
                {
                    // 指示灯
                    AppLayerParam = new byte[] { 2, IRSensorIndicatorEnable, ULSensorIndicatorEnable };
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0xDB3C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSensorIndicator = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }

            OnProcess(2);

            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorEnable)
            {
                //Sensor功能开关
                AppLayerParam = new byte[12];
                // Positions 2 to 4 and 7 stay 0.
                AppLayerParam[0] = TemperatureSensorEnable;
                AppLayerParam[1] = LuxSensorEnable;
                AppLayerParam[5] = IRSensorEnable;
                AppLayerParam[6] = ButtonSensorEnable;
                AppLayerParam[8] = UV1SensorEnable;
                AppLayerParam[9] = UV2SensorEnable;
                AppLayerParam[10] = LogicSensorEnable;
                AppLayerParam[11] = ULSensorEnable;

                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 46, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorEnable = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }

            OnProcess(5);

            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorCompensationOrSensitivity)
            {
                //Sensor补偿，限制转义，
                AppLayerParam = new byte[14];
                // Positions 6 to 10 are fixed constants sent on every write, not values read from
                // the device; positions 2 to 5 and 11 stay 0.
                AppLayerParam[0] = TemperatureCompensation;
                AppLayerParam[1] = LuxCompensation;
                AppLayerParam[6] = 0x02;
                AppLayerParam[7] = 0x05;
                AppLayerParam[8] = 0x02;
                AppLayerParam[9] = 0x02;
                AppLayerParam[10] = 0x02;
                AppLayerParam[12] = IRSensitivity;
                AppLayerParam[13] = ULSensitivity;

                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 18, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(6);
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSimulate)
            {
                //模拟量
                AppLayerParam = new byte[16];
                // Positions 3 to 5 stay 0.
                AppLayerParam[0] = SimulateStatus;
                AppLayerParam[1] = TemperatureSimulateEnable;
                AppLayerParam[2] = LuxSimulateEnable;
                AppLayerParam[6] = IRSimulateEnable;
                AppLayerParam[14] = ULSimulateEnable;

                AppLayerParam[7] = TemperatureSimulateValue;
                // Lux is split big-endian, so 1000 gives 3 and 232. Convert.ToByte throws
                // OverflowException when a part is above 255 or negative, for example for
                // LuxSimulateValue above 65535. The same applies to IRSimulateValue and
                // ULSimulateValue.
                AppLayerParam[8] = Convert.ToByte(LuxSimulateValue / 0x100);
                AppLayerParam[9] = Convert.ToByte(LuxSimulateValue % 0x100);

                AppLayerParam[10] = 20;//防止把傳感器值弄成0
                AppLayerParam[11] = 0x02;
                AppLayerParam[12] = 0x02;

                AppLayerParam[13] = Convert.ToByte(IRSimulateValue);
                AppLayerParam[15] = Convert.ToByte(ULSimulateValue);

                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 50, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSimulate = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(10);

            // 逻辑开关
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicEnable)
            {
                // The payload length is the list size, and bytes follow list order rather than
                // LoopID. With an empty list nothing is sent and isSaveLogicEnable stays set.
                if (mySensorLogicList.Count > 0)
                {
                    AppLayerParam = new byte[mySensorLogicList.Count];
                    for (byte i = 0; i < mySensorLogicList.Count; i++)
                    {
                        AppLayerParam[i] = mySensorLogicList[i].FunctionEnable;
                    }

                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 42, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSaveLogicEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
            }

            //写入上电恢复功能
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicPowerOnRecovery)
            {
                // The payload is the recovery flags in list order, then SensorPowerOnDelay as the
                // last byte, the same layout the read takes apart. With an empty list, only the
                // delay byte is sent.
                AppLayerParam = new byte[mySensorLogicList.Count + 1];

                AppLayerParam[AppLayerParam.Length - 1] = SensorPowerOnDelay;

                for (byte i = 0; i < mySensorLogicList.Count; i++)
                {
                    AppLayerParam[i] = mySensorLogicList[i].PowerONRecovery;
                }

                if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 67, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveLogicPowerOnRecovery = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }

            // Each logic's name, config and targets are written separately. The name buffer is
            // built on every pass but sent only for AllInfo or when isSaveName is set.
            foreach (SensorLogic oTmp in mySensorLogicList)
            {
                //写入ID
                AppLayerParam = new byte[21];
                // Convert.ToByte throws if LoopID is above 255.
                AppLayerParam[0] = Convert.ToByte(oTmp.LoopID);

                //写入逻辑名称
                byte[] NameByteArray = CommonFunction.StringToByte(oTmp.Name ?? ""/*逻辑名称*/);

                // Names are cut to 20 bytes, and shorter names leave the rest of the buffer 0. A
                // null name is sent as empty.
                if (NameByteArray.Length > 20)
                {
                    Array.Copy(NameByteArray, 0, AppLayerParam, 1, 20);
                }
                else
                {
                    Array.Copy(NameByteArray, 0, AppLayerParam, 1, NameByteArray.Length);
                }

                if (oTmp.isSaveName || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 24, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, Convert.ToByte(oTmp.LoopID)))
                    {
                        oTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }

                if (oTmp.isSaveLogicLogicConfig || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    // Positions not set below, 16 to 19 and 22, stay 0.
                    AppLayerParam = new byte[30];
                    AppLayerParam[0] = Convert.ToByte(oTmp.LoopID);

                    //SimpleLogic
                    AppLayerParam[1] = oTmp.LogicRelation;

                    // The condition mask is rebuilt from the per-sensor flags rather than copied
                    // from LogicConditionEnable. The bits are temperature 0x0001, lux 0x0002, IR
                    // 0x0020, button 0x0040, UV1 0x0100, UV2 0x0200, logic 0x0400 and UL 0x0800.
                    // Temperature, IR and UV1 together give 0x0121, sent as 0x01 then 0x21.
                    int BufConvert = 0;
                    if (oTmp.TemperatureSensorEnable) BufConvert += 0x0001;
                    if (oTmp.LuxSensorEnable) BufConvert += 0x0002;
                    if (oTmp.IRSensorEnable) BufConvert += 0x0020;
                    if (oTmp.ButtonSensorEnable) BufConvert += 0x0040;
                    if (oTmp.UV1SensorEnable) BufConvert += 0x0100;
                    if (oTmp.UV2SensorEnable) BufConvert += 0x0200;
                    if (oTmp.LogicConditionSensorEnable) BufConvert += 0x400;
                    if (oTmp.ULSensorEnable) BufConvert += 0x800;
                    AppLayerParam[2] = Convert.ToByte(BufConvert / 0x100);
                    AppLayerParam[3] = Convert.ToByte(BufConvert % 0x100);

                    // Delays and lux limits are sent big-endian, and values above 65535 make
                    // Convert.ToByte throw.
                    AppLayerParam[4] = Convert.ToByte(oTmp.TureDelayTime / 0x100);
                    AppLayerParam[5] = Convert.ToByte(oTmp.TureDelayTime % 0x100);

                    AppLayerParam[6] = Convert.ToByte(oTmp.FalseDelayTime / 0x100);
                    AppLayerParam[7] = Convert.ToByte(oTmp.FalseDelayTime % 0x100);

                    AppLayerParam[8] = oTmp.TemperatureLowLimit;
                    AppLayerParam[9] = oTmp.TemperatureHighLimit;

                    AppLayerParam[10] = Convert.ToByte(oTmp.LuxLowLimit / 0x100);
                    AppLayerParam[11] = Convert.ToByte(oTmp.LuxLowLimit % 0x100);

                    AppLayerParam[12] = Convert.ToByte(oTmp.LuxHighLimit / 0x100);
                    AppLayerParam[13] = Convert.ToByte(oTmp.LuxHighLimit % 0x100);

                    AppLayerParam[14] = 20;//防止把傳感器值弄成0
                    AppLayerParam[15] = 20;

                    AppLayerParam[20] = oTmp.IRSesnroCondition;
                    // A condition of 255 is sent as 0; the button and UL conditions follow the
                    // same rule.
                    if (AppLayerParam[20] == 255)
                    {
                        AppLayerParam[20] = 0;
                    }
                    AppLayerParam[21] = oTmp.ButtonSesnroCondition;
                    if (AppLayerParam[21] == 255)
                    {
                        AppLayerParam[21] = 0;
                    }

                    AppLayerParam[29] = oTmp.ULSesnroCondition;
                    if (AppLayerParam[29] == 255) AppLayerParam[29] = 0;


                    // If a UV info object is null, its two bytes stay 0.
                    if (oTmp.myLogicUVInfo1 != null)
                    {
                        AppLayerParam[23] = oTmp.myLogicUVInfo1.ID;
                        AppLayerParam[24] = oTmp.myLogicUVInfo1.Condition;
                    }

                    if (oTmp.myLogicUVInfo2 != null)
                    {
                        AppLayerParam[25] = oTmp.myLogicUVInfo2.ID;
                        AppLayerParam[26] = oTmp.myLogicUVInfo2.Condition;
                    }

                    AppLayerParam[27] = oTmp.LogicConditionNumber;
                    AppLayerParam[28] = oTmp.LogicConditionStatus;

                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 32, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, Convert.ToByte(oTmp.LoopID)))
                    {
                        oTmp.isSaveLogicLogicConfig = false;
                        CommonFunction.TimeBetwnNext(10, this);

                    }
                    else return false;
                }

                //写入满足时的目标
                if (oTmp.TrueTarget != null && oTmp.TrueTarget.Count != 0)
                {
                    foreach (ControlTargets targetTmp in oTmp.TrueTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || targetTmp.isSaveTargets)
                        {
                            // On an AllInfo save, targets of type 0 or 255 are marked saved but
                            // not sent. A partial save sends any pending target, whatever its
                            // type.
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (targetTmp.Type == 0 || targetTmp.Type == 255))
                            {
                                targetTmp.isSaveTargets = false;
                                continue;
                            }

                            AppLayerParam = new byte[9];
                            AppLayerParam[0] = Convert.ToByte(oTmp.LoopID);
                            AppLayerParam[1] = Convert.ToByte(targetTmp.ID);
                            AppLayerParam[2] = targetTmp.Type;

                            // Targets read from the device hold the converted type, so it is
                            // turned back into the device value here.
                            if (targetTmp.isNeedChangeType)
                            {
                                AppLayerParam[2] = ControlTargets.GetValueAfterChangeType(targetTmp.Type);
                            }

                            AppLayerParam[3] = targetTmp.SubnetID;
                            AppLayerParam[4] = targetTmp.DeviceID;
                            AppLayerParam[5] = targetTmp.Param1;
                            AppLayerParam[6] = targetTmp.Param2;
                            AppLayerParam[7] = targetTmp.Param3;
                            AppLayerParam[8] = targetTmp.Param4;

                            // The loop number and target number in bytes 0 and 1 are also passed
                            // as trailing arguments.
                            if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 36, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, AppLayerParam[0], AppLayerParam[1]))
                            {
                                targetTmp.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                    }
                }
                //写入未满足时的目标
                if (oTmp.FalseTarget != null && oTmp.FalseTarget.Count != 0)
                {
                    foreach (ControlTargets targetTmp in oTmp.FalseTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || targetTmp.isSaveTargets)
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (targetTmp.Type == 0 || targetTmp.Type == 255))
                            {
                                targetTmp.isSaveTargets = false;
                                continue;
                            }

                            AppLayerParam = new byte[9];
                            // False targets are addressed as LoopID + MaxLogicCount, the same
                            // offset used when reading them.
                            AppLayerParam[0] = Convert.ToByte(oTmp.LoopID + MaxLogicCount);
                            AppLayerParam[1] = Convert.ToByte(targetTmp.ID);
                            AppLayerParam[2] = targetTmp.Type;

                            if (targetTmp.isNeedChangeType)
                            {
                                AppLayerParam[2] = ControlTargets.GetValueAfterChangeType(targetTmp.Type);
                            }

                            AppLayerParam[3] = targetTmp.SubnetID;
                            AppLayerParam[4] = targetTmp.DeviceID;
                            AppLayerParam[5] = targetTmp.Param1;
                            AppLayerParam[6] = targetTmp.Param2;
                            AppLayerParam[7] = targetTmp.Param3;
                            AppLayerParam[8] = targetTmp.Param4;

                            if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 36, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, AppLayerParam[0], AppLayerParam[1]))
                            {
                                targetTmp.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                    }
                }
            }

            // Each UV payload is 24 bytes: the ID, 20 remark bytes, an on flag, and a big-endian
            // time.
            foreach (UVRemark oTmp in myUVRemark)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveUVInfo)
                {
                    AppLayerParam = new byte[24];
                    AppLayerParam[0] = Convert.ToByte(oTmp.UVID);

                    byte[] UVRemark = CommonFunction.StringToByte(oTmp.Remark/*UV备注*/);

                    if (UVRemark.Length > 20) Array.Copy(UVRemark, 0, AppLayerParam, 1, 20);
                    else Array.Copy(UVRemark, 0, AppLayerParam, 1, UVRemark.Length);

                    // The flag is 1 for any time above 0. For example, 300 gives flag 1, then
                    // bytes 1 and 44. A time of 0 or less sends flag 0, and any negative time
                    // makes Convert.ToByte throw.
                    int TimeTemp = Convert.ToInt32(oTmp.AutoOFFTime);
                    if (TimeTemp > 0)
                        AppLayerParam[21] = 0x01;
                    else
                        AppLayerParam[21] = 0x00;

                    AppLayerParam[22] = Convert.ToByte(TimeTemp / 0x100);
                    AppLayerParam[23] = Convert.ToByte(TimeTemp % 0x100);

                    // The UV ID is also passed as the trailing argument.
                    if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 28, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.UVID))
                    {
                        oTmp.isSaveUVInfo = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;

                }
                // Progress is reported as 50 after each UV entry, whether or not it was written.
                OnProcess(50);
            }

            // Runs for AllInfo or when the list has entries; each entry is then written only for
            // AllInfo or when its own flag is set.
            if (PageIndex == DeviceReadPageDefine.AllInfo || (mySensorSecuritySetting != null && mySensorSecuritySetting.Count != 0))
            {
                foreach (PanelAC.SensorInfo oTmp in mySensorSecuritySetting)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveRemark)
                    {
                        //Sensor备注
                        AppLayerParam = new byte[21];
                        AppLayerParam[0] = oTmp.ID;
                        // Remarks longer than 20 bytes are cut, and shorter ones are padded with
                        // zeros.
                        byte[] tempArray = CommonFunction.StringToByte(oTmp.Remark/*Remark*/);
                        if (tempArray.Length <= 20) Array.Copy(tempArray, 0, AppLayerParam, 1, tempArray.Length);
                        else Array.Copy(tempArray, 0, AppLayerParam, 1, 20);
                        if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 54, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.ID))
                        {
                            oTmp.isSaveRemark = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                    }

                    if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveSensorInfo)
                    {
                        // Positions 5 to 8 of the 9-byte payload stay 0.
                        AppLayerParam = new byte[9];
                        AppLayerParam[0] = Convert.ToByte(oTmp.ID);
                        AppLayerParam[1] = Convert.ToByte(oTmp.Enable);
                        AppLayerParam[2] = Convert.ToByte(oTmp.SubnetID);
                        AppLayerParam[3] = Convert.ToByte(oTmp.DeviceID);
                        AppLayerParam[4] = Convert.ToByte(oTmp.ChannelID);

                        if (HDLUDP.AddBufToSndList(ref AppLayerParam, 0x15F0 + 58, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.ID))
                        {
                            oTmp.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                    }
                }

                OnProcess(80);
            }

            // Reached only when every write above has succeeded, so isDeviceInfoChanged stays set
            // after any failure.
            isDeviceInfoChanged = false;

            OnProcess(100);

            return true;
        }
    }
}

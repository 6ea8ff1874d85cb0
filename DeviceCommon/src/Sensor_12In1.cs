/*
 * Models a wireless twelve-in-one sensor probe and moves its configuration between the device and
 * this object through HDLUDP.AddBufToSndList requests. ReadDeviceConfig lets the base class read
 * first. Then, for the selected page, it issues one request after another and decodes fixed byte
 * offsets of each reply into sensor enables, compensation, constant lux, simulation, logic blocks
 * with their true and false targets, security inputs, two relays and up to 200 IR codes.
 * SaveDeviceConfig walks the same areas in the opposite direction. It sends a packet when the page
 * is AllInfo or the matching isSave flag is set, and clears that flag on success. Both methods
 * return false at the first checked request that fails, pause between requests with
 * CommonFunction.TimeBetwnNext, and report progress through OnProcess. The constructor forwards
 * change notifications from added relays as this object's own notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Windows;

namespace DeviceCommon
{
    /// <summary>
    /// 无线十二合一探头的键信息
    /// </summary>
    [Serializable]
    public class Sensor_12In1 : SensorBasic
    {
        /// <summary>
        /// Newtonsoft serializes this private field because it carries [JsonProperty]. This file
        /// never assigns it after its initializer, and Sensor_12In1JsonMark only exposes it for
        /// reading.
        /// </summary>
        [JsonProperty]
        private string _Sensor_12In1JsonMark = "Sensor_12In1";

        [JsonProperty]
        public bool isHasLEDWorkState = true;

        public string Sensor_12In1JsonMark
        {
            get
            {
                return _Sensor_12In1JsonMark;
            }
        }

        /// <summary>
        /// ReadDeviceConfig fills this list during an AllInfo or SensorSecurity read, looking up or
        /// creating the relays with LoopID 1 and 2. SaveDeviceConfig sends every entry the list
        /// holds, in list order. Adding an entry fires CollectionChanged, which the constructor has
        /// already hooked.
        /// </summary>
        public ObservableCollection<Sensor_12In1.Sensor12Ini1RelayInfo> myRelayInfo = new ObservableCollection<Sensor_12In1.Sensor12Ini1RelayInfo> ();

        /// <summary>
        /// 12合1探头中的继电器类，也为定制类，关联实际中的Relay。
        /// </summary>
        public class Sensor12Ini1RelayInfo : LightRelay
        {
            /// <summary>
            /// Private, but serialized like the outer class's mark because of [JsonProperty]. This
            /// file only reads it, through Sensor12Ini1RelayInfoJsonMask.
            /// </summary>
            [JsonProperty]
            private string _Sensor12Ini1RelayInfoJsonMask = "Sensor12Ini1RelayInfo";

            /// <summary>
            /// Dirty flag for the relay's work mode, delays and runtimes. SaveDeviceConfig sends
            /// those settings when this flag is true or the page is AllInfo. A successful read of
            /// the relay info, or a successful save of it, sets the flag back to false.
            /// </summary>
            [JsonProperty]
            private bool _isSaveSensor12Ini1RelayInfo = false;
            public string Sensor12Ini1RelayInfoJsonMask
            {
                get
                {
                    return _Sensor12Ini1RelayInfoJsonMask;
                }
            }
            /// <summary>
            /// Leaves the identifiers at LightRelay's parameterless defaults. The read path in this
            /// file creates relays with the Guid overload instead.
            /// </summary>
            public Sensor12Ini1RelayInfo()
            { }
            /// <summary>
            /// ReadDeviceConfig passes DeviceGuid and ProjectGuid here when it has to create a
            /// relay for LoopID 1 or 2.
            /// </summary>
            public Sensor12Ini1RelayInfo(Guid guid, Guid project) : base(guid, project) { }

            /// <summary>
            /// 延时开 不支持0功能
            /// </summary>
            private int _ONRuntime;
            /// <summary>
            /// 延时开 不支持0功能
            /// </summary>
            public int ONRuntime
            {
                get
                {
                    return _ONRuntime;
                }
                set
                {
                    _ONRuntime = value;
                    // ONRuntime, OFFRuntime and WorkMode all raise the same tag, "RelayInfo",
                    // instead of their own names. A listener therefore learns that relay settings
                    // changed, not which one. The setter itself accepts any int.
                    NotifyPropertyChanged(_ONRuntime, "RelayInfo");
                }
            }
            /// <summary>
            /// 延时关  不支持0功能
            /// </summary>
            private int _OFFRuntime;
            /// <summary>
            /// 延时关 不支持0功能
            /// </summary>
            public int OFFRuntime
            {
                get
                {
                    return _OFFRuntime;
                }
                set
                {
                    _OFFRuntime = value;
                    // Read as a two-byte value with the high byte first. SaveDeviceConfig raises
                    // values of 0 or below to 1 before sending, so that write also raises this
                    // notification.
                    NotifyPropertyChanged(_OFFRuntime, "RelayInfo");
                }
            }

            private byte _WorkMode;
            /// <summary>
            /// Travels as the first payload byte after the loop number in both the relay info reply
            /// and the relay info save packet.
            /// </summary>
            public byte WorkMode
            {
                get
                {
                    return _WorkMode;
                }
                set
                {
                    _WorkMode = value;
                    // Same shared "RelayInfo" tag as the two runtime setters.
                    NotifyPropertyChanged(_WorkMode, "RelayInfo");
                }
            }

            public bool isSaveSensor12Ini1RelayInfo
            {
                get
                {
                    return _isSaveSensor12Ini1RelayInfo;
                }
                set
                {
                    _isSaveSensor12Ini1RelayInfo = value;

                    // Raises its notification with an empty property name, unlike the settings
                    // above.
                    NotifyPropertyChanged(_isSaveSensor12Ini1RelayInfo, "");
                }
            }
        }

        /// <summary>
        /// The subscription is made before any relay exists. Every relay added later, including
        /// those created inside ReadDeviceConfig, therefore passes through the handler.
        /// </summary>
        public Sensor_12In1()
        {
            myRelayInfo.CollectionChanged += MyRelayInfo_CollectionChanged;
        }

        private void MyRelayInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            
            // Only Add actions subscribe new items to the relay notification. Every action,
            // including Remove, Replace and Reset, still reaches the object-wide notification
            // below.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var info in e.NewItems)
                {
                    // The type test already rejects null, so this clause only skips items that are
                    // not Sensor12Ini1RelayInfo.
                    if (info != null && info is Sensor12Ini1RelayInfo)
                        (info as Sensor12Ini1RelayInfo).PropertyChanged += Sensor_12In1_PropertyChanged;
                }
            }
            // Passes the whole sensor with an empty name, signalling that the relay list as a
            // whole changed.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Keeps the sender and value from the relay's notification and prefixes its name. For
        /// example, a relay change tagged "RelayInfo" is re-raised as "myRelayInfo_RelayInfo".
        /// </summary>
        private void Sensor_12In1_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myRelayInfo_" + propertyname);
        }

        /// <summary>
        /// 读取12合1默认配置
        /// </summary>
        public void ReadSensor12In1DefaulConfig()
        {
            // This method does not set isReadDefaultConfig. The default-value overrides inside
            // ReadDeviceConfig take effect only if that flag is already true when this is called.
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// 读取12合1配置
        /// </summary>
        /// <param name="PageIndex"></param>
        public override Boolean ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The same buffer variable serves every request. It is null for requests without
            // parameters, or a fresh array holding the channel bytes. After a successful call the
            // code reads the reply from it at fixed offsets, from 25 upward.
            byte[] sndBuffer = null;
           
            // Nothing specific to this probe is requested when the base read fails.
            if(!base.ReadDeviceConfig(PageIndex))
            {
                return false;
            }
            // The SensorBasic page covers indicator, enable, compensation, sensitivity, constant
            // lux and simulation settings. The logic, security, relay and IR sections below each
            // have their own page check.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorBasic)
            {
                #region 读取SensorIndicatorEnable  0xDB3E
                OnProcess(1);
                // Like most requests here, this one passes whether DeviceType appears in
                // CsConst.minAllWirelessDeviceType. That list lookup is repeated for every call.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 56126, (SubnetID), (DeviceID), false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    IRSensorIndicatorEnable = sndBuffer[27];
                    ULSensorIndicatorEnable = sndBuffer[28];
                    // In default mode the request must still succeed; only its decoded values are
                    // then replaced with fixed defaults.
                    if (isReadDefaultConfig)
                    {
                        IRSensorIndicatorEnable = 1;
                        ULSensorIndicatorEnable = 1;
                    }

                    // Clearing the flag means a later save with a page other than AllInfo will not
                    // resend indicator values that came straight from the device.
                    isSensorIndicator = false;
                    // Reads pause with a value of 10 after each successful request, and saves
                    // pause with 20.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                #endregion

               
                #region 读取SensorEnable 0x165E
                OnProcess(2);
                sndBuffer = null;
                // The nine enable bytes sit at offsets 26 to 34. They are in the same order that
                // SaveDeviceConfig packs into payload bytes 0 to 8.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5726, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    TemperatureSensorEnable = sndBuffer[26];
                    LuxSensorEnable = sndBuffer[27];
                    IRSensorEnable = sndBuffer[28];
                    ULSensorEnable = sndBuffer[29];
                    DryContact1SensorEnable = sndBuffer[30];
                    DryContact2SensorEnable = sndBuffer[31];
                    UV1SensorEnable = sndBuffer[32];
                    UV2SensorEnable = sndBuffer[33];
                    LogicSensorEnable = sndBuffer[34];
                    if (isReadDefaultConfig)
                    {
                        TemperatureSensorEnable = 1;
                        LuxSensorEnable = 1;
                        IRSensorEnable = 1;
                        ULSensorEnable = 1;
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

                #region 读取SensorCompensation 0x1641
                OnProcess(3);
                sndBuffer = null;
                // isSaveSensorCompensationOrSensitivity is not cleared here but after the
                // sensitivity read. The save path sends compensation and sensitivity together
                // under that one flag.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5697, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    TemperatureCompensation = sndBuffer[26];
                    LuxCompensation = sndBuffer[27];
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion

                #region 读取IRUL敏感度  0x166E
                sndBuffer = null;
                // Default mode sets both sensitivities to 8, regardless of the reply.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5742, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    IRSensitivity = sndBuffer[26];
                    ULSensitivity = sndBuffer[27];
                    if (isReadDefaultConfig)
                    {
                        IRSensitivity = 8;
                        ULSensitivity = 8;
                    }

                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion

                #region 读取恒照度  0x16A9
                sndBuffer = null;
                // Unlike the sensor requests above, this one passes false instead of the
                // wireless-type test.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5801, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                {
                    ConstantLuxEnable = sndBuffer[26];
                    // Two-byte values are high byte first. For example, bytes 7 and 208 give 7 *
                    // 256 + 208 = 2000. ConstantLuxLowLimit is not overridden in default mode.
                    ConstantLuxValue = sndBuffer[27] * 256 + sndBuffer[28];
                    ConstantLuxKP = sndBuffer[29] * 256 + sndBuffer[30];
                    ConstantLuxKI = sndBuffer[31] * 256 + sndBuffer[32];
                    ConstantLuxCycle = sndBuffer[33];
                    ConstantLuxLowLimit = sndBuffer[34];
                    if (isReadDefaultConfig)
                    {
                        ConstantLuxEnable = 1;
                        ConstantLuxValue = 2000;
                        ConstantLuxKP = 1;
                        ConstantLuxKI = 1;
                        ConstantLuxCycle = 1;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                    isSaveConstantLux = false;

                }
                else return false;

                #endregion 

                #region 读取八路开关量仿真  0x1662

                OnProcess(4);
                sndBuffer = null;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5730, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    // When SimulateStatus is not 1, the four simulate enables are forced to 0. The
                    // simulated values at offsets 31 to 35 are copied in either case.
                    SimulateStatus = sndBuffer[26];

                    if (SimulateStatus == 1)
                    {
                        TemperatureSimulateEnable = sndBuffer[27];
                        LuxSimulateEnable = sndBuffer[28];
                        IRSimulateEnable = sndBuffer[29];
                        ULSimulateEnable = sndBuffer[30];
                    }
                    else
                    {
                        TemperatureSimulateEnable = 0;
                        LuxSimulateEnable = 0;
                        IRSimulateEnable = 0;
                        ULSimulateEnable = 0;
                    }
                    TemperatureSimulateValue = sndBuffer[31];
                    LuxSimulateValue = sndBuffer[32] * 256 + sndBuffer[33];
                    IRSimulateValue = sndBuffer[34];
                    ULSimulateValue = sndBuffer[35];
                    isSaveSimulate = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;


                #endregion
            }

            // Progress jumps to 10 whichever page was chosen.
            OnProcess(10);

            #region 读取执行机构使能和逻辑关系与参数  0x165A

            // The logic page reads the enable table, the power-on recovery table and then every
            // logic block in turn.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorLogic)
            {
                sndBuffer = null;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5722, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    // Both tables are sized MaxLogicCount, and enable byte n-1 belongs to logic n.
                    // For example, reply byte 26 is logic 1's enable.
                    var tmpEnable = new byte[MaxLogicCount];
                    var powerOnRecover = new byte[MaxLogicCount];
                    Array.Copy(sndBuffer, 26, tmpEnable, 0, tmpEnable.Length);
                    isSaveLogicEnable = false;
                    CommonFunction.TimeBetwnNext(10, this);
                    sndBuffer = null;

                    // A failure here is not checked. powerOnRecover then stays all zeros for every
                    // logic, and SensorPowerOnDelay keeps its previous value.
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5790, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        Array.Copy(sndBuffer, 26, powerOnRecover, 0, MaxLogicCount);
                        // The delay sits at the fixed offset 50, regardless of MaxLogicCount.
                        SensorPowerOnDelay = sndBuffer[50];
                        CommonFunction.TimeBetwnNext(10, this);
                    }

                    for (byte intI= 1; intI <= MaxLogicCount; intI++)
                    {
                        SensorBasic.SensorLogic oTmp;
                        bool isNew = true;
                        oTmp = null;
                        // An existing logic with this LoopID is updated in place. A new one is
                        // added to mySensorLogicList only at the end of its iteration, so a failed
                        // request discards it, while reused entries keep the fields already
                        // written.
                        if(mySensorLogicList.Where(p=>p.LoopID == intI).Count()>0)
                        {
                            oTmp = mySensorLogicList.Where(p => p.LoopID == intI).FirstOrDefault();
                            isNew = false;
                        }
                        else 
                        {
                            oTmp = new SensorBasic.SensorLogic(DeviceGuid, ProjectGuid);
                            oTmp.LoopID = intI;
                        }
                        oTmp.FunctionEnable = tmpEnable[intI - 1];
                        oTmp.PowerONRecovery = powerOnRecover[intI - 1];
                        // Default mode forces power-on recovery to 1 for every logic.
                        if (isReadDefaultConfig)
                            oTmp.PowerONRecovery = 1;
                        #region 读取SensorLogic 0x1648

                        // The single parameter byte is the logic number, and it is also passed
                        // again as the trailing argument.
                        sndBuffer = new byte[1];
                        sndBuffer[0] = intI;

                        if (HDLUDP.AddBufToSndList(ref sndBuffer, 5704, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, intI))
                        {
                            // The name occupies 20 reply bytes, from offset 27 to 46, and is
                            // converted by CommonFunction.Byte2String.
                            byte[] tmpName = new byte[20];
                            for (int b = 0; b < 20; b++)
                            {
                                tmpName[b] = sndBuffer[27 + b];
                            }
                            oTmp.Name = CommonFunction.Byte2String(tmpName);
                            oTmp.isSaveName = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        #endregion

                        #region 读取LogicCondition 0x1650

                        // Details are fetched when the logic is enabled or the page is AllInfo. On
                        // the SensorLogic page a disabled logic instead takes the else branch,
                        // which resets it without any request.
                        if (oTmp.FunctionEnable == 1 || PageIndex == DeviceReadPageDefine.AllInfo)
                        {
                            sndBuffer = new byte[1];
                            sndBuffer[0] = intI;

                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 5712, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, intI))
                            {
                                oTmp.LogicRelation = sndBuffer[27];
                                // Fields are two bytes, high byte first. For example, bytes 1 and
                                // 44 at offsets 30 and 31 give TureDelayTime 300.
                                oTmp.LogicConditionEnable = sndBuffer[28] * 256 + sndBuffer[29];
                                oTmp.TureDelayTime = sndBuffer[30] * 256 + sndBuffer[31];
                                oTmp.TemperatureLowLimit = sndBuffer[32];
                                oTmp.TemperatureHighLimit = sndBuffer[33];
                                oTmp.LuxLowLimit = sndBuffer[34] * 256 + sndBuffer[35];
                                oTmp.LuxHighLimit = sndBuffer[36] * 256 + sndBuffer[37];
                                oTmp.IRSesnroCondition = sndBuffer[38];
                                oTmp.ULSesnroCondition = sndBuffer[39];
                                oTmp.DryContact1SesnroCondition = sndBuffer[40];
                                oTmp.DryContact2SesnroCondition = sndBuffer[41];
                                oTmp.myLogicUVInfo1.ID = sndBuffer[42];
                                // A first UV ID outside 201 to 248 becomes 201; for example, 0 and
                                // 250 both become 201. The second UV ID falls back to 202 by the
                                // same rule.
                                if (oTmp.myLogicUVInfo1.ID < 201 || oTmp.myLogicUVInfo1.ID > 248)
                                    oTmp.myLogicUVInfo1.ID = 201;
                                oTmp.myLogicUVInfo1.Condition = sndBuffer[43];
                                oTmp.myLogicUVInfo2.ID = sndBuffer[44];
                                if (oTmp.myLogicUVInfo2.ID < 201 || oTmp.myLogicUVInfo2.ID > 248)
                                    oTmp.myLogicUVInfo2.ID = 202;
                                // The two UV IDs are kept distinct. If both are 201, the second
                                // becomes 202. If both are 248, the first has no room above it, so
                                // the second becomes 247.
                                if (oTmp.myLogicUVInfo2.ID == oTmp.myLogicUVInfo1.ID)
                                {
                                    if (oTmp.myLogicUVInfo1.ID <= 247)
                                        oTmp.myLogicUVInfo2.ID = (byte)(oTmp.myLogicUVInfo1.ID + 1);
                                    else
                                        oTmp.myLogicUVInfo2.ID = 247;
                                }
                                oTmp.myLogicUVInfo2.Condition = sndBuffer[45];
                                oTmp.FalseDelayTime = sndBuffer[46] * 256 + sndBuffer[47];
                                oTmp.LogicConditionNumber = sndBuffer[48];
                                oTmp.LogicConditionStatus = sndBuffer[49];
                                if (isReadDefaultConfig)
                                {
                                    // Default mode resets these limits and the condition number,
                                    // but keeps the relation, enables, delays and UV settings from
                                    // the reply.
                                    oTmp.TemperatureLowLimit = 40;
                                    oTmp.TemperatureHighLimit = 40;
                                    oTmp.LuxLowLimit = 2000;
                                    oTmp.LuxHighLimit = 2000;
                                    oTmp.LogicConditionNumber = 1;


                                }
                                oTmp.isSaveLogicLogicConfig = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;

                            //读取UV1的备注和状态
                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo1.ID, true))
                                return false;
                             // ReadLogicUVRemark runs first, and a failure there aborts the read.
                             // The status byte at offset 26 of this reply is stored only when
                             // myUVRemark already has an entry with this UVID; otherwise it is
                             // dropped.
                             sndBuffer = new byte[1];
                            sndBuffer[0] = oTmp.myLogicUVInfo1.ID;
                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 57368, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo1.ID))
                            {
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).Count() > 0)
                                {
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo1.ID).FirstOrDefault().CurrentStatus = sndBuffer[26];
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                            //读取UV2的备注和状态
                            if (!ReadLogicUVRemark(oTmp.myLogicUVInfo2.ID, true))
                                return false;
                            // Same sequence for the second UV ID. It differs from the first thanks
                            // to the adjustment above.
                            sndBuffer = new byte[1];
                            sndBuffer[0] = oTmp.myLogicUVInfo2.ID;
                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 57368, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oTmp.myLogicUVInfo2.ID))
                            {
                                if (myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).Count() > 0)
                                {
                                    myUVRemark.Where(p => p.UVID == oTmp.myLogicUVInfo2.ID).FirstOrDefault().CurrentStatus = sndBuffer[26];
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        #endregion

                            #region 读取True的各目标
                            // True targets are rebuilt from scratch with one request per target
                            // number, from 1 to MaxTargetCount. Each request carries two bytes,
                            // logic number and target number. In the reply, type is at offset 28,
                            // subnet and device at 29 and 30, and parameters at 31 to 34.
                            oTmp.TrueTarget.Clear();
                            for (byte intJ = 1; intJ <= MaxTargetCount; intJ++)
                            {
                                sndBuffer = new byte[2];
                                sndBuffer[0] = intI;
                                sndBuffer[1] = intJ;
                                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5716, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, sndBuffer[0], sndBuffer[1]))
                                {
                                    ControlTargets oT = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    oT.ID = intJ;
                                    // The flag tells SaveDeviceConfig to convert the stored type
                                    // back with ControlTargets.GetValueAfterChangeType before
                                    // sending. In default mode the type is 0 instead of the
                                    // converted reply byte.
                                    oT.isNeedChangeType = true;
                                    if (isReadDefaultConfig)
                                        oT.Type = 0;
                                    else
                                        oT.Type = ControlTargets.ChangeTypeAsPanelType(sndBuffer[28]);

                                    // Passes the sensor as a third argument alongside the subnet
                                    // and device IDs from the reply.
                                    oT.SetSubnetIDAndDeviceID(sndBuffer[29], sndBuffer[30], this);
                                    oT.Param1 = sndBuffer[31];
                                    oT.Param2 = sndBuffer[32];
                                    oT.Param3 = sndBuffer[33];
                                    oT.Param4 = sndBuffer[34];
                                    oT.isSaveTargets = false;
                                    oTmp.TrueTarget.Add(oT);

                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                            #endregion

                            #region 读取False的各目标
                            oTmp.FalseTarget.Clear();
                            for (byte intJ = 1; intJ <= MaxTargetCount; intJ++)
                            {
                                sndBuffer = new byte[2];
                                // False targets use the same request with the block number shifted
                                // by MaxLogicCount. Logic 2's false targets are addressed as 2 +
                                // MaxLogicCount, and SaveDeviceConfig applies the same shift.
                                sndBuffer[0] = (byte)(intI + MaxLogicCount);
                                sndBuffer[1] = intJ;
                                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5716, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, sndBuffer[0], sndBuffer[1]))
                                {
                                    ControlTargets oT = new ControlTargets(ProjectGuid, oTmp.FunctionGuid);
                                    oT.ID = intJ;
                                    oT.isNeedChangeType = true;
                                    if (isReadDefaultConfig)
                                        oT.Type = 0;
                                    else
                                        oT.Type = ControlTargets.ChangeTypeAsPanelType(sndBuffer[28]);

                                    oT.SetSubnetIDAndDeviceID(sndBuffer[29], sndBuffer[30], this);
                                    oT.Param1 = sndBuffer[31];
                                    oT.Param2 = sndBuffer[32];
                                    oT.Param3 = sndBuffer[33];
                                    oT.Param4 = sndBuffer[34];
                                    oT.isSaveTargets = false;
                                    oTmp.FalseTarget.Add(oT);

                                    CommonFunction.TimeBetwnNext(10, this);
                                }
                                else return false;
                            }
                            #endregion
                        }
                        else
                        {
                            // No requests are made for this logic. Its fields are reset to the
                            // same values default mode uses, plus relation 0 and UV IDs 201 and
                            // 202. Its target lists are emptied, so a later save sends no target
                            // packets for it.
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
                        if (isNew)
                            mySensorLogicList.Add(oTmp);
                        // Progress advances by one per logic block after the base value of 10.
                        OnProcess(10 + intI);
                    }
                }
                else return false;
            }
            #endregion

            #region 读取SensorSecurity  0x1666
            // Progress 35 is reported even when the security page is skipped.
            OnProcess(35);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorSecurity)
            {
                // The list is rebuilt with four fresh SensorInfo objects, IDs 1 to 4. Any unsaved
                // edits in the previous entries are discarded.
                mySensorSecuritySetting.Clear();
                for (byte i = 1; i <= 4; i++)
                {
                    #region 读取SecurityRemark 转变为读取Remark
                    sndBuffer = new byte[1];
                    sndBuffer[0] = i;
                    PanelAC.SensorInfo oSI = new PanelAC.SensorInfo(ProjectGuid);
                    oSI.ID = i;
                    // The remark reply carries 20 name bytes from offset 27.
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5734, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        byte[] tmpName = new byte[20];
                        Array.Copy(sndBuffer, 27, tmpName, 0, tmpName.Length);
                        oSI.Remark = CommonFunction.Byte2String(tmpName);
                        oSI.isSaveRemark = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    #endregion

                    #region 读取TaregtDevices
                    // Only the first of the two parameter bytes is set; the second stays 0.
                    sndBuffer = new byte[2];
                    sndBuffer[0] = i;
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5738, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                    {
                        // In the reply, enable is at 27, subnet and device at 28 and 29, and
                        // channel at 30. Subnet and device are applied through
                        // SetSubnetIDAndDeviceIDManual.
                        oSI.Enable = sndBuffer[27];
                        byte tempsubnetID = sndBuffer[28];
                        byte tempDeviceID = sndBuffer[29];
                        oSI.ChannelID = sndBuffer[30];
                        oSI.SetSubnetIDAndDeviceIDManual(tempsubnetID, tempDeviceID);
                        oSI.isSaveSensorInfo = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    // An entry joins the list only after both of its requests succeed.
                    mySensorSecuritySetting.Add(oSI);
                    #endregion
                    OnProcess(35 + i);
                }

            #endregion

                #region 读取Relay

                //先读取列表，然后在读取列表中的备注
                for (byte intI = 1; intI <= 2; intI++)
                {
                    // Relays are read as part of the security page, or AllInfo. A missing relay is
                    // added to myRelayInfo before its requests. A failure can therefore leave a
                    // new relay in the list with default values.
                    Sensor12Ini1RelayInfo oTmp = null;
                    if (myRelayInfo.Count > 0 && myRelayInfo.Where(p => p.LoopID == intI).Count() > 0)
                    {
                        oTmp = myRelayInfo.Where(p => p.LoopID == intI).FirstOrDefault();
                    }
                    else
                    {
                        oTmp = new Sensor12Ini1RelayInfo(DeviceGuid, ProjectGuid);
                        oTmp.LoopID = intI;
                        myRelayInfo.Add(oTmp);
                    }
                    sndBuffer = new byte[1];
                    sndBuffer[0] = intI;

                    #region 读取Name
                    // The relay name and info requests pass false instead of the wireless-type
                    // test.
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5762, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, intI))
                    {
                        byte[] tmpName = new byte[20];   //去除尾部的数据
                        for (int b = 0; b < 20; b++)
                        {
                            tmpName[b] = sndBuffer[27 + b];
                        }
                        oTmp.Name = CommonFunction.Byte2String(tmpName);
                        oTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    #endregion
                    #region 读取RelayInfo
                    sndBuffer = new byte[1];
                    sndBuffer[0] = intI;
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5758, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, intI))
                    {
                        // In the reply, work mode, on delay and protect delay are single bytes at
                        // 27 to 29. The on and off runtimes are two bytes each, high first, at 30
                        // to 33.
                        oTmp.WorkMode = sndBuffer[27];
                        oTmp.OnDelay = sndBuffer[28];
                        oTmp.ProtectDelay = sndBuffer[29];
                        oTmp.ONRuntime = sndBuffer[30] * 256 + sndBuffer[31];
                        oTmp.OFFRuntime = sndBuffer[32] * 256 + sndBuffer[33];
                        if (isReadDefaultConfig)
                        {
                            // Default mode sets both runtimes to 1, which is also the lowest value
                            // SaveDeviceConfig will send.
                            oTmp.ONRuntime = 1;
                            oTmp.OFFRuntime = 1;
                        }
                        oTmp.isSaveSensor12Ini1RelayInfo = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    #endregion

                }

                // This status request is not checked for failure. Relay i in list order takes
                // reply byte 26 + i, so with two relays bytes 26 and 27 become their
                // CurrentBrightness.
                sndBuffer = null;
                //设备状态请求 0x0033
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 51, (SubnetID), (DeviceID), false, false, true, false, DeviceIP, this))
                {
                    for (int intI = 0; intI < myRelayInfo.Count; intI++)
                    {
                        myRelayInfo[intI].CurrentBrightness = sndBuffer[26 + intI];
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                #endregion
            }

            #region 读取IR遥控器信息

            #region 获取已使用和剩余空间
            // The IR page reads storage use, the list of stored code slots, and the names of
            // occupied slots.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.SensorIR)
            {
                sndBuffer = null;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5782, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                {
                    // Used space at offsets 27 and 28 is divided by total space at 25 and 26, both
                    // high byte first. For example, 256 used of 1024 gives 0.25.
                    CurrentUseSpace = (double)((sndBuffer[27] * 256) + sndBuffer[28]) / ((double)sndBuffer[25] * 256 + sndBuffer[26]);
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                #endregion

                #region 创建虚拟代码

                // Guarantees an IRCodes entry for every LoopID from 1 to 200 by adding blank,
                // disabled placeholders for missing ones. Existing entries are left as they are.
                for (int i = 1; i <= 200; i++)
                {
                    if (!(IRCodes.Where(p => p.LoopID == i).Count() > 0))
                    {
                        //没有添加对应的代码
                        IRCode temp = new IRCode(DeviceGuid,ProjectGuid);
                        temp.IRLength = 0;
                        temp.LoopID = i;
                        temp.Codes = "";
                        temp.Name = "";
                        temp.FunctionEnable = 0;
                        temp.isDeleteCodes = false;
                        IRCodes.Add(temp);
                    }
                }
                #endregion

                #region 读取有数据的代码
                int length = 0;
                byte count = 0;
                byte istatus = 0;
                byte itemp = 0;
                sndBuffer = null;
                // The reply gives the number of stored slots at offset 26 and the starting status
                // byte for the chunked reads at 27.
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5770, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                {
                    count = sndBuffer[26];
                    istatus = sndBuffer[27];
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                // Slot indices arrive at most 11 per request. For example, a count of 25 gives 2
                // full chunks plus a remainder of 3, so 3 requests asking for 11, 11 and 3. A
                // count of 11 or 22 has no remainder, so every request asks for 11.
                if (count > 11)
                {
                    length = count / 11;
                    if (count % 11 != 0)
                    {
                        length++;
                        itemp = Convert.ToByte(count % 11);
                    }
                }
                else if (count == 0)
                    length = 0;
                else
                    length = 1;

                List<byte> tmpList = new List<byte>();

                for (int i = 0; i < length; i++)
                {
                    // Each request sends the current status byte and the number of indices wanted.
                    // The last request asks for the remainder when there is one.
                    sndBuffer = new byte[2];
                    sndBuffer[0] = istatus;
                    sndBuffer[1] = 11;
                    if (i == length - 1 && itemp != 0)
                    {
                        sndBuffer[1] = itemp;
                    }
                    byte tem = sndBuffer[1];
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5772, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                    {
                        // The reply's byte 40 becomes the status sent with the next chunk,
                        // chaining the requests. The indices start at offset 29.
                        istatus = sndBuffer[40];
                        for (int intI = 0; intI < tem; intI++)
                        {
                            //这之中有重复的值
                            if (!(tmpList.Contains(sndBuffer[29 + intI])) && tmpList.Count < count)
                            {
                                // The check against count keeps the list from growing past the
                                // number the device reported, even if chunks overlap.
                                tmpList.Add(sndBuffer[29 + intI]);
                            }
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                #endregion

                // Every code is first marked absent, so codes the device no longer holds end up
                // disabled.
                IRCodes.ToList().ForEach(t => t.FunctionEnable = 0);

                #region 在IRCodes找出存在的代码
                // Device slot indices are zero-based, while LoopID starts at 1. For example,
                // indices 0 and 5 enable LoopIDs 1 and 6.
                for (var i = 0; i < IRCodes.Count; i++)
                {
                    for (var j = 0; j < tmpList.Count; j++)
                    {
                        if (IRCodes[i].LoopID - 1 == Convert.ToInt32(tmpList[j]))
                        {
                            IRCodes[i].FunctionEnable = 1;
                            break;
                        }
                    }
                }
                #endregion

                // 读取IR名称
                for (int i = 0; i < IRCodes.Count; i++)
                {
                    // Names are fetched only for enabled codes, in two requests for the first and
                    // second halves.
                    if (IRCodes[i].FunctionEnable == 1)
                    {
                        sndBuffer = new byte[2];
                        sndBuffer[0] = Convert.ToByte(IRCodes[i].LoopID - 1);
                        sndBuffer[1] = 0;
                        byte[] tmpName = new byte[20];
                        if (HDLUDP.AddBufToSndList(ref sndBuffer, 5774, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                        {
                            // Each half is 10 bytes at reply offset 29. The first fills
                            // tmpName[0..9], and the second, below, fills tmpName[10..19].
                            Array.Copy(sndBuffer, 29, tmpName, 0, 10);
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        sndBuffer = new byte[2];
                        sndBuffer[0] = Convert.ToByte(IRCodes[i].LoopID - 1);
                        sndBuffer[1] = 1;
                        if (HDLUDP.AddBufToSndList(ref sndBuffer, 5774, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                        {
                            Array.Copy(sndBuffer, 29, tmpName, 10, 10);
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        IRCodes[i].Name = CommonFunction.Byte2String(tmpName);
                    }
                    // Progress moves from 40 toward 50 across the code list.
                    OnProcess(40 + (10 * i) / IRCodes.Count);
                }

            }
            #endregion

            //读取设备名称，备注、集中器使能请求放在最后，可多处调用，避免冲突
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex))
                return false;

            // Reached only when every checked request of every selected section succeeded.
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// 保存12in1的配置
        /// </summary>
        /// <param name="PageIndex"></param>
        public override Boolean SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Each packet gets a fresh array. Unused trailing bytes are therefore zero.
            byte[] sndBuffer = null;

            // No probe-specific packet is sent if the base save fails.
            if(!base.SaveDeviceConfig(PageIndex))
            {
                return false;
            }
            OnProcess(1);
            // The indicator packet starts with the fixed byte 2, followed by the IR and UL
            // indicator enables.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSensorIndicator)
            {
                sndBuffer = new byte[3];
                sndBuffer[0] = 2;
                sndBuffer[1] = IRSensorIndicatorEnable;
                sndBuffer[2] = ULSensorIndicatorEnable;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 56124, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSensorIndicator = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #region 设置SensorEnable 0x1660
            OnProcess(2);
            // The byte order matches offsets 26 to 34 of the enable reply in ReadDeviceConfig.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorEnable)
            {
                sndBuffer = new byte[9];
                sndBuffer[0] = TemperatureSensorEnable;
                sndBuffer[1] = LuxSensorEnable;
                sndBuffer[2] = IRSensorEnable;
                sndBuffer[3] = ULSensorEnable;
                sndBuffer[4] = DryContact1SensorEnable;
                sndBuffer[5] = DryContact2SensorEnable;
                sndBuffer[6] = UV1SensorEnable;
                sndBuffer[7] = UV2SensorEnable;
                sndBuffer[8] = LogicSensorEnable;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5728, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorEnable = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion

            #region  设置SensorCompensation 0x1643
            OnProcess(5);
            // Compensation and sensitivity share one flag, which is cleared only after the second
            // packet succeeds. If the sensitivity write fails, the next save resends both. The
            // compensation packet is 4 bytes, and the last two stay 0.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSensorCompensationOrSensitivity)
            {
                sndBuffer = new byte[4];
                sndBuffer[0] = TemperatureCompensation;
                sndBuffer[1] = LuxCompensation;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5699, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
                sndBuffer = new byte[2];
                sndBuffer[0] = IRSensitivity;
                sndBuffer[1] = ULSensitivity;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5744, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSensorCompensationOrSensitivity = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion

            #region  设置恒照度 0x16AB
            OnProcess(6);
            // Two-byte values are split high byte first; for example, 2000 becomes 7 and 208.
            // Convert.ToByte throws OverflowException for values outside 0 to 65535.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveConstantLux)
            {
                sndBuffer = new byte[9];
                sndBuffer[0] = ConstantLuxEnable;
                sndBuffer[1] = Convert.ToByte(ConstantLuxValue / 256);
                sndBuffer[2] = Convert.ToByte(ConstantLuxValue % 256);
                sndBuffer[3] = Convert.ToByte(ConstantLuxKP / 256);
                sndBuffer[4] = Convert.ToByte(ConstantLuxKP % 256);
                sndBuffer[5] = Convert.ToByte(ConstantLuxKI / 256);
                sndBuffer[6] = Convert.ToByte(ConstantLuxKI % 256);
                sndBuffer[7] = ConstantLuxCycle;
                sndBuffer[8] = ConstantLuxLowLimit;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5803, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveConstantLux = false;
                }
                else return false;
            }
            #endregion

            #region 设置八路开关量仿真  0x1664
            OnProcess(7);
            // Bytes 10 to 12 are always the fixed values 20, 2 and 2 whatever the model holds, and
            // bytes 13 to 15 stay 0.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSimulate)
            {
                sndBuffer = new byte[16];
                sndBuffer[0] = SimulateStatus;
                sndBuffer[1] = TemperatureSimulateEnable;
                sndBuffer[2] = LuxSimulateEnable;
                sndBuffer[3] = IRSimulateEnable;
                sndBuffer[4] = ULSimulateEnable;

                sndBuffer[5] = TemperatureSimulateValue;
                sndBuffer[6] = Convert.ToByte(LuxSimulateValue / 256);
                sndBuffer[7] = Convert.ToByte(LuxSimulateValue % 256);
                sndBuffer[8] = Convert.ToByte(IRSimulateValue);
                sndBuffer[9] = Convert.ToByte(ULSimulateValue);
                sndBuffer[10] = 20;
                sndBuffer[11] = 2;
                sndBuffer[12] = 2;
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5732, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveSimulate = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            #endregion

            #region 设置执行机构使能和逻辑关系与参数  0x165C

            // Enable bytes follow list order, not LoopID. A list filled by ReadDeviceConfig from
            // empty holds the logics in ascending LoopID.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicEnable)
            {
                sndBuffer = new byte[mySensorLogicList.Count];
                for (byte intI = 0; intI < mySensorLogicList.Count; intI++)
                {
                    sndBuffer[intI] = mySensorLogicList[intI].FunctionEnable;
                }
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5724, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveLogicEnable = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }

            OnProcess(8);
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicPowerOnRecovery)
            {
                // One recovery byte per logic in list order, followed by SensorPowerOnDelay as the
                // last byte.
                sndBuffer = new byte[mySensorLogicList.Count + 1];
                sndBuffer[sndBuffer.Length - 1] = SensorPowerOnDelay;
                for (byte intI = 0; intI < mySensorLogicList.Count; intI++)
                {
                    sndBuffer[intI] = mySensorLogicList[intI].PowerONRecovery;
                }
                if (HDLUDP.AddBufToSndList(ref sndBuffer, 5792, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    isSaveLogicPowerOnRecovery = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            OnProcess(9);
            // Each logic may send its name, its condition block and changed targets. Progress is
            // reported per logic.
            foreach (SensorLogic oSL in mySensorLogicList)
            {
                sndBuffer = new byte[21];
                sndBuffer[0] = (byte)oSL.LoopID;
                // A null name is sent as an empty one. Names longer than 20 bytes are cut to 20,
                // and shorter ones are zero-padded.
                string name = oSL.Name == null ? "" : oSL.Name;
                byte[] tmp = CommonFunction.StringToByte(name);
                if (tmp.Length > 20)
                {
                    Array.Copy(tmp, 0, sndBuffer, 1, 20);
                }
                else
                {
                    Array.Copy(tmp, 0, sndBuffer, 1, tmp.Length);
                }
                if (oSL.isSaveName || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5706, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)oSL.LoopID))
                    {
                        oSL.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }

                if (oSL.isSaveLogicLogicConfig || PageIndex == DeviceReadPageDefine.AllInfo)
                {
                    sndBuffer = new byte[33];
                    sndBuffer[0] = (byte)oSL.LoopID;
                    sndBuffer[1] = oSL.LogicRelation;
                    // Only the low nine bits are kept, and the model is updated too. For example,
                    // 1000 & 511 = 488, which goes out as 1 and 232.
                    if (oSL.LogicConditionEnable > 511)
                    {
                        oSL.LogicConditionEnable = oSL.LogicConditionEnable & 511;
                    }
                    sndBuffer[2] = (byte)(oSL.LogicConditionEnable / 256);
                    sndBuffer[3] = (byte)(oSL.LogicConditionEnable % 256);
                    // TureDelayTime and the lux limits use casts, which in an unchecked context
                    // keep only the low byte. FalseDelayTime below uses Convert.ToByte, which
                    // throws instead.
                    sndBuffer[4] = (byte)(oSL.TureDelayTime / 256);
                    sndBuffer[5] = (byte)(oSL.TureDelayTime % 256);
                    sndBuffer[6] = oSL.TemperatureLowLimit;
                    sndBuffer[7] = oSL.TemperatureHighLimit;
                    sndBuffer[8] = (byte)(oSL.LuxLowLimit / 256);
                    sndBuffer[9] = (byte)(oSL.LuxLowLimit % 256);
                    sndBuffer[10] = (byte)(oSL.LuxHighLimit / 256);
                    sndBuffer[11] = (byte)(oSL.LuxHighLimit % 256);
                    sndBuffer[12] = oSL.IRSesnroCondition;
                    sndBuffer[13] = oSL.ULSesnroCondition;
                    sndBuffer[14] = oSL.DryContact1SesnroCondition;
                    sndBuffer[15] = oSL.DryContact2SesnroCondition;

                    // These defaults remain when a UV info object is null, but the matching
                    // condition byte stays 0. Bytes 24 to 32 are never set.
                    sndBuffer[16] = 201;
                    sndBuffer[18] = 202;
                    if (oSL.myLogicUVInfo1 != null)
                    {
                        sndBuffer[16] = oSL.myLogicUVInfo1.ID;
                        sndBuffer[17] = oSL.myLogicUVInfo1.Condition;
                    }
                    if (oSL.myLogicUVInfo2 != null)
                    {
                        sndBuffer[18] = oSL.myLogicUVInfo2.ID;
                        sndBuffer[19] = oSL.myLogicUVInfo2.Condition;
                    }
                    sndBuffer[20] = Convert.ToByte(oSL.FalseDelayTime / 256);
                    sndBuffer[21] = Convert.ToByte(oSL.FalseDelayTime % 256);
                    sndBuffer[22] = oSL.LogicConditionNumber;
                    sndBuffer[23] = oSL.LogicConditionStatus;
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5714, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)oSL.LoopID))
                    {
                        oSL.isSaveLogicLogicConfig = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }

                if (oSL.TrueTarget != null && oSL.TrueTarget.Count != 0)
                {
                    foreach (ControlTargets oCT in oSL.TrueTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || oCT.isSaveTargets)
                        {
                            // On an AllInfo save, targets of type 0 or 0xff are skipped and marked
                            // clean. A selective save sends a flagged target whatever its type.
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (oCT.Type == 0 || oCT.Type == 0xff)) 
                            {
                                oCT.isSaveTargets = false;
                                continue;
                            }
                            sndBuffer = new byte[9];
                            sndBuffer[0] = (byte)oSL.LoopID;
                            sndBuffer[1] = (byte)oCT.ID;
                            sndBuffer[2] = oCT.Type;
                            if (oCT.isNeedChangeType)
                            {
                                sndBuffer[2] = ControlTargets.GetValueAfterChangeType(oCT.Type);
                            }
                            sndBuffer[3] = oCT.SubnetID;
                            sndBuffer[4] = oCT.DeviceID;
                            sndBuffer[5] = oCT.Param1;
                            sndBuffer[6] = oCT.Param2;
                            sndBuffer[7] = oCT.Param3;
                            sndBuffer[8] = oCT.Param4;
                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 5718, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, sndBuffer[0], sndBuffer[1]))
                            {
                                oCT.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                }

                if (oSL.FalseTarget != null && oSL.FalseTarget.Count != 0)
                {
                    foreach (ControlTargets oCT in oSL.FalseTarget)
                    {
                        if (PageIndex == DeviceReadPageDefine.AllInfo || oCT.isSaveTargets)
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo && (oCT.Type == 0 || oCT.Type == 0xff))
                            {
                                oCT.isSaveTargets = false;
                                continue;
                            }
                            sndBuffer = new byte[9];
                            // The same MaxLogicCount shift as the read path addresses the false
                            // target block.
                            sndBuffer[0] = Convert.ToByte(oSL.LoopID + MaxLogicCount);
                            sndBuffer[1] = (byte)oCT.ID;
                            sndBuffer[2] = oCT.Type;
                            if (oCT.isNeedChangeType)
                            {
                                sndBuffer[2] = ControlTargets.GetValueAfterChangeType(oCT.Type);
                            }
                            sndBuffer[3] = oCT.SubnetID;
                            sndBuffer[4] = oCT.DeviceID;
                            sndBuffer[5] = oCT.Param1;
                            sndBuffer[6] = oCT.Param2;
                            sndBuffer[7] = oCT.Param3;
                            sndBuffer[8] = oCT.Param4;
                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 5718, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, sndBuffer[0], sndBuffer[1]))
                            {
                                oCT.isSaveTargets = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                }

                OnProcess(10 + oSL.LoopID);
            }
            #endregion
            OnProcess(35);
            #region 设置UV备注 0x164E
            // Each UV remark packet has the ID, 20 remark bytes, an auto-off flag and the time,
            // high byte first. For example, an auto-off time of 300 gives flag 1 and bytes 1 and
            // 44, while 0 gives flag 0.
            foreach (SensorBasic.UVRemark oSI in myUVRemark)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || oSI.isSaveUVInfo)
                {
                    sndBuffer = new byte[24];
                    sndBuffer[0] = Convert.ToByte(oSI.UVID);
                    byte[] tmp = CommonFunction.StringToByte(oSI.Remark);
                    if (tmp.Length <= 20)
                        Array.Copy(tmp, 0, sndBuffer, 1, tmp.Length);
                    else
                        Array.Copy(tmp, 0, sndBuffer, 1, 20);
                    int autoOFFTime = Convert.ToInt32(oSI.AutoOFFTime);
                    if (autoOFFTime > 0)
                        sndBuffer[21] = 1;
                    else
                        sndBuffer[21] = 0;
                    sndBuffer[22] = Convert.ToByte(autoOFFTime / 256);
                    sndBuffer[23] = Convert.ToByte(autoOFFTime % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5710, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)oSI.UVID))
                    {
                        oSI.isSaveUVInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                    // Progress is derived from the entry's position, from 35 up to just under 45.
                    OnProcess(35 + 10 * myUVRemark.IndexOf(oSI) / myUVRemark.Count);
                }
            }
            #endregion

            #region 设置新的SecurityRemark 转变为设置Remark
            // When the page is not AllInfo and the security list is empty, this section sends
            // nothing.
            if (PageIndex == DeviceReadPageDefine.AllInfo || (mySensorSecuritySetting != null && mySensorSecuritySetting.Count != 0))
            {
                foreach (PanelAC.SensorInfo oSI in mySensorSecuritySetting)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || oSI.isSaveRemark)
                    {
                        sndBuffer = new byte[21];
                        sndBuffer[0] = oSI.ID;
                        string Remark = oSI.Remark;
                        byte[] tmp = CommonFunction.StringToByte(Remark);
                        if (tmp.Length <= 20)
                            Array.Copy(tmp, 0, sndBuffer, 1, tmp.Length);
                        else
                            Array.Copy(tmp, 0, sndBuffer, 1, 20);
                        if (HDLUDP.AddBufToSndList(ref sndBuffer, 5736, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oSI.ID))
                        {
                            oSI.isSaveRemark = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }

                    #region 设置TaregtDevices

                    if (PageIndex == DeviceReadPageDefine.AllInfo || oSI.isSaveSensorInfo)
                    {
                        // Mirrors the target-device read: enable, subnet, device and channel
                        // follow the input ID.
                        sndBuffer = new byte[5];
                        sndBuffer[0] = oSI.ID;
                        sndBuffer[1] = oSI.Enable;
                        sndBuffer[2] = oSI.SubnetID;
                        sndBuffer[3] = oSI.DeviceID;
                        sndBuffer[4] = oSI.ChannelID;
                        if (HDLUDP.AddBufToSndList(ref sndBuffer, 5740, (SubnetID), (DeviceID), false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, oSI.ID))
                        {
                            oSI.isSaveSensorInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    #endregion
                    // With IDs 1 to 4, progress runs from 46 to 49.
                    OnProcess(45 + oSI.ID);
                }
            }
            #endregion
            OnProcess(50);
            #region 设置IR代码

            // Shared across all IR codes in this save. Only the first header failure gets the
            // recovery-and-retry path; after that, any header failure ends the save.
            Boolean isFirst = true;

            foreach (var item in IRCodes)
            {
                // A deletion is sent first and disables the entry. The same pass therefore saves
                // neither codes nor name for it.
                if (item.isDeleteCodes)
                {
                    sndBuffer = new byte[1];
                    sndBuffer[0] = Convert.ToByte(item.LoopID - 1);
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5786, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                    {
                        item.FunctionEnable = 0; //删除
                        item.isDeleteCodes = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                if (item.FunctionEnable == 1)
                {
                    // Code data is written only on AllInfo saves. A selective save can still
                    // update the name.
                    if (PageIndex == DeviceReadPageDefine.AllInfo)
                    {
                        // The loop runs at most twice. It breaks on an empty or invalid code
                        // string or after a successful upload, and otherwise retries once after
                        // the recovery step.
                        while (true)
                        {
                            #region 保存IR代码 

                            string tobeSaveStr = item.Codes;

                            // A code string without ':' is skipped with no packets, and its
                            // isSaveCodes flag is left unchanged.
                            if (tobeSaveStr == null || tobeSaveStr == "" || !tobeSaveStr.Contains(":"))
                            {
                                break;
                            }
                            string[] data;
                            if (tobeSaveStr.Contains(";"))
                                data = tobeSaveStr.Split(';');
                            else
                            {
                                data = new string[1];
                                data[0] = tobeSaveStr;
                            }

                            // Each ';'-separated segment must decode through
                            // CommonFunction.HexToByte to at least 16 bytes. Otherwise Array.Copy
                            // throws ArgumentException. Only the first 16 bytes of each segment
                            // are used.
                            byte[] buffer = new byte[data.Length * 16];

                            for (int intI = 0; intI < data.Length; intI++)
                            {
                                byte[] tmp = CommonFunction.HexToByte(data[intI]);
                                Array.Copy(tmp, 0, buffer, 16 * intI, 16);
                            }

                            byte istatus = Convert.ToByte(item.LoopID - 1);

                            // The header carries the zero-based slot, LoopID - 1, and bytes 2 and
                            // 3 of the first segment. For example, LoopID 6 is sent as slot 5.
                            sndBuffer = new byte[3];
                            sndBuffer[0] = istatus;
                            sndBuffer[1] = buffer[2];
                            sndBuffer[2] = buffer[3];
                            // The fifth argument is !isFirst, so the first attempt in a save
                            // passes false and any later attempt passes true. After the header,
                            // each 16-byte segment goes out in its own packet.
                            if (HDLUDP.AddBufToSndList(ref sndBuffer, 5778, (SubnetID), (DeviceID), false, !isFirst, true, false, DeviceIP, this, true))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                                for (int intI = 0; intI < data.Length; intI++)
                                {
                                    sndBuffer = new byte[16];
                                    Array.Copy(buffer, (intI) * 16, sndBuffer, 0, 16);
                                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5780, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                                    {
                                        CommonFunction.TimeBetwnNext(20, this);
                                    }
                                    else return false;
                                }
                                item.isSaveCodes = false;
                                break;
                            }
                            else
                            {
                                // On the first header failure, another request is sent with every
                                // flag false, its result is not checked, and the save waits with
                                // the value 8000 before retrying. A second failure returns false.
                                if (!isFirst)
                                {
                                    return false;
                                }
                                isFirst = false;
                                sndBuffer = null;
                                HDLUDP.AddBufToSndList(ref sndBuffer, 5784, (SubnetID), (DeviceID), false, false, false, false, DeviceIP, this);
                                CommonFunction.TimeBetwnNext(8000, this);
                            }
                            #endregion
                        }
                    }
                    // Only enabled codes reach this block. The name is cut or padded to 20 bytes
                    // and sent as two 12-byte packets: slot, half number 0 or 1, then 10 name
                    // bytes.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSaveName)
                    {
                        #region 保存IR名称
                        byte[] buffer1 = new byte[20];
                        string Name = item.Name;
                        byte[] tmpName = CommonFunction.StringToByte(Name);
                        if (tmpName.Length <= 20)
                            Array.Copy(tmpName, 0, buffer1, 0, tmpName.Length);
                        else
                            Array.Copy(tmpName, 0, buffer1, 0, 20);

                        byte[] sndBuffer1 = new byte[12];
                        sndBuffer1[0] = Convert.ToByte(item.LoopID - 1);
                        sndBuffer1[1] = 0;
                        for (int i = 0; i <= 9; i++)
                            sndBuffer1[2 + i] = buffer1[i];
                        if (HDLUDP.AddBufToSndList(ref sndBuffer1, 5776, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;

                        sndBuffer1 = new byte[12];
                        sndBuffer1[0] = Convert.ToByte(item.LoopID - 1);
                        sndBuffer1[1] = 1;
                        for (int i = 0; i <= 9; i++)
                            sndBuffer1[2 + i] = buffer1[10 + i];
                        if (HDLUDP.AddBufToSndList(ref sndBuffer1, 5776, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                        item.isSaveName = false;
                        #endregion
                    }

                }
                // LoopID * 10 / Count moves progress from 50 toward 60.
                OnProcess(50 + (item.LoopID * 10) / IRCodes.Count);
            }
            #endregion

            #region 设置RelayInfo 和名称
            for (byte intI = 0; intI < myRelayInfo.Count; intI++)
            {
                Sensor12Ini1RelayInfo oTmp = myRelayInfo[intI] as Sensor12Ini1RelayInfo;

                // Relay names go out like logic names: loop number first, then up to 20 bytes,
                // zero-padded.
                if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveName)
                {
                    sndBuffer = new byte[21];
                    sndBuffer[0] = (byte)oTmp.LoopID;
                    byte[] tmpName = CommonFunction.StringToByte(oTmp.Name);
                    if (tmpName.Length > 20)
                    {
                        Array.Copy(tmpName, 0, sndBuffer, 1, 20);
                    }
                    else
                    {
                        Array.Copy(tmpName, 0, sndBuffer, 1, tmpName.Length);
                    }
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5764, (SubnetID), (DeviceID), false, true, true, false, DeviceIP, this, true, (byte)oTmp.LoopID))
                    {
                        oTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                if (PageIndex == DeviceReadPageDefine.AllInfo || oTmp.isSaveSensor12Ini1RelayInfo)
                {
                    sndBuffer = new byte[8];
                    sndBuffer[0] = (byte)oTmp.LoopID;
                    sndBuffer[1] = oTmp.WorkMode;
                    sndBuffer[2] = oTmp.OnDelay;
                    sndBuffer[3] = oTmp.ProtectDelay;
                    // Runtimes of 0 or below are written back to the relay as 1 before encoding,
                    // which raises the relay's change notification.
                    if (oTmp.ONRuntime <= 0)
                        oTmp.ONRuntime = 1;
                    if (oTmp.OFFRuntime <= 0)
                        oTmp.OFFRuntime = 1;
                    // Two bytes each, high first; for example, 300 becomes 1 and 44. Values above
                    // 65535 make Convert.ToByte throw OverflowException.
                    sndBuffer[4] = Convert.ToByte(oTmp.ONRuntime / 256);
                    sndBuffer[5] = Convert.ToByte(oTmp.ONRuntime % 256);
                    sndBuffer[6] = Convert.ToByte(oTmp.OFFRuntime / 256);
                    sndBuffer[7] = Convert.ToByte(oTmp.OFFRuntime % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuffer, 5760, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, true, (byte)oTmp.LoopID))
                    {
                        oTmp.isSaveSensor12Ini1RelayInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
            }
            #endregion

            // Cleared only when every checked packet in every section succeeded. Any earlier
            // return false leaves it unchanged.
            isDeviceInfoChanged = false;

            OnProcess(100);
            return true;
        }

    }
}

/*
 * Reads and writes a panel's broadcast-temperature, standby, OLED, brightness, press-timing,
 * sleep-group, time-format and temperature-unit settings. Most methods are one request/reply
 * exchange through HDLUDP.AddBufToSndList with a command number. A read passes a null or small
 * buffer, takes values from fixed offsets of the reply that comes back through the ref argument,
 * and usually clears the matching isSave flag. A save packs the same fields into a payload whose
 * layout mirrors those offsets. Device-type lists choose the layout, the byte at index 16 gates
 * optional fields, and isReadDefaultConfig overrides read values with defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 面板的基类，所有类型的面板对象都继承自这个面板
    /// </summary>
    public partial class PanelBasic : LightDeviceBasic
    {
        /// <summary>
        /// 保存广播温度
        /// </summary>
        /// <returns></returns>
        public Boolean SaveBroadcastTemperature()
        {
            // Payload order is enable, subnet, device, compensation; it is sent whenever called,
            // with no check of isSaveBroadcastTemperature.
            byte[] tempList = new byte[] { BroadcastEnable, BroadcastSubnetID, BroadcastDeviceID, BroadcastCompensation };
            // The argument pattern differs from the other calls here, which pass false, true where
            // this passes false, false, and it adds an extra true before DeviceIP.
            if (HDLUDP.AddBufToSndList(ref tempList, 57594, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), true, DeviceIP, this, false))
            {
                // The pending flag is cleared only after the send call reports success; on failure
                // it keeps its value.
                isSaveBroadcastTemperature = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取待机设置
        /// </summary>
        /// <returns></returns>
        public Boolean ReadStandbySetting()
        {
            // A null buffer is passed by ref and the reply is read from it afterwards, so every
            // index below refers to the reply, with the first setting at index 25.
            byte[] receivedbuf = null;
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 57656, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Offsets 25 to 30 line up with payload bytes 0 to 5 written by
                // SaveStandbySetting, one index shifted by 25.
                StandbyDelayTime = receivedbuf[25];
                StandbyBackLightBrightness = receivedbuf[26];
                StandbySwitchPage = receivedbuf[27];
                StandbySwitchPageTime = receivedbuf[28];
                SoundClick = receivedbuf[29];
                TriggerWhenWakeUp = receivedbuf[30];
                // Defaults are applied after parsing, so they overwrite what the device returned;
                // TriggerWhenWakeUp and StandbySwitchPage keep the read values.
                if (isReadDefaultConfig)
                {
                    SoundClick = 1;
                    StandbyDelayTime = 10;
                    if (EnviroPanelDeviceTypeList.EnviroNewPanelWithNewModeDeviceTypeList.Contains(DeviceType))
                        StandbyBackLightBrightness = 100;
                    else
                        StandbyBackLightBrightness = 10;
                    StandbySwitchPageTime = 20;
                }
                // Only these panel families carry the extra bytes at 31 and up; for other types
                // those fields keep their previous values.
                if (DLPPanelDeviceTypeList.ColorfulDLPDeviceType.Contains(DeviceType) || NormalPanelDeviceTypeList.WithStandbyFunctionPanleDeviceType.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                {
                    StandbyStatusLightBrightness = receivedbuf[31];
                    TriggerKeyWhenIRWakeUp = receivedbuf[32];
                    // The three gates on byte 16 are independent thresholds, not nested: with byte
                    // 16 equal to 21, IR enable and IR sensitivity are read and marked present,
                    // while the vibration field is left untouched.
                    if (receivedbuf[16] >= 20)
                    {
                        isHasIRSensorEnable = true;
                        IRSensorEnable = receivedbuf[33];
                    }
                    if (receivedbuf[16] >= 21)
                    {
                        isHasIRSensorSensitivity = true;
                        IRSensorSensitivity = receivedbuf[34];
                    }
                    if (receivedbuf[16] >= 22)
                    {
                        isHasVibrationSensor = true;
                        VibrationSensor = receivedbuf[35];
                    }

                    // In default mode all three optional sensors are marked present whatever byte
                    // 16 said, with enable 1, sensitivity 100 and vibration 1.
                    if (isReadDefaultConfig)
                    {
                        isHasIRSensorEnable = true;
                        IRSensorEnable = 1;
                        isHasIRSensorSensitivity = true;
                        IRSensorSensitivity = 100;
                        isHasVibrationSensor = true;
                        VibrationSensor = 1;
                    }

                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            // Reached only on success; the fields now match the device, so nothing is pending.
            isSaveStandbySetting = false;
            return true;
        }

        /// <summary>
        /// 读取OLED待机设置
        /// </summary>
        /// <returns></returns>
        public Boolean ReadStandbySettingForOLED()
        {
            byte[] receivedbuf = null;
            // Uses its own command pair (7760 to read, 7762 to save) separate from the regular
            // standby commands.
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 7760, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                StandbyStatusLightBrightnessForOLED = receivedbuf[25];
                OLEDONorOFFStatus = receivedbuf[26];
                // The wake-up page byte at 27 is read only when byte 16 is at least 14; below that
                // OLEDWakeupSwitchPage keeps its old value and is still sent by the save.
                if (receivedbuf[16] >= 14)
                {
                    OLEDWakeupSwitchPage = receivedbuf[27];
                }
                if (isReadDefaultConfig)
                {
                    // Panel types in the LED sleep-mode list default to 10, all others to 100.
                    if (NormalPanelDeviceTypeList.minHasLEDSleepModePanleDeviceType.Contains(DeviceType))
                        StandbyStatusLightBrightnessForOLED = 10;
                    else
                        StandbyStatusLightBrightnessForOLED = 100;
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            isSaveStandbySettingForOLED = false;
            return true;
        }

        /// <summary>
        /// 保存OLED待机设置
        /// </summary>
        /// <returns></returns>
        public Boolean SaveStandbySettingForOLED()
        {
            // Three bytes in the same order as reply offsets 25, 26 and 27.
            byte[] tempList = new byte[] { StandbyStatusLightBrightnessForOLED, OLEDONorOFFStatus, OLEDWakeupSwitchPage };
            if (!HDLUDP.AddBufToSndList(ref tempList, 7762, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                return false;
            }
            CommonFunction.TimeBetwnNext(20, this);
            isSaveStandbySettingForOLED = false;
            return true;
        }

        /// <summary>
        /// 保存待机设置
        /// </summary>
        /// <returns></returns>
        public Boolean SaveStandbySetting()
        {
            // Always 11 bytes, matching reply offsets 25 to 35, so bytes 6 to 10 are sent even for
            // types whose read never filled those fields.
            byte[] tempList = new byte[11];
            tempList[0] = StandbyDelayTime;
            tempList[1] = StandbyBackLightBrightness;
            tempList[2] = StandbySwitchPage;
            tempList[3] = StandbySwitchPageTime;
            tempList[4] = SoundClick;
            tempList[5] = TriggerWhenWakeUp;
            tempList[6] = StandbyStatusLightBrightness;
            tempList[7] = TriggerKeyWhenIRWakeUp;
            tempList[8] = IRSensorEnable;
            tempList[9] = IRSensorSensitivity;
            tempList[10] = VibrationSensor;
            if (!HDLUDP.AddBufToSndList(ref tempList, 57658, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                return false;
            }
            CommonFunction.TimeBetwnNext(20, this);
            isSaveStandbySetting = false;
            return true;
        }
        /// <summary>
        /// 读取温度显示类型
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public Boolean ReadTemperatureDisplayType(DeviceBasic device)
        {
            // This read and its save act on the passed device's address and type rather than on
            // this panel's own.
            byte[] receivedbuf = new byte[2];
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 0x19E9, device.SubnetID, device.DeviceID, false, true, true,
                   CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, false))
            {
                // Only two exact byte patterns are recognised: 0,1,0 gives unit type 0 and 1,0,5
                // gives unit type 1; any other pattern leaves TemperatureDisplayUnitType
                // unchanged.
                if (receivedbuf[27] == 0x00 && receivedbuf[28] == 0x01 && receivedbuf[29] == 0x00)
                    TemperatureDisplayUnitType = 0x00;
                else if (receivedbuf[27] == 0x01 && receivedbuf[28] == 0x00 && receivedbuf[29] == 0x05)
                    TemperatureDisplayUnitType = 0x01;

                isSaveTemperatureDisplayUnitType = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 保存温度显示类型
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public Boolean SaveTemperatureDisplayType(DeviceReadPageDefine PageIndex, DeviceBasic device)
        {
            // Nothing is sent unless the caller is on the save page or a change is pending;
            // otherwise the method returns true without contacting the device.
            if (PageIndex == DeviceReadPageDefine.DEVICE_PAGE_SAVE || isSaveTemperatureDisplayUnitType)
            {
                // Payload bytes 2 to 4 match reply offsets 27 to 29, so type 0 sends 0,0,0,1,0 and
                // type 1 sends 0,0,1,0,5; any other value sends five zeros.
                byte[] tempList = new byte[5];
                if (TemperatureDisplayUnitType == 0x00)
                {
                    tempList[3] = 0x01;
                }
                else if (TemperatureDisplayUnitType == 0x01)
                {
                    tempList[2] = 0x01;
                    tempList[4] = 0x05;
                }
                if (HDLUDP.AddBufToSndList(ref tempList, 0x19EB, device.SubnetID, device.DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device, false))
                {
                    CommonFunction.TimeBetwnNext(20, device);
                    isSaveTemperatureDisplayUnitType = false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 读取面板亮度
        /// </summary>
        /// <returns></returns>
        public Boolean ReadPanelBrightness()
        {
            byte[] receivedbuf = null;
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 0xe010, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Default order is backlight at 25 and indicator at 26; the two lists below are
                // checked to override it.
                BackBrightness = receivedbuf[25];
                IndicatorBrightness = receivedbuf[26];
                //这些型号的面板读事件状态类返回的数据与背光和指示灯的顺序和常规面板的相反
                if (NormalPanelDeviceTypeList.minPanelBacklightinParam2DeviceType.Contains(DeviceType))
                {
                    BackBrightness = receivedbuf[26];
                    IndicatorBrightness = receivedbuf[25];
                }
                else if (NormalPanelDeviceTypeList.minPanelwithoutBacklightDeviceType.Contains(DeviceType))
                {
                    // This branch assigns the same bytes as the general order above.
                    IndicatorBrightness = receivedbuf[25];
                    BackBrightness = receivedbuf[26];
                }
                LockButton = receivedbuf[27];
                // The flag is cleared first and set again only if a value had to be corrected, so
                // sanitised values end up marked as pending.
                isSavePanelBrightness = false;
                // Brightness is kept in 0 to 100 (0x64); a reply of 120, for example, becomes 0.
                if (BackBrightness > 0x64)
                {
                    BackBrightness = 0;
                    isSavePanelBrightness = true;
                }
                if (IndicatorBrightness > 0x64)
                {
                    IndicatorBrightness = 0;
                    isSavePanelBrightness = true;
                }
                // LockButton is treated as 0 or 1; any larger value becomes 0.
                if (LockButton > 0x01)
                {
                    LockButton = 0;
                    isSavePanelBrightness = true;
                }
                // Default mode forces both brightness values to 100 but leaves LockButton and the
                // save flag as computed above.
                if (isReadDefaultConfig)
                {
                    BackBrightness = 100;
                    IndicatorBrightness = 100;
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            receivedbuf = null;
            return true;
        }

        /// <summary>
        /// 保存面板亮度
        /// </summary>
        /// <returns></returns>
        public Boolean SavePanelBrightness()
        {
            byte[] tempList = new byte[3];
            tempList[0] = BackBrightness;
            tempList[1] = IndicatorBrightness;
            //这些型号的面板保存指示灯与背光的顺序与常规面板保存顺序不一致
            if (NormalPanelDeviceTypeList.minPanelBacklightinParam2DeviceType.Contains(DeviceType) || NormalPanelDeviceTypeList.minPanelwithoutBacklightDeviceType.Contains(DeviceType))
            {
                // Same swap as in ReadPanelBrightness, covering both lists so the written order
                // matches how these types report it.
                tempList[0] = IndicatorBrightness;
                tempList[1] = BackBrightness;
            }            
            tempList[2] = LockButton;
            // For DLP types the three-byte payload is discarded and replaced by an 11-byte one in
            // the standard backlight, indicator order, with LockButton clamped to 1 first; the
            // clamp also changes the field itself.
            if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType))
            {
                if (LockButton > 1) LockButton = 1;
                tempList = new byte[] { BackBrightness, IndicatorBrightness, LockButton, 0, 1, 0, 0, 0, 0, 0, 0 };
            }

            if (HDLUDP.AddBufToSndList(ref tempList, 0xe012, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Unlike the other saves, success sets this flag to true rather than clearing it.
                isSavePanelBrightness = true;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            tempList = null;
            return true;
        }

        /// <summary>
        /// 读取舞台面板温湿度显示使能
        /// </summary>
        /// <returns></returns>
        public Boolean ReadFYPanelTempAndHumidityDisplayEnable()
        {
            byte[] receivedbuf = null;
            // Read command 0x896f pairs with save command 0x896d; the payload is one byte.
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 0x896f, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                FYPanleTempAndHumidityDisplayEnable = receivedbuf[25];
                isSaveFYPanleTempAndHumidityDisplayEnable = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存舞台面板温湿度显示使能
        /// </summary>
        /// <returns></returns>
        public Boolean SaveFYPanelTempAndHumidityDisplayEnable()
        {
            byte[] tempList = new byte[] { FYPanleTempAndHumidityDisplayEnable };
            if (HDLUDP.AddBufToSndList(ref tempList, 0x896d, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                isSaveFYPanleTempAndHumidityDisplayEnable = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取舞台面板温湿度显示类型
        /// </summary>
        /// <returns></returns>
        public Boolean ReadFYPanelTempAndHumidityDisplayType()
        {
            byte[] receivedbuf = null;
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 0x896b, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                FYPanleTempAndHumidityDisplayType = receivedbuf[25];
                // Valid types are 1 to 3; a reply of 0 or 4 becomes 1 and the pending flag is left
                // as it was instead of being cleared.
                if (FYPanleTempAndHumidityDisplayType > 3 || FYPanleTempAndHumidityDisplayType < 1)
                    FYPanleTempAndHumidityDisplayType = 1;
                else
                    isSaveFYPanleTempAndHumidityDisplayType = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存舞台面板温湿度显示类型
        /// </summary>
        /// <returns></returns>
        public Boolean SaveFYPanelTempAndHumidityDisplayType()
        {
            // One-byte payload sent through command 0x8969, paired with read command 0x896b.
            byte[] tempList = new byte[] { FYPanleTempAndHumidityDisplayType };
            if (HDLUDP.AddBufToSndList(ref tempList, 0x8969, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                isSaveFYPanleTempAndHumidityDisplayType = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取面板时间参数
        /// </summary>
        /// <returns></returns>
        public Boolean ReadPanelPressTime()
        {
            byte[] receivedbuf = null;
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 57568, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // DLP and new Enviro panels use the widest layout; the branch order matters
                // because a type in several lists takes the first matching branch.
                if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                {
                    // Each field here sits at save index plus 26: IR enable 26 maps to payload 0,
                    // long press 29 to payload 3, double click 31 to payload 5, up to temperature
                    // source 33 at payload 7.
                    IRReceiveEnable = receivedbuf[26];
                    MinDimmingValue = receivedbuf[27];
                    LongPressTime = receivedbuf[29];
                    isDisPlayTemperatureInButtom = receivedbuf[28];
                    isDisPlayTimeInButtom = receivedbuf[30];
                    DoubleClickTime = receivedbuf[31];
                    // Nested gates: byte 16 of 19 reads the font size only, 20 or more also reads
                    // the temperature source.
                    if (receivedbuf[16] > 18)
                    {
                        isHasTimeFontSize = true;
                        TimeFontSize = receivedbuf[32];
                        if (receivedbuf[16] > 19)
                        {
                            isHasTemperatureSource = true;
                            TemperatureSource = receivedbuf[33];
                        }
                    }
                    if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                    {
                        // The dimming step value is present only on new Enviro panels, and only
                        // when the byte at index 16 is at least 21.
                        if (receivedbuf[16] >= 21)
                        {
                            isHasDimmingChangeValue = true;
                            DimmingChangeValue = receivedbuf[34];
                        }
                    }
                    // Default mode marks the font size and temperature source as present;
                    // TemperatureSource keeps whatever was read.
                    if (isReadDefaultConfig)
                    {
                        isDisPlayTemperatureInButtom = 1;
                        isDisPlayTimeInButtom = 1;
                        isHasTimeFontSize = true;
                        TimeFontSize = 1;
                        isHasTemperatureSource = true;
                    }
                }
                else if (NormalPanelDeviceTypeList.NormalTouchButtonPanelOldIcDeviceType.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.NormalRoundButtonPanelE0E2SpecialDeviceType.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.PanelBigButtonDeviceList.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.PanelWithAtmega32ICAlriZa.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.PanelTorlelorPanelWithOutTemperature.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.minPanle14KeyDeviceType.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.ZenvidexPanleDeviceList.Contains(DeviceType) ||
                            NormalPanelDeviceTypeList.ZenvidexOldPanleDeviceList.Contains(DeviceType))
                {
                    // Compact layout with no gaps: long press at 28 and double click at 29,
                    // matching payload indices 2 and 3.
                    IRReceiveEnable = receivedbuf[26];
                    MinDimmingValue = receivedbuf[27];
                    LongPressTime = receivedbuf[28];
                    DoubleClickTime = receivedbuf[29];
                }
                else if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial239.Contains(DeviceType))
                {
                    // For this doorbell list only IR receive is taken from the reply; the other
                    // timing fields keep their previous values.
                    IRReceiveEnable = receivedbuf[26];
                }
                else
                {
                    // Fallback layout reads 26, 27, 29 and 31, skipping 28 and 30, matching
                    // payload indices 0, 1, 3 and 5.
                    IRReceiveEnable = receivedbuf[26];
                    MinDimmingValue = receivedbuf[27];
                    LongPressTime = receivedbuf[29];
                    DoubleClickTime = receivedbuf[31];
                }
                // Applies to every branch, after the branch-specific defaults.
                if (isReadDefaultConfig)
                {
                    LongPressTime = 3;
                    DoubleClickTime = 1;
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            // On success TimeBetwnNext is called a second time with 10 after the one inside the
            // branch.
            CommonFunction.TimeBetwnNext(10, this);
            isSavePanelPressTime = false;
            return true;
        }

        /// <summary>
        /// 保存按键时间
        /// </summary>
        /// <returns></returns>
        public Boolean SavePanelPressTime()
        {
            // Eight bytes for every layout; the shorter layouts leave the unused tail as zeros.
            byte[] tempList = new byte[8];
            if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
            {
                tempList[0] = IRReceiveEnable;
                tempList[1] = MinDimmingValue;
                tempList[2] = isDisPlayTemperatureInButtom;
                // A long-press time below 3 is raised to 3 and stored back into the field, so the
                // object matches what is sent.
                if (LongPressTime < 3)
                    LongPressTime = 3;
                tempList[3] = LongPressTime;
                tempList[4] = isDisPlayTimeInButtom;
                // Double-click time is raised to at least 1 the same way.
                if (DoubleClickTime < 1)
                    DoubleClickTime = 1;
                tempList[5] = DoubleClickTime;
                tempList[6] = TimeFontSize;
                tempList[7] = TemperatureSource;
            }
            else if (NormalPanelDeviceTypeList.NormalTouchButtonPanelOldIcDeviceType.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.NormalRoundButtonPanelE0E2SpecialDeviceType.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.PanelBigButtonDeviceList.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.PanelWithAtmega32ICAlriZa.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.PanelTorlelorPanelWithOutTemperature.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.minPanle14KeyDeviceType.Contains(DeviceType) ||
                NormalPanelDeviceTypeList.ZenvidexPanleDeviceList.Contains(DeviceType) | NormalPanelDeviceTypeList.ZenvidexOldPanleDeviceList.Contains(DeviceType))
            {
                tempList[0] = IRReceiveEnable;
                tempList[1] = MinDimmingValue;
                if (LongPressTime < 3)
                    LongPressTime = 3;
                tempList[2] = LongPressTime;
                if (DoubleClickTime < 1)
                    DoubleClickTime = 1;
                tempList[3] = DoubleClickTime;
            }
            else
            {
                // Same gapped positions as the fallback read, so payload bytes 2 and 4 stay zero.
                tempList[0] = IRReceiveEnable;
                tempList[1] = MinDimmingValue;
                if (LongPressTime < 3)
                    LongPressTime = 3;
                tempList[3] = LongPressTime;
                if (DoubleClickTime < 1)
                    DoubleClickTime = 1;
                tempList[5] = DoubleClickTime;
            }

            if (!HDLUDP.AddBufToSndList(ref tempList, 57570, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                return false;
            }
            CommonFunction.TimeBetwnNext(20, this);
            isSavePanelPressTime = false;
            tempList = null;
            return true;
        }
        /// <summary>
        /// 读取睡眠面板组
        /// </summary>
        /// <returns></returns>
        public Boolean ReadSleepGroup()
        {
            byte[] receivedbuf = null;
            // Reply bytes 25 to 29 hold the five sleep-group entries.
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 58618, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Cleared first so repeated reads replace the list instead of appending to it.
                SleepGroupList.Clear();
                for (Byte i = 0; i < 5; i++)
                {
                    SleepGroupList.Add(receivedbuf[25 + i]);
                }
                CommonFunction.TimeBetwnNext(10, this);
                isSaveSleepGroup = false;
            }
            else
            {
                return false;
            }
            receivedbuf = null;
            return true;
        }

        /// <summary>
        /// 搜索时读取对象感应的面板组
        /// </summary>
        public void ReadSleepGroupWhenSearch()
        {
            byte[] receivedbuf = null;
            // Passes false in place of the wireless type check plus an extra true, unlike
            // ReadSleepGroup, and returns nothing.
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 58618, SubnetID, DeviceID, false, false, true, false, true, DeviceIP, this, false))
            {
                SleepGroupList.Clear();
                for (Byte i = 0; i < 5; i++)
                {
                    SleepGroupList.Add(receivedbuf[25 + i]);
                }
                isSaveSleepGroup = false;
            }
            else
            {
                // On failure the list is still reset to five zeros, so after this method it always
                // holds exactly five entries.
                SleepGroupList.Clear();
                for (Byte i = 0; i < 5; i++)
                {
                    SleepGroupList.Add(0);
                }
            }
            receivedbuf = null;
        }
        /// <summary>
        /// 保存睡眠面板组状态
        /// </summary>
        /// <returns></returns>
        public Boolean SaveSleepGroup(DeviceReadPageDefine PageIndex)
        {
            // Writes only on the save page or when a change is pending; otherwise returns true
            // without sending.
            if (PageIndex == DeviceReadPageDefine.DEVICE_PAGE_SAVE || isSaveSleepGroup)
            {
                // The payload length is whatever SleepGroupList holds at this point, five after
                // either read method.
                byte[] tempList = SleepGroupList.ToArray();
                if (HDLUDP.AddBufToSndList(ref tempList, 58616, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveSleepGroup = false;
                }
                else
                {
                    return false;
                }
                tempList = null;
            }
            return true;
        }
        /// <summary>
        /// 读取面板时间格式
        /// </summary>
        /// <returns></returns>
        public Boolean ReadPanelTimeFormat()
        {
            byte[] receivedbuf = null;
            // Passes true where the other calls pass the wireless device-type check.
            if (HDLUDP.AddBufToSndList(ref receivedbuf, 57640, SubnetID, DeviceID, false, true, true, true, DeviceIP, this, false))
            {
                TimeFormat = receivedbuf[25];
                DateFormat = receivedbuf[26];
                isSaveTimeAndDate = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            receivedbuf = null;
            return true;
        }

        /// <summary>
        /// 保存面板时间格式
        /// </summary>
        /// <returns></returns>
        public Boolean SavePanelTimeFormat()
        {
            // Payload order matches reply offsets 25 and 26: time format then date format.
            byte[] tempList = new byte[2];
            tempList[0] = TimeFormat;
            tempList[1] = DateFormat;
            if (HDLUDP.AddBufToSndList(ref tempList, 57642, SubnetID, DeviceID, false, true, true, true, DeviceIP, this, false))
            {
                isSaveTimeAndDate = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
            {
                return false;
            }
            tempList = null;
            return true;
        }

        /// <summary>
        /// 读取所有按键信息
        /// </summary>
        /// <returns></returns>
        public Boolean ReadButtonList()
        {
            // Runs the per-button reads in a fixed order and stops at the first one that returns
            // false, leaving isReadedButtonList unchanged; OnProcess values 15 to 19 mark progress
            // between steps.
            if (!NormalPanelDeviceTypeList.minNormalPanleWithServerTypeDeviceType.Contains(DeviceType))
            {
                // Button mode is read only for types outside the server-type list.
                if (!ReadButtonMode())
                    return false;
            }
            if (!ReadButtonRemark())
                return false;
            OnProcess(15);
            // LED status is skipped for new Enviro panels, doorbells and this card-reader list.
            if (!EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
                if (!ReadButtonLEDStatus())
                    return false;
            OnProcess(16);
            // Dimming settings are skipped for doorbells and this card-reader list, as are mutex
            // settings below.
            if (!DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
                if (!ReadButtonDimmingEnableAndDimmingMemoryEnable())
                    return false;
            if (!ReadButtonCombinationInfo())
                return false;
            OnProcess(17);
            if (!DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
                if (!ReadButtonMutex())
                    return false;
            OnProcess(18);
            // Button links are skipped for DLP panels, Enviro panels without button link,
            // doorbells and this card-reader list.
            if (!DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) &&
                !EnviroPanelDeviceTypeList.EnviroNewPanelWithouButtonLink.Contains(DeviceType) &&
                !DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) &&
                !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
            {
                if (!ReadButtonLink())
                    return false;
            }
            OnProcess(19);
            // Enviro panels assign page IDs only after all button data has been read, so this call
            // stays after the other reads.
            if (this is EnviroPanel)
            {
                (this as EnviroPanel).SetButtonPageID();
            }
            isReadedButtonList = true;
            return true;
        }
        /// <summary>
        /// 读取所有按键描述信息
        /// </summary>
        /// <returns></returns>
        public Boolean ReadButtonRemark(Byte Process = 10)
        {
            // Reads each button's remark in list order and returns false at the first failure,
            // leaving later buttons unread.
            for (Byte i = 0; i < myButtonList.Count; i++)
            {
                var btn = myButtonList[i];
                if (!btn.ReadRemark(this)) return false;
                // Integer progress from Process upward: with MaxKey 10 and the default Process 10,
                // button index 4 gives 4 * 5 / 10 = 2, reporting 12, so a full list of 10 buttons
                // reaches 14 just before ReadButtonList reports 15.
                OnProcess((i * 5 / MaxKey) + Process);
            }
            return true;
        }
    }
}

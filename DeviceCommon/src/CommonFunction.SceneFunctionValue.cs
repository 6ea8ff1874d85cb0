/*
 * Turns one scene function of a device into the text value stored in a status object, and
 * registers devices in a gateway's KNX driver list. SetSceneFunctionValue picks a device family
 * from the device's spk string and then a function from tmp.key. It writes statusObj.value from
 * the raw parameters when isSetParam is set (for some families), or otherwise from the ON/OFF
 * target or a fixed default. Air conditioner and floor heating values are read from ChooseBitParam
 * at positions found by looking up control target codes in constant tables from CsConst, with
 * TargetChooseBitEnable deciding which position counts. AddKnxDiverControl adds a KNX driver entry
 * for a device only when no entry with the same sid exists yet.
 */
using static DeviceCommon.ControlTargets;
using Newtonsoft.Json;
using Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static DeviceCommon.GateWayCommon;
namespace DeviceCommon
{
    public partial class CommonFunction
    {
        /// <summary>
        /// Returns nothing; the caller reads statusObj.value afterwards. The family branches are
        /// tested in order and the first match wins, so "light.switch" never reaches a later
        /// branch. A null spk throws NullReferenceException at the first StartsWith call. A key
        /// that no branch names, or an ONOFFType that is neither ON nor OFF in the non-parameter
        /// paths, leaves the previous value in place.
        /// </summary>
        public static void SetSceneFunctionValue(sidObject sidObjectTmp, string strType, UploadProjectInfoToClound.Function tmp, statusObj statusObj, TargetValueEnum ONOFFType, bool isSetParam, int bytParam, int TargetChooseBitEnable = 0, byte[] ChooseBitParam = null)
        {

            // Prefix match: any spk starting with "light" goes here, switches and dimmable or
            // colour lights alike.
            if (sidObjectTmp.spk.StartsWith("light"))
            {
                // For each light key, isSetParam decides whether bytParam or ONOFFType drives the
                // value.
                if (tmp.key == "on_off")
                {
                    if (isSetParam)
                    {
                        // A light switch treats only exactly 100 as on. For example, bytParam 50
                        // gives "off" here, while the same 50 on any other light gives "on" in the
                        // else branch.
                        if (sidObjectTmp.spk == "light.switch")
                        {
                            if (bytParam == 100)
                                statusObj.value = "on";
                            else
                                statusObj.value = "off";
                        }
                        else
                        {
                            // Non-switch lights are on for any nonzero level, so 1 through 100, or
                            // any other nonzero value, give "on".
                            if (bytParam == 0)
                                statusObj.value = "off";
                            else
                                statusObj.value = "on";
                        }
                    }
                    else
                    {
                        // Without explicit parameters the value comes from the ON/OFF target
                        // alone; any other TargetValueEnum value writes nothing.
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "on";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "off";
                    }
                }
                else if (tmp.key == "brightness")
                {
                    if (isSetParam)
                    {
                        // The level is converted to text and passed to IsNumStringMode with bounds
                        // 0 and 100, and its result is stored as returned.
                        statusObj.value = IsNumStringMode(bytParam.ToString(), 0, 100);
                    }
                    else
                    {
                        // ON maps to "100" and OFF to "0".
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "100";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "0";
                    }
                }
                else if (tmp.key == "cct")
                {
                    if (isSetParam)
                    {
                        // Colour temperature is stored as the raw number with no bound applied;
                        // bytParam 4000 gives "4000".
                        statusObj.value = bytParam.ToString();
                    }
                    else
                    {
                        // Without parameters the fixed default 3000 is used, whatever ONOFFType
                        // holds.
                        statusObj.value = "3000";
                    }
                }
                else if (tmp.key == "rgb")
                {
                    if (isSetParam)
                    {
                        // bytParam packs red in bits 0-7, green in 8-15 and blue in 16-23; bits
                        // 24-31 are ignored here. For example, 0x00336699 gives r 0x99 = 153, g
                        // 0x66 = 102 and b 0x33 = 51, stored as "153,102,51".
                        int r = 0xff & bytParam;
                        int g = 0xff00 & bytParam;
                        g = g >> 8;
                        int b = 0xff0000 & bytParam;
                        b = b >> 16;
                        statusObj.value = r.ToString() + "," + g.ToString() + "," + b.ToString();
                    }
                    else
                    {
                        // Default is all three channels at 255, independent of ONOFFType.
                        statusObj.value = "255,255,255";
                    }

                }
                else if (tmp.key == "rgbw")
                {
                    if (isSetParam)
                    {
                        // bytParam packs red, green, blue and white in bits 0-7, 8-15, 16-23 and
                        // 24-31, giving four numbers like the default.
                        int r = 0xff & bytParam;
                        int g = 0xff00 & bytParam;
                        g = g >> 8;
                        int b = 0xff0000 & bytParam;
                        b = b >> 16;
                        // Shifting a negative int right keeps the sign, so the 0xff mask is what
                        // keeps w within 0-255. For bytParam -1 (all bits set) the shift gives -1
                        // and the mask gives 255, producing "255,255,255,255".
                        int w = 0xff & (bytParam >> 24);
                        statusObj.value = r.ToString() + "," + g.ToString() + "," + b.ToString() + "," + w.ToString();
                    }
                    else
                    {
                        // Default is all four channels at 255, independent of ONOFFType.
                        statusObj.value = "255,255,255,255";
                    }

                }
                else if (tmp.key == "fade_time")
                {
                    // Fade time is always "0", whatever the parameters are.
                    statusObj.value = "0";
                }
            }
            else if (sidObjectTmp.spk == "panel.socket" || sidObjectTmp.spk == "electrical.socket")
            {
                // Sockets handle only on_off; any other key leaves the value unchanged.
                if (tmp.key == "on_off")
                {
                    // With parameters, bytParam 0 gives "off" and any other value gives "on".
                    if (isSetParam)
                    {
                        if (sidObjectTmp.spk == "light.switch")
                        {
                            if (bytParam == 100)
                                statusObj.value = "on";
                            else
                                statusObj.value = "off";
                        }
                        else
                        {
                            if (bytParam == 0)
                                statusObj.value = "off";
                            else
                                statusObj.value = "on";
                        }
                    }
                    else
                    {
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "on";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "off";
                    }
                }
            }
            else if (sidObjectTmp.spk.StartsWith("curtain"))
            {//窗帘
                // Covers every spk beginning with "curtain"; on_off and percent follow isSetParam,
                // while angle is fixed.
                if (tmp.key == "on_off")
                {
                    if (isSetParam)
                    {
                        // A curtain switch is on only for exactly 1, so bytParam 2 gives "off"
                        // here but "on" for any other curtain type.
                        if (sidObjectTmp.spk == "curtain.switch")
                        {
                            if (bytParam == 1)
                                statusObj.value = "on";
                            else
                                statusObj.value = "off";
                        }
                        else
                        {
                            if (bytParam == 0)
                                statusObj.value = "off";
                            else
                                statusObj.value = "on";
                        }
                    }
                    else
                    {
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "on";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "off";
                    }
                }
                else if (tmp.key == "percent")
                {
                    if (isSetParam)
                    {
                        // Position is passed to IsNumStringMode with bounds 0 and 100, the same
                        // way as light brightness.
                        statusObj.value = IsNumStringMode(bytParam.ToString(), 0, 100);
                    }
                    else
                    {
                        // ON writes "100" and OFF writes "0".
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "100";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "0";
                    }

                }
                else if (tmp.key == "angle")
                {
                    // Angle is always "0".
                    statusObj.value = "0";
                }
            }
            else if (sidObjectTmp.spk.StartsWith("ac") || sidObjectTmp.spk == "hvac.ac" || sidObjectTmp.spk == "hvac.cac")
            {//空调
                // StartsWith("ac") catches spk values beginning with "ac". "hvac.ac" and
                // "hvac.cac" need exact equality because they begin with "hvac".
                if (tmp.key == "on_off")
                {
                    if (isSetParam)
                    {
                        // The AC control target table is copied into a list so IndexOf can find
                        // where a target code sits. That position is the index into ChooseBitParam
                        // holding that target's value.
                        List<byte> BytControl = Enumerable.ToList(CsConst.ArayACPanelControlTargetType);
                        // When ChooseBitParam is null or too short to reach the on/off slot, the
                        // value becomes "off" instead of the code throwing.
                        if (ChooseBitParam != null && ChooseBitParam.Length > BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.ACONOFF)))
                        {
                            // Only a stored 1 means on; 0 or any other byte gives "off".
                            if (ChooseBitParam[BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.ACONOFF))] == 1)
                                statusObj.value = "on";
                            else
                                statusObj.value = "off";
                        }
                        else
                            statusObj.value = "off";
                    }
                    else
                    {
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "on";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "off";
                    }
                }
                else if (tmp.key == "mode")
                {
                    if (isSetParam)
                    {
                        List<byte> BytControl = Enumerable.ToList(CsConst.ArayACPanelControlTargetType);
                        int ModeIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.Mode));
                        if (ChooseBitParam != null && ChooseBitParam.Length > ModeIndex)
                        {
                            // Mode byte codes are 1 heat, 2 fan, 3 auto and 4 dry. A 0 or anything
                            // above 4 falls through to "cool", which is also the result when the
                            // array is missing or too short.
                            if (ChooseBitParam[ModeIndex] == 1)
                                statusObj.value = "heat";
                            else if (ChooseBitParam[ModeIndex] == 2)
                                statusObj.value = "fan";
                            else if (ChooseBitParam[ModeIndex] == 3)
                                statusObj.value = "auto";
                            else if (ChooseBitParam[ModeIndex] == 4)
                                statusObj.value = "dry";
                            else statusObj.value = "cool";
                        }
                        else
                            statusObj.value = "cool";
                    }
                    else
                    {
                        // Without parameters the mode is always "cool"; ONOFFType is not
                        // consulted.
                        statusObj.value = "cool";
                    }
                }
                else if (tmp.key == "fan")
                {
                    if (isSetParam)
                    {
                        List<byte> BytControl = Enumerable.ToList(CsConst.ArayACPanelControlTargetType);
                        int Index = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.Fan));
                        if (ChooseBitParam != null && ChooseBitParam.Length > Index)
                        {
                            // Fan byte codes are 1 high, 2 medium and 3 low. Any other byte, a
                            // missing or short array, or no parameters give "auto".
                            if (ChooseBitParam[Index] == 1)
                                statusObj.value = "high";
                            else if (ChooseBitParam[Index] == 2)
                                statusObj.value = "medium";
                            else if (ChooseBitParam[Index] == 3)
                                statusObj.value = "low";
                            else statusObj.value = "auto";
                        }
                        else
                            statusObj.value = "auto";
                    }
                    else
                    {
                        statusObj.value = "auto";
                    }
                }
                else if (tmp.key == "set_temp")
                {
                    // set_temp does not look at isSetParam; TargetChooseBitEnable decides which
                    // stored byte is used.
                    List<byte> BytControl = Enumerable.ToList(CsConst.ArayACPanelControlTargetType);
                    int TempIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.TempT));
                    int ACTempIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.ACTemp));
                    int BrightTempIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.BrightTemp));
                    int HumidityControlIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.HumidityControl));
                    // The four temperature-type targets are tried in a fixed priority: TempT, then
                    // ACTemp, then BrightTemp, then HumidityControl. The first whose GetBit result
                    // at its table position is 1 supplies the value from ChooseBitParam at that
                    // same position. For example, if the bits for both TempT and ACTemp are 1,
                    // only TempT's byte is used.
                    if (GetBit(TargetChooseBitEnable, TempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > TempIndex)
                        {
                            // A byte is already 0-255, so these bounds span its whole range. A
                            // stored 24 yields IsNumStringMode's result for "24".
                            statusObj.value = IsNumStringMode(ChooseBitParam[TempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            // "25.0" is the fallback when the chosen target's byte is out of reach
                            // of the array. It is also used when none of the four bits is set.
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, ACTempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > ACTempIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[ACTempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, BrightTempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > BrightTempIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[BrightTempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, HumidityControlIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > HumidityControlIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[HumidityControlIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else
                        statusObj.value = "25.0";
                }
                else if (tmp.key == "set_temp_step")
                {
                    // set_temp_step reads only the enable bits and never ChooseBitParam.
                    List<byte> BytControl = Enumerable.ToList(CsConst.ArayACPanelControlTargetType);
                    int UpdateIndex = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.Key1));
                    int DoWN = BytControl.IndexOf(Convert.ToByte((int)ACPanelControlTargetType.Key2));
                    // Key1 is checked first, so if both the Key1 and Key2 bits are set the step is
                    // "up". With neither set it also defaults to "up".
                    if (GetBit(TargetChooseBitEnable, UpdateIndex) == 1)
                    {
                        statusObj.value = "up";
                    }
                    else if (GetBit(TargetChooseBitEnable, DoWN) == 1)
                    {
                        statusObj.value = "down";
                    }
                    else
                        statusObj.value = "up";
                }
                else if (tmp.key == "swing")
                {
                    // Swing is always "up_down".
                    statusObj.value = "up_down";
                }
            }
            else if (sidObjectTmp.spk.StartsWith("floorHeat") || sidObjectTmp.spk == "hvac.floorHeat")
            {//地暖
                // "hvac.floorHeat" needs its own equality test because it does not start with
                // "floorHeat".
                if (tmp.key == "on_off")
                {
                    if (isSetParam)
                    {
                        // Same lookup pattern as the AC branch, but the positions come from the
                        // floor heating table, not the AC one.
                        List<byte> BytControl = Enumerable.ToList(CsConst.ArayFHPanelControlTargetType);
                        if (ChooseBitParam != null && ChooseBitParam.Length > BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.ONOFF)))
                        {
                            if (ChooseBitParam[BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.ONOFF))] == 1)
                                statusObj.value = "on";
                            else
                                statusObj.value = "off";
                        }
                        else
                            statusObj.value = "off";
                    }
                    else
                    {
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "on";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "off";
                    }
                }
                else if (tmp.key == "mode")
                {
                    if (isSetParam)
                    {
                        List<byte> BytControl = Enumerable.ToList(CsConst.ArayFHPanelControlTargetType);
                        int ModeIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.Mode));
                        if (ChooseBitParam != null && ChooseBitParam.Length > ModeIndex)
                        {
                            // Floor heating mode codes are 1 day, 2 night, 3 away and 4 timer.
                            // Anything else, a missing or short array, or no parameters give
                            // "normal".
                            if (ChooseBitParam[ModeIndex] == 1)
                                statusObj.value = "day";
                            else if (ChooseBitParam[ModeIndex] == 2)
                                statusObj.value = "night";
                            else if (ChooseBitParam[ModeIndex] == 3)
                                statusObj.value = "away";
                            else if (ChooseBitParam[ModeIndex] == 4)
                                statusObj.value = "timer";
                            else
                                statusObj.value = "normal";
                        }
                        else
                            statusObj.value = "normal";
                    }
                    else
                        statusObj.value = "normal";
                }
                else if (tmp.key == "set_temp")
                {
                    // Same priority order (TempT, ACTemp, BrightTemp, HumidityControl) and "25.0"
                    // fallback as the AC set_temp branch, with positions from the floor heating
                    // table.
                    List<byte> BytControl = Enumerable.ToList(CsConst.ArayFHPanelControlTargetType);
                    int TempIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.TempT));
                    int ACTempIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.ACTemp));
                    int BrightTempIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.BrightTemp));
                    int HumidityControlIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.HumidityControl));
                    if (GetBit(TargetChooseBitEnable, TempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > TempIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[TempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, ACTempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > ACTempIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[ACTempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, BrightTempIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > BrightTempIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[BrightTempIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else if (GetBit(TargetChooseBitEnable, HumidityControlIndex) == 1)
                    {
                        if (ChooseBitParam != null && ChooseBitParam.Length > HumidityControlIndex)
                        {
                            statusObj.value = IsNumStringMode(ChooseBitParam[HumidityControlIndex].ToString(), 0, 255);
                        }
                        else
                        {
                            statusObj.value = "25.0";
                        }
                    }
                    else
                        statusObj.value = "25.0";
                }
                else if (tmp.key == "set_temp_step")
                {
                    List<byte> BytControl = Enumerable.ToList(CsConst.ArayFHPanelControlTargetType);
                    int UpdateIndex = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.Key1));
                    int DoWN = BytControl.IndexOf(Convert.ToByte((int)FHPanelControlTargetType.Key2));
                    // Key1 takes precedence over Key2, and with neither bit set the step is "up".
                    if (GetBit(TargetChooseBitEnable, UpdateIndex) == 1)
                    {
                        statusObj.value = "up";
                    }
                    else if (GetBit(TargetChooseBitEnable, DoWN) == 1)
                    {
                        statusObj.value = "down";
                    }
                    else
                        statusObj.value = "up";
                }
            }
            else if (sidObjectTmp.spk.StartsWith("music") || sidObjectTmp.spk == "av.music")
            {//背景音乐  
                // Background music ignores isSetParam, bytParam and ChooseBitParam. Only on_off
                // depends on ONOFFType; the other keys get fixed defaults.
                if (tmp.key == "on_off")
                {
                    if (ONOFFType == TargetValueEnum.ON)
                        statusObj.value = "on";
                    else if (ONOFFType == TargetValueEnum.OFF)
                        statusObj.value = "off";
                }
                else if (tmp.key == "volume")
                {
                    statusObj.value = "60";
                }
                else if (tmp.key == "volume_step"
                    || tmp.key == "volume_level_step")
                {
                    // Both step keys share the default "up".
                    statusObj.value = "up";
                }
                else if (tmp.key == "mode")
                {
                    statusObj.value = "random";
                }
                else if (tmp.key == "source")
                {
                    statusObj.value = "sdcard";
                }
                else if (tmp.key == "song_step")
                {
                    statusObj.value = "up";
                }
            }
            else if (sidObjectTmp.spk == "energy.electric")
            {
                // Energy meters get "0" for every key, since tmp.key is not checked in this
                // branch.
                statusObj.value = "0";
            }
            else if (sidObjectTmp.spk.StartsWith("airFresh") || sidObjectTmp.spk == "hvac.airFresh" || sidObjectTmp.spk == "hvac.airFresh.altevo")
            {
                // The "airFresh" prefix also covers "airFresh.altevo". "hvac.airFresh" and
                // "hvac.airFresh.altevo" need exact equality because they begin with "hvac".
                if (tmp.key == "on_off")
                {
                    if (ONOFFType == TargetValueEnum.ON)
                        statusObj.value = "on";
                    else if (ONOFFType == TargetValueEnum.OFF)
                        statusObj.value = "off";
                }
                else if (tmp.key == "mode")
                {
                    statusObj.value = "auto";
                }
                else if (tmp.key == "fan")
                {
                    statusObj.value = "auto";
                }
                // This is a separate if, not else-if, so the two altevo models also receive the
                // generic keys above plus "energy" and "humidity".
                if (sidObjectTmp.spk == "airFresh.altevo" || sidObjectTmp.spk == "hvac.airFresh.altevo")
                {
                    if (tmp.key == "energy")
                    {
                        // energy is stored as boolean text: "true" for ON and "false" for OFF.
                        if (ONOFFType == TargetValueEnum.ON)
                            statusObj.value = "true";
                        else if (ONOFFType == TargetValueEnum.OFF)
                            statusObj.value = "false";
                    }
                    else if (tmp.key == "humidity")
                    {
                        // humidity gets a fixed default of 60.
                        statusObj.value = "60";
                    }
                }
            }
            else if (sidObjectTmp.spk.StartsWith(ControlSecondType.sensor.ToString()))
            {//传感器
                // Reached when spk starts with the name of ControlSecondType.sensor, since
                // ToString on an enum member gives its name. Only enable is handled, as "true" or
                // "false" from ONOFFType.
                if (tmp.key == "enable")
                {
                    if (ONOFFType == TargetValueEnum.ON)
                        statusObj.value = "true";
                    else if (ONOFFType == TargetValueEnum.OFF)
                        statusObj.value = "false";
                }
            }

        }

        /// <summary>
        /// Adds a KNX driver entry for the device to the gateway's
        /// myAddDeviceDBToGWDriverKnx.objects list, keyed by sid.
        /// </summary>
        public static void AddKnxDiverControl(GateWayCommon GateWayCommonTmp, sidObject temp)
        {

            // Proceeds only when no existing entry shares temp.sid. A duplicate sid makes the call
            // do nothing, so repeated calls for one device leave a single entry.
            if (GateWayCommonTmp.myAddDeviceDBToGWDriverKnx.objects.Where(p => p.sid == temp.sid).Count() <= 0)
            {
                AddDeviceDBKNXObjects jarrayDriverTempObject = new AddDeviceDBKNXObjects();
                jarrayDriverTempObject.sid = temp.sid;
                jarrayDriverTempObject.spk = temp.spk;
                jarrayDriverTempObject.src = temp.src;
                // The entry's addresses are filled by AddDefalutAddress, which is passed an empty
                // string and the device's spk, before the entry is appended to the list.
                AddDefalutAddress(GateWayCommonTmp, jarrayDriverTempObject, "", temp.spk);
                GateWayCommonTmp.myAddDeviceDBToGWDriverKnx.objects.Add(jarrayDriverTempObject);
            }

        }
    }
}

/*
 * Builds default address entries and their read and write parameter lists for a device object's
 * attrs collection, and turns command codes with up to four parameter bytes into display hints
 * taken from localized text tables. AddDefaultAddr creates an entry and attaches it to the device
 * object. The ReSet methods then clear that entry's parameter lists and refill them through
 * AddDefaultParam, choosing the layout by the entry's type string, "1" or "2".
 * GetHintDescriptionForCommands picks a label per command code from CsConst.TargetControlTypeList
 * or ControlCommonCscont.myLanguageList, and for two codes hands the bytes to
 * GetFurtherPanelControlHintFromParames. A file-picker helper returns a chosen path.
 */
using static DeviceCommon.GateWayCommon;
using CommonUserControl;
using Newtonsoft.Json;
using Microsoft.Win32;    //RegistryKey
using System.IO.Ports;

using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;       //XmlSerializer to serialization 
using System.Xml;
using MQTTnet;

using Shared;
using System.Xml.Schema;

namespace DeviceCommon
{
    public partial class CommonFunction
    {
        /// <summary>
        /// Creates a type "1" entry named strName, registers it in temp.attrs and returns it so the
        /// caller can fill its parameters with AddDefaultParam or a ReSet method. A null or empty
        /// strDefaultGroupAddress leaves both group address lists as constructed. Otherwise the
        /// converted address goes into both the read list and the write list, each at most once.
        /// </summary>
        public static Addr_listNew AddDefaultAddr(string strName, string strDefaultGroupAddress, AddDeviceDBKNXObjects temp)
        {
            Addr_listNew tmp = new Addr_listNew();

            // Type is fixed to "1" here, so the branch below is always taken. For a type "2"
            // entry, AddDefaultParam puts the address on each parameter instead of on the entry.
            tmp.type = "1";
            tmp.name = strName;
            if (tmp.type == "1")
            {
                if (strDefaultGroupAddress != null && strDefaultGroupAddress != "")
                {
                    string strNewAddr = GetKNXGroupAddressAsHex(strDefaultGroupAddress);
                    if (!tmp.read_group_addr.Contains(strNewAddr))
                        tmp.read_group_addr.Add(strNewAddr);
                    if (!tmp.write_group_addr.Contains(strNewAddr))
                        tmp.write_group_addr.Add(strNewAddr);
                }
            }

            temp.attrs.Add(tmp);
            return tmp;
        }



        /// <summary>
        /// Builds one named parameter and appends it to tmp.read_para when isRead is true,
        /// otherwise to tmp.write_para. The value starts from the name: unit "1bit" and value "1",
        /// or value "0" when the name contains "off" or equals "up" or "false". When
        /// isSetDefaultValue is true, DefaultUnit and defaulvalue replace both afterwards, so
        /// explicit defaults win over the name rule. The group address is attached to the parameter
        /// only for a type "2" entry, and only once.
        /// </summary>
        public static void AddDefaultParam(AddDeviceDBKNXObjects AddDeviceDBKNXObjects, string strName, Addr_listNew tmp, bool isRead, string strDefaultGroupAddress, bool isSetDefaultValue = false, string DefaultUnit = "1byte", string defaulvalue = "1")
        {
            knxAddressParam tmp1 = new knxAddressParam();

            tmp1.name = strName;
            tmp1.unit = "1bit";
            tmp1.value = "1";

            // This is a substring match, so any name with "off" in it counts, including "on_off",
            // which therefore gets "0". By contrast, "up" and "false" must match exactly.
            if ((strName.Contains("off") || strName == "up" || strName == "false")) tmp1.value = "0";
            // Extra on and off values are set only for a type "2" entry named exactly "on_off" on
            // a device whose spk starts with "curtain". StartsWith requires spk to be non-null
            // whenever the first two conditions hold.
            if (strName == "on_off" && tmp.type == "2" && AddDeviceDBKNXObjects.spk.StartsWith("curtain"))
            {
                tmp1.off_value = "0";
                tmp1.on_value = "1";
            }

            // This runs after the name rule, so ReSetCurtainOnOffParam's "off" parameter, given
            // value "1", ends up as "1" rather than "0".
            if (isSetDefaultValue)
            {
                tmp1.unit = DefaultUnit;
                tmp1.value = defaulvalue;
            }

            // Unlike in AddDefaultAddr, a whitespace-only address is treated as absent here
            // because of the Trim.
            if (strDefaultGroupAddress != null && strDefaultGroupAddress.Trim() != "")
            {
                string strNewAddr = GetKNXGroupAddressAsHex(strDefaultGroupAddress);
                // Type "1" entries keep their address on the entry itself, so only type "2"
                // parameters carry one, and a repeated address is not added twice.
                if (tmp.type == "2" && !tmp1.group_addr.Contains(strNewAddr))
                    tmp1.group_addr.Add(strNewAddr);
            }

            if (isRead)
            {
                tmp.read_para.Add(tmp1);
            }

            else
            {
                tmp.write_para.Add(tmp1);
            }

        }
        /// <summary>
        /// Shows a modal open dialog with the given filter and title, starting at the first filter
        /// entry. Returns the full path when the user confirms with OK, or null when the dialog is
        /// cancelled or closed.
        /// </summary>
        public static string OpenFileDialog(string strFilter, string strCaption)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = strFilter;
            dlg.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so relative paths used elsewhere are not redirected to the chosen folder.
            dlg.RestoreDirectory = true;
            dlg.Title = strCaption;
            string fileFullName = null;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fileFullName = dlg.FileName.ToString(); //选择文件后名  
                string file = fileFullName.Substring(fileFullName.LastIndexOf("\\") + 1); //带后缀文件名  
                string fileDir = fileFullName.Substring(0, fileFullName.LastIndexOf("\\"));//文件所在目录  
            }
            return fileFullName;
        }
        /// <summary>
        /// Rebuilds an entry's parameters for an on/off/stop control. A type "1" entry gets on, off
        /// and stop as 1byte values 0, 1 and 2, written first and then read. A type "2" entry gets
        /// on_off, decided by the name rule, and a 1bit stop with value 1. Any other type is left
        /// with empty lists.
        /// </summary>
        public static void ReSetCurtainOnOffParam(AddDeviceDBKNXObjects AddDeviceDBKNXObjectsTmp, Addr_listNew tmp, string strDefaultGroupAddress)
        {
            // Both lists are cleared first, so calling the method again, for example after the
            // entry's type changes, replaces the parameters instead of adding duplicates.
            tmp.read_para.Clear();
            tmp.write_para.Clear();

            if (tmp.type == "1")
            {
                // Write parameters are added before read ones, so each list ends up holding on,
                // off and stop in that order.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", tmp, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", tmp, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", tmp, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", tmp, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", tmp, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", tmp, true, strDefaultGroupAddress, true, "1byte", "2");
            }
            else if (tmp.type == "2")
            {
                // isSetDefaultValue is false here, so the "1byte" and "1" arguments are ignored.
                // The name rule gives unit 1bit and value "0", plus on and off values 1 and 0 when
                // spk starts with "curtain".
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on_off", tmp, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", tmp, false, strDefaultGroupAddress, true, "1bit", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on_off", tmp, true, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", tmp, true, strDefaultGroupAddress, true, "1bit", "1");

            }

        }


        /// <summary>
        /// Clears both parameter lists. Only for a type "2" entry does it add the modes day, night,
        /// away, normal and timer as 2byte parameters, first to the write list and then the same
        /// five to the read list, each carrying the group address. Entries of any other type end
        /// with no parameters.
        /// </summary>
        public static void ReSetFHSet_TempParm(AddDeviceDBKNXObjects AddDeviceDBKNXObjectsTmp, Addr_listNew tmp, string strDefaultGroupAddress)
        {
            tmp.read_para.Clear();
            tmp.write_para.Clear();

            if (tmp.type == "2")
            {
                // The value argument is passed empty, so each mode's value starts blank rather
                // than taking the name-rule default of "1".
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "day", tmp, false, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "night", tmp, false, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "away", tmp, false, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "normal", tmp, false, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", tmp, false, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "day", tmp, true, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "night", tmp, true, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "away", tmp, true, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "normal", tmp, true, strDefaultGroupAddress, true, "2byte", "");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", tmp, true, strDefaultGroupAddress, true, "2byte", "");
            }
        }
        /// <summary>
        /// Clears both lists and, for a type "2" entry only, adds r, g and b as 1byte parameters
        /// with value "1" to the write list and again to the read list. Any other type is left
        /// empty.
        /// </summary>
        public static void ReSetRGBParam(AddDeviceDBKNXObjects AddDeviceDBKNXObjectsTmp, Addr_listNew tmp, string strDefaultGroupAddress)
        {
            tmp.read_para.Clear();
            tmp.write_para.Clear();
            if (tmp.type == "2")
            {
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "r", tmp, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "g", tmp, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "b", tmp, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "r", tmp, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "g", tmp, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "b", tmp, true, strDefaultGroupAddress, true, "1byte", "1");
            }


        }


        /// <summary>
        /// For a type "2" entry this uses the same r, g, b layout as ReSetRGBParam but with value
        /// "0". Unlike ReSetRGBParam, every other type gets on and off parameters built by the name
        /// rule: unit 1bit, with "on" valued "1" and "off" valued "0". These parameters get no
        /// group address, because that is only attached for type "2".
        /// </summary>
        public static void ReSetRGBOn_OffParam(AddDeviceDBKNXObjects AddDeviceDBKNXObjectsTmp, Addr_listNew tmp, string strDefaultGroupAddress)
        {
            tmp.read_para.Clear();
            tmp.write_para.Clear();
            if (tmp.type == "2")
            {
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "r", tmp, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "g", tmp, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "b", tmp, false, strDefaultGroupAddress, true, "1byte", "0");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "r", tmp, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "g", tmp, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "b", tmp, true, strDefaultGroupAddress, true, "1byte", "0");
            }
            else
            {
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", tmp, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", tmp, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", tmp, true, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", tmp, true, strDefaultGroupAddress, false, "1byte", "1");

            }
        }


        /// <summary>
        /// Returns a display hint for a command code and its parameter bytes, or an empty string
        /// for codes the switch does not list. The name part comes either from the
        /// CsConst.TargetControlTypeList entry with a fixed KeyFunType or directly from
        /// ControlCommonCscont.myLanguageList, followed by "label-value" pairs built from the
        /// bytes. Any exception, such as a KeyFunType with no matching entry or an index outside
        /// the language list, is caught, and whatever text was built so far is returned. bParam3
        /// and bParam4 are read only by cases 50, 58328, 58329 and 58433.
        /// </summary>
        public static string GetHintDescriptionForCommands(int CommandHex, byte bParam1, byte bParam2, byte bParam3, byte bParam4)
        {
            string strTemp = "";
            try
            {
                switch (CommandHex)
                {
                    case 2:
                        {
                            // FirstOrDefault returns null when no entry has this KeyFunType. The
                            // .strCurrent access then throws, and the catch below returns the
                            // still-empty hint.
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 85).FirstOrDefault().strCurrent;
                            // Bytes are appended as decimal numbers. For example, bParam1 = 5 and
                            // bParam2 = 100 give "<name> <label>-5; <label>-100".
                            strTemp += " " + ControlCommonCscont.myLanguageList[1458].CurrentDisplay + "-" + bParam1 + "; " + ControlCommonCscont.myLanguageList[1459].CurrentDisplay + "-" + bParam2;
                            break;
                        }

                    case 26:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 86).FirstOrDefault().strCurrent;
                            strTemp += " " + ControlCommonCscont.myLanguageList[1458].CurrentDisplay + "-" + bParam1 + "; " + ControlCommonCscont.myLanguageList[1575].CurrentDisplay + "-" + bParam2;
                            break;
                        }
                    case 57372:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 88).FirstOrDefault().strCurrent;

                            // Among byte values, bParam2 % 254 == 1 holds only for 1 and 255 (255
                            // % 254 = 1), and those pick entry 114. Values such as 0, 2 or 254
                            // pick entry 115.
                            strTemp += " " + ControlCommonCscont.myLanguageList[818].CurrentDisplay + "-" + bParam1 + "; " + (bParam2 % 254 == 1 ? ControlCommonCscont.myLanguageList[114].CurrentDisplay : ControlCommonCscont.myLanguageList[115].CurrentDisplay);

                            break;
                        }

                    case 49:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 89).FirstOrDefault().strCurrent;
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[172].CurrentDisplay + "-" + bParam1 + ";" + ControlCommonCscont.myLanguageList[558].CurrentDisplay + "-" + bParam2;

                            break;
                        }

                    case 57568:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 92).FirstOrDefault().strCurrent;

                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[1576].CurrentDisplay + "-" + bParam1;

                            // When bParam1 is 17, bParam2 is shown as a percentage, so 17 and 40
                            // give "...-17;<label>40%". Otherwise, only bParam2 values 0, 1 and 2
                            // add a label, and any other value adds nothing.
                            if (bParam1 == 17) strTemp = strTemp + ";" + ControlCommonCscont.myLanguageList[788].CurrentDisplay + bParam2 + "%";
                            else
                            {
                                if (bParam2 == 0) strTemp = strTemp + ";" + ControlCommonCscont.myLanguageList[246].CurrentDisplay;
                                else if (bParam2 == 1) strTemp = strTemp + ";" + ControlCommonCscont.myLanguageList[4].CurrentDisplay;
                                else if (bParam2 == 2) strTemp = strTemp + ";" + ControlCommonCscont.myLanguageList[3].CurrentDisplay;
                            }

                            break;
                        }


                    case 58324:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 94).FirstOrDefault().strCurrent;
                            break;
                        }


                    case 58328:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 95).FirstOrDefault().strCurrent;
                            // The helper's result starts with the panel control name and is
                            // appended directly, with no separator in between.
                            strTemp += GetFurtherPanelControlHintFromParames(bParam1, bParam2, bParam3, bParam4);
                            break;
                        }

                    case 286:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 102).FirstOrDefault().strCurrent;
                            break;
                        }

                    case 536:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 103).FirstOrDefault().strCurrent;
                            break;
                        }

                    case 5796:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 104).FirstOrDefault().strCurrent;
                            break;
                        }
                    case 56208:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 108).FirstOrDefault().strCurrent;
                            break;
                        }

                    case 12343:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 109).FirstOrDefault().strCurrent;
                            break;
                        }
                    case 12369:
                        {
                            strTemp = CsConst.TargetControlTypeList.Where(p => p.KeyFunType == 110).FirstOrDefault().strCurrent;
                            break;
                        }

                    case 3:
                        {
                            // Cases 3, 27, 57373, 50, 58337, 58329, 287, 537, 5797, 14 and 15 take
                            // their name straight from the language list instead of
                            // TargetControlTypeList, so a missing KeyFunType entry does not affect
                            // them.
                            strTemp = ControlCommonCscont.myLanguageList[1825].CurrentDisplay;
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[1458].CurrentDisplay + "-" + bParam1 + "; " + ControlCommonCscont.myLanguageList[1459].CurrentDisplay + "-" + bParam2;
                            break;
                        }
                    case 27:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1826].CurrentDisplay;
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[1458].CurrentDisplay + "-" + bParam1 + "; " + ControlCommonCscont.myLanguageList[1575].CurrentDisplay + "-" + bParam2;
                            break;
                        }
                    case 57373:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1831].CurrentDisplay;
                            // Unlike case 57372, only exactly 255 selects entry 114 here; a value
                            // of 1 selects 115.
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[818].CurrentDisplay + "-" + bParam1 + "; " + (bParam2 == 255 ? ControlCommonCscont.myLanguageList[114].CurrentDisplay : ControlCommonCscont.myLanguageList[115].CurrentDisplay);
                            break;
                        }
                    case 50:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1832].CurrentDisplay;
                            // The second value comes from bParam3, not bParam2 as in case 49, and
                            // "label-value" is followed by ";" without a space.
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[112].CurrentDisplay + "-" + bParam1 + ";" + ControlCommonCscont.myLanguageList[558].CurrentDisplay + "-" + bParam3;
                            break;
                        }
                    case 58337:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1833].CurrentDisplay;
                            strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[1576].CurrentDisplay + "-" + bParam1;
                            // This mirrors case 57568 but uses space separators. For bParam1 = 17
                            // the raw bParam2 is shown without a percent sign. Otherwise, bParam2
                            // values 1 and 2 pick their labels, and every other value, not only 0,
                            // falls back to entry 246.
                            if (bParam1 == 17)
                            {
                                strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[788].CurrentDisplay + "-" + bParam2;
                            }
                            else
                            {
                                if (bParam2 == 1) strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[1156].CurrentDisplay;
                                else if (bParam2 == 2) strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[3].CurrentDisplay;
                                else strTemp = strTemp + " " + ControlCommonCscont.myLanguageList[246].CurrentDisplay;
                            }


                            break;
                        }
                    case 58329:
                        {
                            // This shares the name entry of case 58337, then appends the same
                            // panel detail as case 58328.
                            strTemp = ControlCommonCscont.myLanguageList[1833].CurrentDisplay;
                            strTemp += GetFurtherPanelControlHintFromParames(bParam1, bParam2, bParam3, bParam4);

                            break;
                        }

                    case 287:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1835].CurrentDisplay;
                            break;
                        }
                    case 537:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1836].CurrentDisplay;
                            break;
                        }
                    case 5797:
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1837].CurrentDisplay;
                            break;
                        }
                    case 14: //14 上报设备电池电量
                        {
                            strTemp = ControlCommonCscont.myLanguageList[222].CurrentDisplay;
                            break;
                        }
                    case 15: //15 上报报警事件
                        {
                            strTemp = ControlCommonCscont.myLanguageList[1838].CurrentDisplay;
                            break;
                        }
                    case 58433:
                        {
                            // The last two bytes form a big-endian 16-bit number. For example,
                            // bParam3 = 1 and bParam4 = 44 give 1 * 256 + 44 = 300.
                            int lParam = bParam3 * 256 + bParam4;
                            // Only bParam1 values 0 to 7 produce text; 8 and above leave the hint
                            // empty.
                            if (bParam1 <= 7)
                            {
                                if (bParam1 == 0)
                                    strTemp = ControlCommonCscont.myLanguageList[1827] + " " + lParam;
                                else if (bParam1 == 1)
                                    strTemp = ControlCommonCscont.myLanguageList[199] + " " + lParam;
                                else if (bParam1 == 2)
                                    strTemp = ControlCommonCscont.myLanguageList[1772] + " " + lParam;
                                else if (bParam1 == 3)
                                    strTemp = ControlCommonCscont.myLanguageList[1771] + " " + lParam;
                                else if (bParam1 == 4)
                                    strTemp = ControlCommonCscont.myLanguageList[1828] + " " + lParam;
                                else if (bParam1 == 5)
                                    strTemp = ControlCommonCscont.myLanguageList[845] + " " + lParam;
                                else if (bParam1 == 6)
                                    strTemp = ControlCommonCscont.myLanguageList[1829] + " " + lParam;
                                else if (bParam1 == 7)
                                    strTemp = ControlCommonCscont.myLanguageList[1829] + " " + lParam;
                            }

                            break;
                        }
                }
            }
            catch { return strTemp; }
            return strTemp;
        }
        /// <summary>
        /// Describes a panel control action. Param1 selects the control kind, Param2 its main
        /// value, and Param3 a secondary value for some kinds. Every kind from 1 to 30 has a
        /// branch. Other kinds, such as 0 or anything above 30, return just the name, or an empty
        /// string when PanelControlTypeList has no entry with that ID.
        /// </summary>
        public static string GetFurtherPanelControlHintFromParames(byte Param1, byte Param2, byte Param3, byte Param4)
        {
            string strTemp = "";
            // The hint starts from the panel control kind's name; the branches below append
            // comma-separated detail to it.
            strTemp += CsConst.PanelControlTypeList.Where(p => p.ID == Param1).FirstOrDefault()?.strCurrent;

            // For an unknown ID the null-conditional lookup above yields null, which concatenation
            // treats as empty, so these branches still run. In this on/off-style group, Param2
            // equal to 1 picks entry 114 and any other value picks 115; kind 20 also reports
            // Param3.
            if (Param1 == 1 || Param1 == 11 || Param1 == 2 || Param1 == 24 || Param1 == 3 || Param1 == 20)
            {
                if (Param2 == 1) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[114].CurrentDisplay;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[115].CurrentDisplay;
                if (20 == Param1)
                {
                    // This Param3 rule is also used by kinds 21, 22, 23 and 25 to 28. Values 1 to
                    // 8 give entry 960 with the number, so 3 gives ",<label>-3". A value of 255
                    // gives entry 1231, and 0 or 9 to 254 give entry 235.
                    if (1 <= Param3 && Param3 <= 8) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[960].CurrentDisplay + "-" + Param3;
                    else if (Param3 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1231].CurrentDisplay;
                    else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
                }

            }
            else if (Param1 == 12)
            {
                if (Param2 == 1) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1496].CurrentDisplay;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1497].CurrentDisplay;
            }
            else if (Param1 == 13 || Param1 == 14)
            {
                // Kinds 13 and 14, like 4, 7, 8, 9, 10 and 19 further down, append Param2 as a
                // bare decimal number with no label.
                strTemp = strTemp + "," + Param2;
            }
            else if (Param1 == 16 || Param1 == 15 || Param1 == 17 || Param1 == 18)
            {
                // For kinds 15 to 18, a Param2 of 255 picks a fixed label: 1235 for kind 16 and
                // 1236 for the others. Other values are shown as a labeled number, except that
                // kind 17 turns values above 60 into entry 235. Every kind in this group then
                // appends entry 581 when Param3 is 1 and 582 otherwise.
                if (Param1 == 16)
                {
                    if (Param2 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1235].CurrentDisplay;
                    else
                    {
                        strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[309] + "-" + Param2;
                    }
                }
                else if (Param1 == 15 || Param1 == 18)
                {
                    if (Param2 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1236].CurrentDisplay;
                    else
                    {
                        strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[219] + "-" + Param2;
                    }
                }
                else if (Param1 == 17)
                {
                    if (Param2 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1236].CurrentDisplay;
                    else if (Param2 <= 60)
                    {
                        strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[219] + "-" + Param2;
                    }
                    else
                    {
                        strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
                    }
                }

                if (Param3 == 1) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[581].CurrentDisplay;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[582].CurrentDisplay;
            }
            else if (Param1 == 6)
            {
                if (Param2 <= 4)
                {
                    // Param2 values 0 to 4 map to consecutive entries 269 to 273, so 2 gives entry
                    // 271. Larger values use entry 235.
                    strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[269 + Param2].CurrentDisplay;
                }
                else
                {
                    strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
                }
            }
            else if (Param1 == 5)
            {
                if (Param2 <= 3)
                {
                    // Param2 values 0 to 3 map to entries 265 to 268, so 0 gives entry 265. Larger
                    // values use entry 235.
                    strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[265 + Param2].CurrentDisplay;
                }
                else
                {
                    strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
                }
            }
            else if (Param1 == 10 || Param1 == 9)
            {
                strTemp = strTemp + "," + Param2;
            }
            else if (Param1 == 22 || Param1 == 23)
            {
                // Kinds 22 and 23 show Param2 as a plain number, then apply the same Param3 rule
                // as kind 20.
                strTemp = strTemp + "," + Param2;
                if (Param3 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1231].CurrentDisplay;
                else if (1 <= Param3 && Param3 <= 8) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[960].CurrentDisplay + "-" + Param3;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
            }
            else if (Param1 == 4 || Param1 == 8 || Param1 == 19 || Param1 == 7)
            {
                strTemp = strTemp + "," + Param2;
            }
            else if (Param1 == 21)
            {
                // Param2 values 0 to 4 map to entries 284 to 288, so 4 gives entry 288, and
                // anything from 5 up uses entry 235. Param3 then follows the same rule as kind 20.
                if (Param2 < 5) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[284 + Param2].CurrentDisplay;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
                if (Param3 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1231].CurrentDisplay;
                else if (1 <= Param3 && Param3 <= 8) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[960].CurrentDisplay + "-" + Param3;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
            }
            else if (Param1 == 25 || Param1 == 26 || Param1 == 27 || Param1 == 28)
            {
                // Kinds 25 to 28 are handled exactly like 22 and 23: the raw Param2 first, then
                // the shared Param3 rule.
                strTemp = strTemp + "," + Param2;
                if (Param3 == 255) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[1231].CurrentDisplay;
                else if (1 <= Param3 && Param3 <= 8) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[960].CurrentDisplay + "-" + Param3;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
            }
            else if (Param1 == 29)
            {
                strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[309] + "-" + Param2;
            }
            else if (Param1 == 30)
            {
                // Only Param2 values 1 to 32 are shown as a labeled number; 0 and 33 and up use
                // entry 235.
                if (1 <= Param2 && Param2 <= 32) strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[219] + "-" + Param2;
                else strTemp = strTemp + "," + ControlCommonCscont.myLanguageList[235].CurrentDisplay;
            }
            return strTemp;
        }
    }
}

/*
 * Builds the gateway's outgoing network-settings edit message and the sid records that describe
 * virtual devices. SaveGatewayNetWorkInfo copies the network fields whose save flags are set into
 * a GatewayForUpload message and sends it over the gateway's TCP client on the edit topic. It
 * clears those flags only when the send succeeds. AddNewSidObject builds a new sid string from a
 * value returned by CommonFunction.ConvertDateTimeLong plus the type and channel bytes, then
 * chooses an spk string from the type pair. SetSidSpk chooses spk for an existing record from the
 * runtime type of a function object, or from a numeric sensor code when no function object is
 * given.
 */
using CommonUserControl;
using Microsoft.Win32;
using Newtonsoft.Json;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Client;
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using TEST = System.Windows.Forms;

namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
	 {
        /// <summary>
        /// Sends only the network fields the user changed, unless the whole page is being saved,
        /// and always returns true whatever the send outcome. Callers therefore cannot use the
        /// return value to detect a failed send.
        /// </summary>
        public bool SaveGatewayNetWorkInfo(DeviceReadPageDefine PageIndex)
        {
            // Nothing is sent unless at least one save flag is set, even when PageIndex covers all
            // pages. In that case the method falls straight through to return true.
            if ((this.isSaveRemark == true) || (this.objects.isSaveip_address == true) || (this.objects.isSaveip_gateway == true) ||
                (this.objects.isSavenetmask == true) || (this.objects.isSavedns1 == true) || (this.objects.isSavedns2 == true)
                || (this.objects.isSavedhcp == true))
            {
                // Set before sending and cleared only after a successful send, so a failed send
                // leaves it true.
                isNeedSearchGatewayAfterChangeIP = true;
                GatewayForUpload tmpSend = new GatewayForUpload();
                tmpSend.id = getMessageID();
                tmpSend.time_stamp = CommonFunction.ConvertDateTimeLong13().ToString();

                // When IsAllPage is true, every field below is copied whether or not its flag is
                // set. Otherwise unflagged fields keep whatever GatewayForUpload starts them with.
                if (IsAllPage(PageIndex) || (this.isSaveRemark == true))
                {
                    tmpSend.objects.device_name = this.objects.device_name;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSaveip_address == true))
                {
                    tmpSend.objects.ip_address = this.objects.ip_address;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSaveip_gateway == true))
                {
                    tmpSend.objects.ip_gateway = this.objects.ip_gateway;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSavenetmask == true))
                {
                    tmpSend.objects.netmask = this.objects.netmask;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSavedns1 == true))
                {
                    tmpSend.objects.dns1 = this.objects.dns1;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSavedns2 == true))
                {
                    tmpSend.objects.dns2 = this.objects.dns2;
                }

                if (IsAllPage(PageIndex) || (this.objects.isSavedhcp == true))
                {
                    tmpSend.objects.dhcp = this.objects.dhcp;
                }

                // Filled by FinalTcpSendArray through the ref parameter; this method does not read
                // it afterwards.
                string ReceieveData = null;

                // The id generated above is passed separately along with the message itself. The
                // flags below are cleared only when this call returns true. On failure they stay
                // set, so the next call includes the same fields again.
                if (KNXUDP.FinalTcpSendArray(ref ReceieveData, this.tcpClient, tmpSend, tmpSend.id, editGatewayTopic, this))
                {
                    isNeedSearchGatewayAfterChangeIP = false;
                    if (this.isSaveRemark == true)
                    {
                        this.isSaveRemark = false;
                    }

                    if (this.objects.isSaveip_address == true)
                    {
                        this.objects.isSaveip_address = false;
                    }

                    if (this.objects.isSaveip_gateway == true)
                    {
                        this.objects.isSaveip_gateway = false;
                    }

                    if (this.objects.isSavenetmask == true)
                    {
                        this.objects.isSavenetmask = false;
                    }

                    if (this.objects.isSavedns1 == true)
                    {
                        this.objects.isSavedns1 = false;
                    }

                    if (this.objects.isSavedns2 == true)
                    {
                        this.objects.isSavedns2 = false;
                    }

                    if (this.objects.isSavedhcp == true)
                    {
                        this.objects.isSavedhcp = false;
                    }

                    // Runs only after a successful send, with 20 and this gateway as arguments.
                    CommonFunction.TimeBetwnNext(20, this);
                }
            }

            // Reached on every path, including a failed send and the case where no flag was set.
            return true;
        }

        /// <summary>
        /// 网关新增虚拟设备
        /// </summary>
        public static sidObject AddNewSidObject(string strRemark, byte BigType, byte SmallType, int ChannelID = 1, bool isNewSPK = false,string spk = "")
        {
            sidObject tmpObject = new sidObject();
            // The timestamp-derived long is turned into a string by ConvertIntToByteArray through
            // its ref parameter. That string becomes the variable middle of the oid, so two calls
            // that get the same long produce the same oid.
            long oidLong = CommonFunction.ConvertDateTimeLong();
            string oidString = "";
            CommonFunction.ConvertIntToByteArray(oidLong, ref oidString);
            // The oid is the fixed prefix "020103", then the converted string, then "00". It is
            // stored on the record and also begins the sid.
            string OIDYiJi = "020103" + oidString + "00";
            // The channel is formatted as at least four hex digits. For example, BigType 2,
            // SmallType 1 and ChannelID 1 append "02" + "01" + "0001". A ChannelID above 0xFFFF
            // produces more than four digits, and a negative one produces eight, which changes the
            // sid length.
            string newSID = OIDYiJi + BigType.ToString("X2") + SmallType.ToString("X2") + ChannelID.ToString("X4");
            byte iTypeUpload = BigType;
            byte iSmallTypeUpload = SmallType;

            // Only the trailing upload pair differs from the type pair, and only for type 7/3.
            // That pair ends in "0706" while the earlier pair still reads "0703".
            if (BigType == 7 && SmallType == 3)
            {
                iSmallTypeUpload = 6;
            }
            // Continuing the 2/1/1 example, the sid ends "0201" + "0001" + "0201", so the type
            // pair appears twice.
            newSID = newSID + iTypeUpload.ToString("X2") + iSmallTypeUpload.ToString("X2");
            tmpObject.src = "knx";
            tmpObject.oid = OIDYiJi;
            tmpObject.sid = newSID;
            tmpObject.name = strRemark;

            // A type pair that matches no branch below leaves spk at whatever sidObject starts
            // with. Such pairs include BigType 2 with SmallType 0 or above 5, and BigType 13 with
            // any SmallType other than 1.
            if (BigType == 2)
            {
                if (SmallType == 1)
                {
                    tmpObject.spk = "light.switch";
                }
                else if (SmallType == 2)
                {
                    tmpObject.spk = "light.dimming";
                }
                else if (SmallType == 3)
                {
                    tmpObject.spk = "light.cct";
                }
                else if (SmallType == 4)
                {
                    tmpObject.spk = "light.rgb";
                }
                else if (SmallType == 5)
                {
                    tmpObject.spk = "light.rgbw";
                }

            }
            else if (BigType == 3)
            {
                if (SmallType == 1)
                {
                    tmpObject.spk = "curtain.switch";
                }
                else if (SmallType == 2)
                {
                    tmpObject.spk = "curtain.shades";
                }
                else if (SmallType == 3)
                {
                   tmpObject.spk = "curtain.trietex";
                }
                else if (SmallType == 4)
                {
                    tmpObject.spk = "curtain.roller";
                }
            }

            else if(BigType == 5)//考虑红外升级 暂时需要自定义spk
			{
                
                // Type 5 takes spk straight from the caller, so with the default argument it is an
                // empty string.
                tmpObject.spk = spk;
            }
            else if (BigType == 7)
            {
                
                // SmallType 3 maps to "hvac.cac" regardless of isNewSPK. This matches the record
                // whose upload small type was changed to 6 above.
                if(SmallType == 3)
				{
                    tmpObject.spk = "hvac.cac";
                }
				else
				{
	                // Here, and in types 8, 9 and 19, isNewSPK selects the newer naming. For type
	                // 7 this gives "hvac.ac", and otherwise the older "ac.standard".
	                if (isNewSPK)
	                    tmpObject.spk = "hvac.ac";
	                else
	                    tmpObject.spk = "ac.standard";
                }
            }
            else if (BigType == 8)
            {
                if (isNewSPK)
                    tmpObject.spk = "hvac.floorHeat";
                else
                    tmpObject.spk = "floorHeat.standard";
            }
            else if (BigType == 9)
            {
                if (isNewSPK)
                    tmpObject.spk = "av.music";
                else
                    tmpObject.spk = "music.standard";
            }
            else if (BigType == 13)
            {
                if (SmallType == 1)
                    tmpObject.spk = "energy.electric";
            }
            else if (BigType == 19)//新风
            {
                if (isNewSPK)
                    tmpObject.spk = "hvac.airFresh";
                else
                    tmpObject.spk = "airFresh.standard";
            }
            // Called after spk is assigned, so it sees the final spk together with the same
            // isNewSPK flag.
            CheckSidObjectAttribut(tmpObject, isNewSPK);
                return tmpObject;
        }

        //自动生成SPK
        public static void SetSidSpk(DeviceBasic device, FunctionBasic FunctionBasicTmp, int iSensorType, sidObject tmpSid,bool isNewSPK = false)
        {
            // The branches test the runtime type with "as", and the first match wins. An object
            // matching several of these types is handled only by the earliest branch. spk is never
            // reset at the start, so any case that matches no inner branch keeps the value tmpSid
            // already had.
            if (FunctionBasicTmp as LightBasic != null)
            {
                // A LightBasic that is none of LightRelay, LightDimmer or LogicLight leaves spk
                // unchanged.
                if (FunctionBasicTmp as LightRelay != null)
                {
                    // A relay flagged as a socket gets a socket spk, with the name chosen by
                    // isNewSPK. Any other relay is treated as a switched light.
                    if (((FunctionBasicTmp as LightRelay).isSocketType))
                    {
                        if (isNewSPK)
                        {
                            tmpSid.spk = "panel.socket";
                        }
                        else
                        {
                            tmpSid.spk = "electrical.socket";
                        }
                    }
                    else
                    {
                        tmpSid.spk = "light.switch";
                    }
                }
                else if (FunctionBasicTmp as LightDimmer != null)
                {
                    // A dimmer whose Type is LightCCT or LightSwitch is labelled by that Type.
                    // Every other dimmer Type falls back to "light.dimming".
                    if ((FunctionBasicTmp as LightDimmer).Type == CommonEnum.FunctionList.LightCCT)
                        tmpSid.spk = "light.cct";
                    else if ((FunctionBasicTmp as LightDimmer).Type == CommonEnum.FunctionList.LightSwitch)
                        tmpSid.spk = "light.switch";
                    else
                        tmpSid.spk = "light.dimming";
                }
                else if (FunctionBasicTmp as LogicLight != null)
                {
                    // Only LogicType values 1 to 4 are mapped; any other value leaves spk as it
                    // was.
                    if ((FunctionBasicTmp as LogicLight).LogicType == 1)
                    {
                        tmpSid.spk = "light.dimming";
                    }
                    else if ((FunctionBasicTmp as LogicLight).LogicType == 2)
                    {
                        tmpSid.spk = "light.cct";
                    }
                    else if ((FunctionBasicTmp as LogicLight).LogicType == 3)
                    {
                        tmpSid.spk = "light.rgb";
                    }
                    else if ((FunctionBasicTmp as LogicLight).LogicType == 4)
                    {
                        tmpSid.spk = "light.rgbw";
                    }
                }
            }
            else if (FunctionBasicTmp as CurtainChannelBasic != null)
            {
                // Only three curtain Types are mapped. Other curtain Types leave spk unchanged, so
                // "curtain.shades", which AddNewSidObject can assign, is never produced here.
                if (FunctionBasicTmp.Type == CommonEnum.FunctionList.CurtainModule)
                {
                    tmpSid.spk = "curtain.switch";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.CurtainTrietex)
                {
                    tmpSid.spk = "curtain.trietex";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.CurtainRoller)
                {
                    tmpSid.spk = "curtain.roller";
                }
            }
            else if (FunctionBasicTmp as ACCommon != null)
            {
                if (isNewSPK)
                    tmpSid.spk = "hvac.ac";
                else
                    tmpSid.spk = "ac.standard";
            }
            else if (FunctionBasicTmp as FHFunctionBasic != null)
            {
                if (isNewSPK)
                    tmpSid.spk = "hvac.floorHeat";
                else
                    tmpSid.spk = "floorHeat.standard";
            }
            else if (FunctionBasicTmp as MusicBasicFunction != null)
            {
                if (isNewSPK)
                    tmpSid.spk = "av.music";
                else
                    tmpSid.spk = "music.standard";
            }
            else if (FunctionBasicTmp as FreshAirBasic != null)
            {
                // Reads device.DeviceType, so device must be non-null when the function is a
                // FreshAirBasic. Device types in the special list get the "altevo" variants, with
                // the naming again chosen by isNewSPK.
                if (Rs232DeviceTypeList.RS232SpecialDeviceTypeAs1136.Contains(device.DeviceType))
                {
                    if (isNewSPK)
                        tmpSid.spk = "hvac.airFresh.altevo";
                    else
                        tmpSid.spk = "airFresh.altevo";
                }
                else
                {
                    if (isNewSPK)
                        tmpSid.spk = "hvac.airFresh";
                    else
                        tmpSid.spk = "airFresh.standard";
                }
            }
            else if (FunctionBasicTmp as DryContactKey != null)
            {
                // Each listed dry-contact Type maps to its own sensor spk. Any Type not listed
                // falls back to "sensor.dryContact", so this branch always assigns a value.
                if (FunctionBasicTmp.Type == CommonEnum.FunctionList.SmokerSensor)
                {
                    tmpSid.spk  = "sensor.smoke";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.DryContactSensor)
                {
                    tmpSid.spk  = "sensor.dryContact";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.EmergencyHelpSensor)
                {
                    tmpSid.spk  = "sensor.help";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.WaterSensor)
                {
                    tmpSid.spk  = "sensor.water";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.GasSensor)
                {
                    tmpSid.spk  = "sensor.gas";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.DoorWindSensor)
                {
                    tmpSid.spk  = "sensor.doorwindow";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.UltrasonicSensor)
                {
                    tmpSid.spk  = "sensor.ultrasonic";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.MovtionSensor)
                {
                    tmpSid.spk  = "sensor.pir";

                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.DuisheSensor)
                {
                    tmpSid.spk  = "sensor.duishe";
                }
                else if (FunctionBasicTmp.Type == CommonEnum.FunctionList.ShanlanSensor)
                {
                    tmpSid.spk = "sensor.shanlan";
                }
                else
                {
                    tmpSid.spk  = "sensor.dryContact";
                }
            }
            else if (FunctionBasicTmp as EnergyMeter != null)
            {
                tmpSid.spk = "energy.electric";
            }
            else if (FunctionBasicTmp == null)
            {
                // Both 16 here and the MovtionSensor function Type above map to "sensor.pir". The
                // numeric codes are not in ascending order, so search the chain when adding one.
                if (iSensorType == 16)
                {
                    tmpSid.spk = "sensor.pir";
                }
                else if (iSensorType == 2)//温度传感器的地址
                {
                    tmpSid.spk = "sensor.temperature";
                }
                else if (iSensorType == 17)
                {
                    tmpSid.spk ="sensor.doorwindow";
                }
                else if (iSensorType == 19)
                {
                    tmpSid.spk = "sensor.duishe";
                }
                else if (iSensorType == 14)
                {
                    tmpSid.spk = "sensor.gas";
                }
                else if (iSensorType == 18)
                {
                    tmpSid.spk = "sensor.shanlan";
                }
                else if (iSensorType == 15)
                {
                    tmpSid.spk = "sensor.ultrasonic";
                }
                else if (iSensorType == 13)
                {
                    tmpSid.spk = "sensor.water";
                }
                else if (iSensorType == 3)
                {
                    tmpSid.spk = "sensor.humidity";
                }
                else if (iSensorType == 4)
                {
                    tmpSid.spk = "sensor.light";
                }
                else if (iSensorType == 5)
                {
                    tmpSid.spk = "sensor.tvoc";
                }
                else if (iSensorType == 7)
                {
                    tmpSid.spk = "sensor.co2";
                }
                else if (iSensorType == 6)
                {
                    tmpSid.spk = "sensor.pm25";
                }
                else if (iSensorType == 8)
                {
                    tmpSid.spk = "sensor.megahealth";
                }
                else if (iSensorType == 9)
                {
                    tmpSid.spk = "sensor.smoke";
                }
                else if (iSensorType == 10)
                {
                    // Code 10 gives the same "sensor.dryContact" that the dry-contact branch uses
                    // as its fallback.
                    tmpSid.spk = "sensor.dryContact";
                }
            }
        }
	}
}

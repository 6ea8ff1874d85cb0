/*
 * Builds the attribute model for a device from its product type string, spk. The single static
 * method matches spk against these families: lights, curtains, sensors, air conditioners, floor
 * heating, music players, fresh-air units, sockets and electricity meters. For each attribute that
 * type supports, it fills one UploadProjectInfoToClound.Function with a key, data type, access
 * mode, allowed values and numeric bounds. Each Function is offered to up to three lists: the
 * device's own attributes, an optional upload record, and an optional check object that takes only
 * the key named by strKey. The isNewSPK flag switches several sensor keys and data types between
 * two naming schemes. Nothing is returned, and an spk that matches no case leaves every list
 * unchanged.
 */
using System;
using System.Linq;


using Shared;
using System.Xml.Serialization;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using Newtonsoft.Json;
using MQTTnet;
using MQTTnet.Client;
using System.Timers;
namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        /// <summary>
        /// Three output lists are filled from one pass. sidObjectTmp.attributes gets attributes
        /// only while strKey is exactly "". UploadToCloundSid.attributes, when that object is
        /// given, gets every attribute whatever strKey holds. sidObjectCheck.attributes, when
        /// given, gets only the attribute whose key equals a non-empty strKey. With a null strKey,
        /// the "" test and the key match both fail, so only the upload list grows. Example: spk
        /// "light.dimming" with strKey "brightness" gives sidObjectCheck one entry,
        /// UploadToCloundSid three entries (on_off, brightness, fade_time) and leaves sidObjectTmp
        /// unchanged.
        /// </summary>
        public static void CheckSidObjectAttribut(sidObject sidObjectTmp,bool isNewSPK=false, UploadProjectInfoToClound.sidObject UploadToCloundSid = null, string strKey = "", sidObject sidObjectCheck=null)
        {
            // A null device object ends the call with no effect, even when UploadToCloundSid or
            // sidObjectCheck are supplied. Every later branch reads sidObjectTmp.spk, so a
            // non-null object with a null spk throws NullReferenceException at the first
            // StartsWith below.
            if (sidObjectTmp != null)
            {
                // The family tests form one else-if chain, so exactly one family branch at most
                // runs, and the light prefix is tested first. Inside the light branch the exact
                // spk is tested again. A value such as "light.other" passes the prefix but matches
                // no inner test and adds nothing.
                if (sidObjectTmp.spk.StartsWith("light"))
                {
                    //开关设备
                    if (sidObjectTmp.spk == "light.switch" || sidObjectTmp.spk == "light.dimming" || sidObjectTmp.spk == "light.rgb" || sidObjectTmp.spk == "light.rgbw" || sidObjectTmp.spk == "light.cct")
                    {
                        // on_off is shared by all five listed light types, so it is built before
                        // any type-specific attribute. A "light.rgb" device therefore receives
                        // on_off, then brightness and fade_time, then rgb, in that order.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "on_off";
                        tempFunction.data_type = "string";
                        tempFunction.accessMode = "WR";
                        tempFunction.value.Add("on");
                        tempFunction.value.Add("off");
                        // The enumerations list is filled with the same strings, in the same
                        // order, as value. Both describe the allowed states, and they must stay
                        // aligned when a state is added or removed.
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                        // The bounds cover the positions of the two enumerated states: 0 for "on"
                        // and 1 for "off". max/min and maxValue/minValue are set to the same
                        // numbers here and in every other block that sets them.
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        // This block, the socket on_off block and the energy.electric blocks test
                        // for an existing attribute with the same key before adding. If the device
                        // already lists on_off, a second call does not add it again. Blocks
                        // without this test add their key again on each call with an empty strKey.
                        if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        // The upload list is filled regardless of strKey and without any duplicate
                        // test. A caller that reuses the same UploadToCloundSid across calls
                        // collects repeated entries.
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加                         
                        // strKey selects the attributes for sidObjectCheck. Only a Function whose
                        // key equals the requested, non-empty strKey is added, so asking for
                        // "on_off" on any of the five light types adds exactly this one entry.
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    //亮度调节
                    if (sidObjectTmp.spk == "light.dimming" || sidObjectTmp.spk == "light.rgb" || sidObjectTmp.spk == "light.rgbw" || sidObjectTmp.spk == "light.cct")
                    {
                        // brightness applies to every dimmable light type, but not to
                        // "light.switch". The range is 0 to 100 for both bound pairs, so a
                        // switch-only light never receives brightness or fade_time.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "brightness";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "WR";
                        tempFunction.max = 100;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 100;
                        tempFunction.minValue = 0;
                        // Unlike the on_off block above, this add has no test for an existing
                        // brightness key. Two calls with an empty strKey on the same device object
                        // leave two brightness entries.
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // The variable is reassigned to a fresh Function before fade_time is
                        // filled. This keeps brightness's key, type and bounds in the entry
                        // already added, instead of overwriting them.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "fade_time";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "WR";
                        tempFunction.max = 100;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 100;
                        tempFunction.minValue = 0;
                        // fade_time goes only to the upload list and, when strKey is "fade_time",
                        // to sidObjectCheck. It is never added to sidObjectTmp. Example: a
                        // "light.rgbw" device gets three attributes of its own (on_off,
                        // brightness, rgbw), while the upload list gets four.
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                    }
                    //色温调节
                    if (sidObjectTmp.spk == "light.cct")
                    {
                        // Only "light.cct" reaches this block. Its single extra attribute cct uses
                        // the range 0 to 65535, the widest numeric span of any light attribute
                        // built here.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "cct";
                        tempFunction.data_type = "integer";
                        tempFunction.max = 65535;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 65535;
                        tempFunction.minValue = 0;
                        tempFunction.accessMode = "WR";
                        // With an empty strKey, cct joins the device list after on_off and
                        // brightness. A cct device ends with three attributes of its own plus
                        // fade_time in the upload list.
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    //彩色灯
                    else if (sidObjectTmp.spk == "light.rgb")
                    {
                        // The cct, rgb and rgbw tests form an else-if chain. Each spk equals at
                        // most one of them, so at most one colour attribute is added. rgb takes
                        // integers from 0 to 255 on both bound pairs.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "rgb";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "integer";
                        tempFunction.max = 255;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 255;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    //全彩色灯
                    else if (sidObjectTmp.spk == "light.rgbw")
                    {
                        // rgbw has the same 0 to 255 integer bounds and write mode as rgb, but
                        // uses its own key. A "light.rgbw" device therefore never carries an rgb
                        // key, and the reverse also holds.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "rgbw";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "integer";
                        tempFunction.max = 255;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 255;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }

                }
                else if (sidObjectTmp.spk.StartsWith("curtain"))
                {
                    //开关设备
                    if (sidObjectTmp.spk == "curtain.switch" || sidObjectTmp.spk == "curtain.trietex" || sidObjectTmp.spk == "curtain.roller" || sidObjectTmp.spk == "curtain.shades")
                    {
                        // Curtain on_off has three states where lights have two. "stop" is
                        // appended after "on" and "off", so the enumerated positions run from 0 to
                        // 2. All four curtain types receive it, including "curtain.switch".
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "on_off";
                        tempFunction.data_type = "string";
                        tempFunction.accessMode = "WR";
                        tempFunction.value.Add("on");
                        tempFunction.value.Add("off");
                        tempFunction.value.Add("stop");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("stop"));
                        // The bounds match the three states: 0 for "on", 1 for "off", 2 for
                        // "stop". Adding a fourth state would require raising max and maxValue to
                        // 3 to keep the positions in range.
                        tempFunction.max = 2;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 2;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加   
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    //开合比例调节
                    if (sidObjectTmp.spk == "curtain.trietex" || sidObjectTmp.spk == "curtain.roller" || sidObjectTmp.spk == "curtain.shades")
                    {
                        // percent is added for trietex, roller and shades but not for
                        // "curtain.switch". It is an integer from 0 to 100, so a switch curtain
                        // has only on_off.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "percent";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "WR";
                        tempFunction.max = 100;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 100;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    //百叶角度调节
                    if (sidObjectTmp.spk == "curtain.shades")
                    {
                        // angle is limited to "curtain.shades", with a range of 0 to 360. A shades
                        // device therefore ends with three attributes: on_off, percent and angle.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "angle";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "WR";
                        tempFunction.max = 360;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 360;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                }
                else if(sidObjectTmp.spk.StartsWith("sensor"))
                {
                    // "sensor.megahealth.zg" is tested before the long sensor list and is absent
                    // from that list. It never receives the enable attribute, and none of the
                    // later per-type sensor tests match it. It gets exactly three attributes: the
                    // state key, count and roll.
                    if(sidObjectTmp.spk=="sensor.megahealth.zg")
                    {
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        // isNewSPK chooses between two names for the same six-state attribute. The
                        // states, type and bounds are identical, so a caller looking the key up by
                        // name must pass the same isNewSPK that was used to build it.
                        if(isNewSPK)
                        {
                            tempFunction.key = "megahealth_state";//动作识别
                        }
                        else
                        {
                            tempFunction.key = "action_state";//动作识别
                        }
                        tempFunction.data_type = "string";
                        tempFunction.accessMode = "R";
                        // Six states are listed, and the bounds below span positions 0 to 5.
                        // "uninhabited" sits at 0 and "fall" at 5, so the order of these Add calls
                        // fixes each state's position.
                        tempFunction.value.Add("uninhabited");
                        tempFunction.value.Add("standing");
                        tempFunction.value.Add("sitting");
                        tempFunction.value.Add("inbed");
                        tempFunction.value.Add("lowprofile");
                        tempFunction.value.Add("fall");

                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("uninhabited"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("standing"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("sitting"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("inbed"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("lowprofile"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("fall"));
                        tempFunction.max = 5;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 5;
                        tempFunction.minValue = 0;
                        if ( sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // count is a read-only string with no values, enumerations or bounds set
                        // in this block. Only key, data type and access mode are filled.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "count";//跌倒统计
                        tempFunction.data_type = "string";
                        tempFunction.accessMode = "R";
                        if ( sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加 
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // roll is typed "boolean" but lists its two states as the strings "true"
                        // and "false". The bounds run from 0 to 1, matching those two positions.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "roll";//翻身统计
                        tempFunction.data_type = "boolean";
                        tempFunction.value.Add("true");//使能
                        tempFunction.value.Add("false");//失能
                        tempFunction.accessMode = "R";
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("true"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("false"));
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;

                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);


                    }
                    else if(sidObjectTmp.spk == "sensor.pir" || sidObjectTmp.spk == "sensor.ultrasonic" || sidObjectTmp.spk == "sensor.duishe"
                        || sidObjectTmp.spk == "sensor.shanlan"|| sidObjectTmp.spk == "sensor.temperature" || sidObjectTmp.spk == "sensor.humidity"
                        || sidObjectTmp.spk == "sensor.light" || sidObjectTmp.spk == "sensor.tvoc" || sidObjectTmp.spk == "sensor.pm25" || sidObjectTmp.spk == "sensor.co2"
                        || sidObjectTmp.spk == "sensor.smoke" || sidObjectTmp.spk == "sensor.dryContact" || sidObjectTmp.spk == "sensor.help" || sidObjectTmp.spk == "sensor.water"
                        || sidObjectTmp.spk == "sensor.gas" || sidObjectTmp.spk == "sensor.doorwindow" || sidObjectTmp.spk == "sensor.megahealth")
                    {
                        // Every sensor type in this list receives enable, except the two handled
                        // elsewhere: "sensor.environment" and "sensor.megahealth.zg". Because this
                        // is an else-if on the megahealth.zg test, and the later per-type chain is
                        // a separate if, a listed sensor gets enable first and then its reading
                        // attributes.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "enable";
                        // Only the data type depends on isNewSPK here. The key stays "enable" and
                        // the states stay "true"/"false" in both schemes, so this attribute keeps
                        // the same key across the two naming schemes.
                        if(isNewSPK)
                        {
                            tempFunction.data_type = "boolean";
                        }
                        else
                        {
                            tempFunction.data_type = "string";
                        }
                        tempFunction.accessMode = "WR";
                        tempFunction.value.Add("true");//使能
                        tempFunction.value.Add("false");//失能
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("true"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("false"));
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    else if(sidObjectTmp.spk=="sensor.environment")
                    {
                        // "sensor.environment" gets five read-only readings: co2, pm25, humidity,
                        // temperature and tvoc. It gets no enable entry. None of these five blocks
                        // sets values, enumerations or bounds.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "co2";//co2
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";

                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();

                        tempFunction.key = "pm25";//颗粒物
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if ( sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "humidity";//湿度
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "temperature";//温度
                        tempFunction.accessMode = "R";
                        // Among the five environment readings, temperature alone is typed "float".
                        // The other four are "integer".
                        tempFunction.data_type = "float";
                        if ( sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "tvoc";//tvoc
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    // This is a new if chain, not a continuation of the one above, so it runs
                    // after enable has been added. Example with isNewSPK true: "sensor.pir" ends
                    // with enable as boolean, then people_status as boolean. With isNewSPK false
                    // it ends with enable as string, then status as string.
                    if (sidObjectTmp.spk == "sensor.pir" || sidObjectTmp.spk == "sensor.ultrasonic" || sidObjectTmp.spk == "sensor.duishe"
                    || sidObjectTmp.spk == "sensor.shanlan")
                    {
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        // The key and data type change together with isNewSPK. The states
                        // "true"/"false" and the bounds 0 to 1 are the same in both schemes.
                        if(isNewSPK)
                        {
                            tempFunction.key = "people_status";
                            tempFunction.data_type = "boolean";
                        }
                        else
                        {
                            tempFunction.key = "status";
                            tempFunction.data_type = "string";
                        }
                        tempFunction.accessMode = "R";
                        tempFunction.value.Add("true");//有人
                        tempFunction.value.Add("false");//无人
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("true"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("false"));
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }

                   else if (sidObjectTmp.spk == "sensor.smoke" || sidObjectTmp.spk == "sensor.help" || sidObjectTmp.spk == "sensor.water"
                        || sidObjectTmp.spk == "sensor.gas")
                    {
                        // For the four alarm-type sensors, the key switches with isNewSPK. The
                        // states stay "alarm" then "normal", at positions 0 and 1, in both
                        // schemes. The data type is always "string".
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        if(isNewSPK)
                            tempFunction.key = "alarm_status";
                        else
                            tempFunction.key = "status";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("alarm");
                        tempFunction.value.Add("normal");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("alarm"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("normal"));
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                   else if (sidObjectTmp.spk == "sensor.dryContact")
                    {
                        // "sensor.dryContact" is the only sensor whose state strings also change
                        // with isNewSPK. The key is chosen first. Then the second isNewSPK test
                        // picks "close"/"open" or "on"/"off". Both pairs share the bounds 0 to 1.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        if(isNewSPK)
                            tempFunction.key = "contact_status";
                            else
                            tempFunction.key = "status";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "string";
                        // The two value lists must stay paired with the key chosen above:
                        // contact_status goes with close/open, and status goes with on/off.
                        if(isNewSPK)
                        {
                            tempFunction.value.Add("close");
                            tempFunction.value.Add("open");
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("close"));
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("open"));
                        }
                        else
                        {
                            tempFunction.value.Add("on");//触碰
                            tempFunction.value.Add("off");//未触碰
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                        }
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                   else if (sidObjectTmp.spk == "sensor.doorwindow")
                    {
                        // "sensor.doorwindow" shares the key names of dryContact. Its state
                        // strings are "close"/"open" in both schemes. This block fills value and
                        // bounds but adds no enumerations entries.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        if (isNewSPK)
                            tempFunction.key = "contact_status";
                        else
                            tempFunction.key = "status";
                        tempFunction.data_type = "string";
                        tempFunction.accessMode = "R";
                        tempFunction.value.Add("close");
                        tempFunction.value.Add("open");
                        tempFunction.max = 1;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                   else if(sidObjectTmp.spk=="sensor.temperature"||sidObjectTmp.spk=="sensor.humidity")
                    {
                        // In the new scheme the key is taken from the spk, "temperature" or
                        // "humidity". In the old scheme both spk values use the key "value". Both
                        // use "float".
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        if(isNewSPK)
                        {
                            if(sidObjectTmp.spk=="sensor.temperature")
                                tempFunction.key = "temperature";
                            else
                                tempFunction.key = "humidity";
                        }
                        else
                        {
                            // With isNewSPK false, the key is "value" for both spk values. The two
                            // are told apart only by which device object holds it.
                            tempFunction.key = "value";
                        }
                        tempFunction.data_type = "float";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                        // Only "sensor.temperature" gets the unit attribute, with states "C" then
                        // "F". A temperature sensor therefore ends with three attributes (enable,
                        // reading, unit), while a humidity sensor ends with two.
                        if(sidObjectTmp.spk=="sensor.temperature")
                        {
                            tempFunction = new UploadProjectInfoToClound.Function();
                            if (isNewSPK)
                                tempFunction.key = "temperature_type";
                            else
                                tempFunction.key = "type";
                            tempFunction.data_type = "string";
                            tempFunction.value.Add("C");
                            tempFunction.value.Add("F");
                            tempFunction.accessMode = "R";
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("C"));
                            tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("F"));
                            if (sidObjectTmp != null&&strKey=="")
                                sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                            if (UploadToCloundSid != null)
                                UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                            if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                                sidObjectCheck.attributes.Add(tempFunction);
                        }
                    }
                   else if (sidObjectTmp.spk == "sensor.light" || sidObjectTmp.spk == "sensor.tvoc"  ||sidObjectTmp.spk == "sensor.pm25" || sidObjectTmp.spk == "sensor.co2")
                    {
                        // These four sensor types share one integer, read-only reading. They
                        // differ only in the key chosen when isNewSPK is true.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();

                        // With isNewSPK true, "sensor.light" maps to illuminance, and tvoc, pm25
                        // and co2 map to their own names. With isNewSPK false, all four use
                        // "value", the same key the old-scheme temperature and humidity sensors
                        // use.
                        if (isNewSPK)
                        {
                            if(sidObjectTmp.spk == "sensor.light")
                                tempFunction.key = "illuminance";
                            else if(sidObjectTmp.spk == "sensor.tvoc")
                                tempFunction.key = "tvoc";
                            else if (sidObjectTmp.spk == "sensor.pm25")
                                tempFunction.key = "pm25";
                            else if (sidObjectTmp.spk == "sensor.co2")
                                tempFunction.key = "co2";
                        }
                        else
                        { 
                            tempFunction.key = "value";
                        }
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    else if (sidObjectTmp.spk == "sensor.megahealth")
                    {
                        // "sensor.megahealth" is in the enable list above, so it ends with seven
                        // attributes: enable plus the six read-only people_* and coordinate
                        // entries built here. None of these six sets values or bounds.
                        UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "people_num";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "people_id";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        // people_status is typed "integer" here, while pir-type sensors in the new
                        // scheme use the same key typed "boolean". A consumer must read the data
                        // type of each device's entry rather than assume one per key.
                        tempFunction.key = "people_status";
                        tempFunction.data_type = "integer";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);


                        tempFunction = new UploadProjectInfoToClound.Function();
                        // The three coordinates are separate read-only float attributes. None has
                        // bounds, and they are added in x, y, z order.
                        tempFunction.key = "x_coordinate";
                        tempFunction.data_type = "float";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "y_coordinate";
                        tempFunction.data_type = "float";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "z_coordinate";
                        tempFunction.data_type = "float";
                        tempFunction.accessMode = "R";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                }
                else if (sidObjectTmp.spk.StartsWith("ac")||sidObjectTmp.spk== "hvac.ac"||sidObjectTmp.spk== "hvac.cac")
                {
                    // This branch accepts any spk starting with "ac", plus the exact values
                    // "hvac.ac" and "hvac.cac", which do not start with "ac". Example: "hvac.ac"
                    // ends with eight attributes: on_off, mode, fan, set_temp, set_temp_step,
                    // room_temp, swing and lock. "hvac.cac" ends with fourteen.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "on_off";
                    tempFunction.data_type = "string";
                    tempFunction.accessMode = "WR";
                    tempFunction.value.Add("on");
                    tempFunction.value.Add("off");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // mode is the first attribute whose allowed states depend on the exact spk.
                    // The key, type and access mode set here are the same for every type in this
                    // branch.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "mode";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    // "hvac.cac" gets three modes: cool, heat and fan. Every other type in the
                    // branch gets five: cool, heat, fan, auto and dry. The first three are in the
                    // same order in both lists.
                    if (sidObjectTmp.spk == "hvac.cac")
                    {
                        tempFunction.value.Add("cool");
                        tempFunction.value.Add("heat");
                        tempFunction.value.Add("fan");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("cool"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("heat"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("fan"));
                    }
                    else
                    {
                        tempFunction.value.Add("cool");
                        tempFunction.value.Add("heat");
                        tempFunction.value.Add("fan");
                        tempFunction.value.Add("auto");
                        tempFunction.value.Add("dry");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("cool"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("heat"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("fan"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("auto"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("dry"));
                    }
                    // These bounds are set after the if/else, so both mode lists receive max 4 and
                    // min 0.
                    tempFunction.max = 4;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 4;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // fan speed is skipped for "hvac.cac" and added for every other type in the
                    // branch. It has four states, with bounds from 0 ("high") to 3 ("auto").
                    if (sidObjectTmp.spk != "hvac.cac")
                    {
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "fan";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("high");
                        tempFunction.value.Add("medium");
                        tempFunction.value.Add("low");
                        tempFunction.value.Add("auto");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("high"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("medium"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("low"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("auto"));
                        tempFunction.max = 3;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 3;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }

                    // set_temp is a float from 16 to 30 for every type in this branch. The
                    // floor-heating branch reuses the key with an upper bound of 35.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "set_temp";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "float";
                    tempFunction.max = 30;
                    tempFunction.min = 16;
                    tempFunction.maxValue = 30;
                    tempFunction.minValue = 16;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // set_temp_step carries access mode "W", not "WR". Its two states, "up" and
                    // "down", sit at positions 0 and 1.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "set_temp_step";
                    tempFunction.accessMode = "W";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("up");
                    tempFunction.value.Add("down");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("down"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // room_temp is read-only with bounds from -50 to 50. It is the only attribute
                    // in this branch with a negative minimum that every type receives.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "room_temp";
                    tempFunction.accessMode = "R";
                    tempFunction.data_type = "float";
                    tempFunction.max = 50;//50
                    tempFunction.min = -50;//-50
                    tempFunction.maxValue = 50;
                    tempFunction.minValue = -50;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // This if/else splits the last group of attributes. Non-cac types get swing
                    // and lock. "hvac.cac" instead gets dew point, surface temperature, humidity,
                    // three compensation values, alarm, unit and energy saving.
                    if (sidObjectTmp.spk != "hvac.cac")
                    {
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "swing";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("up_down");
                        tempFunction.value.Add("left_right");
                        tempFunction.value.Add("stop");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up_down"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("left_right"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("stop"));
                        tempFunction.max = 2;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 2;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // lock has three states: unlock at 0, lock_all at 1 and lock_except_switch
                        // at 2. The floor-heating branch builds the same attribute with the same
                        // states and bounds.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "lock";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("unlock");
                        tempFunction.value.Add("lock_all");
                        tempFunction.value.Add("lock_except_switch");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("unlock"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("lock_all"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("lock_except_switch"));
                        tempFunction.max = 2;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 2;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    else
                    {
                        // dew_point_temp and surface_temp are read-only floats with bounds from
                        // -50 to 50. They are built only for "hvac.cac".
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "dew_point_temp";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "float";
                        tempFunction.max = 50;//50
                        tempFunction.min = -50;//-50
                        tempFunction.maxValue = 50;
                        tempFunction.minValue = -50;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "surface_temp";//表面温度
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "float";
                        tempFunction.max = 50;//50
                        tempFunction.min = -50;//-50
                        tempFunction.maxValue = 50;
                        tempFunction.minValue = -50;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                        // room_humidity is the only humidity value in this branch with bounds from
                        // 0 to 100. The compensation entries that follow use -50 to 50.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "room_humidity";//室内湿度
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "float";
                        tempFunction.max = 100;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 100;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                        // The three compensation entries (humidity, surface temperature, room
                        // temperature) are all "WR" floats with bounds from -50 to 50. They differ
                        // only by key.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "room_humidity_cc";//湿度补偿
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "float";
                        tempFunction.max = 50;//50
                        tempFunction.min = -50;//-50
                        tempFunction.maxValue = 50;
                        tempFunction.minValue = -50;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "surface_temp_cc";//表面温度补偿
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "float";
                        tempFunction.max = 50;//50
                        tempFunction.min = -50;//-50
                        tempFunction.maxValue = 50;
                        tempFunction.minValue = -50;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "room_temp_cc";//室温补偿
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "float";
                        tempFunction.max = 50;//50
                        tempFunction.min = -50;//-50
                        tempFunction.maxValue = 50;
                        tempFunction.minValue = -50;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // alarm uses the data type string "int" and a range of 1 to 6. It is the
                        // one attribute in this method whose minimum bound is 1.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "alarm";//设备故障
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "int";
                        tempFunction.max = 6;
                        tempFunction.min = 1;
                        tempFunction.maxValue = 6;
                        tempFunction.minValue = 1;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // This temperature_type lists "C" and "F" in value. Unlike the temperature
                        // sensor's unit attribute, it adds no enumerations entries and sets no
                        // bounds.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "temperature_type";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("C");
                        tempFunction.value.Add("F");                        
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // energy_saving lists "true" and "false" in value only. No enumerations or
                        // bounds are set for it.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "energy_saving";//节能
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("true");//使能
                        tempFunction.value.Add("false");//失能                        
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                    }
                }
                else if (sidObjectTmp.spk.StartsWith("floorHeat")||sidObjectTmp.spk== "hvac.floorHeat")
                {
                    // Floor heating matches any spk starting with "floorHeat" or the exact value
                    // "hvac.floorHeat". Every such device ends with six attributes: on_off, mode,
                    // set_temp, set_temp_step, room_temp and lock.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "on_off";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("on");
                    tempFunction.value.Add("off");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The floor-heating modes are day, night, away, normal and timer, at positions
                    // 0 to 4. The bounds below cover exactly these five.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "mode";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("day");
                    tempFunction.value.Add("night");
                    tempFunction.value.Add("away");
                    tempFunction.value.Add("normal");
                    tempFunction.value.Add("timer");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("day"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("night"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("away"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("normal"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("timer"));
                    tempFunction.max = 4;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 4;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // set_temp here runs from 16 to 35. The air-conditioner branch uses the same
                    // key with an upper bound of 30.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "set_temp";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "float";
                    tempFunction.max = 35;
                    tempFunction.min = 16;
                    tempFunction.maxValue = 35;
                    tempFunction.minValue = 16;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "set_temp_step";
                    tempFunction.accessMode = "W";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("up");
                    tempFunction.value.Add("down");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("down"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null && strKey == "")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "room_temp";
                    tempFunction.accessMode = "R";
                    tempFunction.data_type = "float";
                    tempFunction.max = 50;//50
                    tempFunction.min = -50;//-50
                    tempFunction.maxValue = 50;
                    tempFunction.minValue = -50;
                    if (sidObjectTmp != null && strKey == "")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // lock has the same three states, order and 0 to 2 bounds as the
                    // air-conditioner lock, so both families expose one lock vocabulary.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "lock";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("unlock");
                    tempFunction.value.Add("lock_all");
                    tempFunction.value.Add("lock_except_switch");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("unlock"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("lock_all"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("lock_except_switch"));
                    tempFunction.max = 2;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 2;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null && strKey == "")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                }
                else if (sidObjectTmp.spk.StartsWith("music")||sidObjectTmp.spk== "av.music")
                {
                    // Music devices match any spk starting with "music" or the exact value
                    // "av.music". Each ends with ten attributes, starting with on_off.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "on_off";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("on");
                    tempFunction.value.Add("off");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // volume is an integer from 0 to 100. The two step attributes that follow move
                    // it with "up"/"down" rather than setting a number.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "volume";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "integer";
                    tempFunction.max = 100;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 100;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // volume_step and the following volume_level_step are built identically: "W"
                    // access, "up"/"down" states, bounds 0 to 1. They differ only in key.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "volume_step";
                    tempFunction.accessMode = "W";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("up");
                    tempFunction.value.Add("down");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("down"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "volume_level_step";
                    tempFunction.accessMode = "W";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("up");
                    tempFunction.value.Add("down");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("down"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The five play modes run from single at position 0 to random at position 4.
                    // The bounds match that count.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "mode";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("single");
                    tempFunction.value.Add("single_cycle");
                    tempFunction.value.Add("order");
                    tempFunction.value.Add("list_cycle");
                    tempFunction.value.Add("random");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("single"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("single_cycle"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("order"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("list_cycle"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("random"));
                    tempFunction.max = 4;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 4;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The five sources run from sdcard at position 0 to bluetooth at position 4.
                    // Reordering these Add calls changes which position each source occupies.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "source";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("sdcard");
                    tempFunction.value.Add("audio_in");
                    tempFunction.value.Add("ftp");
                    tempFunction.value.Add("radio");
                    tempFunction.value.Add("bluetooth");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("sdcard"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("audio_in"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("ftp"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("radio"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("bluetooth"));
                    tempFunction.max = 4;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 4;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                    // song_step has "W" access, so the device list describes it as a command, not
                    // a readable state.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "song_step";
                    tempFunction.accessMode = "W";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("up");
                    tempFunction.value.Add("down");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("up"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("down"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // song_name, playlist_name and song_time set no values or bounds.
                    // playlist_name alone of the three is "WR", while the other two are "R".
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "song_name";
                    tempFunction.accessMode = "R";
                    tempFunction.data_type = "string";
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "playlist_name";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "song_time";
                    tempFunction.accessMode = "R";
                    tempFunction.data_type = "integer";
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                }
                else if (sidObjectTmp.spk.StartsWith("airFresh")||sidObjectTmp.spk== "hvac.airFresh"||sidObjectTmp.spk== "hvac.airFresh.altevo")
                {
                    // Fresh-air units match any spk starting with "airFresh", plus the exact
                    // values "hvac.airFresh" and "hvac.airFresh.altevo". Every one gets on_off,
                    // mode, fan, indoor_temp and humidity before the type-specific extras.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "on_off";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("on");
                    tempFunction.value.Add("off");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The four fresh-air modes run from auto at position 0 to smart at position 3.
                    // max and maxValue are both 3.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "mode";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("auto");
                    tempFunction.value.Add("manual");
                    tempFunction.value.Add("timer");
                    tempFunction.value.Add("smart");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("auto"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("manual"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("timer"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("smart"));
                    tempFunction.max = 3;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 3;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // Fresh-air fan speed has five states, including "stop". The air-conditioner
                    // fan has four states and no "stop". The bounds here run from 0 to 4.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "fan";
                    tempFunction.accessMode = "WR";
                    tempFunction.data_type = "string";
                    tempFunction.value.Add("high");
                    tempFunction.value.Add("medium");
                    tempFunction.value.Add("low");
                    tempFunction.value.Add("auto");
                    tempFunction.value.Add("stop");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("high"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("medium"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("low"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("auto"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("stop"));
                    tempFunction.max = 4;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 4;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);


                    // indoor_temp is a read-only integer with no bounds. Every fresh-air type gets
                    // it.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "indoor_temp";
                    tempFunction.accessMode = "R";
                    tempFunction.data_type = "integer";
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The key is "humidity" for every fresh-air type. Only the access mode below
                    // varies with spk.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "humidity";
                    // humidity is writable for both altevo spk forms and read-only for every
                    // other fresh-air type.
                    if(sidObjectTmp.spk== "hvac.airFresh.altevo"||sidObjectTmp.spk== "airFresh.altevo")
                        tempFunction.accessMode = "WR";
                    else
                        tempFunction.accessMode = "R";
                    tempFunction.data_type = "integer";
                    if (sidObjectTmp != null&&strKey=="")
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                    // Only "airFresh.standard" and "hvac.airFresh" get the four air-quality
                    // readings. Any other spk in this branch, such as plain "airFresh" or
                    // "airFresh.x", stops at the five shared attributes unless it is one of the
                    // altevo values.
                    if (sidObjectTmp.spk== "airFresh.standard"||sidObjectTmp.spk== "hvac.airFresh")
                    {
                        tempFunction = new UploadProjectInfoToClound.Function();
                        // pm25 here has bounds from 0 to 1000. The environment-sensor pm25
                        // attribute has no bounds at all.
                        tempFunction.key = "pm25";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        tempFunction.max = 1000;
                        tempFunction.min = 0;
                        tempFunction.maxValue = 1000;
                        tempFunction.minValue = 0;
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "co2";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "tvoc";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "outdoor_temp";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }
                    else if(sidObjectTmp.spk=="airFresh.altevo"||sidObjectTmp.spk== "hvac.airFresh.altevo")
                    {
                        // Both altevo spk forms get four extras: energy, indoor_humidity,
                        // filter_remain and filter_timeout. A standard unit and an altevo unit
                        // each end with nine attributes, but with different extra keys.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "energy";
                        tempFunction.accessMode = "WR";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("true");
                        tempFunction.value.Add("false");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("true"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("false"));
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "indoor_humidity";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "float";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "filter_remain";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "integer";
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);

                        // filter_timeout is a read-only string whose allowed states are "true" and
                        // "false", given in both value and enumerations. No bounds are set.
                        tempFunction = new UploadProjectInfoToClound.Function();
                        tempFunction.key = "filter_timeout";
                        tempFunction.accessMode = "R";
                        tempFunction.data_type = "string";
                        tempFunction.value.Add("true");
                        tempFunction.value.Add("false");
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("true"));
                        tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("false"));
                        if (sidObjectTmp != null&&strKey=="")
                            sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                        if (UploadToCloundSid != null)
                            UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                        if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                            sidObjectCheck.attributes.Add(tempFunction);
                    }

                }
                else if(sidObjectTmp.spk=="panel.socket"||sidObjectTmp.spk== "electrical.socket")
                {
                    // Sockets match only the exact values "panel.socket" and "electrical.socket",
                    // not a prefix. They receive a single two-state on_off, and it is added to the
                    // device list only if no on_off is already there.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "on_off";
                    tempFunction.data_type = "string";
                    tempFunction.accessMode = "WR";
                    tempFunction.value.Add("on");
                    tempFunction.value.Add("off");
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("on"));
                    tempFunction.enumerations.Add(new UploadProjectInfoToClound.enumerationsItem("off"));
                    tempFunction.max = 1;
                    tempFunction.min = 0;
                    tempFunction.maxValue = 1;
                    tempFunction.minValue = 0;
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                }
                else if(sidObjectTmp.spk=="energy.electric")
                {
                    // energy.electric builds six read-only float readings: power, active_power,
                    // voltage, current, temp and total_electricity. Each is added to the device
                    // list only when no attribute with that key already exists. Example: if the
                    // device already lists voltage, an empty-strKey call adds the other five.
                    UploadProjectInfoToClound.Function tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "power";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // The duplicate test looks up the key of the Function being built, through the
                    // lambda. Because the variable has already been reassigned and its key set to
                    // "active_power", the test looks for that key and not the previous one.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "active_power";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "voltage";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "current";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // This reading uses the key "temp". The air-conditioner and floor-heating
                    // branches use "room_temp", and the sensors use "temperature".
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "temp";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);

                    // total_electricity is the last attribute built. Like the five before it, it
                    // still goes to the upload list even when the device list already holds that
                    // key, since the upload add has no duplicate test.
                    tempFunction = new UploadProjectInfoToClound.Function();
                    tempFunction.key = "total_electricity";
                    tempFunction.data_type = "float";
                    tempFunction.accessMode = "R";
                    if (sidObjectTmp != null&&strKey==""&&  sidObjectTmp.attributes.Where(p => p.key == tempFunction.key).Count() == 0)
                        sidObjectTmp.attributes.Add(tempFunction);//设备产品模型添加
                    if (UploadToCloundSid != null)
                        UploadToCloundSid.attributes.Add(tempFunction);//上传设备型号属性添加
                    if (strKey != "" && strKey == tempFunction.key && sidObjectCheck != null)
                        sidObjectCheck.attributes.Add(tempFunction);
                }
            }
        }
    }
}

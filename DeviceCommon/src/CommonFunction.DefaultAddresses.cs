/*
 * Fills a device object with its default group address objects and their named values, choosing
 * the set from the device's spk type string. One method walks an if/else chain on spk. Each branch
 * calls AddDefaultAddr once per function name and keeps the returned Addr_listNew in a local. It
 * then passes that object to AddDefaultParam, or to a ReSet helper, which attaches named values
 * with a size and a numeric value. The same default group address string and the same device
 * object go unchanged into every call. The only outside data read is the gateway's sid list, which
 * the air-conditioner branch uses to add extra fan speeds; a spk that matches no branch gets
 * nothing added.
 */
namespace DeviceCommon
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    /// <summary>添加设备
    /// 
    /// </summary>
    public partial class CommonFunction
    {
        /// <summary>
        /// Picks the address set from the device's own spk, except inside the sensor branch, where
        /// the sub-type tests read the spk parameter instead. With that parameter's default empty
        /// string no sensor sub-branch matches and a sensor gets no addresses, so callers adding
        /// sensors must pass the type there. GateWayCommonTmp is read only in the air-conditioner
        /// branch. A null device spk throws NullReferenceException at the first StartsWith below.
        /// </summary>
        public static void AddDefalutAddress(GateWayCommon GateWayCommonTmp, GateWayCommon.AddDeviceDBKNXObjects AddDeviceDBKNXObjectsTmp,  string strDefaultGroupAddress, string spk = "")
        {
            // Every spk beginning with "light" lands here. Each light gets an on_off address.
            // light.dimming, light.rgb, light.rgbw and light.cct also get brightness, and
            // light.cct also gets cct. Only an exact light.rgb gets rgb, so light.rgbw ends with
            // on_off and brightness only. The brightness and cct objects are stored in addObj but
            // not passed to any value call.
            if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("light"))
            {
                //on_off
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Both light.rgb and light.rgbw pass this prefix test and take the RGB on/off
                // helper instead of the four plain on/off entries below.
                if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("light.rgb"))
                {
                    ReSetRGBOn_OffParam(AddDeviceDBKNXObjectsTmp, addObj, strDefaultGroupAddress);
                }
                else
                {
                    // Each value name is added twice, once with the fourth argument false and once
                    // with it true. This pattern of false entries followed by matching true
                    // entries repeats in most branches below. Here on and off are both given size
                    // "1byte" and value "1".
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                }

                //brightness
                if (AddDeviceDBKNXObjectsTmp.spk == "light.dimming" || AddDeviceDBKNXObjectsTmp.spk == "light.rgb" || AddDeviceDBKNXObjectsTmp.spk == "light.rgbw" || AddDeviceDBKNXObjectsTmp.spk == "light.cct")
                    addObj = AddDefaultAddr("brightness", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //cct
                if (AddDeviceDBKNXObjectsTmp.spk == "light.cct")
                    addObj = AddDefaultAddr("cct", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //rgb
                if (AddDeviceDBKNXObjectsTmp.spk == "light.rgb")
                {
                    // Only an exact light.rgb gets this address, and the helper call after it
                    // works on this new rgb object, not on the on_off one.
                    addObj = AddDefaultAddr("rgb", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    ReSetRGBParam(AddDeviceDBKNXObjectsTmp, addObj, strDefaultGroupAddress);
                }
            }
            else if (AddDeviceDBKNXObjectsTmp.spk == "panel.socket" || AddDeviceDBKNXObjectsTmp.spk == "electrical.socket")
            {
                // Sockets, matched exactly as panel.socket or electrical.socket, get an on_off
                // address with the same four on/off entries as a plain light.
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("light.rgb"))
                {
                    ReSetRGBOn_OffParam(AddDeviceDBKNXObjectsTmp, addObj, strDefaultGroupAddress);
                }
                else
                {
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                }
            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("curtain"))
            {
                //on_off
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Curtains get their on_off values from a dedicated helper rather than
                // AddDefaultParam. Only curtain.trietex and curtain.roller then add a percent
                // address, which receives no values.
                ReSetCurtainOnOffParam(AddDeviceDBKNXObjectsTmp, addObj, strDefaultGroupAddress);

                //percent
                if (AddDeviceDBKNXObjectsTmp.spk == "curtain.trietex" || AddDeviceDBKNXObjectsTmp.spk == "curtain.roller")
                    addObj = AddDefaultAddr("percent", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("ac") || AddDeviceDBKNXObjectsTmp.spk == "hvac.ac" || AddDeviceDBKNXObjectsTmp.spk == "hvac.cac")
            {
                //on_off	switch	1位		
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // The air-conditioner branch takes any spk starting with "ac" plus exactly hvac.ac
                // and hvac.cac. Its on_off address gets the same four entries as a light. From the
                // mode address on, the sixth argument is true for every entry in this branch.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, true, strDefaultGroupAddress, false, "1byte", "1");

                //mode	mode	1字节		
                addObj = AddDefaultAddr("mode", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Mode values are not sequential: cool 3, heat 1, fan 9, auto 0, dry 14. The
                // true-flag group below repeats the same numbers and must be kept in step with
                // this one.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "cool", addObj, false, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "heat", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "fan", addObj, false, strDefaultGroupAddress, true, "1byte", "9");
                // hvac.cac gets only cool, heat and fan. Auto and dry are skipped in both the
                // false and the true group.
                if (AddDeviceDBKNXObjectsTmp.spk != "hvac.cac")
                {
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "dry", addObj, false, strDefaultGroupAddress, true, "1byte", "14");
                }

                // True-flag copies of the modes above, same names and values, with the same
                // hvac.cac exclusion.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "cool", addObj, true, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "heat", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "fan", addObj, true, strDefaultGroupAddress, true, "1byte", "9");
                if (AddDeviceDBKNXObjectsTmp.spk != "hvac.cac")
                {
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "dry", addObj, true, strDefaultGroupAddress, true, "1byte", "14");
                }

                //wind_spd	风速	1字节		
                if (AddDeviceDBKNXObjectsTmp.spk != "hvac.cac")
                {
                    // The fan-speed address is skipped for hvac.cac. Here high is 3 and low is 1,
                    // the reverse of the air-fresh fan table further down, so the two tables
                    // cannot be shared.
                    addObj = AddDefaultAddr("fan", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "high", addObj, false, strDefaultGroupAddress, true, "1byte", "3");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "medium", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "low", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "high", addObj, true, strDefaultGroupAddress, true, "1byte", "3");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "medium", addObj, true, strDefaultGroupAddress, true, "1byte", "2");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "low", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                }

                // Extra fan speeds come from the gateway's sid list. If an entry has the same sid
                // as the device and its "fan" attribute lists "lower" or "higher" among its
                // enumerations, those values are added as 4 and 5. With no matching sid, or no fan
                // attribute, nothing is added. Example: enumerations holding only "higher" add two
                // higher entries, value 5, first with the flag false and then true.
                if (GateWayCommonTmp.SidLists.objects.Where(p => p.sid == AddDeviceDBKNXObjectsTmp.sid).Count() > 0)
                {
                    // The Count check above guarantees a match, so FirstOrDefault does not return
                    // null here. With duplicate sids the first one wins.
                    GateWayCommon.sidObject sd = GateWayCommonTmp.SidLists.objects.Where(p => p.sid == AddDeviceDBKNXObjectsTmp.sid).FirstOrDefault();
                    if (sd.attributes.Where(p=>p.key=="fan").Count()>0)
                    {
                        // As with the sid, the count check guarantees a fan attribute, and only
                        // the first one with that key is read.
                        UploadProjectInfoToClound.Function fn = sd.attributes.Where(p => p.key == "fan").FirstOrDefault();
                        // These entries go onto whatever addObj holds at this point. For most
                        // types that is the fan address, but hvac.cac skipped the fan block, so
                        // for it addObj is still the mode address. Moving this block or the fan
                        // block changes where the entries land.
                        if (fn.enumerations.Where(p => p.value == "lower").Count() > 0)
                        {
                            AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lower", addObj, false, strDefaultGroupAddress, true, "1byte", "4");
                            AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lower", addObj, true, strDefaultGroupAddress, true, "1byte", "4");
                        }
                        if (fn.enumerations.Where(p => p.value == "higher").Count() > 0)
                        {
                            AddDefaultParam(AddDeviceDBKNXObjectsTmp, "higher", addObj, false, strDefaultGroupAddress, true, "1byte", "5");
                            AddDefaultParam(AddDeviceDBKNXObjectsTmp, "higher", addObj, true, strDefaultGroupAddress, true, "1byte", "5");
                        }
                    }
                }

                //wind_dir	风向	1字节		
                addObj = AddDefaultAddr("swing", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Swing values are up_down 0, left_right 1 and stop 2, each added with both flag
                // values.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up_down", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "left_right", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up_down", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "left_right", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", addObj, true, strDefaultGroupAddress, true, "1byte", "2");


                // set_temp_step gets only the false-flag entries, up 0 and down 1, with no
                // true-flag copies.
                addObj = AddDefaultAddr("set_temp_step", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "down", addObj, false, strDefaultGroupAddress, true, "1byte", "1");

                //set_temp	设置温度	2字节		
                addObj = AddDefaultAddr("set_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //room_temp	室内温度	2字节		读
                addObj = AddDefaultAddr("room_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                // The set_temp and room_temp addresses above are bare, with no values. The lock
                // address with unlock 0, lock_all 1 and lock_except_switch 2 is skipped for
                // hvac.cac. That type therefore ends with on_off, mode, swing, set_temp_step,
                // set_temp and room_temp.
                if (AddDeviceDBKNXObjectsTmp.spk != "hvac.cac")
                {
                    addObj = AddDefaultAddr("lock", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "unlock", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_all", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_except_switch", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "unlock", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_all", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_except_switch", addObj, true, strDefaultGroupAddress, true, "1byte", "2");
                }

            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("floorHeat") || AddDeviceDBKNXObjectsTmp.spk == "hvac.floorHeat")
            {
                //on_off	开关	1字节		读写
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Floor heating takes a spk starting with "floorHeat" or exactly hvac.floorHeat,
                // and its on_off entries follow the light pattern. Unlike the AC branch, the lock
                // address is added for every floor-heat type.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, true, strDefaultGroupAddress, false, "1byte", "1");


                //	mode	模式
                addObj = AddDefaultAddr("mode", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Floor-heat modes run 0 to 4 in order: day, night, away, normal, timer.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "day", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "night", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "away", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "normal", addObj, false, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", addObj, false, strDefaultGroupAddress, true, "1byte", "4");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "day", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "night", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "away", addObj, true, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "normal", addObj, true, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", addObj, true, strDefaultGroupAddress, true, "1byte", "4");

                //set_temp_step	更新温度步幅
                addObj = AddDefaultAddr("set_temp_step", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // As in the AC branch, set_temp_step only gets the false-flag up 0 and down 1.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "down", addObj, false, strDefaultGroupAddress, true, "1byte", "1");

                //set_temp	温度设定
                addObj = AddDefaultAddr("set_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // set_temp values come from a floor-heat helper, not AddDefaultParam. The
                // room_temp address that follows is bare.
                ReSetFHSet_TempParm(AddDeviceDBKNXObjectsTmp, addObj, strDefaultGroupAddress);
                //room_temp	室内温度
                addObj = AddDefaultAddr("room_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //lock	设备锁定
                addObj = AddDefaultAddr("lock", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Lock values match the AC table: unlock 0, lock_all 1, lock_except_switch 2, with
                // both flag values.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "unlock", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_all", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_except_switch", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "unlock", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_all", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "lock_except_switch", addObj, true, strDefaultGroupAddress, true, "1byte", "2");


            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("airFresh") || AddDeviceDBKNXObjectsTmp.spk == "hvac.airFresh" || AddDeviceDBKNXObjectsTmp.spk == "hvac.airFresh.altevo")
            {
                //on_off	开关	1字节		
                GateWayCommon.Addr_listNew addObj = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Air-fresh units match a spk starting with "airFresh" or exactly hvac.airFresh or
                // hvac.airFresh.altevo. Their on_off entries follow the light pattern.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, false, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", addObj, true, strDefaultGroupAddress, false, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", addObj, true, strDefaultGroupAddress, false, "1byte", "1");

                //mode	模式	1字节		
                addObj = AddDefaultAddr("mode", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Air-fresh modes are auto 0, manual 1, timer 2 and smart 3.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "manual", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "smart", addObj, false, strDefaultGroupAddress, true, "1byte", "3");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "manual", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "timer", addObj, true, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "smart", addObj, true, strDefaultGroupAddress, true, "1byte", "3");

                //fan	风速控制	1字节	
                addObj = AddDefaultAddr("fan", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Fan speeds here are auto 0, high 1, medium 2, low 3 and stop 4, while the AC
                // table uses high 3 and low 1. The six addresses after this block are bare, with
                // no values: pm25, co2, tvoc, humidity, indoor_temp and outdoor_temp.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "high", addObj, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "medium", addObj, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "low", addObj, false, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", addObj, false, strDefaultGroupAddress, true, "1byte", "4");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "auto", addObj, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "high", addObj, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "medium", addObj, true, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "low", addObj, true, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "stop", addObj, true, strDefaultGroupAddress, true, "1byte", "4");


                //pm25	pm25	2字节		
                addObj = AddDefaultAddr("pm25", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //co2	二氧化碳	2字节		
                addObj = AddDefaultAddr("co2", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //tvoc	tvoc	2字节		
                addObj = AddDefaultAddr("tvoc", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //humidity	室内湿度	2字节		
                addObj = AddDefaultAddr("humidity", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //indoor_temp	室内温度	2字节		
                addObj = AddDefaultAddr("indoor_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //outdoor_temp	室外温度	2字节		
                addObj = AddDefaultAddr("outdoor_temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("music") || AddDeviceDBKNXObjectsTmp.spk == "av.music") 
            {
                //on_off	on_off	1字节		
                GateWayCommon.Addr_listNew on_off = AddDefaultAddr("on_off", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Music on_off differs from the other on_off addresses: size "1bit", on 1 and off
                // 0, and the sixth argument true. Each music address is kept in its own named
                // local rather than a reused addObj.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", on_off, false, strDefaultGroupAddress, true, "1bit", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", on_off, false, strDefaultGroupAddress, true, "1bit", "0");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "on", on_off, true, strDefaultGroupAddress, true, "1bit", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "off", on_off, true, strDefaultGroupAddress, true, "1bit", "0");

                //mode	mode	1字节		
                GateWayCommon.Addr_listNew mode = AddDefaultAddr("mode", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Play modes run 0 to 4: single, single_cycle, order, list_cycle, random.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "single", mode, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "single_cycle", mode, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "order", mode, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "list_cycle", mode, false, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "random", mode, false, strDefaultGroupAddress, true, "1byte", "4");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "single", mode, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "single_cycle", mode, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "order", mode, true, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "list_cycle", mode, true, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "random", mode, true, strDefaultGroupAddress, true, "1byte", "4");

                //source	source	1字节		
                GateWayCommon.Addr_listNew source = AddDefaultAddr("source", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // Sources run 0 to 4: sdcard, audio_in, ftp, radio, bluetooth.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "sdcard", source, false, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "audio_in", source, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "ftp", source, false, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "radio", source, false, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "bluetooth", source, false, strDefaultGroupAddress, true, "1byte", "4");

                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "sdcard", source, true, strDefaultGroupAddress, true, "1byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "audio_in", source, true, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "ftp", source, true, strDefaultGroupAddress, true, "1byte", "2");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "radio", source, true, strDefaultGroupAddress, true, "1byte", "3");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "bluetooth", source, true, strDefaultGroupAddress, true, "1byte", "4");

                //volume_step	调节音量步长
                GateWayCommon.Addr_listNew volume_step = AddDefaultAddr("volume_step", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // The step addresses volume_step, volume_level_step and song_step all map up to 1
                // and down to 0. That is the reverse of the set_temp_step tables above, and like
                // them they get only false-flag entries. The volume address created between them
                // is bare.
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up", volume_step, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "down", volume_step, false, strDefaultGroupAddress, true, "1byte", "0");

                //volume_level_step	调节音量等级
                GateWayCommon.Addr_listNew volume_level_step = AddDefaultAddr("volume_level_step", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up", volume_level_step, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "down", volume_level_step, false, strDefaultGroupAddress, true, "1byte", "0");

                //volume	音量	1字节		
                GateWayCommon.Addr_listNew volume = AddDefaultAddr("volume", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                //song_step	切换歌曲
                GateWayCommon.Addr_listNew song_step = AddDefaultAddr("song_step", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "up", song_step, false, strDefaultGroupAddress, true, "1byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "down", song_step, false, strDefaultGroupAddress, true, "1byte", "0");

                //song_name	歌曲名
                GateWayCommon.Addr_listNew song_name = AddDefaultAddr("song_name", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                // song_name is the only address in this method whose type is changed after
                // creation, to "2". Its three entries use size "14byte" with values 0, 1 and 2.
                // The playlist_name and song_time addresses after it are bare.
                song_name.type = "2";
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "song_name_1", song_name, false, strDefaultGroupAddress, true, "14byte", "0");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "song_name_2", song_name, false, strDefaultGroupAddress, true, "14byte", "1");
                AddDefaultParam(AddDeviceDBKNXObjectsTmp, "song_name_3", song_name, false, strDefaultGroupAddress, true, "14byte", "2");

                //playlist_name	歌单名
                GateWayCommon.Addr_listNew playlist_name = AddDefaultAddr("playlist_name", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //song_time	歌曲时长
                GateWayCommon.Addr_listNew song_time = AddDefaultAddr("song_time", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
            }
            else if (AddDeviceDBKNXObjectsTmp.spk == "energy.electric")
            {
                //power		
                GateWayCommon.Addr_listNew power = AddDefaultAddr("power", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //active_power	功率		
                GateWayCommon.Addr_listNew active_power = AddDefaultAddr("active_power", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //voltage	当前电压		
                GateWayCommon.Addr_listNew voltage = AddDefaultAddr("voltage", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //current	当前电流		
                GateWayCommon.Addr_listNew current = AddDefaultAddr("current", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //temp	温度		
                GateWayCommon.Addr_listNew temp = AddDefaultAddr("temp", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                //total_electricity	耗电量
                GateWayCommon.Addr_listNew total_electricity = AddDefaultAddr("total_electricity", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
            }
            else if (AddDeviceDBKNXObjectsTmp.spk.StartsWith("sensor"))
            {
                // Sensor sub-types are read from the spk parameter. The first chain adds
                // type-specific inputs, and at most one of its three branches runs. megahealth.zg
                // gets action_state, count and roll. The seventeen listed types get an enable
                // address. sensor.environment gets bare co2, pm25, humidity, temperature and tvoc
                // addresses.
                if (spk == "sensor.megahealth.zg")
                {
                    //action_state		
                    GateWayCommon.Addr_listNew action_state = AddDefaultAddr("action_state", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //count		
                    GateWayCommon.Addr_listNew count = AddDefaultAddr("count", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //roll		
                    GateWayCommon.Addr_listNew roll = AddDefaultAddr("roll", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                }
                else if (spk == "sensor.pir" || spk == "sensor.ultrasonic" || spk == "sensor.duishe" || spk == "sensor.shanlan" || spk == "sensor.temperature" ||
                    spk == "sensor.humidity" || spk == "sensor.light" || spk == "sensor.tvoc" || spk == "sensor.pm25" || spk == "sensor.co2" || spk == "sensor.smoke" ||
                spk == "sensor.dryContact" || spk == "sensor.help" || spk== "sensor.water" || spk== "sensor.gas" || spk == "sensor.doorwindow"||spk=="sensor.megahealth" )
                {
                    //enable	enable	1字节		
                    GateWayCommon.Addr_listNew enable = AddDefaultAddr("enable", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    // enable follows the light on/off pattern: true and false, both value "1",
                    // each added with both flag values.
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "true", enable, false, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "false", enable, false, strDefaultGroupAddress, false, "1byte", "1");

                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "true", enable, true, strDefaultGroupAddress, false, "1byte", "1");
                    AddDefaultParam(AddDeviceDBKNXObjectsTmp, "false", enable, true, strDefaultGroupAddress, false, "1byte", "1");
                }
                else if (spk == "sensor.environment")
                {
                    //co2		
                    GateWayCommon.Addr_listNew co2 = AddDefaultAddr("co2", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //pm25	pm25	2字节		
                    GateWayCommon.Addr_listNew pm25 = AddDefaultAddr("pm25", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //humidity		
                    GateWayCommon.Addr_listNew humidity = AddDefaultAddr("humidity", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //temperature	2字节		
                    GateWayCommon.Addr_listNew temperature = AddDefaultAddr("temperature", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                    //tvoc
                    GateWayCommon.Addr_listNew tvoc = AddDefaultAddr("tvoc", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                }

                // This second chain is a separate if, so it runs after the first and adds to it.
                // Example: sensor.pir gets enable from the first chain and then status here, and
                // sensor.temperature gets enable then value. sensor.environment and
                // sensor.megahealth.zg match nothing here and keep only their first-chain
                // addresses.
                if (spk == "sensor.pir" || spk == "sensor.ultrasonic" || spk == "sensor.duishe" || spk == "sensor.shanlan" || spk == "sensor.smoke" || spk == "sensor.help" ||
                  spk == "sensor.water" || spk == "sensor.gas" || spk == "sensor.dryContact" || spk == "sensor.doorwindow")
                {
                    //status
                    GateWayCommon.Addr_listNew status = AddDefaultAddr("status", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                }
                else if (spk== "sensor.temperature" || spk == "sensor.humidity" || spk == "sensor.light" || spk == "sensor.tvoc" || spk == "sensor.pm25" || spk == "sensor.co2")
                {
                    GateWayCommon.Addr_listNew value;
                    // value is a bare address with nothing attached, shared by the six
                    // reading-type sensors listed above.
                    value = AddDefaultAddr("value", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                }
                else if (spk == "sensor.megahealth")
                {
                    // sensor.megahealth, after its enable address, gets six bare addresses in this
                    // order: people_num, people_id, people_status, then the x, y and z
                    // coordinates.
                    GateWayCommon.Addr_listNew people_num;
                    GateWayCommon.Addr_listNew people_id;
                    GateWayCommon.Addr_listNew people_status;
                    GateWayCommon.Addr_listNew x_coordinate;
                    GateWayCommon.Addr_listNew y_coordinate;
                    GateWayCommon.Addr_listNew z_coordinate;
                    people_num = AddDefaultAddr("people_num", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    people_id = AddDefaultAddr("people_id", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    people_status = AddDefaultAddr("people_status", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    x_coordinate = AddDefaultAddr("x_coordinate", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    y_coordinate = AddDefaultAddr("y_coordinate", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);
                    z_coordinate = AddDefaultAddr("z_coordinate", strDefaultGroupAddress, AddDeviceDBKNXObjectsTmp);

                }
            }
        }
        
    }
}

/*
 * Checks how function-level types report changes. It covers which setters raise events, which
 * event signature each type uses, and which calls stay silent. It also checks that SensorInfo
 * keeps its address and JSON mark through a JSON round trip. Each test subscribes before changing
 * anything and collects the property names it sees.
 */
using System;
using System.Collections.Generic;
using DeviceCommon;
using Newtonsoft.Json;
using Xunit;

namespace EvtaLia5.Tests
{
    public class FunctionTypesTests
    {
        [Fact]
        public void LightRelay_setter_raises_function_event_with_property_name()
        {
            // LightDeviceBasic/DMX forward FunctionBasic events as prefix + name.
            var relay = new LightRelay(Guid.NewGuid(), Guid.NewGuid());
            var names = new List<string>();
            // Three-argument handler: sender, value, then the plain property name.
            relay.PropertyChanged += (o, v, n) => names.Add(n);
            relay.ExceedloadLimit = 7;
            relay.ZoneID = 2;
            // Names arrive in the order the properties were assigned.
            Assert.Equal(new[] { "ExceedloadLimit", "ZoneID" }, names);
        }

        [Fact]
        public void SetHotelChnAsNormal_clears_all_hotel_marks()
        {
            // HotelHost.CheckLightChannelCombinationInfo only sets marks after this reset.
            var light = new LightBasic(Guid.NewGuid(), Guid.NewGuid()) { isCombineAsAC = true, isCombineAsCurtain = true, isFanChannel = true, isDoorbellChannel = true };
            // One call clears all four marks whatever they held.
            light.SetHotelChnAsNormal();
            Assert.False(light.isCombineAsAC || light.isCombineAsCurtain || light.isFanChannel || light.isDoorbellChannel);
        }

        [Fact]
        public void SensorInfo_manual_address_is_silent_but_setters_notify()
        {
            // Reads use SetSubnetIDAndDeviceIDManual; DryContact forwards the other changes.
            var info = new PanelAC.SensorInfo(Guid.NewGuid());
            var names = new List<string>();
            // SensorInfo raises the standard PropertyChangedEventHandler with its event args,
            // unlike the three-argument delegate used by the other types.
            info.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            // The manual setter stores SubnetID and DeviceID without raising an event, so filling
            // them from a read reports no change.
            info.SetSubnetIDAndDeviceIDManual(1, 20);
            Assert.Empty(names);
            info.Enable = 1;
            Assert.Equal(new[] { "Enable" }, names);
            // The silent setter still stored both values.
            Assert.Equal(1, info.SubnetID);
            Assert.Equal(20, info.DeviceID);
        }

        [Fact]
        public void FreshAirUVConfig_notifies_through_ACSlaveInfo()
        {
            var uv = new PanelFreshAir.FreshAirUVConfig(Guid.NewGuid());
            string name = null;
            // Only the last name seen is kept; one assignment gives one name.
            uv.PropertyChanged += (s, e) => name = e.PropertyName;
            uv.SwitchUV = 1;
            Assert.Equal("SwitchUV", name);
        }

        [Fact]
        public void SensorInfo_json_round_trip_keeps_address_and_mark()
        {
            var info = new PanelAC.SensorInfo(Guid.NewGuid()) { ChannelID = 3 };
            info.SetSubnetIDAndDeviceIDManual(1, 20);
            string json = JsonConvert.SerializeObject(info);
            // The serialised text carries a _SensorInfoJsonMark field with the value "SensorInfo".
            Assert.Contains("\"_SensorInfoJsonMark\":\"SensorInfo\"", json);
            var back = JsonConvert.DeserializeObject<PanelAC.SensorInfo>(json);
            // SubnetID, DeviceID and ChannelID are bytes, so they compare as the one array 1, 20,
            // 3.
            Assert.Equal(new byte[] { 1, 20, 3 }, new[] { back.SubnetID, back.DeviceID, back.ChannelID });
        }

        [Fact]
        public void FanChannelConfig_replace_notifies_and_add_is_silent()
        {
            // Same rule as CurtainChannel.HotelHostCurtainChannelConfig.
            var fan = new FanFunctionBasic(Guid.NewGuid(), Guid.NewGuid());
            var names = new List<string>();
            fan.PropertyChanged += (o, v, n) => names.Add(n);
            // Add appends without an event; only replacing an element through the indexer raises
            // one, named after the whole list.
            fan.HotelHostFanChannelConfig.Add(1);
            Assert.Empty(names);
            fan.HotelHostFanChannelConfig[0] = 2;
            Assert.Equal(new[] { "HotelHostFanChannelConfig" }, names);
        }

        [Fact]
        public void HotelHostOwnerLogic_raises_three_argument_event()
        {
            // HotelHost subscribes with a FunctionBasic.PropertyChangeDelegate handler.
            var logic = new HotelHostOwnerLogic();
            object sender = null; string name = null;
            logic.PropertyChanged += (o, v, n) => { sender = o; name = n; };
            logic.Enable = 1;
            // The sender is the logic object itself.
            Assert.Same(logic, sender);
            Assert.Equal("Enable", name);
        }

    }
}

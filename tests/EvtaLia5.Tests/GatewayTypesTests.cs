/*
 * Checks the gateway data classes nested in GateWayCommon. The checks cover JSON reading of logic
 * lists and the lists that new logic and security objects create for themselves. They also cover
 * how the receive handler treats a logic fetched more than once, the dimmers built from a
 * base-info byte block, the choice of a project's gateway when none is master, and the save flags
 * of gateWayOid across a JSON round trip. Each test builds its own objects. Only the dimmer test
 * touches shared state, the static language list, and loads it only when it is empty.
 */
using System;
using System.Linq;
using CommonUserControl;
using DeviceCommon;
using Newtonsoft.Json;
using Xunit;

namespace EvtaLia5.Tests
{
    public class GatewayTypesTests
    {
        [Fact]
        public void LogicAndSecurityObjectsKeepTheGatewayJsonShape()
        {
            // The payload uses the gateway's snake_case keys and string values, apart from
            // gatewayId, which is a JSON number and must come back as the long 42.
            string json = "{\"id\":\"7\",\"time_stamp\":\"1\",\"objects\":[{\"sid\":\"s1\",\"enable\":\"true\",\"relation\":\"or\",\"gatewayId\":42," +
                "\"cycle\":{\"type\":\"week\",\"value\":[\"1\",\"3\"]}," +
                "\"input\":[{\"sid\":\"a\",\"condition_type\":\"status\",\"condition\":[{\"key\":\"on_off\",\"comparator\":\"=\",\"value\":\"on\",\"data_type\":\"string\"}]}]," +
                "\"output\":[{\"sid\":\"b\",\"target_type\":\"0\",\"status\":[{\"key\":\"brightness\",\"value\":\"50\"}]}]}]}";

            var list = JsonConvert.DeserializeObject<GateWayCommon.logicResponse>(json);
            var logic = list.objects[0];
            Assert.Equal(42L, logic.gatewayId);
            Assert.Equal("on_off", logic.input[0].condition[0].key);
            Assert.Equal("50", logic.output[0].status[0].value);
            Assert.Equal(new[] { "1", "3" }, logic.cycle.value);

            // A new logic (as the list topic creates) can take inputs and cycle values at once.
            var fresh = new GateWayCommon.LogicObject();
            // The cycle value list, the input list and each input's condition list are used
            // without being assigned first, so the constructors must create them; otherwise these
            // lines throw NullReferenceException.
            fresh.cycle.value.Add("1");
            fresh.input.Add(new GateWayCommon.LogicInput());
            fresh.input[0].condition.Add(new GateWayCommon.InputFunction { key = "k" });
            Assert.Equal("k", fresh.input[0].condition[0].key);

            // Security inputs keep their bypass through a project save (SaveSecurityBypassSetting casts them).
            var security = new GateWayCommon.SecurityObject { sid = "x" };
            security.input.Add(new GateWayCommon.SecurityInput { sid = "in", bypass = "true" });
            // Serializes and reads back as the same class, so bypass must be a serialized member
            // of SecurityInput.
            var back = JsonConvert.DeserializeObject<GateWayCommon.SecurityObject>(JsonConvert.SerializeObject(security));
            Assert.Equal("true", back.input[0].bypass);
        }

        [Fact]
        public void FetchingTheSameLogicTwiceKeepsItsCycleValuesAndOutputsOnce()
        {
            string json = "{\"id\":\"7\",\"time_stamp\":\"1\",\"objects\":[{\"sid\":\"s1\",\"enable\":\"true\",\"relation\":\"or\",\"gatewayId\":42," +
                "\"cycle\":{\"type\":\"week\",\"value\":[\"1\",\"3\"]}," +
                "\"output\":[{\"sid\":\"b\",\"target_type\":\"0\",\"status\":[{\"key\":\"brightness\",\"value\":\"50\"}]}]}]}";
            var gateway = new GateWayCommon();
            // The list topic puts the logic into LogicResponse. The single-logic topic then
            // arrives twice with the same payload. The asserts need one logic whose cycle values
            // are still ["1","3"] and which has one output, so a repeated fetch must not append a
            // second copy.
            GateWayCommon.Gateway_receiveEvent(gateway, GateWayCommon.getLogicListTopic, json);
            GateWayCommon.Gateway_receiveEvent(gateway, GateWayCommon.getLogicTopic, json);
            GateWayCommon.Gateway_receiveEvent(gateway, GateWayCommon.getLogicTopic, json);

            var logic = Assert.Single(gateway.LogicResponse.objects);
            Assert.Equal(new[] { "1", "3" }, logic.cycle.value);
            Assert.Equal("b", Assert.Single(logic.output).sid);
        }

        [Fact]
        public void ADimmerBlockOfThreeChannelsGivesThreeDimmers()
        {
            // The language list is static and loaded once per process, here only when no earlier
            // test filled it.
            if (ControlCommonCscont.myLanguageList.Count == 0) LoadControlsText.LoadLanguageListFormDatabase();
            var gateway = new GateWayCommon();
            // 52 bytes: the block read starts at offset 47, with the type in bytes 47 and 48, the
            // channel count in byte 49 and two zero bytes after it.
            var info = new byte[47 + 3 + 2];
            info[47] = 1; info[48] = 0; info[49] = 3; // ID type 1/0: dimmer, 3 channels
            gateway.CheckMGWSIPDBaseInfo(info);
            // Three channels must give three dimmers with LoopIDs numbered from 1, not from 0.
            Assert.Equal(new[] { 1, 2, 3 }, gateway.myBaseLightList.OfType<LightDimmer>().Select(d => d.LoopID));
        }

        [Fact]
        public void WithTwoGatewaysAndNoMasterTheFirstIsTheProjectsGateway()
        {
            var project = new ProjectStruct();
            var first = new GateWayCommon { DeviceGuid = Guid.NewGuid() };
            project.myDeviceList.Add(first);
            project.myDeviceList.Add(new GateWayCommon { DeviceGuid = Guid.NewGuid() });
            // Neither gateway is marked master, so the first one added to myDeviceList is
            // expected; Assert.Same compares references, not values.
            Assert.Same(first, CommonFunction.GetProjectMasterGateway(project));
        }

        [Fact]
        public void ChangingAGatewaySettingMarksItForSavingAndTheMarkSurvivesAProjectRoundTrip()
        {
            var oid = new GateWayCommon.gateWayOid();
            oid.ip_address = "127.0.0.1";
            oid.dhcp = "false";
            oid.isSavedhcp = false; // as after reading it from the gateway

            // ip_address is only assigned, yet its flag is expected to be true after the round
            // trip, while isSavedhcp, cleared by hand, stays false. Setting a value must therefore
            // set its flag, and the flags must be written to JSON.
            var back = JsonConvert.DeserializeObject<GateWayCommon.gateWayOid>(JsonConvert.SerializeObject(oid));
            Assert.True(back.isSaveip_address);
            Assert.False(back.isSavedhcp);
            Assert.Equal("127.0.0.1", back.ip_address);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using DeviceCommon;
using Newtonsoft.Json;
using Xunit;

namespace EvtaLia5.Tests
{
    public class InfraTests
    {
        [Fact]
        public void DeviceConvertRestoresTheConcreteDeviceAndFunctionClasses()
        {
            var devices = new List<DeviceBasic> { new DMX(), new AirkitSensor(), new CurtainModule() };
            string json = JsonConvert.SerializeObject(devices);
            var back = JsonConvert.DeserializeObject<List<DeviceBasic>>(json, new DeviceConvert.DeviceBasicConverter(), new DeviceConvert.FunctionBasicConverter(), new DeviceConvert.LinkGatewayGroupAddressConverter());
            Assert.Equal(new[] { typeof(DMX), typeof(AirkitSensor), typeof(CurtainModule) }, back.ConvertAll(d => d.GetType()));

            var functions = new List<FunctionBasic> { new CurtainChannel(Guid.NewGuid(), Guid.NewGuid()), new LightBasic() };
            var fback = JsonConvert.DeserializeObject<List<FunctionBasic>>(JsonConvert.SerializeObject(functions), new DeviceConvert.FunctionBasicConverter());
            Assert.IsType<CurtainChannel>(fback[0]);
            Assert.IsType<LightBasic>(fback[1]);
            Assert.Equal(functions[0].FunctionGuid, fback[0].FunctionGuid);
        }

        [Fact]
        public void SendAndWaitResendsCsConstReplytimesTimesThenFails()
        {
            int oldTimes = CsConst.replytimes, oldSpan = CsConst.replySpanTimes;
            bool oldCapture = CsConst.MyBlnCapture;
            try
            {
                CsConst.replytimes = 2;
                CsConst.replySpanTimes = 50;
                CsConst.MyBlnCapture = true;
                int before = UDPReceive.CaptureList.Count;
                byte[] buf = new byte[1];
                var watch = Stopwatch.StartNew();
                bool ok = HDLUDP.AddBufToSndList(ref buf, 0x000E, 1, 250, false, false, true, false, "", null);
                watch.Stop();
                Assert.False(ok);
                Assert.Equal(2, UDPReceive.CaptureList.Count - before); // each send is captured once
                Assert.InRange(watch.ElapsedMilliseconds, 90, 2000);
            }
            finally
            {
                CsConst.replytimes = oldTimes;
                CsConst.replySpanTimes = oldSpan;
                CsConst.MyBlnCapture = oldCapture;
            }
        }

        [Fact]
        public void ControlTargetTypeConversionRoundTripsAndEmptyTargetsAreInvalid()
        {
            var target = new ControlTargets(Guid.NewGuid(), Guid.Empty);
            target.SetSubnetIDAndDeviceID(1, 20, null);
            Assert.Equal(1, target.SubnetID);
            Assert.Equal(20, target.DeviceID);
            Assert.False(target.isValidTarget);
            target.Type = ControlTargets.ChangeTypeAsPanelType(5);
            Assert.True(target.isValidTarget);
            Assert.Equal(5, ControlTargets.GetValueAfterChangeType(target.Type));
            Assert.Equal((byte)ControlTargets.ACPanelControlTargetType.Mode, CsConst.ArayACPanelControlTargetType[3]);
        }

        [Fact]
        public void ProjectFileEncryptionRoundTripsAndForeignBytesComeBackAsText()
        {
            string text = "{\"myCompanyProjectTypeEnum\":1}";
            Assert.Equal(text, DesEncrypt.Decrypt(DesEncrypt.Encrypt(text), "x"));
            Assert.Equal("raw", DesEncrypt.Decrypt(new byte[] { 1, 2, 3 }, "raw"));
        }

        [Fact]
        public void ZoneFullNameJoinsParents()
        {
            var project = new ProjectStruct();
            var floor = new BuildingStruct { Room = "Floor1", Level = 0, roomType = RoomType.FLOOR };
            var room = new BuildingStruct { Room = "Kitchen", Level = 1, ParentGuid = floor.BuildingGuid };
            project.myBuildingList.Add(floor);
            project.myBuildingList.Add(room);
            Assert.Equal("Floor1-Kitchen", BuildingStruct.GetZoneAllName(room, project));
        }
    }
}

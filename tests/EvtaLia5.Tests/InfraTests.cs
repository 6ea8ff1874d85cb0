/*
 * Collects separate checks of shared infrastructure. They cover the polymorphic JSON converters
 * for devices and functions, the UDP send-and-wait retries and timing, control-target type
 * conversion, a bit helper, the air-conditioner scene values, the panel control hint text, project
 * saving, loading and file encryption, and zone names. Several tests change statics on CsConst or
 * the company and project lists and restore them in finally blocks, so a failing assert does not
 * leak its settings into later tests. File-based tests work under fresh GUID or temporary paths
 * and delete what they made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CommonUserControl;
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
            // Three different DeviceBasic subclasses. The converters are given only when reading,
            // and the assert needs each element back as its concrete class, in the same order.
            var devices = new List<DeviceBasic> { new DMX(), new AirkitSensor(), new CurtainModule() };
            string json = JsonConvert.SerializeObject(devices);
            var back = JsonConvert.DeserializeObject<List<DeviceBasic>>(json, new DeviceConvert.DeviceBasicConverter(), new DeviceConvert.FunctionBasicConverter(), new DeviceConvert.LinkGatewayGroupAddressConverter());
            Assert.Equal(new[] { typeof(DMX), typeof(AirkitSensor), typeof(CurtainModule) }, back.ConvertAll(d => d.GetType()));

            var functions = new List<FunctionBasic> { new CurtainChannel(Guid.NewGuid(), Guid.NewGuid()), new LightBasic() };
            var fback = JsonConvert.DeserializeObject<List<FunctionBasic>>(JsonConvert.SerializeObject(functions), new DeviceConvert.FunctionBasicConverter());
            Assert.IsType<CurtainChannel>(fback[0]);
            Assert.IsType<LightBasic>(fback[1]);
            // The guid given to the CurtainChannel constructor must survive the round trip as
            // FunctionGuid.
            Assert.Equal(functions[0].FunctionGuid, fback[0].FunctionGuid);
        }

        [Fact]
        public void SendAndWaitResendsCsConstReplytimesTimesThenFails()
        {
            // The three statics are saved first, so the finally block can put them back even when
            // an assert throws.
            int oldTimes = CsConst.replytimes, oldSpan = CsConst.replySpanTimes;
            bool oldCapture = CsConst.MyBlnCapture;
            try
            {
                // Two tries, 50 ms each, with capture on so every send is recorded in
                // UDPReceive.CaptureList.
                CsConst.replytimes = 2;
                CsConst.replySpanTimes = 50;
                CsConst.MyBlnCapture = true;
                int before = UDPReceive.CaptureList.Count;
                byte[] buf = new byte[1];
                var watch = Stopwatch.StartNew();
                // Nothing answers this send, so the call must return false once both tries are
                // used up.
                bool ok = HDLUDP.AddBufToSndList(ref buf, 0x000E, 1, 250, false, false, true, false, "", null);
                watch.Stop();
                Assert.False(ok);
                Assert.Equal(2, UDPReceive.CaptureList.Count - before); // each send is captured once
                // Two 50 ms waits give about 100 ms; 90 leaves room for timer granularity, and
                // 2000 catches a wait that ignores replySpanTimes.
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
            // A target with a fresh guid and Guid.Empty as its second guid.
            var target = new ControlTargets(Guid.NewGuid(), Guid.Empty);
            target.SetSubnetIDAndDeviceID(1, 20, null);
            Assert.Equal(1, target.SubnetID);
            Assert.Equal(20, target.DeviceID);
            // Subnet 1 and device 20 alone do not make a target valid; it only becomes valid once
            // a Type is set.
            Assert.False(target.isValidTarget);
            target.Type = ControlTargets.ChangeTypeAsPanelType(5);
            Assert.True(target.isValidTarget);
            // GetValueAfterChangeType must undo ChangeTypeAsPanelType, so 5 goes in and 5 comes
            // out.
            Assert.Equal(5, ControlTargets.GetValueAfterChangeType(target.Type));
            // Entry 3 of the table is the Mode type. The scene test below reads its parameters by
            // this position.
            Assert.Equal((byte)ControlTargets.ACPanelControlTargetType.Mode, CsConst.ArayACPanelControlTargetType[3]);
        }

        [Fact]
        public void ClearingABitKeepsTheOtherBitsOfAnInt()
        {
            // 0x12345 ends in binary 0101. Clearing bit 0 gives 0100, which is 0x12344, and the
            // bits above 16 stay, so the helper works on a full int.
            Assert.Equal(0x12344, CommonFunction.ClearBit(0x12345, 0));
        }

        [Fact]
        public void AnAirConditionerSceneUploadsItsFanSpeedAndModeFromTheirOwnBytes()
        {
            // parameters by the position of the control type in CsConst.ArayACPanelControlTargetType: fan 3 (low), mode 1 (heat)
            byte[] param = { 0, 0, 3, 1 };
            var ac = new GateWayCommon.sidObject { spk = "ac.standard" };
            var fan = new GateWayCommon.statusObj();
            var mode = new GateWayCommon.statusObj();
            // Both calls get the same parameter array, and the function key decides which byte is
            // read. A mix-up would give the fan the mode byte, 1, instead of 3.
            CommonFunction.SetSceneFunctionValue(ac, "", new UploadProjectInfoToClound.Function { key = "fan" }, fan, ControlTargets.TargetValueEnum.ON, true, 0, 0, param);
            CommonFunction.SetSceneFunctionValue(ac, "", new UploadProjectInfoToClound.Function { key = "mode" }, mode, ControlTargets.TargetValueEnum.ON, true, 0, 0, param);
            Assert.Equal("low", fan.value);
            Assert.Equal("heat", mode.value);
        }

        [Fact]
        public void APanelControlHintNamesTheControlKind()
        {
            if (ControlCommonCscont.myLanguageList.Count == 0) LoadControlsText.LoadLanguageListFormDatabase();
            var saved = CsConst.PanelControlTypeList;
            // Replaces the static list with a single entry with ID 1, so the hint's text is known;
            // the finally block puts the old list back.
            CsConst.PanelControlTypeList = new List<PanelControlType> { new PanelControlType { ID = 1, NoteInEng = "Backlight", NoteInChn = "Backlight" } };
            try
            {
                // The expected hint is the control's note, "Backlight", then a comma and the
                // display text of language entry 114.
                Assert.Equal("Backlight," + ControlCommonCscont.myLanguageList[114].CurrentDisplay, CommonFunction.GetFurtherPanelControlHintFromParames(1, 1, 0, 0));
            }
            finally
            {
                CsConst.PanelControlTypeList = saved;
            }
        }

        [Fact]
        public void AFailedProjectSaveReportsFalseAndTheNextSaveWritesTheProject()
        {
            // LastModifyTime is now, so the project counts as changed. After a failed save,
            // LastAutoSaveTime must still be earlier.
            var project = new ProjectStruct { ProjectGuid = Guid.NewGuid(), ProjectName = "Home", isLoadedFileFromLocal = true, LastModifyTime = DateTime.Now };
            // The save path points into a random folder that is never created, so the first save
            // cannot write the project file.
            var company = new CompanyProject { CompanyProjectGuid = Guid.NewGuid(), ProjectSavePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "p.project") };
            company.ProjectStructList.Add(project);
            // The device file is written under the home save path, in a folder named by the
            // company guid, with the project guid as its name.
            string folder = CommonHelper.strDefaultHomeSavePath + "\\" + company.CompanyProjectGuid;
            string deviceFile = folder + "\\" + project.ProjectGuid;
            string path = Path.GetTempFileName();
            try
            {
                // the project file's folder is missing
                Assert.False(CommonFunction.SaveOneCompanyProject(company));
                // the device file can't be written: the project stays unsaved
                company.ProjectSavePath = path;
                // A directory in the place of the device file makes writing that file fail, while
                // the project file path is now valid.
                Directory.CreateDirectory(deviceFile);
                Assert.False(CommonFunction.SaveOneCompanyProject(company));
                Assert.True(project.LastAutoSaveTime < project.LastModifyTime);
                // Removing the directory lets the third save create the device file as a normal
                // file.
                Directory.Delete(deviceFile);
                // the failed attempt left its project file stream to the finalizer
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.True(CommonFunction.SaveOneCompanyProject(company));
                Assert.Contains("Home", File.ReadAllText(path));
                Assert.True(File.Exists(deviceFile));
            }
            finally
            {
                File.Delete(path);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                // The save may leave a backup file at strBackUPPath. File.Delete does nothing if
                // the file is absent.
                File.Delete(company.strBackUPPath);
            }
        }

        [Fact]
        public void ProjectFileEncryptionRoundTripsAndForeignBytesComeBackAsText()
        {
            string text = "{\"myCompanyProjectTypeEnum\":1}";
            // For bytes that are not encrypted output, Decrypt hands back its second argument;
            // that is the foreign-bytes case.
            Assert.Equal(text, DesEncrypt.Decrypt(DesEncrypt.Encrypt(text), "x"));
            Assert.Equal("raw", DesEncrypt.Decrypt(new byte[] { 1, 2, 3 }, "raw"));
        }

        [Fact]
        public void ASavedCompanyProjectOpensAgainWithItsDevices()
        {
            var project = new ProjectStruct { ProjectGuid = Guid.NewGuid(), ProjectName = "Home" };
            // Two devices of different classes, with remarks and a gateway address, so the reload
            // can show that both the types and the data survive.
            project.myDeviceList.Add(new CurtainModule { ProjectGuid = project.ProjectGuid, DeviceGuid = Guid.NewGuid(), SubnetID = 1, DeviceID = 10, Remark = "Curtain" });
            project.myDeviceList.Add(new GateWayCommon { ProjectGuid = project.ProjectGuid, DeviceGuid = Guid.NewGuid(), Remark = "Gateway", IPAddressForConnectTmp = "127.0.0.2" });
            var company = new CompanyProject { CompanyProjectGuid = Guid.NewGuid() };
            company.ProjectStructList.Add(project);
            string path = Path.GetTempFileName();
            CompanyProject opened = null;
            try
            {
                Assert.True(CommonFunction.SaveAsCompanyProject(company, path));
                // The finally block removes the opened company and its projects from
                // CsConst.myCompanyProject and CsConst.myProjectList, so later tests do not find
                // them there.
                opened = CommonFunction.GetCompanyProject(path);
                Assert.NotNull(opened);
                ProjectStruct back = Assert.Single(opened.ProjectStructList);
                Assert.Equal("Home", back.ProjectName);
                Assert.Equal(new[] { typeof(CurtainModule), typeof(GateWayCommon) }, back.myDeviceList.Select(d => d.GetType()));
                Assert.Equal(new[] { "Curtain", "Gateway" }, back.myDeviceList.Select(d => d.Remark));
                Assert.Equal("127.0.0.2", ((GateWayCommon)back.myDeviceList[1]).IPAddressForConnectTmp);
            }
            finally
            {
                File.Delete(path);
                if (opened != null)
                {
                    CsConst.myCompanyProject.Remove(opened);
                    CsConst.myProjectList.RemoveAll(p => opened.ProjectStructList.Contains(p));
                }
            }
        }

        [Fact]
        public void ZoneFullNameJoinsParents()
        {
            var project = new ProjectStruct();
            // The floor is level 0 and the room is level 1 under it. The full name joins the names
            // from the top down with "-".
            var floor = new BuildingStruct { Room = "Floor1", Level = 0, roomType = RoomType.FLOOR };
            var room = new BuildingStruct { Room = "Kitchen", Level = 1, ParentGuid = floor.BuildingGuid };
            project.myBuildingList.Add(floor);
            project.myBuildingList.Add(room);
            Assert.Equal("Floor1-Kitchen", BuildingStruct.GetZoneAllName(room, project));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CommonUserControl;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    // Tests of the CommonUserControl and Shared stand-ins (stubs/) and of the cloud helpers (stubs/Cloud/CloudHelpers.cs).
    public class CommonUserControlTests
    {
        [Fact]
        public void CatalogueQueriesRunOnTheBuiltDatabaseAndRowsMapByName()
        {
            // The loaders' own SQL (IRDeviceLybraryHelper, TargetControlType, PanelControlType, MusicModule, ResistanceTemperatureSensor, OffLineDeviceType).
            foreach (string sql in new[] { "select * from dbNewIBrand order by ID", "select * from dbNewICode order by ID",
                "select * from dbNewIRKeyDefine order by DeviceID", "select * from defKeyFunType order by KeyFunType",
                "select * from tmpAirControlTypeForPanelControl order by IndexValue", "select * from delAudioEIBObj order by ID",
                "select * from DryMode order by ID", "select * from OFFLineDeviceTypeList" })
                Assert.NotNull(DataModule.SearchResultsSQLDB(sql).Tables[0]);

            // Clone copies the DryMode columns without their rows, so the added values must follow
            // that column order: a long ID, then two text columns.
            DataTable dt = DataModule.SearchResultsSQLDB("select * from DryMode order by ID").Tables[0].Clone();
            dt.Rows.Add(3L, "模式", "Mode");
            // ToDataList matches columns to properties by name and converts the stored long 3 to
            // the byte ID checked below.
            List<DryContactMode> modes = DataTableHelper.ToDataList<DryContactMode>(dt);
            Assert.Equal((byte)3, modes[0].ID);
            Assert.Equal("Mode", modes[0].NoteInEng);
        }

        [Fact]
        public void CloudCallWithNoCloudGivesTheFailureAnswer()
        {
            // An empty AccountInfo with no cloud to answer must come back with a nonzero code.
            CloundStruct.CloundReceiveDataNew rm = UploadProjectInfoToClound.GetAccountHomeList(new AccountInfo());
            Assert.NotEqual(0, rm.code);
            // The HTTP helper reports the same failure as an empty string rather than throwing.
            Assert.Equal("", CommonHttpHlper.AlteVoPostFunction("/open/locations/cities/findSome", null, false, true, new AccountInfo()));
        }

        [Fact]
        public void WallPanelUploadPostsToThePanelCommandPort()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:6001/");
            listener.Start();
            try
            {
                // GetContext blocks until one request arrives, so it runs on a task started before
                // the posting call; received.Result then waits for that request.
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    // Query string and body are joined so the command is found whichever part
                    // carries it.
                    string line = ctx.Request.Url.Query + " " + new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    ctx.Response.StatusCode = 200;
                    ctx.Response.Close();
                    return line;
                });
                var panel = new BusWallapp { DeviceIP = "127.0.0.1" };
                Assert.True(panel.StartUploadProjectInformation());
                Assert.Contains("Command=StartUpload", received.Result);

                // A fresh task is needed because each task accepts exactly one request on the
                // shared listener.
                received = Task.Run(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    ctx.Response.Close();
                    return body;
                });
                Assert.True(Shared.FileUtils.SendJsonString(new Shared.LightSwitch { SubnetID = 1, DeviceID = 2, Name = "Hall", LoopID = 3 }, "127.0.0.1"));
                Assert.Contains("\"Name\":\"Hall\"", received.Result);
            }
            finally { listener.Stop(); }
        }
    }
}

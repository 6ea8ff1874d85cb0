using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using KnxCommunication;
using Xunit;

namespace EvtaLia5.Tests
{
    // The device editors FrmMain's Edit opens: each one opened for a device row, one item changed,
    // saved and read back through DeviceInfo; downloads and DALI telegrams answered by the Falcon stand-in.
    public class EditorsTests
    {
        /// <summary>
        /// The editors' constructors take a grid as their last argument. This one has six plain
        /// columns and, with AllowUserToAddRows off, no blank new-row line.
        /// </summary>
        private static DataGridView Grid()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            for (int i = 0; i < 6; i++) grid.Columns.Add("c" + i, "c" + i);
            return grid;
        }

        /// <summary>
        /// Any row already at the address is deleted first, taking element 0 of
        /// GetDeviceInfobyAddress as its id, so a rerun starts from a fresh row. The id that Add
        /// returns is what the editors and the per-device picture lookup are given.
        /// </summary>
        private static int Device(string address, string model)
        {
            if (DeviceInfo.Exists(address)) DeviceInfo.Delete(Convert.ToInt32(DeviceInfo.GetDeviceInfobyAddress(address)[0]));
            return DeviceInfo.Add(address, model, "r");
        }

        private static CompleteStatus Download(string address, int type, byte[] data, List<PicInfo> pics = null)
        {
            var knx = new KnxFalconCommunicate();
            var done = new ManualResetEventSlim();
            // Starts as Error and is overwritten only by a DownloadResult event.
            CompleteStatus result = CompleteStatus.Error;
            knx.ProgressChanged += e => { };
            knx.DownloadResult += e => { result = e.Result; done.Set(); };
            knx.DownloadInfoToDevice(0, address, data, null, 0x0E57, 0, type, pics);
            // The editor made this thread a WinForms thread: the worker posts its result to its message loop.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Polls about every 5 ms for up to 5000 ms and stops as soon as the result is set. The
            // assertion below fails the test if no result came within that time.
            while (!done.IsSet && watch.ElapsedMilliseconds < 5000) { Application.DoEvents(); Thread.Sleep(5); }
            Assert.True(done.IsSet);
            return result;
        }

        [Fact]
        public void DlpPanelPictureIsSavedAndDownloaded()
        {
            int id = Device("1.1.101", "DLP Panel 00");
            var frm = new FrmEditDlpPanel(0, id, "1.1.101", "DLP Panel 00", "r", Grid());
            var red = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
            frm.SetPicture(0, red);
            frm.SavePictures();
            // Reads the stored pictures back from DeviceInfo. Pixel (3,3) of the first one must
            // still be red, which shows the editor's picture reached the store.
            var pics = DeviceInfo.ShowButtonStatusList("Show mode 0", "Work mode 1");
            Assert.Equal(Color.Red.ToArgb(), new Bitmap(pics[0].Img).GetPixel(3, 3).ToArgb());

            byte[] data = DeviceInfo.GetDataForPicList(0, pics.ToArray());
            Assert.Equal(CompleteStatus.Success, Download("1.1.101", 0, data));
            // Index of the first byte of the last 12-byte block: for 100 bytes, 99 / 12 = 8 and 8
            // * 12 = 96. The test expects that byte at address 0 of the device memory, so it
            // passes only when the last block was written.
            int last = (data.Length - 1) / 12 * 12;
            Assert.Equal(data[last], ((byte[])CloudTests.Memory("1.1.101").Read(1, 0))[0]);
        }

        [Fact]
        public void MptlcPictureIsSavedAndDownloaded()
        {
            // the simulated line's default settings preset the MPTLC signature the download checks at 1.1.20
            System.IO.File.Delete(FalconStandInTests.Settings);
            int id = Device("1.1.20", "MPTLC 14");
            var frm = new FrmMPTLC(14, id, "1.1.20", "MPTLC 14", "r", Grid());
            var blue = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(blue)) g.Clear(Color.Blue);
            frm.SetPicture(0, blue);
            frm.SavePictures();
            // This overload also takes the device id, so Assert.Single checks that only the
            // picture saved for this device is listed.
            var pics = DeviceInfo.ShowButtonStatusListForMPLC(1, 0, 14, 0, id);
            Assert.Single(pics);
            Assert.Equal(Color.Blue.ToArgb(), new Bitmap(pics[0].Img).GetPixel(3, 3).ToArgb());
            // The device type passed (14) is the same number the editor and the model were created
            // with.
            Assert.Equal(CompleteStatus.Success, Download("1.1.20", 14, frm.GetDownloadData()));
        }

        [Fact]
        public void ShortDownloadsSucceedAndEachDownloadOnOneInstanceReportsOnce()
        {
            // data shorter than one frame: a 4-byte file to the preset MPTLC, 3 bytes to a plain device
            System.IO.File.Delete(FalconStandInTests.Settings);
            Assert.Equal(CompleteStatus.Success, Download("1.1.20", 14, new byte[] { 1, 0, 1, 0, 4, 9, 8, 7, 6 }));
            // Both downloads use one instance, so a result reported twice, or by both transfers,
            // would show up as extra entries in results.
            var knx = new KnxFalconCommunicate();
            var results = new List<CompleteStatus>();
            knx.ProgressChanged += e => { };
            knx.DownloadResult += e => results.Add(e.Result);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            for (int n = 1; n <= 2; n++)
            {
                knx.DownloadInfoToDevice(0, "1.1.106", new byte[] { 1, 2, 3 }, null, 0x0E57, 0, 0, null);
                // The stopwatch is never restarted, so the nth download may end up to 5000 * n ms
                // after the start.
                while (results.Count < n && watch.ElapsedMilliseconds < 5000 * n) { Application.DoEvents(); Thread.Sleep(5); }
            }
            // About 200 ms more of message pumping after both results, so a late duplicate report
            // arrives before the list is compared.
            for (int i = 0; i < 40; i++) { Application.DoEvents(); Thread.Sleep(5); }
            Assert.Equal(new List<CompleteStatus> { CompleteStatus.Success, CompleteStatus.Success }, results);
        }

        [Fact]
        public void PictureMode32SendsEachRunFromItsOwnOffset()
        {
            // a type 8 device (its signature at address 0) takes a 2x1 picture: a black pixel, then one colour
            Func<Color, byte[]> send = colour =>
            {
                // The signature is written again on every call because the same device is
                // downloaded twice.
                var memory = CloudTests.Memory("1.1.107");
                memory.Write(0, "7 36 16 16 0 0 0 0");
                var pic = new Bitmap(2, 1);
                pic.SetPixel(0, 0, Color.Black);
                pic.SetPixel(1, 0, colour);
                var pics = new List<PicInfo> { new PicInfo { Img = pic, Width = 2, Height = 1, ImagPosition = 5, Mode = 32 } };
                Assert.Equal(CompleteStatus.Success, Download("1.1.107", 8, new byte[0], pics));
                // Reads 7 bytes at address 0, where the expected values below say the final frame
                // ends up.
                return (byte[])memory.Read(7, 0);
            };
            // the last frame: position 5, offset 2 (the pixel's), then the pixel's two bytes
            Assert.Equal(new byte[] { 0, 5, 0, 0, 2, 0xF8, 0 }, send(Color.Red));
            // The two runs differ only in the second pixel's colour, and only the last two bytes
            // differ, so those bytes follow the pixel.
            Assert.Equal(new byte[] { 0, 5, 0, 0, 2, 0, 0x1F }, send(Color.Blue));

            // an interface whose APDU leaves no room for a picture byte ends the download as failed
            System.IO.File.WriteAllText(FalconStandInTests.Settings, "<FalconConnections Default=\"Short\"><Connection Name=\"Short\" Parameters=\"Line=Simulated;MaxApdu=15\" LocalAddress=\"4607\" /></FalconConnections>");
            try
            {
                CloudTests.Memory("1.1.107").Write(0, "7 36 16 16 0");
                var pics = new List<PicInfo> { new PicInfo { Img = new Bitmap(2, 1), Width = 2, Height = 1, Mode = 32 } };
                Assert.Equal(CompleteStatus.Error, Download("1.1.107", 8, new byte[0], pics));
            }
            finally
            {
                // In finally, so later tests get the simulated line's default settings even when
                // the assertion fails.
                System.IO.File.Delete(FalconStandInTests.Settings);
            }
        }

        [Fact]
        public void MptlcCatalogueRowWithoutPictureIsListed()
        {
            // the shipped catalogue's button row (Type 0, work mode 1, version 1) has a NULL picture
            var pics = DeviceInfo.ShowButtonStatusListForMPLC(1, 0, 1);
            Assert.Single(pics);
            Assert.Equal("Button 1", pics[0].Remark);
            // The row is listed with a null Img rather than skipped.
            Assert.Null(pics[0].Img);
        }

        [Fact]
        public void IrCodeIsSavedAndDownloaded()
        {
            int id = Device("1.1.103", "IR Learner 20");
            var frm = new FrmIRLearner(20, id, "1.1.103", "IR Learner 20", "r", Grid());
            Assert.True(frm.AddCode(0, 5, "TV on", "01 02 03 04 05 06 07 08 09 0A 0B 0C 0D"));
            Assert.True(frm.SaveCodes());
            // A second editor for the same device reads the codes afresh, so the check goes
            // through the stored data and not the first form's memory.
            var codes = new FrmIRLearner(20, id, "1.1.103", "IR Learner 20", "r", Grid()).GridCodes();
            Assert.Equal(5, codes[0].ID);
            Assert.Equal("TV on", codes[0].Remark);

            byte[] data = frm.GetDownloadData();
            Assert.Equal(CompleteStatus.Success, Download("1.1.103", 20, data));
            // The same last-12-byte-block check as in the picture download test.
            int last = (data.Length - 1) / 12 * 12;
            Assert.Equal(data[last], ((byte[])CloudTests.Memory("1.1.103").Read(1, 0))[0]);
        }

        [Fact]
        public void DaliEditorSavesGroupAddressesAndReadsTheGateway()
        {
            SimulatedLine.AddDaliGateway("2/0/1", "2/0/2");
            int id = Device("1.1.104", "DALI Gateway 02");
            // The editor below is expected to load this pair, as its Requeststring shows.
            Assert.True(DeviceInfo.AlterDALIGroupAddress("2/0/1", "2/0/2", id));
            var frm = new frmDALI(2, id, "1.1.104", "DALI Gateway 02", "r", Grid());
            Assert.Equal("2/0/1", frm.DL.Requeststring);
            Assert.True(frm.SaveDevice());
            Assert.True(frm.DL.readAddressInfoAsUSB());
            // Which ballast addresses exist depends on how the simulated gateway starts. 7 must be
            // present and 8 absent.
            Assert.True(frm.DL.addressinfo[7].IsExsit);
            Assert.False(frm.DL.addressinfo[8].IsExsit);
        }

        /// <summary>
        /// Registers a simulated gateway at the given request and response addresses and returns a
        /// DALI set up for it. Each test passes a pair that no other test uses.
        /// </summary>
        private static DALI Gateway(string req, string resp)
        {
            SimulatedLine.AddDaliGateway(req, resp);
            return new DALI { Requeststring = req, Responsestring = resp };
        }

        private static bool WaitFor(Func<bool> flag)
        {
            // Up to 100 polls 50 ms apart (about 5 s). The flag is evaluated once more for the
            // result, so a change during the last sleep still counts. A flag with side effects,
            // like a gateway read, runs on every poll.
            for (int i = 0; i < 100 && !flag(); i++) Thread.Sleep(50);
            return flag();
        }

        // The gateway's ballast 3 is moved to address 20 and the addresses are read back.
        private static DALI GatewayWithBallast3MovedTo20(string req, string resp)
        {
            DALI dl = Gateway(req, resp);
            // The static flag is cleared first, so a value left true by an earlier test cannot
            // satisfy the wait.
            PublicVariable.IsAddressManageSuccess = false;
            dl._ptrGroupDataTransfer.Write(dl.Requeststring, Priority.Priority_Low, 6, false, "0 2 255 255 3 20 0 0 0 0 0 0 0 0");
            // Waits for the gateway's answer to set the flag, and only then reads the addresses
            // back.
            Assert.True(WaitFor(() => PublicVariable.IsAddressManageSuccess));
            Assert.True(dl.readAddressInfoAsUSB());
            return dl;
        }

        [Fact]
        public void DaliAddressChangeIsAnswered()
        {
            DALI dl = GatewayWithBallast3MovedTo20("2/1/1", "2/1/2");
            Assert.True(dl.addressinfo[20].IsExsit);
            Assert.False(dl.addressinfo[3].IsExsit);
        }

        [Fact]
        public void DaliLevelChangeIsAnswered()
        {
            DALI dl = Gateway("2/2/1", "2/2/2");
            // Cleared first for the same reason as IsAddressManageSuccess above.
            PublicVariable.IsModifyMaxLevelSuccess = false;
            dl._ptrGroupDataTransfer.Write(dl.Requeststring, Priority.Priority_Low, 6, false, "0 37 255 255 1 4 200 0 0 0 0 0 0 0");
            Assert.True(WaitFor(() => PublicVariable.IsModifyMaxLevelSuccess));
            Assert.True(dl.readAddressInfoAsUSB());
            // Ballast 4's maximum level must now read 200.
            Assert.Equal(200, dl.addressinfo[4].MAX_LEVEL_POS);
        }

        [Fact]
        public void DaliGroupMembershipIsWritten()
        {
            DALI dl = Gateway("2/3/1", "2/3/2");
            Assert.True(dl.readAddressInfoAsUSB());
            dl.addressinfo[2].GroupInclude[5] = 1;
            Assert.True(dl.DownInfotoDALIasUSB());
            // A new DALI object reads the gateway afresh, so the values below come from the
            // gateway and not from dl.
            var check = new DALI { Requeststring = "2/3/1", Responsestring = "2/3/2" };
            Assert.True(check.readAddressInfoAsUSB());
            Assert.Equal(1, check.addressinfo[2].GroupInclude[5]);
            // The neighbouring group must stay 0, so the write changed only group 5.
            Assert.Equal(0, check.addressinfo[2].GroupInclude[4]);
        }

        [Fact]
        public void DaliGroupIsSelectedAndSwitchedOn()
        {
            // Set before the form is created, since the forms use this shared ini reader.
            PublicVariable.iniOthers = new IniReaderWriter(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "forms-no-language.ini"));
            DALI dl = Gateway("2/5/1", "2/5/2");
            Assert.True(dl.readAddressInfoAsUSB());
            dl.addressinfo[3].GroupInclude[6] = 1;
            Assert.True(dl.DownInfotoDALIasUSB());
            Assert.True(dl.readAddressInfoAsUSB());
            using (var frm = new FrmGroupEdit(dl, 2, 0, "1.1.105", null))
            {
                // Shown so the form's controls are live before they are found and clicked.
                frm.Show();
                ((Button)frm.Controls.Find("pnlG6", true)[0]).PerformClick();
                // After group 6 is selected, ballast 3, a member, must be marked "-".
                Assert.Equal("-", frm.Controls.Find("btnA3", true)[0].Text);
                ((ToolStrip)frm.Controls.Find("tsMain", true)[0]).Items["tsl1"].PerformClick();
            }
            var check = new DALI { Requeststring = "2/5/1", Responsestring = "2/5/2" };
            // Each poll reads the gateway again, until ballast 3 reports a level above zero.
            Assert.True(WaitFor(() => check.readAddressInfoAsUSB() && check.addressinfo[3].bytPercent > 0));
            // Ballast 4 is not in group 6 and must stay off.
            Assert.Equal(0, check.addressinfo[4].bytPercent);
        }

        [Fact]
        public void DaliSceneIsUploaded()
        {
            DALI dl = Gateway("2/4/1", "2/4/2");
            Assert.True(dl.readAddressInfoAsUSB());
            DALI.SceneInfo scene = dl.addressinfo[1].mySceneInfo[3];
            scene.ScenePercent = 150;
            // Marks the scene as changed for WriteSceneInfo.
            scene.isSaveScenePercent = true;
            Assert.True(dl.WriteSceneInfo());
            var check = new DALI { Requeststring = "2/4/1", Responsestring = "2/4/2" };
            // The fresh object reads the addresses first and then downloads the scenes.
            Assert.True(check.readAddressInfoAsUSB());
            Assert.True(check.DownloadSceneInfo());
            Assert.Equal(150, check.addressinfo[1].mySceneInfo[3].ScenePercent);
        }

        [Fact]
        public void DaliDimmingOpensForAColourGroup()
        {
            // No gateway is involved: the form only reads the group's colour bytes.
            var dl = new DALI { bytCurrentDeviceType = 20 };
            var g = new DALI.GroupInfo(1);
            g.bytAryColor[0] = 10;
            g.bytAryColor[1] = 140;
            using (var frm = new FrmDALIDimming(20, 0, null, dl, 0, null, g, 2))
                Assert.Equal(2700, ((HScrollBar)frm.Controls.Find("sbCT", true)[0]).Value);
        }

        [Fact]
        public void DaliMinimumLevelIsClampedToTheSelectedBallast()
        {
            PublicVariable.iniOthers = new IniReaderWriter(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "forms-no-language.ini"));
            DALI dl = Gateway("2/6/1", "2/6/2");
            Assert.True(dl.readAddressInfoAsUSB());
            // Ballast 0's physical minimum is set above the value tried below, and ballast 4's
            // below it.
            dl.addressinfo[0].PHYSICAL_MIN_LEVEL_POS = 100;
            dl.addressinfo[4].PHYSICAL_MIN_LEVEL_POS = 1;
            using (var frm = new FrmLevel(dl, 0, 4))
            {
                frm.Show();
                Assert.Equal("A4", frm.Controls.Find("cbSel", true)[0].Text);
                ((HScrollBar)frm.Controls.Find("sbmin", true)[0]).Value = 50;
                ((Button)frm.Controls.Find("btnMin", true)[0]).PerformClick();
            }
            var check = new DALI { Requeststring = "2/6/1", Responsestring = "2/6/2" };
            Assert.True(check.readAddressInfoAsUSB());
            // 50 passes only if the limit came from ballast 4, the one selected, since ballast 0's
            // minimum of 100 would have rejected it.
            Assert.Equal(50, check.addressinfo[4].MIN_LEVEL_POS);
        }

        [Fact]
        public void DaliSwappedAddressesKeepTheirRemarks()
        {
            // Ballast 3 was moved to 20, so addresses 4 and 20 both exist to be swapped.
            DALI dl = GatewayWithBallast3MovedTo20("2/7/1", "2/7/2");
            var remarks = new string[64];
            remarks[4] = "r4";
            remarks[20] = "r20";
            using (var frm = new FrmBatchReplaceAddress(remarks, 0, dl))
            {
                frm.Show();
                var grid = (DataGridView)frm.Controls.Find("dgvAddress", true)[0];
                // Column 0 holds the current address and column 1 the new one. A4 and A20 are
                // swapped, and every other row keeps its own address.
                foreach (DataGridViewRow row in grid.Rows)
                    row.Cells[1].Value = row.Cells[0].Value.ToString() == "A4" ? "A20" : row.Cells[0].Value.ToString() == "A20" ? "A4" : row.Cells[0].Value;
                ((Button)frm.Controls.Find("btnSure", true)[0]).PerformClick();
            }
            // The remarks moved with their ballasts: the array is changed in place.
            Assert.Equal("r20", remarks[4]);
            Assert.Equal("r4", remarks[20]);
        }
    }
}

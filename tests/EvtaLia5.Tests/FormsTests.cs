/*
 * Drives the dialogs and tool forms through their controls as a user would. Text is typed into
 * fields and buttons are pressed with PerformClick, then labels, grids, raised events or the
 * static PublicVariable state are read back. The forms share the simulated KNX line and the device
 * database, so tests in the "Forms" collection do not run in parallel. Tests that put a device
 * into boot mode or add rows undo this before they end. Most tests first give a malformed input
 * and check that nothing happens, then a valid one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using Xunit;

namespace EvtaLia5.Tests
{
    // The dialogs and tool forms, driven as a user would (fields set, buttons pressed) over the
    // simulated KNX line and the SQLite-backed device database.
    [Collection("Forms")]
    public class FormsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with iniOthers on this
        /// temp file; one test then points it at its own file.
        /// </summary>
        public FormsTests()
        {
            // Language texts are not needed here; an absent file reads as "".
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-no-language.ini"));
        }

        /// <summary>
        /// Find searches nested containers because its second argument is true, and the first match
        /// is taken; a wrong name throws on the [0] index.
        /// </summary>
        private static T FindControl<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];
        /// <summary>
        /// PerformClick runs the button's Click handler on the calling thread before returning.
        /// </summary>
        private static void Click(Form f, string name) => FindControl<Button>(f, name).PerformClick();
        /// <summary>
        /// Show plus DoEvents lets the form's load work and pending messages run before the test
        /// touches its controls.
        /// </summary>
        private static T Shown<T>(T f) where T : Form { f.Show(); Application.DoEvents(); return f; }

        // Collects the group telegrams another party sees on the line.
        private static List<byte[]> Listen(string groupAddress, ManualResetEventSlim got)
        {
            var seen = new List<byte[]>();
            // A new DALI object is used only for its group data transfer. The handler keeps
            // telegrams for one group address, and the lock guards the list against the test
            // thread reading it.
            new DALI()._ptrGroupDataTransfer.GroupData += (src, ga, data) => { if (ga == groupAddress) { lock (seen) seen.Add(data); got.Set(); } };
            return seen;
        }

        private static DALI Gateway(string request, string response)
        {
            // The simulated line is given the gateway's request and response group addresses
            // before readAddressInfoAsUSB reads its ballast table.
            SimulatedLine.AddDaliGateway(request, response);
            var dl = new DALI { Requeststring = request, Responsestring = response };
            // Asserting the read here makes a later failure point at the form rather than at the
            // gateway setup.
            Assert.True(dl.readAddressInfoAsUSB());
            return dl;
        }

        [Fact]
        public void PasswordIsAcceptedOnlyWhenItMatchesTheSettings()
        {
            string ini = Path.Combine(Path.GetTempPath(), "forms-password.ini");
            // A fresh settings file with no AutoTest section, so no password is set at first.
            File.WriteAllText(ini, "[Connection]\nName=x\n");
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            using (var f = Shown(new FrmPassword()))
            {
                FindControl<TextBox>(f, "txtPassword").Text = "";
                Click(f, "btnOK");
                Assert.NotEqual(DialogResult.OK, f.DialogResult); // none set: every entry refused
                // The password is written while the form is open, and the next clicks are judged
                // against it.
                PublicVariable.iniDefault.WriteValue("AutoTest", "Password", "s3cret");
                FindControl<TextBox>(f, "txtPassword").Text = "wrong";
                Click(f, "btnOK");
                Assert.NotEqual(DialogResult.OK, f.DialogResult);
                FindControl<TextBox>(f, "txtPassword").Text = "s3cret";
                Click(f, "btnOK");
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
        }

        [Fact]
        public void AddDeviceStoresTheDeviceAndShowsItInTheGrid()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            for (int i = 0; i < 6; i++) grid.Columns.Add("c" + i, "c" + i);
            // Clears any 1.1.231 row left from an earlier run, passing -1 when there is none.
            DeviceInfo.Delete(DeviceInfo.Exists("1.1.231") ? Convert.ToInt32(DeviceInfo.GetDeviceInfobyAddress("1.1.231")[0]) : -1);
            using (var f = Shown(new FrmAddDevice(grid)))
            {
                FindControl<ComboBox>(f, "cbType").SelectedItem = "DALI Gateway 02";
                FindControl<TextBox>(f, "txtAddress").Text = "1.1";
                Click(f, "btnAdd");
                // "1.1" has only two parts, so no row is added.
                Assert.Equal(0, grid.RowCount); // malformed address
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.231";
                FindControl<TextBox>(f, "txtRemark").Text = "hall";
                Click(f, "btnAdd");
                Assert.Equal(1, grid.RowCount);
                Assert.Equal("DALI Gateway 02", grid[2, 0].Value);
                Assert.True(DeviceInfo.Exists("1.1.231"));
                Click(f, "btnAdd");
                Assert.Equal(1, grid.RowCount); // same address again is refused
                // Column 4 holds the id; deleting by it returns the table to how the test found
                // it.
                DeviceInfo.Delete(Convert.ToInt32(grid[4, 0].Value));
            }
        }

        [Fact]
        public void InputAddressReadsTheDeviceInformation()
        {
            using (var f = Shown(new FrmInputAddress(0)))
            {
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.300";
                Click(f, "btnOK");
                Assert.DoesNotContain("DALI-GW", FindControl<Label>(f, "lbInfo").Text);
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.7";
                Click(f, "btnOK");
                Assert.Contains("DALI-GW", FindControl<Label>(f, "lbInfo").Text);
                Assert.Contains("STM32", FindControl<Label>(f, "lbInfo").Text);
            }
        }

        [Fact]
        public void CheckAddressListsTheDevicesInBootMode()
        {
            // 1.1.43 is put into boot mode for this scan, and the matching call with 8 at the end
            // reverses it.
            new MemorryReadAndWrite().Run("1.1.43", 9, 0);
            // The form appends to this static list, so it is emptied before the scan.
            PublicVariable.OnBootModeDeviceList = new List<string>();
            using (var f = Shown(new FrmCheckAddress(1)))
            {
                // The range 41 to 44 takes in only one boot-mode device, 1.1.43.
                FindControl<NumericUpDown>(f, "nuFrom").Value = 41;
                FindControl<NumericUpDown>(f, "nuTo").Value = 44;
                Click(f, "btnCheck");
                Assert.Equal(new[] { "1.1.43" }, PublicVariable.OnBootModeDeviceList);
                FindControl<NumericUpDown>(f, "nuFrom").Value = 50;
                // With From 50 above To 44 the range is empty, and the list keeps its earlier
                // entry rather than being cleared.
                Click(f, "btnCheck"); // from above to: nothing is scanned
                Assert.Equal(new[] { "1.1.43" }, PublicVariable.OnBootModeDeviceList);
            }
            new MemorryReadAndWrite().Run("1.1.43", 8, 0);
        }

        [Fact]
        public void ChooseUpgradeWayReportsTheChosenWay()
        {
            FrmChooseUpgradeWay.UpgradeWay? way = null;
            using (var f = Shown(new FrmChooseUpgradeWay()))
            {
                // The handler is attached before the click because btnOK is what raises the event.
                f.ChooseUgradeWay += (row, w) => way = w;
                FindControl<RadioButton>(f, "rbOnline").Checked = true;
                Click(f, "btnOK");
            }
            Assert.Equal(FrmChooseUpgradeWay.UpgradeWay.Online, way);
        }

        [Fact]
        public void ChooseFireWareHandsBackTheChosenRow()
        {
            var list = new List<DeviceCommon.UploadProjectInfoToClound.GetFireWareTypeListRespone>
            {
                new DeviceCommon.UploadProjectInfoToClound.GetFireWareTypeListRespone { distributedMark = "a.bin", firmwareVersion = "1.0", md5 = "m1", encryptionFileUrl = "u1" },
                new DeviceCommon.UploadProjectInfoToClound.GetFireWareTypeListRespone { distributedMark = "b.bin", firmwareVersion = "2.0", md5 = "m2", encryptionFileUrl = "u2" },
            };
            string chosen = null;
            using (var f = Shown(new FrmChooseFireWare("DALI-GW", "STM32", "1.0", list)))
            {
                f.ChooseFireWareEvent += (row, mark, ver, md5, url) => chosen = row + mark + ver + md5 + url;
                var grid = FindControl<DataGridView>(f, "dgvFireWare");
                // Row 1 is the second entry. The handler joins row index, mark, version, md5 and
                // url, which gives "1b.bin2.0m2u2".
                grid.CurrentCell = grid[0, 1];
                Click(f, "btnOK");
            }
            Assert.Equal("1b.bin2.0m2u2", chosen);
        }

        [Fact]
        public void LevelListWritesTheChangedLevelsToTheGateway()
        {
            DALI dl = Gateway("3/1/1", "3/1/2");
            using (var f = Shown(new FrmLevelList(dl)))
            {
                var grid = FindControl<DataGridView>(f, "dgvLevel");
                Assert.Equal(8, grid.RowCount);
                grid.CurrentCell = grid[1, 0];
                grid.BeginEdit(true);
                // The value goes in through the editing control, the same path as typed input,
                // rather than being set on Value directly.
                grid.EditingControl.Text = "300"; // typed into the cell
                grid.EndEdit();
                Click(f, "btnModify");
                Assert.EndsWith(" A0", FindControl<Label>(f, "lbStatus").Text); // the range error, not "OK"
                // The gateway's table still holds its read value 1, which shows that nothing was
                // written.
                Assert.Equal(1, dl.addressinfo[0].MIN_LEVEL_POS); // out of range: nothing sent
                grid[1, 0].Value = "20";
                grid[4, 2].Value = "100";
                Click(f, "btnModify");
            }
            // A second DALI object reads the gateway afresh, so the values are proven on the line
            // and not just in the form's copy.
            DALI check = new DALI { Requeststring = "3/1/1", Responsestring = "3/1/2" };
            Assert.True(check.readAddressInfoAsUSB());
            Assert.Equal(20, check.addressinfo[0].MIN_LEVEL_POS);
            Assert.Equal(100, check.addressinfo[2].SYSTEM_FAILURE_LEVEL_POS);
            Assert.Equal(20, dl.addressinfo[0].MIN_LEVEL_POS);
        }

        [Fact]
        public void ReplaceAddressSwapsTheTwoBallasts()
        {
            DALI dl = Gateway("3/2/1", "3/2/2");
            // Ballast 1 is given a distinct level so the swap can be followed to ballast 2.
            dl.addressinfo[1].MIN_LEVEL_POS = 77;
            // Row 0 holds 1 for ballast 1 and 0 for ballast 2; the swap must exchange them.
            PublicVariable.groupAddressInfo[0, 1] = 1;
            PublicVariable.groupAddressInfo[0, 2] = 0;
            using (var f = Shown(new FrmReplaceAddress(1, 2, dl)))
                Click(f, "btnSure");
            Assert.Equal(77, dl.addressinfo[2].MIN_LEVEL_POS);
            // The ID stays with its slot while the settings move between slots.
            Assert.Equal(2, dl.addressinfo[2].ID);
            Assert.Equal(1, dl.addressinfo[1].ID);
            Assert.Equal(1, PublicVariable.groupAddressInfo[0, 2]);
            Assert.Equal(0, PublicVariable.groupAddressInfo[0, 1]);
        }

        [Fact]
        public void InputBagNameCreatesTheBagAndReturnsItsIndex()
        {
            using (var f = Shown(new FrmInputBagName("", 0, 0)))
            {
                Click(f, "btnOK");
                Assert.Equal(0, f.Index); // empty name refused
                FindControl<TextBox>(f, "txtName").Text = "kitchen";
                Click(f, "btnOK");
                Assert.True(f.Index > 0);
                // The new bag is the BagLink row whose ID is the returned index; its Address
                // column holds the name.
                var rows = OledbHelper.SearchResultsSQLDB("select Address from BagLink where ID=" + f.Index, OledbHelper.DbDataConnString).Tables[0];
                Assert.Equal("kitchen", rows.Rows[0][0]);
            }
        }

        [Fact]
        public void SendDataTestRgbAndOnOffWriteToTheGroupAddress()
        {
            var got = new ManualResetEventSlim();
            // Subscribed before any form sends so no telegram is missed; all three forms write to
            // 2/0/1.
            var seen = Listen("2/0/1", got);
            using (var f = Shown(new frmSendDataTest()))
            {
                // The middle part of a three-level KNX group address runs 0 to 7, so 2/9/1 must be
                // refused.
                FindControl<TextBox>(f, "txtGroupAddress").Text = "2/9/1";
                FindControl<TextBox>(f, "txtData").Text = "1 2 3";
                Click(f, "btnSend");
                // A short wait that times out shows that no telegram arrived.
                Assert.False(got.Wait(300)); // malformed group address
                FindControl<TextBox>(f, "txtGroupAddress").Text = "2/0/1";
                Click(f, "btnSend");
                Assert.True(got.Wait(2000));
            }
            // Reset so the next Wait sees only the next form's telegram.
            got.Reset();
            using (var f = Shown(new FrmRGB()))
            {
                FindControl<TextBox>(f, "txtGroupAddress").Text = "2/0/1";
                FindControl<NumericUpDown>(f, "nuRed").Value = 10;
                FindControl<NumericUpDown>(f, "nuGreen").Value = 20;
                FindControl<NumericUpDown>(f, "nuBlue").Value = 30;
                Click(f, "btnSend");
                Assert.True(got.Wait(2000));
            }
            got.Reset();
            // The constructor argument is an individual address in dotted form, which the On
            // button refuses until a group address is typed.
            using (var f = Shown(new FrmBroadcastAdjust("15.15.255")))
            {
                Click(f, "btnOn");
                Assert.False(got.Wait(300)); // not a group address
                FindControl<TextBox>(f, "txtGroupAddress").Text = "2/0/1";
                Click(f, "btnOn");
                Assert.True(got.Wait(2000));
            }
            // The entries arrive in send order: the raw bytes, then RGB 10,20,30, then On as a
            // single 1.
            lock (seen)
            {
                Assert.Equal(new byte[] { 1, 2, 3 }, seen[0]);
                Assert.Equal(new byte[] { 10, 20, 30 }, seen[1]);
                Assert.Equal(new byte[] { 1 }, seen[2]);
            }
        }

        [Fact]
        public void UpgradeIRACCWritesTheFileAndKeepsTheResultRow()
        {
            string file = Path.Combine(Path.GetTempPath(), "forms-iracc.bin");
            // A 40-byte file holding the values 0 to 39 is the upgrade image.
            File.WriteAllBytes(file, Enumerable.Range(0, 40).Select(i => (byte)i).ToArray());
            // The form appends its results to this static list, so the list is replaced before the
            // form opens.
            PublicVariable.myIRACCUpgradeList = new List<PublicVariable.UpgradeList>();
            using (var f = Shown(new FrmUpgradeIRACC()))
            {
                FindControl<TextBox>(f, "txtAddress").Text = "1.1";
                FindControl<TextBox>(f, "txtFile").Text = file;
                Click(f, "btnUpgrade");
                Assert.Empty(PublicVariable.myIRACCUpgradeList); // malformed address
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.45";
                Click(f, "btnUpgrade");
                Assert.Equal(1, FindControl<DataGridView>(f, "dgvList").RowCount);
            }
            // obj[1] holds the device address and obj[3] the result text.
            Assert.Equal("OK", PublicVariable.myIRACCUpgradeList[0].obj[3]);
            Assert.Equal("1.1.45", PublicVariable.myIRACCUpgradeList[0].obj[1]);
        }

        [Fact]
        public void AutoTestPassesADeviceInAppModeAndFailsOneInBoot()
        {
            new MemorryReadAndWrite().Run("1.1.47", 9, 0);
            using (var f = Shown(new FrmAutoTest()))
            {
                // "x" is not an address, so no test runs and the result list stays empty.
                FindControl<TextBox>(f, "txtAddress").Text = "x";
                Click(f, "btnStart");
                Assert.Empty(FindControl<ListBox>(f, "lbResult").Items);
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.46";
                Click(f, "btnStart");
                // 1.1.46 answers in app mode, while 1.1.47 was put into boot mode above.
                Assert.Equal("PASS", FindControl<Label>(f, "lbStatus").Text);
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.47";
                Click(f, "btnStart");
                Assert.Equal("FAIL", FindControl<Label>(f, "lbStatus").Text);
            }
            new MemorryReadAndWrite().Run("1.1.47", 8, 0);
        }

        [Fact]
        public void TestFormRefusesBadInputAndUnlistedDevices()
        {
            // The form's status messages are read from the FrmTest section under keys 00000 and
            // 00001; here they are set to short markers the assertions can match.
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-test.ini"));
            PublicVariable.iniOthers.WriteValue("FrmTest", "00000", "bad");
            PublicVariable.iniOthers.WriteValue("FrmTest", "00001", "unlisted");
            using (var f = Shown(new FrmTest()))
            {
                FindControl<TextBox>(f, "txtAddress").Text = "1.1.9";
                // 999 does not fit in a byte, so the data is refused.
                FindControl<TextBox>(f, "txtData").Text = "1 2 999";
                Click(f, "btnDownload");
                Assert.Equal("bad", FindControl<Label>(f, "lbStatus").Text);
                // A well-formed address with well-formed data, which the form still refuses
                // because the device is not listed.
                FindControl<TextBox>(f, "txtAddress").Text = "1.15.249";
                FindControl<TextBox>(f, "txtData").Text = "1 2 3";
                Click(f, "btnDownload");
                Assert.Equal("unlisted", FindControl<Label>(f, "lbStatus").Text);
            }
        }

        [Fact]
        public void ProjectSavesTheDeviceDatabaseToAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "forms-project.mdb");
            // Removed first so that File.Exists below proves the save wrote the file.
            File.Delete(file);
            DeviceInfo.Exists("1.1.1"); // makes sure the database file exists
            using (var f = Shown(new FrmProject()))
            {
                FindControl<TextBox>(f, "txtPath").Text = file;
                Click(f, "btnSave");
                Assert.Equal("OK", FindControl<Label>(f, "lbStatus").Text);
                Assert.True(File.Exists(file));
                // Opening a path that does not exist must not report OK.
                FindControl<TextBox>(f, "txtPath").Text = file + ".missing";
                Click(f, "btnOpen");
                Assert.NotEqual("OK", FindControl<Label>(f, "lbStatus").Text);
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonUserControl;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using Xunit;

namespace EvtaLia5.Tests
{
    // frmUpgrade's online firmware upgrade against the cloud stand-in (stubs/CloudServer) on a free port, over the
    // simulated KNX line, whose new devices are DALI-GW / STM32.
    [Collection("Forms")]
    public class CloudTests
    {
        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        private static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        // A firmware file with the header frmUpgrade reads: marker, ID 12 34, version 1.3 revision 4, type, CPU.
        private static byte[] Firmware(string type) =>
            Enumerable.Repeat((byte)0xA5, 40).Concat(Encoding.ASCII.GetBytes("abcdefghijklmnopqrstuvwxyz:")).Concat(new byte[] { 0x12, 0x34, 0x13, 0x04 })
                .Concat(Encoding.ASCII.GetBytes(type.PadRight(12, '\0'))).Concat(Encoding.ASCII.GetBytes("STM32".PadRight(12, '\0')))
                .Concat(Enumerable.Range(0, 300).Select(i => (byte)i)).ToArray();

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Reads the device at address over frmUpgrade, then takes the online way; the firmware dialog's
        /// offered files are returned, and its first row chosen when there is one.</summary>
        private static string[] UpgradeOnline(string address, string baseUrl, Action<frmUpgrade> after)
        {
            string ini = Path.GetTempFileName();
            File.WriteAllText(ini, "[Upgrade]\naddress=" + address + "\n");
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-no-language.ini"));
            var cloudIni = ControlCommonCscont.DefaultIni;
            ControlCommonCscont.DefaultIni = new IniFile(Path.GetTempFileName());
            ControlCommonCscont.DefaultIni.IniWriteValue("Clound", "BaseUrl", baseUrl);
            string[] offered = null;
            var chooser = new System.Windows.Forms.Timer { Interval = 100 };
            chooser.Tick += (s, e) =>
            {
                var choose = Application.OpenForms.OfType<FrmChooseFireWare>().FirstOrDefault();
                if (choose == null) return;
                chooser.Stop();
                var grid = C<DataGridView>(choose, "dgvFireWare");
                offered = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                if (grid.RowCount == 0) choose.Close();
                else { grid.CurrentCell = grid[0, 0]; C<Button>(choose, "btnOK").PerformClick(); }
            };
            try
            {
                using (var f = new frmUpgrade())
                {
                    f.Show();
                    Application.DoEvents();
                    Call(f, "btnRead_Click", null, EventArgs.Empty);
                    Assert.Equal("DALI-GW", C<Label>(f, "lbDeviceProductType").Text);
                    Assert.True(frmUpgrade.InternetGetConnectedState(out _, 0)); // else the code stops at its network hint
                    chooser.Start();
                    Call(f, "FrmTmp_ChooseUgradeWay", 0, FrmChooseUpgradeWay.UpgradeWay.Online);
                    after(f);
                }
            }
            finally
            {
                chooser.Dispose();
                ControlCommonCscont.DefaultIni = cloudIni;
                File.Delete(ini);
            }
            return offered;
        }

        [Fact]
        public void OnlineUpgradeOffersTheDevicesFirmwareDownloadsItAndWritesItToTheDevice()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cloud-firmware-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "DALI-GW.bin"), Firmware("DALI-GW"));
            File.WriteAllBytes(Path.Combine(folder, "IR-LEARNER.bin"), Firmware("IR-LEARNER"));
            int port = FreePort();
            var cloud = Process.Start(new ProcessStartInfo("mono", "CloudServer.exe " + port + " \"" + folder + "\"")
            { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(typeof(CloudTests).Assembly.Location) });
            try
            {
                var watch = Stopwatch.StartNew();
                while (true)
                {
                    try { using (new TcpClient("127.0.0.1", port)) break; }
                    catch (SocketException) { Assert.True(watch.ElapsedMilliseconds < 10000, "the cloud stand-in did not start"); Thread.Sleep(100); }
                }
                string downloaded = null;
                var offered = UpgradeOnline("1.1.116", "http://127.0.0.1:" + port, f =>
                {
                    downloaded = C<TextBox>(f, "tbLocationA").Text;
                    Assert.Equal(new[] { "1234", "01.03-04", "DALI-GW", "STM32" },
                        new[] { "ProductIDH", "ProductVersion", "ProductType", "CPU" }.Select(n => C<Label>(f, n).Text));
                });
                Assert.Equal(new[] { "DALI-GW.bin" }, offered);
                Assert.Equal(Firmware("DALI-GW"), File.ReadAllBytes(downloaded));
                File.Delete(downloaded);
                Assert.True(PublicVariable.isUpgradeDeviceInfoSuccess);
                var conn = (IConnectionCustom)new ClassCreatorClass().CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
                var line = new ConnectionManagerClass().GetDefaultConnection();
                conn.TargetAddress = "1.1.116";
                conn.Open2(line.guidEdi, line.Parameters);
                Assert.Equal(Firmware("DALI-GW"), (byte[])new MemoryAccessClass { Connection = (IConnection)conn }.Read(Firmware("DALI-GW").Length, 0x1000));
            }
            finally
            {
                cloud.Kill();
                cloud.WaitForExit(5000);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void WithNoCloudAnsweringTheFirmwareListIsEmpty()
        {
            var offered = UpgradeOnline("1.1.117", "http://127.0.0.1:" + FreePort(), f => { });
            Assert.Empty(offered);
        }
    }
}

/*
 * Holds helpers shared with BusDeviceTests: a free loopback TCP port, a wait for a listener,
 * memory access to a device on the line, and a CloudServer.exe process serving firmware files. The
 * tests drive frmUpgrade's online upgrade through UpgradeOnline. It points the ini settings at a
 * device address and at the cloud's base URL, shows the form and reads the device. It then starts
 * a timer that answers the firmware chooser and chooses the online way. Each test checks the
 * offered files, the downloaded file and the bytes written to device memory at 0x1000. The Forms
 * collection keeps these tests from running in parallel with each other.
 */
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
    // simulated KNX line, whose new devices are DALI-GW / STM32 unless a test presets their device info at 0xFF04.
    [Collection("Forms")]
    public class CloudTests
    {
        /// <summary>
        /// Only non-public instance methods are looked up, so the form's private handlers can be
        /// called directly; Invoke wraps a handler's exception in TargetInvocationException.
        /// </summary>
        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        /// <summary>
        /// Searches all nested controls and takes the first match; a missing name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static T FindControl<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        // A firmware file with the header frmUpgrade reads: marker, ID 12 34, version 1.3 revision 4, type (12 bytes, or
        // 16 for its wall panels), CPU.
        private static byte[] Firmware(string type, int typeLength = 12) =>
            Enumerable.Repeat((byte)0xA5, 40).Concat(Encoding.ASCII.GetBytes("abcdefghijklmnopqrstuvwxyz:")).Concat(new byte[] { 0x12, 0x34, 0x13, 0x04 })
                .Concat(Encoding.ASCII.GetBytes(type.PadRight(typeLength, '\0'))).Concat(Encoding.ASCII.GetBytes("STM32".PadRight(12, '\0')))
                .Concat(Enumerable.Range(0, 300).Select(i => (byte)i)).ToArray();

        /// <summary>
        /// Binding port 0 makes the system assign a free port, which is released before return so a
        /// process can bind it. The last test uses such a port as one where nothing listens.
        /// </summary>
        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // The memory of the device at address on the simulated line.
        internal static IMemoryAccess Memory(string address)
        {
            var conn = (IConnectionCustom)new ClassCreatorClass().CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
            var line = new ConnectionManagerClass().GetDefaultConnection();
            // TargetAddress is set before Open2, which opens the connection with the default
            // connection's guidEdi and Parameters.
            conn.TargetAddress = address;
            conn.Open2(line.guidEdi, line.Parameters);
            return new MemoryAccessClass { Connection = (IConnection)conn };
        }

        // Waits until a stand-in listens on host:port.
        internal static void WaitUntilListening(string host, int port, string what, int milliseconds = 10000)
        {
            // Each refused connect asserts that the limit has not passed, then retries after 50
            // ms, so the default 10000 ms allows about 200 attempts. A successful connect is
            // closed at once and returns.
            var watch = Stopwatch.StartNew();
            while (true)
            {
                try { using (new TcpClient(host, port)) return; }
                catch (SocketException) { Assert.True(watch.ElapsedMilliseconds < milliseconds, what + " did not start"); Thread.Sleep(50); }
            }
        }

        // Runs job with the cloud stand-in on a free port (its base URL), serving a new folder holding the files; its
        // MQTT connect info names broker (null: the stand-in's default).
        internal static void WithCloud(Action<string> job, string broker, params (string Name, byte[] Data)[] files)
        {
            // A GUID in N format gives each call a folder of its own, so runs never share files.
            string folder = Path.Combine(Path.GetTempPath(), "cloud-firmware-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in files) File.WriteAllBytes(Path.Combine(folder, file.Name), file.Data);
            int port = FreePort();
            // The arguments are the port, the quoted folder and the broker; a null broker
            // concatenates as empty, leaving the server's default. The test output folder is the
            // working directory, so the relative CloudServer.exe path resolves.
            var cloud = Process.Start(new ProcessStartInfo("mono", "CloudServer.exe " + port + " \"" + folder + "\" " + broker)
            { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(typeof(CloudTests).Assembly.Location) });
            try
            {
                // The job runs only once the server accepts TCP connections.
                WaitUntilListening("127.0.0.1", port, "the cloud stand-in");
                job("http://127.0.0.1:" + port);
            }
            finally
            {
                // Runs even when the job fails, so no server outlives the call, and the folder is
                // removed with its files.
                cloud.Kill();
                cloud.WaitForExit(5000);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Reads the device at address over frmUpgrade (its type must read as type), then takes the online way;
        /// the firmware dialog's offered files are returned, and its first row chosen when there is one.</summary>
        private static string[] UpgradeOnline(string address, string type, string baseUrl, Action<frmUpgrade> after)
        {
            // A temporary ini whose [Upgrade] section carries the device address becomes
            // PublicVariable.iniDefault.
            string ini = Path.GetTempFileName();
            File.WriteAllText(ini, "[Upgrade]\naddress=" + address + "\n");
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-no-language.ini"));
            // The cloud ini is swapped for a temporary one holding BaseUrl under the "Clound"
            // section, and restored in finally.
            var cloudIni = ControlCommonCscont.DefaultIni;
            ControlCommonCscont.DefaultIni = new IniFile(Path.GetTempFileName());
            ControlCommonCscont.DefaultIni.IniWriteValue("Clound", "BaseUrl", baseUrl);
            string[] offered = null;
            // A timer on the UI message loop polls the open forms every 100 ms. It stops at the
            // first chooser it finds, so the dialog is answered once.
            var chooser = new System.Windows.Forms.Timer { Interval = 100 };
            chooser.Tick += (s, e) =>
            {
                var choose = Application.OpenForms.OfType<FrmChooseFireWare>().FirstOrDefault();
                if (choose == null) return;
                chooser.Stop();
                var grid = FindControl<DataGridView>(choose, "dgvFireWare");
                // File names come from the first cell of every row and are taken before any choice
                // is made.
                offered = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                // An empty list closes the dialog with no choice; otherwise the first row becomes
                // current and OK is clicked.
                if (grid.RowCount == 0) choose.Close();
                else { grid.CurrentCell = grid[0, 0]; FindControl<Button>(choose, "btnOK").PerformClick(); }
            };
            try
            {
                using (var f = new frmUpgrade())
                {
                    // DoEvents processes the messages queued by Show before the handlers are
                    // called directly.
                    f.Show();
                    Application.DoEvents();
                    // Invoked like a click, with a null sender.
                    Call(f, "btnRead_Click", null, EventArgs.Empty);
                    Assert.Equal(type, FindControl<Label>(f, "lbDeviceProductType").Text);
                    Assert.True(frmUpgrade.InternetGetConnectedState(out _, 0)); // else the code stops at its network hint
                    // Started just before the online way is chosen, so it only finds the chooser
                    // that this choice opens.
                    chooser.Start();
                    Call(f, "FrmTmp_ChooseUgradeWay", 0, FrmChooseUpgradeWay.UpgradeWay.Online);
                    // after sees the form while it is still open, before using disposes it.
                    after(f);
                }
            }
            finally
            {
                chooser.Dispose();
                ControlCommonCscont.DefaultIni = cloudIni;
                File.Delete(ini);
            }
            // Stays null if the chooser never appeared.
            return offered;
        }

        [Fact]
        public void OnlineUpgradeOffersTheDevicesFirmwareDownloadsItAndWritesItToTheDevice()
        {
            WithCloud(baseUrl =>
            {
                string downloaded = null;
                // Address 1.1.116 has no preset device info, so it reads as DALI-GW.
                var offered = UpgradeOnline("1.1.116", "DALI-GW", baseUrl, f =>
                {
                    downloaded = FindControl<TextBox>(f, "tbLocationA").Text;
                    // Header bytes 12 34 and 13 04 show as ID "1234" and version "01.03-04"; type
                    // and CPU are the NUL-padded strings.
                    Assert.Equal(new[] { "1234", "01.03-04", "DALI-GW", "STM32" },
                        new[] { "ProductIDH", "ProductVersion", "ProductType", "CPU" }.Select(n => FindControl<Label>(f, n).Text));
                });
                // IR-LEARNER.bin is served too, but only the file matching the device type is
                // offered.
                Assert.Equal(new[] { "DALI-GW.bin" }, offered);
                Assert.Equal(Firmware("DALI-GW"), File.ReadAllBytes(downloaded));
                File.Delete(downloaded);
                Assert.True(PublicVariable.isUpgradeDeviceInfoSuccess);
                // Device memory from 0x1000 holds the whole file, which is 395 bytes for a 12-byte
                // type.
                Assert.Equal(Firmware("DALI-GW"), (byte[])Memory("1.1.116").Read(Firmware("DALI-GW").Length, 0x1000));
            }, null, ("DALI-GW.bin", Firmware("DALI-GW")), ("IR-LEARNER.bin", Firmware("IR-LEARNER")));
        }

        [Fact]
        public void AWallPanelIsOfferedItsFirmwareWithTheSixteenByteTypeAndAcceptsIt()
        {
            // The 16-byte type field makes this file 399 bytes.
            byte[] panel = Firmware("HKLS-WK-RM401", 16);
            // Preset before the form reads the device: the type padded to 16 bytes and the CPU to
            // 12, written at 0xFF04 as space-separated decimal byte values.
            Memory("1.1.118").Write(0xFF04, string.Join(" ", Encoding.ASCII.GetBytes("HKLS-WK-RM401".PadRight(16, '\0') + "STM32".PadRight(12, '\0'))));
            WithCloud(baseUrl =>
            {
                var offered = UpgradeOnline("1.1.118", "HKLS-WK-RM401", baseUrl, f =>
                    Assert.Equal(new[] { "HKLS-WK-RM401", "STM32" }, new[] { "ProductType", "CPU" }.Select(n => FindControl<Label>(f, n).Text)));
                // DALI-GW.bin is served as well, yet only the panel's own file is offered.
                Assert.Equal(new[] { "HKLS-WK-RM401.bin" }, offered);
                Assert.Equal(panel, (byte[])Memory("1.1.118").Read(panel.Length, 0x1000));
            }, null, ("HKLS-WK-RM401.bin", panel), ("DALI-GW.bin", Firmware("DALI-GW")));
        }

        [Fact]
        public void WithNoCloudAnsweringTheFirmwareListIsEmpty()
        {
            // The port from FreePort is released with nothing listening, so no cloud answers at
            // this base URL.
            var offered = UpgradeOnline("1.1.117", "DALI-GW", "http://127.0.0.1:" + FreePort(), f => { });
            Assert.Empty(offered);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BarCode;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using KnxCommunication;
using Xunit;

namespace EvtaLia5.Tests
{
    // The KNX interface driver stand-in (stubs/Falcon) and its simulated line, through the program's own callers;
    // the keyboard hooks and the label control of stubs/SplashForm and stubs/BarCode.
    [Collection("Falcon")]
    public class FalconStandInTests
    {
        private static readonly string Settings =
            Path.Combine(Path.GetDirectoryName(typeof(ConnectionManagerClass).Assembly.Location), "FalconConnections.xml");

        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        [Fact]
        public void CommunicationApplyMakesTheChosenConnectionTheDefault()
        {
            const string edi = "{1aa85487-4a36-477f-ba07-5020743d4cb2}";
            File.WriteAllText(Settings, "<FalconConnections Default=\"Line A\">" +
                "<Connection Name=\"Line A\" Edi=\"" + edi + "\" Parameters=\"Line=Simulated;MaxApdu=55\" LocalAddress=\"4607\" />" +
                "<Connection Name=\"Line B\" Edi=\"" + edi + "\" Parameters=\"Line=Simulated;MaxApdu=15\" LocalAddress=\"4606\" />" +
                "</FalconConnections>");
            string ini = Path.GetTempFileName();
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            try
            {
                using (var frm = new FrmCommunication(""))
                {
                    Call(frm, "getInterface");
                    var cb = (ComboBox)typeof(FrmCommunication).GetField("cbInterface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
                    Assert.Equal(new[] { "Line A", "Line B" }, cb.Items.Cast<object>().Select(x => x.ToString()));
                    cb.SelectedIndex = 1;
                    Call(frm, "ApplyAndClose", false);
                }
                Assert.Equal("Line B", new ConnectionManagerClass().GetDefaultConnection().Name);
                Assert.Equal("Line B", KnxFalconCommunicate.strInterface);
                Assert.Equal("Line B", PublicVariable.iniDefault.ReadValue("Connection", "Name"));
            }
            finally
            {
                KnxFalconCommunicate.strInterface = "";
                File.Delete(Settings);
                File.Delete(ini);
            }
        }

        [Fact]
        public void DownloadedBufferReadsBackFromTheDevice()
        {
            KnxFalconCommunicate.strInterface = "";
            byte[] data = Enumerable.Range(1, 12).Select(i => (byte)(i * 7)).ToArray();
            var knx = new KnxFalconCommunicate();
            var done = new ManualResetEventSlim();
            CompleteStatus result = CompleteStatus.Error;
            knx.ProgressChanged += e => { };
            knx.DownloadResult += e => { result = e.Result; done.Set(); };
            knx.DownloadInfoToDevice(0, "1.1.42", data, null, 0x0E57, 0x4000, 0, null);
            Assert.True(done.Wait(10000));
            Assert.Equal(CompleteStatus.Success, result);

            var conn = (IConnectionCustom)new ClassCreatorClass().CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
            conn.TargetAddress = "1.1.42";
            var manager = new ConnectionManagerClass();
            Assert.Equal(DeviceOpenError.DOE_ok, conn.Open2(manager.GetDefaultConnection().guidEdi, manager.GetDefaultConnection().Parameters));
            var memory = new MemoryAccessClass { Connection = (IConnection)conn };
            Assert.Equal(data, (byte[])memory.Read(12, 0x4000));
        }

        [Fact]
        public void DaliGatewayMovesABallastAsFrmChangeAddressAsksAndReportsIt()
        {
            SimulatedLine.AddDaliGateway("3/0/1", "3/0/2");
            var dl = new DALI { Requeststring = "3/0/1", Responsestring = "3/0/2" };
            PublicVariable.IsAddressManageSuccess = false;
            dl._ptrGroupDataTransfer.Write(dl.Requeststring, Priority.PriorityLow, 6, false, "0 2 255 255 3 40 00 00 00 00 00 00 00 00");
            DateTime start = DateTime.Now;
            while (!PublicVariable.IsAddressManageSuccess && (DateTime.Now - start).TotalSeconds < 5) Thread.Sleep(10);
            Assert.True(PublicVariable.IsAddressManageSuccess);

            Assert.True(dl.readAddressInfoAsUSB());
            Assert.True(dl.addressinfo[40].IsExsit);
            Assert.False(dl.addressinfo[3].IsExsit);
            Assert.True(dl.addressinfo[0].IsExsit);
        }

        [Fact]
        public void HooksRaiseTheirEventsFromTheProgramsKeys()
        {
            var hook = new UserActivityHook();
            Keys down = Keys.None;
            hook.KeyDownEvent += (s, e) => down = e.KeyCode;
            var m = Message.Create(IntPtr.Zero, 0x100, (IntPtr)(int)Keys.ControlKey, IntPtr.Zero);
            hook.PreFilterMessage(ref m);
            Assert.Equal(Keys.ControlKey, down);

            var scanner = new BardCodeHooK();
            string code = null;
            scanner.BarCodeEvent += b => code = b.BarCode;
            foreach (char c in "SN0042\r")
            {
                var ch = Message.Create(IntPtr.Zero, 0x102, (IntPtr)c, IntPtr.Zero);
                scanner.PreFilterMessage(ref ch);
            }
            Assert.Equal("SN0042", code);
        }

        [Fact]
        public void LabelControlDrawsTheQrCodes()
        {
            using (var shapes = new vectShapes { Size = new System.Drawing.Size(500, 200), BackColor = System.Drawing.Color.White, Zoom = 1f })
            {
                shapes.s.CommonQr(25, 100, 3, 3, "0000000000FF", "ID:0000000000FF Hex", 6.5f, "SN0042");
                shapes.s.CommonQrSpenl(10, 100, 140, 3, "SN0042", "SN0042", 5.5f);
                Assert.Equal(2, shapes.s.List.Count);
                using (var bmp = new System.Drawing.Bitmap(500, 200))
                {
                    shapes.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 500, 200));
                    int dark = 0;
                    for (int x = 0; x < 120; x++)
                        for (int y = 0; y < 120; y++)
                            if (bmp.GetPixel(x, y).GetBrightness() < 0.3f) dark++;
                    Assert.True(dark > 500);
                }
            }
        }
    }
}

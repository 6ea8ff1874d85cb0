/*
 * Checks that a device remark written over local UDP can be read back through an MQTT broker. A
 * broker process and a bus-device process are started, the remark is saved, and the cloud helper
 * is redirected to a temporary ini. The test then signs in, fetches the MQTT connect info, sets
 * the gateway id and key, and starts MQTT. It polls until the link type becomes MQTT before
 * reading, then closes MQTT and polls until the type is back to Local.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommonUserControl;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    // The remote link: the broker that the cloud stand-in's MQTT connect info names, and stubs/BusDevice's remote
    // gateway there, answering HDLUDP's AES-encrypted bus frames; each is started on a free port.
    public class RemoteLinkTests
    {
        [Fact]
        public void TheRemoteLinkReadsADevicesRemarkThroughTheBroker()
        {
            // The same key goes to the bus-device process through --aes-key and to
            // CsConst.CurrentRemoteGateway below.
            const string aesKey = "fedcba9876543210";
            // The broker is started first so the bus-device process can reach it; disposal runs in
            // reverse order, stopping the device process before the broker.
            using (var broker = new LocalMosquitto())
            using (new BusDeviceStandIn("--broker tcp://127.0.0.1:" + broker.Port + " --gateway 4343 --aes-key " + aesKey))
            {
                // Saving first gives the later remote read a known value to compare against.
                Assert.True(new DeviceBasic { SubnetID = 1, DeviceID = 50, Remark = "Remote hall" }.SaveDeviceRemark()); // over UDP
                CloudTests.WithCloud(baseUrl =>
                {
                    // The previous ini is kept so the finally block can restore it; the temporary
                    // file keeps the BaseUrl write out of the real ini.
                    var cloudIni = ControlCommonCscont.DefaultIni;
                    ControlCommonCscont.DefaultIni = new IniFile(Path.GetTempFileName());
                    ControlCommonCscont.DefaultIni.IniWriteValue("Clound", "BaseUrl", baseUrl);
                    try
                    {
                        // A code of 0 is treated as success; the sign-in fills
                        // CommonHelper.SignResponeDataTm, which the next line builds the access
                        // token from.
                        Assert.Equal(0, AccountInfo.GetSignObject("user@example.com", "<PASSWORD>").code);
                        var account = new AccountInfo { accessToken = CommonHelper.SignResponeDataTm.headerPrefix + CommonHelper.SignResponeDataTm.accessToken };
                        Assert.Equal(0, UploadProjectInfoToClound.GetMQTTConnectInfo(account));
                        // This must match the --gateway value given to the bus-device process.
                        CsConst.CurrentRemoteGateway.gatewayId = 4343;
                        CsConst.CurrentRemoteGateway.aesKey = aesKey;
                        HDLUDP.SignMqttServer();
                        // The switch to MQTT is polled rather than assumed, because it is not
                        // taken as done when SignMqttServer returns.
                        Assert.True(WaitFor(() => CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT));

                        // Another object of the device reads the remark through the broker.
                        var remote = new DeviceBasic { SubnetID = 1, DeviceID = 50 };
                        // This object has no Remark set, so "Remote hall" can only come back
                        // through the read.
                        Assert.True(remote.ReadDeviceRemark());
                        Assert.Equal("Remote hall", remote.Remark);
                    }
                    finally
                    {
                        // Closing in finally shuts MQTT down even when an assertion failed, and
                        // waiting for Local leaves the next test on the local link.
                        HDLUDP.CloaseMqtt();
                        Assert.True(WaitFor(() => CsConst.myRemoteConnecType == CsConst.RemoteConnecType.Local));
                        ControlCommonCscont.DefaultIni = cloudIni;
                    }
                }, "tcp://127.0.0.1:" + broker.Port);
            }
        }

        /// <summary>
        /// Polls every 20 ms and returns false once more than the limit has elapsed; with the
        /// default of 5000 that is about 250 checks.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Debian's mosquitto on a free port of 127.0.0.1, anonymous, for one test.</summary>
        private sealed class LocalMosquitto : IDisposable
        {
            private readonly Process process;
            private readonly string config = Path.GetTempFileName();
            public int Port { get; }

            public LocalMosquitto()
            {
                Port = CloudTests.FreePort();
                // The broker listens only on loopback at the chosen port and accepts clients
                // without credentials.
                File.WriteAllText(config, "listener " + Port + " 127.0.0.1\nallow_anonymous true\n");
                // Falls back to a PATH lookup when the fixed path is absent.
                var exe = File.Exists("/usr/sbin/mosquitto") ? "/usr/sbin/mosquitto" : "mosquitto";
                process = Process.Start(new ProcessStartInfo(exe, "-c \"" + config + "\"") { UseShellExecute = false });
                CloudTests.WaitUntilListening("127.0.0.1", Port, "mosquitto", 5000);
            }

            public void Dispose()
            {
                // The process is killed only if it is still running, and the wait for exit comes
                // before the config file is deleted.
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
                File.Delete(config);
            }
        }
    }
}

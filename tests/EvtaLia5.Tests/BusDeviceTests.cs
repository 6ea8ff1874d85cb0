/*
 * Tests DeviceBasic, CurtainModule and RS232 against a BusDevice.exe process that BusDeviceStandIn
 * starts for each test. Its constructor opens the library's UDP socket once per process, picks a
 * free loopback address and UDP port, starts the process and repoints CsConst.myDestIP and
 * myDesPort at it; Dispose puts them back and ends the process. Each online test writes through
 * one object and reads back through a fresh object with the same subnet and device ID, so the
 * asserted values can only come from the device's replies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    public class BusDeviceTests
    {
        [Fact]
        public void ARemarkSavedOverUdpIsReadBackByAnotherObjectOfTheDevice()
        {
            using (new BusDeviceStandIn())
            {
                var device = new DeviceBasic { SubnetID = 1, DeviceID = 30, Remark = "Hall light" };
                Assert.True(device.SaveDeviceRemark());
                Assert.False(device.isSaveRemark);
                // No Remark is set here, so the asserted value can only come from the device's
                // reply.
                var again = new DeviceBasic { SubnetID = 1, DeviceID = 30 };
                Assert.True(again.ReadDeviceRemark());
                Assert.Equal("Hall light", again.Remark);
            }
        }

        [Fact]
        public void AShortDatagramOnTheBusSocketDoesNotStopReception()
        {
            using (new BusDeviceStandIn())
            {
                var device = new DeviceBasic { SubnetID = 1, DeviceID = 31, Remark = "Porch" };
                Assert.True(device.SaveDeviceRemark()); // the library's socket is receiving
                using (var stray = new UdpClient())
                    stray.Send(new byte[12], 12, new IPEndPoint(IPAddress.Parse(CommonHelper.myLocalIP), 6000));
                var again = new DeviceBasic { SubnetID = 1, DeviceID = 31 };
                Assert.True(again.ReadDeviceRemark());
                Assert.Equal("Porch", again.Remark);
            }
        }

        [Fact]
        public void ACurtainModuleReadsItsChannelsFromTheDevice()
        {
            using (new BusDeviceStandIn())
            {
                // An intMaxValue of 2 matches the two channels added below.
                var saved = new CurtainModule { SubnetID = 1, DeviceID = 10, DeviceType = 700, intMaxValue = 2 };
                saved.myCurtainChannel.Add(new CurtainChannel(saved.DeviceGuid, saved.ProjectGuid) { LoopID = 1, Name = "Left", ForwardRunTime = 300, BackwardRunTime = 280 });
                saved.myCurtainChannel.Add(new CurtainChannel(saved.DeviceGuid, saved.ProjectGuid) { LoopID = 2, Name = "Right", ForwardRunTime = 1200 });
                Assert.True(saved.SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo));

                // A new object of the same device learns both halves of each loop from the replies.
                var read = new CurtainModule { SubnetID = 1, DeviceID = 10, DeviceType = 700, intMaxValue = 2 };
                Assert.True(read.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo));
                Assert.Equal(2, read.myCurtainChannel.Count);
                // Packing the fields into object arrays checks loop, name and both run times in
                // one assertion; the second channel's backward time is not checked.
                Assert.Equal(new object[] { 1, "Left", 300, 280 }, new object[] { read.myCurtainChannel[0].LoopID, read.myCurtainChannel[0].Name, read.myCurtainChannel[0].ForwardRunTime, read.myCurtainChannel[0].BackwardRunTime });
                Assert.Equal(new object[] { 2, "Right", 1200 }, new object[] { read.myCurtainChannel[1].LoopID, read.myCurtainChannel[1].Name, read.myCurtainChannel[1].ForwardRunTime });
                // The read records the AllInfo page number in ReadedPages.
                Assert.Contains((int)DeviceBasic.DeviceReadPageDefine.AllInfo, read.ReadedPages);
            }
        }

        [Fact]
        public void Rs232ReadsOfflineAndRefusesTheCommandsTheCodeDoesNotShowOnline()
        {
            // This runs outside any BusDeviceStandIn, so the offline read succeeds with no device
            // process running.
            var offline = new RS232 { SubnetID = 1, DeviceID = 40, DeviceAddType = CommonEnum.DeviceAddType.OffLineAdd };
            Assert.True(offline.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo));
            using (new BusDeviceStandIn())
            {
                var online = new RS232 { SubnetID = 1, DeviceID = 40, DeviceAddType = CommonEnum.DeviceAddType.OnlineSearch };
                // Online, the same read throws NotSupportedException, and its message names the
                // serial-parameter read command.
                var refused = Assert.Throws<NotSupportedException>(() => online.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo));
                Assert.Contains("RENVETOWriteCMD.RS232SeriesParamAreaRead", refused.Message);
            }
        }
    }

    /// <summary>
    /// stubs/BusDevice for one test, on a loopback address of its own: bus devices on a free UDP port, the link
    /// gateway on TCP 8586 there (the port GateWayCommon connects to). HDLUDP's socket is opened once, on another
    /// loopback address, and points at the stand-in while it runs.
    /// </summary>
    internal sealed class BusDeviceStandIn : IDisposable
    {
        /// <summary>
        /// Shared by every instance, so successive FreeLoopback calls draw different addresses.
        /// </summary>
        private static readonly Random random = new Random();
        /// <summary>
        /// Static, so HDLUDP.IniTheSocket runs once per test process and later instances keep the
        /// first CommonHelper.myLocalIP.
        /// </summary>
        private static bool socketOpen;
        private readonly Process process;
        /// <summary>
        /// Field initializers run before the constructor changes these, so Dispose restores the
        /// destination that was in force before this instance.
        /// </summary>
        private readonly string oldIP = CsConst.myDestIP;
        private readonly int oldPort = CsConst.myDesPort;
        public string Address { get; }

        public BusDeviceStandIn(string options = "")
        {
            if (!socketOpen)
            {
                // Ports 6000 and 6008 must be free for both TCP and UDP on the address the
                // library's socket uses; the short-datagram test sends to port 6000 there.
                CommonHelper.myLocalIP = FreeLoopback(6000, 6008);
                HDLUDP.IniTheSocket();
                socketOpen = true;
            }
            // Port 8586 is fixed, so the address is chosen where it is free.
            Address = FreeLoopback(8586);
            // Binding port 0 lets the system pick a free UDP port, which is released so
            // BusDevice.exe can take it.
            var probe = new UdpClient(new IPEndPoint(IPAddress.Parse(Address), 0));
            int port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            string exe = Path.Combine(Path.GetDirectoryName(typeof(BusDeviceStandIn).Assembly.Location), "BusDevice.exe");
            // The exe path is quoted for spaces, and options are appended after the UDP and TCP
            // endpoints.
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --udp " + Address + ":" + port + " --tcp " + Address + ":8586 " + options) { UseShellExecute = false });
            // Readiness is judged by the TCP listener, and the wait fails the test after 10
            // seconds.
            CloudTests.WaitUntilListening(Address, 8586, "the bus device stand-in");
            // Repointed only after the process is listening.
            CsConst.myDestIP = Address;
            CsConst.myDesPort = port;
        }

        /// <summary>A random 127.x.y.z on which the given TCP and UDP ports are free.</summary>
        public static string FreeLoopback(params int[] ports)
        {
            while (true)
            {
                // Random.Next has exclusive upper bounds, so the second and third octets run from
                // 1 to 254 and the last from 2 to 254, e.g. 127.45.3.200.
                var address = new IPAddress(new byte[] { 127, (byte)random.Next(1, 255), (byte)random.Next(1, 255), (byte)random.Next(2, 255) });
                try
                {
                    // Each port is bound for TCP, then for UDP, and released at once; a
                    // SocketException from any of them, such as a port in use, drops the address
                    // and another is drawn.
                    foreach (int port in ports)
                    {
                        var tcp = new TcpListener(address, port);
                        tcp.Start();
                        tcp.Stop();
                        new UdpClient(new IPEndPoint(address, port)).Close();
                    }
                    return address.ToString();
                }
                catch (SocketException) { }
            }
        }

        public void Dispose()
        {
            // Restored first, so the next test starts from the earlier destination even if ending
            // the process throws.
            CsConst.myDestIP = oldIP;
            CsConst.myDesPort = oldPort;
            // Killed only if still running, then awaited for up to 5 seconds.
            if (!process.HasExited) process.Kill();
            process.WaitForExit(5000);
        }
    }
}

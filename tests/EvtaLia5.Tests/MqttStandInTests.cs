using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DeviceCommon;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;
using Xunit;

namespace EvtaLia5.Tests
{
    public class MqttStandInTests
    {
        [Fact]
        public void HdludpPublishesBusFramesToTheBrokerAndReceivesTheGatewaysReplies()
        {
            using (var broker = new LocalMosquitto())
            {
                const string aesKey = "0123456789abcdef";
                CsConst.isCheckCRCWhenReceive = true;
                CsConst.CurrentRemoteGateway = new UploadProjectInfoToClound.GetGatewayListRespone
                {
                    url = "tcp://127.0.0.1:" + broker.Port, gatewayId = 4242, homeId = 77,
                    clientId = "evta-test", userName = "", passWord = "", aesKey = aesKey
                };

                // The gateway's side, on the stand-in API directly.
                var down = new BlockingCollection<MqttApplicationMessage>();
                var gateway = new MqttFactory().CreateMqttClient();
                gateway.ApplicationMessageReceived += (s, e) => down.Add(e.ApplicationMessage);
                gateway.ConnectAsync(new MqttClientOptionsBuilder().WithClientId("gateway").WithTcpServer("127.0.0.1", broker.Port)
                    .WithCommunicationTimeout(TimeSpan.FromSeconds(5)).WithKeepAlivePeriod(TimeSpan.FromSeconds(15)).Build()).Wait();
                gateway.SubscribeAsync(new List<TopicFilter> { new TopicFilter("/user/4242/custom/native/buspro/down", MqttQualityOfServiceLevel.AtLeastOnce) }).Wait();

                HDLUDP.SignMqttServer();
                Assert.True(WaitFor(() => CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT));

                // Publishing: a frame sent while connected remotely goes to the broker, AES-encrypted.
                var sent = HDLUDP.PackAndSend(new byte[] { 1, 2, 3 }, 58701, 1, 2, false);
                HDLUDP.SendBufToRemote(sent, "127.0.0.1", 6000, false);
                Assert.True(down.TryTake(out var published, 5000));
                Assert.Equal(sent, HDLUDP.AesDecryptByte(published.Payload, aesKey));

                // Receiving: the gateway's reply on /BusGateWayToClient/<id>/Common reaches HDLUDP's receive queues.
                var reply = HDLUDP.PackAndSend(new byte[] { 9, 8, 7, 6 }, 58701, 1, 2, false);
                Func<bool> received = () => UDPReceive.CMD_E54DQueue.Any(x => x.BytesData.SequenceEqual(reply));
                for (int i = 0; i < 20 && !received(); i++) // HDLUDP subscribes without waiting, so repeat until it has
                {
                    gateway.PublishAsync(new MqttApplicationMessage
                    {
                        Topic = "/BusGateWayToClient/4242/Common", Payload = HDLUDP.AesEncryptByte(reply, aesKey),
                        QualityOfServiceLevel = MqttQualityOfServiceLevel.AtLeastOnce
                    }).Wait();
                    WaitFor(received, 250);
                }
                Assert.True(received());

                HDLUDP.CloaseMqtt();
                Assert.True(WaitFor(() => CsConst.myRemoteConnecType == CsConst.RemoteConnecType.Local));
                gateway.DisconnectAsync().Wait();
            }
        }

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
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                File.WriteAllText(config, "listener " + Port + " 127.0.0.1\nallow_anonymous true\n");
                var exe = File.Exists("/usr/sbin/mosquitto") ? "/usr/sbin/mosquitto" : "mosquitto";
                process = Process.Start(new ProcessStartInfo(exe, "-c \"" + config + "\"") { UseShellExecute = false });
                Assert.True(WaitFor(() =>
                {
                    try { using (new TcpClient("127.0.0.1", Port)) return true; }
                    catch (SocketException) { return false; }
                }), "mosquitto did not start");
            }

            public void Dispose()
            {
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
                File.Delete(config);
            }
        }
    }
}

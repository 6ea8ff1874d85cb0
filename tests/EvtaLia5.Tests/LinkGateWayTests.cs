using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DeviceCommon;
using LinkGateWay;
using Xunit;

namespace EvtaLia5.Tests
{
    public class LinkGateWayTests
    {
        [Fact]
        public void ModifyNetworkInfoSendsOnlyTheChangedIpToTheGatewayAndFollowsIt()
        {
            var gate = new GateWayCommon();
            gate.objects.device_mac = "AABBCCDDEEFF";
            gate.objects.ip_address = "127.0.0.1";
            gate.objects.netmask = "255.255.255.0";
            gate.objects.isSaveip_address = gate.objects.isSavenetmask = gate.objects.isSavedevice_mac = false;

            // A fake gateway on its TCP port answers the edit with the request's id, as a gateway does.
            var listener = new TcpListener(IPAddress.Loopback, 8586);
            listener.Start();
            Task<string> fake = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream s = client.GetStream();
                    var buf = new byte[4096];
                    string text = "";
                    int n;
                    // Reads until the body announced by the Length header is in.
                    while (!Regex.IsMatch(text, "Length:(\\d+)\r\n\r\n") ||
                           text.Substring(text.IndexOf("\r\n\r\n") + 4).Length < int.Parse(Regex.Match(text, "Length:(\\d+)").Groups[1].Value))
                    {
                        if ((n = s.Read(buf, 0, buf.Length)) <= 0) break;
                        text += Encoding.UTF8.GetString(buf, 0, n);
                    }
                    string body = "{\"id\":\"" + Regex.Match(text, "\"id\":\"([^\"]+)\"").Groups[1].Value + "\"}";
                    byte[] reply = Encoding.UTF8.GetBytes("Topic:/user/AABBCCDDEEFF/custom/gateway/edit_reply\r\nLength:" + body.Length + "\r\n\r\n" + body);
                    s.Write(reply, 0, reply.Length);
                    Task.Delay(500).Wait();
                    return text;
                }
            });
            try
            {
                using (var form = new FrmModifyNetworkInfo(gate))
                {
                    form.Controls["txtIP"].Text = "127.0.0.2";
                    Assert.True(form.SaveInfo());
                }
                Assert.True(fake.Wait(10000), "the gateway got no edit message");
                string sent = fake.Result;
                Assert.Contains("Topic:/user/AABBCCDDEEFF/custom/gateway/edit", sent);
                Assert.Contains("\"ip_address\":\"127.0.0.2\"", sent);
                Assert.DoesNotContain("netmask", sent);
                Assert.False(gate.objects.isSaveip_address);
                Assert.Equal("127.0.0.2", gate.IPAddressForConnectTmp);
            }
            finally
            {
                listener.Stop();
                gate.closeClient();
            }
        }
    }
}

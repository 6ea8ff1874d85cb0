// Stand-in for the link gateway's TCP side (KNXUDP.FinalTcpSendArray / GateWayCommon): each message is
// "Topic:/user/<gateway MAC>/custom/<path>\r\nLength:n\r\n\r\n" + n bytes of JSON holding an "id". Each gateway
// MAC that is addressed is one gateway that keeps its settings in memory; it answers every message on
// "<topic>_reply" with the request's id, and:
//  - ".../get" and ".../list/get" return the stored "objects" (the gateway's own settings, which start with its
//    MAC and the address it was reached on, for "gateway/get"; an empty list or object for the others);
//  - ".../edit", ".../set" and ".../add" merge the request's "objects" into the stored ones, and ".../cover/add"
//    replaces them. "gateway/remote/..." are the gateway's own settings too. A changed ip_address is listened
//    on as well, as a gateway that moved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BusDevice
{
    public static class LinkGateway
    {
        // Per gateway MAC, per path without its verb: the stored "objects".
        private static readonly Dictionary<string, Dictionary<string, JToken>> gateways = new Dictionary<string, Dictionary<string, JToken>>();
        private static int port;

        public static void Listen(IPEndPoint endPoint)
        {
            port = endPoint.Port;
            var listener = new TcpListener(endPoint);
            listener.Start();
            new Thread(() => { while (true) { TcpClient client = listener.AcceptTcpClient(); new Thread(() => Serve(client)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                string address = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString();
                var buffer = new List<byte>();
                var chunk = new byte[4096];
                int n;
                try
                {
                    while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                        Match head;
                        while ((head = Regex.Match(Encoding.UTF8.GetString(buffer.ToArray()), "^Topic:([^\r\n]*)\r\nLength:(\\d+)\r\n\r\n")).Success)
                        {
                            int headLength = Encoding.UTF8.GetByteCount(head.Value), bodyLength = int.Parse(head.Groups[2].Value);
                            if (buffer.Count < headLength + bodyLength) break;
                            string body = Encoding.UTF8.GetString(buffer.GetRange(headLength, bodyLength).ToArray());
                            buffer.RemoveRange(0, headLength + bodyLength);
                            string reply;
                            try { reply = Answer(head.Groups[1].Value, body, address); }
                            catch (JsonException) { continue; } // not JSON (an encrypted body): no answer
                            byte[] bytes = Encoding.UTF8.GetBytes("Topic:" + head.Groups[1].Value + "_reply\r\nLength:" + Encoding.UTF8.GetByteCount(reply) + "\r\n\r\n" + reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>Answers one message of a gateway reached on address; returns the reply's JSON body.</summary>
        public static string Answer(string topic, string body, string address)
        {
            Match path = Regex.Match(topic, "^/user/([^/]*)/custom/(.+?)(/list/get|/cover/add|/get|/edit|/set|/add)?$");
            JObject request = JObject.Parse(body);
            var reply = new JObject { ["id"] = request["id"] };
            string mac = path.Groups[1].Value.ToUpper(), key = path.Groups[2].Value.Replace("gateway/remote", "gateway"), verb = path.Groups[3].Value;
            lock (gateways)
            {
                if (!gateways.TryGetValue(mac, out Dictionary<string, JToken> settings))
                    gateways[mac] = settings = new Dictionary<string, JToken> { ["gateway"] = new JObject { ["device_mac"] = mac, ["ip_address"] = address } };
                settings.TryGetValue(key, out JToken stored);
                JToken objects = request["objects"];
                if (verb.EndsWith("get"))
                    reply["objects"] = stored ?? (verb == "/list/get" ? (JToken)new JArray() : new JObject());
                else if (verb == "" || objects == null) { }
                else if (verb == "/cover/add" || stored == null || stored.Type != objects.Type)
                    settings[key] = objects;
                else if (objects is JArray)
                    settings[key] = new JArray(((JArray)stored).Concat(objects));
                else
                {
                    string oldAddress = (string)stored["ip_address"];
                    ((JObject)stored).Merge(objects);
                    if (key == "gateway" && (string)stored["ip_address"] != oldAddress && IPAddress.TryParse((string)stored["ip_address"], out IPAddress moved))
                        try { Listen(new IPEndPoint(moved, port)); } catch (SocketException) { }
                }
            }
            return reply.ToString(Formatting.None);
        }
    }
}

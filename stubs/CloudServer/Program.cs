// Stand-in for the maker's cloud, which cannot be had here: a small HTTP server on 127.0.0.1 answering only the
// paths the online firmware upgrade and the remote link call (UploadProjectInfoToClound, through CommonHttpHlper
// with [Clound] BaseUrl pointing here), in the shape the code deserialises ({ code, data, message }, code 0 = OK).
//   CloudServer [port (8090)] [firmware folder (Firmware)] [broker url (tcp://127.0.0.1:1883)]
// - sign-in (strLogic): any account is signed in, as a sign-in stand-in does; nothing else is checked.
// - firmware list (strGetFirewareList): the files of the folder whose header, read in either of frmUpgrade's layouts
//   (the marker "abcdefghijklmnopqrstuvwxyz:", then ID 2 bytes, version 2, type 12 and CPU 12, or, as for its
//   wall panels, type 16 and CPU 12), names the requested product type and CPU; all are KNX firmware. Each entry:
//   file name, version, MD5, download URL served here.
// - firmware download (/firmware/<name>): the file as it is.
// - MQTT connect info (strGetGatewayMqttInfo): the broker url, a new client id, no user name or password.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public static class Program
    {
        private static readonly byte[] HeaderMarker = Encoding.ASCII.GetBytes("abcdefghijklmnopqrstuvwxyz:");
        private static string baseUrl, folder, brokerUrl;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "Firmware");
            brokerUrl = args.Length > 2 ? args[2] : "tcp://127.0.0.1:1883";
            baseUrl = "http://127.0.0.1:" + port;
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            Console.WriteLine("Cloud stand-in on " + baseUrl + ", firmware from " + folder + ", broker " + brokerUrl);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (path.StartsWith("/firmware/"))
                {
                    string file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring(10))));
                    if (File.Exists(file)) Send(context, 200, File.ReadAllBytes(file));
                    else Send(context, 404, new byte[0]);
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject request = body.Trim().StartsWith("{") ? JObject.Parse(body) : new JObject();
                object data;
                if (path == "/smart-footstone/user/oauth/login")
                    data = new { userType = "user", headerPrefix = "Bearer ", accessToken = Guid.NewGuid().ToString("N"), refreshToken = Guid.NewGuid().ToString("N"), userId = 1, companyId = 1 };
                else if (path == "/smart-footstone/firmware/getFirmwareFileByProcotype")
                    data = FirmwareList((string)request["productType"], (string)request["cpu"], (string)request["protocolType"]);
                else if (path == "/home-wisdom/program/center/getMqttRemoteInfo")
                    data = new { url = brokerUrl, clientId = "evta-" + Guid.NewGuid().ToString("N"), userName = "", passWord = "" };
                else
                {
                    Reply(context, 404, new { code = 404, message = "not served by the cloud stand-in: " + path });
                    return;
                }
                Reply(context, 200, new { code = 0, data, message = "success" });
            }
            catch (Exception ex)
            {
                Reply(context, 500, new { code = 500, message = ex.Message });
            }
        }

        private static List<object> FirmwareList(string productType, string cpu, string protocolType)
        {
            var list = new List<object>();
            if (!Directory.Exists(folder) || !string.Equals(protocolType, "KNX", StringComparison.OrdinalIgnoreCase)) return list;
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
            {
                byte[] bytes = File.ReadAllBytes(file);
                int h = IndexOf(bytes, HeaderMarker) + HeaderMarker.Length;
                if (h < HeaderMarker.Length || !new[] { 12, 16 }.Any(type => bytes.Length >= h + 16 + type
                    && string.Equals(Text(bytes, h + 4, type).Replace("/", ""), productType, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Text(bytes, h + 4 + type, 12), cpu, StringComparison.OrdinalIgnoreCase))) continue;
                string name = Path.GetFileName(file);
                using (MD5 md5 = MD5.Create())
                    list.Add(new
                    {
                        distributedMark = name,
                        firmwareVersion = ((bytes[h + 2] & 0xF0) >> 4).ToString("X2") + "." + (bytes[h + 2] & 0x0F).ToString("X2") + "-" + bytes[h + 3].ToString("X2"),
                        md5 = string.Concat(md5.ComputeHash(bytes).Select(b => b.ToString("x2"))),
                        encryptionFileUrl = baseUrl + "/firmware/" + Uri.EscapeDataString(name)
                    });
            }
            return list;
        }

        private static int IndexOf(byte[] bytes, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= bytes.Length; i++)
            {
                int k = 0;
                while (k < pattern.Length && bytes[i + k] == pattern[k]) k++;
                if (k == pattern.Length) return i;
            }
            return -1;
        }

        private static string Text(byte[] bytes, int start, int length)
        {
            return Encoding.ASCII.GetString(bytes, start, length).Replace("\0", "").Trim();
        }

        private static void Reply(HttpListenerContext context, int status, object answer)
        {
            context.Response.ContentType = "application/json";
            Send(context, status, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer)));
        }

        private static void Send(HttpListenerContext context, int status, byte[] content)
        {
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.Close();
        }
    }
}

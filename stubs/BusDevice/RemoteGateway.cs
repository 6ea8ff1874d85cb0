// Stand-in for the bus gateway's remote side: it joins the MQTT broker as gateway <id>, where HDLUDP.SignMqttServer
// reaches it. HDLUDP.SendBufToRemote publishes each bus frame AES-encrypted (CBC, key and IV the UTF-8 bytes of the
// gateway's AES key, PKCS7) on /user/<id>/custom/native/buspro/down, and the same frame on the older
// /ClientToBusGateWay/<id>/Common/, which is left alone so that a frame is answered once. The frame is answered by
// BusDevices.Answer, as over UDP, and each reply goes back encrypted the same way on /BusGateWayToClient/<id>/Common,
// which HDLUDP subscribes to.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;

namespace BusDevice
{
    public static class RemoteGateway
    {
        /// <summary>Connects to the broker (url tcp://host:port) and subscribes; returns when the gateway listens.</summary>
        public static void Join(string broker, string gatewayId, string aesKey)
        {
            string[] server = broker.Split(new[] { "//" }, StringSplitOptions.RemoveEmptyEntries)[1].Split(':');
            IMqttClient client = new MqttFactory().CreateMqttClient();
            client.ApplicationMessageReceived += (s, e) =>
            {
                byte[] frame;
                try { frame = Crypt(e.ApplicationMessage.Payload, aesKey, false); }
                catch (CryptographicException) { return; } // not encrypted with the gateway's key: no answer
                foreach (byte[] reply in BusDevices.Answer(frame))
                    client.PublishAsync(new MqttApplicationMessage
                    {
                        Topic = "/BusGateWayToClient/" + gatewayId + "/Common", Payload = Crypt(reply, aesKey, true),
                        QualityOfServiceLevel = MqttQualityOfServiceLevel.AtLeastOnce
                    });
            };
            client.ConnectAsync(new MqttClientOptionsBuilder().WithClientId("gateway-" + gatewayId).WithTcpServer(server[0], int.Parse(server[1])).Build()).Wait();
            client.SubscribeAsync(new List<TopicFilter> { new TopicFilter("/user/" + gatewayId + "/custom/native/buspro/down", MqttQualityOfServiceLevel.AtLeastOnce) }).Wait();
        }

        private static byte[] Crypt(byte[] data, string aesKey, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = aes.IV = Encoding.UTF8.GetBytes(aesKey);
                ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}

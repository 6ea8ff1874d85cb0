/*
 * Represents a gateway whose device read and save send nothing and only report progress, plus an
 * MQTT link to the device's address on port 1883. IniMqtt creates and connects the client, and the
 * connection events keep isMqttConnected in step. Messages on upgrade and debug response topics
 * are parsed as JSON from their first '{' and turned into OnProcess values. mqttSendData publishes
 * text to a topic through the same client.
 */
using static DeviceCommon.GateWayCommon;
using MQTTnet;
using MQTTnet.Client;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Text;

namespace DeviceCommon
{
    public class ZigbeeMiniGateway : DeviceBasic
    {
        #region 属性
        /// <summary>
        /// The field is private but marked for Json.NET, so the mark string is written into the
        /// serialized device.
        /// </summary>
        [JsonProperty]
        private string _ZigbeeMiniGatewayJsonMark = "ZigbeeMiniGatewayJsonMark";
        public string ZigbeeMiniGatewayJsonMark
        {
            get { return _ZigbeeMiniGatewayJsonMark; }
        }
        public string HomeId { get; set; }
        public byte Command_Id { get; set; }
        public byte IsDomain { get; set; }
        public Int64 Time { get; set; }
        public byte GwNameLength { get; set; }
        public byte GwIdLength { get; set; }
        public string GwId { get; set; }
        public int PubKeyLength { get; set; }
        public string PubKey { get; set; }
        public byte VersionInfoLength { get; set; }
        public int ImageType { get; set; }
        public int HWVersion { get; set; }
        #endregion
        /// <summary>
        /// Clears Downloading and reports 1 then 100 without sending anything to the device.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            OnProcess(1);
            Downloading = false;

            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Marks the device unchanged without writing anything.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }

        #region forMqtt
        public bool isMqttConnected { get; private set; } = false;
        /// <summary>
        /// Null until IniMqtt runs; mqttSendData dereferences it, so IniMqtt must be called first.
        /// </summary>
        IMqttClient mqttClient;

        /// <summary>
        /// async void: a failed ConnectAsync is only written to debug output. Calling again
        /// before the Connected event fires creates a second client.
        /// </summary>
        public async void IniMqtt()
        {
            if (!isMqttConnected)
            {
                var options = new MqttClientOptionsBuilder()
               .WithClientId(Guid.NewGuid().ToString().Substring(0, 5))
               .WithTcpServer(DeviceIP, 1883)
               .WithCredentials("", "")
               .WithCommunicationTimeout(new TimeSpan(0, 0, 15))
               .WithKeepAlivePeriod(new TimeSpan(0, 0, 15))
               .Build();
                this.mqttClient = new MqttFactory().CreateMqttClient();
                // Handlers are attached before ConnectAsync, so the Connected event cannot fire
                // unobserved.
                mqttClient.Connected += MqttClient_Connected;
                mqttClient.Disconnected += MqttClient_Disconnected;
                mqttClient.ApplicationMessageReceived += MqttClient_ApplicationMessageReceived;
                try
                {
                    await mqttClient.ConnectAsync(options);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                }
            }
        }
        private void MqttClient_Disconnected(object sender, EventArgs e)
        {
            isMqttConnected = false;
        }

        private void MqttClient_Connected(object sender, EventArgs e)
        {
            isMqttConnected = true;
        }

        private void MqttClient_ApplicationMessageReceived(object sender, MqttApplicationMessageReceivedEventArgs e)
        {
            try
            {
                if (e.ApplicationMessage.Topic.Contains("Upgrade_Respon"))
                {
                    string received = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
                    // Text before the first '{' is skipped. If there is no brace, IndexOf gives
                    // -1, Substring throws, and the catch below logs it.
                    int index = received.IndexOf("{");
                    var result = JsonConvert.DeserializeObject<ZigbeeDeviceUpgradProcess>(received.Substring(index, received.Length - index));
                    if (result != null && result.data != null)
                    {
                        // Flag 2 carries a percentage that is reported directly. Result 3 with
                        // size "binistoobig" is reported as 255, outside the 0–100 range.
                        if (result.data.Flag == 2)
                            OnProcess(result.data.Percent);
                        else if (result.data.Result == 3 && result.data.Size == "binistoobig")
                        {
                            OnProcess(255);
                        }
                    }
                }
                else if (e.ApplicationMessage.Topic.Contains("LinuxUpgrade_Respon"))
                {
                    string received = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
                    int index = received.IndexOf("{");
                    var result = JsonConvert.DeserializeObject<ZigbeeDeviceUpgradProcess>(received.Substring(index, received.Length - index));
                    if (result != null && result.data != null)
                    {
                        // Reports 50 when the remark contains that marker text; a null Remark
                        // throws and is logged by the catch.
                        if (result.data.Remark.Contains("start upgrading main_CheckMemFree"))
                            OnProcess(50);
                    }
                }
                else if (e.ApplicationMessage.Topic.Contains("DebugRsp"))
                {
                    string received = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
                    int index = received.IndexOf("{");
                    var result = JsonConvert.DeserializeObject<ZigbeeLinkUpgradProcess>(received.Substring(index, received.Length - index));
                    if (result != null && result.objects != null)
                    {
                        // percentage arrives as a string; only the exact text "100" is reported.
                        if (result.objects.percentage == "100")
                            OnProcess(100);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every parse or lookup error ends here, so a malformed message never propagates
                // out of the handler.
                Debug.WriteLine(ex.ToString());
            }
        }

        public void mqttSendData(string inputString, string comMQTTTopic)
        {
            var message = new MqttApplicationMessageBuilder()
              .WithTopic(comMQTTTopic)
              .WithPayload(inputString)
              .WithExactlyOnceQoS()
              .WithRetainFlag(false)
              .Build();
            // Publishes with exactly-once QoS and no retain flag. The returned task is not
            // awaited, so a publish failure is not seen by the caller.
            this.mqttClient.PublishAsync(message);
        }

        #endregion
    }
}

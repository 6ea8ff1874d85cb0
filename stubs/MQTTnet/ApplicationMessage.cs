// Stands in for the MQTTnet 2.8 client API: application messages, topic filters, QoS levels.
using System;
using System.Text;
using MQTTnet.Protocol;

namespace MQTTnet.Protocol
{
    public enum MqttQualityOfServiceLevel : byte
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }
}

namespace MQTTnet
{
    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public byte[] Payload { get; set; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
        public bool Retain { get; set; }
    }

    public class MqttApplicationMessageBuilder
    {
        private readonly MqttApplicationMessage message = new MqttApplicationMessage { Payload = new byte[0] };

        public MqttApplicationMessageBuilder WithTopic(string topic) { message.Topic = topic; return this; }
        public MqttApplicationMessageBuilder WithPayload(string payload) { message.Payload = Encoding.UTF8.GetBytes(payload ?? ""); return this; }
        public MqttApplicationMessageBuilder WithExactlyOnceQoS() { message.QualityOfServiceLevel = MqttQualityOfServiceLevel.ExactlyOnce; return this; }
        public MqttApplicationMessageBuilder WithRetainFlag(bool retain) { message.Retain = retain; return this; }

        /// <summary>
        /// Build returns the same message object on every call, so later builder calls change
        /// messages already built; MQTTnet instead creates a new message on each Build and throws
        /// MqttProtocolViolationException, not InvalidOperationException, for a missing topic.
        /// </summary>
        public MqttApplicationMessage Build()
        {
            if (string.IsNullOrEmpty(message.Topic)) throw new InvalidOperationException("Topic is not set.");
            return message;
        }
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(MqttApplicationMessage applicationMessage) { ApplicationMessage = applicationMessage; }
        public MqttApplicationMessage ApplicationMessage { get; }
    }

    public class TopicFilter
    {
        public TopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            Topic = topic;
            QualityOfServiceLevel = qualityOfServiceLevel;
        }
        public string Topic { get; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; }
    }

    public class MqttFactory
    {
        public Client.IMqttClient CreateMqttClient() { return new Client.MqttClient(); }
    }
}

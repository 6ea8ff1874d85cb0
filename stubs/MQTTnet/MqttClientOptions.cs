// Stands in for the MQTTnet 2.8 client API: connection options and their builder.
using System;

namespace MQTTnet.Client
{
    public class MqttClientOptions
    {
        public string ClientId { get; set; } = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Only a plain TCP host and port can be set here, while MQTTnet's options also carry TLS
        /// and WebSocket channel settings.
        /// </summary>
        public string Server { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public TimeSpan CommunicationTimeout { get; set; } = TimeSpan.FromSeconds(10);
        public TimeSpan KeepAlivePeriod { get; set; } = TimeSpan.FromSeconds(15);
    }

    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithClientId(string clientId) { options.ClientId = clientId; return this; }
        public MqttClientOptionsBuilder WithTcpServer(string server, int port) { options.Server = server; options.Port = port; return this; }
        public MqttClientOptionsBuilder WithCredentials(string userName, string password) { options.UserName = userName; options.Password = password; return this; }
        public MqttClientOptionsBuilder WithCommunicationTimeout(TimeSpan timeout) { options.CommunicationTimeout = timeout; return this; }
        public MqttClientOptionsBuilder WithKeepAlivePeriod(TimeSpan period) { options.KeepAlivePeriod = period; return this; }

        public MqttClientOptions Build()
        {
            if (string.IsNullOrEmpty(options.Server)) throw new InvalidOperationException("No TCP server is set.");
            return options;
        }
    }
}

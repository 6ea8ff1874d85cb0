// Stands in for the MQTTnet 2.8 client API: IMqttClient and its MQTT 3.1.1 client over TCP
// (CONNECT/CONNACK, SUBSCRIBE/SUBACK, PUBLISH at QoS 0/1/2 with PUBACK or PUBREC/PUBREL/PUBCOMP,
// PINGREQ keep-alive, DISCONNECT; an incoming PUBLISH raises ApplicationMessageReceived).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public interface IMqttClient
    {
        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;
        Task ConnectAsync(MqttClientOptions options);
        Task DisconnectAsync();
        Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters);
        Task PublishAsync(params MqttApplicationMessage[] applicationMessages);
    }

    public class MqttClient : IMqttClient
    {
        // Control packet types (high nibble of the fixed header).
        const byte CONNECT = 0x10, CONNACK = 0x20, PUBLISH = 0x30, PUBACK = 0x40, PUBREC = 0x50, PUBREL = 0x60,
            PUBCOMP = 0x70, SUBSCRIBE = 0x80, SUBACK = 0x90, PINGREQ = 0xC0, DISCONNECT = 0xE0;

        private readonly object writeLock = new object();
        private readonly ConcurrentDictionary<int, TaskCompletionSource<byte[]>> pendingAcks = new ConcurrentDictionary<int, TaskCompletionSource<byte[]>>();
        private MqttClientOptions options;
        private TcpClient tcpClient;
        private NetworkStream stream;
        private Timer keepAliveTimer;
        private int isConnected;
        private int lastPacketId;
        private DateTime lastReceived;

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;

        public async Task ConnectAsync(MqttClientOptions options)
        {
            if (isConnected == 1) throw new InvalidOperationException("The MQTT client is already connected.");
            this.options = options ?? throw new ArgumentNullException(nameof(options));
            var client = new TcpClient();
            try
            {
                var connecting = client.ConnectAsync(options.Server, options.Port);
                // Only a plain TCP connection is made here, while MQTTnet's client can also run
                // over TLS or WebSocket channels chosen in its options.
                if (await Task.WhenAny(connecting, Task.Delay(options.CommunicationTimeout)).ConfigureAwait(false) != connecting)
                    throw new TimeoutException("Connecting to the MQTT broker timed out.");
                await connecting.ConfigureAwait(false);
                stream = client.GetStream();

                var body = new MemoryStream();
                WriteString(body, "MQTT");
                // Protocol level 4 (MQTT 3.1.1) is always sent, while MQTTnet can also be set to
                // speak MQTT 3.1.0.
                body.WriteByte(4); // protocol level 3.1.1
                // Clean session is always requested and no will message is ever sent, while
                // MQTTnet's options let a caller turn clean session off and add a will message.
                byte flags = 0x02; // clean session
                if (!string.IsNullOrEmpty(options.UserName)) flags |= 0x80;
                if (!string.IsNullOrEmpty(options.UserName) && options.Password != null) flags |= 0x40;
                body.WriteByte(flags);
                var keepAlive = (ushort)Math.Min(ushort.MaxValue, options.KeepAlivePeriod.TotalSeconds);
                body.WriteByte((byte)(keepAlive >> 8));
                body.WriteByte((byte)keepAlive);
                WriteString(body, options.ClientId ?? "");
                if ((flags & 0x80) != 0) WriteString(body, options.UserName);
                if ((flags & 0x40) != 0) WriteString(body, options.Password);
                Send(CONNECT, body.ToArray());

                client.ReceiveTimeout = (int)options.CommunicationTimeout.TotalMilliseconds;
                var connAck = await Task.Run(() => ReadPacket()).ConfigureAwait(false);
                client.ReceiveTimeout = 0;
                if ((connAck.Item1 & 0xF0) != CONNACK || connAck.Item2.Length < 2)
                    throw new IOException("The MQTT broker did not answer CONNECT with CONNACK.");
                if (connAck.Item2[1] != 0)
                    throw new IOException("The MQTT broker refused the connection (return code " + connAck.Item2[1] + ").");
            }
            catch
            {
                client.Close();
                throw;
            }

            tcpClient = client;
            lastReceived = DateTime.UtcNow;
            isConnected = 1;
            new Thread(ReceiveLoop) { IsBackground = true, Name = "MQTT receive" }.Start();
            if (options.KeepAlivePeriod > TimeSpan.Zero)
                keepAliveTimer = new Timer(KeepAlive, null, options.KeepAlivePeriod, options.KeepAlivePeriod);
            Connected?.Invoke(this, EventArgs.Empty);
        }

        public Task DisconnectAsync()
        {
            if (isConnected == 1)
            {
                try { Send(DISCONNECT, new byte[0]); } catch (IOException) { } catch (ObjectDisposedException) { }
                Close();
            }
            return Task.FromResult(0);
        }

        public async Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters)
        {
            CheckConnected();
            var id = NextPacketId();
            var body = new MemoryStream();
            WriteId(body, id);
            foreach (var filter in topicFilters)
            {
                WriteString(body, filter.Topic);
                body.WriteByte((byte)filter.QualityOfServiceLevel);
            }
            var subAck = ExpectAck(SUBACK, id);
            Send(SUBSCRIBE | 0x02, body.ToArray());
            var codes = await WaitAck(SUBACK, id, subAck).ConfigureAwait(false);
            for (int i = 2; i < codes.Length; i++)
                if (codes[i] == 0x80) throw new IOException("The MQTT broker rejected a subscription.");
        }

        public async Task PublishAsync(params MqttApplicationMessage[] applicationMessages)
        {
            foreach (var message in applicationMessages)
            {
                CheckConnected();
                var qos = message.QualityOfServiceLevel;
                var id = qos == MqttQualityOfServiceLevel.AtMostOnce ? 0 : NextPacketId();
                var body = new MemoryStream();
                WriteString(body, message.Topic);
                if (id != 0) WriteId(body, id);
                var payload = message.Payload ?? new byte[0];
                body.Write(payload, 0, payload.Length);
                var header = (byte)(PUBLISH | ((byte)qos << 1) | (message.Retain ? 1 : 0));

                if (qos == MqttQualityOfServiceLevel.AtMostOnce)
                {
                    Send(header, body.ToArray());
                }
                else if (qos == MqttQualityOfServiceLevel.AtLeastOnce)
                {
                    var pubAck = ExpectAck(PUBACK, id);
                    Send(header, body.ToArray());
                    await WaitAck(PUBACK, id, pubAck).ConfigureAwait(false);
                }
                else
                {
                    var pubRec = ExpectAck(PUBREC, id);
                    Send(header, body.ToArray());
                    await WaitAck(PUBREC, id, pubRec).ConfigureAwait(false);
                    var pubComp = ExpectAck(PUBCOMP, id);
                    Send(PUBREL | 0x02, IdBytes(id));
                    await WaitAck(PUBCOMP, id, pubComp).ConfigureAwait(false);
                }
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                while (isConnected == 1)
                {
                    var packet = ReadPacket();
                    lastReceived = DateTime.UtcNow;
                    var type = (byte)(packet.Item1 & 0xF0);
                    var body = packet.Item2;
                    switch (type)
                    {
                        case PUBLISH:
                            OnPublish(packet.Item1, body);
                            break;
                        case PUBREL:
                            Send(PUBCOMP, new[] { body[0], body[1] });
                            break;
                        case PUBACK:
                        case PUBREC:
                        case PUBCOMP:
                        case SUBACK:
                            if (pendingAcks.TryRemove(AckKey(type, body[0] << 8 | body[1]), out var ack)) ack.TrySetResult(body);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is ObjectDisposedException)) Trace.WriteLine("MQTT receive failed: " + ex);
            }
            finally
            {
                Close();
            }
        }

        private void OnPublish(byte header, byte[] body)
        {
            var qos = (MqttQualityOfServiceLevel)((header >> 1) & 0x03);
            int topicLength = body[0] << 8 | body[1];
            var topic = Encoding.UTF8.GetString(body, 2, topicLength);
            int pos = 2 + topicLength;
            if (qos != MqttQualityOfServiceLevel.AtMostOnce)
            {
                var id = new[] { body[pos], body[pos + 1] };
                pos += 2;
                Send(qos == MqttQualityOfServiceLevel.AtLeastOnce ? PUBACK : PUBREC, id);
            }
            var payload = new byte[body.Length - pos];
            Array.Copy(body, pos, payload, 0, payload.Length);
            var message = new MqttApplicationMessage { Topic = topic, Payload = payload, QualityOfServiceLevel = qos, Retain = (header & 0x01) != 0 };
            try
            {
                ApplicationMessageReceived?.Invoke(this, new MqttApplicationMessageReceivedEventArgs(message));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MQTT message handler failed: " + ex);
            }
        }

        private void KeepAlive(object state)
        {
            if (DateTime.UtcNow - lastReceived > TimeSpan.FromTicks(options.KeepAlivePeriod.Ticks * 3 / 2))
            {
                Close(); // no PINGRESP or other packet within 1.5 keep-alive periods: the broker is gone
                return;
            }
            try { Send(PINGREQ, new byte[0]); } catch (IOException) { } catch (ObjectDisposedException) { }
        }

        private void Close()
        {
            if (Interlocked.Exchange(ref isConnected, 0) == 0) return;
            keepAliveTimer?.Dispose();
            tcpClient.Close();
            foreach (var key in pendingAcks.Keys)
                if (pendingAcks.TryRemove(key, out var ack)) ack.TrySetException(new IOException("The MQTT connection was closed."));
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        private void CheckConnected()
        {
            if (isConnected == 0) throw new InvalidOperationException("The MQTT client is not connected.");
        }

        private TaskCompletionSource<byte[]> ExpectAck(byte type, int id)
        {
            var ack = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            pendingAcks[AckKey(type, id)] = ack;
            return ack;
        }

        private async Task<byte[]> WaitAck(byte type, int id, TaskCompletionSource<byte[]> ack)
        {
            if (await Task.WhenAny(ack.Task, Task.Delay(options.CommunicationTimeout)).ConfigureAwait(false) != ack.Task)
            {
                pendingAcks.TryRemove(AckKey(type, id), out _);
                throw new TimeoutException("The MQTT broker did not acknowledge in time.");
            }
            return await ack.Task.ConfigureAwait(false);
        }

        private static int AckKey(byte type, int id) { return type << 16 | id; }

        private int NextPacketId() { return (int)((uint)Interlocked.Increment(ref lastPacketId) % 65535) + 1; }

        private void Send(int header, byte[] body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)header);
            int length = body.Length;
            do
            {
                var digit = (byte)(length % 128);
                length /= 128;
                packet.WriteByte(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            lock (writeLock)
            {
                stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
                stream.Flush();
            }
        }

        private Tuple<byte, byte[]> ReadPacket()
        {
            var header = ReadExactly(1)[0];
            int length = 0, multiplier = 1;
            byte digit;
            do
            {
                digit = ReadExactly(1)[0];
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            return Tuple.Create(header, ReadExactly(length));
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("The MQTT broker closed the connection.");
                read += n;
            }
            return buffer;
        }

        private static byte[] IdBytes(int id) { return new[] { (byte)(id >> 8), (byte)id }; }

        private static void WriteId(Stream s, int id) { s.Write(IdBytes(id), 0, 2); }

        private static void WriteString(Stream s, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? "");
            WriteId(s, bytes.Length);
            s.Write(bytes, 0, bytes.Length);
        }
    }
}

/*
 * Captures IPv4 traffic with a raw socket in receive-all mode and reports each UDP datagram as an
 * AppSession holding the payload and the sender's endpoint. CreateAndBindSocket must succeed
 * before Run starts the loop. Each completed receive is parsed, and only then is the next receive
 * posted, so the shared buffer is never overwritten mid-parse. Close stops the loop by clearing
 * the flags and closing the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace DeviceCommon
{
    /// <summary>
    /// 原始套接字抓取本机网卡收到的所有UDP包（可看到发往任意端口的总线回复）。
    /// 系统不允许原始套接字时CreateAndBindSocket返回false，调用方改用普通UDP接收。
    /// </summary>
    public class RowSocket
    {
        public delegate void PacketArrivedEventHandler(object sender, PacketArrivedEventArgs e);
        /// <summary>
        /// sender为AppSession，BytesData为UDP数据部分
        /// </summary>
        public event PacketArrivedEventHandler OnPacketArrival;

        public class PacketArrivedEventArgs : EventArgs
        {
            public string Protocol { get; set; }
            public string OriginationAddress { get; set; }
            public string OriginationPort { get; set; }
            public string DestinationPort { get; set; }
        }

        private Socket socket;
        private readonly byte[] receiveBuf = new byte[65535];
        private bool isBound = false;
        private bool isRunning = false;

        /// <summary>
        /// Any failure — a bad IP string, a platform refusing raw sockets (Windows requires
        /// administrator rights), or the option calls — is caught, and Close resets the state so
        /// the method returns false.
        /// </summary>
        public bool CreateAndBindSocket(string localIp)
        {
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);
                socket.Bind(new IPEndPoint(IPAddress.Parse(localIp), 0));
                socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.HeaderIncluded, true);
                // ReceiveAll with the value 1 switches the adapter into receiving every IP packet,
                // not just those addressed to this socket.
                socket.IOControl(IOControlCode.ReceiveAll, BitConverter.GetBytes(1), new byte[4]);
                isBound = true;
            }
            catch
            {
                Close();
            }
            return isBound;
        }

        public void Run()
        {
            // Does nothing unless the socket is bound and no receive loop is already running,
            // which prevents two receives from sharing the buffer.
            if (!isBound || isRunning) return;
            isRunning = true;
            BeginReceive();
        }

        public void Close()
        {
            isRunning = false;
            isBound = false;
            try
            {
                if (socket != null) socket.Close();
            }
            catch
            { }
            socket = null;
        }

        private void BeginReceive()
        {
            try
            {
                socket.BeginReceive(receiveBuf, 0, receiveBuf.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
            }
            catch
            {
                isRunning = false;
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
            int len;
            try
            {
                // After Close, EndReceive throws on the closed socket. That exception ends the
                // loop here.
                len = socket.EndReceive(ar);
            }
            catch
            {
                isRunning = false;
                return;
            }
            try
            {
                // A packet that fails to parse, or a subscriber that throws, is ignored so capture
                // continues.
                ParsePacket(receiveBuf, len);
            }
            catch
            { }
            if (isRunning) BeginReceive();
        }

        /// <summary>
        /// 解析IPv4头和UDP头，只上报UDP包
        /// </summary>
        private void ParsePacket(byte[] buf, int len)
        {
            if (len < 20) return;
            // IHL is the low nibble counted in 32-bit words, so 0x45 gives 5 × 4 = 20 header
            // bytes.
            int headLen = (buf[0] & 0x0F) * 4;
            // Protocol 17 is UDP; anything else, or a packet too short for the 8-byte UDP header,
            // is dropped.
            if (buf[9] != 17 || len < headLen + 8) return;
            IPAddress source = new IPAddress(new byte[] { buf[12], buf[13], buf[14], buf[15] });
            int sourcePort = buf[headLen] * 256 + buf[headLen + 1];
            int destPort = buf[headLen + 2] * 256 + buf[headLen + 3];
            // The UDP length field includes its 8-byte header. For a length of 28 with 48 bytes
            // captured, this gives min(20, 48 − 20 − 8) = 20 payload bytes; the minimum guards
            // against a truncated capture.
            int dataLen = Math.Min(buf[headLen + 4] * 256 + buf[headLen + 5] - 8, len - headLen - 8);
            if (dataLen <= 0) return;

            AppSession session = new AppSession();
            session.BytesData = new byte[dataLen];
            // The payload is copied out, so the handler keeps valid data after the buffer is
            // reused by the next receive.
            Array.Copy(buf, headLen + 8, session.BytesData, 0, dataLen);
            session.ReceiveLength = dataLen;
            session.ReceivedTime = DateTime.Now;
            session.IPAddress = source.ToString();
            session.UdpEndPoint = new IPEndPoint(source, sourcePort);

            PacketArrivedEventArgs e = new PacketArrivedEventArgs();
            e.Protocol = "UDP";
            e.OriginationAddress = source.ToString();
            e.OriginationPort = sourcePort.ToString();
            e.DestinationPort = destPort.ToString();
            // This runs on the socket's callback thread, not the UI thread, so handlers must
            // marshal before touching controls.
            if (OnPacketArrival != null) OnPacketArrival(session, e);
        }
    }
}

using System;
using System.Text;
using System.Threading;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    /// <summary>
    /// 无连接方式读写设备内存，用于读取IR(ACC)版本号：
    /// 先在0xFFFA写入0x02，再读回12字节版本；isReadIRACCVersion置位后收到的有效回复置PublicVariable.isReadIRACCVersionSucccess，版本文本存PublicVariable.strIRACCVersion
    /// </summary>
    public class myConnectionlessClass
    {
        /// <summary>
        /// 置位后，收到的读回复按IR版本号处理
        /// </summary>
        public volatile bool isReadIRACCVersion = false;
        private volatile bool isStop = false;
        private IConnectionCustom3 connection = null;
        private IMemoryAccess memoryAccess = null;
        private byte[] receiveData = null;
        private Thread receiveThread = null;

        /// <summary>
        /// 打开到设备的无连接通道
        /// </summary>
        public void Run(string address)
        {
            // Releases any previous channel first; stopReceive sets isStop, so it must be cleared
            // afterwards or new replies are never published.
            stopReceive();
            isStop = false;
            isReadIRACCVersion = false;
            receiveData = null;
            connection = MemorryReadAndWrite.OpenConnection(address, ConnectionMode.CM_eConnectionless);
            memoryAccess = new MemoryAccessClass();
            memoryAccess.Connection = (IConnection)connection;
        }

        public void WriteMemory(int address, byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data) sb.Append(b).Append(' ');
            // Bytes are passed as decimal text joined by single spaces, e.g. {2, 255} gives "2
            // 255".
            memoryAccess.Write(address, sb.ToString().Trim());
        }

        /// <summary>
        /// 发出读请求，回复在后台接收
        /// </summary>
        public void ReadMemory(int length, int address)
        {
            // Captured locally so the thread keeps its reference after stopReceive nulls the
            // field.
            IMemoryAccess access = memoryAccess;
            receiveThread = new Thread(() =>
            {
                try
                {
                    receiveData = (byte[])access.Read(length, address);
                    // The reply is held, polling every 10 ms, until the caller marks it as the IR
                    // version read or stops.
                    while (!isStop && !isReadIRACCVersion)
                        Thread.Sleep(10);
                    // A null or empty reply, or one whose first byte is zero, counts as no
                    // version.
                    if (!isStop && receiveData != null && receiveData.Length > 0 && receiveData[0] != 0)
                    {
                        PublicVariable.strIRACCVersion = PublicFunction.Byte2String(receiveData).Trim();
                        PublicVariable.isReadIRACCVersionSucccess = true;
                    }
                }
                catch
                {
                }
            });
            receiveThread.IsBackground = true;
            receiveThread.Start();
        }

        /// <summary>
        /// 停止接收并关闭通道
        /// </summary>
        public void stopReceive()
        {
            // Set before releasing so a waiting receive thread leaves without publishing.
            isStop = true;
            MemorryReadAndWrite.Release(memoryAccess);
            MemorryReadAndWrite.Release(connection);
            memoryAccess = null;
            connection = null;
        }
    }
}

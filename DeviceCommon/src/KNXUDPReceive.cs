/*
 * Holds the data types shared by the gateway send and receive code: a WaitSession describes one
 * outstanding request and its reply, an AppSession carries one received datagram with its buffer
 * and sender endpoint, and KNXUDPReceive holds static collections that receive handlers fill and
 * other code reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using CommonUserControl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace DeviceCommon
{
    /// <summary>
    /// Tracks one pending request; watiforResponse starts true, and FinalTcpSendArray waits until
    /// it turns false and then reads strContext.
    /// </summary>
    public class WaitSession : IDisposable
    {
        public WaitSession()
        {

        }
        // 标准的析构函数实现
        ~WaitSession()
        {
            // 仅执行 Dispose(Boolean) 函数
            Dispose(false);
        }

        public void Dispose()
        {
            // 此代码添加正确实现模式。
            Dispose(true);

            // 阻止终结器线程
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose and the finalizer dispose the attached AppSession; the disposing flag is
        /// not checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (myAppSession != null)
                myAppSession.Dispose();
        }
        private byte _waitNetid = 0;
        public byte waitNetid
        {
            get { return _waitNetid; }
            set { _waitNetid = value; }
        }
        private byte _waitDevid = 0;
        public byte waitDevid
        {
            get { return _waitDevid; }
            set { _waitDevid = value; }
        }
        public string strTopic { get; set; }
        public string DeviceAddr { get; set; }
        private int _waitCommand = 0;
        public int waitCommand
        {
            get { return _waitCommand; }
            set { _waitCommand = value; }
        }
        public string MessageID { get; set; }
        public string gw_id { get; set; }
        public string strOid { get; set; }
        public string gw_idTmp { get; set; }
        public string gw_mac { get; set; }
        public string gw_macTmp { get; set; }
        public string strContext { get; set; }
        public AppSession myAppSession { get; set; }
        private bool _watiforResponse = true;
        public bool watiforResponse
        {
            get { return _watiforResponse; }
            set { _watiforResponse = value; }
        }
        public byte bytParam1
        {
            get;
            set;
        }
        public byte bytParam2
        {
            get;
            set;
        }
        public byte bytParam3
        {
            get;
            set;
        }
        public byte bytParam4
        {
            get;
            set;
        }
        public byte bytParam5
        {
            get;
            set;
        }
        public bool isCheckF5orF8
        {
            get;
            set;
        }
        public bool IsCheckParam1
        {
            get;
            set;
        }
        public bool IsCheckParam2
        {
            get;
            set;
        }
        public bool IsCheckParam3
        {
            get;
            set;
        }
        public bool IsCheckParam4
        {
            get;
            set;
        }
        public bool IsCheckParam5
        {
            get;
            set;
        }
    }
    /// <summary>
    /// One received datagram: the buffer, its length, the time it was received and the sender
    /// endpoint.
    /// </summary>
    public class AppSession : IDisposable
    {
        /// <summary>
        /// A field rather than a property, because BeginReceiveFrom and EndReceiveFrom take the
        /// endpoint by ref, and a property cannot be passed by ref.
        /// </summary>
        public EndPoint UdpEndPoint = null;
        #region 构造函数和析构函数
        public AppSession()
        {


        }

        // 标准的析构函数实现
        ~AppSession()
        {
            // 仅执行 Dispose(Boolean) 函数
            Dispose(false);
        }

        public void Dispose()
        {
            // 此代码添加正确实现模式。
            Dispose(true);

            // 阻止终结器线程
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Disposing only drops the buffer reference; the socket is not closed, since it is the
        /// shared receive socket.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            BytesData = null;
        }
        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares BytesData, the endpoint and the socket
        /// with the original.
        /// </summary>
        public AppSession Clone()
        {

            return (AppSession)this.MemberwiseClone();
        }
        public Socket WorkSocket { get; set; }
        public DateTime ReceivedTime { get; set; }
        public byte[] BytesData { get; set; }
        public string strContext { get; set; }
        public int ReceiveLength { get; set; }
        public GateWayCommon GateWayCommonTmp { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Returns 0 until an endpoint has been set; the cast assumes an IPEndPoint.
        /// </summary>
        public int Port
        {
            get
            {
                int port = 0;
                if (UdpEndPoint != null)
                {
                    port = ((IPEndPoint)UdpEndPoint).Port;
                }

                return port;
            }
        }
    }
    /// <summary>
    /// Static queues shared between receive handlers and the code that reads search replies, driver
    /// info, upgrade message ids and backup packets.
    /// </summary>
    public class KNXUDPReceive
    {
        public KNXUDPReceive() { }
        /// <summary>
        /// 收到的搜索请求
        /// </summary>
        public static ObservableCollection<string> SearchQueue = new ObservableCollection<string>();
       
        /// <summary>
        /// 获取网关驱动信息的队列
        /// </summary>
        public static ObservableCollection<GateWayCommon.DriverNameAndCode> myDriverNameAndCode = new ObservableCollection<GateWayCommon.DriverNameAndCode>();

        /// <summary>
        /// 网关升级过程中发送message_id队列
        /// </summary>
        public static Queue<int> myUpgradeQuene = new Queue<int>();
        public class GateBackUPReceive
        {
            public int PackID { get; set; }
            public byte[] arayData { get; set; }
            /// <summary>
            /// Sums the lengths of all non-null backup packets, e.g. packets of 100 and 50 bytes
            /// give 150; an empty list gives 0.
            /// </summary>
            public static int GetAllBackupRecive()
            {
                return KNXUDPReceive.BackupRecive.Where(p => p.arayData != null).Select(p => p.arayData).Sum(p => p.Length);
            }
        }
        public static ObservableCollection<GateBackUPReceive> BackupRecive = new ObservableCollection<GateBackUPReceive>();
    }

}

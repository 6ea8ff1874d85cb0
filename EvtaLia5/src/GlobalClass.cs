/*
 * Small UI and network helpers. Padding and the text-box key handlers forward to
 * KnxCommunication.GlobalClass and PublicFunction, so both namespaces behave the same.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 公共辅助类
    /// </summary>
    public static class GlobalClass
    {
        /// <summary>
        /// 左边补0到指定长度
        /// </summary>
        public static string AddLeftZero(string str, int length)
        {
            return KnxCommunication.GlobalClass.AddLeftZero(str, length);
        }

        /// <summary>
        /// 释放面板中的所有子控件
        /// </summary>
        public static void DisposePanel(Panel pnl)
        {
            // Always takes index 0 until the panel is empty, because each removal shifts the
            // remaining controls down. Each control is removed before it is disposed.
            while (pnl.Controls.Count > 0)
            {
                Control c = pnl.Controls[0];
                pnl.Controls.RemoveAt(0);
                c.Dispose();
            }
        }

        /// <summary>
        /// 本机第一个IPv4地址，没有时返回127.0.0.1
        /// </summary>
        public static string GetIPAddress()
        {
            try
            {
                // Returns the first address in DNS order that is IPv4 and not loopback. A lookup
                // exception falls through to the loopback string.
                foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
                    if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))
                        return ip.ToString();
            }
            catch { }
            return "127.0.0.1";
        }

        /// <summary>
        /// The matching signature lets this be attached directly as a TextBox KeyPress handler.
        /// </summary>
        public static void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            PublicFunction.txt_KeyPress(sender, e);
        }

        public static void txt_KeyUp(object sender, KeyEventArgs e)
        {
            PublicFunction.txt_KeyUp(sender, e);
        }
    }
}

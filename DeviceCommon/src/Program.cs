/*
 * Entry point that sets Windows Forms visual-style and text-rendering defaults; the rendering
 * default must be set before any window is created.
 */
using System;
using System.Windows.Forms;

namespace DeviceCommon
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}

// Stand-in for BarCode.BardCodeHooK (outside library; a global keyboard hook for barcode scanners). Here it reads
// the characters that the program's own windows receive (an application message filter) between Start and
// Stop: characters typed at scanner speed and closed by Enter make one barcode.
using System;
using System.Text;
using System.Windows.Forms;

namespace BarCode
{
    public class BardCodeHooK : IMessageFilter
    {
        public delegate void BardCodeDeletegate(BarCodes barCode);
        public event BardCodeDeletegate BarCodeEvent;

        public class BarCodes
        {
            public string BarCode;
            /// <summary>True when every character followed the previous one within 50 ms, as a scanner types.</summary>
            public bool IsValid;
        }

        private readonly StringBuilder buffer = new StringBuilder();
        private DateTime last = DateTime.MinValue;
        private bool fast = true;

        public void Start()
        {
            Application.AddMessageFilter(this);
        }

        public void Stop()
        {
            Application.RemoveMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x102) return false; // WM_CHAR
            char c = (char)(long)m.WParam;
            DateTime now = DateTime.Now;
            if (c == '\r')
            {
                if (buffer.Length > 0) BarCodeEvent?.Invoke(new BarCodes { BarCode = buffer.ToString(), IsValid = fast && buffer.Length > 1 });
                buffer.Clear();
                fast = true;
            }
            else if (!char.IsControl(c))
            {
                if (buffer.Length > 0 && (now - last).TotalMilliseconds > 50) fast = false;
                buffer.Append(c);
            }
            last = now;
            return false;
        }
    }
}

using System;
using System.Windows.Forms;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Send Data Test": writes the typed bytes (decimal, space-separated, the form the DALI
    /// telegrams use) to a group address over the KNX link and lists what was sent and the group
    /// telegrams that come back on the line.
    /// </summary>
    public partial class frmSendDataTest : Form
    {
        private DALI link = new DALI();
        private string strSection = "frmSendDataTest";
        private bool isListening = false;

        public frmSendDataTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Three-level group address "main/middle/sub": 0-31/0-7/0-255.
        /// </summary>
        public static bool IsGroupAddress(string address)
        {
            string[] parts = (address ?? "").Trim().Split('/');
            int m, s, g;
            return parts.Length == 3 && int.TryParse(parts[0], out m) && int.TryParse(parts[1], out s) && int.TryParse(parts[2], out g)
                && m >= 0 && m <= 31 && s >= 0 && s <= 7 && g >= 0 && g <= 255;
        }

        /// <summary>
        /// Writes data to a group address through a DALI object's link; false for a bad address.
        /// </summary>
        public static bool SendGroup(DALI dl, string groupAddress, string data)
        {
            if (!IsGroupAddress(groupAddress)) return false;
            dl._ptrGroupDataTransfer.Write(groupAddress.Trim(), Priority.Priority_Low, 6, false, data);
            return true;
        }

        private void frmSendDataTest_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string[] parts = txtData.Text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte b;
            bool isData = parts.Length > 0 && Array.TrueForAll(parts, p => byte.TryParse(p, out b));
            if (!IsGroupAddress(txtGroupAddress.Text) || !isData)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            lbStatus.Text = "";
            try
            {
                if (!isListening)
                {
                    link._ptrGroupDataTransfer.GroupData += new GroupDataEventHandler(OnGroupData);
                    isListening = true;
                }
                SendGroup(link, txtGroupAddress.Text, string.Join(" ", parts));
                lbLog.Items.Add("-> " + txtGroupAddress.Text.Trim() + ": " + string.Join(" ", parts));
            }
            catch (Exception ex)
            {
                lbStatus.Text = ex.Message;
            }
        }

        private void OnGroupData(string sourceAddress, string groupAddress, byte[] data)
        {
            string line = "<- " + sourceAddress + " " + groupAddress + ": " + string.Join(" ", Array.ConvertAll(data, x => x.ToString()));
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new Action(() => lbLog.Items.Add(line)));
        }

        private void frmSendDataTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (isListening)
                link._ptrGroupDataTransfer.GroupData -= new GroupDataEventHandler(OnGroupData);
        }
    }
}

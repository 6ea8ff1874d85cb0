using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "验证(15.15.255)" (testONOFF): switches the outputs behind a group address on and off
    /// (1-bit value 1/0) to verify them. The caller's address is shown and can be edited; only a valid
    /// group address is sent.
    /// </summary>
    public partial class FrmBroadcastAdjust : Form
    {
        private DALI link = new DALI();
        private string strSection = "FrmBroadcastAdjust";

        public FrmBroadcastAdjust(string groupAddress)
        {
            InitializeComponent();
            txtGroupAddress.Text = groupAddress;
        }

        private void FrmBroadcastAdjust_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void Send(string value)
        {
            try
            {
                bool ok = frmSendDataTest.SendGroup(link, txtGroupAddress.Text, value);
                lbStatus.Text = ok ? "OK" : PublicVariable.iniOthers.ReadValue(strSection, "00000");
            }
            catch (Exception ex)
            {
                lbStatus.Text = ex.Message;
            }
        }

        private void btnOn_Click(object sender, EventArgs e)
        {
            Send("1");
        }

        private void btnOff_Click(object sender, EventArgs e)
        {
            Send("0");
        }
    }
}

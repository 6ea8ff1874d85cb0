using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Button RGB adjust": picks a red/green/blue value for a panel's button LEDs and sends it
    /// as a 3-byte RGB value (DPT 232.600) to the LED colour group address.
    /// </summary>
    public partial class FrmRGB : Form
    {
        private DALI link = new DALI();
        private string strSection = "FrmRGB";

        public FrmRGB()
        {
            InitializeComponent();
        }

        private void FrmRGB_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            nuRed_ValueChanged(null, null);
        }

        private void nuRed_ValueChanged(object sender, EventArgs e)
        {
            pnlColor.BackColor = Color.FromArgb((int)nuRed.Value, (int)nuGreen.Value, (int)nuBlue.Value);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                bool ok = frmSendDataTest.SendGroup(link, txtGroupAddress.Text, nuRed.Value + " " + nuGreen.Value + " " + nuBlue.Value);
                lbStatus.Text = ok ? "OK" : PublicVariable.iniOthers.ReadValue(strSection, "00000");
            }
            catch (Exception ex)
            {
                lbStatus.Text = ex.Message;
            }
        }
    }
}

using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// Alt+D in FrmMain: OK only when the entry equals [AutoTest] Password in CommunicationMode.ini.
    /// The program ships no password, so with none set every entry is refused.
    /// </summary>
    public partial class FrmPassword : Form
    {
        private string strSection = "FrmPassword";

        public FrmPassword()
        {
            InitializeComponent();
        }

        private void FrmPassword_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string password = PublicVariable.iniDefault == null ? "" : PublicVariable.iniDefault.ReadValue("AutoTest", "Password", "");
            if (password != "" && string.Equals(txtPassword.Text, password, StringComparison.Ordinal))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            txtPassword.Clear();
            lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
            lbStatus.Visible = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

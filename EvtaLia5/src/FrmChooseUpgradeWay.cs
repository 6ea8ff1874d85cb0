/*
 * Lets the user pick local or online firmware and hands the choice to a subscriber through an
 * event.
 */
using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// frmUpgrade "Upgrade way": local file or online firmware; OK raises ChooseUgradeWay and closes.
    /// </summary>
    public partial class FrmChooseUpgradeWay : Form
    {
        public enum UpgradeWay
        {
            Local,
            Online
        }

        public delegate void ChooseUgradeWayHandler(int RowIndex, UpgradeWay way);
        public event ChooseUgradeWayHandler ChooseUgradeWay;

        public FrmChooseUpgradeWay()
        {
            InitializeComponent();
        }

        private void FrmChooseUpgradeWay_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
            // The event fires after Close, with the row index always 0; Online is chosen only when
            // its radio button is checked, otherwise Local.
            if (ChooseUgradeWay != null)
                ChooseUgradeWay(0, rbOnline.Checked ? UpgradeWay.Online : UpgradeWay.Local);
        }
    }
}

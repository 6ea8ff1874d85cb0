/*
 * Fills the grid from ProductSNQuery and shows the row count in lbStatus. Query binds the list for
 * test status 2, and Find binds the single record matching the trimmed text. On error both show a
 * localized prefix and the exception message.
 */
using System;
using System.Windows.Forms;
using EvtaLia._5.DB.SFactoryDB;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Serial number management": lists the tested product serial numbers (test status 1 or 2), or one
    /// serial number, from the production database (ProductSNQuery, SQL Server).
    /// </summary>
    public partial class FrmSequence : Form
    {
        private string strSection = "FrmSequence";

        public FrmSequence()
        {
            InitializeComponent();
        }

        private void FrmSequence_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                dgvSN.DataSource = ProductSNQuery.GetListByTestStatus(2);
                lbStatus.Text = dgvSN.RowCount.ToString();
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                ProductSN sn = ProductSNQuery.findBySn(txtSN.Text.Trim());
                // A single hit is wrapped in a one-element array so the grid can bind it; a null
                // result clears the grid and the count shows 0.
                dgvSN.DataSource = sn == null ? null : new[] { sn };
                lbStatus.Text = dgvSN.RowCount.ToString();
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }
    }
}

/*
 * Loads the order list from RenvetoOrderInfoQuery into a grid and lets the user add an order or
 * close the selected one. Each add or close that does not throw ends by reloading the grid from
 * GetOrderList, whatever the call returned. Status and error texts come from iniOthers under
 * strSection, keyed by message number, with the exception message appended when a call throws.
 * Adding builds a RenvetoOrderInfo from the input controls. Closing sets Status 1 on the selected
 * row's bound object before passing it to deleteOrder.
 */
using System;
using System.Windows.Forms;
using EvtaLia._5.DB.SFactoryDB;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "S Order management": lists the production orders (RenvetoOrderInfoQuery, SQL Server),
    /// adds an order with its serial number range, and closes the selected one (deleteOrder).
    /// </summary>
    public partial class FrmSequenceEx : Form
    {
        /// <summary>
        /// Section name in iniOthers under which this form's status messages are keyed.
        /// </summary>
        private string strSection = "FrmSequenceEx";

        public FrmSequenceEx()
        {
            InitializeComponent();
        }

        private void FrmSequenceEx_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            // The handler is called directly with null arguments so the grid is filled once on
            // open; the handler ignores both arguments.
            btnRefresh_Click(null, null);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                dgvOrder.DataSource = RenvetoOrderInfoQuery.GetOrderList();
            }
            catch (Exception ex)
            {
                // When the query throws, the grid keeps its previous data source.
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Rejects a name that is blank after trimming, or a reversed range; equal ends such as
            // 5 to 5 pass as a one-number range.
            if (txtName.Text.Trim() == "" || nuStartSn.Value > nuEndSn.Value)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");
                return;
            }
            try
            {
                RenvetoOrderInfo order = new RenvetoOrderInfo();
                // The id is the local clock's tick count at the moment of adding, in
                // 100-nanosecond units.
                order.Id = DateTime.Now.Ticks;
                order.orderName = txtName.Text.Trim();
                // NumericUpDown values are decimals, and the casts drop any fractional part.
                order.StartSn = (long)nuStartSn.Value;
                order.EndSn = (long)nuEndSn.Value;
                order.CompanyNo = (int)nuCompanyNo.Value;
                lbStatus.Text = RenvetoOrderInfoQuery.InsertData(order) ? "OK" : PublicVariable.iniOthers.ReadValue(strSection, "00002");
                // The grid is reloaded even when InsertData returns false, so it shows what is
                // actually stored.
                btnRefresh_Click(null, null);
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // With no current row, or a bound item that is not a RenvetoOrderInfo, the method
            // returns without a status message.
            RenvetoOrderInfo order = dgvOrder.CurrentRow == null ? null : dgvOrder.CurrentRow.DataBoundItem as RenvetoOrderInfo;
            if (order == null) return;
            try
            {
                // The status is set on the grid's own bound object; the refresh afterwards
                // replaces that object with freshly queried data.
                order.Status = 1;
                lbStatus.Text = RenvetoOrderInfoQuery.deleteOrder(order) ? "OK" : PublicVariable.iniOthers.ReadValue(strSection, "00002");
                btnRefresh_Click(null, null);
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }
    }
}

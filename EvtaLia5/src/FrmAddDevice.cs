/*
 * Adds one device to the device list and mirrors it in the grid handed to the constructor. Load
 * fills the model list for the active brand. Each Add click validates the inputs, calls
 * DeviceInfo.Add and, on success, appends a row to that grid. The form stays open, so several
 * devices can be added in a row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// Add device (FrmMain tsiAdd): a model from the brand's type table, an individual address and a
    /// remark go into DeviceList through DeviceInfo.Add, and the new row is appended to FrmMain's grid.
    /// </summary>
    public partial class FrmAddDevice : Form
    {
        /// <summary>
        /// Grid owned by the caller; this form only appends rows to it.
        /// </summary>
        private DataGridView dgvDeviceList;
        private string strSection = "FrmAddDevice";

        public FrmAddDevice(DataGridView dgv)
        {
            InitializeComponent();
            dgvDeviceList = dgv;
        }

        private void FrmAddDevice_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            // Any failure while reading the types is swallowed and leaves the list empty, which
            // makes Add report key 00000.
            try
            {
                // The same brand order as DeviceInfo.Add, so the chosen name maps back to its id.
                List<string> types;
                // Flags are tested in this fixed order and the first true one wins; with none set,
                // the generic type list is used.
                if (PublicVariable.isSELDEREN) types = DeviceInfo.ReadDeviceTypeForSELDEREN();
                else if (PublicVariable.isObvovik) types = DeviceInfo.ReadDeviceTypeForObvovik();
                else if (PublicVariable.isPelvevel) types = DeviceInfo.ReadDeviceTypeForPelvevel();
                else if (PublicVariable.isHoneywell) types = DeviceInfo.ReadDeviceTypeForHW();
                else if (PublicVariable.isD) types = DeviceInfo.ReadDeviceTypeForD();
                else if (PublicVariable.isBL) types = DeviceInfo.ReadDeviceTypeForBL();
                else if (PublicVariable.isBraroren) types = DeviceInfo.ReadDeviceTypeForBraroren();
                else types = DeviceInfo.ReadDeviceType();
                cbType.Items.AddRange(types.ToArray());
                if (cbType.Items.Count > 0) cbType.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string address = txtAddress.Text.Trim();
            string key = null;
            // Checks run in order and the first failure picks the key: 00000 for no model, 00001
            // for a bad address format, 00002 for an address already listed.
            if (cbType.SelectedIndex < 0) key = "00000";
            else if (!FrmInputAddress.IsPhysicalAddress(address)) key = "00001";
            else if (DeviceInfo.Exists(address)) key = "00002";
            if (key == null)
            {
                int id = DeviceInfo.Add(address, cbType.Text, txtRemark.Text.Trim());
                // An id of zero or less counts as a rejected add (key 00004); 00003 marks success.
                if (id > 0)
                {
                    DeviceInfo.AddDeviceInfoToDatagridview(address, cbType.Text, txtRemark.Text.Trim(), id, dgvDeviceList);
                    key = "00003";
                }
                else key = "00004";
            }
            // The message text is looked up by key in this form's section of iniOthers.
            lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, key);
            lbStatus.Visible = true;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

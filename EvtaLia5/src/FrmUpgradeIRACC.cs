/*
 * Reads a device's version and writes a chosen file to it through modal FrmDownloadShow dialogs,
 * whose outcome is taken from PublicVariable fields once ShowDialog returns. Both actions first
 * require the address box to hold a valid physical address. Each write attempt, successful or not,
 * adds a row at the top of the grid and the same values at the head of
 * PublicVariable.myIRACCUpgradeList. The form creates that list when it is null and replays it
 * into the grid on load, so the history outlives the form.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Upgrade IRACC": reads the IR(ACC) version of a device (FrmDownloadShow code 12,
    /// myConnectionlessClass) and writes a firmware file to it (code 11, MemorryReadAndWrite). Each
    /// upgrade adds a row to the list, which is kept in PublicVariable.myIRACCUpgradeList (saved by FrmMain).
    /// </summary>
    public partial class FrmUpgradeIRACC : Form
    {
        /// <summary>
        /// Section name in iniOthers for this form's status messages.
        /// </summary>
        private string strSection = "FrmUpgradeIRACC";

        public FrmUpgradeIRACC()
        {
            InitializeComponent();
        }

        private void FrmUpgradeIRACC_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            // Creating the list here means the insert in btnUpgrade_Click never meets a null list.
            if (PublicVariable.myIRACCUpgradeList == null) PublicVariable.myIRACCUpgradeList = new System.Collections.Generic.List<PublicVariable.UpgradeList>();
            // Each stored obj array fills one row in column order: Time, Address, File, Result.
            foreach (PublicVariable.UpgradeList row in PublicVariable.myIRACCUpgradeList)
                dgvList.Rows.Add(row.obj);
        }

        private bool CheckAddress()
        {
            // On failure this sets the status message itself, so callers only need to return.
            if (FrmInputAddress.IsPhysicalAddress(txtAddress.Text)) return true;
            lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
            return false;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The filter offers .bin files first and all files second.
            ofd.Filter = "bin|*.bin|*.*|*.*";
            if (ofd.ShowDialog() == DialogResult.OK) txtFile.Text = ofd.FileName;
        }

        private void btnReadVersion_Click(object sender, EventArgs e)
        {
            if (!CheckAddress()) return;
            FrmDownloadShow frm = new FrmDownloadShow(txtAddress.Text.Trim(), (byte)12);
            frm.ShowDialog();
            // Version and success flag are read from PublicVariable after the modal dialog has
            // closed.
            lbStatus.Text = PublicVariable.isReadIRACCVersionSucccess ? PublicVariable.iniOthers.ReadValue(strSection, "00002") + ": " + PublicVariable.strIRACCVersion
                : PublicVariable.iniOthers.ReadValue(strSection, "00003");
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            if (!CheckAddress()) return;
            // A missing file is reported before any dialog opens, so the device is not contacted.
            if (!File.Exists(txtFile.Text))
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");
                return;
            }
            string address = txtAddress.Text.Trim();
            int type = 0;
            // If the type lookup throws, type stays 0 and the write still goes ahead.
            try { type = DeviceInfo.GetDeviceTypeForAddress(address); }
            catch { }
            FrmDownloadShow frm = new FrmDownloadShow(address, (byte)11, (byte)type, txtFile.Text);
            frm.ShowDialog();
            // The row text is only ever OK or Fail, taken from PublicVariable.DownLoadSuccee after
            // the dialog closes.
            string result = PublicVariable.DownLoadSuccee ? "OK" : "Fail";
            lbStatus.Text = result;
            // The grid row and the stored entry share this one array. The time is local, in
            // year-month-day and 24-hour form.
            object[] obj = new object[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), address, Path.GetFileName(txtFile.Text), result };
            dgvList.Rows.Insert(0, obj);
            PublicVariable.UpgradeList prop = new PublicVariable.UpgradeList();
            prop.obj = obj;
            // Inserted at index 0 like the grid row, so the list stays newest-first in the order
            // Load replays it.
            PublicVariable.myIRACCUpgradeList.Insert(0, prop);
        }
    }
}

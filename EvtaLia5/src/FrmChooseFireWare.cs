using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UploadProjectInfoToClound = DeviceCommon.UploadProjectInfoToClound;

namespace EvtaLia._5
{
    /// <summary>
    /// frmUpgrade online upgrade: lists the cloud firmware for the device's type and CPU; OK on a row
    /// raises ChooseFireWareEvent with that row's mark, version, MD5 and file URL, which frmUpgrade
    /// downloads into Firmware\ and writes to the device.
    /// </summary>
    public partial class FrmChooseFireWare : Form
    {
        public delegate void ChooseFireWareHandler(int RowIndex, string DistributedMark, string FirmwareVersion, string strMd5, string encryptionFileUrl);
        public event ChooseFireWareHandler ChooseFireWareEvent;
        private List<UploadProjectInfoToClound.GetFireWareTypeListRespone> typeList;
        private string strSection = "FrmChooseFireWare";

        public FrmChooseFireWare(string deviceType, string cpu, string appVersion, List<UploadProjectInfoToClound.GetFireWareTypeListRespone> list)
        {
            InitializeComponent();
            typeList = list ?? new List<UploadProjectInfoToClound.GetFireWareTypeListRespone>();
            lbDevice.Text = deviceType + "  " + cpu + "  " + appVersion;
        }

        private void FrmChooseFireWare_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            foreach (var item in typeList)
                dgvFireWare.Rows.Add(item.distributedMark, item.firmwareVersion);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dgvFireWare.CurrentRow == null)
            {
                lbDevice.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            int row = dgvFireWare.CurrentRow.Index;
            var item = typeList[row];
            this.DialogResult = DialogResult.OK;
            this.Close();
            if (ChooseFireWareEvent != null)
                ChooseFireWareEvent(row, item.distributedMark, item.firmwareVersion, item.md5, item.encryptionFileUrl);
        }
    }
}

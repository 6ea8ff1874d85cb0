using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Test" (hidden): downloads the typed bytes (decimal, space-separated) to a device of the
    /// device list through FrmDownloadShow's data download (KnxFalconCommunicate), the path the panel
    /// editors use for their data, to test that channel.
    /// </summary>
    public partial class FrmTest : Form
    {
        private string strSection = "FrmTest";

        public FrmTest()
        {
            InitializeComponent();
        }

        private void FrmTest_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            string address = txtAddress.Text.Trim();
            string[] parts = txtData.Text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] data = new byte[parts.Length];
            bool isData = parts.Length > 0;
            for (int i = 0; i < parts.Length && isData; i++) isData = byte.TryParse(parts[i], out data[i]);
            if (!FrmInputAddress.IsPhysicalAddress(address) || !isData)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            if (!DeviceInfo.Exists(address))
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");
                return;
            }
            lbStatus.Text = "";
            FrmDownloadShow frm = new FrmDownloadShow(address, data, null);
            frm.ShowDialog();
        }
    }
}

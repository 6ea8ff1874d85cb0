/*
 * Asks for a device physical address, checks it, then works by Mode. Mode 0 reads the device
 * information and shows it in lbInfo. Any other mode runs the adjust write and reports success or
 * failure. In both cases the outcome is read from PublicVariable fields after the modal
 * FrmDownloadShow closes.
 */
using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "Device Other Info" (mode 0): reads the device information block (FrmDownloadShow mode 6,
    /// as frmUpgrade's Read does) and shows it. "Voltage/Current/Power adjust" (mode 1): runs the adjust
    /// write on the device (FrmDownloadShow mode 5, MemorryReadAndWrite).
    /// </summary>
    public partial class FrmInputAddress : Form
    {
        private int Mode = 0;
        private string strSection = "FrmInputAddress";

        public FrmInputAddress(int mode)
        {
            InitializeComponent();
            Mode = mode;
        }

        /// <summary>
        /// "area.line.device", area and line 0-15, device 0-255.
        /// </summary>
        public static bool IsPhysicalAddress(string address)
        {
            // For example, "1.1.1" and "15.15.255" pass, while "16.0.1" and "1.1" fail.
            // int.TryParse also accepts a leading sign or padding spaces inside a part.
            string[] parts = (address ?? "").Trim().Split('.');
            int a, l, d;
            return parts.Length == 3 && int.TryParse(parts[0], out a) && int.TryParse(parts[1], out l) && int.TryParse(parts[2], out d)
                && a >= 0 && a <= 15 && l >= 0 && l <= 15 && d >= 0 && d <= 255;
        }

        private void FrmInputAddress_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            // The title is replaced for mode 1 only, with the current title passed as the third
            // argument.
            if (Mode == 1) this.Text = PublicVariable.iniOthers.ReadValue(strSection, "00003", this.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string address = txtAddress.Text.Trim();
            // Cleared first so that a result from an earlier click never stays beside a new
            // attempt.
            lbInfo.Text = "";
            if (!IsPhysicalAddress(address))
            {
                lbInfo.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            if (Mode == 0)
            {
                // The flag is reset before the read so that an earlier success cannot make a
                // failed read look successful.
                PublicVariable.isReadUpgradeDeviceInfoSuccess = false;
                FrmDownloadShow frm = new FrmDownloadShow(address, 1, 6);
                frm.ShowDialog();
                if (PublicVariable.isReadUpgradeDeviceInfoSuccess)
                {
                    PublicVariable.UpgradeDeviceInfo info = PublicVariable.UpgradeDeviceInfoTmp;
                    // AppVersion is split into nibbles, so 0x23 shows as "02.03". The ID is the
                    // high and low bytes in hex.
                    lbInfo.Text = "ID: " + info.ProductIDH.ToString("X2") + info.ProductIDL.ToString("X2")
                        + "\nApp: " + ((info.AppVersion & 0xF0) >> 4).ToString("X2") + "." + (info.AppVersion & 0x0F).ToString("X2") + "-" + info.ReviseVersion.ToString("X2")
                        + "\nType: " + info.strProductType + "\nCPU: " + info.strCPU + "\nWave: " + info.WaveVersion;
                }
                else lbInfo.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");
            }
            else
            {
                FrmDownloadShow frm = new FrmDownloadShow(address, 0, 5);
                frm.ShowDialog();
                // Key 00002 means success. Key 00001 is shared with a failed information read.
                lbInfo.Text = PublicVariable.iniOthers.ReadValue(strSection, PublicVariable.DownLoadSuccee ? "00002" : "00001");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

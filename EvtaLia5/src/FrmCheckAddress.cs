/*
 * Scans one area and line for devices in a chosen mode, all on the UI thread. The check handler
 * runs the whole loop itself and pumps messages between addresses, so the Stop handler can set the
 * shared stop flag mid-scan.
 */
using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// frmUpgrade "Auto check boot": reads the mode (MemorryReadAndWrite mode 10) of every address in
    /// area.line.from-to and lists those in Boot (check mode 1; otherwise those in APP). Found addresses
    /// go into PublicVariable.OnBootModeDeviceList, which frmUpgrade clears before opening this form.
    /// </summary>
    public partial class FrmCheckAddress : Form
    {
        private int CheckMode = 1;
        private string strSection = "FrmCheckAddress";
        private volatile bool isStop = false;

        public FrmCheckAddress(int checkMode)
        {
            InitializeComponent();
            CheckMode = checkMode;
        }

        private void FrmCheckAddress_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            lbStatus.Text = "";
            // A From value above To is rejected before anything is cleared, so the previous
            // results stay listed.
            if (nuFrom.Value > nuTo.Value)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            // Any mode other than 1 looks for APP.
            string wanted = CheckMode == 1 ? "Boot" : "APP";
            lbFound.Items.Clear();
            PublicVariable.OnBootModeDeviceList.Clear();
            isStop = false;
            btnCheck.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            MemorryReadAndWrite memoryReadWrite = new MemorryReadAndWrite();
            // The range is inclusive and the stop flag is checked before each address: From 1 To
            // 20 probes 20 addresses, and a stop lets the current one finish.
            for (int i = (int)nuFrom.Value; i <= (int)nuTo.Value && !isStop; i++)
            {
                string address = nuArea.Value + "." + nuLine.Value + "." + i;
                lbStatus.Text = address;
                // Lets a Stop click and the status repaint run inside this loop.
                Application.DoEvents();
                if (memoryReadWrite.Run(address, 10, 0) && PublicVariable.strCurMode == wanted)
                {
                    PublicVariable.OnBootModeDeviceList.Add(address);
                    lbFound.Items.Add(address);
                }
            }
            // Also reached after a stop, so the count covers only the addresses probed.
            lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001") + " " + lbFound.Items.Count;
            btnCheck.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            isStop = true;
        }
    }
}

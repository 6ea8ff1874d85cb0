using System;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain "自动化测试" (behind the Alt+D password): runs the device checks one after another on an
    /// address — read the information block (MemorryReadAndWrite mode 6), read the running mode
    /// (mode 10, must be APP) — and lists each step's PASS/FAIL with an overall result.
    /// </summary>
    public partial class FrmAutoTest : Form
    {
        private string strSection = "FrmAutoTest";

        public FrmAutoTest()
        {
            InitializeComponent();
        }

        private void FrmAutoTest_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private bool Step(string name, bool pass, string detail)
        {
            lbResult.Items.Add((pass ? "PASS  " : "FAIL  ") + name + "  " + detail);
            return pass;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            lbResult.Items.Clear();
            string address = txtAddress.Text.Trim();
            if (!FrmInputAddress.IsPhysicalAddress(address))
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            MemorryReadAndWrite memoryReadWrite = new MemorryReadAndWrite();
            PublicVariable.isReadUpgradeDeviceInfoSuccess = false;
            bool pass = Step("Info", memoryReadWrite.Run(address, 6, 1) && PublicVariable.isReadUpgradeDeviceInfoSuccess,
                PublicVariable.UpgradeDeviceInfoTmp.strProductType + " " + PublicVariable.UpgradeDeviceInfoTmp.strCPU);
            pass &= Step("Mode", memoryReadWrite.Run(address, 10, 0) && PublicVariable.strCurMode == "APP", PublicVariable.strCurMode);
            lbStatus.Text = pass ? "PASS" : "FAIL";
            Cursor.Current = Cursors.Default;
        }
    }
}

/*
 * Moves an existing short address (A0–A63) to a free one by sending one request through DL, then
 * mirrors the move in DL's address table and the global group tables. Load puts used addresses in
 * the locked source list and free ones in the target list, and the target list's change handler
 * keeps DesIndex in step. The Sure handler sends the request, waits for
 * PublicVariable.IsAddressManageSuccess to be set by code outside this class, and resends after
 * timeouts. On success the source's settings and group membership go to the target and the source
 * is cleared.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    public partial class FrmChangeAddress : Form
    {
        DALI DL;
        /// <summary>
        /// INI section in PublicVariable.iniOthers where the confirmation text (00013) and the
        /// failure text (00018) are looked up.
        /// </summary>
        private string strSection = "FrmEditDlpPanel";
        /// <summary>
        /// Source address number: set by the constructor, then overwritten from cbAd1 when Sure is
        /// pressed.
        /// </summary>
        int SelectIndex = 0;
        /// <summary>
        /// Target address number: set by the constructor, then by the cbAd2 change handler,
        /// including the selection made during Load.
        /// </summary>
        int DesIndex = 0;
        public FrmChangeAddress(DALI dl, int selectIndex, int desIndex)
        {
            InitializeComponent();
            DL = dl;
            SelectIndex = selectIndex;
            DesIndex = desIndex;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmChangeAddress_Load(object sender, EventArgs e)
        {
            cbAd1.Items.Clear();
            cbAd2.Items.Clear();
            // Addresses 0–63 are scanned and each lands in exactly one list, cbAd1 when IsExsit is
            // true and cbAd2 otherwise, shown as "A" plus the number, e.g. A7.
            for (int ii = 0; ii < 64; ii++)
            {
                DALI.AddressInfo addInfo = DL.addressinfo[ii];
                if (addInfo.IsExsit)
                {

                    cbAd1.Items.Add("A" + ii.ToString());
                }
                if (!addInfo.IsExsit)
                {
                    cbAd2.Items.Add("A" + ii.ToString());
                }
            }
            // IndexOf gives -1 when the preset address is not in that list, and the next two lines
            // then pick the first entry if there is one. Setting cbAd2's index fires its change
            // handler, so DesIndex follows whatever ends up selected there.
            cbAd1.SelectedIndex = cbAd1.Items.IndexOf("A" + SelectIndex.ToString());
            cbAd2.SelectedIndex = cbAd2.Items.IndexOf("A" + DesIndex.ToString());
            if (cbAd1.SelectedIndex < 0 && cbAd1.Items.Count > 0) cbAd1.SelectedIndex = 0;
            if (cbAd2.SelectedIndex < 0 && cbAd2.Items.Count > 0) cbAd2.SelectedIndex = 0;
            Localization.ReadLanguage(this);
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                lbgroupAddressStatue.Visible = false;
                // With no free address there is no target, so nothing is sent.
                if (cbAd2.Items.Count <= 0) return;
                // Item text such as "A12" becomes 12 once the A is removed.
                if (cbAd1.SelectedIndex >= 0) SelectIndex = Convert.ToInt32(cbAd1.SelectedItem.ToString().Replace("A", ""));
                // Cancel (Button2) is the default button, so pressing Enter does not start the
                // change.
                if (MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00013"), PublicVariable.StrInformation,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Cleared before sending. Only code outside this method sets it true, and that
                    // is what ends the wait below.
                    PublicVariable.IsAddressManageSuccess = false;
                    this.Enabled = false;
                    int errorCount = 0;
                    bool sendAgain = true;
                    while (sendAgain)
                    {
                        sendAgain = false;
                        DateTime requestTime = DateTime.Now;
                        DateTime CurrentTime = DateTime.Now;
                        // With SelectIndex 3 and DesIndex 10 the request reads "0 2 255 255 3 10
                        // 00 00 00 00 00 00 00 00".
                        string s = "0 2 255 255 " + SelectIndex.ToString() + " " + DesIndex.ToString() + " 00 00 00 00 00 00 00 00";
                        DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.PriorityLow, 6, false, s);

                        // Busy-waits until the flag turns true. Each time Compare of now and the
                        // send time exceeds 10 * 1000, errorCount rises and the outer loop
                        // resends. After the third timeout a fourth request goes out, and the
                        // check at the top shows the error at once; sendAgain stays false, so both
                        // loops end.
                        while (!PublicVariable.IsAddressManageSuccess)
                        {
                            if (errorCount > 2)
                            {
                                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00018"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                this.Enabled = true;
                                break;
                            }
                            CurrentTime = DateTime.Now;
                            if (PublicFunction.Compare(CurrentTime, requestTime) > 10 * 1000)
                            {
                                errorCount++;
                                sendAgain = true;
                                break;
                            }
                        }
                    }
                    // The target takes the source's flags, levels and its GroupInclude array
                    // reference. The source then gets a new empty 16-byte array and zeroed values,
                    // so the two records no longer share the array.
                    if (PublicVariable.IsAddressManageSuccess)
                    {
                        DALI.AddressInfo SelectAddress = DL.addressinfo[SelectIndex];
                        DALI.AddressInfo DesAddress = DL.addressinfo[DesIndex];
                        DesAddress.IsExsit = SelectAddress.IsExsit;
                        DesAddress.Isrepeation = SelectAddress.Isrepeation;
                        DesAddress.MAX_LEVEL_POS = SelectAddress.MAX_LEVEL_POS;
                        DesAddress.MIN_LEVEL_POS = SelectAddress.MIN_LEVEL_POS;
                        DesAddress.PHYSICAL_MIN_LEVEL_POS = SelectAddress.PHYSICAL_MIN_LEVEL_POS;
                        DesAddress.POWER_ON_LEVEL_POS = SelectAddress.POWER_ON_LEVEL_POS;
                        DesAddress.STATUS_INFORMATION_POS = SelectAddress.STATUS_INFORMATION_POS;
                        DesAddress.SYSTEM_FAILURE_LEVEL_POS = SelectAddress.SYSTEM_FAILURE_LEVEL_POS;
                        DesAddress.VERSION_NUMBER_POS = SelectAddress.VERSION_NUMBER_POS;
                        DesAddress.GroupInclude = SelectAddress.GroupInclude;
                        SelectAddress.IsExsit = false;
                        SelectAddress.GroupInclude = new byte[16];
                        SelectAddress.Isrepeation = false;
                        SelectAddress.MAX_LEVEL_POS = 0;
                        SelectAddress.MIN_LEVEL_POS = 0;
                        SelectAddress.PHYSICAL_MIN_LEVEL_POS = 0;
                        SelectAddress.POWER_ON_LEVEL_POS = 0;
                        SelectAddress.STATUS_INFORMATION_POS = 0;
                        SelectAddress.SYSTEM_FAILURE_LEVEL_POS = 0;
                        SelectAddress.VERSION_NUMBER_POS = 0;
                        // For each of the 16 groups the source column of groupAddressInfo is
                        // copied to the target column and then zeroed. The target's
                        // groupCheckNeedSendAddress entry is assigned after that copy, so it
                        // receives the moved value; the source's entry is cleared.
                        for (int jj = 0; jj < 16; jj++)
                        {
                            PublicVariable.groupAddressInfo[jj, DesIndex] = PublicVariable.groupAddressInfo[jj, SelectIndex];
                            PublicVariable.groupCheckNeedSendAddress[jj, DesIndex] = PublicVariable.groupAddressInfo[jj, DesIndex];

                            PublicVariable.groupAddressInfo[jj, SelectIndex] = 0;
                            PublicVariable.groupCheckNeedSendAddress[jj, SelectIndex] = 0;

                        }
                        PublicFunction.TimeBetwnNext(200);
                        lbgroupAddressStatue.Visible = true;
                        lbgroupAddressStatue.Text = "OK";
                    }
                 
                }
            }
            catch
            {
            }
            // Reached after success, the error path or a swallowed exception, so the form is
            // re-enabled and the cursor restored.
            this.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Wired to cbAd2 and reads cbAd2's text, so "A20" sets DesIndex to 20.
        /// </summary>
        private void cbAd1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string ad = cbAd2.Text;
            ad = ad.Replace("A", "");
            DesIndex = Convert.ToInt32(ad);
        }

        private void FrmChangeAddress_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Turns itself off so each start gives a single tick, then calls TimeBetwnNext(1000) and
        /// hides the status label.
        /// </summary>
        private void tmrBasicStatus_Tick(object sender, EventArgs e)
        {
            tmrBasicStatus.Enabled = false;
            PublicFunction.TimeBetwnNext(1000);
            lbgroupAddressStatue.Visible = false;
        }



    }
   
}

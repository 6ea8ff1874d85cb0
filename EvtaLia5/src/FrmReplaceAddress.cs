/*
 * Swaps two ballast addresses on the gateway, then applies the same swap to the shared in-memory
 * tables. The caller passes both indexes and its DALI link, and Load shows them as "A3  <->  A7".
 * Sure writes one telegram, up to three times, and after each write polls
 * PublicVariable.IsAddressManageSuccess3 for up to 10*1000 of PublicFunction.Compare. The local
 * tables change only once that flag is seen true. The polling runs on the UI thread, so the form
 * stays disabled until it ends.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmGroupEdit: an address dropped on an occupied one. Sure swaps the two ballasts on the gateway
    /// (telegram 23, confirmed through IsAddressManageSuccess3, as FrmBatchReplaceAddress does) and then
    /// swaps their entries in DL.addressinfo and their group columns.
    /// </summary>
    public partial class FrmReplaceAddress : Form
    {
        /// <summary>
        /// The caller's link; the swap writes straight into its addressinfo.
        /// </summary>
        private DALI DL;
        private int SourceIndex;
        private int DestinationIndex;
        private string strSection = "FrmReplaceAddress";

        public FrmReplaceAddress(int sourceIndex, int destinationIndex, DALI dl)
        {
            InitializeComponent();
            SourceIndex = sourceIndex;
            DestinationIndex = destinationIndex;
            DL = dl;
        }

        private void FrmReplaceAddress_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            lbAddress.Text = "A" + SourceIndex + "  <->  A" + DestinationIndex;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // Re-enabled below on every path, because the catch absorbs all exceptions.
            this.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            bool ok = false;
            try
            {
                // For source 3 and destination 7 this gives "0 23 255 255 3 7" followed by eight
                // "00" fields.
                string s = "0 23 255 255 " + SourceIndex + " " + DestinationIndex + " 00 00 00 00 00 00 00 00";
                for (int n = 0; n < 3 && !ok; n++)
                {
                    // Cleared before each write so that a true left over from an earlier exchange
                    // cannot pass as confirmation.
                    PublicVariable.IsAddressManageSuccess3 = false;
                    DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.Priority_Low, 6, false, s);
                    DateTime start = DateTime.Now;
                    // Sleeps 10 ms between checks; the loop exits early once the flag turns true.
                    while (!PublicVariable.IsAddressManageSuccess3 && PublicFunction.Compare(DateTime.Now, start) < 10 * 1000)
                        Thread.Sleep(10);
                    ok = PublicVariable.IsAddressManageSuccess3;
                }
                if (ok)
                {
                    DALI.AddressInfo source = DL.addressinfo[SourceIndex];
                    DALI.AddressInfo destination = DL.addressinfo[DestinationIndex];
                    // Each entry takes the other's index as its ID, so ID keeps matching its slot;
                    // with 3 and 7, the entry from slot 3 gets ID 7 and moves to slot 7.
                    source.ID = (byte)DestinationIndex;
                    destination.ID = (byte)SourceIndex;
                    DL.addressinfo[SourceIndex] = destination;
                    DL.addressinfo[DestinationIndex] = source;
                    // Swaps the two columns across all 16 rows, so group membership and
                    // pending-send marks follow the moved ballast.
                    for (int jj = 0; jj < 16; jj++)
                    {
                        byte g = PublicVariable.groupAddressInfo[jj, SourceIndex];
                        PublicVariable.groupAddressInfo[jj, SourceIndex] = PublicVariable.groupAddressInfo[jj, DestinationIndex];
                        PublicVariable.groupAddressInfo[jj, DestinationIndex] = g;
                        g = PublicVariable.groupCheckNeedSendAddress[jj, SourceIndex];
                        PublicVariable.groupCheckNeedSendAddress[jj, SourceIndex] = PublicVariable.groupCheckNeedSendAddress[jj, DestinationIndex];
                        PublicVariable.groupCheckNeedSendAddress[jj, DestinationIndex] = g;
                    }
                }
            }
            catch
            {
                // Any exception, including an index outside the tables, is reported as the
                // localized failure text.
                ok = false;
            }
            lbStatus.Text = ok ? "OK" : PublicVariable.iniOthers.ReadValue(strSection, "00000");
            this.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

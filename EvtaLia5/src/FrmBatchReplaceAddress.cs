/*
 * Lets a user choose a new address for each existing ballast address in a grid, then sends the
 * changes over the bus, one frame per change. On load, each grid row is paired with its current
 * address in listAddress1. On confirm, the chosen targets are parsed into listAddress2 under the
 * same row index, and both phases walk the two lists side by side. After each frame is written,
 * the code busy-waits on a shared PublicVariable success flag and resends up to three times, and
 * only a confirmed change is copied into DL.addressinfo and the group tables. The Auto button
 * fills targets with consecutive addresses, and backgroundWorker1_DoWork repeats the two phases
 * with progress reports but without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// Reassigns ballast addresses in two phases. First it swaps addresses that another listed
    /// ballast already holds, then it moves the rest into free addresses. It keeps DL.addressinfo
    /// and the PublicVariable group tables in step and saves the remarks to DeviceList.
    /// </summary>
    public class FrmBatchReplaceAddress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source of the per-address cache (addressinfo, indexed by address number 0 to 63) and of
        /// the transfer object and request string that every frame is written with. Its entries are
        /// edited in place as changes are confirmed.
        /// </summary>
        private DALI DL;
        /// <summary>
        /// Section of iniOthers that the error texts 00018 and 00019 are read from.
        /// </summary>
        private string strSection = "FrmEditDlpPanel";
        /// <summary>
        /// Current address of each grid row, in row order. Filled at load and reordered by each
        /// swap, so after the swap phase it no longer matches the cl1 texts, which are never
        /// rewritten.
        /// </summary>
        private List<int> listAddress1 = new List<int>();
        /// <summary>
        /// Target address of each grid row, parsed from cl2 on each run. listAddress2[i] belongs to
        /// the same row as listAddress1[i], and all entries are distinct once the duplicate check
        /// passes.
        /// </summary>
        private List<int> listAddress2 = new List<int>();
        public int DeviceID;
        /// <summary>
        /// Remark text per address number, so index 5 holds the remark of A5. In btnSure_Click,
        /// entries are exchanged with every confirmed change, so each remark follows its ballast to
        /// the new address.
        /// </summary>
        private string[] strArayDeviceRemark = new string[64];
        /// <summary>
        /// Designer container that owns tmrBasicStatus. Dispose releases it.
        /// </summary>
        private IContainer components = null;

        private Button btnExit;
        private Button btnSure;
        /// <summary>
        /// With an Interval of 1000, a single tick hides the result label.
        /// </summary>
        private Timer tmrBasicStatus;
        /// <summary>
        /// Result label. It is hidden while changes run, then shows OK, or FALSE when any step
        /// failed.
        /// </summary>
        private Label lbgroupAddressStatue;
        private Panel panel1;
        private Panel panel2;
        private DataGridView dgvAddress;
        private DataGridViewTextBoxColumn cl1;
        /// <summary>
        /// Combo column listing A0 to A63 in order. A row's target is the item chosen here.
        /// </summary>
        private DataGridViewComboBoxColumn cl2;
        /// <summary>
        /// Runs backgroundWorker1_DoWork, sends row indices to the progress bar and sets the label
        /// when finished.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private ProgressBar progressBar1;
        private Panel panel3;
        /// <summary>
        /// Auto button. It fills the rows below the selected one with consecutive targets.
        /// </summary>
        private Button button1;

        /// <summary>
        /// address1 is kept by reference, so the remark swaps below also change the caller's array.
        /// devid is the DeviceList [Index] that the remarks are saved under.
        /// </summary>
        public FrmBatchReplaceAddress(string[] address1, int devid, DALI dl)
        {
            DeviceID = devid;
            // Replaces the 64-entry array from the field initializer with the caller's array, so
            // the array's length is whatever the caller passed.
            strArayDeviceRemark = address1;
            InitializeComponent();
            // DL is first read in the Load handler, which runs after construction, so setting it
            // after InitializeComponent is enough.
            DL = dl;
        }

        /// <summary>
        /// Rebuilds the grid, the combo items and listAddress1 from the current contents of
        /// DL.addressinfo each time the form loads.
        /// </summary>
        private void FrmReplaceAddress_Load(object sender, EventArgs e)
        {
            // There is one row per existing address, and listAddress1[k] is the current address of
            // row k; every later step relies on this pairing. cl2 offers all 64 addresses,
            // including ones in use, which the swap phase handles.
            dgvAddress.Rows.Clear();
            // Cleared first so a reload doesn't list each address twice.
            cl2.Items.Clear();
            // A new list, so a repeated load doesn't append addresses after the old ones and break
            // the row pairing.
            listAddress1 = new List<int>();
            // Scans all 64 addresses in ascending order, so rows appear sorted by their current
            // address.
            for (int i = 0; i < 64; i++)
            {
                // The addressinfo index equals the address number, so entry i describes address i.
                DALI.AddressInfo info = DL.addressinfo[i];
                if (info.IsExsit)
                {
                    // Only cl1 is filled. The target cell starts without a value until the user or
                    // the Auto button picks one.
                    object[] objArray1 = new object[] { "A" + i.ToString() };
                    dgvAddress.Rows.Add(objArray1);
                    listAddress1.Add(i);
                }
                // Added for every i, so item k of cl2 is "A" followed by k, whether or not that
                // address exists.
                cl2.Items.Add("A" + i.ToString());
            }
            Localization.ReadLanguage(this);
        }

        /// <summary>
        /// Runs validation, both phases and the remark save on the UI thread. Everything sits
        /// inside one try, so any exception jumps straight to the end: the form and cursor are
        /// restored, the result label isn't updated and nothing is saved.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilt on each click so targets from an earlier click don't linger. Index i is
                // row i.
                listAddress2 = new List<int>();
                bool addressfull = false;
                // Every row needs a chosen target. An empty cell has a null Value, and the
                // exception it throws is swallowed by the outer catch before any frame is sent.
                // "A12" parses to 12. Duplicate targets stop the run here, before anything is
                // written to the bus.
                for (int i = 0; i < dgvAddress.Rows.Count; i++)
                {
                    string temp = dgvAddress.Rows[i].Cells[1].Value.ToString().Replace("A", "");
                    // Targets come from the cl2 items, so they lie between 0 and 63 and fit an
                    // Int16.
                    int convertTemp = Convert.ToInt16(temp);
                    if (!listAddress2.Contains(convertTemp))
                    {
                        listAddress2.Add((int)Convert.ToInt16(temp));
                    }
                    else
                    {
                        // The loop continues after a duplicate, so later rows are still parsed,
                        // and an empty cell among them still throws.
                        addressfull = true;
                    }
                }
                if (addressfull)
                {
                    MessageBox.Show("当前地址编辑结果存在重复地址 请修改后重试");
                    // Returns with the form still enabled and no frame sent, so the user can edit
                    // the grid and confirm again.
                    return;
                }
                // A swap failure ends the swap loop and skips the move phase. A failure in either
                // phase makes the label read FALSE.
                bool isBreakWhile = false;
                // Each pass performs at most one swap and then rescans from row 0, because that
                // swap changes listAddress1. The loop ends at the break below once a pass finds
                // nothing to swap or a swap fails.
                while (true)
                {
                    // True once this pass has picked a row, whether or not the swap then succeeds.
                    bool isStartChangeAddress = false;
                    // 255 marks "none found". It can't be a row index because there are at most 64
                    // rows.
                    int indexAddress = 255;
                    // Row k whose target is row j's address. It stays 255 when no such row is
                    // found.
                    int listAddressIndex = 255;
                    // Swap phase. Pick the first row j whose current address is the target of a
                    // different row k (listAddressIndex), and exchange the two addresses on the
                    // device. Row k then holds its target. Because addresses in listAddress1 are
                    // distinct, it is never picked again, so there is at most one swap per row.
                    // Example: rows A1,A2,A3 with targets A2,A3,A5 swap A2/A1, giving [2,1,3],
                    // then A3/A1, giving [2,3,1].
                    for (int j = 0; j < listAddress1.Count; j++)
                    {
                        int addressRule1 = listAddress1[j];
                        if (listAddress2.Contains(addressRule1))
                        {
                            // Targets are distinct, so IndexOf finds the only row that wants
                            // address listAddress1[j]. When that row is j itself, the row already
                            // holds its target and is left alone.
                            listAddressIndex = listAddress2.IndexOf(addressRule1);
                            if (listAddressIndex != j)
                            {
                                // Row j is the row whose address goes to row k.
                                indexAddress = j;
                                isStartChangeAddress = true;
                                try
                                {
                                    // Hidden so that an OK or FALSE from an earlier run isn't
                                    // shown during this one.
                                    lbgroupAddressStatue.Visible = false;
                                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                    // Cleared before the write so that a success left over from an
                                    // earlier frame isn't read as the reply to this one. The wait
                                    // below spins on this thread until the flag turns true or the
                                    // retries run out.
                                    PublicVariable.IsAddressManageSuccess3 = false;
                                    // Counts the timed-out waits for this one swap only.
                                    int cnt = 0;
                                    // The form is disabled while waiting so the grid can't be
                                    // edited mid-change. It is re-enabled after each change and
                                    // again at the end.
                                    this.Enabled = false;
                                    // One pass per frame written. A timeout sets resend, and the
                                    // same frame is written again with a new timestamp.
                                    bool resend = true;
                                    while (resend)
                                    {
                                        // Cleared on each pass, so the frame loop ends unless a
                                        // timeout asks for another write.
                                        resend = false;
                                        // localNowTmp is taken at each write, so every wait is
                                        // timed from its own frame. A Compare result above 10000
                                        // counts as one timeout.
                                        DateTime localNowTmp = DateTime.Now;
                                        DateTime beginTiming = DateTime.Now;
                                        // The two addresses being exchanged go as decimal text.
                                        // For example, A2 with A1 gives "0 23 255 255 2 1 00 00 00
                                        // 00 00 00 00 00".
                                        string strSendData = "0 23 255 255 " + listAddress1[j].ToString() + " " + listAddress1[listAddressIndex].ToString() + " 00 00 00 00 00 00 00 00";
                                        // Both phases send through this same call with the same
                                        // arguments. Only strSendData differs.
                                        this.DL._ptrGroupDataTransfer.Write(this.DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, strSendData);
                                        // The loop only reads the flag. It ends when the flag
                                        // turns true, when a timeout asks for a resend, or when it
                                        // gives up.
                                        while (!PublicVariable.IsAddressManageSuccess3)
                                        {
                                            // After three timed-out waits cnt is 3, and the next
                                            // pass of this loop gives up at once, so the fourth
                                            // frame is written but not waited for. isBreakWhile
                                            // ends the swap loop and makes the label read FALSE.
                                            if (cnt > 2)
                                            {
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00019"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                this.Enabled = true;
                                                isBreakWhile = true;
                                                break;
                                            }
                                            // Read again on every spin and compared with the time
                                            // of the latest write.
                                            beginTiming = DateTime.Now;
                                            if (PublicFunction.Compare(beginTiming, localNowTmp) > 10000)
                                            {
                                                cnt++;
                                                resend = true;
                                                break;
                                            }
                                        }
                                    }
                                    // The flag is false here only after giving up, because an
                                    // exception jumps to the catch instead. In that case the
                                    // cached tables stay as they were and isBreakWhile ends the
                                    // scan.
                                    if (PublicVariable.IsAddressManageSuccess3)
                                    {
                                        // info is the address that row j holds, which is row k's
                                        // target. info2 is the address that row k holds.
                                        DALI.AddressInfo info = DL.addressinfo[listAddress1[j]];
                                        DALI.AddressInfo info2 = DL.addressinfo[listAddress1[listAddressIndex]];
                                        // info3 holds the first address's settings while they are
                                        // overwritten. IsExsit is not exchanged because both
                                        // addresses come from listAddress1, so both existed at
                                        // load.
                                        DALI.AddressInfo info3 = new DALI.AddressInfo();
                                        info3.MAX_LEVEL_POS = info.MAX_LEVEL_POS;
                                        info3.MIN_LEVEL_POS = info.MIN_LEVEL_POS;
                                        info3.PHYSICAL_MIN_LEVEL_POS = info.PHYSICAL_MIN_LEVEL_POS;
                                        info3.POWER_ON_LEVEL_POS = info.POWER_ON_LEVEL_POS;
                                        info3.STATUS_INFORMATION_POS = info.STATUS_INFORMATION_POS;
                                        info3.SYSTEM_FAILURE_LEVEL_POS = info.SYSTEM_FAILURE_LEVEL_POS;
                                        info3.VERSION_NUMBER_POS = info.VERSION_NUMBER_POS;
                                        info3.GroupInclude = info.GroupInclude;

                                        info.MAX_LEVEL_POS = info2.MAX_LEVEL_POS;
                                        info.MIN_LEVEL_POS = info2.MIN_LEVEL_POS;
                                        info.PHYSICAL_MIN_LEVEL_POS = info2.PHYSICAL_MIN_LEVEL_POS;
                                        info.POWER_ON_LEVEL_POS = info2.POWER_ON_LEVEL_POS;
                                        info.STATUS_INFORMATION_POS = info2.STATUS_INFORMATION_POS;
                                        info.SYSTEM_FAILURE_LEVEL_POS = info2.SYSTEM_FAILURE_LEVEL_POS;
                                        info.VERSION_NUMBER_POS = info2.VERSION_NUMBER_POS;
                                        info.GroupInclude = info2.GroupInclude;

                                        // The second address takes the first address's saved
                                        // settings from info3, which completes the exchange.
                                        info2.MAX_LEVEL_POS = info3.MAX_LEVEL_POS;
                                        info2.MIN_LEVEL_POS = info3.MIN_LEVEL_POS;
                                        info2.PHYSICAL_MIN_LEVEL_POS = info3.PHYSICAL_MIN_LEVEL_POS;
                                        info2.POWER_ON_LEVEL_POS = info3.POWER_ON_LEVEL_POS;
                                        info2.STATUS_INFORMATION_POS = info3.STATUS_INFORMATION_POS;
                                        info2.SYSTEM_FAILURE_LEVEL_POS = info3.SYSTEM_FAILURE_LEVEL_POS;
                                        info2.VERSION_NUMBER_POS = info3.VERSION_NUMBER_POS;
                                        info2.GroupInclude = info3.GroupInclude;

                                        // There are 16 group entries per address, matching the
                                        // 16-byte GroupInclude. tmpAddress keeps the first
                                        // address's groupAddressInfo column before it is
                                        // overwritten.
                                        byte[] tmpAddress = new byte[0x10];
                                        // groupAddressInfo is indexed as [group slot, address], so
                                        // the swap exchanges two columns of 16 entries each.
                                        for (int n = 0; n < 0x10; n++)
                                        {
                                            tmpAddress[n] = PublicVariable.groupAddressInfo[n, listAddress1[j]];
                                        }
                                        for (int f = 0; f < 0x10; f++)
                                        {
                                            PublicVariable.groupAddressInfo[f, listAddress1[j]] = PublicVariable.groupAddressInfo[f, listAddress1[listAddressIndex]];
                                            PublicVariable.groupCheckNeedSendAddress[f, listAddress1[j]] = PublicVariable.groupCheckNeedSendAddress[f, listAddress1[listAddressIndex]];
                                            PublicVariable.groupAddressInfo[f, listAddress1[listAddressIndex]] = tmpAddress[f];
                                            PublicVariable.groupCheckNeedSendAddress[f, listAddress1[listAddressIndex]] = tmpAddress[f];
                                        }
                                        PublicFunction.TimeBetwnNext(200);
                                    }
                                }
                                catch
                                {
                                    // An exception counts as a failed swap. The scan stops and the
                                    // move phase is skipped.
                                    isBreakWhile = true;
                                }
                                // Restored after each attempt, success or failure, before the scan
                                // breaks out.
                                this.Enabled = true;
                                Cursor.Current = System.Windows.Forms.Cursors.Default;
                            }
                        }
                        // Stops after the first row that needed a swap, so the outer loop rescans
                        // with listAddress1 updated.
                        if (isStartChangeAddress)
                        {
                            break;
                        }
                        if (isBreakWhile)
                        {
                            break;
                        }
                    }
                    // Stop when no row needs a swap, or after a failed swap.
                    if (!isStartChangeAddress || isBreakWhile)
                    {
                        break;
                    }
                    // Mirror the device swap in listAddress1 so the next scan sees the new
                    // addresses. A failed swap leaves through the break above and never gets here.
                    if (listAddressIndex != 255)
                    {
                        int a1 = listAddress1[indexAddress];
                        listAddress1[indexAddress] = listAddress1[listAddressIndex];
                        listAddress1[listAddressIndex] = a1;

                        // listAddress1 is already swapped at this point, so the two reads fetch
                        // the remarks of the two exchanged addresses. In the example's first step,
                        // indexAddress 1 and listAddressIndex 0 give [2,1,3], and the remarks of
                        // A1 and A2 change places.
                        string info4 = strArayDeviceRemark[listAddress1[indexAddress]];
                        string info5 = strArayDeviceRemark[listAddress1[listAddressIndex]];
                        strArayDeviceRemark[listAddress1[indexAddress]] = info5;
                        strArayDeviceRemark[listAddress1[listAddressIndex]] = info4;
                    }
                }
                // Move phase. When the swap loop runs to completion, no remaining target equals
                // any address in listAddress1, so each differing row moves into an address no
                // listed ballast uses. In the example, row 3 moves A1 to A5, finishing with
                // [2,3,5]. This loop is skipped after a failed swap.
                bool swapFailed = isBreakWhile;
                // swapFailed is copied once, before the loop. A failed move sets isBreakWhile but
                // doesn't stop later rows from being tried.
                for (int i = 0; !swapFailed && i < listAddress1.Count; i++)
                {
                    int singleAddress = listAddress1[i];
                    // Rows already at their target send no frame.
                    if (singleAddress != listAddress2[i])
                    {
                        try
                        {
                            lbgroupAddressStatue.Visible = false;
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            // Cleared before the write, as in the swap phase, but this phase waits
                            // on IsAddressManageSuccess instead.
                            PublicVariable.IsAddressManageSuccess = false;
                            this.Enabled = false;
                            // Timeouts are counted per row, so each row gets its own three
                            // resends.
                            int cnt = 0;
                            bool resend = true;
                            while (resend)
                            {
                                resend = false;
                                DateTime localNowTmp = DateTime.Now;
                                DateTime beginTiming = DateTime.Now;
                                // The current address and then the new one go as decimal text. For
                                // example, moving A1 to A5 sends "0 2 255 255 1 5 00 00 00 00 00
                                // 00 00 00".
                                string strSendData = "0 2 255 255 " + listAddress1[i].ToString() + " " + listAddress2[i].ToString() + " 00 00 00 00 00 00 00 00";
                                this.DL._ptrGroupDataTransfer.Write(this.DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, strSendData);
                                while (!PublicVariable.IsAddressManageSuccess)
                                {
                                    if (cnt > 2)
                                    {
                                        // Uses text 00018, where the swap phase uses 00019.
                                        MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00018"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        this.Enabled = true;
                                        // Marks the run as failed. The loop still moves on to the
                                        // next row.
                                        isBreakWhile = true;
                                        break;
                                    }
                                    beginTiming = DateTime.Now;
                                    if (PublicFunction.Compare(beginTiming, localNowTmp) > 10000)
                                    {
                                        cnt++;
                                        resend = true;
                                        break;
                                    }
                                }
                            }
                            // Checked again because the give-up path leaves the flag false, and
                            // then the cached tables stay untouched.
                            if (PublicVariable.IsAddressManageSuccess)
                            {
                                // The target takes every field, including IsExsit. The source is
                                // reset to not existing, with zero levels and a fresh 16-byte
                                // GroupInclude, so it reads as a free address.
                                DALI.AddressInfo info = DL.addressinfo[listAddress1[i]];
                                DALI.AddressInfo info2 = DL.addressinfo[listAddress2[i]];
                                info2.IsExsit = info.IsExsit;
                                info2.Isrepeation = info.Isrepeation;
                                info2.MAX_LEVEL_POS = info.MAX_LEVEL_POS;
                                info2.MIN_LEVEL_POS = info.MIN_LEVEL_POS;
                                info2.PHYSICAL_MIN_LEVEL_POS = info.PHYSICAL_MIN_LEVEL_POS;
                                info2.POWER_ON_LEVEL_POS = info.POWER_ON_LEVEL_POS;
                                info2.STATUS_INFORMATION_POS = info.STATUS_INFORMATION_POS;
                                info2.SYSTEM_FAILURE_LEVEL_POS = info.SYSTEM_FAILURE_LEVEL_POS;
                                info2.VERSION_NUMBER_POS = info.VERSION_NUMBER_POS;
                                info2.GroupInclude = info.GroupInclude;

                                info.IsExsit = false;
                                info.GroupInclude = new byte[16];
                                info.Isrepeation = false;
                                info.MAX_LEVEL_POS = 0;
                                info.MIN_LEVEL_POS = 0;
                                info.PHYSICAL_MIN_LEVEL_POS = 0;
                                info.POWER_ON_LEVEL_POS = 0;
                                info.STATUS_INFORMATION_POS = 0;
                                info.SYSTEM_FAILURE_LEVEL_POS = 0;
                                info.VERSION_NUMBER_POS = 0;

                                // Remarks are exchanged rather than copied, so the source address,
                                // now free, takes whatever remark the target had. Moving A1 to A5
                                // puts A1's remark at A5 and A5's remark at A1.
                                string remark = strArayDeviceRemark[listAddress2[i]];
                                strArayDeviceRemark[listAddress2[i]] = strArayDeviceRemark[listAddress1[i]];
                                strArayDeviceRemark[listAddress1[i]] = remark;

                                // The target's need-send entries take the group bytes just moved,
                                // and both tables are zeroed at the source.
                                for (int j = 0; j < 0x10; j++)
                                {
                                    PublicVariable.groupAddressInfo[j, listAddress2[i]] = PublicVariable.groupAddressInfo[j, listAddress1[i]];
                                    PublicVariable.groupCheckNeedSendAddress[j, listAddress2[i]] = PublicVariable.groupAddressInfo[j, listAddress2[i]];
                                    PublicVariable.groupAddressInfo[j, listAddress1[i]] = 0;
                                    PublicVariable.groupCheckNeedSendAddress[j, listAddress1[i]] = 0;
                                }
                                PublicFunction.TimeBetwnNext(200);
                            }
                        }
                        catch
                        {
                            // An exception marks the run as failed, and the next row is still
                            // tried.
                            isBreakWhile = true;
                        }
                        this.Enabled = true;
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
                // Shown once both phases are over, including after a failed swap that skipped the
                // move phase.
                lbgroupAddressStatue.Visible = true;
                if (isBreakWhile)
                    lbgroupAddressStatue.Text = "FALSE";
                else
                    lbgroupAddressStatue.Text = "OK";

                // strArayDeviceRemark needs at least 64 entries. A shorter array throws here, the
                // outer catch swallows it, and DeviceList isn't updated.
                string tempRemark = "";
                // Walks all 64 addresses, not only the listed rows, so the stored string has one
                // field per address.
                for (int i = 0; i < 64; i++)
                {
                    tempRemark += strArayDeviceRemark[i] + "&";
                }
                // Drop the trailing '&', so 64 remarks join with 63 separators. A null remark
                // joins as an empty field.
                tempRemark = tempRemark.Substring(0, tempRemark.Length - 1);
                // The brackets let the column name Index be used in the SQL text.
                string cmdText = "update DeviceList set DeviceRemark=@DeviceRemark where [Index]=@Index";
                // OleDb binds parameters by position, not by name, so they must stay in the order
                // the placeholders appear in cmdText.
                List<OleDbParameter> parms = new List<OleDbParameter>();
                OleDbParameter parm = new OleDbParameter("@DeviceRemark", tempRemark);
                parms.Add(parm);
                parm = new OleDbParameter("@Index", DeviceID);
                parms.Add(parm);
                // Runs whether the label reads OK or FALSE, so remarks already moved by confirmed
                // steps reach DeviceList.
                OledbHelper.ExecuteNonQuery(cmdText, OledbHelper.DbDataConnString, parms.ToArray());
            }
            catch (Exception)
            {
            }
            // Runs after the catch as well, so an exception thrown while the form was disabled
            // doesn't leave it disabled.
            this.Enabled = true;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmReplaceAddress_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void tmrBasicStatus_Tick(object sender, EventArgs e)
        {
            // Stopped first so the label is hidden after a single tick.
            tmrBasicStatus.Enabled = false;
            PublicFunction.TimeBetwnNext(1000);
            lbgroupAddressStatue.Visible = false;
        }

        /// <summary>
        /// Same two phases as btnSure_Click, but without the remark swap and the database save.
        /// Here a failed swap doesn't set isBreakWhile, so listAddress1 is still swapped and the
        /// loop carries on.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Rebuilt from the grid just as in btnSure_Click, so both phases see the same row
                // pairing.
                listAddress2 = new List<int>();
                bool addressfull = false;
                for (int i = 0; i < dgvAddress.Rows.Count; i++)
                {
                    BackgroundWorker worker = sender as BackgroundWorker;
                    // Reports the row index as the progress value.
                    worker.ReportProgress(i);
                    string temp = dgvAddress.Rows[i].Cells[1].Value.ToString().Replace("A", "");
                    int convertTemp = Convert.ToInt16(temp);
                    if (!listAddress2.Contains(convertTemp))
                    {
                        listAddress2.Add((int)Convert.ToInt16(temp));
                    }
                    else
                    {
                        addressfull = true;
                    }
                }
                if (addressfull)
                {
                    MessageBox.Show("当前地址编辑结果存在重复地址 请修改后重试");
                    // Returning still completes the worker, so RunWorkerCompleted sets the label
                    // to OK even though no frame was sent.
                    return;
                }
                // Never set during the swap phase here, so the scan ends only when a pass finds no
                // row left to swap.
                bool isBreakWhile = false;
                while (true)
                {
                    bool isStartChangeAddress = false;
                    int indexAddress = 255;
                    int listAddressIndex = 255;
                    for (int j = 0; j < listAddress1.Count; j++)
                    {
                        int addressRule1 = listAddress1[j];
                        if (listAddress2.Contains(addressRule1))
                        {
                            listAddressIndex = listAddress2.IndexOf(addressRule1);
                            if (listAddressIndex != j)
                            {
                                indexAddress = j;
                                isStartChangeAddress = true;
                                try
                                {
                                    lbgroupAddressStatue.Visible = false;
                                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                    PublicVariable.IsAddressManageSuccess3 = false;
                                    int cnt = 0;
                                    this.Enabled = false;
                                    bool resend = true;
                                    while (resend)
                                    {
                                        resend = false;
                                        DateTime localNowTmp = DateTime.Now;
                                        DateTime beginTiming = DateTime.Now;
                                        string strSendData = "0 23 255 255 " + listAddress1[j].ToString() + " " + listAddress1[listAddressIndex].ToString() + " 00 00 00 00 00 00 00 00";
                                        this.DL._ptrGroupDataTransfer.Write(this.DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, strSendData);
                                        while (!PublicVariable.IsAddressManageSuccess3)
                                        {
                                            if (cnt > 2)
                                            {
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00019"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                                this.Enabled = true;
                                                // Leaves the wait with the flag false and resend
                                                // false, so the frame loop ends and the cache update
                                                // below is skipped.
                                                break;
                                            }
                                            beginTiming = DateTime.Now;
                                            if (PublicFunction.Compare(beginTiming, localNowTmp) > 10000)
                                            {
                                                cnt++;
                                                resend = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (PublicVariable.IsAddressManageSuccess3)
                                    {
                                        DALI.AddressInfo info = DL.addressinfo[listAddress1[j]];
                                        DALI.AddressInfo info2 = DL.addressinfo[listAddress1[listAddressIndex]];
                                        DALI.AddressInfo info3 = new DALI.AddressInfo();
                                        info3.MAX_LEVEL_POS = info.MAX_LEVEL_POS;
                                        info3.MIN_LEVEL_POS = info.MIN_LEVEL_POS;
                                        info3.PHYSICAL_MIN_LEVEL_POS = info.PHYSICAL_MIN_LEVEL_POS;
                                        info3.POWER_ON_LEVEL_POS = info.POWER_ON_LEVEL_POS;
                                        info3.STATUS_INFORMATION_POS = info.STATUS_INFORMATION_POS;
                                        info3.SYSTEM_FAILURE_LEVEL_POS = info.SYSTEM_FAILURE_LEVEL_POS;
                                        info3.VERSION_NUMBER_POS = info.VERSION_NUMBER_POS;
                                        info3.GroupInclude = info.GroupInclude;

                                        info.MAX_LEVEL_POS = info2.MAX_LEVEL_POS;
                                        info.MIN_LEVEL_POS = info2.MIN_LEVEL_POS;
                                        info.PHYSICAL_MIN_LEVEL_POS = info2.PHYSICAL_MIN_LEVEL_POS;
                                        info.POWER_ON_LEVEL_POS = info2.POWER_ON_LEVEL_POS;
                                        info.STATUS_INFORMATION_POS = info2.STATUS_INFORMATION_POS;
                                        info.SYSTEM_FAILURE_LEVEL_POS = info2.SYSTEM_FAILURE_LEVEL_POS;
                                        info.VERSION_NUMBER_POS = info2.VERSION_NUMBER_POS;
                                        info.GroupInclude = info2.GroupInclude;

                                        info2.MAX_LEVEL_POS = info3.MAX_LEVEL_POS;
                                        info2.MIN_LEVEL_POS = info3.MIN_LEVEL_POS;
                                        info2.PHYSICAL_MIN_LEVEL_POS = info3.PHYSICAL_MIN_LEVEL_POS;
                                        info2.POWER_ON_LEVEL_POS = info3.POWER_ON_LEVEL_POS;
                                        info2.STATUS_INFORMATION_POS = info3.STATUS_INFORMATION_POS;
                                        info2.SYSTEM_FAILURE_LEVEL_POS = info3.SYSTEM_FAILURE_LEVEL_POS;
                                        info2.VERSION_NUMBER_POS = info3.VERSION_NUMBER_POS;
                                        info2.GroupInclude = info3.GroupInclude;

                                        byte[] tmpAddress = new byte[0x10];
                                        for (int n = 0; n < 0x10; n++)
                                        {
                                            tmpAddress[n] = PublicVariable.groupAddressInfo[n, listAddress1[j]];
                                        }
                                        for (int f = 0; f < 0x10; f++)
                                        {
                                            PublicVariable.groupAddressInfo[f, listAddress1[j]] = PublicVariable.groupAddressInfo[f, listAddress1[listAddressIndex]];
                                            PublicVariable.groupCheckNeedSendAddress[f, listAddress1[j]] = PublicVariable.groupCheckNeedSendAddress[f, listAddress1[listAddressIndex]];
                                            PublicVariable.groupAddressInfo[f, listAddress1[listAddressIndex]] = tmpAddress[f];
                                            PublicVariable.groupCheckNeedSendAddress[f, listAddress1[listAddressIndex]] = tmpAddress[f];
                                        }
                                        PublicFunction.TimeBetwnNext(200);
                                    }
                                }
                                catch
                                {
                                }
                                this.Enabled = true;
                                Cursor.Current = System.Windows.Forms.Cursors.Default;
                            }
                        }
                        if (isStartChangeAddress)
                        {
                            break;
                        }
                        if (isBreakWhile)
                        {
                            break;
                        }
                    }
                    if (!isStartChangeAddress || isBreakWhile)
                    {
                        break;
                    }
                    if (listAddressIndex != 255)
                    {
                        int a1 = listAddress1[indexAddress];
                        listAddress1[indexAddress] = listAddress1[listAddressIndex];
                        listAddress1[listAddressIndex] = a1;
                    }
                }
                // This loop has no swapFailed guard, so every row whose address differs from its
                // target is attempted.
                for (int i = 0; i < listAddress1.Count; i++)
                {
                    int singleAddress = listAddress1[i];
                    if (singleAddress != listAddress2[i])
                    {
                        try
                        {
                            lbgroupAddressStatue.Visible = false;
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            PublicVariable.IsAddressManageSuccess = false;
                            this.Enabled = false;
                            int cnt = 0;
                            bool resend = true;
                            while (resend)
                            {
                                resend = false;
                                DateTime localNowTmp = DateTime.Now;
                                DateTime beginTiming = DateTime.Now;
                                // Same move frame as in btnSure_Click: the current address, then
                                // the target.
                                string strSendData = "0 2 255 255 " + listAddress1[i].ToString() + " " + listAddress2[i].ToString() + " 00 00 00 00 00 00 00 00";
                                this.DL._ptrGroupDataTransfer.Write(this.DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, strSendData);
                                while (!PublicVariable.IsAddressManageSuccess)
                                {
                                    if (cnt > 2)
                                    {
                                        MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00018"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        this.Enabled = true;
                                        isBreakWhile = true;
                                        break;
                                    }
                                    beginTiming = DateTime.Now;
                                    if (PublicFunction.Compare(beginTiming, localNowTmp) > 10000)
                                    {
                                        cnt++;
                                        resend = true;
                                        break;
                                    }
                                }
                            }
                            if (PublicVariable.IsAddressManageSuccess)
                            {
                                DALI.AddressInfo info = DL.addressinfo[listAddress1[i]];
                                DALI.AddressInfo info2 = DL.addressinfo[listAddress2[i]];
                                info2.IsExsit = info.IsExsit;
                                info2.Isrepeation = info.Isrepeation;
                                info2.MAX_LEVEL_POS = info.MAX_LEVEL_POS;
                                info2.MIN_LEVEL_POS = info.MIN_LEVEL_POS;
                                info2.PHYSICAL_MIN_LEVEL_POS = info.PHYSICAL_MIN_LEVEL_POS;
                                info2.POWER_ON_LEVEL_POS = info.POWER_ON_LEVEL_POS;
                                info2.STATUS_INFORMATION_POS = info.STATUS_INFORMATION_POS;
                                info2.SYSTEM_FAILURE_LEVEL_POS = info.SYSTEM_FAILURE_LEVEL_POS;
                                info2.VERSION_NUMBER_POS = info.VERSION_NUMBER_POS;
                                info2.GroupInclude = info.GroupInclude;

                                info.IsExsit = false;
                                info.GroupInclude = new byte[16];
                                info.Isrepeation = false;
                                info.MAX_LEVEL_POS = 0;
                                info.MIN_LEVEL_POS = 0;
                                info.PHYSICAL_MIN_LEVEL_POS = 0;
                                info.POWER_ON_LEVEL_POS = 0;
                                info.STATUS_INFORMATION_POS = 0;
                                info.SYSTEM_FAILURE_LEVEL_POS = 0;
                                info.VERSION_NUMBER_POS = 0;

                                // Group data moves to the target as in btnSure_Click. The remark
                                // array isn't touched here.
                                for (int j = 0; j < 0x10; j++)
                                {
                                    PublicVariable.groupAddressInfo[j, listAddress2[i]] = PublicVariable.groupAddressInfo[j, listAddress1[i]];
                                    PublicVariable.groupCheckNeedSendAddress[j, listAddress2[i]] = PublicVariable.groupAddressInfo[j, listAddress2[i]];
                                    PublicVariable.groupAddressInfo[j, listAddress1[i]] = 0;
                                    PublicVariable.groupCheckNeedSendAddress[j, listAddress1[i]] = 0;
                                }
                                PublicFunction.TimeBetwnNext(200);
                            }
                        }
                        catch
                        {
                        }
                        this.Enabled = true;
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Restores the form and cursor after the whole run or after an exception.
            this.Enabled = true;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Shows OK whatever happened in DoWork, including a failed change.
            lbgroupAddressStatue.Visible = true;
            lbgroupAddressStatue.Text = "OK";
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Value is the row index from DoWork. With at most 64 rows against the default Maximum
            // of 100, the bar never reaches full.
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Auto fill starts from the selected row's target and gives the following rows consecutive
        /// addresses, e.g. A5 on row 2 gives A6, A7 and so on. Past A63 the name isn't in cl2, so
        /// those rows keep their value. Duplicates this creates are caught by btnSure_Click. No
        /// selected row or an empty target throws, and the exception is swallowed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // CurrentRow gives the starting row. Its target is the base of the sequence.
                string address = dgvAddress.Rows[dgvAddress.CurrentRow.Index].Cells[1].Value.ToString();
                int temp = Convert.ToInt16(address.Replace("A",""));
                for (int i = dgvAddress.CurrentRow.Index + 1; i < dgvAddress.Rows.Count; i++)
                {
                    // temp grows for every later row, including rows left unchanged. Starting from
                    // A62 on row 2, row 3 gets A63, and row 4 would get A64, which isn't in cl2,
                    // so row 4 keeps its value.
                    temp += 1;
                    string setnewAddress = "A" + temp.ToString();
                    if (cl2.Items.Contains(setnewAddress))
                    {
                        // Setting Value changes the target shown in the combo cell, which is where
                        // btnSure_Click reads it.
                        dgvAddress.Rows[i].Cells[1].Value = setnewAddress;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the designer container and its timer, then lets the base form dispose of the
        /// controls it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The grid has a read-only address column and a combo target
        /// column, the Auto button sits in a strip above the grid, and Sure, Exit, the status label
        /// and the progress bar are along the bottom. It also connects the click, load, closing,
        /// timer and worker handlers defined above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.btnExit = new Button();
            this.btnSure = new Button();
            this.tmrBasicStatus = new Timer(this.components);
            this.lbgroupAddressStatue = new Label();
            this.panel1 = new Panel();
            this.dgvAddress = new DataGridView();
            this.cl1 = new DataGridViewTextBoxColumn();
            this.cl2 = new DataGridViewComboBoxColumn();
            this.panel2 = new Panel();
            this.backgroundWorker1 = new BackgroundWorker();
            this.progressBar1 = new ProgressBar();
            this.panel3 = new Panel();
            this.button1 = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.dgvAddress).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(279, 14);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(75, 25);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(61, 14);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 25);
            this.btnSure.TabIndex = 5;
            this.btnSure.Text = "Sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // tmrBasicStatus
            // 
            this.tmrBasicStatus.Interval = 1000;
            this.tmrBasicStatus.Tick += new EventHandler(this.tmrBasicStatus_Tick);
            // 
            // lbgroupAddressStatue
            // 
            this.lbgroupAddressStatue.AutoSize = true;
            this.lbgroupAddressStatue.Font = new Font("宋体", 10.5f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.lbgroupAddressStatue.ForeColor = Color.Red;
            this.lbgroupAddressStatue.Location = new Point(186, 17);
            this.lbgroupAddressStatue.Name = "lbgroupAddressStatue";
            this.lbgroupAddressStatue.Size = new Size(23, 14);
            this.lbgroupAddressStatue.TabIndex = 26;
            this.lbgroupAddressStatue.Text = "OK";
            this.lbgroupAddressStatue.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvAddress);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(417, 380);
            this.panel1.TabIndex = 27;
            // 
            // dgvAddress
            // 
            this.dgvAddress.AllowUserToAddRows = false;
            this.dgvAddress.AllowUserToDeleteRows = false;
            this.dgvAddress.AllowUserToResizeRows = false;
            this.dgvAddress.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAddress.BackgroundColor = SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.LightSkyBlue;
            dataGridViewCellStyle1.Font = new Font("Calibri", 10f);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvAddress.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAddress.ColumnHeadersHeight = 22;
            this.dgvAddress.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvAddress.Columns.AddRange(new DataGridViewColumn[] { this.cl1, this.cl2 });
            this.dgvAddress.Dock = DockStyle.Fill;
            this.dgvAddress.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvAddress.EnableHeadersVisualStyles = false;
            this.dgvAddress.Location = new Point(0, 41);
            this.dgvAddress.MultiSelect = false;
            this.dgvAddress.Name = "dgvAddress";
            this.dgvAddress.RowHeadersVisible = false;
            this.dgvAddress.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.Peru;
            this.dgvAddress.RowTemplate.Height = 20;
            this.dgvAddress.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAddress.Size = new Size(417, 339);
            this.dgvAddress.TabIndex = 5;
            // 
            // cl1
            // 
            this.cl1.FillWeight = 40.44489f;
            this.cl1.HeaderText = "Address";
            this.cl1.Name = "cl1";
            this.cl1.ReadOnly = true;
            this.cl1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // cl2
            // 
            this.cl2.FillWeight = 58.54727f;
            this.cl2.HeaderText = "Change Address";
            this.cl2.Name = "cl2";
            this.cl2.Resizable = DataGridViewTriState.True;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.progressBar1);
            this.panel2.Controls.Add(this.btnSure);
            this.panel2.Controls.Add(this.btnExit);
            this.panel2.Controls.Add(this.lbgroupAddressStatue);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 380);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(417, 74);
            this.panel2.TabIndex = 28;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.Location = new Point(0, 45);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(417, 29);
            this.progressBar1.TabIndex = 27;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button1);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(417, 41);
            this.panel3.TabIndex = 30;
            // 
            // button1
            // 
            this.button1.Location = new Point(279, 10);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 25);
            this.button1.TabIndex = 5;
            this.button1.Text = "Auto";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // FrmBatchReplaceAddress
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(417, 454);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new Font("Calibri", 10f);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(398, 147);
            this.Name = "FrmBatchReplaceAddress";
            this.Text = "Replace address";
            this.FormClosing += new FormClosingEventHandler(this.FrmReplaceAddress_FormClosing);
            this.Load += new EventHandler(this.FrmReplaceAddress_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.dgvAddress).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

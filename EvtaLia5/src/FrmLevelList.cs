/*
 * Lets the user edit the MIN, MAX, power-on and failure levels of every existing short address in
 * one grid, and sends only the values that changed. Load fills the grid from DL.addressinfo.
 * Modify first checks every cell, then walks rows and columns, sends each differing value through
 * SendLevel and writes it into the matching AddressInfo only once the gateway's success flag is
 * seen. The column number 1–4 links the grid, the Commands table, GetLevel and SetLevel. Sending
 * stops at the first failure, and changes confirmed before it stay in place.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmLevel "Modify all": one row per existing short address with its MIN, MAX, power-on and
    /// failure levels. Modify sends the changed values (telegrams 35/37/31/33, as FrmLevel does for one
    /// address) and keeps DL.addressinfo in step with what the gateway confirmed.
    /// </summary>
    public partial class FrmLevelList : Form
    {
        private DALI DL;
        private string strSection = "FrmLevelList";
        /// <summary>
        /// Indexed by grid column minus one: column 1 (MIN) sends 35, 2 (MAX) 37, 3 (power-on) 31
        /// and 4 (failure) 33, and Flag must map each of these to its own success flag.
        /// </summary>
        private static readonly byte[] Commands = { 35, 37, 31, 33 };

        public FrmLevelList(DALI dl)
        {
            InitializeComponent();
            DL = dl;
        }

        private void FrmLevelList_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            dgvLevel.Rows.Clear();
            foreach (DALI.AddressInfo info in DL.addressinfo)
            {
                if (!info.IsExsit) continue;
                // As text: the grid keeps what is typed and Modify reports a level out of range (Mono parses an
                // edit to the type of the value it replaces and silently drops one a byte can't hold).
                dgvLevel.Rows.Add("A" + info.ID, info.MIN_LEVEL_POS.ToString(), info.MAX_LEVEL_POS.ToString(),
                    info.POWER_ON_LEVEL_POS.ToString(), info.SYSTEM_FAILURE_LEVEL_POS.ToString());
            }
        }

        /// <summary>
        /// Columns 1–3 read MIN, MAX and power-on, and any other column falls to the failure level,
        /// so callers must keep the column within 1–4.
        /// </summary>
        private static byte GetLevel(DALI.AddressInfo info, int column)
        {
            switch (column)
            {
                case 1: return info.MIN_LEVEL_POS;
                case 2: return info.MAX_LEVEL_POS;
                case 3: return info.POWER_ON_LEVEL_POS;
                default: return info.SYSTEM_FAILURE_LEVEL_POS;
            }
        }

        private static void SetLevel(DALI.AddressInfo info, int column, byte level)
        {
            switch (column)
            {
                case 1: info.MIN_LEVEL_POS = level; break;
                case 2: info.MAX_LEVEL_POS = level; break;
                case 3: info.POWER_ON_LEVEL_POS = level; break;
                default: info.SYSTEM_FAILURE_LEVEL_POS = level; break;
            }
        }

        /// <summary>
        /// Any command other than 35, 37 or 31 reads the failure-level flag.
        /// </summary>
        private static bool Flag(byte command)
        {
            switch (command)
            {
                case 35: return PublicVariable.IsModifyMinLevelSuccess;
                case 37: return PublicVariable.IsModifyMaxLevelSuccess;
                case 31: return PublicVariable.IsModifyPowerOnLevelSuccess;
                default: return PublicVariable.IsModifyFaiLureLevelSuccess;
            }
        }

        /// <summary>
        /// Sends one level to one short address, up to three times, waiting 3 s each for the gateway's OK.
        /// </summary>
        private bool SendLevel(byte command, int address, byte level)
        {
            for (int n = 0; n < 3; n++)
            {
                // All four flags are cleared before each attempt, so an OK left from an earlier
                // telegram cannot count as confirmation of this one.
                PublicVariable.IsModifyMinLevelSuccess = PublicVariable.IsModifyMaxLevelSuccess = false;
                PublicVariable.IsModifyPowerOnLevelSuccess = PublicVariable.IsModifyFaiLureLevelSuccess = false;
                string s = "0 " + command + " 255 255 1 " + address + " " + level + " 0 0 0 0 0 0 0";
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.Priority_Low, 6, false, s);
                DateTime start = DateTime.Now;
                // Polls every 10 ms until PublicFunction.Compare reports 3000 from the start, and
                // the flag must be set elsewhere while this thread sleeps; three attempts mean up
                // to about 9 s per value before false.
                while (PublicFunction.Compare(DateTime.Now, start) < 3000)
                {
                    if (Flag(command)) return true;
                    Thread.Sleep(10);
                }
            }
            return false;
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            lbStatus.Text = "";
            byte[,] levels = new byte[dgvLevel.RowCount, 5];
            for (int r = 0; r < dgvLevel.RowCount; r++)
            {
                for (int c = 1; c < 5; c++)
                {
                    byte level;
                    // Every cell is checked before anything is sent, so one bad entry stops the
                    // run with nothing changed; "256" or an empty cell fails TryParse, "255"
                    // parses but fails the > 254 test, and the message names that row's address.
                    if (!byte.TryParse(Convert.ToString(dgvLevel[c, r].Value), out level) || level > 254)
                    {
                        lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + dgvLevel[0, r].Value;
                        return;
                    }
                    levels[r, c] = level;
                }
            }
            this.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            bool ok = true;
            try
            {
                for (int r = 0; r < dgvLevel.RowCount && ok; r++)
                {
                    // Column 0 holds "A" + ID, so dropping the first character gives the ID, which
                    // is used directly as the index into DL.addressinfo.
                    DALI.AddressInfo info = DL.addressinfo[Convert.ToInt32(dgvLevel[0, r].Value.ToString().Substring(1))];
                    for (int c = 1; c < 5 && ok; c++)
                    {
                        // Unchanged values are skipped: a grid MIN of 10 against a stored
                        // MIN_LEVEL_POS of 10 sends nothing for that cell.
                        if (levels[r, c] == GetLevel(info, c)) continue;
                        ok = SendLevel(Commands[c - 1], info.ID, levels[r, c]);
                        // The stored level changes only after confirmation, so a later Modify
                        // compares against what the gateway accepted.
                        if (ok) SetLevel(info, c, levels[r, c]);
                        else lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001") + " " + dgvLevel[0, r].Value;
                    }
                }
            }
            catch
            {
                // An exception ends the run without showing OK, and changes confirmed before it
                // stay in DL.addressinfo.
                ok = false;
            }
            if (ok) lbStatus.Text = "OK";
            this.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

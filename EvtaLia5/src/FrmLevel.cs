/*
 * Edits four levels of a lighting target (min, max, power-on and system failure), where the target
 * is a short address, a group or a broadcast chosen by the caller through Type and SelectNum.
 * cbSel lists either the short addresses whose DL.addressinfo slot exists or sixteen groups.
 * Picking a short address copies its stored positions into the scroll bars, and each bar's label
 * shows a percentage derived from its 0–255 value. Each Modify button builds a text frame from the
 * target and bar value and writes it through DL._ptrGroupDataTransfer. It then polls a
 * PublicVariable success flag, resending after timeouts, and on success for a short address copies
 * the new value into DL.addressinfo so the cached entry matches.
 */
using System;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using System.Text.RegularExpressions;

namespace EvtaLia._5
{
    public partial class FrmLevel : Form
    {
        /// <summary>
        /// Shared with the caller: addressinfo holds the 64 short-address entries used for listing,
        /// clamping and caching, and _ptrGroupDataTransfer with Requeststring carries every frame
        /// this form sends.
        /// </summary>
        private DALI DL;
        /// <summary>
        /// Section of PublicVariable.iniOthers from which the timeout error messages are read.
        /// </summary>
        private string strSection = "FrmEditDlpPanel";
        /// <summary>
        /// 0 short address, 1 group, 2 broadcast, matching the cbType item order; the Modify
        /// handlers branch on this field, not on cbType.
        /// </summary>
        private int Type = 0;
        /// <summary>
        /// Initial selection: a short address number when Type is 0, a zero-based group index when
        /// Type is 1, unused for broadcast.
        /// </summary>
        private int SelectNum = 0;
        public FrmLevel(DALI dl, int type,int selectnum)
        {
            InitializeComponent();
            DL = dl;
            Type = type;
            SelectNum = selectnum;
            // Item order must stay short, group, broadcast so that cbType.SelectedIndex equals
            // Type.
            this.cbType.Items.Clear();
            this.cbType.Items.Add("Short address");
            this.cbType.Items.Add("Group address");
            this.cbType.Items.Add("Broadcast address");
        }

        private void FrmLevel_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            // Moving SelectedIndex off -1 raises cbType_SelectedIndexChanged, which fills cbSel
            // once; the code below then clears and rebuilds the same list, so both branches must
            // stay in step. cbType is disabled in the designer, so this is the only place the type
            // is set.
            cbType.SelectedIndex = Type;
            cbSel.Items.Clear();
            if (Type == 0)
            {
                lbSel.Visible = true;
                cbSel.Visible = true;
                for (int i = 0; i < 64; i++)
                {
                    // Only slots flagged IsExsit are listed, so list position and address differ:
                    // with slots 0, 3 and 5 present, item 1 is "A3".
                    DALI.AddressInfo thisaddressinfo = DL.addressinfo[i];
                    if (thisaddressinfo.IsExsit)
                    {
                        cbSel.Items.Add("A" + Convert.ToString(i));
                    }

                }
                // If SelectNum is not listed, IndexOf returns -1 and nothing is selected; unlike
                // the type-change handler there is no fallback to the first item.
                cbSel.SelectedIndex = cbSel.Items.IndexOf("A"+ Convert.ToString(SelectNum));
                lbSel.Text = PublicVariable.iniOthers.ReadValue("Public", "00019") + ":";
            }
            else if (Type == 1)
            {
                lbSel.Visible = true;
                cbSel.Visible = true;
               
                for (int i = 0; i < 16; i++)
                {
                    cbSel.Items.Add("Group" + Convert.ToString(i + 1));
                }
              
                // Items run Group1 to Group16 in order, so SelectNum is the index directly; a
                // value outside -1 to 15 throws here, outside any try.
                cbSel.SelectedIndex = SelectNum;
                lbSel.Text = PublicVariable.iniOthers.ReadValue("Public", "00020") + ":";
            }
            else
            {
                lbSel.Visible = false;
                cbSel.Visible = false;
            }
            
        }

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds cbSel for the chosen type; assigning SelectedIndex below raises
            // cbSel_SelectedIndexChanged, which loads the scroll bars.
            cbSel.Items.Clear();
            if (cbType.SelectedIndex == 0)
            {
                lbSel.Visible = true;
                cbSel.Visible = true;
                for (int i = 0; i < 64; i++)
                {
                    DALI.AddressInfo thisaddressinfo = DL.addressinfo[i];
                    if (thisaddressinfo.IsExsit)
                    {
                        cbSel.Items.Add("A" + Convert.ToString(i));
                    }

                }
                cbSel.SelectedIndex = cbSel.Items.IndexOf("A" + Convert.ToString(SelectNum));
                lbSel.Text = PublicVariable.iniOthers.ReadValue("Public", "00019")+":";
                // Falls back to the first listed address when SelectNum is absent, as long as at
                // least one slot exists.
                if (cbSel.SelectedIndex < 0 && cbSel.Items.Count > 0)
                    cbSel.SelectedIndex = 0;
            }
            else if (cbType.SelectedIndex == 1)
            {
                lbSel.Visible = true;
                cbSel.Visible = true;
                for (int i = 0; i < 16; i++)
                {
                    cbSel.Items.Add("Group" + Convert.ToString(i + 1));
                }
                cbSel.SelectedIndex = SelectNum;
                lbSel.Text = PublicVariable.iniOthers.ReadValue("Public", "00020") + ":";
                if (cbSel.SelectedIndex < 0)
                    cbSel.SelectedIndex = 0;
            }
            else
            {
                lbSel.Visible = false;
                cbSel.Visible = false;
            }
            // Type is updated only after cbSel has been rebuilt for the new kind.
            Type = cbType.SelectedIndex;
        }

        /// <summary>
        /// Sends the min level for the current target and waits for confirmation; the UI thread
        /// stays in the polling loop, so the form is disabled and shows a wait cursor until it
        /// ends.
        /// </summary>
        private void btnMin_Click(object sender, EventArgs e)
        {
            try
            {
                byte targetKind = 0;
                byte targetNumber = 0;
                int TMinlevel = 0;
                TMinlevel = Convert.ToInt32(sbmin.Value);
                // targetKind is 1 for short address, 2 for group and 3 for broadcast. For broadcast the
                // address field is sent as 0.
                if (Type == 0)
                {
                    targetKind = 1;

                    // "A12".Split('A') gives "" and "12", and the '_' split keeps only the part
                    // before any suffix, giving 12. If cbSel is empty, sArray[1] throws and the
                    // catch skips the send.
                    string[] sArray = cbSel.Text.Split('A');//分割
                    string[] sArray2 = sArray[1].Split('_');
                    targetNumber = byte.Parse(sArray2[0]);
                }
                else if (Type == 1)
                {
                    targetKind = 2;
                    // "Group3".Split('p') gives "Grou" and "3", so the zero-based group number is
                    // 2.
                    string[] sArray = cbSel.Text.Split('p');//分割
                    targetNumber = Convert.ToByte(Convert.ToInt32(sArray[1]) - 1);
                }
                else
                {
                    targetKind = 3;
                    targetNumber = 0;
                }
                // Values below the physical minimum are raised to it. Only a short address uses
                // its own entry; groups and broadcast use entry 0, so if addressinfo[0] has a
                // physical minimum of 85, a bar value of 40 is sent as 85 for any group.
                if (TMinlevel < DL.addressinfo[targetKind == 1 ? targetNumber : 0].PHYSICAL_MIN_LEVEL_POS)
                    TMinlevel = DL.addressinfo[targetKind == 1 ? targetNumber : 0].PHYSICAL_MIN_LEVEL_POS;
                // The flag is cleared before sending; this form never sets it true, so the loop
                // below ends only when something outside this method does.
                PublicVariable.IsModifyMinLevelSuccess = false;
                int n = 0;
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                bool resend = true;
                while (resend)
                {
                    resend = false;
                    DateTime dt1 = DateTime.Now;
                    DateTime dt2 = DateTime.Now;
                    // Fourteen space-separated fields; the second field selects the setting (35
                    // here, 37 max, 31 power-on, 33 failure), followed by target kind, target
                    // number and level, with the rest zero.
                    string txtgroups = "00 35 255 255 " + targetKind.ToString() + " " + targetNumber.ToString() + " " + TMinlevel.ToString() + " 0 0 0 0 0 0 0";
                    DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.pr_Low, 6, false, txtgroups);
                    // Trace: each 3000-unit timeout from PublicFunction.Compare increments n and
                    // resends, so after the first send and four resends n is 4, the next inner
                    // pass shows the error and breaks, and resend stays false, ending after five
                    // writes.
                    while (!PublicVariable.IsModifyMinLevelSuccess)
                    {
                        if (n > 3)
                        {
                            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00024"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Enabled = true;
                            break;
                        }
                        dt2 = DateTime.Now;
                        int ms = PublicFunction.Compare(dt2, dt1);
                        if (ms > 3000)
                        {
                            n++;
                            resend = true;
                            break;
                        }
                    }
                }
                // Only a short address has a single cache slot to update; group and broadcast
                // writes leave addressinfo unchanged.
                if (PublicVariable.IsModifyMinLevelSuccess)
                {
                    if (targetKind == 1)
                        DL.addressinfo[targetNumber].MIN_LEVEL_POS = Convert.ToByte(TMinlevel);
                }

            }
            catch
            {

            }
            // Runs after both success and swallowed exceptions, so the form is always re-enabled.
            this.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same flow as btnMin, using field 37, IsModifyMaxLevelSuccess and MAX_LEVEL_POS; the max
        /// level is clamped only to the physical minimum, not to the min bar.
        /// </summary>
        private void btnMax_Click(object sender, EventArgs e)
        {
            try
            {
                byte targetKind = 0;
                byte targetNumber = 0;
                int TMaxlevel = 0;
                TMaxlevel = Convert.ToInt32(sbmax.Value);
                if (Type == 0)
                {
                    targetKind = 1;
                    string[] sArray = cbSel.Text.Split('A');//分割
                    string[] sArray2 = sArray[1].Split('_');
                    targetNumber = byte.Parse(sArray2[0]);
                }
                else if (Type == 1)
                {
                    targetKind = 2;
                    string[] sArray = cbSel.Text.Split('p');//分割
                    targetNumber = Convert.ToByte(Convert.ToInt32(sArray[1]) - 1);
                }
                else
                {
                    targetKind = 3;
                    targetNumber = 0;
                }
                if (TMaxlevel < DL.addressinfo[targetKind == 1 ? targetNumber : 0].PHYSICAL_MIN_LEVEL_POS)
                    TMaxlevel = DL.addressinfo[targetKind == 1 ? targetNumber : 0].PHYSICAL_MIN_LEVEL_POS;
                PublicVariable.IsModifyMaxLevelSuccess = false;
                int n = 0;
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                bool resend = true;
                while (resend)
                {
                    resend = false;
                    DateTime dt1 = DateTime.Now;
                    DateTime dt2 = DateTime.Now;
                    // The level is clamped to the physical minimum held in addressinfo[targetNumber]
                    // after the short address is parsed from the selection.
                    string txtgroups = "0 37 255 255 " + targetKind.ToString() + " " + targetNumber.ToString() + " " + TMaxlevel.ToString() + " 0 0 0 0 0 0 0";
                    DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.pr_Low, 6, false, txtgroups);
                    while (!PublicVariable.IsModifyMaxLevelSuccess)
                    {
                        if (n > 3)
                        {
                            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00025"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Enabled = true;
                            break;
                        }
                        dt2 = DateTime.Now;
                        int ms = PublicFunction.Compare(dt2, dt1);
                        if (ms > 3000)
                        {
                            n++;
                            resend = true;
                            break;
                        }
                    }
                }
                if (PublicVariable.IsModifyMaxLevelSuccess)
                {
                    if (targetKind == 1)
                        DL.addressinfo[targetNumber].MAX_LEVEL_POS = Convert.ToByte(TMaxlevel);
                }
            }
            catch
            {

            }
            this.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same flow as btnMin with field 31 and IsModifyPowerOnLevelSuccess, but without clamping,
        /// so bar values 254 and 255 are sent unchanged.
        /// </summary>
        private void btnPoweOn_Click(object sender, EventArgs e)
        {
            try
            {
                byte targetKind = 0;
                byte targetNumber = 0;
                int TPoweOnlevel = 0;
                TPoweOnlevel = Convert.ToInt32(sbPoweOn.Value);
                if (Type == 0)
                {
                    targetKind = 1;
                    string[] sArray = cbSel.Text.Split('A');//分割
                    string[] sArray2 = sArray[1].Split('_');
                    targetNumber = byte.Parse(sArray2[0]);
                }
                else if (Type == 1)
                {
                    targetKind = 2;
                    string[] sArray = cbSel.Text.Split('p');//分割
                    targetNumber = Convert.ToByte(Convert.ToInt32(sArray[1]) - 1);
                }
                else
                {
                    targetKind = 3;
                    targetNumber = 0;
                }
                PublicVariable.IsModifyPowerOnLevelSuccess = false;
                int n = 0;
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                bool resend = true;
                while (resend)
                {
                    resend = false;
                    DateTime dt1 = DateTime.Now;
                    DateTime dt2 = DateTime.Now;
                    string txtgroups = "0 31 255 255 " + targetKind.ToString() + " " + targetNumber.ToString() + " " + TPoweOnlevel.ToString() + " 0 0 0 0 0 0 0";
                    DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.pr_Low, 6, false, txtgroups);
                    while (!PublicVariable.IsModifyPowerOnLevelSuccess)
                    {
                        if (n > 3)
                        {
                            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00026"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Enabled = true;
                            break;
                        }
                        dt2 = DateTime.Now;
                        int ms = PublicFunction.Compare(dt2, dt1);
                        if (ms > 3000)
                        {
                            n++;
                            resend = true;
                            break;
                        }
                    }
                }
                if (PublicVariable.IsModifyPowerOnLevelSuccess)
                {
                    if (targetKind == 1)
                        DL.addressinfo[targetNumber].POWER_ON_LEVEL_POS = Convert.ToByte(TPoweOnlevel);
                }
            }
            catch
            {

            }
            this.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same flow as btnPoweOn with field 33, IsModifyFaiLureLevelSuccess and
        /// SYSTEM_FAILURE_LEVEL_POS, and no clamping.
        /// </summary>
        private void btnFailure_Click(object sender, EventArgs e)
        {
            try
            {
                byte targetKind = 0;
                byte targetNumber = 0;
                int TFailurelevel = 0;
                TFailurelevel = Convert.ToInt32(sbFailure.Value);
                if (Type == 0)
                {
                    targetKind = 1;
                    string[] sArray = cbSel.Text.Split('A');//分割
                    string[] sArray2 = sArray[1].Split('_');
                    targetNumber = byte.Parse(sArray2[0]);
                }
                else if (Type == 1)
                {
                    targetKind = 2;
                    string[] sArray = cbSel.Text.Split('p');//分割
                    targetNumber = Convert.ToByte(Convert.ToInt32(sArray[1]) - 1);
                }
                else
                {
                    targetKind = 3;
                    targetNumber = 0;
                }
                PublicVariable.IsModifyFaiLureLevelSuccess = false;
                int n = 0;
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                bool resend = true;
                while (resend)
                {
                    resend = false;
                    DateTime dt1 = DateTime.Now;
                    DateTime dt2 = DateTime.Now;
                    string txtgroups = "0 33 255 255 " + targetKind.ToString() + " " + targetNumber.ToString() + " " + TFailurelevel.ToString() + " 0 0 0 0 0 0 0";
                    DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.pr_Low, 6, false, txtgroups);
                    while (!PublicVariable.IsModifyFaiLureLevelSuccess)
                    {
                        if (n > 3)
                        {
                            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00026"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Enabled = true;
                            break;
                        }
                        dt2 = DateTime.Now;
                        int ms = PublicFunction.Compare(dt2, dt1);
                        if (ms > 3000)
                        {
                            n++;
                            resend = true;
                            break;
                        }
                    }
                }
                if (PublicVariable.IsModifyFaiLureLevelSuccess)
                {
                    if (targetKind == 1)
                        DL.addressinfo[targetNumber].SYSTEM_FAILURE_LEVEL_POS = Convert.ToByte(TFailurelevel);
                }
            }
            catch
            {

            }
            this.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void sbmin_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(sbmin.Value);
                // Logarithmic mapping with 1 at 0.1%: value 128 gives (384 - 3) / 254 - 1 = 0.5,
                // and 10^0.5 rounds to 3.16%; value 255 gives exactly 2, so 100%. The 254.0
                // literal keeps the division in floating point.
                double result1 = (value * 3 - 3) / 254.0 - 1;
                double result = Math.Round(Math.Pow(10, result1), 2);
                // The formula alone would give about 0.1% for 0, so 0 is shown as 0% explicitly.
                if (value == 0)
                    result = 0;
                lbminvalue.Text = result.ToString()+"%";

            }
            catch
            {

            }
        }

        private void sbmax_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(sbmax.Value);
                double result1 = (value * 3 - 3) / 254.0 - 1;
                double result = Math.Round(Math.Pow(10, result1), 2);
                if (value == 0)
                    result = 0;
                lbmaxvalue.Text = result.ToString() + "%";

            }
            catch
            {

            }
        }

        private void sbPoweOn_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(sbPoweOn.Value);
                // 254 and 255 bypass the curve: 254 is labelled 100% and 255 MASK, where sbmin and
                // sbmax would show about 97.32% and 100% for the same values.
                if (value == 255 || value == 254)
                {
                    if (value == 254)
                        lbPoweOnValue.Text = "100%";
                    else if (value == 255)
                        lbPoweOnValue.Text = "MASK";
                }
                else
                {
                    double result1 = (value * 3 - 3) / 254.0 - 1;
                    double result = Math.Round(Math.Pow(10, result1), 2);
                    if (value == 0)
                        result = 0;
                    lbPoweOnValue.Text = result.ToString() + "%";
                }

            }
            catch
            {

            }
        }

        private void sbFailure_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int value = Convert.ToInt32(sbFailure.Value);
                if (value == 255 || value == 254)
                {
                    if (value == 254)
                        lbFailureValue.Text = "100%";
                    else if (value == 255)
                        lbFailureValue.Text = "MASK";
                }
                else
                {
                    double result1 = (value * 3 - 3) / 254.0 - 1;
                    double result = Math.Round(Math.Pow(10, result1), 2);
                    if (value == 0)
                        result = 0;
                    lbFailureValue.Text = result.ToString() + "%";
                }

            }
            catch
            {

            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmLevel_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void btnModifyAll_Click(object sender, EventArgs e)
        {
            // Opens the list editor modally on the same DL, so this form waits until it closes and
            // then sees any changes it made to addressinfo.
            FrmLevelList level = new FrmLevelList(DL);
            level.ShowDialog();
        }

        private void cbSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only "A"-prefixed short-address items parse; for group items sArray has one
                // element, the index throws, and the catch leaves the bars as they were.
                string[] sArray = cbSel.Text.Split('A');//分割
                string[] sArray2 = sArray[1].Split('_');
                byte address = byte.Parse(sArray2[0]);

                // Minimum is set before Value so that stored positions at or above the physical
                // minimum fit; a stored value below it makes the Value assignment throw, skipping
                // the remaining bars.
                sbmin.Minimum = DL.addressinfo[address].PHYSICAL_MIN_LEVEL_POS;
                sbmax.Minimum = DL.addressinfo[address].PHYSICAL_MIN_LEVEL_POS;
                sbmin.Value = DL.addressinfo[address].MIN_LEVEL_POS;
                sbmax.Value = DL.addressinfo[address].MAX_LEVEL_POS;
                sbPoweOn.Value = DL.addressinfo[address].POWER_ON_LEVEL_POS;
                sbFailure.Value = DL.addressinfo[address].SYSTEM_FAILURE_LEVEL_POS;
                // Called directly because ValueChanged does not fire when the new value equals the
                // old one, which would leave a label showing a previous address.
                sbmin_ValueChanged(null, null);
                sbmax_ValueChanged(null, null);
                sbPoweOn_ValueChanged(null, null);
                sbFailure_ValueChanged(null, null);
            }
            catch
            {

            }
        }
    }
}

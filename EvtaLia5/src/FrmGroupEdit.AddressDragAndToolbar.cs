/*
 * Handles the mouse, drag-and-drop and toolbar events of a group editing form that maps 64
 * addresses onto 16 groups. Membership is held in PublicVariable.groupAddressInfo[group, address],
 * where 1 marks a member and 0 clears it. The address buttons pnlA0–pnlA63 and group buttons
 * pnlG0–pnlG15 show that state through their images, and each image's Tag stores a small integer
 * code that later handlers read back to decide what to do. The flags isSelectDevice and
 * isSelectGroup, together with SelAddressTag or GroupID, pick the current target; isLock blocks
 * editing actions with a message; isDrag decides whether pressing an address button starts a drag.
 * tsbWrite_Click copies the matrix into DL.addressinfo before opening the download dialog, and
 * output commands go out as space-separated request strings through
 * DL._ptrGroupDataTransfer.Write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.UI;
using System.Data.OleDb;
using Newtonsoft.Json;
namespace EvtaLia._5
{
    public partial class FrmGroupEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Repaints address buttons when the pointer leaves a group button. Each
        /// Controls.Find(...)[0] lookup needs a control with exactly that name to exist, otherwise
        /// indexing the empty result throws.
        /// </summary>
        private void pnlG0_MouseLeave(object sender, EventArgs e)
        {
            // First pass over all 64 addresses: any button whose image Tag is 3 is put back to the
            // plain image with Tag 1, then addresses whose status entry is 1 get their own image
            // with Tag 4.
            for (int i = 0; i < 64; i++)
            {
                Button btnTemp = (Button)Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                if (Convert.ToInt32(btnTemp.Image.Tag) == 3)
                {
                    btnTemp.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                    DALI.AddressInfo buff = DL.addressinfo[i];
                    // The lamp-break check runs after the barretter-break check, so 19.png wins
                    // when both flags are set.
                    if (buff.isBarretterBreak)
                    {
                        btnTemp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                    }
                    if (buff.isLampBreak)
                    {
                        btnTemp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                    }
                    btnTemp.Image.Tag = 1;
                }
                // This runs whether or not the Tag-3 reset above fired, so a status of 1 overrides
                // the reset image.
                if (DL.addressinfo[i].IsExsit)
                {
                    if (PublicVariable.DALIAddressStatue[i] == 1)
                    {
                        btnTemp.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                        if (DL.addressinfo[i].isBarretterBreak)
                        {
                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                        }
                        if (DL.addressinfo[i].isLampBreak)
                        {
                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                        }
                        btnTemp.Image.Tag = 4;

                    }
                }
            }
            // Second pass redraws only the current target: the selected address when a device is
            // selected, or the selected group and its members when a group is selected. When both
            // or neither flag is set, nothing more is drawn.
            if (isSelectDevice && !isSelectGroup)
            {
                Button btnTemp = (Button)Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0];
                DALI.AddressInfo buff = DL.addressinfo[SelAddressTag];
                if (buff.IsExsit)
                {
                    // In this broken branch the barretter check comes last, so 20.png wins when
                    // both flags are set, which is the reverse of the order used further down.
                    if (buff.isLampBreak || buff.isBarretterBreak)
                    {
                        if (buff.isLampBreak)
                        {

                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                        }
                        if (buff.isBarretterBreak)
                        {

                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\20.png");

                        }
                    }
                    else
                    {
                        // A healthy address with a status other than 0 keeps its current image,
                        // but its Tag is still set to 1 below.
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\2.png");
                    }
                    btnTemp.Image.Tag = 1;
                }
                // This check is outside the IsExsit test, so a status of 1 repaints the selected
                // button even for an address that does not exist.
                if (PublicVariable.DALIAddressStatue[SelAddressTag] == 1)
                {
                    btnTemp.Image = Image.FromFile(Application.StartupPath + "\\14.png");
                    if (buff.isBarretterBreak)
                    {
                        btnTemp.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                    }
                    if (buff.isLampBreak)
                    {
                        btnTemp.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                    }
                    btnTemp.Image.Tag = 4;
                }
            }
            else if (!isSelectDevice && isSelectGroup)
            {
                Button btnTemp1 = (Button)Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];
                // Group button Tag 1 (has members) and Tag 0 (no members) each get their own image
                // with the Tag kept; any other Tag leaves the group button as it is.
                if (Convert.ToInt32(btnTemp1.Image.Tag) == 1)
                {
                    btnTemp1.Image = Image.FromFile(Application.StartupPath + "\\5.png");
                    btnTemp1.Image.Tag = 1;
                }
                else if (Convert.ToInt32(btnTemp1.Image.Tag) == 0)
                {
                    btnTemp1.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    btnTemp1.Image.Tag = 0;
                }
                // Only existing addresses that are members of GroupID are redrawn here;
                // non-members keep whatever the first pass left.
                for (int i = 0; i < 64; i++)
                {
                    Button btnTemp = (Button)Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    DALI.AddressInfo buff = DL.addressinfo[i];
                    if (buff.IsExsit)
                    {
                        bool IsClear = false;
                        // The flag is named IsClear but is set when address i is a member of the
                        // selected group.
                        if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                        {
                            IsClear = true;
                        }
                        if (IsClear)
                        {
                            btnTemp.Image = Image.FromFile(Application.StartupPath + "\\8.png");
                            if (buff.isBarretterBreak)
                            {
                                btnTemp.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                            }
                            if (buff.isLampBreak)
                            {
                                btnTemp.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                            }
                            btnTemp.Image.Tag = 2;
                            // A member with status 1 takes the Tag-4 image over the Tag-2 image
                            // chosen just above.
                            if (PublicVariable.DALIAddressStatue[i] == 1)
                            {
                                btnTemp.Image = Image.FromFile(Application.StartupPath + "\\16.png");
                                if (buff.isBarretterBreak)
                                {
                                    btnTemp.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                                }
                                if (buff.isLampBreak)
                                {
                                    btnTemp.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                                }
                                btnTemp.Image.Tag = 4;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Accepts a drop on an address button only when the drag carries a Button. The effect is
        /// Copy to match the effect offered by DoDragDrop.
        /// </summary>
        private void pnlA0_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Button)))//判断拖动过来的是否为Button类型
            {
                e.Effect = DragDropEffects.Copy;

            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Starts a drag from an address button on a left press. It only does so when the form is
        /// unlocked, drag mode is on and the address exists.
        /// </summary>
        private void pnlA0_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isLock)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                if (isDrag)
                {
                    Button btn1 = (Button)sender;
                    if (btn1 == null) return;
                    // The button's Tag holds its address index and is used to look it up in
                    // DL.addressinfo.
                    int index = Convert.ToInt32((sender as Button).Tag);
                    DALI.AddressInfo buff = DL.addressinfo[index];
                    if (buff.IsExsit)
                    {
                        // myButton is stored because pnlA0_DragDrop reads the source from this
                        // field, not from e.Data.
                        myButton = btn1;
                        ((Button)sender).DoDragDrop(btn1, DragDropEffects.Copy);
                    }
                    else
                    {
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Handles a drop onto an address button. The source index is taken from myButton.Tag and
        /// the destination index from the target's Tag. Which action runs depends on whether the
        /// source button's name contains pnlA or pnlG.
        /// </summary>
        private void pnlA0_DragDrop(object sender, DragEventArgs e)
        {
            if (myButton != null)
            {

                int SourceIndex = Convert.ToInt32(myButton.Tag);
                int DestinationIndex = Convert.ToInt32((sender as Button).Tag);
                if (myButton.Name.Contains("pnlA"))
                {
                    DALI.AddressInfo buff = DL.addressinfo[DestinationIndex];
                    // Dropping an address onto itself is handled as an ordinary click and opens no
                    // dialog.
                    if (SourceIndex == DestinationIndex)
                    {
                        pnlA0_Click(sender, null);
                        return;
                    }
                    // An occupied destination opens the replace dialog; an empty one opens the
                    // change dialog, whose close handler reloads the form on success.
                    if (buff.IsExsit)
                    {
                        FrmReplaceAddress replace = new FrmReplaceAddress(SourceIndex, DestinationIndex, DL);
                        replace.ShowDialog();
                    }
                    else
                    {
                        FrmChangeAddress change = new FrmChangeAddress(DL, SourceIndex, DestinationIndex);
                        change.FormClosed += new FormClosedEventHandler(frmChangeAddress_FormClosed);
                        change.ShowDialog();
                    }
                    e.Effect = DragDropEffects.Copy;
                }
                else if (myButton.Name.Contains("pnlG"))
                {
                    // For a group button the source index is the group number. A drop onto an
                    // existing address sets that membership; a drop onto an empty address does
                    // nothing.
                    DALI.AddressInfo buff = DL.addressinfo[DestinationIndex];
                    if (buff.IsExsit)
                    {
                        PublicVariable.groupAddressInfo[SourceIndex, DestinationIndex] = 1;
                        // A group whose image Tag is 0 now has a member, so it switches to 4.png
                        // with Tag 1, which matches the rule in ClearSelectedAddressGroupMembers.
                        if (Convert.ToInt32(myButton.Image.Tag) == 0)
                        {
                            myButton.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            myButton.Image.Tag = 1;
                        }
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// After the change-address dialog closes, clears both selection flags and calls
        /// LoadInfomation, but only when PublicVariable.IsAddressManageSuccess is set.
        /// </summary>
        private void frmChangeAddress_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (PublicVariable.IsAddressManageSuccess)
            {
                isSelectDevice = false;
                isSelectGroup = false;
                LoadInfomation();
            }

        }
        /// <summary>
        /// Sends a min or max level to the selected group. The ToolStripButton's Tag picks the
        /// combo box: Tag 0 uses cbMin, Tag 1 uses cbMax, and any other Tag sends "0".
        /// </summary>
        private void tsl1_Click(object sender, EventArgs e)
        {
            try
            {
                if (isLock)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                if (!isSelectGroup)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00003"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                // Any running flicker is stopped first by setting tsl6.Tag to 0, calling the
                // flicker handler and hiding both flicker pictures;
                // PublicFunction.TimeBetwnNext(500) follows before the send.
                if (isFlicker)
                {
                    tsl6.Tag = 0;
                    chbFlicker_CheckedChanged(tsl6, null);
                    picFlickerA.Visible = false;
                    picFlickerG.Visible = false;
                }
                PublicFunction.TimeBetwnNext(500);
                Cursor.Current = Cursors.WaitCursor;
                string StrValue = "0";
                if (Convert.ToInt32((sender as ToolStripButton).Tag) == 0) StrValue = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                if (Convert.ToInt32((sender as ToolStripButton).Tag) == 1) StrValue = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                
                // The request is a space-separated field list in which only the group index and
                // the level vary; with GroupID 3 and level 254 it reads "0 13 255 255 2 3 1 254 0
                // 0 0 0 0 0".
                string requeststring = "0 13 255 255 2 " + GroupID.ToString() + " 1 " + StrValue + " 0 0 0 0 0 0";
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, requeststring);
            }
            catch
            { }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same group send as tsl1_Click, with the min/max choice passed in as SwitchID. It does
        /// nothing unless isOutput or isCloseOthers is set, and it returns silently while
        /// flickering instead of stopping the flicker.
        /// </summary>
        private void GroupOutput_Click(int SwitchID)
        {
            try
            {
                if (!isOutput && !isCloseOthers) return;
                if (isFlicker) return;
                if (isLock)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                if (!isSelectGroup)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00003"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                string StrValue = "0";
                if (SwitchID == 0) StrValue = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                if (SwitchID == 1) StrValue = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                
                string  requeststring = "0 13 255 255 2 " + GroupID.ToString() + " 1 " + StrValue + " 0 0 0 0 0 0";
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, requeststring);
            }
            catch
            { }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Toggles drag mode through the ToolStripButton's Tag: Tag 0 becomes 1 with isDrag false,
        /// and Tag 1 becomes 0 with isDrag true. The new Tag then indexes imgs for the button
        /// image.
        /// </summary>
        private void chbRemarkvalue_CheckedChanged(object sender, EventArgs e)
        {
            int TagID = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (TagID == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isDrag = false;
            }
            else if (TagID == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isDrag = true;
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];
            // Entering drag mode resets the screen: existing addresses keep their image but get
            // Tag 1 and a visible unchecked check box, missing addresses get 3.png with Tag 0, all
            // btnA and btnG buttons are hidden, and both selections are cleared.
            if (isDrag)
            {
                for (int i = 0; i < 64; i++)
                {
                    Button btn = (Button)Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    Button btnTemp = (Button)Controls.Find("btnA" + Convert.ToString(i), true)[0];
                    CheckBox chb1 = (CheckBox)Controls.Find("chbA" + Convert.ToString(i), true)[0];
                    DALI.AddressInfo buff = DL.addressinfo[i];
                    if (buff.IsExsit)
                    {
                        btn.Image.Tag = 1;
                        chb1.Visible = true;
                        chb1.Checked = false;
                    }
                    else
                    {
                        btn.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        btn.Image.Tag = 0;
                        chb1.Visible = false;
                        chb1.Checked = false;
                    }
                    btnTemp.Visible = false;
                }
                for (int i = 0; i < 16; i++)
                {
                    Button btn = (Button)Controls.Find("btnG" + Convert.ToString(i), true)[0];
                    btn.Visible = false;
                }
                isSelectDevice = false;
                isSelectGroup = false;
                tsm1.Visible = true;
                tsm2.Visible = true;
            }
            else
            {
                for (int i = 0; i < 64; i++)
                {
                    CheckBox chb = (CheckBox)Controls.Find("chbA" + Convert.ToString(i), true)[0];
                    chb.Visible = false;
                }
                tsm1.Visible = false;
                tsm2.Visible = false;
            }
        }

        /// <summary>
        /// Flips isLock and swaps the toolbar image and the tooltip, which is read from the ini
        /// section strSection, to match the new state.
        /// </summary>
        private void tsbLock_Click(object sender, EventArgs e)
        {
            if (!isLock)
            {
                tsbLock.Image = Image.FromFile(Application.StartupPath + "\\unlock.png");
                isLock = true;
                tsbLock.ToolTipText = PublicVariable.iniOthers.ReadValue(strSection, "00001");
            }
            else
            {
                tsbLock.Image = Image.FromFile(Application.StartupPath + "\\lock.png");
                tsbLock.ToolTipText = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                isLock = false;
            }
        }

        /// <summary>
        /// Writes group membership to the devices, but only when the edited matrix differs from
        /// PublicVariable.groupCheckNeedSendAddress; otherwise it shows message 00002.
        /// </summary>
        private void tsbWrite_Click(object sender, EventArgs e)
        {
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }
            // IsUploadCurrentGroup is set for the whole duration of the modal download dialog and
            // cleared again before returning.
            PublicVariable.IsUploadCurrentGroup = true;
            bool IsUpdata = false;
           for (int j = 0; j < 64; j++)
            {
                for (int i = 0; i < 16; i++)
                {
                    if (PublicVariable.groupAddressInfo[i, j] == PublicVariable.groupCheckNeedSendAddress[i, j])
                    {

                    }
                    else
                    {
                        IsUpdata = true;
                        // The break leaves only the inner loop; the outer loop keeps scanning, but
                        // IsUpdata can only stay true once set.
                        break;
                    }
                }
            }
            if (IsUpdata)
            {
                if (isFlicker)
                {
                    tsl6.Tag = 0;
                    chbFlicker_CheckedChanged(tsl6, null);
                    picFlickerA.Visible = false;
                    picFlickerG.Visible = false;
                }
                PublicFunction.TimeBetwnNext(500);
                // The matrix is transposed into each address: DL.addressinfo[j].GroupInclude[i]
                // takes groupAddressInfo[i, j], so address 5 in group 2 sets GroupInclude[2] on
                // address 5.
                for (int j = 0; j < 64; j++)
                {

                    DALI.AddressInfo buff = DL.addressinfo[j];
                    for (int i = 0; i < 16; i++)
                    {
                        buff.GroupInclude[i] = PublicVariable.groupAddressInfo[i, j];
                    }
                }
                Cursor.Current = Cursors.Default;
                // The download dialog gets an empty byte array and mode value 1, with
                // DL.isReadSceneInfo cleared beforehand.
                byte[] SetBytes = new byte[0];
                DL.isReadSceneInfo = false;
                FrmDownloadShow frm = new FrmDownloadShow(address, SetBytes, DL, (byte)1);
                    frm.ShowDialog();
            }
            else
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00002"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            }
            PublicVariable.IsUploadCurrentGroup = false;
        }

        /// <summary>
        /// Stops any flicker the same way as the group sends, then broadcasts the level chosen in
        /// tslcbAll.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            if (isFlicker)
            {
                tsl6.Tag = 0;
                chbFlicker_CheckedChanged(tsl6, null);
                picFlickerA.Visible = false;
                picFlickerG.Visible = false;
            }
            PublicFunction.TimeBetwnNext(500);

            broacaseAll(tslcbAll.SelectedIndex);
        }

        /// <summary>
        /// Broadcasts one level to all devices. btnAll is disabled while sending and re-enabled
        /// after the catch; the locked early return happens before it is disabled.
        /// </summary>
        private void broacaseAll(int SelectIndex)
        {
            try
            {
                if (isLock)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                btnAll.Enabled = false;
                string StrValue = "FE";
                // Device types 21 and up send the selected index as it is. Older types map the
                // percent index through ArayDALIPercent using integer math, so index 50 reads
                // entry 50*255/100 = 127 and index 100 reads entry 255.
                if (DL.bytCurrentDeviceType >= 21)
                {
                    StrValue = SelectIndex.ToString();
                }
                else
                {
                    StrValue = PublicVariable.ArayDALIPercent[SelectIndex * 255 / 100].ToString();
                }
                
                // Same field layout as the group request, with the fifth field 3 and a fixed 0
                // where the group index would go.
                string requeststring = "0 13 255 255 3 0 1 " + StrValue + " 0 0 0 0 0 0";
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, EIBA.Interop.Falcon.Priority.Priority_Low, 6, false, requeststring);

                // The status refresh reads tslcbAll.SelectedIndex, not the SelectIndex parameter:
                // an index of 0 calls iniStatue(true) and anything above 0 calls iniStatue(false).
                if (tslcbAll.SelectedIndex > 0)
                {
                    iniStatue(false);
                }
                else
                {
                    iniStatue(true);
                }
            }
            catch
            { }
            btnAll.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Saves the broadcast, max and min indexes as one "all-max-min" string, for example
        /// "5-100-0", through DeviceInfo.UpdataDALIPersonIndex. It then caches the max and min
        /// indexes and broadcasts. While isOpen is set it returns at once.
        /// </summary>
        private void tslcbAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isOpen) return;
            string str = "";
            str = tslcbAll.SelectedIndex.ToString() + "-" + cbMax.SelectedIndex.ToString() + "-" + cbMin.SelectedIndex.ToString();
            // The save result is ignored; the broadcast runs either way.
            if (DeviceInfo.UpdataDALIPersonIndex(str, DeviceIndex))
            {

            }
            MaxOutputIndex = cbMax.SelectedIndex;
            MinOutputIndex = cbMin.SelectedIndex;
            btnAll_Click(null, null);
        }

        /// <summary>
        /// Toggles isShowRemark using the same Tag 0/1 swap and imgs lookup as the drag toggle: Tag
        /// 0 turns remarks off and Tag 1 turns them on.
        /// </summary>
        private void chbHint_CheckedChanged(object sender, EventArgs e)
        {
            int TagID = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (TagID == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isShowRemark = false;
            }
            else if (TagID == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isShowRemark = true;
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];
        }

        /// <summary>
        /// Sends nothing. A locked form shows the lock message, a selected device returns silently,
        /// and any other state shows message 00005.
        /// </summary>
        private void tslOff_Click(object sender, EventArgs e)
        {
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }
            if (isSelectDevice)
            {
                return;
            }
            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00005"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
        }



        /// <summary>
        /// Clears memberships for the current target after a confirmation. For a selected address
        /// this means every group it belongs to; for a selected group it means all of its members.
        /// When neither or both targets are selected, nothing happens.
        /// </summary>
        private void btnClearGroup_Click(object sender, EventArgs e)
        {
            if (isSelectDevice && !isSelectGroup)
            {
                DALI.AddressInfo buff = DL.addressinfo[SelAddressTag];
                if (buff.IsExsit)
                {
                    // The address counts as grouped if any of the 16 rows holds 1 in its column;
                    // if none does, message 00006 is shown instead of the confirmation, the same
                    // message as for a missing address.
                    bool IsClear = false;
                    for (int i = 0; i < 16; i++)
                    {
                        if (PublicVariable.groupAddressInfo[i, SelAddressTag] == 1)
                        {
                            IsClear = true;
                            break;
                        }
                    }
                    if (IsClear)
                    {
                        if (MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00008"), PublicVariable.StrInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            ClearSelectedAddressGroupMembers();
                        }
                    }
                    else
                    {
                        MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00006"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    }
                }
                else
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00006"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                }
            }
            else if (isSelectGroup && !isSelectDevice)
            {
                Button btn1 = (Button)Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];
                // The group image Tag decides the path: 0 shows message 00007 and 1 asks for
                // confirmation; any other Tag does nothing.
                if (Convert.ToInt32(btn1.Image.Tag) == 0)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00007"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                }
                else if (Convert.ToInt32(btn1.Image.Tag) == 1)
                {
                    if (MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00009"), PublicVariable.StrInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        ClearSetectedGroupAddressMembers();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every existing member address from GroupID. Each such address gets its btnA text
        /// reset to "+", its plain image (with the break overrides) and Tag 1, and the group button
        /// then becomes 3.png with Tag 0. Entries for addresses whose IsExsit is false are left in
        /// the matrix.
        /// </summary>
        private void ClearSetectedGroupAddressMembers()
        {
            for (int i = 0; i < 64; i++)
            {
                DALI.AddressInfo buff = DL.addressinfo[i];
                if (buff.IsExsit)
                {
                    if (PublicVariable.groupAddressInfo[GroupID, i] == 1){
                    Button btnBuff = (Button)Controls.Find("btnA" + Convert.ToString(i), true)[0];
                    btnBuff.Text = "+";
                    Button addressImageButton = (Button)Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    addressImageButton.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                    if (buff.isBarretterBreak)
                    {
                        addressImageButton.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                    }
                    if (buff.isLampBreak)
                    {
                        addressImageButton.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                    }
                    addressImageButton.Image.Tag = 1;
                    PublicVariable.groupAddressInfo[GroupID, i] = 0;
                    }
                }
            }

            Button btn1 = (Button)Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];
            btn1.Image = Image.FromFile(Application.StartupPath + "\\3.png");
            btn1.Image.Tag = 0;
        }
        /// <summary>
        /// Clears the selected address's column in the matrix, then resets every btnG text to "+".
        /// Only group buttons whose image Tag is 2 are recomputed, with Tag 0 and 3.png for a group
        /// left with no members and Tag 1 and 4.png otherwise.
        /// </summary>
        private void ClearSelectedAddressGroupMembers()
        {
            for (int i = 0; i < 16; i++)
            {
                PublicVariable.groupAddressInfo[i, SelAddressTag] = 0;
            }

            for (int i = 0; i < 16; i++)
            {
                Button btnBuff = (Button)Controls.Find("btnG" + Convert.ToString(i), true)[0];
                Button groupImageButton = (Button)Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                btnBuff.Text = "+";
                if (Convert.ToInt32(groupImageButton.Image.Tag) == 2)
                {
                    // IsLigjtBreak starts true and is cleared as soon as any of the 64 addresses
                    // is still a member of group i.
                    bool IsLigjtBreak = true;
                    for (int j = 0; j < 64; j++)
                    {
                        if (PublicVariable.groupAddressInfo[i, j] == 1)
                        {
                            IsLigjtBreak = false;
                            break;
                        }
                    }
                    if (IsLigjtBreak)
                    {
                        groupImageButton.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        groupImageButton.Image.Tag = 0;
                    }
                    else
                    {
                        groupImageButton.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                        groupImageButton.Image.Tag = 1;
                    }
                }
            }

        }

        /// <summary>
        /// After confirmation, resets every address and group button and zeroes the whole 16×64
        /// matrix. It also clears both selections, empties dgvState and disables btnClearGroup.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00010"), PublicVariable.StrInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                for (int i = 0; i < 64; i++)
                {
                    Button btnBuff = (Button)Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    Button btnTemp = (Button)Controls.Find("btnA" + Convert.ToString(i), true)[0];
                    DALI.AddressInfo buff = DL.addressinfo[i];
                    // Existing addresses get the plain image with the break overrides and Tag 1;
                    // missing addresses get 3.png with Tag 0.
                    if (buff.IsExsit)
                    {
                        btnBuff.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                        if (buff.isBarretterBreak)
                        {
                            btnBuff.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                        }
                        if (buff.isLampBreak)
                        {
                            btnBuff.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                        }
                        btnBuff.Image.Tag = 1;

                    }
                    else
                    {
                        btnBuff.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        btnBuff.Image.Tag = 0;
                    }
                    btnTemp.Visible = false;
                }
                for (int i = 0; i < 16; i++)
                {
                    Button btnTemp = (Button)Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                    Button btn = (Button)Controls.Find("btnG" + Convert.ToString(i), true)[0];
                    // The Tag is set on the old image, which is then replaced; the new image's Tag
                    // is null, and Convert.ToInt32 reads null as 0, so later Tag checks still see
                    // 0.
                    btnTemp.Image.Tag = 0;
                    btnTemp.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                    btn.Visible = false;
                    for (int j = 0; j < 64; j++)
                    {
                        PublicVariable.groupAddressInfo[i, j] = 0;
                    }
                }
                isSelectDevice = false;
                isSelectGroup = false;
                this.dgvState.Rows.Clear();
                btnClearGroup.Enabled = false;
            }

        }

        private void btnClearGroup_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(btnClearGroup, PublicVariable.iniOthers.ReadValue("Public", "00031"));
        }

        private void btnClearAll_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(btnClearAll, PublicVariable.iniOthers.ReadValue("Public", "00032"));
        }
        /// <summary>
        /// Writes the current target into the form title and tslCurrentGroup. Groups are shown
        /// one-based, so GroupID 0 appears as 1, while addresses show SelAddressTag unchanged. When
        /// both flags are set, no branch matches and the text is left as it was.
        /// </summary>
        private void GetCurrentClick()
        {
            if (isSelectGroup && !isSelectDevice)
            {
                this.Text = PublicVariable.iniOthers.ReadValue("Public", "00029") + ":" + Convert.ToString(GroupID + 1);
                tslCurrentGroup.Text = PublicVariable.iniOthers.ReadValue("Public", "00029") + ":" + Convert.ToString(GroupID + 1);
            }
            else if (isSelectDevice && !isSelectGroup)
            {
                this.Text = PublicVariable.iniOthers.ReadValue("Public", "00030") + ":" + Convert.ToString(SelAddressTag);
                tslCurrentGroup.Text = PublicVariable.iniOthers.ReadValue("Public", "00030") + ":" + Convert.ToString(SelAddressTag);
            }
            else if (!isSelectGroup && !isSelectGroup)
            {
                this.Text = "";
                tslCurrentGroup.Text = "";
            }
        }
        private void chbDrag_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Accepts only Button data on a group button and marks the target with a red border while
        /// a valid drag is over it.
        /// </summary>
        private void pnlG0_DragEnter(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(typeof(Button)))//判断拖动过来的是否为Button类型
            {
                e.Effect = DragDropEffects.Copy;
                Button btn1 = sender as Button;
                btn1.FlatAppearance.BorderColor = Color.Red;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

    }
}

/*
 * Lets the user edit which of 64 DALI addresses belong to each of 16 groups, and shows each
 * address and group as an image button. Buttons are found by name prefix plus index ("pnlA",
 * "btnA", "pnlG", "btnG", "lbPercent") through Controls.Find, and the code indexes the result with
 * [0], so each such control must exist. The selection lives in SelAddressTag or GroupID, with
 * isSelectDevice and isSelectGroup saying which one applies. Membership is read and written in
 * PublicVariable.groupAddressInfo[group, address], and on/off state comes from DALIAddressStatue
 * and DALIGroupStatue. Each button's Image.Tag holds a small drawing-state code that later
 * handlers test before they redraw.
 */
using CommonUserControl;
using SplashForm;
using System;
using System.Drawing;
using System.Windows.Forms;
using EvtaLia._5.DeviceManager;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace EvtaLia._5
{
    public partial class FrmGroupEdit : Form
    {
        /// <summary>
        /// Handles a click on an address button, or on a label whose Tag holds the address index.
        /// It updates the flicker bookkeeping, selects the address, redraws it and the group
        /// buttons, and refreshes the grid. Depending on the mode flags, it then sends an output
        /// command, restarts flicker on the device, or opens the dimming dialog.
        /// </summary>
        private void pnlA0_Click(object sender, EventArgs e)
        {
            try
            {
            // While the form is locked, no selection or state changes; the user only gets the
            // message read from the ini file.
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }
            // A Label sender is mapped to its "pnlA" button through the label's Tag, so the rest
            // of the handler always works on the button.
            Button tmp = null;
            if (sender is Button)
                tmp = sender as Button;
            else if (sender is Label)
                tmp = this.Controls.Find("pnlA" + ((sender as Label).Tag.ToString()), true)[0] as Button;
            // When flicker is not stopped, clicking the address that is already selected stops it.
            // Clicking a different one instead records that the address changed while flickering,
            // and keeps the previous address or group so it can be restored later.
            if (!isStopFlicker)
            {
                // Example: with SelAddressTag 5, a click on pnlA5 sets isStopFlicker true; a click
                // on pnlA9 leaves it false and saves 5 in SelAddressBeforFlicker.
                isStopFlicker = (SelAddressTag == Convert.ToInt32(tmp.Tag));
                if (!isStopFlicker)
                {
                    isChangedAddresWhenFlicker = true;
                    if (isSelectDevice)
                    {
                        SelAddressBeforFlicker = SelAddressTag;
                    }
                    else if (isSelectGroup)
                    {
                        SelAddressBeforFlicker = GroupID;
                    }
                }
                else
                {
                    isChangedAddresWhenFlicker = false;
                }
            }
            else
            {
                // A second click while flicker is stopped clears both stop flags, so address
                // clicks toggle flicker on and off.
                isStopTimer = false;
                isStopFlicker = false;
            }

            // Remembers whether an address (1) or a group (2) was selected before this click.
            // Coming from a group also forces flicker to go on and marks the target as changed.
            if (isSelectDevice)
            {
                isSelDeviceOrGroupBeforClick = 1;
            }
            else if (isSelectGroup)
            {
                isSelDeviceOrGroupBeforClick = 2;
                isStopFlicker = false;
                isChangedAddresWhenFlicker = true;
            }

            // A pending ReFlicker request cancels any stop state once and is then consumed.
            if (ReFlicker)
            {
                isStopFlicker = false;
                isStopTimer = false;
                ReFlicker = false;
            }

            // Other outputs are switched off with a broadcast before the new selection takes
            // effect.
            if (isCloseOthers)
            {
                broacaseAll(0);
            }
                btnClearGroup.Enabled = true;
                // From here on the clicked address is the selection, so all later calls
                // (GetCurrentClick, TurnOnAndOffAddress and the rest) read SelAddressTag.
                SelAddressTag = Convert.ToInt32(tmp.Tag);
                isSelectDevice = true;
                isSelectGroup = false;
                DALI.AddressInfo ai = DL.addressinfo[Convert.ToInt32(tmp.Tag)];
                if (ai.IsExsit)
                {
                    // If both fault flags are set, the barretter image wins because it is assigned
                    // last.
                    if (ai.isBarretterBreak || ai.isLampBreak)
                    {
                        if (ai.isLampBreak)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                        }
                        if (ai.isBarretterBreak)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                        }
                    }
                    else
                    {
                        // An address whose status is 1 keeps its current image; only an off
                        // address gets the selected image here.
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\2.png");
                    }
                    // Tag 1 marks an existing address and tag 0 a missing one; other handlers
                    // check this before they redraw.
                    tmp.Image.Tag = 1;

                }
                else
                {
                    tmp.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    tmp.Image.Tag = 0;
                }

                //遍历Dgv

                for (int i = 0; i < 16; i++)
                {
                    // The +/- group buttons are shown only when the selected address exists, so
                    // membership cannot be edited for an empty address.
                    Button btntmp = this.Controls.Find("btnG" + Convert.ToString(i), true)[0] as Button;
                    Button pnlBtn = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                    if (ai.IsExsit)
                        btntmp.Visible = true;
                    else
                        btntmp.Visible = false;
                    if (ai.IsExsit)
                    {
                        // Group buttons still showing membership (tag 2) from the previous
                        // selection are reset before the new address's memberships are drawn.
                        if (Convert.ToInt32(pnlBtn.Image.Tag) == 2)
                        {
                            pnlBtn.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            pnlBtn.Image.Tag = 1;
                        }
                        bool isExsit = false;
                        // The first index is the group and the second is the address, the same
                        // order the +/- handlers use when they write.
                        if (PublicVariable.groupAddressInfo[i, SelAddressTag] == 1)
                            isExsit = true;
                        if (isExsit)
                        {
                            // The button text drives BtnG0_Click: "-" means the address is in the
                            // group and the next click removes it.
                            btntmp.Text = "-";
                            pnlBtn.Image = Image.FromFile(Application.StartupPath + "\\9.png");
                            pnlBtn.Image.Tag = 2;

                        }

                        else
                            btntmp.Text = "+";

                    }



                }

                // Per-address +/- buttons belong to group editing, so they are hidden for every
                // existing address while an address is selected.
                for (int i = 0; i < 64; i++)
                {
                    Button btntmp = this.Controls.Find("btnA" + Convert.ToString(i), true)[0] as Button;
                    DALI.AddressInfo ai1 = DL.addressinfo[i];
                    if (ai1.IsExsit)
                    {
                        btntmp.Visible = false;
                    }

                }


            //展示当前点击byte的详细信息
            GetCurrentClick();
                // Refreshes the grid after GetCurrentClick has loaded the details of the new
                // selection.
                showDgv();

            //发送当前点击的信息
            if (!isChooseDimming)
            {
                // In dimming mode no command is sent here; the dialog further down handles the
                // output instead.
                if (ai.IsExsit)
                {
                    TurnOnAndOffAddress();
                }
            }


                OutPutClickState();

                // While flickering, every address and group image is redrawn from the status
                // arrays so the selection shows the current state.
                if (isFlicker)
                    returnFilckerStatue();

                // Restarts flicker on the device for the newly clicked address and records it as
                // the address in effect before flicker.
                if (isStopFlicker && isFlicker)
                {
                    twinkleForUSB(1, Convert.ToByte(SelAddressTag));
                    SelAddressBeforFlicker = SelAddressTag;
                }

                if (isChooseDimming)
                {
                    if (ai.IsExsit)
                    {
                        // The dialog gets this address's percent label, so it can update the label
                        // shown in the form; ShowDialog blocks until the dialog closes.
                        Label lb = this.Controls.Find("lbPercent" + tmp.Tag.ToString(), true)[0] as Label;
                        FrmDALIDimming frm = new FrmDALIDimming(DeviceType,DeviceIndex, lb, DL, Convert.ToInt32(tmp.Tag), ai, null, 1);
                        frm.ShowDialog();
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, including a failed control lookup, is written to debug output and
                // the click is dropped.
                Debug.WriteLine(ex.ToString());
            }
        }

        //闪烁时刷新地址和分组按钮的显示状态
        private void returnFilckerStatue()
        {
            // Redraws all 64 address buttons and 16 group buttons from the status arrays, then
            // marks the selection. Nothing happens unless exactly one of isSelectDevice and
            // isSelectGroup is set.
            if (isSelectDevice && !isSelectGroup)
            {
                for (int i = 0; i < 64; i++)
                {
                    Button tmp = this.Controls.Find("pnlA" + Convert.ToString(i), true)[0] as Button;
                    DALI.AddressInfo ai = DL.addressinfo[i];
                    if (ai.IsExsit)
                    {
                        // Status 1 selects the on images and sets tag 4, otherwise tag 1. A fault
                        // image replaces the normal one, and the lamp image wins when both flags
                        // are set because it is assigned last.
                        if (PublicVariable.DALIAddressStatue[i] == 1)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                            if(ai.isBarretterBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (ai.isLampBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            tmp.Image.Tag = 4;
                        }
                        else
                        {
                            tmp.Image =  Image.FromFile(Application.StartupPath + "\\1.png");
                            if (ai.isBarretterBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (ai.isLampBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            tmp.Image.Tag = 1;
                        }
                    }
                    else
                    {
                        tmp.Image =  Image.FromFile(Application.StartupPath + "\\3.png");
                        tmp.Image.Tag = 0;
                    }
                }

                for (int i = 0; i < 16; i++)
                {
                    Button tmp = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                    // A group with tag 0 stays drawn as empty whatever its status is, so only
                    // groups that were already marked non-empty can show as on.
                    if (Convert.ToInt32(tmp.Image.Tag) != 0)
                    {
                        if (PublicVariable.DALIGroupStatue[i] == 1)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                            tmp.Image.Tag = 4;
                        }
                        else
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            tmp.Image.Tag = 1;

                        }
                    }
                    else
                    {
                        tmp.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        tmp.Image.Tag = 0;
                    }
                }
                // The selected address is drawn last so it stands out. When the address exists,
                // its Tag keeps the value set in the loop above (4 or 1).
                Button btnSelct = this.Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0] as Button;
                DALI.AddressInfo aiInfo = DL.addressinfo[SelAddressTag];
                if (aiInfo.IsExsit)
                {
                    if (PublicVariable.DALIAddressStatue[SelAddressTag] == 1)
                    {
                        btnSelct.Image = Image.FromFile(Application.StartupPath + "\\14.png");
                        if (aiInfo.isBarretterBreak)
                        {
                            btnSelct.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                        }
                        if (aiInfo.isLampBreak)
                        {
                            btnSelct.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                        }
                    }
                    else
                    {
                        // For an off selected address the fault order is reversed: the barretter
                        // image is assigned last and wins when both flags are set.
                        if (aiInfo.isBarretterBreak || aiInfo.isLampBreak)
                        {
                            if (aiInfo.isLampBreak)
                            {
                                btnSelct.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                            }
                            if (aiInfo.isBarretterBreak)
                            {
                                btnSelct.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                            }
                        }
                        else
                        {

                            btnSelct.Image = Image.FromFile(Application.StartupPath + "\\2.png");
                        }
                    }

                }
                else
                {
                    btnSelct.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    btnSelct.Image.Tag = 0;
                }
            }
            else if (isSelectGroup && !isSelectDevice)
            {
                // In group mode, addresses that belong to GroupID get member images on top of the
                // normal on or off image: tag 4 when on, tag 2 when off.
                Button btnSelectGroup = this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0] as Button;
                for (int i = 0; i < 64; i++)
                {
                    Button tmp = this.Controls.Find("pnlA" + Convert.ToString(i), true)[0] as Button;
                    DALI.AddressInfo ai = DL.addressinfo[i];
                    if (ai.IsExsit)
                    {
                        if (PublicVariable.DALIAddressStatue[i] == 1)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                            if (ai.isBarretterBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (ai.isLampBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            tmp.Image.Tag = 4;

                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\16.png");
                                if (ai.isBarretterBreak)
                                {
                                    tmp.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                                }
                                if (ai.isLampBreak)
                                {
                                    tmp.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                                }
                                tmp.Image.Tag = 4;
                            }
                        }
                        else
                        {
                            tmp.Image =  Image.FromFile(Application.StartupPath + "\\1.png");
                            if (ai.isBarretterBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (ai.isLampBreak)
                            {
                                tmp.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            tmp.Image.Tag = 1;
                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                tmp.Image =  Image.FromFile(Application.StartupPath + "\\8.png");
                                if (ai.isBarretterBreak)
                                {
                                    tmp.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                                }
                                if (ai.isLampBreak)
                                {
                                    tmp.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                                }
                                tmp.Image.Tag = 2;
                            }
                        }
                    }
                    else
                    {
                        tmp.Image =  Image.FromFile(Application.StartupPath + "\\3.png");
                        tmp.Image.Tag = 0;
                    }

                }
                for (int i = 0; i < 16; i++)
                {
                    Button tmp = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                    if (Convert.ToInt32(tmp.Image.Tag) != 0)
                    {
                        if (PublicVariable.DALIGroupStatue[i] == 1)
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                            tmp.Image.Tag = 4;
                        }
                        else
                        {
                            tmp.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            tmp.Image.Tag = 1;

                        }
                    }
                    else
                    {
                        tmp.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        tmp.Image.Tag = 0;
                    }
                }

                // The selected group is redrawn last, with tag 4 when its status is 1 and tag 1
                // otherwise; a group with tag 0 stays marked empty.
                if (Convert.ToInt32(btnSelectGroup.Image.Tag) != 0)
                {
                    if (PublicVariable.DALIGroupStatue[GroupID] == 1)
                    {
                        btnSelectGroup.Image =  Image.FromFile(Application.StartupPath + "\\15.png");
                        btnSelectGroup.Image.Tag = 4;
                    }
                    else
                    {
                        btnSelectGroup.Image = Image.FromFile(Application.StartupPath + "\\5.png");
                        btnSelectGroup.Image.Tag = 1;

                    }
                }
                else
                {
                    btnSelectGroup.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    btnSelectGroup.Image.Tag = 0;
                }
            }
        }
        //控制调光灯发送当前点击的信息
        private void TurnOnAndOffAddress()
        {

            try
            {
                // A command is sent only when output or close-others is enabled and flicker is not
                // running; the early return happens before the cursor changes.
                if (!isOutput && !isCloseOthers) return;
                if (isFlicker) return;
                Cursor.Current = Cursors.WaitCursor;
                string tmpValue = "0";
                // The command toggles the address: an off address (status 0) gets the level for
                // cbMax, an on address gets the level for cbMin, both converted by
                // GetLevelForPercent for the current device type.
                if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                    tmpValue = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                else
                    tmpValue = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                // The request is a space-separated number string with the selected address in the
                // sixth field and the level in the eighth.
                string strTmp = "0 13 255 255 1 " + SelAddressTag.ToString() + " 1 " + tmpValue + " 0 0 0 0 0 0";
                // Any failure while building or writing the request is swallowed, so the click
                // handler carries on either way.
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, EIBA.Interop.Falcon.Priority.PriorityLow, 6, false, strTmp);
            }
            catch
            {

            }
            // Runs after both success and failure, because the empty catch lets control reach this
            // line.
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Adds or removes the clicked address in the current group GroupID. The button's Tag is
        /// the address index, and its text "+" or "-" says which way to toggle.
        /// </summary>
        private void btnA0_Click(object sender, EventArgs e)
        {
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }
            Button tmp = sender as Button;
            int btnTextInt = Convert.ToInt32(tmp.Tag);
            Button btnPnl = this.Controls.Find("pnlA" + Convert.ToString(btnTextInt), true)[0] as Button;
            Button pnlGroup = this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0] as Button;
            // "+" adds the address: the text turns to "-", the address button gets the member
            // image with tag 2, and groupAddressInfo gets a 1. A fault image replaces the member
            // image, and lamp wins when both flags are set.
            if (tmp.Text == "+")
            {
                tmp.Text = "-";
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\8.png");
                DALI.AddressInfo ai = DL.addressinfo[btnTextInt];
                if(ai.isBarretterBreak)
                {
                    btnPnl.Image =  Image.FromFile(Application.StartupPath + "\\22.png");
                }
                if (ai.isLampBreak)
                {
                    btnPnl.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                }
                btnPnl.Image.Tag = 2;
                PublicVariable.groupAddressInfo[GroupID, btnTextInt] = 1;
            }
            else if (tmp.Text == "-")
            {
                // "-" removes the address: the normal or fault image comes back with tag 1 and the
                // entry is cleared to 0.
                tmp.Text = "+";
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                DALI.AddressInfo ai = DL.addressinfo[btnTextInt];
                if (ai.isBarretterBreak)
                {
                    btnPnl.Image =  Image.FromFile(Application.StartupPath + "\\18.png");
                }
                if (ai.isLampBreak)
                {
                    btnPnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                }
                btnPnl.Image.Tag = 1;
                PublicVariable.groupAddressInfo[GroupID, btnTextInt] = 0;
            }

            // isExsit stays true only when no address of GroupID is set. For example, removing the
            // last member leaves all 64 entries at 0, so the group is redrawn as empty with tag 0.
            bool isExsit = true;
            for (int i = 0; i < 64; i++)
            {
                if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                {
                    isExsit = false;
                    break;
                }
            }
            // A group that was marked empty (tag 0) and now has a member is switched to the
            // selected-group image with tag 1.
            if (Convert.ToInt32(pnlGroup.Image.Tag) == 0 && !isExsit)
            {
                pnlGroup.Image =  Image.FromFile(Application.StartupPath + "\\5.png");
                pnlGroup.Image.Tag = 1;
            }
            if (isExsit)
            {
                pnlGroup.Image =  Image.FromFile(Application.StartupPath + "\\3.png");
                pnlGroup.Image.Tag = 0;
            }
            // The grid is refreshed so it matches the changed membership.
            showDgv();

        }
        /// <summary>
        /// 选择分组事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnG0_Click(object sender, EventArgs e)
        {
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                return;
            }
            // The button's Tag is the group index, and the currently selected address is added to
            // or removed from that group.
            Button tmp = sender as Button;
            int btnTextInt = Convert.ToInt32(tmp.Tag);
            Button btnPnl = this.Controls.Find("pnlG" + Convert.ToString(btnTextInt), true)[0] as Button;
            if (tmp.Text == "+")
            {
                tmp.Text = "-";
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\9.png");
                btnPnl.Image.Tag = 2;
                // Writes groupAddressInfo[group, SelAddressTag], the same cell that pnlA0_Click
                // reads to set this button's text.
                PublicVariable.groupAddressInfo[btnTextInt, SelAddressTag] = 1;
            }
            else if (tmp.Text == "-")
            {
                tmp.Text = "+";
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                btnPnl.Image.Tag = 1;
                PublicVariable.groupAddressInfo[btnTextInt, SelAddressTag] = 0;
            }
            // Scans the group's 64 addresses; when none is set, the group button is redrawn as
            // empty with tag 0.
            bool isExsit = true;
            for (int i = 0; i < 64; i++)
            {
                if (PublicVariable.groupAddressInfo[btnTextInt, i] == 1)
                {
                    isExsit = false;
                    break;
                }
            }
            // Tag 0 is reached here only if the text was neither "+" nor "-"; in that case a group
            // that has members is set back to tag 1.
            if (Convert.ToInt32(btnPnl.Image.Tag) == 0 && !isExsit)
            {
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                btnPnl.Image.Tag = 1;
            }
            if (isExsit)
            {
                btnPnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                btnPnl.Image.Tag = 0;
            }
            showDgv();

        }
        /// <summary>
        /// On hover, highlights every group that contains this address (tag 3, which MouseLeave
        /// reverts) and counts them. The count and the address's levels go into the tooltip.
        /// </summary>
        private void pnlA0_MouseHover(object sender, EventArgs e)
        {
            Button tmp = sender as Button;
            int btnTextInt = Convert.ToInt32(tmp.Tag);
            DALI.AddressInfo ai = DL.addressinfo[btnTextInt];
            string strTmepTips = "";
            int isExsit = 0;
            for (int i = 0; i < 16; i++)
            {
                Button tmpGroup = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                if (PublicVariable.groupAddressInfo[i, btnTextInt] == 1)
                {
                    isExsit++;
                    tmpGroup.Image =  Image.FromFile(Application.StartupPath + "\\11.png"); //鼠标浮动
                    tmpGroup.Image.Tag = 3;
                }
            }
            // The first tooltip line shows the address index as is (0-based), followed by the
            // group count between ini-file texts. For example, address 7 in groups 0 and 3 shows 7
            // with a count of 2.
            strTmepTips = strTmepTips + (btnTextInt).ToString() + "(" + PublicVariable.iniOthers.ReadValue("Public", "00021") + isExsit.ToString() + " " + PublicVariable.iniOthers.ReadValue("Public", "00022") + ")" + "\r\n";
            // Each level byte is shown as a percentage through getPercent.
            strTmepTips = strTmepTips + PublicVariable.iniOthers.ReadValue("Public", "00023") + ":" + this.getPercent(ai.MIN_LEVEL_POS) + "\r\n";
            strTmepTips = strTmepTips + PublicVariable.iniOthers.ReadValue("Public", "00024") + ":" + this.getPercent(ai.MAX_LEVEL_POS) + "\r\n";
            strTmepTips = strTmepTips + PublicVariable.iniOthers.ReadValue("Public", "00025") + ":" + this.getPercent(ai.POWER_ON_LEVEL_POS) + "\r\n";
            strTmepTips = strTmepTips + PublicVariable.iniOthers.ReadValue("Public", "00026") + ":" + this.getPercent(ai.SYSTEM_FAILURE_LEVEL_POS);
            // The remark line is added only when the address has a non-empty remark.
            if (StrDeviceRemark[btnTextInt] != null && StrDeviceRemark[btnTextInt] != "")
            {
                String str = StrDeviceRemark[btnTextInt].ToString();
                strTmepTips += "\r\n";
                strTmepTips += PublicVariable.iniOthers.ReadValue("Public", "00027") + ":"+ str;
            }
            // The tooltip is cleared when remarks are turned off or the address does not exist, so
            // a stale text from an earlier hover does not remain.
            if (isShowRemark && ai.IsExsit)
                this.toolTip1.SetToolTip(tmp as Control, strTmepTips);
            else
                this.toolTip1.SetToolTip(tmp as Control, "");
        }

        private string getPercent(byte value)
        {
            try
            {
                int intTmp = Convert.ToInt32(value);
                // Uses the logarithmic DALI dimming curve 10^((3·v − 3)/253 − 1), rounded to two
                // decimals. For example, v = 254 gives 759/253 = 3, minus 1 = 2, so "100%"; v = 1
                // gives −1, so "0.1%". The decimal separator follows the current culture.
                double doubValue = ((3 * intTmp - 3) / 253.0) - 1;
                double doubTmp = Math.Round(Math.Pow(10, doubValue), 2);
                return doubTmp.ToString() + "%";
            }
            catch
            {
                // Returns an empty string on failure, so the tooltip shows an empty value instead
                // of throwing.
                return "";
            }
        }

        /// <summary>
        /// Clears hover (3) and membership (2) tags on all group and address buttons back to normal
        /// (tag 1), then applies the on images with tag 4 from the status arrays. Buttons with tag
        /// 0 are left empty.
        /// </summary>
        private void SelecetOutputWaysBackState()
        {
            for (int i = 0; i < 16; i++)
            {
                Button tmpGroup = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                // Only the tags 2 and 3 are reset; a group with tag 4 or 0 keeps its image unless
                // the status check below changes it.
                if (Convert.ToInt32(tmpGroup.Image.Tag) == 3 || Convert.ToInt32(tmpGroup.Image.Tag) == 2)
                {
                    tmpGroup.Image =  Image.FromFile(Application.StartupPath + "\\4.png");
                    tmpGroup.Image.Tag = 1;
                }
                if (PublicVariable.DALIGroupStatue[i] == 1 && Convert.ToInt32(tmpGroup.Image.Tag) != 0)
                {
                    tmpGroup.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                    tmpGroup.Image.Tag = 4;
                }
            }
            for (int i = 0; i < 64; i++)
            {
                Button tmpAddress = this.Controls.Find("pnlA" + Convert.ToString(i), true)[0] as Button;
                // A reset address gets its normal image, or a fault image, with lamp winning when
                // both flags are set.
                if (Convert.ToInt32(tmpAddress.Image.Tag) == 3 || Convert.ToInt32(tmpAddress.Image.Tag) == 2)
                {
                    tmpAddress.Image =  Image.FromFile(Application.StartupPath + "\\1.png");
                    DALI.AddressInfo ai = DL.addressinfo[i];
                    if (ai.isBarretterBreak)
                    {
                        tmpAddress.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                    }
                    if (ai.isLampBreak)
                    {
                        tmpAddress.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                    }
                    tmpAddress.Image.Tag = 1;
                }
               
                // Existing addresses whose status is 1 are drawn as on regardless of the reset
                // above.
                if (DL.addressinfo[i].IsExsit)
                {
                    if (PublicVariable.DALIAddressStatue[i] == 1)
                    {
                        tmpAddress.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                        if (DL.addressinfo[i].isBarretterBreak)
                        {
                            tmpAddress.Image =  Image.FromFile(Application.StartupPath + "\\18.png");
                        }
                        if (DL.addressinfo[i].isLampBreak)
                        {
                            tmpAddress.Image =  Image.FromFile(Application.StartupPath + "\\19.png");
                        }
                        tmpAddress.Image.Tag = 4;
                    }

                }
            }
        }
        /// <summary>
        /// Undoes the group highlights set by the address hover, then redraws the current selection
        /// so its markings return.
        /// </summary>
        private void pnlA0_MouseLeave(object sender, EventArgs e)
        {
            for (int i = 0; i < 16; i++)
            {
                Button tmpGroup = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                // Only tag 3 (hover) is reverted here, so membership markings with tag 2 survive
                // until the selection branch below redraws them.
                if (Convert.ToInt32(tmpGroup.Image.Tag) == 3)
                {
                    tmpGroup.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                    tmpGroup.Image.Tag = 1;
                }
                if (PublicVariable.DALIGroupStatue[i] == 1 && Convert.ToInt32(tmpGroup.Image.Tag) != 0)
                {
                    tmpGroup.Image =  Image.FromFile(Application.StartupPath + "\\12.png");
                    tmpGroup.Image.Tag = 4;
                }
            }
            // In group mode, the selected group gets its selected image again; a tag 0 group stays
            // marked empty with tag 0.
            if (isSelectGroup &&  !isSelectDevice)
            {

                Button btnSelectGroup = this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0] as Button;
                if (Convert.ToInt32(btnSelectGroup.Image.Tag) == 0)
                {
                    btnSelectGroup.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    btnSelectGroup.Image.Tag = 0;
                }
                else if (Convert.ToInt32(btnSelectGroup.Image.Tag) == 1)
                {
                    btnSelectGroup.Image =  Image.FromFile(Application.StartupPath + "\\5.png");
                    btnSelectGroup.Image.Tag = 1;
                }
                // The group's status then decides between the on image (tag 4) and the plain
                // selected image (tag 1).
                if (Convert.ToInt32(btnSelectGroup.Image.Tag) != 0)
                {
                    if (PublicVariable.DALIGroupStatue[GroupID] == 1)
                    {
                        btnSelectGroup.Image = Image.FromFile(Application.StartupPath + "\\15.png");
                        btnSelectGroup.Image.Tag = 4;
                    }
                    else
                    {
                        btnSelectGroup.Image =  Image.FromFile(Application.StartupPath + "\\5.png");
                        btnSelectGroup.Image.Tag = 1;

                    }
                }

            }else if(!isSelectGroup && isSelectDevice )
            {
                // In device mode, the selected address is redrawn the same way as in pnlA0_Click.
                Button btnSelectDevice = this.Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0] as Button;
                DALI.AddressInfo ai = DL.addressinfo[Convert.ToInt32(btnSelectDevice.Tag)];
                if (ai.IsExsit)
                {
                    if (ai.isBarretterBreak || ai.isLampBreak)
                    {
                        if (ai.isLampBreak)
                        {
                            btnSelectDevice.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                        }
                        if (ai.isBarretterBreak)
                        {
                            btnSelectDevice.Image =  Image.FromFile(Application.StartupPath + "\\20.png");
                        }
                    }
                    else
                    {
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                            btnSelectDevice.Image = Image.FromFile(Application.StartupPath + "\\2.png");
                    }
                    btnSelectDevice.Image.Tag = 1;

                }
                else
                {
                    btnSelectDevice.Image =  Image.FromFile(Application.StartupPath + "\\6.png");
                    btnSelectDevice.Image.Tag = 0;
                }
                //遍历Dgv
                if (ai.IsExsit)
                {
                    // The groups of the selected address get their member image back (tag 2), or
                    // the member-on image (tag 4) when the group's status is 1. This restores the
                    // membership markings that the hover highlight covered.
                    for (int i = 0; i < 16; i++)
                    {
                        Button btntmp = this.Controls.Find("btnG" + Convert.ToString(i), true)[0] as Button;
                        Button pnlBtn = this.Controls.Find("pnlG" + Convert.ToString(i), true)[0] as Button;
                        bool isExsit = false;
                        if (PublicVariable.groupAddressInfo[i, SelAddressTag] == 1)
                            isExsit = true;
                        if (isExsit)
                        {
                            pnlBtn.Image = Image.FromFile(Application.StartupPath + "\\9.png");
                            pnlBtn.Image.Tag = 2;
                            if (PublicVariable.DALIGroupStatue[i] == 1)
                            {
                                pnlBtn.Image = Image.FromFile(Application.StartupPath + "\\17.png");
                                pnlBtn.Image.Tag = 4;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On hover, highlights every existing address in this group with tag 3 and counts them.
        /// The tooltip shows the group number 1-based, so the group with Tag 0 is shown as 1.
        /// </summary>
        private void pnlG0_MouseHover(object sender, EventArgs e)
        {
            
            
            Button tmp = sender as Button;
            int btnTextInt = Convert.ToInt32(tmp.Tag);
            string strTmepTips = "";
            int isExsit = 0;
                for (int i = 0; i < 64; i++)
                {
                  
                    Button tmpAddress = this.Controls.Find("pnlA" + Convert.ToString(i), true)[0] as Button;
                DALI.AddressInfo ai = DL.addressinfo[i];
                    // Missing addresses are neither highlighted nor counted, even if their
                    // membership entry is set.
                    if (ai.IsExsit)
                    {
                        
                        if (PublicVariable.groupAddressInfo[btnTextInt, i] == 1)
                        {
                            isExsit++;
                            // A fault image replaces the highlight image, and lamp wins when both
                            // flags are set. Tag 3 set here is among the tags that
                            // SelecetOutputWaysBackState resets.
                            tmpAddress.Image =  Image.FromFile(Application.StartupPath + "\\10.png");
                            if(ai.isBarretterBreak)
                            {
                                tmpAddress.Image = Image.FromFile(Application.StartupPath + "\\24.png");
                            }
                            if(ai.isLampBreak)
                            {
                                tmpAddress.Image = Image.FromFile(Application.StartupPath + "\\25.png");
                            }
                            
                            tmpAddress.Image.Tag = 3;
                        }
                    }
                
                }
            // The tooltip text is the group number followed by the member count between ini-file
            // texts; it is cleared when remarks are turned off.
            strTmepTips = strTmepTips + (btnTextInt + 1).ToString() + "(" + PublicVariable.iniOthers.ReadValue("Public", "00021") + isExsit.ToString() + PublicVariable.iniOthers.ReadValue("Public", "00028") +")";
            if (isShowRemark)
                this.toolTip1.SetToolTip(tmp as Control, strTmepTips);
            else
                this.toolTip1.SetToolTip(tmp as Control, "");
        }

    }
}

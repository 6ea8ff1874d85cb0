/*
 * Runs the group-editing part of a form that shows 64 address buttons (pnlA0–pnlA63) and 16 group
 * buttons (pnlG0–pnlG15). An address is dragged onto a group in two steps: pnlG0_MouseDown stores
 * the pressed button in myButton and starts the drag, and pnlG0_DragDrop reads myButton and
 * records membership in PublicVariable.groupAddressInfo[group, address]. iniStatue resets every
 * button and the on/off arrays PublicVariable.DALIAddressStatue and DALIGroupStatue.
 * OutPutClickState toggles and redraws them for the current selection, chosen by
 * isSelectDevice/isSelectGroup with SelAddressTag or GroupID. Each button's Image.Tag holds a
 * state code (0 empty or absent, 1 off, 2 off and in the selected group, 4 on), which later passes
 * read back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvtaLia._5
{
	public partial class FrmGroupEdit : System.Windows.Forms.Form
	{
        //===============================================================
        //功能描述：button拖放事件，将已经选中的地址拖至组上
        //===============================================================
        private void pnlG0_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // myButton is set by pnlG0_MouseDown before DoDragDrop, so a drop with no drag started
            // here does nothing, not even setting the effect.
            if (myButton != null)
            {
                // Only sources whose name contains "pnlA" (address buttons) change membership;
                // other sources, such as a group button, fall through to setting the effect only.
                string name = myButton.Name.ToString();
                if (name.Contains("pnlA"))
                {
                    //将地址按钮转为整数型
                    int intAddress = Convert.ToInt32(myButton.Tag);
                    //将要拖放到的组的控件转为整数型
                    int intSetting = Convert.ToInt32((sender as Button).Tag);

                    //鼠标所拖动的地址
                    if (PublicVariable.groupAddressInfo[intSetting, intAddress] == 0)
                    {
                        // Membership is stored as 1 in the [group, address] cell; a cell already
                        // at 1 (or any non-zero value) is left as it is, so repeating a drop adds
                        // no duplicate.
                        PublicVariable.groupAddressInfo[intSetting, intAddress] = 1;
                    }

                    //选中的地址同时也进行拖
                    for (int i = 0; i < 64; i++)
                    {
                        // Every checked address box is added to the same target group as well, so
                        // one drop can assign many addresses; the dragged address is added even if
                        // its own box is unchecked. Find searches child containers too, and
                        // indexing [0] requires that chbA0–chbA63 all exist, otherwise the empty
                        // result throws.
                        CheckBox cbx = (CheckBox)this.Controls.Find("chbA" + Convert.ToString(i), true)[0];
                        if (cbx.Checked == true)
                        {
                            if (PublicVariable.groupAddressInfo[intSetting, i] == 0)
                            {
                                PublicVariable.groupAddressInfo[intSetting, i] = 1;
                            }
                        }
                    }

                    //设置制定组控件的图片
                    Button pnl;
                    pnl = (Button)this.Controls.Find("pnlG" + Convert.ToString(intSetting), true)[0];
                    // A group still drawn as empty (tag 0, or a null tag, which Convert.ToInt32
                    // turns into 0) is switched to the "has members" image and tag 1. A group
                    // already non-empty keeps its current image, including an on-state one.
                    if (Convert.ToInt32(pnl.Image.Tag) == 0)
                    {
                        // Images are loaded from files next to the executable; a missing file
                        // makes Image.FromFile throw.
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                        pnl.Image.Tag = 1;
                    }

                    //选中组的情况下 应该将选中的地址chb打"✔"
                    if (isSelectGroup == true && isSelectDevice == false)
                    {
                        Button myBtn = (Button)this.Controls.Find("btnA" + Convert.ToString(intAddress), true)[0];
                        if (PublicVariable.groupAddressInfo[GroupID, intAddress] == 1)
                        {
                            if (myBtn.Text == "+")
                            {
                                myBtn.Text = "-";
                            }
                        }
                        for (int i = 0; i < 64; i++)
                        {
                            CheckBox cbx = (CheckBox)this.Controls.Find("chbA" + Convert.ToString(i), true)[0];
                            if (cbx.Checked == true)
                            {
                                myBtn = (Button)this.Controls.Find("btnA" + Convert.ToString(i), true)[0];
                                if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                                {
                                    if (myBtn.Text == "+")
                                    {
                                        myBtn.Text = "-";
                                    }
                                }
                            }
                        }
                    }
                }
                // Copy is reported whenever a drag was started here, whether or not membership
                // changed.
                e.Effect = DragDropEffects.Copy;
            }
        }

        //===============================================================
        //功能描述：所有chb按钮改变事件
        //===============================================================
        private void chbClick_CheckedChanged(object sender, EventArgs e)
        {
            // Tag works as a two-state toggle: 0 becomes 1 and turns output off, and 1 becomes 0
            // and turns output on. Any other tag value is left as it is, and isOutput stays
            // unchanged.
            int intTag = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (intTag == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isOutput = false;
            }
            else if (intTag == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isOutput = true;
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];

            // isCheckChange stays true while the other toolbar handlers run, so if any of them
            // calls back into this method, the reset block is not run a second time. Each tag is
            // set to 0 before its handler is called, so every handler starts from the same tag
            // whichever state it was in.
            if (!isCheckChange)
            {
                isCheckChange = true;
                tsl6.Tag = 0;
                chbFlicker_CheckedChanged(tsl6, null);
                tsl7.Tag = 0;
                chbOther_CheckedChanged(tsl7, null);
                tsl8.Tag = 0;
                tsbDimming_Click(tsl8, null);
                // The colour button is reset only while it is visible.
                if (tslColor.Visible)
                {
                    tslColor.Tag = 0;
                    tslColor_Click(tslColor, null);
                }

                isCheckChange = false;
            }
        }

        //===============================================================
        //功能描述：初始化
        //============================================================
        private void iniStatue(bool isOff)
        {
            // Clearing both selection flags makes OutPutClickState and showDgv do nothing until a
            // new address or group is selected.
            isSelectDevice = false;
            isSelectGroup = false;
            picFlickerA.Visible = false;
            picFlickerG.Visible = false;

            // isOff true draws every address and group as off and sets all status entries to 0;
            // false draws them as on and sets all to 1. Group membership in groupAddressInfo is
            // not touched in either case.
            if (isOff)
            {
                for (int i = 0; i < 64; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    Button btn = (Button)this.Controls.Find("btnA" + Convert.ToString(i), true)[0];

                    DALI.AddressInfo adr = DL.addressinfo[i];

                    // Break flags override the base image in order, so with both flags set the
                    // lamp-break image (19.png) is the one kept. The tag is 1 for every existing
                    // address, regardless of fault.
                    if (adr.IsExsit)
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                        if (adr.isBarretterBreak)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                        }
                        if (adr.isLampBreak)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                        }
                        pnl.Image.Tag = 1;
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }
                    // The +/- buttons are hidden on reset; the drop handler changes their text but
                    // does not show them.
                    btn.Visible = false;

                    PublicVariable.DALIAddressStatue[i] = 0;
                }

                for (int i = 0; i < 16; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                    Button btn = (Button)this.Controls.Find("btnG" + Convert.ToString(i), true)[0];

                    bool isContain = false;
                    // Stops at the first member found. A group with no members is drawn as empty
                    // with tag 0, and OutPutClickState keeps it empty because it checks that tag.
                    for (int j = 0; j < 64; j++)
                    {
                        if (PublicVariable.groupAddressInfo[i, j] == 1)
                        {
                            isContain = true;
                            break;
                        }
                    }
                    if (isContain)
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                        pnl.Image.Tag = 1;
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }

                    btn.Visible = false;

                    PublicVariable.DALIGroupStatue[i] = 0;
                }
            }
            else
            {
                for (int i = 0; i < 64; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    Button btn = (Button)this.Controls.Find("btnA" + Convert.ToString(i), true)[0];

                    DALI.AddressInfo adr = DL.addressinfo[i];

                    if (adr.IsExsit)
                    {
                        // Same break-flag override order as the off branch, but starting from the
                        // on image, so a faulty address looks the same whether on or off.
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                        if (adr.isBarretterBreak)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                        }
                        if (adr.isLampBreak)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                        }
                        pnl.Image.Tag = 1;
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }
                    btn.Visible = false;

                    // Every address is marked on, including absent ones, so their status is 1 even
                    // though they are drawn as empty.
                    PublicVariable.DALIAddressStatue[i] = 1;
                }

                for (int i = 0; i < 16; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                    Button btn = (Button)this.Controls.Find("btnG" + Convert.ToString(i), true)[0];

                    bool isContain = false;
                    for (int j = 0; j < 64; j++)
                    {
                        if (PublicVariable.groupAddressInfo[i, j] == 1)
                        {
                            isContain = true;
                            break;
                        }
                    }
                    if (isContain)
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                        pnl.Image.Tag = 1;
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }

                    btn.Visible = false;

                    PublicVariable.DALIGroupStatue[i] = 1;
                }
            }
        }

        //===============================================================
        //功能描述：用于在相关选中下的输出效果展示
        //===============================================================
        private void OutPutClickState()
        {
            // No toggling or redraw happens while flicker mode is active.
            if (isFlicker)
                return;

            //选中地址的情况下
            if (isSelectDevice == true && isSelectGroup == false)
            {
                //点击对应板块的按钮切换状态
                if (DL.addressinfo[SelAddressTag].IsExsit)
                {
                    // Only an existing address is toggled, and only when output mode or
                    // isCloseOthers is set. Otherwise the redraw below still runs and shows the
                    // current states. Group status is not changed here, so switching one member
                    // address leaves its group's status as it was.
                    if (isOutput == true||isCloseOthers==true)
                    {
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                            PublicVariable.DALIAddressStatue[SelAddressTag] = 1;
                        else
                            PublicVariable.DALIAddressStatue[SelAddressTag] = 0;
                   }
                }

                for (int i = 0; i < 64; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];

                    DALI.AddressInfo adr = DL.addressinfo[i];

                    // Tag 4 marks an existing address that is on and 1 one that is off; an absent
                    // address gets tag 0 whatever its status.
                    if (PublicVariable.DALIAddressStatue[i] == 1)
                    {
                        if (adr.IsExsit)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                            if (adr.isBarretterBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (adr.isLampBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            pnl.Image.Tag = 4;
                        }
                        else
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                            pnl.Image.Tag = 0;
                        }
                    }
                    else
                    {
                        if (adr.IsExsit)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                            if (adr.isBarretterBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (adr.isLampBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            pnl.Image.Tag = 1;
                        }
                        else
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                            pnl.Image.Tag = 0;
                        }
                    }
                }

                for (int i = 0; i < 16; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                    // A group's empty/non-empty state comes only from its current tag, set by
                    // iniStatue or a drop, so an empty group stays empty here. Non-empty groups
                    // are drawn from DALIGroupStatue (on: tag 4, off: tag 1).
                    if (Convert.ToInt32(pnl.Image.Tag) != 0)
                    {
                        if (PublicVariable.DALIGroupStatue[i] == 1)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                            pnl.Image.Tag = 4;
                        }
                        else
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            pnl.Image.Tag = 1;
                        }
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }
                }
                
                //对于当前的地址单独进行选中标记
                Button btnAdd = (Button)this.Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0];

                DALI.AddressInfo address = DL.addressinfo[SelAddressTag];
                if (address.IsExsit)
                {
                    if (PublicVariable.DALIAddressStatue[SelAddressTag] == 1)
                    {
                        btnAdd.Image = Image.FromFile(Application.StartupPath + "\\14.png");
                        if (address.isBarretterBreak)
                        {
                            btnAdd.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                        }
                        if (address.isLampBreak)
                        {
                            btnAdd.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                        }
                    }
                    else
                    {
                        // In this off branch the barretter-break check comes last, so with both
                        // flags set 20.png is shown, whereas the on branch above ends on 21.png.
                        if (address.isBarretterBreak || address.isLampBreak)
                        {
                            if (address.isLampBreak)
                            {
                                btnAdd.Image = Image.FromFile(Application.StartupPath + "\\21.png");
                            }
                            if (address.isBarretterBreak)
                            {
                                btnAdd.Image = Image.FromFile(Application.StartupPath + "\\20.png");
                            }
                        }
                        else
                        {
                            btnAdd.Image = Image.FromFile(Application.StartupPath + "\\2.png");
                        }
                    }
                }
                else
                {
                    btnAdd.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    btnAdd.Image.Tag = 0;
                }
            }
            //选中组的情况下
            else if (isSelectGroup == true && isSelectDevice == false)
            {
                Button pnlGroup = (Button)this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];

                //点击开关对应组的状态
                if (isOutput == true ||isCloseOthers==true)
                {
                    if (PublicVariable.DALIGroupStatue[GroupID] == 0)
                    {
                        for (int i = 0; i < 64; i++)
                        {
                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                PublicVariable.DALIAddressStatue[i] = 1;
                            }
                        }
                        PublicVariable.DALIGroupStatue[GroupID] = 1;
                    }
                    else
                    {
                        for (int i = 0; i < 64; i++)
                        {
                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                PublicVariable.DALIAddressStatue[i] = 0;
                            }
                        }
                        PublicVariable.DALIGroupStatue[GroupID] = 0;
                    }
                }

                for (int i = 0; i < 64; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];

                    DALI.AddressInfo adr = DL.addressinfo[i];

                    if (adr.IsExsit)
                    {
                        if (PublicVariable.DALIAddressStatue[i] == 1)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\13.png");
                            if (adr.isBarretterBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (adr.isLampBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            pnl.Image.Tag = 4;

                            // Members of the selected group get their own images and override the
                            // plain on/off ones: tag 4 when on, tag 2 when off. Non-members keep 4
                            // or 1.
                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\16.png");
                                if (adr.isBarretterBreak)
                                {
                                    pnl.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                                }
                                if (adr.isLampBreak)
                                {
                                    pnl.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                                }
                                pnl.Image.Tag = 4;
                            }
                        }
                        else
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\1.png");
                            if (adr.isBarretterBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\18.png");
                            }
                            if (adr.isLampBreak)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\19.png");
                            }
                            pnl.Image.Tag = 1;

                            if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                            {
                                pnl.Image = Image.FromFile(Application.StartupPath + "\\8.png");
                                if (adr.isBarretterBreak)
                                {
                                    pnl.Image = Image.FromFile(Application.StartupPath + "\\22.png");
                                }
                                if (adr.isLampBreak)
                                {
                                    pnl.Image = Image.FromFile(Application.StartupPath + "\\23.png");
                                }
                                pnl.Image.Tag = 2;
                            }
                        }
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }
                }
                            
                //更新组的显示状态
                for (int i = 0; i < 16; i++)
                {
                    Button pnl = (Button)this.Controls.Find("pnlG" + Convert.ToString(i), true)[0];
                    if (Convert.ToInt32(pnl.Image.Tag) != 0)
                    {
                        if (PublicVariable.DALIGroupStatue[i] == 1)
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\12.png");
                            pnl.Image.Tag = 4;
                        }
                        else
                        {
                            pnl.Image = Image.FromFile(Application.StartupPath + "\\4.png");
                            pnl.Image.Tag = 1;
                        }
                    }
                    else
                    {
                        pnl.Image = Image.FromFile(Application.StartupPath + "\\3.png");
                        pnl.Image.Tag = 0;
                    }
                }

                // Reads the tag just set by the loop for this same button: tag 4 or 1 means
                // non-empty, and 0 means empty. The highlight images keep those tag values.
                if (Convert.ToInt32(pnlGroup.Image.Tag) != 0)
                {
                    if (PublicVariable.DALIGroupStatue[GroupID] == 1)
                    {
                        pnlGroup.Image = Image.FromFile(Application.StartupPath + "\\15.png");
                        pnlGroup.Image.Tag = 4;
                    }
                    else
                    {
                        pnlGroup.Image = Image.FromFile(Application.StartupPath + "\\5.png");
                        pnlGroup.Image.Tag = 1;
                    }
                }
                else
                {
                    pnlGroup.Image = Image.FromFile(Application.StartupPath + "\\6.png");
                    pnlGroup.Image.Tag = 0;
                }
            }
        }

        //===============================================================
        //功能描述：拖动button的事件
        //===============================================================
        private void pnlG0_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // While locked, a message from the ini file (section strSection, key "00004") is shown
            // and no drag starts.
            if (isLock)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                return;
            }

            if (isDrag)
            {
                Button btn = (Button)sender;
                if (btn == null)
                    return;

                // myButton must be set before DoDragDrop, because that call blocks until the drop
                // finishes and pnlG0_DragDrop reads myButton during it. The field is not cleared
                // afterwards.
                myButton = btn;
                ((Button)sender).DoDragDrop(btn, DragDropEffects.Copy);
            }
        }

        //===============================================================
        //功能描述：显示地址包含或组包含的信息
        //===============================================================
        private void showDgv()
        {
            // Rows are cleared and the grid shown before the selection is checked, so with neither
            // an address nor a group selected the grid is shown empty and the header text is left
            // unchanged.
            dgvState.Rows.Clear();
            dgvState.Visible = true;

            //地址处于选中状态
            if (isSelectDevice == true && isSelectGroup == false)
            {
                // Groups are listed 1-based: an address in groups 0 and 3 produces rows "G1" and
                // "G4", and a header of the ini text followed by "/2".
                for (int i = 0; i < 16; i++)
                {
                    //选中的 地址分配在哪些组
                    if (PublicVariable.groupAddressInfo[i, SelAddressTag] == 1)
                    {
                        string a = "G";
                        a += (i + 1).ToString();
                        object[] row = { a };
                        dgvState.Rows.Add(row);
                    }
                }
                cl1.HeaderText = PublicVariable.iniOthers.ReadValue("Public", "00033") + "/" + dgvState.RowCount.ToString();
            }

            //组处于选中状态
            else if (isSelectGroup == true && isSelectDevice == false)
            {
                // Addresses are listed 0-based, so address 0 appears as "A0", unlike the 1-based
                // group labels above.
                for (int i = 0; i < 64; i++)
                {
                    //选中组 分配有哪些地址
                    if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                    {
                        string a = "A";
                        a += i.ToString();
                        object[] row = { a };
                        dgvState.Rows.Add(row);
                    }
                }
                // The header text is the ini text "00034" from section "Public", followed by "/"
                // and the grid's row count.
                cl1.HeaderText = PublicVariable.iniOthers.ReadValue("Public", "00034") + "/" + dgvState.RowCount.ToString();
            }
        }
	}
}

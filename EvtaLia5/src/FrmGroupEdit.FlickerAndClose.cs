/*
 * Flashes the selected DALI address or group from a timer and manages the form's toolbar toggles,
 * which switch one another off. timerFlicker_Tick calls twinkleForUSB for whichever single address
 * or group is selected. That method alternates a max and a min level on each call, paints a
 * random-colored frame over the selected button, and sends one text command through
 * DL._ptrGroupDataTransfer. When the flicker toggle tsl6 is off or isStopFlicker is set, the same
 * method instead restores the button images from the stored on/off status and sends the matching
 * level. The toggle handlers share isCheckChange, so switching one toggle passes the others
 * through their own handlers without looping back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceCommon;
using EIBA.Interop.Falcon;

namespace EvtaLia._5
{
    public partial class FrmGroupEdit : Form
    {
        /// <summary>
        /// Builds and sends one level command for the target given by type and address; the timer
        /// passes 1 with an address or 2 with a group ID. The value starts as "254" and is settled
        /// along one of three paths: a stop path when tsl6.Tag is 1 or isStopFlicker is set, a
        /// switch-over path when the selection moved mid-flash, or the normal flash path that
        /// paints the frame. isStopTimer is set only after the command has gone out.
        /// </summary>
        private void twinkleForUSB(byte type, byte address)
        {
            // Every step, the send included, sits in this try; any exception, such as Find
            // returning no control so [0] throws, ends the call silently with nothing sent.
            try
            {
                string value = "254";
                // Only one of isSelectDevice or isSelectGroup may be true for a level to be picked
                // here; with both or neither set, value stays "254".
                if (isSelectDevice && !isSelectGroup)
                {
                    // The per-address flash state flips on each call: 0 picks the cbMax level and
                    // stores 1, and 1 picks cbMin and stores 0, so successive ticks send max, min,
                    // max. Any other stored value leaves "254".
                    if (PublicVariable.LampFlickerStatue[address] == 0)
                    {
                        value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                        PublicVariable.LampFlickerStatue[address] = 1;
                    }
                    else if (PublicVariable.LampFlickerStatue[address] == 1)
                    {
                        value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                        PublicVariable.LampFlickerStatue[address] = 0;
                    }
                }
                else if (isSelectGroup && !isSelectDevice)
                {
                    // Groups keep their own flip state in GroupFlickerStatue, indexed by group ID
                    // and separate from the per-address array, with the same 0/1 alternation.
                    if (PublicVariable.GroupFlickerStatue[address] == 0)
                    {
                        value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                        PublicVariable.GroupFlickerStatue[address] = 1;

                    }
                    else if (PublicVariable.GroupFlickerStatue[address] == 1)
                    {
                        value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                        PublicVariable.GroupFlickerStatue[address] = 0;
                    }
                }
                // A tsl6.Tag of 1 means the flicker toggle is off, because
                // chbFlicker_CheckedChanged sets 1 when isFlicker becomes false. In that case, or
                // when isStopFlicker is set, the flash ends: both frames are hidden, the target's
                // images are restored, and the level picked above is replaced by the one that
                // matches the stored status.
                if (Convert.ToInt32(tsl6.Tag) == 1 || isStopFlicker)
                {
                    picFlickerA.Visible = false;
                    picFlickerG.Visible = false;
                    // Only the toggle-off case disables the timer; with isStopFlicker alone the
                    // timer keeps running, and isStopTimer, set at the end, makes later ticks do
                    // nothing.
                    if (Convert.ToInt32(tsl6.Tag) == 1) timerFlicker.Enabled = false;
                    if (isSelectDevice && !isSelectGroup)
                    {
                        // The address button is looked up by the name "pnlA" plus the address,
                        // searching child controls recursively; this path uses SelAddressTag, not
                        // the address parameter.
                        Button dd = (Button)this.Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0];
                        DALI.AddressInfo a = DL.addressinfo[SelAddressTag];
                        // A DALIAddressStatue of 1 restores the cbMax level and 0 the cbMin level,
                        // so the last command leaves the lamp at the level its stored status
                        // names.
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 1)
                        {
                            value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                        }
                        else if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                        {
                            value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                        }
                        // The base picture is set first, then isBarretterBreak and isLampBreak
                        // overwrite it in that order, so the lamp-break image wins when both flags
                        // are set. An address whose IsExsit is false is left untouched. Image.Tag
                        // records the state for later checks: 4 with status 1 and 1 with status 0.
                        if (PublicVariable.DALIAddressStatue[SelAddressTag] == 1)
                        {
                            if (a.IsExsit)
                            {
                                dd.Image = Image.FromFile(Application.StartupPath + @"\14.png");
                                if (a.isBarretterBreak)
                                {
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\20.png");
                                }
                                if (a.isLampBreak)
                                {
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\21.png");
                                }
                                dd.Image.Tag = 4;
                            }
                        }
                        else if (PublicVariable.DALIAddressStatue[SelAddressTag] == 0)
                        {
                            if (a.IsExsit)
                            {
                                dd.Image = Image.FromFile(Application.StartupPath + @"\2.png");
                                if (a.isBarretterBreak)
                                {
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\20.png");
                                }
                                if (a.isLampBreak)
                                {
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\21.png");
                                }
                                dd.Image.Tag = 1;
                            }
                        }
                    }
                    else if (isSelectGroup && !isSelectDevice)
                    {
                        // In a group restore, the group button and every existing member address
                        // follow DALIGroupStatue[GroupID].
                        Button dg = (Button)this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];
                        if (PublicVariable.DALIGroupStatue[GroupID] == 1)
                        {
                            value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                        }
                        else if (PublicVariable.DALIGroupStatue[GroupID] == 0)
                        {
                            value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                        }
                        if (PublicVariable.DALIGroupStatue[GroupID] == 1)
                        {
                            dg.Image = Image.FromFile(Application.StartupPath + @"\15.png");
                            dg.Image.Tag = 4;
                            // Membership is groupAddressInfo[GroupID, i] equal to 1. Members also
                            // get DALIAddressStatue set to match the group, so the per-address
                            // status agrees with the group afterwards. Addresses that don't exist
                            // or aren't members are left alone.
                            for (int i = 0; i < 64; i++)
                            {
                                DALI.AddressInfo a = DL.addressinfo[i];
                                if (a.IsExsit)
                                {
                                    Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                                    if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                                    {
                                        PublicVariable.DALIAddressStatue[i] = 1;
                                        da.Image = Image.FromFile(Application.StartupPath + @"\16.png");
                                        if (a.isBarretterBreak)
                                        {
                                            da.Image = Image.FromFile(Application.StartupPath + @"\22.png");
                                        }
                                        if (a.isLampBreak)
                                        {
                                            da.Image = Image.FromFile(Application.StartupPath + @"\23.png");
                                        }
                                        da.Image.Tag = 4;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any group status other than 1 lands here, 0 included; member images
                            // get Tag 2 here rather than the 1 used for a single address.
                            dg.Image = Image.FromFile(Application.StartupPath + @"\5.png");
                            dg.Image.Tag = 1;
                            for (int i = 0; i < 64; i++)
                            {
                                DALI.AddressInfo a = DL.addressinfo[i];
                                if (a.IsExsit)
                                {
                                    Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                                    if (PublicVariable.groupAddressInfo[GroupID, i] == 1)
                                    {
                                        PublicVariable.DALIAddressStatue[i] = 0;
                                        da.Image = Image.FromFile(Application.StartupPath + @"\8.png");
                                        if (a.isBarretterBreak)
                                        {
                                            da.Image = Image.FromFile(Application.StartupPath + @"\22.png");
                                        }
                                        if (a.isLampBreak)
                                        {
                                            da.Image = Image.FromFile(Application.StartupPath + @"\23.png");
                                        }
                                        da.Image.Tag = 2;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // isChangedAddresWhenFlicker means the selection moved while flashing. This
                    // call then restores the previous target instead of flashing: type and address
                    // are overwritten with it, so the command goes to the old target. The new
                    // selection takes the flash path from the next tick on, because the flag is
                    // cleared below.
                    if (isChangedAddresWhenFlicker)
                    {
                        // isSelDeviceOrGroupBeforClick 1 means the old target was an address and 2
                        // a group. With any other value, only the isCloseOthers check below
                        // applies, and the toggled level goes to the current target.
                        if (isSelDeviceOrGroupBeforClick == 1)
                        {
                            type = 1;
                            // SelAddressBeforFlicker must fit a byte; Convert.ToByte throws
                            // OverflowException above 255, and the outer catch then drops the
                            // whole command.
                            address = Convert.ToByte(SelAddressBeforFlicker);
                            Button dd = (Button)this.Controls.Find("pnlA" + Convert.ToString(SelAddressBeforFlicker), true)[0];
                            DALI.AddressInfo a = DL.addressinfo[SelAddressBeforFlicker];
                            if (PublicVariable.DALIAddressStatue[SelAddressBeforFlicker] == 1)
                            {
                                value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                            }
                            else if (PublicVariable.DALIAddressStatue[SelAddressBeforFlicker] == 0)
                            {
                                value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                            }
                            if (PublicVariable.DALIAddressStatue[SelAddressBeforFlicker] == 1)
                            {
                                if (a.IsExsit)
                                {
                                    // The old address gets different base pictures from those on
                                    // the stop path, but the same fault-flag order and Tag values,
                                    // 4 for status 1 and 1 for status 0.
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\13.png");

                                    if (a.isBarretterBreak)
                                    {
                                        dd.Image = Image.FromFile(Application.StartupPath + @"\20.png");
                                    }
                                    if (a.isLampBreak)
                                    {
                                        dd.Image = Image.FromFile(Application.StartupPath + @"\21.png");
                                    }
                                    dd.Image.Tag = 4;
                                }
                            }
                            else if (PublicVariable.DALIAddressStatue[SelAddressBeforFlicker] == 0)
                            {
                                if (a.IsExsit)
                                {
                                    dd.Image = Image.FromFile(Application.StartupPath + @"\1.png");
                                    if (a.isBarretterBreak)
                                    {
                                        dd.Image = Image.FromFile(Application.StartupPath + @"\20.png");
                                    }
                                    if (a.isLampBreak)
                                    {
                                        dd.Image = Image.FromFile(Application.StartupPath + @"\21.png");
                                    }
                                    dd.Image.Tag = 1;
                                }
                            }
                        }
                        else if (isSelDeviceOrGroupBeforClick == 2)
                        {
                            type = 2;
                            address = Convert.ToByte(SelAddressBeforFlicker);
                            // For a group, SelAddressBeforFlicker holds a group ID, because
                            // timerFlicker_Tick stores GroupID there after each group tick.
                            Button dg = (Button)this.Controls.Find("pnlG" + Convert.ToString(SelAddressBeforFlicker), true)[0];
                            if (PublicVariable.DALIGroupStatue[SelAddressBeforFlicker] == 1)
                            {
                                value = GetLevelForPercent(cbMax.SelectedIndex, DL.bytCurrentDeviceType);
                            }
                            else if (PublicVariable.DALIGroupStatue[SelAddressBeforFlicker] == 0)
                            {
                                value = GetLevelForPercent(cbMin.SelectedIndex, DL.bytCurrentDeviceType);
                            }
                            if (PublicVariable.DALIGroupStatue[SelAddressBeforFlicker] == 1)
                            {
                                dg.Image = Image.FromFile(Application.StartupPath + @"\12.png");
                                dg.Image.Tag = 4;
                                for (int i = 0; i < 64; i++)
                                {
                                    DALI.AddressInfo a = DL.addressinfo[i];
                                    if (a.IsExsit)
                                    {
                                        Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                                        // Membership and status sync work as in the stop path, but
                                        // the group is indexed by SelAddressBeforFlicker rather
                                        // than GroupID.
                                        if (PublicVariable.groupAddressInfo[SelAddressBeforFlicker, i] == 1)
                                        {
                                            PublicVariable.DALIAddressStatue[i] = 1;
                                            da.Image = Image.FromFile(Application.StartupPath + @"\13.png");
                                            if (a.isBarretterBreak)
                                            {
                                                da.Image = Image.FromFile(Application.StartupPath + @"\22.png");
                                            }
                                            if (a.isLampBreak)
                                            {
                                                da.Image = Image.FromFile(Application.StartupPath + @"\23.png");
                                            }
                                            da.Image.Tag = 4;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The off-state restore for the old group runs only when its
                                // button image Tag isn't 0; otherwise its images stay as they are
                                // and only the level is sent.
                                if (Convert.ToInt32(dg.Image.Tag) != 0)
                                {
                                    dg.Image = Image.FromFile(Application.StartupPath + @"\4.png");
                                    dg.Image.Tag = 1;
                                    for (int i = 0; i < 64; i++)
                                    {
                                        DALI.AddressInfo a = DL.addressinfo[i];
                                        if (a.IsExsit)
                                        {
                                            Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                                            if (PublicVariable.groupAddressInfo[SelAddressBeforFlicker, i] == 1)
                                            {
                                                PublicVariable.DALIAddressStatue[i] = 0;
                                                da.Image = Image.FromFile(Application.StartupPath + @"\1.png");
                                                if (a.isBarretterBreak)
                                                {
                                                    da.Image = Image.FromFile(Application.StartupPath + @"\22.png");
                                                }
                                                if (a.isLampBreak)
                                                {
                                                    da.Image = Image.FromFile(Application.StartupPath + @"\23.png");
                                                }
                                                da.Image.Tag = 2;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // With isCloseOthers on, the old target is sent level "0" instead of its
                        // stored level; this happens only on the switch-over call.
                        if (isCloseOthers)
                        {
                            value = "0";
                        }
                        // Cleared so that the following ticks take the flash path.
                        isChangedAddresWhenFlicker = false;
                    }
                    else
                    {
                        // Flash path: a PictureBox is moved 3 pixels above and left of the
                        // selected button, and a thick border is painted on it in a new random
                        // color on each tick. These defaults paint on picFlickerA wherever it
                        // stands when neither a single address nor a single group is selected.
                        Graphics g = picFlickerA.CreateGraphics();
                        Point pp = new Point(1000, 1000);
                        // X+Width+5 and Y+Height+5 serve as the width and height, so with X and Y
                        // at 0 the rectangle is 5 pixels larger than the client area each way.
                        Rectangle r = new Rectangle(picFlickerA.ClientRectangle.X, picFlickerA.ClientRectangle.Y,
                        picFlickerA.ClientRectangle.X + picFlickerA.ClientRectangle.Width + 5,
                        picFlickerA.ClientRectangle.Y + picFlickerA.ClientRectangle.Height + 5);

                        if (isSelectDevice && !isSelectGroup)
                        {
                            Button dd = (Button)this.Controls.Find("pnlA" + Convert.ToString(SelAddressTag), true)[0];
                            // Only one of the two frames is visible at a time; the other is
                            // hidden, so the frame follows the kind of selection.
                            pp = new Point(dd.Location.X - 3, dd.Location.Y - 3);
                            picFlickerG.Visible = false;
                            picFlickerA.Visible = true;
                            picFlickerA.Location = pp;
                            g = picFlickerA.CreateGraphics();
                            r = new Rectangle(picFlickerA.ClientRectangle.X, picFlickerA.ClientRectangle.Y,
                            picFlickerA.ClientRectangle.X + picFlickerA.ClientRectangle.Width + 5,
                            picFlickerA.ClientRectangle.Y + picFlickerA.ClientRectangle.Height + 5);
                        }
                        else if (!isSelectDevice && isSelectGroup)
                        {
                            Button dg = (Button)this.Controls.Find("pnlG" + Convert.ToString(GroupID), true)[0];
                            pp = new Point(dg.Location.X - 3, dg.Location.Y - 3);
                            picFlickerA.Visible = false;
                            picFlickerG.Visible = true;
                            picFlickerG.Location = pp;
                            g = picFlickerG.CreateGraphics();
                            r = new Rectangle(picFlickerG.ClientRectangle.X, picFlickerG.ClientRectangle.Y,
                            picFlickerG.ClientRectangle.X + picFlickerG.ClientRectangle.Width + 5,
                            picFlickerG.ClientRectangle.Y + picFlickerG.ClientRectangle.Height + 5);
                        }
                        // The pen is 75 pixels wide, so the outline covers a broad band around the
                        // picture's edge in the color from GetRandomColor.
                        Pen p = new Pen(GetRandomColor(), 75);
                        g.DrawRectangle(p, r);

                    }
                }
                // The command is space-separated text. type, address and value are its only
                // variable fields, and value is already decimal text: from GetLevelForPercent, the
                // default "254", or "0".
                string ss_Flicker = "0 13 255 255 " + type.ToString() + " " + address.ToString() + " 1 " + value + " 0 0 0 0 0 0";
                // Queued through DL._ptrGroupDataTransfer with Priority.Low, together with
                // DL.Requeststring, 6 and false as given.
                DL._ptrGroupDataTransfer.Write(DL.Requeststring, Priority.Low, 6, false, ss_Flicker);
                // isStopTimer is set after the send, so the stop command still goes out on this
                // call, and timerFlicker_Tick skips every later tick.
                if (isStopFlicker)
                {
                    isStopTimer = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Makes the frame color from two Random instances seeded from DateTime.Now.Ticks, with a
        /// short wait between them. Red comes from the first instance and green from the second,
        /// each 0 to 255. Blue tops the sum up to 400, clamped to the range 0 to 255.
        /// </summary>
        public Color GetRandomColor()
        {
            // Casting the tick count to int keeps only its low 32 bits, so the seed can be
            // negative, which Random accepts.
            Random RandomNum_First = new Random((int)DateTime.Now.Ticks);
            //延时，使两次Random的种子不同
            PublicFunction.TimeBetwnNext(RandomNum_First.Next(50));

            Random RandomNum_Sencond = new Random((int)DateTime.Now.Ticks);

            //构造 R、G、B 三个分量的值
            int int_Red = RandomNum_First.Next(256);
            int int_Green = RandomNum_Sencond.Next(256);
            // Examples: R 100 and G 50 give blue 250; R 50 and G 60 give 290, clamped to 255; R
            // 250 and G 200 sum to over 400, so blue is 0.
            int int_Blue = (int_Red + int_Green > 400) ? 0 : 400 - int_Red - int_Green;
            int_Blue = (int_Blue > 255) ? 255 : int_Blue;
            //构造颜色的定值
            return Color.FromArgb(int_Red, int_Green, int_Blue);
        }
        /// <summary>
        /// Does nothing while isOpen is true. Otherwise it passes tslcbAll's selected index, as
        /// decimal text, together with DeviceIndex to DeviceInfo.UpdataDALIPersonIndex; with
        /// nothing selected the text is "-1".
        /// </summary>
        private void tscbOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isOpen) return;
            string OutputModel = "";
            OutputModel = tslcbAll.SelectedIndex.ToString();
            if (DeviceInfo.UpdataDALIPersonIndex(OutputModel, DeviceIndex))
            {
            }
        }



        /// <summary>
        /// Flips the flicker toggle, where Tag 0 means on. A Tag of 0 becomes 1 with isFlicker
        /// false, and 1 becomes 0 with isFlicker true; the button image is then taken from imgs at
        /// the new Tag index. Other handlers switch flicker off by setting Tag to 0 and calling
        /// this.
        /// </summary>
        private void chbFlicker_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            int iCheck = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (iCheck == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isFlicker = false;
            }
            else if (iCheck == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isFlicker = true;
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];

            //取消另外几个checkbox的选择
            if (!isCheckChange)
            {
                // isCheckChange marks a cascade in progress. Each handler called here sees it set
                // and skips its own cascade, so the handlers can't call one another in a loop. The
                // other toggles get Tag 0 first, which in the handlers of this file flips them to
                // 1, the off state.
                isCheckChange = true;
                tsl5.Tag = 0;
                chbClick_CheckedChanged(tsl5, null);
                tsl7.Tag = 0;
                chbOther_CheckedChanged(tsl7, null);
                tsl8.Tag = 0;
                tsbDimming_Click(tsl8, null);
                // tslColor takes part in the cascade only while it is visible.
                if (tslColor.Visible)
                {
                    tslColor.Tag = 0;
                    tslColor_Click(tslColor, null);
                }
                isCheckChange = false;
            }

            // Turning flicker off records the current target in SelAddressBeforFlicker. The timer
            // is left running, so if isStopTimer is false the next tick's twinkleForUSB sees
            // tsl6.Tag 1, restores the target and disables the timer.
            if (Convert.ToInt32(tsl6.Tag) == 1)
            {
                if (isSelectDevice && !isSelectGroup)
                {
                    SelAddressBeforFlicker = SelAddressTag;
                }
                else if (isSelectGroup && !isSelectDevice)
                {
                    SelAddressBeforFlicker = GroupID;
                }
            }
            else
            {
                // Turning flicker on enables the timer with isStopFlicker cleared but isStopTimer
                // set; timerFlicker_Tick skips twinkleForUSB for as long as isStopTimer stays
                // true.
                isStopTimer = true;
                isStopFlicker = false;
                timerFlicker.Enabled = true;
            }


            // ReFlicker mirrors the new state of the toggle: true when flicker is on, which is Tag
            // 0.
            if (Convert.ToInt32(tsl6.Tag) == 0) ReFlicker = true; else ReFlicker = false;
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Each tick flashes the single selected address (type 1) or group (type 2), then stores
        /// that target in SelAddressBeforFlicker. The store comes after the call, so during
        /// twinkleForUSB the field still names the previous tick's target, which is what its
        /// switch-over path restores. Nothing happens while isStopTimer is true, or when both or
        /// neither selection flags are set.
        /// </summary>
        private void timerFlicker_Tick(object sender, EventArgs e)
        {
            if (!isStopTimer)
            {
                if (isSelectDevice && !isSelectGroup)
                {
                    twinkleForUSB(1, Convert.ToByte(SelAddressTag));
                    SelAddressBeforFlicker = SelAddressTag;
                }
                else if (isSelectGroup && !isSelectDevice)
                {
                    twinkleForUSB(2, Convert.ToByte(GroupID));
                    SelAddressBeforFlicker = GroupID;
                }
            }
        }



        /// <summary>
        /// Toggles close-others mode, where Tag 0 means on with isCloseOthers true: a Tag of 0
        /// becomes 1 (off) and 1 becomes 0 (on). While it is on, twinkleForUSB sends level "0" to
        /// the previous target on a switch-over.
        /// </summary>
        private void chbOther_CheckedChanged(object sender, EventArgs e)
        {
            int iCheck = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (iCheck == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isCloseOthers = false;
            }
            else if (iCheck == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isCloseOthers = true;
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];

            //取消另外几个checkbox的选择
            if (!isCheckChange)
            {
                // Outside a cascade this switches off the other toggles, flicker included, whether
                // this one was just turned on or off; tsl8 and tslColor pass through the dimming
                // and color handlers.
                isCheckChange = true;
                tsl5.Tag = 0;
                chbClick_CheckedChanged(tsl5, null);
                tsl6.Tag = 0;
                chbFlicker_CheckedChanged(tsl6, null);
                tsl8.Tag = 0;
                tsbDimming_Click(tsl8, null);
                if (tslColor.Visible)
                {
                    tslColor.Tag = 0;
                    tslColor_Click(tslColor, null);
                }
                isCheckChange = false;
            }
        }

        /// <summary>
        /// Turns a combo index into the level text that twinkleForUSB sends. Device types 21 and
        /// above send the index itself. Below that, the index is read as a percent and scaled to
        /// 0..255 by integer division to pick an ArayDALIPercent entry: 50 gives 50*255/100 = 127,
        /// and 100 gives 255. Any exception keeps "254", for example index -1 with nothing
        /// selected, which gives -255/100 = -2.
        /// </summary>
        private string GetLevelForPercent(int SelectIndex, byte bytDeviceType)
        {
            string value = "254";
            if (bytDeviceType >= 21)
            {
                value = SelectIndex.ToString();
            }
            else
            {
                try
                {
                    value = PublicVariable.ArayDALIPercent[SelectIndex * 255 / 100].ToString();
                }
                catch { }
            }
            return value;
        }



        private void tsm1_Click(object sender, EventArgs e)
        {
            // Checks the box of every address whose IsExsit is true; boxes of other addresses keep
            // their current state.
            for (int i = 0; i < 64; i++)
            {
                // Each of the 64 boxes is found by the name "chbA" plus the index through a
                // recursive Find; [0] throws if no such control exists.
                CheckBox ch = (CheckBox)this.Controls.Find("chbA" + Convert.ToString(i), true)[0];
                DALI.AddressInfo a = DL.addressinfo[i];
                if (a.IsExsit)
                {
                    ch.Checked = true;
                }
            }
        }

        /// <summary>
        /// Clears all 64 address check boxes, whether or not the address exists.
        /// </summary>
        private void tsm2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 64; i++)
            {
                CheckBox ch = (CheckBox)this.Controls.Find("chbA" + Convert.ToString(i), true)[0];
                ch.Checked = false;
            }
        }

        /// <summary>
        /// If flicker is still on (Tag 0) when the form closes, its handler runs once. That flips
        /// flicker off, switches the other toggles off and records the current target; the timer
        /// itself is not disabled here.
        /// </summary>
        private void FrmGroupEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Convert.ToInt32(tsl6.Tag) == 0)
            {
                chbFlicker_CheckedChanged(tsl6, null);
            }
        }

        /// <summary>
        /// Toggles the level display. It shares isChooseDimming with tslColor_Click and uses the
        /// same Tag convention, 0 for on. Switching off hides all 64 percent labels. Switching on
        /// resets every stored address and group status to 0, shows each existing address's
        /// percent, plus color text for DALI4-range device types, and redraws its button with the
        /// base or a fault image.
        /// </summary>
        private void tsbDimming_Click(object sender, EventArgs e)
        {

            int iCheck = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (iCheck == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isChooseDimming = false;
                for (int i = 0; i < 64; i++)
                {
                    Label dt = (Label)this.Controls.Find("lbPercent" + Convert.ToString(i), true)[0];
                    dt.Visible = false;
                }


            }
            else if (iCheck == 1)
            {
                // Clearing both status arrays makes any later restore in twinkleForUSB treat every
                // address and group as status 0, the cbMin level.
                for (int n = 0; n < PublicVariable.DALIGroupStatue.Length; n++)
                    PublicVariable.DALIGroupStatue[n] = 0;
                for (int i = 0; i < PublicVariable.DALIAddressStatue.Length; i++)
                    PublicVariable.DALIAddressStatue[i] = 0;
                (sender as ToolStripButton).Tag = 0;
                isChooseDimming = true;
                for (int i = 0; i < 64; i++)
                {
                    Label dt = (Label)this.Controls.Find("lbPercent" + Convert.ToString(i), true)[0];
                    Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    DALI.AddressInfo a = DL.addressinfo[i];
                    if (a.IsExsit)
                    {

                        // Label example: bytPercent 80 on a type above DALI4widePersent with
                        // ColorType_RGBWAF and colors 255,0,0,0,0,0 gives "80%", a line break,
                        // then "255,0,0,0,0,0". With ColorType_xy it gives "80%", a line break,
                        // then "x:255y:0". Types from DALI4 up to DALI4widePersent, or other color
                        // types, add the color temperature followed by "k".
                        dt.Visible = true;
                        string strscene = a.bytPercent.ToString() + "%";
                        if (!(DeviceType < Convert.ToInt16(DeviceDistinguish.DALI4))) //RGBW、Tunable、Tunable Down、Tunable Down PRO、RGB PRO_4Ch 或者其他新增加的DALI4图元设备需要显示额外信息
                        {
                            if (DeviceType > Convert.ToInt16(DeviceDistinguish.DALI4widePersent) && (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_xy) || a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_RGBWAF))) //RGBW和RGB PRO_4Ch需要显示额外颜色信息
                            {
                                // A null color array is replaced by six zero bytes, so the
                                // indexing below can't fail; the RGBWAF line then reads
                                // 0,0,0,0,0,0.
                                if (a.bytAryColor == null) a.bytAryColor = new byte[6];
                                if (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_RGBWAF))
                                {
                                    strscene = strscene + "\r\n" + a.bytAryColor[0].ToString() + "," + a.bytAryColor[1].ToString() + "," + a.bytAryColor[2].ToString() + "," + a.bytAryColor[3].ToString() + "," + a.bytAryColor[4].ToString() + "," + a.bytAryColor[5].ToString();
                                }
                                else if (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_xy))
                                {
                                    strscene = strscene + "\r\nx:" + a.bytAryColor[0].ToString() + "y:" + a.bytAryColor[1].ToString();
                                }
                            }
                            else //其他类型图元需要显示色温信息
                            {
                                strscene = strscene + "\r\n" + a.bytColorTemp.ToString() + "k";
                            }
                        }
                        dt.Text = strscene;
                        // Buttons are reset to the base image with Tag 1. As in twinkleForUSB, the
                        // lamp-break check comes last, so its image wins when both fault flags are
                        // set.
                        da.Image = Image.FromFile(Application.StartupPath + @"\1.png");
                        if (a.isBarretterBreak)
                        {
                            da.Image = Image.FromFile(Application.StartupPath + @"\18.png");
                        }
                        if (a.isLampBreak)
                        {
                            da.Image = Image.FromFile(Application.StartupPath + @"\19.png");
                        }
                        da.Image.Tag = 1;
                    }
                }
                for (int i = 0; i < 16; i++)
                {
                    // Group IDs here run from 1 to 16, one above the loop index. FirstOrDefault
                    // yields null for an ID that isn't in myGroupInfoList, and that group is
                    // skipped.
                    DALI.GroupInfo g = DL.myGroupInfoList.Where(p => p.ID == (i + 1)).FirstOrDefault();
                    if (g != null)
                    {
                        string strscene = g.bytPercent.ToString() + "%";
                        if (!(DeviceType < Convert.ToInt16(DeviceDistinguish.DALI4))) //RGBW、Tunable、Tunable Down、Tunable Down PRO、RGB PRO_4Ch 或者其他新增加的DALI4图元设备需要显示额外信息
                        {
                            strscene = strscene + "\r\n" + g.bytColorTemp.ToString() + "k";
                        }
                    }
                }
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];
            // This cascade switches off tsl5, tsl6 and tsl7 but leaves tslColor as it is.
            if (!isCheckChange)
            {
                isCheckChange = true;
                tsl5.Tag = 0;
                chbClick_CheckedChanged(tsl5, null);
                tsl6.Tag = 0;
                chbFlicker_CheckedChanged(tsl6, null);
                tsl7.Tag = 0;
                chbOther_CheckedChanged(tsl7, null);

                isCheckChange = false;

            }
        }

        /// <summary>
        /// Works as tsbDimming_Click does, on the tslColor button. Off hides the percent labels; on
        /// clears every stored status and fills the labels and button images the same way, setting
        /// the same isChooseDimming flag.
        /// </summary>
        private void tslColor_Click(object sender, EventArgs e)
        {

            int iCheck = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (iCheck == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isChooseDimming = false;
                for (int i = 0; i < 64; i++)
                {
                    Label dt = (Label)this.Controls.Find("lbPercent" + Convert.ToString(i), true)[0];
                    dt.Visible = false;
                }


            }
            else if (iCheck == 1)
            {
                for (int n = 0; n < PublicVariable.DALIGroupStatue.Length; n++)
                    PublicVariable.DALIGroupStatue[n] = 0;
                for (int i = 0; i < PublicVariable.DALIAddressStatue.Length; i++)
                    PublicVariable.DALIAddressStatue[i] = 0;
                (sender as ToolStripButton).Tag = 0;
                isChooseDimming = true;
                for (int i = 0; i < 64; i++)
                {
                    Label dt = (Label)this.Controls.Find("lbPercent" + Convert.ToString(i), true)[0];
                    Button da = (Button)this.Controls.Find("pnlA" + Convert.ToString(i), true)[0];
                    DALI.AddressInfo a = DL.addressinfo[i];
                    if (a.IsExsit)
                    {
                        dt.Visible = true;
                        string strscene = a.bytPercent.ToString() + "%";
                        if (!(DeviceType < Convert.ToInt16(DeviceDistinguish.DALI4))) //RGBW、Tunable、Tunable Down、Tunable Down PRO、RGB PRO_4Ch 或者其他新增加的DALI4图元设备需要显示额外信息
                        {
                            if (DeviceType > Convert.ToInt16(DeviceDistinguish.DALI4widePersent) && (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_xy) || a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_RGBWAF))) //RGBW和RGB PRO_4Ch需要显示额外颜色信息
                            {
                                if (a.bytAryColor == null) a.bytAryColor = new byte[6];
                                if (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_RGBWAF))
                                {
                                    strscene = strscene + "\r\n" + a.bytAryColor[0].ToString() + "," + a.bytAryColor[1].ToString() + "," + a.bytAryColor[2].ToString() + "," + a.bytAryColor[3].ToString() + "," + a.bytAryColor[4].ToString() + "," + a.bytAryColor[5].ToString();
                                }
                                else if (a.bytCurrentColorLightType == Convert.ToByte(ColorTypeCommon.ColorType_xy))
                                {
                                    strscene = strscene + "\r\nx:" + a.bytAryColor[0].ToString() + "y:" + a.bytAryColor[1].ToString();
                                }
                            }
                            else //其他类型图元需要显示色温信息
                            {
                                strscene = strscene + "\r\n" + a.bytColorTemp.ToString() + "k";
                            }
                        }
                        dt.Text = strscene;
                        da.Image = Image.FromFile(Application.StartupPath + @"\1.png");
                        if (a.isBarretterBreak)
                        {
                            da.Image = Image.FromFile(Application.StartupPath + @"\18.png");
                        }
                        if (a.isLampBreak)
                        {
                            da.Image = Image.FromFile(Application.StartupPath + @"\19.png");
                        }
                        da.Image.Tag = 1;
                    }
                }
                for (int i = 0; i < 16; i++)
                {
                    DALI.GroupInfo g = DL.myGroupInfoList.Where(p => p.ID == (i + 1)).FirstOrDefault();
                    if (g != null)
                    {
                        string strscene = g.bytPercent.ToString() + "%";
                        if (!(DeviceType < Convert.ToInt16(DeviceDistinguish.DALI4))) //RGBW、Tunable、Tunable Down、Tunable Down PRO、RGB PRO_4Ch 或者其他新增加的DALI4图元设备需要显示额外信息
                        {
                            strscene = strscene + "\r\n" + g.bytColorTemp.ToString() + "k";
                        }
                    }
                }
            }
            (sender as ToolStripButton).Image = imgs.Images[Convert.ToInt32((sender as ToolStripButton).Tag)];
            // This cascade switches off tsl5, tsl6 and tsl7 but leaves tsl8 as it is.
            if (!isCheckChange)
            {
                isCheckChange = true;
                tsl5.Tag = 0;
                chbClick_CheckedChanged(tsl5, null);
                tsl6.Tag = 0;
                chbFlicker_CheckedChanged(tsl6, null);
                tsl7.Tag = 0;
                chbOther_CheckedChanged(tsl7, null);

                isCheckChange = false;

            }

        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, when disposing is
        /// true; base.Dispose then runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Lets the user set a DALI address's or group's dimming level and its colour, as a colour
 * temperature, an xy pair or six RGBWAF channels. Each change is sent as a space-separated command
 * frame through the DALI object's _ptrGroupDataTransfer and copied into the AddressInfo or
 * GroupInfo record. The main constructor takes the DALI object, the target, the record and an
 * optional caller label, then chooses which colour controls to show from the device type and the
 * stored colour type. Scrollbar ValueChanged handlers only refresh text; frames go out when a
 * scrollbar loses mouse capture, a numeric box changes or an xy box loses focus. On close, the
 * whole DALI object is serialized to JSON and handed back with its DeviceInfo index.
 */
using System;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using Newtonsoft.Json;

namespace EvtaLia._5
{
    public partial class FrmDALIDimming : Form
    {
        /// <summary>
        /// Label owned by the calling form. When it is non-null, SetlbTmpText writes a two-line
        /// summary into it, such as "50%\r\n6500k".
        /// </summary>
        Label lbTmp;
        #region 参数传递
        /// <summary>
        /// 主函数中使用的一个DALI对象
        /// </summary>
        DALI DALITmp;
        /// <summary>
        /// DALI地址实例
        /// </summary>
        DALI.AddressInfo AddressInfoTmp;
        /// <summary>
        /// DALI组实例
        /// </summary>
        DALI.GroupInfo GroupInfoTmp;
        /// <summary>
        /// 地址或组地址
        /// </summary>
        int AddressTmp;
        /// <summary>
        /// 从DeviceInfo中获取到的下标
        /// </summary>
        int DeviceIndex;
        /// <summary>
        /// 设备类型
        /// </summary>
        int DeviceType;
        #endregion
        /// <summary>
        /// True only while the main constructor assigns stored values. Every sending handler
        /// returns early while it is set, so loading values into the controls sends no frames.
        /// </summary>
        bool isLoad = false;
        /// <summary>
        /// Written as the fifth field of every frame, just ahead of AddressTmp. The caller supplies
        /// it; 0x01 is only the default.
        /// </summary>
        byte AddressOrGroup = 0x01;

        /// <summary>
        /// No DALI object, target or record is set here. SetlbTmpText does nothing because lbTmp
        /// stays null.
        /// </summary>
        public FrmDALIDimming()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 载入百分比窗口，包含色温或色彩初始化
        /// </summary>
        /// <param name="index">DeviceInfo中元组下标</param>
        public FrmDALIDimming(int devicetype, int index, Label temp1, DALI temp2, int temp3, DALI.AddressInfo address, DALI.GroupInfo group, byte addressorgroup)
        {
            InitializeComponent();
            // Set before any control value is assigned, so the ValueChanged handlers raised by
            // those assignments do not send.
            isLoad = true;
            DeviceType = devicetype;
            DeviceIndex = index;
            if (temp1 != null)
                lbTmp = temp1;
            DALITmp = temp2;
            AddressTmp = temp3;
            AddressInfoTmp = address;
            GroupInfoTmp = group;
            AddressOrGroup = addressorgroup;

            // An AddressInfo takes precedence; the GroupInfo is used only when no AddressInfo is
            // given.
            if (AddressInfoTmp != null)
            {
                // Device types above 13 keep colour in bytAryColor; all other types use
                // bytColorTemp with the CCT slider.
                if (DALITmp.bytCurrentDeviceType > 13)
                {
                    sb1.Value = AddressInfoTmp.bytPercent;
                    if (AddressInfoTmp.bytAryColor == null)
                        AddressInfoTmp.bytAryColor = new byte[6];
                    // Every colour control is hidden first, and then the branch for the stored
                    // colour type shows only its own set.
                    lbCT2.Visible = false;
                    sbCT.Visible = false;
                    label5.Visible = false;
                    label6.Visible = false;
                    tbXValue.Visible = false;
                    tbYValue.Visible = false;
                    lbColorR.Visible = false;
                    numR.Visible = false;
                    lbColorG.Visible = false;
                    numG.Visible = false;
                    labelColorB.Visible = false;
                    numB.Visible = false;
                    lbColorW.Visible = false;
                    numW.Visible = false;
                    labelColorA.Visible = false;
                    numA.Visible = false;
                    lbColorF.Visible = false;
                    numF.Visible = false;
                    if (AddressInfoTmp.bytCurrentColorLightType == 0x10)
                    {
                        lbCT1.Text = "XY:";
                        label5.Visible = true;
                        label6.Visible = true;
                        tbXValue.Visible = true;
                        tbYValue.Visible = true;
                        // Each xy coordinate is stored as hundredths in one byte. A stored 33
                        // shows as 0.33, and the Leave handlers multiply by 100 to store it back.
                        double tmpvalue = Math.Round(Convert.ToInt16(AddressInfoTmp.bytAryColor[0]) / 100.0, 2);
                        tbXValue.Text = tmpvalue.ToString();
                        tmpvalue = Math.Round(Convert.ToInt16(AddressInfoTmp.bytAryColor[1]) / 100.0, 2);
                        tbYValue.Text = tmpvalue.ToString();
                    }
                    else if (AddressInfoTmp.bytCurrentColorLightType == 0x80)
                    {
                        lbCT1.Text = "RGBWAF:";
                        lbColorR.Visible = true;
                        numR.Visible = true;
                        lbColorG.Visible = true;
                        numG.Visible = true;
                        labelColorB.Visible = true;
                        numB.Visible = true;
                        lbColorW.Visible = true;
                        numW.Visible = true;
                        labelColorA.Visible = true;
                        numA.Visible = true;
                        lbColorF.Visible = true;
                        numF.Visible = true;
                        // The six channels sit in bytAryColor[0..5] in R, G, B, W, A, F order. The
                        // boxes accept 0 to 254.
                        numR.Value = AddressInfoTmp.bytAryColor[0];
                        numG.Value = AddressInfoTmp.bytAryColor[1];
                        numB.Value = AddressInfoTmp.bytAryColor[2];
                        numW.Value = AddressInfoTmp.bytAryColor[3];
                        numA.Value = AddressInfoTmp.bytAryColor[4];
                        numF.Value = AddressInfoTmp.bytAryColor[5];
                    }
                    else
                    {
                        lbCT1.Text = "CCT:";
                        lbCT2.Visible = true;
                        sbCT.Visible = true;
                        // Colour temperature is kept high byte first in the first two bytes. For
                        // example, bytes 25 and 100 give 25*256+100 = 6500 on the 0..10000 slider.
                        sbCT.Value = AddressInfoTmp.bytAryColor[0] * 256 + AddressInfoTmp.bytAryColor[1];
                    }
                }
                else
                {
                    sb1.Value = AddressInfoTmp.bytPercent;
                    sbCT.Value = AddressInfoTmp.bytColorTemp;
                }
            }
            else if (GroupInfoTmp != null)
            {
                sb1.Value = GroupInfoTmp.bytPercent;
                // A group without a colour array falls back to bytColorTemp, even on a
                // colour-capable type.
                if (DALITmp.bytCurrentDeviceType > 13 && GroupInfoTmp.bytAryColor != null)
                    sbCT.Value = GroupInfoTmp.bytAryColor[0] * 256 + GroupInfoTmp.bytAryColor[1];
                else
                    sbCT.Value = GroupInfoTmp.bytColorTemp;
            }
            // This test uses the devicetype argument, while the branches above test
            // DALITmp.bytCurrentDeviceType. Above 13, the CCT row is shown unless the address is
            // in xy or RGBWAF mode, since >= 9 is then always true. At 13 and below, it is shown
            // only for types 9 to 13.
            if (DeviceType > 13)
            {
                if (AddressInfoTmp == null || (AddressInfoTmp.bytCurrentColorLightType != 0x10 && AddressInfoTmp.bytCurrentColorLightType != 0x80))
                {
                    lbCT1.Visible = DeviceType >= 9;
                    lbCT2.Visible = DeviceType >= 9;
                    sbCT.Visible = devicetype >= 9;
                }
            }
            else
            {
                lbCT1.Visible = DeviceType >= 9;
                lbCT2.Visible = DeviceType >= 9;
                sbCT.Visible = devicetype >= 9;
            }
            // Cleared only at the end, so control changes from here on count as user input and are
            // sent.
            isLoad = false;
        }

        private void sb1_ValueChanged(object sender, EventArgs e)
        {

            // Runs on every step of a drag and sends nothing. Sending waits until the mouse
            // capture is released.
            lb2.Text = sb1.Value.ToString() + "%";
            SetlbTmpText();
        }
        private void FrmDALIDimming_Load(object sender, EventArgs e)
        {
            // Runs when the form is shown, after the constructor has already filled in the values.
            Localization.ReadLanguage(this);
        }
        /// <summary>
        /// 百分比或色温正在滚动时更改lbTmp的值
        /// </summary>
        private void sbCT_ValueChanged(object sender, EventArgs e)
        {
            lbCT2.Text = sbCT.Value.ToString() + "k";
            SetlbTmpText();
        }

        /// <summary>
        /// The second line depends on the colour type. An xy address gives "40%\r\nx:0.33,y:0.3",
        /// an RGBWAF address gives the six values comma-separated, and any other case gives
        /// "40%\r\n2700k". Groups always get the percent-and-CCT form.
        /// </summary>
        private void SetlbTmpText()
        {
            if (lbTmp != null)
            {
                if (DALITmp.bytCurrentDeviceType > 13 && AddressInfoTmp != null)
                {
                    if (AddressInfoTmp.bytCurrentColorLightType == 0x10)
                    {
                        lbTmp.Text = sb1.Value.ToString() + "%\r\nx:" + tbXValue.Text + ",y:" + tbYValue.Text;
                    }
                    else if (AddressInfoTmp.bytCurrentColorLightType == 0x80)
                    {
                        lbTmp.Text = sb1.Value.ToString() + "%\r\n" + numR.Value.ToString() + "," + numG.Value.ToString() + "," + numB.Value.ToString() + "," + numW.Value.ToString() + "," + numA.Value.ToString() + "," + numF.Value.ToString();
                    }
                    else
                        lbTmp.Text = sb1.Value.ToString() + "%\r\n" + sbCT.Value.ToString() + "k";
                }
                else
                    lbTmp.Text = sb1.Value.ToString() + "%\r\n" + sbCT.Value.ToString() + "k";
            }
        }
        /// <summary>
        /// 窗口关闭时保存值
        /// </summary>
        private void FrmDALIDimming_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The whole DALI object is serialized, not only the edited record, and passed with
            // DeviceIndex.
            string strdali = JsonConvert.SerializeObject(DALITmp);
            DeviceInfo.UpdataDALIPercentInfo(strdali, DeviceIndex);
        }


        /// <summary>
        /// 百分比滑块拉伸松开后进行发送，发送修改百分比
        /// </summary>
        private void sbCT_MouseCaptureChanged(object sender, EventArgs e)
        {
            // The designer wires this handler to sb1's capture change, so it sends the dimming
            // percent when the percent slider is released.
            try
            {
                if (isLoad)
                    return;

                string strPercent = "0";
                // Types 21 and up send the raw 0..100 percent. Other types send
                // PublicVariable.ArayDALIPercent at index Value*255/100, using integer division:
                // 50% gives index 127 and 100% gives 255.
                if (DALITmp.bytCurrentDeviceType >= 21)
                    strPercent = sb1.Value.ToString();
                else
                    strPercent = PublicVariable.ArayDALIPercent[sb1.Value * 255 / 100].ToString();
                // Every frame in this form has 14 space-separated decimal fields: a fixed head,
                // AddressOrGroup, AddressTmp, a 1, then the payload padded with zeros.
                string strSend = "0 13 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 " + strPercent + " 0 0 0 0 0 0";
                DALITmp._ptrGroupDataTransfer.Write(DALITmp.Requeststring, Priority.PriorityLow, 6, false, strSend);
                // The record stores the slider percent, not the table value that was sent.
                if (AddressInfoTmp != null)
                    AddressInfoTmp.bytPercent = Convert.ToByte(sb1.Value);
                else if (GroupInfoTmp != null)
                    GroupInfoTmp.bytPercent = Convert.ToByte(sb1.Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 色温滑块拉伸松开后进行发送，发送修改色温
        /// </summary>
        private void sbCT_MouseCaptureChanged_1(object sender, EventArgs e)
        {
            // Wired to sbCT's capture change, so it sends the colour temperature when that slider
            // is released.
            try
            {
                if (isLoad)
                    return;
                // The temperature is split into high and low bytes; 6500 becomes "25 100".
                string strSend = "0 47 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 " + (sbCT.Value / 256).ToString() + " " + (sbCT.Value % 256).ToString() + " 0 0 0 0 0";
                if (DALITmp.bytCurrentDeviceType > 13)
                {
                    // Types above 13 put 32 before the two bytes. The RGBWAF and xy frames put 128
                    // and 16 in that slot, which match the 0x80 and 0x10 colour types tested in
                    // the constructor.
                    strSend = "0 88 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 32 " + (sbCT.Value / 256).ToString() + " " + (sbCT.Value % 256).ToString() + " 0 0 0 0";
                }
                DALITmp._ptrGroupDataTransfer.Write(DALITmp.Requeststring, Priority.PriorityLow, 6, false, strSend);
                if (AddressInfoTmp != null)
                {
                    if (DALITmp.bytCurrentDeviceType > 13)
                    {
                        // Created with six bytes so that later RGBWAF writes to indexes 0..5 fit.
                        if (AddressInfoTmp.bytAryColor == null)
                            AddressInfoTmp.bytAryColor = new byte[6];
                        AddressInfoTmp.bytAryColor[0] = (byte)(sbCT.Value / 256);
                        AddressInfoTmp.bytAryColor[1] = (byte)(sbCT.Value % 256);
                    }
                    else
                    {
                        // Types 13 and below keep the whole slider value in bytColorTemp instead
                        // of splitting it.
                        AddressInfoTmp.bytColorTemp = sbCT.Value;
                    }
                }
                else if (GroupInfoTmp != null)
                {
                    if (DALITmp.bytCurrentDeviceType > 13)
                    {
                        if (GroupInfoTmp.bytAryColor == null)
                            GroupInfoTmp.bytAryColor = new byte[6];
                        GroupInfoTmp.bytAryColor[0] = (byte)(sbCT.Value / 256);
                        GroupInfoTmp.bytAryColor[1] = (byte)(sbCT.Value % 256);
                    }
                    else
                    {
                        GroupInfoTmp.bytColorTemp = sbCT.Value;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared by all six numeric boxes. Any single change sends every channel in one frame and
        /// rewrites all six stored bytes.
        /// </summary>
        private void numR_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoad)
                    return;
                string strSend = "0 88 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 128 " + numR.Value.ToString() + " " + numG.Value.ToString() + " " + numB.Value.ToString() + " " + numW.Value.ToString() + " " + numA.Value.ToString() + " " + numF.Value.ToString();
                DALITmp._ptrGroupDataTransfer.Write(DALITmp.Requeststring, Priority.PriorityLow, 6, false, strSend);
                if (AddressInfoTmp != null)
                {
                    if (AddressInfoTmp.bytAryColor == null)
                        AddressInfoTmp.bytAryColor = new byte[6];
                    // The boxes are capped at 254, so each decimal value fits in a byte.
                    AddressInfoTmp.bytAryColor[0] = (byte)numR.Value;
                    AddressInfoTmp.bytAryColor[1] = (byte)numG.Value;
                    AddressInfoTmp.bytAryColor[2] = (byte)numB.Value;
                    AddressInfoTmp.bytAryColor[3] = (byte)numW.Value;
                    AddressInfoTmp.bytAryColor[4] = (byte)numA.Value;
                    AddressInfoTmp.bytAryColor[5] = (byte)numF.Value;
                }
                else if (GroupInfoTmp != null)
                {
                    if (GroupInfoTmp.bytAryColor == null)
                        GroupInfoTmp.bytAryColor = new byte[6];
                    GroupInfoTmp.bytAryColor[0] = (byte)numR.Value;
                    GroupInfoTmp.bytAryColor[1] = (byte)numG.Value;
                    GroupInfoTmp.bytAryColor[2] = (byte)numB.Value;
                    GroupInfoTmp.bytAryColor[3] = (byte)numW.Value;
                    GroupInfoTmp.bytAryColor[4] = (byte)numA.Value;
                    GroupInfoTmp.bytAryColor[5] = (byte)numF.Value;
                }
                // Refreshes the caller's label after the frame and the record are updated.
                SetlbTmpText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaving the X box sends both coordinates. Text is parsed with the current culture and
        /// scaled by 100, so 0.33 becomes 33. Non-numeric text or a value above 2.55 throws while
        /// the frame is being built, and the empty catch then leaves both the device and the record
        /// unchanged.
        /// </summary>
        private void tbXValue_Leave(object sender, EventArgs e)
        {
            try
            {
                if (isLoad)
                    return;
                string strSend = "0 88 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                DALITmp._ptrGroupDataTransfer.Write(DALITmp.Requeststring, Priority.PriorityLow, 6, false, strSend);
                if (AddressInfoTmp != null)
                {
                    if (AddressInfoTmp.bytAryColor == null)
                        AddressInfoTmp.bytAryColor = new byte[6];
                    AddressInfoTmp.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                    AddressInfoTmp.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                }
                else if (GroupInfoTmp != null)
                {
                    if (GroupInfoTmp.bytAryColor == null)
                        GroupInfoTmp.bytAryColor = new byte[6];
                    GroupInfoTmp.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                    GroupInfoTmp.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                }
                SetlbTmpText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as the X handler. Leaving either box resends the pair read from both boxes, so the
        /// two coordinates are never sent separately.
        /// </summary>
        private void tbYValue_Leave(object sender, EventArgs e)
        {
            try
            {
                if (isLoad)
                    return;
                string strSend = "0 88 255 255 " + AddressOrGroup.ToString() + " " + AddressTmp.ToString() + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                DALITmp._ptrGroupDataTransfer.Write(DALITmp.Requeststring, Priority.PriorityLow, 6, false, strSend);
                if (AddressInfoTmp != null)
                {
                    if (AddressInfoTmp.bytAryColor == null)
                        AddressInfoTmp.bytAryColor = new byte[6];
                    AddressInfoTmp.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                    AddressInfoTmp.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                }
                else if (GroupInfoTmp != null)
                {
                    if (GroupInfoTmp.bytAryColor == null)
                        GroupInfoTmp.bytAryColor = new byte[6];
                    GroupInfoTmp.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                    GroupInfoTmp.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                }
                SetlbTmpText();
            }
            catch
            {
            }
        }
    }
}

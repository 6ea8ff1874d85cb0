/*
 * Displays one DALI scene entry as a row with an ID, an icon, a level percentage and a color
 * value, where each value has a checkbox that hides its label when unchecked. The constructor
 * stores the scene data, the DALI context and the display mode, and sizes the row from the
 * address's color light type. The Load event then runs getInfo, which fills the labels and
 * checkboxes while isSetValue is raised. A click on any child goes through lbID_Click to
 * UseControlClickStatus, which marks this row selected and then raises UserControlClick; mouse
 * move and leave give a hover color only while the row is not selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace EvtaLia._5
{
    public partial class UserScene : UserControl
    {


        /// <summary>
        /// Scene data read by getInfo; chbColorTemperature_CheckedChanged writes its bytColorType.
        /// </summary>
        public DALI.SceneInfo mySceneInfo;

        /// <summary>
        /// getInfo compares this with 0x08 to pick image 1 from img; any other value picks image 0,
        /// hides the color checkbox and shows "N/A".
        /// </summary>
        private byte LightType;
        #region Properties
        public int ItemIndex { get; set; }
        #endregion

        #region Events
        public delegate void EventHandler(object sender, EventArgs e);
        public delegate void TextChangedEventHandler(object sender, EventArgs e);
        public event EventHandler UserControlClick = null;
        #endregion

        #region Variables
        public bool isClicked = false;
        /// <summary>
        /// True while getInfo fills the controls.
        /// </summary>
        private bool isSetValue = false;
        private bool isHaveColorTemperature = false;
        /// <summary>
        /// A value of 1 shows the ID as "S" plus ItemIndex+1 and indexes addressinfo by
        /// bytSceneUsedChnid instead of ItemIndex.
        /// </summary>
        private int ShowType = 0;
        /// <summary>
        /// When true, selecting this row leaves sibling rows selected.
        /// </summary>
        public bool isMultiSelected = false;
        private DALI oDali = null;
        public byte bytSceneUsedChnid = 0;
        #endregion




        public UserScene()
        {
            InitializeComponent();
        }

        /// <summary>
        /// oDali is used outside any try here, so it must not be null.
        /// </summary>
        public UserScene(DALI.SceneInfo temp, byte bytType, bool ishavecolortemperature, int id, int showtype, DALI tmpDali,byte bytChnid=0)
        {
            InitializeComponent();
            mySceneInfo = temp;

            LightType = bytType;
            isHaveColorTemperature = ishavecolortemperature;
            ItemIndex = id;
            oDali = tmpDali;
            ShowType = showtype;
            bytSceneUsedChnid = bytChnid;
            // The byte cast wraps indexes above 255, e.g. 256 becomes 0.
            byte addr = (byte)ItemIndex;
            if (ShowType == 1)
                addr = bytSceneUsedChnid;
            // For device types above 13, color type 0x80 gives a width of 250, 0x10 gives 220, and
            // every other case gives 150; P6_VisibleChanged later recomputes the width from the
            // panel widths.
            if (oDali.bytCurrentDeviceType>13 && ( oDali.addressinfo[addr].bytCurrentColorLightType == 0x10 || oDali.addressinfo[addr].bytCurrentColorLightType == 0x80))
            {
                if (oDali.addressinfo[addr].bytCurrentColorLightType== 0x80)
                    this.Width = 250;
                else
                   this.Width = 220;

            }
            else
            {
                this.Width = 150;

            }
        }

        #region Basic Function
        //取得各部分資訊
        public void getInfo()
        {
            // Any exception skips the remaining steps without notice, but isSetValue is still
            // cleared afterwards.
            try
            {
                isSetValue = true;
                if (ShowType == 1)
                    lbID.Text = "S" + (ItemIndex + 1).ToString();
                else
                    lbID.Text = "A" + ItemIndex.ToString();


                // Changing P6's visibility fires P6_VisibleChanged, which resizes the row.
                P6.Visible = isHaveColorTemperature;
                P3.Visible = isHaveColorTemperature;
                if (!(oDali.bytCurrentDeviceType>13))
                {
                    // 3 * ScenePercent - 3 /253 - 1
                    double x = (3 * mySceneInfo.ScenePercent - 3) / 253.0 - 1;
                    // Maps the stored level onto a log scale, e.g. 254 gives x = 759/253 - 1 = 2
                    // and 100%, 128 gives about 3%, and 1 gives 10^-1, which rounds to 0%.
                    double p = Math.Round(Math.Pow(10, x), 0);
                    if (mySceneInfo.ScenePercent == 0) p = 0;
                    lbScene.Text = p.ToString() + "%";
                }
                else
                {
                    // Device types above 13 show the stored level unchanged.
                    lbScene.Text = mySceneInfo.ScenePercent.ToString() + "%";
                }

                if (oDali.bytCurrentDeviceType > 13)
                {
                    // A missing color array becomes six zero bytes, so the reads up to index 5
                    // below succeed.
                    if (mySceneInfo.bytAryColor == null)
                        mySceneInfo.bytAryColor = new byte[6];
                    byte addr = (byte)ItemIndex;
                    if (ShowType == 1)
                        addr = bytSceneUsedChnid;
                    if (oDali.addressinfo[addr].bytCurrentColorLightType == 0x10)
                    {
                        // Each of the first two bytes is divided by 100, e.g. 33 and 45 show as
                        // 0.33 and 0.45 using the current culture's decimal separator.
                        double x = Math.Round(Convert.ToInt16(mySceneInfo.bytAryColor[0]) / 100.0, 2);
                        double y = Math.Round(Convert.ToInt16(mySceneInfo.bytAryColor[1]) / 100.0, 2);
                        lbColorTemperature.Text = x.ToString() + "," + y.ToString();
                    }
                    else if (oDali.addressinfo[addr].bytCurrentColorLightType == 0x80) // RGBWA
                    {
                        // Shows all six channel bytes, comma-separated.
                        lbColorTemperature.Text = mySceneInfo.bytAryColor[0].ToString() + "," + mySceneInfo.bytAryColor[1].ToString() + "," + mySceneInfo.bytAryColor[2].ToString() + "," + mySceneInfo.bytAryColor[3].ToString() + "," + mySceneInfo.bytAryColor[4].ToString() + "," + mySceneInfo.bytAryColor[5].ToString();
                    }
                    else //other
                    {
                        // Reads bytes 0 and 1 as a high/low 16-bit value, e.g. 0x0F and 0xA0 give
                        // 15*256+160 = 4000K.
                        lbColorTemperature.Text = (mySceneInfo.bytAryColor[0] * 256 + mySceneInfo.bytAryColor[1]).ToString() + "K";
                    }
                }
                else
                {

                    lbColorTemperature.Text = mySceneInfo.ColorTemperature.ToString() + "K";
                }

                if (LightType == 0x08)
                    PicIcon.Image = img.Images[1];
                else
                {
                    PicIcon.Image = img.Images[0];

                    chbColorTemperature.Visible = false;
                    lbColorTemperature.Text = "N/A";
                }

                // A level of 255 unchecks the level box and hides the percentage.
                chbEnable.Checked = mySceneInfo.ScenePercent != 255 ? true : false ;
                if (oDali.bytCurrentDeviceType>13)
                {
                    // Color type 0 or 255 leaves the box unchecked; older devices use 65535 in
                    // ColorTemperature for the same purpose.
                    chbColorTemperature.Checked = mySceneInfo.bytColorType != 0 && mySceneInfo.bytColorType!=255 ? true : false;
                } else
                chbColorTemperature.Checked = mySceneInfo.ColorTemperature != 65535 ? true : false;


                // Setting Checked to its current value raises no event, so the handlers are called
                // directly to sync label visibility. The color handler also rewrites bytColorType
                // from the address's current type when the box is checked.
                chbEnable_CheckedChanged(null, null);
                chbColorTemperature_CheckedChanged(null, null);
            }
            catch
            {
            }
            isSetValue = false;
        }


        /// <summary>
        /// Hover color; it covers only the listed controls, not the outer panels.
        /// </summary>
        public void setGoldenrodYellowColor()
        {
            lbID.BackColor = Color.LightBlue;
            PicIcon.BackColor = Color.LightBlue;
            chbColorTemperature.BackColor = Color.LightBlue;
            lbColorTemperature.BackColor = Color.LightBlue;
            chbEnable.BackColor = Color.LightBlue;
            lbScene.BackColor = Color.LightBlue;
            P3.BackColor = Color.LightBlue;
            P8.BackColor = Color.LightBlue;
        }
        /// <summary>
        /// Selected color, set by UseControlClickStatus.
        /// </summary>
        public void setYellowColor()
        {
            lbID.BackColor = Color.Orange;
            PicIcon.BackColor = Color.Orange;
            chbColorTemperature.BackColor =Color.Orange;
            lbColorTemperature.BackColor = Color.Orange;
            chbEnable.BackColor = Color.Orange;
            lbScene.BackColor = Color.Orange;
            P3.BackColor = Color.Orange;
            P8.BackColor = Color.Orange;
        }
        /// <summary>
        /// Restores the control's own BackColor, which the designer sets to white.
        /// </summary>
        public void setNormalColor()
        {
            lbID.BackColor = this.BackColor;
            PicIcon.BackColor = this.BackColor;
            chbColorTemperature.BackColor = this.BackColor;
            lbColorTemperature.BackColor = this.BackColor;
            chbEnable.BackColor = this.BackColor;
            lbScene.BackColor = this.BackColor;
            P3.BackColor = this.BackColor;
            P8.BackColor = this.BackColor;
        }
        #endregion

        #region Events
        /// <summary>
        /// Only toggles the percentage label.
        /// </summary>
        private void chbEnable_CheckedChanged(object sender, EventArgs e)
        {
            lbScene.Visible = chbEnable.Checked;
            if (isSetValue)
                return;
        }
        /// <summary>
        /// For device types above 13, unchecking stores 0xff and checking copies the address's
        /// current color light type into the scene.
        /// </summary>
        private void chbColorTemperature_CheckedChanged(object sender, EventArgs e)
        {
            lbColorTemperature.Visible = chbColorTemperature.Checked;
            if (oDali.bytCurrentDeviceType>13)
            {
                if (!chbColorTemperature.Checked)
                    mySceneInfo.bytColorType = 0xff;   //255表示不設定
                else
                {
                    byte addr = (byte)ItemIndex;
                    if (ShowType == 1)
                        addr = bytSceneUsedChnid;
                    mySceneInfo.bytColorType = oDali.addressinfo[addr].bytCurrentColorLightType;
                }
            }
        
            if (isSetValue)
                return;
        }
        /// <summary>
        /// The designer wires this handler to the click of the labels, the icon, the checkboxes and
        /// P3 and P8.
        /// </summary>
        private void lbID_Click(object sender, EventArgs e)
        {
            try
            {
                UseControlClickStatus();
                if (this.UserControlClick != null)
                    this.UserControlClick(this, new EventArgs());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Callable directly to select a row in code. Only UserScene siblings under the same Parent
        /// are reset.
        /// </summary>
        public void UseControlClickStatus()
        {
            try
            {
                if (!isMultiSelected)
                {
                    if (this.Parent != null)
                    {
                        for (int i = 0; i < this.Parent.Controls.Count; i++)
                        {
                            if (this.Parent.Controls[i] is UserScene)
                            {
                                (this.Parent.Controls[i] as UserScene).isClicked = false;
                                (this.Parent.Controls[i] as UserScene).setNormalColor();
                            }
                        }
                    }
                }
                setYellowColor();
                isClicked = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Width is P5 plus P6 when visible, plus P2, e.g. 35+25+92 = 152 with the icon shown and
        /// 35+92 = 127 without it.
        /// </summary>
        private void P6_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                P1.Width = P5.Width;
                if (P6.Visible)
                    P1.Width = P1.Width + P6.Width;
                this.Width = P1.Width + P2.Width;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call getInfo again after changing mySceneInfo, since Load runs only once.
        /// </summary>
        private void UserScene_Load(object sender, EventArgs e)
        {
            getInfo();
        }

        /// <summary>
        /// The hover color is skipped on a selected row so that its orange remains.
        /// </summary>
        private void lbID_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!isClicked)
                {
                    setGoldenrodYellowColor();
                }
            }
            catch
            {
            }
        }

        private void lbID_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (!isClicked)
                {
                    setNormalColor();
                }
            }
            catch
            {
            }
        }
        #endregion
    }




}

/*
 * Runs a scene editor window over the scene data held in a DALI object. The left lists pick a
 * group and a scene, or a single address, and a background worker streams one UserScene tile per
 * matching scene into P1. The toolbar panels then edit the clicked tiles' level, colour
 * temperature, RGBWAF or XY values. Each edit is written into the tile's mySceneInfo and flagged
 * with isSaveScenePercent or isSaveColorTemperature for the upload dialog; while isOutput is set,
 * it is also sent live through oDALI._ptrGroupDataTransfer. Shared one-shot flags stop change
 * events from writing back when the code sets a control itself, and EditIndex picks the
 * highlighted panel and the undo/redo history.
 */
using EIBA.Interop.Falcon;
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;

namespace EvtaLia._5
{
    public partial class FrmGloableScene : Form
    {
        /// <summary>
        /// Set while the form or a tile's values are being loaded into the controls; every change
        /// handler checks it and returns after updating only its own display, so showing a scene
        /// never rewrites or re-sends it.
        /// </summary>
        bool isLoad = false;
        /// <summary>
        /// Re-entry guard between SetCbColorTemperature and
        /// cbColorTemperature_SelectedIndexChanged, so choosing a combo item from code does not
        /// push a value back into the scroll bar.
        /// </summary>
        bool isSetcbColorTemp = false;
        /// <summary>
        /// Index of the group chosen in group mode (cbType index 0); the worker uses it to test
        /// each address's GroupInclude entry.
        /// </summary>
        int CurrentSelectedGroupIndex = 0;
        /// <summary>
        /// Address chosen in address mode (cbType index 1). LoadGroupList sets it from an address
        /// ID, and the worker and the live commands use it directly as an index into
        /// oDALI.addressinfo and as the command target.
        /// </summary>
        int CurrentSelectedAddressIndex = 0;
        /// <summary>
        /// Scene shown for every address in group mode; address mode ignores it and lists all
        /// scenes of one address.
        /// </summary>
        int CurrentSelectedSceneIndex = 0;
        /// <summary>
        /// Re-entry guard for the tile layout pass, which moves child controls and toggles
        /// AutoScroll and can raise SizeChanged again.
        /// </summary>
        bool isPainting = false;
        /// <summary>
        /// Used both as the number of group entries in group mode and as the number of scene
        /// entries in the scene list.
        /// </summary>
        Byte SceneCount = 16;
        /// <summary>
        /// Signature passed to P1.Invoke so tiles built on the worker thread are added to P1 on the
        /// UI thread.
        /// </summary>
        delegate void AddSceneControl(UserScene tmp);
        /// <summary>
        /// Recreated by RunWorkerCompleted when a reload was asked for while it was busy, so its
        /// handlers are attached in two places that must stay in step.
        /// </summary>
        BackgroundWorker backgroundWorker1 = null;
        /// <summary>
        /// Polled once per loop pass in DoWork; setting it makes a running load stop adding tiles
        /// early.
        /// </summary>
        bool isStopBackground = false;
        /// <summary>
        /// Set when a reload is requested while the worker is still busy; RunWorkerCompleted sees
        /// it and starts a fresh load.
        /// </summary>
        bool isStartBackground = false;
        /// <summary>
        /// Copy of cbType.SelectedIndex that the worker thread reads instead of touching the combo
        /// box: 0 means group mode, 1 means address mode.
        /// </summary>
        int TypeSelectedIndex = 0;
        DALI oDALI = null;
        /// <summary>
        /// One-shot flag: sbScene_ValueChanged sets it before writing txtScene, and
        /// txtScene_TextChanged consumes it so that write is not treated as typed input.
        /// </summary>
        bool isChanged = false;
        /// <summary>
        /// One-shot flag consumed by txtColorTemperature_TextChanged, so text written by the
        /// scroll-bar handler does not feed back into the scroll bar.
        /// </summary>
        bool isChangeColor = false;
        /// <summary>
        /// Parameterless form for the designer; oDALI stays null, and Load and most handlers
        /// dereference it, so runtime use needs the DALI overload.
        /// </summary>
        public FrmGloableScene()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps the DALI object whose addressinfo list and scene records every handler reads and
        /// edits in place.
        /// </summary>
        public FrmGloableScene(DALI temp)
        {
            InitializeComponent();
            oDALI = temp;
        }

        /// <summary>
        /// Order matters here: isLoad stays true while cbType.SelectedIndex is set, so
        /// cbType_SelectedIndexChanged only sizes pnlGroup and returns, leaving the explicit list
        /// loads below to run once.
        /// </summary>
        private void FrmGloableScene_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            isLoad = true;
            cbColorTemperature.Items.Clear();
            // Fills seven preset entries from ini keys "00070" to "00076"; SetCbColorTemperature
            // and cbColorTemperature_SelectedIndexChanged treat the last entry as free entry and
            // read the others as numbers.
            for (int i = 0; i <= 6; i++) cbColorTemperature.Items.Add(PublicVariable.iniOthers.ReadValue("Public", "0007" + i.ToString()));

            txtColorTemperature.KeyPress += new KeyPressEventHandler(GlobalClass.txt_KeyPress);
            txtColorTemperature.KeyUp += new KeyEventHandler(GlobalClass.txt_KeyUp);

            // The worker supports cancellation, but loads are stopped through isStopBackground,
            // which DoWork polls.
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.WorkerSupportsCancellation = true;

            cbType.Items.Clear();
            cbType.Items.Add(PublicVariable.iniOthers.ReadValue("Public", "00060"));
            cbType.Items.Add(PublicVariable.iniOthers.ReadValue("Public", "00061"));
            cbType.SelectedIndex = TypeSelectedIndex;
            LoadGroupList(cbType.SelectedIndex);
            LoadScenList();
            // Cleared before the tile load so handlers fired while tiles arrive behave as normal
            // user edits.
            isLoad = false;
            LoadSceneControlList();

            // A global keyboard hook drives Ctrl multi-selection on the tiles; it is stopped in
            // FrmGloableScene_FormClosing.
            keyboardHook = new UserActivityHook();
            keyboardHook.KeyDownEvent += new KeyEventHandler(MyKeyDown);
            keyboardHook.KeyPressEvent += new KeyPressEventHandler(MyKeyPress);
            keyboardHook.KeyUpEvent += new KeyEventHandler(MyKeyUp);
            keyboardHook.Start();

            txtScene.KeyPress += new KeyPressEventHandler(PublicFunction.txt_KeyPress);
            txtScene.KeyUp += new KeyEventHandler(PublicFunction.txt_KeyUp);
        }

        #region ctr右键选择所有功能
        UserActivityHook keyboardHook;
        /// <summary>
        /// While any Ctrl key is held, every tile in P1 gets isMultiSelected, so a click adds to
        /// the selection instead of replacing it; MyKeyUp clears it again.
        /// </summary>
        public void MyKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.RControlKey || e.KeyCode == Keys.LControlKey || e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)//判断是否为控制键
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene)
                        {
                            (P1.Controls[i] as UserScene).isMultiSelected = true;
                        }
                    }
                }
            }
            catch
            { }
        }

        public void MyKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
            }
            catch
            { }
        }

        /// <summary>
        /// Clears multi-select on any key release, not only Ctrl, so releasing another key while
        /// Ctrl is still down also ends multi-selection.
        /// </summary>
        public void MyKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene)
                    {
                        (P1.Controls[i] as UserScene).isMultiSelected = false;
                    }
                }
            }
            catch
            { }
        }

        #endregion

        /// <summary>
        /// Runs on a worker thread. Group mode makes one tile per existing address whose
        /// GroupInclude entry for the chosen group is 1, showing the chosen scene. Address mode
        /// makes one tile per scene of the chosen address. Each tile is built here and handed to
        /// the UI thread with P1.Invoke, which waits until it is added, so tiles appear one by one
        /// in address order.
        /// </summary>
        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (TypeSelectedIndex == 0)
                {
                    for (int i = 0; i < oDALI.addressinfo.Count; i++)
                    {
                        if (isStopBackground) break;
                        // An address is listed only when it exists and belongs to the chosen
                        // group; GroupInclude is indexed by group number, so group index 0 reads
                        // element 0.
                        if (oDALI.addressinfo[i].IsExsit && oDALI.addressinfo[i].GroupInclude[CurrentSelectedGroupIndex] == 1)
                        {
                            // In group mode the fourth constructor argument is the address ID and
                            // the last is 0. In address mode it is the scene ID, and the last is
                            // the address index. The edit handlers later pick the addressinfo row
                            // from ItemIndex in group mode and from bytSceneUsedChnid in address
                            // mode.
                            UserScene tmp = new UserScene(oDALI.addressinfo[i].mySceneInfo[CurrentSelectedSceneIndex], oDALI.addressinfo[i].bytLightType, oDALI.isHaveColorTemperature, Convert.ToInt32(oDALI.addressinfo[i].ID),TypeSelectedIndex, oDALI, 0);
                            tmp.lbID.Text = "A" + oDALI.addressinfo[i].ID.ToString();
                            AddSceneControl d = new AddSceneControl(ThreadFunction);
                            P1.Invoke(d, new object[] { tmp });
                        }
                    }
                }
                else
                {
                    // The byte counter works because a scene list shorter than 256 entries ends
                    // the loop before the counter wraps.
                    for (byte i = 0; i < oDALI.addressinfo[CurrentSelectedAddressIndex].mySceneInfo.Count; i++)
                    {
                        if (isStopBackground) break;
                        UserScene tmp = new UserScene(oDALI.addressinfo[CurrentSelectedAddressIndex].mySceneInfo[i], oDALI.addressinfo[CurrentSelectedAddressIndex].bytLightType, oDALI.isHaveColorTemperature, Convert.ToInt32(oDALI.addressinfo[CurrentSelectedAddressIndex].mySceneInfo[i].SceneID), TypeSelectedIndex, oDALI, Convert.ToByte(CurrentSelectedAddressIndex));
                        AddSceneControl d = new AddSceneControl(ThreadFunction);
                        P1.Invoke(d, new object[] { tmp });
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The click handler is attached before the tile
        /// joins P1, whose ControlAdded event immediately re-runs the layout.
        /// </summary>
        private void ThreadFunction(UserScene tmp)
        {
            tmp.UserControlClick += new UserScene.EventHandler(tmp_UserControlClick);
            P1.Controls.Add(tmp);
        }

        #region userScene 选择功能
        /// <summary>
        /// Loads the clicked tile's values into the toolbar panels and sets the undo/redo buttons.
        /// It runs with isLoad true, so control changes made here only update the displays. When e
        /// is not null (a real click), it then sends the current level and colour temperature live.
        /// Code that only needs a refresh, such as undo, redo and CheckUndoRedoEnable, passes null
        /// and sends nothing.
        /// </summary>
        void tmp_UserControlClick(object sender, EventArgs e)
        {
            try
            {
                pnlSceneLevel.Visible = true;
                isLoad = true;
                // True when at most one tile is clicked; with two or more, the panels cannot show
                // one scene's values, so undo/redo is disabled and the controls are reset further
                // down.
                bool isValid = CheckSelectedCount();
                tsbPrevious.Enabled = isValid;
                tsbNext.Enabled = isValid;
                if(isValid)
                {
                    // The history matching EditIndex decides the buttons. With one stored step
                    // both are off; at step 0 only redo is on; at the last step only undo is on;
                    // in between both stay on. For example, with 3 steps and index 1, undo goes to
                    // step 0 and redo goes to step 2.
                    if (EditIndex == (int)EditIndexEnum.SceneList)
                    {
                        if ((sender as UserScene).mySceneInfo.SceneOperation.Count == 1)
                        {
                            tsbPrevious.Enabled = false;
                            tsbNext.Enabled = false;
                        }
                        else if ((sender as UserScene).mySceneInfo.SceneOperation.Count > 1 && (sender as UserScene).mySceneInfo.SceneRedoUndoIndex == 0)
                        {
                            tsbPrevious.Enabled = false;
                            tsbNext.Enabled = true;
                        }
                        else if ((sender as UserScene).mySceneInfo.SceneOperation.Count > 1 && (sender as UserScene).mySceneInfo.SceneRedoUndoIndex == (sender as UserScene).mySceneInfo.SceneOperation.Count - 1)
                        {
                            tsbPrevious.Enabled = true;
                            tsbNext.Enabled = false;
                        }

                        setPanleYellow(pnlSceneLevel);
                        // For device types above 13, the address's bytCurrentColorLightType
                        // chooses the colour panel: 128 uses the six-channel pnlColor, 16 uses
                        // pnlXY, and anything else uses pnlColorTemperature. Lower device types
                        // always use the colour-temperature panel.
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            // In address mode the tile's ItemIndex came from a scene ID, so the
                            // tile's bytSceneUsedChnid is used as the addressinfo index instead.
                            Byte ID = (Byte)((sender as UserScene).ItemIndex);
                            if (cbType.SelectedIndex == 1)
                            {
                                ID = (sender as UserScene).bytSceneUsedChnid;
                            }
                            Byte tmpType = oDALI.addressinfo[ID].bytCurrentColorLightType;
                            if (tmpType == 128)
                            {
                                setPanelWhite(pnlColor);
                            }
                            else if (tmpType == 16)
                            {
                                setPanelWhite(pnlXY);
                            }
                            else
                            {
                                setPanelWhite(pnlColorTemperature);
                            }
                        }
                        else
                        {
                            setPanelWhite(pnlColorTemperature);
                        }
                    }
                    else if (EditIndex == (int)EditIndexEnum.ColorTemperature)
                    {
                        if ((sender as UserScene).mySceneInfo.ColorTemperatureOperation.Count == 1)
                        {
                            tsbPrevious.Enabled = false;
                            tsbNext.Enabled = false;
                        }
                        else if ((sender as UserScene).mySceneInfo.ColorTemperatureOperation.Count > 1 && (sender as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex == 0)
                        {
                            tsbPrevious.Enabled = false;
                            tsbNext.Enabled = true;
                        }
                        else if ((sender as UserScene).mySceneInfo.ColorTemperatureOperation.Count > 1 && (sender as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex == (sender as UserScene).mySceneInfo.ColorTemperatureOperation.Count - 1)
                        {
                            tsbPrevious.Enabled = true;
                            tsbNext.Enabled = false;
                        }
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            Byte ID = (Byte)((sender as UserScene).ItemIndex);
                            if (cbType.SelectedIndex == 1)
                            {
                                ID = (sender as UserScene).bytSceneUsedChnid;
                            }
                            Byte tmpType = oDALI.addressinfo[ID].bytCurrentColorLightType;
                            if (tmpType == 128)
                            {
                                setPanleYellow(pnlColor);
                            }
                            else if (tmpType == 16)
                            {
                                setPanleYellow(pnlXY);
                            }
                            else
                            {
                                setPanleYellow(pnlColorTemperature);
                            }
                        }
                        else
                        {
                            setPanleYellow(pnlColorTemperature);
                        }
                        setPanelWhite(pnlSceneLevel);
                    }
                    chbScene.Checked = (sender as UserScene).chbEnable.Checked;
                    if (chbScene.Checked)
                    {
                        txtScene.Text = (sender as UserScene).mySceneInfo.ScenePercent.ToString();
                        if (!(oDALI.bytCurrentDeviceType > 13))
                        {//反算
                            // Reverses the level curve to find the scroll-bar percent for device
                            // types up to 13: value = round(10^((3p − 3)/253 − 1)). For p = 254:
                            // 759/253 − 1 = 2, so 100%. For p = 170: 507/253 − 1 ≈ 1.004, so 10%.
                            // For p = 1 the exponent is −1, which rounds to 0. The p = 0 case is
                            // forced to 0 explicitly.
                            Byte PercentAry = (sender as UserScene).mySceneInfo.ScenePercent;
                            double score = ((3 * PercentAry - 3) / 253.0d) - 1;
                            double tmpInt = Math.Round(Math.Pow(10, score), 0);
                            if (PercentAry == 0) tmpInt = 0;
                            int SceneValue
                                  = Convert.ToInt32(tmpInt);
                            sbScene.Value = SceneValue;
                        }
                        else
                        {
                            sbScene.Value = (Int32)(sender as UserScene).mySceneInfo.ScenePercent;
                        }
                    }

                    if (oDALI.bytCurrentDeviceType > 13)
                    {
                        Byte ID = (Byte)((sender as UserScene).ItemIndex);
                        if (cbType.SelectedIndex == 1)
                        {
                            ID = (sender as UserScene).bytSceneUsedChnid;
                        }
                        Byte tmpType = oDALI.addressinfo[ID].bytCurrentColorLightType;
                        if (tmpType == 128)
                        {
                            pnlColor.Visible = true;
                            pnlXY.Visible = false;
                            pnlColorTemperature.Visible = false;
                            chbColor.Checked = (sender as UserScene).chbColorTemperature.Checked;
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                // bytAryColor may not exist yet; a six-byte array is created so
                                // the reads below and later edits always have a buffer.
                                if ((sender as UserScene).mySceneInfo.bytAryColor == null) (sender as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                numR.Value = (sender as UserScene).mySceneInfo.bytAryColor[0];
                                numG.Value = (sender as UserScene).mySceneInfo.bytAryColor[1];
                                numB.Value = (sender as UserScene).mySceneInfo.bytAryColor[2];
                                numW.Value = (sender as UserScene).mySceneInfo.bytAryColor[3];
                                numA.Value = (sender as UserScene).mySceneInfo.bytAryColor[4];
                                numF.Value = (sender as UserScene).mySceneInfo.bytAryColor[5];
                            }
                            else
                            {
                                sbColorTemperature.Value = (sender as UserScene).mySceneInfo.ColorTemperature;
                            }
                        }
                        else if(tmpType==16)
                        {
                            pnlXY.Visible = true;
                            pnlColor.Visible = false;
                            pnlColorTemperature.Visible = false;
                            ckbXY.Checked = (sender as UserScene).chbColorTemperature.Checked;
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                if ((sender as UserScene).mySceneInfo.bytAryColor == null) (sender as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                // XY coordinates are stored as hundredths in bytes 0 and 1, so a
                                // stored 33 is shown as 0.33.
                                double x = Math.Round(Convert.ToInt16((sender as UserScene).mySceneInfo.bytAryColor[0]) / 100.0, 2);
                                tbXValue.Text=x.ToString();
                                double y = Math.Round(Convert.ToInt16((sender as UserScene).mySceneInfo.bytAryColor[1]) / 100.0, 2);
                                tbYValue.Text = y.ToString();
                            }
                        }
                        else
                        {
                            // A tile that labels its colour temperature "N/A" gets no colour panel
                            // at all.
                            if ((sender as UserScene).lbColorTemperature.Text == "N/A")
                            {
                                pnlXY.Visible = false;
                                pnlColor.Visible = false;
                                pnlColorTemperature.Visible = false;
                            }
                            else
                            {
                                pnlColorTemperature.Visible = true;
                                pnlXY.Visible = false;
                                pnlColor.Visible = false;
                                chbColorTemperature.Checked = (sender as UserScene).chbColorTemperature.Checked;
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    if ((sender as UserScene).mySceneInfo.bytAryColor == null) (sender as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                    // For device types above 13 the temperature is stored
                                    // big-endian in bytes 0 and 1. Bytes 25 and 100 give 25 × 256
                                    // + 100 = 6500.
                                    sbColorTemperature.Value = (sender as UserScene).mySceneInfo.bytAryColor[0] * 256 + (sender as UserScene).mySceneInfo.bytAryColor[1];
                                }
                                else
                                {
                                    sbColorTemperature.Value = (sender as UserScene).mySceneInfo.ColorTemperature;
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((sender as UserScene).lbColorTemperature.Text == "N/A")
                        {
                            pnlColorTemperature.Visible = false;
                        }
                        else
                        {
                            pnlColorTemperature.Visible = true;
                            chbColorTemperature.Checked = (sender as UserScene).chbColorTemperature.Checked;
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                if ((sender as UserScene).mySceneInfo.bytAryColor == null) (sender as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                sbColorTemperature.Value = (sender as UserScene).mySceneInfo.bytAryColor[0] * 256 + (sender as UserScene).mySceneInfo.bytAryColor[1];
                            }
                            else
                            {
                                sbColorTemperature.Value = (sender as UserScene).mySceneInfo.ColorTemperature;
                            }
                        }
                    }
                }
                else
                {
                    // Multi-selection branch: both checkboxes are forced on and both scroll bars
                    // are reset instead of showing any one tile's values.
                    tsbPrevious.Enabled = false;
                    tsbNext.Enabled = false;
                    chbScene.Checked = true;
                    sbScene.Value = 0;
                    chbColorTemperature.Checked = true;
                    sbColorTemperature.Value = 0;
                }
                // These handlers are called directly while isLoad is still true, so they only
                // refresh control visibility and the level label. The checkbox and value events
                // may not fire when a value is unchanged, so they are called here to make sure the
                // display is current.
                chbScene_CheckedChanged(null,null);
                chbColorTemperature_CheckedChanged(null, null);
                sbScene_ValueChanged(sbScene,null);
                sbColorTemperature_ValueChanged(sbColorTemperature,null);

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
            isLoad = false;
            // Live output follows only a real click; refreshes pass a null e and so do not re-send
            // commands.
            if(e!=null)
            {
                if (chbScene.Checked)
                {
                    sbScene_MouseCaptureChanged(sbScene, e);
                }
                if (chbColorTemperature.Visible && chbColorTemperature.Checked)
                {
                    sbColorTemperature_MouseCaptureChanged(sbColorTemperature, e);
                }
            }

        }

        /// <summary>
        /// Selects the preset whose first space-separated word, with "K" removed, equals the value,
        /// and disables free entry. For example, an item starting "6500K" matches 6500. The last
        /// item is never parsed; it is chosen when no preset matches and turns txtColorTemperature
        /// back on.
        /// </summary>
        void SetCbColorTemperature(int intValue)
        {
            try
            {
                isSetcbColorTemp = true;
                bool ischange = false;
                for (int i = 0; i < cbColorTemperature.Items.Count - 1; i++)
                {
                    string tmp = cbColorTemperature.Items[i].ToString();
                    tmp = tmp.Split(' ')[0].ToString();
                    tmp = tmp.Replace("K", "");
                    if (Convert.ToInt32(tmp) == intValue)
                    {
                        cbColorTemperature.SelectedIndex = i;
                        ischange = true;
                        txtColorTemperature.Enabled = false;
                        break;
                    }
                }
                if (!ischange)
                {
                    cbColorTemperature.SelectedIndex = cbColorTemperature.Items.Count - 1;
                    txtColorTemperature.Enabled = true;
                }
            }
            catch { }
            // Cleared outside the try, so an item that fails to parse cannot leave the guard set.
            isSetcbColorTemp = false;
        }

        /// <summary>
        /// 用于检查被选中的套数
        /// </summary>
        /// <returns>true:可用 false:不可用</returns>
        bool CheckSelectedCount()
        {
            // Returns true for zero or one clicked tile and false once a second is found. Callers
            // then act on the single clicked tile when there is one.
            bool tmp = true;
            int count = 0;
            for (int i = 0; i < P1.Controls.Count; i++)
            {
                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                {
                    count++;
                    if (count >= 2)
                    {
                        tmp = false;
                        break;
                    }
                }
            }
            return tmp;
        }
        #endregion

        #region 用于读取组或者地址
        /// <summary>
        /// Rebuilds the left list. Type 0 gives SceneCount group entries named from the ini prefix.
        /// Type 1 gives one entry per existing address, with ItemIndex set to the address ID. The
        /// entry matching the stored selection is highlighted.
        /// </summary>
        void LoadGroupList(int Type)
        {
            try
            {
                GlobalClass.DisposePanel(pnlGroup);
                int count = SceneCount;
                if (Type == 1)
                {
                    count = oDALI.addressinfo.Count;
                }

                bool isIn = false;
                for (int i = 1; i <= count; i++)
                {
                    if (Type == 1 && !oDALI.addressinfo[i - 1].IsExsit) continue;
                    UserZoneItem tmp = new UserZoneItem();
                    if (Type == 0) tmp.lbName.Text = PublicVariable.iniOthers.ReadValue("Public", "0006" + Type.ToString()) + i.ToString();
                    else if (Type == 1) tmp.lbName.Text = "A" + (i - 1).ToString();
                    tmp.ItemIndex = i - 1;
                    if (Type == 1) tmp.ItemIndex = oDALI.addressinfo[i - 1].ID;
                    tmp.Dock = DockStyle.Top;
                    tmp.UserControlClick += new UserZoneItem.EventHandler(Group_UserControlClick);
                    pnlGroup.Controls.Add(tmp);
                    // Each new entry moves to z-order 0. Docking runs from the end of the
                    // collection, so the first entry created sits at the top and the list reads in
                    // ascending order.
                    pnlGroup.Controls.SetChildIndex(tmp, 0);
                    if (Type == 0)
                    {
                        if (CurrentSelectedGroupIndex == tmp.ItemIndex)
                        {
                            tmp.isClicked = true;
                            tmp.setYellowColor();
                        }
                    }
                    else if (Type == 1)
                    {
                        if (CurrentSelectedAddressIndex == tmp.ItemIndex)
                        {
                            tmp.isClicked = true;
                            tmp.setYellowColor();
                            isIn = true;
                        }
                    }
                }
                // If the stored address no longer exists, the selection falls back to the last
                // control in the collection. That is the first address created, shown at the top
                // of the list.
                if (pnlGroup.Controls.Count > 0 && Type == 1 && !isIn)
                {
                    CurrentSelectedAddressIndex = (pnlGroup.Controls[pnlGroup.Controls.Count - 1] as UserZoneItem).ItemIndex;
                    (pnlGroup.Controls[pnlGroup.Controls.Count - 1] as UserZoneItem).isClicked = true;
                    (pnlGroup.Controls[pnlGroup.Controls.Count - 1] as UserZoneItem).setYellowColor();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Stores the picked group or address according to the current mode, then reloads the tiles
        /// for it.
        /// </summary>
        void Group_UserControlClick(object sender, EventArgs e)
        {
            try
            {
                if (cbType.SelectedIndex == 0)
                {
                    CurrentSelectedGroupIndex = (sender as UserZoneItem).ItemIndex;
                }
                else if (cbType.SelectedIndex == 1)
                {
                    CurrentSelectedAddressIndex = (sender as UserZoneItem).ItemIndex;
                }
                LoadSceneControlList();
            }
            catch { }
        }

        /// <summary>
        /// Builds SceneCount scene entries with zero-based ItemIndex values, so the first entry
        /// selects scene index 0; the list is stacked like the group list.
        /// </summary>
        void LoadScenList()
        {
            try
            {
                GlobalClass.DisposePanel(pnlScene);
                for (int i = 1; i <= SceneCount; i++)
                {
                    UserZoneItem tmp = new UserZoneItem();
                    tmp.lbName.Text = PublicVariable.iniOthers.ReadValue("Public", "00059") + i.ToString();
                    tmp.ItemIndex = i - 1;
                    tmp.Dock = DockStyle.Top;
                    tmp.UserControlClick += new UserZoneItem.EventHandler(Scene_UserControlClick);
                    pnlScene.Controls.Add(tmp);
                    pnlScene.Controls.SetChildIndex(tmp, 0);
                    if (CurrentSelectedSceneIndex == tmp.ItemIndex)
                    {
                        tmp.isClicked = true;
                        tmp.setYellowColor();
                    }
                }
            }
            catch
            { }
        }

        void Scene_UserControlClick(object sender, EventArgs e)
        {
            try
            {
                CurrentSelectedSceneIndex = (sender as UserZoneItem).ItemIndex;
                LoadSceneControlList();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Stops any running load, clears the tiles and starts a new load. If the worker is still
        /// busy, it only records isStartBackground, and RunWorkerCompleted starts the new load once
        /// the old one has ended. That way two loads never add tiles to P1 at the same time.
        /// </summary>
        void LoadSceneControlList()
        {
            try
            {
                // Set before anything else so a running DoWork leaves its loop at its next check.
                isStopBackground = true;
                GlobalClass.DisposePanel(P1);
                if (backgroundWorker1.IsBusy) isStartBackground = true;
                else
                {
                    tsbNext.Enabled = false;
                    tsbPrevious.Enabled = false;
                    pnlSceneLevel.Visible = false;
                    pnlColorTemperature.Visible = false;
                    pnlColor.Visible = false;
                    pnlXY.Visible = false;
                    // Cleared only when starting immediately; the busy path leaves it set so the
                    // old load keeps stopping.
                    isStopBackground = false;
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread after a load ends. A reload requested during the load resets the
        /// panels, clears any tiles added meanwhile, and starts a fresh worker with the same
        /// handlers.
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (isStartBackground)
                {
                    tsbNext.Enabled = false;
                    tsbPrevious.Enabled = false;
                    pnlSceneLevel.Visible = false;
                    pnlColorTemperature.Visible = false;
                    pnlColor.Visible = false;
                    pnlXY.Visible = false;
                    GlobalClass.DisposePanel(P1);
                    isStartBackground = false;
                    isStopBackground = false;
                    backgroundWorker1 = new BackgroundWorker();
                    backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                    backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                    backgroundWorker1.WorkerSupportsCancellation = true;
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch { }
        }

        #region Undo Redo
        /// <summary>
        /// Redo for the one clicked tile: it steps the history index matching EditIndex forward,
        /// when not already at the last entry, and copies that entry into the scene. It then
        /// refreshes the tile and, with a null event, the panels and buttons. Only the first
        /// clicked tile is handled. Redo also flags the scene for upload.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (EditIndex == (int)EditIndexEnum.SceneList)
                        {
                            if ((P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex >= 0 && (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation.Count > 0 && (P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex < (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation.Count - 1)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex++;
                                (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation[(P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex];
                                (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                            }
                        }
                        else if (EditIndex == (int)EditIndexEnum.ColorTemperature)
                        {
                            if ((P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex >= 0 && (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation.Count > 0 && (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex < (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation.Count - 1)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex++;
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation[(P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex];
                                (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                            }
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        tmp_UserControlClick((P1.Controls[i] as UserScene), null);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Undo for the one clicked tile: it steps the history index matching EditIndex back, when
        /// above 0, and copies that entry into the scene. For example, with index 2 it moves to 1
        /// and loads SceneOperation[1]. The tile and the panels are then refreshed without sending
        /// anything.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (EditIndex == (int)EditIndexEnum.SceneList)
                        {
                            if ((P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex > 0 && (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation.Count > 0 && (P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex < (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation.Count)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex--;
                                (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = (P1.Controls[i] as UserScene).mySceneInfo.SceneOperation[(P1.Controls[i] as UserScene).mySceneInfo.SceneRedoUndoIndex];
                            }
                        }
                        else if (EditIndex == (int)EditIndexEnum.ColorTemperature)
                        {
                            if ((P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex > 0 && (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation.Count > 0 && (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex < (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation.Count)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex--;
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureOperation[(P1.Controls[i] as UserScene).mySceneInfo.ColorTemperatureRedoUndoIndex];
                            }
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        tmp_UserControlClick((P1.Controls[i] as UserScene), null);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region 选择类型方法
        /// <summary>
        /// Switching mode shows the scene list only in group mode and widens the left list to the
        /// combo width in address mode. During Load (isLoad) it stops there, and otherwise it
        /// rebuilds the lists and tiles.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TypeSelectedIndex = cbType.SelectedIndex;
                pnlScene.Visible = (TypeSelectedIndex == 0);
                if (TypeSelectedIndex == 1)
                {
                    pnlGroup.Width = cbType.Width;
                }
                else
                {
                    pnlGroup.Width = 100;
                }
                if (isLoad) return;
                LoadGroupList(TypeSelectedIndex);
                LoadSceneControlList();

            }
            catch { }
        }
        #endregion

        #region 优化使得滚动面板的UserContrl相连
        /// <summary>
        /// Lays the tiles out in rows with 10-pixel gaps and a 5-pixel margin, wrapping when the
        /// next tile would not fit. For example, with width 1032 and 200-pixel tiles, they land at
        /// x = 5, 215, 425 and 635. Then 840 + 10 &gt; 1032 − 200, so the fifth wraps to a new row
        /// placed below the tallest tile of the row.
        /// </summary>
        private void P10_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (isPainting) return;
                Int32 currentX = 0;
                Int32 currentY = 0;
                Int32 Height = 0;
                isPainting = true;
                (sender as Panel).AutoScroll = false;
                for (Int32 i = 0; i < (sender as Panel).Controls.Count; i++)
                {
                    Control pnt = (sender as Panel).Controls[i];
                    // Each tile's Tag is overwritten with its position in the collection.
                    pnt.Tag = i;
                    if (currentX + 10 > (sender as Panel).Width - pnt.Width)
                    {
                        currentX = 0;
                        currentY = currentY + Height + 10;
                        Height = pnt.Height;
                    }

                    pnt.Left = currentX + 5;
                    pnt.Top = currentY + 5;
                    currentX = currentX + pnt.Width + 10;
                    if (pnt.Height > Height) Height = pnt.Height;
                }
                (sender as Panel).AutoScroll = true;
                isPainting = false;
                (sender as Panel).AutoScrollPosition = new Point(Input_X_Value, Input_Y_Value);
            }
            catch { }
        }

        /// <summary>
        /// Last scroll offsets seen in P10_Scroll, reapplied after each layout so adding tiles does
        /// not jump the view back to the top.
        /// </summary>
        int Input_X_Value;
        int Input_Y_Value;
        private void P10_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                {
                    Input_X_Value = e.NewValue;
                }
                if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                {
                    Input_Y_Value = e.NewValue;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Opens the upload dialog only when some existing address has at least one scene flagged
        /// for saving. Otherwise it shows an information message and returns.
        /// </summary>
        private void tsbUpload_Click(object sender, EventArgs e)
        {
            bool hasScenesToUpload = oDALI.addressinfo.Where(P => P.IsExsit).ToList().Where(P => P.mySceneInfo.Where(S => S.isSaveScenePercent || S.isSaveColorTemperature).Count() > 0).Count() > 0;
            if (!hasScenesToUpload)
            {
                System.Windows.Forms.MessageBox.Show(PublicVariable.iniOthers.ReadValue("FrmLamTest", "00002"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                return;
            }
            FrmDownloadShow Tmp = new FrmDownloadShow(9, oDALI);
            Tmp.ShowDialog();


        }


        /// <summary>
        /// After the OK-only message box, every tile's level is set to 0, enabled and flagged for
        /// upload. A single selection then reloads into the panels without sending anything.
        /// </summary>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (P1.Controls.Count == 0) return;
                if (System.Windows.Forms.MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00062"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene)
                        {
                            (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = 0;
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                            (P1.Controls[i] as UserScene).chbEnable.Checked = true;
                            (P1.Controls[i] as UserScene).lbScene.Text = "0%";
                        }
                    }
                    if (CheckSelectedCount())
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                tmp_UserControlClick((P1.Controls[i] as UserScene), null);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Stops the global hook so its callbacks stop touching P1, and stops any running load.
        /// </summary>
        private void FrmGloableScene_FormClosing(object sender, FormClosingEventArgs e)
        {
            keyboardHook.Stop();
            isStopBackground = true;
        }
        /// <summary>
        /// Re-runs the layout for each tile added by the worker, so tiles are placed as they
        /// arrive.
        /// </summary>
        private void P1_ControlAdded(object sender, ControlEventArgs e)
        {
            P10_SizeChanged(P1, null);
        }

        /// <summary>
        /// One-shot flag set by txtScene_TextChanged before it moves the scroll bar, so
        /// sbScene_ValueChanged only updates its label for that change.
        /// </summary>
        bool isSetValuebyTextbox = false;
        /// <summary>
        /// 场景亮度发送命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sbScene_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Set before txtScene is written below, so the resulting TextChanged is skipped.
                isChanged = true;
                lbScene1.Text = sbScene.Value.ToString() + "%";
                if (isLoad) return;
                if (isSetValuebyTextbox)
                {
                    isSetValuebyTextbox = false;
                    return;
                }
                EditIndex = (int)EditIndexEnum.SceneList;
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        Byte tmp = 0;
                        if (oDALI.bytCurrentDeviceType < 21)
                        {
                            tmp = PublicVariable.ArayDALIPercent[sbScene.Value * 255 / 100];
                        }
                        else
                        {
                            tmp = Convert.ToByte(sbScene.Value);
                        }

                        // The text box shows the stored level, not the scroll-bar percent.
                        txtScene.Text = tmp.ToString();
                        (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = tmp;
                        (P1.Controls[i] as UserScene).getInfo();
                        (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                    }
                }
                CheckUndoRedoEnable();
            }
            catch
            { }
        }
        /// <summary>
        /// With a single clicked tile, re-runs the tile click with a null event so the panels and
        /// undo/redo buttons reflect the edit, with no live output.
        /// </summary>
        void CheckUndoRedoEnable()
        {
            try
            {
                if (CheckSelectedCount())
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            tmp_UserControlClick((P1.Controls[i] as UserScene), null);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Checking stores txtScene's number as the level of each clicked tile; unchecking stores
        /// 255. Both are flagged for upload. An empty or non-numeric txtScene throws inside the
        /// try, so the remaining tiles and the refresh are skipped.
        /// </summary>
        private void chbScene_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                sbScene.Visible = chbScene.Checked;
                lbScene1.Visible = chbScene.Checked;
                txtScene.Visible = chbScene.Checked;
                if (isLoad) return;
                if (chbScene.Checked)
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = Convert.ToByte(txtScene.Text);
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = 255;
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                        }
                    }
                }
                CheckUndoRedoEnable();
            }
            catch { }
        }

        /// <summary>
        /// 色温控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbColorTemperature_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                sbColorTemperature.Visible = chbColorTemperature.Checked;
                txtColorTemperature.Visible = chbColorTemperature.Checked;
                cbColorTemperature.Visible = chbColorTemperature.Checked;
                lbK.Visible = chbColorTemperature.Checked;
                if (isLoad) return;
                if (oDALI.bytCurrentDeviceType > 13)
                {
                    // For device types above 13, nothing is stored while the temperature panel is
                    // hidden. bytAryColor also holds RGBWAF and XY data, which this would
                    // overwrite.
                    if (!pnlColorTemperature.Visible) return;
                }
                if (chbColorTemperature.Checked)
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                                if (cbType.SelectedIndex == 1)
                                {
                                    ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                                }
                                Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(sbColorTemperature.Value / 256);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(sbColorTemperature.Value % 256);
                            }
                            else
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = Convert.ToInt32(sbColorTemperature.Value);
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = 255;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 255;
                            }
                            else
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = 65535;
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }

                CheckUndoRedoEnable();
            }
            catch { }
        }

        /// <summary>
        /// Shows the value in the preset combo and text box, then, unless isLoad is set, stores it
        /// in each clicked tile. Device types above 13 store it only while the checkbox is on,
        /// split into high and low bytes; lower types store it as ColorTemperature. For example,
        /// 6500 becomes bytes 25 and 100.
        /// </summary>
        private void sbColorTemperature_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Consumed by the TextChanged that the next assignment raises.
                isChangeColor = true;
                SetCbColorTemperature(sbColorTemperature.Value);
                txtColorTemperature.Text = sbColorTemperature.Value.ToString();
                txtColorTemperature.SelectionStart = txtColorTemperature.TextLength;
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            if (chbColorTemperature.Checked)
                            {
                                Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                                if (cbType.SelectedIndex == 1)
                                {
                                    ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                                }
                                Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(sbColorTemperature.Value / 256);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(sbColorTemperature.Value % 256);
                            }
                        }
                        else
                        {
                            (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = sbColorTemperature.Value;
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                    }
                }
                CheckUndoRedoEnable();
            }
            catch { }
        }

        /// <summary>
        /// Normalises the typed text through PublicFunction.IsNumStringMode with bounds 0 and 10000
        /// and moves the scroll bar to it, which stores the value through
        /// sbColorTemperature_ValueChanged.
        /// </summary>
        private void txtColorTemperature_Leave(object sender, EventArgs e)
        {
            txtColorTemperature.Text = PublicFunction.IsNumStringMode(txtColorTemperature.Text, 0, 10000, false);
            txtColorTemperature.SelectionStart = txtColorTemperature.TextLength;
            sbColorTemperature.Value = Convert.ToInt32(txtColorTemperature.Text);
        }

        /// <summary>
        /// Enter does the same as leaving the box, then sends the value live.
        /// </summary>
        private void txtColorTemperature_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    txtColorTemperature.Text = PublicFunction.IsNumStringMode(txtColorTemperature.Text, 0, 10000, false);
                    txtColorTemperature.SelectionStart = txtColorTemperature.TextLength;
                    sbColorTemperature.Value = Convert.ToInt32(txtColorTemperature.Text);
                    sbColorTemperature_MouseCaptureChanged(sbColorTemperature, null);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs when the scroll bar gains or loses mouse capture, so the level is sent once per
        /// drag instead of on every step. Group mode sends one command per clicked tile, targeting
        /// its ItemIndex. Address mode sends one command for the chosen address. The level is read
        /// from txtScene.
        /// </summary>
        private void sbScene_MouseCaptureChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.SceneList;
                if (isOutput)
                {
                    if (cbType.SelectedIndex == 0)
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                // The message is built from fixed fields, then the target, then a
                                // fixed field, then the level and trailing zeros.
                                string tmp = "0 13 255 255 1 " + Target + " 1 " + Convert.ToInt32(txtScene.Text.Trim()).ToString() + " 0 0 0 0 0 0";
                                this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string tmp = "0 13 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 " + Convert.ToInt32(txtScene.Text.Trim()).ToString() + " 0 0 0 0 0 0";
                                this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                // In address mode every tile is on the same address, so one
                                // command is enough.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        #region 色温和亮度色调发送
        /// <summary>
        /// Sends the scroll-bar temperature live when mouse capture changes, and also from the
        /// Enter key, the preset combo and a real tile click. The value is split into high and low
        /// bytes, so 6500 is sent as "25 100". Device types above 13 use a different fixed prefix
        /// with an extra field before the two bytes.
        /// </summary>
        private void sbColorTemperature_MouseCaptureChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                if (isOutput)
                {
                    if (cbType.SelectedIndex == 0)
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    string tmp = "0 88 255 255 1 " + Target + " 1 32 " + (sbColorTemperature.Value / 256).ToString() + " " + (sbColorTemperature.Value % 256).ToString() + " 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                }
                                else
                                {
                                    string tmp = "0 47 255 255 1 " + Target + " 1 " + (sbColorTemperature.Value / 256).ToString() + " " + (sbColorTemperature.Value % 256).ToString() + " 0 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string tmp;
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    tmp = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 32 " + (sbColorTemperature.Value / 256).ToString() + " " + (sbColorTemperature.Value % 256).ToString() + " 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                }
                                else
                                {
                                    tmp = "0 47 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 " + (sbColorTemperature.Value / 256).ToString() + " " + (sbColorTemperature.Value % 256).ToString() + " 0 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        #endregion

        #region 工具栏控制
        /// <summary>
        /// In System render mode, the painting clip is narrowed to leave out the strip's bottom two
        /// pixels.
        /// </summary>
        private void toolStrip1_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if ((sender as ToolStrip).RenderMode == ToolStripRenderMode.System)
                {
                    Rectangle RC = new Rectangle(0, 0, toolStrip1.Width, toolStrip1.Height - 2);
                    e.Graphics.SetClip(RC);
                }
            }
            catch { }
        }
        #endregion

        #region 滚动面板控制
        /// <summary>
        /// Hover highlight for the level panel, shown only while it is not the panel being edited;
        /// P13_MouseLeave restores white.
        /// </summary>
        private void P13_MouseMove(object sender, MouseEventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.SceneList) setPanelLightBlue(pnlSceneLevel);
        }

        private void P13_MouseLeave(object sender, EventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.SceneList) setPanelWhite(pnlSceneLevel);
        }

        /// <summary>
        /// Helpers that colour a panel: yellow marks the active editor, light blue marks hover, and
        /// white is idle.
        /// </summary>
        private void setPanleYellow(Control sender)
        {
            sender.BackColor = Color.Yellow;
        }

        private void setPanelLightBlue(Control sender)
        {
            sender.BackColor = Color.LightBlue;
        }

        private void setPanelWhite(Control sender)
        {
            sender.BackColor = Color.White;
        }

        private void pnlSceneLevel_Click(object sender, EventArgs e)
        {
            EditIndex = (int)EditIndexEnum.SceneList;
        }

        private void sbScene_Scroll(object sender, ScrollEventArgs e)
        {           
            EditIndex = (int)EditIndexEnum.SceneList;
        }

        private void pnlColorTemperature_Click(object sender, EventArgs e)
        {
            EditIndex = (int)EditIndexEnum.ColorTemperature;
        }

        private void sbColorTemperature_Scroll(object sender, ScrollEventArgs e)
        {
            EditIndex = (int)EditIndexEnum.ColorTemperature;
        }

        /// <summary>
        /// Repositions the row at each paint so each control starts 2 pixels after the previous
        /// one. With the checkbox at x 5 and width 93, the scroll bar starts at 100, the combo at
        /// 272, the text box at 418 and the "K" label at 480.
        /// </summary>
        private void pnlColorTemperature_Paint(object sender, PaintEventArgs e)
        {
            sbColorTemperature.Left = chbColorTemperature.Left + chbColorTemperature.Width + 2;
            cbColorTemperature.Left = sbColorTemperature.Left + sbColorTemperature.Width + 2;
            txtColorTemperature.Left = cbColorTemperature.Left + cbColorTemperature.Width + 2;
            lbK.Left = txtColorTemperature.Left + txtColorTemperature.Width + 2;
        }
        /// <summary>
        /// Same chaining for the level row: the scroll bar follows the checkbox and the percent
        /// label follows the scroll bar; txtScene keeps its designer position.
        /// </summary>
        private void pnlSceneLevel_Paint(object sender, PaintEventArgs e)
        {
            sbScene.Left = chbScene.Left + chbScene.Width + 2;
            lbScene1.Left = sbScene.Left + sbScene.Width + 2;
        }

        private void pnlColorTemperature_MouseLeave(object sender, EventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.ColorTemperature)
            {
                setPanelWhite(pnlColorTemperature);
            }
        }

        private void pnlColorTemperature_MouseMove(object sender, MouseEventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.ColorTemperature)
            {
                setPanelLightBlue(pnlColorTemperature);
            }
        }
        private void sbScene_MouseEnter(object sender, EventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.SceneList)
            {
                setPanelLightBlue(pnlSceneLevel);
            }
        }

        private void sbColorTemperature_MouseEnter(object sender, EventArgs e)
        {
            if (EditIndex != (int)EditIndexEnum.ColorTemperature)
            {
                setPanelLightBlue(pnlColorTemperature);
            }
        }

        /// <summary>
        /// Picking a preset parses its number, moves the scroll bar, disables free entry and sends
        /// the value live. Picking the last entry only enables the text box for a typed value.
        /// Nothing runs while SetCbColorTemperature is choosing the item.
        /// </summary>
        private void cbColorTemperature_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (isSetcbColorTemp) return;
                if (cbColorTemperature.SelectedIndex < cbColorTemperature.Items.Count - 1)
                {
                    string tmp = cbColorTemperature.Text;
                    tmp = tmp.Split(' ')[0].ToString();
                    tmp = tmp.Replace("K", "");
                    isSetcbColorTemp = true;
                    sbColorTemperature.Value = Convert.ToInt32(tmp);
                    txtColorTemperature.Enabled = false;
                    sbColorTemperature_MouseCaptureChanged(sbColorTemperature, e);
                }
                else if (cbColorTemperature.SelectedIndex == cbColorTemperature.Items.Count - 1)
                {
                    txtColorTemperature.Enabled = true;
                }
            }
            catch { }
            isSetcbColorTemp = false;
        }

        /// <summary>
        /// The two edit targets: the scene level, or the colour panels (temperature, RGBWAF and XY
        /// together).
        /// </summary>
        private enum EditIndexEnum { SceneList,ColorTemperature}; 

        int _EditIndex = (int)EditIndexEnum.SceneList;

        /// <summary>
        /// Setting it repaints the panels: the active editor turns yellow and the others white.
        /// This is also the history that undo/redo walks.
        /// </summary>
        int EditIndex
        {
            get
            {
                return _EditIndex;
            }
            set
            {
                _EditIndex = value;
                if (_EditIndex == (int)EditIndexEnum.SceneList)
                {
                    setPanleYellow(pnlSceneLevel);
                    setPanelWhite(pnlColorTemperature);
                    setPanelWhite(pnlColor);
                    setPanelWhite(pnlXY);
                }
                else if (_EditIndex == (int)EditIndexEnum.ColorTemperature)
                {
                    setPanleYellow(pnlXY);
                    setPanleYellow(pnlColor);
                    setPanleYellow(pnlColorTemperature);
                    setPanelWhite(pnlSceneLevel);
                }
            }
        }
        #endregion

        /// <summary>
        /// Flips the button's Tag between 1 and 0 and sets isOutput with it. Starting from Tag "1"
        /// and isOutput true, the first click sets Tag to 0 and leaves output on. The second sets
        /// Tag back to 1 and turns output off.
        /// </summary>
        private void tsl5_Click(object sender, EventArgs e)
        {
            int tmp = Convert.ToInt32((sender as ToolStripButton).Tag);
            if (tmp == 0)
            {
                (sender as ToolStripButton).Tag = 1;
                isOutput = false;
            }
            else if (tmp == 1)
            {
                (sender as ToolStripButton).Tag = 0;
                isOutput = true;
            }
        }
        /// <summary>
        /// Gates every live command; stored edits and upload flags are kept whether it is set or
        /// not.
        /// </summary>
        bool isOutput = true;

        /// <summary>
        /// Applies a typed level. The level goes to the scroll bar, with isSetValuebyTextbox set so
        /// that change only updates the label, and the raw number is stored in each clicked tile.
        /// For device types up to 13 the scroll bar gets the curve-mapped percent; a typed 254
        /// shows 100%.
        /// </summary>
        private void txtScene_TextChanged(object sender, EventArgs e)
        {
            //句柄重复无法控制
            if (isChanged)
            {
                isChanged = false;
                return;
            }
            string tmp = txtScene.Text;
            if (tmp.Trim() != "")
            {
                Int32 Numerical = Convert.ToInt32(tmp);
                // The first test compares with the temperature scroll bar's maximum of 10000, so
                // only the non-negative check limits the typed number.
                if (254 <= sbColorTemperature.Maximum && Numerical >= 0)
                {
                    EditIndex = (int)EditIndexEnum.SceneList;
                    isSetValuebyTextbox = true;
                    if (!(oDALI.bytCurrentDeviceType > 13))
                    {
                        double score = ((3 * Numerical - 3) / 253.0d) - 1;
                        double tmpInt = Math.Round(Math.Pow(10, score), 0);
                        if (Numerical == 0) tmpInt = 0;
                        int SceneValue
                              = Convert.ToInt32(tmpInt);
                        sbScene.Value = SceneValue;
                    }
                    else
                    {
                        sbScene.Value = Numerical;
                    }
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            (P1.Controls[i] as UserScene).mySceneInfo.ScenePercent = Convert.ToByte(Numerical);
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveScenePercent = true;
                        }
                    }
                    CheckUndoRedoEnable();
                }
            }
        }

        /// <summary>
        /// Typed text moves the scroll bar only when it is within 2000–10000, so partial input such
        /// as "65" is ignored until complete.
        /// </summary>
        private void txtColorTemperature_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (isChangeColor)
                {
                    isChangeColor = false;
                    return;
                }
                if (txtColorTemperature.TextLength > 0)
                {
                    Int32 Value = Convert.ToInt32(txtColorTemperature.Text);
                    if (Value <= sbColorTemperature.Maximum && Value >= sbColorTemperature.Minimum) sbColorTemperature.Value = Value;
                }
            }
            catch { }
        }

        /// <summary>
        /// Normalises the level text through PublicFunction.IsNumStringMode with bounds 0 and 10000
        /// when focus leaves.
        /// </summary>
        private void txtScene_Leave(object sender, EventArgs e)
        {
            txtScene.Text = PublicFunction.IsNumStringMode(txtScene.Text, 0, 10000, false);
            txtScene.SelectionStart = txtScene.TextLength;
        }

        /// <summary>
        /// Clicking the RGBWAF panel makes colour the active edit and sends the six current values
        /// live for device types above 13.
        /// </summary>
        private void pnlColor_Click(object sender, EventArgs e)
        {
            EditIndex = (int)EditIndexEnum.ColorTemperature;
            try
            {
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                if (isOutput)
                {
                    if (cbType.SelectedIndex == 0)
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    string tmp2 = "0 88 255 255 1 " + Target + " 1 128 " + numR.Value.ToString() + " " + numG.Value.ToString() + " " + numB.Value.ToString() + " " + numW.Value.ToString() + " " + numA.Value.ToString() + " " + numF.Value.ToString();
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp2);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    string tmp2 = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 128 " + numR.Value.ToString() + " " + numG.Value.ToString() + " " + numB.Value.ToString() + " " + numW.Value.ToString() + " " + numA.Value.ToString() + " " + numF.Value.ToString();
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp2);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Shows or hides the six channel inputs. When checked, each clicked tile gets the six
        /// values and the address's colour type (device types above 13). When unchecked, all six
        /// bytes and the colour type become 255, or ColorTemperature becomes 65535 for lower types.
        /// </summary>
        private void chbColor_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                lbColorR.Visible = chbColor.Checked;
                numR.Visible = chbColor.Checked;
                lbColorG.Visible = chbColor.Checked;
                numG.Visible = chbColor.Checked;
                labelColorB.Visible = chbColor.Checked;
                numB.Visible = chbColor.Checked;
                lbColorW.Visible = chbColor.Checked;
                numW.Visible = chbColor.Checked;
                labelColorA.Visible = chbColor.Checked;
                numA.Visible = chbColor.Checked;
                lbColorF.Visible = chbColor.Checked;
                numF.Visible = chbColor.Checked;
                if (isLoad) return;
                if (chbColor.Checked)
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                                if (cbType.SelectedIndex == 1)
                                {
                                    ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                                }
                                Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(numR.Value);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(numG.Value);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[2] = Convert.ToByte(numB.Value);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[3] = Convert.ToByte(numW.Value);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[4] = Convert.ToByte(numA.Value);
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[5] = Convert.ToByte(numF.Value);
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = 255;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[2] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[3] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[4] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[5] = 255;
                            }
                            else
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = 65535;
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }

                CheckUndoRedoEnable();
            }
            catch { }
        }

        /// <summary>
        /// Shared by all six channel inputs: any change stores all six values together in each
        /// clicked tile, refreshes, and then sends them live. Address mode sends once for the
        /// chosen address.
        /// </summary>
        private void numR_ValueChanged(object sender, EventArgs e)
        {
            try {
                // Sets the one-shot text guard although no colour-temperature text is written
                // here, so the next change to txtColorTemperature is skipped.
                isChangeColor = true;
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                            if (cbType.SelectedIndex == 1)
                            {
                                ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                            }
                            Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                            (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                            if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(numR.Value);
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(numG.Value);
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[2] = Convert.ToByte(numB.Value);
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[3] = Convert.ToByte(numW.Value);
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[4] = Convert.ToByte(numA.Value);
                            (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[5] = Convert.ToByte(numF.Value);
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                    }
                }
                CheckUndoRedoEnable();

                EditIndex = (int)EditIndexEnum.ColorTemperature;
                try
                {
                    if (isLoad) return;
                    EditIndex = (int)EditIndexEnum.ColorTemperature;
                    if (isOutput)
                    {
                        if (cbType.SelectedIndex == 0)
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp2 = "0 88 255 255 1 " + Target + " 1 128 " + numR.Value.ToString() + " " + numG.Value.ToString() + " " + numB.Value.ToString() + " " + numW.Value.ToString() + " " + numA.Value.ToString() + " " + numF.Value.ToString();
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp2 = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 128 " + numR.Value.ToString() + " " + numG.Value.ToString() + " " + numB.Value.ToString() + " " + numW.Value.ToString() + " " + numA.Value.ToString() + " " + numF.Value.ToString();
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp2);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            catch { }
        }

        /// <summary>
        /// Checking stores x and y as hundredths in bytes 0 and 1, with the address's colour type;
        /// 0.33 becomes 33. A value above 100 (over 1.00) or text that cannot be parsed stores 0.
        /// Unchecking writes 255 to all six bytes, or 65535 for lower device types.
        /// </summary>
        private void ckbXY_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                label5.Visible = ckbXY.Checked;
                label6.Visible = ckbXY.Checked;
                tbXValue.Visible = ckbXY.Checked;
                tbYValue.Visible = ckbXY.Checked;
                if (isLoad) return;
                if (ckbXY.Checked)
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                try
                                {
                                    Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                                    if (cbType.SelectedIndex == 1)
                                    {
                                        ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                                    }
                                    Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                                    if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] > 100)
                                    {
                                        (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 0;
                                    }
                                }
                                catch
                                {
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 0;
                                }
                                try
                                {
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                                    if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] > 100)
                                    {
                                        (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 0;
                                    }
                                }
                                catch
                                {
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 0;
                                }
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < P1.Controls.Count; i++)
                    {
                        if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                        {
                            if (oDALI.bytCurrentDeviceType > 13)
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = 255;
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[2] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[3] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[4] = 255;
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[5] = 255;
                            }
                            else
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.ColorTemperature = 65535;
                            }
                            (P1.Controls[i] as UserScene).getInfo();
                            (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                        }
                    }
                }

                CheckUndoRedoEnable();
            }
            catch { }
        }

        private void tbXValue_TextChanged(object sender, EventArgs e)
        {

        }

        private void tbYValue_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores only the x coordinate, with the same hundredths rule and the same reset to 0,
        /// then sends x and y together live. Both boxes are parsed again for the command, so
        /// invalid text in either stops the send.
        /// </summary>
        private void tbXValue_Leave(object sender, EventArgs e)
        {
            try
            {
                isChangeColor = true;
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                            if (cbType.SelectedIndex == 1)
                            {
                                ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                            }
                            Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                            (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                            if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                            try
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100);
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] > 100)
                                {
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 0;
                                }
                            }
                            catch
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[0] = 0;
                            }
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                    }
                }
                CheckUndoRedoEnable();
                try
                {
                    if (isLoad) return;
                    EditIndex = (int)EditIndexEnum.ColorTemperature;
                    if (isOutput)
                    {
                        if (cbType.SelectedIndex == 0)
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp = "0 88 255 255 1 " + Target + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            catch { }
        }

        /// <summary>
        /// Mirror of tbXValue_Leave for y: stores byte 1, refreshes, then sends both coordinates
        /// live.
        /// </summary>
        private void tbYValue_Leave(object sender, EventArgs e)
        {
            try
            {
                isChangeColor = true;
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                for (int i = 0; i < P1.Controls.Count; i++)
                {
                    if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                    {
                        if (oDALI.bytCurrentDeviceType > 13)
                        {
                            Byte ID = (Byte)((P1.Controls[i] as UserScene).ItemIndex);
                            if (cbType.SelectedIndex == 1)
                            {
                                ID = (P1.Controls[i] as UserScene).bytSceneUsedChnid;
                            }
                            Byte tmp = oDALI.addressinfo[ID].bytCurrentColorLightType;
                            (P1.Controls[i] as UserScene).mySceneInfo.bytColorType = tmp;
                            if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor == null) (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor = new byte[6];
                            try
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100);
                                if ((P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] > 100)
                                {
                                    (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 0;
                                }
                            }
                            catch
                            {
                                (P1.Controls[i] as UserScene).mySceneInfo.bytAryColor[1] = 0;
                            }
                        }
                        (P1.Controls[i] as UserScene).getInfo();
                        (P1.Controls[i] as UserScene).mySceneInfo.isSaveColorTemperature = true;
                    }
                }
                CheckUndoRedoEnable();
                try
                {
                    if (isLoad) return;
                    EditIndex = (int)EditIndexEnum.ColorTemperature;
                    if (isOutput)
                    {
                        if (cbType.SelectedIndex == 0)
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp = "0 88 255 255 1 " + Target + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < P1.Controls.Count; i++)
                            {
                                if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                                {
                                    if (oDALI.bytCurrentDeviceType > 13)
                                    {
                                        string tmp = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                        this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            catch { }
        }

        private void pnlXY_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// A click on the panel takes focus without first raising Leave, so a focused coordinate
        /// box is committed here first. The current x and y are then sent live.
        /// </summary>
        private void pnlXY_Click(object sender, EventArgs e)
        {
            if (tbXValue.Focused) tbXValue_Leave(null,null);
            if(tbYValue.Focused) tbYValue_Leave(null, null);
            try
            {
                if (isLoad) return;
                EditIndex = (int)EditIndexEnum.ColorTemperature;
                if (isOutput)
                {
                    if (cbType.SelectedIndex == 0)
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                string Target = (P1.Controls[i] as UserScene).ItemIndex.ToString();
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    string tmp = "0 88 255 255 1 " + Target + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < P1.Controls.Count; i++)
                        {
                            if (P1.Controls[i] is UserScene && (P1.Controls[i] as UserScene).isClicked)
                            {
                                if (oDALI.bytCurrentDeviceType > 13)
                                {
                                    string tmp = "0 88 255 255 1 " + CurrentSelectedAddressIndex.ToString() + " 1 16 " + Convert.ToByte(Convert.ToDouble(tbXValue.Text) * 100).ToString() + " " + Convert.ToByte(Convert.ToDouble(tbYValue.Text) * 100).ToString() + " 0 0 0 0";
                                    this.oDALI._ptrGroupDataTransfer.Write(this.oDALI.Requeststring, Priority.prTransportControl, 6, false, tmp);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}

/*
 * Runs the main window: the constructor picks a program name and grid loader from the
 * PublicVariable variant flags, chooses the language file and trims the menus for isS.
 * FrmMain_Load then applies the stored skin and the connection name, Shown reads two upgrade lists
 * from ConfigureInfo through a type-checking binder, and FormClosed writes them back. The device
 * grid's fixed column order ties the edit and delete handlers together: address, model, remark and
 * stored ID are read by index, and the model picks one of four editor forms. Tool windows open on
 * demand, most of them one at a time.
 */
namespace EvtaLia._5
{
    using CommonUserControl;
    using DeviceCommon;
    using KnxCommunication;
    using LinkGateWay;
    using Sunisoft.IrisSkin;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;

    /// <summary>
    /// Most of the state this form reads and writes is static, in PublicVariable,
    /// KnxFalconCommunicate, ControlCommonCscont and CsConst, so the forms it opens see the same
    /// values it sets.
    /// </summary>
    public class FrmMain : Form
    {
        private MenuStrip msMain;
        private ToolStripMenuItem tsiAdd;
        private ToolStripMenuItem tsiDelete;
        private ToolStripMenuItem tsiEditDevice;
        private ToolStripMenuItem tsiSetup;
        private ToolStripMenuItem tsiCommunicationMode;
        private ToolStripMenuItem tsiSkin;
        private ToolStripMenuItem tsiSkinDefault;
        private ToolStripMenuItem tsiSkin1;
        private ToolStripMenuItem tsiSkin2;
        private ToolStripMenuItem tsiSkin3;
        private ToolStripMenuItem tsiSkin4;
        private GroupBox grpDeviceInfo;
        private ContextMenuStrip cmsDeviceList;
        private ToolStripMenuItem tsiCmsEdit;
        private ToolStripSeparator tsiN1;
        private ToolStripMenuItem tsiCmsDelete;
        private ToolStripMenuItem tsiCmsDeleteAll;
        private ToolStripMenuItem tsmiLanguage;
        private ToolStripMenuItem tsmiChinese;
        private ToolStripMenuItem tsmiEnglish;
        /// <summary>
        /// Apart from its setup in InitializeComponent, only SetSkin, SetSkinTest and
        /// tsiSkinDefault_Click change this engine.
        /// </summary>
        private SkinEngine skinMain;
        private ToolStrip tsDevice;
        /// <summary>
        /// Holds the grid's row count as text; only the RowsAdded and RowsRemoved handlers update
        /// it after the designer's initial "0".
        /// </summary>
        private ToolStripLabel tslCountValue;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel tslConn;
        /// <summary>
        /// Shows the interface name read from the Connection section of CommunicationMode.ini, set
        /// in FrmMain_Load and again after the communication dialog closes.
        /// </summary>
        private ToolStripLabel tslConnValue;
        private ToolStripSeparator toolStripSeparator6;
        private Panel panel1;
        private ToolStripMenuItem tsSerial;
        public ToolStripLabel tslCount;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripMenuItem tsmRGB;
        private ToolStripMenuItem tsmUpgrade;
        private ToolStripMenuItem tsmVCP;
        private ToolStripMenuItem tsmUpgradeIRACC;
        private ToolStripMenuItem tsmProject;
        private ToolStripMenuItem sendDataTestToolStripMenuItem;
        private ToolStripMenuItem deviceOtherInfoToolStripMenuItem;
        /// <summary>
        /// This is the ini section from which every message key in this form is read.
        /// </summary>
        private string strSection = "FrmMain";
        private ToolStripMenuItem sPanelToolStripMenuItem1;
        private ToolStripMenuItem sOrderToolStripMenuItem;
        /// <summary>
        /// Starts hidden in the designer; the Alt+D password in ProcessCmdKey is the only code here
        /// that shows it.
        /// </summary>
        private ToolStripMenuItem AutoTestToolStripMenuItem;
        private DataGridView dgvDeviceList;
        private DataGridViewTextBoxColumn clIndex;
        private DataGridViewTextBoxColumn clAddress;
        private DataGridViewTextBoxColumn clType;
        private DataGridViewTextBoxColumn clRemark;
        private DataGridViewTextBoxColumn clID;
        /// <summary>
        /// Hidden bool column read by both delete handlers; a row whose flag is true blocks single
        /// delete and clear-all alike.
        /// </summary>
        private DataGridViewCheckBoxColumn clEditIs;
        /// <summary>
        /// The instance created at construction is never shown by this form; only the instances
        /// made in tsmProject_Click are shown and wired to handlers.
        /// </summary>
        private FrmProjectManage frmProject = new FrmProjectManage();
        private ToolStripMenuItem testONOFFToolStripMenuItem;
        /// <summary>
        /// Owns cmsDeviceList, which is created with this container, so Dispose releases the
        /// context menu through it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Runs before Load and Shown. The ini objects, program name, grid contents and language
        /// file are all set up here, and FrmMain_Load depends on iniDefault and iniOthers from this
        /// step.
        /// </summary>
        public FrmMain()
        {
            // Must come first, so the grid and menu items exist before the loaders fill
            // dgvDeviceList and the visibility checks below run.
            this.InitializeComponent();
            // Any exception ends setup at that point. The empty catch lets the form open with only
            // the earlier steps done.
            try
            {
                // The same iniDefault object is later read for Connection/Name in FrmMain_Load and
                // written with Language/LanguageID by the language handlers and on closing.
                PublicVariable.iniDefault = new IniReaderWriter(Application.StartupPath + "\\ConfigureInfo\\CommunicationMode.ini");
                // Placed before the variant tests below, which may overwrite ProgramName.
                PublicFunction.ReadProgramNameAndVersion();
                // The flags are tested in this order and the first true one wins. With none set,
                // ProgramName keeps whatever value it already had.
                if (PublicVariable.isSELDEREN)
                {
                    // Each branch pairs a program name with the loader that fills dgvDeviceList.
                    // The Melvanor, Neutral and fallback branches share the generic
                    // ReadDeviceListToDatagridView.
                    PublicVariable.ProgramName = PublicVariable.SELDEREN_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForSELDEREN(this.dgvDeviceList);
                }
                else if (PublicVariable.isObvovik)
                {
                    PublicVariable.ProgramName = PublicVariable.Obvovik_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForObvovik(this.dgvDeviceList);
                }
                else if (PublicVariable.isPelvevel)
                {
                    PublicVariable.ProgramName = PublicVariable.Pelvevel_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForPelvevel(this.dgvDeviceList);
                }
                else if (PublicVariable.isMelvanor)
                {
                    PublicVariable.ProgramName = PublicVariable.Melvanor_Version;
                    DeviceInfo.ReadDeviceListToDatagridView(this.dgvDeviceList);
                }
                else if (PublicVariable.isHoneywell || PublicVariable.isD)
                {
                    PublicVariable.ProgramName = PublicVariable.HW_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForHoneyWell(this.dgvDeviceList);
                }
                else if (PublicVariable.isBraroren)
                {
                    PublicVariable.ProgramName = PublicVariable.Braroren_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForBraroren(this.dgvDeviceList);
                }
                else if (PublicVariable.isNeutral)
                {
                    PublicVariable.ProgramName = PublicVariable.Neutral_Version;
                    DeviceInfo.ReadDeviceListToDatagridView(this.dgvDeviceList);
                }
                else if (PublicVariable.isBL)
                {
                    PublicVariable.ProgramName = PublicVariable.BL_Version;
                    DeviceInfo.ReadDeviceListToDatagridViewForBL(this.dgvDeviceList);
                }
                else
                {
                    DeviceInfo.ReadDeviceListToDatagridView(this.dgvDeviceList);
                }
                // These checks use ProgramName, so they must follow the branch above that sets it.
                tsmProject.Visible = PublicVariable.ProgramName == PublicVariable.RENVETO_Version || PublicVariable.isHoneywell || PublicVariable.isD;
                // isS also makes tsSerial visible here, but LoadSpControl later removes it from
                // the Setup menu for that variant, so it never shows there.
                tsSerial.Visible = PublicVariable.ProgramName == PublicVariable.RENVETO_Version || PublicVariable.isHoneywell || PublicVariable.isD || PublicVariable.isS;
                // Shown only for the RENVETO program name. For isS this item is also removed by
                // LoadSpControl.
                tsmUpgradeIRACC.Visible = PublicVariable.ProgramName == PublicVariable.RENVETO_Version;
                // Any language value other than constChanese falls into the English branch.
                if (PublicVariable.ProgramLanguage == PublicVariable.constChanese)
                {
                    this.tsmiChinese.Checked = true;
                    this.tsmiEnglish.Checked = false;

                    // iniOthers must be set here, because SetSkinTest, run from FrmMain_Load,
                    // reads the menu captions from it.
                    PublicVariable.iniOthers = new IniReaderWriter(Application.StartupPath + "\\Language\\Chn.ini");
                }
                else
                {
                    this.tsmiChinese.Checked = false;
                    this.tsmiEnglish.Checked = true;

                    PublicVariable.iniOthers = new IniReaderWriter(Application.StartupPath + "\\Language\\Eng.ini");
                }
                Localization.ReadLanguage(this);
                // The title is built from the values chosen above. The two language handlers
                // rebuild it in the same way, and nothing else here changes it.
                this.Text = PublicVariable.ProgramName + " " + PublicVariable.ProgramVersion;
                // Runs last so that its S-variant changes override the visibility set above, such
                // as tsmProject.
                LoadSpControl();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Alt+D asks for a password and, on OK, shows the automated-test item. The key press is
        /// consumed even when the dialog is cancelled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData carries the modifier bits, so this matches Alt+D alone; Ctrl+Alt+D or
            // Shift+Alt+D does not match.
            if (keyData == (Keys.D | Keys.Alt))
            {
                // A new password dialog opens on each press. Once the item is shown, nothing in
                // this form hides it again.
                FrmPassword f = new FrmPassword();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    this.AutoTestToolStripMenuItem.Visible = true;
                }
                return true;
            }
            // Every other key goes to the base class, so menu shortcuts such as Ctrl+E, Delete and
            // Ctrl+A still reach their items.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Acts only for the S variant. It shows the S panel and S order items and hides project,
        /// add, delete and edit. The listed Setup items are removed from the menu rather than
        /// hidden.
        /// </summary>
        private void LoadSpControl()
        {
            // Names are matched against each Setup item's Name after Trim, so they must equal the
            // Name values set in InitializeComponent.
            List<string> lisControlName = new List<string>()
            {
            "tsSerial","tsmRGB","tsmVCP","tsmUpgradeIRACC","tsmVCP"
            };
            if (PublicVariable.isS)
            {
                sPanelToolStripMenuItem1.Visible = true;
                sOrderToolStripMenuItem.Visible = true;
                tsmProject.Visible = false;

                // Hiding add, delete and edit affects only the menu-strip items. The context-menu
                // Edit, Delete and Delete all items and the grid double-click still reach their
                // handlers.
                tsiAdd.Visible = false;
                tsiDelete.Visible = false;
                tsiEditDevice.Visible = false;
                // Of the twelve Setup items, those named tsSerial, tsmRGB, tsmVCP and
                // tsmUpgradeIRACC are removed, leaving eight. tsmUpgrade is not in the list and
                // stays, and tsiSkin stays, so SetSkin's loop still finds its items.
                int i = 0;
                // After a removal the next item shifts into slot i, so i advances only when
                // nothing was removed.
                while (tsiSetup.DropDownItems.Count > i)
                {
                    if (tsiSetup.DropDownItems[i] != null && lisControlName.Contains(tsiSetup.DropDownItems[i].Name.Trim()))
                    {
                        tsiSetup.DropDownItems.Remove(tsiSetup.DropDownItems[i]);
                        continue;
                    }
                    i++;
                }

            }
        }

        /// <summary>
        /// Runs after the constructor and before FrmMain_Shown, so iniDefault and iniOthers are
        /// expected to be set by now.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                string file1 = Application.StartupPath;
                // The .inf file in the program folder is copied into this Falcon directory only
                // when it is absent there; an existing file is never overwritten. A failed copy
                // (no such folder, no write rights) does not skip the skin and interface setup below.
                string file2 = "C:\\Program Files (x86)\\Common Files\\EIBA sc\\Falcon\\USB";//Falcon安装目录下USB目录中
                string file3 = "Oci702.inf";
                // The source file has to sit in the program's start-up folder next to the
                // executable.
                string srcPath = System.IO.Path.Combine(file1, file3);
                string destPath = System.IO.Path.Combine(file2, file3);

                try
                {
                    if (!System.IO.File.Exists(destPath))
                    {
                        System.IO.File.Copy(srcPath, destPath);
                    }
                }
                catch { }

                // SetSkin blanks the system-menu captions whenever a skin file is chosen. This
                // second SetSkinTest call reads them back from the language file, so it must stay
                // after SetSkin.
                SetSkinTest();
                SetSkin();
                SetSkinTest();
                // This is the same Connection/Name key that tsiCommunicationMode_Click reads again
                // after its dialog.
                string strInterface = PublicVariable.iniDefault.ReadValue("Connection", "Name", "");
                // The interface name is handed to KnxFalconCommunicate before the Obvovik rename,
                // so only the label shows "Obvovik" and the stored name keeps "RENVETO".
                KnxFalconCommunicate.strInterface = strInterface;
                // Replaces the designer's default label text with the stored interface name.
                this.tslConnValue.Text = strInterface;
                if (PublicVariable.isObvovik)
                {
                    // Every occurrence is replaced. For example, a stored name "RENVETO USB" is
                    // shown as "Obvovik USB".
                    if (this.tslConnValue.Text.Contains("RENVETO")) this.tslConnValue.Text = this.tslConnValue.Text.Replace("RENVETO", "Obvovik");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies keys 00006, 00007 and 00008 of the FrmMain section into the skin engine's Close,
        /// Max and Min system-menu captions. A failure leaves the captions as they were.
        /// </summary>
        private void SetSkinTest()
        {
            try
            {
                skinMain.ResSysMenuClose = PublicVariable.iniOthers.ReadValue(strSection, "00006");
                skinMain.ResSysMenuMax = PublicVariable.iniOthers.ReadValue(strSection, "00007");
                skinMain.ResSysMenuMin = PublicVariable.iniOthers.ReadValue(strSection, "00008");
            }
            catch { }
        }
        private void SetSkin()
        {
            try
            {
                // The same id also decides which skin item is checked in the loop below.
                int skinId = PublicFunction.ReadSkinID();
               
                // A skin id of 0 means no skin file. Any other id n loads Skin\n.ssk from the
                // program folder; for example, 3 gives Skin\3.ssk.
                if(skinId==0)
                {
                    // Active is left as it is here; tsiSkinDefault_Click is the code that switches
                    // Active.
                    this.skinMain.SkinFile = "";
                }
                else
                {
                    string path = Application.StartupPath + string.Format("\\Skin\\{0}.ssk", skinId);
                    this.skinMain.SkinFile = path;
                    skinMain.ResSysMenuClose = "";
                    skinMain.ResSysMenuMax = "";
                    skinMain.ResSysMenuMin = "";
                }
                // Every item in the skin drop-down must be a ToolStripMenuItem with a non-null
                // Tag. The Tags "0" to "4" are skin ids, and only the item matching skinId stays
                // checked.
                foreach (ToolStripMenuItem item in this.tsiSkin.DropDownItems)
                {
                    // An id outside 0 to 4 matches no Tag, so all five items end up unchecked.
                    if (item.Tag.ToString() == skinId.ToString())
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }

         

            }
            catch
            {
            }
        }

        /// <summary>
        /// After the dialog closes, the label is re-read from CommunicationMode.ini rather than
        /// taken from the dialog. It gets the same Obvovik rename as at load.
        /// </summary>
        private void tsiCommunicationMode_Click(object sender, EventArgs e)
        {
            try
            {
                
                // The dialog receives the name that KnxFalconCommunicate holds, trimmed.
                FrmCommunication frm = new FrmCommunication(KnxFalconCommunicate.strInterface.Trim());
                frm.ShowDialog();
                // The label is re-read even when the dialog was cancelled, because the result of
                // ShowDialog is not checked.
                this.tslConnValue.Text = PublicVariable.iniDefault.ReadValue("Connection", "Name");
                if (PublicVariable.isObvovik)
                {
                    if (this.tslConnValue.Text.Contains("RENVETO")) this.tslConnValue.Text = this.tslConnValue.Text.Replace("RENVETO", "Obvovik");
                }

            }
            catch
            {
            }
        }

        private void tsiAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The add dialog receives the grid itself. Any rows added to it raise RowsAdded,
                // which refreshes the count label.
                FrmAddDevice frm = new FrmAddDevice(this.dgvDeviceList);
                frm.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A right-click moves the selection and CurrentRow to the row under the pointer, so the
        /// context-menu Edit and Delete act on that row. Clicks on headers (index -1) are ignored.
        /// </summary>
        private void dgvDeviceList_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    this.dgvDeviceList.ClearSelection();
                    this.dgvDeviceList.Rows[e.RowIndex].Selected = true;
                    // Setting CurrentCell is what moves CurrentRow, which the context-menu
                    // handlers read; setting Selected alone would not move it.
                    this.dgvDeviceList.CurrentCell = this.dgvDeviceList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears every stored device. It is refused while any row's hidden edit flag (column 5) is
        /// set, and the message names that row's address (column 1). An empty grid does nothing.
        /// Column 5 must hold a bool in every row, because the cast does not accept null.
        /// </summary>
        private void tsiDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvDeviceList.RowCount > 0)
                {
                    for (int i = 0; i < this.dgvDeviceList.RowCount; i++)
                    {
                        // The indexer takes the column first, then the row: column 5 is clEditIs
                        // and column 1 is clAddress.
                        if ((bool)this.dgvDeviceList[5, i].Value)
                        {
                            // Key 00000 is a format string whose {0} receives the blocking row's
                            // address, so only the first flagged row is named.
                            MessageBox.Show(string.Format(PublicVariable.iniOthers.ReadValue(strSection, "00000"), this.dgvDeviceList[1, i].Value), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    // Button2 makes Cancel the default answer.
                    DialogResult dr = MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00002"), PublicVariable.StrWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                    if (dr == DialogResult.OK)
                    {
                        // The parameterless Delete is called for the whole store, then the grid
                        // rows are cleared to match.
                        DeviceInfo.Delete();
                        this.dgvDeviceList.Rows.Clear();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Bound to Ctrl+A, so this shortcut goes through the same edit check and confirmation as
        /// the toolbar button.
        /// </summary>
        private void tsiCmsDeleteAll_Click(object sender, EventArgs e)
        {
            this.tsiDelete_Click(null, null);
        }

        /// <summary>
        /// Deletes the current row's device by its stored ID from hidden column 4. It asks first,
        /// then refuses if that row is being edited. The grid row is removed only when the store
        /// reports success.
        /// </summary>
        private void tsiCmsDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00009"), PublicVariable.StrWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dr == DialogResult.OK)
                {
                    if (this.dgvDeviceList.CurrentRow != null)
                    {
                        // The index is read once, so the edit flag, the ID and the removed row all
                        // refer to the same row.
                        int index = this.dgvDeviceList.CurrentRow.Index;
                        bool isEdit = (bool)this.dgvDeviceList[5, index].Value;
                        if (isEdit)
                        {
                            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00004"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Column 4 holds the store's ID, which is not the visible number in column
                        // 0. After renumbering, those two values can differ.
                        int ID = Convert.ToInt32(this.dgvDeviceList[4, index].Value);
                        // When Delete returns false the grid is left unchanged and no message is
                        // shown.
                        if (DeviceInfo.Delete(ID))
                        {
                            // RemoveAt raises RowsRemoved, so the count label is updated before
                            // the renumbering loop runs.
                            this.dgvDeviceList.Rows.RemoveAt(index);
                            // Rewrites the visible Index column so it stays 1..n. For example,
                            // deleting row 2 of 4 leaves 1, 2, 3.
                            for (int i = 0; i < this.dgvDeviceList.RowCount; i++)
                            {
                                this.dgvDeviceList[0, i].Value = i + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Relies on this column layout: 1 address, 2 model name, 3 remark, 4 ID. The model name is
        /// mapped to a type id by the variant's own lookup, and that id picks the editor. An id not
        /// in the switch opens nothing. A null cell makes ToString throw, and the catch ends the
        /// handler.
        /// </summary>
        private void tsiEditDevice_Click(object sender, EventArgs e)
        {
            try
            {
                // AllowUserToAddRows is false, so RowCount counts only device rows, and 0 means an
                // empty list.
                if (this.dgvDeviceList.RowCount <= 0)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00005"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (this.dgvDeviceList.CurrentRow == null)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00001"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Form frm = null;
                int index = this.dgvDeviceList.CurrentRow.Index;
                string strFunctionAddress = this.dgvDeviceList[1, index].Value.ToString();
                string strName = this.dgvDeviceList[2, index].Value.ToString();
                // Only a start value; every branch below overwrites it.
                int DeviceType = 2;
                // isHoneywell and isD each have their own lookup here, though they share one list
                // loader in the constructor.
                if (PublicVariable.isSELDEREN)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForSELDEREN(strName);
                else if (PublicVariable.isObvovik)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForObvovik(strName);
                else if (PublicVariable.isPelvevel)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForPelvevel(strName);
                else if (PublicVariable.isHoneywell)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForHW(strName);
                else if (PublicVariable.isD)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForD(strName);
                else if (PublicVariable.isBL)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForBL(strName);
                else if (PublicVariable.isBraroren)
                    DeviceType = DeviceInfo.GetDevieTypeIDFromNameForBraroren(strName);
                else
                    DeviceType = DeviceInfo.GetDevieTypeIDFromName(strName);
                string strRemark = this.dgvDeviceList[3, index].Value.ToString();
                // The ID goes through ToString and Convert.ToInt32; a non-numeric value throws,
                // and the catch ends the handler.
                int ID = Convert.ToInt32(this.dgvDeviceList[4, index].Value.ToString());
                // The four id groups are disjoint and together cover 0 to 21. For example, 14
                // opens FrmMPTLC and 20 opens FrmIRLearner; 22 opens nothing.
                switch (DeviceType)
                {
                    case 0:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 11:
                    case 12:
                    case 16:
                    case 18:
                        // Every editor receives the same six values, including dgvDeviceList
                        // itself.
                        frm = new FrmEditDlpPanel(DeviceType, ID, strFunctionAddress, strName, strRemark, this.dgvDeviceList);
                        break;
                    case 1:
                    case 4:
                    case 17:
                    case 20:
                        frm = new FrmIRLearner(DeviceType, ID, strFunctionAddress, strName, strRemark, this.dgvDeviceList);
                        break;
                    case 2:
                    case 9:
                    case 13:
                    case 19:
                    case 21:
                        frm = new frmDALI(DeviceType, ID, strFunctionAddress, strName, strRemark, this.dgvDeviceList);
                        break;
                    case 6:
                    case 14:
                    case 15:
                        frm = new FrmMPTLC(DeviceType, ID, strFunctionAddress, strName, strRemark, this.dgvDeviceList);
                        break;
                }
                if (frm != null)
                {
                    // Set before ShowDialog, because StartPosition only takes effect when the form
                    // is first shown.
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.WindowState = FormWindowState.Normal;
                    PublicFunction.AutoScale(frm);
                    frm.ShowDialog();
                }
            }
            catch
            {
            }
        }

        private void tsiCmsEdit_Click(object sender, EventArgs e)
        {
            // Passes a null sender and null args; tsiEditDevice_Click reads neither.
            this.tsiEditDevice_Click(null, null);
        }

        private void dgvDeviceList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0 || e.RowIndex >= 0)
                {
                    // The editor opens for the grid's current row, which the double-click has
                    // already moved.
                    this.tsiEditDevice_Click(null, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared by all five skin items. The id comes from the clicked item's Tag, and an
        /// unparsable Tag gives 0, the default. The loop overrides the toggle that CheckOnClick
        /// applies, leaving only the chosen item checked. The id is saved before the skin is
        /// applied.
        /// </summary>
        private void tsiSkinDefault_Click(object sender, EventArgs e)
        {
            try
            {
               
                int nType = 0;
                int.TryParse(((ToolStripMenuItem)sender).Tag.ToString(), out nType);
                foreach (ToolStripMenuItem item in this.tsiSkin.DropDownItems)
                {
                    if (item.Tag.ToString() == nType.ToString())
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
                // Saved before the skin is applied, so if loading the skin file throws, the new id
                // is still stored for SetSkin to use on the next start.
                PublicFunction.SaveSkinID(nType);
                // Id 0 switches the skin engine off instead of loading a file.
                if (nType == 0)
                {
                    this.skinMain.Active = false;
                }
                else
                {
                    // SetSkinTest is not called here, so the system-menu captions keep their
                    // current values after the switch.
                    this.skinMain.Active = true;
                    string path = Application.StartupPath + string.Format("\\Skin\\{0}.ssk", nType);
                    this.skinMain.SkinFile = path;
                }
               

            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only when the language actually changes. It sets LanguageID to 1 and writes "1" to
        /// both ini files, then points iniOthers at Chn.ini before the captions are re-read.
        /// </summary>
        private void tsmiChinese_Click(object sender, EventArgs e)
        {
            try
            {
                if (PublicVariable.ProgramLanguage != PublicVariable.constChanese)
                {
                    PublicVariable.ProgramLanguage = PublicVariable.constChanese;
                    ControlCommonCscont.LanguageID = 1;
                    Localization.ReadLanguage(this);
                    this.tsmiChinese.Checked = true;
                    this.tsmiEnglish.Checked = false;
                    // Rebuilt in the same way as in the constructor.
                    this.Text = PublicVariable.ProgramName + " " + PublicVariable.ProgramVersion;
                    // Stored as Language/LanguageID in CommunicationMode.ini; FrmMain_FormClosing
                    // writes the same key again.
                    PublicVariable.iniDefault.WriteValue("Language", "LanguageID", PublicVariable.constChanese);
                    ControlCommonCscont.DefaultIni.IniWriteValue("LanguageID", "Value", "1");
                    PublicVariable.iniOthers = new IniReaderWriter(Application.StartupPath + "\\Language\\Chn.ini");
                    SetSkinTest();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only when the current language is Chinese. 0 is the English id for
        /// ControlCommonCscont and for both ini files.
        /// </summary>
        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            try
            {
                if (PublicVariable.ProgramLanguage == PublicVariable.constChanese)
                {
                    PublicVariable.ProgramLanguage = PublicVariable.constEnglish;
                    ControlCommonCscont.LanguageID = 0;
                    Localization.ReadLanguage(this);
                    this.tsmiChinese.Checked = false;
                    this.tsmiEnglish.Checked = true;
                    this.Text = PublicVariable.ProgramName + " " + PublicVariable.ProgramVersion;
                    // The constant itself is written to CommunicationMode.ini, while the other ini
                    // file receives the literal "0".
                    PublicVariable.iniDefault.WriteValue("Language", "LanguageID", PublicVariable.constEnglish);
                    ControlCommonCscont.DefaultIni.IniWriteValue("LanguageID", "Value", "0");
                    SetSkinTest();
                    PublicVariable.iniOthers = new IniReaderWriter(Application.StartupPath + "\\Language\\Eng.ini");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the current language to both ini files again on close, so the stored values
        /// follow the in-memory ones.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // This file is written first; if that write throws, the CommunicationMode.ini
                // write is skipped.
                ControlCommonCscont.DefaultIni.IniWriteValue("LanguageID", "Value", ControlCommonCscont.LanguageID.ToString());
                PublicVariable.iniDefault.WriteValue("Language", "LanguageID", PublicVariable.ProgramLanguage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the count label in step with the grid; RowsRemoved below does the same.
        /// </summary>
        private void dgvDeviceList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Reads RowCount after the add. With AllowUserToAddRows false, this equals the
                // number of devices.
                this.tslCountValue.Text = this.dgvDeviceList.RowCount.ToString();
            }
            catch
            {
            }
        }

        private void dgvDeviceList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                // RowCount here is already the count after the removal, so deleting one of 4 rows
                // shows 3.
                this.tslCountValue.Text = this.dgvDeviceList.RowCount.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Several handlers here use this single-instance pattern. An open form is found by its
        /// Name, so that Name must stay "FrmSequence" or a second copy opens.
        /// </summary>
        private void tsSerial_Click(object sender, EventArgs e)
        {
                try
                {
                    Form fName = null;
                    bool fStatus = true;
                    // Application.OpenForms lists every open form of the process, including ones
                    // opened by other handlers or other forms.
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "FrmSequence")
                        {
                            fName = frm;
                            frm.BringToFront();
                            fStatus = false;
                            break;
                        }
                    }

                    if (fStatus)
                    {
                        // Shown modeless, so several tool windows can stay open beside the main
                        // form at once.
                        FrmSequence frm = new FrmSequence();
                        frm.Show();
                    }
                }
                catch { }
              
           
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modal and not single-instance. The item starts hidden in the designer, and nothing
            // in this form makes it visible.
            FrmTest frm = new FrmTest();
            frm.ShowDialog();
        }

        private void tsmRGB_Click(object sender, EventArgs e)
        {
            try
            {
                Form fName = null;
                bool fStatus = true;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name == "FrmRGB")
                    {
                        fName = frm;
                        frm.BringToFront();
                        fStatus = false;
                        break;
                    }
                }

                if (fStatus)
                {
                    FrmRGB frm = new FrmRGB();
                    frm.Show();
                }
            }
            catch { }
        }

        private void tsmUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                Form fName = null;
                bool fStatus = true;
                foreach (Form frm in Application.OpenForms)
                {
                    // The lookup uses the lower-case Name "frmUpgrade", which matches the class
                    // name.
                    if (frm.Name == "frmUpgrade")
                    {
                        fName = frm;
                        frm.BringToFront();
                        fStatus = false;
                        break;
                    }
                }

                if (fStatus)
                {
                    frmUpgrade frm = new frmUpgrade();
                    frm.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes both upgrade lists back to ConfigureInfo. FrmMain_Shown reads the same two paths
        /// through UpgradeListBinder, so any type stored in these lists must pass IsAllowed or the
        /// next start will not load the file. If the first write throws, the second file is not
        /// written.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                string path = Application.StartupPath + "\\ConfigureInfo\\UpgradeList.dat";
                if (File.Exists(path)) File.Delete(path);
                // The old file is already deleted at this point, so a write that fails leaves the
                // file missing or partial; FrmMain_Shown then starts from an empty upgrade list.
                FileStream fsSecondaryFilterData = new FileStream(path, FileMode.Create);
                BinaryFormatter bfSecondaryFilterData = new BinaryFormatter();
                // Writes the list that FrmMain_Shown loaded at start, plus any changes the upgrade
                // forms made to that static field.
                bfSecondaryFilterData.Serialize(fsSecondaryFilterData, PublicVariable.myUpgradeList);
                fsSecondaryFilterData.Close();
                path = Application.StartupPath + "\\ConfigureInfo\\IRACCUpgradeList.dat";
                if (File.Exists(path)) File.Delete(path);
                fsSecondaryFilterData = new FileStream(path, FileMode.Create);
                bfSecondaryFilterData = new BinaryFormatter();
                // Same steps as above for the IRACC list, read back from the same path in
                // FrmMain_Shown.
                bfSecondaryFilterData.Serialize(fsSecondaryFilterData, PublicVariable.myIRACCUpgradeList);
                fsSecondaryFilterData.Close();
            }
            catch { }
        }

        /// <summary>
        /// The upgrade list is reset to empty first, so a missing file gives an empty list. The
        /// IRACC list gets no such reset. It is only set to an empty list by the null check at the
        /// end, and an exception in either read skips that check.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                PublicVariable.myUpgradeList = new List<PublicVariable.UpgradeList>();
                string path = Application.StartupPath + "\\ConfigureInfo\\UpgradeList.dat";
                if (File.Exists(path))
                {
                    FileStream fsSecondaryFilterData = new FileStream(path, FileMode.Open);
                    BinaryFormatter bfSecondaryFilterData = new BinaryFormatter();
                    // The binder has to be set before Deserialize so that every type named in the
                    // file goes through BindToType.
                    bfSecondaryFilterData.Binder = new UpgradeListBinder();
                    // The "as" cast gives null when the file holds some other allowed type.
                    PublicVariable.myUpgradeList = bfSecondaryFilterData.Deserialize(fsSecondaryFilterData) as List<PublicVariable.UpgradeList>;
                    fsSecondaryFilterData.Close();
                }

                path = Application.StartupPath + "\\ConfigureInfo\\IRACCUpgradeList.dat";
                if (File.Exists(path))
                {
                    FileStream fsSecondaryFilterData = new FileStream(path, FileMode.Open);
                    BinaryFormatter bfSecondaryFilterData = new BinaryFormatter();
                    bfSecondaryFilterData.Binder = new UpgradeListBinder();
                    // Same binder and cast as above; a null result is replaced by the check below.
                    PublicVariable.myIRACCUpgradeList = bfSecondaryFilterData.Deserialize(fsSecondaryFilterData) as List<PublicVariable.UpgradeList>;
                    fsSecondaryFilterData.Close();
                }
                if (PublicVariable.myIRACCUpgradeList == null) PublicVariable.myIRACCUpgradeList = new List<PublicVariable.UpgradeList>();

            }
            catch { }
        }

        /// <summary>
        /// Only lets the upgrade lists' own data types be read back from disk.
        /// </summary>
        private sealed class UpgradeListBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves each type name the stream asks for and throws for any type that fails
            /// IsAllowed, so a .dat file can only produce the kinds of types listed there.
            /// FrmMain_Shown's catch absorbs the SerializationException and leaves the lists as
            /// they were before that read.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unknown name returns null and also reaches the throw
                // below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in upgrade list: " + typeName);
            }

            /// <summary>
            /// Recursive whitelist. Arrays are checked by their element type. Generic types pass
            /// only when they are List&lt;&gt; and every type argument passes. Anything else must
            /// come from this assembly, be a primitive or enum, or be string, decimal or DateTime.
            /// For example, List&lt;int&gt; passes, while List&lt;object&gt; and
            /// Dictionary&lt;string,int&gt; are rejected.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                // For example, UpgradeList[] passes when its element type passes, and int[][]
                // passes through two levels of recursion.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    // The type arguments are checked before the definition, so
                    // List<Dictionary<string,int>> fails inside the recursion.
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument)) return false;
                    }
                    // Any other generic fails here, for example int?, which is Nullable<int>.
                    return type.GetGenericTypeDefinition() == typeof(List<>);
                }
                // typeof(FrmMain).Assembly is the assembly this form is compiled into; types from
                // other assemblies pass only if they are primitive, enum or one of the three
                // listed types.
                return type.Assembly == typeof(FrmMain).Assembly || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
            }
        }

        private void tsmP1_Click(object sender, EventArgs e)
        {
            try
            {
                // Modal, so this handler returns only after FrmProject closes; frmTmp_FormClosed
                // then runs and does nothing.
                FrmProject frmTmp = new FrmProject();
                frmTmp.FormClosed += new FormClosedEventHandler(this.frmTmp_FormClosed);
                frmTmp.ShowDialog();
            }
            catch { }
        }
        private void frmTmp_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void tsmP2_Click(object sender, EventArgs e)
        {

        }

        private void tsmP3_Click(object sender, EventArgs e)
        {

        }

        private void tsmP4_Click(object sender, EventArgs e)
        {

        }

        private void tsmVCP_Click(object sender, EventArgs e)
        {
            // The same dialog is opened with 0 by deviceOtherInfoToolStripMenuItem_Click; only the
            // argument differs.
            FrmInputAddress frm = new FrmInputAddress(1);
            frm.ShowDialog();
        }

        /// <summary>
        /// Bound to tsmUpgradeIRACC in InitializeComponent and uses the same one-window lookup,
        /// keyed by the Name "FrmUpgradeIRACC".
        /// </summary>
        private void upgradeIRACCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Form fName = null;
                bool fStatus = true;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name == "FrmUpgradeIRACC")
                    {
                        fName = frm;
                        frm.BringToFront();
                        fStatus = false;
                        break;
                    }
                }

                if (fStatus)
                {
                    FrmUpgradeIRACC frm = new FrmUpgradeIRACC();
                    frm.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Hides the main window while the project manager is open; FrmProject_FormClosed shows it
        /// again. Each call replaces the frmProject field with a new instance, and the gateway grid
        /// handler reads its columns from that field. The CsConst flags are only set true here,
        /// never reset.
        /// </summary>
        private void tsmProject_Click(object sender, EventArgs e)
        {
          
                this.Visible = false;
                if (PublicVariable.isHoneywell)
                {
                    CsConst.isHoneyWell = true;
                }
                else if (PublicVariable.isD)
                {
                    CsConst.isTalnoNor = true;
                }
                frmProject = new FrmProjectManage();
                frmProject.ShowInTaskbar = true;
                // The handlers are attached to the new instance only, so each project window shows
                // this form again when it closes.
                frmProject.FormClosed += new FormClosedEventHandler(this.FrmProject_FormClosed);
                // Double-clicks on the project window's gateway grid come back here with that grid
                // as the sender.
                frmProject.dgvGatewayList.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.DgvGatewayList_CellMouseDoubleClick);
                // Modeless Show, so this handler returns at once while the main window stays
                // hidden.
                frmProject.Show();
           

        }

        /// <summary>
        /// The cell in column clObjectIndex holds the row's GateWayCommon object. A double-click on
        /// the IP column edits network settings, and any other column opens the gateway editor.
        /// Header rows (-1) are ignored.
        /// </summary>
        private void DgvGatewayList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
              
             
            if (e.RowIndex >= 0)
            {
                // clIP.Index is that column's position in the gateway grid's Columns.
                if (e.ColumnIndex == this.frmProject.clIP.Index)
                {
                    DeviceCommon.GateWayCommon gate = (GateWayCommon)(sender as BaseDataGirdViewControl)[this.frmProject.clObjectIndex.Index, e.RowIndex].Value;
                    FrmModifyNetworkInfo fmodif = new FrmModifyNetworkInfo(gate);
                    fmodif.ShowDialog();
                }
                else
                {
                    DeviceCommon.GateWayCommon gate = (GateWayCommon)(sender as BaseDataGirdViewControl)[this.frmProject.clObjectIndex.Index, e.RowIndex].Value;
                    // A new ProjectStruct is passed to each gateway editor; nothing here keeps it
                    // afterwards.
                    LinkGateWay.FrmMain frmgate = new LinkGateWay.FrmMain(gate, new ProjectStruct());
                    // Trims the gateway editor for this use. The automation tab is removed, the
                    // URL and master/slave controls are hidden, and P4 is moved to (400, 12).
                    frmgate.UserMainControlTmp.tabConfig.Remove(frmgate.UserMainControlTmp.tabAutomation);
                    frmgate.UserMainControlTmp.UserBasicSettingControlTmp.pnlURL.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.lbURL.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.lbHintMaster.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.rbMaster.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.rbSlave.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.btnSlave.Visible = frmgate.UserMainControlTmp.UserBasicSettingControlTmp.P2.Visible = false;
                    frmgate.UserMainControlTmp.UserBasicSettingControlTmp.P4.Location = new Point(400, 12);
                    // Modal, so the project window waits until the gateway editor closes.
                    frmgate.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Attached once to each project window in tsmProject_Click.
        /// </summary>
        private void FrmProject_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Visible = true;
        }

        private void tsiSetup_Click(object sender, EventArgs e)
        {

        }

        private void tsmProjectHomeId_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The item for this handler starts hidden in the designer, and nothing in this form shows
        /// it.
        /// </summary>
        private void sendDataTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Form fName = null;
                bool fStatus = true;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name == "frmSendDataTest")
                    {
                        fName = frm;
                        frm.BringToFront();
                        fStatus = false;
                        break;
                    }
                }

                if (fStatus)
                {
                    frmSendDataTest frm = new frmSendDataTest();
                    frm.Show();
                }
            }
            catch { }
        }

        private void msMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void deviceOtherInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmInputAddress frm = new FrmInputAddress(0);
            frm.ShowDialog();
        }

        private void sPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Form fName = null;
                bool fStatus = true;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name == "FrmSequenceEx")
                    {
                        fName = frm;
                        frm.BringToFront();
                        fStatus = false;
                        break;
                    }
                }

                if (fStatus)
                {
                    FrmSequenceEx frm = new FrmSequenceEx();
                    frm.Show();
                }
            }
            catch { }
        }

        private void sPanelToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            FrmSequenceEx frm = new FrmSequenceEx();
            frm.BringToFront();
            frm.Show();
        }

        private void sPanelPrint_Click(object sender, EventArgs e)
        {
            // Does the same as sPanelToolStripMenuItem1_Click: a new print form on each call.
            FrmPrintCodeFrm frmPrint = new FrmPrintCodeFrm();
            frmPrint.BringToFront();
            frmPrint.Show();
        }

        /// <summary>
        /// Opens a new print form on every click.
        /// </summary>
        private void sPanelToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            FrmPrintCodeFrm frmPrint = new FrmPrintCodeFrm();
            frmPrint.BringToFront();
            frmPrint.Show();
        }

        /// <summary>
        /// Unlike sPanelToolStripMenuItem_Click, this opens a new FrmSequenceEx on every click
        /// without looking for an open one.
        /// </summary>
        private void sOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmSequenceEx frm = new FrmSequenceEx();
            frm.BringToFront();
            frm.Show();
        }

        private void AutoTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reachable only after the Alt+D password, because the item starts hidden; each click
            // opens another modeless test form.
            FrmAutoTest frm = new FrmAutoTest();
            frm.BringToFront();
            frm.Show();

        }

        private void dgvDeviceList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// 杀死Falcon.exe进程
        /// </summary>
        private void KillFalcon()
        {
            // Ends every running Falcon process. Each kill waits up to 1000 ms for the process to
            // exit. The three listed exception types are logged to the console and the loop
            // continues; any other exception escapes. Dispose runs for every process either way.
            string processName = "Falcon"; // 不带.exe后缀

            // 获取所有匹配进程
            Process[] processes = Process.GetProcessesByName(processName);

            // An empty array means no such process is running, and the method returns before the
            // loop.
            if (processes.Length == 0)
            {
                Console.WriteLine($"进程 {processName} 未在运行。");
                return;
            }

            Console.WriteLine($"发现 {processes.Length} 个 {processName} 进程，正在终止...");
            foreach (Process process in processes)
            {
                try
                {
                    // Kill only requests termination and does not wait; WaitForExit below does the
                    // waiting.
                    process.Kill();      // 强制终止进程
                    Console.WriteLine($"已终止进程 ID: {process.Id}");

                    // 等待进程完全退出（最多1秒）
                    if (!process.WaitForExit(1000))
                    {
                        Console.WriteLine($"警告：进程 {process.Id} 终止超时");
                    }
                }
                catch (Exception ex) when (ex is InvalidOperationException ||
                                          ex is NotSupportedException ||
                                          ex is System.ComponentModel.Win32Exception)
                {
                    Console.WriteLine($"终止进程失败: {ex.Message}");
                }
                finally
                {
                    process.Dispose(); // 释放资源
                }
            }
           
        }
        /// <summary>
        /// Falcon processes are ended before the dialog opens, and the dialog is modal to this
        /// form.
        /// </summary>
        private void testONOFFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread and can block for up to 1000 ms per process. For example, two
            // processes that do not exit can delay the dialog by about 2 seconds.
            KillFalcon();
            // The address string is passed to the dialog exactly as written.
            FrmBroadcastAdjust frm = new FrmBroadcastAdjust("15.15.255");
            // Passing this makes the main form the owner of the modal dialog.
            frm.ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call, and only then are the container
            // and its context menu released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order of dgvDeviceList below fixes the indexes the handlers read: 0 index, 1
        /// address, 2 model, 3 remark, 4 hidden ID, 5 hidden edit flag. The skin items' Tags "0" to
        /// "4" are the skin ids.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMain));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle remarkCellStyle = new DataGridViewCellStyle();
            this.msMain = new MenuStrip();
            this.tsiSetup = new ToolStripMenuItem();
            this.tsiCommunicationMode = new ToolStripMenuItem();
            this.tsSerial = new ToolStripMenuItem();
            this.tsmiLanguage = new ToolStripMenuItem();
            this.tsmiChinese = new ToolStripMenuItem();
            this.tsmiEnglish = new ToolStripMenuItem();
            this.tsiSkin = new ToolStripMenuItem();
            this.tsiSkinDefault = new ToolStripMenuItem();
            this.tsiSkin1 = new ToolStripMenuItem();
            this.tsiSkin2 = new ToolStripMenuItem();
            this.tsiSkin3 = new ToolStripMenuItem();
            this.tsiSkin4 = new ToolStripMenuItem();
            this.testToolStripMenuItem = new ToolStripMenuItem();
            this.tsmRGB = new ToolStripMenuItem();
            this.tsmVCP = new ToolStripMenuItem();
            this.tsmUpgrade = new ToolStripMenuItem();
            this.tsmUpgradeIRACC = new ToolStripMenuItem();
            this.sendDataTestToolStripMenuItem = new ToolStripMenuItem();
            this.deviceOtherInfoToolStripMenuItem = new ToolStripMenuItem();
            this.testONOFFToolStripMenuItem = new ToolStripMenuItem();
            this.tsmProject = new ToolStripMenuItem();
            this.tsiAdd = new ToolStripMenuItem();
            this.tsiDelete = new ToolStripMenuItem();
            this.tsiEditDevice = new ToolStripMenuItem();
            this.sPanelToolStripMenuItem1 = new ToolStripMenuItem();
            this.sOrderToolStripMenuItem = new ToolStripMenuItem();
            this.AutoTestToolStripMenuItem = new ToolStripMenuItem();
            this.grpDeviceInfo = new GroupBox();
            this.dgvDeviceList = new DataGridView();
            this.clIndex = new DataGridViewTextBoxColumn();
            this.clAddress = new DataGridViewTextBoxColumn();
            this.clType = new DataGridViewTextBoxColumn();
            this.clRemark = new DataGridViewTextBoxColumn();
            this.clID = new DataGridViewTextBoxColumn();
            this.clEditIs = new DataGridViewCheckBoxColumn();
            this.cmsDeviceList = new ContextMenuStrip(this.components);
            this.tsiCmsEdit = new ToolStripMenuItem();
            this.tsiN1 = new ToolStripSeparator();
            this.tsiCmsDelete = new ToolStripMenuItem();
            this.tsiCmsDeleteAll = new ToolStripMenuItem();
            this.skinMain = new SkinEngine(((Component)(this)));
            this.tsDevice = new ToolStrip();
            this.tslCount = new ToolStripLabel();
            this.tslCountValue = new ToolStripLabel();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tslConn = new ToolStripLabel();
            this.tslConnValue = new ToolStripLabel();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.panel1 = new Panel();
            this.msMain.SuspendLayout();
            this.grpDeviceInfo.SuspendLayout();
            ((ISupportInitialize)(this.dgvDeviceList)).BeginInit();
            this.cmsDeviceList.SuspendLayout();
            this.tsDevice.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.AutoSize = false;
            this.msMain.Font = new Font("Calibri", 10F);
            this.msMain.ImageScalingSize = new Size(48, 48);
            this.msMain.Items.AddRange(new ToolStripItem[] {
            this.tsiSetup,
            this.tsmProject,
            this.tsiAdd,
            this.tsiDelete,
            this.tsiEditDevice,
            this.sPanelToolStripMenuItem1,
            this.sOrderToolStripMenuItem,
            this.AutoTestToolStripMenuItem});
            this.msMain.Location = new Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new Size(1004, 75);
            this.msMain.TabIndex = 0;
            this.msMain.Text = "msMain";
            this.msMain.ItemClicked += new ToolStripItemClickedEventHandler(this.msMain_ItemClicked);
            // 
            // tsiSetup
            // 
            this.tsiSetup.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsiCommunicationMode,
            this.tsSerial,
            this.tsmiLanguage,
            this.tsiSkin,
            this.testToolStripMenuItem,
            this.tsmRGB,
            this.tsmVCP,
            this.tsmUpgrade,
            this.tsmUpgradeIRACC,
            this.sendDataTestToolStripMenuItem,
            this.deviceOtherInfoToolStripMenuItem,
            this.testONOFFToolStripMenuItem});
            this.tsiSetup.Image = Properties.Resources.Setup;
            this.tsiSetup.Name = "tsiSetup";
            this.tsiSetup.Size = new Size(60, 71);
            this.tsiSetup.Text = "Setting";
            this.tsiSetup.TextDirection = ToolStripTextDirection.Horizontal;
            this.tsiSetup.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsiSetup.Click += new EventHandler(this.tsiSetup_Click);
            // 
            // tsiCommunicationMode
            // 
            this.tsiCommunicationMode.Name = "tsiCommunicationMode";
            this.tsiCommunicationMode.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Alt) | Keys.C)));
            this.tsiCommunicationMode.Size = new Size(264, 22);
            this.tsiCommunicationMode.Text = "Communication mode";
            this.tsiCommunicationMode.Click += new EventHandler(this.tsiCommunicationMode_Click);
            // 
            // tsSerial
            // 
            this.tsSerial.Name = "tsSerial";
            this.tsSerial.Size = new Size(264, 22);
            this.tsSerial.Text = "Serial number management";
            this.tsSerial.Click += new EventHandler(this.tsSerial_Click);
            // 
            // tsmiLanguage
            // 
            this.tsmiLanguage.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiChinese,
            this.tsmiEnglish});
            this.tsmiLanguage.Name = "tsmiLanguage";
            this.tsmiLanguage.Size = new Size(264, 22);
            this.tsmiLanguage.Text = "Language";
            // 
            // tsmiChinese
            // 
            this.tsmiChinese.ImageScaling = ToolStripItemImageScaling.None;
            this.tsmiChinese.Name = "tsmiChinese";
            this.tsmiChinese.Size = new Size(132, 22);
            this.tsmiChinese.Text = "简体中文";
            this.tsmiChinese.Click += new EventHandler(this.tsmiChinese_Click);
            // 
            // tsmiEnglish
            // 
            this.tsmiEnglish.Checked = true;
            this.tsmiEnglish.CheckState = CheckState.Checked;
            this.tsmiEnglish.ImageScaling = ToolStripItemImageScaling.None;
            this.tsmiEnglish.Name = "tsmiEnglish";
            this.tsmiEnglish.Size = new Size(132, 22);
            this.tsmiEnglish.Text = "English";
            this.tsmiEnglish.Click += new EventHandler(this.tsmiEnglish_Click);
            // 
            // tsiSkin
            // 
            this.tsiSkin.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsiSkinDefault,
            this.tsiSkin1,
            this.tsiSkin2,
            this.tsiSkin3,
            this.tsiSkin4});
            this.tsiSkin.Name = "tsiSkin";
            this.tsiSkin.Size = new Size(264, 22);
            this.tsiSkin.Text = "Skin";
            // 
            // tsiSkinDefault
            // 
            this.tsiSkinDefault.Checked = true;
            this.tsiSkinDefault.CheckOnClick = true;
            this.tsiSkinDefault.CheckState = CheckState.Checked;
            this.tsiSkinDefault.ImageScaling = ToolStripItemImageScaling.None;
            this.tsiSkinDefault.Name = "tsiSkinDefault";
            this.tsiSkinDefault.Size = new Size(118, 22);
            this.tsiSkinDefault.Tag = "0";
            this.tsiSkinDefault.Text = "Default";
            this.tsiSkinDefault.TextDirection = ToolStripTextDirection.Horizontal;
            this.tsiSkinDefault.Click += new EventHandler(this.tsiSkinDefault_Click);
            // 
            // tsiSkin1
            // 
            this.tsiSkin1.CheckOnClick = true;
            this.tsiSkin1.ImageScaling = ToolStripItemImageScaling.None;
            this.tsiSkin1.Name = "tsiSkin1";
            this.tsiSkin1.Size = new Size(118, 22);
            this.tsiSkin1.Tag = "1";
            this.tsiSkin1.Text = "1";
            this.tsiSkin1.Click += new EventHandler(this.tsiSkinDefault_Click);
            // 
            // tsiSkin2
            // 
            this.tsiSkin2.CheckOnClick = true;
            this.tsiSkin2.ImageScaling = ToolStripItemImageScaling.None;
            this.tsiSkin2.Name = "tsiSkin2";
            this.tsiSkin2.Size = new Size(118, 22);
            this.tsiSkin2.Tag = "2";
            this.tsiSkin2.Text = "2";
            this.tsiSkin2.Click += new EventHandler(this.tsiSkinDefault_Click);
            // 
            // tsiSkin3
            // 
            this.tsiSkin3.CheckOnClick = true;
            this.tsiSkin3.ImageScaling = ToolStripItemImageScaling.None;
            this.tsiSkin3.Name = "tsiSkin3";
            this.tsiSkin3.Size = new Size(118, 22);
            this.tsiSkin3.Tag = "3";
            this.tsiSkin3.Text = "3";
            this.tsiSkin3.Click += new EventHandler(this.tsiSkinDefault_Click);
            // 
            // tsiSkin4
            // 
            this.tsiSkin4.CheckOnClick = true;
            this.tsiSkin4.ImageScaling = ToolStripItemImageScaling.None;
            this.tsiSkin4.Name = "tsiSkin4";
            this.tsiSkin4.Size = new Size(118, 22);
            this.tsiSkin4.Tag = "4";
            this.tsiSkin4.Text = "4";
            this.tsiSkin4.Click += new EventHandler(this.tsiSkinDefault_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new Size(264, 22);
            this.testToolStripMenuItem.Text = "Test";
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.Click += new EventHandler(this.testToolStripMenuItem_Click);
            // 
            // tsmRGB
            // 
            this.tsmRGB.Name = "tsmRGB";
            this.tsmRGB.Size = new Size(264, 22);
            this.tsmRGB.Text = "Button RGB adjust";
            this.tsmRGB.Click += new EventHandler(this.tsmRGB_Click);
            // 
            // tsmVCP
            // 
            this.tsmVCP.Name = "tsmVCP";
            this.tsmVCP.Size = new Size(264, 22);
            this.tsmVCP.Text = "Voltage/Current/Power adjust";
            this.tsmVCP.Click += new EventHandler(this.tsmVCP_Click);
            // 
            // tsmUpgrade
            // 
            this.tsmUpgrade.Name = "tsmUpgrade";
            this.tsmUpgrade.Size = new Size(264, 22);
            this.tsmUpgrade.Text = "Upgrade device";
            this.tsmUpgrade.Click += new EventHandler(this.tsmUpgrade_Click);
            // 
            // tsmUpgradeIRACC
            // 
            this.tsmUpgradeIRACC.Name = "tsmUpgradeIRACC";
            this.tsmUpgradeIRACC.Size = new Size(264, 22);
            this.tsmUpgradeIRACC.Text = "Upgrade IRACC";
            this.tsmUpgradeIRACC.Click += new EventHandler(this.upgradeIRACCToolStripMenuItem_Click);
            // 
            // sendDataTestToolStripMenuItem
            // 
            this.sendDataTestToolStripMenuItem.Name = "sendDataTestToolStripMenuItem";
            this.sendDataTestToolStripMenuItem.Size = new Size(264, 22);
            this.sendDataTestToolStripMenuItem.Text = "Send Data Test";
            this.sendDataTestToolStripMenuItem.Visible = false;
            this.sendDataTestToolStripMenuItem.Click += new EventHandler(this.sendDataTestToolStripMenuItem_Click);
            // 
            // deviceOtherInfoToolStripMenuItem
            // 
            this.deviceOtherInfoToolStripMenuItem.Name = "deviceOtherInfoToolStripMenuItem";
            this.deviceOtherInfoToolStripMenuItem.Size = new Size(264, 22);
            this.deviceOtherInfoToolStripMenuItem.Text = "Device Other Info";
            this.deviceOtherInfoToolStripMenuItem.Click += new EventHandler(this.deviceOtherInfoToolStripMenuItem_Click);
            // 
            // testONOFFToolStripMenuItem
            // 
            this.testONOFFToolStripMenuItem.Name = "testONOFFToolStripMenuItem";
            this.testONOFFToolStripMenuItem.Size = new Size(264, 22);
            this.testONOFFToolStripMenuItem.Text = "验证(15.15.255)";
            this.testONOFFToolStripMenuItem.Click += new EventHandler(this.testONOFFToolStripMenuItem_Click);
            // 
            // tsmProject
            // 
            this.tsmProject.Image = ((Image)(resources.GetObject("tsmProject.Image")));
            this.tsmProject.Name = "tsmProject";
            this.tsmProject.Size = new Size(96, 71);
            this.tsmProject.Text = "Link Gateway";
            this.tsmProject.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsmProject.Click += new EventHandler(this.tsmProject_Click);
            // 
            // tsiAdd
            // 
            this.tsiAdd.Image = Properties.Resources.Add;
            this.tsiAdd.Name = "tsiAdd";
            this.tsiAdd.Size = new Size(81, 71);
            this.tsiAdd.Text = "Add device";
            this.tsiAdd.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsiAdd.Click += new EventHandler(this.tsiAdd_Click);
            // 
            // tsiDelete
            // 
            this.tsiDelete.Image = Properties.Resources.Delete;
            this.tsiDelete.Name = "tsiDelete";
            this.tsiDelete.Size = new Size(88, 71);
            this.tsiDelete.Text = "Clear device";
            this.tsiDelete.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsiDelete.Click += new EventHandler(this.tsiDelete_Click);
            // 
            // tsiEditDevice
            // 
            this.tsiEditDevice.DoubleClickEnabled = true;
            this.tsiEditDevice.Image = Properties.Resources.Edit;
            this.tsiEditDevice.Name = "tsiEditDevice";
            this.tsiEditDevice.Size = new Size(81, 71);
            this.tsiEditDevice.Text = "Edit device";
            this.tsiEditDevice.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsiEditDevice.Click += new EventHandler(this.tsiEditDevice_Click);
            // 
            // sPanelToolStripMenuItem1
            // 
            this.sPanelToolStripMenuItem1.Image = ((Image)(resources.GetObject("sPanelToolStripMenuItem1.Image")));
            this.sPanelToolStripMenuItem1.Name = "sPanelToolStripMenuItem1";
            this.sPanelToolStripMenuItem1.Size = new Size(60, 71);
            this.sPanelToolStripMenuItem1.Text = "S panel";
            this.sPanelToolStripMenuItem1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.sPanelToolStripMenuItem1.Visible = false;
            this.sPanelToolStripMenuItem1.Click += new EventHandler(this.sPanelToolStripMenuItem1_Click);
            // 
            // sOrderToolStripMenuItem
            // 
            this.sOrderToolStripMenuItem.Image = ((Image)(resources.GetObject("sOrderToolStripMenuItem.Image")));
            this.sOrderToolStripMenuItem.Name = "sOrderToolStripMenuItem";
            this.sOrderToolStripMenuItem.Size = new Size(141, 71);
            this.sOrderToolStripMenuItem.Text = "S Order management";
            this.sOrderToolStripMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
            this.sOrderToolStripMenuItem.Visible = false;
            this.sOrderToolStripMenuItem.Click += new EventHandler(this.sOrderToolStripMenuItem_Click);
            // 
            // AutoTestToolStripMenuItem
            // 
            this.AutoTestToolStripMenuItem.Image = ((Image)(resources.GetObject("AutoTestToolStripMenuItem.Image")));
            this.AutoTestToolStripMenuItem.Name = "AutoTestToolStripMenuItem";
            this.AutoTestToolStripMenuItem.Size = new Size(90, 71);
            this.AutoTestToolStripMenuItem.Text = "自动化测试";
            this.AutoTestToolStripMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
            this.AutoTestToolStripMenuItem.Visible = false;
            this.AutoTestToolStripMenuItem.Click += new EventHandler(this.AutoTestToolStripMenuItem_Click);
            // 
            // grpDeviceInfo
            // 
            this.grpDeviceInfo.Controls.Add(this.dgvDeviceList);
            this.grpDeviceInfo.Dock = DockStyle.Fill;
            this.grpDeviceInfo.Location = new Point(0, 0);
            this.grpDeviceInfo.Name = "grpDeviceInfo";
            this.grpDeviceInfo.Size = new Size(1004, 585);
            this.grpDeviceInfo.TabIndex = 6;
            this.grpDeviceInfo.TabStop = false;
            this.grpDeviceInfo.Text = "Device information";
            // 
            // dgvDeviceList
            // 
            this.dgvDeviceList.AllowUserToAddRows = false;
            this.dgvDeviceList.AllowUserToDeleteRows = false;
            this.dgvDeviceList.AllowUserToResizeRows = false;
            this.dgvDeviceList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDeviceList.BackgroundColor = SystemColors.ButtonHighlight;
            this.dgvDeviceList.BorderStyle = BorderStyle.Fixed3D;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.LightSkyBlue;
            headerCellStyle.Font = new Font("Calibri", 10F);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvDeviceList.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvDeviceList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeviceList.Columns.AddRange(new DataGridViewColumn[] {
            this.clIndex,
            this.clAddress,
            this.clType,
            this.clRemark,
            this.clID,
            this.clEditIs});
            this.dgvDeviceList.ContextMenuStrip = this.cmsDeviceList;
            this.dgvDeviceList.Dock = DockStyle.Fill;
            this.dgvDeviceList.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvDeviceList.EnableHeadersVisualStyles = false;
            this.dgvDeviceList.Location = new Point(3, 20);
            this.dgvDeviceList.MultiSelect = false;
            this.dgvDeviceList.Name = "dgvDeviceList";
            this.dgvDeviceList.RowHeadersVisible = false;
            this.dgvDeviceList.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.Peru;
            this.dgvDeviceList.RowTemplate.Height = 20;
            this.dgvDeviceList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvDeviceList.Size = new Size(998, 562);
            this.dgvDeviceList.TabIndex = 1;
            this.dgvDeviceList.CellContentClick += new DataGridViewCellEventHandler(this.dgvDeviceList_CellContentClick);
            this.dgvDeviceList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvDeviceList_CellDoubleClick);
            this.dgvDeviceList.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dgvDeviceList_CellMouseDown);
            this.dgvDeviceList.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgvDeviceList_RowsAdded);
            this.dgvDeviceList.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dgvDeviceList_RowsRemoved);
            // 
            // clIndex
            // 
            this.clIndex.FillWeight = 40.201F;
            this.clIndex.HeaderText = "Index";
            this.clIndex.Name = "clIndex";
            this.clIndex.ReadOnly = true;
            // 
            // clAddress
            // 
            this.clAddress.FillWeight = 85.39091F;
            this.clAddress.HeaderText = "Physical address";
            this.clAddress.Name = "clAddress";
            this.clAddress.ReadOnly = true;
            // 
            // clType
            // 
            this.clType.FillWeight = 81.2964F;
            this.clType.HeaderText = "Device model";
            this.clType.Name = "clType";
            this.clType.ReadOnly = true;
            // 
            // clRemark
            // 
            this.clRemark.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            remarkCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            this.clRemark.DefaultCellStyle = remarkCellStyle;
            this.clRemark.FillWeight = 193.1117F;
            this.clRemark.HeaderText = "Remark";
            this.clRemark.Name = "clRemark";
            this.clRemark.ReadOnly = true;
            this.clRemark.Resizable = DataGridViewTriState.True;
            this.clRemark.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // clID
            // 
            this.clID.HeaderText = "Device index";
            this.clID.Name = "clID";
            this.clID.ReadOnly = true;
            this.clID.Visible = false;
            // 
            // clEditIs
            // 
            this.clEditIs.HeaderText = "Is editing";
            this.clEditIs.Name = "clEditIs";
            this.clEditIs.Visible = false;
            // 
            // cmsDeviceList
            // 
            this.cmsDeviceList.Items.AddRange(new ToolStripItem[] {
            this.tsiCmsEdit,
            this.tsiN1,
            this.tsiCmsDelete,
            this.tsiCmsDeleteAll});
            this.cmsDeviceList.Name = "cmsDeviceList";
            this.cmsDeviceList.Size = new Size(176, 76);
            // 
            // tsiCmsEdit
            // 
            this.tsiCmsEdit.Name = "tsiCmsEdit";
            this.tsiCmsEdit.ShortcutKeys = ((Keys)((Keys.Control | Keys.E)));
            this.tsiCmsEdit.Size = new Size(175, 22);
            this.tsiCmsEdit.Text = "Edit";
            this.tsiCmsEdit.Click += new EventHandler(this.tsiCmsEdit_Click);
            // 
            // tsiN1
            // 
            this.tsiN1.Name = "tsiN1";
            this.tsiN1.Size = new Size(172, 6);
            // 
            // tsiCmsDelete
            // 
            this.tsiCmsDelete.Name = "tsiCmsDelete";
            this.tsiCmsDelete.ShortcutKeys = Keys.Delete;
            this.tsiCmsDelete.Size = new Size(175, 22);
            this.tsiCmsDelete.Text = "Delete";
            this.tsiCmsDelete.Click += new EventHandler(this.tsiCmsDelete_Click);
            // 
            // tsiCmsDeleteAll
            // 
            this.tsiCmsDeleteAll.Name = "tsiCmsDeleteAll";
            this.tsiCmsDeleteAll.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
            this.tsiCmsDeleteAll.Size = new Size(175, 22);
            this.tsiCmsDeleteAll.Text = "Delete all";
            this.tsiCmsDeleteAll.Click += new EventHandler(this.tsiCmsDeleteAll_Click);
            // 
            // skinMain
            // 
            this.skinMain.SerialNumber = "";
            this.skinMain.SkinFile = null;
            // 
            // tsDevice
            // 
            this.tsDevice.AutoSize = false;
            this.tsDevice.Dock = DockStyle.Bottom;
            this.tsDevice.Enabled = false;
            this.tsDevice.Font = new Font("Calibri", 10F);
            this.tsDevice.GripMargin = new Padding(2, 2, 0, 0);
            this.tsDevice.GripStyle = ToolStripGripStyle.Hidden;
            this.tsDevice.Items.AddRange(new ToolStripItem[] {
            this.tslCount,
            this.tslCountValue,
            this.toolStripSeparator1,
            this.tslConn,
            this.tslConnValue,
            this.toolStripSeparator6});
            this.tsDevice.Location = new Point(0, 660);
            this.tsDevice.Name = "tsDevice";
            this.tsDevice.ShowItemToolTips = false;
            this.tsDevice.Size = new Size(1004, 22);
            this.tsDevice.TabIndex = 2;
            this.tsDevice.Text = "tsDevice";
            // 
            // tslCount
            // 
            this.tslCount.Name = "tslCount";
            this.tslCount.Size = new Size(85, 19);
            this.tslCount.Text = "Device count:";
            // 
            // tslCountValue
            // 
            this.tslCountValue.Name = "tslCountValue";
            this.tslCountValue.Size = new Size(15, 19);
            this.tslCountValue.Text = "0";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 22);
            // 
            // tslConn
            // 
            this.tslConn.Name = "tslConn";
            this.tslConn.Size = new Size(112, 19);
            this.tslConn.Text = "Connection status:";
            // 
            // tslConnValue
            // 
            this.tslConnValue.Name = "tslConnValue";
            this.tslConnValue.Size = new Size(114, 19);
            this.tslConnValue.Text = "No communication";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 22);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpDeviceInfo);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 75);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1004, 585);
            this.panel1.TabIndex = 7;
            // 
            // FrmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1004, 682);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsDevice);
            this.Controls.Add(this.msMain);
            this.Font = new Font("Calibri", 10F);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.msMain;
            this.Name = "FrmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RENVETO KNX Assistant Software";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new EventHandler(this.FrmMain_Load);
            this.Shown += new EventHandler(this.FrmMain_Shown);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.grpDeviceInfo.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvDeviceList)).EndInit();
            this.cmsDeviceList.ResumeLayout(false);
            this.tsDevice.ResumeLayout(false);
            this.tsDevice.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

// FrmGroupEdit.cs imports this namespace; it holds no types of its own.
namespace EvtaLia._5.DeviceManager
{
}

namespace EvtaLia._5
{
    partial class FrmGroupEdit
    {
        private DALI DL;
        private int DeviceType;
        private int DeviceIndex;
        /// <summary>
        /// 网关的物理地址（写入组信息时用）
        /// </summary>
        private string address;
        private string[] StrDeviceRemark;
        private string strSection = "FrmGroupEdit";
        private int GroupID = 0;
        private int SelAddressTag = 0;
        private int SelAddressBeforFlicker = 0;
        private int isSelDeviceOrGroupBeforClick = 0;
        private int MaxOutputIndex = 0;
        private int MinOutputIndex = 0;
        private Button myButton = null;
        private bool isSelectDevice = false;
        private bool isSelectGroup = false;
        private bool isFlicker = false;
        private bool isLock = false;
        private bool isOutput = false;
        private bool isCloseOthers = false;
        private bool isChooseDimming = false;
        private bool isCheckChange = false;
        private bool isStopFlicker = false;
        private bool isStopTimer = true;
        private bool isDrag = false;
        private bool isChangedAddresWhenFlicker = false;
        private bool isShowRemark = true;
        private bool isOpen = false;
        private bool ReFlicker = false;

        /// <summary>
        /// dl: 已读取的网关模型；devicetype/deviceindex: DeviceList的类型与[Index]；strRemark: 64个地址的备注
        /// </summary>
        public FrmGroupEdit(DALI dl, int devicetype, int deviceindex, string strAddress, string[] strRemark)
        {
            DL = dl;
            DeviceType = devicetype;
            DeviceIndex = deviceindex;
            address = strAddress;
            StrDeviceRemark = strRemark ?? new string[64];
            InitializeComponent();
            Localization.ReadLanguage(this);
            LoadInfomation();
        }

        /// <summary>
        /// 按DL刷新界面：输出等级列表、保存的等级索引（"全部-最大-最小"）、地址与组的状态
        /// </summary>
        private void LoadInfomation()
        {
            isOpen = true;
            int count = DL.bytCurrentDeviceType >= 21 ? 255 : 101;
            foreach (ToolStripComboBox cb in new[] { tslcbAll, cbMax, cbMin })
            {
                cb.Items.Clear();
                for (int i = 0; i < count; i++) cb.Items.Add(count == 101 ? i + "%" : i.ToString());
            }
            string[] person = (DL.StrPerson ?? "").Split('-');
            int all = 0, max = count - 1, min = 0;
            if (person.Length == 3)
            {
                int.TryParse(person[0], out all);
                int.TryParse(person[1], out max);
                int.TryParse(person[2], out min);
            }
            tslcbAll.SelectedIndex = Math.Min(Math.Max(all, 0), count - 1);
            cbMax.SelectedIndex = Math.Min(Math.Max(max, 0), count - 1);
            cbMin.SelectedIndex = Math.Min(Math.Max(min, 0), count - 1);
            MaxOutputIndex = cbMax.SelectedIndex;
            MinOutputIndex = cbMin.SelectedIndex;
            tslColor.Visible = DL.isHaveColorTemperature;
            for (int i = 0; i < 64; i++)
            {
                lbPercent[i].Visible = false;
                chbA[i].Visible = false;
            }
            iniStatue(true);
            dgvState.Rows.Clear();
            GetCurrentClick();
            isOpen = false;
        }

        /// <summary>
        /// 16个组按钮的单击：选中该组（pnlA0_Click的组版本），地址的+/-按钮改为编辑该组成员，
        /// 再按输出/调光模式开关该组或打开调光窗口；图片由OutPutClickState或returnFilckerStatue画出。
        /// </summary>
        private void pnlG0_Click(object sender, EventArgs e)
        {
            // pnlG0_MouseDown has already shown the lock notice for this press.
            if (isLock) return;
            try
            {
                int id = Convert.ToInt32((sender as Button).Tag);
                // Flicker bookkeeping as in pnlA0_Click: a second click on the same group stops it.
                if (!isStopFlicker)
                {
                    isStopFlicker = (GroupID == id);
                    isChangedAddresWhenFlicker = !isStopFlicker;
                    if (!isStopFlicker && isSelectDevice) SelAddressBeforFlicker = SelAddressTag;
                    else if (!isStopFlicker && isSelectGroup) SelAddressBeforFlicker = GroupID;
                }
                else
                {
                    isStopTimer = false;
                    isStopFlicker = false;
                }
                if (isSelectDevice)
                {
                    isSelDeviceOrGroupBeforClick = 1;
                    isStopFlicker = false;
                    isChangedAddresWhenFlicker = true;
                }
                else if (isSelectGroup)
                    isSelDeviceOrGroupBeforClick = 2;
                if (ReFlicker)
                {
                    isStopFlicker = false;
                    isStopTimer = false;
                    ReFlicker = false;
                }
                if (isCloseOthers)
                    broacaseAll(0);
                btnClearGroup.Enabled = true;
                GroupID = id;
                isSelectGroup = true;
                isSelectDevice = false;
                // 地址的+/-按钮（btnA0_Click）编辑本组成员；组的+/-按钮只属于选中的地址
                for (int i = 0; i < 64; i++)
                {
                    Button btntmp = this.Controls.Find("btnA" + i, true)[0] as Button;
                    btntmp.Visible = DL.addressinfo[i].IsExsit;
                    btntmp.Text = PublicVariable.groupAddressInfo[GroupID, i] == 1 ? "-" : "+";
                }
                for (int i = 0; i < 16; i++)
                    this.Controls.Find("btnG" + i, true)[0].Visible = false;
                GetCurrentClick();
                showDgv();
                // As TurnOnAndOffAddress: an off group is sent the cbMax level, an on group the cbMin level.
                if (!isChooseDimming)
                    GroupOutput_Click(PublicVariable.DALIGroupStatue[GroupID] == 0 ? 1 : 0);
                OutPutClickState();
                if (isFlicker)
                    returnFilckerStatue();
                if (isStopFlicker && isFlicker)
                {
                    twinkleForUSB(2, Convert.ToByte(GroupID));
                    SelAddressBeforFlicker = GroupID;
                }
                if (isChooseDimming)
                {
                    DALI.GroupInfo g = DL.myGroupInfoList.Find(p => p.ID == GroupID + 1);
                    new FrmDALIDimming(DeviceType, DeviceIndex, null, DL, GroupID, null, g, 2).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.imgs = new ImageList(this.components);
            this.timerFlicker = new Timer(this.components);
            this.tsMain = new ToolStrip();
            this.tsbWrite = new ToolStripButton();
            this.tsbLock = new ToolStripButton();
            this.tsl1 = new ToolStripButton();
            this.tsl2 = new ToolStripButton();
            this.tslOff = new ToolStripButton();
            this.cbMin = new ToolStripComboBox();
            this.cbMax = new ToolStripComboBox();
            this.tslcbAll = new ToolStripComboBox();
            this.btnAll = new ToolStripButton();
            this.tsl5 = new ToolStripButton();
            this.tsl6 = new ToolStripButton();
            this.tsl7 = new ToolStripButton();
            this.tsl8 = new ToolStripButton();
            this.tslColor = new ToolStripButton();
            this.tslDrag = new ToolStripButton();
            this.tslHint = new ToolStripButton();
            this.tsm1 = new ToolStripMenuItem();
            this.tsm2 = new ToolStripMenuItem();
            this.tslCurrentGroup = new ToolStripLabel();
            this.pnlAddress = new Panel();
            this.pnlGroup = new Panel();
            this.picFlickerA = new PictureBox();
            this.picFlickerG = new PictureBox();
            this.btnClearGroup = new Button();
            this.btnClearAll = new Button();
            this.dgvState = new DataGridView();
            this.cl1 = new DataGridViewTextBoxColumn();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // imgs: 0 开, 1 关
            this.imgs.ImageSize = new Size(16, 16);
            this.imgs.Images.Add(ToggleImage(Color.LimeGreen));
            this.imgs.Images.Add(ToggleImage(Color.Gray));
            this.timerFlicker.Interval = 1000;
            this.timerFlicker.Tick += new EventHandler(this.timerFlicker_Tick);
            // tsMain
            this.tsMain.Items.AddRange(new ToolStripItem[] { this.tsbWrite, this.tsbLock, new ToolStripSeparator(), this.tsl1, this.tsl2,
                this.tslOff, this.cbMin, this.cbMax, new ToolStripSeparator(), this.tslcbAll, this.btnAll, new ToolStripSeparator(),
                this.tsl5, this.tsl6, this.tsl7, this.tsl8, this.tslColor, this.tslDrag, this.tslHint, this.tsm1, this.tsm2, this.tslCurrentGroup });
            this.tsMain.Name = "tsMain";
            // two rows at the form's width: in one row Mono paints the overflowing items over the first ones
            this.tsMain.LayoutStyle = ToolStripLayoutStyle.Flow;
            SetItem(this.tsbWrite, "tsbWrite", "Write", null, this.tsbWrite_Click);
            SetItem(this.tsbLock, "tsbLock", "Lock", null, this.tsbLock_Click);
            SetItem(this.tsl1, "tsl1", "Group on", 1, this.tsl1_Click);
            SetItem(this.tsl2, "tsl2", "Group off", 0, this.tsl1_Click);
            SetItem(this.tslOff, "tslOff", "Off", null, this.tslOff_Click);
            SetItem(this.btnAll, "btnAll", "All", null, this.btnAll_Click);
            SetItem(this.tsl5, "tsl5", "Output", 1, this.chbClick_CheckedChanged);
            SetItem(this.tsl6, "tsl6", "Flicker", 1, this.chbFlicker_CheckedChanged);
            SetItem(this.tsl7, "tsl7", "Close others", 1, this.chbOther_CheckedChanged);
            SetItem(this.tsl8, "tsl8", "Dimming", 1, this.tsbDimming_Click);
            SetItem(this.tslColor, "tslColor", "Colour", 1, this.tslColor_Click);
            SetItem(this.tslDrag, "tslDrag", "Drag", 1, this.chbRemarkvalue_CheckedChanged);
            SetItem(this.tslHint, "tslHint", "Remark", 0, this.chbHint_CheckedChanged);
            this.tslDrag.CheckedChanged += new EventHandler(this.chbDrag_CheckedChanged);
            this.tsm1.Name = "tsm1";
            this.tsm1.Text = "Select all";
            this.tsm1.Visible = false;
            this.tsm1.Click += new EventHandler(this.tsm1_Click);
            this.tsm2.Name = "tsm2";
            this.tsm2.Text = "Select none";
            this.tsm2.Visible = false;
            this.tsm2.Click += new EventHandler(this.tsm2_Click);
            this.cbMin.Name = "cbMin";
            this.cbMin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMin.Size = new Size(60, 23);
            this.cbMax.Name = "cbMax";
            this.cbMax.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMax.Size = new Size(60, 23);
            this.tslcbAll.Name = "tslcbAll";
            this.tslcbAll.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tslcbAll.Size = new Size(60, 23);
            this.tslcbAll.SelectedIndexChanged += new EventHandler(this.tslcbAll_SelectedIndexChanged);
            this.tslCurrentGroup.Name = "tslCurrentGroup";
            // 64个地址：灯按钮pnlA、组成员按钮btnA、拖动选择chbA、亮度标签lbPercent
            this.pnlAddress.Location = new Point(4, 56);
            this.pnlAddress.Size = new Size(8 * 76, 8 * 70);
            this.pnlAddress.Name = "pnlAddress";
            for (int i = 0; i < 64; i++)
            {
                int x = i % 8 * 76, y = i / 8 * 70;
                Button pnl = new Button { Name = "pnlA" + i, Tag = i, Text = i.ToString(), Location = new Point(x + 16, y), Size = new Size(48, 48),
                    FlatStyle = FlatStyle.Flat, ImageAlign = ContentAlignment.TopCenter, TextAlign = ContentAlignment.BottomCenter, AllowDrop = true };
                pnl.Click += new EventHandler(this.pnlA0_Click);
                pnl.MouseDown += new MouseEventHandler(this.pnlA0_MouseDown);
                pnl.DragEnter += new DragEventHandler(this.pnlA0_DragEnter);
                pnl.DragDrop += new DragEventHandler(this.pnlA0_DragDrop);
                pnl.MouseHover += new EventHandler(this.pnlA0_MouseHover);
                pnl.MouseLeave += new EventHandler(this.pnlA0_MouseLeave);
                Button btn = new Button { Name = "btnA" + i, Tag = i, Text = "+", Location = new Point(x, y), Size = new Size(16, 16), Visible = false, FlatStyle = FlatStyle.Flat };
                btn.Click += new EventHandler(this.btnA0_Click);
                CheckBox chb = new CheckBox { Name = "chbA" + i, Tag = i, Location = new Point(x + 62, y), Size = new Size(14, 14), Visible = false };
                Label lb = new Label { Name = "lbPercent" + i, Tag = i, Location = new Point(x, y + 48), Size = new Size(76, 20), Visible = false, TextAlign = ContentAlignment.TopCenter };
                lb.Click += new EventHandler(this.pnlA0_Click);
                this.pnlA[i] = pnl;
                this.chbA[i] = chb;
                this.lbPercent[i] = lb;
                this.pnlAddress.Controls.AddRange(new Control[] { btn, pnl, chb, lb });
            }
            // 16个组：组按钮pnlG、地址成员按钮btnG
            this.pnlGroup.Location = new Point(620, 56);
            this.pnlGroup.Size = new Size(4 * 70, 4 * 60);
            this.pnlGroup.Name = "pnlGroup";
            for (int i = 0; i < 16; i++)
            {
                int x = i % 4 * 70, y = i / 4 * 60;
                Button pnl = new Button { Name = "pnlG" + i, Tag = i, Text = "G" + (i + 1), Location = new Point(x + 16, y), Size = new Size(48, 48),
                    FlatStyle = FlatStyle.Flat, ImageAlign = ContentAlignment.TopCenter, TextAlign = ContentAlignment.BottomCenter, AllowDrop = true };
                pnl.Click += new EventHandler(this.pnlG0_Click);
                pnl.MouseDown += new MouseEventHandler(this.pnlG0_MouseDown);
                pnl.DragEnter += new DragEventHandler(this.pnlG0_DragEnter);
                pnl.DragDrop += new DragEventHandler(this.pnlG0_DragDrop);
                pnl.MouseHover += new EventHandler(this.pnlG0_MouseHover);
                pnl.MouseLeave += new EventHandler(this.pnlG0_MouseLeave);
                Button btn = new Button { Name = "btnG" + i, Tag = i, Text = "+", Location = new Point(x, y), Size = new Size(16, 16), Visible = false, FlatStyle = FlatStyle.Flat };
                btn.Click += new EventHandler(this.BtnG0_Click);
                this.pnlGroup.Controls.AddRange(new Control[] { btn, pnl });
            }
            this.picFlickerA.Name = "picFlickerA";
            this.picFlickerA.Location = new Point(620, 302);
            this.picFlickerA.Size = new Size(16, 16);
            this.picFlickerA.BackColor = Color.Orange;
            this.picFlickerA.Visible = false;
            this.picFlickerG.Name = "picFlickerG";
            this.picFlickerG.Location = new Point(640, 302);
            this.picFlickerG.Size = new Size(16, 16);
            this.picFlickerG.BackColor = Color.Orange;
            this.picFlickerG.Visible = false;
            this.btnClearGroup.Name = "btnClearGroup";
            this.btnClearGroup.Text = "Clear";
            this.btnClearGroup.Location = new Point(660, 298);
            this.btnClearGroup.Size = new Size(110, 26);
            this.btnClearGroup.Enabled = false;
            this.btnClearGroup.Click += new EventHandler(this.btnClearGroup_Click);
            this.btnClearGroup.MouseHover += new EventHandler(this.btnClearGroup_MouseHover);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Text = "Clear all";
            this.btnClearAll.Location = new Point(780, 298);
            this.btnClearAll.Size = new Size(110, 26);
            this.btnClearAll.Click += new EventHandler(this.btnClearAll_Click);
            this.btnClearAll.MouseHover += new EventHandler(this.btnClearAll_MouseHover);
            this.cl1.Name = "cl1";
            this.cl1.HeaderText = "";
            this.cl1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvState.Name = "dgvState";
            this.dgvState.Columns.Add(this.cl1);
            this.dgvState.AllowUserToAddRows = false;
            this.dgvState.AllowUserToDeleteRows = false;
            this.dgvState.ReadOnly = true;
            this.dgvState.RowHeadersVisible = false;
            this.dgvState.Location = new Point(620, 332);
            this.dgvState.Size = new Size(270, 280);
            // FrmGroupEdit
            this.ClientSize = new Size(900, 626);
            this.Controls.Add(this.pnlAddress);
            this.Controls.Add(this.pnlGroup);
            this.Controls.Add(this.picFlickerA);
            this.Controls.Add(this.picFlickerG);
            this.Controls.Add(this.btnClearGroup);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.dgvState);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmGroupEdit";
            this.Text = "FrmGroupEdit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.FrmGroupEdit_FormClosing);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SetItem(ToolStripButton item, string name, string text, int? tag, EventHandler click)
        {
            item.Name = name;
            item.Text = text;
            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            if (tag.HasValue)
            {
                item.Tag = tag.Value;
                item.Image = this.imgs.Images[tag.Value];
            }
            item.Click += click;
        }

        /// <summary>
        /// The form's files load their pictures with Image.FromFile(Application.StartupPath + "\\N.png");
        /// libgdiplus under Mono opens a path as it is given, so the separator is mended here first.
        /// When the form is hosted by another program (the tests), the pictures are taken from beside this assembly.
        /// </summary>
        private static class Image
        {
            public static System.Drawing.Image FromFile(string path)
            {
                path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                if (!System.IO.File.Exists(path))
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(FrmGroupEdit).Assembly.Location), System.IO.Path.GetFileName(path));
                return System.Drawing.Image.FromFile(path);
            }
        }

        private static System.Drawing.Image ToggleImage(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush b = new SolidBrush(color))
                g.FillEllipse(b, 2, 2, 12, 12);
            return bmp;
        }

        private System.ComponentModel.IContainer components = null;
        private ToolTip toolTip1;
        private ImageList imgs;
        private Timer timerFlicker;
        private ToolStrip tsMain;
        private ToolStripButton tsbWrite;
        private ToolStripButton tsbLock;
        private ToolStripButton tsl1;
        private ToolStripButton tsl2;
        private ToolStripButton tslOff;
        private ToolStripComboBox cbMin;
        private ToolStripComboBox cbMax;
        private ToolStripComboBox tslcbAll;
        private ToolStripButton btnAll;
        private ToolStripButton tsl5;
        private ToolStripButton tsl6;
        private ToolStripButton tsl7;
        private ToolStripButton tsl8;
        private ToolStripButton tslColor;
        private ToolStripButton tslDrag;
        private ToolStripButton tslHint;
        private ToolStripMenuItem tsm1;
        private ToolStripMenuItem tsm2;
        private ToolStripLabel tslCurrentGroup;
        private Panel pnlAddress;
        private Panel pnlGroup;
        private PictureBox picFlickerA;
        private PictureBox picFlickerG;
        private Button btnClearGroup;
        private Button btnClearAll;
        private DataGridView dgvState;
        private DataGridViewTextBoxColumn cl1;
        private readonly Button[] pnlA = new Button[64];
        private readonly CheckBox[] chbA = new CheckBox[64];
        private readonly Label[] lbPercent = new Label[64];
    }
}

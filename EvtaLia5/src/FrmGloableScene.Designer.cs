namespace EvtaLia._5
{
    partial class FrmGloableScene
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGloableScene));
            this.P8 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbUpload = new System.Windows.Forms.ToolStripButton();
            this.tsbPrevious = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsl5 = new System.Windows.Forms.ToolStripButton();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.P3 = new System.Windows.Forms.Panel();
            this.P6 = new System.Windows.Forms.Panel();
            this.P10 = new System.Windows.Forms.Panel();
            this.P1 = new System.Windows.Forms.Panel();
            this.P9 = new System.Windows.Forms.Panel();
            this.P7 = new System.Windows.Forms.Panel();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.numF = new System.Windows.Forms.NumericUpDown();
            this.lbColorF = new System.Windows.Forms.Label();
            this.numA = new System.Windows.Forms.NumericUpDown();
            this.labelColorA = new System.Windows.Forms.Label();
            this.numW = new System.Windows.Forms.NumericUpDown();
            this.lbColorW = new System.Windows.Forms.Label();
            this.numB = new System.Windows.Forms.NumericUpDown();
            this.labelColorB = new System.Windows.Forms.Label();
            this.numG = new System.Windows.Forms.NumericUpDown();
            this.lbColorG = new System.Windows.Forms.Label();
            this.numR = new System.Windows.Forms.NumericUpDown();
            this.lbColorR = new System.Windows.Forms.Label();
            this.chbColor = new System.Windows.Forms.CheckBox();
            this.pnlColorTemperature = new System.Windows.Forms.Panel();
            this.cbColorTemperature = new System.Windows.Forms.ComboBox();
            this.chbColorTemperature = new System.Windows.Forms.CheckBox();
            this.lbK = new System.Windows.Forms.Label();
            this.txtColorTemperature = new System.Windows.Forms.TextBox();
            this.sbColorTemperature = new System.Windows.Forms.HScrollBar();
            this.pnlXY = new System.Windows.Forms.Panel();
            this.tbYValue = new System.Windows.Forms.TextBox();
            this.tbXValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ckbXY = new System.Windows.Forms.CheckBox();
            this.pnlSceneLevel = new System.Windows.Forms.Panel();
            this.txtScene = new System.Windows.Forms.TextBox();
            this.sbScene = new System.Windows.Forms.HScrollBar();
            this.chbScene = new System.Windows.Forms.CheckBox();
            this.lbScene1 = new System.Windows.Forms.Label();
            this.P4 = new System.Windows.Forms.Panel();
            this.P5 = new System.Windows.Forms.Panel();
            this.pnlGroup = new System.Windows.Forms.Panel();
            this.pnlScene = new System.Windows.Forms.Panel();
            this.P2 = new System.Windows.Forms.Panel();
            this.imgs = new System.Windows.Forms.ImageList(this.components);
            this.P8.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.P3.SuspendLayout();
            this.P6.SuspendLayout();
            this.P10.SuspendLayout();
            this.P9.SuspendLayout();
            this.P7.SuspendLayout();
            this.pnlColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numR)).BeginInit();
            this.pnlColorTemperature.SuspendLayout();
            this.pnlXY.SuspendLayout();
            this.pnlSceneLevel.SuspendLayout();
            this.P4.SuspendLayout();
            this.P5.SuspendLayout();
            this.P2.SuspendLayout();
            this.SuspendLayout();
            // 
            // P8
            // 
            this.P8.BackColor = System.Drawing.Color.White;
            this.P8.Controls.Add(this.toolStrip1);
            this.P8.Dock = System.Windows.Forms.DockStyle.Left;
            this.P8.Location = new System.Drawing.Point(0, 0);
            this.P8.Name = "P8";
            this.P8.Size = new System.Drawing.Size(135, 33);
            this.P8.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRestore,
            this.tsbUpload,
            this.tsbPrevious,
            this.tsbNext,
            this.tsl5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(135, 33);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip1_Paint);
            // 
            // tsbRestore
            // 
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRestore.Image = ((System.Drawing.Image)(resources.GetObject("tsbRestore.Image")));
            this.tsbRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Size = new System.Drawing.Size(23, 30);
            this.tsbRestore.Text = "Reduction";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // tsbUpload
            // 
            this.tsbUpload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUpload.Image = ((System.Drawing.Image)(resources.GetObject("tsbUpload.Image")));
            this.tsbUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpload.Name = "tsbUpload";
            this.tsbUpload.Size = new System.Drawing.Size(23, 30);
            this.tsbUpload.Text = "Upload";
            this.tsbUpload.Click += new System.EventHandler(this.tsbUpload_Click);
            // 
            // tsbPrevious
            // 
            this.tsbPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrevious.Enabled = false;
            this.tsbPrevious.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrevious.Image")));
            this.tsbPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrevious.Name = "tsbPrevious";
            this.tsbPrevious.Size = new System.Drawing.Size(23, 30);
            this.tsbPrevious.Text = "Undo";
            this.tsbPrevious.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Enabled = false;
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(23, 30);
            this.tsbNext.Text = "Redo";
            this.tsbNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // tsl5
            // 
            this.tsl5.Image = ((System.Drawing.Image)(resources.GetObject("tsl5.Image")));
            this.tsl5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsl5.Name = "tsl5";
            this.tsl5.Size = new System.Drawing.Size(23, 30);
            this.tsl5.Tag = "1";
            this.tsl5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsl5.ToolTipText = "Output";
            this.tsl5.Click += new System.EventHandler(this.tsl5_Click);
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(4, 3);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(187, 23);
            this.cbType.TabIndex = 0;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // P3
            // 
            this.P3.BackColor = System.Drawing.Color.White;
            this.P3.Controls.Add(this.P6);
            this.P3.Controls.Add(this.P4);
            this.P3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P3.Location = new System.Drawing.Point(0, 0);
            this.P3.Name = "P3";
            this.P3.Size = new System.Drawing.Size(1234, 681);
            this.P3.TabIndex = 2;
            // 
            // P6
            // 
            this.P6.BackColor = System.Drawing.Color.White;
            this.P6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.P6.Controls.Add(this.P10);
            this.P6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P6.Location = new System.Drawing.Point(200, 0);
            this.P6.Name = "P6";
            this.P6.Size = new System.Drawing.Size(1034, 681);
            this.P6.TabIndex = 2;
            // 
            // P10
            // 
            this.P10.AutoScroll = true;
            this.P10.Controls.Add(this.P1);
            this.P10.Controls.Add(this.P9);
            this.P10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P10.Location = new System.Drawing.Point(0, 0);
            this.P10.Name = "P10";
            this.P10.Size = new System.Drawing.Size(1032, 679);
            this.P10.TabIndex = 1;
            // 
            // P1
            // 
            this.P1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P1.Location = new System.Drawing.Point(0, 35);
            this.P1.Name = "P1";
            this.P1.Size = new System.Drawing.Size(1032, 644);
            this.P1.TabIndex = 4;
            this.P1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.P10_Scroll);
            this.P1.SizeChanged += new System.EventHandler(this.P10_SizeChanged);
            this.P1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.P1_ControlAdded);
            // 
            // P9
            // 
            this.P9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.P9.Controls.Add(this.P7);
            this.P9.Controls.Add(this.pnlSceneLevel);
            this.P9.Controls.Add(this.P8);
            this.P9.Dock = System.Windows.Forms.DockStyle.Top;
            this.P9.Location = new System.Drawing.Point(0, 0);
            this.P9.Name = "P9";
            this.P9.Size = new System.Drawing.Size(1032, 35);
            this.P9.TabIndex = 3;
            // 
            // P7
            // 
            this.P7.Controls.Add(this.pnlColor);
            this.P7.Controls.Add(this.pnlColorTemperature);
            this.P7.Controls.Add(this.pnlXY);
            this.P7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P7.Location = new System.Drawing.Point(508, 0);
            this.P7.Name = "P7";
            this.P7.Size = new System.Drawing.Size(522, 33);
            this.P7.TabIndex = 6;
            // 
            // pnlColor
            // 
            this.pnlColor.Controls.Add(this.numF);
            this.pnlColor.Controls.Add(this.lbColorF);
            this.pnlColor.Controls.Add(this.numA);
            this.pnlColor.Controls.Add(this.labelColorA);
            this.pnlColor.Controls.Add(this.numW);
            this.pnlColor.Controls.Add(this.lbColorW);
            this.pnlColor.Controls.Add(this.numB);
            this.pnlColor.Controls.Add(this.labelColorB);
            this.pnlColor.Controls.Add(this.numG);
            this.pnlColor.Controls.Add(this.lbColorG);
            this.pnlColor.Controls.Add(this.numR);
            this.pnlColor.Controls.Add(this.lbColorR);
            this.pnlColor.Controls.Add(this.chbColor);
            this.pnlColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlColor.Location = new System.Drawing.Point(1080, 0);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(540, 33);
            this.pnlColor.TabIndex = 10;
            this.pnlColor.Tag = "1";
            this.pnlColor.Visible = false;
            this.pnlColor.Click += new System.EventHandler(this.pnlColor_Click);
            // 
            // numF
            // 
            this.numF.Location = new System.Drawing.Point(455, 3);
            this.numF.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numF.Name = "numF";
            this.numF.Size = new System.Drawing.Size(39, 24);
            this.numF.TabIndex = 23;
            this.numF.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorF
            // 
            this.lbColorF.AutoSize = true;
            this.lbColorF.Location = new System.Drawing.Point(431, 6);
            this.lbColorF.Name = "lbColorF";
            this.lbColorF.Size = new System.Drawing.Size(18, 17);
            this.lbColorF.TabIndex = 22;
            this.lbColorF.Text = "F:";
            // 
            // numA
            // 
            this.numA.Location = new System.Drawing.Point(386, 3);
            this.numA.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numA.Name = "numA";
            this.numA.Size = new System.Drawing.Size(39, 24);
            this.numA.TabIndex = 21;
            this.numA.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // labelColorA
            // 
            this.labelColorA.AutoSize = true;
            this.labelColorA.Location = new System.Drawing.Point(360, 6);
            this.labelColorA.Name = "labelColorA";
            this.labelColorA.Size = new System.Drawing.Size(20, 17);
            this.labelColorA.TabIndex = 20;
            this.labelColorA.Text = "A:";
            // 
            // numW
            // 
            this.numW.Location = new System.Drawing.Point(315, 3);
            this.numW.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numW.Name = "numW";
            this.numW.Size = new System.Drawing.Size(39, 24);
            this.numW.TabIndex = 19;
            this.numW.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorW
            // 
            this.lbColorW.AutoSize = true;
            this.lbColorW.Location = new System.Drawing.Point(285, 6);
            this.lbColorW.Name = "lbColorW";
            this.lbColorW.Size = new System.Drawing.Size(24, 17);
            this.lbColorW.TabIndex = 18;
            this.lbColorW.Text = "W:";
            // 
            // numB
            // 
            this.numB.Location = new System.Drawing.Point(240, 2);
            this.numB.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numB.Name = "numB";
            this.numB.Size = new System.Drawing.Size(39, 24);
            this.numB.TabIndex = 17;
            this.numB.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // labelColorB
            // 
            this.labelColorB.AutoSize = true;
            this.labelColorB.Location = new System.Drawing.Point(214, 5);
            this.labelColorB.Name = "labelColorB";
            this.labelColorB.Size = new System.Drawing.Size(20, 17);
            this.labelColorB.TabIndex = 16;
            this.labelColorB.Text = "B:";
            // 
            // numG
            // 
            this.numG.Location = new System.Drawing.Point(169, 3);
            this.numG.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numG.Name = "numG";
            this.numG.Size = new System.Drawing.Size(39, 24);
            this.numG.TabIndex = 15;
            this.numG.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorG
            // 
            this.lbColorG.AutoSize = true;
            this.lbColorG.Location = new System.Drawing.Point(142, 6);
            this.lbColorG.Name = "lbColorG";
            this.lbColorG.Size = new System.Drawing.Size(21, 17);
            this.lbColorG.TabIndex = 14;
            this.lbColorG.Text = "G:";
            // 
            // numR
            // 
            this.numR.Location = new System.Drawing.Point(97, 3);
            this.numR.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numR.Name = "numR";
            this.numR.Size = new System.Drawing.Size(39, 24);
            this.numR.TabIndex = 13;
            this.numR.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorR
            // 
            this.lbColorR.AutoSize = true;
            this.lbColorR.Location = new System.Drawing.Point(71, 6);
            this.lbColorR.Name = "lbColorR";
            this.lbColorR.Size = new System.Drawing.Size(20, 17);
            this.lbColorR.TabIndex = 12;
            this.lbColorR.Text = "R:";
            // 
            // chbColor
            // 
            this.chbColor.AutoSize = true;
            this.chbColor.Location = new System.Drawing.Point(5, 4);
            this.chbColor.Name = "chbColor";
            this.chbColor.Size = new System.Drawing.Size(60, 21);
            this.chbColor.TabIndex = 8;
            this.chbColor.Text = "Color:";
            this.chbColor.UseVisualStyleBackColor = true;
            this.chbColor.CheckedChanged += new System.EventHandler(this.chbColor_CheckedChanged);
            // 
            // pnlColorTemperature
            // 
            this.pnlColorTemperature.Controls.Add(this.cbColorTemperature);
            this.pnlColorTemperature.Controls.Add(this.chbColorTemperature);
            this.pnlColorTemperature.Controls.Add(this.lbK);
            this.pnlColorTemperature.Controls.Add(this.txtColorTemperature);
            this.pnlColorTemperature.Controls.Add(this.sbColorTemperature);
            this.pnlColorTemperature.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlColorTemperature.Location = new System.Drawing.Point(540, 0);
            this.pnlColorTemperature.Name = "pnlColorTemperature";
            this.pnlColorTemperature.Size = new System.Drawing.Size(540, 33);
            this.pnlColorTemperature.TabIndex = 4;
            this.pnlColorTemperature.Tag = "1";
            this.pnlColorTemperature.Visible = false;
            this.pnlColorTemperature.Click += new System.EventHandler(this.pnlColorTemperature_Click);
            this.pnlColorTemperature.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlColorTemperature_Paint);
            this.pnlColorTemperature.MouseLeave += new System.EventHandler(this.pnlColorTemperature_MouseLeave);
            this.pnlColorTemperature.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlColorTemperature_MouseMove);
            // 
            // cbColorTemperature
            // 
            this.cbColorTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorTemperature.FormattingEnabled = true;
            this.cbColorTemperature.Location = new System.Drawing.Point(287, 2);
            this.cbColorTemperature.Name = "cbColorTemperature";
            this.cbColorTemperature.Size = new System.Drawing.Size(144, 23);
            this.cbColorTemperature.TabIndex = 9;
            this.cbColorTemperature.SelectedIndexChanged += new System.EventHandler(this.cbColorTemperature_SelectedIndexChanged);
            // 
            // chbColorTemperature
            // 
            this.chbColorTemperature.AutoSize = true;
            this.chbColorTemperature.Location = new System.Drawing.Point(5, 4);
            this.chbColorTemperature.Name = "chbColorTemperature";
            this.chbColorTemperature.Size = new System.Drawing.Size(93, 21);
            this.chbColorTemperature.TabIndex = 8;
            this.chbColorTemperature.Text = "Color temp:";
            this.chbColorTemperature.UseVisualStyleBackColor = true;
            this.chbColorTemperature.CheckedChanged += new System.EventHandler(this.chbColorTemperature_CheckedChanged);
            this.chbColorTemperature.Click += new System.EventHandler(this.pnlColorTemperature_Click);
            this.chbColorTemperature.MouseLeave += new System.EventHandler(this.pnlColorTemperature_MouseLeave);
            this.chbColorTemperature.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlColorTemperature_MouseMove);
            // 
            // lbK
            // 
            this.lbK.AutoSize = true;
            this.lbK.Location = new System.Drawing.Point(502, 6);
            this.lbK.Name = "lbK";
            this.lbK.Size = new System.Drawing.Size(15, 17);
            this.lbK.TabIndex = 7;
            this.lbK.Text = "K";
            this.lbK.Click += new System.EventHandler(this.pnlColorTemperature_Click);
            this.lbK.MouseLeave += new System.EventHandler(this.pnlColorTemperature_MouseLeave);
            this.lbK.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlColorTemperature_MouseMove);
            // 
            // txtColorTemperature
            // 
            this.txtColorTemperature.Location = new System.Drawing.Point(438, 2);
            this.txtColorTemperature.MaxLength = 5;
            this.txtColorTemperature.Name = "txtColorTemperature";
            this.txtColorTemperature.Size = new System.Drawing.Size(60, 24);
            this.txtColorTemperature.TabIndex = 6;
            this.txtColorTemperature.Text = "2000";
            this.txtColorTemperature.Click += new System.EventHandler(this.pnlColorTemperature_Click);
            this.txtColorTemperature.TextChanged += new System.EventHandler(this.txtColorTemperature_TextChanged);
            this.txtColorTemperature.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtColorTemperature_KeyDown);
            this.txtColorTemperature.Leave += new System.EventHandler(this.txtColorTemperature_Leave);
            this.txtColorTemperature.MouseLeave += new System.EventHandler(this.pnlColorTemperature_MouseLeave);
            this.txtColorTemperature.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlColorTemperature_MouseMove);
            // 
            // sbColorTemperature
            // 
            this.sbColorTemperature.LargeChange = 1;
            this.sbColorTemperature.Location = new System.Drawing.Point(110, 3);
            this.sbColorTemperature.Maximum = 10000;
            this.sbColorTemperature.Minimum = 2000;
            this.sbColorTemperature.Name = "sbColorTemperature";
            this.sbColorTemperature.Size = new System.Drawing.Size(170, 22);
            this.sbColorTemperature.TabIndex = 5;
            this.sbColorTemperature.Value = 2000;
            this.sbColorTemperature.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbColorTemperature_Scroll);
            this.sbColorTemperature.ValueChanged += new System.EventHandler(this.sbColorTemperature_ValueChanged);
            this.sbColorTemperature.MouseCaptureChanged += new System.EventHandler(this.sbColorTemperature_MouseCaptureChanged);
            this.sbColorTemperature.MouseEnter += new System.EventHandler(this.sbColorTemperature_MouseEnter);
            this.sbColorTemperature.MouseLeave += new System.EventHandler(this.pnlColorTemperature_MouseLeave);
            this.sbColorTemperature.MouseHover += new System.EventHandler(this.sbColorTemperature_MouseEnter);
            // 
            // pnlXY
            // 
            this.pnlXY.Controls.Add(this.tbYValue);
            this.pnlXY.Controls.Add(this.tbXValue);
            this.pnlXY.Controls.Add(this.label5);
            this.pnlXY.Controls.Add(this.label6);
            this.pnlXY.Controls.Add(this.ckbXY);
            this.pnlXY.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlXY.Location = new System.Drawing.Point(0, 0);
            this.pnlXY.Name = "pnlXY";
            this.pnlXY.Size = new System.Drawing.Size(540, 33);
            this.pnlXY.TabIndex = 24;
            this.pnlXY.Tag = "1";
            this.pnlXY.Visible = false;
            this.pnlXY.Click += new System.EventHandler(this.pnlXY_Click);
            this.pnlXY.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlXY_Paint);
            // 
            // tbYValue
            // 
            this.tbYValue.Location = new System.Drawing.Point(190, 5);
            this.tbYValue.Name = "tbYValue";
            this.tbYValue.Size = new System.Drawing.Size(62, 24);
            this.tbYValue.TabIndex = 16;
            this.tbYValue.TextChanged += new System.EventHandler(this.tbYValue_TextChanged);
            this.tbYValue.Leave += new System.EventHandler(this.tbYValue_Leave);
            // 
            // tbXValue
            // 
            this.tbXValue.Location = new System.Drawing.Point(97, 6);
            this.tbXValue.Name = "tbXValue";
            this.tbXValue.Size = new System.Drawing.Size(62, 24);
            this.tbXValue.TabIndex = 15;
            this.tbXValue.TextChanged += new System.EventHandler(this.tbXValue_TextChanged);
            this.tbXValue.Leave += new System.EventHandler(this.tbXValue_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(166, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 17);
            this.label5.TabIndex = 14;
            this.label5.Text = "y:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(71, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 17);
            this.label6.TabIndex = 12;
            this.label6.Text = "x:";
            // 
            // ckbXY
            // 
            this.ckbXY.AutoSize = true;
            this.ckbXY.Location = new System.Drawing.Point(5, 4);
            this.ckbXY.Name = "ckbXY";
            this.ckbXY.Size = new System.Drawing.Size(44, 21);
            this.ckbXY.TabIndex = 8;
            this.ckbXY.Text = "XY:";
            this.ckbXY.UseVisualStyleBackColor = true;
            this.ckbXY.CheckedChanged += new System.EventHandler(this.ckbXY_CheckedChanged);
            // 
            // pnlSceneLevel
            // 
            this.pnlSceneLevel.BackColor = System.Drawing.Color.White;
            this.pnlSceneLevel.Controls.Add(this.txtScene);
            this.pnlSceneLevel.Controls.Add(this.sbScene);
            this.pnlSceneLevel.Controls.Add(this.chbScene);
            this.pnlSceneLevel.Controls.Add(this.lbScene1);
            this.pnlSceneLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSceneLevel.Location = new System.Drawing.Point(135, 0);
            this.pnlSceneLevel.Name = "pnlSceneLevel";
            this.pnlSceneLevel.Size = new System.Drawing.Size(373, 33);
            this.pnlSceneLevel.TabIndex = 5;
            this.pnlSceneLevel.Tag = "0";
            this.pnlSceneLevel.Visible = false;
            this.pnlSceneLevel.Click += new System.EventHandler(this.pnlSceneLevel_Click);
            this.pnlSceneLevel.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSceneLevel_Paint);
            this.pnlSceneLevel.MouseLeave += new System.EventHandler(this.P13_MouseLeave);
            this.pnlSceneLevel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.P13_MouseMove);
            // 
            // txtScene
            // 
            this.txtScene.Location = new System.Drawing.Point(328, 3);
            this.txtScene.Name = "txtScene";
            this.txtScene.Size = new System.Drawing.Size(40, 24);
            this.txtScene.TabIndex = 5;
            this.txtScene.Text = "0";
            this.txtScene.TextChanged += new System.EventHandler(this.txtScene_TextChanged);
            this.txtScene.Leave += new System.EventHandler(this.txtScene_Leave);
            // 
            // sbScene
            // 
            this.sbScene.LargeChange = 1;
            this.sbScene.Location = new System.Drawing.Point(105, 3);
            this.sbScene.Name = "sbScene";
            this.sbScene.Size = new System.Drawing.Size(170, 22);
            this.sbScene.TabIndex = 1;
            this.sbScene.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbScene_Scroll);
            this.sbScene.ValueChanged += new System.EventHandler(this.sbScene_ValueChanged);
            this.sbScene.MouseCaptureChanged += new System.EventHandler(this.sbScene_MouseCaptureChanged);
            this.sbScene.MouseEnter += new System.EventHandler(this.sbScene_MouseEnter);
            this.sbScene.MouseLeave += new System.EventHandler(this.P13_MouseLeave);
            this.sbScene.MouseHover += new System.EventHandler(this.sbScene_MouseEnter);
            // 
            // chbScene
            // 
            this.chbScene.AutoSize = true;
            this.chbScene.Location = new System.Drawing.Point(6, 4);
            this.chbScene.Name = "chbScene";
            this.chbScene.Size = new System.Drawing.Size(93, 21);
            this.chbScene.TabIndex = 4;
            this.chbScene.Text = "Scene level:";
            this.chbScene.UseVisualStyleBackColor = true;
            this.chbScene.CheckedChanged += new System.EventHandler(this.chbScene_CheckedChanged);
            this.chbScene.Click += new System.EventHandler(this.pnlSceneLevel_Click);
            this.chbScene.MouseLeave += new System.EventHandler(this.P13_MouseLeave);
            this.chbScene.MouseMove += new System.Windows.Forms.MouseEventHandler(this.P13_MouseMove);
            // 
            // lbScene1
            // 
            this.lbScene1.AutoSize = true;
            this.lbScene1.Location = new System.Drawing.Point(281, 6);
            this.lbScene1.Name = "lbScene1";
            this.lbScene1.Size = new System.Drawing.Size(25, 17);
            this.lbScene1.TabIndex = 3;
            this.lbScene1.Text = "0%";
            this.lbScene1.Click += new System.EventHandler(this.pnlSceneLevel_Click);
            this.lbScene1.MouseLeave += new System.EventHandler(this.P13_MouseLeave);
            this.lbScene1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.P13_MouseMove);
            // 
            // P4
            // 
            this.P4.AutoScroll = true;
            this.P4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.P4.Controls.Add(this.P5);
            this.P4.Controls.Add(this.P2);
            this.P4.Dock = System.Windows.Forms.DockStyle.Left;
            this.P4.Location = new System.Drawing.Point(0, 0);
            this.P4.Name = "P4";
            this.P4.Size = new System.Drawing.Size(200, 681);
            this.P4.TabIndex = 0;
            // 
            // P5
            // 
            this.P5.Controls.Add(this.pnlGroup);
            this.P5.Controls.Add(this.pnlScene);
            this.P5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P5.Location = new System.Drawing.Point(0, 30);
            this.P5.Name = "P5";
            this.P5.Size = new System.Drawing.Size(198, 649);
            this.P5.TabIndex = 3;
            // 
            // pnlGroup
            // 
            this.pnlGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGroup.AutoScroll = true;
            this.pnlGroup.Location = new System.Drawing.Point(4, 3);
            this.pnlGroup.Name = "pnlGroup";
            this.pnlGroup.Size = new System.Drawing.Size(100, 643);
            this.pnlGroup.TabIndex = 0;
            // 
            // pnlScene
            // 
            this.pnlScene.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlScene.Location = new System.Drawing.Point(115, 3);
            this.pnlScene.Name = "pnlScene";
            this.pnlScene.Size = new System.Drawing.Size(80, 643);
            this.pnlScene.TabIndex = 1;
            // 
            // P2
            // 
            this.P2.Controls.Add(this.cbType);
            this.P2.Dock = System.Windows.Forms.DockStyle.Top;
            this.P2.Location = new System.Drawing.Point(0, 0);
            this.P2.Name = "P2";
            this.P2.Size = new System.Drawing.Size(198, 30);
            this.P2.TabIndex = 2;
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = System.Drawing.Color.Transparent;
            // The resx has none of these images (missing art): blank placeholders in their place.
            if (this.imgs.Images.Count == 0) this.imgs.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.imgs.Images.SetKeyName(0, "1460384900_checked-green-rounded-01.png");
            this.imgs.Images.SetKeyName(1, "1460441652_Block.png");
            // 
            // FrmGloableScene
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1234, 681);
            this.Controls.Add(this.P3);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGloableScene";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scene";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGloableScene_FormClosing);
            this.Load += new System.EventHandler(this.FrmGloableScene_Load);
            this.P8.ResumeLayout(false);
            this.P8.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.P3.ResumeLayout(false);
            this.P6.ResumeLayout(false);
            this.P10.ResumeLayout(false);
            this.P9.ResumeLayout(false);
            this.P7.ResumeLayout(false);
            this.pnlColor.ResumeLayout(false);
            this.pnlColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numR)).EndInit();
            this.pnlColorTemperature.ResumeLayout(false);
            this.pnlColorTemperature.PerformLayout();
            this.pnlXY.ResumeLayout(false);
            this.pnlXY.PerformLayout();
            this.pnlSceneLevel.ResumeLayout(false);
            this.pnlSceneLevel.PerformLayout();
            this.P4.ResumeLayout(false);
            this.P5.ResumeLayout(false);
            this.P2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel P3;
        private System.Windows.Forms.Panel P4;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Panel P6;
        private System.Windows.Forms.Panel P8;
        private System.Windows.Forms.Panel P10;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.ToolStripButton tsbUpload;
        private System.Windows.Forms.Panel pnlScene;
        private System.Windows.Forms.Panel pnlGroup;
        private System.Windows.Forms.Panel P1;
        private System.Windows.Forms.Panel P9;
        private System.Windows.Forms.Panel P5;
        private System.Windows.Forms.Panel P2;
        private System.Windows.Forms.ToolStripButton tsbPrevious;
        private System.Windows.Forms.ToolStripButton tsbNext;
        private System.Windows.Forms.Panel pnlColorTemperature;
        private System.Windows.Forms.Label lbScene1;
        private System.Windows.Forms.HScrollBar sbScene;
        private System.Windows.Forms.CheckBox chbColorTemperature;
        private System.Windows.Forms.CheckBox chbScene;
        private System.Windows.Forms.Panel pnlSceneLevel;
        private System.Windows.Forms.Label lbK;
        private System.Windows.Forms.TextBox txtColorTemperature;
        private System.Windows.Forms.HScrollBar sbColorTemperature;
        private System.Windows.Forms.Panel P7;
        private System.Windows.Forms.ComboBox cbColorTemperature;
        private System.Windows.Forms.ToolStripButton tsl5;
        private System.Windows.Forms.ImageList imgs;
        private System.Windows.Forms.TextBox txtScene;
        private System.Windows.Forms.Panel pnlColor;
        private System.Windows.Forms.NumericUpDown numF;
        private System.Windows.Forms.Label lbColorF;
        private System.Windows.Forms.NumericUpDown numA;
        private System.Windows.Forms.Label labelColorA;
        private System.Windows.Forms.NumericUpDown numW;
        private System.Windows.Forms.Label lbColorW;
        private System.Windows.Forms.NumericUpDown numB;
        private System.Windows.Forms.Label labelColorB;
        private System.Windows.Forms.NumericUpDown numG;
        private System.Windows.Forms.Label lbColorG;
        private System.Windows.Forms.NumericUpDown numR;
        private System.Windows.Forms.Label lbColorR;
        private System.Windows.Forms.CheckBox chbColor;
        private System.Windows.Forms.Panel pnlXY;
        private System.Windows.Forms.TextBox tbYValue;
        private System.Windows.Forms.TextBox tbXValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox ckbXY;
    }
}

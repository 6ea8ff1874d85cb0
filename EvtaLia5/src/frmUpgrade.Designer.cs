namespace EvtaLia._5
{
    partial class frmUpgrade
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnFindA = new System.Windows.Forms.Button();
            this.tbLocationA = new System.Windows.Forms.TextBox();
            this.lbOpenA = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUpgradeWay = new System.Windows.Forms.Button();
            this.ckOTA = new System.Windows.Forms.CheckBox();
            this.chbWave = new System.Windows.Forms.CheckBox();
            this.rbCheck2 = new System.Windows.Forms.RadioButton();
            this.rbCheck1 = new System.Windows.Forms.RadioButton();
            this.btnRead = new System.Windows.Forms.Button();
            this.lblSplit1 = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.nuAddress1 = new System.Windows.Forms.NumericUpDown();
            this.nuAddress3 = new System.Windows.Forms.NumericUpDown();
            this.btnUpdateA = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.nuAddress2 = new System.Windows.Forms.NumericUpDown();
            this.btnCheck = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.dgvListA = new System.Windows.Forms.DataGridView();
            this.cl2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cl9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnReadMode = new System.Windows.Forms.Button();
            this.btnApp = new System.Windows.Forms.Button();
            this.btnBoot = new System.Windows.Forms.Button();
            this.lbClear = new System.Windows.Forms.Label();
            this.lbUseTimeValue = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.pnlInformation = new System.Windows.Forms.Panel();
            this.P1 = new System.Windows.Forms.Panel();
            this.grp1 = new System.Windows.Forms.GroupBox();
            this.lbWaveVersion = new System.Windows.Forms.Label();
            this.lbWaveText = new System.Windows.Forms.Label();
            this.lbDeviceCPU = new System.Windows.Forms.Label();
            this.lb12 = new System.Windows.Forms.Label();
            this.lbDeviceProductType = new System.Windows.Forms.Label();
            this.lb11 = new System.Windows.Forms.Label();
            this.lb9 = new System.Windows.Forms.Label();
            this.lbDeviceProductIDH = new System.Windows.Forms.Label();
            this.lbDeviceAppVersion = new System.Windows.Forms.Label();
            this.lb7 = new System.Windows.Forms.Label();
            this.P2 = new System.Windows.Forms.Panel();
            this.grPFile = new System.Windows.Forms.GroupBox();
            this.lb1 = new System.Windows.Forms.Label();
            this.CPU = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.ProductIDH = new System.Windows.Forms.Label();
            this.lbProductHeader = new System.Windows.Forms.Label();
            this.ProductVersion = new System.Windows.Forms.Label();
            this.lb6 = new System.Windows.Forms.Label();
            this.ProductType = new System.Windows.Forms.Label();
            this.lb5 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListA)).BeginInit();
            this.cms.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlInformation.SuspendLayout();
            this.P1.SuspendLayout();
            this.grp1.SuspendLayout();
            this.P2.SuspendLayout();
            this.grPFile.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnFindA
            // 
            this.btnFindA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindA.Location = new System.Drawing.Point(772, 34);
            this.btnFindA.Margin = new System.Windows.Forms.Padding(4);
            this.btnFindA.Name = "btnFindA";
            this.btnFindA.Size = new System.Drawing.Size(129, 30);
            this.btnFindA.TabIndex = 143;
            this.btnFindA.Text = "Open file";
            this.btnFindA.UseVisualStyleBackColor = true;
            this.btnFindA.Click += new System.EventHandler(this.btnFindA_Click);
            // 
            // tbLocationA
            // 
            this.tbLocationA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocationA.Location = new System.Drawing.Point(132, 37);
            this.tbLocationA.Margin = new System.Windows.Forms.Padding(4);
            this.tbLocationA.Name = "tbLocationA";
            this.tbLocationA.ReadOnly = true;
            this.tbLocationA.Size = new System.Drawing.Size(632, 24);
            this.tbLocationA.TabIndex = 141;
            this.tbLocationA.TextChanged += new System.EventHandler(this.tbLocationA_TextChanged);
            // 
            // lbOpenA
            // 
            this.lbOpenA.AutoSize = true;
            this.lbOpenA.ForeColor = System.Drawing.Color.Black;
            this.lbOpenA.Location = new System.Drawing.Point(7, 40);
            this.lbOpenA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbOpenA.Name = "lbOpenA";
            this.lbOpenA.Size = new System.Drawing.Size(66, 17);
            this.lbOpenA.TabIndex = 140;
            this.lbOpenA.Text = "Select file:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnUpgradeWay);
            this.panel1.Controls.Add(this.ckOTA);
            this.panel1.Controls.Add(this.chbWave);
            this.panel1.Controls.Add(this.btnRead);
            this.panel1.Controls.Add(this.lblSplit1);
            this.panel1.Controls.Add(this.lblAddress);
            this.panel1.Controls.Add(this.nuAddress1);
            this.panel1.Controls.Add(this.nuAddress3);
            this.panel1.Controls.Add(this.btnUpdateA);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.nuAddress2);
            this.panel1.Controls.Add(this.lbOpenA);
            this.panel1.Controls.Add(this.btnFindA);
            this.panel1.Controls.Add(this.tbLocationA);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1054, 70);
            this.panel1.TabIndex = 144;
            // 
            // btnUpgradeWay
            // 
            this.btnUpgradeWay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpgradeWay.Location = new System.Drawing.Point(772, 33);
            this.btnUpgradeWay.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpgradeWay.Name = "btnUpgradeWay";
            this.btnUpgradeWay.Size = new System.Drawing.Size(129, 30);
            this.btnUpgradeWay.TabIndex = 157;
            this.btnUpgradeWay.Text = "Upgrade way";
            this.btnUpgradeWay.UseVisualStyleBackColor = true;
            this.btnUpgradeWay.Click += new System.EventHandler(this.btnUpgradeWay_Click);
            // 
            // ckOTA
            // 
            this.ckOTA.AutoSize = true;
            this.ckOTA.Location = new System.Drawing.Point(522, 8);
            this.ckOTA.Name = "ckOTA";
            this.ckOTA.Size = new System.Drawing.Size(102, 21);
            this.ckOTA.TabIndex = 156;
            this.ckOTA.Text = "OTA Upgrade";
            this.ckOTA.UseVisualStyleBackColor = true;
            this.ckOTA.CheckedChanged += new System.EventHandler(this.ckOTA_CheckedChanged);
            // 
            // chbWave
            // 
            this.chbWave.AutoSize = true;
            this.chbWave.Location = new System.Drawing.Point(522, 6);
            this.chbWave.Name = "chbWave";
            this.chbWave.Size = new System.Drawing.Size(102, 21);
            this.chbWave.TabIndex = 155;
            this.chbWave.Text = "Wave version";
            this.chbWave.UseVisualStyleBackColor = true;
            this.chbWave.Visible = false;
            this.chbWave.CheckedChanged += new System.EventHandler(this.chbWave_CheckedChanged);
            // 
            // rbCheck2
            // 
            this.rbCheck2.AutoSize = true;
            this.rbCheck2.Location = new System.Drawing.Point(21, 35);
            this.rbCheck2.Name = "rbCheck2";
            this.rbCheck2.Size = new System.Drawing.Size(77, 21);
            this.rbCheck2.TabIndex = 153;
            this.rbCheck2.Text = "No check";
            this.rbCheck2.UseVisualStyleBackColor = true;
            this.rbCheck2.CheckedChanged += new System.EventHandler(this.rbCheck2_CheckedChanged);
            // 
            // rbCheck1
            // 
            this.rbCheck1.AutoSize = true;
            this.rbCheck1.Checked = true;
            this.rbCheck1.Location = new System.Drawing.Point(21, 5);
            this.rbCheck1.Name = "rbCheck1";
            this.rbCheck1.Size = new System.Drawing.Size(179, 21);
            this.rbCheck1.TabIndex = 152;
            this.rbCheck1.TabStop = true;
            this.rbCheck1.Text = "Online check device version";
            this.rbCheck1.UseVisualStyleBackColor = true;
            this.rbCheck1.CheckedChanged += new System.EventHandler(this.rbCheck1_CheckedChanged);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(334, 4);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(182, 26);
            this.btnRead.TabIndex = 151;
            this.btnRead.Text = "Read  device information";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // lblSplit1
            // 
            this.lblSplit1.AutoSize = true;
            this.lblSplit1.Location = new System.Drawing.Point(186, 10);
            this.lblSplit1.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplit1.Name = "lblSplit1";
            this.lblSplit1.Size = new System.Drawing.Size(12, 17);
            this.lblSplit1.TabIndex = 148;
            this.lblSplit1.Text = ".";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(7, 6);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(96, 17);
            this.lblAddress.TabIndex = 144;
            this.lblAddress.Text = "Device address:";
            // 
            // nuAddress1
            // 
            this.nuAddress1.Location = new System.Drawing.Point(132, 4);
            this.nuAddress1.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nuAddress1.Name = "nuAddress1";
            this.nuAddress1.Size = new System.Drawing.Size(50, 24);
            this.nuAddress1.TabIndex = 145;
            this.nuAddress1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nuAddress1.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // nuAddress3
            // 
            this.nuAddress3.Location = new System.Drawing.Point(272, 4);
            this.nuAddress3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuAddress3.Name = "nuAddress3";
            this.nuAddress3.Size = new System.Drawing.Size(50, 24);
            this.nuAddress3.TabIndex = 146;
            this.nuAddress3.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nuAddress3.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // btnUpdateA
            // 
            this.btnUpdateA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateA.Location = new System.Drawing.Point(908, 35);
            this.btnUpdateA.Name = "btnUpdateA";
            this.btnUpdateA.Size = new System.Drawing.Size(130, 28);
            this.btnUpdateA.TabIndex = 144;
            this.btnUpdateA.Text = "Upgrade";
            this.btnUpdateA.UseVisualStyleBackColor = true;
            this.btnUpdateA.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(255, 10);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 17);
            this.label1.TabIndex = 149;
            this.label1.Text = ".";
            // 
            // nuAddress2
            // 
            this.nuAddress2.Location = new System.Drawing.Point(203, 4);
            this.nuAddress2.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nuAddress2.Name = "nuAddress2";
            this.nuAddress2.Size = new System.Drawing.Size(50, 24);
            this.nuAddress2.TabIndex = 147;
            this.nuAddress2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nuAddress2.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // btnCheck
            // 
            this.btnCheck.Font = new System.Drawing.Font("Calibri", 10F);
            this.btnCheck.Location = new System.Drawing.Point(12, 32);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(250, 26);
            this.btnCheck.TabIndex = 154;
            this.btnCheck.Text = "Auto check on boot mode address";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.pnlInformation);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 70);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1054, 542);
            this.panel2.TabIndex = 145;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 159);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1054, 383);
            this.panel3.TabIndex = 14;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.dgvListA);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1054, 319);
            this.panel6.TabIndex = 1;
            // 
            // dgvListA
            // 
            this.dgvListA.AllowUserToAddRows = false;
            this.dgvListA.AllowUserToDeleteRows = false;
            this.dgvListA.AllowUserToResizeRows = false;
            this.dgvListA.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvListA.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvListA.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Calibri", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvListA.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvListA.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cl2,
            this.cl3,
            this.cl4,
            this.cl5,
            this.cl6,
            this.cl7,
            this.cl8,
            this.cl9});
            this.dgvListA.ContextMenuStrip = this.cms;
            this.dgvListA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvListA.EnableHeadersVisualStyles = false;
            this.dgvListA.Location = new System.Drawing.Point(0, 0);
            this.dgvListA.MultiSelect = false;
            this.dgvListA.Name = "dgvListA";
            this.dgvListA.ReadOnly = true;
            this.dgvListA.RowHeadersVisible = false;
            this.dgvListA.RowHeadersWidth = 10;
            this.dgvListA.RowTemplate.Height = 23;
            this.dgvListA.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListA.Size = new System.Drawing.Size(1054, 319);
            this.dgvListA.TabIndex = 140;
            this.dgvListA.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvListA_RowsAdded);
            // 
            // cl2
            // 
            this.cl2.FillWeight = 97.48365F;
            this.cl2.HeaderText = "Device address";
            this.cl2.Name = "cl2";
            this.cl2.ReadOnly = true;
            this.cl2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl3
            // 
            this.cl3.FillWeight = 80.63204F;
            this.cl3.HeaderText = "Product ID";
            this.cl3.Name = "cl3";
            this.cl3.ReadOnly = true;
            this.cl3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl4
            // 
            this.cl4.FillWeight = 85.61156F;
            this.cl4.HeaderText = "Product type";
            this.cl4.Name = "cl4";
            this.cl4.ReadOnly = true;
            this.cl4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl5
            // 
            this.cl5.FillWeight = 90.55984F;
            this.cl5.HeaderText = "CPU";
            this.cl5.Name = "cl5";
            this.cl5.ReadOnly = true;
            this.cl5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl6
            // 
            this.cl6.FillWeight = 102.0651F;
            this.cl6.HeaderText = "Upgrade status";
            this.cl6.Name = "cl6";
            this.cl6.ReadOnly = true;
            this.cl6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl7
            // 
            this.cl7.FillWeight = 207.4917F;
            this.cl7.HeaderText = "Upgrade file path";
            this.cl7.Name = "cl7";
            this.cl7.ReadOnly = true;
            this.cl7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl8
            // 
            this.cl8.FillWeight = 97.12654F;
            this.cl8.HeaderText = "Version change";
            this.cl8.Name = "cl8";
            this.cl8.ReadOnly = true;
            this.cl8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cl9
            // 
            this.cl9.FillWeight = 151.0026F;
            this.cl9.HeaderText = "Upgrade time";
            this.cl9.Name = "cl9";
            this.cl9.ReadOnly = true;
            this.cl9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExport});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(135, 26);
            // 
            // tsmExport
            // 
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Size = new System.Drawing.Size(134, 22);
            this.tsmExport.Text = "Export list";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel4);
            this.panel5.Controls.Add(this.btnCheck);
            this.panel5.Controls.Add(this.btnReadMode);
            this.panel5.Controls.Add(this.btnApp);
            this.panel5.Controls.Add(this.btnBoot);
            this.panel5.Controls.Add(this.lbClear);
            this.panel5.Controls.Add(this.lbUseTimeValue);
            this.panel5.Controls.Add(this.lbTime);
            this.panel5.Controls.Add(this.rb2);
            this.panel5.Controls.Add(this.rb1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 319);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1054, 64);
            this.panel5.TabIndex = 0;
            // 
            // btnReadMode
            // 
            this.btnReadMode.Location = new System.Drawing.Point(277, 33);
            this.btnReadMode.Name = "btnReadMode";
            this.btnReadMode.Size = new System.Drawing.Size(180, 25);
            this.btnReadMode.TabIndex = 156;
            this.btnReadMode.Text = "Read mode";
            this.btnReadMode.UseVisualStyleBackColor = true;
            this.btnReadMode.Click += new System.EventHandler(this.btnReadMode_Click);
            // 
            // btnApp
            // 
            this.btnApp.Location = new System.Drawing.Point(471, 33);
            this.btnApp.Name = "btnApp";
            this.btnApp.Size = new System.Drawing.Size(180, 25);
            this.btnApp.TabIndex = 155;
            this.btnApp.Text = "To APP";
            this.btnApp.UseVisualStyleBackColor = true;
            this.btnApp.Click += new System.EventHandler(this.btnApp_Click);
            // 
            // btnBoot
            // 
            this.btnBoot.Location = new System.Drawing.Point(666, 33);
            this.btnBoot.Name = "btnBoot";
            this.btnBoot.Size = new System.Drawing.Size(180, 25);
            this.btnBoot.TabIndex = 154;
            this.btnBoot.Text = "To Boot";
            this.btnBoot.UseVisualStyleBackColor = true;
            this.btnBoot.Click += new System.EventHandler(this.btnBoot_Click);
            // 
            // lbClear
            // 
            this.lbClear.AutoSize = true;
            this.lbClear.ForeColor = System.Drawing.Color.Blue;
            this.lbClear.Location = new System.Drawing.Point(12, 5);
            this.lbClear.Name = "lbClear";
            this.lbClear.Size = new System.Drawing.Size(56, 17);
            this.lbClear.TabIndex = 150;
            this.lbClear.Text = "Clear list";
            this.lbClear.Click += new System.EventHandler(this.lbClear_Click);
            // 
            // lbUseTimeValue
            // 
            this.lbUseTimeValue.AutoSize = true;
            this.lbUseTimeValue.Location = new System.Drawing.Point(269, 5);
            this.lbUseTimeValue.Name = "lbUseTimeValue";
            this.lbUseTimeValue.Size = new System.Drawing.Size(29, 17);
            this.lbUseTimeValue.TabIndex = 149;
            this.lbUseTimeValue.Text = "0(S)";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(197, 5);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(62, 17);
            this.lbTime.TabIndex = 148;
            this.lbTime.Text = "Use time:";
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Checked = true;
            this.rb2.Location = new System.Drawing.Point(652, 3);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(116, 21);
            this.rb2.TabIndex = 147;
            this.rb2.TabStop = true;
            this.rb2.Text = "Extended frame";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.CheckedChanged += new System.EventHandler(this.rb2_CheckedChanged);
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Location = new System.Drawing.Point(477, 3);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(114, 21);
            this.rb1.TabIndex = 146;
            this.rb1.Text = "Standard frame";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new System.EventHandler(this.rb2_CheckedChanged);
            // 
            // pnlInformation
            // 
            this.pnlInformation.Controls.Add(this.P1);
            this.pnlInformation.Controls.Add(this.P2);
            this.pnlInformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInformation.Location = new System.Drawing.Point(0, 0);
            this.pnlInformation.Name = "pnlInformation";
            this.pnlInformation.Size = new System.Drawing.Size(1054, 159);
            this.pnlInformation.TabIndex = 13;
            // 
            // P1
            // 
            this.P1.Controls.Add(this.grp1);
            this.P1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P1.Location = new System.Drawing.Point(0, 0);
            this.P1.Name = "P1";
            this.P1.Size = new System.Drawing.Size(518, 159);
            this.P1.TabIndex = 13;
            // 
            // grp1
            // 
            this.grp1.Controls.Add(this.lbWaveVersion);
            this.grp1.Controls.Add(this.lbWaveText);
            this.grp1.Controls.Add(this.lbDeviceCPU);
            this.grp1.Controls.Add(this.lb12);
            this.grp1.Controls.Add(this.lbDeviceProductType);
            this.grp1.Controls.Add(this.lb11);
            this.grp1.Controls.Add(this.lb9);
            this.grp1.Controls.Add(this.lbDeviceProductIDH);
            this.grp1.Controls.Add(this.lbDeviceAppVersion);
            this.grp1.Controls.Add(this.lb7);
            this.grp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grp1.Location = new System.Drawing.Point(0, 0);
            this.grp1.Name = "grp1";
            this.grp1.Size = new System.Drawing.Size(518, 159);
            this.grp1.TabIndex = 0;
            this.grp1.TabStop = false;
            this.grp1.Text = "Device information(Current firmware)";
            // 
            // lbWaveVersion
            // 
            this.lbWaveVersion.AutoSize = true;
            this.lbWaveVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWaveVersion.Location = new System.Drawing.Point(156, 139);
            this.lbWaveVersion.Name = "lbWaveVersion";
            this.lbWaveVersion.Size = new System.Drawing.Size(15, 17);
            this.lbWaveVersion.TabIndex = 19;
            this.lbWaveVersion.Text = "0";
            this.lbWaveVersion.Visible = false;
            // 
            // lbWaveText
            // 
            this.lbWaveText.AutoSize = true;
            this.lbWaveText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWaveText.Location = new System.Drawing.Point(7, 139);
            this.lbWaveText.Name = "lbWaveText";
            this.lbWaveText.Size = new System.Drawing.Size(87, 17);
            this.lbWaveText.TabIndex = 18;
            this.lbWaveText.Text = "Wave version:";
            this.lbWaveText.Visible = false;
            // 
            // lbDeviceCPU
            // 
            this.lbDeviceCPU.AutoSize = true;
            this.lbDeviceCPU.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceCPU.Location = new System.Drawing.Point(156, 109);
            this.lbDeviceCPU.Name = "lbDeviceCPU";
            this.lbDeviceCPU.Size = new System.Drawing.Size(47, 17);
            this.lbDeviceCPU.TabIndex = 15;
            this.lbDeviceCPU.Text = "             ";
            // 
            // lb12
            // 
            this.lb12.AutoSize = true;
            this.lb12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb12.Location = new System.Drawing.Point(7, 52);
            this.lb12.Name = "lb12";
            this.lb12.Size = new System.Drawing.Size(84, 17);
            this.lb12.TabIndex = 16;
            this.lb12.Text = "Product type:";
            // 
            // lbDeviceProductType
            // 
            this.lbDeviceProductType.AutoSize = true;
            this.lbDeviceProductType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceProductType.Location = new System.Drawing.Point(156, 52);
            this.lbDeviceProductType.Name = "lbDeviceProductType";
            this.lbDeviceProductType.Size = new System.Drawing.Size(62, 17);
            this.lbDeviceProductType.TabIndex = 17;
            this.lbDeviceProductType.Text = "                  ";
            // 
            // lb11
            // 
            this.lb11.AutoSize = true;
            this.lb11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb11.Location = new System.Drawing.Point(7, 109);
            this.lb11.Name = "lb11";
            this.lb11.Size = new System.Drawing.Size(100, 17);
            this.lb11.TabIndex = 14;
            this.lb11.Text = "CPU description:";
            // 
            // lb9
            // 
            this.lb9.AutoSize = true;
            this.lb9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb9.Location = new System.Drawing.Point(7, 82);
            this.lb9.Name = "lb9";
            this.lb9.Size = new System.Drawing.Size(99, 17);
            this.lb9.TabIndex = 12;
            this.lb9.Text = "Product version:";
            // 
            // lbDeviceProductIDH
            // 
            this.lbDeviceProductIDH.AutoSize = true;
            this.lbDeviceProductIDH.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceProductIDH.Location = new System.Drawing.Point(156, 23);
            this.lbDeviceProductIDH.Name = "lbDeviceProductIDH";
            this.lbDeviceProductIDH.Size = new System.Drawing.Size(15, 17);
            this.lbDeviceProductIDH.TabIndex = 9;
            this.lbDeviceProductIDH.Text = "0";
            // 
            // lbDeviceAppVersion
            // 
            this.lbDeviceAppVersion.AutoSize = true;
            this.lbDeviceAppVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceAppVersion.Location = new System.Drawing.Point(156, 82);
            this.lbDeviceAppVersion.Name = "lbDeviceAppVersion";
            this.lbDeviceAppVersion.Size = new System.Drawing.Size(15, 17);
            this.lbDeviceAppVersion.TabIndex = 13;
            this.lbDeviceAppVersion.Text = "0";
            // 
            // lb7
            // 
            this.lb7.AutoSize = true;
            this.lb7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb7.Location = new System.Drawing.Point(7, 23);
            this.lb7.Name = "lb7";
            this.lb7.Size = new System.Drawing.Size(72, 17);
            this.lb7.TabIndex = 8;
            this.lb7.Text = "Product ID:";
            // 
            // P2
            // 
            this.P2.Controls.Add(this.grPFile);
            this.P2.Dock = System.Windows.Forms.DockStyle.Right;
            this.P2.Location = new System.Drawing.Point(518, 0);
            this.P2.Name = "P2";
            this.P2.Size = new System.Drawing.Size(536, 159);
            this.P2.TabIndex = 12;
            // 
            // grPFile
            // 
            this.grPFile.Controls.Add(this.lb1);
            this.grPFile.Controls.Add(this.CPU);
            this.grPFile.Controls.Add(this.lb4);
            this.grPFile.Controls.Add(this.ProductIDH);
            this.grPFile.Controls.Add(this.lbProductHeader);
            this.grPFile.Controls.Add(this.ProductVersion);
            this.grPFile.Controls.Add(this.lb6);
            this.grPFile.Controls.Add(this.ProductType);
            this.grPFile.Controls.Add(this.lb5);
            this.grPFile.Controls.Add(this.lb2);
            this.grPFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grPFile.ForeColor = System.Drawing.Color.Blue;
            this.grPFile.Location = new System.Drawing.Point(0, 0);
            this.grPFile.Name = "grPFile";
            this.grPFile.Size = new System.Drawing.Size(536, 159);
            this.grPFile.TabIndex = 12;
            this.grPFile.TabStop = false;
            this.grPFile.Text = "Upgrade file information(New firmware)";
            // 
            // lb1
            // 
            this.lb1.AutoSize = true;
            this.lb1.Location = new System.Drawing.Point(277, 80);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(99, 17);
            this.lb1.TabIndex = 0;
            this.lb1.Text = "Product header:";
            this.lb1.Visible = false;
            // 
            // CPU
            // 
            this.CPU.AutoSize = true;
            this.CPU.ForeColor = System.Drawing.Color.Blue;
            this.CPU.Location = new System.Drawing.Point(150, 109);
            this.CPU.Name = "CPU";
            this.CPU.Size = new System.Drawing.Size(47, 17);
            this.CPU.TabIndex = 9;
            this.CPU.Text = "             ";
            // 
            // lb4
            // 
            this.lb4.AutoSize = true;
            this.lb4.ForeColor = System.Drawing.Color.Blue;
            this.lb4.Location = new System.Drawing.Point(6, 80);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(99, 17);
            this.lb4.TabIndex = 6;
            this.lb4.Text = "Product version:";
            // 
            // ProductIDH
            // 
            this.ProductIDH.AutoSize = true;
            this.ProductIDH.ForeColor = System.Drawing.Color.Blue;
            this.ProductIDH.Location = new System.Drawing.Point(150, 23);
            this.ProductIDH.Name = "ProductIDH";
            this.ProductIDH.Size = new System.Drawing.Size(15, 17);
            this.ProductIDH.TabIndex = 3;
            this.ProductIDH.Text = "0";
            // 
            // lbProductHeader
            // 
            this.lbProductHeader.AutoSize = true;
            this.lbProductHeader.Location = new System.Drawing.Point(277, 109);
            this.lbProductHeader.Name = "lbProductHeader";
            this.lbProductHeader.Size = new System.Drawing.Size(174, 17);
            this.lbProductHeader.TabIndex = 1;
            this.lbProductHeader.Text = "abcdefghijklmnopqrstuvwxyz:";
            this.lbProductHeader.Visible = false;
            // 
            // ProductVersion
            // 
            this.ProductVersion.AutoSize = true;
            this.ProductVersion.ForeColor = System.Drawing.Color.Blue;
            this.ProductVersion.Location = new System.Drawing.Point(150, 80);
            this.ProductVersion.Name = "ProductVersion";
            this.ProductVersion.Size = new System.Drawing.Size(15, 17);
            this.ProductVersion.TabIndex = 7;
            this.ProductVersion.Text = "0";
            // 
            // lb6
            // 
            this.lb6.AutoSize = true;
            this.lb6.ForeColor = System.Drawing.Color.Blue;
            this.lb6.Location = new System.Drawing.Point(6, 52);
            this.lb6.Name = "lb6";
            this.lb6.Size = new System.Drawing.Size(84, 17);
            this.lb6.TabIndex = 10;
            this.lb6.Text = "Product type:";
            // 
            // ProductType
            // 
            this.ProductType.AutoSize = true;
            this.ProductType.ForeColor = System.Drawing.Color.Blue;
            this.ProductType.Location = new System.Drawing.Point(150, 52);
            this.ProductType.Name = "ProductType";
            this.ProductType.Size = new System.Drawing.Size(62, 17);
            this.ProductType.TabIndex = 11;
            this.ProductType.Text = "                  ";
            // 
            // lb5
            // 
            this.lb5.AutoSize = true;
            this.lb5.ForeColor = System.Drawing.Color.Blue;
            this.lb5.Location = new System.Drawing.Point(6, 109);
            this.lb5.Name = "lb5";
            this.lb5.Size = new System.Drawing.Size(100, 17);
            this.lb5.TabIndex = 8;
            this.lb5.Text = "CPU description:";
            // 
            // lb2
            // 
            this.lb2.AutoSize = true;
            this.lb2.ForeColor = System.Drawing.Color.Blue;
            this.lb2.Location = new System.Drawing.Point(6, 23);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(72, 17);
            this.lb2.TabIndex = 2;
            this.lb2.Text = "Product ID:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "bin files (*.bin)|*.bin";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Excel File|*.xls";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbCheck1);
            this.panel4.Controls.Add(this.rbCheck2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(852, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(202, 64);
            this.panel4.TabIndex = 157;
            // 
            // frmUpgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1054, 612);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(1020, 650);
            this.Name = "frmUpgrade";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upgrade device";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmUpgrade_FormClosed);
            this.Load += new System.EventHandler(this.frmUpgrade_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvListA)).EndInit();
            this.cms.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlInformation.ResumeLayout(false);
            this.P1.ResumeLayout(false);
            this.grp1.ResumeLayout(false);
            this.grp1.PerformLayout();
            this.P2.ResumeLayout(false);
            this.grPFile.ResumeLayout(false);
            this.grPFile.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnFindA;
        private System.Windows.Forms.TextBox tbLocationA;
        private System.Windows.Forms.Label lbOpenA;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lb4;
        private System.Windows.Forms.Label ProductIDH;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lbProductHeader;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.Label ProductType;
        private System.Windows.Forms.Label lb6;
        private System.Windows.Forms.Label CPU;
        private System.Windows.Forms.Label lb5;
        private System.Windows.Forms.Label ProductVersion;
        private System.Windows.Forms.Label lblSplit1;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.NumericUpDown nuAddress1;
        private System.Windows.Forms.NumericUpDown nuAddress3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nuAddress2;
        private System.Windows.Forms.Panel pnlInformation;
        private System.Windows.Forms.Panel P1;
        private System.Windows.Forms.GroupBox grp1;
        private System.Windows.Forms.Label lb9;
        private System.Windows.Forms.Label lbDeviceProductIDH;
        private System.Windows.Forms.Label lbDeviceAppVersion;
        private System.Windows.Forms.Label lb7;
        private System.Windows.Forms.Panel P2;
        private System.Windows.Forms.GroupBox grPFile;
        private System.Windows.Forms.Label lbDeviceCPU;
        private System.Windows.Forms.Label lb12;
        private System.Windows.Forms.Label lbDeviceProductType;
        private System.Windows.Forms.Label lb11;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.DataGridView dgvListA;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnUpdateA;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbUseTimeValue;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbClear;
        private System.Windows.Forms.RadioButton rbCheck2;
        private System.Windows.Forms.RadioButton rbCheck1;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem tsmExport;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl2;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl3;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl4;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl5;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl6;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl7;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl8;
        private System.Windows.Forms.DataGridViewTextBoxColumn cl9;
        private System.Windows.Forms.Button btnApp;
        private System.Windows.Forms.Button btnBoot;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Button btnReadMode;
        private System.Windows.Forms.Label lbWaveVersion;
        private System.Windows.Forms.Label lbWaveText;
        private System.Windows.Forms.CheckBox chbWave;
        private System.Windows.Forms.CheckBox ckOTA;
        private System.Windows.Forms.Button btnUpgradeWay;
        private System.Windows.Forms.Panel panel4;
    }
}

namespace EvtaLia._5
{
    partial class FrmUpgradeIRACC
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
            this.lbAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.btnReadVersion = new System.Windows.Forms.Button();
            this.lbFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnUpgrade = new System.Windows.Forms.Button();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.lbStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // lbAddress
            this.lbAddress.AutoSize = true;
            this.lbAddress.Location = new System.Drawing.Point(12, 18);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Text = "Address";
            // txtAddress
            this.txtAddress.Location = new System.Drawing.Point(90, 15);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(110, 24);
            this.txtAddress.TabIndex = 1;
            this.txtAddress.Text = "1.1.1";
            // btnReadVersion
            this.btnReadVersion.Location = new System.Drawing.Point(210, 14);
            this.btnReadVersion.Name = "btnReadVersion";
            this.btnReadVersion.Size = new System.Drawing.Size(120, 25);
            this.btnReadVersion.TabIndex = 2;
            this.btnReadVersion.Text = "Read version";
            this.btnReadVersion.UseVisualStyleBackColor = true;
            this.btnReadVersion.Click += new System.EventHandler(this.btnReadVersion_Click);
            // lbFile
            this.lbFile.AutoSize = true;
            this.lbFile.Location = new System.Drawing.Point(12, 50);
            this.lbFile.Name = "lbFile";
            this.lbFile.Text = "File";
            // txtFile
            this.txtFile.Location = new System.Drawing.Point(90, 47);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(300, 24);
            this.txtFile.TabIndex = 4;
            // btnFind
            this.btnFind.Location = new System.Drawing.Point(398, 46);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(30, 25);
            this.btnFind.TabIndex = 5;
            this.btnFind.Text = "...";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // btnUpgrade
            this.btnUpgrade.Location = new System.Drawing.Point(433, 46);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(75, 25);
            this.btnUpgrade.TabIndex = 6;
            this.btnUpgrade.Text = "Upgrade";
            this.btnUpgrade.UseVisualStyleBackColor = true;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // dgvList
            this.dgvList.Location = new System.Drawing.Point(12, 80);
            this.dgvList.Name = "dgvList";
            this.dgvList.Size = new System.Drawing.Size(496, 210);
            this.dgvList.TabIndex = 7;
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.ReadOnly = true;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.clTime, this.clAddress, this.clFile, this.clResult });
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 300);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // FrmUpgradeIRACC
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(520, 330);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.btnReadVersion);
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpgradeIRACC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upgrade IRACC";
            this.Load += new System.EventHandler(this.FrmUpgradeIRACC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Button btnReadVersion;
        private System.Windows.Forms.Label lbFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.DataGridView dgvList;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn clTime = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clTime", HeaderText = "Time" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clAddress = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clAddress", HeaderText = "Address" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clFile = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clFile", HeaderText = "File" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clResult = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clResult", HeaderText = "Result" };
    }
}

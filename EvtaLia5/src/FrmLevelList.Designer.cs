namespace EvtaLia._5
{
    partial class FrmLevelList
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
            this.dgvLevel = new System.Windows.Forms.DataGridView();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLevel)).BeginInit();
            this.SuspendLayout();
            // dgvLevel
            this.dgvLevel.Location = new System.Drawing.Point(12, 12);
            this.dgvLevel.Name = "dgvLevel";
            this.dgvLevel.Size = new System.Drawing.Size(456, 260);
            this.dgvLevel.TabIndex = 0;
            this.dgvLevel.AllowUserToAddRows = false;
            this.dgvLevel.RowHeadersVisible = false;
            this.dgvLevel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLevel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.clAddress, this.clMin, this.clMax, this.clPowerOn, this.clFailure });
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 285);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // btnModify
            this.btnModify.Location = new System.Drawing.Point(290, 290);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(75, 25);
            this.btnModify.TabIndex = 2;
            this.btnModify.Text = "Modify";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // btnExit
            this.btnExit.Location = new System.Drawing.Point(393, 290);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // FrmLevelList
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.dgvLevel);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnExit);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLevelList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify all levels";
            this.Load += new System.EventHandler(this.FrmLevelList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvLevel;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clAddress = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clAddress", HeaderText = "Address", ReadOnly = true };
        private System.Windows.Forms.DataGridViewTextBoxColumn clMin = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clMin", HeaderText = "Min" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clMax = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clMax", HeaderText = "Max" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clPowerOn = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clPowerOn", HeaderText = "Power on" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clFailure = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clFailure", HeaderText = "Failure" };
    }
}

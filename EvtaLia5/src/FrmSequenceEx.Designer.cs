namespace EvtaLia._5
{
    partial class FrmSequenceEx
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
            this.lbName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbStartSn = new System.Windows.Forms.Label();
            this.nuStartSn = new System.Windows.Forms.NumericUpDown();
            this.nuEndSn = new System.Windows.Forms.NumericUpDown();
            this.lbCompanyNo = new System.Windows.Forms.Label();
            this.nuCompanyNo = new System.Windows.Forms.NumericUpDown();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dgvOrder = new System.Windows.Forms.DataGridView();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nuStartSn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuEndSn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCompanyNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrder)).BeginInit();
            this.SuspendLayout();
            // lbName
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(12, 18);
            this.lbName.Name = "lbName";
            this.lbName.Text = "Order";
            // txtName
            this.txtName.Location = new System.Drawing.Point(60, 15);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(100, 24);
            this.txtName.TabIndex = 1;
            // lbStartSn
            this.lbStartSn.AutoSize = true;
            this.lbStartSn.Location = new System.Drawing.Point(168, 18);
            this.lbStartSn.Name = "lbStartSn";
            this.lbStartSn.Text = "SN";
            // nuStartSn
            this.nuStartSn.Location = new System.Drawing.Point(240, 15);
            this.nuStartSn.Name = "nuStartSn";
            this.nuStartSn.Size = new System.Drawing.Size(100, 24);
            this.nuStartSn.TabIndex = 3;
            this.nuStartSn.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.nuStartSn.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // nuEndSn
            this.nuEndSn.Location = new System.Drawing.Point(345, 15);
            this.nuEndSn.Name = "nuEndSn";
            this.nuEndSn.Size = new System.Drawing.Size(100, 24);
            this.nuEndSn.TabIndex = 4;
            this.nuEndSn.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.nuEndSn.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // lbCompanyNo
            this.lbCompanyNo.AutoSize = true;
            this.lbCompanyNo.Location = new System.Drawing.Point(452, 18);
            this.lbCompanyNo.Name = "lbCompanyNo";
            this.lbCompanyNo.Text = "Company";
            // nuCompanyNo
            this.nuCompanyNo.Location = new System.Drawing.Point(522, 15);
            this.nuCompanyNo.Name = "nuCompanyNo";
            this.nuCompanyNo.Size = new System.Drawing.Size(50, 24);
            this.nuCompanyNo.TabIndex = 6;
            this.nuCompanyNo.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.nuCompanyNo.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // btnAdd
            this.btnAdd.Location = new System.Drawing.Point(613, 14);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 25);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // dgvOrder
            this.dgvOrder.Location = new System.Drawing.Point(12, 48);
            this.dgvOrder.Name = "dgvOrder";
            this.dgvOrder.Size = new System.Drawing.Size(676, 330);
            this.dgvOrder.TabIndex = 8;
            this.dgvOrder.AllowUserToAddRows = false;
            this.dgvOrder.ReadOnly = true;
            this.dgvOrder.RowHeadersVisible = false;
            this.dgvOrder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 390);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // btnRefresh
            this.btnRefresh.Location = new System.Drawing.Point(515, 385);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(85, 25);
            this.btnRefresh.TabIndex = 10;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // btnClose
            this.btnClose.Location = new System.Drawing.Point(605, 385);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 25);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close order";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // FrmSequenceEx
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(700, 420);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbStartSn);
            this.Controls.Add(this.nuStartSn);
            this.Controls.Add(this.nuEndSn);
            this.Controls.Add(this.lbCompanyNo);
            this.Controls.Add(this.nuCompanyNo);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgvOrder);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSequenceEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "S Order management";
            this.Load += new System.EventHandler(this.FrmSequenceEx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nuStartSn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuEndSn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCompanyNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbStartSn;
        private System.Windows.Forms.NumericUpDown nuStartSn;
        private System.Windows.Forms.NumericUpDown nuEndSn;
        private System.Windows.Forms.Label lbCompanyNo;
        private System.Windows.Forms.NumericUpDown nuCompanyNo;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridView dgvOrder;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnClose;
    }
}

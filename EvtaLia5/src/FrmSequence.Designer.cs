namespace EvtaLia._5
{
    partial class FrmSequence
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
            this.btnQuery = new System.Windows.Forms.Button();
            this.lbSN = new System.Windows.Forms.Label();
            this.txtSN = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.dgvSN = new System.Windows.Forms.DataGridView();
            this.lbStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSN)).BeginInit();
            this.SuspendLayout();
            // btnQuery
            this.btnQuery.Location = new System.Drawing.Point(12, 14);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 25);
            this.btnQuery.TabIndex = 2;
            this.btnQuery.Text = "Query";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // lbSN
            this.lbSN.AutoSize = true;
            this.lbSN.Location = new System.Drawing.Point(265, 18);
            this.lbSN.Name = "lbSN";
            this.lbSN.Text = "SN";
            // txtSN
            this.txtSN.Location = new System.Drawing.Point(320, 15);
            this.txtSN.Name = "txtSN";
            this.txtSN.Size = new System.Drawing.Size(200, 24);
            this.txtSN.TabIndex = 4;
            // btnFind
            this.btnFind.Location = new System.Drawing.Point(530, 14);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 25);
            this.btnFind.TabIndex = 5;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // dgvSN
            this.dgvSN.Location = new System.Drawing.Point(12, 48);
            this.dgvSN.Name = "dgvSN";
            this.dgvSN.Size = new System.Drawing.Size(616, 340);
            this.dgvSN.TabIndex = 6;
            this.dgvSN.AllowUserToAddRows = false;
            this.dgvSN.ReadOnly = true;
            this.dgvSN.RowHeadersVisible = false;
            this.dgvSN.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 395);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // FrmSequence
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.lbSN);
            this.Controls.Add(this.txtSN);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.dgvSN);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSequence";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Serial number management";
            this.Load += new System.EventHandler(this.FrmSequence_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSN)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Label lbSN;
        private System.Windows.Forms.TextBox txtSN;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.DataGridView dgvSN;
        private System.Windows.Forms.Label lbStatus;
    }
}

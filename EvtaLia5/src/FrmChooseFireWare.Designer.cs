namespace EvtaLia._5
{
    partial class FrmChooseFireWare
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
            this.lbDevice = new System.Windows.Forms.Label();
            this.dgvFireWare = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFireWare)).BeginInit();
            this.SuspendLayout();
            // lbDevice
            this.lbDevice.AutoSize = true;
            this.lbDevice.Location = new System.Drawing.Point(12, 12);
            this.lbDevice.Name = "lbDevice";
            this.lbDevice.Text = "";
            // dgvFireWare
            this.dgvFireWare.Location = new System.Drawing.Point(12, 40);
            this.dgvFireWare.Name = "dgvFireWare";
            this.dgvFireWare.Size = new System.Drawing.Size(396, 210);
            this.dgvFireWare.TabIndex = 1;
            this.dgvFireWare.AllowUserToAddRows = false;
            this.dgvFireWare.ReadOnly = true;
            this.dgvFireWare.RowHeadersVisible = false;
            this.dgvFireWare.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFireWare.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFireWare.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.clMark, this.clVersion });
            // btnOK
            this.btnOK.Location = new System.Drawing.Point(333, 262);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // FrmChooseFireWare
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.lbDevice);
            this.Controls.Add(this.dgvFireWare);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChooseFireWare";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose firmware";
            this.Load += new System.EventHandler(this.FrmChooseFireWare_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFireWare)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbDevice;
        private System.Windows.Forms.DataGridView dgvFireWare;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.DataGridViewTextBoxColumn clMark = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clMark", HeaderText = "Firmware" };
        private System.Windows.Forms.DataGridViewTextBoxColumn clVersion = new System.Windows.Forms.DataGridViewTextBoxColumn() { Name = "clVersion", HeaderText = "Version" };
    }
}

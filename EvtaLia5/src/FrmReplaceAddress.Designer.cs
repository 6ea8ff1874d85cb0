namespace EvtaLia._5
{
    partial class FrmReplaceAddress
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
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lbAddress
            this.lbAddress.AutoSize = true;
            this.lbAddress.Location = new System.Drawing.Point(12, 18);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Text = "";
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 45);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // btnSure
            this.btnSure.Location = new System.Drawing.Point(110, 72);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 25);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "Sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // btnExit
            this.btnExit.Location = new System.Drawing.Point(210, 72);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // FrmReplaceAddress
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 110);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnExit);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmReplaceAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replace address";
            this.Load += new System.EventHandler(this.FrmReplaceAddress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnExit;
    }
}

namespace EvtaLia._5
{
    partial class FrmBroadcastAdjust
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
            this.lbGroupAddress = new System.Windows.Forms.Label();
            this.txtGroupAddress = new System.Windows.Forms.TextBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnOn = new System.Windows.Forms.Button();
            this.btnOff = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lbGroupAddress
            this.lbGroupAddress.AutoSize = true;
            this.lbGroupAddress.Location = new System.Drawing.Point(12, 18);
            this.lbGroupAddress.Name = "lbGroupAddress";
            this.lbGroupAddress.Text = "Group address";
            // txtGroupAddress
            this.txtGroupAddress.Location = new System.Drawing.Point(120, 15);
            this.txtGroupAddress.Name = "txtGroupAddress";
            this.txtGroupAddress.Size = new System.Drawing.Size(160, 24);
            this.txtGroupAddress.TabIndex = 1;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 45);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // btnOn
            this.btnOn.Location = new System.Drawing.Point(110, 72);
            this.btnOn.Name = "btnOn";
            this.btnOn.Size = new System.Drawing.Size(75, 25);
            this.btnOn.TabIndex = 3;
            this.btnOn.Text = "ON";
            this.btnOn.UseVisualStyleBackColor = true;
            this.btnOn.Click += new System.EventHandler(this.btnOn_Click);
            // btnOff
            this.btnOff.Location = new System.Drawing.Point(205, 72);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(75, 25);
            this.btnOff.TabIndex = 4;
            this.btnOff.Text = "OFF";
            this.btnOff.UseVisualStyleBackColor = true;
            this.btnOff.Click += new System.EventHandler(this.btnOff_Click);
            // FrmBroadcastAdjust
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 110);
            this.Controls.Add(this.lbGroupAddress);
            this.Controls.Add(this.txtGroupAddress);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnOn);
            this.Controls.Add(this.btnOff);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBroadcastAdjust";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verify";
            this.Load += new System.EventHandler(this.FrmBroadcastAdjust_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbGroupAddress;
        private System.Windows.Forms.TextBox txtGroupAddress;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnOn;
        private System.Windows.Forms.Button btnOff;
    }
}

namespace EvtaLia._5
{
    partial class FrmAutoTest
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
            this.btnStart = new System.Windows.Forms.Button();
            this.lbResult = new System.Windows.Forms.ListBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // lbAddress
            this.lbAddress.AutoSize = true;
            this.lbAddress.Location = new System.Drawing.Point(12, 18);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Text = "Address";
            // txtAddress
            this.txtAddress.Location = new System.Drawing.Point(90, 15);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(150, 24);
            this.txtAddress.TabIndex = 1;
            this.txtAddress.Text = "1.1.1";
            // btnStart
            this.btnStart.Location = new System.Drawing.Point(273, 14);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 25);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // lbResult
            this.lbResult.Location = new System.Drawing.Point(12, 50);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(336, 200);
            this.lbResult.TabIndex = 3;
            this.lbResult.ItemHeight = 17;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 262);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // FrmAutoTest
            this.AcceptButton = this.btnStart;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(360, 300);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lbResult);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAutoTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automated test";
            this.Load += new System.EventHandler(this.FrmAutoTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ListBox lbResult;
        private System.Windows.Forms.Label lbStatus;
    }
}

namespace EvtaLia._5
{
    partial class FrmTest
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
            this.lbData = new System.Windows.Forms.Label();
            this.txtData = new System.Windows.Forms.TextBox();
            this.btnDownload = new System.Windows.Forms.Button();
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
            // lbData
            this.lbData.AutoSize = true;
            this.lbData.Location = new System.Drawing.Point(12, 50);
            this.lbData.Name = "lbData";
            this.lbData.Text = "Data";
            // txtData
            this.txtData.Location = new System.Drawing.Point(90, 47);
            this.txtData.Name = "txtData";
            this.txtData.Size = new System.Drawing.Size(235, 24);
            this.txtData.TabIndex = 3;
            // btnDownload
            this.btnDownload.Location = new System.Drawing.Point(333, 46);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 25);
            this.btnDownload.TabIndex = 4;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 85);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // FrmTest
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 120);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lbData);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.lbStatus);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test";
            this.Load += new System.EventHandler(this.FrmTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lbData;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Label lbStatus;
    }
}

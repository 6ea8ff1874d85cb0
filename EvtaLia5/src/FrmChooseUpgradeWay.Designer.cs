namespace EvtaLia._5
{
    partial class FrmChooseUpgradeWay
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
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.rbOnline = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // rbLocal
            this.rbLocal.Location = new System.Drawing.Point(20, 15);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Size = new System.Drawing.Size(200, 24);
            this.rbLocal.TabIndex = 0;
            this.rbLocal.Text = "Local file";
            this.rbLocal.Checked = true;
            // rbOnline
            this.rbOnline.Location = new System.Drawing.Point(20, 45);
            this.rbOnline.Name = "rbOnline";
            this.rbOnline.Size = new System.Drawing.Size(200, 24);
            this.rbOnline.TabIndex = 1;
            this.rbOnline.Text = "Online firmware";
            // btnOK
            this.btnOK.Location = new System.Drawing.Point(165, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // FrmChooseUpgradeWay
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(260, 120);
            this.Controls.Add(this.rbLocal);
            this.Controls.Add(this.rbOnline);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChooseUpgradeWay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upgrade way";
            this.Load += new System.EventHandler(this.FrmChooseUpgradeWay_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbLocal;
        private System.Windows.Forms.RadioButton rbOnline;
        private System.Windows.Forms.Button btnOK;
    }
}

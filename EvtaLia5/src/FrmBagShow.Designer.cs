namespace EvtaLia._5
{
    partial class FrmBagShow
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
            this.proImport = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // proImport
            // 
            this.proImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.proImport.Location = new System.Drawing.Point(0, 0);
            this.proImport.Name = "proImport";
            this.proImport.Size = new System.Drawing.Size(431, 16);
            this.proImport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.proImport.TabIndex = 2;
            this.proImport.Tag = "9999";
            // 
            // FrmBagShow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(432, 18);
            this.Controls.Add(this.proImport);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.Name = "FrmBagShow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmBagShow";
            this.Load += new System.EventHandler(this.FrmBagShow_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar proImport;
    }
}

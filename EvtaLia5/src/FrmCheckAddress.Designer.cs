namespace EvtaLia._5
{
    partial class FrmCheckAddress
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
            this.nuArea = new System.Windows.Forms.NumericUpDown();
            this.nuLine = new System.Windows.Forms.NumericUpDown();
            this.nuFrom = new System.Windows.Forms.NumericUpDown();
            this.nuTo = new System.Windows.Forms.NumericUpDown();
            this.lbFound = new System.Windows.Forms.ListBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnCheck = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nuArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuTo)).BeginInit();
            this.SuspendLayout();
            // lbAddress
            this.lbAddress.AutoSize = true;
            this.lbAddress.Location = new System.Drawing.Point(12, 18);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Text = "Address";
            // nuArea
            this.nuArea.Location = new System.Drawing.Point(80, 15);
            this.nuArea.Name = "nuArea";
            this.nuArea.Size = new System.Drawing.Size(55, 24);
            this.nuArea.TabIndex = 1;
            this.nuArea.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nuArea.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // nuLine
            this.nuLine.Location = new System.Drawing.Point(140, 15);
            this.nuLine.Name = "nuLine";
            this.nuLine.Size = new System.Drawing.Size(55, 24);
            this.nuLine.TabIndex = 2;
            this.nuLine.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nuLine.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // nuFrom
            this.nuFrom.Location = new System.Drawing.Point(200, 15);
            this.nuFrom.Name = "nuFrom";
            this.nuFrom.Size = new System.Drawing.Size(55, 24);
            this.nuFrom.TabIndex = 3;
            this.nuFrom.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // nuTo
            this.nuTo.Location = new System.Drawing.Point(260, 15);
            this.nuTo.Name = "nuTo";
            this.nuTo.Size = new System.Drawing.Size(55, 24);
            this.nuTo.TabIndex = 4;
            this.nuTo.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuTo.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // lbFound
            this.lbFound.Location = new System.Drawing.Point(12, 50);
            this.lbFound.Name = "lbFound";
            this.lbFound.Size = new System.Drawing.Size(303, 170);
            this.lbFound.TabIndex = 5;
            this.lbFound.ItemHeight = 17;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 228);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            // btnCheck
            this.btnCheck.Location = new System.Drawing.Point(140, 260);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(75, 25);
            this.btnCheck.TabIndex = 7;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // btnStop
            this.btnStop.Location = new System.Drawing.Point(240, 260);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.TabIndex = 8;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // FrmCheckAddress
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(330, 300);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.nuArea);
            this.Controls.Add(this.nuLine);
            this.Controls.Add(this.nuFrom);
            this.Controls.Add(this.nuTo);
            this.Controls.Add(this.lbFound);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnStop);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCheckAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check boot mode";
            this.Load += new System.EventHandler(this.FrmCheckAddress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nuArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuTo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.NumericUpDown nuArea;
        private System.Windows.Forms.NumericUpDown nuLine;
        private System.Windows.Forms.NumericUpDown nuFrom;
        private System.Windows.Forms.NumericUpDown nuTo;
        private System.Windows.Forms.ListBox lbFound;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Button btnStop;
    }
}

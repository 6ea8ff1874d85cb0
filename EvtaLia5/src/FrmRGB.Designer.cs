namespace EvtaLia._5
{
    partial class FrmRGB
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
            this.lbRed = new System.Windows.Forms.Label();
            this.nuRed = new System.Windows.Forms.NumericUpDown();
            this.lbGreen = new System.Windows.Forms.Label();
            this.nuGreen = new System.Windows.Forms.NumericUpDown();
            this.lbBlue = new System.Windows.Forms.Label();
            this.nuBlue = new System.Windows.Forms.NumericUpDown();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnSend = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nuRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuBlue)).BeginInit();
            this.SuspendLayout();
            // lbGroupAddress
            this.lbGroupAddress.AutoSize = true;
            this.lbGroupAddress.Location = new System.Drawing.Point(12, 18);
            this.lbGroupAddress.Name = "lbGroupAddress";
            this.lbGroupAddress.Text = "Group address";
            // txtGroupAddress
            this.txtGroupAddress.Location = new System.Drawing.Point(120, 15);
            this.txtGroupAddress.Name = "txtGroupAddress";
            this.txtGroupAddress.Size = new System.Drawing.Size(110, 24);
            this.txtGroupAddress.TabIndex = 1;
            this.txtGroupAddress.Text = "1/0/10";
            // lbRed
            this.lbRed.AutoSize = true;
            this.lbRed.Location = new System.Drawing.Point(12, 52);
            this.lbRed.Name = "lbRed";
            this.lbRed.Text = "Red";
            // nuRed
            this.nuRed.Location = new System.Drawing.Point(100, 49);
            this.nuRed.Name = "nuRed";
            this.nuRed.Size = new System.Drawing.Size(70, 24);
            this.nuRed.TabIndex = 3;
            this.nuRed.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuRed.ValueChanged += new System.EventHandler(this.nuRed_ValueChanged);
            // lbGreen
            this.lbGreen.AutoSize = true;
            this.lbGreen.Location = new System.Drawing.Point(12, 84);
            this.lbGreen.Name = "lbGreen";
            this.lbGreen.Text = "Green";
            // nuGreen
            this.nuGreen.Location = new System.Drawing.Point(100, 81);
            this.nuGreen.Name = "nuGreen";
            this.nuGreen.Size = new System.Drawing.Size(70, 24);
            this.nuGreen.TabIndex = 5;
            this.nuGreen.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuGreen.ValueChanged += new System.EventHandler(this.nuRed_ValueChanged);
            // lbBlue
            this.lbBlue.AutoSize = true;
            this.lbBlue.Location = new System.Drawing.Point(12, 116);
            this.lbBlue.Name = "lbBlue";
            this.lbBlue.Text = "Blue";
            // nuBlue
            this.nuBlue.Location = new System.Drawing.Point(100, 113);
            this.nuBlue.Name = "nuBlue";
            this.nuBlue.Size = new System.Drawing.Size(70, 24);
            this.nuBlue.TabIndex = 7;
            this.nuBlue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nuBlue.ValueChanged += new System.EventHandler(this.nuRed_ValueChanged);
            // pnlColor
            this.pnlColor.Location = new System.Drawing.Point(190, 49);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(90, 88);
            this.pnlColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // lbStatus
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(12, 160);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = System.Drawing.Color.Red;
            // btnSend
            this.btnSend.Location = new System.Drawing.Point(205, 160);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 25);
            this.btnSend.TabIndex = 10;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // FrmRGB
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.lbGroupAddress);
            this.Controls.Add(this.txtGroupAddress);
            this.Controls.Add(this.lbRed);
            this.Controls.Add(this.nuRed);
            this.Controls.Add(this.lbGreen);
            this.Controls.Add(this.nuGreen);
            this.Controls.Add(this.lbBlue);
            this.Controls.Add(this.nuBlue);
            this.Controls.Add(this.pnlColor);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnSend);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRGB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Button RGB adjust";
            this.Load += new System.EventHandler(this.FrmRGB_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nuRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuBlue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbGroupAddress;
        private System.Windows.Forms.TextBox txtGroupAddress;
        private System.Windows.Forms.Label lbRed;
        private System.Windows.Forms.NumericUpDown nuRed;
        private System.Windows.Forms.Label lbGreen;
        private System.Windows.Forms.NumericUpDown nuGreen;
        private System.Windows.Forms.Label lbBlue;
        private System.Windows.Forms.NumericUpDown nuBlue;
        private System.Windows.Forms.Panel pnlColor;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnSend;
    }
}

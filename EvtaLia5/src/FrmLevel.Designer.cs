namespace EvtaLia._5
{
    partial class FrmLevel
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
            this.lbType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lbmin = new System.Windows.Forms.Label();
            this.lbSel = new System.Windows.Forms.Label();
            this.sbmin = new System.Windows.Forms.HScrollBar();
            this.sbmax = new System.Windows.Forms.HScrollBar();
            this.cbSel = new System.Windows.Forms.ComboBox();
            this.lbmax = new System.Windows.Forms.Label();
            this.lbPoweOn = new System.Windows.Forms.Label();
            this.sbPoweOn = new System.Windows.Forms.HScrollBar();
            this.lbFailure = new System.Windows.Forms.Label();
            this.sbFailure = new System.Windows.Forms.HScrollBar();
            this.btnMin = new System.Windows.Forms.Button();
            this.btnMax = new System.Windows.Forms.Button();
            this.btnPoweOn = new System.Windows.Forms.Button();
            this.btnFailure = new System.Windows.Forms.Button();
            this.lbminvalue = new System.Windows.Forms.Label();
            this.lbmaxvalue = new System.Windows.Forms.Label();
            this.lbPoweOnValue = new System.Windows.Forms.Label();
            this.lbFailureValue = new System.Windows.Forms.Label();
            this.btnModifyAll = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Location = new System.Drawing.Point(19, 12);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(80, 17);
            this.lbType.TabIndex = 0;
            this.lbType.Text = "Choose type:";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Enabled = false;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(147, 9);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(121, 23);
            this.cbType.TabIndex = 1;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // lbmin
            // 
            this.lbmin.AutoSize = true;
            this.lbmin.Location = new System.Drawing.Point(19, 86);
            this.lbmin.Name = "lbmin";
            this.lbmin.Size = new System.Drawing.Size(63, 17);
            this.lbmin.TabIndex = 2;
            this.lbmin.Text = "Min level:";
            // 
            // lbSel
            // 
            this.lbSel.AutoSize = true;
            this.lbSel.Location = new System.Drawing.Point(19, 46);
            this.lbSel.Name = "lbSel";
            this.lbSel.Size = new System.Drawing.Size(98, 17);
            this.lbSel.TabIndex = 3;
            this.lbSel.Text = "Choose address:";
            // 
            // sbmin
            // 
            this.sbmin.LargeChange = 1;
            this.sbmin.Location = new System.Drawing.Point(147, 88);
            this.sbmin.Maximum = 255;
            this.sbmin.Name = "sbmin";
            this.sbmin.Size = new System.Drawing.Size(200, 17);
            this.sbmin.TabIndex = 4;
            this.sbmin.Value = 1;
            this.sbmin.ValueChanged += new System.EventHandler(this.sbmin_ValueChanged);
            // 
            // sbmax
            // 
            this.sbmax.LargeChange = 1;
            this.sbmax.Location = new System.Drawing.Point(147, 126);
            this.sbmax.Maximum = 255;
            this.sbmax.Name = "sbmax";
            this.sbmax.Size = new System.Drawing.Size(200, 17);
            this.sbmax.TabIndex = 5;
            this.sbmax.Value = 1;
            this.sbmax.ValueChanged += new System.EventHandler(this.sbmax_ValueChanged);
            // 
            // cbSel
            // 
            this.cbSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSel.FormattingEnabled = true;
            this.cbSel.Location = new System.Drawing.Point(147, 42);
            this.cbSel.Name = "cbSel";
            this.cbSel.Size = new System.Drawing.Size(121, 23);
            this.cbSel.TabIndex = 6;
            this.cbSel.SelectedIndexChanged += new System.EventHandler(this.cbSel_SelectedIndexChanged);
            // 
            // lbmax
            // 
            this.lbmax.AutoSize = true;
            this.lbmax.Location = new System.Drawing.Point(17, 125);
            this.lbmax.Name = "lbmax";
            this.lbmax.Size = new System.Drawing.Size(66, 17);
            this.lbmax.TabIndex = 7;
            this.lbmax.Text = "Max level:";
            // 
            // lbPoweOn
            // 
            this.lbPoweOn.AutoSize = true;
            this.lbPoweOn.Location = new System.Drawing.Point(17, 174);
            this.lbPoweOn.Name = "lbPoweOn";
            this.lbPoweOn.Size = new System.Drawing.Size(94, 17);
            this.lbPoweOn.TabIndex = 8;
            this.lbPoweOn.Text = "Power on level:";
            // 
            // sbPoweOn
            // 
            this.sbPoweOn.LargeChange = 1;
            this.sbPoweOn.Location = new System.Drawing.Point(147, 174);
            this.sbPoweOn.Maximum = 255;
            this.sbPoweOn.Name = "sbPoweOn";
            this.sbPoweOn.Size = new System.Drawing.Size(200, 17);
            this.sbPoweOn.TabIndex = 9;
            this.sbPoweOn.Value = 1;
            this.sbPoweOn.ValueChanged += new System.EventHandler(this.sbPoweOn_ValueChanged);
            // 
            // lbFailure
            // 
            this.lbFailure.AutoSize = true;
            this.lbFailure.Location = new System.Drawing.Point(17, 228);
            this.lbFailure.Name = "lbFailure";
            this.lbFailure.Size = new System.Drawing.Size(79, 17);
            this.lbFailure.TabIndex = 10;
            this.lbFailure.Text = "Failure level:";
            // 
            // sbFailure
            // 
            this.sbFailure.LargeChange = 1;
            this.sbFailure.Location = new System.Drawing.Point(147, 228);
            this.sbFailure.Maximum = 255;
            this.sbFailure.Name = "sbFailure";
            this.sbFailure.Size = new System.Drawing.Size(200, 17);
            this.sbFailure.TabIndex = 11;
            this.sbFailure.Value = 1;
            this.sbFailure.ValueChanged += new System.EventHandler(this.sbFailure_ValueChanged);
            // 
            // btnMin
            // 
            this.btnMin.Location = new System.Drawing.Point(416, 82);
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new System.Drawing.Size(75, 26);
            this.btnMin.TabIndex = 12;
            this.btnMin.Text = "Modify";
            this.btnMin.UseVisualStyleBackColor = true;
            this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
            // 
            // btnMax
            // 
            this.btnMax.Location = new System.Drawing.Point(416, 126);
            this.btnMax.Name = "btnMax";
            this.btnMax.Size = new System.Drawing.Size(75, 26);
            this.btnMax.TabIndex = 13;
            this.btnMax.Text = "Modify";
            this.btnMax.UseVisualStyleBackColor = true;
            this.btnMax.Click += new System.EventHandler(this.btnMax_Click);
            // 
            // btnPoweOn
            // 
            this.btnPoweOn.Location = new System.Drawing.Point(416, 174);
            this.btnPoweOn.Name = "btnPoweOn";
            this.btnPoweOn.Size = new System.Drawing.Size(75, 26);
            this.btnPoweOn.TabIndex = 14;
            this.btnPoweOn.Text = "Modify";
            this.btnPoweOn.UseVisualStyleBackColor = true;
            this.btnPoweOn.Click += new System.EventHandler(this.btnPoweOn_Click);
            // 
            // btnFailure
            // 
            this.btnFailure.Location = new System.Drawing.Point(416, 222);
            this.btnFailure.Name = "btnFailure";
            this.btnFailure.Size = new System.Drawing.Size(75, 26);
            this.btnFailure.TabIndex = 15;
            this.btnFailure.Text = "Modify";
            this.btnFailure.UseVisualStyleBackColor = true;
            this.btnFailure.Click += new System.EventHandler(this.btnFailure_Click);
            // 
            // lbminvalue
            // 
            this.lbminvalue.AutoSize = true;
            this.lbminvalue.Location = new System.Drawing.Point(375, 88);
            this.lbminvalue.Name = "lbminvalue";
            this.lbminvalue.Size = new System.Drawing.Size(15, 17);
            this.lbminvalue.TabIndex = 16;
            this.lbminvalue.Text = "0";
            // 
            // lbmaxvalue
            // 
            this.lbmaxvalue.AutoSize = true;
            this.lbmaxvalue.Location = new System.Drawing.Point(375, 131);
            this.lbmaxvalue.Name = "lbmaxvalue";
            this.lbmaxvalue.Size = new System.Drawing.Size(15, 17);
            this.lbmaxvalue.TabIndex = 17;
            this.lbmaxvalue.Text = "0";
            // 
            // lbPoweOnValue
            // 
            this.lbPoweOnValue.AutoSize = true;
            this.lbPoweOnValue.Location = new System.Drawing.Point(375, 180);
            this.lbPoweOnValue.Name = "lbPoweOnValue";
            this.lbPoweOnValue.Size = new System.Drawing.Size(15, 17);
            this.lbPoweOnValue.TabIndex = 18;
            this.lbPoweOnValue.Text = "0";
            // 
            // lbFailureValue
            // 
            this.lbFailureValue.AutoSize = true;
            this.lbFailureValue.Location = new System.Drawing.Point(375, 228);
            this.lbFailureValue.Name = "lbFailureValue";
            this.lbFailureValue.Size = new System.Drawing.Size(15, 17);
            this.lbFailureValue.TabIndex = 19;
            this.lbFailureValue.Text = "0";
            // 
            // btnModifyAll
            // 
            this.btnModifyAll.Location = new System.Drawing.Point(56, 261);
            this.btnModifyAll.Name = "btnModifyAll";
            this.btnModifyAll.Size = new System.Drawing.Size(80, 26);
            this.btnModifyAll.TabIndex = 20;
            this.btnModifyAll.Text = "Modify all";
            this.btnModifyAll.UseVisualStyleBackColor = true;
            this.btnModifyAll.Click += new System.EventHandler(this.btnModifyAll_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(333, 261);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 26);
            this.btnExit.TabIndex = 21;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmLevel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(506, 292);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnModifyAll);
            this.Controls.Add(this.sbmin);
            this.Controls.Add(this.lbmin);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.lbFailureValue);
            this.Controls.Add(this.lbminvalue);
            this.Controls.Add(this.lbPoweOnValue);
            this.Controls.Add(this.lbmaxvalue);
            this.Controls.Add(this.btnFailure);
            this.Controls.Add(this.btnPoweOn);
            this.Controls.Add(this.btnMax);
            this.Controls.Add(this.sbFailure);
            this.Controls.Add(this.lbFailure);
            this.Controls.Add(this.sbPoweOn);
            this.Controls.Add(this.lbPoweOn);
            this.Controls.Add(this.lbmax);
            this.Controls.Add(this.cbSel);
            this.Controls.Add(this.sbmax);
            this.Controls.Add(this.lbSel);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lbType);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(522, 331);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(522, 331);
            this.Name = "FrmLevel";
            this.Text = "Modify level";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLevel_FormClosing);
            this.Load += new System.EventHandler(this.FrmLevel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lbmin;
        private System.Windows.Forms.Label lbSel;
        private System.Windows.Forms.HScrollBar sbmin;
        private System.Windows.Forms.HScrollBar sbmax;
        private System.Windows.Forms.ComboBox cbSel;
        private System.Windows.Forms.Label lbmax;
        private System.Windows.Forms.Label lbPoweOn;
        private System.Windows.Forms.HScrollBar sbPoweOn;
        private System.Windows.Forms.Label lbFailure;
        private System.Windows.Forms.HScrollBar sbFailure;
        private System.Windows.Forms.Button btnMin;
        private System.Windows.Forms.Button btnMax;
        private System.Windows.Forms.Button btnPoweOn;
        private System.Windows.Forms.Button btnFailure;
        private System.Windows.Forms.Label lbminvalue;
        private System.Windows.Forms.Label lbmaxvalue;
        private System.Windows.Forms.Label lbPoweOnValue;
        private System.Windows.Forms.Label lbFailureValue;
        private System.Windows.Forms.Button btnModifyAll;
        private System.Windows.Forms.Button btnExit;
    }
}

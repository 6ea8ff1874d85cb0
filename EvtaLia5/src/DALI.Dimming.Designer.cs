namespace EvtaLia._5
{
    partial class FrmDALIDimming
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lb1 = new System.Windows.Forms.Label();
            this.sb1 = new System.Windows.Forms.HScrollBar();
            this.lb2 = new System.Windows.Forms.Label();
            this.lbCT2 = new System.Windows.Forms.Label();
            this.sbCT = new System.Windows.Forms.HScrollBar();
            this.lbCT1 = new System.Windows.Forms.Label();
            this.tbYValue = new System.Windows.Forms.TextBox();
            this.tbXValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numF = new System.Windows.Forms.NumericUpDown();
            this.lbColorF = new System.Windows.Forms.Label();
            this.numA = new System.Windows.Forms.NumericUpDown();
            this.labelColorA = new System.Windows.Forms.Label();
            this.numW = new System.Windows.Forms.NumericUpDown();
            this.lbColorW = new System.Windows.Forms.Label();
            this.numB = new System.Windows.Forms.NumericUpDown();
            this.labelColorB = new System.Windows.Forms.Label();
            this.numG = new System.Windows.Forms.NumericUpDown();
            this.lbColorG = new System.Windows.Forms.Label();
            this.numR = new System.Windows.Forms.NumericUpDown();
            this.lbColorR = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numR)).BeginInit();
            this.SuspendLayout();
            // 
            // lb1
            // 
            this.lb1.AutoSize = true;
            this.lb1.Location = new System.Drawing.Point(13, 13);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(77, 17);
            this.lb1.TabIndex = 0;
            this.lb1.Text = "Set percent:";
            // 
            // sb1
            // 
            this.sb1.LargeChange = 1;
            this.sb1.Location = new System.Drawing.Point(105, 13);
            this.sb1.Name = "sb1";
            this.sb1.Size = new System.Drawing.Size(194, 17);
            this.sb1.TabIndex = 1;
            this.sb1.ValueChanged += new System.EventHandler(this.sb1_ValueChanged);
            this.sb1.MouseCaptureChanged += new System.EventHandler(this.sbCT_MouseCaptureChanged);
            // 
            // lb2
            // 
            this.lb2.AutoSize = true;
            this.lb2.Location = new System.Drawing.Point(319, 13);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(15, 17);
            this.lb2.TabIndex = 2;
            this.lb2.Text = "0";
            // 
            // lbCT2
            // 
            this.lbCT2.AutoSize = true;
            this.lbCT2.Location = new System.Drawing.Point(319, 44);
            this.lbCT2.Name = "lbCT2";
            this.lbCT2.Size = new System.Drawing.Size(15, 17);
            this.lbCT2.TabIndex = 8;
            this.lbCT2.Text = "0";
            // 
            // sbCT
            // 
            this.sbCT.LargeChange = 1;
            this.sbCT.Location = new System.Drawing.Point(105, 44);
            this.sbCT.Maximum = 10000;
            this.sbCT.Name = "sbCT";
            this.sbCT.Size = new System.Drawing.Size(194, 17);
            this.sbCT.TabIndex = 7;
            this.sbCT.Value = 2000;
            this.sbCT.ValueChanged += new System.EventHandler(this.sbCT_ValueChanged);
            this.sbCT.MouseCaptureChanged += new System.EventHandler(this.sbCT_MouseCaptureChanged_1);
            // 
            // lbCT1
            // 
            this.lbCT1.AutoSize = true;
            this.lbCT1.Location = new System.Drawing.Point(13, 44);
            this.lbCT1.Name = "lbCT1";
            this.lbCT1.Size = new System.Drawing.Size(32, 17);
            this.lbCT1.TabIndex = 6;
            this.lbCT1.Text = "CCT:";
            // 
            // tbYValue
            // 
            this.tbYValue.Location = new System.Drawing.Point(229, 40);
            this.tbYValue.Name = "tbYValue";
            this.tbYValue.Size = new System.Drawing.Size(62, 24);
            this.tbYValue.TabIndex = 20;
            this.tbYValue.Visible = false;
            this.tbYValue.Leave += new System.EventHandler(this.tbYValue_Leave);
            // 
            // tbXValue
            // 
            this.tbXValue.Location = new System.Drawing.Point(136, 41);
            this.tbXValue.Name = "tbXValue";
            this.tbXValue.Size = new System.Drawing.Size(62, 24);
            this.tbXValue.TabIndex = 19;
            this.tbXValue.Visible = false;
            this.tbXValue.Leave += new System.EventHandler(this.tbXValue_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(205, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 17);
            this.label5.TabIndex = 18;
            this.label5.Text = "y:";
            this.label5.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(110, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 17);
            this.label6.TabIndex = 17;
            this.label6.Text = "x:";
            this.label6.Visible = false;
            // 
            // numF
            // 
            this.numF.Location = new System.Drawing.Point(494, 41);
            this.numF.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numF.Name = "numF";
            this.numF.Size = new System.Drawing.Size(39, 24);
            this.numF.TabIndex = 35;
            this.numF.Visible = false;
            this.numF.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorF
            // 
            this.lbColorF.AutoSize = true;
            this.lbColorF.Location = new System.Drawing.Point(470, 44);
            this.lbColorF.Name = "lbColorF";
            this.lbColorF.Size = new System.Drawing.Size(18, 17);
            this.lbColorF.TabIndex = 34;
            this.lbColorF.Text = "F:";
            this.lbColorF.Visible = false;
            // 
            // numA
            // 
            this.numA.Location = new System.Drawing.Point(425, 41);
            this.numA.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numA.Name = "numA";
            this.numA.Size = new System.Drawing.Size(39, 24);
            this.numA.TabIndex = 33;
            this.numA.Visible = false;
            this.numA.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // labelColorA
            // 
            this.labelColorA.AutoSize = true;
            this.labelColorA.Location = new System.Drawing.Point(399, 44);
            this.labelColorA.Name = "labelColorA";
            this.labelColorA.Size = new System.Drawing.Size(20, 17);
            this.labelColorA.TabIndex = 32;
            this.labelColorA.Text = "A:";
            this.labelColorA.Visible = false;
            // 
            // numW
            // 
            this.numW.Location = new System.Drawing.Point(354, 41);
            this.numW.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numW.Name = "numW";
            this.numW.Size = new System.Drawing.Size(39, 24);
            this.numW.TabIndex = 31;
            this.numW.Visible = false;
            this.numW.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorW
            // 
            this.lbColorW.AutoSize = true;
            this.lbColorW.Location = new System.Drawing.Point(324, 44);
            this.lbColorW.Name = "lbColorW";
            this.lbColorW.Size = new System.Drawing.Size(24, 17);
            this.lbColorW.TabIndex = 30;
            this.lbColorW.Text = "W:";
            this.lbColorW.Visible = false;
            // 
            // numB
            // 
            this.numB.Location = new System.Drawing.Point(279, 40);
            this.numB.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numB.Name = "numB";
            this.numB.Size = new System.Drawing.Size(39, 24);
            this.numB.TabIndex = 29;
            this.numB.Visible = false;
            this.numB.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // labelColorB
            // 
            this.labelColorB.AutoSize = true;
            this.labelColorB.Location = new System.Drawing.Point(253, 43);
            this.labelColorB.Name = "labelColorB";
            this.labelColorB.Size = new System.Drawing.Size(20, 17);
            this.labelColorB.TabIndex = 28;
            this.labelColorB.Text = "B:";
            this.labelColorB.Visible = false;
            // 
            // numG
            // 
            this.numG.Location = new System.Drawing.Point(208, 41);
            this.numG.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numG.Name = "numG";
            this.numG.Size = new System.Drawing.Size(39, 24);
            this.numG.TabIndex = 27;
            this.numG.Visible = false;
            this.numG.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorG
            // 
            this.lbColorG.AutoSize = true;
            this.lbColorG.Location = new System.Drawing.Point(181, 44);
            this.lbColorG.Name = "lbColorG";
            this.lbColorG.Size = new System.Drawing.Size(21, 17);
            this.lbColorG.TabIndex = 26;
            this.lbColorG.Text = "G:";
            this.lbColorG.Visible = false;
            // 
            // numR
            // 
            this.numR.Location = new System.Drawing.Point(136, 41);
            this.numR.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.numR.Name = "numR";
            this.numR.Size = new System.Drawing.Size(39, 24);
            this.numR.TabIndex = 25;
            this.numR.Visible = false;
            this.numR.ValueChanged += new System.EventHandler(this.numR_ValueChanged);
            // 
            // lbColorR
            // 
            this.lbColorR.AutoSize = true;
            this.lbColorR.Location = new System.Drawing.Point(110, 44);
            this.lbColorR.Name = "lbColorR";
            this.lbColorR.Size = new System.Drawing.Size(20, 17);
            this.lbColorR.TabIndex = 24;
            this.lbColorR.Text = "R:";
            this.lbColorR.Visible = false;
            // 
            // FrmDALIDimming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 81);
            this.Controls.Add(this.numF);
            this.Controls.Add(this.lbColorF);
            this.Controls.Add(this.numA);
            this.Controls.Add(this.labelColorA);
            this.Controls.Add(this.numW);
            this.Controls.Add(this.lbColorW);
            this.Controls.Add(this.numB);
            this.Controls.Add(this.labelColorB);
            this.Controls.Add(this.numG);
            this.Controls.Add(this.lbColorG);
            this.Controls.Add(this.numR);
            this.Controls.Add(this.lbColorR);
            this.Controls.Add(this.tbYValue);
            this.Controls.Add(this.tbXValue);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbCT2);
            this.Controls.Add(this.sbCT);
            this.Controls.Add(this.lbCT1);
            this.Controls.Add(this.lb2);
            this.Controls.Add(this.sb1);
            this.Controls.Add(this.lb1);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 120);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 120);
            this.Name = "FrmDALIDimming";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmDALIDimming_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmDALIDimming_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.HScrollBar sb1;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lbCT2;
        private System.Windows.Forms.HScrollBar sbCT;
        private System.Windows.Forms.Label lbCT1;
        private System.Windows.Forms.TextBox tbYValue;
        private System.Windows.Forms.TextBox tbXValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numF;
        private System.Windows.Forms.Label lbColorF;
        private System.Windows.Forms.NumericUpDown numA;
        private System.Windows.Forms.Label labelColorA;
        private System.Windows.Forms.NumericUpDown numW;
        private System.Windows.Forms.Label lbColorW;
        private System.Windows.Forms.NumericUpDown numB;
        private System.Windows.Forms.Label labelColorB;
        private System.Windows.Forms.NumericUpDown numG;
        private System.Windows.Forms.Label lbColorG;
        private System.Windows.Forms.NumericUpDown numR;
        private System.Windows.Forms.Label lbColorR;
    }
}

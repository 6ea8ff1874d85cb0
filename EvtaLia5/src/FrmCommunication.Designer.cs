namespace EvtaLia._5
{
    partial class FrmCommunication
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
            this.lbSel = new System.Windows.Forms.Label();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.cbInterface = new System.Windows.Forms.ComboBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.lbHint = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnLocal = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSel
            // 
            this.lbSel.AutoSize = true;
            this.lbSel.Location = new System.Drawing.Point(15, 14);
            this.lbSel.Name = "lbSel";
            this.lbSel.Size = new System.Drawing.Size(209, 18);
            this.lbSel.TabIndex = 0;
            this.lbSel.Text = "Select Communication Interface:";
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(305, 14);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(130, 27);
            this.btnConfigure.TabIndex = 1;
            this.btnConfigure.Text = "Config Interface";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // cbInterface
            // 
            this.cbInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterface.FormattingEnabled = true;
            this.cbInterface.Location = new System.Drawing.Point(15, 49);
            this.cbInterface.Name = "cbInterface";
            this.cbInterface.Size = new System.Drawing.Size(284, 26);
            this.cbInterface.TabIndex = 2;
            this.cbInterface.SelectedIndexChanged += new System.EventHandler(this.cbInterface_SelectedIndexChanged);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(15, 85);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 27);
            this.btnTest.TabIndex = 3;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lbHint
            // 
            this.lbHint.AutoSize = true;
            this.lbHint.Location = new System.Drawing.Point(116, 90);
            this.lbHint.Name = "lbHint";
            this.lbHint.Size = new System.Drawing.Size(126, 18);
            this.lbHint.TabIndex = 4;
            this.lbHint.Text = "No Communication";
            this.lbHint.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(305, 86);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(130, 27);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnLocal
            // 
            this.btnLocal.Location = new System.Drawing.Point(305, 49);
            this.btnLocal.Name = "btnLocal";
            this.btnLocal.Size = new System.Drawing.Size(130, 27);
            this.btnLocal.TabIndex = 6;
            this.btnLocal.Text = "Local address";
            this.btnLocal.UseVisualStyleBackColor = true;
            this.btnLocal.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmCommunication
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(444, 121);
            this.Controls.Add(this.btnLocal);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lbHint);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.cbInterface);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.lbSel);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(460, 159);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 159);
            this.Name = "FrmCommunication";
            this.Text = "Communication";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCommunication_FormClosing);
            this.Load += new System.EventHandler(this.FrmCommunication_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbSel;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.ComboBox cbInterface;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label lbHint;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnLocal;
    }
}

namespace EvtaLia._5
{
    partial class FrmChangeAddress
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
            this.components = new System.ComponentModel.Container();
            this.btnSure = new System.Windows.Forms.Button();
            this.cbAd1 = new System.Windows.Forms.ComboBox();
            this.cbAd2 = new System.Windows.Forms.ComboBox();
            this.lbChanged = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbgroupAddressStatue = new System.Windows.Forms.Label();
            this.tmrBasicStatus = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(33, 83);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 25);
            this.btnSure.TabIndex = 0;
            this.btnSure.Text = "Sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // cbAd1
            // 
            this.cbAd1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAd1.Enabled = false;
            this.cbAd1.FormattingEnabled = true;
            this.cbAd1.Location = new System.Drawing.Point(12, 29);
            this.cbAd1.Name = "cbAd1";
            this.cbAd1.Size = new System.Drawing.Size(121, 26);
            this.cbAd1.TabIndex = 1;
            // 
            // cbAd2
            // 
            this.cbAd2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAd2.FormattingEnabled = true;
            this.cbAd2.Location = new System.Drawing.Point(239, 29);
            this.cbAd2.Name = "cbAd2";
            this.cbAd2.Size = new System.Drawing.Size(121, 26);
            this.cbAd2.TabIndex = 2;
            this.cbAd2.SelectedIndexChanged += new System.EventHandler(this.cbAd1_SelectedIndexChanged);
            // 
            // lbChanged
            // 
            this.lbChanged.AutoSize = true;
            this.lbChanged.Location = new System.Drawing.Point(153, 35);
            this.lbChanged.Name = "lbChanged";
            this.lbChanged.Size = new System.Drawing.Size(70, 18);
            this.lbChanged.TabIndex = 3;
            this.lbChanged.Text = "Change as";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(251, 83);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbgroupAddressStatue
            // 
            this.lbgroupAddressStatue.AutoSize = true;
            this.lbgroupAddressStatue.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbgroupAddressStatue.ForeColor = System.Drawing.Color.Red;
            this.lbgroupAddressStatue.Location = new System.Drawing.Point(152, 87);
            this.lbgroupAddressStatue.Name = "lbgroupAddressStatue";
            this.lbgroupAddressStatue.Size = new System.Drawing.Size(55, 14);
            this.lbgroupAddressStatue.TabIndex = 25;
            this.lbgroupAddressStatue.Text = "label2";
            this.lbgroupAddressStatue.Visible = false;
            // 
            // tmrBasicStatus
            // 
            this.tmrBasicStatus.Interval = 1000;
            this.tmrBasicStatus.Tick += new System.EventHandler(this.tmrBasicStatus_Tick);
            // 
            // FrmChangeAddress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(374, 122);
            this.Controls.Add(this.lbgroupAddressStatue);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lbChanged);
            this.Controls.Add(this.cbAd2);
            this.Controls.Add(this.cbAd1);
            this.Controls.Add(this.btnSure);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(390, 160);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 160);
            this.Name = "FrmChangeAddress";
            this.Text = "Modify address";
            this.Load += new System.EventHandler(this.FrmChangeAddress_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmChangeAddress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.ComboBox cbAd1;
        private System.Windows.Forms.ComboBox cbAd2;
        private System.Windows.Forms.Label lbChanged;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lbgroupAddressStatue;
        private System.Windows.Forms.Timer tmrBasicStatus;
    }
}

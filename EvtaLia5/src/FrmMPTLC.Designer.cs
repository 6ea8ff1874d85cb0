namespace EvtaLia._5
{
    partial class FrmMPTLC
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
            this.lbRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lbWorkMode = new System.Windows.Forms.Label();
            this.cbWorkMode = new System.Windows.Forms.ComboBox();
            this.lbVersion = new System.Windows.Forms.Label();
            this.cbVersion = new System.Windows.Forms.ComboBox();
            this.lbButton = new System.Windows.Forms.Label();
            this.cbButton = new System.Windows.Forms.ComboBox();
            this.dgvPic = new System.Windows.Forms.DataGridView();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveBag = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.clNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clWorkMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.clName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clImageID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPic)).BeginInit();
            this.SuspendLayout();
            // 
            // lbRemark
            // 
            this.lbRemark.Location = new System.Drawing.Point(12, 15);
            this.lbRemark.Name = "lbRemark";
            this.lbRemark.Size = new System.Drawing.Size(90, 20);
            this.lbRemark.Text = "Remark";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(105, 12);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(200, 23);
            this.txtRemark.Text = "";
            // 
            // lbWorkMode
            // 
            this.lbWorkMode.Location = new System.Drawing.Point(12, 47);
            this.lbWorkMode.Name = "lbWorkMode";
            this.lbWorkMode.Size = new System.Drawing.Size(90, 20);
            this.lbWorkMode.Text = "Work mode";
            // 
            // cbWorkMode
            // 
            this.cbWorkMode.Location = new System.Drawing.Point(105, 44);
            this.cbWorkMode.Name = "cbWorkMode";
            this.cbWorkMode.Size = new System.Drawing.Size(200, 23);
            this.cbWorkMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkMode.SelectedIndexChanged += new System.EventHandler(this.cbWorkMode_SelectedIndexChanged);
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(320, 47);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(90, 20);
            this.lbVersion.Text = "Version";
            // 
            // cbVersion
            // 
            this.cbVersion.Location = new System.Drawing.Point(413, 44);
            this.cbVersion.Name = "cbVersion";
            this.cbVersion.Size = new System.Drawing.Size(80, 23);
            this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersion.SelectedIndexChanged += new System.EventHandler(this.cbVersion_SelectedIndexChanged);
            // 
            // lbButton
            // 
            this.lbButton.Location = new System.Drawing.Point(12, 79);
            this.lbButton.Name = "lbButton";
            this.lbButton.Size = new System.Drawing.Size(90, 20);
            this.lbButton.Text = "Button";
            // 
            // cbButton
            // 
            this.cbButton.Location = new System.Drawing.Point(105, 76);
            this.cbButton.Name = "cbButton";
            this.cbButton.Size = new System.Drawing.Size(200, 23);
            this.cbButton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbButton.SelectedIndexChanged += new System.EventHandler(this.cbWorkMode_SelectedIndexChanged);
            // 
            // dgvPic
            // 
            this.dgvPic.Location = new System.Drawing.Point(12, 110);
            this.dgvPic.Name = "dgvPic";
            this.dgvPic.Size = new System.Drawing.Size(580, 360);
            this.dgvPic.AllowUserToAddRows = false;
            this.dgvPic.AllowUserToDeleteRows = false;
            this.dgvPic.RowHeadersVisible = false;
            this.dgvPic.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPic.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clNo, this.clPosition, this.clWorkMode, this.clSize, this.clImage, this.clName, this.clImageID});
            this.clNo.HeaderText = "No.";
            this.clNo.Name = "clNo";
            this.clPosition.HeaderText = "Position";
            this.clPosition.Name = "clPosition";
            this.clWorkMode.HeaderText = "Work mode";
            this.clWorkMode.Name = "clWorkMode";
            this.clSize.HeaderText = "Size";
            this.clSize.Name = "clSize";
            this.clImage.HeaderText = "Picture";
            this.clImage.Name = "clImage";
            this.clImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.clName.HeaderText = "Name";
            this.clName.Name = "clName";
            this.clImageID.HeaderText = "ID";
            this.clImageID.Name = "clImageID";
            this.clImageID.Visible = false;
            // 
            // btnChange
            // 
            this.btnChange.Location = new System.Drawing.Point(600, 110);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(110, 27);
            this.btnChange.Text = "Change picture";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(600, 143);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 27);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveBag
            // 
            this.btnSaveBag.Location = new System.Drawing.Point(600, 176);
            this.btnSaveBag.Name = "btnSaveBag";
            this.btnSaveBag.Size = new System.Drawing.Size(110, 27);
            this.btnSaveBag.Text = "Save to bag";
            this.btnSaveBag.Click += new System.EventHandler(this.btnSaveBag_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(600, 209);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(110, 27);
            this.btnDownload.Text = "Download";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(600, 443);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(110, 27);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmMPTLC
            // 
            this.ClientSize = new System.Drawing.Size(720, 520);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbRemark, this.txtRemark, this.lbWorkMode, this.cbWorkMode, this.lbVersion, this.cbVersion, this.lbButton, this.cbButton, this.dgvPic, this.btnChange, this.btnSave, this.btnSaveBag, this.btnDownload, this.btnExit});
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmMPTLC";
            this.Text = "FrmMPTLC";
            this.Load += new System.EventHandler(this.FrmMPTLC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbWorkMode;
        private System.Windows.Forms.ComboBox cbWorkMode;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.ComboBox cbVersion;
        private System.Windows.Forms.Label lbButton;
        private System.Windows.Forms.ComboBox cbButton;
        private System.Windows.Forms.DataGridView dgvPic;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveBag;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn clPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn clWorkMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn clSize;
        private System.Windows.Forms.DataGridViewImageColumn clImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn clName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clImageID;
    }
}

namespace EvtaLia._5
{
    partial class FrmEditDlpPanel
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
            this.lbShowMode = new System.Windows.Forms.Label();
            this.cbShowMode = new System.Windows.Forms.ComboBox();
            this.lbWorkMode = new System.Windows.Forms.Label();
            this.cbWorkMode = new System.Windows.Forms.ComboBox();
            this.lbButton = new System.Windows.Forms.Label();
            this.cbButton = new System.Windows.Forms.ComboBox();
            this.lbPicSet = new System.Windows.Forms.Label();
            this.cbPicSet = new System.Windows.Forms.ComboBox();
            this.dgvPic = new System.Windows.Forms.DataGridView();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveBag = new System.Windows.Forms.Button();
            this.cbBag = new System.Windows.Forms.ComboBox();
            this.btnLoadBag = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.clNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.clPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            // lbShowMode
            // 
            this.lbShowMode.Location = new System.Drawing.Point(12, 47);
            this.lbShowMode.Name = "lbShowMode";
            this.lbShowMode.Size = new System.Drawing.Size(90, 20);
            this.lbShowMode.Text = "Show mode";
            // 
            // cbShowMode
            // 
            this.cbShowMode.Location = new System.Drawing.Point(105, 44);
            this.cbShowMode.Name = "cbShowMode";
            this.cbShowMode.Size = new System.Drawing.Size(200, 23);
            this.cbShowMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShowMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // lbWorkMode
            // 
            this.lbWorkMode.Location = new System.Drawing.Point(320, 47);
            this.lbWorkMode.Name = "lbWorkMode";
            this.lbWorkMode.Size = new System.Drawing.Size(90, 20);
            this.lbWorkMode.Text = "Work mode";
            // 
            // cbWorkMode
            // 
            this.cbWorkMode.Location = new System.Drawing.Point(413, 44);
            this.cbWorkMode.Name = "cbWorkMode";
            this.cbWorkMode.Size = new System.Drawing.Size(180, 23);
            this.cbWorkMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorkMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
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
            // 
            // lbPicSet
            // 
            this.lbPicSet.Location = new System.Drawing.Point(320, 79);
            this.lbPicSet.Name = "lbPicSet";
            this.lbPicSet.Size = new System.Drawing.Size(90, 20);
            this.lbPicSet.Text = "Picture set";
            // 
            // cbPicSet
            // 
            this.cbPicSet.Location = new System.Drawing.Point(413, 76);
            this.cbPicSet.Name = "cbPicSet";
            this.cbPicSet.Size = new System.Drawing.Size(80, 23);
            this.cbPicSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPicSet.Items.AddRange(new object[] { "1", "2", "3" });
            this.cbPicSet.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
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
            this.clNo, this.clStatus, this.clSize, this.clImage, this.clPosition, this.clImageID});
            this.clNo.HeaderText = "No.";
            this.clNo.Name = "clNo";
            this.clStatus.HeaderText = "Status";
            this.clStatus.Name = "clStatus";
            this.clSize.HeaderText = "Size";
            this.clSize.Name = "clSize";
            this.clImage.HeaderText = "Picture";
            this.clImage.Name = "clImage";
            this.clImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.clPosition.HeaderText = "Position";
            this.clPosition.Name = "clPosition";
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
            // cbBag
            // 
            this.cbBag.Location = new System.Drawing.Point(600, 209);
            this.cbBag.Name = "cbBag";
            this.cbBag.Size = new System.Drawing.Size(110, 23);
            this.cbBag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnLoadBag
            // 
            this.btnLoadBag.Location = new System.Drawing.Point(600, 238);
            this.btnLoadBag.Name = "btnLoadBag";
            this.btnLoadBag.Size = new System.Drawing.Size(110, 27);
            this.btnLoadBag.Text = "Load bag";
            this.btnLoadBag.Click += new System.EventHandler(this.btnLoadBag_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(600, 271);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(110, 27);
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(600, 304);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(110, 27);
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(600, 337);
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
            // FrmEditDlpPanel
            // 
            this.ClientSize = new System.Drawing.Size(720, 520);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbRemark, this.txtRemark, this.lbShowMode, this.cbShowMode, this.lbWorkMode, this.cbWorkMode, this.lbButton, this.cbButton, this.lbPicSet, this.cbPicSet, this.dgvPic, this.btnChange, this.btnSave, this.btnSaveBag, this.cbBag, this.btnLoadBag, this.btnExport, this.btnImport, this.btnDownload, this.btnExit});
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmEditDlpPanel";
            this.Text = "FrmEditDlpPanel";
            this.Load += new System.EventHandler(this.FrmEditDlpPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbShowMode;
        private System.Windows.Forms.ComboBox cbShowMode;
        private System.Windows.Forms.Label lbWorkMode;
        private System.Windows.Forms.ComboBox cbWorkMode;
        private System.Windows.Forms.Label lbButton;
        private System.Windows.Forms.ComboBox cbButton;
        private System.Windows.Forms.Label lbPicSet;
        private System.Windows.Forms.ComboBox cbPicSet;
        private System.Windows.Forms.DataGridView dgvPic;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveBag;
        private System.Windows.Forms.ComboBox cbBag;
        private System.Windows.Forms.Button btnLoadBag;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn clStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn clSize;
        private System.Windows.Forms.DataGridViewImageColumn clImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn clPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn clImageID;
    }
}

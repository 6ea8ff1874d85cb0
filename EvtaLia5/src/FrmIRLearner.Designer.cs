namespace EvtaLia._5
{
    partial class FrmIRLearner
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
            this.lbType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lbID = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbCodeRemark = new System.Windows.Forms.Label();
            this.txtCodeRemark = new System.Windows.Forms.TextBox();
            this.lbCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.dgvIR = new System.Windows.Forms.DataGridView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.clType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIR)).BeginInit();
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
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(12, 47);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(90, 20);
            this.lbType.Text = "Type";
            // 
            // cbType
            // 
            this.cbType.Location = new System.Drawing.Point(105, 44);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(200, 23);
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(320, 47);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(60, 20);
            this.lbID.Text = "ID";
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(383, 44);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(80, 23);
            this.txtID.Text = "";
            // 
            // lbCodeRemark
            // 
            this.lbCodeRemark.Location = new System.Drawing.Point(12, 79);
            this.lbCodeRemark.Name = "lbCodeRemark";
            this.lbCodeRemark.Size = new System.Drawing.Size(90, 20);
            this.lbCodeRemark.Text = "Name";
            // 
            // txtCodeRemark
            // 
            this.txtCodeRemark.Location = new System.Drawing.Point(105, 76);
            this.txtCodeRemark.Name = "txtCodeRemark";
            this.txtCodeRemark.Size = new System.Drawing.Size(200, 23);
            this.txtCodeRemark.Text = "";
            // 
            // lbCode
            // 
            this.lbCode.Location = new System.Drawing.Point(12, 111);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(90, 20);
            this.lbCode.Text = "Code";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(105, 108);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(480, 23);
            this.txtCode.Text = "";
            // 
            // dgvIR
            // 
            this.dgvIR.Location = new System.Drawing.Point(12, 142);
            this.dgvIR.Name = "dgvIR";
            this.dgvIR.Size = new System.Drawing.Size(580, 320);
            this.dgvIR.AllowUserToAddRows = false;
            this.dgvIR.AllowUserToDeleteRows = false;
            this.dgvIR.RowHeadersVisible = false;
            this.dgvIR.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvIR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clType, this.clID, this.clRemark, this.clCode});
            this.clType.HeaderText = "Type";
            this.clType.Name = "clType";
            this.clID.HeaderText = "ID";
            this.clID.Name = "clID";
            this.clRemark.HeaderText = "Name";
            this.clRemark.Name = "clRemark";
            this.clCode.HeaderText = "Code";
            this.clCode.Name = "clCode";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(600, 108);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(110, 27);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(600, 142);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 27);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(600, 175);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 27);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(600, 208);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(110, 27);
            this.btnDownload.Text = "Download";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(600, 435);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(110, 27);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmIRLearner
            // 
            this.ClientSize = new System.Drawing.Size(720, 480);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbRemark, this.txtRemark, this.lbType, this.cbType, this.lbID, this.txtID, this.lbCodeRemark, this.txtCodeRemark, this.lbCode, this.txtCode, this.dgvIR, this.btnAdd, this.btnDelete, this.btnSave, this.btnDownload, this.btnExit});
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FrmIRLearner";
            this.Text = "FrmIRLearner";
            this.Load += new System.EventHandler(this.FrmIRLearner_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbCodeRemark;
        private System.Windows.Forms.TextBox txtCodeRemark;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.DataGridView dgvIR;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clType;
        private System.Windows.Forms.DataGridViewTextBoxColumn clID;
        private System.Windows.Forms.DataGridViewTextBoxColumn clRemark;
        private System.Windows.Forms.DataGridViewTextBoxColumn clCode;
    }
}

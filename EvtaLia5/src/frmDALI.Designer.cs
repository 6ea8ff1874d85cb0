namespace EvtaLia._5
{
    partial class frmDALI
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
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lbRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lbRequest = new System.Windows.Forms.Label();
            this.txtRequest = new System.Windows.Forms.TextBox();
            this.lbResponse = new System.Windows.Forms.Label();
            this.txtResponse = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnReadScene = new System.Windows.Forms.Button();
            this.btnWriteScene = new System.Windows.Forms.Button();
            this.btnGroup = new System.Windows.Forms.Button();
            this.btnLevel = new System.Windows.Forms.Button();
            this.btnScene = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.dgvAddress = new System.Windows.Forms.DataGridView();
            this.clAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clPowerOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFailure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // lbAddress / txtAddress
            // 
            this.lbAddress.Location = new System.Drawing.Point(12, 15);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(90, 20);
            this.lbAddress.Text = "Address";
            this.txtAddress.Location = new System.Drawing.Point(105, 12);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(120, 23);
            // 
            // lbRemark / txtRemark
            // 
            this.lbRemark.Location = new System.Drawing.Point(240, 15);
            this.lbRemark.Name = "lbRemark";
            this.lbRemark.Size = new System.Drawing.Size(90, 20);
            this.lbRemark.Text = "Remark";
            this.txtRemark.Location = new System.Drawing.Point(333, 12);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(200, 23);
            // 
            // lbRequest / txtRequest
            // 
            this.lbRequest.Location = new System.Drawing.Point(12, 47);
            this.lbRequest.Name = "lbRequest";
            this.lbRequest.Size = new System.Drawing.Size(90, 20);
            this.lbRequest.Text = "Request";
            this.txtRequest.Location = new System.Drawing.Point(105, 44);
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.Size = new System.Drawing.Size(120, 23);
            // 
            // lbResponse / txtResponse
            // 
            this.lbResponse.Location = new System.Drawing.Point(240, 47);
            this.lbResponse.Name = "lbResponse";
            this.lbResponse.Size = new System.Drawing.Size(90, 20);
            this.lbResponse.Text = "Response";
            this.txtResponse.Location = new System.Drawing.Point(333, 44);
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.Size = new System.Drawing.Size(120, 23);
            // 
            // buttons
            // 
            this.btnSave.Location = new System.Drawing.Point(560, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 27);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnRead.Location = new System.Drawing.Point(12, 78);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(110, 27);
            this.btnRead.Text = "Read";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            this.btnWrite.Location = new System.Drawing.Point(128, 78);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(110, 27);
            this.btnWrite.Text = "Write groups";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.btnReadScene.Location = new System.Drawing.Point(244, 78);
            this.btnReadScene.Name = "btnReadScene";
            this.btnReadScene.Size = new System.Drawing.Size(110, 27);
            this.btnReadScene.Text = "Read scenes";
            this.btnReadScene.Click += new System.EventHandler(this.btnReadScene_Click);
            this.btnWriteScene.Location = new System.Drawing.Point(360, 78);
            this.btnWriteScene.Name = "btnWriteScene";
            this.btnWriteScene.Size = new System.Drawing.Size(110, 27);
            this.btnWriteScene.Text = "Write scenes";
            this.btnWriteScene.Click += new System.EventHandler(this.btnWriteScene_Click);
            this.btnGroup.Location = new System.Drawing.Point(12, 111);
            this.btnGroup.Name = "btnGroup";
            this.btnGroup.Size = new System.Drawing.Size(110, 27);
            this.btnGroup.Text = "Groups";
            this.btnGroup.Click += new System.EventHandler(this.btnGroup_Click);
            this.btnLevel.Location = new System.Drawing.Point(128, 111);
            this.btnLevel.Name = "btnLevel";
            this.btnLevel.Size = new System.Drawing.Size(110, 27);
            this.btnLevel.Text = "Levels";
            this.btnLevel.Click += new System.EventHandler(this.btnLevel_Click);
            this.btnScene.Location = new System.Drawing.Point(244, 111);
            this.btnScene.Name = "btnScene";
            this.btnScene.Size = new System.Drawing.Size(110, 27);
            this.btnScene.Text = "Scenes";
            this.btnScene.Click += new System.EventHandler(this.btnScene_Click);
            this.btnReplace.Location = new System.Drawing.Point(360, 111);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(110, 27);
            this.btnReplace.Text = "Replace addresses";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            this.btnExit.Location = new System.Drawing.Point(560, 111);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(110, 27);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // dgvAddress
            // 
            this.dgvAddress.AllowUserToAddRows = false;
            this.dgvAddress.AllowUserToDeleteRows = false;
            this.dgvAddress.ReadOnly = true;
            this.dgvAddress.RowHeadersVisible = false;
            this.dgvAddress.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAddress.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clAddress, this.clMin, this.clMax, this.clPowerOn, this.clFailure, this.clGroup, this.clRemark});
            this.dgvAddress.Location = new System.Drawing.Point(12, 146);
            this.dgvAddress.Name = "dgvAddress";
            this.dgvAddress.Size = new System.Drawing.Size(658, 300);
            this.clAddress.HeaderText = "Address";
            this.clAddress.Name = "clAddress";
            this.clMin.HeaderText = "Min";
            this.clMin.Name = "clMin";
            this.clMax.HeaderText = "Max";
            this.clMax.Name = "clMax";
            this.clPowerOn.HeaderText = "Power on";
            this.clPowerOn.Name = "clPowerOn";
            this.clFailure.HeaderText = "Failure";
            this.clFailure.Name = "clFailure";
            this.clGroup.HeaderText = "Groups";
            this.clGroup.Name = "clGroup";
            this.clRemark.HeaderText = "Remark";
            this.clRemark.Name = "clRemark";
            this.clRemark.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // frmDALI
            // 
            this.ClientSize = new System.Drawing.Size(684, 458);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbAddress, this.txtAddress, this.lbRemark, this.txtRemark, this.lbRequest, this.txtRequest, this.lbResponse, this.txtResponse,
            this.btnSave, this.btnRead, this.btnWrite, this.btnReadScene, this.btnWriteScene, this.btnGroup, this.btnLevel, this.btnScene,
            this.btnReplace, this.btnExit, this.dgvAddress});
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmDALI";
            this.Text = "frmDALI";
            this.Load += new System.EventHandler(this.frmDALI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbRequest;
        private System.Windows.Forms.TextBox txtRequest;
        private System.Windows.Forms.Label lbResponse;
        private System.Windows.Forms.TextBox txtResponse;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnReadScene;
        private System.Windows.Forms.Button btnWriteScene;
        private System.Windows.Forms.Button btnGroup;
        private System.Windows.Forms.Button btnLevel;
        private System.Windows.Forms.Button btnScene;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridView dgvAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn clAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn clMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn clMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn clPowerOn;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFailure;
        private System.Windows.Forms.DataGridViewTextBoxColumn clGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn clRemark;
    }
}

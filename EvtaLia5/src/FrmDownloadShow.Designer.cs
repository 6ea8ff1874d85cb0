namespace EvtaLia._5
{
    partial class FrmDownloadShow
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
            this.lblProgressValue = new System.Windows.Forms.Label();
            this.probStatus = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.grpDownloadStatus = new System.Windows.Forms.GroupBox();
            this.lblDownloadResult = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.grpDownloadStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProgressValue
            // 
            this.lblProgressValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgressValue.AutoSize = true;
            this.lblProgressValue.Location = new System.Drawing.Point(400, 18);
            this.lblProgressValue.Name = "lblProgressValue";
            this.lblProgressValue.Size = new System.Drawing.Size(46, 18);
            this.lblProgressValue.TabIndex = 5;
            this.lblProgressValue.Text = "label2";
            // 
            // probStatus
            // 
            this.probStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.probStatus.Location = new System.Drawing.Point(15, 41);
            this.probStatus.Name = "probStatus";
            this.probStatus.Size = new System.Drawing.Size(426, 21);
            this.probStatus.TabIndex = 4;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(13, 21);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(88, 18);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Text = "下载进度：";
            // 
            // grpDownloadStatus
            // 
            this.grpDownloadStatus.Controls.Add(this.lblDownloadResult);
            this.grpDownloadStatus.Controls.Add(this.btnExit);
            this.grpDownloadStatus.Controls.Add(this.btnStop);
            this.grpDownloadStatus.Controls.Add(this.lblProgressValue);
            this.grpDownloadStatus.Controls.Add(this.lblProgress);
            this.grpDownloadStatus.Controls.Add(this.probStatus);
            this.grpDownloadStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDownloadStatus.Font = new System.Drawing.Font("Calibri", 10F);
            this.grpDownloadStatus.Location = new System.Drawing.Point(0, 0);
            this.grpDownloadStatus.Name = "grpDownloadStatus";
            this.grpDownloadStatus.Size = new System.Drawing.Size(455, 106);
            this.grpDownloadStatus.TabIndex = 6;
            this.grpDownloadStatus.TabStop = false;
            this.grpDownloadStatus.Text = "下载状态";
            // 
            // lblDownloadResult
            // 
            this.lblDownloadResult.AutoSize = true;
            this.lblDownloadResult.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDownloadResult.ForeColor = System.Drawing.Color.Red;
            this.lblDownloadResult.Location = new System.Drawing.Point(6, 74);
            this.lblDownloadResult.Name = "lblDownloadResult";
            this.lblDownloadResult.Size = new System.Drawing.Size(63, 14);
            this.lblDownloadResult.TabIndex = 8;
            this.lblDownloadResult.Text = "下载结果";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(366, 70);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "退    出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(183, 70);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(121, 25);
            this.btnStop.TabIndex = 6;
            this.btnStop.Text = "停止下载";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // FrmDownloadShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 106);
            this.Controls.Add(this.grpDownloadStatus);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDownloadShow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "下载管理";
            this.Load += new System.EventHandler(this.FrmDownloadShow_Load);
            this.grpDownloadStatus.ResumeLayout(false);
            this.grpDownloadStatus.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblProgressValue;
        private System.Windows.Forms.ProgressBar probStatus;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.GroupBox grpDownloadStatus;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblDownloadResult;
    }
}

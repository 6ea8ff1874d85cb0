/*
 * A WinForms dialog that shows a device firmware upgrade's progress and lets the user confirm when
 * it ends. Three callbacks (tmp_Progress, tmp_Finished, tmp_Failed) marshal onto the UI thread
 * with Invoke to update the label and progress bar. The finish and fail callbacks also append an
 * UpgradeLog entry to the matching device in ProjectStructTmp and reveal the confirm button.
 * Clicking that button after a success runs ReadDeviceVersion inside a loading dialog for
 * DeviceBasicTmp. Two flags set by that read become hint dialogs before the form closes.
 */
using CommonUserControl;
using DeviceCommon;
using SplashForm;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static DeviceCommon.CommonEnum;

namespace EvtaLia
{
    public class FrmOnlineUpgradeHint : AlphaForm
    {
        private string strPath;
        private string Upgradversion;
        /// <summary>
        /// 用来获取工程树 工程结构体
        /// </summary>
        private ProjectStruct ProjectStructTmp;
        /// <summary>
        /// 是否要设置需要升级的标志
        /// </summary>
        private bool isSetNeedUgradflag;
        private bool isNeedDecrypt;
        private string strMd5;
        private bool isNeedDownload;
        private string strDownloadURL;
        private bool isOTALocalUpgrade;

        public FrmOnlineUpgradeHint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the upgrade parameters in fields, then builds the controls.
        /// </summary>
        public FrmOnlineUpgradeHint(string version, string strpath, bool issetneedugradfalg, bool isneeddecrypt, string strmd5, bool isneeddownload, string strdownloadurl, bool isotaclocalupgrde)
        {
            Upgradversion = version;
            strPath = strpath;
            isSetNeedUgradflag = issetneedugradfalg;
            isNeedDecrypt = isneeddecrypt;
            strMd5 = strmd5;
            isNeedDownload = isneeddownload;
            strDownloadURL = strdownloadurl;
            isOTALocalUpgrade = isotaclocalupgrde;
            InitializeComponent();
        }

        private void FrmChooseUpgradeWay_Load(object sender, EventArgs e)
        {
            LoadControlsText.DisplayTextToFormWhenFirstShow(this);
            // Starts the label in the same "text...N%" format that tmp_Progress writes, so the
            // first update replaces "...0%" without a visible change of layout.
            lbProcess.Text = ControlCommonCscont.myLanguageList[2846].CurrentDisplay + "...0%";
        }

        /// <summary>
        /// 升级失败方法
        /// </summary>
        /// <param name="strhint"></param>
        /// <param name="strParam"></param>
        private void tmp_Failed(String strhint, String strParam)
        {
            try
            {
                // Invoke runs the delegate synchronously on the UI thread, since these callbacks
                // may arrive from another thread; any exception, such as one from a disposed form,
                // is only written to debug output.
                this.Invoke(new MethodInvoker(delegate ()
                {
                    // Finds the device by comparing its GUID string with strParam; when none
                    // matches, no log entry is added but the label and button still update.
                    DeviceBasic myDeviceBasicTmp = ProjectStructTmp.myDeviceList.Where<DeviceBasic>(P => (P.DeviceGuid.ToString() == strParam)).FirstOrDefault();
                    if (myDeviceBasicTmp != null)
                    {
                        UpgradeLog myUpgradeLogTmp = new UpgradeLog();
                        myUpgradeLogTmp.UpgradeDate = DateTime.Now;
                        // The log pairs the target version (UpgradeVersion) with the firmware
                        // version the device had before the upgrade.
                        myUpgradeLogTmp.UpgradedVersion = myDeviceBasicTmp.UpgradeVersion;
                        myUpgradeLogTmp.UpgradStatus = UpgradStatus.Fail;
                        myUpgradeLogTmp.VersionBeforeUpgrade = myDeviceBasicTmp.FirmwareVersion;
                        myDeviceBasicTmp.DeviceUpgradeLog.Add(myUpgradeLogTmp);
                    }
                    lbProcess.Text = ControlCommonCscont.myLanguageList[2845].CurrentDisplay;
                    // The button is hidden by the designer and appears only once the upgrade has
                    // ended, either way.
                    btnLocal.Visible = true;
                }));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// 升级完成方法
        /// </summary>
        /// <param name="percentFinished"></param>
        /// <param name="strParam"></param>
        private void tmp_Finished(int percentFinished, String strParam)
        {
            try
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    // Same lookup and log as the failure path, but recorded with Success status.
                    DeviceBasic myDeviceBasicTmp = ProjectStructTmp.myDeviceList.Where<DeviceBasic>(P => (P.DeviceGuid.ToString() == strParam)).FirstOrDefault();
                    if (myDeviceBasicTmp != null)
                    {
                        UpgradeLog myUpgradeLogTmp = new UpgradeLog();
                        myUpgradeLogTmp.UpgradeDate = DateTime.Now;
                        myUpgradeLogTmp.UpgradedVersion = myDeviceBasicTmp.UpgradeVersion;
                        myUpgradeLogTmp.UpgradStatus = UpgradStatus.Success;
                        myUpgradeLogTmp.VersionBeforeUpgrade = myDeviceBasicTmp.FirmwareVersion;
                        myDeviceBasicTmp.DeviceUpgradeLog.Add(myUpgradeLogTmp);

                    }
                    // btnLocal_Click compares the label against this same entry to tell a success
                    // from a failure, so both places must use the same text.
                    lbProcess.Text = ControlCommonCscont.myLanguageList[2844].CurrentDisplay;
                    btnLocal.Visible = true;
                }));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// 升级进度方法
        /// </summary>
        /// <param name="percentFinished"></param>
        /// <param name="strParam"></param>
        private void tmp_Progress(int percentFinished, String strParam)
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // For percentFinished 42 the label reads the in-progress text followed by
                    // "...42%", and the bar value becomes 42.
                    lbProcess.Text = ControlCommonCscont.myLanguageList[2846].CurrentDisplay + "..." + percentFinished.ToString() + "%";

                    myProcess.Value = percentFinished;
                }));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }
        }

        //升级过程中点击小叉退出
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Written by ReadDeviceVersion while the loading dialog runs and read after it closes;
        /// both are reset at the start of each click so an earlier result is not reused.
        /// </summary>
        bool isReadVersionTimeout = false;
        bool isReadActiveStatusTimeout = false;
        private void btnLocal_Click(object sender, EventArgs e)
        {
            // Only a successful upgrade triggers the device re-read; after a failure the click
            // just closes the form.
            if (lbProcess.Text == ControlCommonCscont.myLanguageList[2844].CurrentDisplay)
            {
                isReadVersionTimeout = false;
                isReadActiveStatusTimeout = false;
                DeviceBasic myDeviceBasicTmp = DeviceBasicTmp;
                FrmLoading readDeviceVersionform = new FrmLoading(myDeviceBasicTmp);
                readDeviceVersionform.TaskEventWithObject += new ControlCommonCscont.TaskDelegateWithobject(ReadDeviceVersion);
                // ShowDialog blocks until the loading form closes, so the flags are checked only
                // afterwards.
                readDeviceVersionform.ShowDialog(this);

                if (isReadVersionTimeout)
                {
                    FrmHint ReadFailHint = new FrmHint(ControlCommonCscont.myLanguageList[92].CurrentDisplay, DialogResult.OK);
                    ReadFailHint.ShowDialog(this);
                }

                if (isReadActiveStatusTimeout)
                {
                    FrmHint ActiveFailHint = new FrmHint(ControlCommonCscont.myLanguageList[2865].CurrentDisplay, DialogResult.OK);
                    ActiveFailHint.ShowDialog(this);
                }

            }
            Close();
        }

        /// <summary>
        /// Reads the firmware first and asks for the activation status only if that read succeeds,
        /// so at most one flag is set per run; an argument that is null or not a DeviceBasic leaves
        /// both flags false.
        /// </summary>
        void ReadDeviceVersion(Object obj, CustomTask CustomTaskTmp)
        {
            if ((obj != null) && (obj is DeviceBasic))
            {
                DeviceBasic myDevice = (DeviceBasic)obj;
                if (myDevice.ReadDeviceFireWare() == true)
                {
                    if (myDevice.GetDeviceFireActiveStatus() == true)
                    {
                    }
                    else
                    {
                        isReadActiveStatusTimeout = true;
                    }
                }
                else
                {
                    isReadVersionTimeout = true;
                }
            }
        }


        #region 窗体基础属性

        /// <summary>
        /// Disposes the designer components container before the base form's own cleanup.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOnlineUpgradeHint));
            this.lb1 = new System.Windows.Forms.Label();
            this.btnClose = new myCustonForm.CusImagePanel();
            this.btnLocal = new CommonUserControl.CustomButton();
            this.P1 = new System.Windows.Forms.Panel();
            this.userPaintPanel1 = new CommonUserControl.UserPaintPanel();
            this.lbProcess = new System.Windows.Forms.Label();
            this.myProcess = new CommonUserControl.CustomProgressWithRadian();
            this.ptbReadFail = new System.Windows.Forms.PictureBox();
            this.pnlTitle = new CommonUserControl.TitlePanle();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.P1.SuspendLayout();
            this.userPaintPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReadFail)).BeginInit();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layeredWnd
            // 
            this.m_layeredWnd.ClientSize = new System.Drawing.Size(410, 210);
            this.m_layeredWnd.Location = new System.Drawing.Point(19, 19);
            // 
            // lb1
            // 
            this.lb1.AutoSize = true;
            this.lb1.BackColor = System.Drawing.Color.Transparent;
            this.lb1.Location = new System.Drawing.Point(20, 7);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(46, 19);
            this.lb1.TabIndex = 2;
            this.lb1.Text = "Notes";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.isCloseButton = true;
            this.btnClose.Location = new System.Drawing.Point(342, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(38, 32);
            this.btnClose.TabIndex = 6;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnLocal
            // 
            this.btnLocal.BackColor = System.Drawing.Color.White;
            this.btnLocal.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnLocal.BorderVisiable = false;
            this.btnLocal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLocal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLocal.ForeColor = System.Drawing.Color.White;
            this.btnLocal.ImageAndTextDistance = 0;
            this.btnLocal.IRDeviceKeyID = 0;
            this.btnLocal.isDrawImageWhenMouseDown = true;
            this.btnLocal.isShowMouseEnterColor = true;
            this.btnLocal.Location = new System.Drawing.Point(286, 154);
            this.btnLocal.Name = "btnLocal";
            this.btnLocal.PathColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(133)))), ((int)(((byte)(255)))));
            this.btnLocal.Size = new System.Drawing.Size(100, 26);
            this.btnLocal.TabIndex = 8;
            this.btnLocal.Text = "Sure";
            this.btnLocal.UseVisualStyleBackColor = false;
            this.btnLocal.Visible = false;
            this.btnLocal.Click += new System.EventHandler(this.btnLocal_Click);
            // 
            // P1
            // 
            this.P1.BackColor = System.Drawing.Color.Transparent;
            this.P1.Controls.Add(this.userPaintPanel1);
            this.P1.Controls.Add(this.pnlTitle);
            this.P1.Controls.Add(this.btnLocal);
            this.P1.Controls.Add(this.picBack);
            this.P1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.P1.Location = new System.Drawing.Point(0, 0);
            this.P1.Name = "P1";
            this.P1.Size = new System.Drawing.Size(410, 210);
            this.P1.TabIndex = 9;
            // 
            // userPaintPanel1
            // 
            this.userPaintPanel1.BackColor = System.Drawing.Color.Transparent;
            this.userPaintPanel1.Controls.Add(this.lbProcess);
            this.userPaintPanel1.Controls.Add(this.myProcess);
            this.userPaintPanel1.Controls.Add(this.ptbReadFail);
            this.userPaintPanel1.Location = new System.Drawing.Point(29, 68);
            this.userPaintPanel1.Name = "userPaintPanel1";
            this.userPaintPanel1.Size = new System.Drawing.Size(343, 80);
            this.userPaintPanel1.TabIndex = 11;
            this.userPaintPanel1.Tag = "450:48:510:0:0";
            // 
            // lbProcess
            // 
            this.lbProcess.AutoSize = true;
            this.lbProcess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lbProcess.Location = new System.Drawing.Point(9, 11);
            this.lbProcess.Name = "lbProcess";
            this.lbProcess.Size = new System.Drawing.Size(0, 19);
            this.lbProcess.TabIndex = 48;
            // 
            // myProcess
            // 
            this.myProcess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.myProcess.isMarqueeType = false;
            this.myProcess.isShowProcessValue = false;
            this.myProcess.Location = new System.Drawing.Point(13, 45);
            this.myProcess.MarqueeReduceValue = 0;
            this.myProcess.Name = "myProcess";
            this.myProcess.ProgressColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            this.myProcess.Size = new System.Drawing.Size(302, 20);
            this.myProcess.TabIndex = 47;
            this.myProcess.Tag = "250:20:12:14:0";
            this.myProcess.Value = 0;
            // 
            // ptbReadFail
            // 
            this.ptbReadFail.Image = ((System.Drawing.Image)(resources.GetObject("ptbReadFail.Image")));
            this.ptbReadFail.Location = new System.Drawing.Point(602, 29);
            this.ptbReadFail.Name = "ptbReadFail";
            this.ptbReadFail.Size = new System.Drawing.Size(18, 18);
            this.ptbReadFail.TabIndex = 85;
            this.ptbReadFail.TabStop = false;
            this.ptbReadFail.Tag = "18:18:602:29:0";
            this.ptbReadFail.Visible = false;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle.BackgroundImage")));
            this.pnlTitle.Controls.Add(this.btnClose);
            this.pnlTitle.Controls.Add(this.lb1);
            this.pnlTitle.Location = new System.Drawing.Point(15, 15);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.PathColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(244)))));
            this.pnlTitle.Size = new System.Drawing.Size(380, 32);
            this.pnlTitle.TabIndex = 9;
            // 
            // picBack
            // 
            this.picBack.Location = new System.Drawing.Point(15, 47);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(380, 140);
            this.picBack.TabIndex = 10;
            this.picBack.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Bin files (*.bin)|*.bin";
            // 
            // FrmOnlineUpgradeHint
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(224)))));
            this.BlendedBackground = ((System.Drawing.Bitmap)(resources.GetObject("$this.BlendedBackground")));
            this.ClientSize = new System.Drawing.Size(410, 210);
            this.Controls.Add(this.P1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.Name = "FrmOnlineUpgradeHint";
            this.ShowInTaskbar = false;
            this.Text = "FrmChooseUpgradeWay";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(224)))));
            this.Load += new System.EventHandler(this.FrmChooseUpgradeWay_Load);
            this.P1.ResumeLayout(false);
            this.userPaintPanel1.ResumeLayout(false);
            this.userPaintPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbReadFail)).EndInit();
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        #region 组件变量

        private System.Windows.Forms.Label lb1;
        private myCustonForm.CusImagePanel btnClose;
        private CommonUserControl.CustomButton btnLocal;
        private System.Windows.Forms.Panel P1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private CommonUserControl.TitlePanle pnlTitle;
        private System.Windows.Forms.PictureBox picBack;
        public CommonUserControl.UserPaintPanel userPaintPanel1;
        private System.Windows.Forms.Label lbProcess;
        private CommonUserControl.CustomProgressWithRadian myProcess;
        
        private System.Windows.Forms.PictureBox ptbReadFail;
        
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 要升级的设备
        /// </summary>
        private DeviceBasic DeviceBasicTmp;
        #endregion
    }
}

/*
 * Runs one device transfer while showing its progress, a result label, and Stop and Exit buttons.
 * The constructor sets isCustom and an operation code in DownOrUpload, and some overloads load
 * localized captions from the FrmDownloadShow ini section. When isCustom is true, Load clears the
 * shared PublicVariable success, fail and cancel flags and starts
 * PublicVariable.calculationWorker. Its DoWork dispatches on DownOrUpload to a DALI, memory or IR
 * routine, and each routine reports back through those flags. DL_DownloadResult then reads the
 * flags and picks the result text. Otherwise Load starts a KnxFalconCommunicate download, whose
 * own progress and result events drive the same controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using KnxCommunication;

namespace EvtaLia._5
{
    public partial class FrmDownloadShow : Form
    {
        /// <summary>
        /// Passed to the memory, KNX and IR routines. The DALI-only overload leaves it null.
        /// </summary>
        private string dstAddress;
        /// <summary>
        /// Created only on the non-custom path, by DownloadInfoToDevice. btnStop uses it when
        /// isCustom is false.
        /// </summary>
        private IKnxCommunicate knx;
        private byte[] data;
        private List<PicInfo> picInfos;
        /// <summary>
        /// When this is set, Stop and the result handler call DL.StopDownload. A failure or cancel
        /// in the 0/2/4/6/8 group also clears DL.addressinfo.
        /// </summary>
        private DALI DL;
        /// <summary>
        /// Operation code. 0-3, 8 and 9 are DALI calls; 4-7 and 11 go through the memory routine;
        /// 12 reads the IR version.
        /// </summary>
        private byte DownOrUpload = 0;
        /// <summary>
        /// Also carries bytType for code 11.
        /// </summary>
        private int ButtonCount = 0;
        /// <summary>
        /// Serves codes 4-7 and 11, and is stopped by btnStop for those codes.
        /// </summary>
        private MemorryReadAndWrite myMemorryReadAndWrite = new MemorryReadAndWrite();
        /// <summary>
        /// Listener used only by code 12.
        /// </summary>
        private myConnectionlessClass myListentemp = new myConnectionlessClass();
        /// <summary>
        /// When true, work runs on the shared background worker and reports through PublicVariable
        /// flags. When false, it runs through KnxFalconCommunicate events.
        /// </summary>
        private bool isCustom = false;
        /// <summary>
        /// Ini section from which every caption and result text is read.
        /// </summary>
        private string strSection = "FrmDownloadShow";
        string strPath = null;
        /// <summary>
        /// Passed on only for code 7.
        /// </summary>
        bool isDownloadFromClound = false;

        /// <summary>
        /// Sets no ini captions. It hides the progress labels and switches the bar to marquee,
        /// since no percentage is shown.
        /// </summary>
        public FrmDownloadShow(string dstAddress,byte downorupload)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            DownOrUpload = downorupload;
            isCustom = true;
            this.lblProgress.Visible = false;
            this.lblDownloadResult.Visible = false;
            this.lblProgressValue.Visible = false;
            this.probStatus.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Codes 4 and 6 get captions 00003-00005; code 5 gets 00006-00008; other codes keep the
        /// designer text.
        /// </summary>
        public FrmDownloadShow(string dstAddress, int buttoncount, byte downorupload)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            ButtonCount = buttoncount;
            DownOrUpload = downorupload;
            isCustom = true;
            if (DownOrUpload == 4 || DownOrUpload == 6)
            {
                grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00003");
                this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00004");
                btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00005");
            }
            else
                if (DownOrUpload == 5)
                {
                    grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00006");
                    this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00007");
                    btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00008");
                }
        }

        /// <summary>
        /// For code 7 only, loads captions 00015-00017. The cloud flag defaults to false.
        /// </summary>
        public FrmDownloadShow(string dstAddress, byte downorupload, string strpath, bool isdownloadfromclound=false)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            DownOrUpload = downorupload;
            strPath = strpath;
            isDownloadFromClound = isdownloadfromclound;
            isCustom = true;
            if (DownOrUpload == 7)
            {
                grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00015");
                this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00016");
                btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00017");
            }
        }

        /// <summary>
        /// Stores bytType in ButtonCount so code 11 can pass it to the memory routine together with
        /// the path.
        /// </summary>
        public FrmDownloadShow(string dstAddress, byte downorupload, byte bytType, string strpath)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            DownOrUpload = downorupload;
            strPath = strpath;
            ButtonCount = bytType;
            isCustom = true;
            if (DownOrUpload == 11)
            {
                grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00015");
                this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00016");
                btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00017");
            }
        }

        /// <summary>
        /// The only overload that sets isCustom false. Load then uses the KNX path with data and
        /// picInfos, and DownOrUpload is left at 0.
        /// </summary>
        public FrmDownloadShow(string dstAddress, byte[] data, List<PicInfo> picInfo)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            this.data = data;
            this.picInfos = picInfo;
            isCustom = false;
        }

        /// <summary>
        /// Codes 0 and 2 get captions 00003-00005; codes 1 and 3 get 00006-00008.
        /// </summary>
        public FrmDownloadShow(string dstAddress, byte[] data, DALI dl, byte downorupload)
        {
            InitializeComponent();
            this.dstAddress = dstAddress;
            this.data = data;
            this.DL = dl;
            DownOrUpload = downorupload;
            isCustom = true;
            if (DownOrUpload == 0 || DownOrUpload == 2)
            {
                grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00003");
                this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00004");
                btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00005");
            }
            else
                if (DownOrUpload == 1 || DownOrUpload == 3)
                {
                    grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00006");
                    this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00007");
                    btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00008");
                }
        }

        /// <summary>
        /// Has no destination address. Codes 8 and 9 work only through DL.
        /// </summary>
        public FrmDownloadShow(byte downorupload, DALI dl)
        {
            InitializeComponent();
            isCustom = true;
            this.DL = dl;
            DownOrUpload = downorupload;
            if (DownOrUpload == 8)
            {
                grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00003");
                this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00004");
                btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00005");
            }
            else
                if (DownOrUpload == 9)
                {
                    grpDownloadStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00006");
                    this.lblProgress.Text = PublicVariable.iniOthers.ReadValue(strSection, "00007");
                    btnStop.Text = PublicVariable.iniOthers.ReadValue(strSection, "00008");
                }
        }

        /// <summary>
        /// DoWork handler. Each listed branch sets DownLoadSuccee when its routine returns true. On
        /// false it sets DownLoadFail only if DownLoadCancel is not already set, so a cancelled run
        /// is not reported as an error. Codes 10, 12 and any unlisted code set none of the three
        /// flags.
        /// </summary>
        void DL_DownloadInfoToDevice(object sender, DoWorkEventArgs e)
        {
            if (DownOrUpload == 0)
            {
                if (DL.readAddressInfoAsUSB())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 1)
            {
                if (DL.DownInfotoDALIasUSB())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 2)
            {
                if (DL.DownloadSceneInfo())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 3)
            {
                if (DL.WriteSceneInfo())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 4 || DownOrUpload == 5 || DownOrUpload == 6)
            {
                // Codes 4, 5 and 6 share the overload that takes ButtonCount.
                if (myMemorryReadAndWrite.Run(dstAddress, DownOrUpload, ButtonCount))
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 7)
            {
                // Code 7 passes the file path and the cloud flag.
                if (myMemorryReadAndWrite.Run(dstAddress, DownOrUpload, strPath, isDownloadFromClound))
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 11)
            {
                // Code 11 passes ButtonCount (bytType) and the path, with the last argument fixed
                // at false.
                if (myMemorryReadAndWrite.Run(dstAddress, DownOrUpload, ButtonCount, strPath, false))
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 8)
            {
                if (DL.DownLoadSceneLevelAndColorTemperature())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 9)
            {
                if (DL.UploadSceneLevelAndColorTemperature())
                    PublicVariable.DownLoadSuccee = true;
                else
                    if (!PublicVariable.DownLoadCancel)
                        PublicVariable.DownLoadFail = true;
            }
            else if (DownOrUpload == 12)//读IR版本号
            {
                // Reports through PublicVariable.isReadIRACCVersionSucccess rather than the
                // download flags.
                ReadIRACCVersion(dstAddress);
            }

        }

        /// <summary>
        /// Clears the success flag, then writes a 12-byte buffer at a fixed memory address and
        /// requests a 12-byte read back. It then polls until something else sets the success flag
        /// or PublicFunction.Compare between now and the start exceeds 5000. Exceptions are
        /// swallowed.
        /// </summary>
        private void ReadIRACCVersion(string strAddress)
        {
            try
            {
                PublicVariable.isReadIRACCVersionSucccess = false;
                myListentemp.Run(strAddress);
                int address = 0xFFFA;
                Byte[] data = new Byte[12];//读IR版本号
                data[0] = 0x02;
                myListentemp.WriteMemory(address, data);//读IR版本号
                // Pauses through PublicFunction.TimeBetwnNext between the write and the read
                // request.
                PublicFunction.TimeBetwnNext(10000);
                myListentemp.ReadMemory(12, address);
                myListentemp.isReadIRACCVersion = true;
                DateTime shijian1 = DateTime.Now;
                DateTime shijian2 = DateTime.Now;
                while (PublicVariable.isReadIRACCVersionSucccess ==false)
                {
                    shijian2 = DateTime.Now;
                    if (PublicFunction.Compare(shijian2, shijian1) > 5000)
                    {
                        break;
                    }
                }
            }
            catch
            { }
            // Runs after both normal completion and a swallowed exception, so the listener is
            // always stopped.
            myListentemp.stopReceive();
        }

        /// <summary>
        /// Non-custom path. The value from GetDeviceTypeByAddress is passed as the device argument
        /// and also used to look up the start address. picInfos travels with the data.
        /// </summary>
        private void DownloadInfoToDevice(byte[] data)
        {
            knx = new KnxFalconCommunicate();
            knx.ProgressChanged += new ProgressChangedHander(knx_ProgressChanged);
            knx.DownloadResult += new DownloadResultHander(knx_DownloadResult);
            knx.IsSendReset = true;
            int physaddress = 0;
            physaddress = DeviceInfo.GetDeviceTypeByAddress(dstAddress);
            int startaddress = DeviceInfo.GetStartAddressForAddress(physaddress);
            knx.DownloadInfoToDevice(0, dstAddress, data, null, 0x0E57, startaddress, physaddress, picInfos);
        }

        /// <summary>
        /// RunWorkerCompleted handler, run on the UI thread. The flags are checked in order:
        /// success, then fail, then cancel. Within each outcome the codes fall into three text
        /// groups: 0/2/4/6/8, 1/3/5/9 and 7/11.
        /// </summary>
        private void DL_DownloadResult(object sender, RunWorkerCompletedEventArgs e)
        {
            if (PublicVariable.DownLoadSuccee)
            {
                probStatus.Value = 100;
                lblProgressValue.Text = "100%100";
                if (DownOrUpload == 0 || DownOrUpload == 2 || DownOrUpload == 4 || DownOrUpload == 6 || DownOrUpload == 8)
                {
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00010");
                }
                else if (DownOrUpload == 1 || DownOrUpload == 3 || DownOrUpload == 5 || DownOrUpload == 9)
                {
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00013");
                }
                else if ((DownOrUpload == 7) || (DownOrUpload == 11))
                {
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00019");
                }
                // Only success closes the form without user action.
                Close();
            }
            else if (PublicVariable.DownLoadFail)
            {
                if (DownOrUpload == 0 || DownOrUpload == 2 || DownOrUpload == 4 || DownOrUpload == 6 || DownOrUpload == 8)
                {
                    if (DL != null)
                        DL.addressinfo.Clear();
                    // The error box is modal, so the form closes only after the user dismisses it.
                    DialogResult re = MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00009"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00009");
                }
                else if (DownOrUpload == 1 || DownOrUpload == 3 || DownOrUpload == 5 || DownOrUpload == 9)
                {
                    DialogResult re = MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00012"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00012");
                }
                else if ((DownOrUpload == 7) || (DownOrUpload == 11))
                {
                    DialogResult re = MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00018"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00018");
                }
            }
            else if (PublicVariable.DownLoadCancel)
            {
                if (DownOrUpload == 0 || DownOrUpload == 2 || DownOrUpload == 4 || DownOrUpload == 6 || DownOrUpload == 8)
                {
                    if (DL != null)
                        DL.addressinfo.Clear();
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00011");
                }
                else if (DownOrUpload == 1 || DownOrUpload == 3 || DownOrUpload == 5 || DownOrUpload == 9)
                {
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "000014");
                }
                else if ((DownOrUpload == 7) || (DownOrUpload == 11))
                {
                    lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00020");
                }
            }
            else
            {
                // Code 12 sets none of the three flags, so its result is decided here from
                // isReadIRACCVersionSucccess. It reuses the success text 00010 and the failure
                // text 00009.
                if (DownOrUpload == 12)
                {
                    this.lblDownloadResult.Visible = true;
                    if(PublicVariable.isReadIRACCVersionSucccess)
                    {
                        this.lblDownloadResult.Text = this.lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00010");
                    }
                    else
                    {
                        this.lblDownloadResult.Text = this.lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00009");
                    }
                }
            }
            // These steps run for every outcome: the DALI transfer is stopped, the result is
            // shown, Exit is enabled and Stop is disabled.
            if (DL != null)
                DL.StopDownload();
            lblDownloadResult.Visible = true;
            btnExit.Enabled = true;
            btnStop.Enabled = false;
        }

        /// <summary>
        /// KNX path result. Only Error shows a message box. No outcome closes the form; the user
        /// leaves through Exit.
        /// </summary>
        void knx_DownloadResult(DownloadResultEventArgs e)
        {
            if (e.Result == CompleteStatus.Error)
            {
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00000"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
            }
            else if (e.Result == CompleteStatus.Success)
            {
                this.lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");//"下载成功！！";
            }
            else if (e.Result == CompleteStatus.Cancel)
            {
                lblDownloadResult.Text = PublicVariable.iniOthers.ReadValue(strSection, "00002");
            }
            lblDownloadResult.Visible = true;
            btnExit.Enabled = true;
            btnStop.Enabled = false;
        }

        /// <summary>
        /// Assigning ProgressBar.Value throws outside Minimum to Maximum, which default to 0-100. A
        /// report of 42 shows "42%100".
        /// </summary>
        void DL_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            probStatus.Value = e.ProgressPercentage;
            lblProgressValue.Text = probStatus.Value.ToString()+"%100";
        }

        /// <summary>
        /// Same display as DL_ProgressChanged, using CurValue from the KNX library.
        /// </summary>
        void knx_ProgressChanged(KnxCommunication.ProgressChangedEventArgs e)
        {
            probStatus.Value = e.CurValue;
            lblProgressValue.Text = probStatus.Value.ToString() + "%100";
        }

        /// <summary>
        /// Routes the stop to whichever engine is running. Exit is enabled right away, even before
        /// the worker finishes.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (isCustom)
            {
                // DL is tested first, so any operation that has a DALI object stops through it
                // whatever its code.
                if (DL != null)
                    DL.StopDownload();
                else if((DownOrUpload==4)||(DownOrUpload == 5)||(DownOrUpload == 6)||(DownOrUpload == 7)||(DownOrUpload == 11))
                {
                    myMemorryReadAndWrite.stopDownLoad();
                }
                else if(DownOrUpload==12)
                {
                    myListentemp.stopReceive();
                }
            }
            else
            {
                // Safe to reach only after Load has run DownloadInfoToDevice, which is what
                // creates knx.
                knx.StopDownload();
            }
            btnExit.Enabled = true;
        }

        /// <summary>
        /// Exit stays disabled until a result or a stop arrives.
        /// </summary>
        private void FrmDownloadShow_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
            lblDownloadResult.Visible = false;
            lblProgressValue.Text = "";
            btnExit.Enabled = false;
            if (isCustom)
            {
                // The flags are shared statics. Without this reset, values left from an earlier
                // run would decide the result text.
                PublicVariable.DownLoadCancel = false;
                PublicVariable.DownLoadFail = false;
                PublicVariable.DownLoadSuccee = false;
                // The worker replaces any earlier instance held in
                // PublicVariable.calculationWorker.
                PublicVariable.calculationWorker = new BackgroundWorker();
                PublicVariable.calculationWorker.DoWork += new DoWorkEventHandler(DL_DownloadInfoToDevice);
                PublicVariable.calculationWorker.ProgressChanged += new ProgressChangedEventHandler(DL_ProgressChanged);
                PublicVariable.calculationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DL_DownloadResult);
                PublicVariable.calculationWorker.WorkerReportsProgress = true;
                PublicVariable.calculationWorker.WorkerSupportsCancellation = true;
                PublicVariable.calculationWorker.RunWorkerAsync();
            }
            else
            {
                DownloadInfoToDevice(data);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

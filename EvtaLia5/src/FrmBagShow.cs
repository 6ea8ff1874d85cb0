/*
 * Exports rows of a picture grid into one saved bag while showing a borderless marquee bar. Load
 * starts a BackgroundWorker. Its DoWork picks a row layout from type, posts progress 0 to ask for
 * a bag index, and blocks on resetEvent. On the UI thread, the ProgressChanged handler shows
 * FrmInputBagName, stores the chosen index in bagIndex and sets the event. The worker then either
 * stops with BagResult 2 or builds PicInfo objects and saves them with
 * DeviceInfo.BagPictureToDatabase. RunWorkerCompleted marks an unhandled exception as BagResult 1
 * and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace EvtaLia._5
{
    public partial class FrmBagShow : Form
    {
        /// <summary>
        /// Selects the row layout DoWork reads. 0 reads every row, columns 1-4. 1 reads columns 1-5
        /// and decodes a position. 2 reads only the rows in rowsIndex, columns 1-7. Any other value
        /// runs no branch, so BagResult stays 0.
        /// </summary>
        private int type;
        /// <summary>
        /// Read only when type is 1. A value of 0 limits the export to rows selected in the grid;
        /// any other value takes every row.
        /// </summary>
        private int selectType;
        /// <summary>
        /// The UI-thread progress handler writes this before it signals resetEvent. The worker
        /// reads it only after WaitOne returns, and a value of 0 or less stops the export with
        /// BagResult 2.
        /// </summary>
        private int bagIndex = 0;
        /// <summary>
        /// Grid row numbers used when type is 2. If the form was built without this list it is
        /// null, and the foreach throws, which RunWorkerCompleted turns into BagResult 1.
        /// </summary>
        private List<int> rowsIndex;
        private DataGridView dgvPicList;
        /// <summary>
        /// Created unsignalled, so the worker waits at WaitOne until the bag-name dialog has closed
        /// and called Set. Each Set releases one wait.
        /// </summary>
        private AutoResetEvent resetEvent;
        private BackgroundWorker calculationWorkerBag;
        /// <summary>
        /// The caller reads this after the dialog closes: 0 means saved, 1 means an exception while
        /// building or saving, and 2 means no bag index was entered, so nothing was
        /// written.
        /// </summary>
        public int BagResult = 0;
        /// <summary>
        /// With type 0, these three values are copied into every PicInfo, and ButtonModeStr also
        /// starts each Remark.
        /// </summary>
        private string modeStr;
        private string buttonIDStr;
        private string ButtonModeStr;

        /// <summary>
        /// Every other overload chains here.
        /// </summary>
        public FrmBagShow(int type, DataGridView dgvPicList)
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.None;
            this.type = type;
            this.dgvPicList = dgvPicList;
        }

        /// <summary>
        /// Adds the selection filter read by the type 1 branch.
        /// </summary>
        public FrmBagShow(int type, DataGridView dgvPicList, int selectType)
            : this(type, dgvPicList)
        {
            this.selectType = selectType;
        }

        /// <summary>
        /// Supplies the row numbers read by the type 2 branch.
        /// </summary>
        public FrmBagShow(int type, DataGridView dgvPicList, List<int> rowsIndex)
            : this(type, dgvPicList)
        {
            this.rowsIndex = rowsIndex;
        }

        /// <summary>
        /// Supplies the mode and button values stamped on each picture when type is 0.
        /// </summary>
        public FrmBagShow(int type, DataGridView dgvPicList, string modeStr, string buttonIDStr, string buttonModeStr)
            : this(type, dgvPicList)
        {
            this.modeStr = modeStr;
            this.buttonIDStr = buttonIDStr;
            this.ButtonModeStr = buttonModeStr;
        }

        /// <summary>
        /// The worker is created and started on the UI thread. As a result, its ProgressChanged and
        /// RunWorkerCompleted handlers run there and can show a dialog and close the form.
        /// </summary>
        private void FrmBagShow_Load(object sender, EventArgs e)
        {
            resetEvent = new AutoResetEvent(false);
            calculationWorkerBag = new BackgroundWorker();
            calculationWorkerBag.DoWork += new DoWorkEventHandler(calculationWorkerBag_DoWork);
            calculationWorkerBag.ProgressChanged += new ProgressChangedEventHandler(calculationWorkerBag_ProgressChanged);
            calculationWorkerBag.WorkerReportsProgress = true;
            calculationWorkerBag.RunWorkerCompleted += new RunWorkerCompletedEventHandler(calculationWorkerBag_RunWorkerCompleted);
            calculationWorkerBag.RunWorkerAsync();
        }

        /// <summary>
        /// Each branch asks for the bag index through ReportProgress(0) and the wait on resetEvent.
        /// Types 0 and 2 ask before reading the grid, while type 1 reads the grid first.
        /// </summary>
        void calculationWorkerBag_DoWork(object sender, DoWorkEventArgs e)
        {
            if (type == 0)
            {
                // Progress 0 is a request for a bag index, not a percentage.
                calculationWorkerBag.ReportProgress(0);
                resetEvent.WaitOne();
                if (bagIndex <= 0)
                {
                    BagResult = 2;
                    return;
                }

                List<PicInfo> picInfos = new List<PicInfo>();
                // A null cell makes Value.ToString throw. Branches 0 and 2 have no catch, so the
                // exception reaches RunWorkerCompleted as e.Error.
                for (int i = 0; i < dgvPicList.RowCount; i++)
                {
                    PicInfo picInfo = new PicInfo();
                    picInfo.ModeStr = modeStr;
                    picInfo.ButtonIDStr = buttonIDStr;
                    picInfo.ButtonModeStr = ButtonModeStr;
                    picInfo.ButtonStatus = dgvPicList[1, i].Value.ToString();
                    picInfo.ImgSizeStr = dgvPicList[2, i].Value.ToString();
                    picInfo.Img = (Image)dgvPicList[3, i].Value;
                    picInfo.ImagPosition = Convert.ToInt32(dgvPicList[4, i].Value);
                    // For example, ButtonModeStr "A" and status "On" give the Remark "A_On".
                    picInfo.Remark = ButtonModeStr + "_" + picInfo.ButtonStatus;
                    picInfos.Add(picInfo);
                }
                DeviceInfo.BagPictureToDatabase(bagIndex, picInfos.ToArray());

                BagResult = 0;
            }
            else if (type == 1)
            {
                // This is the only branch that catches its own exceptions, so failures while
                // reading or saving set BagResult 1 here.
                try
                {
                    List<PicInfo> picInfos = new List<PicInfo>();
                    for (int i = 0; i < dgvPicList.RowCount; i++)
                    {
                        // With selectType 0, rows the user has not selected are skipped.
                        if (selectType == 0 && !this.dgvPicList.Rows[i].Selected)
                        {
                            continue;
                        }
                        PicInfo picInfo = new PicInfo();
                        int position = Convert.ToInt32(dgvPicList[1, i].Value);
                        if (position < 1000)
                        {
                            picInfo.ImagPosition = position;
                            picInfo.Mode = 0;
                            picInfo.ButtonID = 0;
                            picInfo.ButtonModeStr = dgvPicList[2, i].Value.ToString();
                        }
                        else if (position >= 1000 && position < 5000)
                        {
                            picInfo.Mode = 1;
                            // A position from 1000 to 4999 is split. For example, 1234 gives
                            // ButtonID (1234-1000)/100 = 2 and ImagPosition 1234-200 = 1034.
                            // Positions below 1000, negatives included, are kept as they are.
                            picInfo.ButtonID = (position - 1000) / 100;
                            picInfo.ImagPosition = position - picInfo.ButtonID * 100;
                            picInfo.ButtonModeStr = dgvPicList[2, i].Value.ToString();
                        }
                        else
                        {
                            // For positions of 5000 and up, column 2 is not read and ButtonMode is
                            // set to 0.
                            picInfo.Mode = 0;
                            picInfo.ImagPosition = position;
                            picInfo.ButtonID = 0;
                            picInfo.ButtonMode = 0;
                        }
                        picInfo.ImgSizeStr = dgvPicList[3, i].Value.ToString();
                        picInfo.Img = (Image)dgvPicList[4, i].Value;
                        picInfo.Remark = dgvPicList[5, i].Value.ToString();
                        picInfos.Add(picInfo);
                    }

                    // The grid is read before the prompt, so a bad cell ends this branch before
                    // the dialog ever appears.
                    calculationWorkerBag.ReportProgress(0);
                    resetEvent.WaitOne();
                    if (bagIndex <= 0)
                    {
                        BagResult = 2;
                        return;
                    }
                    DeviceInfo.BagPictureToDatabase(bagIndex, picInfos.ToArray());
                    BagResult = 0;
                }
                catch
                {
                    BagResult = 1;
                }
            }
            else if (type == 2)
            {
                calculationWorkerBag.ReportProgress(0);
                resetEvent.WaitOne();
                if (bagIndex <= 0)
                {
                    BagResult = 2;
                    return;
                }

                List<PicInfo> picInfos = new List<PicInfo>();
                // Pictures are added in the order of rowsIndex.
                foreach (int index in rowsIndex)
                {
                    PicInfo picInfo=new PicInfo();
                    picInfo.ModeStr = dgvPicList[1, index].Value.ToString();
                    // For Mode 20 rows, columns 2 and 3 hold slash-separated fields. For example,
                    // "3/5/L" gives page "3", button "5", side "L". Fewer parts throw
                    // IndexOutOfRangeException, which ends with BagResult 1.
                    if (picInfo.Mode == 20)
                    {
                        string strPage = dgvPicList[2, index].Value.ToString();
                        string strBut = dgvPicList[3, index].Value.ToString();
                        picInfo.PageIDStr = strPage.Split('/')[0].ToString();
                        picInfo.ButtonIDStr = strPage.Split('/')[1].ToString();
                        picInfo.LeftorRightStr = strPage.Split('/')[2].ToString();
                        picInfo.ButtonModeStr = strBut.Split('/')[0].ToString();
                        picInfo.SingleorCombinStr = strBut.Split('/')[1].ToString();
                    }
                    else
                    {
                        picInfo.ButtonIDStr = dgvPicList[2, index].Value.ToString();
                        picInfo.ButtonModeStr = dgvPicList[3, index].Value.ToString();
                    }
                    picInfo.ButtonStatus =dgvPicList[4, index].Value.ToString();
                    picInfo.ImgSizeStr = dgvPicList[5, index].Value.ToString();
                    picInfo.Img = (Image)dgvPicList[6, index].Value;
                    picInfo.ImagPosition = Convert.ToInt32(dgvPicList[7, index].Value);
                    // Built from the raw column 3 and 4 text, so for Mode 20 rows it holds the
                    // whole slash-separated string.
                    picInfo.Remark = dgvPicList[3, index].Value.ToString() + "_" + dgvPicList[4, index].Value.ToString();
                    picInfos.Add(picInfo); 
                }
                DeviceInfo.BagPictureToDatabase(bagIndex, picInfos.ToArray());
                BagResult = 0;
            }
        }

        /// <summary>
        /// Only progress value 0 is handled; it is the worker's request for a bag index.
        /// </summary>
        void calculationWorkerBag_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                // Shown modally on the UI thread while the worker waits. Index is read after the
                // dialog closes.
                FrmInputBagName frmInputBagname = new FrmInputBagName("", 0, 0);
                frmInputBagname.ShowDialog();
                bagIndex = frmInputBagname.Index;
                // Must follow the assignment, so the worker sees the chosen index once it is
                // released.
                resetEvent.Set();
            }
        }

        void calculationWorkerBag_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is set when DoWork threw. That happens only for types 0 and 2 or a null
            // rowsIndex, since type 1 catches its own errors.
            if (e.Error != null)
            {
                BagResult = 1;
            }
            // The form closes on every outcome, so the caller relies on BagResult.
            this.Close();
        }
    }
}

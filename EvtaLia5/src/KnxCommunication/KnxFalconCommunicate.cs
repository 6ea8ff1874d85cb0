/*
 * Downloads a byte payload into a device's memory through Falcon COM objects, or, for one device
 * type, a list of pictures. The work runs on a BackgroundWorker so the caller is not blocked.
 * DownloadInfoToDevice packs its arguments into a DownloadParams and Run starts the worker. DoWork
 * first opens a probe connection to read the supported APDU length, then opens the working
 * connection, checks a device signature for some types, writes space-separated decimal frames to
 * one start address, and resets the device once every frame is sent. Progress and the outcome come
 * back through the worker's events and are raised again as ProgressChanged and DownloadResult. The
 * memory-access and device fields are shared by DoWork, CloseConnection and StopDownload, and the
 * static strInterface and the global IsDownloadReturn flag affect every instance.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.OleDb;
using System.ComponentModel;
using SplashForm;
using System.Runtime.InteropServices.ComTypes;
using EvtaLia._5;
using EIBA.Interop.Falcon;

namespace KnxCommunication
{
    /// <summary>
    /// Each instance owns one BackgroundWorker and one set of COM references, so an instance runs
    /// one download at a time. Several instances still share the static fields below, such as the
    /// interface name, and the global stop flag in GlobalClass.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 与Falcon连接进行通讯
    /// </summary>
    public class KnxFalconCommunicate : IKnxCommunicate
    {
        /// <summary>
        /// 获取、设置发送ACK块的间隔数
        /// </summary>
        public static int AckIndex = 20;
        /// <summary>
        /// When this is empty or null, the default Falcon connection is used. Otherwise it must
        /// match a connection name exactly, and the default is used if no name matches.
        /// </summary>
        public static string strInterface = "";
        public static bool isChangeName = false;
        /// <summary>
        /// 发送RESET块开关
        /// </summary>
        public bool IsSendReset
        {
            get { return isSendReset; }
            set { isSendReset = value; }
        }
        /// <summary>
        /// 当前操作名称
        /// </summary>
        public static string ActrulName="";

        /// <summary>
        /// This value is copied into each DownloadParams when a download starts, so changing it
        /// later does not affect a run already started.
        /// </summary>
        private bool isSendReset = false;

        #region Falcon对象

        /// <summary>
        /// IMemoryAccess接口对象
        /// </summary>
        private IMemoryAccess _ptrMemoryAccess = null;
        /// <summary>
        /// IMemoryAccess接口对象
        /// </summary>
        private IMemoryAccess _ptrMemoryAccess2 = null;

        /// <summary>
        /// DeviceClass对象
        /// </summary>
        private DeviceClass idevice = null;

        #endregion

        #region 事件接口

        /// <summary>
        /// 处理下载进度发送改变
        /// </summary>
        public event ProgressChangedHander ProgressChanged;
        /// <summary>
        /// 触发下载进度发送改变
        /// </summary>
        /// <param name="maxValue">进度最大值</param>
        /// <param name="curValue">当前进度值</param>
        /// <param name="obj">引用对象</param>
        private void OnWriteChange(int maxValue, int curValue, Object obj)
        {
            // This type has MaxValue, CurValue and SrcInfo, so it is this project's own
            // ProgressChangedEventArgs and not the System.ComponentModel type of the same name
            // that the worker handler receives. Only three fields are copied across; nothing else
            // from the worker's event reaches subscribers.
            ProgressChangedEventArgs e = new ProgressChangedEventArgs();
            e.MaxValue = maxValue;
            e.CurValue = curValue;
            // SrcInfo carries the worker's UserState, which is the frame text or hex slice that
            // DoWork passed with the report. Subscribers can show what was just written.
            e.SrcInfo = obj;
            // This throws if no handler is subscribed to ProgressChanged.
            ProgressChanged(e);
        }


        /// <summary>
        /// 处理下载结果
        /// </summary>
        public event DownloadResultHander DownloadResult;
        /// <summary>
        /// 触发下载结果
        /// </summary>
        /// <param name="value">下载结果</param>
        private void OnResult(CompleteStatus value)
        {
            // This is called from RunWorkerCompleted, so it runs once per download, after DoWork
            // has returned and after every progress report from that run.
            DownloadResultEventArgs e = new DownloadResultEventArgs();
            e.Result = value;
            // Info is always empty here, so subscribers can tell outcomes apart only by Result:
            // Success, Error or Cancel.
            e.Info = "";
            // Like ProgressChanged, DownloadResult must have a subscriber before a download
            // completes.
            DownloadResult(e);

        }


        #endregion

        /// <summary>
        /// 下载信息至设备
        /// </summary>
        /// <param name="srcAddress">源地址</param>
        /// <param name="dstAddress">目的地址</param>
        /// <param name="downloadData">下载数据</param>
        /// <param name="downloadIP">下载接口IP</param>
        /// <param name="downloadPort">下载接口端口号</param>
        public void DownloadInfoToDevice(int srcAddress, string dstAddress, byte[] downloadData, string downloadIP, int downloadPort, int startAddress,int deviceType,List<PicInfo> picInfos)
        {
            // All arguments reach the worker as one DownloadParams object. It is passed through
            // RunWorkerAsync and read back from DoWorkEventArgs.Argument, so the worker does not
            // read these values from this instance.
            DownloadParams downloadParam = new DownloadParams();
            downloadParam.SrcAddress = srcAddress;
            downloadParam.DstAddress = dstAddress;
            downloadParam.DownloadData = downloadData;
            downloadParam.DownloadIP = downloadIP;
            downloadParam.DownloadPort = downloadPort;
            // StartAddress is the device memory address that every Read and Write in DoWork uses.
            // The signature read, the file start frames, the data frames and the picture headers
            // all go to this same address.
            downloadParam.StartAddress = startAddress;
            // This copies the isSendReset field, so a change made later through IsSendReset
            // affects only the next call.
            downloadParam.IsSendReset = isSendReset;//<<新增用于发送重启
            // DeviceType decides three things in DoWork: whether a signature is checked, how long
            // each frame is, and which path is taken (pictures for type 8, a list of files for
            // types 6, 14 and 15, one block for the rest).
            downloadParam.DeviceType = deviceType;//<<新增用于判断下载方式
            // In DoWork, picInfos is read only for DeviceType 8, where each entry becomes one
            // picture written with its own position and mode.
            downloadParam.picInfos = picInfos;//<<图片信息  WPF5.3

            // Run returns as soon as the worker is started. The download goes on in the
            // background, and its outcome arrives later through DownloadResult.
            Run(downloadParam);
        }

        /// <summary>
        /// 停止下载
        /// </summary>
        public void StopDownload()
        {
            #region 释放资源

            // The same COM object can be held in both memory-access fields; it is released once.
            if (this._ptrMemoryAccess2 != null)
            {
                if (this._ptrMemoryAccess == this._ptrMemoryAccess2) this._ptrMemoryAccess = null;
                // The IsComObject guard matters because Marshal.ReleaseComObject throws when it is
                // given an object that is not a COM wrapper.
                if (Marshal.IsComObject(this._ptrMemoryAccess2)) Marshal.ReleaseComObject(this._ptrMemoryAccess2);
                this._ptrMemoryAccess2 = null;
            }

            // This field holds an object of its own only while the two fields differ, for example
            // between the creation of a MemoryAccessClass in DoWork and its copy into
            // _ptrMemoryAccess2.
            if (this._ptrMemoryAccess != null)
            {
                if (Marshal.IsComObject(this._ptrMemoryAccess)) Marshal.ReleaseComObject(this._ptrMemoryAccess);
                this._ptrMemoryAccess = null;
            }

            // idevice is set only by the reset step at the end of a complete download, so it is
            // usually already null here.
            if (this.idevice != null)
            {
                if (Marshal.IsComObject(this.idevice)) Marshal.ReleaseComObject(this.idevice);
                this.idevice = null;
            }

            // Setting this flag makes the worker's send loop stop at its next frame, as does the
            // cancel request.
            GlobalClass.IsDownloadReturn = true;

            // CancelAsync only sets CancellationPending. StopDownload before the first Run throws
            // here, because WorkerSupportsCancellation is set only in Run. RunWorkerCompleted
            // reports Cancel only when DoWork saw the request and set e.Cancel.
            this.calculationWorker.CancelAsync();

            #endregion
        }

        #region 异步任务

        /// <summary>
        /// One worker is kept for the life of the instance and reused by every Run, which attaches
        /// its handlers again each time.
        /// </summary>
        private BackgroundWorker calculationWorker = new BackgroundWorker();

        /// <summary>
        /// 执行下载任务
        /// </summary>
        /// <param name="param"></param>
        private void Run(DownloadParams param)
        {

            // The flag is cleared before the worker starts, so a flag left by an earlier
            // StopDownload does not stop the new run at its first frame. GlobalClass holds it
            // statically, so StopDownload on any instance sets it for all of them.
            GlobalClass.IsDownloadReturn = false;
            // The handlers of an earlier Run on this instance are removed first, so each event
            // fires once. Calling RunWorkerAsync while the worker is busy throws.
            this.calculationWorker.DoWork -= new DoWorkEventHandler(this.calculationWorker_DoWork);
            this.calculationWorker.ProgressChanged -= new ProgressChangedEventHandler(this.calculationWorker_ProgressChanged);
            this.calculationWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.calculationWorker_RunWorkerCompleted);
            this.calculationWorker.DoWork += new DoWorkEventHandler(this.calculationWorker_DoWork);
            this.calculationWorker.ProgressChanged += new ProgressChangedEventHandler(this.calculationWorker_ProgressChanged);
            // This must be true before RunWorkerAsync, or every ReportProgress call in DoWork
            // throws InvalidOperationException.
            this.calculationWorker.WorkerReportsProgress = true;
            this.calculationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.calculationWorker_RunWorkerCompleted);
            // Without this, the CancelAsync call in StopDownload would throw instead of requesting
            // a stop.
            this.calculationWorker.WorkerSupportsCancellation = true;
            //异步开始
            this.calculationWorker.RunWorkerAsync(param);
        }

        /// <summary>
        /// 执行下载任务进度发送改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void calculationWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The worker reports a percentage, so the maximum passed on is always 100.
            this.OnWriteChange(100, e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// 执行下载任务完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void calculationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CompleteStatus status;
            //用户按了取消按钮
            if (e.Cancelled)
            {
                // Cancelled is tested first because reading e.Result on a cancelled or failed run
                // throws. When DoWork set e.Cancel, the other branches are not reached.
                status = CompleteStatus.Cancel;
            }
            else if (e.Error != null)
            {
                //发生错误
                status = CompleteStatus.Error;
            }
            else
            {
                // Error was null here, and the run was not cancelled, so Result holds whatever
                // DoWork stored in it, which is the isSuccess flag.
                try
                {
                    // If Result is not a bool (for example null), the cast throws and the outcome
                    // is treated as an error.
                    if ((bool)e.Result)
                    {
                        // True means isSuccess stayed true through DoWork: no signature mismatch,
                        // and no failure caught outside the retry window.
                        status = CompleteStatus.Success;
                    }
                    else
                    {
                        status = CompleteStatus.Error;
                    }
                }
                catch
                {
                    // A bad cast of Result falls into this catch and is reported the same way as a
                    // false result.
                    status = CompleteStatus.Error;
                }
            }
            // RunWorkerCompleted runs through the synchronization context captured when
            // RunWorkerAsync was called. So if Run was started on a Windows Forms thread,
            // DownloadResult subscribers run on that thread.
            this.OnResult(status);
        }
        #endregion

        /// <summary>
        /// 异步任务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void calculationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // isNeedReSet is set only in the catch block and never cleared. It marks the second
            // pass, which skips the probe and keeps the connection's default APDU length.
            bool isNeedReSet = false;
            // The catch block reads isWarning to choose between a retry and failing the run.
            bool isWarning = false;
            // isSuccess becomes e.Result. It is set false in two places only: a signature
            // mismatch, and the catch block when isWarning is false.
            bool isSuccess = true;
            //获取下载参数
            DownloadParams param = (DownloadParams)e.Argument;
            // The connection is declared outside the loop so that the CloseConnection call after
            // the loop can release whatever connection the last pass left in this variable.
            IConnectionCustom3 ptrConnection = null;
            // i is shared by the connection-name searches and by the loops that turn hex back into
            // decimal bytes.
            int i;
            // The loop runs once, or twice when the first connection succeeded but a later step
            // threw (see the catch). The second pass sets isNeedReSet and skips the probe and the
            // APDU-length negotiation.
            while (true)
            {
                // Clearing the variable at the start of each pass means that a connection already
                // released by the catch block is not passed to CloseConnection again later.
                ptrConnection = null;
                DeviceOpenError deviceError = DeviceOpenError.DOE_ok;
                // A new connection manager is made on each pass. It lists the configured Falcon
                // connections and supplies the default connection used when strInterface is empty
                // or names no connection.
                EIBA.Interop.Falcon.IConnectionManager m_Falconconnections = new EIBA.Interop.Falcon.ConnectionManagerClass();
                try
                {
                    #region 先以断电模式判断，最后置位启用Reset
                    // The first pass opens a connection only to read the supported APDU length,
                    // then releases everything. isWarning marks that this probe succeeded.
                    if (!isNeedReSet)
                    {
                        _ptrMemoryAccess = new MemoryAccessClass();
                        if (_ptrMemoryAccess != null)
                        {

                            //创建一个连接
                            ptrConnection = this.CreateConnection();
                            //创建成功
                            if (!ptrConnection.Equals(0))
                            {

                                ptrConnection.Mode = ConnectionMode.CM_eTpduBusmonitor;

                                // TargetAddress is the dstAddress string given to
                                // DownloadInfoToDevice. It is set before Open2, on the probe
                                // connection and on the working connection alike.
                                ptrConnection.TargetAddress = param.DstAddress;
                                // The probe and the working connection pick the interface the same
                                // way. An empty or null name means the default. Otherwise the
                                // first connection whose Name equals strInterface is used,
                                // compared case by case with ==, and the default is used when none
                                // matches.
                                if (strInterface == null || strInterface == "")
                                {
                                    object Params = m_Falconconnections.GetDefaultConnection().Parameters;
                                    deviceError = ptrConnection.Open2(m_Falconconnections.GetDefaultConnection().guidEdi, Params);

                                }
                                else
                                {
                                    bool isOpen = true;
                                    // The list is searched in index order, and the first equal
                                    // name wins, so duplicate names always resolve to the lower
                                    // index.
                                    for (i = 0; i < m_Falconconnections.Count; i++)
                                    {
                                        // Item is given the index boxed as an object. Name is
                                        // turned into a string before the exact, case-sensitive
                                        // comparison.
                                        if (strInterface == m_Falconconnections.Item(i as object).Name.ToString())
                                        {
                                            isOpen = false;
                                            object Params = m_Falconconnections.Item(i as object).Parameters;
                                            deviceError = ptrConnection.Open2(m_Falconconnections.Item(i as object).guidEdi, Params);

                                            break;
                                        }
                                    }
                                    // isOpen still true means the search ended without a match, so
                                    // the default connection is opened instead.
                                    if (isOpen)
                                    {
                                        object Params = m_Falconconnections.GetDefaultConnection().Parameters;
                                        deviceError = ptrConnection.Open2(m_Falconconnections.GetDefaultConnection().guidEdi, Params);

                                    }
                                }

                                //连接成功
                                if (deviceError == DeviceOpenError.DOE_ok)
                                {
                                   
                                    // isWarning is true only from here until it is set back to
                                    // false just before the working connection is created. Only an
                                    // exception thrown in that short window, while setting the
                                    // APDU length or closing the probe, makes the catch block
                                    // retry.
                                    isWarning = true;
                                    // The negotiated length is stored on this probe connection,
                                    // which is closed right after, so the working connection
                                    // negotiates again below.
                                    ptrConnection.MaxAPDULengthToUse = ptrConnection.MaxAPDULengthSupported;
                                    // This CloseConnection also releases the probe's
                                    // MemoryAccessClass held in _ptrMemoryAccess, because
                                    // CloseConnection always clears both memory-access fields and
                                    // idevice.
                                    this.CloseConnection(ptrConnection);  
                                }
                            }
                        }
                    }
                    //" 2"创建一个MemoryAccess对象
                    isWarning = false;
                    // A fresh MemoryAccessClass is created for the working connection on both
                    // passes. It gets the connection only after Open2 has succeeded.
                    _ptrMemoryAccess = new MemoryAccessClass();
                    if (_ptrMemoryAccess != null)
                    {

                        //创建一个连接
                        ptrConnection = this.CreateConnection();
                        //创建成功
                        if (!ptrConnection.Equals(0))
                        {

                            ptrConnection.Mode = ConnectionMode.CM_eTpduBusmonitor;

                            ptrConnection.TargetAddress = param.DstAddress;
                            // The same selection as the probe, so the working connection opens the
                            // interface the probe measured, unless the configured list changed in
                            // between.
                            if (strInterface == "" || strInterface == null)
                            {
                                object Params = m_Falconconnections.GetDefaultConnection().Parameters;
                                deviceError = ptrConnection.Open2(m_Falconconnections.GetDefaultConnection().guidEdi, Params);

                            }
                            else
                            {
                                // If no name matches, the working connection falls back to the
                                // default just as the probe did.
                                bool isOpen = true;
                                for (i = 0; i < m_Falconconnections.Count; i++)
                                {
                                    if (strInterface == m_Falconconnections.Item(i as object).Name.ToString())
                                    {
                                        isOpen = false;
                                        object Params = m_Falconconnections.Item(i as object).Parameters;
                                        deviceError = ptrConnection.Open2(m_Falconconnections.Item(i as object).guidEdi, Params);

                                        break;
                                    }
                                }
                                if (isOpen)
                                {
                                    object Params = m_Falconconnections.GetDefaultConnection().Parameters;
                                    deviceError = ptrConnection.Open2(m_Falconconnections.GetDefaultConnection().guidEdi, Params);

                                }
                            }

                            //连接成功
                            if (deviceError == DeviceOpenError.DOE_ok)
                            {
                               
                                // The APDU length is raised to the supported maximum only on the
                                // first pass. After a retry the connection keeps its default
                                // length.
                                if (!isNeedReSet)
                                    ptrConnection.MaxAPDULengthToUse = ptrConnection.MaxAPDULengthSupported;
                                //设置参数
                                this._ptrMemoryAccess.Connection = (IConnection)ptrConnection;
                                if (!this._ptrMemoryAccess.Equals(0))
                                {
                                    // downFinished gates the reset. It becomes true only when the
                                    // chosen path has written its last frame; for type 8 that
                                    // means all pictures are done.
                                    bool downFinished = false;//下载判断
                                    // strInfo always holds the frame about to be written, as
                                    // decimal byte values separated by spaces. This is the text
                                    // form that every Write call in this method passes to the
                                    // memory-access object.
                                    string strInfo = "";


                                    // Both fields now point to the same COM object, which
                                    // CloseConnection releases once.
                                    this._ptrMemoryAccess2 = this._ptrMemoryAccess;
                                    // DownloadStr is the whole payload, or one file of it, as a
                                    // hex string with two characters per byte. strValue is the
                                    // slice of it sent in the current frame.
                                    string DownloadStr, strValue;
                                    // maxLength is a byte count at first; for types 6, 14 and 15
                                    // it becomes a count of hex characters. lineNum counts the
                                    // files left to send. index1 is the current file's header
                                    // slot. index2 is a byte offset into the file contents for
                                    // types 6, 14 and 15, and the picture counter for type 8.
                                    int maxLength, lineNum, index1, index2;
                                    #region 新设备的重启判断
                                    // For these types, 5 bytes are read at StartAddress and the
                                    // leading bytes must equal a fixed signature per device type.
                                    // On a mismatch the connection is closed, a message is shown,
                                    // and the loop exits with failure. Type 11 has its own check
                                    // but is not in this list, so it is never reached.
                                    if (param.DeviceType == 4 || param.DeviceType == 5 || param.DeviceType == 6 || param.DeviceType == 7 || param.DeviceType == 8 || param.DeviceType == 10 || param.DeviceType == 12 || param.DeviceType == 14 || param.DeviceType == 15 || param.DeviceType == 16 || param.DeviceType == 17 || param.DeviceType == 18)
                                    {
                                        object Ret = null;

                                        // Types 14 to 18 also test the fifth byte, so the read
                                        // must return at least 5 bytes.
                                        Ret = _ptrMemoryAccess2.Read(5, param.StartAddress);
                                        // Read returns an object that is cast to byte[]. If the
                                        // result is another type, or shorter than the bytes
                                        // tested, the exception goes to the catch block like any
                                        // other failure.
                                        byte[] Time = (byte[])Ret;
                                        if (param.DeviceType == 5)
                                        {
                                            if (Time[0] != 1 || Time[1] != 33 || Time[2] != 48 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                // The message text is read from an ini section by
                                                // key. MessageBox.Show blocks this worker thread
                                                // until the user closes the box, so
                                                // RunWorkerCompleted waits for that too.
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                // This break leaves the outer retry loop, not just
                                                // the signature check, so a mismatch never leads to
                                                // a second pass.
                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 4)
                                        {
                                            // Each branch compares the same byte positions, but
                                            // against the constants of its own type.
                                            if (Time[0] != 4 || Time[1] != 32 || Time[2] != 137 || Time[3] != 17)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 6)
                                        {
                                            if (Time[0] != 6 || Time[1] != 33 || Time[2] != 49 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 7)
                                        {
                                            if (Time[0] != 6 || Time[1] != 32 || Time[2] != 240 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 8)
                                        {
                                            if (Time[0] != 7 || Time[1] != 36 || Time[2] != 16 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 10)
                                        {
                                            if (Time[0] != 6 || Time[1] != 32 || Time[2] != 240 || Time[3] != 17)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 11)
                                        {
                                            if (Time[0] != 7 || Time[1] != 32 || Time[2] != 107 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 12)
                                        {
                                            if (Time[0] != 10 || Time[1] != 33 || Time[2] != 70 || Time[3] != 16)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 14)
                                        {
                                            // Types 14 and 15 share their first four bytes and
                                            // differ only in the fifth, so both need the five-byte
                                            // read.
                                            if (Time[0] != 10 || Time[1] != 33 || Time[2] != 49 || Time[3] != 16 || Time[4] != 2)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 15)
                                        {
                                            if (Time[0] != 10 || Time[1] != 33 || Time[2] != 49 || Time[3] != 16 || Time[4] != 1)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 16)
                                        {
                                            if (Time[0] != 3 || Time[1] != 32 || Time[2] != 106 || Time[3] != 17 || Time[4] != 1)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 17)
                                        {
                                            // Type 17 expects the same first four bytes as type 4,
                                            // plus a fifth byte that type 4 does not test.
                                            if (Time[0] != 4 || Time[1] != 32 || Time[2] != 137 || Time[3] != 17 || Time[4] != 1)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                        else if (param.DeviceType == 18)
                                        {
                                            if (Time[0] != 6 || Time[1] != 33 || Time[2] != 82 || Time[3] != 17 || Time[4] != 1)
                                            {
                                                isSuccess = false;
                                                this.CloseConnection(ptrConnection);
                                                MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00013"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                                                break;
                                            }

                                        }
                                    }
                                    #endregion
                                    DownloadStr = "";
                                    strInfo = "";
                                    strValue = "";
                                    downFinished = false;
                                    // 12 is the default frame length. It is only replaced for
                                    // types 6, 8, 14 and 15.
                                    maxLength = 12;//具体通过读取重启块的MaxApuLengh判断
                                    lineNum = 1;
                                    index1 = 0;
                                    index2 = 0;
                                    #region 设置最大通讯帧长度
                                    //WPF5.1 新增图片下载方式  
                                    if ((param.DeviceType == 6) || (param.DeviceType == 8) || (param.DeviceType == 14 || param.DeviceType == 15))
                                    {
                                        // On the retry pass the frame length stays at the default
                                        // 12. For types 6, 14 and 15 that becomes (12-4)*2 = 16
                                        // hex characters, which is 8 bytes of data per frame.
                                        if (!isNeedReSet)
                                        {
                                            maxLength = 55;
                                            // The frame length is capped at 55 bytes of APDU.
                                            maxLength = ptrConnection.MaxAPDULengthToUse;
                                            // For example, a supported length of 200 is cut to 55,
                                            // while 40 stays 40 and gives (40-4)*2 = 72 characters
                                            // for types 6, 14 and 15.
                                            if (maxLength > 55)
                                                maxLength = 55;
                                        }
                                        if ((param.DeviceType == 6) || (param.DeviceType == 14 || param.DeviceType == 15))
                                        {
                                            // The length becomes a count of hex characters: 4
                                            // bytes are left for the header, and each byte takes 2
                                            // characters. Example: 55 gives (55-4)*2 = 102
                                            // characters, which is 51 bytes.
                                            maxLength = (maxLength - 4) * 2;
                                            // For these types, byte 0 of the data is the number of
                                            // files. It is followed by a 4-byte header per file,
                                            // and the file contents come after that.
                                            lineNum = param.DownloadData[0];
                                        }
                                    }
                                    #endregion
                                    #region  8.0.7.0  PlayBak存储器下载 
                                    // Type 8 writes only pictures and never reads DownloadData.
                                    // maxLength stays a byte count on this path, since the
                                    // conversion to hex characters skips type 8.
                                    if (param.DeviceType == 8)
                                    {
                                       
                                        if (param.picInfos != null && param.picInfos.Count != 0)
                                        {
                                            downFinished = false;
                                            foreach (PicInfo pInfo in param.picInfos)
                                            {
                                                // Each picture is converted with its own width and
                                                // height. Img is cast to Bitmap, so an image of
                                                // another type throws, and the catch block handles
                                                // that like any other failure.
                                                byte[] AryPic = ImageConvert.ColorfulImageToByte((System.Drawing.Bitmap)pInfo.Img, pInfo.Width, pInfo.Height);
                                                
                                                //必须要伪擦除才能下载   WPF5.3
                                                strInfo = "";
                                                // Before each picture, a header is written with the
                                                // position, three 255 bytes and the 24-bit picture
                                                // length, big-endian.
                                                strInfo = "" + (pInfo.ImagPosition / 256).ToString() + " " + (pInfo.ImagPosition % 256).ToString() + " 255 255 255 " + ((AryPic.Length / 256 / 256) % 256).ToString() + " " + ((AryPic.Length / 256) % 256).ToString() + " " + ((AryPic.Length) % 256).ToString();
                                                // For example, position 300 and a picture of 5000
                                                // bytes give the header 1 44 255 255 255 0 19 136.
                                                _ptrMemoryAccess.Write(param.StartAddress, strInfo);
                                                // Mode 32 sends only runs of non-zero bytes. Zero
                                                // bytes are skipped, and each frame carries the
                                                // offset where its run starts.
                                                if (pInfo.Mode == 32)
                                                {
                                                    // With an APDU of 27 or less no picture byte fits a frame: the download fails.
                                                    if (maxLength <= 27) throw new InvalidOperationException("APDU length " + maxLength + " is too short for picture mode 32");
                                                    // TimeBetwnNext pauses between writes. The header
                                                    // gets the pause of 1000 here, and each data frame
                                                    // later gets the pause of 30.
                                                    PublicFunction.TimeBetwnNext(1000);
                                                    // roundIndex is the picture byte where the next scan
                                                    // starts. picAddr is the offset sent with the frame.
                                                    // isbreak is set when a scan runs past the last
                                                    // byte.
                                                    int roundIndex = 0;
                                                    int picAddr = 0;
                                                    bool isbreak = false;
                                                    // Each jump back here builds and sends at most one
                                                    // frame. For example, the bytes 0 0 5 0 7 8 give two
                                                    // frames: 5 0 at offset 2, then 7 8 at offset 4. A
                                                    // final scan past the end sends nothing and stops.
                                                    again:
                                                    strInfo = "";
                                                    #region 分帧
                                                    // A frame holds at most maxLength-27 picture bytes.
                                                    // Example: with 55 that is 28 bytes.
                                                    for (int j = roundIndex; j < roundIndex + maxLength - 27; j++)
                                                        
                                                    {
                                                        if (j < AryPic.Length)
                                                        {
                                                            if (AryPic[j] != 0)
                                                            {

                                                                // Bytes are handled as 16-bit pixel pairs. A high
                                                                // byte followed by a zero low byte still sends that
                                                                // pixel as a pair, and the next run starts after it.
                                                                // The frame's offset is the start of its first pair.
                                                                if (strInfo == "")
                                                                    picAddr = j - j % 2;
                                                                // At an even index the high byte is added. If the
                                                                // byte after it is zero, 0 is appended, the frame
                                                                // closes, and the next scan starts after that pair.
                                                                if (j % 2 == 0)
                                                                {
                                                                    strInfo += AryPic[j].ToString() + " ";
                                                                    if (j + 1 < AryPic.Length)
                                                                    {
                                                                        if (AryPic[j + 1] == 0)
                                                                        {
                                                                            strInfo += "0 ";
                                                                            roundIndex = j + 1 + 1;
                                                                            break;
                                                                        }
                                                                    }

                                                                }
                                                                else
                                                                {
                                                                    // An odd index can start a frame only after a zero
                                                                    // byte ended the previous scan. The 0 put in front
                                                                    // completes the pair, and picAddr already points at
                                                                    // its even byte.
                                                                    if (strInfo == "")
                                                                    {
                                                                        strInfo = "0 " + AryPic[j].ToString() + " ";
                                                                    }
                                                                    else
                                                                    {
                                                                        strInfo += AryPic[j].ToString() + " ";
                                                                    }
                                                                }
                                                                

                                                                // Reaching the window's last index closes a full
                                                                // frame. For example, with maxLength 55 a frame
                                                                // started at 100 ends at 127, and the next scan
                                                                // begins at 128.
                                                                if (j == roundIndex + maxLength - 27 - 1)
                                                                {
                                                                    roundIndex = roundIndex + maxLength - 27;
                                                                    break;
                                                                }

                                                            }
                                                            else
                                                            {
                                                                // A zero byte ends the run. If nothing was collected
                                                                // yet, roundIndex simply moves one byte past it.
                                                                roundIndex = j + 1;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Once the scan goes past the end, isbreak lets an
                                                            // empty result stop the jumps. A non-empty result is
                                                            // still sent first.
                                                            isbreak = true;
                                                            roundIndex = j;
                                                            break;
                                                        }
                                                    }
                                                    #endregion
                                                    #region 若有内容则下载
                                                    // A frame is sent only when the scan found at least
                                                    // one non-zero byte. Scans that hit a zero byte
                                                    // first send nothing.
                                                    if (strInfo.Trim() != "")
                                                    {
                                                        // The data frame starts with the picture position in
                                                        // two bytes and the 24-bit offset of its first pair.
                                                        // For example, position 300 and offset 70000 give 1
                                                        // 44 1 17 112, followed by the pair bytes.
                                                        strInfo = "" + (pInfo.ImagPosition / 256).ToString() + " " + (pInfo.ImagPosition % 256).ToString() + " " + ((picAddr / 256 / 256) % 256).ToString() + " " + ((picAddr / 256) % 256).ToString() + " " + ((picAddr) % 256).ToString() + " "+ strInfo.Trim();
   
                                                        _ptrMemoryAccess.Write(param.StartAddress, strInfo);
                                                        PublicFunction.TimeBetwnNext(30);
                                                        // Integer division happens before the result is
                                                        // stored as a double. Example: 3 pictures gives 33
                                                        // per picture, so the progress never quite reaches
                                                        // 100 from this step.
                                                        double schedule = 100 / param.picInfos.Count;
                                                        // scheduleNew is how far the scan has got into this
                                                        // picture, and rate adds the shares of the pictures
                                                        // already finished. For example, with 3 pictures,
                                                        // index2 1 and 400 of 1000 bytes done: 33*0.4 + 33 =
                                                        // 46.2, which rounds to 46.
                                                        double scheduleNew = (schedule * roundIndex) / AryPic.Length;
                                                        double rate = schedule * index2;
                                                        this.calculationWorker.ReportProgress(System.Convert.ToInt32(System.Math.Round(scheduleNew + rate, 0)), strInfo);
                                                        goto again;
                                                    }
                                                    else
                                                    {
                                                        // An empty scan that has not reached the end means
                                                        // the first byte it looked at was zero. roundIndex
                                                        // has already moved past it, so the scan repeats one
                                                        // byte further on without writing anything.
                                                        if (!isbreak)
                                                            goto again;
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    PublicFunction.TimeBetwnNext(3000);
                                                    
                                                    // In other modes the picture goes in slices of
                                                    // maxLength-5 bytes, each behind a 5-byte position
                                                    // and offset header. The last slice holds the
                                                    // remainder. Example: 100 bytes with 55 gives 2
                                                    // slices of 50.
                                                    int count=AryPic.Length / (maxLength - 5);
                                                    if (AryPic.Length % (maxLength - 5)!=0)
                                                        count++;
                                                    int picAddr = 0;
                                                    for (int j = 0; j < count; j++) 
                                                    {
                                                        // isNull starts false and becomes true at the first
                                                        // non-zero byte of the slice. After that, the later
                                                        // bytes are still copied but no longer tested.
                                                        bool isNull = false;
                                                        // picAddr is the slice's byte offset within the
                                                        // picture. For example, with maxLength 55, slice 3
                                                        // starts at 150 and is sent as the offset bytes 0 0
                                                        // 150.
                                                        picAddr = j * (maxLength - 5);
                                                        strInfo = "" + (pInfo.ImagPosition / 256).ToString() + " " + (pInfo.ImagPosition % 256).ToString() + " " + ((picAddr / 256 / 256) % 256).ToString() + " " + ((picAddr / 256) % 256).ToString() + " " + ((picAddr) % 256).ToString() + " "; 
                                                        // Only the last slice can be shorter, and only when
                                                        // the length is not a multiple of maxLength-5. For
                                                        // example, 120 bytes with maxLength 55 give slices
                                                        // of 50, 50 and 20.
                                                        if (AryPic.Length % (maxLength - 5) != 0)
                                                        {
                                                            if (j == count-1)
                                                            {
                                                                for (int k = 0; k < AryPic.Length % (maxLength - 5); k++)
                                                                {
                                                                    if (!isNull) 
                                                                    {
                                                                        isNull = AryPic[ j * (maxLength - 5)+k]!=0;
                                                                    }
                                                                    strInfo +=AryPic[ j * (maxLength - 5)+k].ToString()+ " ";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                for (int k = 0; k < maxLength - 5; k++)
                                                                {
                                                                    if (!isNull)
                                                                    {
                                                                        isNull = AryPic[ j * (maxLength - 5) + k]!=0;
                                                                    }
                                                                    strInfo += AryPic[j * (maxLength - 5) + k].ToString() + " ";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            for (int k = 0; k < maxLength-5; k++)
                                                            {
                                                                if (!isNull)
                                                                {
                                                                    isNull = AryPic[j * (maxLength - 5) + k]!=0;
                                                                }
                                                                strInfo += AryPic[j * (maxLength - 5) + k].ToString() + " ";
                                                            }
                                                        }
                                                        strInfo=strInfo.Trim();
                                                        // Slices that contain only zeros are not written,
                                                        // though progress is still reported for them.
                                                        if (isNull)
                                                        {

                                                            _ptrMemoryAccess.Write(param.StartAddress, strInfo);
                                                            PublicFunction.TimeBetwnNext(30);
                                                        }
                                           
                                                        // Progress uses j, the slice just handled, so the
                                                        // last slice of a picture reports (count-1)/count of
                                                        // that picture's share. The next picture then starts
                                                        // from the full share.
                                                        double schedule = 100/ param.picInfos.Count;
                                                        double scheduleNew = (schedule * (j)) / count;
                                                        double rate = schedule * index2;
                                                        this.calculationWorker.ReportProgress(System.Convert.ToInt32(System.Math.Round(scheduleNew + rate, 0)), strInfo);
                                                    }
  
                                                }

                                                
                                                // index2 counts finished pictures. The progress
                                                // formulas multiply it by each picture's share.
                                                index2++;
                                            }
                                            // Success for type 8 is only set when the list has
                                            // pictures. With no pictures, the device is never
                                            // reset.
                                            downFinished = true;
                                        }
                                    }
                                    else
                                    {
                                    #endregion
                                    #region 8.0.8.4 TREX存储器下载
                                        // For types 6, 14 and 15, each pass of this loop sends one
                                        // file. For every other type it makes a single pass over
                                        // the whole of DownloadData.
                                        while (true)
                                        {
                                            // downFinished is reset for each file, so the reset
                                            // step after the loops sees true only if the last
                                            // file's frames all went out.
                                            downFinished = false;
                                            if ((param.DeviceType == 6) || (param.DeviceType == 14 || param.DeviceType == 15))
                                            {
                                                // A file count of 0 in byte 0 skips the download.
                                                // downFinished then stays false, so no reset is
                                                // sent, and e.Result stays true.
                                                if (lineNum <= 0)
                                                {
                                                    //跳过该文件下载   8.0.6.1
                                                    break;
                                                }
                                                // Bytes 3 and 4 of this file's 4-byte header give
                                                // its length, big-endian. Its content follows the
                                                // header table, starting at 4*count+1 plus the
                                                // lengths of the earlier files.
                                                int number = param.DownloadData[3 + index1 * 4] * 256 + param.DownloadData[4 + index1 * 4];
                                                // ByteToHex is given a start offset and a length.
                                                // For example, with two files of 10 and 20 bytes the
                                                // contents start at 4*2+1 = 9, so file 1 covers
                                                // bytes 9 to 18 and file 2 starts at 19.
                                                DownloadStr = GlobalClass.ByteToHex(param.DownloadData, index2 + (4 * param.DownloadData[0] + 1), number);
                                                // index2 moves forward by the same length that was
                                                // just read into number, so the next file's content
                                                // begins right after this one.
                                                index2 = index2 + param.DownloadData[3 + index1 * 4] * 256 + param.DownloadData[4 + index1 * 4];
                                                // A start frame is sent for each file, made of fixed
                                                // leading bytes followed by the file's 4-byte
                                                // header.
                                                strInfo = "77 80 84 76 67 " + param.DownloadData[1 + index1 * 4].ToString() + " " + param.DownloadData[2 + index1 * 4].ToString() + " " + param.DownloadData[3 + index1 * 4].ToString() + " " + param.DownloadData[4 + index1 * 4].ToString(); _ptrMemoryAccess.Write(param.StartAddress, strInfo);
                                                // index1 now points at the next header slot. That is
                                                // why the progress formula uses index1-1 as the
                                                // number, counted from 0, of the file being sent.
                                                index1++;
                                            }
                                            else
                                            {
                                                // All other types send the whole of DownloadData as
                                                // one hex string, two characters per byte.
                                                DownloadStr = GlobalClass.ByteToHex(param.DownloadData);
                                            }
                                            // index3 is the frame number within the current hex
                                            // string. It starts again at 0 for each file.
                                            int index3 = 0;
                                            while (true)
                                            {

                                                // Cancelling here marks the run as cancelled, but
                                                // downFinished stays false, so no reset is sent.
                                                if (calculationWorker.CancellationPending || GlobalClass.IsDownloadReturn)
                                                {
                                                    // e.Cancel makes RunWorkerCompleted report Cancel.
                                                    // The break leaves only this inner loop, and because
                                                    // downFinished is false the outer loop ends as well.
                                                    e.Cancel = true;

                                                    break;
                                                }

                                                // downFinished is set by the frame that took the
                                                // last slice, so the loop stops right after that
                                                // frame is written and reported.
                                                if (downFinished)
                                                {
                                                    break;
                                                }

                                                if ((param.DeviceType == 6) || (param.DeviceType == 14 || param.DeviceType == 15))
                                                {
                                                    #region 6.8/6.7
                                                    // The hex string is cut into frames of maxLength
                                                    // characters. Each frame is sent as decimal bytes,
                                                    // prefixed by its byte count.
                                                    if (DownloadStr.Length > (maxLength * (index3 + 1)))
                                                    {
                                                        // For example, with maxLength 102, a string of 250
                                                        // characters gives frames of 102, 102 and 46
                                                        // characters. A string of exactly 204 gives two full
                                                        // frames and no empty third one.
                                                        strValue = DownloadStr.Substring(index3 * maxLength, maxLength); //获取发送下载帧
                                                    }
                                                    else
                                                    {
                                                        // A file of zero length still sends one frame: its
                                                        // count is 0 and it carries no data bytes.
                                                        strValue = DownloadStr.Substring(index3 * maxLength);            //获取发送下载帧
                                                        downFinished = true;
                                                    }

                                                    strInfo = "";
                                                    // Each pair of hex characters is turned back into a
                                                    // decimal byte value, which is the text form Write
                                                    // takes.
                                                    for (i = 0; i < strValue.Length / 2; i++)
                                                        strInfo += Convert.ToInt32(strValue.Substring(i * 2, 2), 16).ToString() + " ";
                                                    strInfo = strInfo.Trim();
                                                    // For example, strValue 0AFF becomes 2 10 255: the
                                                    // byte count first, then the two bytes.
                                                    strInfo = (strValue.Length / 2).ToString() + " " + strInfo;
                                                    
                                                    // Each file gets 99/count of the progress bar. For
                                                    // example, with 2 files and 10 frames per file,
                                                    // frame 3 of the first file reports 3*99/2/10 + 0 =
                                                    // 14, in integer steps.
                                                    _ptrMemoryAccess.Write(param.StartAddress, strInfo); //下载
                                                    // The progress formula divides by the frame count,
                                                    // at least 1 for a file shorter than one frame.
                                                    this.calculationWorker.ReportProgress(index3 * 99 / param.DownloadData[0] / Math.Max(1, DownloadStr.Length / maxLength) + 99 * (index1 - 1) / param.DownloadData[0], strValue); 
                                                    #endregion
                                                }
                                                else
                                                {

                                                    #region 其他6.2
                                                    // Other types send fixed 24-character frames (12
                                                    // bytes) with no length prefix.
                                                    if (DownloadStr.Length > 24 * (index3 + 1))
                                                    {
                                                        // For example, 60 hex characters give frames of 24,
                                                        // 24 and 12 characters.
                                                        strValue = DownloadStr.Substring(index3 * 24, 24);
                                                    }
                                                    else
                                                    {
                                                        strValue = DownloadStr.Substring(index3 * 24);
                                                        downFinished = true;
                                                    }

                                                    strInfo = "";
                                                    for (i = 0; i < strValue.Length / 2; i++)
                                                        strInfo += Convert.ToInt32(strValue.Substring(i * 2, 2), 16).ToString() + " ";
                                                    strInfo = strInfo.Trim();
                                                   
                                                    _ptrMemoryAccess.Write(param.StartAddress, strInfo); //下载
                                                    // For example, with 60 characters Length/24 is 2, so
                                                    // frames 0, 1 and 2 report 0, 50 and 100.
                                                    this.calculationWorker.ReportProgress(index3 * 100 / Math.Max(1, DownloadStr.Length / 24), strValue); 
                                                    #endregion
                                                }
                                                index3++;
                                            }

                                            if (downFinished)
                                            {
                                                if ((param.DeviceType == 6)  || (param.DeviceType == 14 || param.DeviceType == 15))
                                                {
                                                    // The outer loop continues until every file counted
                                                    // in byte 0 has been sent.
                                                    lineNum--;
                                                    if (lineNum > 0)
                                                    {
                                                        continue;
                                                    }
                                                }

                                            }

                                            // The loop ends here after the last file, after a
                                            // single-string download, or after a cancel.
                                            break;

                                        } 
                                    }
                                   #endregion
                                    // The device is reset only after a complete download. The
                                    // connection is then released here directly, and the variable
                                    // cleared so the final CloseConnection does not release it again.
                                    if (downFinished)
                                    {
                                        //复位命令
                                        idevice = new DeviceClass();
                                        // The reset goes out over the same open connection that
                                        // carried the download.
                                        idevice.Connection = (IConnection)ptrConnection;
                                        idevice.Reset();
                                        if (Marshal.IsComObject(ptrConnection)) Marshal.ReleaseComObject(ptrConnection);
                                        ptrConnection = null;

                                        // 100 is reported even when the last frame already
                                        // reported 100, so subscribers always see a final full
                                        // step after a reset.
                                        this.calculationWorker.ReportProgress(100, strValue);
                                    }


                                }

                            }

                        }
                    }
                    #endregion
                }
                catch
                {
                    // A failure after a successful probe closes everything and retries once, now
                    // in the isNeedReSet mode. Any other failure ends the run without success.
                    if (isWarning)
                    {
                        // Whatever the failed pass still holds is released before the loop starts
                        // over.
                        this.CloseConnection(ptrConnection);
                        isNeedReSet = true;
                        // continue skips the final break and starts the second pass, now with the
                        // probe turned off.
                        continue;
                    }
                    else
                    {
                        // The caught exception is dropped. The run then reports Error through a
                        // false e.Result rather than through e.Error.
                        isSuccess = false;
                    }
                }
                // The loop ends here after a normal pass. Only the signature checks leave it
                // earlier, through their own break.
                break;
            }
            // After the loop exits normally, the memory-access and device objects are released
            // again, and so is the connection unless it is null.
            this.CloseConnection(ptrConnection);

            // A cancelled run sets this too, but RunWorkerCompleted checks Cancelled first and
            // never reads it.
            e.Result = isSuccess;
        }

        /// <summary>
        /// 关闭Falcon连接
        /// </summary>
        /// <param name="ptrConnection">连接</param>
        private void CloseConnection(IConnectionCustom3 ptrConnection)
        {
            #region 释放资源

            // Only the caller's copy of the connection is released. Setting the parameter to null
            // does not clear the caller's variable, so the caller must not use it afterwards.
            // The same COM object can be held in both memory-access fields; it is released once.
            if (this._ptrMemoryAccess2 != null)
            {
                if (this._ptrMemoryAccess == this._ptrMemoryAccess2) this._ptrMemoryAccess = null;
                if (Marshal.IsComObject(this._ptrMemoryAccess2)) Marshal.ReleaseComObject(this._ptrMemoryAccess2);
                this._ptrMemoryAccess2 = null;
            }

            if (this._ptrMemoryAccess != null)
            {
                if (Marshal.IsComObject(this._ptrMemoryAccess)) Marshal.ReleaseComObject(this._ptrMemoryAccess);
                this._ptrMemoryAccess = null;
            }

            // idevice is released here as well, so every CloseConnection also drops the device
            // object used for the reset.
            if (this.idevice != null)
            {
                if (Marshal.IsComObject(this.idevice)) Marshal.ReleaseComObject(this.idevice);
                this.idevice = null;
            }

            //关闭连接
            if (ptrConnection != null)
            {
                if (Marshal.IsComObject(ptrConnection)) Marshal.ReleaseComObject(ptrConnection);
                ptrConnection = null;
            }
            #endregion
        }

        /// <summary>
        /// 创建IConnection对象
        /// </summary>
        /// <returns></returns>
        private IConnectionCustom3 CreateConnection()
        {

            try
            {
                // The connection is created with a fixed license string. Any failure returns null
                // instead of throwing.
                string strStatus = "Demo";
                // The object is requested by ProgID with CLSCTX_LOCAL_SERVER, so COM creates it in
                // a separate server process and not inside this one.
                ClassCreatorClass ptrCreator = new ClassCreatorClass();
               
                return (IConnectionCustom3)ptrCreator.CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", strStatus);
                
            }
            catch
            {
                // The exception itself is discarded, and the caller receives only null.
                return null;
            }
        }
    }
}

/*
 * Prints two-code labels for scanned serials and reads identity data from a bus device. A serial
 * is checked against its factory database record (product, DCM, test result, print state, prefix),
 * drawn on a vectShapes canvas, marked printed, then printed; a print exception clears the mark
 * again. The Read Device tab opens a connection to the address in three numeric boxes, reads
 * properties in a fixed order, compares each with fixed expected values and converts the serial
 * and machine code to decimal. Handlers share strPhysicalAddress, kept in step with the boxes and
 * an ini file, the prefix table keyed by combo index, and PublicVariable fields filled by read
 * dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using KnxCommunication;
using EIBA.Interop.Falcon;
using EvtaLia._5.DB.SFactoryDB;
using System.Linq;
using System.Runtime.InteropServices;
using BarCode;
using LinkGateWay;
namespace EvtaLia._5
{
    /// <summary>
    /// The constructor fixes the prefix table and the restored address, Load attaches and starts
    /// the scanner hook, and FormClosed stops it, so the hook runs from Load until the form closes.
    /// </summary>
    public class FrmPrintCodeFrm : Form
    {
        private string sLocalIp;
        /// <summary>
        /// Label canvas created once by setDrawing; btnCode_Click and PrintTestLabel redraw it, and
        /// btnPrint_Click prints whatever it currently shows.
        /// </summary>
        vectShapes vectShapes1;
        FrmProjectManage frmProject;
        /// <summary>
        /// Property reader for the device read; readSpanelInfo creates a new one on each run and
        /// releases and nulls it when the run reaches its cleanup block.
        /// </summary>
        private IPropertyAccess _ptrMemoryAccess;
        /// <summary>
        /// The device address as "a.b.c"; the constructor loads it from the ini file,
        /// nuAddress1_ValueChanged rebuilds and saves it, and btnReadMode_Click and
        /// btnReadInfo_Click pass it to their readers.
        /// </summary>
        private string strPhysicalAddress = "1.1.1";
        bool isChange = false;
        private bool isTlsenable = false;
        string strMACLINKNOW = "";
        DateTime dt;
        /// <summary>
        /// Font for every log line written through writeLog.
        /// </summary>
        Font Font_10F = new Font("微软雅黑", 10f, FontStyle.Regular);
        /// <summary>
        /// Factory id passed to every findBySn lookup; no code in this form changes it.
        /// </summary>
        private int iFactoryId = 1;
        private int iWorkstationId = 0;
        private bool isAutoCheckedSuccessChangeSerialNum = true;
        bool isHadInputCorrectPassword = false;
        /// <summary>
        /// Keys 1-6 follow the order of the product entries in deviceInfoComboxs. Index 0 is the
        /// "select product" placeholder and has no key. Each value is the prefix a scanned or read
        /// serial must start with.
        /// </summary>
        Dictionary<int, string> startSnCheck = new Dictionary<int, string>();

        /// <summary>
        /// Scanning one of these numbers prints a sample label with a random serial. This skips the
        /// database checks and writes no status.
        /// </summary>
        List<string> testPrint = new List<string>()
        {
            "30801318810100027000",
            "30801318910100027000",
            "30801319010100027000",
            "30801319110100027000",
            "30801319210100027000",
            "30801319310100027000"
        };
        // 条码扫描枪初始化
        private BardCodeHooK listener = new BardCodeHooK();
        public bool isWaiting = false;
        /// <summary>
        /// Set to true when the manufacturer property reads 1; it decides which property supplies
        /// the machine-code bytes in readSpanelInfo.
        /// </summary>
        public bool isSpecialAddress = false;
        int iCountOfGatewayList = 0;

        /// <summary>
        /// Setup order matters: the controls must exist before the canvas and the address boxes are
        /// touched, and the prefix table must be filled before any serial is checked.
        /// </summary>
        public FrmPrintCodeFrm()
        {
            // Creates qrCodePanel and the address boxes, which setDrawing and the address
            // assignments below rely on.
            InitializeComponent();

            setDrawing();
            // Keep these keys in step with the combo box items. Reordering either one makes
            // serials match the wrong product.
            this.startSnCheck.Add(1, "308013188");
            this.startSnCheck.Add(2, "308013189");
            this.startSnCheck.Add(3, "308013190");
            this.startSnCheck.Add(4, "308013191");
            this.startSnCheck.Add(5, "308013192");
            this.startSnCheck.Add(6, "308013193");
            // Starts on the placeholder, so every check refuses a serial until the operator picks
            // a product.
            this.deviceInfoComboxs.SelectedIndex = 0;

            strPhysicalAddress = PublicVariable.iniDefault.ReadValue("Print", "address");
            // An empty ini value falls back to the default address before it is split.
            if (strPhysicalAddress == "")
                strPhysicalAddress = "1.1.1";
            // The stored address must have three dot-separated parts within the controls' ranges
            // (0-15, 0-15, 0-255), or these lines throw. Each assignment fires
            // nuAddress1_ValueChanged, which rebuilds strPhysicalAddress from the boxes and saves
            // it, so the parts are split once before the first assignment.
            string[] parts = strPhysicalAddress.Split('.');
            nuAddress1.Value = Convert.ToInt32(parts[0].ToString());
            // Example with a stored "1.2.3" and the designer values 15, 15 and 255: the first box
            // change saves "1.15.255", this one saves "1.2.255" and the next saves "1.2.3". A part
            // equal to the designer value raises no event, so a stored "15.15.255" rewrites
            // nothing.
            nuAddress2.Value = Convert.ToInt32(parts[1].ToString());
            nuAddress3.Value = Convert.ToInt32(parts[2].ToString());
        }

        // 设置画布
        void setDrawing()
        {
            // Only one canvas is ever created and added to qrCodePanel.
            if (vectShapes1 != null)
                return;
            vectShapes1 = new BarCode.vectShapes();
            this.vectShapes1.A4 = true;
            this.vectShapes1.AutoScroll = true;
            this.vectShapes1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.vectShapes1.BackColor = System.Drawing.Color.Pink;
            this.vectShapes1.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
            this.vectShapes1.dx = 0;
            this.vectShapes1.dy = 0;
            this.vectShapes1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vectShapes1.gridSize = 0;
            this.vectShapes1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            // Location is relative to qrCodePanel, which hosts the canvas once it is added below.
            this.vectShapes1.Location = new System.Drawing.Point(52, 48);
            this.vectShapes1.Name = "vectShapes1";
            this.vectShapes1.ShowDebug = false;
            this.vectShapes1.Size = new System.Drawing.Size(503, 240);
            this.vectShapes1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.vectShapes1.TabIndex = 0;
            this.vectShapes1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.vectShapes1.Zoom = 1F;
            // The canvas becomes a child of the panel on the print tab, so each label shows there
            // as soon as it is drawn and refreshed.
            this.qrCodePanel.Controls.Add(vectShapes1);
        }

        /// <summary>
        /// Runs once when the form first loads: applies the language texts, reads the local address
        /// and attaches the scanner hook.
        /// </summary>
        private void FrmSequence_Load(object sender, EventArgs e)


        {
            string directoryPath = System.Windows.Forms.Application.StartupPath + @"\ConfigureInfo";
            Localization.ReadLanguage(this);
            DisplayDifferentCountryCode();
            sLocalIp = GlobalClass.GetIPAddress();
            // The handler is attached before Start so the very first scan already reaches
            // Listener_ScanerEvent.
            listener.BarCodeEvent += new BardCodeHooK.BardCodeDeletegate(Listener_ScanerEvent);
            listener.Start();
        }

        private void DisplayDifferentCountryCode(bool isShowRefId = true, string sRefId = "")
        {
        }

        private void Listener_ScanerEvent(BardCodeHooK.BarCodes barCodes)
        {
        }

        /// <summary>
        /// Splits "k=v;k=v" pairs. Parts without "=" are skipped, and only the first "=" splits, so
        /// "a=1;b;c=x=y" gives {a:"1", c:"x=y"}. An empty string gives an empty dictionary. A null
        /// input or a duplicate key returns null for the whole result.
        /// </summary>
        public static Dictionary<string, string> ParseToDictionary(string parameter)
        {
            try
            {
                var arr = parameter.Split(';');
                Dictionary<string, string> dictionary = new Dictionary<string, string>();

                for (int i = 0; i <= arr.Length - 1; i++)
                {
                    var s = arr[i];

                    int pos = s.IndexOf("=");
                    if (pos == -1)
                        continue;

                    // A part such as "=v" gives the empty string as its key.
                    var key = s.Substring(0, pos);
                    // The length is the rest of the part after the first "=": for "c=x=y", pos is
                    // 1 and the value is Substring(2, 3), which is "x=y"; "a=" gives an empty
                    // value.
                    var value = s.Substring(pos + 1, s.Length - pos - 1);

                    dictionary.Add(key, value);
                }

                return dictionary;
            }
            catch
            {
                return null;
            }
        }

        private void FrmSequence_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the scanner hook started in Load.
            listener.Stop();
            // A project form is closed together with this one only while it is hidden; a visible
            // one is left open.
            if (frmProject != null)
            {
                if (!frmProject.Visible)
                {
                    frmProject.Close();
                }
            }
            

        }


        /// <summary>
        /// Same checks as btnCode_Click, without the serial prefix check. The first failing check
        /// decides the logged message.
        /// </summary>
        bool IsCheckPass()
        {
            if (this.deviceInfoComboxs.SelectedIndex == 0)
            {
                this.writeLog(Color.Red, Font_10F, "未选择产品，请选择产品后重试!");
                return false;
            }

            // Combo indexes 1 to 6 have prefixes; any other index is refused here instead of
            // throwing on a later prefix lookup.
            if (!startSnCheck.ContainsKey( this.deviceInfoComboxs.SelectedIndex))
            {
                this.writeLog(Color.Red, Font_10F, "选择产品异常，请重新选择!");
                return false;
            }
            // Looks up the text exactly as typed; only the prefix check in btnCode_Click trims it.
            ProductSN testItemLog = ProductSNQuery.findBySn(iFactoryId, snText.Text);
            if (testItemLog == null)
            {
                this.writeLog(Color.Red, Font_10F, "该机身码无记录!");
                return false;
            }

            // Test status is checked before DCM here but after it in btnCode_Click, so a record
            // failing both logs a different first message in each.
            if (testItemLog.TestStatus != 1)
            {
                string t = "该号码未测试";
                // Status 2 gets the failed-test message; every other value except 1 gets the
                // untested message.
                if (testItemLog.TestStatus == 2)
                    t = "该号码测试失败，请重新测试后打印";
                this.writeLog(Color.Red, Font_10F, t);
                return false;
            }

            // dcmValue ranges from 1 to 999999, so converting it to Int32 cannot overflow.
            if (testItemLog.dcm != Convert.ToInt32(this.dcmValue.Value))
            {
                this.writeLog(Color.Green, Font_10F, "读取客户DCM为:" + testItemLog.dcm);
                this.writeLog(Color.Red, Font_10F, "客户DCM不匹配!");
                return false;
            }


            // A PrintStatus of 1 is the mark btnCode_Click writes through UpdateTestStatus, so a
            // serial prints once unless btnPrint_Click clears the mark after a print error.
            if (testItemLog.PrintStatus == 1)
            {
                this.writeLog(Color.Red, Font_10F, "该号码已打印，无法重复打印");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Checks in order: a product is selected, the record exists, DCM matches, the record
        /// passed testing, it is not yet printed, and the serial prefix matches the product. Then
        /// it draws both codes and marks the record printed.
        /// </summary>
        private void btnCode_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks up to the prefix test mirror IsCheckPass, so a button click meets the
                // same refusals as a scan.
                if (this.deviceInfoComboxs.SelectedIndex == 0)
                {
                    this.writeLog(Color.Red, Font_10F, "未选择产品，请选择产品后重试!");
                    return;
                }

                if (!startSnCheck.ContainsKey(this.deviceInfoComboxs.SelectedIndex))
                {
                    this.writeLog(Color.Red, Font_10F,  "选择产品异常，请重新选择!");
                    return;
                }
                // The canvas is cleared before lookup, so the previous label is gone even when a
                // check fails.
                vectShapes1.s.List.Clear();
                // On the scan path this is the second lookup of the same record, after the one in
                // IsCheckPass.
                ProductSN testItemLog = ProductSNQuery.findBySn(iFactoryId, snText.Text);
                if (testItemLog == null)
                {
                    this.writeLog(Color.Red, Font_10F, "该机身码无记录!");
                    return;
                }


                if (testItemLog.dcm != Convert.ToInt32(this.dcmValue.Value))
                {
                    this.writeLog(Color.Green, Font_10F, "读取客户DCM为:" + testItemLog.dcm);
                    this.writeLog(Color.Red, Font_10F, "客户DCM不匹配!");
                    return;
                }

                if (testItemLog.TestStatus != 1)
                {
                    string t = "该号码未测试";
                    if (testItemLog.TestStatus == 2)
                        t = "该号码测试失败，请重新测试后打印";
                    this.writeLog(Color.Red, Font_10F, t);
                    return;
                }
                if (testItemLog.PrintStatus == 1)
                {
                    this.writeLog(Color.Red, Font_10F, "该号码已打印，无法重复打印");
                    return;
                }

                // The prefix comes from the selected combo index: with index 2 a serial must start
                // with "308013189", and one starting with "308013188" is refused even though its
                // record passed every earlier check.
                if (! snText.Text.Trim().StartsWith( startSnCheck[this.deviceInfoComboxs.SelectedIndex]))
                {
                    this.writeLog(Color.Red, Font_10F, "输入的品号与产品不符合，当前产品" + this.deviceInfoComboxs.Text + ",当前品号：" + snText.Text + " 请核对");
                    return;
                }


                // 字体样式
                FontStyle fs = FontStyle.Regular;
                // 机身码转16开头
                string sHex = "ID:" + testItemLog.SerialNo.ToString("X12") + " Hex";
                string sSn = snText.Text;
                // These shared CsCont values are set to the same values before every drawing, here
                // and in PrintTestLabel.
                CsCont._FootCodeFontSize = new Font("思源黑体 Medium", 1f, fs);
                CsCont.codeFontX = 0f;
                CsCont.codeFontY = 0f;

                // Caption size for the main code; it is lowered to 5.5 before the secondary code
                // is drawn.
                float fMasterQrFontSize = 6.5f;
                // X12 gives 12 upper-case hex digits, zero-padded. For example, SerialNo 255 gives
                // "0000000000FF" and the label text "ID:0000000000FF Hex".
                vectShapes1.s.CommonQr((int)numericUpDown3.Value, (int)numericUpDown2.Value, 3, 3, testItemLog.SerialNo.ToString("X12"),
                    sHex,//变化
                    fMasterQrFontSize, snText.Text);
                // 副码
                fMasterQrFontSize = 5.5f;

                // The secondary code sits to the right of the main one. With the defaults its x is
                // 10 + 30 + 100 = 140.
                vectShapes1.s.CommonQrSpenl((int)numericUpDown4.Value, (int)numericUpDown5.Value, (int)nudXOffset.Value + 30 + (int)nudInterval.Value, 3, 
                 snText.Text, snText.Text, fMasterQrFontSize);


                // Repaints the canvas at once so the operator sees the new label before printing
                // it.
                vectShapes1.Refresh();



                //保存打印信息
                bool ok = ProductSNQuery.UpdateTestStatus(snText.Text, 1, 1);
                // The print status was written here, before Stampa runs. From then on, the
                // PrintStatus check refuses this serial number, unless the print fails.
                if (ok)
                    this.writeLog(Color.Green, Font_10F, "打印数据已更新，请打印");
                else
                    this.writeLog(Color.Red, Font_10F, "打印数据更新失败");


            }
            catch (System.Exception de)
            {
                // Any exception in the lookup, checks, drawing or update lands here and is logged
                // with its message; nothing is rethrown to the caller.
                this.writeLog(Color.Red, Font_10F, "打印数据更新失败"+de.Message);

          
            }

        }


        /// <summary>
        /// The caller has already rejected index 0. SelectedIndex must be a key of startSnCheck or
        /// the lookup throws.
        /// </summary>
        private void PrintTestLabel()
        {

            // Compared against the trimmed text, as in btnCode_Click.
            if (!snText.Text.Trim().StartsWith(startSnCheck[this.deviceInfoComboxs.SelectedIndex]))
            {
                this.writeLog(Color.Red, Font_10F, "输入的品号与产品不符合，当前产品" + this.deviceInfoComboxs.Text + ",当前品号：" + snText.Text + " 请核对");
                return;
            }

            Random r = new Random();
            // The random offset is 100 to 1998 inclusive.
            int iRand = r.Next(100, 1999);
            // With the offset the sample serial lies between 4301849684 and 4301851582, above the
            // UInt32 range, so it is held in a long; X12 still gives 12 hex digits.
            long testSn = 4301849584;
            testSn += iRand;
            // 字体样式
            FontStyle fs = FontStyle.Regular;
            // 机身码转16开头
            string sHex = "ID:" + testSn.ToString("X12") + " Hex";
            string sSn = snText.Text;
            CsCont._FootCodeFontSize = new Font("思源黑体 Medium", 1f, fs);
            CsCont.codeFontX = 0f;
            CsCont.codeFontY = 0f;

            float fMasterQrFontSize = 6.5f;
            // The canvas is cleared only after the prefix check, so a refused sample serial leaves
            // the previous label on the canvas.
            vectShapes1.s.List.Clear();
            vectShapes1.s.CommonQr((int)numericUpDown3.Value, (int)numericUpDown2.Value, 3, 3, testSn.ToString("X12"),
                sHex,//变化
                fMasterQrFontSize, snText.Text);
            // 副码
            fMasterQrFontSize = 5.5f;

            vectShapes1.s.CommonQrSpenl((int)numericUpDown4.Value, (int)numericUpDown5.Value, (int)nudXOffset.Value + 30 + (int)nudInterval.Value, 3,
             snText.Text, snText.Text, fMasterQrFontSize);


            // This path does no database lookup and writes no status, so a sample label can be
            // produced any number of times.
            vectShapes1.Refresh();
        }
        /// <summary>
        /// Callers pass red for refusals and errors and green for progress and read-back values.
        /// </summary>
        public void writeLog(Color color, Font font, string text)
        {
            // Invoke runs the update on the UI thread, so callers may be on any thread. It needs
            // the control's handle to exist already.
            TestResult.Invoke(new Action(() =>
            {
               
              
                // Colour and font are set before AppendText so the appended text takes them.
                TestResult.SelectionColor = color;
                TestResult.SelectionFont = font;

                // Each entry starts with the 24-hour time, for example "14:05:09:" followed by the
                // message, and ends with its own line break.
                TestResult.AppendText(DateTime.Now.ToString("HH:mm:ss") + ":" + text);
                TestResult.AppendText("\n");

                // ScrollToCaret keeps the newest entry in view, and Refresh repaints at once even
                // while the UI thread is still busy inside a scan handler.
                TestResult.ScrollToCaret();
                TestResult.Refresh();
            }));
        }


        

        /// <summary>
        /// The record's print status was already set when the label was generated: a print error
        /// is logged and clears it again, so the serial number can be printed once more.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Prints whatever the canvas holds; clicking without generating first prints the
                // last drawn label or an empty canvas.
                vectShapes1.Stampa();
             }
             catch (Exception ex)
            {
                // Uses the box text at the moment of the error; the scan path clears snText only
                // after this handler returns, so the serial is still there.
                ProductSNQuery.UpdateTestStatus(snText.Text, 1, 0);
                this.writeLog(Color.Red, Font_10F, "打印失败：" + ex.Message);
            }
        }

        private void snText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter ends a scan, and the whole check, generate and print sequence runs from this
            // branch.
            if (e.KeyCode == Keys.Return)
            {
                // The product check comes before the length check, so a missing product is
                // reported even for a short scan.
                if (this.deviceInfoComboxs.SelectedIndex == 0)
                {
                    this.writeLog(Color.Red, Font_10F, "未选择产品，请选择产品后重试!");
                    return;
                }

                // Scans shorter than 15 characters are ignored without a message. snText holds at
                // most 20.
                if (string.IsNullOrEmpty(snText.Text) || snText.Text.Length < 15)
                {
                    return;
                }
                // Exact match against the sample numbers, with no trimming; these skip every
                // record check below.
                if (testPrint.Contains(snText.Text))
                {
                    PrintTestLabel();
                    vectShapes1.Stampa();
                    return;
                }
                // IsCheckPass runs first so a rejected number logs "无法打印" and nothing is generated
                // or printed. btnCode_Click then repeats the checks and adds the prefix check.
                bool checkPassed = IsCheckPass();
                if (!checkPassed)
                {
                    this.writeLog(Color.Red, Font_10F, "无法打印");
                    return;
                }
                    
                // Generates, then prints, in that order, so btnPrint_Click sends the label just
                // drawn; the box is cleared afterwards whatever either handler logged.
                btnCode_Click(sender, e);
                btnPrint_Click(sender, e);
                // Clearing the box readies it for the next scan.
                snText.Clear();
            }

            // Space or Escape selects the whole text so the next scan replaces it instead of
            // appending to it.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Escape)
            {
                // 设置焦点
                this.snText.Focus();
                // 选择全部内容
                this.snText.Select(0, snText.Text.Length);
                // 选择全部内容
                this.snText.SelectAll();

            }
        }

        private void printPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 1 is the historyLog tab.
                if (this.printPage.SelectedIndex == 1)
                {
                    // Both lists are loaded again on every switch to the tab, so the grid shows
                    // current data each time it is opened.
                    List<RenvetoLog> testLogs = RenvetoLogQuery.GetList(3);
                    List<ProductSN> productSNs = ProductSNQuery.GetListByTestStatus(2);

                    // k keeps counting across both lists, so numbering runs on from the log rows
                    // into the product rows.
                    int k = 0;
                    // Cleared before the empty check, so an empty result leaves an empty grid and
                    // not the previous rows.
                    snDataGridview.Rows.Clear();
                    // With no log rows the method returns here, so no product rows are shown
                    // either.
                    if (testLogs == null || testLogs.Count == 0)
                    {
                        return;
                    }
                    foreach (RenvetoLog log in testLogs)
                    {
                  
                        // Log rows leave the machine-code and sequence columns blank and show the
                        // log time and action.
                        object[] objVal = new object[] { k, "", "", log.CreateTime, log.DoAction };
                        this.snDataGridview.Rows.Add(objVal);
                        k++;
                    }
                    foreach (ProductSN productLog in productSNs)
                    {
                        string sRemark = "";
                        if (productLog.TestStatus == 2)
                        {
                            sRemark = "测试失败，";
                        }
                        // A row is added only when PrintStatus is 1, and its remark then starts
                        // with the printed text in place of the failed-test text set just above.
                        if (productLog.PrintStatus == 1)
                        {
                            sRemark = "已打印";
                        }
                        else
                        {
                            continue;
                        }
                        // CreateTime is read as a tick count.
                        DateTime dt =  new DateTime(productLog.CreateTime);

                        // The SN goes to the Machine Code column and the hex SerialNo to the
                        // Sequence No. column, padded to 12 digits as on the label.
                        object[] objVal = new object[] { k, productLog.SN, productLog.SerialNo.ToString("X12"),dt.ToString("yy/MM/dd hh:mm:ss"), sRemark +productLog.Remark };
                        this.snDataGridview.Rows.Add(objVal);
                        k++;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Shared by all three address boxes. It rebuilds "a.b.c" and saves it on every change.
        /// </summary>
        private void nuAddress1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString(); 
                // Written under section Print, key address, the same entry the constructor reads
                // back on the next start.
                PublicVariable.iniDefault.WriteValue("Print", "address", strPhysicalAddress);
            }
            catch
            { }
        }
        //////////////////////////////////
        private void btnReadMode_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers the blocking read; it is reset after the catch, so a
                // failed read restores it too.
                Cursor.Current = Cursors.WaitCursor;
                MemorryReadAndWrite memorryReadWrite1 = new MemorryReadAndWrite();
                // The mode comes back in PublicVariable.strCurMode. An empty value shows no
                // message.
                memorryReadWrite1.Run(strPhysicalAddress, 10, 0);
                if (PublicVariable.strCurMode != "")
                {
                    // The shown text joins an ini string from section Public with the mode that
                    // was read back.
                    string str = PublicVariable.iniOthers.ReadValue("Public", "00053") + " " + PublicVariable.strCurMode;
                    DialogResult result = MessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }

            }
            catch
            { }
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Creates the licensed connection object in a separate server process. Returns null if
        /// creation fails.
        /// </summary>
        private IConnectionCustom CreateConnection()
        {
            IConnectionCustom conn;
            try
            {
                string strKey = "Demo";
                ClassCreatorClass classCreator = new ClassCreatorClass();
                // CLSCTX_LOCAL_SERVER asks COM to run the object in its own server process; any
                // failure during creation becomes null through the catch.
                conn = (IConnectionCustom)classCreator.CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", strKey);
            }
            catch
            {
                return null;
            }
            return conn;
        }
        private void btnRead_Click(object sender, EventArgs e)
        {
            // Fields are cleared first so values from a previous device cannot remain when a read
            // fails part way.
            setDefautDeviceInfo();
            // The dialog-based version read runs first, then the property read; each fills its own
            // fields, and a failure in one does not stop the other.
            btnReadInfo_Click(null,null);

            try
            {
                // Set again right before the property read, which replaces it with the maker name
                // only when its check passes.
                funutactureTbox.Text = "Unknown";
                readSpanelInfo();
                // tbMacDec is filled only when readSpanelInfo reaches its conversion block with
                // machine-code bytes, so an empty box skips the comparison.
                if (this.deviceInfoComboxs .SelectedIndex!=0)
                {

                    if (string.IsNullOrEmpty(this.tbMacDec.Text))
                        return;
                    // The decimal machine code must start with the prefix of the selected product.
                    // With the placeholder selected, no comparison is made.
                    if (!this.tbMacDec.Text.Trim().StartsWith(startSnCheck[this.deviceInfoComboxs.SelectedIndex]))
                    {
                        // The message names the selected product and the decimal machine code
                        // read, so the operator can see which side is wrong.
                        this.writeLog(Color.Red, Font_10F, "读取产品的品号与当前选择的产品"+ this.deviceInfoComboxs.Text + "不符,当前读取品号：" + this.tbMacDec.Text + " 请核对");
                        return;
                    }
                }
    
            }
            catch (Exception)
            {   
            }
        }



        #region 读取蓝线设备
        /// <summary>
        /// Returns dt1 minus dt2 in whole milliseconds, positive when dt1 is later. Only spans of
        /// about 24.8 days or less fit in Int32.
        /// </summary>
        public static Int32 Compare(DateTime dt1, DateTime dt2)
        {
            // The cast drops the fraction toward zero: 1.9 ms gives 1, and -1.9 ms gives -1.
            return (Int32)(dt1 - dt2).TotalMilliseconds;
        }
        #endregion

        /// <summary>
        /// Resets every identity field to its blank or default text before a new read.
        /// </summary>
        private void setDefautDeviceInfo()
        {
           lbDeviceProductIDH.Text = "0";
            // The placeholder has the same shape as the nibble-based version text written by
            // btnReadInfo_Click.
            lbDeviceAppVersion.Text = string.Format("0.0-0");
            maskTbox.Text = "";
            lbDeviceProductType.Text = "";
            funutactureTbox.Text = "Unknown";

            txtInt1.Text = "";
            txtHex1.Text = "";
            tbMacDec.Text = ""; 
            tbMACHex.Text = "";
            applicationTbox.Text = "";
            lbWaveVersion.Text = "";

            maskHex.Text = "";
            funutactureTboxHex.Text = "";
            lbDeviceProductTypeHex.Text = "";
            hardwareTboxHex.Text = "";
            lbDeviceAppVersionHex.Text = "";
            applicationTboxHex.Text = "";
            hardwareTbox.Text = "";
        }
        private void btnReadInfo_Click(object sender, EventArgs e)
        {

            try
            {

                // Cleared before the dialog so a success left from an earlier read cannot make
                // stale values appear.
                PublicVariable.isReadUpgradeDeviceInfoSuccess = false;
                //连接模块，读取模块信息：厂商、设备类型、应用程序版本
                int iIsTipDownLoad = 1;
                FrmDownloadShow frmDownloadShow = new FrmDownloadShow(strPhysicalAddress, iIsTipDownLoad, 6);
                // ShowDialog blocks until the read dialog closes. The dialog reports its result
                // through the PublicVariable fields checked below.
                frmDownloadShow.ShowDialog();

                // The product ID is the high and low bytes as two hex digits each. For example,
                // 0x01 and 0x2A give "012A".
                if (PublicVariable.isReadUpgradeDeviceInfoSuccess)
                {

                    //读产品型号
                    lbDeviceProductIDH.Text = PublicVariable.UpgradeDeviceInfoTmp.ProductIDH.ToString("X2") + PublicVariable.UpgradeDeviceInfoTmp.ProductIDL.ToString("X2");
                   

                    if (PublicVariable.isS)
                    {
                       
                        // The two bytes form one 16-bit value, split as 5/5/6 bits into format,
                        // version and subversion. Example: AppVersion 18, ReviseVersion 5 give
                        // 4613, binary 0001001000000101, shown as "[2]8.5". The split assumes the
                        // combined value fits in 16 bits.
                        string str = Convert.ToString(PublicVariable.UpgradeDeviceInfoTmp.AppVersion * 256 + PublicVariable.UpgradeDeviceInfoTmp.ReviseVersion, 2).PadLeft(16, '0');
                        string sFormat = str.Substring(0, 5);
                        string sVersion = str.Substring(5, 5);
                        string sSubversion = str.Substring(10, 6);

                        // The unformatted field shows the combined value in decimal, 4613 in the
                        // example above; the check below compares this text.
                        lbDeviceAppVersionHex.Text = (PublicVariable.UpgradeDeviceInfoTmp.AppVersion * 256 + PublicVariable.UpgradeDeviceInfoTmp.ReviseVersion).ToString();
                        int iFormat = Convert.ToInt32(sFormat, 2);
                        int iVersion = Convert.ToInt32(sVersion, 2);
                        int iSubversion = Convert.ToInt32(sSubversion, 2);
                        lbDeviceAppVersion.Text = string.Format("[{0}]{1}.{2}", iFormat, iVersion, iSubversion);


                        //检测mask信息是否正确
                        if ( "2112" != lbDeviceAppVersionHex.Text.Trim())
                        {
                            // A mismatch shows the error and returns before lbWaveVersion is set,
                            // so that field stays blank.
                            MessageBox.Show(this.hardwareLab.Text + " 异常/ERROR");
                            return;
                        }
                    }
                    else
                    {
                        // The high and low nibbles of AppVersion, then ReviseVersion, each as two
                        // hex digits. Example: AppVersion 0x23, ReviseVersion 0x07 give
                        // "02.03-07".
                        lbDeviceAppVersion.Text = ((PublicVariable.UpgradeDeviceInfoTmp.AppVersion & 0xF0) >> 4).ToString("X2") + "."
                        + (PublicVariable.UpgradeDeviceInfoTmp.AppVersion & 0xF).ToString("X2") + "-" + PublicVariable.UpgradeDeviceInfoTmp.ReviseVersion.ToString("X2");
                    }
                   
                   // Copied as delivered by the dialog; it is reached on both version branches
                   // once the read succeeded.
                   lbWaveVersion.Text = PublicVariable.UpgradeDeviceInfoTmp.WaveVersion;
                }
            }
            catch (Exception)
            {   
            }
        }
      
        /// <summary>
        /// Opens a bus connection to the address in the three boxes. It then reads and checks the
        /// mask, maker, serial number, machine code, product type, application and hardware fields,
        /// and finally looks the serial number up in the factory database.
        /// </summary>
        private void readSpanelInfo()
        {

            // str gathers the six serial bytes and str2 the machine-code bytes, both as
            // dot-separated hex until the second block converts them.
            string str = string.Empty;
            string str2 = string.Empty;
            // b marks that every check through the product type passed; while it is false the
            // second block shows the generic failure message.
            bool b = false;
            Cursor.Current = Cursors.WaitCursor;
            IConnectionCustom _conn = null;
            DeviceOpenError ret = DeviceOpenError.None;
            // Lists the configured bus interfaces, from which the one named by
            // KnxFalconCommunicate.strInterface is picked.
            IConnectionManager conManager = new ConnectionManagerClass();
            try
            {
                _ptrMemoryAccess = new PropertyAccessClass();

                if (_ptrMemoryAccess != null)
                {
                    _conn = CreateConnection();


                    if (!_conn.Equals(0))
                    {
                        // Eibnet mode, with the target taken from the boxes, which equals
                        // strPhysicalAddress once the boxes' change handler has run.
                        _conn.Mode = ConnectionMode.Eibnet;
                        string addr = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();

                        _conn.TargetAddress = addr;
                        object objParameters;
                        Guid fc;

                        // With no interface name configured, the default connection is used. A
                        // configured name that matches no entry also falls back to the default.
                        if (KnxFalconCommunicate.strInterface == null || KnxFalconCommunicate.strInterface == "")
                        {
                            objParameters = conManager.GetDefaultConnection().Parameters;
                              ret = _conn.Open2(conManager.GetDefaultConnection().guidEdi, objParameters);
                        }
                        else
                        {
                            bool IsNotExit = true;
                            // The first interface whose name matches exactly, case included, is
                            // opened and the loop stops.
                            for (int i = 0; i < conManager.Count; i++)
                            {
                                if (KnxFalconCommunicate.strInterface == conManager.Item(i).Name.ToString())
                                {
                                    IsNotExit = false;
                                    objParameters = conManager.Item(i).Parameters;
                                    fc = conManager.Item(i).guidEdi;
                                    ret = _conn.Open2(fc, objParameters);
                                    break;
                                }
                            }
                            if (IsNotExit)
                            {
                                objParameters = conManager.GetDefaultConnection().Parameters;
                                ret = _conn.Open2(conManager.GetDefaultConnection().guidEdi, objParameters);
                            }
                        }

                        if (ret == DeviceOpenError.None)
                        {
                            
                            // Property reads go through this connection, so it must be attached
                            // before any Read call.
                            _ptrMemoryAccess.Connection = (IConnection)_conn;

                            // FirmwareDescriptor gives the mask as an int; a value of -1 skips
                            // both mask fields and their check, leaving them blank.
                            int iMask = _conn.FirmwareDescriptor;
                            if (iMask != -1)
                            {
                                // The same mask in two bases: maskHex holds the decimal text and
                                // maskTbox the hex text, each left-padded to 4 characters.
                                // Example: 300 gives "0300" and "012C". Both must match for the
                                // check below to pass.
                                maskHex.Text = ((long)iMask).ToString().PadLeft(4, '0');
                                maskTbox.Text = ((long)iMask).ToString("X").PadLeft(4, '0');

                                //检测mask信息是否正确
                                if (maskHex.Text.Trim() != "1968" || maskTbox.Text != "07B0")
                                {
                                    MessageBox.Show(this.label5.Text + " 异常/ERROR");
                                    return;
                                }
                            }

                            // The reads below run in a fixed order. A failed check shows the
                            // label's text with " 异常/ERROR" and leaves the method, so later fields
                            // stay as setDefautDeviceInfo left them.
                            object obj = _ptrMemoryAccess.Read(0, 12, EibPropertyDataType.UnsignedInt, 1, 1);
                            // Only a value of exactly 1 passes; a null result or any other value
                            // stops the read with the maker-field error.
                            if (obj != null && (int)obj == 1)
                            {
                                isSpecialAddress = true;
                                funutactureTbox.Text = "Siemens";
                                funutactureTboxHex.Text = ((int)obj).ToString();

                            }
                            else
                            {
                                MessageBox.Show(this.label3.Text + " 异常/ERROR");
                                return;
                            }
                            if (!_ptrMemoryAccess.Equals(0))
                            {
                                // Generic06 yields six bytes, which matches the loop bound below.
                                object objSerialNumber = _ptrMemoryAccess.Read(0, 11, EibPropertyDataType.Generic06, 1, 1);
                               
                                for (int i = 0; i < 6; ++i)
                                {
                                    // Each of the 6 serial bytes becomes two hex digits joined by
                                    // dots, for example "00.00.00.00.01.00". The trailing dot is
                                    // removed next.
                                    str = str + GlobalClass.AddLeftZero(((byte[])objSerialNumber)[i].ToString("X"), 2) + ".";
                                }
                                str = str.Substring(0,(str.Length - 1));

                                object objPhsicAddress = null;
                                if (isSpecialAddress)
                                {
                                    objPhsicAddress = _ptrMemoryAccess.Read(6, 200, EibPropertyDataType.Generic10, 1, 1);
                                }
                                else
                                {
                                    objPhsicAddress = _ptrMemoryAccess.Read(0, 15, EibPropertyDataType.Generic10, 1, 1);
                                }
                               
                                    // Only bytes 2-9 of the 10-byte value are used. That gives 8
                                    // bytes, or 16 hex digits, for the machine code.
                                    for (int i = 2; i < 10; ++i)
                                    {
                                        str2 = str2 + GlobalClass.AddLeftZero(((byte[])objPhsicAddress)[i].ToString("X"), 2) + ".";
                                    }
                                    str2 = str2.Substring(0,(str2.Length - 1));
                                
                                lbDeviceProductTypeHex.Text = "";

                                object oProductType = _ptrMemoryAccess.Read(0, 15, EibPropertyDataType.Generic10, 1, 1);
                               
                                if (oProductType != null)
                                {
                                    // The 10 bytes become 20 hex characters with no separators.
                                    // They are compared against the fixed type strings below.
                                    for (int i = 0; i < 10; ++i)
                                    {
                                        // Each byte is padded to two hex digits, so ten bytes
                                        // always give 20 characters.
                                        lbDeviceProductTypeHex.Text += ((byte[])oProductType)[i].ToString("X").PadLeft(2, '0');
                                    }
                                }
                                // bTypes is set only if one of the known type strings matched. Any
                                // other value stops the read.
                                bool bTypes = false;
                               
                                //检测mask信息是否正确
                                if (lbDeviceProductTypeHex.Text.Trim() == "1675C108104245204300")
                                {
                                    lbDeviceProductType.Text = "5WG1 211-2AB13";
                                    bTypes = true;
                                }
                                if(lbDeviceProductTypeHex.Text.Trim() == "1675C108108245204300")
                                {
                                    lbDeviceProductType.Text = "5WG1 212-2AB13";
                                    bTypes = true;
                                }
                                if(lbDeviceProductTypeHex.Text.Trim() == "1675C108110245204300")
                                {
                                    lbDeviceProductType.Text = "5WG1 214-2AB13";
                                    bTypes = true;
                                }
                                // The three comparisons are independent, and at most one can match
                                // because the fixed strings differ.
                                if (!bTypes)
                                {
            
                                    MessageBox.Show(this.lb12.Text + " 异常/ERROR");
                                    return;
                                }
                                
                                b = true;

                                if (Marshal.IsComObject(_conn)) Marshal.ReleaseComObject(_conn);
                            }
                        }

                        // Generic05 yields five bytes, the five indexed below.
                        object objApp = _ptrMemoryAccess.Read(4, 13, EibPropertyDataType.Generic05, 1, 1);
                        if (objApp != null)
                        {
                           byte[] objs = (byte[])objApp;

                            // The first byte is shown in decimal and the other four in hex. For
                            // example, bytes 0,2,0x1B,0x05,0x12 give "00021B0512".
                            applicationTboxHex.Text = objs[0].ToString().PadLeft(2, '0');
                            applicationTboxHex.Text += objs[1].ToString("X").PadLeft(2, '0');
                            applicationTboxHex.Text += objs[2].ToString("X").PadLeft(2, '0');
                            applicationTboxHex.Text += objs[3].ToString("X").PadLeft(2, '0');
                            applicationTboxHex.Text += objs[4].ToString("X").PadLeft(2, '0');

                            // The label is chosen by the sum of the first two bytes. sApp joins
                            // bytes 2 and 3 without padding, so 0x1B,0x05 gives "1B5". appVersionHex 0x12 is
                            // shown as "V1.2".
                            string manufacturer = objs[0] + objs[1] == 1 ? "Siemens" : "Unknown";
                            string sApp = objs[2].ToString("X") + objs[3].ToString("X");
                            string appVersionHex = GlobalClass.AddLeftZero(objs[4].ToString("X"),2);
                            applicationTbox.Text = manufacturer + " " + sApp + " V" + appVersionHex.ToCharArray()[0].ToString() + "."
                                + appVersionHex.ToCharArray()[1].ToString();

                            //检测mask信息是否正确
                            if ("00019A2601" != applicationTboxHex.Text.Trim())
                            {
                                MessageBox.Show(this.label4.Text + " 异常/ERROR");
                                return;
                            }
                        }

                        object objH = _ptrMemoryAccess.Read(0, 78, EibPropertyDataType.Generic06, 1, 1);


                        // The display field starts with "$" and gets the bytes in hex, while the
                        // unformatted field gets them in decimal.
                        hardwareTbox.Text = "$";
                        hardwareTboxHex.Text = "";
                        if (objH != null)
                        {
                            byte[] objs = (byte[])objH;
                            // Each byte is written in decimal despite the field name. Byte 5 gives
                            // "05", but byte 200 gives "200", so the length varies.
                            for (int i = 0; i < objs.Length; i++)
                            {
                                hardwareTboxHex.Text += objs[i].ToString().PadLeft(2, '0');
                                hardwareTbox.Text += GlobalClass.AddLeftZero(objs[i].ToString("X"), 2);
                            }
                            hardwareTbox.Text.PadLeft(12, '0');

                        }

                        //检测mask信息是否正确
                        if (!hardwareTboxHex.Text.Trim().StartsWith("00040000000"))
                        {
                            MessageBox.Show(this.hardwareLab.Text + " 异常/ERROR");
                            return;
                        }
                    }
                }
            }
            catch
            {   
            }
            // A return in the block above leaves the method at once, so this cleanup and
            // conversion run only when no check there returned.
            try
            {
                if (_ptrMemoryAccess != null)
                {
                    if (_ptrMemoryAccess.Connection == null)
                    {
                        _conn = CreateConnection();
                        if (!_conn.Equals(0))
                        {
                            _conn.Mode = ConnectionMode.Eibnet;
                        }
                    }
                    // Releases the COM reader and nulls the field, so the next read starts with a
                    // new one.
                    if (Marshal.IsComObject(_ptrMemoryAccess)) Marshal.ReleaseComObject(_ptrMemoryAccess);
                    _ptrMemoryAccess = null;
                }
                if (_conn != null)
                {
                    if (Marshal.IsComObject(_conn)) Marshal.ReleaseComObject(_conn);
                    _conn = null;
                }
                // b becomes true only after the type check passes.
                if (!b)
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00005"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                string[] array = str.Split('.');
                // Worked example: serial bytes 00 00 00 00 01 00 give str "00.00.00.00.01.00",
                // txtHex1 "0000:00000100", txtInt1 "000000000100" and sKnxid "000000000256". The
                // database lookup below uses this decimal form, not the hex text.
                this.txtHex1.Text = array[0] + array[1] + ":" + array[2] + array[3] + array[4] + array[5];
                string sNum = str.Trim();
                sNum = sNum.Replace(".", "").Trim();
                string sKnxid = Convert.ToUInt64(sNum, 16).ToString().PadLeft(12, '0');

                txtInt1.Text = txtHex1.Text.Replace(":", "");
                this.tbMACHex.Text = this.tbMACHex.Text = "";
                if (!string.IsNullOrEmpty(str2.Trim()))
                {
                    this.tbMACHex.Text = str2;
                    string sMac = this.tbMACHex.Text;
                    sMac = sMac.Replace(".", "").Trim();
                    // The machine code is 8 bytes, at most 16 hex digits, so it fits UInt64 and
                    // its decimal text has at most 20 digits.
                    ulong unMac = Convert.ToUInt64(sMac, 16);
                    // 99999999999999999 is the largest 17-digit number, so only 18- and 19-digit
                    // values get padded. They are left-filled to 20 digits, with "3" or "30" in
                    // front. For example, 1234567890123456789 (19 digits) becomes
                    // "31234567890123456789". 20-digit values pass unchanged, and values of 17
                    // digits or fewer are shown unpadded.
                    if (unMac > 99999999999999999)
                    {
                        string macDecimal = unMac.ToString();
                        if (macDecimal.Length == 19)
                            this.tbMacDec.Text = "3" + macDecimal;
                        else if (macDecimal.Length == 18)
                            this.tbMacDec.Text = "30" + macDecimal;
                        else
                            this.tbMacDec.Text = macDecimal;
                    }
                    else
                        this.tbMacDec.Text = unMac.ToString();
                }


                if (!string.IsNullOrEmpty(sKnxid))
                {
                    // Only a missing record produces a message; a found record is neither shown
                    // nor used further here.
                    ProductSN ProductSNResut = ProductSNQuery.findByKnxID(Int64.Parse(sKnxid));
                    if (ProductSNResut == null)

                        MessageBox.Show("ID范围不正确 或ID不存在，请核实！！！", PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show("设备ID读取失败或者未写入！！！", PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            { }
            Cursor.Current = Cursors.Default;
        }

       

        #region 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Host panel for the label canvas that setDrawing adds.
        /// </summary>
        Panel qrCodePanel;
        private Button btnPrint;
        private Button btnCode;
        private TextBox snText;
        private Label label9;
        private Label label31;
        /// <summary>
        /// Gap added, together with nudXOffset and a fixed 30, to place the secondary code to the
        /// right of the main one.
        /// </summary>
        private NumericUpDown nudInterval;
        private Label label32;
        private NumericUpDown nudXOffset;
        private Label label33;
        private NumericUpDown ynmp;
        private GroupBox prinCodeBox;
        private Label label36;
        private Label label34;
        /// <summary>
        /// numericUpDown3 and numericUpDown2 size the main code and numericUpDown4 and
        /// numericUpDown5 the secondary one, each ranging from 1 to 9999.
        /// </summary>
        private NumericUpDown numericUpDown3;
        private NumericUpDown numericUpDown2;
        private Label label37;
        private Label label38;
        private NumericUpDown numericUpDown4;
        private NumericUpDown numericUpDown5;
        /// <summary>
        /// Item order must match the keys of startSnCheck; item 0 is the placeholder.
        /// </summary>
        private ComboBox deviceInfoComboxs;
        /// <summary>
        /// Log box that is written only through writeLog.
        /// </summary>
        private RichTextBox TestResult;
        private Label label1;
        private TabControl printPage;
        private TabPage print;
        private TabPage historyLog;
        /// <summary>
        /// Filled by printPage_SelectedIndexChanged each time the history tab is opened.
        /// </summary>
        private DataGridView snDataGridview;
        private TabPage readDevice;
        private GroupBox grp1;
        private Label lbWaveVersion;
        private Label lbWaveText;
        private Label lb12;
        private Label lbDeviceProductType;
        private Label lb9;
        private Label lbDeviceProductIDH;
        private Label lbDeviceAppVersion;
        private Label lb7;
        private Button btnRead;
        private Label lblAddress;
        private NumericUpDown nuAddress1;
        private NumericUpDown nuAddress3;
        private NumericUpDown nuAddress2;
        private Panel panel1;
        private Label funutactureTbox;
        private Label label3;
        private Label applicationTbox;
        private Label label4;
        private Label lbSerialId1;
        private TextBox txtInt1;
        private TextBox txtHex1;
        private Label hardwareLab;
        private Label hardwareTbox;
        private Label maskTbox;
        private Label label5;
        private Label label2;
        private TextBox tbMACHex;
        /// <summary>
        /// Holds the decimal machine code that btnRead_Click compares with the selected product's
        /// prefix.
        /// </summary>
        private TextBox tbMacDec;
        private Panel panel2;
        private TextBox applicationTboxHex;
        private TextBox lbDeviceAppVersionHex;
        private TextBox hardwareTboxHex;
        private TextBox lbDeviceProductTypeHex;
        private TextBox funutactureTboxHex;
        private TextBox maskHex;
        private Label label7;
        private Label label6;
        private Label label8;
        private Label label10;
        private Panel panel3;
        private Panel panel4;
        private Panel panel6;
        private Panel panel10;
        private Panel panel9;
        private Panel panel8;
        private Panel panel7;
        private Panel panel5;
        private Panel panel11;
        private Panel panel12;
        private Panel panel14;
        private Panel panel13;
        private DataGridViewTextBoxColumn clSort;
        private DataGridViewTextBoxColumn sn;
        private DataGridViewTextBoxColumn snno;
        private DataGridViewTextBoxColumn clTime;
        private DataGridViewTextBoxColumn clContent;
        private Label label11;
        /// <summary>
        /// Customer DCM that the print checks compare with the record's dcm value.
        /// </summary>
        private NumericUpDown dcmValue;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.qrCodePanel = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCode = new System.Windows.Forms.Button();
            this.snText = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.nudXOffset = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.ynmp = new System.Windows.Forms.NumericUpDown();
            this.prinCodeBox = new System.Windows.Forms.GroupBox();
            this.printPage = new System.Windows.Forms.TabControl();
            this.print = new System.Windows.Forms.TabPage();
            this.dcmValue = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.TestResult = new System.Windows.Forms.RichTextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.historyLog = new System.Windows.Forms.TabPage();
            this.snDataGridview = new System.Windows.Forms.DataGridView();
            this.clSort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.snno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.readDevice = new System.Windows.Forms.TabPage();
            this.grp1 = new System.Windows.Forms.GroupBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.maskHex = new System.Windows.Forms.TextBox();
            this.maskTbox = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.applicationTboxHex = new System.Windows.Forms.TextBox();
            this.lbDeviceAppVersionHex = new System.Windows.Forms.TextBox();
            this.hardwareTboxHex = new System.Windows.Forms.TextBox();
            this.lbDeviceProductTypeHex = new System.Windows.Forms.TextBox();
            this.funutactureTboxHex = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMACHex = new System.Windows.Forms.TextBox();
            this.tbMacDec = new System.Windows.Forms.TextBox();
            this.hardwareLab = new System.Windows.Forms.Label();
            this.hardwareTbox = new System.Windows.Forms.Label();
            this.txtHex1 = new System.Windows.Forms.TextBox();
            this.lbSerialId1 = new System.Windows.Forms.Label();
            this.txtInt1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nuAddress3 = new System.Windows.Forms.NumericUpDown();
            this.nuAddress2 = new System.Windows.Forms.NumericUpDown();
            this.btnRead = new System.Windows.Forms.Button();
            this.nuAddress1 = new System.Windows.Forms.NumericUpDown();
            this.lblAddress = new System.Windows.Forms.Label();
            this.applicationTbox = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.funutactureTbox = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb12 = new System.Windows.Forms.Label();
            this.lbDeviceProductType = new System.Windows.Forms.Label();
            this.lb9 = new System.Windows.Forms.Label();
            this.lbDeviceProductIDH = new System.Windows.Forms.Label();
            this.lbDeviceAppVersion = new System.Windows.Forms.Label();
            this.lb7 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lbWaveVersion = new System.Windows.Forms.Label();
            this.lbWaveText = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.deviceInfoComboxs = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ynmp)).BeginInit();
            this.prinCodeBox.SuspendLayout();
            this.printPage.SuspendLayout();
            this.print.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcmValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.historyLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.snDataGridview)).BeginInit();
            this.readDevice.SuspendLayout();
            this.grp1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).BeginInit();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // qrCodePanel
            // 
            this.qrCodePanel.Location = new System.Drawing.Point(39, 100);
            this.qrCodePanel.Name = "qrCodePanel";
            this.qrCodePanel.Size = new System.Drawing.Size(430, 210);
            this.qrCodePanel.TabIndex = 193;
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPrint.Location = new System.Drawing.Point(278, 509);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(101, 25);
            this.btnPrint.TabIndex = 195;
            this.btnPrint.Text = "打印标签";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCode
            // 
            this.btnCode.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCode.Location = new System.Drawing.Point(52, 509);
            this.btnCode.Name = "btnCode";
            this.btnCode.Size = new System.Drawing.Size(101, 25);
            this.btnCode.TabIndex = 194;
            this.btnCode.Text = "生成码";
            this.btnCode.UseVisualStyleBackColor = true;
            this.btnCode.Click += new System.EventHandler(this.btnCode_Click);
            // 
            // snText
            // 
            this.snText.Location = new System.Drawing.Point(122, 25);
            this.snText.MaxLength = 20;
            this.snText.Name = "snText";
            this.snText.Size = new System.Drawing.Size(327, 24);
            this.snText.TabIndex = 196;
            this.snText.Text = "62904219010100027000";
            this.snText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.snText_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 17);
            this.label9.TabIndex = 197;
            this.label9.Text = "机身码";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(18, 366);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(64, 17);
            this.label31.TabIndex = 200;
            this.label31.Text = "标签间距";
            // 
            // nudInterval
            // 
            this.nudInterval.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudInterval.Location = new System.Drawing.Point(110, 363);
            this.nudInterval.Maximum = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.nudInterval.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new System.Drawing.Size(64, 26);
            this.nudInterval.TabIndex = 199;
            this.nudInterval.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(49, 335);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(43, 17);
            this.label32.TabIndex = 202;
            this.label32.Text = "X偏移";
            // 
            // nudXOffset
            // 
            this.nudXOffset.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudXOffset.Location = new System.Drawing.Point(110, 331);
            this.nudXOffset.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudXOffset.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.nudXOffset.Name = "nudXOffset";
            this.nudXOffset.Size = new System.Drawing.Size(64, 26);
            this.nudXOffset.TabIndex = 201;
            this.nudXOffset.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(256, 338);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(43, 17);
            this.label33.TabIndex = 204;
            this.label33.Text = "Y偏移";
            // 
            // ynmp
            // 
            this.ynmp.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ynmp.Location = new System.Drawing.Point(315, 334);
            this.ynmp.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.ynmp.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.ynmp.Name = "ynmp";
            this.ynmp.Size = new System.Drawing.Size(64, 26);
            this.ynmp.TabIndex = 203;
            this.ynmp.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // prinCodeBox
            // 
            this.prinCodeBox.Controls.Add(this.printPage);
            this.prinCodeBox.Controls.Add(this.panel2);
            this.prinCodeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prinCodeBox.Location = new System.Drawing.Point(0, 0);
            this.prinCodeBox.Name = "prinCodeBox";
            this.prinCodeBox.Size = new System.Drawing.Size(1043, 731);
            this.prinCodeBox.TabIndex = 193;
            this.prinCodeBox.TabStop = false;
            // 
            // printPage
            // 
            this.printPage.Controls.Add(this.print);
            this.printPage.Controls.Add(this.historyLog);
            this.printPage.Controls.Add(this.readDevice);
            this.printPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPage.Location = new System.Drawing.Point(3, 81);
            this.printPage.Name = "printPage";
            this.printPage.SelectedIndex = 0;
            this.printPage.Size = new System.Drawing.Size(1037, 647);
            this.printPage.TabIndex = 215;
            this.printPage.SelectedIndexChanged += new System.EventHandler(this.printPage_SelectedIndexChanged);
            // 
            // print
            // 
            this.print.BackColor = System.Drawing.SystemColors.Control;
            this.print.Controls.Add(this.dcmValue);
            this.print.Controls.Add(this.label11);
            this.print.Controls.Add(this.btnCode);
            this.print.Controls.Add(this.label37);
            this.print.Controls.Add(this.btnPrint);
            this.print.Controls.Add(this.TestResult);
            this.print.Controls.Add(this.label38);
            this.print.Controls.Add(this.numericUpDown4);
            this.print.Controls.Add(this.snText);
            this.print.Controls.Add(this.numericUpDown5);
            this.print.Controls.Add(this.label9);
            this.print.Controls.Add(this.label36);
            this.print.Controls.Add(this.qrCodePanel);
            this.print.Controls.Add(this.label34);
            this.print.Controls.Add(this.label33);
            this.print.Controls.Add(this.numericUpDown3);
            this.print.Controls.Add(this.nudXOffset);
            this.print.Controls.Add(this.numericUpDown2);
            this.print.Controls.Add(this.label32);
            this.print.Controls.Add(this.label31);
            this.print.Controls.Add(this.nudInterval);
            this.print.Controls.Add(this.ynmp);
            this.print.Location = new System.Drawing.Point(4, 24);
            this.print.Name = "print";
            this.print.Padding = new System.Windows.Forms.Padding(3);
            this.print.Size = new System.Drawing.Size(1029, 619);
            this.print.TabIndex = 0;
            this.print.Text = "print";
            // 
            // dcmValue
            // 
            this.dcmValue.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dcmValue.Location = new System.Drawing.Point(122, 62);
            this.dcmValue.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dcmValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dcmValue.Name = "dcmValue";
            this.dcmValue.Size = new System.Drawing.Size(170, 26);
            this.dcmValue.TabIndex = 216;
            this.dcmValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 17);
            this.label11.TabIndex = 215;
            this.label11.Text = "客户DCM";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(270, 415);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(22, 17);
            this.label37.TabIndex = 212;
            this.label37.Text = "高";
            // 
            // TestResult
            // 
            this.TestResult.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TestResult.Location = new System.Drawing.Point(498, 20);
            this.TestResult.Name = "TestResult";
            this.TestResult.Size = new System.Drawing.Size(512, 572);
            this.TestResult.TabIndex = 213;
            this.TestResult.Text = "";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(270, 379);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(22, 17);
            this.label38.TabIndex = 211;
            this.label38.Text = "长";
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numericUpDown4.Location = new System.Drawing.Point(315, 411);
            this.numericUpDown4.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(64, 26);
            this.numericUpDown4.TabIndex = 210;
            this.numericUpDown4.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numericUpDown5.Location = new System.Drawing.Point(315, 376);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown5.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(64, 26);
            this.numericUpDown5.TabIndex = 209;
            this.numericUpDown5.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(70, 434);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(22, 17);
            this.label36.TabIndex = 208;
            this.label36.Text = "高";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(70, 397);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(22, 17);
            this.label34.TabIndex = 207;
            this.label34.Text = "长";
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numericUpDown3.Location = new System.Drawing.Point(110, 430);
            this.numericUpDown3.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(64, 26);
            this.numericUpDown3.TabIndex = 206;
            this.numericUpDown3.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numericUpDown2.Location = new System.Drawing.Point(110, 397);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(64, 26);
            this.numericUpDown2.TabIndex = 205;
            this.numericUpDown2.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // historyLog
            // 
            this.historyLog.BackColor = System.Drawing.SystemColors.Control;
            this.historyLog.Controls.Add(this.snDataGridview);
            this.historyLog.Location = new System.Drawing.Point(4, 24);
            this.historyLog.Name = "historyLog";
            this.historyLog.Padding = new System.Windows.Forms.Padding(3);
            this.historyLog.Size = new System.Drawing.Size(1029, 619);
            this.historyLog.TabIndex = 1;
            this.historyLog.Text = "Log history";
            // 
            // snDataGridview
            // 
            this.snDataGridview.AllowUserToAddRows = false;
            this.snDataGridview.AllowUserToDeleteRows = false;
            this.snDataGridview.AllowUserToResizeColumns = false;
            this.snDataGridview.AllowUserToResizeRows = false;
            this.snDataGridview.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.snDataGridview.BackgroundColor = System.Drawing.Color.White;
            this.snDataGridview.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.snDataGridview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.snDataGridview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clSort,
            this.sn,
            this.snno,
            this.clTime,
            this.clContent});
            this.snDataGridview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.snDataGridview.Location = new System.Drawing.Point(3, 3);
            this.snDataGridview.Name = "snDataGridview";
            this.snDataGridview.ReadOnly = true;
            this.snDataGridview.RowHeadersVisible = false;
            this.snDataGridview.RowHeadersWidth = 82;
            this.snDataGridview.RowTemplate.Height = 23;
            this.snDataGridview.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.snDataGridview.Size = new System.Drawing.Size(1023, 613);
            this.snDataGridview.TabIndex = 0;
            // 
            // clSort
            // 
            this.clSort.FillWeight = 33.5796F;
            this.clSort.HeaderText = "No.";
            this.clSort.Name = "clSort";
            this.clSort.ReadOnly = true;
            // 
            // sn
            // 
            this.sn.HeaderText = "Machine Code";
            this.sn.Name = "sn";
            this.sn.ReadOnly = true;
            // 
            // snno
            // 
            this.snno.HeaderText = "Sequence No.";
            this.snno.Name = "snno";
            this.snno.ReadOnly = true;
            // 
            // clTime
            // 
            this.clTime.FillWeight = 50.95785F;
            this.clTime.HeaderText = "Time";
            this.clTime.Name = "clTime";
            this.clTime.ReadOnly = true;
            // 
            // clContent
            // 
            this.clContent.FillWeight = 246.2216F;
            this.clContent.HeaderText = "Describe";
            this.clContent.Name = "clContent";
            this.clContent.ReadOnly = true;
            // 
            // readDevice
            // 
            this.readDevice.BackColor = System.Drawing.SystemColors.Control;
            this.readDevice.Controls.Add(this.grp1);
            this.readDevice.Location = new System.Drawing.Point(4, 24);
            this.readDevice.Name = "readDevice";
            this.readDevice.Size = new System.Drawing.Size(1029, 619);
            this.readDevice.TabIndex = 2;
            this.readDevice.Text = "Read Device";
            // 
            // grp1
            // 
            this.grp1.Controls.Add(this.panel14);
            this.grp1.Controls.Add(this.panel13);
            this.grp1.Controls.Add(this.panel3);
            this.grp1.Controls.Add(this.label10);
            this.grp1.Controls.Add(this.label7);
            this.grp1.Controls.Add(this.label6);
            this.grp1.Controls.Add(this.applicationTboxHex);
            this.grp1.Controls.Add(this.lbDeviceAppVersionHex);
            this.grp1.Controls.Add(this.hardwareTboxHex);
            this.grp1.Controls.Add(this.lbDeviceProductTypeHex);
            this.grp1.Controls.Add(this.funutactureTboxHex);
            this.grp1.Controls.Add(this.label2);
            this.grp1.Controls.Add(this.tbMACHex);
            this.grp1.Controls.Add(this.tbMacDec);
            this.grp1.Controls.Add(this.hardwareLab);
            this.grp1.Controls.Add(this.hardwareTbox);
            this.grp1.Controls.Add(this.txtHex1);
            this.grp1.Controls.Add(this.lbSerialId1);
            this.grp1.Controls.Add(this.txtInt1);
            this.grp1.Controls.Add(this.panel1);
            this.grp1.Controls.Add(this.applicationTbox);
            this.grp1.Controls.Add(this.label4);
            this.grp1.Controls.Add(this.funutactureTbox);
            this.grp1.Controls.Add(this.label3);
            this.grp1.Controls.Add(this.lb12);
            this.grp1.Controls.Add(this.lbDeviceProductType);
            this.grp1.Controls.Add(this.lb9);
            this.grp1.Controls.Add(this.lbDeviceProductIDH);
            this.grp1.Controls.Add(this.lbDeviceAppVersion);
            this.grp1.Controls.Add(this.lb7);
            this.grp1.Controls.Add(this.panel4);
            this.grp1.Controls.Add(this.panel6);
            this.grp1.Controls.Add(this.panel10);
            this.grp1.Controls.Add(this.panel9);
            this.grp1.Controls.Add(this.panel8);
            this.grp1.Controls.Add(this.panel7);
            this.grp1.Controls.Add(this.panel5);
            this.grp1.Controls.Add(this.panel11);
            this.grp1.Controls.Add(this.panel12);
            this.grp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grp1.Location = new System.Drawing.Point(0, 0);
            this.grp1.Name = "grp1";
            this.grp1.Size = new System.Drawing.Size(1029, 619);
            this.grp1.TabIndex = 1;
            this.grp1.TabStop = false;
            this.grp1.Text = "Device information(Current firmware)";
            // 
            // panel14
            // 
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Location = new System.Drawing.Point(137, 101);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(10, 416);
            this.panel14.TabIndex = 190;
            // 
            // panel13
            // 
            this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel13.Location = new System.Drawing.Point(353, 101);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(10, 416);
            this.panel13.TabIndex = 189;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.maskHex);
            this.panel3.Controls.Add(this.maskTbox);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Location = new System.Drawing.Point(8, 135);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(590, 43);
            this.panel3.TabIndex = 183;
            // 
            // maskHex
            // 
            this.maskHex.Location = new System.Drawing.Point(411, 8);
            this.maskHex.Name = "maskHex";
            this.maskHex.ReadOnly = true;
            this.maskHex.Size = new System.Drawing.Size(159, 24);
            this.maskHex.TabIndex = 173;
            // 
            // maskTbox
            // 
            this.maskTbox.AutoSize = true;
            this.maskTbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.maskTbox.Location = new System.Drawing.Point(152, 12);
            this.maskTbox.Name = "maskTbox";
            this.maskTbox.Size = new System.Drawing.Size(15, 17);
            this.maskTbox.TabIndex = 167;
            this.maskTbox.Text = "0";
            this.maskTbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(2, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 17);
            this.label5.TabIndex = 166;
            this.label5.Text = "Mask Version:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Calibri", 15F);
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(12, 107);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 24);
            this.label10.TabIndex = 182;
            this.label10.Text = "ETS5";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Calibri", 15F);
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(415, 104);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(169, 24);
            this.label7.TabIndex = 180;
            this.label7.Text = "Unformatted Value";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Calibri", 15F);
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(171, 107);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 24);
            this.label6.TabIndex = 179;
            this.label6.Text = "Value";
            // 
            // applicationTboxHex
            // 
            this.applicationTboxHex.Location = new System.Drawing.Point(419, 346);
            this.applicationTboxHex.Name = "applicationTboxHex";
            this.applicationTboxHex.ReadOnly = true;
            this.applicationTboxHex.Size = new System.Drawing.Size(159, 24);
            this.applicationTboxHex.TabIndex = 178;
            // 
            // lbDeviceAppVersionHex
            // 
            this.lbDeviceAppVersionHex.Location = new System.Drawing.Point(419, 304);
            this.lbDeviceAppVersionHex.Name = "lbDeviceAppVersionHex";
            this.lbDeviceAppVersionHex.ReadOnly = true;
            this.lbDeviceAppVersionHex.Size = new System.Drawing.Size(159, 24);
            this.lbDeviceAppVersionHex.TabIndex = 177;
            // 
            // hardwareTboxHex
            // 
            this.hardwareTboxHex.Location = new System.Drawing.Point(419, 265);
            this.hardwareTboxHex.Name = "hardwareTboxHex";
            this.hardwareTboxHex.ReadOnly = true;
            this.hardwareTboxHex.Size = new System.Drawing.Size(159, 24);
            this.hardwareTboxHex.TabIndex = 176;
            // 
            // lbDeviceProductTypeHex
            // 
            this.lbDeviceProductTypeHex.Location = new System.Drawing.Point(419, 224);
            this.lbDeviceProductTypeHex.Name = "lbDeviceProductTypeHex";
            this.lbDeviceProductTypeHex.ReadOnly = true;
            this.lbDeviceProductTypeHex.Size = new System.Drawing.Size(159, 24);
            this.lbDeviceProductTypeHex.TabIndex = 175;
            // 
            // funutactureTboxHex
            // 
            this.funutactureTboxHex.Location = new System.Drawing.Point(419, 185);
            this.funutactureTboxHex.Name = "funutactureTboxHex";
            this.funutactureTboxHex.ReadOnly = true;
            this.funutactureTboxHex.Size = new System.Drawing.Size(159, 24);
            this.funutactureTboxHex.TabIndex = 174;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 437);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 17);
            this.label2.TabIndex = 172;
            this.label2.Text = "Machine code:";
            // 
            // tbMACHex
            // 
            this.tbMACHex.Location = new System.Drawing.Point(161, 434);
            this.tbMACHex.MaxLength = 23;
            this.tbMACHex.Name = "tbMACHex";
            this.tbMACHex.ReadOnly = true;
            this.tbMACHex.Size = new System.Drawing.Size(158, 24);
            this.tbMACHex.TabIndex = 170;
            // 
            // tbMacDec
            // 
            this.tbMacDec.Location = new System.Drawing.Point(420, 430);
            this.tbMacDec.Name = "tbMacDec";
            this.tbMacDec.ReadOnly = true;
            this.tbMacDec.Size = new System.Drawing.Size(159, 24);
            this.tbMacDec.TabIndex = 171;
            // 
            // hardwareLab
            // 
            this.hardwareLab.AutoSize = true;
            this.hardwareLab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.hardwareLab.Location = new System.Drawing.Point(11, 269);
            this.hardwareLab.Name = "hardwareLab";
            this.hardwareLab.Size = new System.Drawing.Size(113, 17);
            this.hardwareLab.TabIndex = 168;
            this.hardwareLab.Text = "Hardware Version:";
            // 
            // hardwareTbox
            // 
            this.hardwareTbox.AutoSize = true;
            this.hardwareTbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.hardwareTbox.Location = new System.Drawing.Point(159, 269);
            this.hardwareTbox.Name = "hardwareTbox";
            this.hardwareTbox.Size = new System.Drawing.Size(15, 17);
            this.hardwareTbox.TabIndex = 169;
            this.hardwareTbox.Text = "0";
            this.hardwareTbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtHex1
            // 
            this.txtHex1.Enabled = false;
            this.txtHex1.Location = new System.Drawing.Point(160, 390);
            this.txtHex1.Name = "txtHex1";
            this.txtHex1.ReadOnly = true;
            this.txtHex1.Size = new System.Drawing.Size(158, 24);
            this.txtHex1.TabIndex = 165;
            // 
            // lbSerialId1
            // 
            this.lbSerialId1.AutoSize = true;
            this.lbSerialId1.Location = new System.Drawing.Point(11, 393);
            this.lbSerialId1.Name = "lbSerialId1";
            this.lbSerialId1.Size = new System.Drawing.Size(90, 17);
            this.lbSerialId1.TabIndex = 164;
            this.lbSerialId1.Text = "Serial number:";
            // 
            // txtInt1
            // 
            this.txtInt1.Enabled = false;
            this.txtInt1.Location = new System.Drawing.Point(420, 388);
            this.txtInt1.Name = "txtInt1";
            this.txtInt1.ReadOnly = true;
            this.txtInt1.Size = new System.Drawing.Size(158, 24);
            this.txtInt1.TabIndex = 163;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nuAddress3);
            this.panel1.Controls.Add(this.nuAddress2);
            this.panel1.Controls.Add(this.btnRead);
            this.panel1.Controls.Add(this.nuAddress1);
            this.panel1.Controls.Add(this.lblAddress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1023, 53);
            this.panel1.TabIndex = 162;
            // 
            // nuAddress3
            // 
            this.nuAddress3.Location = new System.Drawing.Point(273, 14);
            this.nuAddress3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nuAddress3.Name = "nuAddress3";
            this.nuAddress3.Size = new System.Drawing.Size(50, 24);
            this.nuAddress3.TabIndex = 158;
            this.nuAddress3.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nuAddress3.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // nuAddress2
            // 
            this.nuAddress2.Location = new System.Drawing.Point(204, 14);
            this.nuAddress2.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress2.Name = "nuAddress2";
            this.nuAddress2.Size = new System.Drawing.Size(50, 24);
            this.nuAddress2.TabIndex = 159;
            this.nuAddress2.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress2.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(335, 14);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(182, 26);
            this.btnRead.TabIndex = 160;
            this.btnRead.Text = "Read  device information";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // nuAddress1
            // 
            this.nuAddress1.Location = new System.Drawing.Point(133, 14);
            this.nuAddress1.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress1.Name = "nuAddress1";
            this.nuAddress1.Size = new System.Drawing.Size(50, 24);
            this.nuAddress1.TabIndex = 157;
            this.nuAddress1.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress1.ValueChanged += new System.EventHandler(this.nuAddress1_ValueChanged);
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(8, 16);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(96, 17);
            this.lblAddress.TabIndex = 156;
            this.lblAddress.Text = "Device address:";
            // 
            // applicationTbox
            // 
            this.applicationTbox.AutoSize = true;
            this.applicationTbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.applicationTbox.Location = new System.Drawing.Point(160, 349);
            this.applicationTbox.Name = "applicationTbox";
            this.applicationTbox.Size = new System.Drawing.Size(15, 17);
            this.applicationTbox.TabIndex = 23;
            this.applicationTbox.Text = "0";
            this.applicationTbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(11, 349);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(127, 17);
            this.label4.TabIndex = 22;
            this.label4.Text = "Application program:";
            // 
            // funutactureTbox
            // 
            this.funutactureTbox.AutoSize = true;
            this.funutactureTbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.funutactureTbox.Location = new System.Drawing.Point(159, 189);
            this.funutactureTbox.Name = "funutactureTbox";
            this.funutactureTbox.Size = new System.Drawing.Size(15, 17);
            this.funutactureTbox.TabIndex = 21;
            this.funutactureTbox.Text = "0";
            this.funutactureTbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(11, 189);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 17);
            this.label3.TabIndex = 20;
            this.label3.Text = "Device funutacture:";
            // 
            // lb12
            // 
            this.lb12.AutoSize = true;
            this.lb12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb12.Location = new System.Drawing.Point(11, 228);
            this.lb12.Name = "lb12";
            this.lb12.Size = new System.Drawing.Size(84, 17);
            this.lb12.TabIndex = 16;
            this.lb12.Text = "Product type:";
            // 
            // lbDeviceProductType
            // 
            this.lbDeviceProductType.AutoSize = true;
            this.lbDeviceProductType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceProductType.Location = new System.Drawing.Point(158, 227);
            this.lbDeviceProductType.Name = "lbDeviceProductType";
            this.lbDeviceProductType.Size = new System.Drawing.Size(69, 17);
            this.lbDeviceProductType.TabIndex = 17;
            this.lbDeviceProductType.Text = "      0            ";
            this.lbDeviceProductType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb9
            // 
            this.lb9.AutoSize = true;
            this.lb9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb9.Location = new System.Drawing.Point(11, 309);
            this.lb9.Name = "lb9";
            this.lb9.Size = new System.Drawing.Size(99, 17);
            this.lb9.TabIndex = 12;
            this.lb9.Text = "Product version:";
            // 
            // lbDeviceProductIDH
            // 
            this.lbDeviceProductIDH.AutoSize = true;
            this.lbDeviceProductIDH.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceProductIDH.Location = new System.Drawing.Point(162, 560);
            this.lbDeviceProductIDH.Name = "lbDeviceProductIDH";
            this.lbDeviceProductIDH.Size = new System.Drawing.Size(15, 17);
            this.lbDeviceProductIDH.TabIndex = 9;
            this.lbDeviceProductIDH.Text = "0";
            this.lbDeviceProductIDH.Visible = false;
            // 
            // lbDeviceAppVersion
            // 
            this.lbDeviceAppVersion.AutoSize = true;
            this.lbDeviceAppVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDeviceAppVersion.Location = new System.Drawing.Point(159, 309);
            this.lbDeviceAppVersion.Name = "lbDeviceAppVersion";
            this.lbDeviceAppVersion.Size = new System.Drawing.Size(15, 17);
            this.lbDeviceAppVersion.TabIndex = 13;
            this.lbDeviceAppVersion.Text = "0";
            this.lbDeviceAppVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb7
            // 
            this.lb7.AutoSize = true;
            this.lb7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb7.Location = new System.Drawing.Point(12, 560);
            this.lb7.Name = "lb7";
            this.lb7.Size = new System.Drawing.Size(72, 17);
            this.lb7.TabIndex = 8;
            this.lb7.Text = "Product ID:";
            this.lb7.Visible = false;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Location = new System.Drawing.Point(8, 174);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(590, 43);
            this.panel4.TabIndex = 184;
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Location = new System.Drawing.Point(8, 214);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(590, 43);
            this.panel6.TabIndex = 186;
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.label8);
            this.panel10.Location = new System.Drawing.Point(8, 422);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(590, 60);
            this.panel10.TabIndex = 186;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Calibri", 9F);
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(367, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(214, 14);
            this.label8.TabIndex = 181;
            this.label8.Text = "Read after downloading the database";
            // 
            // panel9
            // 
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Location = new System.Drawing.Point(8, 380);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(590, 43);
            this.panel9.TabIndex = 186;
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Location = new System.Drawing.Point(8, 338);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(590, 43);
            this.panel8.TabIndex = 186;
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Location = new System.Drawing.Point(8, 297);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(590, 43);
            this.panel7.TabIndex = 186;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Location = new System.Drawing.Point(8, 255);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(590, 43);
            this.panel5.TabIndex = 185;
            // 
            // panel11
            // 
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.lbWaveVersion);
            this.panel11.Controls.Add(this.lbWaveText);
            this.panel11.Location = new System.Drawing.Point(8, 481);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(590, 36);
            this.panel11.TabIndex = 187;
            // 
            // lbWaveVersion
            // 
            this.lbWaveVersion.AutoSize = true;
            this.lbWaveVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWaveVersion.Location = new System.Drawing.Point(152, 13);
            this.lbWaveVersion.Name = "lbWaveVersion";
            this.lbWaveVersion.Size = new System.Drawing.Size(15, 17);
            this.lbWaveVersion.TabIndex = 19;
            this.lbWaveVersion.Text = "0";
            // 
            // lbWaveText
            // 
            this.lbWaveText.AutoSize = true;
            this.lbWaveText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWaveText.Location = new System.Drawing.Point(2, 13);
            this.lbWaveText.Name = "lbWaveText";
            this.lbWaveText.Size = new System.Drawing.Size(87, 17);
            this.lbWaveText.TabIndex = 18;
            this.lbWaveText.Text = "Wave version:";
            // 
            // panel12
            // 
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Location = new System.Drawing.Point(8, 101);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(590, 36);
            this.panel12.TabIndex = 188;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.deviceInfoComboxs);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1037, 61);
            this.panel2.TabIndex = 216;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 17);
            this.label1.TabIndex = 214;
            this.label1.Text = "Select Product";
            // 
            // deviceInfoComboxs
            // 
            this.deviceInfoComboxs.DisplayMember = "BatchName";
            this.deviceInfoComboxs.FormattingEnabled = true;
            this.deviceInfoComboxs.Items.AddRange(new object[] {
            "选择产品",
            "智能控制面板 单联双键 塑料 钛白色",
            "智能控制面板 单联双键 塑料 灰金色",
            "智能控制面板 双联四键 塑料 钛白色",
            "智能控制面板 双联四键 塑料 灰金色",
            "智能控制面板 四联八键 塑料 钛白色",
            "智能控制面板 四联八键 塑料 灰金色"});
            this.deviceInfoComboxs.Location = new System.Drawing.Point(126, 16);
            this.deviceInfoComboxs.Name = "deviceInfoComboxs";
            this.deviceInfoComboxs.Size = new System.Drawing.Size(327, 23);
            this.deviceInfoComboxs.TabIndex = 195;
            this.deviceInfoComboxs.ValueMember = "Id";
            // 
            // FrmPrintCodeFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1043, 731);
            this.Controls.Add(this.prinCodeBox);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.MaximizeBox = false;
            this.Name = "FrmPrintCodeFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Code";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSequence_FormClosed);
            this.Load += new System.EventHandler(this.FrmSequence_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ynmp)).EndInit();
            this.prinCodeBox.ResumeLayout(false);
            this.printPage.ResumeLayout(false);
            this.print.ResumeLayout(false);
            this.print.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dcmValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.historyLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.snDataGridview)).EndInit();
            this.readDevice.ResumeLayout(false);
            this.grp1.ResumeLayout(false);
            this.grp1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
       
    }
}

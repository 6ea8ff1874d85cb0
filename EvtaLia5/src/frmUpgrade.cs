/*
 * Windows Forms window that upgrades the firmware of one KNX device, chosen by a three-part
 * address, from either a local .bin file or a file downloaded and decrypted after an online
 * firmware choice. btnFindA_Click parses a firmware image into the upgrade-file labels, and
 * btnRead_Click fills the device labels. btnAdd_Click checks that the device values can be read
 * and that the types match, then hands off to btnUpdateA_Click, which runs the upgrade dialog.
 * Around the upgrade, ReadMac and ReadSerialNumber capture two device property values through the
 * Falcon interop library, and btnModifyMAC and btnModifySeqnum write back any value the upgrade
 * changed. Each attempt becomes a grid row at the top, and dgvListA_RowsAdded mirrors it into
 * PublicVariable.myUpgradeList so getUpgradeList can rebuild the grid when the window opens again.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using DeviceCommon;
using CommonUserControl;
using System.Collections.Generic;
using System.Threading.Tasks;
using UploadProjectInfoToClound = DeviceCommon.UploadProjectInfoToClound;
using System.Runtime.InteropServices;
using System.Linq;
using System.IO;
using System.Data;
namespace EvtaLia._5
{
    public partial class frmUpgrade : Form
    {
        /// <summary>
        /// Address as three dot-separated numbers, matching the numeric boxes whose maxima are 15,
        /// 15 and 255. It is passed to FrmDownloadShow, the grid rows and the mode buttons. It is
        /// loaded from the ini file on Load, rebuilt when a box changes outside loading, and saved
        /// on close. ReadMac and the two write-back methods build their own local copy from the
        /// boxes instead.
        /// </summary>
        string strPhysicalAddress = "1.1.1";
        /// <summary>
        /// Seconds shown in lbUseTimeValue; reset to zero at the start of each upgrade and raised
        /// by one on every 1000 ms timer tick.
        /// </summary>
        int intTime = 0;
        /// <summary>
        /// True only while frmUpgrade_Load runs, so that setting the numeric boxes does not write
        /// the address back to the ini file, and re-adding stored rows does not copy them into
        /// PublicVariable.myUpgradeList a second time.
        /// </summary>
        bool isLoad = false;
        /// <summary>
        /// Set only when a file is picked in the open-file dialog; the cloud path leaves these as
        /// they were and works from tbLocationA.Text instead.
        /// </summary>
        string strFileName;
        string strFilePath;
        /// <summary>
        /// Dot-joined hex text of the two device values read before an upgrade. btnUpdateA_Click
        /// compares them with a fresh read afterwards, and btnModifyMAC and btnModifySeqnum write
        /// them back. Each read clears its field first, so after a failed read the field is empty.
        /// </summary>
        string strMacBeforeUpgrade = "";
        string strSeqnumBeforeUpgrade = "";
        /// <summary>
        /// Property-access object shared by the read and write methods. Each method creates a new
        /// one, uses it on an opened connection, then releases and nulls it before returning, so no
        /// call relies on an object left by an earlier one.
        /// </summary>
        EIBA.Interop.Falcon.IPropertyAccess _ptrMemoryAccess = null;
        public frmUpgrade()
        {
            // Builds the controls and wires the handlers declared in the designer part; no file or
            // device work happens until Load.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the upgrade-file labels from a firmware image. When isDownloadFromClound is true,
        /// the image is the downloaded file named in tbLocationA.Text and no dialog appears;
        /// otherwise the user picks a .bin file. Both branches search the bytes for a header
        /// pattern and decode the fields after it. Any failure, such as a missing file or a header
        /// too close to the end for the fields, lands in the catch and shows ini message 00040.
        /// </summary>
        private void btnFindA_Click(object sender, EventArgs e)
        {
            try
            {
                if(isDownloadFromClound)
                {
                    // Labels go back to placeholders first, so a file whose header is not found
                    // shows defaults instead of the previous file's values.
                    setDefautFileInfo();
                    FileStream file = new FileStream(tbLocationA.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] bytes = new byte[file.Length];
                    file.Read(bytes, 0, bytes.Length);
                    file.Flush();
                    file.Close();
                    // A non-null result replaces the raw bytes with the decrypted ones. A null
                    // result keeps the raw file bytes, and the header search still runs on them.
                    byte[] infoAll = DeviceCommon.HDLUDP.AesDecryptByte(bytes, "");
                    if(infoAll!=null)
                    {
                        string allFile = tbLocationA.Text;
                        // The decrypted bytes are written to a new GUID-named file in the Firmware
                        // folder under the startup path, and that file is deleted right away. Only
                        // the in-memory copy is used afterwards.
                        allFile = Application.StartupPath + "\\Firmware\\" + Guid.NewGuid().ToString();
                        FileStream fileTmp = new FileStream(allFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fileTmp.Write(infoAll, 0, infoAll.Length);
                        fileTmp.Close();
                        bytes = infoAll;
                        File.Delete(allFile);
                    }
                    // The pattern comes from the hidden lbProductHeader label's text through
                    // PublicFunction.StringToByte, so changing that label changes what is searched
                    // for.
                    byte[] productHeadByte = PublicFunction.StringToByte(lbProductHeader.Text.Trim());
                    int headIndex = 0;
                    bool isFind = false;
                    // Searches for the first offset j where every pattern byte matches. isFind is
                    // reset for each j, and the first mismatch breaks out of the inner loop. An
                    // empty pattern never sets isFind, so nothing is decoded. Example: a 3-byte
                    // pattern found at offset 100 gives headIndex 103 after the step below.
                    for (int j = 0; j < bytes.Length; j++)
                    {
                        isFind = false;
                        for (int k = 0; k < productHeadByte.Length; k++)
                        {
                            if ((j + k) < bytes.Length)
                            {
                                if (bytes[j + k] == productHeadByte[k])
                                {
                                    isFind = true;
                                }
                                else
                                {
                                    isFind = false;
                                    break;
                                }
                            }
                        }
                        if (isFind)
                        {
                            headIndex = j;
                            break;
                        }
                    }

                    if (isFind)
                    {
                        // Moves headIndex past the pattern to the first data byte. From there the
                        // layout is 2 ID bytes, 2 version bytes, then the product type text and
                        // the CPU text.
                        headIndex = productHeadByte.Length + headIndex;
                        // The product ID is the two bytes as four hex digits, first byte first, so
                        // 0x01 and 0x2A show as 012A.
                        ProductIDH.Text = bytes[headIndex].ToString("X2") + bytes[headIndex + 1].ToString("X2");

                        // With PublicVariable.isS set, the two version bytes form one 16-bit value
                        // split into 5, 5 and 6 bits. Example: 0x08 and 0x45 give binary
                        // 0000100001000101, so 00001, 00001 and 000101 show as [1]1.5.
                        // btnRead_Click uses the same split, so the device and file versions read
                        // alike.
                        if (PublicVariable.isS)
                        {
                            string tmp = Convert.ToString((bytes[headIndex + 2] * 256 + bytes[headIndex + 3]), 2).PadLeft(16, '0');
                            string tmp1 = tmp.Substring(0, 5);
                            string tmp2 = tmp.Substring(5, 5);
                            string tmp3 = tmp.Substring(10, 6);
                            int num1 = Convert.ToInt32(tmp1, 2);
                            int num2 = Convert.ToInt32(tmp2, 2);
                            int num3 = Convert.ToInt32(tmp3, 2);
                            ProductVersion.Text = string.Format("[{0}]{1}.{2}", num1, num2, num3);
                        }
                        else
                        {
                            // Otherwise the first byte's high and low nibbles and the second byte
                            // are each shown as two hex digits: 0x23 and 0x07 show as 02.03-07.
                            ProductVersion.Text = ((bytes[headIndex + 2] & 0xF0) >> 4).ToString("X2") + "." + (bytes[headIndex + 2] & 0x0F).ToString("X2") + "-" + bytes[headIndex + 3].ToString("X2");
                        }
                        // The type is first read as 12 bytes after the ID and version bytes. This
                        // short text decides which layout the rest of the record uses.
                        byte[] producttype = new byte[12];
                        Array.Copy(bytes, headIndex + 4, producttype, 0, producttype.Length);
                        this.ProductType.Text = PublicFunction.Byte2String(producttype).Trim();

                        // The test asks whether a listed name contains the decoded text, not the
                        // reverse, so a 13-character name cut to 12 bytes still matches its entry.
                        // Matching types use a 16-byte type field with the CPU text at offset 20.
                        // All others keep the 12-byte type and read the CPU text at offset 16.
                        if (("LY/TD0128414J".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM401".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM402".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM801".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM802".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM121 ".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM122".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM161".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-RM162".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-CM401".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-DM401".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-DM601".Contains(this.ProductType.Text)) ||
                        ("HKLS-WK-DM602".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-RM101".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-RM201".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-RM301".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-RM401".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-DM101".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-DM201".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-SIM401".Contains(this.ProductType.Text)) ||
                        ("HKLS-WL-SIM801".Contains(this.ProductType.Text)) ||
                            ("HKLS-WB-HPS001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WE-IRT001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-PW001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-LC001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-IPR001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-PCM001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WE-SIR001".Contains(this.ProductType.Text)) ||
                            ("HKLS-WF-SIR001".Contains(this.ProductType.Text)) ||
                            ("MPBT2-6B-KT.18".Contains(this.ProductType.Text)))
                        {
                            // The type is read again as 16 bytes from the same offset, replacing
                            // the cut 12-byte text.
                            producttype = new byte[16];
                            Array.Copy(bytes, headIndex + 4, producttype, 0, producttype.Length);
                            this.ProductType.Text = PublicFunction.Byte2String(producttype).Trim();
                            producttype = new byte[12];
                            Array.Copy(bytes, headIndex + 20, producttype, 0, producttype.Length);
                            this.CPU.Text = PublicFunction.Byte2String(producttype).Trim();
                        }
                        else
                        {
                            producttype = new byte[12];
                            Array.Copy(bytes, headIndex + 16, producttype, 0, producttype.Length);
                            this.CPU.Text = PublicFunction.Byte2String(producttype).Trim();
                        }
                    }
                }
                else
                {
                    // Nothing changes unless the dialog returns OK. The chosen path goes into the
                    // read-only text box, which btnAdd_Click checks for emptiness and
                    // btnUpdateA_Click passes to FrmDownloadShow.
                    if (DialogResult.OK == openFileDialog1.ShowDialog())
                    {
                        setDefautFileInfo();
                        strFileName = openFileDialog1.SafeFileName;
                        strFilePath = openFileDialog1.FileName;
                        tbLocationA.Text = strFilePath;
                        FileStream file = new FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        byte[] bytes = new byte[file.Length];
                        file.Read(bytes, 0, bytes.Length);
                        file.Flush();
                        file.Close();
                        // From here the search and decoding repeat the cloud branch step for step,
                        // but on the raw file bytes with no decryption.
                        byte[] productHeadByte = PublicFunction.StringToByte(lbProductHeader.Text.Trim());
                        int headIndex = 0;
                        bool isFind = false;
                        for (int j = 0; j < bytes.Length; j++)
                        {
                            isFind = false;
                            for (int k = 0; k < productHeadByte.Length; k++)
                            {
                                if ((j + k) < bytes.Length)
                                {
                                    if (bytes[j + k] == productHeadByte[k])
                                    {
                                        isFind = true;
                                    }
                                    else
                                    {
                                        isFind = false;
                                        break;
                                    }
                                }
                            }
                            if (isFind)
                            {
                                headIndex = j;
                                break;
                            }
                        }

                        if (isFind)
                        {
                            headIndex = productHeadByte.Length + headIndex;
                            ProductIDH.Text = bytes[headIndex].ToString("X2") + bytes[headIndex + 1].ToString("X2");

                            if (PublicVariable.isS)
                            {
                                string tmp = Convert.ToString((bytes[headIndex + 2] * 256 + bytes[headIndex + 3]), 2).PadLeft(16, '0');
                                string tmp1 = tmp.Substring(0, 5);
                                string tmp2 = tmp.Substring(5, 5);
                                string tmp3 = tmp.Substring(10, 6);
                                int num1 = Convert.ToInt32(tmp1, 2);
                                int num2 = Convert.ToInt32(tmp2, 2);
                                int num3 = Convert.ToInt32(tmp3, 2);
                                ProductVersion.Text = string.Format("[{0}]{1}.{2}", num1, num2, num3);
                            }
                            else
                            {
                                ProductVersion.Text = ((bytes[headIndex + 2] & 0xF0) >> 4).ToString("X2") + "." + (bytes[headIndex + 2] & 0x0F).ToString("X2") + "-" + bytes[headIndex + 3].ToString("X2");
                            }
                            byte[] producttype = new byte[12];
                            Array.Copy(bytes, headIndex + 4, producttype, 0, producttype.Length);
                            ProductType.Text = PublicFunction.Byte2String(producttype).Trim();

                            if (("LY/TD0128414J".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-RM401".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-RM402".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM801".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM802".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM121 ".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM122".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM161".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-RM162".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-CM401".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-DM401".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-DM601".Contains(this.ProductType.Text)) ||
                            ("HKLS-WK-DM602".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-RM101".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-RM201".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-RM301".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-RM401".Contains(this.ProductType.Text)) ||
                                ("HKLS-WL-DM101".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-DM201".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-SIM401".Contains(this.ProductType.Text)) ||
                            ("HKLS-WL-SIM801".Contains(this.ProductType.Text)) ||
                                ("HKLS-WB-HPS001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WE-IRT001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-PW001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-LC001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-IPR001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WK-PCM001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WE-SIR001".Contains(this.ProductType.Text)) ||
                                ("HKLS-WF-SIR001".Contains(this.ProductType.Text)) ||
                                ("MPBT2-6B-KT.18".Contains(this.ProductType.Text)))
                            {
                                producttype = new byte[16];
                                Array.Copy(bytes, headIndex + 4, producttype, 0, producttype.Length);
                                this.ProductType.Text = PublicFunction.Byte2String(producttype).Trim();
                                producttype = new byte[12];
                                Array.Copy(bytes, headIndex + 20, producttype, 0, producttype.Length);
                                this.CPU.Text = PublicFunction.Byte2String(producttype).Trim();
                            }
                            else
                            {
                                producttype = new byte[12];
                                Array.Copy(bytes, headIndex + 16, producttype, 0, producttype.Length);
                                this.CPU.Text = PublicFunction.Byte2String(producttype).Trim();
                            }
                        }
                    }
                }
                
            }
            catch 
            {
                DialogResult result = MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00040"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Resets the four upgrade-file labels. The version placeholder 0.0-0 follows the non-isS
        /// format.
        /// </summary>
        private void setDefautFileInfo() {
            try
            {
                this.ProductIDH.Text = "0";
            this.ProductVersion.Text = "0.0-0";
            this.CPU.Text = "";
            this.ProductType.Text = "";
            }
            catch { }
        }
        /// <summary>
        /// Same reset for the device labels, done before each device read so that a failed read
        /// leaves no stale values on screen.
        /// </summary>
        private void setDefautDeviceInfo()
        {
            lbDeviceProductIDH.Text = "0";
            lbDeviceAppVersion.Text = "0.0-0";
            lbDeviceCPU.Text = "";
            lbDeviceProductType.Text = "";
        }
        /// <summary>
        /// Sets the global flags, restores the saved address and rebuilds the grid. isLoad is held
        /// true around all of it, so the ValueChanged and RowsAdded handlers return at once.
        /// </summary>
        private void frmUpgrade_Load(object sender, EventArgs e)
        {
            isLoad = true;
            // These defaults agree with rbCheck1 and rb2, which start checked, so the flags match
            // the visible choices.
            PublicVariable.isNeedCheckUpradeFirmware = true;
            PublicVariable.isUseExtendedframeForUpgradeDevice = true;
            strPhysicalAddress = PublicVariable.iniDefault.ReadValue("Upgrade", "address");
            // An empty ini value falls back to 1.1.1. The text is split on dots, and each part
            // sets one numeric box in order.
            if (strPhysicalAddress == "")
                strPhysicalAddress = "1.1.1";
            this.nuAddress1.Value = Convert.ToInt32(strPhysicalAddress.Split('.')[0].ToString());
            this.nuAddress2.Value = Convert.ToInt32(strPhysicalAddress.Split('.')[1].ToString());
            this.nuAddress3.Value = Convert.ToInt32(strPhysicalAddress.Split('.')[2].ToString());
            // Localization runs after the boxes are set and before the grid is filled.
            Localization.ReadLanguage(this);
            getUpgradeList();
            isLoad = false;
        }
        /// <summary>
        /// Rebuilds the grid from PublicVariable.myUpgradeList in list order. New entries go to the
        /// front of both the grid and the list, so the newest attempt is on top again. A null or
        /// empty list leaves the grid empty, and errors are swallowed.
        /// </summary>
        private void getUpgradeList()
        {
            try
            {
            dgvListA.Rows.Clear();
            if (PublicVariable.myUpgradeList != null
                && PublicVariable.myUpgradeList.Count > 0)
                for (int i = 0; i < PublicVariable.myUpgradeList.Count; i++)
                {
                    dgvListA.Rows.Add(PublicVariable.myUpgradeList[i].obj);
                }
            }
            catch { }
        }
        /// <summary>
        /// Creates a Falcon connection object through the licensed class creator as a COM local
        /// server. Any failure returns null instead of throwing. Callers release the result with
        /// Marshal.ReleaseComObject.
        /// </summary>
        private EIBA.Interop.Falcon.IConnectionCustom CreateConnection()
        {
            string license = "Demo";

            EIBA.Interop.Falcon.IConnectionCustom connection;

            try
            {
                EIBA.Interop.Falcon.ClassCreatorClass ClassManager = new EIBA.Interop.Falcon.ClassCreatorClass();

                connection = (EIBA.Interop.Falcon.IConnectionCustom)ClassManager.CreateInstanceLic("Falcon.ConnectionObject", EIBA.Interop.Falcon.tagCLSCTX.CLSCTX_LOCAL_SERVER, "", license);
            }
            catch
            {
                return null;
            }
            return connection;
        }
        /// <summary>
        /// Parses semicolon-separated key=value pairs, splitting each at its first '=': a=1;b=x=y;c
        /// gives a to 1 and b to x=y, and c is skipped. A repeated key makes Dictionary.Add throw,
        /// and any exception, including one from a null input, returns null.
        /// </summary>
        public static Dictionary<string, string> ParseToDictionary(string parameter)
        {
            try
            {
                string[] paraArray = parameter.Split(';');
                Dictionary<string, string> paradic = new Dictionary<string, string>();
                for (int i = 0; i <= paraArray.Length - 1; i++)
                {
                    string para = paraArray[i];
                    int splitIndex = para.IndexOf("=");
                    if (splitIndex == -1)
                    {
                        continue;
                    }
                    string param = para.Substring(0, splitIndex);
                    string value = para.Substring(splitIndex + 1, para.Length - splitIndex - 1);
                    paradic.Add(param, value);
                }
                return paradic;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads a PDT_GENERIC_10 value from the device at the address in the numeric boxes and
        /// keeps bytes 2 to 9 in strMacBeforeUpgrade. When PublicVariable.isNeedCheckUpradeFirmware
        /// is false, it returns true with no bus access and leaves the field unchanged.
        /// isNeedShowMessageBox is true for the user-started read in btnAdd_Click and false for the
        /// silent polling in btnUpdateA_Click.
        /// </summary>
        public Boolean ReadMac(Boolean isNeedShowMessageBox = false)
        {
            Boolean isSuccess = false;
            if (!PublicVariable.isNeedCheckUpradeFirmware)
                return true;
            // Cleared before the read, so a failed read leaves an empty string, which
            // btnUpdateA_Click then sees as a changed value.
            strMacBeforeUpgrade = "";
            Cursor.Current = Cursors.WaitCursor;
            EIBA.Interop.Falcon.IConnectionCustom conn = null;
            EIBA.Interop.Falcon.DeviceOpenError res = EIBA.Interop.Falcon.DeviceOpenError.Open_Success;
            EIBA.Interop.Falcon.IConnectionManager iCM = new EIBA.Interop.Falcon.ConnectionManagerClass();
            try
            {
                _ptrMemoryAccess = new EIBA.Interop.Falcon.PropertyAccessClass();
                if (_ptrMemoryAccess != null)
                {
                    conn = CreateConnection();
                    if (!conn.Equals(0))
                    {
                        // Routing mode with the address from the boxes. The local
                        // strPhysicalAddress hides the field, so the field is not touched here.
                        conn.Mode = EIBA.Interop.Falcon.ConnectionMode.Routing;
                        var strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();
                        conn.TargetAddress = strPhysicalAddress;
                        var strConfig = "";
                        // Interface choice: with no name in KnxFalconCommunicate.strInterface, the
                        // default connection opens. Otherwise the connection manager's entries are
                        // searched by name, and the default is used if none matches. The other
                        // read and write methods repeat this choice.
                        if (KnxCommunication.KnxFalconCommunicate.strInterface==null || KnxCommunication.KnxFalconCommunicate.strInterface=="")
                        {
                            var Parameters = iCM.GetDefaultConnection().Parameters;
                            res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                        }
                        else
                        {
                            Boolean isNotFindInterface = true;
                            for (int i = 0; i < iCM.Count; i++)
                            {
                                if (KnxCommunication.KnxFalconCommunicate.strInterface == iCM.Item(i).Name.ToString())
                                {
                                    isNotFindInterface = false;
                                    var Parameters = iCM.Item(i).Parameters;
                                    Dictionary<string, string> strDictionary = ParseToDictionary(Parameters.ToString());
                                    strDictionary.TryGetValue("IpAddr", out strConfig);
                                    res = conn.Open2(iCM.Item(i).guidEdi, Parameters);
                                    break;
                                }
                            }
                            if (isNotFindInterface)
                            {
                                var Parameters = iCM.GetDefaultConnection().Parameters;
                                res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                            }
                        }
                        // Only a successful open hands the connection to the property accessor;
                        // any other result leaves isSuccess false.
                        if (res == EIBA.Interop.Falcon.DeviceOpenError.Open_Success)
                        {
                            _ptrMemoryAccess.Connection = (EIBA.Interop.Falcon.IConnection)conn;
                            if (!_ptrMemoryAccess.Equals(0))
                            {
                                byte[] reg = null;
                                if (System.Runtime.InteropServices.Marshal.IsComObject(conn)) System.Runtime.InteropServices.Marshal.ReleaseComObject(conn);
                                // Bytes 2 to 9 of the returned array become eight hex fields
                                // joined by dots, and the Substring cuts the trailing dot. Bytes 0
                                // and 1 are left out here; btnModifyMAC later keeps them as the
                                // device holds them.
                                reg = (byte[])_ptrMemoryAccess.Read(0, 15, EIBA.Interop.Falcon.EibPropertyDataType.PDT_GENERIC_10, 1, 1);
                                for (int i = 2; i < 10; i++)
                                {
                                    strMacBeforeUpgrade = strMacBeforeUpgrade + GlobalClass.AddLeftZero(reg[i].ToString("X"), 2) + ".";
                                }
                                strMacBeforeUpgrade = strMacBeforeUpgrade.Substring(0, strMacBeforeUpgrade.Length - 1);
                                isSuccess = true;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // With the flag set, the full exception text is shown; the text goes to the debug
                // output either way.
                if (isNeedShowMessageBox)
                {
                    MessageBox.Show(ex.ToString());
                }
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            // Cleanup runs on success and failure alike: both COM objects are released and nulled.
            // After that, a failure with the flag set shows ini message 00005.
            try
            {
                if (_ptrMemoryAccess != null)
                {
                    if (Marshal.IsComObject(_ptrMemoryAccess)) Marshal.ReleaseComObject(_ptrMemoryAccess);
                    _ptrMemoryAccess = null;
                }
                if (conn != null)
                {
                    if (Marshal.IsComObject(conn)) Marshal.ReleaseComObject(conn);
                    conn = null;
                }
                if (!isSuccess)
                {
                    if (isNeedShowMessageBox)
                    {
                        MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00005"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch { }
            return isSuccess;
        }
        /// <summary>
        /// Same flow as ReadMac for a PDT_GENERIC_06 value, keeping all six bytes in
        /// strSeqnumBeforeUpgrade as dot-joined hex. It also returns true at once when checking is
        /// off. Unlike ReadMac, it swallows exceptions without a message and resets the cursor
        /// before returning.
        /// </summary>
        bool ReadSerialNumber(Boolean isNeedShowMessageBox = false)
        {
            Boolean isSuccess = false;
            if (!PublicVariable.isNeedCheckUpradeFirmware)
                return true;
            strSeqnumBeforeUpgrade = "";
            Cursor.Current = Cursors.WaitCursor;
            EIBA.Interop.Falcon.IConnectionCustom conn = null;
            EIBA.Interop.Falcon.DeviceOpenError res = EIBA.Interop.Falcon.DeviceOpenError.Open_Success;
            EIBA.Interop.Falcon.IConnectionManager iCM = new EIBA.Interop.Falcon.ConnectionManagerClass();
            try
            {
                _ptrMemoryAccess = new EIBA.Interop.Falcon.PropertyAccessClass();
                if (_ptrMemoryAccess != null)
                {
                    conn = CreateConnection();
                    if (!conn.Equals(0))
                    {
                        conn.Mode = EIBA.Interop.Falcon.ConnectionMode.Routing;
                        var strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();
                        conn.TargetAddress = strPhysicalAddress;
                        if (KnxCommunication.KnxFalconCommunicate.strInterface == null || KnxCommunication.KnxFalconCommunicate.strInterface == "")
                        {
                            var Parameters = iCM.GetDefaultConnection().Parameters;
                            res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                        }
                        else
                        {
                            Boolean isNotFindInterface = true;
                            for (int i = 0; i < iCM.Count; i++)
                            {
                                if (KnxCommunication.KnxFalconCommunicate.strInterface == iCM.Item(i).Name.ToString())
                                {
                                    isNotFindInterface = false;
                                    var Parameters = iCM.Item(i).Parameters;
                                    res = conn.Open2(iCM.Item(i).guidEdi, Parameters);
                                    break;
                                }
                            }
                            if (isNotFindInterface)
                            {
                                var Parameters = iCM.GetDefaultConnection().Parameters;
                                res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                            }
                        }
                        if (res == EIBA.Interop.Falcon.DeviceOpenError.Open_Success)
                        {
                            _ptrMemoryAccess.Connection = (EIBA.Interop.Falcon.IConnection)conn;
                            if (!_ptrMemoryAccess.Equals(0))
                            {
                                byte[] reg = null;
                                // All six returned bytes are used, so the text has six fields and
                                // five dots.
                                reg = (byte[])_ptrMemoryAccess.Read(0, 11, EIBA.Interop.Falcon.EibPropertyDataType.PDT_GENERIC_06, 1, 1);
                                for (int i = 0; i < 6; i++)
                                {
                                    strSeqnumBeforeUpgrade = strSeqnumBeforeUpgrade + GlobalClass.AddLeftZero(reg[i].ToString("X"), 2) + ".";
                                }
                                strSeqnumBeforeUpgrade = strSeqnumBeforeUpgrade.Substring(0, strSeqnumBeforeUpgrade.Length - 1);
                                isSuccess = true;
                                if (System.Runtime.InteropServices.Marshal.IsComObject(conn)) System.Runtime.InteropServices.Marshal.ReleaseComObject(conn);
                            }
                        }
                    }
                }
            }
            catch 
            {
                
            }
            try
            {
                if (_ptrMemoryAccess != null)
                {
                    if (Marshal.IsComObject(_ptrMemoryAccess)) Marshal.ReleaseComObject(_ptrMemoryAccess);
                    _ptrMemoryAccess = null;
                }
                if (conn != null)
                {
                    if (Marshal.IsComObject(conn)) Marshal.ReleaseComObject(conn);
                    conn = null;
                }
                if (!isSuccess)
                {
                    if (isNeedShowMessageBox)
                        MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00005"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch { }
            Cursor.Current = Cursors.Default;
            return isSuccess;
        }
        /// <summary>
        /// Upgrade button handler. It reads both device values, then in checking mode refreshes the
        /// device labels and compares product types before calling btnUpdateA_Click. Each refusal
        /// shows an ini message and starts no upgrade. A failed value read records a failed row
        /// instead.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty path stops with message 00043 before any bus access.
                if (tbLocationA.Text.Trim() == "")
                {
                    DialogResult result = MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00043"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                //查询mac
                var macRead = ReadMac(true);
                //查询seqrum
                Thread.Sleep(3000);
                // The serial read follows the MAC read after a 3-second pause. Both run before the
                // test below, so a failed MAC read still leads to a serial read and its own
                // message box.
                var serialRead = ReadSerialNumber(true);
                if (macRead & serialRead)
                {
                    if (PublicVariable.isNeedCheckUpradeFirmware)
                    {
                        // Called directly to refresh the device labels; its outcome comes back
                        // only through PublicVariable.isReadUpgradeDeviceInfoSuccess.
                        btnRead_Click(null, null);
                        if (PublicVariable.isReadUpgradeDeviceInfoSuccess)
                        {
                            // The trimmed device type must contain the trimmed file type, so
                            // device ABC-12X passes for file ABC-12, and an empty file type passes
                            // for any device.
                            if (lbDeviceProductType.Text.Trim().Contains(ProductType.Text .Trim()))
                            {
                                // PublicVariable.isSupportUpgradebyReadInfo decides whether a
                                // matching device is upgraded or refused with message 00051.
                                if (PublicVariable.isSupportUpgradebyReadInfo)
                                {
                                    btnUpdateA_Click(null, null);
                                }
                                else {
                                    DialogResult result = MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00051"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                }
                            }
                            else
                            {
                                DialogResult result = MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00044"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        else
                        {
                            DialogResult result = MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00050"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    else
                    {
                        // With checking off, both reads returned true without bus access, so the
                        // upgrade starts straight away.
                        btnUpdateA_Click(null, null);
                    }
                }
                else
                {
                    // A failed read adds a failed-attempt row at the top without upgrading. The
                    // device fields stay empty unless checking is on, in which case the version
                    // column shows old>>>new. Time parts are not zero-padded, so a minute of 7
                    // shows as 7.
                    string strIDH = "";
                    string strType = "";
                    string strCPU = "";
                    string strResult = PublicVariable.iniOthers.ReadValue("Public", "00046");
                    string tmpVersion = "";
                    string curTimeTmp = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + "  " + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();
                    if (PublicVariable.isNeedCheckUpradeFirmware)
                    {
                        strIDH = lbDeviceProductIDH.Text;
                        strType = lbDeviceProductType.Text;
                        strCPU = lbDeviceCPU.Text;
                        tmpVersion = lbDeviceAppVersion.Text + ">>>" + ProductVersion.Text ;
                    }
                    object[] obj = new object[] { strPhysicalAddress, strIDH, strType, strCPU, strResult, tbLocationA.Text, tmpVersion ,curTimeTmp};
                    dgvListA.Rows.Insert(0, obj);
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Refreshes the device labels by running FrmDownloadShow modally with code 6 at
        /// strPhysicalAddress. Errors are swallowed, leaving the labels at their reset values.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                setDefautDeviceInfo();
                PublicVariable.isReadUpgradeDeviceInfoSuccess = false;
                // The wave checkbox passes 1 instead of 0, so the wave version is requested as
                // well.
                int IsWithWaveForm = 0;
                if (chbWave.Checked)
                {
                    IsWithWaveForm = 1;
                }
                // The outcome is read back from PublicVariable.isReadUpgradeDeviceInfoSuccess,
                // reset to false above, and from PublicVariable.UpgradeDeviceInfoTmp.
                FrmDownloadShow downfrm = new FrmDownloadShow(strPhysicalAddress, IsWithWaveForm, 6);
                downfrm.ShowDialog();
                if (PublicVariable.isReadUpgradeDeviceInfoSuccess)
                {
                    // The ID shows the high then the low byte in hex. The version uses the same
                    // isS bit split or nibble format as the file labels, with AppVersion as the
                    // first byte and ReviseVersion as the second.
                    lbDeviceProductIDH.Text = PublicVariable.UpgradeDeviceInfoTmp.ProductIDH.ToString("X2") + PublicVariable.UpgradeDeviceInfoTmp.ProductIDL.ToString("X2");
                    if (PublicVariable.isS)
                    {
                        string tmp = Convert.ToString((PublicVariable.UpgradeDeviceInfoTmp.AppVersion * 256 + PublicVariable.UpgradeDeviceInfoTmp.ReviseVersion), 2).PadLeft(16, '0');
                        string tmp1 = tmp.Substring(0, 5);
                        string tmp2 = tmp.Substring(5, 5);
                        string tmp3 = tmp.Substring(10, 6);
                        int num1 = Convert.ToInt32(tmp1, 2);
                        int num2 = Convert.ToInt32(tmp2, 2);
                        int num3 = Convert.ToInt32(tmp3, 2);
                        lbDeviceAppVersion.Text = string.Format("[{0}]{1}.{2}", num1, num2, num3);
                    }
                    else
                    {
                        lbDeviceAppVersion.Text = ((PublicVariable.UpgradeDeviceInfoTmp.AppVersion & 0xF0) >> 4).ToString("X2") + "." + (PublicVariable.UpgradeDeviceInfoTmp.AppVersion & 0x0F).ToString("X2") + "-" + PublicVariable.UpgradeDeviceInfoTmp.ReviseVersion.ToString("X2");
                    }
                    lbDeviceCPU.Text = PublicVariable.UpgradeDeviceInfoTmp.strCPU;
                    lbDeviceProductType.Text = PublicVariable.UpgradeDeviceInfoTmp.strProductType;
                    if (IsWithWaveForm == 1)
                    {
                        lbWaveVersion.Text = PublicVariable.UpgradeDeviceInfoTmp.WaveVersion;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shared ValueChanged handler of all three numeric boxes. Outside loading, it rebuilds
        /// strPhysicalAddress and saves it to the ini file at once; boxes 1, 2 and 30 give 1.2.30.
        /// </summary>
        private void nuAddress1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoad)
                    return;
                strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();
                PublicVariable.iniDefault.WriteValue("Upgrade", "address", strPhysicalAddress);
            }
            catch { }
        }

        /// <summary>
        /// Removes every grid row whose first cell reads true, in any letter case.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvListA.Rows.Count == 0)
                    return;
                List<int> removelist = new List<int>();
                // Rows are scanned from last to first and removed in that descending order, so
                // removing one row never shifts the index of a row still to be removed. A null
                // first cell throws during the scan, before any removal, so nothing is deleted
                // then.
                for (int i = dgvListA.RowCount - 1; i >= 0; i--)
                {
                    if (dgvListA[0, i].Value.ToString().ToLower() == "true")
                    {
                        removelist.Add(i);
                    }
                }
                foreach (int item in removelist)
                {
                    dgvListA.Rows.RemoveAt(item);
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes the saved bytes of strMacBeforeUpgrade back into the device's PDT_GENERIC_10
        /// value, using the same connection steps as ReadMac. Any failure shows ini message 00006;
        /// no flag silences it.
        /// </summary>
        public void btnModifyMAC()
        {
            Boolean isSuccess = false;
            Cursor.Current = Cursors.WaitCursor;
            EIBA.Interop.Falcon.IConnectionCustom conn = null;
            EIBA.Interop.Falcon.DeviceOpenError res = EIBA.Interop.Falcon.DeviceOpenError.Open_Success;
            EIBA.Interop.Falcon.IConnectionManager iCM = new EIBA.Interop.Falcon.ConnectionManagerClass();
            try
            {
                string strtmp1 = "";
                // The saved hex text is turned back into space-separated decimal numbers for the
                // Write call: 0A.FF becomes 10 255 with a trailing space.
                string[] strings = strMacBeforeUpgrade.Trim().Split('.');
                for (int i = 0; i < strings.Length; i++)
                {
                    strtmp1 = strtmp1 + Convert.ToInt32(GlobalClass.AddLeftZero(strings[i], 2), 16).ToString() + " ";
                }
                _ptrMemoryAccess = new EIBA.Interop.Falcon.PropertyAccessClass();
                if (_ptrMemoryAccess != null)
                {
                    conn = CreateConnection();
                    if (!conn.Equals(0))
                    {
                        conn.Mode = EIBA.Interop.Falcon.ConnectionMode.Routing;
                        var strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();
                        conn.TargetAddress = strPhysicalAddress;
                        if (KnxCommunication.KnxFalconCommunicate.strInterface == null || KnxCommunication.KnxFalconCommunicate.strInterface == "")
                        {
                            var Parameters = iCM.GetDefaultConnection().Parameters;
                            res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                        }
                        else
                        {
                            Boolean isNotFindInterface = true;
                            for (int i = 0; i < iCM.Count; i++)
                            {
                                if (KnxCommunication.KnxFalconCommunicate.strInterface == iCM.Item(i).Name.ToString())
                                {
                                    isNotFindInterface = false;
                                    var Parameters = iCM.Item(i).Parameters;
                                    res = conn.Open2(iCM.Item(i).guidEdi, Parameters);
                                    break;
                                }
                            }
                            if (isNotFindInterface)
                            {
                                var Parameters = iCM.GetDefaultConnection().Parameters;
                                res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                            }
                        }
                        if (res == EIBA.Interop.Falcon.DeviceOpenError.Open_Success)
                        {
                            _ptrMemoryAccess.Connection = (EIBA.Interop.Falcon.IConnection)conn;
                            if (!_ptrMemoryAccess.Equals(0))
                            {
                                object reg = null;
                                // The current value is read first, so its bytes 0 and 1 head the
                                // written text with the eight saved bytes after them; only bytes 2
                                // to 9 change.
                                reg = _ptrMemoryAccess.Read(0, 15, EIBA.Interop.Falcon.EibPropertyDataType.PDT_GENERIC_10, 1, 1);
                                strtmp1 = ((byte[])reg)[0] + " " + ((byte[])reg)[1] + " " + strtmp1;
                                _ptrMemoryAccess.Write(0, 15, EIBA.Interop.Falcon.EibPropertyDataType.PDT_GENERIC_10, 1, 1, strtmp1, false);
                                if (System.Runtime.InteropServices.Marshal.IsComObject(conn)) System.Runtime.InteropServices.Marshal.ReleaseComObject(conn);
                                isSuccess = true;
                            }
                        }
                    }
                }
            }
            catch { }
            try
            {
                if (_ptrMemoryAccess != null)
                {
                    if (Marshal.IsComObject(_ptrMemoryAccess)) Marshal.ReleaseComObject(_ptrMemoryAccess);
                    _ptrMemoryAccess = null;
                }
                if (conn != null)
                {
                    if (Marshal.IsComObject(conn)) Marshal.ReleaseComObject(conn);
                    conn = null;
                }
                if (!isSuccess)
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00006"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch { }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Writes the six saved bytes of strSeqnumBeforeUpgrade back to the PDT_GENERIC_06 value,
        /// using the same text conversion and interface choice as btnModifyMAC. There is no read
        /// first, since all six bytes are replaced. Failure shows message 00006, and an outer try
        /// swallows anything the inner cleanup lets through.
        /// </summary>
        private void btnModifySeqnum()
        {
            try
            {
                Boolean isSuccess = false;
                Cursor.Current = Cursors.WaitCursor;
                EIBA.Interop.Falcon.IConnectionCustom conn = null;
                EIBA.Interop.Falcon.DeviceOpenError res = EIBA.Interop.Falcon.DeviceOpenError.Open_Success;
                EIBA.Interop.Falcon.IConnectionManager iCM = new EIBA.Interop.Falcon.ConnectionManagerClass();
                try
                {
                    string strtmp1 = "";
                    string[] strings = strSeqnumBeforeUpgrade.Trim().Split('.');
                    for (int i = 0; i < strings.Length; i++)
                    {
                        strtmp1 = strtmp1 + Convert.ToInt32(GlobalClass.AddLeftZero(strings[i], 2), 16).ToString() + " ";
                    }
                    _ptrMemoryAccess = new EIBA.Interop.Falcon.PropertyAccessClass();
                    if (_ptrMemoryAccess != null)
                    {
                        conn = CreateConnection();
                        if (!conn.Equals(0))
                        {
                            conn.Mode = EIBA.Interop.Falcon.ConnectionMode.Routing;
                            var strPhysicalAddress = nuAddress1.Value.ToString() + "." + nuAddress2.Value.ToString() + "." + nuAddress3.Value.ToString();
                            conn.TargetAddress = strPhysicalAddress;
                            if (KnxCommunication.KnxFalconCommunicate.strInterface == null || KnxCommunication.KnxFalconCommunicate.strInterface == "")
                            {
                                var Parameters = iCM.GetDefaultConnection().Parameters;
                                res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                            }
                            else
                            {
                                Boolean isNotFindInterface = true;
                                for (int i = 0; i < iCM.Count; i++)
                                {
                                    if (KnxCommunication.KnxFalconCommunicate.strInterface == iCM.Item(i).Name.ToString())
                                    {
                                        isNotFindInterface = false;
                                        var Parameters = iCM.Item(i).Parameters;
                                        res = conn.Open2(iCM.Item(i).guidEdi, Parameters);
                                        break;
                                    }
                                }
                                if (isNotFindInterface)
                                {
                                    var Parameters = iCM.GetDefaultConnection().Parameters;
                                    res = conn.Open2(iCM.GetDefaultConnection().guidEdi, Parameters);
                                }
                            }
                            if (res == EIBA.Interop.Falcon.DeviceOpenError.Open_Success)
                            {
                                _ptrMemoryAccess.Connection = (EIBA.Interop.Falcon.IConnection)conn;
                                if (!_ptrMemoryAccess.Equals(0))
                                {
                                    _ptrMemoryAccess.Write(0, 11, EIBA.Interop.Falcon.EibPropertyDataType.PDT_GENERIC_06, 1, 1, strtmp1, false);
                                    //修改完魔数，seqnum也改为升级前的值
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(conn)) System.Runtime.InteropServices.Marshal.ReleaseComObject(conn);
                                    isSuccess = true;
                                }
                            }
                        }
                    }
                }
                catch { }
                try
                {
                    if (_ptrMemoryAccess != null)
                    {
                        if (Marshal.IsComObject(_ptrMemoryAccess)) Marshal.ReleaseComObject(_ptrMemoryAccess);
                        _ptrMemoryAccess = null;
                    }
                    if (conn != null)
                    {
                        if (Marshal.IsComObject(conn)) Marshal.ReleaseComObject(conn);
                        conn = null;
                    }
                    if (!isSuccess)
                        MessageBox.Show(PublicVariable.iniOthers.ReadValue("Public", "00006"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch { }
                Cursor.Current = Cursors.Default;
            }
            catch { }
        }
        /// <summary>
        /// Runs the upgrade dialog, then in checking mode restores any device value the upgrade
        /// changed, and records the attempt as a grid row.
        /// </summary>
        private void btnUpdateA_Click(object sender, EventArgs e)
        {
            try
            {
                // The form is disabled for the whole upgrade and re-enabled after the catch, so it
                // comes back even when a step throws.
                this.Enabled = false;
                // The timer counts while the modal dialog pumps messages. During the Thread.Sleep
                // polling below, ticks wait, so the shown time can lag.
                this.timer1.Enabled = true;
                this.lbUseTimeValue.Text = "0(S)";
                intTime = 0;
                PublicVariable.isUpgradeDeviceInfoSuccess = false;
                // Code 7 starts the upgrade with the file path and the cloud flag. Success is read
                // back from PublicVariable.isUpgradeDeviceInfoSuccess, reset above.
                FrmDownloadShow downfrmA = new FrmDownloadShow(strPhysicalAddress, 7, tbLocationA.Text, isDownloadFromClound);
                downfrmA.ShowDialog();
                // Cleared after every upgrade, so the next file pick uses the open dialog unless
                // another cloud download sets it again.
                isDownloadFromClound = false;
                string strIDH = "";
                string strType = "";
                string strCPU = "";
                // The success text 00047 is the default and is replaced with 00046 when the
                // upgrade failed.
                string strResult = PublicVariable.iniOthers.ReadValue("Public", "00047");
                string tmpVersion = "";
                string curTimeTmp = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() + "  " + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();
                if (PublicVariable.isNeedCheckUpradeFirmware)
                {
                    strIDH = lbDeviceProductIDH.Text;
                    strType = lbDeviceProductType.Text;
                    strCPU = lbDeviceCPU.Text;
                    tmpVersion = lbDeviceAppVersion.Text + ">>>" + ProductVersion.Text;
                }
                if (!PublicVariable.isUpgradeDeviceInfoSuccess)
                {
                    strResult = PublicVariable.iniOthers.ReadValue("Public", "00046");
                }
                else {
                    if (PublicVariable.isNeedCheckUpradeFirmware)
                    {
                        //查询mac
                        string strMACNow = strMacBeforeUpgrade;
                        // The pre-upgrade value is kept in strMACNow because ReadMac overwrites
                        // the field. Polling sleeps 3 seconds before each read and stops at the
                        // first success or once 120 seconds have passed, so about 40 reads run at
                        // most.
                        System.Diagnostics.Stopwatch _StopwatchTime = new System.Diagnostics.Stopwatch();
                        _StopwatchTime.Start();

                        var macRead = false;
                        while (_StopwatchTime.Elapsed.TotalSeconds < 120)
                        {
                            Thread.Sleep(3000);
                            macRead = ReadMac();
                            if (macRead)
                            {
                                break;
                            }
                        }
                        // A changed or empty value counts as different. After a successful read,
                        // the old value goes back into the field and is written to the device. If
                        // every read failed, the field is empty and a timeout message appears.
                        if (strMACNow != strMacBeforeUpgrade)
                        {
                            if (macRead)
                            {
                                strMacBeforeUpgrade = strMACNow;
                                btnModifyMAC();
                            }
                            else
                            {
                                MessageBox.Show("超时");
                            }
                        }


                        // The serial value gets one read with no retries. Only a successful read
                        // that differs triggers btnModifySeqnum; a failed read is ignored.
                        string strSeqnumNow = strSeqnumBeforeUpgrade;
                        //查询seqrum
                        var serialRead = ReadSerialNumber();
                        if (serialRead)
                        {
                            if (strSeqnumNow != strSeqnumBeforeUpgrade)
                            {
                                strSeqnumBeforeUpgrade = strSeqnumNow;
                                btnModifySeqnum();
                            }
                        }
                    }
                }
                // Inserted at the top; dgvListA_RowsAdded then copies the row into
                // PublicVariable.myUpgradeList.
                object[] obj = new object[] { strPhysicalAddress, strIDH, strType, strCPU, strResult, tbLocationA.Text, tmpVersion, curTimeTmp };
                dgvListA.Rows.Insert(0, obj);
                this.timer1.Enabled = false;
            }
            catch
            {
            }
            this.timer1.Enabled = false;
            this.Enabled = true;
            
        }

        /// <summary>
        /// Shared by both frame radio buttons. A change fires it for the button losing the check
        /// and the one gaining it, and each call sets the flag from whichever button is checked.
        /// </summary>
        private void rb2_CheckedChanged(object sender, EventArgs e)
        {
            if (rb2.Checked)//升级使用扩展帧
                PublicVariable.isUseExtendedframeForUpgradeDevice = true;
            else if (rb1.Checked)//升级使用标准帧
                PublicVariable.isUseExtendedframeForUpgradeDevice = false;
        }

        /// <summary>
        /// Resets the reading order to left-to-right whenever the path text changes.
        /// </summary>
        private void tbLocationA_TextChanged(object sender, EventArgs e)
        {
            tbLocationA.RightToLeft = RightToLeft.No;
        }

        /// <summary>
        /// Runs every 1000 ms while btnUpdateA_Click has the timer enabled.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            intTime++;
            this.lbUseTimeValue.Text = intTime.ToString() + "(S)";
        }

        /// <summary>
        /// Cancel is the default button. On OK, the global history is replaced with a new empty
        /// list and the grid is cleared. Rows.Clear raises no RowsAdded, so nothing is re-added.
        /// </summary>
        private void lbClear_Click(object sender, EventArgs e)
        {
            string strTmp = PublicVariable.iniOthers.ReadValue("Public", "00052");
            if (MessageBox.Show(strTmp, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                PublicVariable.myUpgradeList = new List<PublicVariable.UpgradeList>();
                dgvListA.Rows.Clear();
            }
        }

        /// <summary>
        /// Wired to rbCheck1 only, so it fires both when rbCheck1 gains the check and when it loses
        /// it. Turning checking off needs confirmation with message 00049. Cancelling re-checks
        /// rbCheck1, which runs this handler again and restores checking mode and the panel.
        /// </summary>
        private void rbCheck1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCheck1.Checked)//检查
            {
                PublicVariable.isNeedCheckUpradeFirmware = true;
                pnlInformation.Visible = true;
            }
            else if (rbCheck2.Checked)
            {
               
                    string strTmp = PublicVariable.iniOthers.ReadValue("Public", "00049");
                    if (MessageBox.Show(strTmp, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        PublicVariable.isNeedCheckUpradeFirmware = false;
                        pnlInformation.Visible = false;
                    }
                    else
                    {
                        rbCheck1.Checked = true;
                    }
            }
        }

        /// <summary>
        /// Saves the address on close, which also covers the Load value when no box was changed.
        /// </summary>
        private void frmUpgrade_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                PublicVariable.iniDefault.WriteValue("Upgrade", "address", strPhysicalAddress);
            }
            catch { }
        }

        /// <summary>
        /// An existing target file is deleted first. The grid is then copied into a DataTable and
        /// exported by ExcelHelp under the chosen name into the chosen folder. Errors are
        /// swallowed, and the cursor is reset either way.
        /// </summary>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (File.Exists(saveFileDialog1.FileName.ToString()))
                        File.Delete(saveFileDialog1.FileName.ToString());
                    string fileAllName = saveFileDialog1.FileName.ToString();
                    string fileName = Path.GetFileName(fileAllName);
                    string loc = Path.GetDirectoryName(fileAllName);
                    Cursor.Current = Cursors.WaitCursor;
                    DataTable curTable = ExcelHelp.GetDgvToTable(dgvListA);
                    ExcelHelp.StreamExport(curTable, fileName, loc);
                }
                catch { }
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnLocal_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the eight cells of the added row into a new UpgradeList entry at the front of
        /// PublicVariable.myUpgradeList, matching the grid's newest-first order. Only e.RowIndex is
        /// read, which fits because rows are added one at a time here. Skipped while loading, since
        /// those rows already come from the list.
        /// </summary>
        private void dgvListA_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                if (isLoad)
                    return;
                if (PublicVariable.myUpgradeList == null)
                    PublicVariable.myUpgradeList = new List<PublicVariable.UpgradeList>();
                object[] obj = new object[] { dgvListA[0, e.RowIndex].Value, dgvListA[1, e.RowIndex].Value, dgvListA[2, e.RowIndex].Value, dgvListA[3, e.RowIndex].Value, dgvListA[4, e.RowIndex].Value, dgvListA[5, e.RowIndex].Value, dgvListA[6, e.RowIndex].Value, dgvListA[7, e.RowIndex].Value };
                PublicVariable.UpgradeList prop = new PublicVariable.UpgradeList();
                prop.obj = obj;
                PublicVariable.myUpgradeList.Insert(0, prop);
            }
            catch { }
        }

        /// <summary>
        /// Passes code 8 and the current address to MemorryReadAndWrite.Run. Errors are swallowed
        /// and the cursor is reset afterwards.
        /// </summary>
        private void btnApp_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MemorryReadAndWrite memoryReadWrite = new MemorryReadAndWrite();
                memoryReadWrite.Run(strPhysicalAddress, 8, 0);
            }
            catch 
            {
               
            }
             Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same as btnApp_Click with code 9.
        /// </summary>
        private void btnBoot_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MemorryReadAndWrite memoryReadWrite = new MemorryReadAndWrite();
                memoryReadWrite.Run(strPhysicalAddress, 9, 0);
            }
            catch
            {
               
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starts each check with an empty PublicVariable.OnBootModeDeviceList, then shows
        /// FrmCheckAddress with argument 1 modally.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            try
            {
                PublicVariable.OnBootModeDeviceList = new List<string>();
                FrmCheckAddress frm = new FrmCheckAddress(1);
                frm.ShowDialog();
            }
            catch
            {
               
            }
            
        }

        /// <summary>
        /// Runs code 10 and then shows PublicVariable.strCurMode after message 00053 when it is not
        /// empty. The value is not cleared here, so whatever it holds after Run is shown.
        /// </summary>
        private void btnReadMode_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MemorryReadAndWrite memoryReadWrite = new MemorryReadAndWrite();
                memoryReadWrite.Run(strPhysicalAddress, 10, 0);
                if (PublicVariable.strCurMode != "")
                {
                    string strTmp = PublicVariable.iniOthers.ReadValue("Public", "00053")  + " " +PublicVariable.strCurMode ;
                    DialogResult result = MessageBox.Show(strTmp, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            catch { }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows or hides both wave labels with the checkbox; btnRead_Click fills lbWaveVersion
        /// only while it is checked.
        /// </summary>
        private void chbWave_CheckedChanged(object sender, EventArgs e)
        {
            lbWaveText.Visible = lbWaveVersion.Visible = chbWave.Checked;
        }

        /// <summary>
        /// Copies the OTA checkbox straight into the global flag.
        /// </summary>
        private void ckOTA_CheckedChanged(object sender, EventArgs e)
        {
            PublicVariable.isNeedCheckOTAUpgrade = ckOTA.Checked;
        }

        private void rbCheck2_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Handles the choice from FrmChooseUpgradeWay. A local choice goes to the file dialog. An
        /// online choice signs in, fetches firmware types for the device on screen and opens the
        /// firmware chooser.
        /// </summary>
        private void FrmTmp_ChooseUgradeWay(int RowIndex, FrmChooseUpgradeWay.UpgradeWay way)
        {
            // Clearing the cloud flag makes btnFindA_Click show the open-file dialog.
            if (way == FrmChooseUpgradeWay.UpgradeWay.Local)
            {
                isDownloadFromClound = false;
                btnFindA_Click(null, null);
            }
            else if (way == FrmChooseUpgradeWay.UpgradeWay.Online)
            {
                int ct;
                // InternetGetConnectedState must report a connection before any sign-in; without
                // one, a message is shown and the method returns.
                if (InternetGetConnectedState(out ct, 0))
                {
                    // Sign-in with a fixed account runs on a task that is waited on at once, so
                    // the UI thread blocks until it ends.
                    var task = new Task(() =>
                    {
                        var res1 = AccountInfo.GetSignObject("user@example.com", "<PASSWORD>");
                    });
                    task.Start();
                    task.Wait();

                    // Rebuilds the stored account list so this account is the only signed-in one
                    // and sits first. Every entry is marked signed out, and the existing entry is
                    // removed or a new one made. Token, user and region data are copied from the
                    // CommonHelper responses when present, and the list is cut to four entries by
                    // dropping the last.
                    CommonHelper.myAccountInfo.ForEach(t => t.isSignIned = false);
                    AccountInfo acct = new AccountInfo();
                    if (CommonHelper.myAccountInfo.Where(P => P.Account == "user@example.com").Count() > 0)
                    {
                        acct = CommonHelper.myAccountInfo.Where(P => P.Account == "user@example.com").FirstOrDefault();
                        CommonHelper.myAccountInfo.Remove(acct);
                    }
                    else
                    {
                        acct.Account = "user@example.com";
                    }

                    acct.Password = "<PASSWORD>";
                    acct.isRememberPassword = true;
                    if (CommonHelper.SignResponeDataTm != null)
                    {
                        acct.userType = CommonHelper.SignResponeDataTm.userType;
                        acct.accessToken = CommonHelper.SignResponeDataTm.headerPrefix + CommonHelper.SignResponeDataTm.accessToken;
                        acct.refresh_token = CommonHelper.SignResponeDataTm.refreshToken;
                        acct.userId = CommonHelper.SignResponeDataTm.userId;
                        acct.companyId = CommonHelper.SignResponeDataTm.companyId;
                    }
                    if (CommonHelper.GetAccountRegionResponTmp != null)
                        acct.regionUrl = CommonHelper.GetAccountRegionResponTmp.regionUrl;
                    acct.isSignIned = true;
                    if (CommonHelper.AccountInfoResponTmp != null && CommonHelper.AccountInfoResponTmp.HeadImage != null)
                    {
                        // The head image is copied into a new array rather than shared with the
                        // response object.
                        acct.HeadImage = new byte[CommonHelper.AccountInfoResponTmp.HeadImage.Length];
                        CommonHelper.AccountInfoResponTmp.HeadImage.CopyTo(acct.HeadImage, 0);
                    }
                    CommonHelper.myAccountInfo.Insert(0, acct);
                    if (CommonHelper.myAccountInfo.Count > 4)
                    {
                        CommonHelper.myAccountInfo.RemoveAt(CommonHelper.myAccountInfo.Count - 1);
                    }
                }
                else
                {
                    MessageBox.Show("请检查网络连接");
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // The firmware lookup needs a device product type on screen; a blank one shows a
                // message and returns.
                if (lbDeviceProductType.Text != "" && lbDeviceProductType.Text.Trim() != "")
                {
                    DeviceCommon.CsConst.isTestServerMode = false;
                    List<UploadProjectInfoToClound.GetFireWareTypeListRespone> typeList = new List<UploadProjectInfoToClound.GetFireWareTypeListRespone>();
                    if (CommonHelper.myAccountInfo.Where(p => p.isSignIned).Count() > 0)
                    {
                        var task = new Task(() =>
                        {
                            var acct = CommonHelper.myAccountInfo.Where(p => p.isSignIned).FirstOrDefault();
                            // Slashes and a fixed prefix, in two letter cases, are stripped from
                            // the product type before the lookup. The chooser gets the same
                            // stripped text. With no signed-in account, typeList stays empty.
                            typeList = UploadProjectInfoToClound.GetFireWareTypeListFunction(acct, lbDeviceProductType.Text.Replace("/", "").Replace("RENVETO-", "").Replace("renveto-", ""), lbDeviceCPU.Text, "KNX");
                        });
                        task.Start();
                        task.Wait();
                    }

                    var FrmChoose = new FrmChooseFireWare(lbDeviceProductType.Text.Replace("/", "").Replace("RENVETO-", "").Replace("renveto-", ""), lbDeviceCPU.Text,lbDeviceAppVersion.Text, typeList);
                    // The chooser reports the picked firmware through
                    // FrmChoose_ChooseFireWareEvent.
                    FrmChoose.ChooseFireWareEvent += FrmChoose_ChooseFireWareEvent;
                    FrmChoose.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show("请先读取设备信息");
                    return;
                }
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Downloads the chosen firmware into the Firmware folder, then runs the same parse and
        /// upgrade path as a manual pick.
        /// </summary>
        private void FrmChoose_ChooseFireWareEvent(int RowIndex,string DistributedMark, string FirmwareVersion, string strMd5, string encryptionFileUrl)
        {
            string strFirmwareDir = Path.GetFullPath(Application.StartupPath + "\\Firmware\\");
            // The file name comes from DistributedMark. A path that resolves outside the Firmware
            // folder, or to the folder itself, returns before any download. Example: ..\x resolves
            // above the folder and is rejected, and an empty mark resolves to the folder and fails
            // the length test.
            string strPath = Path.GetFullPath(Path.Combine(strFirmwareDir, DistributedMark + ""));
            if (strPath.Length <= strFirmwareDir.Length || !strPath.StartsWith(strFirmwareDir, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            tbLocationA.Text = strPath;
            var task = new Task(() =>
            {
                CommonHttpHlper.HttpDownload(encryptionFileUrl, strPath);
                // Set only after HttpDownload returns, so btnFindA_Click then takes the decrypting
                // branch on the downloaded file.
                isDownloadFromClound = true;
            });
            task.Start();
            task.Wait();
            // Parsing must finish before btnAdd_Click, which compares the file type with the
            // device type.
            btnFindA_Click(null, null);
            btnAdd_Click(null, null);
        }
        /// <summary>
        /// Selects the branch in btnFindA_Click and is passed to the upgrade dialog. It is set by a
        /// cloud download and cleared by a local choice or after each upgrade.
        /// </summary>
        Boolean isDownloadFromClound = false;
        /// <summary>
        /// Loads the language lists from the database when none are loaded, then shows the
        /// upgrade-way chooser modally; its choice arrives in FrmTmp_ChooseUgradeWay.
        /// </summary>
        private void btnUpgradeWay_Click(object sender, EventArgs e)
        {
            if (ControlCommonCscont.myLanguageList == null || ControlCommonCscont.myLanguageList.Count == 0)
            {
                LoadControlsText.LoadLanguageListFormDatabase();
                LoadControlsText.LoadControlLanguageFromDatabase();
            }
            var FrmChoose = new FrmChooseUpgradeWay();
            FrmChoose.ChooseUgradeWay += FrmTmp_ChooseUgradeWay;
            FrmChoose.ShowDialog(this);
        }
        /// <summary>
        /// Win32 InternetGetConnectedState from wininet: returns whether the machine reports an
        /// internet connection and puts connection flags in conState. The second argument is
        /// reserved and passed as 0.
        /// </summary>
        [DllImport("wininet", CharSet = CharSet.Auto, EntryPoint = "InternetGetConnectedState")]//引用API函数
        public extern static bool InternetGetConnectedState(out int conState, int reder);
    }
}

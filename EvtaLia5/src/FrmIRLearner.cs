/*
 * Lets the user edit the IR code list of one device, save it, and send it to the device. The
 * constructor loads the saved codes into dgvIR. btnAdd_Click validates input through AddCode,
 * which replaces any row with the same type and ID. Save and Download both read the rows back
 * through GridCodes. Download first saves, then packs the rows with GetDownloadData and hands the
 * bytes to FrmDownloadShow for strAddress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 红外学习器编辑：设备的红外码（IrCodeList）增删、保存，并经KNX下载
    /// </summary>
    public partial class FrmIRLearner : Form
    {
        /// <summary>
        /// Passed to IrCodeClass.CheckIRIDValue, so which IDs and code lengths are accepted depends
        /// on the device kind.
        /// </summary>
        private int DeviceType;
        private int DeviceIndex;
        private string strAddress;
        /// <summary>
        /// The caller's device grid; SaveCodes writes the edited remark into column 3 of this
        /// device's row there.
        /// </summary>
        private DataGridView dgvDevice;
        private string strSection = "FrmIRLearner";
        private List<IRCodeType> CodeTypes;

        public FrmIRLearner(int type, int id, string address, string name, string remark, DataGridView grid)
        {
            InitializeComponent();
            DeviceType = type;
            DeviceIndex = id;
            strAddress = address;
            dgvDevice = grid;
            this.Text = name + " " + address;
            txtRemark.Text = remark;
            CodeTypes = IrCodeClass.GetIRCodeType();
            IrCodeClass.AddIRTypeToCombobox(cbType, CodeTypes);
            // Rows are filled before Load runs, so the grid already holds the saved codes when the
            // form first shows.
            foreach (IrCodeValue irc in IrCodeClass.ReadIRCodeListForDB(id)) AddRow(irc);
        }

        private void FrmIRLearner_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void AddRow(IrCodeValue irc)
        {
            IRCodeType t = CodeTypes.Find(x => x.ID == irc.Type);
            // Column 0 shows the type name, or the raw type number when CodeTypes has no match.
            // The numeric type is kept in the row Tag so GridCodes and AddCode never parse the
            // display text.
            int row = dgvIR.Rows.Add(t == null ? irc.Type.ToString() : t.Name, irc.ID, irc.Remark, irc.Code);
            dgvIR.Rows[row].Tag = irc.Type;
        }

        /// <summary>
        /// 码为空格分隔的十六进制字节
        /// </summary>
        private static byte[] CodeBytes(string code)
        {
            // Tokens are split on spaces or commas and each is parsed as one hex byte. For
            // example, "01 A0,ff" gives {0x01, 0xA0, 0xFF}. Null or blank input gives an empty
            // array. A token that is not hex, or is above FF such as "1FF", throws.
            List<byte> bytes = new List<byte>();
            foreach (string s in (code ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                bytes.Add(byte.Parse(s, NumberStyles.HexNumber));
            return bytes.ToArray();
        }

        /// <summary>
        /// 检查ID范围与码长后加入列表，同一类型同一ID则替换
        /// </summary>
        public bool AddCode(int type, int id, string remark, string code)
        {
            byte[] bytes;
            try { bytes = CodeBytes(code); }
            catch { return false; }
            // Any parse exception, an empty code, or a failed range check for this type, length,
            // ID and device kind returns false without touching the grid.
            if (bytes.Length == 0 || !IrCodeClass.CheckIRIDValue(type, bytes.Length, id, DeviceType)) return false;
            // Runs from the last row down so that RemoveAt does not shift a row that has not been
            // checked yet.
            for (int i = dgvIR.RowCount - 1; i >= 0; i--)
                if (Convert.ToInt32(dgvIR.Rows[i].Tag) == type && Convert.ToInt32(dgvIR[1, i].Value) == id) dgvIR.Rows.RemoveAt(i);
            AddRow(new IrCodeValue { Type = type, ID = id, Remark = remark, Code = code.Trim() });
            return true;
        }

        public List<IrCodeValue> GridCodes()
        {
            List<IrCodeValue> list = new List<IrCodeValue>();
            for (int i = 0; i < dgvIR.RowCount; i++)
                list.Add(new IrCodeValue { Type = Convert.ToInt32(dgvIR.Rows[i].Tag), ID = Convert.ToInt32(dgvIR[1, i].Value), Remark = Convert.ToString(dgvIR[2, i].Value), Code = Convert.ToString(dgvIR[3, i].Value) });
            return list;
        }

        public bool SaveCodes()
        {
            DeviceInfo.AlterDeviceRemark(txtRemark.Text, DeviceIndex);
            DataGridViewRow row = DeviceInfo.FindDeviceRow(dgvDevice, DeviceIndex);
            if (row != null) row.Cells[3].Value = txtRemark.Text;
            // The result reflects only the code-list save; the remark update above is not part of
            // it.
            return IrCodeClass.SaveIRCodeListToDB(GridCodes(), DeviceIndex);
        }

        /// <summary>
        /// 下载数据：每个码为 类型、ID高、ID低、长度高、长度低、码字节
        /// </summary>
        public byte[] GetDownloadData()
        {
            List<byte> data = new List<byte>();
            foreach (IrCodeValue irc in GridCodes())
            {
                byte[] code = CodeBytes(irc.Code);
                // Each code gets a 5-byte header: the type, the ID as high and low bytes, then the
                // code length as high and low bytes. For example, type 2, ID 300 and code "AA BB
                // CC" give 02 01 2C 00 03 AA BB CC.
                data.AddRange(new byte[] { (byte)irc.Type, (byte)(irc.ID / 256), (byte)(irc.ID % 256), (byte)(code.Length / 256), (byte)(code.Length % 256) });
                data.AddRange(code);
            }
            return data.ToArray();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            int id;
            // The selected combobox index is used directly as an index into CodeTypes. Any
            // failure, whether no type is selected, the ID is not an integer, or AddCode rejects
            // the entry, shows the same error text.
            if (cbType.SelectedIndex < 0 || !int.TryParse(txtID.Text, out id) || !AddCode(CodeTypes[cbType.SelectedIndex].ID, id, txtCodeRemark.Text, txtCode.Text))
                MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00000"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes the row from the grid only; the database changes only on Save or Download.
            if (dgvIR.CurrentRow != null) dgvIR.Rows.Remove(dgvIR.CurrentRow);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveCodes();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Saves first so the database matches what is sent. The download data is built from
            // the grid, not from the database.
            SaveCodes();
            new FrmDownloadShow(strAddress, GetDownloadData(), null).ShowDialog();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

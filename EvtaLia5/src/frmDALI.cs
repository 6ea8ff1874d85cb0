using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// DALI网关编辑：由设备行建立DALI模型（请求/回复组地址、输出等级索引），读写网关，并打开分组、等级、场景与批量改址窗口
    /// </summary>
    public partial class frmDALI : Form
    {
        private int DeviceType;
        private int DeviceIndex;
        private string strAddress;
        private DataGridView dgvDevice;
        private string strSection = "frmDALI";
        public DALI DL = new DALI();
        /// <summary>
        /// 64个地址的备注，存于DeviceList.DeviceRemark，以'&'分隔
        /// </summary>
        public string[] StrDeviceRemark = new string[64];

        public frmDALI(int type, int id, string address, string name, string remark, DataGridView grid)
        {
            InitializeComponent();
            DeviceType = type;
            DeviceIndex = id;
            strAddress = address;
            dgvDevice = grid;
            txtAddress.Text = address;
            txtRemark.Text = remark;
            this.Text = name + " " + address;
            DL.bytCurrentDeviceType = (byte)type;
            DeviceInfo.ReadDALIGroupAddressString(DL, id);
            DeviceInfo.ReadDALIPerson(DL, id);
            txtRequest.Text = DL.Requeststring;
            txtResponse.Text = DL.Responsestring;
            object obj = OledbHelper.ExecuteScalar("select DeviceRemark from DeviceList where [Index]=@Index", OledbHelper.DbDataConnString, new OleDbParameter("@Index", id));
            string[] parts = (obj == null || obj == DBNull.Value ? "" : obj.ToString()).Split('&');
            for (int i = 0; i < 64 && i < parts.Length; i++) StrDeviceRemark[i] = parts[i];
        }

        private void frmDALI_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        /// <summary>
        /// 保存物理地址、备注与组地址到DeviceList，并更新主界面的行
        /// </summary>
        public bool SaveDevice()
        {
            string address = txtAddress.Text.Trim();
            if (address != strAddress)
            {
                if (DeviceInfo.Exists(address) || !DeviceInfo.AlterDeviceAddress(address, DeviceIndex))
                {
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00000"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                strAddress = address;
            }
            DeviceInfo.AlterDeviceRemark(txtRemark.Text, DeviceIndex);
            DL.Requeststring = txtRequest.Text.Trim();
            DL.Responsestring = txtResponse.Text.Trim();
            bool ok = DeviceInfo.AlterDALIGroupAddress(DL.Requeststring, DL.Responsestring, DeviceIndex);
            DataGridViewRow row = DeviceInfo.FindDeviceRow(dgvDevice, DeviceIndex);
            if (row != null)
            {
                row.Cells[1].Value = strAddress;
                row.Cells[3].Value = txtRemark.Text;
            }
            return ok;
        }

        private bool CheckGroupAddress()
        {
            if (DL.Requeststring != "" && DL.Responsestring != "") return true;
            MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00001"), PublicVariable.StrInformation, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveDevice();
        }

        /// <summary>
        /// 读取网关的64个地址（模式0）并显示
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (!SaveDevice() || !CheckGroupAddress()) return;
            DL.isReadSceneInfo = false;
            new FrmDownloadShow(strAddress, new byte[0], DL, 0).ShowDialog();
            ShowAddressList();
        }

        /// <summary>
        /// 写入分组（模式1）
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            new FrmDownloadShow(strAddress, new byte[0], DL, 1).ShowDialog();
        }

        /// <summary>
        /// 读取场景：带色温的网关用模式8，否则模式2
        /// </summary>
        private void btnReadScene_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            if (DL.isHaveColorTemperature) new FrmDownloadShow(8, DL).ShowDialog();
            else new FrmDownloadShow(strAddress, new byte[0], DL, 2).ShowDialog();
        }

        /// <summary>
        /// 写入修改过的场景：带色温的网关用模式9，否则模式3
        /// </summary>
        private void btnWriteScene_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            if (DL.isHaveColorTemperature) new FrmDownloadShow(9, DL).ShowDialog();
            else new FrmDownloadShow(strAddress, new byte[0], DL, 3).ShowDialog();
        }

        private void btnGroup_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            new FrmGroupEdit(DL, DeviceType, DeviceIndex, strAddress, StrDeviceRemark).ShowDialog();
            ShowAddressList();
        }

        private void btnLevel_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            int sel = dgvAddress.CurrentRow == null ? 0 : Convert.ToInt32(dgvAddress.CurrentRow.Cells[0].Tag);
            new FrmLevel(DL, 0, sel).ShowDialog();
            ShowAddressList();
        }

        private void btnScene_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            new FrmGloableScene(DL).ShowDialog();
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            if (!CheckGroupAddress()) return;
            new FrmBatchReplaceAddress(StrDeviceRemark, DeviceIndex, DL).ShowDialog();
            ShowAddressList();
        }

        /// <summary>
        /// 列出存在的地址：地址、最小/最大/上电/故障等级、所属组、备注
        /// </summary>
        private void ShowAddressList()
        {
            dgvAddress.Rows.Clear();
            foreach (DALI.AddressInfo a in DL.addressinfo)
            {
                if (!a.IsExsit) continue;
                string groups = "";
                for (int g = 0; g < 16; g++)
                    if (a.GroupInclude[g] == 1) groups += "G" + (g + 1) + " ";
                int row = dgvAddress.Rows.Add("A" + a.ID, a.MIN_LEVEL_POS, a.MAX_LEVEL_POS, a.POWER_ON_LEVEL_POS, a.SYSTEM_FAILURE_LEVEL_POS, groups.Trim(), StrDeviceRemark[a.ID]);
                dgvAddress.Rows[row].Cells[0].Tag = (int)a.ID;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

/*
 * Lists a panel device's picture slots for the chosen display mode and work mode, lets the user
 * swap pictures, and moves them to and from the database, stored bags, ini files and, via KNX, the
 * device. The grid dgvPic is the shared state, with these columns: row number, status, "W*H" size,
 * image, position and image ID. Loading fills it and GridPictures reads it back as PicInfo objects
 * for saving, export and download. For the device types in IsMPT, cbPicSet picks one of three
 * picture tables, and loading and saving both branch on it the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 面板图片编辑：按显示模式与工作模式列出图片位置，换图后存入目录库，存/取图片包，导出/导入ini，经KNX下载图片
    /// </summary>
    public partial class FrmEditDlpPanel : Form
    {
        private int DeviceType;
        private int DeviceIndex;
        private string strAddress;
        private DataGridView dgvDevice;
        private string strSection = "FrmEditDlpPanel";
        /// <summary>
        /// While true, LoadPictures returns at once, so setting the combo selections in the
        /// constructor does not reload the grid; the constructor then loads it once.
        /// </summary>
        private bool isLoading = false;

        public FrmEditDlpPanel(int type, int id, string address, string name, string remark, DataGridView grid)
        {
            InitializeComponent();
            DeviceType = type;
            DeviceIndex = id;
            strAddress = address;
            dgvDevice = grid;
            this.Text = name + " " + address;
            txtRemark.Text = remark;
            isLoading = true;
            foreach (string s in DeviceInfo.ShowDeviceModeList(type)) cbShowMode.Items.Add(s);
            // Only the Name column of each WorkMode row is listed, ordered by ID.
            foreach (string[] s in DeviceInfo.ShowButtonModeList("select ID,[Name] from WorkMode order by ID")) cbWorkMode.Items.Add(s[1]);
            foreach (string s in DeviceInfo.ShowButtonList()) cbButton.Items.Add(s);
            // 7,8,10,11,12,18 的图片在ImagePositionForMPT，分三套
            cbPicSet.Visible = lbPicSet.Visible = IsMPT;
            cbPicSet.SelectedIndex = 0;
            int mode = DeviceInfo.ReadDeviceMode(address);
            // The stored mode is used as an index into the display mode list. For example, a
            // stored 5 with only 3 entries falls back to entry 0.
            if (cbShowMode.Items.Count > 0) cbShowMode.SelectedIndex = mode < cbShowMode.Items.Count ? mode : 0;
            if (cbWorkMode.Items.Count > 0) cbWorkMode.SelectedIndex = 0;
            if (cbButton.Items.Count > 0) cbButton.SelectedIndex = 0;
            isLoading = false;
            LoadPictures();
            LoadBagList();
        }

        /// <summary>
        /// Picks the three-set picture tables and also decides whether the set selector is shown.
        /// </summary>
        private bool IsMPT
        {
            get { return DeviceType == 7 || DeviceType == 8 || DeviceType == 10 || DeviceType == 11 || DeviceType == 12 || DeviceType == 18; }
        }

        private void FrmEditDlpPanel_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        /// <summary>
        /// 按当前显示模式与工作模式读出图片位置
        /// </summary>
        public void LoadPictures()
        {
            if (isLoading) return;
            string mode = cbShowMode.Text, work = cbWorkMode.Text;
            List<PicInfo> pics;
            // Set index 0, or any index other than 1 and 2, reads the first MPT table.
            if (!IsMPT) pics = DeviceInfo.ShowButtonStatusList(mode, work);
            else if (cbPicSet.SelectedIndex == 1) pics = DeviceInfo.ShowButtonStatusListForMPT2(mode, work);
            else if (cbPicSet.SelectedIndex == 2) pics = DeviceInfo.ShowButtonStatusListForMPT3(mode, work);
            else pics = DeviceInfo.ShowButtonStatusListForMPT(mode, work);
            dgvPic.Rows.Clear();
            foreach (PicInfo pic in pics)
                dgvPic.Rows.Add(dgvPic.Rows.Count + 1, pic.ButtonStatus, pic.Width + "*" + pic.Height, pic.Img ?? new Bitmap(Math.Max(pic.Width, 1), Math.Max(pic.Height, 1)), pic.ImagPosition, pic.ImageID);
        }

        /// <summary>
        /// 把图片缩放到该位置的尺寸后放进表格
        /// </summary>
        public void SetPicture(int row, Image img)
        {
            // The "W*H" text of column 2 is given to ImgSizeStr, and the Width and Height read
            // back, each at least 1, size the scaled copy.
            PicInfo size = new PicInfo { ImgSizeStr = dgvPic[2, row].Value.ToString() };
            dgvPic[3, row].Value = new Bitmap(img, Math.Max(size.Width, 1), Math.Max(size.Height, 1));
        }

        private List<PicInfo> GridPictures()
        {
            List<PicInfo> pics = new List<PicInfo>();
            // Mode, work mode and button come from the combos' current text, so every row shares
            // them. The remark joins the work mode and the row's status, and only device type 8
            // sets Type to 1.
            for (int i = 0; i < dgvPic.RowCount; i++)
            {
                PicInfo pic = new PicInfo();
                pic.ModeStr = cbShowMode.Text;
                pic.ButtonModeStr = cbWorkMode.Text;
                pic.ButtonIDStr = cbButton.Text;
                pic.ButtonStatus = dgvPic[1, i].Value.ToString();
                pic.ImgSizeStr = dgvPic[2, i].Value.ToString();
                pic.Img = (Image)dgvPic[3, i].Value;
                pic.ImagPosition = Convert.ToInt32(dgvPic[4, i].Value);
                pic.ImageID = Convert.ToInt32(dgvPic[5, i].Value);
                pic.Remark = cbWorkMode.Text + "_" + pic.ButtonStatus;
                if (DeviceType == 8) pic.Type = 1;
                pics.Add(pic);
            }
            return pics;
        }

        /// <summary>
        /// 保存备注、显示模式与各位置的图片
        /// </summary>
        public void SavePictures()
        {
            // The remark and display mode are stored before the pictures. Each picture then goes
            // to the same table LoadPictures read from, so the set being shown is the one written.
            DeviceInfo.AlterDeviceRemark(txtRemark.Text, DeviceIndex);
            DeviceInfo.AlterDeviceMode(cbShowMode.SelectedIndex, DeviceIndex);
            foreach (PicInfo pic in GridPictures())
            {
                if (!IsMPT) DeviceInfo.AlterPicAddress(pic.ButtonMode, pic.Mode, pic.ImageID, pic);
                else if (cbPicSet.SelectedIndex == 1) DeviceInfo.AlterPicAddressForMPT2(pic.ButtonMode, cbShowMode.Text, pic.ImageID, pic);
                else if (cbPicSet.SelectedIndex == 2) DeviceInfo.AlterPicAddressForMPT3(pic.ButtonMode, cbShowMode.Text, pic.ImageID, pic);
                else DeviceInfo.AlterPicAddressForMPT(pic.ButtonMode, cbShowMode.Text, pic.ImageID, pic);
            }
            // If the device's row is found in the main device grid, its column 3 gets the new
            // remark.
            DataGridViewRow row = DeviceInfo.FindDeviceRow(dgvDevice, DeviceIndex);
            if (row != null) row.Cells[3].Value = txtRemark.Text;
        }

        /// <summary>
        /// 经KNX把表格中的图片下载到面板
        /// </summary>
        public void DownloadPictures()
        {
            List<PicInfo> pics = GridPictures();
            // Every grid row is packed, by device type, into one byte array, which the download
            // dialog sends to strAddress.
            byte[] data = DeviceInfo.GetDataForPicList(DeviceType, pics.ToArray());
            new FrmDownloadShow(strAddress, data, pics).ShowDialog();
        }

        private void LoadBagList()
        {
            cbBag.Items.Clear();
            // Only bags of type 0 are listed. Each entry is "ID:Address", so btnLoadBag_Click can
            // split the ID back off.
            OleDbDataReader odr = OledbHelper.ExecuteReader("select ID,Address from BagLink where BagType=@BagType order by ID", OledbHelper.DbDataConnString, new OleDbParameter("@BagType", (object)0));
            while (odr.Read()) cbBag.Items.Add(odr.GetValue(0) + ":" + odr.GetValue(1));
            odr.Close();
        }

        /// <summary>
        /// 把图片（包或ini）按位置放进表格
        /// </summary>
        private void ApplyPictures(List<PicInfo> pics)
        {
            // Pictures are matched to rows by the position column, not by row order. Entries with
            // no image, or a position not in the grid, are skipped, and a later entry with the
            // same position overwrites an earlier one.
            foreach (PicInfo pic in pics)
                for (int i = 0; i < dgvPic.RowCount; i++)
                    if (Convert.ToInt32(dgvPic[4, i].Value) == pic.ImagPosition && pic.Img != null) SetPicture(i, pic.Img);
        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the grid from the tables. It discards unsaved changes and does nothing
            // while isLoading is set.
            LoadPictures();
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            if (dgvPic.CurrentRow == null) return;
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Image|*.bmp;*.png;*.jpg" })
                if (ofd.ShowDialog() == DialogResult.OK) SetPicture(dgvPic.CurrentRow.Index, Image.FromFile(ofd.FileName));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SavePictures();
        }

        private void btnSaveBag_Click(object sender, EventArgs e)
        {
            // The bag dialog receives the grid and the current mode, button and work mode text.
            // The bag list is reloaded only when the dialog reports BagResult 0.
            FrmBagShow frm = new FrmBagShow(0, dgvPic, cbShowMode.Text, cbButton.Text, cbWorkMode.Text);
            frm.ShowDialog();
            if (frm.BagResult == 0) LoadBagList();
        }

        private void btnLoadBag_Click(object sender, EventArgs e)
        {
            if (cbBag.SelectedIndex < 0) return;
            // Takes the ID before the colon, for example 12 from "12:…".
            int bag = Convert.ToInt32(cbBag.Text.Split(':')[0]);
            ApplyPictures(DeviceInfo.ShowBagFileForDatabase(bag, DeviceType, false));
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog { Filter = "Bag|*.ini" })
                if (sfd.ShowDialog() == DialogResult.OK) DeviceInfo.BagPictureToIni(sfd.FileName, GridPictures().ToArray());
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Bag|*.ini" })
            {
                if (ofd.ShowDialog() != DialogResult.OK) return;
                int result;
                List<PicInfo> pics = DeviceInfo.ShowBagFile(ofd.FileName, out result);
                // A non-zero result shows the error text from the ini, but whatever pictures were
                // returned are still applied.
                if (result != 0)
                    MessageBox.Show(PublicVariable.iniOthers.ReadValue(strSection, "00027"), PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyPictures(pics);
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Saving first keeps the database in line with what is sent to the panel.
            SavePictures();
            DownloadPictures();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

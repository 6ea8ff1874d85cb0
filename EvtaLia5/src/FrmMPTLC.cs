/*
 * Edits the pictures an MPTLC panel shows for each work mode and button, stores them per device
 * and sends them to the device. The constructor fills the work-mode and version lists with
 * isLoading raised, then calls LoadButtons, which fills the button list and ends in LoadPictures;
 * later changes of mode, version or button rerun the same chain through their event handlers. The
 * grid dgvPic is the working copy, and its Size cell fixes the picture size used by SetPicture,
 * SavePictures and GetDownloadData. Save replaces the stored rows for the current mode and button,
 * and Download saves before it sends.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using KnxCommunication;

namespace EvtaLia._5
{
    /// <summary>
    /// MPTLC面板图片编辑：每个工作模式与按键的图片，默认取目录库ImageForMPTLC，改过的存入ImageListForMPTLC，经KNX按文件下载
    /// </summary>
    public partial class FrmMPTLC : Form
    {
        private int DeviceType;
        private int DeviceIndex;
        private string strAddress;
        private DataGridView dgvDevice;
        private string strSection = "FrmMPTLC";
        /// <summary>
        /// Raised while combo boxes are filled or selected, so their change events don't run
        /// LoadButtons or LoadPictures on half-built lists; each loader lowers it before its single
        /// final reload.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Work-mode IDs in the same order as cbWorkMode's items, so the selected index maps
        /// straight to an ID.
        /// </summary>
        private List<string> WorkModeID = new List<string>();

        public FrmMPTLC(int type, int id, string address, string name, string remark, DataGridView grid)
        {
            InitializeComponent();
            DeviceType = type;
            DeviceIndex = id;
            strAddress = address;
            dgvDevice = grid;
            this.Text = name + " " + address;
            txtRemark.Text = remark;
            isLoading = true;
            Queue<List<string>> work = DeviceInfo.ShowButtonModeListAry(2, 0);
            // Two lists are expected, IDs first and display names second; with any other count the
            // work-mode list stays empty and WorkMode reads 0.
            if (work.Count == 2)
            {
                WorkModeID = work.Dequeue();
                foreach (string s in work.Dequeue()) cbWorkMode.Items.Add(s);
            }
            // Versions come from the catalogue table ImageForMPTLC, sorted and each listed once.
            OleDbDataReader odr = OledbHelper.ExecuteReader("select distinct Version from ImageForMPTLC order by Version", OledbHelper.DbConnString);
            while (odr.Read()) cbVersion.Items.Add(odr.GetValue(0).ToString());
            odr.Close();
            if (cbWorkMode.Items.Count > 0) cbWorkMode.SelectedIndex = 0;
            if (cbVersion.Items.Count > 0) cbVersion.SelectedIndex = 0;
            // Lowered just before LoadButtons, so buttons and pictures load once, for the first
            // mode and version.
            isLoading = false;
            LoadButtons();
        }

        private void FrmMPTLC_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private int WorkMode
        {
            // 0 when nothing is selected; otherwise the ID at the same position, so index 2 gives
            // WorkModeID[2].
            get { return cbWorkMode.SelectedIndex < 0 ? 0 : Convert.ToInt32(WorkModeID[cbWorkMode.SelectedIndex]); }
        }

        private int Version
        {
            // Parsed from the selected text, so every version entry must be numeric; 0 when none
            // is selected.
            get { return cbVersion.SelectedIndex < 0 ? 0 : Convert.ToInt32(cbVersion.Text); }
        }

        /// <summary>
        /// 该版本的按键列表（ImageForMPTLC中Type为0的行）
        /// </summary>
        private void LoadButtons()
        {
            if (isLoading) return;
            isLoading = true;
            cbButton.Items.Clear();
            // Of the four returned lists only the first, the button names, is used, and a button's
            // ID everywhere here is its index in cbButton.
            Queue<List<string>> buttons = DeviceInfo.ShowButtonModeListAry(1, Version);
            if (buttons.Count == 4)
                foreach (string s in buttons.Dequeue()) cbButton.Items.Add(s);
            // Selecting the first button would fire LoadPictures through the change event, and
            // isLoading blocks that so the reload below runs once.
            if (cbButton.Items.Count > 0) cbButton.SelectedIndex = 0;
            isLoading = false;
            LoadPictures();
        }

        /// <summary>
        /// 设备已存的图片，没有则用目录库的默认图片
        /// </summary>
        public void LoadPictures()
        {
            if (isLoading) return;
            // Pictures stored for this device, mode and button come first; only when there are
            // none are the catalogue defaults for the mode, type and version shown.
            List<PicInfo> pics = DeviceInfo.ShowButtonStatusListForMPLC(WorkMode, 0, DeviceType, cbButton.SelectedIndex, DeviceIndex);
            if (pics.Count == 0) pics = DeviceInfo.ShowButtonStatusListForMPLC(WorkMode, DeviceType, Version);
            dgvPic.Rows.Clear();
            // Cells are the 1-based number, position, mode text, "W*H" size, picture, name and
            // hidden image ID; a missing picture becomes a blank bitmap of at least 1×1, so a 0
            // size still builds.
            foreach (PicInfo pic in pics)
                dgvPic.Rows.Add(dgvPic.Rows.Count + 1, pic.ImagPosition, cbWorkMode.Text, pic.Width + "*" + pic.Height,
                    pic.Img ?? new Bitmap(Math.Max(pic.Width, 1), Math.Max(pic.Height, 1)), pic.Remark, pic.ImageID);
        }

        public void SetPicture(int row, Image img)
        {
            // The size comes back from the row's "W*H" text through PicInfo, and the chosen image
            // is scaled to it, so "48*48" turns any picture into a 48×48 bitmap.
            PicInfo size = new PicInfo { ImgSizeStr = dgvPic[3, row].Value.ToString() };
            dgvPic[4, row].Value = new Bitmap(img, Math.Max(size.Width, 1), Math.Max(size.Height, 1));
        }

        /// <summary>
        /// 保存备注与当前工作模式、按键的图片（先删后存）
        /// </summary>
        public void SavePictures()
        {
            // The remark is written before and outside the transaction, so it stays saved even if
            // the picture rows fail.
            DeviceInfo.AlterDeviceRemark(txtRemark.Text, DeviceIndex);
            using (OleDbConnection conn = new OleDbConnection(OledbHelper.DbDataConnString))
            {
                conn.Open();
                using (OleDbTransaction tran = conn.BeginTransaction())
                {
                    // Delete then insert in one transaction: only rows for this device, work mode,
                    // button and ShowMode 0 are replaced, and nothing is kept unless Commit is
                    // reached.
                    OledbHelper.ExecuteNonQuery("delete from ImageListForMPTLC where DIndex=@DIndex and WorkMode=@WorkMode and ShowMode=@ShowMode and Type=@Type and ButtonID=@ButtonID", conn, tran,
                        new OleDbParameter("@DIndex", DeviceIndex), new OleDbParameter("@WorkMode", WorkMode), new OleDbParameter("@ShowMode", (object)0),
                        new OleDbParameter("@Type", DeviceType), new OleDbParameter("@ButtonID", cbButton.SelectedIndex));
                    for (int i = 0; i < dgvPic.RowCount; i++)
                    {
                        PicInfo size = new PicInfo { ImgSizeStr = dgvPic[3, i].Value.ToString() };
                        // DeviceIndex fills both DeviceIndex and DIndex; the picture is stored as
                        // PNG bytes, and the position and image ID cells must hold integers.
                        OledbHelper.ExecuteNonQuery("insert into ImageListForMPTLC(DeviceIndex,DIndex,Type,ShowMode,ButtonID,ImageName,Width,Height,ImagePic,WorkMode,ImageIndex,ImagePosition) values(@DeviceIndex,@DIndex,@Type,@ShowMode,@ButtonID,@ImageName,@Width,@Height,@ImagePic,@WorkMode,@ImageIndex,@ImagePosition)",
                            conn, tran, new OleDbParameter("@DeviceIndex", DeviceIndex), new OleDbParameter("@DIndex", DeviceIndex),
                            new OleDbParameter("@Type", DeviceType), new OleDbParameter("@ShowMode", (object)0), new OleDbParameter("@ButtonID", cbButton.SelectedIndex),
                            new OleDbParameter("@ImageName", Convert.ToString(dgvPic[5, i].Value)), new OleDbParameter("@Width", size.Width), new OleDbParameter("@Height", size.Height),
                            new OleDbParameter("@ImagePic", PngBytes((Image)dgvPic[4, i].Value)), new OleDbParameter("@WorkMode", WorkMode),
                            new OleDbParameter("@ImageIndex", Convert.ToInt32(dgvPic[6, i].Value)), new OleDbParameter("@ImagePosition", Convert.ToInt32(dgvPic[1, i].Value)));
                    }
                    tran.Commit();
                }
            }
            // Copies the new remark into column 3 of the caller's device grid when that device's
            // row is found.
            DataGridViewRow row = DeviceInfo.FindDeviceRow(dgvDevice, DeviceIndex);
            if (row != null) row.Cells[3].Value = txtRemark.Text;
        }

        private static byte[] PngBytes(Image img)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new Bitmap(img).Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 下载数据：字节0为文件数，每个文件4字节头（位置高、低，长度高、低），其后依次为各文件内容
        /// </summary>
        public byte[] GetDownloadData()
        {
            List<byte[]> files = new List<byte[]>();
            List<int> positions = new List<int>();
            for (int i = 0; i < dgvPic.RowCount; i++)
            {
                PicInfo size = new PicInfo { ImgSizeStr = dgvPic[3, i].Value.ToString() };
                // Each picture is converted by ImageConvert at the width and height from its Size
                // cell, and its position comes from column 1.
                files.Add(ImageConvert.ColorfulImageToByte(new Bitmap((Image)dgvPic[4, i].Value), size.Width, size.Height));
                positions.Add(Convert.ToInt32(dgvPic[1, i].Value));
            }
            // Byte 0 is the file count, so more than 255 files don't fit, and each position and
            // length splits into high and low bytes, so values must stay below 65536; files at
            // positions 300 and 5 with 1000 and 20 bytes start as 2, 1 44 3 232, 0 5 0 20, then
            // the 1000 and 20 bytes.
            List<byte> data = new List<byte> { (byte)files.Count };
            for (int i = 0; i < files.Count; i++)
                data.AddRange(new byte[] { (byte)(positions[i] / 256), (byte)(positions[i] % 256), (byte)(files[i].Length / 256), (byte)(files[i].Length % 256) });
            foreach (byte[] f in files) data.AddRange(f);
            return data.ToArray();
        }

        public void DownloadPictures()
        {
            // Shows the transfer dialog modally for the device's address, so this form waits until
            // it closes.
            new FrmDownloadShow(strAddress, GetDownloadData(), null).ShowDialog();
        }

        private void cbWorkMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer also wires cbButton's change event here, so a new mode or a new button
            // both reload the pictures.
            LoadPictures();
        }

        private void cbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new version can change the button list, so the buttons reload, which ends in
            // LoadPictures.
            LoadButtons();
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            // Needs a selected row, and SetPicture scales the new picture to that row's size.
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
            new FrmBagShow(1, dgvPic, 1).ShowDialog();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Saving first keeps the stored pictures equal to what is sent.
            SavePictures();
            DownloadPictures();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

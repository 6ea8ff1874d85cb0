using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmBagShow asks here which picture bag to save into. OK stores the name as a BagLink row
    /// (Address = name, BagType, FileDate) and returns its ID in Index; an Index above zero given by
    /// the caller renames that bag instead. Cancel leaves Index as given, so (…, 0) means "no bag".
    /// </summary>
    public partial class FrmInputBagName : Form
    {
        private int BagType = 0;
        private string strSection = "FrmInputBagName";
        public int Index = 0;

        public FrmInputBagName(string bagName, int bagType, int index)
        {
            InitializeComponent();
            txtName.Text = bagName;
            BagType = bagType;
            Index = index;
        }

        private void FrmInputBagName_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == "")
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000");
                return;
            }
            try
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (Index > 0)
                {
                    OledbHelper.ExecuteNonQuery("update BagLink set Address=@Address,FileDate=@FileDate where ID=@ID", OledbHelper.DbDataConnString,
                        new OleDbParameter("@Address", name), new OleDbParameter("@FileDate", date), new OleDbParameter("@ID", Index));
                }
                else
                {
                    OledbHelper.ExecuteNonQuery("insert into BagLink(Address,BagType,FileDate) values(@Address,@BagType,@FileDate)", OledbHelper.DbDataConnString,
                        new OleDbParameter("@Address", name), new OleDbParameter("@BagType", BagType), new OleDbParameter("@FileDate", date));
                    Index = Convert.ToInt32(OledbHelper.ExecuteScalar("select max(ID) from BagLink where Address=@Address", OledbHelper.DbDataConnString,
                        new OleDbParameter("@Address", name)));
                }
            }
            catch
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

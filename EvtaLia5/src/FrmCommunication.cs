/*
 * Lists the communication interfaces known to the Falcon connection manager and lets the user
 * pick, test, configure or apply one; it also opens the local address dialog. Each operation
 * creates its own ConnectionManagerClass in ptrConnectionManager and releases it afterwards, so
 * combo indices are matched against a fresh manager every time. Applying writes the chosen name as
 * the default connection, to the INI Connection/Name entry and to
 * KnxFalconCommunicate.strInterface. Test applies the tested interface without closing the form.
 * Configure rebuilds the list once the configuration screen returns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using System.Runtime.InteropServices;

namespace EvtaLia._5
{
    public partial class FrmCommunication : Form
    {
        /// <summary>
        /// Created per operation, released with Marshal.ReleaseComObject when it is a COM object and set back to null, so
        /// the next use creates a new one.
        /// </summary>
        private IConnectionManager ptrConnectionManager = null;
        /// <summary>
        /// Connection looked up by strName in OpenFalconConnectionManager; btnTest_Click declares a
        /// local of the same name and uses that instead.
        /// </summary>
        private EIBA.Interop.Falcon.FalconConnection pfcConnection;
        private string strName = "";
        /// <summary>
        /// Filled together with _sConnectionParameter only when the connection named strName has
        /// non-empty parameters, and passed to Open2 by the configure handler.
        /// </summary>
        private Guid m_guidEdi;
        private string _sConnectionParameter;

        /// <summary>
        /// strname is the interface to preselect and the name the configure screen looks up.
        /// </summary>
        public FrmCommunication(string strname)
        {
            InitializeComponent();
            strName = strname;
            Localization.ReadLanguage(this);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            ApplyAndClose(true);
        }
        /// <summary>
        /// Looks up the manager item at the combo's index, so the stored name is the manager's own,
        /// with RENVETO unchanged even when the list shows Obvovik. isClose is false after a test,
        /// which leaves the form open. The manager is released whether or not an exception was
        /// swallowed.
        /// </summary>
        private void ApplyAndClose(bool isClose)
        {
            try
            {
                if (ptrConnectionManager == null) ptrConnectionManager = new ConnectionManagerClass();
                ptrConnectionManager.SetAsDefaultConnection(ptrConnectionManager.Item(cbInterface.SelectedIndex).Name.ToString());
                PublicVariable.iniDefault.WriteValue("Connection", "Name", ptrConnectionManager.Item(cbInterface.SelectedIndex).Name.ToString());
                KnxCommunication.KnxFalconCommunicate.strInterface = ptrConnectionManager.Item(cbInterface.SelectedIndex).Name.ToString();
                if (isClose) this.Close();
            }
            catch
            {
            }
            if (ptrConnectionManager != null)
            {
                if (Marshal.IsComObject(ptrConnectionManager)) Marshal.ReleaseComObject(ptrConnectionManager);
                ptrConnectionManager = null;
            }
        }

        private void FrmCommunication_Load(object sender, EventArgs e)
        {
            getInterface();
        }
        /// <summary>
        /// Rebuilds the combo from the manager's items in their order, skipping empty names.
        /// </summary>
        private void getInterface()
        {
            try
            {
                // Reset on every refresh. It becomes true only when isObvovik is set and a name
                // containing RENVETO is shown as Obvovik.
                KnxCommunication.KnxFalconCommunicate.isChangeName = false;
                ptrConnectionManager = new ConnectionManagerClass();
                cbInterface.Items.Clear();
                for (int i = 0; i < ptrConnectionManager.Count; i++)
                {
                    string name = "";
                    name = ptrConnectionManager.Item(i).Name.ToString();
                    if (PublicVariable.isObvovik)
                    {
                        if (name.Contains("RENVETO"))
                        {
                            KnxCommunication.KnxFalconCommunicate.isChangeName = true;
                            name = name.Replace("RENVETO", "Obvovik");
                        }
                    }
                    if (name != "")
                        cbInterface.Items.Add(name);
                }
                // Selection priority: the manager's default connection if it is listed, else
                // strName if listed, else the first entry. Setting Text on a DropDownList selects
                // the matching item.
                if (cbInterface.Items.IndexOf(strName) >= 0) cbInterface.Text = strName.ToString();
                string defaultName = ptrConnectionManager.GetDefaultConnection().Name.ToString();
                // The default name gets the same renaming as the list entries, or it would not be
                // found among them.
                if (PublicVariable.isObvovik) defaultName = defaultName.Replace("RENVETO", "Obvovik");
                if (cbInterface.Items.IndexOf(defaultName) >= 0)
                    cbInterface.Text = defaultName;
                if (cbInterface.Items.Count > 0 && cbInterface.SelectedIndex < 0) cbInterface.SelectedIndex = 0;
            }
            catch
            {
            }
            if (ptrConnectionManager != null)
            {
                if (Marshal.IsComObject(ptrConnectionManager)) Marshal.ReleaseComObject(ptrConnectionManager);
                ptrConnectionManager = null;
            }
        }
        /// <summary>
        /// Returns true only when the connection named strName has a non-empty Parameters string,
        /// after storing it and its guidEdi for btnConfigure_Click. An exception is shown in a
        /// message box and yields false. It uses its own local manager, not the field.
        /// </summary>
        public bool OpenFalconConnectionManager()
        {
            EIBA.Interop.Falcon.IConnectionManager ptrConnectionManager = null;
            try
            {

                ptrConnectionManager = new ConnectionManagerClass();
                bool bOpen = false;
                pfcConnection = ptrConnectionManager.GetConnection(strName, 1);
                if (pfcConnection.Parameters != null && pfcConnection.Parameters != "")
                {
                    _sConnectionParameter = pfcConnection.Parameters;
                    m_guidEdi = pfcConnection.guidEdi;
                    bOpen = true;
                }
                return bOpen;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                if (ptrConnectionManager != null)
                {
                    ptrConnectionManager = null;
                }
                return false;
            }
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            try
            {
                // The thread culture is set to Chinese (PRC, 0x804) or US English (0x0409) to
                // match the program language before the configuration screen is created.
                if (PublicVariable.ProgramLanguage == PublicVariable.constChanese)
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(0X804);
                else if (PublicVariable.ProgramLanguage == PublicVariable.constEnglish)
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(0X0409);
                IConnectionCustom conn = CreateConnection();
                if (conn.Equals(0))
                {
                    return;
                }
                // Configure mode. Open2 runs only when OpenFalconConnectionManager found stored
                // parameters; otherwise no screen is opened.
                conn.Mode = ConnectionMode.CONFIGURE_SCREEN;

                if (OpenFalconConnectionManager())
                {
                    conn.Open2(m_guidEdi, _sConnectionParameter);
                }
            }
            catch
            {
            }
            if (ptrConnectionManager != null)
            {
                if (Marshal.IsComObject(ptrConnectionManager)) Marshal.ReleaseComObject(ptrConnectionManager);
                ptrConnectionManager = null;
            }
            // Rebuilds the list so that changes made on the configuration screen appear.
            getInterface();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                lbHint.Visible = false;
                ptrConnectionManager = new ConnectionManagerClass();
                // Key 00010 is the hint shown unless Open2 reports OpenNoError, in which case
                // 00011 replaces it. The hint is made visible even if an exception ends the test
                // early.
                lbHint.Text = PublicVariable.iniOthers.ReadValue("FrmMain", "00010");
                IConnectionCustom pfcConnection = CreateConnection();
                pfcConnection.Mode = ConnectionMode.TEST_SCREEN;
                DeviceOpenError cResult;
                object sParameter = ptrConnectionManager.Item(cbInterface.SelectedIndex).Parameters;
                cResult = pfcConnection.Open2(ptrConnectionManager.Item(cbInterface.SelectedIndex).guidEdi, sParameter);
                if (cResult == DeviceOpenError.OpenNoError)
                {
                    lbHint.Text = PublicVariable.iniOthers.ReadValue("FrmMain", "00011");
                }
                if (pfcConnection != null)
                {
                    if (Marshal.IsComObject(pfcConnection)) Marshal.ReleaseComObject(pfcConnection);
                    pfcConnection = null;
                }
            }
            catch (Exception)
            {
            }
            lbHint.Visible = true;
            // The tested interface is then applied as the default without closing, which also
            // releases the manager created above.
            ApplyAndClose(false);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Creates Falcon.ConnectionObject out of process (CLSCTX_LOCAL_SERVER) through
        /// ClassCreatorClass, passing a licence string. On failure it shows the message and returns
        /// null.
        /// </summary>
        private IConnectionCustom CreateConnection()
        {
            IConnectionCustom conn;
            try
            {
                string licence = "Demo";
                ClassCreatorClass ClassCreator = new ClassCreatorClass();
                conn = (IConnectionCustom)ClassCreator.CreateInstanceLic(
                    "Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", licence);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }

            return conn;
        }

        private void FrmCommunication_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void cbInterface_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens FrmSetLocalAddress modally, so this handler returns only after that dialog closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FrmSetLocalAddress LocalForm = new FrmSetLocalAddress();
            LocalForm.ShowDialog();
        }

    }
}

/*
 * Lets the user view and change the individual address of the local interface through the Falcon
 * COM library. When the form is shown, GetLocalAddress resolves a connection through
 * GetConnectionParam, reads the local configuration and unpacks its address into three number
 * boxes. The OK button packs the boxes back into one number and writes the configuration. Both
 * paths use the EDI GUID string and parameter text that GetConnectionParam stores in fields, so it
 * runs again before each gateway call. Failures while reading are swallowed, while failures on OK
 * are shown in a message box.
 */
using System;

namespace EvtaLia._5
{
    /// <summary>
    /// Dialog that reads the local interface's individual address when shown and writes the edited
    /// value back on OK.
    /// </summary>
    public class FrmSetLocalAddress : System.Windows.Forms.Form
    {
        #region Variable
        /// <summary>
        /// Replaced on every GetConnectionParam call.
        /// </summary>
        private EIBA.Interop.Falcon.IConnection3 ptrConnection;
        #endregion

        private System.Windows.Forms.Label lblAddress;

        private System.Windows.Forms.NumericUpDown nuAddress1;

        private System.Windows.Forms.NumericUpDown nuAddress3;

        private System.Windows.Forms.NumericUpDown nuAddress2;

        private System.Windows.Forms.Label lblSplit1;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Text form of the chosen connection's Parameters object, passed with sBSTREdiGuid to
        /// GetLocalConfiguration and SetLocalConfiguration; it stays empty until GetConnectionParam
        /// has found a connection.
        /// </summary>
        private string _sConnectionParameter = "";
		/// <summary>
		/// The chosen connection's EDI GUID wrapped in braces, built from guidEdi's default string
		/// without upper-casing; the gateway calls receive this form, not the upper-cased local
		/// copy.
		/// </summary>
		private string sBSTREdiGuid = "";
        public FrmSetLocalAddress() : base()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Returns null instead of throwing when the COM server cannot be created or the result
		/// cannot be cast to IConnection3.
		/// </summary>
		private EIBA.Interop.Falcon.IConnection3 CreateConnection()
		{
			EIBA.Interop.Falcon.IConnection3 functionReturnValue = null;
			try
            {
                string licenseKey = "Demo";
                EIBA.Interop.Falcon.ClassCreatorClass oClassCreator = new EIBA.Interop.Falcon.ClassCreatorClass();
                functionReturnValue = (EIBA.Interop.Falcon.IConnection3)(oClassCreator.CreateInstanceLic("Falcon.ConnectionObject", EIBA.Interop.Falcon.tagCLSCTX.CLSCTX_LOCAL_SERVER, "", licenseKey));
			}
			catch
			{
				return null;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Chooses a connection and fills sBSTREdiGuid and _sConnectionParameter from it. Only the
		/// empty-interface branch calls Open2; the named and fallback branches just record the GUID
		/// and parameters. The result reports only whether an exception occurred, not the Open2
		/// error code.
		/// </summary>
		private bool GetConnectionParam()
		{
		    try
		    {
		        EIBA.Interop.Falcon.DeviceOpenError ucErrorCode = EIBA.Interop.Falcon.DeviceOpenError.Ok;
		        EIBA.Interop.Falcon.IConnectionManager ptrConnectionManager = new EIBA.Interop.Falcon.ConnectionManagerClass();

		        ptrConnection = CreateConnection();
		        // If CreateConnection returned null, this call throws, and the catch turns that
		        // into false, so callers skip the gateway access.
		        if (!ptrConnection.Equals(0))
		        {
		            ptrConnection.Mode = EIBA.Interop.Falcon.ConnectionMode.ASK;
		            // With no interface name configured, the default connection's EDI GUID and
		            // parameters are used.
		            if (KnxCommunication.KnxFalconCommunicate.strInterface == null || KnxCommunication.KnxFalconCommunicate.strInterface == "")
		            {
		                object ptrCP = ptrConnectionManager.GetDefaultConnection().Parameters;
		                EIBA.Interop.Falcon.FalconConnection ptrDefaultConnection = ptrConnectionManager.GetDefaultConnection();
		                // The upper-cased, braced copy goes only to Open2, while the field built
		                // below keeps guidEdi's own casing.
		                string bstrEdiGuid = ptrDefaultConnection.guidEdi.ToString().ToUpper();
		                sBSTREdiGuid = "{";
		                sBSTREdiGuid = sBSTREdiGuid + ptrConnectionManager.GetDefaultConnection().guidEdi;
		                sBSTREdiGuid = sBSTREdiGuid + "}";
		                bstrEdiGuid = "{" + bstrEdiGuid + "}";
		                _sConnectionParameter = ptrCP.ToString();

		                ucErrorCode = ptrConnection.Open2(bstrEdiGuid, ptrCP);
		            }
                    else
                    {
                        bool bConneconnectionParam = true;
                        // The first connection whose name matches the configured interface wins.
                        // If none matches, the block below falls back to the default connection.
                        for (int i = 0; i < ptrConnectionManager.Count; i++)
                        {
                            // The name match is an exact, case-sensitive string comparison.
                            if (KnxCommunication.KnxFalconCommunicate.strInterface == ptrConnectionManager.Item(i).Name.ToString())
                            {
                                bConneconnectionParam = false;
                                object ptrCP = ptrConnectionManager.Item(i).Parameters;
                                string bstrEdiGuid = ptrConnectionManager.Item(i).guidEdi.ToString().ToUpper();
                                bstrEdiGuid = "{" + bstrEdiGuid + "}";
                                sBSTREdiGuid = "{";
                                sBSTREdiGuid = sBSTREdiGuid + ptrConnectionManager.Item(i).guidEdi;
                                sBSTREdiGuid = sBSTREdiGuid + "}";
                                _sConnectionParameter = ptrCP.ToString();
                                break;
                            }
                        }
                        if (bConneconnectionParam)
                        {
                            object ptrCP = ptrConnectionManager.GetDefaultConnection().Parameters;
                            EIBA.Interop.Falcon.FalconConnection ptrDefaultConnection = ptrConnectionManager.GetDefaultConnection();
                            string bstrEdiGuid = ptrDefaultConnection.guidEdi.ToString().ToUpper();
                            bstrEdiGuid = "{" + bstrEdiGuid + "}";
                            sBSTREdiGuid = "{";
                            sBSTREdiGuid = sBSTREdiGuid + ptrConnectionManager.GetDefaultConnection().guidEdi;
                            sBSTREdiGuid = sBSTREdiGuid + "}";
                            _sConnectionParameter = ptrCP.ToString();
                        }
                    }
		        }
		    }
		    catch
		    {
		        return false;
		    }

		    return true;
		}

		/// <summary>
		/// Each click resolves the connection again, so a changed interface setting takes effect
		/// without reopening the dialog. If GetConnectionParam fails, the method returns with no
		/// message, and the dialog stays open after a successful write as well.
		/// </summary>
		private void btnOK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
		    try
		    {
		        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		        if (!GetConnectionParam())
		            return;
		        EIBA.Interop.Falcon.ILocalGatewayManagement iLocalGtwMgt = null;
		        iLocalGtwMgt = (EIBA.Interop.Falcon.ILocalGatewayManagement) (new EIBA.Interop.Falcon.FalconClass());
		        if (iLocalGtwMgt != null)
		        {
		            // Reads the current configuration first so that only the individual address
		            // changes and the other fields are written back as read.
		            EIBA.Interop.Falcon.LocalConfiguration LocalConfig = iLocalGtwMgt.GetLocalConfiguration(sBSTREdiGuid, _sConnectionParameter);
		            // Packs area.line.device as area in the top 4 bits, line in the next 4 and
		            // device in the low byte. For example, 1.1.1 gives (1*16+1)*256+1 = 4353. The
		            // designer caps area and line at 15 and device at 255, so the fields cannot
		            // spill into each other.
		            int a = (Convert.ToInt32(nuAddress1.Value)*16 + Convert.ToInt32(nuAddress2.Value))*256 +
		                    Convert.ToInt32(nuAddress3.Value);
		            LocalConfig.nIndividualAddress = a;
		            // The whole configuration structure read above is written back, carrying the
		            // new address.
		            iLocalGtwMgt.SetLocalConfiguration(sBSTREdiGuid, _sConnectionParameter, LocalConfig);
		        }
		    }

		    catch (Exception ex)
		    {
		        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		        System.Windows.Forms.MessageBox.Show(this, ex.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
		    }
		    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

		}

		/// <summary>
		/// Applies the localized texts to the controls; Load fires before Shown, so the texts are
		/// set before the address is read.
		/// </summary>
		private void FrmSetLocalAddress_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            Localization.ReadLanguage(this);
        }

	    /// <summary>
	    /// Fills the three boxes from the interface's stored address, and leaves them unchanged
	    /// when no connection can be resolved.
	    /// </summary>
	    private void GetLocalAddress()
		{
            try
            {
		        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		        if (!GetConnectionParam())
		            return;

		        EIBA.Interop.Falcon.ILocalGatewayManagement iLocalGtwMgt = null;
		        iLocalGtwMgt = (EIBA.Interop.Falcon.ILocalGatewayManagement) (new EIBA.Interop.Falcon.FalconClass());
		        if (iLocalGtwMgt != null)
		        {
		            EIBA.Interop.Falcon.LocalConfiguration LocalConfig = iLocalGtwMgt.GetLocalConfiguration(sBSTREdiGuid, _sConnectionParameter);
		            int a = LocalConfig.nIndividualAddress;
		            // Reverses the packing. For 4353, nH is 17, whose upper nibble 1 is the area
		            // and lower nibble 1 is the line, and nL is 1, the device. Any exception here
		            // is swallowed below, and the fields keep their designer value 1.
		            byte nH = Convert.ToByte(a/256);
		            // The largest packed value, 15.15.255, is 65535, which gives nH 255 and nL
		            // 255; a stored value of 65536 or more makes the nH conversion throw.
		            byte nL = Convert.ToByte(a%256);
		            nuAddress1.Value = Convert.ToDecimal((nH & 0xF0) >> 4);
		            nuAddress2.Value = Convert.ToDecimal(nH & 0x0F);
		            nuAddress3.Value = Convert.ToDecimal(nL);
		        }
		    }
		    catch (Exception)
		    {
		    }
		    // Restores the normal cursor on every path that reaches the end, including after a
		    // swallowed exception.
		    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

		}

		/// <summary>
		/// Runs on Shown rather than Load, so the bus read happens after the dialog is visible and
		/// Load has already applied the language.
		/// </summary>
		private void FrmSetLocalAddress_Shown(System.Object eventSender, System.EventArgs eventArgs)
		{
            GetLocalAddress();
		}
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is true, the call came from Dispose(), so the managed components are
            // released; otherwise only the base class cleanup runs.
            if (disposing) {
                if ((components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the designer layout. The boxes keep NumericUpDown's default minimum of 0, so the
        /// fields range over 0 to 15, 0 to 15 and 0 to 255. Equal minimum and maximum sizes fix the
        /// window at 464 by 80. The Load and Shown handlers are hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAddress = new System.Windows.Forms.Label();
            this.nuAddress1 = new System.Windows.Forms.NumericUpDown();
            this.nuAddress3 = new System.Windows.Forms.NumericUpDown();
            this.nuAddress2 = new System.Windows.Forms.NumericUpDown();
            this.lblSplit1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(13, 12);
            this.lblAddress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(94, 18);
            this.lblAddress.TabIndex = 148;
            this.lblAddress.Text = "Local address:";
            // 
            // nuAddress1
            // 
            this.nuAddress1.Location = new System.Drawing.Point(137, 7);
            this.nuAddress1.Margin = new System.Windows.Forms.Padding(4);
            this.nuAddress1.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress1.Name = "nuAddress1";
            this.nuAddress1.Size = new System.Drawing.Size(50, 26);
            this.nuAddress1.TabIndex = 149;
            this.nuAddress1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nuAddress3
            // 
            this.nuAddress3.Location = new System.Drawing.Point(283, 7);
            this.nuAddress3.Margin = new System.Windows.Forms.Padding(4);
            this.nuAddress3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nuAddress3.Name = "nuAddress3";
            this.nuAddress3.Size = new System.Drawing.Size(50, 26);
            this.nuAddress3.TabIndex = 150;
            this.nuAddress3.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nuAddress2
            // 
            this.nuAddress2.Location = new System.Drawing.Point(209, 7);
            this.nuAddress2.Margin = new System.Windows.Forms.Padding(4);
            this.nuAddress2.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nuAddress2.Name = "nuAddress2";
            this.nuAddress2.Size = new System.Drawing.Size(50, 26);
            this.nuAddress2.TabIndex = 151;
            this.nuAddress2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblSplit1
            // 
            this.lblSplit1.AutoSize = true;
            this.lblSplit1.Location = new System.Drawing.Point(191, 12);
            this.lblSplit1.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplit1.Name = "lblSplit1";
            this.lblSplit1.Size = new System.Drawing.Size(12, 18);
            this.lblSplit1.TabIndex = 152;
            this.lblSplit1.Text = ".";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(264, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 18);
            this.label1.TabIndex = 153;
            this.label1.Text = ".";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(362, 6);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(73, 30);
            this.btnOK.TabIndex = 154;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmSetLocalAddress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(448, 42);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblSplit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.nuAddress1);
            this.Controls.Add(this.nuAddress3);
            this.Controls.Add(this.nuAddress2);
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(464, 80);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(464, 80);
            this.Name = "FrmSetLocalAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set local address";
            this.Load += new System.EventHandler(this.FrmSetLocalAddress_Load);
            this.Shown += new System.EventHandler(this.FrmSetLocalAddress_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuAddress2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

// Stand-in for the gateway configurator's basic-settings page: name and versions (P1), master/slave role (P2),
// remote access with group, project, account and server URL (P4), shown from and written to GateWayCommon.objects.
using System.Drawing;
using System.Windows.Forms;
using DeviceCommon;

namespace LinkGateWay
{
    public class UserBasicSettingControl : UserControl
    {
        private readonly GateWayCommon gateway;
        public Panel P1 = new Panel { Location = new Point(12, 12), Size = new Size(370, 110) };
        public Panel P2 = new Panel { Location = new Point(400, 12), Size = new Size(370, 110) };
        public Panel P4 = new Panel { Location = new Point(12, 140), Size = new Size(370, 180) };
        public Panel pnlURL = new Panel { Location = new Point(110, 146), Size = new Size(250, 26) };
        public Label lbURL = new Label { Text = "Server", Location = new Point(0, 150), AutoSize = true };
        public Label lbHintMaster = new Label { Text = "One master per project; slaves join it.", Location = new Point(0, 0), AutoSize = true };
        public RadioButton rbMaster = new RadioButton { Text = "Master", Location = new Point(0, 30) };
        public RadioButton rbSlave = new RadioButton { Text = "Slave", Location = new Point(120, 30) };
        public Button btnSlave = new Button { Text = "Let slaves join", Location = new Point(0, 65), Width = 150 };
        private readonly TextBox txtName = new TextBox(), txtGroup = new TextBox(), txtProject = new TextBox(),
            txtAccount = new TextBox(), txtURL = new TextBox { Dock = DockStyle.Fill };
        private readonly Label lbInfo = new Label { Location = new Point(0, 40), Size = new Size(370, 60) };
        private readonly CheckBox chbRemote = new CheckBox { Text = "Remote access", Location = new Point(0, 0), Width = 150 };

        public UserBasicSettingControl(GateWayCommon gate)
        {
            gateway = gate;
            Dock = DockStyle.Fill;
            AddRow(P1, "Name", txtName, 0);
            P1.Controls.Add(lbInfo);
            P2.Controls.AddRange(new Control[] { lbHintMaster, rbMaster, rbSlave, btnSlave });
            btnSlave.Click += (s, e) => gateway.SlaveGatewayAceess();
            P4.Controls.Add(chbRemote);
            AddRow(P4, "Group", txtGroup, 36);
            AddRow(P4, "Project", txtProject, 72);
            AddRow(P4, "Account", txtAccount, 108);
            pnlURL.Controls.Add(txtURL);
            P4.Controls.AddRange(new Control[] { lbURL, pnlURL });
            Controls.AddRange(new Control[] { P1, P2, P4 });
            ShowSettings();
        }

        private static void AddRow(Panel panel, string text, TextBox box, int y)
        {
            panel.Controls.Add(new Label { Text = text, Location = new Point(0, y + 4), AutoSize = true });
            box.SetBounds(110, y, 250, 22);
            panel.Controls.Add(box);
        }

        public void ShowSettings()
        {
            GateWayCommon.gateWayOid o = gateway.objects;
            txtName.Text = o.device_name;
            lbInfo.Text = "MAC " + o.device_mac + "\r\nIP " + gateway.IPAddressForConnectTmp + "\r\nFirmware " + o.fw_version + "  Hardware " + o.hw_version;
            rbMaster.Checked = o.master == "true";
            rbSlave.Checked = o.master == "false";
            chbRemote.Checked = o.remote == "true";
            txtGroup.Text = o.group_name;
            txtProject.Text = o.project_name;
            txtAccount.Text = o.user_account;
            txtURL.Text = o.server_addr;
        }

        /// <summary>Writes only the changed values, so only their save flags are raised.</summary>
        public void ApplySettings()
        {
            GateWayCommon.gateWayOid o = gateway.objects;
            if (txtName.Text != (o.device_name ?? "")) gateway.Remark = o.device_name = txtName.Text;
            if ((rbMaster.Checked || rbSlave.Checked) && rbMaster.Checked != (o.master == "true")) o.master = rbMaster.Checked ? "true" : "false";
            if (chbRemote.Checked != (o.remote == "true")) o.remote = chbRemote.Checked ? "true" : "false";
            if (txtGroup.Text != (o.group_name ?? "")) o.group_name = txtGroup.Text;
            if (txtProject.Text != (o.project_name ?? "")) o.project_name = txtProject.Text;
            if (txtAccount.Text != (o.user_account ?? "")) o.user_account = txtAccount.Text;
            if (txtURL.Text != (o.server_addr ?? "")) o.server_addr = txtURL.Text;
        }
    }
}

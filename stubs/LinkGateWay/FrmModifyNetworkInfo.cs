// Stand-in for the gateway configurator's network dialog: edits a gateway's name, DHCP, IP, mask, router and
// DNS, reads them with GateWayCommon.GetGateWayInfoP2P and saves them with GateWayCommon.SaveGatewayNetWorkInfo.
using System;
using System.Drawing;
using System.Windows.Forms;
using DeviceCommon;

namespace LinkGateWay
{
    public class FrmModifyNetworkInfo : Form
    {
        private readonly GateWayCommon gateway;
        private readonly TextBox txtName = new TextBox(), txtIP = new TextBox(), txtMask = new TextBox(),
            txtRouter = new TextBox(), txtDns1 = new TextBox(), txtDns2 = new TextBox();
        private readonly CheckBox chbDhcp = new CheckBox { Text = "DHCP" };

        public FrmModifyNetworkInfo(GateWayCommon gate)
        {
            gateway = gate;
            Text = "Network";
            ClientSize = new Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            string[] names = { "Name", "IP", "Mask", "Router", "DNS 1", "DNS 2" };
            TextBox[] boxes = { txtName, txtIP, txtMask, txtRouter, txtDns1, txtDns2 };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Name = "txt" + names[i].Replace(" ", "");
                Controls.Add(new Label { Text = names[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                boxes[i].SetBounds(90, 12 + i * 30, 190, 22);
                Controls.Add(boxes[i]);
            }
            chbDhcp.Location = new Point(90, 192);
            Controls.Add(chbDhcp);
            Button btnRead = new Button { Text = "Read", Location = new Point(90, 222) };
            Button btnSave = new Button { Text = "Save", Location = new Point(190, 222) };
            btnRead.Click += (s, e) => ReadInfo();
            btnSave.Click += (s, e) => { if (!SaveInfo()) MessageBox.Show(this, "The gateway did not answer."); };
            Controls.Add(btnRead);
            Controls.Add(btnSave);
            ShowInfo();
        }

        private void ShowInfo()
        {
            GateWayCommon.gateWayOid o = gateway.objects;
            txtName.Text = gateway.Remark;
            txtIP.Text = o.ip_address;
            txtMask.Text = o.netmask;
            txtRouter.Text = o.ip_gateway;
            txtDns1.Text = o.dns1;
            txtDns2.Text = o.dns2;
            chbDhcp.Checked = o.dhcp == "true";
        }

        private void ReadInfo()
        {
            Cursor = Cursors.WaitCursor;
            bool ok = gateway.GetGateWayInfoP2P();
            Cursor = Cursors.Default;
            if (ok) ShowInfo();
            else MessageBox.Show(this, "The gateway did not answer.");
        }

        /// <summary>Only changed fields are set, so only those are flagged and sent.</summary>
        public bool SaveInfo()
        {
            // The request goes to the address the gateway has now, not to the new one.
            gateway.IPAddressForConnectTmp = gateway.IPAddressForConnectTmp;
            GateWayCommon.gateWayOid o = gateway.objects;
            if (txtName.Text != (gateway.Remark ?? "")) gateway.Remark = o.device_name = txtName.Text;
            if (txtIP.Text != (o.ip_address ?? "")) o.ip_address = txtIP.Text;
            if (txtMask.Text != (o.netmask ?? "")) o.netmask = txtMask.Text;
            if (txtRouter.Text != (o.ip_gateway ?? "")) o.ip_gateway = txtRouter.Text;
            if (txtDns1.Text != (o.dns1 ?? "")) o.dns1 = txtDns1.Text;
            if (txtDns2.Text != (o.dns2 ?? "")) o.dns2 = txtDns2.Text;
            if (chbDhcp.Checked != (o.dhcp == "true")) o.dhcp = chbDhcp.Checked ? "true" : "false";
            Cursor = Cursors.WaitCursor;
            gateway.SaveGatewayNetWorkInfo(DeviceBasic.DeviceReadPageDefine.LinkGatewayBasic);
            Cursor = Cursors.Default;
            // SaveGatewayNetWorkInfo always returns true; the flag stays set only when the send failed.
            if (gateway.isNeedSearchGatewayAfterChangeIP) return false;
            if (gateway.IPAddressForConnectTmp != o.ip_address)
            {
                gateway.closeClient();
                gateway.IPAddressForConnectTmp = o.ip_address;
            }
            return true;
        }
    }
}

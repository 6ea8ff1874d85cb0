// Stand-in for the gateway configurator's gateway editor: a tab control with the basic settings and the
// automation (logic) list of one gateway, read with GateWayCommon.ReadDeviceConfig and written with
// GateWayCommon.SaveDeviceConfig for the LinkGatewayBasic page.
using System.Drawing;
using System.Windows.Forms;
using DeviceCommon;

namespace LinkGateWay
{
    public class ConfigTabControl : TabControl
    {
        public void Remove(TabPage page)
        {
            TabPages.Remove(page);
        }
    }

    public class UserMainControl : UserControl
    {
        public ConfigTabControl tabConfig = new ConfigTabControl { Dock = DockStyle.Fill };
        public TabPage tabBasic = new TabPage("Basic");
        public TabPage tabAutomation = new TabPage("Automation");
        public UserBasicSettingControl UserBasicSettingControlTmp;
        private readonly ListBox lstLogic = new ListBox { Dock = DockStyle.Fill };
        private readonly GateWayCommon gateway;

        public UserMainControl(GateWayCommon gate)
        {
            gateway = gate;
            Dock = DockStyle.Fill;
            UserBasicSettingControlTmp = new UserBasicSettingControl(gate);
            tabBasic.Controls.Add(UserBasicSettingControlTmp);
            tabAutomation.Controls.Add(lstLogic);
            tabConfig.TabPages.Add(tabBasic);
            tabConfig.TabPages.Add(tabAutomation);
            Controls.Add(tabConfig);
            ShowSettings();
        }

        public void ShowSettings()
        {
            UserBasicSettingControlTmp.ShowSettings();
            lstLogic.Items.Clear();
            foreach (GateWayCommon.LogicObject logic in gateway.LogicResponse.objects) lstLogic.Items.Add(logic.name ?? logic.sid);
        }
    }

    public class FrmMain : Form
    {
        private readonly GateWayCommon gateway;
        public UserMainControl UserMainControlTmp;

        public FrmMain(GateWayCommon gate, ProjectStruct project)
        {
            gateway = gate;
            Text = "Gateway " + gate.Remark;
            Size = new Size(820, 480);
            StartPosition = FormStartPosition.CenterScreen;
            UserMainControlTmp = new UserMainControl(gate);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnSave = new Button { Text = "Save" };
            Button btnRead = new Button { Text = "Read" };
            btnRead.Click += (s, e) => Run(false);
            btnSave.Click += (s, e) => Run(true);
            bar.Controls.AddRange(new Control[] { btnSave, btnRead });
            Controls.Add(UserMainControlTmp);
            Controls.Add(bar);
        }

        private void Run(bool save)
        {
            Cursor = Cursors.WaitCursor;
            if (save) UserMainControlTmp.UserBasicSettingControlTmp.ApplySettings();
            bool ok = save ? gateway.SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine.LinkGatewayBasic)
                           : gateway.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.LinkGatewayBasic);
            Cursor = Cursors.Default;
            UserMainControlTmp.ShowSettings();
            if (!ok) MessageBox.Show(this, "The gateway did not answer.");
        }
    }
}

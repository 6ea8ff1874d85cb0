// Stand-in for the gateway configurator's project manager: lists the gateways of the open projects
// (CsConst.myProjectList) on Load; "Open project" loads a project file through CommonFunction.GetCompanyProject.
// Constructing it does no bus traffic.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonUserControl;
using DeviceCommon;

namespace LinkGateWay
{
    public class FrmProjectManage : Form
    {
        public BaseDataGirdViewControl dgvGatewayList;
        public DataGridViewTextBoxColumn clRemark;
        public DataGridViewTextBoxColumn clIP;
        public DataGridViewTextBoxColumn clMAC;
        public DataGridViewTextBoxColumn clObjectIndex;
        private Button btnOpen;

        public FrmProjectManage()
        {
            Text = "Gateways";
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            clRemark = new DataGridViewTextBoxColumn { HeaderText = "Name", Width = 200 };
            clIP = new DataGridViewTextBoxColumn { HeaderText = "IP", Width = 150 };
            clMAC = new DataGridViewTextBoxColumn { HeaderText = "MAC", Width = 200 };
            clObjectIndex = new DataGridViewTextBoxColumn { Visible = false, ValueType = typeof(object) };
            dgvGatewayList = new BaseDataGirdViewControl
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            dgvGatewayList.Columns.AddRange(clRemark, clIP, clMAC, clObjectIndex);
            btnOpen = new Button { Text = "Open project...", Dock = DockStyle.Bottom, Height = 30 };
            btnOpen.Click += btnOpen_Click;
            Controls.Add(dgvGatewayList);
            Controls.Add(btnOpen);
            Load += (s, e) => ListGateways();
        }

        private void ListGateways()
        {
            dgvGatewayList.Rows.Clear();
            foreach (ProjectStruct project in CsConst.myProjectList.ToList())
                foreach (GateWayCommon gate in project.myDeviceList.OfType<GateWayCommon>())
                    dgvGatewayList.Rows.Add(gate.Remark, gate.IPAddressForConnectTmp, gate.objects.device_mac, gate);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                if (CommonFunction.GetCompanyProject(dlg.FileName, true, true) == null)
                    MessageBox.Show(this, "Not a project file.");
                ListGateways();
            }
        }
    }
}

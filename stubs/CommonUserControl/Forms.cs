// Stand-in for the dialogs and the task base of the outside UI library CommonUserControl: FrmHint (message
// box), FrmCheckUDP / FrmCheckGateWayPort (lists what holds the program's UDP ports), FrmLoading (runs a
// task on an object while a dialog shows) and CustomTask.
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CommonUserControl
{
    /// <summary>Base of a piece of work done on one object; Start runs PerformTask on a worker thread.</summary>
    public abstract class CustomTask
    {
        protected object TaskObject;

        protected CustomTask(object obj)
        {
            TaskObject = obj;
        }

        protected abstract void PerformTask(object obj);

        public Task Start()
        {
            return Task.Run(() => PerformTask(TaskObject));
        }
    }

    /// <summary>Hint dialog with one text and the buttons of the given default result (OK, or Yes/No, OK/Cancel).</summary>
    public class FrmHint : Form
    {
        public FrmHint(string text, DialogResult result)
        {
            Text = "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 130);
            Controls.Add(new Label { Text = text, Location = new Point(12, 12), Size = new Size(336, 70) });
            DialogResult[] buttons = result == DialogResult.Yes || result == DialogResult.No ? new[] { DialogResult.Yes, DialogResult.No }
                : result == DialogResult.Cancel ? new[] { DialogResult.OK, DialogResult.Cancel } : new[] { DialogResult.OK };
            int x = ClientSize.Width - 12 - buttons.Length * 86;
            foreach (DialogResult r in buttons)
            {
                Button b = new Button { Text = r.ToString(), DialogResult = r, Location = new Point(x, 92), Size = new Size(80, 26) };
                Controls.Add(b);
                if (r == result || AcceptButton == null) AcceptButton = b;
                x += 86;
            }
        }
    }

    /// <summary>Lists the local UDP endpoints that hold the ports the program binds.</summary>
    public class FrmCheckPortBase : Form
    {
        public DataGridView dgvPro = new DataGridView();
        private readonly int[] myPorts;

        protected FrmCheckPortBase(params int[] ports)
        {
            myPorts = ports;
            Text = "UDP " + string.Join(", ", ports);
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
            dgvPro.Dock = DockStyle.Fill;
            dgvPro.ReadOnly = true;
            dgvPro.AllowUserToAddRows = false;
            dgvPro.RowHeadersVisible = false;
            dgvPro.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvPro.Columns.Add("clAddress", "Address");
            dgvPro.Columns.Add("clPort", "Port");
            Controls.Add(dgvPro);
        }

        /// <summary>Fills dgvPro with one row per active UDP listener on the checked ports.</summary>
        public void checkUDPPort()
        {
            dgvPro.Rows.Clear();
            IPEndPoint[] listeners;
            try { listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners(); }
            catch (NetworkInformationException) { return; }
            foreach (IPEndPoint ep in listeners.Where(p => myPorts.Contains(p.Port)))
                dgvPro.Rows.Add(ep.Address.ToString(), ep.Port);
        }
    }

    /// <summary>Ports 6000 and 6008 (bus and hotel sockets).</summary>
    public class FrmCheckUDP : FrmCheckPortBase
    {
        public FrmCheckUDP() : base(6000, 6008) { }
    }

    /// <summary>Port 8585 (gateway socket).</summary>
    public class FrmCheckGateWayPort : FrmCheckPortBase
    {
        public FrmCheckGateWayPort() : base(8585) { }
    }

    /// <summary>Shows a busy dialog while TaskEventWithObject runs on the object; closes when it ends.</summary>
    public class FrmLoading : Form
    {
        public event ControlCommonCscont.TaskDelegateWithobject TaskEventWithObject;
        private readonly object myObject;

        private class LoadingTask : CustomTask
        {
            private readonly FrmLoading myForm;
            public LoadingTask(FrmLoading form, object obj) : base(obj) { myForm = form; }
            protected override void PerformTask(object obj)
            {
                ControlCommonCscont.TaskDelegateWithobject handler = myForm.TaskEventWithObject;
                if (handler != null) handler(obj, this);
            }
        }

        public FrmLoading(object obj)
        {
            myObject = obj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new Size(260, 70);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(20, 24), Size = new Size(220, 20) });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            new LoadingTask(this, myObject).Start().ContinueWith(t => BeginInvoke((Action)Close));
        }
    }
}

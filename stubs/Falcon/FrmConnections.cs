// Stand-in for the KNX interface driver's configuration and test dialogs: a plain form that lists the stand-in's
// connections (name, parameters, interface address) and lets the user edit, add, delete them and pick the default.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EIBA.Interop.Falcon
{
    internal sealed class FrmConnections : Form
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
        private readonly List<FalconConnection> connections;
        private string defaultName;

        /// <summary>Shows the dialog modally; message (a test result) is shown above the list.</summary>
        internal static void ShowConnections(string message)
        {
            using (var f = new FrmConnections(message)) f.ShowDialog();
        }

        private FrmConnections(string message)
        {
            Text = "KNX connections";
            Size = new Size(620, 320);
            StartPosition = FormStartPosition.CenterScreen;
            FalconSettings.Load(out connections, out defaultName);
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Parameters", "Parameters");
            grid.Columns.Add("Address", "Interface address");
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Default", HeaderText = "Default", ReadOnly = true });
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            foreach (var c in connections)
                grid.Rows.Add(c.Name, c.Parameters, SimulatedLine.FormatIndividual(c.LocalAddress), c.Name == defaultName);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var setDefault = new Button { Text = "Set default", AutoSize = true };
            ok.Click += (s, e) => Save();
            setDefault.Click += (s, e) =>
            {
                if (grid.CurrentRow == null || grid.CurrentRow.IsNewRow) return;
                foreach (DataGridViewRow r in grid.Rows) if (!r.IsNewRow) r.Cells[3].Value = r == grid.CurrentRow;
            };
            bar.Controls.AddRange(new Control[] { cancel, ok, setDefault });
            Controls.Add(grid);
            Controls.Add(bar);
            if (!string.IsNullOrEmpty(message)) Controls.Add(new Label { Text = message, Dock = DockStyle.Top, Height = 24 });
            CancelButton = cancel;
        }

        private void Save()
        {
            var list = new List<FalconConnection>();
            string chosen = null;
            try
            {
                foreach (DataGridViewRow r in grid.Rows)
                {
                    if (r.IsNewRow) continue;
                    string name = Convert.ToString(r.Cells[0].Value).Trim();
                    if (name == "") continue;
                    var old = connections.Find(c => c.Name == name);
                    list.Add(new FalconConnection
                    {
                        Name = name,
                        Parameters = Convert.ToString(r.Cells[1].Value),
                        guidEdi = old?.guidEdi ?? FalconSettings.SimulatedEdi,
                        LocalAddress = SimulatedLine.ParseIndividual(Convert.ToString(r.Cells[2].Value ?? "1.1.255"))
                    });
                    if (Equals(r.Cells[3].Value, true)) chosen = name;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            FalconSettings.Save(list, chosen ?? (list.Count > 0 ? list[0].Name : ""));
            DialogResult = DialogResult.OK;
        }
    }
}

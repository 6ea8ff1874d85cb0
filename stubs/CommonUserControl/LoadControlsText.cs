// Stand-in for CommonUserControl.LoadControlsText of the outside UI library: fills the language list and
// the control texts from Data/Language.txt (shipped with this stand-in) and applies them to controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CommonUserControl
{
    public static class LoadControlsText
    {
        /// <summary>Control texts keyed "RootName.ControlName".</summary>
        private static readonly Dictionary<string, LanguageText> myControlTexts = new Dictionary<string, LanguageText>();

        internal static string LanguageFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(LoadControlsText).Assembly.Location), "Data", "Language.txt"); }
        }

        private static IEnumerable<string[]> ReadEntries()
        {
            if (!File.Exists(LanguageFile)) yield break;
            foreach (string line in File.ReadAllLines(LanguageFile, Encoding.UTF8))
            {
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split('\t');
                if (parts.Length >= 3) yield return parts;
            }
        }

        /// <summary>Rebuilds myLanguageList so that index i holds entry i of the data file.</summary>
        public static void LoadLanguageListFormDatabase()
        {
            List<LanguageText> list = new List<LanguageText>();
            foreach (string[] e in ReadEntries())
            {
                int index;
                if (!int.TryParse(e[0], out index) || index < 0) continue;
                while (list.Count <= index) list.Add(new LanguageText());
                list[index] = new LanguageText { English = e[1], Chinese = e[2] };
            }
            ControlCommonCscont.myLanguageList = list;
        }

        public static void LoadControlLanguageFromDatabase()
        {
            lock (myControlTexts)
            {
                myControlTexts.Clear();
                foreach (string[] e in ReadEntries())
                    if (e[0].Contains(".")) myControlTexts[e[0]] = new LanguageText { English = e[1], Chinese = e[2] };
            }
        }

        /// <summary>Sets the text of every child control (and grid column header) that has an entry for the root's name.</summary>
        public static void DisplayTextToFormWhenFirstShow(Control root)
        {
            if (root == null) return;
            if (myControlTexts.Count == 0) LoadControlLanguageFromDatabase();
            Apply(root.Name, root);
        }

        private static void Apply(string rootName, Control ctl)
        {
            LanguageText text;
            if (ctl is DataGridView)
                foreach (DataGridViewColumn col in ((DataGridView)ctl).Columns)
                    if (myControlTexts.TryGetValue(rootName + "." + col.Name, out text)) col.HeaderText = text.CurrentDisplay;
            foreach (Control child in ctl.Controls)
            {
                if (myControlTexts.TryGetValue(rootName + "." + child.Name, out text)) child.Text = text.CurrentDisplay;
                Apply(rootName, child);
            }
        }
    }
}

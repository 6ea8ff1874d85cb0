// Stand-in for CommonUserControl.ControlCommonCscont of the outside UI library: the language id, the
// language text list (filled from Data/Language.txt by LoadControlsText) and the default ini file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonUserControl
{
    public static class ControlCommonCscont
    {
        /// <summary>0 = English, 1 = Chinese.</summary>
        public static int LanguageID = 0;

        /// <summary>Language texts by index; entries missing from the data file stay empty.</summary>
        public static List<LanguageText> myLanguageList = new List<LanguageText>();

        public static IniFile DefaultIni = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigureInfo", "Default.ini"));

        public delegate void TaskDelegateWithobject(object obj, CustomTask task);

        static ControlCommonCscont()
        {
            LoadControlsText.LoadLanguageListFormDatabase();
        }
    }

    /// <summary>One language entry; the text shown follows ControlCommonCscont.LanguageID.</summary>
    public class LanguageText
    {
        public string English { get; set; } = "";
        public string Chinese { get; set; } = "";

        public string CurrentDisplay
        {
            get { return ControlCommonCscont.LanguageID == 1 ? Chinese : English; }
        }

        public override string ToString()
        {
            return CurrentDisplay;
        }
    }

    /// <summary>Plain INI file ([section] key=value), read and written in UTF-8.</summary>
    public class IniFile
    {
        private readonly object _lock = new object();
        public string FilePath { get; private set; }

        public IniFile(string path)
        {
            FilePath = path;
        }

        public string IniReadValue(string section, string key, string defaultValue)
        {
            lock (_lock)
            {
                if (!File.Exists(FilePath)) return defaultValue;
                string current = null;
                foreach (string raw in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]")) { current = line.Substring(1, line.Length - 2).Trim(); continue; }
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
                return defaultValue;
            }
        }

        public void IniWriteValue(string section, string key, string value)
        {
            lock (_lock)
            {
                List<string> lines = File.Exists(FilePath) ? new List<string>(File.ReadAllLines(FilePath, Encoding.UTF8)) : new List<string>();
                string current = null;
                int sectionEnd = -1;
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i].Trim();
                    if (line.StartsWith("[") && line.EndsWith("]")) { current = line.Substring(1, line.Length - 2).Trim(); continue; }
                    if (!string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) continue;
                    sectionEnd = i + 1;
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        Save(lines);
                        return;
                    }
                }
                if (sectionEnd < 0)
                {
                    int header = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
                    if (header < 0) { lines.Add("[" + section + "]"); sectionEnd = lines.Count; }
                    else sectionEnd = header + 1;
                }
                lines.Insert(sectionEnd, key + "=" + value);
                Save(lines);
            }
        }

        private void Save(List<string> lines)
        {
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, lines.ToArray(), Encoding.UTF8);
        }
    }
}

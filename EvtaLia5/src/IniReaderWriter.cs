/*
 * Reads and writes key=value pairs in a UTF-8 INI file without any native API. Reads scan a cached
 * copy of the file's lines, reloaded only when the file's last write time changes. Writes clear
 * the cache and rewrite the whole file, so the next read reloads. Sections are lines wrapped in
 * square brackets, and section and key names are compared ignoring case. Line breaks in values are
 * stored as backslash-n and turned back into line breaks on reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EvtaLia._5
{
    /// <summary>
    /// INI文件读写（托管实现，节名与键名不区分大小写）
    /// </summary>
    public class IniReaderWriter
    {
        /// <summary>
        /// The file may not exist yet: reads then return the default, and the first write creates
        /// it together with its folder.
        /// </summary>
        private string path;
        /// <summary>
        /// Lines as last read; null forces a reload on the next read.
        /// </summary>
        private string[] cacheLines;
        /// <summary>
        /// UTC last write time of the file when cacheLines was loaded.
        /// </summary>
        private DateTime cacheTime;

        public IniReaderWriter(string iniPath)
        {
            // Mono/Linux下把反斜杠路径换成本机分隔符
            path = Path.DirectorySeparatorChar == '/' ? iniPath.Replace('\\', '/') : iniPath;
        }

        /// <summary>
        /// 读取键值，节或键不存在时返回空字符串
        /// </summary>
        public string ReadValue(string section, string key)
        {
            return ReadValue(section, key, "");
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            if (!File.Exists(path)) return defaultValue;
            string current = null;
            // 文件未修改时使用缓存
            DateTime time = File.GetLastWriteTimeUtc(path);
            if (cacheLines == null || time != cacheTime)
            {
                cacheLines = File.ReadAllLines(path, Encoding.UTF8);
                cacheTime = time;
            }
            foreach (string raw in cacheLines)
            {
                // Trimmed, so indented headers and keys still match.
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // For example, "[ Main ]" gives the section Main.
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                // Lines before the first header belong to no section and are skipped.
                if (current == null || !string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) continue;
                int eq = line.IndexOf('=');
                // eq <= 0 skips lines with no '=' and lines with an empty key. Lines starting with
                // ';' are comments, even when they contain '='.
                if (eq <= 0 || line.StartsWith(";")) continue;
                // The first match wins. A stored value of Hello, backslash, n, World comes back
                // with a real line break.
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
            return defaultValue;
        }

        /// <summary>
        /// 写入键值，不存在的节或键自动添加
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            // The cache is dropped first, so a read after this always reloads, even if the
            // timestamp did not change.
            cacheLines = null;
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            // CR is removed and LF is escaped so the value stays on one line; a null value is
            // written as empty.
            string newLine = key + "=" + (value ?? "").Replace("\r", "").Replace("\n", "\\n");
            // Index just after the last non-blank line of the matching section, or -1 while no
            // such section is found. Inserting there keeps any trailing blank lines after the new
            // key.
            int sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Only the first section with that name is searched; the next header ends the
                    // scan.
                    if (inSection) break;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection) continue;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // An existing key is replaced in place, and spacing around '=' is normalized
                    // to key=value.
                    lines[i] = newLine;
                    File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
                    return;
                }
                if (line != "") sectionEnd = i + 1;
            }
            // A missing section is appended at the end of the file with the new key under it.
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(newLine);
            }
            else
                lines.Insert(sectionEnd, newLine);
            string dir = Path.GetDirectoryName(path);
            // The folder is created only on this add path, since the replace path found the key in
            // an existing file.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // UTF8Encoding(false) writes no byte-order mark.
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }
    }
}

/*
 * Applies translated captions to a form from an INI file chosen by the current program language.
 * The form's Name is the section, and field or control names are the keys. It works in two passes.
 * First, reflection visits every instance field, which reaches designer-declared grid columns,
 * list headers and tool strip items that are not in Controls. Then a recursive walk of the live
 * control tree reaches controls created at run time. A missing or empty value leaves the existing
 * text, so the designer's caption is the fallback.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 界面多语言：从Language\Chn.ini或Eng.ini中以窗体名为节、控件名为键读取显示文字
    /// </summary>
    public static class Localization
    {
        public static void ReadLanguage(Form frm)
        {
            // 按当前语言选文件，语言切换时iniOthers可能还未更新
            string file = PublicVariable.ProgramLanguage == PublicVariable.constEnglish ? "Eng.ini" : "Chn.ini";
            // 程序目录（与Application.StartupPath相同；测试宿主下为测试输出目录）
            IniReaderWriter ini = new IniReaderWriter(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\Language\\" + file);
            // A form with no Name falls back to its class name as the section.
            string section = frm.Name;
            if (string.IsNullOrEmpty(section)) section = frm.GetType().Name;

            string text = ini.ReadValue(section, "Text");
            // An empty result means the key is missing, so a key set to an empty value cannot
            // blank a caption.
            if (text != "") frm.Text = text;
            // 设计器中声明的控件、菜单项与表格列
            foreach (FieldInfo fi in frm.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object obj = fi.GetValue(frm);
                if (obj == null) continue;
                // Tool strip items are translated even when the strip itself has no key of its
                // own.
                if (obj is ToolStrip) SetToolStrip((ToolStrip)obj, ini, section);
                text = ini.ReadValue(section, fi.Name);
                if (text == "") continue;
                // Columns and list headers are not controls, so only this field pass can reach
                // them.
                if (obj is Control) ((Control)obj).Text = text;
                else if (obj is ToolStripItem) ((ToolStripItem)obj).Text = text;
                else if (obj is DataGridViewColumn) ((DataGridViewColumn)obj).HeaderText = text;
                else if (obj is ColumnHeader) ((ColumnHeader)obj).Text = text;
            }
            // 代码中按名称生成的控件
            SetControls(frm.Controls, ini, section);
        }

        /// <summary>
        /// Recurses into every child collection, so controls nested in panels get the same section.
        /// Controls already set in the field pass are simply set again with the same text.
        /// </summary>
        private static void SetControls(Control.ControlCollection controls, IniReaderWriter ini, string section)
        {
            foreach (Control c in controls)
            {
                if (!string.IsNullOrEmpty(c.Name))
                {
                    string text = ini.ReadValue(section, c.Name);
                    if (text != "") c.Text = text;
                }
                if (c is ToolStrip) SetToolStrip((ToolStrip)c, ini, section);
                SetControls(c.Controls, ini, section);
            }
        }

        private static void SetToolStrip(ToolStrip ts, IniReaderWriter ini, string section)
        {
            foreach (ToolStripItem item in ts.Items) SetItem(item, ini, section);
        }

        /// <summary>
        /// Recurses through drop-down items, so every menu level is looked up in the same section
        /// by item name.
        /// </summary>
        private static void SetItem(ToolStripItem item, IniReaderWriter ini, string section)
        {
            if (!string.IsNullOrEmpty(item.Name))
            {
                string text = ini.ReadValue(section, item.Name);
                if (text != "") item.Text = text;
            }
            ToolStripDropDownItem dd = item as ToolStripDropDownItem;
            if (dd != null)
                foreach (ToolStripItem sub in dd.DropDownItems) SetItem(sub, ini, section);
        }
    }
}

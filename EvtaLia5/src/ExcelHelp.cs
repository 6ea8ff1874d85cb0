/*
 * Turns a DataGridView into an all-string DataTable and writes a DataTable out as a one-sheet
 * SpreadsheetML 2003 workbook. GetDgvToTable builds the input that StreamExport expects.
 * StreamExport writes the column names as the first row, then one row per DataRow, with every cell
 * typed String, so numbers and dates arrive in Excel as text.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 导出Excel（SpreadsheetML 2003 XML格式，Excel可直接打开）
    /// </summary>
    public static class ExcelHelp
    {
        /// <summary>
        /// 表格内容转DataTable，列名取列标题
        /// </summary>
        public static DataTable GetDgvToTable(DataGridView dgv)
        {
            DataTable dt = new DataTable();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                // Header text wins over the control name, and a repeated name gets spaces appended
                // until it is unique; for example, two "Qty" headers become "Qty" and "Qty ".
                string name = string.IsNullOrEmpty(col.HeaderText) ? col.Name : col.HeaderText;
                while (dt.Columns.Contains(name)) name += " ";
                dt.Columns.Add(name, typeof(string));
            }
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Skips the grid's empty new-row placeholder; null cell values become empty
                // strings.
                if (row.IsNewRow) continue;
                DataRow dr = dt.NewRow();
                for (int i = 0; i < dgv.Columns.Count; i++)
                    dr[i] = row.Cells[i].Value == null ? "" : row.Cells[i].Value.ToString();
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 写出到目录loc下的文件fileName
        /// </summary>
        public static void StreamExport(DataTable dt, string fileName, string loc)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<?mso-application progid=\"Excel.Sheet\"?>");
            sb.AppendLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            sb.AppendLine("<Worksheet ss:Name=\"Sheet1\"><Table>");
            sb.Append("<Row>");
            // Trim strips the padding added by GetDgvToTable, so duplicate headers show identical
            // text again in the sheet.
            foreach (DataColumn col in dt.Columns)
                sb.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(col.ColumnName.Trim()) + "</Data></Cell>");
            sb.AppendLine("</Row>");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<Row>");
                foreach (object value in dr.ItemArray)
                    sb.Append("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(Convert.ToString(value)) + "</Data></Cell>");
                sb.AppendLine("</Row>");
            }
            sb.AppendLine("</Table></Worksheet></Workbook>");
            // Any existing file is overwritten, and the UTF-8 output has no byte-order mark.
            File.WriteAllText(Path.Combine(loc, fileName), sb.ToString(), new UTF8Encoding(false));
        }
    }
}

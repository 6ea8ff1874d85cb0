// Stand-in for CommonUserControl.DataModule and DataTableHelper of the outside UI library. The original
// catalogue / IR library (an Access file) is not available; the queries run on a SQLite database built on
// first use from Data/Schema.sql, shipped with this stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace CommonUserControl
{
    public static class DataModule
    {
        private static readonly object _lock = new object();

        internal static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(DataModule).Assembly.Location), "Data"); }
        }

        internal static string DatabaseFile
        {
            get { return Path.Combine(DataFolder, "Catalogue.db"); }
        }

        private static SqliteConnection Open()
        {
            bool create = !File.Exists(DatabaseFile);
            SqliteConnection conn = new SqliteConnection("Data Source=" + DatabaseFile + ";Version=3;");
            conn.Open();
            if (create)
            {
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(DataFolder, "Schema.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }

        /// <summary>Runs a query and returns its rows as table 0 of a DataSet.</summary>
        public static DataSet SearchResultsSQLDB(string sql)
        {
            lock (_lock)
            {
                DataSet ds = new DataSet();
                using (SqliteConnection conn = Open())
                using (SqliteDataAdapter da = new SqliteDataAdapter(sql, conn))
                {
                    da.Fill(ds);
                }
                return ds;
            }
        }
    }

    public static class DataTableHelper
    {
        /// <summary>One T per row; columns are matched to writable properties by name (case-insensitive). Null table gives null.</summary>
        public static List<T> ToDataList<T>(DataTable dt) where T : new()
        {
            if (dt == null) return null;
            List<T> list = new List<T>();
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (PropertyInfo p in props)
                {
                    if (!p.CanWrite || p.GetIndexParameters().Length > 0 || !dt.Columns.Contains(p.Name)) continue;
                    object value = row[p.Name];
                    if (value == null || value == DBNull.Value) continue;
                    Type target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (target.IsEnum) value = Enum.ToObject(target, Convert.ToInt64(value));
                    else if (target == typeof(bool) && !(value is bool)) value = Convert.ToInt64(value) != 0;
                    else if (!target.IsInstanceOfType(value)) value = Convert.ChangeType(value, target);
                    p.SetValue(item, value, null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}

/*
 * Wraps OLE DB access to three Access database files under the program's DataBase folder, and maps
 * query rows onto objects. Every query path goes through CreateCommand, which builds the command
 * and opens its connection. Each public method then either closes that connection itself in a
 * finally block or, for readers, hands that duty to the returned reader. Overloads without a
 * connection string use the catalogue database. The transaction overload instead uses a connection
 * and transaction the caller already owns and leaves both open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// Access 数据库访问。DbConnString 为产品目录库，DbDataConnString 为用户设备库；
    /// 不带连接字符串的重载使用产品目录库。
    /// </summary>
    public static class OledbHelper
    {
        private const string Provider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        public static string DbConnString = Provider + Application.StartupPath + "\\DataBase\\Catalogue.mdb";
        public static string DbDataConnString = Provider + Application.StartupPath + "\\DataBase\\DeviceData.mdb";
        public static string DbHomeDataConnString = Provider + Application.StartupPath + "\\DataBase\\HomeData.mdb";

        /// <summary>
        /// Returns a command whose connection is already open; the caller must close cmd.Connection
        /// or the database file stays open.
        /// </summary>
        private static OleDbCommand CreateCommand(string sql, string conn, OleDbParameter[] pars)
        {
            OleDbConnection connection = new OleDbConnection(conn);
            OleDbCommand cmd = new OleDbCommand(sql, connection);
            if (pars != null)
                foreach (OleDbParameter p in pars)
                    cmd.Parameters.Add(p);
            connection.Open();
            return cmd;
        }

        public static object ExecuteScalar(string sql, params OleDbParameter[] pars)
        {
            return ExecuteScalar(sql, DbConnString, pars);
        }

        public static object ExecuteScalar(string sql, string conn, params OleDbParameter[] pars)
        {
            OleDbCommand cmd = CreateCommand(sql, conn, pars);
            try { return cmd.ExecuteScalar(); }
            finally { cmd.Connection.Close(); }
        }

        public static int ExecuteNonQuery(string sql, params OleDbParameter[] pars)
        {
            return ExecuteNonQuery(sql, DbConnString, pars);
        }

        public static int ExecuteNonQuery(string sql, string conn, params OleDbParameter[] pars)
        {
            OleDbCommand cmd = CreateCommand(sql, conn, pars);
            try { return cmd.ExecuteNonQuery(); }
            finally { cmd.Connection.Close(); }
        }

        /// <summary>
        /// Runs inside the caller's transaction, so the connection is neither opened nor closed
        /// here; the caller commits or rolls back and then closes it. Only the command is disposed.
        /// </summary>
        public static int ExecuteNonQuery(string sql, OleDbConnection conn, OleDbTransaction tran, params OleDbParameter[] pars)
        {
            using (OleDbCommand cmd = new OleDbCommand(sql, conn, tran))
            {
                cmd.Parameters.AddRange(pars);
                return cmd.ExecuteNonQuery();
            }
        }

        public static OleDbDataReader ExecuteReader(string sql, params OleDbParameter[] pars)
        {
            return ExecuteReader(sql, DbConnString, pars);
        }

        //--读取器关闭时关闭连接
        public static OleDbDataReader ExecuteReader(string sql, string conn, params OleDbParameter[] pars)
        {
            OleDbCommand cmd = CreateCommand(sql, conn, pars);
            // With CloseConnection, closing or disposing the returned reader also closes the
            // connection, so callers must always close the reader. If the execute call throws, no
            // reader exists, so the connection is closed here before rethrowing.
            try { return cmd.ExecuteReader(CommandBehavior.CloseConnection); }
            catch { cmd.Connection.Close(); throw; }
        }

        public static OleDbDataReader SearchAResultSQLDB(string sql)
        {
            return ExecuteReader(sql, DbConnString);
        }

        public static DataSet SearchResultsSQLDB(string sql, string conn)
        {
            DataSet ds = new DataSet();
            OleDbCommand cmd = CreateCommand(sql, conn, null);
            // The connection is already open, so the adapter leaves it open after Fill and the
            // finally block closes it.
            try { new OleDbDataAdapter(cmd).Fill(ds); }
            finally { cmd.Connection.Close(); }
            return ds;
        }

        //--按列名填充对象属性
        public static List<T> ToDataList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (DataColumn col in dt.Columns)
                {
                    PropertyInfo pi = typeof(T).GetProperty(col.ColumnName);
                    // Columns match properties by exact name. Columns with no such property,
                    // read-only properties and DBNull cells are skipped, which leaves the property
                    // at its value from new T().
                    if (pi == null || !pi.CanWrite || row[col] == DBNull.Value) continue;
                    Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                    // Nullable properties convert to their underlying type, so an Int16 cell of 5
                    // fills an int? property with 5. A value ChangeType cannot convert, such as
                    // text "abc" for an int, throws and no list is returned.
                    pi.SetValue(item, Convert.ChangeType(row[col], type), null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}

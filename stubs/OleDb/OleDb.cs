// Stand-in for System.Data.OleDb with the Microsoft Access (Jet/ACE) provider, which Mono does not
// implement and which is Windows-only. Same type names and the members the program calls, backed
// by SQLite through Mono.Data.Sqlite. It does for the program's SQL what the Access engine does:
// positional parameters (every @name, and every name that is no column, takes the next value),
// [Name] quoting, "delete * from", Index as a column name, and Int32 for integer values.
// An .mdb/.accdb file that is absent is created from the .sql schema file beside it.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer = 3, Binary = 128, VarChar = 200 }

    public sealed class OleDbParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType type) { ParameterName = name; OleDbType = type; }
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter p) { base.Add(p); return p; }
        /// <summary>
        /// The type is stored but never passed on, so values reach SQLite as they are, while real
        /// OleDb converts each value to its declared OleDbType.
        /// </summary>
        public OleDbParameter Add(string name, OleDbType type) { return Add(new OleDbParameter(name, type)); }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;
        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; set; }
        public ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        public void Open()
        {
            Match m = Regex.Match(ConnectionString ?? "", @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            string file = m.Success ? m.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar) : "";
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext != ".mdb" && ext != ".accdb")
                throw new InvalidOperationException("No Access database file in the connection string.");
            bool create = !File.Exists(file);
            string schema = Path.ChangeExtension(file, ".sql");
            if (create && !File.Exists(schema))
                throw new FileNotFoundException("Database file not found.", file);
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3");
            Inner.Open();
            if (create)
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(schema), Inner))
                    cmd.ExecuteNonQuery();
        }

        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(Inner.BeginTransaction()); }
        public void Close() { if (Inner != null) Inner.Close(); }
        public void Dispose() { Close(); }
    }

    // SQLite's transaction belongs to the connection, so every command on it takes part.
    public sealed class OleDbTransaction : IDisposable
    {
        private readonly SqliteTransaction inner;
        internal OleDbTransaction(SqliteTransaction transaction) { inner = transaction; }
        public void Commit() { inner.Commit(); }
        public void Dispose() { inner.Dispose(); }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }
        public OleDbCommand(string sql, OleDbConnection connection) { CommandText = sql; Connection = connection; }
        /// <summary>
        /// The transaction argument is dropped and never checked, while real OleDb throws
        /// InvalidOperationException when a command runs on a connection with a pending local
        /// transaction and the command's Transaction is not set.
        /// </summary>
        public OleDbCommand(string sql, OleDbConnection connection, OleDbTransaction transaction) : this(sql, connection) { }
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }
        public object ExecuteScalar() { return OleDbDataReader.ToAccess(Run(c => c.ExecuteScalar())); }
        public OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public OleDbDataReader ExecuteReader(CommandBehavior behavior) { return new OleDbDataReader(Run(c => c.ExecuteReader(behavior))); }
        public void Dispose() { }

        private static readonly Regex Token = new Regex(@"'[^']*'|\[[^\]]*\]|(?<![\w.])@\w+|(?<=\.)\w+|\b[A-Za-z_]\w*\b");
        private static readonly Regex NoColumn = new Regex(@"no such column: (\w+)");

        // Prepares the SQLite command and runs it; a name SQLite reports as no column becomes the
        // next positional parameter, as Access asks a value for every name it can't resolve.
        internal T Run<T>(Func<SqliteCommand, T> run)
        {
            HashSet<string> asked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            while (true)
            {
                using (SqliteCommand cmd = Prepare(asked))
                {
                    try { return run(cmd); }
                    catch (SqliteException ex)
                    {
                        Match m = NoColumn.Match(ex.Message);
                        if (!m.Success || !asked.Add(m.Groups[1].Value)) throw;
                    }
                }
            }
        }

        private SqliteCommand Prepare(HashSet<string> asked)
        {
            string sql = Regex.Replace(CommandText, @"delete\s*\*\s*from", "delete from", RegexOptions.IgnoreCase);
            SqliteCommand cmd = new SqliteCommand(Connection.Inner);
            int n = 0;
            sql = Token.Replace(sql, t =>
            {
                string s = t.Value;
                bool param = s.StartsWith("@") || (char.IsLetter(s[0]) && asked.Contains(s) && t.Index > 0 && sql[t.Index - 1] != '.');
                if (!param)
                    return s == "Index" ? "[Index]" : s;
                // When there are fewer parameters than placeholders, the extra ones get DBNull,
                // while the Access engine refuses such a command with "No value given for one or
                // more required parameters".
                object value = n < Parameters.Count ? Parameters[n].Value : null;
                cmd.Parameters.Add(new SqliteParameter("@p" + n, value ?? DBNull.Value));
                return "@p" + n++;
            });
            cmd.CommandText = sql;
            return cmd;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;
        internal OleDbDataReader(SqliteDataReader reader) { inner = reader; }
        public bool HasRows { get { return inner.HasRows; } }
        public int FieldCount { get { return inner.FieldCount; } }
        public bool Read() { return inner.Read(); }
        public object GetValue(int i) { return ToAccess(inner.GetValue(i)); }
        public string GetName(int i) { return inner.GetName(i); }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(inner.GetOrdinal(name)); } }
        public void Close() { inner.Close(); }
        public void Dispose() { Close(); }

        // Access keeps whole numbers as Int32 (Long Integer, AutoNumber); SQLite hands back Int64.
        internal static object ToAccess(object value)
        {
            if (value is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
            return value;
        }
    }

    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand command;
        public OleDbDataAdapter(OleDbCommand selectCommand) { command = selectCommand; }

        public int Fill(DataSet ds)
        {
            // Every column is typed object and a second Fill into the same DataSet throws on the
            // duplicate name "Table", while a real OleDbDataAdapter gives columns their field
            // types and appends rows to an existing "Table".
            DataTable table = new DataTable("Table");
            using (OleDbDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), typeof(object));
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                    table.Rows.Add(row);
                }
            }
            ds.Tables.Add(table);
            return table.Rows.Count;
        }
    }
}

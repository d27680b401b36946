// Stand-in for System.Data.SqlServerCe (SQL Server CE, a Windows CE database engine with no Linux
// build). Every statement is handed to SQLite through Mono.Data.Sqlite; only what SQL Server CE and
// SQLite answer differently is translated: SQL Server CE's functions and convert(), bit and int
// column types, and the errors SQLite would answer with NULL (division by zero, a function outside
// its domain, an overflow). The .sdf files the suite opens are SQLite databases.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        private readonly string path;
        internal SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            // "Data Source = <path>", the path written the Windows way.
            path = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim().Replace('\\', '/');
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            // SQL Server CE never creates a database on open.
            if (!File.Exists(path))
                throw new SqlCeException(SqlCeError.FileNotFound, "The database file cannot be found. [ File name = " + path + " ]", null);
            SqlCeFunctions.Register();
            Inner = new SqliteConnection("Data Source=" + path);
            Inner.Open();
        }

        public void Close()
        {
            if (Inner != null) Inner.Close();
            Inner = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqlCeConnection Connection { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public SqlCeDataReader ExecuteReader()
        {
            return Execute();
        }

        public int ExecuteNonQuery()
        {
            return Execute().RecordsAffected;
        }

        private SqlCeDataReader Execute()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open connection.");
            string sql = Regex.Replace(CommandText, @"convert\s*\(\s*(\w+)\s*,\s*([^()]+?)\s*\)", "CAST($2 AS $1)", RegexOptions.IgnoreCase);
            // SQLite answers NULL where SQL Server CE refuses a division by zero.
            bool divides = Regex.IsMatch(sql, @"^\s*select\b", RegexOptions.IgnoreCase) && Regex.Replace(sql, "'[^']*'", "").IndexOf('/') != -1;
            SqlCeDataReader result = new SqlCeDataReader();
            SqlCeFunctions.Failed = null;
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, Connection.Inner))
                {
                    foreach (KeyValuePair<string, object> p in Parameters.Values)
                        cmd.Parameters.AddWithValue(p.Key, p.Value);
                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            result.Names.Add(r.GetName(i));
                            result.Types.Add(r.GetDataTypeName(i) ?? "");
                        }
                        while (r.Read())
                        {
                            object[] row = new object[r.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                                row[i] = Normalize(r.GetValue(i), result.Types[i]);
                            if (SqlCeFunctions.Failed != null)
                                throw SqlCeFunctions.Failed;
                            foreach (object value in row)
                            {
                                if (divides && value is DBNull)
                                    throw new SqlCeException(SqlCeError.DivideByZero, "Division by zero.", null);
                                if (value is double && (double.IsInfinity((double)value) || double.IsNaN((double)value)))
                                    throw new SqlCeException(SqlCeError.Overflow, "The result is out of range.", null);
                            }
                            result.Rows.Add(row);
                        }
                        result.RecordsAffected = r.RecordsAffected;
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(SqlCeError.ParseError, e.Message, null);
            }
            return result;
        }

        // Each run closes its own SQLite command, so a command holds nothing open.
        public void Dispose()
        {
        }

        // A bit column reads as bool, an integer as Int32, as SQL Server CE gives them.
        private static object Normalize(object value, string declaredType)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (declaredType.StartsWith("bit", StringComparison.OrdinalIgnoreCase)) return Convert.ToBoolean(value);
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
            return value;
        }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }

    public class SqlCeDataReader : IDisposable
    {
        internal readonly List<string> Names = new List<string>();
        internal readonly List<string> Types = new List<string>();
        internal readonly List<object[]> Rows = new List<object[]>();
        internal int RecordsAffected;
        private int current = -1;

        public int FieldCount
        {
            get { return Names.Count; }
        }

        public bool Read()
        {
            return ++current < Rows.Count;
        }

        public object GetValue(int i)
        {
            return Rows[current][i];
        }

        public string GetString(int i)
        {
            return (string)Rows[current][i];
        }

        public string GetName(int i)
        {
            return Names[i];
        }

        public Type GetFieldType(int i)
        {
            foreach (object[] row in Rows)
                if (!(row[i] is DBNull)) return row[i].GetType();
            if (Types[i].StartsWith("bit", StringComparison.OrdinalIgnoreCase)) return typeof(bool);
            return Types[i].IndexOf("int", StringComparison.OrdinalIgnoreCase) != -1 ? typeof(int) : typeof(string);
        }

        public void Dispose()
        {
        }
    }

    public class SqlCeDataAdapter
    {
        public SqlCeDataAdapter()
        {
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, connection);
        }

        public SqlCeCommand SelectCommand { get; set; }
        public SqlCeCommand InsertCommand { get; set; }
        public SqlCeCommand UpdateCommand { get; set; }
        public DataTableMappingCollection TableMappings { get; } = new DataTableMappingCollection();

        public int Fill(DataTable dataTable)
        {
            // Like a DbDataAdapter, Fill opens a closed connection and closes it again.
            SqlCeConnection connection = SelectCommand.Connection;
            bool opened = connection.State != ConnectionState.Open;
            if (opened) connection.Open();
            try
            {
                SqlCeDataReader reader = SelectCommand.ExecuteReader();
                for (int i = 0; i < reader.FieldCount; i++)
                    if (!dataTable.Columns.Contains(reader.GetName(i)))
                        dataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                while (reader.Read())
                {
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    dataTable.Rows.Add(row);
                }
                return reader.Rows.Count;
            }
            finally
            {
                if (opened) connection.Close();
            }
        }
    }

    public class SqlCeException : DbException
    {
        private readonly SqlCeErrorCollection errors = new SqlCeErrorCollection();

        internal SqlCeException(int nativeError, string message, string parameter) : base(message)
        {
            errors.Add(new SqlCeError(nativeError, message, parameter));
        }

        public int NativeError
        {
            get { return errors[0].NativeError; }
        }

        public SqlCeErrorCollection Errors
        {
            get { return errors; }
        }
    }

    public class SqlCeErrorCollection : IEnumerable
    {
        private readonly List<SqlCeError> list = new List<SqlCeError>();

        internal void Add(SqlCeError error)
        {
            list.Add(error);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public SqlCeError this[int index]
        {
            get { return list[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class SqlCeError
    {
        // The numbers this stand-in gives its errors; 25501 is SQL Server CE's for a statement it
        // cannot parse.
        internal const int ParseError = 25501;
        internal const int DivideByZero = 25503;
        internal const int Overflow = 25901;
        internal const int FunctionArgument = 25922;
        internal const int FileNotFound = 25046;

        internal SqlCeError(int nativeError, string message, string parameter)
        {
            NativeError = nativeError;
            Message = message;
            ErrorParameters = new string[] { parameter ?? string.Empty, string.Empty, string.Empty };
        }

        public int NativeError { get; private set; }
        public string Message { get; private set; }
        public int[] NumericErrorParameters { get; } = new int[3];
        public string[] ErrorParameters { get; private set; }
    }
}

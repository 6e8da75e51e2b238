// Stand-in for the Jet OLE DB 4.0 engine (Access files), which Mono lacks ("OleDb is not implemented").
// It declares the System.Data.OleDb types this project's code uses and hands the work on to SQLite through
// Mono.Data.Sqlite: the data files (settings.dat, .ZAC/.GAB) are SQLite files, and the given SQL runs as it is.
// Compiled as source into each assembly that uses OleDb (README, "Stand-ins").
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Binary = 128,
        VarWChar = 202,
    }

    public class OleDbConnection
    {
        internal SqliteConnection sqlite;
        private string dataSource;

        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("data source", StringComparison.OrdinalIgnoreCase))
                {
                    dataSource = part.Substring(eq + 1).Trim();
                }
            }
        }

        // Jet opens an existing database file only. Under Mono a Windows path such as StartupPath + "\\settings.dat"
        // is a literal file name; where no such file exists, its backslashes are taken as folder separators.
        public void Open()
        {
            if (dataSource != null && !File.Exists(dataSource))
            {
                dataSource = System.Text.RegularExpressions.Regex.Replace(dataSource, @"\\+", "/");
            }
            if (string.IsNullOrEmpty(dataSource) || !File.Exists(dataSource))
            {
                throw new InvalidOperationException("Could not find file '" + dataSource + "'.");
            }
            sqlite = new SqliteConnection("Data Source=" + dataSource + ";Version=3");
            sqlite.Open();
        }

        public void Close()
        {
            if (sqlite != null)
            {
                sqlite.Close();
                sqlite.Dispose();
                sqlite = null;
            }
        }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public OleDbType OleDbType;
        public object Value;
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = name, OleDbType = type };
            items.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = name, OleDbType = value is byte[] ? OleDbType.Binary : OleDbType.VarWChar, Value = value };
            items.Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection;
        public string CommandText;
        public CommandType CommandType;
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteNonQuery();
            }
        }

        // The rows are read at once, so a reader left open never holds the database.
        public OleDbDataReader ExecuteReader()
        {
            using (SqliteCommand command = Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                OleDbDataReader result = new OleDbDataReader();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    result.names.Add(reader.GetName(i));
                }
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    result.rows.Add(row);
                }
                return result;
            }
        }

        // OLE DB binds parameters by position: each @name in the text takes the next parameter in turn.
        private SqliteCommand Prepare()
        {
            if (Connection == null || Connection.sqlite == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            StringBuilder sql = new StringBuilder();
            int next = 0;
            bool quoted = false;
            SqliteCommand command = Connection.sqlite.CreateCommand();
            for (int i = 0; i < CommandText.Length; i++)
            {
                char c = CommandText[i];
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                if (c == '@' && !quoted)
                {
                    while (i + 1 < CommandText.Length && (char.IsLetterOrDigit(CommandText[i + 1]) || CommandText[i + 1] == '_'))
                    {
                        i++;
                    }
                    OleDbParameter parameter = Parameters.items[next];
                    string name = "@p" + next++;
                    sql.Append(name);
                    object value = parameter.Value ?? DBNull.Value;
                    command.Parameters.Add(new SqliteParameter(name, parameter.OleDbType == OleDbType.Binary ? DbType.Binary : DbType.String) { Value = value });
                    continue;
                }
                sql.Append(c);
            }
            command.CommandText = sql.ToString();
            return command;
        }
    }

    public class OleDbDataReader
    {
        internal readonly List<string> names = new List<string>();
        internal readonly List<object[]> rows = new List<object[]>();
        private int current = -1;

        public bool Read()
        {
            current++;
            return current < rows.Count;
        }

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < names.Count; i++)
                {
                    if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    {
                        return this[i];
                    }
                }
                throw new IndexOutOfRangeException(name);
            }
        }

        public object this[int index]
        {
            get { return rows[current][index]; }
        }

        public void Close() { }
    }
}

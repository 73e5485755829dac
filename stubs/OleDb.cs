// Stand-in for System.Data.OleDb. Mono's OLE DB classes are a shell that throws "OleDb is not
// implemented", and no OLE DB provider or its database engine can be had on this machine. These
// classes carry only the members that the site calls and hand the work on to Mono.Data.Sqlite over
// one SQLite file, named by the "Data Source" of the connection string.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    // SQL Now(): the current local time, as the site's text date columns hold it.
    [SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
    public sealed class OleDbNowFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    public sealed class OleDbConnection
    {
        internal readonly SqliteConnection Inner;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(OleDbNowFunction));
        }

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string path = builder["Data Source"].ToString().Replace("|DataDirectory|", Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory")));
            Inner = new SqliteConnection("Data Source=" + path + ";Version=3");
        }

        public void Open()
        {
            OleDbCommand.Run(delegate { Inner.Open(); return null; });
        }

        public void Close()
        {
            Inner.Close();
        }

        // SQLite isolates every transaction fully; Mono.Data.Sqlite refuses ReadUncommitted, which
        // it cannot give, so that level takes the nearest one it serves.
        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            IsolationLevel level = isolationLevel == IsolationLevel.ReadUncommitted ? IsolationLevel.ReadCommitted : isolationLevel;
            return new OleDbTransaction((SqliteTransaction)OleDbCommand.Run(delegate { return Inner.BeginTransaction(level); }));
        }
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            OleDbCommand.Run(delegate { Inner.Commit(); return null; });
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class OleDbCommand
    {
        internal readonly SqliteCommand Inner = new SqliteCommand();

        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText
        {
            get { return Inner.CommandText; }
            set { Inner.CommandText = value; }
        }

        public OleDbConnection Connection
        {
            set { Inner.Connection = value.Inner; }
        }

        public OleDbTransaction Transaction
        {
            set { Inner.Transaction = value.Inner; }
        }

        public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader((SqliteDataReader)Run(delegate { Bind(); return Inner.ExecuteReader(); }));
        }

        public int ExecuteNonQuery()
        {
            return (int)Run(delegate { Bind(); return Inner.ExecuteNonQuery(); });
        }

        public object ExecuteScalar()
        {
            return Run(delegate { Bind(); return Inner.ExecuteScalar(); });
        }

        // Values bind by position to the "?" marks, whatever name they are given: Mono.Data.Sqlite
        // falls back to the position of a parameter whose name the SQL does not hold, and keeps one
        // parameter a name, so each gets a name of its own.
        internal void Bind()
        {
            Inner.Parameters.Clear();
            for (int i = 0; i < Parameters.Values.Count; i++)
            {
                Inner.Parameters.AddWithValue("@" + i, Parameters.Values[i]);
            }
        }

        // The database's errors reach the pages as OleDbException, the type that they catch.
        internal static object Run(Func<object> work)
        {
            try
            {
                return work();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly System.Collections.Generic.List<object> Values = new System.Collections.Generic.List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }

        public void Clear()
        {
            Values.Clear();
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public object this[string name]
        {
            get { return inner[name]; }
        }

        public bool Read()
        {
            return (bool)OleDbCommand.Run(delegate { return inner.Read(); });
        }

        public void Close()
        {
            inner.Close();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public sealed class OleDbDataAdapter
    {
        public readonly OleDbCommand SelectCommand;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return (int)OleDbCommand.Run(delegate { SelectCommand.Bind(); return new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet, srcTable); });
        }

        // Fills only the rows from startRecord on, at most maxRecords of them.
        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            return (int)OleDbCommand.Run(delegate { SelectCommand.Bind(); return new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet, startRecord, maxRecords, srcTable); });
        }
    }
}

// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe): a connection to an
// SQLite database file through Mono.Data.Sqlite. Only the members the data server calls.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        /// <summary>
        /// Takes SQL CE's "Data Source = file;Max Database Size=4000". The file must exist, as on SQL CE.
        /// Its path is read as SQL CE reads it on Windows, with '\' between folders. The size limit is
        /// not kept: SQLite files grow freely.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    file = pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
                }
            }
            Connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
        }

        public ConnectionState State
        {
            get { return Connection.State; }
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(this);
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}

// Stand-in for SQL Server Compact's SqlCeDataReader (System.Data.SqlServerCe): reads the rows of an
// SQLite query. Only the members the data server calls.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Reads the rows of an SQLite query through a wrapped reader; Close here also disposes the
    /// command that made it, unlike SQL Server Compact's reader.
    /// </summary>
    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
            command.Dispose();
        }

        public object GetValue(int i)
        {
            return reader.GetValue(i);
        }

        public string GetString(int i)
        {
            return reader.GetString(i);
        }

        public int GetInt32(int i)
        {
            return reader.GetInt32(i);
        }

        public long GetInt64(int i)
        {
            return reader.GetInt64(i);
        }

        public DateTime GetDateTime(int i)
        {
            return reader.GetDateTime(i);
        }

        public bool IsDBNull(int i)
        {
            return reader.IsDBNull(i);
        }

        public void Dispose()
        {
            Close();
        }
    }
}

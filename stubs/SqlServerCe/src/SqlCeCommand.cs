// Stand-in for SQL Server Compact's SqlCeCommand and SqlCeParameterCollection (System.Data.SqlServerCe):
// runs the data server's SQL CE statements on SQLite, translating the SQL CE constructs they use.
// Only the members the data server calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

        /// <summary>A null value is an SQL NULL. Parameters the statement does not name are left unused.</summary>
        public void Add(string parameterName, object value)
        {
            Items.Add(new KeyValuePair<string, object>(parameterName, value ?? DBNull.Value));
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private readonly SqlCeConnection connection;
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        internal SqlCeCommand(SqlCeConnection connection)
        {
            this.connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>Runs in a transaction: a statement that SQLite runs as several changes all or nothing, as on SQL CE.</summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
            using (SqliteTransaction transaction = connection.Connection.BeginTransaction())
            {
                command.Transaction = transaction;
                int count = command.ExecuteNonQuery();
                transaction.Commit();
                return count;
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = CreateSqliteCommand())
            {
                return command.ExecuteScalar();
            }
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand command = CreateSqliteCommand();
            try
            {
                return new SqlCeDataReader(command, command.ExecuteReader());
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
        }

        private SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand command = connection.Connection.CreateCommand();
            command.CommandText = Translate(CommandText);
            foreach (KeyValuePair<string, object> parameter in parameters.Items)
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }
            return command;
        }

        /// <summary>Writes a statement in SQL CE's dialect as SQLite's statements that do the same.</summary>
        private static string Translate(string sql)
        {
            // SELECT TOP(n) ...: SELECT ... LIMIT n
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(\s*(\d+)\s*\)", Options);
            if (top.Success)
            {
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", Options);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", Options);

            // INSERT INTO T (T.A, ...) and UPDATE T SET T.A = ...: SQLite names the columns without their table.
            Match target = Regex.Match(sql, @"^\s*(?:INSERT\s+INTO|UPDATE)\s+(\w+)", Options);
            if (target.Success)
            {
                sql = Regex.Replace(sql, @"\b" + target.Groups[1].Value + @"\s*\.\s*", "", Options);
            }

            if (Regex.IsMatch(sql, @"^\s*(CREATE|ALTER)\s+TABLE\b", Options))
            {
                // SQL CE compares text without regard to case; an identity is SQLite's AUTOINCREMENT key.
                sql = Regex.Replace(sql, @"\bN?VARCHAR\s*\(\s*\d+\s*\)|\bNTEXT\b", "$0 COLLATE NOCASE", Options);
                sql = Regex.Replace(sql, @"\b(BIG)?INT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER PRIMARY KEY AUTOINCREMENT", Options);
            }

            Match alter = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(\w+)\s+(ADD(?:\s+COLUMN)?|ALTER\s+COLUMN)\s+(\w+)(.*)$", Options);
            if (!alter.Success)
            {
                return sql;
            }
            string table = alter.Groups[1].Value;
            string column = alter.Groups[3].Value;
            if (alter.Groups[2].Value.ToUpper().StartsWith("ADD"))
            {
                // ADD COLUMN a T, b T: one column a statement
                return string.Join("; ", Regex.Split(column + alter.Groups[4].Value, @",(?![^(]*\))")
                    .Select(definition => "ALTER TABLE " + table + " ADD COLUMN " + definition.Trim()));
            }

            // ALTER COLUMN c T: SQLite keeps no length or type to change, but the column must be there.
            string check = "SELECT " + column + " FROM " + table + " LIMIT 0";
            Match identity = Regex.Match(alter.Groups[4].Value, @"^\s*IDENTITY\s*\(\s*(\d+)\s*,\s*1\s*\)", Options);
            if (!identity.Success)
            {
                return check;
            }
            // ALTER COLUMN ID IDENTITY (seed, 1): the next row of the table gets the id seed.
            return check + "; DELETE FROM sqlite_sequence WHERE name = '" + table + "' COLLATE NOCASE"
                + "; INSERT INTO sqlite_sequence (name, seq) SELECT name, " + (long.Parse(identity.Groups[1].Value) - 1)
                + " FROM sqlite_master WHERE type = 'table' AND name = '" + table + "' COLLATE NOCASE";
        }
    }
}

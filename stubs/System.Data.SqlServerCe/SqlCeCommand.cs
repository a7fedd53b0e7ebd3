// Stand-in for SQL Server Compact's SqlCeCommand: wraps a Mono.Data.Sqlite command.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// One SQL statement on a connection, with named parameters ("@name").
    /// </summary>
    public sealed class SqlCeCommand : IDisposable
    {
        internal SqliteCommand Inner { get; }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            Inner = new SqliteCommand(commandText, connection.Inner);
            Parameters = new SqlCeParameterCollection(Inner.Parameters);
        }

        public SqlCeParameterCollection Parameters { get; }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Inner.ExecuteScalar();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}

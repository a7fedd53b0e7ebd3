// Stand-in for SQL Server Compact's SqlCeCommandBuilder: attaches a Mono.Data.Sqlite command
// builder to the wrapped adapter.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Gives an adapter the INSERT, UPDATE and DELETE commands of its SELECT statement's table.
    /// </summary>
    public sealed class SqlCeCommandBuilder : IDisposable
    {
        private readonly SqliteCommandBuilder inner;

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            inner = new SqliteCommandBuilder(adapter.Inner);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}

// Stand-in for SQL Server Compact's SqlCeDataAdapter: wraps a Mono.Data.Sqlite data adapter.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Fills a DataTable from a SELECT statement and writes its changed rows back (with the
    /// commands of a SqlCeCommandBuilder).
    /// </summary>
    public sealed class SqlCeDataAdapter : IDisposable
    {
        internal SqliteDataAdapter Inner { get; }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            Inner = new SqliteDataAdapter(selectCommandText, selectConnection.Inner);
        }

        public int Fill(DataTable dataTable)
        {
            return Inner.Fill(dataTable);
        }

        public int Update(DataTable dataTable)
        {
            return Inner.Update(dataTable);
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}

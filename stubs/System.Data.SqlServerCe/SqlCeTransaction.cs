// Stand-in for SQL Server Compact's SqlCeTransaction: wraps a Mono.Data.Sqlite transaction. Every
// command on the connection takes part in it until it ends.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A transaction on one connection; disposing it without Commit rolls it back.
    /// </summary>
    public sealed class SqlCeTransaction : IDisposable
    {
        private readonly SqliteTransaction inner;

        internal SqlCeTransaction(SqliteTransaction inner)
        {
            this.inner = inner;
        }

        public void Commit()
        {
            inner.Commit();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}

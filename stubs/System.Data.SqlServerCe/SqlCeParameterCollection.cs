// Stand-in for SQL Server Compact's SqlCeParameterCollection: adds to a Mono.Data.Sqlite command's
// parameters.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The parameters of one command.
    /// </summary>
    public sealed class SqlCeParameterCollection
    {
        private readonly SqliteParameterCollection inner;

        internal SqlCeParameterCollection(SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// Adds a parameter; null is stored as a database NULL.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            inner.AddWithValue(parameterName, value ?? DBNull.Value);
        }
    }
}

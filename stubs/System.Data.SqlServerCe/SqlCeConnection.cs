// Stand-in for SQL Server Compact's SqlCeConnection: wraps a Mono.Data.Sqlite connection to the
// SQLite file named by "Data Source".
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to one database file. Like SQL Server Compact, "|DataDirectory|" at the start of
    /// the data source stands for the AppDomain's "DataDirectory" folder, and a missing file is an
    /// error instead of being created.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private const string DataDirectoryToken = "|DataDirectory|";
        private string connectionString;

        internal SqliteConnection Inner { get; private set; } = new SqliteConnection();

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                DataSource = builder.TryGetValue("Data Source", out object source) ? ResolveDataDirectory(source.ToString()) : "";
                Inner.Dispose();
                Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DataSource, FailIfMissing = true }.ToString());
                connectionString = value;
            }
        }

        /// <summary>
        /// Full path of the database file, with "|DataDirectory|" replaced.
        /// </summary>
        public string DataSource { get; private set; } = "";

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }

        private static string ResolveDataDirectory(string source)
        {
            if (!source.StartsWith(DataDirectoryToken, StringComparison.OrdinalIgnoreCase))
            {
                return source;
            }
            string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(folder, source.Substring(DataDirectoryToken.Length).TrimStart('\\', '/'));
        }
    }
}

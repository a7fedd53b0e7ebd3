using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace TorvoVo.Database
{
    /// <summary>
    /// SQL on database files, given by connection string: the diagram of a project (table Network),
    /// its properties (ProjectProperty), its substance tables, and the register of the units of the
    /// open diagram (CurrentUnits) in the database named by Initialize.
    /// </summary>
    public static class SqlCeHelper
    {
        private const string VersionProperty = "Version";
        private const string BottomNameTypeProperty = "BottomNameType";

        private static string currentUnitsConnection;

        /// <summary>
        /// Sets the database that holds the register of the current units.
        /// </summary>
        public static void Initialize(string connectionString)
        {
            currentUnitsConnection = connectionString;
        }

        /// <summary>
        /// Connection string of a database file.
        /// </summary>
        public static string GetDataSource(string filePath)
        {
            return "Data Source=" + filePath;
        }

        /// <summary>
        /// Connection string of a database file from a template with "{0}" for the file path.
        /// </summary>
        public static string GetDataSource(string template, string filePath)
        {
            return string.Format(template, filePath);
        }

        public static DataTable ExecuteDataTable(string connectionString, string sql)
        {
            var table = new DataTable();
            using (var connection = new SqlCeConnection(connectionString))
            using (var adapter = new SqlCeDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Runs one statement and returns the number of rows it changed.
        /// </summary>
        public static int ExecuteNonQuery(string sql, string connectionString)
        {
            return Execute(connectionString, sql);
        }

        /// <summary>
        /// Writes the added, changed and deleted rows of a table back, with the commands made from
        /// the SELECT statement's table.
        /// </summary>
        public static void UpdateDataTable(string connectionString, DataTable table, string selectSql)
        {
            using (var connection = new SqlCeConnection(connectionString))
            using (var adapter = new SqlCeDataAdapter(selectSql, connection))
            using (new SqlCeCommandBuilder(adapter))
            {
                connection.Open();
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    adapter.Update(table);
                    transaction.Commit();
                }
            }
        }

        #region Network

        /// <summary>
        /// False when the file has no Network table, i.e. is no project file.
        /// </summary>
        public static bool IsNetWorkTableExists(string connectionString)
        {
            try
            {
                Scalar(connectionString, "SELECT COUNT(*) FROM Network");
                return true;
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the stored diagram.
        /// </summary>
        public static void SaveNetwork(string connectionString, byte[] buffer)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    Execute(connection, "DELETE FROM Network");
                    Execute(connection, "INSERT INTO Network (NetworkID, Data) VALUES (1, @p0)", buffer);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// The stored diagram; null when none was saved yet (the template).
        /// </summary>
        public static byte[] ReadNetwork(string connectionString)
        {
            return Scalar(connectionString, "SELECT Data FROM Network") as byte[];
        }

        #endregion

        #region Project properties

        /// <summary>
        /// The release the open project was last saved with.
        /// </summary>
        public static string GetProjectVersionNo()
        {
            return GetProjectVersionNo(DataProvider.ProteusEntities);
        }

        public static string GetProjectVersionNo(ProteusEntities entities)
        {
            return GetProjectProperty(entities.Connection.ConnectionString, VersionProperty);
        }

        /// <summary>
        /// The open project's bottom-label type (a UnitBottomLabelType number) as text.
        /// </summary>
        public static string GetBottomNameType()
        {
            return GetProjectProperty(DataProvider.ProteusEntities.Connection.ConnectionString, BottomNameTypeProperty);
        }

        private static string GetProjectProperty(string connectionString, string name)
        {
            return Scalar(connectionString, "SELECT PropertyValue FROM ProjectProperty WHERE PropertyName = @p0", name) as string;
        }

        /// <summary>
        /// Writes the substance tables in memory (DataProvider.ComponentsDt and MixtureDt) into a
        /// project file in place of the ones it holds.
        /// </summary>
        public static void UpdateTablesProject(string connectionString)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    Execute(connection, "DELETE FROM MixtureComponents");
                    Execute(connection, "DELETE FROM Components");
                    InsertRows(connection, "MixtureComponents", DataProvider.MixtureDt);
                    InsertRows(connection, "Components", DataProvider.ComponentsDt);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Inserts every row that is not deleted, with the columns the table has.
        /// </summary>
        private static void InsertRows(SqlCeConnection connection, string tableName, DataTable rows)
        {
            var target = new DataTable();
            using (var adapter = new SqlCeDataAdapter("SELECT * FROM " + tableName + " WHERE 1=2", connection))
            using (new SqlCeCommandBuilder(adapter))
            {
                adapter.Fill(target);
                foreach (DataRow row in rows.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    DataRow copy = target.NewRow();
                    foreach (DataColumn column in target.Columns)
                    {
                        copy[column.ColumnName] = row[column.ColumnName];
                    }
                    target.Rows.Add(copy);
                }
                adapter.Update(target);
            }
        }

        #endregion

        #region Current units

        // The units of the open diagram: UniqueID, Naam and BottomLabelNaam of each unit, and
        // ParentUniqueID, the UniqueID of the unit a sub unit belongs to ('' for top-level units).

        public static void InsertDataCurrentUnits(string uniqueId, string naam, string bottomLabelNaam, string parentUniqueId)
        {
            ExecuteOnUnits("INSERT INTO CurrentUnits (UniqueID, Naam, BottomLabelNaam, ParentUniqueID) VALUES (@p0, @p1, @p2, @p3)",
                uniqueId, naam, bottomLabelNaam, parentUniqueId);
        }

        /// <summary>
        /// Gives a unit a new UniqueID; its sub units follow.
        /// </summary>
        public static void UpdateDataCurrentUnits(string uniqueId, string newUniqueId)
        {
            ExecuteOnUnits("UPDATE CurrentUnits SET UniqueID = @p1 WHERE UniqueID = @p0", uniqueId, newUniqueId);
            ExecuteOnUnits("UPDATE CurrentUnits SET ParentUniqueID = @p1 WHERE ParentUniqueID = @p0", uniqueId, newUniqueId);
        }

        /// <summary>
        /// Sets a unit's bottom label, and its name unless naam is empty.
        /// </summary>
        public static void UpdateDataCurrentUnits(string uniqueId, string naam, string bottomLabelNaam)
        {
            if (string.IsNullOrEmpty(naam))
            {
                ExecuteOnUnits("UPDATE CurrentUnits SET BottomLabelNaam = @p1 WHERE UniqueID = @p0", uniqueId, bottomLabelNaam);
            }
            else
            {
                ExecuteOnUnits("UPDATE CurrentUnits SET Naam = @p1, BottomLabelNaam = @p2 WHERE UniqueID = @p0", uniqueId, naam, bottomLabelNaam);
            }
        }

        /// <summary>
        /// Makes a unit a sub unit of another.
        /// </summary>
        public static void UpdateDataSubCurrentUnits(string uniqueId, string parentUniqueId)
        {
            ExecuteOnUnits("UPDATE CurrentUnits SET ParentUniqueID = @p1 WHERE UniqueID = @p0", uniqueId, parentUniqueId);
        }

        /// <summary>
        /// Renames the unit uniqueId under parentUniqueId (null for a top-level unit); a bottom label
        /// that showed the old name shows the new one.
        /// </summary>
        public static void UpdateDataCurrentUnitsByName(string parentUniqueId, string uniqueId, string oldName, string newName)
        {
            ExecuteOnUnits(
                "UPDATE CurrentUnits SET Naam = @p3, BottomLabelNaam = CASE WHEN BottomLabelNaam = @p2 THEN @p3 ELSE BottomLabelNaam END " +
                "WHERE ParentUniqueID = @p0 AND UniqueID = @p1",
                parentUniqueId, uniqueId, oldName, newName);
        }

        public static void DeleteDataCurrentUnits()
        {
            ExecuteOnUnits("DELETE FROM CurrentUnits");
        }

        /// <summary>
        /// Removes the unit with this UniqueID and bottom label. Its name is not compared: a label
        /// edited on the diagram renames a unit without updating the name stored here.
        /// </summary>
        public static void DeleteDataCurrentUnits(string uniqueId, string naam, string bottomLabelNaam)
        {
            ExecuteOnUnits("DELETE FROM CurrentUnits WHERE UniqueID = @p0 AND BottomLabelNaam = @p1", uniqueId, bottomLabelNaam);
        }

        public static void DeleteDataCurrentUnitsByParentUniqueID(string parentUniqueId)
        {
            ExecuteOnUnits("DELETE FROM CurrentUnits WHERE ParentUniqueID = @p0", parentUniqueId);
        }

        public static DataTable GetDataCurrentUnits()
        {
            return ExecuteDataTable(currentUnitsConnection, "SELECT * FROM CurrentUnits");
        }

        #endregion

        /// <summary>
        /// The limits of a property of a unit type (names compared ignoring case), or null.
        /// </summary>
        public static LimitRange GetLimitRange(string unitName, string propertyName, List<LimitRange> limitRanges)
        {
            return limitRanges.FirstOrDefault(l => string.Equals(l.UnitName, unitName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(l.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Text typed by the user, made literal for a DataView LIKE filter between quotes: quotes are
        /// doubled and the wildcard characters * % [ ] bracketed.
        /// </summary>
        public static string GetFilterString(string text)
        {
            var filter = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    filter.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    filter.Append("''");
                }
                else
                {
                    filter.Append(c);
                }
            }
            return filter.ToString();
        }

        /// <summary>
        /// Runs a statement on the register of the current units; a null value is stored as ''.
        /// </summary>
        private static void ExecuteOnUnits(string sql, params string[] values)
        {
            Execute(currentUnitsConnection, sql, values.Select(v => (object)(v ?? "")).ToArray());
        }

        /// <summary>
        /// Runs a statement whose values are the parameters @p0, @p1, ….
        /// </summary>
        private static int Execute(string connectionString, string sql, params object[] values)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                return Execute(connection, sql, values);
            }
        }

        private static int Execute(SqlCeConnection connection, string sql, params object[] values)
        {
            using (SqlCeCommand command = CreateCommand(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static object Scalar(string connectionString, string sql, params object[] values)
        {
            using (var connection = new SqlCeConnection(connectionString))
            using (SqlCeCommand command = CreateCommand(connection, sql, values))
            {
                connection.Open();
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        private static SqlCeCommand CreateCommand(SqlCeConnection connection, string sql, object[] values)
        {
            var command = new SqlCeCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }
    }
}

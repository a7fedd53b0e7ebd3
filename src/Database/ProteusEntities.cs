using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Reflection;

namespace TorvoVo.Database
{
    /// <summary>
    /// The tables of one database file as lists of objects. Each list is read on its first use and
    /// then kept, so every query on the same instance sees the same objects and the changes made to
    /// them; writes go to the file only through SQL (SqlCeHelper).
    /// </summary>
    public class ProteusEntities
    {
        private List<Components> components;
        private List<MixtureComponents> mixtureComponents;
        private List<Constants> constants;
        private List<MatrixConstants> matrixConstants;
        private List<Frequency> frequency;
        private List<OpenAfsluiter> openAfsluiter;
        private List<Questiongroups> questiongroups;
        private List<MeasurementUnit> measurementUnit;

        /// <summary>
        /// Opens the database of the "ProteusEntities" connection string of the configuration file.
        /// </summary>
        public ProteusEntities()
            : this(ConfigurationManager.ConnectionStrings["ProteusEntities"].ConnectionString)
        {
        }

        public ProteusEntities(string connectionString)
        {
            Connection = new SqlCeConnection(connectionString);
        }

        /// <summary>
        /// The connection every list is read through; it is opened for a read when it is closed.
        /// </summary>
        public SqlCeConnection Connection { get; }

        public List<Components> Components => components ?? (components = Load<Components>("Components"));

        public List<MixtureComponents> MixtureComponents => mixtureComponents ?? (mixtureComponents = Load<MixtureComponents>("MixtureComponents"));

        public List<Constants> Constants => constants ?? (constants = Load<Constants>("Constants"));

        public List<MatrixConstants> MatrixConstants => matrixConstants ?? (matrixConstants = Load<MatrixConstants>("MatrixConstants"));

        public List<Frequency> Frequency => frequency ?? (frequency = Load<Frequency>("Frequency"));

        public List<OpenAfsluiter> OpenAfsluiter => openAfsluiter ?? (openAfsluiter = Load<OpenAfsluiter>("OpenAfsluiter"));

        public List<Questiongroups> Questiongroups => questiongroups ?? (questiongroups = Load<Questiongroups>("Questiongroups"));

        public List<MeasurementUnit> MeasurementUnit => measurementUnit ?? (measurementUnit = Load<MeasurementUnit>("MeasurementUnit"));

        /// <summary>
        /// All rows of a table, with the column types of the file.
        /// </summary>
        internal DataTable ReadTable(string tableName)
        {
            var table = new DataTable(tableName);
            using (var adapter = new SqlCeDataAdapter("SELECT * FROM " + tableName, Connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// One object per row; each column sets the property of the same name, and NULL leaves the
        /// property at its default.
        /// </summary>
        internal List<T> Load<T>(string tableName) where T : new()
        {
            DataTable table = ReadTable(tableName);
            var properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (table.Columns.Contains(property.Name))
                {
                    properties.Add(property);
                }
            }

            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (PropertyInfo property in properties)
                {
                    object value = row[property.Name];
                    if (value != DBNull.Value)
                    {
                        Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(item, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}

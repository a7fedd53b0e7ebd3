using System;
using System.Data;
using System.Data.SqlServerCe;

namespace TorvoVo.Database
{
    /// <summary>
    /// Typed DataSet of a project file; only its Questions table is used (through
    /// ProteusTableAdapters.QuestionsTableAdapter).
    /// </summary>
    public class Proteus : DataSet
    {
        /// <summary>
        /// The Questions table, keyed by QuestionID; its rows are QuestionsRow. Fill adds the other
        /// columns of the file.
        /// </summary>
        public class QuestionsDataTable : DataTable
        {
            public QuestionsDataTable()
                : base("Questions")
            {
                DataColumn id = Columns.Add("QuestionID", typeof(int));
                Columns.Add("ActualAnswer", typeof(int));
                Columns.Add("Enabled", typeof(int));
                PrimaryKey = new[] { id };
            }

            protected override Type GetRowType()
            {
                return typeof(QuestionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new QuestionsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new QuestionsDataTable();
            }
        }

        /// <summary>
        /// A row of QuestionsDataTable; reading a NULL answer throws, as in a generated typed row.
        /// </summary>
        public class QuestionsRow : DataRow
        {
            internal QuestionsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int ActualAnswer
            {
                get { return (int)this["ActualAnswer"]; }
                set { this["ActualAnswer"] = value; }
            }

            public int Enabled
            {
                get { return (int)this["Enabled"]; }
                set { this["Enabled"] = value; }
            }

            public void SetActualAnswerNull()
            {
                this["ActualAnswer"] = DBNull.Value;
            }

            public void SetEnabledNull()
            {
                this["Enabled"] = DBNull.Value;
            }
        }
    }
}

namespace TorvoVo.Database.ProteusTableAdapters
{
    /// <summary>
    /// Reads and writes the Questions table of the file named by Connection.
    /// </summary>
    public class QuestionsTableAdapter
    {
        private const string SelectSql = "SELECT * FROM Questions";

        public SqlCeConnection Connection { get; } = new SqlCeConnection();

        public int Fill(Proteus.QuestionsDataTable dataTable)
        {
            using (var adapter = new SqlCeDataAdapter(SelectSql, Connection))
            {
                return adapter.Fill(dataTable);
            }
        }

        /// <summary>
        /// Writes the changed rows back.
        /// </summary>
        public int Update(Proteus.QuestionsDataTable dataTable)
        {
            using (var adapter = new SqlCeDataAdapter(SelectSql, Connection))
            using (new SqlCeCommandBuilder(adapter))
            {
                return adapter.Update(dataTable);
            }
        }
    }
}

using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.Database;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Edits the company's name, address and contact person. They are kept as rows of the open
    /// project database's ProjectProperty table, so they go with the project file and appear in
    /// the report.
    /// </summary>
    public class ManageCompanyData : Form
    {
        /// <summary>The ProjectProperty names of the company data.</summary>
        internal static readonly string[] PropertyNames = { "CompanyName", "CompanyAddress", "CompanyContactPerson" };

        /// <summary>The captions of the company data, in the order of PropertyNames.</summary>
        internal static readonly string[] Captions = { "Naam", "Adres", "Contactpersoon" };

        private readonly TextBox[] valueBoxes = new TextBox[PropertyNames.Length];

        public ManageCompanyData()
        {
            Text = TorvoVo.Resources.MainForm.Tsmi_CompanyData_Text;
            ClientSize = new Size(420, 150);
            for (int i = 0; i < PropertyNames.Length; i++)
            {
                Controls.Add(new Label { Text = Captions[i], Location = new Point(12, 17 + 30 * i), AutoSize = true });
                valueBoxes[i] = new TextBox { Name = PropertyNames[i], Location = new Point(120, 14 + 30 * i), Width = 288 };
                Controls.Add(valueBoxes[i]);
            }
            DialogButtons.Add(this, true).Click += OkButton_Click;

            string[] values = Read(SqlCeHelper.GetDataSource(DataProvider.FilePath));
            for (int i = 0; i < values.Length; i++)
            {
                valueBoxes[i].Text = values[i];
            }
        }

        /// <summary>
        /// The company data kept in the database behind connectionString, in the order of
        /// PropertyNames; "" for each one not kept yet.
        /// </summary>
        internal static string[] Read(string connectionString)
        {
            DataTable table = SqlCeHelper.ExecuteDataTable(connectionString, "SELECT PropertyName, PropertyValue FROM ProjectProperty");
            return PropertyNames
                .Select(name => table.Rows.Cast<DataRow>()
                    .Where(row => name.Equals(Convert.ToString(row["PropertyName"])))
                    .Select(row => Convert.ToString(row["PropertyValue"]))
                    .FirstOrDefault() ?? "")
                .ToArray();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            using (SqlCeConnection connection = new SqlCeConnection(SqlCeHelper.GetDataSource(DataProvider.FilePath)))
            {
                connection.Open();
                for (int i = 0; i < PropertyNames.Length; i++)
                {
                    using (SqlCeCommand command = new SqlCeCommand("UPDATE ProjectProperty SET PropertyValue = @value WHERE PropertyName = @name", connection))
                    {
                        command.Parameters.AddWithValue("@value", valueBoxes[i].Text);
                        command.Parameters.AddWithValue("@name", PropertyNames[i]);
                        // A value without a row yet gets a new one.
                        if (command.ExecuteNonQuery() > 0)
                        {
                            continue;
                        }
                    }
                    using (SqlCeCommand insert = new SqlCeCommand("INSERT INTO ProjectProperty (PropertyName, PropertyValue) VALUES (@name, @value)", connection))
                    {
                        insert.Parameters.AddWithValue("@value", valueBoxes[i].Text);
                        insert.Parameters.AddWithValue("@name", PropertyNames[i]);
                        insert.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}

/*
 * Tests the database layer against real copies of the Proteus.sdf template. DatabaseTestBase
 * copies the template into a unique temporary folder, makes that folder the DataDirectory, and
 * deletes the folder after each test. Several tests repeat steps of the program's start and save
 * code, then read the results back through SqlCeHelper, ProteusEntities or DataProvider.
 * DataProvider is static, so each test sets its own ProteusEntities.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using TorvoVo.Database;
using TorvoVo.Database.ProteusTableAdapters;
using TorvoVo.DataModel;
using Xunit;

namespace TorvoVo.Tests
{
    /// <summary>
    /// Each test works on a fresh copy of the built template (Proteus.sdf) in a temporary folder,
    /// which is the DataDirectory as Program sets it.
    /// </summary>
    public abstract class DatabaseTestBase : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, and one instance for each test, so no two tests share a
        /// folder.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "TorvoVoTests-" + Guid.NewGuid().ToString("N"));

        protected DatabaseTestBase()
        {
            TestProgram.Start();
            Directory.CreateDirectory(Folder);
            // CodeBase gives the assembly's original location as a URI, which still points at the
            // build output holding Proteus.sdf if the runner shadow-copies the assembly. LocalPath
            // turns it into a file path.
            string output = Path.GetDirectoryName(new Uri(typeof(DatabaseTestBase).Assembly.CodeBase).LocalPath);
            File.Copy(Path.Combine(output, "Proteus.sdf"), Path.Combine(Folder, "Proteus.sdf"));
            // Connection strings containing |DataDirectory| resolve against this value, so each
            // default connection made afterwards opens the copy.
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
        }

        /// <summary>
        /// Another copy of the template, as Save As makes one.
        /// </summary>
        protected string NewProjectFile()
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".sdf");
            File.Copy(Path.Combine(Folder, "Proteus.sdf"), path);
            return path;
        }

        public void Dispose()
        {
            TestProgram.Restore();
            Directory.Delete(Folder, true);
        }
    }

    [Collection("Database")]
    public class DatabaseTests : DatabaseTestBase
    {
        [Fact]
        public void StartStepsOpenTheTemplateInTheDataDirectory()
        {
            // Program.SetDatabaseConnection and LoadDefaultValues.
            DataProvider.ProteusEntities = new ProteusEntities(ConfigurationManager.ConnectionStrings["ProteusEntities"].ToString());
            DataProvider.FilePath = DataProvider.ProteusEntities.Connection.DataSource;
            DataProvider.ProteusEntities.Connection.Open();
            DataProvider.ComponentsDt = DataProvider.FindAllComponents(null);
            DataProvider.MixtureDt = DataProvider.FindAllMixtureComponents(null);
            DataProvider.ProteusEntities.Connection.Close();

            // The default connection string resolved to the copy in this test's folder.
            Assert.Equal(Path.Combine(Folder, "Proteus.sdf"), DataProvider.FilePath);
            // The substance editor unboxes ZbFlag as int and reads isMixture as byte.
            Assert.Equal(typeof(int), DataProvider.ComponentsDt.Columns["ZbFlag"].DataType);
            Assert.Equal(typeof(byte), DataProvider.ComponentsDt.Columns["isMixture"].DataType);
            Assert.True(DataProvider.MixtureDt.Columns.Contains("MassaFractie"));
            // MainForm opens the template as the new project: it must pass OpenSDF's checks.
            Assert.True(SqlCeHelper.IsNetWorkTableExists(SqlCeHelper.GetDataSource(DataProvider.FilePath)));
            Assert.Null(SqlCeHelper.ReadNetwork(SqlCeHelper.GetDataSource(DataProvider.FilePath)));
            Assert.Equal(1, int.Parse(SqlCeHelper.GetBottomNameType()));
        }

        [Fact]
        public void AMissingTemplateFailsInsteadOfBeingCreated()
        {
            // Points DataDirectory at a subfolder that was never created, so there is no template
            // to open.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(Folder, "empty"));
            var entities = new ProteusEntities();

            Assert.ThrowsAny<Exception>(() => entities.Connection.Open());
            Assert.False(File.Exists(entities.Connection.DataSource));
        }

        [Fact]
        public void AProjectFileKeepsItsNetworkAndVersion()
        {
            string path = NewProjectFile();
            string dataSource = SqlCeHelper.GetDataSource(path);
            SqlCeHelper.SaveNetwork(dataSource, new byte[] { 1, 2, 3 });
            // The second save replaces the first; reading back gives only the last bytes.
            SqlCeHelper.SaveNetwork(dataSource, new byte[] { 4, 5 });
            // MainForm.UpdateVersionNo's statement.
            SqlCeHelper.ExecuteNonQuery(string.Format("update  ProjectProperty set PropertyValue = '{0}' where PropertyName = 'Version'", "5'4".Replace("'", "''")), dataSource);

            Assert.Equal(new byte[] { 4, 5 }, SqlCeHelper.ReadNetwork(dataSource));
            var entities = new ProteusEntities(SqlCeHelper.GetDataSource(ConfigurationManager.AppSettings["EFConnectionTemplate"], path));
            // Doubling the quote turns 5'4 into the SQL literal '5''4', so the value keeps its
            // apostrophe when stored and read back.
            Assert.Equal("5'4", SqlCeHelper.GetProjectVersionNo(entities));

            string other = Path.Combine(Folder, "other.sdf");
            File.WriteAllText(other, "no database");
            // A plain text file with the .sdf extension is reported as having no network table
            // rather than raising an error.
            Assert.False(SqlCeHelper.IsNetWorkTableExists(SqlCeHelper.GetDataSource(other)));
        }

        [Fact]
        public void TheCurrentUnitsRegisterFollowsRenamesAndDeletes()
        {
            SqlCeHelper.Initialize(ConfigurationManager.AppSettings["DbConnectString"]);
            SqlCeHelper.DeleteDataCurrentUnits();
            // U1 is the parent, marked by an empty parent id; T1 and T2 are its children, and T2
            // has no name.
            SqlCeHelper.InsertDataCurrentUnits("U1", "Tankpark", "U1", "");
            SqlCeHelper.InsertDataCurrentUnits("T1", "Tank 1", "T1", "U1");
            SqlCeHelper.InsertDataCurrentUnits("T2", null, "T2", "U1");

            // Changing U1's unique id to U9 also moves both children, as the two rows with
            // ParentUniqueID U9 show.
            SqlCeHelper.UpdateDataCurrentUnits("U1", "U9");
            // This changes only T1's bottom label; its Naam stays Tank 1.
            SqlCeHelper.UpdateDataCurrentUnits("T1", "", "Tank A");
            SqlCeHelper.UpdateDataCurrentUnitsByName(null, "U9", "Tankpark", "Park");
            DataTable units = SqlCeHelper.GetDataCurrentUnits();

            Assert.Equal("Tank 1", units.Select("UniqueID='T1'")[0]["Naam"]);
            Assert.Equal("Tank A", units.Select("UniqueID='T1'")[0]["BottomLabelNaam"]);
            Assert.Equal(2, units.Select("ParentUniqueID='U9'").Length);
            Assert.Equal("Park", units.Select("ParentUniqueID=''")[0]["Naam"]);

            // Deleting by parent id U9 removes both children but keeps U9 itself.
            SqlCeHelper.DeleteDataCurrentUnitsByParentUniqueID("U9");
            Assert.Equal("U9", SqlCeHelper.GetDataCurrentUnits().Rows.Cast<DataRow>().Single()["UniqueID"]);
        }

        [Fact]
        public void MixtureLookupSeesTheSubstancesChangedEarlier()
        {
            string path = NewProjectFile();
            string dataSource = SqlCeHelper.GetDataSource(path);
            // A has LC50Vis 0 and B has 4; AB is their mixture. As the queries below read them,
            // each MixtureComponents row holds an id, the mixture id, the part id and a mass
            // percentage: here 25% A and 75% B.
            SqlCeHelper.ExecuteNonQuery("INSERT INTO Components (ComponentID, Name, isMixture, LC50Vis, ZbFlag) VALUES (1, 'A', 0, 0, 0), (2, 'B', 0, 4, 0), (3, 'AB', 1, NULL, 0)", dataSource);
            SqlCeHelper.ExecuteNonQuery("INSERT INTO MixtureComponents VALUES (1, 3, 1, 25), (2, 3, 2, 75)", dataSource);
            var entities = new ProteusEntities(dataSource);

            // The two passes of MainForm.CheckStofLC50.
            var mixtureIds = new List<int>();
            // First pass: only A is a non-mixture with LC50Vis 0. Its LC50Vis becomes 2 in memory,
            // nothing is saved, and the mixture containing it, 3, is collected.
            entities.Components.Where(v => v.LC50Vis != null && v.LC50Vis == 0 && v.isMixture == 0).ToList().ForEach(v =>
            {
                v.LC50Vis = 2;
                entities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m => mixtureIds.Add(Convert.ToInt32(m.ComponentID)));
            });
            var parts = new List<Components>();
            var percents = new List<double>();
            // The second pass queries again, and Entity Framework hands back the already tracked A
            // with its changed value. So the parts show LC50Vis 2 rather than the stored 0.
            entities.Components.Where(v => mixtureIds.Contains(v.ComponentID)).ToList().ForEach(v =>
                entities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    parts.Add(entities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                }));

            Assert.Equal(new[] { 3 }, mixtureIds);
            Assert.Equal(new double?[] { 2, 4 }, parts.Select(p => p.LC50Vis));
            Assert.Equal(new[] { 0.25, 0.75 }, percents);
        }

        [Fact]
        public void SavingAProjectWritesTheSubstancesAndAnswers()
        {
            string path = NewProjectFile();
            string dataSource = SqlCeHelper.GetDataSource(path);
            SqlCeHelper.ExecuteNonQuery("INSERT INTO Questions (QuestionID, GroupID, DefaultAnswer, Enabled) VALUES (7, 1, 2, 1)", dataSource);
            DataProvider.ProteusEntities = new ProteusEntities(dataSource);
            DataProvider.ReloadData();
            // The substance editor's working table, with its display column.
            DataTable components = DataProvider.ComponentsDt.Copy();
            components.Columns.Add("isMixtureText");
            components.Rows.Add(5, "Nieuw", 0);
            DataProvider.ComponentsDt = components;
            DataProvider.Questions[0].ActualAnswer = 3;

            // MainForm.SaveProject, twice.
            for (int i = 0; i < 2; i++)
            {
                // Each pass refills the question table from the file, copies in the in-memory
                // answers and flags, and writes it back. The second pass must not duplicate
                // anything, which the Single checks below enforce.
                var table = new Proteus.QuestionsDataTable();
                var adapter = new QuestionsTableAdapter();
                adapter.Connection.ConnectionString = dataSource;
                adapter.Fill(table);
                foreach (var item in DataProvider.Questions)
                {
                    var row = (Proteus.QuestionsRow)table.Select("QuestionID = " + item.QuestionID.ToString())[0];
                    // A null answer or flag is written as a database null.
                    if (item.ActualAnswer == null) row.SetActualAnswerNull();
                    else row.ActualAnswer = item.ActualAnswer.Value;
                    if (item.Enabled == null) row.SetEnabledNull();
                    else row.Enabled = item.Enabled.Value;
                }
                adapter.Update(table);
                // Finding only Nieuw after the reload shows that the in-memory substance table is
                // what ends up in the file.
                SqlCeHelper.UpdateTablesProject(dataSource);
            }

            DataProvider.ProteusEntities = new ProteusEntities(dataSource);
            DataProvider.ReloadData();
            Assert.Equal("Nieuw", DataProvider.Components.Single().Name);
            Assert.Equal(3, DataProvider.Questions.Single().ActualAnswer);
        }

        [Fact]
        public void UnitsConvertWithTheTemplateFactors()
        {
            DataProvider.ProteusEntities = new ProteusEntities();
            DataProvider.ReloadData();

            // The throughput unit of the tank and pipeline calculations.
            Assert.Equal("kg", UnitHelper.GetUnitNameByTypeAndIndex("Weight", "2"));
            // g/l to mg/l multiplies by 1000, so 2.0 becomes 2000, compared to nine decimal
            // places.
            Assert.Equal(2000, UnitHelper.ConvertUnit(2.0, "g/l", "mg/l"), 9);
            // Frequencies are per year in the calculations.
            Assert.Equal(365, UnitHelper.GetToStandardValue(1.0, "1/dag"), 9);
            // Assert.Equal compares sequences, so the keys must already come out sorted: are, cm2,
            // ha, m2.
            Assert.Equal(new[] { "cm2", "ha", "are", "m2" }.OrderBy(u => u), UnitHelper.GetAreaUnit().Keys);
        }
    }
}

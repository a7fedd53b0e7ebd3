/*
 * Runs the substance tests against a fresh copy of the template project for each test: the
 * constructor starts the program, points DataProvider at the copy and reloads its substance
 * tables, and Dispose restores the program state and deletes the copy. Tests build substances and
 * a mixture with the manager's own toolbar, then check the data tables, a reopened project file or
 * a unit's calculation data. Private controls and handlers are reached by reflection.
 * DialogDriver's timer keeps modal windows from blocking: it answers message boxes and hands other
 * modal forms to a test's callback, so commands that open dialogs return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Forms;
using TorvoVo.nodes;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The substance database manager, a unit's substance and recipe editors and the substance
    /// checks on opening a project, driven as the program drives them; their modal dialogs are
    /// answered from a timer.
    /// </summary>
    public class SubstanceTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives each test instance its own file, so tests never share or
        /// overwrite a project copy.
        /// </summary>
        private readonly string project = Path.Combine(Path.GetTempPath(), "substances-" + Guid.NewGuid().ToString("N") + ".sdf");

        /// <summary>
        /// The order matters: the program must be started and restored before DataProvider is
        /// repointed, or Restore would reset it to the template database.
        /// </summary>
        public SubstanceTests()
        {
            TestProgram.Start();
            // The program's main window is the one the program state points at, whatever other
            // tests made before.
            TestProgram.Restore();
            // A copy of the template project, opened as MainForm.OpenSDF and Program do.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proteus.sdf"), project);
            // The entity context and FilePath both name the copy, so saves and later reads go to
            // this test's file.
            DataProvider.ProteusEntities = new ProteusEntities(SqlCeHelper.GetDataSource(ConfigurationManager.AppSettings["EFConnectionTemplate"], project));
            DataProvider.FilePath = project;
            // Both tables are reloaded from the copy, so substances added by earlier tests are not
            // in the lists.
            DataProvider.ComponentsDt = DataProvider.FindAllComponents(null);
            DataProvider.MixtureDt = DataProvider.FindAllMixtureComponents(null);
        }

        /// <summary>
        /// Restore runs first so the program no longer points at the copy, then the file is
        /// removed.
        /// </summary>
        public void Dispose()
        {
            TestProgram.Restore();
            File.Delete(project);
        }

        [Fact]
        public void AddedSubstancesAndMixtureAreSavedIntoTheProjectFile()
        {
            // Adds A, B and the mixture and saves them into DataProvider's tables; only the next
            // step writes them into the file.
            AddMixtureAndSave();
            // Written into the file as MainForm.SaveProject does.
            SqlCeHelper.UpdateTablesProject(SqlCeHelper.GetDataSource(project));

            // A new context reads the file itself, so the assertions check what was written, not
            // what is held in memory.
            var saved = new ProteusEntities(SqlCeHelper.GetDataSource(ConfigurationManager.AppSettings["EFConnectionTemplate"], project));
            Components a = saved.Components.Single(c => c.Name == "Teststof A");
            Components mixture = saved.Components.Single(c => c.Name == "Testmengsel");
            Assert.Equal(1, Convert.ToInt32(mixture.isMixture));
            var parts = saved.MixtureComponents.Where(m => m.ComponentID == mixture.ComponentID).ToList();
            Assert.Equal(2, parts.Count);
            Assert.Equal(40, Convert.ToDouble(parts.Single(p => p.MixComponentID == a.ComponentID).Massafractie));
        }

        [Fact]
        public void SubstanceOfAMixtureIsNotDeleted()
        {
            // The manager is shown non-modally, so the test drives it directly; the driver only
            // answers its message boxes.
            using (var manager = new ManageComponents())
            using (var dialogs = new DialogDriver())
            {
                manager.Show();
                AddMixture(manager);
                var grid = Get<DataGridView>(manager, "Dgv_CompontsList");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "Teststof A");
                grid.ClearSelection();
                row.Selected = true;
                // Deleting A is refused because the mixture uses it: the message names the
                // mixture, and the row is not marked Deleted.
                Click(manager, "deleteRecordToolStripMenuItem1");

                Assert.Contains(dialogs.Texts, text => text.Contains("Testmengsel"));
                Assert.NotEqual(DataRowState.Deleted, ((DataRowView)row.DataBoundItem).Row.RowState);

                // A delete that is declined keeps the substance's editor, whose change is saved.
                Open(manager, "Teststof A");
                Field(Get<MCComponentsEdit>(manager, "_Mcc"), "LC50 vis").Text = "7";
                // No declines the delete prompt, and Yes is restored so the save's confirmation is
                // accepted.
                dialogs.Answer = DialogResult.No;
                Click(manager, "deleteRecordToolStripMenuItem1");
                dialogs.Answer = DialogResult.Yes;
                Click(manager, "saveToolStripMenuItem");
                // The typed "7" reaches the table as the double 7 in LC50Vis only if the open
                // editor survived the declined delete.
                Assert.Equal(7d, DataProvider.ComponentsDt.Select("Name = 'Teststof A'").Single()["LC50Vis"]);
            }
        }

        [Fact]
        public void PipelineSubstancesEnteredInTheEditorReachTheCalculation()
        {
            AddMixtureAndSave();
            // The factory makes bt_Click open this editor, which OnEditor then receives as the
            // modal form.
            LeidingData.RegisterStoffenEditor(() => new StoffenEditorLeiding());
            var node = new LeidingNode();
            string[] units = null;
            using (new DialogDriver
            {
                OnEditor = form =>
                {
                    var editor = (StoffenEditorLeiding)form;
                    // The second row of the editor's table is filled: substance, yearly transport
                    // and filling degree.
                    DataRow row = editor.DataSource.Rows[1];
                    row["col01"] = "Teststof A";
                    row["col02"] = 50f;
                    row["col03"] = 0.2;
                    // The unit combo texts are recorded so that the expected values go through the
                    // same units the editor showed.
                    units = editor.ComboBoxes.Select(c => c.Text).ToArray();
                    Click(editor, "btnAccept");
                },
            })
            {
                // The "..." button of the pipeline's Stoffen property.
                typeof(LeidingData).GetMethod("bt_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(node.data, new object[] { null, EventArgs.Empty });
            }

            // GetAllStofs turns the pipeline's Stoffen table into StofRegister entries; the
            // asserts compare to six decimals.
            node.GetAllStofs();
            TStofstRoomData stof = node.StofRegister.Single();
            Assert.Equal("Teststof A", stof.stof.Naam);
            Assert.Equal(UnitHelper.GetToStandardValue(50d, units[0]), stof.Frtransdag, 6);
            Assert.Equal(UnitHelper.GetToStandardValue(0.2, units[1]), stof.vullingsGraad, 6);
        }

        [Fact]
        public void AnAddedSubstanceIsMarkedAndSelectedInTheList()
        {
            using (var manager = new ManageComponents())
            using (new DialogDriver())
            {
                manager.Show();
                AddMixture(manager);

                var grid = Get<DataGridView>(manager, "Dgv_CompontsList");
                // AddMixture ends with the mixture added last, so it is the row the list selects.
                Assert.Equal("Testmengsel", grid.SelectedRows[0].Cells[0].Value);
                // None is valid: no BZV, vapour pressure, ... (cell 6 is the hidden validity mark).
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.Equal("0", row.Cells[6].Value));
            }
        }

        [Fact]
        public void ACopiedSubstanceIsKeptOnlyWhenTheManagerIsClosedWithOk()
        {
            AddMixtureAndSave();
            // Cancel runs first: had OK run first, its kept copy would still be in the tables
            // during the Cancel run.
            foreach (string close in new[] { "cancleToolStripMenuItem", "okToolStripMenuItem" })
            {
                using (new DialogDriver
                {
                    OnEditor = form =>
                    {
                        var manager = (ManageComponents)form;
                        Open(manager, "Teststof A");
                        Click(manager, "copyComponent");
                        Click(manager, close);
                    },
                })
                {
                    // The menu opens the manager modally; the click returns only once OnEditor has
                    // closed it.
                    Click(TestProgram.MainForm, "Tsmi_Stoffen");
                }
                Assert.Equal(close == "okToolStripMenuItem", DataProvider.ComponentsDt.Select("Name = 'Kopie Teststof A'").Any());
            }
        }

        [Fact]
        public void ToolbarManagerKeepsASubstanceAUnitUsesAndItsClosingRevalidatesTheUnits()
        {
            AddMixtureAndSave();
            MainForm main = TestProgram.MainForm;
            // A pipeline placed from the unit toolbar, carrying substance B.
            var pipe = (LeidingNode)Place(main, "Tsb_Leiding", 50, 50);
            DataTable stoffen = pipe.data.StoffenSubData;
            stoffen.Rows.Add(stoffen.NewRow());
            stoffen.Rows[1]["col01"] = "Teststof B";
            // Validation covers every unit, as after the program's start.
            Calculation.CalculationSelection = false;
            Calculation.ErrorList.Clear();
            try
            {
                using (var dialogs = new DialogDriver
                {
                    OnEditor = form =>
                    {
                        var manager = (ManageComponents)form;
                        Open(manager, "Teststof B");
                        // The delete of B is refused, and the message lists the pipe by its
                        // UniqueId.
                        Click(manager, "deleteRecordToolStripMenuItem1");
                        // B loses its acid/base choice.
                        Open(manager, "Teststof B");
                        ((ComboBox)Field(Get<MCComponentsEdit>(manager, "_Mcc"), "Zuur/base")).SelectedIndex = 0;
                        // OK closes the manager; B keeps its place in the list, and the pipe is
                        // reported for B, whose acid/base choice is now index 0.
                        Click(manager, "okToolStripMenuItem");
                    },
                })
                {
                    Click(main, "tsbStoffen");
                    Assert.Contains(dialogs.Texts, text => text.Contains(pipe.UniqueId));
                }
                Assert.Contains(DataProvider.Components, c => c.Name == "Teststof B");
                Assert.Contains(Calculation.ErrorList, e => e.Unit == pipe && e.Stof == "Teststof B");
            }
            finally
            {
                // A new project drops the pipe from the shared main window, so later tests do not
                // inherit it.
                NewProject(main);
            }
        }

        [Fact]
        public void SystemSubstancesAndThoseOfAnotherProjectFileReplaceTheList()
        {
            string other = Path.ChangeExtension(project, ".other.sdf");
            // The other file is a copy of this test's project with one substance, 'Elders',
            // inserted with ComponentID 1.
            File.Copy(project, other);
            SqlCeHelper.ExecuteNonQuery("INSERT INTO Components (ComponentID, Name, isMixture, Bron, ZbFlag) VALUES (1, 'Elders', 0, 'Gebruiker', 0)", SqlCeHelper.GetDataSource(other));
            string[] system = null;
            Exception mixtureError = null;
            try
            {
                using (new DialogDriver
                {
                    OnEditor = form =>
                    {
                        var manager = (ManageComponents)form;
                        Click(manager, "loadSystemComponentsToolStripMenuItem");
                        // Each entry is built as Bron plus name, so the later StartsWith check
                        // tests that every loaded row's source is "Systeem".
                        system = Get<DataTable>(manager, "_Dt").Rows.Cast<DataRow>().Select(r => r["Bron"] + " " + r["Name"]).ToArray();
                        // System substances come without density: no mixture can be made of them.
                        Click(manager, "toolStripButton2");
                        var mixture = Get<MCMixtureEdit>(manager, "_Mcm");
                        mixture._TbName.Text = "Systeemmengsel";
                        Get<DataTable>(mixture, "parts").Rows.Add("acrolein", 100d);
                        // Record.Exception keeps the error so the asserts can run after the dialog
                        // has closed.
                        mixtureError = Record.Exception(() => mixture.AcceptChanges());
                        Call(mixture, "BtnCancel_Click", null, EventArgs.Empty);
                        // What "Stoffenbestand laden" loads once a file is chosen.
                        Call(manager, "LoadComponentFile", other);
                        Click(manager, "okToolStripMenuItem");
                    },
                })
                {
                    Click(TestProgram.MainForm, "Tsmi_Stoffen");
                }
            }
            finally
            {
                File.Delete(other);
            }

            Assert.Equal(8, system.Length);
            Assert.All(system, name => Assert.StartsWith("Systeem ", name));
            Assert.IsType<InvalidOperationException>(mixtureError);
            // Only 'Elders' remains: loading a file replaces the whole list instead of adding to
            // it.
            Assert.Equal(new[] { "Elders" }, DataProvider.ComponentsDt.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
        }

        [Fact]
        public void EditingASubstanceOfAMixtureMadeInTheSameSessionRecalculatesTheMixture()
        {
            using (new DialogDriver
            {
                OnEditor = form =>
                {
                    var manager = (ManageComponents)form;
                    AddMixture(manager);
                    Open(manager, "Teststof A");
                    Field(Get<MCComponentsEdit>(manager, "_Mcc"), "LC50 vis").Text = "20";
                    Click(manager, "okToolStripMenuItem");
                },
            })
            {
                // The mixture is recalculated from A's new LC50: 1 / (0.4 / 20 + 0.6 / 5) = 1 /
                // 0.14, about 7.1429.
                Click(TestProgram.MainForm, "Tsmi_Stoffen");
            }
            // 40% A (LC50 20) and 60% B (LC50 5).
            Assert.Equal(1 / (0.4 / 20 + 0.6 / 5), DataProvider.Components.Single(c => c.Name == "Testmengsel").LC50Vis.Value, 4);
        }

        [Fact]
        public void ABatchReactorsRecipeAndItsSubstancesEnteredInTheEditorsReachTheCalculation()
        {
            AddMixtureAndSave();
            var reactor = new BatchReactorNode();
            var data = (BatchReactorData)reactor.data;
            using (new DialogDriver
            {
                OnEditor = form =>
                {
                    var recipes = form as ReceptenEditForBatchReactor;
                    // Both editors are cast to StoffenEditor and read through DataSource, so the
                    // recipe form goes through the same cast.
                    var editor = (StoffenEditor)form;
                    DataRow row = editor.DataSource.Rows[1];
                    if (recipes == null)
                    {
                        // Mean mass in the reactor (kg) and fraction of the time present (%).
                        row["col01"] = "Teststof A";
                        row["col02"] = 500d;
                        row["col03"] = 25f;
                        Click(editor, "btnAccept");
                        return;
                    }
                    // Name, batches a year, reaction time (h), filling (%), pressure (atm), run-away,
                    // heat exchangers.
                    row.ItemArray = new object[] { "1", "Recept 1", 12d, 2d, 80f, 1d, "Nee", "Nee" };
                    var grid = Get<DataGridView>(recipes, "dataGridView1");
                    // A click on the last column of the recipe row opens the nested substance
                    // editor; OnEditor receives that form too and takes the first branch.
                    Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns.Count - 1, 1));
                    Click(recipes, "btnAccept");
                },
            })
            {
                // showButton has to run before the click, so that Recepten has its property
                // button.
                data.showButton();
                data.Recepten.propertyButton.PerformClick();
            }

            reactor.GetAllStofs();
            var recipe = (TReceptbatch)reactor.Recepten.Single();
            // The entered values in calculation units: 12 batches, 2 h as 7200 s, 80% as 0.8, 1
            // atm as 101325 Pa.
            Assert.Equal(new[] { 12, 7200, 0.8, 101325 }, new[] { recipe.aantalbatches, recipe.reactietijd, recipe.VullingsGraad, recipe.Druk });
            TStofstRoomData stof = recipe.sr.Single();
            Assert.Equal("Teststof A", stof.stof.Naam);
            // 500 kg is kept as given; 25% present becomes the fraction 0.25.
            Assert.Equal(new[] { 500, 0.25 }, new[] { stof.Opslag, stof.tijdfractie });
        }

        [Fact]
        public void OpeningAProjectGivesAZeroLC50TheDefaultAndWarns()
        {
            // A project with a unit on its diagram and a substance whose LC50 (mg/l) is 0.
            string file = Path.ChangeExtension(project, ".zero.sdf");
            File.Copy(project, file);
            // The inserted substance has LC50 0 mg/l, which opening the project must replace with
            // a default.
            SqlCeHelper.ExecuteNonQuery("INSERT INTO Components (ComponentID, Name, isMixture, Bron, LC50Vis, LC50VisGuiUnit, ZbFlag) VALUES (1, 'Nulstof', 0, 'Gebruiker', 0, 'mg/l', 0)", SqlCeHelper.GetDataSource(file));
            var diagram = new GraphDoc();
            diagram.Add(new RivierNode());
            // The saved network puts a river unit on the project's diagram, so opening the project
            // has a unit.
            SqlCeHelper.SaveNetwork(SqlCeHelper.GetDataSource(file), diagram.ToBytes());
            MainForm main = TestProgram.MainForm;
            try
            {
                using (var dialogs = new DialogDriver())
                {
                    // OpenProject is private; the driver records the warning that names the
                    // substance.
                    Call(main, "OpenProject", file);
                    Assert.Contains(dialogs.Texts, text => text.Contains("Nulstof"));
                }
                Assert.Equal(Constant.LC50Vis * 1000, DataProvider.Components.Single(c => c.Name == "Nulstof").LC50Vis.Value, 6);
            }
            finally
            {
                // A new project in the shared main window drops the opened file before it is
                // deleted.
                NewProject(main);
                File.Delete(file);
            }
        }

        [Fact]
        public void AMixtureNamesTheUnitsOfItsValuesSoTheCalculationReadsThemAsGiven()
        {
            // One part at fraction 1, so the mixture keeps LC50 500 mg/l; binding reads it as 0.5
            // in the calculation's unit.
            var part = new Components { Name = "A", Dichtheid = 1000, LC50Vis = 500, LC50VisGuiUnit = "mg/l", ZbFlag = 0 };
            Components mixture = ManageComponentHelper.CalculateMixture(new[] { part }, new[] { 1d });
            var stof = new TStof();
            APUNode.BindStofFromDB(stof, mixture);
            Assert.Equal(0.5, stof.LC50Vis, 6);
        }

        private static void AddMixtureAndSave()
        {
            using (var manager = new ManageComponents())
            using (new DialogDriver())
            {
                manager.Show();
                AddMixture(manager);
                Click(manager, "saveToolStripMenuItem");
            }
        }

        /// <summary>
        /// Adds substances A and B and the mixture of 40% A and 60% B with the manager's toolbar.
        /// </summary>
        private static void AddMixture(ManageComponents manager)
        {
            // Each substance gets LC50 5 and density 1000; the mixture's calculation uses them,
            // and the system test shows a part without a density stops it.
            foreach (string name in new[] { "Teststof A", "Teststof B" })
            {
                Click(manager, "toolStripButton1");
                var substance = Get<MCComponentsEdit>(manager, "_Mcc");
                substance._TbName.Text = name;
                Field(substance, "LC50 vis").Text = "5";
                Field(substance, "Dichtheid").Text = "1000";
                ((ComboBox)Field(substance, "Zuur/base")).SelectedIndex = 1;   // neither acid nor base
                substance.AcceptChanges();
            }

            // The second toolbar button opens the mixture editor; its parts are given in percent,
            // 40 and 60.
            Click(manager, "toolStripButton2");
            var mixture = Get<MCMixtureEdit>(manager, "_Mcm");
            mixture._TbName.Text = "Testmengsel";
            var parts = Get<DataTable>(mixture, "parts");
            parts.Rows.Add("Teststof A", 40d);
            parts.Rows.Add("Teststof B", 60d);
            mixture.AcceptChanges();
            // The messages that follow the user's actions: the list marks and selects what was added.
            Application.DoEvents();
        }

        /// <summary>
        /// The value control of a substance's property, beside its label.
        /// </summary>
        private static Control Field(MCComponentsEdit substance, string label)
        {
            var table = Get<TableLayoutPanel>(substance, "propertyTable");
            // Column 1 of the row holding the label; First throws when no label has that text.
            return table.GetControlFromPosition(1, table.GetRow(table.Controls.OfType<Label>().First(l => l.Text == label)));
        }

        /// <summary>
        /// Selects a substance in the manager's list and opens it, as a click on its row does.
        /// </summary>
        private static void Open(ManageComponents manager, string name)
        {
            var grid = Get<DataGridView>(manager, "Dgv_CompontsList");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == name);
            grid.ClearSelection();
            row.Selected = true;
            // The handler is called with column 0 and the row's index, as a click on the row's
            // first cell raises it.
            Call(manager, "Dgv_CompontsList_CellClick", grid, new DataGridViewCellEventArgs(0, row.Index));
        }

        /// <summary>
        /// Searches the runtime type and then each base type, so fields declared in a base class
        /// are found; an unknown name throws MissingFieldException naming the type and the field.
        /// </summary>
        private static T Get<T>(object owner, string field)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        private static void Click(object owner, string item)
        {
            // The item must be a ToolStripItem field; PerformClick runs its handlers
            // synchronously.
            Get<ToolStripItem>(owner, item).PerformClick();
        }

        /// <summary>
        /// Answers the message boxes with Answer (Yes unless set) and keeps their texts; hands every
        /// other modal form once to OnEditor.
        /// </summary>
        private sealed class DialogDriver : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, also inside the message loop of a
            /// modal dialog, which is why it can answer dialogs the test itself is blocked on.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 100 };
            /// <summary>
            /// A form is handed to OnEditor only once, though it stays open across many ticks.
            /// </summary>
            private readonly HashSet<Form> handled = new HashSet<Form>();
            public readonly List<string> Texts = new List<string>();
            public Action<Form> OnEditor;
            public DialogResult Answer = DialogResult.Yes;

            public DialogDriver()
            {
                timer.Tick += (sender, e) =>
                {
                    // OpenForms is copied first, since closing a form during the loop changes the
                    // collection.
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        // Only a message box has the msgbox_text field; that is how it is told
                        // apart from other forms.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            Texts.Add((string)text.GetValue(form));
                            // Setting DialogResult on a modal form closes it, and its ShowDialog
                            // returns this answer.
                            form.DialogResult = Answer;
                        }
                        else if (form.Modal && form.Visible && OnEditor != null && handled.Add(form))
                        {
                            // Runs after this tick, so a message box it raises is answered too.
                            form.BeginInvoke(OnEditor, form);
                        }
                    }
                };
                // Disposing the driver stops the timer, so dialogs opened after the using block
                // are not answered.
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}

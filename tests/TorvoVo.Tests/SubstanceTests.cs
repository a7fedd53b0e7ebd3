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

namespace TorvoVo.Tests
{
    /// <summary>
    /// The substance database manager and a unit's substance editor, driven as the program drives
    /// them; their modal dialogs are answered from a timer.
    /// </summary>
    public class SubstanceTests : IDisposable
    {
        private readonly string project = Path.Combine(Path.GetTempPath(), "substances-" + Guid.NewGuid().ToString("N") + ".sdf");

        public SubstanceTests()
        {
            TestProgram.Start();
            // A copy of the template project, opened as MainForm.OpenSDF and Program do.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proteus.sdf"), project);
            DataProvider.ProteusEntities = new ProteusEntities(SqlCeHelper.GetDataSource(ConfigurationManager.AppSettings["EFConnectionTemplate"], project));
            DataProvider.FilePath = project;
            DataProvider.ComponentsDt = DataProvider.FindAllComponenst(null);
            DataProvider.MixtureDt = DataProvider.FindAllMixtureComponents(null);
        }

        public void Dispose()
        {
            TestProgram.Restore();
            File.Delete(project);
        }

        [Fact]
        public void AddedSubstancesAndMixtureAreSavedIntoTheProjectFile()
        {
            AddMixtureAndSave();
            // Written into the file as MainForm.SaveProject does.
            SqlCeHelper.UpdateTablesProject(SqlCeHelper.GetDataSource(project));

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
            using (var manager = new ManageComponents())
            using (var dialogs = new DialogDriver())
            {
                manager.Show();
                AddMixture(manager);
                var grid = Get<DataGridView>(manager, "Dgv_CompontsList");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "Teststof A");
                grid.ClearSelection();
                row.Selected = true;
                Click(manager, "deleteRecordToolStripMenuItem1");

                Assert.Contains(dialogs.Texts, text => text.Contains("Testmengsel"));
                Assert.NotEqual(DataRowState.Deleted, ((DataRowView)row.DataBoundItem).Row.RowState);
            }
        }

        [Fact]
        public void PipelineSubstancesEnteredInTheEditorReachTheCalculation()
        {
            AddMixtureAndSave();
            LeidingData.RegisterStoffenEditor(() => new StoffenEditorLeiding());
            var node = new LeidingNode();
            string[] units = null;
            using (new DialogDriver
            {
                OnEditor = form =>
                {
                    var editor = (StoffenEditorLeiding)form;
                    DataRow row = editor.DataSource.Rows[1];
                    row["col01"] = "Teststof A";
                    row["col02"] = 50f;
                    row["col03"] = 0.2;
                    units = editor.ComboBoxes.Select(c => c.Text).ToArray();
                    Click(editor, "btnAccept");
                },
            })
            {
                // The "..." button of the pipeline's Stoffen property.
                typeof(LeidingData).GetMethod("bt_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(node.data, new object[] { null, EventArgs.Empty });
            }

            node.GetAllStofs();
            TStofstRoomData stof = node.StofRegister.Single();
            Assert.Equal("Teststof A", stof.stof.Naam);
            Assert.Equal(UnitHelper.GetToStandardValue(50d, units[0]), stof.Frtransdag, 6);
            Assert.Equal(UnitHelper.GetToStandardValue(0.2, units[1]), stof.vullingsGraad, 6);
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
            foreach (string name in new[] { "Teststof A", "Teststof B" })
            {
                Click(manager, "toolStripButton1");
                var substance = Get<MCComponentsEdit>(manager, "_Mcc");
                substance._TbName.Text = name;
                var table = Get<TableLayoutPanel>(substance, "propertyTable");
                foreach (var value in new[] { new[] { "LC50 vis", "5" }, new[] { "Dichtheid", "1000" } })
                {
                    Label label = table.Controls.OfType<Label>().First(l => l.Text == value[0]);
                    table.GetControlFromPosition(1, table.GetRow(label)).Text = value[1];
                }
                substance.AcceptChanges();
            }

            Click(manager, "toolStripButton2");
            var mixture = Get<MCMixtureEdit>(manager, "_Mcm");
            mixture._TbName.Text = "Testmengsel";
            var parts = Get<DataTable>(mixture, "parts");
            parts.Rows.Add("Teststof A", 40d);
            parts.Rows.Add("Teststof B", 60d);
            mixture.AcceptChanges();
        }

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
            Get<ToolStripItem>(owner, item).PerformClick();
        }

        /// <summary>
        /// Answers the message boxes with Yes and keeps their texts; hands every other modal form
        /// once to OnEditor.
        /// </summary>
        private sealed class DialogDriver : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 100 };
            private readonly HashSet<Form> handled = new HashSet<Form>();
            public readonly List<string> Texts = new List<string>();
            public Action<Form> OnEditor;

            public DialogDriver()
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            Texts.Add((string)text.GetValue(form));
                            form.DialogResult = DialogResult.Yes;
                        }
                        else if (form.Modal && form.Visible && OnEditor != null && handled.Add(form))
                        {
                            // Runs after this tick, so a message box it raises is answered too.
                            form.BeginInvoke(OnEditor, form);
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}

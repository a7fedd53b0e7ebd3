/*
 * Opens the program's dialogs, fills their controls by name and presses their buttons, then checks
 * what they leave behind: the settings that the next start reads, and the controls of a report.
 * Find looks up a control by name anywhere below a form and requires exactly one match.
 * AllControls flattens a control tree. Both tests change process-wide state (the UI culture, a
 * settings file, an environment variable, the data provider) and clean up in finally blocks,
 * ending with TestProgram.Restore.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Utils;
using Xunit;

namespace TorvoVo.Tests
{
    public class DialogTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            // Single throws when the name matches no control or several, so a renamed or
            // duplicated control fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            // Depth first: each child comes before its own descendants, and the starting control
            // itself is not included.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        [Fact]
        public void TheLanguageChosenIsTheOneTheNextStartUses()
        {
            TestProgram.Start();
            // A fresh settings file in the temp folder, named with a hyphen-free GUID, so separate
            // runs never share settings.
            string settings = Path.Combine(Path.GetTempPath(), "torvovo-" + Guid.NewGuid().ToString("N") + ".cfg");
            // Saved because SetLanguage changes the thread's culture. In finally, both the UI
            // culture and the formatting culture are set back to this one value.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                UserSettingHelper.Initialize(settings);
                // Each pass chooses English, unchecks the ask-again box and leaves by one button,
                // so the two passes show what cancelling and confirming each store.
                foreach (string button in new[] { "cancelButton", "okButton" })
                {
                    using (LanguageChoice dialog = new LanguageChoice())
                    {
                        dialog.Show();
                        Find<RadioButton>(dialog, "englishButton").Checked = true;
                        Find<CheckBox>(dialog, "askAgainBox").Checked = false;
                        Find<Button>(dialog, button).PerformClick();
                    }
                    // The next start reads the settings again, asks only while they say so and
                    // then sets the chosen culture.
                    UserSettingHelper.Initialize(settings);
                    // Only Cancel leaves the question to be asked again. OK stores the choice not
                    // to ask.
                    Assert.Equal(button == "cancelButton", UserSettingHelper.IsShowLanguageChoice);
                    // SetLanguage is private and static on Program, so reflection calls it with
                    // the stored language name, as a start would.
                    typeof(MainForm).Assembly.GetType("TorvoVo.Program")
                        .GetMethod("SetLanguage", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { UserSettingHelper.UseLanguageName });
                    // After Cancel the culture is nl-NL, so the English choice was not kept. After
                    // OK it is en-GB.
                    Assert.Equal(button == "cancelButton" ? "nl-NL" : "en-GB", Thread.CurrentThread.CurrentUICulture.Name);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                TestProgram.Restore();
                File.Delete(settings);
            }
        }

        [Fact]
        public void TheReportOfASavedProjectHoldsTheChosenSectionsOnly()
        {
            TestProgram.Start();
            // A temp folder is given as XDG_CONFIG_HOME, and finally deletes it with everything in
            // it.
            string folder = Path.Combine(Path.GetTempPath(), "torvovo-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                // A project file made from the template and opened as OpenSDF does.
                string project = CommonPath.GetUserAppPath("project.sdf");
                // The project starts as a copy of the Proteus.sdf template from the test's base
                // directory.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proteus.sdf"), project);
                // The entity connection template comes from the program assembly's config file,
                // not the test's, and is filled with the copied project's path.
                string efTemplate = ConfigurationManager.OpenExeConfiguration(typeof(MainForm).Assembly.Location).AppSettings.Settings["EFConnectionTemplate"].Value;
                DataProvider.ProteusEntities = new ProteusEntities(SqlCeHelper.GetDataSource(efTemplate, project));
                DataProvider.FilePath = project;
                CommonPath.CreateBlankImagetoReport();

                using (ManageCompanyData dialog = new ManageCompanyData())
                {
                    dialog.Show();
                    Find<TextBox>(dialog, "CompanyName").Text = "Jansen's Opslag BV";
                    Find<TextBox>(dialog, "CompanyContactPerson").Text = "P. de Vries";
                    Find<Button>(dialog, "okButton").PerformClick();
                }

                // A named river and a road carrying a substance table are saved into the project
                // and read back. The report therefore gets a document that went through the
                // database.
                GraphView view = new GraphView();
                RivierNode river = new RivierNode();
                river.data.naam.propertyValue = "Rivier A";
                OverslagWegNode road = new OverslagWegNode();
                road.data.naam.propertyValue = "Laadplaats";
                DataTable substances = new DataTable();
                substances.Columns.AddRange(new[] { new DataColumn("col00"), new DataColumn("col01") { Caption = "Stof" }, new DataColumn("extraInfo") });
                // One row with no values and one naming a substance. The substance is what the
                // Substances marks look for in the report's cells.
                substances.Rows.Add(null, null, "");
                substances.Rows.Add("1", "Benzeen", null);
                road.data.StoffenSubData = substances;
                view.Document.Add(river);
                view.Document.Add(road);
                SqlCeHelper.SaveNetwork(SqlCeHelper.GetDataSource(project), GraphDoc.ToBytes(view.Document));
                view.Document = GraphDoc.ToGraphDoc(SqlCeHelper.ReadNetwork(SqlCeHelper.GetDataSource(project)));

                // What the last calculation left on the river.
                QMFT flow = new QMFT();
                flow.Stof.Naam = "Tolueen";
                // The effect is added to the river of the reloaded document after saving, so it
                // exists only in memory.
                view.Document.OfType<RivierNode>().Single().EffectContainer.Add(new Effect { effectType = EffectTypeEnum.eiVolumeContaminatie, effectGrootte = 12, QMFT = flow });

                // The two passes use complementary section sets, so every section is shown in one
                // pass and left out in the other.
                foreach (ReportSection sections in new[] { ReportSection.CompanyData | ReportSection.Units | ReportSection.Results, ReportSection.Diagram | ReportSection.Substances })
                {
                    using (ReportMain report = new ReportMain(view, sections))
                    {
                        List<Control> controls = AllControls(report).ToList();
                        List<string> labels = controls.OfType<Label>().Select(l => l.Text).ToList();
                        // The text of every grid cell. Convert.ToString turns a null value into an
                        // empty string.
                        List<string> cells = controls.OfType<DataGridView>().SelectMany(g => g.Rows.Cast<DataGridViewRow>()).SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)).ToList();
                        // Marks of each section that no other section shows.
                        Dictionary<ReportSection, bool[]> marks = new Dictionary<ReportSection, bool[]>
                        {
                            { ReportSection.CompanyData, new[] { labels.Contains("Bedrijfsgegevens"), cells.Contains("Jansen's Opslag BV"), cells.Contains("P. de Vries") } },
                            { ReportSection.Diagram, new[] { labels.Contains("Diagram"), controls.OfType<PictureBox>().Any() } },
                            { ReportSection.Units, new[] { labels.Contains("Units en hun eigenschappen"), labels.Any(l => l.EndsWith("Rivier A")) } },
                            { ReportSection.Substances, new[] { labels.Contains("Stoffen"), cells.Contains("Benzeen") } },
                            { ReportSection.Results, new[] { labels.Any(l => l.StartsWith("Resultaten van de laatste berekening")), cells.Contains("Tolueen") } }
                        };
                        foreach (KeyValuePair<ReportSection, bool[]> mark in marks)
                        {
                            // Each mark must be true exactly when its section is among the flags.
                            // For example, Diagram is absent in the first pass, so neither a
                            // "Diagram" label nor any PictureBox may appear there.
                            Assert.All(mark.Value, shown => Assert.Equal(sections.HasFlag(mark.Key), shown));
                        }
                    }
                }
            }
            finally
            {
                TestProgram.Restore();
                // The folder may not exist if the test failed before anything was written to it.
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}

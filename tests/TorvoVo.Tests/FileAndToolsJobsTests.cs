/*
 * Drives the shared main window through its File, Tools and Help commands by clicking their menu
 * items and buttons, with a timer-based helper answering each modal dialog they open. Run hands
 * out one answer per dialog in the order the dialogs appear and records each dialog's text, so
 * tests can assert both what a command said and what it left in the diagram. The constructor and
 * Dispose both start a new project. Dispose also reruns the program's start steps and empties the
 * shared file folder, so each test sees the same state whatever the previous one changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.Utils;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The main window itself and its File, Tools and Help jobs as the program makes them: the
    /// menu items and file buttons clicked, their dialogs answered as a user answers them. Project
    /// files are made in a temporary folder; each test starts and ends with a new project.
    /// </summary>
    public class FileAndToolsJobsTests : IDisposable
    {
        /// <summary>
        /// The one main window of the test run, shared by every test in this class.
        /// </summary>
        private readonly MainForm form;
        /// <summary>
        /// The form's private myView field; its Document holds the units placed on the diagram.
        /// </summary>
        private readonly GraphView view;
        /// <summary>
        /// The fixed folder for project files chosen in file dialogs; Dispose deletes its files
        /// after each test.
        /// </summary>
        private readonly string folder;

        public FileAndToolsJobsTests()
        {
            form = TestProgram.MainForm;
            // Done before anything else, so the test opens on an empty diagram whatever the
            // previous test left.
            NewProject();
            view = Get<GraphView>(form, "myView");
            folder = TestProgram.Files;
        }

        public void Dispose()
        {
            NewProject();
            // Reruns the start steps, undoing a test that pointed the user settings at another
            // file, as the language test does.
            TestProgram.Restore();
            // Only the files go; the folder itself stays, because the file dialog reopens in the
            // folder it last showed.
            foreach (string file in Directory.GetFiles(folder))
            {
                File.Delete(file);
            }
        }

        private void NewProject() => TestUi.NewProject(form);

        private APUNode Place(string button, float x, float y) => TestUi.Place(form, button, x, y);

        /// <summary>
        /// Clicks a menu item or button; the modal dialogs it opens get the answers in turn and
        /// are then accepted, unless the answer closed them. Returns what the dialogs said.
        /// </summary>
        private List<string> Run(string item, params Action<Form>[] answers)
        {
            // The first dialog seen gets the first answer, and so on; dialogs beyond the answers
            // given are only recorded, then accepted by Answering.
            Queue<Action<Form>> next = new Queue<Action<Form>>(answers);
            List<string> said = new List<string>();
            Answering(dialog =>
            {
                // The text is recorded before answering, since an answer may close the dialog or
                // change its fields.
                said.Add(DialogText(dialog));
                if (next.Count > 0)
                {
                    next.Dequeue()(dialog);
                }
            }, () => Get<ToolStripItem>(form, item).PerformClick());
            return said;
        }

        /// <summary>Closes a dialog with result, without its accept button.</summary>
        private static Action<Form> Say(DialogResult result) => dialog =>
        {
            // Without an accept button, Answering's follow-up click cannot replace this result.
            dialog.AcceptButton = null;
            // Setting DialogResult on a modal form closes it with that result.
            dialog.DialogResult = result;
        };

        /// <summary>Types a path into a file dialog (Mono's), which is then accepted.</summary>
        private static Action<Form> FileName(string path) => dialog =>
            AllControls(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;

        [Fact]
        public void TheSideBarStandsUprightTheUnitBarsShareARowBelowTheMenuAndTheWindowFillsTheScreen()
        {
            ToolStrip menu = Get<ToolStrip>(form, "menuBar");
            ToolStrip[] units = { Get<ToolStrip>(form, "riskUnitToolBar"), Get<ToolStrip>(form, "flowUnitToolBar"), Get<ToolStrip>(form, "waterSysToolBar") };
            ToolStrip search = Get<ToolStrip>(form, "toolStrip1");
            Assert.Equal(Orientation.Vertical, Get<ToolStrip>(form, "sideToolBar").Orientation);
            // All three unit bars share one top edge, so they sit in one row.
            Assert.All(units, bar => Assert.Equal(units[0].Top, bar.Top));
            Assert.True(units[0].Top >= menu.Bottom);
            // Left to right in the order risk, flow, water system, without overlap.
            Assert.True(units[0].Right <= units[1].Left && units[1].Right <= units[2].Left);
            Assert.True(search.Top >= units[0].Bottom && search.Bottom <= search.Parent.Height);
            // Either a maximised window or a client area equal to the screen's working area counts
            // as filling the screen.
            Assert.True(form.WindowState == FormWindowState.Maximized || form.ClientSize == Screen.FromControl(form).WorkingArea.Size);
        }

        [Fact]
        public void CompanyDataEnteredAfterSaveAsGoesWithThatProjectOnly()
        {
            string project = Path.Combine(folder, "company.sdf");
            // Saved as first, so the company data entered next belongs to this saved project.
            Run("Tsmi_BewaarAls", FileName(project));
            Run("Tsmi_CompanyData", dialog => dialog.Controls["CompanyName"].Text = "Jansen's Opslag BV");
            string shown = null;
            Action<Form> read = dialog => shown = dialog.Controls["CompanyName"].Text;

            // A new project must not show the data just entered, while reopening the saved file
            // must bring it back.
            NewProject();
            Run("Tsmi_CompanyData", read);
            Assert.NotEqual("Jansen's Opslag BV", shown);
            Run("Tsmi_OpenProject", FileName(project));
            Run("Tsmi_CompanyData", read);
            Assert.Equal("Jansen's Opslag BV", shown);
        }

        [Fact]
        public void ANewProjectAsksToSaveChangesCancelKeepsTheDiagramAndNoEmptiesIt()
        {
            Place("Tsb_Rivier", 100, 100);
            // Exactly one dialog opens, the save-changes question, whose text contains
            // GeneralForm.Info_Open.
            Assert.Contains(GeneralForm.Info_Open, Run("Tsmi_NewProject", Say(DialogResult.Cancel)).Single());
            Assert.Single(view.Document);
            // No discards the changes without saving, so the diagram empties and the title returns
            // to the bare version text.
            Run("Tsmi_NewProject", Say(DialogResult.No));
            Assert.Empty(view.Document);
            Assert.Equal(MainForm._proteusVersion, form.Text);
        }

        [Fact]
        public void AProjectSavedAsOpensAgainWithItsUnits()
        {
            string river = Place("Tsb_Rivier", 100, 100).UniqueId;
            string project = Path.Combine(folder, "saved as.sdf");
            Run("Tsmi_BewaarAls", FileName(project));
            NewProject();
            Run("Tsmi_OpenProject", FileName(project));
            // The reopened document holds exactly the one unit, with the same UniqueId, so ids
            // survive the round trip.
            Assert.Equal(new[] { river }, view.Document.OfType<APUNode>().Select(u => u.UniqueId));
            Assert.Equal("Proteus 5.3 -- " + project, form.Text);
        }

        [Fact]
        public void SaveWritesTheOpenProjectInPlaceAndTheRecentListOpensItByName()
        {
            Place("Tsb_Rivier", 100, 100);
            string project = Path.Combine(folder, "recent.sdf");
            // A project not saved before is saved through the file dialog, later ones in place.
            Run("Tsmi_Bewaar", FileName(project));
            Place("Tsb_Kanaal", 300, 100);
            // The second save goes in place: its only dialog is the Project_Saved message, with no
            // file dialog.
            Assert.Equal(new[] { TorvoVo.Resources.MainForm.Project_Saved }, Run("Tsmi_Bewaar"));
            NewProject();
            // The first entry of the recent list is the file just saved, shown by file name only.
            ToolStripItem recent = Get<ToolStripMenuItem>(form, "tsmi_Recent").DropDownItems[0];
            Assert.Equal("recent.sdf", recent.Text);
            recent.PerformClick();
            // Both units come back, so the in-place save wrote the unit added after the first
            // save.
            Assert.Equal(2, view.Document.OfType<APUNode>().Count());
        }

        [Fact]
        public void AFileThatIsNotAProjectIsRefusedAndTheDiagramStays()
        {
            Place("Tsb_Rivier", 100, 100);
            // Marked unmodified, so opening asks no save question and the file dialog is the first
            // dialog.
            form.SetCurrentDocModified(false);
            string file = Path.Combine(folder, "notes.sdf");
            File.WriteAllText(file, "not a project");
            List<string> said = Run("Tsmi_OpenProject", FileName(file));
            // The refusal is the last dialog, coming after the file dialog.
            Assert.Equal(TorvoVo.Resources.MainForm.Invalid_Project_File, said.Last());
            Assert.Single(view.Document);
            // The title stays as for a project that has no file.
            Assert.Equal(MainForm._proteusVersion, form.Text);
        }

        [Fact]
        public void SaveAsImageWritesAPictureOfTheDiagram()
        {
            Place("Tsb_Rivier", 100, 100);
            string file = Path.Combine(folder, "diagram.bmp");
            Run("Tsmi_SaveAsImage", FileName(file));
            using (Image image = Image.FromFile(file))
            {
                // More than one pixel each way, so a real picture was written and not an empty
                // image.
                Assert.True(image.Width > 1 && image.Height > 1);
            }
        }

        [Fact]
        public void WithoutAPrinterPrintSaysSoAndThePreviewShowsThePagesWithAButtonToClose()
        {
            Place("Tsb_Rivier", 100, 100);
            // With no printer, the print command shows exactly one dialog.
            Assert.Single(Run("Tsmi_Print"));
            int pages = 0;
            Run("Tsmi_PrintPreview", dialog =>
            {
                // Each preview page is a PictureBox, so one unit on the diagram gives one page.
                pages = AllControls(dialog).OfType<PictureBox>().Count();
                // The preview's only button closes it.
                AllControls(dialog).OfType<Button>().Single().PerformClick();
            });
            Assert.Equal(1, pages);
        }

        [Fact]
        public void ExitAsksToSaveChangesAndCancelKeepsTheWindowOpen()
        {
            Place("Tsb_Rivier", 100, 100);
            // Cancel on the save question stops the exit: the window stays visible and the unit is
            // kept.
            Assert.Contains(GeneralForm.Info_Open, Run("Tsmi_Exit", Say(DialogResult.Cancel)).Single());
            Assert.True(form.Visible);
            Assert.Single(view.Document);
        }

        [Fact]
        public void PanelsHiddenFromTheToolsMenuComeBackDockedTogether()
        {
            // Clicking both items hides their panels, as the next line checks for the layers
            // panel.
            Run("Tsmi_LagenOverview");
            Run("Tsmi_Legenda");
            Assert.True(Get<LagenPanelForm>(form, "lagenPanel").IsHidden);
            Run("Tsmi_DockAllePanelen");
            DockContent[] panels = { Get<LagenPanelForm>(form, "lagenPanel"), Get<LegendaPanelForm>(form, "legendaDockPanel"), Get<UnitPropertiesPanelForm>(form, "unitPropertiesPanel") };
            Assert.All(panels, panel => Assert.False(panel.IsHidden));
            // All three panels end up in the same pane, which is docked on the right.
            Assert.All(panels, panel => Assert.Same(panels[2].Pane, panel.Pane));
            Assert.Equal(DockState.DockRight, panels[2].DockState);
            // The Tools menu's opening handler sets the check marks from the panels' state, so the
            // legend item shows checked again.
            Call(form, "Tsmi_Tools_Click", null, EventArgs.Empty);
            Assert.True(Get<ToolStripMenuItem>(form, "Tsmi_Legenda").Checked);
        }

        [Fact]
        public void TheLanguageChosenFromTheMenuIsKeptForTheNextStart()
        {
            // Settings are read from a file in the test folder; Dispose deletes that file and
            // Restore goes back to the run's own.
            UserSettingHelper.Initialize(Path.Combine(folder, "UserSetting.cfg"));
            List<string> said = Run("Tsmi_Languagechoice", dialog => AllControls(dialog).OfType<RadioButton>().Single(b => b.Name == "englishButton").Checked = true);
            Assert.Equal(strings.Restart_Let_Setting_Effect, said.Last());
            // Reading the file again shows the choice was written to disk, not only held in
            // memory.
            UserSettingHelper.Initialize(Path.Combine(folder, "UserSetting.cfg"));
            Assert.Equal("en-GB", UserSettingHelper.UseLanguageName);
        }

        [Fact]
        public void HelpOpensTheHelpFileAtTheDiagramPageWithTheWindowsHelpViewer()
        {
            // A stand-in viewer on the path writes down what it is asked to open.
            string viewer = Path.Combine(folder, "hh.exe ");
            string asked = Path.Combine(folder, "asked.txt");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > '" + asked + "'\n");
            // The script must be executable before it can be run from the path.
            System.Diagnostics.Process.Start("chmod", "+x '" + viewer + "'").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The test folder goes first on PATH, so its script is found before any other program
            // of that name.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                foreach (string item in new[] { "Tsmi_Help1", "Tsb_Help" })
                {
                    File.Delete(asked);
                    Run(item);
                    // The viewer runs as a separate process, so the test waits up to ten seconds
                    // for its output.
                    Assert.True(SpinWait.SpinUntil(() => File.Exists(asked) && new FileInfo(asked).Length > 0, 10000));
                    Assert.Equal(Path.Combine(Application.StartupPath, "Help.chm") + "::/GraphView.htm", File.ReadAllText(asked).Trim());
                }
                // The help file beside the program is compiled HTML Help whose directory names the page.
                string chm = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help.chm")));
                // ITSF is the signature at the start of a compiled HTML Help file.
                Assert.StartsWith("ITSF", chm);
                Assert.Contains("/GraphView.htm", chm);
            }
            finally
            {
                // PATH is restored even when an assertion fails, since later tests share the
                // process.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void TheHelpMenuShowsTheDisclaimerAndTheAboutBox()
        {
            Form shown = null;
            // Only the dialog is captured; Answering then accepts it.
            Run("Tsmi_Disclaimer", dialog => shown = dialog);
            Assert.IsType<Disclaimer>(shown);
            // The about box is the only dialog, and its text includes the version.
            Assert.Contains(MainForm._proteusVersion, Run("Tsmi_About").Single());
        }

        [Fact]
        public void EachFileButtonOpensWhatItsMenuItemOpens()
        {
            Place("Tsb_Rivier", 100, 100);
            // Each toolbar button is paired with the menu item it must match.
            string[][] pairs = { new[] { "Tsb_New", "Tsmi_NewProject" }, new[] { "Tsb_Open", "Tsmi_OpenProject" }, new[] { "Tsb_Save", "Tsmi_Bewaar" }, new[] { "Tsb_SaveAs", "Tsmi_BewaarAls" }, new[] { "Tsb_Print", "Tsmi_Print" } };
            foreach (string[] pair in pairs)
            {
                // Cancel answers the first dialog of each command, so none of them goes through
                // and the unit stays.
                List<string>[] said = pair.Select(item => Run(item, Say(DialogResult.Cancel))).ToArray();
                Assert.NotEmpty(said[0]);
                // The same dialog texts in the same order show that the button runs the menu
                // item's command.
                Assert.Equal(said[1], said[0]);
            }
            Assert.Single(view.Document);
        }
    }
}

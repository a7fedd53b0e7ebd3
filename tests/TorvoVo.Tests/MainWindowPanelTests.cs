/*
 * Tests the main window's dock panels and search box, building a new MainForm per test and calling
 * private members such as LoadDockPanel and the closing handler by reflection. The layout file
 * lies in the user's app folder, named by the config key ProteusLayoutFileName. The constructor
 * moves any existing layout file to .bak, and Dispose deletes the test's file and moves the backup
 * back, so each test starts with no layout file. The first test writes a layout while closing one
 * form and reads it in a second form, so the order inside that test matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomSearchTextbox;
using TorvoVo.Forms;
using TorvoVo.Utils;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TorvoVo.Tests
{
    /// <summary>
    /// MainForm's dock panels (LoadDockPanel, the layout saved on closing) and its search box.
    /// The user's own layout file is put aside for each test and put back afterwards.
    /// </summary>
    public class MainWindowPanelTests : IDisposable
    {
        private readonly string layout;

        public MainWindowPanelTests()
        {
            TestProgram.Start();
            layout = CommonPath.GetUserAppPath(AppConfigHelper.GetValue("ProteusLayoutFileName"));
            // The folder may not exist on a fresh run, and the move and later writes need it.
            Directory.CreateDirectory(Path.GetDirectoryName(layout));
            if (File.Exists(layout))
            {
                // Moved rather than deleted, so Dispose can put the user's file back.
                File.Move(layout, layout + ".bak");
            }
        }

        public void Dispose()
        {
            TestProgram.Restore();
            // Deleted first, since File.Move fails when the target already exists.
            File.Delete(layout);
            if (File.Exists(layout + ".bak"))
            {
                File.Move(layout + ".bak", layout);
            }
        }

        [Fact]
        public void PanelsExistAfterLoadAndTheLayoutSavedOnClosingIsReadBack()
        {
            using (MainForm form = new MainForm())
            {
                Call(form, "LoadDockPanel");
                DockPanel dock = Get<DockPanel>(form, "DP_MainPanel");
                // Four dock contents, including the three panels checked below.
                Assert.Equal(4, dock.Contents.Count);
                Assert.Equal(DockState.Document, Get<DiagramViewPanelForm>(form, "viewPanel").DockState);
                Assert.Equal(DockState.DockRight, Get<LagenPanelForm>(form, "lagenPanel").DockState);
                Assert.Equal(DockState.DockRight, Get<UnitPropertiesPanelForm>(form, "unitPropertiesPanel").DockState);
                // The View menu hides the legend; closing (answered "No" to saving) writes the layout.
                Get<ToolStripMenuItem>(form, "Tsmi_Legenda").Checked = false;
                // The closing handler asks whether to save; this timer answers No to every modal
                // form, so the call can return.
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.No);
                answer.Start();
                // Only the handler runs, with a user-closing reason; the form itself is not
                // closed, and the handler writes the layout.
                Call(form, "MainForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
                answer.Stop();
            }
            using (MainForm form = new MainForm())
            {
                Call(form, "LoadDockPanel");
                Assert.Equal(4, Get<DockPanel>(form, "DP_MainPanel").Contents.Count);
                LegendaPanelForm legenda = Get<LegendaPanelForm>(form, "legendaDockPanel");
                // The legend hidden before closing is hidden again, so the layout file carried
                // that state.
                Assert.True(legenda.IsHidden);
                // Opening the menu puts its check marks right; checking the legend shows it again.
                Call(form, "Tsmi_Tools_Click", null, EventArgs.Empty);
                Get<ToolStripMenuItem>(form, "Tsmi_Legenda").Checked = true;
                Assert.False(legenda.IsHidden);
            }
        }

        [Fact]
        public void AnUnreadableLayoutFileGivesTheDefaultPanels()
        {
            // A truncated XML document that cannot be parsed.
            File.WriteAllText(layout, "<?xml version=\"1.0\"?><DockPanel");
            using (MainForm form = new MainForm())
            {
                Call(form, "LoadDockPanel");
                Assert.Equal(4, Get<DockPanel>(form, "DP_MainPanel").Contents.Count);
                // The defaults are used instead, with the legend docked on the right.
                Assert.Equal(DockState.DockRight, Get<LegendaPanelForm>(form, "legendaDockPanel").DockState);
            }
        }

        [Fact]
        public void TypingListsTheUnitsContainingTheTextAndSelectsTheUnitTypedInFull()
        {
            using (MainForm form = new MainForm())
            {
                Call(form, "LoadDockPanel");
                CustomSearchTextBox box = Get<CustomSearchTextBox>(form, "SearchTextBox");
                box.Items.AddRange(new object[] { "Tank A, opslag, 1", "Put, put, 2" });
                // Upper-case text still lists the item containing it, so the match ignores case.
                box.Text = "TANK";
                // The drop-down is a ListBox added directly to the form.
                ListBox dropDown = form.Controls.OfType<ListBox>().Single();
                Assert.Equal(new object[] { "Tank A, opslag, 1" }, dropDown.Items.Cast<object>());
                // A partial match lists items but selects none.
                Assert.Null(box.SelectedItem);
                // Text equal to an item apart from case selects that item.
                box.Text = "put, PUT, 2";
                Assert.Equal("Put, put, 2", box.SelectedItem);
            }
        }

        private static T Get<T>(object target, string field)
        {
            // Reads a private instance field by name; a wrong name gives a null FieldInfo and so
            // an exception.
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}

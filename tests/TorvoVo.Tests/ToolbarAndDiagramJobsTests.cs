/*
 * Drives the shared main window the way a user would: it clicks toolbar buttons and the diagram,
 * drags between ports, opens context menus, edits labels and the properties panel, and types into
 * the search box. It then checks the resulting diagram objects, dialog texts and the rows of the
 * current-units register. Each test begins and ends with NewProject on the same form, so units
 * from one test never reach another. The helpers imported from TestUi (Click, Drag, Key, Mouse,
 * Answering, Type, Choose, Get, Call) carry out the low-level input, and Answering receives
 * whatever dialog the given action opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomSearchTextbox;
using Northwoods.Go;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The unit toolbars and the diagram of the main window as the program makes it: units placed
    /// with a toolbar button and a click on the diagram, linked, edited through their menu, their
    /// inside, the properties panel and their label, found with the search box and through the
    /// errors of a refused calculation. Each test starts a new project.
    /// </summary>
    public class ToolbarAndDiagramJobsTests : IDisposable
    {
        /// <summary>
        /// One main window from TestProgram serves every test, so its state only resets through
        /// NewProject.
        /// </summary>
        private readonly MainForm form;
        private readonly GraphView view;

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test; the
        /// diagram control is then looked up by its field name.
        /// </summary>
        public ToolbarAndDiagramJobsTests()
        {
            form = TestProgram.MainForm;
            NewProject(form);
            view = Get<GraphView>(form, "myView");
        }

        /// <summary>
        /// Resets again after the test so the register and diagram are empty for whatever runs next
        /// on the shared form.
        /// </summary>
        public void Dispose()
        {
            NewProject(form);
        }

        private APUNode Place(string button, float x, float y) => TestUi.Place(form, button, x, y);

        /// <summary>
        /// Looked up again on every access, so each read sees the panel's current selection.
        /// </summary>
        private ProteusPropertyBrowser Panel => Get<ProteusPropertyBrowser>(form, "myUnitProperties");

        /// <summary>Runs the calculate button; returns the text of the message that refuses the calculation.</summary>
        private string CalculateRefused()
        {
            // Stays null if the calculate click shows no dialog.
            string message = null;
            Answering(dialog => message = DialogText(dialog), () => Get<ToolStripButton>(form, "Tsb_Calculate").PerformClick());
            return message;
        }

        [Fact]
        public void EveryUnitButtonPlacesItsKindWithIconLabelAndPortsUnderANewRegisteredName()
        {
            // Collects the buttons of the three toolbars in order; their count sets how many units
            // the loop below places.
            List<ToolStripButton> buttons = new[] { "riskUnitToolBar", "flowUnitToolBar", "waterSysToolBar" }
                .SelectMany(bar => Get<ToolStrip>(form, bar).Items.OfType<ToolStripButton>()).ToList();
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].PerformClick();
                // Lays units on a grid six wide, 100 apart: button 7 lands at (160, 160) and the
                // 23rd (i = 22) at (460, 360).
                Click(view, new PointF(60 + 100 * (i % 6), 60 + 100 * (i / 6)));
            }
            // A click with no button chosen places nothing.
            Click(view, new PointF(660, 60));

            List<APUNode> units = view.Document.OfType<APUNode>().ToList();
            // Twenty-three units of twenty-three distinct types means each button placed exactly
            // one unit and no two buttons share a kind.
            Assert.Equal(23, units.Count);
            Assert.Equal(23, units.Select(u => u.GetType()).Distinct().Count());
            Assert.All(units, u =>
            {
                Assert.NotNull(u.Image.Image);
                Assert.Equal(u.UniqueId, u.BottomLabel.Text);
                // Water systems only take links in, risk units only send them on.
                Assert.Equal(u is WaterSystemUnitNode, u.GetRightPort(0) == null);
                Assert.Equal(u is IRiskUnitNode, u.LeftPortsCount == 0);
            });
            // Each has a name of its own, kept in the register the duplicate-name check reads.
            Assert.Equal(units.Select(u => u.UniqueId).OrderBy(id => id),
                SqlCeHelper.GetDataCurrentUnits().Select("ParentUniqueID = ''").Select(r => (string)r["UniqueID"]).OrderBy(id => id));
        }

        [Fact]
        public void APlacementUndoneLeavesNoNameBehindForTheUnitPlacedNext()
        {
            Place("Tsb_Rivier", 100, 100);
            Key(view, Keys.Control | Keys.Z);
            Assert.Empty(view.Document);
            APUNode river = Place("Tsb_Rivier", 100, 100);
            // Reads every register row, not just top-level ones, so a row left by the undone river
            // would make this fail.
            Assert.Equal(new[] { river.UniqueId }, SqlCeHelper.GetDataCurrentUnits().Rows.Cast<DataRow>().Select(r => (string)r["UniqueID"]));
        }

        [Fact]
        public void AnEditedLabelRenamesItsUnitAndANameUsedTwiceIsRefused()
        {
            APUNode river = Place("Tsb_Rivier", 100, 100);
            APUNode canal = Place("Tsb_Kanaal", 250, 100);
            string message = null;
            // Another unit's name is refused at once and the label is put back.
            Answering(dialog => message = DialogText(dialog), () => EditLabel(canal, river.data.naam.propertyValue));
            // The expected message carries the name and then the river's id joined to that name
            // with a colon.
            Assert.Equal(string.Format(strings.DuplicatedNodeName, river.data.naam.propertyValue, river.UniqueId + ":" + river.data.naam.propertyValue), message);
            Assert.Equal(canal.UniqueId, canal.BottomLabel.Text);

            // The label is the unit's short name: taking the river's, the calculation finds it twice.
            EditLabel(canal, river.UniqueId);
            Assert.Equal(river.UniqueId, canal.UniqueId);
            Assert.Contains(string.Format(strings.DuplicatedNodeName, river.UniqueId, river.UniqueId), CalculateRefused());
        }

        private void EditLabel(APUNode unit, string text)
        {
            // A double click (click count 2) on the bottom label opens the in-place editor; Single
            // fails unless exactly one TextBox appears.
            Mouse(view, "OnMouseDoubleClick", unit.BottomLabel.Center, MouseButtons.Left, 2);
            TextBox box = view.Controls.OfType<TextBox>().Single();
            box.Text = text;
            // Enter commits the typed text.
            Key(box, Keys.Enter);
        }

        [Fact]
        public void ALinkDrawnFromAnInputPortRunsIntoItAndTwoInputPortsAreNotLinked()
        {
            APUNode pipe = Place("Tsb_Leiding", 100, 100);
            APUNode river = Place("Tsb_Rivier", 300, 100);
            APUNode canal = Place("Tsb_Kanaal", 300, 250);
            // The river and the canal each have one port and both are inputs, so this drag must
            // create no link.
            Drag(view, river.Ports.Single().GoObject.Center, canal.Ports.Single().GoObject.Center);
            Assert.Empty(view.Document.OfType<IGoLink>());

            // The drag starts at the river's input, yet the link must run from the pipe's right
            // port into the river.
            Drag(view, river.Ports.Single().GoObject.Center, pipe.GetRightPort(0).Center);
            IGoLink link = view.Document.OfType<IGoLink>().Single();
            Assert.Same(pipe.GetRightPort(0), link.FromPort);
            Assert.Same(river, link.ToNode);
        }

        [Fact]
        public void TheUnitMenuShowsAndClearsPathsCalculatesThePathCopiesAndGroups()
        {
            APUNode pipe = Place("Tsb_Leiding", 100, 100);
            APUNode river = Place("Tsb_Rivier", 300, 100);
            Drag(view, pipe.GetRightPort(0).Center, river.Ports.Single().GoObject.Center);
            GoLabeledLink link = view.Document.OfType<GoLabeledLink>().Single();

            // Clicks the unit before opening its menu, as a user would.
            Click(view, pipe.Location);
            Menu(pipe, strings.NodeContexMenuPathfromhere);
            Assert.True(link.Highlight);
            Menu(pipe, strings.NodeContexMenuclear);
            Assert.False(link.Highlight);
            Click(view, river.Location);
            Menu(river, strings.NodeContexMenuPathtohere);
            Assert.True(link.Highlight);

            // The path's units are selected and checked: the incomplete ones are refused.
            string message = null;
            Answering(dialog => message = DialogText(dialog), () => Menu(river, strings.CalculateHighlightPath));
            // Sorting by Left puts the pipe (x 100) ahead of the river (x 300).
            Assert.Equal(new GoObject[] { pipe, river }, view.Selection.OrderBy(o => o.Left));
            Assert.Contains(CalculationMSG.Calculation_Cancelled, message);

            // A copy is pasted (as the background menu's paste does) as a unit with a name of its own.
            Click(view, river.Location);
            Menu(river, TorvoVo.Resources.MainForm.Tsmi_Copy_Text);
            // Called directly with a null sender, standing in for the background menu's paste.
            view.Paste_Command(null, EventArgs.Empty);
            Assert.Equal(2, view.Document.OfType<RivierNode>().Select(r => r.UniqueId).Distinct().Count());

            // Three units with a water system among them: the selection is calculated, and refused.
            Key(view, Keys.Control | Keys.A);
            message = null;
            Answering(dialog => message = DialogText(dialog), () => Menu(river, strings.CalculateSelectedNodes));
            Assert.Contains(CalculationMSG.Calculation_Cancelled, message);

            Menu(river, TorvoVo.Resources.MainForm.Tsmi_Groepeer_Text);
            TreeSubGraph group = view.Document.OfType<TreeSubGraph>().Single();
            // All three selected units must end up inside the one group.
            Assert.Equal(3, group.OfType<APUNode>().Count());
            Menu(group, TorvoVo.Resources.MainForm.Tsmi_Ongroepeer_Text);
            Assert.Empty(view.Document.OfType<TreeSubGraph>());
            Assert.Equal(3, view.Document.OfType<APUNode>().Count());
        }

        /// <summary>Opens the object's context menu and clicks the item with this text.</summary>
        private void Menu(GoObject obj, string item)
        {
            // The menu is disposed on leaving the using block, even when no item matches.
            using (GoContextMenu menu = obj.GetContextMenu(view))
            {
                menu.Show(view, Point.Empty);
                // Single throws unless exactly one item has this exact text.
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
                menu.Close();
            }
        }

        [Fact]
        public void ADoubleClickedContainerUnitKeepsTheInnerUnitEditedOnOkButNotOnCancel()
        {
            float y = 100;
            foreach (string button in new[] { "Tsb_Bulkopslag", "Tsb_StukgoedOpslag", "Tsb_ProductieUnit" })
            {
                // y is increased before use, so the units sit at y 200, 300 and 400.
                APUNode unit = Place(button, 100, y += 100);
                ToolStripItemCollection buttons = null;
                // Runs the editor dialog twice per unit: OK with "Binnen", then Cancel with "Weg".
                foreach (bool ok in new[] { true, false })
                {
                    Answering(dialog =>
                    {
                        // Kept outside the handler so the width check after the loop sees the
                        // items of the last dialog.
                        buttons = AllControls(dialog).OfType<ToolStrip>().Single().Items;
                        buttons[0].PerformClick();
                        ProteusPropertyBrowser browser = AllControls(dialog).OfType<ProteusPropertyBrowser>().Single();
                        Type(((APUData)browser.SelectedObject).getDataGridViewByName(browser.myGrids, "Omschrijving"), ok ? "Binnen" : "Weg");
                        AllControls(dialog).OfType<Button>().Single(b => b.Text == (ok ? GeneralForm.Btn_OK : GeneralForm.Btn_Cancle)).PerformClick();
                    }, () => Mouse(view, "OnMouseDoubleClick", unit.Location, MouseButtons.Left, 2));
                }
                // Each unit button is wide enough for its image and its whole text.
                Assert.All(buttons.Cast<ToolStripItem>(), b => Assert.True(b.Width >= b.Image.Width + TextRenderer.MeasureText(b.Text, b.Font).Width, b.Text));
                // Single fails if the cancelled run left a second inner unit; the description must
                // still read "Binnen".
                APUNode inner = GraphDoc.ToGraphDoc(unit).OfType<APUNode>().Single();
                Assert.Equal("Binnen", inner.data.omschrijving.propertyValue);
                // The inner unit's register row must name its container as parent.
                Assert.Equal(unit.UniqueId, SqlCeHelper.GetDataCurrentUnits().Select($"UniqueID = '{inner.UniqueId}'").Single()["ParentUniqueID"]);
            }
        }

        [Fact]
        public void TheClickedUnitsPropertiesAreEditedInThePanel()
        {
            APUNode ditch = Place("Tsb_Sloot", 100, 100);
            APUNode river = Place("Tsb_Rivier", 300, 100);
            Click(view, ditch.Location);
            Assert.Same(ditch.data, Panel.SelectedObject);
            DataGridView length = ditch.data.getDataGridViewByName(Panel.myGrids, "Lengte");
            // The unit column is set to km before typing, so typing 2 must store 2000.
            Choose(length, 1, LengthUnitEnum.km);
            Assert.True(Type(length, "2"));
            Assert.Equal(2000, ((SlootData)ditch.data).lengte.ToDouble(), 6);

            string message = null;
            Answering(dialog => message = DialogText(dialog),
                () => Assert.False(Type(ditch.data.getDataGridViewByName(Panel.myGrids, "Breedte"), "drie")));
            Assert.Contains(GeneralForm.MSG_InvalidInput, message);
            // After the rejected input the width still reads "3".
            Assert.Equal("3", ((SlootData)ditch.data).breedte.propertyValue);

            Click(view, river.Location);
            // Choosing "Ja" in column 2 must be stored as the text of TTrueFalse.True.
            Choose(river.data.getDataGridViewByName(Panel.myGrids, "Haven aanwezig"), 2, "Ja");
            Assert.Equal(TTrueFalse.True.ToString(), ((RivierData)river.data).haven.propertyValue);
        }

        [Fact]
        public void TypingInTheSearchBoxListsTheMatchingUnitsAndTheOneChosenIsShownInSight()
        {
            // The search zooms in from the scale the view has, which earlier tests (opening a
            // project fits it to the diagram) may have left; it starts at the normal size.
            view.ZoomNormal();
            Place("Tsb_Rivier", 100, 100);
            // Placed far from the origin so it is out of sight at normal zoom until the search
            // brings it into view.
            APUNode canal = Place("Tsb_Kanaal", 1500, 1200);
            CustomSearchTextBox box = Get<CustomSearchTextBox>(form, "SearchTextBox");
            // Setting Text opens the drop-down; only the canal matches "kan".
            box.Text = "kan";
            ListBox dropDown = form.Controls.OfType<ListBox>().Single();
            // Each entry joins name, description and id with ", ".
            Assert.Equal(new object[] { canal.data.GetNaam() + ", " + canal.data.GetOmschrijving() + ", " + canal.UniqueId }, dropDown.Items.Cast<object>());

            // Calls ChooseAt by reflection for the first entry, as choosing it in the list would.
            Call(box, "ChooseAt", 0);
            Assert.Same(canal, Panel.SelectedNode);
            // The visible document area: the view's size divided by DocScale, starting at
            // DocPosition.
            RectangleF seen = new RectangleF(view.DocPosition, new SizeF(view.Width / view.DocScale, view.Height / view.DocScale));
            Assert.True(seen.Contains(canal.Location));
            // Clears the box so the drop-down does not stay open into later tests.
            box.Text = "";
        }

        [Fact]
        public void ADoubleClickedErrorRowOfARefusedCalculationSelectsItsUnit()
        {
            APUNode pipe = Place("Tsb_Leiding", 100, 100);
            APUNode river = Place("Tsb_Rivier", 300, 100);
            // Unlinked pipe and river are refused, which fills the error table and shows the lower
            // panel of the split container.
            CalculateRefused();
            DataGridView table = Get<DataGridView>(form, "ErrorListTable");
            Assert.False(Get<SplitContainer>(form, "splitContainer").Panel2Collapsed);

            // Selecting the river first means the selection only moves to the pipe through the
            // double click on its error row.
            Click(view, river.Location);
            // The row index is taken from Calculation.ErrorList; the next line checks that the
            // table shows the same row at that index.
            int row = Calculation.ErrorList.ToList().FindIndex(error => error.Unit == pipe);
            Assert.Equal(pipe.UniqueId, table.Rows[row].Cells["Unit"].FormattedValue);
            // OnCellDoubleClick is protected, so it is invoked by reflection on column 1 of the
            // pipe's row.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(table, new object[] { new DataGridViewCellEventArgs(1, row) });
            Assert.Same(pipe, view.Selection.Primary);
            Assert.Same(pipe.data, Panel.SelectedObject);
        }
    }
}

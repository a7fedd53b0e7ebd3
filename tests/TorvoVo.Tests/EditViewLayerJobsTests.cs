/*
 * Drives the test program's main window through its menu items, toolbar buttons and private event
 * handlers, with mouse clicks and drags on its diagram view, and checks the resulting document,
 * selection, layers and view settings. The constructor starts a new project and looks up the view
 * by its control name. Dispose resets the grid, snapping, default-value indication and zoom, then
 * starts a new project again, so nothing one test switches carries into the next. Dialogs the
 * program opens are answered through Answering, which takes a handler for the dialog and the
 * action that opens it. Place, Drag, Click, Get and Call come from TestUi.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.nodes;
using TorvoVo.Resources;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The Edit, View and Layers menus of the main window as the program makes it, and its layers
    /// and legend panels. Each test starts a new project; settings of the view a test switches
    /// are switched back.
    /// </summary>
    public class EditViewLayerJobsTests : IDisposable
    {
        /// <summary>
        /// A single window shared through TestProgram, not a new one per test.
        /// </summary>
        private readonly MainForm form;
        private readonly GraphView view;

        public EditViewLayerJobsTests()
        {
            form = TestProgram.MainForm;
            NewProject(form);
            view = Get<GraphView>(form, "myView");
        }

        public void Dispose()
        {
            // xUnit calls Dispose after every test. These are the view settings the tests below
            // switch on or change.
            view.GridStyle = GoViewGridStyle.None;
            view.GridSnapDrag = GoViewSnapStyle.None;
            view.showDefaultValuesIndication = true;
            view.ZoomNormal();
            NewProject(form);
        }

        /// <summary>Clicks a menu item or a toolbar button of the main window.</summary>
        private void Menu(string item)
        {
            // PerformClick runs the item's Click handler as a user's click would.
            Get<ToolStripItem>(form, item).PerformClick();
        }

        /// <summary>Opens the Layers menu, which offers its items as the selection allows, and clicks one.</summary>
        private void LayersMenu(string item)
        {
            // The menu itself is never opened. Calling its private opening handler with a null
            // sender first lets it set up the Layers items from the current selection, as opening
            // would.
            Call(form, "Tsmi_Lay_DropDownOpening", null, EventArgs.Empty);
            Menu(item);
        }

        /// <summary>A pipeline linked into a river, as a user places and links them.</summary>
        private GoLabeledLink PipeIntoRiver(out APUNode pipe, out APUNode river)
        {
            pipe = Place(form, "Tsb_Leiding", 100, 100);
            river = Place(form, "Tsb_Rivier", 300, 100);
            Drag(view, pipe.GetRightPort(0).Center, river.Ports.Single().GoObject.Center);
            // The link made by the drag is the document's only GoLabeledLink.
            return view.Document.OfType<GoLabeledLink>().Single();
        }

        [Fact]
        public void TheEditMenuAndButtonsCopyPasteCutAndDeleteAndEachStepIsUndoneAndRedone()
        {
            PipeIntoRiver(out APUNode pipe, out _);
            // A click on the pipeline's location selects the pipeline alone.
            Click(view, pipe.Location);
            Menu("Tsmi_Copy");
            Menu("Tsmi_Paste");
            LeidingNode copy = view.Document.OfType<LeidingNode>().Single(p => p != pipe);
            Assert.NotEqual(pipe.UniqueId, copy.UniqueId);
            // The pasted copy gets its own UniqueId and lands 20 units to the right of the
            // original.
            Assert.Equal(pipe.Location.X + 20, copy.Location.X, 1);

            Menu("Tsmi_Undo");
            Assert.Single(view.Document.OfType<LeidingNode>());
            Menu("Tsmi_Redo");
            Assert.Equal(2, view.Document.OfType<LeidingNode>().Count());

            // Everything cut with the button and pasted back: the link joins the pasted units.
            Menu("Tsmi_SelectAll");
            // Four items are selected: the pipeline, the river, their link and the pasted copy.
            Assert.Equal(4, view.Selection.Count);
            Menu("Tsb_Cut");
            Assert.Empty(view.Document);
            Menu("Tsb_Paste");
            Assert.Equal(2, view.Document.OfType<LeidingNode>().Count());
            // After pasting, the single link still ends at a river, so the link came back joined
            // to the pasted units.
            Assert.IsType<RivierNode>(view.Document.OfType<IGoLink>().Single().ToNode);

            Menu("Tsmi_Delete");
            Assert.Empty(view.Document);
            Menu("Tsmi_Undo");
            // Undoing the delete restores all four items.
            Assert.Equal(4, view.Document.Count);
        }

        [Fact]
        public void TheChosenBackgroundIsSwitchedOffAndOnAndRemovedAndAFileWithoutAnImageShowsNone()
        {
            // Mono's file dialog can hang when it is closed while it still makes thumbnails of the
            // images it lists: it opens in the user's folder, which holds none, and the image's
            // path is typed.
            string file = Path.Combine(TestProgram.Files, "achtergrond.jpg");
            Get<OpenFileDialog>(form, "openFileDialog1").InitialDirectory = TestProgram.UserFolder;
            try
            {
                using (Bitmap bitmap = new Bitmap(60, 40))
                {
                    // A 60 by 40 JPEG is written, so the background's size can be checked against
                    // it.
                    bitmap.Save(file, ImageFormat.Jpeg);
                }
                ChooseBackground(file);
                GoImage background = (GoImage)view.BackgroundLayer.Single();
                Assert.Equal(new SizeF(60, 40), background.Size);
                Menu("Tsmi_Uit");
                Assert.Empty(view.BackgroundLayer);
                Menu("Tsmi_Aan");
                // Switching the background off and on brings back the same GoImage, not a newly
                // loaded one.
                Assert.Same(background, view.BackgroundLayer.Single());
                Menu("Tsmi_removeBackground");
                Assert.Empty(view.BackgroundLayer);

                // A .jpg holding only text still gives a background object, but one with no image.
                File.WriteAllText(file, "geen afbeelding");
                ChooseBackground(file);
                Assert.Null(((GoImage)view.BackgroundLayer.Single()).Image);
            }
            finally
            {
                // Removing the background here, even on failure, leaves none behind for later
                // tests.
                Menu("Tsmi_removeBackground");
                File.Delete(file);
            }
        }

        /// <summary>View, Choose background, and the file typed into the open dialog.</summary>
        private void ChooseBackground(string file)
        {
            // The exact type check skips ComboBox subclasses. Of the plain ones, the single
            // DropDown-style box is the editable file name field, and the path is typed into it.
            Answering(dialog => AllControls(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file,
                () => Menu("Tsmi_KiesAchtergrond"));
        }

        [Fact]
        public void GridSnapLabelsAndTheNameUnderTheUnitsAreSwitchedFromTheViewMenu()
        {
            APUNode river = Place(form, "Tsb_Rivier", 100, 100);
            ToolStripMenuItem grid = Get<ToolStripMenuItem>(form, "Tsmi_GridAan");
            // The View menu's opening handler sets the check marks from the view's current state.
            Call(form, "Tsmi_View_DropDownOpening", null, EventArgs.Empty);
            Menu("Tsmi_GridAan");
            Assert.Equal(GoViewGridStyle.Line, view.GridStyle);
            // Switched off and on again in the diagram's own menu, the grid shows as it is in the View menu.
            view.GridStyleOn(null, EventArgs.Empty);
            Call(form, "Tsmi_View_DropDownOpening", null, EventArgs.Empty);
            Assert.False(grid.Checked);
            view.GridStyleOn(null, EventArgs.Empty);
            Call(form, "Tsmi_View_DropDownOpening", null, EventArgs.Empty);
            Assert.True(grid.Checked);
            Menu("Tsmi_ToggleSnap");
            // With snapping on, a drag of 33 across and 47 down does not stop at the raw end
            // point: the river lands on the snapped point (140, 140).
            Drag(view, river.Location, new PointF(river.Location.X + 33, river.Location.Y + 47));
            Assert.Equal(new PointF(140, 140), river.Location);

            Menu("tsmi_ShowLabel");
            Assert.False(river.BottomLabel.Visible);
            Menu("tsmi_ShowLabel");
            Assert.True(river.BottomLabel.Visible);

            // The name under the units goes from the short name to the name and back.
            Menu("Tsmi_ToggleName");
            // The first toggle shows the name property and the second goes back to the UniqueId.
            Assert.Equal(river.data.naam.propertyValue, river.BottomLabel.Text);
            Menu("Tsmi_ToggleName");
            Assert.Equal(river.UniqueId, river.BottomLabel.Text);
        }

        [Fact]
        public void ZoomingShowsItsScaleFittingBringsAllInSightTheOverviewShowsItAndUnitsMoveApartAndTogether()
        {
            APUNode river = Place(form, "Tsb_Rivier", 100, 100);
            // A unit placed far away at (1500, 1200) makes fitting bring a distant unit into
            // sight.
            Place(form, "Tsb_Kanaal", 1500, 1200);
            Menu("Tsmi_ZoomIn");
            Assert.Equal("111%", Get<ToolStripItem>(form, "L_Zoom").Text);
            Menu("Tsmi_ZoomUit");
            Menu("Tsmi_ZoomUit");
            Assert.Equal(0.9f, view.DocScale, 3);
            Menu("Tsmi_ZoomNormaal");
            Assert.Equal(1f, view.DocScale);
            Menu("Tsmi_ZoomPassend");
            // The visible document area starts at DocPosition and spans the view's size divided by
            // the scale. For example, a width of 600 at scale 0.5 covers 1200 document units.
            RectangleF seen = new RectangleF(view.DocPosition, new SizeF(view.Width / view.DocScale, view.Height / view.DocScale));
            Assert.All(view.Document.OfType<APUNode>(), unit => Assert.True(seen.Contains(unit.Bounds)));

            Menu("Tsmi_Overview");
            Assert.Same(view.Document, Get<GoOverview>(form, "myOverview").Document);
            Form window = Get<Form>(form, "myOverviewForm");
            Assert.True(window.Visible);
            window.Close();
            // After the window closes, Get finds no overview form any more.
            Assert.Null(Get<Form>(form, "myOverviewForm"));

            PointF before = river.Position;
            Menu("Tsmi_ExpandNodes");
            // Expanding multiplies positions by 1.2 from the origin, so an X of 100 becomes 120.
            // Collapsing brings the river back to its former Y.
            Assert.Equal(before.X * 1.2f, river.Position.X, 2);
            Menu("Tsmi_CollapseNodes");
            Assert.Equal(before.Y, river.Position.Y, 2);
        }

        [Fact]
        public void IncompleteUnitsBlinkWhileTheIndicatorIsOn()
        {
            PipeIntoRiver(out APUNode pipe, out _);
            float width = pipe.Image.Width;
            // Ticks alternate: the first widens the pipeline's image by 5, and the second restores
            // the width.
            Call(form, "twinkerTimer_Tick", null, EventArgs.Empty);
            Assert.Equal(width + 5, pipe.Image.Width);
            Call(form, "twinkerTimer_Tick", null, EventArgs.Empty);
            Assert.Equal(width, pipe.Image.Width);

            Menu("Tsmi_ToggleOnvolledigeUnitsIndicator");
            // With the indicator switched off, a tick leaves the width unchanged.
            Call(form, "twinkerTimer_Tick", null, EventArgs.Empty);
            Assert.Equal(width, pipe.Image.Width);
        }

        [Fact]
        public void TheViewMenuHighlightsThePathFromAndToTheSelectedUnitAndAsksForAUnitFirst()
        {
            GoLabeledLink link = PipeIntoRiver(out APUNode pipe, out APUNode river);
            // With the river selected, the forward path highlights nothing, while the backward
            // path reaches the link. With the pipeline selected, the forward path includes the
            // link.
            Click(view, river.Location);
            Menu("Tsmi_ToonVoorwaartsPad");
            Assert.False(link.Highlight);
            Menu("Tsmi_ToonAchterwaartsPas");
            Assert.True(link.Highlight);
            Click(view, pipe.Location);
            Menu("Tsmi_ToonVoorwaartsPad");
            Assert.True(link.Highlight);

            // A click on empty space clears the selection, so asking for a path shows the warning
            // and highlights nothing.
            Click(view, new PointF(500, 400));
            string message = null;
            Answering(dialog => message = DialogText(dialog), () => Menu("Tsmi_ToonVoorwaartsPad"));
            Assert.Equal(GeneralForm.Wrn_Show_Path, message);
            Assert.False(link.Highlight);
        }

        /// <summary>Layers, New layer, answered with the name; returns the texts of the dialogs shown.</summary>
        private string[] NewLayer(string name)
        {
            List<string> texts = new List<string>();
            Answering(dialog =>
            {
                // Only the naming dialog has a text box. Other dialogs, such as the message that a
                // layer already exists, only have their text recorded.
                TextBox box = AllControls(dialog).OfType<TextBox>().SingleOrDefault();
                if (box != null)
                {
                    // OK is offered only once a name is typed.
                    texts.Add(((Button)dialog.AcceptButton).Enabled.ToString());
                    box.Text = name;
                }
                texts.Add(DialogText(dialog));
            }, () => Menu("Tsmi_NieuweLaag"));
            return texts.ToArray();
        }

        [Fact]
        public void ANewLayerTakesTheUnitsPlacedNextAndGoesWithThemWhenRemovedUntilUndone()
        {
            CheckedListBox lagen = Get<CheckedListBox>(form, "myLagen");
            // The list's first item, present before any new layer, is kept to compare against
            // after undo.
            object first = lagen.Items[0];
            APUNode river = Place(form, "Tsb_Rivier", 100, 100);
            Assert.Equal(bool.FalseString, NewLayer("Laag A")[0]);
            Assert.Equal("Laag A", lagen.SelectedItem);
            APUNode canal = Place(form, "Tsb_Kanaal", 300, 100);
            // A unit placed after a layer is created goes onto that layer, which is now selected
            // in the panel.
            Assert.Equal("Laag A", canal.Layer.Identifier);

            // Adding the same name again shows the layer-exists message and adds no item.
            Assert.Contains(string.Format(TorvoVo.Resources.MainForm.Layer_Exists, "Laag A"), NewLayer("Laag A"));
            Assert.Equal(2, lagen.Items.Count);

            // Removing asks first; answered with OK.
            Answering(dialog => { }, () => LayersMenu("Tsmi_HuidigeLaagVerwijderen"));
            // Removing the layer takes the canal on it. The river, placed before the layer
            // existed, stays.
            Assert.Same(river, view.Document.Single());
            Assert.Single(lagen.Items);

            Menu("Tsmi_Undo");
            // Undo restores the layer to its former place in the list, with the canal still on it.
            Assert.Equal(new[] { first, "Laag A" }, lagen.Items.Cast<object>());
            Assert.IsType<KanaalNode>(view.Document.Layers.Find("Laag A").Single());
            Menu("Tsmi_Redo");
            Assert.Single(lagen.Items);
        }

        [Fact]
        public void ALayerUncheckedInThePanelIsHiddenTakesNoUnitsAndStaysHiddenWhenALayerIsAdded()
        {
            CheckedListBox lagen = Get<CheckedListBox>(form, "myLagen");
            NewLayer("Laag B");
            APUNode canal = Place(form, "Tsb_Kanaal", 300, 100);
            // Unchecking the selected layer hides it. Placing a river with the toolbar button and
            // a click then adds nothing.
            lagen.SetItemChecked(lagen.SelectedIndex, false);
            Assert.False(canal.Layer.AllowView);
            Get<ToolStripButton>(form, "Tsb_Rivier").PerformClick();
            Click(view, new PointF(100, 300));
            Assert.Same(canal, view.Document.Single());

            NewLayer("Laag C");
            // Adding another layer leaves Laag B hidden, and checking it again shows it.
            Assert.False(canal.Layer.AllowView);
            lagen.SelectedItem = "Laag B";
            lagen.SetItemChecked(lagen.SelectedIndex, true);
            Assert.True(canal.Layer.AllowView);
        }

        [Fact]
        public void ALegendEntryUncheckedHidesTheUnitsOfItsKind()
        {
            APUNode river = Place(form, "Tsb_Rivier", 100, 100);
            APUNode canal = Place(form, "Tsb_Kanaal", 300, 100);
            CheckedListBox legenda = Get<CheckedListBox>(form, "myLegenda");
            // Legend items are named after unit type names, so unchecking the RivierNode item
            // hides the rivers and nothing else.
            int rivers = legenda.Items.IndexOf(nameof(RivierNode));
            legenda.SetItemChecked(rivers, false);
            Assert.False(river.Visible);
            Assert.True(canal.Visible);
            legenda.SetItemChecked(rivers, true);
            Assert.True(river.Visible);
        }

        [Fact]
        public void SelectedUnitsAreAlignedFromBothMenusAndGroupedOnOneLayerOnly()
        {
            APUNode river = Place(form, "Tsb_Rivier", 100, 100);
            APUNode canal = Place(form, "Tsb_Kanaal", 300, 180);
            Menu("Tsmi_SelectAll");
            Menu("Tsmi_AlignTopMenu");
            Assert.Equal(river.Icon.Top, canal.Icon.Top);
            // The main menu's own Align menu is hidden by the designer; its items do the same.
            Menu("Tsmi_AlignLinkerzijde");
            Assert.Equal(river.Icon.Left, canal.Icon.Left);

            LayersMenu("Tsmi_Groepeer");
            TreeSubGraph group = view.Document.OfType<TreeSubGraph>().Single();
            // Deleting a group asks first; answered with Cancel, the group stays.
            Answering(dialog => dialog.AcceptButton = dialog.CancelButton, () => Menu("Tsmi_Delete"));
            Assert.Same(group, view.Document.Single());
            LayersMenu("Tsmi_Ongroepeer");
            Assert.Equal(2, view.Document.OfType<APUNode>().Count());

            // A group is ungrouped alone: a selected unit of another group stays in that group.
            APUNode ditch = Place(form, "Tsb_Sloot", 100, 400), otherDitch = Place(form, "Tsb_Sloot", 300, 400);
            view.Selection.Select(river);
            view.Selection.Add(canal);
            LayersMenu("Tsmi_Groepeer");
            view.Selection.Select(ditch);
            view.Selection.Add(otherDitch);
            LayersMenu("Tsmi_Groepeer");
            GoObject ditchGroup = Assert.IsType<TreeSubGraph>(ditch.Parent);
            view.Selection.Select(river.Parent);
            view.Selection.Add(ditch);
            LayersMenu("Tsmi_Ongroepeer");
            Assert.Null(river.Parent);
            Assert.Same(ditchGroup, ditch.Parent);
            view.Selection.Select(ditchGroup);
            // The ditches' group is ungrouped as well, so the units below stand loose.
            LayersMenu("Tsmi_Ongroepeer");

            // Units of two layers are not grouped; nothing selected is not aligned.
            NewLayer("Laag D");
            // This ditch is placed on the new layer, so selecting everything spans two layers.
            Place(form, "Tsb_Sloot", 200, 300);
            Menu("Tsmi_SelectAll");
            string message = null;
            Answering(dialog => message = DialogText(dialog), () => LayersMenu("Tsmi_Groepeer"));
            Assert.Equal(GeneralForm.Wrn_Mix_Layers, message);
            // A click on empty space clears the selection before aligning is tried.
            Click(view, new PointF(500, 500));
            Answering(dialog => message = DialogText(dialog), () => Menu("Tsmi_AlignBottomMenu"));
            Assert.Equal(GeneralForm.Wrn_Alignment_Failure, message);
        }
    }
}

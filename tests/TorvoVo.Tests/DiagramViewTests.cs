/*
 * Drives a sized GraphView with simulated mouse drags and keys, and checks the effects on the
 * document, the selection and rendered pixels. ViewWithUnits places a pipeline and a river through
 * the view's Doc and puts the program's dragging tool in place of the library's default. Each test
 * then links, moves, deletes or previews those units. Pixels flattens a bitmap, or a rectangle of
 * it, into one array of colours, which the assertions search for dark or blue pixels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.nodes;
using Xunit;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The diagram view as MainForm sets it up: units linked and moved with the mouse, the
    /// document rendered to a bitmap, deleting and undoing with the keys, and the print preview's
    /// pages.
    /// </summary>
    public class DiagramViewTests
    {
        public DiagramViewTests()
        {
            TestProgram.Start();
        }

        /// <summary>A view of the program's kind with a pipeline and a river beside it.</summary>
        private static GraphView ViewWithUnits(out LeidingNode pipe, out RivierNode river)
        {
            GraphView view = new GraphView { Size = new Size(600, 400) };
            // From here on, drags go through SubGraphDraggingTool instead of the default
            // GoToolDragging.
            view.ReplaceMouseTool(typeof(GoToolDragging), new SubGraphDraggingTool(view));
            // The returned object is cast and kept, since the later checks work on what sits in
            // the document.
            pipe = (LeidingNode)view.Doc.addCopyGoObject(new LeidingNode(), new PointF(100, 100));
            river = (RivierNode)view.Doc.addCopyGoObject(new RivierNode(), new PointF(300, 100));
            return view;
        }

        [Fact]
        public void UnitsLinkedAndMovedWithTheMouseShowInTheBitmap()
        {
            using (GraphView view = ViewWithUnits(out LeidingNode pipe, out RivierNode river))
            {
                // From the pipeline's buffer port to the river's port, as a user drags.
                TestUi.Drag(view, pipe.GetRightPort(0).Center, river.Ports.First().GoObject.Center);
                Assert.Same(river, pipe.GetNextAttachedUnit(1));
                Assert.IsType<GraphLink>(view.Document.OfType<IGoLink>().Single());

                PointF before = river.Position;
                // Dragging from the icon's centre moves the river 80 units down. The check below
                // compares Y to one decimal place.
                TestUi.Drag(view, river.Icon.Center, new PointF(river.Icon.Center.X, river.Icon.Center.Y + 80));
                Assert.Same(river, view.Selection.Primary);
                Assert.Equal(before.Y + 80, river.Position.Y, 1);

                using (Bitmap bitmap = view.GetBitmap())
                {
                    // The bitmap must be taller than the river plus the 80 units it moved, and at
                    // least one dark pixel must show that something was drawn.
                    Assert.True(bitmap.Height > 80 + river.Height);
                    Assert.Contains(Pixels(bitmap), c => c.R < 128 && c.G < 128 && c.B < 128);
                }
            }
        }

        [Fact]
        public void ASingleLinkPortTakesNoSecondLink()
        {
            using (GraphView view = ViewWithUnits(out LeidingNode pipe, out RivierNode river))
            {
                RivierNode other = (RivierNode)view.Doc.addCopyGoObject(new RivierNode(), new PointF(300, 250));
                TestUi.Drag(view, pipe.GetRightPort(0).Center, river.Ports.First().GoObject.Center);
                // A second drag from the same buffer port to another river adds no link: one link
                // stays, and the pipeline still leads to the first river.
                TestUi.Drag(view, pipe.GetRightPort(0).Center, other.Ports.First().GoObject.Center);
                Assert.Single(view.Document.OfType<IGoLink>());
                Assert.Same(river, pipe.GetNextAttachedUnit(1));
            }
        }

        [Fact]
        public void DeleteTakesTheClickedUnitWithItsLinkAndCtrlZBringsThemBack()
        {
            using (GraphView view = ViewWithUnits(out LeidingNode pipe, out RivierNode river))
            {
                TestUi.Drag(view, pipe.GetRightPort(0).Center, river.Ports.First().GoObject.Center);
                // A drag that ends where it starts acts as a click and selects the river, so
                // Delete acts on it.
                TestUi.Drag(view, river.Icon.Center, river.Icon.Center);
                TestUi.Key(view, Keys.Delete);
                // The link goes with the river, leaving only the pipeline.
                Assert.Same(pipe, view.Document.Single());

                TestUi.Key(view, Keys.Control | Keys.Z);
                // Ctrl+Z brings back both the river and its link: three items again, with a river
                // attached to the pipeline once more.
                Assert.Equal(3, view.Document.Count);
                Assert.IsType<RivierNode>(view.Document.OfType<LeidingNode>().Single().GetNextAttachedUnit(1));
            }
        }

        [Fact]
        public void PrintPreviewPagesShowTheDiagramAndThePageNumber()
        {
            using (GraphView view = ViewWithUnits(out _, out _))
            {
                Bitmap page = null;
                // PrintPreview blocks while its dialog is modal. A WinForms timer ticks on the
                // same message loop, copies the page image and closes the dialog, which lets the
                // call return. A tick that finds no modal form does nothing, and the next tick
                // tries again.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (preview != null)
                    {
                        // Cloned so the test holds its own copy of the page after the preview
                        // closes.
                        page = (Bitmap)preview.Controls[0].Controls.OfType<PictureBox>().First().Image.Clone();
                        preview.Close();
                    }
                };
                timer.Start();
                view.PrintPreview();
                timer.Stop();

                // The units inside the margins, and GraphView's blue page number "1,1" below them.
                Assert.Contains(Pixels(page, new Rectangle(100, 100, 627, 969)), c => c.R < 128 && c.G < 128 && c.B < 128);
                // Here a blue pixel means B above 200 and R below 100.
                Assert.Contains(Pixels(page, new Rectangle(100, 1069, 627, 40)), c => c.B > 200 && c.R < 100);
            }
        }

        private static Color[] Pixels(Bitmap bitmap, Rectangle? area = null)
        {
            // With no area given, the whole bitmap is read.
            Rectangle r = area ?? new Rectangle(Point.Empty, bitmap.Size);
            // Rows run from top to bottom, and each row is read from left to right with GetPixel.
            // For example, the area (100, 1069, 627, 40) yields 627 × 40 = 25,080 colours.
            return Enumerable.Range(r.Top, r.Height).SelectMany(y => Enumerable.Range(r.Left, r.Width).Select(x => bitmap.GetPixel(x, y))).ToArray();
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): the view's mouse,
// keyboard, drop, scroll bars and in-place text editing.
namespace Northwoods.Go
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class GoView
    {
        /// <summary>
        /// Turns the control's mouse, wheel, key and drag-and-drop events into the view's own input
        /// record and mouse tools, and keeps its scroll bars and an in-place text box. Each mouse
        /// event first stores a new lastInput holding view and document points, buttons and
        /// modifiers, which the tools then read. A left press starts the first tool in mouseTools
        /// whose CanStart agrees; that tool gets the moves and the release until StopTool clears
        /// currentTool. With no tool, a press and release on the background within half the system
        /// drag size is a single click, and moves with no button pressed update the cursor and
        /// tooltip. StartTextEdit lays a TextBox sized by docScale over a label: Enter or losing
        /// focus commits the text as one "Text Edit" transaction, Escape drops it, and any new
        /// mouse press commits first. UpdateScrollBars works only while scrollBarsValid is false,
        /// and updatingScrollBars keeps ScrollBarScrolled from moving the view while the bars'
        /// values are being set.
        /// </summary>
        private HScrollBar hBar;
        private VScrollBar vBar;
        private bool scrollBarsValid;
        private bool updatingScrollBars;
        private GoTool currentTool;
        private bool backgroundPressed;
        private GoText editingText;
        private TextBox editBox;
        private ToolTip toolTip;
        private string toolTipText;

        /// <summary>The mouse tool handling the gesture under way, or null.</summary>
        internal GoTool CurrentTool => this.currentTool;

        /// <summary>Whether the mouse is now further from where the button went down than a drag needs.</summary>
        internal bool IsBeyondDragSize(Point pressed)
        {
            Size drag = SystemInformation.DragSize;
            Point p = this.lastInput.ViewPoint;
            return Math.Abs(p.X - pressed.X) > drag.Width / 2 || Math.Abs(p.Y - pressed.Y) > drag.Height / 2;
        }

        private void SetInput(MouseEventArgs e, GoInputState state)
        {
            this.lastInput = new GoInputEventArgs
            {
                ViewPoint = e.Location,
                DocPoint = ConvertViewToDoc(e.Location),
                Buttons = e.Button,
                MouseEventArgs = e,
                InputState = state,
                Modifiers = Control.ModifierKeys
            };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            CommitTextEdit();
            if (!this.Focused)
            {
                Focus();
            }
            MouseDownCore(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseMoveCore(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseUpCore(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MouseDoubleClickCore(e);
        }

        /// <summary>
        /// A right button opens a context menu; a left button is offered to the mouse tools in
        /// turn, and the first that can start handles the gesture until the button goes up.
        /// </summary>
        internal virtual void MouseDownCore(MouseEventArgs e)
        {
            StopTool();
            SetInput(e, GoInputState.Start);
            this.backgroundPressed = false;
            if (e.Clicks > 1)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                DoContextClick(this.lastInput);
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            foreach (GoTool tool in this.mouseTools)
            {
                if (tool.CanStart())
                {
                    this.currentTool = tool;
                    tool.Start();
                    tool.DoMouseDown();
                    return;
                }
            }
            this.backgroundPressed = true;
        }

        internal virtual void MouseDoubleClickCore(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.currentTool == null)
            {
                SetInput(e, GoInputState.Finish);
                DoDoubleClick(this.lastInput);
            }
        }

        internal virtual void MouseMoveCore(MouseEventArgs e)
        {
            if (this.currentTool != null)
            {
                SetInput(e, GoInputState.Continue);
                this.currentTool.DoMouseMove();
            }
            else if (e.Button == MouseButtons.None)
            {
                UpdateHover(e.Location);
            }
        }

        /// <summary>The tool finishes its gesture; a press and release on the background is a click there.</summary>
        internal virtual void MouseUpCore(MouseEventArgs e)
        {
            Point pressed = this.lastInput.ViewPoint;
            SetInput(e, GoInputState.Finish);
            if (this.currentTool != null)
            {
                this.currentTool.DoMouseUp();
                StopTool();
            }
            else if (this.backgroundPressed && e.Button == MouseButtons.Left && !IsBeyondDragSize(pressed))
            {
                DoSingleClick(this.lastInput);
            }
            this.backgroundPressed = false;
        }

        /// <summary>Ends the mouse gesture under way, if any.</summary>
        internal void StopTool()
        {
            GoTool tool = this.currentTool;
            if (tool != null)
            {
                this.currentTool = null;
                tool.Stop();
                Invalidate();
            }
        }

        /// <summary>A hand over a port a link can be drawn from, and the tooltip of the node under the mouse.</summary>
        private void UpdateHover(Point p)
        {
            PointF doc = ConvertViewToDoc(p);
            GoPort port = PickPort(doc);
            bool linkable = port != null && port.Style != GoPortStyle.None && (port.IsValidFrom || port.IsValidTo) && CanInsertObjects();
            this.Cursor = linkable ? Cursors.Hand : Cursors.Default;
            string text = PickObject(true, false, doc, false)?.ParentNode?.ToolTipText;
            if (text != this.toolTipText)
            {
                this.toolTipText = text;
                if (this.toolTip == null)
                {
                    this.toolTip = new ToolTip();
                }
                this.toolTip.SetToolTip(this, text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.toolTip?.Dispose();
                this.toolTip = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            float step = this.DisplaySize.Height / 8f / this.docScale;
            this.DocPosition = new PointF(this.docPosition.X, this.docPosition.Y - Math.Sign(e.Delta) * step);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            this.lastInput = new GoInputEventArgs
            {
                Key = e.KeyCode,
                Modifiers = e.Modifiers,
                DocPoint = this.lastInput.DocPoint,
                ViewPoint = this.lastInput.ViewPoint
            };
            DoKeyDown();
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            drgevent.Effect = CanInsertObjects() ? drgevent.AllowedEffect & DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            drgevent.Effect = CanInsertObjects() ? drgevent.AllowedEffect & DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (CanInsertObjects())
            {
                DoExternalDrop(drgevent);
                Focus();
            }
        }

        /// <summary>Opens a text box over <paramref name="text"/> to edit it: Enter or leaving it takes the text, Escape cancels.</summary>
        internal void StartTextEdit(GoText text)
        {
            CommitTextEdit();
            this.editingText = text;
            RectangleF r = ConvertDocToView(text.Bounds);
            TextBox box = new TextBox
            {
                Text = text.Text,
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font(FontFamily.GenericSansSerif, Math.Max(1, text.FontSize * this.docScale), GraphicsUnit.Point)
            };
            box.Bounds = new Rectangle((int)r.X, (int)r.Y, Math.Max((int)r.Width + 24, 80), box.PreferredHeight);
            box.KeyDown += EditBoxKeyDown;
            box.LostFocus += EditBoxLostFocus;
            this.editBox = box;
            this.Controls.Add(box);
            box.Focus();
            box.SelectAll();
        }

        private void EditBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                CommitTextEdit();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                CancelTextEdit();
            }
        }

        private void EditBoxLostFocus(object sender, EventArgs e)
        {
            if (sender == this.editBox)
            {
                CommitTextEdit();
            }
        }

        /// <summary>Takes the edited text into the label as one undoable step, then ends the edit.</summary>
        private void CommitTextEdit()
        {
            GoText text = this.editingText;
            if (text == null || this.editBox == null)
            {
                return;
            }
            string value = this.editBox.Text;
            CloseEditBox();
            if (value != text.Text && text.Document == this.document)
            {
                StartTransaction();
                text.Text = value;
                FinishTransaction("Text Edit");
            }
            // A handler of the change may already have ended the edit (e.g. by putting the old text back).
            if (this.editingText == text)
            {
                text.DoEndEdit(this);
            }
        }

        private void CancelTextEdit()
        {
            CloseEditBox();
            this.editingText = null;
        }

        private void CloseEditBox()
        {
            TextBox box = this.editBox;
            if (box == null)
            {
                return;
            }
            this.editBox = null;
            bool hadFocus = box.Focused;
            this.Controls.Remove(box);
            box.Dispose();
            if (hadFocus)
            {
                Focus();
            }
        }

        /// <summary>Ends the editing of <paramref name="text"/> (see <see cref="GoText.DoEndEdit"/>) and raises ObjectEdited.</summary>
        internal void EndTextEdit(GoText text)
        {
            if (this.editingText == text)
            {
                CloseEditBox();
                this.editingText = null;
            }
            this.ObjectEdited?.Invoke(this, new GoSelectionEventArgs(text));
        }

        private void InitScrollBars()
        {
            this.hBar = new HScrollBar { Visible = false, Cursor = Cursors.Default };
            this.vBar = new VScrollBar { Visible = false, Cursor = Cursors.Default };
            this.hBar.Scroll += (sender, e) => ScrollBarScrolled();
            this.vBar.Scroll += (sender, e) => ScrollBarScrolled();
            this.Controls.Add(this.hBar);
            this.Controls.Add(this.vBar);
        }

        private void ScrollBarScrolled()
        {
            if (!this.updatingScrollBars)
            {
                this.DocPosition = new PointF(this.hBar.Value / this.docScale, this.vBar.Value / this.docScale);
            }
        }

        /// <summary>
        /// Shows the scroll bars the view asks for, over the range of the document and the
        /// background objects together with the part in sight, in pixels.
        /// </summary>
        private void UpdateScrollBars()
        {
            if (this.scrollBarsValid || this.updatingScrollBars)
            {
                return;
            }
            this.updatingScrollBars = true;
            try
            {
                Size display = this.DisplaySize;
                bool h = this.showHorizontalScrollBar == GoViewScrollBarVisibility.Show;
                bool v = this.showVerticalScrollBar == GoViewScrollBarVisibility.Show;
                this.hBar.Bounds = new Rectangle(0, display.Height, display.Width, SystemInformation.HorizontalScrollBarHeight);
                this.vBar.Bounds = new Rectangle(display.Width, 0, SystemInformation.VerticalScrollBarWidth, display.Height);
                this.hBar.Visible = h;
                this.vBar.Visible = v;
                RectangleF extent = this.DocExtent;
                RectangleF all = RectangleF.Union(extent, ContentBounds(true));
                SetRange(this.hBar, all.Left, all.Right, extent.Left, display.Width);
                SetRange(this.vBar, all.Top, all.Bottom, extent.Top, display.Height);
                this.scrollBarsValid = true;
            }
            finally
            {
                this.updatingScrollBars = false;
            }
        }

        private void SetRange(ScrollBar bar, float min, float max, float value, int page)
        {
            int lo = (int)Math.Floor(min * this.docScale);
            int hi = (int)Math.Ceiling(max * this.docScale);
            int val = (int)Math.Round(value * this.docScale);
            bar.Minimum = Math.Min(lo, val);
            bar.Maximum = Math.Max(hi, val + page);
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = Math.Max(1, page / 10);
            bar.Value = Math.Max(bar.Minimum, Math.Min(val, bar.Maximum));
        }

        /// <summary>The area of the document's objects, with the view's own objects when <paramref name="withViewLayer"/>.</summary>
        internal RectangleF ContentBounds(bool withViewLayer)
        {
            RectangleF r = this.document.Bounds;
            if (withViewLayer)
            {
                foreach (GoObject obj in this.backgroundLayer.Objects.Where(o => o.Visible))
                {
                    r = r.IsEmpty ? obj.Bounds : RectangleF.Union(r, obj.Bounds);
                }
            }
            return r;
        }
    }
}

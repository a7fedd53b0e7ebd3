/*
 * Hosts a GraphDoc in a GoView and turns document changes into status-bar text, window-title
 * updates and name checks on renamed units. It also supplies the view's editing commands: context
 * menus, pasting at the click point, aligning and sizing the selection, zooming, highlighting link
 * paths, grouping and ungrouping, and open and save. The document's change events are the main
 * inbound path: OnDocumentChanged routes them by hint code to the DoEventFor* handlers, which call
 * AppStatus and ValidateHelper. Paste, tree drops and copies all pass their objects through
 * ResetDataAndBottomLabel. This gives each pasted APUNode its own data and a fresh id, and
 * rewrites any buffered sub-document it carries. Messages go either to a dialog or to a list
 * attached by the caller, and checkFlg stops a rejected rename from being validated a second time
 * while the old text is restored.
 */
namespace TorvoVo
{
    using Northwoods.Go;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.nodes;
    using TorvoVo.Resources;
    using TorvoVo.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Document-editing view. Most commands bracket their changes in
    /// StartTransaction/FinishTransaction so the GoUndoManager attached in CreateDocument records
    /// them as one named step.
    /// </summary>
    [Serializable]
    public class GraphView : GoView, TorvoVo.BaseModel.IGraphView
    {
        /// <summary>
        /// Suffix for the default names MakeSubGraph gives new groups; it is post-incremented on
        /// each use, so the first group gets suffix 0.
        /// </summary>
        private int myCounter;
        /// <summary>
        /// When null, DisplayMessage pops up a dialog; when set by AttachMessageCollection,
        /// messages are appended to this list instead, without duplicates.
        /// </summary>
        private System.Collections.Generic.List<string> errorMessages;
        /// <summary>
        /// True only while DoEventForChangedText restores a rejected name, so a change event
        /// handled in that window skips validation.
        /// </summary>
        public bool checkFlg;
        /// <summary>
        /// Default pen for longest-path highlighting; the three link pens start identical but are
        /// separate objects, so each path kind can be restyled on its own.
        /// </summary>
        private Pen myLinkHighlightPen = new Pen(Color.DeepPink, 8f);
        private Pen myForwardLinkHighlightPen = new Pen(Color.DeepPink, 8f);
        private Pen myBackwardLinkHighlightPen = new Pen(Color.DeepPink, 8f);
        private Pen myPortHighlightPen = new Pen(Color.Red, 3f);
        /// <summary>
        /// Stays null until PortHighlightBrush is assigned.
        /// </summary>
        private Brush myPortHighlightBrush;
        /// <summary>
        /// Mirrors Selection.Primary and is refreshed after every selection gain or loss.
        /// </summary>
        private GoObject myPrimarySelection;
        /// <summary>
        /// Toggled from the background context menu, where its value is shown as the check state of
        /// the matching item.
        /// </summary>
        public bool showDefaultValuesIndication = true;
        private string myMessage = "";
        /// <summary>
        /// Baseline position and scale restored by ZoomNormal and ZoomToFit; nothing in this class
        /// assigns them after construction.
        /// </summary>
        private PointF myOriginalDocPosition = new PointF(0f, 0f);
        private float myOriginalDocScale = 1f;

        /// <summary>
        /// Sets up real-time dragging, GraphLink as the class for newly drawn links, and view-aware
        /// replacements for the stock linking and relinking tools, each given this view.
        /// </summary>
        public GraphView()
        {
            this.errorMessages = null;
            base.DragsRealtime = true;
            base.NewLinkClass = typeof(GraphLink);
            base.ReplaceMouseTool(typeof(GoToolLinkingNew), new GraphViewLinkingNewTool(this));
            base.ReplaceMouseTool(typeof(GoToolRelinking), new GraphViewRelinkingTool(this));
            this.PrintScale = 1f;
        }

        /// <summary>
        /// While a list is attached, DisplayMessage collects into it and shows no dialogs; the
        /// caller owns the list and reads it after the batch.
        /// </summary>
        public void AttachMessageCollection(System.Collections.Generic.List<string> list)
        {
            this.errorMessages = list;
        }

        /// <summary>
        /// Returns DisplayMessage to dialog mode.
        /// </summary>
        public void DetachMessageCollection()
        {
            this.errorMessages = null;
        }

        /// <summary>
        /// Duplicates are filtered only in collection mode; in dialog mode every call shows a
        /// dialog, even for a repeated message.
        /// </summary>
        private void DisplayMessage(string msg)
        {
            if (this.errorMessages == null)
            {
                CommonDialogs.ShowInfoDialog(msg);
            }
            else if (!this.errorMessages.Contains(msg))
            {
                this.errorMessages.Add(msg);
            }
        }

        /// <summary>
        /// Each new document gets its own undo manager, so the transactions opened by this view
        /// become undoable steps.
        /// </summary>
        public override GoDocument CreateDocument() => 
            new GraphDoc { UndoManager = new GoUndoManager() };

        /// <summary>
        /// Null when the current document is not a GraphDoc; UpdateTitle, Save and the event
        /// handlers dereference it without a check.
        /// </summary>
        public GraphDoc Doc =>
            (base.Document as GraphDoc);

        public string StatusMessage
        {
            get
            {
                return this.myMessage;
            }
            set
            {
            }
        }

        public virtual void UpdateFormInfo()
        {
            this.UpdateTitle();
        }

        /// <summary>
        /// Only runs when the view sits directly on a Form. Example: document "plan" that is
        /// read-only and modified gives the title "plan [Read Only]*".
        /// </summary>
        public virtual void UpdateTitle()
        {
            if (base.Parent is Form)
            {
                Form parent = base.Parent as Form;
                string str = base.Document.Name;
                if (this.Doc.IsReadOnly)
                {
                    str = str + " [Read Only]";
                }
                if (this.Doc.IsModified)
                {
                    str = str + "*";
                }
                parent.Text = str;
            }
        }

        /// <summary>
        /// Prints the horizontal and vertical page numbers as "h,v" centred just below the bottom
        /// margin. Example: MarginBounds X=100, Width=600, and text 20 wide give x = 100 + 300 - 10
        /// = 390.
        /// </summary>
        protected override void PrintDecoration(Graphics g, PrintPageEventArgs e, int hpnum, int hpmax, int vpnum, int vpmax)
        {
            string str = hpnum.ToString() + "," + vpnum.ToString();
            Font font = new Font("Verdana", 10f);
            SizeF ef = g.MeasureString(str, font);
            PointF location = new PointF(((float) (e.MarginBounds.X + (e.MarginBounds.Width / 2))) - (ef.Width / 2f), (float) (e.MarginBounds.Y + e.MarginBounds.Height));
            g.DrawString(str, font, Brushes.Blue, location);
            base.PrintDecoration(g, e, hpnum, hpmax, vpnum, vpmax);
        }

        /// <summary>
        /// Routes document change events by their hint codes. Link SubHints are tested first, then
        /// the insert and remove hints, then a group of four hints that refresh the title;
        /// everything else reaches the status and text checks.
        /// </summary>
        protected override void OnDocumentChanged(object sender, GoChangedEventArgs evt)
        {
            base.OnDocumentChanged(sender, evt);
            // A link event with either of these SubHints stops here, even if its Hint would match
            // a later branch.
            if ((evt.Object is IGoLink) && ((evt.SubHint == 0x516) || (evt.SubHint == 0x517)))
            {
                AppStatus.SetStatusMessage(GeneralForm.Status_Change_Link);
            }
            else if (evt.Hint == 0x386)
            {
                this.DoEventForInsertedObject(evt);
            }
            else if (evt.Hint == 0x387)
            {
                this.DoEventForRemovedObject(evt);
            }
            else if (evt.Hint != 0xc9 && evt.Hint != 100 && evt.Hint != 0x6c && evt.Hint != 110)
            {
                if (evt.Hint == 0x2727)
                {
                    AppStatus.SetStatusMessage(this.Doc.Location);
                }
                else
                {
                    // A text edit can arrive as the Hint or as the SubHint, so both are tested;
                    // edits to port labels are skipped, so only unit text is validated.
                    if ((evt.Hint == 0x5dd) || (evt.SubHint == 0x5dd))
                    {
                        if (!(evt.GoObject is GoGeneralNodePortLabel))
                        {
                            this.DoEventForChangedText(sender, evt);
                        }
                    }
                    return;
                }
            }
            else
            {
                this.UpdateFormInfo();
                return;
            }
        }

        /// <summary>
        /// Acts only on text owned by an APUNode and only when the new text is non-empty; clearing
        /// the text does nothing here. An accepted name is passed to ValidateHelper under the
        /// node's UniqueId.
        /// </summary>
        private void DoEventForChangedText(object sender, GoChangedEventArgs evt)
        {
            if (evt.GoObject != null && evt.GoObject.ParentNode is APUNode)
            {
                APUNode parentNode = (APUNode)evt.GoObject.ParentNode;
                string name = string.Empty;
                if ((evt.NewValue != null) && !string.IsNullOrEmpty(evt.NewValue.ToString()))
                {
                    name = evt.NewValue.ToString();
                    string msg;
                    // On rejection, the message is shown, checkFlg is raised, the old text is put
                    // back and editing ends, so the invalid name never stays. Any change event
                    // handled while checkFlg is true takes the else branch and passes the restored
                    // name to UpdateBottomLabelNaam.
                    if (!this.checkFlg && !ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(parentNode, name, out msg))
                    {
                        this.DisplayMessage(msg);
                        this.checkFlg = true;
                        (evt.GoObject as GoText).Text = evt.OldValue.ToString();
                        (evt.GoObject as GoText).DoEndEdit(sender as GraphView);
                        this.checkFlg = false;
                    }
                    else
                    {
                        ValidateHelper.UpdateBottomLabelNaam(parentNode.UniqueId, name);
                    }
                }
            }
        }

        /// <summary>
        /// Only link insertions produce a status message; inserted nodes are not reported.
        /// </summary>
        private void DoEventForInsertedObject(GoChangedEventArgs evt)
        {
            if (evt.Object is IGoLink)
            {
                AppStatus.SetStatusMessage(GeneralForm.Status_Insert_Link);
            }
        }

        /// <summary>
        /// When a unit is removed, ValidateHelper is given its name property and its bottom-label
        /// text so it can drop the unit's entry.
        /// </summary>
        private void DoEventForRemovedObject(GoChangedEventArgs evt)
        {
            if (evt.Object is IGoLink)
            {
                AppStatus.SetStatusMessage(GeneralForm.Status_Remove_Link);
            }
            if (evt.Object is APUNode)
            {
                APUNode removedUnit = evt.Object as APUNode;
                ValidateHelper.DeleteUnit(removedUnit, removedUnit.data.naam.propertyValue, removedUnit.BottomLabel.Text);
            }
        }

        /// <summary>
        /// The DocScale branch is how every zoom command, including ZoomIn/ZoomOut below, reaches
        /// the status bar.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs evt)
        {
            base.OnPropertyChanged(evt);
            if (evt.PropertyName == "Document")
            {
                this.UpdateFormInfo();
            }
            else if (evt.PropertyName == "DocScale")
            {
                AppStatus.SetStatusZoom(base.DocScale);
            }
        }

        /// <summary>
        /// Runs after the base handler so Selection.Primary already reflects the change.
        /// </summary>
        protected override void OnObjectGotSelection(GoSelectionEventArgs evt)
        {
            base.OnObjectGotSelection(evt);
            this.myPrimarySelection = base.Selection.Primary;
        }

        protected override void OnObjectLostSelection(GoSelectionEventArgs evt)
        {
            base.OnObjectLostSelection(evt);
            this.myPrimarySelection = base.Selection.Primary;
        }

        /// <summary>
        /// Builds a new menu on each background right-click. Copy is listed but disabled. Paste is
        /// enabled only when the document accepts insertions and the clipboard holds data in the
        /// GraphDoc format.
        /// </summary>
        protected override void OnBackgroundContextClicked(GoInputEventArgs evt)
        {
            base.OnBackgroundContextClicked(evt);
            GoContextMenu contextMenu = new GoContextMenu(this);
            GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_Copy_Text, null).Enabled = false;
            ToolStripMenuItem item = GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_Paste_Text, new EventHandler(this.Paste_Command));
            // The clipboard format key is the full type name of GraphDoc.
            object data = Clipboard.GetData(typeof(GraphDoc).ToString());
            if (this.CanInsertObjects() && (data != null))
            {
                item.Enabled = true;
            }
            else
            {
                item.Enabled = false;
            }
            // Only the view with this Name gets the display toggles and zoom items; their check
            // marks are set from the current flag, snap style and grid style.
            if (base.Name == "goProteusDiagramView")
            {
                ToolStripMenuItem item2 = GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_ToggleOnvolledigeUnitsIndicator_Text, new EventHandler(this.ShowIncompleteUnits));
                if (this.showDefaultValuesIndication)
                {
                    item2.Checked = true;
                }
                else
                {
                    item2.Checked = false;
                }
                ToolStripMenuItem item3 = GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_ToggleSnap_Text, new EventHandler(this.SnapStyleOn));
                if (base.GridSnapDrag == GoViewSnapStyle.Jump)
                {
                    item3.Checked = true;
                }
                else
                {
                    item3.Checked = false;
                }
                ToolStripMenuItem item4 = GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_GridAan_Text, new EventHandler(this.GridStyleOn));
                if (base.GridStyle == GoViewGridStyle.Line)
                {
                    item4.Checked = true;
                }
                else
                {
                    item4.Checked = false;
                }
                GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_ZoomIn_Text, new EventHandler(this.DoZoomIn));
                GoUtils.AddMenuItem(contextMenu, Resources.MainForm.Tsmi_ZoomUit_Text, new EventHandler(this.DoZoomOut));
            }
            contextMenu.Show(this, evt.ViewPoint);
        }

        /// <summary>
        /// Converts the mouse point to document coordinates as view / scale + DocPosition. Example:
        /// X=200, DocScale 2, DocPosition.X 50 give 150.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs evt)
        {
            GoObject obj2 = this.PickObject(true, true, new PointF((((float) evt.X) / base.DocScale) + base.DocPosition.X, (((float) evt.Y) / base.DocScale) + base.DocPosition.Y), true);
            // The special case needs a right-click in the named view on an object that is part of
            // a selection of at least two objects (First != Last).
            if (((evt.Button == MouseButtons.Right) && (base.Name == "goProteusDiagramView")) && ((obj2 != null) && (base.Selection != null)))
            {
                bool flag = base.Selection.Contains(obj2);
                if (flag && (base.Selection.First != base.Selection.Last))
                {
                    GoInputEventArgs args = new GoInputEventArgs
                    {
                        Buttons = evt.Button,
                        ViewPoint = new Point(evt.X, evt.Y),
                        MouseEventArgs = evt,
                        InputState = GoInputState.Finish
                    };
                    if (obj2 is TreeSubGraph)
                    {
                        args.DocPoint = new PointF(obj2.Position.X, obj2.Position.Y);
                    }
                    args.DocPoint = new PointF((((float) evt.X) / base.DocScale) + base.DocPosition.X, (((float) evt.Y) / base.DocScale) + base.DocPosition.Y);
                    // The context click is raised directly, and the early return keeps
                    // base.OnMouseDown from running for this click; every other click takes the
                    // normal path.
                    this.DoContextClick(args);
                    return;
                }
            }
            base.OnMouseDown(evt);
        }

        /// <summary>
        /// Copies inside a transaction, so OnSelectionCopied runs within the same undo step.
        /// </summary>
        public void Copy_Command(object sender, EventArgs e)
        {
            base.StartTransaction();
            if (this.CanCopyObjects())
            {
                base.EditCopy();
            }
            base.FinishTransaction("Context Copy");
        }

        /// <summary>
        /// LastInput.DocPoint is read before pasting, because pasting changes LastInput. Clearing
        /// the selection first leaves only the pasted objects selected, and then the group is
        /// shifted so its bounding box's top-left corner lands on that point. Example: point
        /// (300,200) with bounds at (120,80) gives a move of (180,120).
        /// </summary>
        public void Paste_Command(object sender, EventArgs e)
        {
            PointF docPoint = base.LastInput.DocPoint;
            base.StartTransaction();
            base.Selection.Clear();
            this.EditPaste();
            RectangleF effectiveBounds = GoDocument.ComputeBounds(base.Selection, this);
            SizeF delta = new SizeF(docPoint.X - effectiveBounds.X, docPoint.Y - effectiveBounds.Y);
            this.MoveSelection(base.Selection, delta, true);
            base.FinishTransaction("Context Paste");
        }

        /// <summary>
        /// Handler for the context-menu check item; it only flips the flag.
        /// </summary>
        public void ShowIncompleteUnits(object sender, EventArgs e)
        {
            this.showDefaultValuesIndication = !this.showDefaultValuesIndication;
        }

        /// <summary>
        /// Toggles between jump snapping and no snapping; any other snap style is treated as off
        /// and becomes Jump.
        /// </summary>
        public void SnapStyleOn(object sender, EventArgs e)
        {
            if (base.GridSnapDrag == GoViewSnapStyle.Jump)
            {
                base.GridSnapDrag = GoViewSnapStyle.None;
            }
            else
            {
                base.GridSnapDrag = GoViewSnapStyle.Jump;
            }
        }

        /// <summary>
        /// Only GridStyle.None turns the grid on; any other style, not just Line, turns it off.
        /// </summary>
        public void GridStyleOn(object sender, EventArgs e)
        {
            if (base.GridStyle == GoViewGridStyle.None)
            {
                base.GridStyle = GoViewGridStyle.Line;
            }
            else
            {
                base.GridStyle = GoViewGridStyle.None;
            }
        }

        /// <summary>
        /// These wrappers adapt ZoomIn/ZoomOut to the EventHandler signature the menu items need.
        /// </summary>
        public void DoZoomIn(object sender, EventArgs e)
        {
            this.ZoomIn();
        }

        public void DoZoomOut(object sender, EventArgs e)
        {
            this.ZoomOut();
        }

        /// <summary>
        /// Handles tree-node drops whose Tag is a GoObject by adding a copy at the drop point. The
        /// drop point goes from screen to client to document coordinates. A Tag that is not a
        /// GoObject still returns the cleared, empty selection; any other drag data goes to the
        /// base handler.
        /// </summary>
        protected override IGoCollection DoExternalDrop(DragEventArgs evt)
        {
            if (evt.Data.GetData(typeof(TreeNode)) is TreeNode tag)
            {
                Point point = new Point(evt.X, evt.Y);
                Point point2 = base.PointToClient(point);
                PointF loc = base.ConvertViewToDoc(point2);
                base.StartTransaction();
                base.Selection.Clear();
                // A zero hot spot ties the drop point to the copy's placement rather than to an
                // offset taken from an earlier drag.
                base.Selection.HotSpot = new SizeF(0f, 0f);
                GoObject obj2 = tag.Tag as GoObject;
                if (obj2 != null)
                {
                    GoObject copy = base.Document.AddCopy(obj2, loc);
                    base.Selection.Add(copy);
                }
                base.FinishTransaction("Insert from TreeView");
                return base.Selection;
            }
            return base.DoExternalDrop(evt);
        }

        /// <summary>
        /// Returns the SelectionObject of the first non-link object in selection order, not the
        /// Primary; null when the selection is empty or holds only links.
        /// </summary>
        private GoObject getFirstSelectionObject()
        {
            GoObject obj2 = null;
            foreach (GoObject obj3 in base.Selection)
            {
                if (!(obj3 is IGoLink))
                {
                    obj2 = obj3.SelectionObject;
                    break;
                }
            }
            return obj2;
        }

        /// <summary>
        /// The first non-link selected object sets the reference edge, and every other non-link is
        /// moved to it. Example: lefts at 40, 90 and 130, with 40 first, all end up at 40. Nothing
        /// valid to align shows the alignment warning.
        /// </summary>
        public virtual void AlignLeftSides()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float left = obj2.SelectionObject.Left;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Left = left;
                    }
                }
                base.FinishTransaction("Align Left Sides");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Shares the reference's centre Y while each object keeps its own centre X.
        /// </summary>
        public virtual void AlignHorizontalCenters()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float y = obj2.SelectionObject.Center.Y;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Center = new PointF(selectionObject.Center.X, y);
                    }
                }
                base.FinishTransaction("Align Horizontal Centers");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Same pattern as AlignLeftSides, using the reference's right edge.
        /// </summary>
        public virtual void AlignRightSides()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float right = obj2.SelectionObject.Right;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Right = right;
                    }
                }
                base.FinishTransaction("Align Right Sides");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Same pattern, using the reference's top edge.
        /// </summary>
        public virtual void AlignTops()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float top = obj2.SelectionObject.Top;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Top = top;
                    }
                }
                base.FinishTransaction("Align Tops");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Shares the reference's centre X while each object keeps its own centre Y.
        /// </summary>
        public virtual void AlignVerticalCenters()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float x = obj2.SelectionObject.Center.X;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Center = new PointF(x, selectionObject.Center.Y);
                    }
                }
                base.FinishTransaction("Align Vertical Centers");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Same pattern, using the reference's bottom edge.
        /// </summary>
        public virtual void AlignBottoms()
        {
            GoObject obj2 = this.getFirstSelectionObject();
            if ((obj2 != null) && !(obj2 is IGoLink))
            {
                base.StartTransaction();
                float bottom = obj2.SelectionObject.Bottom;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Bottom = bottom;
                    }
                }
                base.FinishTransaction("Align Bottoms");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Alignment_Failure);
            }
        }

        /// <summary>
        /// Unlike the align commands, the sizing commands take the Primary selection as reference;
        /// a missing or link primary shows the size warning instead.
        /// </summary>
        public virtual void MakeWidthsSame()
        {
            GoSelection selection = base.Selection;
            GoObject primary = selection.Primary;
            if ((primary != null) && !(primary is IGoLink))
            {
                base.StartTransaction();
                float width = primary.SelectionObject.Width;
                foreach (GoObject obj3 in selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Width = width;
                    }
                }
                base.FinishTransaction("Same Widths");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Size_Failure);
            }
        }

        /// <summary>
        /// Copies only the primary's height, so widths are unchanged.
        /// </summary>
        public virtual void MakeHeightsSame()
        {
            GoObject primary = base.Selection.Primary;
            if ((primary != null) && !(primary is IGoLink))
            {
                base.StartTransaction();
                float height = primary.SelectionObject.Height;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Height = height;
                    }
                }
                base.FinishTransaction("Same Heights");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Size_Failure);
            }
        }

        /// <summary>
        /// Copies width and height together from the primary's SelectionObject.
        /// </summary>
        public virtual void MakeSizesSame()
        {
            GoObject primary = base.Selection.Primary;
            if ((primary != null) && !(primary is IGoLink))
            {
                base.StartTransaction();
                SizeF size = primary.SelectionObject.Size;
                foreach (GoObject obj3 in base.Selection)
                {
                    GoObject selectionObject = obj3.SelectionObject;
                    if (!(selectionObject is IGoLink))
                    {
                        selectionObject.Size = size;
                    }
                }
                base.FinishTransaction("Same Sizes");
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Size_Failure);
            }
        }

        /// <summary>
        /// Divides the scale by 0.9 and rounds to two decimals. Example: 1.0 → 1.11 → 1.23 (1.11 /
        /// 0.9 = 1.2333).
        /// </summary>
        public virtual void ZoomIn()
        {
            float num = (float) (Math.Round((double) ((base.DocScale / 0.9f) * 100f)) / 100.0);
            base.DocScale = num;
        }

        /// <summary>
        /// Takes the same rounded step, then multiplies by factor without rounding again. Example:
        /// scale 1.0 with factor 2 gives 2.22.
        /// </summary>
        public virtual void ZoomIn(float factor)
        {
            float num = (float) (Math.Round((double) ((base.DocScale / 0.9f) * 100f)) / 100.0);
            base.DocScale = num * factor;
        }

        /// <summary>
        /// Multiplies by 0.9 and rounds to two decimals. Example: 1.0 → 0.9 → 0.81 → 0.73; 1.11 ×
        /// 0.9 = 0.999 rounds back to 1.0.
        /// </summary>
        public virtual void ZoomOut()
        {
            float num = (float) (Math.Round((double) ((base.DocScale * 0.9f) * 100f)) / 100.0);
            base.DocScale = num;
        }

        public virtual void ZoomNormal()
        {
            base.DocScale = this.myOriginalDocScale;
        }

        /// <summary>
        /// Restores the baseline position and scale first, so RescaleToFit always starts from the
        /// same state.
        /// </summary>
        public virtual void ZoomToFit()
        {
            base.DocPosition = this.myOriginalDocPosition;
            base.DocScale = this.myOriginalDocScale;
            base.RescaleToFit();
        }

        /// <summary>
        /// After the base paste, which leaves the pasted objects selected, each one is offset and
        /// gets fresh unit data.
        /// </summary>
        public override void EditPaste()
        {
            base.EditPaste();
            foreach (GoObject obj2 in base.Selection)
            {
                this.ResetDataAndBottomLabel(obj2);
            }
        }

        /// <summary>
        /// Offsets every non-link by (20,20). Recurses into the members of a TreeSubGraph, and for
        /// a node icon resets the APUNode that owns it.
        /// </summary>
        private void ResetDataAndBottomLabel(GoObject temp)
        {
            GoObject selectionObject = temp.SelectionObject;
            if (!(selectionObject is IGoLink))
            {
                selectionObject.Center = new PointF(selectionObject.Center.X + 20f, selectionObject.Center.Y + 20f);
            }
            if (selectionObject is TreeSubGraph)
            {
                foreach (GoObject obj2 in selectionObject as TreeSubGraph)
                {
                    this.ResetDataAndBottomLabel(obj2);
                }
            }
            else if (selectionObject is GoNodeIcon)
            {
                this.ResetDataAndBottomLabelForAPUNode((selectionObject as GoNodeIcon).ParentNode as APUNode);
            }
        }

        /// <summary>
        /// For bulk storage, piece-goods storage and production-unit nodes with a buffered
        /// sub-document, the buffer is loaded into a fresh GraphView, every APUNode inside is reset
        /// the same way, and the result is written back to graphDocBuffer. The node's data is then
        /// deep-copied so it no longer shares APUData with the source, and its UniqueId is cleared
        /// before the bottom label is rebuilt.
        /// </summary>
        private void ResetDataAndBottomLabelForAPUNode(APUNode node)
        {
            if (((node is BulkOpslagNode) || (node is StukgoedOpslagNode)) || (node is ProductieUnitNode))
            {
                if (node.graphDocBuffer != null)
                {
                    node.subGraphView = new GraphView();
                    node.subGraphView.Document = GraphDoc.ToGraphDoc(node);
                    foreach (GoObject obj2 in node.subGraphView.Document)
                    {
                        if (obj2 is APUNode)
                        {
                            this.ResetDataAndBottomLabelForAPUNode(obj2 as APUNode);
                        }
                    }
                    node.graphDocBuffer = GetByteOfSubGraph(node.subGraphView);
                }
            }
            node.data = TorvoVo.Utils.DataUtil.DeepCopy<APUData>(node.data);
            node.UniqueId = "";
            node.SetBottomLabel();
        }

        /// <summary>
        /// Serialises the view's current document with GraphDoc.ToBytes.
        /// </summary>
        public static byte[] GetByteOfSubGraph(GoView subView) =>
            GraphDoc.ToBytes(subView.Document);

        /// <summary>
        /// Applies the same offset and data reset to whatever objects are selected when the copy
        /// event fires.
        /// </summary>
        protected override void OnSelectionCopied(EventArgs evt)
        {
            base.OnSelectionCopied(evt);
            foreach (GoObject obj2 in base.Selection)
            {
                this.ResetDataAndBottomLabel(obj2);
            }
        }

        /// <summary>
        /// Clears old highlights in their own transaction, then marks every link reachable
        /// downstream from the primary node with the forward pen.
        /// </summary>
        public void ShowForwardPathFromNode()
        {
            this.RemoveAllLinkHighlights();
            base.StartTransaction();
            GoObject primary = base.Selection.Primary;
            if (primary is IGoNode)
            {
                System.Collections.Generic.List<IGoLink> visitedLinks = new System.Collections.Generic.List<IGoLink>();
                this.HighlightForwardLinks((primary as IGoNode).GoObject, visitedLinks);
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Show_Path);
            }
            base.FinishTransaction("Show Forward Path");
        }

        /// <summary>
        /// Depth-first walk: each unvisited outgoing link is marked and then every destination of
        /// the node is explored. visitedLinks ends cycles. Example: for A→B and B→A, A's link is
        /// marked, B's link is marked from B, and A's link is then skipped as already visited.
        /// </summary>
        public void HighlightForwardLinks(GoObject obj, System.Collections.Generic.List<IGoLink> visitedLinks)
        {
            IGoNode node = obj as IGoNode;
            if (node != null)
            {
                foreach (IGoLink link in node.DestinationLinks)
                {
                    if (!visitedLinks.Contains(link))
                    {
                        visitedLinks.Add(link);
                        this.SetLinkHighlight(link.GoObject, true, this.myForwardLinkHighlightPen);
                        foreach (IGoNode node2 in node.Destinations)
                        {
                            this.HighlightForwardLinks(node2.GoObject, visitedLinks);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the forward command: follows incoming links with the backward pen.
        /// </summary>
        public void ShowBackwardPathFromNode()
        {
            this.RemoveAllLinkHighlights();
            base.StartTransaction();
            GoObject primary = base.Selection.Primary;
            if (primary is IGoNode)
            {
                System.Collections.Generic.List<IGoLink> visitedLinks = new System.Collections.Generic.List<IGoLink>();
                this.HighlightBackwardLinks((primary as IGoNode).GoObject, visitedLinks);
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Show_Path);
            }
            base.FinishTransaction("Show Backward Path");
        }

        /// <summary>
        /// Same walk as HighlightForwardLinks, over SourceLinks and Sources.
        /// </summary>
        public void HighlightBackwardLinks(GoObject obj, System.Collections.Generic.List<IGoLink> visitedLinks)
        {
            IGoNode node = obj as IGoNode;
            if (node != null)
            {
                foreach (IGoLink link in node.SourceLinks)
                {
                    if (!visitedLinks.Contains(link))
                    {
                        visitedLinks.Add(link);
                        this.SetLinkHighlight(link.GoObject, true, this.myBackwardLinkHighlightPen);
                        foreach (IGoNode node2 in node.Sources)
                        {
                            this.HighlightBackwardLinks(node2.GoObject, visitedLinks);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Highlights the longest chains of links leading out of the primary node, measured in
        /// hops. Old highlights are cleared only when the primary is a node.
        /// </summary>
        public void ShowLongestPath()
        {
            base.StartTransaction();
            GoObject primary = base.Selection.Primary;
            if (primary is IGoNode)
            {
                this.RemoveAllLinkHighlights();
                System.Collections.ArrayList path = new System.Collections.ArrayList();
                System.Collections.Hashtable table = new System.Collections.Hashtable();
                this.ComputeDistances(primary, 0, path, table);
                this.DisplayLongestPaths(table);
            }
            else
            {
                this.DisplayMessage(GeneralForm.Wrn_Show_Longest_Path);
            }
            base.FinishTransaction("show longest path");
        }

        /// <summary>
        /// path holds the current depth-first route, so a node already on it is skipped and cycles
        /// end. table keeps each node's greatest distance so far, and a node is explored again only
        /// when reached by a strictly longer route. Example: with A→B, A→C and C→B, B first gets 1,
        /// then 2 through C, and is explored again.
        /// </summary>
        private void ComputeDistances(GoObject obj, int dist, System.Collections.ArrayList path, System.Collections.Hashtable table)
        {
            if (obj != null)
            {
                if (!path.Contains(obj))
                {
                    path.Add(obj);
                    object obj2 = table[obj];
                    if ((obj2 == null) || (((int) obj2) < dist))
                    {
                        table[obj] = dist;
                        IGoNode node = obj as IGoNode;
                        if (node != null)
                        {
                            foreach (IGoNode node2 in node.Destinations)
                            {
                                this.ComputeDistances(node2.GoObject, dist + 1, path, table);
                            }
                        }
                    }
                    // Taking the node off the route after its subtree lets other branches reach it
                    // again.
                    path.Remove(obj);
                }
            }
        }

        /// <summary>
        /// First pass finds the greatest recorded distance among the document's objects; second
        /// pass traces back from each object at that distance. If the primary has no destinations,
        /// the maximum is 0 and nothing is highlighted.
        /// </summary>
        private void DisplayLongestPaths(System.Collections.Hashtable table)
        {
            int num = 0;
            foreach (GoObject obj2 in base.Document)
            {
                object obj3 = table[obj2];
                if (obj3 != null)
                {
                    int num2 = (int) obj3;
                    if (num2 > num)
                    {
                        num = num2;
                    }
                }
            }
            foreach (GoObject obj4 in base.Document)
            {
                object obj5 = table[obj4];
                if (obj5 != null)
                {
                    int dist = (int) obj5;
                    if (dist == num)
                    {
                        this.ShowPath(obj4, dist, table);
                    }
                }
            }
        }

        /// <summary>
        /// Walks back over incoming links whose other end has distance dist-1 and highlights each
        /// one, down to distance 0. When several predecessors share that distance, all of them are
        /// followed, so tied paths all appear.
        /// </summary>
        private void ShowPath(GoObject obj, int dist, System.Collections.Hashtable table)
        {
            IGoNode node = obj as IGoNode;
            if ((dist > 0) && (node != null))
            {
                foreach (IGoLink link in node.SourceLinks)
                {
                    IGoNode otherNode = link.GetOtherNode(node);
                    object obj2 = table[otherNode.GoObject];
                    if ((obj2 != null) && (((int) obj2) == (dist - 1)))
                    {
                        this.SetLinkHighlight(link.GoObject, true);
                        this.ShowPath(otherNode.GoObject, dist - 1, table);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the default longest-path pen.
        /// </summary>
        public void SetLinkHighlight(GoObject obj, bool h)
        {
            this.SetLinkHighlight(obj, h, this.myLinkHighlightPen);
        }

        /// <summary>
        /// A pen is assigned only if the link has none yet, so a link already styled keeps its pen
        /// when highlighted again. Turning a highlight off leaves the pen in place. Objects that
        /// are neither GoLink nor GoLabeledLink are ignored, which lets callers pass any document
        /// object.
        /// </summary>
        public void SetLinkHighlight(GoObject obj, bool h, Pen theHighlightPen)
        {
            GoLink link = obj as GoLink;
            if (link != null)
            {
                if (h && (link.HighlightPen == null))
                {
                    link.HighlightPen = theHighlightPen;
                }
                link.Highlight = h;
            }
            else
            {
                GoLabeledLink link2 = obj as GoLabeledLink;
                if (link2 != null)
                {
                    if (h && (link2.HighlightPen == null))
                    {
                        link2.HighlightPen = theHighlightPen;
                    }
                    link2.Highlight = h;
                }
            }
        }

        /// <summary>
        /// Opens its own transaction; when called from ShowLongestPath it runs nested inside that
        /// command's transaction.
        /// </summary>
        public void RemoveAllLinkHighlights()
        {
            base.StartTransaction();
            foreach (GoObject obj2 in base.Document)
            {
                this.SetLinkHighlight(obj2, false);
            }
            base.FinishTransaction("remove all link highlights");
        }

        /// <summary>
        /// Escape clears highlights, and the key still reaches the base handler afterwards.
        /// </summary>
        public override void DoKeyDown()
        {
            if (base.LastInput.Key == Keys.Escape)
            {
                this.RemoveAllLinkHighlights();
            }
            base.DoKeyDown();
        }

        /// <summary>
        /// The setter replaces the highlight pen on every link in the document, including links
        /// drawn with the forward or backward pen; those two pen fields keep their values.
        /// </summary>
        public Pen LinkHighlightPen
        {
            get
            {
                return this.myLinkHighlightPen;
            }
            set
            {
                this.myLinkHighlightPen = value;
                foreach (GoObject obj2 in base.Document)
                {
                    GoLink link = obj2 as GoLink;
                    if (link != null)
                    {
                        link.HighlightPen = value;
                    }
                    else
                    {
                        GoLabeledLink link2 = obj2 as GoLabeledLink;
                        if (link2 != null)
                        {
                            link2.HighlightPen = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored and returned only; this class does not apply it to any ports.
        /// </summary>
        public Pen PortHighlightPen
        {
            get
            {
                return this.myPortHighlightPen;
            }
            set
            {
                this.myPortHighlightPen = value;
            }
        }

        public Brush PortHighlightBrush
        {
            get
            {
                return this.myPortHighlightBrush;
            }
            set
            {
                this.myPortHighlightBrush = value;
            }
        }

        /// <summary>
        /// Returns null if the dialog is cancelled, no stream opens or Load yields null. The stream
        /// is closed even when Load throws, and the exception still reaches the caller. A loaded
        /// document is registered with AppStatus.
        /// </summary>
        public virtual GraphDoc Open()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string location = dialog.FileName;
                System.IO.Stream stream = dialog.OpenFile();
                if (stream != null)
                {
                    GraphDoc doc = null;
                    try
                    {
                        doc = GraphDoc.Load(stream, location);
                    }
                    finally
                    {
                        stream.Close();
                    }
                    if (doc != null)
                    {
                        AppStatus.SetCurrentDocument(doc);
                        return doc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike Open(), this overload neither closes the stream nor registers the document with
        /// AppStatus; the caller handles both.
        /// </summary>
        public GraphDoc Open(System.IO.Stream stream, string path)
        {
            var doc = GraphDoc.Load(stream, path);
            return doc;
        }

        /// <summary>
        /// Groups the selected nodes into a new instance of type, which must be a GoSubGraph with a
        /// parameterless constructor. Non-node selections are ignored. The group is placed in the
        /// nodes' closest common GoSubGraph parent, or at top level otherwise. Nodes from different
        /// layers stop the command before any transaction starts.
        /// </summary>
        public void MakeSubGraph(System.Type type)
        {
            GoSelection selection = base.Selection;
            GoCollection coll = new GoCollection();
            GoObject parentGoObject = null;
            GoLayer aLayer = null;
            bool flag = true;
            foreach (GoObject obj2 in selection)
            {
                if (obj2 is IGoNode)
                {
                    coll.Add(obj2);
                    if (flag)
                    {
                        flag = false;
                        parentGoObject = obj2.Parent;
                        aLayer = obj2.Layer;
                    }
                    else
                    {
                        // The first node sets the starting parent and layer; each later node
                        // narrows the parent to the common ancestor.
                        parentGoObject = GoObject.FindCommonParent(parentGoObject, obj2);
                        if (obj2.Layer != aLayer)
                        {
                            this.DisplayMessage(GeneralForm.Wrn_Mix_Layers);
                            return;
                        }
                    }
                }
            }
            if (coll.IsEmpty)
            {
                this.DisplayMessage(GeneralForm.Wrn_Select_Node);
            }
            else
            {
                base.StartTransaction();
                // The dragging tool widens the node set into the effective selection that is moved
                // into the group.
                GoSelection effectiveSelection = ((SubGraphDraggingTool)base.FindMouseTool(typeof(SubGraphDraggingTool))).ComputeEffectiveSelection(coll, true);
                GoSubGraph subGraph = (GoSubGraph) Activator.CreateInstance(type);
                subGraph.Text = "Nieuwe groep" + this.myCounter++;
                subGraph.Position = effectiveSelection.Primary.Position;
                if (parentGoObject is GoSubGraph)
                {
                    ((GoSubGraph)parentGoObject).Add(subGraph);
                }
                else
                {
                    base.Document.Add(subGraph);
                }
                // The group is attached to its parent before the members are moved in with
                // reparenting, and it then becomes the only selection.
                subGraph.AddCollection(effectiveSelection, true);
                selection.Select(subGraph);
                base.FinishTransaction("grouped subgraph");
            }
        }

        /// <summary>
        /// Subgraphs are copied to a separate collection first, because UnGroupUnit clears and
        /// refills Selection, which would disturb a loop running over it. Each group is undone in
        /// its own transaction.
        /// </summary>
        public void UnGroupUnits()
        {
            if (base.Selection != null)
            {
                GoCollection items = new GoCollection();
                foreach (GoObject obj2 in base.Selection)
                {
                    if (obj2 is GoSubGraph)
                    {
                        items.Add(obj2);
                    }
                }
                foreach (GoObject obj3 in items)
                {
                    this.UnGroupUnit(obj3 as GoSubGraph);
                }
            }
        }

        /// <summary>
        /// Moves the group's freed objects into the group's parent subgraph, or into its layer if
        /// it has none. It then removes the group and selects the freed objects.
        /// </summary>
        public void UnGroupUnit(GoSubGraph sg)
        {
            if (sg == null)
            {
                this.DisplayMessage("Select a GoSubGraph");
            }
            else
            {
                base.StartTransaction();
                GoCollection objs = this.GetGoObjects(sg);
                if (sg.Parent is GoSubGraph)
                {
                    ((GoSubGraph)sg.Parent).AddCollection(objs, true);
                }
                else
                {
                    // In the layer case, any freed link not already in the document's links layer
                    // is moved there.
                    GoLayer layer = sg.Layer;
                    layer.AddCollection(objs, true);
                    GoLayer linksLayer = layer.Document.LinksLayer;
                    foreach (GoObject obj2 in objs)
                    {
                        IGoLink link = obj2 as IGoLink;
                        if ((link != null) && (link.GoObject.Layer != linksLayer))
                        {
                            linksLayer.Add(link.GoObject);
                        }
                    }
                }
                // The group is removed only after its contents have been moved out, so they
                // survive its removal.
                sg.Remove();
                GoSelection selection = base.Selection;
                selection.Clear();
                foreach (GoObject obj3 in objs)
                {
                    selection.Add(obj3);
                }
                base.FinishTransaction("ungrouped subgraph");
            }
        }

        /// <summary>
        /// Gathers what ungrouping sg frees. Only sg is read, not the rest of the selection: a
        /// TreeSubGraph contributes its children, without its handle, label and port, and a group
        /// among them stays whole. sg is expanded first.
        /// </summary>
        private GoCollection GetGoObjects(GoSubGraph sg)
        {
            sg.Expand();
            GoCollection coll = new GoCollection();
            foreach (GoObject obj2 in new GoObject[] { sg })
            {
                if (((obj2 != sg.Handle) && (obj2 != sg.Label)) && (obj2 != sg.Port))
                {
                    if (obj2 is TreeSubGraph)
                    {
                        this.FetchFromTreeSubGraph(obj2, coll);
                    }
                    else
                    {
                        GoLink link = obj2 as GoLink;
                        if ((link == null) || (!(link.ToNode is GoSubGraph) && !(link.FromNode is GoSubGraph)))
                        {
                            coll.Add(obj2);
                        }
                    }
                }
            }
            return coll;
        }

        /// <summary>
        /// obj must be a TreeSubGraph, which the caller checks first. Every child except the
        /// handle, label and port is collected.
        /// </summary>
        private void FetchFromTreeSubGraph(GoObject obj, GoCollection coll)
        {
            TreeSubGraph subGraph = obj as TreeSubGraph;
            foreach (GoObject child in subGraph)
            {
                if ((child != subGraph.Handle) && (child != subGraph.Label) && (child != subGraph.Port))
                {
                    coll.Add(child);
                }
            }
        }

        /// <summary>
        /// Writes to the document's stored location when one is set and the document is writable;
        /// otherwise it falls back to SaveAs. FileMode.Create truncates an existing file. Errors
        /// show a dialog and return false, and the stream is closed in every case.
        /// </summary>
        public virtual bool Save()
        {
            string location = this.Doc.Location;
            if (location != "" && !this.Doc.IsReadOnly)
            {
                FileStream stream = null;
                try
                {
                    stream = File.Open(location, FileMode.Create);
                    this.Doc.Store(stream, location);
                }
                catch (Exception exception)
                {
                    CommonDialogs.ShowErrorDialog(exception);
                    return false;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                return true;
            }
            return this.SaveAs();
        }

        /// <summary>
        /// When no stream is passed, one is opened at path. Failures return false without a dialog.
        /// A stream passed in is flushed but not closed here.
        /// </summary>
        public bool Save(System.IO.Stream file, string path = null)
        {
            // Only a stream opened here is closed here. If both file and path are null, the
            // FileStream constructor throws and the method returns false.
            bool ownsStream = false;
            try
            {
                if (file == null)
                {
                    file = new FileStream(path, FileMode.Create);
                    ownsStream = true;
                }
                this.Doc.Store(file, path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (file != null)
                {
                    // Flush runs even after a failed Store, so partial output reaches the stream.
                    file.Flush();
                    if (ownsStream)
                    {
                        file.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false on cancel. Like Save, it truncates the chosen file, reports errors in a
        /// dialog and closes the stream in every case.
        /// </summary>
        public virtual bool SaveAs()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FileStream stream = null;
                string location = dialog.FileName;
                try
                {
                    stream = File.Open(location, FileMode.Create);
                    this.Doc.Store(stream, location);
                }
                catch (Exception exception)
                {
                    CommonDialogs.ShowErrorDialog(exception);
                    return false;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each APUNode label takes its visibility from AppStatus.IsShowLabel.
        /// </summary>
        public void SetBottomLabelVisibility(bool visibility)
        {
            foreach (GoObject obj2 in base.Document)
            {
                APUNode node = obj2 as APUNode;
                if (node != null)
                {
                    node.BottomLabel.Visible = AppStatus.IsShowLabel;
                }
            }
        }

        /// <summary>
        /// Sets each APUNode's label to its UniqueId, name property or description property; any
        /// other enum value leaves the label unchanged.
        /// </summary>
        public void SetBottomLabelText(UnitBottomLabelType type)
        {
            foreach (GoObject obj2 in base.Document)
            {
                APUNode node = obj2 as APUNode;
                if (node != null)
                {
                    switch (type)
                    {
                        case UnitBottomLabelType.ShortName:
                            node.BottomLabel.Text = node.UniqueId;
                            break;

                        case UnitBottomLabelType.Name:
                            node.BottomLabel.Text = node.data.naam.propertyValue;
                            break;

                        case UnitBottomLabelType.Description:
                            node.BottomLabel.Text = node.data.omschrijving.propertyValue;
                            break;
                    }
                }
            }
        }
    }
}

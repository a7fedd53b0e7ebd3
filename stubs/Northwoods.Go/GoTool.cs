// Stand-in for the diagram library used by the program (Northwoods.Go): the mouse tools of a view.
namespace Northwoods.Go
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A way of handling the mouse in a view (dragging, drawing a link, ...). The view offers a
    /// left button press to its tools in turn; the first whose <see cref="CanStart"/> agrees is
    /// started and gets the mouse until the button goes up, then it is stopped. The tools read
    /// the mouse from the view's <see cref="GoView.LastInput"/>.
    /// </summary>
    public abstract class GoTool
    {
        protected GoTool(GoView view)
        {
            this.View = view;
        }

        public GoView View { get; }

        /// <summary>Whether the tool takes the gesture that starts with the view's last input.</summary>
        public virtual bool CanStart() => false;

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void DoMouseDown()
        {
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
        }

        /// <summary>Draws, in document coordinates, what the gesture under way shows.</summary>
        internal virtual void PaintFeedback(Graphics g)
        {
        }

        internal static Pen FeedbackPen()
        {
            return new Pen(Color.DimGray, 0) { DashStyle = DashStyle.Dash };
        }
    }

    /// <summary>
    /// Selects the object pressed and moves the selection while the mouse moves (with Ctrl held
    /// when the drag starts, it moves copies of the selection). Released without moving, it was
    /// a click: the clicked object becomes the selection (Ctrl: is added, or taken out when it
    /// was selected) and the view raises ObjectSingleClicked.
    /// </summary>
    public class GoToolDragging : GoTool
    {
        private GoObject part;
        private GoObject obj;
        private bool wasSelected;
        private Point pressed;
        private PointF start;
        private PointF origin;
        private bool dragging;
        private bool copying;
        private GoSelection moving;
        private SizeF offset;

        public GoToolDragging(GoView view)
            : base(view)
        {
        }

        public override bool CanStart()
        {
            GoInputEventArgs input = this.View.LastInput;
            if (input.Buttons != MouseButtons.Left)
            {
                return false;
            }
            this.part = this.View.PickObject(true, false, input.DocPoint, false);
            return this.part != null;
        }

        public override void Start()
        {
            GoInputEventArgs input = this.View.LastInput;
            this.obj = GoView.SelectableOf(this.part);
            this.wasSelected = this.View.Selection.Contains(this.obj);
            if (!this.wasSelected)
            {
                if (input.ControlDown)
                {
                    this.View.Selection.Add(this.obj);
                }
                else
                {
                    this.View.Selection.Select(this.obj);
                }
            }
            this.pressed = input.ViewPoint;
            this.start = input.DocPoint;
            this.dragging = false;
            this.copying = false;
            this.offset = SizeF.Empty;
        }

        public override void DoMouseMove()
        {
            if (!this.dragging && (!this.View.IsBeyondDragSize(this.pressed) || !BeginDrag()))
            {
                return;
            }
            PointF p = this.View.LastInput.DocPoint;
            SizeF total = new SizeF(p.X - this.start.X, p.Y - this.start.Y);
            if (this.View.GridSnapDrag == GoViewSnapStyle.Jump)
            {
                PointF snapped = GoView.SnapPoint(new PointF(this.origin.X + total.Width, this.origin.Y + total.Height));
                total = new SizeF(snapped.X - this.origin.X, snapped.Y - this.origin.Y);
            }
            if (this.View.DragsRealtime)
            {
                this.View.MoveSelection(this.moving, total - this.offset, false);
            }
            this.offset = total;
            this.View.Invalidate();
        }

        public override void DoMouseUp()
        {
            if (this.dragging)
            {
                DoMouseMove();
                if (!this.View.DragsRealtime)
                {
                    this.View.MoveSelection(this.moving, this.offset, false);
                }
                FinishDrag();
                return;
            }
            if (this.View.LastInput.ControlDown)
            {
                if (this.wasSelected)
                {
                    this.View.Selection.Remove(this.obj);
                }
            }
            else
            {
                this.View.Selection.Select(this.obj);
            }
            this.View.RaiseObjectSingleClicked(this.part, this.View.LastInput);
        }

        public override void Stop()
        {
            if (this.dragging)
            {
                FinishDrag();
            }
            this.part = null;
            this.obj = null;
            this.moving = null;
        }

        /// <summary>Starts moving (or copying) the selection as one transaction; false when the document may not change.</summary>
        private bool BeginDrag()
        {
            GoView view = this.View;
            if (!view.Selection.Contains(this.obj) || !view.CanInsertObjects())
            {
                return false;
            }
            view.StartTransaction();
            this.dragging = true;
            this.copying = view.LastInput.ControlDown && view.CanCopyObjects();
            if (this.copying)
            {
                GoCopyDictionary env = view.Document.CopyFromCollection(view.Selection);
                GoObject[] copies = view.Selection.Select(o => env[o]).Where(c => c != null && c.Document == view.Document).ToArray();
                this.obj = env[this.obj] ?? copies.FirstOrDefault();
                view.Selection.Clear();
                foreach (GoObject copy in copies)
                {
                    view.Selection.Add(copy);
                }
            }
            this.moving = ComputeEffectiveSelection(view.Selection, true);
            this.origin = this.obj != null ? this.obj.Location : this.start;
            return true;
        }

        private void FinishDrag()
        {
            this.dragging = false;
            this.View.FinishTransaction(this.copying ? "Drag Copy" : "Move Selection");
            if (this.copying)
            {
                this.View.RaiseSelectionCopied();
            }
        }

        /// <summary>While the objects move only on release, an outline shows where they will go.</summary>
        internal override void PaintFeedback(Graphics g)
        {
            if (!this.dragging || this.View.DragsRealtime || this.moving == null || this.moving.IsEmpty)
            {
                return;
            }
            RectangleF r = GoDocument.ComputeBounds(this.moving, this.View);
            r.Offset(this.offset.Width, this.offset.Height);
            using (Pen pen = FeedbackPen())
            {
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        /// <summary>
        /// The objects that move when <paramref name="coll"/> is dragged: those not inside another
        /// of them and, when <paramref name="move"/>, the links that join two of them.
        /// </summary>
        public virtual GoSelection ComputeEffectiveSelection(IGoCollection coll, bool move)
        {
            GoSelection result = new GoSelection(null);
            foreach (GoObject obj in coll)
            {
                if (!coll.Any(o => o != obj && obj.IsChildOf(o)))
                {
                    result.Add(obj);
                }
            }
            if (move)
            {
                foreach (GoNode node in result.OfType<GoNode>().ToList())
                {
                    foreach (IGoLink link in node.Links)
                    {
                        GoObject other = link.GetOtherNode(node)?.GoObject;
                        GoObject linkObj = link.GoObject;
                        if (other != null && result.Any(o => o == other || other.IsChildOf(o)) && !result.Any(o => linkObj.IsChildOf(o)))
                        {
                            result.Add(linkObj);
                        }
                    }
                }
            }
            return result;
        }
    }

    /// <summary>Base of the tools that draw a new link or move an end of a link.</summary>
    public abstract class GoToolLinking : GoTool
    {
        protected GoToolLinking(GoView view)
            : base(view)
        {
        }

        /// <summary>The link whose end is being moved; it does not count among its ports' links.</summary>
        internal IGoLink Relinked { get; set; }

        /// <summary>
        /// Whether a link may go from <paramref name="fromPort"/> to <paramref name="toPort"/>:
        /// the ports allow it, join two different nodes, and a single-link port has no link yet.
        /// </summary>
        public virtual bool IsValidLink(IGoPort fromPort, IGoPort toPort)
        {
            GoPort from = fromPort as GoPort;
            GoPort to = toPort as GoPort;
            if (from == null || to == null || !from.IsValidFrom || !to.IsValidTo || from.Node == to.Node)
            {
                return false;
            }
            return !(from.IsValidSingleLink && OtherLinks(from) > 0) && !(to.IsValidSingleLink && OtherLinks(to) > 0);
        }

        private int OtherLinks(GoPort port) => port.Links.Count(l => l != this.Relinked);

        /// <summary>Adds a link of the view's <see cref="GoView.NewLinkClass"/> from <paramref name="fromPort"/> to <paramref name="toPort"/>.</summary>
        public virtual IGoLink CreateLink(IGoPort fromPort, IGoPort toPort)
        {
            IGoLink link = (IGoLink)Activator.CreateInstance(this.View.NewLinkClass);
            if (link is GoLabeledLink labeled)
            {
                labeled.Orthogonal = this.View.NewGoLabeledLink.Orthogonal;
            }
            link.FromPort = fromPort;
            link.ToPort = toPort;
            this.View.Document.Add(link.GoObject);
            return link;
        }

        /// <summary>A dashed line from <paramref name="a"/> to the port aimed at or the mouse, and a frame around that port.</summary>
        internal void PaintLine(Graphics g, PointF a, GoPort target)
        {
            PointF b = target != null ? target.Center : this.View.LastInput.DocPoint;
            using (Pen pen = FeedbackPen())
            {
                g.DrawLine(pen, a, b);
                if (target != null)
                {
                    RectangleF r = target.Bounds;
                    r.Inflate(2, 2);
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
            }
        }
    }

    /// <summary>
    /// Draws a new link from a port to another port. Pressed on a port that only takes links in,
    /// it draws the link backwards: from the port it is released on.
    /// </summary>
    public class GoToolLinkingNew : GoToolLinking
    {
        private GoPort origin;
        private GoPort target;
        private bool forward;
        private Point pressed;
        private bool moved;

        public GoToolLinkingNew(GoView view)
            : base(view)
        {
        }

        public override bool CanStart()
        {
            GoInputEventArgs input = this.View.LastInput;
            if (input.Buttons != MouseButtons.Left || !this.View.CanInsertObjects())
            {
                return false;
            }
            GoPort port = this.View.PickPort(input.DocPoint);
            return port != null && port.Style != GoPortStyle.None && (port.IsValidFrom || port.IsValidTo);
        }

        public override void Start()
        {
            this.origin = this.View.PickPort(this.View.LastInput.DocPoint);
            this.target = null;
            this.pressed = this.View.LastInput.ViewPoint;
            this.moved = false;
        }

        public override void DoMouseMove()
        {
            this.moved |= this.View.IsBeyondDragSize(this.pressed);
            this.target = FindTarget();
            this.View.Invalidate();
        }

        /// <summary>Adds the link when released on a port it may join; released where it was pressed, it was a click on the port.</summary>
        public override void DoMouseUp()
        {
            this.target = FindTarget();
            if (this.target == null)
            {
                if (!this.moved && !this.View.IsBeyondDragSize(this.pressed))
                {
                    this.View.DoSingleClick(this.View.LastInput);
                }
                return;
            }
            this.View.StartTransaction();
            if (this.forward)
            {
                CreateLink(this.origin, this.target);
            }
            else
            {
                CreateLink(this.target, this.origin);
            }
            this.View.FinishTransaction("New Link");
        }

        public override void Stop()
        {
            this.origin = null;
            this.target = null;
        }

        /// <summary>The port under the mouse that a link from (or, backwards, to) the origin may join.</summary>
        private GoPort FindTarget()
        {
            GoPort port = this.View.PickPort(this.View.LastInput.DocPoint);
            if (port == null || port == this.origin)
            {
                return null;
            }
            if (this.origin.IsValidFrom && IsValidLink(this.origin, port))
            {
                this.forward = true;
                return port;
            }
            if (this.origin.IsValidTo && IsValidLink(port, this.origin))
            {
                this.forward = false;
                return port;
            }
            return null;
        }

        internal override void PaintFeedback(Graphics g)
        {
            if (this.origin != null)
            {
                PaintLine(g, this.origin.Center, this.target);
            }
        }
    }

    /// <summary>Moves an end of a selected link, grabbed at its handle, to another port.</summary>
    public class GoToolRelinking : GoToolLinking
    {
        /// <summary>How near (in pixels) to a link's end a press grabs it.</summary>
        private const float Reach = 6;

        private IGoLink link;
        private bool fromEnd;
        private GoPort target;

        public GoToolRelinking(GoView view)
            : base(view)
        {
        }

        public override bool CanStart()
        {
            GoInputEventArgs input = this.View.LastInput;
            if (input.Buttons != MouseButtons.Left || !this.View.CanInsertObjects())
            {
                return false;
            }
            return FindEnd(input.ViewPoint) != null;
        }

        public override void Start()
        {
            this.link = FindEnd(this.View.LastInput.ViewPoint);
            this.Relinked = this.link;
            this.target = null;
        }

        public override void DoMouseMove()
        {
            this.target = FindTarget();
            this.View.Invalidate();
        }

        public override void DoMouseUp()
        {
            this.target = FindTarget();
            if (this.target == null)
            {
                return;
            }
            this.View.StartTransaction();
            if (this.fromEnd)
            {
                this.link.FromPort = this.target;
            }
            else
            {
                this.link.ToPort = this.target;
            }
            this.View.FinishTransaction("Relink");
        }

        public override void Stop()
        {
            this.link = null;
            this.Relinked = null;
            this.target = null;
        }

        /// <summary>The selected link with an end at <paramref name="viewPoint"/> (setting which end), or null.</summary>
        private IGoLink FindEnd(Point viewPoint)
        {
            foreach (IGoLink l in this.View.Selection.OfType<IGoLink>())
            {
                if (l.FromPort == null || l.ToPort == null || l.GoObject.Document != this.View.Document)
                {
                    continue;
                }
                foreach (bool from in new[] { false, true })
                {
                    PointF end = this.View.ConvertDocToView((from ? l.FromPort : l.ToPort).GoObject.Center);
                    if (Math.Abs(end.X - viewPoint.X) <= Reach && Math.Abs(end.Y - viewPoint.Y) <= Reach)
                    {
                        this.fromEnd = from;
                        return l;
                    }
                }
            }
            return null;
        }

        /// <summary>Another port under the mouse that the grabbed end may move to.</summary>
        private GoPort FindTarget()
        {
            GoPort port = this.View.PickPort(this.View.LastInput.DocPoint);
            if (port == null || port == (this.fromEnd ? this.link.FromPort : this.link.ToPort))
            {
                return null;
            }
            bool valid = this.fromEnd ? IsValidLink(port, this.link.ToPort) : IsValidLink(this.link.FromPort, port);
            return valid ? port : null;
        }

        internal override void PaintFeedback(Graphics g)
        {
            if (this.link != null)
            {
                PaintLine(g, (this.fromEnd ? this.link.ToPort : this.link.FromPort).GoObject.Center, this.target);
            }
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): links between ports.
namespace Northwoods.Go
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>A link from one port to another.</summary>
    public interface IGoLink
    {
        GoObject GoObject { get; }

        IGoPort FromPort { get; set; }

        IGoPort ToPort { get; set; }

        IGoNode FromNode { get; }

        IGoNode ToNode { get; }

        /// <summary>The node at the end of the link that is not <paramref name="node"/>.</summary>
        IGoNode GetOtherNode(IGoNode node);
    }

    public enum GoLinkAdjustingStyle
    {
        Calculate,
        Scale
    }

    /// <summary>A line, which can be highlighted with a second pen.</summary>
    [Serializable]
    public class GoStroke : GoShape
    {
        public const int ChangedHighlight = 1401;

        private bool highlight;
        private SerializablePen highlightPen;

        public bool Highlight
        {
            get { return this.highlight; }
            set
            {
                if (this.highlight != value)
                {
                    this.highlight = value;
                    RaiseChanged(ChangedHighlight, !value, value);
                }
            }
        }

        /// <summary>The pen drawn under the line while highlighted; null until set.</summary>
        public Pen HighlightPen
        {
            get { return this.highlightPen?.Pen; }
            set { this.highlightPen = SerializablePen.From(value); }
        }
    }

    /// <summary>
    /// A link drawn as a line from its from-port to its to-port. Setting a port puts the link in
    /// that port's list of links; a link taken out of its document leaves the ports outside it.
    /// </summary>
    [Serializable]
    public class GoLink : GoStroke, IGoLink
    {
        public const int ChangedFromPort = 1302;
        public const int ChangedToPort = 1303;

        private GoPort fromPort;
        private GoPort toPort;
        private GoLabeledLink owner;
        private bool orthogonal;
        private GoLinkAdjustingStyle adjustingStyle;

        /// <summary>The link the ports know: the labeled link this one draws, or this one.</summary>
        public GoObject GoObject => (GoObject)this.owner ?? this;

        internal GoLabeledLink Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        private IGoLink Abstract => (IGoLink)this.GoObject;

        public IGoPort FromPort
        {
            get { return this.fromPort; }
            set { SetPort(true, value as GoPort); }
        }

        public IGoPort ToPort
        {
            get { return this.toPort; }
            set { SetPort(false, value as GoPort); }
        }

        public IGoNode FromNode => this.fromPort?.Node;

        public IGoNode ToNode => this.toPort?.Node;

        public IGoNode GetOtherNode(IGoNode node) => node == this.FromNode ? this.ToNode : this.FromNode;

        /// <summary>Whether the line runs in horizontal and vertical segments.</summary>
        public bool Orthogonal
        {
            get { return this.orthogonal; }
            set { this.orthogonal = value; }
        }

        public GoLinkAdjustingStyle AdjustingStyle
        {
            get { return this.adjustingStyle; }
            set { this.adjustingStyle = value; }
        }

        /// <summary>
        /// Works the route out again from the ports. The route always follows the ports here,
        /// so this only reports the change for the views to redraw.
        /// </summary>
        public void CalculateStroke()
        {
            RaiseChanged(ChangedBounds, this.Bounds, this.Bounds);
        }

        /// <summary>The rectangle spanned by the centers of the two ports; links follow their ports.</summary>
        public override RectangleF Bounds
        {
            get
            {
                if (this.fromPort == null || this.toPort == null)
                {
                    return base.Bounds;
                }
                PointF a = this.fromPort.Center;
                PointF b = this.toPort.Center;
                return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            }
            set
            {
                if (this.fromPort == null || this.toPort == null)
                {
                    base.Bounds = value;
                }
            }
        }

        /// <summary>
        /// The route of the line: straight from the center of the from-port to the center of the
        /// to-port or, when <see cref="Orthogonal"/>, across and down and across again; null
        /// while an end is open.
        /// </summary>
        internal PointF[] GetPoints()
        {
            if (this.fromPort == null || this.toPort == null)
            {
                return null;
            }
            PointF a = this.fromPort.Center;
            PointF b = this.toPort.Center;
            if (!this.orthogonal || a.X == b.X || a.Y == b.Y)
            {
                return new[] { a, b };
            }
            float mid = (a.X + b.X) / 2;
            return new[] { a, new PointF(mid, a.Y), new PointF(mid, b.Y), b };
        }

        internal override bool ContainsPoint(PointF p)
        {
            PointF[] points = GetPoints();
            if (points == null)
            {
                return false;
            }
            for (int i = 1; i < points.Length; i++)
            {
                if (DistanceSquared(p, points[i - 1], points[i]) <= 16)
                {
                    return true;
                }
            }
            return false;
        }

        private static float DistanceSquared(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float len2 = dx * dx + dy * dy;
            float t = len2 > 0 ? Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2)) : 0;
            float ex = a.X + t * dx - p.X;
            float ey = a.Y + t * dy - p.Y;
            return ex * ex + ey * ey;
        }

        /// <summary>The line (over the highlight pen when highlighted) with an arrowhead at the to-port.</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            PointF[] points = GetPoints();
            if (points == null)
            {
                return;
            }
            if (this.Highlight && this.HighlightPen != null)
            {
                g.DrawLines(this.HighlightPen, points);
            }
            Pen pen = this.Pen ?? Pens.Black;
            g.DrawLines(pen, points);
            PointF tip = points[points.Length - 1];
            PointF from = points[points.Length - 2];
            float dx = tip.X - from.X;
            float dy = tip.Y - from.Y;
            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len < 1)
            {
                return;
            }
            // The tip stops at the edge of the to-port rather than at its center.
            RectangleF port = this.toPort.Bounds;
            float back = Math.Min(len, Math.Abs(dx) >= Math.Abs(dy) ? port.Width / 2 : port.Height / 2);
            dx /= len;
            dy /= len;
            tip = new PointF(tip.X - dx * back, tip.Y - dy * back);
            const float Size = 8;
            PointF baseCenter = new PointF(tip.X - dx * Size, tip.Y - dy * Size);
            using (SolidBrush brush = new SolidBrush(pen.Color))
            {
                g.FillPolygon(brush, new[]
                {
                    tip,
                    new PointF(baseCenter.X - dy * Size / 2, baseCenter.Y + dx * Size / 2),
                    new PointF(baseCenter.X + dy * Size / 2, baseCenter.Y - dx * Size / 2)
                });
            }
        }

        private void SetPort(bool from, GoPort value)
        {
            GoPort old = from ? this.fromPort : this.toPort;
            if (old == value)
            {
                return;
            }
            if (old != null && old != (from ? this.toPort : this.fromPort))
            {
                old.RemoveLink(this.Abstract);
            }
            if (from)
            {
                this.fromPort = value;
            }
            else
            {
                this.toPort = value;
            }
            value?.AddLink(this.Abstract);
            RaiseChanged(from ? ChangedFromPort : ChangedToPort, old, value);
        }

        /// <summary>Puts the link back into the lists of its ports (when it comes into a document).</summary>
        internal void AttachToPorts()
        {
            this.fromPort?.AddLink(this.Abstract);
            this.toPort?.AddLink(this.Abstract);
        }

        /// <summary>Takes the link out of the lists of those of its ports that are not among <paramref name="removed"/>.</summary>
        internal void DetachFromPorts(ICollection<GoObject> removed)
        {
            if (this.fromPort != null && !removed.Contains(this.fromPort))
            {
                this.fromPort.RemoveLink(this.Abstract);
            }
            if (this.toPort != null && !removed.Contains(this.toPort))
            {
                this.toPort.RemoveLink(this.Abstract);
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoLink copy = (GoLink)base.CopyObject(env);
            copy.fromPort = null;
            copy.toPort = null;
            copy.owner = null;
            env.DelayLink(this);
            return copy;
        }
    }

    /// <summary>A link made as a group, so that labels could go along its line; its line is a <see cref="GoLink"/> part.</summary>
    [Serializable]
    public class GoLabeledLink : GoGroup, IGoLink
    {
        private GoLink realLink;

        public GoLabeledLink()
        {
            this.realLink = new GoLink();
            this.realLink.Owner = this;
            Add(this.realLink);
        }

        public GoObject GoObject => this;

        public IGoPort FromPort
        {
            get { return this.realLink.FromPort; }
            set { this.realLink.FromPort = value; }
        }

        public IGoPort ToPort
        {
            get { return this.realLink.ToPort; }
            set { this.realLink.ToPort = value; }
        }

        public IGoNode FromNode => this.realLink.FromNode;

        public IGoNode ToNode => this.realLink.ToNode;

        public IGoNode GetOtherNode(IGoNode node) => this.realLink.GetOtherNode(node);

        public bool Highlight
        {
            get { return this.realLink.Highlight; }
            set { this.realLink.Highlight = value; }
        }

        public Pen HighlightPen
        {
            get { return this.realLink.HighlightPen; }
            set { this.realLink.HighlightPen = value; }
        }

        public bool Orthogonal
        {
            get { return this.realLink.Orthogonal; }
            set { this.realLink.Orthogonal = value; }
        }

        public GoLinkAdjustingStyle AdjustingStyle
        {
            get { return this.realLink.AdjustingStyle; }
            set { this.realLink.AdjustingStyle = value; }
        }

        public void CalculateStroke()
        {
            this.realLink.CalculateStroke();
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoLabeledLink copy = (GoLabeledLink)base.CopyObject(env);
            copy.realLink = (GoLink)env.Copy(this.realLink);
            copy.realLink.Owner = copy;
            return copy;
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): groups and nodes.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Resources;

    /// <summary>A collection of diagram objects: a document, a layer, a group, a selection.</summary>
    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
    }

    /// <summary>An object made of parts (its children). Its bounds are those of its visible parts.</summary>
    [Serializable]
    public class GoGroup : GoObject, IGoCollection
    {
        /// <summary>Sub hints of <see cref="GoDocument.ChangedObject"/> for a part added to or taken from the group.</summary>
        public const int InsertedPart = 1051;
        public const int RemovedPart = 1052;

        private List<GoObject> children = new List<GoObject>();
        [NonSerialized]
        private bool layingOut;

        internal List<GoObject> Children => this.children;

        public int Count => this.children.Count;

        public override RectangleF Bounds
        {
            get
            {
                RectangleF r = RectangleF.Empty;
                bool any = false;
                foreach (GoObject child in this.children)
                {
                    if (child.Visible)
                    {
                        r = any ? RectangleF.Union(r, child.Bounds) : child.Bounds;
                        any = true;
                    }
                }
                return any ? r : base.Bounds;
            }
            set
            {
                RectangleF old = this.Bounds;
                if (old == value)
                {
                    return;
                }
                if (this.children.Count == 0)
                {
                    base.Bounds = value;
                    return;
                }
                // Moves the parts along; a new size scales them about the group's corner.
                float sx = old.Width > 0 ? value.Width / old.Width : 1;
                float sy = old.Height > 0 ? value.Height / old.Height : 1;
                this.layingOut = true;
                try
                {
                    foreach (GoObject child in this.children.ToArray())
                    {
                        RectangleF b = child.Bounds;
                        child.Bounds = new RectangleF(value.X + (b.X - old.X) * sx, value.Y + (b.Y - old.Y) * sy, b.Width * sx, b.Height * sy);
                    }
                }
                finally
                {
                    this.layingOut = false;
                }
                Layout(null);
            }
        }

        public virtual void Add(GoObject obj)
        {
            if (obj != null && obj != this && obj.Parent != this)
            {
                obj.MoveInto(this, null);
            }
        }

        public virtual void Remove(GoObject obj)
        {
            if (obj != null && obj.Parent == this)
            {
                obj.MoveInto(null, null);
            }
        }

        /// <summary>Removes every part.</summary>
        public virtual void Clear()
        {
            foreach (GoObject child in this.children.ToArray())
            {
                Remove(child);
            }
        }

        /// <summary>
        /// Moves the objects of <paramref name="coll"/> into this group. With
        /// <paramref name="reparentLinks"/> the links of moved nodes are moved to the group that
        /// holds both their ends.
        /// </summary>
        public void AddCollection(IGoCollection coll, bool reparentLinks)
        {
            AddCollection(coll, reparentLinks, this, null);
        }

        internal static void AddCollection(IGoCollection coll, bool reparentLinks, GoGroup group, GoLayer layer)
        {
            GoObject[] objs = coll.ToArray();
            foreach (GoObject obj in objs)
            {
                if (obj != group)
                {
                    obj.MoveInto(group, layer);
                }
            }
            if (reparentLinks)
            {
                foreach (GoNode node in objs.OfType<GoNode>())
                {
                    foreach (IGoLink link in node.Links)
                    {
                        ReparentLink(link, layer);
                    }
                }
            }
        }

        private static void ReparentLink(IGoLink link, GoLayer layer)
        {
            GoObject from = link.FromNode?.GoObject;
            GoObject to = link.ToNode?.GoObject;
            if (from == null || to == null)
            {
                return;
            }
            GoObject common = FindCommonParent(from, to);
            while (common != null && !(common is GoSubGraph))
            {
                common = common.Parent;
            }
            GoObject obj = link.GoObject;
            if (common != null)
            {
                if (obj.Parent != common)
                {
                    ((GoSubGraph)common).Add(obj);
                }
            }
            else if (obj.Parent != null)
            {
                (obj.Document?.LinksLayer ?? layer)?.Add(obj);
            }
        }

        public IEnumerator<GoObject> GetEnumerator() => ((IEnumerable<GoObject>)this.children.ToArray()).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGroup copy = (GoGroup)base.CopyObject(env);
            copy.children = new List<GoObject>();
            foreach (GoObject child in this.children)
            {
                env.Copy(child).AttachCopy(copy);
            }
            return copy;
        }

        /// <summary>Places the parts after <paramref name="childChanged"/> (null: anything) changed.</summary>
        protected virtual void LayoutChildren(GoObject childChanged)
        {
        }

        /// <summary>Whether <paramref name="child"/> is a diagram item held by this group rather than a part of it.</summary>
        internal virtual bool HoldsItem(GoObject child) => false;

        internal void OnChildBoundsChanged(GoObject child)
        {
            if (!this.layingOut)
            {
                Layout(child);
            }
        }

        internal void OnPartsChanged()
        {
            Layout(null);
        }

        private void Layout(GoObject childChanged)
        {
            if (this.layingOut)
            {
                return;
            }
            this.layingOut = true;
            try
            {
                LayoutChildren(childChanged);
            }
            finally
            {
                this.layingOut = false;
            }
            this.Parent?.OnChildBoundsChanged(this);
        }

        internal override GoObject Pick(PointF p)
        {
            if (!this.Visible)
            {
                return null;
            }
            for (int i = this.children.Count - 1; i >= 0; i--)
            {
                GoObject obj = this.children[i].Pick(p);
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>Draws the visible parts, first part first.</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject child in this.children)
            {
                if (child.Visible)
                {
                    child.Paint(g, view);
                }
            }
        }
    }

    /// <summary>A node of the graph: a group whose ports join it to links.</summary>
    public interface IGoNode
    {
        GoObject GoObject { get; }

        /// <summary>The nodes at the other end of the links coming in.</summary>
        IEnumerable<IGoNode> Sources { get; }

        /// <summary>The nodes at the other end of the links going out.</summary>
        IEnumerable<IGoNode> Destinations { get; }

        IEnumerable<IGoLink> SourceLinks { get; }

        IEnumerable<IGoLink> DestinationLinks { get; }
    }

    [Serializable]
    public class GoNode : GoGroup, IGoNode
    {
        private int partID = -1;
        private string toolTipText;

        /// <summary>Number given by the document when the node is added to it (-1 before).</summary>
        public int PartID
        {
            get { return this.partID; }
            set { this.partID = value; }
        }

        public string ToolTipText
        {
            get { return this.toolTipText; }
            set { this.toolTipText = value; }
        }

        /// <summary>The node's main text; none on a plain node.</summary>
        public virtual GoText Label => null;

        public virtual string Text
        {
            get { return this.Label?.Text; }
            set
            {
                if (this.Label != null)
                {
                    this.Label.Text = value;
                }
            }
        }

        /// <summary>The node's text where it has one (as a grid shows a node bound to it), else its type.</summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Text) ? base.ToString() : this.Text;
        }

        /// <summary>The node's ports, in the order of its parts.</summary>
        public GoNodePortEnumerator Ports => new GoNodePortEnumerator(this.Children.OfType<IGoPort>());

        /// <summary>Every link at any of the node's ports.</summary>
        public IEnumerable<IGoLink> Links => this.Ports.SelectMany(p => p.Links).Distinct().ToList();

        public IEnumerable<IGoLink> SourceLinks => this.Links.Where(l => l.ToNode == (IGoNode)this).ToList();

        public IEnumerable<IGoLink> DestinationLinks => this.Links.Where(l => l.FromNode == (IGoNode)this).ToList();

        public IEnumerable<IGoNode> Sources => this.SourceLinks.Select(l => l.FromNode).Where(n => n != null).Distinct().ToList();

        public IEnumerable<IGoNode> Destinations => this.DestinationLinks.Select(l => l.ToNode).Where(n => n != null).Distinct().ToList();

        public GoObject GoObject => this;

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoNode copy = (GoNode)base.CopyObject(env);
            copy.partID = -1;
            return copy;
        }
    }

    /// <summary>The ports of a node.</summary>
    public sealed class GoNodePortEnumerator : IEnumerable<IGoPort>
    {
        private readonly List<IGoPort> ports;

        internal GoNodePortEnumerator(IEnumerable<IGoPort> ports)
        {
            this.ports = ports.ToList();
        }

        public int Count => this.ports.Count;

        public IEnumerator<IGoPort> GetEnumerator() => this.ports.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A node drawn as an icon with an optional label above, a label below, input ports down
    /// its left side and output ports down its right side.
    /// </summary>
    [Serializable]
    public class GoGeneralNode : GoNode
    {
        private GoObject icon;
        private GoText topLabel;
        private GoText bottomLabel;
        private List<GoGeneralNodePort> leftPorts = new List<GoGeneralNodePort>();
        private List<GoGeneralNodePort> rightPorts = new List<GoGeneralNodePort>();

        /// <summary>
        /// Replaces all parts: an icon showing the image <paramref name="iconname"/> of
        /// <paramref name="res"/> (of <see cref="GoImage.DefaultResourceManager"/> when null), a
        /// top label when <paramref name="top"/> is not empty, a bottom label, and the given
        /// numbers of left and right ports, each with a port label.
        /// </summary>
        public virtual void Initialize(ResourceManager res, string iconname, string top, string bottom, int numinports, int numoutports)
        {
            Clear();
            GoNodeIcon nodeIcon = new GoNodeIcon();
            nodeIcon.ResourceManager = res;
            nodeIcon.Name = iconname;
            this.icon = nodeIcon;
            Add(nodeIcon);
            if (!string.IsNullOrEmpty(top))
            {
                this.topLabel = new GoText { Text = top };
                Add(this.topLabel);
            }
            this.bottomLabel = new GoText { Text = bottom ?? "" };
            Add(this.bottomLabel);
            for (int i = 0; i < numinports; i++)
            {
                AddPort(new GoGeneralNodePort { Label = new GoGeneralNodePortLabel() }, true);
            }
            for (int i = 0; i < numoutports; i++)
            {
                AddPort(new GoGeneralNodePort { Label = new GoGeneralNodePortLabel() }, false);
            }
        }

        public GoObject Icon => this.icon;

        public GoImage Image => this.icon as GoImage;

        public GoText BottomLabel => this.bottomLabel;

        public override GoText Label => this.bottomLabel ?? this.topLabel;

        public int LeftPortsCount => this.leftPorts.Count;

        public void AddRightPort(GoGeneralNodePort port)
        {
            AddPort(port, false);
        }

        /// <summary>The right port at <paramref name="i"/> (from the top), or null.</summary>
        public GoGeneralNodePort GetRightPort(int i)
        {
            return i >= 0 && i < this.rightPorts.Count ? this.rightPorts[i] : null;
        }

        public override GoObject SelectionObject => this.icon ?? this;

        /// <summary>The center of the icon.</summary>
        public override PointF Location
        {
            get { return this.icon != null ? this.icon.Center : base.Location; }
            set
            {
                PointF loc = this.Location;
                this.Position = new PointF(this.Left + value.X - loc.X, this.Top + value.Y - loc.Y);
            }
        }

        /// <summary>Links come out of the right ports and go into the left ports.</summary>
        private void AddPort(GoGeneralNodePort port, bool left)
        {
            (left ? this.leftPorts : this.rightPorts).Add(port);
            port.IsValidFrom = !left;
            port.IsValidTo = left;
            Add(port);
            if (port.Label != null)
            {
                Add(port.Label);
            }
        }

        protected override void LayoutChildren(GoObject childChanged)
        {
            ForgetRemovedParts();
            if (this.icon == null)
            {
                return;
            }
            RectangleF ib = this.icon.Bounds;
            float cx = ib.X + ib.Width / 2;
            if (this.topLabel != null)
            {
                this.topLabel.Position = new PointF(cx - this.topLabel.Width / 2, ib.Top - this.topLabel.Height);
            }
            if (this.bottomLabel != null)
            {
                this.bottomLabel.Position = new PointF(cx - this.bottomLabel.Width / 2, ib.Bottom);
            }
            PlacePorts(this.leftPorts, ib, true);
            PlacePorts(this.rightPorts, ib, false);
        }

        private static void PlacePorts(List<GoGeneralNodePort> ports, RectangleF ib, bool left)
        {
            for (int i = 0; i < ports.Count; i++)
            {
                GoGeneralNodePort port = ports[i];
                float y = ib.Top + ib.Height * (i + 1) / (ports.Count + 1);
                port.Position = new PointF(left ? ib.Left - port.Width : ib.Right, y - port.Height / 2);
                GoText label = port.Label;
                if (label != null)
                {
                    label.Position = new PointF(left ? port.Left - label.Width : port.Right, y - label.Height / 2);
                }
            }
        }

        /// <summary>Drops the references to parts that left the node (and the labels of its removed ports).</summary>
        private void ForgetRemovedParts()
        {
            if (this.icon != null && this.icon.Parent != this)
            {
                this.icon = null;
            }
            if (this.topLabel != null && this.topLabel.Parent != this)
            {
                this.topLabel = null;
            }
            if (this.bottomLabel != null && this.bottomLabel.Parent != this)
            {
                this.bottomLabel = null;
            }
            foreach (List<GoGeneralNodePort> ports in new[] { this.leftPorts, this.rightPorts })
            {
                foreach (GoGeneralNodePort port in ports.Where(p => p.Parent != this).ToList())
                {
                    ports.Remove(port);
                    if (port.Label != null && port.Label.Parent == this)
                    {
                        Remove(port.Label);
                    }
                }
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGeneralNode copy = (GoGeneralNode)base.CopyObject(env);
            copy.icon = env.Copy(this.icon);
            copy.topLabel = (GoText)env.Copy(this.topLabel);
            copy.bottomLabel = (GoText)env.Copy(this.bottomLabel);
            copy.leftPorts = this.leftPorts.Select(p => (GoGeneralNodePort)env.Copy(p)).ToList();
            copy.rightPorts = this.rightPorts.Select(p => (GoGeneralNodePort)env.Copy(p)).ToList();
            return copy;
        }
    }

    /// <summary>
    /// A node that holds other diagram objects (its members) inside a frame, with a label above
    /// the frame and a port covering it. The stand-in's subgraphs are always expanded.
    /// </summary>
    [Serializable]
    public class GoSubGraph : GoNode
    {
        private GoText label;
        private GoPort port;
        private Color backgroundColor = Color.LightGray;
        private Color borderPenColor = Color.Black;
        private float opacity = 1;
        private SizeF topLeftMargin = new SizeF(4, 4);
        private SizeF bottomRightMargin = new SizeF(4, 4);
        private int labelSpot;

        public GoSubGraph()
        {
            this.label = new GoText { Text = "", Editable = true };
            Add(this.label);
            this.port = CreatePort();
            if (this.port != null)
            {
                Add(this.port);
            }
        }

        /// <summary>Makes the port that covers the frame; called once by the constructor.</summary>
        protected virtual GoPort CreatePort() => new GoPort();

        public override GoText Label => this.label;

        public GoPort Port => this.port;

        /// <summary>The collapse handle; the stand-in has none.</summary>
        public GoObject Handle => null;

        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        public Color BorderPenColor
        {
            get { return this.borderPenColor; }
            set { this.borderPenColor = value; }
        }

        /// <summary>Opacity of the background, from 0 (clear) to 1 (solid).</summary>
        public float Opacity
        {
            get { return this.opacity; }
            set { this.opacity = value; }
        }

        public SizeF TopLeftMargin
        {
            get { return this.topLeftMargin; }
            set { this.topLeftMargin = value; }
        }

        public SizeF BottomRightMargin
        {
            get { return this.bottomRightMargin; }
            set { this.bottomRightMargin = value; }
        }

        /// <summary>Kept as set; the stand-in puts the label above the frame's top-left corner.</summary>
        public int LabelSpot
        {
            get { return this.labelSpot; }
            set { this.labelSpot = value; }
        }

        /// <summary>Shows the members; they always are shown in the stand-in.</summary>
        public virtual void Expand()
        {
        }

        internal override bool HoldsItem(GoObject child) => child != this.label && child != this.port;

        /// <summary>The frame (the area of the port) in the background colour, then the label and the members.</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            RectangleF frame = this.port != null ? this.port.Bounds : this.Bounds;
            int alpha = (int)Math.Round(Math.Max(0, Math.Min(1, this.opacity)) * 255);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, this.backgroundColor)))
            using (Pen pen = new Pen(this.borderPenColor, 1))
            {
                g.FillRectangle(brush, frame);
                g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
            }
            foreach (GoObject child in this.Children)
            {
                if (child != this.port && child.Visible)
                {
                    child.Paint(g, view);
                }
            }
        }

        /// <summary>The frame is the members' bounds widened by the margins.</summary>
        protected override void LayoutChildren(GoObject childChanged)
        {
            if (childChanged != null && (childChanged == this.label || childChanged == this.port))
            {
                return;
            }
            RectangleF area = RectangleF.Empty;
            bool any = false;
            foreach (GoObject child in this.Children)
            {
                if (HoldsItem(child) && child.Visible)
                {
                    area = any ? RectangleF.Union(area, child.Bounds) : child.Bounds;
                    any = true;
                }
            }
            if (!any)
            {
                return;
            }
            area = new RectangleF(area.X - this.topLeftMargin.Width, area.Y - this.topLeftMargin.Height,
                area.Width + this.topLeftMargin.Width + this.bottomRightMargin.Width,
                area.Height + this.topLeftMargin.Height + this.bottomRightMargin.Height);
            if (this.port != null)
            {
                this.port.Bounds = area;
            }
            if (this.label != null)
            {
                this.label.Position = new PointF(area.X, area.Y - this.label.Height);
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoSubGraph copy = (GoSubGraph)base.CopyObject(env);
            copy.label = (GoText)env.Copy(this.label);
            copy.port = (GoPort)env.Copy(this.port);
            return copy;
        }
    }
}

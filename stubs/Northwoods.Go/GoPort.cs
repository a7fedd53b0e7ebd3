// Stand-in for the diagram library used by the program (Northwoods.Go): shapes and ports.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>An object drawn as a figure with an outline pen and a fill colour.</summary>
    [Serializable]
    public abstract class GoShape : GoObject
    {
        public const int ChangedPen = 1101;
        public const int ChangedBrush = 1102;

        private SerializablePen pen = new SerializablePen(Color.Black, 1);
        private Color brushColor = Color.White;

        /// <summary>The outline; null draws none.</summary>
        public Pen Pen
        {
            get { return this.pen?.Pen; }
            set
            {
                this.pen = SerializablePen.From(value);
                RaiseChanged(ChangedPen, null, value);
            }
        }

        public Color BrushColor
        {
            get { return this.brushColor; }
            set
            {
                Color old = this.brushColor;
                this.brushColor = value;
                RaiseChanged(ChangedBrush, old, value);
            }
        }
    }

    public enum GoPortStyle
    {
        None,
        Rectangle
    }

    /// <summary>A place on a node where links end.</summary>
    public interface IGoPort
    {
        GoObject GoObject { get; }

        /// <summary>The node the port belongs to.</summary>
        IGoNode Node { get; }

        int LinksCount { get; }

        GoPortLinkEnumerator Links { get; }
    }

    [Serializable]
    public class GoPort : GoShape, IGoPort
    {
        private List<IGoLink> links = new List<IGoLink>();
        private bool isValidFrom = true;
        private bool isValidTo = true;
        private bool isValidSingleLink;
        private GoPortStyle style = GoPortStyle.Rectangle;
        private int fromSpot = NoSpot;
        private int toSpot = NoSpot;

        public GoPort()
        {
            this.Size = new SizeF(8, 8);
        }

        /// <summary>Whether links may start here.</summary>
        public bool IsValidFrom
        {
            get { return this.isValidFrom; }
            set { this.isValidFrom = value; }
        }

        /// <summary>Whether links may end here.</summary>
        public bool IsValidTo
        {
            get { return this.isValidTo; }
            set { this.isValidTo = value; }
        }

        /// <summary>Whether the port takes at most one link.</summary>
        public bool IsValidSingleLink
        {
            get { return this.isValidSingleLink; }
            set { this.isValidSingleLink = value; }
        }

        public GoPortStyle Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        public int FromSpot
        {
            get { return this.fromSpot; }
            set { this.fromSpot = value; }
        }

        public int ToSpot
        {
            get { return this.toSpot; }
            set { this.toSpot = value; }
        }

        public GoObject GoObject => this;

        public IGoNode Node => this.ParentNode;

        public int LinksCount => this.links.Count;

        public GoPortLinkEnumerator Links => new GoPortLinkEnumerator(this.links);

        /// <summary>A rectangle in the brush colour with the pen's outline; a port of style None is not drawn.</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            if (this.style == GoPortStyle.None)
            {
                return;
            }
            RectangleF r = this.Bounds;
            using (SolidBrush brush = new SolidBrush(this.BrushColor))
            {
                g.FillRectangle(brush, r);
            }
            if (this.Pen != null)
            {
                g.DrawRectangle(this.Pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        internal void AddLink(IGoLink link)
        {
            if (!this.links.Contains(link))
            {
                this.links.Add(link);
            }
        }

        internal void RemoveLink(IGoLink link)
        {
            this.links.Remove(link);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoPort copy = (GoPort)base.CopyObject(env);
            copy.links = new List<IGoLink>();
            return copy;
        }
    }

    /// <summary>The links at a port.</summary>
    public sealed class GoPortLinkEnumerator : IEnumerable<IGoLink>
    {
        private readonly List<IGoLink> links;

        internal GoPortLinkEnumerator(IEnumerable<IGoLink> links)
        {
            this.links = links.ToList();
        }

        public int Count => this.links.Count;

        /// <summary>The first link, or null.</summary>
        public IGoLink First => this.links.Count > 0 ? this.links[0] : null;

        public IEnumerator<IGoLink> GetEnumerator() => this.links.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A port of a <see cref="GoGeneralNode"/>, with a label beside it that shows its name.</summary>
    [Serializable]
    public class GoGeneralNodePort : GoPort
    {
        private GoGeneralNodePortLabel label;
        private string name = "";

        /// <summary>The label beside the port (a part of the node); null for none.</summary>
        public GoGeneralNodePortLabel Label
        {
            get { return this.label; }
            set
            {
                if (this.label == value)
                {
                    return;
                }
                GoGroup node = this.Parent;
                if (this.label != null && node != null && this.label.Parent == node)
                {
                    node.Remove(this.label);
                }
                this.label = value;
                if (value != null)
                {
                    value.Text = this.name;
                    node?.Add(value);
                }
            }
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value ?? "";
                if (this.label != null)
                {
                    this.label.Text = this.name;
                }
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGeneralNodePort copy = (GoGeneralNodePort)base.CopyObject(env);
            copy.label = (GoGeneralNodePortLabel)env.Copy(this.label);
            return copy;
        }
    }
}

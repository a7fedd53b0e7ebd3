// Stand-in for the diagram library used by the program (Northwoods.Go): the base of every
// diagram object, its place in the object tree, its bounds and its copying.
namespace Northwoods.Go
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Base of everything in a diagram. An object sits either directly in a layer (a top-level
    /// object) or inside a group; its document is the document of that layer.
    /// </summary>
    [Serializable]
    public abstract class GoObject
    {
        /// <summary>Sub hints of <see cref="GoDocument.ChangedObject"/> raised by every object.</summary>
        public const int ChangedBounds = 1001;
        public const int ChangedVisible = 1003;
        /// <summary>The object moved into another group or layer of the same document.</summary>
        public const int ChangedParent = 1010;

        /// <summary>The "no particular spot" value of the spot properties.</summary>
        public const int NoSpot = 0;

        private GoGroup parent;
        private GoLayer layer;
        private RectangleF bounds;
        private bool visible = true;
        private bool editable;
        private bool resizable = true;

        /// <summary>The group holding this object, or null for a top-level or free object.</summary>
        public GoGroup Parent => this.parent;

        /// <summary>The layer of this object or of its top-level ancestor.</summary>
        public GoLayer Layer => this.parent != null ? this.parent.Layer : this.layer;

        public GoDocument Document => this.Layer?.Document;

        /// <summary>The nearest node among this object and its ancestors.</summary>
        public GoNode ParentNode
        {
            get
            {
                for (GoObject obj = this; obj != null; obj = obj.parent)
                {
                    if (obj is GoNode node)
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        public virtual RectangleF Bounds
        {
            get { return this.bounds; }
            set
            {
                RectangleF old = this.bounds;
                if (old == value)
                {
                    return;
                }
                this.bounds = value;
                RaiseChanged(ChangedBounds, old, value);
                this.parent?.OnChildBoundsChanged(this);
            }
        }

        public PointF Position
        {
            get { return this.Bounds.Location; }
            set { this.Bounds = new RectangleF(value, this.Bounds.Size); }
        }

        public SizeF Size
        {
            get { return this.Bounds.Size; }
            set { this.Bounds = new RectangleF(this.Bounds.Location, value); }
        }

        public float Width
        {
            get { return this.Bounds.Width; }
            set { this.Size = new SizeF(value, this.Height); }
        }

        public float Height
        {
            get { return this.Bounds.Height; }
            set { this.Size = new SizeF(this.Width, value); }
        }

        public float Left
        {
            get { return this.Bounds.Left; }
            set { this.Position = new PointF(value, this.Top); }
        }

        public float Top
        {
            get { return this.Bounds.Top; }
            set { this.Position = new PointF(this.Left, value); }
        }

        public float Right
        {
            get { return this.Bounds.Right; }
            set { this.Position = new PointF(value - this.Width, this.Top); }
        }

        public float Bottom
        {
            get { return this.Bounds.Bottom; }
            set { this.Position = new PointF(this.Left, value - this.Height); }
        }

        public PointF Center
        {
            get
            {
                RectangleF r = this.Bounds;
                return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
            }
            set
            {
                PointF c = this.Center;
                this.Position = new PointF(this.Left + value.X - c.X, this.Top + value.Y - c.Y);
            }
        }

        /// <summary>The point that places the object: its center unless a subclass says otherwise.</summary>
        public virtual PointF Location
        {
            get { return this.Center; }
            set { this.Center = value; }
        }

        /// <summary>The part that shows the selection and that alignment and sizing commands work on.</summary>
        public virtual GoObject SelectionObject => this;

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                    RaiseChanged(ChangedVisible, !value, value);
                    this.parent?.OnChildBoundsChanged(this);
                }
            }
        }

        /// <summary>Whether the user may edit the object in place (texts).</summary>
        public bool Editable
        {
            get { return this.editable; }
            set { this.editable = value; }
        }

        public bool Resizable
        {
            get { return this.resizable; }
            set { this.resizable = value; }
        }

        /// <summary>The menu shown on a right click on this object in the view; null for none.</summary>
        public virtual GoContextMenu GetContextMenu(GoView view) => null;

        /// <summary>
        /// Makes a copy of this object for <paramref name="env"/>: a shallow copy that is in no
        /// group or layer yet. Groups copy their parts through <paramref name="env"/>.
        /// </summary>
        public virtual GoObject CopyObject(GoCopyDictionary env)
        {
            GoObject copy = (GoObject)MemberwiseClone();
            copy.parent = null;
            copy.layer = null;
            return copy;
        }

        /// <summary>Takes the object out of its group or layer (and so out of its document).</summary>
        public void Remove()
        {
            if (this.parent != null || this.layer != null)
            {
                MoveInto(null, null);
            }
        }

        public bool IsChildOf(GoObject obj)
        {
            for (GoObject p = this.parent; p != null; p = p.parent)
            {
                if (p == obj)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The nearest object that is, or contains, both; null when they share none.</summary>
        public static GoObject FindCommonParent(GoObject a, GoObject b)
        {
            if (b == null)
            {
                return null;
            }
            for (GoObject p = a; p != null; p = p.parent)
            {
                if (p == b || b.IsChildOf(p))
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>Reports a change of this object to its document.</summary>
        protected void RaiseChanged(int subHint, object oldValue, object newValue)
        {
            this.Document?.RaiseChanged(GoDocument.ChangedObject, subHint, this, oldValue, newValue);
        }

        /// <summary>The deepest visible object at <paramref name="p"/> among this one and its parts.</summary>
        internal virtual GoObject Pick(PointF p)
        {
            return this.visible && ContainsPoint(p) ? this : null;
        }

        internal virtual bool ContainsPoint(PointF p) => this.Bounds.Contains(p);

        /// <summary>Draws the object on <paramref name="g"/>, which is set up in document coordinates.</summary>
        internal virtual void Paint(Graphics g, GoView view)
        {
        }

        /// <summary>Puts a fresh copy into the group being copied, without any notice.</summary>
        internal void AttachCopy(GoGroup group)
        {
            this.parent = group;
            this.layer = null;
            group.Children.Add(this);
        }

        /// <summary>This object followed by all its parts, at every depth.</summary>
        internal IEnumerable<GoObject> SelfAndParts()
        {
            yield return this;
            if (this is GoGroup group)
            {
                foreach (GoObject child in group.Children)
                {
                    foreach (GoObject obj in child.SelfAndParts())
                    {
                        yield return obj;
                    }
                }
            }
        }

        /// <summary>
        /// Puts the object into <paramref name="newParent"/> (or, when that is null, at the top of
        /// <paramref name="newLayer"/>; both null takes it out). Within one document this is a
        /// move; otherwise the old document reports a removal and the new one an insertion.
        /// </summary>
        internal void MoveInto(GoGroup newParent, GoLayer newLayer)
        {
            GoDocument oldDoc = this.Document;
            GoGroup oldParent = this.parent;
            object oldPlace = (object)oldParent ?? this.layer;
            bool wasItem = oldParent == null || oldParent.HoldsItem(this);
            if (oldParent != null)
            {
                oldParent.Children.Remove(this);
            }
            else
            {
                this.layer?.Objects.Remove(this);
            }
            this.parent = newParent;
            this.layer = newParent == null ? newLayer : null;
            if (newParent != null)
            {
                newParent.Children.Add(this);
            }
            else
            {
                newLayer?.Objects.Add(this);
            }
            GoDocument newDoc = this.Document;
            if (oldDoc != null && oldDoc == newDoc)
            {
                RaiseChanged(ChangedParent, oldPlace, (object)newParent ?? newLayer);
            }
            else
            {
                oldDoc?.ObjectRemoved(this, oldParent, wasItem);
                newDoc?.ObjectInserted(this, newParent == null || newParent.HoldsItem(this));
            }
            oldParent?.OnPartsChanged();
            newParent?.OnPartsChanged();
        }
    }

    /// <summary>
    /// Maps the objects of one copy operation to their copies, so that each object is copied
    /// once and links are joined to the copies of their ports.
    /// </summary>
    public class GoCopyDictionary
    {
        private readonly Dictionary<GoObject, GoObject> copies = new Dictionary<GoObject, GoObject>();
        private readonly List<GoLink> links = new List<GoLink>();

        /// <summary>The copy made of <paramref name="original"/>, or null.</summary>
        public GoObject this[GoObject original]
        {
            get
            {
                GoObject copy;
                return original != null && this.copies.TryGetValue(original, out copy) ? copy : null;
            }
        }

        /// <summary>The copy of <paramref name="obj"/>, made now unless it was made before.</summary>
        public GoObject Copy(GoObject obj)
        {
            if (obj == null)
            {
                return null;
            }
            GoObject copy = this[obj];
            if (copy == null)
            {
                copy = obj.CopyObject(this);
                this.copies[obj] = copy;
            }
            return copy;
        }

        internal void DelayLink(GoLink original)
        {
            this.links.Add(original);
        }

        /// <summary>Joins every copied link to the copies of its ports (ends not copied stay open).</summary>
        internal void FinishDelayedCopies()
        {
            foreach (GoLink original in this.links)
            {
                GoLink copy = (GoLink)this[original];
                copy.FromPort = this[original.FromPort?.GoObject] as IGoPort;
                copy.ToPort = this[original.ToPort?.GoObject] as IGoPort;
            }
            this.links.Clear();
        }
    }

    /// <summary>A pen kept as colour and width, so that the objects holding it can be serialized.</summary>
    [Serializable]
    internal sealed class SerializablePen
    {
        private readonly Color color;
        private readonly float width;
        [NonSerialized]
        private Pen pen;

        internal SerializablePen(Pen pen)
        {
            this.color = pen.Color;
            this.width = pen.Width;
            this.pen = pen;
        }

        internal SerializablePen(Color color, float width)
        {
            this.color = color;
            this.width = width;
        }

        internal Pen Pen => this.pen ?? (this.pen = new Pen(this.color, this.width));

        internal static SerializablePen From(Pen pen) => pen == null ? null : new SerializablePen(pen);
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): plain collections of
// objects and the selection of a view.
namespace Northwoods.Go
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>A list of objects, each at most once, in the order added.</summary>
    public class GoCollection : IGoCollection
    {
        private readonly List<GoObject> items = new List<GoObject>();

        public int Count => this.items.Count;

        public bool IsEmpty => this.items.Count == 0;

        public bool Contains(GoObject obj) => this.items.Contains(obj);

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !this.items.Contains(obj))
            {
                this.items.Add(obj);
            }
        }

        public virtual bool Remove(GoObject obj) => this.items.Remove(obj);

        public virtual void Clear()
        {
            foreach (GoObject obj in this)
            {
                Remove(obj);
            }
        }

        protected GoObject ItemAt(int index) => this.items[index];

        public IEnumerator<GoObject> GetEnumerator() => ((IEnumerable<GoObject>)this.items.ToArray()).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The selected objects of a view, which hears of each object gaining or losing selection.</summary>
    public class GoSelection : GoCollection
    {
        public GoSelection(GoView view)
        {
            this.View = view;
        }

        public GoView View { get; }

        /// <summary>The object selected first; null when nothing is selected.</summary>
        public GoObject Primary => this.First;

        public GoObject First => this.IsEmpty ? null : ItemAt(0);

        public GoObject Last => this.IsEmpty ? null : ItemAt(this.Count - 1);

        /// <summary>The offset from the dragged objects' corner to the point they are held by.</summary>
        public SizeF HotSpot { get; set; }

        public override void Add(GoObject obj)
        {
            if (obj != null && !Contains(obj))
            {
                base.Add(obj);
                this.View?.RaiseObjectGotSelection(obj);
            }
        }

        public override bool Remove(GoObject obj)
        {
            if (!base.Remove(obj))
            {
                return false;
            }
            this.View?.RaiseObjectLostSelection(obj);
            return true;
        }

        /// <summary>Makes <paramref name="obj"/> the only selected object.</summary>
        public void Select(GoObject obj)
        {
            foreach (GoObject other in this)
            {
                if (other != obj)
                {
                    Remove(other);
                }
            }
            Add(obj);
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): the layers of a document.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A layer of top-level objects; layers are drawn bottom first.</summary>
    [Serializable]
    public class GoLayer : IGoCollection
    {
        private List<GoObject> objects = new List<GoObject>();
        private object identifier;
        private bool allowView = true;
        [NonSerialized]
        private GoDocument document;
        [NonSerialized]
        private GoView view;

        internal GoLayer(GoDocument document, object identifier)
        {
            this.document = document;
            this.identifier = identifier;
        }

        internal List<GoObject> Objects => this.objects;

        /// <summary>The view whose own layer this is; null for a layer of a document.</summary>
        internal GoView View
        {
            get { return this.view; }
            set { this.view = value; }
        }

        /// <summary>The document of the layer; null for a layer of a view.</summary>
        public GoDocument Document
        {
            get { return this.document; }
            internal set { this.document = value; }
        }

        /// <summary>The value that names the layer (see <see cref="GoLayerCollection.Find"/>).</summary>
        public object Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }

        /// <summary>Whether the layer's objects are shown (views repaint on <see cref="GoDocument.UpdateViews"/>).</summary>
        public bool AllowView
        {
            get { return this.allowView; }
            set { this.allowView = value; }
        }

        public int Count => this.objects.Count;

        /// <summary>Whether <paramref name="obj"/> is a top-level object of this layer.</summary>
        public bool Contains(GoObject obj) => obj != null && obj.Parent == null && obj.Layer == this;

        /// <summary>Puts the object at the top of this layer, taking it from where it was.</summary>
        public void Add(GoObject obj)
        {
            if (obj != null && !Contains(obj))
            {
                obj.MoveInto(null, this);
                this.view?.OnViewLayerChanged();
            }
        }

        public void Remove(GoObject obj)
        {
            if (Contains(obj))
            {
                obj.MoveInto(null, null);
                this.view?.OnViewLayerChanged();
            }
        }

        /// <summary>Moves the objects to the top level of this layer; see <see cref="GoGroup.AddCollection"/>.</summary>
        public void AddCollection(IGoCollection coll, bool reparentLinks)
        {
            GoGroup.AddCollection(coll, reparentLinks, null, this);
        }

        public GoLayerEnumerator GetEnumerator() => new GoLayerEnumerator(this.objects);

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Goes through the objects a layer held when it was made; it can itself be enumerated.</summary>
    public sealed class GoLayerEnumerator : IEnumerator<GoObject>, IEnumerable<GoObject>
    {
        private readonly GoObject[] items;
        private int index = -1;

        internal GoLayerEnumerator(IEnumerable<GoObject> items)
        {
            this.items = items.ToArray();
        }

        public GoObject Current => this.items[this.index];

        object IEnumerator.Current => this.Current;

        public bool MoveNext() => ++this.index < this.items.Length;

        public void Reset()
        {
            this.index = -1;
        }

        public void Dispose()
        {
        }

        public GoLayerEnumerator GetEnumerator() => new GoLayerEnumerator(this.items);

        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The layers of a document, bottom first. A new document has one layer, identified by 0.</summary>
    [Serializable]
    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private List<GoLayer> layers = new List<GoLayer>();
        private GoLayer defaultLayer;
        private GoLayer linksLayer;
        [NonSerialized]
        private GoDocument document;

        internal GoLayerCollection(GoDocument document)
        {
            this.document = document;
            GoLayer layer = new GoLayer(document, 0);
            this.layers.Add(layer);
            this.defaultLayer = layer;
            this.linksLayer = layer;
        }

        public int Count => this.layers.Count;

        /// <summary>The layer that new objects go into.</summary>
        public GoLayer Default
        {
            get { return this.defaultLayer; }
            set
            {
                if (value != null && this.layers.Contains(value))
                {
                    this.defaultLayer = value;
                }
            }
        }

        internal GoLayer LinksLayer => this.linksLayer;

        /// <summary>The layer drawn last.</summary>
        public GoLayer Top => this.layers[this.layers.Count - 1];

        /// <summary>The first layer whose identifier equals <paramref name="identifier"/>, or null.</summary>
        public GoLayer Find(object identifier) => this.layers.FirstOrDefault(l => Equals(l.Identifier, identifier));

        /// <summary>Adds a new, empty layer just below <paramref name="dest"/>.</summary>
        public GoLayer CreateNewLayerBefore(GoLayer dest)
        {
            GoLayer layer = new GoLayer(this.document, null);
            this.layers.Insert(Math.Max(0, this.layers.IndexOf(dest)), layer);
            this.document?.RaiseChanged(GoDocument.InsertedLayer, 0, layer, null, layer);
            return layer;
        }

        /// <summary>Removes the layer with all its objects; the last layer stays.</summary>
        public void Remove(GoLayer layer)
        {
            if (layer == null || this.layers.Count == 1 || !this.layers.Contains(layer))
            {
                return;
            }
            foreach (GoObject obj in layer.Objects.ToArray())
            {
                obj.Remove();
            }
            this.layers.Remove(layer);
            if (this.defaultLayer == layer)
            {
                this.defaultLayer = this.layers[0];
            }
            if (this.linksLayer == layer)
            {
                this.linksLayer = this.defaultLayer;
            }
            this.document?.RaiseChanged(GoDocument.RemovedLayer, 0, layer, layer, null);
            layer.Document = null;
        }

        internal void SetDocument(GoDocument doc)
        {
            this.document = doc;
            foreach (GoLayer layer in this.layers)
            {
                layer.Document = doc;
            }
        }

        public IEnumerator<GoLayer> GetEnumerator() => this.layers.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): the document, its change
// notices, its transactions and their undo.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// The model of a diagram: layers of objects. Every change is reported through
    /// <see cref="Changed"/>; changes made between <see cref="StartTransaction"/> and
    /// <see cref="FinishTransaction"/> become one step of the <see cref="UndoManager"/>.
    /// </summary>
    [Serializable]
    public class GoDocument : IGoCollection
    {
        /// <summary>Hints of <see cref="GoChangedEventArgs.Hint"/> for changes of the document.</summary>
        public const int RepaintAll = 100;
        public const int ChangedName = 108;
        public const int ChangedModified = 110;
        public const int ChangedReadOnly = 201;
        public const int InsertedLayer = 801;
        public const int RemovedLayer = 802;
        /// <summary>An object changed; the sub hint says what (e.g. <see cref="GoText.ChangedText"/>).</summary>
        public const int ChangedObject = 901;
        /// <summary>A diagram object came into the document.</summary>
        public const int InsertedObject = 902;
        /// <summary>A diagram object left the document.</summary>
        public const int RemovedObject = 903;

        private GoLayerCollection layers;
        private string name = "";
        private bool isModified;
        private bool isReadOnly;
        private RectangleF bounds;
        private int lastPartID;
        private GoUndoManager undoManager;
        private bool skipsUndoManager;
        [NonSerialized]
        private int transactionLevel;
        [NonSerialized]
        private bool transactionChanged;
        [NonSerialized]
        private byte[] transactionState;

        [field: NonSerialized]
        public event GoChangedEventHandler Changed;

        public GoDocument()
        {
            this.layers = new GoLayerCollection(this);
        }

        public GoLayerCollection Layers => this.layers;

        /// <summary>The layer new objects go into.</summary>
        public GoLayer DefaultLayer => this.layers.Default;

        /// <summary>The layer new links go into.</summary>
        public GoLayer LinksLayer => this.layers.LinksLayer;

        public string Name
        {
            get { return this.name; }
            set
            {
                string old = this.name;
                if (old != value)
                {
                    this.name = value;
                    RaiseChanged(ChangedName, 0, this, old, value);
                }
            }
        }

        public bool IsModified
        {
            get { return this.isModified; }
            set
            {
                if (this.isModified != value)
                {
                    this.isModified = value;
                    RaiseChanged(ChangedModified, 0, this, !value, value);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set
            {
                if (this.isReadOnly != value)
                {
                    this.isReadOnly = value;
                    RaiseChanged(ChangedReadOnly, 0, this, !value, value);
                }
            }
        }

        /// <summary>While true, changes neither mark the document modified nor become undo steps.</summary>
        public bool SkipsUndoManager
        {
            get { return this.skipsUndoManager; }
            set { this.skipsUndoManager = value; }
        }

        /// <summary>The undo history; without one, nothing can be undone.</summary>
        public GoUndoManager UndoManager
        {
            get { return this.undoManager; }
            set { this.undoManager = value; }
        }

        /// <summary>The number of top-level objects.</summary>
        public int Count => this.layers.Sum(l => l.Count);

        /// <summary>The area of all objects, widened by any area set here.</summary>
        public RectangleF Bounds
        {
            get
            {
                RectangleF r = ComputeBounds(this, null);
                if (this.bounds.IsEmpty)
                {
                    return r;
                }
                return r.IsEmpty ? this.bounds : RectangleF.Union(this.bounds, r);
            }
            set { this.bounds = value; }
        }

        public SizeF Size => this.Bounds.Size;

        /// <summary>The top-level objects of all layers, bottom layer first.</summary>
        public IEnumerator<GoObject> GetEnumerator() => this.layers.SelectMany(l => l.Objects).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Adds the object at the top of the default layer (a link: of the links layer).</summary>
        public void Add(GoObject obj)
        {
            (obj is IGoLink ? this.LinksLayer : this.DefaultLayer).Add(obj);
        }

        /// <summary>Removes every object; the layers stay.</summary>
        public void Clear()
        {
            foreach (GoObject obj in this)
            {
                obj.Remove();
            }
        }

        /// <summary>Adds a copy of <paramref name="obj"/> whose <see cref="GoObject.Location"/> is <paramref name="loc"/>.</summary>
        public GoObject AddCopy(GoObject obj, PointF loc)
        {
            GoCopyDictionary env = new GoCopyDictionary();
            GoObject copy = env.Copy(obj);
            env.FinishDelayedCopies();
            copy.Location = loc;
            Add(copy);
            return copy;
        }

        /// <summary>A copy of the whole document (made through serialization).</summary>
        public virtual GoDocument Copy()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return (GoDocument)formatter.Deserialize(stream);
            }
        }

        /// <summary>Adds copies of the objects of <paramref name="coll"/>; links with an end left out are not added.</summary>
        internal GoCopyDictionary CopyFromCollection(IGoCollection coll)
        {
            GoCopyDictionary env = new GoCopyDictionary();
            List<GoObject> tops = coll.Where(o => !coll.Any(p => p != o && o.IsChildOf(p))).ToList();
            foreach (GoObject obj in tops)
            {
                env.Copy(obj);
            }
            env.FinishDelayedCopies();
            foreach (GoObject obj in tops)
            {
                GoObject copy = env[obj];
                if (copy is IGoLink link && (link.FromPort == null || link.ToPort == null))
                {
                    continue;
                }
                Add(copy);
            }
            return env;
        }

        /// <summary>The area of the objects of <paramref name="coll"/>; empty when there are none.</summary>
        public static RectangleF ComputeBounds(IGoCollection coll, GoView view)
        {
            RectangleF r = RectangleF.Empty;
            bool any = false;
            foreach (GoObject obj in coll)
            {
                r = any ? RectangleF.Union(r, obj.Bounds) : obj.Bounds;
                any = true;
            }
            return r;
        }

        /// <summary>Asks every view of the document to paint it again.</summary>
        public void UpdateViews()
        {
            RaiseChanged(RepaintAll, 0, this, null, null);
        }

        /// <summary>
        /// Reports a change to the <see cref="Changed"/> handlers. Unless skipped, a change of the
        /// layers or objects marks the document modified and the running transaction as changed.
        /// </summary>
        public virtual void RaiseChanged(int hint, int subHint, object obj, object oldValue, object newValue)
        {
            if (hint >= InsertedLayer && hint <= RemovedObject && !this.skipsUndoManager)
            {
                if (this.transactionLevel > 0)
                {
                    this.transactionChanged = true;
                }
                this.IsModified = true;
            }
            this.Changed?.Invoke(this, new GoChangedEventArgs(hint, subHint, obj, oldValue, newValue));
        }

        /// <summary>Starts a transaction (they nest); the outermost one records the state to undo to.</summary>
        public void StartTransaction()
        {
            if (this.transactionLevel++ == 0)
            {
                this.transactionChanged = false;
                this.transactionState = this.undoManager != null && !this.skipsUndoManager ? SaveState() : null;
            }
        }

        /// <summary>Ends a transaction; the outermost one, when it changed anything, becomes an undo step named <paramref name="presentationName"/>.</summary>
        public void FinishTransaction(string presentationName)
        {
            if (this.transactionLevel == 0 || --this.transactionLevel > 0)
            {
                return;
            }
            if (this.transactionChanged && this.transactionState != null && this.undoManager != null)
            {
                this.undoManager.AddEdit(this, presentationName, this.transactionState);
            }
            this.transactionState = null;
        }

        public void Undo()
        {
            this.undoManager?.Undo();
        }

        public void Redo()
        {
            this.undoManager?.Redo();
        }

        /// <summary>The layers and objects as bytes, to return to by <see cref="RestoreState"/>.</summary>
        internal byte[] SaveState()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new object[] { this.layers, this.lastPartID });
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Replaces the layers and objects by those saved in <paramref name="state"/>. The
        /// top-level nodes that leave (or come back) by this are reported as removed (or inserted),
        /// as undoing or redoing their insertion or removal would; nodes are told apart by PartID.
        /// </summary>
        internal void RestoreState(byte[] state)
        {
            object[] saved;
            using (MemoryStream stream = new MemoryStream(state))
            {
                saved = (object[])new BinaryFormatter().Deserialize(stream);
            }
            List<GoNode> before = this.OfType<GoNode>().ToList();
            this.layers.SetDocument(null);
            this.layers = (GoLayerCollection)saved[0];
            this.layers.SetDocument(this);
            this.lastPartID = (int)saved[1];
            this.IsModified = true;
            RaiseChanged(RepaintAll, 0, this, null, null);
            List<GoNode> after = this.OfType<GoNode>().ToList();
            foreach (GoNode node in before.Where(b => !after.Any(a => a.PartID == b.PartID)))
            {
                RaiseChanged(RemovedObject, 0, node, null, null);
            }
            foreach (GoNode node in after.Where(a => !before.Any(b => b.PartID == a.PartID)))
            {
                RaiseChanged(InsertedObject, 0, node, null, node);
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.layers.SetDocument(this);
        }

        /// <summary>Numbers the new nodes, joins the links to their ports and reports the insertion.</summary>
        internal void ObjectInserted(GoObject obj, bool item)
        {
            List<GoObject> parts = obj.SelfAndParts().ToList();
            foreach (GoNode node in parts.OfType<GoNode>())
            {
                if (node.PartID < 0)
                {
                    node.PartID = ++this.lastPartID;
                }
                else if (node.PartID > this.lastPartID)
                {
                    this.lastPartID = node.PartID;
                }
            }
            foreach (GoLink link in parts.OfType<GoLink>())
            {
                link.AttachToPorts();
            }
            if (item)
            {
                RaiseChanged(InsertedObject, 0, obj, null, obj);
            }
            else
            {
                RaiseChanged(ChangedObject, GoGroup.InsertedPart, obj.Parent, null, obj);
            }
        }

        /// <summary>
        /// Reports the removal, then removes the links that joined the removed ports to objects
        /// still in the document, and takes the removed links out of the ports that stay.
        /// </summary>
        internal void ObjectRemoved(GoObject obj, GoGroup oldParent, bool item)
        {
            if (item)
            {
                RaiseChanged(RemovedObject, 0, obj, oldParent, null);
            }
            else
            {
                RaiseChanged(ChangedObject, GoGroup.RemovedPart, oldParent, obj, null);
            }
            HashSet<GoObject> removed = new HashSet<GoObject>(obj.SelfAndParts());
            foreach (GoPort port in removed.OfType<GoPort>())
            {
                foreach (IGoLink link in port.Links)
                {
                    if (link.GoObject.Document == this)
                    {
                        link.GoObject.Remove();
                    }
                }
            }
            foreach (GoLink link in removed.OfType<GoLink>())
            {
                link.DetachFromPorts(removed);
            }
        }
    }

    public delegate void GoChangedEventHandler(object sender, GoChangedEventArgs e);

    /// <summary>What changed in a document: <see cref="Hint"/> says what kind of change it was.</summary>
    public class GoChangedEventArgs : EventArgs
    {
        public GoChangedEventArgs(int hint, int subHint, object obj, object oldValue, object newValue)
        {
            this.Hint = hint;
            this.SubHint = subHint;
            this.Object = obj;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public int Hint { get; }

        public int SubHint { get; }

        /// <summary>What changed: an object, a layer or the document.</summary>
        public object Object { get; }

        public GoObject GoObject => this.Object as GoObject;

        public object OldValue { get; }

        public object NewValue { get; }

        /// <summary>True for a notice given before the change; the stand-in gives notices after changes only.</summary>
        public bool IsBeforeChanging => false;
    }

    /// <summary>
    /// The undo history of documents: each finished transaction that changed something is one
    /// step, kept as the state of the document before it.
    /// </summary>
    [Serializable]
    public class GoUndoManager
    {
        [NonSerialized]
        private List<Edit> undoEdits;
        [NonSerialized]
        private List<Edit> redoEdits;

        private List<Edit> UndoEdits => this.undoEdits ?? (this.undoEdits = new List<Edit>());

        private List<Edit> RedoEdits => this.redoEdits ?? (this.redoEdits = new List<Edit>());

        /// <summary>The name of the step <see cref="Undo"/> would undo; empty when none.</summary>
        public string UndoPresentationName => this.UndoEdits.Count > 0 ? this.UndoEdits[this.UndoEdits.Count - 1].Name : "";

        public string RedoPresentationName => this.RedoEdits.Count > 0 ? this.RedoEdits[this.RedoEdits.Count - 1].Name : "";

        public void Undo()
        {
            Edit edit = Pop(this.UndoEdits);
            if (edit != null)
            {
                byte[] now = edit.Document.SaveState();
                edit.Document.RestoreState(edit.Before);
                edit.After = now;
                this.RedoEdits.Add(edit);
            }
        }

        public void Redo()
        {
            Edit edit = Pop(this.RedoEdits);
            if (edit != null)
            {
                byte[] now = edit.Document.SaveState();
                edit.Document.RestoreState(edit.After);
                edit.Before = now;
                this.UndoEdits.Add(edit);
            }
        }

        internal void AddEdit(GoDocument document, string name, byte[] before)
        {
            this.UndoEdits.Add(new Edit { Document = document, Name = name, Before = before });
            this.RedoEdits.Clear();
        }

        private static Edit Pop(List<Edit> edits)
        {
            if (edits.Count == 0)
            {
                return null;
            }
            Edit edit = edits[edits.Count - 1];
            edits.RemoveAt(edits.Count - 1);
            return edit;
        }

        private sealed class Edit
        {
            public GoDocument Document;
            public string Name;
            public byte[] Before;
            public byte[] After;
        }
    }
}

namespace TorvoVo
{
    using Northwoods.Go;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using TorvoVo.nodes;

    /// <summary>
    /// The diagram document of a project or of a unit's inner diagram. A whole document is saved
    /// as the binary serialization of the document object: into the project file's network table,
    /// into a unit's graphDocBuffer, or into a stream.
    /// </summary>
    [Serializable]
    public class GraphDoc : GoDocument
    {
        /// <summary>
        /// Where the document was last loaded from or stored to; not saved with it.
        /// </summary>
        [NonSerialized]
        private string location = "";

        /// <summary>
        /// Every document records its transactions, also the one a new project starts with.
        /// </summary>
        public GraphDoc()
        {
            UndoManager = new GoUndoManager();
        }

        /// <summary>
        /// The file path of the last Load or Store; empty for a new document.
        /// </summary>
        public string Location
        {
            get { return location ?? ""; }
        }

        /// <summary>
        /// The document as bytes.
        /// </summary>
        public static byte[] ToBytes(GoDocument doc)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, doc);
                return stream.ToArray();
            }
        }

        public byte[] ToBytes()
        {
            return ToBytes(this);
        }

        /// <summary>
        /// The inner diagram of a unit, read from its graphDocBuffer.
        /// </summary>
        public static GoDocument ToGraphDoc(APUNode node)
        {
            return ToGraphDoc(node.graphDocBuffer);
        }

        /// <summary>
        /// A document from the bytes ToBytes made; an empty document when there are none yet (a
        /// new project file, or a unit whose inside was never edited).
        /// </summary>
        public static GoDocument ToGraphDoc(byte[] bytes)
        {
            if (bytes == null)
            {
                return new GraphDoc();
            }
            using (var stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter().Deserialize(stream) as GoDocument;
            }
        }

        /// <summary>
        /// Reads a document that Store wrote; null when the stream holds another object.
        /// </summary>
        public static GraphDoc Load(Stream stream, string location)
        {
            GraphDoc doc = new BinaryFormatter().Deserialize(stream) as GraphDoc;
            if (doc != null)
            {
                doc.location = location;
                doc.IsModified = false;
            }
            return doc;
        }

        /// <summary>
        /// Writes the document to the stream; it is then no longer modified.
        /// </summary>
        public void Store(Stream stream, string location)
        {
            new BinaryFormatter().Serialize(stream, this);
            this.location = location;
            IsModified = false;
        }

        /// <summary>
        /// Adds a copy of the object (e.g. the unit chosen in the toolbar) at the given point as
        /// one undoable step, and returns the copy.
        /// </summary>
        public GoObject addCopyGoObject(GoObject obj, PointF location)
        {
            StartTransaction();
            GoObject copy = AddCopy(obj, location);
            FinishTransaction("Unit toevoegen");
            return copy;
        }
    }
}

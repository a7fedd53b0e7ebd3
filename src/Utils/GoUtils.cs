using System;
using System.Windows.Forms;
using Northwoods.Go;

namespace TorvoVo.Utils
{
    /// <summary>
    /// Diagram helpers for code that cannot reach GraphDoc and GraphView itself: the main form
    /// registers how a document is serialized, how a unit's stored inner diagram is read back and
    /// how a view is made; the context-menu helpers build the units' and views' menus.
    /// </summary>
    public static class GoUtils
    {
        private static Func<GoDocument, byte[]> documentToBytes;
        private static Func<GoObject, GoDocument> nodeToDocument;
        private static Func<GoView> viewFactory;

        /// <summary>Registers the serialization of a document (GraphDoc.ToBytes).</summary>
        public static void Register(Func<GoDocument, byte[]> toBytes)
        {
            documentToBytes = toBytes;
        }

        /// <summary>Registers how a unit's stored inner diagram is read back (GraphDoc.ToGraphDoc).</summary>
        public static void Register(Func<GoObject, GoDocument> toGraphDoc)
        {
            nodeToDocument = toGraphDoc;
        }

        /// <summary>Registers the factory of a diagram view (a new GraphView).</summary>
        public static void Register(Func<GoView> createView)
        {
            viewFactory = createView;
        }

        /// <summary>The document serialized by the registered function.</summary>
        public static byte[] ToBytes(GoDocument document)
        {
            return documentToBytes(document);
        }

        /// <summary>The inner diagram the unit keeps (its graphDocBuffer) as a document.</summary>
        public static GoDocument ToGraphDoc(this GoObject node)
        {
            return nodeToDocument(node);
        }

        /// <summary>A new view made by the registered factory.</summary>
        public static GoView CreateView()
        {
            return viewFactory();
        }

        /// <summary>A menu item with text that runs handler (if any) when clicked.</summary>
        public static ToolStripMenuItem CreateMenuItem(string text, EventHandler handler)
        {
            return new ToolStripMenuItem(text, null, handler);
        }

        /// <summary>Adds a new item with text and handler to the menu and returns it.</summary>
        public static ToolStripMenuItem AddMenuItem(this GoContextMenu menu, string text, EventHandler handler)
        {
            return AddMenuItem(menu, CreateMenuItem(text, handler));
        }

        /// <summary>Adds item to the menu and returns it.</summary>
        public static ToolStripMenuItem AddMenuItem(this GoContextMenu menu, ToolStripMenuItem item)
        {
            menu.Items.Add(item);
            return item;
        }
    }
}

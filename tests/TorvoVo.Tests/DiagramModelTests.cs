/*
 * Tests the diagram document on its own: a pipeline linked to a river is built straight into a
 * view's document, then checked for how the link resolves, what survives saving to bytes and
 * loading back, and how an insert made in a transaction is undone and redone. Each test makes its
 * own view after TestProgram.Start has run in the constructor.
 */
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using TorvoVo.nodes;
using Xunit;

namespace TorvoVo.Tests
{
    public class DiagramModelTests
    {
        public DiagramModelTests()
        {
            // xUnit makes a new instance for every test method, so this start runs before each
            // test.
            TestProgram.Start();
        }

        /// <summary>A pipeline whose buffer port is linked to a river, in a new view's document.</summary>
        private static LeidingNode PipeIntoRiver(GoDocument doc, out RivierNode river, out GraphLink link)
        {
            LeidingNode pipe = new LeidingNode();
            river = new RivierNode();
            doc.Add(pipe);
            doc.Add(river);
            // Both ports are set before the link is added, so the document receives a link that
            // already joins the two units.
            link = new GraphLink { FromPort = pipe.GetRightPort(0), ToPort = river.Ports.First() };
            doc.Add(link);
            return pipe;
        }

        [Fact]
        public void LinkedUnitIsTheNextAttachedUnitUntilItIsDeleted()
        {
            GraphView view = new GraphView();
            LeidingNode pipe = PipeIntoRiver(view.Document, out RivierNode river, out GraphLink link);

            Assert.Same(river, pipe.GetNextAttachedUnit(1));
            Assert.Same(pipe, link.FromNode);
            Assert.Same(river, link.ToNode);

            // Removing the river takes its link with it, which leaves the pipeline as the single
            // item checked below.
            river.Remove();
            Assert.Null(pipe.GetNextAttachedUnit(1));
            Assert.Single(view.Document);
        }

        [Fact]
        public void SavedDiagramKeepsItsUnitsAndLinks()
        {
            GraphView view = new GraphView();
            LeidingNode pipe = PipeIntoRiver(view.Document, out _, out _);

            // The loaded document holds new objects, so units are matched by type and UniqueId
            // rather than by reference.
            GoDocument loaded = GraphDoc.ToGraphDoc(GraphDoc.ToBytes(view.Document));

            LeidingNode pipe2 = loaded.OfType<LeidingNode>().Single();
            Assert.Equal(pipe.UniqueId, pipe2.UniqueId);
            Assert.Same(loaded.OfType<RivierNode>().Single(), pipe2.GetNextAttachedUnit(1));
            // Three items: the two units and the link between them.
            Assert.Equal(3, loaded.Count);
        }

        [Fact]
        public void AddingAUnitCanBeUndoneAndRedone()
        {
            GraphView view = new GraphView();
            // The insert sits in one transaction, so a single Undo removes it, and the name given
            // when finishing is what the undo manager shows as the redo name.
            view.StartTransaction();
            view.Doc.addCopyGoObject(new RivierNode(), new PointF(100, 100));
            view.FinishTransaction("Insert");

            view.Document.Undo();
            Assert.Empty(view.Document);
            Assert.Equal("Insert", view.Document.UndoManager.RedoPresentationName);

            view.Document.Redo();
            Assert.IsType<RivierNode>(view.Document.Single());
        }
    }
}

namespace TorvoVo
{
    using Northwoods.Go;

    /// <summary>
    /// The tool that moves an end of an existing link in a GraphView to another port, under the
    /// same port rules as a new link.
    /// </summary>
    public class GraphViewRelinkingTool : GoToolRelinking
    {
        public GraphViewRelinkingTool(GraphView view) : base(view)
        {
        }
    }
}

namespace TorvoVo
{
    using Northwoods.Go;

    /// <summary>
    /// The tool that draws a new link in a GraphView. The port rules (one link on a single-link
    /// port, no link from a port that may not start one) are those of the ports themselves.
    /// </summary>
    public class GraphViewLinkingNewTool : GoToolLinkingNew
    {
        public GraphViewLinkingNewTool(GraphView view) : base(view)
        {
        }
    }
}

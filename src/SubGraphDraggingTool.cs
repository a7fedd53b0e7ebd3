namespace TorvoVo
{
    using Northwoods.Go;

    /// <summary>
    /// The dragging tool of the main diagram. GraphView.MakeSubGraph finds it among the view's
    /// mouse tools and uses its effective selection (the selected nodes with their links) as the
    /// members of a new group.
    /// </summary>
    public class SubGraphDraggingTool : GoToolDragging
    {
        public SubGraphDraggingTool(GraphView view) : base(view)
        {
        }
    }
}

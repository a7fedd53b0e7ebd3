namespace TorvoVo
{
    using Northwoods.Go;
    using System;

    /// <summary>
    /// The link GraphView draws between two units' ports (its NewLinkClass).
    /// </summary>
    [Serializable]
    public class GraphLink : GoLabeledLink
    {
    }
}

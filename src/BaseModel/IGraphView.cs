/*
 * Declares the commands a graph view offers: copying, forward and backward path highlighting,
 * ungrouping and making sub-graphs.
 */
using System;

namespace TorvoVo.BaseModel
{
    public interface IGraphView
    {
        void Copy_Command(object sender, EventArgs e);

        void ShowForwardPathFromNode();

        void ShowBackwardPathFromNode();

        void RemoveAllLinkHighlights();

        void UnGroupUnits();

        void MakeSubGraph(Type type);
    }
}

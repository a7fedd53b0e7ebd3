/*
 * Declares what a graph node exposes: bottom label, unique identifier, data.
 */
using Northwoods.Go;

namespace TorvoVo.BaseModel
{
    public interface IAPUNode
    {
        GoText BottomLabel { get; }

        string UniqueId { get; }

        IAPUData Data { get; }

        void ResetBottomLabel();
    }
}

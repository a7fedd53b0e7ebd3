/*
 * Exposes the application's current project, diagram view and node label settings to other code.
 * It also takes back document state, status message and zoom updates through its setter methods.
 */
using System.Windows.Forms;

namespace TorvoVo.DataUtils
{
    public interface IAppStatus
    {
        string CurrentProjectName { get; }
        Northwoods.Go.GoView CurrentView { get; }
        TorvoVo.DataModel.UnitBottomLabelType NodeBottomLabelType { get; }
        bool IsShowLabel { get; }
        void SetCurrentDocModified(bool flag);
        void SetStatusMessage(string msg);
        void SetStatusZoom(float scale);
        void SetCurrentDocument(Northwoods.Go.GoDocument doc);
        void RefreshTwinkleNodeList();
    }
}

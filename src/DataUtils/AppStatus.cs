using Northwoods.Go;
using TorvoVo.DataModel;

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// Static access to the application's status for code without a reference to the main form:
    /// every member forwards to the IAppStatus given to Initialize (the main form).
    /// </summary>
    public static class AppStatus
    {
        private static IAppStatus status;

        public static void Initialize(IAppStatus appStatus)
        {
            status = appStatus;
        }

        public static GoView CurrentView => status.CurrentView;

        public static UnitBottomLabelType NodeBottomLabelType => status.NodeBottomLabelType;

        public static bool IsShowLabel => status.IsShowLabel;

        public static void SetCurrentDocModified(bool flag)
        {
            status.SetCurrentDocModified(flag);
        }

        public static void SetStatusMessage(string msg)
        {
            status.SetStatusMessage(msg);
        }

        public static void SetStatusZoom(float scale)
        {
            status.SetStatusZoom(scale);
        }

        public static void SetCurrentDocument(GoDocument doc)
        {
            status.SetCurrentDocument(doc);
        }
    }
}

using WeifenLuo.WinFormsUI.Docking;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Base of the main window's dock panels. MainForm finds the panel of one of its controls
    /// by walking up the parents (GetPanelForm) to hide or show it from the View menu. The saved
    /// layout names each panel by its type name, so these classes keep their names and namespace.
    /// </summary>
    public class PanelForm : DockContent
    {
    }
}

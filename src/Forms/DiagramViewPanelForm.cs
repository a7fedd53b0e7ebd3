using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The document tab: hosts the diagram view. MainForm sets the tab text to the project's name.
    /// </summary>
    public class DiagramViewPanelForm : PanelForm
    {
        private readonly GraphView view;

        public DiagramViewPanelForm()
        {
            view = new GraphView
            {
                Dock = DockStyle.Fill,
                Name = "goProteusDiagramView"
            };
            Controls.Add(view);
            Text = "Diagram";
        }

        public GraphView getView()
        {
            return view;
        }
    }
}

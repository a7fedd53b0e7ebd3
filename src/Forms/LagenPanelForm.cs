using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The layers panel: one line per layer of the document, checked while the layer is shown.
    /// MainForm fills the list and handles its events.
    /// </summary>
    public class LagenPanelForm : PanelForm
    {
        private readonly CheckedListBox lagen;

        public LagenPanelForm()
        {
            lagen = new CheckedListBox
            {
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                Name = "Clb_Lagen"
            };
            Controls.Add(lagen);
            Text = TorvoVo.Resources.MainForm.Tsmi_LagenOverview_Text;
        }

        public CheckedListBox getLagen()
        {
            return lagen;
        }
    }
}

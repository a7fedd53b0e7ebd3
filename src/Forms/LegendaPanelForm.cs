using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The legend panel: one line per kind of unit in the document, checked while units of that
    /// kind are shown. MainForm fills the list and handles its events.
    /// </summary>
    public class LegendaPanelForm : PanelForm
    {
        private readonly CheckedListBox legenda;

        public LegendaPanelForm()
        {
            legenda = new CheckedListBox
            {
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                Name = "Clb_Legenda"
            };
            Controls.Add(legenda);
            Text = TorvoVo.Resources.MainForm.Tsmi_Legenda_Text;
        }

        public CheckedListBox getLegenda()
        {
            return legenda;
        }
    }
}

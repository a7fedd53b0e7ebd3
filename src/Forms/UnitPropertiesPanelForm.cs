using System.Windows.Forms;
using TorvoVo.subgraphing;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The unit properties panel: the property browser in which the selected unit's data is
    /// shown and edited.
    /// </summary>
    public class UnitPropertiesPanelForm : PanelForm
    {
        private readonly ProteusPropertyBrowser unitProperties;

        public UnitPropertiesPanelForm()
        {
            unitProperties = new ProteusPropertyBrowser
            {
                Dock = DockStyle.Fill,
                Name = "unitProperties"
            };
            Controls.Add(unitProperties);
            Text = TorvoVo.Resources.MainForm.Tsmi_DataExplorer_Text;
        }

        public ProteusPropertyBrowser getUnitProperties()
        {
            return unitProperties;
        }
    }
}

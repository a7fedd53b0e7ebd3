using System;
using System.Windows.Forms;

namespace TorvoVo.subgraphing
{
    /// <summary>
    /// A property grid's CellValidating, passed on by the property browser; set e.Cancel to refuse
    /// the value.
    /// </summary>
    public class ProteusDataGridViewCellValidatingEventArgs : EventArgs
    {
        public ProteusDataGridViewCellValidatingEventArgs(DataGridViewCellValidatingEventArgs e, ProteusPropertyBrowser propertyBrowser)
        {
            this.e = e;
            PropertyBrowser = propertyBrowser;
        }

        public DataGridViewCellValidatingEventArgs e { get; private set; }

        public ProteusPropertyBrowser PropertyBrowser { get; private set; }
    }

    /// <summary>
    /// A property grid's CellValidated, passed on by the property browser.
    /// </summary>
    public class ProteusDataGridViewCellValidatedEventArgs : EventArgs
    {
        public ProteusDataGridViewCellValidatedEventArgs(DataGridViewCellEventArgs e, ProteusPropertyBrowser propertyBrowser)
        {
            this.e = e;
            PropertyBrowser = propertyBrowser;
        }

        public DataGridViewCellEventArgs e { get; private set; }

        public ProteusPropertyBrowser PropertyBrowser { get; private set; }
    }

    /// <summary>
    /// Focus has left one of the property browser's grids.
    /// </summary>
    public class ProteusDataGridViewLeaveEventArgs : EventArgs
    {
        public ProteusDataGridViewLeaveEventArgs(ProteusPropertyBrowser propertyBrowser)
        {
            PropertyBrowser = propertyBrowser;
        }

        public ProteusPropertyBrowser PropertyBrowser { get; private set; }
    }
}

using System;
using System.Resources;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node with one inport and multiple outport. The inport can be connected to ports on the right of the node, the outport on the other side
    /// </summary>
    [Serializable()]
    public class KanaalNode : RivierNode
    {
        /// <summary>
        /// Clear and Initialize replace the river setup made by the base constructor. The inherited
        /// GetFactor still applies, and it casts data to RivierData.
        /// </summary>
        public KanaalNode() : base()
        {
            Clear();
            Initialize(null, "MR_KANAAL", "", TorvoVo.Resources.GeneralForm.Node_Channel, 1, 0);

            // Must stay usable as RivierData for the inherited GetFactor.
            data = new KanaalData();

            data.naam.propertyValue = Resources.GeneralForm.Node_Channel;
            Resizable = false;
            Label.Editable = true;

            // icon size set to default
            Icon.Size = Icon_Default_Size;
            PortsUtl.setAllPort(Ports);
        }

        public override void InitTooltipText()
        {
            ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_Channel;
        }

    }
}

/*
 * Sets up a sewer node with RioolData and four styled ports. Port 0 gets the plain black default,
 * then port 1 is overflow, port 2 buffer and port 3 flow-through, and SetPortSN gets true for all
 * three flags. It adds no calculation of its own and uses what ProteusUnitNode provides.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.DataModel;
    using System;
    using System.Drawing;
    using System.Linq;

    [Serializable]
    public class RioolNode : ProteusUnitNode
    {
        #region Methods (2) 

        // Public Methods (2) 

        public RioolNode()
            : base()
        {
            base.Initialize(null, "MR_RIOOL", "", Resources.GeneralForm.Node_SewageSystem, 1, 3);
            // The text "riool 1" is given to the RioolData constructor, but the name shown on the
            // node is then set to the localized text.
            this.data = new RioolData("riool 1");
            this.data.naam.propertyValue = Resources.GeneralForm.Node_SewageSystem;

            this.Resizable = false;
            this.Label.Editable = true;
            this.Icon.Size = this.Icon_Default_Size;

           
            GoGeneralNodePort portnietDoorstroom = (GoGeneralNodePort)this.Ports.ElementAt(0);
            portnietDoorstroom.BrushColor = Color.Black;            
            PortsUtl.setDefaultPort(portnietDoorstroom);

            GoGeneralNodePort portOverstromen = (GoGeneralNodePort)this.Ports.ElementAt(1);
            PortsUtl.setOverstromenPort(portOverstromen, true);

            GoGeneralNodePort portbufferen = (GoGeneralNodePort)this.Ports.ElementAt(2);
            PortsUtl.setBufferenPort(portbufferen, true);

            GoGeneralNodePort portdoorstromen = (GoGeneralNodePort)this.Ports.ElementAt(3);
            PortsUtl.setDoorstromenPort(portdoorstromen, true);

            SetPortSN(true, true, true);

        }

        public override void InitTooltipText()
        {
            this.ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_SewageSystem;
        }

        #endregion Methods 
    }
}

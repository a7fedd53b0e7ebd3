/*
 * Styles diagram ports by role. Overflow is red, buffer green, flow-through blue and unassigned
 * black. Each role can also get a localized name and is limited to a single link, and every port
 * gets the same small size with a hidden label.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using System.Drawing;

    public static class PortsUtl
    {
        /// <summary>
        /// The port's name changes only when nameFlg is true, and the rest of the styling is
        /// applied either way.
        /// </summary>
        public static void setOverstromenPort(GoGeneralNodePort portTopping, bool nameFlg)
        {
            portTopping.BrushColor = Color.Red;
            if (nameFlg)
                portTopping.Name = Resources.GeneralForm.Port_Overflow;
            portTopping.IsValidSingleLink = true;            
            setDefaultPort(portTopping);
        }
        public static void setBufferenPort(GoGeneralNodePort portbufferen, bool nameFlg)
        {
            portbufferen.BrushColor = Color.Green;
            if (nameFlg)
                portbufferen.Name = Resources.GeneralForm.Port_Buffer;
            portbufferen.IsValidSingleLink = true;
            setDefaultPort(portbufferen);
        }
        public static void setDoorstromenPort(GoGeneralNodePort portdoorstromen, bool nameFlg)
        {
            portdoorstromen.BrushColor = Color.Blue;
            if (nameFlg)
                portdoorstromen.Name = Resources.GeneralForm.Port_Flow_Through;
            portdoorstromen.IsValidSingleLink = true;
            setDefaultPort(portdoorstromen);
        }

        /// <summary>
        /// Sets the label font to 7 but hides the label, and makes the port 14 high and 10 wide.
        /// </summary>
        public static void setDefaultPort(GoGeneralNodePort port ) {
            port.Label.FontSize = 7;
            port.Label.Visible = false;
            port.Height = 14; 
            port.Width = 10;             
        }
        /// <summary>
        /// Casts every port to GoGeneralNodePort, so a port of any other type throws an
        /// InvalidCastException.
        /// </summary>
        public static void setAllPort(GoNodePortEnumerator ports)
        {
            foreach (IGoPort port in ports)
            {
                GoGeneralNodePort genPort = (GoGeneralNodePort)port;
                genPort.BrushColor = Color.Black;
                PortsUtl.setDefaultPort(genPort);
            }
        
        }
    }
}

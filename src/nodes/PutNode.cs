/*
 * Sets up a standard well node with four ports that have separate roles and a tooltip. It also
 * gives each instance numeric parameters read by key from Constant when the instance is created.
 */
using System;
using System.Linq;
using Northwoods.Go;

using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using TorvoVo.Database;

namespace TorvoVo.nodes
{
    [Serializable]
    public class PutNode : ProteusUnitNode
    {
        /// <summary>
        /// Each value comes from Constant.GetConstant by key with a second argument beside it; the
        /// double-typed reads are narrowed to float with Convert.ToSingle, while RWZI.laag and
        /// reageertijd are read as float directly.
        /// </summary>
        public float ic50bactlimiet = Convert.ToSingle(Constant.GetConstant<double>("ic50bactlimiet", 0.001));
        public float rwzi_oxidbed = Convert.ToSingle(Constant.GetConstant<double>("RWZI.oxidbed", 1.25));
        public float rwzi_laag = Constant.GetConstant<float>("RWZI.laag", 2.0F);
        public float rwzi_hoog = Convert.ToSingle(Constant.GetConstant<double>("RWZI.hoog", 1.5));
        public float reag_tijd = Constant.GetConstant<float>("reageertijd", 28800.0F);

        public PutNode()
        {
            // One input and three outputs make four ports: index 0 is drawn black as the default
            // port, then come the overstromen, bufferen and doorstromen ports at indices 1, 2 and
            // 3.
            Initialize(null, "MR_Put", "", GeneralForm.Node_StandardWell, numinports: 1, numoutports: 3);
            
            data = new PutData("put 1");
            data.naam.propertyValue = GeneralForm.Node_StandardWell;
            this.Resizable = false;
            this.Label.Editable = true; 
            
            this.Icon.Size = this.Icon_Default_Size;
            
            // Sets the tooltip as soon as the node is built, from the resource strings.
            InitTooltipText();

            //overstort port and door port and buffer port aanzetten
            var port1 = this.Ports.ElementAt(0) as GoGeneralNodePort;
            port1.BrushColor = System.Drawing.Color.Black;
            PortsUtl.setDefaultPort(port1);

            PortsUtl.setOverstromenPort(this.Ports.ElementAt(1) as GoGeneralNodePort, true);
            PortsUtl.setBufferenPort(this.Ports.ElementAt(2) as GoGeneralNodePort, true);
            PortsUtl.setDoorstromenPort(this.Ports.ElementAt(3) as GoGeneralNodePort, true);

            //invoer setting on THR/WAT/IOC/MR
            SetPortSN(true, true, true);
        }

      

       public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_StandardWell;
        }
    }
}

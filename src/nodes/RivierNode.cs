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
    public class RivierNode : WaterSystemUnitNode
    {
        public RivierNode() 
        {
            Initialize(null, "MR_RIVIER", "",GeneralForm.Node_River, 1, 0);

            data = new RivierData();

            data.naam.propertyValue = GeneralForm.Node_River;
            Resizable = false;
            Label.Editable = true;

            // icon size set to default
            Icon.Size = Icon_Default_Size;
            PortsUtl.setAllPort(Ports);
        }

        public override void InitTooltipText()
        {
            ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_River;
        }

        /// <summary>
        /// Volume contamination uses 1500 / (breadth × depth), so a breadth of 50 and a depth of 3
        /// give 10. Bank contamination uses 300 / breadth, so a breadth of 20 gives 15. Other types
        /// give 0, which is then raised to the minimum of 1.
        /// </summary>
        public override double GetFactor(EffectTypeEnum effectType)
        {
            double t0Temp = 0;
            if (effectType == EffectTypeEnum.eiVolumeContaminatie)
            {
                t0Temp = (15000 * 1000) / (10000 * Convert.ToDouble((data as RivierData).breedte.propertyStandardValue) * Convert.ToDouble((data as RivierData).diepte.propertyStandardValue));
            }
            else if (effectType == EffectTypeEnum.eiOevercontaminatie)
            {
                t0Temp = (12000 * 1) / (10000 * Convert.ToDouble((data as RivierData).breedte.propertyStandardValue) * 0.004);
            }
            return t0Temp > 1 ? t0Temp : 1;
        }

    }
}

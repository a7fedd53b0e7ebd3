using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using System;
using System.Linq;
using System.Resources;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node with one inport and multiple outport. The inport can be connected to ports on the right of the node, the outport on the other side
    /// </summary>
    [Serializable()]
    public class MeerNode : StagnantWaterNode
    {
        public MeerNode() : base()
        {
            Clear();
            Initialize(null, "MR_MEER", "", TorvoVo.Resources.GeneralForm.Node_Lake, 1, 0);

            data = new MeerData();

            data.naam.propertyValue = Resources.GeneralForm.Node_Lake;
            Resizable = false;
            Label.Editable = true;

            // icon size set to default
            Icon.Size = Icon_Default_Size;
            PortsUtl.setAllPort(Ports);
        }

        public override void InitTooltipText()
        {
            ToolTipText = Resources.GeneralForm.Node_TooltipFor + TorvoVo.Resources.GeneralForm.Node_Lake;

        }


        /// <summary>
        /// Effect types other than volume contamination use 300. Volume contamination uses 1500
        /// divided by the depth, so a depth of 3 gives 500. The result is never below 1, so any
        /// depth of 1500 or more gives 1.
        /// </summary>
        public override double GetFactor(EffectTypeEnum effectType)
        {
            double T0Temp = 300;
            if (effectType == EffectTypeEnum.eiVolumeContaminatie)
            {
                T0Temp = (15000 * 1000) / (10000 * Convert.ToDouble((data as MeerData).diepte.propertyStandardValue));
            }
            return T0Temp > 1 ? T0Temp : 1;
        }
        /// <summary>
        /// The lake is treated as a square. An area of 2500 gives a length and breadth of 50. Both
        /// are set before base.BerekenEffecten runs.
        /// </summary>
        public override int BerekenEffecten(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            // Custom clone from proteus.vb old
            QMFTIn.RecordMFT();

            MeerData d = data as MeerData;
            double oppv = Convert.ToDouble(d.oppervlakte.propertyStandardValue);
            d.lengte.propertyValue = Convert.ToString(Math.Sqrt(oppv));
            d.breedte.propertyValue = d.lengte.propertyStandardValue;

            return base.BerekenEffecten(QMFTIn);
        }



    }
}

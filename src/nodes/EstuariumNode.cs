/*
 * Defines the estuary node of the water system. The constructor sets up its icon, label, ports and
 * an EstuariumData record, and GetFactor turns the stored width and depth into a scale factor for
 * each effect type.
 */
using System;
using TorvoVo.DataModel;
using Northwoods.Go;
using TorvoVo.Resources;
using System.Drawing;
using System.Resources;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    [Serializable]
    public class EstuariumNode : WaterSystemUnitNode
    {
        public EstuariumNode()
            : base()
        {
            Initialize(null, "MR_ESTUAR", "", TorvoVo.Resources.GeneralForm.Node_Estuary, 1, 0);
            data = new EstuariumData();
            data.naam.propertyValue = TorvoVo.Resources.GeneralForm.Node_Estuary;
            Icon.Size = Icon_Default_Size;
            PortsUtl.setAllPort(Ports);
        }

        public override void InitTooltipText()
        {
            ToolTipText = TorvoVo.Resources.GeneralForm.Node_TooltipFor + TorvoVo.Resources.GeneralForm.Node_Estuary;
        }

        /// <summary>
        /// Both formulas read propertyStandardValue, and any other effect type leaves 0. Example:
        /// breedte 100 and diepte 5 give 15000000/(10000*100*5) = 3 for volume contamination.
        /// </summary>
        public override double GetFactor(EffectTypeEnum effectType)
        {
            double lFactor = 0;
            if (effectType == EffectTypeEnum.eiVolumeContaminatie)
            {
                lFactor = 15000000.0 / (10000 * Convert.ToDouble((data as EstuariumData).breedte.propertyStandardValue) *
                    Convert.ToDouble((data as EstuariumData).diepte.propertyStandardValue));
            }
            else if (effectType == EffectTypeEnum.eiOevercontaminatie)
            {
                // with NVOK(3) : 12000/(10000[m2 per ha]*breedte*0.004) : 3 units by estuarium with convertfaktor 12000 * 0.004 INTOXOEVER
                lFactor = 12000.0 / (10000 * Convert.ToDouble((data as EstuariumData).breedte.propertyStandardValue) * 0.004);
            }

            // Every result below 1 is raised to 1. For bank contamination the divisor reduces to
            // 40*breedte, so breedte 100 gives 3, while breedte 400 gives 0.75 and is returned as
            // 1.
            return (lFactor > 1) ? lFactor : 1;
        }
    }
}

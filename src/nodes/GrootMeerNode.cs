using System;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    [Serializable]
    public class GrootMeerNode : WaterSystemUnitNode
    {
        /// <summary>
        /// Returns 0 unless Stof is flagged IsBZVrel. Breadth 0 sends Bereken_BZV to the TCascade
        /// branch, so the Constant grid sizes and dy go unused.
        /// </summary>
        public override double Berekeneffectenzuurstof(QMFT QMFTIn, double dx, double dy)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            double veffect_max = 0.0;

            if (QMFTIn != null && QMFTIn.Stof != null && QMFTIn.Stof.IsBZVrel)
            {
                double breadthWater = 0.0;
                double dept = Convert.ToDouble((data as WaterSystemUnitData).diepte.propertyStandardValue);
                double speedFlow = 0.0;

                veffect_max = Mod2DCascade.Bereken_BZV(QMFTIn, breadthWater, dept, speedFlow, Constant.Mod2dCascadeMinTime,
                    Constant.Mod2dCascadeXValue, Constant.Mod2dCascadeYValue, dx, dy);
            }

            return veffect_max;
        }

        public override double BerekenOeverContaminatie(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            // This is the diameter of a half disc with area A. Example: A 157.08 gives √400 = 20.
            return Math.Sqrt(8 * QMFTIn.A / Math.PI);
        }

        /// <summary>
        /// Returns 0 unless both M and F are positive.
        /// </summary>
        public override double BerekenToxVolumeContaminatie(QMFT QMFTIn)
        {   //Calculates the toxic volume contamination of a big lake
            double vlc50 = 0;
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            WaterSystemUnitData d = this.data as WaterSystemUnitData;
            double depth = Convert.ToDouble(d.diepte.propertyStandardValue);
            double dispersionLength = Convert.ToDouble(d.dispersieX.propertyStandardValue);
            QMFT peilQMFT;
            if (QMFTIn.M > 0 && QMFTIn.F > 0)
            {
                //peilQMFT: copy of QMFTIn, with new values of M and T 
                peilQMFT = QMFTIn.Copy();
                // With A > 0, M becomes DM2_H2O × A, and T is scaled by original M / new M so that
                // M × T keeps its value.
                if (QMFTIn.A > 0) //Calculate M and T in case of 2D dispersal only. When QMFTIn.A = 0, M and T are the same as in QMFT In.
                {
                    peilQMFT.M = DM2_H2O(QMFTIn.Stof) * QMFTIn.A;
                    if (peilQMFT.M * peilQMFT.T == 0)
                    {   //prevent division by 0: set exposure time at 1
                        peilQMFT.T = 1;
                    }
                    else
                    {
                        peilQMFT.T = QMFTIn.M / peilQMFT.M * peilQMFT.T;
                    }
                }
                double inSpillMass = peilQMFT.M;
                double vol = inSpillMass / (peilQMFT.Stof.LC50 * Math.Exp(1));
                //in water contaminations the amount of water contaminated by insertion 
                //of a spilled mass is a volume of water around a pollutant.  
                double areaContaminated = vol / (2 * Math.PI * depth * dispersionLength);
                // The cap of 1100 bounds the exponent in the plume reduction below.
                double ydimensionContamination = Math.Min(peilQMFT.T / areaContaminated, 1100);
                //calculates toxins in plume 
                vlc50 = vol * Math.Exp(-0.055 * Math.Pow(ydimensionContamination, 1.55));
            }

            peilQMFT = null;

            return vlc50;
        }
    }
}

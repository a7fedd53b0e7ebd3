/*
 * Builds fire and heat-exchanger leak scenarios for a production installation node by copying a
 * base QMFT and adjusting its mass, volume, duration and frequency. Fire strength and duration
 * both come from the pool area, which is V divided by the free pool thickness.
 * BerekenBrandScenarios adds one fire QMFT when the duration exceeds the nihil threshold.
 * WarmteWisselaar adds four leak scenarios with ids 20, 22, 21 and 23, taking their frequency
 * factors either from the questionnaire or from fixed table entries. Both methods append to the
 * caller's list and return 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    [Serializable]
    public class ProdInstUnitNode : RisicoUnitNode
    {
        /// <summary>
        /// The source strength is the pool area times BrandBronSterkte, so it grows linearly with
        /// V.
        /// </summary>
        public double BerekenBrandScenarios_BepaalBrandBronSterkte(QMFT QmftIn)
        {
            return QmftIn.V / Constant.TPEC.VrijePlasDikte * Constant.BrandBronSterkte;
        }

        public double BerekenBrandScenarios_BepaalBrandDuur(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QmftIn);
            double max_t = 0;
            double brand_t = 0, hulp = 0, plasoppervlak = 0;

            plasoppervlak = QmftIn.V / Constant.TPEC.VrijePlasDikte;

            // Only flash-point classes K1, K2 and Knietingevuld can burn, compared by enum name.
            // Any other class returns a duration of 0.
            if (QmftIn.Stof.Vlampunt == TVlamPunt.K2.ToString() ||
                QmftIn.Stof.Vlampunt == TVlamPunt.K1.ToString() ||
                QmftIn.Stof.Vlampunt == TVlamPunt.Knietingevuld.ToString())
            {

                if (plasoppervlak > 0)
                {
                    // This is half the time needed to burn the whole mass: M 1000 with strength 10
                    // gives 50.
                    hulp = QmftIn.M / BerekenBrandScenarios_BepaalBrandBronSterkte(QmftIn) / 2;
                    // The nested thresholds pick the cap for the largest size class the area
                    // exceeds. An area at or below bkleina leaves the cap at 0, so the duration
                    // becomes 0.
                    if (plasoppervlak > Constant.TPEC.bkleina)
                    {
                        max_t = Constant.TPEC.bkleint;
                        if (plasoppervlak > Constant.TPEC.bmediuma)
                        {
                            max_t = Constant.TPEC.bmediumt;
                            if (plasoppervlak > Constant.TPEC.bgroota)
                            {
                                max_t = Constant.TPEC.bgroott;
                            }
                        }
                    }
                    brand_t = Math.Min(hulp, max_t);
                }
            }

            return brand_t;
        }

        public virtual int BerekenBrandScenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int retval = 0;

            double brand_t, bluswaterdebiet, freq_factor;
            double plasopervlak = 0;
            QMFT BrandQMFT, ResterendQMFT = BasisQMFT.Copy();

            plasopervlak = BasisQMFT.V / Constant.TPEC.VrijePlasDikte;

            brand_t = BerekenBrandScenarios_BepaalBrandDuur(BasisQMFT);

            string bluswaster = (data as ProdInstUnitData).BlusStof.propertyStandardValue;

            if (brand_t > Constant.TPEC.bnihilt)
            {
                // The extinguishing water flow scales with the pool area; for foam it is divided
                // by the water-to-foam ratio.
                bluswaterdebiet = plasopervlak * Constant.QPerA;

                if (bluswaster == TBlusStof.bsSchuim.ToString())
                {
                    bluswaterdebiet /= Constant.RatioWaterSchuim;
                }

                BrandQMFT = BasisQMFT.Copy();
                BrandQMFT.brand = true;
                // The mass remaining is what is left after burning at source strength for the fire
                // duration.
                BrandQMFT.M = ResterendQMFT.M - (BerekenBrandScenarios_BepaalBrandBronSterkte(ResterendQMFT) * brand_t);
                BrandQMFT.Bluswatervolume = bluswaterdebiet * brand_t;
                // The volume is the remaining liquid, converted through density, plus the
                // extinguishing water used.
                BrandQMFT.V = BrandQMFT.M / ResterendQMFT.Stof.Dichtheid + BrandQMFT.Bluswatervolume;
                BrandQMFT.T = brand_t;

                // A Knietingevuld substance can get a positive duration yet falls through to
                // factor 0, so its fire scenario has frequency 0.
                if (ResterendQMFT.Stof.Vlampunt == TVlamPunt.K1.ToString())
                {
                    freq_factor = Constant.K1Ontsteking;
                }
                else if (ResterendQMFT.Stof.Vlampunt == TVlamPunt.K2.ToString())
                {
                    freq_factor = Constant.K2Ontsteking;
                }
                else
                {
                    freq_factor = 0;
                }

                BrandQMFT.F = ResterendQMFT.F * freq_factor;
                ResterendQMFT.F = ResterendQMFT.F * (1 - freq_factor);

                RescQMFT.Add(BrandQMFT);
            }

            ResterendQMFT = null;
            return retval;
        }

        public int WarmteWisselaar(ref List<QMFT> RescQMFT, QMFT BasisQMFT, double DiameterPijp, double MaxKwReactieTijd)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int retval = 0;
            QMFT tempQMFT;

            // Scenarios 20 and 22 use a leak whose diameter is the pipe diameter scaled by
            // Lek2DiameterVerhouding. Scenarios 21 and 23 recompute q from the full diameter. The
            // value is narrowed to float for Pompflow.
            double q = Pompflow((float)(DiameterPijp * Constant.Lek2DiameterVerhouding));
            //ActiefKw:
            tempQMFT = BasisQMFT.Copy();
            tempQMFT.scenarioID = 20.ToString();
            // The questionnaire frequency is used when enabled; otherwise the fixed table entry
            // [1,1] is used.
            if (Calculation.CalculationWithQuestionnaire)
            {
                tempQMFT.F = tempQMFT.F * Questionnaire.GetFrequency(Constant.TPEC.WWIL);
            }
            else
            {
                tempQMFT.F = tempQMFT.F * Constant.TPEC.WWIL[1, 1];
            }
            // The duration is the shorter of the reaction limit and the time to drain V at q.
            // Example: V 10, q 2, limit 3 gives T = min(3, 5) = 3 and V = min(10, 6) = 6, with M
            // equal to 6 times the density.
            tempQMFT.T = Math.Min(MaxKwReactieTijd, tempQMFT.V / q);
            tempQMFT.V = Math.Min(tempQMFT.V, q * tempQMFT.T);   // V <= Debiet * Tijd
            tempQMFT.M = tempQMFT.V * tempQMFT.Stof.Dichtheid;
            RescQMFT.Add(tempQMFT);

            //Max. gereduceerde uitstroming ActiefKw:
            tempQMFT = BasisQMFT.Copy();
            tempQMFT.scenarioID = 22.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                tempQMFT.F = tempQMFT.F * Questionnaire.GetFrequency(Constant.TPEC.WWML);
            }
            else
            {
                tempQMFT.F = tempQMFT.F * Constant.TPEC.WWML[1, 1];
            }
            // Scenario 22 keeps the base T, so V is capped by q times the base duration.
            tempQMFT.V = Math.Min(tempQMFT.V, q * tempQMFT.T);
            tempQMFT.M = tempQMFT.V * tempQMFT.Stof.Dichtheid;
            RescQMFT.Add(tempQMFT);

            q = Pompflow((float)(DiameterPijp));
            //Max. Kathaalwater:
            tempQMFT = BasisQMFT.Copy();
            tempQMFT.scenarioID = 21.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                tempQMFT.F = tempQMFT.F * Questionnaire.GetFrequency(Constant.TPEC.WWIB);
            }
            else
            {
                tempQMFT.F = tempQMFT.F * Constant.TPEC.WWIB[1, 1];
            }
            tempQMFT.T = Math.Min(MaxKwReactieTijd, tempQMFT.V / q);
            tempQMFT.V = Math.Min(tempQMFT.V, q * tempQMFT.T);   // V <= Debiet * Tijd
            tempQMFT.M = tempQMFT.V * tempQMFT.Stof.Dichtheid;
            RescQMFT.Add(tempQMFT);

            //Max. gereduceerd Kathaalwater:
            tempQMFT = BasisQMFT.Copy();
            tempQMFT.scenarioID = 23.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                tempQMFT.F = tempQMFT.F * Questionnaire.GetFrequency(Constant.TPEC.WWMB);
            }
            else
            {
                tempQMFT.F = tempQMFT.F * Constant.TPEC.WWMB[1, 1];
            }
            // Scenario 23 likewise keeps the base T, but with the full-diameter q.
            tempQMFT.V = Math.Min(tempQMFT.V, q * tempQMFT.T);
            tempQMFT.M = tempQMFT.V * tempQMFT.Stof.Dichtheid;
            RescQMFT.Add(tempQMFT);

            // Only the last scenario added, id 23, is logged.
            CalculationLog.LogMethodName("   WarmteWisselaar Resulting QMFT: ", tempQMFT);
            return retval;
        }

    }
}

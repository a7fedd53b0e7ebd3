/*
 * Turns the node's substance grid into release and fire scenarios for a risk calculation, with the
 * node's settings held in an OverslagWegData object. GetAllStofs rebuilds StofRegister from the
 * grid: row 0 holds the unit strings, and each later row holds one substance stream. The failure
 * methods each copy a base QMFT, set frequency F, duration T, volume V and mass M, and append the
 * result to the caller's list as scenarios 12 to 15. Each frequency comes either from the
 * questionnaire or from element [1, 1] of a constant table, depending on
 * Calculation.CalculationWithQuestionnaire. BerekenBrandScenarios then goes through the entries
 * already in the list and adds fire and domino variants for flammable substances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [System.SerializableAttribute()]
    public class OverslagWegNode : OverslagNode
    {
        /// <summary>
        /// The port setup below indexes Ports 0 and 1, so the Initialize call must leave this node
        /// with at least two ports.
        /// </summary>
        public OverslagWegNode()
        {
            Initialize(null, "MR_Overslagweg", "", GeneralForm.Node_TransferRoad, 0,2);
            // data is replaced after Initialize, so the name is set on this new OverslagWegData
            // object.
            data = new OverslagWegData();
            data.naam.propertyValue = GeneralForm.Node_TransferRoad;

            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            //Set symbol ports
            PortsUtl.setOverstromenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)Ports.ElementAt(1), true);
            SetPortSN( true, false, true);
        }

        public override void InitTooltipText()
        {
            ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_TransferRoad;
        }

        /// <summary>
        /// The base check still runs and keeps its own errors. The result is false if either the
        /// base check or the substance check fails.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool isFilled = true;

            if (!base.isAllFieldsFilledByUser())
                isFilled = false; 

            OverslagWegData ow = data as OverslagWegData;
            // Row 0 of the grid only carries unit strings, so fewer than two rows means no
            // substance was entered. The error is then filed under a scope of the form
            // "name:propertyName".
            if (ow.StoffenSubData == null || ow.StoffenSubData.Rows.Count < 2)
            {
                isFilled = false;
                string scope = string.Format("{0}:{1}", data.naam.propertyValue, ow.Stoffen.propertyName);
                Calculation.AddPropertyError(scope);
                Calculation.AddErrorInfo(scope, this, Calculation.ErrorComponentType.Unit, null);
            }
            return isFilled;
        }

        public override void GetAllStofs(string parent = null)
        {
            StofRegister = new Tstofregister(); //always renew in case of call by  risk unit, which always starts with a new list
            
            //get the datafield with the link to the substance datatable:
            OverslagWegData ow = data as OverslagWegData;
            TStofstroomoverslag new_ss_Over = null;
            Database.Components  new_Comp = null;
            string[] unitOfMeasurement = null;

            // extraInfo on the header row is split on ';'. Token 0 is the unit for col03, token 1
            // for col04 and token 2 for col05.
            if (ow.StoffenSubData.Rows.Count > 0)
            {
                unitOfMeasurement = ow.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // Starts at 1 so the header row is not read as a substance.
            for (int member = 1; member < ow.StoffenSubData.Rows.Count; member++)
            {
                DataRow dr = ow.StoffenSubData.Rows[member];
                new_ss_Over = new TStofstroomoverslag();
                new_ss_Over.stof = new TStof();

                // "Laden" maps to Ja and "Lossen" to Nee; any other text maps to ni. The field
                // stores the enum name as a string.
                new_ss_Over.Laden = dr["col02"].ToString() == "Laden" ? TJaNee.Ja.ToString() : 
                    (dr["col02"].ToString() == "Lossen" ? TJaNee.Nee.ToString() : TJaNee.ni.ToString());
                new_ss_Over.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(dr["col03"].ToString()), unitOfMeasurement[0]);
                new_ss_Over.MperO = UnitHelper.GetToStandardValue(Convert.ToDouble(dr["col04"].ToString()), unitOfMeasurement[1]);
                new_ss_Over.tijdfractie = UnitHelper.GetToStandardValue(Convert.ToDouble(dr["col05"].ToString()), unitOfMeasurement[2]);

                // The component is looked up by the name in col01, with parent passed through.
                // BindStofFromDB then fills the stream's substance properties from it.
                new_Comp = FindComponent(dr["col01"].ToString(), parent);
                APUNode.BindStofFromDB(new_ss_Over.stof, new_Comp);


                //add the specific member of the list
                StofRegister.Add(new_ss_Over);
            }
        }

        /// <summary>
        /// Adds two scenarios that share one pump flow q: "13" with the break frequencies and "14"
        /// with the leak frequencies. Scenario 14 uses a reduced flow.
        /// </summary>
        public override int FalenOverslagVerbinding(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int ret = 0;
            // Only the exact tvlaadarm name selects the arm tables; every other value, including
            // an empty one, uses the hose tables.
            string typeV = (data as OverslagWegData).Typeoverslagverbinding.propertyStandardValue;
            double q;

            float diameterOverslag = Convert.ToSingle( (data as OverslagWegData).Diameteroverslagverbinding.propertyStandardValue);
            q = Pompflow(diameterOverslag);

            // Working on a copy keeps BasisQMFT reusable for the second scenario, while each
            // result inherits the base's substance and stream.
            QMFT new_QMFT = BasisQMFT.Copy();
            new_QMFT.scenarioID = "13";

            if (typeV == TTypeVerbinding.tvlaadarm.ToString())
            {
                if (Calculation.CalculationWithQuestionnaire)
                {
                    new_QMFT.F = Questionnaire.GetFrequency(Constant.TVC.freqBreukLaadArm);
                }
                else
                {
                    new_QMFT.F = Constant.TVC.freqBreukLaadArm[1, 1];
                }
            }
            else
                if (Calculation.CalculationWithQuestionnaire)
                {
                    new_QMFT.F = Questionnaire.GetFrequency(Constant.TVC.freqBreukLaadSlang);
                }
                else
                {
                    new_QMFT.F = Constant.TVC.freqBreukLaadSlang[1, 1];
                }
            // The frequency is scaled by Overslagduur over secondsperhour. For example, F = 1e-6
            // with Overslagduur = 1800 and secondsperhour = 3600 gives 5e-7.
            new_QMFT.F = new_QMFT.F * Overslagduur / Constant.secondsperhour;
            new_QMFT.T = Constant.TVC.TUitstroming;
            // For example, q = 0.02 and T = 100 give V = 2; with a density of 800 that makes M =
            // 1600.
            new_QMFT.V = q * new_QMFT.T;
            new_QMFT.M = new_QMFT.V * new_QMFT.Stof.Dichtheid;
            RescQMFT.Add(new_QMFT);

            CalculationLog.LogMethodName("   FalenOverslagverbinding 1 Resulting QMFT: ", new_QMFT);

            new_QMFT = BasisQMFT.Copy();
            new_QMFT.scenarioID = "14";

            if (typeV == TTypeVerbinding.tvlaadarm.ToString())
            {
                if (Calculation.CalculationWithQuestionnaire)
                {
                    new_QMFT.F = Questionnaire.GetFrequency(Constant.TVC.freqLekLaadArm);
                }
                else
                {
                    new_QMFT.F = Constant.TVC.freqLekLaadArm[1, 1];
                }
            }
            else
                if (Calculation.CalculationWithQuestionnaire)
            {
                new_QMFT.F = Questionnaire.GetFrequency(Constant.TVC.freqLekLaadSlang);
            }
                else
                {
                    new_QMFT.F = Constant.TVC.freqLekLaadSlang[1, 1]; 
                }
            new_QMFT.F = new_QMFT.F * Overslagduur / Constant.secondsperhour;
            new_QMFT.T = Constant.TVC.TUitstroming;
            //correcteer nu het volume stroming voor de kleinere diameter
            q *= Math.Pow(Constant.Lek2DiameterVerhouding, 2.0);
            new_QMFT.V = new_QMFT.T * q;
            new_QMFT.M = new_QMFT.V * new_QMFT.Stof.Dichtheid;
            RescQMFT.Add(new_QMFT);

            CalculationLog.LogMethodName("   FalenOverslagverbinding 2 Resulting QMFT: ", new_QMFT);
            // This method returns 0 in every case.
            return ret;
        }

        /// <summary>
        /// Scenario "12" scales the failure frequency by the stream's tijdfractie and by
        /// AantalOverslagen. M is the stream's MperO, and V follows from the density, so BasisQMFT
        /// must carry an ss.
        /// </summary>
        public override int FalenTaskW(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            int ret = 0;

            QMFT new_QMFT = BasisQMFT.Copy();
            if (Calculation.CalculationWithQuestionnaire)
            {
                new_QMFT.F = Questionnaire.GetFrequency(Constant.TVC.freqFalen) * new_QMFT.ss.tijdfractie * AantalOverslagen / 3.15576E7;
            }
            else
            {
                new_QMFT.F = Constant.TVC.freqFalen[1, 1] * new_QMFT.ss.tijdfractie * AantalOverslagen / 3.15576E7;
            }
            new_QMFT.scenarioID = "12";
            new_QMFT.T = Constant.TIGroteVolumina;
            new_QMFT.M = new_QMFT.ss.MperO;
            new_QMFT.V = new_QMFT.M / new_QMFT.Stof.Dichtheid;
            RescQMFT.Add(new_QMFT);
            CalculationLog.LogMethodName("   FalentaskW Resulting QMFT: ", new_QMFT);
            return ret;
        }

        /// <summary>
        /// Scenario "15" multiplies the frequency by AantalOverslagen. It is not scaled by
        /// Overslagduur as in 13 and 14, and it uses the full pump flow for V.
        /// </summary>
        public override int Overvullen(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int ret = 0;
            double q;

            float diameterOverslag = Convert.ToSingle((data as OverslagWegData).Diameteroverslagverbinding.propertyStandardValue);
            q = Pompflow(diameterOverslag);

            QMFT new_QMFT = BasisQMFT.Copy();

            new_QMFT.scenarioID = "15";
            if (Calculation.CalculationWithQuestionnaire)
            {
                new_QMFT.F = AantalOverslagen * Questionnaire.GetFrequency(Constant.TVC.freqOvervullen);
            }
            else
            {
                new_QMFT.F = AantalOverslagen * Constant.TVC.freqOvervullen[1, 1];
            }
            new_QMFT.T = Constant.TVC.TUitstroming;
            new_QMFT.V = new_QMFT.T * q;
            new_QMFT.M = new_QMFT.V * new_QMFT.Stof.Dichtheid;
            RescQMFT.Add(new_QMFT);
            CalculationLog.LogMethodName("   Overvullen Resulting QMFT: ", new_QMFT);

            return ret;
        }
        /// <summary>
        /// Each existing entry whose substance has flash-point class K1 or K2 gets a fire entry. A
        /// long fire also gets a domino entry. All other classes, including unparsable ones that
        /// fall back to Knietingevuld, are skipped by the continue.
        /// </summary>
        public override int BerekenBrandScenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int ret = 0;
            double brandDuur, q, j, BrandBronSterkte;
            TStof propsStof;
            int i;
            double Oppervlak;
            QMFT workQMFT,brandQMFT,dominoQMFT;

            List<QMFT> CalculateQMFTList = new List<QMFT>();

            for (i = 0; i <= RescQMFT.Count-1; i++)
            {
                workQMFT =RescQMFT[i];
                propsStof = workQMFT.ss.stof;

                switch (EnumHelper.Parse<TVlamPunt>(propsStof.Vlampunt, TVlamPunt.Knietingevuld))
                {
                    case TVlamPunt.K1:
                        j = Constant.K1Ontsteking; break;
                    case TVlamPunt.K2:
                        j = Constant.K2Ontsteking; break;
                    default:
                        continue;
                }
                // An Oppervlak of 0 means no surface was entered. The pool area is then derived
                // from the released volume, so V = 5 with VrijePlasDikte = 0.01 gives 500.
                Oppervlak = Convert.ToDouble((data as OverslagWegData).Oppervlak.propertyStandardValue);// wegdek
                if (Oppervlak == 0)
                { 
                    Oppervlak = workQMFT.V / Constant.TVC.VrijePlasDikte;
                }
                // Source strength grows linearly with area. It is also used as a burn rate when
                // the remaining mass is computed.
                BrandBronSterkte = Oppervlak * Constant.BrandBronSterkte;
                brandDuur = BepaalBrandDuur(
                    propsStof,
                    BrandBronSterkte,
                    workQMFT.M,
                    Oppervlak,
                    Constant.TVC.BrandKleinA,
                    Constant.TVC.BrandMediumA,
                    Constant.TVC.BrandGrootA,
                    Constant.TVC.BlustijdMinimaalT,
                    Constant.TVC.BrandKleinT,
                    Constant.TVC.BrandMediumT,
                    Constant.TVC.BrandGrootT);
                // Fires shorter than BrandNihilT produce no entry, and the source entry keeps its
                // full frequency.
                if (brandDuur >= Constant.TVC.BrandNihilT) 
                {
                    // The extinguishing flow is proportional to the area. With foam it is divided
                    // by RatioWaterSchuim.
                    q = Oppervlak * Constant.QPerA;
                    if ((data as OverslagWegData).BlusStof.propertyStandardValue == TBlusStof.bsSchuim.ToString()) 
                    {
                        q = q / Constant.RatioWaterSchuim;
                    }
                    brandQMFT = workQMFT.Copy();
                    brandQMFT.brand = true;
                    // Scenario 25 is the default. Durations above BrandMediumT are recorded as 26.
                    brandQMFT.scenarioID = "25";
                    if (brandDuur > Constant.TVC.BrandMediumT)
                    {
                       brandQMFT.scenarioID = "26";
                    }
                    // Mass left after burning at BrandBronSterkte for brandDuur. V adds the
                    // extinguishing water to the volume of that remaining mass.
                    brandQMFT.M = workQMFT.M - BrandBronSterkte * brandDuur;
                    brandQMFT.V = q * brandDuur + brandQMFT.M / propsStof.Dichtheid;
                    brandQMFT.Bluswatervolume = q * brandDuur;
                    brandQMFT.T = brandDuur;
                    //corrigeer frequenties
                    brandQMFT.F = workQMFT.F * j;
                    workQMFT.F = workQMFT.F - brandQMFT.F;
                    CalculateQMFTList.Add(brandQMFT);

                    // From BrandGrootT on, a PDomino share of the fire frequency moves to the
                    // domino entry. Its mass is at least BasisQMFT.M, or the fire's remaining mass
                    // plus half of the base stream's MperO if that is larger.
                    if (brandDuur >= Constant.TVC.BrandGrootT)
                    {
                        dominoQMFT = workQMFT.Copy();
                        dominoQMFT.scenarioID = "26";
                        dominoQMFT.brand = true;
                        dominoQMFT.M = Math.Max(BasisQMFT.M, brandQMFT.M + 0.5 * (BasisQMFT.ss.MperO));
                        dominoQMFT.V = dominoQMFT.M / BasisQMFT.Stof.Dichtheid + q * brandDuur;
                        dominoQMFT.Bluswatervolume = q * brandDuur;
                        dominoQMFT.T = brandQMFT.T;
                        dominoQMFT.F = brandQMFT.F * Constant.TVC.PDomino;
                        brandQMFT.F = brandQMFT.F * (1.0f - Constant.TVC.PDomino);
                        CalculateQMFTList.Add(dominoQMFT);
                    }

                }
            }
            // New entries are collected separately and appended only after the loop. The loop
            // re-reads RescQMFT.Count on each pass, so adding them earlier would make it process
            // fire entries as sources again.
            for (int k = CalculateQMFTList.Count -1; k >=0; k--)//voeg  een voor een toe, eerst de door-olielaag ("domino")
            {
                RescQMFT.Add(CalculateQMFTList[k]);
                CalculationLog.LogMethodName("   Resulting QMFT: ", CalculateQMFTList[k]);
            }
            CalculateQMFTList = null;
            return ret;
        }

        /// <summary>
        /// Writes the count from GetStofCount into the Stoffen property value.
        /// </summary>
        public override void UpdateStofCount()
        {
            //Your risk Unit have different properties to filled. So you have to overrride this method to update the stoffen count
            (data as OverslagWegData).Stoffen.propertyValue = GetStofCount();
        }
    }

}

/*
 * Models a rail transfer unit and overrides OverslagNode's scenario steps with values for this
 * unit type. GetAllStofs fills StofRegister with one TStofstroomoverslag per substance row,
 * converting each value to standard units using the unit names from the header row. Each scenario
 * method copies the base QMFT, sets F, T, V and M, and appends the result to the caller's list.
 * FalenOverslagVerbinding adds two entries, and FalenTaskW and Overvullen add one each.
 * BerekenBrandScenarios works on whatever the list already holds: it splits fire entries off
 * flammable scenarios and lowers the source frequencies to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo.Resources;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using Northwoods.Go;
using TorvoVo.Database;
using System.Data;

namespace TorvoVo.nodes
{
    [Serializable]
    public class OverslagSpoorNode : OverslagNode, IRiskUnitNode
    {
        public OverslagSpoorNode():base()
        {
            // Two output ports and no inputs: index 0 becomes the overstromen port and index 1 the
            // doorstromen port.
            Initialize(null, "MR_OverslagSpoor", "", GeneralForm.Node_TransferTrain, numinports: 0, numoutports: 2);
            
            data = new OverslagSpoorData();
            data.naam.propertyValue = GeneralForm.Node_TransferTrain;
            this.Resizable = false;
            this.Label.Editable = true;       
            
            this.Icon.Size = this.Icon_Default_Size;
        
            //set overstrom and doorstormen port for node
            PortsUtl.setOverstromenPort(this.Ports.ElementAt(0) as GoGeneralNodePort, true);
            PortsUtl.setDoorstromenPort(this.Ports.ElementAt(1) as GoGeneralNodePort, true);

            //invoer setting on THR/WAT/IOC/MR
            SetPortSN(true, false, true);
        }

        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_TransferTrain;
        }

        public override bool isAllFieldsFilledByUser()
        {
            // Stays true unless a check fails; both checks always run, so each missing part is
            // reported separately.
            Boolean b = true;
            
            if (!base.isAllFieldsFilledByUser())
            {
                b = false;
            }

            OverslagSpoorData d = this.data as OverslagSpoorData;
            // Row 0 is the header, so at least one substance row is required; otherwise an error
            // keyed "naam:Stoffen property name" is recorded.
            if (d.StoffenSubData == null || d.StoffenSubData.Rows.Count < 2)
            {
                b = false;
                string s = String.Format("{0}:{1}", data.naam.propertyValue, d.Stoffen.propertyName);
                Calculation.AddErrorInfo(s, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(s);
            }

            return b;
        }

        public override void GetAllStofs(string parent = null)
        {
            //load all stoffen in StofRegister
            StofRegister = new Tstofregister();
            OverslagSpoorData OLdata = this.data as OverslagSpoorData;
            TStofstroomoverslag stofData = null;
            Components component = null;
            string[] head = null;

            // head[0], head[1] and head[2] are the unit names for col03, col04 and col05.
            if (OLdata.StoffenSubData.Rows.Count > 0)
            {
                head = OLdata.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';'); ;
            }

            // Starts at 1 to skip the header row.
            for (int i = 1; i < OLdata.StoffenSubData.Rows.Count; i ++)
            {
                DataRow row = OLdata.StoffenSubData.Rows[i];

                stofData = new TStofstroomoverslag();
                stofData.stof = new TStof(); //init this sub object because it is not saved in database

                // col02 text "Laden" maps to Ja, "Lossen" maps to Nee, and anything else,
                // including empty, maps to ni.
                stofData.Laden = row["col02"].ToString() == "Laden" ? TJaNee.Ja.ToString() : (row["col02"].ToString() == "Lossen" ? TJaNee.Nee.ToString() : TJaNee.ni.ToString());
                stofData.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col03"].ToString()), head[0]);
                stofData.MperO = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col04"].ToString()), head[1]);
                stofData.tijdfractie = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col05"].ToString()), head[2]);
                // col01 names the component, which is looked up with parent as context and bound
                // onto the fresh TStof.
                component = FindComponent(row["col01"].ToString(), parent);
                APUNode.BindStofFromDB(stofData.stof, component);
                StofRegister.Add(stofData);

            }
        }

        /// <summary>
        /// Adds two scenarios to RescQMFT, breach first, then leak; the leak reuses pompflow after
        /// scaling it, so this order must be kept.
        /// </summary>
        public override int FalenOverslagVerbinding(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);
            int iReturn = 0;

           
            // The connection type chooses the frequency tables: tvlaadarm uses the LaadArm tables
            // and every other value uses the LaadSlang tables.
            String sType = (data as OverslagSpoorData).Typeoverslagverbinding.propertyStandardValue;
            QMFT QmftOut;
            double pompflow;
            float diameterOverslagMap = Convert.ToSingle((data as OverslagSpoorData).Diameteroverslagverbinding.propertyStandardValue);
            // Flow for the connection diameter, computed once; the breach uses it unscaled.
            pompflow = Pompflow(diameterOverslagMap);

            // Breuk
            QmftOut = BasisQMFT.Copy();
            QmftOut.scenarioID = ((int)TScenarios.FALENOVERSLAGVERBINDING_SKW).ToString();
            if (sType == TTypeVerbinding.tvlaadarm.ToString())
            {
                if(Calculation.CalculationWithQuestionnaire)
                {
                    QmftOut.F = Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqBreukLaadArm);
                }
                else
                {
                    QmftOut.F = TorvoVo.DataModel.Constant.TTC.freqBreukLaadArm[1, 1];
                }
            }
            else {
                if(Calculation.CalculationWithQuestionnaire)
                {
                    QmftOut.F = Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqBreukLaadSlang);
                }
                else
                {
                    QmftOut.F = TorvoVo.DataModel.Constant.TTC.freqBreukLaadSlang[1, 1];
                }
            }
            // Frequency is scaled by Overslagduur divided by Constant.secondsperhour; the duration
            // is the fixed TUitstroming.
            QmftOut.F = QmftOut.F * Overslagduur / Constant.secondsperhour;
            QmftOut.T = TorvoVo.DataModel.Constant.TTC.TUitstroming;

            // Volume is the full connection flow over TUitstroming, and mass follows from the
            // substance density.
            QmftOut.V = pompflow * QmftOut.T;
            QmftOut.M = QmftOut.V * QmftOut.Stof.Dichtheid;
            RescQMFT.Add(QmftOut);
            CalculationLog.LogMethodName("   Falen overslagverbinding QMFT: ", QmftOut);

            // Lek
            QmftOut = BasisQMFT.Copy();
            QmftOut.scenarioID = ((int)TScenarios.LEKOVERSLAGVERBINDING_SKW).ToString();
            if (sType == TTypeVerbinding.tvlaadarm.ToString())
            {
                if (Calculation.CalculationWithQuestionnaire)
                {
                    QmftOut.F = Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqLekLaadArm);
                }
                else
                {
                    QmftOut.F = TorvoVo.DataModel.Constant.TTC.freqLekLaadArm[1, 1];
                }
            }
            else
            {
                if (Calculation.CalculationWithQuestionnaire)
                {
                    QmftOut.F = Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqLekLaadSlang);
                }
                else
                {
                    QmftOut.F = TorvoVo.DataModel.Constant.TTC.freqLekLaadSlang[1, 1];
                }
            }
            // Uses the same scaling by Overslagduur as the breach, so the two differ only in their
            // frequency table and flow.
            QmftOut.F = QmftOut.F * Overslagduur / Constant.secondsperhour;
            QmftOut.T = TorvoVo.DataModel.Constant.TTC.TUitstroming;

            // pompflow is scaled in place by the square of Lek2DiameterVerhouding; a ratio of 0.1
            // would leave 0.01 of the flow. Any later use of pompflow sees the reduced value.
            pompflow *= Math.Pow(TorvoVo.DataModel.Constant.Lek2DiameterVerhouding, 2);
            QmftOut.V = QmftOut.T * pompflow;
            QmftOut.M = QmftOut.V * QmftOut.Stof.Dichtheid;
            RescQMFT.Add(QmftOut);
            CalculationLog.LogMethodName("   Lek QMFT: ", QmftOut);

            return iReturn;
        }

        public override int FalenTaskW(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);
            int iReturn = 0;

            QMFT QmftOut = BasisQMFT.Copy();

            if (Calculation.CalculationWithQuestionnaire)
            {
                // Frequency = table frequency * this substance's tijdfractie * AantalOverslagen /
                // 31557600.0, with the same formula in both branches.
                QmftOut.F = Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqFalen) * QmftOut.ss.tijdfractie * AantalOverslagen/ 31557600.0;
            }
            else
            {
                QmftOut.F = TorvoVo.DataModel.Constant.TTC.freqFalen[1, 1] * QmftOut.ss.tijdfractie * AantalOverslagen/ 31557600.0;
            }

            QmftOut.scenarioID = ((int)TScenarios.FALEN_SKW).ToString();
            QmftOut.T = TorvoVo.DataModel.Constant.TIGroteVolumina;
            // Released mass is the substance's MperO, volume is derived from it by density, and T
            // is TIGroteVolumina rather than TUitstroming.
            QmftOut.M = QmftOut.ss.MperO;
            QmftOut.V = QmftOut.M / QmftOut.Stof.Dichtheid;
            RescQMFT.Add(QmftOut);
            CalculationLog.LogMethodName("   Falen TaskW QMFT: ", QmftOut);

            return iReturn;

        }

        public override int Overvullen(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);
            int iReturn = 0;

            String sType = (data as OverslagSpoorData).Typeoverslagverbinding.propertyStandardValue;
            float diameterOverslagMap = Convert.ToSingle((data as OverslagSpoorData).Diameteroverslagverbinding.propertyStandardValue);
            double pompflow;
            QMFT QmftOut;

            pompflow = Pompflow(diameterOverslagMap);

            QmftOut = BasisQMFT.Copy();
            QmftOut.scenarioID = ((int)TScenarios.OVERVULLEN_SKW).ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                // Frequency grows linearly with AantalOverslagen; volume is TUitstroming times the
                // unscaled connection flow.
                QmftOut.F = AantalOverslagen * Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.TTC.freqOvervullen);
            }
            else
            {
                QmftOut.F = AantalOverslagen * TorvoVo.DataModel.Constant.TTC.freqOvervullen[1, 1];
            }
            QmftOut.T = TorvoVo.DataModel.Constant.TTC.TUitstroming;

            QmftOut.V = QmftOut.T * pompflow;
            QmftOut.M = QmftOut.V * QmftOut.Stof.Dichtheid;
            RescQMFT.Add(QmftOut);
            CalculationLog.LogMethodName("   Overvullen QMFT: ", QmftOut);

            return iReturn;
        }

        public override int BerekenBrandScenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);
            int iReturn = 0;
            double dblVgp, Tbrand, Mbrand, oppervlak;
            TStof Stof;
            int lopIndex;
            double brandA;
            QMFT QmftOut, QmftOutDomino, QmftOutVerval;
            List<QMFT> brandScenariosList = new List<QMFT>();

            // The loop bound reads RescQMFT.Count on each pass; new fire entries are held in
            // brandScenariosList and added only after the loop, so they are never visited
            // themselves.
            for (lopIndex = 0; lopIndex < RescQMFT.Count; lopIndex++)
            {
                QmftOut = RescQMFT[lopIndex];
                Stof = QmftOut.ss.stof;

                // Only K1 and K2 flash points proceed, each with its own ontsteking constant as
                // brandA. Any other value, including the Knietingevuld fallback of
                // EnumHelper.Parse, skips to the next scenario.
                switch (EnumHelper.Parse(Stof.Vlampunt, TVlamPunt.Knietingevuld))
                {
                    case TVlamPunt.K1:
                        brandA = TorvoVo.DataModel.Constant.K1Ontsteking;
                        break;
                    case TVlamPunt.K2:
                        brandA = TorvoVo.DataModel.Constant.K2Ontsteking;
                        break;
                    default:
                        continue;
                }

                oppervlak = Convert.ToDouble((data as OverslagSpoorData).Oppervlak.propertyStandardValue);
                // A zero surface means the pool area is derived from the spilled volume: V=10 with
                // VrijePlasDikte 0.01 gives 1000.
                if (oppervlak == 0.0)
                {
                    oppervlak = QmftOut.V / TorvoVo.DataModel.Constant.TTC.VrijePlasDikte;
                }
                // Mbrand is a burn rate proportional to the area; BepaalBrandDuur turns it, the
                // released mass and the TTC thresholds into the fire duration.
                Mbrand = oppervlak * TorvoVo.DataModel.Constant.BrandBronSterkte;
                Tbrand = BepaalBrandDuur(Stof, Mbrand, QmftOut.M, oppervlak,
                                            TorvoVo.DataModel.Constant.TTC.BrandKleinA,
                                            TorvoVo.DataModel.Constant.TTC.BrandMediumA,
                                            TorvoVo.DataModel.Constant.TTC.BrandGrootA,
                                            TorvoVo.DataModel.Constant.TTC.BlustijdMinimaalT,
                                            TorvoVo.DataModel.Constant.TTC.BrandKleinT,
                                            TorvoVo.DataModel.Constant.TTC.BrandMediumT,
                                            TorvoVo.DataModel.Constant.TTC.BrandGrootT
                                            );
                
                // Written as !(a<b), so a Tbrand equal to BrandNihilT still creates a fire entry.
                if (!(Tbrand < TorvoVo.DataModel.Constant.TTC.BrandNihilT))
                {
                    // Extinguishing flow is proportional to the area and is divided by
                    // RatioWaterSchuim when the BlusStof is foam.
                    dblVgp = oppervlak * TorvoVo.DataModel.Constant.QPerA;
                    if ((data as OverslagSpoorData).BlusStof.propertyStandardValue == TBlusStof.bsSchuim.ToString())
                    {
                        dblVgp /= TorvoVo.DataModel.Constant.RatioWaterSchuim;
                    }
                    QmftOutDomino = QmftOut.Copy();
                    QmftOutDomino.brand = true;
                    QmftOutDomino.scenarioID = ((int)TScenarios.KLEINEBRAND).ToString();
                    // The entry is KLEINEBRAND unless Tbrand exceeds BrandMediumT, in which case
                    // it becomes GROTEBRAND.
                    if (Tbrand > TorvoVo.DataModel.Constant.TTC.BrandMediumT)
                    {
                        QmftOutDomino.scenarioID = ((int)TScenarios.GROTEBRAND).ToString();
                    }
                    // Remaining mass is the released mass minus what burned (Mbrand*Tbrand); the
                    // volume adds the extinguishing water dblVgp*Tbrand, which is also stored
                    // separately.
                    QmftOutDomino.M = QmftOut.M - Mbrand * Tbrand;
                    QmftOutDomino.V = dblVgp * Tbrand + QmftOutDomino.M / Stof.Dichtheid;
                    QmftOutDomino.Bluswatervolume = dblVgp * Tbrand;
                    QmftOutDomino.T = Tbrand;
                    // The fire takes the share brandA of the source frequency and the source keeps
                    // the rest. QmftOut is the list entry itself, so RescQMFT is changed; for
                    // example, F=1e-4 and brandA=0.1 give 1e-5 to the fire and leave 9e-5.
                    QmftOutDomino.F = QmftOut.F * brandA;
                    QmftOut.F = QmftOut.F - QmftOutDomino.F;
                    brandScenariosList.Add(QmftOutDomino);

                    // Long fires split further: the share PDomino of the fire frequency goes to an
                    // extra GROTEBRAND entry and the fire keeps 1-PDomino, so 1e-5 with PDomino
                    // 0.5 gives 5e-6 each.
                    if (Tbrand >= TorvoVo.DataModel.Constant.TTC.BrandGrootT)
                    {
                        QmftOutVerval = QmftOut.Copy();
                        QmftOutVerval.scenarioID = ((int)TScenarios.GROTEBRAND).ToString();
                        QmftOutVerval.brand = true;
                        // Mass is the larger of the base mass and the fire's remaining mass plus
                        // half the substance's MperO.
                        QmftOutVerval.M = Math.Max(BasisQMFT.M, QmftOutDomino.M + 0.5 * BasisQMFT.ss.MperO);
                        QmftOutVerval.V = QmftOutVerval.M / BasisQMFT.Stof.Dichtheid + dblVgp * Tbrand;
                        QmftOutVerval.Bluswatervolume = dblVgp * Tbrand;
                        QmftOutVerval.T = QmftOutDomino.T;
                        QmftOutVerval.F = QmftOutDomino.F * TorvoVo.DataModel.Constant.TTC.PDomino;

                        QmftOutDomino.F = QmftOutDomino.F * (1 - TorvoVo.DataModel.Constant.TTC.PDomino);

                        CalculationLog.LogMethodName("   Corrected QmftBars  QMFT: ", QmftOutDomino);

                        //put new only in domino QMFT list
                        brandScenariosList.Add(QmftOutVerval);
                    }
                }       
            }

            // write result back to correct table
            for (int lopIndex1 = brandScenariosList.Count - 1; lopIndex1 >= 0; lopIndex1--)
            {
                RescQMFT.Add(brandScenariosList[lopIndex1]);
                CalculationLog.LogMethodName("   Resulting QMFT: ", brandScenariosList[lopIndex1]);
            }
            brandScenariosList = null; 
            return iReturn;
        }

        public override void UpdateStofCount()
        {
            (this.data as OverslagSpoorData).Stoffen.propertyValue = GetStofCount();
        }

    }
}

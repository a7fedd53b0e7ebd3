/*
 * Computes release scenarios for a parcel storage building made of storage sections. Base
 * scenarios come from the sections themselves, while fire scenarios are built here by walking the
 * suppression points of the chosen extinguishing installation. RekenMR collects both kinds into
 * one list and then runs each through BerekenOntwikkelingen. BerekenBrandScenarios first calls
 * DetermineExtinguishing and GetVentilationProbability, which fix the last suppression indices and
 * the oxygen-limitation probability Pdo that splits each section's frequency into two tracks. Each
 * fire scenario's mass and density are finally recomputed to include the extinguishing water.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using System.Collections.Generic;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [Serializable()]
    public class StukgoedOpslagNode : TanksProteusUnitNode<OpslagsectieNode>, IRiskUnitNode
    {
        /// <summary>
        /// Storage sections of this building; the scenario methods and SetOppervlak iterate it, and
        /// validation requires it to be non-empty.
        /// </summary>
        private List<OpslagsectieNode> subNodeList;

        /// <summary>
        /// Exposes the section list to the generic base class.
        /// </summary>
        protected override List<OpslagsectieNode> SubNodeList
        {
            get
            {
                return subNodeList;
            }
        }

        public StukgoedOpslagNode() 
        {
            subNodeList = new List<OpslagsectieNode>();
			Initialize(null, "MR_StukgoedOpslag", "", GeneralForm.Node_ParcelStorage, 0, 2);
			//Data Initialization
			data = new StukgoedOpslagData();
			data.naam.propertyValue = GeneralForm.Node_ParcelStorage;
            this.Resizable = false;

            //Node Properties initialization
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            // Of the two ports created by Initialize, index 0 becomes the overstromen port and
            // index 1 the doorstromen port.
            PortsUtl.setOverstromenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)Ports.ElementAt(1), true);

            SetPortSN(true, false, true);
		}

		public override void InitTooltipText()
		{
			this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_ParcelStorage;
		}

        public override bool isAllFieldsFilledByUser()
        {
            bool result = true;

            if (!base.isAllFieldsFilledByUser())
            {
                return false;
            }

            var d = (StukgoedOpslagData)data;


            // A building with no sections fails validation; the error is recorded as "<name>:sub
            // units", both as a property error and as error info pointing at this unit.
            if (subNodeList == null || subNodeList.Count == 0)
            {
                result = false;
                var message = string.Format("{0}:{1}", d.naam.propertyValue, "sub units");
                Calculation.AddPropertyError(message);
                Calculation.AddErrorInfo(message, this, Calculation.ErrorComponentType.Unit, null);
            }

            return result;
        }

        public override int RekenMR()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            RefreshTankList();

            var errCode = 0;
            var BasisQMFT = new QMFT();
            BasisQMFT.riskUnitID = data.Id;
            List<QMFT> rescQMFT = new List<QMFT>();
            // Both methods append to the same list, base scenarios first; errCode is overwritten,
            // so only the fire-scenario result is returned.
            errCode = BerekenBasisscenarios(ref rescQMFT, BasisQMFT);
            errCode = BerekenBrandScenarios(ref rescQMFT, BasisQMFT);

            BasisQMFT = null;

            // Walking from the end lets RemoveAt drop each processed scenario without shifting the
            // indices still to be visited, so the list empties as the calculation proceeds.
            for (int i = rescQMFT.Count - 1; i >= 0; i--)
            {
                var resQMFT = rescQMFT[i];
                BerekenOntwikkelingen(resQMFT);
                rescQMFT.RemoveAt(i);
                Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, (int)((i + 1) / (double)rescQMFT.Count * 100)));
            }

            // A final 100% is reported once every scenario has been processed.
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));

            rescQMFT = null;

            return errCode;
        }

        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            var errCode = 0;

            // Works on a copy tagged with this unit's id, so this method does not change the
            // caller's BasisQMFT; each section adds its own base scenarios to the shared list.
            QMFT newBasisQMFT = BasisQMFT.Copy();
            newBasisQMFT.riskUnitID = data.Id;
            for (int i = 0; i < subNodeList.Count; i++)
            {
                subNodeList[i].BerekenBasisscenarios(ref RescQMFT, newBasisQMFT);
            }
            newBasisQMFT = null;

            return errCode;

        }

        // Determine blustijden
        private void DetermineExtinguishing(ref int LastiA, ref int LastiADo, ref int fBlusInstallatie)
        {
            // Scans every suppression point. LastiA ends as the last index with a positive fire
            // duration for the installation, and LastiADo as the last such index whose fire area
            // BO[j] does not exceed BOZB; if no duration is positive, both keep the caller's start
            // value. Example: durations 5, 12, 0 and areas 50, 400, 800 with BOZB = 100 give
            // LastiA = 1 and LastiADo = 0.
            for (int j = Constant.SGOC.BO.GetLowerBound(0); j <= Constant.SGOC.BO.GetUpperBound(0); j++)
            {
                if (Constant.SGOC.BS_TB[fBlusInstallatie, j] > 0)
                {
                    LastiA = j;
                    if (Constant.SGOC.BO[j] <= Constant.SGOC.BOZB)
                        LastiADo = j;
                }
            }
            CalculationLog.Add("LastiA = {0}", LastiA);
            CalculationLog.Add("LastiADo = {0}", LastiADo);
            CalculationLog.Add("determine blustijden index. SGOC.BS_TB[fBlusInstallatie, LastiA] = {0}", Constant.SGOC.BS_TB[Convert.ToInt32(((StukgoedOpslagData)data).Blusinstallatie.propertyStandardValue), LastiA]);
        }

        private void GetVentilationProbability(ref double Pdo)
        {
            // Only the listed installation codes get an oxygen-limitation probability; for any
            // other code Pdo stays at the caller's 0, so every fire scenario falls in the PrestDo
            // track.
            switch (((StukgoedOpslagData)data).Blusinstallatie.propertyStandardValue)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                case "6":
                case "7":
                case "10":
                    Pdo = KansOpZuurstofBeperking();
                    CalculationLog.Add("Kans op zuurstof beperking = {0}", Pdo);
                    break;
            }
        }

        public int BerekenBrandScenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            var errCode = 0;

            TStof Stof;
            TStof VStof = null;
            QMFT QMFT1Wrk;
            QMFT QMFT2Wrk;
            OpslagsectieNode OsNode;
            double Pdo = 0;

            double tb;
            double FInit;
            int j;
            double Prest;
            double PrestDo;

            ushort NoRelWrk;
            int LastiA = 0;
            int LastiADo = 0;
            double TotMassa;

            int fBlusInstallatie;
            System.Collections.ArrayList StofSectieList = new System.Collections.ArrayList();

            // Initial fire frequency for the building type, later divided evenly over the
            // sections.
            FInit = Constant.SGOC.IBF[Convert.ToInt32(((StukgoedOpslagData)data).Typeloods.propertyStandardValue)];
            CalculationLog.Add("BrandScenarios: FInit = {0}", FInit);
            // qmftInit is reused for every section and point: its F and installationID are
            // overwritten before each copy, and brand marks every derived scenario as a fire
            // scenario.
            var qmftInit = BasisQMFT.Copy();
            qmftInit.brand = true;

            double A = Convert.ToDouble(((StukgoedOpslagData)data).Oppervlak.propertyStandardValue);
            CalculationLog.Add("Oppervlak stukgoedopslag = {0}", A);
            // Selects the row in the BS_* tables used for all suppression points below.
            fBlusInstallatie = Convert.ToInt32(((StukgoedOpslagData)data).Blusinstallatie.propertyStandardValue);
            CalculationLog.Add("Index blusinstallatie = {0}", fBlusInstallatie);

            // Created on first use, so fUsedStoffen is never null after this point.
            if (fUsedStoffen == null)
            {
                fUsedStoffen = new List<TStof>();
            }

            // Determine blustijden
            DetermineExtinguishing(ref LastiA, ref LastiADo, ref fBlusInstallatie);

            GetVentilationProbability(ref Pdo);


            TotMassa = 0;
            var osSumOppervlak = 0d;

            // Set SectieStofListand calculate osSumOppervlak
            for (int k = 0; k < subNodeList.Count; k++)
            {
                osSumOppervlak += Convert.ToDouble(((OpslagsectieData)subNodeList[k].data).Oppervlak.propertyStandardValue);
                // Each section's substance goes into the list that CreateVoorbeeldstof combines
                // into the building-wide mixture VStof, whose mass TotMassa is used for fires that
                // spread beyond one section.
                StofSectieList.Add(subNodeList[k].StofSectie);
            }
            // create de ingevulde stof for this storage.
            VStof = CreateVoorbeeldstof(StofSectieList);
            StofSectieList.Clear();
            VStof.Naam = data.naam.propertyValue + " Verbr.prod opslag";
            CalculationLog.Add("     Brandscenario Stukgoedopslag: resulterende stof = " + VStof.ToString());

            TotMassa = VStof.Massa;

            for (var k = 0; k < subNodeList.Count; k++)
            {
                OsNode = subNodeList[k];
                var osSectieOppervlak = Convert.ToDouble(((OpslagsectieData)OsNode.data).Oppervlak.propertyStandardValue);

                var osNum = subNodeList.Count;
                // Each section gets an equal share: with FInit = 0.0003 and 3 sections, F =
                // 0.0001.
                qmftInit.F = FInit / osNum;
                qmftInit.installationID = OsNode.data.Id;
                CalculationLog.LogMethodName("    qmftwrk initialized: ", qmftInit);

                Stof = OsNode.StofSectie;
                var M = Stof.Massa;

                // Prest is the section frequency still to be assigned with oxygen limitation
                // (share Pdo), and PrestDo the frequency without it; each scenario created below
                // subtracts its F, so they track what later suppression points may still receive.
                Prest = qmftInit.F * Pdo;

                //Falend kiesbed
                PrestDo = qmftInit.F * (1 - Pdo);
                CalculationLog.Add("   prest = {0}; PrestDo = {1}", Prest, PrestDo);

                // Fill-up blustijd across branddetectiesysteemblustijden
                j = Constant.SGOC.BO.GetLowerBound(0) - 1;
                CalculationLog.Add("initieel j = {0}", j);
                // j starts one below the lower bound and is incremented first, so points run from
                // the lower bound to the upper bound; the walk stops early once both remainders
                // are at most 1E-20.
                while (((j < Constant.SGOC.BO.GetUpperBound(0)) && (Prest > 1E-20 || PrestDo > 1E-20)))
                {
                    j++;

                    QMFT1Wrk = null;
                    QMFT2Wrk = null;

                    // The section frequency is scaled by the installation's probability at this
                    // suppression point, e.g. 0.0001 × 0.4 gives 0.00004.
                    var reqFbrand = FInit / subNodeList.Count * Constant.SGOC.BS_PO[fBlusInstallatie, j]; // point on the curve
                    qmftInit.F = reqFbrand;
                    // Points with negligible probability are skipped, except LastiA and LastiADo,
                    // which must still run because they take the whole remaining frequency.
                    if ((qmftInit.F < 1E-30 && j != LastiA && j != LastiADo))
                    {
                        CalculationLog.Add("   No results as (qmftwrk.F < 1E-30) && (j != LastiA) && (j != LastiADo)");
                    }
                    else
                    {
                        tb = Constant.SGOC.BS_TB[fBlusInstallatie, j];
                        CalculationLog.Add("   tb = {0}", tb);
                        var A1 = 0d;
                        NoRelWrk = 0;

                        // Brandduurbeperking to first suppressie point
                        if (((tb > 0.1) && Prest > 0))
                        {
                            // A scenario is made only when the fire lasts longer than 0.1 and
                            // frequency remains on that track.
                            QMFT1Wrk = qmftInit.Copy();
                            A1 = Constant.SGOC.BO[j];
                            CalculationLog.Add("Brandoppervlak A = {0} voor j = {1}", A1, j);
                            CalculationLog.Add("   (tb > 0.1) && (prest > 0): A = {0}", A1);
                            // Away from LastiA, the oxygen-limited scenario gets the Pdo share of
                            // this point's frequency.
                            QMFT1Wrk.F = qmftInit.F * Pdo;
                            if ((j == LastiA))
                            {
                                QMFT1Wrk.F = Prest;
                                // because no product branding for suppression point LastiA
                            }

                            QMFT1Wrk.T = tb;
                            NoRelWrk = Convert.ToUInt16(NoRelWrk + 1);

                            CalculationLog.LogMethodName("   Initialized QMFT1: ", QMFT1Wrk);
                        }

                        // Brandduurbeperking to second suppressie point
                        if (((tb > 0.1) && PrestDo > 0))
                        {
                            QMFT2Wrk = qmftInit.Copy();
                            A1 = Constant.SGOC.BO[j];
                            CalculationLog.Add("Brandoppervlak A = {0} voor j = {1}", A1, j);
                            CalculationLog.Add("   (tb > 0.1) && (PrestDo > 0): A = {0}", A1);
                            QMFT2Wrk.F = qmftInit.F * (1 - Pdo);
                            if ((j == LastiADo))
                            {
                                QMFT2Wrk.F = PrestDo;
                                // because no product branding for suppression point LastiADo
                            }

                            QMFT2Wrk.T = tb;
                            NoRelWrk = Convert.ToUInt16(NoRelWrk + 1);

                            CalculationLog.LogMethodName("   Initialized QMFT2: ", QMFT2Wrk);
                        }

                        // A1 is set whenever NoRelWrk is positive, because both scenario blocks
                        // assign BO[j] before counting.
                        if (NoRelWrk > 0)
                        {
                            CalculationLog.Add("    (NoRel > 0)");

                            CalculationLog.Add("Oppervlakte brand = {0}; Oppervlakte Loods = {1}; Oppervlakte sectie = {2}", A1, A, osSectieOppervlak);

                            // Three cases by fire area A1: within the section (scenario 25, the
                            // section's own substance), smaller than the building (26, the mixture
                            // VStof), or the whole building (28, all of TotMassa). In every case V
                            // is the extinguishing water volume plus the burning mass divided by
                            // the substance density.
                            if (A1 <= osSectieOppervlak)
                            {
                                // §M.7.5.1 param (3) Beperkt tot oppervlak van de sectie
                                CalculationLog.Add("  Brand A <= OSoppervlakte. Brand beperkt tot sectie, dus alleen stof uit deze sectie bij mengselbepaling");
                                if (Stof != null)
                                {
                                    if (QMFT1Wrk != null)
                                    {
                                        QMFT1Wrk.Stof = Stof;
                                        QMFT1Wrk.scenarioID = "25";
                                        // Mass burns in proportion to the section's area fraction:
                                        // M = 2000 kg, A1 = 50 and a section of 200 give 500 kg,
                                        // then scaled by BS_FM for this installation and point.
                                        QMFT1Wrk.M = M * A1 / osSectieOppervlak * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                        QMFT1Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                        QMFT1Wrk.V = QMFT1Wrk.Bluswatervolume + QMFT1Wrk.M / QMFT1Wrk.Stof.Dichtheid;
                                        CalculationLog.LogMethodName("   Calculated QMFT1", QMFT1Wrk);
                                        // Subtracting F means the next point receives at most what
                                        // is left; at LastiA or LastiADo the whole remainder is
                                        // used and the track drops to zero.
                                        Prest -= QMFT1Wrk.F;
                                        CalculationLog.Add("  kleine brand, met zuurstofbeperking: prest = {0}", Prest);
                                    }

                                    if (QMFT2Wrk != null)
                                    {
                                        QMFT2Wrk.Stof = Stof;
                                        QMFT2Wrk.scenarioID = "25";
                                        QMFT2Wrk.M = M * A1 / osSectieOppervlak * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                        QMFT2Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                        QMFT2Wrk.V = QMFT2Wrk.Bluswatervolume + QMFT2Wrk.M / QMFT2Wrk.Stof.Dichtheid;
                                        CalculationLog.LogMethodName("   Calculated QMFT2", QMFT2Wrk);
                                        PrestDo -= QMFT2Wrk.F;
                                        CalculationLog.Add(" kleine brand, zonder zuurstofbeperking:  PrestDo = {0}", PrestDo);
                                    }
                                }
                                else
                                {
                                    // A section without a substance yields no scenario here;
                                    // continue moves on to the next point without changing Prest
                                    // or PrestDo.
                                    QMFT2Wrk = null;
                                    QMFT1Wrk = null;
                                    continue;
                                }
                            }
                            else if (A1 < A)
                            {
                                // §M.7.5.1 param (5) Brand A < loodsoppervlak
                                CalculationLog.Add(" Brand  A < LoodsOppervlakte. Brandoppervlakte kleiner dan loodsoppervlakte");
                                if (QMFT1Wrk != null)
                                {
                                    QMFT1Wrk.Stof = VStof;
                                    QMFT1Wrk.scenarioID = "26";
                                    // The section's full mass plus a share of the total mass
                                    // proportional to the area beyond the section, capped at
                                    // TotMassa: M = 1000, A1 = 300, section 100, A = 1000 and
                                    // TotMassa = 5000 give 1000 + 200/900.1 × 5000 ≈ 2111, before
                                    // BS_FM.
                                    QMFT1Wrk.M = Math.Min(M + (A1 - osSectieOppervlak) / (A + 0.1 - osSectieOppervlak) * TotMassa, TotMassa)
                                        * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                    QMFT1Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                    QMFT1Wrk.V = QMFT1Wrk.Bluswatervolume + QMFT1Wrk.M / QMFT1Wrk.Stof.Dichtheid;
                                    CalculationLog.LogMethodName(" Grote brand met mogelijk zuurstofbeperking:  Calculated Qmft1", QMFT1Wrk);
                                    Prest -= QMFT1Wrk.F;
                                    CalculationLog.Add(" Grote brand met mogelijk zuurstofbeperking:  prest = {0}", Prest);
                                }

                                if (QMFT2Wrk != null)
                                {
                                    QMFT2Wrk.Stof = VStof;
                                    QMFT2Wrk.scenarioID = "26";
                                    QMFT2Wrk.M = Math.Min(M + (A1 - osSectieOppervlak) / (A + 0.1 - osSectieOppervlak) * TotMassa, TotMassa)
                                        * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                    QMFT2Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                    QMFT2Wrk.V = QMFT2Wrk.Bluswatervolume + QMFT2Wrk.M / QMFT2Wrk.Stof.Dichtheid;
                                    CalculationLog.LogMethodName(" Grote brand, zonder zuurstofbeperking:  Calculated QMFT2", QMFT2Wrk);
                                    PrestDo -= QMFT2Wrk.F;
                                    CalculationLog.Add(" Grote brand, zonder zuurstofbeperking:  PrestDo = {0}", PrestDo);
                                }
                            }
                            else
                            {
                                // §M.7.5.1 param (7) Brand A >= loodsoppervlak
                                CalculationLog.Add("   Volledige loodsbrand");
                                if (QMFT1Wrk != null)
                                {
                                    QMFT1Wrk.Stof = VStof;
                                    QMFT1Wrk.scenarioID = "28";
                                    // Whole building: the total mass of all sections times BS_FM.
                                    QMFT1Wrk.M = TotMassa * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                    QMFT1Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                    QMFT1Wrk.V = QMFT1Wrk.Bluswatervolume + QMFT1Wrk.M / QMFT1Wrk.Stof.Dichtheid;
                                    CalculationLog.LogMethodName("   Calculated Qmft1", QMFT1Wrk);
                                    Prest -= QMFT1Wrk.F;
                                    CalculationLog.Add("   prest = {0}", Prest);
                                }

                                if (QMFT2Wrk != null)
                                {
                                    QMFT2Wrk.Stof = VStof;
                                    QMFT2Wrk.scenarioID = "28";
                                    QMFT2Wrk.M = TotMassa * Constant.SGOC.BS_FM[fBlusInstallatie, j];
                                    QMFT2Wrk.Bluswatervolume = Constant.SGOC.BS_VB[fBlusInstallatie, j];
                                    QMFT2Wrk.V = QMFT2Wrk.Bluswatervolume + QMFT2Wrk.M / QMFT2Wrk.Stof.Dichtheid;
                                    CalculationLog.LogMethodName("   Calculated QMFT2", QMFT2Wrk);
                                    PrestDo -= QMFT2Wrk.F;
                                    CalculationLog.Add("   PrestDo = {0}", PrestDo);
                                }
                            }


                            if (QMFT1Wrk != null)
                            {
                                // Density and mass are recomputed only after V is set, because
                                // RecalcMassAndDichtheid divides by V.
                                RecalcMassAndDichtheid(QMFT1Wrk);
                                RescQMFT.Add(QMFT1Wrk);
                                CalculationLog.LogMethodName("   BrandScenarios result QMFT1: ", QMFT1Wrk);
                            }

                            if (QMFT2Wrk != null)
                            {
                                RecalcMassAndDichtheid(QMFT2Wrk);
                                RescQMFT.Add(QMFT2Wrk);
                                CalculationLog.LogMethodName("   BrandScenarios result QMFT2: ", QMFT2Wrk);
                            }
                        }
                    }
                }
            }


            qmftInit = null;

            return errCode;
        }

        private void RecalcMassAndDichtheid(QMFT qmft)
        {
            var origenalValue = qmft.Stof.Dichtheid;
            // Recalc Dichtheid.
            // Massa has to be recalculated!!!
            var M = qmft.M;
            var MWater = qmft.Bluswatervolume * Constant.ro_water; // [m3] -> [kg]

            // A fresh TStof receives the data through CopyFrom and only it gets the new density,
            // so the section substance or VStof shared with other scenarios keeps its own density.
            var resultStof = new TStof();
            // Copy stof from rescQMFT
            resultStof.CopyFrom(qmft.Stof);
            // Now change is in resultStof
            resultStof.Dichtheid = (MWater + M) / qmft.V;
            
            // The new density is (water mass + M) / V, so M becomes V × density = water mass + M,
            // and the scenario mass now includes the extinguishing water.
            qmft.M = qmft.V * resultStof.Dichtheid;

            qmft.Stof = resultStof;
            CalculationLog.LogMethodName(string.Format("   Recalculate the Stof.Dichtheid from {0} to {1}.", origenalValue, resultStof.Dichtheid));

        }

        /// <summary>
        /// Derived from the door, smoke-hatch and installation settings; GetVentilationProbability
        /// calls it only for some installation codes.
        /// </summary>
        public double KansOpZuurstofBeperking()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            double KansOpZB;
            double Ki;

            // Ki starts at 1 and is multiplied by factors for doors and smoke hatches; the product
            // is returned directly as the probability.
            Ki = 1;

            var typeLoodsOfOpslag = ((StukgoedOpslagData)data).Typeloods.propertyStandardValue;

            string deuren = ((StukgoedOpslagData)data).Deuren.propertyStandardValue;
            string rookluiken = ((StukgoedOpslagData)data).Rookluiken.propertyStandardValue;
            string fBlusInstallatie = ((StukgoedOpslagData)data).Blusinstallatie.propertyStandardValue;

            // Building type 2 without doors uses the single factor KZB_BO, while every other case
            // combines a door factor with an optional smoke-hatch factor. Settings are compared
            // with the enum member names as strings.
            if ((typeLoodsOfOpslag == 2.ToString()) && (deuren == TAutomatisme.NietAanwezig.ToString()))
            {
                //  voor rubriek opslag goederen: loods wordt ook als bovenbouw gerekend
                Ki *= Constant.SGOC.KZB_BO;
            }
            else
            {
                // voor alle overige situaties (sprinklerinstallatie alleen dan nog van belang)
                if (deuren == TAutomatisme.ZijnAutomatisch.ToString())
                    Ki *= Constant.SGOC.KZB_AD;
                else
                    Ki *= Constant.SGOC.KZB_NAD;

                // Smoke hatches count only when present; with installation codes 5, 8 or 9 the
                // complement of the hatch factor is used, otherwise the factor itself. Example:
                // KZB_AD = 0.5 and KZB_AL = 0.2 give 0.5 × 0.8 = 0.4 with code 5, and 0.5 × 0.2 =
                // 0.1 otherwise.
                if (rookluiken != TAutomatisme.NietAanwezig.ToString())
                {
                    if (fBlusInstallatie == 5.ToString() || fBlusInstallatie == 8.ToString() || fBlusInstallatie == 9.ToString())
                    {
                        // Sprinklerinstallatie
                        if (rookluiken == TAutomatisme.ZijnAutomatisch.ToString())
                            Ki *= 1 - Constant.SGOC.KZB_AL;
                        else
                            Ki *= 1 - Constant.SGOC.KZB_NAL;
                    }
                    else
                    {
                        if (rookluiken == TAutomatisme.ZijnAutomatisch.ToString())
                            Ki *= Constant.SGOC.KZB_AL;
                        else
                            Ki *= Constant.SGOC.KZB_NAL;
                    }
                }
            }

            KansOpZB = Ki;

            CalculationLog.Add("    Kans op zuurstofbeperking = {0}", KansOpZB);

            return KansOpZB;

        }

        public override void SetOppervlak(double Value)
        {
            double tmpOppervlak = Value;
            // The building area must strictly exceed the summed section areas: 500 against
            // sections of 300 and 250 leaves −50 and throws, while 600 leaves 50 and is passed to
            // base.SetOppervlak.
            for (int i = 0; i < subNodeList.Count; i++)
            {
                OpslagsectieNode subNode = subNodeList[i];
                tmpOppervlak -= Convert.ToDouble(((OpslagsectieData)subNode.data).Oppervlak.propertyStandardValue);
            }
            if (tmpOppervlak <= 0)
                throw new Exception("Het oppervlak van de opslagloods is kleiner of gelijk aan het gesommeerde oppervlak van de secties!." + "\r" + "Het totale grondoppervlak van de secties bedraagt: " + (Convert.ToInt64(Value - tmpOppervlak) + 1).ToString() + " m?");
            base.SetOppervlak(Value);
        }
    }
}

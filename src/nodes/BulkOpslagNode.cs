namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // Class definition for bulk storage units
    [Serializable]
    public class BulkOpslagNode : TanksProteusUnitNode<BulkOpslagTankNode>, IRiskUnitNode
    {
        // List of all bulkstorage tanks
        private List<BulkOpslagTankNode> tankList;
        protected override List<BulkOpslagTankNode> SubNodeList { get { return tankList; } }

        /// <summary>
        /// Returns a refrence to the unitspecific data.
        /// Use of this method makes it possible to access the properties in the following way:
        /// unitData.uniqueProperty
        /// instead of:
        /// (data as ..).uniqueProperty
        /// </summary>
        private BulkOpslagData UnitData { get { return data as BulkOpslagData; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public BulkOpslagNode() : base()
        {
            tankList = new List<BulkOpslagTankNode>();

            // Initialise ports and properties which are common for all units
            base.Initialize(null, "MR_BO", "", GeneralForm.Node_BulkStorage, 0, 3);

            // Initialise data properties which are common for all units
            data = new BulkOpslagData();
            data.naam.propertyValue = GeneralForm.Node_BulkStorage;

            //Units of this type are not resieable
            Resizable = false;

            //Change label to editable
            this.Label.Editable = true;

            Icon.Size = Icon_Default_Size;

            // Port 0 is the overflow port; BerekenOverstroomOntwikkeling forwards through port 0.
            PortsUtl.setOverstromenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            PortsUtl.setBufferenPort((GoGeneralNodePort)Ports.ElementAt(1), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)Ports.ElementAt(2), true);
            SetPortSN(true, true, true);
        }

        /// <summary>
        /// Initialize the unit tooltip with the given text
        /// </summary>
        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_BulkStorage;
        }

        /// <summary>
        /// Check if al fields of the unit, which need to be filled by the user, have been filled.
        /// </summary>
        /// <returns>Boolean indicating if all fields have been filled</returns>
        public override bool isAllFieldsFilledByUser()
        {
            bool allFieldsFilled = true;

            // Obligated property from base class.
            if (base.isAllFieldsFilledByUser() == false)
            {
                // When the base check fails, unit-specific errors are not recorded.
                return false;
            }

            #region Property check
            // Check if the value of the property "afsluiterBufferen" is filled correctly
            if (UnitData.afsluiterBufferen.propertyValue == "0")
            {
                // "0" counts as not filled. Checking goes on, so every missing field gets its own
                // error entry.
                allFieldsFilled = false;

                // Error keys take the form "unit name:property name".
                string key = $"{data.naam.propertyValue}:{UnitData.afsluiterBufferen.propertyName}";
                Calculation.AddErrorInfo(key, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(key);
            }

            // Check if the value of the property "afsluiterDoorstromen" is filled correctly
            if (UnitData.afsluiterDoorstromen.propertyValue == "0")
            {
                allFieldsFilled = false;

                string key = $"{data.naam.propertyValue}:{UnitData.afsluiterDoorstromen.propertyName}";
                Calculation.AddErrorInfo(key, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(key);
            }

            // Check if the subnodes are set
            if (tankList == null || tankList.Count == 0)
            {
                // A pit without tanks is incomplete; the fire calculation also averages over the
                // tank count.
                allFieldsFilled = false;

                string key = $"{data.naam.propertyValue}:{"sub units"}";
                Calculation.AddErrorInfo(key, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(key);
            }
            #endregion
            return allFieldsFilled;
        }

        public override Int32 RekenMR()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            Int32 Result = 0;
            QMFT QMFTIn = new QMFT();

            //Get tanks, add to OpslagtankenLijst
            RefreshTankList();

            QMFTIn.riskUnitID = data.Id;
            QMFTIn.SRUnitID = data.Id;

            //List with results
            List<QMFT> QMFTList = new List<QMFT>();
            List<QMFT> PartialQMFTList = new List<QMFT>();

            // NettoOppervlak can throw here, so a bad pit area ends the calculation with an
            // exception, not an error code.
            CalculationLog.Add("Bulkopslag Netto Oppervlak = " + NettoOppervlak());
            CalculationLog.Add("Bulkopslag Hoogte tankput (BergendVolume/NettoOppervlak) = " + HoogteTankput());

            QMFTIn.Remark += "Hoogte tankput = " + $"{HoogteTankput():F2}" + " | ";
            for (Int32 i = 0; i < tankList.Count; i++)
            {
                PartialQMFTList.Clear();

                BulkOpslagTankNode Tank = tankList[i];
                // The tank's base scenarios go into a reused partial list. Topping and Spigot
                // reduce M and V of those entries in place, so they must run before the entries
                // are copied into QMFTList.
                Result = Tank.BerekenBasisscenarios(ref PartialQMFTList, QMFTIn);
                // A nonzero result ends the whole unit, and results of earlier tanks are dropped
                // with the local list.
                if (Result != 0)
                    return Result;

                // Maybe add Topping or Spigot results for this tank to the complete results
                AddToppingAndSpigotQMFTs(QMFTList, PartialQMFTList, Tank);

                // Add the results for this tank to the complete results
                foreach (QMFT TempQMFT in PartialQMFTList)
                    QMFTList.Add(TempQMFT);

                PartialQMFTList.Clear();
                // The first half of the progress bar runs per tank. Example: after tank 2 of 4 it
                // shows 25.
                Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, (int)(((i + 1.0) / tankList.Count) * 50)));
            }
            // Fire scenarios run once over all tanks' results, since ToppingBrand entries are
            // built from every Topping entry in the complete list.
            Result = BerekenBrandScenarios(ref QMFTList, QMFTIn);
            if (Result != 0)
                return Result;

            for (int i = QMFTList.Count - 1; i >= 0; i--)
            {
                QMFT CurQMFT = QMFTList[i];
                // A scenario id that is not numeric throws here.
                Int16 scenarioId = Convert.ToInt16(CurQMFT.scenarioID);
                switch (scenarioId)
                {
                    case (short)TScenarios.ToppingOverstroom:
                    case (short)TScenarios.Overstroom:
                    case (short)TScenarios.ToppingOverstroomBrand:
                        BerekenOverstroomOntwikkeling(ref CurQMFT);
                        break;
                    default:
                        BerekenOntwikkelingen(CurQMFT);
                        break;
                }

                // The second half runs per scenario, walked from the end. Example: 10 entries, i =
                // 9 gives 55.
                Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 50 + (int)((QMFTList.Count - i) / (double)QMFTList.Count * 50)));
            }
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));

            Result = 0;
            return Result;
        }

        /// <summary>
        /// Check if there are any Topping- or Spigot-QMFT-s in the adjast directory. If so; complete them into the QMFTLst for further processing
        /// </summary>
        /// <param name="allResults">The complete list of QMFT resultss</param>
        /// <param name="tankResult">The partial list of QMFT results for one bulkstorage tank</param>
        private void AddToppingAndSpigotQMFTs(List<QMFT> allResults, List<QMFT> tankResult, BulkOpslagTankNode tank)
        {
            for (int i = 0; i < tankResult.Count; i++)
            {
                QMFT CurQMFT = tankResult[i];
                QMFT QMFTOverstroom = null;

                if (CurQMFT.scenarioID == ((int)TScenarios.TOPPING).ToString())
                {
                    CalculationLog.LogMethodName("   calculating Topping using QMFT: ", CurQMFT);
                    Topping(CurQMFT, ref QMFTOverstroom, tank);
                    if (QMFTOverstroom != null)
                    {
                        //Add QMFT for overstroom results to QMFTLijst.
                        allResults.Add(QMFTOverstroom);
                    }
                    else
                    {
                        CalculationLog.LogMethodName("No topping results", CurQMFT);
                    }
                }
                else if (CurQMFT.scenarioID == ((int)TScenarios.SPIGOT).ToString())
                {
                    //Then Spigot is done
                    Spigot(CurQMFT, ref QMFTOverstroom, tank);
                    if (QMFTOverstroom != null)
                    {
                        //Add QMFT for spigot results to QMFTLijst.
                        allResults.Add(QMFTOverstroom);
                    }
                    else
                    {
                        CalculationLog.LogMethodName("No spigot results", CurQMFT);
                    }
                }
            }
        }

        /// <summary>
        /// For scenario 'Topping'/'Overstroom': calculate overspill and adjust QMFT.
        /// </summary>
        /// <param name="inQMFT"></param>
        /// <param name="QMFTOverstroom"></param>
        public void Topping(QMFT inQMFT, ref QMFT QMFTOverstroom, BulkOpslagTankNode tank)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, inQMFT);

            double Q0;
            if (BergendVolume > 0)
            {
                Q0 = ToppingWithAvailableBergendVolume(inQMFT, tank);
            }
            else
            {
                // Without storage volume the whole release overflows: Q0 = 1 copies the full M and
                // V, and inQMFT is left with zero.
                Q0 = 1;
            }

            // Q0 ≤ 0 leaves QMFTOverstroom null, which the caller logs as no topping result.
            if (Q0 > 0)
            {
                QMFTOverstroom = CalculateQMFTOverstroom(inQMFT, Q0);

                // Subtracting keeps the mass from being counted both in the topping scenario and
                // in the overflow scenario.
                inQMFT.M = inQMFT.M - QMFTOverstroom.M;
                inQMFT.V = inQMFT.V - QMFTOverstroom.V;
            }
            CalculationLog.LogMethodName($"Q0 = {Q0}");
            CalculationLog.LogMethodName("   Topping result QMFT: ", QMFTOverstroom);
            CalculationLog.LogMethodName("      Corrected inQMFT, mass remaining after topping: ", inQMFT);
        }

        /// <summary>
        /// Calculate topping when topping is available.
        /// </summary>
        /// <param name="inQMFT"></param>
        /// <param name="tank"></param>
        /// <returns></returns>
        private double ToppingWithAvailableBergendVolume(QMFT inQMFT, BulkOpslagTankNode tank)
        {
            double hTank = tank.UnitData.LiquidLevelAtFillingDegree(inQMFT.ss.vullingsGraad);

            double hTankput = HoogteTankput();
            double x = hTankput / hTank;

            CalculationLog.LogMethodName($"A: {Constant.BC.A}, B: {Constant.BC.B}, C: {Constant.BC.C}");
            CalculationLog.LogMethodName($"Hoogte Tankput: {hTankput}, Hoogte vloeistofspiegel: {hTank}, X: {x}");

            // At x = 1 every bracket is zero, so q0 = 0 whatever A, B and C are: a pit wall as
            // high as the liquid level gives no overspill. q0 is used as the fraction of M and V
            // that leaves the pit, and hTank of zero makes x infinite.
            double q0 = Constant.BC.A * (Math.Pow(x, 3) - 1) + Constant.BC.B * (Math.Pow(x, 2) - 1) + Constant.BC.C * (x - 1);
            return q0;
        }

        /// <summary>
        /// Create a clone and adjust the properties for the Oversflow calculation and return the result.
        /// </summary>
        /// <param name="inQMFT"></param>
        /// <returns></returns>
        private static QMFT CalculateQMFTOverstroom(QMFT inQMFT, double Q0)
        {
            // F, T and the other fields come unchanged from the input; only the scenario, M and V
            // differ.
            QMFT outQMFT = inQMFT.Copy();
            outQMFT.scenarioID = ((int)TScenarios.Overstroom).ToString();
            outQMFT.M = Q0 * inQMFT.M;
            outQMFT.V = Q0 * inQMFT.V;
            return outQMFT;
        }

        public double HoogteTankput()
        {
            // Example: 500 m³ storage over 250 m² net area gives a wall height of 2 m. Each call
            // logs every tank's area again.
            return BergendVolume / NettoOppervlak();
        }

        private double BergendVolume => Convert.ToDouble(UnitData.bergendVolume.propertyStandardValue);

        /// <summary>
        /// Spigotcalculation
        /// </summary>
        /// <param name="inQMFT"></param>
        /// <param name="QMFTOverstroom"></param>
        /// <returns></returns>
        public Int32 Spigot(QMFT inQMFT, ref QMFT QMFTOverstroom, BulkOpslagTankNode Opslagtank)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, inQMFT);

            double QmftOverstroomH;
            double AperCmaal;
            double d;
            double h1;
            double rp;
            double r;
            double Hr0;
            double Hl;
            double OvMax;

            OpslagTankData refTank = Opslagtank.UnitData;
            //Calculate the actual surface height
            QmftOverstroomH = refTank.HoogteVanDeTank.ToDouble() * inQMFT.ss.vullingsGraad + refTank.HoogteGrondvlak.ToDouble();

            // QmftOverstroomH is the tank height times the filling degree plus HoogteGrondvlak.
            // Example: 12 · 0.8 + 0.5 = 10.1. Only a level above HoogteTankput() leads to a
            // spigot.
            CalculationLog.LogMethodName(inQMFT.Remark, inQMFT);

            //Check if the actual surface height > bottom pit depth
            if (QmftOverstroomH > HoogteTankput())
            {
                //Calculate the spigot height
                h1 = QmftOverstroomH - HoogteTankput();

                //Calculate tank radius
                r = Opslagtank.GetStraal();
                // Pit radius of a circle with the pit area, minus the tank radius. Example:
                // Oppervlak 314.16 gives radius 10; with r = 4, rp = 6.
                rp = Math.Sqrt(UnitData.Oppervlak.ToDouble() / Math.PI) - r;

                //Check if spigot height is more than 75% of the bottum pit radius
                OvMax = Math.Pow(h1, 2) - (16 * Math.Pow(rp, 2) / 9);
                // OvMax > 0 holds only when h1 > 4/3 · rp. Example: h1 = 10, rp = 6 gives 100 − 64
                // = 36, d = 6, Hr0 = 8, Hl ≈ 2.001. Otherwise QMFTOverstroom stays null.
                if (OvMax > 0)
                {
                    d = Math.Sqrt(OvMax);
                    QMFTOverstroom = inQMFT.Copy();

                    Hr0 = 0.5 * (h1 + d);                // Figure 3-61, page 160, CPR-9E formula 3.91
                    // The 0.001 keeps Hl above zero, so Log(Hr0 / Hl) stays finite. Without it, rp
                    // = 0 would give d = h1 and Hl = 0.
                    Hl = (0.5 * (h1 - d)) + 0.001;       // Figure 3-61, page 160, CPR-9E formula 3.92

                    //Standing tank: flow calculation
                    QmftOverstroomH = Math.PI * Math.Pow(r, 2) * ((0.5 * h1) - (4 * Math.Pow(rp, 2) * Math.Log(Hr0 / Hl) / (9 * (Hr0 - Hl))));        // Figure 3-61, page 160, CPR-9E formula 3.90

                    //Calculation of area of cross cut of largest opening
                    double MaxAansluitingD = refTank.DiameterGrootsteAansluiting.ToDouble();
                    // π/4 · D², the area of a circular opening of diameter D.
                    AperCmaal = Math.PI / 4 * Math.Pow(MaxAansluitingD, 2);

                    QMFTOverstroom.scenarioID = ((int)TScenarios.ToppingOverstroom).ToString();
                    // QmftOverstroomH now holds the spigot volume from formula 3.90, no longer the
                    // liquid height.
                    QMFTOverstroom.V = QmftOverstroomH;
                    QMFTOverstroom.M = QmftOverstroomH * inQMFT.ss.stof.Dichtheid;

                    QMFTOverstroom.T = QmftOverstroomH / ((AperCmaal) * Math.Sqrt(Constant.GetConstant("Gravity") * (0.5 * h1)));

                    QMFTOverstroom.F = inQMFT.F * (Hr0 - Hl) / refTank.HoogteVanDeTank.ToDouble();   // Figure 3-61, page 160, CPR-9E formula 3.92

                    // The tank scenario keeps only what did not jet out; T is reduced as well as V
                    // and M.
                    inQMFT.V = inQMFT.V - QMFTOverstroom.V;
                    inQMFT.T = inQMFT.T - QMFTOverstroom.T;
                    inQMFT.M = inQMFT.M - QMFTOverstroom.M;

                    CalculationLog.LogMethodName("   Spigot result QMFT: ", QMFTOverstroom);
                    CalculationLog.LogMethodName("      Corrected inQMFT, mass remaining after spigot: ", inQMFT);
                }
            }

            return 0;
        }

        /// <summary>
        /// Calculation of the fire related QMFT-s for a simgle QMFT-input (determined in the event stage)
        /// </summary>
        /// <param name="createdQmfts">outputting qmft list of fire scenarios</param>
        /// <param name="BasisQMFT">input qmft, generally model selected metetological conditions</param>
        public int BerekenBrandScenarios(ref List<QMFT> createdQmfts, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            QMFT qmftNextResult = null; //Maybe used when domino occures
            QMFT QmftAdjust = null; //Maybe used when domino occures
            double POpHerst = 0;
            List<QMFT> TempQmftLijst = new List<QMFT>();

            double PWatertotaal = 0;
            double TScenarioWaterverlies = 0;

            double PBlusWater;
            int count;
            double QStand;
            TStof Stof;
            BulkOpslagTankNode BOTank;
            double Pontsteking;
            double QBrand;
            double TBrand;

            double totaalOppervlak = NettoOppervlak();

            count = 0;
            while (count < tankList.Count)
            {
                // Cooling water over each tank shell is rate × height × circumference 2πr, summed
                // over all tanks.
                BOTank = tankList[count];
                //Determine the ouput for a coverage burn (just some formula's and proved OK) which is the same for all scenario's
                PWatertotaal += Constant.GetConstant("WaterStroomKoelenTank") * BOTank.UnitData.HoogteVanDeTank.ToDouble() * BOTank.GetStraal() * 2 * Math.PI;
                count += 1;
            }

            //'Bepaal vereist hoeveelheid bluswater
            PBlusWater = totaalOppervlak * Constant.GetConstant("QperA");

            // With foam, the water demand is divided by the water-to-foam ratio.
            if (UnitData.Blusstof.propertyStandardValue == TBlusStof.bsSchuim.ToString())
                //'Gebruik het schuimschema
                PBlusWater /= Constant.GetConstant("RatioWaterSchuim");

            //Walk through all QMFTLijst
            //Calculate the water usage, just some formula's which are proved OK
            count = 0;
            for (; count < createdQmfts.Count; count++)
            {
                QMFT curQmft = createdQmfts[count];
                TScenarios curScenario = (TScenarios)(int.Parse(curQmft.scenarioID));
                CalculationLog.LogMethodName($"Fire calculation with source scenario {curScenario}", curQmft);

                // Overflow-type entries get no fire scenario; RekenMR sends them along port 0
                // separately.
                if (curQmft.scenarioID == ((int)TScenarios.ToppingOverstroom).ToString() ||
                        curQmft.scenarioID == ((int)TScenarios.Overstroom).ToString() ||
                        curQmft.scenarioID == ((int)TScenarios.ToppingOverstroomBrand).ToString())
                {
                    CalculationLog.LogMethodName($"No fire calculation with source scenario {curScenario}. Will get next QMFT.", curQmft);
                    continue;
                }
                CalculationLog.LogMethodName($"Scenario is not Spigot, Topping or ToppingBrand", curQmft);

                //Determine the ignitichance
                Stof = curQmft.ss.stof;
                if (Stof.Vlampunt == TVlamPunt.K1.ToString())
                {
                    Pontsteking = Constant.GetConstant("K1Ontsteking");
                    CalculationLog.LogMethodName($"Vlampunt = K1", curQmft);
                }
                else if (Stof.Vlampunt == TVlamPunt.K2.ToString())
                {
                    Pontsteking = Constant.GetConstant("K2Ontsteking");
                    CalculationLog.LogMethodName($"Vlampunt = K2", curQmft);
                }
                else
                {
                    // Flash point classes other than K1 and K2 give no fire scenario for this
                    // entry.
                    Pontsteking = 0;

                    CalculationLog.LogMethodName($"Vlampunt > K2, get next QMFT. No fire scenario results for this QMFT: ", curQmft);
                    continue;
                }

                //Determine the flow of the liquid mixture to equal the coverage burn.
                QBrand = totaalOppervlak * Constant.GetConstant("BrandBronSterkte");

                //Determine the duration of the fire
                TBrand = BepaalBrandDuur(Stof, QBrand, curQmft.M, totaalOppervlak, Constant.BC.OBrandKlein, Constant.BC.OBrandMedium, Constant.BC.OBrandGroot, Constant.BC.TBrandNihil, Constant.BC.TBrandKlein, Constant.BC.TBrandMedium, Constant.BC.TBrandGroot);

                if (TBrand < Constant.BC.TBrandNihil)
                {
                    CalculationLog.LogMethodName($"BrandDuur < TBrandNihil, get next QMFT. No fire scenario results for this QMFT: ", curQmft);
                    continue;
                }
                CalculationLog.LogMethodName($"BrandDuur = {TBrand} >= TBrandNihil = {Constant.BC.TBrandNihil}", curQmft);

                //Determine the waterdemand during the fire
                QStand = PBlusWater;
                // Cooling water counts only when the fire lasts at least MinTKoel.
                if (TBrand >= Constant.BC.MinTKoel)
                {
                    QStand = QStand + PWatertotaal;
                }

                //Create result-qmft
                qmftNextResult = curQmft.Copy();
                //Add brand-scenario, fireling scenario etc. according to model
                qmftNextResult.Remark = $"{qmftNextResult.Remark}Bronscenario = {(TScenarios)(int.Parse(qmftNextResult.scenarioID))}|";
                qmftNextResult.brand = true;
                qmftNextResult.scenarioID = ((int)TScenarios.Fire).ToString();
                // Fires lasting longer than TBrandMedium are classed as FireBleve instead of Fire.
                if (TBrand > Constant.BC.TBrandMedium)
                {
                    qmftNextResult.scenarioID = ((int)TScenarios.FireBleve).ToString();
                }

                //Correct the properties of the qmft reflecting the output of the fire for the duration of the fire-time.
                qmftNextResult.M = Math.Max(curQmft.M - (QBrand * TBrand), 1);

                //Correct the water demand at each fire scenario
                qmftNextResult.V = QStand * TBrand + (qmftNextResult.M / Stof.Dichtheid);
                // M above is floored at 1, so the residual never reaches zero. V is water plus
                // residual liquid. Example: QStand 0.1, TBrand 600 and 800 kg at density 800 give
                // 60 + 1 = 61, with Bluswatervolume 60.
                qmftNextResult.Bluswatervolume = QStand * TBrand;
                //Change the time..., the time that water is applied, the fire goes out.
                qmftNextResult.T = TBrand;
                CalculationLog.LogMethodName("   QmftBras", qmftNextResult);
                CalculationLog.LogMethodName("   CurQMFT", curQmft);
                //F adjust for ignition chance on fire
                // This scenario is used as input for domino effect
                qmftNextResult.F = curQmft.F * Pontsteking;
                CalculationLog.LogMethodName($"   QmftBras after correction CurQMFT.F * POntsteking, POnsteking = {Pontsteking}", qmftNextResult);
                //Adjust outflow pool to represent the fraction consumed by the fire
                curQmft.F = curQmft.F - qmftNextResult.F;
                // Together with the fire entry, the source keeps its original F. Example: F = 0.01
                // and Pontsteking = 0.1 give 0.001 for the fire and 0.009 left here.
                CalculationLog.LogMethodName("   CurQMFT after correction QmftBras.F", curQmft);
                //Add the qmft to the outputting (temporary) list.
                TempQmftLijst.Add(qmftNextResult);

                //Determine the hazard for domino effect, applies only when TBrand is at least TBrandGroot.
                if (TBrand >= Constant.BC.TBrandGroot)
                {
                    // Only the longest fires feed the domino chance. The water loss keeps the
                    // largest demand among them, not a sum.
                    POpHerst += qmftNextResult.F * Constant.BC.PDomino;
                    TScenarioWaterverlies = Math.Max(TScenarioWaterverlies, QStand);
                }
            }

            //Correct the hazard (chance) because calculations are summed for all tanks,
            // and spilling on dike is only a fraction of the fire scenario.
            POpHerst = POpHerst / tankList.Count;
            // The sum over all tanks' scenarios is averaged per tank. With an empty tank list this
            // is 0/0 = NaN, which fails the test below, so no ToppingBrand is added.
            if (POpHerst > 0)
            {
                for (int i = 0; i < createdQmfts.Count; i++)
                {
                    QMFT curQmft = createdQmfts[i];
                    // One ToppingBrand entry per Topping entry, each with the same F and extra
                    // water. qmftNextResult is the last fire entry made; POpHerst > 0 means at
                    // least one exists.
                    if (curQmft.scenarioID == ((int)TScenarios.TOPPING).ToString())
                    {
                        //Create a new QMFT for scenario brand/spillover
                        QmftAdjust = curQmft.Copy();

                        //Add the scenario after the fire scenario in case that was determined by the user
                        QmftAdjust.Remark = $"{QmftAdjust.Remark}Bronscenario = {(((TScenarios)(int.Parse(qmftNextResult.scenarioID))))}|";

                        QmftAdjust.scenarioID = ((int)TScenarios.TOPPINGBrand).ToString();
                        //Adjust theassigned Pover to represent this scenario in event tree
                        QmftAdjust.F = POpHerst;
                        //Add the extinguishing water to the earlier determined volume of the scenario 'topping' 
                        QmftAdjust.V = QmftAdjust.V + TScenarioWaterverlies;
                        QmftAdjust.Bluswatervolume = TScenarioWaterverlies;
                        TempQmftLijst.Add(QmftAdjust);
                    }
                }
            }

            // New entries are appended only after both loops, so the loops never walk over their
            // own output.
            foreach (QMFT qmftIt in TempQmftLijst)
            {
                createdQmfts.Add(qmftIt);

                CalculationLog.LogMethodName("   Resulting QMFT: ", qmftIt);
            }

            TempQmftLijst.Clear();

            return 0;
        }

        // Calculate affects for the QMFT for overstroom. Remove subunits from the route.
        public Int32 BerekenOverstroomOntwikkeling(ref QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            QMFTIn.RecordMFT();

            Int32 Result = 0;

            // Claculate the subunits
            Result = 0;

            // Calclate further
            object NextUnit = GetNextAttachedUnit(0);

            // A missing neighbour, or F or M not above zero, is reported as NotAllUnitsConnected.
            if (NextUnit == null || QMFTIn.F <= 0 || QMFTIn.M <= 0)
            {
                return (int)TCalculationErrors.NotAllUnitsConnected;
            }

            if (!QMFTIn.AppendPathSuccess(0, (NextUnit as APUNode).data.Id))
            {
                return (int)TCalculationErrors.NotAllUnitsConnected;
            }

            if (NextUnit is ProteusUnitNode)
            {
                (NextUnit as ProteusUnitNode).BerekenOntwikkelingen(QMFTIn);
            }
            else if (NextUnit is WaterSystemUnitNode)
            {
                (NextUnit as WaterSystemUnitNode).BerekenEffecten(QMFTIn);
            }
            else
            {
                // Only the caller's variable is nulled. In RekenMR that is a local copy, so the
                // list entry stays.
                QMFTIn = null;
            }

            return Result;
        }

        public double NettoOppervlak()
        {
            double totaalOppervlak = UnitData.Oppervlak.ToDouble();
            foreach (BulkOpslagTankNode tank in tankList)
            {
                double oppervlakTank = tank.NettoOppervlakTank();
                // Each tank footprint is taken off the pit area. Example: 400 − 2 · 78.54 =
                // 242.86.
                totaalOppervlak = totaalOppervlak - oppervlakTank;
                CalculationLog.Add("   NettoOppervlak van tank: {0}; A_netto = {1}", tank.data.naam.propertyValue, oppervlakTank);
            }

            //In case something is incorrect with the surface, raise an exception so its visible for the user
            if (totaalOppervlak <= 0)
            {
                // A net area of zero or less throws rather than returning, which also keeps
                // HoogteTankput from dividing by zero. RekenMR and BerekenBrandScenarios do not
                // catch it.
                string message = CalculationMSG.TankSurfaceError;
                CalculationLog.Add(message);
                throw new Exception(message);
            }
            return totaalOppervlak;
        }
    }
}

/*
 * Calculates release scenarios for a bulk-cargo transfer unit that loads or unloads a moored ship,
 * and passes the results on to the units wired to its three ports. RekenMR drives the run.
 * GetAllStofs rebuilds the material register from the sub-data table, and BerekenBasisscenarios
 * turns each material row into collision, connection-failure, leak and (when loading) overfill
 * QMFT records. RekenMR then sets the po/pb/pd split fields for each record before calling
 * BerekenOntwikkelingen, which reads those fields. The inherited AantalOverslagen and Overslagduur
 * are set once per material before the scenario methods that use them run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;
using System.Resources;
using TorvoVo.DataModel;
using TorvoVo.Database;
using TorvoVo.Resources;
using TorvoVo.DataUtils;
using System.Data;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node for ship bulk-cargo transfer. Port index 0 is overflow, 1 is buffering and 2 is
    /// flow-through, and BerekenOntwikkelingen depends on that order.
    /// </summary>
    [Serializable]
    public class OverslagSchipBulkschipNode : OverslagNode
    {

        /// <summary>
        /// Split fractions for overflow (po), buffering (pb) and flow-through (pd). RekenMR writes
        /// them for each scenario record and BerekenOntwikkelingen reads them, so they hold
        /// per-call state rather than configuration.
        /// </summary>
        double po;
        double pb;
        double pd;
	
        /// <summary>
        /// Builds the node with three ports, a fresh data object named after the node type, and a
        /// fixed size.
        /// </summary>
        public OverslagSchipBulkschipNode()
        {
            Initialize(null, "MR_OVERSLAGSCHIP", "", GeneralForm.Node_TransferShipBulkcargo, 0, 3);
            this.data = new OverslagSchipBulkschipData();
            this.data.naam.propertyValue = GeneralForm.Node_TransferShipBulkcargo;
            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;
            // These three port indices match the GetNextAttachedUnit(0/1/2) calls in
            // BerekenOntwikkelingen, so reordering either place changes which neighbour gets which
            // fraction.
            PortsUtl.setOverstromenPort((GoGeneralNodePort)this.Ports.ElementAt(0), true);
            PortsUtl.setBufferenPort((GoGeneralNodePort)this.Ports.ElementAt(1), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)this.Ports.ElementAt(2), true);
            SetPortSN(true, true, true);
        }

        /// <summary>
        /// Tooltip is the generic tooltip prefix followed by the node type name.
        /// </summary>
        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_TransferShipBulkcargo;
        }

        /// <summary>
        /// Validation runs the base checks first and then requires material rows, so one call can
        /// report several problems.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool res = true;
            // A failed base check only clears the result, and the material check below still runs
            // and records its own error.
            if (base.isAllFieldsFilledByUser() == false)
            {
                res = false;
            }
            
            // Check whether at least one material is selected
            OverslagSchipBulkschipData DUTData = this.data as OverslagSchipBulkschipData;
            // Row 0 of the sub-data holds the unit string, not a material, so at least two rows
            // are needed for one real material.
            if (DUTData.StoffenSubData == null || DUTData.StoffenSubData.Rows.Count < 2)
            {
                res = false;

                // The error key is "node name:property name", and the same text goes to both the
                // unit error list and the property error list.
                String msg = String.Format("{0}:{1}", data.naam.propertyValue, DUTData.Stoffen.propertyName);
                Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(msg);
            }

            return res;
        }

        /// <summary>
        /// Rebuilds StofRegister from scratch on every call, one record per material row from index
        /// 1 on. Rows are resolved to components through FindComponent with the given parent id.
        /// </summary>
        public override void GetAllStofs(String parent = null)
        {
            // A new register replaces the old one, so repeated calculations do not pile up
            // duplicate records.
            StofRegister = new Tstofregister();

            OverslagSchipBulkschipData DUTData = this.data as OverslagSchipBulkschipData;

            TStofstroomosschipbulk StofRecord = null;
            Components cmp = null;

            string[] extraInfoValues = null;

            // With an empty table extraInfoValues stays null, which is harmless only because the
            // loop below then runs no iterations.
            if (DUTData.StoffenSubData.Rows.Count > 0)
            {
                //values are stored in the first row, to make it easy for us I stored all the units in a single string and get them in one shot
                extraInfoValues = DUTData.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }


            // Starts at 1 because row 0 carries the unit information read above, not a material.
            for (int i = 1; i < DUTData.StoffenSubData.Rows.Count; i++)
            {
                DataRow Row = DUTData.StoffenSubData.Rows[i];
                StofRecord = new TStofstroomosschipbulk();
                StofRecord.stof = new TStof();
                
                // "Laden" maps to Ja and "Lossen" to Nee, and any other text maps to ni.
                // BerekenBasisscenarios adds the overfill scenario only for Ja.
                StofRecord.Laden = Row["col02"].ToString() == "Laden" ? TJaNee.Ja.ToString() : Row["col02"].ToString() == "Lossen" ? TJaNee.Nee.ToString() : TJaNee.ni.ToString();
                StofRecord.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(Row["col03"].ToString()), extraInfoValues[0]);
                StofRecord.MperO = UnitHelper.GetToStandardValue(Convert.ToDouble(Row["col04"].ToString()), extraInfoValues[1]);
                StofRecord.tijdfractie = UnitHelper.GetToStandardValue(Convert.ToDouble(Row["col05"].ToString()), extraInfoValues[2]);

                
                // col01 holds the material identifier, and the found component supplies properties
                // such as density through BindStofFromDB.
                cmp = FindComponent(Row["col01"].ToString(), parent);

                BindStofFromDB(StofRecord.stof, cmp);
                StofRegister.Add(StofRecord);
            }
        }

        /// <summary>
        /// Full calculation for this unit. It reports start and end progress, rebuilds the
        /// register, generates every scenario record and then propagates each record downstream
        /// with split fractions chosen by connection type and scenario id.
        /// </summary>
        public override int RekenMR()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            // Progress -1 with value 1 marks the start for this node, and the matching report with
            // 100 comes at the end.
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 1));

            // The register must be refreshed before BerekenBasisscenarios, which iterates
            // StofRegister.
            GetAllStofs(UniqueId);
            
            int res = 0;

            QMFT BasisQMFT, OutQMFT;
            List<QMFT> ResQMFT = new List<QMFT>();
            BasisQMFT = new QMFT();
            BasisQMFT.riskUnitID = data.Id;

            CalculationLog.LogMethodName("Now about to start BerekenBasisScenarios...");

            // The result code comes from the last scenario method called. The scenario methods
            // shown all return 0.
            res = BerekenBasisscenarios(ref ResQMFT, BasisQMFT);

            // If the connection type cannot be parsed it falls back to tvNietingevuld, which
            // matches neither case below, so no record is propagated.
            TTypeVerbinding ts1 = EnumHelper.Parse<TTypeVerbinding>(((OverslagSchipBulkschipData)data).Typeoverslagverbinding.propertyStandardValue, TTypeVerbinding.tvNietingevuld);

            int ScenarioID = 0;

            switch (ts1)
            {
                case TTypeVerbinding.tvlaadarm:
                    CalculationLog.LogMethodName("TypeVerbinding: LaadARM");

		            // Walks the list backwards so that RemoveAt(i) never shifts an entry that has
		            // not been visited yet.
		            for (int i = ResQMFT.Count - 1; i >= 0; i--)
		            {
			            OutQMFT = ResQMFT[i];
			            ScenarioID = 0;
			            // An empty scenario id is treated as 0, which matches none of the cases
			            // below.
			            if (!String.IsNullOrEmpty(OutQMFT.scenarioID))
			            {
				            ScenarioID = Convert.ToInt32(OutQMFT.scenarioID);
			            }

			            switch (ScenarioID)
			            {
				            case 7:
                                // Arm break: the release fraction f is split evenly over buffering
                                // and flow-through, and the rest overflows. With f = 0.2 this
                                // gives po = 0.8, pb = 0.1 and pd = 0.1, which sum to 1.
                                po	= (1.0-Constant.TSBC.fracLozingOpSchipBreukArm);
                                pb	= 0.5 * (Constant.TSBC.fracLozingOpSchipBreukArm); 
                                pd	= 0.5 * (Constant.TSBC.fracLozingOpSchipBreukArm); 
					            CalculationLog.LogMethodName("Overslag schip Falen verbinding: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            case 9:
                                po	= (1.0-Constant.TSBC.fracLozingOpSchipLekArm);
                                pb	= 0.5 * (Constant.TSBC.fracLozingOpSchipLekArm); 
                                pd	= 0.5 * (Constant.TSBC.fracLozingOpSchipLekArm); 
					            CalculationLog.LogMethodName("Overslag schip Lekkage verbinding: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            case 8:
                                // A collision with the moored ship sends everything through the
                                // flow-through port.
                                po	= 0.0; 
                                pb	= 0.0;
                                pd	= 1.0; 
					            CalculationLog.LogMethodName("Overslag schip Aanvaring gemeerd schip: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            // Overfilling the ship tank sends everything to the buffering port.
				            case 10:
                                po = 0.0;
                                pb = 1.0;
                                pd = 0.0;
					            CalculationLog.LogMethodName("Overslag schip Overvullen scheepstank: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString());
					            break;
			            }

			            // Propagation reads po/pb/pd from the fields, so it must run after the
			            // switch has set them.
			            BerekenOntwikkelingen(OutQMFT);
			            ResQMFT.RemoveAt(i);

		            }
                    break;

                // Same handling as the arm case, but the break and leak fractions come from the
                // hose constants.
                case TTypeVerbinding.tvlaadslang:
                    CalculationLog.LogMethodName("TypeVerbinding: LaadSLANG");

		            for (int i = ResQMFT.Count - 1; i >= 0; i--)
		            {
			            OutQMFT = ResQMFT[i];
			            ScenarioID = 0;
			            if (!String.IsNullOrEmpty(OutQMFT.scenarioID))
                        {
				            ScenarioID = Convert.ToInt32(OutQMFT.scenarioID);
			            }

			            switch (ScenarioID)
			            {
				            case 7:
                                po	= (1.0-Constant.TSBC.fracLozingOpSchipBreukSlang);
                                pb	= 0.5 * (Constant.TSBC.fracLozingOpSchipBreukSlang); 
                                pd	= 0.5 * (Constant.TSBC.fracLozingOpSchipBreukSlang); 
					            CalculationLog.LogMethodName("Overslag schip Falen verbinding: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            case 9:
                                po	= (1.0-Constant.TSBC.fracLozingOpSchipLekSlang);
                                pb	= 0.5 * (Constant.TSBC.fracLozingOpSchipLekSlang); 
                                pd	= 0.5 * (Constant.TSBC.fracLozingOpSchipLekSlang); 
					            CalculationLog.LogMethodName("Overslag schip Lekkage verbinding: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            case 8:
                                po	= 0.0; 
                                pb	= 0.0; 
                                pd	= 1.0; 
					            CalculationLog.LogMethodName("Overslag schip Aanvaring gemeerd schip: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString()); 
					            break;
				            case 10:
                                po = 0.0;
                                pb = 1.0;
                                pd = 0.0;
					            CalculationLog.LogMethodName("Overslag schip Overvullen scheepstank: po = " + po.ToString() + "; pb = " + pb.ToString() + "; pd = " + pd.ToString());
					            break;
			            }

			            BerekenOntwikkelingen(OutQMFT);
			            ResQMFT.RemoveAt(i);

		            }
                    break;
            }
            
            ResQMFT = null;
            BasisQMFT = null;

            // Signals that this node has finished, after all records have been propagated.
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));
            return res;
        }

        // Overslag van stofstremen op schip
        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            // Builds the scenario records for every material in StofRegister and appends them to
            // RescQMFT. The pump flow depends only on the connection diameter, so it is computed
            // once for all materials.
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
	        int res= 0;
	        double pompflow;
			QMFT OutQMFT;
            TStofstRoomData RowStofstroom;
            int ist;

            // The diameter standard value is converted to float before it is passed to Pompflow.
            pompflow = Pompflow(Convert.ToSingle(((OverslagSchipBulkschipData)data).Diameteroverslagverbinding.propertyStandardValue));
            CalculationLog.LogMethodName("   pompflow q = " + pompflow.ToString());

            // One working copy is reused for every material. Only ss is swapped each time, and
            // each scenario method makes its own copy before storing a result.
            OutQMFT = BasisQMFT.Copy();

            for (ist = 0; ist <= StofRegister.Count - 1; ist++)
            {
                RowStofstroom = StofRegister[ist];
                CalculationLog.LogMethodName("   Doorzet = " + RowStofstroom.Doorzet.ToString());
                CalculationLog.LogMethodName("   Massa per overslag = " + RowStofstroom.MperO.ToString());

                // Number of transfers is throughput divided by mass per transfer. For example,
                // 1,000,000 / 5,000 gives 200. AanvaringGemeerdSchip and Overvullen read this
                // value.
                AantalOverslagen = RowStofstroom.Doorzet / RowStofstroom.MperO;
                CalculationLog.LogMethodName("   AantalOverslagen = " + AantalOverslagen.ToString());

                // Total transfer duration is throughput divided by mass flow (pump flow times
                // density). For example, 1,000,000 / (0.5 × 1000) gives 2000, in the units of the
                // standard values.
                Overslagduur = RowStofstroom.Doorzet / (pompflow * RowStofstroom.stof.Dichtheid);
                CalculationLog.LogMethodName("   Stof dichtheid = " + RowStofstroom.stof.Dichtheid.ToString());
                CalculationLog.LogMethodName("   Overslagduur = Doorzet/ (q * Dichtheid)" + Overslagduur.ToString());

                // Attaching the material row here is what the scenario methods read through ss,
                // including tijdfractie and MperO.
                OutQMFT.ss = RowStofstroom;

                // Each call overwrites res, so only the last call's code is returned.
                res = AanvaringGemeerdSchip(ref RescQMFT, OutQMFT);

                res = FalenOverslagverbinding(ref RescQMFT, OutQMFT);

                // Overfilling only applies when the ship is being loaded, that is, when the row
                // was mapped to Ja.
                if (((TStofstroomoverslag)RowStofstroom).Laden == TJaNee.Ja.ToString())
                {
                    res = Overvullen(ref RescQMFT, OutQMFT);
                }

            }
	        OutQMFT = null;
	        return res;
        }

        // Aanvaring gemeerd schip
        public int AanvaringGemeerdSchip(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            // Adds two collision records for the current material: a small-hole record with id
            // "30" and a large-hole record with id "8". They share one expected-miss rate and
            // differ in frequency fraction, volume and duration constants.
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
	        int res= 0;
	        double scheepsmissers;

	        QMFT OutQMFT = BasisQMFT.Copy();
	        OutQMFT.scenarioID = "30";
	        // Expected ship misses scale with traffic intensity, number of transfers and time
	        // fraction. Dividing by seconds per hour converts the hourly intensity.
	        scheepsmissers = Constant.TSBC.agsfinit * Convert.ToDouble(((OverslagSchipBulkschipData)data).Scheepvaartintensiteit.propertyStandardValue) * AantalOverslagen * OutQMFT.ss.tijdfractie / Constant.secondsperhour;
	        // The small-hole frequency is the miss rate times the small-hole fraction. Mass is the
	        // fixed small volume times the material density.
	        OutQMFT.F = scheepsmissers * Constant.TSBC.agsfklein;
	        OutQMFT.M = Constant.TSBC.agsvklein * OutQMFT.Stof.Dichtheid;
	        OutQMFT.V = Constant.TSBC.agsvklein;
	        OutQMFT.T = Constant.TSBC.agstklein;
	        RescQMFT.Add(OutQMFT);
	        CalculationLog.LogMethodName("   Aanvaring gemeerd schip KLEIN gat Resulting QMFT: ", OutQMFT);


	        // A fresh copy from the base keeps the large-hole record independent of the small-hole
	        // record already added to the list.
	        OutQMFT = BasisQMFT.Copy();
	        OutQMFT.F = scheepsmissers * Constant.TSBC.agsfgroot;

	        OutQMFT.scenarioID = "8";

	        OutQMFT.M = Constant.TSBC.agsvgroot * OutQMFT.Stof.Dichtheid;
	        OutQMFT.V = Constant.TSBC.agsvgroot;
	        OutQMFT.T = Constant.TSBC.agstgroot;
	        RescQMFT.Add(OutQMFT);
	        CalculationLog.LogMethodName("   Aanvaring gemeerd schip GROOT gat Resulting QMFT: ", OutQMFT);

	        return res;
        }

        // Falen overslagverbinding
        public int FalenOverslagverbinding(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            // Adds two records for the current material: a full connection failure with id "7" and
            // a leak with id "9". Frequencies and release times depend on whether the connection
            // is an arm or a hose.
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
	        int res= 0;

	        double pompflow;
	        QMFT OutQMFT;

	        // Recomputed from the same diameter as in BerekenBasisscenarios. The leak step further
	        // down scales this local value.
	        pompflow = Pompflow(Convert.ToSingle(((OverslagSchipBulkschipData)data).Diameteroverslagverbinding.propertyStandardValue));
	        CalculationLog.LogMethodName("   Falen overslagverbinding pompflow q= " + pompflow.ToString());

	        OutQMFT = BasisQMFT.Copy();
	        OutQMFT.scenarioID = "7";	// Falen overslagverbinding

            // For a type other than arm or hose, neither switch assigns F or T, so both keep the
            // values copied from the base record.
            TTypeVerbinding ts = EnumHelper.Parse<TTypeVerbinding>(((OverslagSchipBulkschipData)data).Typeoverslagverbinding.propertyStandardValue, TTypeVerbinding.tvNietingevuld);

            switch(ts)
            {
                case TTypeVerbinding.tvlaadarm:
                    //LaadARM
                     CalculationLog.LogMethodName("LaadARM");
                     // With the questionnaire enabled the frequency comes from it. Otherwise the
                     // fixed table entry [1,1] is used.
                     if (Calculation.CalculationWithQuestionnaire)
                     {
                         OutQMFT.F = Questionnaire.GetFrequency(Constant.TSBC.freqBreukArm);
                     }
                     else
                     {
                         OutQMFT.F = Constant.TSBC.freqBreukArm[1,1];
                     }
                    OutQMFT.T = Constant.TSBC.tUitBreukArm;
                    break;
                case TTypeVerbinding.tvlaadslang:
                    //LaadSLANG
                     CalculationLog.LogMethodName("LaadSLANG");
                     if (Calculation.CalculationWithQuestionnaire)
                     {
                         OutQMFT.F = Questionnaire.GetFrequency(Constant.TSBC.freqBreukSlang);
                     }
                     else
                     {
                         OutQMFT.F = Constant.TSBC.freqBreukSlang[1,1];
                     }
                    OutQMFT.T = Constant.TSBC.tUitBreukSlang;
                    break;
            }

            // The base frequency is scaled by the total transfer time in hours. For example, F =
            // 1e-6 with Overslagduur = 7200 gives 2e-6.
            OutQMFT.F = OutQMFT.F * Overslagduur / Constant.secondsperhour;
	        // Released volume is pump flow times the time until the flow stops, and mass follows
	        // from density.
	        OutQMFT.V = pompflow * OutQMFT.T;
	        OutQMFT.M = OutQMFT.V * OutQMFT.Stof.Dichtheid;
	        CalculationLog.LogMethodName("   Falen overslagverbinding Resulting QMFT: ", OutQMFT);

	        RescQMFT.Add(OutQMFT);



	        // The leak record starts again from the base copy, so it does not inherit the failure
	        // record's values.
	        OutQMFT = BasisQMFT.Copy();
	        OutQMFT.scenarioID = "9";	// Lekkage overslagverbinding

            switch (ts)
            {
                case TTypeVerbinding.tvlaadarm:
                    // LaadARM
                     CalculationLog.LogMethodName("LaadARM");
                     if (Calculation.CalculationWithQuestionnaire)
                     {
                         OutQMFT.F = Questionnaire.GetFrequency(Constant.TSBC.freqLekArm);
                     }
                     else
                     {
                         OutQMFT.F = Constant.TSBC.freqLekArm[1,1];
                     }
                    OutQMFT.T = Constant.TSBC.tUitLekArm;
                    break;
                case TTypeVerbinding.tvlaadslang:
                    CalculationLog.LogMethodName("LaadSLANG");
                    if (Calculation.CalculationWithQuestionnaire)
                    {
                        OutQMFT.F = Questionnaire.GetFrequency(Constant.TSBC.freqLekSlang);
                    }
                    else
                    {
                        OutQMFT.F = Constant.TSBC.freqLekSlang[1, 1];
                    }
                    OutQMFT.T = Constant.TSBC.tUitLekSlang;
                    break;
            }

            // The leak frequency is scaled by transfer hours in the same way as the failure
            // frequency.
            OutQMFT.F = OutQMFT.F * Overslagduur / Constant.secondsperhour;
	        // Assumed factor of 10 leak (lek) compared to break (brk), therefore reduction by factor of 100 compared to a flexible leak hose inner diameter
            pompflow *= Math.Pow((float)Constant.GetConstant<double>("Lek2DiameterVerhouding", 0.1), 2);
            CalculationLog.LogMethodName("   Falen overslagverbinding q = " + pompflow.ToString());

	        // Leak volume uses the reduced flow and the leak-specific stop time.
	        OutQMFT.V = OutQMFT.T * pompflow;
	        OutQMFT.M = OutQMFT.V * OutQMFT.Stof.Dichtheid;

	        RescQMFT.Add(OutQMFT);
            CalculationLog.LogMethodName("   Lekkage overslagverbinding Resulting QMFT ", OutQMFT);
	        
	        return res;
        }

        // Overvullen
        public override int Overvullen(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            // Builds the overfill record with id "10" for a loading material row. Frequency is the
            // number of transfers times the number of couplings per moored ship times the base
            // overfill frequency.
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
	        int res= 0;

	        QMFT OutQMFT;
	        double pompflow, Qv;
	        double p;

	        pompflow = Pompflow(Convert.ToSingle(((OverslagSchipBulkschipData)data).Diameteroverslagverbinding.propertyStandardValue));

	        OutQMFT = BasisQMFT.Copy();

	        OutQMFT.scenarioID = "10";	// Overvullen

	        // Effective fill rate is 75% of pump flow times the time fraction, capped at 380. For
	        // example, q = 0.4 with time fraction 1 gives 0.3.
	        Qv = Math.Min(pompflow * 0.75 * OutQMFT.ss.tijdfractie, 380);

	        CalculationLog.LogMethodName("   Overvullen Qv = " + Qv.ToString());

	        // Couplings per moored ship is mass per transfer divided by the effective mass rate.
	        // With MperO 3000, Qv 0.3, density 1000 and time fraction 1: 3000 / (0.3 × 1000 ×
	        // 0.75) ≈ 13.3.
	        p = OutQMFT.ss.MperO / (Qv * OutQMFT.Stof.Dichtheid * 0.75 * OutQMFT.ss.tijdfractie);

	        // At least one coupling is counted per ship, even when a single coupling could move
	        // more than the cargo.
	        p = Math.Max(1, p);

	        CalculationLog.LogMethodName("   Overvullen aantal koppelingen per aangemeerd schip = " + p.ToString());

            if (Calculation.CalculationWithQuestionnaire)
            {
                OutQMFT.F = AantalOverslagen * p * Questionnaire.GetFrequency(Constant.TSBC.freqOvervullen);
            }
            else
            {
                // The fixed table entry [1,1] is used when the questionnaire is off, as in the
                // other scenarios.
                OutQMFT.F = AantalOverslagen * p * Constant.TSBC.freqOvervullen[1, 1];
            }

	        OutQMFT.T = Constant.TSBC.tUitOvervullen;

	        // Released volume uses the full pump flow, not the capped Qv.
	        OutQMFT.V = OutQMFT.T * pompflow;

            OutQMFT.M = OutQMFT.V * OutQMFT.Stof.Dichtheid;

            RescQMFT.Add(OutQMFT);

            CalculationLog.LogMethodName("   Overvullen Resulting QMFT: ", OutQMFT);

	        return res;
        }

        // Calculate forward propagation
        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            // Splits an incoming record over the three attached units using the current po/pb/pd
            // fields, in the order flow-through, buffering, overflow. Each branch passes a scaled
            // copy downstream.
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
	        QMFTIn.RecordMFT(); // to record if the unit is start point of MMC path
	        int res= 0;
	        object a, b, c;
            QMFT OutQMFT;


	        // Port indices follow the constructor: 2 is flow-through, 1 is buffering and 0 is
	        // overflow. An unconnected port yields null and its branch is skipped.
	        a = GetNextAttachedUnit(2);	// Doorstromen
	        b = GetNextAttachedUnit(1);	// Bufferen
	        c = GetNextAttachedUnit(0);	// Overstromen
	
	        // Fractions at or below 1e-20 are treated as zero, so no near-empty records are
	        // propagated.
	        if (pd > 1e-20 && a != null)
	        {
		        OutQMFT = QMFTIn.Copy();
		        OutQMFT.F = OutQMFT.F * pd;

                // A record goes downstream only if frequency, volume, mass and duration are all
                // positive. Otherwise the copy is dropped.
                if (OutQMFT.F > 0 && OutQMFT.V > 0 && OutQMFT.M > 0 && OutQMFT.T > 0)
                {
                    // A failed path append returns the error code at once, so the remaining
                    // branches are not processed.
                    if(!OutQMFT.AppendPathSuccess(2,((APUNode)a).data.Id))	// add the position of destination unit
                    {
                        return (int)Calculation.ErrorCode.APPEND_PATH_FAIL;
                    }

                    CalculationLog.LogMethodName("   Doorstromen QMFT: ", OutQMFT);
                    // Process units continue the propagation recursively, and water-system units
                    // compute effects. A neighbour of any other type receives nothing.
                    if(APUNode.InheritsFrom(a.GetType(), typeof(ProteusUnitNode)))
                    {
                        ((ProteusUnitNode)a).BerekenOntwikkelingen(OutQMFT);
                    }
                    else if (APUNode.InheritsFrom(a.GetType(), typeof(WaterSystemUnitNode)))
                    {
                        ((WaterSystemUnitNode)a).BerekenEffecten(OutQMFT);
                    }
                    
                }
                else
                {
                    OutQMFT = null;
                }
	        }


	        // Buffering branch. It works like the flow-through branch but uses pb and path
	        // position 1.
	        if (pb > 1e-20 && b != null)
	        {
		        OutQMFT = QMFTIn.Copy();
		        OutQMFT.F = OutQMFT.F * pb;

                if (OutQMFT.F > 0 && OutQMFT.V > 0 && OutQMFT.M > 0 && OutQMFT.T > 0)
                {
		            if(!OutQMFT.AppendPathSuccess(1,((APUNode)b).data.Id))	// add the position of destination unit
		            {
			            return (int)Calculation.ErrorCode.APPEND_PATH_FAIL;
		            }
		            CalculationLog.LogMethodName("   Bufferen QMFT: ", OutQMFT);
                    if (APUNode.InheritsFrom(b.GetType(), typeof(ProteusUnitNode)))
                    {
                        ((ProteusUnitNode)b).BerekenOntwikkelingen(OutQMFT);
                    }
                    else if (APUNode.InheritsFrom(b.GetType(), typeof(WaterSystemUnitNode)))
                    {
                        ((WaterSystemUnitNode)b).BerekenEffecten(OutQMFT);
                    }
                }
                else
                {
                    OutQMFT = null;
                }
	        }

	        // Overflow branch. It works like the others but uses po and path position 0.
	        if (po > 1e-20 && c != null)
	        {
		        OutQMFT = QMFTIn.Copy();
		        OutQMFT.F = OutQMFT.F * po;

                if (OutQMFT.F > 0 && OutQMFT.V > 0 && OutQMFT.M > 0 && OutQMFT.T > 0)
                {
                    if(!OutQMFT.AppendPathSuccess(0,((APUNode)c).data.Id))	// add the position of destination unit
                    {
                        return (int)Calculation.ErrorCode.APPEND_PATH_FAIL;
                    }
                    CalculationLog.LogMethodName("   Overstromen QMFT: ", OutQMFT);
                    if (APUNode.InheritsFrom(c.GetType(), typeof(ProteusUnitNode)))
                    {
                        ((ProteusUnitNode)c).BerekenOntwikkelingen(OutQMFT);
                    }
                    else if (APUNode.InheritsFrom(c.GetType(), typeof(WaterSystemUnitNode)))
                    {
                        ((WaterSystemUnitNode)c).BerekenEffecten(OutQMFT);
                    }
                }
                else
                {
                    OutQMFT = null;
                }
	        }
            QMFTIn = null;
            return res;
        }

        /// <summary>
        /// Writes the current material count into the Stoffen property so that the displayed count
        /// follows the table.
        /// </summary>
        public override void UpdateStofCount()
        {
            ((OverslagSchipBulkschipData)data).Stoffen.propertyValue = GetStofCount();
        }

    }
}

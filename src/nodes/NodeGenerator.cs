/*
 * Models three diagram nodes: a continuous reactor and a filling unit that generate release
 * scenarios, and a stagnant water body that works out their effects. The two unit nodes read
 * user-entered DataTables where row 0 holds semicolon-separated unit names in "extraInfo" and each
 * later row holds one entry; GetAllStofs turns those rows into recipes or substance streams in
 * standard units and must run before BerekenBasisscenarios. BerekenBasisscenarios then copies a
 * base QMFT once per recipe or stream and once per failure criterion, adding each copy to the
 * caller's list, with shared fields carrying values from the caller into the scenario methods. The
 * stagnant water node caps its effect results at the water body's own volume or shoreline.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Linq;

namespace TorvoVo.nodes
{
    [Serializable]
	public class ContinuReactorNode : ProdInstUnitNode
	{
		/// <summary>
		/// Set to the fixed cooling-water constant in BerekenBasisscenarios and passed unchanged to
		/// WarmteWisselaar for every recipe that uses heat exchangers.
		/// </summary>
		private double reageertijdKW {get;set;}
        
        /// <summary>
        /// Yields null when data holds another type, so the calculation methods that dereference it
        /// rely on the constructor having stored a ContinuReactorData.
        /// </summary>
        private DataModel.ContinuReactorData UnitData
        {
            get { return data as DataModel.ContinuReactorData; }
        }

		public ContinuReactorNode()
		{
            Initialize(null, "MR_CONTINU", "", global::TorvoVo.Resources.GeneralForm.Node_Continuousreactor, 0, 0);

            // The data object replaces whatever Initialize set up, and its name defaults to the
            // localized node name, which later prefixes error keys and log lines.
            data = new DataModel.ContinuReactorData();
            data.naam.propertyValue = global::TorvoVo.Resources.GeneralForm.Node_Continuousreactor;
            
			Resizable = false;
            Label.Editable = true;
            this.Icon.Size = Icon_Default_Size;
		}

        //update tooltip-text according to selected unit
        public override void InitTooltipText()
        {
            ToolTipText = global::TorvoVo.Resources.GeneralForm.Node_TooltipFor + global::TorvoVo.Resources.GeneralForm.Node_Continuousreactor;
        }

        /// <summary>
        /// The base check runs first so its errors are recorded too; then the recipe table must
        /// have at least two rows, the unit header plus one recipe. A table holding only the header
        /// gives Rows.Count 1, records an error keyed "name:propertyName" and returns false.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool bResult = true;
            if (base.isAllFieldsFilledByUser() == false)
            {
                bResult = false;
            }

            // This local hides the property of the same name; when data is not a
            // ContinuReactorData the recipe check is skipped and only the base result counts.
            DataModel.ContinuReactorData UnitData = data as DataModel.ContinuReactorData;
            if (UnitData != null)
            {
                if (UnitData.ReceptenSubData == null || UnitData.ReceptenSubData.Rows.Count < 2)
                {
                    bResult = false;
                    string ProperyName = string.Format("{0}:{1}", data.naam.propertyValue, UnitData.Recepten.propertyName);
                    Calculation.AddPropertyError(ProperyName);
                    Calculation.AddErrorInfo(ProperyName, this, Calculation.ErrorComponentType.Unit, null);
                }
            }
            return bResult;
        }
        /// <summary>
        /// Rebuilds Recepten from scratch on every call, so recipes never pile up across calls.
        /// Each table row after the header becomes one TReceptcontinu with its own substance
        /// register filled from the linked substance table.
        /// </summary>
        public override void GetAllStofs(string parent = null)
        {
            Recepten = new DataModel.TRecept();
            DataModel.TReceptcontinu ReceptContinuTmp = null;
            DataModel.Tstofregister StofRegisterTmp = null;

            string[] extraInfo=null;
            if (data != null)
            {
                DataModel.ContinuReactorData CRData = data as DataModel.ContinuReactorData;

                // The header's extraInfo gives, in order, the units of col02 to col05. With an
                // empty table extraInfo stays null, but the loop below then never runs.
                if (CRData.ReceptenSubData.Rows.Count > 0)
                   extraInfo = CRData.ReceptenSubData.Rows[0]["extraInfo"].ToString().Split(';');

                for (int i = 1; i < CRData.ReceptenSubData.Rows.Count; i++)
                {
                    ReceptContinuTmp = new DataModel.TReceptcontinu();

                    StofRegisterTmp = new DataModel.Tstofregister();

                    DataRow row1 = CRData.ReceptenSubData.Rows[i];
                    ReceptContinuTmp.sr = StofRegisterTmp;
                    ReceptContinuTmp.Naam = row1["col01"].ToString();
                    
                    ReceptContinuTmp.TijdFractie = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col02"].ToString()), extraInfo[0]);
                    ReceptContinuTmp.Verblijftijd = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col03"].ToString()), extraInfo[1]);
                    ReceptContinuTmp.VullingsGraad = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col04"].ToString()), extraInfo[2]);
                    ReceptContinuTmp.Druk = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col05"].ToString()), extraInfo[3]);
                    // Only text equal to the name of TJaNee.Ja turns heat exchangers on; any other
                    // text, empty text included, gives false.
                    ReceptContinuTmp.WarmteWisselaarsGebruikt = (row1["col06"].ToString() == DataModel.TJaNee.Ja.ToString()) ? true : false;

                    // StofNo links a recipe row to its own substance table inside StofRegisters.
                    DataTable tblStofRoom = ReactorUtils.GetStofTableByNo(row1["StofNo"].ToString(), CRData.StofRegisters);

                    GetStofFromTable(ReceptContinuTmp.sr, tblStofRoom);

                    Recepten.Add(ReceptContinuTmp);
                }
            }
        }

		/// <summary>
		/// Reads a substance table laid out like the recipe table: row 0 gives units, and each
		/// later row gives a component name in col01 and an amount in col02. A null table leaves
		/// reg unchanged.
		/// </summary>
		public void GetStofFromTable(DataModel.Tstofregister reg, DataTable dt)
        {
            DataModel.TStofstRoomData StofstRoomTmp = null;
            Database.Components compTmp = null;

            string[] extraInfo = null;
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                    extraInfo = dt.Rows[0]["extraInfo"].ToString().Split(';');

                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    DataRow row1 = dt.Rows[i];

                    StofstRoomTmp = new DataModel.TStofstRoomData();
                    StofstRoomTmp.stof = new DataModel.TStof();

                    StofstRoomTmp.MperO = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col02"].ToString()), extraInfo[0]);
                    StofstRoomTmp.Opslag = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col02"].ToString()), extraInfo[0]);

					// The component is looked up by name with no parent, and its database
					// properties are copied into the fresh TStof.
					compTmp = FindComponent(row1["col01"].ToString(), null);
					BindStofFromDB(StofstRoomTmp.stof, compTmp);
					reg.Add(StofstRoomTmp);
                }
            }
        }

        /// <summary>
        /// Needs Recepten filled by GetAllStofs. One template QMFT is shared by every recipe;
        /// LogAndUpdateResult overwrites its substance, F, V and M for each recipe before the
        /// scenario methods copy it. Returns the code of the last recipe, or 0 when there are no
        /// recipes.
        /// </summary>
        public override int BerekenBasisscenarios(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int hResult = 0;
            string extraNiveauInfo = " (C.Reactor: " + data.naam.propertyValue + ")";
            DataModel.QMFT QmftTmp = BasisQMFT.Copy();
            QmftTmp.installationID = data.Id;

            // T starts as the reactor's reaction time and takes part in every volume formula as
            // the extra inflow time.
            double reageertijd = ReactorUtils.GetReageertijd(UnitData);
            reageertijdKW = DataModel.Constant.CPVC.MaximaleKoelwaterLektijd;
            QmftTmp.T = reageertijd;

            // Created only once and never cleared, so every call adds one substance per recipe.
            if (fUsedStoffen == null)
                fUsedStoffen = new List<DataModel.TStof>();
            
            double volume = UnitData.Volume.ToDouble();
            double fDiameterPijp = UnitData.Diameter.ToDouble();

            ReactorUtils.ValidateVolumeForAllRecipes(UnitData, UnitData.StofRegisters);

			//Make list of scenarios for every recept of this unit 
			for (int i = 0; i <= Recepten.Count - 1; i++)
			{
				// The out recipe is not used here, and the returned list is the same instance that
				// was passed in.
				RescQMFT = LogAndUpdateResult(RescQMFT, out hResult, out DataModel.TReceptcontinu recept, extraNiveauInfo, QmftTmp, volume, fDiameterPijp, i);
			}
            return hResult;
		}

		/// <summary>
		/// Handles recipe i: it logs the recipe, fills the shared template and then adds two or
		/// three scenarios. s is the suffix added to the scenario name.
		/// </summary>
		private List<DataModel.QMFT> LogAndUpdateResult(List<DataModel.QMFT> RescQMFT, out int result, out DataModel.TReceptcontinu recept, string s, DataModel.QMFT QmftTmp, double volume, double fDiameterPijp, int i)
		{
			recept = (DataModel.TReceptcontinu)Recepten[i];

			LogRecipeData(recept, volume, i);

			// Runs after LogRecipeData and before V is computed, so any change it makes to the
			// recipe shows up in V and the scenarios but not in the recipe log.
			ReactorUtils.AddWaterToReachVergundeVullingsgraad(recept, volume);

			QmftTmp.Stof = recept.sr.Voorbeeldstof;
			// For i = 1 this gives a name like "Receptnr 2: Name (C.Reactor: R1)", which is copied
			// into the stream's substance name and component name so all three agree.
			QmftTmp.Stof.Naam = String.Format("Receptnr {0}: {1}{2}", i + 1, recept.Naam, s);
			QmftTmp.ss.stof.Naam = QmftTmp.Stof.Naam;
			QmftTmp.ss.stof.ComponentName = QmftTmp.Stof.Naam;

			fUsedStoffen.Add(QmftTmp.Stof);

			QmftTmp.F = recept.TijdFractie;
			// Filled volume plus the inflow during the reaction time. Example: volume 10 m³,
			// VullingsGraad 0.8, T 600 s and Verblijftijd 3000 s give 8 + 600·10/3000 = 10 m³;
			// with density 1000 kg/m³ M is 10000 kg. A Verblijftijd of 0 gives infinity rather
			// than an exception.
			QmftTmp.V = volume * recept.VullingsGraad + QmftTmp.T * volume / recept.Verblijftijd;
			QmftTmp.M = QmftTmp.V * QmftTmp.Stof.Dichtheid;

			LogQmft(recept, QmftTmp, volume);

			// Each scenario method copies the template and adds its own QMFT, so the list gains
			// two entries per recipe, or three with heat exchangers; result keeps only the last
			// method's code.
			result = ContinuFalen(recept, ref RescQMFT, QmftTmp);
			result = InstantaanFalen(recept, ref RescQMFT, QmftTmp);

			if (recept.WarmteWisselaarsGebruikt)
			{
				result = WarmteWisselaar(ref RescQMFT, QmftTmp, fDiameterPijp, reageertijdKW);
			}

			return RescQMFT;
		}

		/// <summary>
		/// Writes each formula with its values filled in, so a logged V or M can be checked by
		/// hand.
		/// </summary>
		private static void LogQmft(DataModel.TReceptcontinu recept, DataModel.QMFT QmftTmp, double volume)
		{
			DataUtils.CalculationLog.Add("--- QMFT waarden voor recept ---");
			DataUtils.CalculationLog.Add(string.Format("M (Totale massa): {0} kg (= V * dichtheid = {1} * {2})", QmftTmp.M, QmftTmp.V, QmftTmp.Stof.Dichtheid));
			DataUtils.CalculationLog.Add(string.Format("V (Totaal volume): {0} m³ (= {1} * {2} + {3} * {4} / {5})", QmftTmp.V, volume, recept.VullingsGraad, QmftTmp.T, volume, recept.Verblijftijd));
			DataUtils.CalculationLog.Add(string.Format("F (Frequentie/Tijdfractie): {0}", QmftTmp.F));
			DataUtils.CalculationLog.Add(string.Format("T (Reageertijd): {0} s", QmftTmp.T));
			DataUtils.CalculationLog.Add("");
		}

		private void LogRecipeData(DataModel.TReceptcontinu recept, double volume, int i)
		{
			DataUtils.CalculationLog.Add("######################################################");
			DataUtils.CalculationLog.Add("CONTINU REACTOR: " + data.naam.propertyValue);
			DataUtils.CalculationLog.Add(string.Format("Recept {0}: {1}", i + 1, recept.Naam));
			DataUtils.CalculationLog.Add("######################################################");

			DataUtils.CalculationLog.Add(string.Format("Reactor volume: {0} m³", volume));
			DataUtils.CalculationLog.Add(string.Format("Vullingsgraad: {0}", recept.VullingsGraad));
			DataUtils.CalculationLog.Add(string.Format("Effectief volume (reactor * vullingsgraad): {0} m³", volume * recept.VullingsGraad));
			DataUtils.CalculationLog.Add(string.Format("Tijdfractie: {0}", recept.TijdFractie));
			DataUtils.CalculationLog.Add(string.Format("Verblijftijd: {0} s", recept.Verblijftijd));
		}

        /////CRITERIUM-10 CONTINU_FALEN///////////////////
        public int ContinuFalen(DataModel.TReceptcontinu recept, ref List<DataModel.QMFT> rescQMFT, DataModel.QMFT basisQMFT)
        {
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);
            int hResult = 0;
			DataModel.QMFT QmftTmp = basisQMFT.Copy();
			QmftTmp.scenarioID = ((int)DataModel.TScenarios.CONTINUFALEN).ToString();
            if (Calculation.CalculationWithQuestionnaire)
                QmftTmp.F *= Questionnaire.GetFrequency(DataModel.Constant.CPVC.freqContinuFalen);
            else
                QmftTmp.F *= DataModel.Constant.CPVC.freqContinuFalen[1, 1]; // nominale waarde

            double T = QmftTmp.T;

            double volume = UnitData.Volume.ToDouble();
            double hoogte = UnitData.Hoogte.ToDouble();
            double gatGrootte = DataModel.Constant.CPVC.gatGrootte;

            // V is the smaller of two terms: half the filled volume plus the inflow, or the
            // outflow mass through a hole of gatGrootte divided by density. The outflow call gets
            // cross-section volume/hoogte and a liquid head of half the fill height; for example,
            // volume 10 and hoogte 5 give 2 m², and VullingsGraad 0.8 gives a 2 m head, while the
            // first term is 0.5·8 + 2 = 6 m³.
            QmftTmp.V = System.Math.Min(
                    (1 / 2.0d) * (volume * recept.VullingsGraad) + QmftTmp.T * volume / recept.Verblijftijd,
                     GeleBoekUitgestroomdeMassa(volume / hoogte, (hoogte * recept.VullingsGraad) / 2.0d, gatGrootte, recept.Druk, QmftTmp.Stof.Dichtheid, ref T) / QmftTmp.Stof.Dichtheid);

            // T was passed by reference to the outflow calculation, and its value is stored
            // whichever term Math.Min picked.
            QmftTmp.T = T;

			QmftTmp.M = QmftTmp.V * QmftTmp.Stof.Dichtheid;

			rescQMFT.Add(QmftTmp);
			DataUtils.CalculationLog.LogMethodName("   ContinuFalen Resulting QMFT: ", QmftTmp);

			return hResult;
        }

        /////CRITERIA-9 INSTANTAAN FALEN//////////////////
        public int InstantaanFalen(DataModel.TReceptcontinu recept, ref List<DataModel.QMFT> rescQMFT, DataModel.QMFT basisQMFT)
        {
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);
			int hResult = 0;
			DataModel.QMFT QmftTmp = basisQMFT.Copy();
            QmftTmp.scenarioID = ((int)DataModel.TScenarios.INSTANTAANFALEN).ToString();
            if (Calculation.CalculationWithQuestionnaire)
                QmftTmp.F *= Questionnaire.GetFrequency(DataModel.Constant.CPVC.freqInstantaanFalen);
            else
                QmftTmp.F *= DataModel.Constant.CPVC.freqInstantaanFalen[1, 1]; // nominale waarde;


            double volume = UnitData.Volume.ToDouble();
            QmftTmp.V = volume * recept.VullingsGraad + QmftTmp.T * volume / recept.Verblijftijd;

			QmftTmp.M = QmftTmp.V * QmftTmp.Stof.Dichtheid;

			rescQMFT.Add(QmftTmp);
			DataUtils.CalculationLog.LogMethodName("   InstantaanFalen Resulting QMFT: ", QmftTmp);

			return hResult;
        }

        public override void UpdateReceptenCount()
        {
            DataModel.ContinuReactorData UnitData = data as DataModel.ContinuReactorData;
            if (UnitData != null)
            {
                // The header row is not counted, so a table with four rows shows "Recepten: 3".
                UnitData.Recepten.propertyValue = string.Format("Recepten: {0}", UnitData.ReceptenSubData.Rows.Count - 1);
            }
        }
        
    }

    [Serializable]
    public class AfvulUnitNode : ProdInstUnitNode
    {
        /// <summary>
        /// Set in BerekenBasisscenarios from the Controle choice and read by all three scenario
        /// methods. When no case matches it keeps its previous value, which is 0 on a new instance.
        /// </summary>
        public double ffactor;
        /// <summary>
        /// Recomputed for each substance stream as throughput divided by mass per package, then
        /// used as a multiplier on every scenario frequency.
        /// </summary>
        public double aantalVullingen;

        public AfvulUnitNode()
        {
            Initialize(null, "MR_AFVUL", "", global::TorvoVo.Resources.GeneralForm.Node_Fillingunit, 0, 0);

            data = new DataModel.AfvulUnitData();
            data.naam.propertyValue = global::TorvoVo.Resources.GeneralForm.Node_Fillingunit;
            
            Resizable = false;
            Label.Editable = true;
            this.Icon.Size = Icon_Default_Size;
        }

        //update tooltip-text according to selected unit
        public override void InitTooltipText()
        {
            ToolTipText = global::TorvoVo.Resources.GeneralForm.Node_TooltipFor + global::TorvoVo.Resources.GeneralForm.Node_Fillingunit;
        }
        
        /// <summary>
        /// The substance table must hold the unit header plus at least one substance row; otherwise
        /// an error is recorded under "name:propertyName" and false is returned.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool bResult = true;
            if (base.isAllFieldsFilledByUser() == false)
            {
                bResult = false;
            }

            DataModel.AfvulUnitData UnitData = data as DataModel.AfvulUnitData;

            if (UnitData?.StoffenSubData == null || UnitData.StoffenSubData.Rows.Count < 2)
            {
                bResult = false;

                string ProperyName = string.Format("{0}:{1}", data.naam.propertyValue, UnitData.Stoffen.propertyName);

                Calculation.AddErrorInfo(ProperyName, this, Calculation.ErrorComponentType.Unit, null);
                Calculation.AddPropertyError(ProperyName);
            }
            
            return bResult;
        }
        /// <summary>
        /// Rebuilds StofRegister on every call. Only extraInfo[0] is used, for the throughput in
        /// col02; col03 holds the packaging text, and the component lookup passes the caller's
        /// parent on.
        /// </summary>
        public override void GetAllStofs(string parent = null)
        {
            StofRegister = new DataModel.Tstofregister();

            DataModel.AfvulUnitData UnitData = data as DataModel.AfvulUnitData;
            DataModel.TStofstRoomData StofstRoomTmp = null;
			Database.Components compTmp = null;

			string[] extraInfo = null;
			if(UnitData.StoffenSubData.Rows.Count > 0)
                extraInfo = UnitData.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');

            for(int i = 1; i < UnitData.StoffenSubData.Rows.Count; i++)
			{
				DataRow row1 = UnitData.StoffenSubData.Rows[i];

				// The entry is created as a TstofstroomAfvulunit, which BerekenBasisscenarios
				// casts back, so every StofRegister entry must be of this subtype.
				StofstRoomTmp = new DataModel.TstofstroomAfvulunit();
				StofstRoomTmp.stof = new DataModel.TStof();
                StofstRoomTmp.Doorzet = DataModel.UnitHelper.GetToStandardValue(Convert.ToDouble(row1["col02"].ToString()), extraInfo[0]);
                
                StofstRoomTmp.Emballage = row1["col03"].ToString();
				compTmp = FindComponent(row1["col01"].ToString(), parent);

				BindStofFromDB(StofstRoomTmp.stof, compTmp);
				StofRegister.Add(StofstRoomTmp);
			}
        }

        /// <summary>
        /// Maps supervision to a reaction time and control to ffactor, then adds three scenarios
        /// for each substance stream. Returns the code of the last scenario, or 0 when there are no
        /// streams.
        /// </summary>
        public override int BerekenBasisscenarios(ref System.Collections.Generic.List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

			int hResult = 0;
			double reactietijd = 0;

			DataModel.AfvulUnitData UnitData = data as DataModel.AfvulUnitData;
			// Text that cannot be parsed falls back to a not-filled value that no case below
			// handles, so reactietijd stays 0 and the overfill and wrong-connection volumes come
			// out as 0 times the pump flow.
			DataModel.TToezicht toezicht = DataModel.EnumHelper.Parse<DataModel.TToezicht>(UnitData.Toezicht.propertyStandardValue, DataModel.TToezicht.tzNietINgevuld);
			DataModel.TControle controle = DataModel.EnumHelper.Parse<DataModel.TControle>(UnitData.Controle.propertyStandardValue, DataModel.TControle.tcNietINgevuld);

			switch (toezicht)
			{
				case DataModel.TToezicht.toezicht_backup:
					reactietijd = DataModel.Constant.TAC.trmin;
					break;
				case DataModel.TToezicht.Gegarandeerd:
					reactietijd = DataModel.Constant.TAC.trmed;
					break;
				case DataModel.TToezicht.Beperkt:
					reactietijd = DataModel.Constant.TAC.trgroot;
					break;
				case DataModel.TToezicht.GeenToezicht:
					reactietijd = DataModel.Constant.TAC.trmax;
					break;
			}

			switch (controle)
			{
				case DataModel.TControle.tcVolledigAuto:
					ffactor = DataModel.Constant.TAC.ffva;
					break;
				case DataModel.TControle.tcNiveauAuto:
					ffactor = DataModel.Constant.TAC.ffan;
					break;
				case DataModel.TControle.tcVolledigHand:
					ffactor = DataModel.Constant.TAC.ffvh;
					break;
			}

			for (int i = 0; i <= StofRegister.Count - 1; i++)
			{
				DataModel.TstofstroomAfvulunit StofstroomTmp = (DataModel.TstofstroomAfvulunit)StofRegister[i];
				DataModel.QMFT QmftTmp = BasisQMFT.Copy();
				
                QmftTmp.T = reactietijd;

				QmftTmp.installationID = data.Id;
				QmftTmp.ss = StofstroomTmp;

				// Example: a throughput of 5000 with 200 per package gives 25 fillings, and each
				// scenario frequency is multiplied by that.
				QmftTmp.M = StofstroomTmp.MassaPerVerpakking();
				aantalVullingen = StofstroomTmp.Doorzet / QmftTmp.M;

                // Dividing by a zero package mass gives infinity, which becomes 0 here, so the
                // three scenarios for that stream get frequency 0.
                if (double.IsInfinity(aantalVullingen) ||  double.IsNegativeInfinity(aantalVullingen))
                {
                    aantalVullingen = 0;
                }

				// Each call copies QmftTmp itself, so the order of the three does not affect their
				// results; hResult keeps the last code.
				hResult = InstantaanFalen(ref RescQMFT, QmftTmp);
				hResult = Overvullen(ref RescQMFT, QmftTmp);
				hResult = IncorrectAansluiten(ref RescQMFT, QmftTmp);

				QmftTmp = null;
			}
            return hResult;
        }

		/////CRITERIUM-19 OVERVULLEN///////////////////
		public int Overvullen(ref List<DataModel.QMFT> rescQMFT, DataModel.QMFT basisQMFT)
        {
            
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);

			int hResult = 0;
            DataModel.QMFT QmftTmp = basisQMFT.Copy();
            QmftTmp.scenarioID = ((int)DataModel.TScenarios.OVERVULLEN).ToString();
            if (Calculation.CalculationWithQuestionnaire)
                QmftTmp.F = ffactor * aantalVullingen * Questionnaire.GetFrequency(DataModel.Constant.TAC.freqOvervullen);
            else
                QmftTmp.F = ffactor * aantalVullingen * DataModel.Constant.TAC.freqOvervullen[1, 1]; // nominale waarde;

            QmftTmp.V = QmftTmp.T * Pompflow(Convert.ToSingle((data as DataModel.AfvulUnitData).Diametervuloperning.propertyStandardValue));
            
            QmftTmp.M = QmftTmp.V * QmftTmp.Stof.Dichtheid;

			rescQMFT.Add(QmftTmp);
			DataUtils.CalculationLog.LogMethodName("   Overvullen Resulting QMFT: ", QmftTmp);

			return hResult;
        }

        /////CRITERIUM-15 INCORRECT AANSLUITEN///////////////////
        public int IncorrectAansluiten(ref List<DataModel.QMFT> rescQMFT, DataModel.QMFT basisQMFT)
        {
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);

			int hResult = 0;
            DataModel.QMFT QmftTmp = basisQMFT.Copy();
            QmftTmp.scenarioID = ((int)DataModel.TScenarios.INCORRECTAANSLUITEN).ToString();
            if (Calculation.CalculationWithQuestionnaire)
                QmftTmp.F = ffactor * aantalVullingen * (Questionnaire.GetFrequency(DataModel.Constant.TAC.freqIncorrectAansluiten));
            else
                QmftTmp.F = ffactor * aantalVullingen * DataModel.Constant.TAC.freqIncorrectAansluiten[1, 1];  // nominale waarde;

            QmftTmp.V = QmftTmp.T * Pompflow(Convert.ToSingle((data as DataModel.AfvulUnitData).Diametervuloperning.propertyStandardValue));
            QmftTmp.M = QmftTmp.V * QmftTmp.Stof.Dichtheid;
            
			rescQMFT.Add(QmftTmp);
			DataUtils.CalculationLog.LogMethodName("   IncorrectAansluiten Resulting QMFT: ", QmftTmp);

			return hResult;
        }

        /////CRITERIUM-9 INSTANTAAN FALEN///////////////////
        public int InstantaanFalen(ref List<DataModel.QMFT> rescQMFT, DataModel.QMFT basisQMFT)
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);
            int hResult = 0;
            DataModel.QMFT QmftTmp = basisQMFT.Copy();
            QmftTmp.scenarioID = ((int)DataModel.TScenarios.INSTANTAANFALEN).ToString();
            if (Calculation.CalculationWithQuestionnaire)
				QmftTmp.F = ffactor * aantalVullingen * (Questionnaire.GetFrequency(DataModel.Constant.TAC.freqInstantaanFalen));
			else
				QmftTmp.F = ffactor * aantalVullingen * DataModel.Constant.TAC.freqInstantaanFalen[1, 1];  // nominale waarde;

			QmftTmp.T = DataModel.Constant.TIKleineVolumina;
            QmftTmp.V = QmftTmp.M / QmftTmp.Stof.Dichtheid;

			rescQMFT.Add(QmftTmp);
			DataUtils.CalculationLog.LogMethodName("   InstantaanFalen Resulting QMFT: ", QmftTmp);

			return hResult;
        }

        public override void UpdateStofCount()
        {
            DataModel.AfvulUnitData UnitData = data as DataModel.AfvulUnitData;
            if (UnitData != null)
            {
                // The stored text comes from GetStofCount, so the displayed count follows the
                // current stream table.
                UnitData.Stoffen.propertyValue = GetStofCount();
            }
        }
    }

	[Serializable]
	public class StagnantWaterNode : GrootMeerNode
	{
		/// <summary>
		/// The data object replaces whatever Initialize set up, and all of the node's ports are
		/// configured through PortsUtl after the icon size is set.
		/// </summary>
		public StagnantWaterNode()
		{
			Initialize(null, "MR_STAGNT", "", global::TorvoVo.Resources.GeneralForm.Node_StagnantWater, 1, 0);

			data = new DataModel.StagnantWaterData();
			data.naam.propertyValue = global::TorvoVo.Resources.GeneralForm.Node_StagnantWater;

			this.Icon.Size = Icon_Default_Size;
			PortsUtl.setAllPort(this.Ports);
		}

		//update tooltip-text according to selected unit
		public override void InitTooltipText()
		{
			ToolTipText = global::TorvoVo.Resources.GeneralForm.Node_TooltipFor + global::TorvoVo.Resources.GeneralForm.Node_StagnantWater;
		}
		
		/// <summary>
		/// The default factor is 300. For volume contamination it is 150·100000/(10000·diepte) =
		/// 1500/diepte, so a depth of 3 gives 500 and a depth of 2000 gives 0.75. The result is
		/// never below 1.
		/// </summary>
		public override double GetFactor(DataModel.EffectTypeEnum effectType)
		{
			Double factor = 300;

			if (effectType == DataModel.EffectTypeEnum.eiVolumeContaminatie)
			{
				factor = (150 * 100000) / (10000 * Convert.ToDouble((data as DataModel.StagnantWaterData).diepte.propertyStandardValue));
			}
			return (factor > 1) ? factor : 1;
		}
		/// <summary>
		/// Records the incoming M, F and T, then stores the area as length × width before the base
		/// calculation runs, so the overrides below read the current dimensions once this has run.
		/// </summary>
		public override int BerekenEffecten(DataModel.QMFT QMFTIn)
		{
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

			QMFTIn.RecordMFT();

            DataModel.StagnantWaterData UnitData = data as DataModel.StagnantWaterData;

			double lengte = Convert.ToDouble(UnitData.lengte.propertyStandardValue);
			double breedte = Convert.ToDouble(UnitData.breedte.propertyStandardValue);

			UnitData.oppervlakte.propertyValue = Convert.ToString(lengte * breedte);

			return base.BerekenEffecten(QMFTIn);
		}
		public override double Berekeneffectenzuurstof(DataModel.QMFT QMFTIn, double dx, double dy)
		{
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            DataModel.StagnantWaterData UnitData = data as DataModel.StagnantWaterData;

			double result;
            double diepte = Convert.ToDouble(UnitData.diepte.propertyStandardValue);
			double dispersieX = Convert.ToDouble(UnitData.dispersieX.propertyStandardValue);
			
            if ((dx == 0) || (dx == -1))
                dx = 1;  // bij M50 = 0 is de werkingsafstand oneindig dus effectafstand in eerste instantie gelijk aan lengte

            // Water volume is the stored area times the depth.
            double Volume = Convert.ToDouble(UnitData.oppervlakte.propertyStandardValue) * diepte;

            // Compares the oxygen the release consumes, mass × BZV, with the oxygen the water can
            // give up before reaching the lethal level. When demand is larger, the whole water
            // volume is the result and the base model is skipped.
            if (((QMFTIn.M * QMFTIn.Stof.BZV) > (Volume * (ModCascade.Bzv_conc_O2_verz - ModCascade.Bzv_conc_O2_lc50))))
			{
				DataUtils.CalculationLog.LogMethodName("M_TZV > Volume * ( O2_verzadiging - O2_lethaal): Result = Volume meer");

				result = Volume;
			}
			else
			{
				result = base.Berekeneffectenzuurstof(QMFTIn, dx, dy);
			}

			return result;
		}
		/// <summary>
		/// The shoreline limit is the perimeter 2·(lengte + breedte); a 100 by 50 lake gives 300,
		/// and the base result is never allowed above it.
		/// </summary>
		public override double BerekenOeverContaminatie(DataModel.QMFT QMFTIn)
		{
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

			double result;
            DataModel.StagnantWaterData UnitData = data as DataModel.StagnantWaterData;
            double lengte = Convert.ToDouble(UnitData.lengte.propertyStandardValue);
			double breedte = Convert.ToDouble(UnitData.breedte.propertyStandardValue);
            // if the result area is larger than the area of the unit (oppervlakte), the impact area is the area of the unit plus the shore line (twice the part of the circumference of the estimated elipsvormig impact area
            if (QMFTIn.A > Convert.ToDouble(UnitData.oppervlakte.propertyStandardValue))
                result = 2 * (lengte + breedte);
            else
                result = Math.Min(2 * (lengte + breedte), base.BerekenOeverContaminatie(QMFTIn));

			return result;
		}
		public override double BerekenToxVolumeContaminatie(DataModel.QMFT QMFTIn)
		{
			DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

			double result = 0;

            DataModel.StagnantWaterData UnitData = data as DataModel.StagnantWaterData;
            double diepte = Convert.ToDouble(UnitData.diepte.propertyStandardValue);
			double Volume;
            
            // Uses the area stored by BerekenEffecten times the depth.
            Volume = Convert.ToDouble(UnitData.oppervlakte.propertyStandardValue) * diepte;

            // M / LC50 is the volume the release could bring to the lethal concentration. Example:
            // 500 over an LC50 of 0.1 gives 5000, so in a 10000 m³ lake the base result is used
            // but capped at 10000.
            if ((QMFTIn.M / QMFTIn.Stof.LC50) > Volume)
			{
				//m3 contaminated = whole volume 
				result = Volume;
			}
			else
			{
				result = Math.Min(Volume, base.BerekenToxVolumeContaminatie(QMFTIn));
			}

			return result;
		}
    }
}

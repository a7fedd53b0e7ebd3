/*
 * Turns a batch reactor's recipe table into release scenarios for the risk calculation.
 * GetAllStofs reads the recipe sub-table, whose first row is a header carrying semicolon-separated
 * unit names in its extraInfo column, and converts each recipe and its substance table to standard
 * units in Recepten. BerekenBasisscenarios relies on Recepten already being filled. It sets the
 * base reaction time and reageertijdKW, then LogAndUpdateResult fills one shared QMFT per recipe
 * and passes it to the scenario methods. Continuous and instantaneous failure are always added,
 * and the heat-exchanger scenario only for recipes that use heat exchangers.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static TorvoVo.DataModel.UnitHelper;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node class for BatchReactor
    /// </summary>
    [Serializable]
    public class BatchReactorNode : ProdInstUnitNode
    {
        #region Properties

        /// <summary>
        /// Set to Constant.BPVC.mkwlt on each BerekenBasisscenarios call and read by
        /// LogAndUpdateResult when it adds the heat-exchanger scenario.
        /// </summary>
        private double reageertijdKW { get; set; }

        /// <summary>
        /// Get the BatchReactorData
        /// </summary>
        private BatchReactorData UnitData { get { return data as BatchReactorData; } }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BatchReactorNode() : base()
        {
            // Initialize runs before data is assigned, so the BatchReactorData created below
            // replaces whatever data the base set up.
            Initialize(null, "MR_BATCH", "", GeneralForm.Node_BatchReactor, 0, 0);

            data = new BatchReactorData();
            // The name must be set after data is created, because it lives on the new data object.
            data.naam.propertyValue = GeneralForm.Node_BatchReactor;

            this.Resizable = false;
            ((GoObject)this.Label).Editable = true;
            this.Icon.Size = Icon_Default_Size;
        }
        #endregion

        /// <summary>
        /// initializes the tooltip text
        /// </summary>
        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_BatchReactor;
        }
        /// <summary>
        /// Checks if all parameters are filled out correctly
        /// </summary>
        /// <returns>Filled correct true else false</returns>
        public override bool isAllFieldsFilledByUser()
        {
            var result = true;
            if (!base.isAllFieldsFilledByUser())
            {
                result = false;
            }
            // Row 0 is the unit header, so at least two rows are needed for one real recipe. The
            // base check is still run first, so both sets of errors get reported.
            if (UnitData.ReceptenSubData == null || UnitData.ReceptenSubData.Rows.Count < 2)
            {
                result = false;
                // The error key is "<unit name>:<recipe property name>", which both error lists
                // share.
                var property = $"{data.naam.propertyValue}:{UnitData.Recepten.propertyName}";
                Calculation.AddErrorInfo(property, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(property);
            }

            return result;
        }

        /// <summary>
        /// Gets all the recepts from the Datatable -> Userinput
        /// </summary>
        /// <param name="parent">The parent of the recipe</param>
        public override void GetAllStofs(string parent = null)
        {
            Recepten = new TRecept();
            TReceptbatch recept = null;
            Tstofregister reg = null;
            string[] extraInfo = null;
            // extract user input
            if (UnitData.ReceptenSubData.Rows.Count > 0)
            {
                // The four units in extraInfo apply, in order, to columns col02 to col05 of every
                // recipe row.
                extraInfo = UnitData.ReceptenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // first row will be header
            for (int i = 1; i < UnitData.ReceptenSubData.Rows.Count; i++)
            {
                recept = new TReceptbatch();
                reg = new Tstofregister();

                DataRow dr = UnitData.ReceptenSubData.Rows[i];
                // convert to Project based Standard
                recept.sr = reg;
                recept.Naam = dr["col01"].ToString();
                recept.aantalbatches = GetToStandardValue(Convert.ToDouble(dr["col02"].ToString()), extraInfo[0]);
                recept.reactietijd = GetToStandardValue(Convert.ToDouble(dr["col03"].ToString()), extraInfo[1]);
                recept.VullingsGraad = GetToStandardValue(Convert.ToDouble(dr["col04"].ToString()), extraInfo[2]);
                recept.Druk = GetToStandardValue(Convert.ToDouble(dr["col05"].ToString()), extraInfo[3]);
                // The yes/no columns count as true only when the cell text equals TJaNee.Ja's
                // name; any other text is false.
                recept.RunAwayReactie = dr["col06"].ToString() == TJaNee.Ja.ToString();
                recept.WarmteWisselaarsGebruikt = dr["col07"].ToString() == TJaNee.Ja.ToString();

                // StofNo links the recipe row to its own substance table inside StofRegisters.
                DataTable dt = ReactorUtils.GetStofTableByNo(dr["StofNo"].ToString(), UnitData.StofRegisters);
                GetStofFromTable(recept.sr, dt);
                Recepten.Add(recept);
            }
        }
        /// <summary>
        /// Gets the Stoffen from the datatable
        /// </summary>
        /// <param name="reg">the register to add the Stoffen to</param>
        /// <param name="dt">datatable with the stoffen</param>

        public void GetStofFromTable(Tstofregister reg, DataTable dt)
        {
            TStofstRoomData stofStroom = null;
            Components component = null;
            string[] extraInfo = null;
            // extract user input
            if (dt.Rows.Count > 0)
            {
                // Same header convention as the recipe table: extraInfo[0] is the unit of col02
                // and extraInfo[1] the unit of col03.
                extraInfo = dt.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // first row will be header
            for (int i = 1; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                stofStroom = new TStofstRoomData();
                stofStroom.stof = new TStof();

                stofStroom.Opslag = GetToStandardValue(Convert.ToDouble(dr["col02"].ToString()), extraInfo[0]);
                stofStroom.tijdfractie = GetToStandardValue(Convert.ToDouble(dr["col03"].ToString()), extraInfo[1]);
                // A null parent is passed here, whereas the storage tank passes its risk unit id.
                component = FindComponent(dr["col01"].ToString(), null);
                APUNode.BindStofFromDB(stofStroom.stof, component);

                reg.Add(stofStroom);
            }
        }

        /// <summary>
        /// Specifice Calculate for uitstroom scenario
        /// </summary>
        /// <param name="RescQMFT">resulting QMFT</param>
        /// <param name="BasisQMFT">input QMFT</param>
        /// <returns>result</returns>
        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            int result = 0;
            string postfix = " (B.Reactor: " + data.naam.propertyValue + ")";
            // The copy keeps the caller's base QMFT unchanged while this shared object is mutated
            // for every recipe.
            var qmft = BasisQMFT.Copy();

            qmft.installationID = data.Id;
            // calculate some values first to compair on the end to the theoratical valur
            var ReactionTime = ReactorUtils.GetReageertijd(UnitData);
            // Stored in the field so LogAndUpdateResult can pass it to WarmteWisselaar without an
            // extra parameter.
            reageertijdKW = Constant.BPVC.mkwlt;
            // initialize the reply variable
            qmft.T = ReactionTime;
            if (fUsedStoffen == null)
            {
                fUsedStoffen = new List<TStof>();
            }
            var reactorVolume = UnitData.Volume.ToDouble();
            // Runs before any recipe is processed, so the volume check covers all recipes before
            // water is added per recipe.
            ReactorUtils.ValidateVolumeForAllRecipes(UnitData, UnitData.StofRegisters);

            for (int i = 0; i < Recepten.Count; i++)
            {
                // The returned list is the same one that was passed in. Each recipe's scenarios
                // are appended to it, and result keeps the last scenario method's return value.
                RescQMFT = LogAndUpdateResult(RescQMFT, out result, i, out var recept, qmft, postfix, reactorVolume);
            }

            return result;
        }

        private List<QMFT> LogAndUpdateResult(List<QMFT> RescQMFT, out int result, int i, out TReceptbatch recept, QMFT QmftTmp, string s, double reactorVolume)
        {
            recept = Recepten[i] as TReceptbatch;
            LogRecipeData(i, recept, reactorVolume);
            // Called before the totals are read, so M and V below include any water added to reach
            // the permitted fill degree.
            ReactorUtils.AddWaterToReachVergundeVullingsgraad(recept, reactorVolume);

            // Update the qmft with the correct total mass, total volume values of the recepts
            QmftTmp.Stof = recept.sr.Voorbeeldstof;
            // The name combines the 1-based recipe number, the recipe name and the reactor
            // postfix, e.g. "Receptnr 2: Mix (B.Reactor: R1)".
            QmftTmp.Stof.Naam = "Receptnr " + (i + 1).ToString() + ": " + recept.Naam + s;
            QmftTmp.ss.stof.Naam = QmftTmp.Stof.Naam;
            QmftTmp.ss.stof.ComponentName = QmftTmp.Stof.Naam;
            fUsedStoffen.Add(QmftTmp.Stof);
            QmftTmp.M = recept.sr.TotaalMassa;
            QmftTmp.V = recept.sr.TotaalVolume;
            // F is the fraction of a year spent reacting. For example, 200 batches of 3600 s give
            // 720000 / 31557600 ≈ 0.0228.
            QmftTmp.F = (recept.aantalbatches * recept.reactietijd) / 3.15576E+07; //seconds in year unit conversion

            LogQMFT(recept, QmftTmp);

            // add all the scenarios
            result = ContinuFalen(recept, ref RescQMFT, QmftTmp);
            result = InstantaanFalen(recept, ref RescQMFT, QmftTmp);
            if (recept.WarmteWisselaarsGebruikt)
            {
                // The heat-exchanger scenario gets the reactor diameter and the reaction time
                // stored from Constant.BPVC.mkwlt.
                result = WarmteWisselaar(ref RescQMFT, QmftTmp, UnitData.Diameter.ToDouble(), reageertijdKW);
            }

            return RescQMFT;
        }

        private void LogRecipeData(int i, TReceptbatch recept, double reactorVolume)
        {
            CalculationLog.Add("######################################################");
            CalculationLog.Add("BATCH REACTOR: " + data.naam.propertyValue);
            CalculationLog.Add($"Recept {i + 1}: {recept.Naam}");
            CalculationLog.Add("######################################################");
            CalculationLog.Add($"Reactor volume: {reactorVolume} m³");
            CalculationLog.Add($"Vullingsgraad: {recept.VullingsGraad}");
            CalculationLog.Add($"Effectief volume (reactor * vullingsgraad): {reactorVolume * recept.VullingsGraad} m³");
            CalculationLog.Add($"Aantal batches: {recept.aantalbatches}");
            CalculationLog.Add($"Reactietijd: {recept.reactietijd} s");
        }
        private static void LogQMFT(TReceptbatch recept, QMFT QmftTmp)
        {
            CalculationLog.Add($"--- QMFT waarden voor recept ---");
            CalculationLog.Add($"M (Totale massa): {QmftTmp.M} kg");
            CalculationLog.Add($"V (Totaal volume): {QmftTmp.V} m³");
            CalculationLog.Add($"F (Frequentie): {QmftTmp.F} (= {recept.aantalbatches} * {recept.reactietijd} / {3.15576E+07})");
            CalculationLog.Add($"T (Reageertijd): {QmftTmp.T} s");
        }


        /// <summary>
        /// Calculates the continue falen scenario
        /// </summary>
        /// <param name="recept">current recept</param>
        /// <param name="rescQMFT">result QMFT</param>
        /// <param name="basisQMFT">input QMFT</param>
        /// <returns>0</returns>
        public int ContinuFalen(TReceptbatch recept, ref List<QMFT> rescQMFT, QMFT basisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);

            int result = 0;
            var qmft = basisQMFT.Copy();
            // Scenario id 2 marks continuous failure, as in the storage tank node.
            qmft.scenarioID = 2.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                // With the questionnaire, the whole frequency matrix is passed to it; without it,
                // only element [1,1] is used.
                qmft.F = qmft.F * Questionnaire.GetFrequency(Constant.BPVC.freqContinuFalen);
            }
            else
            {
                qmft.F = qmft.F * Constant.BPVC.freqContinuFalen[1, 1];
            }

            // Reactor time value is reused to recalculate to concrete scenario reactor time
            var reactortime = qmft.T;
            var volume = UnitData.Volume.ToDouble();
            var reactorHeight = UnitData.Hoogte.ToDouble();
            var gatGrootte = Constant.BPVC.gatGrootte;

            //we assume the reactor is half filled
            qmft.V = Math.Min(0.5 * volume * recept.VullingsGraad, APUNode.GeleBoekUitgestroomdeMassa(volume / reactorHeight, reactorHeight * recept.VullingsGraad / 2.0, gatGrootte, recept.Druk, qmft.Stof.Dichtheid, ref reactortime) / qmft.Stof.Dichtheid);
            qmft.T = reactortime;

            // Mass is taken from the capped volume, so M and V stay consistent.
            qmft.M = qmft.V * qmft.Stof.Dichtheid;
            rescQMFT.Add(qmft);
            CalculationLog.LogMethodName("   ContinuFalen Resulting QMFT: ", qmft);
            return result;
        }

        /// <summary>
        /// Calculates the instantaan falen scenario
        /// </summary>
        /// <param name="recept">current recept</param>
        /// <param name="rescQMFT">result QMFT</param>
        /// <param name="basisQMFT">input QMFT</param>
        /// <returns>result = 0</returns>
        public int InstantaanFalen(TReceptbatch recept, ref List<QMFT> rescQMFT, QMFT basisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, basisQMFT);

            int result = 0;
            var qmft = basisQMFT.Copy();
            // Scenario id 3 marks instantaneous failure.
            qmft.scenarioID = 3.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                qmft.F = qmft.F * Questionnaire.GetFrequency(Constant.BPVC.freqInstantaanFalen);
            }
            else
            {
                qmft.F = qmft.F * Constant.BPVC.freqInstantaanFalen[1, 1];
            }


            var volume = UnitData.Volume.ToDouble();
            // Unlike continuous failure, the duration is the fixed large-volume constant and does
            // not come from an outflow calculation.
            qmft.T = Constant.TIGroteVolumina;
            // The entire filled contents are released, e.g. 10 m³ at fill 0.8 gives 8 m³.
            qmft.V = volume * recept.VullingsGraad;
            qmft.M = volume * recept.VullingsGraad * qmft.Stof.Dichtheid;
            rescQMFT.Add(qmft);

            CalculationLog.LogMethodName("   InstantaanFalen Resulting QMFT: ", qmft);
            return result;
        }

        /// <summary>
        /// Updates the QBBV count in "Reactor old view"
        /// </summary>
        public override void UpdateReceptenCount()
        {
            // The header row is subtracted, so a table with a header and three recipes shows
            // "Recepten: 3".
            UnitData.Recepten.propertyValue = $"Recepten: {UnitData.ReceptenSubData.Rows.Count - 1}";
        }
    }
}

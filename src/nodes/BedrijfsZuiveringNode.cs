/*
 * Models a company wastewater treatment node in the diagram: it takes an incoming spill (a QMFT),
 * decides whether the plant fails and passes a resulting QMFT to the next attached unit.
 * BerekenOntwikkelingen reads the plant settings from the node's BedrijfsZuiveringData. It first
 * checks bacterial inhibition through conc_a or conc_c, then BZV overload, and appends a remark
 * for each check it runs. Either way it builds the outgoing QMFT with calculateResultingQMFT,
 * which branches on whether the substance dissolves, floats or sinks. For dissolved substances it
 * mixes a contaminant and an influent substance through calculateResultingMixture, and every
 * substance created on that path is added to the shared fUsedStoffen list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.Database;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using ResourcesData = TorvoVo.Resources.GeneralForm;

namespace TorvoVo.nodes
{
    [Serializable()]
    public class BedrijfsZuiveringNode : PutNode
    {
        /// <summary>
        /// Sets up graphics and ports before any calculation: port 0 becomes the black default port
        /// and port 1 a buffer port. data starts as a new BedrijfsZuiveringData whose name comes
        /// from the resources and is used as the log label in every calculation method.
        /// </summary>
        public BedrijfsZuiveringNode()
        {
            this.Clear();
            Initialize(null, "MR_BWZI", "", "Bedrijfs Zuivering", 1, 1);
            data = new BedrijfsZuiveringData();
            data.naam.propertyValue = ResourcesData.Node_BWZI;
            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;
            GoGeneralNodePort fromPort = (GoGeneralNodePort)this.Ports.ElementAt<IGoPort>(0);
            fromPort.BrushColor = Color.Black;
            PortsUtl.setDefaultPort(fromPort);
            PortsUtl.setBufferenPort((GoGeneralNodePort)this.Ports.ElementAt<IGoPort>(1), true);
            PortsIndex[1] = 0; //Omdat er alleen een buffer in kan, hoeft er geen keuze tussen buffers te worden gemaakt
            SetPortSN(false, true, false);
        }

        public override void InitTooltipText()
        {
            ToolTipText = ResourcesData.Node_TooltipFor + ResourcesData.Node_BWZI_ToolTip;
        }

        /// <summary>
        /// Concentration for a high-load plant: spilled mass divided by the volume flowing through
        /// during the spill, debiet times tloz. The added 1E-3 keeps the denominator above zero
        /// when flow or time is zero; e.g. m = 100, debiet = 0.5, tloz = 200 gives 100 / 100.001,
        /// just under 1. The value is computed twice, once for the log and once for the return.
        /// </summary>
        public double conc_a(double m, double tloz)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            double fdebiet = System.Convert.ToDouble((data as BedrijfsZuiveringData).debiet.propertyStandardValue);
            CalculationLog.LogMethodName("BWZI: conc_a: concentration of the spilled chemical is m / (fdebiet * tloz + (1E-3)) = " + (m / (fdebiet * tloz + (1E-3))).ToString());
            return m / (fdebiet * tloz + (1E-3));
        }

        /// <summary>
        /// Concentration for a low-load plant: spilled mass spread over the plant volume only,
        /// without flow; e.g. m = 50 and volume = 200 give 0.25. A volume of 0 gives infinity under
        /// double division, which then exceeds any finite IC50Bact.
        /// </summary>
        public double conc_c(double m)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            double fVolume = System.Convert.ToDouble((data as BedrijfsZuiveringData).volume.propertyStandardValue);
            CalculationLog.LogMethodName("BWZI: conc_c: concentration of the spilled chemical is m / volume = " + (m / fVolume).ToString());
            return m / fVolume;
        }

        /// <summary>
        /// Returns a TCalcResult as int: CalcNotSupported when nothing is attached downstream or
        /// the path can't be extended, WorkingScenario after a run without failure or when a guard
        /// on F, V, M or T stops it. The downstream unit's own result is not returned.
        /// </summary>
        public override int BerekenOntwikkelingen(DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            //Log berekening en koppel QMFT op node
            QMFTIn.RecordMFT();
            int i;
            double Zact = 0d;

            double f1 = 0d;

            double conc_rwzi = 0d;
            double bzv_lim = 0d;

            //temporary variables for resulting QMFT
            DataModel.QMFT fQMFTwrk; //wrk resulting QMFT
            DataModel.TStof fStofmengsel; // wrk resulting Mixture Component
            DataModel.TStof fStof1; // wrk resulting Effluent Component

            // Starts as CalcNotSupported; only the no-failure branch and the two guards change it,
            // so the failure branch returns this value.
            i = (int)DataModel.TCalcResult.CalcNotSupported;

            BedrijfsZuiveringData data1 = data as DataModel.BedrijfsZuiveringData;

            // The type is compared as a string against TTypeZuivering names; a value matching
            // neither name leaves conc_rwzi and bzv_lim at 0 below.
            String s_typeZuivering = data1.typeZuivering.propertyStandardValue;
            double fdebiet = System.Convert.ToDouble(data1.debiet.propertyStandardValue);
            double fVolume = System.Convert.ToDouble(data1.volume.propertyStandardValue);
            double InfluentBZV = System.Convert.ToDouble(data1.influentBZV.propertyStandardValue);
            double ontwerpbelasting = System.Convert.ToDouble(data1.ontwerpbelasting.propertyStandardValue);

            double tref = 8 * Constant.secondsperhour; //seconds in 8 hours 28800s

            CalculationLog.LogMethodName(string.Format("BWZI: calculating with tRef = {0};", tref));

            // A spill with zero or negative F, V, M or T returns WorkingScenario at once, without
            // remarks and without sending anything downstream.
            if ((QMFTIn.F <= 0d) || (QMFTIn.V <= 0d) || (QMFTIn.M <= 0d) || (QMFTIn.T <= 0d))
            {
                i = (int)DataModel.TCalcResult.WorkingScenario;
                return i;
            }

            #region check for inhibitioon
            // initialise inhibition or failure situation for BWZI and write to MFT but only if next unit is attached
            bool mfailurefound = false;
            // Looked up before any check, so a node with nothing attached returns early and writes
            // no remark onto the incoming QMFT.
            Object nextUnit = this.GetNextAttachedUnit(1);
            if (nextUnit == null)
            {
                return i;
            }

            if (QMFTIn.Stof.IsBactrel)
            {
                if (s_typeZuivering == TTypeZuivering.AeroobLaagbelast.ToString())
                { // Aerobe laagbelaste zuivering
                    conc_rwzi = conc_c(QMFTIn.M);
                }
                else if (s_typeZuivering == TTypeZuivering.AeroobHoogbelast.ToString())
                { // Aerobe Hoogbelaste zuivering
                    conc_rwzi = conc_a(QMFTIn.M, QMFTIn.T);
                }
                CalculationLog.LogMethodName(string.Format("BWZI: Crwzi = {0}; IC50Bact = {1}", conc_rwzi, QMFTIn.Stof.IC50Bact));
                // With an unknown treatment type conc_rwzi stays 0, so this only fails if IC50Bact
                // is negative.
                mfailurefound = conc_rwzi > QMFTIn.Stof.IC50Bact; //reject if concentration is greater than Inhibition Concentration
                if (mfailurefound) //vastleggen dat BWZI faalt op nitrificatieremming (activated sludge)
                {
                    // Remarks are appended with a '| ' separator, so the QMFT collects one entry
                    // per check it passed through.
                    QMFTIn.Remark = QMFTIn.Remark + "BWZI faalt op nitrificatieremming| ";
                    CalculationLog.LogMethodName("BWZI faalt op nitrificatieremming| ");
                }
                else
                {
                    QMFTIn.Remark = QMFTIn.Remark + "BWZI faalt NIET op nitrificatieremming| ";
                    CalculationLog.LogMethodName("BWZI faalt NIET op nitrificatieremming| ");
                }
            }

            //berekening voor stoffen waar Stof.IsBZVrel op true staat
            if (!mfailurefound && QMFTIn.Stof.IsBZVrel && (QMFTIn.Stof.oploskenmerk != TOplosKenmerk.okDrijver))
            {
                // Reached only when no inhibition failure was found, the substance is BZV-relevant
                // and it is not a floater; otherwise the overload check is skipped and
                // mfailurefound keeps its value. ndag feeds only the per-spill log line.
                double ndag = QMFTIn.T / Constant.secondsperday; //(s->dag)
                CalculationLog.LogMethodName(string.Format("BWZI: ndag = {0};", ndag));

                //BZV-beladingscontrole
                double Zloz = QMFTIn.M * QMFTIn.Stof.BZV;
                // Zact below scales this per-second influent load to the fixed 8-hour tref rather
                // than the spill duration, so the spill's length does not change Zact; e.g.
                // fdebiet 0.01 and InfluentBZV 0.5 give 0.005 per second and, with tref 28800 s,
                // Zact = 144.
                double Zact_per_ts = fdebiet * InfluentBZV;
                CalculationLog.LogMethodName("BWZI: totale tijd lozing = " + QMFTIn.T.ToString() + " [s]");
                CalculationLog.LogMethodName("BWZI: totale belasting lozing = " + (QMFTIn.M * QMFTIn.Stof.BZV).ToString() + " [kg]");
                CalculationLog.LogMethodName(string.Format("BWZI: Zact_per_second actual load per second = {0} [kg.s-1];", Zact_per_ts));
                CalculationLog.LogMethodName(string.Format("BWZI: Zact_per_day actual load per day = {0} [kg.d-1];", Zact_per_ts * 24 * 3600));
                CalculationLog.LogMethodName(string.Format("BWZI: Zact_per_spill actual load per spill = {0} [kg.d-1];", Zact_per_ts * 24 * 3600 * ndag));
                Zact = (fdebiet * tref * InfluentBZV);

                CalculationLog.LogMethodName(string.Format("BWZI: Zloz = {0} [d]; Zact = {1} [d]; Ztot = {2} [d]", Zloz, Zact, Zloz + Zact));
                CalculationLog.LogMethodName(string.Format("BWZI: BZV Ontwerpbelasting = {0}", ontwerpbelasting));
                //Vergelijk met BZV_lim afhankelijk van typeZuivering 
                if (s_typeZuivering == TTypeZuivering.AeroobLaagbelast.ToString())
                {
                    // The limit is one day's design load scaled by rwzi_laag; the hoog branch uses
                    // rwzi_hoog the same way.
                    bzv_lim = Constant.secondsperday * ontwerpbelasting * rwzi_laag;
                    CalculationLog.LogMethodName(string.Format("BWZI: AeroobLaagbelast: bzv_lim = tref * fBZV_Ontwerp * rwzi_laag ({1}) = {0};", bzv_lim, rwzi_laag));
                }
                else if (s_typeZuivering == TTypeZuivering.AeroobHoogbelast.ToString())
                {
                    bzv_lim = Constant.secondsperday * ontwerpbelasting * rwzi_hoog;
                    CalculationLog.LogMethodName(string.Format("BWZI: AeroobHoogbelast: bzv_lim = tref * fBZV_Ontwerp * rwzi_hoog ({1}) = {0};", bzv_lim, rwzi_hoog));
                }
                CalculationLog.LogMethodName(string.Format("BWZI: bzv_lim = {0}; Ztot = {1}", bzv_lim, Zloz + Zact));

                //vergelijk totale belasting met bzv_lim
                mfailurefound = (Zloz + Zact) > bzv_lim;
                // Ztot above the limit counts as overload; if the treatment type matched neither
                // branch, bzv_lim stays 0 and any positive total load fails.
                if (mfailurefound)
                {
                    QMFTIn.Remark = QMFTIn.Remark + "BWZI faalt op overbelasting| ";
                    CalculationLog.LogMethodName("BWZI faalt op overbelasting| ");
                }
                else
                {
                    QMFTIn.Remark = QMFTIn.Remark + "BWZI faalt NIET op overbelasting| ";
                    CalculationLog.LogMethodName("BWZI faalt NIET op overbelasting| ");
                }
            }
            #endregion

            // Both branches build the outgoing QMFT the same way; this one also checks the
            // result's F, V, M and T, so e.g. a sinker fully held in the plant (V and M set to 0)
            // stops here with WorkingScenario and reaches no further unit.
            if (!mfailurefound)
            {
                CalculationLog.LogMethodName("BWZI: No inhibition or failure. Resulting concentration must be calculated.");

                i = (int)DataModel.TCalcResult.WorkingScenario;
                //eerst inhoud en stof berekenen
                conc_rwzi = calculateResultingQMFT(QMFTIn, f1, 1000, fdebiet, fVolume, InfluentBZV, out fQMFTwrk, out fStofmengsel, out fStof1);
                //--- guardclauses voor berekening met resulterende (stof)eigenschappen ---
                if ((fQMFTwrk.F <= 0d) || (fQMFTwrk.V <= 0d) || (fQMFTwrk.M <= 0d) || (fQMFTwrk.T <= 0d))
                {
                    i = (int)DataModel.TCalcResult.WorkingScenario;
                    return i;
                }
                //--- Connected node moet nog verantwoordelijk blijven om zelf het pad bij te werken --- 
                if (fQMFTwrk.AppendPathSuccess(1, (nextUnit as APUNode).data.Id) == false)
                { //Stel nieuwe route/pad voor QMFT vast
                    return (int)DataModel.TCalcResult.CalcNotSupported;
                }
                // Only ProteusUnitNode and WaterSystemUnitNode successors receive the QMFT; any
                // other type is skipped while this method still returns its code.
                if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(ProteusUnitNode)))
                {
                    ((ProteusUnitNode)nextUnit).BerekenOntwikkelingen(fQMFTwrk);
                }
                else if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(WaterSystemUnitNode)))
                {
                    (nextUnit as WaterSystemUnitNode).BerekenEffecten(fQMFTwrk);
                }
                return i;
            }
            else if (mfailurefound) //vastleggen=BWZI faalt op nitrificatieremming of overbelasting
            {
                // The failed plant still passes on a QMFT, built the same way but without the F,
                // V, M, T guard, so even an empty result is forwarded; i is not updated in this
                // branch.
                CalculationLog.LogMethodName("BWZI: failure. Resulting concentration must be calculated.");
                conc_rwzi = calculateResultingQMFT(QMFTIn, f1, 1000, fdebiet, fVolume, InfluentBZV, out fQMFTwrk, out fStofmengsel, out fStof1);
                //--- Connected node moet nog verantwoordelijk blijven om zelf het pad bij te werken --- 
                if (fQMFTwrk.AppendPathSuccess(1, (nextUnit as APUNode).data.Id) == false)
                { //Stel nieuwe route/pad voor QMFT vast
                    return (int)DataModel.TCalcResult.CalcNotSupported;
                }
                if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(ProteusUnitNode)))
                {
                    ((ProteusUnitNode)nextUnit).BerekenOntwikkelingen(fQMFTwrk);
                }
                else if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(WaterSystemUnitNode)))
                {
                    (nextUnit as WaterSystemUnitNode).BerekenEffecten(fQMFTwrk);
                }
                return i;
            }
            return i;
        }

        /// <summary>
        /// Builds the outgoing QMFT as a copy of QMFTIn with T set to reag_tijd, then changes V, M
        /// and Stof according to the substance's oploskenmerk. Returns f1, the spill's mass
        /// fraction in the mixture, computed only for dissolving substances; the other branches
        /// return the f1 passed in, 0 from both callers.
        /// </summary>
        private double calculateResultingQMFT(DataModel.QMFT QMFTIn, double f1, int ro_water, double fdebiet, double fVolume, double InfluentBZV,
            out DataModel.QMFT QMFTwrk, out DataModel.TStof Stofmengsel, out DataModel.TStof Stof1)
        {
            // Created on demand because the mixture helpers below add each new substance to this
            // list.
            this.fUsedStoffen = this.fUsedStoffen ?? new List<DataModel.TStof>();

            QMFTwrk = QMFTIn.Copy(); //wrk resulting QMFT
            QMFTwrk.Remark = QMFTwrk.Remark + "BWZI: Oorspronkelijk M lozing = " + QMFTIn.M.ToString("F0") + "|";

            //duurlozing volgens handleiding modelparameters
            double qloz = QMFTIn.V;
            CalculationLog.LogMethodName("BWZI: Total volume of spill is: " + qloz.ToString());

            // Outflow duration is fixed to the reaction time regardless of the spill's own T;
            // influentVol below depends on it.
            QMFTwrk.T = reag_tijd;
            CalculationLog.LogMethodName($"BWZI: reaction time = {reag_tijd};");
            CalculationLog.LogMethodName("BWZI: Maximale uitstroomduur, worst case is reaction time: " + QMFTwrk.T.ToString());

            //hoeveelheid water te behandelen tijdens uitstroomduur (reaction time), fdebiet*QMFTwrk.T
            double influentVol = fdebiet * QMFTwrk.T;
            CalculationLog.LogMethodName("BWZI: Total volume of influent is: " + influentVol.ToString());

            if (QMFTIn.Stof.oploskenmerk == DataModel.TOplosKenmerk.okOplosser)
            {
                QMFTwrk.V = qloz + influentVol;
                CalculationLog.LogMethodName("BWZI: Total volume of influent plus spill is: " + QMFTwrk.V.ToString());
                // Mass fraction of the spill against the water the plant volume holds, weighted by
                // volume / (volume + spill volume); e.g. M = 1000, volume = 100, V = 100, ro_water
                // = 1000 give 1000 / (1000 + 0.5 * 100 * 1000) = 1000 / 51000, about 0.02.
                f1 = QMFTIn.M / (QMFTIn.M + (( fVolume / (fVolume + QMFTIn.V)) * fVolume * ro_water));
                CalculationLog.LogMethodName("BWZI: Volgens handleiding Fractie lozing: " + f1.ToString());
                // System residence time is only logged; no result uses it. QMFTIn.T is positive
                // here because the caller returns earlier otherwise.
                var tsysvh = fVolume / (fdebiet + (QMFTIn.V / QMFTIn.T));
                CalculationLog.LogMethodName("BWZI: tsys volgens handleiding: " + tsysvh.ToString());

                calculateResultingMixture(QMFTIn, f1, ro_water, InfluentBZV, out Stofmengsel, out Stof1);
                // The mixture replaces the substance on the copy, and the out Stof1 is then
                // pointed at the same object.
                QMFTwrk.Stof = Stofmengsel; // hier wordt ook direct het resulterende component op de qmft gezet
                Stof1 = QMFTwrk.Stof;

                // Outgoing mass is the spill plus the mass of influent treated during the reaction
                // time, influentVol times ro_water.
                QMFTwrk.M = QMFTIn.M + (influentVol * ro_water);

                CalculationLog.LogMethodName("BWZI: resulting Component (Stof) characteristics: " + Stofmengsel.ToString());
                CalculationLog.LogMethodName("BWZI: Resulting QMFT from BWZI: ", QMFTwrk);
            }
            else if (QMFTIn.Stof.oploskenmerk == DataModel.TOplosKenmerk.okDrijver) //Stof.oploskenmerk == okDrijver, lichter dan water
            {
                // A floater passes through with its own substance, mass and volume; only T was
                // changed above.
                Stofmengsel = QMFTwrk.Stof;
                Stof1 = QMFTwrk.Stof;

                CalculationLog.LogMethodName("BWZI: Resulting component is Drijver (floater): " + QMFTwrk.Stof.ToString());
                CalculationLog.LogMethodName("BWZI: Resulting Component is the actual spill component maximised to reactiontime BWZI");
                CalculationLog.LogMethodName("BWZI: Resulting QMFT from BWZI: ", QMFTwrk);
                checkIf_BWZI_FailsDueToSiltPollution(fVolume, QMFTwrk);
            }
            else if (QMFTIn.Stof.oploskenmerk == DataModel.TOplosKenmerk.okZinker) //oploskenmerk == okZinker, zwaarder dan water
            {
                Stofmengsel = QMFTwrk.Stof;
                Stof1 = QMFTwrk.Stof;

                CalculationLog.LogMethodName("BWZI: Resulting component is Zinker (Sinker): " + QMFTwrk.Stof.ToString());
                CalculationLog.LogMethodName("BWZI: Resulting Component is the actual spill component minus volume BWZI = "
                    + qloz.ToString() + " - " + fVolume.ToString() + " = .... ");
                // Only the part of a sinking spill larger than the plant volume leaves it; e.g. V
                // = 150 and volume = 100 leave 50, and with density 1200 M becomes 60000.
                QMFTwrk.V = qloz - fVolume;
                QMFTwrk.M = QMFTwrk.V * QMFTwrk.Stof.Dichtheid;
                CalculationLog.Add("BWZI: Resulting Component is the actual spill component minus volume BWZI = {0}", QMFTwrk.V);
                if (QMFTwrk.V <= 0)
                {  //spill fits in the BWZI, so V and M are set to 0 in the QMFT
                    QMFTwrk.V = 0;
                    QMFTwrk.M = 0;
                    CalculationLog.LogMethodName("BWZI: Sinker, and volume spill fits in BWZI, so M and V of QMFT are set to 0.");
                }
                // Runs after the clamp, so a fully held sinker has M = 0 and only triggers the
                // remark when the volume is 0 or less.
                checkIf_BWZI_FailsDueToSiltPollution(fVolume, QMFTwrk);
                CalculationLog.LogMethodName("BWZI: Resulting QMFT from BWZI: ", QMFTwrk);
            }
            else
            {
                // Any other kenmerk passes the copied substance through unchanged and only logs an
                // error.
                Stofmengsel = QMFTwrk.Stof;
                Stof1 = QMFTwrk.Stof;

                recordUnknownOploskenmerk(QMFTwrk);
            }
            return f1;
        }

        /// <summary>
        /// Only appends a remark when M reaches fVolume; it changes no numbers and the caller
        /// carries on the same way.
        /// </summary>
        private static void checkIf_BWZI_FailsDueToSiltPollution(double fVolume, DataModel.QMFT QMFTwrk)
        { //BWZI faalt op slib verontreiniging
            if (QMFTwrk.M >= fVolume)
            {
                QMFTwrk.Remark = QMFTwrk.Remark + "BWZI faalt op slib verontreiniging|";
                CalculationLog.LogMethodName("QMFT.M >= fVolume: BWZI faalt op slib verontreiniging|");
            }
        }

        /// <summary>
        /// Logging only: it names which unsupported kenmerk was found and leaves the QMFT
        /// unchanged.
        /// </summary>
        private static void recordUnknownOploskenmerk(DataModel.QMFT QMFTwrk)
        {
            CalculationLog.LogMethodName("BWZI: ERROR: resulting component is not Oplosser, Zinker or Drijver. ");
            if (QMFTwrk.Stof.oploskenmerk == DataModel.TOplosKenmerk.okOnbekend)
            {
                CalculationLog.LogMethodName("BWZI: ERROR: oploskenmerk is okOnbekend: " + QMFTwrk.Stof.ToString());
            }
            else if (QMFTwrk.Stof.oploskenmerk == DataModel.TOplosKenmerk.okGas)
            {
                CalculationLog.LogMethodName("BWZI: ERROR: oploskenmerk is okGas: " + QMFTwrk.Stof.ToString());
            }
            else
            {
                CalculationLog.LogMethodName("BWZI: ERROR: oploskenmerk is ongedefinieerd!: " + QMFTwrk.Stof.ToString());
            }
        }

        /// <summary>
        /// Mixes two component sets by weight: the spilled substance as contaminant with weight f1
        /// and a water-like influent with weight 1 - f1, then writes the mixture's values into the
        /// new Stofmengsel. ProteusUnitNode's binding helpers convert between TStof and
        /// Database.Components on the way in and out.
        /// </summary>
        private void calculateResultingMixture(DataModel.QMFT QMFTIn, double f1, int ro_water, double InfluentBZV, out DataModel.TStof Stofmengsel, out DataModel.TStof Stof1)
        {
            double[] ai = new double[2];
            Database.Components[] mix_Components = new Database.Components[2];

            //Eerst resulterende effluent stof samen stellen
            Stofmengsel = new DataModel.TStof();
            Stofmengsel.Kenmerk = DataModel.TAlgKenmerk.akCalc;
            fUsedStoffen.Add(Stofmengsel);
            // The new substance is already in the list, so the number is one above the count that
            // includes it; an empty list gives 2.
            Stofmengsel.Naam = "Effluent gefaalde BWZI " + System.Convert.ToString(fUsedStoffen.Count + 1);
            Stof1 = initializeContaminantStof(QMFTIn);
            //---
            Database.Components commListCont = new Database.Components();
            ProteusUnitNode.BindValueFromStofToComponent(Stof1, commListCont);
            mix_Components[0] = commListCont;
            ai[0] = f1;
            //---

            Stof1 = initializeInfluentStof(QMFTIn, Stof1, ro_water, InfluentBZV);
            //---

            commListCont = new Database.Components();
            // Stof1 now holds the influent substance, so the out Stof1 ends as the influent, not
            // the contaminant.
            ProteusUnitNode.BindValueFromStofToComponent(Stof1, commListCont);
            mix_Components[1] = commListCont;
            // The weights add up to 1; f1 = 0.02 gives the influent 0.98.
            ai[1] = 1 - f1;
            //---

            Database.Components mixCommList = ManageComponentHelper.CalculateMixture(mix_Components, ai);
            ProteusUnitNode.CheckMixingResult(mixCommList);
            //---

            ProteusUnitNode.BindValueFromComponentToStof(mixCommList, Stofmengsel);

        }

        /// <summary>
        /// Copies the spilled substance and then overrides density, vapour pressure and solubility,
        /// so the contaminant enters the mixture with these fixed values instead of its own.
        /// </summary>
        private DataModel.TStof initializeContaminantStof(DataModel.QMFT QMFTIn)
        {
            DataModel.TStof Stof1 = new DataModel.TStof();
            Stof1.Kenmerk = DataModel.TAlgKenmerk.akCalc;
            fUsedStoffen.Add(Stof1);
            Stof1.CopyFrom(QMFTIn.Stof);
            Stof1.Naam = data.naam.propertyValue + " Contaminant: " + QMFTIn.Stof.Naam;
            Stof1.Dampdruk = 1;
            Stof1.Dichtheid = Constant.ro_water; //densty vgl water
            Stof1.Oplosbaarheid = 1000;
            return Stof1;
        }

        /// <summary>
        /// The passed Stof1 is replaced at once, so its value is never read. Starting from a copy
        /// of the spilled substance, every toxicity value is fixed to 1000 and BZV is set to the
        /// plant's influent BZV divided by ro_water, e.g. 0.5 / 1000 = 0.0005.
        /// </summary>
        private DataModel.TStof initializeInfluentStof(DataModel.QMFT QMFTIn, DataModel.TStof Stof1, int ro_water, double InfluentBZV)
        {
            Stof1 = new DataModel.TStof();
            Stof1.Kenmerk = DataModel.TAlgKenmerk.akCalc;
            Stof1.CopyFrom(QMFTIn.Stof);
            fUsedStoffen.Add(Stof1);
            Stof1.Naam = data.naam.propertyValue + " TZV-influent" + QMFTIn.Stof.Naam;
            Stof1.Dampdruk = 1;
            Stof1.Dichtheid = Constant.ro_water;
            Stof1.Oplosbaarheid = 1000;
            Stof1.LC50Vis = 1000;
            Stof1.IC50Bact = 1000;
            Stof1.IC50Alg = 1000;
            Stof1.EC50Daphnia = 1000;
            Stof1.BZV = InfluentBZV / ro_water;
            return Stof1;
        }
    }
}

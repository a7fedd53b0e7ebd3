using System;
using System.Collections.Generic;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    /// <summary>
    /// QMFT steps of the municipal treatment plant (RWZI) and the pipeline leak. Units: masses in
    /// kg, volumes in m3, times in s, DWA in m3/s, design load in kg/s TZV, influent TZV in kg/m3.
    /// </summary>
    public static class NodeCalculation
    {
        /// <summary>
        /// Checks whether the spilled substance inhibits the plant's bacteria. The concentration in
        /// the plant is M over the DWA of the reference time for plug flow (PropStroom), and M
        /// over the aeration volume for a mixed plant, as the company plant does. Returns a copy of
        /// the QMFT with effectType eiInhibitieRWZI when that concentration exceeds IC50Bact and
        /// eiNOInhibitieRWZI otherwise; null when the substance has no bacterial toxicity.
        /// </summary>
        public static QMFT CreateQmftForInhibitionByBacteria(string doorstroming, double fVolume, double fTZV_Ontwerp, double influentTZV,
            double fDwa, double tref, List<TStof> fUsedStoffen, QMFT QMFTIn)
        {
            CalculationLog.LogMethodName("RWZI: CreateQmftForInhibitionByBacteria", QMFTIn);
            if (!QMFTIn.Stof.IsBactrel)
            {
                CalculationLog.Add("RWZI: component has no IC50Bact, no inhibition check.");
                return null;
            }

            double concentration;
            if (doorstroming == TDoorstroming.PropStroom.ToString())
            {
                concentration = QMFTIn.M / (fDwa * tref);
                CalculationLog.Add("RWZI: plug flow, Crwzi = M / (DWA * tref) = {0} / ({1} * {2}) = {3}", QMFTIn.M, fDwa, tref, concentration);
            }
            else
            {
                concentration = QMFTIn.M / fVolume;
                CalculationLog.Add("RWZI: mixed, Crwzi = M / beluchtingsvolume = {0} / {1} = {2}", QMFTIn.M, fVolume, concentration);
            }

            QMFT result = QMFTIn.Copy();
            if (concentration > QMFTIn.Stof.IC50Bact)
            {
                result.effectType = EffectTypeEnum.eiInhibitieRWZI;
                result.Remark += "|RWZI geremd: Crwzi > IC50Bact|";
            }
            else
            {
                result.effectType = EffectTypeEnum.eiNOInhibitieRWZI;
                result.Remark += "|RWZI niet geremd: Crwzi <= IC50Bact|";
            }
            CalculationLog.Add("RWZI: Crwzi = {0}; IC50Bact = {1}; {2}", concentration, QMFTIn.Stof.IC50Bact, result.effectType);
            return result;
        }

        /// <summary>
        /// While a failed plant recovers (7 days after inhibition, 21 days after sludge
        /// deactivation) its influent goes on untreated. The QMFT becomes the spill mixed with that
        /// influent: DWA * recovery time of water whose oxygen demand is the load the plant
        /// otherwise removes (the actual load DWA * influent TZV, at most the design load). V, M
        /// and the substance are those of the mixture, T the recovery time. The influent and the
        /// mixture are added to fUsedStoffen.
        /// </summary>
        public static void UpdateQmftForNextUnitWhenRWZIFails(double fTZV_Ontwerp, double influentTZV, double fDwa, List<TStof> fUsedStoffen, QMFT qmft)
        {
            CalculationLog.LogMethodName("RWZI: UpdateQmftForNextUnitWhenRWZIFails", qmft);
            int days = qmft.effectType == EffectTypeEnum.eiSlibDeactiveringRWZI ? Constant.rwzi_21_days : Constant.rwzi_7_days;
            double recoveryTime = days * Constant.secondsperday;

            double influentVolume = fDwa * recoveryTime;
            double influentMass = influentVolume * Constant.ro_water;
            double influentLoad = Math.Min(fDwa * influentTZV, fTZV_Ontwerp) * recoveryTime;

            TStof influent = new TStof();
            influent.Kenmerk = TAlgKenmerk.akCalc;
            influent.Naam = "Ongezuiverd influent RWZI";
            influent.ComponentName = influent.Naam;
            influent.Dichtheid = Constant.ro_water;
            influent.Oplosbaarheid = 1000;
            influent.LC50Vis = 1000;
            influent.EC50Daphnia = 1000;
            influent.IC50Alg = 1000;
            influent.IC50Bact = 1000;
            influent.Dampdruk = 1;
            influent.BZV = influentMass > 0 ? influentLoad / influentMass : 0;

            double totalMass = qmft.M + influentMass;
            Components spillComponent = new Components();
            APUData.BindValueFromStofToComponent(qmft.Stof, spillComponent);
            Components influentComponent = new Components();
            APUData.BindValueFromStofToComponent(influent, influentComponent);
            Components mixtureComponent = ManageComponentHelper.CalculateMixture(
                new[] { spillComponent, influentComponent }, new[] { qmft.M / totalMass, influentMass / totalMass });
            APUData.CheckMixingResult(mixtureComponent);

            TStof mixture = new TStof();
            APUData.BindValueFromComponentToStof(mixtureComponent, mixture);
            mixture.Kenmerk = TAlgKenmerk.akCalc;
            mixture.Naam = "Effluent gefaalde RWZI: " + qmft.Stof.Naam;
            mixture.ComponentName = mixture.Naam;
            if (fUsedStoffen != null)
            {
                fUsedStoffen.Add(influent);
                fUsedStoffen.Add(mixture);
            }

            CalculationLog.Add("RWZI: recovery {0} days; influent V = {1}; M = {2}; TZV load = {3}", days, influentVolume, influentMass, influentLoad);
            qmft.V += influentVolume;
            qmft.M = totalMass;
            qmft.T = recoveryTime;
            qmft.Stof = mixture;
            qmft.Remark += string.Format("|RWZI faalt {0} dagen: lozing gemengd met ongezuiverd influent|", days);
            CalculationLog.LogMethodName("RWZI: QMFT to next unit", qmft);
        }

        /// <summary>
        /// TZV overload, in the way of the company plant: the spill's oxygen demand M * BZV plus
        /// the influent's over 24 hours is compared with 24 hours of design load times the load
        /// factor (RWZI.laag for a low-loaded plant, RWZI.hoog otherwise). The part of the spill
        /// whose demand exceeds it goes on: a copy with M and V scaled by that part, T of 24 hours
        /// and effectType eiFalenRWZI. Null when nothing exceeds it, when the spill has no oxygen
        /// demand, and for floaters and sinkers, which the plant skims off.
        /// </summary>
        public static QMFT CreateQmftForTZVOverlading(string typeZuivering, double fVolume, double fTZV_Ontwerp, double influentTZV,
            double fDwa, List<TStof> fUsedStoffen, QMFT QMFTIn)
        {
            CalculationLog.LogMethodName("RWZI: CreateQmftForTZVOverlading", QMFTIn);
            if (IsFloaterOrSinker(QMFTIn.Stof))
            {
                return null;
            }

            double tref = Constant.tref_24_Hours;
            double factor = typeZuivering == TTypeRWZI.LaagBelast.ToString()
                ? Constant.GetConstant<double>("RWZI.laag", Constant.rwzi_laag)
                : Constant.GetConstant<double>("RWZI.hoog", Constant.rwzi_hoog);
            double zloz = QMFTIn.M * QMFTIn.Stof.BZV;
            double zact = fDwa * tref * influentTZV;
            double zlim = fTZV_Ontwerp * tref * factor;
            CalculationLog.Add("RWZI: Zloz = {0}; Zact = {1}; Zlim = {2} (factor {3})", zloz, zact, zlim, factor);

            double excess = zloz + zact - zlim;
            if (zloz <= 0 || excess <= 0)
            {
                return null;
            }

            double fraction = Math.Min(1.0, excess / zloz);
            QMFT result = QMFTIn.Copy();
            result.M = QMFTIn.M * fraction;
            result.V = QMFTIn.V * fraction;
            result.T = tref;
            result.effectType = EffectTypeEnum.eiFalenRWZI;
            result.Remark += string.Format("|TZV overbelasting RWZI: fractie {0} niet afgebroken|", fraction);
            CalculationLog.LogMethodName("RWZI: overloaded, QMFT to next unit", result);
            return result;
        }

        /// <summary>
        /// A floating or sinking substance deactivates the sludge when its mass reaches 1 kg per
        /// m3 of aeration volume (the company plant's rule M >= volume). Returns a copy with
        /// effectType eiSlibDeactiveringRWZI or eiNOSlibDeactiveringRWZI; null for substances that
        /// dissolve.
        /// </summary>
        public static QMFT CreateQmftForSiltPollution(double fVolume, double fTZV_Ontwerp, QMFT QMFTIn)
        {
            CalculationLog.LogMethodName("RWZI: CreateQmftForSiltPollution", QMFTIn);
            if (!IsFloaterOrSinker(QMFTIn.Stof))
            {
                return null;
            }

            QMFT result = QMFTIn.Copy();
            if (QMFTIn.M >= fVolume)
            {
                result.effectType = EffectTypeEnum.eiSlibDeactiveringRWZI;
                result.Remark += "|RWZI faalt op slib verontreiniging|";
            }
            else
            {
                result.effectType = EffectTypeEnum.eiNOSlibDeactiveringRWZI;
            }
            CalculationLog.Add("RWZI: M = {0}; beluchtingsvolume = {1}; {2}", QMFTIn.M, fVolume, result.effectType);
            return result;
        }

        /// <summary>
        /// The leak (continuous failure) of a pipeline, made like its breach in LeidingNode.Breuk:
        /// F = length * 10^-(factor1 * d[mm] + factor2) * transports per day * failure
        /// frequency; the hole is RatioDiameterLekBreuk times the diameter d (ss.vullingsGraad), at
        /// most MaximumGatDiameter; V is the pumped flow through the hole during T plus the
        /// content between the closing points; M = V * density.
        /// </summary>
        public static QMFT LekInLeiding(double lengte, double sluitafstand, QMFT QmftIn)
        {
            CalculationLog.LogMethodName("Leiding: LekInLeiding", QmftIn);
            QMFT QmftOut = QmftIn.Copy();
            double diameter = QmftIn.ss.vullingsGraad;

            double F0 = Math.Pow(10, -(Constant.ITC.sngCFactor1 * diameter * 1000.0 + Constant.ITC.sngCFactor2));
            double frequency = Calculation.CalculationWithQuestionnaire
                ? Questionnaire.GetFrequency(Constant.ITC.freqContinueFalen)
                : Constant.ITC.freqContinueFalen[1, 1];
            QmftOut.F = lengte * F0 * QmftIn.ss.Frtransdag * frequency;

            float gat = (float)Math.Min(Constant.ITC.rdlb * diameter, Constant.ITC.mgg);
            double pompflow = Constant.Pompdebiet * gat * gat * Math.PI / 4;
            double V0 = (float)diameter;
            double enclosed = sluitafstand * V0 * V0 * Math.PI / 4.0;
            QmftOut.V = QmftOut.T * pompflow + enclosed;
            QmftOut.M = QmftOut.V * QmftIn.Stof.Dichtheid;
            QmftOut.scenarioID = ((int)TScenarios.LEIDINGLEK).ToString();

            CalculationLog.Add("Leiding lek: F0 = {0}; gat = {1}; pompflow = {2}; ingesloten volume = {3}", F0, gat, pompflow, enclosed);
            CalculationLog.LogMethodName("   Lek Resulting QMFT: ", QmftOut);
            return QmftOut;
        }

        private static bool IsFloaterOrSinker(TStof stof)
        {
            return stof.oploskenmerk == TOplosKenmerk.okDrijver || stof.oploskenmerk == TOplosKenmerk.okZinker;
        }
    }
}

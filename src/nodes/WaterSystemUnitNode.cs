/*
 * Computes, one spill record (QMFT) at a time, the effects of a spilled substance on a
 * water-system unit and stores them as Effect objects. BerekenEffecten drives the chain: it logs
 * the spilled mass as an effect, sets the harbour delay DThaven, derives a slick area A for
 * floaters and sinkers, then adds bank contamination, toxic volume and oxygen-demand volume
 * effects, and finally a treatment-plant effect read from marker text in the Remark. A slick (A >
 * 0) sends the toxic calculation to the 1D model fed by a dissolution rate, while A = 0 sends it
 * to the 2D model. Channel geometry and dispersion are read from the node's data cast to
 * WaterSystemUnitData, and every stored effect gets its weight from GetFactor. DThaven is instance
 * state written by BerekenEffecten and then read by both toxic models, so those models depend on
 * BerekenEffecten having set it for the current record.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Abstract base for water-system nodes. Derived types can override GetFactor and the virtual
    /// Bereken methods. Both containers grow with each BerekenEffecten call, and this class never
    /// removes entries from them.
    /// </summary>
    [Serializable]
    public abstract class WaterSystemUnitNode : APUNode
    {
        /// <summary>
        /// Extra time from a harbour, added to the release duration T in the 1D maximum
        /// concentration and in the 2D travel-distance bound. BerekenEffecten resets it to 0 on
        /// each call and only makes it nonzero when the unit has a harbour.
        /// </summary>
        public double DThaven;
        public double k1_1D;
        public double k1_2D;
        /// <summary>
        /// Coefficient in the exponent of BerekenF2. Larger values make the 1D concentration fall
        /// off faster as x moves away from u·t.
        /// </summary>
        public double k2;
        public double k3;

        /// <summary>
        /// Each QMFT that passes the 0.001 kg mass check in BerekenEffecten is appended here, and
        /// later steps in that same call still change its A, M, T and Remark.
        /// </summary>
        public List<TorvoVo.DataModel.QMFT> QmftContainer = new List<DataModel.QMFT>();
        public List<Effect> EffectContainer = new List<Effect>();

        public WaterSystemUnitNode() : base() { }
        /// <summary>
        /// The weight stored as WaterSystemFactor on each effect and multiplied into the MSI test.
        /// The base returns 1 for every effect type, and derived nodes can override it per type.
        /// </summary>
        public virtual double GetFactor(EffectTypeEnum effectType)
        {
            return 1;
        }

        /// <summary>
        /// Sets DThaven from the harbour dimensions. Example: LHaven 200, dispersieInHaven 10,
        /// afstandTotHoofdstroom 150 and BHaven 30 give 200/10/4 = 5, then 5 × (150 − 60) = 450.
        /// </summary>
        public void BerekenDTHaven(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            double temp_res2;
            double temp_res3;
            // max_V is the harbour volume diepte × LHaven × BHaven. The test below compares
            // QMFTIn.V against 1000 times this value.
            double max_V = Convert.ToDouble(((WaterSystemUnitData)data).diepte.propertyStandardValue) *
                            Convert.ToDouble(((WaterSystemUnitData)data).LHaven.propertyStandardValue) *
                            Convert.ToDouble(((WaterSystemUnitData)data).BHaven.propertyStandardValue);

            // Only a spill volume below 1000·max_V gets the harbour rate LHaven / dispersieInHaven
            // / 4. A larger volume sets the rate to 0, which gives a DThaven of 0.
            if (QMFTIn.V < 1000 * max_V)
                temp_res2 = Convert.ToDouble(((WaterSystemUnitData)data).LHaven.propertyStandardValue) / Convert.ToDouble(((WaterSystemUnitData)data).dispersieInHaven.propertyStandardValue) / 4;
            else
                temp_res2 = 0;

            // The usable harbour length is the shorter of the distance to the main stream and the
            // harbour length.
            temp_res3 = Math.Min(Convert.ToDouble(((WaterSystemUnitData)data).afstandTotHoofdstroom.propertyStandardValue), Convert.ToDouble(((WaterSystemUnitData)data).LHaven.propertyStandardValue));

            // Twice the harbour width is subtracted from that length. Math.Max clamps the result
            // at 0 when the harbour is wider than half that length, so DThaven is never negative.
            DThaven = Math.Max(0, temp_res2 * (temp_res3 - 2 * Convert.ToDouble(((WaterSystemUnitData)data).BHaven.propertyStandardValue)));

            CalculationLog.Add("DTHaven: {0}", DThaven);
        }

        //Berekening plasoppervlak
        public double BerekenPlasOppervlak(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            double temp_res;
            double temp_res2;
            double temp_res3 = 0;

            // Only floaters and sinkers get an area. Every other dissolve kind returns 0, and
            // BerekenEffecten then treats the substance as dissolved because A = 0.
            if ((QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okDrijver) || (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okZinker))
            {
                temp_res = BerekenStatischPlasoppervlak(QMFTIn);
                // T is floored at 10 so that M / T stays bounded for very short or zero-duration
                // releases. Example: M = 1000 and T = 4 give dM = 1000 / 10 = 100.
                temp_res2 = Math.Max(QMFTIn.T, 10);
                // The dynamic area at that mass rate is capped by the static area, which is the
                // area the whole mass covers at the fixed layer thickness.
                temp_res3 = Math.Min(BerekendynamischPlasoppervlak((QMFTIn.M / temp_res2), QMFTIn.Stof), temp_res);
            }
            CalculationLog.Add("Resulting PlasOppervlak: {0}", temp_res3);
            return temp_res3;
        }
        /// <summary>
        /// Area = M / (layer thickness × density), using the under-water thickness for sinkers and
        /// the on-water thickness for floaters. Other kinds give 0. Example: M = 1000, density 800
        /// and thickness 0.01 give 1000 / 8 = 125.
        /// </summary>
        public double BerekenStatischPlasoppervlak(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            double Result = 0;
            switch (QMFTIn.Stof.oploskenmerk)
            {
                case TOplosKenmerk.okZinker:
                    Result = QMFTIn.M / (Constant.ws_dplas_onderwater * QMFTIn.Stof.Dichtheid);
                    break;
                case TOplosKenmerk.okDrijver:
                    Result = QMFTIn.M / (Constant.ws_dplas_opwater * QMFTIn.Stof.Dichtheid);
                    break;
            }
            CalculationLog.Add("Statisch PlasOppervlak: {0}", Result);
            return Result;
        }

        /// <summary>
        /// Area at which the slick loses mass as fast as dM arrives. It divides dM by the loss rate
        /// per unit area, then by density × layer thickness, mirroring the static formula. Dissolve
        /// kinds other than sinker and floater return 0.
        /// </summary>
        public double BerekendynamischPlasoppervlak(double dM, TStof instof)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            double Result = 0;
            switch (instof.oploskenmerk)
            {
                // Sinkers lose mass only to the water. The 1e-12 keeps the division finite when
                // the flux is 0, for example when solubility is 0.
                case TOplosKenmerk.okZinker:
                    //Zinkers only water
                    Result = dM / (DM2_H2O(instof) + 0.000000000001);
                    Result = Result / (instof.Dichtheid * Constant.ws_dplas_onderwater);
                    break;
                // Floaters lose mass to both water and air. A vapour pressure at or above 91192.5
                // makes DM2_air return 1e9, which drives the dynamic area toward 0.
                case TOplosKenmerk.okDrijver:
                    Result = dM / (DM2_H2O(instof) + DM2_air(instof) + 0.000000000001);
                    Result = Result / (instof.Dichtheid * Constant.ws_dplas_opwater);
                    break;
            }
            CalculationLog.Add("Dynamisch PlasOppervlak: {0}", Result);

            return Result;
        }

        /// <summary>
        /// Bank length reached by a slick of area A. Example: A = 100 gives √(800/π) ≈ 15.96. With
        /// breedte 5 that exceeds 2 × 5 = 10, so the length becomes 2 × 100 / 5 = 40.
        /// </summary>
        public virtual double BerekenOeverContaminatie(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            double Result = 0;

            Result = Math.Sqrt((8 * QMFTIn.A / Math.PI));

            // Once the first estimate exceeds twice the channel width, the length comes from
            // spreading A over twice the width instead.
            if (Result > 2 * Convert.ToDouble(((WaterSystemUnitData)data).breedte.propertyStandardValue))
                Result = (QMFTIn.A * 2) / Convert.ToDouble(((WaterSystemUnitData)data).breedte.propertyStandardValue);

            CalculationLog.Add("OeverContaminatie: {0}", Result);
            return Result;
        }

        /// <summary>
        /// Sets QMFTtmp.T to the time needed to dissolve the whole spill at the rate held in
        /// QMFTtmp.M. It reads QMFTIn only for the total mass.
        /// </summary>
        private void determineDissolveTime(DataModel.QMFT QMFTIn, DataModel.QMFT QMFTtmp)
        {
            CalculationLog.Add("determineDissolveTime QMFTIn.T = {0}", QMFTIn.T);
            CalculationLog.Add("determineDissolveTime QMFTIn.M = {0}", QMFTIn.M);
            CalculationLog.Add("determineDissolveTime mass transport per second to water: QMFTtmp.M = {0}", QMFTtmp.M);

            const double smallestMTransport = 0.1;

            // The product test catches a zero rate or a zero T copied from QMFTIn. A rate below
            // 0.1 also counts as no transport, so T becomes 1 instead of a huge or infinite
            // quotient.
            if (((QMFTtmp.M * QMFTtmp.T) == 0) || (QMFTtmp.M < smallestMTransport))
            {
                QMFTtmp.T = 1;
            }
            else
            {
                // Dissolve time = total spilled mass / dissolution rate. Example: 5000 / 2 = 2500.
                QMFTtmp.T = (QMFTIn.M / QMFTtmp.M);
            }
            CalculationLog.Add(" intermediate result determineDissolveTime QMFTtmp.T = {0}", QMFTtmp.T);

            // The dissolve time is capped at 1e7. For example, a mass of 1e9 at rate 10 would give
            // 1e8, which is cut to 1e7.
            if (QMFTtmp.T > 1e7)
            {
                QMFTtmp.T = 1e7;
            }
            CalculationLog.Add(" Result determineDissolveTime QMFTtmp.T = {0}", QMFTtmp.T);
        }

        /// <summary>
        /// Toxic volume. With a slick (A &gt; 0), a copy gets M = dissolution rate (DM2_H2O × A)
        /// and T = dissolve time, and the 1D model runs on that copy. Without a slick, the 2D model
        /// runs on QMFTIn directly.
        /// </summary>
        public virtual double BerekenToxVolumeContaminatie(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            // Int32.Parse needs scenarioID to be an integer string, otherwise it throws before any
            // calculation starts.
            Calculation.Worker.ReportProgress(-1, new CustomProgress(Calculation.GetNodeNameById(QMFTIn.riskUnitID)
                                                                          + ", ToxVolume\n" +
                                                                          ScenarioHelper.GetScenarioByNumber(Int32.Parse(QMFTIn.scenarioID)) + "\n" +
                                                                          QMFTIn.Stof.Naam, 1));

            QMFT QMFTtmp = null;
            double Result = 0;

            if (QMFTIn.A > 0)
            {
                QMFTtmp = QMFTIn.Copy();
                QMFTtmp.M = (DM2_H2O(QMFTIn.Stof) * QMFTIn.A);
                determineDissolveTime(QMFTIn, QMFTtmp);
                Result = BerekenTox_1D(QMFTtmp);
            }
            else
            {
                Result = BerekenTox_2D(QMFTIn);
            }
            CalculationLog.Add("ToxVolumeContaminatie: {0}", Result);
            return Result;

        }

        /// <summary>
        /// Oxygen-demand (TZV/BZV) contaminated volume. For slick substances it first writes the
        /// dissolve time and dissolution rate back into the caller's QMFTIn. It then uses either
        /// the theoretical 20 mg/l volume or the Mod2DCascade model, depending on the MSI test.
        /// </summary>
        public virtual double Berekeneffectenzuurstof(QMFT QMFTIn, double dx, double dy)
        {
            Calculation.Worker.ReportProgress(-1, new CustomProgress(Calculation.GetNodeNameById(QMFTIn.riskUnitID)
                                                                          + ", TZV\n" +
                                                                          ScenarioHelper.GetScenarioByNumber(Int32.Parse(QMFTIn.scenarioID)) + "\n" +
                                                                          QMFTIn.Stof.Naam + "\nCalculating TZV effects, can take some time...", 1));

            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            CalculationLog.Add(string.Format("Berekeneffectenzuurstof: Stofnaam {0}; BZV = {1}", QMFTIn.Stof.Naam, QMFTIn.Stof.BZV));
            double Result = 0;

            // Substances not flagged IsBZVrel return 0, but still report progress 100 below.
            if (QMFTIn != null && QMFTIn.Stof != null && QMFTIn.Stof.IsBZVrel)
            {
                QMFT QMFTtmp = QMFTIn.Copy();

                // Only slick substances (A > 0) get a rate and a dissolve time. For dissolvers the
                // copy keeps QMFTIn's T, so the correction block below is skipped.
                if (QMFTIn.A > 0)
                {
 
                    QMFTtmp.M = (DM2_H2O(QMFTIn.Stof) * QMFTIn.A);
                    CalculationLog.Add("Berekeneffectenzuurstof: floater or sinker; DM2_H2O = {0}", QMFTtmp.M);

                    determineDissolveTime(QMFTIn, QMFTtmp);
                }

                // The dissolve time and dissolution rate overwrite the caller's QMFTIn.T and
                // QMFTIn.M, so BerekenEffecten sees the corrected values after this call. If the
                // computed time happens to equal the original T, M is left as it was.
                if (QMFTIn.T != QMFTtmp.T)
                {
                    QMFTIn.T = QMFTtmp.T;
                    CalculationLog.Add("Sinker or floater: T corrected for dissolvetime for TZV calculation = {0}", QMFTIn.T);

                    // correction on M to only take dissolved mass for dissolvers.
                    QMFTIn.M = QMFTtmp.M;
                    CalculationLog.Add("Berekeneffectenzuurstof: floater or sinker; mass of spill dissolved in water = {0}", QMFTIn.M);
                    QMFTIn.Remark = QMFTIn.Remark + "|Massa opgelost voor TZV berekening = " + QMFTIn.M.ToString() + "|" ;
                }

                // This effect is built only so GetFactor can supply the eiVolumeContaminatie
                // weight to the MSI test. It is never added to EffectContainer.
                Effect tmpEffect = new Effect() { effectType = EffectTypeEnum.eiVolumeContaminatie, effectGrootte = 0, waterSystem = data.Id };
                tmpEffect.ImportQmft(QMFTIn);

                // When the oxygen-demand volume is negligible given its size and frequency, the
                // theoretical 20 mg/l volume replaces the 2D cascade calculation.
                if (isMSI_TheoreticalMaxEffect_20_Irrelevant(QMFTIn.M, QMFTIn.F, QMFTIn.Stof.BZV, tmpEffect))
                {
                    Result = CalculateTheoreticalContaminatedVolume_20_0(QMFTIn.M, QMFTIn.Stof.BZV);
                    CalculationLog.Add("MSI factored based upon theoretical volume at 20 mg/l is verwaarloosbaar. Veffect set to: {0}", Result);
                }
                else
                {
                    double breedte = Convert.ToDouble(((WaterSystemUnitData)data).breedte.propertyStandardValue);
                    double diepte = Convert.ToDouble(((WaterSystemUnitData)data).diepte.propertyStandardValue);
                    double stroomsnelheid = Convert.ToDouble(((WaterSystemUnitData)data).stroomsnelheid.propertyStandardValue);

                    // When called from BerekenEffecten, dx and dy are the unit's dispersieX and
                    // dispersieY.
                    Result = Mod2DCascade.Bereken_BZV(QMFTIn,
                                                     breedte,
                                                     diepte,
                                                     stroomsnelheid,
                                                     Constant.Mod2dCascadeMinTime,
                                                     Constant.Mod2dCascadeXValue,
                                                     Constant.Mod2dCascadeYValue,
                                                     dx,
                                                     dy
                                                     );
                }

                CalculationLog.LogMethodName(string.Format("The 2D cascade calculation result is: {0}", Result));
            }

            Calculation.Worker.ReportProgress(-1, new CustomProgress(Calculation.GetNodeNameById(QMFTIn.riskUnitID)
                                                                          + ", BZV\n" +
                                                                          ScenarioHelper.GetScenarioByNumber(Int32.Parse(QMFTIn.scenarioID)) + "\n" +
                                                                          QMFTIn.Stof.Naam, 100));

            return Result;


        }

        /// <summary>
        /// Runs the full effect chain for one QMFT and appends the resulting effects to
        /// EffectContainer. It returns 0 on every path, so callers learn the outcome from the
        /// containers and from the changes made to QMFTIn.
        /// </summary>
        public virtual int BerekenEffecten(TorvoVo.DataModel.QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            // Called before A, M, T or Remark are changed anywhere below.
            QMFTIn.RecordMFT();

            int Result = 0;

            // Below 0.001 kg the scenario stops: no effects are stored and QMFTIn is not added to
            // QmftContainer.
            if (QMFTIn.M < 0.001)
            {
                CalculationLog.Add("Mass spill smaller than  0.001 kg. No effect calculation possible. This scenario terminates.");
                CalculationLog.Add("==================== Scenario terminated ===================");

                return Result;
            }

             //Effect voor uitgestroomde massa
            DataModel.Effect anEffect = new DataModel.Effect();
            QmftContainer.Add(QMFTIn);

            anEffect.effectType = EffectTypeEnum.eiUitgestroomdeMassa;
            anEffect.effectGrootte = QMFTIn.M;
            anEffect.waterSystem = data.Id;

            anEffect.ImportQmft(QMFTIn);
            anEffect.WaterSystemFactor = GetFactor(anEffect.effectType);
            EffectContainer.Add(anEffect);

            // Reset on each call so a harbour delay left from a previous QMFT on this instance
            // does not carry over to a unit without a harbour.
            DThaven = 0;
            //start bekijken haven
            if (Convert.ToBoolean(((WaterSystemUnitData)data).haven.propertyStandardValue))
            {
                BerekenDTHaven(QMFTIn);
            }

            // A is written onto QMFTIn and steers all later branches. It is > 0 for floaters and
            // sinkers with a slick, and 0 for everything else.
            QMFTIn.A = BerekenPlasOppervlak(QMFTIn);

            if (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okOplosser)
            {
                QMFTIn.Remark += "Stof is oplosser" + "|";
            }
            else if (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okDrijver)
            {
                QMFTIn.Remark += "Stof is drijver" + "|";
            }
            else if (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okZinker)
            {
                QMFTIn.Remark += "Stof is zinker" + "|";
            }

            // Only floaters and sinkers get a bank-contamination effect. Its size is the bank
            // length from BerekenOeverContaminatie.
            if ((QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okDrijver) || (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okZinker))
            {
                anEffect = new Effect();
                anEffect.effectType = EffectTypeEnum.eiNietIngevuld;
                anEffect.effectGrootte = 0;
                anEffect.waterSystem = data.Id;
                anEffect.ImportQmft(QMFTIn);
                anEffect.effectGrootte = BerekenOeverContaminatie(QMFTIn);
                anEffect.effectType = EffectTypeEnum.eiOevercontaminatie;
                anEffect.WaterSystemFactor = GetFactor(anEffect.effectType);
                EffectContainer.Add((anEffect));
                CalculationLog.Add("Effect drijver of zinker, drijflaagvorming grootte: {0}", anEffect.effectGrootte);
            }
            else
            {
                CalculationLog.Add("Stof is geen drijver of zinker. Geen effect opgeslagen.");
            }

            // ZbFlag 1 marks an acid and 2 a base. Any other value, including 0, is logged as
            // neither.
            switch (QMFTIn.Stof.ZbFlag)
            {
                case 1:
                    QMFTIn.Remark += "|Stof is een Zuur";
                    break;
                case 2:
                    QMFTIn.Remark += "|Stof is een Base";
                    break;
                default:
                    QMFTIn.Remark += "|Stof is GEEN Zuur of Base";
                    break;
            }

            // anEffect is cleared so the BZV block below can tell whether the toxic block created
            // a volume effect it should share.
            anEffect = null;
            if (QMFTIn.Stof.IsToxrel)
            {
                CalculationLog.Add("IsToxrel: Stofnaam {0}; LC50 = {1}", QMFTIn.Stof.Naam, QMFTIn.Stof.LC50);

                // Acids and bases that have an acid/base effect get a remark that derived
                // EC50/IC50 values were used, plus the changed-defaults message when those
                // defaults were edited.
                if (QMFTIn.Stof.ZbFlag > 0 && QMFTIn.Stof.IsZuurOrBaseEffect)
                {
                    QMFTIn.Remark += "|Berekeningen zijn uitgevoerd met een afgeleide EC50-/ IC50–waarde|";
                    if (QMFTIn.Stof.IsZbDefaultChanged)
                    {
                        string MessageWithdefaultsChanged = DataUtils.ComponentUtil.GetZbChangedMessage(QMFTIn.Stof);
                        QMFTIn.Remark += ";" + MessageWithdefaultsChanged + ";";
                        CalculationLog.Add(MessageWithdefaultsChanged);
                    }
                }

                anEffect = new Effect();

                anEffect.effectType = EffectTypeEnum.eiNietIngevuld;
                anEffect.effectGrootte = 0;
                anEffect.waterSystem = data.Id;
                // ImportQmft runs here, before BerekenToxVolumeContaminatie and before
                // Berekeneffectenzuurstof can rewrite QMFTIn.M and QMFTIn.T.
                anEffect.ImportQmft(QMFTIn);
                anEffect.effectGrootte = BerekenToxVolumeContaminatie(QMFTIn);
                anEffect.effectType = EffectTypeEnum.eiVolumeContaminatie;


                CalculationLog.Add("Effect isToxRel, Volumecontaminatie grootte: {0}", anEffect.effectGrootte);
            }
            else
            {
                CalculationLog.Add("Stof is niet toxisch. Geen effect.{0}; LC50 = {1}", QMFTIn.Stof.Naam, QMFTIn.Stof.LC50);
            }

            if (QMFTIn.Stof.IsBZVrel)
            {
                CalculationLog.Add("isTZVRel: Stofnaam {0}; TZV = {1}", QMFTIn.Stof.Naam, QMFTIn.Stof.BZV);

                // Toxic and BZV results share one eiVolumeContaminatie effect. When the substance
                // is not toxic, a fresh effect starting at size 0 is created here.
                if (anEffect == null)
                {
                    anEffect = new Effect();
                    anEffect.effectType = EffectTypeEnum.eiNietIngevuld;
                    anEffect.effectGrootte = 0;
                    anEffect.waterSystem = data.Id;
                    anEffect.ImportQmft(QMFTIn);
                }
                anEffect.effectType = EffectTypeEnum.eiVolumeContaminatie;

                // This mass is computed for the log line below. Berekeneffectenzuurstof derives
                // its own mass from the same floater, sinker or dissolver rule.
                double massaTransportAanH2O = 0;
                if (QMFTIn.A > 0)
                {
                    massaTransportAanH2O = (DM2_H2O(QMFTIn.Stof) * QMFTIn.A);
                }
                else
                {
                    massaTransportAanH2O = QMFTIn.M;
                }

                CalculationLog.Add("Mass to be dissolved in water and having TZV relevance (depending on floater, sinker or dissolver) = " + massaTransportAanH2O.ToString());

                WaterSystemUnitData unitData = (WaterSystemUnitData)data;
                // The shared effect keeps the larger of the two volumes. Example: a toxic volume
                // of 5000 and a BZV volume of 3000 leave 5000.
                anEffect.effectGrootte = Math.Max(Berekeneffectenzuurstof(QMFTIn, PropToDouble(unitData.dispersieX), PropToDouble(unitData.dispersieY)), anEffect.effectGrootte);

                CalculationLog.Add("MSI factored based upon theoretical volume at 20 mg/l is not negligible. Calculating with Mod2DCascade.");
                // The Remark is copied onto the effect explicitly because Berekeneffectenzuurstof
                // appended to QMFTIn.Remark after the ImportQmft calls above.
                anEffect.QMFT.Remark = QMFTIn.Remark;
                
                CalculationLog.Add("Effect na ToxRel en TZVRel: Volumecontaminatie grootte: {0}", anEffect.effectGrootte);
            }
            else
            {
                CalculationLog.Add("Stof is geen TZV stof: < 0.1 . Geen effect.{0}; TZV = {1}", QMFTIn.Stof.Naam, QMFTIn.Stof.BZV);
            }

            if (anEffect != null)
            {
                // M can fall below 0.001 here when Berekeneffectenzuurstof has replaced it with
                // the dissolution rate. The message is only logged, and the effect is still
                // stored.
                if (QMFTIn.M < 0.001)
                {
                    CalculationLog.Add("Mass spill smaller than  0.001 kg. No effects.");
                }
                anEffect.WaterSystemFactor = GetFactor(anEffect.effectType);
                EffectContainer.Add(anEffect);
                anEffect = null;
            }

            // Runs for every QMFT that passed the mass check, regardless of which effects were
            // found above. anEffect is null when it goes in.
            anEffect = processPossibleInhibitionAndFailingEffectsBWZI(QMFTIn, anEffect);

            CalculationLog.Add("Nr of effects in effect container: {0}", EffectContainer.Count);

            return Result;
        }

        /// <summary>
        /// Decides whether the oxygen-demand effect can be treated as negligible. Taken together,
        /// the conditions return true when the factored MSI is ≤ 0.0001, or ≤ 0.01 with f &lt;
        /// 0.005, or ≤ 1 with f &lt; 1e-8, or &gt; 1 with f &lt; 5e-9. Example: M = 1000 and BZV =
        /// 2 give 100000 / 15000000 ≈ 0.0067, which is negligible only when f &lt; 0.005.
        /// </summary>
        private bool isMSI_TheoreticalMaxEffect_20_Irrelevant(double m, double f, double bZV, Effect anEffect)
        {
            double theoreticalCV_20_0 = CalculateTheoreticalContaminatedVolume_20_0(m, bZV);
            double MSI_Factor = GetFactor(anEffect.effectType);

            // MSI_norm_volume is looked up with 15000000 passed as the second argument.
            double MSI_Norm = Constant.GetConstant("MSI_norm_volume", 15000000.0);
            double MSI_Factored = (theoreticalCV_20_0 / MSI_Norm) * MSI_Factor;

            CalculationLog.Add("Is TZV MaxEffect 20 mg/l relevant: Frequency = {0}; MSI_factored = {1}; Mass dissolved in water = {2}", f, MSI_Factored, m);

            if (((MSI_Factored > 1.0) && (f < 0.000000005)) ||
                 ((MSI_Factored <= 1.0) && (f < 0.00000001)) ||
                 ((MSI_Factored <= 0.1) && (f < 0.00000001)) ||
                 ((MSI_Factored <= 0.01) && (f < 0.005)) ||
                 ((MSI_Factored <= 0.001) && (f < 0.005)) ||
                 ((MSI_Factored <= 0.0001)))
            {
                return true;
            }

            return false;
        }

        private double PropToDouble(PropertyDataStruct prop)
        {
            return Convert.ToDouble(prop.propertyStandardValue);
        }

        // Theoretical contaminated volume at an oxygen depletion of 20 mg/l: V = (M * BZV) / OCmax
        private double CalculateTheoreticalContaminatedVolume_20_0(double M, double BZV)
        {
            double OCmax = 0.02; //20 mg/l
            // Example: M = 1000 and BZV = 2 give 1000 × 2 / 0.02 = 100000.
            double tmp = (M * BZV) / OCmax;
            return tmp;
        }

        /// <summary>
        /// Turns treatment-plant (BWZI) marker text in QMFTIn.Remark into at most one effect. The
        /// markers are checked in a fixed order, nitrification failure first, and only the first
        /// match counts. With no marker it logs and returns the AnEffect it was given.
        /// </summary>
        private Effect processPossibleInhibitionAndFailingEffectsBWZI(QMFT QMFTIn, Effect AnEffect)
        {
            // Lowercasing both sides makes the match case-insensitive. The trailing "| " is part
            // of each marker.
            if (QMFTIn.Remark.ToLower().Contains("BWZI faalt op nitrificatieremming| ".ToLower()))
            {
                CalculationLog.Add("Bedrijfszuivering gefaald op Crwzi > IC50Bact voor deze QMFTIn. Inhibitie wordt ja in overzicht. Let op: is gemarkeerd als eiInhibitieRWZI!");
                // The prepended text is worded differently from the marker that was searched for,
                // and the original marker stays in the Remark.
                QMFTIn.Remark = "BWZI faalt op nitrificatieremming| " + QMFTIn.Remark;
                AnEffect = new Effect();
                AnEffect.ImportQmft(QMFTIn);
                AnEffect.waterSystem = data.Id;
                // A failure is stored with size 1e20, while the two NIET branches below store size
                // 0.
                AnEffect.effectGrootte = 1e20;
                AnEffect.effectType = EffectTypeEnum.eiInhibitieBWZI;
                AnEffect.WaterSystemFactor = GetFactor(AnEffect.effectType);
                EffectContainer.Add(AnEffect);
            }
            else if (QMFTIn.Remark.ToLower().Contains("BWZI faalt op overbelasting| ".ToLower()))
            {
                CalculationLog.Add("Bedrijfszuivering gefaald op Ztot > bzv_lim voor deze QMFTIn. Falen wordt ja in overzicht. Let op: is gemarkeerd als eiFalenRWZI!");
                QMFTIn.Remark = "BWZI faalt door overbelasting| " + QMFTIn.Remark;
                AnEffect = new Effect();
                AnEffect.ImportQmft(QMFTIn);
                AnEffect.waterSystem = data.Id;
                AnEffect.effectGrootte = 1e20;
                AnEffect.effectType = EffectTypeEnum.eiFalenBWZI;
                AnEffect.WaterSystemFactor = GetFactor(AnEffect.effectType);
                EffectContainer.Add(AnEffect);
            }
            else if (QMFTIn.Remark.ToLower().Contains("BWZI faalt NIET op overbelasting| ".ToLower()))
            {
                CalculationLog.Add("Bedrijfszuivering faalt niet voor deze QMFTIn. Falen wordt nee in overzicht.");
                QMFTIn.Remark = "BWZI faalt niet op overbelasting| " + QMFTIn.Remark;
                AnEffect = new Effect();
                AnEffect.ImportQmft(QMFTIn);
                AnEffect.waterSystem = data.Id;
                AnEffect.effectGrootte = 0;
                AnEffect.effectType = EffectTypeEnum.eiFalenBWZI;
                AnEffect.WaterSystemFactor = GetFactor(AnEffect.effectType);
                EffectContainer.Add(AnEffect);
            }
            else if (QMFTIn.Remark.ToLower().Contains("BWZI faalt NIET op nitrificatieremming| ".ToLower()))
            {
                CalculationLog.Add("Bedrijfszuivering niet geremd voor deze QMFTIn. Inhibitie wordt nee in overzicht.");
                QMFTIn.Remark = "BWZI faalt niet door nitrificatieremming| " + QMFTIn.Remark;
                AnEffect = new Effect();
                AnEffect.ImportQmft(QMFTIn);
                AnEffect.waterSystem = data.Id;
                AnEffect.effectGrootte = 0;
                AnEffect.effectType = EffectTypeEnum.eiInhibitieBWZI;
                AnEffect.WaterSystemFactor = GetFactor(AnEffect.effectType);
                EffectContainer.Add(AnEffect);
            }
            else
            {
                CalculationLog.Add("There is no Bedrijfszuivering comment found in this QMFT.Remark.");
            }

            return AnEffect;
        }

        /// <summary>
        /// Mass-loss rate of a floater to the air, in three vapour-pressure bands. DM2 is a fixed
        /// coefficient built from constant powers, and the result scales with Molmassa.
        /// </summary>
        public double DM2_air(TStof stof)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            double DM2 = 0.002 * Math.Pow(5, 0.78) * Math.Pow(10.0, -0.11);
            double result;
            // 20265 Pa and 91192.5 Pa are the 0.2 and 0.9 atmosphere bounds named in the log
            // lines.
            if (stof.Dampdruk < 20265)
            {
                CalculationLog.Add("dM2_air dampdruk < 0.2 atmosfeer: ");
                result = DM2 * stof.Molmassa * stof.Dampdruk / 2434.83;
            }
            else
                if (stof.Dampdruk < 91192.5)
                {
                    CalculationLog.Add("dM2_air dampdruk < 0.9 atmosfeer: ");
                    result = DM2 * stof.Molmassa * Math.Log10(Constant.Pa + (stof.Dampdruk + 0.001) / (Constant.Pa - stof.Dampdruk)) / 2434.83;
                }
                else
            {
                // At or above 0.9 atmosphere the rate is set to 1e9, which makes
                // BerekendynamischPlasoppervlak give a floater a near-zero dynamic area.
                result = 1000000000.0;
            }
            CalculationLog.Add("dM2_air: {0}", result);
            return result;
        }

        /// <summary>
        /// Mass-loss rate per unit slick area into the water, scaled by solubility. Example:
        /// breedte 50 and diepte 5 give √(1e-9 × 10) = 1e-4, so the rate is 1e-4 × Oplosbaarheid.
        /// </summary>
        public double DM2_H2O(TStof inStof)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            double result;

            // The 1e-12 keeps the division finite when diepte is 0.
            result = Math.Sqrt((1e-9 * Convert.ToDouble(((WaterSystemUnitData)data).breedte.propertyStandardValue) / (Convert.ToDouble(((WaterSystemUnitData)data).diepte.propertyStandardValue)+0.000000000001)));

            // Floors the factor at 2√(1e-9/π) ≈ 3.57e-5. Example: breedte 1 and diepte 5 give
            // about 1.41e-5, which is raised to that floor.
            result = Math.Max(2 * Math.Sqrt(1e-9 / Math.PI), result);

            CalculationLog.Add("dM2_H2O: {0}", result * inStof.Oplosbaarheid);

            return result * inStof.Oplosbaarheid;

        }
        /// <summary>
        /// 1D toxic volume. It finds the distance xRes at which the concentration drops to LC50,
        /// converts it to the volume breedte × diepte × xRes, and returns the larger of that and a
        /// static volume. Here M is the dissolution rate and T the dissolve time when called from
        /// BerekenToxVolumeContaminatie.
        /// </summary>
        public double BerekenTox_1D(QMFT QMFTin)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTin);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double toxiciteit;
            double cA, cB, cMax, dc_dsqrtx_1D, xA, tA;
            double xb, xRes, V_dynamical_1D, V_static_1D;

            toxiciteit = QMFTin.Stof.LC50;
            CalculationLog.Add("1D: toxiciteit: {0}", toxiciteit);

            dc_dsqrtx_1D = Berekendcdx05_1D(QMFTin.M);
            CalculationLog.Add("1D: dc_dsqrtx_1D: {0}", dc_dsqrtx_1D);

            // The near point xA is fixed at 0.1. cA is the concentration there at the time
            // TOptimaal returns for it.
            xA = 0.1;
            CalculationLog.Add("1D: xA: {0}", xA);
            tA = TOptimaal(xA);
            CalculationLog.Add("1D: tA: {0}", tA);

            cA = BerekenConc_1D(QMFTin.M, xA, tA);
            CalculationLog.Add("1D: cA: " + cA);

            // The far point xb = 4·Dx/u is where the far-field form c = dc_dsqrtx_1D / √x is
            // evaluated. Example: Dx = 10 and u = 0.5 give xb = 80.
            xb = 4 * dispersieX / stroomsnelheid;
            CalculationLog.Add("1D: xB: {0}", xb);
            cB = dc_dsqrtx_1D / Math.Sqrt(xb);
            CalculationLog.Add("1D: cB: {0}", cB);

            // The maximum concentration is the mass spread over the flow that passes during T +
            // DThaven, raised to at least cA.
            cMax = QMFTin.M / ((QMFTin.T + DThaven) * breedte * diepte * stroomsnelheid);
            CalculationLog.Add("1D: cMax: {0}", cMax);
            cMax = Math.Max(cMax, cA);
            CalculationLog.Add("1D: cMax: {0}", cMax);

            // If even cMax stays below LC50, there is no toxic reach. If cB < LC50, xRes is
            // interpolated linearly in 1/x between (xA, cA) and (xb, cB): toxiciteit = cA gives xA
            // and toxiciteit = cB gives xb. Otherwise c = dc_dsqrtx_1D / √x is inverted to give x
            // = (dc_dsqrtx_1D / toxiciteit)².
            if (cMax < toxiciteit)
                xRes = 0;
            else
                if (cB < toxiciteit)
                xRes = 1 / (1 / xA + (toxiciteit - cA) / (cB - cA) * (1 / xb - 1 / xA));
            else
                xRes = Math.Pow((dc_dsqrtx_1D / toxiciteit), 2);
            CalculationLog.Add("1D: xRes = " + xRes);

            V_dynamical_1D = breedte * diepte * xRes;
            CalculationLog.Add("1D: Vdynamisch: {0}", V_dynamical_1D);

            // Math.Exp(0) is 1, so the denominator is toxiciteit × √(π/4) ≈ 0.886 × toxiciteit.
            V_static_1D = QMFTin.M / (toxiciteit * Math.Sqrt(0.25 * (Math.PI * Math.Exp(0))));
            CalculationLog.Add("1D: VStatisch: {0}", V_static_1D);

            return Math.Max(V_static_1D, V_dynamical_1D);
        }

        /// <summary>
        /// Returns the positive root t of u²t² + 2·Dx·t − x² = 0. Example: Dx = 10, u = 1 and x =
        /// 0.1 give (√100.01 − 10) / 1 ≈ 0.0005. A flow speed of 0 yields NaN.
        /// </summary>
        public double TOptimaal(double x)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);

            return (-dispersieX + Math.Sqrt(Math.Pow(dispersieX, 2) + Math.Pow(stroomsnelheid * x, 2))) / Math.Pow((stroomsnelheid), 2);
        }

        /// <summary>
        /// Coefficient of the far-field 1D form c = result / √x, used for cB and for the last
        /// branch in BerekenTox_1D. Example: breedte 10, diepte 2, Dx = 10 and u = 1 give M /
        /// (40√(10π)) ≈ M / 224.
        /// </summary>
        public double Berekendcdx05_1D(double M)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);

            return M / (breedte * diepte * 2 * Math.Sqrt(Math.PI * dispersieX / stroomsnelheid));
        }

        /// <summary>
        /// The concentration at (x, t) is the product of the amplitude F1 and the exponential F2.
        /// </summary>
        public double BerekenConc_1D(double m, double x, double t)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            return (BerekenF1_1D(m, t) * BerekenF2(x, t));
        }

        /// <summary>
        /// Amplitude m·k1 / √t. Berekenk1_1D is evaluated twice, once for the log line and once for
        /// the return value, so its log entries appear twice.
        /// </summary>
        public double BerekenF1_1D(double m, double t)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            CalculationLog.Add("F1_1D = {0}", m * Berekenk1_1D(m, t) / Math.Sqrt(t));

            return m * Berekenk1_1D(m, t) / Math.Sqrt(t);
        }

        /// <summary>
        /// Depends only on the channel width, depth and dispersieX; the m and t parameters do not
        /// enter the result.
        /// </summary>
        public double Berekenk1_1D(double m, double t)
        {
            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);

            CalculationLog.LogMethodName(data.naam.propertyValue);

            CalculationLog.Add("K1_1D = {0}", 1 / (breedte * diepte * 2 * Math.Sqrt(Math.PI * dispersieX)));

            return 1 / (breedte * diepte * 2 * Math.Sqrt(Math.PI * dispersieX));
        }

        /// <summary>
        /// Equals 1 at x = u·t and decreases as x moves away from the advected position.
        /// </summary>
        public double BerekenF2(double x, double t)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);

            return Math.Exp(-Math.Pow((x - stroomsnelheid * t), 2) * k2 / t);
        }
        /// <summary>
        /// 2D toxic volume. The concentration falls as M·F1/√x, M·F2/x or M·F3/x² (coefficients
        /// from Berekendcdx05_2D, Berekendcdx_2D and Berekendcdx2_2D), and the regime at LC50 gives
        /// the distance xRes. That distance can be replaced by a bound based on plume width and
        /// travel distance, and is then converted to a cloud volume Vwolk.
        /// </summary>
        public double BerekenTox_2D(QMFT QMFTin)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTin);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);
            double dispersieY = AlgorithmHelper.CDouble(WU.dispersieY.propertyStandardValue);
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);

            double toxiciteit;
            double xTmp, xRes, dc_dsqrtx_2D, dcdx_2D, dcdx05_2D;
            double xx2_x, xx_x05, cx2_x, cx_x05;
            double bTmp, Vwolk;

            toxiciteit = QMFTin.Stof.LC50;
            CalculationLog.Add("2D: toxiciteit: {0}", toxiciteit);

            dc_dsqrtx_2D = Berekendcdx2_2D(QMFTin.M);
            CalculationLog.Add("2D: F1 (is actually F3!!!!): {0}", dc_dsqrtx_2D);
            dcdx_2D = Berekendcdx_2D(QMFTin.M);
            CalculationLog.Add("2D: dcdx_2D (is actually F2): {0}", dcdx_2D);
            dcdx05_2D = Berekendcdx05_2D(QMFTin.M);
            CalculationLog.Add("2D: dcdx05_2D (is actually F1): {0}", dcdx05_2D);

            // xx2_x is where M·F2/x equals M·F3/x², and xx_x05 is where M·F1/√x equals M·F2/x.
            // cx2_x and cx_x05 are the concentrations at those two crossover points.
            xx2_x = (dc_dsqrtx_2D / dcdx_2D);
            CalculationLog.Add("2D: xx2_x: {0}", xx2_x);
            xx_x05 = Math.Pow(dcdx_2D / dcdx05_2D, 2);
            CalculationLog.Add("2D: xx_x05: {0}", xx_x05);

            cx2_x = (QMFTin.M * dc_dsqrtx_2D) / Math.Pow(xx2_x, 2);
            CalculationLog.Add("2D: cx2_x: {0}", cx2_x);
            cx_x05 = (QMFTin.M * dcdx05_2D) / Math.Sqrt(xx_x05);
            CalculationLog.Add("2D: cx_x05: {0}", cx_x05);

            // Each branch inverts its own regime at c = LC50: √x form → x = (M·F1/tox)², 1/x form
            // → x = M·F2/tox, 1/x² form → x = √(M·F3/tox).
            if (cx_x05 < toxiciteit)
            {
                if (cx2_x < toxiciteit)
                {
                    xRes = Math.Sqrt(QMFTin.M * dc_dsqrtx_2D / toxiciteit);
                    CalculationLog.Add("2D: F3 xRes: {0}", xRes);
                }
                else
                {
                    xRes = QMFTin.M * dcdx_2D / toxiciteit;
                    CalculationLog.Add("2D: F2 xRes: {0}", xRes);
                }
            }
            else
            {
                xRes = Math.Pow((QMFTin.M * dcdx05_2D / toxiciteit), 2);
                CalculationLog.Add("2D: F1 xRes: {0}", xRes);
            }

            // Once the plume width bTmp*sqrt(xTmp) exceeds the channel width, the distance is
            // recomputed for a fully mixed cross-section.
            xTmp = Math.Pow(QMFTin.M / (toxiciteit * diepte * 2 * Math.Sqrt(Math.PI * dispersieY / stroomsnelheid)), (2.0 / 3.0));
            CalculationLog.Add("2D: xTmp: {0}", xTmp);
            bTmp = (2 * Math.Sqrt(Math.PI * dispersieY / stroomsnelheid));
            CalculationLog.Add("2D: bTmp: {0}", bTmp);
            if (bTmp * Math.Sqrt(xTmp) > breedte)
            {
                xTmp = QMFTin.M / (toxiciteit * diepte * breedte);
                CalculationLog.Add("2D: xTmp: {0}", xTmp);
            }
            // xTmp replaces xRes only when it lies within the distance the flow travels in T +
            // DThaven.
            if (xTmp <= (stroomsnelheid * (QMFTin.T + DThaven)))
            {
                xRes = xTmp;
                CalculationLog.Add("2D: xRes: {0}", xRes);
            }

            // Converts the distance to a volume. Example: with xx_x05 = 100, xRes = 40 gives 0.5 ×
            // 40 × 0.6 × breedte = 12·breedte, and xRes = 200 gives breedte × (200 − 50) =
            // 150·breedte.
            if (xRes <= xx_x05)
            {
                Vwolk = (0.5 * xRes) * ((xx_x05 - xRes) / xx_x05) * breedte;
                CalculationLog.Add("2D: Vwolk: {0}", Vwolk);
            }
            else
            {
                Vwolk = breedte * (xRes - 0.5 * xx_x05);
                CalculationLog.Add("2D: Vwolk: {0}", Vwolk);
            }
            CalculationLog.Add("2D: Vwolk: {0}", Vwolk);
            return Vwolk;
        }

        /// <summary>
        /// M is not used here; callers multiply by M themselves (see BerekenTox_2D).
        /// </summary>
        public double Berekendcdx05_2D(double M)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);

            return 1 / (breedte * diepte * 2 * Math.Sqrt(Math.PI * dispersieX / stroomsnelheid));
        }

        /// <summary>
        /// Coefficient F2 of the middle 2D regime c = M·F2 / x. It grows with flow speed and falls
        /// with depth and √(Dx·Dy), and M is not used.
        /// </summary>
        public double Berekendcdx_2D(double M)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double stroomsnelheid = AlgorithmHelper.CDouble(WU.stroomsnelheid.propertyStandardValue);
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double dispersieY = AlgorithmHelper.CDouble(WU.dispersieY.propertyStandardValue);
            double breedte = AlgorithmHelper.CDouble(WU.breedte.propertyStandardValue);

            return 0.1 * (0.4 + Math.Pow(stroomsnelheid, 0.85)) / (diepte * Math.Sqrt(dispersieX * dispersieY)) * (Math.Sqrt(dispersieX * dispersieY) + dispersieX * dispersieY / (1000 * (0.1 + stroomsnelheid)) + breedte) / breedte;
        }

        /// <summary>
        /// Coefficient F3 of the outer 2D regime c = M·F3 / x², and M is not used. Example: diepte
        /// 2 and Dy/Dx = 0.25 give 0.235 / (2 × 0.5) = 0.235.
        /// </summary>
        public double Berekendcdx2_2D(double M)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);

            WaterSystemUnitData WU = (WaterSystemUnitData)this.data;
            double diepte = AlgorithmHelper.CDouble(WU.diepte.propertyStandardValue);
            double dispersieX = AlgorithmHelper.CDouble(WU.dispersieX.propertyStandardValue);
            double dispersieY = AlgorithmHelper.CDouble(WU.dispersieY.propertyStandardValue);

            return 0.235 / (diepte * Math.Sqrt(dispersieY / dispersieX));
        }

        /// <summary>
        /// Validates every property of the node's data by reflection, adding an error for each
        /// unfilled or duplicate field. It keeps going after a failure so all errors get reported,
        /// and returns false if any check failed.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool result = true;
            var v = data.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in v)
            {
                // Properties that are not a PropertyDataStruct are only checked for being equal to
                // the NoData text.
                TorvoVo.subgraphing.PropertyDataStruct prop = propertyInfo.GetValue(data, null) as TorvoVo.subgraphing.PropertyDataStruct;

                if (prop == null)
                {
                    if (TorvoVo.Resources.strings.NoData.Equals(propertyInfo.GetValue(data, null)))
                    {
                        AddPropertyErrorMessage(this, propertyInfo.Name, TorvoVo.Resources.strings.NoData);
                        Calculation.AddErrorInfo(TorvoVo.Resources.strings.NoData, this, Calculation.ErrorComponentType.Unit);
                        result = false;
                    }
                    continue;
                }

                // Hidden properties are not validated at all.
                if (prop.propertyVisible)
                { 
                    // A property counts as unfilled when either its value or its description
                    // equals the NoData text.
                    if (Resources.strings.NoData.Equals(prop.propertyValue) || Resources.strings.NoData.Equals(prop.PropertyValueDescription))
                    {
                        //the harbour props don't have to be filled when haven="false"
                        if (prop.propertyName.ToLower().Equals("lengte haven") || prop.propertyName.ToLower().Equals("breedte haven") || prop.propertyName.ToLower().Equals("dispersie in haven") || prop.propertyName.ToLower().Equals("afstand tot hoofdstroom"))
                        {
                            WaterSystemUnitData wsData = data as WaterSystemUnitData;
                            if (wsData != null)
                            {
                                // Harbour fields may stay empty only when haven holds the text of
                                // TTrueFalse.False. If the data is not WaterSystemUnitData, they
                                // are reported like any other field.
                                if (wsData.haven.propertyValue == TTrueFalse.False.ToString())
                                    continue; //these props may be nodata
                            }
                            //when haven=="true" then this code is applicable
                            AddPropertyErrorMessage(this, propertyInfo.Name, Resources.strings.NoData);
                            Calculation.AddErrorInfo(propertyInfo.Name + " " + Resources.strings.NoData, this, Calculation.ErrorComponentType.Unit); //for show the error on backgroundworker
                            result = false;
                            continue;  //otherwise we are validating all  props, not neccessary
                        }
                        else {
                            AddPropertyErrorMessage(this, propertyInfo.Name, Resources.strings.NoData);
                            Calculation.AddErrorInfo(propertyInfo.Name + " " + Resources.strings.NoData, this, Calculation.ErrorComponentType.Unit); //for show the error on backgroundworker
                            result = false;
                            continue;  //otherwise we are validating all  props, not neccessary
                        }

                    }

                    //after the previous if clause, so there must have been value chosen
                    if (string.Compare(prop.propertyName.ToLower(), "naam", StringComparison.CurrentCultureIgnoreCase) == 0 || string.Compare(prop.propertyName.ToLower(), "identificatie", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        //Naam must be filled and must be unique
                        string error;
                        // The data name and the label under the node are both checked for
                        // duplicates. This runs for the naam property and for the identificatie
                        // property alike, so one duplicate can be reported once for each of them.
                        if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, data.naam.propertyValue, out error))
                        {
                            result = false;

                            Calculation.AddPropertyError(error);
                            Calculation.AddErrorInfo(error, this, Calculation.ErrorComponentType.Unit); //for show the error on backgroundworker
                            
                        }

                        if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, this.BottomLabel.Text, out error))
                        {
                            result = false;

                            Calculation.AddPropertyError(error);
                            Calculation.AddErrorInfo(error, this, Calculation.ErrorComponentType.Unit); //for show the error on backgroundworker                      
                        }

                    }
                }


            }          
            return result;
      

        }    }
}

/*
 * Base for process units that pass a release scenario, a QMFT carrying F, V, M and T, on to the
 * units attached to their ports. BerekenOntwikkelingen splits the incoming F between the
 * doorstromen and bufferen ports, using fractions looked up in Constant.AfsluiterFaalKans by the
 * unit's afsluiter settings, and sends each split copy onward. It then sends the rest through the
 * overstromen port after taking off the unit's bergend volume. A scenario goes on recursively to
 * another ProteusUnitNode or ends in a WaterSystemUnitNode's BerekenEffecten, and a copy that runs
 * out of F, V, M or T is logged as ending without effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.DataModel;
using Northwoods.Go;
using System.Resources;
using TorvoVo.Resources;
using TorvoVo.DataUtils;
using TorvoVo.subgraphing;

namespace TorvoVo.nodes
{
    [Serializable]
    public abstract class ProteusUnitNode : APUNode
    {
        #region Basical

        /// <summary>
        /// Typed view of data. It is null when data is not a ProteusUnitData, and every member that
        /// reads UnitData depends on this cast.
        /// </summary>
        private ProteusUnitData UnitData { get { return data as ProteusUnitData; } }

        public ProteusUnitNode()
            : base()
        {
        }

        public virtual void SetOppervlak(double Value)
        {
        }

        // inheritable method to calculate both waterlozingen AND stofeigenschappen
        public virtual int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            // Returns eQMFTPathError as soon as a path append fails and Succes otherwise; codes
            // returned by the downstream calls do not affect it. QMFTIn is changed in place, so
            // the caller sees its reduced F and, when the overstromen route runs, its reduced V, M
            // and T.
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            // record MFT 
            QMFTIn.RecordMFT();

            //check self (get default factors: doorstroom, bufferen, overstorm and omloop)
            // check if upstream unit(s) or downstream unit(s) are connected if so then
            //  a) create a new QMFT with factor of user input factor
            //  b) update current QMFT with factor (1 - user input)
            //  c) call BerekenOntwikkelingen for given upstream/downstream unit
            // if no releases calculated, report as for every scenario
            // return 0 if all calculations succesfull

            Double BufferVrijkomendStroomFractie = 0;
            // Each fraction stays 0 when its port has no attached unit, and that skips the whole
            // matching branch below.
            Double DoorstroomVrijkomendStroomFractie = 0;
            Double StroomFractieInDownstreamUnit;
            object nextAttachedUnit_Doorstromen = null;
            object nextAttachedUnit_Bufferen = null;
            object nextAttachedUnit_Overstromen = null;

            nextAttachedUnit_Doorstromen = GetNextAttachedUnit((int)APUNodePorts.Doorstromen);
            nextAttachedUnit_Bufferen = GetNextAttachedUnit((int)APUNodePorts.Bufferen);
            nextAttachedUnit_Overstromen = GetNextAttachedUnit((int)APUNodePorts.Overstromen);

            if (nextAttachedUnit_Doorstromen != null)
            {
                // Row 2 of the table is used for doorstromen and row 1 for bufferen, each indexed
                // by the unit's own afsluiter value.
                DoorstroomVrijkomendStroomFractie = Constant.AfsluiterFaalKans[2, UnitData.afsluiterDoorstromen.ToInt()];
                CalculationLog.LogMethodName("   Doorstromen pD: " + DoorstroomVrijkomendStroomFractie.ToString(), QMFTIn);
            }

            if (nextAttachedUnit_Bufferen != null)
            {
                BufferVrijkomendStroomFractie = Constant.AfsluiterFaalKans[1, UnitData.afsluiterBufferen.ToInt()];
                CalculationLog.LogMethodName("   Bufferen pB: " + BufferVrijkomendStroomFractie.ToString(), QMFTIn);
            }


            #region doorstromen

            QMFT QMFTnw;

            // The tiny threshold works as a test for a positive fraction. Example: F 1 and pD 0.1
            // give a copy with F 0.1 sent onward, while QMFTIn keeps F 0.9 for the steps below.
            if (DoorstroomVrijkomendStroomFractie > 0.00000000000000000001)
            {
                QMFTnw = QMFTIn.Copy();
                QMFTnw.F = QMFTnw.F * DoorstroomVrijkomendStroomFractie;
                QMFTIn.F = (1 - DoorstroomVrijkomendStroomFractie) * QMFTIn.F;
                CalculationLog.LogMethodName("   Doorstromen QMFTIn corrected for pD: ", QMFTIn);
                CalculationLog.LogMethodName("   Doorstromen QMFTnw: ", QMFTnw);
                // The copy goes on only if all four quantities are positive and the path append
                // succeeds; otherwise the scenario is logged as ending here.
                if ((QMFTnw.F > 0) && (QMFTnw.V > 0) && (QMFTnw.M > 0) && (QMFTnw.T > 0))
                {
                    if (!QMFTnw.AppendPathSuccess((int)APUNodePorts.Doorstromen, (nextAttachedUnit_Doorstromen as APUNode).data.Id))
                        return (int)DALDAVELErrors.eQMFTPathError;
                    CalculationLog.LogMethodName("   Doorstromen calling next unit with QMFTnw: ", QMFTnw);
                    // ProteusUnitNode is tested first, so a unit of both kinds is handled as a
                    // process unit. An attached unit of neither kind is skipped without a log
                    // entry.
                    if (InheritsFrom(nextAttachedUnit_Doorstromen.GetType(), typeof(ProteusUnitNode)))
                        (nextAttachedUnit_Doorstromen as ProteusUnitNode).BerekenOntwikkelingen(QMFTnw);
                    else if (InheritsFrom(nextAttachedUnit_Doorstromen.GetType(), typeof(WaterSystemUnitNode)))
                        (nextAttachedUnit_Doorstromen as WaterSystemUnitNode).BerekenEffecten(QMFTnw);
                }
                else
                {
                    CalculationLog.LogMethodName("      No Ontwikkelingen or Effecten for QMFTnw : ", QMFTnw);

                    ReportNoEffectsForScenario(QMFTIn);
                }
            }

            #endregion

            #region bufferen

            // This split works on F as already reduced by doorstromen. Example: with F 0.9 left
            // and pB 0.2, the copy gets 0.18 and QMFTIn keeps 0.72.
            if (BufferVrijkomendStroomFractie > 0.00000000000000000001)
            {
                // QMFTIn updaten met de corrected factor
                // QMFTnw aanmaken en de waarden corrigeren met de faalkans
                // Roep functie nieuwe unit 
                QMFTnw = QMFTIn.Copy();
                QMFTnw.F = QMFTnw.F * BufferVrijkomendStroomFractie;
                QMFTIn.F = (1 - BufferVrijkomendStroomFractie) * QMFTIn.F;
                CalculationLog.LogMethodName("   Doorstromen QMFTIn corrected for pB: ", QMFTIn);
                // The buffer volume is taken from the copy's V only. QMFTIn.V stays unchanged, and
                // the fraction below depends on that.
                QMFTnw.V = QMFTnw.V - UnitData.bufferendVolume.ToDouble();
                CalculationLog.LogMethodName("   Bufferen QMFTnw.V corrected for buffer volume: ", QMFTnw);
                Double fraction = 1;
                // M and T are scaled by the share of volume left only when afsluiterBufferen is
                // above 0. Example: V 100 and bufferendVolume 40 give V 60 and fraction 0.6. With
                // afsluiterBufferen 0 the fraction stays 1, so M and T are kept even though V is
                // reduced.
                if (UnitData.afsluiterBufferen.ToInt() > 0)
                {
                    fraction = QMFTnw.V / QMFTIn.V;
                    CalculationLog.Add("   (buffer calculation) fractie = {0}" , new object[] { fraction });
                    CalculationLog.LogMethodName("   (buffer calculation) QMFTnw =", QMFTnw);
                    CalculationLog.LogMethodName("   (buffer calculation) QMFTIn = ", QMFTIn);

                }
                QMFTnw.M = fraction * QMFTnw.M;
                QMFTnw.T = fraction * QMFTnw.T;
                CalculationLog.LogMethodName("   Buffering QMFTnw: ", QMFTnw);
                // A buffer volume of at least V leaves V at or below 0, so the copy is not
                // forwarded.
                if ((QMFTnw.F > 0) && (QMFTnw.V > 0) && (QMFTnw.M > 0) && (QMFTnw.T > 0))
                {
                    if (!QMFTnw.AppendPathSuccess((int)APUNodePorts.Bufferen, (nextAttachedUnit_Bufferen as APUNode).data.Id))
                        return (int)DALDAVELErrors.eQMFTPathError;
                    CalculationLog.LogMethodName("   Buffering calling next unit with QMFTnw: ", QMFTnw);
                    if (InheritsFrom(nextAttachedUnit_Bufferen.GetType(), typeof(ProteusUnitNode)))
                        (nextAttachedUnit_Bufferen as ProteusUnitNode).BerekenOntwikkelingen(QMFTnw);
                    else if (InheritsFrom(nextAttachedUnit_Bufferen.GetType(), typeof(WaterSystemUnitNode)))
                        (nextAttachedUnit_Bufferen as WaterSystemUnitNode).BerekenEffecten(QMFTnw);
                }
                else
                {
                    CalculationLog.LogMethodName("      No Ontwikkelingen or Effecten for QMFTnw : ", QMFTnw);
                    ReportNoEffectsForScenario(QMFTIn);
                }
            }

            #endregion

            #region overstromen (default)

            //Default route downstream
            if (QMFTIn.F > 0 && nextAttachedUnit_Overstromen != null)
            {
                // Overstromen works with whatever F is left after both splits. It runs only when a
                // unit is attached; otherwise the remaining scenario ends here without a log
                // entry.
                double volume = GetActualBergendVolume(QMFTIn);

                QMFTIn.V = QMFTIn.V - volume;
                StroomFractieInDownstreamUnit = 1;
                if (volume > 0)
                {
                    // V was already reduced, so this is the share of the original volume that
                    // flows on. Example: V 100 and bergend volume 30 leave V 70 and a fraction of
                    // 0.7 for M and T. A volume above V makes V negative, and the check below then
                    // stops the scenario.
                    StroomFractieInDownstreamUnit = QMFTIn.V / (QMFTIn.V + volume);
                    CalculationLog.Add("   fractie = {0}" , new object[] { StroomFractieInDownstreamUnit });
                    CalculationLog.Add("   bergend V = {0}" , new object[] { volume });
                    CalculationLog.Add("   QMFTIn.V = {0}" , new object[] { QMFTIn.V });
                }
                QMFTIn.M = StroomFractieInDownstreamUnit * QMFTIn.M;
                QMFTIn.T = StroomFractieInDownstreamUnit * QMFTIn.T;
                CalculationLog.LogMethodName("   Overstromen QMFTIn: ", QMFTIn);
                if ((QMFTIn.F > 0) && (QMFTIn.V > 0) && (QMFTIn.M > 0) && (QMFTIn.T > 0))
                {
                    if (!QMFTIn.AppendPathSuccess((int)APUNodePorts.Overstromen, (nextAttachedUnit_Overstromen as APUNode).data.Id))
                        return (int)DALDAVELErrors.eQMFTPathError;
                    CalculationLog.LogMethodName("   Overstromen calling next unit with QMFTIn: ", QMFTIn);
                    if (InheritsFrom(nextAttachedUnit_Overstromen.GetType(), typeof(ProteusUnitNode)))
                        (nextAttachedUnit_Overstromen as ProteusUnitNode).BerekenOntwikkelingen(QMFTIn);
                    else if (InheritsFrom(nextAttachedUnit_Overstromen.GetType(), typeof(WaterSystemUnitNode)))
                        (nextAttachedUnit_Overstromen as WaterSystemUnitNode).BerekenEffecten(QMFTIn);
                }
                else
                {
                    CalculationLog.LogMethodName("      No Ontwikkelingen or Effecten for QMFTIn : ", QMFTIn);

                    ReportNoEffectsForScenario(QMFTIn);
                }
            }

            #endregion

            return (int)DALDAVELErrors.Succes;
        }

        /// <summary>
        /// Returns bergendVolume unchanged unless three things hold: the scenario is SCE_KRAKEN,
        /// this node is a BulkOpslagNode, and installationID resolves to a BulkOpslagTankNode. In
        /// that case it adds the tank's volume per unit of height times the tankput height above
        /// the tank's ground level, never less than 0.
        /// </summary>
        private double GetActualBergendVolume(QMFT QMFTIn)
        {
            double volume = UnitData.bergendVolume.ToDouble();

            if (QMFTIn.scenarioID == ((int)TScenarios.SCE_KRAKEN).ToString())
            {
                var bulkNode = this as BulkOpslagNode;
                if (bulkNode != null)
                {
                    var tank = Calculation.GetNodeById(QMFTIn.installationID) as BulkOpslagTankNode;
                    if (tank != null)
                    {
                        var tankData = tank.UnitData;

                        double tankVolume = tankData.Volume.ToDouble();
                        double tankHeight = tankData.HoogteVanDeTank.ToDouble();
                        double tankBottomHeight = tankData.HoogteGrondvlak.ToDouble();
                        double volumeInstroom = tankVolume / tankHeight;
                        double tankputHeight = bulkNode.HoogteTankput();

                        // Example: Volume 1000 and HoogteVanDeTank 10 give 100 per unit of height.
                        // A tankput height of 2 with HoogteGrondvlak 0.5 then adds 150, and a
                        // tankput below the ground level adds 0.
                        double extraVolume = Math.Max(0, volumeInstroom * (tankputHeight - tankBottomHeight));

                        double newVolume = extraVolume + volume;

                        CalculationLog.LogMethodName($"Instantaanfalen on tank {tank.UniqueId} added extra volume {extraVolume}, " +
                            $"creating total bergendvolume {newVolume}.");

                        return newVolume;
                    }
                }
            }

            return volume;
        }

        /// <summary>
        /// Writes one log line naming the scenario, the risk node taken from riskUnitID, and this
        /// node as the place where it ended. The scenario name comes from casting the parsed
        /// scenarioID to TScenarios.
        /// </summary>
        private void ReportNoEffectsForScenario(QMFT QMFTIn)
        {
            CalculationLog.Add(
                               "======================= SCENARIO " + ((TScenarios)int.Parse(QMFTIn.scenarioID)) + " started in risk node " +
                               Calculation.GetNodeShortNameById(QMFTIn.riskUnitID) + " | " +
                               Calculation.GetNodeOmschrijvingById(QMFTIn.riskUnitID) +
                               " ENDED in node " + Identity + " | " +
                               Calculation.GetNodeOmschrijvingById(data.Id) + " WITHOUT EFFECT IN WATERSYSTEM =================");
        }

        #endregion

        #region Values

        /// <summary>
        /// Gives a nonzero duration only when Vlampunt equals the text of Knietingevuld, K1 or K2;
        /// any other value returns 0. The duration is the smaller of M_in/BBS and a time chosen by
        /// area, and each area threshold is checked only after the one before it is exceeded.
        /// </summary>
        public double BepaalBrandDuur(TStof AStof, double BBS, double M_in, double Oppervlak, double OKlein, double OMedium, double OGroot, double TMinimumBlustijd, double TKlein, double TMedium, double TGroot)
        {
            Double Result = 0;
            Double tmpResult;

            if ((AStof.Vlampunt == TVlamPunt.Knietingevuld.ToString())
                        || (AStof.Vlampunt == TVlamPunt.K1.ToString())
                        || (AStof.Vlampunt == TVlamPunt.K2.ToString()))
            {
                Double TBBS = M_in / BBS;
                tmpResult = TMinimumBlustijd;
                // Example: with OKlein 10, OMedium 100 and OGroot 1000, Oppervlak 50 picks TKlein,
                // and Oppervlak 10 or less keeps TMinimumBlustijd. With M_in 200 and BBS 10, TBBS
                // is 20 and wins whenever the chosen time is larger.
                if (Oppervlak > OKlein)
                {
                    tmpResult = TKlein;
                    if (Oppervlak > OMedium)
                    {
                        tmpResult = TMedium;
                        if (Oppervlak > OGroot)
                        {
                            tmpResult = TGroot;
                        }
                    }
                }
                Result = Math.Min(TBBS, tmpResult);
            }
            else
            {
                Result = 0;
            }

            CalculationLog.Add("   Brandduur = {0}" , new object[] { Result });

            return Result;
        }

        #endregion

        #region getValues

        // BerekenOntwikkelingenTotaleEmissie
        public virtual int RekenMR()
        {
            // The base version only logs and returns 0; overriding classes supply the real work.
            CalculationLog.LogMethodName(data.naam.propertyValue);

            return 0;
        }

        public virtual int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            // Leaves RescQMFT untouched and returns 0, so a unit that does not override it
            // contributes no base scenarios.
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            return 0;
        }

        #endregion
    }
}

/*
 * Models a ship parcel-cargo transfer node in a Northwoods Go diagram and computes the
 * packaging-failure release scenarios for the substances it handles. GetAllStofs turns the
 * substance table into StofRegister, where row 0 holds units and each later row holds one
 * substance. BerekenBasisscenarios walks that register and sets AantalOverslagen before each
 * FalenVerpakking call, which adds one QMFT per record (two for tanktainers) to a shared list.
 * RekenMR drives these steps, then sets the split fractions pO, pb and pd. It hands each QMFT to
 * BerekenOntwikkelingen, which forwards scaled copies to the units attached on ports 0, 1 and 2.
 */
using TorvoVo.DataUtils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.Database;
namespace TorvoVo.nodes
{
    [Serializable]
    public class OverslagSchipStukgoedNode : OverslagNode
    {

        #region Fields

        /// <summary>
        /// Share of a release forwarded through port 0, the overstromen port. It is set in RekenMR
        /// and read in BerekenOntwikkelingen, so it stays 0 until RekenMR has set it.
        /// </summary>
        double pO;
        /// <summary>
        /// Share of a release forwarded through port 1, the bufferen port, set and read like pO.
        /// </summary>
        double pb;
        /// <summary>
        /// Share of a release forwarded through port 2, the doorstromen port, set and read like pO.
        /// </summary>
        double pd;

        #endregion

        #region Constructor

        public OverslagSchipStukgoedNode()
            : base()
        {
            // Must run before the port setup below, which fetches ports 0 to 2 by position from
            // Ports.
            Initialize(null, "MR_OSchipStuk", "",
                       Resources.GeneralForm.Node_TransferShipParcelcargo, 0, 3);
            data = new OverslagSchipStukgoedData();
            // The node name doubles as the prefix of error keys and progress labels during
            // calculation.
            data.naam.propertyValue = Resources.GeneralForm.Node_TransferShipParcelcargo;
            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            // These port roles match the routing in BerekenOntwikkelingen: port 0 gets pO, port 1
            // gets pb and port 2 gets pd.
            PortsUtl.setOverstromenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            PortsUtl.setBufferenPort((GoGeneralNodePort)Ports.ElementAt(1), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)Ports.ElementAt(2), true);
            SetPortSN(true, true, true);
         }

        #endregion

        #region Overrides

        public override void InitTooltipText()
        {
            ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_TransferShipParcelcargo;
        }

        public override bool isAllFieldsFilledByUser()
        {
            bool result = true;
            // A base failure only clears the result and does not return early, so this node's own
            // substance error is still recorded.
            if (!base.isAllFieldsFilledByUser())
                result = false;

            OverslagSchipStukgoedData data0 = data as OverslagSchipStukgoedData;
            // Row 0 carries the unit info, so fewer than two rows means no substance was entered;
            // a null table counts the same.
            if (data0.StoffenSubData == null || data0.StoffenSubData.Rows.Count < 2)
            {
                result = false;
                // The error key has the form "node name:property name" and is used for both the
                // error list and the property error.
                string s = string.Format("{0}:{1}", data.naam.propertyValue, data0.Stoffen.propertyName);
                Calculation.AddErrorInfo(s, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(s);
            }
            return result;
        }

        public override void GetAllStofs(string parent = null)
        {
            // The register is rebuilt from scratch on each call, so substances from an earlier run
            // are dropped.
            StofRegister = new Tstofregister();

            OverslagSchipStukgoedData data0 = data as OverslagSchipStukgoedData;

            TStofstroomoverslag stofstroomoverslag;
            Components component;
            string[] units = null;
            if (data0.StoffenSubData.Rows.Count > 0)
            {
                // The extraInfo of row 0 is a ';'-separated unit list; only its first entry is
                // used, for the throughput column.
                units = data0.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // Starts at 1 to skip the unit row. With only the unit row, or no rows at all, nothing
            // is added and units is never read.
            for (int i = 1; i < data0.StoffenSubData.Rows.Count; i++)
            {
                DataRow row = data0.StoffenSubData.Rows[i];
                stofstroomoverslag = new TStofstroomoverslag();
                stofstroomoverslag.stof = new TStof();
                // Throughput in col02 is converted from the entered unit to the standard unit
                // before BerekenBasisscenarios divides it into AantalOverslagen.
                stofstroomoverslag.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col02"].ToString()), units[0]);
                stofstroomoverslag.Emballage = row["col03"].ToString();
                stofstroomoverslag.Clustering = row["col04"].ToString();

                // Create a stof object
                component = FindComponent(row["col01"].ToString(), parent);
                // Fills the new TStof from the component found by the name in col01, searched
                // under parent.
                APUNode.BindStofFromDB(stofstroomoverslag.stof, component);


                StofRegister.Add(stofstroomoverslag);
            }
        }


        public override Int32 RekenMR()
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue);
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue.ToString(), 1));
            // Passing UniqueId as parent scopes the component lookups in GetAllStofs to this node.
            GetAllStofs(UniqueId);

            // Initialise MR register
            Int32 nRescn = 0;
            QMFT QMFTWRK, QMFTWRK2;
            System.Collections.Generic.List<QMFT> RescQMFT = new System.Collections.Generic.List<QMFT>();

            // ===========================================================================
            // Iterate stoffenregister berekeningen voor scenarios en ontwikkelingen
            QMFTWRK = new QMFT();
            QMFTWRK.riskUnitID = this.data.Id;
            // Fills RescQMFT with one scenario per register record, plus one extra for each
            // tanktainer record.
            nRescn = BerekenBasisscenarios(ref RescQMFT, QMFTWRK);
            // Iterate MR register


            for (int i = RescQMFT.Count - 1; i >= 0; i--)
            {
                // Walking backwards lets RemoveAt(i) drop each handled entry without shifting the
                // entries still to be visited.
                QMFTWRK2 = RescQMFT[i];
                // FalenVerpakking sets this scenario ID on the scenarios it builds.
                if (QMFTWRK2.scenarioID == ((int)TScenarios.FALEN_VERPAKKING).ToString())
                {
                    // The three fractions sum to 1. For example, SgPfractieLozingOpSchip 0.2 gives
                    // pO 0.8, pb 0.1 and pd 0.1.
                    pO = 1 - Constant.TSSC.SgPfractieLozingOpSchip;
                    pb = 0.5 * Constant.TSSC.SgPfractieLozingOpSchip;
                    pd = 0.5 * Constant.TSSC.SgPfractieLozingOpSchip;
                }

                // The fractions have to be set before this call, because BerekenOntwikkelingen
                // reads them from the fields and not from the QMFT.
                BerekenOntwikkelingen(QMFTWRK2);
                RescQMFT.RemoveAt(i);
            }

            RescQMFT = null;
            QMFTWRK = null;
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue.ToString(), 100));
            // Returns the count that BerekenBasisscenarios reported.
            return nRescn;
        }


        public override Int32 BerekenBasisscenarios(ref System.Collections.Generic.List<QMFT> RescQMFT,
                                                          QMFT BasisQMFT)
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            Int32 nRescn = 0;

            // One working QMFT serves all records and only its ss is swapped per record;
            // FalenVerpakking copies it before changing anything else.
            QMFT QMFTWRK0 = BasisQMFT.Copy();
            for (int i = 0; i <= StofRegister.Count - 1; i++)
            {
                TStofstRoomData stofrec = StofRegister[i];
                // StukgoedVerlading is refreshed from packaging and clustering first, since both
                // the transfer count below and the released mass in FalenVerpakking use it.
                stofrec.UpdateStukgoedverlading(stofrec.Emballage, stofrec.Clustering);
                // Gives the number of transfers that FalenVerpakking reads. For example, Doorzet
                // 1000 over a StukgoedVerlading of 25 gives 40.
                AantalOverslagen = stofrec.Doorzet / stofrec.StukgoedVerlading;
                QMFTWRK0.ss = stofrec;
                // nRescn keeps only the value returned by the last call.
                nRescn = FalenVerpakking(ref RescQMFT, QMFTWRK0);
            }
            QMFTWRK0 = null;

            return nRescn;
        }



       public Int32 FalenVerpakking(ref System.Collections.Generic.List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            Int32 nRescn = 0;
            QMFT QMFTWRK1;
            QMFT QMFTWRK1bis;

            // Index 0 stays in use for any clustering and packaging pair that the switch below
            // does not match.
            int IndexFreq = 0;
            QMFTWRK1 = BasisQMFT.Copy();
            QMFTWRK1.scenarioID = ((int)TScenarios.FALEN_VERPAKKING).ToString();
            // Empty or unparseable text falls back to the NietIngevuld values, which match no case
            // below.
            TClustering clustering = QMFTWRK1.ss.Clustering.Parse(TClustering.clusNietIngevuld);
            TEmballage emballage = QMFTWRK1.ss.Emballage.Parse(TEmballage.twNietIngevuld);

            // Maps clustering, then packaging, to a row of the TSSC tables. Several packagings
            // share a row; for example, bigbags in boxcontainers use the sacks row.
            switch (clustering)
            {
                case TClustering.GeenClustering:
                    switch (emballage)
                    {
                        case TEmballage.twZakken: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_GEENPALLETS; break;
                        case TEmballage.twVaten: IndexFreq = (int)DIM.SchipStuk.VATEN_GEENPALLETS; break;
                        case TEmballage.twBigbags: IndexFreq = (int)DIM.SchipStuk.BIGBAGS_GEENPALLETS; break;
                        case TEmballage.twIBC: IndexFreq = (int)DIM.SchipStuk.IBC_GEENPALLETS; break;
                        case TEmballage.twTanktainers: IndexFreq = (int)DIM.SchipStuk.TANKTAINER_VLOEISTOF;  break;
                        case TEmballage.twContainerVloeistof: IndexFreq = (int)DIM.SchipStuk.IBC_GEENPALLETS; break;
                        case TEmballage.twContainerVasteStof: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_GEENPALLETS; break; 
                    }
                    break;
                case TClustering.Pallets:
                    switch (emballage)
                    {
                        case TEmballage.twZakken: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_PALLETS; break;
                        case TEmballage.twVaten: IndexFreq = (int)DIM.SchipStuk.VATEN_PALLETS; break;
                        case TEmballage.twContainerVasteStof: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_PALLETS; break;
                    }
                    break;
                case TClustering.Boxcontainers:
                    switch (emballage)
                    {
                        case TEmballage.twZakken: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_DROOGECON_; break;
                        case TEmballage.twVaten: IndexFreq = (int)DIM.SchipStuk.VATEN_DROOGECON_; break;
                        case TEmballage.twBigbags: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_DROOGECON_; break;
                        case TEmballage.twIBC: IndexFreq = (int)DIM.SchipStuk.VATEN_DROOGECON_; break;
                        case TEmballage.twContainerVloeistof: IndexFreq = (int)DIM.SchipStuk.VATEN_DROOGECON_; break; // index 10 : "NatteContainers"
                        case TEmballage.twContainerVasteStof: IndexFreq = (int)DIM.SchipStuk.ZAKKEN_DROOGECON_; break; // index 9 : "DroogeContainers"
                    }
                    break;
            }

            // The frequency is the per-transfer failure frequency times AantalOverslagen, taken
            // from the questionnaire or from cell [1,1] of the table entry. For example, 1e-5 per
            // transfer and 40 transfers give 4e-5.
            if (Calculation.CalculationWithQuestionnaire)
                QMFTWRK1.F = Questionnaire.GetFrequency(Constant.TSSC.freqFalenVerpakking[IndexFreq]) * AantalOverslagen;
            else
                QMFTWRK1.F = Constant.TSSC.freqFalenVerpakking[IndexFreq][1, 1] * AantalOverslagen;

            QMFTWRK1.T = Constant.TSSC.uitstroomtijd[IndexFreq];
            // The released mass is a fraction of one shipment; for example, 0.1 of 25 gives 2.5.
            // The volume then divides that mass by the substance density.
            QMFTWRK1.M = Constant.TSSC.fractieVerlading[IndexFreq] * QMFTWRK1.ss.StukgoedVerlading;
            QMFTWRK1.V = QMFTWRK1.M / QMFTWRK1.Stof.Dichtheid;

            RescQMFT.Add(QMFTWRK1);
            DataUtils.CalculationLog.LogMethodName("   Falen verpakking intermediate 1 QMFT: ", QMFTWRK1);


            // Tanktainers get a second scenario from the TANKTAINER_VASTESTOF row whatever the
            // clustering, so one tanktainer record yields two QMFTs.
            if (emballage == TEmballage.twTanktainers)
            {
                IndexFreq = (int)DIM.SchipStuk.TANKTAINER_VASTESTOF;
                QMFTWRK1bis = QMFTWRK1.Copy();
                if (Calculation.CalculationWithQuestionnaire)
                    QMFTWRK1bis.F = Questionnaire.GetFrequency(Constant.TSSC.freqFalenVerpakking[IndexFreq]) * AantalOverslagen;
                else
                    QMFTWRK1bis.F = Constant.TSSC.freqFalenVerpakking[IndexFreq][1, 1] * AantalOverslagen;
                QMFTWRK1bis.M = Constant.TSSC.fractieVerlading[IndexFreq] * QMFTWRK1bis.ss.StukgoedVerlading;
                QMFTWRK1bis.T = Constant.TSSC.uitstroomtijd[IndexFreq];
                QMFTWRK1bis.V = QMFTWRK1bis.M / QMFTWRK1bis.Stof.Dichtheid;

                RescQMFT.Add(QMFTWRK1bis);
                DataUtils.CalculationLog.LogMethodName("   Falen verpakking intermediate 2 QMFT: ", QMFTWRK1bis);
            }


            // Always 0; results leave this method only through RescQMFT.
            return nRescn;

        }

        public override Int32 BerekenOntwikkelingen(QMFT QMFTIn)
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            QMFTIn.RecordMFT();
            Int32 nRescn = 0;
            //NEXT BUBBLE
            APUNode NextUnit2 = GetNextAttachedUnit(2) as APUNode;
            APUNode NextUnit1 = GetNextAttachedUnit(1) as APUNode;
            APUNode NextUnit0 = GetNextAttachedUnit(0) as APUNode;

            // A branch runs only when its fraction is above 1e-20 and a unit is attached. Its copy
            // gets F scaled and is forwarded only if F, V, M and T are all positive; otherwise it
            // is dropped.
            if (pd > 1e-20 && NextUnit2 != null)
            {
                QMFT thisQMFT = QMFTIn.Copy();
                thisQMFT.F *= pd;
                if (thisQMFT.F > 0 && thisQMFT.V > 0 && thisQMFT.M > 0 && thisQMFT.T > 0)
                {
                    // A failed path append returns ErrGetBubble at once, so ports later in the
                    // order receive nothing.
                    if (!thisQMFT.AppendPathSuccess(2, NextUnit2.data.Id))
                    {
                        return ((int)ERRORID.ErrGetBubble);
                    }

                    // Proteus units continue the development chain and water-system units compute
                    // effects; any other unit type receives nothing.
                    if (APUNode.InheritsFrom(NextUnit2.GetType(), typeof(ProteusUnitNode)))
                        ((ProteusUnitNode)NextUnit2).BerekenOntwikkelingen(thisQMFT);
                    else if (APUNode.InheritsFrom(NextUnit2.GetType(), typeof(WaterSystemUnitNode)))
                        ((WaterSystemUnitNode)NextUnit2).BerekenEffecten(thisQMFT);
                }
                else
                {
                    thisQMFT = null;
                }
            }
            // Same routing as port 2, here for the bufferen port with fraction pb.
            if (pb > 1e-20 && NextUnit1 != null)
            {
                QMFT thisQMFT = QMFTIn.Copy();
                thisQMFT.F *= pb;

                if (thisQMFT.F > 0 && thisQMFT.V > 0 && thisQMFT.M > 0 && thisQMFT.T > 0)
                {
                    if (!thisQMFT.AppendPathSuccess(1, NextUnit1.data.Id))
                    {
                        return ((int)ERRORID.ErrGetBubble);
                    }

                    if (APUNode.InheritsFrom(NextUnit1.GetType(), typeof(ProteusUnitNode)))
                        ((ProteusUnitNode)NextUnit1).BerekenOntwikkelingen(thisQMFT);
                    else if (APUNode.InheritsFrom(NextUnit1.GetType(), typeof(WaterSystemUnitNode)))
                        ((WaterSystemUnitNode)NextUnit1).BerekenEffecten(thisQMFT);
                }
                else
                {
                    thisQMFT = null;
                }

            }
            // Same routing for the overstromen port with fraction pO, which normally carries the
            // largest share.
            if (pO > 1e-20 && NextUnit0 != null)
            {
                QMFT thisQMFT = QMFTIn.Copy();
                thisQMFT.F *= pO;
                if (thisQMFT.F > 0 && thisQMFT.V > 0 && thisQMFT.M > 0 && thisQMFT.T > 0)
                {
                    if (!thisQMFT.AppendPathSuccess(0, NextUnit0.data.Id))
                    {
                        return ((int)ERRORID.ErrGetBubble);
                    }

                    if (APUNode.InheritsFrom(NextUnit0.GetType(), typeof(ProteusUnitNode)))
                        ((ProteusUnitNode)NextUnit0).BerekenOntwikkelingen(thisQMFT);
                    else if (APUNode.InheritsFrom(NextUnit0.GetType(), typeof(WaterSystemUnitNode)))
                        ((WaterSystemUnitNode)NextUnit0).BerekenEffecten(thisQMFT);

                }
                else
                {
                    thisQMFT = null;
                }
            }
            QMFTIn = null;

            // Returns 0 when every branch that ran succeeded.
            return nRescn;
        }

        /// <summary>
        /// Keeps the Stoffen property in step with the number of substances that GetStofCount
        /// reports.
        /// </summary>
        public override void UpdateStofCount()
        {
            ((OverslagSchipStukgoedData)data).Stoffen.propertyValue = GetStofCount();
        }

        #endregion
    }
}

/*
 * Models a pipeline unit in the diagram and computes its release scenarios. RekenMR first rebuilds
 * StofRegister from the substance table through GetAllStofs. It then builds a base QMFT whose
 * duration T follows the Toezicht setting. BerekenBasisscenarios walks every registered substance,
 * derives a Breuk scenario and a Lek scenario for each, and passes both to BerekenOntwikkelingen.
 * Breuk adds the volume from EnclosedVolumeSpill on top of the pumped volume. Progress goes to
 * Calculation.Worker before, during and after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;

using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using TorvoVo.Database;
using System.Data;

namespace TorvoVo.nodes
{
    [Serializable]
    public class LeidingNode : ProteusUnitNode, IRiskUnitNode
    {
        public LeidingNode()
        {
            // Created with no input ports and one output port, so index 0 below is that single
            // output, which is marked as the buffer port.
            Initialize(null, "MR_INTRANS", "", GeneralForm.Node_Pipeline, numinports: 0, numoutports: 1);
            
            data = new LeidingData();
            data.naam.propertyValue = GeneralForm.Node_Pipeline;
            this.Resizable = false;
            this.Label.Editable = true;

            this.Icon.Size = this.Icon_Default_Size;

            SetPortSN(false, true, false);
            //buffer port
            PortsUtl.setBufferenPort(this.Ports.ElementAt(0) as GoGeneralNodePort, true);

            SetPortSN(false, true, false);
        }

        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_Pipeline;
        }

        public override void GetAllStofs(string parent = null)
        {
            //initialiseer alle stoffen met hun referenties welke doorheen de mr gewerkt zullen worden.
            fUsedStoffen = new List<TStof>();
            StofRegister = new Tstofregister();
            TStofstRoomData stofData = null;
            Components component = null;
            LeidingData LeidData = this.data as LeidingData;
            string[] head = null;

            // Row 0 is a header row whose extraInfo holds the unit names of the value columns
            // separated by ';': head[0] applies to col02 and head[1] to col03. With no rows, head
            // stays null and the loop below does not run.
            if (LeidData.StoffenSubData.Rows.Count > 0)
            {
                head = LeidData.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';'); ;
            }

            // Starts at 1 to skip the header row; each later row yields one TStofstRoomData added
            // to StofRegister.
            for (int i = 1; i < LeidData.StoffenSubData.Rows.Count; i++)
            {
                DataRow row = LeidData.StoffenSubData.Rows[i];

                stofData = new TStofstRoomData();
                stofData.stof = new TStof(); //init this sub object because it is not saved in database

                // Each entered value is converted from the unit named in the header to the
                // standard unit before it is stored.
                stofData.Frtransdag =UnitHelper.GetToStandardValue(Convert.ToDouble(row["col02"].ToString()), head[0]);
                stofData.vullingsGraad =UnitHelper.GetToStandardValue(Convert.ToDouble(row["col03"].ToString()), head[1]);
                // Doorzet is not read from the row; it is fixed at 1 in the weight unit found
                // under index "2", converted to the standard unit.
                stofData.Doorzet = UnitHelper.GetToStandardValue(1d, UnitHelper.GetUnitNameByTypeAndIndex("Weight", "2"));
                // col01 names the component; it is looked up with parent as context, and its
                // properties are bound onto stofData.stof.
                component = FindComponent(row["col01"].ToString(), parent);

                APUNode.BindStofFromDB(stofData.stof, component);
                StofRegister.Add(stofData);
            }
        }

        public override bool isAllFieldsFilledByUser()
        {
            // Starts true and only ever turns false, so the substance check below still runs and
            // records its error even when the base check already failed.
            Boolean b =  true;
            if (!base.isAllFieldsFilledByUser())
            {
                b = false;
            }
            LeidingData d = this.data as LeidingData;
            // Fewer than two rows means there is only the header row or no table, so no substance
            // was entered; the error key is "naam:Stoffen property name".
            if (d.StoffenSubData == null || d.StoffenSubData.Rows.Count < 2)
            {
                b = false;
                string s = String.Format("{0}:{1}", data.naam.propertyValue, d.Stoffen.propertyName);
                Calculation.AddErrorInfo(s, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(s);
            }
            return b;
        }

        public override int RekenMR()
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue);
            // Passing UniqueId as parent scopes the component lookups in GetAllStofs to this node.
            GetAllStofs(this.UniqueId);

            QMFT basisQMFT;
            List<QMFT> resultQMFTs = null;

            // basisQMFT aanmaken
            basisQMFT = new QMFT();
            basisQMFT.riskUnitID = this.data.Id;
            // Maps the supervision setting to the spill duration T; a stored value matching none
            // of the four TToezicht names leaves T unassigned here.
            string strToezicht = (this.data as LeidingData).Toezicht.propertyStandardValue;
            if (strToezicht == TToezicht.toezicht_backup.ToString())
            {
                basisQMFT.T = TorvoVo.DataModel.Constant.ITC.trmin;
            }
            else if (strToezicht == TToezicht.Gegarandeerd.ToString())
            {
                basisQMFT.T = TorvoVo.DataModel.Constant.ITC.trmed;
            }
            else if (strToezicht == TToezicht.Beperkt.ToString())
            {
                basisQMFT.T = TorvoVo.DataModel.Constant.ITC.trgroot;
            }
            else if (strToezicht == TToezicht.GeenToezicht.ToString())
            {
                basisQMFT.T = TorvoVo.DataModel.Constant.ITC.trmax;
            }
            CalculationLog.LogMethodName("Duration of spill = " + basisQMFT.T.ToString());

            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 1));

            int res = 0;

            // basisscenariosberekening
            res = BerekenBasisscenarios(ref resultQMFTs, basisQMFT);

            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));
            basisQMFT = null;

            return res;
        }

        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);
            QMFT stofQMFT;

            // A single copy is reused for every substance and only its ss is swapped per pass;
            // Breuk works on its own copy.
            stofQMFT = BasisQMFT.Copy();

            for (int lopIndex = 0; lopIndex < StofRegister.Count; lopIndex++)
            {
                stofQMFT.ss = StofRegister[lopIndex];
                BerekenOntwikkelingen(Breuk(stofQMFT));
                BerekenOntwikkelingen(Lek(stofQMFT));

                // Example: with 4 substances, after index 1 this reports (2/4)*100 = 50.
                Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, (int)(((lopIndex + 1.0) / StofRegister.Count) * 100)));
            }

            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));

            stofQMFT = null;
            return 0;
        }

        public QMFT Breuk(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, QmftIn);
            QMFT QmftOut = null;

            QmftOut = QmftIn.Copy();

            double F0;
            // F0 falls exponentially with vullingsGraad: with vullingsGraad 0.1 the exponent is
            // -(100*sngIFactor1 + sngIFactor2).
            F0 = Math.Pow(10, -(TorvoVo.DataModel.Constant.ITC.sngIFactor1 * QmftIn.ss.vullingsGraad * 1000.0 + TorvoVo.DataModel.Constant.ITC.sngIFactor2));
            CalculationLog.LogMethodName("F0 = " + F0.ToString());
            // Frequency is Lengte * F0 * Frtransdag times a failure frequency, taken from the
            // questionnaire when that mode is on and otherwise from element [1,1] of the constant
            // table.
            if (Calculation.CalculationWithQuestionnaire)
            {
                QmftOut.F = Convert.ToDouble((this.data as LeidingData).Lengte.propertyStandardValue) * F0 * QmftIn.ss.Frtransdag * Questionnaire.GetFrequency(TorvoVo.DataModel.Constant.ITC.freqInstantaanFalen);
            }
            else
            {
                QmftOut.F = Convert.ToDouble((this.data as LeidingData).Lengte.propertyStandardValue) * F0 * QmftIn.ss.Frtransdag * TorvoVo.DataModel.Constant.ITC.freqInstantaanFalen[1, 1];
            }
            // Volume is duration times the flow Pompflow gives for vullingsGraad, plus the
            // enclosed volume; mass then follows from the substance density.
            QmftOut.V = QmftOut.T * Pompflow((float)QmftIn.ss.vullingsGraad);
            CalculationLog.LogMethodName("Nett volume resulting from Breuk = " + QmftOut.V.ToString());
            QmftOut.V = QmftOut.V + EnclosedVolumeSpill(QmftIn);
            QmftOut.M = QmftOut.V * QmftIn.Stof.Dichtheid;
            QmftOut.scenarioID = ((int)TScenarios.LEIDINGBREUK).ToString();

            CalculationLog.LogMethodName("   Breuk Resulting QMFT: ", QmftOut);
            return QmftOut;
        }

        public QMFT Lek(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, QmftIn);
            double Lengte = Convert.ToDouble((this.data as LeidingData).Lengte.propertyStandardValue);
            double Sluitafstand = Convert.ToDouble((this.data as LeidingData).Lengte_Insluitsysteem.propertyStandardValue);
            // The result is built by NodeCalculation.LekInLeiding from Lengte,
            // Lengte_Insluitsysteem and the input QMFT.
            return NodeCalculation.LekInLeiding(Lengte, Sluitafstand, QmftIn);
        }

        private double EnclosedVolumeSpill(QMFT QmftIn)
        {
            double enclosedVolume = 0;
            double length_closed = Convert.ToDouble((this.data as LeidingData).Lengte_Insluitsysteem.propertyStandardValue);
            double V0 = (float)QmftIn.ss.vullingsGraad;
            // Cylinder volume L*V0²*π/4 with vullingsGraad as V0; for example, L=100 and V0=0.2
            // give 100*0.04*π/4 ≈ 3.14. V0 passes through float first, so it carries float
            // precision.
            enclosedVolume = length_closed * V0 * V0 * Math.PI / 4.0;
            CalculationLog.LogMethodName("Enclosed volume spill (will be added to Nett volume)) = " + enclosedVolume.ToString());
            return enclosedVolume;
        }

        public override void UpdateStofCount()
        {
            (this.data as LeidingData).Stoffen.propertyValue = GetStofCount();
        }
    }
}

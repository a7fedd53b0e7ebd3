/*
 * Turns a grid of user-entered substances and a single user-entered frequency directly into
 * scenarios, with the node's settings held in a UserDefinedData object. RekenMR builds a base QMFT
 * with scenario "29" and the unit's Id, then calls BerekenBasisscenarios between two progress
 * reports (1 and 100). BerekenBasisscenarios reloads StofRegister through GetAllStofs, using that
 * Id as parent. It gives each substance M from Doorzet, T from resprop1 and the shared frequency,
 * then passes it to BerekenOntwikkelingen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [System.SerializableAttribute()]
    public class UserDefinedNode : ProteusUnitNode, IRiskUnitNode
    {
        public UserDefinedNode()
        {
            // The node gets a single port, which is set up below at index 0.
            Initialize(null, "MR_Userdefined", "", GeneralForm.Node_UserDefined, 0,1);
            data = new UserDefinedData();
            data.naam.propertyValue = GeneralForm.Node_UserDefined;

            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            //Set symbol ports
            PortsUtl.setBufferenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            SetPortSN(false, true, false);
        }

        public override void InitTooltipText()
        {
            ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_UserDefined;
        }

        public override bool isAllFieldsFilledByUser()
        {
            bool isFilled = true;

            if (!base.isAllFieldsFilledByUser())
                isFilled = false;

            UserDefinedData ud = data as UserDefinedData;
            // As with the other unit nodes, row 0 is the unit header, so at least two rows are
            // needed for one substance.
            if (ud.StoffenSubData == null || ud.StoffenSubData.Rows.Count < 2)
            {
                isFilled = false;
                string scope = string.Format("{0}:{1}", data.naam.propertyValue, ud.Stoffen.propertyName);
                Calculation.AddPropertyError(scope);
                Calculation.AddErrorInfo(scope, this, Calculation.ErrorComponentType.Unit, null);
            }
            return isFilled;
        }

        //pick a list of all substances in this unit
        public override void GetAllStofs(string parent = null)
        {
            StofRegister = new Tstofregister(); //always renew in case of call by  risk unit, which always starts with a new list
            //get the datafield with the link to the substance datatable:
            UserDefinedData ud = data as UserDefinedData;
            TStofstRoomData new_ss_room = null;
            Database.Components new_Comp = null;
            string[] unitOfMeasurement = null;

            if (ud.StoffenSubData.Rows.Count > 0)
            {
                // Token 0 of the header's extraInfo is the unit for col02, and token 1 is the unit
                // for col03.
                unitOfMeasurement = ud.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }


            //skip first entry which is header of grid
            for (int member = 1; member < ud.StoffenSubData.Rows.Count; member++)
            {
                DataRow dr = ud.StoffenSubData.Rows[member];

                new_ss_room = new TStofstRoomData();
                new_ss_room.stof = new TStof();

                new_Comp = FindComponent(dr["col01"].ToString(),  parent);
                //load complete stof information - needed for bluswater calcs
                APUNode.BindStofFromDB(new_ss_room.stof, new_Comp);

                // col02 becomes Doorzet, which BerekenBasisscenarios uses as the scenario mass.
                new_ss_room.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(dr["col02"].ToString()), unitOfMeasurement[0]);

                // col03 becomes resprop1, which BerekenBasisscenarios uses as the scenario
                // duration T.
                new_ss_room.resprop1 = UnitHelper.GetToStandardValue(Convert.ToDouble(dr["col03"].ToString()), unitOfMeasurement[1]);

                StofRegister.Add(new_ss_room);
            }
        }

        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            // 7 is returned unchanged only when no substance is found. Otherwise the return value
            // is the result for the last substance.
            int ret = 7;
            QMFT new_QMFT;
            // One frequency, read from the unit's data, is applied to every substance.
            double freq = Convert.ToDouble((data as UserDefinedData).Frequentie.propertyStandardValue);
            // Passing riskUnitID as parent scopes the component lookup to this unit.
            GetAllStofs(BasisQMFT.riskUnitID);
            for (int i = 0; i < StofRegister.Count; i++)
            {
                TStofstRoomData ss = StofRegister[i];
                new_QMFT = BasisQMFT.Copy();
                new_QMFT.ss = ss;

                new_QMFT.M = ss.Doorzet;
                new_QMFT.F = freq;
                new_QMFT.T = ss.resprop1;

                // Volume is derived from the entered mass: a mass of 1000 with a density of 800
                // gives 1.25.
                new_QMFT.V = new_QMFT.M / new_QMFT.ss.stof.Dichtheid;
                // ret is overwritten on each pass, so the results for earlier substances are not
                // returned.
                ret = BerekenOntwikkelingen(new_QMFT);
            }
            return ret;
        }

        public override int RekenMR()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            // The node's name is reported with progress 1 here and with 100 once the scenarios are
            // done.
            Calculation.Worker.ReportProgress(-1,new CustomProgress(data.naam.propertyValue,1)); ;
            QMFT basisQMFT;
            List<QMFT> RescQMFT = new List<QMFT>();

            basisQMFT = new QMFT();
            basisQMFT.riskUnitID = this.data.Id;
            basisQMFT.scenarioID = "29";//de ingegeven waarden worden als basis gebruikt

            int ret = BerekenBasisscenarios(ref RescQMFT, basisQMFT);
            basisQMFT = null;
             Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100)); ;
             return ret;
        }

        /// <summary>
        /// Writes the count from GetStofCount into the Stoffen property value.
        /// </summary>
        public override void UpdateStofCount()
        {
            //Your risk Unit have different properties to filled. So you have to overrride this method to update the stoffen count
            (data as UserDefinedData).Stoffen.propertyValue = GetStofCount();
        }
    }
}

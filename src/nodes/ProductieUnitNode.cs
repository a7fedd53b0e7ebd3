/*
 * Models a production unit that owns a list of ProdInstUnitNode subunits and runs the risk
 * calculation for them. RekenMR asks each subunit for its substances and base scenarios, then
 * sends each scenario downstream. The two heat-exchanger scenarios go only through the Bufferen
 * port via BerekenBufferStroomOntwikkeling. Every other scenario first yields fire scenarios from
 * the subunit and is then passed, together with those fire scenarios, to BerekenOntwikkelingen.
 * Error codes from all these calls are merged by KeepFirstError, and isAllFieldsFilledByUser
 * reports a unit without subunits as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.DataModel;
using Northwoods.Go;
using System.Resources;
using TorvoVo.Resources;
using System.Drawing;
using TorvoVo.DataUtils;
using TorvoVo.subgraphing;


namespace TorvoVo.nodes
{
    [Serializable]
    public class ProductieUnitNode : TanksProteusUnitNode<ProdInstUnitNode>, IRiskUnitNode
    {
        /// <summary>
        /// Backing list for SubNodeList. It is created in the constructor before Initialize runs,
        /// and RekenMR reads it by index.
        /// </summary>
        private List<ProdInstUnitNode> subunits;
        protected override List<ProdInstUnitNode> SubNodeList => subunits;

        public ProductieUnitNode()
            : base()
        {
            subunits = new List<ProdInstUnitNode>();
            Initialize(null, "MR_PRODUKT", "", TorvoVo.Resources.GeneralForm.Node_ProductionUnit, 0, 3);
            data = new ProductieUnitData();
            data.naam.propertyValue = TorvoVo.Resources.GeneralForm.Node_ProductionUnit;
            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;
            // Initialize was given 0 and 3, and the three resulting ports get their roles by
            // position: index 0 overstromen, 1 bufferen, 2 doorstromen.
            PortsUtl.setOverstromenPort((GoGeneralNodePort)Ports.ElementAt(0), true);
            PortsUtl.setBufferenPort((GoGeneralNodePort)Ports.ElementAt(1), true);
            PortsUtl.setDoorstromenPort((GoGeneralNodePort)Ports.ElementAt(2), true);
            SetPortSN(true, true, true);
        }

        public override void InitTooltipText()
        {
            ToolTipText = TorvoVo.Resources.GeneralForm.Node_TooltipFor + TorvoVo.Resources.GeneralForm.Node_ProductionUnit;
        }

        /// <summary>
        /// Returns false at once when the base checks fail. Otherwise both checks below run, so an
        /// afsluiterDoorstromen value of "0" and an empty subunit list can each add their own error
        /// before false is returned.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool ret = true;

            if (!base.isAllFieldsFilledByUser())
            {
                return false;
            }

            ProductieUnitData productieUnitData = data as ProductieUnitData;
            if (productieUnitData.afsluiterDoorstromen.propertyValue == "0")
            {
                ret = false;
                string lError = string.Format("{0}:{1}", data.naam.propertyValue, productieUnitData.afsluiterDoorstromen.propertyName);
                Calculation.AddPropertyError(lError);
                Calculation.AddErrorInfo(lError, this, Calculation.ErrorComponentType.Unit);
            }

            if (subunits == null || subunits.Count == 0)
            {
                ret = false;
                string lError = string.Format("{0}:{1}", data.naam.propertyValue, "sub units");
                Calculation.AddPropertyError(lError);
                Calculation.AddErrorInfo(lError, this, Calculation.ErrorComponentType.Unit);
            }

            return ret;
        }

        #region calculations

        // procedure specific for productionunit to calculate and link with Buffer-Stroom Ontwikkelingen (Storm Development)
        // designed after procedure BerekenOntwikkelingen
        public int BerekenBufferStroomOntwikkeling(ref QMFT QMFTIn)
        {
            // Routes one scenario through the Bufferen port only, without the fraction split that
            // BerekenOntwikkelingen applies. It forwards only when a unit is attached and F and M
            // are positive, appending the port and the target's Id to the path first. If that
            // append fails it returns eQMFTPathError; otherwise it returns Succes whatever the
            // downstream call returns. When the attached unit is neither node kind, the caller's
            // variable is set to null through ref.
            CalculationLog.Add("productieUnit: BerekenBufferStroomOntwikkeling");
            QMFTIn.RecordMFT();

            var result = (int)DALDAVELErrors.Succes;

            object nextAttachedUnit_Bufferen = GetNextAttachedUnit((int)APUNodePorts.Bufferen);
            if (nextAttachedUnit_Bufferen != null && QMFTIn.F > 0 && QMFTIn.M > 0)
            {
                if (!QMFTIn.AppendPathSuccess((int)APUNodePorts.Bufferen, (nextAttachedUnit_Bufferen as APUNode).data.Id))
                    return (int)DALDAVELErrors.eQMFTPathError;
                if (nextAttachedUnit_Bufferen is ProteusUnitNode)
                    (nextAttachedUnit_Bufferen as ProteusUnitNode).BerekenOntwikkelingen(QMFTIn);
                else if (nextAttachedUnit_Bufferen is WaterSystemUnitNode)
                    (nextAttachedUnit_Bufferen as WaterSystemUnitNode).BerekenEffecten(QMFTIn);
                else
                    QMFTIn = null;
            }
            return result;
        }

        // BerekenOntwikkelingenTotaleEmissie
        public override int RekenMR()
        {
            CalculationLog.LogMethodName(data.naam.propertyValue);
            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 1));

            int result = 0;

            List<QMFT> listTemp, ListOutput;
            QMFT BasisQMFT = new QMFT();

            // riskUnitID carries this node's Id into every scenario built from BasisQMFT, so
            // downstream logs such as ReportNoEffectsForScenario can name the risk node where the
            // scenario started.
            BasisQMFT.riskUnitID = data.Id;
            ListOutput = new List<QMFT>();
            listTemp = new List<QMFT>();

            // call all ProdInstUnits in list to build Basisscenario

            int scenarioID = 0;
            // RefreshTankList runs once, before any subunit is processed.
            RefreshTankList();
            for (int i = 0; i < subunits.Count; i++)
            {
                // ListOutput is recreated for each subunit, so scenarios never carry over from one
                // subunit to the next.
                ListOutput = new List<QMFT>();
                ProdInstUnitNode UnitNode = subunits[i];

                // first call production/instalatie to get all the stoffen. These stoffen are used in calculation of brandscenarios. Also call BerekenBasisscenarios here
                UnitNode.GetAllStofs(UniqueId);
                result = KeepFirstError(result, UnitNode.BerekenBasisscenarios(ref ListOutput, BasisQMFT));
                // call all ProdInstUnits in list
                // Scenario en de ProductieUnit methodes worden als gescheiden verantwoordelijkheden opgezet, tot nu toe werden deze aan elkaar gekoppeld.
                for (int j = ListOutput.Count - 1; j >= 0; j--)
                {
                    // The list is walked from its end and entry j is removed after handling.
                    // Removal therefore never shifts an entry still to be visited, and the list is
                    // empty when the loop ends.
                    QMFT QMFTIn = ListOutput[j];

                    // An empty scenarioID is taken as 0.
                    scenarioID = 0;
                    if (!string.IsNullOrEmpty(QMFTIn.scenarioID))
                    {
                        scenarioID = Convert.ToInt32(QMFTIn.scenarioID);
                    }
                    // Example: scenarioID "" counts as 0 and takes the default branch. A value
                    // equal to WARMTEWISSELAARINTERNLEK or WARMTEWISSELAARINTERNBREUK goes only to
                    // the buffer route and produces no fire scenarios.
                    if (scenarioID == (int)TScenarios.WARMTEWISSELAARINTERNLEK || scenarioID == (int)TScenarios.WARMTEWISSELAARINTERNBREUK)
                    {
                        CalculationLog.Add("productieUnit: scenario SCE_WARMTEWISSELAARINTERNLEK or SCE_WARMTEWISSELAARINTERNBREUK");
                        result = KeepFirstError(result, BerekenBufferStroomOntwikkeling(ref QMFTIn));
                        ListOutput.RemoveAt(j);
                    }
                    else
                    {
                        CalculationLog.Add("productieUnit: scenario default");

                        listTemp = new List<QMFT>();
                        // BerekenBrandScenarios receives QMFTIn before BerekenOntwikkelingen is
                        // called with the same object. In ProteusUnitNode that call changes F, V,
                        // M and T in place, so the fire scenarios are derived from the scenario as
                        // the subunit produced it.
                        result = KeepFirstError(result, UnitNode.BerekenBrandScenarios(ref listTemp, QMFTIn));
                        result = KeepFirstError(result, BerekenOntwikkelingen(QMFTIn));
                        ListOutput.RemoveAt(j);
                        // Each entry is calculated and removed, and k-- keeps k at 0 until the
                        // list is empty. result keeps the first error code.
                        for (int k = 0; k < listTemp.Count; k++)
                        {
                            QMFTIn = listTemp[k];
                            result = KeepFirstError(result, BerekenOntwikkelingen(QMFTIn));
                            listTemp.RemoveAt(k);
                            k--;
                        }
                    }
                }
            }

            BasisQMFT = null;
            listTemp = null;
            ListOutput = null;

            Calculation.Worker.ReportProgress(-1, new CustomProgress(data.naam.propertyValue, 100));

            // Holds the first code other than Succes returned by the calls above. With no subunits
            // it stays 0.
            return result;
        }

        /// <summary>
        /// Returns current when it already holds an error and next otherwise. Example: Succes
        /// followed by eQMFTPathError gives eQMFTPathError, and a later error does not replace it.
        /// </summary>
        private static int KeepFirstError(int current, int next)
        {
            return current != (int)DALDAVELErrors.Succes ? current : next;
        }

        #endregion
    }
}

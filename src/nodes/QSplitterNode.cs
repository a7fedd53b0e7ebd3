/*
 * Splits one incoming flow in two using the user's fraction volumeFractieTop. That fraction stays
 * in the incoming QMFT and goes on through output index 0. A copy carrying the remainder goes to
 * output index 2 first. Only V and M are scaled, while F and T stay the same in both branches.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.BaseModel;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.Utils;
    using System;
    using System.Drawing;
    using System.Linq;

    [Serializable]
    public class QSplitterNode : ProteusUnitNode
    {
        public QSplitterNode() : base()
        {
            base.Initialize(null, "MR_QSplitter", "", Resources.GeneralForm.Node_QSplitter, 1, 2);
            this.data = new QSplitterData();
            this.data.naam.propertyValue = Resources.GeneralForm.Node_QSplitter;
            this.Resizable = false;
			this.Label.Editable = true;
            this.Icon.Size = this.Icon_Default_Size;

            // The first port gets no label, a black colour and the same 14 by 10 size that
            // setDefaultPort uses.
            GoGeneralNodePort portNoneFlow = this.Ports.First() as GoGeneralNodePort;
            portNoneFlow.Label = null;
            portNoneFlow.BrushColor = Color.Black; 
            portNoneFlow.Height = 14; 
            portNoneFlow.Width = 10; 

            GoGeneralNodePort portOverstromen = (GoGeneralNodePort)this.Ports.ElementAt(1);
            portOverstromen.IsValidSingleLink = true;
            PortsUtl.setOverstromenPort(portOverstromen, true);

            GoGeneralNodePort portDoorstromen = (GoGeneralNodePort)this.Ports.ElementAt(2);
            portDoorstromen.IsValidSingleLink = true;
            PortsUtl.setDoorstromenPort(portDoorstromen, true);

            SetPortSN(true, false, true);
        }

        public override void InitTooltipText()
        {
            this.ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_QSplitter;
        }

        /// <summary>
        /// Returns 7 when either branch's path step is rejected. Otherwise it returns 0.
        /// </summary>
        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            QMFTIn.RecordMFT();

            int rescStatus = 0;

            object oDestinationSplittedFlow = GetNextAttachedUnit(2);
            object oDestinationFlowThrough = GetNextAttachedUnit(0);

            // With a fraction of 0.3 and V=10, the flow-through keeps V=3 and the split copy gets
            // V=7. M is split the same way.
            double fractieRivierDoorstroom = 
              Convert.ToDouble(((QSplitterData)this.data).volumeFractieTop.propertyStandardValue);
            double fractieRivierSplitsing = 1.0 -
              fractieRivierDoorstroom;

            // When there is no split destination or F is at most 1E-20, nothing is scaled, and the
            // whole flow goes on through output 0.
            if (QMFTIn.F > 1E-20 && oDestinationSplittedFlow != null)
            {
                QMFT newQMFT = QMFTIn.Copy();

                newQMFT.V = newQMFT.V * fractieRivierSplitsing;
                newQMFT.M = newQMFT.M * fractieRivierSplitsing;

                // Scales the caller's object in place, so after this call the caller's QMFT holds
                // only the flow-through share.
                QMFTIn.V = QMFTIn.V * fractieRivierDoorstroom;
                QMFTIn.M = QMFTIn.M * fractieRivierDoorstroom;

                CalculationLog.LogMethodName("   Doorstromen Correction QMFTIn: ", QMFTIn); 
                CalculationLog.LogMethodName("   Doorstromen  QMFTnw: ", newQMFT);

                // A fraction of 1 leaves the copy with V=0, so it is not forwarded.
                if ((newQMFT.F > 0) && (newQMFT.V > 0) && (newQMFT.M > 0) && (newQMFT.T > 0))
                {
                    if (!newQMFT.AppendPathSuccess(2, ((APUNode)oDestinationSplittedFlow).data.Id))
                        return 7;

                    if (InheritsFrom(oDestinationSplittedFlow.GetType(), typeof (ProteusUnitNode)))
                    {
                        ((ProteusUnitNode) oDestinationSplittedFlow).BerekenOntwikkelingen(newQMFT);
                    }
                    else if (InheritsFrom(oDestinationSplittedFlow.GetType(), typeof (WaterSystemUnitNode)))
                    {
                        ((WaterSystemUnitNode) oDestinationSplittedFlow).BerekenEffecten(newQMFT);
                    }
                }
                else
                {
                    newQMFT = null; 
                }
            }

            // The flow-through branch needs a destination and positive F, V, M and T. This test
            // uses F > 0 rather than the 1E-20 threshold used above.
            if ((QMFTIn.F > 0) && oDestinationFlowThrough != null && QMFTIn.V > 0 && QMFTIn.M > 0 && QMFTIn.T > 0)
            {
                if (!QMFTIn.AppendPathSuccess(0, ((APUNode) oDestinationFlowThrough).data.Id))
                    return 7;

                if (InheritsFrom(oDestinationFlowThrough.GetType(), typeof (ProteusUnitNode)))
                {
                    ((ProteusUnitNode) oDestinationFlowThrough).BerekenOntwikkelingen(QMFTIn);
                }
                else if (InheritsFrom(oDestinationFlowThrough.GetType(), typeof (WaterSystemUnitNode)))
                {
                    ((WaterSystemUnitNode) oDestinationFlowThrough).BerekenEffecten(QMFTIn);
                }
            }
            else
            {
                QMFTIn = null;
            }
            return rescStatus;
        }
    }
}

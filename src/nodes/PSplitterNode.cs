/*
 * Splits an incoming release (QMFT) between two attached downstream units by frequency and passes
 * each part on to that unit's own calculation, so the computation recurses through the linked
 * network. The constructor sets up the ports the splitter needs. BerekenOntwikkelingen then reads
 * the kansTop property, copies the input for the doorstromen branch and reduces the input's own F
 * in place for the overstromen branch.
 */
using System;
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [Serializable()]
    public class PSplitterNode : ProteusUnitNode
    {
        public PSplitterNode() 
        {
			Initialize(null, "MR_PSplitter", "", GeneralForm.Node_PSplitter, 1, 2);
			//Data Initialization
			data = new PSplitterData();
			data.naam.propertyValue = GeneralForm.Node_PSplitter;
            this.Resizable = false;

            //Node Properties initialization
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            //Ports initiator
            GoGeneralNodePort left_Port = Ports.First() as GoGeneralNodePort;
            // The first port gets no label and a fixed black marker, 10 wide (2 × 5) and 14 high
            // (2.8 × 5).
            left_Port.Label = null;
            left_Port.BrushColor = Color.Black;
            left_Port.Height = 2.8f * 5;
            left_Port.Width = 2f * 5;

            GoGeneralNodePort bottom_Port = (GoGeneralNodePort)Ports.ElementAt(1);
            bottom_Port.IsValidSingleLink = true;
            PortsUtl.setOverstromenPort(bottom_Port, true);

            GoGeneralNodePort right_port = (GoGeneralNodePort)Ports.ElementAt(2);
            right_port.IsValidSingleLink = true;
            PortsUtl.setDoorstromenPort(right_port, true);

            SetPortSN(true, false, true);
		}

		public override void InitTooltipText()
		{
			this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_PSplitter;
		}

        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            QMFTIn.RecordMFT();

            var errCode = 0;
            double kans;
            QMFT tempQmft;

            // Attached-unit index 2 is the doorstromen branch and index 0 the overstromen branch,
            // and the same indices are passed to AppendPathSuccess below.
            var nextDoorstromenUnit = GetNextAttachedUnit(2);
            var nextOverstromenUnit = GetNextAttachedUnit(0);

            var kansBoven = Convert.ToDouble(((PSplitterData)data).kansTop.propertyStandardValue);

            // Without a doorstromen unit kans becomes 1, but the split block below is then
            // skipped, so the input keeps its full F and all of it goes to the overstromen unit.
            if (nextDoorstromenUnit != null)
                kans = 1 - kansBoven;
            else
                kans = 1;


            if (kans * QMFTIn.F > 1E-20 && nextDoorstromenUnit != null)
            {
                tempQmft = QMFTIn.Copy();

                // Example: F = 0.01 and kansTop = 0.3 give kans = 0.7, so the copy carries 0.007
                // to the doorstromen unit and the input keeps 0.003 for the overstromen unit; the
                // two parts always add up to the original F.
                tempQmft.F = tempQmft.F * kans;
                QMFTIn.F = (1 - kans) * QMFTIn.F;

                CalculationLog.LogMethodName("   Doorstromen Correction QMFTIn: ", QMFTIn);
                CalculationLog.LogMethodName("   Doorstromen  QMFTnw: ", tempQmft);

                if ((tempQmft.F > 0) && (tempQmft.V > 0) && (tempQmft.M > 0) && (tempQmft.T > 0))
                {
                    // A failed path append ends the whole calculation with ErrorTooComplex before
                    // the overstromen branch runs.
                    if (!tempQmft.AppendPathSuccess(2, ((APUNode)nextDoorstromenUnit).data.Id))
                        return (int)Defines.SimulatieCode.ErrorTooComplex;
                    
                    if (APUNode.InheritsFrom(nextDoorstromenUnit.GetType(), typeof(ProteusUnitNode)))
                        errCode = ((ProteusUnitNode)nextDoorstromenUnit).BerekenOntwikkelingen(tempQmft);
                    else if (APUNode.InheritsFrom(nextDoorstromenUnit.GetType(), typeof(WaterSystemUnitNode)))
                        ((WaterSystemUnitNode)nextDoorstromenUnit).BerekenEffecten(tempQmft);
                }
                else
                {
                    tempQmft = null;
                }
            }

            if (QMFTIn.F > 0 && nextOverstromenUnit != null && QMFTIn.V > 0 && QMFTIn.M > 0 && QMFTIn.T > 0)
            {
                if (!QMFTIn.AppendPathSuccess(0, ((APUNode)nextOverstromenUnit).data.Id))
                    return (int)Defines.SimulatieCode.ErrorTooComplex;

                if (APUNode.InheritsFrom(nextOverstromenUnit.GetType(), typeof(ProteusUnitNode)))
                {
                    var overstromenCode = ((ProteusUnitNode)nextOverstromenUnit).BerekenOntwikkelingen(QMFTIn);
                    // The doorstromen result takes precedence, so the overstromen code is kept
                    // only when the first branch returned 0; a WaterSystemUnitNode returns
                    // nothing, so it never changes errCode.
                    if (errCode == 0)
                        errCode = overstromenCode;
                }
                else if (APUNode.InheritsFrom(nextOverstromenUnit.GetType(), typeof(WaterSystemUnitNode)))
                    ((WaterSystemUnitNode)nextOverstromenUnit).BerekenEffecten(QMFTIn);
            }
            else
            {
                QMFTIn = null;
            }
            return errCode;
            
        }
	}
}

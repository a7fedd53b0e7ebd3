/*
 * Models a pump well that takes a spill. A spill up to the activation volume stays in the well. A
 * larger spill splits into three weighted outcomes: the pump fails and the well overflows, the
 * pump runs but part still overflows, or the pump runs and pumps liquid onward. Each outcome
 * copies the incoming QMFT, multiplies F by the pump's working or failing probability, and hands
 * the result to CalculateNextUnit. Overflow goes to output index 0 and pumped flow to output index
 * 2. PompPutVolumeCalculator supplies the volume split when the pump runs, and OverflowOccurs
 * throws when a derived value turns negative.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.BaseModel;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.Utils;
    using System;
    using System.Linq;
	
	[Serializable]
    public class PompPutNode : PutNode
    {
        #region Methods (4) 

        // Public Methods (4) 

        public PompPutNode()
            : base()
        {

            this.Clear(); 


            base.Initialize(null, "MR_PompPut", "", Resources.GeneralForm.Node_PumpWell, 1, 2);
            this.data = new PompPutData();
            this.data.naam.propertyValue = Resources.GeneralForm.Node_PumpWell;

            this.Resizable = false;
            this.Label.Editable = true;
            Icon.Size = this.Icon_Default_Size;

            // All ports are first given the plain black default look. Ports 1 and 2 are then
            // restyled as overflow and flow-through. Doing it the other way round would lose their
            // colours.
            PortsUtl.setAllPort(this.Ports);
            GoGeneralNodePort portOverstromen = (GoGeneralNodePort)this.Ports.ElementAt(1);
            PortsUtl.setOverstromenPort(portOverstromen, true);
            GoGeneralNodePort portDoorstromen = (GoGeneralNodePort)this.Ports.ElementAt(2);
            PortsUtl.setDoorstromenPort(portDoorstromen, true);

            SetPortSN(true, false, true);
        }

        public override void InitTooltipText()
        {
            this.ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_PumpWell;
        }


        

        /// <summary>
        /// Returns 0 when the spill fits within the activation volume. Otherwise it runs all three
        /// outcomes in order and returns -1.
        /// </summary>
        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            QMFTIn.RecordMFT();

            int rescStatus = 0;


            PompPutData pompPutData = this.data as PompPutData;
            // All three values are read as standard values, so they are already in common units
            // such as m3.
            double pumpCapacity = Convert.ToDouble(pompPutData.capaciteitPomp.propertyStandardValue);
            double wellVolume = Convert.ToDouble(pompPutData.bergendVolume.propertyStandardValue);
            double activationVolume = Convert.ToDouble(pompPutData.bufferendVolume.propertyStandardValue);//[m3]
            CalculationLog.LogMethodName("Prepare PompPut: pumpCapacity: " + pumpCapacity); 
            CalculationLog.LogMethodName("Prepare PompPut: wellVolume: " + wellVolume); 
            CalculationLog.LogMethodName("Prepare PompPut: activationVolume: " + activationVolume); 

            // 0. if the spill (QMFTIn.Volume ) is lower/equal then the activation volume of the system, the complete spill ends up in the pomp well.
            if (QMFTIn.V <= activationVolume)
            {
                CalculationLog.LogMethodName("RESULT PompPut: QMFTIn.V <= inschakelVolume pomp. Spill completely stored in pompput, no pump flow.");
                return rescStatus; 
            }
            
            // 1. Get reliability pump 
            TPompType pompType =
                EnumHelper.Parse<TPompType>(pompPutData.pomptype.propertyValue, TPompType.NietIngevuld);
            // Row 1 of KansPompAan is indexed by the pump type. A type that cannot be parsed falls
            // back to NietIngevuld. The failure probability is the complement, so 0.9 working
            // gives 0.1 failing.
            double pOperationalPump = Constant.KansPompAan[1, (int)pompType];
            double pFailingPump = 1 - pOperationalPump;
            CalculationLog.LogMethodName("Prepare PompPut: Flowthrough pD, Operational frequency Pump: " + pOperationalPump, QMFTIn);
            CalculationLog.LogMethodName("Prepare PompPut: Overflow pO, Failing frequency Pump: " + pFailingPump, QMFTIn);


            // 2. Get unit from overflow output
            APUNode oNextUnitOverflow = GetNextAttachedUnit(0);

            // 3. Calculate overflow from pit to next destination when the pump fails
            this.OverflowWhenPumpFails(QMFTIn, pFailingPump, wellVolume, oNextUnitOverflow);
      

            // 4. Calculate pump time and total spill
            PompPutVolumeCalculator pompPutVolumeCalculator = new PompPutVolumeCalculator(QMFTIn, activationVolume, wellVolume, pumpCapacity);

            // 5. Calculate overflow when pump is operational. 
            this.OverflowWhenPumpIsOperational(QMFTIn, pompPutVolumeCalculator, pOperationalPump, oNextUnitOverflow);

            // 6. Calculate pumped debiet. 
            this.PumpFlowWhenPumpIsOperational(QMFTIn, pompPutVolumeCalculator, pOperationalPump, this.GetNextAttachedUnit(2));

            return -1;
        }

        /// <summary>
        /// Forwards the pumped part: the calculator's total pumped volume over its pump time, with
        /// mass as volume times density and F scaled by the working probability. The result goes to
        /// output index 2.
        /// </summary>
        private void PumpFlowWhenPumpIsOperational(QMFT QMFTIn, PompPutVolumeCalculator pompPutVolumeCalculator, double frequencyPumpFunctioning, APUNode NextUD)
        {
            CalculationLog.LogMethodName("<<<<<<<<<<<<<<<<<<<<<<<< PompPut Scenario 2. Pump operational, Overflow>>>>>>>>>>>>>>>>>>>>>>>"); 
            pompPutVolumeCalculator.LogInputValues();
            double newF = frequencyPumpFunctioning * QMFTIn.F;

            // Frequencies at or below 1E-20 count as zero, and no scenario is made for them.
            if (newF <= 1E-20)
            {
                CalculationLog.LogMethodName("PompPut Scenario 2.: Pump operational. No flow. pOperationalPump * QMFTIn.F <= 1E-20");   
                return;
            }
            if (pompPutVolumeCalculator.TotalPumpedVolume <= 0)
            {
                CalculationLog.LogMethodName("PompPut Scenario 2.: Pump operational. No flow.");
                return;
            }

            QMFT newQMFT = QMFTIn.Copy();
            newQMFT.V = pompPutVolumeCalculator.TotalPumpedVolume;
            newQMFT.F = newF; 
            newQMFT.M = newQMFT.V * QMFTIn.Stof.Dichtheid;
            newQMFT.T = pompPutVolumeCalculator.PumpTime;

            pompPutVolumeCalculator.LogOutputValues(); 

            // A zero V, M, F or T ends this outcome quietly, while a negative one throws inside
            // OverflowOccurs.
            if (!OverflowOccurs(newQMFT))
            {
                CalculationLog.LogMethodName("Result PompUnit Scenario 3.: Pump operational, pump flow; NO RESULTS. V <= 0 or M <= 0 or F <= 0 or T <= 0");   
                return;
            }

            CalculationLog.LogMethodName("Result PompUnit Scenario 3.: Pump operational, pump flow; RESULT calculating next unit with: ", newQMFT); 
            CalculateNextUnit(NextUD, 2, newQMFT);
        }

        /// <summary>
        /// Like PumpFlowWhenPumpIsOperational, but it uses the calculator's overflow volume and
        /// overflow time and sends the result to output index 0. Volume is checked before
        /// frequency.
        /// </summary>
        private void OverflowWhenPumpIsOperational(QMFT QMFTIn, PompPutVolumeCalculator pompPutVolumeCalculator, double frequencyPumpFunctioning, APUNode NextUO)
        {
            CalculationLog.LogMethodName("<<<<<<<<<<<<<<<<<<<<<<<< PompPut Scenario 2. Pump operational, Overflow>>>>>>>>>>>>>>>>>>>>>>>"); 
            pompPutVolumeCalculator.LogInputValues(); 
            if (pompPutVolumeCalculator.TotalOverflowVolume <= 0)
            {
                CalculationLog.LogMethodName("PompPut Scenario 2.: Pump operational. NO OVERFLOW.");
                return;
            }

            double newF = frequencyPumpFunctioning * QMFTIn.F;
            if (newF <= 1E-20)
            {
                CalculationLog.LogMethodName("PompPut Scenario 2.: Pump operational. NO OVERFLOW. pOperationalPump * QMFTIn.F <= 1E-20");   
                return;
            }

            QMFT newQMFT = QMFTIn.Copy();
            newQMFT.V = pompPutVolumeCalculator.TotalOverflowVolume; // v [m3]
            newQMFT.F = newF; 
            newQMFT.M = newQMFT.V * QMFTIn.Stof.Dichtheid;
            newQMFT.T = pompPutVolumeCalculator.OverflowTime;

            pompPutVolumeCalculator.LogOutputValues(); 

            CalculationLog.LogMethodName("Result PompUnit Scenario 2.: Pump operational, overflow; Intermediate result = ", newQMFT); 
            if (!OverflowOccurs(newQMFT))
            {
                CalculationLog.LogMethodName("Result PompUnit Scenario 2.: Pump operational; NO OVERFLOW. F < 0 or T < 0");   
                return;
            }

            CalculationLog.LogMethodName("Result PompUnit Scenario 2.: Pump operational, overflow; RESULT calculating next unit with: ", newQMFT); 
            CalculateNextUnit(NextUO, 0, newQMFT);     
        }

        
        /// <summary>
        /// Handles the failed pump: the well fills completely and the rest of the spill overflows,
        /// with F scaled by the failure probability.
        /// </summary>
        private void OverflowWhenPumpFails(QMFT QMFTIn, double frequencyOfPumpFailure, double wellVolume, APUNode NextUO)
        {
            // 4.1 Scenario 1: pump failing, overflow (wellfilled and spill left)
            // ------------------------------------------------------------------
            CalculationLog.LogMethodName("<<<<<<<<<<<<<<<<<<<<<<<< PompPut Scenario 1. >>>>>>>>>>>>>>>>>>>>>>>"); 

            QMFT newQMFT = QMFTIn.Copy();
            //Only frequency and volume should be reduced
            newQMFT.F = newQMFT.F * frequencyOfPumpFailure;
            if (newQMFT.F <= 1E-20)
            {
                CalculationLog.LogMethodName("PompPut Scenario 1.: Pump fails, overflow. NO RESULTS. pFailingPump * QMFTIn.F <= 1E-20");
                return;
            }
            // A spill that fits within the well volume does not overflow.
            if (newQMFT.V <= wellVolume)
            {
                CalculationLog.LogMethodName("PompPut Scenario 1.: Pump fails, overflow. NO RESULTS. newQMFT.V <= wellVolume");
                return;
            }

            
             // Fill time is well volume over the mean inflow rate V/T. With V=10, T=100 and a well
             // of 4, the rate is 0.1 and the fill time 40, so the overflow has V=6 and T=60. T
             // must be non-zero.
             double timeConsumedForWellfill = wellVolume / ((QMFTIn.V/QMFTIn.T));//[tijd]     
            CalculationLog.LogMethodName("PompPut Scenario 1.: Pump fails, overflow. Volume well is subtracted from flow spill. Influence on F,T,V,M"); 
            
            CalculationLog.LogMethodName("PompPut Scenario 1.: Pump fails, overflow. Initial QMFT: ", QMFTIn); 
            newQMFT.V = newQMFT.V - wellVolume /*[m3]*/ ;
            newQMFT.M = newQMFT.V * newQMFT.Stof.Dichtheid;
            newQMFT.T = newQMFT.T - timeConsumedForWellfill; //[tijd]
            CalculationLog.LogMethodName("Result PompUnit Scenario 1.: Pump fails, Overflow; Intermediate result = ", newQMFT); 
            if (!OverflowOccurs(newQMFT))
            {
                CalculationLog.LogMethodName("Result PompUnit Scenario 1.: Pump fails, Overflow; NO RESULTS. Complete volume of spill stored in Bergend Volume or F < 0 or T < 0");   
                return;
            }
            CalculationLog.LogMethodName("Result PompUnit Scenario 1.: Pump fails, Overflow; RESULT calculating next unit with: ", newQMFT);
            this.CalculateNextUnit(NextUO, 0, newQMFT);
        }

        /// <summary>
        /// Throws if any of F, V, M or T is negative. It returns true only when all four are
        /// strictly positive.
        /// </summary>
        private static bool OverflowOccurs(QMFT newQMFT)
        {
            if ((newQMFT.F < 0) || (newQMFT.V < 0) || (newQMFT.M < 0) || (newQMFT.T < 0))
            {
                CalculationLog.LogMethodName("Error in PompUnit Scenario 1.: A value of the new QMFT is lower then 0, this should not be possible. New QMFT: ", newQMFT);
                throw new Exception(String.Format("Error in PompUnit Scenario 1.: A value of the new QMFT is lower then 0, this should not be possible. New QMFT: {0}", newQMFT)); 
            }

                return (newQMFT.F > 0) && (newQMFT.V > 0) && (newQMFT.M > 0) && (newQMFT.T > 0); 
        }

        /// <summary>
        /// Does nothing when there is no next unit or when AppendPathSuccess rejects the step.
        /// Proteus units continue with BerekenOntwikkelingen, water-system units end with
        /// BerekenEffecten, and other types are ignored. nextUnit must be an APUNode for the cast
        /// in the path check.
        /// </summary>
        private void CalculateNextUnit(object nextUnit, int index, QMFT refQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, refQMFT);
            if (nextUnit == null)
                return;

            if (!refQMFT.AppendPathSuccess(index, ((APUNode) nextUnit).data.Id))
                return;

            if (InheritsFrom(nextUnit.GetType(), typeof (ProteusUnitNode)))
            {
                ((ProteusUnitNode) nextUnit).BerekenOntwikkelingen(refQMFT);
            }
            else if (InheritsFrom(nextUnit.GetType(), typeof (WaterSystemUnitNode)))
            {
                ((WaterSystemUnitNode) nextUnit).BerekenEffecten(refQMFT);
            }
        }

        #endregion Methods 
    }
}

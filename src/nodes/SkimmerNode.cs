/*
 * Models a skimmer that holds back a floating layer. For a substance lighter than water and below
 * its good-solubility threshold, it subtracts its storage volume plus the discharge over the
 * release duration from the incoming volume, and passes the remainder with proportional mass to
 * the attached unit at index 1. Any other substance passes on in full. In both cases the duration
 * is stretched to at least the time needed to fill the storage volume.
 */
using System;
using System.Linq;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{    
    [Serializable()]
    public class SkimmerNode : PutNode
    {
        /// <summary>
        /// Holds the reduced QMFT from the last floating-layer pass; the pass-through branch does
        /// not update it.
        /// </summary>
        public QMFT LastSkimmerQMFTResult { get; set; }
        public const double PompFaalkans = 0.01;
        public double[,] KansPompAan = new double[2, 6];

        public SkimmerNode() 
        {
            Clear();
			Initialize(null, "MR_Skimmer", "", GeneralForm.Node_Skimmer, 1, 1);
			//Data Initialization
			data = new SkimmerData();
			data.naam.propertyValue = GeneralForm.Node_Skimmer;
            ((SkimmerData)data).bergendVolume.propertyVisible = true;
            this.Resizable = false;

            //Node Properties initialization
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            PortsUtl.setAllPort(Ports); 

            GoGeneralNodePort bottom_Port = (GoGeneralNodePort)Ports.ElementAt(1);
            bottom_Port.IsValidSingleLink = true;

            PortsUtl.setBufferenPort(bottom_Port, true);

            SetPortSN(false, true, false);
		}

		public override void InitTooltipText()
		{
			this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_Skimmer;
		}

        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);
            QMFTIn.RecordMFT();

            var errCode = 0;
            double V;
            QMFT tempQmft;

            var nextUnit = GetNextAttachedUnit(1);

            double bergendVolume = Convert.ToDouble(((SkimmerData)data).bergendVolume.propertyStandardValue);
            double afvoerdebiet = Convert.ToDouble(((SkimmerData)data).afvoerdebietDrijflaag.propertyStandardValue);

            CalculationLog.Add("Skimmer Stof.dichtheid: {0}, Stof.Oplosbaarheid: {1}", QMFTIn.Stof.Dichtheid, QMFTIn.Stof.Oplosbaarheid);
            if ((QMFTIn.Stof.Dichtheid < Constant.ro_water) && (QMFTIn.Stof.Oplosbaarheid < QMFTIn.Stof.Cstof_Goedoplosbaar))
            {
                CalculationLog.Add(" Skimmer (QMFTIn.Stof.Dichtheid < 1000) && (QMFTIn.Stof.Oplosbaarheid < QMFTIn.Stof.Cstof_Goedoplosbaar)");

                // Example: V = 50, bergendVolume = 20, afvoerdebiet = 0.5 and T = 10 retain 25, so
                // 25 passes on; V <= 0 means everything is held back and nothing is forwarded.
                V = QMFTIn.V - (bergendVolume + afvoerdebiet * QMFTIn.T);

                CalculationLog.Add("Skimmer (bergendVolume + afvoerdebietDrijflaag * QMFTIn.T): {0}", bergendVolume + afvoerdebiet * QMFTIn.T);
                CalculationLog.Add("Skimmer doorgestroomd volume {0}", V); 

                if (V > 0)
                {
                    tempQmft = QMFTIn.Copy();
                    if (!tempQmft.AppendPathSuccess(1, ((APUNode)nextUnit).data.Id))
                        return (int)Defines.SimulatieCode.ErrorTooComplex;

                    // The duration becomes the time to fill bergendVolume at the incoming rate V/T
                    // when that is longer than T: with the numbers above 20 / (50/10) = 4 < 10, so
                    // T stays 10.
                    tempQmft.T = Math.Max(bergendVolume / (QMFTIn.V / QMFTIn.T), QMFTIn.T);

                    // Mass scales with the passed volume, here 25/50 of M.
                    tempQmft.M = QMFTIn.M * V / QMFTIn.V;
                    tempQmft.V = V;

                    LastSkimmerQMFTResult = tempQmft;

                    if ((tempQmft.F > 0) && (tempQmft.V > 0) && (tempQmft.M > 0) && (tempQmft.T > 0))
                    {
                        CalculationLog.LogMethodName("Skimmer calling bufferflow next unit ", tempQmft);
                        CalculateNextUnit(nextUnit, tempQmft);
                    }
                    else
                    {
                        tempQmft = null;
                    }

                    
                }
            }
            else
            {
                // Dense or well-soluble substances pass through with their full volume, mass and
                // frequency; only the duration is stretched as above, after the positivity check.
                tempQmft = QMFTIn.Copy();
                if ((tempQmft.F > 0) && (tempQmft.V > 0) && (tempQmft.M > 0) && (tempQmft.T > 0))
                {
                    tempQmft.T = Math.Max(bergendVolume / (QMFTIn.V / QMFTIn.T), QMFTIn.T);
                    if (!tempQmft.AppendPathSuccess(1, ((APUNode)nextUnit).data.Id))
                        return (int)Defines.SimulatieCode.ErrorTooComplex;
                    CalculationLog.LogMethodName("Skimmer calling bufferflow next unit ", tempQmft);
                    CalculateNextUnit(nextUnit, tempQmft);
                }
                else
                {
                    tempQmft = null;
                }
            }

            QMFTIn = null;

            // Returns 0 unless a path append failed, because CalculateNextUnit does not keep the
            // downstream unit's return code.
            return errCode;
        }
        /// <summary>
        /// Dispatches to the next unit by its type; a unit that is neither a ProteusUnitNode nor a
        /// WaterSystemUnitNode receives nothing.
        /// </summary>
        private void CalculateNextUnit(object nextUnit, QMFT refQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, refQMFT);

            if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(ProteusUnitNode)))
            {
                ((ProteusUnitNode)nextUnit).BerekenOntwikkelingen(refQMFT);
            }
            else if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(WaterSystemUnitNode)))
            {
                ((WaterSystemUnitNode)nextUnit).BerekenEffecten(refQMFT);
            }
        }
    }   
}

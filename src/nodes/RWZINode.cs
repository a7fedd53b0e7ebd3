/*
 * Models a treatment-plant unit in the diagram: a node with two ports that passes incoming spill
 * data (QMFT) on to the unit attached at port index 1. The node keeps its settings in RWZIData,
 * checks them before calculation with isAllFieldsFilledByUser, and can upgrade older data with
 * ConvertToNewVersion. During calculation, BerekenOntwikkelingen copies the data values into
 * cached fields and then runs three separate checks: inhibition by bacteria, TZV overload and
 * sludge pollution. Each check may forward its own QMFT through CalculateNextUnit, which calls the
 * next unit's calculation method, so the calculation moves through the graph recursively.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Resources;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using TorvoVo.subgraphing;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node with one inport and multiple outport. The inport can be connected to ports on the right of the node, the outport on the other side
    /// </summary>
    [Serializable()]
    public class RWZINode : ProteusUnitNode
    {
        /// <summary>
        /// Cached copies of RWZIData values filled by RefreshProperties. The static check methods
        /// read them from srcNode, so RefreshProperties must run before those checks or they work
        /// on stale or default values.
        /// </summary>
        String doorstroming;
        String fTypeZuivering;
        double fDwa;
        double fVolume;
        double influentTZV;
        double fTZV_Ontwerp;


        /// <summary>
        /// Default constructor: builds the node with fresh RWZIData but does not call
        /// RefreshProperties, so the cached fields stay at their defaults until
        /// BerekenOntwikkelingen refreshes them.
        /// </summary>
        public RWZINode()
            : base()
        {
            Clear();

            Initialize(null, "MR_RWZI", "", TorvoVo.Resources.GeneralForm.Node_SewagePlant, 1, 1);

            data = new RWZIData();

            // InitNode reads the ports at index 0 and 1, so it relies on Initialize having created
            // both ports.
            InitNode();

        }

        /// <summary>
        /// Wraps existing RWZIData and refreshes the cached fields straight away, after InitNode
        /// has reset the node name.
        /// </summary>
        public RWZINode(TorvoVo.DataModel.RWZIData Data)
            : base()
        {

            Clear();

            Initialize(null, "MR_RWZI", "", TorvoVo.Resources.GeneralForm.Node_SewagePlant, 1, 1);

            data = Data;

            InitNode();
            RefreshProperties();

        }

        /// <summary>
        /// Shared setup for both constructors and for ConvertToNewVersion. It styles port 0 as the
        /// default port and port 1 as a buffer port.
        /// </summary>
        void InitNode()
        {
            // Saving names must be fit for saving with database and calculating. If names saving not in english, 
            // can cause issue with calculating model becuase identification lost.
            // Rename node name to english name
            data.naam.propertyValue = Resources.GeneralForm.Node_RWZI;

            Resizable = false;

            Label.Editable = true;

            // icon size set to default
            Icon.Size = Icon_Default_Size;


            GoGeneralNodePort port = (GoGeneralNodePort)Ports.ElementAt(0);
            port.BrushColor = System.Drawing.Color.Black;
            PortsUtl.setDefaultPort(port);

            PortsUtl.setBufferenPort((GoGeneralNodePort)Ports.ElementAt(1), true);
            SetPortSN(false, true, false);

        }

        public override void InitTooltipText()
        {
            ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_RWZI_ToolTip;

        }


        void RefreshProperties()
        {
            RWZIData d = data as RWZIData;

            doorstroming = d.TypeDoorstroming.propertyStandardValue;
            fTypeZuivering = d.typeZuivering.propertyStandardValue;
            fDwa = Convert.ToDouble(d.DWA.propertyStandardValue);

            // The aeration volume comes from GetBeluchtingsVolumeValue as a string and is
            // converted here.
            fVolume = Convert.ToDouble(GetBeluchtingsVolumeValue());
            influentTZV = Convert.ToDouble(d.infuentTZV.propertyStandardValue);
            fTZV_Ontwerp = Convert.ToDouble(d.ontwerpbelasting.propertyStandardValue);
        }


        /// <summary>
        /// Returns EigenWaarde when Beluchtingsvolume is set to "OwnValue". Otherwise it returns a
        /// volume derived from ontwerpbelasting by VersionUpgrade.
        /// </summary>
        public string GetBeluchtingsVolumeValue()
        {
            string tempVar = "";
            RWZIData d = data as RWZIData;

            if (d.Beluchtingsvolume.propertyValue == "OwnValue")
            {
                tempVar = d.EigenWaarde.propertyValue;
            }
            else
            {
                tempVar = VersionUpgrade.ConvertOntwerpbelastingValueToVe(d.ontwerpbelasting);
            }
            return tempVar;
        }

        /// <summary>
        /// Acts only when the data reports IsLoadFromV33. It replaces data with the result of
        /// ConvertBzv2Tzv, adds the missing right port so that InitNode can find a port at index 1,
        /// and then reruns InitNode. The cached fields are not refreshed here.
        /// </summary>
        public void ConvertToNewVersion()
        {
            RWZIData d = data as RWZIData;

            if (d.IsLoadFromV33())
            {
                //RWZI from v33 has only one right port
                data = d.ConvertBzv2Tzv();
                if (Ports.Count == 1)
                {
                    GoGeneralNodePort rightPort = new GoGeneralNodePort();
                    rightPort.Label = new GoGeneralNodePortLabel();
                    AddRightPort(rightPort);
                    PortsUtl.setBufferenPort(rightPort, true);
                }
                InitNode();
            }
        }


        /// <summary>
        /// ''' check mandatory property is null or not
        /// ''' </summary>
        /// <returns>return true if all mandatory is not null, false other wise</returns>
        /// <remarks></remarks>
        public override bool isAllFieldsFilledByUser()
        {
            // Goes through every public property of data by reflection. It records every problem
            // found instead of stopping at the first one, and returns false if any check failed.
            bool ret = true;
            PropertyInfo[] properties = data.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                PropertyDataStruct pValue = property.GetValue(data, null) as PropertyDataStruct;
                // A property that is not a PropertyDataStruct counts as missing only when its
                // value equals the NoData marker.
                if (pValue == null)
                {
                    if (Resources.strings.NoData.Equals(property.GetValue(data, null)))
                    {
                        ret = false;
                        Calculation.AddPropertyError("{0}:{1}",data.naam.propertyValue,property.Name);
                        Calculation.AddErrorInfo(string.Format(Resources.strings.Substance_Not_Found), this, Calculation.ErrorComponentType.Unit);
                    }
                    continue;
                }

                // Hidden properties are never checked, whether for missing values or for
                // duplicates.
                if (pValue.propertyVisible)
                {
                    if (Resources.strings.NoData.Equals(pValue.propertyValue) || Resources.strings.NoData.Equals(pValue.PropertyValueDescription))
                    {
                        //beluchtingsvolume dont need to fill only when type is HoogBelast
                        if ((data as RWZIData).Beluchtingsvolume.propertyName.Equals(pValue.propertyName))
                        {
                            // Example: with typeZuivering "HoogBelast" and TypeDoorstroming
                            // "PropStroom", an empty Beluchtingsvolume is allowed. Any other
                            // combination reports it as a missing value.
                            if ((data as RWZIData).typeZuivering.propertyValue == TTypeRWZI.HoogBelast.ToString())
                            {
                                if ((data as RWZIData).TypeDoorstroming.propertyValue == TDoorstroming.PropStroom.ToString())
                                {
                                    continue;
                                }
                            }
                        }

                        ret = false;
                        string msg = string.Format("{0}:{1}", data.naam.propertyValue, property.Name);
                        Calculation.AddPropertyError(msg );
                        Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit);
                        // An empty property skips the duplicate check below, so an empty naam is
                        // reported only once, as missing.
                        continue;
                        
                    }
                }

                if (pValue.propertyVisible)
                {
                    // The comparison ignores case, so both "Naam" and "identificatie" trigger the
                    // check for duplicate names. Both the data name and the visible bottom label
                    // are checked.
                    if (pValue.propertyName.ToLower().Equals("naam") || pValue.propertyName.ToLower().Equals("identificatie"))
                    {
                        String msg;
                        if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, data.naam.propertyValue, out msg))
                        {
                            ret = false;
                            Calculation.AddPropertyError(msg);
                            Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit);
                        }

                        if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, this.BottomLabel.Text, out msg))
                        {
                            ret = false;
                            Calculation.AddPropertyError(msg);
                            Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit);
                        }


                    }
                }
                
            }
         
            return ret;
        }
        /// <summary>
        /// Calculate the spreads of the QMFT to the next attached shape
        /// 
        /// </summary>
        /// <param name="QMFTIn">QMft object reference by the value</param>
        /// <returns>0 when handled, 7 when no next unit is attached</returns>

        public override int BerekenOntwikkelingen(QMFT QMFTIn)
        {
            // Returns 7 when no unit is attached at port 1, and 0 in every other case, including
            // when the checks forward nothing.
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            // Custom clone from proteus.vb old
            QMFTIn.RecordMFT();

            // Must come before the three checks, because they read the cached fields.
            RefreshProperties();

            // Get value from next unit

            APUNode NextUD = GetNextAttachedUnit(1);

            // Created on demand because the NodeCalculation helpers receive this list.
            if (fUsedStoffen == null)
            {
                fUsedStoffen = new List<TStof>();
            }

            int retVal = 7;

            //ForecastParameters contain zero values, no output in this unit
            if (QMFTIn.F <= 0 || QMFTIn.V <= 0 || QMFTIn.M <= 0 || QMFTIn.T <= 0)
            {
                // Any F, V, M or T value of zero or below, for example T = 0, ends the calculation
                // before the next unit is looked at.
                CalculationLog.LogMethodName("The QMFT parameters have no influence on the RWZI. Stop calculating", QMFTIn);
                return 0;
            }

            if (NextUD == null)
            {
                CalculationLog.LogMethodName("There is no attached unit, so calculation must stop with result = Error");
                return retVal;
            }



            // All three checks receive this same copy, and none of them depends on another's
            // result. One incoming QMFT can therefore start up to three downstream calculations.
            QMFT TempQMFT = QMFTIn.Copy();
            #region RWZI inhibition by bacteria

            CalculationLog.LogMethodName("Is RWZI inhibited by bacteria?");

            InhibitionByBacteria(this, TempQMFT, NextUD);


            #endregion

            #region RWZI overloaded due to TZV
            CalculationLog.LogMethodName("Is RWZI overloaded due to TZV?");
            TZVOverlading(this, TempQMFT, NextUD);

            #endregion

            #region RWZI fails due to silt pollution
            CalculationLog.LogMethodName("Is RWZI failed due to sludge pollution?");
            SludgePollution(this, TempQMFT, NextUD);

            #endregion


            // The results of the three checks are ignored here.
            return 0;
        }




        /// <summary>
        /// Checks whether the RWZI is inhibited by bacteria and passes the resulting QMFT to the next unit
        /// </summary>
        /// <param name="srcNode">the RWZI node</param>
        /// <param name="QMFTIn">incoming QMFT</param>
        /// <param name="NextUD">next attached unit</param>
        /// <returns>true when the RWZI is inhibited</returns>
        public static bool InhibitionByBacteria(RWZINode srcNode, QMFT QMFTIn, APUNode NextUD)
        {
            bool ret = false;
            CalculationLog.LogMethodName("<<<<<<<<<<<<<<<<<<<<<<<< RWZI; Inhibition by bacteria >>>>>>>>>>>>>>>>>>>>>>>");
            // NodeCalculation returns null or a QMFT whose effectType shows whether the plant is
            // inhibited. The 4-hour reference constant is passed as the time value.
            QMFT TempQMFT = NodeCalculation.CreateQmftForInhibitionByBacteria(srcNode.doorstroming, srcNode.fVolume, srcNode.fTZV_Ontwerp, srcNode.influentTZV, srcNode.fDwa, Constant.tref_4_Hours, srcNode.fUsedStoffen, QMFTIn);
            
            if (TempQMFT != null)
            {
                if (TempQMFT.effectType == EffectTypeEnum.eiInhibitieRWZI)
                {
                    CalculationLog.Add("Component isBacteriaRelevant. RWZI is inhibited.");

                    // The forwarded QMFT is a copy of the incoming one, not the helper's result.
                    // It is marked with a remark and the inhibition effect type, then adjusted for
                    // a failing plant.
                    QMFT TempQMFT4H = QMFTIn.Copy();
                    TempQMFT4H.Remark += "|RWZI Inhibition by bacteria|";
                    TempQMFT4H.effectType = EffectTypeEnum.eiInhibitieRWZI;

                    NodeCalculation.UpdateQmftForNextUnitWhenRWZIFails(srcNode.fTZV_Ontwerp, srcNode.influentTZV, srcNode.fDwa, srcNode.fUsedStoffen, TempQMFT4H);
                    CalculateNextUnit(srcNode, NextUD, 1, TempQMFT4H);

                    ret = true;
                }

                // Floaters and sinkers stop here. Any other substance goes on with BZV set to 0
                // only when the plant was not inhibited.
                if (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okDrijver || QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okZinker)
                {
                    // For floaters and sinkers nothing more is forwarded here, whether or not the
                    // plant was inhibited.
                    CalculationLog.Add("RWZI is inhibited, component is sinker or floater. RWZI skims the component, so no transfer to next unit.");
                }
                else if (!ret)
                {
                    // Reached only when the plant is not inhibited and the substance neither
                    // floats nor sinks. The substance then goes on with BZV set to 0.
                    QMFT ret2 = QMFTIn.Copy();
                    ret2.Stof.BZV = 0;
                    CalculationLog.Add("RWWZI NOT INHIBITED. Component is set to NOT TZV relevant, is transferred unmixed to next unit.");

                    CalculateNextUnit(srcNode, NextUD, 1, ret2);
                }

            }
            // Returns false when the helper returned null, and in that case nothing is forwarded.
            return ret;
        }



        public static void TZVOverlading(RWZINode srcNode, QMFT QMFTIn, APUNode NextUD)
        {
            QMFT ret = NodeCalculation.CreateQmftForTZVOverlading(srcNode.fTypeZuivering, srcNode.fVolume, srcNode.fTZV_Ontwerp, srcNode.influentTZV, srcNode.fDwa, srcNode.fUsedStoffen, QMFTIn);
            // A null result means nothing is forwarded. The log message only tells a skimmed
            // floater or sinker apart from a spill whose TZV was fully reduced.
            if (ret == null)
            {
                if (QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okDrijver || QMFTIn.Stof.oploskenmerk == TOplosKenmerk.okZinker)
                {
                    CalculationLog.Add("RWZI is overloaded, component is sinker or floater. RWZI skimms the component, so no transfer to next unit.");
                }
                else
                {
                    CalculationLog.Add("RWZI has reduced the TZV of the spill completely. No spill component remains. No spill to next unit");
                }

            }
            else
            {
                CalculateNextUnit(srcNode, NextUD, 1, ret);
            }
        }


        /// <summary>
        /// Returns false only when sludge deactivation happened and the adjusted QMFT was
        /// forwarded. It returns true otherwise, including when the helper returns null, which is
        /// the opposite sense of InhibitionByBacteria.
        /// </summary>
        public static bool SludgePollution(RWZINode srcNode, QMFT QMFTIn, APUNode NextUD)
        {
            CalculationLog.LogMethodName("<<<<<<<<<<<<<<<<<<<<<<<< RWZI; Sludge Pollution >>>>>>>>>>>>>>>>>>>>>>>");
            QMFT ret = NodeCalculation.CreateQmftForSiltPollution(srcNode.fVolume, srcNode.fTZV_Ontwerp, QMFTIn);
            if (ret != null)
            {
                if (ret.effectType == EffectTypeEnum.eiSlibDeactiveringRWZI)
                {
                    NodeCalculation.UpdateQmftForNextUnitWhenRWZIFails(srcNode.fTZV_Ontwerp, srcNode.influentTZV, srcNode.fDwa, srcNode.fUsedStoffen, ret);
                    CalculateNextUnit(srcNode, NextUD, 1, ret);

                    return false;
                }
            }

            return true;
        }



        /// <summary>
        /// Forwards a copy marked as no plant failure, with T set to the 24-hour reference
        /// constant.
        /// </summary>
        private static void TransferToNextUnit(RWZINode srcNode, QMFT QMFTIn, APUNode NextUD)
        {
            QMFT TempQMFT24H = QMFTIn.Copy();

            TempQMFT24H.Remark += "|NO TZV overbelasting RWZI";
            TempQMFT24H.effectType = EffectTypeEnum.eiNOFalenRWZI;
            TempQMFT24H.T = Constant.tref_24_Hours;

            CalculationLog.LogMethodName("Resulting QMFT not mixed in RWZI, T set to 24 hours: ", TempQMFT24H);
            CalculateNextUnit(srcNode, NextUD, 1, TempQMFT24H);
        }

        // This function is used to calculate the next unit in the diagram
        private static void CalculateNextUnit(RWZINode srcNode, object nextUnit, int index, QMFT refQMFT)
        {
            CalculationLog.LogMethodName(srcNode.data.naam.propertyValue, refQMFT);
            // The next unit's data Id is added to the QMFT path under the port index. When
            // AppendPathSuccess returns false, nothing downstream is calculated. nextUnit must be
            // a non-null APUNode, which BerekenOntwikkelingen ensures before any check runs.
            if (!refQMFT.AppendPathSuccess(index,((nextUnit as APUNode).data.Id)))
            {
                return;
            }

            // ProteusUnitNode is tested first, then WaterSystemUnitNode. A unit of any other type
            // gets no calculation, and the called method's return value is discarded.
            if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(ProteusUnitNode)))
            {
                (nextUnit as ProteusUnitNode).BerekenOntwikkelingen(refQMFT);
            }
            else if (APUNode.InheritsFrom(nextUnit.GetType(), typeof(WaterSystemUnitNode)))
            {
                (nextUnit as WaterSystemUnitNode).BerekenEffecten(refQMFT);
            }
        }


    }
}

/*
 * Models a storage section in the risk diagram. It reads a substance table the user filled in,
 * converts each row's throughput and stored amount to standard units, and turns every usable
 * substance into one or two base scenarios. GetAllStofs rebuilds StofRegister and fUsedStoffen on
 * each call, and BerekenBasisscenarios calls it first, so the scenario loop always sees the
 * current table. Row 0 of the table holds unit information in its extraInfo column, and substances
 * start at row 1. After the loop, the register's Voorbeeldstof becomes StofSectie, is renamed
 * after this section, and is added to the used substances.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.BaseModel;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.Database;
    using TorvoVo.Utils;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    [Serializable]
    public class OpslagsectieNode : RisicoUnitNode
    {
       /// <summary>
       /// Holds nothing until BerekenBasisscenarios runs. It is then the register's Voorbeeldstof,
       /// and ClearStofSectie sets it back to null.
       /// </summary>
       public TStof StofSectie
       { get; set; }

        public OpslagsectieNode() : base()
        {
            base.Initialize(null, "MR_Opslagsectie", "", Resources.GeneralForm.Node_StorageSection, 0, 0);

            // The other members cast data to OpslagsectieData, so it must keep this type.
            this.data = new OpslagsectieData();
            this.data.naam.propertyValue = Resources.GeneralForm.Node_StorageSection;

            this.Resizable = false;
            this.Label.Editable = true;
            Icon.Size = this.Icon_Default_Size;
        }

        public override void InitTooltipText()
        {
            this.ToolTipText = Resources.GeneralForm.Node_TooltipFor + Resources.GeneralForm.Node_StorageSection;
        }

        public override bool isAllFieldsFilledByUser()
        {
            // Starts true and only ever becomes false, so the base check and the table check both
            // run and both register their errors.
            bool result = true;

            if (!base.isAllFieldsFilledByUser())
                result = false;

            OpslagsectieData d = this.data as OpslagsectieData;

            OpslagsectieData sData = this.data as OpslagsectieData;
            // Fewer than two rows means the table has at most the unit row and no substance. A
            // null table fails the same way. The error is recorded under "<section name>:<Stoffen
            // property name>".
            if ((sData.StoffenSubData == null) || (sData.StoffenSubData.Rows.Count < 2))
            {
                result = false;
                string name = String.Format("{0}:{1}", this.data.naam.propertyValue, d.Stoffen.propertyName);
                Calculation.AddPropertyError(name);
                Calculation.AddErrorInfo(name, this, Calculation.ErrorComponentType.Unit);
            }
            return result;
        }

        /// <summary>
        /// Replaces the register and the used-substance list on every call, so rows left over from
        /// an earlier run are dropped. The parent value is passed on to FindComponent for each
        /// row's lookup.
        /// </summary>
        public override void GetAllStofs(String parent = null)
        {
            this.fUsedStoffen = new List<TStof>();
            this.StofRegister = new Tstofregister();

            TStofstRoomData StofReg = null;
            Components qDatabaseRecord = null;

            OpslagsectieData d = this.data as OpslagsectieData;
            // Row 0's extraInfo is split on ';'. Part 0 is the unit of the throughput column and
            // part 1 the unit of the stored-amount column. Both are needed below, so that string
            // must have at least two parts.
            string[] eInfo = null;
            if (d.StoffenSubData.Rows.Count > 0)
            {
                eInfo = d.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // Starts at 1 so the unit row is not read as a substance.
            for (int i = 1; i < d.StoffenSubData.Rows.Count; i++)
            {
                DataRow row = d.StoffenSubData.Rows[i];

                StofReg = new TStofstRoomData();
                StofReg.stof = new TStof(); 
                
                // col02 is throughput and col03 the stored amount. Each is parsed as a double from
                // its text and converted from the unit in row 0 to the standard unit.
                StofReg.Doorzet = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col02"].ToString()), eInfo[0]);
                StofReg.Opslag = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col03"].ToString()), eInfo[1]);
          
                StofReg.Emballage = row["col04"].ToString();
                StofReg.Clustering = row["col05"].ToString();

                // col01 names the component that is looked up, and BindStofFromDB copies that
                // record's properties into the new TStof.
                qDatabaseRecord = FindComponent(row["col01"].ToString(), parent);
                APUNode.BindStofFromDB(StofReg.stof, qDatabaseRecord);

                this.StofRegister.Add(StofReg); 
            }
        }

        /// <summary>
        /// Adds scenarios to RescQMFT through the ref parameter and always returns 0. Every
        /// scenario is a copy of BasisQMFT carrying this section's Id and scenario id "6".
        /// </summary>
        public override int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT);

            // The base scenario's riskUnitID is used as the parent for the component lookups.
            this.GetAllStofs(BasisQMFT.riskUnitID);

            QMFT newQMFT = null;
            QMFT basisQMFT = null;
            double DoorzetPD = 0.0;

            int rescStatus = 0;

            int index = 0;

            // Works on a copy so the caller's BasisQMFT keeps its own ids.
            basisQMFT = BasisQMFT.Copy();

            basisQMFT.installationID = data.Id;
            basisQMFT.scenarioID = 6.ToString();

            // * Verbrandingsscenario voor opslagsectie voor alle stoffen;        

            for (int i = 0; i < StofRegister.Count; i++)
            {
                TStofstRoomData stOut = StofRegister[i];

                // Derives StukgoedVerlading from packaging and clustering. It must run before the
                // check below, which reads it.
                stOut.UpdateStukgoedverlading(stOut.Emballage, stOut.Clustering);

                // Skips substances with no packaging set, or with a zero piece-goods loading or
                // zero throughput. This also keeps the division below from dividing by zero.
                if ((stOut.Emballage != TEmballage.twNietIngevuld.ToString()) && (stOut.StukgoedVerlading > 0) && (stOut.Doorzet > 0))
                {
                    newQMFT = basisQMFT.Copy();
                    newQMFT.ss = stOut; 
                        
                    /* -------------------------------------------------------------------*/
                    /* Calculate new absolute frequency as                             */
                    /* throughput / piece goods loading                                */
                    /* -------------------------------------------------------------------*/
                    DoorzetPD = stOut.Doorzet / stOut.StukgoedVerlading;
                    // Picks the table entry from clustering and packaging. For example, bags give
                    // 1 with no clustering, 7 on pallets and 9 in box containers. Any pair not
                    // listed, such as tanktainers on pallets, keeps 0 and is skipped.
                    index = 0;
                    if (stOut.Clustering == TClustering.GeenClustering.ToString())
                    {
                        if (stOut.Emballage == TEmballage.twZakken.ToString())
                        {
                            index = 1;
                        }
                        else if (stOut.Emballage == TEmballage.twVaten.ToString())
                        {
                            index = 2;
                        }
                        else if (stOut.Emballage == TEmballage.twBigbags.ToString())
                        {
                            index = 3;
                        }
                        else if (stOut.Emballage == TEmballage.twIBC.ToString())
                        {
                            index = 4;
                        }
                        else if (stOut.Emballage == TEmballage.twTanktainers.ToString())
                        {
                            index = 5;
                        }
                        else if (stOut.Emballage == TEmballage.twContainerVloeistof.ToString())
                        {
                            index = 4;
                        }
                        else if (stOut.Emballage == TEmballage.twContainerVasteStof.ToString())
                        {
                            index = 1;
                        }
                    }
                    else if (stOut.Clustering == TClustering.Pallets.ToString())
                    {
                        if (stOut.Emballage == TEmballage.twZakken.ToString())
                        {
                            index = 7;
                        }
                        else if (stOut.Emballage == TEmballage.twVaten.ToString())
                        {
                            index = 8;
                        }
                        else if (stOut.Emballage == TEmballage.twContainerVasteStof.ToString())
                        {
                            index = 7;
                        }
                    }
                    else if (stOut.Clustering == TClustering.Boxcontainers.ToString())
                    {
                        if (stOut.Emballage == TEmballage.twZakken.ToString())
                        {
                            index = 9;
                        }
                        else if (stOut.Emballage == TEmballage.twVaten.ToString())
                        {
                            index = 10;
                        }
                        else if (stOut.Emballage == TEmballage.twBigbags.ToString())
                        {
                            index = 9;
                        }
                        else if (stOut.Emballage == TEmballage.twIBC.ToString())
                        {
                            index = 10;
                        }
                        else if (stOut.Emballage == TEmballage.twContainerVloeistof.ToString())
                        {
                            index = 10;
                        }
                        else if (stOut.Emballage == TEmballage.twContainerVasteStof.ToString())
                        {
                            index = 9;
                        }
                    }

                    if (index == 0)
                    {
                        continue;
                    }

                    // F is the entry's frequency times DoorzetPD. With throughput 1000 and
                    // piece-goods loading 20, DoorzetPD is 50, so F is 50 times the table
                    // frequency. The table's [1,1] cell is used unless the questionnaire supplies
                    // the frequency.
                    if (Calculation.CalculationWithQuestionnaire)
                    {
                        newQMFT.F = Questionnaire.GetFrequency(Constant.TOSC.Frequenties[index]) * DoorzetPD;
                    }
                    else
                    {
                        newQMFT.F = Constant.TOSC.Frequenties[index][1, 1] * DoorzetPD;
                    }
                    // Released mass is the entry's fraction of one piece-goods loading, volume is
                    // that mass over density, and T is the entry's outflow time.
                    newQMFT.M = Constant.TOSC.fractieVerlading[index] * stOut.StukgoedVerlading;
                    newQMFT.V = newQMFT.M / stOut.stof.Dichtheid;
                    newQMFT.T = Constant.TOSC.uitstroomtijd[index]; //uitstroomtijd

                    RescQMFT.Add(newQMFT);

                    CalculationLog.LogMethodName("   Intermediate Resulting QMFT: ", newQMFT); 

                    // Tanktainers reach this point only without clustering, since every other
                    // clustering gives index 0. They then get a second scenario from entry 6, with
                    // the same DoorzetPD.
                    if (stOut.Emballage == TEmballage.twTanktainers.ToString())
                    {
                        index = 6;

                        newQMFT = basisQMFT.Copy();
                        newQMFT.ss = stOut;

                        if (Calculation.CalculationWithQuestionnaire)
                        {
                            newQMFT.F = Questionnaire.GetFrequency(Constant.TOSC.Frequenties[index]) * DoorzetPD;
                        }
                        else
                        {
                            newQMFT.F = Constant.TOSC.Frequenties[index][1, 1] * DoorzetPD;
                        }
                        newQMFT.M = Constant.TOSC.fractieVerlading[index] * stOut.StukgoedVerlading;
                        newQMFT.V = newQMFT.M / stOut.stof.Dichtheid;
                        newQMFT.T = Constant.TOSC.uitstroomtijd[index]; //uitstroomtijd

                        RescQMFT.Add(newQMFT);
                        CalculationLog.LogMethodName("   Intermediate 2 Resulting QMFT: ", newQMFT); 
                    }
                }
            }

            basisQMFT = null; 

            // StofSectie is cleared here and then set to the register's Voorbeeldstof, renamed as
            // this section's combustion product.
            this.ClearStofSectie();

            // StofSectie is replaced even when the register produced no scenarios, and it is then
            // renamed for this section.
            this.StofSectie = this.StofRegister.Voorbeeldstof;
            this.StofSectie.Naam = " Verbr.prod sectie: " + this.data.naam.propertyValue; 

            if (this.fUsedStoffen == null)
            {
                this.fUsedStoffen = new List<TStof>();
            }

            // The list was created by GetAllStofs, and only this one entry is added to it here.
            this.fUsedStoffen.Add(this.StofSectie);

            return rescStatus; 
        } 

        public void ClearStofSectie()
        {
            this.StofSectie = null; 
        }

        /// <summary>
        /// Writes the current substance count into the Stoffen property shown for this node.
        /// </summary>
        public override void UpdateStofCount()
        {
            OpslagsectieData sData = this.data as OpslagsectieData;
            sData.Stoffen.propertyValue = this.GetStofCount();
        }
    }
}

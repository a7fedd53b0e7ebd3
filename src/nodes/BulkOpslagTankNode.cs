/*
 * Turns a bulk storage tank's substance table into release scenarios for the risk calculation.
 * BerekenBasisscenarios rebuilds StofRegister through GetAllStofs and then fills one shared QMFT
 * per substance, using its time fraction and fill degree. A single-walled tank gets continuous
 * failure, overfill and instantaneous failure, and every other tank type gets instantaneous
 * failure only. Each scenario method copies its input and changes only the copy. The tank type,
 * overfill protection and supervision settings choose the frequency factors and durations.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.Database;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using static TorvoVo.DataModel.UnitHelper;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Node class for the Opslagtank
    /// </summary>
    [Serializable]
    public class BulkOpslagTankNode : RisicoUnitNode
    {
        #region Properties
        /// <summary>
        /// Get the OpslagTankData
        /// </summary>
        public OpslagTankData UnitData { get { return data as OpslagTankData; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BulkOpslagTankNode() : base()
        {
            Initialize(null, "MR_BOTANK", "", GeneralForm.Node_StorageTank, 0, 0);

            data = new OpslagTankData();
            data.naam.propertyValue = GeneralForm.Node_StorageTank;

            this.Resizable = false;
            ((GoObject)this.Label).Editable = true;
            this.Icon.Size = Icon_Default_Size;
        }
        #endregion

        /// <summary>
        /// Initializes the tooltip text
        /// </summary>
        public override void InitTooltipText()
        {
            this.ToolTipText = GeneralForm.Node_TooltipFor + GeneralForm.Node_StorageTank;
        }
        /// <summary>
        /// Checks if all parameters are filled out correctly
        /// </summary>
        /// <returns>Filled correct true else false</returns>
        public override bool isAllFieldsFilledByUser()
        {
            var result = true;
            if (!base.isAllFieldsFilledByUser())
            {
                result = false;
            }
            // The header row does not count, so fewer than two rows means no substance has been
            // entered.
            if (UnitData.StoffenSubData == null || UnitData.StoffenSubData.Rows.Count < 2)
            {
                result = false;
                var property = $"{data.naam.propertyValue}:{UnitData.Stoffen.propertyName}";
                Calculation.AddErrorInfo(property, this, Calculation.ErrorComponentType.Unit);
                Calculation.AddPropertyError(property);
            }

            return result;
        }
        /// <summary>
        /// Gets all the Stoffen used in the tank (user input)
        /// </summary>
        /// <param name="parent">parent component</param>
        public override void GetAllStofs(string parent = null)
        {
            StofRegister = new Tstofregister();
            string[] extraInfo = null;
            // extract user input
            if (UnitData.StoffenSubData.Rows.Count > 0)
            {
                // extraInfo[0] is the unit of col02 (fill degree) and extraInfo[1] the unit of
                // col03 (time fraction).
                extraInfo = UnitData.StoffenSubData.Rows[0]["extraInfo"].ToString().Split(';');
            }

            // first row will be header
            for (int i = 1; i < UnitData.StoffenSubData.Rows.Count; i++)
            {
                DataRow dr = UnitData.StoffenSubData.Rows[i];
                var stofStroom = new TStofstRoomData();
                stofStroom.stof = new TStof();
                stofStroom.vullingsGraad = GetToStandardValue(Convert.ToDouble(dr["col02"].ToString()), extraInfo[0]);
                stofStroom.tijdfractie = GetToStandardValue(Convert.ToDouble(dr["col03"].ToString()), extraInfo[1]);

                // Each substance gets a fixed throughput of 1 in the unit
                // GetUnitNameByTypeAndIndex returns for Weight index "2", converted to standard.
                stofStroom.Doorzet = GetToStandardValue(1d, GetUnitNameByTypeAndIndex("Weight", "2"));
                var component = FindComponent(dr["col01"].ToString(), parent);
                APUNode.BindStofFromDB(stofStroom.stof, component);

                StofRegister.Add(stofStroom);
            }
        }
        /// <summary>
        /// Calculate the specific scenario debit (Basis Scenarios)
        /// </summary>
        /// <param name="createdQmfts"></param>
        /// <param name="BasisQMFT">input QMFT</param>
        /// <returns></returns>
        public override int BerekenBasisscenarios(ref List<QMFT> createdQmfts, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);

            var qmft = BasisQMFT.Copy();
            try
            {
                // The register is rebuilt here from the user table on every call, with the risk
                // unit id as parent for the component lookup.
                GetAllStofs(BasisQMFT.riskUnitID);
                qmft.installationID = UnitData.Id;
                for (int i = 0; i < StofRegister.Count; i++)
                {
                    var stofStroom = StofRegister[i];
                    qmft.ss = stofStroom;
                    // The time fraction replaces the copied base frequency, and the scenario
                    // methods later multiply it by their failure frequencies.
                    qmft.F = stofStroom.tijdfractie;
                    // For example, fill 0.8 in a 100 m³ tank gives V = 80 m³, and M is that volume
                    // times the substance density.
                    qmft.V = stofStroom.vullingsGraad * UnitData.Volume.ToDouble();
                    qmft.M = qmft.V * stofStroom.stof.Dichtheid;

                    // Tank types are compared by their enum name stored in propertyStandardValue.
                    if (UnitData.TypeOpslagtank.propertyStandardValue == TOpslagType.Enkelwandig.ToString())
                    {
                        createdQmfts.Add(ContinuFalen(qmft));
                        createdQmfts.Add(Overvullen(qmft));
                        createdQmfts.Add(InstantaanFalen(qmft));
                    }
                    else
                    {
                        createdQmfts.Add(InstantaanFalen(qmft));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return 0;
        }
        /// <summary>
        /// Gets the radius of the tank
        /// </summary>
        /// <returns>radius in the standard values</returns>
        public double GetStraal()
        {
            // The tank is treated as a cylinder, so r = √(V/(h·π)). For example, 100 m³ and 10 m
            // give √(10/π) ≈ 1.78 m.
            return Math.Sqrt(UnitData.Volume.ToDouble() / UnitData.HoogteVanDeTank.ToDouble() / Math.PI);
        }
        /// <summary>
        /// Nett Oppervlak of the tank
        /// </summary>
        /// <returns>NettoOppervlakTank in the standard values</returns>
        public double NettoOppervlakTank()
        {
            // πr² equals volume/height, e.g. 10 m² for the tank above.
            return Math.PI * Math.Pow(GetStraal(), 2);
        }
        /// <summary>
        /// Calc continu falen
        /// </summary>
        /// <param name="QmftIn">input QMFT</param>
        /// <returns>result QMFT</returns>
        public QMFT ContinuFalen(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QmftIn);

            var qmft = QmftIn.Copy();
            qmft.scenarioID = 2.ToString();
            if (Calculation.CalculationWithQuestionnaire)
            {
                qmft.F = QmftIn.F * Questionnaire.GetFrequency(Constant.OTC.freqContinueFalen);
            }
            else
            {
                qmft.F = QmftIn.F * Constant.OTC.freqContinueFalen[1, 1];
            }

            // Computed before V is halved, so it is the fill fraction of the input, e.g. 80/100 =
            // 0.8.
            var volfrac = qmft.V / UnitData.Volume.ToDouble();

            qmft.V = 0.5 * QmftIn.V; //50%
            qmft.M = 0.5 * QmftIn.M; //50%
            // T is the released volume divided by (connection area × √(g·head)), with head =
            // volfrac·0.5·tank height. For example, with 40 m³ released, a 0.1 m connection
            // (0.00785 m²), head 4 m and Gravity taken as 9.81, T ≈ 40 / (0.00785·6.26) ≈ 813 s.
            qmft.T = qmft.V / (Math.PI / 4 * Math.Pow(UnitData.DiameterGrootsteAansluiting.ToDouble(), 2) * Math.Sqrt(Constant.GetConstant("Gravity") * volfrac * 0.5 * UnitData.HoogteVanDeTank.ToDouble()));

            CalculationLog.LogMethodName("   ContinuFalen resulting QMFT: ", qmft);
            return qmft;
        }
        /// <summary>
        /// Calc overvullen
        /// </summary>
        /// <param name="QmftIn">input QMFT</param>
        /// <returns>result QMFT</returns>
        public QMFT Overvullen(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QmftIn);

            var qmft = QmftIn.Copy();
            qmft.scenarioID = 1.ToString();
            var protectionlevel = UnitData.Overvulbeveiliging.propertyStandardValue;
            // Each protection level sums one column of the overfill frequency matrix over its
            // three rows: column 0 for DubbelOnafhankelijk, 1 for Enkelvoudig and 2 for
            // GeenBeveiliging.
            if (protectionlevel == TOvervulBeveiliging.DubbelOnafhankelijk.ToString())
            {
                qmft.F = Constant.OTC.freqOvervullen[0, 0] + Constant.OTC.freqOvervullen[1, 0] + Constant.OTC.freqOvervullen[2, 0];
            }
            else if (protectionlevel == TOvervulBeveiliging.Enkelvoudig.ToString())
            {
                qmft.F = Constant.OTC.freqOvervullen[0, 1] + Constant.OTC.freqOvervullen[1, 1] + Constant.OTC.freqOvervullen[2, 1];
            }
            else if (protectionlevel == TOvervulBeveiliging.GeenBeveiliging.ToString())
            {
                qmft.F = Constant.OTC.freqOvervullen[0, 2] + Constant.OTC.freqOvervullen[1, 2] + Constant.OTC.freqOvervullen[2, 2];
            }
            // add the frequency of the unit
            qmft.F = qmft.F * QmftIn.F;

            var supervision = UnitData.Toezicht.propertyStandardValue;
            // The supervision level chooses the duration, from tbmin for backup supervision to
            // tbmax for no supervision.
            if (supervision == TToezicht.toezicht_backup.ToString())
            {
                qmft.T = Constant.OTC.tbmin;
            }
            else if (supervision == TToezicht.Gegarandeerd.ToString())
            {
                qmft.T = Constant.OTC.tbmed;
            }
            else if (supervision == TToezicht.Beperkt.ToString())
            {
                qmft.T = Constant.OTC.tbgroot;
            }
            else if (supervision == TToezicht.GeenToezicht.ToString())
            {
                qmft.T = Constant.OTC.tbmax;
            }
            // The overfill volume is PompDebiet × connection cross-section (πd²/4) × the chosen
            // duration.
            qmft.V = Constant.GetConstant("PompDebiet") * Math.Pow(UnitData.DiameterGrootsteAansluiting.ToDouble(), 2) * Math.PI / 4 * qmft.T;
            // The density comes from the substance flow that BerekenBasisscenarios placed in
            // qmft.ss.
            qmft.M = qmft.V * qmft.ss.stof.Dichtheid;

            CalculationLog.LogMethodName("   Overvullen resulting QMFT: ", qmft);
            return qmft;
        }
        /// <summary>
        /// Calc instantaan falen
        /// </summary>
        /// <param name="QmftIn">input QMFT</param>
        /// <returns>result QMFT</returns>
        public QMFT InstantaanFalen(QMFT QmftIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QmftIn);

            var qmft = QmftIn.Copy();
            qmft.scenarioID = 3.ToString();
            // use original OTC values
            var freq = (double[,])Constant.OTC.freqInstantaanFalen.Clone();

            // Divide the frequency
            var corr = 0.0;
            // The containment type sets a correction factor; an unmatched type leaves it at 0,
            // which makes the frequency zero.
            string type = UnitData.TypeOpslagtank.propertyStandardValue;
            if (type == TOpslagType.Enkelwandig.ToString())
            {
                corr = 1;
            }
            else if (type == TOpslagType.EenvoudigeBeschermwand.ToString())
            {
                corr = 0.1;
            }
            else if (type == TOpslagType.DoubleContainment.ToString())
            {
                corr = 0.0025;
            }
            else if (type == TOpslagType.FullContainment.ToString())
            {
                corr = 0.001;
            }
            else if (type == TOpslagType.Custom.ToString())
            {
                corr = UnitData.Frequency.ToDouble();
            }

            CalculationLog.LogMethodName("   The frequency correction factor is: " + corr);

            // The fixed bounds expect a 3×3 frequency matrix.
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j <= 2; j++)
                {
                    freq[i, j] = freq[i, j] * corr;
                }
            }

            if (Calculation.CalculationWithQuestionnaire)
            {
                qmft.F = QmftIn.F * Questionnaire.GetFrequency(freq);
            }
            else
            {
                // Without the questionnaire, the scaled element [1,1] is used, e.g. freq[1,1]·0.1
                // for a simple protective wall.
                qmft.F = QmftIn.F * freq[1, 1];
            }


            // V and M are left as copied, so the whole stored contents count as released over the
            // large-volume duration.
            qmft.T = Constant.GetConstant("TIGroteVolumina");

            CalculationLog.LogMethodName("   InstantaanFalen resulting QMFT: ", qmft);
            return qmft;
        }

        /// <summary>
        /// Updates the stof count "Opslag old view"
        /// </summary>
        public override void UpdateStofCount()
        {
            // The stored count text is refreshed from GetStofCount.
            UnitData.Stoffen.propertyValue = GetStofCount();
        }
    }
}

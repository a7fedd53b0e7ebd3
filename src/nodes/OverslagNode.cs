/*
 * Drives the risk calculation for a transfer unit: RekenMR reports progress, collects the unit's
 * substances and fills a list of consequence scenarios through BerekenBasisscenarios and
 * BerekenBrandScenarios. BerekenBasisscenarios derives the transfer count and duration per
 * substance and calls the failure hooks, which add nothing and return 0 in this class. Each
 * collected scenario is then passed to BerekenOntwikkelingen and removed from the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [Serializable()]
    public class OverslagNode : ProteusUnitNode, IRiskUnitNode
    {
        /// <summary>
        /// Set per substance in BerekenBasisscenarios just before the hooks run, so after the loop
        /// they hold the last substance's values.
        /// </summary>
        public double AantalOverslagen;
        public double Overslagduur;
        public OverslagNode()
        {

        }

        #region Berekenen MR
        /// <summary>
        /// Virtual hooks that add no scenarios and return 0 in this class.
        /// </summary>
        public virtual int FalenTaskW(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
            return 0;
        }
        public virtual int FalenOverslagVerbinding(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
            return 0;
        }
        public virtual int Overvullen(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
            return 0;
        }
        public virtual int BerekenBrandScenarios(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
            return 0;
        }
        #endregion Berekenen MR

        public override int RekenMR()
        {
            string unitName = this.data.naam.propertyValue;
            CalculationLog.LogMethodName(unitName);
            //Sends a status update to the progressBar on the mainform
            Calculation.Worker.ReportProgress(-1, new CustomProgress(unitName, 1));

            GetAllStofs(UniqueId);
            int error = 0;

            //Basisscenario
            DataModel.QMFT BasisQMFT = new DataModel.QMFT();
            BasisQMFT.riskUnitID = (data as OverslagData).Id;

            //Gevolgscenarios
            List<DataModel.QMFT> vkQMFT = new List<DataModel.QMFT>();
            // Only the return of BerekenBrandScenarios is kept in error, since the next assignment
            // overwrites this one.
            error = BerekenBasisscenarios(ref vkQMFT, BasisQMFT);

            //Overslag specific 
            error = BerekenBrandScenarios(ref vkQMFT, BasisQMFT);

            //Alle gevolgscenarios langs langs lopen om de ontwikkelingen na de sluiter te berekenen
            for (int I = vkQMFT.Count - 1; I >= 0; I--)
            {
                // The loop walks from the end so RemoveAt never shifts an unvisited entry; the
                // list ends empty.
                DataModel.QMFT wrkQMFT = vkQMFT[I];
                BerekenOntwikkelingen(wrkQMFT);
                vkQMFT.RemoveAt(I);
            }

            Calculation.Worker.ReportProgress(-1, new CustomProgress(unitName, 100));
            return error;
        }

        public override int BerekenBasisscenarios(ref List<DataModel.QMFT> RescQMFT, DataModel.QMFT BasisQMFT)
        {
            DataUtils.CalculationLog.LogMethodName(data.naam.propertyValue, BasisQMFT);
            int BasisQMFT_I = 0;

            //Hier worden OverslagDuur en AantalOverslagen bepaald.
            double Qv;

            // Pump flow follows from the connection diameter and is the same for every substance.
            Qv = Pompflow(System.Convert.ToSingle((data as OverslagData).Diameteroverslagverbinding.propertyStandardValue));

            BasisQMFT_I = 0;

            //eerst lokaal QMFT maken
            DataModel.QMFT localBasisQMFT = BasisQMFT.Copy();
            // One local copy is reused, with ss switched per substance; the return is the last
            // hook's result, 0 with an empty register. Overvullen runs only for loading streams.
            for (int I = 0; I < StofRegister.Count; I++)
            {
                var thisStof = StofRegister[I];
                // E.g. Doorzet 1,000,000 and MperO 50,000 give 20 transfers; the duration divides
                // Doorzet by Qv times the substance's density.
                AantalOverslagen = thisStof.Doorzet / thisStof.MperO;
                Overslagduur = (thisStof.Doorzet / (Qv * thisStof.stof.Dichtheid));

                localBasisQMFT.ss = thisStof;
                // check op falen
                BasisQMFT_I = FalenTaskW(ref RescQMFT, localBasisQMFT);
                BasisQMFT_I = FalenOverslagVerbinding(ref RescQMFT, localBasisQMFT);
                if ((thisStof as TStofstroomoverslag).Laden == TJaNee.Ja.ToString())
                {
                    BasisQMFT_I = Overvullen(ref RescQMFT, localBasisQMFT);
                }
            }
            localBasisQMFT = null;
            return BasisQMFT_I;
        }
    }
}

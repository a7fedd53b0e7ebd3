using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using Northwoods.Go;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using Xunit;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The started program with two test substances in its substance table, once for all tests
    /// of the class.
    /// </summary>
    public class CalculationFixture
    {
        public CalculationFixture()
        {
            TestProgram.Start();

            // A floater (solubility 0.1 or less, lighter than water) without toxicity or oxygen
            // demand, and a dissolver that only inhibits bacteria.
            AddStof("Test drijver", 800, 0, null);
            AddStof("Test remmer", 1000, 1000, 0.001);
        }

        private static void AddStof(string name, double dichtheid, double oplosbaarheid, double? ic50Bacterie)
        {
            DataTable components = DataProvider.ComponentsDt;
            DataRow row = components.NewRow();
            row["ComponentID"] = ManageComponentHelper.GetMaxComponentId(components);
            row["Name"] = name;
            row["Dichtheid"] = dichtheid;
            row["Oplosbaarheid"] = oplosbaarheid;
            row["IC50Bacterie"] = (object)ic50Bacterie ?? DBNull.Value;
            row["DampDruk"] = 0;
            row["ZbFlag"] = 0;
            components.Rows.Add(row);
        }
    }

    public class CalculationTests : IClassFixture<CalculationFixture>
    {
        private readonly GraphView view = new GraphView();

        public CalculationTests()
        {
            // The whole network without the questionnaire, as the calculate command sets it
            // before its run (an earlier command of another test may have left the selection).
            Calculation.CalculationSelection = false;
            Calculation.CalculationWithQuestionnaire = false;
        }

        [Fact]
        public void RiskUnit_PipelineBreachAndLeakReachTheWaterSystem()
        {
            var leiding = Add(new LeidingNode());
            var data = (LeidingData)leiding.data;
            data.Lengte.propertyValue = "1000";
            data.Lengte_Insluitsysteem.propertyValue = "200";
            data.Toezicht.propertyValue = TToezicht.Gegarandeerd.ToString();
            SetStof(data.StoffenSubData, "Test drijver", 2, 0.1);   // 2 transports a day, diameter 0.1 m
            var rivier = Add(new RivierNode());
            Link(leiding, 0, rivier);

            Run();

            // Breach: F = L * 10^-(f1 * d[mm] + f2) * transports * standard frequency * pB, V = T *
            // 4.8 * pi d^2 / 4 + Linsluit * pi d^2 / 4, M = V * 800; the leak the same with the
            // continuous-failure factors and a hole of min(0.1 d, 0.05 m) = 0.01 m.
            var itc = Constant.ITC;
            double pB = Constant.AfsluiterFaalKans[1, 5], d = 0.1, T = itc.trmed;
            double L = Convert.ToDouble(data.Lengte.propertyStandardValue), Linsluit = Convert.ToDouble(data.Lengte_Insluitsysteem.propertyStandardValue);
            float dF = (float)d, gat = (float)Math.Min(itc.rdlb * d, itc.mgg);
            double enclosed = Linsluit * (double)dF * dF * Math.PI / 4.0;
            QMFT breuk = rivier.QmftContainer[0], lek = rivier.QmftContainer[1];
            Assert.Equal(((int)TScenarios.LEIDINGBREUK).ToString(), breuk.scenarioID);
            AssertClose(L * Math.Pow(10, -(itc.sngIFactor1 * 100 + itc.sngIFactor2)) * 2 * itc.freqInstantaanFalen[1, 1] * pB, breuk.F);
            AssertClose(T * (4.8F * dF * dF * Math.PI / 4) + enclosed, breuk.V);
            AssertClose(breuk.V * 800, breuk.M);
            Assert.Equal(((int)TScenarios.LEIDINGLEK).ToString(), lek.scenarioID);
            AssertClose(L * Math.Pow(10, -(itc.sngCFactor1 * 100 + itc.sngCFactor2)) * 2 * itc.freqContinueFalen[1, 1] * pB, lek.F);
            AssertClose(T * (4.8F * gat * gat * Math.PI / 4) + enclosed, lek.V);
            AssertClose(lek.V * 800, lek.M);
        }

        [Fact]
        public void RiskUnit_LeakThroughARoundHoleLastsUntilTheTankIsEmpty()
        {
            // 2 m of water over 10 m2 at atmospheric pressure and a hole of 0.1 m: the outflow
            // starts at c * pi d^2 / 4 * rho * sqrt(2 g h) and falls linearly to zero.
            double c = Constant.doorstroomcoeff, s0 = Math.PI * 0.1 * 0.1 / 4, t = 1e6;
            APUNode.GeleBoekUitgestroomdeMassa(10, 2, 0.1, 101325, 1000, ref t);
            double start = c * s0 * 1000 * Math.Sqrt(19.62 * 2), fall = Math.Pow(c * s0, 2) * 1000 * 9.81 / 10;
            AssertClose(start / fall, t);
        }

        [Fact]
        public void FlowUnit_InhibitedTreatmentPlantPassesSpillWithUntreatedInfluent()
        {
            var bron = AddUserDefined("Test remmer");
            var rwzi = Add(new RWZINode());
            var rivier = Add(new RivierNode());
            Link(bron, 0, rwzi);
            Link(rwzi, 0, rivier);

            Run();

            // 1000 kg in the default 1733 m3 aeration volume is far above IC50Bact 0.001: the plant
            // fails for 7 days and its influent (DWA * 604800 s of water) is mixed with the spill.
            // Nothing else reaches the river: the spill does not also go on unmixed.
            double f = Frequency(bron) * Constant.AfsluiterFaalKans[1, 5];
            double dwa = Convert.ToDouble(((RWZIData)rwzi.data).DWA.propertyStandardValue);
            QMFT gemengd = Assert.Single(rivier.QmftContainer);
            AssertClose(1000 + dwa * 604800 * 1000, gemengd.M);
            AssertClose(1 + dwa * 604800, gemengd.V);
            Assert.Equal(604800, gemengd.T);
            AssertClose(f, gemengd.F);
            Assert.Contains("RWZI faalt 7 dagen", gemengd.Remark);
            Effect released = Assert.Single(rivier.EffectContainer);
            Assert.Equal(EffectTypeEnum.eiUitgestroomdeMassa, released.effectType);
            AssertClose(gemengd.M, released.effectGrootte);
        }

        [Fact]
        public void WaterSystem_FloaterGivesShoreContamination()
        {
            var bron = AddUserDefined("Test drijver");
            var put = Add(new PutNode());
            ((PutData)put.data).bergendVolume.propertyValue = "0";
            var rivier = Add(new RivierNode());
            Link(bron, 0, put);
            Link(put, 0, rivier);   // overflow

            Run();

            // Without dissolution or evaporation the slick keeps its static area M / (0.004 *
            // density) = 1000 / 3.2 = 312.5 m2; the shore length is sqrt(8 A / pi) = 28.209 m,
            // below twice the river width of 150 m. The released mass is an effect of its own.
            Assert.Equal(2, rivier.EffectContainer.Count);
            Assert.Equal(EffectTypeEnum.eiUitgestroomdeMassa, rivier.EffectContainer[0].effectType);
            AssertClose(1000, rivier.EffectContainer[0].effectGrootte);
            Effect effect = rivier.EffectContainer[1];
            Assert.Equal(EffectTypeEnum.eiOevercontaminatie, effect.effectType);
            AssertClose(Math.Sqrt(8 * 312.5 / Math.PI), effect.effectGrootte);
            AssertClose(Frequency(bron) * Constant.AfsluiterFaalKans[1, 5], effect.frequency);
        }

        [Fact]
        public void CalculateMixture_AddsVolumesAndToxicUnitsWithRemainderAsWater()
        {
            var a = new Components { Name = "A", Dichtheid = 800, LC50Vis = 2, BZV = 1.5, ZbFlag = 0 };
            var b = new Components { Name = "B", Dichtheid = 1200, LC50Vis = 10, BZV = 0.5, ZbFlag = 0 };

            // 30% A, 50% B and 20% water (1000 kg/m3, LC50 10000, no BZV):
            // 1 / (0.3/800 + 0.5/1200 + 0.2/1000) = 1008.403; 1 / (0.3/2 + 0.5/10 + 0.2/10000) =
            // 4.99950; 0.3 * 1.5 + 0.5 * 0.5 = 0.7.
            Components mix = ManageComponentHelper.CalculateMixture(new[] { a, b }, new[] { 0.3, 0.5 });
            AssertClose(1 / (0.3 / 800 + 0.5 / 1200 + 0.2 / 1000), mix.Dichtheid.Value);
            AssertClose(1 / (0.3 / 2 + 0.5 / 10 + 0.2 / 10000), mix.LC50Vis.Value);
            AssertClose(0.7, mix.BZV.Value);
            Assert.Null(mix.IC50Algae);

            // More than the whole, or a part without density, is no mixture.
            Assert.Null(ManageComponentHelper.CalculateMixture(new[] { a, b }, new[] { 0.7, 0.5 }));
            Assert.Null(ManageComponentHelper.CalculateMixture(new[] { a, new Components { Name = "C" } }, new[] { 0.5, 0.5 }));
        }

        [Fact]
        public void GetLoopPath_FindsLinkBackIntoTheChain()
        {
            var bron = AddUserDefined("Test drijver");
            var put1 = Add(new PutNode());
            var put2 = Add(new PutNode());
            Link(bron, 0, put1);
            Link(put1, 0, put2);
            Assert.Null(Calculation.GetLoopPath(view));

            Link(put2, 0, put1);
            Assert.Equal(put1.UniqueId + "->" + put2.UniqueId + "->" + put1.UniqueId, Calculation.GetLoopPath(view));
        }

        private T Add<T>(T node) where T : APUNode
        {
            view.Document.Add(node);
            return node;
        }

        /// <summary>
        /// A user-defined risk unit releasing 1000 kg of the substance in 600 s once per 1000 years.
        /// </summary>
        private UserDefinedNode AddUserDefined(string stof)
        {
            var node = Add(new UserDefinedNode());
            var data = (UserDefinedData)node.data;
            data.Frequentie.propertyValue = 0.001.ToString();
            SetStof(data.StoffenSubData, stof, 1000, 600);
            return node;
        }

        private static double Frequency(UserDefinedNode node)
        {
            return Convert.ToDouble(((UserDefinedData)node.data).Frequentie.propertyStandardValue);
        }

        /// <summary>
        /// One substance row; the header row gets no units, so the values are taken as they are.
        /// </summary>
        private static void SetStof(DataTable stoffen, string name, double col02, double col03)
        {
            stoffen.Rows[0]["extraInfo"] = ";";
            DataRow row = stoffen.NewRow();
            row["col01"] = name;
            row["col02"] = col02.ToString();
            row["col03"] = col03.ToString();
            stoffen.Rows.Add(row);
        }

        /// <summary>
        /// Links a right port of one unit to the in-port of the next, as the linking tool does.
        /// </summary>
        private void Link(APUNode from, int rightPort, APUNode to)
        {
            view.Document.Add(new GraphLink { FromPort = from.GetRightPort(rightPort), ToPort = to.Ports.First() });
        }

        private void Run()
        {
            Assert.Equal(0, Calculation.RekenMR(view, null, new SilentWorker(), new DoWorkEventArgs(null)));
        }

        private static void AssertClose(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-9 * Math.Max(1, Math.Abs(expected)), $"expected {expected}, got {actual}");
        }

        private class SilentWorker : IBackgroundWorker
        {
            public event DoWorkEventHandler DoWork { add { } remove { } }
            public event RunWorkerCompletedEventHandler RunWorkerCompleted { add { } remove { } }
            public event ProgressChangedEventHandler ProgressChanged { add { } remove { } }
            public bool CancellationPending => false;
            public bool IsBusy => false;
            public void RunWorkerAsync() { }
            public void RunWorkerAsync(object args) { }
            public void CancelAsync() { }
            public void Abort() { }
            public void ReportProgress(int percent) { }
            public void ReportProgress(int percent, object userstate) { }
        }
    }
}

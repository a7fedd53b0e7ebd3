using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The Analysis jobs as a user runs them in the started program: units are placed with the
    /// unit toolbars and a click on the diagram and linked port to port as the linking tool does;
    /// the commands are the menu items and toolbar buttons, their dialogs answered as a user
    /// would.
    /// </summary>
    [Collection("Database")]
    public class AnalysisJobsTests : IClassFixture<CalculationFixture>, IDisposable
    {
        private readonly MainForm form = TestProgram.MainForm;
        private readonly GraphView view;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private float left;

        public AnalysisJobsTests()
        {
            view = Get<GraphView>(form, "myView");
            view.Document.Clear();
            // The calculation's worker reports back on the main window's thread, as in the program.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            Application.OpenForms.OfType<Form>().Where(f => f is CalculationResultForm || f is ReportMain).ToList().ForEach(f => f.Close());
            view.Document.Clear();
            Calculation.CalculationSelection = false;
            Calculation.CalculationWithQuestionnaire = false;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        [Fact]
        public void CalculatingWithTheQuestionnaireUsesTheProjectsAnswers()
        {
            LeidingNode pipeline = Place<LeidingNode>("Tsb_Leiding", "Leiding");
            LeidingData data = (LeidingData)pipeline.data;
            data.Lengte.propertyValue = "1000";
            AddSubstance(data.StoffenSubData, "2", 0.1.ToString());
            RivierNode river = Place<RivierNode>("Tsb_Rivier", "Rivier");
            Link(pipeline, river);
            // A question of the project answered with its best answer, as its Questions table
            // gives it.
            Questions question = new Questions { QuestionID = 1000, GroupID = 1, Enabled = 1, DefaultAnswer = 2, ActualAnswer = 1,
                Score1 = 0, Score2 = 1, Score3 = 2, Score4 = 3, Answer4 = "slecht" };
            DataProvider.Questions.Add(question);
            try
            {
                Run(() => Get<ToolStripMenuItem>(form, "Tsmi_BerekenRisWithoutQ").PerformClick());
                double without = river.QmftContainer[0].F;
                // The designer hides this menu item; its handler is the command.
                Run(() => Call(form, "berekenRisicosToolStripMenuItem_Click", null, EventArgs.Empty));

                // The best answer gives each of the three rows its lowest frequency, where the run
                // without the questionnaire takes the standard one of row 1.
                double[,] f = Constant.ITC.freqInstantaanFalen;
                double expected = without * (f[0, 0] + f[1, 0] + f[2, 0]) / f[1, 1];
                Assert.True(Math.Abs(expected - river.QmftContainer[0].F) < 1e-9 * expected, $"expected {expected}, got {river.QmftContainer[0].F}");
            }
            finally
            {
                DataProvider.Questions.Remove(question);
            }
        }

        [Fact]
        public void CalculatingTheSelectionCalculatesTheSelectedUnitsOnly()
        {
            UserDefinedNode source = Source("Bron A");
            PutNode pit = Place<PutNode>("Tsb_Put", "Put");
            RivierNode river = Place<RivierNode>("Tsb_Rivier", "Rivier");
            Link(source, pit);
            Link(pit, river);
            RivierNode other = Chain("Bron B", "Kanaal");
            view.Selection.Clear();
            new GoObject[] { source, pit, river }.ToList().ForEach(unit => view.Selection.Add(unit));

            ToolStripMenuItem command = Get<ToolStripMenuItem>(form, "Tsmi_BerekenGeselecteerde");
            Call(form, "Tsmi_Analyse_DropDownOpening", null, EventArgs.Empty);
            Assert.True(command.Enabled);
            Run(() => command.PerformClick());

            Assert.NotEmpty(river.QmftContainer);
            Assert.Empty(other.QmftContainer);
        }

        [Fact]
        public void CalculatingTheHighlightedPathCalculatesItsUnitsOnly()
        {
            RivierNode other = Chain("Bron A", "Rivier");
            UserDefinedNode source = Source("Bron B");
            KanaalNode canal = Place<KanaalNode>("Tsb_Kanaal", "Kanaal");
            Link(source, canal);
            view.Selection.Clear();
            view.Selection.Add(source);
            Get<ToolStripMenuItem>(form, "Tsmi_ToonVoorwaartsPad").PerformClick();

            ToolStripMenuItem command = Get<ToolStripMenuItem>(form, "Tsmi_CalculateHighlightPath");
            Call(form, "Tsmi_Analyse_DropDownOpening", null, EventArgs.Empty);
            Assert.True(command.Enabled);
            Run(() => command.PerformClick());

            Assert.Equal(new APUNode[] { source, canal }, view.Selection.OfType<APUNode>().OrderBy(u => u.Left));
            Assert.NotEmpty(canal.QmftContainer);
            Assert.Empty(other.QmftContainer);
        }

        [Fact]
        public void CancelInTheProgressFormStopsTheRunWithoutResults()
        {
            RivierNode river = Place<RivierNode>("Tsb_Rivier", "Rivier");
            // Enough units that the run is still going when Cancel is pressed.
            for (int i = 0; i < 100; i++)
            {
                Link(Source("Bron " + i), river);
            }

            Answering(dialog => { }, () =>
            {
                Get<ToolStripButton>(form, "Tsb_Calculate").PerformClick();
                CalculationProgressForm progress = Get<CalculationProgressForm>(form, "progressForm");
                Button cancel = AllControls(progress).OfType<Button>().Single();
                cancel.PerformClick();
                Assert.True(Pump(() => cancel.Enabled));

                Assert.Equal(GeneralForm.Btn_OK, cancel.Text);
                Assert.Empty(river.QmftContainer);
                cancel.PerformClick();
                Assert.False(progress.Visible);
            });
            Assert.Empty(Application.OpenForms.OfType<CalculationResultForm>());
        }

        [Fact]
        public void ARefusedCalculationListsItsErrorsAndADoubleClickSelectsTheUnit()
        {
            // The source's port is not linked.
            UserDefinedNode source = Source("Bron");
            Place<RivierNode>("Tsb_Rivier", "Rivier");
            string shown = null;
            Answering(dialog => shown = AllControls(dialog).OfType<TextBox>().Single().Text,
                () => Get<ToolStripButton>(form, "Tsb_Calculate").PerformClick());

            Assert.Contains(string.Format(strings.PortNoConnectToNext, "Bron"), shown);
            DataGridView errors = Get<DataGridView>(form, "ErrorListTable");
            DataGridViewRow row = errors.Rows.Cast<DataGridViewRow>().Single(r => ((Calculation.ErrorInfo)r.DataBoundItem).Unit == source);
            view.Selection.Clear();
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(errors, new object[] { new DataGridViewCellEventArgs(0, row.Index) });
            Assert.Same(source, view.Selection.Primary);
        }

        [Fact]
        public void TheResultsCommandShowsTheLastCalculation()
        {
            RivierNode river = Chain("Bron", "Rivier");
            Run(() => Get<ToolStripButton>(form, "Tsb_Calculate").PerformClick()).Close();

            CalculationResultForm result = Run(() => Get<ToolStripButton>(form, "Tsb_RekenResultaat").PerformClick());

            DataTable releases = (DataTable)AllControls(result).OfType<DataGridView>().First().DataSource;
            Assert.Equal(river.QmftContainer.Count, releases.Rows.Count);
            Assert.All(releases.Rows.Cast<DataRow>(), r => Assert.Equal("Bron", r["Risico-unit"]));
        }

        [Fact]
        public void TheReportHoldsTheChosenSectionsAndPreviewsItsPages()
        {
            RivierNode river = Chain("Bron", "Rivier");
            Answering(dialog => AllControls(dialog).OfType<CheckBox>().Single(box => box.Name == ReportSection.Substances.ToString()).Checked = false,
                () => Get<ToolStripButton>(form, "Tsb_Rapport").PerformClick());
            ReportMain report = Application.OpenForms.OfType<ReportMain>().Single();
            Assert.True(report.Visible);
            string[] titles = AllControls(report).OfType<Label>().Select(label => label.Text).ToArray();
            Assert.Contains(ReportSectionChoice.Titles[ReportSection.Units], titles);
            Assert.DoesNotContain(ReportSectionChoice.Titles[ReportSection.Substances], titles);
            // A chosen value reads as the property panel shows it ("Nee"), not as it is kept ("False").
            PropertyDataStruct harbour = ((RivierData)river.data).haven;
            Assert.Contains(AllControls(report).OfType<DataGridView>().SelectMany(g => g.Rows.Cast<DataGridViewRow>()),
                row => (string)row.Cells[0].Value == harbour.propertyName && (string)row.Cells[1].Value == harbour.PropertyValueDescription && harbour.PropertyValueDescription != harbour.propertyValue);

            int pages = -1;
            Answering(dialog =>
            {
                // With no printer installed (as on the test machines) the pages come as pictures.
                if (dialog is PrintPreviewDialog || dialog.Text == TorvoVo.Resources.MainForm.Tsmi_PrintPreview_Text)
                {
                    pages = AllControls(dialog).OfType<PictureBox>().Count() + (dialog is PrintPreviewDialog ? 1 : 0);
                }
                dialog.Close();
            }, () => AllControls(report).OfType<ToolStrip>().Single().Items[0].PerformClick());
            Assert.True(pages > 0);
        }

        [Fact]
        public void DiametersGivenByDefaultAreReadAsTheirValueInEveryLanguage()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // English is the program's other language; "0,075" would be read as 75 there.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Assert.Equal(0.075, ((AfvulUnitData)new AfvulUnitNode().data).Diametervuloperning.ToDouble());
                Assert.Equal(0.075, ((ContinuReactorData)new ContinuReactorNode().data).Diameter.ToDouble());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>A unit of the button's kind placed with a click on the diagram, its fields filled.</summary>
        private T Place<T>(string button, string name) where T : APUNode
        {
            Get<ToolStripButton>(form, button).PerformClick();
            view.DoSingleClick(new GoInputEventArgs { DocPoint = new PointF(left += 120, 100) });
            T unit = view.Document.OfType<T>().Last();
            Fill(unit.data);
            unit.data.naam.propertyValue = name;
            return unit;
        }

        /// <summary>
        /// A user-defined risk unit releasing 1000 kg of the floater in 600 s once per 1000 years
        /// through its one port.
        /// </summary>
        private UserDefinedNode Source(string name)
        {
            UserDefinedNode unit = Place<UserDefinedNode>("Tsb_UserDefined", name);
            UserDefinedData data = (UserDefinedData)unit.data;
            data.Frequentie.propertyValue = 0.001.ToString();
            AddSubstance(data.StoffenSubData, "1000", "600");
            return unit;
        }

        /// <summary>A source linked straight to a water system of the button's kind.</summary>
        private RivierNode Chain(string source, string waterSystem)
        {
            RivierNode water = waterSystem == "Kanaal" ? Place<KanaalNode>("Tsb_Kanaal", waterSystem) : Place<RivierNode>("Tsb_Rivier", waterSystem);
            Link(Source(source), water);
            return water;
        }

        /// <summary>One row of the floater; the header row gives no units, so the values are taken as they are.</summary>
        private static void AddSubstance(DataTable substances, string col02, string col03)
        {
            substances.Rows[0]["extraInfo"] = ";";
            DataRow row = substances.NewRow();
            row["col01"] = "Test drijver";
            row["col02"] = col02;
            row["col03"] = col03;
            substances.Rows.Add(row);
        }

        /// <summary>Links the first right port of a unit to the in-port of the next.</summary>
        private void Link(APUNode from, APUNode to)
        {
            view.Document.Add(new GraphLink { FromPort = from.GetRightPort(0), ToPort = to.Ports.First() });
        }

        /// <summary>Runs the command, accepting the calculation's name, until a new result form shows.</summary>
        private CalculationResultForm Run(Action command)
        {
            CalculationResultForm last = Get<CalculationResultForm>(form, "resultForm");
            CalculationResultForm result = null;
            Answering(dialog => { }, () =>
            {
                command();
                Assert.True(Pump(() => (result = Get<CalculationResultForm>(form, "resultForm")) != last && result.Visible));
            });
            return result;
        }
    }
}

/*
 * Drives MainForm and the bulk storage editor as a user would, without ever showing the main
 * window. Start builds the form and runs its dock-panel setup. Each test then adds units and links
 * to the form's GraphView document and invokes a handler by name. Dialogs that open during the
 * command go to the callback given to Answering, which reads their text box or fills in a name.
 * The outcome is checked through the form's private fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// MainForm's calculate command with its dialogs and result form, and a container unit's
    /// editor. The dialogs the command opens are answered by pressing their accept button.
    /// CalculationFixture opens the template database and adds the floater "Test drijver".
    /// </summary>
    [Collection("Database")]
    public class CalculationFormsTests : IClassFixture<CalculationFixture>, IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test and disposes it afterwards, so
        /// TestProgram.Restore runs after every test here, whatever that test changed.
        /// </summary>
        public void Dispose()
        {
            TestProgram.Restore();
        }

        [Fact]
        public void CalculateRefusesANetworkWithoutRiskUnit()
        {
            using (MainForm form = Start())
            {
                // A river on its own is a network without any risk unit, which is the case the
                // calculate handler has to refuse.
                Get<GraphView>(form, "myView").Document.Add(new RivierNode());
                string shown = null;
                // The callback keeps the text of the dialog's only text box; Single throws if the
                // message dialog has none or more than one.
                Answering(dialog => shown = AllControls(dialog).OfType<TextBox>().Single().Text,
                    () => Call(form, "Tsmi_BerekenRisWithoutQ_Click", null, EventArgs.Empty));

                Assert.Contains(CalculationMSG.NoRiskUnitNodeError, shown);
                // The progress form field staying null shows that the command stopped before it
                // set up a run.
                Assert.Null(Get<CalculationProgressForm>(form, "progressForm"));
            }
        }

        [Fact]
        public void ARunOnASmallNetworkEndsInTheResultFormAndTheReportImage()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            // The WinForms context lets work posted back to this thread run while the test pumps
            // messages. The previous context is put back in finally, so later tests start with the
            // one they had.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // One second of margin, so a report image written in the same second as the start
            // still counts as new when its write time is compared below.
            DateTime start = DateTime.Now.AddSeconds(-1);
            try
            {
                using (MainForm form = Start())
                {
                    // A bulk storage whose one tank is 90% full of the floater, overflowing into a
                    // pit that overflows into a river; the other ports have no outflow.
                    BulkOpslagNode bulk = new BulkOpslagNode();
                    BulkOpslagTankNode tank = new BulkOpslagTankNode();
                    PutNode put = new PutNode();
                    RivierNode river = new RivierNode();
                    foreach (APUNode unit in new APUNode[] { bulk, tank, put, river })
                    {
                        Fill(unit.data);
                    }
                    ((BulkOpslagData)bulk.data).Oppervlak.propertyValue = "1000";
                    ((OpslagTankData)tank.data).HoogteVanDeTank.propertyValue = "10";
                    // With ";" in the header row's extraInfo the columns carry no units, so the
                    // fraction 0.9 and the 1 are taken unconverted.
                    DataTable stoffen = ((OpslagTankData)tank.data).StoffenSubData;
                    stoffen.Rows[0]["extraInfo"] = ";";
                    DataRow row = stoffen.NewRow();
                    row["col01"] = "Test drijver";
                    row["col02"] = 0.9.ToString();
                    row["col03"] = "1";
                    stoffen.Rows.Add(row);
                    // The tank is not put in the main diagram. It lives in the bulk unit's own
                    // GraphDoc, stored as bytes in graphDocBuffer.
                    GraphDoc inner = new GraphDoc();
                    inner.Add(tank);
                    bulk.graphDocBuffer = inner.ToBytes();
                    // As the bulk storage editor's OK does.
                    bulk.RefreshTankList();
                    GraphView view = Get<GraphView>(form, "myView");
                    foreach (APUNode unit in new APUNode[] { bulk, put, river })
                    {
                        view.Document.Add(unit);
                    }
                    // Each link runs from a unit's first right port to the first port of the next
                    // unit, giving the chain bulk storage, pit, river.
                    view.Document.Add(new GraphLink { FromPort = bulk.GetRightPort(0), ToPort = put.Ports.First() });
                    view.Document.Add(new GraphLink { FromPort = put.GetRightPort(0), ToPort = river.Ports.First() });

                    List<string> messages = new List<string>();
                    bool done = false;
                    Answering(dialog =>
                    {
                        TextBox text = AllControls(dialog).OfType<TextBox>().Single();
                        if (dialog is CalculationName)
                        {
                            // The name typed here must come back in a label of the result form.
                            text.Text = "Proefberekening";
                        }
                        messages.Add(text.Text);
                    }, () =>
                    {
                        Call(form, "Tsmi_BerekenRisWithoutQ_Click", null, EventArgs.Empty);
                        // done stays false if the result form never becomes visible, and the
                        // collected dialog texts then become the failure message.
                        done = Pump(() => Get<CalculationResultForm>(form, "resultForm")?.Visible == true);
                    });
                    Assert.True(done, string.Join(Environment.NewLine, messages));

                    CalculationResultForm result = Get<CalculationResultForm>(form, "resultForm");
                    Assert.Contains(AllControls(result).OfType<Label>(), label => label.Text.Contains("Proefberekening"));
                    // The grids are read in control order, and the checks below expect the first
                    // table to have the Watersysteem, Stof and mass columns and the second the
                    // Effect column.
                    DataTable[] tables = AllControls(result).OfType<DataGridView>().Select(grid => (DataTable)grid.DataSource).ToArray();
                    Assert.Contains(tables[0].Rows.Cast<DataRow>(), r => (string)r["Watersysteem"] == river.data.naam.propertyValue
                        && (string)r["Stof"] == "Test drijver" && (double)r["Massa M (kg)"] > 0);
                    Assert.Contains(tables[1].Rows.Cast<DataRow>(), r => (string)r["Effect"] == EffectTypeEnum.eiOevercontaminatie.ToString());
                    // The report image file must have been written during this run, not left
                    // behind by an earlier one.
                    Assert.True(File.GetLastWriteTime(CommonPath.GetUserAppPath(CommonPath.ReportImageFileName)) >= start);
                    result.Close();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void ATankAddedInTheBulkStorageEditorIsWrittenBackIntoTheUnit()
        {
            using (MainForm form = Start())
            {
                BulkOpslagNode bulk = new BulkOpslagNode();
                // As the double click on the unit opens it.
                using (BulkopslagForm editor = new BulkopslagForm { Text = bulk.Text, parentNode = bulk })
                {
                    // Clicks the first item of the editor's only tool strip, then OK. Finding
                    // exactly one tank afterwards shows that this click added one tank and OK kept
                    // it.
                    Answering(dialog =>
                    {
                        AllControls(dialog).OfType<ToolStrip>().Single().Items[0].PerformClick();
                        AllControls(dialog).OfType<Button>().Single(button => button.Text == GeneralForm.Btn_OK).PerformClick();
                    }, () => editor.ShowDialog());

                    Assert.True(editor.acceptFlg);
                }
                // The tanks are read back from the unit itself, so the count reflects what the
                // editor wrote into it.
                bulk.RefreshTankList();
                Assert.Single(bulk.Tanks);
            }
        }

        /// <summary>A main form with its panels and diagram, as its Load sets them up.</summary>
        private static MainForm Start()
        {
            MainForm form = new MainForm();
            // Only the dock-panel part of the form's setup is called, by name; the form is never
            // shown.
            Call(form, "LoadDockPanel");
            return form;
        }
    }
}

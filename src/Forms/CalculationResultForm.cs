using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.nodes;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The results of the last calculation under its name: per water system, risk unit, scenario
    /// and substance, what reached the water (each water system's QmftContainer) and the effects
    /// computed from it (its EffectContainer). The main form builds it on a background worker.
    /// </summary>
    public class CalculationResultForm : Form
    {
        private readonly GraphView view;
        private readonly DataTable releases = NewTable("Massa M (kg)", "Volume V", "Frequentie F", "Tijd T", "Pad");
        private readonly DataTable effects = NewTable("Effect", "Grootte", "Frequentie F", "Factor");
        private DataGridView releasesGrid;
        private DataGridView effectsGrid;
        private Label nameLabel;

        public CalculationResultForm(GraphView view)
        {
            this.view = view;
            InitializeComponent();
            nameLabel.Text = "Berekening: " + Calculation.CalculationName;
            foreach (WaterSystemUnitNode node in Calculation.GetAllUnitsNotIncludeSubNodes(view).OfType<WaterSystemUnitNode>())
            {
                string waterSystem = node.data.naam.propertyValue;
                foreach (QMFT qmft in node.QmftContainer)
                {
                    AddRow(releases, waterSystem, qmft, qmft.M, qmft.V, qmft.F, qmft.T, qmft.Pad);
                }
                foreach (Effect effect in node.EffectContainer)
                {
                    AddRow(effects, waterSystem, effect.QMFT, effect.effectType.ToString(), effect.effectGrootte, effect.frequency, effect.WaterSystemFactor);
                }
            }
        }

        /// <summary>
        /// Writes the diagram as the report's image (CommonPath.ReportImageFileName). The main form
        /// calls it from a background worker; the view is then drawn on its own thread.
        /// </summary>
        public void SaveGraphForReport()
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new MethodInvoker(SaveGraphForReport));
                return;
            }
            using (Bitmap image = view.GetBitmap())
            {
                image.Save(CommonPath.GetUserAppPath(CommonPath.ReportImageFileName), ImageFormat.Png);
            }
        }

        /// <summary>The grids are bound when shown, on the thread that shows the form.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            releasesGrid.DataSource = releases;
            effectsGrid.DataSource = effects;
        }

        /// <summary>
        /// A table of water system, risk unit, scenario and substance plus the given columns; the
        /// cells keep their own types, so figures sort and format as numbers.
        /// </summary>
        private static DataTable NewTable(params string[] columns)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "Watersysteem", "Risico-unit", "Scenario", "Stof" }.Concat(columns))
            {
                table.Columns.Add(column, typeof(object));
            }
            return table;
        }

        private static void AddRow(DataTable table, string waterSystem, QMFT qmft, params object[] values)
        {
            object[] row = new object[] { waterSystem, Calculation.GetNodeNameById(qmft.riskUnitID),
                ScenarioHelper.GetScenarioByNumber(int.Parse(qmft.scenarioID)), qmft.Stof.Naam };
            table.Rows.Add(row.Concat(values).ToArray());
        }

        private static DataGridView NewGrid()
        {
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                DefaultCellStyle = { Format = "G4" }
            };
            // Mono sizes the columns of bound data to their headers alone, which cuts the names
            // off; they are sized to their cells once the rows are there.
            grid.DataBindingComplete += (sender, e) => grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            return grid;
        }

        private void InitializeComponent()
        {
            nameLabel = new Label
            {
                Dock = DockStyle.Top,
                Height = 28,
                Padding = new Padding(6, 6, 6, 0)
            };
            releasesGrid = NewGrid();
            effectsGrid = NewGrid();
            TabPage releasesPage = new TabPage("Emissies naar het water");
            releasesPage.Controls.Add(releasesGrid);
            TabPage effectsPage = new TabPage("Effecten");
            effectsPage.Controls.Add(effectsGrid);
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(releasesPage);
            tabs.TabPages.Add(effectsPage);
            Controls.Add(tabs);
            Controls.Add(nameLabel);
            ClientSize = new Size(900, 500);
            Text = TorvoVo.Resources.MainForm.Tsmi_RekenResultaat_Text;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}

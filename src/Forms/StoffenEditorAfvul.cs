/*
 * Sets up the substance editor for a filling unit, using the filling limits. It adds a throughput
 * number column and a packaging choice column, and gives the throughput a weight unit selector
 * defaulting to kg. The selectors and column covering are prepared when the form loads.
 */
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a filling unit: col02 the throughput (Weight), col03 the packaging (TEmballage).
    /// </summary>
    public class StoffenEditorAfvul : StoffenEditor
    {
        public StoffenEditorAfvul()
            : base(StoffenHelper.LimitAfvul)
        {
            Columns.Add(NumberColumn("col02", "Doorzet", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Doorzet", "col02");
            Columns.Add(ChoiceColumn("col03", "Emballage", TEmballage.twNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TEmballage), "Emballage", "col03");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
            };
            // ComboBoxes is passed here, so it must be assigned first.
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            // This is sized to the grid's column count after every grid column has been added.
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

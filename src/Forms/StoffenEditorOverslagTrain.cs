/*
 * Builds a transshipment substance table: a loading-or-unloading choice column, then three number
 * columns, each added to the table and to the grid under one caption, plus unit selectors for the
 * number columns.
 */
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a rail or road transshipment: col02 loading or unloading (TLadenOfLossen), col03
    /// the throughput and col04 the mass per transshipment (Weight), col05 the duration of a
    /// transshipment (Time).
    /// </summary>
    public class StoffenEditorOverslagTrain : StoffenEditor
    {
        public StoffenEditorOverslagTrain()
            : base(StoffenHelper.LimitOverslagTrain)
        {
            Columns.Add(ChoiceColumn("col02", "Laden/Lossen", TLadenOfLossen.llNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TLadenOfLossen), "Laden/Lossen", "col02");
            Columns.Add(NumberColumn("col03", "Doorzet", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Doorzet", "col03");
            Columns.Add(NumberColumn("col04", "Massa per overslag", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Massa per overslag", "col04");
            Columns.Add(NumberColumn("col05", "Duur per overslag", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Duur per overslag", "col05");
            // Each selector's first argument is the index of the grid column whose unit it sets: 3
            // to 5 for col03 to col05. The choice column col02 has no selector.
            ComboBoxes = new[]
            {
                UnitComboBox(3, "Weight", "kg"),
                UnitComboBox(4, "Weight", "kg"),
                UnitComboBox(5, "Time", "uur"),
            };
            // Must run after ComboBoxes is set, since it finds the grid columns that have no
            // selector.
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

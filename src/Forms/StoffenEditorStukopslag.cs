/*
 * Sets up the substance editor for a storage section, using the storage limits. It adds two weight
 * number columns, for throughput and stored mass, followed by packaging and clustering choice
 * columns. Each number column gets its own weight selector defaulting to kg.
 */
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a storage section: col02 the throughput and col03 the stored mass (Weight),
    /// col04 the packaging (TEmballage), col05 the clustering (TClustering).
    /// </summary>
    public class StoffenEditorStukopslag : StoffenEditor
    {
        public StoffenEditorStukopslag()
            : base(StoffenHelper.LimitStukopslag)
        {
            Columns.Add(NumberColumn("col02", "Doorzet", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Doorzet", "col02");
            Columns.Add(NumberColumn("col03", "Opslag", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Opslag", "col03");
            // The default value is TEmballage's NietIngevuld member name.
            Columns.Add(ChoiceColumn("col04", "Emballage", TEmballage.twNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TEmballage), "Emballage", "col04");
            Columns.Add(ChoiceColumn("col05", "Clustering", TClustering.clusNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TClustering), "Clustering", "col05");
            // Indexes 2 and 3 match col02 and col03; the two selectors are separate, so each
            // column keeps its own unit.
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
                UnitComboBox(3, "Weight", "kg"),
            };
            // ComboBoxes must be set before this call, which receives it.
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            // This counts the grid columns only after all four have been added.
            displayValues = new string[dataGridView1.Columns.Count];
            // The selectors are initialised, then the columns covered, when the form loads.
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

/*
 * Sets up the substance editor for parcel cargo transshipment, using its own limits. It adds a
 * throughput number column plus packaging and clustering choice columns. Only the throughput gets
 * a unit selector, a weight selector that defaults to kg. The selectors and covered columns are
 * prepared when the form loads.
 */
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a parcel cargo ship transshipment: col02 the throughput (Weight), col03 the
    /// packaging (TEmballage), col04 the clustering (TClustering).
    /// </summary>
    public class StoffenEditorOverslagSchipStukgoed : StoffenEditor
    {
        public StoffenEditorOverslagSchipStukgoed()
            : base(StoffenHelper.LimitOverslagSchipStukgoed)
        {
            Columns.Add(NumberColumn("col02", "Doorzet", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Doorzet", "col02");
            // Both choice columns default to their enum's NietIngevuld member name.
            Columns.Add(ChoiceColumn("col03", "Emballage", TEmballage.twNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TEmballage), "Emballage", "col03");
            Columns.Add(ChoiceColumn("col04", "Clustering", TClustering.clusNietIngevuld.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TClustering), "Clustering", "col04");
            // col03 and col04 hold enum choices, so only index 2 gets a selector.
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
            };
            // ComboBoxes is passed here, so it must be set before this line.
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            // This is sized after all the grid columns are added.
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

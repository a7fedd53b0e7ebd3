using System.Windows.Forms;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of one recipe of a continuous reactor: col02 the mean mass in the reactor (Weight).
    /// The recipe editor sets Volume and VergundeVullingsgraad before it opens this editor.
    /// </summary>
    public class StoffenEditorContinualReactor : StoffenEditor
    {
        public StoffenEditorContinualReactor()
            : base(StoffenHelper.LimitContinureactor)
        {
            Columns.Add(NumberColumn("col02", "Gem. massa in de reactor", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Gem. massa in de reactor", "col02");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

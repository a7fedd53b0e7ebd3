using System.Windows.Forms;
using TorvoVo.DataModel;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of one recipe of a batch reactor: col02 the mean mass in the reactor (Weight),
    /// col03 the fraction of the time present (percent). The recipe editor sets Volume and
    /// VergundeVullingsgraad before it opens this editor.
    /// </summary>
    public class StoffenEditorBatchReactor : StoffenEditor
    {
        public StoffenEditorBatchReactor()
        {
            Columns.Add(NumberColumn("col02", "Gem. massa in de reactor", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Gem. massa in de reactor", "col02");
            Columns.Add(PercentColumn("col03", "Fractie van de tijd aanwezig"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Fractie van de tijd aanwezig", "col03");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
                UnitComboBox(3, "Chance", ChanceUnitEnum.o_o),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

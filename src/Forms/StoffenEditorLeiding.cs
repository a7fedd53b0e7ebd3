using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a pipeline: col02 the fraction of the day with transport (percent), col03 the
    /// pipe diameter (Length); LeidingNode reads them in this order.
    /// </summary>
    public class StoffenEditorLeiding : StoffenEditor
    {
        public StoffenEditorLeiding()
            : base(StoffenHelper.LimitLeiding)
        {
            Columns.Add(PercentColumn("col02", "Fractie transport per dag"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Fractie transport per dag", "col02");
            Columns.Add(NumberColumn("col03", "Diameter leiding", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Diameter leiding", "col03");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Chance", ChanceUnitEnum.o_o),
                UnitComboBox(3, "Length", "m"),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

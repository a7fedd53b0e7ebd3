using System.Windows.Forms;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a user-defined unit: col02 the throughput (Weight), col03 the duration of the
    /// release (Time); UserDefinedNode reads them with the units in this order.
    /// </summary>
    public class StoffenEditorUserDefine : StoffenEditor
    {
        public StoffenEditorUserDefine()
            : base(StoffenHelper.LimitUserDefined)
        {
            Columns.Add(NumberColumn("col02", "Doorzet", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Doorzet", "col02");
            Columns.Add(NumberColumn("col03", "Duur", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Duur", "col03");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Weight", "kg"),
                UnitComboBox(3, "Time", "uur"),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

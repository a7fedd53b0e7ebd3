using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Substances of a storage tank: col02 the degree of filling and col03 the fraction of the time
    /// present (both percent); the fractions of all substances add up to at most 100%.
    /// </summary>
    public class StoffenEditorTankopslag : StoffenEditor
    {
        public StoffenEditorTankopslag()
            : base(StoffenHelper.LimitTankopslag)
        {
            Columns.Add(PercentColumn("col02", "Vullingsgraad"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Vullingsgraad", "col02");
            Columns.Add(PercentColumn("col03", "Fractie van de tijd aanwezig"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Fractie van de tijd aanwezig", "col03");
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Chance", ChanceUnitEnum.o_o),
                UnitComboBox(3, "Chance", ChanceUnitEnum.o_o),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }
    }
}

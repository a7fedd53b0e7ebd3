using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Recipes of a batch reactor: col01 the name, col02 the number of batches (Frequency), col03
    /// the reaction time (Time), col04 the degree of filling (percent), col05 the pressure
    /// (Pressure), col06 run-away reaction and col07 heat exchangers used (TJaNee), StofNo the
    /// recipe's substance register; BatchReactorNode reads them in this order.
    /// </summary>
    public class ReceptenEditForBatchReactor : ReceptenEditor
    {
        public ReceptenEditForBatchReactor()
            : base(StoffenHelper.LimitReceptbatch)
        {
            Columns.Add(NumberColumn("col02", "Aantal batches", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Aantal batches", "col02");
            Columns.Add(NumberColumn("col03", "Reactietijd", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Reactietijd", "col03");
            Columns.Add(PercentColumn("col04", "Vullingsgraad"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Vullingsgraad", "col04");
            Columns.Add(NumberColumn("col05", "Druk", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Druk", "col05");
            Columns.Add(ChoiceColumn("col06", "Run-away reactie", TJaNee.ni.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TJaNee), "Run-away reactie", "col06");
            Columns.Add(ChoiceColumn("col07", "Warmtewisselaars gebruikt", TJaNee.ni.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TJaNee), "Warmtewisselaars gebruikt", "col07");
            AddStoffenColumn();
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Frequency", "1/jaar"),
                UnitComboBox(3, "Time", "uur"),
                UnitComboBox(4, "Chance", ChanceUnitEnum.o_o),
                UnitComboBox(5, "Pressure", PressureEnum.atm),
            };
            ColumnIndexOfCoverd = ColumnsWithoutUnit(dataGridView1, ComboBoxes);
            displayValues = new string[dataGridView1.Columns.Count];
            Load += (sender, e) => { InitialComboBox(); CoverColumns(); };
        }

        protected override StoffenEditor CreateStoffenEditor()
        {
            return new StoffenEditorBatchReactor();
        }
    }
}

using System.Windows.Forms;
using TorvoVo.DataModel;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Recipes of a continuous reactor: col01 the name, col02 the fraction of the time (percent),
    /// col03 the residence time (Time), col04 the degree of filling (percent), col05 the pressure
    /// (Pressure), col06 heat exchangers used (TJaNee), StofNo the recipe's substance register;
    /// the continuous reactor's node reads them in this order.
    /// </summary>
    public class ReceptenEditForContinualReactor : ReceptenEditor
    {
        public ReceptenEditForContinualReactor()
            : base(null)
        {
            Columns.Add(PercentColumn("col02", "Fractie van de tijd"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Fractie van de tijd", "col02");
            Columns.Add(NumberColumn("col03", "Verblijftijd", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Verblijftijd", "col03");
            Columns.Add(PercentColumn("col04", "Vullingsgraad"));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Vullingsgraad", "col04");
            Columns.Add(NumberColumn("col05", "Druk", typeof(double)));
            AddGridViewColumn(typeof(DataGridViewTextBoxColumn), "Druk", "col05");
            Columns.Add(ChoiceColumn("col06", "Warmtewisselaars gebruikt", TJaNee.ni.ToString()));
            AddGridViewColumn(typeof(DataGridViewComboBoxColumn), typeof(TJaNee), "Warmtewisselaars gebruikt", "col06");
            AddStoffenColumn();
            ComboBoxes = new[]
            {
                UnitComboBox(2, "Chance", ChanceUnitEnum.o_o),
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
            return new StoffenEditorContinualReactor();
        }
    }
}

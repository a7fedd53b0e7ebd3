using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Unit selector laid over the first (unit) row of a substance editor's grid, above the column
    /// whose unit it sets.
    /// </summary>
    public class StoffenComboBox : ComboBox
    {
        /// <summary>
        /// Index of the grid column whose values are in the selected unit.
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// MeasurementUnit.UnitType of the units offered, e.g. "Weight".
        /// </summary>
        public string UnitType { get; set; }

        /// <summary>
        /// Unit name used by a new table until the user chooses another.
        /// </summary>
        public string DefaultValue { get; set; }
    }
}

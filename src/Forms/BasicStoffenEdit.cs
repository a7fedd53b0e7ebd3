using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.BaseModel;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.Resources;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Base of the substance and recipe editors. It holds the edited DataTable, implements the
    /// editor contract the unit data uses, and keeps the unit comboboxes that sit on the grid's
    /// first row: row 0 of every table is the unit row (its extraInfo holds the chosen units),
    /// the substance rows start at row 1.
    /// </summary>
    public class BasicStoffenEdit : Form, IStoffenEditor
    {
        /// <summary>
        /// Key of the editor's unit in the LimitRange table (see StoffenHelper); null means no
        /// limits are checked.
        /// </summary>
        protected string unitNameForLimitRange;

        /// <summary>
        /// The unit comboboxes placed on the grid, in the order of the unit columns.
        /// </summary>
        protected List<ComboBox> comboBoxs = new List<ComboBox>();

        /// <summary>
        /// The table being edited: the unit's own table after BindDataSource.
        /// </summary>
        public DataTable DataSource { get; set; }

        #region IStoffenEditor

        public void SetTitle(string title)
        {
            this.Text = title;
        }

        /// <summary>
        /// Brings a stored table in line with this editor: columns it lacks are added, every
        /// column of the editor gets the editor's default value and a table without rows gets the
        /// unit row.
        /// </summary>
        public void SetDefaultValue(DataTable dt)
        {
            if (dt == null)
            {
                return;
            }

            DataTable template = CreateDataSource();
            foreach (DataColumn column in template.Columns)
            {
                DataColumn target = dt.Columns[column.ColumnName];
                if (target == null)
                {
                    target = dt.Columns.Add(column.ColumnName, column.DataType);
                }

                if (target.DataType == column.DataType)
                {
                    target.DefaultValue = column.DefaultValue;
                }
                target.Caption = column.Caption;
            }

            if (dt.Rows.Count == 0 && template.Rows.Count > 0)
            {
                DataRow row = dt.NewRow();
                foreach (DataColumn column in template.Columns)
                {
                    row[column.ColumnName] = template.Rows[0][column];
                }
                dt.Rows.Add(row);
                dt.AcceptChanges();
            }
        }

        public void BindDataSource(DataTable src)
        {
            this.DataSource = src;
        }

        /// <summary>
        /// Builds an empty table for this editor; the editors override it with their columns.
        /// </summary>
        public virtual DataTable CreateDataSource()
        {
            return new DataTable();
        }

        /// <summary>
        /// Shows the editor modally; true when the user accepted the changes.
        /// </summary>
        public bool ShowEditor()
        {
            return this.ShowDialog() == DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// CellValidating handler of the grid: a number column accepts only a number within the
        /// column's limit range. Row 0 (the unit row) is not checked.
        /// </summary>
        protected void dataGridView1_Validating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null || e.RowIndex < 1)
            {
                return;
            }

            if (!ValidateCellValue(dgv, e.ColumnIndex, e.FormattedValue))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks the value being typed in the grid's current cell the same way; true when there
        /// is no pending edit or the value is correct.
        /// </summary>
        protected bool dataGridViewValidating(DataGridView dgv)
        {
            DataGridViewCell cell = dgv.CurrentCell;
            if (cell == null || cell.RowIndex < 1 || !dgv.IsCurrentCellInEditMode)
            {
                return true;
            }

            return ValidateCellValue(dgv, cell.ColumnIndex, cell.EditedFormattedValue);
        }

        /// <summary>
        /// Converts the values of a unit column from the unit shown until now
        /// (displayValues[columnIndex]) to the unit just chosen in the combobox, so the numbers
        /// keep their meaning.
        /// </summary>
        protected void CellSelectedIndexChanged(string[] displayValues, int columnIndex, string unitType, ComboBox c, DataGridView dgv)
        {
            string oldUnitName = displayValues == null || columnIndex >= displayValues.Length ? null : displayValues[columnIndex];
            string newUnitName = c.SelectedValue as string;
            DataColumn column = GetDataColumn(dgv, columnIndex);
            if (column == null || string.IsNullOrEmpty(oldUnitName) || string.IsNullOrEmpty(newUnitName) || oldUnitName == newUnitName)
            {
                return;
            }

            List<MeasurementUnit> units = UnitHelper.GetUnitByType(unitType);
            MeasurementUnit oldUnit = units.FirstOrDefault(u => u.Unit == oldUnitName);
            MeasurementUnit newUnit = units.FirstOrDefault(u => u.Unit == newUnitName);
            if (oldUnit == null || newUnit == null)
            {
                return;
            }

            DataTable table = column.Table;
            for (int i = 1; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                if (row.RowState == DataRowState.Deleted || row[column] == DBNull.Value)
                {
                    continue;
                }

                double value = Convert.ToDouble(row[column]) * oldUnit.ToSIUnit * newUnit.FromSIUnit;
                row[column] = Convert.ChangeType(value, column.DataType);
            }
        }

        /// <summary>
        /// Gives every grid row the height of the unit comboboxes.
        /// </summary>
        protected void SetRowHeight(DataGridView dgv, int height)
        {
            dgv.RowTemplate.Height = height;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                row.Height = height;
            }
        }

        /// <summary>
        /// Fills a unit combobox with the units of its type, selects the unit stored at position
        /// index of the unit row's extraInfo (or its default) and lays it over the unit row's cell
        /// of its column. The unit row is kept read-only and on top.
        /// </summary>
        protected void SettingUnitComboBox(StoffenComboBox comboBox, int index, DataGridView dgv, DataTable dt, List<ComboBox> comboBoxs)
        {
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            if (!dgv.Controls.Contains(comboBox))
            {
                dgv.Controls.Add(comboBox);
            }

            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            List<string> units = UnitHelper.GetUnitByType(comboBox.UnitType).Select(u => u.Unit).ToList();
            comboBox.DataSource = units;

            string unitName = comboBox.DefaultValue;
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("extraInfo"))
            {
                string[] storedUnits = dt.Rows[0]["extraInfo"].ToString().Split(';');
                if (index < storedUnits.Length && units.Contains(storedUnits[index]))
                {
                    unitName = storedUnits[index];
                }
            }

            if (units.Contains(unitName))
            {
                comboBox.SelectedItem = unitName;
            }

            if (dgv.Rows.Count > 0)
            {
                Rectangle rectangle = dgv.GetCellDisplayRectangle(comboBox.ColumnIndex, 0, false);
                comboBox.Location = rectangle.Location;
                comboBox.Width = rectangle.Width;
                dgv.Rows[0].ReadOnly = true;
                dgv.Rows[0].Frozen = true;
            }

            if (!comboBoxs.Contains(comboBox))
            {
                comboBoxs.Add(comboBox);
            }
        }

        #region Column helpers for the editors

        /// <summary>
        /// A number column; new rows start at 0.
        /// </summary>
        protected static StoffenColumn NumberColumn(string columnName, string caption, Type columnType)
        {
            return new StoffenColumn
            {
                ColumnName = columnName,
                ColumnType = columnType,
                Caption = caption,
                DefaultValue = "0",
            };
        }

        /// <summary>
        /// A percentage column (float) whose values must lie between 0 and 100.
        /// </summary>
        protected static StoffenColumn PercentColumn(string columnName, string caption)
        {
            StoffenColumn column = NumberColumn(columnName, caption, typeof(float));
            column.CheckRange = true;
            column.minValue = 0;
            column.maxValue = 100;
            return column;
        }

        /// <summary>
        /// A choice column holding the name of an enum member; the "not filled in" member must be
        /// replaced before the editor is accepted.
        /// </summary>
        protected static StoffenColumn ChoiceColumn(string columnName, string caption, string noneSelected)
        {
            return new StoffenColumn
            {
                ColumnName = columnName,
                ColumnType = typeof(string),
                Caption = caption,
                DefaultValue = noneSelected,
                NeedCheck = true,
                NoneSelectedString = noneSelected,
                ErrorMessage = string.Format("Eigenschap: {0}\r\nheeft geen correcte waarde: Niet ingevuld.", caption),
            };
        }

        /// <summary>
        /// The grid columns without a unit combobox; the unit row is covered there.
        /// </summary>
        protected static int[] ColumnsWithoutUnit(DataGridView dgv, StoffenComboBox[] comboBoxes)
        {
            return Enumerable.Range(0, dgv.Columns.Count).Where(i => comboBoxes.All(c => c.ColumnIndex != i)).ToArray();
        }

        protected static StoffenComboBox UnitComboBox(int columnIndex, string unitType, string defaultUnit)
        {
            return new StoffenComboBox
            {
                ColumnIndex = columnIndex,
                UnitType = unitType,
                DefaultValue = defaultUnit,
            };
        }

        #endregion

        /// <summary>
        /// The DataTable column behind a grid column, or null for an unbound column.
        /// </summary>
        private DataColumn GetDataColumn(DataGridView dgv, int columnIndex)
        {
            if (this.DataSource == null || columnIndex < 0 || columnIndex >= dgv.Columns.Count)
            {
                return null;
            }

            string name = dgv.Columns[columnIndex].DataPropertyName;
            return string.IsNullOrEmpty(name) ? null : this.DataSource.Columns[name];
        }

        private bool ValidateCellValue(DataGridView dgv, int columnIndex, object formattedValue)
        {
            DataColumn column = GetDataColumn(dgv, columnIndex);
            if (column == null || (column.DataType != typeof(float) && column.DataType != typeof(double) && column.DataType != typeof(decimal)))
            {
                return true;
            }

            double value;
            if (!double.TryParse(Convert.ToString(formattedValue), out value))
            {
                CommonDialogs.ShowErrorDialog(GeneralForm.MSG_InvalidInput);
                return false;
            }

            if (string.IsNullOrEmpty(this.unitNameForLimitRange))
            {
                return true;
            }

            LimitRange limitRange = SqlCeHelper.GetLimitRange(this.unitNameForLimitRange, column.Caption, DataProvider.LimitRanges.ToList());
            if (limitRange == null)
            {
                return true;
            }

            // The limits are stored in the standard unit and compared in the unit shown.
            StoffenComboBox unitComboBox = this.comboBoxs.OfType<StoffenComboBox>().FirstOrDefault(c => c.ColumnIndex == columnIndex);
            string unitName = unitComboBox == null ? string.Empty : unitComboBox.Text;
            double minValue = limitRange.Minvalue;
            double maxValue = limitRange.Maxvalue;
            MeasurementUnit unit = UnitHelper.GetUnitByName(unitName);
            if (unit != null)
            {
                minValue *= unit.FromSIUnit;
                maxValue *= unit.FromSIUnit;
            }

            if (value < minValue || value > maxValue)
            {
                CommonDialogs.ShowErrorDialog(string.Format(ManageComponentsCode.ErrorLimit, column.Caption, minValue, maxValue, unitName));
                return false;
            }

            return true;
        }
    }
}

/*
 * Edits a list of substances held in a DataTable whose row 0 is a template row, whose data rows
 * start at index 1, and which has an extra "extraInfo" column carrying the unit combo box
 * selections. CreateDataSource builds the table from the Columns list. The Load handler binds it
 * to the grid and makes sure at least one data row exists. The toolbar handlers add, delete and
 * move rows, then renumber col00 through ReSetIndexColumn. Accept runs the row checks and the
 * type-specific fraction and volume checks, writes extraInfo and commits with AcceptChanges; any
 * other close rolls the table back with RejectChanges.
 */
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Properties;
using TorvoVo.Resources;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorvoVo.Forms
{
    public partial class StoffenEditor : BasicStoffenEdit
    {
        /// <summary>
        /// Stof names already reported by DataGridView1_DataError, so each unknown name raises its
        /// dialog once per load; reset on every Load.
        /// </summary>
        List<string> invalidStoffen;
        /// <summary>
        /// Current value of each unit combo box, indexed by the combo box's ColumnIndex; written on
        /// Enter and after each selection change.
        /// </summary>
        public string[] displayValues;

        /// <summary>
        /// Permitted fill level in percent; used with Volume to get the permitted volume, e.g. 80
        /// and 10 give 8.
        /// </summary>
        public double VergundeVullingsgraad { get; set; }
        public double Volume { get; set; }

        /// <summary>
        /// InitializeComponent must run first so the designer's grid and columns exist before the
        /// Columns list is built.
        /// </summary>
        public StoffenEditor()
        {
            InitializeComponent();
            AddFirstTwoColumn();
        }

        /// <summary>
        /// Chains to the default constructor, so the Columns list is already built when the limit
        /// range key is stored.
        /// </summary>
        public StoffenEditor(string keyOfLimitRange)
            : this()
        {
            this.unitNameForLimitRange = keyOfLimitRange;
        }

        /// <summary>
        /// Add first two Column in class constructor to keep reading code before field declaration.
        /// </summary>
        void AddFirstTwoColumn()
        {
            // Rebuilt from scratch, so this must run before any code adds columns for the rest of
            // the grid; otherwise col00 and col01 would not stay first.
            Columns = new List<StoffenColumn>();
            Columns.Add(new StoffenColumn
            {
                ColumnName = "col00",
            });

            // NeedCheck makes ValidateDataGridView reject any row still holding strings.NoData
            // here, with ErrorMessage as the dialog text.
            Columns.Add(new StoffenColumn
            {
                ColumnName = "col01",
                ColumnType = typeof(string),
                Caption = "Stof",
                DefaultValue = strings.NoData,
                NeedCheck = true,
                ErrorMessage = "Eigenschap: Stof\r\nheeft geen correcte waarde: Niet ingevuld.",
            });
        }

        /// <summary>
        /// When the editor loads, fill the Stof column with all valid component names and bind the data source.
        /// </summary>
        /// <param name="sender">the object instance of this form.</param>
        /// <param name="e">StoffenEditor event parameters.</param>
        public void StoffenEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Cleared on each load so that earlier reports of unknown names do not suppress
                // the dialog after reopening.
                this.invalidStoffen = new List<string>();
                string[] arrComponent = ManageComponentHelper.GetAllValidComponentName().ToArray();

                // The designer's fixed item list is replaced by the valid component names, with
                // strings.NoData inserted at position 0 so that new rows, whose default is NoData,
                // match an item.
                this.col01.Items.Clear();
                this.col01.Items.AddRange(arrComponent);
                this.col01.Items.Insert(0, strings.NoData);
                // Columns come only from the designer and AddGridViewColumn; their
                // DataPropertyName ties them to the table's columns.
                this.dataGridView1.AutoGenerateColumns = false;
                this.dataGridView1.DataSource = DataSource;
                this.dataGridView1.RowHeadersVisible = false;
                this.dataGridView1.Columns[0].Width = 20;
                this.dataGridView1.Columns[0].ReadOnly = true;
                this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                // Validation and data-error handlers are attached after the DataSource is bound.
                this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_Validating);
                this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.DataGridView1_DataError);
                // Runs after binding, so an added row shows up in the grid at once; numbering
                // follows.
                CheckInitialDataSource(); 
                ReSetIndexColumn(this.DataSource);
                // Attached here, not in the constructor, so the rollback only applies once a
                // DataSource has been bound.
                this.FormClosing += new FormClosingEventHandler(this.Stof_FormClosing);
            }
            catch (Exception ex)
            {
                // Any failure during load is shown to the user instead of aborting form creation.
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Add a data row when the data table only holds the template row.
        /// </summary>
        private void CheckInitialDataSource()
        {
            // A count of 1 means only the template row; a count of 0 also adds a row, which then
            // ends up at position 0.
            if (this.DataSource != null && this.DataSource.Rows.Count <= 1)
            {
                DataRow row = this.DataSource.NewRow();
                DataSource.Rows.Add(row);
            }
        }

        /// <summary>
        ///  Cover unavailable columns,for example unit types in first row.
        /// </summary>
        protected void CoverColumns()
        {          
            // Each listed index names a grid column to hide on row 0; indices beyond the current
            // column count are skipped.
            foreach (int columnIndex in ColumnIndexOfCoverd)
            {
                if (columnIndex < this.dataGridView1.ColumnCount)
                {
                    // A disabled TextBox showing "-" is laid over the cell using its display
                    // rectangle at this moment; it is not moved if the layout later changes.
                    TextBox textBox = new TextBox();
                    textBox.Text = "-";
                    textBox.Enabled = false;
                    Rectangle rectangle = this.dataGridView1.GetCellDisplayRectangle(columnIndex, 0, true);
                    textBox.Bounds = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                    this.dataGridView1.Controls.Add(textBox);
                    // Cell 0 of row 0 is made read-only for each covered column, whatever its
                    // index.
                    this.dataGridView1.Rows[0].Cells[0].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Sets up each unit combo box with its position i, then wires its change and enter events
        /// to this form.
        /// </summary>
        protected void InitialComboBox()
        {
            int i = 0;
            foreach (StoffenComboBox comboBox in ComboBoxes)
            {
                SettingUnitComboBox(comboBox, i++, dataGridView1, this.DataSource, comboBoxs);
                comboBox.SelectedIndexChanged += new EventHandler(this.SelectedIndexChanged);
                comboBox.Enter += new EventHandler(this.ComboBoxEnter);
            }

            // Grid rows are resized to the first combo box's height so the boxes line up with the
            // rows; an empty array skips this.
            if (ComboBoxes.Length > 0 && ComboBoxes[0].Height != this.dataGridView1.RowTemplate.Height)
            {
                SetRowHeight(this.dataGridView1, ComboBoxes[0].Height);
            }
        }

        /// <summary>
        /// Update display value to real value.
        /// </summary>
        /// <param name="columnInx">The column index of comboxbox.</param>
        /// <param name="c">The comboxbox is changed.</param>
        private void SettingWhenEnter(int columnInx, ComboBox c)
        {
            // Only when the grid passes validation is the pending edit committed and the current
            // selection stored; otherwise focus goes back to the grid so the invalid cell is fixed
            // first.
            if (this.dataGridViewValidating(this.dataGridView1))
            {
                this.dataGridView1.EndEdit();
                displayValues[columnInx] = c.SelectedValue as string;
            }
            else
            {
                this.dataGridView1.Focus();
            }
        }

        /// <summary>
        /// Update display value to real value,then update cell value in DataGridView .
        /// </summary>
        /// <param name="columnInx">The column index of comboxbox.</param>
        /// <param name="c">The comboxbox is changed.</param>
        private void SettingWhenSelectedIndexChanged(int columnInx, ComboBox c, string unitType)
        {
            // Order matters: CellSelectedIndexChanged receives displayValues while it still holds
            // the previous selection, and only afterwards is the new value stored.
            this.CellSelectedIndexChanged(this.displayValues, columnInx, unitType, c, this.dataGridView1);
            displayValues[columnInx] = c.SelectedValue as string;
            // Repaints the grid so cells that depend on the changed unit show their new values.
            this.dataGridView1.Refresh();
        }

        public void SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the sender being a StoffenComboBox, which carries the column index and
            // unit type.
            StoffenComboBox c = sender as StoffenComboBox;
            SettingWhenSelectedIndexChanged(c.ColumnIndex, c, c.UnitType);
        }

        public void ComboBoxEnter(object sender, EventArgs e)
        {
            StoffenComboBox c = sender as StoffenComboBox;
            SettingWhenEnter(c.ColumnIndex, c);
        }

        private void DataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                // Rows are scanned from index 1, skipping the template row, for a Stof name that
                // is neither a valid component nor strings.NoData; such a name is the likely cause
                // of the combo cell error.
                List<string> arrComponent = ManageComponentHelper.GetAllValidComponentName();
                if (this.DataSource != null)
                {
                    for (int i = 1; i < this.DataSource.Rows.Count; i++)
                    {
                        DataRow row = this.DataSource.Rows[i];
                        string stoffen = row[1].ToString();
                        string stof = arrComponent.FirstOrDefault(m => m == stoffen);
                        if (stof == null && stoffen != strings.NoData)
                        {
                            // The name is reported once and remembered; later errors for the same
                            // name are cancelled silently.
                            if (invalidStoffen.FirstOrDefault(m => m == stoffen) == null)
                            {
                                this.invalidStoffen.Add(stoffen);
                                CommonDialogs.ShowErrorDialog(string.Format(GeneralForm.MSG_StoffenNotExist, row[1].ToString()));
                            }

                            e.Cancel = true;
                            return;
                        }
                    }
                }
                // No unknown name was found, so the grid's own exception is shown.
                CommonDialogs.ShowErrorDialog(e.Exception);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        #region Event Handle

        private void UpButton_Click(object sender, EventArgs e)
        {
            try
            {

                if (this.dataGridView1.SelectedRows == null || this.dataGridView1.SelectedRows.Count == 0)
                {
                    return;
                }

                // rowIndex is the grid position; GetRowIndex turns it into a position in
                // DataSource.Rows.
                int rowIndex = this.dataGridView1.SelectedRows[0].Index;
                int index = this.DataSource.GetRowIndex(rowIndex);

                // Grid row 0 is the template and grid row 1 is the first data row, so neither can
                // move up.
                if (rowIndex <= 1 || rowIndex > this.DataSource.Rows.Count - 1)//First row is a temple row,should not be removed.
                {
                    return;
                }

                // A move is done by copying every column into a new row and inserting it at the
                // target position, because DataRow objects cannot be moved within a table.
                DataRow oldRow = this.DataSource.Rows[index];
                DataRow newRow = DataSource.NewRow();

                for (int i = 0; i < DataSource.Columns.Count; i++)
                {
                    DataColumn col = DataSource.Columns[i];
                    newRow[col.ColumnName] = oldRow[col.ColumnName];
                }

                // Example with grid rows template, A, B, C: moving C (row 3) inserts its copy at
                // the table position of row 2, before B; deleting the old C then shows template,
                // A, C, B.
                this.DataSource.Rows.InsertAt(newRow, this.DataSource.GetRowIndex(rowIndex - 1));
                // Delete removes a row that was added since the last AcceptChanges, and otherwise
                // only marks it Deleted, so a later RejectChanges can restore it.
                oldRow.Delete();
                // Keeps the moved row selected so repeated clicks keep moving it.
                this.dataGridView1.Rows[rowIndex - 1].Selected = true;

                // Renumbers col00 over the rows that are not deleted so the order column matches
                // the new order.
                ReSetIndexColumn(this.DataSource);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            try
            {

                if (this.dataGridView1.SelectedRows == null || this.dataGridView1.SelectedRows.Count == 0)
                {
                    return;
                }
                int rowIndex = this.dataGridView1.SelectedRows[0].Index;
                int index = this.DataSource.GetRowIndex(rowIndex);

                // Row 0 (the template) and the last visible row cannot move down; the count leaves
                // out deleted rows so that rows marked Deleted are not counted.
                if (rowIndex <= 0 || rowIndex >= this.DataSource.GetRowCountWithoutDeleteRows() - 1)
                {
                    return;
                }

                DataRow oldRow = this.DataSource.Rows[index];
                DataRow newRow = DataSource.NewRow();
                for (int i = 0; i < DataSource.Columns.Count; i++)
                {
                    DataColumn col = DataSource.Columns[i];
                    newRow[col.ColumnName] = oldRow[col.ColumnName];
                }

                // The +1 places the copy after the following row; e.g. moving grid row 1 over row
                // 2 inserts the copy just past row 2's table position.
                this.DataSource.Rows.InsertAt(newRow, this.DataSource.GetRowIndex(rowIndex + 1) + 1);
                oldRow.Delete();
                this.dataGridView1.Rows[rowIndex + 1].Selected = true;

                ReSetIndexColumn(this.DataSource);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Form validation first, then EndEdit commits the open cell so its value reaches
                // the DataTable before the row checks read it.
                if (!this.Validate())
                {
                    return;
                }

                this.dataGridView1.EndEdit();

                if (!this.ValidateDataGridView())
                {
                    return;
                }

                // The unit selections are stored in the template row just before AcceptChanges, so
                // they are committed along with the data rows.
                DataSource.Rows[0]["extraInfo"] = GetExtraInfoRowValue(); 
                // Committing here makes the table's current state the one a later RejectChanges
                // returns to.
                DataSource.AcceptChanges();
                this.DialogResult = DialogResult.OK;

                // The document is flagged as modified only after a successful accept.
                AppStatus.SetCurrentDocModified(true);
                Close();
            }
            catch (Exception ex)
            {
               CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // No commit here; Stof_FormClosing rolls the table back because DialogResult is not
            // OK.
            Close();
        }

        /// <summary>
        /// When press yes button we need to validate the data rows in data table.
        /// </summary>
        private bool ValidateDataGridView()
        {
            // Rows start at 1 to skip the template row; deleted rows are skipped because their
            // values cannot be read.
            for (int i = 1; i < this.DataSource.Rows.Count; i++)
            {
                DataRow row = this.DataSource.Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;

                foreach (StoffenColumn column in Columns)
                {
                    if (column.NeedCheck)
                    {
                        string noDataString = strings.NoData;
                        // A column's own NoneSelectedString replaces strings.NoData as the
                        // "nothing chosen" marker.
                        if (!string.IsNullOrEmpty(column.NoneSelectedString))
                        {
                            noDataString = column.NoneSelectedString;
                        }
                        if (row[column.ColumnName].ToString() == noDataString)
                        {
                            // Maps the table position back to the grid row so the bad row is
                            // selected when the error is shown.
                            int rowIndex = DataSource.GetViewRowIndex(i);
                            this.dataGridView1.Rows[rowIndex].Selected = true;
                            CommonDialogs.ShowErrorDialog(column.ErrorMessage);
                            return false;
                        }
                    }

                    if (column.CheckRange)
                    {
                        // Range checks cast the cell to float, so a column with CheckRange must
                        // hold float values; DBNull cells are skipped.
                        if (column.minValue != null && row[column.ColumnName] != DBNull.Value && (float)row[column.ColumnName] < column.minValue)
                        {
                            CommonDialogs.ShowErrorDialog(@"De {0} mag minimaal {1}% zijn per stof.", column.Caption, column.minValue);
                            return false;
                        }

                        if (column.maxValue != null && row[column.ColumnName] != DBNull.Value && (float)row[column.ColumnName] > column.maxValue)
                        {
                            CommonDialogs.ShowErrorDialog(@"De {0} mag maximaal {1}% zijn per stof.", column.Caption, column.maxValue);
                            return false;
                        }
                    }

                   

                }
            }

            // Check fractietijd
            float totalFTA = 0;
            // Exact type comparison: only these two classes themselves, not classes derived from
            // them, sum col03 as a percentage that may not pass 100.
            Type myType = this.GetType();
            if(myType == typeof(StoffenEditorTankopslag) || myType == typeof(StoffenEditorBatchReactor))
                totalFTA =GetTotalFractionTime("col03");
            
            if (totalFTA > 100)
            {
                CommonDialogs.ShowErrorDialog("De som van Fractie van de tijd aanwezig kan niet groter zijn dan 100%");
                return false;
            }


             //  Check necessity for Batch reactor
            double totalVolumeInReactor = 0;
            // Uses "is", so classes derived from these reactor editors also get the volume check;
            // for other editors the total stays 0.
            if (this is StoffenEditorBatchReactor|| this is StoffenEditorContinualReactor)
            {
                totalVolumeInReactor = GetTotalVolume();
            }

            // Example: VergundeVullingsgraad 80 and Volume 10 give 8; a total of 9 gives only a
            // warning, while 11 exceeds Volume and fails.
            double totalVergundeVolume = this.VergundeVullingsgraad/100*this.Volume;
            if(totalVolumeInReactor > totalVergundeVolume)
            {
                if(totalVolumeInReactor > this.Volume)
                {
                    CommonDialogs.ShowErrorDialog(
                    "Het volume dat resulteert uit de som van de \"Gem. massa " +
                    string.Format("in de reactor\" kan niet groter zijn dan het volume van de reactor: {0}.", this.Volume));
                    return false;
                }
                // A warning does not block accepting; the method still returns true.
                CommonDialogs.ShowWarningDialog(
                  "Waarschuwing: Het volume dat resulteert uit de som van " +
                   string.Format("de \"Gem. massa in de reactor\" is groter dan het totaal vergund volume {0}", totalVergundeVolume) +
                   string.Format(" met vergunde vullingsgraad {0} en volume {1}.", this.VergundeVullingsgraad, this.Volume));
                
            }




            return true;
        }

        // Reken het totale volume van alle stoffen uit, hiervan kan namelijk een waarschuwing gegeven moeten worden als die groter wordt dan de vergunde vullingsgraad.
        public double GetTotalVolume()
        {
            
            // Each data row adds its mass in kg divided by the component's density.
            double totalVolume = 0;
          
            // Get Components
            Database.Components[] components = TorvoVo.DataUtils.ManageComponentHelper.GetComponentListFromTable();

            // Get units of the vitual MassaUnit combobox.
            string selectedMassUnit = this.ComboBoxes[0].Text;

            // Rows start at 1 to skip the template row; deleted rows are skipped.
            for (int i = 1; i < this.DataSource.Rows.Count; i++)
            {
                DataRow row = this.DataSource.Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;

                // col02 is read in the unit currently shown in the first combo box and converted
                // to kg, e.g. a row already in kg with 1200 and density 1.2 adds 1000.
                double masAmount = (double)TorvoVo.DataModel.UnitHelper.ConvertUnit(
                Convert.ToDecimal(row["col02"]), selectedMassUnit, "kg");
               // The name is matched to a component by exact, case-sensitive equality.
               string  stofName = row["col01"].ToString();


                // Find component
                Database.Components component = (from c in components where c.Name == stofName select c).FirstOrDefault();

                // Check of component bestaat, zo nee werp gelijk een exceptie.
                if (component == null)
                {
                    // A missing component or density throws instead of being skipped, so the total
                    // is never understated; AcceptButton_Click catches this and shows it.
                    throw new InvalidOperationException($"Component '{stofName}' niet gevonden in de database.");
                }

                // Controleer of de Density waarde bestaat.
                if (!component.Dichtheid.HasValue)
                {
                    throw new InvalidOperationException($"Dichtheid voor component '{stofName}' is niet ingevuld.");
                }

                // Update het totaal volume van alle verschillende stoffen.
                totalVolume += masAmount / component.Dichtheid.Value;

            }

            return totalVolume;
        }
        //Counts the total of the input rows.
        public float GetTotalFractionTime(string columnName)
        {

            // Sums one column over the data rows, skipping the template row and deleted rows; each
            // value is cast to float, so the column must hold floats.
            float total = 0;

            for (int i = 1; i < this.DataSource.Rows.Count; i++)
            {
                DataRow row = this.DataSource.Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                total += (float)row[columnName];
            }

            return total;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A cell edit that cannot be committed stops the add, so a half-entered value is
                // not left behind.
                if (!this.dataGridView1.EndEdit())
                {
                    return;
                }

                // The new row goes at the current row's table position, which puts it above the
                // current row.
                int rowIndex = this.dataGridView1.CurrentRow.Index;

                int index = this.DataSource.GetRowIndex(rowIndex);

                DataRow newRow = this.DataSource.NewRow();

                // When the template row is current, the new row is appended at the end instead of
                // being placed before the template.
                if (index == 0)
                {
                    this.DataSource.Rows.Add(newRow);
                }
                else
                {
                    this.DataSource.Rows.InsertAt(newRow, index);
                }

                // Renumbers col00 so the new row and those after it get consecutive numbers.
                ReSetIndexColumn(this.DataSource);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// ReSet the col00 in data table.
        /// </summary>
        private static void ReSetIndexColumn(DataTable datatable)
        {
            // Null-safe because it is also called from Load, when no DataSource may be set.
            if (datatable == null)
            {
                return;
            }

            // pos counts only rows that are not deleted, so numbers follow what the grid shows;
            // e.g. template, deleted X, A give template "0" and A "1".
            for (int i = 0, pos = 0; i < datatable.Rows.Count; i++)
            {
                DataRow row = datatable.Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                row["col00"] = (pos).ToString();
                pos++;
            }
        }

        private void DelButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dataGridView1.SelectedRows == null || this.dataGridView1.SelectedRows.Count == 0)
                {
                    return;
                }

                int rowIndex = this.dataGridView1.SelectedRows[0].Index;
                // Grid row 0 is the template row and cannot be deleted.
                if (rowIndex < 1)
                {
                    return;
                }

                // The row is taken from the grid's bound item instead of a computed table
                // position, which avoids any index mapping.
                DataRow row = (dataGridView1.SelectedRows[0].DataBoundItem as DataRowView).Row;
                if (row != null)
                {
                    row.Delete();
                }
                // Selects the row above; after deleting the first data row this is the template
                // row.
                this.dataGridView1.Rows[rowIndex - 1].Selected = true;
                ReSetIndexColumn(this.DataSource);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }
        #endregion

        #region Helper

        private void Stof_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close without OK (Cancel, window close) reverts the table to its last
            // AcceptChanges state, i.e. as built or as last accepted.
            if (this.DialogResult != DialogResult.OK)
            {
                this.DataSource.RejectChanges();
            }
        }
        #endregion

        /// <summary>
        /// According to the column type to add a grid view column.
        /// </summary>
        /// <param name="columnType">The column type should be DataGridViewTextBoxColumn or DataGridViewComboBoxColumn.</param>
        /// <param name="columnHeader">Column header text.</param>
        /// <param name="propertyName">The data source column name.</param>
        protected void AddGridViewColumn(Type columnType, string columnHeader, string propertyName)
        {
            // Passes an empty list, so a combo box column created this way gets no item list from
            // here.
            AddGridViewColumn(columnType, new List<KeyValuePair<string, string>>(), columnHeader, propertyName);
        }

        /// <summary>
        /// According to the column type to add a grid view column.
        /// </summary>
        /// <param name="columnType">The column type should be DataGridViewTextBoxColumn or DataGridViewComboBoxColumn.</param>
        /// <param name="lists">The editor style is DataGridViewComboBoxColumn, the lists is the datasource in combox.</param>
        /// <param name="columnHeader">Column header text.</param>
        /// <param name="propertyName">The data source column name.</param>
        protected void AddGridViewColumn(Type columnType, List<KeyValuePair<string, string>> lists, string columnHeader, string propertyName)
        {
            DataGridViewColumn viewColumn;
            // Any type other than DataGridViewTextBoxColumn gives a combo box column.
            if (columnType == typeof(DataGridViewTextBoxColumn))
            {
                viewColumn = new DataGridViewTextBoxColumn();
            }
            else
            {
                viewColumn = new DataGridViewComboBoxColumn();
                // The combo box shows each pair's Value and stores its Key in the cell; an empty
                // or null list leaves the combo box without a data source.
                if (lists != null && lists.Count > 0)
                {
                    (viewColumn as DataGridViewComboBoxColumn).DataSource = lists;
                    (viewColumn as DataGridViewComboBoxColumn).DisplayMember = "Value";
                    (viewColumn as DataGridViewComboBoxColumn).ValueMember = "Key";
                }

            }

            viewColumn.HeaderText = columnHeader;
            viewColumn.DataPropertyName = propertyName;
            this.dataGridView1.Columns.Add(viewColumn);
        }

        /// <summary>
        /// According to the column type to add a comboxbox grid view column.
        /// </summary>
        /// <param name="columnType">The editor style is ComboBox</param>
        /// <param name="dataEnumType">The list coincide with the enum manipulation.</param>
        /// <param name="columnHeader">Column header text.</param>
        /// <param name="propertyName">The data source column name.</param>
        protected void AddGridViewColumn(Type columnType, Type dataEnumType, string columnHeader, string propertyName)
        {
            // Without an enum type the list stays empty and the column gets no items.
            List<KeyValuePair<string, string>> lists = new List<KeyValuePair<string, string>>();
            if (dataEnumType != null)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // The enum is turned into key and display-text pairs that become the combo box
                // items.
                EnumHelper.FetchDictionary(dataEnumType, dic);
                lists = dic.ToList();
            }

            AddGridViewColumn(columnType, lists, columnHeader, propertyName);
        }

        public override DataTable CreateDataSource()
        {
            DataTable dataTable = new DataTable();
            DataColumn column = null;

            foreach (StoffenColumn stoffenColumn in this.Columns)
            {

                // Without a ColumnType the DataTable creates a string column.
                if (stoffenColumn.ColumnType == null)
                {
                    column = dataTable.Columns.Add(stoffenColumn.ColumnName);
                }
                else
                {
                    column = dataTable.Columns.Add(stoffenColumn.ColumnName, stoffenColumn.ColumnType);
                }

                if (stoffenColumn.DefaultValue != null)
                {
                    column.DefaultValue = stoffenColumn.DefaultValue;
                }
                column.Caption = stoffenColumn.Caption;
            }

            // The extra column is not in Columns, so ValidateDataGridView never checks it; it only
            // stores data in row 0.
            dataTable.Columns.Add("extraInfo");

            // This first row becomes the template row that every row loop skips.
            DataRow row = dataTable.NewRow();
            dataTable.Rows.Add(row);

            dataTable.Rows[0]["extraInfo"] = InitialExtraInfoRowValue();

            ReSetIndexColumn(dataTable);
            // Committing leaves the template row Unchanged, so a RejectChanges later does not
            // remove it.
            dataTable.AcceptChanges();
            return dataTable;
        }

        /// <summary>
        /// Separator between combo box values in the extraInfo string; each value is followed by
        /// one, e.g. "a" and "b" give "a;b;".
        /// </summary>
        string splitCharacter = @";";

        /// <summary>
        /// Initial extraInfo: default values of the combo boxes that have one, joined with the
        /// separator.
        /// </summary>
        private string InitialExtraInfoRowValue()
        {
            string valueString = string.Empty;
            foreach (StoffenComboBox comboBox in this.ComboBoxes)
            {
                if (!string.IsNullOrEmpty(comboBox.DefaultValue))
                {
                    valueString += comboBox.DefaultValue + splitCharacter;
                }
            }

            return valueString;
        }

        /// <summary>
        /// Current extraInfo: the shown text of each combo box that has a UnitType, in array order,
        /// so readers must split by position.
        /// </summary>
        private string GetExtraInfoRowValue()
        {
            string valueString = string.Empty;
            foreach (StoffenComboBox comboBox in this.ComboBoxes)
            {
                if (!string.IsNullOrEmpty(comboBox.UnitType))
                {
                    valueString += comboBox.Text + splitCharacter;
                }
            }

            return valueString;
        }
    }
}

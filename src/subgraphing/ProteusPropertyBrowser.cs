using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Northwoods.Go;

namespace TorvoVo.subgraphing
{
    /// <summary>
    /// Shows the PropertyDataStructs of a unit's data and lets the user edit them. Each visible
    /// property gets its own one-row DataGridView (myGrids), stacked in the order the data classes
    /// declare them, base class first. The columns of every grid are: 0 the property name, 1 the
    /// unit (a combo of the unit list), 2 the value (a text cell, or a combo for a selection list),
    /// 3 (hidden) the value as stored, in the unit of column 1, from which a unit change converts.
    /// Values the user or a handler puts in a grid are written back to the PropertyDataStruct.
    /// The handlers attached to the events belong to the object shown: they are dropped when
    /// another object is selected, and a handler attached twice runs once.
    /// </summary>
    public class ProteusPropertyBrowser : UserControl
    {
        public delegate void PropertyValueValidatingDelegate(object sender, ProteusDataGridViewCellValidatingEventArgs e);

        public delegate void PropertyValueValidatedDelegate(object sender, ProteusDataGridViewCellValidatedEventArgs e);

        private const int NameColumn = 0;
        private const int UnitColumn = 1;
        private const int ValueColumn = 2;
        private const int StoredValueColumn = 3;

        /// <summary>Marks the current document modified (AppStatus.SetCurrentDocModified).</summary>
        private static Action<bool> setDocModified;

        private readonly Panel gridPanel;
        private object selectedObject;

        /// <summary>True while the grids are filled, so that filling them changes nothing.</summary>
        private bool filling;

        /// <summary>The grid whose validating or validated handlers are running.</summary>
        private DataGridView handlerGrid;

        /// <summary>
        /// The value the handlers last wrote into the cell being edited; it stays after the edit
        /// ends, also where the grid commits the typed text after the handlers ran.
        /// </summary>
        private DataGridView handlerValueGrid;
        private object handlerValue;

        private PropertyValueValidatingDelegate validatingHandlers;
        private PropertyValueValidatedDelegate validatedHandlers;
        private EventHandler unitSelectedIndexChangedHandlers;
        private EventHandler propertySelectedIndexChangedHandlers;
        private EventHandler<ProteusDataGridViewLeaveEventArgs> valueLeaveHandlers;
        private DataGridViewCellEventHandler cellValueChangedHandlers;

        public ProteusPropertyBrowser()
        {
            myGrids = new List<DataGridView>();
            // A combo cell reads the binding context when its edit begins; made here, it is not
            // first made then, which would rebind the grids and end that edit.
            BindingContext = new BindingContext();
            gridPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(gridPanel);
        }

        /// <summary>Raised when a value is about to be committed; a handler may refuse it.</summary>
        public event PropertyValueValidatingDelegate validating
        {
            add { validatingHandlers = AddOnce(validatingHandlers, value); }
            remove { validatingHandlers -= value; }
        }

        public event PropertyValueValidatedDelegate validated
        {
            add { validatedHandlers = AddOnce(validatedHandlers, value); }
            remove { validatedHandlers -= value; }
        }

        /// <summary>
        /// Raised when the user picks another unit; the sender is the DataGridViewComboBoxEditingControl.
        /// </summary>
        public event EventHandler UnitSelectedIndexChanged
        {
            add { unitSelectedIndexChangedHandlers = AddOnce(unitSelectedIndexChangedHandlers, value); }
            remove { unitSelectedIndexChangedHandlers -= value; }
        }

        /// <summary>
        /// Raised when the user picks another item of a selection list; the sender is the
        /// DataGridViewComboBoxEditingControl.
        /// </summary>
        public event EventHandler PropertySelectedIndexChanged
        {
            add { propertySelectedIndexChangedHandlers = AddOnce(propertySelectedIndexChangedHandlers, value); }
            remove { propertySelectedIndexChangedHandlers -= value; }
        }

        public event EventHandler<ProteusDataGridViewLeaveEventArgs> ValueLeave
        {
            add { valueLeaveHandlers = AddOnce(valueLeaveHandlers, value); }
            remove { valueLeaveHandlers -= value; }
        }

        /// <summary>Raised when a value or unit of the shown object has been changed.</summary>
        public event DataGridViewCellEventHandler CellValueChanged
        {
            add { cellValueChangedHandlers = AddOnce(cellValueChangedHandlers, value); }
            remove { cellValueChangedHandlers -= value; }
        }

        /// <summary>The grids of the properties shown, one per property.</summary>
        public List<DataGridView> myGrids { get; private set; }

        /// <summary>The unit data shown; null shows nothing.</summary>
        public object SelectedObject
        {
            get
            {
                return selectedObject;
            }
            set
            {
                if (!ReferenceEquals(selectedObject, value))
                {
                    validatingHandlers = null;
                    validatedHandlers = null;
                    unitSelectedIndexChangedHandlers = null;
                    propertySelectedIndexChangedHandlers = null;
                    valueLeaveHandlers = null;
                    cellValueChangedHandlers = null;
                }

                selectedObject = value;
                ShowProperties();
            }
        }

        /// <summary>The document of the shown unit's node.</summary>
        public GoDocument Document { get; set; }

        /// <summary>The node whose data is shown.</summary>
        public GoObject SelectedNode { get; set; }

        /// <summary>The node whose subgraph holds SelectedNode, or null for a node of the diagram.</summary>
        public GoObject ParentNode { get; set; }

        public static void Register(Action<bool> setCurrentDocModified)
        {
            setDocModified = setCurrentDocModified;
        }

        /// <summary>
        /// Shows nothing until another object is selected. A handler of a grid's own event may
        /// call this, so the grids go once that event is over.
        /// </summary>
        public void Clear()
        {
            if (!IsHandleCreated)
            {
                SelectedObject = null;
                return;
            }

            var shown = selectedObject;
            BeginInvoke(new Action(() =>
            {
                if (ReferenceEquals(selectedObject, shown))
                {
                    SelectedObject = null;
                }
            }));
        }

        private static T AddOnce<T>(T handlers, T handler) where T : Delegate
        {
            if (handlers != null && Array.IndexOf(handlers.GetInvocationList(), handler) >= 0)
            {
                return handlers;
            }

            return (T)Delegate.Combine(handlers, handler);
        }

        private void ShowProperties()
        {
            RemoveGrids();
            if (selectedObject == null)
            {
                return;
            }

            // Base classes first, each in declaration order.
            var types = new List<Type>();
            for (var type = selectedObject.GetType(); type != null; type = type.BaseType)
            {
                types.Insert(0, type);
            }

            gridPanel.SuspendLayout();
            foreach (var type in types)
            {
                var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                Array.Sort(properties, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                foreach (var propertyInfo in properties)
                {
                    if (propertyInfo.PropertyType != typeof(PropertyDataStruct) || propertyInfo.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }

                    var property = (PropertyDataStruct)propertyInfo.GetValue(selectedObject, null);
                    if (property != null && property.propertyVisible)
                    {
                        var grid = CreateGrid(property);
                        myGrids.Add(grid);
                        gridPanel.Controls.Add(grid);
                        // Docked to the top: the control at the back docks first.
                        grid.BringToFront();
                    }
                }
            }

            gridPanel.ResumeLayout();
        }

        private DataGridView CreateGrid(PropertyDataStruct property)
        {
            var grid = new PropertyGrid
            {
                Dock = DockStyle.Top,
                Tag = property,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeColumns = false,
                AllowUserToResizeRows = false,
                ColumnHeadersVisible = false,
                RowHeadersVisible = false,
                ScrollBars = ScrollBars.None,
                BorderStyle = BorderStyle.None,
                BackgroundColor = SystemColors.Window,
                EditMode = DataGridViewEditMode.EditOnEnter,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                ReadOnly = property.propertyReadOnly,
            };
            grid.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            grid.DefaultCellStyle.SelectionForeColor = SystemColors.WindowText;

            grid.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, FillWeight = 45 });
            grid.Columns.Add(new DataGridViewColumn(new DataGridViewComboEditBoxCell { myGrids = myGrids }) { FillWeight = 20 });
            grid.Columns.Add(new DataGridViewColumn(new DataGridViewComboEditBoxCell { myGrids = myGrids }) { FillWeight = 35 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Visible = false });

            filling = true;
            grid.Rows.Add();
            var row = grid.Rows[0];
            row.Cells[NameColumn].Value = property.propertyName;

            if (property.typeValuesSource != null && property.typeValuesSource.Count > 0)
            {
                ((DataGridViewComboEditBoxCell)row.Cells[UnitColumn]).SetItems(property.typeValuesSource);
            }
            else
            {
                row.Cells[UnitColumn] = new DataGridViewTextBoxCell();
                row.Cells[UnitColumn].ReadOnly = true;
            }

            row.Cells[UnitColumn].Value = property.propertyUnit;

            if (property.typeNamesSource != null)
            {
                ((DataGridViewComboEditBoxCell)row.Cells[ValueColumn]).SetItems(property.typeNamesSource);
            }
            else
            {
                row.Cells[ValueColumn] = new DataGridViewTextBoxCell { ValueType = typeof(string) };
            }

            row.Cells[ValueColumn].Value = property.propertyValue;
            row.Cells[StoredValueColumn].Value = property.propertyValue;
            filling = false;

            grid.Height = row.Height + 1;
            var button = property.propertyButton;
            if (button != null)
            {
                // At the right end of the value cell.
                button.Size = new Size(row.Height, row.Height);
                button.Location = new Point(grid.ClientSize.Width - button.Width, 0);
                grid.Controls.Add(button);
                grid.SizeChanged += (sender, e) => button.Left = grid.ClientSize.Width - button.Width;
            }

            grid.CellValidating += Grid_CellValidating;
            grid.CellValidated += Grid_CellValidated;
            grid.CellValueChanged += Grid_CellValueChanged;
            grid.CellEndEdit += Grid_CellEndEdit;
            grid.EditingControlShowing += Grid_EditingControlShowing;
            grid.Leave += Grid_Leave;
            return grid;
        }

        private void RemoveGrids()
        {
            var grids = myGrids.ToArray();
            myGrids.Clear();
            foreach (var grid in grids)
            {
                // The button belongs to the unit data and is shown again with its next grid.
                var button = ((PropertyDataStruct)grid.Tag).propertyButton;
                if (button != null && button.Parent == grid)
                {
                    grid.Controls.Remove(button);
                }

                gridPanel.Controls.Remove(grid);
            }

            // A grid may be removed by a handler of its own events (a button's click), so it is
            // disposed afterwards.
            if (grids.Length > 0 && IsHandleCreated)
            {
                BeginInvoke(new Action(() => Array.ForEach(grids, grid => grid.Dispose())));
            }
            else
            {
                Array.ForEach(grids, grid => grid.Dispose());
            }
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // A handler that ends the edit makes the grid validate again: that is not passed on,
            // nor is anything from a grid no longer shown.
            var grid = (PropertyGrid)sender;
            if (handlerGrid != null || !myGrids.Contains(grid))
            {
                return;
            }

            // An edit committed inside the grid is validated with the grid focused, so that a
            // handler that refuses the value can tell it from focus leaving the grid.
            if (!grid.Leaving && grid.CurrentCell is DataGridViewTextBoxCell
                && grid.EditingControl != null && grid.EditingControl.ContainsFocus)
            {
                grid.Focus();
            }

            handlerValueGrid = null;
            handlerGrid = grid;
            try
            {
                validatingHandlers?.Invoke(grid, new ProteusDataGridViewCellValidatingEventArgs(e, this));
            }
            finally
            {
                handlerGrid = null;
            }
        }

        private void Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (handlerGrid != null || !myGrids.Contains(grid))
            {
                return;
            }

            handlerGrid = grid;
            try
            {
                validatedHandlers?.Invoke(grid, new ProteusDataGridViewCellValidatedEventArgs(e, this));
            }
            finally
            {
                handlerGrid = null;
            }
        }

        /// <summary>
        /// Puts back the value the handlers wrote into the edited cell where the grid committed
        /// the typed text over it.
        /// </summary>
        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (handlerGrid != null || handlerValueGrid != sender)
            {
                return;
            }

            var cell = handlerValueGrid.Rows[0].Cells[ValueColumn];
            handlerValueGrid = null;
            if (!Equals(cell.Value, handlerValue))
            {
                cell.Value = handlerValue;
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex != 0 || (e.ColumnIndex != ValueColumn && e.ColumnIndex != UnitColumn))
            {
                return;
            }

            var grid = (DataGridView)sender;
            if (!myGrids.Contains(grid))
            {
                return;
            }

            var property = (PropertyDataStruct)grid.Tag;
            var cellValue = grid.Rows[0].Cells[e.ColumnIndex].Value;
            var text = Convert.ToString(cellValue);
            bool changed;
            if (e.ColumnIndex == ValueColumn)
            {
                changed = property.propertyValue != text;
                property.propertyValue = text;
                if (grid == handlerGrid && grid.CurrentCell != null && grid.CurrentCell.ColumnIndex == ValueColumn)
                {
                    handlerValueGrid = grid;
                    handlerValue = cellValue;
                }
            }
            else
            {
                changed = property.propertyUnit != text;
                property.propertyUnit = text;
            }

            grid.Rows[0].Cells[StoredValueColumn].Value = property.propertyValue;
            if (changed)
            {
                cellValueChangedHandlers?.Invoke(grid, e);
                setDocModified?.Invoke(true);
            }
        }

        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var combo = e.Control as DataGridViewComboBoxEditingControl;
            if (combo != null)
            {
                combo.SelectedIndexChanged -= Combo_SelectedIndexChanged;
                combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
            }
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = (DataGridViewComboBoxEditingControl)sender;
            var grid = combo.EditingControlDataGridView;
            if (grid == null || !myGrids.Contains(grid) || grid.CurrentCell == null || !grid.IsCurrentCellInEditMode
                || Equals(combo.EditingControlFormattedValue, grid.CurrentCell.FormattedValue))
            {
                return;
            }

            if (grid.CurrentCell.ColumnIndex == UnitColumn)
            {
                unitSelectedIndexChangedHandlers?.Invoke(combo, e);
            }
            else if (grid.CurrentCell.ColumnIndex == ValueColumn)
            {
                propertySelectedIndexChangedHandlers?.Invoke(combo, e);
            }

            // A choice takes effect at once: the unit and the value converted to it belong together.
            grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void Grid_Leave(object sender, EventArgs e)
        {
            valueLeaveHandlers?.Invoke(sender, new ProteusDataGridViewLeaveEventArgs(this));
        }

        /// <summary>
        /// The grid of one property; Leaving tells whether an edit is ended because the focus
        /// leaves the grid.
        /// </summary>
        private class PropertyGrid : DataGridView
        {
            public bool Leaving { get; private set; }

            protected override void OnLeave(EventArgs e)
            {
                Leaving = true;
                try
                {
                    base.OnLeave(e);
                }
                finally
                {
                    Leaving = false;
                }
            }
        }
    }
}

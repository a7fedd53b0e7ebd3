using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoVo.subgraphing
{
    /// <summary>
    /// A combo-box cell of the property browser (a unit or a selection list). The cell holds the
    /// key of the chosen item (a unit name, an enum name or number) and shows its text (the unit
    /// name, the enum description); myGrids gives a unit data's handler the other property grids.
    /// </summary>
    public class DataGridViewComboEditBoxCell : DataGridViewComboBoxCell
    {
        /// <summary>Item keys to the texts shown in the combo.</summary>
        private Dictionary<string, string> itemTexts;

        /// <summary>The property grids of the browser that shows this cell.</summary>
        public List<DataGridView> myGrids { get; set; }

        public override Type EditType
        {
            get { return typeof(DataGridViewComboEditBoxEditingControl); }
        }

        /// <summary>
        /// Fills the combo with the texts of the given items (key to text).
        /// </summary>
        internal void SetItems(Dictionary<string, string> items)
        {
            itemTexts = items;
            Items.Clear();
            foreach (var text in items.Values)
            {
                Items.Add(text);
            }
        }

        public override object Clone()
        {
            var cell = (DataGridViewComboEditBoxCell)base.Clone();
            cell.myGrids = myGrids;
            if (itemTexts != null)
            {
                cell.SetItems(itemTexts);
            }

            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            var key = Convert.ToString(value);
            string text;
            if (itemTexts != null && itemTexts.TryGetValue(key, out text))
            {
                return text;
            }

            return key;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var text = Convert.ToString(formattedValue);
            if (itemTexts != null)
            {
                foreach (var item in itemTexts)
                {
                    if (item.Value == text)
                    {
                        return item.Key;
                    }
                }
            }

            return text;
        }
    }

    /// <summary>
    /// The editing control of DataGridViewComboEditBoxCell. Its formatted value is the text of the
    /// item selected now, and setting it selects the item with that text, so that a handler of
    /// the browser's SelectedIndexChanged events reads the new choice and can put the old one back.
    /// </summary>
    internal class DataGridViewComboEditBoxEditingControl : DataGridViewComboBoxEditingControl
    {
        public override object EditingControlFormattedValue
        {
            get { return Text; }
            set { SelectedIndex = Items.IndexOf(Convert.ToString(value)); }
        }
    }
}

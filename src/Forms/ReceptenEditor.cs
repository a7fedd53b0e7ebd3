using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.BaseModel;
using TorvoVo.DataModel;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Common part of the two reactor recipe editors. Each recipe row names its substance
    /// register in StofNo; the registers are the unit's StofRegisters, edited from the recipe row
    /// with the reactor's substance editor. On accept every recipe has a register and registers no
    /// recipe uses any more are dropped; on cancel the registers made in this session are dropped.
    /// </summary>
    public abstract class ReceptenEditor : StoffenEditor, IReceptenEditor
    {
        private const string VullingsgraadColumn = "col04";

        private List<KeyValuePair<string, DataTable>> stofRegisters = new List<KeyValuePair<string, DataTable>>();
        private readonly List<string> addedRegisters = new List<string>();
        private DataGridViewButtonColumn stoffenColumn;

        protected ReceptenEditor(string keyOfLimitRange)
            : base(keyOfLimitRange)
        {
            // col01 holds the recipe's name, typed by the user, instead of a substance.
            dataGridView1.Columns.RemoveAt(1);
            dataGridView1.Columns.Insert(1, new DataGridViewTextBoxColumn
            {
                DataPropertyName = "col01",
                HeaderText = "Recept",
                FillWeight = 144.1212F,
            });
            Columns[1].Caption = "Recept";
            Columns[1].ErrorMessage = "Eigenschap: Recept\r\nheeft geen correcte waarde: Niet ingevuld.";

            this.Text = "Recepten";
            dataGridView1.CellContentClick += DataGridView1_CellContentClick;
            FormClosing += ReceptenEditor_FormClosing;
        }

        /// <summary>
        /// The substance editor of the reactor, used for the recipes' registers.
        /// </summary>
        protected abstract StoffenEditor CreateStoffenEditor();

        /// <summary>
        /// Adds the StofNo column and the button that opens a recipe's substances; called after
        /// the recipe's own columns.
        /// </summary>
        protected void AddStoffenColumn()
        {
            Columns.Add(new StoffenColumn
            {
                ColumnName = "StofNo",
                ColumnType = typeof(string),
            });
            stoffenColumn = new DataGridViewButtonColumn
            {
                HeaderText = "Stoffen",
                Text = "...",
                UseColumnTextForButtonValue = true,
            };
            dataGridView1.Columns.Add(stoffenColumn);
        }

        public void SetStofenRegisters(List<KeyValuePair<string, DataTable>> stofRegisters)
        {
            this.stofRegisters = stofRegisters;
        }

        private void DataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 1 || dataGridView1.Columns[e.ColumnIndex] != stoffenColumn || !dataGridView1.EndEdit())
            {
                return;
            }

            DataRow recipe = ((DataRowView)dataGridView1.Rows[e.RowIndex].DataBoundItem).Row;
            DataTable register = GetRegister(recipe);
            using (StoffenEditor editor = CreateStoffenEditor())
            {
                editor.Volume = this.Volume;
                editor.VergundeVullingsgraad = GetVullingsgraadPercent(recipe);
                editor.SetTitle("Stoffen " + recipe["col01"]);
                editor.SetDefaultValue(register);
                editor.BindDataSource(register);
                editor.ShowEditor();
            }
        }

        /// <summary>
        /// The recipe's degree of filling in percent, converted from the unit shown.
        /// </summary>
        private double GetVullingsgraadPercent(DataRow recipe)
        {
            if (recipe[VullingsgraadColumn] == DBNull.Value)
            {
                return 0;
            }

            int columnIndex = dataGridView1.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == VullingsgraadColumn).Index;
            StoffenComboBox unitComboBox = ComboBoxes.FirstOrDefault(c => c.ColumnIndex == columnIndex);
            string unitName = unitComboBox == null ? string.Empty : unitComboBox.Text;
            return UnitHelper.GetToStandardValue(Convert.ToDouble(recipe[VullingsgraadColumn]), unitName) * 100;
        }

        /// <summary>
        /// The register named by the recipe's StofNo. A recipe without one gets an empty register
        /// no recipe uses yet (the one a new unit is made with) or else a new register.
        /// </summary>
        private DataTable GetRegister(DataRow recipe)
        {
            string stofNo = recipe["StofNo"].ToString();
            KeyValuePair<string, DataTable> register = stofRegisters.FirstOrDefault(kv => kv.Key == stofNo);
            if (stofNo.Length > 0 && register.Value != null)
            {
                return register.Value;
            }

            register = stofRegisters.FirstOrDefault(kv => kv.Value.Rows.Count <= 1 && !IsUsed(kv.Key));
            if (register.Value == null)
            {
                int number = 0;
                string key = (stofRegisters.Select(kv => int.TryParse(kv.Key, out number) ? number : 0).DefaultIfEmpty(0).Max() + 1).ToString();
                using (StoffenEditor editor = CreateStoffenEditor())
                {
                    register = new KeyValuePair<string, DataTable>(key, editor.CreateDataSource());
                }
                stofRegisters.Add(register);
                addedRegisters.Add(key);
            }

            recipe["StofNo"] = register.Key;
            return register.Value;
        }

        private bool IsUsed(string stofNo)
        {
            for (int i = 1; i < DataSource.Rows.Count; i++)
            {
                DataRow row = DataSource.Rows[i];
                if (row.RowState != DataRowState.Deleted && row["StofNo"].ToString() == stofNo)
                {
                    return true;
                }
            }
            return false;
        }

        private void ReceptenEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DataSource == null)
            {
                return;
            }

            if (this.DialogResult == DialogResult.OK)
            {
                for (int i = 1; i < DataSource.Rows.Count; i++)
                {
                    if (DataSource.Rows[i].RowState != DataRowState.Deleted)
                    {
                        GetRegister(DataSource.Rows[i]);
                    }
                }
                DataSource.AcceptChanges();
                stofRegisters.RemoveAll(kv => !IsUsed(kv.Key));
            }
            else
            {
                stofRegisters.RemoveAll(kv => addedRegisters.Contains(kv.Key));
            }
        }
    }
}

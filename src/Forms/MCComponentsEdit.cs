/*
 * Edits one substance row of a components DataTable. The constructor adds one table row per
 * numeric property, with a unit drop-down where the row has a unit column, plus two choice lists;
 * ShowValues then fills them from the row, or leaves them empty for a new substance. Any user edit
 * enables the accept/cancel strip. Accept runs AcceptChanges, which checks every value before
 * writing any into the row (adding the row when there was none), and then UpdateRelatedMixture
 * recalculates the mixtures that contain the substance. Cancel reloads the row. The loading flag
 * keeps filling by code from counting as an edit or converting a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Resources;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Edits one substance, a row of ManageComponents' components table. The type is "add" (no
    /// row yet), "edit" or "view" (read-only). Every value is kept in the unit named in its
    /// GuiUnit column. _EditStrip is enabled while there are changes not yet accepted.
    /// </summary>
    public partial class MCComponentsEdit : Form
    {
        /// <summary>
        /// One number of the substance: its column, the column holding its unit (or null), the
        /// label and the unit type used when the table names no unit for it.
        /// </summary>
        private sealed class Field
        {
            public string Column;
            public string UnitColumn;
            public string Caption;
            public string UnitType;
            /// <summary>
            /// UnitBox is null exactly when UnitColumn is null.
            /// </summary>
            public TextBox ValueBox;
            public ComboBox UnitBox;
            /// <summary>
            /// The unit the text in ValueBox is currently expressed in; a new unit selection
            /// converts from it.
            /// </summary>
            public string ShownUnit;
        }

        /// <summary>
        /// Components table: checked for duplicate names, used for new IDs and default units, and
        /// receives new rows.
        /// </summary>
        private readonly DataTable _Dt;
        /// <summary>
        /// Composition rows linking a mixture's ComponentID to a MixComponentID with its
        /// MassaFractie; when null, no mixture is recalculated.
        /// </summary>
        private readonly DataTable _DtMix;
        /// <summary>
        /// Null while a new substance has not yet been accepted.
        /// </summary>
        private DataRow _Dr;
        /// <summary>
        /// Changes from "add" to "edit" after the first successful accept.
        /// </summary>
        private string _Type;
        private readonly List<Field> fields = new List<Field>();
        private readonly ComboBox cbVlampunt = new ComboBox();
        private readonly ComboBox cbZbFlag = new ComboBox();
        /// <summary>
        /// True while ShowValues fills the controls.
        /// </summary>
        private bool loading;
        private Form mdiParent;

        public MCComponentsEdit(DataTable dt, DataTable dtMix, DataRow dr, string type)
        {
            InitializeComponent();
            _Dt = dt;
            _DtMix = dtMix;
            _Dr = dr;
            _Type = type;

            // Rows are appended after the designer's name and Bron rows in this order, so the
            // first field gets table row 2.
            AddField("LC50Vis", "LC50VisGuiUnit", "LC50 vis", "Concentration");
            AddField("BlootstellingsduurLC50Vis", "ExposureLC50FishGuiUnit", "Blootstellingsduur LC50 vis", "Time");
            AddField("EC50Daphnia", "EC50DaphniaGuiUnit", "EC50 daphnia", "Concentration");
            AddField("IC50Algae", "IC50AlgaeGuiUnit", "IC50 algen", "Concentration");
            AddField("IC50Bacterie", "IC50BacterieGuiUnit", "IC50 bacteriën", "Concentration");
            AddField("BZV", null, "BZV", null);
            AddField("DampDruk", "DampDrukGuiUnit", "Dampdruk", "Pressure");
            AddField("Dichtheid", "DichtheidGuiUnit", "Dichtheid", "Concentration");
            AddField("MolecuulMassa", "MolMassaGuiUnit", "Molecuulmassa", "MolMass");
            AddField("Oplosbaarheid", "OplosbaarheidGuiUnit", "Oplosbaarheid", "Concentration");
            // Keys are the enum names; only Knietingevuld is displayed differently, and it is
            // stored as DBNull.
            AddChoice("Vlampunt", cbVlampunt, Enum.GetNames(typeof(TVlamPunt)).Select(n => new KeyValuePair<object, string>(n, n == TVlamPunt.Knietingevuld.ToString() ? "Niet ingevuld" : n)));
            AddChoice("Zuur/base", cbZbFlag, PhConstant.GetZbFlagOptions().Select(kv => new KeyValuePair<object, string>(kv.Key, kv.Value)));
            AddField("ZbNumber", null, "Zuur/base getal", null);
            AddField("ZbConcentration", null, "Zuur/base concentratie", null);
            AddField("ZbChgIC50", null, "pH-verschil IC50", null);
            AddField("ZbChgEC50", null, "pH-verschil EC50", null);

            // The value boxes' handlers are already attached at this point; only the loading flag
            // keeps this first fill from enabling the strip.
            ShowValues();

            // Only "view" makes the editor read-only; "add" and "edit" can both be changed.
            bool readOnly = _Type == "view";
            _TbName.ReadOnly = readOnly;
            foreach (Field field in fields)
            {
                field.ValueBox.ReadOnly = readOnly;
                if (field.UnitBox != null)
                {
                    field.UnitBox.Enabled = !readOnly;
                }
            }
            cbVlampunt.Enabled = !readOnly;
            cbZbFlag.Enabled = !readOnly;

            _TbName.TextChanged += Value_Changed;
            cbVlampunt.SelectedIndexChanged += Value_Changed;
            // The acid/base choice has its own handler, which may fill the pH differences and then
            // counts as an edit.
            cbZbFlag.SelectedIndexChanged += ZbFlag_SelectedIndexChanged;
        }

        /// <summary>
        /// The managing form this editor is shown in. ManageComponents sets it and then puts the
        /// editor into one of its panels; Mono refuses a form with a real MDI parent in another
        /// control, so the form only becomes a child control here.
        /// </summary>
        public new Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                mdiParent = value;
                // With TopLevel false the form can be added to another control; the base MdiParent
                // is left unset.
                TopLevel = false;
            }
        }

        /// <summary>
        /// Writes the shown values into the row; a new substance is added to the table as a user
        /// substance. Throws when the name is empty or taken or a value is not a number.
        /// </summary>
        public void AcceptChanges()
        {
            // The trimmed name is both checked and stored.
            string name = _TbName.Text.Trim();
            if (name.Length == 0)
            {
                throw new InvalidOperationException("Eigenschap: Naam\r\nheeft geen correcte waarde: Niet ingevuld.");
            }
            // An existing row keeping its own name skips the check, so it does not collide with
            // itself; a new substance is always checked.
            if ((_Dr == null || name != _Dr["Name"].ToString()) && ManageComponentHelper.CheckDuplicateName(name, _Dt))
            {
                throw new InvalidOperationException(string.Format(ManageComponentsCode.ErrorDuplicateName, name));
            }

            // Everything is read before the row is touched, so a wrong value changes nothing.
            var values = new Dictionary<string, object>();
            foreach (Field field in fields)
            {
                // Empty text is stored as DBNull; other text must parse with double.TryParse in
                // the current culture.
                string text = field.ValueBox.Text.Trim();
                double number;
                if (text.Length == 0)
                {
                    values[field.Column] = DBNull.Value;
                }
                else if (double.TryParse(text, out number))
                {
                    values[field.Column] = number;
                }
                else
                {
                    throw new InvalidOperationException(field.Caption + ": " + GeneralForm.MSG_InvalidInput);
                }

                if (field.UnitColumn != null)
                {
                    // The unit is stored even when the value is empty, and is stored as DBNull
                    // when no unit is selected.
                    values[field.UnitColumn] = (object)(field.UnitBox.SelectedItem as string) ?? DBNull.Value;
                }
            }
            string vlampunt = cbVlampunt.SelectedValue as string;
            // No selection and Knietingevuld are both stored as DBNull, which ShowValues maps back
            // to Knietingevuld.
            values["Vlampunt"] = vlampunt == null || vlampunt == TVlamPunt.Knietingevuld.ToString() ? (object)DBNull.Value : vlampunt;
            // With no selection, the acid/base flag falls back to ZB_FLAG_NONE.
            values["ZbFlag"] = cbZbFlag.SelectedValue ?? PhConstant.ZB_FLAG_NONE;

            bool isNew = _Dr == null;
            if (isNew)
            {
                // A new row gets its ID from the helper and is marked as a non-mixture user
                // substance; isMixtureText is only set when the table has that column.
                _Dr = _Dt.NewRow();
                _Dr["ComponentID"] = ManageComponentHelper.GetMaxComponentId(_Dt);
                _Dr["isMixture"] = 0;
                _Dr["Bron"] = "Gebruiker";
                if (_Dt.Columns.Contains("isMixtureText"))
                {
                    _Dr["isMixtureText"] = "Nee";
                }
            }
            else if (_Dr["Bron"].ToString() == "Systeem")
            {
                // A system substance changed by the user.
                _Dr["Bron"] = "G/S";
            }

            // The name is written only after every check above has passed.
            _Dr["Name"] = name;
            foreach (KeyValuePair<string, object> value in values)
            {
                _Dr[value.Key] = value.Value;
            }

            if (isNew)
            {
                // The row joins the table only once it is complete; from then on, later accepts
                // edit it and the duplicate check compares against its name.
                _Dt.Rows.Add(_Dr);
                _Type = "edit";
            }
            // Reloads the row, which shows each number as stored, resets ShownUnit and disables
            // the strip.
            ShowValues();
        }

        /// <summary>
        /// Recalculates the mixtures (rows of dt) that contain this substance, with the
        /// compositions of the mixture table it was given (the manager's _DtMix).
        /// </summary>
        public void UpdateRelatedMixture(DataTable dt)
        {
            // Nothing is recalculated for an unsaved or deleted row, or when there is no
            // composition table.
            if (_Dr == null || _Dr.RowState == DataRowState.Deleted || _DtMix == null)
            {
                return;
            }

            // Composition rows that use this substance name the mixtures to update; Distinct
            // recalculates a mixture only once even when the substance appears in it more than
            // once.
            var mixtureIds = _DtMix.Select(string.Format("MixComponentID = {0}", _Dr["ComponentID"]))
                .Select(r => r["ComponentID"]).Distinct().ToList();
            foreach (object mixtureId in mixtureIds)
            {
                // A mixture missing from dt is skipped.
                DataRow mixture = dt.Select(string.Format("ComponentID = {0}", mixtureId)).FirstOrDefault();
                if (mixture == null)
                {
                    continue;
                }

                // All parts of the mixture, with their mass fractions, are recalculated against dt
                // and written into the mixture's row.
                var parts = _DtMix.Select(string.Format("ComponentID = {0}", mixtureId))
                    .Select(r => new KeyValuePair<int, double>(Convert.ToInt32(r["MixComponentID"]), Convert.ToDouble(r["MassaFractie"])));
                MCMixtureEdit.WriteMixture(MCMixtureEdit.Calculate(dt, parts), mixture);
            }
        }

        /// <summary>
        /// The substance of a components row as the entity the mixture calculation takes.
        /// </summary>
        internal static Components ToComponents(DataRow row)
        {
            // DBNull text columns become null and a DBNull ZbFlag becomes ZB_FLAG_NONE, so the
            // entity carries no DBNull values.
            return new Components
            {
                ComponentID = Convert.ToInt32(row["ComponentID"]),
                Name = row["Name"] as string,
                Vlampunt = row["Vlampunt"] as string,
                ZbFlag = row["ZbFlag"] == DBNull.Value ? PhConstant.ZB_FLAG_NONE : Convert.ToInt32(row["ZbFlag"]),
                LC50Vis = GetNumber(row, "LC50Vis"),
                BlootstellingsduurLC50Vis = GetNumber(row, "BlootstellingsduurLC50Vis"),
                EC50Daphnia = GetNumber(row, "EC50Daphnia"),
                IC50Algae = GetNumber(row, "IC50Algae"),
                IC50Bacterie = GetNumber(row, "IC50Bacterie"),
                BZV = GetNumber(row, "BZV"),
                DampDruk = GetNumber(row, "DampDruk"),
                Dichtheid = GetNumber(row, "Dichtheid"),
                MolecuulMassa = GetNumber(row, "MolecuulMassa"),
                Oplosbaarheid = GetNumber(row, "Oplosbaarheid"),
                ZbNumber = GetNumber(row, "ZbNumber"),
                ZbConcentration = GetNumber(row, "ZbConcentration"),
                ZbChgIC50 = GetNumber(row, "ZbChgIC50"),
                ZbChgEC50 = GetNumber(row, "ZbChgEC50"),
                LC50VisGuiUnit = row["LC50VisGuiUnit"] as string,
                ExposureLC50FishGuiUnit = row["ExposureLC50FishGuiUnit"] as string,
                EC50DaphniaGuiUnit = row["EC50DaphniaGuiUnit"] as string,
                IC50AlgaeGuiUnit = row["IC50AlgaeGuiUnit"] as string,
                IC50BacterieGuiUnit = row["IC50BacterieGuiUnit"] as string,
                DampDrukGuiUnit = row["DampDrukGuiUnit"] as string,
                DichtheidGuiUnit = row["DichtheidGuiUnit"] as string,
                MolMassaGuiUnit = row["MolMassaGuiUnit"] as string,
                OplosbaarheidGuiUnit = row["OplosbaarheidGuiUnit"] as string,
            };
        }

        private static double? GetNumber(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? (double?)null : Convert.ToDouble(row[column]);
        }

        private void AddField(string column, string unitColumn, string caption, string unitType)
        {
            var field = new Field
            {
                Column = column,
                UnitColumn = unitColumn,
                Caption = caption,
                UnitType = unitType,
                ValueBox = new TextBox { Dock = DockStyle.Fill },
            };
            // The row index returned lets the unit box share the row, in the third column.
            int row = AddTableRow(caption, field.ValueBox);
            if (unitColumn != null)
            {
                // DropDownList limits the choice to the listed units.
                field.UnitBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
                propertyTable.Controls.Add(field.UnitBox, 2, row);
                // The lambda captures this field, so one handler method serves every unit box.
                field.UnitBox.SelectedIndexChanged += (sender, e) => UnitBox_SelectedIndexChanged(field);
            }
            field.ValueBox.TextChanged += Value_Changed;
            fields.Add(field);
        }

        private void AddChoice(string caption, ComboBox comboBox, IEnumerable<KeyValuePair<object, string>> items)
        {
            comboBox.Dock = DockStyle.Fill;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AddTableRow(caption, comboBox);
            // Items are key/value pairs, so SelectedValue yields the key and the list shows the
            // value.
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            comboBox.DataSource = items.ToList();
        }

        private int AddTableRow(string caption, Control control)
        {
            // Takes the current count as the new row's index and then raises it; for example, a
            // RowCount of 2 gives row 2 and leaves a count of 3.
            int row = propertyTable.RowCount++;
            propertyTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            propertyTable.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            propertyTable.Controls.Add(control, 1, row);
            return row;
        }

        /// <summary>
        /// Shows the row's values (empty fields for a new substance); the units offered are those
        /// of the unit type of the stored unit.
        /// </summary>
        private void ShowValues()
        {
            // Suppresses edit tracking and unit conversion while the controls are filled.
            loading = true;
            _TbName.Text = _Dr == null ? string.Empty : _Dr["Name"].ToString();
            tbBron.Text = _Dr == null ? "Gebruiker" : _Dr["Bron"].ToString();
            List<MeasurementUnit> allUnits = DataProvider.MeasurementUnits.ToList();
            foreach (Field field in fields)
            {
                // Numbers are shown with ToString in the current culture, which matches the
                // parsing in AcceptChanges.
                field.ValueBox.Text = _Dr == null || _Dr[field.Column] == DBNull.Value ? string.Empty : Convert.ToDouble(_Dr[field.Column]).ToString();
                if (field.UnitBox != null)
                {
                    // The units offered are those of the stored unit's type. Without a stored
                    // unit the unit the other substances use is taken, else the standard unit of
                    // the field's own type.
                    string storedUnit = _Dr == null ? null : _Dr[field.UnitColumn] as string;
                    // A unit column that is empty in every remaining row leaves sampleUnit null.
                    string sampleUnit = !string.IsNullOrEmpty(storedUnit) ? storedUnit : _Dt.AsEnumerable()
                        .Where(r => r.RowState != DataRowState.Deleted)
                        .Select(r => r[field.UnitColumn] as string).FirstOrDefault(u => !string.IsNullOrEmpty(u));
                    // The unit type comes from the sample's measurement unit when one is found,
                    // and from the field's own UnitType otherwise.
                    MeasurementUnit sample = string.IsNullOrEmpty(sampleUnit) ? null : ManageComponentHelper.GetMeasurementUnit(sampleUnit, allUnits);
                    string unitType = sample == null ? field.UnitType : sample.UnitType;
                    List<MeasurementUnit> units = allUnits.Where(u => u.UnitType == unitType).ToList();
                    if (string.IsNullOrEmpty(storedUnit))
                    {
                        // For a field with no unit anywhere, the unit of its type whose ToSIUnit
                        // is 1 is taken, or else the first unit of that type.
                        MeasurementUnit standard = sample ?? units.FirstOrDefault(u => u.ToSIUnit == 1) ?? units.FirstOrDefault();
                        storedUnit = standard == null ? null : standard.Unit;
                    }
                    field.UnitBox.DataSource = units.Select(u => u.Unit).ToList();
                    field.UnitBox.SelectedItem = storedUnit;
                    // Taken from the selection actually made, not from storedUnit.
                    field.ShownUnit = field.UnitBox.SelectedItem as string;
                }
            }

            string vlampunt = _Dr == null ? null : _Dr["Vlampunt"] as string;
            // An empty flash point is shown as Knietingevuld.
            cbVlampunt.SelectedValue = string.IsNullOrEmpty(vlampunt) ? TVlamPunt.Knietingevuld.ToString() : vlampunt;
            cbZbFlag.SelectedValue = _Dr == null || _Dr["ZbFlag"] == DBNull.Value ? PhConstant.ZB_FLAG_NONE : Convert.ToInt32(_Dr["ZbFlag"]);
            // The shown values now match the row, so there is nothing to accept.
            _EditStrip.Enabled = false;
            loading = false;
        }

        /// <summary>
        /// A new unit converts the value, so it keeps its meaning.
        /// </summary>
        private void UnitBox_SelectedIndexChanged(Field field)
        {
            string newUnit = field.UnitBox.SelectedItem as string;
            double value;
            // Converts only on a user change, with both units known and a parsable value; for
            // example, 2 in the old unit becomes ConvertUnit(2, old, new).
            if (!loading && field.ShownUnit != null && newUnit != null && double.TryParse(field.ValueBox.Text, out value))
            {
                field.ValueBox.Text = UnitHelper.ConvertUnit(value, field.ShownUnit, newUnit).ToString();
            }
            // Updated even when nothing was converted, so the next change converts from the unit
            // now shown.
            field.ShownUnit = newUnit;
            // A unit change counts as an edit.
            Value_Changed(field.UnitBox, EventArgs.Empty);
        }

        /// <summary>
        /// Choosing acid or base fills the empty pH differences with the standard ones.
        /// </summary>
        private void ZbFlag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only on a user change that yields an int key.
            if (!loading && cbZbFlag.SelectedValue is int)
            {
                int flag = (int)cbZbFlag.SelectedValue;
                Field ic50 = fields.First(f => f.Column == "ZbChgIC50");
                Field ec50 = fields.First(f => f.Column == "ZbChgEC50");
                // For acid or base, only empty pH differences are filled, so values the user typed
                // are kept; the constants used depend on the flag.
                if (flag == PhConstant.ZB_FLAG_ZUUR || flag == PhConstant.ZB_FLAG_BASE)
                {
                    if (ic50.ValueBox.Text.Trim().Length == 0)
                    {
                        ic50.ValueBox.Text = (flag == PhConstant.ZB_FLAG_ZUUR ? PhConstant.ZuurPhIC50 : PhConstant.BasePhIC50).ToString();
                    }
                    if (ec50.ValueBox.Text.Trim().Length == 0)
                    {
                        ec50.ValueBox.Text = (flag == PhConstant.ZB_FLAG_ZUUR ? PhConstant.ZuurPhEC50 : PhConstant.BasePhEC50).ToString();
                    }
                }
            }
            // Any change of the flag counts as an edit.
            Value_Changed(sender, e);
        }

        private void Value_Changed(object sender, EventArgs e)
        {
            // Never enables the strip in view mode or while loading.
            if (!loading && _Type != "view")
            {
                _EditStrip.Enabled = true;
            }
        }

        private void BtnAccept_Click(object sender, EventArgs e)
        {
            // A failed check leaves the row unchanged, keeps the strip enabled and skips the
            // mixture update; its message is shown in an error dialog.
            try
            {
                AcceptChanges();
                UpdateRelatedMixture(_Dt);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex.Message);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Discards the edits by reloading the row, or emptying the fields for a new substance,
            // and disables the strip.
            ShowValues();
        }
    }
}

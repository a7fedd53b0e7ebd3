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
    /// Edits one mixture: its row of the components table and its composition, the rows of the
    /// mixture table (ComponentID the mixture, MixComponentID a substance, MassaFractie its mass
    /// percentage). The mixture's properties are calculated from its substances. _EditStrip is
    /// enabled while there are changes not yet accepted.
    /// </summary>
    public partial class MCMixtureEdit : Form
    {
        /// <summary>
        /// The calculated properties shown: column, unit column and label.
        /// </summary>
        private static readonly string[][] ResultProperties =
        {
            new[] { "LC50Vis", "LC50VisGuiUnit", "LC50 vis" },
            new[] { "BlootstellingsduurLC50Vis", "ExposureLC50FishGuiUnit", "Blootstellingsduur LC50 vis" },
            new[] { "EC50Daphnia", "EC50DaphniaGuiUnit", "EC50 daphnia" },
            new[] { "IC50Algae", "IC50AlgaeGuiUnit", "IC50 algen" },
            new[] { "IC50Bacterie", "IC50BacterieGuiUnit", "IC50 bacteriën" },
            new[] { "BZV", null, "BZV" },
            new[] { "DampDruk", "DampDrukGuiUnit", "Dampdruk" },
            new[] { "Dichtheid", "DichtheidGuiUnit", "Dichtheid" },
            new[] { "MolecuulMassa", "MolMassaGuiUnit", "Molecuulmassa" },
            new[] { "Oplosbaarheid", "OplosbaarheidGuiUnit", "Oplosbaarheid" },
            new[] { "Vlampunt", null, "Vlampunt" },
            new[] { "ZbFlag", null, "Zuur/base" },
        };

        private readonly DataTable _Dt;
        private readonly DataTable _DtMix;
        private DataRow _Dr;
        private string _Type;
        private readonly DataTable parts = new DataTable();
        private bool loading;
        private Form mdiParent;

        public MCMixtureEdit(DataTable dt, DataTable dtMix, DataRow dr, string type)
        {
            InitializeComponent();
            _Dt = dt;
            _DtMix = dtMix;
            _Dr = dr;
            _Type = type;

            parts.Columns.Add("Name", typeof(string));
            parts.Columns.Add("Fractie", typeof(double));
            colStof.Items.AddRange(_Dt.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted && (r["isMixture"] == DBNull.Value || Convert.ToInt32(r["isMixture"]) == 0))
                .Select(r => r["Name"].ToString()).Where(n => n.Length > 0).OrderBy(n => n).ToArray());
            dgvParts.DataSource = parts;
            ShowValues();

            bool readOnly = _Type == "view";
            _TbName.ReadOnly = readOnly;
            dgvParts.ReadOnly = readOnly;
            partsStrip.Enabled = !readOnly;
            parts.ColumnChanged += (sender, e) => Value_Changed(sender, e);
            parts.RowDeleted += (sender, e) => Value_Changed(sender, e);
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
                TopLevel = false;
            }
        }

        /// <summary>
        /// Calculates the mixture's properties from the composition shown and shows them; with
        /// markChanged the result counts as a change to accept. Throws when the composition is
        /// not complete.
        /// </summary>
        public void CalculateMixture(bool markChanged)
        {
            Components mixture = Calculate(_Dt, GetComposition());
            DataRow shown = _Dt.NewRow();
            WriteMixture(mixture, shown);
            ShowResult(shown);
            if (markChanged)
            {
                Value_Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the name, the calculated properties and the composition into the tables; a new
        /// mixture is added as a user mixture. Throws when the name is empty or taken or the
        /// composition is not complete.
        /// </summary>
        public void AcceptChanges()
        {
            string name = _TbName.Text.Trim();
            if (name.Length == 0)
            {
                throw new InvalidOperationException("Eigenschap: Naam\r\nheeft geen correcte waarde: Niet ingevuld.");
            }
            if ((_Dr == null || name != _Dr["Name"].ToString()) && ManageComponentHelper.CheckDuplicateName(name, _Dt))
            {
                throw new InvalidOperationException(string.Format(ManageComponentsCode.ErrorDuplicateName, name));
            }

            List<KeyValuePair<int, double>> composition = GetComposition();
            Components mixture = Calculate(_Dt, composition);

            bool isNew = _Dr == null;
            if (isNew)
            {
                _Dr = _Dt.NewRow();
                _Dr["ComponentID"] = ManageComponentHelper.GetMaxComponentId(_Dt);
                _Dr["isMixture"] = 1;
                _Dr["Bron"] = "Gebruiker";
                if (_Dt.Columns.Contains("isMixtureText"))
                {
                    _Dr["isMixtureText"] = "Ja";
                }
            }
            else if (_Dr["Bron"].ToString() == "Systeem")
            {
                _Dr["Bron"] = "G/S";
            }
            _Dr["Name"] = name;
            WriteMixture(mixture, _Dr);
            if (isNew)
            {
                _Dt.Rows.Add(_Dr);
                _Type = "edit";
            }

            // The new ids are taken before the old composition is deleted, so they stay unique.
            int mixtureId = ManageComponentHelper.GetMaxMixtureId(_DtMix);
            foreach (DataRow old in _DtMix.Select(string.Format("ComponentID = {0}", _Dr["ComponentID"])))
            {
                old.Delete();
            }
            foreach (KeyValuePair<int, double> part in composition)
            {
                DataRow row = _DtMix.NewRow();
                row["MixtureID"] = mixtureId++;
                row["ComponentID"] = _Dr["ComponentID"];
                row["MixComponentID"] = part.Key;
                row["MassaFractie"] = part.Value;
                _DtMix.Rows.Add(row);
            }

            ShowValues();
        }

        /// <summary>
        /// The mixture of the given substances (ComponentID and mass percentage) of dt. Throws
        /// when it has no properties, i.e. a substance has no density.
        /// </summary>
        internal static Components Calculate(DataTable dt, IEnumerable<KeyValuePair<int, double>> composition)
        {
            var targets = new List<Components>();
            var fractions = new List<double>();
            foreach (KeyValuePair<int, double> part in composition)
            {
                DataRow row = dt.Select(string.Format("ComponentID = {0}", part.Key)).FirstOrDefault();
                targets.Add(row == null ? null : MCComponentsEdit.ToComponents(row));
                fractions.Add(part.Value / 100);
            }
            Components mixture = ManageComponentHelper.CalculateMixture(targets.ToArray(), fractions.ToArray());
            if (mixture == null)
            {
                throw new InvalidOperationException("De eigenschappen van het mengsel kunnen niet worden berekend: elke stof van het mengsel heeft een dichtheid nodig.");
            }
            return mixture;
        }

        /// <summary>
        /// Copies the calculated properties, with their units, into a row of the components
        /// table.
        /// </summary>
        internal static void WriteMixture(Components mixture, DataRow row)
        {
            row["LC50Vis"] = (object)mixture.LC50Vis ?? DBNull.Value;
            row["BlootstellingsduurLC50Vis"] = (object)mixture.BlootstellingsduurLC50Vis ?? DBNull.Value;
            row["EC50Daphnia"] = (object)mixture.EC50Daphnia ?? DBNull.Value;
            row["IC50Algae"] = (object)mixture.IC50Algae ?? DBNull.Value;
            row["IC50Bacterie"] = (object)mixture.IC50Bacterie ?? DBNull.Value;
            row["BZV"] = (object)mixture.BZV ?? DBNull.Value;
            row["DampDruk"] = (object)mixture.DampDruk ?? DBNull.Value;
            row["Dichtheid"] = (object)mixture.Dichtheid ?? DBNull.Value;
            row["MolecuulMassa"] = (object)mixture.MolecuulMassa ?? DBNull.Value;
            row["Oplosbaarheid"] = (object)mixture.Oplosbaarheid ?? DBNull.Value;
            row["Vlampunt"] = (object)mixture.Vlampunt ?? DBNull.Value;
            row["ZbFlag"] = mixture.ZbFlag;
            row["ZbNumber"] = (object)mixture.ZbNumber ?? DBNull.Value;
            row["ZbConcentration"] = (object)mixture.ZbConcentration ?? DBNull.Value;
            row["ZbChgIC50"] = (object)mixture.ZbChgIC50 ?? DBNull.Value;
            row["ZbChgEC50"] = (object)mixture.ZbChgEC50 ?? DBNull.Value;
            row["LC50VisGuiUnit"] = (object)mixture.LC50VisGuiUnit ?? DBNull.Value;
            row["ExposureLC50FishGuiUnit"] = (object)mixture.ExposureLC50FishGuiUnit ?? DBNull.Value;
            row["EC50DaphniaGuiUnit"] = (object)mixture.EC50DaphniaGuiUnit ?? DBNull.Value;
            row["IC50AlgaeGuiUnit"] = (object)mixture.IC50AlgaeGuiUnit ?? DBNull.Value;
            row["IC50BacterieGuiUnit"] = (object)mixture.IC50BacterieGuiUnit ?? DBNull.Value;
            row["DampDrukGuiUnit"] = (object)mixture.DampDrukGuiUnit ?? DBNull.Value;
            row["DichtheidGuiUnit"] = (object)mixture.DichtheidGuiUnit ?? DBNull.Value;
            row["MolMassaGuiUnit"] = (object)mixture.MolMassaGuiUnit ?? DBNull.Value;
            row["OplosbaarheidGuiUnit"] = (object)mixture.OplosbaarheidGuiUnit ?? DBNull.Value;
        }

        /// <summary>
        /// The composition shown as (ComponentID, mass percentage); every line needs a substance
        /// of its own and a positive fraction, and the fractions add up to 100%.
        /// </summary>
        private List<KeyValuePair<int, double>> GetComposition()
        {
            dgvParts.EndEdit();
            var composition = new List<KeyValuePair<int, double>>();
            double total = 0;
            foreach (DataRow part in parts.Rows)
            {
                if (part.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                string name = part["Name"] as string;
                DataRow substance = _Dt.AsEnumerable().FirstOrDefault(r => r.RowState != DataRowState.Deleted && r["Name"].ToString() == name);
                if (substance == null)
                {
                    throw new InvalidOperationException("Kies een stof op elke regel van het mengsel.");
                }
                int id = Convert.ToInt32(substance["ComponentID"]);
                if (composition.Any(p => p.Key == id))
                {
                    throw new InvalidOperationException(string.Format("De stof {0} staat meer dan eens in het mengsel.", name));
                }
                double fraction = part["Fractie"] == DBNull.Value ? 0 : (double)part["Fractie"];
                if (fraction <= 0)
                {
                    throw new InvalidOperationException(string.Format("De massafractie van {0} moet groter dan 0 zijn.", name));
                }
                total += fraction;
                composition.Add(new KeyValuePair<int, double>(id, fraction));
            }

            if (composition.Count == 0)
            {
                throw new InvalidOperationException("Een mengsel bestaat uit ten minste één stof.");
            }
            if (Math.Abs(total - 100) > 0.001)
            {
                throw new InvalidOperationException(string.Format("De massafracties van het mengsel tellen op tot {0}% in plaats van 100%.", total));
            }
            return composition;
        }

        /// <summary>
        /// Shows the stored name, composition and properties (empty for a new mixture).
        /// </summary>
        private void ShowValues()
        {
            loading = true;
            _TbName.Text = _Dr == null ? string.Empty : _Dr["Name"].ToString();
            tbBron.Text = _Dr == null ? "Gebruiker" : _Dr["Bron"].ToString();
            parts.Clear();
            if (_Dr != null)
            {
                foreach (DataRow row in _DtMix.Select(string.Format("ComponentID = {0}", _Dr["ComponentID"])))
                {
                    DataRow substance = _Dt.Select(string.Format("ComponentID = {0}", row["MixComponentID"])).FirstOrDefault();
                    parts.Rows.Add(substance == null ? null : substance["Name"], Convert.ToDouble(row["MassaFractie"]));
                }
            }
            parts.AcceptChanges();
            ShowResult(_Dr);
            _EditStrip.Enabled = false;
            loading = false;
        }

        private void ShowResult(DataRow row)
        {
            dgvResult.Rows.Clear();
            if (row == null)
            {
                return;
            }

            foreach (string[] property in ResultProperties)
            {
                object value = row[property[0]];
                string text = value is double ? ((double)value).ToString("G6") : value.ToString();
                if (property[0] == "ZbFlag" && value != DBNull.Value)
                {
                    text = PhConstant.GetZbFlagText(Convert.ToInt32(value));
                }
                dgvResult.Rows.Add(property[2], text, property[1] == null ? string.Empty : row[property[1]].ToString());
            }
        }

        private void Value_Changed(object sender, EventArgs e)
        {
            if (!loading && _Type != "view")
            {
                _EditStrip.Enabled = true;
            }
        }

        /// <summary>
        /// A mass fraction that is not a number is refused.
        /// </summary>
        private void DgvParts_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            CommonDialogs.ShowErrorDialog(GeneralForm.MSG_InvalidInput);
            e.Cancel = true;
        }

        private void BtnAddPart_Click(object sender, EventArgs e)
        {
            parts.Rows.Add(null, 0d);
        }

        private void BtnDeletePart_Click(object sender, EventArgs e)
        {
            if (dgvParts.CurrentRow != null && dgvParts.CurrentRow.DataBoundItem is DataRowView)
            {
                ((DataRowView)dgvParts.CurrentRow.DataBoundItem).Row.Delete();
            }
        }

        private void BtnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                AcceptChanges();
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex.Message);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            ShowValues();
        }
    }
}

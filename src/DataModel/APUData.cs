/*
 * Serves as the shared base for unit data objects shown in a property grid, holding each unit's
 * name, description, identifier, substance tables and unit-conversion lookups. A static
 * constructor fills the unit and enum dictionaries once per process, before any instance is used.
 * When the user edits a value cell, PropertyValueValidating routes the edit either to a duplicate
 * name check or to numeric range checking. Range checking looks up per-property limits stored in
 * SI units and rescales them to the displayed unit. Static helpers copy substance properties
 * between database component records and substance objects, and decide whether acid/base response
 * values differ from their defaults.
 */
using Northwoods.Go;
using TorvoVo.Database;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Marked serializable, so every instance field is written out with the object unless it is
    /// excluded, as the event delegate below is.
    /// </summary>
    [Serializable]
    public abstract class APUData : BaseModel.IAPUData
    {
        #region unit dictionaries

        /// <summary>
        /// Unit-name dictionaries filled once by the static constructor from UnitHelper; GetUnits
        /// uses their keys to decide which unit family a selected unit name belongs to.
        /// </summary>
        protected static readonly Dictionary<string, string> volumeUnit;
        protected static readonly Dictionary<string, string> beluchtingsVolumeUnit;
        protected static readonly Dictionary<string, string> volumeRateUnit;
        protected static readonly Dictionary<string, string> flowRateUnit;
        protected static readonly Dictionary<string, string> massFlowUnit;
        protected static readonly Dictionary<string, string> densityUnit;
        protected static readonly Dictionary<string, string> chanceUnit;
        protected static readonly Dictionary<string, string> lengthUnit;
        protected static readonly Dictionary<string, string> areaUnit;
        protected static readonly Dictionary<string, string> frequencyUnit;

        #endregion

        #region Enum dictionaries

        /// <summary>
        /// Selection lists for combo-box properties, created empty in the static constructor and
        /// then filled from enum types by initializeEnum.
        /// </summary>
        protected static readonly Dictionary<string, string> AfsluiterSelectionItems;
        protected static readonly Dictionary<string, string> BlusstofSelectionItems;
        protected static readonly Dictionary<string, string> TypeloodsSelectionItems;
        protected static readonly Dictionary<string, string> BlusinstallatieSelectionItems;
        protected static readonly Dictionary<string, string> DeurenOrRookluikenSelectionItems;
        protected static readonly Dictionary<string, string> ToezichtSelectionItems;
        protected static readonly Dictionary<string, string> TypeoverslagverbindingSelectionItems;
        protected static readonly Dictionary<string, string> TypeOpslagtankSelectionItems;
        protected static readonly Dictionary<string, string> BrandbeveiligingsSysteemSelectionItems;
        protected static readonly Dictionary<string, string> OvervulbeveiligingSelectionItems;
        protected static readonly Dictionary<string, string> ControleSelectionItems;
        protected static readonly Dictionary<string, string> FactorForChannelSelectionItems;
        protected static readonly Dictionary<string, string> FactorForRiverSelectionItems;
        protected static readonly Dictionary<string, string> PompTypeSelectionItems;
        protected static readonly Dictionary<string, string> TypeZuiveringSelectionItems;
        protected static readonly Dictionary<string, string> TypeDoorstromingSelectionItems;
        protected static readonly Dictionary<string, string> DrainageToplayerSelectionItems;
        protected static readonly Dictionary<string, string> HaveEnmuSelectionItems;
        protected static readonly Dictionary<string, string> BeluchtingsvolumeSelectionItems;

        #endregion

        /// <summary>
        /// Assigned a fresh value from the unit ID generator in the constructor, so every new
        /// instance starts with its own identifier.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Holds the editable name; GetNaam returns its propertyValue, and edits to it go through
        /// the duplicate-name check rather than the numeric check.
        /// </summary>
        public PropertyDataStruct naam { get; set; }
        public PropertyDataStruct omschrijving { get; set; }
        protected int X { get; set; }
        protected int Y { get; set; }
        protected Color LabelColor { get; set; }
        protected Color LabelFont { get; set; }
        /// <summary>
        /// Substance and recipe tables of the unit; this class only stores them.
        /// </summary>
        public DataTable StoffenSubData { get; set; }
        public DataTable ReceptenSubData { get; set; }

        /// <summary>
        /// Start as empty arrays rather than null, so code that reads them before any assignment
        /// gets zero elements.
        /// </summary>
        protected string[] ReceptenUnitsType = new string[] { };
        protected string[] StofUnitsType = new string[] { };

        /// <summary>
        /// Contains all stofregisters within unit
        /// </summary>
        public List<KeyValuePair<string, DataTable>> StofRegisters = new List<KeyValuePair<string, DataTable>>();
        /// <summary>
        /// Read from GeneralForm once per instance at construction and shown whenever an entered
        /// value cannot be parsed as a number.
        /// </summary>
        private string invalidMessage = GeneralForm.MSG_InvalidInput;

        #region Delegates

        /// <summary>
        /// Excluded from serialization so that subscribed handlers, and the objects behind them,
        /// are not written out along with the data.
        /// </summary>
        [NonSerialized]
        public PropertyChanged PropertyChangedEvent;

        #endregion

        /// <summary>
        /// Sets up the two text properties every unit shares and draws a new Id; derived
        /// constructors run after this one and can add or override properties.
        /// </summary>
        protected APUData()
        {
            naam = new PropertyDataStruct(label: "Naam",
                description: "Naam van een proteus unit",
                type: null,
                typeNamesSource: null,
                typeValuesSource: null);
            omschrijving = new PropertyDataStruct(label: "Omschrijving",
                description: strings.NoData,
                type: null,
                typeNamesSource: null,
                typeValuesSource: null);
            Id = nodes.Calculation.NewUnitID().ToString();
        }

        /// <summary>
        /// Runs once per process before first use of the type; the enum dictionaries must be
        /// created before initializeEnum fills them, so the order of the steps here matters.
        /// </summary>
        static APUData()
        {
            volumeUnit = UnitHelper.GetVolumeUnit();
            beluchtingsVolumeUnit = UnitHelper.GetBeluchtingsVolumeUnit();
            volumeRateUnit = UnitHelper.GetVolumeRateUnit();
            flowRateUnit = UnitHelper.GetFlowRateUnit();
            massFlowUnit = UnitHelper.GetMassFlowUnit();
            densityUnit = UnitHelper.GetDensityUnit();
            chanceUnit = UnitHelper.GetChanceUnit();
            lengthUnit = UnitHelper.GetLengthUnit();
            areaUnit = UnitHelper.GetAreaUnit();
            frequencyUnit = UnitHelper.GetFrequencyUnit();

            AfsluiterSelectionItems = new Dictionary<string, string>();
            BlusstofSelectionItems = new Dictionary<string, string>();
            TypeloodsSelectionItems = new Dictionary<string, string>();
            BlusinstallatieSelectionItems = new Dictionary<string, string>();
            DeurenOrRookluikenSelectionItems = new Dictionary<string, string>();
            ToezichtSelectionItems = new Dictionary<string, string>();
            TypeoverslagverbindingSelectionItems = new Dictionary<string, string>();
            TypeOpslagtankSelectionItems = new Dictionary<string, string>();
            BrandbeveiligingsSysteemSelectionItems = new Dictionary<string, string>();
            OvervulbeveiligingSelectionItems = new Dictionary<string, string>();
            ControleSelectionItems = new Dictionary<string, string>();
            FactorForChannelSelectionItems = new Dictionary<string, string>();
            FactorForRiverSelectionItems = new Dictionary<string, string>();
            PompTypeSelectionItems = new Dictionary<string, string>();
            TypeZuiveringSelectionItems = new Dictionary<string, string>();
            TypeDoorstromingSelectionItems = new Dictionary<string, string>();
            DrainageToplayerSelectionItems = new Dictionary<string, string>();
            HaveEnmuSelectionItems = new Dictionary<string, string>();
            BeluchtingsvolumeSelectionItems = new Dictionary<string, string>();
            initializeEnum();
        }

        /// <summary>
        /// Fills each selection dictionary from its enum type; some lists use
        /// FetchDictionaryWithInt and others FetchDictionary, and swapping the call for a list
        /// changes the entries that list receives.
        /// </summary>
        private static void initializeEnum()
        {
            EnumHelper.FetchDictionaryWithInt(typeof(TAfsluiterSet), AfsluiterSelectionItems);
            EnumHelper.FetchDictionary(typeof(TBlusStof), BlusstofSelectionItems);
            EnumHelper.FetchDictionaryWithInt(typeof(TTypeLoods), TypeloodsSelectionItems);
            EnumHelper.FetchDictionaryWithInt(typeof(TBlusInstallatie), BlusinstallatieSelectionItems);
            EnumHelper.FetchDictionary(typeof(TAutomatisme), DeurenOrRookluikenSelectionItems);
            EnumHelper.FetchDictionary(typeof(TToezicht), ToezichtSelectionItems);
            EnumHelper.FetchDictionary(typeof(TTypeVerbinding), TypeoverslagverbindingSelectionItems);
            EnumHelper.FetchDictionary(typeof(TOpslagType), TypeOpslagtankSelectionItems);
            EnumHelper.FetchDictionary(typeof(TBrandBeveiligingsSysteem), BrandbeveiligingsSysteemSelectionItems);
            EnumHelper.FetchDictionary(typeof(TOvervulBeveiliging), OvervulbeveiligingSelectionItems);
            EnumHelper.FetchDictionary(typeof(TControle), ControleSelectionItems);
            EnumHelper.FetchDictionaryWithInt(typeof(FactorForChannel), FactorForChannelSelectionItems);
            EnumHelper.FetchDictionaryWithInt(typeof(FactorForRiver), FactorForRiverSelectionItems);
            EnumHelper.FetchDictionary(typeof(TPompType), PompTypeSelectionItems);
            EnumHelper.FetchDictionary(typeof(TTypeRWZI), TypeZuiveringSelectionItems);
            EnumHelper.FetchDictionary(typeof(TDoorstroming), TypeDoorstromingSelectionItems);
            EnumHelper.FetchDictionary(typeof(TSkimmerAfvoerset), DrainageToplayerSelectionItems);
            EnumHelper.FetchDictionary(typeof(TTrueFalse), HaveEnmuSelectionItems);
            EnumHelper.FetchDictionary(typeof(TBeluchtingsvolume), BeluchtingsvolumeSelectionItems);
        }

        /// <summary>
        /// Returns the current value of the name property, or of the description property below,
        /// without any checking.
        /// </summary>
        public string GetNaam()
        {
            return naam.propertyValue;
        }

        public string GetOmschrijving()
        {
            return omschrijving.propertyValue;
        }

        /// <summary>
        /// Handles validation of an edited property cell. Each property grid has one row: cell 0
        /// holds the property name, cell 1 the unit and cell 2 the value. Only text edits in column
        /// 2 of an editable grid are checked. Name, description and identification edits (matched
        /// case-insensitively) go to the duplicate check. For any other property, an empty entry is
        /// replaced by the no-data text and accepted, the no-data text itself is accepted
        /// unchanged, and everything else must pass numeric validation.
        /// </summary>
        public virtual void PropertyValueValidating(object s, ProteusDataGridViewCellValidatingEventArgs e)
        {
            var dgv = s as DataGridView;
            if (dgv == null || e.e.ColumnIndex != 2 || !(dgv.CurrentCell is DataGridViewTextBoxCell) || dgv.ReadOnly)
            {
                return;
            }

            // The unit cell may be empty for properties without a unit; an empty unitName later
            // selects the limit lookup that does no unit conversion.
            var changedItemName = dgv.Rows[0].Cells[0].Value.ToString();
            var unitName = "";
            if(dgv.Rows[0].Cells[1].Value != null)
            {
                unitName = dgv.Rows[0].Cells[1].Value.ToString();
            }
            // EditedFormattedValue is the text still being typed, which is different from the
            // committed Value until the edit ends.
            var changedValue = "";
            if (dgv.CurrentCell != null && dgv.CurrentCell.EditedFormattedValue != null)
            {
                changedValue = dgv.CurrentCell.EditedFormattedValue.ToString();
            }

            if (changedItemName.ToLower().Equals("naam")
                 || changedItemName.ToLower().Equals("omschrijving")
                 || changedItemName.ToLower().Equals("identificatie"))
            {
                // Only runs the duplicate check when the cell already has a committed formatted
                // value, because that old value is needed to update the stored rows.
                if (dgv.CurrentCell.FormattedValue != null)
                {
                    ValidateForNameOrId(dgv, e, changedValue);
                }
            }
            else
            {
                // Clearing a value stores the no-data text instead of an empty string and skips
                // validation, so an empty cell is never parsed as a number.
                if (string.IsNullOrEmpty(changedValue))
                {
                    dgv.CurrentCell.Value = strings.NoData;
                    return;
                }

                if (!strings.NoData.Equals(changedValue))
                {
                    ValidateForOther(dgv, e, changedValue, changedItemName, unitName);
                }
            }
        }

        /// <summary>
        /// Rejects the pending edit by cancelling validation. If any grid in the property browser
        /// still has focus, the edit is restarted with its text selected so the user can correct
        /// it; otherwise the user has moved away and the browser is cleared instead of leaving the
        /// focus stuck in a rejected cell.
        /// </summary>
        private void ProcessGridFocused(DataGridView dgv, ProteusDataGridViewCellValidatingEventArgs e)
        {
            e.e.Cancel = true;
            bool isFocusedGridExist = false;
            // Every grid is scanned; a single focused grid is enough to keep the user in the edit.
            foreach (var item in e.PropertyBrowser.myGrids)
            {
                if (item.Focused)
                {
                    isFocusedGridExist = true;
                }
            }

            if (isFocusedGridExist == true)
            {
                e.e.Cancel = true;
                dgv.CancelEdit();
                dgv.BeginEdit(true);
            }
            else
            {
                e.PropertyBrowser.Clear();
            }
        }

        /// <summary>
        /// Checks the new name or identification against the document and the parent and selected
        /// nodes, then commits it. On success the edit is ended, the value is written to cell 2 and
        /// database rows are renamed from the old value to the new one, so the old value must be
        /// read before the cell is overwritten.
        /// </summary>
        private void ValidateForNameOrId(DataGridView dgv, ProteusDataGridViewCellValidatingEventArgs e, string changedValue)
        {
            var oldNameValue = dgv.CurrentCell.FormattedValue.ToString();
            var myDocument = e.PropertyBrowser.Document;

            // The parent node may be null; the ids below use null-conditional access so a missing
            // node passes a null id to the database update.
            var parentUnitNode = (APUNode)e.PropertyBrowser.ParentNode;
            var childUnitNode = (APUNode)e.PropertyBrowser.SelectedNode;

            string errorMessage;
            if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(
                myDocument, parentUnitNode, childUnitNode, changedValue, out errorMessage))
            {
                // A rejected name shows the helper's message and keeps the user in the cell, and
                // nothing is written to the database.
                CommonDialogs.ShowErrorDialog(errorMessage);
                ProcessGridFocused(dgv, e);
                return;
            }

            dgv.EndEdit();
            dgv.Rows[0].Cells[2].Value = changedValue;
            var parentUnitId = parentUnitNode?.UniqueId;
            var childUnitId = childUnitNode?.UniqueId;

            SqlCeHelper.UpdateDataCurrentUnitsByName(parentUnitId, childUnitId, oldNameValue, changedValue);
        }

        /// <summary>
        /// Commits a non-name value only after validateNumber accepts it; validateNumber may
        /// rewrite changedValue into its normalized number text, and that rewritten text is what
        /// gets stored in cell 2.
        /// </summary>
        private void ValidateForOther(DataGridView dgv, ProteusDataGridViewCellValidatingEventArgs e, 
            string changedValue, string changedItemName, string unitName)
        {
            if (!validateNumber(ref changedValue, changedItemName, unitName))
            {
                ProcessGridFocused(dgv, e);
                return;
            }

            dgv.EndEdit();
            dgv.Rows[0].Cells[2].Value = changedValue;
        }


        /// <summary>
        /// Empty hook for derived classes that must react after a value has been accepted.
        /// </summary>
        public virtual void PropertyValueValidated(object s, ProteusDataGridViewCellValidatedEventArgs e)
        {
        }

        /// <summary>
        /// Sets the bergendAndBufferend
        /// </summary>
        /// <param name="bergendFlg">bergendFlg</param>
        /// <param name="bergendUnit">bergendUnit</param>
        /// <param name="bufferendUnit">bufferendUnit</param>
        /// <param name="bergend">bergend</param>
        /// <param name="bufferend">bufferend</param>
        /// <param name="volume">output volume</param>
        /// <returns></returns>
        public bool SetBergendAndBufferend(bool bergendFlg, string bergendUnit, string bufferendUnit, double bergend, double bufferend, out double volume)
        {
            // Volume is 0 whenever the method returns false.
            volume = 0;
            MeasurementUnit bergendUnitObj = UnitHelper.GetUnitByName(bergendUnit);
            MeasurementUnit bufferendObj = UnitHelper.GetUnitByName(bufferendUnit);
            // An unknown unit name for either input ends the method with false before any
            // comparison.
            if (bergendUnitObj == null || bufferendObj == null)
            {
                return false;
            }

            // Both amounts are compared in SI units; only a buffer amount strictly greater than
            // the storage amount gives true. Example with both conversion factors 1: bergend 2 and
            // bufferend 3 give 3 > 2, so with the flag set volume becomes 2; with bufferend 2 the
            // amounts are equal and the result is false.
            if (bufferend * bufferendObj.ToSIUnit > bergend * bergendUnitObj.ToSIUnit)
            {
                if (bergendFlg)
                {
                    // With the flag set, the storage amount is converted to SI and then into the
                    // buffer amount's unit; without it, the buffer amount is converted into the
                    // storage amount's unit.
                    volume = bergend * bergendUnitObj.ToSIUnit * bufferendObj.FromSIUnit;
                }
                else
                {
                    volume = bufferend * bufferendObj.ToSIUnit * bergendUnitObj.FromSIUnit;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validate the inputed value.
        /// </summary>
        /// <param name="target">input string</param>
        /// <returns>if value is valid, return true, else false</returns>
        public bool validateNumber(ref string target, string itemName, string unitName)
        {
            // Checks the value against the limit range first and then its number format. A
            // property with no stored limits skips the range step. An empty unit name uses the raw
            // SI limits, otherwise limits rescaled to the unit. On success target is replaced by
            // the parsed number's default text form, so with a culture using '.' as decimal
            // separator "007.50" becomes "7.5".
            double minValue = 0;
            double maxValue = 0;

            if (string.IsNullOrEmpty(unitName))
            {
                if (GetLimitRange(itemName, out minValue, out maxValue) && !CompareLimitRange(target, itemName, unitName, minValue, maxValue))
                {
                    return false;
                }
            }
            else if (GetLimitRange(itemName, unitName, out minValue, out maxValue) && !CompareLimitRange(target, itemName, unitName, minValue, maxValue))
            {
                return false;
            }

            double val;
            // Reached also when no limit range exists, so every accepted value is parsed here at
            // least once; a failed parse shows the general invalid-input message.
            if (!double.TryParse(target, out val))
            {
                CommonDialogs.ShowErrorDialog(invalidMessage);
                return false;
            }

            target = val.ToString();
            return true;
        }

        /// <summary>
        /// Compares the limit range.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="unitName">Name of the unit.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <returns></returns>
        private bool CompareLimitRange(string target, string itemName, string unitName, double minValue, double maxValue)
        {
            // The range message is formatted up front with the name, limits and unit so both the
            // overflow and the out-of-range branch can show it.
            var error = string.Format(ManageComponentsCode.ErrorLimit, itemName, minValue, maxValue, unitName);
            double val;
            try
            {
                val = double.Parse(target);
            }
            catch (OverflowException)
            {
                CommonDialogs.ShowErrorDialog(error);
                return false;
            }
            catch (Exception)
            {
                CommonDialogs.ShowErrorDialog(invalidMessage);
                return false;
            }

            // Both bounds are inclusive: with limits 0 and 100, the values 0 and 100 pass and
            // 100.5 fails.
            if (minValue > val || maxValue < val)
            {
                CommonDialogs.ShowErrorDialog(error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Limits are stored in SI units; multiplying by the display unit's FromSIUnit expresses
        /// them in the unit the user typed in. Example: an SI maximum of 2 with a FromSIUnit of
        /// 1000 becomes 2000. If the unit name is unknown, the SI limits are returned unscaled and
        /// the result is still true.
        /// </summary>
        private bool GetLimitRange(string propertyName, string MeasumentUnitName, out double minValue, out double maxValue)
        {
            if (!GetLimitRange(propertyName, out minValue, out maxValue))
            {
                return false;
            }

            var Munit = UnitHelper.GetUnitByName(MeasumentUnitName);

            if (Munit != null)
            {
                minValue = minValue * Munit.FromSIUnit;
                maxValue = maxValue * Munit.FromSIUnit;
            }

            return true;
        }

        /// <summary>
        /// Finds the limits by a key built from the runtime type name with "Data" removed and
        /// lower-cased, so a type named PompData would look up "pomp"; derived classes can override
        /// the lookup. Returns false with both limits 0 when no range is stored.
        /// </summary>
        protected virtual bool GetLimitRange(string propertyName, out double minValue, out double maxValue)
        {
            // ToList copies the cached limit ranges into a new list on every call.
            LimitRange limitRange = SqlCeHelper.GetLimitRange(GetType().Name.Replace("Data", "").ToLower(), propertyName, DataProvider.LimitRanges.ToList());
            minValue = 0;
            maxValue = 0;

            if (limitRange == null)
            {
                return false;
            }

            minValue = limitRange.Minvalue;
            maxValue = limitRange.Maxvalue;

            return true;
        }

        /// <summary>
        /// Runs when the user picks another unit in the unit combo box and converts the shown value
        /// so it keeps the same physical amount. The old unit is read from the current cell before
        /// the new choice is committed. The value is converted to the standard unit and from there
        /// into the new one, then written to cell 2. Empty or no-data values are left alone.
        /// </summary>
        public virtual void UnitSelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl currentComboBox = sender as DataGridViewComboBoxEditingControl;

            DataGridView dgv = currentComboBox.EditingControlDataGridView;
            var changedUnitName = currentComboBox.EditingControlFormattedValue.ToString();
            var oldUnitName = dgv.CurrentCell.Value.ToString();
            var value = dgv.Rows[0].Cells[3].Value.ToString();

            if (string.IsNullOrEmpty(value) || strings.NoData.Equals(value))
                return;

            // The new unit name decides the unit family; an unknown name gives an empty list and
            // leaves the value unchanged.
            var units = GetUnits(changedUnitName);
            List<MeasurementUnit> oldUnitObject = new List<MeasurementUnit>();
            List<MeasurementUnit> newUnitObject = new List<MeasurementUnit>();
            if (units.Count > 0)
            {
                // The old and new unit names are both looked up in the same family list, and the
                // first match for each is used.
                foreach (var item in units)
                {
                    if (item.Unit == oldUnitName)
                    {
                        oldUnitObject.Add(item);
                    }
                }

                foreach (var item in units)
                {
                    if (item.Unit == changedUnitName)
                    {
                        newUnitObject.Add(item);
                    }
                }

                decimal changedValue = UnitHelper.GetFromStandardValue(UnitHelper.GetToStandardValue(Convert.ToDecimal(value), oldUnitObject[0].Unit),
                    newUnitObject[0].Unit);
                dgv.Rows[0].Cells[2].Value = (double)changedValue;
            }
        }

        /// <summary>
        /// Maps a unit name to the unit list of its family by checking the dictionaries in a fixed
        /// order. The first dictionary containing the name wins, so a name present in two
        /// dictionaries resolves to the earlier family; for example a name in both volumeUnit and
        /// beluchtingsVolumeUnit resolves to Volume. Returns an empty list when no dictionary has
        /// the name.
        /// </summary>
        private List<MeasurementUnit> GetUnits(string currentUnit)
        {

            if (volumeUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Volume");

            if (volumeRateUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("FlowOrLoad");

            if (flowRateUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Speed");

            if (massFlowUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("MassFlow");

            if (densityUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Concentration");

            if (chanceUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Chance");

            if (lengthUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Length");

            if (areaUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("SurfaceArea");

            if (frequencyUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Frequency");

            if (beluchtingsVolumeUnit.ContainsKey(currentUnit))
                return UnitHelper.GetUnitByType("Beluchtingsvolume");

            return new List<MeasurementUnit>(0);
        }


        /// <summary>
        /// Empty hook for derived classes that react to a change of a property's selected item.
        /// </summary>
        public virtual void PropertySelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the first grid whose row 0, cell 0 text exactly matches the property name
        /// (case-sensitive), or null for a null or empty list or when nothing matches.
        /// </summary>
        public DataGridView getDataGridViewByName(List<DataGridView> myGrids, string propertyName)
        {
            if (myGrids == null || myGrids.Count == 0)
            {
                return null;
            }

            foreach (DataGridView item in myGrids)
            {
                if (item.Rows[0].Cells[0].Value.ToString() == propertyName)
                {
                    return item;
                }
            }

            return null;
        }


        /// <summary>
        /// Binds the value from database to SharedCode.PointSource.Stof
        /// </summary>
        /// <param name="ss">The stof</param>
        /// <param name="cpt">The components</param>
        public static void BindStofFromDB(TStof ss, Components cpt)
        {
            // Copies a database component into a substance, converting each measured property from
            // the unit it was entered in to the standard unit. A missing value becomes 0. BZV and
            // the acid/base (Zb) fields are copied unconverted. The component id is used for both
            // ComponentID and Id.
            ss.ComponentID = cpt.ComponentID;
            ss.Id = cpt.ComponentID;
            ss.Naam = cpt.Name;
            ss.ComponentName = cpt.Name;
            ss.Vlampunt = cpt.Vlampunt;
            ss.Dichtheid = cpt.Dichtheid.HasValue ? UnitHelper.GetToStandardValue(cpt.Dichtheid.Value, cpt.DichtheidGuiUnit) : 0;
            ss.Oplosbaarheid = cpt.Oplosbaarheid.HasValue ? UnitHelper.GetToStandardValue(cpt.Oplosbaarheid.Value, cpt.OplosbaarheidGuiUnit) : 0;
            ss.LC50Vis = cpt.LC50Vis.HasValue ? UnitHelper.GetToStandardValue(cpt.LC50Vis.Value, cpt.LC50VisGuiUnit) : 0;
            ss.EC50Daphnia = cpt.EC50Daphnia.HasValue ? UnitHelper.GetToStandardValue(cpt.EC50Daphnia.Value, cpt.EC50DaphniaGuiUnit) : 0;
            ss.IC50Bact = cpt.IC50Bacterie.HasValue ? UnitHelper.GetToStandardValue(cpt.IC50Bacterie.Value, cpt.IC50BacterieGuiUnit) : 0;
            ss.BZV = cpt.BZV.HasValue ? cpt.BZV.Value : 0;
            ss.Dampdruk = cpt.DampDruk.HasValue ? UnitHelper.GetToStandardValue(cpt.DampDruk.Value, cpt.DampDrukGuiUnit) : 0;
            ss.Molmassa = cpt.MolecuulMassa.HasValue ? UnitHelper.GetToStandardValue(cpt.MolecuulMassa.Value, cpt.MolMassaGuiUnit) : 0;
            ss.TLC50Vis = cpt.BlootstellingsduurLC50Vis.HasValue ? UnitHelper.GetToStandardValue(cpt.BlootstellingsduurLC50Vis.Value, cpt.ExposureLC50FishGuiUnit) : 0;
            ss.IC50Alg = cpt.IC50Algae.HasValue ? UnitHelper.GetToStandardValue(cpt.IC50Algae.Value, cpt.IC50AlgaeGuiUnit) : 0;
            ss.ZbFlag = cpt.ZbFlag;
            ss.ZbNumber = cpt.ZbNumber.HasValue ? cpt.ZbNumber.Value : 0;
            ss.ZbConcentration = cpt.ZbConcentration.HasValue ? cpt.ZbConcentration.Value : 0;
            ss.ZbChgIC50 = cpt.ZbChgIC50.HasValue ? cpt.ZbChgIC50.Value : 0;
            ss.ZbChgEC50 = cpt.ZbChgEC50.HasValue ? cpt.ZbChgEC50.Value : 0;
            // Recomputes the acid/base default flag from the component's values after copying, so
            // the flag matches what was just bound.
            CheckDefaultValueForAcidBase(ss, cpt);
        }

        /// <summary>
        /// Binds the value from database to SharedCode.PointSource.Stof
        /// </summary>
        /// <param name="cpt">The CPT.</param>
        /// <param name="stof">The stof.</param>
        public static void BindValueFromComponentToStof(Components cpt, TStof stof)
        {
            // Same copy as BindStofFromDB but with every value taken as it is, without unit
            // conversion; missing values still become 0.
            stof.Naam = cpt.Name;
            stof.ComponentName = cpt.Name;
            stof.ComponentID = cpt.ComponentID;
            stof.Vlampunt = cpt.Vlampunt;
            stof.Dichtheid = cpt.Dichtheid.HasValue ? cpt.Dichtheid.Value : 0;
            stof.Oplosbaarheid = cpt.Oplosbaarheid.HasValue ? cpt.Oplosbaarheid.Value : 0;
            stof.LC50Vis = cpt.LC50Vis.HasValue ? cpt.LC50Vis.Value : 0;
            stof.EC50Daphnia = cpt.EC50Daphnia.HasValue ? cpt.EC50Daphnia.Value : 0;
            stof.IC50Bact = cpt.IC50Bacterie.HasValue ? cpt.IC50Bacterie.Value : 0;
            stof.IC50Alg = cpt.IC50Algae.HasValue ? cpt.IC50Algae.Value : 0;
            stof.BZV = cpt.BZV.HasValue ? cpt.BZV.Value : 0;
            stof.Dampdruk = cpt.DampDruk.HasValue ? cpt.DampDruk.Value : 0;
            stof.Molmassa = cpt.MolecuulMassa.HasValue ? cpt.MolecuulMassa.Value : 0;
            stof.Id = cpt.ComponentID;
            stof.TLC50Vis = cpt.BlootstellingsduurLC50Vis.HasValue ? cpt.BlootstellingsduurLC50Vis.Value : 0;
            stof.ZbFlag = cpt.ZbFlag;
            stof.ZbNumber = cpt.ZbNumber.HasValue ? cpt.ZbNumber.Value : 0;
            stof.ZbConcentration = cpt.ZbConcentration.HasValue ? cpt.ZbConcentration.Value : 0;
            stof.ZbChgIC50 = cpt.ZbChgIC50.HasValue ? cpt.ZbChgIC50.Value : 0;
            stof.ZbChgEC50 = cpt.ZbChgEC50.HasValue ? cpt.ZbChgEC50.Value : 0;
            CheckDefaultValueForAcidBase(stof, cpt);
        }

        /// <summary>
        /// Binds the value from stof to component.
        /// </summary>
        /// <param name="stof">The stof.</param>
        /// <param name="cpt">The CPT.</param>
        public static void BindValueFromStofToComponent(TStof stof, Components cpt)
        {
            // Copies the substance back into the component without any unit conversion. Name comes
            // from ComponentName rather than Naam. ComponentID is assigned twice, and the later
            // assignment from stof.Id decides the final value.
            cpt.Name = stof.ComponentName;
            cpt.ComponentID = stof.ComponentID;
            cpt.Vlampunt = stof.Vlampunt;
            cpt.Dichtheid = stof.Dichtheid;
            cpt.Oplosbaarheid = stof.Oplosbaarheid;
            cpt.LC50Vis = stof.LC50Vis;
            cpt.EC50Daphnia = stof.EC50Daphnia;
            cpt.IC50Bacterie = stof.IC50Bact;
            cpt.IC50Algae = stof.IC50Alg;
            cpt.BZV = stof.BZV;
            cpt.DampDruk = stof.Dampdruk;
            cpt.MolecuulMassa = stof.Molmassa;
            cpt.ComponentID = stof.Id;
            cpt.BlootstellingsduurLC50Vis = stof.TLC50Vis;
            cpt.ZbFlag = stof.ZbFlag;
            cpt.ZbNumber = stof.ZbNumber;
            cpt.ZbConcentration = stof.ZbConcentration;
            cpt.ZbChgIC50 = stof.ZbChgIC50;
            cpt.ZbChgEC50 = stof.ZbChgEC50;
            // Sets the flag on the substance from the values just written into the component.
            CheckDefaultValueForAcidBase(stof, cpt);
        }

        /// <summary>
        /// Checks the default value for acid/base.
        /// </summary>
        /// <param name="stof">The stof.</param>
        /// <param name="cpt">The CPT.</param>
        public static void CheckDefaultValueForAcidBase(TStof stof, Components cpt)
        {
            // Stores on the substance whether its acid/base response values differ from the
            // defaults for its name.
            stof.IsZbDefaultChanged = IsDefaultValueChanged(cpt.Name, cpt.ZbFlag, cpt.ZbChgIC50, cpt.ZbChgEC50);
        }
        /// <summary>
        /// Determines whether [is default value changed] [the specified name].
        /// Set the Zb DefaultType is changed or not.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="zbFlag">The zb flag.</param>
        /// <param name="zbChgIC50">The zb CHG ic50.</param>
        /// <param name="zbChgEC50">The zb CHG ec50.</param>
        /// <returns>
        ///   <c>true</c> if [is default value changed] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDefaultValueChanged(string name, int zbFlag, double? zbChgIC50, double? zbChgEC50)
        {
            // Only acid-reaction and base-reaction flags can differ from a default; every other
            // flag gives false immediately.
            if (zbFlag != (int)TzbType.ZuurReactie && zbFlag != (int)TzbType.BaseReactie)
            {
                return false;
            }

            // Finds the default component row by exact name; single quotes in the name are doubled
            // so the filter expression stays valid for names such as "O'x". A null name produces
            // an empty name in the filter.
            DataRow defalutValue = DataProvider.ComponentsDt.Select($"Name='{name?.Replace("'", "''")}'").FirstOrDefault();
            if (defalutValue == null)
            {
                // Without a stored default row, the values are compared, rounded to two decimals
                // and cast to float, with the fixed pH constants for the reaction type. Both
                // values must be present and both must match to count as unchanged.
                if (zbFlag == (int)TzbType.ZuurReactie)
                {
                    if (zbChgIC50.HasValue
                        && zbChgEC50.HasValue
                        && (float)Math.Round(zbChgIC50.Value, 2) == PhConstant.ZuurPhIC50
                        && (float)Math.Round(zbChgEC50.Value, 2) == PhConstant.ZuurPhEC50)
                    {
                        return false;
                    }
                }
                else if (zbFlag == (int)TzbType.BaseReactie)
                {
                    if (zbChgIC50.HasValue
                        && zbChgEC50.HasValue
                        && (float)Math.Round(zbChgIC50.Value, 2) == PhConstant.BasePhIC50
                        && (float)Math.Round(zbChgEC50.Value, 2) == PhConstant.BasePhEC50)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // DBNull columns become null, so a default with no value matches an input that
                // also has no value.
                var ZbChgIC50 = defalutValue["ZbChgIC50"] != DBNull.Value ? (double?)defalutValue["ZbChgIC50"] : null;
                var ZbChgEC50 = defalutValue["ZbChgEC50"] != DBNull.Value ? (double?)defalutValue["ZbChgEC50"] : null;
                // Lifted nullable equality: two nulls count as equal, and null against a number
                // counts as different.
                if (ZbChgIC50 == zbChgIC50 && ZbChgEC50 == zbChgEC50)
                {
                    return false;
                }

                // Values that differ only beyond six decimals count as unchanged. Example:
                // 0.1234567 and 0.1234571 both round to 0.123457, so the result is false.
                if (ZbChgIC50.HasValue && ZbChgEC50.HasValue && zbChgIC50.HasValue && zbChgEC50.HasValue
                    && ((float)Math.Round(zbChgIC50.Value, 6) == (float)Math.Round(ZbChgIC50.Value, 6))
                    && (float)Math.Round(zbChgEC50.Value, 6) == (float)Math.Round(ZbChgEC50.Value, 6))
                {
                    return false;
                }
            }

            // Reached when no comparison above found a match, including an acid or base flag with
            // missing values and no stored default.
            return true;
        }


        /// <summary>
        /// Throws when the mixing calculation produced no component; the message names the unit and
        /// its identification, which default to "onbekend" when the caller passes neither.
        /// </summary>
        public static void CheckMixingResult(Components compent, string unitNaam = "onbekend", string unitIdentificatie = "onbekend")
        {
            if (compent == null)
            {
                throw new Exception("Ongeldige waarde voor totale massafractie en/of totale volume bij unit " + unitNaam + " met identificatie " + unitIdentificatie + ".");
            }
        }
    }
}

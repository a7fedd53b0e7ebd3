/*
 * Data model for an RWZI unit. The constructor sets defaults for the type selections and the
 * design load, and it derives EigenWaarde from that load through VersionUpgrade. IsLoadFromV33
 * reports whether the private infuentBZV is set, and ConvertBzv2Tzv copies such an object into a
 * fresh instance, moving the BZV value into infuentTZV. PropertySelectedIndexChanged handles combo
 * box edits: it refuses the "niet ingevuld" choices and ties Type doorstroming to Type zuivering.
 * It stores enum names in the value cell and uses a flag to stop reentrant calls.
 * UnitSelectedIndexChanged converts ontwerpbelasting between kg/d and v.e. with a factor of 0.15
 * and passes every other case to the base handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo.subgraphing;
using System.Windows.Forms;
using TorvoVo.Resources;
using TorvoVo.Utils;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Proteus RWZIData
    /// </summary>
    [Serializable]
    public class RWZIData : ProteusUnitData
    {
        /// <summary>
        /// raw string of TypeZuiveringName
        /// </summary>
        private const string TypeZuiveringName = @"Type zuivering";
        /// <summary>
        /// raw string of TypeDoorstroming
        /// </summary>
        private const string TypeDoorstromingName = @"Type doorstroming";
        /// <summary>
        /// raw string of Ontwerpbelasting
        /// </summary>
        private const string ONTWERPBELASTING = @"Ontwerpbelasting";
        /// <summary>
        /// "NoDATA"
        /// </summary>
        private const string nodata = "NoDATA";

        #region RWZN property

        /// <summary>
        /// property for typeZuivering
        /// </summary>
        public PropertyDataStruct typeZuivering { get; set; }

        /// <summary>
        /// property for TypeDoorstroming
        /// </summary>
        public PropertyDataStruct TypeDoorstroming { get; set; }
        /// <summary>
        /// property for Beluchtingsvolume
        /// </summary>
        public PropertyDataStruct Beluchtingsvolume { get; set; }
        /// <summary>
        /// property for EigenWaarde
        /// </summary>
        public PropertyDataStruct EigenWaarde { get; set; }
        /// <summary>
        /// property for ontwerpbelasting
        /// </summary>
        public PropertyDataStruct ontwerpbelasting { get; set; }
        /// <summary>
        /// property for DWA
        /// </summary>
        public PropertyDataStruct DWA { get; set; }
        /// <summary>
        /// property for infuentBZV
        /// </summary>
        private PropertyDataStruct infuentBZV { get; set; }
        /// <summary>
        /// property for infuentTZV
        /// </summary>
        public PropertyDataStruct infuentTZV { get; set; }

        #endregion
        /// <summary>
        /// Flag
        /// </summary>
        private bool isChangingSelectedIndex = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public RWZIData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"RWZI 1", null, null, null);

            // The selection properties store the enum name through ToString, not its number. The
            // default trNietingevuld cannot be chosen again in the grid once something else is
            // selected.
            this.typeZuivering = new PropertyDataStruct(TypeZuiveringName,TTypeRWZI.trNietingevuld.ToString(),
                null, APUData.TypeZuiveringSelectionItems, null, typeof(TTypeRWZI));
            this.TypeDoorstroming = new PropertyDataStruct(TypeDoorstromingName,TDoorstroming.tdNietingevuld.ToString(),
                null, APUData.TypeDoorstromingSelectionItems, null, typeof(TDoorstroming));

            // At 0.15 kg/d per v.e., the default of 2600 kg/d is about 17333 v.e. in the unit
            // handler.
            this.ontwerpbelasting = new PropertyDataStruct(ONTWERPBELASTING, 2600.ToString(), "kg/d", null, APUData.massFlowUnit);
            this.Beluchtingsvolume = new PropertyDataStruct("Beluchtingsvolume", TBeluchtingsvolume.DefaultValue.ToString(),
                "m3", APUData.BeluchtingsvolumeSelectionItems, null, typeof(TBeluchtingsvolume));

            // The value is derived from the ontwerpbelasting built just above, so it reflects the
            // 2600 kg/d default.
            var eigenWaarde = VersionUpgrade.ConvertOntwerpbelastingValueToVe(this.ontwerpbelasting);
            this.EigenWaarde = new PropertyDataStruct("Eigen waarde", eigenWaarde, "m3", null, null);

            // DWA is created as NoData and set to 0.1 further down, so 0.1 is the effective
            // default.
            this.DWA = new PropertyDataStruct(@"DWA", strings.NoData, @"m3/s", null, APUData.volumeRateUnit);

            this.infuentTZV = new PropertyDataStruct(@"Influent TZV", strings.NoData, @"g/l", null,
                APUData.densityUnit);

            // double.ToString uses the current culture, so the stored text can be "0,1" on a
            // culture with a comma separator.
            this.DWA.propertyValue = 0.1.ToString();
            this.infuentTZV.propertyValue = 0.1.ToString();
        }

        /// <summary>
        /// Builds a fresh Beluchtingsvolume with the same settings the constructor uses.
        /// </summary>
        public PropertyDataStruct CreateBeluchtingsVolumeInstance()
        {
            return new PropertyDataStruct("Beluchtingsvolume", TBeluchtingsvolume.DefaultValue.ToString(), "m3",
              APUData.BeluchtingsvolumeSelectionItems, null, typeof(TBeluchtingsvolume));
        }

        public PropertyDataStruct CreateEigenWaardeInstance()
        {
            // The value is derived from the current ontwerpbelasting, so it follows whatever that
            // property holds when this is called.
            var eigenWaarde = VersionUpgrade.ConvertOntwerpbelastingValueToVe(this.ontwerpbelasting);
            return new PropertyDataStruct("Eigen waarde", eigenWaarde, null, null, null);
        }

        /// <summary>
        ///Load data from v33
        /// </summary>
        public bool IsLoadFromV33()
        {
            // The constructor never assigns infuentBZV, so a newly constructed instance returns
            // false; true marks an object that ConvertBzv2Tzv should replace.
            return (infuentBZV != null);
        }

        /// <summary>
        /// Convert the data from BZV to TZV.
        /// Use this function only when load data from v33.
        /// </summary>
        /// <returns></returns>
        public RWZIData ConvertBzv2Tzv()
        {
       
            // Starting from a new instance applies every constructor default first. Any property
            // not copied below keeps that default, for example infuentTZV stays 0.1 when there is
            // no BZV value.
            var rzi = new RWZIData();
            rzi.naam.propertyValue = this.naam.propertyValue;
            rzi.omschrijving.propertyValue = this.omschrijving.propertyValue;

            // The stored value "OxidatieBed" is mapped to LaagBelast; every other value is copied
            // unchanged.
            if ("OxidatieBed".Equals(this.typeZuivering.propertyValue)) //Fix the typo.
            {
                rzi.typeZuivering.propertyValue = TTypeRWZI.LaagBelast.ToString();
        }
            else
            {
                rzi.typeZuivering.propertyValue = this.typeZuivering.propertyValue;
            }
            rzi.TypeDoorstroming.propertyValue = this.TypeDoorstroming.propertyValue;
            
            // The old EigenWaarde is copied as is instead of being derived again from
            // ontwerpbelasting.
            rzi.EigenWaarde.propertyValue= this.EigenWaarde.propertyValue;
            // The unit is copied along with each value so that numbers are not read in the new
            // instance's default unit.
            rzi.Beluchtingsvolume.propertyUnit = this.Beluchtingsvolume.propertyUnit;
            rzi.Beluchtingsvolume.propertyValue = this.Beluchtingsvolume.propertyValue;
            
            rzi.ontwerpbelasting.propertyUnit = this.ontwerpbelasting.propertyUnit;
            rzi.ontwerpbelasting.propertyValue = this.ontwerpbelasting.propertyValue;
                     
            rzi.DWA.propertyUnit = this.DWA.propertyUnit;
            rzi.DWA.propertyValue = this.DWA.propertyValue;

            if (this.infuentBZV != null)
            {
                // The BZV unit and value are moved into the TZV property, so the converted object
                // has no BZV data left.
                rzi.infuentTZV.propertyUnit = this.infuentBZV.propertyUnit;
                rzi.infuentTZV.propertyValue = this.infuentBZV.propertyValue;
            }

            return rzi;
        }

        /// <summary>
        /// Property value of parameter is changed.
        /// </summary>
        public override void PropertySelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting EditingControlFormattedValue or cell values below can raise this event
            // again. The flag makes such nested calls return, and every exit path clears it.
            if (isChangingSelectedIndex)
            {
                return;
            }
            isChangingSelectedIndex = true;
            DataGridViewComboBoxEditingControl combox = sender as DataGridViewComboBoxEditingControl;
            DataGridView dgv = combox.EditingControlDataGridView;
            // The column 2 cell template carries the list of all property grids, which is needed
            // to reach the Type doorstroming grid from a Type zuivering edit.
            List<DataGridView> myGrids = (dgv.Columns[2].CellTemplate as DataGridViewComboEditBoxCell).myGrids;
            string str = dgv.Rows[0].Cells[0].Value.ToString();
            string strInput = combox.EditingControlFormattedValue.ToString();
            DataGridView dgvTyp = null;
            Dictionary<string, string> selectItems = new Dictionary<string, string>();
            // selectItems maps each TTypeRWZI name to its display text, and the combo box reports
            // display text, so every comparison below is made against the display values.
            EnumHelper.FetchDictionary(typeof(TTypeRWZI), selectItems);
            if (TypeZuiveringName.Equals(str))
            {
                // A "niet ingevuld" pick is refused when the current value is something else. A
                // dialog is shown, and the combo box text and the value cell are restored to the
                // current value. Picking it while it is already current passes through.
                if (selectItems[TTypeRWZI.trNietingevuld.ToString()] == strInput
                   && selectItems[dgv.CurrentCell.Value.ToString()] != strInput)
                {
                    CommonDialogs.ShowInfoDialog(@"Type zuivering -niet ingevuld- is geen geldige keuze");
                    combox.EditingControlFormattedValue = selectItems[dgv.CurrentCell.Value.ToString()];
                    dgv.Rows[0].Cells[2].Value = dgv.CurrentCell.Value;
                    isChangingSelectedIndex = false;
                    return;
                }


                // LaagBelast forces GemengdeBatch in both the model and its grid. Switching to
                // HoogBelast from another type resets doorstroming to tdNietingevuld so a choice
                // must be made, and picking HoogBelast again when it is already set leaves
                // doorstroming alone.
                dgvTyp = getDataGridViewByName(myGrids, TypeDoorstromingName);
                if (strInput == selectItems[TTypeRWZI.LaagBelast.ToString()])
                {
                    TypeDoorstroming.propertyValue = TDoorstroming.GemengdeBatch.ToString();
                    dgvTyp.Rows[0].Cells[2].Value = TDoorstroming.GemengdeBatch.ToString();
                }
                else if (strInput == selectItems[TTypeRWZI.HoogBelast.ToString()]
                    && strInput != selectItems[this.typeZuivering.propertyValue])
                {
                    TypeDoorstroming.propertyValue = TDoorstroming.tdNietingevuld.ToString();
                    dgvTyp.Rows[0].Cells[2].Value = TDoorstroming.tdNietingevuld.ToString();
                }
                // The display text is turned back into its enum name, so column 2 ends up holding
                // the key rather than the shown text.
                foreach (KeyValuePair<string, string> pair in selectItems)
                {
                    if (pair.Value == strInput)
                    {
                        dgv.Rows[0].Cells[2].Value = pair.Key;
                        isChangingSelectedIndex = false;
                        return;
                    }
                }
            }

            if (TypeDoorstromingName.Equals(str))
            {
                Dictionary<string, string> selectItemsDoor = new Dictionary<string, string>();
                EnumHelper.FetchDictionary(typeof(TDoorstroming), selectItemsDoor);
                // The same refusal of "niet ingevuld" applies here, with an error dialog in place
                // of an info dialog.
                if (selectItemsDoor[TDoorstroming.tdNietingevuld.ToString()] == strInput
                   && selectItemsDoor[dgv.CurrentCell.Value.ToString()] != strInput)
                {
                    CommonDialogs.ShowErrorDialog(@"Doorstroming -niet ingevuld- is geen geldige keuze");
                    combox.EditingControlFormattedValue = selectItemsDoor[dgv.CurrentCell.Value.ToString()];
                    dgv.Rows[0].Cells[2].Value = dgv.CurrentCell.Value;
                    isChangingSelectedIndex = false;
                    return;
                }

                // Doorstroming can only be edited under HoogBelast. With LaagBelast, for example,
                // any pick is reverted to the stored GemengdeBatch.
                if (typeZuivering.propertyValue != TTypeRWZI.HoogBelast.ToString())
                {
                    combox.EditingControlFormattedValue = selectItemsDoor[TypeDoorstroming.propertyValue];
                    dgv.Rows[0].Cells[2].Value = TypeDoorstroming.propertyValue;
                    isChangingSelectedIndex = false;
                    return;
                }
                foreach (KeyValuePair<string, string> pair in selectItemsDoor)
                {
                    if (pair.Value == strInput)
                    {
                        dgv.Rows[0].Cells[2].Value = pair.Key;
                        isChangingSelectedIndex = false;
                        return;
                    }
                }
            }
            // Reached when the edited property is neither type field or no display text matched,
            // so only the flag needs clearing.
            isChangingSelectedIndex = false;
           
        }

        /// <summary>
        /// Property unit of parameter is changed
        /// </summary>
        public override void UnitSelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl combox = sender as DataGridViewComboBoxEditingControl;
            DataGridView dgv = combox.EditingControlDataGridView;
            string newunit = combox.EditingControlFormattedValue.ToString();
            string oldunit = dgv.CurrentCell.Value.ToString();
            string strname = dgv.Rows[0].Cells[0].Value.ToString();
            // The value is read from column 3 while the converted result goes to column 2; an
            // empty or NoData value returns without calling the base handler.
            string strValue = dgv.Rows[0].Cells[3].Value.ToString();
            float dValue = 0.0f;
            if (string.IsNullOrEmpty(strValue) || strings.NoData.Equals(strValue))
            {
                return;
            }
            // Only an ontwerpbelasting value that float.TryParse can read under the current
            // culture gets the special conversion.
            if (ONTWERPBELASTING.Equals(strname) && float.TryParse(strValue, out dValue))
            {

                // kg/d to v.e. divides by 0.15, so 300 kg/d becomes about 2000 v.e., and the
                // branch below multiplies back, 2000 v.e. to about 300 kg/d. The float is widened
                // to double, so small rounding digits can appear in the text.
                if ("kg/d" == oldunit && "v.e." == newunit)
                {
                    dgv.Rows[0].Cells[2].Value = (dValue / 0.15).ToString();
                    return;
                }
                else if ("kg/d" == newunit && "v.e." == oldunit)
                {
                    dgv.Rows[0].Cells[2].Value = (dValue * 0.15).ToString();
                    return;
                }
            }
            // Other properties, other unit pairs and unparsable values go to the shared unit
            // conversion.
            base.UnitSelectedIndexChanged(sender, e);
        }
    }
}

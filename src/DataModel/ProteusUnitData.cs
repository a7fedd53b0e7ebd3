/*
 * Shared base for the pSplitter, qSplitter, skimmer, RWZI and PutOrRiool data models. Its
 * constructor builds two valve selection properties, hidden by default, and two volume properties
 * that start at "0" m3. When a value edit is validated, the override passes it to
 * SetBergendAndBufferend. That method reads the bergend and bufferend rows from the property
 * browser's grids and turns NoData into -1. It hands both values to an overload, then writes the
 * one result it gets back into both grids and both model properties, or NoData when that result is
 * -1.
 */
using System;
using TorvoVo.subgraphing;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Proteus unit data for rioolgemaal, neerslag-/afstromingsgebied, pSplitter, qSplitter and skimmer
    /// </summary>
    [Serializable]
    public abstract class ProteusUnitData : APUData
    {
        /// <summary>
        /// Volume behid the pump
        /// </summary>
        public const string BergendVolumeName = @"Bergend volume";

        /// <summary>
        /// Volume underneath the pump
        /// </summary>
        public const string BufferendVolumeName = @"Bufferend volume";

        /// <summary>
        /// Volume before the pump is activate
        /// </summary>
        public const string ActiverenPompName = @"Volume activeren pomp";

        #region 'afsluiter' data
        /// <summary>
        /// 'afsluiter(doorstromen)' property of unit data
        /// </summary>
        public PropertyDataStruct afsluiterDoorstromen { get; set; }

        /// <summary>
        /// 'afsluiter(bufferen)' property of unit data
        /// </summary>
        public PropertyDataStruct afsluiterBufferen { get; set; }
        #endregion

        #region 'bergend' and 'bufferend' volume

        /// <summary>
        /// 'bergend volume' property of unit data
        /// </summary>
        public PropertyDataStruct bergendVolume { get; set; }

        /// <summary>
        /// 'bufferend volume' property of unit data
        /// </summary>
        public PropertyDataStruct bufferendVolume { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ProteusUnitData()
        {
            // The default is stored as the enum's numeric value in text, not as its name, so
            // readers of propertyValue must parse it back through TAfsluiterSet.
            this.afsluiterDoorstromen = new PropertyDataStruct("Afsluiter(doorstromen)", ((int)TAfsluiterSet.HandafsluiterOpen).ToString(), null,
                APUData.AfsluiterSelectionItems, null, typeof(TAfsluiterSet));
            this.afsluiterBufferen = new PropertyDataStruct("Afsluiter(bufferen)", ((int)TAfsluiterSet.HandafsluiterGesloten).ToString(), null,
                APUData.AfsluiterSelectionItems, null, typeof(TAfsluiterSet));

            // Both valve properties start hidden here; PutOrRioolData switches them on for its
            // subclasses.
            this.afsluiterDoorstromen.propertyVisible = false;
            this.afsluiterBufferen.propertyVisible = false;

            // Subclasses start from these "0" volumes unless they replace them, as PutOrRioolData
            // does with NoData versions.
            this.bergendVolume = new PropertyDataStruct(BergendVolumeName, "0", "m3", null,
                APUData.volumeUnit, false);
            this.bufferendVolume = new PropertyDataStruct(BufferendVolumeName, "0", "m3", null,
                APUData.volumeUnit, false);
        }

        /// <summary>
        /// Override base class and prepare to set behind/below-pump volumes if a pump activated and behind/below-pump volumes have been ready
        /// </summary>
        public override void PropertyValueValidated(object s, ProteusDataGridViewCellValidatedEventArgs e)
        {
            // All validated value edits go through the volume sync; edits on other properties are
            // filtered out inside it.
            this.SetBergendAndBufferend(s, e);
        }

        /// <summary>
        /// Trying to set behind/below-pump volume
        /// </summary>
        public void SetBergendAndBufferend(object s, ProteusDataGridViewCellValidatedEventArgs e)
        {
            // Act only on an editable DataGridView whose edit landed in column 2, the value
            // column, of a text box cell; combo box edits and read-only grids skip the sync
            // entirely.
            DataGridView dataGridView = s as DataGridView;
            if (dataGridView != null &&
                e.e.ColumnIndex == 2 &&
                dataGridView.CurrentCell as DataGridViewTextBoxCell != null
                && !dataGridView.ReadOnly)
            {
                // Each property grid holds one row, and cell 0 names the property, so only edits
                // to the two volumes or to the pump activation volume continue.
                string strProperty = dataGridView.Rows[0].Cells[0].Value.ToString();
                if (strProperty != BergendVolumeName
                  && strProperty != BufferendVolumeName
                  && strProperty != ActiverenPompName)
                {
                    return;
                }
                // If either volume is hidden there is no visible pair to keep in step, so nothing
                // is written.
                if (!this.bergendVolume.propertyVisible || !this.bufferendVolume.propertyVisible)
                {
                    return;
                }
                // True only for an edit on the bergend volume; edits on the bufferend or
                // activation volume both pass false.
                bool bergend = (strProperty == BergendVolumeName);

                // Both grids are looked up by property name among all grids of the property
                // browser, and the code below assumes both are found.
                DataGridView dgv_bergend = getDataGridViewByName(e.PropertyBrowser.myGrids, this.bergendVolume.propertyName);
                DataGridView dgv_bufferend = getDataGridViewByName(e.PropertyBrowser.myGrids, this.bufferendVolume.propertyName);

                // Column 1 holds the unit text, which is passed on so the overload can account for
                // differing units.
                string strBergendUnit = dgv_bergend.Rows[0].Cells[1].Value.ToString();
                string strBufferendUnit = dgv_bufferend.Rows[0].Cells[1].Value.ToString();
                double dBergendValue = 0;
                if (strings.NoData.Equals(dgv_bergend.Rows[0].Cells[2].Value))
                {
                    dBergendValue = -1;
                }
                else if (!string.IsNullOrEmpty(dgv_bergend.Rows[0].Cells[2].Value.ToString())
                  && !strings.NoData.Equals(dgv_bergend.Rows[0].Cells[2].Value))
                {
                    dBergendValue = Convert.ToDouble(dgv_bergend.Rows[0].Cells[2].Value.ToString());
                }
                double dBufferendValue = 0;
                if (strings.NoData.Equals(dgv_bufferend.Rows[0].Cells[2].Value))
                {
                    dBufferendValue = -1;
                }
                else if (!string.IsNullOrEmpty(dgv_bufferend.Rows[0].Cells[2].Value.ToString())
                  && !strings.NoData.Equals(dgv_bufferend.Rows[0].Cells[2].Value))
                {
                    dBufferendValue = Convert.ToDouble(dgv_bufferend.Rows[0].Cells[2].Value.ToString());
                }

                // A false return leaves both grids and properties untouched.
                if (SetBergendAndBufferend(bergend, strBergendUnit, strBufferendUnit, dBergendValue, dBufferendValue, out double dResult))
                {
                    // A result of -1 stands for NoData, so both volumes are cleared in the grids
                    // and in the model together.
                    if (dResult == -1)
                    {
                        dgv_bergend.Rows[0].Cells[2].Value = strings.NoData;
                        bergendVolume.propertyValue = strings.NoData;
                        dgv_bufferend.Rows[0].Cells[2].Value = strings.NoData;
                        bufferendVolume.propertyValue = strings.NoData;
                        return;
                    }
                    // Both volumes receive the same result; the grid cell holds the double, while
                    // the model keeps its string form.
                    dgv_bergend.Rows[0].Cells[2].Value = dResult;
                    bergendVolume.propertyValue = dResult.ToString();
                    dgv_bufferend.Rows[0].Cells[2].Value = dResult;
                    bufferendVolume.propertyValue = dResult.ToString();
                }
            }
        }
    }
}

using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Data model for pSplitter
    /// </summary>
    [Serializable]
    public class PSplitterData : ProteusUnitData
    {
        /// <summary>
        /// Chance of top + Chance of bottom=1
        /// </summary>
        public PropertyDataStruct kansTop { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PSplitterData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"pSplitter 1", null, null, null);
            // Starts as NoData in the dimensionless unit "--". Only the top chance is stored; the
            // bottom chance is one minus it.
            this.kansTop = new PropertyDataStruct(@"Kans top", strings.NoData, @"--", null,
                APUData.chanceUnit);
        }
    }
}

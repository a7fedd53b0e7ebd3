/*
 * Data model for a qSplitter unit: a default name plus one top fraction property that starts as
 * NoData.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Data model for qSplitter
    /// </summary>
    [Serializable]
    public class QSplitterData : ProteusUnitData
    {
        /// <summary>
        /// fractionTop+fractionBottom=1
        /// </summary>
        public PropertyDataStruct volumeFractieTop { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public QSplitterData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"qSplitter 1", null, null, null);
            // The property uses the chance unit list with "--" as its unit; only the top fraction
            // is stored.
            this.volumeFractieTop = new PropertyDataStruct(@"Volumefractie top", strings.NoData, @"--", null,
                APUData.chanceUnit);
        }
    }
}

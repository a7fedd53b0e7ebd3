/*
 * Data model for a skimmer unit: a default name, a drain method selection that starts unfilled,
 * and a drain rate that starts as NoData in m3/s.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    ///Skimmer risk unit data
    /// </summary>
    [Serializable]
    public class SkimmerData : ProteusUnitData
    {
        /// <summary>
        /// afvoerwijzeDrijflaag
        /// </summary>
        public PropertyDataStruct afvoerwijzeDrijflaag { get; set; }

        /// <summary>
        /// afvoerdebietDrijflaag
        /// </summary>
        public PropertyDataStruct afvoerdebietDrijflaag { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SkimmerData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"skimmer 1", null, null, null);
            // The selection stores the TSkimmerAfvoerset name as text and is tied to the drainage
            // selection list and the enum type.
            this.afvoerwijzeDrijflaag = new PropertyDataStruct(@"Afvoerwijze drijflaag",TSkimmerAfvoerset.sasNietIngevuld.ToString(),
                null, APUData.DrainageToplayerSelectionItems, null, typeof(TSkimmerAfvoerset));

            // The rate uses the volume rate unit list, so its unit can be changed from m3/s in the
            // grid.
            this.afvoerdebietDrijflaag = new PropertyDataStruct(@"Afvoerdebiet drijflaag",strings.NoData
                , @"m3/s", null, APUData.volumeRateUnit);

        }
    }
}

/*
 * Data model for a sloot, built on RivierData. The constructor replaces the width, depth and
 * dispersion properties with new objects and adds a length that defaults to 500 m. It hides the
 * harbour and flow properties that RivierData shows, then sets sloot-sized defaults.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Proteus subclass SlootData for data model of sloot
    /// </summary>
    [Serializable]
    public class SlootData : RivierData
    {
        #region sloot field
        /// <summary>
        /// length--length of sloot
        /// </summary>
        public PropertyDataStruct lengte { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SlootData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"sloot 1", null, null, null);
            // New objects replace the ones RivierData configured, so their earlier values and
            // visibility settings are discarded along with them.
            this.breedte = new PropertyDataStruct(@"Breedte", strings.NoData, @"m", null,
                APUData.lengthUnit, true);
            this.diepte = new PropertyDataStruct(@"Diepte", strings.NoData, @"m", null,
                 APUData.lengthUnit, true);
            this.dispersieX = new PropertyDataStruct(@"Dispersie x", strings.NoData, null, null, null, true);
            this.dispersieY= new PropertyDataStruct(@"Dispersie y", strings.NoData, null, null, null, true);
            this.lengte = new PropertyDataStruct(@"Lengte", @"500", @"m", null,
                APUData.lengthUnit, true);
            // These still refer to the RivierData objects, which are hidden again because a sloot
            // does not use them.
            this.haven.propertyVisible = false;
            this.stroomsnelheid.propertyVisible = false;
            this.LHaven.propertyVisible = false;
            this.BHaven.propertyVisible = false;
            this.dispersieInHaven.propertyVisible = false;
            this.afstandTotHoofdstroom.propertyVisible = false;

            // These defaults (3 m, 2 m, 1 and 0.1) take the place of RivierData's 150, 5, 20 and
            // 0.3.
            this.breedte.propertyValue = 3.ToString();
            this.diepte.propertyValue = 2.ToString();
            this.dispersieX.propertyValue = 1.ToString();
            this.dispersieY.propertyValue = 0.1.ToString();
        }
    }
}

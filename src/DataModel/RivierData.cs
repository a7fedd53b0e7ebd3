/*
 * Data model for river-type water units. The constructor names the unit, makes ten inherited
 * WaterSystemUnitData properties visible, and gives dispersion, width, depth and flow speed their
 * default numbers. SlootData builds on this and hides several of these properties again.
 */
using System;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Proteus riverData for river,sloot and kanaal
    /// </summary>
    [Serializable]
    public class RivierData : WaterSystemUnitData
    {
        /// <summary> 
        /// Constructor
        /// </summary>
        public RivierData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"rivier 1", null, null, null);
            // These inherited properties are all switched on here; subclasses switch off the
            // harbour and flow ones they do not use.
            this.breedte.propertyVisible = true;
            this.diepte.propertyVisible = true;
            this.haven.propertyVisible = true;
            this.dispersieX.propertyVisible = true;
            this.dispersieY.propertyVisible = true;
            this.stroomsnelheid.propertyVisible = true;
            this.LHaven.propertyVisible = true;
            this.BHaven.propertyVisible = true;
            this.dispersieInHaven.propertyVisible = true;
            this.afstandTotHoofdstroom.propertyVisible = true;

            // Numbers go through ToString under the current culture, so 0.3 is stored as "0,3"
            // where the comma is the separator.
            this.dispersieX.propertyValue = 20.ToString();
            this.dispersieY.propertyValue = 0.3.ToString();
            this.breedte.propertyValue = 150.ToString();
            this.diepte.propertyValue = 5.ToString();
            this.stroomsnelheid.propertyValue = 0.3.ToString();
        }
    }
}

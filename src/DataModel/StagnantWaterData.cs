/*
 * Data model for stagnant water, built on GrootMeerData. The constructor replaces width and depth
 * with new length-unit properties, adds a length, and sets the defaults 3 m wide, 2 m deep and 100
 * m long.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Proteus subclass StagnantWaterData for data model of stagnant water
    /// </summary>
    [Serializable]
    public class StagnantWaterData : GrootMeerData
    {
        #region Stagnant Water field
        /// <summary>
        /// length--length of StagnantWater risk unit
        /// </summary>
        public PropertyDataStruct lengte { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public StagnantWaterData()
        {
            this.naam = new PropertyDataStruct(@"Naam", @"stagnantWater 1", null, null, null);
            // These new objects replace whatever GrootMeerData built for width and depth; each
            // starts as NoData and gets its value below.
            this.breedte = new PropertyDataStruct(@"Breedte", strings.NoData, @"m", null,
                APUData.lengthUnit, true);
            this.diepte = new PropertyDataStruct(@"Diepte", strings.NoData, @"m", null,
                 APUData.lengthUnit, true);
            this.lengte = new PropertyDataStruct(@"Lengte", strings.NoData, @"m", null,
                APUData.lengthUnit, true);

            // The values are assigned after construction, so every new instance starts at 3, 2 and
            // 100 m instead of NoData.
            this.breedte.propertyValue = 3.ToString();
            this.diepte.propertyValue = 2.ToString();
            this.lengte.propertyValue = 100.ToString();
        }
    }
}

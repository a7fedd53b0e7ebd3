/*
 * Base constructor for the afvoer and runoff units. It gives each instance its name, replaces the
 * inherited "0" volumes with NoData volumes, and shows the two valve properties that
 * ProteusUnitData hides.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// PutOrRioolData for Afflow and Runoff
    /// </summary>
    [Serializable]
    public class PutOrRioolData : ProteusUnitData
    {
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="Name">Attribute
        /// <see cref="daldavel_proteusversie34.Systeemonderdeel"/>
        /// </param>
        protected PutOrRioolData(string Name)
        {
            this.naam = new PropertyDataStruct(@"Naam", Name, null, null, null);
            // These new objects replace the ones built by the ProteusUnitData constructor, so the
            // volumes start as NoData rather than 0.
            this.bergendVolume = new PropertyDataStruct(BergendVolumeName, strings.NoData,
                @"m3", null, APUData.volumeUnit);
            this.bufferendVolume = new PropertyDataStruct(BufferendVolumeName, strings.NoData,
                @"m3", null, APUData.volumeUnit);

            // These two properties are hidden by default in ProteusUnitData, and only this
            // subclass makes them visible.
            this.afsluiterDoorstromen.propertyVisible = true;
            this.afsluiterBufferen.propertyVisible = true;
        }
    }
}

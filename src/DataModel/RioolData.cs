/*
 * Builds a sewer unit whose name and both volume fields are set again after the base constructor
 * runs, and whose two valve properties are made visible.
 */
using System;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class RioolData : PutOrRioolData
    {
        public RioolData(string Name)
            : base(Name)
		{
			naam = new PropertyDataStruct("Naam", Name);

			bergendVolume = new PropertyDataStruct(BergendVolumeName, Resources.strings.NoData, "m3", null, APUData.volumeUnit);
			bufferendVolume = new PropertyDataStruct(BufferendVolumeName, Resources.strings.NoData, "m3", null, APUData.volumeUnit);
            
            // Relies on the base constructor having created both valve properties; otherwise these
            // lines throw a NullReferenceException.
            afsluiterDoorstromen.propertyVisible = true;
			afsluiterBufferen.propertyVisible = true;
		}
    }
}

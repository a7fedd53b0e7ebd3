/*
 * Adds a single surface-area property, starting at "0", to the water system unit base.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class GrootMeerData : WaterSystemUnitData
    {
        public PropertyDataStruct oppervlakte { get; set; }

        public GrootMeerData()
        {
            oppervlakte = new PropertyDataStruct("Oppervlakte", "0", null, null, null, false);
        }
    }
}

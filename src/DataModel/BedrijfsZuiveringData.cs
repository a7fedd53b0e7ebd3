/*
 * Describes a company wastewater treatment unit as a set of display properties. The treatment type
 * is an enum choice, and volume, design load, flow rate and influent value are numeric fields with
 * units. Every numeric field starts as the NoData text until the user enters a value.
 */
using System;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class BedrijfsZuiveringData : ProteusUnitData
    {

        public PropertyDataStruct typeZuivering { get; set; }

        public PropertyDataStruct volume { get; set; }

        public PropertyDataStruct ontwerpbelasting { get; set; }

        public PropertyDataStruct debiet { get; set; }

        public PropertyDataStruct influentBZV { get; set; }

        public BedrijfsZuiveringData()
        {
            naam = new PropertyDataStruct("Naam", "bedrijfsZuivering 1");

            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Fills dict with the options of the TTypeZuivering enum, and these become the
            // selectable items for the type property.
            EnumHelper.FetchDictionary(typeof(TTypeZuivering), dict);
            typeZuivering = new PropertyDataStruct("Type zuivering", TTypeZuivering.tzuNietIngevuld.ToString(), null, dict, null, typeof(TTypeZuivering));
            // Each numeric property gets its default unit label together with the list of units
            // the user may switch to.
            volume = new PropertyDataStruct("Volume", Resources.strings.NoData, "m3", null, APUData.volumeUnit);
            ontwerpbelasting = new PropertyDataStruct("Ontwerpbelasting", Resources.strings.NoData, "kg/d", null, APUData.massFlowUnit);
            debiet = new PropertyDataStruct("Debiet", Resources.strings.NoData, "m3/s", null, APUData.volumeRateUnit);
            influentBZV = new PropertyDataStruct("Influent TZV", Resources.strings.NoData, "g/l", null, APUData.densityUnit); 
        }

    }

}

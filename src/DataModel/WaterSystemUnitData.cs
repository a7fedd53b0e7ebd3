/*
 * Abstract base for water-system units that creates property descriptors for channel geometry,
 * dispersion, flow speed and harbour dimensions. Each starts as the strings.NoData placeholder
 * except the two dispersions and the harbour flag. Lengths and flow speed are paired with
 * APUData's unit lists.
 */
namespace TorvoVo.DataModel {
    using System;
    using System.Windows.Forms;
    using TorvoVo.subgraphing;
    using TorvoVo;
    using TorvoVo.Resources;
    
    [Serializable()]
    public abstract class WaterSystemUnitData : APUData {

        public TorvoVo.subgraphing.PropertyDataStruct breedte { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct diepte { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct dispersieX { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct dispersieY { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct stroomsnelheid { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct haven { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct LHaven { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct BHaven { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct dispersieInHaven { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct afstandTotHoofdstroom { get; set; }
        
        public WaterSystemUnitData() {
            breedte = new PropertyDataStruct("Breedte", strings.NoData, "m", null, APUData.lengthUnit, false);
            diepte = new PropertyDataStruct("Diepte", strings.NoData, "m", null, APUData.lengthUnit, false);
            // The harbour flag stores "False" as text, offers APUData.HaveEnmuSelectionItems as
            // choices, is typed as TTrueFalse and is hidden from view.
            haven = new PropertyDataStruct("Haven aanwezig", "False", null, APUData.HaveEnmuSelectionItems, null, typeof(TTrueFalse));
            haven.propertyVisible = false;
            // 1.0.ToString() yields "1", so both dispersion coefficients default to the text "1"
            // rather than to the placeholder.
            dispersieX = new PropertyDataStruct("Dispersie X", 1.0.ToString(), null, null, null, false);
            dispersieY = new PropertyDataStruct("Dispersie Y", 1.0.ToString(), null, null, null, false);
            stroomsnelheid = new PropertyDataStruct("Stroomsnelheid", strings.NoData, "m/s", null, APUData.flowRateUnit, false);
            // Harbour length, width, dispersion and distance to the main stream still get
            // descriptors even though the harbour flag is hidden.
            LHaven = new PropertyDataStruct("Lengte haven", strings.NoData, "m", null, APUData.lengthUnit, false);
            BHaven = new PropertyDataStruct("Breedte haven", strings.NoData, "m", null, APUData.lengthUnit, false);
            dispersieInHaven = new PropertyDataStruct("Dispersie in haven", strings.NoData, null, null, null, false);
            afstandTotHoofdstroom = new PropertyDataStruct("Afstand tot hoofdstroom", strings.NoData, "m", null, APUData.lengthUnit, false);
        }
    }
}

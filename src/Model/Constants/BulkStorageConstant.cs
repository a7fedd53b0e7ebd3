using TorvoVo;
using TorvoVo.DataModel;


namespace TorvoVo.Model.Constants
{
    /// <summary>
    /// Each value is read through GetConstant when the instance is created, which happens once
    /// during Constant's type initialisation as BC. Later database changes are not picked up.
    /// </summary>
    public class BulkStorageConstant : Constant
    {
        // topping constanten
        public readonly float A = GetConstant<float>("Topping.Factor1",-0.17f);

        public readonly float B = GetConstant<float>("Topping.Factor2",0.7f);

        public readonly float C = GetConstant<float>("Topping.Factor3",-1.3f);

        /// <summary>
        /// This is the fire intensity in Watt/meter^2 for a small bund fire
        /// </summary>
        public readonly float OBrandKlein = GetConstant<float>("Brand.KleinA",300);

        /// <summary>
        /// This is the time in seconds in which the a small bund fire lasts
        /// </summary>
        public readonly float TBrandKlein = GetConstant<float>("Brand.KleinT",3600);

        /// <summary>
        /// This is the fire intensity in Watt/meter^2 for a medium bund fire
        /// </summary>
        public readonly float OBrandMedium = GetConstant<float>("Brand.MediumA",900);

        /// <summary>
        /// This is the time in seconds in which the a medium bund fire lasts
        /// </summary>
        public readonly float TBrandMedium = GetConstant<float>("Brand.MediumT",7200);

        /// <summary>
        /// This is the fire intensity in Watt/meter^2 for a large bund fire
        /// </summary>
        public readonly float OBrandGroot = GetConstant<float>("Brand.GrootA",2500);

        /// <summary>
        /// This is the time in seconds in which the a large bund fire lasts
        /// </summary>
        public readonly float TBrandGroot = GetConstant<float>("Brand.GrootT",21600);

        /// <summary>
        /// The default is 15 * 60 = 900 s, the same as MinTKoel below.
        /// </summary>
        public readonly float TBrandNihil = GetConstant<float>("Brand.NihilT",15 * 60);

        /// <summary>
        /// Minimaal aantal seconden om te cascaden
        /// </summary> 
        public readonly float MinTKoel = GetConstant<float>("MinTKoel", 15 * 60);

        /// <summary>
        /// The power constant for the Domino effect on BulkStorage units.
        /// </summary>
        public readonly float PDomino = GetConstant<float>("PDomino",0.1f);

        public readonly float VrijePlasDikte = GetConstant<float>("VrijePlasDikte", 0.01f);
    }
}

/*
 * Names the unit categories as string constants. Each string equals the text after Unit_Type_ in
 * its member name, except Unit_Type_Beluchtings_Volume, whose string is 'Beluchtingsvolume' with
 * no underscore. Code that compares category strings must use the exact value, so changing one of
 * these strings changes the key for every comparison that uses this constant.
 */
namespace TorvoVo.DataModel
{
    public static class UnitConstant
    {
        public const string Unit_Type_Length = "Length";
        public const string Unit_Type_Concentration = "Concentration";
        public const string Unit_Type_Weight = "Weight";
        public const string Unit_Type_Pressure = "Pressure";
        public const string Unit_Type_Time = "Time";
        public const string Unit_Type_SurfaceArea = "SurfaceArea";
        public const string Unit_Type_FlowOrLoad = "FlowOrLoad";
        public const string Unit_Type_Volume = "Volume";
        public const string Unit_Type_Beluchtings_Volume = "Beluchtingsvolume";
        public const string Unit_Type_Chance = "Chance";
        public const string Unit_Type_Speed = "Speed";
        public const string Unit_Type_MassFlow = "MassFlow";
        public const string Unit_Type_Frequency = "Frequency";
        
    }
}

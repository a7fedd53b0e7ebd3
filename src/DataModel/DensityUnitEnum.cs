/*
 * Holds the density unit labels, mass per volume, as string constants.
 */
namespace TorvoVo.DataModel
{
    public struct DensityUnitEnum
    {
        public const string mg_l = "mg/l";
        public const string g_l = "g/l";
        public const string kg_m3 = "kg/m3";
    }
}

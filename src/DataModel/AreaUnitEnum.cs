/*
 * Holds the area unit labels, from square centimetre to hectare, as string constants.
 */
namespace TorvoVo.DataModel
{
    public struct AreaUnitEnum
    {
        public const string cm2 = "cm2";
        public const string m2 = "m2";
        public const string are = "are";
        public const string ha = "ha";
    }
}

/*
 * Holds metric and imperial length unit labels as string constants; the nautical mile label
 * contains a dot and a space.
 */
namespace TorvoVo.DataModel
{
    public struct LengthUnitEnum
    {
        public const string mm = "mm";
        public const string cm = "cm";
        public const string inch = "inch";
        public const string m = "m";
        public const string hm = "hm";
        public const string km = "km";
        public const string mile = "mile";
        public const string naut_mile = "naut. mile";
    }
}

/*
 * Holds the volume unit labels ml, l and m3 as constants.
 */
namespace TorvoVo.DataModel
{
    public struct VolumeUnitEnum
    {
        public const string ml = "ml";
        public const string l = "l";
        public const string m3 = "m3";
    }
}

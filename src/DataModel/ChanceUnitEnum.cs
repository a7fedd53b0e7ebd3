/*
 * Holds the three unit label strings used for chance values.
 */
namespace TorvoVo.DataModel
{
    public struct ChanceUnitEnum
    {
        public const string o__ = "--";
        public const string o_o = "o/o";
        public const string o_oo = "o/oo";
    }
}

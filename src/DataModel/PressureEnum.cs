/*
 * Holds the pressure unit labels; N/m2 and Pa name the same quantity.
 */
namespace TorvoVo.DataModel
{
    public struct PressureEnum
    {
        public const string Nm2 = "N/m2";
        public const string kPa = "kPa";
        public const string Pa = "Pa";
        public const string atm = "atm";
    }
}

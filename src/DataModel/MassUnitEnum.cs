/*
 * Holds the mass unit labels, from milligram to ton, as string constants.
 */
namespace TorvoVo.DataModel
{
    public struct MassUnitEnum
    {
        public const string mg = "mg";
        public const string g = "g";
        public const string kg = "kg";
        public const string ton = "ton";
    }
}

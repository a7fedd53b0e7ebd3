/*
 * Holds the two flow speed unit labels as string constants.
 */
namespace TorvoVo.DataModel
{
    public struct FlowRateUnitEnum
    {
        public const string m_s = "m/s";
        public const string km_uur = "km/uur";
    }
}

/*
 * Holds frequency unit labels written as one over a time unit, from seconds upward, as string
 * constants.
 */
namespace TorvoVo.DataModel
{
    public struct FrequencyEnum
    {
        public const string s = "1/s";
        public const string min = "1/min";
        public const string uur = "1/uur";
        public const string dag = "1/dag";
        public const string week = "1/week";
        public const string maand = "1/maand";
        public const string jaar = "1/jaar";
    }
}

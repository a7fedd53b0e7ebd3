/*
 * Holds mass rate unit labels: kg, g and mg per s, u and d, plus ton/jaar and a separate 'v.e.'
 * label.
 */
namespace TorvoVo.DataModel
{
    public struct WeightUnitEnum
    {
        public const string kg_s = "kg/s";
        public const string g_s = "g/s";
        public const string mg_s = "mg/s";

        public const string kg_u = "kg/u";
        public const string g_u = "g/u";
        public const string mg_u = "mg/u";

        public const string kg_d = "kg/d";
        public const string g_d = "g/d";
        public const string mg_d = "mg/d";

        public const string ton_jaar = "ton/jaar";

        public const string ve = "v.e.";
    }
}

/*
 * Holds volume flow unit labels in three groups, per s, per u and per d, each in m3, l and ml.
 */
namespace TorvoVo.DataModel
{
    public struct VolumeRateUnitEnum
    {
        public const string m3_s = "m3/s";
        public const string l_s = "l/s";
        public const string ml_s = "ml/s";

        public const string m3_u = "m3/u";
        public const string l_u = "l/u";
        public const string ml_u = "ml/u";

        public const string m3_d = "m3/d";
        public const string l_d = "l/d";
        public const string ml_d = "ml/d";
    }
}

/*
 * Holds the time unit label strings, seconde through jaar, as constants.
 */
namespace TorvoVo.DataModel
{
    public struct TimeEnum
    {
        public const string seconde = "seconde";
        public const string minuut = "minuut";
        public const string uur = "uur";
        public const string dag = "dag";
        public const string jaar = "jaar";
    }
}

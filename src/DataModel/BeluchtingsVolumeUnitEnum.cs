/*
 * Holds the only unit label for this volume kind: cubic metre.
 */
namespace TorvoVo.DataModel
{
    public struct BeluchtingsVolumeUnitEnum
    {
        public const string m3 = "m3";
    }
}

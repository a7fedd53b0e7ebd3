/*
 * Lists extinguishing agents with explicit values 0 to 3, each carrying a display description.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TBlusStof
    {
        [Description("Niet ingevuld")]
        bsNietIngevuld = 0,
        [Description("Geen")]
        bsGeen = 1,
        [Description("Schuim")]
        bsSchuim = 2,
        [Description("Water")]
        bsWater = 3
    }
}

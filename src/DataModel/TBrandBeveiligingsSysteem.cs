/*
 * Lists fire protection systems with explicit values 0 to 4 and descriptions; bbsSchuimSprinkler
 * is its own value, not a flag combination.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TBrandBeveiligingsSysteem
    {
        [Description("Niet ingevuld")]
        bbsNietinGevuld = 0,
        [Description("Geen")]
        bbsGeen = 1,
        [Description("Sprinkler")]
        bbsSprinkler = 2,
        [Description("Schuim")]
        bbsSchuim = 3,
        [Description("SchuimSprinkler")]
        bbsSchuimSprinkler = 4
    }
}

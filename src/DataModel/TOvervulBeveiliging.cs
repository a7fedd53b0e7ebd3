/*
 * Lists overfill protection levels with explicit values 0 to 3, each carrying a display
 * description.
 */
using System.ComponentModel;
namespace TorvoVo.DataModel
{
    public enum TOvervulBeveiliging
    {
        [Description("Niet ingevuld")]
        obNietIngevuld = 0,
        [Description("Dubbel onafhankelijk")]
        DubbelOnafhankelijk = 1,
        [Description("Enkelvoudig")]
        Enkelvoudig = 2,
        [Description("Geen")]
        GeenBeveiliging = 3
    }
}

/*
 * Lists TSkimmerAfvoerset choices, 0 to 2, with display descriptions.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TSkimmerAfvoerset
    {
        [Description("Niet ingevuld")]
        sasNietIngevuld = 0,
        [Description("Automatisch")]
        Automatisch = 1,
        [Description("Handmatig")]
        Handmatig = 2
    }
}

/*
 * Lists load or unload choices with explicit values 0 to 2 and descriptions.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TLadenOfLossen
    {
        [Description("Niet ingevuld")]
        llNietIngevuld = 0,
        [Description("Laden")]
        Laden = 1,
        [Description("Lossen")]
        Lossen = 2
    }
}

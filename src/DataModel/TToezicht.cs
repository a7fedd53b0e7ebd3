/*
 * Lists TToezicht levels with explicit values 0 to 4; 0 is the unset default, and each member
 * carries a display description.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TToezicht
    {
        [Description("Niet ingevuld")]
        tzNietINgevuld = 0,
        [Description("Toezicht & backup")]
        toezicht_backup = 1,
        [Description("Gegarandeerd")]
        Gegarandeerd = 2,
        [Description("Beperkt")]
        Beperkt = 3,
        [Description("Geen")]
        GeenToezicht = 4
    }
}

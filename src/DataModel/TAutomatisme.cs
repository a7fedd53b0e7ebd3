/*
 * Lists automation states with explicit values 0 to 4 and display descriptions; 0, 'Niet
 * ingevuld', is also the value of any unset field.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TAutomatisme
    {
        [Description("Niet ingevuld")]
        taNietIngevuld = 0,
        [Description("Niet van toepassing")]
        taNietVanToepassing = 1,
        [Description("Niet aanwezig")]
        NietAanwezig = 2,
        [Description("Niet automatisch")]
        Niet_automatisch = 3,
        [Description("Automatisch")]
        ZijnAutomatisch = 4
    }
}

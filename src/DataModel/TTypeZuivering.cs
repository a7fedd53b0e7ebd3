/*
 * Lists TTypeZuivering choices with explicit values 0 to 2 and display descriptions.
 */
using System.ComponentModel;
namespace TorvoVo.DataModel
{
    public enum TTypeZuivering
    {
        [Description("Niet ingevuld")]
        tzuNietIngevuld = 0,
        [Description("Aeroob hoogbelast")]
        AeroobHoogbelast = 1,
        [Description("Aeroob laagbelast")]
        AeroobLaagbelast = 2
    }
}

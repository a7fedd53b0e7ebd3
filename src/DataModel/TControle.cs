/*
 * Lists control modes with explicit values 0 to 3 and descriptions; the trailing comments say
 * which equipment each mode applies to.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TControle
    {
        [Description("Niet ingevuld")]
        tcNietINgevuld = 0,
        [Description("Volledig automatisch")]                       // afsluiters
        tcVolledigAuto = 1,
        [Description("Automatische niveaucontrole")]                // pompen
        tcNiveauAuto = 2,
        [Description("Volledig handbediend")]                       // zowel afsluiters als pompen
        tcVolledigHand = 3
    }
}

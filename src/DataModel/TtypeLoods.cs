/*
 * Lists TTypeLoods choices with explicit values 0 to 5 and descriptions; CPR15_1 and CPR15_2
 * display as PGS 15 labels.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TTypeLoods
    {
        [Description("Niet ingevuld")]
        tlNietIngevuld = 0,
        [Description("Loods")]
        loods = 1,
        [Description("Buitenopslag")]
        buitenopslag = 2,
        [Description("PGS 15, < 10 ton")]
        CPR15_1 = 3,
        [Description("PGS 15, > 10 ton")]
        CPR15_2 = 4,
        [Description("CPR15-3 (oud)")]
        CPR15_3 = 5
    }
}

/*
 * Lists scenario kinds numbered from 1 in declared order, so OVERVULLEN is 1 and SCE_KRAKEN is 39.
 * No member has the value 0, which is what an unset field holds. Casting an int outside 1 to 39
 * yields an unnamed value, and inserting a member renumbers every member after it.
 */
namespace TorvoVo.DataModel
{
    public enum TScenarios
    {
        OVERVULLEN = 1,
        CONTINUFALEN,
        INSTANTAANFALEN,
        SPIGOT,
        TOPPING,
        OVERSLAG,
        FALENVERBINDING,
        AANVARINGGEMEERDSCHIP,
        LEKKAGEVERBINDING,
        OVERVULLENSCHEEPSTANK,
        FALEN_VERPAKKING,
        FALEN_TA,
        FALEN_OVERSLAGVERBINDING_TA,
        LEK_OVERSLAGVERBINDING_TA,
        OVERVULLEN_TA,
        FALEN_SKW,
        OVERVULLEN_SKW,
        FALENOVERSLAGVERBINDING_SKW,
        LEKOVERSLAGVERBINDING_SKW,
        WARMTEWISSELAARINTERNLEK,
        WARMTEWISSELAARINTERNBREUK,
        WARMTEWISSELAARMANTELLEK,
        WARMTEWISSELAARMANTELBREUK,
        INCORRECTAANSLUITEN,
        KLEINEBRAND,
        GROTEBRAND,
        DOMINOBRAND,
        MAXLOODSBRAND,
        USERDEF,
        OVERSLAGSCHIPAANVARINGGEMEERDSCHIPkl,
        TOPPINGBrand,
        LEIDINGBREUK,
        LEIDINGLEK,
        Overstroom,
        ToppingOverstroom,
        ToppingOverstroomBrand,
        Fire,
        FireBleve,
        SCE_KRAKEN
    }
}

/*
 * Lists fire extinguishing installation types, each with a display description. Only the first
 * member has an explicit value, 0. The rest count upward in declared order, so sprinklers is 1 and
 * HiEx_inside_air is 10. Reordering or inserting members changes the number of every later member.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TBlusInstallatie
    {
        [Description("Niet ingevuld")]
        biNietIngevuld = 0,
        [Description("Sprinklers")]
        sprinklers,
        [Description("Deluge")]
        deluge,
        [Description("Automatische gasblusinstallatie")]
        automatische_gasblusinstallatie,
        [Description("Lokale brandweer + droog deluge")]
        lokale_brandweer_droog_deluge,
        [Description("Hi-Ex")]
        HiEx,
        [Description("Bedr.brandw deluge blussing")]
        bedrijfsbrandweer_deluge,
        [Description("Bedr.brandweer droge blussing")]
        bedrijfsbrandweer_droog,
        [Description("Bedrijfsbrandweer + binnenaanval(6 min)")]
        bedrijfsbrandweer_binnenaanval_6_min,
        [Description("Bedrijfsbrandweer + binnenaanval(15 min)")]
        bedrijfsbrandweer_binnenaanval_15_min,
        [Description("Hi-Ex + inside air")]
        HiEx_inside_air,
    }
}

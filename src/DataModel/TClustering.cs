/*
 * Lists clustering options with explicit values 0 to 3; 0 is the 'Niet ingevuld' default, and
 * every member has a description.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TClustering
    {
        [Description("Niet ingevuld")]
        clusNietIngevuld = 0,
        [Description("Geen")]
        GeenClustering = 1,
        [Description("Boxcontainers")]
        Boxcontainers = 2,
        [Description("Pallets")]
        Pallets = 3
    }
}

/*
 * Maps channel size choices to explicit integer factors 2, 3 and 10, each with a description.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum FactorForChannel
    {
        [Description("Groot")]
        Groot = 2,
        [Description("Middel")]
        Middel = 3,
        [Description("Klein")]
        Klein = 10
    }
}

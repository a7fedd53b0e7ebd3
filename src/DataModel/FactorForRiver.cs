/*
 * Maps river size choices to explicit integer factors 1, 6 and 30, each with a description.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum FactorForRiver
    {
        [Description("Groot")]
        Groot = 1,
        [Description("Middel")]
        Middel = 6,
        [Description("Klein")]
        Klein = 30
    }
}

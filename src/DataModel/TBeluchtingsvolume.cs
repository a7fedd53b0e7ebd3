/*
 * Chooses between the default volume rule, 0, and an own value, 1.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TBeluchtingsvolume
    {
        [Description("10% van Cap. in ve")]
        DefaultValue = 0,
        [Description("Eigen waarde")]
        OwnValue = 1
    }
}

/*
 * Maps False to 0 and True to 1, described as Nee and Ja.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TTrueFalse
    {
        [Description("Nee")]
        False = 0,
        [Description("Ja")]
        True = 1
    }
}

/*
 * Lists flow-through modes with explicit values 0 to 2 and descriptions.
 */
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public enum TDoorstroming
    {
        [Description("Niet ingevuld")]
        tdNietingevuld = 0,
        [Description("PropStroom")]
        PropStroom = 1,
        [Description("GemengdeBatch")]
        GemengdeBatch = 2
    }
}

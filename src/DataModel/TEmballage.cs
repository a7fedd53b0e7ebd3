/*
 * Lists packaging kinds as a serializable enum with explicit values 0 to 7, each tagged with a
 * description; liquid and solid containers are separate members, 6 and 7.
 */
using System;
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    [Serializable]
    public enum TEmballage
    {
        [Description("Niet ingevuld")]
        twNietIngevuld = 0,
        [Description("Zakken")]
        twZakken = 1,
        [Description("Vaten")]
        twVaten = 2,
        [Description("Bigbags")]
        twBigbags = 3,
        [Description("IBC")]
        twIBC = 4,
        [Description("Tanktainer")]
        twTanktainers = 5,
        [Description("Container (vloeistof)")]
        twContainerVloeistof = 6,
        [Description("Container (vaste stof)")]
        twContainerVasteStof = 7
    }
}

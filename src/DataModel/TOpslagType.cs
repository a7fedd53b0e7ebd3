/*
 * Lists storage types as a serializable enum with explicit values 0 to 5; most members are tagged
 * with a display description.
 */
using System;

using System.ComponentModel;
namespace TorvoVo.DataModel
{
    [Serializable]
    public enum TOpslagType
    {
        [Description("Niet ingevuld")]
        otNietIngevuld = 0,
        Enkelwandig = 1,
        [Description("Eenvoudige beschermwand")]
        EenvoudigeBeschermwand = 2,
        DoubleContainment = 3,
        [Description("Full containment")]
        FullContainment = 4,
        [Description("Custom")]
        Custom = 5
    }
}

/*
 * Lists pump operation types as a serializable enum. Its values are 0 and 2 to 7, and no member
 * has the value 1. Several member names match TAfsluiterSet members with the same numbers but
 * different descriptions.
 */
using System;

using System.ComponentModel;
namespace TorvoVo.DataModel
{
    [Serializable]
    public enum TPompType
    {
        [Description("Niet ingevuld")]
        NietIngevuld = 0,
        [Description("Handbediend (bij put)")]
        HandafsluiterGesloten = 2,
        [Description("Handbediend (op afstand)")]
        HandafsluiterOpen = 3,
        [Description("Automatisch (enkelvoudige niveaucontrole)")]
        AutoAfsluiter = 4,
        [Description("Automatisch (dubbele niveauconrole)")]
        AfvoerOpen = 5,
        [Description("Handbediend op afstand (pomp uit)")]
        HandafsluiterPompUit = 6,
        [Description("Automatisch (pomp uit)")]
        AutoPompUit = 7
    }
    
}

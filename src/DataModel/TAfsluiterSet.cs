/*
 * Lists valve settings as a serializable enum with explicit values 0 to 5; zero is the 'Niet
 * ingevuld' default, and each member carries a display description.
 */
using System;
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    [Serializable]
    public enum TAfsluiterSet
    {
        [Description("Niet ingevuld")]
        NietIngevuld = 0,
        [Description("Geen afvoer")]
        GeenAfvoer = 1,
        [Description("Handbediend (gesloten)")]
        HandafsluiterGesloten = 2,
        [Description("Handbediend (open)")]
        HandafsluiterOpen = 3,
        [Description("Automatisch")]
        AutoAfsluiter = 4,
        [Description("Afvoer zonder afsluiter")]
        AfvoerOpen = 5
    }
    
}

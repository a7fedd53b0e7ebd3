/*
 * Holds five string constants used like enum members, each value being the readable text rather
 * than a number.
 */
namespace TorvoVo.DataModel
{
    public struct AfsluiterDoorstromenEnum
    {
        public const string Geenafvoer = "Geen afvoer";
        public const string gesloten = "Handbediend (gesloten)";
        public const string open = "Handbediend (open)";
        public const string Automatisch = "Automatisch";
        public const string Afvoerzonderafsluiter = "Afvoer zonder afsluiter";
    }
}

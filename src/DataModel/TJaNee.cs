/*
 * Two yes/no enums; Ja is 1 in TJaNee but 0 without ni.
 */
namespace TorvoVo.DataModel
{
    public enum TJaNee
    {
        ni,    // Niet ingevuld
        Ja,
        Nee
    }

    public enum TJaNeeWithoutNi
    {
        Ja = 0,
        Nee
    }
}

/*
 * Picks which text a node's bottom label shows; values start at 1.
 */
namespace TorvoVo.DataModel
{
    public enum UnitBottomLabelType
    {
        ShortName = 1,
        Name = 2,
        Description = 3
    }
}

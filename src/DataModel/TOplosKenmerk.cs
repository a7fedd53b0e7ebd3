/*
 * Lists TOplosKenmerk values, numbered from zero in declared order.
 */
namespace TorvoVo.DataModel
{
    public enum TOplosKenmerk
    {
        okOnbekend,
        okGas,
        okOplosser,
        okZinker,
        okDrijver
    }
}

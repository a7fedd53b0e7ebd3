/*
 * Lists TAlgKenmerk values, numbered from zero in declared order.
 */
namespace TorvoVo.DataModel
{
    public enum TAlgKenmerk
    {
        akOnbekend,
        akUser,
        akSysteem,
        akUserSys,
        akCalc
    }
}

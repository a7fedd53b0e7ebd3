namespace TorvoVo.DataModel
{
    /// <summary>
    /// Acid/base reaction of a substance as stored in Components.ZbFlag; the values are
    /// PhConstant.ZB_FLAG_ZUUR and ZB_FLAG_BASE.
    /// </summary>
    public enum TzbType
    {
        ZuurReactie = 1,
        BaseReactie = 2
    }
}

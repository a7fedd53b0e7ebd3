namespace TorvoVo.nodes
{
    /// <summary>
    /// Result codes of ProteusUnitNode.BerekenOntwikkelingen; Succes is the 0 the other unit
    /// calculations return on success.
    /// </summary>
    public enum DALDAVELErrors
    {
        Succes = 0,
        eQMFTPathError = 1
    }
}

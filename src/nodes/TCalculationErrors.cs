namespace TorvoVo.nodes
{
    /// <summary>
    /// Error codes of the bulk storage calculation; its success code is 0.
    /// </summary>
    public enum TCalculationErrors
    {
        NotAllUnitsConnected = 1
    }
}

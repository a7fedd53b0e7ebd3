namespace TorvoVo.DataModel
{
    /// <summary>
    /// Result codes of a treatment unit's calculation. The values are those RWZINode returns for
    /// the same outcomes: 0 when the scenario was handled, 7 when it could not be calculated on.
    /// </summary>
    public enum TCalcResult
    {
        WorkingScenario = 0,
        CalcNotSupported = 7
    }
}

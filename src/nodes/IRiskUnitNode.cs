namespace TorvoVo.nodes
{
    /// <summary>
    /// Marks a unit where a release starts (a risk unit); the calculation needs at least one.
    /// </summary>
    public interface IRiskUnitNode
    {
    }
}

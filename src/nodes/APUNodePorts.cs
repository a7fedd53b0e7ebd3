namespace TorvoVo.nodes
{
    /// <summary>
    /// The port roles a unit passes a release on through. The values index APUNode.PortsIndex and
    /// are the sub-paths QMFT.AppendPathSuccess records ([O], [B], [D]).
    /// </summary>
    public enum APUNodePorts
    {
        Overstromen = 0,
        Bufferen = 1,
        Doorstromen = 2
    }
}

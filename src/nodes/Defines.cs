namespace TorvoVo.nodes
{
    /// <summary>
    /// Codes shared by the flow unit calculations.
    /// </summary>
    public static class Defines
    {
        /// <summary>
        /// Result codes of a flow unit's calculation; success is 0.
        /// </summary>
        public enum SimulatieCode
        {
            /// <summary>
            /// The path of a release could not be extended to the next unit.
            /// </summary>
            ErrorTooComplex = 1
        }
    }
}

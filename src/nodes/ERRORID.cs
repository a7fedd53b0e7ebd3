namespace TorvoVo.nodes
{
    /// <summary>
    /// Error codes of the packaged-goods ship calculation; its success code is 0.
    /// </summary>
    public enum ERRORID
    {
        /// <summary>
        /// The path of a release could not be extended to the next unit.
        /// </summary>
        ErrGetBubble = 1
    }
}

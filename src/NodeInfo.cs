/*
 * Holds a width and a height as decimal values.
 */
namespace TorvoVo
{
    internal struct NodeInfo
    {
        public decimal Width;
        public decimal Height;
    }
}

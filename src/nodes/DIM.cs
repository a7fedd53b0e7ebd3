namespace TorvoVo.nodes
{
    /// <summary>
    /// Table dimensions of the packaged-goods ship calculation.
    /// </summary>
    public static class DIM
    {
        /// <summary>
        /// Packaging kinds on a ship. The values index the packaging failure tables of
        /// Constant.TSSC, in the order Constant.GetIndexByName gives them (1 zakfalen ... 10
        /// boxcontainerfalenliq).
        /// </summary>
        public enum SchipStuk
        {
            ZAKKEN_GEENPALLETS = 1,
            VATEN_GEENPALLETS = 2,
            BIGBAGS_GEENPALLETS = 3,
            IBC_GEENPALLETS = 4,
            TANKTAINER_VLOEISTOF = 5,
            TANKTAINER_VASTESTOF = 6,
            ZAKKEN_PALLETS = 7,
            VATEN_PALLETS = 8,
            ZAKKEN_DROOGECON_ = 9,
            VATEN_DROOGECON_ = 10
        }
    }
}

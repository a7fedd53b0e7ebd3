/*
 * Specializes the generic container editor for bulk storage: one unit button creates storage tank
 * nodes.
 */
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>Editor of the tanks of a bulk storage unit.</summary>
    public class BulkopslagForm : ContainerUnitForm<BulkOpslagNode, BulkOpslagTankNode>
    {
        public BulkopslagForm()
        {
            AddUnitButton(GeneralForm.Node_StorageTank, images.MR_BOTANK, () => new BulkOpslagTankNode());
        }

        /// <summary>
        /// The cast assumes the data passed in is OpslagTankData; any other data type throws.
        /// </summary>
        protected override void ShowButtons(APUData data)
        {
            ((OpslagTankData)data).showButton();
        }
    }
}

/*
 * Edits the storage sections inside a parcel storage unit; its one toolbar button adds a new,
 * empty section node.
 */
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>Editor of the storage sections of a parcel storage unit.</summary>
    public class StukgoedopslagForm : ContainerUnitForm<StukgoedOpslagNode, OpslagsectieNode>
    {
        public StukgoedopslagForm()
        {
            AddUnitButton(GeneralForm.Node_StorageSection, images.MR_Opslagsectie, () => new OpslagsectieNode());
        }

        /// <summary>
        /// The cast expects section data, so any other APUData makes it throw.
        /// </summary>
        protected override void ShowButtons(APUData data)
        {
            ((OpslagsectieData)data).showButton();
        }
    }
}

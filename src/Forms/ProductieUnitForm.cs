/*
 * Fills the production-unit editor with three add buttons, each with a caption, an image and a
 * factory for a new batch reactor, continuous reactor or filling unit node. ShowButtons calls
 * showButton on data of any of these three types and passes over other data.
 */
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>Editor of the reactors and filling units of a production unit.</summary>
    public class ProductieUnitForm : ContainerUnitForm<ProductieUnitNode, ProdInstUnitNode>
    {
        public ProductieUnitForm()
        {
            AddUnitButton(GeneralForm.Node_BatchReactor, images.MR_BATCH, () => new BatchReactorNode());
            AddUnitButton(GeneralForm.Node_Continuousreactor, images.MR_CONTINU, () => new ContinuReactorNode());
            AddUnitButton(GeneralForm.Node_Fillingunit, images.MR_AFVUL, () => new AfvulUnitNode());
        }

        protected override void ShowButtons(APUData data)
        {
            (data as BatchReactorData)?.showButton();
            (data as ContinuReactorData)?.showButton();
            (data as AfvulUnitData)?.showButton();
        }
    }
}

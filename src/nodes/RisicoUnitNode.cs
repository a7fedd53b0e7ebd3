/*
 * Base class for risk-unit nodes. It keeps an owner reference that is not serialized. Its default
 * BerekenBasisscenarios only logs, adds no scenarios and returns 0, and its context menu offers
 * Copy with Paste disabled.
 */
namespace TorvoVo.nodes
{
    using Northwoods.Go;
    using TorvoVo.BaseModel;
    using TorvoVo.DataModel;
    using TorvoVo.DataUtils;
    using TorvoVo.Utils;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class RisicoUnitNode : APUNode, IRiskUnitNode
    {
        /// <summary>
        /// Not serialized, so after deserialization Owner is null until SetOwner is called again.
        /// </summary>
        [NonSerialized]
        private APUNode _owner;

        public APUNode Owner
        {
            get { return _owner; }
        }

        public void SetOwner(APUNode owner)
        {
            _owner = owner;
        }

        public virtual int BerekenBasisscenarios(ref List<QMFT> RescQMFT, QMFT BasisQMFT)
        {
            CalculationLog.LogMethodName(this.data.naam.propertyValue, BasisQMFT); 
            return 0;
        }

        /// <summary>
        /// Overview views get no menu. Other views must implement IGraphView, because the Copy
        /// handler is bound to that interface's Copy_Command.
        /// </summary>
        public override GoContextMenu GetContextMenu(GoView view)
        {
            // if the view is an overview then we don't want a menu at all
            if (view is GoOverview) return null;

            GoContextMenu menu = new GoContextMenu(view);

            IGraphView o = view as IGraphView;

            GoUtils.AddMenuItem(menu, Resources.MainForm.Tsmi_Copy_Text, new EventHandler(o.Copy_Command));
            GoUtils.AddMenuItem(menu, Resources.MainForm.Tsmi_Paste_Text, null).Enabled = false;
            return menu;
        }
    }
}

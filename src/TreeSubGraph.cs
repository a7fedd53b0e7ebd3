/*
 * A group node that draws its members on a yellow-green background with a gray border and no
 * margins. Its port is not drawn, and no link may start from it. Its context menu, which an
 * overview does not get, offers grouping and ungrouping of the selection. Both handlers find the
 * GraphView the menu belongs to and let that view do the work.
 */
using Northwoods.Go;
using TorvoVo.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorvoVo
{
    #region TreeSubGraph Can Resize Or Move

    [Serializable]
    public class TreeSubGraph : GoSubGraph
    {
        public TreeSubGraph()
        {
            LabelSpot = 2;
            Opacity = 1;
            BackgroundColor = Color.GreenYellow;
            TopLeftMargin = new SizeF(0,0);
            BottomRightMargin = new SizeF(0, 0);
            BorderPenColor = Color.Gray;
        }

        protected override GoPort CreatePort()
        {
            var goPort = new GoPort()
            {
                IsValidFrom = false,
                Style = GoPortStyle.None,
                FromSpot = GoObject.NoSpot,
                ToSpot = GoObject.NoSpot,
            };

            return goPort;
        }
        public override GoContextMenu GetContextMenu(GoView view)
        {
            if (view is GoOverview)
            {
                return null;
            }

            var cm = new GoContextMenu(view);

            var tsmiGroepeer = cm.AddMenuItem(Resources.MainForm.Tsmi_Groepeer_Text, GroupUnits_Click);

            // First and Last differ only when at least two objects are selected; an empty
            // selection gives null for both, so grouping stays disabled.
            if (view != null && view.Selection != null && view.Selection.First != view.Selection.Last)
            {
                tsmiGroepeer.Enabled = true;
            }
            else
            {
                tsmiGroepeer.Enabled = false;
            }

            var tsmiOngroepeer = cm.AddMenuItem(Resources.MainForm.Tsmi_Ongroepeer_Text, UnGroupUnits_Click);
            tsmiOngroepeer.Enabled = false;

            if (view != null && view.Selection != null)
            {
                // Ungrouping is enabled as soon as any selected object is a group of any subgraph
                // type, not only a TreeSubGraph.
                if (view.Selection.Any(o => o is GoSubGraph))
                {
                    tsmiOngroepeer.Enabled = true;
                }
            }

            return cm;
        }

        private void GroupUnits_Click(object sender, EventArgs e)
        {
            var view = GoContextMenu.FindView(sender as ToolStripMenuItem);

            if (view != null)
            {
                (view as GraphView).MakeSubGraph(typeof(TreeSubGraph));
            }
        }

        private void UnGroupUnits_Click(object sender, EventArgs e)
        {
            var view = GoContextMenu.FindView(sender as ToolStripMenuItem);

            if (view != null)
            {
                (view as GraphView).UnGroupUnits();
            }
        }
    }
    #endregion
}

// Stand-in for the diagram library used by the program (Northwoods.Go): the mouse tools of a view.
namespace Northwoods.Go
{
    using System;
    using System.Linq;

    /// <summary>
    /// A way of handling the mouse in a view (dragging, drawing a link, ...). The view offers a
    /// mouse gesture to its tools; the first that can start handles it until it stops.
    /// </summary>
    public abstract class GoTool
    {
        protected GoTool(GoView view)
        {
            this.View = view;
        }

        public GoView View { get; }

        /// <summary>Whether the tool takes the gesture that starts with the view's last input.</summary>
        public virtual bool CanStart() => false;

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void DoMouseDown()
        {
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
        }
    }

    /// <summary>Moves (or copies) the selected objects.</summary>
    public class GoToolDragging : GoTool
    {
        public GoToolDragging(GoView view)
            : base(view)
        {
        }

        /// <summary>
        /// The objects that move when <paramref name="coll"/> is dragged: those not inside another
        /// of them and, when <paramref name="move"/>, the links that join two of them.
        /// </summary>
        public virtual GoSelection ComputeEffectiveSelection(IGoCollection coll, bool move)
        {
            GoSelection result = new GoSelection(null);
            foreach (GoObject obj in coll)
            {
                if (!coll.Any(o => o != obj && obj.IsChildOf(o)))
                {
                    result.Add(obj);
                }
            }
            if (move)
            {
                foreach (GoNode node in result.OfType<GoNode>().ToList())
                {
                    foreach (IGoLink link in node.Links)
                    {
                        GoObject other = link.GetOtherNode(node)?.GoObject;
                        GoObject linkObj = link.GoObject;
                        if (other != null && result.Any(o => o == other || other.IsChildOf(o)) && !result.Any(o => linkObj.IsChildOf(o)))
                        {
                            result.Add(linkObj);
                        }
                    }
                }
            }
            return result;
        }
    }

    /// <summary>Base of the tools that draw a new link or move an end of a link.</summary>
    public abstract class GoToolLinking : GoTool
    {
        protected GoToolLinking(GoView view)
            : base(view)
        {
        }

        /// <summary>
        /// Whether a link may go from <paramref name="fromPort"/> to <paramref name="toPort"/>:
        /// the ports allow it, join two different nodes, and a single-link port has no link yet.
        /// </summary>
        public virtual bool IsValidLink(IGoPort fromPort, IGoPort toPort)
        {
            GoPort from = fromPort as GoPort;
            GoPort to = toPort as GoPort;
            if (from == null || to == null || !from.IsValidFrom || !to.IsValidTo || from.Node == to.Node)
            {
                return false;
            }
            return !(from.IsValidSingleLink && from.LinksCount > 0) && !(to.IsValidSingleLink && to.LinksCount > 0);
        }

        /// <summary>Adds a link of the view's <see cref="GoView.NewLinkClass"/> from <paramref name="fromPort"/> to <paramref name="toPort"/>.</summary>
        public virtual IGoLink CreateLink(IGoPort fromPort, IGoPort toPort)
        {
            IGoLink link = (IGoLink)Activator.CreateInstance(this.View.NewLinkClass);
            if (link is GoLabeledLink labeled)
            {
                labeled.Orthogonal = this.View.NewGoLabeledLink.Orthogonal;
            }
            link.FromPort = fromPort;
            link.ToPort = toPort;
            this.View.Document.Add(link.GoObject);
            return link;
        }
    }

    /// <summary>Draws a new link from port to port.</summary>
    public class GoToolLinkingNew : GoToolLinking
    {
        public GoToolLinkingNew(GoView view)
            : base(view)
        {
        }
    }

    /// <summary>Moves an end of a selected link to another port.</summary>
    public class GoToolRelinking : GoToolLinking
    {
        public GoToolRelinking(GoView view)
            : base(view)
        {
        }
    }
}

using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Utils
{
    /// <summary>
    /// The help of a unit, looked up in HelpKeywords by the unit's class name: the key
    /// "&lt;class name&gt;" holds its help keyword and "&lt;class name&gt;Htm" its page in the
    /// help file. A unit without its own entries gets the help of the diagram view.
    /// </summary>
    public static class HelpHelper
    {
        /// <summary>The help file page of the unit (e.g. "x.htm").</summary>
        public static string GetHelpHtmlForMainform(APUNode node)
        {
            return HelpKeywords.ResourceManager.GetString(node.GetType().Name + "Htm", HelpKeywords.Culture) ?? HelpKeywords.MainForm_GraphViewHtm;
        }

        /// <summary>The help keyword of the unit, for the help index.</summary>
        public static string GetHelpKeywordForMainform(APUNode node)
        {
            return HelpKeywords.ResourceManager.GetString(node.GetType().Name, HelpKeywords.Culture) ?? HelpKeywords.MainForm_GraphView;
        }
    }
}

// Stand-in for the CustomSearchTextbox search-box control, which no registry serves here.
using System;

namespace CustomSearchTextbox
{
    /// <summary>
    /// Asks the Match handler whether one item fits the typed text.
    /// </summary>
    public class MatchEventArgs : EventArgs
    {
        public MatchEventArgs(object item, string matchText)
        {
            Item = item;
            MatchText = matchText;
        }

        /// <summary>The item to test.</summary>
        public object Item { get; }

        /// <summary>The text typed in the box.</summary>
        public string MatchText { get; }

        /// <summary>Set by the handler: the item is listed in the drop-down.</summary>
        public bool MatchResult { get; set; }

        /// <summary>Set by the handler: the text is the whole item, which becomes the selected item.</summary>
        public bool EqualResult { get; set; }
    }
}

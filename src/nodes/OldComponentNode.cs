/*
 * Holds a tree of components, where each node has a list of string-array properties and child
 * nodes of the same type. Both lists stay null until assigned.
 */
using System.Collections.Generic;

namespace TorvoVo.nodes
{
    public class OldComponentNode
    {
        private List<string[]> _Property;

        public List<string[]> Property
        {
            get { return _Property; }
            set { _Property = value; }
        }

        /// <summary>
        /// The backing field is public, so the children can be replaced without going through the
        /// property.
        /// </summary>
        public List<OldComponentNode> _SubComponents;

        public List<OldComponentNode> SubComponents
        {
            get { return _SubComponents; }
            set { _SubComponents = value; }
        }

    }
}

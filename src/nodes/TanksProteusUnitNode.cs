/*
 * Keeps a typed list of tank nodes taken from the node's stored nested graph; RefreshTankList
 * rebuilds it and Tanks exposes it read-only.
 */
using System;
using System.Collections.Generic;
using Northwoods.Go;
using TorvoVo.Utils;

namespace TorvoVo.nodes
{
    [Serializable]
    public abstract class TanksProteusUnitNode<T>:ProteusUnitNode where T : RisicoUnitNode
    {
        protected abstract List<T> SubNodeList { get; }

        public IReadOnlyList<T> Tanks => SubNodeList.AsReadOnly();

        public virtual void RefreshTankList()
        {
            // Clearing first means a null buffer leaves the list empty rather than stale.
            SubNodeList.Clear();
            if (graphDocBuffer == null) { return; }
            foreach (var one in this.ToGraphDoc())
            {
                if (one is T node)
                {
                    SubNodeList.Add(node);
                }
            }
        }
    }
}

/*
 * Adds extinguishing agent and supervision choices, both starting at "not filled in", to risk
 * units for production installations.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class ProdInstUnitData : RisicoUnitData
    {
        public PropertyDataStruct Toezicht { get; set; }

        public PropertyDataStruct BlusStof { get; set; }

        public ProdInstUnitData()
        {
            BlusStof = new PropertyDataStruct("Blusstof", TBlusStof.bsNietIngevuld.ToString(), null, APUData.BlusstofSelectionItems, null, typeof(TBlusStof));
            Toezicht = new PropertyDataStruct("Toezicht", TToezicht.tzNietINgevuld.ToString(), null, APUData.ToezichtSelectionItems, null, typeof(TToezicht));
        }
    }
}

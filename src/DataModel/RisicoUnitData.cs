/*
 * Serializable abstract base that adds nothing beyond APUData; its constructor is empty.
 */
namespace TorvoVo.DataModel {
    using System;
    
    
    [Serializable()]
    public abstract class RisicoUnitData : APUData {
        public RisicoUnitData() {
        }
    }
}

/*
 * Creates a pit unit, passing the name to the shared base.
 */
using System;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class PutData : PutOrRioolData
    {
        public PutData(string Name) : base(Name)
        { }
    }
}

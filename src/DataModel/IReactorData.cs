/*
 * Exposes name and volume as PropertyDataStruct values plus a settable ReceptenSubData table.
 */
using System.Data;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    public interface IReactorData
    {
        PropertyDataStruct naam { get; set; }
        PropertyDataStruct Volume { get; set; }
      
        DataTable ReceptenSubData { get; set; }
    }
}

using System.Collections.Generic;
using System.Data;

namespace TorvoVo.BaseModel
{
    /// <summary>
    /// Adds string-keyed register tables and a volume to the IStoffenEditor contract.
    /// </summary>
    public interface IReceptenEditor:IStoffenEditor
    {
        void SetStofenRegisters(List<KeyValuePair<string, DataTable>> stofRegisters);

        /// <summary>
        /// Het volume kan gezet en opgehaald worden.
        /// </summary>
        double Volume { get; set; }
    }
}

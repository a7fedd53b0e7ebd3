using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace TorvoVo.Utils
{
    public static class DataUtil
    {
        /// <summary>
        /// A deep copy of a [Serializable] object through binary serialization: the copy shares no
        /// object with the original (fields marked [NonSerialized] come back empty).
        /// </summary>
        public static T DeepCopy<T>(T source)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>Empties the clipboard.</summary>
        public static void ClipboardClear()
        {
            Clipboard.Clear();
        }
    }
}

/*
 * Declares a DataTable-based editor: set title and defaults, bind or create data, show it.
 */
using System.Data;

namespace TorvoVo.BaseModel
{
    public interface IStoffenEditor
    {
        void SetTitle(string title);

        void SetDefaultValue(DataTable dt);

        void BindDataSource(DataTable src);

        DataTable CreateDataSource();

        bool ShowEditor();
    }
}

/*
 * Declares a callback that takes the changed property's name and its APUData.
 */
namespace TorvoVo.DataModel
{
    public delegate void PropertyChanged(string propertyName, APUData data);
}

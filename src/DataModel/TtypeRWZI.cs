/*
 * Lists TTypeRWZI choices with explicit values 0 to 2 and display descriptions.
 */
using System.ComponentModel;
namespace TorvoVo.DataModel
{
    public enum TTypeRWZI
    {
        [Description("Niet ingevuld")]
        trNietingevuld = 0,
        [Description("Hoogbelast")]
        HoogBelast = 1,
        [Description("Laagbelast")]
        LaagBelast = 2
    }
}

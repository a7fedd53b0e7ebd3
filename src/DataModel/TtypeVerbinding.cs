using System.ComponentModel;
namespace TorvoVo.DataModel
{
    /// <summary>
    /// Zero is unset; the two connection kinds are 1 and 2.
    /// </summary>
    public enum TTypeVerbinding
    {
        [Description("Niet ingevuld")]
        tvNietingevuld = 0,
        [Description("laadarm")]
        tvlaadarm = 1,			    // laad device in onderwaterschip
        [Description("laadslang")]
        tvlaadslang = 2			    // laadslang op dek
    }
}

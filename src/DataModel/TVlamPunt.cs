/*
 * Orders flash point classes K1 to K4 after the unset 0.
 */
namespace TorvoVo.DataModel
{
    public enum TVlamPunt
    {
       // <22.8     22.8-ph1,     ph1-ph2   >ph2
        Knietingevuld = 0,
        K1, 
        K2,
        K3,
        K4
    }
}

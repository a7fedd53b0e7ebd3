namespace TorvoVo.DataModel
{
    /// <summary>
    /// Zero is scGeen, which the inline comment equates with water, so an unset field reads as
    /// that.
    /// </summary>
    public enum Tstofcat 
    {
        scGeen = 0,    //geen = water
        scGas = 1,    // gas
        scLiq = 2,
        scExpl = 3,   // explosief   
        scTVP = 4,
    }
}

namespace TorvoVo.BaseModel
{
    /// <summary>
    /// Het baseModel moet losgekoppeld worden van de GUI.
    /// Hier is voorzien in de interface, die het GUI-model moet hernieuwen.
    /// </summary>
    public interface IAPUData
    {
        /// <summary>
        /// De naam van het object ophalen
        /// </summary>
        /// <returns>De naam van het object</returns>
        string GetNaam();

        /// <summary>
        /// De omschrijving van het object ophalen
        /// </summary>
        /// <returns>De omschrijving van het object.</returns>
        string GetOmschrijving();
    }
}

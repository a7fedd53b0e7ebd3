using TorvoVo.DataModel;

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// Names of the scenarios a QMFT's scenarioID refers to.
    /// </summary>
    public static class ScenarioHelper
    {
        /// <summary>
        /// The TScenarios name of a scenario number, e.g. 3 gives "INSTANTAANFALEN". A number that
        /// is no scenario, like the -1 of a new QMFT, is returned as the number itself.
        /// </summary>
        public static string GetScenarioByNumber(int number)
        {
            return ((TScenarios)number).ToString();
        }
    }
}

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// The progress of the unit being calculated, passed as the user state of the calculation
    /// worker's ReportProgress.
    /// </summary>
    public class CustomProgress
    {
        public CustomProgress(string unitName, int progressValue)
        {
            UnitName = unitName;
            ProgressValue = progressValue;
        }

        /// <summary>The text shown for the unit (its name, possibly with details).</summary>
        public string UnitName { get; }

        /// <summary>The unit's progress in percent.</summary>
        public int ProgressValue { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TorvoVo.DataModel;
using TorvoVo.Utils;

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// The log of one calculation run. InitialLog starts a new log, the calculation steps add their
    /// lines, and Save writes the whole log to a text file in the user's app folder, replacing the
    /// log of the previous run. Lines added outside a run are kept until the next InitialLog.
    /// </summary>
    public static class CalculationLog
    {
        /// <summary>
        /// File name of the log in the user's app folder.
        /// </summary>
        public const string LogFileName = "CalculationLog.txt";

        private static readonly object syncRoot = new object();
        private static readonly StringBuilder log = new StringBuilder();
        private static Func<string, string> getShortNameById;
        private static Func<string, string> getOmschrijvingById;

        /// <summary>
        /// Starts a new log. The two lookups turn a unit's data id into its short name and its
        /// description, so that a logged QMFT names the risk unit it started from.
        /// </summary>
        public static void InitialLog(Func<string, string> shortNameById, Func<string, string> omschrijvingById)
        {
            lock (syncRoot)
            {
                getShortNameById = shortNameById;
                getOmschrijvingById = omschrijvingById;
                log.Clear();
            }
            AddWithoutDateTime(string.Format("Berekeningslog, gestart {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Adds a line with the time. With arguments the text is a composite format string, as in
        /// string.Format; without, it is taken as it is.
        /// </summary>
        public static void Add(string format, params object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            AddWithoutDateTime(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text);
        }

        public static void AddWithoutDateTime(string text)
        {
            lock (syncRoot)
            {
                log.AppendLine(text);
            }
        }

        /// <summary>
        /// Logs the name of a calculation step or unit.
        /// </summary>
        public static void LogMethodName(string name)
        {
            Add(name);
        }

        /// <summary>
        /// Logs the name of a calculation step or unit with the QMFT it works on.
        /// </summary>
        public static void LogMethodName(string name, QMFT qmft)
        {
            Add(name + " " + Describe(qmft));
        }

        /// <summary>
        /// Logs the effects found in one water system, one line per effect.
        /// </summary>
        public static void LogEntityInfo(List<Effect> effects, string waterSystemName)
        {
            AddWithoutDateTime(string.Format("Watersysteem {0}: {1} effect(en)", waterSystemName, effects == null ? 0 : effects.Count));
            if (effects == null)
            {
                return;
            }
            foreach (Effect effect in effects)
            {
                AddWithoutDateTime(string.Format("   {0}; grootte = {1}; frequentie = {2}; factor = {3}; {4}",
                    effect.effectType, effect.effectGrootte, effect.frequency, effect.WaterSystemFactor, Describe(effect.QMFT)));
            }
        }

        /// <summary>
        /// Writes the log to LogFileName in the user's app folder.
        /// </summary>
        public static void Save()
        {
            string text;
            lock (syncRoot)
            {
                text = log.ToString();
            }
            File.WriteAllText(CommonPath.GetUserAppPath(LogFileName), text, Encoding.UTF8);
        }

        private static string Describe(QMFT qmft)
        {
            if (qmft == null)
            {
                return "[geen QMFT]";
            }
            int scenario;
            string scenarioText = int.TryParse(qmft.scenarioID, out scenario) ? ScenarioHelper.GetScenarioByNumber(scenario) : qmft.scenarioID;
            return string.Format("[scenario {0}; bron {1} ({2}); pad {3}; stof {4}; F = {5}; M = {6}; V = {7}; T = {8}; {9}]",
                scenarioText, Lookup(getShortNameById, qmft.riskUnitID), Lookup(getOmschrijvingById, qmft.riskUnitID),
                qmft.Pad, qmft.Stof == null ? "" : qmft.Stof.Naam, qmft.F, qmft.M, qmft.V, qmft.T, qmft.Remark);
        }

        private static string Lookup(Func<string, string> lookup, string id)
        {
            return lookup == null || id == null ? id : lookup(id);
        }
    }
}

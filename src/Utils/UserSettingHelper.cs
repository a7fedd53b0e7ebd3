using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TorvoVo.Utils
{
    /// <summary>
    /// The user's settings, kept as "key=value" lines in the settings file given to Initialize;
    /// every change is written at once.
    /// </summary>
    public static class UserSettingHelper
    {
        private const string ShowLanguageChoiceKey = "IsShowLanguageChoice";
        private const string LanguageNameKey = "UseLanguageName";

        /// <summary>Dutch, the language of the neutral resources.</summary>
        private const string DefaultLanguageName = "nl-NL";

        private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private static string settingFilePath;

        /// <summary>Reads the settings from filePath; a missing file means all defaults.</summary>
        public static void Initialize(string filePath)
        {
            settingFilePath = filePath;
            settings.Clear();
            if (!File.Exists(filePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(filePath))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    settings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Whether the language choice is offered at start; true until the user asks not to be
        /// asked again.
        /// </summary>
        public static bool IsShowLanguageChoice
        {
            get
            {
                string value;
                bool show;
                return !settings.TryGetValue(ShowLanguageChoiceKey, out value) || !bool.TryParse(value, out show) || show;
            }
            set
            {
                settings[ShowLanguageChoiceKey] = value.ToString();
                Save();
            }
        }

        /// <summary>The culture name of the chosen language (e.g. "nl-NL", "en-GB").</summary>
        public static string UseLanguageName
        {
            get
            {
                string value;
                return settings.TryGetValue(LanguageNameKey, out value) && value.Length > 0 ? value : DefaultLanguageName;
            }
            set
            {
                settings[LanguageNameKey] = value;
                Save();
            }
        }

        private static void Save()
        {
            File.WriteAllLines(settingFilePath, settings.Select(s => s.Key + "=" + s.Value));
        }
    }
}

using System.Configuration;
using System.Globalization;

namespace TorvoVo.Utils
{
    /// <summary>Reads the appSettings of the program's App.config.</summary>
    public static class AppConfigHelper
    {
        /// <summary>The appSetting named key, or null when it is absent.</summary>
        public static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// The culture the numbers of the Constants table are written in: appSetting
        /// "P2ImportCulture" (a culture name), the invariant culture when it is absent.
        /// </summary>
        public static CultureInfo GetP2ImportCulture()
        {
            string name = GetValue("P2ImportCulture");
            return string.IsNullOrEmpty(name) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(name);
        }
    }
}

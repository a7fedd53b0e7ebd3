using System;
using System.IO;

namespace TorvoVo.Utils
{
    /// <summary>Writes the program's error log in the per-user app folder.</summary>
    public static class LogHelper
    {
        private const string ErrorLogFileName = "Error.log";

        /// <summary>Appends message as a line to the error log.</summary>
        public static void LogError(string message)
        {
            File.AppendAllText(CommonPath.GetUserAppPath(ErrorLogFileName), message + Environment.NewLine);
        }
    }
}

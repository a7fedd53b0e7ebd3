using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TorvoVo.Utils
{
    /// <summary>
    /// Paths of the per-user app folder (under the user's application data folder) and of the
    /// files the program keeps there.
    /// </summary>
    public static class CommonPath
    {
        /// <summary>Name of the program's folder under the user's application data folder.</summary>
        private const string AppFolderName = "TorvoVo";

        /// <summary>The template database beside the program, copied to every user.</summary>
        private const string TemplateDatabaseFileName = "Proteus.sdf";

        private const string UserSettingFileName = "UserSetting.cfg";

        /// <summary>
        /// The image of the diagram that the report shows, in the per-user app folder. A new
        /// project starts with a blank one (CreateBlankImagetoReport).
        /// </summary>
        public const string ReportImageFileName = "ReportGraph.png";

        /// <summary>
        /// Creates the per-user app folder and copies the template database from the program's
        /// folder into it when the user has none yet; an existing one is kept.
        /// </summary>
        public static void Initialize()
        {
            string userDatabase = GetUserAppPath(TemplateDatabaseFileName);
            if (!File.Exists(userDatabase))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TemplateDatabaseFileName), userDatabase);
            }
        }

        /// <summary>
        /// The per-user app folder (created when missing) when fileName is null or empty,
        /// otherwise the path of that file in it.
        /// </summary>
        public static string GetUserAppPath(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppFolderName);
            Directory.CreateDirectory(folder);
            return string.IsNullOrEmpty(fileName) ? folder : Path.Combine(folder, fileName);
        }

        /// <summary>The file that keeps the user's settings (UserSettingHelper).</summary>
        public static string GetUserSettingFilePath()
        {
            return GetUserAppPath(UserSettingFileName);
        }

        /// <summary>
        /// The user's copy of a data file the program ships beside itself (e.g. the system
        /// components list); it is copied from the program's folder the first time it is asked for.
        /// </summary>
        public static string GetUserAppDataFilePath(string fileName)
        {
            string userFile = GetUserAppPath(fileName);
            string programFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(userFile) && File.Exists(programFile))
            {
                File.Copy(programFile, userFile);
            }
            return userFile;
        }

        /// <summary>Creates an empty file at filePath when there is none.</summary>
        public static void CheckFileExistedAndCreate(string filePath)
        {
            if (!File.Exists(filePath))
            {
                File.Create(filePath).Dispose();
            }
        }

        /// <summary>
        /// Writes a blank (white) report image, so that a new project's report shows no diagram of
        /// an earlier project.
        /// </summary>
        public static void CreateBlankImagetoReport()
        {
            using (Bitmap image = new Bitmap(100, 100))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                }
                image.Save(GetUserAppPath(ReportImageFileName), ImageFormat.Png);
            }
        }
    }
}

using System;
using System.IO;
using System.Reflection;
using TorvoVo.Database;
using TorvoVo.DataUtils;

namespace TorvoVo.Tests
{
    /// <summary>
    /// The program as Program.Main starts it, once per test run: the user's folder (under a
    /// temporary XDG_CONFIG_HOME), the template database, the default values, and the main window,
    /// whose constructor makes the registrations every unit relies on and whose Load opens a new
    /// project.
    /// </summary>
    internal static class TestProgram
    {
        private static MainForm mainForm;

        private static string configHome;

        public static string UserFolder { get; private set; }

        /// <summary>
        /// The folder of the files the tests choose in file dialogs. Mono's file dialog opens in
        /// the folder it last showed and stops at a message when that folder is gone, so the
        /// tests always use this one, which every run makes again at the same place.
        /// </summary>
        public static string Files { get; private set; }

        public static MainForm MainForm
        {
            get
            {
                Start();
                return mainForm;
            }
        }

        public static void Start()
        {
            if (mainForm != null)
            {
                return;
            }
            configHome = Path.Combine(Path.GetTempPath(), "torvovo-tests");
            if (Directory.Exists(configHome))
            {
                Directory.Delete(configHome, true);
            }
            Restore();
            Files = Directory.CreateDirectory(Path.Combine(UserFolder, "Bestanden")).FullName;
            mainForm = new MainForm();
            mainForm.Show();
        }

        /// <summary>
        /// The start's steps again, after a test worked in another user folder or project file.
        /// </summary>
        public static void Restore()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Run("InitUserSetting");
            UserFolder = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
            Run("SetDatabaseConnection");
            Run("LoadDefaultValues");
            DataProvider.ReloadData();
            if (mainForm != null)
            {
                AppStatus.Initialize(mainForm);
            }
        }

        public static void Run(string startStep)
        {
            typeof(MainForm).Assembly.GetType("TorvoVo.Program")
                .GetMethod(startStep, BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
        }
    }
}

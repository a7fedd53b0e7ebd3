using System;
using System.IO;
using System.Reflection;
using TorvoVo.DataModel;
using TorvoVo.Utils;
using Xunit;

namespace TorvoVo.Tests
{
    public class HelperTests
    {
        private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proteus.sdf");

        /// <summary>
        /// Runs Program's user-setting start step with the user's application data folder
        /// (XDG_CONFIG_HOME under Mono) in configHome; returns the app folder it set up.
        /// </summary>
        private static string Start(string configHome)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            typeof(MainForm).Assembly.GetType("TorvoVo.Program")
                .GetMethod("InitUserSetting", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            return (string)AppDomain.CurrentDomain.GetData("DataDirectory");
        }

        /// <summary>
        /// Runs test with a fresh user folder and a template database beside the program (a
        /// stand-in while the build puts none beside the tests).
        /// </summary>
        private static void InFreshUserFolder(Action<string> test)
        {
            string configHome = Path.Combine(Path.GetTempPath(), "torvovo-" + Guid.NewGuid().ToString("N"));
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            bool standIn = !File.Exists(Template);
            if (standIn)
            {
                File.WriteAllText(Template, "template");
            }
            try
            {
                test(configHome);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                if (Directory.Exists(configHome))
                {
                    Directory.Delete(configHome, true);
                }
                if (standIn)
                {
                    File.Delete(Template);
                }
            }
        }

        [Fact]
        public void StartGivesTheUserACopyOfTheTemplateDatabaseAndKeepsItAfterwards()
        {
            InFreshUserFolder(configHome =>
            {
                string appFolder = Start(configHome);
                string userDb = Path.Combine(appFolder, "Proteus.sdf");
                Assert.StartsWith(configHome, appFolder);
                Assert.Equal(File.ReadAllBytes(Template), File.ReadAllBytes(userDb));

                File.WriteAllText(userDb, "the user's own project data");
                Start(configHome);
                Assert.Equal("the user's own project data", File.ReadAllText(userDb));
            });
        }

        [Fact]
        public void TheChosenLanguageHoldsAtTheNextStart()
        {
            InFreshUserFolder(configHome =>
            {
                Start(configHome);
                Assert.True(UserSettingHelper.IsShowLanguageChoice);

                UserSettingHelper.UseLanguageName = "en-GB";
                UserSettingHelper.IsShowLanguageChoice = false;
                Start(configHome);
                Assert.Equal("en-GB", UserSettingHelper.UseLanguageName);
                Assert.False(UserSettingHelper.IsShowLanguageChoice);
            });
        }

        [Fact]
        public void ACopiedFlowSharesNoSubstanceWithItsOriginal()
        {
            QMFT original = new QMFT { M = 5 };
            original.Stof.ComponentName = "Benzeen";

            QMFT copy = original.Copy();
            copy.Stof.ComponentName = "Tolueen";

            Assert.Equal(5, copy.M);
            Assert.Equal("Benzeen", original.Stof.ComponentName);
        }
    }
}

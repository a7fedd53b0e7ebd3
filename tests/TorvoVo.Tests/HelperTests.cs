/*
 * Tests Program's user-setting start step against throwaway user folders, and the copying of a
 * flow record. Start points XDG_CONFIG_HOME at a folder, runs the private InitUserSetting step by
 * reflection and returns the DataDirectory value it set. InFreshUserFolder wraps a test in a
 * unique temporary folder, then restores the run's own settings and deletes that folder.
 */
using System;
using System.IO;
using TorvoVo.DataModel;
using TorvoVo.Utils;
using Xunit;

namespace TorvoVo.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Runs Program's user-setting start step with the user's application data folder
        /// (XDG_CONFIG_HOME under Mono) in configHome; returns the app folder it set up.
        /// </summary>
        private static string Start(string configHome)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // DataDirectory is the app-domain value that this step sets to the user's app folder.
            TestProgram.Run("InitUserSetting");
            return (string)AppDomain.CurrentDomain.GetData("DataDirectory");
        }

        /// <summary>
        /// Runs test with a fresh user folder, then starts over in the test run's own.
        /// </summary>
        private static void InFreshUserFolder(Action<string> test)
        {
            // Started first, so that Restore afterwards has the run's config folder to return to.
            TestProgram.Start();
            // A new GUID per test keeps the folder apart from other tests' folders and from the
            // run's own.
            string configHome = Path.Combine(Path.GetTempPath(), "torvovo-" + Guid.NewGuid().ToString("N"));
            try
            {
                test(configHome);
            }
            finally
            {
                TestProgram.Restore();
                Directory.Delete(configHome, true);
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
                // The first start copies the template database byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proteus.sdf")), File.ReadAllBytes(userDb));

                File.WriteAllText(userDb, "the user's own project data");
                // A second start leaves the database that is already there untouched.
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
                // A fresh folder asks for a language at start.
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

            // The substance must be copied as well: renaming the copy's Stof leaves the original's
            // name unchanged.
            QMFT copy = original.Copy();
            copy.Stof.ComponentName = "Tolueen";

            Assert.Equal(5, copy.M);
            Assert.Equal("Benzeen", original.Stof.ComponentName);
        }
    }
}

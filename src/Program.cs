/*
 * Starts the Windows Forms program. It registers an assembly resolver, sets display options and a
 * dialog for unhandled UI exceptions, then prepares user settings, the database context and the
 * default tables. It can ask for a language, sets the thread culture and runs MainForm. Each
 * startup step depends on the one before: paths come before settings, the context comes before
 * loading tables, and the culture comes before the form. An exception that escapes these steps or
 * Application.Run is logged and shown in an error dialog.
 */
using TorvoVo.Database;
using TorvoVo.Forms;
using TorvoVo.Resources;
using TorvoVo.Utils;
using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Northwoods.Go;

namespace TorvoVo
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                // The resolver is registered first so it is in place before any later step loads
                // an assembly.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

                GoView.LicenseKey = "YOUR-GODIAGRAM-LICENSE-KEY";


                Application.EnableVisualStyles();
                // This must run before any window is created, or WinForms throws.
                Application.SetCompatibleTextRenderingDefault(false);
                // Mono ends the program after an exception in an event handler (it takes no
                // session for interactive); Windows shows this dialog and ends it only on Abort.
                Application.ThreadException += (sender, e) =>
                {
                    if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
                    {
                        Application.Exit();
                    }
                };

                // Init UserSetting
                InitUserSetting();

                // Set Connection
                SetDatabaseConnection();

                // Obtain Default Values
                LoadDefaultValues();

                // Show LanguageChoice
                if (UserSettingHelper.IsShowLanguageChoice && new LanguageChoice().ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the language dialog ends Main before the culture is set or the
                    // main form is built.
                    return;
                }

                // The culture is set before MainForm is constructed so its resources and number
                // formatting follow the chosen language.
                SetLanguage(UserSettingHelper.UseLanguageName);


                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                // The log entry is a separator line, a yyyy-MM-dd HH:mm:ss timestamp and the
                // message, then the stack trace with the inner exception's stack trace appended
                // when there is one.
                LogHelper.LogError(string.Format("\r\n----------\r\n{0} {1}\r\n{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ex.Message, (ex.StackTrace + (ex.InnerException == null ? "" : ex.InnerException.StackTrace))));
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// A request for any assembly whose name starts with "Proteus", in any case, is answered
        /// with this program's own assembly. A satellite ".resources" request is checked first and
        /// gets null, so "Proteus.X.resources" is not bound to this assembly.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName requestedAssembly = new AssemblyName(args.Name);
            if (requestedAssembly.Name.EndsWith(".resources", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (requestedAssembly.Name.StartsWith("Proteus", StringComparison.OrdinalIgnoreCase))
            {
                return Assembly.GetExecutingAssembly();
            }
            return null;
        }

        /// <summary>
        /// The same culture name is used for formatting and for UI resources. An unknown name
        /// throws, and Main's catch handles it.
        /// </summary>
        private static void SetLanguage(string Language)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Language);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Language);
        }

        #region Initialize

        /// <summary>
        ///     Initialize UserSetting
        /// </summary>
        private static void InitUserSetting()
        {
            // CommonPath is initialized first because the next two lines ask it for paths.
            CommonPath.Initialize();
            UserSettingHelper.Initialize(CommonPath.GetUserSettingFilePath());
            // This sets the folder that a |DataDirectory| token in a connection string expands to.
            AppDomain.CurrentDomain.SetData("DataDirectory", CommonPath.GetUserAppPath(null));
        }

        /// <summary>
        ///     Connect Database
        /// </summary>
        private static void SetDatabaseConnection()
        {
            // The connection string is read from the application configuration. A missing entry
            // makes ToString throw, and Main's catch logs it.
            DataProvider.ProteusEntities = new ProteusEntities(ConfigurationManager.ConnectionStrings["ProteusEntities"].ToString());
            // The data source of the store connection is kept as the database file path.
            DataProvider.FilePath = DataProvider.ProteusEntities.Connection.DataSource;
            Console.WriteLine(string.Format("loading default value of proteus {0}", 21d));
        }

        /// <summary>
        ///     Obtain default values from DB
        /// </summary>
        private static void LoadDefaultValues()
        {
            try
            {
                // The connection is opened once so both table reads share it, and it is closed
                // afterwards.
                DataProvider.ProteusEntities.Connection.Open();
                DataProvider.ComponentsDt = DataProvider.FindAllComponents(null);
                DataProvider.MixtureDt = DataProvider.FindAllMixtureComponents(null);
                DataProvider.ProteusEntities.Connection.Close();
            }
            catch (Exception ex)
            {
                LogHelper.LogError($"Cannot connect to database. Message: {ex.Message}. Stacktrace: {ex.StackTrace}");
                // The bare throw keeps the original stack trace for Main's handler, which stops
                // startup.
                throw;
            }
        }

        #endregion
    }
}

using System;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.Utils
{
    /// <summary>
    /// The program's message boxes. A text given with arguments is a format string for them; a
    /// text without arguments is shown as it is.
    /// </summary>
    public static class CommonDialogs
    {
        public static void ShowErrorDialog(string text, params object[] args)
        {
            Show(text, args, GeneralForm.MSG_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows the exception's message.</summary>
        public static void ShowErrorDialog(Exception exception)
        {
            Show(exception.Message, null, GeneralForm.MSG_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfoDialog(string text, params object[] args)
        {
            Show(text, args, GeneralForm.MSG_InfoCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarningDialog(string text, params object[] args)
        {
            Show(text, args, GeneralForm.MSG_WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>Asks a yes/no question with a warning icon; true when the user answers yes.</summary>
        public static bool ShowWarningConfirmDialog(string text, params object[] args)
        {
            return Show(text, args, GeneralForm.MSG_WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        /// <summary>Asks a yes/no question with an error icon; true when the user answers yes.</summary>
        public static bool ShowErrorConfirmDialog(string text, params object[] args)
        {
            return Show(text, args, GeneralForm.MSG_Error, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes;
        }

        private static DialogResult Show(string text, object[] args, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            string message = args == null || args.Length == 0 ? text : string.Format(text, args);
            return MessageBox.Show(message, caption, buttons, icon);
        }
    }
}

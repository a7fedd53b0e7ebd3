using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The OK (and Cancel) buttons and the fixed-dialog look shared by the small dialogs.
    /// </summary>
    internal static class DialogButtons
    {
        /// <summary>
        /// Makes form a fixed dialog and adds an OK button, and a Cancel button when withCancel,
        /// at its bottom right as its accept and cancel buttons; the form's ClientSize must be set
        /// first. Returns the OK button.
        /// </summary>
        internal static Button Add(Form form, bool withCancel)
        {
            Button okButton = new Button
            {
                Name = "okButton",
                Text = GeneralForm.Btn_OK,
                DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            int top = form.ClientSize.Height - okButton.Height - 10;
            okButton.Location = new Point(form.ClientSize.Width - (withCancel ? 2 : 1) * (okButton.Width + 10), top);
            form.Controls.Add(okButton);
            form.AcceptButton = okButton;
            form.CancelButton = okButton;
            if (withCancel)
            {
                Button cancelButton = new Button
                {
                    Name = "cancelButton",
                    Text = GeneralForm.Btn_Cancle,
                    DialogResult = DialogResult.Cancel,
                    Anchor = AnchorStyles.Bottom | AnchorStyles.Right
                };
                cancelButton.Location = new Point(form.ClientSize.Width - cancelButton.Width - 10, top);
                form.Controls.Add(cancelButton);
                form.CancelButton = cancelButton;
            }
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            return okButton;
        }
    }
}

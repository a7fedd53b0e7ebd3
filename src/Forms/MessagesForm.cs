/*
 * Shows a question in a fixed dialog with the program's own button captions instead of the system
 * message box's. The constructor lays out the label and the bottom button panel, turns the button
 * set into results through Results and captions each button through ButtonText. Each button
 * carries its DialogResult, so pressing it closes the dialog with that result without a click
 * handler.
 */
using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// A question with the program's own button texts; ShowDialog returns the DialogResult of the
    /// button pressed (Cancel when the window is closed).
    /// </summary>
    public class MessagesForm : Form
    {
        private Label messageLabel;
        private FlowLayoutPanel buttonPanel;

        /// <summary>Asks text with OK and Cancel.</summary>
        public MessagesForm(string text, string caption)
            : this(text, caption, MessageBoxButtons.OKCancel)
        {
        }

        public MessagesForm(string text, string caption, MessageBoxButtons buttons)
        {
            InitializeComponent();
            Text = caption;
            messageLabel.Text = text;
            // Buttons are added in the order Results gives and flow left to right in that order; a
            // Cancel or Abort button also answers the Escape key.
            foreach (DialogResult result in Results(buttons))
            {
                Button button = new Button { Text = ButtonText(result), DialogResult = result, AutoSize = true };
                buttonPanel.Controls.Add(button);
                if (result == DialogResult.Cancel || result == DialogResult.Abort)
                {
                    CancelButton = button;
                }
            }
            // Enter presses the first button of the set (OK or Yes).
            AcceptButton = (IButtonControl)buttonPanel.Controls[0];
        }

        /// <summary>
        /// Any button set not listed here, such as OK alone, yields a single OK, so the array is
        /// never empty and the constructor's Controls[0] always exists.
        /// </summary>
        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Yes, No, Cancel and OK take their captions from the GeneralForm resources, while Retry,
        /// Abort and Ignore have fixed Dutch captions.
        /// </summary>
        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Cancel:
                    return GeneralForm.Btn_Cancle;
                case DialogResult.Yes:
                    return GeneralForm.Btn_Yes;
                case DialogResult.No:
                    return GeneralForm.Btn_No;
                case DialogResult.Retry:
                    return "Opnieuw";
                case DialogResult.Abort:
                    return "Afbreken";
                case DialogResult.Ignore:
                    return "Negeren";
                default:
                    return GeneralForm.Btn_OK;
            }
        }

        private void InitializeComponent()
        {
            messageLabel = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                TextAlign = ContentAlignment.MiddleLeft
            };
            buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                Height = 40,
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(8, 6, 8, 6)
            };
            ClientSize = new Size(420, 150);
            Controls.Add(messageLabel);
            Controls.Add(buttonPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
        }
    }
}

/*
 * Shows a long text in a modal dialog: a read-only, vertically scrolling box fills the form above
 * a bottom panel with one OK button, and Show builds, shows and disposes that form.
 */
using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// A message box for long texts (lists of errors or warnings): the text scrolls in a
    /// read-only box above an OK button.
    /// </summary>
    public class ScrollableMsgBox : Form
    {
        private ScrollableMsgBox(string text, string caption)
        {
            TextBox textBox = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                BackColor = SystemColors.Window,
                Text = text
            };
            Button okButton = new Button
            {
                Text = GeneralForm.Btn_OK,
                DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = okButton.Height + 16 };
            // The panel is not docked yet, so its own width is used here; the Right anchor keeps
            // this 8-pixel gap once docking widens the panel.
            okButton.Location = new Point(buttonPanel.Width - okButton.Width - 8, 8);
            buttonPanel.Controls.Add(okButton);

            Text = caption;
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = okButton;
            // Enter and Escape both close the dialog with DialogResult.OK.
            CancelButton = okButton;
            // The panel is added last, so it is docked first and the filling text box takes only
            // the space above it.
            Controls.Add(textBox);
            Controls.Add(buttonPanel);
            textBox.Select(0, 0);
        }

        /// <summary>Shows text under caption as a modal dialog over owner.</summary>
        public static void Show(IWin32Window owner, string text, string caption)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it.
            using (ScrollableMsgBox box = new ScrollableMsgBox(text, caption))
            {
                box.ShowDialog(owner);
            }
        }
    }
}

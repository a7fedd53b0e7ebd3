/*
 * A fixed dialog without close box or taskbar entry, centered on screen, showing a message above
 * an endless marquee bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Shown without blocking while the calculation results are prepared; the main form closes it
    /// when they are ready.
    /// </summary>
    public class WaitingForm : Form
    {
        public WaitingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label waitLabel = new Label
            {
                Text = "Even geduld, de resultaten worden voorbereid...",
                AutoSize = true,
                Location = new Point(16, 16)
            };
            ProgressBar waitBar = new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                Location = new Point(16, 44),
                Size = new Size(318, 18)
            };
            ClientSize = new Size(350, 80);
            Controls.Add(waitLabel);
            Controls.Add(waitBar);
            Text = "Even geduld";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }
    }
}

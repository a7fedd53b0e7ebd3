using System;
using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Resources;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Shows a running calculation: the unit being calculated with its own progress, and the
    /// progress over all units. Cancel asks the worker to stop; the calculation checks that
    /// between units. After a cancel or an error the form says so and the button closes it.
    /// </summary>
    public class CalculationProgressForm : Form
    {
        private readonly IBackgroundWorker worker;
        private bool finished;
        private Label progressText;
        private ProgressBar unitProgressBar;
        private ProgressBar completeProgressBar;
        private Button cancelButton;

        public CalculationProgressForm(IBackgroundWorker worker)
        {
            this.worker = worker;
            InitializeComponent();
        }

        /// <summary>The progress of the unit being calculated (0-100).</summary>
        public ProgressBar GetProgressBar()
        {
            return unitProgressBar;
        }

        /// <summary>The progress over all units (0-100).</summary>
        public ProgressBar GetCompletePercentBar()
        {
            return completeProgressBar;
        }

        /// <summary>The name of the unit being calculated.</summary>
        public Label GetProgressText()
        {
            return progressText;
        }

        /// <summary>Tells that the calculation was cancelled; the button then closes the form.</summary>
        public void showCancelMessage()
        {
            ShowEnd("De berekening is geannuleerd.");
        }

        /// <summary>Shows the error that stopped the calculation; the button then closes the form.</summary>
        public void showErrorMessage(string message)
        {
            progressText.ForeColor = Color.Red;
            ShowEnd(CalculationMSG.Error + ": " + message);
        }

        /// <summary>Closes the form after a calculation that ran to its end.</summary>
        public void closeWindow()
        {
            finished = true;
            Close();
        }

        private void ShowEnd(string message)
        {
            finished = true;
            progressText.Text = message;
            cancelButton.Text = GeneralForm.Btn_OK;
            cancelButton.Enabled = true;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // A worker that stopped on an unhandled error reports nothing here, so a worker no
            // longer busy closes the form as well.
            if (finished || !worker.IsBusy)
            {
                Close();
                return;
            }
            worker.CancelAsync();
            cancelButton.Enabled = false;
        }

        private void InitializeComponent()
        {
            progressText = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(396, 48)
            };
            unitProgressBar = new ProgressBar
            {
                Location = new Point(12, 64),
                Size = new Size(396, 18)
            };
            Label completeLabel = new Label
            {
                Text = "Totaal:",
                AutoSize = true,
                Location = new Point(12, 92)
            };
            completeProgressBar = new ProgressBar
            {
                Location = new Point(12, 112),
                Size = new Size(396, 18)
            };
            cancelButton = new Button
            {
                Text = GeneralForm.Btn_Cancle,
                Location = new Point(333, 142)
            };
            cancelButton.Click += CancelButton_Click;
            ClientSize = new Size(420, 176);
            Controls.Add(progressText);
            Controls.Add(unitProgressBar);
            Controls.Add(completeLabel);
            Controls.Add(completeProgressBar);
            Controls.Add(cancelButton);
            Text = "Berekening";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Closed only through its button, so a running calculation is never left without it.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }
    }
}

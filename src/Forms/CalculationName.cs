/*
 * Prefills a text box with the shared static Calculation.CalculationName and writes the trimmed
 * text back only when OK is clicked; Cancel or closing leaves the stored name as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Asks the name of the calculation about to run. OK stores it in Calculation.CalculationName;
    /// Cancel keeps the name of the previous run.
    /// </summary>
    public class CalculationName : Form
    {
        private Label nameLabel;
        private TextBox nameTextBox;
        private Button okButton;
        private Button cancelButton;

        public CalculationName()
        {
            InitializeComponent();
            nameTextBox.Text = Calculation.CalculationName;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // A name of only spaces is stored as an empty string.
            Calculation.CalculationName = nameTextBox.Text.Trim();
        }

        private void InitializeComponent()
        {
            nameLabel = new Label
            {
                Text = "Naam van de berekening:",
                AutoSize = true,
                Location = new Point(12, 15)
            };
            nameTextBox = new TextBox
            {
                Location = new Point(12, 38),
                Width = 336,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            okButton = new Button
            {
                Text = GeneralForm.Btn_OK,
                DialogResult = DialogResult.OK,
                Location = new Point(192, 76)
            };
            okButton.Click += OkButton_Click;
            cancelButton = new Button
            {
                Text = GeneralForm.Btn_Cancle,
                DialogResult = DialogResult.Cancel,
                Location = new Point(273, 76)
            };
            ClientSize = new Size(360, 112);
            Controls.Add(nameLabel);
            Controls.Add(nameTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Text = "Berekening";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
        }
    }
}

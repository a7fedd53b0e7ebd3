/*
 * Shows the 2D cascade grid settings in three number boxes and writes them back only when OK is
 * pressed, so Cancel changes nothing. The constructor calls ReloadMod2dCascadeParameters before
 * copying the Constant values into the boxes, so the boxes show the values currently stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Edits the grid of the 2D cascade model (cells in x and y, minimal time step) as the
    /// project's Constants table holds it; OK stores the values there and in the constants the
    /// calculation uses.
    /// </summary>
    public class Mod2DParametersForm : Form
    {
        private NumericUpDown cellsXInput;
        private NumericUpDown cellsYInput;
        private NumericUpDown minTimeInput;

        public Mod2DParametersForm()
        {
            InitializeComponent();
            Mod2DCascade.ReloadMod2dCascadeParameters();
            cellsXInput.Value = Constant.Mod2dCascadeXValue;
            cellsYInput.Value = Constant.Mod2dCascadeYValue;
            minTimeInput.Value = Constant.Mod2dCascadeMinTime;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Mod2DCascade.UpdateMod2dCascadeParameters((int)cellsXInput.Value, (int)cellsYInput.Value, (int)minTimeInput.Value);
        }

        /// <summary>
        /// Each input sits 30 pixels below the previous one, with its label 3 pixels lower to line
        /// up with the box. Maximum is raised from NumericUpDown's default of 100, so the int casts
        /// on OK cannot overflow.
        /// </summary>
        private NumericUpDown AddInput(string text, int top)
        {
            Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(12, top + 3) });
            NumericUpDown input = new NumericUpDown
            {
                Maximum = int.MaxValue,
                Location = new Point(212, top),
                Width = 100
            };
            Controls.Add(input);
            return input;
        }

        private void InitializeComponent()
        {
            cellsXInput = AddInput("Aantal cellen in x-richting:", 12);
            cellsYInput = AddInput("Aantal cellen in y-richting:", 42);
            minTimeInput = AddInput("Minimale tijdstap (s):", 72);
            Button okButton = new Button
            {
                Text = GeneralForm.Btn_OK,
                DialogResult = DialogResult.OK,
                Location = new Point(156, 110)
            };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button
            {
                Text = GeneralForm.Btn_Cancle,
                DialogResult = DialogResult.Cancel,
                Location = new Point(237, 110)
            };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(324, 146);
            Text = TorvoVo.Resources.MainForm.Tsmi_Modify2dParameters_Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
        }
    }
}

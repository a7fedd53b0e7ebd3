using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Resources;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Asks for the name of a new layer; OK stays disabled while the name is empty.
    /// </summary>
    public class AddLayerForm : Form
    {
        private readonly TextBox nameBox;

        public AddLayerForm()
        {
            Label nameLabel = new Label { Text = "Naam van de nieuwe laag:", Location = new Point(12, 14), AutoSize = true };
            nameBox = new TextBox { Name = "nameBox", Location = new Point(12, 36), Width = 296 };

            Text = GeneralForm.Info_New_Layer_Title;
            ClientSize = new Size(320, 110);
            Controls.AddRange(new Control[] { nameLabel, nameBox });
            Button okButton = DialogButtons.Add(this, true);
            okButton.Enabled = false;
            nameBox.TextChanged += (sender, e) => okButton.Enabled = getLayerName().Length > 0;
        }

        /// <summary>The name typed, without leading and trailing spaces.</summary>
        public string getLayerName()
        {
            return nameBox.Text.Trim();
        }
    }
}

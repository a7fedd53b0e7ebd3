/*
 * Builds a small fixed dialog that shows a read-only, scrollable disclaimer text with a single OK
 * button, titled from the main form's resources.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Shows the fixed disclaimer text (no resource holds it, so it is given here in Dutch).
    /// </summary>
    public class Disclaimer : Form
    {
        private const string DisclaimerText =
            "De resultaten van dit programma zijn schattingen op basis van de ingevoerde gegevens en de gebruikte rekenmodellen. "
            + "Zij geven een indicatie van het risico dat stoffen het oppervlaktewater bereiken en vervangen niet het oordeel van een deskundige.\r\n\r\n"
            + "De gebruiker is zelf verantwoordelijk voor de juistheid en volledigheid van de ingevoerde gegevens en voor het gebruik van de resultaten. "
            + "Aan de uitkomsten kunnen geen rechten worden ontleend. "
            + "De makers aanvaarden geen aansprakelijkheid voor schade die voortvloeit uit het gebruik van dit programma.";

        public Disclaimer()
        {
            TextBox textBox = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BackColor = SystemColors.Window,
                Location = new Point(12, 12),
                Size = new Size(456, 200),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Text = DisclaimerText
            };

            Text = TorvoVo.Resources.MainForm.Tsmi_Disclaimer_Text;
            // ClientSize is set before DialogButtons.Add because that method places the button
            // from the client height and width; the text box ends at 212, leaving room for the
            // button at the bottom right.
            ClientSize = new Size(480, 260);
            Controls.Add(textBox);
            // Without a Cancel button, OK serves as both accept and cancel button, so Enter and
            // Escape both close the dialog.
            DialogButtons.Add(this, false);
            // Puts the caret at the start with nothing selected, so the text is not shown
            // highlighted when the box gets focus.
            textBox.Select(0, 0);
        }
    }
}

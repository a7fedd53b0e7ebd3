using System.Drawing;
using System.Windows.Forms;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Offers Dutch and English and whether to ask again at the next start. OK keeps both in the
    /// user settings (the language is applied at the next start); Cancel keeps nothing.
    /// </summary>
    public class LanguageChoice : Form
    {
        private const string DutchName = "nl-NL";
        private const string EnglishName = "en-GB";

        private readonly RadioButton englishButton;
        private readonly CheckBox askAgainBox;

        public LanguageChoice()
        {
            // Each text is given in both languages, since the user may not read the current one.
            RadioButton dutchButton = new RadioButton { Name = "dutchButton", Text = "Nederlands", Location = new Point(20, 16), AutoSize = true };
            englishButton = new RadioButton { Name = "englishButton", Text = "English", Location = new Point(20, 42), AutoSize = true };
            askAgainBox = new CheckBox
            {
                Name = "askAgainBox",
                Text = "Bij elke start vragen / Ask at every start",
                Location = new Point(20, 78),
                AutoSize = true,
                Checked = UserSettingHelper.IsShowLanguageChoice
            };
            englishButton.Checked = UserSettingHelper.UseLanguageName == EnglishName;
            dutchButton.Checked = !englishButton.Checked;

            Text = TorvoVo.Resources.MainForm.Tsmi_Languagechoice_Text;
            ClientSize = new Size(300, 150);
            Controls.AddRange(new Control[] { dutchButton, englishButton, askAgainBox });
            DialogButtons.Add(this, true).Click += OkButton_Click;
            // At start there is no main window to center on.
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            UserSettingHelper.UseLanguageName = englishButton.Checked ? EnglishName : DutchName;
            UserSettingHelper.IsShowLanguageChoice = askAgainBox.Checked;
        }
    }
}

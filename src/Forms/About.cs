using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The about box: the program's name and version (as in the main window's title) and the
    /// build of the program file.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label nameLabel = new Label
            {
                Text = TorvoVo.MainForm._proteusVersion,
                Font = new Font(Font.FontFamily, 14, FontStyle.Bold),
                Location = new Point(20, 20),
                AutoSize = true
            };
            Label buildLabel = new Label
            {
                Text = "Build " + Assembly.GetExecutingAssembly().GetName().Version,
                Location = new Point(22, 60),
                AutoSize = true
            };

            Text = TorvoVo.Resources.MainForm.Tsmi_About_Text;
            ClientSize = new Size(320, 130);
            Controls.AddRange(new Control[] { nameLabel, buildLabel });
            DialogButtons.Add(this, false);
        }
    }
}

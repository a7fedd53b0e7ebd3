using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using Xunit;

namespace TorvoVo.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// A menu text comes from the neutral (Dutch) resources or the English satellite, and the
        /// main form's toolbar image and icon load from its form resources.
        /// </summary>
        [Theory]
        [InlineData("", "Bestand")]
        [InlineData("en", "File")]
        public void MainFormTextsAndImagesLoadUnderEachCulture(string culture, string fileMenu)
        {
            var saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                Assert.Equal(fileMenu, Resources.MainForm.Tsmi_Bestand_Text);

                // The manifest resource that ComponentResourceManager(typeof(TorvoVo.MainForm)) reads.
                var form = new ResourceManager("TorvoVo.MainForm", typeof(Resources.MainForm).Assembly);
                Assert.IsAssignableFrom<Image>(form.GetObject("Tsb_New.Image"));
                Assert.IsType<Icon>(form.GetObject("$this.Icon"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }
    }
}

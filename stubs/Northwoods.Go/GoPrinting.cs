// Stand-in for the diagram library used by the program (Northwoods.Go): printing and previewing
// a view's pages when no printer is installed, which Mono's own print preview cannot do.
namespace Northwoods.Go
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// The document a view prints. Without an installed printer Mono refuses to start printing
    /// (it reads the paper size from the printer), so <see cref="DrawPages"/> draws the pages on
    /// A4 bitmaps itself, raising the same events a printer run raises.
    /// </summary>
    internal sealed class GoPrintDocument : PrintDocument
    {
        /// <summary>A4 portrait in hundredths of an inch, the unit of the page events.</summary>
        private static readonly Rectangle A4 = new Rectangle(0, 0, 827, 1169);

        /// <summary>The pages, each a white bitmap at 100 dots per inch with one margin of an inch.</summary>
        public List<Bitmap> DrawPages()
        {
            List<Bitmap> pages = new List<Bitmap>();
            PrintEventArgs run = new PrintEventArgs();
            OnBeginPrint(run);
            PrintPageEventArgs page = null;
            while (!run.Cancel && (page == null || page.HasMorePages))
            {
                Bitmap bitmap = new Bitmap(A4.Width, A4.Height);
                bitmap.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    page = new PrintPageEventArgs(g, Rectangle.Inflate(A4, -100, -100), A4, DefaultPageSettings);
                    OnPrintPage(page);
                }
                pages.Add(bitmap);
                run.Cancel = page.Cancel;
            }
            OnEndPrint(run);
            return pages;
        }
    }

    /// <summary>Shows pages drawn by <see cref="GoPrintDocument.DrawPages"/> one below the other, at half size.</summary>
    internal sealed class GoPrintPreviewForm : Form
    {
        public GoPrintPreviewForm(List<Bitmap> pages)
        {
            Text = "Print preview";
            Size = new Size(520, 720);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel sheet = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                BackColor = SystemColors.AppWorkspace
            };
            foreach (Bitmap page in pages)
            {
                sheet.Controls.Add(new PictureBox
                {
                    Image = page,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Size = new Size(page.Width / 2, page.Height / 2),
                    Margin = new Padding(20, 10, 20, 10)
                });
            }
            // Without a window manager a form has no title bar: this button is the way out.
            Button close = new Button { Text = "Close", Dock = DockStyle.Top, DialogResult = DialogResult.Cancel };
            Controls.Add(sheet);
            Controls.Add(close);
            CancelButton = close;
            FormClosed += (sender, e) => pages.ForEach(page => page.Dispose());
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): how a view paints its
// document, renders it to a bitmap and prints it.
namespace Northwoods.Go
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class GoView
    {
        /// <summary>The size of a selection handle, in pixels.</summary>
        private const int HandleSize = 6;

        /// <summary>The notice painted in every view: the stand-in accepts no licence key.</summary>
        private const string UnlicensedNotice = "Diagram library: unlicensed";

        private static readonly Font NoticeFont = new Font(FontFamily.GenericSansSerif, 7, GraphicsUnit.Point);

        /// <summary>
        /// The view's layer and the grid, the visible layers of the document, the selection
        /// handles, the feedback of the mouse tool under way, and the unlicensed notice.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateScrollBars();
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            Size display = this.DisplaySize;
            g.SetClip(new Rectangle(Point.Empty, display));
            g.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsState state = g.Save();
            g.ScaleTransform(this.docScale, this.docScale);
            g.TranslateTransform(-this.docPosition.X, -this.docPosition.Y);
            RectangleF extent = this.DocExtent;
            PaintLayer(g, this.backgroundLayer, extent);
            if (this.gridStyle == GoViewGridStyle.Line)
            {
                PaintGrid(g, extent);
            }
            PaintDocument(g, extent);
            PaintFeedback(g);
            g.Restore(state);
            PaintSelection(g);
            PaintOverlay(g);
            SizeF notice = g.MeasureString(UnlicensedNotice, NoticeFont);
            g.DrawString(UnlicensedNotice, NoticeFont, Brushes.Gray, 2, display.Height - notice.Height - 1);
            base.OnPaint(e);
        }

        /// <summary>Draws, in document coordinates, what the mouse tool under way shows.</summary>
        internal virtual void PaintFeedback(Graphics g)
        {
            this.currentTool?.PaintFeedback(g);
        }

        /// <summary>Draws, in view coordinates, what a special view shows over the document.</summary>
        internal virtual void PaintOverlay(Graphics g)
        {
        }

        /// <summary>The objects of the document's visible layers that touch <paramref name="clip"/>, bottom layer first.</summary>
        internal void PaintDocument(Graphics g, RectangleF clip)
        {
            foreach (GoLayer layer in this.document.Layers)
            {
                if (layer.AllowView)
                {
                    PaintLayer(g, layer, clip);
                }
            }
        }

        private void PaintLayer(Graphics g, GoLayer layer, RectangleF clip)
        {
            // Widened for arrowheads and highlight pens that reach past the objects' bounds.
            clip.Inflate(16, 16);
            foreach (GoObject obj in layer.Objects)
            {
                if (obj.Visible && obj.Bounds.IntersectsWith(clip))
                {
                    obj.Paint(g, this);
                }
            }
        }

        private static void PaintGrid(Graphics g, RectangleF clip)
        {
            using (Pen pen = new Pen(Color.Gainsboro, 0))
            {
                for (float x = (float)Math.Floor(clip.Left / GridCell) * GridCell; x <= clip.Right; x += GridCell)
                {
                    g.DrawLine(pen, x, clip.Top, x, clip.Bottom);
                }
                for (float y = (float)Math.Floor(clip.Top / GridCell) * GridCell; y <= clip.Bottom; y += GridCell)
                {
                    g.DrawLine(pen, clip.Left, y, clip.Right, y);
                }
            }
        }

        /// <summary>A frame with corner handles around each selected object; a handle at both ends of a selected link.</summary>
        private void PaintSelection(Graphics g)
        {
            Color color = SystemColors.Highlight;
            using (Pen pen = new Pen(color, 1))
            using (SolidBrush brush = new SolidBrush(color))
            {
                foreach (GoObject obj in this.selection)
                {
                    if (obj.Document != this.document || !obj.Layer.AllowView || !obj.Visible)
                    {
                        continue;
                    }
                    if (obj is IGoLink link)
                    {
                        foreach (IGoPort port in new[] { link.FromPort, link.ToPort })
                        {
                            if (port != null)
                            {
                                PaintHandle(g, brush, ConvertDocToView(port.GoObject.Center));
                            }
                        }
                        continue;
                    }
                    RectangleF r = ConvertDocToView(obj.SelectionObject.Bounds);
                    r.Inflate(2, 2);
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    PaintHandle(g, brush, new PointF(r.Left, r.Top));
                    PaintHandle(g, brush, new PointF(r.Right, r.Top));
                    PaintHandle(g, brush, new PointF(r.Left, r.Bottom));
                    PaintHandle(g, brush, new PointF(r.Right, r.Bottom));
                }
            }
        }

        private static void PaintHandle(Graphics g, Brush brush, PointF center)
        {
            g.FillRectangle(brush, center.X - HandleSize / 2f, center.Y - HandleSize / 2f, HandleSize, HandleSize);
        }

        /// <summary>An image of the whole document (with the view's own layer behind it) at full size.</summary>
        public Bitmap GetBitmap()
        {
            RectangleF b = ContentBounds(true);
            if (b.IsEmpty)
            {
                b = this.DocExtent;
            }
            b.Inflate(10, 10);
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(b.Width)), Math.Max(1, (int)Math.Ceiling(b.Height)));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(this.BackColor);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TranslateTransform(-b.X, -b.Y);
                PaintLayer(g, this.backgroundLayer, b);
                PaintDocument(g, b);
            }
            return bitmap;
        }

        /// <summary>Prints the document on the default printer.</summary>
        public void Print()
        {
            using (PrintDocument printDocument = CreatePrintDocument())
            {
                try
                {
                    printDocument.Print();
                }
                catch (InvalidPrinterException ex)
                {
                    MessageBox.Show(ex.Message, printDocument.DocumentName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Shows the printed pages. Where no printer is installed (the standard preview needs
        /// one) the pages are drawn on bitmaps of A4 paper and shown in a plain window.
        /// </summary>
        public void PrintPreview()
        {
            using (GoPrintDocument printDocument = CreatePrintDocument())
            {
                if (printDocument.PrinterSettings.IsValid)
                {
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = printDocument })
                    {
                        dialog.ShowDialog();
                    }
                    return;
                }
                List<Bitmap> pages = printDocument.RenderPages(new Size(827, 1169), new Margins(100, 100, 100, 100));
                using (Form form = new Form { Text = printDocument.DocumentName, Size = new Size(560, 760), StartPosition = FormStartPosition.CenterScreen })
                {
                    Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
                    int y = 10;
                    foreach (Bitmap page in pages)
                    {
                        // Pages are shown at 60 %, so that one fits the window.
                        Size shown = new Size(page.Width * 3 / 5, page.Height * 3 / 5);
                        panel.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, Bounds = new Rectangle(10, y, shown.Width, shown.Height) });
                        y += shown.Height + 10;
                    }
                    form.Controls.Add(panel);
                    // Without a window manager the window has no title bar: this button closes it.
                    Button close = new Button { Text = "Close", Dock = DockStyle.Top, DialogResult = DialogResult.Cancel };
                    form.Controls.Add(close);
                    form.CancelButton = close;
                    form.ShowDialog();
                }
                pages.ForEach(p => p.Dispose());
            }
        }

        /// <summary>A print document whose pages show the document at <see cref="PrintScale"/>, each page with its decoration.</summary>
        private GoPrintDocument CreatePrintDocument()
        {
            GoPrintDocument printDocument = new GoPrintDocument { DocumentName = string.IsNullOrEmpty(this.document.Name) ? "Diagram" : this.document.Name };
            int page = 0;
            printDocument.BeginPrint += (sender, e) => page = 0;
            printDocument.PrintPage += (sender, e) => PrintPage(e, page++);
            return printDocument;
        }

        /// <summary>
        /// Page <paramref name="index"/> (row by row) of the document cut into pages of the
        /// margin bounds' size; a scale that cannot be used fits the document on one page.
        /// </summary>
        private void PrintPage(PrintPageEventArgs e, int index)
        {
            Graphics g = e.Graphics;
            Rectangle area = e.MarginBounds;
            RectangleF b = ContentBounds(false);
            if (b.IsEmpty)
            {
                b = new RectangleF(0, 0, 1, 1);
            }
            float scale = this.PrintScale;
            if (!(scale > 0) || float.IsInfinity(scale))
            {
                scale = Math.Min(area.Width / b.Width, area.Height / b.Height);
            }
            float pageWidth = area.Width / scale;
            float pageHeight = area.Height / scale;
            int hpmax = Math.Max(1, (int)Math.Ceiling(b.Width / pageWidth - 0.001));
            int vpmax = Math.Max(1, (int)Math.Ceiling(b.Height / pageHeight - 0.001));
            int hp = index % hpmax;
            int vp = index / hpmax;
            RectangleF clip = new RectangleF(b.X + hp * pageWidth, b.Y + vp * pageHeight, pageWidth, pageHeight);
            GraphicsState state = g.Save();
            g.SetClip(area);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(area.X, area.Y);
            g.ScaleTransform(scale, scale);
            g.TranslateTransform(-clip.X, -clip.Y);
            PaintDocument(g, clip);
            g.Restore(state);
            PrintDecoration(g, e, hp + 1, hpmax, vp + 1, vpmax);
            e.HasMorePages = index + 1 < hpmax * vpmax;
        }

        /// <summary>Draws what a printed page shows besides the diagram (page <paramref name="hpnum"/>,<paramref name="vpnum"/>).</summary>
        protected virtual void PrintDecoration(Graphics g, PrintPageEventArgs e, int hpnum, int hpmax, int vpnum, int vpmax)
        {
        }

        /// <summary>A print document that can also draw its pages on bitmaps, which needs no printer.</summary>
        private sealed class GoPrintDocument : PrintDocument
        {
            internal List<Bitmap> RenderPages(Size paper, Margins margins)
            {
                List<Bitmap> pages = new List<Bitmap>();
                Rectangle marginBounds = new Rectangle(margins.Left, margins.Top, paper.Width - margins.Left - margins.Right, paper.Height - margins.Top - margins.Bottom);
                OnBeginPrint(new PrintEventArgs());
                bool more;
                do
                {
                    Bitmap page = new Bitmap(paper.Width, paper.Height);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        PrintPageEventArgs e = new PrintPageEventArgs(g, marginBounds, new Rectangle(Point.Empty, paper), null);
                        OnPrintPage(e);
                        more = e.HasMorePages && !e.Cancel;
                    }
                    pages.Add(page);
                }
                while (more && pages.Count < 100);
                OnEndPrint(new PrintEventArgs());
                return pages;
            }
        }
    }
}

// Stand-in for the diagram library used by the program (Northwoods.Go): a small view of the
// document of another view.
namespace Northwoods.Go
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the document of its <see cref="Observed"/> view from the document's top-left corner,
    /// scaled down where the document would not fit, with the observed view's visible part
    /// framed. Pressing or dragging the left button moves that part there.
    /// </summary>
    public class GoOverview : GoView
    {
        private GoView observed;

        public GoView Observed
        {
            get { return this.observed; }
            set
            {
                if (this.observed != null)
                {
                    this.observed.ViewChanged -= ObservedViewChanged;
                }
                this.observed = value;
                if (value != null)
                {
                    value.ViewChanged += ObservedViewChanged;
                    this.Document = value.Document;
                }
                FitDocument();
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.observed != null)
            {
                this.observed.ViewChanged -= ObservedViewChanged;
                this.observed = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>The keys of the overview do nothing: the document is edited in the observed view.</summary>
        public override void DoKeyDown()
        {
        }

        private void ObservedViewChanged(object sender, EventArgs e)
        {
            if (this.observed.Document != this.Document)
            {
                this.Document = this.observed.Document;
                FitDocument();
            }
            Invalidate();
        }

        protected override void OnDocumentChanged(object sender, GoChangedEventArgs evt)
        {
            base.OnDocumentChanged(sender, evt);
            FitDocument();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitDocument();
        }

        /// <summary>The document's corner at the top-left; a smaller scale when the document outgrew the view.</summary>
        private void FitDocument()
        {
            if (this.Document == null)
            {
                return;
            }
            RectangleF b = this.Document.Bounds;
            Size size = this.DisplaySize;
            if (b.Width <= 0 || b.Height <= 0 || size.Width <= 0 || size.Height <= 0)
            {
                return;
            }
            this.DocPosition = b.Location;
            float fit = Math.Min(size.Width / b.Width, size.Height / b.Height);
            if (this.DocScale > fit)
            {
                this.DocScale = fit;
            }
        }

        internal override void PaintOverlay(Graphics g)
        {
            if (this.observed == null)
            {
                return;
            }
            RectangleF r = ConvertDocToView(this.observed.DocExtent);
            using (Pen pen = new Pen(Color.Magenta, 2))
            {
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        internal override void MouseDownCore(MouseEventArgs e)
        {
            CenterObserved(e);
        }

        internal override void MouseMoveCore(MouseEventArgs e)
        {
            CenterObserved(e);
        }

        internal override void MouseUpCore(MouseEventArgs e)
        {
        }

        internal override void MouseDoubleClickCore(MouseEventArgs e)
        {
        }

        /// <summary>With the left button down, the observed view shows the document around the mouse.</summary>
        private void CenterObserved(MouseEventArgs e)
        {
            if (this.observed == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            PointF p = ConvertViewToDoc(e.Location);
            RectangleF seen = this.observed.DocExtent;
            this.observed.DocPosition = new PointF(p.X - seen.Width / 2, p.Y - seen.Height / 2);
        }
    }
}

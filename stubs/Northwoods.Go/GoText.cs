// Stand-in for the diagram library used by the program (Northwoods.Go): texts and images.
namespace Northwoods.Go
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Resources;

    /// <summary>A one-line text whose size follows its text and font size.</summary>
    [Serializable]
    public class GoText : GoObject
    {
        public const int ChangedText = 1501;
        public const int ChangedFontSize = 1502;
        public const int ChangedShadowed = 1503;

        private string text = "";
        private int fontSize = 10;
        private bool shadowed;

        public GoText()
        {
            FitText();
        }

        public string Text
        {
            get { return this.text; }
            set
            {
                string old = this.text;
                if (old == (value ?? ""))
                {
                    return;
                }
                this.text = value ?? "";
                FitText();
                RaiseChanged(ChangedText, old, this.text);
            }
        }

        /// <summary>Font size in points.</summary>
        public int FontSize
        {
            get { return this.fontSize; }
            set
            {
                int old = this.fontSize;
                if (old != value)
                {
                    this.fontSize = value;
                    FitText();
                    RaiseChanged(ChangedFontSize, old, value);
                }
            }
        }

        public bool Shadowed
        {
            get { return this.shadowed; }
            set
            {
                if (this.shadowed != value)
                {
                    this.shadowed = value;
                    RaiseChanged(ChangedShadowed, !value, value);
                }
            }
        }

        /// <summary>
        /// Ends in-place editing of this text in <paramref name="view"/> (closing its editor, if
        /// open, without taking its contents) and reports the edit to the view's ObjectEdited handlers.
        /// </summary>
        public virtual void DoEndEdit(GoView view)
        {
            view?.EndTextEdit(this);
        }

        /// <summary>Keeps the top-left corner and sizes the text to its text in its font.</summary>
        private void FitText()
        {
            SizeF size = GoDrawing.MeasureText(this.text, this.fontSize);
            this.Size = new SizeF((float)Math.Ceiling(size.Width) + 4, (float)Math.Ceiling(size.Height) + 2);
        }

        /// <summary>The text in black (over a grey copy when shadowed).</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            if (this.text.Length == 0)
            {
                return;
            }
            Font font = GoDrawing.GetFont(this.fontSize);
            RectangleF r = this.Bounds;
            if (this.shadowed)
            {
                g.DrawString(this.text, font, Brushes.Gray, r.X + 3, r.Y + 2, GoDrawing.TextFormat);
            }
            g.DrawString(this.text, font, Brushes.Black, r.X + 2, r.Y + 1, GoDrawing.TextFormat);
        }
    }

    /// <summary>The text beside a <see cref="GoGeneralNodePort"/>.</summary>
    [Serializable]
    public class GoGeneralNodePortLabel : GoText
    {
    }

    /// <summary>
    /// An image named by <see cref="Name"/>: an image resource of the resource manager it was given
    /// (else of <see cref="DefaultResourceManager"/>), or else an image file of that path.
    /// </summary>
    [Serializable]
    public class GoImage : GoObject
    {
        private string name;
        [NonSerialized]
        private ResourceManager resourceManager;
        [NonSerialized]
        private Image image;
        [NonSerialized]
        private bool loaded;

        /// <summary>Where images are looked up when an image has no resource manager of its own.</summary>
        public static ResourceManager DefaultResourceManager { get; set; }

        internal ResourceManager ResourceManager
        {
            get { return this.resourceManager; }
            set { this.resourceManager = value; }
        }

        /// <summary>Loads the image; an image without a size yet takes the image's size.</summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.image = null;
                this.loaded = false;
                Image img = this.Image;
                if (img != null && this.Size.IsEmpty)
                {
                    this.Size = img.Size;
                }
            }
        }

        /// <summary>The loaded image, or null when <see cref="Name"/> names none.</summary>
        public Image Image
        {
            get
            {
                if (!this.loaded)
                {
                    this.loaded = true;
                    this.image = LoadImage();
                }
                return this.image;
            }
        }

        /// <summary>The image stretched over the bounds; a frame where the image cannot be found.</summary>
        internal override void Paint(Graphics g, GoView view)
        {
            RectangleF r = this.Bounds;
            Image img = this.Image;
            if (img != null)
            {
                g.DrawImage(img, r);
            }
            else if (r.Width > 0 && r.Height > 0)
            {
                g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
            }
        }

        private Image LoadImage()
        {
            if (string.IsNullOrEmpty(this.name))
            {
                return null;
            }
            ResourceManager rm = this.resourceManager ?? DefaultResourceManager;
            if (rm != null)
            {
                try
                {
                    if (rm.GetObject(this.name) is Image img)
                    {
                        return img;
                    }
                }
                catch (MissingManifestResourceException)
                {
                    // The resource file is not there; the name may still be a file.
                }
            }
            if (File.Exists(this.name))
            {
                using (FileStream stream = File.OpenRead(this.name))
                {
                    try
                    {
                        using (Image img = Image.FromStream(stream))
                        {
                            return new Bitmap(img);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // The file holds no image: it is drawn as a frame, like a missing one.
                    }
                }
            }
            return null;
        }
    }

    /// <summary>The icon of a <see cref="GoGeneralNode"/>.</summary>
    [Serializable]
    public class GoNodeIcon : GoImage
    {
    }
}

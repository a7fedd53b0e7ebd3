// Stand-in for the diagram library used by the program (Northwoods.Go): fonts and text measuring
// shared by the objects and the views.
namespace Northwoods.Go
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>The fonts of the diagram's texts and the measuring of texts in document units.</summary>
    internal static class GoDrawing
    {
        private static readonly Dictionary<int, Font> Fonts = new Dictionary<int, Font>();
        private static Graphics measuring;

        /// <summary>Texts are laid out without the padding GDI+ adds by default.</summary>
        internal static StringFormat TextFormat => StringFormat.GenericTypographic;

        /// <summary>The font of a text of <paramref name="size"/> points (shared; do not dispose).</summary>
        internal static Font GetFont(int size)
        {
            size = System.Math.Max(1, size);
            Font font;
            if (!Fonts.TryGetValue(size, out font))
            {
                font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Point);
                Fonts[size] = font;
            }
            return font;
        }

        /// <summary>The size of <paramref name="text"/> in document units (pixels at 96 dpi).</summary>
        internal static SizeF MeasureText(string text, int fontSize)
        {
            if (measuring == null)
            {
                measuring = Graphics.FromImage(new Bitmap(1, 1));
            }
            return measuring.MeasureString(string.IsNullOrEmpty(text) ? " " : text, GetFont(fontSize), PointF.Empty, TextFormat);
        }
    }
}

using System;
using System.IO;
using PdfSharp.Fonts;

namespace DE.Velmerix.View.PDF.Manager
{
    /// <summary>
    /// Gives PDFsharp the faces the documents ask for (Arial regular and bold, Courier New) from installed
    /// font files: the metric-compatible Liberation Sans and Liberation Mono of Debian's fonts-liberation.
    /// </summary>
    public sealed class PDFFontResolver : IFontResolver
    {
        public const string FontDirectory = "/usr/share/fonts/truetype/liberation";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string family = familyName.Equals("Courier New", StringComparison.OrdinalIgnoreCase) ? "LiberationMono" : "LiberationSans";
            return new FontResolverInfo(family + (isBold ? "-Bold" : "-Regular"), false, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Path.Combine(FontDirectory, faceName + ".ttf"));
        }
    }
}

// Stand-in support: the font resolver PDFsharp needs on this platform. Every family resolves to
// the DejaVu fonts that the machine has (fonts-dejavu-core), bold or regular.
using System.IO;
using PdfSharp.Fonts;

namespace DocumentLibraries
{
    public class Fonts : IFontResolver
    {
        const string Folder = "/usr/share/fonts/truetype/dejavu/";
        static readonly object Gate = new object();

        /// <summary>Installs the resolver once per process.</summary>
        public static void Ensure()
        {
            lock (Gate)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new Fonts();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Folder + faceName + ".ttf");
        }
    }
}

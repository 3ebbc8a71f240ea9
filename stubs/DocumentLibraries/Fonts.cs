// Stand-in support: the font resolver PDFsharp needs on this platform. Every family resolves to
// the DejaVu fonts that the machine has (fonts-dejavu-core), bold or regular; the characters
// DejaVu has no glyphs for (Chinese, the full-width forms and space) are drawn with AR PL
// SungtiL GB (fonts-arphic-gbsn00lp).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace DocumentLibraries
{
    public class Fonts : IFontResolver
    {
        const string Folder = "/usr/share/fonts/truetype/dejavu/";
        const string Chinese = "AR PL SungtiL GB", ChineseFile = "/usr/share/fonts/truetype/arphic-gbsn00lp/gbsn00lp.ttf";
        static readonly Regex ChineseRun = new Regex("([\u2E80-\u9FFF\uF900-\uFAFF\uFF00-\uFFEF]+)");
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
            return new FontResolverInfo(familyName == Chinese ? ChineseFile : Folder + (bold ? "DejaVuSans-Bold" : "DejaVuSans") + ".ttf");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }

        /// <summary>The text in runs, each with its font: the one given, or the Chinese font for what DejaVu lacks.</summary>
        static IEnumerable<(string Text, XFont Font)> Runs(string text, XFont font)
        {
            return ChineseRun.Split(text).Where(run => run.Length > 0)
                .Select(run => (run, ChineseRun.IsMatch(run) ? new XFont(Chinese, font.Size) : font));
        }

        /// <summary>The text's width, run by run.</summary>
        public static double Width(XGraphics gfx, string text, XFont font)
        {
            return Runs(text, font).Sum(run => gfx.MeasureString(run.Text, run.Font).Width);
        }

        /// <summary>The text drawn run by run from x, placed at (x, y) by the format, on the given font's baseline.</summary>
        public static void DrawString(XGraphics gfx, string text, XFont font, XBrush brush, double x, double y, XStringFormat format)
        {
            // PDFsharp puts the baseline below y by the font's ascent (Near), or by 3/8 of it (Center).
            double share = format.LineAlignment == XLineAlignment.Near ? 1 : 0.375;
            foreach (var run in Runs(text, font))
            {
                gfx.DrawString(run.Text, run.Font, brush, x, y + share * (Ascent(font) - Ascent(run.Font)), format);
                x += gfx.MeasureString(run.Text, run.Font).Width;
            }
        }

        static double Ascent(XFont font)
        {
            return font.GetHeight() * font.CellAscent / font.CellSpace;
        }
    }
}

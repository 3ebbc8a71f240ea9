// Stand-in for Aspose.Words' PDF output. Rendering is not rebuilt: the document's paragraphs
// flow down A4 pages, drawn through PDFsharp. Also the helpers the Cells and Slides PDF output
// share with it (line wrapping, pictures as JPEG).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public partial class Document
    {
        void SavePdf(string fileName, Aspose.Words.Saving.PdfSaveOptions options)
        {
            DocumentLibraries.Fonts.Ensure();
            // Every page is A4 with 72-point margins, and all text is black DejaVu Sans at 11
            // points, whatever the sections' page setup and the runs' formatting, unlike
            // Aspose.Words, which lays out pages as the document defines them.
            var font = new XFont("DejaVu Sans", 11);
            const double margin = 72, lineHeight = 15;
            MainDocumentPart main = Package.MainDocumentPart;
            using (var pdf = new PdfDocument())
            {
                XGraphics gfx = null;
                double y = 0, width = 0, bottom = 0;
                Action newPage = () =>
                {
                    gfx?.Dispose();
                    PdfPage page = pdf.AddPage();
                    page.Size = PdfSharp.PageSize.A4;
                    gfx = XGraphics.FromPdfPage(page);
                    width = page.Width.Point - 2 * margin;
                    bottom = page.Height.Point - margin;
                    y = margin;
                };
                Action<string> flow = text =>
                {
                    foreach (string line in DocumentLibraries.PdfLayout.Wrap(gfx, text, font, width))
                    {
                        if (y + lineHeight > bottom) newPage();
                        DocumentLibraries.Fonts.DrawString(gfx, line, font, XBrushes.Black, margin, y, XStringFormats.TopLeft);
                        y += lineHeight;
                    }
                };
                newPage();
                bool first = true;
                // Only body paragraphs are drawn, one after another: headers and footers are left
                // out, and table cells come one below the other rather than in a grid, unlike
                // Aspose.Words.
                foreach (W.Paragraph para in main.Document.Body.Descendants<W.Paragraph>())
                {
                    W.ParagraphProperties props = para.ParagraphProperties;
                    if (!first && props?.PageBreakBefore != null && (props.PageBreakBefore.Val == null || props.PageBreakBefore.Val.Value)) newPage();
                    first = false;
                    string text = "";
                    // A text box's paragraphs inside this one come on their own.
                    foreach (OpenXmlElement el in para.Descendants().Where(e => e.Ancestors<W.Paragraph>().First() == para))
                    {
                        if (el is W.Text t) text += t.Text;
                        else if (el is W.TabChar) text += "    ";
                        else if (el is W.Break br)
                        {
                            flow(text);
                            text = "";
                            if (br.Type != null && br.Type.Value == W.BreakValues.Page) newPage();
                        }
                        else if (el is DocumentFormat.OpenXml.Drawing.Blip blip && blip.Embed != null)
                        {
                            flow(text);
                            text = "";
                            var extent = el.Ancestors<DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline>().Select(i => i.Extent)
                                .Concat(el.Ancestors<DocumentFormat.OpenXml.Drawing.Wordprocessing.Anchor>().Select(a => a.Extent)).FirstOrDefault();
                            using (Stream stream = main.GetPartById(blip.Embed.Value).GetStream())
                            using (XImage image = DocumentLibraries.PdfLayout.Jpeg(stream, options.JpegQuality))
                            {
                                double w = extent != null ? extent.Cx.Value / 12700.0 : image.PointWidth;
                                double h = extent != null ? extent.Cy.Value / 12700.0 : image.PointHeight;
                                double scale = Math.Min(1, Math.Min(width / w, (bottom - margin) / h));
                                if (y + h * scale > bottom) newPage();
                                gfx.DrawImage(image, margin, y, w * scale, h * scale);
                                y += h * scale;
                            }
                        }
                    }
                    if (text.Length > 0 || !para.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Any()) flow(text);
                    y += lineHeight / 3;
                    if (props?.SectionProperties != null) newPage();
                }
                gfx.Dispose();
                pdf.Save(fileName);
            }
        }
    }
}

namespace DocumentLibraries
{
    /// <summary>What the Word, Excel and PowerPoint PDF output share.</summary>
    static class PdfLayout
    {
        /// <summary>The text's lines broken at spaces (or inside words longer than a line) to fit width.</summary>
        public static List<string> Wrap(XGraphics gfx, string text, XFont font, double width)
        {
            var lines = new List<string>();
            foreach (string paragraph in text.Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Fonts.Width(gfx, next, font) > width)
                    {
                        lines.Add(line);
                        next = word;
                    }
                    while (next.Length > 1 && Fonts.Width(gfx, next, font) > width)
                    {
                        int n = next.Length - 1;
                        while (n > 1 && Fonts.Width(gfx, next.Substring(0, n), font) > width) n--;
                        lines.Add(next.Substring(0, n));
                        next = next.Substring(n);
                    }
                    line = next;
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>The picture on white, encoded as JPEG at the quality (0 to 100).</summary>
        public static XImage Jpeg(Stream picture, long quality)
        {
            using (var source = Image.FromStream(picture))
            using (var bitmap = new Bitmap(source.Width, source.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.DrawImage(source, 0, 0, source.Width, source.Height);
                }
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Math.Max(0, Math.Min(100, quality)));
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                stream.Position = 0;
                return XImage.FromStream(stream);
            }
        }
    }
}

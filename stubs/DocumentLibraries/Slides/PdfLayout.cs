// Stand-in for Aspose.Slides' PDF output. Rendering is not rebuilt: one page per slide at the
// slide's size, with its text boxes and pictures at their places, drawn through PDFsharp.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides.Export
{
    public class PdfOptions
    {
        public byte JpegQuality { get; set; } = 100;
    }
}

namespace Aspose.Slides
{
    public partial class Presentation
    {
        void SavePdf(string fname, Aspose.Slides.Export.PdfOptions options)
        {
            DocumentLibraries.Fonts.Ensure();
            const double emu = 12700;
            PresentationPart part = Package.PresentationPart;
            P.SlideSize size = part.Presentation.SlideSize;
            using (var pdf = new PdfDocument())
            {
                // All listed slides are drawn, hidden ones too, whereas Aspose.Slides leaves
                // hidden slides out unless PdfOptions.ShowHiddenSlides is set.
                foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
                {
                    var slide = (SlidePart)part.GetPartById(id.RelationshipId.Value);
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(size.Cx.Value / emu);
                    page.Height = XUnit.FromPoint(size.Cy.Value / emu);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        // Tables, charts and other graphic frames are not drawn, and shapes inside
                        // a group ignore the group's transform, unlike Aspose.Slides.
                        foreach (OpenXmlCompositeElement shape in slide.Slide.CommonSlideData.ShapeTree.Descendants().Where(e => e is P.Shape || e is P.Picture))
                        {
                            A.Transform2D xfrm = Transform(shape, slide);
                            XRect box = xfrm?.Offset != null && xfrm.Extents != null
                                ? new XRect(xfrm.Offset.X.Value / emu, xfrm.Offset.Y.Value / emu, xfrm.Extents.Cx.Value / emu, xfrm.Extents.Cy.Value / emu)
                                : new XRect(0, 0, page.Width.Point, page.Height.Point);
                            if (shape is P.Picture picture)
                            {
                                A.Blip blip = picture.BlipFill?.Blip;
                                if (blip?.Embed == null) continue;
                                using (Stream stream = slide.GetPartById(blip.Embed.Value).GetStream())
                                using (XImage image = DocumentLibraries.PdfLayout.Jpeg(stream, options.JpegQuality))
                                    gfx.DrawImage(image, box);
                                continue;
                            }
                            P.TextBody body = ((P.Shape)shape).TextBody;
                            if (body == null) continue;
                            A.BodyProperties props = body.BodyProperties;
                            double left = (props?.LeftInset?.Value ?? 91440) / emu, y = box.Y + (props?.TopInset?.Value ?? 45720) / emu;
                            double width = props?.Wrap?.Value == A.TextWrappingValues.None ? double.MaxValue : Math.Max(1, box.Width - left - (props?.RightInset?.Value ?? 91440) / emu);
                            foreach (A.Paragraph para in body.Elements<A.Paragraph>())
                            {
                                string text = string.Concat(para.Elements().Select(e => e is A.Break ? "\n" : e is A.Run || e is A.Field ? e.Descendants<A.Text>().FirstOrDefault()?.Text : ""));
                                int? hundredths = para.Descendants<A.RunProperties>().Select(p => p.FontSize?.Value).FirstOrDefault(s => s != null)
                                    ?? para.Descendants<A.EndParagraphRunProperties>().Select(p => p.FontSize?.Value).FirstOrDefault();
                                // Text is black DejaVu Sans, left-aligned, at the paragraph's
                                // first size (18 points if none), with no fills or run colours,
                                // whereas Aspose.Slides keeps the slide's formatting.
                                var font = new XFont("DejaVu Sans", (hundredths ?? 1800) / 100.0);
                                foreach (string line in DocumentLibraries.PdfLayout.Wrap(gfx, text, font, width))
                                {
                                    DocumentLibraries.Fonts.DrawString(gfx, line, font, XBrushes.Black, box.X + left, y, XStringFormats.TopLeft);
                                    y += font.Size * 1.2;
                                }
                            }
                        }
                    }
                }
                pdf.Save(fname);
            }
        }

        /// <summary>The shape's place: its own, or for a placeholder without one, its layout's or master's.</summary>
        static A.Transform2D Transform(OpenXmlCompositeElement shape, SlidePart slide)
        {
            A.Transform2D xfrm = shape.Descendants<A.Transform2D>().FirstOrDefault();
            P.PlaceholderShape placeholder = shape.Descendants<P.PlaceholderShape>().FirstOrDefault();
            if (xfrm != null || placeholder == null) return xfrm;
            OpenXmlPart[] inherited = { slide.SlideLayoutPart, slide.SlideLayoutPart?.SlideMasterPart };
            return inherited.Where(p => p != null).SelectMany(p => p.RootElement.Descendants<P.Shape>())
                .Where(s => s.Descendants<P.PlaceholderShape>().Any(ph => (placeholder.Index != null && ph.Index?.Value == placeholder.Index.Value) || ph.Type?.Value == placeholder.Type?.Value))
                .Select(s => s.Descendants<A.Transform2D>().FirstOrDefault()).FirstOrDefault(x => x != null);
        }
    }
}

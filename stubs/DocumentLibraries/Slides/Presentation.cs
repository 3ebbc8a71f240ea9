// Stand-in for Aspose.Slides: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .ppt is not written: a .ppt holds the Open XML content under that name.
// Sizes and places are in points, as in Aspose.Slides; the package holds them in EMU.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public enum ShapeType { Rectangle }
    public enum SlideSizeScaleType { DoNotScale, Maximize }

    public partial class Presentation
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal PresentationDocument Package;

        internal const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        const string Tree = "<p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/></p:spTree></p:cSld>";
        internal const float Emu = 12700f;

        /// <summary>A new presentation (4:3, one master with one blank layout and a plain theme) with its one empty slide.</summary>
        public Presentation()
        {
            Stream = new MemoryStream();
            Package = PresentationDocument.Create(Stream, DocumentFormat.OpenXml.PresentationDocumentType.Presentation);
            PresentationPart pres = Package.AddPresentationPart();
            var master = pres.AddNewPart<SlideMasterPart>("rId1");
            var layout = master.AddNewPart<SlideLayoutPart>("rId1");
            layout.AddPart(master);
            var theme = master.AddNewPart<ThemePart>("rId2");
            pres.AddPart(theme, "rId2");
            string[] c = "dk1 000000 lt1 FFFFFF dk2 44546A lt2 E7E6E6 accent1 4472C4 accent2 ED7D31 accent3 A5A5A5 accent4 FFC000 accent5 5B9BD5 accent6 70AD47 hlink 0563C1 folHlink 954F72".Split(' ');
            string colors = string.Concat(Enumerable.Range(0, c.Length / 2).Select(i => "<a:" + c[2 * i] + "><a:srgbClr val=\"" + c[2 * i + 1] + "\"/></a:" + c[2 * i] + ">"));
            string font = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
            string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            Func<string, string> three = s => s + s + s;
            theme.Theme = new DocumentFormat.OpenXml.Drawing.Theme("<a:theme " + Ns + " name=\"Office\"><a:themeElements><a:clrScheme name=\"Office\">" + colors
                + "</a:clrScheme><a:fontScheme name=\"Office\"><a:majorFont>" + font + "</a:majorFont><a:minorFont>" + font + "</a:minorFont></a:fontScheme>"
                + "<a:fmtScheme name=\"Office\"><a:fillStyleLst>" + three(fill) + "</a:fillStyleLst><a:lnStyleLst>" + three("<a:ln>" + fill + "</a:ln>")
                + "</a:lnStyleLst><a:effectStyleLst>" + three("<a:effectStyle><a:effectLst/></a:effectStyle>") + "</a:effectStyleLst><a:bgFillStyleLst>" + three(fill)
                + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>");
            master.SlideMaster = new P.SlideMaster("<p:sldMaster " + Ns + ">" + Tree + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
            layout.SlideLayout = new P.SlideLayout("<p:sldLayout " + Ns + " type=\"blank\">" + Tree + "<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
            pres.Presentation = new P.Presentation("<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>"
                + "<p:sldIdLst/><p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            Slides.AddEmptySlide(LayoutSlides[0]);
        }

        public Presentation(string file)
        {
            Stream = DocumentLibraries.Packages.Read(file);
            Package = PresentationDocument.Open(Stream, true);
        }

        public void Dispose() { Package.Dispose(); }

        /// <summary>An empty slide's content.</summary>
        internal static P.Slide EmptySlide() { return new P.Slide("<p:sld " + Ns + ">" + Tree + "<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>"); }

        /// <summary>
        /// Each call gives a fresh, empty collection whose AddImage only encodes the picture as
        /// PNG; the picture enters the package only when a picture frame uses it, whereas
        /// Aspose.Slides adds the image to the presentation's own collection.
        /// </summary>
        public ImageCollection Images { get { return new ImageCollection(); } }
        public SlideCollection Slides { get { return new SlideCollection(Package.PresentationPart); } }
        public IList<ILayoutSlide> LayoutSlides
        {
            get { return Package.PresentationPart.SlideMasterParts.SelectMany(m => m.SlideLayoutParts).Select(l => (ILayoutSlide)new LayoutSlide(l)).ToList(); }
        }
        public SlideSize SlideSize { get { return new SlideSize(Package.PresentationPart.Presentation.SlideSize); } }

        public void Save(string fname, Aspose.Slides.Export.SaveFormat format)
        {
            if (format == Aspose.Slides.Export.SaveFormat.Pdf)
                SavePdf(fname, new Aspose.Slides.Export.PdfOptions());
            else
                SavePackage(fname);
        }

        /// <summary>
        /// The format is ignored and PDF is always written, whereas Aspose.Slides saves in the
        /// given format with these options.
        /// </summary>
        public void Save(string fname, Aspose.Slides.Export.SaveFormat format, Aspose.Slides.Export.PdfOptions options)
        {
            SavePdf(fname, options);
        }

        /// <summary>Writes the Open XML package to the file (for .pptx and .ppt alike).</summary>
        void SavePackage(string fname)
        {
            Package.Save();
            File.WriteAllBytes(fname, Stream.ToArray());
        }
    }

    public interface IPPImage { }
    public interface ILayoutSlide { }

    public interface ISlide
    {
        IShapeCollection Shapes { get; }
    }

    public interface IShapeCollection
    {
        object AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image);
    }

    /// <summary>A picture as PNG bytes.</summary>
    class PPImage : IPPImage
    {
        internal readonly byte[] Png;
        internal PPImage(byte[] png) { Png = png; }
    }

    class LayoutSlide : ILayoutSlide
    {
        internal readonly SlideLayoutPart Part;
        internal LayoutSlide(SlideLayoutPart part) { Part = part; }
    }

    class Slide : ISlide
    {
        internal readonly SlidePart Part;
        internal Slide(SlidePart part) { Part = part; }
        public IShapeCollection Shapes { get { return new ShapeCollection(Part); } }
    }

    class ShapeCollection : IShapeCollection
    {
        readonly SlidePart part;
        internal ShapeCollection(SlidePart part) { this.part = part; }

        P.ShapeTree Tree { get { return part.Slide.CommonSlideData.ShapeTree; } }

        /// <summary>The next free shape id and the shape properties placing a shape at x, y (points).</summary>
        string Place(float x, float y, float width, float height, out uint id)
        {
            id = Tree.Descendants<P.NonVisualDrawingProperties>().Max(p => p.Id.Value) + 1;
            return "<p:spPr><a:xfrm><a:off x=\"" + (long)(x * Presentation.Emu) + "\" y=\"" + (long)(y * Presentation.Emu) + "\"/><a:ext cx=\"" + (long)(width * Presentation.Emu)
                + "\" cy=\"" + (long)(height * Presentation.Emu) + "\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>";
        }

        public object AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image)
        {
            ImagePart img = part.AddImagePart(ImagePartType.Png);
            img.FeedData(new MemoryStream(((PPImage)image).Png));
            string spPr = Place(x, y, width, height, out uint id);
            // The object returned is the picture's Open XML element, not a picture frame with
            // Aspose.Slides' members.
            return Tree.AppendChild(new P.Picture("<p:pic " + Presentation.Ns + "><p:nvPicPr><p:cNvPr id=\"" + id + "\" name=\"Picture " + id + "\"/><p:cNvPicPr/><p:nvPr/></p:nvPicPr>"
                + "<p:blipFill><a:blip r:embed=\"" + part.GetIdOfPart(img) + "\"/><a:stretch><a:fillRect/></a:stretch></p:blipFill>" + spPr + "</p:spPr></p:pic>"));
        }

        /// <summary>A text box of one line at x, y (points, from the top left), unwrapped.</summary>
        internal void AddTextBox(float x, float y, float width, float height, string text, float fontSize)
        {
            string spPr = Place(x, y, width, height, out uint id);
            Tree.AppendChild(new P.Shape("<p:sp " + Presentation.Ns + "><p:nvSpPr><p:cNvPr id=\"" + id + "\" name=\"TextBox " + id + "\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>"
                + spPr + "<a:noFill/></p:spPr><p:txBody><a:bodyPr wrap=\"none\" lIns=\"0\" tIns=\"0\" rIns=\"0\" bIns=\"0\"/><a:lstStyle/><a:p><a:r><a:rPr lang=\"en-US\" sz=\""
                + Math.Max(100, (int)Math.Round(fontSize * 100)) + "\"/><a:t>" + SecurityElement.Escape(text) + "</a:t></a:r></a:p></p:txBody></p:sp>"));
        }
    }

    public class ImageCollection
    {
        public IPPImage AddImage(Image image)
        {
            var ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            return new PPImage(ms.ToArray());
        }
    }

    public class SlideCollection : IEnumerable<ISlide>
    {
        readonly PresentationPart pres;
        internal SlideCollection(PresentationPart pres) { this.pres = pres; }

        List<P.SlideId> Ids { get { return pres.Presentation.SlideIdList.Elements<P.SlideId>().ToList(); } }

        /// <summary>A new slide with the content, the pictures of the slide it copies and the layout.</summary>
        Slide Add(P.Slide content, SlidePart copied, SlideLayoutPart layout)
        {
            var part = pres.AddNewPart<SlidePart>();
            if (copied != null)
            {
                // Only the source's pictures come along, under their old relationship ids; charts,
                // media and other related parts are not copied, unlike Aspose.Slides, which clones
                // them with the slide.
                foreach (ImagePart img in copied.ImageParts)
                    using (Stream s = img.GetStream()) part.AddImagePart(img.ContentType, copied.GetIdOfPart(img)).FeedData(s);
            }
            part.AddPart(layout);
            part.Slide = content;
            uint id = Math.Max(255, Ids.Select(s => s.Id.Value).DefaultIfEmpty(0u).Max()) + 1;
            pres.Presentation.SlideIdList.AppendChild(new P.SlideId { Id = id, RelationshipId = pres.GetIdOfPart(part) });
            return new Slide(part);
        }

        public int Count { get { return Ids.Count; } }
        public ISlide AddEmptySlide(ILayoutSlide layout) { return Add(Presentation.EmptySlide(), null, ((LayoutSlide)layout).Part); }

        /// <summary>A copy of a slide (of this or another presentation) at the end, on this presentation's first layout.</summary>
        public ISlide AddClone(ISlide sourceSlide)
        {
            SlidePart source = ((Slide)sourceSlide).Part;
            return Add((P.Slide)source.Slide.CloneNode(true), source, pres.SlideMasterParts.First().SlideLayoutParts.First());
        }

        public void RemoveAt(int index)
        {
            P.SlideId id = Ids[index];
            pres.DeletePart(id.RelationshipId);
            id.Remove();
        }

        public IEnumerator<ISlide> GetEnumerator() { return Ids.Select(s => (ISlide)new Slide((SlidePart)pres.GetPartById(s.RelationshipId))).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The slide size in points.</summary>
    public class SlideSize
    {
        readonly P.SlideSize size;
        internal SlideSize(P.SlideSize size) { this.size = size; }

        public SizeF Size { get { return new SizeF(size.Cx / Presentation.Emu, size.Cy / Presentation.Emu); } }

        /// <summary>Sets the size; the slides' shapes are not scaled.</summary>
        public void SetSize(float width, float height, SlideSizeScaleType scaleType)
        {
            size.Cx = (int)Math.Round(width * Presentation.Emu);
            size.Cy = (int)Math.Round(height * Presentation.Emu);
            size.Type = null;
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat { Pptx, Pdf }
}

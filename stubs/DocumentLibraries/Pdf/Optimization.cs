// Stand-in for Aspose.Pdf.Optimization, forms and annotations: only the members the converter
// calls, doing over PDFsharp the work their options name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf.Optimization
{
    public class ImageCompressionOptions
    {
        public bool CompressImages { get; set; }
        public bool ResizeImages { get; set; }
        public int ImageQuality { get; set; }
        public int MaxResolution { get; set; }
    }

    public class OptimizationOptions
    {
        public static OptimizationOptions All()
        {
            var o = new OptimizationOptions { RemoveUnusedObjects = true, RemoveUnusedStreams = true, LinkDuplcateStreams = true, AllowReusePageContent = true };
            o.ImageCompressionOptions.CompressImages = true;
            return o;
        }
        public ImageCompressionOptions ImageCompressionOptions { get; } = new ImageCompressionOptions();
        /// <summary>
        /// OptimizeResources never reads this flag, so fonts stay embedded even when it is set,
        /// unlike Aspose, which removes font embedding.
        /// </summary>
        public bool UnembedFonts { get; set; }
        public bool RemoveUnusedObjects { get; set; }
        public bool RemoveUnusedStreams { get; set; }
        /// <summary>
        /// Neither this flag nor AllowReusePageContent below is read by OptimizeResources here:
        /// duplicate streams stay separate objects and identical page contents are not shared, as
        /// they would be in Aspose.
        /// </summary>
        public bool LinkDuplcateStreams { get; set; }
        public bool AllowReusePageContent { get; set; }
    }
}

namespace Aspose.Pdf.Forms
{
    /// <summary>A field of the AcroForm; flattening draws its widgets' appearances into their pages.</summary>
    public class Field
    {
        readonly Document doc;
        readonly PdfDictionary field;
        internal Field(Document doc, PdfDictionary field) { this.doc = doc; this.field = field; }

        public void Flatten()
        {
            PdfArray kids = field.Elements.GetArray("/Kids");
            var widgets = kids == null ? new List<PdfDictionary> { field }
                : Enumerable.Range(0, kids.Elements.Count).Select(i => kids.Elements.GetDictionary(i)).ToList();
            foreach (Page page in doc.Pages)
                foreach (PdfDictionary widget in widgets)
                    Aspose.Pdf.Annotations.Annotation.Flatten(page, widget);
            PdfArray fields = doc.Pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
            for (int i = fields == null ? -1 : fields.Elements.Count - 1; i >= 0; i--)
                if (fields.Elements.GetDictionary(i) == field) fields.Elements.RemoveAt(i);
            doc.Touch();
        }
    }

    public class Form
    {
        readonly Document doc;
        internal Form(Document doc) { this.doc = doc; }

        public IEnumerable<Field> Fields
        {
            get
            {
                PdfArray fields = doc.Pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
                if (fields == null) return new Field[0];
                return Enumerable.Range(0, fields.Elements.Count).Select(i => new Field(doc, fields.Elements.GetDictionary(i))).ToList();
            }
        }
    }
}

namespace Aspose.Pdf.Annotations
{
    public class Annotation
    {
        readonly Page page;
        readonly PdfDictionary annot;
        internal Annotation(Page page, PdfDictionary annot) { this.page = page; this.annot = annot; }

        public void Flatten() { Flatten(page, annot); }

        /// <summary>
        /// Takes the annotation off the page and, unless it is hidden, draws its normal appearance
        /// in its place (the appearance's box fitted to the annotation's rectangle).
        /// </summary>
        internal static void Flatten(Page page, PdfDictionary annot)
        {
            PdfPage pdfPage = page.PdfPage;
            PdfArray annots = pdfPage.Elements.GetArray("/Annots");
            int index = -1;
            for (int i = 0; annots != null && i < annots.Elements.Count; i++)
                if (annots.Elements.GetDictionary(i) == annot) index = i;
            if (index < 0) return;
            annots.Elements.RemoveAt(index);
            PdfDictionary ap = annot.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
            if (ap != null && ap.Stream == null && annot.Elements.GetName("/AS") != "") ap = ap.Elements.GetDictionary(annot.Elements.GetName("/AS"));
            if (ap?.Stream != null && (annot.Elements.GetInteger("/F") & 2) == 0)
            {
                PdfRectangle rect = annot.Elements.GetRectangle("/Rect"), box = ap.Elements.GetRectangle("/BBox");
                if (!ap.IsIndirect) pdfPage.Owner.Internals.AddObject(ap);
                PdfDictionary xobjects = pdfPage.Resources.Elements.GetDictionary("/XObject");
                if (xobjects == null) pdfPage.Resources.Elements["/XObject"] = xobjects = new PdfDictionary();
                string name;
                int k = xobjects.Elements.Count;
                do name = "/Flat" + k++; while (xobjects.Elements.ContainsKey(name));
                xobjects.Elements.SetReference(name, ap);
                double sx = box.Width > 0 ? rect.Width / box.Width : 1, sy = box.Height > 0 ? rect.Height / box.Height : 1;
                string ops = string.Format(System.Globalization.CultureInfo.InvariantCulture, "q {0:0.####} 0 0 {1:0.####} {2:0.####} {3:0.####} cm {4} Do Q\n",
                    sx, sy, rect.X1 - box.X1 * sx, rect.Y1 - box.Y1 * sy, name);
                pdfPage.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(ops));
            }
            page.Document.Touch();
        }
    }

    public class AnnotationCollection : IEnumerable<Annotation>
    {
        readonly Page page;
        internal AnnotationCollection(Page page) { this.page = page; }

        public void Clear()
        {
            page.PdfPage.Elements.Remove("/Annots");
            page.Document.Touch();
        }

        public IEnumerator<Annotation> GetEnumerator()
        {
            PdfArray annots = page.PdfPage.Elements.GetArray("/Annots");
            var list = new List<Annotation>();
            for (int i = 0; annots != null && i < annots.Elements.Count; i++)
                list.Add(new Annotation(page, annots.Elements.GetDictionary(i)));
            return list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Aspose.Pdf
{
    public partial class Document
    {
        public Aspose.Pdf.Forms.Form Form { get { return new Aspose.Pdf.Forms.Form(this); } }

        /// <summary>
        /// Images re-encoded as JPEG at ImageQuality where that is smaller, and scaled down where
        /// their resolution at their placed size is above MaxResolution; XObjects no page content
        /// names dropped; every stream Flate-compressed. PDFsharp leaves unreachable objects out
        /// when it saves.
        /// </summary>
        public void OptimizeResources(Aspose.Pdf.Optimization.OptimizationOptions options)
        {
            // Of the options, only ImageCompressionOptions and RemoveUnusedStreams change the
            // result here. RemoveUnusedObjects is not read, and unreachable objects drop out only
            // because PDFsharp leaves them out when it saves.
            var io = options.ImageCompressionOptions;
            if (io.CompressImages || io.ResizeImages) ShrinkImages(io);
            if (options.RemoveUnusedStreams)
            {
                foreach (PdfPage page in Pdf.Pages)
                {
                    PdfDictionary xobjects = page.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/XObject");
                    if (xobjects == null) continue;
                    var content = new StringBuilder();
                    foreach (PdfItem item in page.Contents.Elements)
                        content.Append(Encoding.GetEncoding(28591).GetString(((item as PdfReference)?.Value as PdfDictionary)?.Stream?.UnfilteredValue ?? new byte[0]));
                    foreach (string name in xobjects.Elements.Keys.ToList())
                        if (!Regex.IsMatch(content.ToString(), Regex.Escape(name) + @"(?![^\s/\[\]<>()%{}])")) xobjects.Elements.Remove(name);
                }
            }
            Pdf.Options.CompressContentStreams = true;
            Pdf.Options.FlateEncodeMode = PdfSharp.Pdf.PdfFlateEncodeMode.BestCompression;
            foreach (PdfObject obj in Pdf.Internals.GetAllObjects())
                if (obj is PdfDictionary d && d.Stream != null && !d.Stream.IsFiltered()) d.Stream.Zip();
            Touch();
        }

        void ShrinkImages(Aspose.Pdf.Optimization.ImageCompressionOptions io)
        {
            // Each image stream, found by its encoded bytes: its largest placed width (points)
            // and its picture (PdfPig's PNG of the samples, or the JPEG stream as it is).
            var placed = new Dictionary<string, Tuple<double, byte[]>>();
            var pig = Pig();
            for (int n = 1; n <= pig.NumberOfPages; n++)
                foreach (var image in pig.GetPage(n).GetImages())
                {
                    byte[] raw = image.RawBytes.ToArray(), picture = XImage.Picture(image);
                    string key = Key(raw);
                    double width = Math.Max(Math.Abs(image.Bounds.Width), placed.TryGetValue(key, out var seen) ? seen.Item1 : 0);
                    placed[key] = Tuple.Create(width, picture);
                }
            var done = new HashSet<PdfDictionary>();
            var jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            var quality = new EncoderParameters(1);
            quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)io.ImageQuality);
            foreach (PdfPage page in Pdf.Pages)
            {
                PdfDictionary xobjects = page.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/XObject");
                foreach (string name in xobjects?.Elements.Keys.ToList() ?? new List<string>())
                {
                    PdfDictionary image = xobjects.Elements.GetDictionary(name);
                    if (image?.Stream == null || image.Elements.GetName("/Subtype") != "/Image" || image.Elements.GetBoolean("/ImageMask") || !done.Add(image)) continue;
                    byte[] raw = image.Stream.Value;
                    if (!placed.TryGetValue(Key(raw), out var found)) continue;
                    Bitmap picture;
                    try { picture = new Bitmap(new MemoryStream(found.Item2)); }
                    catch (ArgumentException) { continue; }
                    using (picture)
                    {
                        double scale = 1, dpi = found.Item1 > 0 ? picture.Width * 72.0 / found.Item1 : 0;
                        if (io.ResizeImages && io.MaxResolution > 0 && dpi > io.MaxResolution) scale = io.MaxResolution / dpi;
                        int w = Math.Max(1, (int)Math.Round(picture.Width * scale)), h = Math.Max(1, (int)Math.Round(picture.Height * scale));
                        var ms = new MemoryStream();
                        using (var target = new Bitmap(w, h, PixelFormat.Format24bppRgb))
                        {
                            using (Graphics g = Graphics.FromImage(target))
                            {
                                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                g.DrawImage(picture, 0, 0, w, h);
                            }
                            target.Save(ms, jpeg, quality);
                        }
                        if (ms.Length >= raw.Length) continue;
                        image.Stream.Value = ms.ToArray();
                        image.Elements.SetName("/Filter", "/DCTDecode");
                        image.Elements.SetName("/ColorSpace", "/DeviceRGB");
                        image.Elements.SetInteger("/Width", w);
                        image.Elements.SetInteger("/Height", h);
                        image.Elements.SetInteger("/BitsPerComponent", 8);
                        image.Elements.Remove("/DecodeParms");
                        image.Elements.Remove("/Decode");
                    }
                }
            }
        }

        static string Key(byte[] data)
        {
            using (var sha = System.Security.Cryptography.SHA1.Create()) return Convert.ToBase64String(sha.ComputeHash(data));
        }
    }

    public partial class Page
    {
        public Aspose.Pdf.Annotations.AnnotationCollection Annotations { get { return new Aspose.Pdf.Annotations.AnnotationCollection(this); } }
    }
}

// Stand-in for Aspose.Pdf.Devices: page pictures. Rendering is not rebuilt: a white picture of
// the page's size at the resolution, with the page's text and images drawn at their places.
// libgdiplus has no EMF encoder, so EmfDevice writes PNG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;

namespace Aspose.Pdf.Devices
{
    public class Resolution
    {
        public Resolution(int value) { X = value; Y = value; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class RenderingOptions
    {
        /// <summary>
        /// No device here reads DefaultFontName: PageRenderer draws every letter in DejaVu Sans,
        /// whereas Aspose uses this name only for text whose own font cannot be found.
        /// </summary>
        public string DefaultFontName { get; set; }
    }

    public enum CompressionType { LZW, None }
    public enum ColorDepth { Default }
    public enum ShapeType { Landscape, Portrait }

    public class TiffSettings
    {
        public CompressionType Compression { get; set; }
        public ColorDepth Depth { get; set; }
        public ShapeType Shape { get; set; }
        /// <summary>
        /// TiffDevice reads only Compression from these settings. Depth, Shape and SkipBlankPages
        /// are ignored, so every page in the range is written as 24-bit RGB at its own orientation
        /// and blank pages are kept. Aspose applies all three settings.
        /// </summary>
        public bool SkipBlankPages { get; set; }
    }

    public abstract class PageDevice
    {
        readonly ImageFormat format;
        protected PageDevice(Resolution resolution, ImageFormat format) { Resolution = resolution; this.format = format; }
        public Resolution Resolution { get; }
        public RenderingOptions RenderingOptions { get; } = new RenderingOptions();
        protected virtual EncoderParameters Parameters { get { return null; } }

        public void Process(Aspose.Pdf.Page page, Stream output)
        {
            EncoderParameters parameters = Parameters;
            using (Bitmap bmp = PageRenderer.Render(page, Resolution))
            {
                if (parameters == null) bmp.Save(output, format);
                else bmp.Save(output, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == format.Guid), parameters);
            }
        }
    }

    public class BmpDevice : PageDevice { public BmpDevice(Resolution resolution) : base(resolution, ImageFormat.Bmp) { } }
    public class EmfDevice : PageDevice { public EmfDevice(Resolution resolution) : base(resolution, ImageFormat.Png) { } }
    public class GifDevice : PageDevice { public GifDevice(Resolution resolution) : base(resolution, ImageFormat.Gif) { } }
    public class PngDevice : PageDevice { public PngDevice(Resolution resolution) : base(resolution, ImageFormat.Png) { } }

    public class JpegDevice : PageDevice
    {
        public JpegDevice(Resolution resolution) : this(resolution, 100) { }
        public JpegDevice(Resolution resolution, int quality) : base(resolution, ImageFormat.Jpeg) { Quality = quality; }
        public int Quality { get; }
        protected override EncoderParameters Parameters
        {
            get { var p = new EncoderParameters(1); p.Param[0] = new EncoderParameter(Encoder.Quality, (long)Quality); return p; }
        }
    }

    /// <summary>Several pages as the frames of one TIFF, written through LibTiff.</summary>
    public class TiffDevice
    {
        public TiffDevice(Resolution resolution) : this(resolution, new TiffSettings()) { }
        public TiffDevice(Resolution resolution, TiffSettings settings) { Resolution = resolution; Settings = settings; }
        public Resolution Resolution { get; }
        public TiffSettings Settings { get; }
        public RenderingOptions RenderingOptions { get; } = new RenderingOptions();

        public void Process(Aspose.Pdf.Document document, string outputFile)
        {
            using (var file = new FileStream(outputFile, FileMode.Create)) Write(document, 1, document.Pages.Count, file);
        }

        /// <summary>The pages from fromPage to toPage, both included: (i, i) is page i. A page past the end is refused.</summary>
        public void Process(Aspose.Pdf.Document document, int fromPage, int toPage, Stream output)
        {
            if (toPage > document.Pages.Count) throw new ArgumentOutOfRangeException(nameof(toPage));
            Write(document, fromPage, toPage, output);
        }

        void Write(Aspose.Pdf.Document document, int first, int last, Stream output)
        {
            using (Tiff tif = Tiff.ClientOpen("page.tif", "w", output, new TiffStream()))
            {
                for (int n = first; n <= last; n++)
                {
                    using (Bitmap bmp = PageRenderer.Render(document.Pages[n], Resolution))
                    {
                        int w = bmp.Width, h = bmp.Height;
                        tif.SetField(TiffTag.IMAGEWIDTH, w);
                        tif.SetField(TiffTag.IMAGELENGTH, h);
                        tif.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                        tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                        tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                        tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                        tif.SetField(TiffTag.COMPRESSION, Settings.Compression == CompressionType.LZW ? Compression.LZW : Compression.NONE);
                        tif.SetField(TiffTag.ROWSPERSTRIP, 16);
                        tif.SetField(TiffTag.XRESOLUTION, (double)Resolution.X);
                        tif.SetField(TiffTag.YRESOLUTION, (double)Resolution.Y);
                        tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                        tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                        tif.SetField(TiffTag.PAGENUMBER, n - first, last - first + 1);
                        BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        byte[] row = new byte[w * 3];
                        for (int y = 0; y < h; y++)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                            for (int x = 0; x < row.Length; x += 3) { byte b = row[x]; row[x] = row[x + 2]; row[x + 2] = b; }
                            tif.WriteScanline(row, y);
                        }
                        bmp.UnlockBits(data);
                        tif.WriteDirectory();
                    }
                }
            }
        }
    }

    /// <summary>The plain page picture all devices encode: white, the page's images and text at their places.</summary>
    internal static class PageRenderer
    {
        internal static Bitmap Render(Aspose.Pdf.Page page, Resolution resolution)
        {
            Aspose.Pdf.Rectangle box = page.CropBox;
            double sx = resolution.X / 72.0, sy = resolution.Y / 72.0;
            var bmp = new Bitmap((int)Math.Round(box.Width * sx), (int)Math.Round(box.Height * sy), PixelFormat.Format24bppRgb);
            bmp.SetResolution(resolution.X, resolution.Y);
            UglyToad.PdfPig.Content.Page pig = page.Document.Pig().GetPage(page.Number);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var family = new FontFamily("DejaVu Sans"))
            {
                g.Clear(System.Drawing.Color.White);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                foreach (var image in pig.GetImages())
                {
                    Image picture = Decode(image);
                    if (picture == null) continue;
                    var r = image.Bounds;
                    double left = Math.Min(r.Left, r.Right), top = Math.Max(r.Top, r.Bottom);
                    using (picture)
                        g.DrawImage(picture, (float)((left - box.LLX) * sx), (float)((box.URY - top) * sy), (float)(Math.Abs(r.Width) * sx), (float)(Math.Abs(r.Height) * sy));
                }
                double ascent = (double)family.GetCellAscent(FontStyle.Regular) / family.GetEmHeight(FontStyle.Regular);
                foreach (var letter in pig.Letters)
                {
                    if (string.IsNullOrWhiteSpace(letter.Value) || letter.PointSize <= 0) continue;
                    float size = (float)(letter.PointSize * sy);
                    var (red, green, blue) = letter.Color?.ToRGBValues() ?? (0, 0, 0);
                    using (var font = new Font(family, size, GraphicsUnit.Pixel))
                    using (var brush = new SolidBrush(System.Drawing.Color.FromArgb((int)(red * 255), (int)(green * 255), (int)(blue * 255))))
                        g.DrawString(letter.Value, font, brush, (float)((letter.StartBaseLine.X - box.LLX) * sx),
                            (float)((box.URY - letter.StartBaseLine.Y) * sy - size * ascent), StringFormat.GenericTypographic);
                }
            }
            return bmp;
        }

        /// <summary>The image as System.Drawing reads it (PNG from PdfPig, or the JPEG stream itself), or null.</summary>
        static Image Decode(UglyToad.PdfPig.Content.IPdfImage image)
        {
            try { return Image.FromStream(new MemoryStream(Aspose.Pdf.XImage.Picture(image))); }
            catch (ArgumentException) { return null; }
        }
    }
}

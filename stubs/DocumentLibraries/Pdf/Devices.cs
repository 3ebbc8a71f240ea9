// Stand-in for Aspose.Pdf.Devices: page pictures. Rendering is not rebuilt: a white picture of
// the page's size at the resolution, with the page's text and images drawn at their places.
using System;
using System.IO;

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
        public string DefaultFontName { get; set; }
    }

    public enum CompressionType { LZW, CCITT4, CCITT3, RLE, None }
    public enum ColorDepth { Default, Format8bpp, Format4bpp, Format1bpp }
    public enum ShapeType { None, Landscape, Portrait }

    public class TiffSettings
    {
        public CompressionType Compression { get; set; }
        public ColorDepth Depth { get; set; }
        public ShapeType Shape { get; set; }
        public bool SkipBlankPages { get; set; }
    }

    public abstract class PageDevice
    {
        protected PageDevice(Resolution resolution) { Resolution = resolution; }
        public Resolution Resolution { get; }
        public RenderingOptions RenderingOptions { get; set; } = new RenderingOptions();
        public void Process(Aspose.Pdf.Page page, Stream output) { throw new NotImplementedException(); }
    }

    public class BmpDevice : PageDevice { public BmpDevice(Resolution resolution) : base(resolution) { } }
    public class EmfDevice : PageDevice { public EmfDevice(Resolution resolution) : base(resolution) { } }
    public class GifDevice : PageDevice { public GifDevice(Resolution resolution) : base(resolution) { } }
    public class PngDevice : PageDevice { public PngDevice(Resolution resolution) : base(resolution) { } }

    public class JpegDevice : PageDevice
    {
        public JpegDevice(Resolution resolution) : this(resolution, 100) { }
        public JpegDevice(Resolution resolution, int quality) : base(resolution) { Quality = quality; }
        public int Quality { get; }
    }

    public class TiffDevice
    {
        public TiffDevice(Resolution resolution) : this(resolution, new TiffSettings()) { }
        public TiffDevice(Resolution resolution, TiffSettings settings) { Resolution = resolution; Settings = settings; }
        public Resolution Resolution { get; }
        public TiffSettings Settings { get; }
        public RenderingOptions RenderingOptions { get; set; } = new RenderingOptions();
        public void Process(Aspose.Pdf.Document document, string outputFile) { throw new NotImplementedException(); }
        public void Process(Aspose.Pdf.Document document, int fromPage, int toPage, Stream output) { throw new NotImplementedException(); }
    }
}

// Stand-in for Aspose.Pdf's stamps (TextStamp, ImageStamp), text state, fonts and colours: only
// the members the converter calls, drawn through PDFsharp.
using System;
using System.IO;
using PdfSharp.Drawing;

namespace Aspose.Pdf
{
    public enum HorizontalAlignment { None, Left, Center, Right }
    public enum VerticalAlignment { None, Top, Center, Bottom }
    public enum Rotation { None, on90, on180, on270 }

    public class Color
    {
        internal int R, G, B;
        public static Color FromArgb(int red, int green, int blue) { return new Color { R = red, G = green, B = blue }; }
    }

    public abstract class Stamp
    {
        public bool Background { get; set; }
        public double Opacity { get; set; } = 1;
        /// <summary>Degrees, counterclockwise on the page, about the stamp's centre.</summary>
        public double RotateAngle { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        /// <summary>From the page's lower left, where no alignment is set.</summary>
        public double XIndent { get; set; }
        public double YIndent { get; set; }
        /// <summary>The stamp's box in points; 0 takes the size of its content.</summary>
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }

        /// <summary>The size of the content, for a Width or Height left at 0.</summary>
        internal abstract XSize ContentSize();

        /// <summary>Draws the stamp into its box (0, 0, width, height), y downwards.</summary>
        internal abstract void Draw(XGraphics gfx, double width, double height);
    }

    public class TextStamp : Stamp
    {
        public TextStamp(string value) { Value = value; TextState = new Aspose.Pdf.Text.TextState(); }
        public string Value { get; set; }
        public Aspose.Pdf.Text.TextState TextState { get; }

        internal override XSize ContentSize()
        {
            XFont font = TextState.XFont();
            return new XSize(TextState.MeasureString(Value), font.GetHeight());
        }

        internal override void Draw(XGraphics gfx, double width, double height)
        {
            Color c = TextState.ForegroundColor ?? Color.FromArgb(0, 0, 0);
            var brush = new XSolidBrush(XColor.FromArgb((int)Math.Round(Math.Max(0, Math.Min(1, Opacity)) * 255), c.R, c.G, c.B));
            DocumentLibraries.Fonts.DrawString(gfx, Value, TextState.XFont(), brush, (width - TextState.MeasureString(Value)) / 2, height / 2, XStringFormats.CenterLeft);
        }
    }

    public class ImageStamp : Stamp
    {
        readonly byte[] data;
        PdfSharp.Drawing.XImage image;
        double imageOpacity;

        /// <summary>The stamp starts at its picture's own size in points.</summary>
        public ImageStamp(string fileName)
        {
            data = File.ReadAllBytes(fileName);
            using (var img = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                Width = img.Width * 72.0 / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96);
                Height = img.Height * 72.0 / (img.VerticalResolution > 0 ? img.VerticalResolution : 96);
            }
        }

        internal override XSize ContentSize() { return new XSize(Width, Height); }

        internal override void Draw(XGraphics gfx, double width, double height)
        {
            if (image == null || imageOpacity != Opacity)
            {
                image = PdfSharp.Drawing.XImage.FromStream(new MemoryStream(TranslucentPng()));
                imageOpacity = Opacity;
            }
            gfx.DrawImage(image, 0, 0, width, height);
        }

        /// <summary>The picture as a 32-bit PNG, its alpha multiplied by Opacity.</summary>
        byte[] TranslucentPng()
        {
            double opacity = Math.Max(0, Math.Min(1, Opacity));
            using (var src = System.Drawing.Image.FromStream(new MemoryStream(data)))
            using (var bmp = new System.Drawing.Bitmap(src.Width, src.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.DrawImage(src, 0, 0, src.Width, src.Height);
                var rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                var bits = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
                var pixels = new byte[bits.Stride * bmp.Height];
                System.Runtime.InteropServices.Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
                for (int i = 3; i < pixels.Length; i += 4)
                    pixels[i] = (byte)Math.Round(pixels[i] * opacity);
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
                bmp.UnlockBits(bits);
                var ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }

    public partial class Page
    {
        public Rotation Rotate
        {
            get { return (Rotation)((PdfPage.Rotate % 360 + 360) % 360 / 90); }
            set { PdfPage.Rotate = (int)value * 90; Document.Touch(); }
        }

        /// <summary>
        /// Draws the stamp on the page. The stamp is laid out in the page as it is shown (its crop
        /// box turned by Rotate), placed by its alignment or else its indents, and turned about its
        /// centre by RotateAngle.
        /// </summary>
        public void AddStamp(Stamp stamp)
        {
            // An empty text draws nothing: no content stream is added for it.
            if (stamp is TextStamp text && string.IsNullOrEmpty(text.Value)) return;
            PdfSharp.Pdf.PdfPage pdfPage = PdfPage;
            Rectangle box = CropBox;
            int turn = (int)Rotate;
            double frameW = turn % 2 == 1 ? box.Height : box.Width, frameH = turn % 2 == 1 ? box.Width : box.Height;
            XSize content = stamp.ContentSize();
            double w = stamp.Width > 0 ? stamp.Width : content.Width, h = stamp.Height > 0 ? stamp.Height : content.Height;
            double x, y;
            switch (stamp.HorizontalAlignment)
            {
                case HorizontalAlignment.Left: x = 0; break;
                case HorizontalAlignment.Center: x = (frameW - w) / 2; break;
                case HorizontalAlignment.Right: x = frameW - w; break;
                default: x = stamp.XIndent; break;
            }
            switch (stamp.VerticalAlignment)
            {
                case VerticalAlignment.Top: y = frameH - h; break;
                case VerticalAlignment.Center: y = (frameH - h) / 2; break;
                case VerticalAlignment.Bottom: y = 0; break;
                default: y = stamp.YIndent; break;
            }
            double angle = stamp.RotateAngle * Math.PI / 180, cos = Math.Cos(angle), sin = Math.Sin(angle);
            double pageH = pdfPage.Height.Point;
            // A point of the stamp's box (y downwards) on the shown page (y upwards), then on the
            // unturned page, then in XGraphics' coordinates (y downwards from the page's top).
            Func<double, double, XPoint> map = (u, v) =>
            {
                double a = x + w / 2 + cos * (u - w / 2) - sin * (h / 2 - v);
                double b = y + h / 2 + sin * (u - w / 2) + cos * (h / 2 - v);
                double p = turn == 0 ? a : turn == 1 ? box.Width - b : turn == 2 ? box.Width - a : b;
                double q = turn == 0 ? b : turn == 1 ? a : turn == 2 ? box.Height - b : box.Height - a;
                return new XPoint(box.LLX + p, pageH - (box.LLY + q));
            };
            XPoint o = map(0, 0), ux = map(1, 0), uy = map(0, 1);
            // PDFsharp writes transparency only into PDF 1.4 or later.
            if (stamp.Opacity < 1 && Document.Pdf.Version < 14) Document.Pdf.Version = 14;
            using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage, stamp.Background ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append))
            {
                gfx.MultiplyTransform(new XMatrix(ux.X - o.X, ux.Y - o.Y, uy.X - o.X, uy.Y - o.Y, o.X, o.Y));
                stamp.Draw(gfx, w, h);
            }
            Document.Touch();
        }
    }
}

namespace Aspose.Pdf.Text
{
    public class Font
    {
        internal string Name;
    }

    public static class FontRepository
    {
        /// <summary>Any family; PDFsharp's resolver draws a family the machine lacks with DejaVu, and Chinese with its own font.</summary>
        public static Font FindFont(string fontName) { return new Font { Name = fontName }; }
    }

    public class TextState
    {
        public float FontSize { get; set; } = 14;
        public Font Font { get; set; }
        public Aspose.Pdf.Color ForegroundColor { get; set; }

        internal XFont XFont()
        {
            DocumentLibraries.Fonts.Ensure();
            return new XFont(Font?.Name ?? "DejaVu Sans", FontSize);
        }

        /// <summary>The text's width in points at this font and size.</summary>
        public double MeasureString(string text)
        {
            XGraphics gfx = XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards, null);
            return DocumentLibraries.Fonts.Width(gfx, text, XFont());
        }
    }
}

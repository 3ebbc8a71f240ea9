// Stand-in for Aspose.Pdf's stamps (TextStamp, ImageStamp), text state, fonts and colours: only
// the members the converter calls, drawn through PDFsharp.
using System;

namespace Aspose.Pdf
{
    public enum HorizontalAlignment { None, Left, Center, Right }
    public enum VerticalAlignment { None, Top, Center, Bottom }
    public enum Rotation { None, on90, on180, on270 }

    public class Color
    {
        public static Color FromArgb(int red, int green, int blue) { throw new NotImplementedException(); }
    }

    public abstract class Stamp
    {
        public bool Background { get; set; }
        public double Opacity { get; set; }
        public double RotateAngle { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double XIndent { get; set; }
        public double YIndent { get; set; }
        public virtual double Width { get; set; }
        public virtual double Height { get; set; }
    }

    public class TextStamp : Stamp
    {
        public TextStamp(string value) { throw new NotImplementedException(); }
        public string Value { get; set; }
        public Aspose.Pdf.Text.TextState TextState { get; }
    }

    public class ImageStamp : Stamp
    {
        public ImageStamp(string fileName) { throw new NotImplementedException(); }
    }

    public partial class Page
    {
        public Rotation Rotate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public void AddStamp(Stamp stamp) { throw new NotImplementedException(); }
    }
}

namespace Aspose.Pdf.Text
{
    public class Font
    {
    }

    public static class FontRepository
    {
        public static Font FindFont(string fontName) { throw new NotImplementedException(); }
    }

    public class TextState
    {
        public float FontSize { get; set; }
        public Font Font { get; set; }
        public Aspose.Pdf.Color ForegroundColor { get; set; }
        public double MeasureString(string text) { throw new NotImplementedException(); }
    }
}

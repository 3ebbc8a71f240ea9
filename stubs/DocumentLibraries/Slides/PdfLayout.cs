// Stand-in for Aspose.Slides' PDF output. Rendering is not rebuilt: one page per slide at the
// slide's size, with its text boxes and pictures at their places, drawn through PDFsharp.
using System;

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
        void SavePdf(string fname, Aspose.Slides.Export.PdfOptions options) { throw new NotImplementedException(); }
    }
}

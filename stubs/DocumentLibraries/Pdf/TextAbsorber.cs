// Stand-in for Aspose.Pdf's TextAbsorber: a page's text in reading order, read through PdfPig.
using System;

namespace Aspose.Pdf.Text
{
    public class TextExtractionOptions
    {
        public enum TextFormattingMode { Pure, Raw, Flatten }
        public TextExtractionOptions(TextFormattingMode formattingMode) { FormattingMode = formattingMode; }
        public TextFormattingMode FormattingMode { get; set; }
    }

    public class TextAbsorber
    {
        public TextExtractionOptions ExtractionOptions { get; set; }
        public string Text { get; private set; } = "";
        public void Visit(Aspose.Pdf.Page page) { throw new NotImplementedException(); }
    }
}

namespace Aspose.Pdf
{
    public partial class Page
    {
        public void Accept(Aspose.Pdf.Text.TextAbsorber absorber) { absorber.Visit(this); }
    }
}

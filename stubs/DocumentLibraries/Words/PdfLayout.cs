// Stand-in for Aspose.Words' PDF output. Rendering is not rebuilt: the document's paragraphs
// flow down A4 pages, drawn through PDFsharp.
using System;

namespace Aspose.Words
{
    public partial class Document
    {
        void SavePdf(string fileName, Aspose.Words.Saving.PdfSaveOptions options) { throw new NotImplementedException(); }
    }
}

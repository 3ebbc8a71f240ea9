// Stand-in for Aspose.Pdf.Facades' PdfFileEditor: joins PDF files, over the stand-in Document.
using System;

namespace Aspose.Pdf.Facades
{
    public class PdfFileEditor
    {
        public bool Concatenate(string[] inputFiles, string outputFile) { throw new NotImplementedException(); }
    }
}

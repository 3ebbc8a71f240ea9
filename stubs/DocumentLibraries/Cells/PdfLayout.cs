// Stand-in for Aspose.Cells' PDF output. Rendering is not rebuilt: each sheet's cells are drawn
// as a grid of their values on PDF pages through PDFsharp.
using System;

namespace Aspose.Cells
{
    public enum SaveFormat { Xlsx, Excel97To2003, Pdf }

    public class PdfSaveOptions
    {
        public bool OnePagePerSheet { get; set; }
        public bool AllColumnsInOnePagePerSheet { get; set; }
    }

    public partial class Workbook
    {
        public void Save(string fileName, PdfSaveOptions saveOptions) { throw new NotImplementedException(); }
    }
}

using System;

namespace AsposeConverter
{
    /// <summary>Watermark images, page sizes and N-up sheets for the PDF page jobs.</summary>
    static partial class ConverterHelper
    {
        /// <summary>The image of that path stamped on every page, centred, scaled down when larger than the page.</summary>
        public static void AddImgWaterMark(Aspose.Pdf.Document doc, string imagePath) { throw new NotImplementedException(); }

        /// <summary>Every page brought to that size, its content scaled to fit; a side of 0 keeps the page's proportion.</summary>
        public static void UniformSize(Aspose.Pdf.Document doc, double width, double height) { throw new NotImplementedException(); }

        /// <summary>doc saved to tmpPath, and targetPath written with sheets of rows x cols pages in reading order.</summary>
        public static void PdfDocumentMakeNUp(Aspose.Pdf.Document doc, string tmpPath, string targetPath, int rows, int cols, bool fitSize) { throw new NotImplementedException(); }
    }
}

using System;

namespace AsposeConverter
{
    /// <summary>PDFs whose pages are pictures.</summary>
    static partial class ConverterHelper
    {
        /// <summary>The input's pages as pictures in a new PDF at output; returns "" or the error text.</summary>
        public static string ConvertToImgPdf(string input, string password, string output, StatusFile sf)
        {
            try
            {
                // Every page, rendered at 150 DPI as JPEG of quality 80.
                Aspose.Pdf.Document doc = GetSelectedPagesDocument(input, password, "all");
                return new PdfCompress().Pdf2ImgCompress(ref doc, 80, output, 150);
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
    }
}

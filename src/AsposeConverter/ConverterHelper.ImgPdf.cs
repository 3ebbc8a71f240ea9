using System;

namespace AsposeConverter
{
    /// <summary>PDFs whose pages are pictures.</summary>
    static partial class ConverterHelper
    {
        /// <summary>The input's pages as pictures in a new PDF at output; returns "" or the error text.</summary>
        public static string ConvertToImgPdf(string input, string password, string output, StatusFile sf) { throw new NotImplementedException(); }
    }
}

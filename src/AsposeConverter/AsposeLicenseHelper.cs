namespace AsposeConverter
{
    /// <summary>
    /// Hands the task's licence to each document library. An empty licence sets nothing and the
    /// libraries run unlicensed; a licence the library refuses throws, and Program reports it.
    /// </summary>
    static class AsposeLicenseHelper
    {
        public static void SetPdfLicense(string lic)
        {
            if (string.IsNullOrEmpty(lic)) return;
            new Aspose.Pdf.License().SetLicense(lic);
        }

        public static void SetWordsLicense(string lic)
        {
            if (string.IsNullOrEmpty(lic)) return;
            new Aspose.Words.License().SetLicense(lic);
        }

        public static void SetSlidesLicense(string lic)
        {
            if (string.IsNullOrEmpty(lic)) return;
            new Aspose.Slides.License().SetLicense(lic);
        }

        public static void SetCellsLicense(string lic)
        {
            if (string.IsNullOrEmpty(lic)) return;
            new Aspose.Cells.License().SetLicense(lic);
        }
    }
}

using System;
using System.IO;

namespace AsposeConverter
{
    /// <summary>
    /// FileToPdf: a Word, Excel or PowerPoint file, chosen by its extension, saved as PDF; with
    /// image_mode the PDF's pages become pictures. On failure the exception is written to the log
    /// and status file instead of thrown.
    /// </summary>
    class OfficeConverter
    {
        public void Other2Pdf(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);
                Office2PdfOption option = sf.m_option.Office2Pdf;
                // With image_mode the library's PDF goes to the temp folder and its pages, as
                // pictures, to the output.
                string pdfPath = sf.m_strOutputFilePath;
                if (option.ImageMode)
                {
                    Directory.CreateDirectory(sf.m_strTempPath);
                    pdfPath = Path.Combine(sf.m_strTempPath, "office.pdf");
                }
                string ext = Path.GetExtension(sf.m_strInputFilePath).ToLower();
                switch (ext)
                {
                    case ".doc":
                    case ".docx":
                        new Aspose.Words.Document(sf.m_strInputFilePath).Save(pdfPath, new Aspose.Words.Saving.PdfSaveOptions());
                        break;
                    case ".xls":
                    case ".xlsx":
                        Aspose.Cells.PdfSaveOptions cellsOptions = new Aspose.Cells.PdfSaveOptions();
                        cellsOptions.OnePagePerSheet = option.ExcelOnePagePerSheet;
                        cellsOptions.AllColumnsInOnePagePerSheet = option.ExcelAllColumnsInOnePagePerSheet;
                        new Aspose.Cells.Workbook(sf.m_strInputFilePath).Save(pdfPath, cellsOptions);
                        break;
                    case ".ppt":
                    case ".pptx":
                        new Aspose.Slides.Presentation(sf.m_strInputFilePath).Save(pdfPath, Aspose.Slides.Export.SaveFormat.Pdf);
                        break;
                    default:
                        throw new NotSupportedException("Other2Pdf failed. format " + ext + " is not support!");
                }
                sf.WriteLogFile("Office Save Pdf Succeed!");
                sf.SetPercent(1, 1, 60);

                if (option.ImageMode)
                {
                    string ret = ConverterHelper.ConvertToImgPdf(pdfPath, "", sf.m_strOutputFilePath, sf);
                    if (ret.Length > 0)
                        throw new Exception(ret);
                    sf.WriteLogFile("ConvertToImgPdf Succeed!");
                }
                sf.SetPercent(1, 1, 20);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }
    }
}

using System;

namespace AsposeConverter
{
    /// <summary>Watermark images, page sizes and N-up sheets for the PDF page jobs.</summary>
    static partial class ConverterHelper
    {
        /// <summary>The image of that path stamped on every page, centred, scaled down when larger than the page.</summary>
        public static void AddImgWaterMark(Aspose.Pdf.Document doc, string imagePath)
        {
            Aspose.Pdf.ImageStamp stamp = new Aspose.Pdf.ImageStamp(imagePath);
            double dImgW = stamp.Width;
            double dImgH = stamp.Height;
            stamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
            stamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Center;
            for (int i = 1; i <= doc.Pages.Count; ++i)
            {
                // The page as it is shown, so a turned page fits the image the way it is seen.
                Aspose.Pdf.Rectangle rect = doc.Pages[i].GetPageRect(true);
                double dScale = Math.Min(1, Math.Min(rect.Width / dImgW, rect.Height / dImgH));
                stamp.Width = dImgW * dScale;
                stamp.Height = dImgH * dScale;
                doc.Pages[i].AddStamp(stamp);
            }
        }

        /// <summary>Every page brought to that size, its content scaled to fit; a side of 0 keeps the page's proportion.</summary>
        public static void UniformSize(Aspose.Pdf.Document doc, double width, double height)
        {
            Aspose.Pdf.Facades.PdfFileEditor editor = new Aspose.Pdf.Facades.PdfFileEditor();
            for (int i = 1; i <= doc.Pages.Count; ++i)
            {
                Aspose.Pdf.Rectangle rect = doc.Pages[i].GetPageRect(true);
                double dWidth = width > 0 ? width : height * rect.Width / rect.Height;
                double dHeight = height > 0 ? height : width * rect.Height / rect.Width;
                editor.ResizeContents(doc, new[] { i }, Aspose.Pdf.Facades.ContentsResizeParameters.PageResize(dWidth, dHeight));
            }
        }

        /// <summary>
        /// doc saved to tmpPath, and targetPath written with sheets of rows x cols pages in reading
        /// order; with fitSize the pages share one size, which the sheets keep.
        /// </summary>
        public static void PdfDocumentMakeNUp(Aspose.Pdf.Document doc, string tmpPath, string targetPath, int rows, int cols, bool fitSize)
        {
            doc.Save(tmpPath);
            Aspose.Pdf.Facades.PdfFileEditor editor = new Aspose.Pdf.Facades.PdfFileEditor();
            if (fitSize)
            {
                Aspose.Pdf.Rectangle rect = doc.Pages[1].GetPageRect(true);
                editor.MakeNUp(tmpPath, targetPath, cols, rows, new Aspose.Pdf.PageSize((float)rect.Width, (float)rect.Height));
            }
            else
                editor.MakeNUp(tmpPath, targetPath, cols, rows);
        }
    }
}

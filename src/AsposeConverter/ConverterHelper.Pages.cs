using System;
using PdfSharp.Drawing;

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

        /// <summary>doc saved to tmpPath, and targetPath written with sheets of rows x cols pages in reading order.</summary>
        public static void PdfDocumentMakeNUp(Aspose.Pdf.Document doc, string tmpPath, string targetPath, int rows, int cols, bool fitSize)
        {
            doc.Save(tmpPath);
            PdfSharp.Pdf.PdfDocument outDoc = new PdfSharp.Pdf.PdfDocument();
            XPdfForm form = XPdfForm.FromFile(tmpPath);
            int nPerSheet = rows * cols;
            for (int nFirst = 0; nFirst < form.PageCount; nFirst += nPerSheet)
            {
                int nCount = Math.Min(nPerSheet, form.PageCount - nFirst);
                // Without fitSize each column is as wide and each row as high as its largest page,
                // and rows or columns left empty take no room. With it the pages share one size,
                // which the sheet keeps, and each page is scaled into its cell.
                double[] colW = new double[cols];
                double[] rowH = new double[rows];
                for (int k = 0; k < nCount; ++k)
                {
                    form.PageIndex = nFirst + k;
                    colW[k % cols] = fitSize ? form.PointWidth / cols : Math.Max(colW[k % cols], form.PointWidth);
                    rowH[k / cols] = fitSize ? form.PointHeight / rows : Math.Max(rowH[k / cols], form.PointHeight);
                }
                if (fitSize)
                {
                    for (int c = 0; c < cols; ++c)
                        colW[c] = colW[0];
                    for (int r = 0; r < rows; ++r)
                        rowH[r] = rowH[0];
                }
                PdfSharp.Pdf.PdfPage sheet = outDoc.AddPage();
                sheet.Width = XUnit.FromPoint(Sum(colW, cols));
                sheet.Height = XUnit.FromPoint(Sum(rowH, rows));
                using (XGraphics gfx = XGraphics.FromPdfPage(sheet))
                {
                    for (int k = 0; k < nCount; ++k)
                    {
                        form.PageIndex = nFirst + k;
                        double dCellW = colW[k % cols];
                        double dCellH = rowH[k / cols];
                        double dScale = Math.Min(1, Math.Min(dCellW / form.PointWidth, dCellH / form.PointHeight));
                        double dW = form.PointWidth * dScale;
                        double dH = form.PointHeight * dScale;
                        gfx.DrawImage(form, Sum(colW, k % cols) + (dCellW - dW) / 2, Sum(rowH, k / cols) + (dCellH - dH) / 2, dW, dH);
                    }
                }
            }
            outDoc.Save(targetPath);
            form.Dispose();
        }

        /// <summary>The sum of the first count values.</summary>
        static double Sum(double[] values, int count)
        {
            double dSum = 0;
            for (int i = 0; i < count; ++i)
                dSum += values[i];
            return dSum;
        }
    }
}

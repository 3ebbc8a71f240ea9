// Stand-in for Aspose.Pdf.Facades' PdfFileEditor: joins PDF files, resizes pages and puts pages
// on N-up sheets, over the stand-in Document and PDFsharp.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;

namespace Aspose.Pdf.Facades
{
    public class ContentsResizeParameters
    {
        internal double Width, Height;

        /// <summary>Pages of that size in points, shown as they are turned.</summary>
        public static ContentsResizeParameters PageResize(double newWidth, double newHeight)
        {
            return new ContentsResizeParameters { Width = newWidth, Height = newHeight };
        }
    }

    public class PdfFileEditor
    {
        /// <summary>The pages of the files in their order, written to outputFile.</summary>
        public bool Concatenate(string[] inputFiles, string outputFile)
        {
            var output = new Document();
            foreach (string file in inputFiles)
                output.Pages.Add(new Document(file).Pages);
            output.Save(outputFile);
            return true;
        }

        /// <summary>
        /// The pages of inputFile on sheets of x columns and y rows in reading order, written to
        /// outputFile. Each column is as wide and each row as high as its largest page, and rows
        /// or columns left empty take no room.
        /// </summary>
        public bool MakeNUp(string inputFile, string outputFile, int x, int y)
        {
            return MakeNUp(inputFile, outputFile, x, y, null);
        }

        /// <summary>As above on sheets of pageSize, split into equal cells; each page is scaled down into its cell and centred.</summary>
        public bool MakeNUp(string inputFile, string outputFile, int x, int y, PageSize pageSize)
        {
            var output = new PdfSharp.Pdf.PdfDocument();
            using (XPdfForm form = XPdfForm.FromFile(inputFile))
            {
                for (int first = 0; first < form.PageCount; first += x * y)
                {
                    int count = Math.Min(x * y, form.PageCount - first);
                    double[] colW = Enumerable.Repeat(pageSize == null ? 0 : pageSize.Width / x, x).ToArray();
                    double[] rowH = Enumerable.Repeat(pageSize == null ? 0 : pageSize.Height / y, y).ToArray();
                    for (int k = 0; k < count && pageSize == null; k++)
                    {
                        form.PageIndex = first + k;
                        colW[k % x] = Math.Max(colW[k % x], form.PointWidth);
                        rowH[k / x] = Math.Max(rowH[k / x], form.PointHeight);
                    }
                    PdfSharp.Pdf.PdfPage sheet = output.AddPage();
                    sheet.Width = XUnit.FromPoint(colW.Sum());
                    sheet.Height = XUnit.FromPoint(rowH.Sum());
                    using (XGraphics gfx = XGraphics.FromPdfPage(sheet))
                    {
                        for (int k = 0; k < count; k++)
                        {
                            form.PageIndex = first + k;
                            double cellW = colW[k % x], cellH = rowH[k / x];
                            double scale = Math.Min(1, Math.Min(cellW / form.PointWidth, cellH / form.PointHeight));
                            double w = form.PointWidth * scale, h = form.PointHeight * scale;
                            gfx.DrawImage(form, colW.Take(k % x).Sum() + (cellW - w) / 2, rowH.Take(k / x).Sum() + (cellH - h) / 2, w, h);
                        }
                    }
                }
            }
            output.Save(outputFile);
            return true;
        }

        /// <summary>
        /// The pages (numbered from 1) brought to the new size, their content scaled to fit and
        /// centred; a turned page keeps its /Rotate, so its unturned box takes the sides swapped.
        /// </summary>
        public void ResizeContents(Document source, int[] pages, ContentsResizeParameters parameters)
        {
            foreach (int number in pages)
            {
                Page page = source.Pages[number];
                Rectangle box = page.CropBox;
                bool turned = page.Rotate == Rotation.on90 || page.Rotate == Rotation.on270;
                double width = turned ? parameters.Height : parameters.Width, height = turned ? parameters.Width : parameters.Height;
                double scale = Math.Min(width / box.Width, height / box.Height);
                double x = (width - box.Width * scale) / 2 - box.LLX * scale, y = (height - box.Height * scale) / 2 - box.LLY * scale;
                // The page's own streams are bracketed by q, the matrix, and Q.
                string matrix = string.Format(CultureInfo.InvariantCulture, "q {0:0.#####} 0 0 {0:0.#####} {1:0.###} {2:0.###} cm\n", scale, x, y);
                page.PdfPage.Contents.PrependContent().CreateStream(Encoding.ASCII.GetBytes(matrix));
                page.PdfPage.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes("Q\n"));
                page.SetPageSize(width, height);
            }
        }
    }
}

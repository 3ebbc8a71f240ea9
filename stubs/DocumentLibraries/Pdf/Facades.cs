// Stand-in for Aspose.Pdf.Facades' PdfFileEditor: joins PDF files and resizes pages, over the
// stand-in Document.
using System;
using System.Globalization;
using System.Text;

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

// Stand-in for Aspose.Pdf's page contents and the operators the converter adds (GSave,
// ConcatenateMatrix, Do, GRestore), drawn through PDFsharp as PDF draws them.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;

namespace Aspose.Pdf
{
    public class Matrix
    {
        public Matrix(double[] matrixData) { Data = matrixData; }
        internal double[] Data { get; }
    }

    public class OperatorCollection
    {
        readonly Page page;
        /// <summary>The current matrix [a b c d e f] and those GSave kept.</summary>
        double[] ctm = { 1, 0, 0, 1, 0, 0 };
        readonly Stack<double[]> saved = new Stack<double[]>();

        internal OperatorCollection(Page page) { this.page = page; }

        public void Add(Aspose.Pdf.Operators.Operator op)
        {
            if (op is Aspose.Pdf.Operators.GSave) saved.Push(ctm);
            else if (op is Aspose.Pdf.Operators.GRestore) ctm = saved.Count > 0 ? saved.Pop() : new double[] { 1, 0, 0, 1, 0, 0 };
            else if (op is Aspose.Pdf.Operators.ConcatenateMatrix cm)
            {
                double[] m = cm.Matrix.Data, t = ctm;
                ctm = new[] { m[0] * t[0] + m[1] * t[2], m[0] * t[1] + m[1] * t[3], m[2] * t[0] + m[3] * t[2],
                              m[2] * t[1] + m[3] * t[3], m[4] * t[0] + m[5] * t[2] + t[4], m[4] * t[1] + m[5] * t[3] + t[5] };
            }
            else if (op is Aspose.Pdf.Operators.Do d) Draw(d.Name);
        }

        /// <summary>The added image of that name drawn into the unit square under the current matrix [a 0 0 d e f].</summary>
        void Draw(string name)
        {
            List<XImage> added = page.Resources.Images.Added;
            XImage image = added.Find(i => i.Name == name);
            if (image == null) throw new ArgumentException("no image " + name);
            double height = page.MediaBox.Height;
            using (var picture = PdfSharp.Drawing.XImage.FromStream(new MemoryStream(image.Data)))
            using (XGraphics gfx = XGraphics.FromPdfPage(page.PdfPage, XGraphicsPdfPageOptions.Append))
                gfx.DrawImage(picture, ctm[4], height - ctm[5] - ctm[3], ctm[0], ctm[3]);
            added.Remove(image);
            page.Document.Touch();
        }
    }

    public partial class Page
    {
        OperatorCollection contents;
        public OperatorCollection Contents { get { return contents ?? (contents = new OperatorCollection(this)); } }
    }
}

namespace Aspose.Pdf.Operators
{
    public abstract class Operator { }
    public class GSave : Operator { }
    public class GRestore : Operator { }
    public class ConcatenateMatrix : Operator
    {
        public ConcatenateMatrix(Aspose.Pdf.Matrix matrix) { Matrix = matrix; }
        public Aspose.Pdf.Matrix Matrix { get; }
    }
    public class Do : Operator
    {
        public Do(string name) { Name = name; }
        public string Name { get; }
    }
}

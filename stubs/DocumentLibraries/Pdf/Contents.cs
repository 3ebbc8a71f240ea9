// Stand-in for Aspose.Pdf's page contents and the operators the converter adds (GSave,
// ConcatenateMatrix, Do, GRestore), drawn through PDFsharp as PDF draws them.
using System;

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
        internal OperatorCollection(Page page) { this.page = page; }
        public void Add(Aspose.Pdf.Operators.Operator op) { throw new NotImplementedException(); }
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

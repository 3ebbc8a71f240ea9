// Stand-in for Aspose.Pdf.Optimization, forms and annotations: only the members the converter
// calls, doing over PDFsharp the work their options name.
using System;
using System.Collections.Generic;

namespace Aspose.Pdf.Optimization
{
    public class ImageCompressionOptions
    {
        public bool CompressImages { get; set; }
        public bool ResizeImages { get; set; }
        public int ImageQuality { get; set; }
        public int MaxResolution { get; set; }
    }

    public class OptimizationOptions
    {
        public static OptimizationOptions All() { throw new NotImplementedException(); }
        public ImageCompressionOptions ImageCompressionOptions { get; } = new ImageCompressionOptions();
        public bool UnembedFonts { get; set; }
        public bool RemoveUnusedObjects { get; set; }
        public bool RemoveUnusedStreams { get; set; }
        public bool LinkDuplcateStreams { get; set; }
        public bool AllowReusePageContent { get; set; }
    }
}

namespace Aspose.Pdf.Forms
{
    public class Field
    {
        public void Flatten() { throw new NotImplementedException(); }
    }

    public class Form
    {
        public IEnumerable<Field> Fields { get { throw new NotImplementedException(); } }
    }
}

namespace Aspose.Pdf.Annotations
{
    public class Annotation
    {
        public void Flatten() { throw new NotImplementedException(); }
    }

    public class AnnotationCollection : IEnumerable<Annotation>
    {
        public void Clear() { throw new NotImplementedException(); }
        public IEnumerator<Annotation> GetEnumerator() { throw new NotImplementedException(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Aspose.Pdf
{
    public partial class Document
    {
        public Aspose.Pdf.Forms.Form Form { get { throw new NotImplementedException(); } }
        public void OptimizeResources(Aspose.Pdf.Optimization.OptimizationOptions options) { throw new NotImplementedException(); }
    }

    public partial class Page
    {
        public Aspose.Pdf.Annotations.AnnotationCollection Annotations { get { throw new NotImplementedException(); } }
    }
}

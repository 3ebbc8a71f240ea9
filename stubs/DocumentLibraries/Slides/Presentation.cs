// Stand-in for Aspose.Slides: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .ppt is not written: a .ppt holds the Open XML content under that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Slides
{
    public enum ShapeType { Rectangle }
    public enum SlideSizeScaleType { DoNotScale, EnsureFit, Maximize }

    public partial class Presentation
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal PresentationDocument Package;

        /// <summary>A new presentation with its one empty slide.</summary>
        public Presentation() { throw new NotImplementedException(); }

        public Presentation(string file)
        {
            Stream = new MemoryStream();
            byte[] data = File.ReadAllBytes(file);
            Stream.Write(data, 0, data.Length);
            Stream.Position = 0;
            Package = PresentationDocument.Open(Stream, true);
        }

        public ImageCollection Images { get { throw new NotImplementedException(); } }
        public SlideCollection Slides { get { throw new NotImplementedException(); } }
        public IList<ILayoutSlide> LayoutSlides { get { throw new NotImplementedException(); } }
        public SlideSize SlideSize { get { throw new NotImplementedException(); } }

        public void Save(string fname, Aspose.Slides.Export.SaveFormat format)
        {
            if (format == Aspose.Slides.Export.SaveFormat.Pdf)
                SavePdf(fname, new Aspose.Slides.Export.PdfOptions());
            else
                SavePackage(fname);
        }

        public void Save(string fname, Aspose.Slides.Export.SaveFormat format, Aspose.Slides.Export.PdfOptions options)
        {
            if (format == Aspose.Slides.Export.SaveFormat.Pdf)
                SavePdf(fname, options);
            else
                SavePackage(fname);
        }

        /// <summary>Writes the Open XML package to the file (for .pptx and .ppt alike).</summary>
        void SavePackage(string fname) { throw new NotImplementedException(); }
    }

    public interface IPPImage { }
    public interface ILayoutSlide { }

    public interface ISlide
    {
        IShapeCollection Shapes { get; }
    }

    public interface IShapeCollection
    {
        object AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image);
    }

    public class ImageCollection
    {
        public IPPImage AddImage(Image image) { throw new NotImplementedException(); }
    }

    public class SlideCollection : IEnumerable<ISlide>
    {
        public int Count { get { throw new NotImplementedException(); } }
        public ISlide AddEmptySlide(ILayoutSlide layout) { throw new NotImplementedException(); }
        public ISlide AddClone(ISlide sourceSlide) { throw new NotImplementedException(); }
        public void RemoveAt(int index) { throw new NotImplementedException(); }
        public IEnumerator<ISlide> GetEnumerator() { throw new NotImplementedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SlideSize
    {
        public SizeF Size { get { throw new NotImplementedException(); } }
        public void SetSize(float width, float height, SlideSizeScaleType scaleType) { throw new NotImplementedException(); }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat { Ppt, Pptx, Pdf }
}

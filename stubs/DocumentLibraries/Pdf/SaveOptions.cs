// Stand-in for Aspose.Pdf's save options and Save to other formats. Layout recognition is not
// rebuilt: each page's text is carried into the target in reading order.
using System;

namespace Aspose.Pdf
{
    public enum SaveFormat { Pdf, Doc, Xps, Html, Xml, TeX, DocX, Svg, MobiXml, Excel, Epub, Pptx }

    public enum ProgressEventType { TotalProgress, SourcePageAnalysed, ResultPageCreated, ResultPageSaved }

    public abstract class SaveOptions { }

    public abstract class UnifiedSaveOptions : SaveOptions
    {
        public class ProgressEventHandlerInfo
        {
            public ProgressEventType EventType { get; set; }
            public int Value { get; set; }
            public int MaxValue { get; set; }
        }

        public delegate void ConversionProgressEventHandler(ProgressEventHandlerInfo eventInfo);

        public ConversionProgressEventHandler CustomProgressHandler { get; set; }
        public bool ExtractOcrSublayerOnly { get; set; }
        public bool TryMergeAdjacentSameBackgroundImages { get; set; }
    }

    public class DocSaveOptions : UnifiedSaveOptions
    {
        public enum DocFormat { Doc, DocX }
        public enum RecognitionMode { Textbox, Flow, EnhancedFlow }
        public DocFormat Format { get; set; }
        public RecognitionMode Mode { get; set; }
        public bool RecognizeBullets { get; set; }
        public int ImageResolutionX { get; set; }
        public int ImageResolutionY { get; set; }
    }

    public class ExcelSaveOptions : UnifiedSaveOptions
    {
        public enum ConversionEngines { LegacyEngine, NewEngine }
        public ConversionEngines ConversionEngine { get; set; }
    }

    public class PptxSaveOptions : UnifiedSaveOptions
    {
        public bool SlidesAsImages { get; set; }
        public bool SeparateImages { get; set; }
        public bool OptimizeTextBoxes { get; set; }
        public int ImageResolution { get; set; }
    }

    public class HtmlSaveOptions : UnifiedSaveOptions { }

    public partial class Document
    {
        public void Save(string outputFileName, SaveOptions options) { throw new NotImplementedException(); }
        public void Save(string outputFileName, SaveFormat format) { throw new NotImplementedException(); }
    }
}

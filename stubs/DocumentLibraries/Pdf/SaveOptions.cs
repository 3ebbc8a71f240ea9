// Stand-in for Aspose.Pdf's save options and Save to other formats. Layout recognition is not
// rebuilt: each page's text is carried into the target in reading order, as the lines PdfPig's
// words form on their baselines; the Office files are made through the Words, Cells and Slides
// stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UglyToad.PdfPig.Content;

namespace Aspose.Pdf
{
    public enum SaveFormat { Pdf, Doc, Xps, Html, Xml, TeX, DocX, Svg, MobiXml, Excel, Epub, Pptx }

    public enum ProgressEventType { TotalProgress }

    public abstract class SaveOptions { }

    public abstract class UnifiedSaveOptions : SaveOptions
    {
        public class ProgressEventHandlerInfo
        {
            public ProgressEventType EventType { get; set; }
            public int Value { get; set; }
        }

        public delegate void ConversionProgressEventHandler(ProgressEventHandlerInfo eventInfo);

        public ConversionProgressEventHandler CustomProgressHandler { get; set; }
        public bool ExtractOcrSublayerOnly { get; set; }
        public bool TryMergeAdjacentSameBackgroundImages { get; set; }
    }

    public class DocSaveOptions : UnifiedSaveOptions
    {
        public enum DocFormat { Doc, DocX }
        public enum RecognitionMode { Textbox, Flow }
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
        public void Save(string outputFileName, SaveOptions options)
        {
            var handler = ((UnifiedSaveOptions)options).CustomProgressHandler;
            Action<int> pageDone = n => handler?.Invoke(new UnifiedSaveOptions.ProgressEventHandlerInfo { EventType = ProgressEventType.TotalProgress, Value = 100 * n / Pages.Count });
            // DocSaveOptions' Format, Mode, RecognizeBullets and image resolutions are ignored in
            // this stub, so the Word output is always DOCX; Aspose.Pdf writes a DOC file when
            // Format is Doc. Only SlidesAsImages is read from the other option types.
            if (options is DocSaveOptions) SaveWord(outputFileName, pageDone);
            else if (options is ExcelSaveOptions) SaveExcel(outputFileName, pageDone);
            else if (options is PptxSaveOptions pptx) SavePptx(outputFileName, pptx.SlidesAsImages, pageDone);
            else if (options is HtmlSaveOptions) SaveHtml(outputFileName, pageDone);
            else throw new NotSupportedException(options.GetType().Name);
        }

        public void Save(string outputFileName, SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Pdf: Save(outputFileName); break;
                case SaveFormat.Excel: Save(outputFileName, new ExcelSaveOptions()); break;
                case SaveFormat.Html: Save(outputFileName, new HtmlSaveOptions()); break;
                // This stub handles only Pdf, Excel and Html; the other formats, such as DocX,
                // throw NotSupportedException here, while Aspose.Pdf saves to them.
                default: throw new NotSupportedException(format.ToString());
            }
        }

        /// <summary>One paragraph per line; each page after the first starts on a new page.</summary>
        void SaveWord(string fileName, Action<int> pageDone)
        {
            var doc = new Aspose.Words.Document();
            for (int n = 1; n <= Pages.Count; n++)
            {
                List<List<Word>> lines = Lines(n);
                if (lines.Count == 0) doc.AddParagraph("", n > 1);
                for (int i = 0; i < lines.Count; i++) doc.AddParagraph(Text(lines[i]), n > 1 && i == 0);
                pageDone(n);
            }
            doc.Save(fileName, Aspose.Words.Saving.SaveOptions.CreateSaveOptions(Aspose.Words.SaveFormat.Docx));
        }

        /// <summary>A sheet per page, named by its number; a row per line, a new cell after a gap wider than two spaces.</summary>
        void SaveExcel(string fileName, Action<int> pageDone)
        {
            var book = new Aspose.Cells.Workbook();
            book.Worksheets.RemoveAt(0);
            for (int n = 1; n <= Pages.Count; n++)
            {
                Aspose.Cells.Cells cells = book.Worksheets.Add(n.ToString()).Cells;
                List<List<Word>> lines = Lines(n);
                for (int row = 0; row < lines.Count; row++)
                {
                    List<Word> line = lines[row];
                    int col = 0, start = 0;
                    for (int j = 1; j <= line.Count; j++)
                    {
                        if (j < line.Count && line[j].BoundingBox.Left - line[j - 1].BoundingBox.Right <= 2 * 0.3 * line[j - 1].Letters[0].PointSize) continue;
                        cells.Put(row, col++, Text(line.GetRange(start, j - start)));
                        start = j;
                    }
                }
                pageDone(n);
            }
            book.Save(fileName);
        }

        /// <summary>A slide per page, the slides as large as the largest page: each line a text box at its place, or the page's picture.</summary>
        void SavePptx(string fileName, bool slidesAsImages, Action<int> pageDone)
        {
            var pres = new Aspose.Slides.Presentation();
            var pages = Pig().GetPages().ToList();
            pres.SlideSize.SetSize((float)pages.Max(p => p.Width), (float)pages.Max(p => p.Height), Aspose.Slides.SlideSizeScaleType.DoNotScale);
            for (int n = 1; n <= Pages.Count; n++)
            {
                var page = pages[n - 1];
                var shapes = (Aspose.Slides.ShapeCollection)pres.Slides.AddEmptySlide(pres.LayoutSlides[0]).Shapes;
                if (slidesAsImages)
                {
                    var png = new MemoryStream();
                    new Aspose.Pdf.Devices.PngDevice(new Aspose.Pdf.Devices.Resolution(150)).Process(Pages[n], png);
                    shapes.AddPictureFrame(Aspose.Slides.ShapeType.Rectangle, 0, 0, (float)page.Width, (float)page.Height, new Aspose.Slides.PPImage(png.ToArray()));
                }
                else
                {
                    var box = page.CropBox.Bounds;
                    foreach (List<Word> line in Lines(n))
                    {
                        double left = line.Min(w => w.BoundingBox.Left), top = line.Max(w => w.BoundingBox.Top);
                        shapes.AddTextBox((float)(left - box.Left), (float)(box.Top - top), (float)(line.Max(w => w.BoundingBox.Right) - left),
                            (float)(top - line.Min(w => w.BoundingBox.Bottom)), Text(line), (float)line.Max(w => w.Letters[0].PointSize));
                    }
                }
                pageDone(n);
            }
            pres.Slides.RemoveAt(0);
            pres.Save(fileName, Aspose.Slides.Export.SaveFormat.Pptx);
        }

        /// <summary>One HTML file: a block per page, a paragraph per line.</summary>
        void SaveHtml(string fileName, Action<int> pageDone)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"/></head><body>\n");
            for (int n = 1; n <= Pages.Count; n++)
            {
                html.Append("<div class=\"page\">\n");
                foreach (List<Word> line in Lines(n)) html.Append("<p>" + WebUtility.HtmlEncode(Text(line)) + "</p>\n");
                html.Append("</div>\n");
                pageDone(n);
            }
            File.WriteAllText(fileName, html + "</body></html>\n");
        }

        static string Text(IEnumerable<Word> words) { return string.Join(" ", words.Select(w => w.Text)); }

        static double Baseline(Word w) { return w.Letters[0].StartBaseLine.Y; }

        /// <summary>The page's words grouped into lines on their baselines, top to bottom, each left to right.</summary>
        List<List<Word>> Lines(int pageNumber)
        {
            var lines = new List<List<Word>>();
            foreach (Word w in Pig().GetPage(pageNumber).GetWords().Where(w => w.Letters.Count > 0).OrderByDescending(Baseline))
            {
                if (lines.Count > 0 && Baseline(lines[lines.Count - 1][0]) - Baseline(w) <= w.BoundingBox.Height / 2) lines[lines.Count - 1].Add(w);
                else lines.Add(new List<Word> { w });
            }
            foreach (var line in lines) line.Sort((a, b) => a.BoundingBox.Left.CompareTo(b.BoundingBox.Left));
            return lines;
        }
    }
}

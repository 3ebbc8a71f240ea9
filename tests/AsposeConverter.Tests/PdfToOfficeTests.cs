/*
 * Runs the converter's PDF to Word, Excel, PowerPoint and HTML operations on PDFs that TaskRunner
 * builds, and compares the results with the text that was written. Texts supplies the page text.
 * Run wraps a task with its Pdf2Office options. WordPages and Sheets read the Open XML output back
 * into strings shaped like Texts, so each check is a single Assert.Equal. The tests also cover the
 * pages string, both a range and a single page, and show that a page past the end fails without
 * writing a file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using P = DocumentFormat.OpenXml.Presentation;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Op = ConvertOption.Types.Operation;

namespace AsposeConverter.Tests
{
    /// <summary>PDF to Word, Excel, PowerPoint and HTML (PdfConverter.Pdf2Others): each page's text lines in order.</summary>
    public class PdfToOfficeTests
    {
        static string[] Texts(int count)
        {
            // Each page has two lines. For example, Texts(2) gives "page 1\nline two of 1" and
            // "page 2\nline two of 2", so any lost line order or merged pages fail the comparison.
            return Enumerable.Range(1, count).Select(n => "page " + n + "\nline two of " + n).ToArray();
        }

        /// <summary>
        /// pages defaults to "all". Every task gets a Pdf2Office option, with AccurateMode and
        /// MergeExcelSheets false unless a test sets them.
        /// </summary>
        static RunResult Run(string dir, Op op, string input, string output, string pages = "all", bool accurate = false, bool merge = false)
        {
            var task = TaskRunner.Task(dir, op, input, output, pages);
            task.Pdf2Office = new Pdf2OfficeOption { AccurateMode = accurate, MergeExcelSheets = merge };
            return TaskRunner.Run(task);
        }

        /// <summary>The text lines of each page of a Word file: one paragraph a line, a page starting at a page break.</summary>
        static List<string> WordPages(string path)
        {
            var pages = new List<string>();
            using (var doc = WordprocessingDocument.Open(path, false))
            {
                foreach (var p in doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>())
                {
                    // The first paragraph always opens page one. After that, only a paragraph with
                    // PageBreakBefore starts a new entry, so a page's lines are joined with "\n"
                    // just as in Texts.
                    if (pages.Count == 0 || p.ParagraphProperties?.PageBreakBefore != null) pages.Add(p.InnerText);
                    else pages[pages.Count - 1] += "\n" + p.InnerText;
                }
            }
            return pages;
        }

        /// <summary>Each sheet's name and rows, a row's cells joined by "|".</summary>
        static List<KeyValuePair<string, string[]>> Sheets(string path)
        {
            using (var doc = SpreadsheetDocument.Open(path, false))
            {
                WorkbookPart book = doc.WorkbookPart;
                // Sheets keep workbook order. A one-cell row yields just its text, so joining a
                // sheet's rows with "\n" rebuilds a Texts page.
                return book.Workbook.Sheets.Elements<S.Sheet>().Select(s => new KeyValuePair<string, string[]>(s.Name,
                    ((WorksheetPart)book.GetPartById(s.Id)).Worksheet.Descendants<S.Row>().Select(r => string.Join("|", r.Elements<S.Cell>().Select(c => c.InnerText))).ToArray())).ToList();
            }
        }

        [Fact]
        public void PdfToWordWritesEachPageInOrderAcrossChunks()
        {
            string dir = TaskRunner.NewDir("toword");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), Texts(45));
            string output = Path.Combine(dir, "out", "out.docx");
            TaskRunner.AssertDone(Run(dir, Op.PdfToWord, input, output));
            // The 45-page input must come back page for page and in order, just as the 3-page one
            // below.
            Assert.Equal(Texts(45), WordPages(output));

            string small = TaskRunner.MakePdf(Path.Combine(dir, "small.pdf"), Texts(3));
            // The .doc output is also opened with WordprocessingDocument, so the test expects an
            // Open XML package whatever the extension.
            string doc = Path.Combine(dir, "out.doc");
            TaskRunner.AssertDone(Run(dir, Op.PdfToWord, small, doc));
            Assert.Equal(Texts(3), WordPages(doc));
        }

        [Fact]
        public void PdfToExcelWritesASheetPerPageOrAllRowsOnOne()
        {
            string dir = TaskRunner.NewDir("toexcel");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), Texts(45));
            string split = Path.Combine(dir, "split.xlsx");
            TaskRunner.AssertDone(Run(dir, Op.PdfToExcel, input, split));
            var got = Sheets(split);
            // In split mode the sheets are named "1" to "45" after their pages.
            Assert.Equal(Enumerable.Range(1, 45).Select(n => n.ToString()), got.Select(s => s.Key));
            Assert.Equal(Texts(45), got.Select(s => string.Join("\n", s.Value)));

            string merged = Path.Combine(dir, "merged.xlsx");
            TaskRunner.AssertDone(Run(dir, Op.PdfToExcel, input, merged, merge: true));
            got = Sheets(merged);
            // When merged, all 90 rows land on one sheet named "1", in page order.
            Assert.Equal("1", got.Single().Key);
            Assert.Equal(string.Join("\n", Texts(45)), string.Join("\n", got[0].Value));
        }

        [Fact]
        public void PdfToPptMakesASlidePerPageWithItsTextOrItsPicture()
        {
            string dir = TaskRunner.NewDir("toppt");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), Texts(3), width: 400, height: 300);
            foreach (bool accurate in new[] { false, true })
            {
                string output = Path.Combine(dir, accurate + ".pptx");
                TaskRunner.AssertDone(Run(dir, Op.PdfToPpt, input, output, accurate: accurate));
                using (var doc = PresentationDocument.Open(output, false))
                {
                    PresentationPart pres = doc.PresentationPart;
                    // Open XML sizes are in EMUs, 12700 per point, so the 400 by 300 point page
                    // must give a 5,080,000 by 3,810,000 EMU slide.
                    Assert.Equal(400 * 12700, pres.Presentation.SlideSize.Cx.Value);
                    Assert.Equal(300 * 12700, pres.Presentation.SlideSize.Cy.Value);
                    var slides = pres.Presentation.SlideIdList.Elements<P.SlideId>().Select(s => (SlidePart)pres.GetPartById(s.RelationshipId)).ToList();
                    if (accurate)
                    {
                        Assert.Equal(3, slides.Count);
                        // Accurate mode must give each page one picture backed by one image part.
                        // The other mode must carry the page's lines in its text shapes.
                        Assert.All(slides, s => Assert.Single(s.Slide.Descendants<P.Picture>()));
                        Assert.All(slides, s => Assert.Single(s.ImageParts));
                    }
                    else
                        Assert.Equal(Texts(3), slides.Select(s => string.Join("\n", s.Slide.Descendants<P.Shape>().Select(t => t.TextBody.InnerText))));
                }
            }
        }

        [Fact]
        public void PdfToHtmlWritesTheSelectedPagesText()
        {
            string dir = TaskRunner.NewDir("tohtml");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "first", "second", "third" });
            string output = Path.Combine(dir, "out.html");
            TaskRunner.AssertDone(Run(dir, Op.PdfToHtml, input, output, "2-3"));
            string html = File.ReadAllText(output);
            // "second" must appear before "third", and page 1's text must be absent.
            Assert.True(html.IndexOf("second") >= 0 && html.IndexOf("second") < html.IndexOf("third"));
            Assert.DoesNotContain("first", html);
        }

        [Fact]
        public void PagesSelectOnePageAndRefuseOneOutOfRange()
        {
            string dir = TaskRunner.NewDir("topages");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), Texts(3));
            string output = Path.Combine(dir, "out.docx");
            TaskRunner.AssertDone(Run(dir, Op.PdfToWord, input, output, "2"));
            Assert.Equal(new[] { Texts(3)[1] }, WordPages(output));

            var r = Run(dir, Op.PdfToWord, input, Path.Combine(dir, "none.docx"), "9");
            // Page "9" of a 3-page file must fail with an error ending in the range message, and
            // no output file may be left behind.
            Assert.EndsWith("页码范围9不合理", r.Error);
            Assert.False(File.Exists(Path.Combine(dir, "none.docx")));
        }
    }
}

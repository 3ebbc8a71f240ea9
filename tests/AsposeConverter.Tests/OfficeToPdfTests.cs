/*
 * Tests converting Word, Excel and PowerPoint files to PDF, and the Word route of PDF compression.
 * Each test builds its input with the Open XML SDK, or byte by byte, in its own folder from
 * TaskRunner.NewDir. It then runs the task through TaskRunner and reads the PDF back. The checks
 * look at page texts (one string per page from TaskRunner.PdfPageTexts), page counts, images and
 * sizes. FileToPdf fills in a default Office2PdfOption when none is given. MakeTightPdf writes a
 * PDF whose picture neither re-encoding nor downscaling can shrink.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace AsposeConverter.Tests
{
    /// <summary>FileToPdf of Word, Excel and PowerPoint files, and the Word path of compression.</summary>
    public class OfficeToPdfTests
    {
        /// <summary>
        /// Builds a FileToPdf task for one input and runs it; a null option becomes a new
        /// Office2PdfOption, so callers that pass none get its defaults.
        /// </summary>
        static RunResult FileToPdf(string dir, string input, string output, Office2PdfOption option = null)
        {
            var task = TaskRunner.Task(dir, ConvertOption.Types.Operation.FileToPdf, input, output);
            task.Office2Pdf = option ?? new Office2PdfOption();
            return TaskRunner.Run(task);
        }

        [Fact]
        public void AWordFileBecomesItsParagraphsInOrderAndAnotherKindIsAnError()
        {
            string dir = TaskRunner.NewDir("docx");
            string input = Path.Combine(dir, "in.docx");
            using (var doc = WordprocessingDocument.Create(input, WordprocessingDocumentType.Document))
            {
                // The page break sits in the third paragraph's run, so the first two paragraphs
                // share page 1 and the third starts page 2; run together per page, that gives the
                // two strings asserted below.
                var body = new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("First paragraph"))),
                    new W.Paragraph(new W.Run(new W.Text("Second paragraph"))),
                    new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page }, new W.Text("Third paragraph"))));
                // The package is written out when the using block disposes it, so the document
                // must be complete before the conversion reads the file.
                doc.AddMainDocumentPart().Document = new W.Document(body);
            }
            string output = Path.Combine(dir, "out.pdf");
            TaskRunner.AssertDone(FileToPdf(dir, input, output));
            Assert.Equal(new[] { "First paragraphSecond paragraph", "Third paragraph" }, TaskRunner.PdfPageTexts(output));

            // The same Word bytes under an extension the converter does not know: the run exits
            // with code 0 but reports the format in its error text and writes no PDF, so the
            // extension, not the content, decides the format.
            string other = Path.Combine(dir, "in.xyz");
            File.Copy(input, other);
            var r = FileToPdf(dir, other, Path.Combine(dir, "other.pdf"));
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("format .xyz is not support", r.Error);
            Assert.False(File.Exists(Path.Combine(dir, "other.pdf")));
        }

        [Fact]
        public void AnExcelFileGivesOnePagePerSheetWithItsValues()
        {
            string dir = TaskRunner.NewDir("xlsx");
            string input = Path.Combine(dir, "in.xlsx");
            using (var doc = SpreadsheetDocument.Create(input, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart book = doc.AddWorkbookPart();
                book.Workbook = new S.Workbook(new S.Sheets());
                var strings = book.AddNewPart<SharedStringTablePart>();
                // The single shared string has index 0, which is what sheet 2's A1 cell holds.
                strings.SharedStringTable = new S.SharedStringTable(new S.SharedStringItem(new S.Text("shared text")));
                // Sheet 1 has more rows than an A4 page holds; one page per sheet keeps them together.
                var rows1 = Enumerable.Range(1, 60).Select(i => new S.Row(
                    new S.Cell { CellReference = "A" + i, CellValue = new S.CellValue("row" + i), DataType = S.CellValues.String },
                    new S.Cell { CellReference = "B" + i, CellValue = new S.CellValue(i * 10) }) { RowIndex = (uint)i });
                // Sheet 2 mixes a shared-string cell, whose value 0 indexes the table above, with
                // a plain numeric cell in column C, skipping B; its page is expected to read
                // "shared text3.5".
                var rows2 = new[] { new S.Row(
                    new S.Cell { CellReference = "A1", CellValue = new S.CellValue(0), DataType = S.CellValues.SharedString },
                    new S.Cell { CellReference = "C1", CellValue = new S.CellValue("3.5") }) { RowIndex = 1 } };
                // One counter numbers and names the sheets: SheetId takes id before Name's id++
                // runs, so sheet 1 is "Sheet1" and sheet 2 is "Sheet2".
                uint id = 1;
                // ToArray turns the lazy row query into the same array type as rows2, so both fit
                // in one array.
                foreach (var rows in new[] { rows1.ToArray(), rows2 })
                {
                    var sheet = book.AddNewPart<WorksheetPart>();
                    sheet.Worksheet = new S.Worksheet(new S.SheetData(rows));
                    // The workbook finds each sheet through the part's relationship id; a
                    // worksheet part without a Sheet entry here is not listed as a sheet.
                    book.Workbook.Sheets.Append(new S.Sheet { Id = book.GetIdOfPart(sheet), SheetId = id, Name = "Sheet" + id++ });
                }
            }
            string output = Path.Combine(dir, "out.pdf");
            TaskRunner.AssertDone(FileToPdf(dir, input, output, new Office2PdfOption { ExcelOnePagePerSheet = true }));
            string[] pages = TaskRunner.PdfPageTexts(output);
            Assert.Equal(2, pages.Length);
            // With one page per sheet, all 60 rows land on page 1; "row1" beside "10" and "row60"
            // beside "600" (60 * 10) show the first and last rows with both columns.
            Assert.Contains("row1" + "10", pages[0]);
            Assert.Contains("row60" + "600", pages[0]);
            Assert.Equal("shared text3.5", pages[1]);
        }

        [Fact]
        public void APowerPointFileGivesAPagePerSlideWithItsTextOrItsPicture()
        {
            string dir = TaskRunner.NewDir("pptx");
            string input = Path.Combine(dir, "in.pptx");
            using (var doc = PresentationDocument.Create(input, PresentationDocumentType.Presentation))
            {
                PresentationPart part = doc.AddPresentationPart();
                // Sizes are in EMUs (914400 per inch), so each slide is 10 x 5.625 inches.
                part.Presentation = new P.Presentation(new P.SlideIdList(),
                    new P.SlideSize { Cx = 9144000, Cy = 5143500 }, new P.NotesSize { Cx = 6858000, Cy = 9144000 });
                // Slide ids start at 256, the lowest value the format accepts for a slide id.
                uint id = 256;
                foreach (string text in new[] { "Slide one text", "Slide two text" })
                {
                    var slide = part.AddNewPart<SlidePart>();
                    // One text shape, offset 1 inch from the top left and 6 x 1 inches in size,
                    // with 24-point text (FontSize is in hundredths of a point).
                    var shape = new P.Shape(
                        new P.NonVisualShapeProperties(new P.NonVisualDrawingProperties { Id = 2, Name = "Text" },
                            new P.NonVisualShapeDrawingProperties(new A.ShapeLocks { NoGrouping = true }), new P.ApplicationNonVisualDrawingProperties()),
                        new P.ShapeProperties(new A.Transform2D(new A.Offset { X = 914400, Y = 914400 }, new A.Extents { Cx = 5486400, Cy = 914400 })),
                        new P.TextBody(new A.BodyProperties(), new A.Paragraph(new A.Run(new A.RunProperties { FontSize = 2400 }, new A.Text(text)))));
                    // The shape tree takes its group properties before the shapes it holds; the
                    // root uses drawing id 1, so the text shape takes 2.
                    slide.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(
                        new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties { Id = 1, Name = "" },
                            new P.NonVisualGroupShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                        new P.GroupShapeProperties(), shape)));
                    part.Presentation.SlideIdList.Append(new P.SlideId { Id = id++, RelationshipId = part.GetIdOfPart(slide) });
                }
            }
            string output = Path.Combine(dir, "out.pdf");
            TaskRunner.AssertDone(FileToPdf(dir, input, output));
            Assert.Equal(new[] { "Slide one text", "Slide two text" }, TaskRunner.PdfPageTexts(output));

            // With image_mode the pages are pictures.
            string pictures = Path.Combine(dir, "pictures.pdf");
            // With image mode, each slide page must hold one picture and no letters.
            TaskRunner.AssertDone(FileToPdf(dir, input, pictures, new Office2PdfOption { ImageMode = true }));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(pictures))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                Assert.All(pdf.GetPages(), page => { Assert.Empty(page.Letters); Assert.Single(page.GetImages()); });
            }
        }

        [Fact]
        public void CompressingAPdfThatOptimizingCannotShrinkGoesThroughWordAndKeepsTheText()
        {
            string dir = TaskRunner.NewDir("compressdoc");
            // The input is built so that optimising alone cannot make it smaller, which forces
            // compression onto the Word route.
            string input = MakeTightPdf(Path.Combine(dir, "in.pdf"), "kept through Word");
            string output = Path.Combine(dir, "out.pdf");
            var task = TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfCompress, input, output);
            task.Compress = new CompressOption { Type = CompressType.Default };
            // Quality 100 means re-encoding writes the quality-20 JPEG at a higher quality, which
            // MakeTightPdf's picture does not shrink under.
            task.ImageQuality = 100;
            TaskRunner.AssertDone(TaskRunner.Run(task));
            Assert.Equal(new[] { "kept through Word" }, TaskRunner.PdfPageTexts(output));
            // The Word path lays the text out on A4 and leaves the picture out, which makes it the
            // smallest candidate.
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(output))
                Assert.Equal(842, pdf.GetPage(1).Height, 0);
            // The output being smaller than the tight input confirms that the Word candidate was
            // the one kept.
            Assert.True(new FileInfo(output).Length < new FileInfo(input).Length);
        }

        /// <summary>
        /// A 600 x 400 PDF written by hand without a spare byte: a line of text and a picture of
        /// noise at 72 dpi, a JPEG at quality 20 that neither re-encoding at a higher quality nor
        /// scaling down to the optimizer's resolution shrinks.
        /// </summary>
        static string MakeTightPdf(string path, string text)
        {
            // Writes the file into a MemoryStream: a header, six objects numbered from 1, a
            // cross-reference table with each object's byte offset, and a trailer naming object 1
            // as the root. Latin-1 writes each char as one byte, so string lengths equal byte
            // counts for the Length entries and the offsets.
            byte[] jpeg;
            // A fixed seed makes the noise, and so the JPEG and the input's size, the same on
            // every run.
            var random = new Random(1);
            using (var bmp = new Bitmap(600, 300))
            {
                for (int x = 0; x < 600; x++)
                    for (int y = 0; y < 300; y++)
                        bmp.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 20L);
                var ms = new MemoryStream();
                bmp.Save(ms, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                jpeg = ms.ToArray();
            }
            // The unit square is scaled to 600 x 300, so the picture covers the lower 300 points
            // of the 400-point page; the Helvetica 12 text sits at y 350, in the strip above.
            string content = "q 600 0 0 300 0 0 cm /I Do Q BT /F 12 Tf 20 350 Td (" + text + ") Tj ET";
            var objects = new[]
            {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 600 400]/Resources<</Font<</F 4 0 R>>/XObject<</I 5 0 R>>>>/Contents 6 0 R>>",
                "<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>",
                "<</Type/XObject/Subtype/Image/Width 600/Height 300/ColorSpace/DeviceRGB/BitsPerComponent 8/Filter/DCTDecode/Length " + jpeg.Length + ">>stream\n\u0001\nendstream",
                "<</Length " + content.Length + ">>stream\n" + content + "\nendstream",
            };
            var latin1 = Encoding.GetEncoding("ISO-8859-1");
            var pdf = new MemoryStream();
            Action<string> write = s => { byte[] b = latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            var offsets = new long[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                // Each offset is taken before the "N 0 obj" line, where the cross-reference table
                // must point.
                offsets[i] = pdf.Position;
                string[] parts = objects[i].Split('\u0001');
                write((i + 1) + " 0 obj" + parts[0]);
                // Only the image object splits into two parts; its JPEG bytes go between
                // "stream\n" and "\nendstream", matching the Length written from jpeg.Length.
                if (parts.Length > 1) { pdf.Write(jpeg, 0, jpeg.Length); write(parts[1]); }
                write("\nendobj\n");
            }
            long xref = pdf.Position;
            // The table begins with the free entry for object 0, so its count is objects.Length +
            // 1 = 7; each entry is a ten-digit offset, generation 00000 and n, 20 bytes with its
            // space and newline.
            write("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
            // startxref gives the byte where the "xref" keyword starts, taken before the table was
            // written.
            write("trailer<</Size " + (objects.Length + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllBytes(path, pdf.ToArray());
            return path;
        }
    }
}

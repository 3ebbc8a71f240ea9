/*
 * Tests the PDF page jobs: split, merge, encrypt, decrypt, watermark, image extraction and text
 * export. Inputs come from TaskRunner.MakePdf or PdfSharp, each job runs through TaskRunner, and
 * PdfPig and PdfSharp read the outputs back. Split, merge and text export take page selections
 * such as "all", "1,3" or "1-3,5-7", and their results are checked by page text, size and
 * position. Encryption is checked by which passwords open the output and by the security handler's
 * /V entry. Watermarks are checked by letter size, angle, position and ExtGState opacity. Small
 * helpers open PDFs with an optional password, read words in reading order, gather numbered split
 * parts and build single-colour images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using UglyToad.PdfPig.Content;
using Xunit;
using Op = ConvertOption.Types.Operation;
using Pig = UglyToad.PdfPig.PdfDocument;

namespace AsposeConverter.Tests
{
    /// <summary>The PDF page jobs: split, merge, encrypt, decrypt, watermark, image extraction and text.</summary>
    public class PdfPageJobTests
    {
        /// <summary>
        /// Seven distinct page texts let each split part be identified by the pN words it holds.
        /// </summary>
        static readonly string[] Seven = { "p1", "p2", "p3", "p4", "p5", "p6", "p7" };

        /// <summary>
        /// Opens with PdfPig, setting a password only when one is given; callers own and dispose
        /// the result.
        /// </summary>
        static Pig Open(string path, string password = null)
        {
            var options = new UglyToad.PdfPig.ParsingOptions();
            if (password != null) options.Password = password;
            return Pig.Open(path, options);
        }

        /// <summary>The words of a page in reading order, rows from the top, each row from the left.</summary>
        static string Reading(Page page)
        {
            // PDF y grows upwards, so sorting on the negated bottom puts the top row first;
            // rounding keeps words whose baselines differ by a fraction in one row. On a 2 x 2
            // sheet, p1 and p2 share the higher row and come before p3 and p4, giving "p1 p2 p3
            // p4".
            return string.Join(" ", page.GetWords().OrderBy(w => -Math.Round(w.BoundingBox.Bottom)).ThenBy(w => w.BoundingBox.Left).Select(w => w.Text));
        }

        /// <summary>The page texts of NAME_1.pdf, NAME_2.pdf, ... in the folder, up to the first missing one.</summary>
        static List<string> Parts(string folder, string name)
        {
            var parts = new List<string>();
            // Numbering starts at 1 and stops at the first gap, so if there is no _1 file the list
            // is empty.
            for (int i = 1; File.Exists(Path.Combine(folder, name + "_" + i + ".pdf")); i++)
                parts.Add(string.Join(" ", TaskRunner.PdfPageTexts(Path.Combine(folder, name + "_" + i + ".pdf"))));
            return parts;
        }

        static string MakeImage(string path, int width, int height, Color color, ImageFormat format)
        {
            // Clear fills the whole bitmap with one colour; the Graphics is disposed before Save
            // so the drawing is finished.
            using (var bmp = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(path, format);
            }
            return path;
        }

        static RunResult Split(string dir, string input, string pages, SplitType type, string splitPages, uint perPages = 0)
        {
            // Parts are written to a "parts" folder beside the input; pages is the selection of
            // input pages that the split works on.
            var task = TaskRunner.Task(dir, Op.PdfSplit, input, Path.Combine(dir, "parts"), pages);
            // A page-count split reads only PerPages; position and range splits read only the
            // Pages string.
            task.Split = type == SplitType.SplitByPageCount ? new PdfSplitOption { SplitType = type, PerPages = perPages } : new PdfSplitOption { SplitType = type, Pages = splitPages };
            return TaskRunner.Run(task);
        }

        [Fact]
        public void PdfSplitWritesOnePdfPerPart()
        {
            // With seven pages, a count of 3 gives 3 + 3 + 1 pages; positions 2 and 5 end parts
            // after pages 2 and 5; ranges keep only the listed pages, so p3 and p5 appear in no
            // part.
            var expected = new Dictionary<SplitType, string[]>
            {
                { SplitType.SplitByPageCount, new[] { "p1 p2 p3", "p4 p5 p6", "p7" } },
                { SplitType.SplitByPos, new[] { "p1 p2", "p3 p4 p5", "p6 p7" } },
                { SplitType.SplitByRange, new[] { "p1 p2", "p4", "p6 p7" } },
            };
            foreach (var pair in expected)
            {
                string dir = TaskRunner.NewDir("split");
                string input = TaskRunner.MakePdf(Path.Combine(dir, "doc.pdf"), Seven);
                // Positions get "2,5" and the other types get "1-2,4,6-7"; the count 3 matters
                // only for SplitByPageCount.
                TaskRunner.AssertDone(Split(dir, input, "all", pair.Key, pair.Key == SplitType.SplitByPos ? "2,5" : "1-2,4,6-7", 3));
                // Parts are named after the input file: doc_1.pdf, doc_2.pdf and so on.
                Assert.Equal(pair.Value, Parts(Path.Combine(dir, "parts"), "doc"));
            }
        }

        [Fact]
        public void PdfSplitHonoursThePageSelectionAndWantsPartPages()
        {
            // A page left out does not move a boundary; a range with no chosen page uses no number.
            string dir = TaskRunner.NewDir("splitsel");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "doc.pdf"), Seven);
            // Pages 1-3 and 5-7 are chosen, with ends after 2 and 5; p4's absence leaves the
            // second part as p3 p5 rather than moving the end.
            TaskRunner.AssertDone(Split(dir, input, "1-3,5-7", SplitType.SplitByPos, "2,5"));
            Assert.Equal(new[] { "p1 p2", "p3 p5", "p6 p7" }, Parts(Path.Combine(dir, "parts"), "doc"));
            // Chosen pages past several ends go to the part that holds them, and no part is empty.
            dir = TaskRunner.NewDir("splitskip");
            input = TaskRunner.MakePdf(Path.Combine(dir, "doc.pdf"), Seven);
            // All chosen pages lie past both ends (2 and 4), so they form a single part, numbered
            // _1.
            TaskRunner.AssertDone(Split(dir, input, "5-7", SplitType.SplitByPos, "2,4"));
            Assert.Equal(new[] { "p5 p6 p7" }, Parts(Path.Combine(dir, "parts"), "doc"));

            dir = TaskRunner.NewDir("splitrange");
            input = TaskRunner.MakePdf(Path.Combine(dir, "doc.pdf"), Seven);
            // Range 4 holds no chosen page and gives no file, so range 6-7 becomes doc_2 rather
            // than doc_3.
            TaskRunner.AssertDone(Split(dir, input, "1-3,5-7", SplitType.SplitByRange, "1-2,4,6-7"));
            Assert.Equal(new[] { "p1 p2", "p6 p7" }, Parts(Path.Combine(dir, "parts"), "doc"));

            dir = TaskRunner.NewDir("splitempty");
            input = TaskRunner.MakePdf(Path.Combine(dir, "doc.pdf"), Seven);
            // With no split positions, the job puts an error message in its error text, exits with
            // 0 and writes no parts.
            var r = Split(dir, input, "all", SplitType.SplitByPos, "");
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("请指定分页单位！", r.Error);
            Assert.Empty(Parts(Path.Combine(dir, "parts"), "doc"));
        }

        [Fact]
        public void PdfMergeJoinsTheChosenPagesFittedAndWatermarked()
        {
            string dir = TaskRunner.NewDir("merge");
            string a = TaskRunner.MakePdf(Path.Combine(dir, "a.pdf"), new[] { "a1", "a2" });
            // The second input has three 300 x 400 pages and the user password "pw".
            string b = TaskRunner.MakePdf(Path.Combine(dir, "b.pdf"), new[] { "b1", "b2", "b3" }, "pw", 300, 400);
            string mark = MakeImage(Path.Combine(dir, "mark.png"), 60, 40, Color.Blue, ImageFormat.Png);
            string output = Path.Combine(dir, "merged.pdf");
            var task = TaskRunner.Task(dir, Op.PdfMerge, a, output);
            // A second input with its own password and page list: only b's pages 1 and 3 follow
            // both of a's pages.
            task.Inputs.Add(new InputFile { Path = b, Password = "pw", Pages = "1,3" });
            // A4 for both width and height fits every page onto 595 x 842 points.
            task.PdfMerge = new PdfMergeOption { MergeType = PdfMergeOption.Types.MergeType.MergeToOne, FitWidth = "A4", FitHeight = "A4" };
            // The watermark content is the image path, so each merged page must carry exactly one
            // image.
            task.WaterMark.Content = mark;
            TaskRunner.AssertDone(TaskRunner.Run(task));
            using (Pig pdf = Open(output))
            {
                Assert.Equal(new[] { "a1", "a2", "b1", "b3" }, pdf.GetPages().Select(p => p.GetWords().First().Text));
                foreach (Page page in pdf.GetPages())
                {
                    Assert.Equal(595, page.Width, 0);
                    Assert.Equal(842, page.Height, 0);
                    Assert.Single(page.GetImages());
                }
                // Text at (72, 72) from the top left of a 612 x 792 page, scaled by 595/612 and
                // centred; on the 300 x 400 page scaled by 595/300.
                Letter first = pdf.GetPage(1).Letters[0], small = pdf.GetPage(3).Letters[0];
                // 72 * 595 / 612 ≈ 70.0. The 612 x 792 page scaled by 595/612 is 770 high, which
                // leaves 72 points on an 842-point page, 36 above and 36 below.
                Assert.Equal(72 * 595 / 612.0, first.StartBaseLine.X, 0);
                Assert.Equal(842 - 36 - 72 * 595 / 612.0, first.StartBaseLine.Y, 0);
                // The 300 x 400 page scaled by 595/300 is about 793 high, which fits within 842,
                // so the width sets the scale; 14-point text grows to about 27.8.
                Assert.Equal(72 * 595 / 300.0, small.StartBaseLine.X, 0);
                Assert.Equal(14 * 595 / 300.0, small.PointSize, 0);
            }
            // A width of "0" fits the height alone: each page keeps its proportions.
            task.PdfMerge.FitWidth = "0";
            // The same task runs again with the changed option and overwrites merged.pdf.
            TaskRunner.AssertDone(TaskRunner.Run(task));
            using (Pig pdf = Open(output))
            {
                Assert.All(pdf.GetPages(), p => Assert.Equal(842, p.Height, 0));
                // 612 * 842 / 792 ≈ 650.6 and 300 * 842 / 400 = 631.5: each width follows its own
                // page's ratio.
                Assert.Equal(612 * 842 / 792.0, pdf.GetPage(1).Width, 0);
                Assert.Equal(300 * 842 / 400.0, pdf.GetPage(3).Width, 0);
            }
        }

        [Fact]
        public void PdfMergeByNumberAndByScopePutsPagesOnSheetsInReadingOrder()
        {
            string dir = TaskRunner.NewDir("nup");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "five.pdf"), new[] { "p1", "p2", "p3", "p4", "p5" });
            var byNumber = TaskRunner.Task(dir, Op.PdfMerge, input, Path.Combine(dir, "number.pdf"));
            // Two rows by two columns puts four pages on a sheet, so five pages give one full
            // sheet and one sheet with p5 alone.
            byNumber.PdfMerge = new PdfMergeOption { MergeType = PdfMergeOption.Types.MergeType.MergeByNumber, Rows = "2", Cols = "2" };
            TaskRunner.AssertDone(TaskRunner.Run(byNumber));
            using (Pig pdf = Open(byNumber.OutputPath))
            {
                Assert.Equal(new[] { "p1 p2 p3 p4", "p5" }, pdf.GetPages().Select(Reading));
                // The full sheet is 2 x 612 by 2 x 792; the last sheet keeps a single page's size,
                // so each sheet is sized by the pages it holds.
                Assert.Equal(new[] { 1224.0, 612 }, pdf.GetPages().Select(p => p.Width));
                Assert.Equal(new[] { 1584.0, 792 }, pdf.GetPages().Select(p => p.Height));
            }

            var byScope = TaskRunner.Task(dir, Op.PdfMerge, input, Path.Combine(dir, "scope.pdf"));
            // By scope with Rows "2", the five pages become two sheets: the first stacks p1 and
            // p2, the second p3 to p5.
            byScope.PdfMerge = new PdfMergeOption { MergeType = PdfMergeOption.Types.MergeType.MergeByScope, Rows = "2" };
            TaskRunner.AssertDone(TaskRunner.Run(byScope));
            using (Pig pdf = Open(byScope.OutputPath))
            {
                Assert.Equal(new[] { "p1 p2", "p3 p4 p5" }, pdf.GetPages().Select(Reading));
                // Heights are 2 x 792 = 1584 and 3 x 792 = 2376, and Reading gives each sheet's
                // pages from top to bottom.
                Assert.Equal(new[] { 1584.0, 2376 }, pdf.GetPages().Select(p => p.Height));
            }
        }

        [Fact]
        public void PdfEncryptProtectsWithTheNewPassword()
        {
            string dir = TaskRunner.NewDir("encrypt");
            string plain = TaskRunner.MakePdf(Path.Combine(dir, "plain.pdf"), new[] { "one", "two" });
            string locked = TaskRunner.MakePdf(Path.Combine(dir, "locked.pdf"), new[] { "three" }, "old");
            // Each tuple holds an input, its current password ("" for none) and its joined page
            // texts.
            foreach (var input in new[] { Tuple.Create(plain, "", "one two"), Tuple.Create(locked, "old", "three") })
            {
                string output = Path.Combine(dir, Path.GetFileNameWithoutExtension(input.Item1) + ".out.pdf");
                var task = TaskRunner.Task(dir, Op.PdfEncrypt, input.Item1, output, "all", input.Item2);
                task.Encrypt = new PdfEncryptOption { Password = "new", DisableEdit = false };
                TaskRunner.AssertDone(TaskRunner.Run(task));
                // Neither no password nor the input's old password opens the output; only "new"
                // does.
                Assert.ThrowsAny<Exception>(() => Open(output).Dispose());
                Assert.ThrowsAny<Exception>(() => Open(output, "old").Dispose());
                Assert.Equal(input.Item3, string.Join(" ", TaskRunner.PdfPageTexts(output, "new")));
                // Import mode with "new" exposes the encryption dictionary, whose /V entry must be
                // 4 for both inputs.
                using (var doc = PdfReader.Open(output, "new", PdfDocumentOpenMode.Import))
                    Assert.Equal(4, doc.SecurityHandler.Elements.GetInteger("/V"));
            }
        }

        [Fact]
        public void PdfDecryptRemovesThePasswordAndRefusesAWrongOne()
        {
            string dir = TaskRunner.NewDir("decrypt");
            // The file has the user password "pw" and a separate owner password "owner";
            // decrypting with the user password must be enough.
            string locked = TaskRunner.MakePdf(Path.Combine(dir, "locked.pdf"), new[] { "one", "two" }, "pw", ownerPassword: "owner");
            string output = Path.Combine(dir, "open.pdf");
            var task = TaskRunner.Task(dir, Op.PdfDecrypt, locked, output);
            task.Encrypt = new PdfEncryptOption { Password = "pw" };
            TaskRunner.AssertDone(TaskRunner.Run(task));
            Assert.Equal(new[] { "one", "two" }, TaskRunner.PdfPageTexts(output));

            var wrong = TaskRunner.Task(dir, Op.PdfDecrypt, locked, Path.Combine(dir, "wrong.pdf"));
            wrong.Encrypt = new PdfEncryptOption { Password = "bad" };
            var r = TaskRunner.Run(wrong);
            // A wrong password exits with 255, mentions the password in the error text and writes
            // no output.
            Assert.Equal(255, r.ExitCode);
            Assert.Contains("password", r.Error);
            Assert.False(File.Exists(wrong.OutputPath));
        }

        static RunResult WaterMark(string dir, string input, string output, WaterMark mark)
        {
            var task = TaskRunner.Task(dir, Op.PdfWaterMark, input, output);
            task.WaterMark = mark;
            return TaskRunner.Run(task);
        }

        /// <summary>The angle in degrees of the letters' baseline, counterclockwise.</summary>
        static double Angle(Letter l)
        {
            // Direction from the baseline's start to its end: a horizontal run gives 0, and text
            // running up the page gives 90.
            return Math.Atan2(l.EndBaseLine.Y - l.StartBaseLine.Y, l.EndBaseLine.X - l.StartBaseLine.X) * 180 / Math.PI;
        }

        [Fact]
        public void PdfWaterMarkStampsTextAndImagesWhereAsked()
        {
            string dir = TaskRunner.NewDir("watermark");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "first page", "second page" });
            // A PDF 1.3 input, which has no transparency until its version is raised.
            byte[] bytes = File.ReadAllBytes(input);
            // Byte 7 is the minor version digit of the "%PDF-1.x" header, so the file now declares
            // version 1.3.
            bytes[7] = (byte)'3';
            File.WriteAllBytes(input, bytes);
            // Opacity is a percentage, so 30 should appear as /ca 0.3 below; one WaterMark object
            // is reused with only Pos changed.
            var text = new WaterMark { Type = global::WaterMark.Types.Type.Char, Content = "MARK", Size = 50, Opacity = 30, Angle = 45 };
            var outputs = new Dictionary<global::WaterMark.Types.Postion, string>();
            foreach (var pos in new[] { global::WaterMark.Types.Postion.Middle, global::WaterMark.Types.Postion.Tile })
            {
                text.Pos = pos;
                outputs[pos] = Path.Combine(dir, "text_" + pos + ".pdf");
                TaskRunner.AssertDone(WaterMark(dir, input, outputs[pos], text));
            }
            foreach (var output in outputs)
            {
                using (Pig pdf = Open(output.Value))
                {
                    foreach (Page page in pdf.GetPages())
                    {
                        Assert.Contains(page.Number == 1 ? "first page" : "second page", Reading(page));
                        // Watermark letters are picked out as M, A, R or K larger than 30 points,
                        // which leaves out the page's own text.
                        List<Letter> marks = page.Letters.Where(l => "MARK".Contains(l.Value) && l.PointSize > 30).ToList();
                        // Size 50 is expected to produce 60-point letters.
                        Assert.Equal(60, marks[0].PointSize, 0);
                        Assert.All(marks, l => Assert.Equal(45, Angle(l), 0));
                        // The mean start point of the marks; for Middle it must lie within 40
                        // points of the page centre (306, 396).
                        double x = marks.Average(l => l.StartBaseLine.X), y = marks.Average(l => l.StartBaseLine.Y);
                        if (output.Key == global::WaterMark.Types.Postion.Tile)
                            Assert.True(marks.Count > 40 && marks.Any(l => l.StartBaseLine.Y > 600) && marks.Any(l => l.StartBaseLine.Y < 200));
                        else
                            Assert.True(Math.Abs(x - 306) < 40 && Math.Abs(y - 396) < 40, x + " " + y);
                    }
                }
                using (var doc = PdfReader.Open(output.Value, PdfDocumentOpenMode.Import))
                {
                    // Opacity is held in an ExtGState; each entry is a reference resolved to its
                    // dictionary, and one of them must have a fill alpha /ca near 0.3.
                    PdfDictionary states = doc.Pages[0].Resources.Elements.GetDictionary("/ExtGState");
                    Assert.Contains(states.Elements.Values, v => ((PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)v).Value).Elements.GetReal("/ca") is double ca && Math.Abs(ca - 0.3) < 0.01);
                }
            }

            // Near 90 degrees the page is turned while it is stamped, so the rows run upwards.
            text.Pos = global::WaterMark.Types.Postion.Tile;
            text.Angle = 90;
            TaskRunner.AssertDone(WaterMark(dir, input, Path.Combine(dir, "text_90.pdf"), text));
            using (Pig pdf = Open(Path.Combine(dir, "text_90.pdf")))
            {
                Page page = pdf.GetPage(1);
                // The width stays 612, so the page's turn is undone after stamping; the large
                // letters run at 90 degrees, and at least one lies inside the page.
                Assert.Equal(612, page.Width);
                Assert.All(page.Letters.Where(l => l.PointSize > 30), l => Assert.Equal(90, Angle(l), 0));
                Assert.Contains(page.Letters, l => l.PointSize > 30 && l.StartBaseLine.X > 0 && l.StartBaseLine.X < 612 && l.StartBaseLine.Y > 0 && l.StartBaseLine.Y < 792);
            }

            string mark = MakeImage(Path.Combine(dir, "mark.png"), 200, 100, Color.Red, ImageFormat.Png);
            // Type Path stamps the picture named by Content; Size 50 here makes it half the page's
            // width.
            var image = new WaterMark { Type = global::WaterMark.Types.Type.Path, Content = mark, Size = 50, Opacity = 50, Pos = global::WaterMark.Types.Postion.LeftTop };
            TaskRunner.AssertDone(WaterMark(dir, input, Path.Combine(dir, "image_left_top.pdf"), image));
            using (Pig pdf = Open(Path.Combine(dir, "image_left_top.pdf")))
            {
                // 200 x 100 pixels at 96 dpi is 150 x 75 points; half the page's width is 306.
                IPdfImage img = pdf.GetPage(2).GetImages().Single();
                Assert.Equal(0, img.Bounds.Left, 0);
                Assert.Equal(792, img.Bounds.Top, 0);
                // A width of 306 out of 612, and a height of 153 that keeps the 150 x 75 picture's
                // 2:1 ratio; LeftTop puts its left edge at 0 and its top at 792.
                Assert.Equal(306, img.Bounds.Width, 0);
                Assert.Equal(153, img.Bounds.Height, 0);
                // The page text still reads in full, so the picture is added to the page and does
                // not replace its text.
                Assert.Equal("second page", Reading(pdf.GetPage(2)));
            }
            image.Pos = global::WaterMark.Types.Postion.Tile;
            // Size 20 gives smaller tiles; at least six must overlap the 612 x 792 page.
            image.Size = 20;
            TaskRunner.AssertDone(WaterMark(dir, input, Path.Combine(dir, "image_tile.pdf"), image));
            using (Pig pdf = Open(Path.Combine(dir, "image_tile.pdf")))
                Assert.True(pdf.GetPage(1).GetImages().Count(i => i.Bounds.Right > 0 && i.Bounds.Left < 612 && i.Bounds.Top > 0 && i.Bounds.Bottom < 792) >= 6);

            // Tiling, text at 90 degrees or a picture, keeps the rotation a page has.
            string turned = Path.Combine(dir, "turned.pdf");
            using (var doc = PdfReader.Open(input, PdfDocumentOpenMode.Modify))
            {
                // Only page 1 is turned, so each output should report rotations 90 and 0.
                doc.Pages[0].Rotate = 90;
                doc.Save(turned);
            }
            // From the steps above, text still has Pos Tile and Angle 90, and image has Pos Tile
            // and Size 20; output names use the type, Char or Path.
            foreach (var tile in new[] { text, image })
            {
                string output = Path.Combine(dir, "turned_" + tile.Type + ".pdf");
                TaskRunner.AssertDone(WaterMark(dir, turned, output, tile));
                using (Pig pdf = Open(output))
                    Assert.Equal(new[] { 90, 0 }, pdf.GetPages().Select(p => p.Rotation.Value));
            }
        }

        [Fact]
        public void PdfWaterMarkKeepsTheInputsEncryption()
        {
            string dir = TaskRunner.NewDir("watermarkpw");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "one", "two" }, "pw");
            string output = Path.Combine(dir, "out.pdf");
            // The input's password lets the job open the file; the output must stay locked with
            // the same password.
            var task = TaskRunner.Task(dir, Op.PdfWaterMark, input, output, "all", "pw");
            task.WaterMark = new WaterMark { Type = global::WaterMark.Types.Type.Char, Content = "MARK", Size = 20, Opacity = 50, Pos = global::WaterMark.Types.Postion.Middle };
            TaskRunner.AssertDone(TaskRunner.Run(task));
            Assert.ThrowsAny<Exception>(() => Open(output).Dispose());
            // The mark's letters follow each page's own text in the extracted strings.
            Assert.Equal(new[] { "oneMARK", "twoMARK" }, TaskRunner.PdfPageTexts(output, "pw"));
            using (var doc = PdfReader.Open(output, "pw", PdfDocumentOpenMode.Import))
                Assert.Equal(4, doc.SecurityHandler.Elements.GetInteger("/V"));
        }

        [Fact]
        public void PdfWaterMarkDrawsChineseText()
        {
            string dir = TaskRunner.NewDir("watermarkcn");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "one", "two" });
            var r = WaterMark(dir, input, Path.Combine(dir, "out.pdf"), new WaterMark { Type = global::WaterMark.Types.Type.Char, Content = "机密文件", Size = 60, Opacity = 50, Pos = global::WaterMark.Types.Postion.Middle });
            TaskRunner.AssertDone(r);
            // The Chinese characters must read back as the same text after each page's own words.
            Assert.Equal(new[] { "one机密文件", "two机密文件" }, TaskRunner.PdfPageTexts(Path.Combine(dir, "out.pdf")));
        }

        [Fact]
        public void PdfExtractPicWritesEachImageOfEachPageAtItsPixelSize()
        {
            string dir = TaskRunner.NewDir("extractpic");
            string input = Path.Combine(dir, "pics.pdf");
            // The first two pictures go on page 1 and the third on page 2, each drawn at 80 x 60
            // points whatever its pixel size.
            var sizes = new[] { new Size(40, 30), new Size(50, 20), new Size(1000, 1000) };
            using (var doc = new PdfSharp.Pdf.PdfDocument())
            {
                PdfPage first = doc.AddPage(), second = doc.AddPage();
                for (int i = 0; i < sizes.Length; i++)
                {
                    // The second picture is a JPEG.
                    string file = MakeImage(Path.Combine(dir, "src" + i + (i == 1 ? ".jpg" : ".png")), sizes[i].Width, sizes[i].Height, Color.Green, i == 1 ? ImageFormat.Jpeg : ImageFormat.Png);
                    using (XGraphics gfx = XGraphics.FromPdfPage(i < 2 ? first : second))
                        gfx.DrawImage(XImage.FromFile(file), 50 + 100 * i, 50, 80, 60);
                }
                // Every picture is stored behind ASCII85, as several PDF writers do; the third is noise,
                // so that its stream (3.75 MB) shows a decoder slow on large streams.
                foreach (PdfDictionary image in doc.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Elements.GetName("/Subtype") == "/Image").ToList())
                {
                    // 1000 x 1000 RGB noise is 3,000,000 bytes; Flate barely shrinks noise, and
                    // ASCII85 adds a quarter, which gives the 3.75 MB stream.
                    if (image.Elements.GetInteger("/Width") == 1000)
                    {
                        var noise = new byte[1000 * 1000 * 3];
                        new Random(1).NextBytes(noise);
                        image.Stream.Value = new PdfSharp.Pdf.Filters.FlateDecode().Encode(noise);
                    }
                    image.Stream.Value = PdfSharp.Pdf.Filters.Filtering.Ascii85Decode.Encode(image.Stream.Value);
                    // ASCII85Decode comes first in the array because it is undone first, before
                    // the image's own filter.
                    image.Elements["/Filter"] = new PdfArray(doc, new PdfName("/ASCII85Decode"), new PdfName(image.Elements.GetName("/Filter")));
                }
                doc.Save(input);
            }
            foreach (string ext in new[] { "", ".jpg" })
            {
                string output = Path.Combine(dir, "out" + ext);
                var task = TaskRunner.Task(dir, Op.PdfExtractPic, input, output);
                task.DestExtentions = ext;
                // The callback waits up to 60 seconds for the process and kills it after that,
                // putting a limit on the large-stream case.
                TaskRunner.AssertDone(TaskRunner.Run(task, p => { if (!p.WaitForExit(60000)) p.Kill(); }));
                string[] names = { "img_1_1", "img_1_2", "img_2_1" };
                // No extension gives PNG files and ".jpg" gives JPEG files; names are
                // img_page_index, sorted before comparing.
                Assert.Equal(names.Select(n => n + (ext == "" ? ".png" : ".jpg")), Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
                for (int i = 0; i < names.Length; i++)
                {
                    using (var img = Image.FromFile(Path.Combine(output, names[i] + (ext == "" ? ".png" : ".jpg"))))
                    {
                        // Each file keeps the picture's pixel size, not the 80 x 60 points it was
                        // drawn at.
                        Assert.Equal(sizes[i], img.Size);
                        Assert.Equal(ext == "" ? ImageFormat.Png : ImageFormat.Jpeg, img.RawFormat);
                    }
                }
            }
        }

        [Fact]
        public void PdfToTxtWritesTheChosenPagesLineByLine()
        {
            string dir = TaskRunner.NewDir("totxt");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "one a\none b", "two a\ntwo b", "three a\nthree b" });
            string output = Path.Combine(dir, "out.txt");
            // The selection "1,3" skips page 2.
            TaskRunner.AssertDone(TaskRunner.Run(TaskRunner.Task(dir, Op.PdfToTxt, input, output, "1,3")));
            // Each page line ends in \r\n, and the file ends with one more newline after the last
            // page.
            Assert.Equal("one a\r\none b\r\nthree a\r\nthree b\r\n" + Environment.NewLine, File.ReadAllText(output));
        }
    }
}

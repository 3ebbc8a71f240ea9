using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;
using Op = ConvertOption.Types.Operation;

namespace AsposeConverter.Tests
{
    /// <summary>Pages to pictures, pictures to PDF, image-only PDF and compression.</summary>
    public class PictureJobTests
    {
        static readonly string[] Texts = { "first page", "second page", "third page" };

        /// <summary>A run in its own folder; the output is dir/out (a folder or a file as the job wants).</summary>
        static RunResult Run(string name, Op op, string input, Action<ConvertOption> set, out string output, string pages = "all")
        {
            string dir = TaskRunner.NewDir(name);
            output = Path.Combine(dir, "out");
            var task = TaskRunner.Task(dir, op, input, output, pages);
            set(task);
            return TaskRunner.Run(task);
        }

        /// <summary>The pixels darker than mid-grey within the rectangle.</summary>
        static int Dark(Bitmap b, int x0, int y0, int x1, int y1)
        {
            int n = 0;
            for (int y = y0; y < Math.Min(y1, b.Height); y++)
                for (int x = x0; x < Math.Min(x1, b.Width); x++)
                    if (b.GetPixel(x, y).GetBrightness() < 0.5) n++;
            return n;
        }

        static byte[] Jpeg(Bitmap b, long quality)
        {
            var p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            var ms = new MemoryStream();
            b.Save(ms, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), p);
            return ms.ToArray();
        }

        /// <summary>A noisy gradient, which JPEG cannot make small at high quality.</summary>
        static Bitmap Photo(int w, int h)
        {
            var rnd = new Random(1);
            var b = new Bitmap(w, h);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    b.SetPixel(x, y, Color.FromArgb((x * 255 / w + rnd.Next(60)) % 256, (y * 255 / h + rnd.Next(60)) % 256, rnd.Next(256)));
            return b;
        }

        [Fact]
        public void PdfToPicDrawsTheSelectedPagesInEachFormat()
        {
            string input = TaskRunner.MakePdf(Path.Combine(TaskRunner.NewDir("pic_in"), "in.pdf"), Texts);
            string[] Pic(string ext, uint quality = 0, string watermark = "")
            {
                var r = Run("pic_" + ext, Op.PdfToPic, input, t =>
                {
                    t.DestExtentions = ext;
                    t.ImageQuality = quality;
                    t.WaterMark.Content = watermark;
                    t.Pdf2Pic = new Pdf2PicOption { Resolution = 72 };
                }, out string dir, "1,3");
                TaskRunner.AssertDone(r);
                return Directory.GetFiles(dir).OrderBy(n => n).ToArray();
            }
            string[] png = Pic("png");
            Assert.Equal(new[] { "in-1.png", "in-3.png" }, png.Select(Path.GetFileName));
            using (var b = new Bitmap(png[1])) Assert.Equal(new Size(612, 792), b.Size);
            // A watermark picture is stamped in the middle of each page picture.
            string mark = Path.Combine(Path.GetDirectoryName(input), "mark.png");
            using (var b = new Bitmap(100, 100))
            {
                using (var g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(mark, ImageFormat.Png);
            }
            foreach (string file in Pic("png", 0, mark))
                using (var b = new Bitmap(file)) Assert.Equal(Color.Red.ToArgb(), b.GetPixel(306, 396).ToArgb());
            Assert.True(new FileInfo(Pic("jpg", 10)[0]).Length < new FileInfo(Pic("jpg", 95)[0]).Length);
            foreach (string ext in new[] { "bmp", "gif" })
                foreach (string file in Pic(ext))
                    using (var b = new Bitmap(file)) Assert.Equal(new Size(612, 792), b.Size);
            string[] tif = Pic("tif");
            Assert.Equal(new[] { "in.tif" }, tif.Select(Path.GetFileName));
            using (var b = new Bitmap(tif[0])) Assert.Equal(2, b.GetFrameCount(FrameDimension.Page));
            // The TIFF's pages are loaded anew, and they too carry the watermark.
            using (var b = new Bitmap(Pic("tif", 0, mark)[0]))
                for (int frame = 0; frame < 2; frame++)
                {
                    b.SelectActiveFrame(FrameDimension.Page, frame);
                    Assert.Equal(Color.Red.ToArgb(), b.GetPixel(306, 396).ToArgb());
                }
        }

        [Fact]
        public void PdfToPicReportsAnUnsupportedFormat()
        {
            string input = TaskRunner.MakePdf(Path.Combine(TaskRunner.NewDir("abc_in"), "in.pdf"), Texts);
            var r = Run("pic_abc", Op.PdfToPic, input, t => { t.DestExtentions = "abc"; t.Pdf2Pic = new Pdf2PicOption(); }, out _);
            Assert.Equal("Pdf2Img failed. format abc is not support!", r.Error);
        }

        [Fact]
        public void PdfToLongPicStacksUpToMaxPagePages()
        {
            string input = TaskRunner.MakePdf(Path.Combine(TaskRunner.NewDir("long_in"), "in.pdf"), Texts);
            Bitmap Long(string ext, string pages, uint maxPage)
            {
                var r = Run("long", Op.PdfToPic, input, t =>
                {
                    t.DestExtentions = ext;
                    t.Pdf2Pic = new Pdf2PicOption { LongImage = true, MaxPage = maxPage, Resolution = 72 };
                }, out string dir, pages);
                TaskRunner.AssertDone(r);
                return new Bitmap(Path.Combine(dir, "in." + ext));
            }
            using (var b = Long("png", "all", 2))
            {
                // Each 612 x 792 page is scaled to 600 wide, so 776 high, and each has its text.
                Assert.Equal(new Size(600, 2 * 776), b.Size);
                Assert.True(Dark(b, 0, 0, 600, 776) > 0 && Dark(b, 0, 776, 600, 2 * 776) > 0);
            }
            // A list stacks the pages it names; a TIFF long image takes the last page too.
            using (var b = Long("png", "1,3", 10)) Assert.Equal(new Size(600, 2 * 776), b.Size);
            using (var b = Long("tif", "all", 10)) Assert.Equal(new Size(600, 3 * 776), b.Size);
        }

        [Fact]
        public void PdfEncryptWithDisableEditMakesEveryPageAPicture()
        {
            string input = TaskRunner.MakePdf(Path.Combine(TaskRunner.NewDir("noedit_in"), "in.pdf"), Texts.Take(2).ToArray());
            var r = Run("noedit", Op.PdfEncrypt, input, t => t.Encrypt = new PdfEncryptOption { DisableEdit = true }, out string output);
            TaskRunner.AssertDone(r);
            Assert.Equal(new[] { "", "" }, TaskRunner.PdfPageTexts(output));
            // Each page is a picture at 150 DPI.
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(output))
            using (var b = new Bitmap(new MemoryStream(doc.GetPage(1).GetImages().Single().RawBytes.ToArray())))
                Assert.Equal(new Size(1275, 1650), b.Size);
        }

        [Fact]
        public void PdfPicMergeMakesAPagePerPictureAndFrame()
        {
            string dir = TaskRunner.NewDir("merge_in");
            // A 200 x 100 JPEG whose EXIF orientation (6) says it is to be turned upright: 100 x 200.
            byte[] jpeg = Jpeg(Photo(200, 100), 90);
            byte[] exif = { 0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0,
                            1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
            string jpg = Path.Combine(dir, "a.jpg"), png = Path.Combine(dir, "b.png"), tif = Path.Combine(dir, "c.tif");
            File.WriteAllBytes(jpg, jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray());
            Photo(120, 80).Save(png, ImageFormat.Png);
            using (Tiff t = Tiff.Open(tif, "w"))
                foreach (var size in new[] { new Size(60, 40), new Size(40, 60) })
                {
                    t.SetField(TiffTag.IMAGEWIDTH, size.Width);
                    t.SetField(TiffTag.IMAGELENGTH, size.Height);
                    t.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    t.SetField(TiffTag.BITSPERSAMPLE, 8);
                    t.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    t.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    for (int y = 0; y < size.Height; y++) t.WriteScanline(new byte[size.Width], y);
                    t.WriteDirectory();
                }

            UglyToad.PdfPig.PdfDocument Merge(Pic2PdfOption o, out RunResult r, params string[] more)
            {
                r = Run("merge", Op.PdfPicMerge, more.Length > 0 ? jpg : png, t =>
                {
                    foreach (string m in more) t.Inputs.Add(new InputFile { Path = m, Pages = "all" });
                    t.Pic2Pdf = o;
                    t.ImageQuality = 50;
                }, out string output);
                return UglyToad.PdfPig.PdfDocument.Open(output);
            }
            // Without fit_page each page is its picture's size (no border, portrait).
            using (var doc = Merge(new Pic2PdfOption { PageDirection = 1, Compress = CompressType.Raw }, out RunResult r, png, tif))
            {
                TaskRunner.AssertDone(r);
                Assert.Equal(new[] { "100x200", "120x80", "60x40", "40x60" }, doc.GetPages().Select(p => p.Width + "x" + p.Height));
                var image = doc.GetPage(1).GetImages().Single();
                Assert.Equal(new[] { 100, 200 }, new[] { image.WidthInSamples, image.HeightInSamples });
            }
            // fit_page A4: the 120 x 80 picture spans the width inside the left and right margins.
            foreach (var (border, direction, width, left) in new[] { (BorderType.None, 1u, 595, 0), (BorderType.Small, 1u, 595, 25),
                                                                      (BorderType.Big, 1u, 595, 50), (BorderType.Small, 0u, 842, 35) })
                using (var doc = Merge(new Pic2PdfOption { FitPage = true, FitSize = "A4", BorderType = border, PageDirection = direction }, out RunResult r))
                {
                    TaskRunner.AssertDone(r);
                    var page = doc.GetPage(1);
                    Assert.Equal(width, (int)page.Width);
                    var bounds = page.GetImages().Single().Bounds;
                    Assert.Equal(left, bounds.Left, 1);
                    Assert.Equal(width - left, bounds.Right, 1);
                }
        }

        /// <summary>An A4 page with text, a 1200 x 900 photo (JPEG quality 95) placed at 300 x 225 pt, and a link.</summary>
        static string PhotoPdf(string path)
        {
            DocumentLibraries.Fonts.Ensure();
            using (var doc = new PdfDocument())
            {
                PdfPage page = doc.AddPage();
                using (XGraphics g = XGraphics.FromPdfPage(page))
                using (var photo = XImage.FromStream(new MemoryStream(Jpeg(Photo(1200, 900), 95))))
                {
                    g.DrawString("photo page", new XFont("DejaVu Sans", 14), XBrushes.Black, new XPoint(72, 72));
                    g.DrawImage(photo, 72, 100, 300, 225);
                }
                page.AddWebLink(new PdfRectangle(new XRect(72, 400, 100, 20)), "http://example.com");
                doc.Save(path);
            }
            return path;
        }

        [Fact]
        public void PdfCompressMakesThePdfSmallerKeepingItsText()
        {
            string input = PhotoPdf(Path.Combine(TaskRunner.NewDir("compress_in"), "in.pdf"));
            long inSize = new FileInfo(input).Length;
            string Compress(CompressType type, uint quality, ulong dest = 0)
            {
                var r = Run("compress", Op.PdfCompress, input, t => { t.Compress = new CompressOption { Type = type, DestFileSize = dest }; t.ImageQuality = quality; }, out string output);
                TaskRunner.AssertDone(r);
                return output;
            }
            // Each type caps the quality of 80 and sets the resolution from it in its own way; the
            // 1200 px photo at 288 DPI is scaled down to that resolution.
            foreach (var (type, width) in new[] { (CompressType.Default, 500), (CompressType.RawPic, 667), (CompressType.HalfPic, 417), (CompressType.ClarityFirst, 1000) })
            {
                string output = Compress(type, 80);
                Assert.True(new FileInfo(output).Length < inSize, type + ": " + new FileInfo(output).Length + " of " + inSize);
                Assert.Equal(new[] { "photo page" }, TaskRunner.PdfPageTexts(output));
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(output))
                {
                    Assert.Equal(width, doc.GetPage(1).GetImages().Single().WidthInSamples);
                    // Only SizeFirst flattens annotations.
                    Assert.Single(doc.GetPage(1).GetAnnotations());
                }
            }
            Assert.False(File.Exists(Compress(CompressType.Raw, 50)));

            long dest = inSize / 8;
            string small = Compress(CompressType.SizeFirst, 50, (ulong)dest);
            Assert.InRange(new FileInfo(small).Length, 1, dest);
            Assert.Equal(new[] { "photo page" }, TaskRunner.PdfPageTexts(small));
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(small)) Assert.Empty(doc.GetPage(1).GetAnnotations());
        }
    }
}

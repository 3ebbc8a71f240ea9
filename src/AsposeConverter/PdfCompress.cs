/*
 * Shrinks a PDF, optionally to a target size, using Aspose.Pdf resource optimization. When that
 * falls short, it re-renders pages to JPEG or round-trips the document through Word. Compress
 * drives the work from a StatusFile: it starts a background FakeProgress thread, runs trials that
 * each write a candidate PDF into the temp directory, then copies the chosen candidate to the
 * output path. For SizeFirst with a positive target, the optimizer trials and the fallback trials
 * are each binary searches over image quality in steps of 5, keeping the largest result that fits.
 * The static fields st and SubProgress are shared between Compress and the progress thread, which
 * reads them every 1.5 seconds until st becomes EndFake.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Aspose.Pdf.Devices;
using System.Threading;

using System.Diagnostics;
using System.Runtime.InteropServices;

using Aspose.Pdf;

using Aspose.Pdf.Optimization;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Forms;
using Aspose.Pdf.Operators;
using static AsposeConverter.Program;

namespace AsposeConverter
{
    class PdfCompress
    {
        /// <summary>
        /// Width of the current progress phase. Compress sets it to 40 or 30 before each StartFake,
        /// and the progress thread uses it both as the phase base passed to SetPercent and as the
        /// cap on its counter.
        /// </summary>
        static int SubProgress = 0;
        /// <summary>
        /// Pushes a steadily rising percentage to the StatusFile while a long Aspose call blocks
        /// Compress. It is driven entirely by the shared st and SubProgress fields and by the same
        /// StatusFile object that Compress locks.
        /// </summary>
        public class FakeProgress
        {
            private StatusFile msf;
            public FakeProgress(StatusFile sf)
            {
                msf = sf;
            }

            /// <summary>
            /// Loops on its own thread, waking every 1.5 seconds. StartFake resets the counter to 1
            /// and snapshots SubProgress, then RunFake reports the counter and increments it,
            /// clamped to SubProgress: with SubProgress 40 it reports 1, 2, ... 40 and then keeps
            /// repeating 40. PauseFake reports nothing. The loop condition is only checked after
            /// the sleep, so the thread exits up to 1.5 seconds after st becomes EndFake.
            /// </summary>
            public void GenCompressFakeProgress()
            {
                int value = 1;
                int base_Progress = 1;

                do
                {
                    switch (st)
                    {
                        case FakeStatus.StartFake:
                            {
                                value = 1;
                                base_Progress = SubProgress;
                                msf.SetPercent(value, base_Progress, SubProgress, false);
                                // Only a phase still starting moves on to RunFake, so an EndFake
                                // that Compress set meanwhile is never overwritten.
                                lock (msf)
                                {
                                    if (st == FakeStatus.StartFake)
                                        st = FakeStatus.RunFake;
                                }
                                break;
                            }
                        case FakeStatus.RunFake:
                            {
                                msf.SetPercent(value, base_Progress, SubProgress, false);
                                ++value;
                                if (value > SubProgress)
                                    value = SubProgress;
                                break;
                            }
                        default: break;
                    }
                    Thread.Sleep(1500);
                } while (st != FakeStatus.EndFake);
            }
        }

        /// <summary>
        /// Phases of the progress thread. PauseFake is also the initial value, so the thread stays
        /// idle until Compress sets StartFake.
        /// </summary>
        private enum FakeStatus
        {
            StartFake,
            RunFake,
            PauseFake,
            EndFake
        }
        /// <summary>
        /// Written by Compress and read by the progress thread; being static, it is shared by every
        /// PdfCompress instance.
        /// </summary>
        static PdfCompress.FakeStatus st = PdfCompress.FakeStatus.PauseFake;
        /// <summary>
        /// Chooses image quality and MaxResolution from the compress type, runs Aspose's resource
        /// optimization and saves to outputPath. For Raw the document is saved unchanged only when
        /// a path is given, and it is not disposed there. Worked cases: HalfPic with 70 gives
        /// quality 50 and resolution 100, and ClarityFirst with 60 gives resolution 180. An
        /// unlisted type ignores imgQuality and uses 60 and 72.
        /// </summary>
        public string PdfCompressImplement(Aspose.Pdf.Document doc, CompressType pdfCompressType, int imgQuality, string outputPath)
        {
            string ret = "";

            if (pdfCompressType == CompressType.Raw)
            {
                if (outputPath.Length > 0)
                    doc.Save(outputPath);
                return ret;
            }
           

            // Starts from the library's all-optimizations preset, then forces image compression
            // and resizing on, so the MaxResolution set below actually limits images.
            OptimizationOptions oo = OptimizationOptions.All();
            oo.ImageCompressionOptions.CompressImages = true;
            oo.ImageCompressionOptions.ResizeImages = true;
            //单文件压缩时不能删除annotation或者form

            if (pdfCompressType == CompressType.Default)
            {
                // Default caps quality at 60. MaxResolution is twice the quality, so a request of
                // 80 becomes quality 60 at resolution 120.
                if (imgQuality > 60)
                    imgQuality = 60;

                oo.ImageCompressionOptions.ImageQuality = imgQuality;//压缩图片质量
                oo.ImageCompressionOptions.MaxResolution = oo.ImageCompressionOptions.ImageQuality * 2;
            }
            else if (pdfCompressType == CompressType.RawPic)
            {
                // Only clipped at 100, so a request of 90 keeps quality 90 and resolution 180.
                oo.ImageCompressionOptions.ImageQuality = imgQuality < 100 ? imgQuality : 100;
                oo.ImageCompressionOptions.MaxResolution = oo.ImageCompressionOptions.ImageQuality * 2;
            }
            else if (pdfCompressType == CompressType.HalfPic)
            {
                oo.ImageCompressionOptions.ImageQuality = imgQuality < 50 ? imgQuality : 50;
                oo.ImageCompressionOptions.MaxResolution = oo.ImageCompressionOptions.ImageQuality * 2;
            }
            else if (pdfCompressType == CompressType.SizeFirst)
            {
                // SizeFirst also drops embedded fonts and flattens form fields and annotations
                // into page content before optimizing; unlike Default, its quality is not capped.
                oo.UnembedFonts = true;//不嵌入字体
                FlatForm(doc);
                FlatAnnotation(doc, false);

                oo.ImageCompressionOptions.ImageQuality = imgQuality;
                oo.ImageCompressionOptions.MaxResolution = oo.ImageCompressionOptions.ImageQuality * 2;
            }
            else if (pdfCompressType == CompressType.ClarityFirst)
            {
                oo.ImageCompressionOptions.ImageQuality = imgQuality;
                oo.ImageCompressionOptions.MaxResolution = oo.ImageCompressionOptions.ImageQuality * 3;
            }
            else
            {
                oo.ImageCompressionOptions.ImageQuality = 60;
                oo.ImageCompressionOptions.MaxResolution = 72;
            }
            // These object and stream cleanups apply to every non-Raw type, after the per-type
            // image settings.
            oo.RemoveUnusedObjects = true;
            oo.RemoveUnusedStreams = true;
            oo.LinkDuplcateStreams = true;
            oo.AllowReusePageContent = true;
            try
            {
                // Logged before optimizing, so every binary-search trial leaves its quality and
                // resolution in the log even if it then fails.
                Program.sf.WriteLogFile(string.Format("压缩 ImageQuality：{0} MaxResolution：{1}", oo.ImageCompressionOptions.ImageQuality, oo.ImageCompressionOptions.MaxResolution));
                doc.OptimizeResources(oo);
                doc.Save(outputPath);
                // The document is disposed after the save, or after a failure. An empty return
                // means success; otherwise it holds the exception text, and callers log it and
                // skip the output path.
                doc.Dispose();
            }
            catch (Exception e)
            {
                ret = e.ToString();
                doc.Dispose();
            }

            return ret;
        }
        /// <summary>
        /// Flattens each form field into page content. A missing form or field collection makes
        /// this a no-op, and a field that throws is skipped so the rest are still flattened.
        /// </summary>
        private static void FlatForm(Document pdfDoc)
        {
            Form formPDF = pdfDoc.Form;
            if (formPDF == null)
                return;
            if (formPDF.Fields == null)
                return;

            foreach (Field f in formPDF.Fields)
            {
                try { f.Flatten(); } catch { }
            }
        }

        /// <summary>
        /// With delcontent true, every page's annotations are removed; otherwise each annotation is
        /// flattened. Null pages and annotations are skipped and per-annotation failures are
        /// swallowed. The shown caller only passes false.
        /// </summary>
        private static void FlatAnnotation(Document pdfDoc, bool delcontent)
        {
            foreach (Page page in pdfDoc.Pages)
            {
                if (page == null)
                    continue;

                if (delcontent)
                    page.Annotations.Clear();
                else
                {
                    foreach (Annotation ann in page.Annotations)
                    {
                        if (ann == null)
                            continue;
                        try
                        {
                            ann.Flatten();
                        }
                        catch { }
                    }

                }
            }
        }
        
        /// <summary>
        /// Builds a new PDF in which each page is a single JPEG image rendered from the matching
        /// page of pdfDoc, then saves it to compressOutPath; pdfDoc is read but not disposed. A
        /// page that throws is written to the console and the loop moves on. The return holds the
        /// text of the last failure, or is empty when every page succeeds.
        /// </summary>
        public string Pdf2ImgCompress(ref Document pdfDoc, int jpegQuality, string compressOutPath, int resolution = 0)
        {
            string ret = "";
            Document imgPdfDoc = new Document();
            {
                for (int i = 1; i <= pdfDoc.Pages.Count; i++)
                {
                    try
                    {
                        MemoryStream imgStream = new MemoryStream();
                        // With no resolution given, the JPEG quality doubles as the DPI, so
                        // quality 30 renders at 30 DPI. Because the parameter is overwritten on
                        // the first page, later pages reuse that value.
                        if (resolution <= 0)
                        {
                            resolution = jpegQuality;
                        }
                        JpegDevice jpegDevice = new JpegDevice(new Resolution(resolution), jpegQuality);
                        jpegDevice.RenderingOptions.DefaultFontName = "SimSun";//处理[宝宋体]默认值 Aspose.Pdf.Devices.RenderingOptions.defaultFontName
                        jpegDevice.Process(pdfDoc.Pages[i], imgStream);
                        Page pagimg = imgPdfDoc.Pages.Add();
                        double h = 0;
                        // The new page is sized in points to the image's pixel count. At 72 DPI
                        // this matches the source page, while at 30 DPI a 595-point-wide page
                        // renders about 248 pixels wide and the new page is 248 points wide.
                        System.Drawing.Image imgNew = System.Drawing.Image.FromStream(imgStream);
                        pagimg.SetPageSize(imgNew.Width, imgNew.Height);
                        double wxim = imgNew.Width, hxim = imgNew.Height;
                        imgNew.Dispose();
                        // The image becomes the last entry of the page's image resources, which is
                        // why it is fetched below by Count, the collection being 1-based.
                        pagimg.Resources.Images.Add(imgStream); //将图像添加到页面
                        pagimg.Contents.Add(new Aspose.Pdf.Operators.GSave()); //将零个图形状态对象添加到图形状态堆栈
                        Rectangle rect1 = new Rectangle(0, h, wxim, hxim); //创建矩形，并指定图像显示位置
                        // The matrix [w 0 0 h x y] stretches the unit-square image over the full
                        // page from the lower-left corner; h is always 0 here.
                        Matrix matrix = new Matrix(new[] { rect1.URX - rect1.LLX, 0, 0, rect1.URY - rect1.LLY, rect1.LLX, rect1.LLY }); //矩阵操作符
                        pagimg.Contents.Add(new Aspose.Pdf.Operators.ConcatenateMatrix(matrix));
                        XImage ximg = pagimg.Resources.Images[pagimg.Resources.Images.Count];
                        pagimg.Contents.Add(new Do(ximg.Name)); //将图形添加到结果页上
                        pagimg.Contents.Add(new Aspose.Pdf.Operators.GRestore()); //恢复图形状态

                        imgStream.Close();
                    }
                    catch (Exception e)
                    {
                        ret = e.ToString();
                        Console.Out.WriteLine(e.ToString());
                    }
                }
                imgPdfDoc.Save(compressOutPath);

            }
            return ret;
        }

        /// <summary>
        /// Saves pdfDoc as a .doc in the output's directory, reopens it with Aspose.Words and saves
        /// that as PDF with the given JPEG quality. The .doc is named after the resolution and
        /// reused if it already exists. OtherCompress's trials all pass resolution 0, so the PDF is
        /// converted once into 0.doc and later trials only re-export it. Any failure returns the
        /// exception text; success returns an empty string.
        /// </summary>
        public string Pdf2DocCompress(ref Document pdfDoc, int jpegQuality, string compressOutPath, int resolution = 0)
        {
            string ret = "";

            //先将PDF转为word
            try
            {
                DocSaveOptions saveOptions = new DocSaveOptions();

                // Zero or a negative value keeps the save options' default image resolution,
                // though the temp file name still uses the number.
                if (resolution > 0)
                {
                    saveOptions.ImageResolutionX = resolution;
                    saveOptions.ImageResolutionY = resolution;
                }
                string tmpDoc = Path.Combine(Path.GetDirectoryName(compressOutPath), resolution.ToString() + ".doc");

                if (!File.Exists(tmpDoc))
                {
                    pdfDoc.Save(tmpDoc, saveOptions);
                }

                Aspose.Words.Document doc = new Aspose.Words.Document(tmpDoc);

                
                
                doc.Save(compressOutPath, new Aspose.Words.Saving.PdfSaveOptions() { JpegQuality = jpegQuality });
            }
            catch(Exception e) 
            {
                ret = e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Follows the same pattern as Pdf2DocCompress, but through a presentation. The PDF is
        /// saved with PPTX options to a .ppt named after the resolution, reused if present, loaded
        /// with Aspose.Slides and exported to PDF. The quality is cast to byte, so only values from
        /// 0 to 255 pass through unchanged.
        /// </summary>
        public string Pdf2PptCompress(ref Document pdfDoc, int jpegQuality, string compressOutPath, int resolution = 0)
        {
            string ret = "";

            //先将PDF转为ppt
            try
            {
                PptxSaveOptions saveOptions = new PptxSaveOptions();

                if (resolution > 0)
                {
                    saveOptions.ImageResolution = resolution;
                }
                string tmpDoc = Path.Combine(Path.GetDirectoryName(compressOutPath), resolution.ToString() + ".ppt");

                if (!File.Exists(tmpDoc))
                {
                    pdfDoc.Save(tmpDoc, saveOptions);
                }

                Aspose.Slides.Presentation doc = new Aspose.Slides.Presentation(tmpDoc);

                doc.Save(compressOutPath, Aspose.Slides.Export.SaveFormat.Pdf, new Aspose.Slides.Export.PdfOptions() { JpegQuality = (byte)jpegQuality });
            }
            catch (Exception e)
            {
                ret = e.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Runs one compression job described by sf and reports progress via SetPercent: 20 at
        /// start, 40 and 30 after the two phases, and 10 at the end. Errors are written into sf
        /// rather than thrown. Raw returns before the progress thread starts and copies nothing to
        /// the output path.
        /// </summary>
        public void Compress(StatusFile sf)
        {
            try
            {
                string tempPath = sf.m_strTempPath;
                Directory.CreateDirectory(tempPath);
                sf.WriteLogFile("Create TempPath Succeed!");

                if (sf.m_option.Compress.Type == CompressType.Raw)
                {
                    sf.SetPercent(1, 1, 100, true);
                    return;
                }

                string compressNormalPath = Path.Combine(tempPath, "compressNormal.pdf");

                // Target size, compared directly with the sizes ConverterHelper.GetFileSize
                // returns.
                long fileSize = Convert.ToInt64(sf.m_option.Compress.DestFileSize);
                sf.SetPercent(1, 1, 20, true);

                List<string> compressPaths = new List<string>();//记录备选压缩路径列表

                //开启伪进度显示
                new Thread(new ThreadStart(new FakeProgress(sf).GenCompressFakeProgress)).Start();
                // A positive target on SizeFirst switches to a search. Any other type, or
                // SizeFirst with a target of 0 or less, takes the single-pass branch below.
                if (sf.m_option.Compress.Type == CompressType.SizeFirst && fileSize > 0)
                {
                    int gap = 5;//压缩步长 -值越大压缩时间越短
                    int min = Convert.ToInt32(sf.m_option.ImageQuality);
                    int max = Convert.ToInt32(sf.m_option.ImageQuality);
                    if (min > max)
                        min = max;
                    // The search runs over quality indexes from lowNum to 20, where quality is the
                    // index times 5. A requested quality of 40 gives lowNum 8. A request below 5
                    // gives index 0, which is replaced by 6, that is quality 30. min and max both
                    // hold the requested quality.
                    int lowNum = min / gap;
                    int highNum = 100 / gap;
                    if (lowNum > 100 || lowNum <= 0)
                    {
                        lowNum = 6;
                    }

                    SubProgress = 40;
                    st = FakeStatus.StartFake;
                    // Each trial reloads the selected pages because PdfCompressImplement disposes
                    // its document. A result over the target searches lower qualities, one under
                    // it searches higher ones, and an exact match stops. From 8..20 the first
                    // trial is index 14, quality 70; if that is too big, the range becomes 8..13
                    // and the next trial is index 10, quality 50.
                    while (lowNum <= highNum)
                    {
                        int mid = lowNum + (highNum - lowNum) / 2;
                        string outCompressPDF = Path.Combine(tempPath, "compress_" + (mid * gap).ToString() + ".pdf");

                        string ret = PdfCompressImplement(ConverterHelper.GetSelectedPagesDocument(sf.m_strInputFilePath,
                           sf.m_strPassword, sf.m_strPages), sf.m_option.Compress.Type, mid * gap, outCompressPDF);
                        if (ret.Length > 0)
                        {
                            sf.WriteLogFile(ret);
                        }
                        else
                        {
                            compressPaths.Add(outCompressPDF);
                        }
                        long outfileSize = ConverterHelper.GetFileSize(outCompressPDF);
                        if (outfileSize == fileSize)
                        {
                            break;
                        }
                        else if (outfileSize > fileSize)
                        {
                            highNum = mid - 1;
                        }
                        else
                        {
                            lowNum = mid + 1;
                        }
                    }

                    // Pausing first stops the fake counter from reporting further before the fixed
                    // 40 for this phase is posted.
                    st = FakeStatus.PauseFake;
                    sf.SetPercent(1, 1, 40, true);


                    // Among the successful trials, the largest file not above the target wins; an
                    // empty result means no trial fit.
                    string firstMinSize = ChooseFirstMinSizeFile(compressPaths, fileSize);

                    SubProgress = 30;
                    st = FakeStatus.StartFake;

                    if (firstMinSize.Length > 0)
                    {
                        File.Copy(firstMinSize, sf.m_strOutputFilePath, true);
                    }
                    else
                    {
                        //其余压缩方法压缩处理
                        compressPaths.Clear();
                        Document pdfDoc = ConverterHelper.GetSelectedPagesDocument(sf.m_strInputFilePath, sf.m_strPassword, sf.m_strPages);
                        // Any page with extracted text marks the document as containing text.
                        // Otherwise it is rasterized rather than converted through Word.
                        bool onlyHasImg = true;
                        for (int i = 1; i <= pdfDoc.Pages.Count; ++i)
                        {
                            Aspose.Pdf.Text.TextAbsorber textAbsorber = new Aspose.Pdf.Text.TextAbsorber();
                            textAbsorber.Visit(pdfDoc.Pages[i]);
                            string extractedText = textAbsorber.Text;
                            if (extractedText.Length > 0)
                            {
                                onlyHasImg = false;
                                break;
                            }
                        }

                        // compressPaths was cleared, so the choice below considers only these
                        // fallback outputs, and still only those within the target.
                        OtherCompress(ref pdfDoc, sf, tempPath, ref compressPaths, onlyHasImg);
                        pdfDoc.Dispose();
                        string minSize = ChooseFirstMinSizeFile(compressPaths, fileSize);
                        if (minSize.Length > 0)
                        {
                            File.Copy(minSize, sf.m_strOutputFilePath, true);
                        }
                        else
                        {
                            sf.m_strErrorInfo = "Compress Failed!";
                            sf.WriteStatusFile();
                        }
                    }
                    // Locking sf matches the progress thread's lock on the same StatusFile. Its
                    // StartFake-to-RunFake switch therefore cannot overwrite EndFake and leave the
                    // thread running.
                    lock (sf) st = FakeStatus.EndFake;
                    sf.SetPercent(1, 1, 30, true);
                }
                else
                {
                    // One optimizer pass at the requested quality, written to compressNormal.pdf.
                    SubProgress = 40;
                    st = FakeStatus.StartFake;
                    string ret = PdfCompressImplement(ConverterHelper.GetSelectedPagesDocument(sf.m_strInputFilePath,
                          sf.m_strPassword, sf.m_strPages), sf.m_option.Compress.Type, Convert.ToInt32(sf.m_option.ImageQuality), compressNormalPath);
                    if (ret.Length > 0)
                    {
                        sf.WriteLogFile(ret);
                    }
                    else
                    {
                        compressPaths.Add(compressNormalPath);
                    }

                    long compressSize = ConverterHelper.GetFileSize(compressNormalPath);
                    long inFileSize = ConverterHelper.GetFileSize(sf.m_strInputFilePath);

                    st = FakeStatus.PauseFake;
                    sf.SetPercent(1, 1, 40, true);

                    SubProgress = 30;
                    st = FakeStatus.StartFake;

                    // A zero-size result, or one bigger than the input file, triggers one fallback
                    // at the requested quality with default resolution; for documents without
                    // text, that quality also becomes the DPI. The fallback path is added even if
                    // it failed, since the size check below skips missing and empty files.
                    if (compressSize == 0 || compressSize > inFileSize)//压缩无效
                    {
                        Document pdfDoc = ConverterHelper.GetSelectedPagesDocument(sf.m_strInputFilePath,
                        sf.m_strPassword, sf.m_strPages);

                        bool onlyHasImg = true;
                        for (int i = 1; i <= pdfDoc.Pages.Count; ++i)
                        {
                            Aspose.Pdf.Text.TextAbsorber textAbsorber = new Aspose.Pdf.Text.TextAbsorber();
                            textAbsorber.Visit(pdfDoc.Pages[i]);
                            string extractedText = textAbsorber.Text;
                            if (extractedText.Length > 0)
                            {
                                onlyHasImg = false;
                                break;
                            }
                        }

                        if (onlyHasImg)
                        {
                            string outCompressPDF_img = Path.Combine(tempPath, "compressScanPdf.pdf");
                            Pdf2ImgCompress(ref pdfDoc, Convert.ToInt32(sf.m_option.ImageQuality), outCompressPDF_img);
                            compressPaths.Add(outCompressPDF_img);
                        }
                        else
                        {
                            string outCompressPDF_Doc = Path.Combine(tempPath, "compressDocPdf.pdf");
                            Pdf2DocCompress(ref pdfDoc, Convert.ToInt32(sf.m_option.ImageQuality), outCompressPDF_Doc);
                            compressPaths.Add(outCompressPDF_Doc);
                        }
                        pdfDoc.Dispose();
                    }

                    // The smallest candidate wins, which may still be the optimizer's output when
                    // the fallback came out larger.
                    string minimizeSize = ChooseMinimizeSizeFile(compressPaths);
                    if (minimizeSize.Length > 0)
                    {
                        File.Copy(minimizeSize, sf.m_strOutputFilePath, true);
                    }
                    else
                    {
                        sf.m_strErrorInfo = "Compress Failed!";
                        sf.WriteStatusFile();
                    }
                    lock (sf) st = FakeStatus.EndFake;
                    sf.SetPercent(1, 1, 30, true);
                }
                // The final 10 is posted after either branch, and both branches end the progress
                // thread first.
                sf.SetPercent(1, 1, 10, true);
            }
            catch (Exception e)
            {
                // Ending the progress thread here keeps it from looping forever when Compress
                // throws midway. The full exception text becomes the job's error info.
                lock (sf) st = FakeStatus.EndFake;
                sf.WriteLogFile(e.ToString());
                sf.m_strErrorInfo = e.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Binary search like the SizeFirst one in Compress, but each trial converts the same
        /// loaded pdfDoc, which neither conversion disposes. Pages are rasterized when no text was
        /// found, and the document goes through Word otherwise. Every successful output is appended
        /// to compressPaths for the caller to choose from; failed ones are only logged. When
        /// rasterizing, mid times 5 serves as both JPEG quality and DPI, so index 6 renders at
        /// quality 30 and 30 DPI.
        /// </summary>
        private void OtherCompress(ref Document pdfDoc, StatusFile sf, string tempPath, ref List<string> compressPaths, bool onlyHasImg)
        {
            int gap = 5;//压缩步长 -值越大压缩时间越短

            int min = Convert.ToInt32(sf.m_option.ImageQuality);
            int max = Convert.ToInt32(sf.m_option.ImageQuality);
            if (min > max)
                min = max;
            int lowNum = min / gap;
            int highNum = 20;

            if (lowNum > 100 || lowNum <= 0)
            {
                lowNum = 6;
            }
            long fileSize = Convert.ToInt64(sf.m_option.Compress.DestFileSize);
            while (lowNum <= highNum)
            {
                int mid = lowNum + (highNum - lowNum) / 2;
                //压缩处理
                string outCompressPDF;
                string ret;
                if (onlyHasImg)//扫描件
                {
                    outCompressPDF = Path.Combine(tempPath, "pdf2img_compress_" + (mid * gap).ToString() + ".pdf");
                    ret = Pdf2ImgCompress(ref pdfDoc, mid * gap, outCompressPDF);
                }
                else//含文本
                {
                    outCompressPDF = Path.Combine(tempPath, "pdf2doc_compress_" + (mid * gap).ToString() + ".pdf");
                    ret = Pdf2DocCompress(ref pdfDoc, mid * gap, outCompressPDF);
                }
                if (ret.Length > 0)
                {
                    sf.WriteLogFile(ret);
                }
                else
                {
                    compressPaths.Add(outCompressPDF);
                }

                long outfileSize = ConverterHelper.GetFileSize(outCompressPDF);
                if (outfileSize == fileSize)
                {
                    break;
                }
                else if (outfileSize > fileSize)
                {
                    highNum = mid - 1;
                }
                else
                {
                    lowNum = mid + 1;
                }
            }
        }

        //不超过目标大小的最大压缩文件
        public string ChooseFirstMinSizeFile(List<string> filePaths, long fileSize)
        {
            // Returns the largest existing non-empty file not over fileSize, or an empty string
            // when none qualifies. Sizes 120, 90 and 80 with a target of 100 give the 90 file.
            // Equal sizes keep the first path listed because the comparison is strict.
            string filePath = "";
            long tmpFileSize = 0;
            foreach (string path in filePaths)
            {
                if (File.Exists(path))
                {
                    FileInfo fileInfo = new System.IO.FileInfo(path);
                    if (fileInfo.Length > 0)
                    {
                        if (fileInfo.Length > tmpFileSize && fileInfo.Length <= fileSize)
                        {
                            tmpFileSize = fileInfo.Length;
                            filePath = path;
                        }
                    }
                }
            }
            return filePath;
        }

        //最小压缩
        public string ChooseMinimizeSizeFile(List<string> filePaths)
        {
            // Returns the smallest existing non-empty file, or an empty string when the list holds
            // none. Starting from Int64.MaxValue lets the first such file win its comparison, and
            // ties keep the earlier path.
            string filePath = "";
            long tmpFileSize = Int64.MaxValue;
            foreach (string path in filePaths)
            {
                if (File.Exists(path))
                {
                    FileInfo fileInfo = new System.IO.FileInfo(path);
                    if (fileInfo.Length > 0)
                    {
                        if (fileInfo.Length > 0 && fileInfo.Length < tmpFileSize)
                        {
                            tmpFileSize = fileInfo.Length;
                            filePath = path;
                        }
                    }
                }
            }
            return filePath;
        }
    }
}

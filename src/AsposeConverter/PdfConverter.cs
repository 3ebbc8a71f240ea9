/*
 * Converts a PDF into Word, Excel, PowerPoint, images, plain text or HTML, reporting progress and
 * errors through a shared StatusFile. Pdf2Others is the entry point: it opens the PDF, parses the
 * requested page set into m_stPages, and then dispatches on the requested operation. Image, text
 * and HTML output are finished in a single pass. Office output is instead cut into batches of
 * m_pageSplitUnit pages. SavePartPdf2File writes each batch to a temporary file in m_tempPath,
 * with per-page fallbacks when a batch fails, and MergeFile joins the resulting files into the
 * final output. The fields set in Pdf2Others (m_sf, m_tempPath, m_pdf, m_stPages, m_pageSplitUnit,
 * m_maxPageRect) are read by every other method, so Pdf2Others must run first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using Aspose.Slides;
using Aspose.Words;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Pdf;
using Aspose.Pdf.Devices;
using Aspose.Pdf.Text;
using System.Xml;
using SaveFormat = Aspose.Pdf.SaveFormat;


namespace AsposeConverter
{
    /// <summary>
    /// Holds the state of one conversion; the methods communicate through its fields rather than
    /// parameters, so an instance is filled in by Pdf2Others and then used by the private helpers
    /// it calls.
    /// </summary>
    class PdfConverter
    {
        /// <summary>
        /// Source document opened in Pdf2Others. Pdf2Img may replace it with a reloaded subset for
        /// TIFF output, and the watermark helpers modify it in place.
        /// </summary>
        public Aspose.Pdf.Document m_pdf;
        /// <summary>
        /// Status and options for the current job; every progress report, log line and option
        /// lookup goes through it.
        /// </summary>
        public StatusFile m_sf;
        public string m_tempPath;          //rtf分割临时文件夹
        /// <summary>
        /// One-based page numbers selected for conversion; every page loop runs from 1 to
        /// Pages.Count and skips numbers not in this set, so pages are always processed in document
        /// order whatever order the selection was written in.
        /// </summary>
        public HashSet<int> m_stPages = new HashSet<int>();        //所有沫页面的集合
        /// <summary>
        /// Base batch size; Pdf2Others multiplies it by 4 for Office output (giving 40) or replaces
        /// it with the full page count when splitting is disabled.
        /// </summary>
        public int m_pageSplitUnit = 10; //合并文档时的块大小
        /// <summary>
        /// Rectangle of the widest selected page seen while batching. Only the width is compared,
        /// but the whole rectangle, height included, is taken. MergeFile uses it as a lower bound
        /// for the PowerPoint slide size.
        /// </summary>
        private Aspose.Pdf.Rectangle m_maxPageRect = new Aspose.Pdf.Rectangle(0.0, 0.0, 0.0, 0.0);

        //////////////////////////////////////////////////////////////////  
        //pdf转换为其它文档格式
        public void Pdf2Others(StatusFile sf)
        {
            // These fields must be assigned before anything else, because every helper reads them
            // instead of taking the StatusFile as an argument.
            m_sf = sf;
            m_tempPath = sf.m_strTempPath;
            //////////////////////////////////////////////////////////////////
            //----创建tifftemp文件夹
            System.IO.Directory.CreateDirectory(m_tempPath);
            // The temp folder is created for every operation, not only for the split path, since
            // Pdf2LongImg also renders into it.
            m_sf.WriteLogFile("Create TempPath Succeed!"); 

            //////////////////////////////////////////////////////////////////
            //1.打开PDF文件
            if (m_sf.m_strPassword.Length > 0) m_pdf = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);
            else m_pdf = new Aspose.Pdf.Document(sf.m_strInputFilePath);
            // The password overload is used only when a non-empty password was supplied; an
            // encrypted file opened without one fails in the constructor above and the exception
            // leaves this method.
            m_sf.WriteLogFile("Open Pdf Path Succeed!"); 

            //////////////////////////////////////////////////////////////////
            //2.获取需要转换的页面
            m_stPages = ConverterHelper.GetPagesNumberSet(sf.m_strPages, m_pdf.Pages.Count);
            // An empty set means the page expression matched nothing within 1..Pages.Count; the
            // job is stopped with a FormatException rather than producing an empty output.
            if (m_stPages.Count == 0) { m_sf.WriteLogFile("页码范围" + sf.m_strPages + "不合理"); throw new FormatException("页码范围" + sf.m_strPages + "不合理");}

            //////////////////////////////////////////////////////////////////
            //3.转换为其它格式
            switch (m_sf.m_option.Operation)
            {
                // The three Office targets share one path: they only adjust the batch size here
                // and fall out of the switch into the split-and-merge code below, unlike the other
                // cases, which all return.
                case ConvertOption.Types.Operation.PdfToWord:
                case ConvertOption.Types.Operation.PdfToExcel:
                case ConvertOption.Types.Operation.PdfToPpt:
                    m_sf.SetPercent(1, 1, 20, true);
                    // Office batches become 40 pages (10 × 4), so a 95-page selection is saved as
                    // batches of 40, 40 and 15.
                    m_pageSplitUnit *= 4;
                    break;
                case ConvertOption.Types.Operation.PdfToPic:
                    // An unsupported image format is not thrown; the error is recorded in
                    // m_strErrorInfo, logged and written to the status file, and the method
                    // returns normally.
                    if (ConverterHelper.IsSupportImgFormat(m_sf.m_strSubFormat))
                    {
                        if (m_sf.m_option.Pdf2Pic.LongImage)
                        {
                            // The long-image mode renders pages to temp files and stitches them
                            // into one tall picture, limited to MaxPage pages.
                            m_sf.SetPercent(1, 1, 1, true); Pdf2LongImg((int)m_sf.m_option.Pdf2Pic.MaxPage);
                        }
                        else { m_sf.SetPercent(1, 1, 20, true); Pdf2Img(); }
                        m_sf.WriteLogFile("Pdf2Img Succeed!");
                    }
                    else { m_sf.m_strErrorInfo = "Pdf2Img failed. format " + m_sf.m_strSubFormat + " is not support!"; m_sf.WriteLogFile("Pdf2Img failed. format " + m_sf.m_strSubFormat + " is not support!"); m_sf.WriteStatusFile(); }
                    // Image, text and HTML conversions are complete at this point, so they return
                    // rather than reaching the batching code.
                    return;
                case ConvertOption.Types.Operation.PdfToTxt:
                    m_sf.SetPercent(1, 1, 20, true); Pdf2Txt();
                    m_sf.WriteLogFile("Pdf2Txt Succeed!");
                    return;
                case ConvertOption.Types.Operation.PdfToHtml:
                    m_sf.SetPercent(1, 1, 20, true); Pdf2Html();
                    m_sf.WriteLogFile("Pdf2Html Succeed!");
                    return;
                default:
                    // Any operation not listed reaches here, so adding an operation to
                    // ConvertOption requires a case above.
                    throw new Exception("Pdf2Others中未实现的操作");
            }
            // With splitting turned off, the batch size becomes the whole document, so the loop
            // below produces a single temporary file and SavePartPdf2File takes its no-reopen
            // shortcut.
            if (m_sf.m_strEnableSplit == "0") m_pageSplitUnit = m_pdf.Pages.Count;

            List<int> pageidxset = new List<int>();
            int splitTempIdx = 0;
            // Number of progress steps for the batches; for 95 pages and a unit of 40 this is 95 /
            // 40 + 1 = 3.
            int totalStep = m_stPages.Count / m_pageSplitUnit + 1;
            List<string> splitfiles = new List<string>();
            // The extension, including its dot, is reused for every temporary file name, so the
            // batches carry the same extension as the final output.
            string filetype = Path.GetExtension(sf.m_strOutputFilePath).ToLower();
            //---Check windows XP System Fix porblem pdf to excel....
            OperatingSystem os = System.Environment.OSVersion;
            // Windows XP reports NT version 5.1; on that system Excel output skips batching and
            // merging entirely.
            if (os.Platform == System.PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 1) //---Check Windows XP
            {
                // The XP path copies the selected pages into one new document and saves it
                // directly with default ExcelSaveOptions, so SetOption's engine choice is not
                // applied there.
                if (filetype == ".xls" || filetype == ".xlsx")
                {
                    Aspose.Pdf.Document newpdf = new Aspose.Pdf.Document();
                    for (int i = 1; i <= m_pdf.Pages.Count; i++)
                    {
                        // Pages are copied in document order, and only those in the selected set
                        // are included.
                        if (m_stPages.Contains(i))
                        {
                            newpdf.Pages.Add(m_pdf.Pages[i]);
                        }
                    }
                    ExcelSaveOptions o = new ExcelSaveOptions();
                    newpdf.Save(m_sf.m_strOutputFilePath, o);
                    m_sf.SetPercent(1, 1, 100, true);
                    m_sf.WriteLogFile("Windows XP System pdf to excel convert Succeed!");
                    return;
                }
            }
            //--------------------------
            for (int i = 1; i <= m_pdf.Pages.Count; ++i)
            {
                if (m_stPages.Contains(i))
                {
                    // The page rectangle is read for every selected page so that m_maxPageRect
                    // ends up holding the widest page of the whole selection.
                    var rect = m_pdf.Pages[i].GetPageRect(false);
                    if (rect.Width > m_maxPageRect.Width)
                    {
                        m_maxPageRect = rect;
                    }
                    pageidxset.Add(i);
                    // A full batch is flushed as soon as it reaches the unit size.
                    // SavePartPdf2File may return several files for one batch when it falls back
                    // to per-page output, so AddRange is used rather than Add.
                    if (pageidxset.Count == m_pageSplitUnit)
                    {
                        // Temp files are named by batch index, for example 0.docx, 1.docx, which
                        // keeps the later merge in page order.
                        string tempfilename = GenTempFilePathName(m_tempPath, splitTempIdx, filetype);
                        int[] pages = pageidxset.ToArray();
                        splitfiles.AddRange(SavePartPdf2File(tempfilename, pages));
                        splitTempIdx += 1;
                        pageidxset.Clear();
                        m_sf.SetPercent(splitTempIdx, totalStep, 60, false);
                    }
                }
                // The final, partial batch is flushed on the last document page rather than the
                // last selected page, so selected pages near the end are never dropped.
                if (i == m_pdf.Pages.Count)
                {
                    if (pageidxset.Count > 0)
                    {
                        string tempfilename = GenTempFilePathName(m_tempPath, splitTempIdx, filetype);
                        int[] pages = pageidxset.ToArray();
                        splitfiles.AddRange(SavePartPdf2File(tempfilename, pages));
                    }
                }
            }
            // This reached-stage progress call is made even if some batches failed; failed batches
            // simply contribute no files to splitfiles.
            m_sf.SetPercent(1, 1, 60, true);
            m_sf.WriteLogFile("SavePartPdf2File Succeed!"); 
            //////////////////////////////////////////////////////////////////
            //合并分散Word文件
            if (MergeFile(splitfiles, sf.m_strOutputFilePath) == false) return;
            m_sf.SetPercent(1, 1, 20, true);
            m_sf.WriteLogFile("MergeFile Succeed!");
        }

        //Pdf转换为分离的图片文件
        private void Pdf2Img()
        {
            // The base output name is derived from the input file name; the output path is then
            // used as a folder that receives one image per page.
            string filename = ConverterHelper.CheckFileNameLength( m_sf.m_strOutputFilePath , Path.GetFileNameWithoutExtension(m_sf.m_strInputFilePath));
            // Normalises ".PNG" or "png" to "png", so the switch below can match plain lower-case
            // names.
            string extname = m_sf.m_strSubFormat.ToLower().Trim(new char[] { '.' });
            //----创建输出文件夹
            System.IO.Directory.CreateDirectory(m_sf.m_strOutputFilePath);

            // A null WaterMark option is treated as an empty string, so no watermark is drawn.
            string watermark = m_sf.m_option.WaterMark == null ? "" : m_sf.m_option.WaterMark.Content;
            if (watermark.Length > 0)
            {
                ConverterHelper.AddImgWaterMark(m_pdf,watermark);
            }
            int idx = 1;
            // Only the JPEG device uses the quality value; the other devices take just the
            // resolution.
            int imgquality = Convert.ToInt32(m_sf.m_option.ImageQuality);
            int resolution = m_sf.m_option.Pdf2Pic.Resolution;
            if (extname == "tiff" || extname == "tif")
            {
                // For TIFF output the selected pages are reloaded into one document and written as
                // a single multi-page file, so m_stPages is not used in this branch; the reloaded
                // document gets the watermark again.
                m_pdf = ConverterHelper.GetSelectedPagesDocument(m_sf.m_strInputFilePath, m_sf.m_strPassword, m_sf.m_strPages);
                // The reloaded document is a fresh object, so the watermark applied above is not
                // present on it and has to be added again.
                if (watermark.Length > 0)
                    ConverterHelper.AddImgWaterMark(m_pdf, watermark);
                TiffSettings tiffSetting = new TiffSettings() 
                {
                    Compression = Aspose.Pdf.Devices.CompressionType.LZW,
                    Depth = Aspose.Pdf.Devices.ColorDepth.Default,
                    Shape = Aspose.Pdf.Devices.ShapeType.Landscape,
                    SkipBlankPages = false
                };
                // A single TiffDevice call writes every page of the reloaded document into one
                // file named after the input.
                TiffDevice pageDevice = new TiffDevice(new Resolution(resolution), tiffSetting);
                pageDevice.Process(m_pdf, System.IO.Path.Combine(m_sf.m_strOutputFilePath, filename) + "." + extname);
                m_sf.SetPercent(1, 1, 80, true);
            }
            else //jpeg,png....
            {
                // Each selected page gets its own file, named <name>-<page>.<ext>; for example,
                // page 7 of report.pdf rendered as PNG becomes report-7.png.
                for (int i = 1; i <= m_pdf.Pages.Count; i++)
                {
                    if (m_stPages.Contains(i))
                    {
                        string targetFilepath = System.IO.Path.Combine(m_sf.m_strOutputFilePath, filename) + "-" + Convert.ToString(i) + "." + extname;
                        try
                        {
                            // FileMode.Create truncates any existing file with the same name, so
                            // re-running a job overwrites earlier output.
                            using (FileStream file = new FileStream(targetFilepath, FileMode.Create))
                            {
                                switch (extname)
                                {
                                    case "bmp":
                                        BmpDevice device_bmp = new BmpDevice(new Resolution(resolution));
                                        // Each device falls back to SimSun for fonts it cannot
                                        // resolve, so text whose font is missing is still rendered
                                        // with CJK glyphs.
                                        device_bmp.RenderingOptions.DefaultFontName = "SimSun";
                                        device_bmp.Process(m_pdf.Pages[i], file);
                                        break;
                                    case "emf":
                                        EmfDevice device_emf = new EmfDevice(new Resolution(resolution));
                                        device_emf.RenderingOptions.DefaultFontName = "SimSun";
                                        device_emf.Process(m_pdf.Pages[i], file);
                                        break;
                                    case "gif":
                                        GifDevice device_gif = new GifDevice(new Resolution(resolution));
                                        device_gif.RenderingOptions.DefaultFontName = "SimSun";
                                        device_gif.Process(m_pdf.Pages[i], file);
                                        break;
                                    case "jpg":
                                        JpegDevice device_jpg = new JpegDevice(new Resolution(resolution), imgquality);
                                        device_jpg.RenderingOptions.DefaultFontName = "SimSun";
                                        device_jpg.Process(m_pdf.Pages[i], file);
                                        break;
                                    case "png":
                                        PngDevice device_png = new PngDevice(new Resolution(resolution));
                                        device_png.RenderingOptions.DefaultFontName = "SimSun";
                                        device_png.Process(m_pdf.Pages[i], file);
                                        break;
                                    case "tif":
                                    case "tiff":
                                        var tiffset = new TiffSettings()
                                        {
                                            Compression = Aspose.Pdf.Devices.CompressionType.None,
                                            Depth = Aspose.Pdf.Devices.ColorDepth.Default,
                                            Shape = Aspose.Pdf.Devices.ShapeType.Portrait,
                                            SkipBlankPages = false
                                        };
                                        TiffDevice device_tiff = new TiffDevice(new Resolution(resolution),tiffset);
                                        device_tiff.RenderingOptions.DefaultFontName = "SimSun";
                                        // The TIFF device takes the whole document plus a page
                                        // range, here a single page i..i, instead of a Page
                                        // object.
                                        device_tiff.Process(m_pdf, i, i, file);
                                        break;
                                }
                                file.Close();
                            }
                        }
                        catch (Exception e) { m_sf.WriteLogFile(e.ToString()); }
                        // A page that throws is logged and skipped, but it still advances the
                        // progress counter, so one bad page does not stop the rest.
                        m_sf.SetPercent(idx, m_stPages.Count, 80, false);
                        idx += 1;
                    }
                }
            }
        }

        //Pdf转换为连续的jpg文件
        private void Pdf2LongImg(int maxPage)
        {
            // The stitched image is named after the input file and written into the output folder;
            // the individual pages go to the temp folder first.
            string filename = System.IO.Path.GetFileNameWithoutExtension(m_sf.m_strInputFilePath);
            string extname = m_sf.m_strSubFormat.ToLower().Trim(new char[] { '.' });

            //---创建输出文件夹
            System.IO.Directory.CreateDirectory(m_tempPath);
            System.IO.Directory.CreateDirectory(m_sf.m_strOutputFilePath);

            //---添加水印
            string watermark = m_sf.m_option.WaterMark == null ? "" : m_sf.m_option.WaterMark.Content;
            if (watermark.Length > 0)
            {
                ConverterHelper.AddImgWaterMark(m_pdf, watermark);
            }

            m_sf.SetPercent(1, 1, 4, true);

            int idx = 1;
            int imgquality = Convert.ToInt32(m_sf.m_option.ImageQuality);
            // A resolution of 0 means unset and is replaced with 300 dpi.
            int resolution = (m_sf.m_option.Pdf2Pic.Resolution == 0) ? 300 : m_sf.m_option.Pdf2Pic.Resolution;

            int startpage = 1;
            int endpage = m_pdf.Pages.Count;
            int pagecount = m_pdf.Pages.Count;
            var slt = m_sf.m_strPages.ToLower();
            // Any selection other than "all" runs from its first to its last page of the set
            // parsed in Pdf2Others; pages between them that it leaves out are not rendered.
            if (slt != "all")
            {
                startpage = m_stPages.Min();
                endpage = m_stPages.Max();
                // pagecount here is the span between the first and last selected page, not the
                // number of selected pages; for a selection of 3, 5 and 20 it is 18.
                pagecount = endpage - startpage + 1;
            }
            // Caps the span at maxPage pages counted from startpage; for example, pages 3–20 with
            // maxPage 10 gives endpage 12, so pages 13–20 are not rendered.
            if (pagecount > maxPage) endpage = startpage + maxPage - 1;
            //--------------------------------------
            for (int i = startpage; i <= endpage; i++)
            {
                if (!m_stPages.Contains(i)) continue;
                // Temp images are named by page number only, for example 5.png, and both the
                // measuring loop and the combining loop below rebuild the same name to find them.
                string targetFilepath = System.IO.Path.Combine(m_tempPath, Convert.ToString(i) + "." + extname);
                try
                {
                    using (FileStream file = new FileStream(targetFilepath, FileMode.Create))
                    {
                        switch (extname)
                        {
                            case "bmp":
                                BmpDevice device_bmp = new BmpDevice(new Resolution(resolution));
                                device_bmp.RenderingOptions.DefaultFontName = "SimSun";
                                device_bmp.Process(m_pdf.Pages[i], file);
                                break;
                            case "emf":
                                EmfDevice device_emf = new EmfDevice(new Resolution(resolution));
                                device_emf.RenderingOptions.DefaultFontName = "SimSun";
                                device_emf.Process(m_pdf.Pages[i], file);
                                break;
                            case "gif":
                                GifDevice device_gif = new GifDevice(new Resolution(resolution));
                                device_gif.RenderingOptions.DefaultFontName = "SimSun";
                                device_gif.Process(m_pdf.Pages[i], file);
                                break;
                            case "jpg":
                                JpegDevice device_jpg = new JpegDevice(new Resolution(resolution), imgquality);
                                device_jpg.RenderingOptions.DefaultFontName = "SimSun";
                                device_jpg.Process(m_pdf.Pages[i], file);
                                break;
                            case "png":
                                PngDevice device_png = new PngDevice(new Resolution(resolution));
                                device_png.RenderingOptions.DefaultFontName = "SimSun";
                                device_png.Process(m_pdf.Pages[i], file);
                                break;
                            case "tif":
                            case "tiff":
                                TiffDevice device_tiff = new TiffDevice(new Resolution(resolution));
                                device_tiff.RenderingOptions.DefaultFontName = "SimSun";
                                device_tiff.Process(m_pdf, i, i, file);
                                break;
                        }
                        file.Close();
                    }
                }
                catch (Exception e) { m_sf.WriteLogFile(e.ToString()); }
                // Progress is counted against maxPage rather than the number of pages actually
                // rendered.
                m_sf.SetPercent(idx, maxPage, 60, false);
                idx += 1;
            }
            m_sf.SetPercent(1, 1, 60, true);

            //----get all images infomation (size).
            int newimg_width = 0; int newimg_height = 0;
            // The first pass only measures: each image is scaled to fit a 600×1000 box without
            // being enlarged. The canvas width is the widest scaled image, and the height is the
            // sum of the scaled heights.
            for (int i = startpage; i <= endpage; i++)
            {
                string targetFilepath = System.IO.Path.Combine(m_tempPath, Convert.ToString(i) + "." + extname);
                // Pages that were skipped, failed to render or produced an empty file are left out
                // of both the size calculation and the drawing.
                if (System.IO.File.Exists(targetFilepath) && new System.IO.FileInfo(targetFilepath).Length > 0)
                {
                    System.Drawing.Image newimg = System.Drawing.Image.FromFile(targetFilepath);
                    double zoom_x = 1; double zoom_y = 1;
                    if (newimg.Height > 1000) zoom_y = 1000.0 / newimg.Height;
                    if (newimg.Width > 600) zoom_x = 600.0 / newimg.Width;
                    // The smaller factor keeps the aspect ratio; a 1240×1754 page gives zoom_x
                    // 0.484 and zoom_y 0.570, so it is drawn at 600×848.
                    double zoom = Math.Min(zoom_x, zoom_y);
                    newimg_width = Math.Max(newimg_width, (int)(newimg.Width * zoom));
                    newimg_height += (int)(newimg.Height * zoom);
                    newimg.Dispose();
                    m_sf.SetPercent(i - startpage + 1, maxPage, 20, false);
                    // Each image is disposed and a collection forced per page, which keeps large
                    // page bitmaps from piling up in memory during the loop.
                    GC.Collect();
                }
            }
            m_sf.SetPercent(1, 1, 20, true);

            //----combine
            Bitmap map = new Bitmap(newimg_width, newimg_height);
            Graphics g = Graphics.FromImage(map);
            // The canvas is filled white first, because images narrower than the canvas are
            // centred and would otherwise leave transparent margins.
            g.FillRectangle(Brushes.White, new System.Drawing.Rectangle(0, 0, newimg_width, newimg_height));
            int newimg_position = 0;
            // The second pass must apply exactly the same scaling as the first, since
            // newimg_position stacks each image directly below the previous one and the canvas
            // height was sized from the first pass's sums.
            for (int i = startpage; i <= endpage; i++)
            {
                string targetFilepath = System.IO.Path.Combine(m_tempPath, Convert.ToString(i) + "." + extname);
                if (System.IO.File.Exists(targetFilepath) && new System.IO.FileInfo(targetFilepath).Length > 0)
                {
                    System.Drawing.Image newimg = System.Drawing.Image.FromFile(targetFilepath);
                    Bitmap map1 = new Bitmap(newimg);
                    double zoom_x = 1; double zoom_y = 1;
                    if (newimg.Height > 1000) zoom_y = 1000.0 / newimg.Height;
                    if (newimg.Width > 600) zoom_x = 600.0 / newimg.Width;
                    double zoom = Math.Min(zoom_x, zoom_y);
                    int imagex = 0;
                    // Narrower images are centred horizontally; a 500-pixel-wide scaled page on a
                    // 600-pixel canvas is drawn at x = 50.
                    if ((int)(newimg.Width * zoom) < newimg_width) imagex = (int)((newimg_width - (int)(newimg.Width * zoom)) / 2.0);
                    g.DrawImage(map1, imagex, newimg_position, (int)(newimg.Width * zoom), (int)(newimg.Height * zoom));
                    newimg_position += (int)(newimg.Height * zoom);
                    newimg.Dispose();
                    map1.Dispose();
                    m_sf.SetPercent(i - startpage + 1, maxPage, 10, false);
                    GC.Collect();
                }

            }
            m_sf.SetPercent(1, 1, 10, true);

            //----save to file
            ImageFormat imgsavefmt;
            // GDI+ encodes the combined bitmap, so the format comes from the extension; anything
            // unrecognised is saved as JPEG while the file keeps its original extension.
            switch (extname)
            {
                case "bmp": imgsavefmt = ImageFormat.Bmp; break;
                case "emf": imgsavefmt = ImageFormat.Emf; break;
                case "gif": imgsavefmt = ImageFormat.Gif; break;
                case "jpg": imgsavefmt = ImageFormat.Jpeg; break;
                case "png": imgsavefmt = ImageFormat.Png; break;
                case "tif":
                case "tiff": imgsavefmt = ImageFormat.Tiff; break;
                default: imgsavefmt = ImageFormat.Jpeg; break;
            }
            string filepath = System.IO.Path.Combine(m_sf.m_strOutputFilePath, filename) + "." + extname;
            map.Save(filepath, imgsavefmt);
            m_sf.SetPercent(1, 1, 5, true);

            //-----dispose resource
            g.Dispose();
            map.Dispose();
        }

        //Pdf转换为txt文档
        private void Pdf2Txt()
        {
            // Text from each selected page is appended in page order with no separator added
            // between pages.
            int idx = 1;
            string txt = "";
            for (int i = 1; i <= m_pdf.Pages.Count; i++)
            {
                if (m_stPages.Contains(i))
                {
                    TextAbsorber  textAbsorber = new TextAbsorber();
                    // Pure formatting mode returns the text without trying to reproduce the page
                    // layout with spacing.
                    textAbsorber.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
                    //----Accept the absorber for the page
                    m_pdf.Pages[i].Accept(textAbsorber);
                    //----Get the extracted text
                    txt += textAbsorber.Text;
                    m_sf.SetPercent(idx, m_stPages.Count, 70, false);
                    idx += 1;
                }
            }
            m_sf.SetPercent(1, 1, 70, true);
            //-----------saveto txt----------------
            System.IO.StreamWriter newfile = new System.IO.StreamWriter(m_sf.m_strOutputFilePath);
            newfile.WriteLine(txt);
            newfile.Close();
            m_sf.SetPercent(1, 1, 10, true);
        }
        //Pdf转换为html文档
        private void ShowProgress(UnifiedSaveOptions.ProgressEventHandlerInfo eventInfo)
        {
            // Only overall-progress events are forwarded; other event types from the saver are
            // ignored. The value is treated as a percentage of 100.
            if (eventInfo.EventType == ProgressEventType.TotalProgress)
            {
                m_sf.SetPercent(eventInfo.Value, 100, 80, false);
            }
        }
        private void Pdf2Html()
        {
            Aspose.Pdf.Document temppdf;
            // When every page is selected the original document is saved as is; otherwise a new
            // document is built from only the selected pages, kept in document order.
            if (m_stPages.Count != m_pdf.Pages.Count)
            {
                temppdf = new Aspose.Pdf.Document();
                for (int i = 1; i <= m_pdf.Pages.Count; i++)
                {
                    if (m_stPages.Contains(i))
                    {
                        temppdf.Pages.Add(m_pdf.Pages[i]);
                    }
                }
            }
            else {temppdf = m_pdf;}
            //----set options
            Aspose.Pdf.HtmlSaveOptions option = new Aspose.Pdf.HtmlSaveOptions();
            // The handler lets the HTML save, which can take a long time, keep updating the status
            // file while it runs.
            option.CustomProgressHandler = new UnifiedSaveOptions.ConversionProgressEventHandler(ShowProgress);
            temppdf.Save(m_sf.m_strOutputFilePath, option);
            m_sf.SetPercent(1, 1, 80, true);
        }

        /// <summary>
        /// Maps the output file's extension to an Aspose.Pdf save format; matching is
        /// case-insensitive, and any extension not listed falls back to Doc.
        /// </summary>
        private SaveFormat GetTargetFileFormat(string targetFilePath) {
            var ext = Path.GetExtension(targetFilePath).ToLower().Trim(new char[] { '.' });
            SaveFormat savefmt = SaveFormat.Doc;
            switch (ext)
            {
                case "doc": savefmt = SaveFormat.Doc; break;
                case "docx": savefmt = SaveFormat.DocX; break;
                case "epub": savefmt = SaveFormat.Epub; break;
                case "html": savefmt = SaveFormat.Html; break;
                case "mobixml": savefmt = SaveFormat.MobiXml; break;
                case "pdf": savefmt = SaveFormat.Pdf; break;
                case "ppt":
                // Both ppt and pptx map to Pptx, so a .ppt target is still produced with the PPTX
                // saver.
                case "pptx": savefmt = SaveFormat.Pptx; break;
                case "svg": savefmt = SaveFormat.Svg; break;
                case "tex": savefmt = SaveFormat.TeX; break;
                case "xls":
                case "xlsx": savefmt = SaveFormat.Excel; break;
                case "xml": savefmt = SaveFormat.Xml; break;
                case "xps": savefmt = SaveFormat.Xps; break;
            }
            return savefmt;
        }
        /// <summary>
        /// The extension is expected with its leading dot, as returned by Path.GetExtension, so
        /// index 2 with ".xlsx" gives "2.xlsx" inside tempPath.
        /// </summary>
        private string GenTempFilePathName(string tempPath, int idx, string ext)
        {
            return System.IO.Path.Combine(tempPath, Convert.ToString(idx) + ext);
        }

        /// <summary>
        /// Fills in a save-options object according to the user's accuracy setting and the target
        /// format; the exact-type checks mean a subclass of these options would only receive the
        /// shared settings at the top.
        /// </summary>
        private void SetOption(UnifiedSaveOptions option)
        {
            var targs = GetTargetFileFormat(m_sf.m_strOutputFilePath);
            // OCR-sublayer-only extraction is set for every Office target regardless of the
            // accuracy mode.
            option.ExtractOcrSublayerOnly = true;
            if (m_sf.m_option.Pdf2Office.AccurateMode) { option.TryMergeAdjacentSameBackgroundImages = true; }
            if (option.GetType() == typeof(DocSaveOptions))
            {
                DocSaveOptions docOptions = (DocSaveOptions)option;
                // Only a ".doc" target gives the binary Doc format; every other extension that
                // reaches here produces DocX.
                docOptions.Format = (targs == SaveFormat.Doc) ? DocSaveOptions.DocFormat.Doc : DocSaveOptions.DocFormat.DocX;
                if (m_sf.m_option.Pdf2Office.AccurateMode)
                {
                    // Accurate mode uses textbox recognition to keep positions; otherwise flow
                    // recognition produces editable, reflowing paragraphs.
                    docOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                }
                else
                {
                    docOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                }
                docOptions.RecognizeBullets = true;
            }
            else if (option.GetType() == typeof(ExcelSaveOptions))
            {
                ExcelSaveOptions excelOptions = (ExcelSaveOptions)option;
                if (m_sf.m_option.Pdf2Office.AccurateMode)
                {
                    // Accurate mode selects the newer Excel conversion engine, and the default
                    // selects the legacy one.
                    excelOptions.ConversionEngine = ExcelSaveOptions.ConversionEngines.NewEngine;
                }
                else
                {
                    excelOptions.ConversionEngine = ExcelSaveOptions.ConversionEngines.LegacyEngine;
                }
            }
            else if (option.GetType() == typeof(PptxSaveOptions))
            {
                PptxSaveOptions pptxoptions = (PptxSaveOptions)option;
                if (m_sf.m_option.Pdf2Office.AccurateMode)
                {
                    // Accurate PowerPoint output renders slides as images, with images kept
                    // separate and text boxes optimised.
                    pptxoptions.SlidesAsImages = true;
                    pptxoptions.SeparateImages = true;
                    pptxoptions.OptimizeTextBoxes = true;
                }
            }
        }

        /// <summary>
        /// Converts one batch of pages to the target Office format and returns the files that hold
        /// it. Normally that is one file. If the batch fails, it instead returns one file per page
        /// that could be converted, which may be empty, so callers must accept any count.
        /// </summary>
        private List<string> SavePartPdf2File(string filepath, int[] pages)
        {
            List<string> ret = new List<string>();
            var savefmt = GetTargetFileFormat(m_sf.m_strOutputFilePath);
            try
            {
                var temppdf = new Aspose.Pdf.Document();
                foreach (int p in pages)
                {
                    temppdf.Pages.Add(m_pdf.Pages[p]);
                }
                //----保存为DOC/DOCX
                switch (savefmt)
                {
                    case SaveFormat.Doc:
                    case SaveFormat.DocX:
                        //--标准段落格式转换
                        var wordSaveOption = new DocSaveOptions();
                        SetOption(wordSaveOption);
                        temppdf.Save(filepath, wordSaveOption);
                        break;
                    case SaveFormat.Excel: //回车不分段Works Well
                        var excelSaveOption = new ExcelSaveOptions();
                        SetOption(excelSaveOption);
                        temppdf.Save(filepath, excelSaveOption);
                        break;
                    default:
                        //ppt, pptx
                        var pptoption = new PptxSaveOptions();
                        SetOption(pptoption);
                        temppdf.Save(filepath, pptoption);
                        break;

                }
                // This shortcut depends on the whole document fitting in one batch. It compares
                // the document's page count, not the number of selected pages, and in that case
                // returns the file without reopening it as long as the file is non-empty.
                if (m_pdf.Pages.Count <= m_pageSplitUnit) //如果没有分段转换，加载已转换的文档
                {
                    try
                    {
                        if (new System.IO.FileInfo(filepath).Length > 0)
                        {
                            ret.Add(filepath);
                            return ret;
                        }
                    }
                    catch (Exception e1) { Program.sf.WriteLogFile(e1.Message); }

                }
                // Reopening the saved file with Words, Cells or Slides serves as a check: if the
                // converter produced a file those libraries cannot load, the exception moves on to
                // the per-page fallback below.
                switch (savefmt)
                {
                    case SaveFormat.Doc:
                    case SaveFormat.DocX:
                        Aspose.Words.Document temp = new Aspose.Words.Document(filepath);
                        break;
                    case SaveFormat.Excel:
                        Workbook xlstemp = new Workbook(filepath);
                        break;
                    case SaveFormat.Pptx:
                        Presentation ppttemp = new Presentation(filepath);
                        break;
                }
                ret.Add(filepath);
                return ret;
            }
            catch (Exception e)
            {
                m_sf.WriteLogFile(e.ToString());
                // Any partial result is discarded, and the batch is retried page by page so that
                // one bad page does not lose the whole batch.
                ret.Clear();
                // 如果转换出错，则转化为带有图片的 ppt 文档
                if (savefmt == SaveFormat.Pptx)
                {
                    // The failed batch file is deleted so it cannot be picked up later. Each page
                    // is then saved as <batch>-<page>.pptx, for example 0-7.pptx.
                    File.Delete(filepath);
                    foreach (int p in pages) //----按页转换，生成分散的ppt档案
                    {
                        string filepath_temp = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filepath),System.IO.Path.GetFileNameWithoutExtension(filepath)+"-"+Convert.ToString(p)+System.IO.Path.GetExtension(filepath));
                        bool convertedsucceed = false;
                        try
                        {
                            Aspose.Pdf.Document pdftemp = new Aspose.Pdf.Document();
                            pdftemp.Pages.Add(m_pdf.Pages[p]);
                            PptxSaveOptions pptoption = new PptxSaveOptions();
                            SetOption(pptoption);
                            pdftemp.Save(filepath_temp, pptoption);
                            //---test pptx file
                            Presentation ppttemp = new Presentation(filepath_temp);
                            convertedsucceed = true;
                            ret.Add(filepath_temp);
                        }
                        catch { }
                        if (convertedsucceed == false) //----如果仍然无法保存为ppt文档，则分成jpg分别保存
                        {
                            try
                            {
                                File.Delete(filepath_temp);
                                // The image name is appended to the full batch path, for example
                                // 0.pptx-7.jpg; MergeFile recognises these files by their .jpg
                                // extension and places them as full-slide pictures.
                                string filepath_temp2 = filepath + "-" +  Convert.ToString(p) + ".jpg";
                                using (FileStream file = new FileStream(filepath_temp2, FileMode.Create))
                                {
                                    // The fallback image is always rendered at a fixed 300 dpi,
                                    // ignoring the user's resolution setting.
                                    JpegDevice jpegdevice = new JpegDevice(new Resolution(300));
                                    jpegdevice.Process(m_pdf.Pages[p], file);
                                }
                                ret.Add(filepath_temp2);
                            }
                            catch (Exception e1) { m_sf.WriteLogFile("Page:" + Convert.ToString(p) + e1.ToString()); }
                        }
                    }
                    return ret;
                }
                //---处理word,excel中出现“因Windows 下GDI+中存在问题”的错误-----
                foreach (int p in pages)
                {
                    try
                    {
                        Aspose.Pdf.Document pdftemp = new Aspose.Pdf.Document();
                        pdftemp.Pages.Add(m_pdf.Pages[p]);
                        string filepath_temp = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filepath), System.IO.Path.GetFileNameWithoutExtension(filepath) + "-" + Convert.ToString(p) + System.IO.Path.GetExtension(filepath));
                        if(savefmt == SaveFormat.Doc || savefmt == SaveFormat.DocX)
                        {
                            DocSaveOptions docSaveOptions = new DocSaveOptions();
                            SetOption(docSaveOptions);
                            pdftemp.Save(filepath_temp, docSaveOptions);
                        }
                        else 
                        { 
                            ExcelSaveOptions excelSaveOptions = new ExcelSaveOptions();
                            SetOption(excelSaveOptions);
                            pdftemp.Save(filepath_temp, excelSaveOptions); 
                        }
                        ret.Add(filepath_temp);
                    }
                    catch (Exception e1) { m_sf.WriteLogFile("Page:" + Convert.ToString(p) + e1.ToString()); }
                }
                return ret;
            }
        }

        //去除word的分页符
        private void RemovePageBreaks(Aspose.Words.Document doc)
        {
            // Clears the page-break-before flag on every paragraph in the document, including
            // nested ones, and deletes page-break characters from each run's text while keeping
            // the rest of the run.
            foreach (Aspose.Words.Paragraph para in doc.GetChildNodes(Aspose.Words.NodeType.Paragraph, true))
            {
                //----Remove Page Break Before
                if (para.ParagraphFormat.PageBreakBefore) { para.ParagraphFormat.PageBreakBefore = false; }
                //----Remove all PageBreak blocks and Condense the Paragraph
                foreach (Aspose.Words.Run r in para.Runs)
                {
                    if (r.Text.Contains((ControlChar.PageBreak)))
                    {
                        r.Text = r.Text.Replace(ControlChar.PageBreak, string.Empty);
                    }
                }
            }
        }
        //去除word的section break ， 保持格式不变
        private void RemoveSectionBreaks(Aspose.Words.Document doc)
        {
            // Working backwards from the second-to-last section, each section is prepended to the
            // last one and then removed; with sections A, B and C this gives B+C, then A+B+C, so
            // the original order survives in one remaining section.
            for (int i = doc.Sections.Count - 2; i >= 0; i--)
            {
                doc.LastSection.PrependContent(doc.Sections[i]);
                doc.Sections[i].Remove();
            }
        }

        //合并分散Word文件
        private bool MergeFile(List<string> splits, string targetFilePath)
        {
            // Joins the per-batch files into targetFilePath. It returns false only when an
            // exception escapes, such as an empty list failing at splits[0]; a single part that
            // cannot be loaded is logged and skipped, and the result is still true.
            m_sf.WriteLogFile("Merge Files to one");
            try
            {
                // The target folder is created first, because the Word, Cells and Slides savers
                // need it to exist.
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetFilePath))); //---创建目标目录
                var targs = GetTargetFileFormat(targetFilePath);
                // A single Excel part with separate sheets needs no merging, so it is copied over
                // the target, overwriting it.
                if (splits.Count == 1 && targs == SaveFormat.Excel && m_sf.m_option.Pdf2Office.MergeExcelSheets == false)
                {
                    System.IO.File.Copy(splits[0], targetFilePath, true);
                    return true;
                }
                int idxcount = 0;
                switch (targs)
                {
                    case SaveFormat.Doc:
                    case SaveFormat.DocX:
                        Aspose.Words.Document doc = new Aspose.Words.Document(splits[0]);
                        // Removing the first entry changes the caller's list, and splits.Count
                        // below then counts only the appended parts.
                        splits.RemoveAt(0);
                        foreach (string f in splits)
                        {
                            try
                            {
                                Aspose.Words.Document tempdoc = new Aspose.Words.Document(f);
                                // KeepSourceFormatting carries each part's own styles into the
                                // combined document, so styles with the same name in different
                                // parts do not take over one another.
                                doc.AppendDocument(tempdoc, ImportFormatMode.KeepSourceFormatting);
                                idxcount += 1;
                                m_sf.SetPercent(idxcount, splits.Count, 20, false);
                            }
                            catch (Exception e) { m_sf.WriteLogFile(e.ToString()); }
                        }
                        var docSaveOptions = Aspose.Words.Saving.SaveOptions.CreateSaveOptions(targs == SaveFormat.DocX ? Aspose.Words.SaveFormat.Docx : Aspose.Words.SaveFormat.Doc);
                        doc.Save(targetFilePath, docSaveOptions);
                        break;
                    case SaveFormat.Excel:
                        // A new workbook starts with one default sheet. In separate-sheet mode it
                        // is removed so the output holds only copied sheets; in merge mode it is
                        // renamed "1" and receives every part's data.
                        Workbook workbook = new Workbook();
                        if (m_sf.m_option.Pdf2Office.MergeExcelSheets == false)
                        {
                            workbook.Worksheets.RemoveAt(0);
                        }
                        else
                        {
                            workbook.Worksheets[0].Name = "1";
                        }
                        int sheetidx = 1;
                        int pos = 0;
                        foreach (string f in splits)
                        {
                            try
                            {
                                foreach (Worksheet s in new Workbook(f).Worksheets)
                                {
                                    if (m_sf.m_option.Pdf2Office.MergeExcelSheets == false)
                                    {
                                        // In separate-sheet mode every source sheet becomes a new
                                        // sheet named by a running counter (1, 2, 3 …) across all
                                        // parts, so names never repeat.
                                        workbook.Worksheets.Add(Convert.ToString(sheetidx)).Copy(s);
                                    }
                                    else
                                    {
                                        Worksheet showsheet = workbook.Worksheets[0];
                                        Aspose.Cells.Range rsc = s.Cells.MaxDisplayRange;
                                        // Parts are stacked vertically: pos accumulates the row
                                        // counts already copied. A 30-row first part lands at row
                                        // 0, and a 25-row second part whose range starts at row 0
                                        // lands at row 30, leaving pos at 55.
                                        Aspose.Cells.Range rst2 = showsheet.Cells.CreateRange(rsc.FirstRow + pos, rsc.FirstColumn, rsc.RowCount, rsc.ColumnCount);
                                        rst2.Copy(rsc);
                                        pos = rsc.RowCount + pos;
                                    }
                                    sheetidx += 1;
                                }
                                idxcount += 1;
                                m_sf.SetPercent(idxcount, splits.Count, 20, false);
                            }
                            catch (Exception e) { m_sf.WriteLogFile(e.ToString()); }
                        }
                        workbook.Save(targetFilePath);
                        break;
                    case SaveFormat.Pptx:
                        // A new presentation starts with one empty slide; this is removed at the
                        // end once any real slide has been added, and kept when nothing was added
                        // so the file is never saved with no slides.
                        Presentation outpres = new Presentation();
                        bool firstpage = false;
                        foreach (string f in splits)
                        {
                            try
                            {
                                // The per-page fallback images from SavePartPdf2File become
                                // pictures stretched over a whole new slide at the current slide
                                // size.
                                if (Path.GetExtension(f) == ".jpg")
                                {
                                    System.Drawing.Image jpeg = new Bitmap(f);
                                    var img = outpres.Images.AddImage(jpeg);
                                    outpres.Slides.AddEmptySlide(outpres.LayoutSlides[0]).Shapes.AddPictureFrame(Aspose.Slides.ShapeType.Rectangle, 0f, 0f, outpres.SlideSize.Size.Width, outpres.SlideSize.Size.Height, img);
                                }
                                else
                                {
                                    Presentation temppres = new Presentation(f);
                                    // The slide size is set once, from the first presentation
                                    // part, and raised to at least the widest selected PDF page so
                                    // that no page is cropped. Image slides added before this
                                    // point keep the default size.
                                    if (firstpage == false)
                                    {
                                        float s_width = temppres.SlideSize.Size.Width;
                                        float s_height = temppres.SlideSize.Size.Height;
                                        if (s_width < m_maxPageRect.Width) s_width = (float)m_maxPageRect.Width;
                                        if (s_height < m_maxPageRect.Height) s_height = (float)m_maxPageRect.Height;
                                        outpres.SlideSize.SetSize(s_width, s_height ,Aspose.Slides.SlideSizeScaleType.Maximize);
                                        firstpage = true;
                                    }
                                    foreach (ISlide s in temppres.Slides)
                                    {
                                        // AddClone copies each slide and its layout into the
                                        // output, so the source presentation can be disposed right
                                        // after.
                                        outpres.Slides.AddClone(s);
                                    }
                                    temppres.Dispose();
                                }
                                idxcount += 1;
                                m_sf.SetPercent(idxcount, splits.Count, 20, false);
                            }
                            catch (Exception e) { m_sf.WriteLogFile(e.ToString()); }
                        }
                        // This removes the initial blank slide; it assumes at least one real slide
                        // was added after it.
                        if (outpres.Slides.Count > 1) outpres.Slides.RemoveAt(0);
                        outpres.Save(targetFilePath, Aspose.Slides.Export.SaveFormat.Pptx);
                        break;
                }
                return true;
            }
            catch (Exception e)
            {
                // Any error in creating the target, in the first Word load or in the final save
                // ends here, and the caller then skips the last progress step.
                m_sf.WriteLogFile(e.ToString());
                return false;
            }
        }
    }
}

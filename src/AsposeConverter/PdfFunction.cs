/*
 * Performs PDF jobs described by a StatusFile: splitting, page extraction, building a PDF from
 * images, merging PDFs, extracting embedded images, stamping text or image watermarks, and adding
 * or removing encryption. Every public method reads its input paths, passwords, page selections
 * and options from the StatusFile it receives and reports progress through sf.SetPercent as it
 * goes. All of them except PdfDecrpt catch any exception, write its full text to the log and to
 * sf.m_strErrorInfo, and write the status file instead of rethrowing. AppendImage is the only
 * helper, used by MergePic to lay out one page per picture or TIFF frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Pdf;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Pdf.Text;

namespace AsposeConverter
{
    /// <summary>
    /// Holds no fields. Every method works only on the StatusFile passed in and on local documents,
    /// so calls do not depend on one another.
    /// </summary>
    class PdfFunction
    {
        /// <summary>
        /// Splits one PDF into several files named &lt;input name&gt;_&lt;n&gt;.pdf inside the
        /// output directory, where n counts from 1. Only pages in the m_strPages selection are
        /// used. The split mode sets how selected pages are grouped: fixed-size chunks, cut points,
        /// or explicit page ranges.
        /// </summary>
        public void PdfSplit(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = null;
                // m_strPassword must not be null because its Length is read. An empty string opens
                // the file without a password.
                if (sf.m_strPassword.Length > 0)
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);
                else
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);

                string strWaterMarkPath = sf.m_option.WaterMark.Content;
                // The image watermark is applied to the source document before splitting, so every
                // output part carries it. WaterMark and its Content must be non-null here.
                if (strWaterMarkPath.Length > 0)
                    ConverterHelper.AddImgWaterMark(doc, strWaterMarkPath);

                // Page numbers are 1-based, matching doc.Pages. Every split mode skips pages that
                // are missing from this set.
                HashSet<int> numberSet = ConverterHelper.GetPagesNumberSet(sf.m_strPages, doc.Pages.Count);

                sf.SetPercent(1, 1, 20);

                // Here the output path is a directory, not a file. It is created when missing so
                // the saves below do not fail.
                if (!Directory.Exists(sf.m_strOutputFilePath))
                {
                    Directory.CreateDirectory(sf.m_strOutputFilePath);
                }

                // 获取输入文件名
                string filename = Path.GetFileNameWithoutExtension(sf.m_strInputFilePath);
                // 获取输出路径下面最大的文件长度
                string strFileName = ConverterHelper.CheckFileNameLength(sf.m_strOutputFilePath, filename);

                // Chunk mode counts only selected pages. For example, 7 selected pages with
                // PerPages 3 give _1 (pages 1–3), _2 (pages 4–6) and a leftover _3 (page 7).
                if (SplitType.SplitByPageCount == sf.m_option.Split.SplitType)
                {
                    // 按页面数目拆分
                    uint nPerPage = sf.m_option.Split.PerPages;
                    // Number of pages in the chunk that is still open. It is reset to 0 each time
                    // a chunk is written.
                    int nCurPage = 0;  // 当前已分页数
                    int nTotSplitNum = 0;  // totoal of splited document

                    Document outDoc = new Aspose.Pdf.Document();
                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    {
                        if (!numberSet.Contains(i))
                            continue;
                        outDoc.Pages.Add(doc.Pages[i]);
                        ++nCurPage;
                        // nCurPage is at least 1 after the increment, so with PerPages 0 this
                        // never matches. In that case every selected page falls into the leftover
                        // file _1.
                        if (nCurPage == nPerPage)
                        {
                            nCurPage = 0;
                            ++nTotSplitNum;

                            string strTmpPath = Path.Combine(sf.m_strOutputFilePath, strFileName) + "_" + nTotSplitNum + ".pdf";
                            outDoc.Save(strTmpPath);
                            // The written chunk is disposed and replaced by a fresh document, so
                            // the next file holds only its own pages.
                            outDoc.Dispose();
                            outDoc = new Document();
                            sf.SetPercent(i, doc.Pages.Count, 60, false);
                        }
                    }
                    // The leftover takes the next number. When the selected pages divide evenly,
                    // outDoc is empty and no extra file is written.
                    if (outDoc.Pages.Count > 0)
                    {
                        string strTmpPath = Path.Combine(sf.m_strOutputFilePath, strFileName) + "_" + (nTotSplitNum + 1) + ".pdf";
                        outDoc.Save(strTmpPath);
                    }

                    sf.SetPercent(1, 1, 60);
                    outDoc.Dispose();
                }

                else if (SplitType.SplitByPos == sf.m_option.Split.SplitType)
                {
                    // 根据指定的位置拆分
                    List<int> vt = ConverterHelper.GetPageIntervals(sf.m_option.Split.Pages);
                    // An empty cut list throws. The catch at the end of the method turns this into
                    // the status error text.
                    if (vt.Count == 0)
                    {
                        throw new Exception("请指定分页单位！");
                    }

                    int nCurSeq = 0;
                    int nCurIntervalStart = 0;
                    // Interval ends are page numbers: pages in (start, end] go to the current
                    // file. After the listed ends are used up, the rest of the document forms the
                    // last interval. Ends that the next chosen page lies beyond are passed over,
                    // and an interval with no chosen page writes no file.
                    int nCurIntervalEnd = vt[nCurSeq];
                    int nSplitCount = 0;

                    Document outDoc = new Aspose.Pdf.Document();
                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    {
                        if (!numberSet.Contains(i))
                            continue;
                        // A selected page inside the open interval joins the current file. Traced
                        // with ends [2,5] on 8 selected pages, the files are 1–2 as _1, 3–5 as _2,
                        // and 6–8 as _3.
                        if (i > nCurIntervalStart && i <= nCurIntervalEnd)
                        {
                            outDoc.Pages.Add(doc.Pages[i]);
                        }
                        else if (i > nCurIntervalEnd)
                        {
                            // The guard keeps a file from being written for an interval whose
                            // pages were all unselected. This keeps the output numbering without
                            // gaps.
                            if (outDoc.Pages.Count > 0)
                            {
                                ++nSplitCount;
                                string strTmpPath = Path.Combine(sf.m_strOutputFilePath, strFileName) + "_" + nSplitCount + ".pdf";
                                outDoc.Save(strTmpPath);
                            }
                            outDoc.Dispose();
                            outDoc = new Document();
                            // The page that crossed the end starts the new file, so it is not lost
                            // while the interval boundaries advance.
                            outDoc.Pages.Add(doc.Pages[i]);

                            ++nCurSeq;
                            // Ends that lie below page i are skipped, and an end equal to i is
                            // kept so that i falls inside it. For example, with ends [2,3,9] and
                            // only pages 1 and 6 selected, page 6 skips 3 and lands in the
                            // interval (2,9].
                            while (nCurSeq < vt.Count && vt[nCurSeq] < i)
                                ++nCurSeq;
                            if (nCurSeq < vt.Count)
                            {
                                nCurIntervalStart = nCurIntervalEnd;
                                nCurIntervalEnd = vt[nCurSeq];
                            }
                            else
                            {
                                nCurIntervalStart = nCurIntervalEnd;
                                nCurIntervalEnd = doc.Pages.Count;
                            }
                            sf.SetPercent(i, doc.Pages.Count, 60, false);
                        }
                    }
                    // The final open interval is written with the next number after the files
                    // already saved.
                    if (outDoc.Pages.Count > 0)
                    {
                        string strTmpPath = Path.Combine(sf.m_strOutputFilePath, strFileName) + "_" + (nSplitCount + 1) + ".pdf";
                        outDoc.Save(strTmpPath);
                        outDoc.Dispose();
                    }
                    sf.SetPercent(1, 1, 60);
                }
                else if (SplitType.SplitByRange == sf.m_option.Split.SplitType)
                {
                    // 根据指定的页面范围来拆分
                    List<HashSet<int>> vt = ConverterHelper.GetPageRanges(sf.m_option.Split.Pages);
                    // As in cut mode, an empty range list is raised as an error for the status
                    // file.
                    if (vt.Count == 0)
                    {
                        throw new Exception("请指定分页单位！");
                    }

                    int nSplitCount = 0;
                    int nCur = 0;

                    // Each HashSet produces at most one file. Pages are added in document order
                    // whatever order the range lists them in. A page found in several ranges is
                    // copied into each matching file.
                    foreach (HashSet<int> strPageRanges in vt)
                    {
                        Document outDoc = new Aspose.Pdf.Document();
                        for (int i = 1; i <= doc.Pages.Count; ++i)
                        {
                            // A page must be both selected and inside the range. A range that
                            // matches nothing writes no file and does not use up a number.
                            if (numberSet.Contains(i) && strPageRanges.Contains(i))
                                outDoc.Pages.Add(doc.Pages[i]);
                        }
                        ++nCur;
                        if (outDoc.Pages.Count > 0)
                        {
                            ++nSplitCount;
                            string strTmpPath = Path.Combine(sf.m_strOutputFilePath, strFileName) + "_" + nSplitCount + ".pdf";
                            outDoc.Save(strTmpPath);
                            outDoc.Dispose();
                            // Progress moves only when a file is written, so ranges that match no
                            // pages do not advance it.
                            sf.SetPercent(nCur, vt.Count, 60, false);
                        }
                    }
                    sf.SetPercent(1, 1, 60);
                }
                else
                {
                    // Any split type other than the three above ends here and is reported through
                    // the catch block.
                    throw new ArgumentOutOfRangeException("未支持的分页类型");
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so a caller sees failure only through the log,
                // m_strErrorInfo and the status file.
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Writes the selected pages of one PDF to a single output file. The result is an unchanged
        /// copy when the selection covers as many pages as the document has.
        /// </summary>
        public void PdfExtract(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = null;
                if (sf.m_strPassword.Length > 0)
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);   //获取PDF文档
                else
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);

                HashSet<int> numberSet = ConverterHelper.GetPagesNumberSet(sf.m_strPages, doc.Pages.Count);
                // Only the counts are compared. When they are equal, the source document is saved
                // as it is instead of being rebuilt page by page.
                if (numberSet.Count != doc.Pages.Count)
                {
                    Document outDoc = new Aspose.Pdf.Document();
                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    {
                        if (numberSet.Contains(i))
                            outDoc.Pages.Add(doc.Pages[i]);
                    }
                    // From here on the source document is replaced by the new one, so only the
                    // selected pages reach the save.
                    doc = outDoc;
                }

                sf.SetPercent(1, 1, 20);

                // In this method the output path names a file. The split method treats it as a
                // directory.
                doc.Save(sf.m_strOutputFilePath);

                sf.SetPercent(1, 1, 60);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Adds one page to doc and draws img on it. The method first applies the picture's
        /// orientation tag, then sizes the page, then scales the picture to fit inside the margins
        /// and centres it along its spare axis. A pageSize of 0×0 makes the page follow the
        /// picture's size. Any other pageSize fixes the page size, and pageDirection 0 swaps width
        /// and height.
        /// </summary>
        private void AppendImage(ref Aspose.Pdf.Document doc, ref System.Drawing.Image img, Aspose.Pdf.PageSize pageSize, int pageDirection, BorderType borderType)
        {
            Aspose.Pdf.Page page = doc.Pages.Add();
            double dLleftX = 0, dLleftY = 0, dURX, dURY;

            // 0x0112 is the EXIF Orientation tag. Values 2–8 are turned into the matching flip or
            // rotation. Value 1, unknown values, or a missing tag leave the picture as it is.
            foreach (PropertyItem property in img.PropertyItems)
            {
                if (property.Id == 0x0112)
                {
                    Byte byteValue = 0;
                    // Only the first byte of the tag value is read. A zero-length value counts as
                    // 0, which matches no case.
                    if (property.Len > 0)
                        byteValue = property.Value[0];
                    switch (byteValue)
                    {
                        case 2:
                            // RotateFlip changes img itself, so the caller's image is turned as
                            // well.
                            img.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX); break;
                        case 3:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone); break;
                        case 4:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX); break;
                        case 5:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX); break;
                        case 6:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone); break;
                        case 7:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX); break;
                        case 8:
                            img.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone); break;
                    }
                }
            }

            // The picture, now oriented, is encoded as PNG into this stream. The stream is handed
            // to the page resources below and closed only after the drawing operators are added.
            MemoryStream stream = new MemoryStream();
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

            double dMarginLeft;
            double dMarginTop;
            double dPageWidth;
            double dPageHeight;
            // With no page size given, the page is built around the picture. Direction 0 uses
            // margins 70/20 and swaps the picture's sides; any other direction uses margins 50/80
            // and keeps them.
            if (pageSize.Height == 0 || pageSize.Width == 0)
            {
                if (pageDirection == 0)
                {
                    dMarginLeft = 70;
                    dMarginTop = 20;
                    dPageWidth = img.Height;
                    dPageHeight = img.Width;
                }
                else
                {
                    dMarginLeft = 50;
                    dMarginTop = 80;
                    dPageWidth = img.Width;
                    dPageHeight = img.Height;
                }
                // BorderType scales the margins: None sets both to 0, Small halves them, and Big
                // keeps the full values.
                switch (borderType)
                {
                    case BorderType.None:
                        dMarginLeft = 0;
                        dMarginTop = 0;
                        break;
                    case BorderType.Small:
                        dMarginLeft = dMarginLeft / 2;
                        dMarginTop = dMarginTop / 2;
                        break;
                    case BorderType.Big:
                        break;
                }
                // Only one margin per side is added to the page size, while the fit below
                // subtracts two. For example, an 800×600 picture with direction 1 and Small
                // borders gets margins 25/40 and an 825×640 page.
                dPageWidth = dMarginLeft + dPageWidth;
                dPageHeight = dMarginTop + dPageHeight;
            }
            else
            {
                // With a fixed paper size, the margins follow the same direction and border rules,
                // but the page is not enlarged. Direction 0 swaps the paper's sides to lay it
                // sideways.
                if (pageDirection == 0)
                {
                    dMarginLeft = 70;
                    dMarginTop = 20;
                    dPageWidth = pageSize.Height;
                    dPageHeight = pageSize.Width;
                }
                else
                {
                    dMarginLeft = 50;
                    dMarginTop = 80;
                    dPageWidth = pageSize.Width;
                    dPageHeight = pageSize.Height;
                }
                switch (borderType)
                {
                    case BorderType.None:
                        dMarginLeft = 0;
                        dMarginTop = 0;
                        break;
                    case BorderType.Small:
                        dMarginLeft = dMarginLeft / 2;
                        dMarginTop = dMarginTop / 2;
                        break;
                    case BorderType.Big:
                        break;
                }
            }
            page.SetPageSize(dPageWidth, dPageHeight);

            // 按照原图片比例，适当压缩了一下
            double ratio_w = img.Width / (dPageWidth - dMarginLeft * 2);
            // Each ratio compares the picture with the space left after both margins. The value
            // can be below 1, in which case small pictures are enlarged.
            double ratio_h = img.Height / (dPageHeight - dMarginTop * 2);
            // The larger ratio is the side that limits the fit, so dividing by it keeps the
            // picture inside both dimensions. Continuing the 825×640 example: 800/775≈1.03 and
            // 600/560≈1.07, so the ratio is 1.07 and the picture becomes about 747×560.
            double ratio = ratio_w > ratio_h ? ratio_w : ratio_h;
            double new_w = img.Width / ratio;
            double new_h = img.Height / ratio;
            // The limiting side spans the margins while the other side is centred. In the example,
            // height limits, so the rectangle is about (39.2, 40) to (785.8, 600).
            if (ratio_w > ratio_h)
            {
                dLleftX = dMarginLeft;
                dLleftY = (dPageHeight - new_h) / 2;
                dURX = dPageWidth - dMarginLeft;
                dURY = dPageHeight - (dPageHeight - new_h) / 2;
            }
            else
            {
                dLleftX = (dPageWidth - new_w) / 2;
                dLleftY = dMarginTop;
                dURX = dPageWidth - (dPageWidth - new_w) / 2;
                dURY = dPageHeight - dMarginTop;
            }

            page.Resources.Images.Add(stream);
            // GSave and the later GRestore bracket the matrix change, so it does not affect
            // content drawn afterwards on the page.
            page.Contents.Add(new Aspose.Pdf.Operators.GSave());

            Aspose.Pdf.Rectangle rectangle = new Aspose.Pdf.Rectangle(dLleftX, dLleftY, dURX, dURY);
            // A PDF image occupies a unit square. This matrix scales it by the rectangle's width
            // and height and moves it to the lower-left corner.
            Matrix matrix = new Matrix(new[] { rectangle.URX - rectangle.LLX, 0, 0,
                                               rectangle.URY - rectangle.LLY, rectangle.LLX, rectangle.LLY });
            page.Contents.Add(new Aspose.Pdf.Operators.ConcatenateMatrix(matrix));

            // The resource collection is 1-based, so index Count is the image just added from the
            // stream.
            Aspose.Pdf.XImage ximage = page.Resources.Images[page.Resources.Images.Count];
            page.Contents.Add(new Aspose.Pdf.Operators.Do(ximage.Name));
            page.Contents.Add(new Aspose.Pdf.Operators.GRestore());
            stream.Close();
        }

        /// <summary>
        /// Builds a single PDF from the main input picture and every extra picture path. Each
        /// picture, or each frame of a .tif/.tiff file, becomes one page through AppendImage. An
        /// optional image watermark is then applied, and the document goes through PdfCompress,
        /// which is given the output path.
        /// </summary>
        public void MergePic(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();

                List<string> lstStrInputFilePath = sf.m_vtInputPaths;
                // The lists are not copied, so the main path is inserted into sf.m_vtInputPaths
                // itself. It leads the list and is processed first.
                lstStrInputFilePath.Insert(0, sf.m_strInputFilePath);

                bool bFitPage = sf.m_option.Pic2Pdf.FitPage;
                // The direction is forced to an int. AppendImage treats 0 as the side-swapped
                // layout and every other value as upright.
                int pageDirection = Convert.ToInt32(sf.m_option.Pic2Pdf.PageDirection);
                Aspose.Pdf.PageSize pageSize = new Aspose.Pdf.PageSize(0, 0);
                string strPageSize = sf.m_option.Pic2Pdf.FitSize;
                BorderType borderType = sf.m_option.Pic2Pdf.BorderType;
                // With FitPage set, FitSize names a paper size. An unknown name falls back to A4.
                // An empty name leaves both sides at 0, so AppendImage sizes pages from the
                // pictures.
                if (bFitPage)
                {
                    Dictionary<string, double> dicHeight = new Dictionary<string, double>();
                    Dictionary<string, double> dicWidth = new Dictionary<string, double>();
                    dicHeight.Add("A0", Aspose.Pdf.PageSize.A0.Height);
                    dicHeight.Add("A1", Aspose.Pdf.PageSize.A1.Height);
                    dicHeight.Add("A2", Aspose.Pdf.PageSize.A2.Height);
                    dicHeight.Add("A3", Aspose.Pdf.PageSize.A3.Height);
                    dicHeight.Add("A4", Aspose.Pdf.PageSize.A4.Height);
                    dicHeight.Add("A5", Aspose.Pdf.PageSize.A5.Height);
                    dicHeight.Add("A6", Aspose.Pdf.PageSize.A6.Height);
                    dicHeight.Add("B5", Aspose.Pdf.PageSize.B5.Height);
                    dicHeight.Add("P11x17", Aspose.Pdf.PageSize.P11x17.Height);
                    dicHeight.Add("PageLedger", Aspose.Pdf.PageSize.PageLedger.Height);
                    dicHeight.Add("PageLegal", Aspose.Pdf.PageSize.PageLegal.Height);
                    dicHeight.Add("PageLetter", Aspose.Pdf.PageSize.PageLetter.Height);

                    dicWidth.Add("A0", Aspose.Pdf.PageSize.A0.Width);
                    dicWidth.Add("A1", Aspose.Pdf.PageSize.A1.Width);
                    dicWidth.Add("A2", Aspose.Pdf.PageSize.A2.Width);
                    dicWidth.Add("A3", Aspose.Pdf.PageSize.A3.Width);
                    dicWidth.Add("A4", Aspose.Pdf.PageSize.A4.Width);
                    dicWidth.Add("A5", Aspose.Pdf.PageSize.A5.Width);
                    dicWidth.Add("A6", Aspose.Pdf.PageSize.A6.Width);
                    dicWidth.Add("B5", Aspose.Pdf.PageSize.B5.Width);
                    dicWidth.Add("P11x17", Aspose.Pdf.PageSize.P11x17.Width);
                    dicWidth.Add("PageLedger", Aspose.Pdf.PageSize.PageLedger.Width);
                    dicWidth.Add("PageLegal", Aspose.Pdf.PageSize.PageLegal.Width);
                    dicWidth.Add("PageLetter", Aspose.Pdf.PageSize.PageLetter.Width);

                    double PageSizeWidth = 0;
                    double PageSizeHeight = 0;
                    if (strPageSize.Length > 0)
                    {
                        if (!dicWidth.TryGetValue(strPageSize, out PageSizeWidth))
                            PageSizeWidth = Aspose.Pdf.PageSize.A4.Width;
                        if (!dicHeight.TryGetValue(strPageSize, out PageSizeHeight))
                            PageSizeHeight = Aspose.Pdf.PageSize.A4.Height;
                    }
                    // The size stays 0×0 when FitPage is off, which tells AppendImage to follow
                    // each picture.
                    pageSize = new Aspose.Pdf.PageSize((float)PageSizeWidth, (float)PageSizeHeight);
                }

                for (int i = 0; i < lstStrInputFilePath.Count; i++)
                {
                    string strSubInputPath = lstStrInputFilePath[i];
                    System.Drawing.Image img = System.Drawing.Image.FromFile(strSubInputPath);
                    // Only a .tif or .tiff extension, in any case, triggers frame handling. Other
                    // multi-frame formats are added as one image.
                    if (Path.GetExtension(strSubInputPath).ToLower().Trim('.') == "tif" || Path.GetExtension(strSubInputPath).ToLower().Trim('.') == "tiff")
                    {
                        // The first frame dimension of the file is used for both the frame count
                        // and frame selection.
                        FrameDimension objDimension = new FrameDimension((Guid)img.FrameDimensionsList.GetValue(0));
                        // 获取图像中的帧数
                        int count = img.GetFrameCount(objDimension);
                        // 循环遍历图像中的所有帧
                        for (int idx = 0; idx < count; idx++)
                        {
                            // 设置当前帧
                            img.SelectActiveFrame(objDimension, idx);
                            var ms = new MemoryStream();
                            // Each frame is re-encoded to PNG and loaded again, so AppendImage
                            // receives a single-frame image of just that frame.
                            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            System.Drawing.Image ig = System.Drawing.Image.FromStream(ms);
                            AppendImage(ref doc, ref ig, pageSize, pageDirection, borderType);
                            ig.Dispose();
                            ms.Dispose();
                        }
                    }
                    else
                    {
                        AppendImage(ref doc, ref img, pageSize, pageDirection, borderType);
                    }
                    // The file-backed image is disposed after all its frames or its single page
                    // are added, which releases the file opened by FromFile.
                    img.Dispose();
                    sf.SetPercent(i + 1, lstStrInputFilePath.Count, 60, false);
                }

                sf.SetPercent(1, 1, 60);

                // 图片转pdf输出不支持加密
                if (sf.m_option.WaterMark != null)
                {
                    // 添加水印
                    string strWaterMarkPath = sf.m_option.WaterMark.Content;
                    // An empty Content means no watermark. The watermark is added before
                    // compression, so it is part of the saved output.
                    if (strWaterMarkPath.Length > 0)
                        ConverterHelper.AddImgWaterMark(doc, strWaterMarkPath);
                }

                // Nothing in this method saves doc. The output path goes to PdfCompressImplement,
                // and any non-empty text it returns is raised as an error.
                CompressType imgQuality = sf.m_option.Pic2Pdf.Compress;
                string strTip = new PdfCompress().PdfCompressImplement(doc, imgQuality, Convert.ToInt32(sf.m_option.ImageQuality), sf.m_strOutputFilePath);
                if (strTip.Length > 0)
                    throw new Exception(strTip);
                sf.SetPercent(1, 1, 20);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Concatenates selected pages from the main PDF and each extra PDF into one document. It
        /// then optionally resizes pages to a paper size and adds an image watermark. Finally it
        /// either saves directly or lays pages out with ConverterHelper.PdfDocumentMakeNUp, by
        /// ranges or by a row/column count.
        /// </summary>
        public void MergePdf(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();

                List<string> lstStrinputFilePath = sf.m_vtInputPaths;
                // Paths, passwords and page selections are parallel lists. The main entry is
                // inserted at index 0 of each, changing sf's own lists. All three must then have
                // the same length, or the indexing in the loop throws.
                lstStrinputFilePath.Insert(0, sf.m_strInputFilePath);

                List<string> lstStrPasswd = sf.m_vtPasswords;
                lstStrPasswd.Insert(0, sf.m_strPassword);

                List<string> lstStrPages = sf.m_vtPages;
                lstStrPages.Insert(0, sf.m_strPages);

                for (int i = 0; i < lstStrinputFilePath.Count; ++i)
                {
                    string strSubInputPath = lstStrinputFilePath[i];
                    string strSubPwd = lstStrPasswd[i];
                    string strSubPages = lstStrPages[i];
                    // An empty selection for a file is replaced with "all" before it is turned
                    // into a page set.
                    if (strSubPages.Length == 0)
                        strSubPages = "all";
                    Aspose.Pdf.Document subDoc = null;
                    if (strSubPwd.Length > 0)
                        subDoc = new Aspose.Pdf.Document(strSubInputPath, strSubPwd);
                    else
                        subDoc = new Aspose.Pdf.Document(strSubInputPath);

                    HashSet<int> numberSet = ConverterHelper.GetPagesNumberSet(strSubPages, subDoc.Pages.Count);

                    Document outDoc;
                    // As in PdfExtract, equal counts mean the whole source document is used
                    // without being rebuilt.
                    if (numberSet.Count != subDoc.Pages.Count)
                    {
                        outDoc = new Aspose.Pdf.Document();
                        for (int j = 1; j <= subDoc.Pages.Count; ++j)
                        {
                            if (numberSet.Contains(j))
                                outDoc.Pages.Add(subDoc.Pages[j]);
                        }
                    }
                    else
                        outDoc = subDoc;
                    // The chosen pages are appended after those of earlier files, keeping input
                    // order.
                    doc.Pages.Add(outDoc.Pages);
                    sf.SetPercent(i + 1, lstStrinputFilePath.Count, 40, false);
                }

                sf.SetPercent(1, 1, 40);

                string strWidth = sf.m_option.PdfMerge.FitWidth;
                string strHeight = sf.m_option.PdfMerge.FitHeight;
                // An empty or "0" value means no fit on that side. An unknown name becomes the A4
                // size, and a side left empty or "0" is passed as 0.
                bool bSetFitSize = (strWidth.Length > 0 && strWidth != "0") || (strHeight.Length > 0 && strHeight != "0");
                if (bSetFitSize)
                {
                    Dictionary<string, double> dicHeight = new Dictionary<string, double>();
                    Dictionary<string, double> dicWidth = new Dictionary<string, double>();

                    dicHeight.Add("A0", Aspose.Pdf.PageSize.A0.Height);
                    dicHeight.Add("A1", Aspose.Pdf.PageSize.A1.Height);
                    dicHeight.Add("A2", Aspose.Pdf.PageSize.A2.Height);
                    dicHeight.Add("A3", Aspose.Pdf.PageSize.A3.Height);
                    dicHeight.Add("A4", Aspose.Pdf.PageSize.A4.Height);
                    dicHeight.Add("A5", Aspose.Pdf.PageSize.A5.Height);
                    dicHeight.Add("A6", Aspose.Pdf.PageSize.A6.Height);
                    dicHeight.Add("B5", Aspose.Pdf.PageSize.B5.Height);
                    dicHeight.Add("P11x17", Aspose.Pdf.PageSize.P11x17.Height);
                    dicHeight.Add("PageLedger", Aspose.Pdf.PageSize.PageLedger.Height);
                    dicHeight.Add("PageLegal", Aspose.Pdf.PageSize.PageLegal.Height);
                    dicHeight.Add("PageLetter", Aspose.Pdf.PageSize.PageLetter.Height);

                    dicWidth.Add("A0", Aspose.Pdf.PageSize.A0.Width);
                    dicWidth.Add("A1", Aspose.Pdf.PageSize.A1.Width);
                    dicWidth.Add("A2", Aspose.Pdf.PageSize.A2.Width);
                    dicWidth.Add("A3", Aspose.Pdf.PageSize.A3.Width);
                    dicWidth.Add("A4", Aspose.Pdf.PageSize.A4.Width);
                    dicWidth.Add("A5", Aspose.Pdf.PageSize.A5.Width);
                    dicWidth.Add("A6", Aspose.Pdf.PageSize.A6.Width);
                    dicWidth.Add("B5", Aspose.Pdf.PageSize.B5.Width);
                    dicWidth.Add("P11x17", Aspose.Pdf.PageSize.P11x17.Width);
                    dicWidth.Add("PageLedger", Aspose.Pdf.PageSize.PageLedger.Width);
                    dicWidth.Add("PageLegal", Aspose.Pdf.PageSize.PageLegal.Width);
                    dicWidth.Add("PageLetter", Aspose.Pdf.PageSize.PageLetter.Width);

                    double PageSizeWidth = 0;
                    double PageSizeHeight = 0;
                    // Each side is looked up only when that side was given. A side given alone
                    // leaves the other at 0 for UniformSize.
                    if (strWidth.Length > 0 && strWidth != "0" && !dicWidth.TryGetValue(strWidth, out PageSizeWidth))
                    {
                        PageSizeWidth = Aspose.Pdf.PageSize.A4.Width; // default A4
                    }
                    if (strHeight.Length > 0 && strHeight != "0" && !dicHeight.TryGetValue(strHeight, out PageSizeHeight))
                    {
                        PageSizeHeight = Aspose.Pdf.PageSize.A4.Height; // default A4
                    }
                    // bSetFitSize is also passed to every PdfDocumentMakeNUp call below, so the
                    // layout step knows whether sizes were unified.
                    ConverterHelper.UniformSize(doc, PageSizeWidth, PageSizeHeight);
                }

                sf.SetPercent(1, 1, 5);

                // m_option.WaterMark and its Content are dereferenced directly here, so both must
                // be set.
                string strWaterMarkPath = sf.m_option.WaterMark.Content;
                if (strWaterMarkPath.Length > 0)
                    ConverterHelper.AddImgWaterMark(doc, strWaterMarkPath);

                sf.SetPercent(1, 1, 5);

                // Rows and Cols are read differently per mode. In range mode, Rows holds the list
                // of interval ends. In count mode, Rows and Cols are parsed as integers.
                string strDivInterval = sf.m_option.PdfMerge.Rows;
                string strDivNum = sf.m_option.PdfMerge.Cols;
                if (PdfMergeOption.Types.MergeType.MergeByScope == sf.m_option.PdfMerge.MergeType)
                {
                    // 多页的PDF按范围拼接成一页
                    string tmpSavePath = sf.m_strTempPath;
                    // The temporary directory receives numbered files 1.pdf, 1.makenup.pdf, 2.pdf
                    // and so on. Names repeat between runs that share the directory.
                    System.IO.Directory.CreateDirectory(tmpSavePath);

                    List<int> intervalPageNums = ConverterHelper.GetPageIntervals(strDivInterval);
                    // Without interval ends, the merged document is saved as it is and the method
                    // returns early from inside the try.
                    if (intervalPageNums.Count == 0)
                    {
                        doc.Save(sf.m_strOutputFilePath);
                        sf.SetPercent(1, 1, 30);
                        return;
                    }

                    int currentIntervalOrder = 0;
                    int currentIntervalStart = 0;
                    int currentIntervalEnd = intervalPageNums[currentIntervalOrder];
                    int splitCount = 0;

                    List<string> files = new List<string>();
                    Document outDoc = new Aspose.Pdf.Document();
                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    {
                        // Grouping works as in the split by position, but every page is used and
                        // passed-over ends are not skipped. With ends [2,5] on 8 pages, the groups
                        // are 1–2, 3–5 and 6–8. With ends [5,3], the groups are 1–5, then 6 alone,
                        // then 7–8.
                        if (i > currentIntervalStart && i <= currentIntervalEnd)
                        {
                            outDoc.Pages.Add(doc.Pages[i]);
                        }
                        else if (i > currentIntervalEnd)
                        {
                            ++splitCount;

                            string strTmpPath = Path.Combine(tmpSavePath, splitCount + ".pdf");
                            string strTmpTarPath = Path.Combine(tmpSavePath, splitCount + ".makenup.pdf");
                            // The group's page count is passed with 1, and the produced target
                            // file is kept for concatenation in group order.
                            ConverterHelper.PdfDocumentMakeNUp(outDoc, strTmpPath, strTmpTarPath, outDoc.Pages.Count, 1, bSetFitSize);
                            files.Add(strTmpTarPath);

                            outDoc = new Aspose.Pdf.Document();
                            // The page that crossed the end opens the next group, as in the split.
                            outDoc.Pages.Add(doc.Pages[i]);

                            ++currentIntervalOrder;
                            if (currentIntervalOrder < intervalPageNums.Count)
                            {
                                currentIntervalStart = currentIntervalEnd;
                                currentIntervalEnd = intervalPageNums[currentIntervalOrder];
                            }
                            else
                            {
                                currentIntervalStart = currentIntervalEnd;
                                // After the listed ends are used up, the last group runs to the
                                // final page.
                                currentIntervalEnd = doc.Pages.Count;
                            }
                            sf.SetPercent(i, doc.Pages.Count, 10, false);
                        }
                    }
                    // The last group is handled outside the loop because no later page crosses its
                    // end.
                    if (outDoc.Pages.Count > 0)
                    {
                        int nSplitCount = splitCount + 1;
                        string strTmpPath = Path.Combine(tmpSavePath, nSplitCount + ".pdf");
                        string strTmpTarPath = Path.Combine(tmpSavePath, nSplitCount + ".makenup.pdf");
                        ConverterHelper.PdfDocumentMakeNUp(outDoc, strTmpPath, strTmpTarPath, outDoc.Pages.Count, 1, bSetFitSize);
                        files.Add(strTmpTarPath);
                    }

                    sf.SetPercent(1, 1, 10);
                    Aspose.Pdf.Facades.PdfFileEditor pfe = new Aspose.Pdf.Facades.PdfFileEditor();
                    // The per-group target files are joined in the order they were produced and
                    // written to the output path.
                    pfe.Concatenate(files.ToArray(), sf.m_strOutputFilePath);

                    sf.SetPercent(1, 1, 10);
                }
                else if (PdfMergeOption.Types.MergeType.MergeByNumber == sf.m_option.PdfMerge.MergeType)
                {
                    // 多页的PDF按指定页数拆分成若干个一页
                    int rowNums = Convert.ToInt32(strDivInterval);
                    // Convert.ToInt32 throws FormatException on an empty or non-numeric string.
                    // That ends the job through the catch block.
                    int colNums = Convert.ToInt32(strDivNum);
                    // A row count of 0 or less becomes the page count, and a column count of 0 or
                    // less becomes 1.
                    if (rowNums <= 0)
                        rowNums = doc.Pages.Count;
                    if (colNums <= 0)
                        colNums = 1;

                    string tmpSavePath = sf.m_strTempPath;
                    Directory.CreateDirectory(tmpSavePath);
                    
                    string strTmpPath = Path.Combine(tmpSavePath, "1" + ".pdf");
                    string strTmpTarPath = Path.Combine(tmpSavePath, "1" + ".makenup.pdf");
                    ConverterHelper.PdfDocumentMakeNUp(doc, strTmpPath, strTmpTarPath, rowNums, colNums, bSetFitSize);
                    // The single laid-out file replaces any existing output file, because
                    // overwrite is true.
                    File.Copy(strTmpTarPath, sf.m_strOutputFilePath, true);

                    sf.SetPercent(1, 1, 20);
                }
                else
                {
                    // Any other merge type saves the merged, resized and watermarked document
                    // unchanged.
                    doc.Save(sf.m_strOutputFilePath);
                    sf.SetPercent(1, 1, 20);
                }
                sf.SetPercent(1, 1, 10);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Writes every image resource of every page to the output directory as
        /// img_&lt;page&gt;_&lt;index&gt;.jpg or .png, with both numbers 1-based. An image found in
        /// the resources of several pages is written once for each of those pages.
        /// </summary>
        public void PdfImgExtract(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = null;
                if (sf.m_strPassword.Length > 0)
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);   //获取PDF文档
                else
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);

                if (!Directory.Exists(sf.m_strOutputFilePath))
                {
                    Directory.CreateDirectory(sf.m_strOutputFilePath);
                }

                int nCount = doc.Pages.Count;
                for (int pageIndex = 1; pageIndex <= doc.Pages.Count; pageIndex++)
                {
                    // Images are counted from each page's resources, not from what is drawn. A
                    // page with no image resources writes nothing but still advances progress.
                    for (int imgIndex = 1; imgIndex <= doc.Pages[pageIndex].Resources.Images.Count; imgIndex++)
                    {
                        XImage image = doc.Pages[pageIndex].Resources.Images[imgIndex];

                        // The chosen extension is logged once for each image, not once for the
                        // job.
                        sf.WriteLogFile("Dest extenions is " + sf.m_option.DestExtentions);

                        FileStream fs;
                        // Only the exact string ".jpg" selects JPEG. ".jpeg", ".JPG" and every
                        // other value produce PNG.
                        if (sf.m_option.DestExtentions == ".jpg")
                        {
                            // The path is joined with a backslash rather than Path.Combine, so the
                            // name depends on the Windows separator. Existing files are
                            // overwritten by FileMode.Create.
                            using (fs = new FileStream(sf.m_strOutputFilePath + @"\img_" + pageIndex + "_" + imgIndex + ".jpg", FileMode.Create))
                                image.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else
                        {
                            using (fs = new FileStream(sf.m_strOutputFilePath + @"\img_" + pageIndex + "_" + imgIndex + ".png", FileMode.Create))
                                image.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                        }
                        // The using block has already disposed fs, so this call has no further
                        // effect.
                        fs.Close();
                    }
                    sf.SetPercent(pageIndex, nCount, 80, false);
                }
                sf.SetPercent(1, 1, 80);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Stamps a text watermark or an image watermark onto every page and saves to the output
        /// path. Size is a percentage, Opacity is a percentage turned into 0–1, and Angle is in
        /// degrees. Tile fills each page with repeated rows or a grid. The other positions place
        /// one stamp per page by alignment.
        /// </summary>
        public void PdfSetWaterMark(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);

                Aspose.Pdf.Document doc = null;
                if (sf.m_strPassword.Length > 0)
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);
                else
                    doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);

                int nPageCount = doc.Pages.Count;

                // Only the Char type makes a text stamp. Every other type treats Content as an
                // image path.
                if (WaterMark.Types.Type.Char == sf.m_option.WaterMark.Type)
                {
                    // 文本水印
                    int default_text_font_size = 120;

                    // 定义内容
                    string strWaterMarkContent = sf.m_option.WaterMark.Content;
                    TextStamp txtStamp = new TextStamp(strWaterMarkContent);
                    // 不设为背景
                    txtStamp.Background = false;
                    // 设置大小比例
                    float fSizeRatio = (float)sf.m_option.WaterMark.Size / 100;
                    // 设置旋转的角度
                    uint nRotate = sf.m_option.WaterMark.Angle;
                    // Size scales a base of 120. For example, Size 50 gives 60pt text and Size 100
                    // gives 120pt.
                    txtStamp.TextState.FontSize = default_text_font_size * fSizeRatio;
                    txtStamp.TextState.Font = FontRepository.FindFont("Microsoft YaHei");
                    txtStamp.TextState.ForegroundColor = Aspose.Pdf.Color.FromArgb(0, 0, 0);
                    // Opacity 30 becomes 0.3.
                    txtStamp.Opacity = sf.m_option.WaterMark.Opacity / 100d;
                    txtStamp.RotateAngle = sf.m_option.WaterMark.Angle;
                    WaterMark.Types.Postion type = sf.m_option.WaterMark.Pos;
                    switch (type)
                    {
                        case WaterMark.Types.Postion.LeftTop:
                            txtStamp.VerticalAlignment = VerticalAlignment.Top;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Top:
                            txtStamp.VerticalAlignment = VerticalAlignment.Top;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.RightTop:
                            txtStamp.VerticalAlignment = VerticalAlignment.Top;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.Left:
                            txtStamp.VerticalAlignment = VerticalAlignment.Center;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Middle:
                            txtStamp.VerticalAlignment = VerticalAlignment.Center;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.Right:
                            txtStamp.VerticalAlignment = VerticalAlignment.Center;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.LeftBottom:
                            txtStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Bottom:
                            txtStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.RightBottom:
                            txtStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.Tile:
                            // The Tile case adds its own stamps page by page, which is why the
                            // general loop below excludes Tile.
                            for (int i = 1; i <= doc.Pages.Count; ++i)
                            {
                                // The row height equals the font size, and the gap between rows is
                                // 0.8 of it. At Size 100 this gives a step of 120 + 96 = 216
                                // between rows.
                                float fFromMarginTop = default_text_font_size * fSizeRatio;
                                double dDocH = doc.Pages[i].CropBox.Height;
                                double dRightIntervalY = fFromMarginTop * 0.8;
                                double dDocW = doc.Pages[i].CropBox.Width;

                                // A row is made as wide as the page's width plus height. The
                                // repeated text below is then grown to fill that width.
                                txtStamp.Width = dDocW + dDocH;
                                Aspose.Pdf.Rotation pageRotate = doc.Pages[i].Rotate;
                                
                                // 如果旋转角度为横向，则重置文档方向
                                {
                                    // For angles near 90 or 270 the page is rotated temporarily,
                                    // the remaining angle is applied to the stamp, and width and
                                    // height are swapped for the layout. The page's own rotation
                                    // is set back after the stamps are added.
                                    if (nRotate > 45 && nRotate < 135)
                                    {
                                        // Angles strictly between 45 and 135 turn the page to 90
                                        // and leave the rest to the stamp. For example, 100
                                        // degrees gives a stamp angle of 10. Angles outside both
                                        // ranges keep the stamp angle set earlier.
                                        doc.Pages[i].Rotate = Aspose.Pdf.Rotation.on90;
                                        txtStamp.RotateAngle = (double)nRotate - 90;
                                        dDocH = doc.Pages[i].CropBox.Width;
                                        dDocW = doc.Pages[i].CropBox.Height;
                                    }
                                    if (nRotate > 225 && nRotate < 315)
                                    {
                                        doc.Pages[i].Rotate = Aspose.Pdf.Rotation.on270;
                                        txtStamp.RotateAngle = (double)nRotate - 270;
                                        dDocH = doc.Pages[i].CropBox.Width;
                                        dDocW = doc.Pages[i].CropBox.Height;
                                    }
                                }

                                string strTmpContent = strWaterMarkContent;
                                // Copies are added while the text still fits the width, or while
                                // the number of added copies is odd. The loop stops only after an
                                // even number of additions, so the row holds an odd number of
                                // copies. Each copy is joined by the separator.
                                for (int j = 0; txtStamp.TextState.MeasureString(strTmpContent) <= txtStamp.Width || j % 2 != 0; ++j)
                                {
                                    strTmpContent += "　　" + strWaterMarkContent;
                                }

                                txtStamp.HorizontalAlignment = HorizontalAlignment.Center;
                                txtStamp.Value = strTmpContent;
                                // The first row is centred vertically on the page: half the
                                // height, minus half a row.
                                txtStamp.YIndent = dDocH / 2 - fFromMarginTop / 2;
                                doc.Pages[i].AddStamp(txtStamp);

                                // Rows are added upward until the offset passes height plus width.
                                // For a 595×842 page with step 216, 1437/216≈6.65 gives 7 rows,
                                // and the same number again below.
                                for (int j = 0; (fFromMarginTop + dRightIntervalY) * j <= dDocH + dDocW; ++j)
                                {
                                    txtStamp.YIndent += fFromMarginTop + dRightIntervalY;
                                    doc.Pages[i].AddStamp(txtStamp);
                                }
                                // The offset is reset to the centre row before the rows going
                                // downward are added.
                                txtStamp.YIndent = dDocH / 2 - fFromMarginTop / 2;
                                for (int j = 0; (fFromMarginTop + dRightIntervalY) * j <= dDocH + dDocW; ++j)
                                {
                                    txtStamp.YIndent -= fFromMarginTop + dRightIntervalY;
                                    doc.Pages[i].AddStamp(txtStamp);
                                }
                                // 还原文档方向
                                doc.Pages[i].Rotate = pageRotate;
                                // 设置进度
                                sf.SetPercent(i, nPageCount, 80, false);
                            }
                            break;
                        // Positions outside the listed values are treated as Middle.
                        default:
                            txtStamp.VerticalAlignment = VerticalAlignment.Center;
                            txtStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                    }
                    // The text stamp is added to every page here for every position but Tile.
                    if (sf.m_option.WaterMark.Pos != WaterMark.Types.Postion.Tile)
                    {
                        // One stamp per page at the chosen alignment. The same stamp object is
                        // reused for every page.
                        for (int i = 1; i <= doc.Pages.Count; i++)
                        {
                            doc.Pages[i].AddStamp(txtStamp);
                            sf.SetPercent(i, nPageCount, 80, false);
                        }
                    }
                }
                else
                {
                    // 图片水印
                    ImageStamp imgStamp = new ImageStamp(sf.m_option.WaterMark.Content);
                    // 不设为背景
                    imgStamp.Background = false;
                    // 设置透明度
                    imgStamp.Opacity = sf.m_option.WaterMark.Opacity / 100d;
                    // 设置旋转角度
                    imgStamp.RotateAngle = sf.m_option.WaterMark.Angle;
                    // 设置大比例
                    float fRatio = (float)sf.m_option.WaterMark.Size / 100;

                    // 设置图片水印大小与页面大小一致
                    double dImgStampW = imgStamp.Width;
                    // The image's own size is captured once, so the per-page resizing below always
                    // starts from the original proportions and does not compound.
                    double dImgStampH = imgStamp.Height;

                    WaterMark.Types.Postion type = sf.m_option.WaterMark.Pos;
                    switch (type)
                    {
                        case WaterMark.Types.Postion.LeftTop:
                            imgStamp.VerticalAlignment = VerticalAlignment.Top;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Top:
                            imgStamp.VerticalAlignment = VerticalAlignment.Top;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.RightTop:
                            imgStamp.VerticalAlignment = VerticalAlignment.Top;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.Left:
                            imgStamp.VerticalAlignment = VerticalAlignment.Center;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Middle:
                            imgStamp.VerticalAlignment = VerticalAlignment.Center;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.Right:
                            imgStamp.VerticalAlignment = VerticalAlignment.Center;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.LeftBottom:
                            imgStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case WaterMark.Types.Postion.Bottom:
                            imgStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case WaterMark.Types.Postion.RightBottom:
                            imgStamp.VerticalAlignment = VerticalAlignment.Bottom;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case WaterMark.Types.Postion.Tile:
                            break;
                        // For the default position the image stamp is centred; the loop below adds
                        // it, resized, to every page.
                        default:
                            imgStamp.VerticalAlignment = VerticalAlignment.Center;
                            imgStamp.HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                    }

                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    {
                        // 使用原图像，图像无压缩
                        double dStampW;
                        double dStampH;
                        // Whichever side of the image is larger relative to the page is scaled to
                        // Size percent of that page side, and the other side follows
                        // proportionally. A 1000×500 image on a 595×842 page at Size 50 becomes
                        // 297.5 wide and 148.75 high.
                        if (dImgStampW / doc.Pages[i].CropBox.Width > dImgStampH / doc.Pages[i].CropBox.Height)
                        {
                            //以PDF宽度为基准
                            dStampW = doc.Pages[i].CropBox.Width * fRatio;
                            dStampH = dStampW / dImgStampW * dImgStampH;
                        }
                        else
                        {
                            // 以PDF高度为基准
                            dStampH = doc.Pages[i].CropBox.Height * fRatio;
                            dStampW = dStampH / dImgStampH * dImgStampW;
                        }
                        imgStamp.Height = dStampH;
                        imgStamp.Width = dStampW;
                        // 平铺显示
                        if (sf.m_option.WaterMark.Pos == WaterMark.Types.Postion.Tile)
                        {
                            uint nRotate = sf.m_option.WaterMark.Angle; // 设置旋转的角度
                            double dDocW = doc.Pages[i].CropBox.Width;
                            double dDocH = doc.Pages[i].CropBox.Height;

                            // The first tile sits at the page centre. This position is the anchor
                            // that the rows and columns step away from.
                            double dX = doc.Pages[i].CropBox.Width / 2 - imgStamp.Width / 2;
                            double dY = doc.Pages[i].CropBox.Height / 2 - imgStamp.Height / 2;
                            Aspose.Pdf.Rotation pageRotate = doc.Pages[i].Rotate;

                            // 如果旋转角度为横向，则重置文档方向
                            {
                                // The same 90/270 handling as for text. Here the centre is also
                                // recomputed from the swapped page sides.
                                if (nRotate > 45 && nRotate < 135)
                                {
                                    doc.Pages[i].Rotate = Aspose.Pdf.Rotation.on90;
                                    imgStamp.RotateAngle = (double)nRotate - 90;
                                    dDocH = doc.Pages[i].CropBox.Width;
                                    dDocW = doc.Pages[i].CropBox.Height;
                                    dX = doc.Pages[i].CropBox.Height / 2 - imgStamp.Width / 2;
                                    dY = doc.Pages[i].CropBox.Width / 2 - imgStamp.Height / 2;
                                }
                                if (nRotate > 225 && nRotate < 315)
                                {
                                    doc.Pages[i].Rotate = Aspose.Pdf.Rotation.on270;
                                    imgStamp.RotateAngle = (double)nRotate - 270;
                                    dDocH = doc.Pages[i].CropBox.Width;
                                    dDocW = doc.Pages[i].CropBox.Height;
                                    dX = doc.Pages[i].CropBox.Height / 2 - imgStamp.Width / 2;
                                    dY = doc.Pages[i].CropBox.Width / 2 - imgStamp.Height / 2;
                                }
                            }

                            // The gap between tiles equals the stamp's shorter side, so each step
                            // is one stamp size plus that gap.
                            double minT = Math.Min(imgStamp.Width, imgStamp.Height);
                            imgStamp.XIndent = dX;
                            imgStamp.YIndent = dY;
                            doc.Pages[i].AddStamp(imgStamp);
                            // The cast applies only to dDocH, and the rest is double division. For
                            // height 842 and stamp height 148.75, 842/148.75/2≈2.83, so 3 tiles go
                            // below the centre, and 3 more above in the next loop.
                            for (int j = 0; j < (int)dDocH / imgStamp.Height / 2; ++j)
                            {
                                imgStamp.YIndent -= imgStamp.Height + minT;
                                doc.Pages[i].AddStamp(imgStamp);
                            }
                            imgStamp.YIndent = dY;
                            for (int j = 0; j < (int)dDocH / imgStamp.Height / 2; ++j)
                            {
                                imgStamp.YIndent += imgStamp.Height + minT;
                                doc.Pages[i].AddStamp(imgStamp);
                            }

                            imgStamp.XIndent = dX;
                            imgStamp.YIndent = dY;
                            // Each step left starts a new column at the centre height. It adds
                            // tiles upward and downward by the same count as the centre column,
                            // and the number of columns comes from the width in the same way.
                            for (int j = 0; j < (int)dDocW / imgStamp.Width / 2; ++j)
                            {
                                imgStamp.YIndent = dY;
                                imgStamp.XIndent -= imgStamp.Width + minT;
                                doc.Pages[i].AddStamp(imgStamp);
                                for (int k = 0; k < (int)dDocH / imgStamp.Height / 2; ++k)
                                {
                                    imgStamp.YIndent -= imgStamp.Height + minT;
                                    doc.Pages[i].AddStamp(imgStamp);
                                }
                                imgStamp.YIndent = dY;
                                for (int k = 0; k < (int)dDocH / imgStamp.Height / 2; ++k)
                                {
                                    imgStamp.YIndent += imgStamp.Height + minT;
                                    doc.Pages[i].AddStamp(imgStamp);
                                }
                            }

                            imgStamp.XIndent = dX;
                            imgStamp.YIndent = dY;
                            // The right-hand columns mirror the left-hand ones, starting again
                            // from the centre.
                            for (int j = 0; j < (int)dDocW / imgStamp.Width / 2; ++j)
                            {
                                imgStamp.YIndent = dY;
                                imgStamp.XIndent += imgStamp.Width + minT;
                                doc.Pages[i].AddStamp(imgStamp);
                                for (int k = 0; k < (int)dDocH / imgStamp.Height / 2; ++k)
                                {
                                    imgStamp.YIndent -= imgStamp.Height + minT;
                                    doc.Pages[i].AddStamp(imgStamp);
                                }
                                imgStamp.YIndent = dY;
                                for (int k = 0; k < (int)dDocH / imgStamp.Height / 2; ++k)
                                {
                                    imgStamp.YIndent += imgStamp.Height + minT;
                                    doc.Pages[i].AddStamp(imgStamp);
                                }
                            }
                            // The page's original rotation is restored after its tiles are added.
                            // The stamp's changed angle carries over to the next page.
                            doc.Pages[i].Rotate = pageRotate;
                        }
                        else
                        {
                            doc.Pages[i].AddStamp(imgStamp);
                        }
                        sf.SetPercent(i, nPageCount, 80, false);
                    }
                }
                // Both branches end here, so text and image watermarks are saved to the same
                // output path.
                doc.Save(sf.m_strOutputFilePath);
                sf.SetPercent(1, 1, 80);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Writes a password-protected copy of the input. With DisableEdit set, the whole job is
        /// handed to ConverterHelper.ConvertToImgPdf. Otherwise the existing passwords are changed,
        /// or AES-128 encryption is added, with the new password used as both the user and the
        /// owner password.
        /// </summary>
        public void PdfEncrpt(StatusFile sf)
        {
            try
            {
                sf.SetPercent(1, 1, 20);
                string strPassword = sf.m_option.Encrypt.Password;

                if(sf.m_option.Encrypt.DisableEdit)
                {
                    // On this branch only the input path, the current password and the output path
                    // are passed on. The new password from Encrypt.Password is not used here, and
                    // a non-empty return is raised as an error.
                    string strTipStep1 = ConverterHelper.ConvertToImgPdf(sf.m_strInputFilePath, sf.m_strPassword, sf.m_strOutputFilePath, sf);
                    if (strTipStep1.Length > 0)
                        throw new Exception(strTipStep1);
                }
                else
                {
                    Aspose.Pdf.Document doc = null;
                    if (sf.m_strPassword.Length > 0)
                    {
                        doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, sf.m_strPassword);

                        // An already protected file is opened with its current password, which is
                        // then replaced by the new one for both roles.
                        doc.ChangePasswords(sf.m_strPassword, strPassword, strPassword);

                    }
                    else
                    {
                        doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);

                        // An unprotected file keeps its current permission flags and gains AES-128
                        // encryption with the new password for both roles.
                        doc.Encrypt(strPassword, strPassword, (Aspose.Pdf.Permissions)doc.Permissions, Aspose.Pdf.CryptoAlgorithm.AESx128);
                    }
                    doc.Save(sf.m_strOutputFilePath);
                }
                sf.SetPercent(1, 1, 80);
            }
            catch (Exception ex)
            {
                sf.WriteLogFile(ex.ToString());
                sf.m_strErrorInfo = ex.ToString();
                sf.WriteStatusFile();
            }
        }

        /// <summary>
        /// Opens the input with the password from Encrypt.Password, not m_strPassword, and saves it
        /// without encryption. This method has no catch, so a wrong password or unreadable file
        /// raises to the caller and the status file is not written.
        /// </summary>
        public void PdfDecrpt(StatusFile sf)
        {
            sf.SetPercent(1, 1, 20);
            string strPassword = sf.m_option.Encrypt.Password;
            Aspose.Pdf.Document doc = null;
            if (strPassword.Length > 0)
            {
                doc = new Aspose.Pdf.Document(sf.m_strInputFilePath, strPassword);
                doc.Decrypt();
            }
            else
            {
                doc = new Aspose.Pdf.Document(sf.m_strInputFilePath);
                doc.Decrypt();
            }
            doc.Save(sf.m_strOutputFilePath);

            sf.SetPercent(1, 1, 80);
        }
    }
}

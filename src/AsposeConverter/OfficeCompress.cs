/*
 * Compresses a PowerPoint, Excel or Word file by clearing document properties and re-encoding
 * embedded pictures as JPEG at a requested quality. A re-encoded picture is kept only when it is
 * smaller and has no alpha channel. DoCompress reads paths and options from a StatusFile, picks
 * the handler from the input extension, and records the returned error text or a progress value
 * back in that StatusFile. Each handler picks its save format from the output path's extension,
 * and with CompressType.Raw it only saves. FakeProgress polls the static SubProgress and st fields
 * to report progress, and two helpers pick a file from candidate paths by size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

using Aspose.Cells;
using Aspose.Words;
using Aspose.Slides;


namespace AsposeConverter
{
    class OfficeCompress
    {
        /// <summary>
        /// Set by DoCompress from the status file's temporary directory, which is created there
        /// before any conversion starts.
        /// </summary>
        public string m_tempPath;
        /// <summary>
        /// CompressExcel logs through this field, so it must be assigned before that method runs;
        /// DoCompress assigns it before dispatching.
        /// </summary>
        public StatusFile m_sf;
        /// <summary>
        /// Returns the first installed encoder whose FormatID matches the format's Guid, or null
        /// when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            return codecs.FirstOrDefault(codec => codec.FormatID == format.Guid);
        }

        /// <summary>
        /// Progress value shared by every FakeProgress loop; it acts as both the cap for the
        /// counter and the base value passed to SetPercent.
        /// </summary>
        private static int SubProgress = 0;
        /// <summary>
        /// Reports progress in steps until the shared status field st reaches EndFake.
        /// </summary>
        public class FakeProgress
        {
            private StatusFile msf;
            public FakeProgress(StatusFile sf)
            {
                msf = sf;
            }
            /// <summary>
            /// Polls st every 1.5 seconds. StartFake resets the counter to 1, takes SubProgress as
            /// its base and switches to RunFake. RunFake reports the counter and then raises it by
            /// one, capped at SubProgress: with SubProgress 5 it reports 1, 2, 3, 4, 5, 5 and so
            /// on. PauseFake has no case, so the loop just sleeps. Only another thread setting st
            /// to EndFake ends the loop.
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
                                st = FakeStatus.RunFake;
                                break;
                            }
                        case FakeStatus.RunFake:
                            {
                                msf.SetPercent(value, base_Progress, SubProgress, false);
                                value++;
                                if (value > SubProgress)
                                {
                                    value = SubProgress;
                                }
                                break;
                            }
                    }
                    Thread.Sleep(1500);
                }
                while (st != FakeStatus.EndFake);

            }
        }

        enum FakeStatus: int
        {
            StartFake = 0,
            RunFake = 1,
            PauseFake = 2,
            EndFake = 3 
        };
        /// <summary>
        /// Starts paused, so a progress loop that is already running reports nothing until st is
        /// set to StartFake.
        /// </summary>
        private static FakeStatus st = FakeStatus.PauseFake;
        public void DoCompress(StatusFile sf)
        {
            m_sf = sf;

            m_tempPath = sf.m_strTempPath;//临时文件目录
            Directory.CreateDirectory(m_tempPath);
            // Builds a path in the temporary directory with the output file's name.
            string strTempOutPutFile = Path.Combine(m_tempPath,Path.GetFileName(m_sf.m_strOutputFilePath));


            m_sf.SetPercent(1, 1, 20, true);
            m_sf.WriteLogFile("Create TempPath " + m_tempPath+" Succeed!");

            // Lowercases the extension and strips its dot, so "Report.PPTX" yields "pptx" and
            // matches the checks below.
            string strExt = Path.GetExtension(m_sf.m_strInputFilePath).ToLower().Trim('.');
            string strError = "";

            // FileShare.ReadWrite lets the input be opened even while another process holds it
            // open for writing; the stream stays open only while the document loads and is
            // compressed.
            using (FileStream opFilestrm = new FileStream(m_sf.m_strInputFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (strExt == "ppt" || strExt =="pptx")
                {
                    Presentation doc = new Presentation(opFilestrm);
                    strError = CompressPpt(doc, sf.m_option.Compress.Type, sf.m_option.ImageQuality, sf.m_strOutputFilePath);
                }
                else if( strExt == "xls" || strExt =="xlsx")
                {
                    Workbook doc = new Workbook(opFilestrm);
                    strError = CompressExcel(doc, sf.m_option.Compress.Type, sf.m_option.ImageQuality, sf.m_strOutputFilePath);
                }
                else if( strExt == "doc" || strExt == "docx")
                {
                    Aspose.Words.Document doc = new Aspose.Words.Document(opFilestrm);
                    strError = CompressWord(doc, sf.m_option.Compress.Type, sf.m_option.ImageQuality, sf.m_strOutputFilePath);
                }
                else
                {
                    // An unsupported extension is only logged. The method returns without writing
                    // an error into the status file or advancing progress.
                    m_sf.WriteLogFile("错误的源文件后缀!" + strExt);
                    return;
                }
            }

            // Any non-empty text counts as failure, including picture errors collected by
            // CompressExcel when its save still succeeded.
            if (strError.Length > 0)
            {
                sf.WriteLogFile(strError);
                sf.m_strErrorInfo = strError;
                sf.WriteStatusFile();
            }
            else
            {
                sf.SetPercent(1, 1, 80, true);
            }

        }
        /// <summary>
        /// Saves as Ppt when the output ends in ".ppt" in any case, otherwise as Pptx. Raw mode
        /// saves untouched and skips the save when the path is empty. Raw mode does not catch save
        /// exceptions, and neither mode catches picture decoding errors, so these leave the method.
        /// </summary>
        public string CompressPpt(Presentation doc, CompressType OfficeCompressType,UInt32 imgQuality,string outputPath)
        {
            Aspose.Slides.Export.SaveFormat Saveformat = Aspose.Slides.Export.SaveFormat.Pptx;
            if (outputPath.EndsWith(".ppt",StringComparison.CurrentCultureIgnoreCase))
            {
                Saveformat = Aspose.Slides.Export.SaveFormat.Ppt;
            }
            string strError = "";
            if (OfficeCompressType == CompressType.Raw)
            {
                if (outputPath.Length > 0) doc.Save(outputPath, Saveformat);
                return strError;
            }

            // Clears built-in and custom properties and blanks Author and Company before pictures
            // are re-encoded.
            doc.DocumentProperties.ClearBuiltInProperties();
            doc.DocumentProperties.Author = "";
            doc.DocumentProperties.Company = "";
            doc.DocumentProperties.ClearCustomProperties();

            foreach (var slide in doc.Slides)
            {
                foreach (IShape shape in slide.Shapes)
                {
                    // Only picture frames are re-encoded; other shapes on the slide are left
                    // untouched.
                    var picFrame = shape as IPictureFrame;
                    if (picFrame != null)
                    {
                        var q = picFrame.PictureFormat.Picture.Image;
                        using (MemoryStream ms = new MemoryStream(q.BinaryData))
                        {
                            using (var img = new Bitmap(ms))//压缩图片选项
                            {
                                ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
                                var myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                                // The unsigned quality widens to the long overload of
                                // EncoderParameter. GDI+ JPEG quality runs from 0 to 100.
                                myEncoderParameters.Param[0] = new EncoderParameter(myEncoder, imgQuality);
                                using (MemoryStream msOut = new MemoryStream())
                                {
                                    img.Save(msOut, jpgEncoder, myEncoderParameters);
                                    // As for Excel, only a smaller JPEG replaces the picture, and
                                    // a picture with transparency keeps its own format.
                                    if (msOut.Length < ms.Length && !System.Drawing.Image.IsAlphaPixelFormat(img.PixelFormat))
                                        q.ReplaceImage(msOut.ToArray());
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                doc.Save(outputPath, Saveformat);
            }
            catch(Exception e)
            {
                strError = e.ToString();
            }
            return strError;
        }
        /// <summary>
        /// Writes Excel97To2003 when the output ends in ".xls", otherwise Xlsx. Each save and each
        /// picture has its own try/catch, and their messages are appended to the returned text.
        /// </summary>
        public string CompressExcel(Workbook workbook, CompressType officeCompressType,UInt32 imgQuality,string outputPath)
        {
            Aspose.Cells.SaveFormat saveFormat = outputPath.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? Aspose.Cells.SaveFormat.Excel97To2003: Aspose.Cells.SaveFormat.Xlsx;
            string strError = "";

            if (officeCompressType == CompressType.Raw)
            {
                try
                {
                    workbook.Save(outputPath, saveFormat);
                }
                catch (Exception e)
                {
                    strError = e.ToString();
                }

                return strError;
            }


            workbook.BuiltInDocumentProperties.Clear();
            workbook.CustomDocumentProperties.Clear();

            // Runs after the properties are cleared and before the pictures are processed.
            workbook.RemoveUnusedStyles();


            foreach (var wx in workbook.Worksheets)
            {
                m_sf.WriteLogFile("处理sheet!"+wx.Name);
                //瘦身图片
                foreach (var pic in wx.Pictures)
                {
                    try
                    {
                        // Pictures of 10240 bytes or less are skipped without being decoded.
                        if (pic.Data.Length > 10 * 1024)
                        {
                            m_sf.WriteLogFile("有一张图大小大于10KB!");
                            using (MemoryStream msx = new MemoryStream(pic.Data))
                            {
                                using (var img = new Bitmap(msx))//压缩图片选项
                                {
                                    ImageFormat fmt = img.RawFormat;
                                    ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
                                    var myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                                    myEncoderParameters.Param[0] = new EncoderParameter(myEncoder, imgQuality);//压缩
                                    using (MemoryStream msOut = new MemoryStream())
                                    {
                                        img.Save(msOut, jpgEncoder, myEncoderParameters);
                                        // For example, at quality 60 a 200000-byte PNG that
                                        // encodes to 45000 bytes is replaced, while one that
                                        // encodes to 210000 bytes is kept and logged.
                                        if (msOut.Length < msx.Length && !System.Drawing.Image.IsAlphaPixelFormat(img.PixelFormat))
                                        {
                                            m_sf.WriteLogFile(string.Format("压缩后大小{0} 小于原图大小 {1}，替换之!", msOut.Length, msx.Length));
                                            pic.Data = msOut.ToArray();
                                        }
                                        else
                                        {
                                            m_sf.WriteLogFile(string.Format("压缩后大小{0} 比原图大小 {1} 还大!", msOut.Length, msx.Length));
                                        }
                                        
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A picture that fails to decode or encode adds one line naming its sheet.
                        // The loop then moves on to the next picture.
                        strError += "图片压缩失败（Sheet: " + wx.Name + "）: " + e.Message + "\n";
                    }

                }
            }

            // Xlsx output is saved through OoxmlSaveOptions with Zip64 and merged-area validation
            // turned off, and the method returns there. The save below only handles the
            // Excel97To2003 case.
            if (saveFormat == Aspose.Cells.SaveFormat.Xlsx)
            {
                var xlsxOptions = new OoxmlSaveOptions();
                xlsxOptions.EnableZip64 = false;
                xlsxOptions.ValidateMergedAreas = false;
                try
                {
                    workbook.Save(outputPath, xlsxOptions);
                }
                catch (Exception e)
                {
                    
                        strError += e.ToString();
                    
                }

                return strError;
            }

            try
            {
                workbook.Save(outputPath, saveFormat);
            }
            catch (Exception e)
            {

                strError += e.ToString();

            }

            return strError;

        }
        /// <summary>
        /// Saves as Docx only when the output ends in ".docx"; any other extension is written as
        /// Doc. Raw mode calls the one-argument Save, which does not use saveFormat, and skips the
        /// save when the path is empty.
        /// </summary>
        public string CompressWord(Aspose.Words.Document doc, CompressType OfficeCompressType,UInt32 imgQuality,string outputPath)
        {
            Aspose.Words.SaveFormat saveFormat = outputPath.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) ? Aspose.Words.SaveFormat.Docx : Aspose.Words.SaveFormat.Doc;
            string strError = "";
            if (OfficeCompressType == CompressType.Raw)
            {
                if (outputPath.Length > 0) doc.Save(outputPath);
                return strError;
            }
            doc.BuiltInDocumentProperties.Clear();
            doc.CustomDocumentProperties.Clear();

            // Cleanup runs after the properties are cleared and before the shapes are collected.
            doc.Cleanup();

            // The deep search also finds shapes inside tables, headers and groups; OfType keeps
            // only Shape nodes.
            foreach(Aspose.Words.Drawing.Shape shp in  doc.GetChildNodes(NodeType.Shape, true).OfType<Aspose.Words.Drawing.Shape>())
            {
                if(shp.HasImage)
                {
                    var data = shp.ImageData.ImageBytes;
                    using (MemoryStream ms = new MemoryStream(data))
                    {
                        using (var img = new Bitmap(ms))//压缩图片选项
                        {
                            ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
                            var myEncoder = System.Drawing.Imaging.Encoder.Quality;
                            EncoderParameters myEncoderParameters = new EncoderParameters(1);
                            myEncoderParameters.Param[0] = new EncoderParameter(myEncoder, imgQuality);
                            using (MemoryStream msOut = new MemoryStream())
                            {
                                img.Save(msOut, jpgEncoder, myEncoderParameters);
                                // The JPEG encoder leaves the stream positioned at its end.
                                // SetImage reads from the current position, so the stream is
                                // rewound first. The Slides and Cells paths use ToArray, which
                                // ignores the position.
                                msOut.Position = 0;
                                if (msOut.Length < ms.Length && !System.Drawing.Image.IsAlphaPixelFormat(img.PixelFormat))
                                    shp.ImageData.SetImage(msOut);
                            }
                        }
                    }
                }
            }

            try
            {
                doc.Save(outputPath, saveFormat);
            }
            catch(Exception e)
            {
               strError = e.ToString();
            }
            return strError;
        }
        /// <summary>
        /// Returns the smallest existing, non-empty file, or "" when none qualifies. The strict
        /// comparison keeps the earliest of equal sizes: for sizes 300, 0, 120 and 120 it returns
        /// the first 120-byte path.
        /// </summary>
        public string ChooseMinimizeSizeFile(List<string> filePaths)
        {
            string strMinFile = "";

            long lSize = long.MaxValue;

            foreach (var f1 in filePaths)
            {
                if (File.Exists(f1))
                {
                    FileInfo fileInfo = new FileInfo(f1);
                    // Zero-length files are skipped.
                    if (fileInfo.Length > 0 && fileInfo.Length < lSize)
                    {
                        lSize = fileInfo.Length;
                        strMinFile = f1;
                    }
                }
                
            }
            

            return strMinFile;
        }
        /// <summary>
        /// Despite the name, returns the largest existing, non-empty file whose size does not
        /// exceed fileSize, keeping the earliest on ties. With a limit of 500 and sizes 300, 600
        /// and 450 it returns the 450-byte path; it returns "" when none fits.
        /// </summary>
        public string ChooseFirstMinSizeFile(List<string> filePaths,long fileSize)
        {
            string strMinFile = "";

            long lSize = 0;

            foreach (var f1 in filePaths)
            {
                if (File.Exists(f1))
                {
                    FileInfo fileInfo = new FileInfo(f1);
                    // A file exactly fileSize long qualifies, because the upper bound is
                    // inclusive.
                    if (fileInfo.Length > 0 && fileInfo.Length > lSize && fileInfo.Length <=fileSize)
                    {
                        lSize = fileInfo.Length;
                        strMinFile = f1;
                    }
                }

            }


            return strMinFile;
        }
    }
}

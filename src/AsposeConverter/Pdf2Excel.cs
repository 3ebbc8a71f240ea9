/*
 * Converts the pages of a PDF into an Excel workbook, with one worksheet per page or one for all
 * pages when merging is on. Pdf2ExcelCustom renders each page to a PNG and passes it to the native
 * DetectTables, which writes table rectangles to a text file. It reads that file and scales the
 * rectangles from image pixels into page units, then exports the PDF as MobiXml into m_xml.
 * BuildExcelFile uses GetXml to gather the text and image nodes, then builds a grid of column and
 * row edges from the rectangles and text lines. It sizes the cells, draws borders and merges, and
 * places content through AddText and AddImg. The methods share m_pdf, m_xml, the temp paths and
 * m_factorAll, so Pdf2ExcelCustom has to run first.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Pdf.Devices;

using AsposeConverter.Properties;

namespace AsposeConverter
{
    /// <summary>
    /// Tells a text node from an image node read from the exported XML; AddContent and
    /// TryInsertCell choose AddText or AddImg by it.
    /// </summary>
    enum XmlNodeType
    {
        XNT_TEXT,
        XNT_IMG,
    }

    /// <summary>
    /// One positioned item from the exported XML, in page units. In merge mode y includes the
    /// heights of the earlier pages. Font fields are filled only for children of a font element;
    /// elsewhere fontSize stays 0 and callers fall back to size 11.
    /// </summary>
    class XmlNodeInfo
    {
        public XmlNodeType type;
        public string content;
        public string imgSrc;
        public RectangleF rect;
        public double fontSize;
        public string fontFace;
        public string fontColor;
        public string fontSrc;
 
    }

    /// <summary>
    /// Per-page layout, and a value type: copies share xmls and the arrays by reference, but scalar
    /// fields and reassigned arrays only change where the struct is reached by ref or index.
    /// </summary>
    struct TableLayoutInfo
    {
        public int pageNo;
        public float factorX;
        public float factorY;
        public float pageWidth;
        public float pageHeight;
        public float imgWidth;
        public float imgHeight;

        /// <summary>
        /// Nodes grouped by their exact float top y, one list per visual line; GetXml sorts each
        /// list by X.
        /// </summary>
        public Dictionary<float, List<XmlNodeInfo>> xmls;

        /// <summary>
        /// Rectangles as read from the detector file, in image pixels; the InPage copy is the same
        /// set scaled into page units.
        /// </summary>
        public RectangleF[] innerTableRectsInImg;
        public RectangleF[] innerTableRectsInPage;

        public RectangleF[] extTableRectsInImg;
        public RectangleF[] extTableRectsInPage;

        /// <summary>
        /// Line boxes and image boxes that GetPosSet builds for nodes outside every ext rectangle;
        /// SetBordersAndMergeCell and AddContent read them afterwards.
        /// </summary>
        public RectangleF[] charRectInPage;
        public RectangleF[] imgRectInPage;
    };

    class Pdf2Excel
    {

        /// <summary>
        /// Binds DetectTables from MyOpenCV.dll in an x64 subfolder, while the x86 twin loads the
        /// same export by plain name. Paths go in as char arrays, and the caller ignores the bool
        /// and reads results only from the output file.
        /// </summary>
        private class x64
        {
            [DllImport("x64/MyOpenCV.dll", EntryPoint = "DetectTables")]
            public static extern bool DetectTables(char[] input, char[] output);
        }

        private class x86
        {
            [DllImport("MyOpenCV.dll", EntryPoint = "DetectTables")]
            public static extern bool DetectTables(char[] input, char[] output);
        }

        /// <summary>
        /// Pointer size of 8 bytes means a 64-bit process, which picks the x64 binding.
        /// </summary>
        public static bool Is64BitProcess
        {
            get { return IntPtr.Size == 8; }
        }

        /// <summary>
        /// Runs the whole conversion, filling m_sf, the temp paths, m_pdf and m_xml, which the
        /// later methods rely on. An exception outside the per-page handlers stops the run and is
        /// reported through the status file.
        /// </summary>
        public void Pdf2ExcelCustom(StatusFile sf)
        {
            m_sf = sf;

            m_tempPath = sf.m_strTempPath;
            // CreateDirectory does nothing when the folder already exists, so reruns into the same
            // temp path do not fail here.
            Directory.CreateDirectory(m_tempPath);
            m_tempXmlPath = Path.Combine(m_tempPath, "xml");
            Directory.CreateDirectory(m_tempXmlPath);
            m_tempXmlFileName = Path.Combine(m_tempXmlPath, "tmp.xml");
            m_tempImgPath = Path.Combine(m_tempPath, "img");
            Directory.CreateDirectory(m_tempImgPath);

            m_sf.WriteLogFile("Create TempPath Succeed!");

            Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook();
            // A new workbook starts with one sheet; removing it leaves only the sheets
            // BuildExcelFile adds, named "1", "2" and so on.
            workbook.Worksheets.RemoveAt(0);

            try
            {
                m_pdf = ConverterHelper.GetSelectedPagesDocument(sf.m_strInputFilePath, sf.m_strPassword,sf.m_strPages);
                m_sf.WriteLogFile("Open Pdf Path Succeed!");
                m_sf.SetPercent(1, 1, 20, true);
                // The MobiXml export goes to xml/tmp.xml; AddImg later resolves image src
                // attributes against this same folder.
                m_pdf.Save(m_tempXmlFileName, Aspose.Pdf.SaveFormat.MobiXml);
                m_xml = new System.Xml.XmlDocument();
                m_xml.Load(m_tempXmlFileName);
                m_sf.SetPercent(1, 1, 20, true);

                List<TableLayoutInfo> tableLayoutInfos = new List<TableLayoutInfo>();

                // Aspose.Pdf page indexes are 1-based, and i doubles as the layout pageNo that
                // GetXml matches XML pages against.
                for (int i = 1; i <= m_pdf.Pages.Count; i++)
                {
                    string imgPath = Path.Combine(m_tempImgPath, i + ".png");
                    // The detector output sits beside the image, e.g. img/3.png.txt for page 3.
                    string tableInfo = imgPath + ".txt";

                    // 1.通过Aspose生成PNG文件
                    try
                    {
                        using (FileStream fs = new FileStream(imgPath, FileMode.Create))
                        {
                            // At 200 DPI an image pixel is 72/200 of a PDF point, so a 612-pt wide
                            // page renders about 1700 px wide and factorX comes out near 0.36.
                            PngDevice pd = new PngDevice(new Resolution(200));
                            pd.Process(m_pdf.Pages[i], fs);
                            fs.Close();
                        }
                    }
                    catch (Exception ex)
                    {

                        // A failed render is only logged; the detector still runs, and if no
                        // output file appears sizeX stays 0 and the page gets no layout.
                        m_sf.WriteLogFile(ex.ToString());
                    }
                    // 2.通过调用openCV，输出表格信息到文件中
                    if (Is64BitProcess)
                        x64.DetectTables(imgPath.ToCharArray(), tableInfo.ToCharArray());
                    else
                        x86.DetectTables(imgPath.ToCharArray(), tableInfo.ToCharArray());

                    // 3.读取表格信息
                    float sizeX = 0;
                    // sizeX stays 0 unless a size line is read, and that zero later marks the page
                    // as having no table info.
                    float sizeY = 0;

                    List<RectangleF> innerRects = new List<RectangleF>();
                    List<RectangleF> extRects = new List<RectangleF>();
                    
                    try
                    {
                        // The file is split on CRLF and each line on single spaces. A 3-field line
                        // sets the image size (its first field is ignored), and a 5-field line is
                        // tag, x, y, width, height. Lines with any other field count, such as a
                        // trailing empty one, are skipped, and Convert.ToSingle parses with the
                        // current culture.
                        if (File.Exists(tableInfo))
                        {

                            FileStream fs = new FileStream(tableInfo, FileMode.Open);

                            byte[] btData = new byte[fs.Length];

                            // 将文件读入到buffer缓存区
                            int offset = 0;
                            do
                            {
                                offset += fs.Read(btData, 0, (int)fs.Length);
                            } while (offset < fs.Length);
                            fs.Close();

                            // The bytes are decoded as UTF-8 before splitting.
                            string text = new UTF8Encoding().GetString(btData);
                            string[] info = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            for(int k = 0; k < info.Length; k++)
                            {
                                //对源字符串按' '进行分割
                                string[] st = info[k].Split(new char[] { ' ' });
                                if (st.Length == 3)
                                {
                                    sizeX = Convert.ToSingle(st[1]);
                                    sizeY = Convert.ToSingle(st[2]);
                                }
                                else if (st.Length == 5)
                                {
                                    // Width and height lose 1, so "ext 10 20 101 51" becomes (10,
                                    // 20, 100, 50); tag "ext" goes to the outer list and any other
                                    // tag to the inner list.
                                    RectangleF rect = new RectangleF(Convert.ToSingle(st[1]), Convert.ToSingle(st[2]), Convert.ToSingle(st[3]) - 1, Convert.ToSingle(st[4]) - 1);
                                    if (st[0] == "ext")
                                    {
                                        extRects.Add(rect);
                                    }
                                    else
                                    {
                                        innerRects.Add(rect);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.sf.WriteLogFile(ex.ToString());
                        // A parse error drops this page completely: no layout is added for it, and
                        // its progress step is skipped.
                        continue;
                    }

                    // Only pages whose file gave a size line become layouts, so the layout count
                    // can be smaller than the page count.
                    if(sizeX != 0)
                    {
                        TableLayoutInfo tableLayoutInfo = new TableLayoutInfo();
                        tableLayoutInfo.pageNo = i;
                        float imgX = (float)m_pdf.Pages[i].MediaBox.Width;
                        float imgY = (float)m_pdf.Pages[i].MediaBox.Height;
                        //如果文本内容反向（宽大于高）
                        if ((sizeX > sizeY && imgX < imgY) || (sizeX < sizeY && imgX > imgY))
                        {                            
                                tableLayoutInfo.pageWidth = imgY;
                                tableLayoutInfo.pageHeight = imgX;                                                      
                        }
                        else
                        {                            
                                tableLayoutInfo.pageWidth = imgX;
                                tableLayoutInfo.pageHeight = imgY;
                        }
                            
                        
                        tableLayoutInfo.imgWidth = sizeX;
                        tableLayoutInfo.imgHeight = sizeY;
                        // factorX = pageWidth / imgWidth; factorY is stored, but the scaling loops
                        // below use factorX for every coordinate.
                        tableLayoutInfo.factorX = tableLayoutInfo.pageWidth / tableLayoutInfo.imgWidth;
                        tableLayoutInfo.factorY = tableLayoutInfo.pageHeight / tableLayoutInfo.imgHeight;
                        tableLayoutInfo.innerTableRectsInImg = innerRects.ToArray();
                        tableLayoutInfo.extTableRectsInImg = extRects.ToArray();

                        int innerCnt = tableLayoutInfo.innerTableRectsInImg.Length;
                        int extCnt = tableLayoutInfo.extTableRectsInImg.Length;
                        tableLayoutInfo.innerTableRectsInPage = new RectangleF[innerCnt];
                        tableLayoutInfo.extTableRectsInPage = new RectangleF[extCnt];
                        // The page arrays start as copies of the image arrays and are then scaled
                        // in place; RectangleF is a struct, so indexing changes the array element
                        // itself.
                        Array.Copy(tableLayoutInfo.innerTableRectsInImg, tableLayoutInfo.innerTableRectsInPage, innerCnt);
                        Array.Copy(tableLayoutInfo.extTableRectsInImg, tableLayoutInfo.extTableRectsInPage, extCnt);
                        tableLayoutInfo.xmls = new Dictionary<float,List<XmlNodeInfo>>();

                        for (int k = 0; k < innerCnt; k++)
                        {
                            // X, Y, Width and Height are all multiplied by factorX, e.g. 0.36
                            // turns (100, 200, 500, 50) into (36, 72, 180, 18).
                            tableLayoutInfo.innerTableRectsInPage[k].X *= tableLayoutInfo.factorX;
                            tableLayoutInfo.innerTableRectsInPage[k].Y *= tableLayoutInfo.factorX;
                            tableLayoutInfo.innerTableRectsInPage[k].Width *= tableLayoutInfo.factorX;
                            tableLayoutInfo.innerTableRectsInPage[k].Height *= tableLayoutInfo.factorX;
                        }

                        for (int k = 0; k < extCnt; k++)
                        {
                            tableLayoutInfo.extTableRectsInPage[k].X *= tableLayoutInfo.factorX;
                            tableLayoutInfo.extTableRectsInPage[k].Y *= tableLayoutInfo.factorX;
                            tableLayoutInfo.extTableRectsInPage[k].Width *= tableLayoutInfo.factorX;
                            tableLayoutInfo.extTableRectsInPage[k].Height *= tableLayoutInfo.factorX;
                        }

                        tableLayoutInfos.Add(tableLayoutInfo);
                        m_sf.SetPercent(i, m_pdf.Pages.Count, 40, false);
                    }

                }

                

                // MergeExcelSheets chooses between one sheet for all layouts and one per layout.
                BuildExcelFile(ref workbook, m_tempXmlFileName, ref tableLayoutInfos,sf.m_option.Pdf2Office.MergeExcelSheets);
                m_sf.SetPercent(1, 1, 40, true);
                // The workbook is saved under the temp folder first and only then copied over the
                // output with overwrite, so an existing output is replaced only after a complete
                // save.
                workbook.Save(Path.Combine(m_tempPath, "tmp.xlsx"));
                m_sf.SetPercent(1, 1, 20, true);
                File.Copy(Path.Combine(m_tempPath, "tmp.xlsx"), sf.m_strOutputFilePath, true);

            }
            catch (Exception ex)
            {
                // Failures in opening, exporting, building, saving or copying all end here: they
                // are logged, kept in m_strErrorInfo and written to the status file instead of
                // being thrown.
                m_sf.WriteLogFile(ex.ToString());
                m_sf.m_strErrorInfo = ex.ToString();
                m_sf.WriteStatusFile();
                
            }

        }

        public HashSet<int> m_stPages = new HashSet<int>();
        public Aspose.Pdf.Document m_pdf;
        
        public string m_tempPath;
        public string m_tempXmlPath;
        public string m_tempXmlFileName;
        private System.Xml.XmlDocument m_xml;
        /// <summary>
        /// Scale from page units to Excel pixels. SetCellWidthAndHeight and AddImg multiply by it
        /// and TryInsertCell divides by it, so a 100-unit column becomes 150 px and reads back as
        /// 100.
        /// </summary>
        private float m_factorAll = 1.5f;
        public string m_tempImgPath;

        public StatusFile m_sf;

        /// <summary>
        /// Fills each layout's xmls from the pdf2xml root's page elements, which are visited in
        /// order. allPageHeights has one entry per layout and is read by XML page index to build
        /// the running y offset. Needs a non-empty list because of the fallback to entry 0, which
        /// BuildExcelFile makes sure of.
        /// </summary>
        void GetXml(ref List<TableLayoutInfo> tableLayoutInfos, float[] allPageHeights)
        {
            System.Xml.XmlNodeList bookNodes = m_xml.SelectSingleNode("pdf2xml").SelectNodes("page");
            float pageTotalHeight = 0;

            for (int i = 0; i < bookNodes.Count; i++)
            {
                // Each XML page takes the entry of its own page number. When pages were merged into
                // one entry, every XML page falls back to entry 0, so all nodes land in the single
                // merged layout. Without merging, a page missing from tableLayoutInfos (no table
                // info read) also falls back to entry 0.
                int layoutIdx = tableLayoutInfos.FindIndex(t => t.pageNo == i + 1);
                // The struct is copied here, but xmls is a shared dictionary, so nodes added
                // through the copy land in the list's entry.
                TableLayoutInfo tableLayoutInfo = (layoutIdx >= 0) ? tableLayoutInfos[layoutIdx] : tableLayoutInfos[0];
                XmlElement node = (XmlElement)bookNodes.Item(i);
                try
                {
                    foreach (XmlElement element in node.ChildNodes)
                    {

                        switch (element.Name)
                        {

                            case "text":
                            case "img":
                                {
                                    float x = Convert.ToSingle(element.GetAttribute("x"));
                                    // The offset stacks pages in merge mode: with a first page 792
                                    // high, y = 100 on the second page becomes 892. Without
                                    // merging the array is [0], so the offset stays 0.
                                    float y = Convert.ToSingle(element.GetAttribute("y")) + pageTotalHeight;
                                    float w = Convert.ToSingle(element.GetAttribute("width"));
                                    float h = Convert.ToSingle(element.GetAttribute("height"));
                                    // For text nodes the stored rect starts h above the given y,
                                    // so text and images are both keyed by the upper edge.
                                    if (element.Name == "text")
                                        y -= h;

                                    // Sizes are truncated before the zero test, so a node 0.9 wide
                                    // is dropped as well.
                                    int intW = (int)w;
                                    int intH = (int)h;
                                    if (intW == 0 || intH == 0)
                                        break;
                                    // Grouping uses the exact float y, so items a fraction apart
                                    // form separate lines and later separate row edges.
                                    if (!tableLayoutInfo.xmls.ContainsKey(y))
                                    {
                                        tableLayoutInfo.xmls.Add(y, new List<XmlNodeInfo>());
                                    }

                                    tableLayoutInfo.xmls[y].Add(new XmlNodeInfo()
                                    {
                                        type = element.Name == "text" ? XmlNodeType.XNT_TEXT : XmlNodeType.XNT_IMG,
                                        content = element.InnerText,
                                        imgSrc = element.GetAttribute("src"),
                                        rect = new System.Drawing.RectangleF(x, y, w, h)
                                    });
                                    break;
                                }
                            // Each child of a font element takes that element's size, face, src
                            // and colour. The child's name decides text or image, and a zero-size
                            // child is skipped with continue without ending the font element.
                            case "font":
                                {
                                    float fontSize = Convert.ToSingle(element.GetAttribute("size"));
                                    string fontFace = element.GetAttribute("face");
                                    string fontSrc = element.GetAttribute("src");
                                    string fontcolor = element.GetAttribute("color");
                                    foreach (XmlElement childNode in element.ChildNodes)
                                    {
                                        float x = Convert.ToSingle(childNode.GetAttribute("x"));
                                        float y = Convert.ToSingle(childNode.GetAttribute("y")) + pageTotalHeight;
                                        float w = Convert.ToSingle(childNode.GetAttribute("width"));
                                        float h = Convert.ToSingle(childNode.GetAttribute("height"));
                                        if (childNode.Name == "text")
                                            y -= h;

                                        int intW = (int)w;
                                        int intH = (int)h;
                                        if (intW == 0 || intH == 0)
                                            continue;
                                        if (!tableLayoutInfo.xmls.ContainsKey(y))
                                        {
                                            tableLayoutInfo.xmls.Add(y, new List<XmlNodeInfo>());
                                        }

                                        tableLayoutInfo.xmls[y].Add(new XmlNodeInfo()
                                        {
                                            fontSize = fontSize,
                                            fontFace = fontFace,
                                            fontSrc = fontSrc,
                                            fontColor = fontcolor,
                                            type = childNode.Name == "text" ? XmlNodeType.XNT_TEXT : XmlNodeType.XNT_IMG,
                                            content = childNode.InnerText,
                                            imgSrc = childNode.GetAttribute("src"),
                                            rect = new System.Drawing.RectangleF(x, y, w, h)
                                        });
                                      
                                    }
                                    break;
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the rest of this XML page only; nodes already added stay
                    // in the layout.
                    Program.sf.WriteLogFile(ex.ToString());
                }
                // Added after the catch, so a node that fails to parse does not shift later pages.
                if (i < allPageHeights.Length)
                    pageTotalHeight += allPageHeights[i];
            }

            // Each line is ordered by X so AddText, which appends to a cell's existing text, joins
            // items left to right. Equal X compares as 0, and List.Sort is not stable, so items
            // with equal X keep no fixed order.
            TableLayoutInfo[] tlInfos = tableLayoutInfos.ToArray();
            for (int i = 0; i < tlInfos.Length; i++)
            {
                foreach (List<XmlNodeInfo> xnis in tlInfos[i].xmls.Values)
                {
                    
                    xnis.Sort(delegate(XmlNodeInfo l,XmlNodeInfo r)
                    {
                        if (l.rect.X == r.rect.X)
                            return 0;

                        return l.rect.X > r.rect.X ? 1 : -1;
                    });

                }
            }
        }

        /// <summary>
        /// Returns the first rectangle containing the point, or -1. RectangleF.Contains includes
        /// the left and top edges but not the right and bottom, so x = Right misses.
        /// </summary>
        int GetIdxInRect(RectangleF[] rcs,float x,float y)
        {
            for (int i = 0; i < rcs.Length; i++)
            {
                RectangleF rc = rcs[i];
                if (rc.Contains(x, y))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Splits any gap between neighbouring sorted positions that exceeds 255 by adding
        /// positions every 250. The list is what BuildExcelFile uses afterwards, so it must arrive
        /// sorted.
        /// </summary>
        void DoWithValidWH(ref HashSet<float> allPosSet,ref List<float> allPosList)
        {
            List<float> lst = new List<float>();
            float[] poss = allPosList.ToArray();
            for (int i = 1; i < poss.Length; i++)
            {
                if (poss[i] - poss[i - 1] > 255)
                {
                    // Example: positions [0, 600] gain 250 and then 500, since 600 - 250 >= 255
                    // but 600 - 500 < 255, giving [0, 250, 500, 600].
                    float newPos = poss[i - 1] + 250;
                    float oldPos = poss[i];

                    lst.Add(newPos);
                    // Each added position stays at least 5 below the next existing one, so no
                    // duplicate enters the list, which the later xDict.Add calls need.
                    while (oldPos - newPos >= 255)
                    {
                        newPos = newPos + 250;
                        lst.Add(newPos);
                    }
                }
            }

            if (lst.Count > 0)
            {
                Program.sf.WriteLogFile("=== Has Detected Invalid WH ===");
                foreach (float nPos in lst)
                {
                    int intPos = (int)nPos;
                    // The set receives the truncated value while the list keeps the exact float,
                    // e.g. 260 in the set and 260.5 in the list.
                    allPosSet.Add(intPos);
                }

                allPosList.AddRange(lst);
                allPosList.Sort();
            }

        }

        /// <summary>
        /// Turns layouts into worksheets. It optionally stacks them into one, fills xmls through
        /// GetXml, then for each layout collapses near-duplicate table lines and derives grid
        /// edges. After that it sizes rows and columns, maps edges to indexes, draws borders and
        /// merges, and fills content.
        /// </summary>
        void BuildExcelFile(ref Workbook workbook, string xmlPath, ref List<TableLayoutInfo> tableLayoutInfos,bool merge)
        {
            // With no layouts the workbook keeps no sheets, because the default sheet was removed
            // earlier.
            if (tableLayoutInfos.Count == 0) return;
            List<float> columnPos = new List<float>();
            List<float> rowPos = new List<float>();
            Dictionary<float, int> xDict = new Dictionary<float, int>();
            Dictionary<float, int> yDict = new Dictionary<float, int>();

            List<float> pageTotalHeights = new List<float>();
            TableLayoutInfo[] tableLayoutInfoArray = null;

            if(merge)
            {
                // The merged layout takes its factors from the first page, the widest page's width
                // and the summed heights, with rectangles shifted down by the height above them.
                TableLayoutInfo mergeTableInfo = new TableLayoutInfo();
                mergeTableInfo.pageNo = 1;
                mergeTableInfo.factorX = tableLayoutInfos[0].factorX;
                mergeTableInfo.factorY = tableLayoutInfos[0].factorY;
                mergeTableInfo.pageHeight = 0;
                mergeTableInfo.pageWidth = 0;
                mergeTableInfo.imgHeight = 0;
                mergeTableInfo.imgWidth = 0;
                mergeTableInfo.xmls = new Dictionary<float, List<XmlNodeInfo>>();

                List<RectangleF> mergeRectInPage = new List<RectangleF>();
                List<RectangleF> mergeExtRectInPage = new List<RectangleF>();
                foreach(TableLayoutInfo pageTableInfo in tableLayoutInfos)
                {
                    for(int j = 0;j < pageTableInfo.innerTableRectsInPage.Length;j++)
                    {
                        RectangleF rect = pageTableInfo.innerTableRectsInPage[j];
                        // Each rectangle moves down by the heights of the pages before it, e.g. by
                        // 1584 on the third of three 792-high pages.
                        rect.Y += mergeTableInfo.pageHeight;
                        mergeRectInPage.Add(rect);
                    }

                    for (int j = 0; j < pageTableInfo.extTableRectsInPage.Length; j++)
                    {
                        RectangleF rect = pageTableInfo.extTableRectsInPage[j];
                        rect.Y += mergeTableInfo.pageHeight;
                        mergeExtRectInPage.Add(rect);
                    }

                    if(mergeTableInfo.pageWidth < pageTableInfo.pageWidth)
                    {
                        mergeTableInfo.pageWidth = pageTableInfo.pageWidth;
                        mergeTableInfo.imgWidth = pageTableInfo.imgWidth;
                    }

                    mergeTableInfo.pageHeight += pageTableInfo.pageHeight;
                    mergeTableInfo.imgHeight += pageTableInfo.imgHeight;
                    // These heights become GetXml's running offsets, in the same order as the
                    // rectangles were stacked.
                    pageTotalHeights.Add(pageTableInfo.pageHeight);
                }

                mergeTableInfo.innerTableRectsInPage = mergeRectInPage.ToArray();
                mergeTableInfo.extTableRectsInPage = mergeExtRectInPage.ToArray();

                tableLayoutInfos.Clear();
                // The caller's list now holds only the merged entry, because tableLayoutInfos is
                // passed by ref.
                tableLayoutInfos.Add(mergeTableInfo);
                                                             
            }
            else
            {
                pageTotalHeights.Add(0);
            }
                        
            // GetXml has to run after merging so all nodes land in the entry that is processed.
            GetXml(ref tableLayoutInfos, pageTotalHeights.ToArray());
            // Later steps pass array elements by ref, so RemoveLineWidth and GetPosSet write into
            // this array, not into the list.
            tableLayoutInfoArray = tableLayoutInfos.ToArray();
                        
            // pageNo counts layouts, so a sheet's name can differ from its PDF page when earlier
            // pages had no layout.
            for (int pageNo = 1; pageNo <= tableLayoutInfoArray.Length; pageNo++)
            {
                int remCnt = 0;
                // Repeats until a pass merges no X edges, since a merge can create a new midpoint
                // that lies within 3 of another edge.
                while (RemoveLineWidth(ref  tableLayoutInfoArray[pageNo - 1].innerTableRectsInPage))//去除只有一个像素的线的影响
                {
                    remCnt++;
                }
                HashSet<float> allXPosSet;
                HashSet<float> allYPosSet;
                // Must follow RemoveLineWidth so that grid edges equal the collapsed rectangle
                // edges exactly; the dictionary lookups match floats by equality.
                GetPosSet(out allXPosSet, out allYPosSet, ref tableLayoutInfoArray[pageNo - 1]);
                Worksheet worksheet = workbook.Worksheets.Add(Convert.ToString(pageNo));
                columnPos.Clear();
                rowPos.Clear();
                foreach (float x in allXPosSet)
                {
                    columnPos.Add(x);
                }
                foreach (float y in allYPosSet)
                {
                    rowPos.Add(y);
                }
                columnPos.Sort();
                rowPos.Sort();

                // Runs after sorting because it compares neighbours.
                DoWithValidWH(ref allXPosSet, ref columnPos);
                DoWithValidWH(ref allYPosSet, ref rowPos);

                //设置行列宽度
                SetCellWidthAndHeight(ref worksheet, columnPos.ToArray(), rowPos.ToArray());

                xDict.Clear();
                yDict.Clear();
                float[] xPos = columnPos.ToArray();
                float[] yPos = rowPos.ToArray();
                for (int i = 0; i < xPos.Length; i++)
                {
                    // Position k (0-based) maps to k + 1 because column k + 1 starts at xPos[k].
                    // With [50, 150, 300], a rect from 50 to 300 starts at column 1 and spans 2
                    // columns.
                    xDict.Add(xPos[i], i + 1);
                }
                for (int i = 0; i < yPos.Length; i++)
                {
                    yDict.Add(yPos[i], i + 1);
                }
                //设置表格
                SetBordersAndMergeCell(ref workbook, ref worksheet, ref xDict, ref yDict, ref tableLayoutInfoArray[pageNo - 1].innerTableRectsInPage, ref tableLayoutInfoArray[pageNo - 1].charRectInPage);
                //添加内容
                AddContent(ref workbook, ref worksheet, ref tableLayoutInfoArray[pageNo - 1], ref xDict, ref yDict);
            }
        }
        /// <summary>
        /// Moves table edges that are 3 or less apart to their midpoint. Edges 100 and 102 become
        /// 101: a rect at X 100 shifts right and shrinks so its Right is unchanged, and one ending
        /// at 102 gets a width that ends at 101. Only X merges set the return value.
        /// </summary>
        static bool RemoveLineWidth(ref RectangleF[] innerTableRects)//去除只有一个像素的线
        {
            bool haveRemove = false;
            HashSet<float> allXPosSet = new HashSet<float>();
            HashSet<float> allYPosSet = new HashSet<float>();
            int Threshold = 3;//阈值，间距小于等于3时进行合并
            for (int i = 0; i < innerTableRects.Count(); i++)
            {
                RectangleF rc = innerTableRects[i];
                allXPosSet.Add(rc.X);
                allXPosSet.Add(rc.Right);
                allYPosSet.Add(rc.Y);
                allYPosSet.Add(rc.Bottom);

            }

            List<float> columnPos = new List<float>();
            List<float> rowPos = new List<float>();
            foreach (float x in allXPosSet)
            {
                columnPos.Add(x);
            }
            foreach (float y in allYPosSet)
            {
                rowPos.Add(y);
            }
            columnPos.Sort();
            rowPos.Sort();

            float[] xPos = columnPos.ToArray();
            float[] yPos = rowPos.ToArray();

            Dictionary<float, float> xChange = new Dictionary<float, float>();
            for (int i = 1; i < xPos.Length; i++)
            {
                if (xPos[i] - xPos[i - 1] <= Threshold)
                {
                    float mid = (xPos[i] + xPos[i - 1]) / 2;
                    xChange[xPos[i]] = mid;

                    xChange[xPos[i - 1]] = mid;
                    // The midpoint maps to itself so rectangles already on it stay put; with a
                    // chain like 100, 102, 104, later pairs overwrite earlier entries, and the
                    // next pass collapses what is left.
                    xChange[mid] = mid;
                    haveRemove = true;
                }
            }
            Dictionary<float, float> yChange = new Dictionary<float, float>();
            for (int i = 1; i < yPos.Length; i++)
            {
                if (yPos[i] - yPos[i - 1] <= Threshold)
                {
                    float mid = (yPos[i] + yPos[i - 1]) / 2;
                    yChange[yPos[i]] = mid;
                    yChange[yPos[i - 1]] = mid;
                    yChange[mid] = mid;

                }
            }
            for (int i = 0; i < innerTableRects.Count(); i++)
            {
                // Left and top shifts also adjust width and height, which keeps Right and Bottom
                // fixed for the checks that follow.
                if (xChange.ContainsKey(innerTableRects[i].X))
                {
                    float shouldChange = xChange[innerTableRects[i].X] - innerTableRects[i].X;
                    innerTableRects[i].X += shouldChange;
                    innerTableRects[i].Width -= shouldChange;
                }
                if (xChange.ContainsKey(innerTableRects[i].Right))
                {
                    innerTableRects[i].Width = xChange[innerTableRects[i].Right] - innerTableRects[i].X;
                }

                if (yChange.ContainsKey(innerTableRects[i].Y))
                {
                    float shouldChange = yChange[innerTableRects[i].Y] - innerTableRects[i].Y;
                    innerTableRects[i].Y += shouldChange;
                    innerTableRects[i].Height -= shouldChange;
                }
                if (yChange.ContainsKey(innerTableRects[i].Bottom))
                {
                    innerTableRects[i].Height = yChange[innerTableRects[i].Bottom] - innerTableRects[i].Y;
                }

            }

            return haveRemove;
        }
        /// <summary>
        /// Builds the column and row edge sets for one layout. It takes every node whose top-left
        /// lies outside all ext rectangles, sorting texts into line boxes and images into
        /// imgRectInPage. Texts sharing a top y are joined into one box spanning all of them, and
        /// its edges go into the sets together with every inner table edge. Images add no edges.
        /// </summary>
        void GetPosSet(out HashSet<float> allXPosSet, out HashSet<float> allYPosSet, ref TableLayoutInfo tableLayoutInfo)
        {
            List<RectangleF> allRecordsRects = new List<RectangleF>();
            List<RectangleF> allImgRects = new List<RectangleF>();
            try
            {
                foreach (List<XmlNodeInfo> xnis in tableLayoutInfo.xmls.Values)
                {
                    foreach (XmlNodeInfo xmlNodeInfo in xnis)
                    {
                        float x = xmlNodeInfo.rect.X;
                        float y = xmlNodeInfo.rect.Y;

                        // Only the node's top-left point is tested, so a node starting inside an
                        // ext rectangle is left out even if it extends beyond it.
                        if (GetIdxInRect(tableLayoutInfo.extTableRectsInPage, x, y) < 0)
                        {
                            RectangleF tmp= xmlNodeInfo.rect;
                            if (xmlNodeInfo.type != XmlNodeType.XNT_IMG)
                                allRecordsRects.Add(tmp);
                            else
                                allImgRects.Add(tmp);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Program.sf.WriteLogFile(ex.ToString());
            }

            allXPosSet = new HashSet<float>();
            allYPosSet = new HashSet<float>();


            Dictionary<float, List<RectangleF>> mapDict = new Dictionary<float, List<RectangleF>>();
            foreach (RectangleF rc in allRecordsRects.ToArray())
            {
                if (!mapDict.ContainsKey(rc.Y))
                {
                    mapDict.Add(rc.Y, new List<RectangleF>());
                }
                mapDict[rc.Y].Add(rc);
            }
            allRecordsRects.Clear();

            float maxY = 0;
            foreach (var kp in mapDict)
            {
                RectangleF[] rcs = kp.Value.ToArray();
                // Starting from the line's first item, the box grows to the smallest X, the
                // largest Right and the lowest Bottom of its items, while maxY tracks the lowest
                // text bottom on the page.
                RectangleF rc = rcs[0];
                foreach (RectangleF rcTmp in rcs)
                {
                    if (rc.X > rcTmp.X)
                        rc.X = rcTmp.X;

                    if (rc.Right < rcTmp.Right)
                        rc.Width = rcTmp.Right - rc.X;

                    if (rc.Bottom < rcTmp.Bottom)
                        rc.Height = rcTmp.Bottom - rc.Y;

                    if (maxY < rcTmp.Bottom)
                        maxY = rcTmp.Bottom;

                }
                //添加字向上偏移3个像素
                if (rc.Y - 3 > 0)
                {
                    // Only boxes with Y above 3 are raised. AddContent probes at node top + 3,
                    // which stays inside a raised box.
                    rc.Y -= 3;
                    rc.Height += 3;
                }

                allRecordsRects.Add(rc);
            }

            if (tableLayoutInfo.innerTableRectsInPage.Length == 0 && allRecordsRects.Count > 0)
            {
                //没有找到表格线，这里添加一个默认的
                float minX = allRecordsRects[0].X;
                // Every line box is widened to one shared span, so the sheet gets a single column
                // with one row per text line.
                float maxRight = allRecordsRects[0].Right;
                foreach (RectangleF rc in allRecordsRects)
                {
                    if (minX > rc.X)
                        minX = rc.X;
                    if (maxRight < rc.Right)
                        maxRight = rc.Right;
                }

                List<RectangleF> newRects = new List<RectangleF>();
                float newWidth = maxRight - minX + 1;
                foreach (RectangleF rc in allRecordsRects)
                {
                    newRects.Add(new RectangleF(minX, rc.Y, newWidth, rc.Height));
                }

                allRecordsRects.Clear();
                allRecordsRects = newRects;
                allXPosSet.Add(minX);
                allXPosSet.Add(maxRight);
                foreach (RectangleF rc in allRecordsRects)
                {
                    allYPosSet.Add(rc.Y);
                }

                if (maxY > 0)
                    allYPosSet.Add(maxY);
            }
            else
            {
                // With table lines present, each line box adds its left, right and top; bottoms
                // are left out and only the lowest bottom on the page closes the last row.
                foreach (RectangleF rc in allRecordsRects)
                {
                    allXPosSet.Add(rc.X);
                    allXPosSet.Add(rc.Right);
                    allYPosSet.Add(rc.Y);
                }
                if (maxY > 0)
                    allYPosSet.Add(maxY);
            }


            // Inner table edges always join the sets, so table cells match grid positions exactly.
            foreach (RectangleF rc in tableLayoutInfo.innerTableRectsInPage)
            {
                allXPosSet.Add(rc.X);
                allXPosSet.Add(rc.Right);

                allYPosSet.Add(rc.Y);
                allYPosSet.Add(rc.Bottom);
            }

            // Written through the ref parameter into BuildExcelFile's array element, where
            // SetBordersAndMergeCell and AddContent read them.
            tableLayoutInfo.charRectInPage = allRecordsRects.ToArray();
            tableLayoutInfo.imgRectInPage = allImgRects.ToArray();
        }
        
        /// <summary>
        /// Each gap between sorted positions becomes one column width or row height, scaled by
        /// m_factorAll and truncated to whole pixels. Column 0 takes the first position itself, so
        /// [40, 140] gives 60 px and 150 px. An exception leaves the remaining sizes unset.
        /// </summary>
        void SetCellWidthAndHeight(ref Worksheet worksheet, float[] xPos, float[] yPos)
        {
            try
            {
                for (int i = 0; i < xPos.Length; i++)
                {
                    float val = (i == 0) ? xPos[i] : xPos[i] - xPos[i - 1];//第一列宽度为i - i-1;
                    val *= m_factorAll;
                    worksheet.Cells.SetColumnWidthPixel(i, (int)val);
                }
                for (int i = 0; i < yPos.Length; i++)
                {
                    float val = (i == 0) ? yPos[i] : yPos[i] - yPos[i - 1];//第一行高度为i - i-1;
                    val *= m_factorAll;
                    worksheet.Cells.SetRowHeightPixel(i, (int)val);
                }
            }
            catch (Exception ex)
            {
                Program.sf.WriteLogFile(ex.ToString());
            }

        }

        /// <summary>
        /// Applies thin borders over each inner table rectangle whose four edges are all grid
        /// positions, merging it when it covers more than one cell. Then merges each text line box
        /// across its columns. Rectangles with an edge missing from the dictionaries are skipped
        /// without notice.
        /// </summary>
        void SetBordersAndMergeCell(ref Workbook workbook, ref Worksheet worksheet, ref Dictionary<float, int> xDict, ref Dictionary<float, int> yDict, ref RectangleF[] innerTableRect, ref RectangleF[] charRect)
        {
            Cells cells = worksheet.Cells;

            //所有边框
            Style borderStyle = workbook.CreateStyle();
            borderStyle.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            borderStyle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            borderStyle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            borderStyle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            StyleFlag flag = new StyleFlag();
            flag.Borders = true;

            //单元格合并

            foreach (RectangleF rc in innerTableRect)
            {
                int startRow = 0;
                int endRow = 0;
                int startCol = 0;
                int endCol = 0;

                if (yDict.TryGetValue(rc.Y, out startRow)
                    && yDict.TryGetValue(rc.Bottom, out endRow)
                    && xDict.TryGetValue(rc.X, out startCol)
                    && xDict.TryGetValue(rc.Right, out endCol)
                    )
                {
                    // Example: yDict {200: 4, 230: 5, 260: 6} and a rect from 200 to 260 give
                    // startRow 4 and rowCnt 2, so rows 4 and 5.
                    int rowCnt = endRow - startRow;
                    int colCnt = endCol - startCol;
                    try
                    {
                        if (rowCnt > 0 && colCnt > 0)
                        {
                            Range mergedRange = cells.CreateRange(startRow, startCol, rowCnt, colCnt);
                            mergedRange.ApplyStyle(borderStyle, flag);
                            if (rowCnt > 1 || colCnt > 1)
                            {
                                mergedRange.Merge();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A merge that overlaps an earlier one fails here; it is logged and only
                        // that rectangle loses its border or merge.
                        Program.sf.WriteLogFile(ex.ToString());
                    }

                }
            }

            foreach (RectangleF rc in charRect)
            {
                int startRow = 0;
                int startCol = 0;
                int endCol = 0;


                if (yDict.TryGetValue(rc.Y, out startRow)
                    && xDict.TryGetValue(rc.X, out startCol)
                    && xDict.TryGetValue(rc.Right, out endCol)
                    )
                {
                    // Line boxes take one row, since their bottom is not a grid edge, and are
                    // merged only when they span more than one column.
                    int rowCnt = 1;
                    int colCnt = endCol - startCol;
                    try
                    {
                        if (rowCnt > 1 || colCnt > 1)
                        {
                            cells.CreateRange(startRow, startCol, rowCnt, colCnt).Merge();
                        }

                    }
                    catch (Exception ex)
                    {
                        Program.sf.WriteLogFile(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Places a node that falls in no known cell by walking the sheet's column widths and row
        /// heights, converted back to page units, until the node's top-left is inside. Both ends
        /// are inclusive, so a point on a boundary goes to the earlier column or row. Returns false
        /// after logging any exception.
        /// </summary>
        bool TryInsertCell(ref Worksheet worksheet, XmlNodeInfo node)
        {
            int row = 0;
            int col = 0;


            float x = 0;

            float curX = 0;
            float y = 0;
            float curY = 0;

            try
            {
                while (true)
                {
                    float w = worksheet.Cells.GetColumnWidthPixel(col) / m_factorAll;
                    curX += w;
                    if (node.rect.X >= x && node.rect.X <= curX)
                        break;
                    else
                    {
                        x += w;
                        col += 1;
                    }
                }

                while (true)
                {
                    float h = worksheet.Cells.GetRowHeightPixel(row) / m_factorAll;
                    curY += h;
                    if (node.rect.Y >= y && node.rect.Y <= curY)
                        break;
                    else
                    {
                        y += h;
                        row += 1;
                    }
                }
                if (node.type == XmlNodeType.XNT_TEXT)
                {
                    Cells cells = worksheet.Cells;

                    AddText(ref cells, row, col, node.content, (node.fontSize > 0) ? (float)node.fontSize : 11, node.fontColor);

                }
                else if (node.type == XmlNodeType.XNT_IMG)
                {
                    //取图片
                    string path = Path.Combine(m_tempXmlPath, node.imgSrc);
                    // x and y here are the page-unit origin of the found cell, so AddImg offsets
                    // the picture from that cell's corner.
                    AddImg(ref worksheet, row, col, (int)x, (int)y, path, node.rect.X, node.rect.Y, node.rect.Width, node.rect.Height);
                }
                return true;
            }
            catch (Exception ex)
            {
                Program.sf.WriteLogFile(ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Prefers an inner table rectangle containing the point and falls back to the second
        /// array, which AddContent fills with the text line boxes. It returns an empty rect, width
        /// 0, when neither contains the point.
        /// </summary>
        RectangleF FindRect(RectangleF[] tableRects, RectangleF[] extAllRects, float nx, float ny)
        {
            RectangleF findRect = new RectangleF();
            //先判断矩形区域
            int idx = GetIdxInRect(tableRects, nx, ny);
            //判断发现是表格中的点的还是画出来的线内部的点
            if (idx < 0)
            {
                int extIdx = GetIdxInRect(extAllRects, nx, ny);
                if (extIdx >= 0)
                    findRect = extAllRects[extIdx];
            }
            else
            {
                findRect = tableRects[idx];
            }

            return findRect;
        }
        /// <summary>
        /// Sizes a picture so its Excel width is w * m_factorAll pixels. For a 400-px-wide image
        /// and w = 100 the percentage is 37, which gives about 150 px. It then floats it at the
        /// node's offset from the cell origin, also scaled.
        /// </summary>
        void AddImg(ref Worksheet worksheet, int startRow, int startCol, int rcLeft, int rcTop, string src, float x, float y, float w, float h)
        {

            string picPath = Path.Combine(m_tempXmlPath, src);
            System.Drawing.Image img = System.Drawing.Image.FromFile(picPath);
            int width = img.Width;
            int height = img.Height;
            // Image.FromFile keeps the file open until disposed, so it is released before
            // Pictures.Add reads the same path.
            img.Dispose();
            // Set percentage of width and height of image being added

            int iWidthPercentage = (int)(w * 100 * m_factorAll / width);
            int iHeightPercentage = (int)(h * 100 * m_factorAll / height);

            int e = worksheet.Pictures.Add(startRow, startCol, picPath, iWidthPercentage, iHeightPercentage);
            Picture pic = worksheet.Pictures[e];
            pic.Placement = PlacementType.FreeFloating;
            pic.Left = (int)((x - rcLeft) * m_factorAll);
            pic.Top = (int)((y - rcTop) * m_factorAll);
        }

        /// <summary>
        /// Appends to whatever the cell already holds, so several nodes landing in one cell are
        /// joined without a separator in traversal order. Font size is truncated to an int, and a
        /// non-empty colour goes through ColorTranslator.FromHtml, as in "#FF0000". The style is
        /// read from the cell first, so borders set earlier survive the SetStyle call.
        /// </summary>
        void AddText(ref Cells cells, int startRow, int startCol, string content, float fontSize, string fontColor)
        {
            content = (cells[startRow, startCol].StringValue) + content;
            cells[startRow, startCol].PutValue(content);
            Style style = cells[startRow, startCol].GetStyle();
            style.Font.Size = (int)fontSize;
            if (!string.IsNullOrEmpty(fontColor))
                style.Font.Color = ColorTranslator.FromHtml(fontColor);
            style.IsTextWrapped = true;
            style.VerticalAlignment = TextAlignmentType.Center;
            style.HorizontalAlignment = TextAlignmentType.Center;
            cells[startRow, startCol].SetStyle(style, new StyleFlag()
            {
                Font = true,
                Borders = true,
                FontColor = true,
                FontSize = true,
                WrapText = true,
                HorizontalAlignment = true,
                VerticalAlignment = true
            });
        }

        /// <summary>
        /// Fills a sheet by probing each node 3 units right of and below its top-left. If the probe
        /// lies in a table rectangle or line box whose top-left corner is a grid position, the
        /// content goes into that rectangle's first cell, which is where any merge starts.
        /// Otherwise TryInsertCell places it by walking cell sizes. It must run after GetPosSet has
        /// set charRectInPage.
        /// </summary>
        void AddContent(ref Workbook workbook, ref Worksheet worksheet, ref TableLayoutInfo tableLayoutInfo, ref Dictionary<float, int> xDict, ref Dictionary<float, int> yDict)
        {
            List<RectangleF> allRects = new List<RectangleF>();
            RectangleF[] innerTableRects = tableLayoutInfo.innerTableRectsInPage;
            if (tableLayoutInfo.charRectInPage.Length > 0)
                allRects.AddRange(tableLayoutInfo.charRectInPage);
            RectangleF[] allRectTmp = allRects.ToArray();

            Cells cells = worksheet.Cells;
            try
            {
                foreach (List<XmlNodeInfo> xnis in tableLayoutInfo.xmls.Values)
                {
                    foreach (XmlNodeInfo node in xnis)
                    {

                        RectangleF realRect = node.rect;
                        realRect.X += 3;
                        realRect.Y += 3;

                        RectangleF findRect = FindRect(innerTableRects, allRectTmp, realRect.X, realRect.Y);

                        // Width 0 means FindRect found nothing; a rect whose corner is not in the
                        // dictionaries also falls back.
                        if (findRect.Width == 0 || !yDict.ContainsKey(findRect.Y) || !xDict.ContainsKey(findRect.X))
                        {
                            TryInsertCell(ref worksheet, node);
                            Program.sf.WriteLogFile("TryInsert:" + node.content);
                        }
                        else
                        {
                            int row = yDict[findRect.Y];
                            int col = xDict[findRect.X];
                            // A picture or colour that fails is logged and only that node is lost.
                            try
                            {
                                if (node.type == XmlNodeType.XNT_IMG)
                                {
                                    // AddImg gets the raw src and joins it with the xml folder
                                    // itself.
                                    AddImg(ref worksheet, row, col, (int)findRect.X, (int)findRect.Y, node.imgSrc, realRect.X, realRect.Y, realRect.Width, realRect.Height);
                                }

                                if (node.type == XmlNodeType.XNT_TEXT)
                                {
                                    AddText(ref cells, row, col, node.content, (node.fontSize > 0) ? (float)node.fontSize : 11, node.fontColor);
                                }
                            }
                            catch (Exception ex)
                            {
                                Program.sf.WriteLogFile(ex.ToString());
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-node handler stops the remaining nodes of this
                // sheet, and the workbook keeps what was already placed.
                Program.sf.WriteLogFile(ex.ToString());
            }

        }

    }
}

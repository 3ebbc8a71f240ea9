using System;
using System.Collections.Generic;
using System.IO;

namespace AsposeConverter
{
    /// <summary>
    /// Page selections, file names and sizes shared by the workers. A selection is text such as
    /// "all", "3" or "1,3,5-7"; pages outside the document are left out.
    /// </summary>
    static partial class ConverterHelper
    {
        /// <summary>
        /// The 1-based pages that the selection names within 1..pageCount; "all" names every page,
        /// and a selection that names no page of the document gives an empty set.
        /// </summary>
        public static HashSet<int> GetPagesNumberSet(string pages, int pageCount)
        {
            HashSet<int> set = new HashSet<int>();
            if (pages.Trim().ToLower() == "all")
            {
                for (int i = 1; i <= pageCount; ++i)
                    set.Add(i);
                return set;
            }
            foreach (HashSet<int> range in GetPageRanges(pages))
            {
                foreach (int i in range)
                {
                    if (i >= 1 && i <= pageCount)
                        set.Add(i);
                }
            }
            return set;
        }

        /// <summary>The selected pages of a PDF, opened with its password where one is given.</summary>
        public static Aspose.Pdf.Document GetSelectedPagesDocument(string path, string password, string pages)
        {
            Aspose.Pdf.Document doc = password.Length > 0 ? new Aspose.Pdf.Document(path, password) : new Aspose.Pdf.Document(path);
            HashSet<int> numberSet = GetPagesNumberSet(pages, doc.Pages.Count);
            if (numberSet.Count == doc.Pages.Count)
                return doc;
            Aspose.Pdf.Document outDoc = new Aspose.Pdf.Document();
            for (int i = 1; i <= doc.Pages.Count; ++i)
            {
                if (numberSet.Contains(i))
                    outDoc.Pages.Add(doc.Pages[i]);
            }
            return outDoc;
        }

        /// <summary>The last pages of the parts of a split: "2,5" gives 2 and 5.</summary>
        public static List<int> GetPageIntervals(string pages)
        {
            List<int> list = new List<int>();
            foreach (string item in pages.Split(','))
            {
                int n;
                if (int.TryParse(item.Trim(), out n) && n > 0)
                    list.Add(n);
            }
            return list;
        }

        /// <summary>The pages of each part: "1-2,4,6-7" gives {1,2}, {4} and {6,7}.</summary>
        public static List<HashSet<int>> GetPageRanges(string pages)
        {
            List<HashSet<int>> list = new List<HashSet<int>>();
            foreach (string item in pages.Split(','))
            {
                string[] ends = item.Split('-');
                int first, last;
                if (ends.Length > 2 || !int.TryParse(ends[0].Trim(), out first))
                    continue;
                if (ends.Length == 1)
                    last = first;
                else if (!int.TryParse(ends[1].Trim(), out last))
                    continue;
                HashSet<int> range = new HashSet<int>();
                for (int i = first; i <= last; ++i)
                    range.Add(i);
                if (range.Count > 0)
                    list.Add(range);
            }
            return list;
        }

        /// <summary>The file's size in bytes, or 0 where there is no file.</summary>
        public static long GetFileSize(string path)
        {
            return File.Exists(path) ? new FileInfo(path).Length : 0;
        }

        /// <summary>
        /// The file name, shortened so that a part written in the folder ("NAME_12.pdf") keeps
        /// its full path within 260 characters.
        /// </summary>
        public static string CheckFileNameLength(string folder, string fileName)
        {
            int maxLength = 260 - Path.GetFullPath(folder).Length - 1 - 16;
            if (fileName.Length > maxLength)
                fileName = fileName.Substring(0, Math.Max(1, maxLength));
            return fileName;
        }

        /// <summary>The picture formats that PdfToPic writes.</summary>
        public static bool IsSupportImgFormat(string format)
        {
            switch (format.ToLower().Trim('.'))
            {
                case "bmp":
                case "emf":
                case "gif":
                case "jpg":
                case "png":
                case "tif":
                case "tiff":
                    return true;
            }
            return false;
        }
    }
}

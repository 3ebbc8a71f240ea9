// Stand-in for Aspose.Pdf's Document, PageCollection and Page: only the members the converter
// calls. The document lives in a PDFsharp PdfDocument; text and images are read back through
// PdfPig from a snapshot of the current state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using UglyToad.PdfPig.Filters;
using UglyToad.PdfPig.Tokens;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace Aspose.Pdf
{
    public partial class Document : IDisposable
    {
        internal PdfSharp.Pdf.PdfDocument Pdf;
        /// <summary>The password the document opens with, or null; Import and Pig need it.</summary>
        internal string Password;
        /// <summary>Raised by every change, so that the cached copies below are made anew.</summary>
        internal int Version;
        int importVersion = -1, pigVersion = -1;
        PdfSharp.Pdf.PdfDocument importCopy;
        PigDocument pig;

        public PageCollection Pages { get; }

        public Document()
        {
            DocumentLibraries.Fonts.Ensure();
            Pdf = new PdfSharp.Pdf.PdfDocument();
            Pages = new PageCollection(this);
        }

        public Document(string filename) : this(filename, null) { }

        public Document(string filename, string password)
        {
            DocumentLibraries.Fonts.Ensure();
            Password = string.IsNullOrEmpty(password) ? null : password;
            Open(File.ReadAllBytes(filename));
            Pages = new PageCollection(this);
        }

        /// <summary>
        /// Opens the bytes for changes with the owner password, or else copies the pages of the
        /// document the user password opens. PDFsharp drops the encryption as it opens a file, so
        /// it is set again as it was: the algorithm, the permissions, an empty user password where
        /// the file has one and otherwise the password given, which an owner password unknown here
        /// leaves as the user password beside a new random owner password.
        /// </summary>
        void Open(byte[] data)
        {
            PdfSharp.Pdf.PdfDocument opened;
            string user = Password, owner = Password;
            try { Pdf = opened = PdfReader.Open(new MemoryStream(data), Password, PdfDocumentOpenMode.Modify); }
            catch (PdfReaderException) when (Password != null)
            {
                opened = PdfReader.Open(new MemoryStream(data), Password, PdfDocumentOpenMode.Import);
                Pdf = new PdfSharp.Pdf.PdfDocument { Version = opened.Version };
                foreach (PdfPage page in opened.Pages) Pdf.AddPage(page);
                owner = Guid.NewGuid().ToString("N");
            }
            var elements = opened.SecurityHandler.Elements;
            if (Password == null || !elements.ContainsKey("/Filter")) return;
            int version = elements.GetInteger("/V");
            var handler = Pdf.SecurityHandler;
            if (version >= 5) handler.SetEncryptionToV5();
            else if (version == 4 && elements.GetDictionary("/CF")?.Elements.GetDictionary("/StdCF")?.Elements.GetName("/CFM") == "/AESV2") handler.SetEncryptionToV4UsingAES();
            else if (version == 4) handler.SetEncryptionToV4UsingRC4();
            else if (version == 2) handler.SetEncryptionToV2(Math.Max(40, elements.GetInteger("/Length")));
            else handler.SetEncryptionToV1();
            handler.Elements.SetInteger("/P", elements.GetInteger("/P"));
            if (owner == Password) try { PdfReader.Open(new MemoryStream(data), "", PdfDocumentOpenMode.Import); user = ""; } catch (PdfReaderException) { }
            Pdf.SecuritySettings.UserPassword = user;
            Pdf.SecuritySettings.OwnerPassword = owner;
        }

        /// <summary>Marks the document changed.</summary>
        internal void Touch() { Version++; }

        /// <summary>
        /// The current state as PDF bytes, encrypted as the document is. PDFsharp saves a document
        /// once only, so the document is opened anew from those bytes; Pages find theirs by number.
        /// </summary>
        internal byte[] ToBytes()
        {
            if (Pdf.PageCount == 0) Pdf.AddPage();
            var ms = new MemoryStream();
            Pdf.Save(ms, false);
            byte[] data = ms.ToArray();
            Open(data);
            return data;
        }

        /// <summary>An Import-mode copy of the current state, which PDFsharp takes pages from.</summary>
        internal PdfSharp.Pdf.PdfDocument ImportCopy()
        {
            if (importVersion != Version || importCopy == null)
            {
                importCopy = PdfReader.Open(new MemoryStream(ToBytes()), Password, PdfDocumentOpenMode.Import);
                importVersion = Version;
            }
            return importCopy;
        }

        /// <summary>A PdfPig reading of the current state, for text, letters and images.</summary>
        internal PigDocument Pig()
        {
            if (pigVersion != Version || pig == null)
            {
                var options = new UglyToad.PdfPig.ParsingOptions();
                if (Password != null) options.Password = Password;
                options.FilterProvider = PigFilters.Instance;
                pig = PigDocument.Open(ToBytes(), options);
                pigVersion = Version;
            }
            return pig;
        }

        public void Save(string outputFileName)
        {
            File.WriteAllBytes(outputFileName, ToBytes());
        }

        public void Dispose() { }

        /// <summary>
        /// PdfPig's filters with ASCII85 decoded by PDFsharp: PdfPig's own does not end on streams
        /// of a megabyte or more, such as the pictures reportlab stores as ASCII85 + Flate.
        /// </summary>
        internal sealed class PigFilters : IFilterProvider, IFilter
        {
            internal static readonly PigFilters Instance = new PigFilters();

            IReadOnlyList<IFilter> Swap(IReadOnlyList<IFilter> filters)
            {
                return filters.Select(f => f is Ascii85Filter ? this : f).ToList();
            }

            public IReadOnlyList<IFilter> GetFilters(DictionaryToken dictionary) { return Swap(DefaultFilterProvider.Instance.GetFilters(dictionary)); }
            public IReadOnlyList<IFilter> GetNamedFilters(IReadOnlyList<NameToken> names) { return Swap(DefaultFilterProvider.Instance.GetNamedFilters(names)); }
            public IReadOnlyList<IFilter> GetAllFilters() { return Swap(DefaultFilterProvider.Instance.GetAllFilters()); }

            public bool IsSupported { get { return true; } }

            public Memory<byte> Decode(Memory<byte> input, DictionaryToken streamDictionary, IFilterProvider filterProvider, int filterIndex)
            {
                // PDFsharp's needs the end mark "~>", which PdfPig's reads without.
                try { return PdfSharp.Pdf.Filters.Filtering.Decode(input.ToArray(), "/ASCII85Decode"); }
                catch (ArgumentException) { return new Ascii85Filter().Decode(input, streamDictionary, filterProvider, filterIndex); }
            }
        }
    }

    public partial class PageCollection : IEnumerable<Page>
    {
        readonly Document doc;
        readonly List<Page> wrappers = new List<Page>();

        internal PageCollection(Document doc) { this.doc = doc; }

        public int Count { get { return doc.Pdf.PageCount; } }

        /// <summary>Pages are numbered from 1.</summary>
        public Page this[int index]
        {
            get
            {
                if (index < 1 || index > Count) throw new IndexOutOfRangeException("page " + index);
                while (wrappers.Count < Count) wrappers.Add(new Page(doc, wrappers.Count + 1));
                return wrappers[index - 1];
            }
        }

        /// <summary>A new empty page (A4) at the end.</summary>
        public Page Add()
        {
            doc.Pdf.AddPage();
            doc.Touch();
            return this[Count];
        }

        /// <summary>A copy of a page of another document (or of this one) at the end.</summary>
        public Page Add(Page page)
        {
            PdfPage source = page.Document.ImportCopy().Pages[page.Number - 1];
            doc.Pdf.AddPage(source);
            doc.Touch();
            return this[Count];
        }

        public void Add(PageCollection pages)
        {
            var list = new List<Page>(pages);
            foreach (Page p in list) Add(p);
        }

        public IEnumerator<Page> GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Page
    {
        internal readonly Document Document;
        /// <summary>The page's number in its document, from 1; pages are only ever appended.</summary>
        internal readonly int Number;

        internal Page(Document doc, int number) { Document = doc; Number = number; }

        /// <summary>The PDFsharp page, looked up anew each time, as the document is reopened after saving.</summary>
        internal PdfPage PdfPage { get { return Document.Pdf.Pages[Number - 1]; } }

        static Rectangle FromPdf(PdfRectangle r)
        {
            return new Rectangle(r.X1, r.Y1, r.X2, r.Y2);
        }

        public Rectangle MediaBox { get { return FromPdf(PdfPage.MediaBox); } }

        /// <summary>The crop box, or the media box where the page has none.</summary>
        public Rectangle CropBox
        {
            get
            {
                if (PdfPage.Elements.ContainsKey("/CropBox")) return FromPdf(PdfPage.CropBox);
                return MediaBox;
            }
        }

        public void SetPageSize(double width, double height)
        {
            PdfPage.MediaBox = new PdfRectangle(new PdfSharp.Drawing.XRect(0, 0, width, height));
            PdfPage.Elements.Remove("/CropBox");
            Document.Touch();
        }

        public Rectangle GetPageRect(bool considerRotation)
        {
            Rectangle r = CropBox;
            if (considerRotation && (PdfPage.Rotate % 180) != 0)
                return new Rectangle(r.LLX, r.LLY, r.LLX + r.Height, r.LLY + r.Width);
            return r;
        }
    }

    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx; LLY = lly; URX = urx; URY = ury;
        }
        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }
        public double Width { get { return URX - LLX; } }
        public double Height { get { return URY - LLY; } }
    }

    public class PageSize
    {
        public PageSize(float width, float height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
        public static PageSize A0 { get { return new PageSize(2384, 3370); } }
        public static PageSize A1 { get { return new PageSize(1684, 2384); } }
        public static PageSize A2 { get { return new PageSize(1191, 1684); } }
        public static PageSize A3 { get { return new PageSize(842, 1191); } }
        public static PageSize A4 { get { return new PageSize(595, 842); } }
        public static PageSize A5 { get { return new PageSize(420, 595); } }
        public static PageSize A6 { get { return new PageSize(297, 420); } }
        public static PageSize B5 { get { return new PageSize(499, 709); } }
        public static PageSize P11x17 { get { return new PageSize(792, 1224); } }
        public static PageSize PageLedger { get { return new PageSize(1224, 792); } }
        public static PageSize PageLegal { get { return new PageSize(612, 1008); } }
        public static PageSize PageLetter { get { return new PageSize(612, 792); } }
    }
}

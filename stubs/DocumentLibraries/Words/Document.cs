// Stand-in for Aspose.Words: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .doc is not written: a .doc holds the Open XML content under that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum SaveFormat { Doc, Docx, Pdf }
    public enum ImportFormatMode { KeepSourceFormatting }
    public enum NodeType { Paragraph }

    public static class ControlChar
    {
        public const string PageBreak = "\f";
    }

    public partial class Document
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal WordprocessingDocument Package;

        public Document()
        {
            Stream = new MemoryStream();
            Package = WordprocessingDocument.Create(Stream, WordprocessingDocumentType.Document);
            // The new body holds no paragraph and no section properties, whereas a new
            // Aspose.Words document starts with one section holding one empty paragraph.
            Package.AddMainDocumentPart().Document = new W.Document(new W.Body());
        }

        public Document(string fileName)
        {
            Stream = DocumentLibraries.Packages.Read(fileName);
            Package = WordprocessingDocument.Open(Stream, true);
        }

        internal W.Body Body { get { return Package.MainDocumentPart.Document.Body; } }

        /// <summary>A paragraph of one run at the end, starting a new page when asked.</summary>
        internal void AddParagraph(string text, bool pageBreakBefore)
        {
            var p = new W.Paragraph();
            if (pageBreakBefore) p.ParagraphProperties = new W.ParagraphProperties(new W.PageBreakBefore());
            p.AppendChild(new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }));
            Body.InsertBefore(p, Body.GetFirstChild<W.SectionProperties>());
        }

        /// <summary>The source's body follows on a new page (its text only: parts such as images are not carried over).</summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            bool first = true;
            // The import mode is ignored, no styles or numbering are brought over and the source's
            // final section properties are dropped, whereas Aspose.Words appends the source's
            // sections with their page setup and formatting.
            foreach (var e in srcDoc.Body.ChildElements.Where(e => !(e is W.SectionProperties)))
            {
                var copy = e.CloneNode(true);
                if (first && copy is W.Paragraph p) new Paragraph(p).ParagraphFormat.PageBreakBefore = true;
                first = false;
                Body.InsertBefore(copy, Body.GetFirstChild<W.SectionProperties>());
            }
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            // Only the main body is searched, whereas a deep search in Aspose.Words also reaches
            // the paragraphs of headers and footers.
            IEnumerable<W.Paragraph> paragraphs = isDeep ? Body.Descendants<W.Paragraph>() : Body.Elements<W.Paragraph>();
            return new NodeCollection(paragraphs.Select(p => new Paragraph(p)).ToList());
        }

        public SectionCollection Sections { get { return new SectionCollection(this); } }

        public Section LastSection { get { var s = Sections; return s[s.Count - 1]; } }

        public void Save(string fileName, Aspose.Words.Saving.SaveOptions saveOptions)
        {
            if (saveOptions.SaveFormat == SaveFormat.Pdf)
                SavePdf(fileName, (Aspose.Words.Saving.PdfSaveOptions)saveOptions);
            else
                SavePackage(fileName);
        }

        /// <summary>Writes the Open XML package to the file (for .docx and .doc alike).</summary>
        void SavePackage(string fileName)
        {
            Package.Save();
            File.WriteAllBytes(fileName, Stream.ToArray());
        }
    }

    public class NodeCollection : IEnumerable
    {
        readonly IList nodes;
        internal NodeCollection(IList nodes) { this.nodes = nodes; }
        public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }
    }

    public class ParagraphFormat
    {
        readonly W.Paragraph p;
        internal ParagraphFormat(W.Paragraph p) { this.p = p; }

        public bool PageBreakBefore
        {
            get { var b = p.ParagraphProperties?.PageBreakBefore; return b != null && (b.Val == null || b.Val.Value); }
            set
            {
                p.ParagraphProperties?.PageBreakBefore?.Remove();
                if (value) (p.ParagraphProperties ?? (p.ParagraphProperties = new W.ParagraphProperties())).PageBreakBefore = new W.PageBreakBefore();
            }
        }
    }

    public class Paragraph
    {
        readonly W.Paragraph p;
        internal Paragraph(W.Paragraph p) { this.p = p; }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(p); } }
        public IEnumerable<Run> Runs { get { return p.Elements<W.Run>().Select(r => new Run(r)).ToList(); } }
    }

    /// <summary>A run's text; a page break in it reads and writes as ControlChar.PageBreak.</summary>
    public class Run
    {
        readonly W.Run r;
        internal Run(W.Run r) { this.r = r; }

        /// <summary>
        /// Tabs and other breaks read as nothing and the setter leaves them, whereas Aspose.Words
        /// reads them as their ControlChar characters.
        /// </summary>
        public string Text
        {
            get
            {
                return string.Concat(r.ChildElements.Select(e => e is W.Text t ? t.Text
                    : e is W.Break b && b.Type != null && b.Type.Value == W.BreakValues.Page ? ControlChar.PageBreak : ""));
            }
            set
            {
                foreach (var e in r.ChildElements.Where(e => e is W.Text || e is W.Break).ToList()) e.Remove();
                string[] parts = value.Split(ControlChar.PageBreak[0]);
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) r.AppendChild(new W.Break { Type = W.BreakValues.Page });
                    r.AppendChild(new W.Text(parts[i]) { Space = SpaceProcessingModeValues.Preserve });
                }
            }
        }
    }

    /// <summary>
    /// A section: the body elements up to and including the paragraph that carries its section
    /// properties; the last section ends at the body's own section properties.
    /// </summary>
    public class Section
    {
        readonly Document doc;
        internal readonly List<OpenXmlElement> Elements;
        internal Section(Document doc, List<OpenXmlElement> elements) { this.doc = doc; Elements = elements; }

        /// <summary>A copy of the source's content (its section properties left out) before this section's.</summary>
        public void PrependContent(Section sourceSection)
        {
            OpenXmlElement before = Elements.FirstOrDefault() ?? doc.Body.GetFirstChild<W.SectionProperties>();
            foreach (var e in sourceSection.Elements)
            {
                var copy = e.CloneNode(true);
                foreach (var s in copy.Descendants<W.SectionProperties>().ToList()) s.Remove();
                doc.Body.InsertBefore(copy, before);
            }
        }

        /// <summary>
        /// Removing the last section leaves the body's section properties, so Sections afterwards
        /// still counts an empty last section, whereas in Aspose.Words the count drops by one.
        /// </summary>
        public void Remove() { foreach (var e in Elements) e.Remove(); }
    }

    public class SectionCollection
    {
        readonly List<Section> sections = new List<Section>();

        internal SectionCollection(Document doc)
        {
            var current = new List<OpenXmlElement>();
            foreach (var e in doc.Body.ChildElements.Where(e => !(e is W.SectionProperties)))
            {
                current.Add(e);
                if (e is W.Paragraph p && p.ParagraphProperties?.SectionProperties != null)
                {
                    sections.Add(new Section(doc, current));
                    current = new List<OpenXmlElement>();
                }
            }
            sections.Add(new Section(doc, current));
        }

        public int Count { get { return sections.Count; } }
        public Section this[int index] { get { return sections[index]; } }
    }
}

namespace Aspose.Words.Saving
{
    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; protected set; }

        public static SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            return new SaveOptions { SaveFormat = saveFormat };
        }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
        public int JpegQuality { get; set; } = 95;
    }
}

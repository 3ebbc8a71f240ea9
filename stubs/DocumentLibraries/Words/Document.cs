// Stand-in for Aspose.Words: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .doc is not written: a .doc holds the Open XML content under that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Words
{
    public enum SaveFormat { Doc, Docx, Pdf }
    public enum ImportFormatMode { UseDestinationStyles, KeepSourceFormatting, KeepDifferentStyles }
    public enum NodeType { Paragraph, Run, Section }

    public static class ControlChar
    {
        public const string PageBreak = "\f";
    }

    public partial class Document
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal WordprocessingDocument Package;

        public Document() { throw new NotImplementedException(); }

        public Document(string fileName)
        {
            Stream = new MemoryStream();
            byte[] data = File.ReadAllBytes(fileName);
            Stream.Write(data, 0, data.Length);
            Stream.Position = 0;
            Package = WordprocessingDocument.Open(Stream, true);
        }

        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode) { throw new NotImplementedException(); }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep) { throw new NotImplementedException(); }

        public SectionCollection Sections { get { throw new NotImplementedException(); } }

        public Section LastSection { get { throw new NotImplementedException(); } }

        public void Save(string fileName, Aspose.Words.Saving.SaveOptions saveOptions)
        {
            if (saveOptions.SaveFormat == SaveFormat.Pdf)
                SavePdf(fileName, (Aspose.Words.Saving.PdfSaveOptions)saveOptions);
            else
                SavePackage(fileName);
        }

        /// <summary>Writes the Open XML package to the file (for .docx and .doc alike).</summary>
        void SavePackage(string fileName) { throw new NotImplementedException(); }
    }

    public class NodeCollection : IEnumerable
    {
        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }

    public class ParagraphFormat
    {
        public bool PageBreakBefore { get; set; }
    }

    public class Paragraph
    {
        public ParagraphFormat ParagraphFormat { get { throw new NotImplementedException(); } }
        public IEnumerable<Run> Runs { get { throw new NotImplementedException(); } }
    }

    public class Run
    {
        public string Text { get; set; }
    }

    public class Section
    {
        public void PrependContent(Section sourceSection) { throw new NotImplementedException(); }
        public void Remove() { throw new NotImplementedException(); }
    }

    public class SectionCollection
    {
        public int Count { get { throw new NotImplementedException(); } }
        public Section this[int index] { get { throw new NotImplementedException(); } }
    }
}

namespace Aspose.Words.Saving
{
    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; protected set; }

        public static SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            if (saveFormat == SaveFormat.Pdf) return new PdfSaveOptions();
            return new SaveOptions { SaveFormat = saveFormat };
        }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
        public int JpegQuality { get; set; } = 95;
    }
}

// Stand-in for Aspose.Cells: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .xls is not written: an .xls holds the Open XML content under that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Cells
{
    public partial class Workbook
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal SpreadsheetDocument Package;

        /// <summary>A new workbook with its one default sheet.</summary>
        public Workbook() { throw new NotImplementedException(); }

        public Workbook(string file)
        {
            Stream = new MemoryStream();
            byte[] data = File.ReadAllBytes(file);
            Stream.Write(data, 0, data.Length);
            Stream.Position = 0;
            Package = SpreadsheetDocument.Open(Stream, true);
        }

        public WorksheetCollection Worksheets { get { throw new NotImplementedException(); } }

        public void Save(string fileName) { throw new NotImplementedException(); }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        public Worksheet this[int index] { get { throw new NotImplementedException(); } }
        public Worksheet Add(string sheetName) { throw new NotImplementedException(); }
        public void RemoveAt(int index) { throw new NotImplementedException(); }
        public int Count { get { throw new NotImplementedException(); } }
        public IEnumerator<Worksheet> GetEnumerator() { throw new NotImplementedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Worksheet
    {
        public string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Cells Cells { get { throw new NotImplementedException(); } }
        public void Copy(Worksheet source) { throw new NotImplementedException(); }
    }

    public class Cells
    {
        public Range MaxDisplayRange { get { throw new NotImplementedException(); } }
        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns) { throw new NotImplementedException(); }
    }

    public class Range
    {
        public int FirstRow { get { throw new NotImplementedException(); } }
        public int FirstColumn { get { throw new NotImplementedException(); } }
        public int RowCount { get { throw new NotImplementedException(); } }
        public int ColumnCount { get { throw new NotImplementedException(); } }
        public void Copy(Range range) { throw new NotImplementedException(); }
    }
}

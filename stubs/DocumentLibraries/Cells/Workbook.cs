// Stand-in for Aspose.Cells: only the members the converter calls, over DocumentFormat.OpenXml.
// The old binary .xls is not written: an .xls holds the Open XML content under that name.
// Cells are written as inline strings, so a sheet's cells carry their text without a shared table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Cells
{
    public partial class Workbook
    {
        /// <summary>The package's bytes, which Package is open on.</summary>
        internal MemoryStream Stream;
        internal SpreadsheetDocument Package;

        /// <summary>A new workbook with its one default sheet.</summary>
        public Workbook()
        {
            Stream = new MemoryStream();
            Package = SpreadsheetDocument.Create(Stream, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
            Package.AddWorkbookPart().Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new Sheets());
            Worksheets.Add("Sheet1");
        }

        public Workbook(string file)
        {
            Stream = DocumentLibraries.Packages.Read(file);
            Package = SpreadsheetDocument.Open(Stream, true);
        }

        public WorksheetCollection Worksheets { get { return new WorksheetCollection(Package.WorkbookPart); } }

        public void Save(string fileName)
        {
            Package.Save();
            File.WriteAllBytes(fileName, Stream.ToArray());
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly WorkbookPart book;
        internal WorksheetCollection(WorkbookPart book) { this.book = book; }

        List<Sheet> Sheets { get { return book.Workbook.Sheets.Elements<Sheet>().ToList(); } }

        public Worksheet this[int index] { get { return new Worksheet(book, Sheets[index]); } }

        public Worksheet Add(string sheetName)
        {
            var part = book.AddNewPart<WorksheetPart>();
            part.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(new SheetData());
            uint id = Sheets.Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1;
            var sheet = new Sheet { Name = sheetName, SheetId = id, Id = book.GetIdOfPart(part) };
            book.Workbook.Sheets.AppendChild(sheet);
            return new Worksheet(book, sheet);
        }

        public void RemoveAt(int index)
        {
            Sheet sheet = Sheets[index];
            book.DeletePart(sheet.Id);
            sheet.Remove();
        }

        public IEnumerator<Worksheet> GetEnumerator() { return Sheets.Select(s => new Worksheet(book, s)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Worksheet
    {
        internal readonly WorkbookPart Book;
        readonly Sheet sheet;
        internal Worksheet(WorkbookPart book, Sheet sheet) { Book = book; this.sheet = sheet; }

        internal WorksheetPart Part { get { return (WorksheetPart)Book.GetPartById(sheet.Id); } }

        public string Name { set { sheet.Name = value; } }
        public Cells Cells { get { return new Cells(this); } }

        /// <summary>The source sheet's cells (values as text) in place of this sheet's.</summary>
        public void Copy(Worksheet source)
        {
            Range all = source.Cells.MaxDisplayRange;
            Cells.Data.RemoveAllChildren();
            Cells.CreateRange(all.FirstRow, all.FirstColumn, all.RowCount, all.ColumnCount).Copy(all);
        }
    }

    /// <summary>A sheet's cells; rows and columns are counted from 0.</summary>
    public class Cells
    {
        readonly Worksheet sheet;
        internal Cells(Worksheet sheet) { this.sheet = sheet; }

        internal SheetData Data { get { return sheet.Part.Worksheet.GetFirstChild<SheetData>(); } }

        /// <summary>The used cells' bounds; an empty sheet gives an empty range at A1.</summary>
        public Range MaxDisplayRange
        {
            get
            {
                var at = Data.Descendants<Cell>().Select(c => Position(c.CellReference)).ToList();
                if (at.Count == 0) return new Range(this, 0, 0, 0, 0);
                int r = at.Min(p => p[0]), c = at.Min(p => p[1]);
                return new Range(this, r, c, at.Max(p => p[0]) - r + 1, at.Max(p => p[1]) - c + 1);
            }
        }

        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            return new Range(this, firstRow, firstColumn, totalRows, totalColumns);
        }

        /// <summary>"B3" as {2, 1}.</summary>
        internal static int[] Position(string reference)
        {
            int col = 0, i = 0;
            for (; char.IsLetter(reference[i]); i++) col = col * 26 + char.ToUpperInvariant(reference[i]) - 'A' + 1;
            return new[] { int.Parse(reference.Substring(i)) - 1, col - 1 };
        }

        static string Reference(int row, int col)
        {
            string letters = "";
            for (int c = col + 1; c > 0; c = (c - 1) / 26) letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + (row + 1);
        }

        /// <summary>A cell's value as text, shared strings looked up, TRUE or FALSE for a truth value.</summary>
        internal string Text(Cell c)
        {
            if (c.DataType != null && c.DataType.Value == CellValues.InlineString) return c.InlineString?.InnerText ?? "";
            if (c.DataType != null && c.DataType.Value == CellValues.Boolean) return c.CellValue?.Text == "1" ? "TRUE" : "FALSE";
            if (c.DataType != null && c.DataType.Value == CellValues.SharedString)
                return sheet.Book.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(c.CellValue.Text)).InnerText;
            return c.CellValue?.Text ?? "";
        }

        /// <summary>Writes text into a cell, keeping rows and cells in order.</summary>
        internal void Put(int row, int col, string text)
        {
            SheetData data = Data;
            Row r = data.Elements<Row>().FirstOrDefault(x => x.RowIndex.Value >= row + 1);
            if (r == null || r.RowIndex.Value != row + 1) r = data.InsertBefore(new Row { RowIndex = (uint)row + 1 }, r);
            Cell next = r.Elements<Cell>().FirstOrDefault(x => Position(x.CellReference)[1] >= col);
            if (next != null && Position(next.CellReference)[1] == col) { Cell old = next; next = (Cell)next.NextSibling(); old.Remove(); }
            var cell = new Cell { CellReference = Reference(row, col), DataType = CellValues.InlineString, InlineString = new InlineString(new Text(text)) };
            r.InsertBefore(cell, next);
        }
    }

    /// <summary>A block of cells; rows and columns are counted from 0.</summary>
    public class Range
    {
        readonly Cells cells;
        internal Range(Cells cells, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            this.cells = cells; FirstRow = firstRow; FirstColumn = firstColumn; RowCount = rowCount; ColumnCount = columnCount;
        }

        public int FirstRow { get; }
        public int FirstColumn { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }

        /// <summary>The source range's cells into this range, from its top left corner.</summary>
        public void Copy(Range range)
        {
            foreach (Cell c in range.cells.Data.Descendants<Cell>().ToList())
            {
                int[] at = Cells.Position(c.CellReference);
                int r = at[0] - range.FirstRow, col = at[1] - range.FirstColumn;
                if (r >= 0 && r < range.RowCount && col >= 0 && col < range.ColumnCount)
                    cells.Put(FirstRow + r, FirstColumn + col, range.cells.Text(c));
            }
        }
    }
}

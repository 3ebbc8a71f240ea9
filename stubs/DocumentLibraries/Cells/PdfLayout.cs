// Stand-in for Aspose.Cells' PDF output. Rendering is not rebuilt: each sheet's cells are drawn
// as a grid of their values on PDF pages through PDFsharp.
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Cells
{
    /// <summary>
    /// Reads each sheet's non-empty cell text into a map keyed by row and column, sizes each column
    /// to its widest text (at least 40 points), picks a scale and page size from the two options,
    /// then pages the grid in bands of columns, each band running down as many pages as its rows
    /// need.
    /// </summary>
    public class PdfSaveOptions
    {
        public bool OnePagePerSheet { get; set; }
        public bool AllColumnsInOnePagePerSheet { get; set; }
    }

    public partial class Workbook
    {
        /// <summary>
        /// Each sheet starts a page. OnePagePerSheet grows an A4 page to hold the whole sheet;
        /// AllColumnsInOnePagePerSheet scales the columns to the page's width; otherwise the
        /// columns that fit a page's width go down A4 pages, then the next columns.
        /// </summary>
        public void Save(string fileName, PdfSaveOptions saveOptions)
        {
            DocumentLibraries.Fonts.Ensure();
            // Pages here are A4-based with fixed 36-point margins and 16-point rows, whereas
            // Aspose.Cells takes paper size and margins from each sheet's page setup.
            const double margin = 36, rowHeight = 16, pad = 3, a4Width = 595, a4Height = 842;
            WorkbookPart part = Package.WorkbookPart;
            using (var pdf = new PdfDocument())
            {
                var measure = XGraphics.CreateMeasureContext(new XSize(a4Width, a4Height), XGraphicsUnit.Point, XPageDirection.Downwards, new PdfSharp.Events.RenderEvents());
                foreach (Sheet sheet in part.Workbook.Sheets.Elements<Sheet>())
                {
                    // The sheet's values by (row, column), both from 0.
                    var values = new Dictionary<(int Row, int Column), string>();
                    int rows = 0, columns = 0;
                    Cells cells = new Worksheet(part, sheet).Cells;
                    foreach (Cell cell in cells.Data.Descendants<Cell>())
                    {
                        int[] at = Cells.Position(cell.CellReference);
                        string text = cells.Text(cell);
                        if (text.Length == 0) continue;
                        values[(at[0], at[1])] = text;
                        rows = Math.Max(rows, at[0] + 1);
                        columns = Math.Max(columns, at[1] + 1);
                    }
                    var font = new XFont("DejaVu Sans", 10);
                    var widths = new double[columns];
                    for (int c = 0; c < columns; c++) widths[c] = 40;
                    foreach (var v in values)
                        widths[v.Key.Column] = Math.Max(widths[v.Key.Column], DocumentLibraries.Fonts.Width(measure, v.Value, font) + 2 * pad);
                    double scale = saveOptions.AllColumnsInOnePagePerSheet ? Math.Min(1, (a4Width - 2 * margin) / Math.Max(1, widths.Sum())) : 1;
                    double pageWidth = a4Width, pageHeight = a4Height;
                    if (saveOptions.OnePagePerSheet)
                    {
                        pageWidth = Math.Max(a4Width, 2 * margin + widths.Sum() * scale);
                        pageHeight = Math.Max(a4Height, 2 * margin + rows * rowHeight * scale);
                    }
                    font = new XFont("DejaVu Sans", 10 * scale);
                    int rowsPerPage = Math.Max(1, (int)((pageHeight - 2 * margin) / (rowHeight * scale)));
                    int firstColumn = 0;
                    do
                    {
                        // The columns that fit the page's width (at least one).
                        int lastColumn = firstColumn;
                        double bandWidth = widths.Length > 0 ? widths[firstColumn] * scale : 0;
                        while (lastColumn + 1 < columns && bandWidth + widths[lastColumn + 1] * scale <= pageWidth - 2 * margin + 0.01)
                            bandWidth += widths[++lastColumn] * scale;
                        int firstRow = 0;
                        do
                        {
                            PdfPage page = pdf.AddPage();
                            page.Width = XUnit.FromPoint(pageWidth);
                            page.Height = XUnit.FromPoint(pageHeight);
                            using (XGraphics gfx = XGraphics.FromPdfPage(page))
                            {
                                var pen = new XPen(XColors.LightGray, 0.5);
                                for (int r = firstRow; r < Math.Min(rows, firstRow + rowsPerPage); r++)
                                {
                                    double x = margin, y = margin + (r - firstRow) * rowHeight * scale;
                                    for (int c = firstColumn; c <= lastColumn && c < columns; c++)
                                    {
                                        gfx.DrawRectangle(pen, x, y, widths[c] * scale, rowHeight * scale);
                                        string text;
                                        if (values.TryGetValue((r, c), out text))
                                            DocumentLibraries.Fonts.DrawString(gfx, text, font, XBrushes.Black, x + pad * scale, y + rowHeight * scale / 2, XStringFormats.CenterLeft);
                                        x += widths[c] * scale;
                                    }
                                }
                            }
                            firstRow += rowsPerPage;
                        } while (firstRow < rows);
                        firstColumn = lastColumn + 1;
                    } while (firstColumn < columns);
                }
                pdf.Save(fileName);
            }
        }
    }
}

// Stand-in for Aspose.Pdf's TextAbsorber: a page's text in reading order, read through PdfPig.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;

namespace Aspose.Pdf.Text
{
    public class TextExtractionOptions
    {
        public enum TextFormattingMode { Pure }
        public TextExtractionOptions(TextFormattingMode formattingMode) { }
    }

    public class TextAbsorber
    {
        public TextExtractionOptions ExtractionOptions { get; set; }
        public string Text { get; private set; } = "";

        /// <summary>
        /// The page's words in lines by their baseline, lines from the top down, words from left to
        /// right; each line ends with "\r\n".
        /// </summary>
        public void Visit(Aspose.Pdf.Page page)
        {
            List<Word> words = page.Document.Pig().GetPage(page.Number).GetWords()
                .OrderByDescending(Baseline).ToList();
            var text = new StringBuilder();
            int first = 0;
            while (first < words.Count)
            {
                double top = Baseline(words[first]), tolerance = words[first].BoundingBox.Height / 2;
                int next = first + 1;
                while (next < words.Count && top - Baseline(words[next]) <= tolerance)
                    next++;
                IEnumerable<Word> line = words.Skip(first).Take(next - first).OrderBy(w => w.BoundingBox.Left);
                text.Append(string.Join(" ", line.Select(w => w.Text))).Append("\r\n");
                first = next;
            }
            Text = text.ToString();
        }

        static double Baseline(Word word) { return word.Letters[0].StartBaseLine.Y; }
    }
}

namespace Aspose.Pdf
{
    public partial class Page
    {
        public void Accept(Aspose.Pdf.Text.TextAbsorber absorber) { absorber.Visit(this); }
    }
}

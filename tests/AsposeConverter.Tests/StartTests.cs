using System.IO;
using System.Threading;
using Xunit;

namespace AsposeConverter.Tests
{
    /// <summary>The start path: the task, its result file, the licence and the quit control.</summary>
    public class StartTests
    {
        [Fact]
        public void PdfExtractWritesTheSelectedPagesInOrder()
        {
            string dir = TaskRunner.NewDir("extract");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "page one", "page two", "page three", "page four" });
            string output = Path.Combine(dir, "out", "out.pdf");
            var r = TaskRunner.Run(TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, input, output, "1,3"));
            TaskRunner.AssertDone(r);
            Assert.Equal(new[] { "page one", "page three" }, TaskRunner.PdfPageTexts(output));

            // Ranges are clipped to the document, pages keep the document's order, and text
            // that names no page is passed over.
            r = TaskRunner.Run(TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, input, output, "3-9, x,1"));
            TaskRunner.AssertDone(r);
            Assert.Equal(new[] { "page one", "page three", "page four" }, TaskRunner.PdfPageTexts(output));
        }

        [Fact]
        public void PdfExtractOpensAProtectedInputWithItsUserPassword()
        {
            string dir = TaskRunner.NewDir("extractpw");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "p1", "p2", "p3", "p4" }, "secret", ownerPassword: "owner");
            string output = Path.Combine(dir, "out.pdf");
            var r = TaskRunner.Run(TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, input, output, "2-3", "secret"));
            TaskRunner.AssertDone(r);
            Assert.Equal(new[] { "p2", "p3" }, TaskRunner.PdfPageTexts(output));
        }

        [Fact]
        public void AnUnknownOperationIsReportedInTheResultFile()
        {
            string dir = TaskRunner.NewDir("unknown");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "x" });
            var r = TaskRunner.Run(TaskRunner.Task(dir, ConvertOption.Types.Operation.Invalid, input, Path.Combine(dir, "out.pdf")));
            Assert.Equal(0, r.ExitCode);
            Assert.Equal("请指定目标文件格式！", r.Error);
        }

        [Fact]
        public void ATaskWithoutInputOrWithALicenceIsRefused()
        {
            string dir = TaskRunner.NewDir("refused");
            var noInput = TaskRunner.Run(TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, null, Path.Combine(dir, "out.pdf")));
            Assert.Equal(255, noInput.ExitCode);

            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "x" });
            var task = TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, input, Path.Combine(dir, "out.pdf"));
            task.Lic = "licence.lic";
            var licensed = TaskRunner.Run(task);
            Assert.Equal(255, licensed.ExitCode);
            Assert.False(string.IsNullOrEmpty(licensed.Error));
            Assert.False(File.Exists(Path.Combine(dir, "out.pdf")));
        }

        [Fact]
        public void QuitInTheResultFileEndsTheRun()
        {
            string dir = TaskRunner.NewDir("quit");
            string input = TaskRunner.MakePdf(Path.Combine(dir, "in.pdf"), new[] { "x" });
            var task = TaskRunner.Task(dir, ConvertOption.Types.Operation.PdfExtract, input, Path.Combine(dir, "out.pdf"));
            File.WriteAllText(task.ResultFile, "[Control]\r\nquit=1\r\n");
            var r = TaskRunner.Run(task);
            Assert.Equal(1, r.ExitCode);
            Assert.Contains("AsposeConverter Manual Exit", r.Log);
        }
    }
}

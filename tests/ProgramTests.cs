/*
 * Runs both chart console programs in-process and checks what they print and the PDF each one
 * writes. RunMain invokes an assembly's entry point with an empty argument array inside a fresh
 * temporary folder, and captures the console output. Each test expects exactly one PDF anywhere
 * under that folder and checks its name and the texts it shows. The line-chart test first
 * overwrites that PDF, so its text checks pass only if the second run replaced the file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace ChartPrograms.Tests
{
    /// <summary>
    /// Runs each program's Main in a new current directory. Both tests change that directory, so
    /// they stay in one class, which xunit runs one test at a time.
    /// </summary>
    public class ProgramTests
    {
        private static string RunMain(string assemblyName, string folder)
        {
            var previousFolder = Directory.GetCurrentDirectory();
            var previousOut = Console.Out;
            var output = new StringWriter();
            Directory.SetCurrentDirectory(folder);
            Console.SetOut(output);
            try
            {
                Assembly.Load(assemblyName).EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // These are restored in finally so that a program which throws leaves neither the
                // console nor the current folder changed for the next test. Invoke wraps such an
                // exception in TargetInvocationException.
                Console.SetOut(previousOut);
                Directory.SetCurrentDirectory(previousFolder);
            }
            return output.ToString();
        }

        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        // OxyPlot writes PDF text uncompressed, as "(2011) Tj".
        private static void AssertShows(string pdf, params string[] texts)
        {
            // Latin1 maps every byte to one char, so the binary PDF content reads without loss and
            // its ASCII Tj operands stay searchable.
            var content = File.ReadAllText(pdf, Encoding.Latin1);
            Assert.StartsWith("%PDF", content);
            foreach (var text in texts)
            {
                Assert.Contains("(" + text + ") Tj", content);
            }
        }

        [Fact]
        public void BarChartPrintsTheAxisAndWritesATimestampedPdfOfTheYears()
        {
            var folder = NewFolder();

            var output = RunMain("AR14CoreConsoleBarChart", folder);

            Assert.Contains("Axis number is:1", output);
            var pdf = Assert.Single(Directory.GetFiles(folder, "*.pdf", SearchOption.AllDirectories));
            Assert.Matches(@"^\d{14}\.pdf$", Path.GetFileName(pdf));
            AssertShows(pdf, "2011", "2012", "2013", "2014", "2015", "9.0%", "-2.0%");
        }

        [Fact]
        public void LineChartWritesTestPdfOfTheScoresAndReplacesItOnTheNextRun()
        {
            var folder = NewFolder();

            RunMain("AR14csCoreConsoleChart", folder);
            var pdf = Assert.Single(Directory.GetFiles(folder, "*.pdf", SearchOption.AllDirectories));
            Assert.Equal("test.pdf", Path.GetFileName(pdf));
            File.WriteAllText(pdf, "earlier output");
            RunMain("AR14csCoreConsoleChart", folder);

            AssertShows(pdf, "Alex", "Mike", "Will", "Rachel", "Nathan", "Daniel", "Scores");
        }
    }
}

/*
 * Tests the small helpers. It reads values from an XML file by XPath and reads the same file as an
 * embedded resource. It raises event handlers that may be null, and captures the two ConsoleDebug
 * prompts. It times blocks with Benchmark and checks its history, and round-trips a string through
 * Encryptor. The XML tests read Data/sample.xml from the output folder.
 */
using System;
using System.IO;
using Phoenix.Helpers;
using Phoenix.Helpers.Misc;
using Xunit;

namespace Phoenix.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void XmlAccessorReadsByXPath()
        {
            // GetElement returns the text of the element named Title among the nodes that the
            // XPath matches.
            Assert.Equal("Phoenix", XmlAccessor.GetElement("Data/sample.xml", "Title", "/configuration/*"));
            Assert.Equal("FR", XmlAccessor.GetKey("Data/sample.xml", "Language", "//appSettings/add"));
            // An unknown key gives null rather than an exception.
            Assert.Null(XmlAccessor.GetKey("Data/sample.xml", "Missing", "//appSettings/add"));
        }

        [Fact]
        public void EmbeddedResourcesReadsTheTextOrThrows()
        {
            Assert.Contains("<Title>Phoenix</Title>", EmbeddedResources.GetString(typeof(HelpersTests), "sample.xml"));
            // A missing resource throws an IOException.
            Assert.Throws<IOException>(() => EmbeddedResources.GetString(typeof(HelpersTests), "missing.txt"));
        }

        [Fact]
        public void RaiseCallsTheHandlersAndIgnoresNone()
        {
            EventHandler handler = null;
            // Raise on a null handler does nothing, where invoking it directly would throw a
            // NullReferenceException.
            handler.Raise(this, EventArgs.Empty);
            object sender = null;
            handler += (s, e) => sender = s;
            handler.Raise(this, EventArgs.Empty);
            Assert.Same(this, sender);

            EventHandler<UnhandledExceptionEventArgs> typed = null;
            typed.Raise(this, null);
            typed += (s, e) => sender = e;
            var args = new UnhandledExceptionEventArgs(new object(), false);
            typed.Raise(this, args);
            Assert.Same(args, sender);
        }

        [Fact]
        public void ConsoleDebugWritesItsPrompt()
        {
            // Mono's ReadKey reads the terminal, not Console.In: the key typed cannot be driven here.
            var oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                // Console output is redirected so the prompts can be captured, and the finally
                // block restores it.
                Console.SetOut(output);
                Phoenix.Helpers.Misc.ConsoleDebug.ReadKey("First? ");
                Phoenix.Helpers.ConsoleDebug.ReadKey("Second? ");
                // Each ReadKey writes its prompt without a line break, so the two prompts follow
                // each other.
                Assert.Equal("First? Second? ", output.ToString());
            }
            finally
            {
                Console.SetOut(oldOut);
            }
        }

        [Fact]
        public void BenchmarkTimesABlockAndHistoryKeepsEachUpdate()
        {
            var report = Benchmark.GetReport();
            var history = Benchmark.GetHistory(report);
            object sender = null;
            report.Updated += (s, e) => sender = s;

            // Each using block is timed from construction to Dispose; each timing updates the
            // report and adds one entry to its history.
            using (new Benchmark(report))
            {
                System.Threading.Thread.Sleep(50);
            }
            using (new Benchmark(report))
            {
            }

            Assert.Same(report, sender);
            Assert.Equal(2, history.Reports.Count);
            // The 50 ms sleep must show as at least 0.04 s, which leaves a margin for timer
            // granularity.
            Assert.True(history.Reports[0].ElapsedSeconds >= 0.04);
            Assert.True(history.Reports[1].ElapsedSeconds < history.Reports[0].ElapsedSeconds);
            // The report itself holds the most recent timing.
            Assert.Equal(report.ElapsedSeconds, history.Reports[1].ElapsedSeconds);
        }

        [Fact]
        public void EncryptorRoundTrips()
        {
            var encrypted = Encryptor.Encrypt("secret pass");
            Assert.NotEqual("secret pass", encrypted);
            Assert.Equal("secret pass", Encryptor.Decrypt(encrypted));
        }
    }
}

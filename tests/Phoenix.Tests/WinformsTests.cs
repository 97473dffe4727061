/*
 * Checks that console and trace output both end up in a multiline TextBox, and that
 * DragItemEventArgs fills in Parameters when given null.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Phoenix.Helpers.Winforms;
using Phoenix.Helpers.Winforms.Logging;
using Xunit;

namespace Phoenix.Tests
{
    public class WinformsTests
    {
        [Fact]
        public void ConsoleAndTraceOutputGoIntoATextBox()
        {
            // Console.Out and Trace.Listeners are process-wide, so both are put back in the
            // finally block for later tests.
            var oldOut = Console.Out;
            using (var box = new TextBox { Multiline = true })
            {
                var listener = new TextBoxTraceListener(box);
                try
                {
                    Console.SetOut(new TextBoxConsoleRedirection(box));
                    Console.Write("console");
                    Trace.Listeners.Add(listener);
                    Trace.WriteLine(" trace");
                }
                finally
                {
                    Console.SetOut(oldOut);
                    Trace.Listeners.Remove(listener);
                }
                // Trace.WriteLine appends the line break, and the console text comes first because
                // it was written first.
                Assert.Equal("console trace" + Environment.NewLine, box.Text);
            }
        }

        [Fact]
        public void DragItemEventArgsGivesDefaultParameters()
        {
            // A null parameters argument still has to give a non-null Parameters.
            var args = new DragItemEventArgs("data", null);
            Assert.NotNull(args.Parameters);
            Assert.Equal("data", args.Data);
        }
    }
}

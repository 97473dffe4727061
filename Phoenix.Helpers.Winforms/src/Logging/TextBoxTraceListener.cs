using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Phoenix.Helpers.Winforms.Logging
{
    public class TextBoxTraceListener : TraceListener
    {
        private TextBox textBox;

        /// <summary>
        /// Initialize the tracelistener with a textbox.
        /// </summary>
        /// <param name="textBox">The textbox to use.</param>
        public TextBoxTraceListener(TextBox textBox)
        {
            this.textBox = textBox;
        }

        /// <summary>
        /// Write a trace.
        /// </summary>
        /// <param name="message">Message to write.</param>
        public override void Write(string message)
        {
            // A disposed box is skipped so tracing after the form closes drops messages rather
            // than throwing.
            if(!this.textBox.IsDisposed)
                this.AppendText(message);
        }

        /// <summary>
        /// Write a trace with a newline.
        /// </summary>
        /// <param name="message">Message to write.</param>
        public override void WriteLine(string message)
        {
            if (!this.textBox.IsDisposed)
                this.AppendText(message + Environment.NewLine);
        }

        /// <summary>
        /// Append the text.
        /// </summary>
        /// <param name="message">Message to append.</param>
        private void AppendText(string message)
        {
            // Trace calls can come from any thread; off the UI thread the append is marshalled
            // with a blocking Invoke and re-enters this method, taking the else branch there.
            if (this.textBox.InvokeRequired)
                this.textBox.Invoke(new Action(() => this.AppendText(message)));
            else
            {
                // The disposed check happens before marshalling, so the box can still be disposed
                // by the time this runs on the UI thread.
                this.textBox.AppendText(message);
            }
        }
    }
}

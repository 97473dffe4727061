using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Phoenix.Helpers.Winforms.Logging
{
    public class TextBoxConsoleRedirection : TextWriter
    {
        private TextBox textBox;

        /// <summary>
        /// Initialize the consoleredirection with the UI box to be used.
        /// </summary>
        /// <param name="textBox">The UI box to use</param>
        public TextBoxConsoleRedirection(TextBox textBox)
        {
            this.textBox = textBox;
        }

        /// <summary>
        /// Encoding to be used.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }            

        /// <summary>
        /// Writes a value to the textbox.
        /// </summary>
        /// <param name="value">Value to be adde dto the textbox.</param>
        public override void Write(char value)
        {
            // Control.Invoke blocks the writing thread until the UI thread has run the re-entrant
            // call, so characters keep their order. A UI thread that is itself waiting on this
            // writer would deadlock here.
            if (this.textBox.InvokeRequired)
                this.textBox.Invoke(new Action(() => this.Write(value)));
            else
            {
                base.Write(value);
                // Appending to a disposed box would throw, so late console output after the form
                // closes is dropped instead.
                if(!this.textBox.IsDisposed)
                    this.textBox.AppendText(value.ToString());
            }
        }
    }
}

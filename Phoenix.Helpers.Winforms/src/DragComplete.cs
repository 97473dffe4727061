using System;
using System.Linq;

namespace Phoenix.Helpers.Winforms
{
    /// <summary>
    /// Drag icon completion arguments.
    /// </summary>
    public class DragCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// The destination format of the drag object.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// The result of the drag.
        /// </summary>
        public DragResult DragResult { get; set; }

        /// <summary>
        /// Whether or not the drop was allowed in response to a query request.
        /// </summary>
        public bool Allowed { get; set; }
    }

    /// <summary>
    /// A delegate to handle the event from a drag completion.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The data from the event.</param>
    public delegate void DragCompleteEventHandler(object sender, DragCompleteEventArgs e);
}

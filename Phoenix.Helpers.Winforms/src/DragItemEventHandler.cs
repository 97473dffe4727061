using System;
using System.Linq;

namespace Phoenix.Helpers.Winforms
{
    /// <summary>
    /// Drag icon generation data.
    /// </summary>
    public class DragItemEventArgs : EventArgs
    {
        /// <summary>
        /// The data to be dragged.
        /// </summary>
        public object Data { get; private set; }
        
        /// <summary>
        /// Holds form parameters to be used in the drag icon generation.
        /// </summary>
        public FormParameters Parameters { get; }

        /// <summary>
        /// Creates an instance of the event args.
        /// </summary>
        /// <param name="data">The data item being dragged.</param>
        /// <param name="parameters">Form drag resize parameters.</param>
        public DragItemEventArgs(object data, FormParameters parameters)
        {
            // A null argument becomes default parameters, so handlers can read Parameters without
            // a null check.
            this.Parameters = parameters ?? new FormParameters();
            // Data is stored as given and may be null; only Parameters gets a fallback.
            this.Data = data;
        }
    }

    /// <summary>
    /// A delegate to handle the event requesting a drag icon.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The data from the event.</param>
    public delegate void DragItemEventHandler(object sender, DragItemEventArgs e);
}

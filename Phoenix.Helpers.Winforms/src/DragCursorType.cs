using System;

namespace Phoenix.Helpers.Winforms
{
    /// <summary>
    /// Types of cursor to uses in drag actions.
    /// </summary>
    [Serializable]
    public enum DragCursorType
    {
        /// <summary>
        /// No special cursor.
        /// </summary>
        None,

        /// <summary>
        /// Use the default drag icon.
        /// </summary>
        DragIcon,

        /// <summary>
        /// A custom cursor is started.
        /// </summary>
        Custom
    }
}

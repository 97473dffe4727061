using System;

namespace Phoenix.Log {
    /// <summary>
    /// Represents a data row in a Log database.
    /// </summary>
    public interface IRow {
        
        #region Methods
        
        /// <summary>
        /// <para>The origin of the current log.</para>
        /// </summary>
        IRow BaseLog { get; set; }

        /// <summary>
        /// <para>The origin of the current log.</para>
        /// <para>If the current log is not the first of a chain, the key is the Key property of the base log.</para>
        /// </summary>
        Guid BaseLogKey { get; }

        /// <summary>
        /// <para>Gets or sets the deepness of the current log.</para>
        /// <para>When a log is added as a child of a log, the deepness is incremented.</para>
        /// </summary>
        int Deepness { get; set; }

        /// <summary>
        /// <para>Gets or sets the exception message.</para>
        /// </summary>
        string ExceptionMessage { get; set; }

        /// <summary>
        /// <para>Gets the timestamp of the instantiation. The property is set only once.</para>
        /// </summary>
        DateTime InsertDate { get; }

        /// <summary>
        /// <para>Gets the key of the current log.</para>
        /// </summary>
        Guid Key { get; }

        /// <summary>
        /// <para>Gets an integer that represents the stamp value.</para>
        /// </summary>
        int LogTypeValue { get; }

        /// <summary>
        /// <para>Gets or sets the message content.</para>
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// <para>Gets or sets the source.</para>
        /// </summary>
        string Source { get; set; }

        /// <summary>
        /// <para>Gets or sets the stack trace.</para>
        /// </summary>
        string StackTrace { get; set; }

        /// <summary>
        /// <para>Gets or sets the log stamp.</para>
        /// </summary>
        Stamp Stamp { get; set; }

        /// <summary>
        /// <para>Gets or sets the title.</para>
        /// </summary>
        string Title { get; set; }

        #endregion
    }
}

namespace Phoenix.Log.Reader {
    /// <summary>
    /// Build an log reader.
    /// </summary>
    public interface ILogReaderFactory {
        /// <summary>
        /// The factory hands out the reader through this property.
        /// </summary>
        ILogReader Reader { get; }
    }
    
}

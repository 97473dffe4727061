using Phoenix.Log.Writer;

namespace Phoenix.Log.Reader
{
    /// <summary>
    /// Hands out a reader over the SQLite log database that the appender writes.
    /// </summary>
    public sealed class SQLiteLogReaderFactory : ILogReaderFactory
    {
        private readonly IPersistor persistor;

        /// <summary>
        /// Reads the database at the default path of the settings.
        /// </summary>
        public SQLiteLogReaderFactory()
            : this(new SQLitePersistor())
        {
        }

        public SQLiteLogReaderFactory(IPersistor persistor)
        {
            this.persistor = persistor;
        }

        public ILogReader Reader
        {
            get
            {
                return new LogReader(persistor);
            }
        }
    }
}

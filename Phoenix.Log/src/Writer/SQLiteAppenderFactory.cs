using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// <para>Builds an SQLite appender.</para>
    /// </summary>
    public sealed class SQLiteAppenderFactory : IAppenderFactory
    {
        /// <summary>
        /// Static, so every factory instance in the process shares one appender's persistor; building
        /// a second factory swaps the persistor of that appender.
        /// </summary>
        private static SQLiteAppender appender;

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteAppenderFactory"/> class.
        /// </summary>
        public SQLiteAppenderFactory()
        {
            InitInstance(new SQLitePersistor());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteAppenderFactory"/> class.
        /// </summary>
        /// <param name="persistor">Which persistor is going to be inserted.</param>
        [Obsolete("Use the default constructor! This one is for testing purpose.")]
        public SQLiteAppenderFactory(IPersistor persistor)
        {
            InitInstance(persistor);
        }

        /// <summary>
        /// Retreive the SQLite Appender.
        /// </summary>
        /// <param name="senderType">Wich class is calling the logger.</param>
        /// <returns>An instance of the SQLite appender.</returns>
        public IAppender GetAppender(Type senderType)
        {
            // Each sender gets its own appender over the shared persistor, so callers that request
            // an appender for different types keep their own setting.
            SQLiteAppender senderAppender = new SQLiteAppender(appender.Persistor);
            senderAppender.SetTypeOfSender(senderType);
            return senderAppender;
        }

        /// <summary>
        /// Create the appender if it's null and replace the persistor.
        /// </summary>
        /// <param name="persistor">Wich persistor we want to have in the instance.</param>
        private static void InitInstance(IPersistor persistor)
        {
            // Only the first construction creates the appender; later ones just replace its
            // persistor.
            if (appender == null)
            {
                appender = new SQLiteAppender(persistor);
            }
            else
            {
                appender.Persistor = persistor; 
            }
        }

    }
}

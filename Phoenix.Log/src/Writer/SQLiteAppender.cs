using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Implement a database appender for Sqlite.
    /// </summary>
    public class SQLiteAppender : RootAppender, IAppender
    {
        #region Ctor(s)

        /// <summary>
        /// Internal; instances come from SQLiteAppenderFactory, one for each sender over a shared
        /// persistor.
        /// </summary>
        internal SQLiteAppender(IPersistor persistor)
        {
            Persistor = persistor;
        }

        #endregion

        #region Properties

        internal IPersistor Persistor { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Override parent process insert to handle sqlite database insert.
        /// </summary>
        /// <param name="logRow">The log to insert.</param>
        protected override void ProcessInsert(IRow logRow)
        {
            if (logRow == null)
            {
                throw new ArgumentException("The argument shouldn't be null!", "logRow");
            }

            // Lower stamp values are more severe, so an entry is kept only while its stamp number
            // is at or below LogLevel. With LogLevel 3, Fatal, Error and Warning are stored and
            // Info (4) is dropped.
            if (LogLevel < (int)logRow.Stamp)
            {
                return;
            }

            // The persistor is reused, so the query and the arguments left over from the previous
            // call must be replaced before the new values are added.
            Persistor.LoadStoredProcedure("INSERT_ErrorEntry");
            Persistor.Arguments.Clear();

            // Values are bound as parameters; an empty or null value is stored as NULL rather than
            // an empty string.
            string message = string.IsNullOrEmpty(logRow.Message) ? null : logRow.Message;
            string source = string.IsNullOrEmpty(logRow.Source) ? null : logRow.Source;
            string stackTrace = string.IsNullOrEmpty(logRow.StackTrace) ? null : logRow.StackTrace;
            string exception = string.IsNullOrEmpty(logRow.ExceptionMessage) ? null : logRow.ExceptionMessage;

            // GetKey is called with true here for the parent key and with false below for the
            // row's own ID.
            Persistor.Arguments.Add("fk_BaseLog", GetKey(logRow, true).ToString());
            // Title is never written as NULL; a missing title is stored as an empty string.
            Persistor.Arguments.Add("Title", logRow.Title ?? string.Empty);
            Persistor.Arguments.Add("Message", message);
            Persistor.Arguments.Add("Source", source);
            Persistor.Arguments.Add("StackTrace", stackTrace);
            // The INTEGER columns turn these texts into numbers.
            Persistor.Arguments.Add("Type", logRow.LogTypeValue.ToString());
            Persistor.Arguments.Add("ID", GetKey(logRow, false).ToString());
            Persistor.Arguments.Add("ExceptionMessage", exception);
            Persistor.Arguments.Add("Deepness", logRow.Deepness.ToString());

            Persistor.ExecuteNonQuery();
        }
        
        #endregion
    }
}

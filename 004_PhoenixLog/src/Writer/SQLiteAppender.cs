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
        /// Internal; instances come from SQLiteAppenderFactory, which keeps a single shared
        /// appender.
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

            // Values are pasted into the SQL text as literals: quotes are doubled ("it's" becomes
            // 'it''s') and an empty or null value becomes the SQL NULL keyword rather than an
            // empty string.
            string message = string.IsNullOrEmpty(logRow.Message) ? "NULL" : string.Format("'{0}'", logRow.Message.Replace("'", "''"));
            string source = string.IsNullOrEmpty(logRow.Source) ? "NULL" : string.Format("'{0}'", logRow.Source.Replace("'", "''"));
            string stackTrace = string.IsNullOrEmpty(logRow.StackTrace) ? "NULL" : string.Format("'{0}'", logRow.StackTrace.Replace("'", "''"));
            string exception = string.IsNullOrEmpty(logRow.ExceptionMessage) ? "NULL" : string.Format("'{0}'", logRow.ExceptionMessage.Replace("'", "''"));

            // GetKey is called with true here for the parent key and with false below for the
            // row's own ID.
            Persistor.Arguments.Add("fk_BaseLog", "'" + GetKey(logRow, true) + "'");
            // Title is never written as NULL; a missing title is stored as an empty string.
            Persistor.Arguments.Add("Title", string.Format("'{0}'", (logRow.Title ?? string.Empty).Replace("'", "''")));
            Persistor.Arguments.Add("Message", message);
            Persistor.Arguments.Add("Source", source);
            Persistor.Arguments.Add("StackTrace", stackTrace);
            // The numeric columns are left unquoted so they reach SQLite as numbers.
            Persistor.Arguments.Add("Type", logRow.LogTypeValue.ToString());
            Persistor.Arguments.Add("ID", "'" + GetKey(logRow, false) + "'");
            Persistor.Arguments.Add("ExceptionMessage", exception);
            Persistor.Arguments.Add("Deepness", logRow.Deepness.ToString());

            Persistor.ExecuteNonQuery();
        }
        
        #endregion
    }
}

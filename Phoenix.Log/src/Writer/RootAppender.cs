/*
 * Gives appenders a shared front end. Each severity method calls Write with its Stamp. Write
 * builds a new Row titled with the sender type's full name and, when an exception is given, adds
 * its message, source and stack trace. It then passes the row through Insert to the subclass's
 * ProcessInsert. A subclass implements only ProcessInsert. LogLevel is kept here for subclasses,
 * because Write passes every stamp on.
 */
using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Turns each message into a row titled with the sender's type and hands it to ProcessInsert.
    /// </summary>
    public abstract class RootAppender : IAppender
    {
        #region Ctor(s)

        public RootAppender()
        {
            LogLevel = (int)Stamp.Debug;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The highest stamp value stored; the default, Debug, stores every stamp.
        /// </summary>
        public int LogLevel { get; set; }

        #endregion

        #region Data members

        /// <summary>
        /// Null until SetTypeOfSender runs, so rows written before that get a null Title.
        /// </summary>
        private Type typeOfSender;

        #endregion

        #region Methods

        public void Debug(string message)
        {
            Write(Stamp.Debug, message, null);
        }

        public void Debug(string message, Exception exception)
        {
            Write(Stamp.Debug, message, exception);
        }

        public void Error(string message)
        {
            Write(Stamp.Error, message, null);
        }

        public void Error(string message, Exception exception)
        {
            Write(Stamp.Error, message, exception);
        }

        public void Fatal(string message)
        {
            Write(Stamp.Fatal, message, null);
        }

        public void Fatal(string message, Exception exception)
        {
            Write(Stamp.Fatal, message, exception);
        }

        public void Flag(string message)
        {
            Write(Stamp.Flag, message, null);
        }

        public void Flag(string message, Exception exception)
        {
            Write(Stamp.Flag, message, exception);
        }

        public void Info(string message)
        {
            Write(Stamp.Info, message, null);
        }

        public void Info(string message, Exception exception)
        {
            Write(Stamp.Info, message, exception);
        }

        public void Insert(IRow errorEntry)
        {
            // Rows passed in directly skip Write, so they keep their own title and stamp.
            ProcessInsert(errorEntry);
        }

        public void SetTypeOfSender(Type typeOfSender)
        {
            this.typeOfSender = typeOfSender;
        }

        public void Warning(string message)
        {
            Write(Stamp.Warning, message, null);
        }

        public void Warning(string message, Exception exception)
        {
            Write(Stamp.Warning, message, exception);
        }

        /// <summary>
        /// True gives the key of the row's base log, false the row's own key.
        /// </summary>
        protected Guid GetKey(IRow row, bool baseLog)
        {
            return baseLog ? row.BaseLogKey : row.Key;
        }

        /// <summary>
        /// Called once for each row, synchronously on the caller's thread, with the row as it was
        /// built; the subclass decides where the row goes.
        /// </summary>
        protected abstract void ProcessInsert(IRow logRow);

        private void Write(Stamp stamp, string message, Exception exception)
        {
            // The Row constructor gives a new key, the current time and no base log, so the row's
            // BaseLogKey is its own key.
            var row = new Row
            {
                Stamp = stamp,
                Title = typeOfSender == null ? null : typeOfSender.FullName,
                Message = message
            };

            // Without an exception, the three exception fields stay null.
            if (exception != null)
            {
                row.ExceptionMessage = exception.Message;
                row.Source = exception.Source;
                row.StackTrace = exception.StackTrace;
            }

            Insert(row);
        }

        #endregion
    }
}

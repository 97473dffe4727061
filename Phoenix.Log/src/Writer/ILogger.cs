using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Makes possible to send logs to persistent store.
    /// </summary>
    public interface ILogger
    {
        #region Methods

        /// <summary>
        /// Add an appender after the instance is created.
        /// </summary>
        /// <param name="appender">The appender to add.</param>
        void AddAppender(IAppender appender);

        /// <summary>
        /// Send the following debug type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Debug(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Debug].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Debug(string message, Exception exception);

        /// <summary>
        /// Send the following error type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Error(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Error].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Error(string message, Exception exception);

        /// <summary>
        /// Send the following fatal type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Fatal(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Fatal].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Fatal(string message, Exception exception);

        /// <summary>
        /// Send the following flag type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Flag(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Flag].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Flag(string message, Exception exception);

        /// <summary>
        /// Send the following info type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Info(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Info].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Info(string message, Exception exception);

        /// <summary>
        /// Insert a log row to the sender.
        /// </summary>
        /// <param name="errorEntry">The information to insert into the datastore.</param>
        void Insert(IRow errorEntry);

        /// <summary>
        /// Remove an existing appender instance.
        /// </summary>
        /// <param name="appender">The appender you wish to remove.</param>
        bool RemoveAppender(IAppender appender);

        /// <summary>
        /// Send a specific type of sender. The given value is set to each appenders.
        /// </summary>
        /// <param name="typeOfSender">The sender type to set.</param>
        void SetTypeOfSender(Type typeOfSender);

        /// <summary>
        /// Send the following warning type message to the sender.
        /// </summary>
        /// <param name="message">The information to send.</param>
        void Warning(string message);

        /// <summary>
        /// Send the exception and the message with [Stamp.Warning].
        /// </summary>
        /// <param name="message">The custom message associated with the expection.</param>
        /// <param name="exception">The exception to store.</param>
        void Warning(string message, Exception exception);
        
        #endregion
    }
}

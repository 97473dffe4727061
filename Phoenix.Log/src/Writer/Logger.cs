/*
 * Fans every logging call out to each appender in the logger's list, in the order the appenders
 * were added, and keeps no other state. Each message method passes its arguments unchanged to the
 * appender method of the same name. With no appenders, every call does nothing. An exception
 * thrown by one appender leaves the call at once, so the appenders after it get nothing.
 */
using System;
using System.Collections.Generic;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    public class Logger : ILogger
    {
        #region Ctor(s)

        /// <summary>
        /// Internal, so callers outside the assembly cannot create a logger directly. The list
        /// starts empty, so logging before any AddAppender call is a no-op.
        /// </summary>
        internal Logger()
        {
            Appenders = new List<IAppender>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The getter returns the live list, so callers can change the appenders directly without
        /// going through AddAppender or RemoveAppender.
        /// </summary>
        public List<IAppender> Appenders { get; private set; }

        /// <summary>
        /// Duplicates are not checked, so an appender added twice receives each message twice. A
        /// null appender is accepted here, but later calls to it throw a NullReferenceException.
        /// </summary>
        public void AddAppender(IAppender appender)
        {
            Appenders.Add(appender);
        }

        public void Debug(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Debug(message);
            }
        }

        public void Debug(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Debug(message, exception);
            }
        }

        public void Error(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Error(message);
            }
        }

        public void Error(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Error(message, exception);
            }
        }

        public void Fatal(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Fatal(message);
            }
        }

        public void Fatal(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Fatal(message, exception);
            }
        }

        public void Flag(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Flag(message);
            }
        }

        public void Flag(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Flag(message, exception);
            }
        }

        public void Info(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Info(message);
            }
        }

        public void Info(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Info(message, exception);
            }
        }

        /// <summary>
        /// The same row instance is handed to every appender in turn.
        /// </summary>
        public void Insert(IRow errorEntry)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Insert(errorEntry);
            }
        }

        /// <summary>
        /// Removes only the first match and returns false when the appender is not in the list.
        /// </summary>
        public bool RemoveAppender(IAppender appender)
        {
            return Appenders.Remove(appender);
        }

        public void SetTypeOfSender(Type typeOfSender)
        {
            // Every appender currently in the list gets the same sender type; appenders added
            // later are not updated.
            for (int i = 0; i < Appenders.Count; i++)
            {
                Appenders[i].SetTypeOfSender(typeOfSender);
            }
        }

        public void Warning(string message)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Warning(message);
            }
        }

        public void Warning(string message, Exception exception)
        {
            foreach (IAppender appender in Appenders)
            {
                appender.Warning(message, exception);
            }
        }

        #endregion
    }
}

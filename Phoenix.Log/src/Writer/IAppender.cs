/*
 * What a logger calls on each target: a pair of methods per severity, with and without an
 * exception, Insert for a row built elsewhere, and SetTypeOfSender to name the sending type.
 */
using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// A target that stores the logs sent by a logger.
    /// </summary>
    public interface IAppender
    {
        void Debug(string message);

        void Debug(string message, Exception exception);

        void Error(string message);

        void Error(string message, Exception exception);

        void Fatal(string message);

        void Fatal(string message, Exception exception);

        void Flag(string message);

        void Flag(string message, Exception exception);

        void Info(string message);

        void Info(string message, Exception exception);

        void Insert(IRow errorEntry);

        void SetTypeOfSender(Type typeOfSender);

        void Warning(string message);

        void Warning(string message, Exception exception);
    }
}

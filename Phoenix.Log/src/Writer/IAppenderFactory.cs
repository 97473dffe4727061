using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Defines a way to build an IAppender instance.
    /// </summary>
    public interface IAppenderFactory
    {
        /// <summary>
        /// Using the senderType, build an appender instance and return it.
        /// If the same instance is called, it only references its sender.
        /// </summary>
        /// <param name="senderType">The sender that is going to be used.</param>
        /// <returns>An appender instance broken by Type.</returns>
        IAppender GetAppender(Type senderType);

    }
}

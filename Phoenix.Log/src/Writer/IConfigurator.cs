using System;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// This is where you can configure all the loggers you need.
    /// </summary>
    public interface IConfigurator
    {
        /// <summary>
        /// Add an appender in the factory. The appender will be assigned for a Class that needs writter permissions.
        /// When a class calls the GetLogger method with its type as a parameter, all the appender are linked with the logger.
        /// By having an instance of ILogger, using the insert method, it will trigger the Insert for each appender.
        /// </summary>
        /// <param name="appender">A new appender</param>
        void AddAppender(IAppender appender);

        /// <summary>
        /// A class using a static logger instance will use the GetLogger in order to get a logger.
        /// </summary>
        /// <param name="typeOfSender">The class that sends a Log.</param>
        /// <returns>An instance of logger with the given type.</returns>
        ILogger GetLogger(Type typeOfSender);

        /// <summary>
        /// Removes appenders by their type, while RemoveAppener removes one given instance.
        /// </summary>
        void RemoveAppender(Type typeOfAppender);

        /// <summary>
        /// The member name is spelled as it stands, and implementations must match it exactly.
        /// </summary>
        void RemoveAppener(IAppender appender);
    }
}

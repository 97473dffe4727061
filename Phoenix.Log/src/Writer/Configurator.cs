/*
 * Keeps every appender and every logger it hands out in two lists, so that each logger writes to
 * all current appenders. Adding or removing an appender updates each existing logger. A new logger
 * receives all appenders before its sender type is set.
 */
using System;
using System.Collections.Generic;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Builds the loggers and links every added appender to each of them.
    /// </summary>
    public class Configurator : IConfigurator
    {
        #region Data members

        private readonly List<IAppender> appenders = new List<IAppender>();

        private readonly List<Logger> loggers = new List<Logger>();

        #endregion

        #region Methods

        public void AddAppender(IAppender appender)
        {
            appenders.Add(appender);
            foreach (Logger logger in loggers)
            {
                logger.AddAppender(appender);
            }
        }

        public ILogger GetLogger(Type typeOfSender)
        {
            var logger = new Logger();
            foreach (IAppender appender in appenders)
            {
                logger.AddAppender(appender);
            }
            logger.SetTypeOfSender(typeOfSender);
            loggers.Add(logger);
            return logger;
        }

        /// <summary>
        /// Compares exact runtime types, so subclasses of typeOfAppender stay. FindAll returns a
        /// copy of the matches, which lets RemoveAppener change the list during the loop.
        /// </summary>
        public void RemoveAppender(Type typeOfAppender)
        {
            foreach (IAppender appender in appenders.FindAll(item => item.GetType() == typeOfAppender))
            {
                RemoveAppener(appender);
            }
        }

        public void RemoveAppener(IAppender appender)
        {
            appenders.Remove(appender);
            foreach (Logger logger in loggers)
            {
                logger.RemoveAppender(appender);
            }
        }

        #endregion
    }
}

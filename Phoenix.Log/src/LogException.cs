using System;

namespace Phoenix.Log
{
    /// <summary>
    /// Raised when the log store cannot do what is asked of it.
    /// </summary>
    public class LogException : Exception
    {
        public LogException(string message)
            : base(message)
        {
        }
    }
}

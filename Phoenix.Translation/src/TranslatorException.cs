/*
 * Exception type for translator errors, offering the usual message, inner-exception and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Phoenix.Translation
{
    [Serializable]
    public class TranslatorException : Exception
    {
        public TranslatorException()
        {
        }

        public TranslatorException(string message)
            : base(message)
        {
        }

        public TranslatorException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Restores the exception from serialized data, which the Serializable attribute needs for
        /// deserialization.
        /// </summary>
        protected TranslatorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

/*
 * Guard helpers that check a condition or a null reference and throw when the check fails. Assert,
 * Requires and Ensures throw NotSupportedException with a message naming the kind of check
 * (assertion, pre-check or post-check). The null checks throw ArgumentNullException carrying the
 * argument name. Each Func overload runs its delegate once, at once, and passes the result on to
 * the bool check.
 */
using System;
using System.Diagnostics;

namespace Phoenix.Contracts
{
    public static class Contract
    {
        [DebuggerStepThrough]
        public static void Assert(bool assertion, object message)
        {
            if (!assertion)
            {
                // string.Format puts a null message in as an empty string, so the text reads
                // "Contract assertion failed: ''".
                var exceptionMessage = string.Format("Contract assertion failed: '{0}'", message);
                throw new NotSupportedException(exceptionMessage);
            }
        }

        [DebuggerStepThrough]
        public static void Assert(Func<bool> assertion, object message)
        {
            // The delegate runs now, not later; a null delegate throws NullReferenceException
            // before any check.
            Assert(assertion(), message);
        }

        [DebuggerStepThrough]
        public static void Ensures(bool assertion, object message)
        {
            Postrequisites(assertion, message);
        }

        [DebuggerStepThrough]
        public static void Ensures(Func<bool> assertion, object message)
        {
            Postrequisites(assertion(), message);
        }

        [DebuggerStepThrough]
        public static object Failed(object message)
        {
            // This never returns normally. The object return type lets a call stand where a value
            // is expected, as in "return Contract.Failed(...)". A null message makes ToString
            // throw NullReferenceException instead.
            throw new NotSupportedException(message.ToString());
        }

        [DebuggerStepThrough]
        public static object Failed(string message, params object[] format)
        {
            // The cast selects the single-argument overload; without it the call would bind back
            // to this method. For example, Failed("bad {0}", 3) throws with the message "bad 3".
            return Failed((object)string.Format(message, format));
        }

        [DebuggerStepThrough]            
        public static object FailedOnEnumeration(object enumType)
        {
            throw new NotSupportedException(string.Format("The enumeration type '{0}' is not supported!", enumType));
        }

        [DebuggerStepThrough]
        public static void Requires(bool assertion, object message)
        {
            Prerequisites(assertion, message);
        }

        [DebuggerStepThrough]
        public static void Requires(Func<bool> assertion, object message)
        {
            Prerequisites(assertion(), message);
        }

        [DebuggerStepThrough]
        public static void RequiresNotNullArgument(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified argument '{0}' shouldn't be null!'", argumentName));
        }

        [DebuggerStepThrough]
        public static void RequiresNotNullArgument(object argument, string argumentName, string message)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified argument '{0}' shouldn't be null: {1}'", argumentName, message));
        }

        [DebuggerStepThrough]
        public static void RequiresNotNullMember(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified member '{0}' shouldn't be null!'", argumentName));
        }

        [DebuggerStepThrough]
        public static void RequiresNotNullMember(object argument, string argumentName, string message)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified member '{0}' shouldn't be null: {1}'", argumentName, message));
        }

        [DebuggerStepThrough]
        static void Postrequisites(bool assertion, object message)
        {
            if (!assertion)
            {
                var exceptionMessage = string.Format("Contract post-check failed: '{0}'", message);
                throw new NotSupportedException(exceptionMessage);
            }
        }

        [DebuggerStepThrough]
        static void Prerequisites(bool assertion, object message)
        {
            if (!assertion)
            {
                var exceptionMessage = string.Format("Contract pre-check failed: '{0}'", message);
                throw new NotSupportedException(exceptionMessage);
            }
        }
    }
}

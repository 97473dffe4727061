/*
 * Contract checks that throw an exception when a condition fails, where the methods named
 * IsNotNull, IsTrue and IsType return normally otherwise, and Fails and FailsOnEnumeration throw
 * every time. Each failure builds its exception first, then hands the message and the exception to
 * an optional callback, then throws. That callback sits in one static field shared by every caller
 * and is set through OnPostTreatment.
 */
namespace Phoenix.Contracts {
    using System;

    public static class Assert {

        /// <summary>
        /// Each OnPostTreatment call replaces this callback, and a null value turns the callback
        /// off.
        /// </summary>
        private static Action<Object, System.Exception> PostTreatment;

        [System.Diagnostics.DebuggerStepThrough]
        public static Object Fails(Object message, params object[] format) {
            // A null message becomes a fixed text. The message is then used as a format string, so
            // braces that don't match the format arguments make string.Format throw
            // FormatException before the callback runs.
            message = message ?? "Contract failed";
            var ex = new NotSupportedException(string.Format(message.ToString(), format));
            HandlePostTreatment(message, ex);
            // This method never returns, but its Object return type still lets a call stand inside
            // an expression.
            throw ex;
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static Object FailsOnEnumeration(object enumType) {
            var ex = new NotSupportedException(string.Format("The enumeration type '{0}' is not supported!", enumType));
            HandlePostTreatment("Contract: enumeration fail", ex);
            throw ex;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void IsNotNull(object argument, string argumentName) {
            if (argument == null) {
                var ex = new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified argument '{0}' shouldn't be null!'", argumentName));
                HandlePostTreatment("Null argument failure", ex);
                throw ex;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void IsNotNull(object argument, string argumentName, string message) {
            if (argument == null) {
                var ex = new ArgumentNullException(argumentName, string.Format("The contract failed: 'The specified argument '{0}' shouldn't be null: {1}'", argumentName, message));
                HandlePostTreatment("Null argument failure", ex);
                throw ex;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void IsTrue(bool assertion, object message) {
            if(!assertion) {
                string sMessage = string.Format("Contract assertion failed: '{0}'", message);
                var ex = new NotSupportedException(sMessage);
                HandlePostTreatment(message, ex);
                throw ex;
            }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static void IsTrue(Func<bool> assertion, object message) {
            // The delegate runs once, at once. A null delegate throws before any message is built.
            IsTrue(assertion.Invoke(), message);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void IsType(object current, Type expected, Object message) {
            // A null current throws NullReferenceException here, and the callback is not run.
            var type = current.GetType();
            // Only the exact type or a derived class passes. IsSubclassOf does not count
            // interfaces, so a List<int> checked against IList<int> fails.
            if(type != expected && !type.IsSubclassOf(expected)) {
                string sMessage = string.Format("Contract type assertion failed: {0}", message);
                var ex = new NotSupportedException(sMessage);
                HandlePostTreatment(message, ex);
                throw ex;
            }
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static void IsType(object current, Type expected) {
            // A null current is rejected here, and this exception skips the callback.
            if (current == null)
                throw new NotSupportedException("Impossible to check the type of a NULL object.");
            string message = string.Format("the expected type shoud be '{0}' but it is '{1}'", expected, current.GetType());
            IsType(current, expected, message);
        }

        public static void OnPostTreatment(Action<Object, Exception> action) {
            Assert.PostTreatment = action;
        }
        private static void HandlePostTreatment(Object message, Exception ex) {
            // The callback runs before the throw, so if it throws, its exception replaces the
            // contract exception.
            if (PostTreatment != null)
                PostTreatment(message, ex);
        }
    }
}

/*
 * Checks the Contract and Assert helpers of Phoenix.Contracts. Each failing check must throw the
 * expected exception type with its exact message, and each passing check must return normally.
 * Assert must also call a registered post-treatment handler with a message and the exception
 * before it throws. That handler lives in static state, so the second test clears it in a finally
 * block. Aliases separate Xunit.Assert from Phoenix.Contracts.Assert.
 */
using System;
using Phoenix.Contracts;
using Xunit;
using PhoenixAssert = Phoenix.Contracts.Assert;
using Assert = Xunit.Assert;

namespace Phoenix.Tests
{
    public class ContractsTests
    {
        [Fact]
        public void ContractChecksThrowTheNamedExceptions()
        {
            // Assert and Ensures take a condition lambda while Requires takes a plain bool; each
            // kind of check wraps the message in quotes behind its own prefix.
            Assert.Equal("Contract assertion failed: 'm'", Assert.Throws<NotSupportedException>(() => Contract.Assert(() => false, "m")).Message);
            Assert.Equal("Contract pre-check failed: 'm'", Assert.Throws<NotSupportedException>(() => Contract.Requires(false, "m")).Message);
            Assert.Equal("Contract post-check failed: 'm'", Assert.Throws<NotSupportedException>(() => Contract.Ensures(() => false, "m")).Message);
            // Failed formats like string.Format, so "a {0}" with 1 gives "a 1".
            Assert.Equal("a 1", Assert.Throws<NotSupportedException>(() => Contract.Failed("a {0}", 1)).Message);
            Assert.Equal("The enumeration type 'X' is not supported!", Assert.Throws<NotSupportedException>(() => Contract.FailedOnEnumeration("X")).Message);
            // A null argument gives an ArgumentNullException carrying the parameter name, so the
            // message is checked with Contains rather than Equal.
            var nullArgument = Assert.Throws<ArgumentNullException>(() => Contract.RequiresNotNullArgument(null, "arg", "why"));
            Assert.Equal("arg", nullArgument.ParamName);
            Assert.Contains("The specified argument 'arg' shouldn't be null: why", nullArgument.Message);
            Assert.Contains("member 'm' shouldn't be null!", Assert.Throws<ArgumentNullException>(() => Contract.RequiresNotNullMember(null, "m")).Message);
            // These checks pass, so they must not throw; a throw here fails the test.
            Contract.Requires(true, "not thrown");
            Contract.RequiresNotNullArgument(new object(), "arg");
        }

        [Fact]
        public void AssertChecksCallThePostTreatmentBeforeThrowing()
        {
            object seenMessage = null;
            Exception seenException = null;
            // The handler records what Assert passes it, so the checks below can compare it with
            // the thrown exception.
            PhoenixAssert.OnPostTreatment((message, ex) => { seenMessage = message; seenException = ex; });
            try
            {
                var thrown = Assert.Throws<NotSupportedException>(() => PhoenixAssert.IsTrue(false, "raw"));
                Assert.Equal("Contract assertion failed: 'raw'", thrown.Message);
                // The handler receives the raw message rather than the formatted one, together
                // with the very exception instance that is thrown.
                Assert.Equal("raw", seenMessage);
                Assert.Same(thrown, seenException);

                Assert.Equal("Fails 2", Assert.Throws<NotSupportedException>(() => PhoenixAssert.Fails("Fails {0}", 2)).Message);
                Assert.Equal("The enumeration type 'E' is not supported!", Assert.Throws<NotSupportedException>(() => PhoenixAssert.FailsOnEnumeration("E")).Message);
                // For an enumeration failure the handler gets a fixed message, not the type name.
                Assert.Equal("Contract: enumeration fail", seenMessage);
                Assert.Equal("arg", Assert.Throws<ArgumentNullException>(() => PhoenixAssert.IsNotNull(null, "arg")).ParamName);
                Assert.Equal("Null argument failure", seenMessage);
                // IsSubclassOf follows base classes only: an implemented interface fails.
                Assert.Contains("Contract type assertion failed", Assert.Throws<NotSupportedException>(() => PhoenixAssert.IsType("text", typeof(IComparable))).Message);
                // A null object gets its own message rather than a type-check failure.
                Assert.Equal("Impossible to check the type of a NULL object.", Assert.Throws<NotSupportedException>(() => PhoenixAssert.IsType(null, typeof(string))).Message);
                // ArgumentNullException derives from ArgumentException, so this check passes.
                PhoenixAssert.IsType(new ArgumentNullException(), typeof(ArgumentException));
            }
            finally
            {
                // Clearing the handler keeps later tests from calling into this test's variables.
                PhoenixAssert.OnPostTreatment(null);
            }
        }
    }
}

/*
 * Checks that ExceptionHelper.LogAndThrowException rethrows an exception of the same type and
 * writes exactly one ExceptionLog row containing its message, which a GUID makes unique to this
 * test.
 */
using System;
using Dravitec.Helpers;
using Xunit;

namespace Dravitec.Tests
{
    [Collection("Database")]
    public class ErrorLogTests
    {
        [Fact]
        public void AnErrorIsLoggedToTheDatabaseAndThrownOn()
        {
            var error = new InvalidOperationException("error-log test " + Guid.NewGuid());

            Assert.Throws<InvalidOperationException>(() => ExceptionHelper.LogAndThrowException(error));

            Assert.Equal(1, (int)TestDb.Scalar("SELECT COUNT(*) FROM ExceptionLog WHERE Exception LIKE @p0", "%" + error.Message + "%"));
        }
    }
}

using System;
using System.Data.SqlClient;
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

            using (var conn = new SqlConnection(SqlHelper.GetConnectionString()))
            using (var cmd = new SqlCommand("SELECT COUNT(*) FROM ExceptionLog WHERE Exception LIKE @Text", conn))
            {
                cmd.Parameters.AddWithValue("@Text", "%" + error.Message + "%");
                conn.Open();
                Assert.Equal(1, (int)cmd.ExecuteScalar());
            }
        }
    }
}

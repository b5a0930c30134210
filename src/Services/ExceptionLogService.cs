/*
 * Writes one exception text as a new row of the ExceptionLog table, storing a null text as
 * database NULL. Unlike the other services, it does not call ExceptionHelper when it fails; any
 * exception is thrown on to the caller.
 */
using Dravitec.Helpers;
using System;
using System.Data.SqlClient;

namespace Dravitec.Services {
    public class ExceptionLogService {
        public void InsertExceptionLog(string exception) {
            try {
                string sql = "INSERT INTO ExceptionLog (Exception) VALUES (@Exception)";

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql, conn)) {
                        comm.CommandType = System.Data.CommandType.Text;
                        comm.Parameters.AddWithValue("@Exception", (object)exception ?? DBNull.Value);
                        conn.Open();
                        comm.ExecuteNonQuery();
                    }
                }
            } catch(Exception ex) {
                throw ex;
            }
        }
    }
}

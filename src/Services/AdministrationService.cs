/*
 * Reads and writes rows of the Administration table in SQL Server, with one method per operation.
 * Each method builds its SQL text, then opens its own connection from
 * SqlHelper.GetConnectionString inside a using block and runs a single command. No connection or
 * other state is shared between calls, so they can be made in any order. Read methods copy each
 * non-DBNull column into an AdministrationModel, leaving the model's defaults for NULL columns,
 * and most of them also fill date display strings through DateControlHelper. Every caught
 * exception is handed to ExceptionHelper.LogAndThrowException.
 */
using Dravitec.Models;
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using Dravitec.Helpers;

namespace Dravitec.Services {
    class AdministrationService {
        /// <summary>
        /// Adds a new row from the model. ClientID is written into the SQL text, while Status,
        /// Title and Description are sent as parameters, where null becomes DBNull; a model with a
        /// null Title stores NULL in Title. AdministrationID, DateCreated and DateUpdated are not
        /// in the column list, so their values come from the table itself.
        /// GetLastCreatedAdministrationID depends on that DateCreated to find the row just added.
        /// </summary>
        public void InsertAdministration(AdministrationModel model) {
            try {
                string sql = "INSERT INTO Administration (ClientID, Status, Title, Description) VALUES (" + 
                    model.ClientID + "," +
                    "@Status," +
                    "@Title," +
                    "@Description)";

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using(SqlCommand comm = new SqlCommand(sql, conn)) {
                        comm.CommandType = CommandType.Text;
                        comm.Parameters.AddWithValue("@Status", (object)model.Status ?? DBNull.Value);
                        comm.Parameters.AddWithValue("@Title", (object)model.Title ?? DBNull.Value);
                        comm.Parameters.AddWithValue("@Description", (object)model.Description ?? DBNull.Value);
                        // Parameters can be attached while the connection is closed; only
                        // ExecuteNonQuery needs it open.
                        conn.Open();
                        comm.ExecuteNonQuery();
                    }
                }
                
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Removes the row whose ID is appended to the SQL text; an ID of 42 gives "DELETE FROM
        /// Administration  WHERE AdministrationID = 42". An ID with no matching row affects zero
        /// rows, and because the count returned by ExecuteNonQuery is discarded, no error follows.
        /// </summary>
        public void DeleteAdministration(int administrationID) {
            try {
                string sql = "DELETE FROM Administration ";
                string parameters = " WHERE AdministrationID = " + administrationID.ToString();

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters, conn)) {
                        comm.CommandType = CommandType.Text;
                        conn.Open();
                        comm.ExecuteNonQuery();
                    }
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Overwrites Title and Description of the row named by model.AdministrationID and stamps
        /// DateUpdated with local DateTime.Now; Status and ClientID stay as they were. A null Title
        /// or Description is stored as NULL. Because GetAdministrations sorts by DateUpdated
        /// descending, an updated row moves to the top of that list.
        /// </summary>
        public void UpdateAdministration(AdministrationModel model) {
            try {
                string sql = "UPDATE Administration SET " +
                    "Title = @Title, " +
                    "Description = @Description, " +
                    "DateUpdated = @DateUpdated";
                string parameters = " WHERE AdministrationID = " + model.AdministrationID;

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters, conn)) {
                        comm.CommandType = CommandType.Text;
                        comm.Parameters.AddWithValue("@Title", (object)model.Title ?? DBNull.Value);
                        comm.Parameters.AddWithValue("@Description", (object)model.Description ?? DBNull.Value);
                        comm.Parameters.AddWithValue("@DateUpdated", DateTime.Now);
                        conn.Open();
                        comm.ExecuteNonQuery();
                    }
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        public ObservableCollection<AdministrationModel> GetAdministrations(string status, int clientID = 0) {
            ObservableCollection<AdministrationModel> administrations = new ObservableCollection<AdministrationModel>();
            try {
                string sql = "SELECT * FROM Administration ";
                string parameters;
                if (clientID == 0) {
                    parameters = " WHERE Status = @Status";
                } else {
                    parameters = " WHERE ClientID = " + clientID.ToString() + " AND (Status = @Status) ";
                }
                string orderBy = " ORDER BY DateUpdated DESC";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters + orderBy, conn)) {
                        comm.CommandType = CommandType.Text;
                        // A null status is sent as an empty string, so it matches only rows whose
                        // Status is exactly empty, never rows whose Status is NULL.
                        comm.Parameters.AddWithValue("@Status", status ?? string.Empty);
                        conn.Open();
                        SqlDataReader dr = comm.ExecuteReader();
                        while (dr.Read()) {
                            // A fresh model per row keeps values from one row from leaking into
                            // the next.
                            AdministrationModel model = new AdministrationModel();

                            if (dr["ClientID"] != DBNull.Value)
                                model.ClientID = Convert.ToInt32(dr["ClientID"]);

                            if (dr["AdministrationID"] != DBNull.Value)
                                model.AdministrationID = Convert.ToInt32(dr["AdministrationID"]);

                            if (dr["Status"] != DBNull.Value)
                                model.Status = dr["Status"].ToString();

                            if (dr["Title"] != DBNull.Value)
                                model.Title = dr["Title"].ToString();

                            if (dr["Description"] != DBNull.Value)
                                model.Description = dr["Description"].ToString();

                            // The display string is set only together with its date, so a NULL
                            // column leaves both at the model's defaults.
                            if (dr["DateCreated"] != DBNull.Value) {
                                model.DateCreated = Convert.ToDateTime(dr["DateCreated"]);
                                model.DateCreatedString = DateControlHelper.getDateDisplayFormat(model.DateCreated);
                            }

                            if (dr["DateUpdated"] != DBNull.Value) {
                                model.DateUpdated = Convert.ToDateTime(dr["DateUpdated"]);
                                model.DateUpdatedString = DateControlHelper.getDateDisplayFormat(model.DateUpdated);
                            }

                            administrations.Add(model);
                        }
                    }
                }
            } catch (Exception ex) {
                // If this helper returns instead of throwing, the caller receives the rows added
                // before the failure.
                ExceptionHelper.LogAndThrowException(ex);
            }
            return administrations;
        }

        /// <summary>
        /// Loads one row by ID into a single model created up front. Each row read overwrites the
        /// same model, so if no row matches, the caller gets a new AdministrationModel holding only
        /// its default values.
        /// </summary>
        public AdministrationModel GetAdministration(int administrationID) {
            AdministrationModel model = new AdministrationModel();
            try {
                string sql = "SELECT * FROM Administration ";
                string parameters = " WHERE AdministrationID = " + administrationID.ToString();
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters, conn)) {
                        comm.CommandType = CommandType.Text;
                        conn.Open();
                        // The ID is the table key in the WHERE clause, so the loop is expected to
                        // run at most once.
                        SqlDataReader dr = comm.ExecuteReader();
                        while (dr.Read()) {
                            if (dr["ClientID"] != DBNull.Value)
                                model.ClientID = Convert.ToInt32(dr["ClientID"]);

                            if (dr["AdministrationID"] != DBNull.Value)
                                model.AdministrationID = Convert.ToInt32(dr["AdministrationID"]);

                            if (dr["Status"] != DBNull.Value)
                                model.Status = dr["Status"].ToString();

                            if (dr["Title"] != DBNull.Value)
                                model.Title = dr["Title"].ToString();

                            if (dr["Description"] != DBNull.Value)
                                model.Description = dr["Description"].ToString();

                            if (dr["DateCreated"] != DBNull.Value) {
                                model.DateCreated = Convert.ToDateTime(dr["DateCreated"]);
                                model.DateCreatedString = DateControlHelper.getDateDisplayFormat(model.DateCreated);
                            }

                            if (dr["DateUpdated"] != DBNull.Value) {
                                model.DateUpdated = Convert.ToDateTime(dr["DateUpdated"]);
                                model.DateUpdatedString = DateControlHelper.getDateDisplayFormat(model.DateUpdated);
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return model;
        }

        /// <summary>
        /// Loads the row with the given ID into a model the same way as GetAdministration. Unlike
        /// that method, it leaves DateCreatedString and DateUpdatedString unset.
        /// </summary>
        public AdministrationModel SortAdministration(int administrationID, string status, string sortedCol, string ascDesc) {
            AdministrationModel model = new AdministrationModel();
            try {
                string sql = "SELECT * FROM Administration ";
                string parameters = " WHERE AdministrationID = " + administrationID.ToString();
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters, conn)) {
                        comm.CommandType = CommandType.Text;
                        conn.Open();
                        SqlDataReader dr = comm.ExecuteReader();
                        while (dr.Read()) {
                            if (dr["ClientID"] != DBNull.Value)
                                model.ClientID = Convert.ToInt32(dr["ClientID"]);

                            if (dr["AdministrationID"] != DBNull.Value)
                                model.AdministrationID = Convert.ToInt32(dr["AdministrationID"]);

                            if (dr["Status"] != DBNull.Value)
                                model.Status = dr["Status"].ToString();

                            if (dr["Title"] != DBNull.Value)
                                model.Title = dr["Title"].ToString();

                            if (dr["Description"] != DBNull.Value)
                                model.Description = dr["Description"].ToString();

                            if (dr["DateCreated"] != DBNull.Value)
                                model.DateCreated = Convert.ToDateTime(dr["DateCreated"]);

                            if (dr["DateUpdated"] != DBNull.Value)
                                model.DateUpdated = Convert.ToDateTime(dr["DateUpdated"]);
                        }
                    }
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return model;
        }

        /// <summary>
        /// Finds the ID of the client's row with the latest DateCreated. For clientID 12 it runs
        /// "SELECT TOP 1 AdministrationID FROM Administration  WHERE ClientID = 12 ORDER BY
        /// DateCreated DESC" and reads the single row returned. If two rows share the latest
        /// DateCreated, TOP 1 does not fix which of them comes back.
        /// </summary>
        public int GetLastCreatedAdministrationID(int clientID) {
            // -1 is returned when the client has no rows or the stored ID is NULL, so callers can
            // tell that case from a real ID.
            int administrationID = -1;
            try {
                string sql = "SELECT TOP 1 AdministrationID FROM Administration ";
                string parameters = " WHERE ClientID = " + clientID;
                string orderBy = " ORDER BY DateCreated DESC";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand(sql + parameters + orderBy, conn)) {
                        comm.CommandType = CommandType.Text;
                        conn.Open();
                        SqlDataReader dr = comm.ExecuteReader();
                        while (dr.Read()) {
                            if (dr["AdministrationID"] != DBNull.Value)
                                administrationID = Convert.ToInt32(dr["AdministrationID"]);
                        }
                    }
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return administrationID;
        }
    }
}

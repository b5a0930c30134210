/*
 * Reads dashboard data from the database. One query gives a row per administration form and
 * another gives the ten most recent administrations. getMergeAdministrationStatus runs both
 * queries and keeps the 30 newest rows, and getDBVersion reads the stored schema version. Each
 * query opens its own connection from SqlHelper.GetConnectionString. If an exception is logged and
 * control returns, each method hands back whatever it had built so far.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dravitec.Services
{
    public class DashboardService
    {
        public ObservableCollection<AdministrationFormActivityModel> GetAdministrationFormsStatus()
        {
            ObservableCollection<AdministrationFormActivityModel> administrationFormActivities = new ObservableCollection<AdministrationFormActivityModel>();
            try
            {
                // COALESCE falls back to the creation date, so a form that was never edited still
                // gets a timestamp. This query has no row limit and orders by creation date; the
                // merge method sorts again by LastUpdated.
                string query = "SELECT C.FirstName, C.LastName, AF.AdministrationFormID, AF.AdministrationID, A.ClientID, AF.Status, AF.Title, COALESCE(AF.DateUpdated, AF.DateCreated) AS DateUpdated, F.FormName FROM AdministrationForm AF INNER JOIN Form F ON (F.FormID = AF.FormID)  INNER JOIN Administration A ON (AF.AdministrationID = A.AdministrationID) INNER JOIN Client C ON (C.ClientID = A.ClientID) ";
                string orderby = " ORDER BY AF.DateCreated DESC";

                using (SqlConnection cn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(query + orderby, cn))
                {
                    cmd.CommandType = CommandType.Text;
                    cn.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        AdministrationFormActivityModel model = new AdministrationFormActivityModel();
                        // A NULL column leaves the property at its default: null for strings, 0
                        // for ids, DateTime.MinValue for LastUpdated. So a first name "A" with a
                        // NULL last name gives the ClientName "A " with a trailing space.
                        if (rdr["FirstName"] != DBNull.Value)
                            model.FirstName = rdr["FirstName"].ToString();
                        if (rdr["LastName"] != DBNull.Value)
                            model.LastName = rdr["LastName"].ToString();
                        model.ClientName = model.FirstName + " " + model.LastName;
                        if (rdr["AdministrationFormID"] != DBNull.Value)
                            model.AdministrationFormID = Convert.ToInt32(rdr["AdministrationFormID"]);
                        if (rdr["AdministrationID"] != DBNull.Value)
                            model.AdministrationID = Convert.ToInt32(rdr["AdministrationID"]);
                        if (rdr["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(rdr["ClientID"]);
                        if (rdr["Status"] != DBNull.Value)
                            model.Status = rdr["Status"].ToString();
                        if (rdr["Title"] != DBNull.Value)
                            model.Title = rdr["Title"].ToString();
                        if (rdr["DateUpdated"] != DBNull.Value)
                        {
                            model.LastUpdated = Convert.ToDateTime(rdr["DateUpdated"]);
                            // Only rows with a date get display text; otherwise LastUpdatedString
                            // stays null.
                            model.LastUpdatedString = DateControlHelper.getDateDisplayFormat(model.LastUpdated);
                        }
                        if (rdr["FormName"] != DBNull.Value)
                            model.FormName = rdr["FormName"].ToString();

                        string lastActivity = model.FormName;
                        // Only these two long form names are shortened for display. Any other
                        // name, including null, passes through unchanged.
                        lastActivity = lastActivity == "Parent/Primary Caregiver (Ages 0-5)" ? "Parent (Ages 0-5)" : lastActivity;
                        lastActivity = lastActivity == "Teacher/Daycare Provider (Ages 2-5)" ? "Teacher (Ages 2-5)" : lastActivity;

                        if (rdr["Status"] != DBNull.Value)
                            model.Status = rdr["Status"].ToString();

                        // Turns the four stored status codes into spaced display text, for example
                        // "ReadyToScore" becomes "Ready To Score". Any other value is left as is.
                        // The order of these steps doesn't matter, because no output matches a
                        // later input.
                        model.Status = model.Status == "InProgress" ? "In Progress" : model.Status;
                        model.Status = model.Status == "ReviewRequired" ? "Review Required" : model.Status;
                        model.Status = model.Status == "ReadyToScore" ? "Ready To Score" : model.Status;
                        model.Status = model.Status == "ReportCreated" ? "Report Created" : model.Status;

                        model.LastActivity = lastActivity;
                        administrationFormActivities.Add(model);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return administrationFormActivities;
        }

        public ObservableCollection<AdministrationFormActivityModel> GetAdministrationStatus()
        {
            ObservableCollection<AdministrationFormActivityModel> administrationFormActivities = new ObservableCollection<AdministrationFormActivityModel>();
            try
            {
                // Returns at most ten administrations, newest first by the later of the update and
                // creation dates.
                string query = "SELECT TOP 10 C.FirstName, C.LastName, A.AdministrationID, C.ClientID, A.Title, A.DateCreated, A.DateUpdated, A.Status, COALESCE(A.DateUpdated, A.DateCreated) AS LastUpdated From Administration A INNER JOIN Client C ON (A.ClientID = C.ClientID) ";
                string orderby = " ORDER BY LastUpdated DESC";

                using (SqlConnection cn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(query + orderby, cn))
                {
                    cmd.CommandType = CommandType.Text;
                    cn.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        AdministrationFormActivityModel model = new AdministrationFormActivityModel();
                        if (rdr["FirstName"] != DBNull.Value)
                            model.FirstName = rdr["FirstName"].ToString();
                        if (rdr["LastName"] != DBNull.Value)
                            model.LastName = rdr["LastName"].ToString();
                        model.ClientName = model.FirstName + " " + model.LastName;
                        // The -1 id and the "n/a" form name mark this as an administration-level
                        // row, so it can be told apart from form rows after the merge.
                        model.AdministrationFormID = -1;
                        model.FormName = "n/a";
                        if (rdr["AdministrationID"] != DBNull.Value)
                            model.AdministrationID = Convert.ToInt32(rdr["AdministrationID"]);
                        if (rdr["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(rdr["ClientID"]);
                        if (rdr["Title"] != DBNull.Value)
                            model.Title = rdr["Title"].ToString();
                        // The status is kept as stored here; these rows don't get the spaced
                        // display text that form rows get.
                        if (rdr["Status"] != DBNull.Value)
                            model.Status = rdr["Status"].ToString();
                        if (rdr["LastUpdated"] != DBNull.Value)
                        {
                            model.LastUpdated = Convert.ToDateTime(rdr["LastUpdated"]);
                            model.LastUpdatedString = DateControlHelper.getDateDisplayFormat(model.LastUpdated);
                        }
                        model.LastActivity = "Administration";
                        administrationFormActivities.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return administrationFormActivities;
        }

        public ObservableCollection<AdministrationFormActivityModel> getMergeAdministrationStatus()
        {
            ObservableCollection<AdministrationFormActivityModel> administrationFormActivities = new ObservableCollection<AdministrationFormActivityModel>();
            try
            {
                // The two queries run one after the other, each on its own connection.
                ObservableCollection<AdministrationFormActivityModel> administrationFormsStatus = GetAdministrationFormsStatus();
                ObservableCollection<AdministrationFormActivityModel> administrationStatus = GetAdministrationStatus();

                int index = 0;
                // AdministrationFormActivityModel doesn't override Equals, so Union compares by
                // reference and keeps every row, which acts as a concatenation. The sort then puts
                // the newest first, and rows without a date (MinValue) fall to the end. For
                // example, 25 form rows plus 10 administration rows make 35, and the 30 newest are
                // kept.
                foreach (var item in administrationFormsStatus
                                        .Union(administrationStatus)
                                        .OrderByDescending(a => a.LastUpdated))
                {
                    if (index >= 30)
                        break;
                    administrationFormActivities.Add(item);
                    index++;
                }

                // The normal path returns here; the return below is reached only after the catch.
                return administrationFormActivities;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return administrationFormActivities;
        }

        /// <summary>
        /// Get the current database version
        /// </summary>
        public decimal getDBVersion()
        {
            // Stays 0 when the table is empty, the column is NULL, or the query fails and the
            // logging call returns.
            decimal dbVersion = 0;
            try
            {
                // TOP 1 returns at most one row, so the loop runs no more than once and reads only
                // the DBVersion column.
                string query = "SELECT TOP 1 * FROM DBInfo";

                using (SqlConnection cn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    cmd.CommandType = CommandType.Text;
                    cn.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        if (rdr["DBVersion"] != DBNull.Value)
                            dbVersion = Convert.ToDecimal(rdr["DBVersion"]);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return dbVersion;
        }
    }
}

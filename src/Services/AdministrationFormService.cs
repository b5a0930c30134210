/*
 * Reads and writes rows of the AdministrationForm table in SQL Server, plus the Status column of
 * Administration and client fields reached through Administration. Every method builds one
 * complete SQL statement by string concatenation, opens its own SqlConnection from
 * SqlHelper.GetConnectionString, runs it and lets nested using blocks close everything, so no
 * connection or other state lives in the class between calls. Values enter the SQL through
 * SqlHelper and DateControlHelper formatting helpers and come back from SqlDataReader rows, where
 * each column is copied into a model only when it is not DBNull. Every failure is handed to
 * ExceptionHelper.LogAndThrowException. Insert and delete also set a flag in
 * Application.Current.Properties, an application-wide dictionary other code can read.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;

namespace Dravitec.Services
{
    /// <summary>
    /// The class holds no fields, so its methods are independent and may be called in any order on
    /// any instance; InsertAdministrationForm returns nothing, and getLastAdministrationForm is the
    /// only method here that reports a form ID after a write.
    /// </summary>
    class AdministrationFormService
    {
        #region Public Methods
        /// <summary>
        /// Adds one row for the model and fixes its Status to 'InProgress', whatever the model
        /// holds. The model's AdministrationFormID is not written, so the row's ID comes from the
        /// table itself. Several model names differ from column names: AnyDisablingConditions goes
        /// to DisablingCondition, RelationshipToClient to RaterRelationshipToClient, and each
        /// domain's XRawScore, XNumberOfSkippedItems and XNumberOfGuessedItems go to XScore,
        /// XSkippedItems and XGuessedItems. GetAdministrationForm reverses this mapping, so a
        /// renamed column must change in both places.
        /// </summary>
        public void InsertAdministrationForm(AdministrationFormModel model)
        {
            // The try covers building the SQL as well as running it, so a null Title or a date
            // formatting failure reaches the same catch as a database error.
            try
            {
                // Both dates are formatted before the statement is built and are spliced in bare
                // between commas, so whatever GetAnsiDateStringForSave returns must already be a
                // complete SQL literal, including its own quotes or the keyword NULL.
                string assessmentDateString = DateControlHelper.GetAnsiDateStringForSave(model.AssessmentDate);
                // SummaryAssessmentDate is formatted the same way and lands as the second-to-last
                // value, just before FSIQ.
                string summaryAssessmentDateString = DateControlHelper.GetAnsiDateStringForSave(model.SummaryAssessmentDate);

                // The column list names 62 columns and the VALUES list must supply 62 expressions
                // in the same order; adding or moving a column means editing both lists at the
                // same position, or SQL Server rejects the count or stores values in the wrong
                // columns. Title is the only text escaped inline: Replace doubles each single
                // quote so the literal stays closed, so O'Neil becomes 'O''Neil'. A null Title
                // throws NullReferenceException here, before any connection opens.
                // AdministrationID goes in as a bare number and FormID inside single quotes.
                string sql = "INSERT INTO AdministrationForm (AdministrationID, FormID, Title, AssessmentDate, EducationInYears, Occupation, EmploymentStatus, EmploymentStatusDescription, " +
                    " DisablingCondition, DisablingConditionDescription, Grade, School, " +
                    " City, State, RaterFirstName, RaterLastName, " +
                    " RaterAge, NumberOfSiblingsAtHome, RaterOccupation, NumberOfYearsAsTeacher, " +
                    " TeacherDurationToTheChild, SubjectTeach, RaterRelationshipToClient, RaterRelationshipToClientDescription, " +
                    " CommunicationScore, CommunicationSkippedItems, CommunicationGuessedItems, " +
                    " CommunityUseScore, CommunityUseSkippedItems, CommunityUseGuessedItems, " +
                    " FunctionalAcademicsScore, FunctionalAcademicsSkippedItems, FunctionalAcademicsGuessedItems, " +
                    " HomeLivingScore, HomeLivingSkippedItems, HomeLivingGuessedItems, " +
                    " HealthAndSafetyScore, HealthAndSafetySkippedItems, HealthAndSafetyGuessedItems, " +
                    " LeisureScore, LeisureSkippedItems, LeisureGuessedItems, " +
                    " SelfCareScore, SelfCareSkippedItems, SelfCareGuessedItems, " +
                    " SelfDirectionScore, SelfDirectionSkippedItems, SelfDirectionGuessedItems, " +
                    " SocialScore, SocialSkippedItems, SocialGuessedItems, " +
                    " MotorScore, MotorSkippedItems, MotorGuessedItems, " +
                    " Status, " +
                    " SignificanceLevel, ConfidenceInterval, ComparisonGroup, ReasonForReferral, AdditionalSummary, SummaryAssessmentDate, FSIQ) " +
                    "VALUES (" + model.AdministrationID + ",'" + model.FormID + "','" + model.Title.Replace("'", "''") + "',"
                    + assessmentDateString + "," + SqlHelper.CheckIntForNull(model.EducationInYears) + "," + SqlHelper.CheckStringForNull(model.Occupation) + "," + SqlHelper.CheckStringForNull(model.EmploymentStatus)
                    + "," + SqlHelper.CheckStringForNull(model.EmploymentStatusDescription) + "," + SqlHelper.CheckBoolForNull(model.AnyDisablingConditions) + "," + SqlHelper.CheckStringForNull(model.AnyDisablingConditionsDescription) + "," + SqlHelper.CheckStringForNull(model.Grade) + "," + SqlHelper.CheckStringForNull(model.School)
                    + "," + SqlHelper.CheckStringForNull(model.City) + "," + SqlHelper.CheckStringForNull(model.State) + "," + SqlHelper.CheckStringForNull(model.RaterFirstName) + "," + SqlHelper.CheckStringForNull(model.RaterLastName)
                    + "," + SqlHelper.CheckIntForNull(model.RaterAge) + "," + SqlHelper.CheckStringForNull(model.NumberOfSiblingsAtHome) + "," + SqlHelper.CheckStringForNull(model.RaterOccupation) + "," + SqlHelper.CheckIntForNull(model.NumberOfYearsAsTeacher)
                    + "," + SqlHelper.CheckStringForNull(model.TeacherDurationToTheChild) + "," + SqlHelper.CheckStringForNull(model.SubjectTeach) + "," + SqlHelper.CheckStringForNull(model.RelationshipToClient) + "," + SqlHelper.CheckStringForNull(model.RelationshipToClientDescription)
                    + "," + SqlHelper.CheckIntForNull(model.CommunicationRawScore) + "," + SqlHelper.CheckIntForNull(model.CommunicationNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.CommunicationNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.CommunityUseRawScore) + "," + SqlHelper.CheckIntForNull(model.CommunityUseNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.CommunityUseNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.FunctionalAcademicsRawScore) + "," + SqlHelper.CheckIntForNull(model.FunctionalAcademicsNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.FunctionalAcademicsNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.HomeLivingRawScore) + "," + SqlHelper.CheckIntForNull(model.HomeLivingNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.HomeLivingNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.HealthAndSafetyRawScore) + "," + SqlHelper.CheckIntForNull(model.HealthAndSafetyNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.HealthAndSafetyNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.LeisureRawScore) + "," + SqlHelper.CheckIntForNull(model.LeisureNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.LeisureNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.SelfCareRawScore) + "," + SqlHelper.CheckIntForNull(model.SelfCareNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.SelfCareNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.SelfDirectionRawScore) + "," + SqlHelper.CheckIntForNull(model.SelfDirectionNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.SelfDirectionNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.SocialRawScore) + "," + SqlHelper.CheckIntForNull(model.SocialNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.SocialNumberOfGuessedItems)
                    + "," + SqlHelper.CheckIntForNull(model.MotorRawScore) + "," + SqlHelper.CheckIntForNull(model.MotorNumberOfSkippedItems) + "," + SqlHelper.CheckIntForNull(model.MotorNumberOfGuessedItems) + ",'InProgress',"
                    + SqlHelper.CheckDecimalForNull(model.SignificanceLevel) + "," + SqlHelper.CheckDecimalForNull(model.ConfidenceInterval) + "," + SqlHelper.CheckStringForNull(model.ComparisonGroup) + "," + SqlHelper.CheckStringForNull(model.ReasonForReferral) + "," + SqlHelper.CheckStringForNull(model.AdditionalSummary) + "," + summaryAssessmentDateString + "," + SqlHelper.CheckIntForNull(model.FSIQ)  +")";

                // Each call opens a fresh connection; the nested using blocks dispose the command
                // and then the connection when the statement finishes or throws, so nothing stays
                // open after the method returns.
                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sql, sqlConn))
                    {
                        // CommandType.Text sends the string as a SQL batch rather than as a stored
                        // procedure name. Open must come before execution, because executing on a
                        // closed connection throws InvalidOperationException.
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        // ExecuteNonQuery returns the number of affected rows, and that number is
                        // discarded here, so the method never checks how many rows were inserted.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures from formatting, connecting or executing all arrive here; code after
                // the try/catch runs only if LogAndThrowException returns instead of throwing.
                ExceptionHelper.LogAndThrowException(exc);
            }
            // The flag is set after the try/catch, so it is reached on success and on any path
            // where LogAndThrowException returns. It is stored as a boxed true in the shared
            // Properties dictionary, and no method in this class sets it back to false.
            Application.Current.Properties["AdministrationFormInserted"] = true;
        }

        /// <summary>
        /// Deletes the AdministrationForm row whose AdministrationFormID matches the argument.
        /// Because the ID is an int, ToString yields only digits (with a leading minus for
        /// negatives), so the WHERE clause is always a numeric comparison. An ID that matches no
        /// row deletes nothing and raises no error, and the deleted flag below is still set.
        /// </summary>
        public void DeleteAdministrationForm(int administrationFormID)
        {
            try
            {
                string sqlPart1 = "DELETE FROM AdministrationForm ";
                // The leading space in the WHERE part and the trailing space in sqlPart1 keep the
                // table name and WHERE apart when the two strings are joined.
                string sqlPart2 = " WHERE AdministrationFormID = " + administrationFormID.ToString();

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }                
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
            // Same pattern as the insert flag: set after the catch under the key
            // "AdministrationFormDeleted", and never cleared by this class.
            Application.Current.Properties["AdministrationFormDeleted"] = true;
        }

        /// <summary>
        /// Rewrites every editable field of one form, keyed by model.AdministrationFormID. Status,
        /// FormID and AdministrationID are not in the SET list, so they keep their stored values;
        /// status changes go through UpdateAdministrationFormStatus. All listed columns are
        /// overwritten, so a model loaded with GetAdministrationForm, edited and passed back keeps
        /// its other fields, while a freshly constructed model writes whatever its unset properties
        /// hold over the stored data.
        /// </summary>
        public void UpdateAdministrationForm(AdministrationFormModel model)
        {
            try
            {
                // Same date formatting as the insert; both results are spliced in unquoted, so the
                // helper's output must already be valid SQL.
                string assessmentDateString = DateControlHelper.GetAnsiDateStringForSave(model.AssessmentDate);
                string summaryAssessmentDateString = DateControlHelper.GetAnsiDateStringForSave(model.SummaryAssessmentDate);

                // The property-to-column mapping matches InsertAdministrationForm, so a new column
                // must be added to the insert, this SET list and GetAdministrationForm to
                // round-trip. Title is escaped by doubling single quotes and throws
                // NullReferenceException if null. DateUpdated is stamped from the local clock,
                // DateTime.Now, through the same helper with its second argument set to true; the
                // insert does not write DateUpdated.
                string sqlPart1 = "UPDATE AdministrationForm SET Title = '" + model.Title.Replace("'", "''") + "', AssessmentDate = " + assessmentDateString + ", EducationInYears = " + SqlHelper.CheckIntForNull(model.EducationInYears) + ", Occupation = " + SqlHelper.CheckStringForNull(model.Occupation) + ", EmploymentStatus = "
                    + SqlHelper.CheckStringForNull(model.EmploymentStatus) + ", EmploymentStatusDescription = " + SqlHelper.CheckStringForNull(model.EmploymentStatusDescription) + ", DisablingCondition = " + SqlHelper.CheckBoolForNull(model.AnyDisablingConditions) + ", DisablingConditionDescription = " + SqlHelper.CheckStringForNull(model.AnyDisablingConditionsDescription)
                    + ", Grade = " + SqlHelper.CheckStringForNull(model.Grade) + ", School = " + SqlHelper.CheckStringForNull(model.School) + ", City = " + SqlHelper.CheckStringForNull(model.City) + ", State = "
                    + SqlHelper.CheckStringForNull(model.State) + ", RaterFirstName = " + SqlHelper.CheckStringForNull(model.RaterFirstName) + ", RaterLastName = " + SqlHelper.CheckStringForNull(model.RaterLastName) + ", RaterOccupation = " + SqlHelper.CheckStringForNull(model.RaterOccupation) + ", RaterAge = " + SqlHelper.CheckIntForNull(model.RaterAge)
                    + ", NumberOfSiblingsAtHome = " + SqlHelper.CheckStringForNull(model.NumberOfSiblingsAtHome) + ", NumberOfYearsAsTeacher = " + SqlHelper.CheckIntForNull(model.NumberOfYearsAsTeacher) + ", TeacherDurationToTheChild = " + SqlHelper.CheckStringForNull(model.TeacherDurationToTheChild) + ", SubjectTeach = " + SqlHelper.CheckStringForNull(model.SubjectTeach)
                    + ", RaterRelationshipToClient = " + SqlHelper.CheckStringForNull(model.RelationshipToClient) + ", RaterRelationshipToClientDescription = " + SqlHelper.CheckStringForNull(model.RelationshipToClientDescription)
                    + ", CommunicationScore = " + SqlHelper.CheckIntForNull(model.CommunicationRawScore) + ", CommunicationSkippedItems = " + SqlHelper.CheckIntForNull(model.CommunicationNumberOfSkippedItems) + ", CommunicationGuessedItems = " + SqlHelper.CheckIntForNull(model.CommunicationNumberOfGuessedItems)
                    + ", CommunityUseScore = " + SqlHelper.CheckIntForNull(model.CommunityUseRawScore) + ", CommunityUseSkippedItems = " + SqlHelper.CheckIntForNull(model.CommunityUseNumberOfSkippedItems) + ", CommunityUseGuessedItems = " + SqlHelper.CheckIntForNull(model.CommunityUseNumberOfGuessedItems)
                    + ", FunctionalAcademicsScore = " + SqlHelper.CheckIntForNull(model.FunctionalAcademicsRawScore) + ", FunctionalAcademicsSkippedItems = " + SqlHelper.CheckIntForNull(model.FunctionalAcademicsNumberOfSkippedItems) + ", FunctionalAcademicsGuessedItems = " + SqlHelper.CheckIntForNull(model.FunctionalAcademicsNumberOfGuessedItems)
                    + ", HomeLivingScore = " + SqlHelper.CheckIntForNull(model.HomeLivingRawScore) + ", HomeLivingSkippedItems = " + SqlHelper.CheckIntForNull(model.HomeLivingNumberOfSkippedItems) + ", HomeLivingGuessedItems = " + SqlHelper.CheckIntForNull(model.HomeLivingNumberOfGuessedItems)
                    + ", HealthAndSafetyScore = " + SqlHelper.CheckIntForNull(model.HealthAndSafetyRawScore) + ", HealthAndSafetySkippedItems = " + SqlHelper.CheckIntForNull(model.HealthAndSafetyNumberOfSkippedItems) + ", HealthAndSafetyGuessedItems = " + SqlHelper.CheckIntForNull(model.HealthAndSafetyNumberOfGuessedItems)
                    + ", LeisureScore = " + SqlHelper.CheckIntForNull(model.LeisureRawScore) + ", LeisureSkippedItems = " + SqlHelper.CheckIntForNull(model.LeisureNumberOfSkippedItems) + ", LeisureGuessedItems = " + SqlHelper.CheckIntForNull(model.LeisureNumberOfGuessedItems)
                    + ", SelfCareScore = " + SqlHelper.CheckIntForNull(model.SelfCareRawScore) + ", SelfCareSkippedItems = " + SqlHelper.CheckIntForNull(model.SelfCareNumberOfSkippedItems) + ", SelfCareGuessedItems = " + SqlHelper.CheckIntForNull(model.SelfCareNumberOfGuessedItems)
                    + ", SelfDirectionScore = " + SqlHelper.CheckIntForNull(model.SelfDirectionRawScore) + ", SelfDirectionSkippedItems = " + SqlHelper.CheckIntForNull(model.SelfDirectionNumberOfSkippedItems) + ", SelfDirectionGuessedItems = " + SqlHelper.CheckIntForNull(model.SelfDirectionNumberOfGuessedItems)
                    + ", SocialScore = " + SqlHelper.CheckIntForNull(model.SocialRawScore) + ", SocialSkippedItems = " + SqlHelper.CheckIntForNull(model.SocialNumberOfSkippedItems) + ", SocialGuessedItems = " + SqlHelper.CheckIntForNull(model.SocialNumberOfGuessedItems)
                    + ", MotorScore = " + SqlHelper.CheckIntForNull(model.MotorRawScore) + ", MotorSkippedItems = " + SqlHelper.CheckIntForNull(model.MotorNumberOfSkippedItems) + ", MotorGuessedItems = " + SqlHelper.CheckIntForNull(model.MotorNumberOfGuessedItems)
                    + ", DateUpdated = " + DateControlHelper.GetAnsiDateStringForSave(DateTime.Now, true)
                    + ", SignificanceLevel = " + SqlHelper.CheckDecimalForNull(model.SignificanceLevel) + ", ConfidenceInterval = " + SqlHelper.CheckDecimalForNull(model.ConfidenceInterval) + ", ComparisonGroup = " + SqlHelper.CheckStringForNull(model.ComparisonGroup)
                    + ", ReasonForReferral = " + SqlHelper.CheckStringForNull(model.ReasonForReferral) + ", AdditionalSummary = " + SqlHelper.CheckStringForNull(model.AdditionalSummary) + ", SummaryAssessmentDate = " + summaryAssessmentDateString
                    + ", FSIQ = " + SqlHelper.CheckIntForNull(model.FSIQ);
                // Without this WHERE clause the UPDATE would rewrite every row of the table, so
                // the two parts must always be sent together. An AdministrationFormID that matches
                // no row changes nothing and raises no error.
                string sqlPart2 = " WHERE AdministrationFormID = " + model.AdministrationFormID;


                // As in the other methods, the connection lives only for this one statement and is
                // closed by the using block even when execution throws.
                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        /// <summary>
        /// Stores the derived scores for one form: ten scaled scores and four composite scores,
        /// fourteen columns in all, keyed by model.AdministrationFormID. It touches only these
        /// columns and UpdateAdministrationForm never lists them, so the two updates can run in
        /// either order without overwriting each other. Each column name equals the model property
        /// it comes from, and every value passes through CheckIntForNull.
        /// </summary>
        public void UpdateAdministrationFormScaledScore(AdministrationFormScaledScoreModel model)
        {
            try
            {

                // Column names are wrapped in square brackets, which SQL Server reads as delimited
                // identifiers; the leading space after SET and the comma before each later column
                // must stay when columns are added or removed.
                string sqlPart1 = "UPDATE AdministrationForm SET "
                    + " [ComScaledScore] = " + SqlHelper.CheckIntForNull(model.ComScaledScore)
                    + ", [CUScaledScore] = " + SqlHelper.CheckIntForNull(model.CUScaledScore)
                    + ", [FAScaledScore] = " + SqlHelper.CheckIntForNull(model.FAScaledScore)
                    + ", [HLSLScaledScore] = " + SqlHelper.CheckIntForNull(model.HLSLScaledScore)
                    + ", [HSScaledScore] = " + SqlHelper.CheckIntForNull(model.HSScaledScore)
                    + ", [LSScaledScore] = " + SqlHelper.CheckIntForNull(model.LSScaledScore)
                    + ", [SCScaledScore] = " + SqlHelper.CheckIntForNull(model.SCScaledScore)
                    + ", [SDScaledScore] = " + SqlHelper.CheckIntForNull(model.SDScaledScore)
                    + ", [SocScaledScore] = " + SqlHelper.CheckIntForNull(model.SocScaledScore)
                    + ", [WKMOScaledScore] = " + SqlHelper.CheckIntForNull(model.WKMOScaledScore)
                    + ", [GACCompositeScore] = " + SqlHelper.CheckIntForNull(model.GACCompositeScore)
                    + ", [ConceptualCompositeScore] = " + SqlHelper.CheckIntForNull(model.ConceptualCompositeScore)
                    + ", [SocialCompositeScore] = " + SqlHelper.CheckIntForNull(model.SocialCompositeScore)
                    + ", [PracticalCompositeScore] = " + SqlHelper.CheckIntForNull(model.PracticalCompositeScore);


                // Same WHERE pattern as UpdateAdministrationForm; a form ID with no row leaves the
                // table unchanged, and the ignored ExecuteNonQuery count means no error is raised.
                string sqlPart2 = " WHERE AdministrationFormID = " + model.AdministrationFormID;


                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        /// <summary>
        /// Lists the forms of one administration, newest DateCreated first, joined to Form so
        /// FormName is available. The status argument is pasted directly after "(Status =" with no
        /// quoting and no closing parenthesis added, so the caller must supply the rest of the
        /// condition as SQL text; for example "'InProgress')" produces AND (Status ='InProgress')
        /// ORDER BY DateCreated DESC. The default AdministrationID of 0 filters on the value 0
        /// rather than turning the filter off.
        /// </summary>
        public ObservableCollection<AdministrationFormModel> GetAdministrationForms(string status, int AdministrationID = 0)
        {
            // The collection is created before the try, so an administration with no forms yields
            // an empty collection rather than null.
            ObservableCollection<AdministrationFormModel> administrationForms = new ObservableCollection<AdministrationFormModel>();

            try
            {
                // SELECT * over the join returns a FormID column from both tables; reading by name
                // returns the first one, and the join condition makes the two equal.
                string sqlPart1 = "SELECT * FROM AdministrationForm AF INNER JOIN Form F ON (F.FormID = AF.FormID) ";
                string sqlPart2 = " WHERE AdministrationID = " + AdministrationID.ToString() + " AND (Status =" + status;
                string sqlPart3 = " ORDER BY DateCreated DESC";

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2 + sqlPart3, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        // The reader moves forward only: each Read advances one row and returns
                        // false after the last, which ends the loop.
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            // A new model per row keeps collection entries independent. Only the
                            // IDs, FormName, Title and the two dates are filled, so list items
                            // carry none of the scores or rater fields that GetAdministrationForm
                            // loads.
                            AdministrationFormModel model = new AdministrationFormModel();                            
                           
                            if (rdr["AdministrationFormID"] != DBNull.Value)
                            {
                                model.AdministrationFormID = Convert.ToInt32(rdr["AdministrationFormID"]);
                            }
                            if (rdr["AdministrationID"] != DBNull.Value)
                            {
                                model.AdministrationID = Convert.ToInt32(rdr["AdministrationID"]);
                            }
                            if (rdr["FormID"] != DBNull.Value)
                            {
                                model.FormID = rdr["FormID"].ToString();
                            }
                            if (rdr["FormName"] != DBNull.Value)
                            {
                                model.FormName = rdr["FormName"].ToString();
                            }
                            if (rdr["Title"] != DBNull.Value)
                            {
                                model.Title = rdr["Title"].ToString();
                            }

                            // DateCreatedString is derived from the parsed date only when the
                            // column is not NULL; a NULL date leaves both properties at the
                            // model's defaults.
                            if (rdr["DateCreated"] != DBNull.Value)
                            {
                                model.DateCreated = Convert.ToDateTime(rdr["DateCreated"]);
                                model.DateCreatedString = DateControlHelper.getDateDisplayFormat(model.DateCreated);
                            }

                            // AssessmentDate follows the same rule, and its display string comes
                            // from the same getDateDisplayFormat helper, so both list columns
                            // share one format.
                            if (rdr["AssessmentDate"] != DBNull.Value)
                            {
                                model.AssessmentDate = Convert.ToDateTime(rdr["AssessmentDate"]);
                                model.AssessmentDateString = DateControlHelper.getDateDisplayFormat(model.AssessmentDate);
                            }                            
                           
                            // Add raises CollectionChanged, but the collection is still local and
                            // has no subscribers until it is returned.
                            administrationForms.Add(model);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

            // Rows read before a failure stay in the collection, so on a path where
            // LogAndThrowException returns, the caller receives a partial list.
            return administrationForms;
        }

        /// <summary>
        /// Runs the same query as GetAdministrationForms without the status condition, so it
        /// returns forms of every status for the administration, still newest first. Unlike that
        /// method it fills Status but sets neither AssessmentDate nor either display string, so
        /// bindings to DateCreatedString or AssessmentDateString need the other method.
        /// </summary>
        public ObservableCollection<AdministrationFormModel> GetAdministrationFormsWithoutStatus( int AdministrationID = 0)
        {
            ObservableCollection<AdministrationFormModel> administrationForms = new ObservableCollection<AdministrationFormModel>();

            try
            {
                string sqlPart1 = "SELECT * FROM AdministrationForm AF INNER JOIN Form F ON (F.FormID = AF.FormID) ";
                // The trailing space keeps the ID value apart from sqlPart3; no parenthesis is
                // involved here, so no caller text is needed to complete the clause.
                string sqlPart2 = " WHERE AdministrationID = " + AdministrationID.ToString() + " ";
                string sqlPart3 = " ORDER BY DateCreated DESC";

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2 + sqlPart3, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            AdministrationFormModel model = new AdministrationFormModel();

                            if (rdr["AdministrationFormID"] != DBNull.Value)
                            {
                                model.AdministrationFormID = Convert.ToInt32(rdr["AdministrationFormID"]);
                            }
                            if (rdr["AdministrationID"] != DBNull.Value)
                            {
                                model.AdministrationID = Convert.ToInt32(rdr["AdministrationID"]);
                            }
                            if (rdr["FormID"] != DBNull.Value)
                            {
                                model.FormID = rdr["FormID"].ToString();
                            }
                            if (rdr["FormName"] != DBNull.Value)
                            {
                                model.FormName = rdr["FormName"].ToString();
                            }
                            if (rdr["Title"] != DBNull.Value)
                            {
                                model.Title = rdr["Title"].ToString();
                            }

                            if (rdr["DateCreated"] != DBNull.Value)
                            {
                                // Only the raw DateCreated is set here, with no DateCreatedString
                                // derived from it.
                                model.DateCreated = Convert.ToDateTime(rdr["DateCreated"]);
                            }

                            // Status is copied as stored text, so callers can group or filter the
                            // returned forms by status in memory.
                            if (rdr["Status"] != DBNull.Value)
                            {
                                model.Status = Convert.ToString(rdr["Status"]);                                
                            }

                            administrationForms.Add(model);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

            return administrationForms;
        }


        /// <summary>
        /// Loads all editable fields of one form plus FormName and Status. The model is created
        /// before the query, so an ID with no row returns a model left at its defaults rather than
        /// null, and its AdministrationFormID stays at its default. If several rows came back, the
        /// loop would fill the same model again and the last row would win.
        /// </summary>
        public AdministrationFormModel GetAdministrationForm(int administrationFormID)
        {
            AdministrationFormModel model = new AdministrationFormModel();

            try
            {
                // The join brings in FormName from Form; both tables again supply FormID, and
                // reading by name returns the first, which the join condition makes equal to the
                // second.
                string sqlPart1 = "SELECT * FROM AdministrationForm a INNER JOIN Form F ON (a.FormID = f.FormID)";
                string sqlPart2 = " WHERE AdministrationFormID = " + administrationFormID.ToString();

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        // Reading starts only after Open; the loop below fills fields of the
                        // single model created at the top of the method.
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            if (rdr["AdministrationFormID"] != DBNull.Value)
                            {
                                model.AdministrationFormID = Convert.ToInt32(rdr["AdministrationFormID"]);
                            }
                            if (rdr["AdministrationID"] != DBNull.Value)
                            {
                                model.AdministrationID = Convert.ToInt32(rdr["AdministrationID"]);
                            }
                            if (rdr["FormID"] != DBNull.Value)
                            {
                                model.FormID = rdr["FormID"].ToString();
                            }
                            // This lookup spells the column "Formname" while the list queries use
                            // "FormName". SqlDataReader's name lookup tries a case-sensitive match
                            // first and then a case-insensitive one, so both find the same column.
                            if (rdr["Formname"] != DBNull.Value)
                            {
                                model.FormName = rdr["Formname"].ToString();
                            }
                            if (rdr["Title"] != DBNull.Value)
                            {
                                model.Title = rdr["Title"].ToString();
                            }
                            if (rdr["Status"] != DBNull.Value)
                            {
                                model.Status = rdr["Status"].ToString();
                            }
                            if (rdr["AssessmentDate"] != DBNull.Value)
                            {
                                model.AssessmentDate = Convert.ToDateTime(rdr["AssessmentDate"]);
                            }
                            if (rdr["EducationInYears"] != DBNull.Value)
                            {
                                model.EducationInYears = Convert.ToInt32(rdr["EducationInYears"]);
                            }
                            if (rdr["Occupation"] != DBNull.Value)
                            {
                                model.Occupation = rdr["Occupation"].ToString();
                            }
                            if (rdr["EmploymentStatus"] != DBNull.Value)
                            {
                                model.EmploymentStatus = rdr["EmploymentStatus"].ToString();
                            }
                            if (rdr["EmploymentStatusDescription"] != DBNull.Value)
                            {
                                model.EmploymentStatusDescription = rdr["EmploymentStatusDescription"].ToString();
                            }
                            // The DisablingCondition column maps to AnyDisablingConditions.
                            // Convert.ToBoolean returns a stored bit value unchanged and turns a
                            // number into false for 0 and true for anything else.
                            if (rdr["DisablingCondition"] != DBNull.Value)
                            {
                                model.AnyDisablingConditions = Convert.ToBoolean(rdr["DisablingCondition"]);
                            }
                            if (rdr["DisablingConditionDescription"] != DBNull.Value)
                            {
                                model.AnyDisablingConditionsDescription = rdr["DisablingConditionDescription"].ToString();
                            }
                            if (rdr["Grade"] != DBNull.Value)
                            {
                                model.Grade = rdr["Grade"].ToString();
                            }
                            if (rdr["School"] != DBNull.Value)
                            {
                                model.School = rdr["School"].ToString();
                            }
                            if (rdr["City"] != DBNull.Value)
                            {
                                model.City = rdr["City"].ToString();
                            }
                            if (rdr["State"] != DBNull.Value)
                            {
                                model.State = rdr["State"].ToString();
                            }
                            if (rdr["RaterFirstName"] != DBNull.Value)
                            {
                                model.RaterFirstName = rdr["RaterFirstName"].ToString();
                            }
                            if (rdr["RaterLastName"] != DBNull.Value)
                            {
                                model.RaterLastName = rdr["RaterLastName"].ToString();
                            }
                            if (rdr["RaterOccupation"] != DBNull.Value)
                            {
                                model.RaterOccupation = rdr["RaterOccupation"].ToString();
                            }
                            if (rdr["RaterAge"] != DBNull.Value)
                            {
                                model.RaterAge = Convert.ToInt32(rdr["RaterAge"]);
                            }
                            // NumberOfSiblingsAtHome is read back as text, matching the
                            // CheckStringForNull used for it in the insert and update.
                            if (rdr["NumberOfSiblingsAtHome"] != DBNull.Value)
                            {
                                model.NumberOfSiblingsAtHome = rdr["NumberOfSiblingsAtHome"].ToString();
                            }
                            if (rdr["NumberOfYearsAsTeacher"] != DBNull.Value)
                            {
                                model.NumberOfYearsAsTeacher = Convert.ToInt32(rdr["NumberOfYearsAsTeacher"]);
                            }
                            if (rdr["TeacherDurationToTheChild"] != DBNull.Value)
                            {
                                model.TeacherDurationToTheChild = rdr["TeacherDurationToTheChild"].ToString();
                            }
                            if (rdr["SubjectTeach"] != DBNull.Value)
                            {
                                model.SubjectTeach = rdr["SubjectTeach"].ToString();
                            }
                            // The Rater prefix in the column names is dropped on the model:
                            // RaterRelationshipToClient fills RelationshipToClient, and the
                            // description column below follows the same rule.
                            if (rdr["RaterRelationshipToClient"] != DBNull.Value)
                            {
                                model.RelationshipToClient = rdr["RaterRelationshipToClient"].ToString();
                            }
                            if (rdr["RaterRelationshipToClientDescription"] != DBNull.Value)
                            {
                                model.RelationshipToClientDescription = rdr["RaterRelationshipToClientDescription"].ToString();
                            }
                            // The ten domain trios below follow one pattern, the reverse of the
                            // save mapping: XScore fills XRawScore, XSkippedItems fills
                            // XNumberOfSkippedItems and XGuessedItems fills XNumberOfGuessedItems,
                            // each through Convert.ToInt32 and each skipped when NULL.
                            if (rdr["CommunicationScore"] != DBNull.Value)
                            {
                                model.CommunicationRawScore = Convert.ToInt32(rdr["CommunicationScore"]);
                            }
                            if (rdr["CommunicationSkippedItems"] != DBNull.Value)
                            {
                                model.CommunicationNumberOfSkippedItems = Convert.ToInt32(rdr["CommunicationSkippedItems"]);
                            }
                            if (rdr["CommunicationGuessedItems"] != DBNull.Value)
                            {
                                model.CommunicationNumberOfGuessedItems = Convert.ToInt32(rdr["CommunicationGuessedItems"]);
                            }
                            if (rdr["CommunityUseScore"] != DBNull.Value)
                            {
                                model.CommunityUseRawScore = Convert.ToInt32(rdr["CommunityUseScore"]);
                            }
                            if (rdr["CommunityUseSkippedItems"] != DBNull.Value)
                            {
                                model.CommunityUseNumberOfSkippedItems = Convert.ToInt32(rdr["CommunityUseSkippedItems"]);
                            }
                            if (rdr["CommunityUseGuessedItems"] != DBNull.Value)
                            {
                                model.CommunityUseNumberOfGuessedItems = Convert.ToInt32(rdr["CommunityUseGuessedItems"]);
                            }
                            if (rdr["FunctionalAcademicsScore"] != DBNull.Value)
                            {
                                model.FunctionalAcademicsRawScore = Convert.ToInt32(rdr["FunctionalAcademicsScore"]);
                            }
                            if (rdr["FunctionalAcademicsSkippedItems"] != DBNull.Value)
                            {
                                model.FunctionalAcademicsNumberOfSkippedItems = Convert.ToInt32(rdr["FunctionalAcademicsSkippedItems"]);
                            }
                            if (rdr["FunctionalAcademicsGuessedItems"] != DBNull.Value)
                            {
                                model.FunctionalAcademicsNumberOfGuessedItems = Convert.ToInt32(rdr["FunctionalAcademicsGuessedItems"]);
                            }
                            if (rdr["HomeLivingScore"] != DBNull.Value)
                            {
                                model.HomeLivingRawScore = Convert.ToInt32(rdr["HomeLivingScore"]);
                            }
                            if (rdr["HomeLivingSkippedItems"] != DBNull.Value)
                            {
                                model.HomeLivingNumberOfSkippedItems = Convert.ToInt32(rdr["HomeLivingSkippedItems"]);
                            }
                            if (rdr["HomeLivingGuessedItems"] != DBNull.Value)
                            {
                                model.HomeLivingNumberOfGuessedItems = Convert.ToInt32(rdr["HomeLivingGuessedItems"]);
                            }
                            if (rdr["HealthAndSafetyScore"] != DBNull.Value)
                            {
                                model.HealthAndSafetyRawScore = Convert.ToInt32(rdr["HealthAndSafetyScore"]);
                            }
                            if (rdr["HealthAndSafetySkippedItems"] != DBNull.Value)
                            {
                                model.HealthAndSafetyNumberOfSkippedItems = Convert.ToInt32(rdr["HealthAndSafetySkippedItems"]);
                            }
                            if (rdr["HealthAndSafetyGuessedItems"] != DBNull.Value)
                            {
                                model.HealthAndSafetyNumberOfGuessedItems = Convert.ToInt32(rdr["HealthAndSafetyGuessedItems"]);
                            }
                            if (rdr["LeisureScore"] != DBNull.Value)
                            {
                                model.LeisureRawScore = Convert.ToInt32(rdr["LeisureScore"]);
                            }
                            if (rdr["LeisureSkippedItems"] != DBNull.Value)
                            {
                                model.LeisureNumberOfSkippedItems = Convert.ToInt32(rdr["LeisureSkippedItems"]);
                            }
                            if (rdr["LeisureGuessedItems"] != DBNull.Value)
                            {
                                model.LeisureNumberOfGuessedItems = Convert.ToInt32(rdr["LeisureGuessedItems"]);
                            }
                            if (rdr["SelfCareScore"] != DBNull.Value)
                            {
                                model.SelfCareRawScore = Convert.ToInt32(rdr["SelfCareScore"]);
                            }
                            if (rdr["SelfCareSkippedItems"] != DBNull.Value)
                            {
                                model.SelfCareNumberOfSkippedItems = Convert.ToInt32(rdr["SelfCareSkippedItems"]);
                            }
                            if (rdr["SelfCareGuessedItems"] != DBNull.Value)
                            {
                                model.SelfCareNumberOfGuessedItems = Convert.ToInt32(rdr["SelfCareGuessedItems"]);
                            }
                            if (rdr["SelfDirectionScore"] != DBNull.Value)
                            {
                                model.SelfDirectionRawScore = Convert.ToInt32(rdr["SelfDirectionScore"]);
                            }
                            if (rdr["SelfDirectionSkippedItems"] != DBNull.Value)
                            {
                                model.SelfDirectionNumberOfSkippedItems = Convert.ToInt32(rdr["SelfDirectionSkippedItems"]);
                            }
                            if (rdr["SelfDirectionGuessedItems"] != DBNull.Value)
                            {
                                model.SelfDirectionNumberOfGuessedItems = Convert.ToInt32(rdr["SelfDirectionGuessedItems"]);
                            }
                            if (rdr["SocialScore"] != DBNull.Value)
                            {
                                model.SocialRawScore = Convert.ToInt32(rdr["SocialScore"]);
                            }
                            if (rdr["SocialSkippedItems"] != DBNull.Value)
                            {
                                model.SocialNumberOfSkippedItems = Convert.ToInt32(rdr["SocialSkippedItems"]);
                            }
                            if (rdr["SocialGuessedItems"] != DBNull.Value)
                            {
                                model.SocialNumberOfGuessedItems = Convert.ToInt32(rdr["SocialGuessedItems"]);
                            }
                            if (rdr["MotorScore"] != DBNull.Value)
                            {
                                model.MotorRawScore = Convert.ToInt32(rdr["MotorScore"]);
                            }
                            if (rdr["MotorSkippedItems"] != DBNull.Value)
                            {
                                model.MotorNumberOfSkippedItems = Convert.ToInt32(rdr["MotorSkippedItems"]);
                            }
                            if (rdr["MotorGuessedItems"] != DBNull.Value)
                            {
                                model.MotorNumberOfGuessedItems = Convert.ToInt32(rdr["MotorGuessedItems"]);
                            }
                            // SignificanceLevel is converted straight to decimal, so any
                            // fractional digits stored in the column come back as they are.
                            if (rdr["SignificanceLevel"] != DBNull.Value)
                            {
                                model.SignificanceLevel = Convert.ToDecimal(rdr["SignificanceLevel"]);
                            }
                            if (rdr["ConfidenceInterval"] != DBNull.Value)
                            {
                                // ConfidenceInterval passes through Convert.ToInt32 before
                                // becoming decimal, so any fraction is lost. Convert.ToInt32
                                // rounds to the nearest whole number with ties going to the even
                                // one: a stored 94.5 comes back as 94, 95.5 as 96, and 90 as 90m.
                                model.ConfidenceInterval = Convert.ToDecimal(Convert.ToInt32(rdr["ConfidenceInterval"]));
                            }
                            if (rdr["ComparisonGroup"] != DBNull.Value)
                            {
                                model.ComparisonGroup = Convert.ToString(rdr["ComparisonGroup"]);
                            }
                            if (rdr["ReasonForReferral"] != DBNull.Value)
                            {
                                model.ReasonForReferral = Convert.ToString(rdr["ReasonForReferral"]);
                            }
                            if (rdr["AdditionalSummary"] != DBNull.Value)
                            {
                                model.AdditionalSummary = Convert.ToString(rdr["AdditionalSummary"]);
                            }
                            // SummaryAssessmentDate is read as a plain DateTime; unlike the list
                            // queries, no display string is derived for it or for AssessmentDate
                            // here.
                            if (rdr["SummaryAssessmentDate"] != DBNull.Value)
                            {
                                model.SummaryAssessmentDate = Convert.ToDateTime(rdr["SummaryAssessmentDate"]);
                            }
                            // FSIQ is the last mapped column; the scaled and composite scores
                            // written by UpdateAdministrationFormScaledScore are not read into
                            // this model.
                            if (rdr["FSIQ"] != DBNull.Value)
                            {
                                model.FSIQ = Convert.ToInt32(rdr["FSIQ"]);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

            // The same model object is returned whether zero, one or several rows were read, so
            // callers always get a non-null result on a normal return.
            return model;
        }

        /// <summary>
        /// Sets the Status column of one AdministrationForm row. The status value goes through
        /// CheckStringForNull and the ID through CheckIntForNull, whereas GetAdministrationForms
        /// pastes its status argument into the SQL unchanged.
        /// </summary>
        public void UpdateAdministrationFormStatus(int administrationformId, string status)
        {
            try
            {
                string sqlPart1 = "update AdministrationForm set Status = " + SqlHelper.CheckStringForNull(status) + "  where AdministrationFormID = " + SqlHelper.CheckIntForNull(administrationformId);

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        // ExecuteReader sends the UPDATE to the server and runs it when called,
                        // just as ExecuteNonQuery does in the other update methods.
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            cmd.CommandType = CommandType.Text;
                            sqlConn.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        /// <summary>
        /// Same pattern on the Administration table, keyed by AdministrationID. A form's status and
        /// its parent administration's status are separate columns changed by separate calls, and
        /// nothing here keeps them in step.
        /// </summary>
        public void UpdateAdministrationStatus(int administrationId, string status)
        {
            try
            {
                string sqlPart1 = "update Administration set Status = " + SqlHelper.CheckStringForNull(status) + " where AdministrationID = " + SqlHelper.CheckIntForNull(administrationId);

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            cmd.CommandType = CommandType.Text;
                            sqlConn.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        /// <summary>
        /// Returns details of the client behind one form: AdministrationForm joins Administration
        /// on AdministrationID and then Client on ClientID. The argument, whatever its parameter
        /// name, is compared with AF.AdministrationFormID. With no matching row, an empty
        /// ClientModel is returned and no age is computed.
        /// </summary>
        public ClientModel GetClientFromAdministrationForm(int AdministrationID = 0)
        {
            // The model is created before the try, so the method returns a non-null ClientModel
            // even when the query finds nothing.
            ClientModel model = new ClientModel();
            try
            {
                string sqlPart1 = "SELECT C.AlternateClientID, C.DateOfBirth, C.FirstName, C.MiddleInitial, C.LastName, C.Gender, C.Ethnicity, C.Language FROM AdministrationForm AF INNER JOIN Administration A ON (AF.AdministrationID = A.AdministrationID) " +
                    " INNER JOIN Client C ON (A.ClientID = C.ClientID) ";
                string sqlPart2 = "WHERE AF.AdministrationFormID =  " + AdministrationID.ToString() + " ";

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1 + sqlPart2, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            // AlternateClientID is the only field given an explicit fallback: a
                            // NULL becomes an empty string, while the other text fields keep the
                            // model's defaults when NULL.
                            if (rdr["AlternateClientID"] != DBNull.Value)
                            {
                                model.AlternateClientID = rdr["AlternateClientID"].ToString();
                            }
                            else
                            {
                                model.AlternateClientID = "";
                            }
                            if (rdr["FirstName"] != DBNull.Value)
                            {
                                model.FirstName = rdr["FirstName"].ToString();
                            }
                            if (rdr["MiddleInitial"] != DBNull.Value)
                            {
                                model.MiddleInitial = rdr["MiddleInitial"].ToString();
                            }
                            if (rdr["LastName"] != DBNull.Value)
                            {
                                model.LastName = rdr["LastName"].ToString();
                            }
                            // ClientName joins the first and last name with one space. C#
                            // concatenation treats null as empty, so a FirstName of "A" with no
                            // last name gives "A " with a trailing space.
                            model.ClientName = model.FirstName + " " + model.LastName;
                            if (rdr["Gender"] != DBNull.Value)
                            {
                                model.Gender = rdr["Gender"].ToString();
                            }
                            if (rdr["Ethnicity"] != DBNull.Value)
                            {
                                model.Ethnicity = rdr["Ethnicity"].ToString();
                            }
                            if (rdr["Language"] != DBNull.Value)
                            {
                                model.Language = rdr["Language"].ToString();
                            }
                            if (rdr["DateOfBirth"] != DBNull.Value)
                            {
                                model.DateOfBirth = Convert.ToDateTime(rdr["DateOfBirth"]);
                            }
                            int ageInYears;
                            int ageInMonths;
                            int ageRemainingDays;

                            // CalculateClientAge takes today's local date, with no time part, and
                            // the date of birth, and returns years, months and remaining days
                            // through out parameters; the remaining days are discarded.
                            // DateOfBirth.Value needs a value, so if the column was NULL and the
                            // property holds none, .Value throws InvalidOperationException and
                            // control goes to the catch.
                            AgeCalculationHelper.CalculateClientAge(DateTime.Today, model.DateOfBirth.Value, out ageInYears, out ageInMonths, out ageRemainingDays);
                            model.AgeInYears = ageInYears;
                            model.AgeInMonths = ageInMonths;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
            return model;
        }
        
        /// <summary>
        /// Returns the largest AdministrationFormID in the table, or 0 when the table is empty,
        /// because the variable starts at 0 and the loop body then never runs. TOP 1 with ORDER BY
        /// DESC returns at most one row, so the loop runs at most once. The value reflects the
        /// table at the moment of the query.
        /// </summary>
        public int getLastAdministrationForm()
        {
           
            int AdministrationFormID = 0;
            try
            {
                string sqlPart1 = "SELECT TOP 1 AdministrationFormID FROM AdministrationForm ORDER BY AdministrationFormID DESC";

                using (SqlConnection sqlConn = new SqlConnection(SqlHelper.GetConnectionString()))
                {
                    using (SqlCommand cmd = new SqlCommand(sqlPart1, sqlConn))
                    {
                        cmd.CommandType = CommandType.Text;
                        sqlConn.Open();
                        SqlDataReader rdr = cmd.ExecuteReader();

                        while (rdr.Read())
                        {
                            if (rdr["AdministrationFormID"] != DBNull.Value)
                            {
                                AdministrationFormID = Convert.ToInt32(rdr["AdministrationFormID"]);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

            // A form ID of 0 therefore means either an empty table or a row whose ID column was
            // NULL, which this method does not tell apart.
            return AdministrationFormID;
        }

        #endregion
    }
}

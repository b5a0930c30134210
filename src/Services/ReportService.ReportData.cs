/*
 * Builds the complete score report for one administration form and writes the scaled and composite
 * scores back to storage. GetReportData reads one joined row of form, administration and client
 * columns. It turns each null or over-skipped skill area into an unscorable flag. It then looks up
 * scaled scores, domain sums, composite standard scores, confidence intervals and critical values
 * through the class's lookup helpers. Those results feed domain comparisons, highest/lowest
 * scatter checks and strengths-and-weaknesses checks, which are stored as HTML checkbox attribute
 * strings. The steps run in a fixed order because each stage reads fields that earlier stages
 * fill: raw scores, then scaled scores, then sums, then means, then differences.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Dravitec.Helpers;
using Dravitec.Models;

namespace Dravitec.Services
{
	public partial class ReportService
	{
        /// <summary>
        /// Returns a fully populated ReportModel for administrationFormID. Data moves one way:
        /// database columns, then raw-score flags, then scaled scores from getScaledScores, then
        /// composites from getCompositeScore, then significance and base-rate flags. A scaled and
        /// composite score record is saved through AdministrationFormService partway through,
        /// before the scatter and strengths/weaknesses sections are computed. If the query returns
        /// no row, every area stays marked scorable and the model keeps its default values.
        /// </summary>
        public ReportModel GetReportData(int administrationFormID)
        {
            // ReportData is the single result object; every later stage reads and writes its
            // fields rather than keeping its own state.
            ReportModel ReportData = new ReportModel();
            // All ten skill areas start out scorable. The reader loop below only ever sets a flag
            // to false, never back to true, so an area stays scorable only if no check fails for
            // it.
            ReportData.CommunicationScorable = true;
            ReportData.CommunityUseScorable = true;
            ReportData.FunctionalAcademicsScorable = true;
            ReportData.HomeLivingScorable = true;
            ReportData.HealthAndSafetyScorable = true;
            ReportData.LeisureScorable = true;
            ReportData.SelfCareScorable = true;
            ReportData.SelfDirectionScorable = true;
            ReportData.SocialScorable = true;
            ReportData.MotorScorable = true;

            // The outer try covers all scoring after the database read, so a failure in any lookup
            // helper or conversion is also handed to ExceptionHelper.LogAndThrowException.
            try
            {
                // The inner try covers only the database read, so read failures are handed to the
                // exception helper before any scoring starts.
                try
                {
                    // The query joins the form to its administration and to that administration's
                    // client, so one row carries the client's demographics, the rater details and
                    // every area's score columns. The join conditions make the shared ClientID and
                    // AdministrationID columns equal, so reading them by name gives the same value
                    // whichever table's copy the reader returns.
                    var query = "SELECT * FROM AdministrationForm AF "
                              + "INNER JOIN Administration A ON (AF.AdministrationID = A.AdministrationID)  "
                              + "INNER JOIN Client C ON (C.ClientID = A.ClientID) ";
                    // The form ID is appended as the decimal text of the int parameter. Because
                    // AdministrationFormID is the filter, at most the rows for that one form come
                    // back.
                    var whereClause = " WHERE AF.AdministrationFormID = " + administrationFormID.ToString();

                    // The connection string comes from SqlHelper. The using block closes the
                    // connection when the block ends, whether it ends normally or by exception.
                    using (SqlConnection ReportConnection = new SqlConnection(SqlHelper.GetConnectionString()))
                    {

                        using (SqlCommand ReportCommand = new SqlCommand(query + whereClause, ReportConnection))
                        {
                            ReportCommand.CommandType = CommandType.Text;
                            ReportConnection.Open();
                            // The reader is read forward only; every column lookup below is by
                            // name, so the order of columns in SELECT * does not matter.
                            SqlDataReader dataReader = ReportCommand.ExecuteReader();
                            // If several rows come back, each later row overwrites the plain
                            // fields. The scorable flags, however, accumulate: an area marked
                            // unscorable by any row stays unscorable. If no row comes back, the
                            // loop body never runs.
                            while (dataReader.Read())
                            {
                                // Each simple column is copied only when it is not DBNull. A null
                                // column therefore leaves the model property at its default value
                                // instead of throwing in Convert.
                                if (dataReader["ClientID"] != System.DBNull.Value) ReportData.ClientID = System.Convert.ToInt32(dataReader["ClientID"]);
                                if (dataReader["AlternateClientID"] != System.DBNull.Value) ReportData.AlternateClientID = dataReader["AlternateClientID"].ToString();
                                if (dataReader["FirstName"] != System.DBNull.Value) ReportData.FirstName = dataReader["FirstName"].ToString();
                                if (dataReader["MiddleInitial"] != System.DBNull.Value) ReportData.MiddleInitial = dataReader["MiddleInitial"].ToString();
                                if (dataReader["LastName"] != System.DBNull.Value) ReportData.LastName = dataReader["LastName"].ToString();
                                if (dataReader["Gender"] != System.DBNull.Value) ReportData.Gender = dataReader["Gender"].ToString();
                                if (dataReader["DateOfBirth"] != System.DBNull.Value) ReportData.DateOfBirth = Convert.ToDateTime(dataReader["DateOfBirth"]);
                                if (dataReader["Email"] != System.DBNull.Value) ReportData.Email = Convert.ToString(dataReader["Email"]);
                                if (dataReader["IsActive"] != System.DBNull.Value) ReportData.IsActive = Convert.ToBoolean(dataReader["IsActive"]);
                                if (dataReader["CreatedDate"] != System.DBNull.Value) ReportData.CreatedDate = Convert.ToDateTime(dataReader["CreatedDate"]);
                                if (dataReader["LastUpdatedDate"] != System.DBNull.Value) ReportData.LastUpdatedDate = Convert.ToDateTime(dataReader["LastUpdatedDate"]);
                                // The form and administration identifiers are read here.
                                // AdministrationFormID is used again after the read to fetch the
                                // client's ethnicity and to key the saved score record.
                                if (dataReader["AdministrationFormID"] != System.DBNull.Value) ReportData.AdministrationFormID = Convert.ToInt32(dataReader["AdministrationFormID"]);
                                if (dataReader["AdministrationID"] != System.DBNull.Value) ReportData.AdministrationID = Convert.ToInt32(dataReader["AdministrationID"]);
                                // FormID drives almost every branch later in the method: which
                                // areas are summed, which divisors are used for means, and which
                                // display names are chosen.
                                if (dataReader["FormID"] != System.DBNull.Value) ReportData.FormID = dataReader["FormID"].ToString();
                                if (dataReader["Title"] != System.DBNull.Value) ReportData.Title = dataReader["Title"].ToString();
                                if (dataReader["AssessmentDate"] != System.DBNull.Value) ReportData.AssessmentDate = Convert.ToDateTime(dataReader["AssessmentDate"]);
                                if (dataReader["EducationInYears"] != System.DBNull.Value) ReportData.EducationInYears = Convert.ToInt32(dataReader["EducationInYears"]);
                                if (dataReader["Occupation"] != System.DBNull.Value) ReportData.Occupation = dataReader["Occupation"].ToString();
                                if (dataReader["EmploymentStatus"] != System.DBNull.Value) ReportData.EmploymentStatus = dataReader["EmploymentStatus"].ToString();
                                if (dataReader["EmploymentStatusDescription"] != System.DBNull.Value) ReportData.EmploymentStatusDescription = dataReader["EmploymentStatusDescription"].ToString();
                                // The DisablingCondition column fills AnyDisablingConditions, and
                                // its description column fills AnyDisablingConditionsDescription.
                                // The column names and property names differ here, so both must be
                                // kept in step when either side is renamed.
                                if (dataReader["DisablingCondition"] != System.DBNull.Value) ReportData.AnyDisablingConditions = Convert.ToBoolean(dataReader["DisablingCondition"]);
                                if (dataReader["DisablingConditionDescription"] != System.DBNull.Value) ReportData.AnyDisablingConditionsDescription = dataReader["DisablingConditionDescription"].ToString();
                                if (dataReader["Grade"] != System.DBNull.Value) ReportData.Grade = dataReader["Grade"].ToString();
                                if (dataReader["School"] != System.DBNull.Value) ReportData.School = dataReader["School"].ToString();
                                if (dataReader["City"] != System.DBNull.Value) ReportData.City = dataReader["City"].ToString();
                                if (dataReader["State"] != System.DBNull.Value) ReportData.State = dataReader["State"].ToString();
                                if (dataReader["RaterFirstName"] != System.DBNull.Value) ReportData.RaterFirstName = dataReader["RaterFirstName"].ToString();
                                if (dataReader["RaterLastName"] != System.DBNull.Value) ReportData.RaterLastName = dataReader["RaterLastName"].ToString();
                                if (dataReader["RaterOccupation"] != System.DBNull.Value) ReportData.RaterOccupation = dataReader["RaterOccupation"].ToString();
                                if (dataReader["RaterAge"] != System.DBNull.Value) ReportData.RaterAge = Convert.ToInt32(dataReader["RaterAge"]);
                                if (dataReader["NumberOfSiblingsAtHome"] != System.DBNull.Value) ReportData.NumberOfSiblingsAtHome = dataReader["NumberOfSiblingsAtHome"].ToString();
                                if (dataReader["NumberOfYearsAsTeacher"] != System.DBNull.Value) ReportData.NumberOfYearsAsTeacher = Convert.ToInt32(dataReader["NumberOfYearsAsTeacher"]);
                                if (dataReader["TeacherDurationToTheChild"] != System.DBNull.Value) ReportData.TeacherDurationToTheChild = dataReader["TeacherDurationToTheChild"].ToString();
                                if (dataReader["SubjectTeach"] != System.DBNull.Value) ReportData.SubjectTeach = dataReader["SubjectTeach"].ToString();
                                // The rater relationship columns carry a Rater prefix, but they
                                // fill RelationshipToClient and RelationshipToClientDescription on
                                // the model.
                                if (dataReader["RaterRelationshipToClient"] != System.DBNull.Value) ReportData.RelationshipToClient = dataReader["RaterRelationshipToClient"].ToString();
                                if (dataReader["RaterRelationshipToClientDescription"] != System.DBNull.Value) ReportData.RelationshipToClientDescription = dataReader["RaterRelationshipToClientDescription"].ToString();

                                // The areas follow one pattern: score, then skipped items, then
                                // guessed items. A null score makes the area unscorable, while a
                                // present score is stored as its raw score and leaves the flag as
                                // it was.
                                if (dataReader["CommunicationScore"] != System.DBNull.Value)
                                {
                                    ReportData.CommunicationRawScore = System.Convert.ToInt32(dataReader["CommunicationScore"]);
                                }
                                else
                                {
                                    ReportData.CommunicationScorable = false;
                                }

                                // A null skipped count is stored as -1 rather than left empty.
                                // Later checks of the form "skipped < 3" treat -1 as acceptable,
                                // so an area with a raw score and no skipped count still counts as
                                // usable.
                                if (dataReader["CommunicationSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.CommunicationNumberOfSkippedItems = System.Convert.ToInt32(dataReader["CommunicationSkippedItems"]);
                                    // An area with three or more skipped items is marked
                                    // unscorable even when a raw score was entered. For example, 2
                                    // skipped items leaves the flag true, while 3 skipped items
                                    // clears it.
                                    if (ReportData.CommunicationNumberOfSkippedItems >= 3 && ReportData.CommunicationNumberOfSkippedItems != null)
                                    {
                                        ReportData.CommunicationScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.CommunicationNumberOfSkippedItems = -1;
                                }

                                // A null guessed count is also stored as -1. Guessed counts do not
                                // affect the scorable flag anywhere in this method.
                                if (dataReader["CommunicationGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.CommunicationNumberOfGuessedItems = System.Convert.ToInt32(dataReader["CommunicationGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.CommunicationNumberOfGuessedItems = -1;
                                }

                                // Community Use repeats the Communication pattern exactly: a null
                                // score or three or more skipped items clears
                                // CommunityUseScorable, and a null count is stored as -1.
                                if (dataReader["CommunityUseScore"] != System.DBNull.Value)
                                {
                                    ReportData.CommunityUseRawScore = System.Convert.ToInt32(dataReader["CommunityUseScore"]);
                                }
                                else
                                {
                                    ReportData.CommunityUseScorable = false;
                                }

                                if (dataReader["CommunityUseSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.CommunityUseNumberOfSkippedItems = System.Convert.ToInt32(dataReader["CommunityUseSkippedItems"]);
                                    if (ReportData.CommunityUseNumberOfSkippedItems >= 3 && ReportData.CommunityUseNumberOfSkippedItems != null)
                                    {
                                        ReportData.CommunityUseScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.CommunityUseNumberOfSkippedItems = -1;
                                }


                                if (dataReader["CommunityUseGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.CommunityUseNumberOfGuessedItems = System.Convert.ToInt32(dataReader["CommunityUseGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.CommunityUseNumberOfGuessedItems = -1;
                                }

                                // Functional Academics follows the same pattern. Its skipped
                                // count, like every area's except Motor, is not passed on to
                                // scaled-score lookup.
                                if (dataReader["FunctionalAcademicsScore"] != System.DBNull.Value)
                                {
                                    ReportData.FunctionalAcademicsRawScore = System.Convert.ToInt32(dataReader["FunctionalAcademicsScore"]);
                                }
                                else
                                {
                                    ReportData.FunctionalAcademicsScorable = false;
                                }

                                if (dataReader["FunctionalAcademicsSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.FunctionalAcademicsNumberOfSkippedItems = System.Convert.ToInt32(dataReader["FunctionalAcademicsSkippedItems"]);
                                    if (ReportData.FunctionalAcademicsNumberOfSkippedItems >= 3 && ReportData.FunctionalAcademicsNumberOfSkippedItems != null)
                                    {
                                        ReportData.FunctionalAcademicsScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.FunctionalAcademicsNumberOfSkippedItems = -1;
                                }


                                if (dataReader["FunctionalAcademicsGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.FunctionalAcademicsNumberOfGuessedItems = System.Convert.ToInt32(dataReader["FunctionalAcademicsGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.FunctionalAcademicsNumberOfGuessedItems = -1;
                                }

                                // Home Living follows the same pattern. Its scaled score is looked
                                // up later under the "HLSL" area code.
                                if (dataReader["HomeLivingScore"] != System.DBNull.Value)
                                {
                                    ReportData.HomeLivingRawScore = System.Convert.ToInt32(dataReader["HomeLivingScore"]);
                                }
                                else
                                {
                                    ReportData.HomeLivingScorable = false;
                                }

                                if (dataReader["HomeLivingSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.HomeLivingNumberOfSkippedItems = System.Convert.ToInt32(dataReader["HomeLivingSkippedItems"]);
                                    if (ReportData.HomeLivingNumberOfSkippedItems >= 3 && ReportData.HomeLivingNumberOfSkippedItems != null)
                                    {
                                        ReportData.HomeLivingScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.HomeLivingNumberOfSkippedItems = -1;
                                }

                                if (dataReader["HomeLivingGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.HomeLivingNumberOfGuessedItems = System.Convert.ToInt32(dataReader["HomeLivingGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.HomeLivingNumberOfGuessedItems = -1;
                                }

                                // Health and Safety follows the same null-score and skipped-item
                                // rules as the areas above.
                                if (dataReader["HealthAndSafetyScore"] != System.DBNull.Value)
                                {
                                    ReportData.HealthAndSafetyRawScore = System.Convert.ToInt32(dataReader["HealthAndSafetyScore"]);
                                }
                                else
                                {
                                    ReportData.HealthAndSafetyScorable = false;
                                }

                                if (dataReader["HealthAndSafetySkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.HealthAndSafetyNumberOfSkippedItems = System.Convert.ToInt32(dataReader["HealthAndSafetySkippedItems"]);
                                    if (ReportData.HealthAndSafetyNumberOfSkippedItems >= 3 && ReportData.HealthAndSafetyNumberOfSkippedItems != null)
                                    {
                                        ReportData.HealthAndSafetyScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.HealthAndSafetyNumberOfSkippedItems = -1;
                                }

                                if (dataReader["HealthAndSafetyGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.HealthAndSafetyNumberOfGuessedItems = System.Convert.ToInt32(dataReader["HealthAndSafetyGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.HealthAndSafetyNumberOfGuessedItems = -1;
                                }

                                // Leisure follows the same rules. Its raw score and skipped count
                                // are also checked directly when the social domain's lowest area
                                // is chosen.
                                if (dataReader["LeisureScore"] != System.DBNull.Value)
                                {
                                    ReportData.LeisureRawScore = System.Convert.ToInt32(dataReader["LeisureScore"]);
                                }
                                else
                                {
                                    ReportData.LeisureScorable = false;
                                }

                                if (dataReader["LeisureSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.LeisureNumberOfSkippedItems = System.Convert.ToInt32(dataReader["LeisureSkippedItems"]);
                                    if (ReportData.LeisureNumberOfSkippedItems >= 3 && ReportData.LeisureNumberOfSkippedItems != null)
                                    {
                                        ReportData.LeisureScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.LeisureNumberOfSkippedItems = -1;
                                }

                                if (dataReader["LeisureGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.LeisureNumberOfGuessedItems = System.Convert.ToInt32(dataReader["LeisureGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.LeisureNumberOfGuessedItems = -1;
                                }

                                // Self-Care follows the same null-score and skipped-item rules as
                                // the other areas.
                                if (dataReader["SelfCareScore"] != System.DBNull.Value)
                                {
                                    ReportData.SelfCareRawScore = System.Convert.ToInt32(dataReader["SelfCareScore"]);
                                }
                                else
                                {
                                    ReportData.SelfCareScorable = false;
                                }

                                if (dataReader["SelfCareSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SelfCareNumberOfSkippedItems = System.Convert.ToInt32(dataReader["SelfCareSkippedItems"]);
                                    if (ReportData.SelfCareNumberOfSkippedItems >= 3 && ReportData.SelfCareNumberOfSkippedItems != null)
                                    {
                                        ReportData.SelfCareScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.SelfCareNumberOfSkippedItems = -1;
                                }

                                if (dataReader["SelfCareGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SelfCareNumberOfGuessedItems = System.Convert.ToInt32(dataReader["SelfCareGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.SelfCareNumberOfGuessedItems = -1;
                                }

                                // Self-Direction follows the same null-score and skipped-item
                                // rules as the other areas.
                                if (dataReader["SelfDirectionScore"] != System.DBNull.Value)
                                {
                                    ReportData.SelfDirectionRawScore = System.Convert.ToInt32(dataReader["SelfDirectionScore"]);
                                }
                                else
                                {
                                    ReportData.SelfDirectionScorable = false;
                                }

                                if (dataReader["SelfDirectionSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SelfDirectionNumberOfSkippedItems = System.Convert.ToInt32(dataReader["SelfDirectionSkippedItems"]);
                                    if (ReportData.SelfDirectionNumberOfSkippedItems >= 3 && ReportData.SelfDirectionNumberOfSkippedItems != null)
                                    {
                                        ReportData.SelfDirectionScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.SelfDirectionNumberOfSkippedItems = -1;
                                }

                                if (dataReader["SelfDirectionGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SelfDirectionNumberOfGuessedItems = System.Convert.ToInt32(dataReader["SelfDirectionGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.SelfDirectionNumberOfGuessedItems = -1;
                                }

                                // Social follows the same null-score and skipped-item rules as the
                                // other areas.
                                if (dataReader["SocialScore"] != System.DBNull.Value)
                                {
                                    ReportData.SocialRawScore = System.Convert.ToInt32(dataReader["SocialScore"]);
                                }
                                else
                                {
                                    ReportData.SocialScorable = false;
                                }

                                if (dataReader["SocialSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SocialNumberOfSkippedItems = System.Convert.ToInt32(dataReader["SocialSkippedItems"]);
                                    if (ReportData.SocialNumberOfSkippedItems >= 3 && ReportData.SocialNumberOfSkippedItems != null)
                                    {
                                        ReportData.SocialScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.SocialNumberOfSkippedItems = -1;
                                }

                                if (dataReader["SocialGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.SocialNumberOfGuessedItems = System.Convert.ToInt32(dataReader["SocialGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.SocialNumberOfGuessedItems = -1;
                                }

                                // Motor follows the same rules. Its scorability later decides the
                                // adult composite labels and the divisors used for the adult
                                // means.
                                if (dataReader["MotorScore"] != System.DBNull.Value)
                                {
                                    ReportData.MotorRawScore = System.Convert.ToInt32(dataReader["MotorScore"]);
                                }
                                else
                                {
                                    ReportData.MotorScorable = false;
                                }

                                // MotorNumberOfSkippedItems, including the -1 stored for a null
                                // count, is later passed both to getScaledScores and to
                                // getComparisonType. Motor is the only area whose skipped count
                                // leaves this block.
                                if (dataReader["MotorSkippedItems"] != System.DBNull.Value)
                                {
                                    ReportData.MotorNumberOfSkippedItems = System.Convert.ToInt32(dataReader["MotorSkippedItems"]);
                                    if (ReportData.MotorNumberOfSkippedItems >= 3 && ReportData.MotorNumberOfSkippedItems != null)
                                    {
                                        ReportData.MotorScorable = false;
                                    }
                                }
                                else
                                {
                                    ReportData.MotorNumberOfSkippedItems = -1;
                                }

                                if (dataReader["MotorGuessedItems"] != System.DBNull.Value)
                                {
                                    ReportData.MotorNumberOfGuessedItems = System.Convert.ToInt32(dataReader["MotorGuessedItems"]);
                                }
                                else
                                {
                                    ReportData.MotorNumberOfGuessedItems = -1;
                                }

                                // SignificanceLevel, ConfidenceInterval and ComparisonGroup are
                                // report options stored on the form. ConfidenceInterval chooses
                                // between the 90 and 95 interval columns, and ComparisonGroup
                                // chooses which mean the strengths and weaknesses are measured
                                // against.
                                if (dataReader["SignificanceLevel"] != System.DBNull.Value) ReportData.SignificanceLevel = Convert.ToInt32(dataReader["SignificanceLevel"]);
                                if (dataReader["ConfidenceInterval"] != System.DBNull.Value) ReportData.ConfidenceInterval = Convert.ToInt32(dataReader["ConfidenceInterval"]);
                                if (dataReader["ComparisonGroup"] != System.DBNull.Value) ReportData.ComparisonGroup = Convert.ToString(dataReader["ComparisonGroup"]);
                            }

                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any failure while connecting, querying or converting a column is handed to
                    // the exception helper. The scoring below runs only if that call returns.
                    ExceptionHelper.LogAndThrowException(exception);
                }

                // noRawScore is called only after the reader loop, so it sees every raw score and
                // skipped count that the database supplied.
                ReportData.IsAllUnscorable = noRawScore(ReportData);

                // The symbol and the HTML explanation text go to the report view. The text
                // restates the two unscorable rules enforced above: no raw score, or three or more
                // skipped items.
                ReportData.MissingScoreSymbol = "*";

                ReportData.MissingScoreText = "<span class=\"missingScoreSymbol\">*</span>Adaptive skill areas cannot be scored if no raw score was entered or 3 or more items have been skipped.";

                // This one service instance is used twice: once to fetch the client here, and
                // again to save the scaled and composite scores after the composites are computed.
                var service = new AdministrationFormService();
                // The client's ethnicity is fetched by a separate call keyed on the form ID that
                // came from the row. If no row was read, this uses the model's default ID.
                var client = service.GetClientFromAdministrationForm(ReportData.AdministrationFormID);
                ReportData.Ethnicity = client.Ethnicity;

                // DateOfBirth is converted to a plain DateTime so that it can be passed, together
                // with AssessmentDate, to the age calculation.
                var dateOfBirth = Convert.ToDateTime(ReportData.DateOfBirth);
                var clientAgeYears = 0;
                var clientAdjustedAgeMonths = 0;
                var clientAdjustedAgeDays = 0;

                // The age helper returns whole years plus adjusted months and days. Years alone
                // choose the branches for the infant caregiver form; years and months together
                // choose the norm age groups.
                AgeCalculationHelper.CalculateClientAge(ReportData.AssessmentDate, dateOfBirth, out clientAgeYears, out clientAdjustedAgeMonths, out clientAdjustedAgeDays);

                // The four ableToScore results are used only when the score record is saved: a
                // composite is written there only when its check passed. The report's composite
                // fields are filled either way.
                var canScoreGAC = false;
                canScoreGAC = ableToScoreGAC(ReportData, clientAgeYears);

                var canScoreConceptual = false;
                canScoreConceptual = ableToScoreConceptual(ReportData, clientAgeYears);

                // ableToScoreSocial takes no age, unlike the GAC, conceptual and practical checks,
                // which also receive clientAgeYears.
                var canScoreSocial = false;
                canScoreSocial = ableToScoreSocial(ReportData);

                var canScorePractical = false;
                canScorePractical = ableToScorePractical(ReportData, clientAgeYears);

                // DOYAge holds an age-group key and is reassigned three times: for scaled scores,
                // for composite norms, and for strengths and weaknesses. Each assignment must
                // happen before the lookups that use it.
                var DOYAge = "";

                var FormName = "";

                // FormID is mapped to the form-name text that every lookup helper takes. An
                // unlisted FormID leaves FormName empty, and that empty name is then passed to the
                // lookups.
                switch (ReportData.FormID)
                {
                    case "PPC05":
                        {
                            FormName = "Parent/Primary Caregiver";
                            break;
                        }

                    case "TDP25":
                        {
                            FormName = "Teacher/Daycare Provider";
                            break;
                        }

                    case "P521":
                        {
                            FormName = "Parent";
                            break;
                        }

                    case "T521":
                        {
                            FormName = "Teacher";
                            break;
                        }

                    case "AdultS":
                        {
                            FormName = "Adult-Self";
                            break;
                        }

                    case "AdultO":
                        {
                            FormName = "Adult-Other";
                            break;
                        }
                }

                // getScaledScores is called for all ten areas whatever their scorable flags, so
                // unscorable areas still get whatever value the lookup returns for their raw
                // score.
                DOYAge = getScaledScoreAgeGroup(FormName, clientAgeYears, clientAdjustedAgeMonths);
                // Each area passes its area code and raw score; -1 is passed in the last slot for
                // every area except Motor.
                ReportData.CommunicationGACScaledScore = getScaledScores(FormName, DOYAge, "Com", ReportData.CommunicationRawScore, -1);
                // The GAC scaled score is copied into the domain-specific field so that the domain
                // sums and the GAC sum use the same scaled value for each area.
                ReportData.CommunicationConceptualScaledScore = ReportData.CommunicationGACScaledScore;
                ReportData.CommunityUseGACScaledScore = getScaledScores(FormName, DOYAge, "CU", ReportData.CommunityUseRawScore, -1);
                ReportData.CommunityUseScaledScore = ReportData.CommunityUseGACScaledScore;
                ReportData.FunctionalAcademicsGACScaledScore = getScaledScores(FormName, DOYAge, "FA", ReportData.FunctionalAcademicsRawScore, -1);
                ReportData.FunctionalAcademicsConceptualScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                ReportData.HomeLivingGACScaledScore = getScaledScores(FormName, DOYAge, "HLSL", ReportData.HomeLivingRawScore, -1);
                ReportData.HomeLivingScaledScore = ReportData.HomeLivingGACScaledScore;
                ReportData.HealthAndSafetyGACScaledScore = getScaledScores(FormName, DOYAge, "HS", ReportData.HealthAndSafetyRawScore, -1);
                ReportData.HealthAndSafetyScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                ReportData.LeisureGACScaledScore = getScaledScores(FormName, DOYAge, "LS", ReportData.LeisureRawScore, -1);
                ReportData.LeisureSocialScaledScore = ReportData.LeisureGACScaledScore;
                ReportData.SelfCareGACScaledScore = getScaledScores(FormName, DOYAge, "SC", ReportData.SelfCareRawScore, -1);
                ReportData.SelfCareScaledScore = ReportData.SelfCareGACScaledScore;
                ReportData.SelfDirectionGACScaledScore = getScaledScores(FormName, DOYAge, "SD", ReportData.SelfDirectionRawScore, -1);
                ReportData.SelfDirectionConceptualScaledScore = ReportData.SelfDirectionGACScaledScore;
                ReportData.SocialGACScaledScore = getScaledScores(FormName, DOYAge, "Soc", ReportData.SocialRawScore, -1);
                ReportData.SocialScaledScore = ReportData.SocialGACScaledScore;
                // Motor is the only area whose skipped-item count is passed to the scaled-score
                // lookup, so a change to Motor's skipped handling also changes its scaled score.
                ReportData.MotorGACScaledScore = getScaledScores(FormName, DOYAge, "WkMo", ReportData.MotorRawScore, ReportData.MotorNumberOfSkippedItems);
                ReportData.MotorScaledScore = ReportData.MotorGACScaledScore;

                // The GAC sum covers all ten areas for the adult forms and for the caregiver form
                // at age one or older. The remaining branches drop areas that those forms or ages
                // do not use.
                if ((ReportData.FormID == "AdultS") || (ReportData.FormID == "AdultO") || ((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)))
                {
                    ReportData.GACScaledScoreSum = (ReportData.CommunicationGACScaledScore + ReportData.CommunityUseGACScaledScore + ReportData.FunctionalAcademicsGACScaledScore + ReportData.HomeLivingGACScaledScore + ReportData.LeisureGACScaledScore + ReportData.SocialGACScaledScore + ReportData.HealthAndSafetyGACScaledScore + ReportData.SelfCareGACScaledScore + ReportData.SelfDirectionGACScaledScore + ReportData.MotorGACScaledScore);
                }
                else if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    // For the caregiver form under one year, seven areas are summed: Community
                    // Use, Functional Academics and Home Living are left out.
                    ReportData.GACScaledScoreSum = ReportData.CommunicationGACScaledScore + ReportData.LeisureGACScaledScore + ReportData.SocialGACScaledScore + ReportData.HealthAndSafetyGACScaledScore + ReportData.SelfCareGACScaledScore + ReportData.SelfDirectionGACScaledScore + ReportData.MotorGACScaledScore;
                }
                else if (ReportData.FormID == "TDP25")
                {
                    // For TDP25, nine areas are summed: every area except Community Use.
                    ReportData.GACScaledScoreSum = ReportData.CommunicationGACScaledScore + ReportData.FunctionalAcademicsGACScaledScore + ReportData.HomeLivingGACScaledScore + ReportData.LeisureGACScaledScore + ReportData.SocialGACScaledScore + ReportData.HealthAndSafetyGACScaledScore + ReportData.SelfCareGACScaledScore + ReportData.SelfDirectionGACScaledScore + ReportData.MotorGACScaledScore;
                }
                else if ((ReportData.FormID == "T521") || (ReportData.FormID == "P521"))
                {
                    // For T521 and P521, nine areas are summed: every area except Motor. A FormID
                    // that matches none of these branches leaves GACScaledScoreSum unassigned.
                    ReportData.GACScaledScoreSum = (ReportData.CommunicationGACScaledScore + ReportData.CommunityUseGACScaledScore + ReportData.FunctionalAcademicsGACScaledScore + ReportData.HomeLivingGACScaledScore + ReportData.LeisureGACScaledScore + ReportData.SocialGACScaledScore + ReportData.HealthAndSafetyGACScaledScore + ReportData.SelfCareGACScaledScore + ReportData.SelfDirectionGACScaledScore);
                }

                // The conceptual sum uses Communication and Self-Direction for the caregiver form
                // under one year, and adds Functional Academics in every other case.
                if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    ReportData.ConceptualScaledScoreSum = (ReportData.CommunicationConceptualScaledScore + ReportData.SelfDirectionConceptualScaledScore);
                }
                else
                {
                    ReportData.ConceptualScaledScoreSum = (ReportData.CommunicationConceptualScaledScore + ReportData.FunctionalAcademicsConceptualScaledScore + ReportData.SelfDirectionConceptualScaledScore);
                }

                // The social sum is always Leisure plus Social, for every form and age.
                ReportData.SocialScaledScoreSum = (ReportData.LeisureSocialScaledScore + ReportData.SocialScaledScore);

                // The practical sum has four areas for T521, P521 and the caregiver form at age
                // one or older: Community Use, Home Living, Health and Safety, and Self-Care.
                if ((ReportData.FormID == "T521") || (ReportData.FormID == "P521") || ((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)))
                {
                    ReportData.PracticalScaledScoreSum = (ReportData.CommunityUseScaledScore + ReportData.HomeLivingScaledScore + ReportData.HealthAndSafetyScaledScore + ReportData.SelfCareScaledScore);
                }
                else if (ReportData.FormID == "TDP25")
                {
                    // TDP25 drops Community Use, leaving three practical areas.
                    ReportData.PracticalScaledScoreSum = (ReportData.HomeLivingScaledScore + ReportData.HealthAndSafetyScaledScore + ReportData.SelfCareScaledScore);
                }
                else if ((ReportData.FormID == "AdultS") || (ReportData.FormID == "AdultO"))
                {
                    // The adult forms add Motor to the four practical areas, giving five.
                    ReportData.PracticalScaledScoreSum = (ReportData.CommunityUseScaledScore + ReportData.HomeLivingScaledScore + ReportData.HealthAndSafetyScaledScore + ReportData.SelfCareScaledScore + ReportData.MotorScaledScore);
                }
                else if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    // The caregiver form under one year uses only Health and Safety and Self-Care
                    // for the practical sum.
                    ReportData.PracticalScaledScoreSum = (ReportData.HealthAndSafetyScaledScore + ReportData.SelfCareScaledScore);
                }


                // The composite lookups use a norms age group that is computed separately from the
                // scaled-score age group.
                DOYAge = getNormsAgeGroup(FormName, clientAgeYears, clientAdjustedAgeMonths);
                // PType and Practical are composite table names passed to getCompositeScore. Only
                // the adult forms change them.
                var PType = "General Adaptive Composite (GAC)";
                var Practical = "Practical";

                // For the adult forms, the composite table depends on whether Motor is scorable.
                // For example, an adult form whose Motor score had 3 skipped items looks up the
                // "without Work" tables.
                if ((ReportData.FormID == "AdultS") || (ReportData.FormID == "AdultO"))
                {
                    if (ReportData.MotorScorable)
                    {
                        PType = "General Adaptive Composite (GAC) with Work";
                        Practical = "Practical with Work";
                    }
                    else
                    {
                        PType = "General Adaptive Composite (GAC) without Work";
                        Practical = "Practical without Work";
                    }

                }

                // Each composite lookup takes a domain's scaled-score sum and returns the standard
                // score, percentile rank and both confidence intervals used below.
                var Test1 = getCompositeScore(FormName, DOYAge, PType, ReportData.GACScaledScoreSum);
                var Test2 = getCompositeScore(FormName, DOYAge, "Conceptual", ReportData.ConceptualScaledScoreSum);
                var Test3 = getCompositeScore(FormName, DOYAge, "Social", ReportData.SocialScaledScoreSum);
                var Test4 = getCompositeScore(FormName, DOYAge, Practical, ReportData.PracticalScaledScoreSum);

                // Standard scores are converted to int; percentile ranks are copied as they come.
                ReportData.GACStandardScore = Convert.ToInt32(Test1.StandardScore);
                ReportData.GACPercentileRank = Test1.PercentileRank;

                ReportData.ConceptualStandardScore = Convert.ToInt32(Test2.StandardScore);
                ReportData.ConceptualPercentileRank = Test2.PercentileRank;

                ReportData.SocialStandardScore = Convert.ToInt32(Test3.StandardScore);
                ReportData.SocialPercentileRank = Test3.PercentileRank;

                ReportData.PracticalStandardScore = Convert.ToInt32(Test4.StandardScore);
                ReportData.PracticalPercentileRank = Test4.PercentileRank;

                // A ConfidenceInterval option of exactly 90 selects the 90 interval for all four
                // composites. Any other value, including an unset default, selects the 95
                // interval.
                if (ReportData.ConfidenceInterval == 90)
                {
                    ReportData.GACConfidenceInterval = Test1.ConfidenceInterval90;
                    ReportData.ConceptualConfidenceInterval = Test2.ConfidenceInterval90;
                    ReportData.SocialConfidenceInterval = Test3.ConfidenceInterval90;
                    ReportData.PracticalConfidenceInterval = Test4.ConfidenceInterval90;
                }
                else
                {
                    ReportData.GACConfidenceInterval = Test1.ConfidenceInterval95;
                    ReportData.ConceptualConfidenceInterval = Test2.ConfidenceInterval95;
                    ReportData.SocialConfidenceInterval = Test3.ConfidenceInterval95;
                    ReportData.PracticalConfidenceInterval = Test4.ConfidenceInterval95;
                }

                // The record saved here holds only the form ID, the scaled scores of scorable
                // areas and the composites whose ableToScore check passed. Every other property
                // keeps its default value.
                var updAdminFormScoreModel = new AdministrationFormScaledScoreModel();
                updAdminFormScoreModel.AdministrationFormID = ReportData.AdministrationFormID;

                // A scaled score is copied only when its area is scorable. For example,
                // Communication with 3 skipped items keeps ComScaledScore at its default in the
                // saved record.
                if (ReportData.CommunicationScorable == true)
                {
                    updAdminFormScoreModel.ComScaledScore = ReportData.CommunicationGACScaledScore;
                }
                if (ReportData.CommunityUseScorable == true)
                {
                    updAdminFormScoreModel.CUScaledScore = ReportData.CommunityUseGACScaledScore;
                }
                if (ReportData.FunctionalAcademicsScorable == true)
                {
                    updAdminFormScoreModel.FAScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                }
                if (ReportData.HomeLivingScorable == true)
                {
                    updAdminFormScoreModel.HLSLScaledScore = ReportData.HomeLivingGACScaledScore;
                }
                if (ReportData.HealthAndSafetyScorable == true)
                {
                    updAdminFormScoreModel.HSScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                }
                if (ReportData.LeisureScorable == true)
                {
                    updAdminFormScoreModel.LSScaledScore = ReportData.LeisureGACScaledScore;
                }
                if (ReportData.SelfCareScorable == true)
                {
                    updAdminFormScoreModel.SCScaledScore = ReportData.SelfCareGACScaledScore;
                }
                if (ReportData.SelfDirectionScorable == true)
                {
                    updAdminFormScoreModel.SDScaledScore = ReportData.SelfDirectionGACScaledScore;
                }
                if (ReportData.SocialScorable == true)
                {
                    updAdminFormScoreModel.SocScaledScore = ReportData.SocialGACScaledScore;
                }
                if (ReportData.MotorScorable == true)
                {
                    updAdminFormScoreModel.WKMOScaledScore = ReportData.MotorGACScaledScore;
                }
                // A composite is saved only when its ableToScore check passed, even though the
                // report fields above are filled in every case.
                if (canScoreGAC == true)
                {
                    updAdminFormScoreModel.GACCompositeScore = ReportData.GACStandardScore;
                }
                if (canScoreConceptual == true)
                {
                    updAdminFormScoreModel.ConceptualCompositeScore = ReportData.ConceptualStandardScore;
                }
                if (canScoreSocial == true)
                {
                    updAdminFormScoreModel.SocialCompositeScore = ReportData.SocialStandardScore;
                }
                if (canScorePractical == true)
                {
                    updAdminFormScoreModel.PracticalCompositeScore = ReportData.PracticalStandardScore;
                }
                // The save happens before the bar, comparison and scatter fields are computed, so
                // it reflects only the scaled and composite scores.
                service.UpdateAdministrationFormScaledScore(updAdminFormScoreModel);

                // Bar width is computed as 98 units for each full 10 points above 40, plus 9.6
                // units per remaining point truncated to int. For example, a score of 100 gives 6
                // times 98, which is 588. A score of 105 gives 588 plus 48, which is 636, and a
                // score of 73 gives 294 plus 28, which is 322.
                ReportData.GACStandardScoreBar = ((ReportData.GACStandardScore - 40) / 10) * 98 + (int)(((ReportData.GACStandardScore - 40) % 10).Value * 9.6);
                ReportData.ConceptualStandardScoreBar = ((ReportData.ConceptualStandardScore - 40) / 10) * 98 + (int)(((ReportData.ConceptualStandardScore - 40) % 10).Value * 9.6);
                ReportData.SocialStandardScoreBar = ((ReportData.SocialStandardScore - 40) / 10) * 98 + (int)(((ReportData.SocialStandardScore - 40) % 10).Value * 9.6);
                ReportData.PracticalStandardScoreBar = ((ReportData.PracticalStandardScore - 40) / 10) * 98 + (int)(((ReportData.PracticalStandardScore - 40) % 10).Value * 9.6);


                // The differences are signed, first domain minus second. Significance uses their
                // absolute value, while base rates also use the sign to choose the threshold set.
                ReportData.ConceptualSocialStandardScoreDifference = (ReportData.ConceptualStandardScore - ReportData.SocialStandardScore);
                ReportData.ConceptualPracticalStandardScoreDifference = (ReportData.ConceptualStandardScore - ReportData.PracticalStandardScore);
                ReportData.SocialPracticalStandardScoreDifference = (ReportData.SocialStandardScore - ReportData.PracticalStandardScore);

                // The critical values for domain comparisons depend on the form name and on age in
                // years and adjusted months.
                var getMoreValues = getDomainComparisonCriticalValue(FormName, clientAgeYears, clientAdjustedAgeMonths);
                ReportData.ConceptualSocialDomainCriticalValue = getMoreValues.CO_SOCriticalValue;
                ReportData.ConceptualPracticalDomainCriticalValue = getMoreValues.CO_PRCriticalValue;
                ReportData.SocialPracticalDomainCriticalValue = getMoreValues.SO_PRCriticalValue;

                // These six locals record, for each domain pair, whether the difference met its
                // critical value and whether it reached a base-rate threshold. Only the combined
                // flags near the end of this section read them.
                var ConceptualSocialSignificance05LevelCheck = false;
                var ConceptualPracticalSignificance05LevelCheck = false;
                var SocialPracticalSignificance05LevelCheck = false;

                var ConceptualSocialBaseRateCheck = false;
                var ConceptualPracticalBaseRateCheck = false;
                var SocialPracticalBaseRateCheck = false;

                // A pair is significant when the absolute difference is at least the critical
                // value. For example, a difference of -12 against a critical value of 10.5 gives
                // 12 minus 10.5, which is 1.5. That is at least zero, so the pair is marked.
                if ((Math.Abs(Convert.ToDouble(ReportData.ConceptualSocialStandardScoreDifference)) - ReportData.ConceptualSocialDomainCriticalValue) >= 0)
                {
                    // The value is an HTML checked attribute for the view, with Y and N as
                    // plain-text equivalents; the not-significant branch clears both.
                    ReportData.ConceptualSocial05Level = "checked=\"checked\"";
                    ReportData.ConceptualSocial05LevelText = "Y";
                    ConceptualSocialSignificance05LevelCheck = true;
                }
                else
                {
                    ReportData.ConceptualSocial05LevelText = "N";
                    ReportData.ConceptualSocial05Level = "";
                }

                if ((Math.Abs(Convert.ToDouble(ReportData.ConceptualPracticalStandardScoreDifference)) - ReportData.ConceptualPracticalDomainCriticalValue) >= 0)
                {
                    ReportData.ConceptualPractical05Level = "checked=\"checked\"";
                    ReportData.ConceptualPractical05LevelText = "Y";
                    ConceptualPracticalSignificance05LevelCheck = true;
                }
                else
                {
                    ReportData.ConceptualPractical05LevelText = "N";
                    ReportData.ConceptualPractical05Level = "";
                }

                if ((Math.Abs(Convert.ToDouble(ReportData.SocialPracticalStandardScoreDifference)) - ReportData.SocialPracticalDomainCriticalValue) >= 0)
                {
                    ReportData.SocialPractical05Level = "checked=\"checked\"";
                    ReportData.SocialPractical05LevelText = "Y";
                    SocialPracticalSignificance05LevelCheck = true;
                }
                else
                {
                    ReportData.SocialPractical05LevelText = "N";
                    ReportData.SocialPractical05Level = "";
                }


                // The base-rate thresholds depend only on the form name. Each pair has separate
                // thresholds for each direction of difference.
                var BaseRates = getDomainComparisonBaseRate(FormName);

                // The direction of the difference chooses which thresholds apply. Equal scores
                // fall to the else branch, which uses the "gt" thresholds.
                if ((ReportData.ConceptualStandardScore) < (ReportData.SocialStandardScore))
                {
                    // The 5 threshold is checked first, so at most one of the two base-rate flags
                    // is set. For example, with thresholds of 20 and 12, a difference of 15 sets
                    // only BaseRate15, while 22 sets only BaseRate5.
                    if (Math.Abs(Convert.ToDouble(ReportData.ConceptualSocialStandardScoreDifference)) >= BaseRates.CONltSOBaseRate5)
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("checked=\"checked\"");
                        ReportData.ConceptualSocialBaseRate15 = "";
                        ConceptualSocialBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.ConceptualSocialStandardScoreDifference)) >= BaseRates.CONltSOBaseRate15)
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("");
                        ReportData.ConceptualSocialBaseRate15 = ("checked=\"checked\"");
                        ConceptualSocialBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("");
                        ReportData.ConceptualSocialBaseRate15 = ("");
                    }
                }
                else
                {
                    // Conceptual scores at or above Social use the CONgtSO thresholds, with the
                    // same 5-before-15 order.
                    if (Math.Abs(Convert.ToDouble(ReportData.ConceptualSocialStandardScoreDifference)) >= BaseRates.CONgtSOBaseRate5)
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("checked=\"checked\"");
                        ReportData.ConceptualSocialBaseRate15 = "";
                        ConceptualSocialBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.ConceptualSocialStandardScoreDifference)) >= BaseRates.CONgtSOBaseRate15)
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("");
                        ReportData.ConceptualSocialBaseRate15 = ("checked=\"checked\"");
                        ConceptualSocialBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.ConceptualSocialBaseRate5 = ("");
                        ReportData.ConceptualSocialBaseRate15 = ("");
                    }
                }

                // The conceptual/practical pair repeats the direction test with its own pair of
                // threshold sets.
                if ((ReportData.ConceptualStandardScore) < (ReportData.PracticalStandardScore))
                {
                    if (Math.Abs(Convert.ToDouble(ReportData.ConceptualPracticalStandardScoreDifference)) >= BaseRates.CONltPRBaseRate5)
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("checked=\"checked\"");
                        ReportData.ConceptualPracticalBaseRate15 = "";
                        ConceptualPracticalBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.ConceptualPracticalStandardScoreDifference)) >= BaseRates.CONltPRBaseRate15)
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("");
                        ReportData.ConceptualPracticalBaseRate15 = ("checked=\"checked\"");
                        ConceptualPracticalBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("");
                        ReportData.ConceptualPracticalBaseRate15 = ("");
                    }
                }
                else
                {
                    if (Math.Abs(Convert.ToDouble(ReportData.ConceptualPracticalStandardScoreDifference)) >= BaseRates.CONgtPRBaseRate5)
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("checked=\"checked\"");
                        ReportData.ConceptualPracticalBaseRate15 = "";
                        ConceptualPracticalBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.ConceptualPracticalStandardScoreDifference)) >= BaseRates.CONgtPRBaseRate15)
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("");
                        ReportData.ConceptualPracticalBaseRate15 = ("checked=\"checked\"");
                        ConceptualPracticalBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.ConceptualPracticalBaseRate5 = ("");
                        ReportData.ConceptualPracticalBaseRate15 = ("");
                    }
                }

                // The social/practical pair repeats the direction test with its own pair of
                // threshold sets.
                if ((ReportData.SocialStandardScore) < (ReportData.PracticalStandardScore))
                {
                    if (Math.Abs(Convert.ToDouble(ReportData.SocialPracticalStandardScoreDifference)) >= BaseRates.SOltPRBaseRate5)
                    {
                        ReportData.SocialPracticalBaseRate5 = ("checked=\"checked\"");
                        ReportData.SocialPracticalBaseRate15 = "";
                        SocialPracticalBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.SocialPracticalStandardScoreDifference)) >= BaseRates.SOltPRBaseRate15)
                    {
                        ReportData.SocialPracticalBaseRate5 = ("");
                        ReportData.SocialPracticalBaseRate15 = ("checked=\"checked\"");
                        SocialPracticalBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.SocialPracticalBaseRate5 = ("");
                        ReportData.SocialPracticalBaseRate15 = ("");
                    }
                }
                else
                {
                    if (Math.Abs(Convert.ToDouble(ReportData.SocialPracticalStandardScoreDifference)) >= BaseRates.SOgtPRBaseRate5)
                    {
                        ReportData.SocialPracticalBaseRate5 = ("checked=\"checked\"");
                        ReportData.SocialPracticalBaseRate15 = "";
                        SocialPracticalBaseRateCheck = true;
                    }
                    else if (Math.Abs(Convert.ToDouble(ReportData.SocialPracticalStandardScoreDifference)) >= BaseRates.SOgtPRBaseRate15)
                    {
                        ReportData.SocialPracticalBaseRate5 = ("");
                        ReportData.SocialPracticalBaseRate15 = ("checked=\"checked\"");
                        SocialPracticalBaseRateCheck = true;
                    }
                    else
                    {
                        ReportData.SocialPracticalBaseRate5 = ("");
                        ReportData.SocialPracticalBaseRate15 = ("");
                    }
                }

                // Both summary flags start false, so they end false whenever none of the branches
                // below sets them.
                ReportData.DomainSignificance05LevelChecked = false;
                ReportData.DomainBaseRateChecked = false;


                // && binds tighter than ||, so this branch is true if any one pair is both
                // significant and at a base-rate threshold. In that case both summary flags are
                // set.
                if ((ConceptualSocialSignificance05LevelCheck == true) && (ConceptualSocialBaseRateCheck != false) || (ConceptualPracticalSignificance05LevelCheck == true) && (ConceptualPracticalBaseRateCheck != false) || (SocialPracticalSignificance05LevelCheck == true) && (SocialPracticalBaseRateCheck != false))
                {
                    ReportData.DomainSignificance05LevelChecked = true;
                    ReportData.DomainBaseRateChecked = true;
                }
                else if ((ConceptualSocialSignificance05LevelCheck == true) && (ConceptualSocialBaseRateCheck == false) || (ConceptualPracticalSignificance05LevelCheck == true) && (ConceptualPracticalBaseRateCheck == false) || (SocialPracticalSignificance05LevelCheck == true) && (SocialPracticalBaseRateCheck == false))
                {
                    // This is reached only when no pair has both conditions. It is true if some
                    // pair is significant without a base-rate hit, which sets only the
                    // significance flag.
                    ReportData.DomainSignificance05LevelChecked = true;
                    ReportData.DomainBaseRateChecked = false;
                }
                else if (ConceptualSocialSignificance05LevelCheck == false || ConceptualPracticalSignificance05LevelCheck == false || SocialPracticalSignificance05LevelCheck == false)
                {
                    // Any remaining case has no significant pair, so both flags stay false.
                    ReportData.DomainSignificance05LevelChecked = false;
                    ReportData.DomainBaseRateChecked = false;
                }

                // The GAC highest area starts from Communication and moves only on a strictly
                // greater score, so a tie keeps the earlier area. For example, if Communication
                // and Leisure both have 12, the name stays Communication.
                ReportData.GACHighestSkillAreaName = "Communication";
                ReportData.GACHighestSkillScaledScore = ReportData.CommunicationGACScaledScore;

                // The GAC highest search compares raw scaled scores without checking the scorable
                // flags, unlike the domain-level searches further down.
                if (ReportData.CommunityUseGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Community Use";
                    ReportData.GACHighestSkillScaledScore = ReportData.CommunityUseGACScaledScore;
                }

                // The display name depends on the form: PPC05 and TDP25 use "Functional
                // Pre-Academics".
                if (ReportData.FunctionalAcademicsGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    if ((ReportData.FormID == "PPC05") || (ReportData.FormID == "TDP25"))
                    {
                        ReportData.GACHighestSkillAreaName = "Functional Pre-Academics";
                    }
                    else
                    {
                        ReportData.GACHighestSkillAreaName = "Functional Academics";
                    }

                    ReportData.GACHighestSkillScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                }

                // Home Living is renamed "School Living" for T521 and TDP25, but the scaled score
                // stored is the same.
                if (ReportData.HomeLivingGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Home Living";
                    ReportData.GACHighestSkillScaledScore = ReportData.HomeLivingGACScaledScore;

                    if ((ReportData.FormID == "T521") || (ReportData.FormID == "TDP25"))
                    {
                        ReportData.GACHighestSkillAreaName = "School Living";
                    }
                }

                if (ReportData.LeisureGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Leisure";
                    ReportData.GACHighestSkillScaledScore = ReportData.LeisureGACScaledScore;
                }

                if (ReportData.HealthAndSafetyGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Health and Safety";
                    ReportData.GACHighestSkillScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                }

                if (ReportData.SelfCareGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Self-Care";
                    ReportData.GACHighestSkillScaledScore = ReportData.SelfCareGACScaledScore;
                }

                if (ReportData.SelfDirectionGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Self-Direction";
                    ReportData.GACHighestSkillScaledScore = ReportData.SelfDirectionGACScaledScore;
                }

                if (ReportData.FunctionalAcademicsGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Functional Academics";
                    ReportData.GACHighestSkillScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                }

                if (ReportData.SocialGACScaledScore > ReportData.GACHighestSkillScaledScore)
                {
                    ReportData.GACHighestSkillAreaName = "Social";
                    ReportData.GACHighestSkillScaledScore = ReportData.SocialGACScaledScore;
                }

                // Motor is skipped for P521 and T521, matching their GAC sums, which leave Motor
                // out. For the adult forms the area is named "Work".
                if ((ReportData.FormID != "P521") && (ReportData.FormID != "T521"))
                {
                    if (ReportData.MotorGACScaledScore > ReportData.GACHighestSkillScaledScore)
                    {
                        ReportData.GACHighestSkillAreaName = "Motor";
                        ReportData.GACHighestSkillScaledScore = ReportData.MotorGACScaledScore;
                        if (ReportData.FormID == ("AdultO") || ReportData.FormID == "AdultS")
                        {
                            ReportData.GACHighestSkillAreaName = "Work";
                        }
                    }
                }

                // The conceptual domain counts as having at least two usable areas when two or
                // more of Communication, Functional Academics and Self-Direction each have a raw
                // score and fewer than three skipped items.
                ReportData.ConceptualAtLeast2 = false;
                var counter = 0;

                // A skipped count of -1 is less than 3, so an area whose skipped count was null
                // still counts. For example, raw scores for Communication and Self-Direction with
                // 0 and -1 skipped give a count of 2.
                if (ReportData.CommunicationRawScore != null)
                {
                    if (ReportData.CommunicationNumberOfSkippedItems < 3 && ReportData.CommunicationNumberOfSkippedItems != null)
                    {
                        counter++;
                    }

                }

                if (ReportData.FunctionalAcademicsRawScore != null)
                {
                    if (ReportData.FunctionalAcademicsNumberOfSkippedItems < 3 && ReportData.FunctionalAcademicsNumberOfSkippedItems != null)
                    {
                        counter++;
                    }

                }
                if (ReportData.SelfDirectionRawScore != null)
                {
                    if (ReportData.SelfDirectionNumberOfSkippedItems < 3 && ReportData.SelfDirectionNumberOfSkippedItems != null)
                    {
                        counter++;
                    }

                }
                // Two is the threshold: one usable conceptual area leaves ConceptualAtLeast2
                // false.
                if (counter >= 2)
                {
                    ReportData.ConceptualAtLeast2 = true;
                }

                // The same count is made for the practical side over five areas, including Motor
                // for every form.
                ReportData.PracticalAtLeast2 = false;
                var counter2 = 0;

                if (ReportData.CommunityUseRawScore != null)
                {
                    if (ReportData.CommunityUseNumberOfSkippedItems < 3 && ReportData.CommunityUseNumberOfSkippedItems != null)
                    {
                        counter2++;
                    }

                }
                if (ReportData.HomeLivingRawScore != null)
                {
                    if (ReportData.HomeLivingNumberOfSkippedItems < 3 && ReportData.HomeLivingNumberOfSkippedItems != null)
                    {
                        counter2++;
                    }

                }
                if (ReportData.HealthAndSafetyRawScore != null)
                {
                    if (ReportData.HealthAndSafetyNumberOfSkippedItems < 3 && ReportData.HealthAndSafetyNumberOfSkippedItems != null)
                    {
                        counter2++;
                    }

                }
                if (ReportData.SelfCareRawScore != null)
                {
                    if (ReportData.SelfCareNumberOfSkippedItems < 3 && ReportData.SelfCareNumberOfSkippedItems != null)
                    {
                        counter2++;
                    }

                }
                // Motor is counted here for all forms, even those whose practical sums leave it
                // out.
                if (ReportData.MotorRawScore != null)
                {
                    if (ReportData.MotorNumberOfSkippedItems < 3 && ReportData.MotorNumberOfSkippedItems != null)
                    {
                        counter2++;
                    }

                }
                // Two or more usable practical areas set PracticalAtLeast2.
                if (counter2 >= 2)
                {
                    ReportData.PracticalAtLeast2 = true;
                }

                // Domain-level searches start with an empty name and a score of 0, and they
                // consider only scorable areas. If no area in the domain is scorable, the name
                // stays empty and the score stays 0.
                ReportData.ConceptualHighestSkillAreaName = "";
                ReportData.ConceptualHighestSkillScaledScore = 0;
                // A strictly greater test is used, so ties keep the earlier area in the order
                // Communication, Functional Academics, Self-Direction.
                if ((ReportData.CommunicationGACScaledScore > ReportData.ConceptualHighestSkillScaledScore) && (ReportData.CommunicationScorable == true))
                {
                    ReportData.ConceptualHighestSkillAreaName = "Communication";
                    ReportData.ConceptualHighestSkillScaledScore = ReportData.CommunicationGACScaledScore;
                }

                // The Functional Academics display name again depends on the form, as in the GAC
                // search.
                if ((ReportData.FunctionalAcademicsGACScaledScore > ReportData.ConceptualHighestSkillScaledScore) && (ReportData.FunctionalAcademicsScorable == true))
                {
                    if ((ReportData.FormID == "PPC05") || ReportData.FormID == "TDP25")
                    {
                        ReportData.ConceptualHighestSkillAreaName = "Functional Pre-Academics";
                    }
                    else
                    {
                        ReportData.ConceptualHighestSkillAreaName = "Functional Academics";
                    }
                    ReportData.ConceptualHighestSkillScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                }

                if ((ReportData.SelfDirectionGACScaledScore > ReportData.ConceptualHighestSkillScaledScore) && (ReportData.SelfDirectionScorable == true))
                {
                    ReportData.ConceptualHighestSkillAreaName = "Self-Direction";
                    ReportData.ConceptualHighestSkillScaledScore = ReportData.SelfDirectionGACScaledScore;
                }

                // The social highest search covers Leisure, then Social, and again requires each
                // area to be scorable.
                ReportData.SocialHighestSkillAreaName = "";
                ReportData.SocialHighestScaledScore = 0;
                if ((ReportData.LeisureGACScaledScore > ReportData.SocialHighestScaledScore) && (ReportData.LeisureScorable == true))
                {
                    ReportData.SocialHighestSkillAreaName = "Leisure";
                    ReportData.SocialHighestScaledScore = ReportData.LeisureGACScaledScore;
                }

                if ((ReportData.SocialGACScaledScore > ReportData.SocialHighestScaledScore) && (ReportData.SocialScorable == true))
                {
                    ReportData.SocialHighestSkillAreaName = "Social";
                    ReportData.SocialHighestScaledScore = ReportData.SocialGACScaledScore;
                }

                // The practical highest search runs in the order Community Use, Home Living,
                // Health and Safety, Self-Care, then Work for the adult forms. Each step requires
                // the area to be scorable.
                ReportData.PracticalHighestSkillArea = "";
                ReportData.PracticalHighestScaledScore = 0;
                if ((ReportData.CommunityUseGACScaledScore > ReportData.PracticalHighestScaledScore) && (ReportData.CommunityUseScorable == true))
                {
                    ReportData.PracticalHighestSkillArea = "Community Use";
                    ReportData.PracticalHighestScaledScore = ReportData.CommunityUseGACScaledScore;
                }

                if ((ReportData.HomeLivingGACScaledScore > ReportData.PracticalHighestScaledScore) && (ReportData.HomeLivingScorable == true))
                {
                    ReportData.PracticalHighestSkillArea = "Home Living";
                    ReportData.PracticalHighestScaledScore = ReportData.HomeLivingGACScaledScore;
                    if ((ReportData.FormID == "T521") || (ReportData.FormID == "TDP25"))
                    {
                        ReportData.PracticalHighestSkillArea = "School Living";
                    }
                }

                if ((ReportData.HealthAndSafetyGACScaledScore > ReportData.PracticalHighestScaledScore) && (ReportData.HealthAndSafetyScorable == true))
                {
                    ReportData.PracticalHighestSkillArea = "Health and Safety";
                    ReportData.PracticalHighestScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                }

                if ((ReportData.SelfCareGACScaledScore > ReportData.PracticalHighestScaledScore) && (ReportData.SelfCareScorable == true))
                {
                    ReportData.PracticalHighestSkillArea = "Self-Care";
                    ReportData.PracticalHighestScaledScore = ReportData.SelfCareGACScaledScore;
                }

                // Motor enters the practical search only for the adult forms, under the name
                // "Work", matching the adult practical sum.
                if ((ReportData.FormID == ("AdultO")) || (ReportData.FormID == "AdultS"))
                {
                    if ((ReportData.MotorGACScaledScore > ReportData.PracticalHighestScaledScore) && (ReportData.MotorScorable == true))
                    {
                        ReportData.PracticalHighestSkillArea = "Work";
                        ReportData.PracticalHighestScaledScore = ReportData.MotorGACScaledScore;
                    }
                }

                // The lowest search uses <=, so a tie moves the choice to the later area. For
                // example, Communication and Leisure both at 7 leave Leisure as the lowest. This
                // is the opposite tie rule from the highest search.
                ReportData.GACLowestSkillAreaName = "Communication";
                ReportData.GACLowestSkillScaledScore = ReportData.CommunicationGACScaledScore;

                // Community Use is considered for every form except TDP25, and for the caregiver
                // form only at age one or older. Both conditions match the areas included in the
                // GAC sums.
                if (ReportData.FormID != "TDP25")
                {
                    if (((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)) || (ReportData.FormID != "PPC05"))
                    {
                        if (ReportData.CommunityUseGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                        {
                            ReportData.GACLowestSkillAreaName = "Community Use";
                            ReportData.GACLowestSkillScaledScore = ReportData.CommunityUseGACScaledScore;
                        }
                    }
                }

                // Leisure, Health and Safety, Self-Care, Self-Direction and Social are considered
                // for every form, as in every GAC sum.
                if (ReportData.LeisureGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                {
                    ReportData.GACLowestSkillAreaName = "Leisure";
                    ReportData.GACLowestSkillScaledScore = ReportData.LeisureGACScaledScore;
                }

                if (ReportData.HealthAndSafetyGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                {
                    ReportData.GACLowestSkillAreaName = "Health and Safety";
                    ReportData.GACLowestSkillScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                }

                if (ReportData.SelfCareGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                {
                    ReportData.GACLowestSkillAreaName = "Self-Care";
                    ReportData.GACLowestSkillScaledScore = ReportData.SelfCareGACScaledScore;
                }

                if (ReportData.SelfDirectionGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                {
                    ReportData.GACLowestSkillAreaName = "Self-Direction";
                    ReportData.GACLowestSkillScaledScore = ReportData.SelfDirectionGACScaledScore;
                }

                if (ReportData.SocialGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                {
                    ReportData.GACLowestSkillAreaName = "Social";
                    ReportData.GACLowestSkillScaledScore = ReportData.SocialGACScaledScore;
                }

                // Motor counts as a lowest candidate only when scorable and only for forms other
                // than P521 and T521. It is named "Work" on the adult forms.
                if ((ReportData.FormID != "P521") && (ReportData.FormID != "T521"))
                {
                    if ((ReportData.MotorGACScaledScore <= ReportData.GACLowestSkillScaledScore) && ReportData.MotorScorable != false)
                    {
                        ReportData.GACLowestSkillAreaName = "Motor";
                        ReportData.GACLowestSkillScaledScore = ReportData.MotorGACScaledScore;
                        if (ReportData.FormID == "AdultO" || ReportData.FormID == "AdultS")
                        {
                            ReportData.GACLowestSkillAreaName = "Work";
                        }
                    }
                }

                // Functional Academics and Home Living are checked last, and only for forms other
                // than the caregiver form under one year. Because <= is used, they win any ties
                // with the areas checked earlier.
                if (((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)) || (ReportData.FormID != "PPC05"))
                {
                    if (ReportData.FunctionalAcademicsGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                    {
                        if ((ReportData.FormID == "PPC05") || ReportData.FormID == "TDP25")
                        {
                            ReportData.GACLowestSkillAreaName = "Functional Pre-Academics";
                        }
                        else
                        {
                            ReportData.GACLowestSkillAreaName = "Functional Academics";
                        }
                        ReportData.GACLowestSkillScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                    }

                    // Home Living is again renamed "School Living" for T521 and TDP25.
                    if (ReportData.HomeLivingGACScaledScore <= ReportData.GACLowestSkillScaledScore)
                    {
                        ReportData.GACLowestSkillAreaName = "Home Living";
                        ReportData.GACLowestSkillScaledScore = ReportData.HomeLivingGACScaledScore;
                        if ((ReportData.FormID == "T521") || (ReportData.FormID == "TDP25"))
                        {
                            ReportData.GACLowestSkillAreaName = "School Living";
                        }
                    }
                }

                // The domain lowest searches start at 99, so any scorable area's scaled score
                // replaces it. If no area in the domain is scorable, the name stays empty and the
                // score stays 99.
                ReportData.ConceptualLowestSkillAreaName = "";
                ReportData.ConceptualLowestSkillScaledScore = 99;

                // Only scorable areas enter the conceptual lowest search, in the order
                // Communication, Functional Academics, Self-Direction.
                if ((ReportData.CommunicationGACScaledScore <= ReportData.ConceptualLowestSkillScaledScore) && (ReportData.CommunicationScorable == true))
                {
                    ReportData.ConceptualLowestSkillAreaName = "Communication";
                    ReportData.ConceptualLowestSkillScaledScore = ReportData.CommunicationGACScaledScore;
                }

                // Functional Academics is skipped for the caregiver form under one year, matching
                // that age's two-area conceptual sum.
                if (((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)) || (ReportData.FormID != "PPC05"))
                {
                    if ((ReportData.FunctionalAcademicsGACScaledScore <= ReportData.ConceptualLowestSkillScaledScore) && (ReportData.FunctionalAcademicsScorable == true))
                    {
                        if ((ReportData.FormID == "PPC05") || ReportData.FormID == "TDP25")
                        {
                            ReportData.ConceptualLowestSkillAreaName = "Functional Pre-Academics";
                        }
                        else
                        {
                            ReportData.ConceptualLowestSkillAreaName = "Functional Academics";
                        }
                        ReportData.ConceptualLowestSkillScaledScore = ReportData.FunctionalAcademicsGACScaledScore;
                    }
                }

                if ((ReportData.SelfDirectionGACScaledScore <= ReportData.ConceptualLowestSkillScaledScore) && (ReportData.SelfDirectionScorable == true))
                {
                    ReportData.ConceptualLowestSkillAreaName = "Self-Direction";
                    ReportData.ConceptualLowestSkillScaledScore = ReportData.SelfDirectionGACScaledScore;
                }

                // The social lowest search covers Leisure and Social.
                ReportData.SocialLowestSkillAreaName = "";
                ReportData.SocialLowestScaledScore = 99;

                // Leisure's eligibility is decided from its raw score and skipped count (fewer
                // than 3, with -1 accepted), not from LeisureScorable.
                if (ReportData.LeisureGACScaledScore <= ReportData.SocialLowestScaledScore)
                {
                    if (ReportData.LeisureRawScore != null)
                    {
                        if (ReportData.LeisureNumberOfSkippedItems < 3 && ReportData.LeisureNumberOfSkippedItems != null)
                        {
                            ReportData.SocialLowestSkillAreaName = "Leisure";
                            ReportData.SocialLowestScaledScore = ReportData.LeisureGACScaledScore;
                        }
                    }
                }

                // Social's eligibility is decided by SocialScorable. With <=, Social replaces
                // Leisure on a tie.
                if ((ReportData.SocialGACScaledScore <= ReportData.SocialLowestScaledScore) && (ReportData.SocialScorable == true))
                {
                    ReportData.SocialLowestSkillAreaName = "Social";
                    ReportData.SocialLowestScaledScore = ReportData.SocialGACScaledScore;
                }

                // The practical lowest search runs in the order Health and Safety, Home Living,
                // Community Use, Self-Care, then Work. Only scorable areas are considered.
                ReportData.PracticalLowestSkillArea = "";
                ReportData.PracticalLowestScaledScore = 99;

                if ((ReportData.HealthAndSafetyGACScaledScore <= ReportData.PracticalLowestScaledScore) && (ReportData.HealthAndSafetyScorable == true))
                {
                    ReportData.PracticalLowestSkillArea = "Health and Safety";
                    ReportData.PracticalLowestScaledScore = ReportData.HealthAndSafetyGACScaledScore;
                }

                // Home Living is excluded for the caregiver form under one year, as in that age's
                // practical sum.
                if (((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)) || (ReportData.FormID != "PPC05"))
                {
                    if ((ReportData.HomeLivingGACScaledScore <= ReportData.PracticalLowestScaledScore) && (ReportData.HomeLivingScorable == true))
                    {
                        ReportData.PracticalLowestSkillArea = "Home Living";
                        ReportData.PracticalLowestScaledScore = ReportData.HomeLivingGACScaledScore;
                        if ((ReportData.FormID == "T521") || (ReportData.FormID == "TDP25"))
                        {
                            ReportData.PracticalLowestSkillArea = "School Living";
                        }
                    }
                }

                // Community Use is excluded for TDP25 and for the caregiver form under one year.
                if (ReportData.FormID != "TDP25")
                {
                    if (((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)) || (ReportData.FormID != "PPC05"))
                    {
                        if ((ReportData.CommunityUseGACScaledScore <= ReportData.PracticalLowestScaledScore) && (ReportData.CommunityUseScorable == true))
                        {
                            ReportData.PracticalLowestSkillArea = "Community Use";
                            ReportData.PracticalLowestScaledScore = ReportData.CommunityUseGACScaledScore;
                        }
                    }
                }

                if ((ReportData.SelfCareGACScaledScore <= ReportData.PracticalLowestScaledScore) && (ReportData.SelfCareScorable == true))
                {
                    ReportData.PracticalLowestSkillArea = "Self-Care";
                    ReportData.PracticalLowestScaledScore = ReportData.SelfCareGACScaledScore;
                }

                // Work, which is Motor, is a practical lowest candidate only on the adult forms
                // and only when Motor is scorable.
                if ((ReportData.FormID == ("AdultO")) || (ReportData.FormID == "AdultS"))
                {
                    if (ReportData.MotorScorable == true)
                    {
                        if ((ReportData.MotorGACScaledScore <= ReportData.PracticalLowestScaledScore) && (ReportData.MotorScorable == true))
                        {
                            ReportData.PracticalLowestSkillArea = "Work";
                            ReportData.PracticalLowestScaledScore = ReportData.MotorGACScaledScore;
                        }
                    }
                }

                // Each scatter difference is the highest minus the lowest scaled score within the
                // same group. For example, a highest of 13 and a lowest of 6 give 7.
                ReportData.GACdifferenceBetweenScaledScores = (ReportData.GACHighestSkillScaledScore - ReportData.GACLowestSkillScaledScore);
                ReportData.ConceptualDifferenceBetweenScaledScores = (ReportData.ConceptualHighestSkillScaledScore - ReportData.ConceptualLowestSkillScaledScore);
                ReportData.SocialDifferenceBetweenScaledScores = (ReportData.SocialHighestScaledScore - ReportData.SocialLowestScaledScore);
                ReportData.PracticalDifferenceBetweenScaledScores = (ReportData.PracticalHighestScaledScore - ReportData.PracticalLowestScaledScore);

                // The scatter critical value is looked up from the form name and the chosen
                // highest and lowest area names. Because of this, the display names above, such as
                // "School Living" or "Work", also act as lookup keys.
                ReportData.GACScatterCriticalValue = getScatterCriticalValue(FormName, ReportData.GACHighestSkillAreaName, ReportData.GACLowestSkillAreaName);

                ReportData.ConceptualScattereCriticalValue = getScatterCriticalValue(FormName, ReportData.ConceptualHighestSkillAreaName, ReportData.ConceptualLowestSkillAreaName);

                ReportData.SocialScattereCriticalValue = getScatterCriticalValue(FormName, ReportData.SocialHighestSkillAreaName, ReportData.SocialLowestSkillAreaName);

                ReportData.PracticalScattereCriticalValue = getScatterCriticalValue(FormName, ReportData.PracticalHighestSkillArea, ReportData.PracticalLowestSkillArea);

                // counter is reused as a temporary int here; a null difference becomes 0 before
                // the absolute value is taken.
                counter = ReportData.GACdifferenceBetweenScaledScores ?? 0;
                // A result of zero or more means the scatter meets its critical value. For
                // example, a difference of 7 against a critical value of 5.2 gives 1.8.
                var GACScatter05Check = Math.Abs(counter) - ReportData.GACScatterCriticalValue;

                counter = ReportData.ConceptualDifferenceBetweenScaledScores ?? 0;
                var ConceptualScatter05Check = Math.Abs(counter) - ReportData.ConceptualScattereCriticalValue;

                counter = ReportData.SocialDifferenceBetweenScaledScores ?? 0;
                var SocialScatter05Check = Math.Abs(counter) - ReportData.SocialScattereCriticalValue;

                counter = ReportData.PracticalDifferenceBetweenScaledScores ?? 0;
                var PracticalScatter05Check = Math.Abs(counter) - ReportData.PracticalScattereCriticalValue;
                // The four scatter checks write the same HTML checked attribute, or an empty
                // string, to their report fields.
                if (GACScatter05Check >= 0)
                {
                    ReportData.GACScatter05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.GACScatter05Level = "";
                }

                if (ConceptualScatter05Check >= 0)
                {
                    ReportData.ConceptualScatter05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.ConceptualScatter05Level = "";
                }

                if (SocialScatter05Check >= 0)
                {
                    ReportData.SocialScatter05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SocialScatter05Level = "";
                }

                if (PracticalScatter05Check >= 0)
                {
                    ReportData.PracticalScatter05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.PracticalScatter05Level = "";
                }

                //***************     BASE RATE    ****************
                counter = ReportData.GACdifferenceBetweenScaledScores ?? 0;

                // The scatter base-rate thresholds depend on the form name and age in whole years
                // only, unlike the critical values.
                var scatterBaseRates = getScatterBaseRate(FormName, clientAgeYears);

                // Each group's scatter difference is tested against its 5 threshold first and then
                // its 15 threshold. At most one of the two flags is set.
                if (Math.Abs(counter) >= scatterBaseRates.GACBaseRate5)
                {
                    ReportData.GACScatterBaseRate5 = "checked=\"checked\"";
                    ReportData.GACScatterBaseRate15 = "";
                }
                else if (Math.Abs(counter) >= scatterBaseRates.GACBaseRate15)
                {
                    ReportData.GACScatterBaseRate5 = "";
                    ReportData.GACScatterBaseRate15 = "checked=\"checked\"";
                }
                else
                {
                    ReportData.GACScatterBaseRate5 = "";
                    ReportData.GACScatterBaseRate15 = "";
                }
                // The conceptual, social and practical scatter differences follow the same
                // two-threshold test against their own thresholds.
                counter = ReportData.ConceptualDifferenceBetweenScaledScores ?? 0;

                if (Math.Abs(counter) >= scatterBaseRates.CONBaseRate5)
                {
                    ReportData.ConceptualScatterBaseRate5 = "checked=\"checked\"";
                    ReportData.ConceptualScatterBaseRate15 = "";
                }
                else if (Math.Abs(counter) >= scatterBaseRates.CONBaseRate15)
                {
                    ReportData.ConceptualScatterBaseRate5 = "";
                    ReportData.ConceptualScatterBaseRate15 = "checked=\"checked\"";
                }
                else
                {
                    ReportData.ConceptualScatterBaseRate5 = "";
                    ReportData.ConceptualScatterBaseRate15 = "";
                }

                counter = ReportData.SocialDifferenceBetweenScaledScores ?? 0;

                if (Math.Abs(counter) >= scatterBaseRates.SOBaseRate5)
                {
                    ReportData.SocialScatterBaseRate5 = "checked=\"checked\"";
                    ReportData.SocialScatterBaseRate15 = "";
                }
                else if (Math.Abs(counter) >= scatterBaseRates.SOBaseRate15)
                {
                    ReportData.SocialScatterBaseRate5 = "";
                    ReportData.SocialScatterBaseRate15 = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SocialScatterBaseRate5 = "";
                    ReportData.SocialScatterBaseRate15 = "";
                }
                counter = ReportData.PracticalDifferenceBetweenScaledScores ?? 0;

                if (Math.Abs(counter) >= scatterBaseRates.PRBaseRate5)
                {
                    ReportData.PracticalScatterBaseRate5 = "checked=\"checked\"";
                    ReportData.PracticalScatterBaseRate15 = "";
                }
                else if (Math.Abs(counter) >= scatterBaseRates.PRBaseRate15)
                {
                    ReportData.PracticalScatterBaseRate5 = "";
                    ReportData.PracticalScatterBaseRate15 = "checked=\"checked\"";
                }
                else
                {
                    ReportData.PracticalScatterBaseRate5 = "";
                    ReportData.PracticalScatterBaseRate15 = "";
                }

                // The GAC mean divides the sum by the number of areas that the matching GAC sum
                // branch added. For example, a TDP25 sum of 85 divided by 9 gives 9.44 after
                // rounding to two places.
                if ((ReportData.FormID == "TDP25") || (ReportData.FormID == "P521") || (ReportData.FormID == "T521"))
                {
                    ReportData.MeanScaledScoreGAC = Math.Round((double)ReportData.GACScaledScoreSum / 9, 2);
                }
                else if ((ReportData.FormID == "AdultO") || (ReportData.FormID == "AdultS"))
                {
                    // For the adult forms, the divisor is 10 when Motor is scorable and 9
                    // otherwise, while the sum itself always includes the Motor scaled score.
                    if (ReportData.MotorScorable)
                    {
                        ReportData.MeanScaledScoreGAC = Math.Round((double)ReportData.GACScaledScoreSum / 10, 2);
                    }
                    else
                    {
                        ReportData.MeanScaledScoreGAC = Math.Round((double)ReportData.GACScaledScoreSum / 9, 2);
                    }
                }
                else if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    // The caregiver form under one year divides by 7, matching its seven-area sum.
                    ReportData.MeanScaledScoreGAC = Math.Round((double)ReportData.GACScaledScoreSum / 7, 2);
                }
                else if ((ReportData.FormID == "PPC05") && (clientAgeYears >= 1))
                {
                    // The caregiver form at age one or older divides by 10, matching its ten-area
                    // sum.
                    ReportData.MeanScaledScoreGAC = Math.Round((double)ReportData.GACScaledScoreSum / 10, 2);
                }


                // A null conceptual sum is treated as 0 before division.
                counter = ReportData.ConceptualScaledScoreSum ?? 0;

                // The conceptual divisor is 2 for the caregiver form under one year and 3
                // otherwise, matching the conceptual sum branches.
                if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    ReportData.MeanScaledScoreConceptual = Math.Round((double)counter / 2, 2);
                }
                else
                {
                    ReportData.MeanScaledScoreConceptual = Math.Round((double)counter / 3, 2);
                }

                // The social mean always divides by 2 because its sum always has the two areas
                // Leisure and Social.
                counter = ReportData.SocialScaledScoreSum ?? 0;
                ReportData.MeanScaledScoreSocial = Math.Round((double)counter / 2, 2);

                // The practical divisors match the practical sum branches: 4, 2 and 3 for the
                // listed forms and ages, and 5 or 4 for the adult forms depending on Motor.
                counter = ReportData.PracticalScaledScoreSum ?? 0;

                if ((ReportData.FormID == "P521") || (ReportData.FormID == "T521") || ((ReportData.FormID == "PPC05") && (clientAgeYears >= 1)))
                {
                    ReportData.MeanScaledScorePractical = Math.Round((double)counter / 4, 2);
                }
                else if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    ReportData.MeanScaledScorePractical = Math.Round((double)counter / 2, 2);
                }
                else if (ReportData.FormID == "TDP25")
                {
                    ReportData.MeanScaledScorePractical = Math.Round((double)counter / 3, 2);
                }
                else if ((ReportData.FormID == "AdultO") || (ReportData.FormID == "AdultS"))
                {
                    if (ReportData.MotorScorable)
                    {
                        ReportData.MeanScaledScorePractical = Math.Round((double)counter / 5, 2);
                    }
                    else
                    {
                        ReportData.MeanScaledScorePractical = Math.Round((double)counter / 4, 2);
                    }
                }

                //************************ Part 2 Strengths And Weakness *******************
                DOYAge = getSWAgeGroup(FormName, clientAgeYears, clientAdjustedAgeMonths);

                // The comparison type is chosen from the form name, the report's comparison group
                // and Motor's raw score and skipped count. It selects which
                // strengths-and-weaknesses tables the ten lookups below read.
                var ComparisonType = getComparisonType(FormName, ReportData.ComparisonGroup, ReportData.MotorRawScore, ReportData.MotorNumberOfSkippedItems);
                // Each area gets its own record, and each record supplies a critical value and the
                // two base-rate thresholds used below.
                var Com = getStrengthAndWeakness(FormName, DOYAge, "Com", ComparisonType);
                var FA = getStrengthAndWeakness(FormName, DOYAge, "FA", ComparisonType);
                var SD = getStrengthAndWeakness(FormName, DOYAge, "SD", ComparisonType);
                var LS = getStrengthAndWeakness(FormName, DOYAge, "LS", ComparisonType);
                var Soc = getStrengthAndWeakness(FormName, DOYAge, "Soc", ComparisonType);
                var CU = getStrengthAndWeakness(FormName, DOYAge, "CU", ComparisonType);
                var HLSL = getStrengthAndWeakness(FormName, DOYAge, "HLSL", ComparisonType);
                var HS = getStrengthAndWeakness(FormName, DOYAge, "HS", ComparisonType);
                var SC = getStrengthAndWeakness(FormName, DOYAge, "SC", ComparisonType);
                var WkMo = getStrengthAndWeakness(FormName, DOYAge, "WkMo", ComparisonType);

                // The critical values are converted to double so they can be subtracted from the
                // double differences computed below.
                ReportData.CommunicationCriticalValue = Convert.ToDouble(Com.CriticalValue);
                ReportData.FunctionalAcademicsCriticalValue = Convert.ToDouble(FA.CriticalValue);
                ReportData.SelfDirectionCriticalValue = Convert.ToDouble(SD.CriticalValue);
                ReportData.LeisureCriticalValue = Convert.ToDouble(LS.CriticalValue);
                ReportData.SocialCriticalValue = Convert.ToDouble(Soc.CriticalValue);
                ReportData.CommunityUseCriticalValue = Convert.ToDouble(CU.CriticalValue);
                ReportData.HomeSchoolLivingCriticalValue = Convert.ToDouble(HLSL.CriticalValue);
                ReportData.HealthAndSafetyCriticalValue = Convert.ToDouble(HS.CriticalValue);
                ReportData.SelfCareCriticalValue = Convert.ToDouble(SC.CriticalValue);
                ReportData.WorkMotorCriticalValue = Convert.ToDouble(WkMo.CriticalValue);


                // "GAC Mean" measures every area against the single GAC mean. "Domain Means"
                // measures each area against its own domain's mean. Any other value leaves the
                // difference fields unassigned in this method.
                if (ReportData.ComparisonGroup == "GAC Mean")
                {
                    // A null scaled score becomes 0, and the result is rounded to two places. For
                    // example, 8 minus a mean of 9.44 gives -1.44.
                    counter = ReportData.CommunicationGACScaledScore ?? 0;
                    ReportData.CommunicationDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.SelfDirectionGACScaledScore ?? 0;
                    ReportData.SelfDirectionDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.LeisureGACScaledScore ?? 0;
                    ReportData.LeisureDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.SocialGACScaledScore ?? 0;
                    ReportData.SocialDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.HealthAndSafetyGACScaledScore ?? 0;
                    ReportData.HealthAndSafetyDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.SelfCareGACScaledScore ?? 0;
                    ReportData.SelfCareDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    counter = ReportData.MotorGACScaledScore ?? 0;
                    ReportData.WorkMotorDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                    // The caregiver form under one year has no Functional Academics, Community Use
                    // or Home Living in its sums, so their differences are fixed at 0.
                    if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                    {
                        ReportData.FunctionalAcademicsDifferenceFromMean = (double)0;
                        ReportData.CommunityUseDifferenceFromMean = (double)0;
                        ReportData.HomeSchoolLivingDifferenceFromMean = (double)0;
                    }
                    else
                    {
                        counter = ReportData.FunctionalAcademicsGACScaledScore ?? 0;
                        ReportData.FunctionalAcademicsDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                        counter = ReportData.CommunityUseGACScaledScore ?? 0;
                        ReportData.CommunityUseDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);

                        counter = ReportData.HomeLivingGACScaledScore ?? 0;
                        ReportData.HomeSchoolLivingDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);
                    }

                    // For the adult forms, the Motor difference computed above is recomputed when
                    // Motor is scorable and forced to 0 when it is not.
                    if ((ReportData.FormID == "AdultO") || (ReportData.FormID == "AdultS"))
                    {
                        if (ReportData.MotorScorable)
                        {
                            counter = ReportData.MotorGACScaledScore ?? 0;
                            ReportData.WorkMotorDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreGAC, 2);
                        }
                        else
                        {
                            ReportData.WorkMotorDifferenceFromMean = (double)0;
                        }
                    }


                }
                else if (ReportData.ComparisonGroup == "Domain Means")
                {
                    // Communication and Self-Direction are measured against the conceptual mean.
                    counter = ReportData.CommunicationGACScaledScore ?? 0;
                    ReportData.CommunicationDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreConceptual, 2);

                    counter = ReportData.SelfDirectionGACScaledScore ?? 0;
                    ReportData.SelfDirectionDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreConceptual, 2);

                    counter = ReportData.LeisureGACScaledScore ?? 0;
                    // Leisure and Social are measured against the social mean.
                    ReportData.LeisureDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreSocial, 2);

                    counter = ReportData.SocialGACScaledScore ?? 0;
                    ReportData.SocialDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreSocial, 2);

                    counter = ReportData.HealthAndSafetyGACScaledScore ?? 0;
                    // Health and Safety and Self-Care are measured against the practical mean.
                    ReportData.HealthAndSafetyDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScorePractical, 2);

                    counter = ReportData.SelfCareGACScaledScore ?? 0;
                    ReportData.SelfCareDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScorePractical, 2);

                    // Under domain means, Motor starts at 0. Only the adult block below gives it a
                    // difference from the practical mean, and only when Motor is scorable.
                    ReportData.WorkMotorDifferenceFromMean = (double)0;

                    // The under-one caregiver case again fixes the three areas it does not use at
                    // 0; other cases measure Functional Academics against the conceptual mean and
                    // the other two against the practical mean.
                    if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                    {
                        ReportData.FunctionalAcademicsDifferenceFromMean = (double)0;
                        ReportData.CommunityUseDifferenceFromMean = (double)0;
                        ReportData.HomeSchoolLivingDifferenceFromMean = (double)0;
                    }
                    else
                    {
                        counter = ReportData.FunctionalAcademicsGACScaledScore ?? 0;
                        ReportData.FunctionalAcademicsDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScoreConceptual, 2);

                        counter = ReportData.CommunityUseGACScaledScore ?? 0;
                        ReportData.CommunityUseDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScorePractical, 2);

                        counter = ReportData.HomeLivingGACScaledScore ?? 0;
                        ReportData.HomeSchoolLivingDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScorePractical, 2);
                    }
                    // For the adult forms, Work is measured against the practical mean, which
                    // matches its place in the adult practical sum.
                    if ((ReportData.FormID == "AdultO") || (ReportData.FormID == "AdultS"))
                    {
                        if (ReportData.MotorScorable)
                        {
                            counter = ReportData.MotorGACScaledScore ?? 0;
                            ReportData.WorkMotorDifferenceFromMean = Math.Round((double)counter - (double)ReportData.MeanScaledScorePractical, 2);
                        }
                        else
                        {
                            ReportData.WorkMotorDifferenceFromMean = (double)0;
                        }
                    }

                }

                // Each strength or weakness is significant when the absolute difference from the
                // mean reaches the area's critical value. For example, -1.44 against 2.5 gives
                // -1.06, which is not significant.
                var Communication05Level = Math.Abs((double)ReportData.CommunicationDifferenceFromMean) - (double)ReportData.CommunicationCriticalValue;
                var SelfDirection05Level = Math.Abs((double)ReportData.SelfDirectionDifferenceFromMean) - (double)ReportData.SelfDirectionCriticalValue;
                var Leisure05Level = Math.Abs((double)ReportData.LeisureDifferenceFromMean) - (double)ReportData.LeisureCriticalValue;
                var Social05Level = Math.Abs((double)ReportData.SocialDifferenceFromMean) - (double)ReportData.SocialCriticalValue;
                var HomeSchoolLiving05Level = Math.Abs((double)ReportData.HomeSchoolLivingDifferenceFromMean) - (double)ReportData.HomeSchoolLivingCriticalValue;
                var HealthAndSafety05Level = Math.Abs((double)ReportData.HealthAndSafetyDifferenceFromMean) - (double)ReportData.HealthAndSafetyCriticalValue;
                var SelfCare05Level = Math.Abs((double)ReportData.SelfCareDifferenceFromMean) - (double)ReportData.SelfCareCriticalValue;
                var WorkMotor05Level = Math.Abs((double)ReportData.WorkMotorDifferenceFromMean) - (double)ReportData.WorkMotorCriticalValue;

                // These checks write the same HTML checked attribute, or an empty string, to each
                // area's field.
                if (Communication05Level >= 0)
                {
                    ReportData.Communication05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Communication05Level = "";
                }

                if (SelfDirection05Level >= 0)
                {
                    ReportData.SelfDirection05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SelfDirection05Level = "";
                }

                if (Leisure05Level >= 0)
                {
                    ReportData.Leisure05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Leisure05Level = "";
                }

                if (Social05Level >= 0)
                {
                    ReportData.Social05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Social05Level = "";
                }

                // Home Living's field is set here, but for every case except the caregiver form
                // under one year it is written again below by the same test. For that under-one
                // case it is cleared below.
                if (HomeSchoolLiving05Level >= 0)
                {
                    ReportData.HomeSchoolLiving05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.HomeSchoolLiving05Level = "";
                }

                if (HealthAndSafety05Level >= 0)
                {
                    ReportData.HealthAndSafety05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.HealthAndSafety05Level = "";
                }

                if (SelfCare05Level >= 0)
                {
                    ReportData.SelfCare05Level = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SelfCare05Level = "";
                }

                // Work/Motor is marked significant only when it meets its critical value and
                // either the comparison group is "GAC Mean" or the form is an adult form.
                if (WorkMotor05Level >= 0)
                {
                    if (ReportData.ComparisonGroup == "GAC Mean" || ReportData.FormID == "AdultS" || ReportData.FormID == "AdultO")
                    {
                        ReportData.WorkMotor05Level = "checked=\"checked\"";
                    }
                    else
                    {
                        ReportData.WorkMotor05Level = "";
                    }
                }
                else
                {
                    ReportData.WorkMotor05Level = "";
                }

                // For the caregiver form under one year, the three areas it does not use are
                // always left unmarked, whatever their fixed 0 differences would give.
                if ((ReportData.FormID == "PPC05") && (clientAgeYears < 1))
                {
                    ReportData.FunctionalAcademics05Level = "";
                    ReportData.CommunityUse05Level = "";
                    ReportData.HomeSchoolLiving05Level = "";
                }
                else
                {
                    // Functional Academics, Community Use and Home Living use the same
                    // absolute-difference-minus-critical-value test as the other areas.
                    var FunctionalAcademics05Level = Math.Abs((double)ReportData.FunctionalAcademicsDifferenceFromMean) - (double)ReportData.FunctionalAcademicsCriticalValue;
                    var CommunityUse05Level = Math.Abs((double)ReportData.CommunityUseDifferenceFromMean) - (double)ReportData.CommunityUseCriticalValue;
                    var HomeSchoolLiving05Level2 = Math.Abs((double)ReportData.HomeSchoolLivingDifferenceFromMean) - (double)ReportData.HomeSchoolLivingCriticalValue;

                    if (FunctionalAcademics05Level >= 0)
                    {
                        ReportData.FunctionalAcademics05Level = "checked=\"checked\"";
                    }
                    else
                    {
                        ReportData.FunctionalAcademics05Level = "";
                    }

                    if (CommunityUse05Level >= 0)
                    {
                        ReportData.CommunityUse05Level = "checked=\"checked\"";
                    }
                    else
                    {
                        ReportData.CommunityUse05Level = "";
                    }

                    if (HomeSchoolLiving05Level2 >= 0)
                    {
                        ReportData.HomeSchoolLiving05Level = "checked=\"checked\"";
                    }
                    else
                    {
                        ReportData.HomeSchoolLiving05Level = "";
                    }

                }

                // Each area's base rate uses the absolute difference, tested first against
                // BaseRate5 and then against BaseRate15. At most one of the two flags is set.
                if (Math.Abs((double)ReportData.CommunicationDifferenceFromMean) >= Convert.ToDouble(Com.BaseRate5))
                {
                    ReportData.Communication5BaseRate = "checked=\"checked\"";
                    ReportData.Communication15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.CommunicationDifferenceFromMean) >= Convert.ToDouble(Com.BaseRate15))
                {
                    ReportData.Communication5BaseRate = "";
                    ReportData.Communication15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Communication5BaseRate = "";
                    ReportData.Communication15BaseRate = "";
                }

                // Functional Academics is tested even for the caregiver form under one year, using
                // its fixed difference of 0.
                if (Math.Abs((double)ReportData.FunctionalAcademicsDifferenceFromMean) >= Convert.ToDouble(FA.BaseRate5))
                {
                    ReportData.FunctionalAcademics5BaseRate = "checked=\"checked\"";
                    ReportData.FunctionalAcademics15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.FunctionalAcademicsDifferenceFromMean) >= Convert.ToDouble(FA.BaseRate15))
                {
                    ReportData.FunctionalAcademics5BaseRate = "";
                    ReportData.FunctionalAcademics15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.FunctionalAcademics5BaseRate = "";
                    ReportData.FunctionalAcademics15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.SelfDirectionDifferenceFromMean) >= Convert.ToDouble(SD.BaseRate5))
                {
                    ReportData.SelfDirection5BaseRate = "checked=\"checked\"";
                    ReportData.SelfDirection15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.SelfDirectionDifferenceFromMean) >= Convert.ToDouble(SD.BaseRate15))
                {
                    ReportData.SelfDirection5BaseRate = "";
                    ReportData.SelfDirection15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SelfDirection5BaseRate = "";
                    ReportData.SelfDirection15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.LeisureDifferenceFromMean) >= Convert.ToDouble(LS.BaseRate5))
                {
                    ReportData.Leisure5BaseRate = "checked=\"checked\"";
                    ReportData.Leisure15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.LeisureDifferenceFromMean) >= Convert.ToDouble(LS.BaseRate15))
                {
                    ReportData.Leisure5BaseRate = "";
                    ReportData.Leisure15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Leisure5BaseRate = "";
                    ReportData.Leisure15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.SocialDifferenceFromMean) >= Convert.ToDouble(Soc.BaseRate5))
                {
                    ReportData.Social5BaseRate = "checked=\"checked\"";
                    ReportData.Social15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.SocialDifferenceFromMean) >= Convert.ToDouble(Soc.BaseRate15))
                {
                    ReportData.Social5BaseRate = "";
                    ReportData.Social15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.Social5BaseRate = "";
                    ReportData.Social15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.CommunityUseDifferenceFromMean) >= Convert.ToDouble(CU.BaseRate5))
                {
                    ReportData.CommunityUse5BaseRate = "checked=\"checked\"";
                    ReportData.CommunityUse15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.CommunityUseDifferenceFromMean) >= Convert.ToDouble(CU.BaseRate15))
                {
                    ReportData.CommunityUse5BaseRate = "";
                    ReportData.CommunityUse15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.CommunityUse5BaseRate = "";
                    ReportData.CommunityUse15BaseRate = "";
                }

                // Home and school living uses the HLSL record's thresholds, the same record that
                // supplied its critical value.
                if (Math.Abs((double)ReportData.HomeSchoolLivingDifferenceFromMean) >= Convert.ToDouble(HLSL.BaseRate5))
                {
                    ReportData.HomeSchoolLiving5BaseRate = "checked=\"checked\"";
                    ReportData.HomeSchoolLiving15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.HomeSchoolLivingDifferenceFromMean) >= Convert.ToDouble(HLSL.BaseRate15))
                {
                    ReportData.HomeSchoolLiving5BaseRate = "";
                    ReportData.HomeSchoolLiving15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.HomeSchoolLiving5BaseRate = "";
                    ReportData.HomeSchoolLiving15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.HealthAndSafetyDifferenceFromMean) >= Convert.ToDouble(HS.BaseRate5))
                {
                    ReportData.HealthAndSafety5BaseRate = "checked=\"checked\"";
                    ReportData.HealthAndSafety15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.HealthAndSafetyDifferenceFromMean) >= Convert.ToDouble(HS.BaseRate15))
                {
                    ReportData.HealthAndSafety5BaseRate = "";
                    ReportData.HealthAndSafety15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.HealthAndSafety5BaseRate = "";
                    ReportData.HealthAndSafety15BaseRate = "";
                }

                if (Math.Abs((double)ReportData.SelfCareDifferenceFromMean) >= Convert.ToDouble(SC.BaseRate5))
                {
                    ReportData.SelfCare5BaseRate = "checked=\"checked\"";
                    ReportData.SelfCare15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.SelfCareDifferenceFromMean) >= Convert.ToDouble(SC.BaseRate15))
                {
                    ReportData.SelfCare5BaseRate = "";
                    ReportData.SelfCare15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.SelfCare5BaseRate = "";
                    ReportData.SelfCare15BaseRate = "";
                }

                // Work/Motor's base rate is tested whatever the comparison group, unlike its
                // significance flag above, which is restricted.
                if (Math.Abs((double)ReportData.WorkMotorDifferenceFromMean) >= Convert.ToDouble(WkMo.BaseRate5))
                {
                    ReportData.WorkMotor5BaseRate = "checked=\"checked\"";
                    ReportData.WorkMotor15BaseRate = "";
                }
                else if (Math.Abs((double)ReportData.WorkMotorDifferenceFromMean) >= Convert.ToDouble(WkMo.BaseRate15))
                {
                    ReportData.WorkMotor5BaseRate = "";
                    ReportData.WorkMotor15BaseRate = "checked=\"checked\"";
                }
                else
                {
                    ReportData.WorkMotor5BaseRate = "";
                    ReportData.WorkMotor15BaseRate = "";
                }
            }
            catch (Exception exception)
            {
                // Failures anywhere in scoring, including lookup helpers and conversions, are
                // passed to the same exception helper as read failures.
                ExceptionHelper.LogAndThrowException(exception);
            }

            // The model is returned with whatever fields were filled before any exception was
            // handed off, if the helper returns.
            return ReportData;

        }
	}
}

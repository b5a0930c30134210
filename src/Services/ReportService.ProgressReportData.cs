using System;
using Dravitec.Models;
using Dravitec.Helpers;
using System.Data.SqlClient;
using System.Data;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Reads one administration form with its administration and client, then derives scaled
        /// scores per adaptive skill area and composite standard scores. The order matters: row
        /// values, then age, then scaled scores, then sums, then composites. Each step reads fields
        /// the earlier ones set.
        /// </summary>
        public ReportModel getProgressReportData(int administrationFormID)
        {
            // get scores data
            ReportModel report = new ReportModel();

            try
            {
                // The inner try covers only the database read. Whatever LogAndThrowException
                // throws from its catch is caught again by the outer catch and passed to the same
                // helper.
                try
                {
                    // SELECT * over three joined tables returns ClientID and AdministrationID
                    // twice. Reading by name picks the first match. The join conditions make both
                    // copies equal, so either copy gives the same value. Every column name read
                    // below must exist in one of these three tables, or the reader indexer throws.
                    String query1 = "SELECT * FROM AdministrationForm AF INNER JOIN Administration A ON (AF.AdministrationID = A.AdministrationID) "
                               + " INNER JOIN Client C ON (C.ClientID = A.ClientID) ";
                    String whereClause = " WHERE AF.AdministrationFormID = " + administrationFormID;

                    using (SqlConnection connection = new SqlConnection(SqlHelper.GetConnectionString()))
                    using (SqlCommand command = new SqlCommand(query1 + whereClause, connection))     //Create command object
                    {
                        command.CommandType = CommandType.Text;

                        connection.Open();               //Open the database connection
                        SqlDataReader reader = command.ExecuteReader();

                        // If no row matches, the loop body never runs and the report keeps the
                        // defaults of a new ReportModel. In that case the skipped and guessed
                        // counts are not set to -1 either. If several rows match, each non-null
                        // column overwrites the earlier value, so the last row wins. A null
                        // raw-score column keeps the earlier row's value, while a null skipped or
                        // guessed column resets to -1.
                        while (reader.Read())
                        {
                            if (reader["ClientID"] != DBNull.Value)
                            {
                                report.ClientID = Convert.ToInt32(reader["ClientID"]);
                            }
                            if (reader["AlternateClientID"] != DBNull.Value)
                            {
                                report.AlternateClientID = reader["AlternateClientID"].ToString();
                            }
                            if (reader["FirstName"] != DBNull.Value)
                            {
                                report.FirstName = reader["FirstName"].ToString();
                            }

                            if (reader["LastName"] != DBNull.Value)
                            {
                                report.LastName = reader["LastName"].ToString();
                            }
                            if (reader["Gender"] != DBNull.Value)
                            {
                                report.Gender = reader["Gender"].ToString();
                            }
                            if (reader["DateOfBirth"] != DBNull.Value)
                            {
                                report.DateOfBirth = Convert.ToDateTime(reader["DateOfBirth"]);
                            }
                            if (reader["Email"] != DBNull.Value)
                            {
                                report.Email = Convert.ToString(reader["Email"]);
                            }
                            if (reader["IsActive"] != DBNull.Value)
                            {
                                report.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            }
                            if (reader["CreatedDate"] != DBNull.Value)
                            {
                                report.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
                            }
                            if (reader["LastUpdatedDate"] != DBNull.Value)
                            {
                                report.LastUpdatedDate = Convert.ToDateTime(reader["LastUpdatedDate"]);
                            }
                            if (reader["AdministrationFormID"] != DBNull.Value)
                            {
                                report.AdministrationFormID = Convert.ToInt32(reader["AdministrationFormID"]);
                            }
                            if (reader["AdministrationID"] != DBNull.Value)
                            {
                                report.AdministrationID = Convert.ToInt32(reader["AdministrationID"]);
                            }
                            if (reader["FormID"] != DBNull.Value)
                            {
                                report.FormID = reader["FormID"].ToString();
                            }
                            if (reader["Title"] != DBNull.Value)
                            {
                                report.Title = reader["Title"].ToString();
                            }
                            if (reader["AssessmentDate"] != DBNull.Value)
                            {
                                report.AssessmentDate = Convert.ToDateTime(reader["AssessmentDate"]);
                            }
                            if (reader["EducationInYears"] != DBNull.Value)
                            {
                                report.EducationInYears = Convert.ToInt32(reader["EducationInYears"]);
                            }
                            if (reader["Occupation"] != DBNull.Value)
                            {
                                report.Occupation = reader["Occupation"].ToString();
                            }
                            if (reader["EmploymentStatus"] != DBNull.Value)
                            {
                                report.EmploymentStatus = reader["EmploymentStatus"].ToString();
                            }
                            if (reader["EmploymentStatusDescription"] != DBNull.Value)
                            {
                                report.EmploymentStatusDescription = reader["EmploymentStatusDescription"].ToString();
                            }
                            if (reader["DisablingCondition"] != DBNull.Value)
                            {
                                // The DisablingCondition column maps to AnyDisablingConditions.
                                // Column and property names differ here.
                                report.AnyDisablingConditions = Convert.ToBoolean(reader["DisablingCondition"]);
                            }
                            if (reader["DisablingConditionDescription"] != DBNull.Value)
                            {
                                report.AnyDisablingConditionsDescription = reader["DisablingConditionDescription"].ToString();
                            }
                            if (reader["Grade"] != DBNull.Value)
                            {
                                report.Grade = reader["Grade"].ToString();
                            }
                            if (reader["School"] != DBNull.Value)
                            {
                                report.School = reader["School"].ToString();
                            }
                            if (reader["City"] != DBNull.Value)
                            {
                                report.City = reader["City"].ToString();
                            }
                            if (reader["State"] != DBNull.Value)
                            {
                                report.State = reader["State"].ToString();
                            }
                            if (reader["RaterFirstName"] != DBNull.Value)
                            {
                                report.RaterFirstName = reader["RaterFirstName"].ToString();
                            }
                            if (reader["RaterLastName"] != DBNull.Value)
                            {
                                report.RaterLastName = reader["RaterLastName"].ToString();
                            }
                            if (reader["RaterOccupation"] != DBNull.Value)
                            {
                                report.RaterOccupation = reader["RaterOccupation"].ToString();
                            }
                            if (reader["RaterAge"] != DBNull.Value)
                            {
                                report.RaterAge = Convert.ToInt32(reader["RaterAge"]);
                            }
                            if (reader["NumberOfSiblingsAtHome"] != DBNull.Value)
                            {
                                report.NumberOfSiblingsAtHome = reader["NumberOfSiblingsAtHome"].ToString();
                            }                      
                            if (reader["NumberOfYearsAsTeacher"] != DBNull.Value)
                            {
                                report.NumberOfYearsAsTeacher = Convert.ToInt32(reader["NumberOfYearsAsTeacher"]);
                            }
                            if (reader["TeacherDurationToTheChild"] != DBNull.Value)
                            {
                                report.TeacherDurationToTheChild = reader["TeacherDurationToTheChild"].ToString();
                            }
                            if (reader["SubjectTeach"] != DBNull.Value)
                            {
                                report.SubjectTeach = reader["SubjectTeach"].ToString();
                            }
                            if (reader["RaterRelationshipToClient"] != DBNull.Value)
                            {
                                // The rater relationship columns map to RelationshipToClient
                                // properties without the Rater prefix.
                                report.RelationshipToClient = reader["RaterRelationshipToClient"].ToString();
                            }
                            if (reader["RaterRelationshipToClientDescription"] != DBNull.Value)
                            {
                                report.RelationshipToClientDescription = reader["RaterRelationshipToClientDescription"].ToString();
                            }
                            // Scores data
                            if (reader["CommunicationScore"] != DBNull.Value)
                            {
                                // The *Score columns hold raw scores and map to the *RawScore
                                // properties.
                                report.CommunicationRawScore = Convert.ToInt32(reader["CommunicationScore"]);
                            }
                            if (reader["CommunicationSkippedItems"] != DBNull.Value)
                            {
                                // A null skipped or guessed column becomes -1 rather than staying
                                // at the model's default. Every scale follows this rule. Code that
                                // reads these counts must treat -1 as "not recorded", not as a
                                // real count. The raw scores have no such fallback and keep their
                                // default when null.
                                report.CommunicationNumberOfSkippedItems = Convert.ToInt32(reader["CommunicationSkippedItems"]);
                            } else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.CommunicationNumberOfSkippedItems = -1;
                            }
                            if (reader["CommunicationGuessedItems"] != DBNull.Value)
                            {
                                report.CommunicationNumberOfGuessedItems = Convert.ToInt32(reader["CommunicationGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.CommunicationNumberOfGuessedItems = -1;
                            }
                            if (reader["CommunityUseScore"] != DBNull.Value)
                            {
                                report.CommunityUseRawScore = Convert.ToInt32(reader["CommunityUseScore"]);
                            }
                            if (reader["CommunityUseSkippedItems"] != DBNull.Value)
                            {
                                report.CommunityUseNumberOfSkippedItems = Convert.ToInt32(reader["CommunityUseSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.CommunityUseNumberOfSkippedItems = -1;
                            }
                            if (reader["CommunityUseGuessedItems"] != DBNull.Value)
                            {
                                report.CommunityUseNumberOfGuessedItems = Convert.ToInt32(reader["CommunityUseGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.CommunityUseNumberOfGuessedItems = -1;
                            }
                            if (reader["FunctionalAcademicsScore"] != DBNull.Value)
                            {
                                report.FunctionalAcademicsRawScore = Convert.ToInt32(reader["FunctionalAcademicsScore"]);
                            }
                            if (reader["FunctionalAcademicsSkippedItems"] != DBNull.Value)
                            {
                                report.FunctionalAcademicsNumberOfSkippedItems = Convert.ToInt32(reader["FunctionalAcademicsSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.FunctionalAcademicsNumberOfSkippedItems = -1;
                            }
                            if (reader["FunctionalAcademicsGuessedItems"] != DBNull.Value)
                            {
                                report.FunctionalAcademicsNumberOfGuessedItems = Convert.ToInt32(reader["FunctionalAcademicsGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.FunctionalAcademicsNumberOfGuessedItems = -1;
                            }
                            if (reader["HomeLivingScore"] != DBNull.Value)
                            {
                                report.HomeLivingRawScore = Convert.ToInt32(reader["HomeLivingScore"]);
                            }
                            if (reader["HomeLivingSkippedItems"] != DBNull.Value)
                            {
                                report.HomeLivingNumberOfSkippedItems = Convert.ToInt32(reader["HomeLivingSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.HomeLivingNumberOfSkippedItems = -1;
                            }
                            if (reader["HomeLivingGuessedItems"] != DBNull.Value)
                            {
                                report.HomeLivingNumberOfGuessedItems = Convert.ToInt32(reader["HomeLivingGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.HomeLivingNumberOfGuessedItems = -1;
                            }
                            if (reader["HealthAndSafetyScore"] != DBNull.Value)
                            {
                                report.HealthAndSafetyRawScore = Convert.ToInt32(reader["HealthAndSafetyScore"]);
                            }
                            if (reader["HealthAndSafetySkippedItems"] != DBNull.Value)
                            {
                                report.HealthAndSafetyNumberOfSkippedItems = Convert.ToInt32(reader["HealthAndSafetySkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.HealthAndSafetyNumberOfSkippedItems = -1;
                            }
                            if (reader["HealthAndSafetyGuessedItems"] != DBNull.Value)
                            {
                                report.HealthAndSafetyNumberOfGuessedItems = Convert.ToInt32(reader["HealthAndSafetyGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.HealthAndSafetyNumberOfGuessedItems = -1;
                            }
                            if (reader["LeisureScore"] != DBNull.Value)
                            {
                                report.LeisureRawScore = Convert.ToInt32(reader["LeisureScore"]);
                            }
                            if (reader["LeisureSkippedItems"] != DBNull.Value)
                            {
                                report.LeisureNumberOfSkippedItems = Convert.ToInt32(reader["LeisureSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.LeisureNumberOfSkippedItems = -1;
                            }
                            if (reader["LeisureGuessedItems"] != DBNull.Value)
                            {
                                report.LeisureNumberOfGuessedItems = Convert.ToInt32(reader["LeisureGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.LeisureNumberOfGuessedItems = -1;
                            }
                            if (reader["SelfCareScore"] != DBNull.Value)
                            {
                                report.SelfCareRawScore = Convert.ToInt32(reader["SelfCareScore"]);
                            }
                            if (reader["SelfCareSkippedItems"] != DBNull.Value)
                            {
                                report.SelfCareNumberOfSkippedItems = Convert.ToInt32(reader["SelfCareSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SelfCareNumberOfSkippedItems = -1;
                            }
                            if (reader["SelfCareGuessedItems"] != DBNull.Value)
                            {
                                report.SelfCareNumberOfGuessedItems = Convert.ToInt32(reader["SelfCareGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SelfCareNumberOfGuessedItems = -1;
                            }
                            if (reader["SelfDirectionScore"] != DBNull.Value)
                            {
                                report.SelfDirectionRawScore = Convert.ToInt32(reader["SelfDirectionScore"]);
                            }
                            if (reader["SelfDirectionSkippedItems"] != DBNull.Value)
                            {
                                report.SelfDirectionNumberOfSkippedItems = Convert.ToInt32(reader["SelfDirectionSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SelfDirectionNumberOfSkippedItems = -1;
                            }
                            if (reader["SelfDirectionGuessedItems"] != DBNull.Value)
                            {
                                report.SelfDirectionNumberOfGuessedItems = Convert.ToInt32(reader["SelfDirectionGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SelfDirectionNumberOfGuessedItems = -1;
                            }
                            if (reader["SocialScore"] != DBNull.Value)
                            {
                                report.SocialRawScore = Convert.ToInt32(reader["SocialScore"]);
                            }
                            if (reader["SocialSkippedItems"] != DBNull.Value)
                            {
                                report.SocialNumberOfSkippedItems = Convert.ToInt32(reader["SocialSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SocialNumberOfSkippedItems = -1;
                            }
                            if (reader["SocialGuessedItems"] != DBNull.Value)
                            {
                                report.SocialNumberOfGuessedItems = Convert.ToInt32(reader["SocialGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.SocialNumberOfGuessedItems = -1;
                            }
                            if (reader["MotorScore"] != DBNull.Value)
                            {
                                report.MotorRawScore = Convert.ToInt32(reader["MotorScore"]);
                            }
                            if (reader["MotorSkippedItems"] != DBNull.Value)
                            {
                                report.MotorNumberOfSkippedItems = Convert.ToInt32(reader["MotorSkippedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.MotorNumberOfSkippedItems = -1;
                            }
                            if (reader["MotorGuessedItems"] != DBNull.Value)
                            {
                                report.MotorNumberOfGuessedItems = Convert.ToInt32(reader["MotorGuessedItems"]);
                            }
                            else
                            {
                                // we don't want the number of skipped items displayed below
                                // this is to accomodate 2001 gui that has a spurious value stored in the database and the 3/25 gui sends a -1
                                report.MotorNumberOfGuessedItems = -1;
                            }
                            
                            // administration data
                            if (reader["SignificanceLevel"] != DBNull.Value)
                            {
                                report.SignificanceLevel = Convert.ToInt32(reader["SignificanceLevel"]);
                            }
                            if (reader["ConfidenceInterval"] != DBNull.Value)
                            {
                                report.ConfidenceInterval = Convert.ToInt32(reader["ConfidenceInterval"]);
                            }
                            if (reader["ComparisonGroup"] != DBNull.Value)
                            {
                                report.ComparisonGroup = Convert.ToString(reader["ComparisonGroup"]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures while reading the row are passed on here, before any scoring runs.
                    ExceptionHelper.LogAndThrowException(ex);
                }

                // is this report totally unscorable
                report.IsAllUnscorable = noRawScore(report);

                // show this symbol instead of scores when scores cannot be calculated
                report.MissingScoreSymbol = "*";
                // The span markup wraps the same "*" set in MissingScoreSymbol, so the two should
                // change together. The "3 or more items" wording states the same limit tested on
                // the Motor skipped count below.
                report.MissingScoreText = "<span class=\"missingScoreSymbol\">*</span>Adaptive skill areas cannot be scored if no raw score was entered or 3 or more items have been skipped.";

                // we need client info
                AdministrationFormService afs = new AdministrationFormService();
                // The lookup uses the AdministrationFormID read from the row, not the method
                // parameter. If no row was found, it is the model's default. Ethnicity comes only
                // from this second lookup; the query above does not read it.
                ClientModel client = afs.GetClientFromAdministrationForm(report.AdministrationFormID);
                report.Ethnicity = client.Ethnicity;

                // calculate age
                DateTime DOB = System.Convert.ToDateTime(report.DateOfBirth);

                // for scoring, we need age in years, months and days

                // age in years
                int yearsAge = 0;
                int monthsAge = 0;
                int daysAge = 0;
                // The assessment date and date of birth come from the row. If DateOfBirth held no
                // value, Convert.ToDateTime gives DateTime.MinValue, and the age comes out from
                // that.
                AgeCalculationHelper.CalculateClientAge(report.AssessmentDate, DOB, out yearsAge, out monthsAge, out daysAge, false);
                report.clientAgeYears = yearsAge;
                // The age text uses years and months only. Days are computed but not used in this
                // method.
                report.AgeAtTesting = AgeCalculationHelper.GetAgeText(yearsAge, monthsAge);

                // determine which composites can be scored
                ableToScoreGAC(report, yearsAge);
                // Social is judged without age, while GAC, Conceptual and Practical depend on
                // yearsAge. The sums below are computed regardless of these checks.
                ableToScoreConceptual(report, yearsAge);
                ableToScoreSocial(report);
                ableToScorePractical(report, yearsAge);

                // do lookups on the norms tables to determine GAC etc. scores

                // party
                string party = "";
                // FormID selects the party label used as a key in every norms lookup below. An
                // unrecognised FormID leaves party empty. It also matches none of the GAC or
                // Practical branches, so those two sums keep their default.
                switch (report.FormID)
                {
                    case "PPC05": party = "Parent/Primary Caregiver"; break;
                    case "TDP25": party = "Teacher/Daycare Provider"; break;
                    case "P521": party = "Parent"; break;
                    case "T521": party = "Teacher"; break;
                    case "AdultS": party = "Adult-Self"; break;
                    case "AdultO": party = "Adult-Other"; break;
                }

                // scale score age group
                string scaleScoreAgeGroup = "";
                // This age group is for the scaled-score lookups only. The same variable is later
                // overwritten with the norms age group for the composite lookups.
                scaleScoreAgeGroup = getScaledScoreAgeGroup(party, yearsAge, monthsAge);

                // calculate the scaled score for each scale
                report.CommunicationGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "Com", report.CommunicationRawScore, -1);
                report.CommunityUseGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "CU", report.CommunityUseRawScore, -1);
                report.FunctionalAcademicsGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "FA", report.FunctionalAcademicsRawScore, -1);
                report.HomeLivingGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "HLSL", report.HomeLivingRawScore, -1);
                report.HealthAndSafetyGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "HS", report.HealthAndSafetyRawScore, -1);
                report.LeisureGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "LS", report.LeisureRawScore, -1);
                report.SelfCareGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "SC", report.SelfCareRawScore, -1);
                report.SelfDirectionGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "SD", report.SelfDirectionRawScore, -1);
                report.SocialGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "Soc", report.SocialRawScore, -1);
                // Motor is the only scale whose fifth argument is its skipped count. It is -1 when
                // the column was null. All other scales pass a fixed -1.
                report.MotorGACScaledScore = getScaledScores(party, scaleScoreAgeGroup, "WkMo", report.MotorRawScore, report.MotorNumberOfSkippedItems);

                // the scaled score sums for GAC, conceptual, social, practical
                if (report.FormID == "AdultS" || report.FormID == "AdultO" || ((report.FormID == "PPC05") && (yearsAge >= 1)))
                {
                    // Adult forms, and PPC05 from 1 year up, sum all ten scaled scores including
                    // Motor. For example, ten scaled scores of 10 give a sum of 100.
                    report.GACScaledScoreSum = report.CommunicationGACScaledScore + report.CommunityUseGACScaledScore + report.FunctionalAcademicsGACScaledScore 
                        + report.HomeLivingGACScaledScore + report.LeisureGACScaledScore + report.SocialGACScaledScore + report.HealthAndSafetyGACScaledScore 
                        + report.SelfCareGACScaledScore + report.SelfDirectionGACScaledScore + report.MotorGACScaledScore;
                }
                else if (report.FormID == "PPC05" && (yearsAge < 1))
                {
                    // PPC05 under 1 year sums seven scales, leaving out Community Use, Functional
                    // Academics and Home Living. For example, seven scaled scores of 10 give 70.
                    report.GACScaledScoreSum = report.CommunicationGACScaledScore + report.LeisureGACScaledScore + report.SocialGACScaledScore + 
                    report.HealthAndSafetyGACScaledScore 
                        + report.SelfCareGACScaledScore + report.SelfDirectionGACScaledScore + report.MotorGACScaledScore;
                } 
                else if (report.FormID == "TDP25")
                {
                    // TDP25 sums nine scales, leaving out Community Use.
                    report.GACScaledScoreSum = report.CommunicationGACScaledScore + report.FunctionalAcademicsGACScaledScore
                        + report.HomeLivingGACScaledScore + report.LeisureGACScaledScore + report.SocialGACScaledScore + report.HealthAndSafetyGACScaledScore
                        + report.SelfCareGACScaledScore + report.SelfDirectionGACScaledScore + report.MotorGACScaledScore;
                }
                else if (report.FormID == "T521" || report.FormID == "P521")
                {
                    // The 5 to 21 forms sum nine scales, leaving out Motor. This is the only GAC
                    // branch without Motor.
                    report.GACScaledScoreSum = report.CommunicationGACScaledScore + report.CommunityUseGACScaledScore + report.FunctionalAcademicsGACScaledScore + report.HomeLivingGACScaledScore
                        + report.LeisureGACScaledScore + report.SocialGACScaledScore + report.HealthAndSafetyGACScaledScore + report.SelfCareGACScaledScore + report.SelfDirectionGACScaledScore;
                }

                // Conceptual
                if (report.FormID == "PPC05" && yearsAge < 1)
                {
                    // PPC05 under 1 year leaves Functional Academics out of Conceptual. Every
                    // other FormID, including an unrecognised one, takes the three-scale sum
                    // below. Social is Leisure plus Social for every form.
                    report.ConceptualScaledScoreSum = report.CommunicationGACScaledScore + report.SelfDirectionGACScaledScore;
                } else
                {
                    report.ConceptualScaledScoreSum = report.CommunicationGACScaledScore + report.FunctionalAcademicsGACScaledScore + report.SelfDirectionGACScaledScore;
                }

                // Social
                report.SocialScaledScoreSum = report.LeisureGACScaledScore + report.SocialGACScaledScore;

                // Practical
                if (report.FormID == "T521" || report.FormID == "P521" || ((report.FormID == "PPC05") && (yearsAge >= 1)))
                {
                    // These forms use four scales for Practical.
                    report.PracticalScaledScoreSum = report.CommunityUseGACScaledScore + report.HomeLivingGACScaledScore + 
                        report.HealthAndSafetyGACScaledScore + report.SelfCareGACScaledScore;
                }
                else if (report.FormID == "TDP25")
                {
                    // TDP25 leaves Community Use out of Practical.
                    report.PracticalScaledScoreSum = report.HomeLivingGACScaledScore + report.HealthAndSafetyGACScaledScore + report.SelfCareGACScaledScore;
                }
                else if (report.FormID == "AdultS" || report.FormID == "AdultO")
                {
                    // Adult forms add Motor to Practical, giving five scales. Motor is summed here
                    // and in the adult GAC whichever composite name is chosen below.
                    report.PracticalScaledScoreSum = report.CommunityUseGACScaledScore + report.HomeLivingGACScaledScore + report.HealthAndSafetyGACScaledScore 
                        + report.SelfCareGACScaledScore + report.MotorGACScaledScore;
                }
                else if (report.FormID == "PPC05" && (yearsAge < 1))
                {
                    // PPC05 under 1 year uses only Health and Safety plus Self Care.
                    report.PracticalScaledScoreSum = report.HealthAndSafetyGACScaledScore + report.SelfCareGACScaledScore;
                }

                // do snapshot lookups
                scaleScoreAgeGroup = getNormsAgeGroup(party, yearsAge, monthsAge);

                // composite scores
                // General Adaptive Composite
                string GACname = "General Adaptive Composite (GAC)";
                // For adult forms, the "with Work" or "without Work" suffix selects which
                // composite row getCompositeScore looks up for GAC and Practical.
                string practicalName = "Practical"; //practical and practicalOptional are the same until adult-self or adult-other
                if (report.FormID == "AdultS" || report.FormID == "AdultO")
                {
                    // Motor counts toward the "with Work" composites only when a Motor raw score
                    // is present and fewer than 3 Motor items were skipped. This matches the "3 or
                    // more items" rule in MissingScoreText. A null MotorSkippedItems column was
                    // stored as -1 above, which also satisfies the < 3 test.
                    if (report.MotorRawScore != null && report.MotorNumberOfSkippedItems != null && report.MotorNumberOfSkippedItems < 3)
                    {
                        GACname = "General Adaptive Composite (GAC) with Work";
                        practicalName = "Practical with Work";
                    }
                    else
                    {
                        GACname = "General Adaptive Composite (GAC) without Work";
                        practicalName = "Practical without Work";
                    }
                }
                // scaleScoreAgeGroup was reassigned from getNormsAgeGroup just above, so these
                // composite lookups use the norms age group, not the scaled-score one. The scaled
                // scores must stay computed before that reassignment. A null StandardScore becomes
                // 0 under Convert.ToInt32.
                CompositeScoreModel csmGAC = getCompositeScore(party, scaleScoreAgeGroup, GACname, report.GACScaledScoreSum);
                report.GACStandardScore = System.Convert.ToInt32(csmGAC.StandardScore);
                CompositeScoreModel csmConceptual = getCompositeScore(party, scaleScoreAgeGroup, "Conceptual", report.ConceptualScaledScoreSum);
                report.ConceptualStandardScore = System.Convert.ToInt32(csmConceptual.StandardScore);
                CompositeScoreModel csmSocial = getCompositeScore(party, scaleScoreAgeGroup, "Social", report.SocialScaledScoreSum);
                report.SocialStandardScore = System.Convert.ToInt32(csmSocial.StandardScore);
                CompositeScoreModel csmPractical = getCompositeScore(party, scaleScoreAgeGroup, practicalName, report.PracticalScaledScoreSum);
                report.PracticalStandardScore = System.Convert.ToInt32(csmPractical.StandardScore);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Reached with a partly filled report only when ExceptionHelper.LogAndThrowException
            // returns instead of throwing.
            return report;
        }
    }
}

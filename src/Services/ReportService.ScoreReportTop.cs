/*
 * Fills the top section of a score report by replacing curly-brace placeholders in a template
 * string with client details, rater details and per-area raw score values from a ReportModel, then
 * returns the edited string. Each substitution is a whole-string Replace run in sequence, so later
 * steps also see text that earlier steps inserted. Missing data becomes empty text, whether it is
 * a "[Not Specified]" choice, a null field, or a score count that is null or -1. A flag on the
 * model then picks the first page's wrapper class and a display value, and any exception is passed
 * to ExceptionHelper.LogAndThrowException.
 */
using System.Windows;
using System;
using Dravitec.Models;
using Dravitec.Helpers;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// The result is built by reassigning the local bodyString, and the caller's string is left
        /// unchanged because strings are immutable. Form name and age group come from the
        /// parameters. Age at testing comes from ClientAgeYears and ClientAgeMonths. The current
        /// age is recomputed from model.DateOfBirth.
        /// </summary>
        public string replaceScoreReportTop(string bodyString, ReportModel model, string form, string ageGroup
            , DateTime dateOfBirth, int ClientAgeYears, int ClientAgeMonths, int ClientAgeDays,string formType)
        {
            // A single handler covers every step, so a failure anywhere, such as the date
            // conversion, goes through the same logging call.
            try
            {
                // Named and numbered placeholders get the same value, so a template can use either
                // "{FormName}" or "{0}". Because the steps run in order, a form name that itself
                // contains "{1}" or "{FormAge}" would be replaced by ageGroup a few lines later.
                bodyString = bodyString.Replace("{FormName}", form);
                bodyString = bodyString.Replace("{0}", form);
                bodyString = bodyString.Replace("{FormAge}", ageGroup);
                bodyString = bodyString.Replace("{1}", ageGroup);
                // A null middle initial gives "First Last". Otherwise the initial gets a period:
                // FirstName "A", MiddleInitial "B" and LastName "C" give "A B. C". An empty-string
                // initial is not null, so it yields "A . C".
                bodyString = bodyString.Replace("{ClientName}"
                    , model.MiddleInitial == null ? model.FirstName + " " + model.LastName : model.FirstName + " " + model.MiddleInitial + ". " + model.LastName);
                // String.Replace with a null replacement removes the placeholder, so null text
                // fields such as AlternateClientID simply disappear from the output.
                bodyString = bodyString.Replace("{ClientAlternateID}", model.AlternateClientID);
                bodyString = bodyString.Replace("{Gender}", model.Gender);
                bodyString = bodyString.Replace("{DateOfBirth}", DateControlHelper.getDateDisplayFormat(model.DateOfBirth));

                // If the conversion fails, the exception goes to the catch block and no later
                // placeholders are filled.
                DateTime dob = Convert.ToDateTime(model.DateOfBirth);
                int actualYears = 0, actualMonths = 0;
                int actualDays = 0;

                // Age is measured against DateTime.Today, so the same report generated on a later
                // day can show a different {TodayAge}.
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, dob, out actualYears, out actualMonths, out actualDays, false);
                string actualAge = AgeCalculationHelper.GetAgeText(actualYears, actualMonths);

                bodyString = bodyString.Replace("{TodayAge}", actualAge);

                // Age at testing comes from the caller's years and months, so it stays fixed while
                // {TodayAge} moves. Neither text includes days.
                string age = AgeCalculationHelper.GetAgeText(ClientAgeYears, ClientAgeMonths);
                bodyString = bodyString.Replace("{AgeAtTesting}", age);
                // "[Not Specified]" maps to empty text only for Grade, State, Relationship and
                // NumberOfSiblings. Other fields, such as School and City, pass through as stored.
                bodyString = bodyString.Replace("{Grade}", model.Grade == "[Not Specified]" ? "" : model.Grade);
                bodyString = bodyString.Replace("{School}", model.School);
                bodyString = bodyString.Replace("{City}", model.City);
                bodyString = bodyString.Replace("{State}", model.State == "[Not Specified]" ? "" : model.State);
                // The null check avoids printing a null value: 12 becomes "12" and null becomes
                // "".
                bodyString = bodyString.Replace("{YearsOfEducation}", model.EducationInYears == null ? "" : model.EducationInYears.ToString());
                bodyString = bodyString.Replace("{Ethnicity}", model.Ethnicity == null ? "" : model.Ethnicity);
                bodyString = bodyString.Replace("{Occupation}", model.Occupation);
                string EmploymentStatus = model.EmploymentStatus;
                // "[Not Specified]" gives empty text. "Other" with a non-empty description shows
                // the description instead. "Other" with an empty description keeps the word
                // "Other". A null description is not equal to "", so it is chosen, and the Replace
                // then removes the placeholder. Any other status is used unchanged.
                if (EmploymentStatus == "[Not Specified]")
                    EmploymentStatus = "";
                else if (EmploymentStatus == "Other" && model.EmploymentStatusDescription != "")
                    EmploymentStatus = model.EmploymentStatusDescription;
                bodyString = bodyString.Replace("{EmploymentStatus}", EmploymentStatus);
                bodyString = bodyString.Replace("{DisablingCondition}", model.AnyDisablingConditionsDescription);
                bodyString = bodyString.Replace("{AltClientId}", model.AlternateClientID);
                // In C#, concatenating null yields empty text, so missing rater names produce a
                // lone space rather than an error.
                bodyString = bodyString.Replace("{RaterName}", model.RaterFirstName + " " + model.RaterLastName);
                // A null age gives empty text; otherwise " years" is appended, so 35 becomes "35
                // years".
                bodyString = bodyString.Replace("{RaterAge}",  model.RaterAge == null ?"": (model.RaterAge +" years"));
                bodyString = bodyString.Replace("{RaterOccupation}", model.RaterOccupation);
                bodyString = bodyString.Replace("{NumberOfYearsWithStudent}", model.TeacherDurationToTheChild);
                bodyString = bodyString.Replace("{NumberOfYearsAsATeacher}", model.NumberOfYearsAsTeacher.ToString());
                bodyString = bodyString.Replace("{Subjects}", model.SubjectTeach);
                bodyString = bodyString.Replace("{AssessmentProfessional}", model.AssessmentProfessional);
                string Relationship = model.RelationshipToClient;
                bodyString = bodyString.Replace("{Relationship}", Relationship == "[Not Specified]" ? "" : Relationship);
                bodyString = bodyString.Replace("{RelationshipDescribe}", model.RelationshipToClientDescription);
                bodyString = bodyString.Replace("{NumberOfSiblings}", model.NumberOfSiblingsAtHome == "[Not Specified]" ? "" : model.NumberOfSiblingsAtHome);
                // Every score-area placeholder treats null and -1 alike, because (x ?? -1) == -1
                // merges the two cases. Null and -1 give "", while 0 gives "0" and 17 gives "17".
                bodyString = bodyString.Replace("{CommunicationRawScoreTable}", (model.CommunicationRawScore ?? -1) == -1 ? "" : model.CommunicationRawScore.ToString());
                bodyString = bodyString.Replace("{CommunicationSkippedItems}", (model.CommunicationNumberOfSkippedItems ?? -1) == -1 ? "" : model.CommunicationNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{CommunicationGuessedItems}", (model.CommunicationNumberOfGuessedItems ?? -1) == -1 ? "" : model.CommunicationNumberOfGuessedItems.ToString());
                bodyString = bodyString.Replace("{CommunityUseRawScoreTable}", (model.CommunityUseRawScore ?? -1) == -1 ? "" : model.CommunityUseRawScore.ToString());
                bodyString = bodyString.Replace("{CommunityUseSkippedItems}", (model.CommunityUseNumberOfSkippedItems ?? -1) == -1 ? "" : model.CommunityUseNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{CommunityUseGuessedItems}", (model.CommunityUseNumberOfGuessedItems ?? -1) == -1 ? "" : model.CommunityUseNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{FunctionalAcademicsRawScoreTable}", (model.FunctionalAcademicsRawScore ?? -1) == -1 ? "" : model.FunctionalAcademicsRawScore.ToString());
                bodyString = bodyString.Replace("{FunctionalAcademicsSkippedItems}", (model.FunctionalAcademicsNumberOfSkippedItems ?? -1) == -1 ? "" : model.FunctionalAcademicsNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{FunctionalAcademicsGuessedItems}", (model.FunctionalAcademicsNumberOfGuessedItems ?? -1) == -1 ? "" : model.FunctionalAcademicsNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{HomeLivingRawScoreTable}", (model.HomeLivingRawScore ?? -1) == -1 ? "" : model.HomeLivingRawScore.ToString());
                bodyString = bodyString.Replace("{SchoolLivingRawScoreTable}", (model.HomeLivingRawScore ?? -1) == -1 ? "" : model.HomeLivingRawScore.ToString());
                // The combined home/school skipped and guessed counts are read from the HomeLiving
                // fields.
                bodyString = bodyString.Replace("{HomeSchoolLivingSkippedItems}", (model.HomeLivingNumberOfSkippedItems ?? -1) == -1 ? "" : model.HomeLivingNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{HomeSchoolLivingGuessedItems}", (model.HomeLivingNumberOfGuessedItems ?? -1) == -1 ? "" : model.HomeLivingNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{HealthAndSafetyRawScoreTable}", (model.HealthAndSafetyRawScore ?? -1) == -1 ? "" : model.HealthAndSafetyRawScore.ToString());
                bodyString = bodyString.Replace("{HealthAndSafetySkippedItems}", (model.HealthAndSafetyNumberOfSkippedItems ?? -1) == -1 ? "" : model.HealthAndSafetyNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{HealthAndSafetyGuessedItems}", (model.HealthAndSafetyNumberOfGuessedItems ?? -1) == -1 ? "" : model.HealthAndSafetyNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{LeisureRawScoreTable}", (model.LeisureRawScore ?? -1) == -1 ? "" : model.LeisureRawScore.ToString());
                bodyString = bodyString.Replace("{LeisureSkippedItems}", (model.LeisureNumberOfSkippedItems ?? -1) == -1 ? "" : model.LeisureNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{LeisureGuessedItems}", (model.LeisureNumberOfGuessedItems ?? -1) == -1 ? "" : model.LeisureNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{SelfCareRawScoreTable}", (model.SelfCareRawScore ?? -1) == -1 ? "" : model.SelfCareRawScore.ToString());
                bodyString = bodyString.Replace("{SelfCareSkippedItems}", (model.SelfCareNumberOfSkippedItems ?? -1) == -1 ? "" : model.SelfCareNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{SelfCareGuessedItems}", (model.SelfCareNumberOfGuessedItems ?? -1) == -1 ? "" : model.SelfCareNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{SelfDirectionRawScoreTable}", (model.SelfDirectionRawScore ?? -1) == -1 ? "" : model.SelfDirectionRawScore.ToString());
                bodyString = bodyString.Replace("{SelfDirectionSkippedItems}", (model.SelfDirectionNumberOfSkippedItems ?? -1) == -1 ? "" : model.SelfDirectionNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{SelfDirectionGuessedItems}", (model.SelfDirectionNumberOfGuessedItems ?? -1) == -1 ? "" : model.SelfDirectionNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{SocialRawScoreTable}", (model.SocialRawScore ?? -1) == -1 ? "" : model.SocialRawScore.ToString());
                bodyString = bodyString.Replace("{SocialSkippedItems}", (model.SocialNumberOfSkippedItems ?? -1) == -1 ? "" : model.SocialNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{SocialGuessedItems}", (model.SocialNumberOfGuessedItems ?? -1) == -1 ? "" : model.SocialNumberOfGuessedItems.ToString());

                bodyString = bodyString.Replace("{MotorRawScoreTable}", (model.MotorRawScore ?? -1) == -1 ? "" : model.MotorRawScore.ToString());

                bodyString = bodyString.Replace("{WorkRawScoreTable}", (model.MotorRawScore ?? -1) == -1 ? "" : model.MotorRawScore.ToString());

                // The combined work/motor skipped and guessed counts are read from the Motor
                // fields.
                bodyString = bodyString.Replace("{WorkMotorSkippedItems}", (model.MotorNumberOfSkippedItems ?? -1) == -1 ? "" : model.MotorNumberOfSkippedItems.ToString());
                bodyString = bodyString.Replace("{WorkMotorGuessedItems}", (model.MotorNumberOfGuessedItems ?? -1) == -1 ? "" : model.MotorNumberOfGuessedItems.ToString());

                // "{FirstPageDiv}" becomes a class name and "{IsAllUnscorable}" becomes "none" or
                // "block", so the template can hide a section when nothing is scorable. The
                // explanatory note is filled only in this branch.
                if (model.IsAllUnscorable)
                {
                    bodyString = bodyString.Replace("{FirstPageDiv}", "lastPageDiv");
                    bodyString = bodyString.Replace("{IsAllUnscorable}", "none");
                    bodyString = bodyString.Replace("{MissingScoreText}", "NOTE: No scores can be generated for the ABAS-3 Scoring Report because too many raw score entries are missing or too many scales have 3 or more skipped items.");
                }
                else
                {
                    // {MissingScoreText} is not touched in this branch.
                    bodyString = bodyString.Replace("{FirstPageDiv}", "pageDiv");
                    bodyString = bodyString.Replace("{IsAllUnscorable}", "block");
                }
            }
            catch (Exception ex)
            {
                // If this helper returns instead of throwing, execution falls through to the
                // return and hands back the string with only the substitutions made before the
                // failure.
                ExceptionHelper.LogAndThrowException(ex);
            }
            return bodyString;
        }
    }
}

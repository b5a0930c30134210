/*
 * Builds an interpretive report as an HTML file from templates and looks up interpretive text from
 * a database table. GenerateInterpretiveReportHtml reads a main template and a form-specific
 * scoring bottom template. It fills the bottom through replaceScoreReportBottom and embeds it at
 * {scorereport}. It then replaces the remaining placeholders with values from the model and score
 * form and writes the result next to the executing assembly. The two getInterpretiveText methods
 * query DRAVITEC_InterpretiveReport by form and key and differ only in how they pad or wrap the
 * text. The folder paths are instance fields computed once per ReportService from the assembly
 * location.
 */
using System;
using System.Text;
using Dravitec.Models;
using Dravitec.Helpers;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Windows;


namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Each folder is the directory of the executing assembly plus a backslash-separated
        /// subpath, so the paths assume Windows separators. Templates are read from
        /// Content\Templates. Finished reports go straight into the assembly directory, while
        /// tempFolder and viewFolder point at temp and reports beneath it.
        /// </summary>
        private string templateFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Content\Templates\";
        private string outputFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";
        private string tempFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\temp\";
        private string viewFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\reports\";

        public ReportService()
        {

        }

        /// <summary>
        /// Returns only the file name of the written report, not its full path; callers combine it
        /// with the output folder. Templates are filled by plain string replacement, so each
        /// placeholder must appear in the template exactly as spelled here. A placeholder with no
        /// matching line stays in the output verbatim.
        /// </summary>
        public string GenerateInterpretiveReportHtml(InterpretiveReportModel model, ReportModel scoreForm)
        {
            // Starts empty so that, if the catch block returns instead of rethrowing before the
            // name is built, the method returns an empty name.
            string InterpretiveFileName = "";

            try
            {
                // For example, FormType "T521" and FormID 42 give
                // "interpretive_report_T521_42.html", so a new report for the same form overwrites
                // the previous one.
                InterpretiveFileName = "interpretive_report_" + model.FormType + "_" + model.FormID + ".html";
                string fullName = templateFolder + @"InterpretiveReport.html";
                // The bottom template name is derived from the main one: "InterpretiveReport.html"
                // becomes "ScoringReport.html" and then, for FormType "PPC05",
                // "ScoringReportPPC05Bottom.html". Each form type therefore needs its own bottom
                // file in the template folder.
                string fullNameBottom = fullName.Replace("Interpretive", "Scoring").Replace(".html", model.FormType + "Bottom.html");

                // ReadAllText throws if the template is missing; the catch block below passes that
                // exception to the logging helper.
                string InterpretiveContent = File.ReadAllText(fullName);
                string ExamineeType = null;

                InterpretiveContent = InterpretiveContent.Replace("{formtype}", model.FormType);
                // GetExamineeHtml returns the examinee section and also sets ExamineeType through
                // its out parameter. That value is read on the next line, so this call must come
                // first.
                InterpretiveContent = InterpretiveContent.Replace("{examinee-section}", GetExamineeHtml(model.FormType, out ExamineeType));
                InterpretiveContent = InterpretiveContent.Replace("{assessment-info-section}", GetAssessmentInfoHtml());
                // Adult forms always read "individual"; other forms use the lowercased examinee
                // type from the previous call.
                InterpretiveContent = InterpretiveContent.Replace("{examinee}", (model.FormType == "AdultS" || model.FormType == "AdultO" ? "individual" : ExamineeType.ToLower()));
                InterpretiveContent = InterpretiveContent.Replace("{Footer}", this.getFooterText());

                // The switch fills only the labels, stars and display flags that differ for a form
                // type. The values "none", "table" and "block" used in this method are CSS display
                // values, so they show or hide sections of the template.
                switch (model.FormType)
				{
                    case "PPC05":
                        InterpretiveContent = InterpretiveContent.Replace("{CU-Star}", "*");
                        InterpretiveContent = InterpretiveContent.Replace("{FA-Star}", "*");
                        InterpretiveContent = InterpretiveContent.Replace("{HLSL-Star}", "*");
                        InterpretiveContent = InterpretiveContent.Replace("{WKMO-label}", "Motor");
                        InterpretiveContent = InterpretiveContent.Replace("{FA-label}", "Functional Pre-Academics");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRaterOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRespondentOccupation}", "table");
                        InterpretiveContent = InterpretiveContent.Replace("{displayTeacherOccupation}", "none");
                        break;
                    case "P521":
                        InterpretiveContent = InterpretiveContent.Replace("{displayRaterOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRespondentOccupation}", "table");
                        InterpretiveContent = InterpretiveContent.Replace("{displayTeacherOccupation}", "none");
                        break;
                    case "TDP25":
                        InterpretiveContent = InterpretiveContent.Replace("{HLSL-label}", "School Living");
                        InterpretiveContent = InterpretiveContent.Replace("{TDP25display}", "None;");
                        InterpretiveContent = InterpretiveContent.Replace("{WKMO-label}", "Motor");
                        InterpretiveContent = InterpretiveContent.Replace("{FA-label}", "Functional Pre-Academics");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRaterOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRespondentOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayTeacherOccupation}", "table");
                        break;
                    case "T521":
                        InterpretiveContent = InterpretiveContent.Replace("{HLSL-label}", "School Living");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRaterOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRespondentOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayTeacherOccupation}", "table");
                        break;
                    case "AdultO":
                    case "AdultS":
                        InterpretiveContent = InterpretiveContent.Replace("{displayRaterOccupation}", "table");
                        InterpretiveContent = InterpretiveContent.Replace("{displayRespondentOccupation}", "none");
                        InterpretiveContent = InterpretiveContent.Replace("{displayTeacherOccupation}", "none");
                        break;
                    default:
                        break;
                }

                

                // These defaults must run after the switch. Replace finds nothing once a case has
                // filled a placeholder, so only the ones the case left alone take the default. For
                // example, TDP25 keeps "School Living", while PPC05, which sets no HLSL label,
                // gets "Home Living". Forms in the default branch get every default here.
                InterpretiveContent = InterpretiveContent.Replace("{HLSL-label}", "Home Living");
                InterpretiveContent = InterpretiveContent.Replace("{WKMO-label}", "Work");
                InterpretiveContent = InterpretiveContent.Replace("{FA-label}", "Functional Academics");
                InterpretiveContent = InterpretiveContent.Replace("{TDP25display}", "");
                InterpretiveContent = InterpretiveContent.Replace("{CU-Star}", "");
                InterpretiveContent = InterpretiveContent.Replace("{FA-Star}", "");
                InterpretiveContent = InterpretiveContent.Replace("{HLSL-Star}", "");

                


                // The bottom is filled separately and inserted before the model fields below are
                // replaced. Any model placeholders it contains, such as {ColorCode} or {FormName},
                // are therefore filled along with the main template.
                var scoreReportTemplate = File.ReadAllText(fullNameBottom);
                // Convert.ToDateTime throws FormatException for an unparsable date of birth, which
                // aborts the whole report.
                scoreReportTemplate = replaceScoreReportBottom(scoreReportTemplate, scoreForm, model.FormName, model.FormType, model.ScoringAgeGroup, Convert.ToDateTime(model.ScoringDateOfBirth), model.ClientAgeYears, model.ClientAgeMonths, model.ClientAgeDays);
                InterpretiveContent = InterpretiveContent.Replace("{scorereport}", scoreReportTemplate);

                InterpretiveContent = InterpretiveContent.Replace("{ColorCode}", model.ColorCode);
                InterpretiveContent = InterpretiveContent.Replace("{ColorCodeLight}", model.ColorCodeLight);
                // The infant warning appears only on PPC05 reports; every other form has the
                // placeholder removed.
                if (model.FormType == "PPC05")
                {
                    InterpretiveContent = InterpretiveContent.Replace("{infantWarning}", model.InfantWarning);
                }
                else
                {
                    InterpretiveContent = InterpretiveContent.Replace("{infantWarning}", "");
                }
                InterpretiveContent = InterpretiveContent.Replace("{FormName}", model.FormName);
                InterpretiveContent = InterpretiveContent.Replace("{AgeGroup}", model.AgeGroup);
                InterpretiveContent = InterpretiveContent.Replace("{FirstName}", model.FirstName);
                InterpretiveContent = InterpretiveContent.Replace("{ClientName}", model.ClientName);
                InterpretiveContent = InterpretiveContent.Replace("{AltClientId}", model.AlternateClientID);
                InterpretiveContent = InterpretiveContent.Replace("{DateOfBirth}", model.DateOfBirth);
                InterpretiveContent = InterpretiveContent.Replace("{TodayAge}", model.AgeToday);
                InterpretiveContent = InterpretiveContent.Replace("{AgeAtTesting}", model.AgeAtTesting);
                InterpretiveContent = InterpretiveContent.Replace("{Gender}", model.Gender);
                // Passing null as the replacement to String.Replace removes the placeholder, so
                // null fields elsewhere in this method also render as blank.
                InterpretiveContent = InterpretiveContent.Replace("{Ethnicity}", (model.Ethnicity == null ? "" : model.Ethnicity));
                // Both "[Not Specified]" and an empty grade render as blank; any other grade is
                // inserted unchanged.
                InterpretiveContent = InterpretiveContent.Replace("{Grade}", (model.Grade == "[Not Specified]" ? "" : (model.Grade == "" ? "" : model.Grade)));
                InterpretiveContent = InterpretiveContent.Replace("{City}", model.City);
                InterpretiveContent = InterpretiveContent.Replace("{State}", (model.State == "[Not Specified]" ? "" : model.State));
                InterpretiveContent = InterpretiveContent.Replace("{School}", model.School);
                InterpretiveContent = InterpretiveContent.Replace("{DisablingCondition}", model.DisablingCondition);
                InterpretiveContent = InterpretiveContent.Replace("{YearsOfEducation}", model.EducationInYears);
                InterpretiveContent = InterpretiveContent.Replace("{Occupation}", model.Occupation);

                // "[Not Specified]" becomes blank. "Other" is replaced by the free-text
                // description when that text is not empty; otherwise "Other" itself is shown.
                String EmploymentStatus = scoreForm.EmploymentStatus;
                if (EmploymentStatus == "[Not Specified]")
                {EmploymentStatus = "";}
                else if (EmploymentStatus == "Other" && scoreForm.EmploymentStatusDescription != "")
                {
                    EmploymentStatus = scoreForm.EmploymentStatusDescription;
                }
                
                InterpretiveContent = InterpretiveContent.Replace("{EmploymentStatus}", EmploymentStatus);
                InterpretiveContent = InterpretiveContent.Replace("{DateOfAssessment}", model.DateOfAssessment);
                InterpretiveContent = InterpretiveContent.Replace("{DateOfReport}", model.DateOfReport);

                // Only AdultS reports clear the respondent name, occupation and relationship. All
                // other forms fill them from the model and score form.
                if (model.FormType == "AdultS")
                {
                    InterpretiveContent = InterpretiveContent.Replace("{Respondent}", "");
                    InterpretiveContent = InterpretiveContent.Replace("{RespondentOccupation}", "");
                    InterpretiveContent = InterpretiveContent.Replace("{Relationship}", "");
                }
                else
                {
                    InterpretiveContent = InterpretiveContent.Replace("{Respondent}", model.Respondent);
                    // Teacher forms TDP25 and T521 always show "Teacher" as the respondent
                    // occupation, whatever the model holds.
                    InterpretiveContent = ((model.FormType == "TDP25" || model.FormType == "T521") ? InterpretiveContent.Replace("{RespondentOccupation}", "Teacher") : InterpretiveContent.Replace("{RespondentOccupation}", model.RespondentOccupation));
                    string relationship = scoreForm.RelationshipToClient;
                    // "[Not Specified]" becomes blank. For "Other" or "Other service provider", a
                    // non-null description replaces the label, so an empty description yields a
                    // blank relationship.
                    if (scoreForm.RelationshipToClient == "[Not Specified]")
                    {
                        relationship = "";
                    }
                    if (scoreForm.RelationshipToClient == "Other" || scoreForm.RelationshipToClient == "Other service provider")
                    {
                        if (scoreForm.RelationshipToClientDescription != null)
                        {
                            relationship = scoreForm.RelationshipToClientDescription;
                        }
                    }
                    InterpretiveContent = InterpretiveContent.Replace("{Relationship}", relationship);
                }

                // These and the later result fields are inserted as the model holds them, so any
                // HTML they contain goes into the report as markup.
                InterpretiveContent = InterpretiveContent.Replace("{IntelligenceAssessmentResults}", model.IntelligenceAssessmentResults);
                InterpretiveContent = InterpretiveContent.Replace("{ReasonForReferral}", model.ReasonForReferral);
                InterpretiveContent = InterpretiveContent.Replace("{BackgroundInformation}", model.BackgroundInformation);

                // -1 marks a score with no value and renders as an empty cell; any other value is
                // printed. For example, a raw score of 12 shows "12", while -1 shows nothing. The
                // same rule applies to every raw, skipped and guessed count below.
                InterpretiveContent = InterpretiveContent.Replace("{CommunicationRawScore}", (model.CommunicationRawScore == -1 && model.CommunicationRawScore != null) ? "" : model.CommunicationRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{CommunicationSkippedItems}", (model.CommunicationSkippedItems == -1 && model.CommunicationSkippedItems != null) ? "" : model.CommunicationSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{CommunicationGuessedItems}", (model.CommunicationGuessedItems == -1 && model.CommunicationGuessedItems != null) ? "" : model.CommunicationGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{CommunityUseRawScore}", (model.CommunityUseRawScore == -1 && model.CommunityUseRawScore != null) ? "" : model.CommunityUseRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{CommunityUseSkippedItems}", (model.CommunityUseSkippedItems == -1 && model.CommunityUseSkippedItems != null) ? "" : model.CommunityUseSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{CommunityUseGuessedItems}", (model.CommunityUseGuessedItems == -1 && model.CommunityUseGuessedItems != null) ? "" : model.CommunityUseGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{FunctionalAcademicsRawScore}", (model.FunctionalAcademicsRawScore == -1 && model.FunctionalAcademicsRawScore != null) ? "" : model.FunctionalAcademicsRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{FunctionalAcademicsSkippedItems}", (model.FunctionalAcademicsSkippedItems == -1 && model.FunctionalAcademicsSkippedItems != null) ? "" : model.FunctionalAcademicsSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{FunctionalAcademicsGuessedItems}", (model.FunctionalAcademicsGuessedItems == -1 && model.FunctionalAcademicsGuessedItems != null) ? "" : model.FunctionalAcademicsGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HomeLivingRawScore}", (model.HomeLivingRawScore == -1 && model.HomeLivingRawScore != null) ? "" : model.HomeLivingRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HomeLivingSkippedItems}", (model.HomeLivingSkippedItems == -1 && model.HomeLivingSkippedItems != null) ? "" : model.HomeLivingSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HomeLivingGuessedItems}", (model.HomeLivingGuessedItems == -1 && model.HomeLivingGuessedItems != null) ? "" : model.HomeLivingGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HealthAndSafetyRawScore}", (model.HealthAndSafetyRawScore == -1 && model.HealthAndSafetyRawScore != null) ? "" : model.HealthAndSafetyRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HealthAndSafetySkippedItems}", (model.HealthAndSafetySkippedItems == -1 && model.HealthAndSafetySkippedItems != null) ? "" : model.HealthAndSafetySkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{HealthAndSafetyGuessedItems}", (model.HealthAndSafetyGuessedItems == -1 && model.HealthAndSafetyGuessedItems != null) ? "" : model.HealthAndSafetyGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{LeisureRawScore}", (model.LeisureRawScore == -1 && model.LeisureRawScore != null) ? "" : model.LeisureRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{LeisureSkippedItems}", (model.LeisureSkippedItems == -1 && model.LeisureSkippedItems != null) ? "" : model.LeisureSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{LeisureGuessedItems}", (model.LeisureGuessedItems == -1 && model.LeisureGuessedItems != null) ? "" : model.LeisureGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfCareRawScore}", (model.SelfCareRawScore == -1 && model.SelfCareRawScore != null) ? "" : model.SelfCareRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfCareSkippedItems}", (model.SelfCareSkippedItems == -1 && model.SelfCareSkippedItems != null) ? "" : model.SelfCareSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfCareGuessedItems}", (model.SelfCareGuessedItems == -1 && model.SelfCareGuessedItems != null) ? "" : model.SelfCareGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfDirectionRawScore}", (model.SelfDirectionRawScore == -1 && model.SelfDirectionRawScore != null) ? "" : model.SelfDirectionRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfDirectionSkippedItems}", (model.SelfDirectionSkippedItems == -1 && model.SelfDirectionSkippedItems != null) ? "" : model.SelfDirectionSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SelfDirectionGuessedItems}", (model.SelfDirectionGuessedItems == -1 && model.SelfDirectionGuessedItems != null) ? "" : model.SelfDirectionGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SocialRawScore}", (model.SocialRawScore == -1 && model.SocialRawScore != null) ? "" : model.SocialRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SocialSkippedItems}", (model.SocialSkippedItems == -1 && model.SocialSkippedItems != null) ? "" : model.SocialSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{SocialGuessedItems}", (model.SocialGuessedItems == -1 && model.SocialGuessedItems != null) ? "" : model.SocialGuessedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{WorkRawScore}", (model.WorkRawScore == -1 && model.WorkRawScore != null) ? "" : model.WorkRawScore.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{WorkSkippedItems}", (model.WorkSkippedItems == -1 && model.WorkSkippedItems != null) ? "" : model.WorkSkippedItems.ToString());
                InterpretiveContent = InterpretiveContent.Replace("{WorkGuessedItems}", (model.WorkGuessedItems == -1 && model.WorkGuessedItems != null) ? "" : model.WorkGuessedItems.ToString());

                // noRawScore decides whether the interpretive bottom section is hidden ("none") or
                // shown ("block").
                if (noRawScore(scoreForm) == true)
                {
                    InterpretiveContent = InterpretiveContent.Replace("{DisplayInterpretiveBottom}", "none");
                }
                else
                {
                    InterpretiveContent = InterpretiveContent.Replace("{DisplayInterpretiveBottom}", "block");
                }
                InterpretiveContent = InterpretiveContent.Replace("{ValidityText}", model.ValidityText);
                InterpretiveContent = InterpretiveContent.Replace("{AdaptiveBehaviorCompositeScores}", model.AdaptiveBehaviorCompositeScores);
                InterpretiveContent = InterpretiveContent.Replace("{DiscrepancyComparison}", model.DiscrepancyComparison);
                InterpretiveContent = InterpretiveContent.Replace("{ScatterAdaptiveSkillAreaScaledScore}", model.ScatterAdaptiveSkillAreaResults);
                InterpretiveContent = InterpretiveContent.Replace("{AdaptiveSkillAreaResults}", model.AdaptiveSkillAreaResults);
                InterpretiveContent = InterpretiveContent.Replace("{StrengthandWeakness}", model.StrengthandWeakness);
                InterpretiveContent = InterpretiveContent.Replace("{SummaryOfResults}", model.SummaryOfResults);
                InterpretiveContent = InterpretiveContent.Replace("{SummaryOfIntelligenceAssessmentResults}", model.SummaryOfIntelligenceAssessmentResults);

                // The intelligence summary block is shown only when the flag is exactly true.
                if (model.IsAnySummaryOfIntelligenceAssessmentResults == true)
                {
                    InterpretiveContent = InterpretiveContent.Replace("{IsAnySummaryOfIntelligenceAssessmentResults}", "block"); 
                }
                else
                {
                    InterpretiveContent = InterpretiveContent.Replace("{IsAnySummaryOfIntelligenceAssessmentResults}", "none"); 
                }
                

                //score report bottom piece

                InterpretiveContent = replaceScoreReportBottom(InterpretiveContent, scoreForm, model.FormName, model.FormType, model.ScoringAgeGroup, Convert.ToDateTime(model.ScoringDateOfBirth), model.ClientAgeYears, model.ClientAgeMonths, model.ClientAgeDays);

               

                // Any existing report of the same name is deleted before the new one is created.
                var outputFileFullName = outputFolder + InterpretiveFileName;
                if (File.Exists(outputFileFullName))
                {
                    File.Delete(outputFileFullName);
                }
                // StreamWriter with Encoding.UTF8 writes a byte-order mark before the text.
                // WriteLine adds one trailing line break after the HTML.
                using (var file = new FileStream(outputFileFullName, FileMode.Create))
                using (var writer = new StreamWriter(file, Encoding.UTF8))
                {
                    writer.WriteLine(InterpretiveContent);
                }

            }
            catch (Exception ex)
            {
                // Exceptions from template reading, filling, date conversion or file writing all
                // reach this helper. The method returns only after it returns.
                Dravitec.Helpers.ExceptionHelper.LogAndThrowException(ex);
            }
            return InterpretiveFileName;

        }

        /// <summary>
        /// Looks up one text fragment by form and key and always ends it with a single space, so
        /// several fragments can be joined into sentences. For example, "Scores are low.  \r\n"
        /// becomes "Scores are low. ". A missing row, or one whose Value is NULL, yields " ".
        /// </summary>
        public string getInterpretiveText(string form, string key)
        {
            string ret = "";
            try
            {
                string query = "SELECT * FROM DRAVITEC_InterpretiveReport ";
                // Key is bracketed because KEY is a reserved word in T-SQL. Both values are passed
                // as parameters, not joined into the query text.
                string tableParm = " WHERE Form = @Form AND [Key] = @Key ";
                using (SqlConnection conn = new SqlConnection(Dravitec.Helpers.SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(query + tableParm, conn))
                {

                    cmd.CommandType = CommandType.Text;
                    // A null form or key is sent as an empty string, so the query runs and simply
                    // matches whatever rows have empty values.
                    cmd.Parameters.AddWithValue("@Form", form ?? "");
                    cmd.Parameters.AddWithValue("@Key", key ?? "");
                    conn.Open();
                    SqlDataReader sdr = cmd.ExecuteReader();

                    // If several rows match, the last one with a non-null Value wins; the order is
                    // whatever the database returns, because the query has no ORDER BY.
                    while (sdr.Read())
                    {
                        if (sdr["Value"] != DBNull.Value) ret = Convert.ToString(sdr["Value"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Dravitec.Helpers.ExceptionHelper.LogAndThrowException(ex);
            }
            return ret.TrimEnd() + " ";
        }

        /// <summary>
        /// Same lookup as getInterpretiveText, but non-empty text is prefixed with markup that
        /// closes the current paragraph, cell and row and opens new ones. The text therefore starts
        /// on a new table row, and the caller must already be inside a
        /// &lt;tr&gt;&lt;td&gt;&lt;p&gt; for the markup to balance.
        /// </summary>
        public string getInterpretiveTextWithNewLine(string form, string key)
        {
            string ret = "";
            try
            {
                string query = "SELECT * FROM DRAVITEC_InterpretiveReport ";
                string tableParm = " WHERE Form = @Form AND [Key] = @Key ";
                using (SqlConnection conn = new SqlConnection(Dravitec.Helpers.SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(query + tableParm, conn))
                {

                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@Form", form ?? "");
                    cmd.Parameters.AddWithValue("@Key", key ?? "");
                    conn.Open();
                    SqlDataReader sdr = cmd.ExecuteReader();

                    while (sdr.Read())
                    {
                        if (sdr["Value"] != DBNull.Value) ret = Convert.ToString(sdr["Value"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Dravitec.Helpers.ExceptionHelper.LogAndThrowException(ex);
            }
            // Empty text returns an empty string with no trailing space and no row markup, so a
            // missing entry adds no blank row. Text of only whitespace is not empty here and still
            // produces a row.
            if (ret == "")
            {
                return ret;
            }
            else
            {
                // For example, "See notes.\n" becomes "</p></td></tr><tr><td><p>See notes. ".
                return @"</p></td></tr><tr><td><p>" + ret.TrimEnd() + " ";
            }
        }

        /// <summary>
        /// Returns an empty string, so the {Footer} placeholder is removed from every report.
        /// </summary>
        public string getFooterText()
        {
            return string.Empty;
        }

    }
}

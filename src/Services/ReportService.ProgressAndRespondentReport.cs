/*
 * Builds two kinds of client reports from HTML templates. GenerateProgressReportHtml reads the
 * ProgressReport.html template from templateFolder and fills its brace-delimited placeholders:
 * first with header fields from the model, then with up to four side-by-side assessment columns.
 * It writes the result into outputFolder and returns only the file name. GenerateRespondentReport
 * loads a model by administration form ID and hands it to GenerateRespondentReportHtml. It then
 * converts the HTML file to PDF and moves the HTML to tempFolder and the PDF to viewFolder before
 * starting the PDF. Both methods pass any exception to ExceptionHelper.LogAndThrowException.
 */
using System;
using System.Linq;
using System.Text;
using Dravitec.Models;
using Dravitec.Helpers;
using System.IO;
using System.Data.SqlClient;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Returns the name of the generated HTML file, not its content or full path; callers must
        /// prefix outputFolder themselves. The template is filled by repeated whole-string Replace
        /// calls. Every placeholder ends in a closing brace, so a shorter one such as {person} or
        /// {ConDoScale1} never matches inside {persons} or {ConDoScaleDash1}, and most replacements
        /// can run in any order. The {MissingScoreText} footnote is the exception.
        /// </summary>
        public String GenerateProgressReportHtml(ProgressReportModel model)
        {
            // Stays empty if the exception occurs before the name is built.
            String fileName = "";

            try
            {
                // The four form IDs make the name; for IDs "A", "B", "C" and "D" it is
                // progress_report_A_B_C_D.html. A null ID concatenates as an empty string, so a
                // null second ID gives progress_report_A__C_D.html.
                fileName = "progress_report_" + model.FormID1 + "_" + model.FormID2 + "_" + model.FormID3 + "_" + model.FormID4 + ".html";
                String templateFileName = templateFolder + "ProgressReport.html";

                String reportContent = File.ReadAllText(templateFileName);

                // string.Replace removes a placeholder when the new value is null, so a null model
                // field leaves a blank rather than the raw placeholder text.
                reportContent = reportContent.Replace("{Footer}", getFooterText());
                reportContent = reportContent.Replace("{FormName}", model.FormName);
                reportContent = reportContent.Replace("{AgeGroup}", model.AgeGroup);
                reportContent = reportContent.Replace("{ClientName}", model.ClientName);
                reportContent = reportContent.Replace("{AlternateClientID}", model.AlternateClientID);
                reportContent = reportContent.Replace("{DateOfReport}", model.DateOfReport);
                reportContent = reportContent.Replace("{DateOfBirth}", model.DateOfBirth);
                reportContent = reportContent.Replace("{Gender}", model.Gender);
                reportContent = reportContent.Replace("{Ethnicity}", model.Ethnicity == null ? "" : model.Ethnicity);

                reportContent = reportContent.Replace("{CUTitle}", model.CUTitle);

                // Fills a CSS display value, so the template row is hidden ("none") only when the
                // form name equals exactly "Teacher/Daycare Provider Form".
                reportContent = reportContent.Replace("{displayCU}", model.FormName == "Teacher/Daycare Provider Form" ? "none" : "table-row");

                
                reportContent = reportContent.Replace("{FATitle}", model.FATitle);
                reportContent = reportContent.Replace("{HLTitle}", model.HLTitle);
                reportContent = reportContent.Replace("{MOTitle}", model.MOTitle);
                reportContent = reportContent.Replace("{InfantWarning}", model.InfantWarning);
                reportContent = reportContent.Replace("{ParentWarning}", model.ParentWarning);
                reportContent = reportContent.Replace("{person}", model.person);
                reportContent = reportContent.Replace("{persons}", model.persons);

                // The template has exactly four assessment columns, numbered 1 to 4. Column i
                // takes entry i-1 of ProgressReportListModel. With two entries, columns 1 and 2
                // are filled and columns 3 and 4 go through the blanking branch. Entries beyond
                // the fourth are ignored.
                for (int i = 1; i <= 4; i++)
                {

                    if (i <= model.ProgressReportListModel.Count())
                    {
                        ReportModel reportModel = model.ProgressReportListModel[i - 1];

                        reportContent = reportContent.Replace("{TestDate" + i + "}", DateControlHelper.getDateDisplayFormat(reportModel.AssessmentDate));
                        reportContent = reportContent.Replace("{AgeAtTesting" + i + "}", reportModel.AgeAtTesting);
                        reportContent = reportContent.Replace("{Respondent" + i + "}", reportModel.RaterFirstName + " " + reportModel.RaterLastName);


                        // Picks the relationship text: "[Not Specified]" becomes blank, and
                        // "Other" or "Other service provider" is replaced by the free-text
                        // description when one exists. Any other value is shown as stored.
                        String relationship = reportModel.RelationshipToClient;
                        if (reportModel.RelationshipToClient == "[Not Specified]")
                        {
                            relationship = "";
                        }
                        if (reportModel.RelationshipToClient == "Other" || reportModel.RelationshipToClient == "Other service provider")
                        {
                            if (reportModel.RelationshipToClientDescription != null)
                            {
                                relationship = reportModel.RelationshipToClientDescription;
                            }
                        }

                        // These four results drive both the footnote marker and whether the domain
                        // and overall standard scores for this column are printed.
                        bool ableToScoreGACValue = ableToScoreGAC(reportModel, reportModel.clientAgeYears);
                        bool ableToScoreConceptualValue = ableToScoreConceptual(reportModel, reportModel.clientAgeYears);
                        bool ableToScoreSocialValue = ableToScoreSocial(reportModel);
                        bool ableToScorePracticalValue = ableToScorePractical(reportModel, reportModel.clientAgeYears);

                        // If any of the four scores can't be computed, the column gets a "*"
                        // marker. The footnote is filled too, but because Replace changes every
                        // occurrence at once, only the first column with a missing score actually
                        // fills {MissingScoreText}. Later columns find no placeholder left.
                        if (ableToScoreGACValue == false || ableToScoreConceptualValue == false || ableToScoreSocialValue == false || ableToScorePracticalValue == false)
                        {
                            reportContent = reportContent.Replace("{MissingScoreText}", "<span class=\"missingScoreSymbol\">*</span>" +  "At least one of the adaptive skill areas necessary for obtaining the domain standard score is not available; therefore the domain standard score is &nbsp&nbsp&nbspnot included in this report.");
                            reportContent = reportContent.Replace("{MissingScoreSymbol" + i + "}", "*");
                        }
                        else
                        {
                            reportContent = reportContent.Replace("{MissingScoreSymbol" + i + "}", "");
                        }

                        // Forms with ID "AdultS" always show "Self", whatever relationship was
                        // stored.
                        reportContent = reportContent.Replace("{Relationship" + i + "}", reportModel.FormID == "AdultS" ? "Self" : relationship);

                        // A raw score is shown only when it exists, its skipped-item count is
                        // known, and fewer than 3 items were skipped. With 2 skipped the score
                        // appears; with 3 or an unknown count the cell is blank. Community Use
                        // also needs clientAgeYears above 0 and a form ID other than "TDP25".
                        // Functional Academics and Home Living also need clientAgeYears above 0.
                        reportContent = reportContent.Replace("{ComRaw" + i + "}", reportModel.CommunicationRawScore.HasValue && (reportModel.CommunicationNumberOfSkippedItems.HasValue && reportModel.CommunicationNumberOfSkippedItems.Value < 3) ? reportModel.CommunicationRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{CURaw" + i + "}", reportModel.CommunityUseRawScore.HasValue && (reportModel.CommunityUseNumberOfSkippedItems.HasValue && reportModel.CommunityUseNumberOfSkippedItems.Value < 3 &&  reportModel.clientAgeYears > 0 && reportModel.FormID != "TDP25") ? reportModel.CommunityUseRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{FARaw" + i + "}", reportModel.FunctionalAcademicsRawScore.HasValue && (reportModel.FunctionalAcademicsNumberOfSkippedItems.HasValue && reportModel.FunctionalAcademicsNumberOfSkippedItems.Value < 3 && reportModel.clientAgeYears > 0) ? reportModel.FunctionalAcademicsRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{HLRaw" + i + "}", reportModel.HomeLivingRawScore.HasValue && (reportModel.HomeLivingNumberOfSkippedItems.HasValue && reportModel.HomeLivingNumberOfSkippedItems.Value < 3 && reportModel.clientAgeYears > 0) ? reportModel.HomeLivingRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{HSRaw" + i + "}", reportModel.HealthAndSafetyRawScore.HasValue && (reportModel.HealthAndSafetyNumberOfSkippedItems.HasValue && reportModel.HealthAndSafetyNumberOfSkippedItems.Value < 3) ? reportModel.HealthAndSafetyRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{LSRaw" + i + "}", reportModel.LeisureRawScore.HasValue && (reportModel.LeisureNumberOfSkippedItems.HasValue && reportModel.LeisureNumberOfSkippedItems.Value < 3) ? reportModel.LeisureRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{SCRaw" + i + "}", reportModel.SelfCareRawScore.HasValue && (reportModel.SelfCareNumberOfSkippedItems.HasValue && reportModel.SelfCareNumberOfSkippedItems.Value < 3) ? reportModel.SelfCareRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{SDRaw" + i + "}", reportModel.SelfDirectionRawScore.HasValue && (reportModel.SelfDirectionNumberOfSkippedItems.HasValue && reportModel.SelfDirectionNumberOfSkippedItems.Value < 3) ? reportModel.SelfDirectionRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{SocRaw" + i + "}", reportModel.SocialRawScore.HasValue && (reportModel.SocialNumberOfSkippedItems.HasValue && reportModel.SocialNumberOfSkippedItems.Value < 3) ? reportModel.SocialRawScore.ToString() : "");
                        reportContent = reportContent.Replace("{MORaw" + i + "}", reportModel.MotorRawScore.HasValue && (reportModel.MotorNumberOfSkippedItems.HasValue && reportModel.MotorNumberOfSkippedItems.Value < 3 ) ? reportModel.MotorRawScore.ToString() : "");

                        // Each scaled score is gated by exactly the same test as its raw score,
                        // which checks the raw score's presence rather than the scaled score's. A
                        // cell therefore shows a scaled value only where the matching raw cell is
                        // filled.
                        reportContent = reportContent.Replace("{ComScale" + i + "}", reportModel.CommunicationRawScore.HasValue && (reportModel.CommunicationNumberOfSkippedItems.HasValue && reportModel.CommunicationNumberOfSkippedItems.Value < 3) ? reportModel.CommunicationGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{CUScale" + i + "}", reportModel.CommunityUseRawScore.HasValue && (reportModel.CommunityUseNumberOfSkippedItems.HasValue && reportModel.CommunityUseNumberOfSkippedItems.Value < 3 && reportModel.clientAgeYears > 0 && reportModel.FormID != "TDP25") ? reportModel.CommunityUseGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{FAScale" + i + "}", reportModel.FunctionalAcademicsRawScore.HasValue && (reportModel.FunctionalAcademicsNumberOfSkippedItems.HasValue && reportModel.FunctionalAcademicsNumberOfSkippedItems.Value < 3 && reportModel.clientAgeYears > 0) ? reportModel.FunctionalAcademicsGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{HLScale" + i + "}", reportModel.HomeLivingRawScore.HasValue && (reportModel.HomeLivingNumberOfSkippedItems.HasValue && reportModel.HomeLivingNumberOfSkippedItems.Value < 3 && reportModel.clientAgeYears > 0) ? reportModel.HomeLivingGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{HSScale" + i + "}", reportModel.HealthAndSafetyRawScore.HasValue && (reportModel.HealthAndSafetyNumberOfSkippedItems.HasValue && reportModel.HealthAndSafetyNumberOfSkippedItems.Value < 3) ? reportModel.HealthAndSafetyGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{LSScale" + i + "}", reportModel.LeisureRawScore.HasValue && (reportModel.LeisureNumberOfSkippedItems.HasValue &&  reportModel.LeisureNumberOfSkippedItems.Value < 3) ? reportModel.LeisureGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{SCScale" + i + "}", reportModel.SelfCareRawScore.HasValue && (reportModel.SelfCareNumberOfSkippedItems.HasValue && reportModel.SelfCareNumberOfSkippedItems.Value < 3 ) ? reportModel.SelfCareGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{SDScale" + i + "}", reportModel.SelfDirectionRawScore.HasValue && (reportModel.SelfDirectionNumberOfSkippedItems.HasValue && reportModel.SelfDirectionNumberOfSkippedItems.Value < 3 ) ? reportModel.SelfDirectionGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{SocScale" + i + "}", reportModel.SocialRawScore.HasValue && (reportModel.SocialNumberOfSkippedItems.HasValue && reportModel.SocialNumberOfSkippedItems.Value < 3) ? reportModel.SocialGACScaledScore.ToString() : "");
                        reportContent = reportContent.Replace("{MOScale" + i + "}", reportModel.MotorRawScore.HasValue && (reportModel.MotorNumberOfSkippedItems.HasValue && reportModel.MotorNumberOfSkippedItems.Value < 3) ? reportModel.MotorGACScaledScore.ToString() : "");

                        // Domain and overall standard scores are printed only when the matching
                        // ableToScore check passed; otherwise the cell is blank.
                        reportContent = reportContent.Replace("{ConDoScale" + i + "}", !ableToScoreConceptualValue ? "" : reportModel.ConceptualStandardScore.ToString());
                        reportContent = reportContent.Replace("{SocDoScale" + i + "}", !ableToScoreSocialValue ? "" : reportModel.SocialStandardScore.ToString());
                        reportContent = reportContent.Replace("{PrDoScale" + i + "}", !ableToScorePracticalValue ? "" : reportModel.PracticalStandardScore.ToString());
                        reportContent = reportContent.Replace("{GACScale" + i + "}", !ableToScoreGACValue ? "" : reportModel.GACStandardScore.ToString());

                        // The Dash placeholders get "-" when the matching standard score is
                        // printed and stay empty when it is not.
                        reportContent = reportContent.Replace("{ConDoScaleDash" + i + "}", ableToScoreConceptualValue == true ? "-" : "");
                        reportContent = reportContent.Replace("{SocDoScaleDash" + i + "}", ableToScoreSocialValue == true ? "-" : "");
                        reportContent = reportContent.Replace("{PrDoScaleDash" + i + "}", ableToScorePracticalValue == true ? "-" : "");
                        reportContent = reportContent.Replace("{GACScaleDash" + i + "}", ableToScoreGACValue == true ? "-" : "");
                    }

                    else
                    {
                        // Column i has no assessment, so every one of its placeholders is cleared.
                        // If any were missed, literal {...} text would remain in the output.
                        reportContent = reportContent.Replace("{TestDate" + i + "}", "");
                        reportContent = reportContent.Replace("{AgeAtTesting" + i + "}", "");
                        reportContent = reportContent.Replace("{Respondent" + i + "}", "");

                        reportContent = reportContent.Replace("{Relationship" + i + "}", "");

                        reportContent = reportContent.Replace("{ComRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{CURaw" + i + "}", "");
                        reportContent = reportContent.Replace("{FARaw" + i + "}", "");
                        reportContent = reportContent.Replace("{HLRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{HSRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{LSRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{SCRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{SDRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{SocRaw" + i + "}", "");
                        reportContent = reportContent.Replace("{MORaw" + i + "}", "");

                        reportContent = reportContent.Replace("{ComScale" + i + "}", "");
                        reportContent = reportContent.Replace("{CUScale" + i + "}", "");
                        reportContent = reportContent.Replace("{FAScale" + i + "}", "");
                        reportContent = reportContent.Replace("{HLScale" + i + "}", "");
                        reportContent = reportContent.Replace("{HSScale" + i + "}", "");
                        reportContent = reportContent.Replace("{LSScale" + i + "}", "");
                        reportContent = reportContent.Replace("{SCScale" + i + "}", "");
                        reportContent = reportContent.Replace("{SDScale" + i + "}", "");
                        reportContent = reportContent.Replace("{SocScale" + i + "}", "");
                        reportContent = reportContent.Replace("{MOScale" + i + "}", "");

                        reportContent = reportContent.Replace("{ConDoScale" + i + "}", "");
                        reportContent = reportContent.Replace("{SocDoScale" + i + "}", "");
                        reportContent = reportContent.Replace("{PrDoScale" + i + "}", "");
                        reportContent = reportContent.Replace("{GACScale" + i + "}", "");
                        reportContent = reportContent.Replace("{ConDoScaleDash" + i + "}", "");
                        reportContent = reportContent.Replace("{SocDoScaleDash" + i + "}", "");
                        reportContent = reportContent.Replace("{PrDoScaleDash" + i + "}", "");
                        reportContent = reportContent.Replace("{GACScaleDash" + i + "}", "");
                       
                    }
                    // Clears the column's marker when neither branch set it, which happens for
                    // unused columns. If the marker was already replaced, the placeholder is gone
                    // and this does nothing.
                    reportContent = reportContent.Replace("{MissingScoreSymbol" + i + "}", "");
                }


                // Runs after the loop, so the footnote survives only when some column had a
                // missing score. Otherwise the placeholder is removed.
                reportContent = reportContent.Replace("{MissingScoreText}", "");

                String strFilename = outputFolder + fileName;
                // Any earlier report for the same four form IDs is deleted before writing, so each
                // run produces a fresh file.
                if (File.Exists(strFilename)) File.Delete(strFilename);

                // Encoding.UTF8 makes StreamWriter emit a byte-order mark before the HTML.
                // WriteLine also adds a trailing newline. Both streams are disposed, flushing the
                // file, before the method returns.
                using (FileStream fs = new FileStream(strFilename, FileMode.Create))
                using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                {
                    w.WriteLine(reportContent);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a missing template or an unwritable output folder, goes
                // through this helper instead of propagating directly.
                ExceptionHelper.LogAndThrowException(ex);
            }

            return fileName;
        }


        /// <summary>
        /// Produces a respondent report PDF for one administration form. The steps run in this
        /// order: build the model, write the HTML, convert it to PDF, move both files out of
        /// outputFolder, then start the PDF from viewFolder. Each step depends on the file left by
        /// the one before it.
        /// </summary>
        public void GenerateRespondentReport(int administrationFormID)
        {
            try
            {

                RespondentReportModel model = getRespondentReportModel(administrationFormID);
                // The returned string is used as a file name inside outputFolder by the calls
                // below.
                string html = GenerateRespondentReportHtml(model);

                String pdfName = "";
                // The PDF's file name comes back through the out parameter. It is then treated as
                // a file in outputFolder, the same folder passed here.
                DosCommandHelper.ConvertHtmlToPdf(html, outputFolder, out pdfName);

                // Both files leave outputFolder: the HTML goes to tempFolder and the PDF to
                // viewFolder, each keeping its name. The PDF must be moved before the
                // Process.Start below, which uses the viewFolder path.
                FileHelper.MoveFile(outputFolder + html, tempFolder, html);
                FileHelper.MoveFile(outputFolder + pdfName, viewFolder, pdfName);

                // Hands the PDF path in viewFolder to Process.Start, so the file is opened on the
                // machine that runs this code.
                System.Diagnostics.Process.Start(viewFolder + pdfName);
            }
            catch (Exception ex)
            {
                // Failures at any step are routed through the same helper as the progress report.
                // Files from steps that already finished are not removed here.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}

/*
 * Builds report HTML for a rated form by filling placeholder tokens in template files, and drives
 * the full interpretive report from data lookup to an opened PDF. GenerateInterpretiveReport
 * fetches score data with GetReportData, builds an InterpretiveReportModel through
 * getInterpretiveReportModel, renders it with GenerateInterpretiveReportHtml, converts the HTML to
 * PDF and moves both files into their folders. getInterpretiveReportModel copies client and form
 * fields into the model and picks titles, colours and age groups by form code. It then runs a
 * chain of text builders, such as getIQTestResults and getReasonForReferral, that fill more model
 * properties in place. GenerateRespondentReportHtml is a separate path that reads one template and
 * writes a filled copy to the output folder. Every method here shares the folder fields of the
 * partial class and hands caught exceptions to ExceptionHelper.LogAndThrowException.
 */
#region Using Directives

using Dravitec.Helpers;
using Dravitec.Models;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

#endregion

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Fills the respondent template with model values, writes the result to the output folder
        /// and returns only the file name, not the path. For example, FormType "P521" and FormID 42
        /// give "rater_report_P521_42.html". Each substitution is a plain String.Replace over the
        /// whole text, so a token is replaced wherever it appears, and a token that the template
        /// lacks is skipped without error.
        /// </summary>
        public string GenerateRespondentReportHtml(RespondentReportModel model)
        {
            // Declared outside the try so it can be returned after the catch. It stays empty if a
            // failure happens before the name is built.
            string htmlFileName = "";

            try
            {
                htmlFileName = "rater_report_" + model.FormType + "_" + model.FormID + ".html";
                // The template path here and the output path below are built by string
                // concatenation, so templateFolder and outputFolder must end with a directory
                // separator.
                string htmlFilePath = templateFolder + @"RespondentReport.html";
                // File.ReadAllText throws if the template is missing or unreadable, which sends
                // control to the catch before any output is written.
                string html = File.ReadAllText(htmlFilePath);

                // The examinee section goes in first. Every later Replace runs over the whole
                // document, so any placeholders carried inside this inserted section are filled as
                // well.
                string exampleeSection = GetExamineeHtml(model.FormType, out string examineeNoteSymbol);
                html = html.Replace("{examinee-section}", exampleeSection);

                html = html.Replace("{Footer}", getFooterText());
                // The two display tokens take opposite CSS display values. For "AdultS" the
                // default rows get "none" and the self-report rows get "table-row"; every other
                // form type gets the reverse.
                html = html.Replace("{displayDefaultText}", model.FormType == "AdultS" ? "none" : "table-row");
                html = html.Replace("{displayAdultSelfText}", model.FormType == "AdultS" ? "table-row" : "none");

                html = html.Replace("{FormName}", model.FormName);
                html = html.Replace("{ageGroup}", model.AgeGroup);

                html = html.Replace("{FirstName}", model.FirstName);
                html = html.Replace("{ClientName}", model.ClientName);
                html = html.Replace("{AlternateClientID}", model.AlternateClientID);
                html = html.Replace("{DateOfReport}", model.DateOfReport);
                html = html.Replace("{DateOfBirth}", model.DateOfBirth);
                html = html.Replace("{TodayAge}", model.AgeToday);
                html = html.Replace("{AgeAtTesting}", model.AgeAtTesting);
                html = html.Replace("{Gender}", model.Gender);
                // A null ethnicity is written as an empty string.
                html = html.Replace("{Ethnicity}", model.Ethnicity == null ? "" : model.Ethnicity);
                html = html.Replace("{YearsOfEducation}", model.YearsOfEducation);
                html = html.Replace("{Occupation}", model.Occupation);
                // The "[Not Specified]" marker is blanked for Grade and State, so the report shows
                // an empty cell instead of the marker text.
                html = html.Replace("{Grade}", model.Grade == "[Not Specified]" ? "" : model.Grade);
                html = html.Replace("{City}", model.City);
                html = html.Replace("{State}", model.State == "[Not Specified]" ? "" : model.State);
                html = html.Replace("{School}", model.School);
                html = html.Replace("{DisablingCondition}", model.DisablingCondition);
                html = html.Replace("{AltClientId}", model.AlternateClientID);

                // Resolves the employment text. The "[Not Specified]" marker becomes empty, and
                // "Other" is swapped for its free-text description when that description is not
                // empty. So "Other" with description "Volunteer" prints "Volunteer", while "Other"
                // with an empty description prints "Other".
                string employmentStatus = model.EmploymentStatus;
                if (employmentStatus == "[Not Specified]")
                    employmentStatus = "";
                else if (employmentStatus == "Other" && model.EmploymentStatusDescription != "")
                    employmentStatus = model.EmploymentStatusDescription;

                html = html.Replace("{EmploymentStatus}", employmentStatus);

                // For TDP25 the CU row is hidden and the CU title is dropped from the overall
                // list. For other forms {CUTitleOverall} becomes the title followed by ", " so it
                // joins the next item in a list sentence.
                html = html.Replace("{displayCU}", model.FormType == "TDP25" ? "none" : "table-row");
                html = html.Replace("{CUTitle}", model.CUTitle);
                html = html.Replace("{CUTitleOverall}", model.FormType == "TDP25" ? "" : model.CUTitle + ", ");
                html = html.Replace("{FATitle}", model.FATitle);
                html = html.Replace("{FAText}", model.FAText);
                html = html.Replace("{HLTitle}", model.HLTitle);
                html = html.Replace("{HLText}", model.HLText);
                html = html.Replace("{MOTitle}", model.MOTitle);
                html = html.Replace("{MOText}", model.MOText);
                html = html.Replace("{InfantWarning}", model.InfantWarning);
                // The Work notes depend on the form type. The two adult forms get an asterisk
                // beside the area and a footnote on when the area is left out. T521 and P521 get a
                // note that Work is outside the composite and domains, and all other forms get
                // nothing for either token.
                html = html.Replace("{WorkSymbol}", model.FormType == "AdultS" || model.FormType == "AdultO" ? "*" : "");
                html = html.Replace("{WorkWarning}",
                    model.FormType == "AdultS" || model.FormType == "AdultO" ? "*The Work adaptive skill area is not included if it was not administered or three or more items were skipped." :
                    model.FormType == "T521" || model.FormType == "P521" ? "Note: Work is not included in the General Adaptive Composite or adaptive domains." : "");

                // The pronoun and person tokens are replaced after the section texts above, such
                // as FAText, HLText and MOText. Any such tokens inside those texts are therefore
                // resolved too, and that relies on this order.
                html = html.Replace("{himselfOrHerself}", model.himselfOrHerself.ToString());
                html = html.Replace("{hisOrHer}", model.hisOrHer.ToString());
                html = html.Replace("{himOrHer}", model.himOrHer.ToString());
                html = html.Replace("{heOrShe}", model.heOrShe.ToString());
                html = html.Replace("{person}", model.person.ToString());
                html = html.Replace("{persons}", model.persons.ToString());
                html = html.Replace("{UppercasePerson}", model.UppercasePerson.ToString());
                // The bar values are inserted as given by the model. Each token ends in a closing
                // brace, so "{ComBar}" never matches inside "{ComBarMissing}", and the two groups
                // can be replaced in either order.
                html = html.Replace("{ComBar}", model.ComBar);
                html = html.Replace("{FABar}", model.FABar);
                html = html.Replace("{SDBar}", model.SDBar);
                html = html.Replace("{LSBar}", model.LSBar);
                html = html.Replace("{SocBar}", model.SocBar);
                html = html.Replace("{CUBar}", model.CUBar);
                html = html.Replace("{HLBar}", model.HLBar);
                html = html.Replace("{HSBar}", model.HSBar);
                html = html.Replace("{SCBar}", model.SCBar);
                html = html.Replace("{MOBar}", model.MOBar);

                html = html.Replace("{ComBarMissing}", model.ComBarMissing);
                html = html.Replace("{FABarMissing}", model.FABarMissing);
                html = html.Replace("{SDBarMissing}", model.SDBarMissing);
                html = html.Replace("{LSBarMissing}", model.LSBarMissing);
                html = html.Replace("{SocBarMissing}", model.SocBarMissing);
                html = html.Replace("{CUBarMissing}", model.CUBarMissing);
                html = html.Replace("{HLBarMissing}", model.HLBarMissing);
                html = html.Replace("{HSBarMissing}", model.HSBarMissing);
                html = html.Replace("{SCBarMissing}", model.SCBarMissing);
                html = html.Replace("{MOBarMissing}", model.MOBarMissing);

                // The missing and skipped explanation texts come ready-made from the model and are
                // inserted unchanged.
                html = html.Replace("{MissingScoreText}", model.MissingScoreText);
                html = html.Replace("{SkippedScoreText}", model.SkippedScoreText);

                // The four percent values are turned into text with a plain ToString before
                // insertion.
                html = html.Replace("{ConPercent}", model.ConPercent.ToString());
                html = html.Replace("{SocPercent}", model.SocPercent.ToString());
                html = html.Replace("{PrPercent}", model.PrPercent.ToString());
                html = html.Replace("{GACPercent}", model.GACPercent.ToString());

                // Each composite has seven band tokens, from extremely low to very high. The mark
                // object supplies one string per band, which the template places in the matching
                // column. The same pattern repeats below for Social, Practical and GAC.
                html = html.Replace("{ConExLow}", model.ConceptualOverallMark.ExLow);
                html = html.Replace("{ConLow}", model.ConceptualOverallMark.Low);
                html = html.Replace("{ConBeAvg}", model.ConceptualOverallMark.BeAvg);
                html = html.Replace("{ConAvg}", model.ConceptualOverallMark.Avg);
                html = html.Replace("{ConAbAvg}", model.ConceptualOverallMark.AbAvg);
                html = html.Replace("{ConHigh}", model.ConceptualOverallMark.High);
                html = html.Replace("{ConVryHigh}", model.ConceptualOverallMark.VryHigh);

                html = html.Replace("{SocExLow}", model.SocialOverallMark.ExLow);
                html = html.Replace("{SocLow}", model.SocialOverallMark.Low);
                html = html.Replace("{SocBeAvg}", model.SocialOverallMark.BeAvg);
                html = html.Replace("{SocAvg}", model.SocialOverallMark.Avg);
                html = html.Replace("{SocAbAvg}", model.SocialOverallMark.AbAvg);
                html = html.Replace("{SocHigh}", model.SocialOverallMark.High);
                html = html.Replace("{SocVryHigh}", model.SocialOverallMark.VryHigh);


                html = html.Replace("{PrExLow}", model.PracticalOverallMark.ExLow);
                html = html.Replace("{PrLow}", model.PracticalOverallMark.Low);
                html = html.Replace("{PrBeAvg}", model.PracticalOverallMark.BeAvg);
                html = html.Replace("{PrAvg}", model.PracticalOverallMark.Avg);
                html = html.Replace("{PrAbAvg}", model.PracticalOverallMark.AbAvg);
                html = html.Replace("{PrHigh}", model.PracticalOverallMark.High);
                html = html.Replace("{PrVryHigh}", model.PracticalOverallMark.VryHigh);

                html = html.Replace("{GACExLow}", model.GACOverallMark.ExLow);
                html = html.Replace("{GACLow}", model.GACOverallMark.Low);
                html = html.Replace("{GACBeAvg}", model.GACOverallMark.BeAvg);
                html = html.Replace("{GACAvg}", model.GACOverallMark.Avg);
                html = html.Replace("{GACAbAvg}", model.GACOverallMark.AbAvg);
                html = html.Replace("{GACHigh}", model.GACOverallMark.High);
                html = html.Replace("{GACVryHigh}", model.GACOverallMark.VryHigh);

                // An existing file with the same name is deleted first, so running the report
                // again for the same form type and ID replaces the earlier output.
                string htmlFileFullPath = outputFolder + htmlFileName;
                if (File.Exists(htmlFileFullPath)) File.Delete(htmlFileFullPath);

                // The nested using blocks flush and close the writer and the stream even if
                // writing fails part way through.
                using (FileStream htmlStream = new FileStream(htmlFileFullPath, FileMode.Create))
                {
                    // Encoding.UTF8 writes a byte order mark at the start of the file.
                    using (StreamWriter htmlWriter = new StreamWriter(htmlStream, Encoding.UTF8))
                    {
                        // WriteLine adds a line break after the HTML.
                        htmlWriter.WriteLine(html);
                    }
                }
            }
            catch (Exception ex)
            {
                // If this helper returns instead of throwing, execution falls through and returns
                // whatever file name was built so far.
                ExceptionHelper.LogAndThrowException(ex);
            }

            return htmlFileName;
        }

        /// <summary>
        /// Runs the whole interpretive report for one administration form. The ReportModel from
        /// GetReportData feeds both the model builder and the HTML renderer, so both use the same
        /// score data. The steps must run in this order: the PDF is made from the HTML in
        /// outputFolder, then the HTML moves to tempFolder and the PDF to viewFolder, and only then
        /// is the PDF opened from viewFolder.
        /// </summary>
        public void GenerateInterpretiveReport(int administrationFormID)
        {
            try
            {
                ReportModel scoreForm = GetReportData(administrationFormID);
                InterpretiveReportModel model = getInterpretiveReportModel(administrationFormID, scoreForm);
                string htmlName = GenerateInterpretiveReportHtml(model, scoreForm);

                // convert HTML output to PDF
                string pdfName = "";
                // The converter reports the PDF name through the out parameter. The move and start
                // calls below use that name, so it must be set once conversion succeeds.
                DosCommandHelper.ConvertHtmlToPdf(htmlName, outputFolder, out pdfName);
                // The HTML is moved aside only after conversion, because the converter reads it
                // from outputFolder.
                FileHelper.MoveFile(outputFolder + htmlName, tempFolder, htmlName);
                FileHelper.MoveFile(outputFolder + pdfName, viewFolder, pdfName);
                // The PDF is opened from viewFolder, its final location, so this call only works
                // after the move above has succeeded.
                System.Diagnostics.Process.Start(viewFolder + pdfName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Builds the interpretive model in three stages. First it copies client and form fields,
        /// then it sets form-specific titles, colours and age groups, and last it calls the text
        /// builders that fill the remaining properties in place. The display form name chosen in
        /// the switch is passed to every builder as its lookup key, so changing those strings
        /// changes which texts are found.
        /// </summary>
        public InterpretiveReportModel getInterpretiveReportModel(int administrationFormID, ReportModel scoreForm)
        {
            InterpretiveReportModel model = new InterpretiveReportModel();
            try
            {
                // Get form model
                AdministrationFormService afs = new AdministrationFormService();
                AdministrationFormModel adminForm = afs.GetAdministrationForm(administrationFormID);
                ClientModel clientModel = afs.GetClientFromAdministrationForm(administrationFormID);
                string displayFormName = "";
                string displayAgeGroup = "";
                string displayAgeGroup2 = "";
                // Default titles. The switch below replaces them for some forms and adds an
                // asterisk to three of them for infants.
                model.CUTitle = "Community Use";
                model.FATitle = "Functional Academics";
                model.HLTitle = "Home Living";
                model.MOTitle = "Work";
                model.InfantWarning = "";
                // The birth date is converted once and used for both age calculations below.
                DateTime dateOfBirth = Convert.ToDateTime(clientModel.DateOfBirth);

                // Calculate current years/months/days
                int ageYearsToday = 0; int ageMonthsToday = 0; int ageDaysToday = 0;
                // The age on today's date is used only for display. The age on the assessment
                // date, computed below, drives the age group, the infant check and
                // getIQTestResults.
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, dateOfBirth, out ageYearsToday, out ageMonthsToday, out ageDaysToday, false);
                model.AgeToday = AgeCalculationHelper.GetAgeText(ageYearsToday, ageMonthsToday);

                // Calculate age at testing
                int ageYears = 0; int ageMonths = 0; int ageDays = 0;
                AgeCalculationHelper.CalculateClientAge(adminForm.AssessmentDate, dateOfBirth, out ageYears, out ageMonths, out ageDays, false);

                // The switch is keyed by the form code. A code that no case matches leaves both
                // display strings empty, so FormName becomes " Form", the age groups stay empty
                // and no colour codes are set.
                switch (adminForm.FormID) // Each different form type
                {
                    case "PPC05": // Parent/Primary Caregiver
                        displayFormName = "Parent/Primary Caregiver";
                        displayAgeGroup = "1-5 yrs";
                        displayAgeGroup2 = "0-5";
                        model.FATitle = "Functional Pre-Academics";
                        model.MOTitle = "Motor";
                        model.ColorCode = "FEDABA";
                        model.ColorCodeLight = "FFF1E4";
                        // Zero whole years at testing marks an infant. Infants get the months age
                        // group and an asterisk on the three areas the rater does not complete.
                        // The warning text below is set for every PPC05 form, but only infants get
                        // the asterisks it refers to.
                        if (ageYears == 0) // infant
                        {
                            displayAgeGroup = "0-11 mo";
                            model.CUTitle += "*";
                            model.FATitle += "*";
                            model.HLTitle += "*";
                        }
                        model.InfantWarning = "*For infants younger than one year, the Community Use, Functional Pre-Academics, and Home Living skill areas are not completed by the rater.";
                        break;
                    case "TDP25": // Teacher/Daycare Provider
                        displayFormName = "Teacher/Daycare Provider";
                        displayAgeGroup = "2-5 yrs";
                        displayAgeGroup2 = "2-5";
                        model.HLTitle = "School Living";
                        model.MOTitle = "Motor";
                        model.ColorCode = "CDEBF3";
                        model.ColorCodeLight = "ECF7FA";
                        break;
                    case "P521": // Parent
                        displayFormName = "Parent";
                        displayAgeGroup = "5-21 yrs";
                        displayAgeGroup2 = "5-21";
                        model.ColorCode = "F4CACF";
                        model.ColorCodeLight = "FBEBEC";
                        break;
                    case "T521": // Teacher
                        displayFormName = "Teacher";
                        displayAgeGroup = "5-21 yrs";
                        displayAgeGroup2 = "5-21";
                        model.HLTitle = "School Living";
                        model.ColorCode = "D6D2E9";
                        model.ColorCodeLight = "EFEDF6";
                        break;
                    case "AdultS": // Adult-Self
                        displayFormName = "Adult-Self";
                        displayAgeGroup = "16-89 yrs";
                        displayAgeGroup2 = "16-89";
                        model.ColorCode = "C6E5D6";
                        model.ColorCodeLight = "EAF5EF";
                        break;
                    case "AdultO": // Adult-Other
                        displayFormName = "Adult-Other";
                        displayAgeGroup = "16-89 yrs";
                        displayAgeGroup2 = "16-89";
                        model.ColorCode = "C6E5D6";
                        model.ColorCodeLight = "EAF5EF";
                        break;
                    default: // everything else
                        break;
                }

                model.AgeAtTesting = AgeCalculationHelper.GetAgeText(ageYears, ageMonths);
                model.ClientAgeYears = ageYears;
                model.ClientAgeMonths = ageMonths;
                model.ClientAgeDays = ageDays;
                // ScoringAgeGroup keeps the label with units, such as "1-5 yrs" or "0-11 mo".
                // AgeGroup below takes the bare range from displayAgeGroup2, which stays "0-5" for
                // PPC05 even for an infant.
                model.ScoringAgeGroup = displayAgeGroup;
                model.ScoringDateOfBirth = clientModel.DateOfBirth;

                // Cover Page
                model.FormID = adminForm.AdministrationFormID;
                model.FormType = adminForm.FormID;
                // The two adult forms get full descriptive names. Every other form appends " Form"
                // to its display name, so "Teacher" becomes "Teacher Form".
                if (displayFormName == "Adult-Self")
                    model.FormName = "Adult Form (Self-Report)";
                else if (displayFormName == "Adult-Other")
                    model.FormName = "Adult Form (Rated by Others)";
                else
                    model.FormName = displayFormName + " Form";
                model.AgeGroup = displayAgeGroup2;
                model.FirstName = clientModel.FirstName.ToString();
                // The middle initial is used only when it is not null. First "Sam", initial "R"
                // and last "Lee" give "Sam R. Lee"; with a null initial the result is "Sam Lee".
                model.ClientName = (clientModel.MiddleInitial == null) ?
                    clientModel.FirstName + " " + clientModel.LastName :
                    clientModel.FirstName + " " + clientModel.MiddleInitial + ". " + clientModel.LastName;
                model.AlternateClientID = clientModel.AlternateClientID;
                // Dates are passed through getDateDisplayFormat so every date on the report shares
                // one display format.
                model.DateOfBirth = DateControlHelper.getDateDisplayFormat(clientModel.DateOfBirth);
                model.Gender = clientModel.Gender.ToString();
                model.HomeLanguage = clientModel.Language;
                model.Ethnicity = clientModel.Ethnicity;
                model.Grade = adminForm.Grade;
                model.City = adminForm.City;
                model.State = adminForm.State;
                model.School = adminForm.School;
                model.DisablingCondition = adminForm.AnyDisablingConditionsDescription;
                model.EducationInYears = adminForm.EducationInYears.ToString();
                model.Occupation = adminForm.Occupation;
                model.EmploymentStatus = adminForm.EmploymentStatus;
                // The report date is the moment of generation, not the assessment date, which is
                // stored separately below.
                model.DateOfReport = DateControlHelper.getDateDisplayFormat(DateTime.Now);
                model.DateOfAssessment = DateControlHelper.getDateDisplayFormat(adminForm.AssessmentDate);
                model.Respondent = adminForm.RaterFirstName + " " + adminForm.RaterLastName;
                model.RespondentOccupation = adminForm.RaterOccupation;
                model.Relationship = adminForm.RelationshipToClient;

                // Summary of Background Information
                model.ReasonForReferral = adminForm.ReasonForReferral;
                model.AdditionalSummary = adminForm.AdditionalSummary;
                model.SummaryAssessmentDate = DateControlHelper.getDateDisplayFormat(adminForm.SummaryAssessmentDate);
                // A null FSIQ becomes an empty string; getIQTestResults appends this text after
                // its FSIQ label.
                model.FSIQ = adminForm.FSIQ == null ? "" : adminForm.FSIQ.ToString();

                // Every skill area is copied with the same rule. A null raw score is stored as -1,
                // and its null skipped or guessed counts also become -1. When a raw score is
                // present, null counts become 0 instead. So -1 marks an area with no score, while
                // raw 14 with a null skipped count gives a skipped count of 0.
                if (adminForm.CommunicationRawScore == null)
                {
                    model.CommunicationRawScore = -1;
                    model.CommunicationSkippedItems = adminForm.CommunicationNumberOfSkippedItems == null ? -1 : adminForm.CommunicationNumberOfSkippedItems;
                    model.CommunicationGuessedItems = adminForm.CommunicationNumberOfGuessedItems == null ? -1 : adminForm.CommunicationNumberOfGuessedItems;
                }
                else
                {
                    model.CommunicationRawScore = adminForm.CommunicationRawScore;
                    model.CommunicationSkippedItems = adminForm.CommunicationNumberOfSkippedItems == null ? 0 : adminForm.CommunicationNumberOfSkippedItems;
                    model.CommunicationGuessedItems = adminForm.CommunicationNumberOfGuessedItems == null ? 0 : adminForm.CommunicationNumberOfGuessedItems;
                }

                if (adminForm.CommunityUseRawScore == null)
                {
                    model.CommunityUseRawScore = -1;
                    model.CommunityUseSkippedItems = adminForm.CommunityUseNumberOfSkippedItems == null ? -1 : adminForm.CommunityUseNumberOfSkippedItems;
                    model.CommunityUseGuessedItems = adminForm.CommunityUseNumberOfGuessedItems == null ? -1 : adminForm.CommunityUseNumberOfGuessedItems;
                }
                else
                {
                    model.CommunityUseRawScore = adminForm.CommunityUseRawScore;
                    model.CommunityUseSkippedItems = adminForm.CommunityUseNumberOfSkippedItems == null ? 0 : adminForm.CommunityUseNumberOfSkippedItems;
                    model.CommunityUseGuessedItems = adminForm.CommunityUseNumberOfGuessedItems == null ? 0 : adminForm.CommunityUseNumberOfGuessedItems;
                }

                if (adminForm.FunctionalAcademicsRawScore == null)
                {
                    model.FunctionalAcademicsRawScore = -1;
                    model.FunctionalAcademicsSkippedItems = adminForm.FunctionalAcademicsNumberOfSkippedItems == null ? -1 : adminForm.FunctionalAcademicsNumberOfSkippedItems;
                    model.FunctionalAcademicsGuessedItems = adminForm.FunctionalAcademicsNumberOfGuessedItems == null ? -1 : adminForm.FunctionalAcademicsNumberOfGuessedItems;
                }
                else
                {
                    model.FunctionalAcademicsRawScore = adminForm.FunctionalAcademicsRawScore;
                    model.FunctionalAcademicsSkippedItems = adminForm.FunctionalAcademicsNumberOfSkippedItems == null ? 0 : adminForm.FunctionalAcademicsNumberOfSkippedItems;
                    model.FunctionalAcademicsGuessedItems = adminForm.FunctionalAcademicsNumberOfGuessedItems == null ? 0 : adminForm.FunctionalAcademicsNumberOfGuessedItems;
                }

                if (adminForm.HomeLivingRawScore == null)
                {
                    model.HomeLivingRawScore = -1;
                    model.HomeLivingSkippedItems = adminForm.HomeLivingNumberOfSkippedItems == null ? -1 : adminForm.HomeLivingNumberOfSkippedItems;
                    model.HomeLivingGuessedItems = adminForm.HomeLivingNumberOfGuessedItems == null ? -1 : adminForm.HomeLivingNumberOfGuessedItems;
                }
                else
                {
                    model.HomeLivingRawScore = adminForm.HomeLivingRawScore;
                    model.HomeLivingSkippedItems = adminForm.HomeLivingNumberOfSkippedItems == null ? 0 : adminForm.HomeLivingNumberOfSkippedItems;
                    model.HomeLivingGuessedItems = adminForm.HomeLivingNumberOfGuessedItems == null ? 0 : adminForm.HomeLivingNumberOfGuessedItems;
                }

                if (adminForm.HealthAndSafetyRawScore == null)
                {
                    model.HealthAndSafetyRawScore = -1;
                    model.HealthAndSafetySkippedItems = adminForm.HealthAndSafetyNumberOfSkippedItems == null ? -1 : adminForm.HealthAndSafetyNumberOfSkippedItems;
                    model.HealthAndSafetyGuessedItems = adminForm.HealthAndSafetyNumberOfGuessedItems == null ? -1 : adminForm.HealthAndSafetyNumberOfGuessedItems;
                }
                else
                {
                    model.HealthAndSafetyRawScore = adminForm.HealthAndSafetyRawScore;
                    model.HealthAndSafetySkippedItems = adminForm.HealthAndSafetyNumberOfSkippedItems == null ? 0 : adminForm.HealthAndSafetyNumberOfSkippedItems;
                    model.HealthAndSafetyGuessedItems = adminForm.HealthAndSafetyNumberOfGuessedItems == null ? 0 : adminForm.HealthAndSafetyNumberOfGuessedItems;
                }

                if (adminForm.LeisureRawScore == null)
                {
                    model.LeisureRawScore = -1;
                    model.LeisureSkippedItems = adminForm.LeisureNumberOfSkippedItems == null ? -1 : adminForm.LeisureNumberOfSkippedItems;
                    model.LeisureGuessedItems = adminForm.LeisureNumberOfGuessedItems == null ? -1 : adminForm.LeisureNumberOfGuessedItems;
                }
                else
                {
                    model.LeisureRawScore = adminForm.LeisureRawScore;
                    model.LeisureSkippedItems = adminForm.LeisureNumberOfSkippedItems == null ? 0 : adminForm.LeisureNumberOfSkippedItems;
                    model.LeisureGuessedItems = adminForm.LeisureNumberOfGuessedItems == null ? 0 : adminForm.LeisureNumberOfGuessedItems;
                }

                if (adminForm.SelfCareRawScore == null)
                {
                    model.SelfCareRawScore = -1;
                    model.SelfCareSkippedItems = adminForm.SelfCareNumberOfSkippedItems == null ? -1 : adminForm.SelfCareNumberOfSkippedItems;
                    model.SelfCareGuessedItems = adminForm.SelfCareNumberOfGuessedItems == null ? -1 : adminForm.SelfCareNumberOfGuessedItems;
                }
                else
                {
                    model.SelfCareRawScore = adminForm.SelfCareRawScore;
                    model.SelfCareSkippedItems = adminForm.SelfCareNumberOfSkippedItems == null ? 0 : adminForm.SelfCareNumberOfSkippedItems;
                    model.SelfCareGuessedItems = adminForm.SelfCareNumberOfGuessedItems == null ? 0 : adminForm.SelfCareNumberOfGuessedItems;
                }

                if (adminForm.SelfDirectionRawScore == null)
                {
                    model.SelfDirectionRawScore = -1;
                    model.SelfDirectionSkippedItems = adminForm.SelfDirectionNumberOfSkippedItems == null ? -1 : adminForm.SelfDirectionNumberOfSkippedItems;
                    model.SelfDirectionGuessedItems = adminForm.SelfDirectionNumberOfGuessedItems == null ? -1 : adminForm.SelfDirectionNumberOfGuessedItems;
                }
                else
                {
                    model.SelfDirectionRawScore = adminForm.SelfDirectionRawScore;
                    model.SelfDirectionSkippedItems = adminForm.SelfDirectionNumberOfSkippedItems == null ? 0 : adminForm.SelfDirectionNumberOfSkippedItems;
                    model.SelfDirectionGuessedItems = adminForm.SelfDirectionNumberOfGuessedItems == null ? 0 : adminForm.SelfDirectionNumberOfGuessedItems;
                }

                if (adminForm.SocialRawScore == null)
                {
                    model.SocialRawScore = -1;
                    model.SocialSkippedItems = adminForm.SocialNumberOfSkippedItems == null ? -1 : adminForm.SocialNumberOfSkippedItems;
                    model.SocialGuessedItems = adminForm.SocialNumberOfGuessedItems == null ? -1 : adminForm.SocialNumberOfGuessedItems;
                }
                else
                {
                    model.SocialRawScore = adminForm.SocialRawScore;
                    model.SocialSkippedItems = adminForm.SocialNumberOfSkippedItems == null ? 0 : adminForm.SocialNumberOfSkippedItems;
                    model.SocialGuessedItems = adminForm.SocialNumberOfGuessedItems == null ? 0 : adminForm.SocialNumberOfGuessedItems;
                }

                // The Motor fields of the form fill the model's Work properties. The title for
                // this area is "Work" by default and "Motor" for PPC05 and TDP25.
                if (adminForm.MotorRawScore == null)
                {
                    model.WorkRawScore = -1;
                    model.WorkSkippedItems = adminForm.MotorNumberOfSkippedItems == null ? -1 : adminForm.MotorNumberOfSkippedItems;
                    model.WorkGuessedItems = adminForm.MotorNumberOfGuessedItems == null ? -1 : adminForm.MotorNumberOfGuessedItems;
                }
                else
                {
                    model.WorkRawScore = adminForm.MotorRawScore;
                    model.WorkSkippedItems = adminForm.MotorNumberOfSkippedItems == null ? 0 : adminForm.MotorNumberOfSkippedItems;
                    model.WorkGuessedItems = adminForm.MotorNumberOfGuessedItems == null ? 0 : adminForm.MotorNumberOfGuessedItems;
                }

                // Get autogenerated interpretative text
                getIQTestResults(displayFormName, adminForm, model);
                getReasonForReferral(displayFormName, model);
                getBackgroundInfo(displayFormName, adminForm, model);
                getValidityInfo(displayFormName, adminForm, model, scoreForm);
                getAdaptiveBehaviorStandardScore(displayFormName, scoreForm, model);
                getAdaptiveDomainComparisons(displayFormName, scoreForm, model);
                getScatterAdaptiveSkillAreaScaledScores(displayFormName, scoreForm, model);
                getAdaptiveSkillAreaResults(displayFormName, scoreForm, model);
                getAdaptiveSkillAreaStrengthWeaknes(displayFormName, scoreForm, model, displayAgeGroup);
                getSummaryResults(displayFormName, scoreForm, model);
                getSummaryIntelligenceResults(displayFormName, scoreForm, model);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // The model is returned after the catch. If the exception helper returns instead of
            // throwing, it may be only partly filled.
            return model;
        }

        /// <summary>
        /// Builds the intelligence assessment result text for a specific form and IQ test type.
        /// </summary>
        public void getIQTestResults(string form, AdministrationFormModel adminForm, InterpretiveReportModel model)
        {
            // Expects ClientAgeYears, ClientAgeMonths, AdditionalSummary, SummaryAssessmentDate
            // and FSIQ to be set on the model already, as getInterpretiveReportModel does before
            // calling it.
            try
            {
                // Cleared first so the text is rebuilt on each call. The branches below either
                // assign it or append to it.
                model.IntelligenceAssessmentResults = "";

                // Whole months at testing. For example, 2 years 5 months gives 29, which takes the
                // first branch for the two young-child forms, while 2 years 6 months gives 30 and
                // falls through to the next checks.
                int ageInMonths = (model.ClientAgeYears * 12) + model.ClientAgeMonths;

                // Young children on either of these two forms always get the text under the
                // "Parent/Primary Caregiver" key, whichever form was used.
                if ((form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider") && ageInMonths <= 29)
                    model.IntelligenceAssessmentResults = getInterpretiveText("Parent/Primary Caregiver", "LT1_NoIQTest");
                else if (!String.IsNullOrEmpty(model.AdditionalSummary) && model.AdditionalSummary != "None")
                {
                    // AdditionalSummary holds the name of the intelligence test given, and an
                    // empty value or "None" leads to the no-test text. Each of the three named
                    // cases sets a label span and then appends the matching text. Any other name
                    // adds no heading, but the date and FSIQ lines below are still appended.
                    switch (model.AdditionalSummary)
                    {
                        case "WPPSI-IV":
                            model.IntelligenceAssessmentResults = "<span style=\"width: 245px; display: inline-block;\">Intelligence Assessment:</span> ";
                            model.IntelligenceAssessmentResults += getInterpretiveText(form, "IQ_WPPSI");
                            break;
                        case "WISC-V":
                            model.IntelligenceAssessmentResults = "<span style=\"width: 245px; display: inline-block;\">Intelligence Assessment:</span> ";
                            model.IntelligenceAssessmentResults += getInterpretiveText(form, "IQ_WISC");
                            break;
                        case "WAIS-IV":
                            model.IntelligenceAssessmentResults = "<span style=\"width: 245px; display: inline-block;\">Intelligence Assessment:</span> ";
                            model.IntelligenceAssessmentResults += getInterpretiveText(form, "IQ_WAIS");
                            break;
                    }
                    // The 245px inline-block spans keep the labels in one column so the values
                    // after them line up.
                    model.IntelligenceAssessmentResults += "<br /><span style=\"width: 245px; display: inline-block;\">Test Date:</span> ";
                    model.IntelligenceAssessmentResults += model.SummaryAssessmentDate;
                    model.IntelligenceAssessmentResults += "<br /><span style=\"width: 245px; display: inline-block;\">Full Scale IQ (FSIQ):</span> ";
                    model.IntelligenceAssessmentResults += model.FSIQ;
                }
                else
                {
                    // Used when no test was recorded and the early-age branch did not apply.
                    model.IntelligenceAssessmentResults = getInterpretiveText(form, "NoIQTest");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Gives the Reason for Referral a default text if the field is blank.
        /// </summary>
        public void getReasonForReferral(string form, InterpretiveReportModel model)
        {
            try
            {
                // Only a null or empty reason is replaced. A reason the user entered is kept
                // unchanged, and any {fname} inside it is not filled here.
                if (String.IsNullOrEmpty(model.ReasonForReferral))
                {
                    model.ReasonForReferral = getInterpretiveText(form, "NoRefReason");
                    // The {fname} token in the default text becomes the client's first name, so
                    // "{fname} was referred" turns into "Sam was referred".
                    model.ReasonForReferral = model.ReasonForReferral.Replace("{fname}", model.FirstName);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }


    }
}

/*
 * Shows the message boxes used while entering and scoring forms, and keeps the enum and text
 * constants those screens share. Most methods only build a fixed prompt and return the user's
 * button choice so the caller can branch on it. ShowValidationMsg assembles a required-fields list
 * and rewrites the assessment date entries in it with the reason they failed.
 * ValidateSummaryStatementTest enables or disables three test radio buttons by an age given in
 * years and months.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dravitec.Helpers
{
    public class FormValidationHelper
    {
        #region public enums
        /// <summary>
        /// None is 0, so a default-initialized value means no form type.
        /// </summary>
        public enum eFormType
        {
            None = 0,
            AdultO = 1,
            AdultS = 2,
            T521 = 3,
            P521 = 4,
            PPC05 = 5,
            TDP25 = 6
        }
        #endregion public enums

        #region Constants
        public const string EDUCATION_INVALID_TITLE = "Invalid Education in years";
        public const string EDUCATION_INVALID_MSG = "Education in Years must be numeric";

        public const string RATER_INVALID_TITLE = "Invalid Rater Age";
        public const string RATER_INVALID_MSG = "Rater Age must be numeric";

        public const string INVALID_ASSESS_DATE_TITLE_FOR_COMP_GRP = "Can't set Comparison Group";
        public const string INVALID_ASSESS_DATE_MSG = "Assessment age is out of range for this form.";
        public const string ASSESS_DATE_LABEL = "Assessment Date";
        /// <summary>
        /// The X keeps this token from containing "Assessment Date", so the ASSESS_DATE_LABEL
        /// replacements in ShowValidationMsg cannot alter it before its own replacement runs.
        /// </summary>
        public const string SUMM_ASSESS_DATE_TOKEN = "Summary AssessmentXDate";
        private const string SUMM_ASSESS_DATE_LABEL = "Summary Assessment Date";

        public const string FSIQ_LABEL = "FSIQ";

        public const string GAC_CALLER = "isgacvalid";

        public const string ADD_FORM = "AdministrationFormInserted";
        public const string DEL_FORM = "AdministrationFormDeleted";

        public const string SHOW_FORM_INVALID_ASSESS_DATE_DOB_MSG = "ShowFormInvalidAssessDateDobMsg";
        public const string SHOW_FORM_INVALID_ASSESS_DATE_MSG = "ShowFormInvalidAssessDateMsg";
        public const string ADULTO = "Adult-Other (Ages 16-89)";
        public const string ADULTS = "Adult-Self (Ages 16-89)";
        public const string P521 = "Parent (Ages 5-21)";
        public const string PPC05 = "Parent/Primary Caregiver (Ages 0-5)";
        public const string T521 = "Teacher (Ages 5-21)";
        public const string TDP25 = "Teacher/Daycare Provider (Ages 2-5)";
        #endregion Constants

        #region not likely to change

        public static MessageBoxResult ShowMissingAllRawScoreMsg()
        {
            return MessageBox.Show("No scores can be generated because all raw scores are blank. Do you want to continue?",
                                    "No Raw Scores Notice", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
        }

        public static MessageBoxResult ShowGuessedMsg()
        {
            return MessageBox.Show("The number of guessed items is 4 or more in a Skill area, " + "consider interviewing the rater to determine the cause of the high guessing rate.",
                            "Guessed Items Notice", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        public static MessageBoxResult IsGacValidShowSkillAreaMsg(int guessedOrSkipped)
        {
            // A value of 1 gets the skipped-items text only; any other value, including 0, also
            // gets the guessed-items advice.
            if (guessedOrSkipped == 1)
            {
                return MessageBox.Show("Skill areas for which 3 or more items have been skipped or " +
                                                    "no raw score was entered will not be scored in the report.\n\nClick OK to continue, or Cancel.",
                                        "Skipped Items Notice", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            }
            else
            {
                return MessageBox.Show("Skill areas for which 3 or more items have been skipped or " +
                                    "no raw score was entered will not be scored in the report.\n\nAlso, if the number of guessed items is 4 or more in a Skill area, " +
                                    "consider interviewing the rater to determine the cause of the " +
                                    "high guessing rate.\n\nClick OK to continue, or Cancel.",
                                    "Skipped Items Notice", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            }

        }
       
        /// <summary>
        /// Yes means the user accepts switching the report from GAC Mean to Domain Means.
        /// </summary>
        public static MessageBoxResult IsGacValidShowGACMeanMsg()
        {
            return MessageBox.Show("You have chosen 'GAC Mean' as the comparison group for" +
                                    " this report. Because of missing raw score entries, or having 3 or more skipped items, choosing 'Domain Means' " +
                                    "as the comparison group would yield more information " +
                                    "about this report.\n\nWould you like to change the comparison group to 'Domain Means'?",
                                    "Change Comparison Group?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Yes here means moving from the user's GAC Mean choice to Domain Means.
        /// UserChoseGACoverAutopick asks the reverse, whether to keep GAC Mean, so a Yes means
        /// opposite things in the two.
        /// </summary>
        public static MessageBoxResult ValidateUserChoseGACoverAutopick()
        {
            return MessageBox.Show("You have chosen 'GAC Mean' as the comparison group for" + 
                                    " this report. Based on ABAS-3 manual scoring " + 
                                    "recommendations, it is recommended that you change to " + 
                                    "the system-generated comparison group.\n\nDo you want to change the comparison " + 
                                    "group 'Domain Means'?", 
                                    "Change Comparison Group?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Mirror of the method above with the groups swapped: Yes means moving to GAC Mean.
        /// </summary>
        public static MessageBoxResult ValidateUserChoseDomainOverAutopick()
        {
            return MessageBox.Show("You have chosen 'Domain Means' as the comparison group for" + 
                                    " this report. Based on ABAS-3 manual scoring " + 
                                    "recommendations, it is recommended that you change to " + 
                                    "the system-generated comparison group.\n\nDo you want to change the comparison " + 
                                    "group 'GAC Mean'?", 
                                    "Change Comparison Group?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Here Yes confirms the user's own choice over the system-generated group; the Domain
        /// Means version below works the same way.
        /// </summary>
        public static MessageBoxResult UserChoseGACoverAutopick()
        {
            return MessageBox.Show("You have chosen 'GAC Mean' as the comparison group for" + 
                                " this report. Based on ABAS-3 manual scoring " + 
                                "recommendations, you should keep the system-generated comparison group.\n\n" + 
                                "Do you still want to change the comparison group to 'GAC Mean'?", 
                                "Change Comparison Group?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult UserChoseDomainOverAutopick()
        {
            return MessageBox.Show("You have chosen 'Domain Means' as the comparison group for" + 
                                " this report. Based on ABAS-3 manual scoring " + 
                                "recommendations, you should keep the system-generated comparison group.\n\n" + 
                                "Do you still want to change the comparison group to 'Domain Means'?", 
                                "Change Comparison Group?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult ShowValidateOrSaveMsg(string caller = "")
        {
            // Matching is case-insensitive, so "ValidateButton" gives "Form validated." titled
            // "Form Validate Status". Any other caller, including the empty default, gives "Form
            // saved."; a null caller throws on ToLower.
            string saveOrValidate = caller.ToLower() == "validatebutton" ? "Validate" : "Save";
            // Appending "d" to the lowered verb builds the past tense: "validate" becomes
            // "validated", "save" becomes "saved".
            return MessageBox.Show("Form " + saveOrValidate.ToLower() + "d.", 
                                    "Form " + saveOrValidate + " Status", 
                                    MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowSaveError(Exception ex)
        {
            // Positional arguments pass null as the title and the fixed text as the message;
            // Invalid has no special case in ShowException, so the default exclamation icon is
            // used.
            ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Error occurred while saving form, please retry.");
        }

        /// <summary>
        /// The mo, day, yr and smo, sday, syr values are only read when the matching invalid-date
        /// flag is set. They go to AgeCalculationHelper, whose answer picks between the future-date
        /// and invalid-date wording.
        /// </summary>
        public static MessageBoxResult ShowValidationMsg(string fieldList = null, 
                                                            bool invalidAgeRange = false, 
                                                            bool invalidAssessDate = false, 
                                                            string mo = "0",
                                                            string day = "0", 
                                                            string yr = "0",
                                                            bool invalidSummAssessDate = false,
                                                            string smo = "0",
                                                            string sday = "0",
                                                            string syr = "0"
            )
        {
            string msg = string.Empty;
            try 
            {
                // Traced: fieldList "FSIQ, Assessment Date" with invalidAssessDate and a
                // non-future date gives "These fields are required:", then "FSIQ" and "Assessment
                // Date (invalid date)" on separate lines. The separate lines come from the final
                // step, which turns each ", " into a line break.
                if (!string.IsNullOrEmpty(fieldList))
                {
                    // Split counts comma-separated names, so "FSIQ, Assessment Date" counts 2 and
                    // takes the plural heading.
                    int cnt = fieldList.Split(',').Length;
                    msg = (cnt > 1) ? "These fields are" : "This field is";
                    msg += " required:" + Environment.NewLine + fieldList;
                }
                // An age-range failure takes precedence over a bad assessment date and replaces
                // the label with the out-of-range sentence itself. The rewrites only change text
                // already in the list: without "Assessment Date" in fieldList msg is unchanged,
                // and with no fieldList the box shows an empty body.
                if (invalidAgeRange)
                {
                    msg = msg.Replace(FormValidationHelper.ASSESS_DATE_LABEL, FormValidationHelper.INVALID_ASSESS_DATE_MSG);
                }
                else if (invalidAssessDate)
                {
                    bool invalidFutureDate = false;
                    // The call fills invalidFutureDate from the day, year and month strings,
                    // passed in that order; only that flag is used here.
                    AgeCalculationHelper.validateAgeDateIsFuture(day, yr, mo, out invalidFutureDate);
                    if (invalidFutureDate)
                    {
                        msg = msg.Replace(FormValidationHelper.ASSESS_DATE_LABEL, FormValidationHelper.ASSESS_DATE_LABEL + " (future date not allowed)");
                    }
                    else
                    {
                        msg = msg.Replace(FormValidationHelper.ASSESS_DATE_LABEL, FormValidationHelper.ASSESS_DATE_LABEL + " (invalid date)");
                    }
                }

                if (invalidSummAssessDate)
                {
                    bool invalidFutureDate = false;
                    AgeCalculationHelper.validateAgeDateIsFuture(sday, syr, smo, out invalidFutureDate);
                    if (invalidFutureDate)
                    {
                        msg = msg.Replace(FormValidationHelper.SUMM_ASSESS_DATE_TOKEN, SUMM_ASSESS_DATE_LABEL + " (future date not allowed)");
                    }
                    else
                    {
                        msg = msg.Replace(FormValidationHelper.SUMM_ASSESS_DATE_TOKEN, SUMM_ASSESS_DATE_LABEL + " (invalid date)");
                    }
                }

                //just in case
                msg = msg.Replace(", ", Environment.NewLine);
                
            }

            catch (Exception ex)
            {
                // A failure while building the text is logged, and the box is still shown with
                // whatever msg held at that point.
                ExceptionHelper.LogException(ex.Message);
            }

            return MessageBox.Show(msg, "Required information missing", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        //store as we add some
        public static void ShowRequiredValidationErrorMessage()
        {
            // Fixed-text variant with no field list and no returned result.
            MessageBox.Show("Please fill in all required fields.", "Required information missing", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Ranges are inclusive and overlap, so several tests can be enabled at once; None is never
        /// disabled here and serves as the fallback choice.
        /// </summary>
        public static void ValidateSummaryStatementTest(int ageYear, int ageMonth, ref RadioButton None, ref RadioButton WPPSI, ref RadioButton WISC, ref RadioButton WAIS, out bool clickNone)
        {
            clickNone = false;
            // For example, 7 years 0 months is 84 months, which enables WPPSI and WISC and
            // disables WAIS; 15 years 11 months is 191, one short of WAIS.
            int totalAgeInMonths = (ageYear * 12) + ageMonth;

            //WPPSI 30 - 95
            if (totalAgeInMonths >= 30 && totalAgeInMonths <= 95)
            {
                WPPSI.IsEnabled = true;
            }
            else
            {
                WPPSI.IsEnabled = false;
            }
            //WISC 72 - 203
            if (totalAgeInMonths >= 72 && totalAgeInMonths <= 203)
            {
                WISC.IsEnabled = true;
            }
            else
            {
                WISC.IsEnabled = false;
            }
            //WAIS 192 - 1091
            if (totalAgeInMonths >= 192 && totalAgeInMonths <= 1091)
            {
                WAIS.IsEnabled = true;
            }
            else
            {
                WAIS.IsEnabled = false;
            }

            // A test that became disabled while checked is unchecked and None is checked instead,
            // and clickNone reports this so the caller can react. A disabled but unchecked button
            // leaves clickNone false.
            if (!WPPSI.IsEnabled)
            {
                if (WPPSI.IsChecked == true)
                {
                    WPPSI.IsChecked = false;
                    None.IsChecked = true;
                    clickNone = true;
                }
            }
            if (!WISC.IsEnabled)
            {
                if (WISC.IsChecked == true)
                {
                    WISC.IsChecked = false;
                    None.IsChecked = true;
                    clickNone = true;
                }
            }
            if (!WAIS.IsEnabled)
            {
                if (WAIS.IsChecked == true)
                {
                    WAIS.IsChecked = false;
                    None.IsChecked = true;
                    clickNone = true;
                }
            }

        }
        #endregion not likely to change
    }

    

}
